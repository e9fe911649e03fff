using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Neodynamic.SDK.ZPLPrinter;
using Neodynamic.SDK.ZPLPrinter.Printing;
using SkiaSharp;

// Renders a ZPL label (text, box, barcode) to PNG, PDF and the other output formats, stores a
// font, a graphic and a format in the printer's memory, saves the printer as JSON and restores it,
// and prints ZPL through CUPS to a raw queue whose printer is a TCP listener on 127.0.0.1:<port>
// (cupsd is started when it is not running). Steps that a hidden string table stops print the
// reason; the renderer is also driven with the commands the parser would make (it is internal to
// the assembly, which lets this example in). Usage: ZPLPrinterExample.exe <port> [output folder]
internal static class Program
{
    private const string Label = "^XA^PW406^LL300^FO20,20^GB366,260,4^FS^FO40,40^A0N,40,30^FDShip to: Lot 7^FS^FO40,100^BY2^BCN,80,Y,N,N^FD12345678^FS^XZ";

    private static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 9100;
        string folder = args.Length > 1 ? args[1] : ".";
        Directory.CreateDirectory(folder);

        using (ZPLPrinter printer = new ZPLPrinter(string.Empty, string.Empty))
        {
            // 1 and 2: the label in every output format (trial mode: no licence is set)
            foreach (RenderOutputFormat format in Enum.GetValues(typeof(RenderOutputFormat)))
            {
                Run("render " + format, () =>
                {
                    printer.RenderOutputFormat = format;
                    List<byte[]> pages = printer.ProcessCommands(Label);
                    string file = Path.Combine(folder, "label." + format.ToString().ToLowerInvariant());
                    File.WriteAllBytes(file, pages[0]);
                    Console.WriteLine("{0}: {1} page(s), {2} ({3} bytes)", format, pages.Count, file, pages[0].Length);
                });
            }

            // 1 without the parser: the label's commands as the parser would make them, drawn by the
            // renderer and saved with SkiaSharp (the pages above stop at the parser and at the trial
            // pattern's text); then the barcode alone, which stops at the engine's hidden settings
            Run("render without parser", () =>
            {
                SKBitmap label = RenderCommands(new ZPLCmdFO { X = 20, Y = 20 }, new ZPLCmdGB { Width = 366, Height = 260, Thickness = 4 }, new ZPLCmdFS(),
                    new ZPLCmdFO { X = 40, Y = 40 }, new ZPLCmdAAt { Orientation = 'N', Height = 40, Drive = "E:", FileName = "SANS", FileExtension = ".TTF" }, new ZPLCmdFD { A = "Ship to: Lot 7" }, new ZPLCmdFS(),
                    new ZPLCmdFO { X = 40, Y = 100 }, new ZPLCmdGF { Format = 'A', TotalByteCount = 192, DataByteCount = 192, BytesPerRow = 8, Data = "VF:::::::,,,,,,,,M0HFM0:::::::" }, new ZPLCmdFS());
                string file = Path.Combine(folder, "renderer.png");
                using (SKImage image = SKImage.FromBitmap(label))
                using (SKData data = image.Encode(SKEncodedImageFormat.Png, 100))
                    File.WriteAllBytes(file, data.ToArray());
                Console.WriteLine("renderer: {0}x{1} label, {2}", label.Width, label.Height, file);
            });
            Run("render barcode", () => RenderCommands(new ZPLCmdFO { X = 40, Y = 100 }, new ZplBarcodeDefaultsCmd(), new Code128BarcodeCommand { Orientation = 'N', Height = 80 }, new ZPLCmdFD { A = "12345678" }, new ZPLCmdFS()));

            // 3: fonts, graphics and formats in the printer's memory
            Run("store font", () =>
            {
                printer.AddFont("E:SANS.TTF", "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf");
                Console.WriteLine("fonts: {0}", string.Join(", ", printer.GetFonts()));
            });
            Run("store graphic", () =>
            {
                printer.AddGraphic("R:LOGO.GRF", Logo());
                printer.RenameGraphic("R:LOGO.GRF", "E:LOGO.GRF");
                ZPLCmdGF graphic = printer.Graphics["E:LOGO.GRF"];
                Console.WriteLine("graphics: {0}; E:LOGO.GRF is {1} bytes, {2} per row", string.Join(", ", printer.GetGraphics()), graphic.TotalByteCount, graphic.BytesPerRow);
            });
            Run("recall graphic", () =>
            {
                byte[] png = printer.GetGraphic("E:LOGO.GRF");
                if (png == null)
                {
                    Console.WriteLine("recall graphic: E:LOGO.GRF is not stored");
                    return;
                }
                File.WriteAllBytes(Path.Combine(folder, "logo.png"), png);
                Console.WriteLine("logo.png: {0} bytes", png.Length);
            });
            Run("store format", () =>
            {
                printer.AddFormat("R:SHIP.ZPL", Encoding.ASCII.GetBytes("^XA^DFR:SHIP.ZPL^FS^FO40,40^A0N,40,30^FN1^FS^XZ"));
                Console.WriteLine("formats: {0}", string.Join(", ", printer.GetFormats()));
            });

            // 4: the printer's settings and memory as JSON, and back
            Run("json", () =>
            {
                printer.Dpi = 300;
                string json = printer.ToJson();
                File.WriteAllText(Path.Combine(folder, "printer.json"), json);
                using (ZPLPrinter restored = ZPLPrinter.FromJson(json))
                    Console.WriteLine("json: {0} chars; restored at {1} dpi with fonts [{2}] and graphics [{3}]", json.Length, restored.Dpi, string.Join(", ", restored.NonResidentFonts.Keys), string.Join(", ", restored.GetGraphics()));
            });
        }

