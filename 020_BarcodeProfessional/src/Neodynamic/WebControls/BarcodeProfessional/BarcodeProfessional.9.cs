namespace Neodynamic.WebControls.BarcodeProfessional
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Design;


    /// <summary>
    /// Represents an ASP.NET Server Control that let's you add barcodes (images) into your ASP.NET Web applications.
    /// </summary>
    public partial class BarcodeProfessional : WebControl, IHttpHandler, ICloneable
    {
        // Copies the control's property values into barcode settings
        private static BarcodeSettings CreateOptions(BarcodeProfessional barcodeInstance)
        {
            // Each call returns a new BarcodeSettings instance filled from the control's current
            // property values. ScaleDimensions takes it by ref and rewrites its size fields in
            // place.
            BarcodeSettings bpp = new BarcodeSettings();

            // ScaleDimensions rounds every size in this unit. BorderWidth, Height and Width below
            // are converted into the same BarcodeUnit, so all sizes share one unit.
            bpp.Unit2 = barcodeInstance.BarcodeUnit;
            bpp.ShowBorder2 = barcodeInstance.AddChecksum;
            bpp.AntiAlias = barcodeInstance.AntiAlias;
            bpp.AztecCodeModuleSize = barcodeInstance.AztecCodeModuleSize;
            bpp.AztecCodeErrorCorrection = barcodeInstance.AztecCodeErrorCorrection;
            bpp.AztecCodeFormat = barcodeInstance.AztecCodeFormat;
            bpp.AztecCodeRune = barcodeInstance.AztecCodeRune;
            bpp.Caption2 = barcodeInstance.AztecCodeByteEncodingName;
            bpp.BackColor = barcodeInstance.BackColor;
            // The four padding properties fill Quietzone2 in left, top, right, bottom order.
            // TopMargin, BottomMargin and QuietZoneWidth are set separately further down.
            bpp.Quietzone2 = new Margin( barcodeInstance.LeftPadding, barcodeInstance.TopPadding, barcodeInstance.RightPadding, barcodeInstance.BottomPadding);
            bpp.BarColor = barcodeInstance.BarColor;
            bpp.BarHeight = barcodeInstance.BarHeight;
            bpp.ResolutionDpi = barcodeInstance.BarRatio;
            bpp.NarrowBarWidth = barcodeInstance.BarWidth;
            bpp.Scale2 = barcodeInstance.BarWidthAdjustment;
            bpp.BearerBarStyle2 = barcodeInstance.BearerBarStyle;
            bpp.BearerBarWidth = barcodeInstance.BearerBarWidth;
            // The Font style flags Bold, Italic, Strikeout and Underline are read one by one here
            // and below. The settings keep them as separate values, not as a Font object, so a new
            // style flag needs its own assignment.
            bpp.ShowCheckDigit = barcodeInstance.Font.Bold;
            bpp.BorderColor = barcodeInstance.BorderColor;
            // BorderWidth, Height and Width are web Unit values on the control, so they go through
            // ConvertWebUnit into BarcodeUnit. The other size properties are assigned as they are.
            bpp.BorderWidth = BarcodeHelpers.ConvertWebUnit(barcodeInstance.BorderWidth, barcodeInstance.BarcodeUnit);
            bpp.BottomMargin = barcodeInstance.BottomMargin;
            bpp.CodabarStartChar = barcodeInstance.CodabarStartChar;
            bpp.CodabarStopChar = barcodeInstance.CodabarStopChar;
            bpp.Caption22 = barcodeInstance.Code;
            bpp.Code128CharSet = barcodeInstance.Code128CharSet;
            bpp.Code16kMode = barcodeInstance.Code16kMode;
            bpp.BelowAlignment = barcodeInstance.CodeAlignment;
            bpp.DataMatrixEncoding = barcodeInstance.DataMatrixEncoding;
            bpp.DataMatrixFormat = barcodeInstance.DataMatrixFormat;
            bpp.DataMatrixModuleSize = barcodeInstance.DataMatrixModuleSize;
            bpp.DataMatrixProcessTilde = barcodeInstance.DataMatrixProcessTilde;
            bpp.DisplayChecksum = barcodeInstance.DisplayChecksum;
            bpp.DisplayCode = barcodeInstance.DisplayCode;
            bpp.DisplayLightMarginIndicator = barcodeInstance.DisplayLightMarginIndicator;
            bpp.DisplayStartStopChar = barcodeInstance.DisplayStartStopChar;
            bpp.EanUpcSupplement = barcodeInstance.EanUpcSupplement;
            bpp.DataPrefix2 = barcodeInstance.EanUpcSupplementCode;
            bpp.EanUpcSupplementSeparation = barcodeInstance.EanUpcSupplementSeparation;
            bpp.EanUpcSupplementTopMargin = barcodeInstance.EanUpcSupplementTopMargin;
            bpp.Extended = barcodeInstance.Extended;
            bpp.FaceName = barcodeInstance.Font.Name;
            // Only the number of the font size is kept and its unit type is dropped, so "10pt" and
            // "10px" both give 10.
            bpp.ModuleWidth = barcodeInstance.Font.Size.Unit.Value;
            bpp.ForeColor = barcodeInstance.ForeColor;
            bpp.ShowText2 = barcodeInstance.GuardBar;
            bpp.GuardBarHeight = barcodeInstance.GuardBarHeight;
            bpp.Height = BarcodeHelpers.ConvertWebUnit(barcodeInstance.Height, barcodeInstance.BarcodeUnit);
            // Only Planet and Postnet set HeightShortBar and HeightTallBar. For any other
            // symbology both keep the BarcodeSettings defaults, which ScaleDimensions still
            // rescales.
            if (barcodeInstance.Symbology == Symbology.Planet)
            {
                bpp.HeightShortBar = barcodeInstance.PlanetHeightShortBar;
                bpp.HeightTallBar = barcodeInstance.PlanetHeightTallBar;
            }
            else if (barcodeInstance.Symbology == Symbology.Postnet)
            {
                bpp.HeightShortBar = barcodeInstance.PostnetHeightShortBar;
                bpp.HeightTallBar = barcodeInstance.PostnetHeightTallBar;
            }
            bpp.HibcFormatHumanReadableText = barcodeInstance.HibcFormatHumanReadableText;
            bpp.HumanReadableText = barcodeInstance.HumanReadableText;
            bpp.Isbt128DataStructure = barcodeInstance.Isbt128DataStructure;
            bpp.Italic = barcodeInstance.Font.Italic;
            bpp.MaxiCodeMode2 = barcodeInstance.MaxiCodeMode;
            bpp.MaxiCodeProcessTilde = barcodeInstance.MaxiCodeProcessTilde;
            bpp.MaxiCodeSymbolCount = barcodeInstance.MaxiCodeSymbolCount;
            bpp.MaxiCodeSymbolIndex = barcodeInstance.MaxiCodeSymbolIndex;
            bpp.MicroPdf417Version = barcodeInstance.MicroPdf417Version;
            bpp.MicroQRCodeVersion = barcodeInstance.MicroQRCodeVersion;
            bpp.MsiChecksum2 = barcodeInstance.MsiChecksum;
            bpp.Pdf417AspectRatio = barcodeInstance.Pdf417AspectRatio;
            bpp.Pdf417Columns = barcodeInstance.Pdf417Columns;
            bpp.Pdf417CompactionType = barcodeInstance.Pdf417CompactionType;
            bpp.Pdf417ErrorCorrection2 = barcodeInstance.Pdf417ErrorCorrectionLevel;
            bpp.Pdf417FileId = barcodeInstance.Pdf417FileId;
            bpp.Pdf417Rows = barcodeInstance.Pdf417Rows;
            bpp.Pdf417SegmentCount = barcodeInstance.Pdf417SegmentCount;
            bpp.Pdf417SegmentIndex = barcodeInstance.Pdf417SegmentIndex;
            bpp.Pdf417Truncated = barcodeInstance.Pdf417Truncated;
            bpp.Pdf417ByteEncodingName = barcodeInstance.Pdf417ByteEncodingName;
            bpp.PharmacodeBarsSpacing = barcodeInstance.PharmacodeBarsSpacing;
            bpp.PharmacodeThickBarWidth = barcodeInstance.PharmacodeThickBarWidth;
            bpp.PharmacodeThinBarWidth = barcodeInstance.PharmacodeThinBarWidth;
            bpp.Postal4StateAddStartStopChar = barcodeInstance.Postal4StateAddStartStopChar;
            bpp.Postal4StateBarsSpacing = barcodeInstance.Postal4StateBarsSpacing;
            bpp.Postal4StateTrackerBarHeight = barcodeInstance.Postal4StateTrackerBarHeight;
            bpp.Postal4StateTrackerBarWidth = barcodeInstance.Postal4StateTrackerBarWidth;
            bpp.DataSuffix2 = barcodeInstance.QRCodeByteEncodingName;
            bpp.QRCodeEncoding = barcodeInstance.QRCodeEncoding;
            bpp.QRCodeErrorCorrection2 = barcodeInstance.QRCodeErrorCorrectionLevel;
            bpp.QRCodeModuleSize = barcodeInstance.QRCodeModuleSize;
            bpp.QRCodeVersion = barcodeInstance.QRCodeVersion;
            bpp.Margin = barcodeInstance.QuietZoneWidth;
            bpp.Rotation = barcodeInstance.Rotate;
            bpp.SegmentsPerRow = barcodeInstance.SegmentsPerRow;
            bpp.Strikeout = barcodeInstance.Font.Strikeout;
            bpp.Symbology2 = barcodeInstance.Symbology;
            bpp.TelepenEncoding = barcodeInstance.TelepenEncoding;
            bpp.DataText = barcodeInstance.Text;
            bpp.AboveAlignment = barcodeInstance.TextAlignment;
            bpp.TextBold = barcodeInstance.TextFont.Bold;
            bpp.TextItalic = barcodeInstance.TextFont.Italic;
            bpp.TextFaceName = barcodeInstance.TextFont.Name;
            // As with the Font size above, only the number of TextFont's size is kept, not its
            // unit type.
            bpp.TextFontEmSize = barcodeInstance.TextFont.Size.Unit.Value;
            bpp.TextStrikeout = barcodeInstance.TextFont.Strikeout;
            bpp.TextUnderline = barcodeInstance.TextFont.Underline;
            bpp.TextForeColor = barcodeInstance.TextForeColor;
            bpp.TopMargin = barcodeInstance.TopMargin;
            bpp.Underline = barcodeInstance.Font.Underline;
            bpp.UpcESystem = barcodeInstance.UpcESystem;
            bpp.UseQuietZoneForText = barcodeInstance.UseQuietZoneForText;
            bpp.UspsFimPattern = barcodeInstance.UspsFimPattern;
            bpp.UspsHorizontalBarsCount = barcodeInstance.UspsHorizontalBarsCount;
            bpp.Width = BarcodeHelpers.ConvertWebUnit(barcodeInstance.Width, barcodeInstance.BarcodeUnit);
            // IsBarcodeRenderable is evaluated once, while the settings are built. The stored
            // result is not refreshed if the control changes afterwards.
            bpp.CodePage = barcodeInstance.IsBarcodeRenderable();
            bpp.QRCodeProcessTilde = barcodeInstance.QRCodeProcessTilde;
            bpp.DataMatrixFileId = barcodeInstance.DataMatrixFileId;
            bpp.DataMatrixSymbolCount = barcodeInstance.DataMatrixSymbolCount;
            bpp.DataMatrixSymbolIndex = barcodeInstance.DataMatrixSymbolIndex;
            bpp.MICRCharHeight = barcodeInstance.MICRCharHeight;
            bpp.MICRCharWidths = barcodeInstance.MICRCharWidths;
            bpp.MICRCharSpacing = barcodeInstance.MICRCharSpacing;
            bpp.AztecCodeProcessTilde = barcodeInstance.AztecCodeProcessTilde;
            bpp.DataMatrixByteEncodingName = barcodeInstance.DataMatrixByteEncodingName;
            bpp.EanUpcAutoBWAfor1278DigitsEnabled = barcodeInstance.EanUpcAutoBWAfor1278DigitsEnabled;
            bpp.HibcUseIsoIec15434Encoding = barcodeInstance.HibcUseIsoIec15434Encoding;
            bpp.CodeFormatPattern = barcodeInstance.CodeFormatPattern;
            bpp.TextFormatPattern = barcodeInstance.TextFormatPattern;
            bpp.SnapsToDevicePixels = barcodeInstance.SnapsToDevicePixels;
            bpp.HanXinCodeByteEncodingName = barcodeInstance.HanXinCodeByteEncodingName;
            bpp.HanXinCodeEncoding2 = barcodeInstance.HanXinCodeEncoding;
            bpp.HanXinCodeErrorCorrectionLevel = barcodeInstance.HanXinCodeErrorCorrectionLevel;
            bpp.HanXinCodeProcessTilde = barcodeInstance.HanXinCodeProcessTilde;
            bpp.HanXinCodeVersion = barcodeInstance.HanXinCodeVersion;
            bpp.HanXinCodeMergedModuleSize = barcodeInstance.HanXinCodeModuleSize;
            bpp.Itf14LeftHMark = barcodeInstance.Itf14LeftHMark;
            bpp.Itf14RightHMark = barcodeInstance.Itf14RightHMark;
            bpp.ArtBarImagePattern = barcodeInstance.ArtBarImagePattern;
            bpp.ArtLogoImage = barcodeInstance.ArtLogoImage;
            bpp.ArtLogoImageOpacity = barcodeInstance.ArtLogoImageOpacity;
            bpp.ArtLogoImagePercentage = barcodeInstance.ArtLogoImagePercentage;
            bpp.ArtLogoImagePosition = barcodeInstance.ArtLogoImagePosition;
            bpp.MaxiCodeDrawPixelBasedSymbol = barcodeInstance.MaxiCodeDrawPixelBasedSymbol;
            bpp.GS1DataStrictValidation = barcodeInstance.GS1DataStrictValidation;
            bpp.DotCodeColumns = barcodeInstance.DotCodeColumns;
            bpp.DotCodeModuleSize = barcodeInstance.DotCodeModuleSize;
            bpp.DotCodeProcessTilde = barcodeInstance.DotCodeProcessTilde;
            bpp.DotCodeRows = barcodeInstance.DotCodeRows;
            bpp.DotCodeAspectRatio = barcodeInstance.DotCodeAspectRatio;
            bpp.DotCodeModuleShape = barcodeInstance.DotCodeModuleShape;
            bpp.BorderRadius = barcodeInstance.BorderRadius;
            bpp.AutoSize = barcodeInstance.AutoSize;
            bpp.FitProportional = barcodeInstance.FitProportional;
            bpp.DataMatrixIncludeRectFormatsInAutoMode = barcodeInstance.DataMatrixIncludeRectFormatsInAutoMode;
            bpp.Pharmacode2DColorFields = barcodeInstance.Pharmacode2DColorFields;
            bpp.Pharmacode2DTriggerMark = barcodeInstance.Pharmacode2DTriggerMark;
            // Color.ToArgb packs alpha, red, green and blue into one int as 0xAARRGGBB, and a
            // named colour keeps only that value. For example, opaque red gives 0xFFFF0000.
            bpp.Pharmacode2DColorField1 = barcodeInstance.Pharmacode2DColorField1.ToArgb();
            bpp.Pharmacode2DColorField2 = barcodeInstance.Pharmacode2DColorField2.ToArgb();
            bpp.Pharmacode2DColorField3 = barcodeInstance.Pharmacode2DColorField3.ToArgb();
            bpp.Pharmacode2DColorField4 = barcodeInstance.Pharmacode2DColorField4.ToArgb();
            bpp.Pharmacode2DColorField5 = barcodeInstance.Pharmacode2DColorField5.ToArgb();
            bpp.Pharmacode2DColorField6 = barcodeInstance.Pharmacode2DColorField6.ToArgb();
            bpp.Pharmacode2DColorField7 = barcodeInstance.Pharmacode2DColorField7.ToArgb();
            bpp.Pharmacode2DColorField8 = barcodeInstance.Pharmacode2DColorField8.ToArgb();
            bpp.ChannelCode = barcodeInstance.ChannelCode;
            bpp.JABCodeColors = barcodeInstance.JABCodeColors;
            bpp.JABCodeModuleSize = barcodeInstance.JABCodeModuleSize;
            bpp.JABCodeSymbolCount = barcodeInstance.JABCodeSymbolCount;
            bpp.JABCodeSymbolEccLevel = barcodeInstance.JABCodeSymbolEccLevel;
            bpp.JABCodeSymbolPosition = barcodeInstance.JABCodeSymbolPosition;
            bpp.JABCodeSymbolVersion = barcodeInstance.JABCodeSymbolVersion;
            bpp.Code11TwoDigitsChecksum = barcodeInstance.Code11TwoDigitsChecksum;
            bpp.Tlc39MicroPdf417BarWidth = barcodeInstance.Tlc39MicroPdf417BarWidth;
            bpp.Tlc39MicroPdf417RowBarHeight = barcodeInstance.Tlc39MicroPdf417RowBarHeight;
            bpp.RectMicroQRCodeVersion = barcodeInstance.RectMicroQRCodeVersion;
            bpp.UltracodeErrorCorrection2 = barcodeInstance.UltracodeErrorCorrection;
            bpp.UltracodeModuleSize = barcodeInstance.UltracodeModuleSize;
            bpp.QRCodeMask2 = barcodeInstance.QRCodeMask;
            bpp.ArtModuleShape2 = barcodeInstance.ArtModuleShape;
            bpp.ArtFinderShape2 = barcodeInstance.ArtFinderShape;
            return bpp;
        }

        /// <summary>
        /// Replaces each length-type field with the result of RoundToIncrement for that value, the
        /// settings' unit and scale. Only the fields listed here change. Counts, versions, colours,
        /// ratios, flags, the font sizes (ModuleWidth, TextFontEmSize), MICRCharWidths and
        /// MICRCharSpacing keep their values. A new size setting has to be added here, or it will
        /// not follow the scale.
        /// </summary>
        private static void ScaleDimensions(ref BarcodeSettings settings, double scale)
        {
            // Unit2 itself is never rescaled, so reading it once up front gives every field below
            // the same unit.
            BarcodeUnit unit = settings.Unit2;
            Margin quietZone = settings.Quietzone2;

            settings.AztecCodeModuleSize = BarcodeHelpers.RoundToIncrement(settings.AztecCodeModuleSize, unit, scale);
            quietZone.Bottom = BarcodeHelpers.RoundToIncrement(quietZone.Bottom, unit, scale);
            quietZone.Left = BarcodeHelpers.RoundToIncrement(quietZone.Left, unit, scale);
            quietZone.Right = BarcodeHelpers.RoundToIncrement(quietZone.Right, unit, scale);
            quietZone.Top = BarcodeHelpers.RoundToIncrement(quietZone.Top, unit, scale);
            settings.BarHeight = BarcodeHelpers.RoundToIncrement(settings.BarHeight, unit, scale);
            settings.NarrowBarWidth = BarcodeHelpers.RoundToIncrement(settings.NarrowBarWidth, unit, scale);
            settings.BearerBarWidth = BarcodeHelpers.RoundToIncrement(settings.BearerBarWidth, unit, scale);
            settings.BorderWidth = BarcodeHelpers.RoundToIncrement(settings.BorderWidth, unit, scale);
            settings.BottomMargin = BarcodeHelpers.RoundToIncrement(settings.BottomMargin, unit, scale);
            settings.DataMatrixModuleSize = BarcodeHelpers.RoundToIncrement(settings.DataMatrixModuleSize, unit, scale);
            settings.EanUpcSupplementSeparation = BarcodeHelpers.RoundToIncrement(settings.EanUpcSupplementSeparation, unit, scale);
            settings.EanUpcSupplementTopMargin = BarcodeHelpers.RoundToIncrement(settings.EanUpcSupplementTopMargin, unit, scale);
            settings.GuardBarHeight = BarcodeHelpers.RoundToIncrement(settings.GuardBarHeight, unit, scale);
            // Height here and Width further down were converted into BarcodeUnit in CreateOptions,
            // so they are rounded in the same unit as the bar and module sizes.
            settings.Height = BarcodeHelpers.RoundToIncrement(settings.Height, unit, scale);
            settings.PharmacodeBarsSpacing = BarcodeHelpers.RoundToIncrement(settings.PharmacodeBarsSpacing, unit, scale);
            settings.PharmacodeThickBarWidth = BarcodeHelpers.RoundToIncrement(settings.PharmacodeThickBarWidth, unit, scale);
            settings.PharmacodeThinBarWidth = BarcodeHelpers.RoundToIncrement(settings.PharmacodeThinBarWidth, unit, scale);
            // These two are rescaled whatever the symbology, including the defaults left when the
            // symbology is neither Planet nor Postnet.
            settings.HeightShortBar = BarcodeHelpers.RoundToIncrement(settings.HeightShortBar, unit, scale);
            settings.HeightTallBar = BarcodeHelpers.RoundToIncrement(settings.HeightTallBar, unit, scale);
            settings.Postal4StateBarsSpacing = BarcodeHelpers.RoundToIncrement(settings.Postal4StateBarsSpacing, unit, scale);
            settings.Postal4StateTrackerBarHeight = BarcodeHelpers.RoundToIncrement(settings.Postal4StateTrackerBarHeight, unit, scale);
            settings.Postal4StateTrackerBarWidth = BarcodeHelpers.RoundToIncrement(settings.Postal4StateTrackerBarWidth, unit, scale);
            settings.QRCodeModuleSize = BarcodeHelpers.RoundToIncrement(settings.QRCodeModuleSize, unit, scale);
            // Margin holds QuietZoneWidth, which is separate from the Quietzone2 padding values
            // handled above.
            settings.Margin = BarcodeHelpers.RoundToIncrement(settings.Margin, unit, scale);
            settings.TopMargin = BarcodeHelpers.RoundToIncrement(settings.TopMargin, unit, scale);
            settings.Width = BarcodeHelpers.RoundToIncrement(settings.Width, unit, scale);
            settings.MICRCharHeight = BarcodeHelpers.RoundToIncrement(settings.MICRCharHeight, unit, scale);
            settings.HanXinCodeMergedModuleSize = BarcodeHelpers.RoundToIncrement(settings.HanXinCodeMergedModuleSize, unit, scale);
            settings.DotCodeModuleSize = BarcodeHelpers.RoundToIncrement(settings.DotCodeModuleSize, unit, scale);
            settings.BorderRadius = BarcodeHelpers.RoundToIncrement(settings.BorderRadius, unit, scale);
            settings.JABCodeModuleSize = BarcodeHelpers.RoundToIncrement(settings.JABCodeModuleSize, unit, scale);
            settings.UltracodeModuleSize = BarcodeHelpers.RoundToIncrement(settings.UltracodeModuleSize, unit, scale);
            settings.Tlc39MicroPdf417BarWidth = BarcodeHelpers.RoundToIncrement(settings.Tlc39MicroPdf417BarWidth, unit, scale);
            settings.Tlc39MicroPdf417RowBarHeight = BarcodeHelpers.RoundToIncrement(settings.Tlc39MicroPdf417RowBarHeight, unit, scale);
        }
    }
}
