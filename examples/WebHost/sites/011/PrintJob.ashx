<%@ WebHandler Language="C#" Class="PrintJobHandler" %>
using System.Text;
using System.Web;
using Neodynamic.SDK.Web;

// The print job URL: the client program fetches it with "clientPrint" and the page's print()
// parameters. printer=<name> picks an installed printer; group=1 sends a job group instead.
public class PrintJobHandler : IHttpHandler
{
	public bool IsReusable { get { return true; } }

	public void ProcessRequest(HttpContext context)
	{
		if (!WebClientPrint.ProcessPrintJob(context.Request.Url.Query)) { context.Response.StatusCode = 400; return; }
		string printer = context.Request["printer"];
		ClientPrintJob cpj = new ClientPrintJob();
		cpj.PrinterCommands = "^XA^FO50,50^ADN,36,20^FDHello^FS^XZ";
		cpj.ClientPrinter = string.IsNullOrEmpty(printer) ? (ClientPrinter)new UserSelectedPrinter() : new InstalledPrinter(printer);
		byte[] content = cpj.GetContent();
		if (context.Request["group"] == "1")
		{
			ClientPrintJob files = new ClientPrintJob();
			files.PrintFileGroup.Add(new PrintFileTXT(Encoding.UTF8.GetBytes("Hello"), "notes.txt"));
			files.PrintFileGroup.Add(new PrintFile(Encoding.ASCII.GetBytes(cpj.PrinterCommands), "label.zpl"));
			ClientPrintJobGroup group = new ClientPrintJobGroup();
			group.Add(cpj);
			group.Add(files);
			content = group.GetContent();
		}
		context.Response.ContentType = "application/octet-stream";
		context.Response.BinaryWrite(content);
	}
}
