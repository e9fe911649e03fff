<%@ WebHandler Language="C#" Class="BarcodeHandler" %>
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Web;
using Neodynamic.Web.MVC.Barcode;

// Returns the barcode for the code and symbology in the query, as an MVC action would return
// File(bytes, "image/png"): Barcode.ashx?code=...&symbology=Code128[&format=png|jpeg|gif|bmp|tiff|eps]
public class BarcodeHandler : IHttpHandler
{
	public bool IsReusable { get { return true; } }

	public void ProcessRequest(HttpContext context)
	{
		string format = (context.Request["format"] ?? "png").ToLowerInvariant();
		using (BarcodeProfessional barcode = new BarcodeProfessional())
		{
			barcode.Symbology = (Symbology)Enum.Parse(typeof(Symbology), context.Request["symbology"] ?? "Code128", true);
			barcode.Code = context.Request["code"];
			byte[] content;
			if (format == "eps")
			{
				using (MemoryStream stream = new MemoryStream())
				{
					barcode.SaveEps(stream, Encoding.ASCII);
					content = stream.ToArray();
				}
				context.Response.ContentType = "application/postscript";
			}
			else
			{
				ImageFormat imageFormat = format == "jpeg" ? ImageFormat.Jpeg : format == "gif" ? ImageFormat.Gif : format == "bmp" ? ImageFormat.Bmp : format == "tiff" ? ImageFormat.Tiff : ImageFormat.Png;
				content = barcode.GetBarcodeImage(imageFormat);
				context.Response.ContentType = "image/" + format;
			}
			context.Response.BinaryWrite(content);
		}
	}
}
