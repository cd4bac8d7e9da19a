/*
 * Base page for the management area that, on every load, sends visitors without a valid session to
 * the login page and then sends them to the install page unless exactly one root account exists.
 * IsUserLogin re-reads the account by the name and password kept in Session["User"]. GetUserInfor
 * and ChkUserLevel build on it to fetch the permission table and test a label and action against
 * it, with EscapeFilterValue quoting the values for the DataTable filter. The remaining methods
 * write log entries and return HTML fragments for the navigation bar, the add link and the user
 * panel.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using VALTERO.BLL;
using VALTERO.KIT;

namespace VALTERO.PRIVOLIN
{
    /// <summary>
    /// znSystem 的摘要说明
    /// </summary>
    public class znSystem : znTech
    {
        public znSystem()
        {
            // Attaching the handler in the constructor means every page derived from this class
            // gets the login and root checks without calling anything itself.
            this.Load += new EventHandler(system_load);
        }

        #region 页面加载处理
        /// <summary>
        /// 页面加载
        /// </summary>
        private void system_load(object sender, EventArgs e)
        {
            if (!IsUserLogin())
            {
                Response.Redirect("/ebook/login.aspx");
                // Ending the response here stops CheckRoot and the derived page's code from
                // running for a visitor who is not logged in.
                Response.End();
            }
            CheckRoot();
        }
        #endregion

        #region 系统权限验证
        /// <summary>
        /// 检查系统管理员是否存在
        /// </summary>
        public void CheckRoot()
        {
            znUser bll = new znUser();
            // The count must be exactly 1, so both zero root accounts and more than one send the
            // request to the install page.
            if (bll.RootTotal() != 1)
            {
                Response.Redirect("/ebook/install.aspx", true);
            }
        }

        /// <summary>
        /// 检查用户是否登录
        /// </summary>
        public bool IsUserLogin()
        {
            // Both keys are required, so a session that has a user but no BookID counts as logged
            // out.
            if (Session["User"] == null || Session["BookID"] == null)
            {
                return false;
            }

            VALTERO.Model.znUser model = (VALTERO.Model.znUser)Session["User"];
            string userName = model.UserName;
            string userPwd = model.UserPwd;

            znUser bll = new znUser();
            // The stored name and password are looked up again on each call, so a session stops
            // counting as logged in on its next request once its account's password changes or the
            // account is removed.
            model = bll.GetModel(userName, userPwd);
            if (model == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 获取用户权限信息
        /// </summary>
        public DataTable GetUserInfor()
        {
            if (IsUserLogin())
            {
                znUser bll = new znUser();
                VALTERO.Model.znUser model = (VALTERO.Model.znUser)Session["User"];
                DataTable dt;
                // A config value of 0 queries directly, and any other value uses the cached
                // lookup.
                if (znConfig.GetConfigInt("isCache") == 0)	//不使用缓存
                {
                    dt = bll.GetUserInfor(model.ID, model.UserName, model.UserPwd);
                }
                else
                {
                    dt = bll.GetUserInforByCache(model.ID, model.UserName, model.UserPwd);
                }

                if (dt != null)
                {
                    return dt;
                }
            }
            return null;
        }

        /// <summary>
        /// 验证用户操作权限
        /// </summary>
        /// <param name="labelName">标签名称</param>
        /// <param name="action">动作</param>
        public void ChkUserLevel(string labelName, string action)
        {
            if (IsUserLogin())
            {
                // Only a Purview of 0 or below skips the check.
                if (((VALTERO.Model.znUser)Session["User"]).Purview > 0)
                {
                    // For example, labelName "bill" and action "add" give the filter
                    // LabelName='bill' and ActionList like '%add%', so a row matches when its
                    // ActionList contains "add" anywhere, and with no matching row the user is
                    // redirected with a message.
                    DataRow[] dr = GetUserInfor().Select("LabelName='" + EscapeFilterValue(labelName, false) + "' and ActionList like '%" + EscapeFilterValue(action, true) + "%'");
                    if (dr.Length == 0)
                    {
                        znUtils.Redirect("您没有该功能模块的管理权限，请勿随意提交数据！");
                    }
                }
            }
        }

        /// <summary>
        /// 转义筛选表达式中的值
        /// </summary>
        /// <param name="value">原始值</param>
        /// <param name="isLike">是否用于 like 匹配</param>
        private static string EscapeFilterValue(string value, bool isLike)
        {
            // Null and empty input both become an empty string, so the filter compares against ''
            // instead of failing.
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            foreach (char ch in value)
            {
                // A single quote is doubled so it stays inside the quoted filter literal, for
                // example O'Neil becomes O''Neil.
                if (ch == '\'')
                {
                    sb.Append("''");
                }
                else if (isLike && (ch == '*' || ch == '%' || ch == '[' || ch == ']'))
                {
                    // In a like pattern these characters are wildcards or bracket syntax, so each
                    // is wrapped in brackets to match literally, for example 50% becomes 50[%].
                    sb.Append('[').Append(ch).Append(']');
                }
                else
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }
        #endregion

        #region 写入操作日志
        /// <summary>
        /// 写入操作日志
        /// </summary>
        /// <param name="bookID">账本ID</param>
        /// <param name="userName">操作账户</param>
        /// <param name="log">操作日志</param>
        public void AddLog(int bookID, string userName, string log)
        {
            znLog bll = new znLog();
            bll.Add(bookID, userName, log);
        }
        #endregion

        #region 管理中心页面导航
        /// <summary>
        /// 页面工具条
        /// </summary>
        public string GetNavList()
        {
            string strInfo = string.Empty;
            strInfo = strInfo + "<div class=\"dot\"></div>";
            strInfo = strInfo + "<ul>";
            strInfo = strInfo + "<li class=\"cur\"><a href=\"bill/list.aspx?timeStamp=" + znRequest.GetTimeStamp() + "\" target=\"conframe\"><i class=\"bill\"></i><span>账单中心</span></a></li>";
            strInfo = strInfo + "<li><a href=\"count/list.aspx?timeStamp=" + znRequest.GetTimeStamp() + "\" target=\"conframe\"><i class=\"count\"></i><span>财务分析</span></a></li>";
            strInfo = strInfo + "<li><a href=\"system/category.aspx?timeStamp=" + znRequest.GetTimeStamp() + "\" target=\"conframe\"><i class=\"set\"></i><span>账单设置</span></a></li>";
            strInfo = strInfo + "</ul>";
            return strInfo;
        }

        /// <summary>
        /// 页面导航
        /// </summary>
        public string GetNotice()
        {
            // The notice count is always the fixed text 0.
            string strInfo = "<a href=\"#\"><i class=\"tips-icon\"></i><span class=\"tips-num\"><em>0</em></span></a>";
            return strInfo;
        }

        /// <summary>
        /// 获取页面内容
        /// </summary>
        public string GetAdd()
        {
            string strInfo = "<a href=\"javascript:ShowMaxDialog('我要记账','/ebook/bill/add.aspx')\">我要记账</a>";
            return strInfo;
        }

        /// <summary>
        /// 获取导航信息
        /// </summary>
        /// <param name="userID">用户编号</param>
        /// <param name="userName">用户名称</param>
        public string GetUserPannel(int userID, string userName)
        {
            string strInfo = string.Empty;
            // Only the user name comes from data and is HTML-encoded, while the ID is an integer
            // and the rest is fixed text.
            strInfo = "<span><strong>" + HttpUtility.HtmlEncode(userName) + "</strong></span>";
            strInfo = strInfo + "<i class='line'></i>";
            strInfo = strInfo + "<span><a href='system/password.aspx' target='conframe' title='修改密码'>修改密码</a></span>";
            strInfo = strInfo + "<i class='line'></i>";
            strInfo = strInfo + "<span><a href='login.aspx?action=exit&userID=" + userID.ToString() + "' title='注销登录'>注销登录</a></span>";
            strInfo = strInfo + "<i class='line'></i>";
            strInfo = strInfo + "<span><a href='" + znTech.systemUrl + "' target='_blank' class='itip' title='技术支持-示例工作室'>技术支持</a></span>";
            return strInfo;
        }
        #endregion

    }
}
