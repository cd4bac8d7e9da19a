/*
 * Base page that holds public static product constants and checkSN, which queries a remote
 * serial-number endpoint by HTTP GET. checkType 1 sends action "install" and 2 sends "login", each
 * passing the serial, host, local server address, system ID and a timestamp as query parameters.
 * Any other checkType returns false without a request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VALTERO.KIT;

namespace VALTERO.PRIVOLIN
{
    /// <summary>
    /// znTech 的摘要说明
    /// </summary>
    public class znTech : System.Web.UI.Page
    {
        public znTech()
        {

        }

        #region 相关系统信息
        /// <summary>
        /// These fields are static and not readonly, so any code may change them, and tech
        /// concatenates systemVersion at type initialization, which works because static field
        /// initializers run in declaration order.
        /// </summary>
        public static string clientName = "小钱袋子-星球最干净的私人理财小助手";
        /// <summary>
        /// 系统作者
        /// </summary>
        public static string systemAuthor = "示例工作室";
        /// <summary>
        /// 系统官网
        /// </summary>
        public static string systemUrl = "http://www.vendor.example";
        /// <summary>
        /// 系统版本
        /// </summary>
        public static string systemVersion = "VALTERO.CashBook.Web for MSSQL V1.0.0";
        /// <summary>
        /// 序列号 通过序列验证接口获取
        /// </summary>
        public static string systemSN = "YOUR_SERIAL_NUMBER";
        /// <summary>
        /// 系统编码
        /// </summary>
        public static string systemID = "YOUR_SYSTEM_ID";
        /// <summary>
        /// 技术支持
        /// </summary>
        public static string tech = "<a href = 'http://www.vendor.example' target='_blank' style='position: fixed; top: 20px; right: 20px; color: #f0f0f0;' title='" + systemVersion + "'>示例工作室诚意出品</a>";

        /// <summary>
        /// 序列号验证接口
        /// </summary>
        public static string checkUrl = "http://authorize.vendor.example/ashx/sn_cashbook.ashx";

        public static bool checkSN(int checkType)
        {
            bool result = false;
            string sn = string.Empty;

            switch (checkType)
            {
                case 1:
                    sn = znRequest.HttpGet(znUtils.CombUrl(checkUrl, "action={0}&sn={1}&idn={2}&ip={3}&sid={4}&timeStamp={5}", "install", systemSN, znRequest.GetHost(), znRequest.GetServerString("LOCAL_ADDR"), systemID, znRequest.GetTimeStamp()));
                    // The comparison ignores case, so "ERROR" and "Error" take the same branch as
                    // "error".
                    if (sn.ToLower() != "error")
                    {
                        // Any other reply goes through StrToBool with false as the fallback, so a
                        // reply that does not parse as a boolean yields false.
                        result = znConvert.StrToBool(sn, false);
                    }
                    else
                    {
                        result = true;	//网络链接异常，跳过验证
                    }
                    break;
                case 2:
                    sn = znRequest.HttpGet(znUtils.CombUrl(checkUrl, "action={0}&sn={1}&idn={2}&ip={3}&sid={4}&timeStamp={5}", "login", systemSN, znRequest.GetHost(), znRequest.GetServerString("LOCAL_ADDR"), systemID, znRequest.GetTimeStamp()));
                    if (sn.ToLower() != "error")
                    {
                        result = znConvert.StrToBool(sn, false);
                    }
                    else
                    {
                        result = true;	//网络链接异常，跳过验证
                    }
                    break;
                default:
                    break;
            }
            // Result starts as false, so the default case returns false.
            return result;
        }
        #endregion
    }
}
