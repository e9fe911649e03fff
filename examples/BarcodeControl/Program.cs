using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Neodynamic.WinControls.BarcodeProfessional;
using Neodynamic.WinControls.Design;

// Puts the barcode control and the barcode builder on a form the way an application does, saves
// a picture of the form (and the barcode as PNG when the control can be created) to the folder
// given as argument, and runs the checksum utilities. What stops a step is printed and shown.
internal static class Program
{
    [STAThread]
    private static int Main(string[] args)
    {
        string folder = args.Length > 0 ? args[0] : ".";
        Form form = new Form { Text = "Barcode control", ClientSize = new Size(640, 360) };
        FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
        form.Controls.Add(panel);

        Control barcode = Try("barcode control", panel, () =>
        {
            BarcodeProfessional control = new BarcodeProfessional();
            control.Symbology = Symbology.Code128;
            control.Code = "ABC-12345";
            control.Size = new Size(300, 120);
            return control;
        });
        Try("barcode builder", panel, () => new BarcodeBuilderUI { Size = new Size(600, 200) });

        form.Shown += delegate
        {
            Application.DoEvents();
            form.Refresh();
            Application.DoEvents();
            Rectangle area = form.RectangleToScreen(form.ClientRectangle);
            using (Bitmap picture = new Bitmap(area.Width, area.Height))
            {
                using (Graphics graphics = Graphics.FromImage(picture))
                    graphics.CopyFromScreen(area.Location, Point.Empty, area.Size);
                string file = System.IO.Path.Combine(folder, "barcode-form.png");
                picture.Save(file, ImageFormat.Png);
                Console.WriteLine("form picture: " + file);
            }
            if (barcode is BarcodeProfessional)
            {
                string file = System.IO.Path.Combine(folder, "barcode.png");
                ((BarcodeProfessional)barcode).Save(file, ImageFormat.Png);
                Console.WriteLine("barcode image: " + file);
            }
            form.Close();
        };
        Application.Run(form);

        Report("Code 11 check digit of 123-45", () => BarcodeUtils.GetCode11Checksum("123-45", false));
        Report("Code 11 C and K digits of 123-45", () => BarcodeUtils.GetCode11Checksum("123-45", true));
        Report("VIN 1M8GDM9AXKP042788", () => { BarcodeUtils.VinChecksumValidation("1M8GDM9AXKP042788"); return "valid"; });
        Report("modulus 10 check digit of 123456789012", () => BarcodeUtils.GetModulus10Checksum("123456789012"));
        Report("Code 39 check character of ABC", () => BarcodeUtils.GetCode39Checksum("ABC"));
        Report("Deutsche Post modulus 11 of 12345678", () => BarcodeUtils.GetDeutschePostModulus11Checksum("12345678"));
        return 0;
    }

    private static Control Try(string name, Control parent, Func<Control> create)
    {
        Control control;
        try
        {
            control = create();
            Console.WriteLine(name + ": created");
        }
        catch (Exception e)
        {
            string reason = name + " not created: " + Reason(e);
            Console.WriteLine(reason);
            control = new Label { Text = reason, AutoSize = false, Size = new Size(600, 60) };
        }
        parent.Controls.Add(control);
        return control;
    }

    private static void Report(string name, Func<object> job)
    {
        try
        {
            Console.WriteLine(name + ": " + job());
        }
        catch (Exception e)
        {
            Console.WriteLine(name + ": stopped, " + Reason(e));
        }
    }

    private static string Reason(Exception e)
    {
        while (e.InnerException != null)
            e = e.InnerException;
        return e.GetType().Name + ": " + e.Message;
    }
}
