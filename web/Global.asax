<%@ Application Language="C#" %>
<script runat="server">
    /// <summary>
    /// 应用启动：序列号验证接口取自 web.config 的 checkUrl
    /// </summary>
    protected void Application_Start(object sender, EventArgs e)
    {
        VALTERO.PRIVOLIN.znTech.checkUrl = System.Configuration.ConfigurationManager.AppSettings["checkUrl"];
    }
</script>
