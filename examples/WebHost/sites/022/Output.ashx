<%@ WebHandler Language="C#" Class="Output" %>
using System.Drawing;
using System.Web;
using Neodynamic.WebControls.ImageDraw;

// Job 4, library calls: the image composed in code and sent as PNG bytes (GetOutputImageBinary).
public class Output : IHttpHandler
{
    public void ProcessRequest(HttpContext context)
    {
        // No licence: without an owner and key the check reads their hidden appSettings names, so
        // an owner and key are set that no key table accepts; the trial notice is drawn.
        ImageDraw.LicenseOwner = "Unlicensed";
        ImageDraw.LicenseKey = "NONE";
        ImageDraw draw = new ImageDraw();
        draw.Canvas.Width = 300;
        draw.Canvas.Height = 150;
        draw.Canvas.Fill.BackgroundColor = Color.LightYellow;
        RectangleShapeElement shape = new RectangleShapeElement(120, 80);
        shape.X = 20;
        shape.Y = 40;
        shape.Roundness = 10;
        shape.Fill.BackgroundColor = Color.SteelBlue;
        shape.Actions.Add(new DropShadow());
        draw.Elements.Add(shape);
        TextElement text = new TextElement();
        text.Text = context.Request.QueryString["text"] ?? "Hello ImageDraw";
        text.X = 150;
        text.Y = 60;
        text.ForeColor = Color.DarkRed;
        draw.Elements.Add(text);
        context.Response.ContentType = "image/png";
        context.Response.BinaryWrite(draw.GetOutputImageBinary());
    }

    public bool IsReusable { get { return false; } }
}
