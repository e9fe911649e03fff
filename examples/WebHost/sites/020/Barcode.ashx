<%@ WebHandler Language="C#" Class="BarcodeHandler" %>
using System.Drawing.Imaging;
using System.Web;
using Neodynamic.WebControls.BarcodeProfessional;

// The control used as a library: ?code=<data> is drawn as Code 128 and sent as PNG.
public class BarcodeHandler : IHttpHandler
{
	public bool IsReusable { get { return true; } }

	public void ProcessRequest(HttpContext context)
	{
		BarcodeProfessional barcode = new BarcodeProfessional();
		barcode.Symbology = Symbology.Code128;
		barcode.Code = context.Request["code"] ?? "ABC123";
		context.Response.ContentType = "image/png";
		context.Response.BinaryWrite(barcode.GetBarcodeImage(ImageFormat.Png));
	}
}
