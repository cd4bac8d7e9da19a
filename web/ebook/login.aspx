<%@ Page Language="C#" Inherits="VALTERO.PRIVOLIN.znTech" %>
<script runat="server">
    /// <summary>
    /// 登录提示信息
    /// </summary>
    public string msg = string.Empty;

    /// <summary>
    /// 页面加载：注销或登录
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["action"] == "exit")
        {
            Session.Clear();
        }
        if (Request.HttpMethod != "POST")
        {
            return;
        }
        string userName = Request.Form["userName"];
        string userPwd = Request.Form["userPwd"];
        if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(userPwd))
        {
            msg = "请输入用户名和密码！";
            return;
        }
        VALTERO.Model.znUser model = new VALTERO.BLL.znUser().GetModel(userName, userPwd);
        if (model == null)
        {
            msg = "用户名或密码错误！";
            return;
        }
        Session["User"] = model;
        Session["BookID"] = model.BookID;
        Response.Redirect("/ebook/index.aspx");
    }
</script>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>登录 - <%= clientName %></title></head>
<body>
    <form method="post" action="/ebook/login.aspx">
        <p class="msg"><%= HttpUtility.HtmlEncode(msg) %></p>
        <p>用户名 <input type="text" name="userName" /></p>
        <p>密　码 <input type="password" name="userPwd" /></p>
        <p><input type="submit" value="登录" /></p>
    </form>
</body>
</html>
