using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Neodynamic.SDK.ZPLPrinter;
using Neodynamic.SDK.ZPLPrinter.Printing;
using Newtonsoft.Json.Linq;
using SkiaSharp;
using Xunit;

// One test per job of the ZPL printer emulator that runs here, and the rules those jobs rest on.
// Parsing ZPL text reads the hidden string table, so the rendering tests hand the renderer the
// commands the parser would make. The printer behind CUPS is a TCP listener on 127.0.0.1.
public class ZplPrinterJobTests
{
    private static byte[] SansFont()
    {
        using (SKStreamAsset stream = SKTypeface.FromFamilyName("DejaVu Sans").OpenStream())
        using (MemoryStream copy = new MemoryStream())
        {
            byte[] buffer = new byte[stream.Length];
            stream.Read(buffer, buffer.Length);
            return buffer;
        }
    }

    // Renders one format of commands the way ProcessCommands does after parsing, without the ^XZ
    // that would encode the page (the trial pattern's text is a hidden string).
    private static ZplRenderer Render(Action<ZplRenderer> setup, params ZPLCmd[] commands)
    {
        ZplRenderer renderer = new ZplRenderer();
        renderer.ResetState();
        renderer.ForegroundColor = SKColors.Black;
        renderer.EraseColor = SKColors.White;
        if (setup != null)
            setup(renderer);
        ZPLFormat format = new ZPLFormat();
        format.Commands.Add(new ZPLCmdXA());
        format.Commands.Add(new ZPLCmdPW { Width = 200 });
        format.Commands.Add(new ZPLCmdLL { Length = 100 });
        format.Commands.AddRange(commands);
        renderer.Formats = new List<ZPLFormat> { format };
        renderer.RenderLabel();
        return renderer;
    }

    private static bool Inked(SKBitmap bitmap, int x, int y)
    {
        return bitmap.GetPixel(x, y).Alpha > 128;
    }

    // Fields go on the label where ^FO puts them: a box, a text in a font added to the
    // printer, and a ^GF graphic in ZPL's compressed hex.
    [Fact]
    public void RenderLabelDrawsBoxTextAndGraphicAtTheirOrigins()
    {
        ZplRenderer renderer = Render(r => r.Resources.ZplFonts["E:SANS.TTF"] = SansFont(),
            new ZPLCmdFO { X = 10, Y = 10 }, new ZPLCmdGB { Width = 60, Height = 40, Thickness = 3 }, new ZPLCmdFS(),
            new ZPLCmdFO { X = 100, Y = 10 }, new ZPLCmdAAt { Orientation = 'N', Height = 30, Drive = "E:", FileName = "SANS", FileExtension = ".TTF" }, new ZPLCmdFD { A = "HI" }, new ZPLCmdFS(),
            // two bytes a row, four rows: "FF00" (repeat count H = two F's) ends the first row
            // by filling it, ':' repeats that row, ',' fills a row with zeros
            new ZPLCmdFO { X = 10, Y = 70 }, new ZPLCmdGF { Format = 'A', TotalByteCount = 8, DataByteCount = 8, BytesPerRow = 2, Data = "HF00:,FF00" }, new ZPLCmdFS());
        SKBitmap label = renderer.LabelBitmap;

        Assert.Equal(200, label.Width);
        Assert.True(Inked(label, 11, 30));     // left border of the box
        Assert.False(Inked(label, 40, 30));    // inside the box
        Assert.True(Inked(label, 68, 48));     // bottom right corner
        Assert.Contains(Enumerable.Range(100, 40), x => Enumerable.Range(10, 30).Any(y => Inked(label, x, y)));
        Assert.True(Inked(label, 10, 70) && Inked(label, 17, 71) && !Inked(label, 18, 71));
        Assert.False(Inked(label, 10, 72));
        Assert.True(Inked(label, 12, 73));
    }

