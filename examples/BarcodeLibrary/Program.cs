using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Neodynamic.SDK.Barcode;

// Makes a Code 128 barcode and renders it to PNG, EPS and PCX, draws it on a bitmap's Graphics and
// saves its settings as XML and loads them back; then opens the builder UI on a form and closes it
// after a few seconds. Steps that a hidden string table stops print the reason.
// Usage: BarcodeLibrary.exe [output.png]
internal static class Program
{
    [STAThread]
    private static int Main(string[] args)
    {
        string png = args.Length > 0 ? args[0] : "barcode.png";
        BarcodeProfessional barcode = null;

        Run("create", () =>
        {
            barcode = new BarcodeProfessional();
            barcode.Symbology = Symbology.Code128;
            barcode.Code = "ABC-12345";
        });
        if (barcode != null)
        {
            Run("render png", () => { barcode.Save(png, ImageFormat.Png); Console.WriteLine("png: " + png); });
            Run("render eps", () => barcode.SaveEps(Path.ChangeExtension(png, ".eps"), Encoding.ASCII));
            Run("render pcx", () => File.WriteAllBytes(Path.ChangeExtension(png, ".pcx"), barcode.GetBarcodeImagePcx(96)));
            Run("draw", () =>
            {
                using (Bitmap bitmap = new Bitmap(400, 200))
                using (Graphics g = Graphics.FromImage(bitmap))
                    barcode.DrawOnCanvas(g, new PointF(10, 10));
            });
            Run("xml", () =>
            {
                XmlSerializer serializer = new XmlSerializer(typeof(BarcodeProfessional));
                StringWriter xml = new StringWriter();
                serializer.Serialize(xml, barcode);
                BarcodeProfessional loaded = (BarcodeProfessional)serializer.Deserialize(new StringReader(xml.ToString()));
                Console.WriteLine("xml: {0} {1}", loaded.Symbology, loaded.Code);
            });
        }

        Run("builder ui", () =>
        {
            using (Form form = new Form())
            using (Timer close = new Timer())
            {
                form.Text = "Barcode Builder UI";
                form.Size = new Size(1000, 700);
                form.Controls.Add(new BarcodeBuilderUI { Dock = DockStyle.Fill });
                close.Interval = 3000;
                close.Tick += delegate { form.Close(); };
                close.Start();
                Application.Run(form);
            }
        });
        return 0;
    }

    private static void Run(string step, Action action)
    {
        try
        {
            action();
            Console.WriteLine("{0}: done", step);
        }
        catch (Exception e)
        {
            while (e.InnerException != null) e = e.InnerException;
            Console.WriteLine("{0}: stopped: {1}: {2}", step, e.GetType().Name, e.Message);
        }
    }
}
