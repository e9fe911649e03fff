<%@ WebHandler Language="C#" Class="ThermalLabelWebEditorHandler" %>
using System.Web;
using Neodynamic.Web.ThermalLabelEditor;

// The URL the browser label designer posts to: the request's parameters go to the editor, and its
// answer (content type, content, one optional header) goes back. Templates are saved under this
// site's folder (tlTemplates/).
public class ThermalLabelWebEditorHandler : IHttpHandler
{
	public bool IsReusable { get { return true; } }

	public void ProcessRequest(HttpContext context)
	{
		ThermalLabelWebEditor.WebsiteRootPhysicalPath = context.Request.PhysicalApplicationPath;
		ThermalLabelWebEditorHttpResponse res = ThermalLabelWebEditor.ProcessRequest(context.Request.Params);
		if (!string.IsNullOrEmpty(res.HeaderName)) context.Response.AddHeader(res.HeaderName, res.HeaderValue);
		if (res.ContentType != null) context.Response.ContentType = res.ContentType;
		context.Response.Write(res.Content);
	}
}
