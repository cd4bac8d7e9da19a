/*
 * Replaces the current response with a message page that alerts and goes back, and builds URLs
 * with encoded query values.
 */
using System;
using System.Web;

namespace VALTERO.KIT
{
    /// <summary>
    /// znUtils 常用工具
    /// </summary>
    public class znUtils
    {
        #region 页面跳转
        /// <summary>
        /// 显示提示信息并返回上一页，结束当前输出
        /// </summary>
        /// <param name="msg">提示信息</param>
        public static void Redirect(string msg)
        {
            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = "text/html";
            // The message is HTML-encoded for the paragraph and JavaScript-string-encoded for
            // alert, so quotes or angle brackets do not break either context.
            response.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"></head><body><p>" + HttpUtility.HtmlEncode(msg) + "</p><script>alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');history.back();</script></body></html>");
            // End halts the request, so statements after a Redirect call are not reached.
            response.End();
        }
        #endregion

        #region 地址处理
        /// <summary>
        /// 拼接地址与参数，参数值经过 URL 编码
        /// </summary>
        /// <param name="url">地址</param>
        /// <param name="format">参数格式，如 a={0}&amp;b={1}</param>
        /// <param name="args">参数值</param>
        public static string CombUrl(string url, string format, params object[] args)
        {
            object[] values = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                // Convert.ToString turns null into an empty string before URL-encoding.
                values[i] = HttpUtility.UrlEncode(Convert.ToString(args[i]));
            }
            // CombUrl("a.aspx?x=1", "id={0}", "a b") gives "a.aspx?x=1&id=a+b"; without '?' the
            // separator is '?'.
            return url + (url.Contains("?") ? "&" : "?") + string.Format(format, values);
        }
        #endregion
    }
}