    // A graphic written as Z64 (zlib data in base64) reads back as the same dots.
    [Fact]
    public void Z64GraphicReadsBackAsItsDots()
    {
        SKBitmap image = new SKBitmap(16, 2);
        image.Erase(SKColors.White);
        foreach (int x in new[] { 0, 1, 2, 3 })
            image.SetPixel(x, 0, SKColors.Black);
        foreach (int x in new[] { 0, 2, 5, 7, 8, 9, 14, 15 })
            image.SetPixel(x, 1, SKColors.Black);
        int length, bytesPerRow;
        string data = Encoding.ASCII.GetString(BitmapHelper.EncodeGraphicHex(ref image, out length, out bytesPerRow, true));
        SKBitmap graphic = new FieldRenderer().ZplGraphic2SKBitmap(new ZPLCmdGF { Format = 'A', TotalByteCount = length, DataByteCount = length, BytesPerRow = bytesPerRow, Data = data });

        for (int y = 0; y < 2; y++)
            for (int x = 0; x < 16; x++)
                Assert.Equal(image.GetPixel(x, y) == SKColors.Black, Inked(graphic, x, y));
    }

    // ~JR inside a job resets the settings, and the job goes on with the commands after it.
    [Fact]
    public void PowerOnResetInAJobKeepsRenderingIt()
    {
        SKBitmap label = Render(null, new ZPLCmdJR(), new ZPLCmdFO { X = 10, Y = 10 }, new ZPLCmdGB { Width = 10, Height = 10, Thickness = 10 }, new ZPLCmdFS()).LabelBitmap;

        Assert.True(Inked(label, 15, 15));
    }

    // ^LS shifts every field to the left by its value (a negative value to the right).
    [Fact]
    public void LabelShiftMovesFieldsLeft()
    {
        SKBitmap label = Render(null, new ZPLCmdLS { LeftMargin = 20 }, new ZPLCmdFO { X = 100, Y = 10 }, new ZPLCmdGB { Width = 10, Height = 10, Thickness = 10 }, new ZPLCmdFS()).LabelBitmap;

        Assert.True(Inked(label, 85, 15));
        Assert.False(Inked(label, 115, 15));
    }

    // The field data's clock codes give two-digit days, minutes, seconds and years, a three-digit
    // day of the year and the weekday number.
    [Fact]
    public void ClockCodesArePaddedAndTheWeekdayIsANumber()
    {
        ZPLCmdFD data = new ZPLCmdFD { A = "%Y-%m-%d %H:%M:%S %y %j %w" };
        Render(r =>
        {
            r.Resources.ZplFonts["E:SANS.TTF"] = SansFont();
            r.PrimaryClock.Now = new DateTime(2024, 3, 5, 7, 8, 9);
        }, new ZPLCmdFC(), new ZPLCmdFO(), new ZPLCmdAAt { Orientation = 'N', Height = 20, Drive = "E:", FileName = "SANS", FileExtension = ".TTF" }, data, new ZPLCmdFS());

        Assert.Equal("2024-03-05 07:08:09 24 065 2", data.A);
    }

    // ^ST: 'P' moves a morning hour to the afternoon, 'A' keeps it.
    [Fact]
    public void SetTimeReadsPForAfternoon()
    {
        ZplRenderer pm = Render(null, new ZPLCmdST { Month = 5, Day = 6, Year = 2025, Hour = 3, Minute = 4, Second = 0, Suffix = 'P' });
        ZplRenderer am = Render(null, new ZPLCmdST { Month = 5, Day = 6, Year = 2025, Hour = 3, Minute = 4, Second = 0, Suffix = 'A' });

        Assert.Equal(15, pm.PrimaryClock.Now.Hour);
        Assert.Equal(3, am.PrimaryClock.Now.Hour);
    }

