<%@ Page Language="C#" Inherits="VALTERO.PRIVOLIN.znSystem" %>
<script runat="server">
    // 测试页：只放进测试用的网站副本，调用模块页使用的 checkSN、AddLog 与 ChkUserLevel
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request["sn"] != null)
        {
            Response.Write(checkSN(int.Parse(Request["sn"])));
            return;
        }
        if (Request["log"] != null)
        {
            AddLog((int)Session["BookID"], ((VALTERO.Model.znUser)Session["User"]).UserName, Request["log"]);
        }
        if (Request["label"] != null)
        {
            ChkUserLevel(Request["label"], Request["action"]);
        }
        Response.Write("ok");
    }
</script>
