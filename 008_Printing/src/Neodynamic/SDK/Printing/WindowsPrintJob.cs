using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Text;

namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// PrintJob allows generating content ready to send to the printer and sending it to the printer.
    /// </summary>
    public class WindowsPrintJob : IDisposable
    {
        private PrinterSettings printerSettings;
        private ThermalLabel myThermalLabel;
        private int _Replicates = 0;
        private PrintOrientation _PrintOrientation = PrintOrientation.Portrait;

        private int _Copies = 1;
        internal List<byte> outputBytes = new List<byte>();
        private PortWriter portWriter = new PortWriter();
        private System.Drawing.Printing.PrintDocument pd;
        private ZipArchive myZip;
        private MemoryStream ms;
        /// <summary>
        /// These fields hold the state of the graphic print in progress and are shared between the
        /// print methods and pd_PrintPage. One instance therefore runs one graphic print at a time.
        /// </summary>
        private int pageCount;
        private int imgCounter;
        private bool isZip;
        private int elemCounter = 1;
        /// <summary>
        /// The number of consecutive pages each image is printed on; it is always at least 1.
        /// </summary>
        private int elemsPerPage = 1;
        private bool bidiEventsAttached;

        /// <summary>
		/// Initializes a new instance of the <see cref="Neodynamic.SDK.Printing.WindowsPrintJob"/> class.
		/// </summary>
        public WindowsPrintJob()
        {
            pd = new System.Drawing.Printing.PrintDocument();
            // StandardPrintController shows no print status dialog.
            pd.PrintController = new StandardPrintController();
            // This handler is detached again in Dispose.
            pd.PrintPage += new PrintPageEventHandler(pd_PrintPage);

        }


        /// <summary>
		/// Initializes a new instance of the <see cref="Neodynamic.SDK.Printing.WindowsPrintJob"/> class.
		/// </summary>
        /// <param name="printerSettings">
		/// A <see cref="Neodynamic.SDK.Printing.PrinterSettings"/> that specifies the printer's properties.
		/// </param>
        public WindowsPrintJob(PrinterSettings printerSettings) : this()
        {
            this.PrinterSettings = printerSettings;
        }
        /// <summary>
		/// Gets or sets the print orientation as an object of <see cref="Neodynamic.SDK.Printing.PrintOrientation"/> that allows altering the way a document is printed, Vertical (i.e. North) or Horizontal (i.e East), 
        /// there are 4 possible types of orientations as given in <see cref="Neodynamic.SDK.Printing.PrintOrientation"/>.
		/// </summary>
		public PrintOrientation PrintOrientation 
		{ 
			get { return this._PrintOrientation; } 
			set 
			{
                this._PrintOrientation = value;
			} 
		}


        /// <summary>
		/// Gets or sets the number of copies to print.
		/// </summary>
        public int Copies
        {
            get { return _Copies; }
            set
            {
                if (value < 1)
                    throw new System.Exception(ThermalLabel.I18N.GetResourceString("EXCEPTION_PARAMMIN1"));

                _Copies = value;
            }

        }

        /// <summary>
		/// Gets or sets the number of replicates.
        /// Replicates is used to speed up printing copies of a ThermalLabel, replicates are added on top of copies.
        /// For example: if Copies = 10 and Replicates = 5 then the engine will send the label 15 times as follows: 1 label + 5 replicates + 1 label + 5 replicates + 1 label + 5 replicates ...
        /// Setting Replicates is recommended in a high-speed environment (e.g. production) because it can significantly speeds up the time it takes to process print jobs (up to 
        /// 65% less time).
        /// The number of replicates should be small. With the previous example, if you print 501 copies of a ThermalLabel then the total number of copies printed would be 505 because the first 501 
        /// labels would contain 1 replicate that is added on top of the 501 copies, making a total of 505 (501+varying replicates).
        /// NOTES:
        /// 1- use replicates only with power-cutting feature OFF (use this feature with printers such as Zebra printers that use PaperOut mode and support GlobalMemory)
        /// 2- replicates will speedup the time it takes to process print jobs as much as the printer's memory allows resending internal printer buffer.
		/// </summary>
        public int Replicates
        {
            get { return _Replicates; }
            set
            {
                // Zero means no replicates; only negative values throw.
                if (value < 0)
                    throw new System.Exception(ThermalLabel.I18N.GetResourceString("EXCEPTION_PARAMMIN1"));

                _Replicates = value;
            }

        }

        /// <summary>
		/// Gets or sets an object of <see cref="Neodynamic.SDK.Printing.PrinterSettings"/> that represents the printer's setting of the targeted printer.
		/// </summary>
		public PrinterSettings PrinterSettings
        {
            get { return printerSettings; }
			set { printerSettings = value; }
        }

        /// <summary>
        /// Gets the current ThermalLabel to be printed.
        /// WARNING: DO NOT modify any properties of the current ThermalLabel, if you do so, the label will be re-rendered every time the print-job is re-sent with the new updated properties and it becomes CPU/memory-intensive.
        /// </summary>
        public ThermalLabel ThermalLabel
        {
            get { return myThermalLabel; }
            set { myThermalLabel = value; }
        }

        /// <summary>
        /// Sets/gets whether commands optimization is enabled or not.
        /// Command optimizations allow you to optimize native printer commands (to a certain extent) and can be very useful when bitmap commands are used.
        /// Command optimization is available for TSC/TPL and ZPL (Markup language only).
        /// </summary>
        public bool CommandsOptimizationEnabled
        {
            get { return _CommandsOptimizationEnabled; }
            set { _CommandsOptimizationEnabled = value; }
        }
        private bool _CommandsOptimizationEnabled = true;

        /// <summary>
        /// Gets or sets the Print Job document name.
        /// </summary>
        public string DocumentName
        {
            get { return _DocumentName; }
            set { _DocumentName = value; }
        }
        private string _DocumentName;

        /// <summary>
        /// Gets the settings for performing fingerprint identification.
        /// </summary>
        public FingerprintSettings FingerprintSettings { get { return _FingerprintSettings; } }
        private FingerprintSettings _FingerprintSettings = new FingerprintSettings();

        /// <summary>
        /// Gets or sets the document print margin, in hundredths of an inch.
        /// This property is only supported for Image-Based Printing. If this property is negative, the default printer margins are used. Please note this property no longer has any effect on Raw-cmd printing.
        /// </summary>
        public double MarginLeft
        {
            get { return _MarginLeft; }
            set { _MarginLeft = value; }
        }
        /// <summary>
        /// Defaults to -1; a negative margin centers the image on that axis in pd_PrintPage.
        /// </summary>
        private double _MarginLeft = -1;

        /// <summary>
        /// Gets or sets the document print margin, in hundredths of an inch.
        /// This property is only supported for Image-Based Printing. If this property is negative, the default printer margins are used. Please note this property no longer has any effect on Raw-cmd printing.
        /// </summary>
        public double MarginTop
        {
            get { return _MarginTop; }
            set { _MarginTop = value; }
        }
        private double _MarginTop = -1;

        /// <summary>
        /// Gets or sets whether labels are printed in duplex (requires printer supporting Duplex emulation for correct operation).
        /// </summary>
        public bool Duplex
        {
            get { return _Duplex; }
            set { _Duplex = value; }
        }
        private bool _Duplex = false;

        /// <summary>
        /// Sends the current ThermalLabel to the printer.
        /// </summary>
        public void Print()
		{
            Print(this.ThermalLabel);
		}

        /// <summary>
        /// Sends any ThermalLabel to the printer.
        /// </summary>
        /// <param name="thermalLabel">
        /// A <see cref="Neodynamic.SDK.Printing.ThermalLabel"/> object to print.
        /// </param>
        public void Print(ThermalLabel thermalLabel)
		{

            if (this.printerSettings == null)
                throw new System.Exception(ThermalLabel.I18N.GetResourceString("EXCEPTION_PROP_NOTSET_SPECIFIC"));

            if (thermalLabel == null)
                throw new System.ArgumentNullException(ThermalLabel.I18N.GetResourceString("EXCEPTION_NULLOBJ"));

            // The label becomes the current ThermalLabel even if sending fails below.
            this.ThermalLabel = thermalLabel;

            // Margins, Duplex and the scale factors play no part on this native-command path.
            using (Neodynamic.SDK.Printing.PrintJob pj = new Neodynamic.SDK.Printing.PrintJob())
            {
                //setup properties
                pj.Copies = this.Copies;
                pj.Dpi = (int)printerSettings.Dpi;
                pj.PrintOrientation = this.PrintOrientation;
                pj.ProgrammingLanguage = printerSettings.ProgrammingLanguage;
                pj.Replicates = this.Replicates;
                pj.ThermalLabel = thermalLabel;
                pj.CommandsOptimizationEnabled = this.CommandsOptimizationEnabled;
                pj.FingerprintSettings.DisableRun = this.FingerprintSettings.DisableRun;

                portWriter.SetDocumentName(DocumentName);

                portWriter.SendDataToPrinter(printerSettings, pj.GetBinaryNativePrinterCommands());
            }

        }


        /// <summary>
        /// Sends a group of ThermalLabel objects as one print-job.
        /// </summary>
        /// <param name="thermalLabelGroup">
        /// A list of <see cref="Neodynamic.SDK.Printing.ThermalLabel"/> objects to print.
        /// </param>
        public void Print(List<ThermalLabel> thermalLabelGroup)
        {
            if (thermalLabelGroup == null)
                throw new ArgumentNullException("thermalLabelGroup");


            // Each label goes through its own Print call. A failure stops the loop after the
            // earlier labels were sent, and the last label printed stays as ThermalLabel.
            foreach (ThermalLabel tl in thermalLabelGroup)
                Print(tl);

        }

        /// <summary>
        /// Sends the current ThermalLabel to be printed as a graphic.
        /// </summary>
        public void PrintAsGraphic()
        {
            PrintAsGraphic(this.ThermalLabel);
        }

        /// <summary>
        /// Sends any ThermalLabel to be printed as a graphic.
        /// </summary>
        /// <param name="thermalLabel">
        /// A <see cref="Neodynamic.SDK.Printing.ThermalLabel"/> to be printed.
        /// </param>
        public void PrintAsGraphic(ThermalLabel thermalLabel)
        {
            ProcessGraphic(thermalLabel, 1.0, 1.0);
        }

        /// <summary>
        /// Sends any ThermalLabel to be printed as a graphic scaled by the specified scale factor.
        /// </summary>
        /// <param name="thermalLabel">
        /// A <see cref="Neodynamic.SDK.Printing.ThermalLabel"/> to be printed.
        /// </param>
        /// <param name="scale">
        /// A number that specifies the scale factor (must be greater than 0.0), for example: 0.5, 1.0, 2.0.
        /// </param>
        public void PrintAsGraphic(ThermalLabel thermalLabel, double scale)
        {
            ProcessGraphic(thermalLabel, scale, scale);
        }

        /// <summary>
        /// Sends any ThermalLabel to be printed as a graphic scaled by the specified X-Y scale factors.
        /// This overload is very useful when you need to print a ThermalLabel width and height which aren't proportional to the actual printer DPI, this way you could achive impossible
        /// printer's DPI sizes, for example: 8088 width by 6060 height or 7322 width and 11811 height.
        /// </summary>
        /// <param name="thermalLabel">
        /// A <see cref="Neodynamic.SDK.Printing.ThermalLabel"/> to be printed.
        /// </param>
        /// <param name="scaleX">
        /// A number that specifies the X scale factor (must be greater than 0.0), for example: 0.5, 1.0, 2.0.
        /// </param>
        /// <param name="scaleY">
        /// A number that specifies the Y scale factor (must be greater than 0.0), for example: 0.5, 1.0, 2.0.
        /// </param>
        public void PrintAsGraphic(ThermalLabel thermalLabel, double scaleX, double scaleY)
        {
            ProcessGraphic(thermalLabel, scaleX, scaleY);
        }

        /// <summary>
        /// Sends any ThermalLabel to be printed as a graphic with a target size.
        /// This overload is very useful when you need to print a ThermalLabel scaled to a size that differs to the actual printer DPI size, this way you could achive
        /// printer's DPI sizes which are normally impossible to achieve, for example: 7322 width by 11811 height label size at 203DPI.
        /// </summary>
        /// <param name="thermalLabel">
        /// A <see cref="Neodynamic.SDK.Printing.ThermalLabel"/> to be printed.
        /// </param>
        /// <param name="targetLabelSize">
        /// A pair of values that specifies the width and height to which the ThermalLabel will scaled and printed, for example: Tuple(7322, 11811), where 7322 and 11811 are in thousandths of an inch.
        /// </param>
        public void PrintAsGraphic(ThermalLabel thermalLabel, Tuple<double, double> targetLabelSize)
        {
            if (thermalLabel == null)
                throw new System.ArgumentNullException(ThermalLabel.I18N.GetResourceString("EXCEPTION_NULLOBJ"));

            if (targetLabelSize == null)
                throw new System.ArgumentNullException("targetLabelSize");

            //get label width and height
            double lW = thermalLabel.Width;
            double lH = thermalLabel.Height;
            if (thermalLabel.IsSheetOfLabels)
            {
                lW = thermalLabel.SheetLabelsWidth;
                lH = thermalLabel.SheetLabelsHeight;
            }
            else if (thermalLabel.LabelsPerRow > 1)
            {
                // Row width counts every label plus the gaps between them. For example, 3 labels
                // 1000 wide with a gap of 125 give 3*1000 + 2*125 = 3250.
                lW = thermalLabel.LabelsPerRow * thermalLabel.Width + (thermalLabel.LabelsPerRow - 1) * thermalLabel.LabelsHorizontalGapLength;
            }

            //calc scaleX, scaleY based upon the targetLabelSize
            // The target is in thousandths of an inch, so the label size is converted to that unit
            // first. For example, a label 4 inches wide with a target of 7322 gives scaleX 1.8305.
            double scaleX = targetLabelSize.Item1 / ConvertUnits(thermalLabel.UnitType, lW, UnitType.Thousandths_of_an_Inch, printerSettings.Dpi);
            double scaleY = targetLabelSize.Item2 / ConvertUnits(thermalLabel.UnitType, lH, UnitType.Thousandths_of_an_Inch, printerSettings.Dpi);

            ProcessGraphic(thermalLabel, scaleX, scaleY);
        }

        private void DisposeGraphical()
        {
            // The archive is disposed before the stream it reads from.
            if (myZip != null)
            {
                myZip.Dispose();
                myZip = null;
            }
            if (ms != null)
            {
                ms.Dispose();
                ms = null;
            }

            // Restarts the per-image repeat count in case a previous print stopped partway
            // through.
            elemCounter = 1;
        }

        private void InitializePrintDocument()
        {
            // A new System.Drawing PrinterSettings carries the system default printer name.
            if (printerSettings.UseDefaultPrinter)
            {
                System.Drawing.Printing.PrinterSettings prnSettings = new System.Drawing.Printing.PrinterSettings();
                pd.PrinterSettings.PrinterName = prnSettings.PrinterName;
            }
            else if (printerSettings.Communication.CommunicationType == CommunicationType.LPT ||
                printerSettings.Communication.CommunicationType == CommunicationType.WinSpoolDriver)
            {
                pd.PrinterSettings.PrinterName = printerSettings.PrinterName;
            }
            else
            {
                // Only LPT and WinSpoolDriver name an installed Windows printer, and this image
                // path prints through one.
                throw new NotSupportedException("CommunicationType not supported for printing graphically: " + printerSettings.Communication.CommunicationType);
            }

            // IsValid is false when no installed printer has that name.
            if (!pd.PrinterSettings.IsValid)
                throw new InvalidOperationException("Printer '" + pd.PrinterSettings.PrinterName + "' not found. You need to make sure that printer is installed in your machine and it is turned ON.");
        }

        private void ProcessGraphic(ThermalLabel thermalLabel, double scaleX, double scaleY)
        {
            if (printerSettings == null)
                throw new System.Exception(ThermalLabel.I18N.GetResourceString("EXCEPTION_PROP_NOTSET_SPECIFIC"));

            if (thermalLabel == null)
                throw new System.ArgumentNullException(ThermalLabel.I18N.GetResourceString("EXCEPTION_NULLOBJ"));

            // Releases the previous job's archive and stream before new ones are assigned.
            DisposeGraphical();

            // The caller's label is kept as ThermalLabel because pd_PrintPage reads its UnitType
            // for margins. DataSource and the copy counts are changed only on the clone made next,
            // so the caller's label is left as passed.
            this.ThermalLabel = thermalLabel;


            //create a copy of ThermalLabel so we can fix Copies and Replicates if needed
            var _myThermalLabel = thermalLabel.Clone();

            bool isSheetOfLabels = _myThermalLabel.IsSheetOfLabels;

            var iCopies = Copies;
            var iReplicates = Replicates;
            var lCopies = 1;


            // An unbound sheet with no DataSource gets one dummy entry per slot
            // (SheetLabelsCount), so every position on the sheet holds the same label. In this
            // case Copies and Replicates are not folded and stay on the PrintJob.
            if (isSheetOfLabels && !_myThermalLabel.IsDataBound && _myThermalLabel.DataSource == null)
            {
                _myThermalLabel.DataSource = new int[_myThermalLabel.SheetLabelsCount];
            }
            else if (!_myThermalLabel.IsDataBound && _myThermalLabel.DataSource == null &&
                    (iCopies > 1 || iReplicates > 0) &&
                    !HasCounterItems(ref _myThermalLabel) && !HasMaskedItems(ref _myThermalLabel))
            {
                // Folding happens only for unbound labels without counter or mask items. Labels
                // with such items keep Copies and Replicates on the PrintJob, which renders each
                // label, rather than having the driver repeat one identical image.
                if (_myThermalLabel.LabelsPerRow > 1)
                {
                    // With several labels per row, the same count becomes a dummy DataSource of
                    // that many entries. The repeats are then laid out across rows inside the
                    // rendered image, and lCopies stays 1. For example, Copies 4 with Replicates 0
                    // gives new int[4], and Copies 2 with Replicates 3 gives new int[6].
                    var _ds = iCopies > 1 ? (iReplicates > 0 ? iReplicates * iCopies : iCopies) : (iReplicates > 0 ? iReplicates : 0);
                    if (_ds > 0)
                        _myThermalLabel.DataSource = new int[_ds];
                }
                else
                {
                    // Copies and Replicates are folded into one driver copy count, which is used
                    // later for pd.PrinterSettings.Copies. For example, Copies 3 with Replicates 2
                    // gives 6, Copies 3 alone gives 3, and Copies 1 with Replicates 4 gives 4.
                    // This branch runs only when Copies > 1 or Replicates > 0, so the trailing 0
                    // is not reached here.
                    lCopies = iCopies > 1 ? (iReplicates > 0 ? iReplicates * iCopies : iCopies) : (iReplicates > 0 ? iReplicates : 0);
                }
                // From here on, Copies and Replicates are carried by lCopies or the DataSource.
                // The PrintJob must therefore render the label only once, or the output would be
                // multiplied a second time.
                iCopies = 1;
                iReplicates = 0;
            }


            using (var pj = new PrintJob())
            {
                //setup properties
                pj.Dpi = (int)printerSettings.Dpi;
                pj.PrintOrientation = this.PrintOrientation;
                pj.Replicates = iReplicates;
                pj.Copies = iCopies;
                // Graphic jobs print each image once; only PrintFiles sets a larger repeat count.
                // The value is reset here because the field keeps its value between calls.
                elemsPerPage = 1;

                InitializePrintDocument();

                // Takes the name of the first Custom paper size the driver lists. If there is
                // none, the page size stays at the driver default and the image is drawn onto it
                // unchanged.
                bool foundCustomPaperSize = false;
                string correctPaperName = string.Empty;
                foreach (System.Drawing.Printing.PaperSize psize in pd.PrinterSettings.PaperSizes)
                {
                    if (psize.Kind == PaperKind.Custom)
                    {
                        foundCustomPaperSize = true;
                        correctPaperName = psize.PaperName;
                        break;
                    }
                }

                // Scales that are zero or negative render at 1.0. The paper sizing below likewise
                // multiplies only by positive scales, so the image and the page stay the same
                // size.
                var iSettings = new ImageSettings()
                {
                    AntiAlias = true,
                    ImageFormat = ImageFormat.Jpeg,
                    ScaleX = scaleX > 0.0 ? scaleX : 1.0,
                    ScaleY = scaleY > 0.0 ? scaleY : 1.0
                };

                bool printingDuplex = false;

                // Duplex output is attempted only when it is requested (by the label design or by
                // Duplex), the driver reports CanDuplex, and the label has exactly two pages. If
                // any step below fails, printingDuplex stays false and the whole label is exported
                // in one piece instead.
                if ((_myThermalLabel.IsDuplexDesign || this.Duplex) && pd.PrinterSettings.CanDuplex == true && _myThermalLabel.Pages.Count == 2)
                {
                    List<ThermalLabel> tLabels = LabelSplitter.SplitPages(ref _myThermalLabel);


                    // Continues only when exactly two labels come back; tLabels[0] alone decides
                    // the paper size.
                    if (tLabels.Count == 2)
                    {
                        if (foundCustomPaperSize)
                        {
                            double _labelWidth = tLabels[0].Width;
                            double _labelHeight = tLabels[0].Height;
                            if (tLabels[0].IsSheetOfLabels)
                            {
                                _labelWidth = tLabels[0].SheetLabelsWidth;
                                _labelHeight = tLabels[0].SheetLabelsHeight;
                            }
                            else if (tLabels[0].LabelsPerRow > 1)
                            {
                                _labelWidth = tLabels[0].LabelsPerRow * tLabels[0].Width + (tLabels[0].LabelsPerRow - 1) * tLabels[0].LabelsHorizontalGapLength;
                            }

                            if (scaleX > 0.0)
                                _labelWidth = _labelWidth * scaleX;
                            if (scaleY > 0.0)
                                _labelHeight = _labelHeight * scaleY;

                            if (pj.PrintOrientation == PrintOrientation.Landscape || pj.PrintOrientation == PrintOrientation.Landscape270)
                            {
                                var _t = _labelWidth;
                                _labelWidth = _labelHeight;
                                _labelHeight = _t;
                            }

                            // PaperSize takes hundredths of an inch, so the scaled size is
                            // converted to thousandths and divided by 10, truncating. For example,
                            // a 4 x 6 inch label gives 400 x 600. With Landscape (90) or
                            // Landscape270 the sides were already swapped above, giving 600 x 400.
                            System.Drawing.Printing.PaperSize paperSize = new System.Drawing.Printing.PaperSize(correctPaperName, (int)(ConvertUnits(tLabels[0].UnitType, _labelWidth, UnitType.Thousandths_of_an_Inch, pj.Dpi) / 10d), (int)(ConvertUnits(tLabels[0].UnitType, _labelHeight, UnitType.Thousandths_of_an_Inch, pj.Dpi) / 10d));
                            paperSize.RawKind = (int)PaperKind.Custom;
                            pd.DefaultPageSettings.PaperSize = paperSize;
                            pd.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
                        }


                        using (var ms1 = new System.IO.MemoryStream())
                        using (var ms2 = new System.IO.MemoryStream())
                        {
                            // Both sides are rendered at printerSettings.Dpi, the same value
                            // pd_PrintPage divides pixel sizes by to get inches.
                            pj.ExportToImage(tLabels[0], ms1, iSettings, printerSettings.Dpi);
                            pj.ExportToImage(tLabels[1], ms2, iSettings, printerSettings.Dpi);

                            // Each output must hold more than 4 bytes before its first three bytes
                            // are read. FF D8 FF is the JPEG start marker. When the first output
                            // is not JPEG, both outputs are opened as zip archives of page images.
                            if (ms1.Length > 4 && ms2.Length > 4)
                            {
                                ms1.Position = 0;
                                ms2.Position = 0;

                                //validation just in case our ExportToImage changes to another image format in the future
                                if (ms1.ReadByte() == 0xFF && ms1.ReadByte() == 0xD8 && ms1.ReadByte() == 0xFF)
                                {
                                    if (ms2.ReadByte() == 0xFF && ms2.ReadByte() == 0xD8 && ms2.ReadByte() == 0xFF)
                                    {
                                        // The two single images become a two-entry zip, front
                                        // first, so pd_PrintPage walks them as two consecutive
                                        // pages.
                                        printingDuplex = true;

                                        //we have two images in jpeg format, now create a zip file having these 2 jpeg images
                                        this.ms = new System.IO.MemoryStream();
                                        using (var zipWriter = new ZipWriter(this.ms))
                                        {
                                            zipWriter.WriteEntry("page1.jpg", ms1.ToArray());
                                            zipWriter.WriteEntry("page2.jpg", ms2.ToArray());
                                        }
                                    }
                                }
                                else
                                {
                                    //both outputs are zip files: merge their images into one zip file
                                    using (var msZip = new ZipArchive(ms1))
                                    using (var msZip2 = new ZipArchive(ms2))
                                    {
                                        // Fronts and backs are paired by position, so both
                                        // archives must hold the same number of entries. If the
                                        // counts differ, duplex is dropped and the non-duplex path
                                        // below runs.
                                        if (msZip.Entries.Count == msZip2.Entries.Count)
                                        {
                                            printingDuplex = true;

                                            this.ms = new System.IO.MemoryStream();
                                            using (var zipWriter = new ZipWriter(this.ms))
                                            {
                                                //extract first entries and create new entries
                                                var mscount = msZip.Entries.Count;
                                                // For each index, the front entry is written before
                                                // the back entry. The merged archive therefore
                                                // alternates sides in the order pd_PrintPage reads
                                                // entries, by position.
                                                for (var i = 0; i < mscount; i++)
                                                {
                                                    using (var src = new MemoryStream())
                                                    {
                                                        using (var s = msZip.Entries[i].Open())
                                                        {
                                                            s.CopyTo(src);
                                                        }
                                                        zipWriter.WriteEntry($"page{i + 1}.jpg", src.ToArray());
                                                    }
                                                    //extract second entries and create new entries
                                                    using (var src = new MemoryStream())
                                                    {
                                                        using (var s = msZip2.Entries[i].Open())
                                                        {
                                                            s.CopyTo(src);
                                                        }
                                                        zipWriter.WriteEntry($"page{i + 1}.jpg", src.ToArray());
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }

                            }
                        }
                    }

                }

                // The non-duplex path, also reached when any duplex step above gave up.
                if (!printingDuplex)
                {
                    pj.ThermalLabel = _myThermalLabel;

                    this.ms = new System.IO.MemoryStream();
                    pj.ExportToImage(this.ms, iSettings, printerSettings.Dpi);

                    if (foundCustomPaperSize)
                    {
                        double _labelWidth = _myThermalLabel.Width;
                        double _labelHeight = _myThermalLabel.Height;
                        if (_myThermalLabel.IsSheetOfLabels)
                        {
                            _labelWidth = _myThermalLabel.SheetLabelsWidth;
                            _labelHeight = _myThermalLabel.SheetLabelsHeight;
                        }
                        else if (_myThermalLabel.LabelsPerRow > 1)
                        {
                            _labelWidth = _myThermalLabel.LabelsPerRow * _myThermalLabel.Width + (_myThermalLabel.LabelsPerRow - 1) * _myThermalLabel.LabelsHorizontalGapLength;
                        }

                        if (scaleX > 0.0)
                            _labelWidth = _labelWidth * scaleX;
                        if (scaleY > 0.0)
                            _labelHeight = _labelHeight * scaleY;

                        if (pj.PrintOrientation == PrintOrientation.Landscape || pj.PrintOrientation == PrintOrientation.Landscape270)
                        {
                            var _t = _labelWidth;
                            _labelWidth = _labelHeight;
                            _labelHeight = _t;
                        }

                        // Same sizing as the duplex branch, but taken from the whole clone rather
                        // than its first page: hundredths of an inch, truncated, with sides
                        // swapped for landscape.
                        System.Drawing.Printing.PaperSize paperSize = new System.Drawing.Printing.PaperSize(correctPaperName, (int)(ConvertUnits(_myThermalLabel.UnitType, _labelWidth, UnitType.Thousandths_of_an_Inch, pj.Dpi) / 10d), (int)(ConvertUnits(_myThermalLabel.UnitType, _labelHeight, UnitType.Thousandths_of_an_Inch, pj.Dpi) / 10d));
                        paperSize.RawKind = (int)PaperKind.Custom;
                        pd.DefaultPageSettings.PaperSize = paperSize;
                        pd.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
                    }

                }



                // Reset before every print because pd_PrintPage advances it once per finished
                // image.
                imgCounter = 0;

                //then check it is zip
                if (ms.Length > 4)
                {
                    // Output of 4 bytes or fewer prints nothing. The first three bytes decide how
                    // pages are read: a JPEG is one page, and anything else is read as a zip with
                    // one page per entry.
                    ms.Position = 0;
                    if (ms.ReadByte() == 0xFF && ms.ReadByte() == 0xD8 && ms.ReadByte() == 0xFF)
                    {
                        //its jpeg file
                        pageCount = 1;
                        isZip = false;
                    }
                    else
                    {
                        // The archive stays open in a field because pd_PrintPage reads its entries
                        // during pd.Print. DisposeGraphical on the next print, or Dispose,
                        // releases it.
                        myZip = new ZipArchive(ms);
                        pageCount = myZip.Entries.Count;
                        isZip = true;
                    }

                    // Rewound after the signature read so the single-image path can load from the
                    // start.
                    ms.Position = 0;
                    // An empty archive gives pageCount 0, and nothing is sent to the printer.
                    if (pageCount > 0)
                    {
                        if ((_myThermalLabel.IsDuplexDesign || this.Duplex) && pd.PrinterSettings.CanDuplex == true)
                        {
                            // Portrait and Portrait180 flip on the long edge (Vertical); the
                            // landscape orientations use Horizontal.
                            if (pj.PrintOrientation == PrintOrientation.Portrait || pj.PrintOrientation == PrintOrientation.Portrait180)
                                pd.PrinterSettings.Duplex = System.Drawing.Printing.Duplex.Vertical;
                            else
                                pd.PrinterSettings.Duplex = System.Drawing.Printing.Duplex.Horizontal;
                        }
                        else
                        {
                            pd.PrinterSettings.Duplex = System.Drawing.Printing.Duplex.Simplex;
                        }

                        pd.DocumentName = DocumentName;

                        // PrinterSettings.Copies is a short, so the count is clamped to 1..32767.
                        // An lCopies of 0 or 1 prints once, and 40000 prints 32767.
                        pd.PrinterSettings.Copies = (short)Math.Max(1, Math.Min(Int16.MaxValue, lCopies));

                        pd.Print();
                    }

                }

            }
        }

        internal bool HasCounterItems(ref ThermalLabel myLabel)
        {
            Item _cItem = null;
            var res = false;

            foreach (var item in myLabel.Items)
            {
                _cItem = item;
                if (_cItem is TextItem && ((TextItem)_cItem).CounterStep != 0)
                {
                    res = true;
                    break;
                }
                else if (_cItem is BarcodeItem && ((BarcodeItem)_cItem).CounterStep != 0)
                {
                    res = true;
                    break;
                }

            }

            return res;
        }

        internal bool HasMaskedItems(ref ThermalLabel myLabel)
        {
            Item _cItem = null;
            var res = false;

            foreach (var item in myLabel.Items)
            {
                _cItem = item;
                if (_cItem is TextItem && !string.IsNullOrEmpty(((TextItem)_cItem).Mask) && !string.IsNullOrEmpty(((TextItem)_cItem).MaskIncrement))
                {
                    res = true;
                    break;
                }
                else if (_cItem is BarcodeItem && !string.IsNullOrEmpty(((BarcodeItem)_cItem).Mask) && !string.IsNullOrEmpty(((BarcodeItem)_cItem).MaskIncrement))
                {
                    res = true;
                    break;
                }

            }

            return res;
        }

        /// <summary>
        /// dpi matters only when Dot is one of the units, and an unknown unit pair gives 0. For
        /// example, 406 Dot at 203 DPI is 2 inches, or 2000 thousandths, and 2 Mm is about 78.74
        /// thousandths.
        /// </summary>
        internal static double ConvertUnits(UnitType fromUnit, double value, UnitType toUnit, double dpi)
        {
            double res = 0;

            switch (fromUnit)
            {
                case UnitType.Inch:
                    switch (toUnit)
                    {
                        case UnitType.Inch: res = value; break;
                        case UnitType.Thousandths_of_an_Inch: res = value * 1000d; break;
                        case UnitType.Cm: res = value * 2.54; break;
                        case UnitType.Mm: res = value * 25.4; break;
                        case UnitType.Dot: res = value * dpi; break;
                        case UnitType.Point: res = value * 72d; break;
                        case UnitType.Pica: res = value * 6d; break;
                        case UnitType.Twip: res = value * 1440d; break;
                    }
                    break;
                case UnitType.Thousandths_of_an_Inch:
                    switch (toUnit)
                    {
                        case UnitType.Inch: res = value * 0.001; break;
                        case UnitType.Thousandths_of_an_Inch: res = value; break;
                        case UnitType.Cm: res = value * 0.00254; break;
                        case UnitType.Mm: res = value * 0.0254; break;
                        case UnitType.Dot: res = value * (dpi / 1000d); break;
                        case UnitType.Point: res = value * 0.072; break;
                        case UnitType.Pica: res = value * 0.006; break;
                        case UnitType.Twip: res = value * 1.44; break;
                    }
                    break;
                case UnitType.Cm:
                    switch (toUnit)
                    {
                        case UnitType.Inch: res = value * 0.393700787; break;
                        case UnitType.Thousandths_of_an_Inch: res = value * 393.700787; break;
                        case UnitType.Cm: res = value; break;
                        case UnitType.Mm: res = value * 10d; break;
                        case UnitType.Dot: res = value * 0.393700787 * dpi; break;
                        case UnitType.Point: res = value * 28.3464567; break;
                        case UnitType.Pica: res = value * 2.36220472; break;
                        case UnitType.Twip: res = value * 0.393700787 * 1440d; break;
                    }
                    break;
                case UnitType.Mm:
                    switch (toUnit)
                    {
                        case UnitType.Inch: res = value * 0.0393700787; break;
                        case UnitType.Thousandths_of_an_Inch: res = value * 39.3700787; break;
                        case UnitType.Cm: res = value * 0.1; break;
                        case UnitType.Mm: res = value; break;
                        case UnitType.Dot: res = value * 0.0393700787 * dpi; break;
                        case UnitType.Point: res = value * 2.83464567; break;
                        case UnitType.Pica: res = value * 0.236220472; break;
                        case UnitType.Twip: res = value * 0.0393700787 * 1440d; break;
                    }
                    break;
                case UnitType.Dot:
                    switch (toUnit)
                    {
                        case UnitType.Inch: res = value / dpi; break;
                        case UnitType.Thousandths_of_an_Inch: res = value / dpi * 1000d; break;
                        case UnitType.Cm: res = value / dpi * 2.54; break;
                        case UnitType.Mm: res = value / dpi * 25.4; break;
                        case UnitType.Dot: res = value; break;
                        case UnitType.Point: res = value / dpi * 72d; break;
                        case UnitType.Pica: res = value / dpi * 6d; break;
                        case UnitType.Twip: res = value / dpi * 1440d; break;
                    }
                    break;
                case UnitType.Point:
                    switch (toUnit)
                    {
                        case UnitType.Inch: res = value / 72d; break;
                        case UnitType.Thousandths_of_an_Inch: res = value / 72d * 1000d; break;
                        case UnitType.Cm: res = value / 72d * 2.54; break;
                        case UnitType.Mm: res = value / 72d * 25.4; break;
                        case UnitType.Dot: res = value / 72d * dpi; break;
                        case UnitType.Point: res = value; break;
                        case UnitType.Pica: res = value / 72d * 6d; break;
                        case UnitType.Twip: res = value / 72d * 1440d; break;
                    }
                    break;
                case UnitType.Pica:
                    switch (toUnit)
                    {
                        case UnitType.Inch: res = value / 6d; break;
                        case UnitType.Thousandths_of_an_Inch: res = value / 6d * 1000d; break;
                        case UnitType.Cm: res = value / 6d * 2.54; break;
                        case UnitType.Mm: res = value / 6d * 25.4; break;
                        case UnitType.Dot: res = value / 6d * dpi; break;
                        case UnitType.Point: res = value / 6d * 72d; break;
                        case UnitType.Pica: res = value; break;
                        case UnitType.Twip: res = value / 6d * 1440d; break;
                    }
                    break;
                case UnitType.Twip:
                    switch (toUnit)
                    {
                        case UnitType.Inch: res = value / 1440d; break;
                        case UnitType.Thousandths_of_an_Inch: res = value / 1440d * 1000d; break;
                        case UnitType.Cm: res = value / 1440d * 2.54; break;
                        case UnitType.Mm: res = value / 1440d * 25.4; break;
                        case UnitType.Dot: res = value * (dpi / 1440d); break;
                        case UnitType.Point: res = value / 1440d * 72d; break;
                        case UnitType.Pica: res = value / 1440d * 6d; break;
                        case UnitType.Twip: res = value; break;
                    }
                    break;
            }

            return res;
        }


        /// <summary>
        /// Runs once per physical page during pd.Print. It draws image imgCounter, repeats it
        /// elemsPerPage times, then moves on; HasMorePages is set only while another page is due.
        /// </summary>
        private void pd_PrintPage(object sender, PrintPageEventArgs e)
        {

            if (imgCounter < pageCount)
            {
                // Drawing in inches lets the image size be taken as pixels divided by printer DPI.
                e.Graphics.PageUnit = GraphicsUnit.Inch;

                // PrintableArea is in hundredths of an inch and starts at the hard margin. Its
                // right and bottom edges serve as the paper size used for centering.
                var prnImageableArea = e.PageSettings.PrintableArea;
                var prnPaperSize = new System.Drawing.SizeF(prnImageableArea.X + prnImageableArea.Width, prnImageableArea.Y + prnImageableArea.Height);

                //apply portrait/landscape
                float x = 0;
                float y = 0;

                if (e.PageSettings.Landscape)
                {
                    System.Drawing.Printing.PaperSize ps = e.PageSettings.PaperSize;

                    // The origin is moved back by the hard margin so drawing starts at the
                    // physical paper edge. In landscape, which margin maps to which axis depends
                    // on the driver's rotation angle. Angles other than 90 and 270 leave the
                    // origin at 0,0.
                    switch (e.PageSettings.PrinterSettings.LandscapeAngle)
                    {
                        case 90:
                            x = -prnImageableArea.Y;
                            y = -(ps.Width - (prnImageableArea.X + prnImageableArea.Width));

                            break;
                        case 270:
                            x = -(ps.Height - (prnImageableArea.Y + prnImageableArea.Height));
                            y = -prnImageableArea.X;

                            break;
                    }
                }
                else
                {
                    x = -prnImageableArea.X;
                    y = -prnImageableArea.Y;
                }

                //convert x and y to inches
                x = x / 100;
                // Example: a hard left margin of 25 hundredths gives x = -0.25 inch.
                y = y / 100;

                //apply margins if they are set
                // Both margins are converted from the UnitType of the current ThermalLabel, or from
                // inches (a new label's unit) when PrintFiles runs without one. A negative margin
                // centers the image on that axis instead.
                UnitType marginUnit = myThermalLabel != null ? myThermalLabel.UnitType : UnitType.Inch;
                if (MarginLeft >= 0)
                    x += (float)ConvertUnits(marginUnit, MarginLeft, UnitType.Inch, printerSettings.Dpi);
                if (MarginTop >= 0)
                    y += (float)ConvertUnits(marginUnit, MarginTop, UnitType.Inch, printerSettings.Dpi);

                e.Graphics.TranslateTransform(x, y);

                if (isZip)
                {
                    using (var zipEntryStream = myZip.Entries[imgCounter].Open())
                    using (var img = Image.FromStream(zipEntryStream))
                    {
                        // Without a margin the image is centered. For example, a printable right
                        // edge of 400 (4.0 in) and a 609-pixel image at 203 DPI (3.0 in) place the
                        // image at 0.5 in.
                        e.Graphics.DrawImage(img,
                                             MarginLeft >= 0 ? 0.0f : (((float)prnPaperSize.Width / 100) - (img.Width / (float)printerSettings.Dpi)) / 2,
                                             MarginTop >= 0 ? 0.0f : (((float)prnPaperSize.Height / 100) - (img.Height / (float)printerSettings.Dpi)) / 2,
                                             img.Width / (float)printerSettings.Dpi,
                                             img.Height / (float)printerSettings.Dpi);
                    }

                    if (elemCounter < elemsPerPage)
                    {
                        elemCounter++;
                        e.HasMorePages = true;
                    }
                    else
                    {
                        elemCounter = 1;

                        imgCounter++;

                        // Asks for another page only while images remain; the last image ends the
                        // job.
                        if (imgCounter < pageCount)
                            e.HasMorePages = true;
                    }

                }
                else
                {
                    // Each page loads the image again from the same stream, so it is rewound every
                    // time.
                    ms.Position = 0;
                    using (var img = Image.FromStream(ms))
                    {
                        e.Graphics.DrawImage(img, new RectangleF(
                                                        MarginLeft >= 0 ? 0.0f : (((float)prnPaperSize.Width / 100) - (img.Width / (float)printerSettings.Dpi)) / 2,
                                                        MarginTop >= 0 ? 0.0f : (((float)prnPaperSize.Height / 100) - (img.Height / (float)printerSettings.Dpi)) / 2,
                                                        img.Width / (float)printerSettings.Dpi,
                                                        img.Height / (float)printerSettings.Dpi),
                                                        
                                                        new RectangleF(
                                                            0.0f, 0.0f,
                                                            img.Width / (float)printerSettings.Dpi,
                                                            img.Height / (float)printerSettings.Dpi),

                                                            GraphicsUnit.Inch
                                                            );
                    }

                    // A single image repeats elemsPerPage times, and then the job ends.
                    if (elemCounter < elemsPerPage)
                    {
                        elemCounter++;
                        e.HasMorePages = true;
                    }
                    else
                        elemCounter = 1;
                }

            }

        }

        /// <summary>
        /// Sends a group of ThermalLabel objects to be printed as graphic.
        /// </summary>
        /// <param name="thermalLabelGroup">
        /// A list of <see cref="Neodynamic.SDK.Printing.ThermalLabel"/> objects to print.
        /// </param>
        public void PrintAsGraphic(List<ThermalLabel> thermalLabelGroup)
        {
            if (thermalLabelGroup == null)
                throw new ArgumentNullException("thermalLabelGroup");

            foreach (ThermalLabel tl in thermalLabelGroup)
                PrintAsGraphic(tl);
        }

        /// <summary>
        /// Sends a group of ThermalLabel objects to be printed as graphic scaled by the specified factors.
        /// This overload is very useful when you need to print a ThermalLabel width and height which aren't proportional to the actual printer DPI, this way you could achive impossible
        /// printer's DPI sizes, for example: 8088 width by 6060 height or 7322 width and 11811 height.
        /// </summary>
        /// <param name="thermalLabelGroup">
        /// A list of <see cref="Neodynamic.SDK.Printing.ThermalLabel"/> objects to print.
        /// </param>
        /// <param name="scaleX">
        /// A number that specifies the X scale factor (must be greater than 0.0), for example: 0.5, 1.0, 2.0.
        /// </param>
        /// <param name="scaleY">
        /// A number that specifies the Y scale factor (must be greater than 0.0), for example: 0.5, 1.0, 2.0.
        /// </param>
        public void PrintAsGraphic(List<ThermalLabel> thermalLabelGroup, double scaleX, double scaleY)
        {
            if (thermalLabelGroup == null)
                throw new ArgumentNullException("thermalLabelGroup");

            foreach (ThermalLabel tl in thermalLabelGroup)
                PrintAsGraphic(tl, scaleX, scaleY);
        }

        /// <summary>
        /// Sends a group of ThermalLabel objects to be printed as graphic scaled by the specified factors.
        /// </summary>
        /// <param name="thermalLabelGroup">
        /// A list of <see cref="Neodynamic.SDK.Printing.ThermalLabel"/> objects to print.
        /// </param>
        /// <param name="scale">
        /// A number that specifies the scale factor (must be greater than 0.0), for example: 0.5, 1.0, 2.0.
        /// </param>
        public void PrintAsGraphic(List<ThermalLabel> thermalLabelGroup, double scale)
        {
            PrintAsGraphic(thermalLabelGroup, scale, scale);
        }

        /// <summary>
        /// Sends to printer a graphical image encoded in its binary format (one o several Jpeg image in zip file or raw jpeg format).
        /// </summary>
        /// <param name="printFilesBinaryContent">Graphical image encoded in binary format, this value is the value of the zip file or raw jpeg obtained from the PrintFilesOuput property of the ThermalLabel object.</param>
        public void PrintFiles(byte[] printFilesBinaryContent)
        {
            if (printerSettings == null)
                throw new System.Exception(ThermalLabel.I18N.GetResourceString("EXCEPTION_PROP_NOTSET_SPECIFIC"));

            // An empty array is rejected the same way as null.
            if (printFilesBinaryContent == null || printFilesBinaryContent.Length == 0)
                throw new System.ArgumentNullException("printFilesBinaryContent");

            DisposeGraphical();

            using (var pj = new PrintJob())
            {
                //setup properties
                pj.Dpi = (int)printerSettings.Dpi;
                pj.PrintOrientation = this.PrintOrientation;

                // The stream wraps the caller's array without copying it and stays referenced
                // until the next print or Dispose.
                ms = new MemoryStream(printFilesBinaryContent);

                imgCounter = 0;

                //then check it is zip
                if (ms.Length > 4)
                {
                    ms.Position = 0;

                    // Data that IsGzipHeader accepts is refused, and PK zip data prints one page
                    // per entry. Anything else is loaded as a single image by Image.FromStream in
                    // pd_PrintPage.
                    if (ImageSignatures.IsGzipHeader(printFilesBinaryContent))
                    {
                        throw new Exception("Not supported data-type to print");
                    }
                    else if (ImageSignatures.IsPkZipHeader(printFilesBinaryContent))
                    {
                        myZip = new ZipArchive(ms);
                        pageCount = myZip.Entries.Count;
                        isZip = true;
                    }
                    else
                    {
                        //its not a Zip file, then try direct image-file loading (i.e: Jpeg, BMP, PNG, GIF, etc.)
                        pageCount = 1;
                        isZip = false;
                    }

                    if (pageCount > 0)
                    {
                        InitializePrintDocument();

                        pd.DocumentName = DocumentName;

                        // Kept at 1 because elemsPerPage already repeats every image; a higher
                        // driver count would multiply the output again.
                        pd.PrinterSettings.Copies = 1;
                        // Here the repetition is done by pd_PrintPage, not by the driver: each
                        // image is printed elemsPerPage times on consecutive pages. Copies and
                        // Replicates are not added or multiplied; the larger one wins. For
                        // example, Copies 3 with Replicates 5 prints each image 5 times, and
                        // Copies 0 with Replicates 0 still prints once.
                        elemsPerPage = Math.Max(1, Copies > Replicates ? Copies : Replicates);
                        
                        pd.Print();
                    }

                }

            }
        }

        /// <summary>
        /// Releases all the set of resources that may be consumed by the object. Note that the need to dispose a WindowsPrintJob object is not mandatory, you may dispose this object if and only if you are absolutely sure that you are not going to use this object anymore, otherwise, it might lead to errors/unexpected behaviors.
        /// </summary>
        public void Dispose()
        {
            // A failure in portWriter.Dispose is swallowed so the PrintDocument and streams are
            // still released.
            try
            {
                portWriter.Dispose();
            }
            catch
            {
            }

            if (pd != null)
            {
                pd.PrintPage -= new PrintPageEventHandler(pd_PrintPage);
                pd.Dispose();
            }

            if (myZip != null)
                myZip.Dispose();

            if (ms != null)
                ms.Dispose();
        }

        /// <summary>
		/// Occurs when a printer status error is detected while using Bi-directional communication.
		/// </summary>
		public event ErrorEventHandler Error;


		/// <summary>
		/// Raises the OnError event when a printer status error is detected while using Bi-directional communication.
		/// </summary>
		/// <param name="e">
        /// A <see cref="Neodynamic.SDK.Printing.BidiCommErrorEventArgs"/> that contains the event data.
		/// </param>
		protected void OnError(BidiCommErrorEventArgs e)
		{
			// With no subscribers the event is dropped.
			if (this.Error == null)
				return;
			this.Error(this, e);
		}

		/// <summary>
		/// Occurs when a data chunk is sent by the printer while using Bi-directional communication.
		/// </summary>
		public event DataReadEventHandler DataRead;


		/// <summary>
		/// Raises the DataRead event when a chunk of data is sent by the printer while using Bi-directional communication.
		/// </summary>
		/// <param name="e">
		/// A <see cref="Neodynamic.SDK.Printing.BidiCommEventArgs"/> that contains the event data.
		/// </param>
		protected void OnDataRead(BidiCommEventArgs e)
		{
			if (this.DataRead == null)
				return;
			this.DataRead(this, e);
		}


        /// <summary>
        /// Write a string command/data to printer while using Bi-directional communication.
        /// </summary>
        /// <param name="data">A string data to be written to the printer through Bi-directional communication.</param>
        public void Write(string data)
		{
			portWriter.WriteToChannel(data);
		}

		/// <summary>
		/// Gets or sets the encoding used to write commands/data while using Bi-directional communication.
		/// </summary>
		public System.Text.Encoding BidiEncoding { get => bidiEncoding; set => bidiEncoding = value; }
		private Encoding bidiEncoding = Encoding.UTF8;

		/// <summary>
		/// Opens the Bi-directional communication so the program can send commands/data previously encoded to the printer.
		/// </summary>
		public void OpenBidiComm()
        {
            if (printerSettings == null)
                throw new System.Exception(ThermalLabel.I18N.GetResourceString("EXCEPTION_PROP_NOTSET_SPECIFIC"));

            portWriter.SetPrinterSettings(this.PrinterSettings);
			// A null BidiEncoding falls back to UTF-8.
			portWriter.SetEncoding(this.BidiEncoding ?? Encoding.UTF8);

			// The flag keeps the handlers attached at most once across repeated OpenBidiComm
			// calls, so each event reaches subscribers once.
			if (!bidiEventsAttached)
			{
				portWriter.AddErrorHandler(new ErrorEventHandler(PortWriter_Error));
				portWriter.AddDataHandler(new DataReadEventHandler(PortWriter_DataRead));
				bidiEventsAttached = true;
			}

			try
			{
				portWriter.OpenChannel();
			}
			catch
			{
				// A failed open leaves no handlers attached before the exception is rethrown.
				DetachBidiEvents();
				throw;
			}
		}

		/// <summary>
		/// Closes the Bi-directional communication.
		/// </summary>
		public void CloseBidiComm()
		{
			// The handlers are detached before the connection is closed. DetachBidiEvents does
			// nothing if they were never attached.
			DetachBidiEvents();
			portWriter.CloseChannel();
		}

		private void DetachBidiEvents()
		{
			if (bidiEventsAttached)
			{
				portWriter.RemoveErrorHandler(new ErrorEventHandler(PortWriter_Error));
				portWriter.RemoveDataHandler(new DataReadEventHandler(PortWriter_DataRead));
				
				bidiEventsAttached = false;
			}
		}

		private void PortWriter_DataRead(object sender, BidiCommEventArgs e)
		{
			OnDataRead(e);
		}

		private void PortWriter_Error(object sender, BidiCommErrorEventArgs e)
		{
			OnError(e);
		}
	}
}
