/*
 * Reads details of the current HTTP request through HttpContext.Current, produces a Unix
 * timestamp, and fetches a remote URL as text.
 */
using System;
using System.Net;
using System.Text;
using System.Web;

namespace VALTERO.KIT
{
    /// <summary>
    /// znRequest 请求处理
    /// </summary>
    public class znRequest
    {
        #region 请求信息
        /// <summary>
        /// 当前时间戳（Unix 秒）
        /// </summary>
        public static string GetTimeStamp()
        {
            // Seconds since the epoch in UTC, so the result does not depend on the server's time
            // zone.
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        }

        /// <summary>
        /// 当前请求的主机名
        /// </summary>
        public static string GetHost()
        {
            return HttpContext.Current.Request.Url.Host;
        }

        /// <summary>
        /// 当前请求的服务器变量，不存在时返回空
        /// </summary>
        /// <param name="name">变量名称</param>
        public static string GetServerString(string name)
        {
            // A variable the server does not provide comes back as an empty string, not null.
            return HttpContext.Current.Request.ServerVariables[name] ?? string.Empty;
        }
        #endregion

        #region 远程请求
        /// <summary>
        /// GET 请求远程地址，请求失败时返回 error
        /// </summary>
        /// <param name="url">地址</param>
        public static string HttpGet(string url)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    // UTF-8 is set as the client's encoding for decoding the downloaded text.
                    client.Encoding = Encoding.UTF8;
                    return client.DownloadString(url);
                }
            }
            catch (Exception)
            {
                // Any failure, such as network, HTTP status or a malformed URL, becomes the
                // literal "error", which callers must compare against; a body that is exactly
                // "error" looks the same.
                return "error";
            }
        }
        #endregion
    }
}
