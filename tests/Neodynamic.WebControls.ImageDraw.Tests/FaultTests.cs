using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Neodynamic.WebControls.ImageDraw;
using Xunit;

// Faults of part 022 mended in the build, through the public calls
// that reach them.
public class FaultTests
{
    public FaultTests()
    {
        ImageDrawJobTests.Unlicensed();
    }

    // A text span written as markup loads back: the loader reads the child elements the writer
    // writes.
    [Fact]
    public void TextSpanMarkupLoadsBack()
    {
        TextSpan span = new TextSpan();
        span.Text = "a<b";
        span.FontName = "Courier";
        span.FontSize = 17;
        span.FontBold = true;
        span.ForeColor = Color.Red;
        TextSpan back = new TextSpan();
        back.LoadFromString(span.ToString());
        Assert.Equal("a<b", back.Text);
        Assert.Equal("Courier", back.FontName);
        Assert.Equal(17f, back.FontSize);
        Assert.True(back.FontBold);
        Assert.Equal(Color.Red.ToArgb(), back.ForeColor.ToArgb());
    }

    // A hot spot without its own mode takes the map's PostBack mode and raises Click.
    [Fact]
    public void MapHotSpotWithoutModePostsBack()
    {
        ImageDrawMap map = new ImageDrawMap();
        map.HotSpotMode = HotSpotMode.PostBack;
        Neodynamic.WebControls.ImageDraw.RectangleHotSpot spot = new Neodynamic.WebControls.ImageDraw.RectangleHotSpot();
        spot.PostBackValue = "star";
        map.MapHotSpots.Add(spot);
        string clicked = null;
        map.Click += (s, e) => clicked = e.PostBackValue;
        ((IPostBackEventHandler)map).RaisePostBackEvent("0");
        Assert.Equal("star", clicked);
    }

    // The bound text replaces the text of the text element at the bound index.
    [Fact]
    public void BoundTextGoesToTheIndexedTextElement()
    {
        HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
        try
        {
            ImageDraw draw = new ImageDraw();
            TextElement text = new TextElement();
            text.Text = "old";
            draw.Elements.Add(text);
#pragma warning disable 618
            draw.BoundText = "new";
            draw.BoundTextIndex = 0;
#pragma warning restore 618
            draw.DataBind();
            Assert.Single(draw.Elements);
            Assert.Equal("new", text.Text);
        }
        finally
        {
            HttpContext.Current = null;
        }
    }

    // Monochrome output keeps the black shape black on the white canvas.
    [Fact]
    public void MonochromeKeepsDarkPixelsBlack()
    {
        ImageDraw draw = new ImageDraw();
        draw.Canvas.Width = 60;
        draw.Canvas.Height = 40;
        RectangleShapeElement shape = new RectangleShapeElement(20, 20);
        shape.X = 35;
        shape.Y = 15;
        shape.Fill.BackgroundColor = Color.Black;
        draw.Elements.Add(shape);
        draw.Monochrome = true;
        using (Bitmap b = new Bitmap(new MemoryStream(draw.GetOutputImageBinary())))
        {
            Assert.Equal(Color.Black.ToArgb(), b.GetPixel(45, 25).ToArgb());
            Assert.Equal(Color.White.ToArgb(), b.GetPixel(10, 35).ToArgb());
        }
    }

    // A linear gradient at 0 degrees runs from GradientColor1 on the left to GradientColor2.
    [Fact]
    public void LinearGradientStartsWithTheFirstColor()
    {
        RectangleShapeElement shape = new RectangleShapeElement(100, 20);
        shape.StrokeWidth = 0;
        shape.Fill.Type = FillType.Gradient;
        shape.Fill.GradientColor1 = Color.White;
        shape.Fill.GradientColor2 = Color.Black;
        using (Bitmap b = shape.GetOutputImage())
        {
            Assert.True(b.GetPixel(3, 10).GetBrightness() > 0.8f);
            Assert.True(b.GetPixel(96, 10).GetBrightness() < 0.2f);
        }
    }

    // An image element renders (its metadata setting is read directly), and a red-eye area that
    // ends at the image's edge is corrected.
    [Fact]
    public void RedEyeAreaAtTheImageEdgeIsCorrected()
    {
        Bitmap red = new Bitmap(100, 60);
        red.SetResolution(96, 96);
        using (Graphics g = Graphics.FromImage(red))
            g.Clear(Color.FromArgb(220, 20, 20));
        ImageElement image = new ImageElement();
        image.Source = ImageSource.Image;
        image.SourceImage = red;
        RedEyeRemoval removal = new RedEyeRemoval();
        removal.RedEyeAreas = new RedEyeArea[] { new RedEyeArea(80, 40, 20, 20, 0) };
        image.Actions.Add(removal);
        using (Bitmap b = image.GetOutputImage())
        {
            Assert.Equal(Color.FromArgb(20, 20, 20).ToArgb(), b.GetPixel(90, 50).ToArgb());
            Assert.Equal(Color.FromArgb(220, 20, 20).ToArgb(), b.GetPixel(60, 50).ToArgb());
        }
    }

    // Skew keeps the image's size only when ConstrainProportions is off.
    [Fact]
    public void SkewFollowsConstrainProportions()
    {
        Size[] sizes = new Size[2];
        for (int i = 0; i < 2; i++)
        {
            RectangleShapeElement shape = new RectangleShapeElement(60, 40);
            Skew skew = new Skew();
            skew.Angle = 30;
            skew.ConstrainProportions = i == 1;
            shape.Actions.Add(skew);
            using (Bitmap b = shape.GetOutputImage())
                sizes[i] = b.Size;
        }
        Assert.Equal(new Size(60, 40), sizes[0]);
        Assert.NotEqual(sizes[0], sizes[1]);
    }

