<%@ WebHandler Language="C#" Class="WebClientPrintHandler" %>
using System.Web;
using Neodynamic.SDK.Web;

// Answers the page's script tags and the client program's requests. What the client program
// reports (printers, printers info, its version) is kept per sid for the page's script to poll.
public class WebClientPrintHandler : IHttpHandler
{
	public bool IsReusable { get { return true; } }

	public void ProcessRequest(HttpContext context)
	{
		string query = context.Request.Url.Query;
		string sid = context.Request["sid"];
		switch (WebClientPrint.GetProcessRequestType(query))
		{
			case RequestType.GenPrintScript:
			case RequestType.GenWcppDetectScript:
				context.Response.ContentType = "text/javascript";
				context.Response.BinaryWrite(WebClientPrint.GenerateScript(context.Request.Url.GetLeftPart(System.UriPartial.Path), query));
				break;
			case RequestType.ClientSetWcppVersion: Keep(context, "wcppVer", sid); break;
			case RequestType.ClientSetInstalledPrinters: Keep(context, "printers", sid); break;
			case RequestType.ClientSetInstalledPrintersInfo: Keep(context, "printersInfo", sid); break;
			case RequestType.ClientGetWcppVersion: Send(context, "wcppVer", sid); break;
			case RequestType.ClientGetInstalledPrinters: Send(context, "printers", sid); break;
			case RequestType.ClientGetInstalledPrintersInfo: Send(context, "printersInfo", sid); break;
		}
	}

	static void Keep(HttpContext context, string key, string sid)
	{
		string value = context.Request[key];
		if (value != null) context.Cache[key + ":" + sid] = value;
	}

	static void Send(HttpContext context, string key, string sid)
	{
		context.Response.ContentType = "text/plain";
		context.Response.Write(context.Cache[key + ":" + sid] as string ?? "");
	}
}