    // ^SN without an increment counts up by one. (Making the serial labels stops here: each batch
    // ends with a ^ID whose default drive and name are hidden strings.)
    [Fact]
    public void SerialNumberWithoutIncrementCountsByOne()
    {
        ZPLCmdSN serial = new ZPLCmdSN();
        serial.ParseArguments("001", ',');
        Assert.Equal("1", serial.Increment);
        serial.ParseArguments("001,,Y", ',');
        Assert.Equal("1", serial.Increment);
    }

    // ^SN counting down goes from 000 to 999, the top of its digits' range.
    [Fact]
    public void SerialNumberCountingDownWrapsBelowZero()
    {
        ZPLFormat format = new ZPLFormat();
        format.Commands.AddRange(new ZPLCmd[] { new ZPLCmdXA(), new ZPLCmdFO(), new ZPLCmdSN { StartValue = "001", Increment = "-1", LeadingZeros = 'Y' }, new ZPLCmdPQ { Count = 3 }, new ZPLCmdXZ() });

        Assert.Equal(new[] { "001", "000", "999" }, ZplSerialHelper.BuildSerialFieldEntries(ref format).Select(b => b.fdCommand.A).ToArray());
    }

    // A step that goes more than the digits' range below zero wraps again: 1, 7, 3, then 9.
    [Fact]
    public void SerialNumberCountingDownWrapsMoreThanOnce()
    {
        ZPLFormat format = new ZPLFormat();
        format.Commands.AddRange(new ZPLCmd[] { new ZPLCmdXA(), new ZPLCmdFO(), new ZPLCmdSN { StartValue = "1", Increment = "-4" }, new ZPLCmdPQ { Count = 4 }, new ZPLCmdXZ() });

        Assert.Equal(new[] { "1", "7", "3", "9" }, ZplSerialHelper.BuildSerialFieldEntries(ref format).Select(b => b.fdCommand.A).ToArray());
    }

    // Only the digits at the end of the ^SN text count: a Cyrillic letter before them is text.
    [Fact]
    public void SerialNumberAfterCyrillicLetterCountsOnlyItsDigits()
    {
        ZPLFormat format = new ZPLFormat();
        format.Commands.AddRange(new ZPLCmd[] { new ZPLCmdXA(), new ZPLCmdFO(), new ZPLCmdSN { StartValue = "\u04321", Increment = "1" }, new ZPLCmdPQ { Count = 2 }, new ZPLCmdXZ() });

        Assert.Equal(new[] { "\u04321", "\u04322" }, ZplSerialHelper.BuildSerialFieldEntries(ref format).Select(b => b.fdCommand.A).ToArray());
    }

    // ^SL takes levels of two digits.
    [Fact]
    public void LanguageLevelReadsTwoDigits()
    {
        ZPLCmdSL locale = new ZPLCmdSL();
        locale.ParseArguments("S,12", ',');
        Assert.Equal(12, locale.Level);
    }

    // ^FH: the indicator and two hex digits stand for that byte.
    [Fact]
    public void FieldHexDecodesEscapedBytes()
    {
        FieldRenderer context = new FieldRenderer { CurrentEncoding = Encoding.GetEncoding(850) };

        Assert.Equal("A~B_", context.GetFieldText(new ZPLCmdFD { A = "_41_7EB_" }, new ZPLCmdFH(), new ZPLCmdFP(), true));
        Assert.Equal("_41", context.GetFieldText(new ZPLCmdFD { A = "_41" }, null, new ZPLCmdFP(), true));
    }