    // An action on the whole output image and an element's Stretch render: the canvas and the
    // copies handed to the actions carry the renderer's dpi (a new bitmap has none under Mono).
    [Fact]
    public void WholeImageActionAndStretchRender()
    {
        ImageDraw draw = new ImageDraw();
        draw.Canvas.Width = 300;
        draw.Canvas.Height = 150;
        RectangleShapeElement shape = new RectangleShapeElement(40, 20);
        shape.Actions.Add(new Stretch(100, 50));
        draw.Elements.Add(shape);
        draw.Actions.Add(new Rotate(30, System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic));
        using (Bitmap b = new Bitmap(new MemoryStream(draw.GetOutputImageBinary())))
            Assert.Equal(new Size(334, 280), b.Size);
        using (Bitmap b = shape.GetOutputImage())
            Assert.Equal(new Size(100, 50), b.Size);
    }

    // A fill's gradient centre and a font's size with a fraction keep their field count under a
    // culture with a decimal comma, so the converters read back what they write.
    [Fact]
    public void FillAndFontStringsRoundTripUnderADecimalComma()
    {
        CultureInfo de = new CultureInfo("de-DE");
        Fill fill = new Fill();
        fill.GradientCenterPointX = 12.5f;
        TypeConverter fills = TypeDescriptor.GetConverter(typeof(Fill));
        Fill fillBack = (Fill)fills.ConvertFromString(null, de, fills.ConvertToString(null, de, fill));
        Assert.Equal(12.5f, fillBack.GradientCenterPointX);
        TypeConverter fonts = TypeDescriptor.GetConverter(typeof(Neodynamic.WebControls.ImageDraw.Font));
        string font = fonts.ConvertToString(null, de, new Neodynamic.WebControls.ImageDraw.Font("Arial", 8.5f));
        Assert.Equal(8.5f, ((Neodynamic.WebControls.ImageDraw.Font)fonts.ConvertFromString(null, de, font)).Size);
    }

    // A big-endian (Motorola) EXIF block gives its inline 16-bit values: Orientation 6.
    [Fact]
    public void BigEndianExifShortTagIsRead()
    {
        byte[] tiff = {
            0x4D, 0x4D, 0x00, 0x2A, 0x00, 0x00, 0x00, 0x08,
            0x00, 0x02,
            0x01, 0x12, 0x00, 0x03, 0x00, 0x00, 0x00, 0x01, 0x00, 0x06, 0x00, 0x00,
            0x87, 0x69, 0x00, 0x04, 0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x26,
            0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        MemoryStream jpeg = new MemoryStream();
        jpeg.Write(new byte[] { 0xFF, 0xD8, 0xFF, 0xE1, 0, (byte)(2 + 6 + tiff.Length), 0x45, 0x78, 0x69, 0x66, 0, 0 }, 0, 12);
        jpeg.Write(tiff, 0, tiff.Length);
        jpeg.Write(new byte[] { 0xFF, 0xD9 }, 0, 2);
        string file = Path.Combine(Path.GetTempPath(), "imagedraw-exif-mm.jpg");
        File.WriteAllBytes(file, jpeg.ToArray());
        Assert.Equal("6", ImageMetaDataReader.GetExifMetadata(file, ExifTags.Orientation));
    }

    // A rectangle element loaded from an ellipse's XML stays an ellipse when cloned: the clone
    // leaves the corners clear. The template loader stops at the hidden strings, so the
    // element's own XML reader is called.
    [Fact]
    public void EllipseLoadedFromXmlClonesAsAnEllipse()
    {
        System.Reflection.BindingFlags internalCall = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
        OvalShapeElement oval = new OvalShapeElement();
        oval.Fill.BackgroundColor = Color.Black;
        object xml = typeof(RectangleShapeElement).GetMethod("ToXml", internalCall).Invoke(oval, null);
        RectangleShapeElement loaded = new RectangleShapeElement();
        typeof(RectangleShapeElement).GetMethod("LoadXml", internalCall).Invoke(loaded, new object[] { xml });
        using (Bitmap b = loaded.Clone().GetOutputImage())
        {
            Assert.True(b.GetPixel(50, 50).GetBrightness() < 0.2f);
            Assert.True(b.GetPixel(97, 97).GetBrightness() > 0.8f);
        }
    }

    // Outlined text in a shape is drawn as a path, which the bitmap's resolution does not scale:
    // at 300 dpi it is about 300/96 times as tall as at 96 dpi, like the shape.
    [Fact]
    public void OutlinedShapeTextScalesWithDpi()
    {
        int[] rows = new int[2];
        for (int i = 0; i < 2; i++)
        {
            PolygonShapeElement shape = new PolygonShapeElement();
            shape.Sides = 4;
            shape.Width = 200;
            shape.Height = 200;
            shape.Dpi = i == 0 ? 96 : 300;
            shape.Text = "HHHH";
            shape.TextForeColor = shape.TextStrokeColor = Color.Lime;
            shape.TextStrokeWidth = 1;
            using (Bitmap b = shape.GetOutputImage())
                for (int y = 0; y < b.Height; y++)
                    for (int x = 0; x < b.Width; x++)
                    {
                        Color c = b.GetPixel(x, y);
                        if (c.G > 150 && c.R < 100 && c.B < 100) { rows[i]++; break; }
                    }
        }
        Assert.True(rows[1] > 2 * rows[0], rows[0] + " rows at 96 dpi, " + rows[1] + " at 300");
    }
}
