<%@ WebHandler Language="C#" Class="FenleZaAjaxHandler" %>
public class FenleZaAjaxHandler : System.Web.IHttpHandler
{
	public void ProcessRequest(System.Web.HttpContext context)
	{
		FenleZa.Helpers.renderAJAXHandler.process(context);
	}

	public bool IsReusable { get { return false; } }
}
