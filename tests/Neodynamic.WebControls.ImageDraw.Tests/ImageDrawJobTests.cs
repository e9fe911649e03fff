using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Neodynamic.WebControls.ImageDraw;
using Xunit;

// The ImageDraw controls' jobs as they run here: the image composed through the control's library
// calls, and the example site on the web host, whose pages stop at the hidden string tables.
public class ImageDrawJobTests
{
    // Without an owner and key the licence check reads their appSettings names, which are hidden;
    // these no key table accepts, so the check fails and the trial notice is drawn.
    internal static void Unlicensed()
    {
        ImageDraw.LicenseOwner = "Unlicensed";
        ImageDraw.LicenseKey = "NONE";
    }

    public ImageDrawJobTests()
    {
        Unlicensed();
    }

    internal static ImageDraw ShapeAndText()
    {
        ImageDraw draw = new ImageDraw();
        draw.Canvas.Width = 300;
        draw.Canvas.Height = 150;
        draw.Canvas.Fill.BackgroundColor = Color.LightYellow;
        RectangleShapeElement shape = new RectangleShapeElement(120, 80);
        shape.X = 20;
        shape.Y = 40;
        shape.Fill.BackgroundColor = Color.SteelBlue;
        shape.Actions.Add(new DropShadow());
        draw.Elements.Add(shape);
        TextElement text = new TextElement();
        text.Text = "Hello ImageDraw";
        text.X = 150;
        text.Y = 60;
        text.ForeColor = Color.DarkRed;
        draw.Elements.Add(text);
        return draw;
    }

    static bool Near(Color c, Color expected)
    {
        return Math.Abs(c.R - expected.R) + Math.Abs(c.G - expected.G) + Math.Abs(c.B - expected.B) < 30;
    }

    static int Count(Bitmap b, Rectangle area, Func<Color, bool> match)
    {
        int n = 0;
        for (int y = area.Top; y < area.Bottom; y++)
            for (int x = area.Left; x < area.Right; x++)
                if (match(b.GetPixel(x, y))) n++;
        return n;
    }

    // Output image bytes, save to a file and a stream, WBMP and GIF output; the XML
    // template stops at the hidden string table.
    [Fact]
    public void LibraryCallsComposeTheImage()
    {
        ImageDraw draw = ShapeAndText();
        using (Bitmap b = new Bitmap(new MemoryStream(draw.GetOutputImageBinary())))
        {
            Assert.Equal(new Size(300, 150), b.Size);
            Assert.True(Near(b.GetPixel(80, 100), Color.SteelBlue));
            Assert.True(Near(b.GetPixel(250, 130), Color.LightYellow));
            // The drop shadow falls to the lower right of the shape, over the canvas.
            Assert.True(b.GetPixel(142, 123).GetBrightness() < 0.5f);
            Assert.True(Count(b, new Rectangle(150, 55, 140, 30), c => Near(c, Color.DarkRed)) > 50);
            // Without a licence the trial notice is drawn in red at the top left.
            Assert.True(Count(b, new Rectangle(0, 0, 80, 30), c => Near(c, Color.Red)) > 20);
        }

        string dir = Path.Combine(Path.GetTempPath(), "imagedraw-tests");
        Directory.CreateDirectory(dir);
        string png = Path.Combine(dir, "job.png");
        draw.Save(png);
        using (Bitmap saved = new Bitmap(png))
            Assert.Equal(new Size(300, 150), saved.Size);

        // WBMP: type, header, width and height (7 bits a byte), then one bit a pixel with rows
        // padded to whole bytes; an existing longer file is replaced, not partly overwritten.
        string wbmp = Path.Combine(dir, "job.wbmp");
        File.WriteAllBytes(wbmp, new byte[10000]);
        draw.SaveWbmpImage(wbmp);
        byte[] w = File.ReadAllBytes(wbmp);
        Assert.Equal(6 + 38 * 150, w.Length);
        Assert.Equal(new byte[] { 0, 0, 0x82, 0x2C, 0x81, 0x16 }, new[] { w[0], w[1], w[2], w[3], w[4], w[5] });

        draw.ImageFormat = ImageDrawFormat.Gif;
        using (Bitmap gif = new Bitmap(new MemoryStream(draw.GetOutputImageBinary())))
            Assert.Equal(new Size(300, 150), gif.Size);

        NotSupportedException hidden = Assert.Throws<NotSupportedException>(() => draw.GetXmlTemplate());
        Assert.Contains("ResourceStrings", hidden.Message);
    }

    // Jobs 1-3 on the example site: the library handler serves the composed PNG; the pages with
    // ImageDraw, ImageDrawMap and ImageDrawButton reach their controls and stop at the hidden
    // string tables, which the error page names.
    [Fact]
    public void SiteServesTheImageAndThePagesReachTheControls()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "All.sln"))) dir = Path.GetDirectoryName(dir);
        string site = Path.Combine(dir, "examples", "WebHost", "sites", "022");
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebHost.exe");
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string url = "http://127.0.0.1:" + port + "/";
        bool mono = Type.GetType("Mono.Runtime") != null;
        var psi = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + "\"" + site + "\" " + port) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        using (Process host = Process.Start(psi))
        {
            host.OutputDataReceived += delegate { };
            host.ErrorDataReceived += delegate { };
            host.BeginOutputReadLine();
            host.BeginErrorReadLine();
            try
            {
                byte[] image = null;
                for (int i = 0; image == null; i++)
                {
                    try { using (var wc = new WebClient()) image = wc.DownloadData(url + "Output.ashx?text=Site"); }
                    catch (WebException) when (i < 240 && !host.HasExited) { Thread.Sleep(500); }
                }
                using (Bitmap b = new Bitmap(new MemoryStream(image)))
                {
                    Assert.Equal(new Size(300, 150), b.Size);
                    Assert.True(Near(b.GetPixel(80, 100), Color.SteelBlue));
                }

                foreach (string page in new[] { "Default.aspx", "Map.aspx", "Button.aspx" })
                {
                    WebException ex = Assert.Throws<WebException>(() => new WebClient().DownloadString(url + page));
                    Assert.Equal(HttpStatusCode.InternalServerError, ((HttpWebResponse)ex.Response).StatusCode);
                    string error = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
                    Assert.Contains("Hidden string table", error);
                    Assert.Contains("Neodynamic.WebControls.ImageDraw", error);
                }
            }
            finally { if (!host.HasExited) host.Kill(); }
        }
    }
}
