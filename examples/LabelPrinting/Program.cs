using System;
using System.IO;
using System.Net;
using Neodynamic.SDK.Printing;

// Builds a 4 x 3 inch label in code, saves it as an XML template and loads it back, renders it
// to PNG and prints it (ZPL) to a network printer at 127.0.0.1:<port>, then sends a status query
// through the printer utilities. Steps that a hidden string table stops print the reason.
// Usage: LabelPrinting.exe <port> [output.png]
internal static class Program
{
    private static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 9100;
        string png = args.Length > 1 ? args[1] : "label.png";

        ThermalLabel label = new ThermalLabel(UnitType.Inch, 4, 3);
        label.Items.Add(new TextItem(0.2, 0.2, 3.6, 0.5, "Sample label") { Font = new Font("NativePrinterFont0", 24) });
        label.Items.Add(new BarcodeItem(0.2, 0.8, 3.6, 1.2, BarcodeSymbology.Code128, "ABC-12345"));
        label.Items.Add(new RectangleShapeItem(0.1, 0.1, 3.8, 2.8));
        label.Items.Add(new LineShapeItem(0.2, 2.2, 3.6, 0.03));

        // 1. XML template round trip
        string xml = label.GetXmlTemplate();
        ThermalLabel loaded = ThermalLabel.CreateFromXmlTemplate(xml);
        Console.WriteLine("template: {0} items, {1} x {2} {3}", loaded.Items.Count, loaded.Width, loaded.Height, loaded.UnitType);

        // label expressions, as the renderer and printer evaluate them for each label
        Run("expression", () =>
        {
            ExpressionEngine engine = ExpressionBuilder.DefaultExpressionEngine;
            engine.SetCustomVariable("labelNumber", 1, typeof(int));
            Console.WriteLine("expression: {0}", engine.Evaluate("\"Label \" + (labelNumber + 1) + \" of \" + \"abc\".ToUpper()"));
        });

        // 2. render to PNG (trial mode: the licence is not set)
        Run("render png", () =>
        {
            using (PrintJob job = new PrintJob())
            using (FileStream fs = File.Create(png))
                job.ExportToImage(loaded, fs, new ImageSettings(ImageFormat.Png), 203);
            Console.WriteLine("png: {0} ({1} bytes)", png, new FileInfo(png).Length);
        });

        Run("render svg", () =>
        {
            string svg = Path.ChangeExtension(png, ".svg");
            using (PrintJob job = new PrintJob())
            using (FileStream fs = File.Create(svg))
                job.ExportToImage(loaded, fs, new ImageSettings(ImageFormat.Svg), 203);
            Console.WriteLine("svg: {0} ({1} bytes)", svg, new FileInfo(svg).Length);
        });

        // 3/4. native commands to the network printer
        Run("print", () =>
        {
            PrinterSettings ps = new PrinterSettings { ProgrammingLanguage = ProgrammingLanguage.ZPL, Dpi = 203 };
            ps.Communication.CommunicationType = CommunicationType.Network;
            ps.Communication.NetworkIPAddress = IPAddress.Loopback;
            ps.Communication.NetworkPort = port;
            using (PrintJob job = new PrintJob(ps))
                job.Print(loaded);
            Console.WriteLine("printed to 127.0.0.1:{0}", port);
        });

        // 5. a raw command through the printer utilities (the same network route)
        Run("command", () =>
        {
            PrinterSettings ps = new PrinterSettings { ProgrammingLanguage = ProgrammingLanguage.ZPL };
            ps.Communication.CommunicationType = CommunicationType.Network;
            ps.Communication.NetworkIPAddress = IPAddress.Loopback;
            ps.Communication.NetworkPort = port;
            PrintUtils.ExecuteCommand("~HS", ps);
            Console.WriteLine("status query sent to 127.0.0.1:{0}", port);
        });
        return 0;
    }

    private static void Run(string step, Action a)
    {
        try { a(); }
        catch (Exception ex) { Console.WriteLine("{0}: {1}: {2}", step, ex.GetType().Name, ex.Message); if (Environment.GetEnvironmentVariable("LABEL_TRACE") != null) Console.WriteLine(ex); }
    }
}