        // 5: print through CUPS
        Run("cups", () => PrintThroughCups(port));
        return 0;
    }

    private static SKBitmap RenderCommands(params ZPLCmd[] commands)
    {
        ZplRenderer renderer = new ZplRenderer();
        renderer.ResetState();
        renderer.ForegroundColor = SKColors.Black;
        renderer.EraseColor = SKColors.White;
        renderer.Resources.ZplFonts["E:SANS.TTF"] = File.ReadAllBytes("/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf");
        ZPLFormat format = new ZPLFormat();
        format.Commands.Add(new ZPLCmdXA());
        format.Commands.Add(new ZPLCmdPW { Width = 406 });
        format.Commands.Add(new ZPLCmdLL { Length = 300 });
        format.Commands.AddRange(commands);
        renderer.Formats = new List<ZPLFormat> { format };
        renderer.RenderLabel();
        return renderer.LabelBitmap;
    }

    private static byte[] Logo()
    {
        using (SKBitmap bitmap = new SKBitmap(64, 32))
        using (SKCanvas canvas = new SKCanvas(bitmap))
        using (SKPaint paint = new SKPaint { Color = SKColors.Black })
        {
            canvas.Clear(SKColors.White);
            canvas.DrawRect(4, 4, 24, 24, paint);
            canvas.DrawCircle(46, 16, 12, paint);
            using (SKImage image = SKImage.FromBitmap(bitmap))
            using (SKData data = image.Encode(SKEncodedImageFormat.Png, 100))
                return data.ToArray();
        }
    }

    private static void PrintThroughCups(int port)
    {
        if (!Shell("lpstat", "-r").Contains("is running"))
        {
            Shell("cupsd", string.Empty);
            for (int i = 0; i < 50 && !Shell("lpstat", "-r").Contains("is running"); i++)
                Thread.Sleep(100);
        }
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        string queue = "ZPLEXAMPLE";
        try
        {
            Shell("lpadmin", "-p " + queue + " -E -v socket://127.0.0.1:" + port);
            Console.WriteLine("printers: {0}", string.Join(", ", Utils.GetInstalledPrinters()));
            using (UnixPrintJob job = new UnixPrintJob(new PrinterSettings { PrinterName = queue }))
                job.PrintRawCommands(new List<byte[]> { Encoding.ASCII.GetBytes(Label) });
            listener.Server.ReceiveTimeout = 30000;
            IAsyncResult accept = listener.BeginAcceptTcpClient(null, null);
            if (!accept.AsyncWaitHandle.WaitOne(30000))
                throw new TimeoutException("CUPS did not reach the printer at 127.0.0.1:" + port);
            using (TcpClient client = listener.EndAcceptTcpClient(accept))
            using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                Console.WriteLine("printer at 127.0.0.1:{0} received: {1}", port, reader.ReadToEnd());
        }
        finally
        {
            Shell("lpadmin", "-x " + queue);
            listener.Stop();
        }
    }

    private static string Shell(string file, string arguments)
    {
        ProcessStartInfo start = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        using (Process process = Process.Start(start))
        {
            string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    private static void Run(string step, Action action)
    {
        try
        {
            action();
        }
        catch (Exception ex)
        {
            while (ex.InnerException != null)
                ex = ex.InnerException;
            Console.WriteLine("{0}: stopped: {1}: {2}", step, ex.GetType().Name, ex.Message);
        }
    }
}
