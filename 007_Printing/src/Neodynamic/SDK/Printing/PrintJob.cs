/*
 * Builds printer command bytes or rendered output for a ThermalLabel, and for printing sends those
 * bytes through a PortWriter. Command generation clones the label and sets the job's dpi on the
 * clone. It then picks one LabelPrinter path by data source, counters and masks, collecting output
 * in two buffers. LabelPrinter appends to RawData, and FlushBuffer moves each label into the job
 * output. Export follows a similar selection into LabelRenderer at a caller-given dpi, while
 * PrinterSettings, when set, overrides the job's own language and dpi for commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace Neodynamic.SDK.Printing
{
    /// <summary>Printer connection of a PrinterSettings: network, serial, parallel, driver, USB or stream.</summary>
    public class PrinterCommunication
    {
        public CommunicationType CommunicationType { get; set; } = CommunicationType.NotDefined;
        public IPAddress NetworkIPAddress { get; set; } = IPAddress.None;
        public int NetworkPort { get; set; } = 9100;
        public int NetworkTimeout { get; set; } = 1500;
        public string SerialPortName { get; set; } = "";
        public int SerialPortBaudRate { get; set; } = 9600;
        public SerialPortParity SerialPortParity { get; set; } = SerialPortParity.None;
        public SerialPortStopBits SerialPortStopBits { get; set; } = SerialPortStopBits.One;
        public int SerialPortDataBits { get; set; } = 8;
        public SerialPortHandshake SerialPortFlowControl { get; set; } = SerialPortHandshake.XOnXOff;
        public string ParallelPortName { get; set; } = "LPT1";
        /// <summary>Where the commands go for CommunicationType.Stream.</summary>
        public Stream Stream { get; set; }

        /// <summary>
        /// Shallow copy: the clone shares the same Stream and IPAddress objects with the original.
        /// </summary>
        public PrinterCommunication Clone() { return (PrinterCommunication)MemberwiseClone(); }
    }

    /// <summary>The target printer: name or default, language, resolution and connection.</summary>
    public class PrinterSettings
    {
        public PrinterSettings() { }

        public string PrinterName { get; set; } = "";
        public bool UseDefaultPrinter { get; set; }
        public ProgrammingLanguage ProgrammingLanguage { get; set; } = ProgrammingLanguage.ZPL;
        public double Dpi { get; set; } = 203;
        public PrinterCommunication Communication { get; set; } = new PrinterCommunication();

        public PrinterSettings Clone()
        {
            PrinterSettings p = (PrinterSettings)MemberwiseClone();
            // Communication is cloned separately, so changing the copy's connection leaves the
            // original's alone; the Stream inside it is still shared.
            p.Communication = Communication.Clone();
            return p;
        }
    }

    /// <summary>Image export settings: format, scale, anti-aliasing, background.</summary>
    public class ImageSettings
    {
        public ImageSettings() { }

        public ImageSettings(ImageFormat format) { ImageFormat = format; }

        public ImageFormat ImageFormat { get; set; } = ImageFormat.Png;
        public double ScaleX { get; set; } = 1;
        public double ScaleY { get; set; } = 1;
        public bool AntiAlias { get; set; } = true;
        public bool TransparentBackground { get; set; }
        /// <summary>JPEG quality 1-100.</summary>
        public int JpegQualityLevel { get; set; } = 90;
        /// <summary>Longest side in pixels of a thumbnail instead of the full image (0 = full size).</summary>
        public int ThumbnailSize { get; set; }
        /// <summary>Write the dpi into PNG files (pHYs chunk).</summary>
        public bool PngIncludeDpiMetadata { get; set; }
    }

    /// <summary>Metadata written into exported PDF documents.</summary>
    public class PdfMetadata
    {
        public string Author { get; set; }
        public string Creator { get; set; }
        public string Producer { get; set; }
        public string Title { get; set; }
        public string Subject { get; set; }
        public int? RasterDpi { get; set; }
        public bool UseVectorDrawing { get; set; } = true;
    }

    /// <summary>Fingerprint/Direct Protocol options of a print job.</summary>
    public class FingerprintSettings
    {
        /// <summary>When true the RUN command that starts the layout is not appended.</summary>
        public bool DisableRun { get; set; }
        /// <summary>
        /// Shallow copy; the only state is a bool.
        /// </summary>
        public FingerprintSettings Clone() { return (FingerprintSettings)MemberwiseClone(); }
    }

    public class LabelException : Exception
    {
        public LabelException() { }
        public LabelException(string message) : base(message) { }
        protected LabelException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public LabelException(string message, Exception inner) : base(message, inner) { }
        public LabelException(int errorCode, string message) : base(message) { ErrorCode = errorCode; }
        /// <summary>
        /// Zero for every constructor except the one taking an error code, and read-only from
        /// outside.
        /// </summary>
        public int ErrorCode { get; private set; }
    }

    public delegate void PrintJobLabelProgressEventHandler(object sender, PrintJobLabelProgressEventArgs e);

    /// <summary>
    /// Turns a label into native printer commands (ZPL, EPL, Fingerprint...) with copies, replicates,
    /// counters, masks and data, sends them to the printer named in PrinterSettings, and exports the
    /// label to PNG/JPEG/PCX/SVG images or PDF.
    /// </summary>
    public class PrintJob : IDisposable
    {
        /// <summary>
        /// Collects the finished job across labels, while RawData holds only the label being built;
        /// FlushBuffer moves one into the other.
        /// </summary>
        private readonly List<byte> _output = new List<byte>();

        public PrintJob() { }

        public PrintJob(PrinterSettings printerSettings) { PrinterSettings = printerSettings; }

        public PrinterSettings PrinterSettings { get; set; }
        public ThermalLabel ThermalLabel { get; set; }
        public int Copies { get; set; } = 1;
        public int Replicates { get; set; }
        public double Dpi { get; set; } = 203;
        public PrintOrientation PrintOrientation { get; set; } = PrintOrientation.Portrait;
        public ProgrammingLanguage ProgrammingLanguage { get; set; } = ProgrammingLanguage.ZPL;
        /// <summary>Use a stored format for data rows (layout sent once, then only the variable data).</summary>
        public bool CommandsOptimizationEnabled { get; set; } = true;
        public bool RenderCacheEnabled { get; set; }
        public ExpressionEngine ExpressionEngine { get; set; }
        public FingerprintSettings FingerprintSettings { get; set; } = new FingerprintSettings();

        /// <summary>Raised after each label (or row of labels) is generated; setting Cancel stops the job.</summary>
        public event PrintJobLabelProgressEventHandler LabelPrinted;

        /// <summary>Commands of the label being built (LabelPrinter appends here).</summary>
        internal List<byte> RawData { get; } = new List<byte>();

        /// <summary>Moves the current label's commands to the job output.</summary>
        internal void FlushBuffer()
        {
            _output.AddRange(RawData);
            RawData.Clear();
        }

        /// <summary>Raises LabelPrinted; true when a handler cancels the job.</summary>
        internal bool NotifyLabelPrinted(int labelIndex, int totalLabels, byte[] commands, byte[] image)
        {
            // Copies the delegate to a local so the null check and the call see the same handler
            // list; with no handlers the job is never cancelled.
            PrintJobLabelProgressEventHandler h = LabelPrinted;
            if (h == null) return false;
            // A new args object per call, so Cancel set during one label does not carry over to
            // the next.
            PrintJobLabelProgressEventArgs e = new PrintJobLabelProgressEventArgs(labelIndex, totalLabels, commands, image);
            h(this, e);
            return e.Cancel;
        }

        /// <summary>
        /// PrinterSettings, when present, wins over the job's own ProgrammingLanguage.
        /// </summary>
        private ProgrammingLanguage Language { get { return PrinterSettings != null ? PrinterSettings.ProgrammingLanguage : ProgrammingLanguage; } }

        /// <summary>
        /// PrinterSettings, when present, also wins over the job's own Dpi for command generation.
        /// </summary>
        private double JobDpi { get { return PrinterSettings != null ? PrinterSettings.Dpi : Dpi; } }

        /// <summary>Native commands of the current label, generated through the label printer.</summary>
        public byte[] GetBinaryNativePrinterCommands() { return GetBinaryNativePrinterCommands(ThermalLabel); }

        public byte[] GetBinaryNativePrinterCommands(ThermalLabel label)
        {
            if (label == null) throw new ArgumentNullException("label");
            // Both buffers are emptied first, so bytes left by an earlier or interrupted call
            // never reach this result.
            RawData.Clear();
            _output.Clear();
            // The job works on a clone whose Dpi is set to the job's, so the caller's label keeps
            // its own Dpi.
            ThermalLabel lbl = label.Clone();
            lbl.Dpi = JobDpi;
            ProgrammingLanguage lang = Language;
            bool stored = CommandsOptimizationEnabled;
            // Selection order is data source, then counters, then masks, then plain replicated
            // copies, and exactly one path runs.
            if (lbl.DataSource != null)
            {
                // With a data source, labels with counter or masked items are first rebuilt by
                // BuildCounterFields, whose returned label is used from here on.
                if (LabelItemHelper.HasCounterItems(ref lbl) || LabelItemHelper.HasMaskedItems(ref lbl))
                    lbl = LabelPrinter.BuildCounterFields(lbl, this);
                // A stored format is used only when optimization is on and the language is not a
                // direct one; otherwise each data row is printed as a full label.
                if (stored && !PrintingHelpers.IsDirectLanguage(lang))
                    LabelPrinter.PrintStaticLabels(lbl, this, lang);
                else
                    LabelPrinter.PrintDataLabels(lbl, this, lang);
            }
            else if (LabelItemHelper.HasCounterItems(ref lbl))
                LabelPrinter.PrintCounterLabel(lbl, this, lang, stored);
            else if (LabelItemHelper.HasMaskedItems(ref lbl))
                LabelPrinter.PrintMaskedLabel(lbl, this, lang, stored);
            else
                LabelPrinter.PrintReplicatedLabel(lbl, this, lang, stored);
            // Flushes what the last label left in RawData, copies the job output, and then clears
            // it, so the job holds no bytes between calls.
            FlushBuffer();
            byte[] result = _output.ToArray();
            _output.Clear();
            return result;
        }

        /// <summary>
        /// Decodes the bytes as UTF-8, so byte sequences that are not valid UTF-8, such as raw
        /// graphic rows, are replaced in the string; sending should use the byte array.
        /// </summary>
        public string GetNativePrinterCommands() { return Encoding.UTF8.GetString(GetBinaryNativePrinterCommands()); }

        public string GetNativePrinterCommands(ThermalLabel label) { return Encoding.UTF8.GetString(GetBinaryNativePrinterCommands(label)); }

        /// <summary>Generates the label's commands and sends them to the printer of PrinterSettings.</summary>
        public void Print(ThermalLabel label)
        {
            // Checked before anything is generated, because the connection comes from
            // PrinterSettings.
            if (PrinterSettings == null)
                throw new LabelException(ThermalLabel.I18N.GetResourceString("EXCEPTION_PROP_NOTSET_SPECIFIC"));
            // The printed label becomes the job's current ThermalLabel, which the parameterless
            // Print and GetNativePrinterCommands use later.
            ThermalLabel = label;
            byte[] commands = GetBinaryNativePrinterCommands(label);
            // A new PortWriter is created for each call and disposed once the bytes are sent.
            using (PortWriter writer = new PortWriter())
                writer.SendDataToPrinter(PrinterSettings, commands);
        }

        public void Print() { Print(ThermalLabel); }

        /// <summary>
        /// Each label is generated and sent separately, so an exception stops the loop with the
        /// earlier labels already sent.
        /// </summary>
        public void Print(List<ThermalLabel> labels) { foreach (ThermalLabel l in labels) Print(l); }

        /// <summary>
        /// Export works on a clone carrying the requested dpi, leaving the caller's label and the
        /// job's Dpi untouched.
        /// </summary>
        private ThermalLabel Prepare(ThermalLabel label, double dpi)
        {
            if (label == null) throw new ArgumentNullException("label");
            ThermalLabel lbl = label.Clone();
            lbl.Dpi = dpi;
            return lbl;
        }

        private void Render(ThermalLabel label, Stream output, string fileName, ImageSettings settings, double dpi, bool pdf)
        {
            ThermalLabel lbl = Prepare(label, dpi);
            // Null settings mean defaults: PNG, scale 1, anti-aliased, opaque background.
            if (settings == null) settings = new ImageSettings();
            // Mirrors the command selection order, plus a Copies > 1 branch that only applies when
            // there is no data source, counter or mask.
            if (lbl.DataSource != null)
            {
                if (LabelItemHelper.HasCounterItems(ref lbl) || LabelItemHelper.HasMaskedItems(ref lbl))
                    LabelRenderer.RenderConvertedLabelD(this, lbl, output, fileName, settings, pdf, false, pdf);
                else
                    LabelRenderer.RenderLabelPages(this, lbl, output, fileName, settings, pdf, false, pdf);
            }
            else if (LabelItemHelper.HasCounterItems(ref lbl))
                LabelRenderer.RenderConvertedLabelB(this, lbl, output, fileName, settings, pdf, false, pdf);
            else if (LabelItemHelper.HasMaskedItems(ref lbl))
                LabelRenderer.RenderConvertedLabelC(this, lbl, output, fileName, settings, pdf, false, pdf);
            else if (Copies > 1)
                LabelRenderer.RenderConvertedLabelA(this, lbl, output, fileName, settings, pdf, false, pdf);
            else
                LabelRenderer.RenderLabelImage(this, lbl, output, fileName, settings, pdf, false, pdf);
        }

        public void ExportToImage(ThermalLabel label, Stream output, ImageSettings imageSettings, double dpi) { Render(label, output, null, imageSettings, dpi, false); }

        public void ExportToImage(ThermalLabel label, string fileName, ImageSettings imageSettings, double dpi) { Render(label, null, fileName, imageSettings, dpi, false); }

        public void ExportToImage(Stream output, ImageSettings imageSettings, double dpi) { Render(ThermalLabel, output, null, imageSettings, dpi, false); }

        public void ExportToImage(string fileName, ImageSettings imageSettings, double dpi) { Render(ThermalLabel, null, fileName, imageSettings, dpi, false); }

        /// <summary>Vector PDF (one page per label); the metadata's texts go into the document info.</summary>
        public void ExportToPdf(ThermalLabel label, Stream output, double dpi, PdfMetadata metadata = null)
        {
            // Metadata goes into static LabelRenderer fields, so it stays in effect for later
            // exports until replaced. Null metadata keeps whatever was set before.
            ApplyMetadata(metadata);
            Render(label, output, null, new ImageSettings(ImageFormat.Pdf), dpi, true);
        }

        public void ExportToPdf(ThermalLabel label, string fileName, double dpi, PdfMetadata metadata = null)
        {
            ApplyMetadata(metadata);
            Render(label, null, fileName, new ImageSettings(ImageFormat.Pdf), dpi, true);
        }

        /// <summary>An HTML page showing the label as a PNG image (one per label page of the job) at the dpi.</summary>
        public void ExportToHtml(ThermalLabel label, Stream output, double dpi, string title)
        {
            // The label is rendered to PNG in memory and embedded as a base64 data URI, so the
            // page needs no separate image file; the title is HTML-encoded.
            using (MemoryStream png = new MemoryStream())
            {
                ExportToImage(label, png, new ImageSettings(ImageFormat.Png), dpi);
                string html = "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + System.Net.WebUtility.HtmlEncode(title ?? "") +
                    "</title></head><body><img alt=\"label\" src=\"data:image/png;base64," + Convert.ToBase64String(png.ToArray()) + "\"/></body></html>";
                byte[] b = Encoding.UTF8.GetBytes(html);
                // Written as UTF-8 to match the meta charset; the output stream is left open.
                output.Write(b, 0, b.Length);
            }
        }

        private static void ApplyMetadata(PdfMetadata m)
        {
            if (m == null) return;
            LabelRenderer.Author = m.Author;
            LabelRenderer.Creator = m.Creator;
            LabelRenderer.Producer = m.Producer;
            LabelRenderer.Title = m.Title;
            LabelRenderer.Subject = m.Subject;
            LabelRenderer.RasterDpi = m.RasterDpi;
        }

        /// <summary>
        /// Only empties the two buffers; the job can still be used afterwards.
        /// </summary>
        public void Dispose() { RawData.Clear(); _output.Clear(); }

        /// <summary>Commands that store a TrueType font in the printer under printerFontName.</summary>
        public static byte[] GetTrueTypeFontPrinterCommands(string ttfFilePath, string printerFontName, ProgrammingLanguage language)
        {
            return GetTrueTypeFontPrinterCommands(File.ReadAllBytes(ttfFilePath), printerFontName, language);
        }

        public static byte[] GetTrueTypeFontPrinterCommands(byte[] ttf, string printerFontName, ProgrammingLanguage language)
        {
            // The stored name is upper-cased for both languages.
            string name = printerFontName.ToUpperInvariant();
            if (language == ProgrammingLanguage.ZPL)
            {
                // ZPL ~DU takes the name, the size in bytes, and then the font as uppercase hex,
                // two characters per byte.
                StringBuilder sb = new StringBuilder("~DUE:" + name + ".TTF," + ttf.Length + ",");
                foreach (byte b in ttf) sb.Append(b.ToString("X2"));
                return Encoding.ASCII.GetBytes(sb.Append('\n').ToString());
            }
            if (language == ProgrammingLanguage.EPL)
            {
                // EPL ES takes the quoted name and size on one line, followed by the raw font
                // bytes.
                List<byte> r = new List<byte>(Encoding.ASCII.GetBytes("ES\"" + name + "\"," + ttf.Length + "\n"));
                r.AddRange(ttf);
                return r.ToArray();
            }
            // Any language other than ZPL or EPL is rejected.
            throw new LabelException(language + ": " + ThermalLabel.I18N.GetResourceString("ProgrammingLanguageNotSupported"));
        }

        /// <summary>Commands that store the image item's picture in the printer under printerImageName.</summary>
        public static byte[] GetImageItemPrinterCommands(ImageItem imageItem, string printerImageName, ProgrammingLanguage language)
        {
            // The bitmap is disposed on every path, including the exception for an unsupported
            // language.
            using (SkiaSharp.SKBitmap bmp = imageItem.RenderBitmap())
            {
                if (bmp == null) return null;
                int bpr;
                if (language == ProgrammingLanguage.ZPL)
                {
                    byte[] data = ItemCommands.ToMonochrome(bmp, out bpr, false);
                    // ZPL ~DG takes the upper-cased name, total bytes and bytes per row, followed
                    // by hex rows with dark pixels set.
                    StringBuilder sb = new StringBuilder("~DGR:" + printerImageName.ToUpperInvariant() + ".GRF," + data.Length + "," + bpr + ",");
                    foreach (byte b in data) sb.Append(b.ToString("X2"));
                    return Encoding.ASCII.GetBytes(sb.Append('\n').ToString());
                }
                if (language == ProgrammingLanguage.EPL)
                {
                    byte[] data = ItemCommands.ToMonochrome(bmp, out bpr, true);
                    // EPL first deletes any stored graphic of that name with GK, then stores it
                    // with GM as raw bytes with light pixels set; the name keeps its case here.
                    List<byte> r = new List<byte>(Encoding.ASCII.GetBytes("GK\"" + printerImageName + "\"\nGM\"" + printerImageName + "\"" + data.Length + "\n"));
                    r.AddRange(data);
                    return r.ToArray();
                }
                throw new LabelException(language + ": " + ThermalLabel.I18N.GetResourceString("ProgrammingLanguageNotSupported"));
            }
        }
    }
}