    // The printer's settings and memory saved as JSON come back, stored formats and graphics
    // included.
    [Fact]
    public void JsonRestoresSettingsFontsFormatsAndGraphics()
    {
        JObject json;
        using (ZPLPrinter printer = new ZPLPrinter(string.Empty, string.Empty) { Dpi = 300, RibbonColor = "#102030", RenderOutputFormat = RenderOutputFormat.PDF })
        {
            printer.AddFont("E:SANS.TTF", new byte[] { 1, 2, 3 });
            json = JObject.Parse(printer.ToJson());
        }
        ZPLFormat stored = new ZPLFormat();
        stored.Commands.AddRange(new ZPLCmd[] { new ZPLCmdXA(), new ZPLCmdFO { X = 5, Y = 6 }, new ZPLCmdFN { N = 1 }, new ZPLCmdFS(), new ZPLCmdXZ() });
        json["Formats"] = JObject.FromObject(new Dictionary<string, ZPLFormat> { { "R:SHIP.ZPL", stored } });
        json["Graphics"] = JObject.FromObject(new Dictionary<string, ZPLCmdGF> { { "E:LOGO.GRF", new ZPLCmdGF { TotalByteCount = 2, DataByteCount = 2, BytesPerRow = 1, Data = "FF00" } } });

        using (ZPLPrinter back = ZPLPrinter.FromJson(json.ToString()))
        {
            Assert.Equal(300, back.Dpi);
            Assert.Equal("#102030", back.RibbonColor);
            Assert.Equal(RenderOutputFormat.PDF, back.RenderOutputFormat);
            Assert.Equal(new byte[] { 1, 2, 3 }, back.NonResidentFonts["E:SANS.TTF"]);
            Assert.Equal(new[] { ZPL.XA, ZPL.FO, ZPL.FN, ZPL.FS, ZPL.XZ }, back.Formats["R:SHIP.ZPL"].Commands.Select(c => c.Name).ToArray());
            Assert.Equal(6, ((ZPLCmdFO)back.Formats["R:SHIP.ZPL"].Commands[1]).Y);
            Assert.Equal("FF00", back.Graphics["E:LOGO.GRF"].Data);
        }
    }

    // The font store: renaming a font to its own name in other letter case keeps the font.
    [Fact]
    public void RenamingAFontToItsNameInOtherCaseKeepsIt()
    {
        using (ZPLPrinter printer = new ZPLPrinter(string.Empty, string.Empty))
        {
            printer.AddFont("E:SANS.TTF", new byte[] { 1, 2, 3 });

            Assert.True(printer.RenameFont("E:SANS.TTF", "e:sans.ttf"));
            Assert.Equal(new byte[] { 1, 2, 3 }, printer.NonResidentFonts["E:SANS.TTF"]);
        }
    }

    private static string Shell(string file, string arguments)
    {
        using (Process process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
        {
            string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    // Raw ZPL printed to a CUPS queue reaches the queue's printer (a listener on
    // 127.0.0.1), and the installed printers are the queues' names. cupsd is started when it is
    // not running.
    [Fact]
    public void CupsPrintsRawCommandsAndListsTheQueue()
    {
        if (!Shell("lpstat", "-r").Contains("is running"))
        {
            Shell("cupsd", string.Empty);
            for (int i = 0; i < 50 && !Shell("lpstat", "-r").Contains("is running"); i++)
                Thread.Sleep(100);
        }
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        string queue = "ZPLTEST" + port;
        try
        {
            Shell("lpadmin", "-p " + queue + " -E -v socket://127.0.0.1:" + port);
            Assert.Contains(queue, Utils.GetInstalledPrinters());

            using (UnixPrintJob job = new UnixPrintJob(new PrinterSettings { PrinterName = queue }))
                job.PrintRawCommands(new List<byte[]> { Encoding.ASCII.GetBytes("^XA^FO10,10^FDHi^FS^XZ") });

            IAsyncResult accept = listener.BeginAcceptTcpClient(null, null);
            Assert.True(accept.AsyncWaitHandle.WaitOne(60000), "CUPS did not reach the printer");
            using (TcpClient client = listener.EndAcceptTcpClient(accept))
            using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                Assert.Equal("^XA^FO10,10^FDHi^FS^XZ", reader.ReadToEnd());
        }
        finally
        {
            Shell("lpadmin", "-x " + queue);
            listener.Stop();
        }
    }
}
