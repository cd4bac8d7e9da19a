<%@ WebHandler Language="C#" Class="sn_cashbook" %>
// 授权服务替身（stand-in）：代替厂商的序列号验证接口，由本机以 /ashx/sn_cashbook.ashx 提供。
// 任何验证请求都回答 false，从不通过。
public class sn_cashbook : System.Web.IHttpHandler
{
    public bool IsReusable { get { return true; } }

    public void ProcessRequest(System.Web.HttpContext context)
    {
        context.Response.ContentType = "text/plain";
        context.Response.Write("false");
    }
}
