/*
 * Connects a report designer's custom barcode item to the generator object that draws it. Style
 * changes (colors, font, text decoration, padding, alignment) mark the item for repainting. Size
 * changes push the new dimensions to the generator. Dropping a dataset field binds the barcode
 * value to that field. InitializeNewComponent writes the full default property set for a newly
 * placed item, keeping the report style and the generator in step. SetupCustomData builds or
 * removes the data binding structure that ties the item to a named dataset.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.ReportDesigner;
using Microsoft.ReportingServices.RdlObjectModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ReportingServices.Interfaces;
using Microsoft.ReportingServices.ReportPreview.Interfaces;
using Microsoft.ReportDesigner.Design;
using Microsoft.ReportDesigner.Shell;
using Image = System.Drawing.Image;

namespace Neodynamic.ReportingServices
{
    public partial class BarcodeDesigner : CustomReportItemDesigner
    {
        #region Public and Protected methods
        /// <summary>
        /// Each style-change override requests a repaint first, so the designer redraws with the
        /// new setting, then lets the base class run its own handling.
        /// </summary>
        public override void OnBackgroundColorChanged()
        {
            Invalidate();
            base.OnBackgroundColorChanged();
        }

        public override void OnColorChanged()
        {
            Invalidate();
            base.OnColorChanged();
        }

        public override void OnFontChanged()
        {
            Invalidate();
            base.OnFontChanged();
        }

        public override void OnTextDecorationChanged()
        {
            Invalidate();
            base.OnTextDecorationChanged();
        }

        public override void OnPaddingChanged()
        {
            Invalidate();
            base.OnPaddingChanged();
        }

        //Update text on alignment setting changed
        public override void OnTextAlignChanged()
        {
            // The anti-alias and symbology handlers of this class are rerun before the repaint is
            // requested, so their work is redone whenever text alignment changes.
            this.OnAntiAliasChanged();
            this.OnSymbologyChanged();
            Invalidate();
            base.OnTextAlignChanged();
        }

        //Update property if size has changed
        public override void OnSizeChanged()
        {
            // The generator is only updated when the item is not auto-sized, or when proportional
            // fitting is on and both dimensions are positive. When AutoSize is true and
            // FitProportional is off, a resize leaves the generator untouched. The item's height
            // and width are converted to pixels and divided by 96 before being passed on, so a
            // 96-pixel result becomes 1.0.
            if (AutoSize == false || (FitProportional && base.Height > 0 && base.Width > 0))
            {
                generator.SetRightPadding(UnitConverter.InchToPixel(base.Height) / 96.0);
                generator.SetTopPadding(UnitConverter.InchToPixel(base.Width) / 96.0);
                // Proportional fitting is recalculated only after both values have been handed to
                // the generator.
                if (FitProportional) this.UpdateFitProportional();
            }
        }

        public override void OnDragEnter(DragEventArgs e)
        {
            // An edit begins only when the dragged data is a fields object; any other drag source
            // is ignored here.
            if (e.Data.GetData(typeof(IReportItemDataObject)) is IFieldsDataObject )
            {
                this.BeginEdit();
            }
        }

        public override void OnDragOver(DragEventArgs e)
        {
            IFieldsDataObject dataObject = e.Data.GetData(typeof(IReportItemDataObject)) as IFieldsDataObject;
            if (dataObject != null)
            {
                // The drop effect is set only when at least one field is present. Otherwise the
                // effect stays as it was, so the designer does not offer an empty field list as a
                // drop target.
                if (dataObject.Fields != null && dataObject.Fields.Length != 0)
                {
                    e.Effect = DragDropEffects.All;
                }
            }
        }

        public override void OnDragDrop(DragEventArgs e)
        {
            IFieldsDataObject dataObject = e.Data.GetData(typeof(IReportItemDataObject)) as IFieldsDataObject;
            if (dataObject != null)
            {
                if (dataObject.Fields != null && dataObject.Fields.Length != 0)
                {
                    // Only the first dropped field is used; any others are ignored. A field named
                    // Sku gives the expression "=Fields!Sku.Value", which replaces any earlier
                    // barcode value.
                    this.Code = String.Format("=Fields!{0}.Value", dataObject.Fields[0].Name);
                }
            }
        }

        public override void Draw(Graphics gr, ReportItemDrawParams dp)
        {
            // All designer painting goes through DrawBarcode with the same graphics and draw
            // parameters.
            DrawBarcode(gr, dp);
        }
        #endregion

        #region Initialize Barcode Properties
        //initialize component parameters
        public override void InitializeNewComponent()
        {
            // License values start empty for every new item.
            LicenseOwner = string.Empty;
            LicenseKey = string.Empty;

            AutoSize = false;

            
            BarHeight = new ReportSize(0.5, SizeTypes.Inch);
            // 0.0104 inch times 96 is about 1.0, so the default bar is roughly one pixel wide at
            // the 96 dpi set below.
            BarWidth = new ReportSize(0.0104, SizeTypes.Inch);
            BarRatio = 2.0;
            Rotate = Rotate.None;

            CodabarStartChar = CodabarStartStopChar.A;
            CodabarStopChar = CodabarStartStopChar.B;
            DisplayStartStopChar = true;

            AddChecksum = true;

            GuardBar = true;
            GuardBarHeight = new ReportSize(0.55, SizeTypes.Inch);

            Code128CharSet = Code128.Auto;

            PostnetHeightTallBar = new ReportSize(0.135, SizeTypes.Inch);
            PostnetHeightShortBar = new ReportSize(0.06, SizeTypes.Inch);
            PlanetHeightTallBar = new ReportSize(0.135, SizeTypes.Inch);
            PlanetHeightShortBar = new ReportSize(0.06, SizeTypes.Inch);

            Symbology = Symbology.Code39;

            QuietZoneWidth = new ReportSize(0.0, SizeTypes.Inch);

            DisplayCode = true;
            TopMargin = new ReportSize(0, SizeTypes.Inch);
            BottomMargin = new ReportSize(0, SizeTypes.Inch);

            Code16kMode = Code16k.Mode0;

            Extended = true;

            // 0.0417 inch times 96 is about 4.0, so Data Matrix, QR Code, Aztec and Pharmacode
            // spacing defaults all come to roughly four pixels at 96 dpi.
            DataMatrixModuleSize = new ReportSize(0.0417, SizeTypes.Inch);
            DataMatrixFormat = Neodynamic.ReportingServices.DataMatrixFormat.Auto;
            DataMatrixEncoding = Neodynamic.ReportingServices.DataMatrixEncoding.Auto;

            EanUpcSupplement = Supplement.None;
            EanUpcSupplementCode = "0";
            EanUpcSupplementSeparation = new ReportSize(0.15, SizeTypes.Inch);
            EanUpcSupplementTopMargin = new ReportSize(0.15, SizeTypes.Inch);

            UpcESystem = UpcE.System0;

            Pdf417Columns = 5;
            // PDF417 starts with 5 columns, while rows, aspect ratio, segment count and segment
            // index start at zero.
            Pdf417Rows = 0;
            Pdf417CompactionType = Neodynamic.ReportingServices.Pdf417CompactionType.Binary;
            Pdf417ErrorCorrectionLevel = Pdf417ErrorCorrection.Level2;

            Code = "123456789";

            AntiAlias = false;

            Text = "";
            DisplayChecksum = true;

            Pdf417Truncated = false;

            DataMatrixProcessTilde = false;

            ImageFormat = BarcodeImageFormat.Png;

            // A zero-by-zero fit area is the starting size for every new item.
            FitBarsAreaToSize = new ItemSize(new ReportSize(0.0, SizeTypes.Inch), new ReportSize(0.0, SizeTypes.Inch));

            BearerBarStyle = Neodynamic.ReportingServices.BearerBarStyle.None;
            BearerBarWidth = new ReportSize(0.05, SizeTypes.Inch);

            DisplayLightMarginIndicator = false;

            Dpi = 96;

            Monochrome = false;

            Postal4StateAddStartStopChar = true;
            Postal4StateBarsSpacing = new ReportSize(0.0313, SizeTypes.Inch);
            Postal4StateTrackerBarHeight = new ReportSize(0.08, SizeTypes.Inch);
            Postal4StateTrackerBarWidth = new ReportSize(0.0208, SizeTypes.Inch);

            QRCodeModuleSize = new ReportSize(0.0417, SizeTypes.Inch);
            QRCodeErrorCorrectionLevel = Neodynamic.ReportingServices.QRCodeErrorCorrectionLevel.M;
            QRCodeEncoding = Neodynamic.ReportingServices.QRCodeEncoding.Auto;
            QRCodeVersion = Neodynamic.ReportingServices.QRCodeVersion.Auto;

            UspsFimPattern = FIM.A;
            UspsHorizontalBarsCount = 10;

            TelepenEncoding = Neodynamic.ReportingServices.TelepenEncoding.Ascii;

            PharmacodeBarsSpacing = new ReportSize(0.0417, SizeTypes.Inch);
            PharmacodeThickBarWidth = new ReportSize(0.0625, SizeTypes.Inch);
            PharmacodeThinBarWidth = new ReportSize(0.0208, SizeTypes.Inch);

            AztecCodeErrorCorrection = 23;
            AztecCodeFormat = Neodynamic.ReportingServices.AztecCodeFormat.Auto;
            AztecCodeModuleSize = new ReportSize(0.0417, SizeTypes.Inch);
            // The Aztec rune defaults to -1, while every other Aztec setting gets an ordinary
            // value.
            AztecCodeRune = -1;

            HibcFormatHumanReadableText = true;
            Isbt128DataStructure = Isbt128DataStructure.DS001;

            MicroPdf417Version = MicroPdf417Version.Auto;

            Pdf417AspectRatio = 0;
            Pdf417FileId = "000";
            Pdf417SegmentCount = 0;
            Pdf417SegmentIndex = 0;

            UseQuietZoneForText = false;

            BarcodeAlignment = Neodynamic.ReportingServices.BarcodeAlignment.MiddleCenter;

            // A single ReportColor value is reused for three assignments, with its Color changed
            // before each one.
            ReportColor c = default(ReportColor);

            // The report style and generator receive the same colors, so the stored style and the
            // on-screen drawing start out matching.
            c.Color = Color.Black;
            base.Style.Color = c;
            generator.SetCachedColor(Color.Black);

            c.Color = Color.White;
            base.Style.BackgroundColor = c;
            generator.SetBackgroundColor(Color.White);

            c.Color = Color.Black;
            BarColor = c;

            base.Style.FontFamily = new ReportExpression("Arial");
            base.Style.FontSize = new ReportExpression<ReportSize>(new ReportSize(8.0, SizeTypes.Point));
            float emSize = 8;
            // Each Font is disposed as soon as its setter call returns.
            using (Font font = new Font("Arial", emSize))
                generator.SetFont(font);
            // The style alignment and the generator text alignment are set together so the designer properties and
            // the drawing agree from the start.
            base.Style.TextAlign = new ReportExpression<TextAlignments>(TextAlignments.Center);
            base.Style.VerticalAlign = new ReportExpression<VerticalAlignments>(VerticalAlignments.Top);
            generator.SetTextAlignment(Neodynamic.ReportingServices.Alignment.AboveCenter);
            CodeAlign = new ReportExpression<TextAlignments>(TextAlignments.Center);
            CodeVerticalAlign = new ReportExpression<VerticalAlignments>(VerticalAlignments.Bottom);
            generator.SetLabelAlignment(Neodynamic.ReportingServices.Alignment.BelowCenter);

            using (Font font1 = new Font("Arial", emSize))
                generator.SetAlternateFont(font1);
            generator.SetForeColor(Color.Black);

            BarWidthAdjustment = 0.0;

            HumanReadableText = "";

            MaxiCodeMode = MaxiCodeModes.Mode4;
            MaxiCodeProcessTilde = false;
            MaxiCodeSymbolCount = 1;
            MaxiCodeSymbolIndex = 1;

            MicroQRCodeVersion = MicroQRCodeVersion.Auto;

            MsiChecksum = MsiChecksum.OneMod10;

            // The byte encoding names for QR Code, PDF417, Aztec and Data Matrix all start as
            // ISO-8859-1.
            QRCodeByteEncodingName = "ISO-8859-1";

            SegmentsPerRow = 4;

            Pdf417ByteEncodingName = "ISO-8859-1";
            AztecCodeByteEncodingName = "ISO-8859-1";

            AztecCodeProcessTilde = false;

            DataMatrixByteEncodingName = "ISO-8859-1";
            DataMatrixFileId = "001001";
            DataMatrixSymbolCount = 1;
            DataMatrixSymbolIndex = 1;

            QRCodeProcessTilde = false;

            MICRCharHeight = new ReportSize(0.117, SizeTypes.Inch);
            MICRCharSpacing = "";
            MICRCharWidths = "";

            RectMicroQRCodeVersion = RectMicroQRCodeVersion.Auto;

            Pdf417ProcessTilde = false;

            CodeEncoding = CodeEncoding.Text;

            // Set last, after every default has been assigned.
            valuesLoaded = true;

        }

        #endregion

        internal IList<DataSet> GetReportDataSets()
        {
            // Returns the report's own dataset list, not a copy, so changes to it affect the
            // report.
            return this.Report.DataSets;
        }

        /// <summary>
        /// A non-empty name builds the smallest structure that binds the item to that dataset: one
        /// row member and one column member, each with a group, and one data row holding one cell
        /// with one value. A null or empty name takes that structure down instead.
        /// </summary>
        internal void SetupCustomData(String dataSetName)
        {
            if (dataSetName != null && dataSetName.Length > 0)
            {
                CustomData = new CustomData();
                CustomData.DataSetName = dataSetName;

                CustomData.DataRowHierarchy = new DataHierarchy();
                CustomData.DataRowHierarchy.DataMembers.Add(new DataMember());
                CustomData.DataRowHierarchy.DataMembers[0].Group = new Group();

                CustomData.DataColumnHierarchy = new DataHierarchy();
                CustomData.DataColumnHierarchy.DataMembers.Add(new DataMember());
                CustomData.DataColumnHierarchy.DataMembers[0].Group = new Group();

                CustomData.DataRows.Add(new DataRow());
                CustomData.DataRows[0].Add(new DataCell());
                // Only this single value slot is created, so the item reads one value per group.
                CustomData.DataRows[0][0].Add(new DataValue()); //value
            }
            else
            {
                // Each collection is cleared before its reference is nulled, and the nested parts
                // are removed before CustomData itself.
                CustomData.DataRows.Clear();
                CustomData.DataRows = null;

                CustomData.DataColumnHierarchy.DataMembers.Clear();
                CustomData.DataColumnHierarchy.DataMembers = null;
                CustomData.DataColumnHierarchy = null;

                CustomData.DataRowHierarchy.DataMembers.Clear();

                CustomData.DataRowHierarchy.DataMembers = null;
                CustomData.DataRowHierarchy = null;

                CustomData = null;
            }
        }

    }
}
