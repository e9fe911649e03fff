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
            bpp.AztecModuleSize = barcodeInstance.AztecModuleSize;
            bpp.AztecErrorCorrection = barcodeInstance.AztecErrorCorrection;
            bpp.AztecCodeFormat = barcodeInstance.AztecCodeFormat;
            bpp.AztecCodeSize = barcodeInstance.AztecCodeSize;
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
            bpp.ProcessTilde = barcodeInstance.ProcessTilde;
            bpp.DisplayChecksum = barcodeInstance.DisplayChecksum;
            bpp.ShowChecksum = barcodeInstance.ShowChecksum;
            bpp.ShowLightMargin = barcodeInstance.ShowLightMargin;
            bpp.DisplayStartStopChar = barcodeInstance.DisplayStartStopChar;
            bpp.Supplement = barcodeInstance.Supplement;
            bpp.DataPrefix2 = barcodeInstance.EanUpcSupplementCode;
            bpp.EanUpcSpacing = barcodeInstance.EanUpcSpacing;
            bpp.SupplementSeparation = barcodeInstance.SupplementSeparation;
            bpp.ExtendedEncoding = barcodeInstance.ExtendedEncoding;
            bpp.FontName = barcodeInstance.Font.Name;
            // Only the number of the font size is kept and its unit type is dropped, so "10pt" and
            // "10px" both give 10.
            bpp.ModuleWidth = barcodeInstance.Font.Size.Unit.Value;
            bpp.ForeColor = barcodeInstance.ForeColor;
            bpp.ShowText2 = barcodeInstance.GuardBar;
            bpp.BarcodeHeight = barcodeInstance.BarcodeHeight;
            bpp.Height = BarcodeHelpers.ConvertWebUnit(barcodeInstance.Height, barcodeInstance.BarcodeUnit);
            // Only Planet and Postnet set HeightShortBar and HeightTallBar. For any other
            // symbology both keep the BarcodeSettings defaults, which ScaleDimensions still
            // rescales.
            if (barcodeInstance.Symbology == Symbology.Planet)
            {
                bpp.PostnetShortBarHeight = barcodeInstance.PlanetHeightShortBar;
                bpp.PostnetTallBarHeight = barcodeInstance.PlanetHeightTallBar;
            }
            else if (barcodeInstance.Symbology == Symbology.Postnet)
            {
                bpp.PostnetShortBarHeight = barcodeInstance.PostnetHeightShortBar;
                bpp.PostnetTallBarHeight = barcodeInstance.PostnetHeightTallBar;
            }
            bpp.HibcAddCheckChar = barcodeInstance.HibcAddCheckChar;
            bpp.NoticeText = barcodeInstance.NoticeText;
            bpp.Isbt128DataStructure = barcodeInstance.Isbt128DataStructure;
            bpp.FontItalic = barcodeInstance.Font.FontItalic;
            bpp.MaxiCodeMode2 = barcodeInstance.MaxiCodeMode;
            bpp.MaxiCodeProcessTilde = barcodeInstance.MaxiCodeProcessTilde;
            bpp.MaxiCodeRows = barcodeInstance.MaxiCodeRows;
            bpp.MaxiCodeColumns = barcodeInstance.MaxiCodeColumns;
            bpp.MicroPdf417Version = barcodeInstance.MicroPdf417Version;
            bpp.MicroQRCodeVersion = barcodeInstance.MicroQRCodeVersion;
            bpp.MsiChecksum2 = barcodeInstance.MsiChecksum;
            bpp.AspectRatio = barcodeInstance.AspectRatio;
            bpp.Pdf417Columns = barcodeInstance.Pdf417Columns;
            bpp.Pdf417CompactionType = barcodeInstance.Pdf417CompactionType;
            bpp.Pdf417ErrorCorrection2 = barcodeInstance.Pdf417ErrorCorrectionLevel;
            bpp.FileId = barcodeInstance.FileId;
            bpp.Pdf417Rows = barcodeInstance.Pdf417Rows;
            bpp.SegmentCount = barcodeInstance.SegmentCount;
            bpp.SegmentIndex = barcodeInstance.SegmentIndex;
            bpp.Pdf417Truncated = barcodeInstance.Pdf417Truncated;
            bpp.Pdf417EncodingName = barcodeInstance.Pdf417EncodingName;
            bpp.PharmacodeBarSpacing = barcodeInstance.PharmacodeBarSpacing;
            bpp.PharmacodeThickBarWidth = barcodeInstance.PharmacodeThickBarWidth;
            bpp.PharmacodeThinBarWidth = barcodeInstance.PharmacodeThinBarWidth;
            bpp.PostalChecksum = barcodeInstance.PostalChecksum;
            bpp.PostalBarWidth = barcodeInstance.PostalBarWidth;
            bpp.PostalAscenderHeight = barcodeInstance.PostalAscenderHeight;
            bpp.PostalTrackerHeight = barcodeInstance.PostalTrackerHeight;
            bpp.DataSuffix2 = barcodeInstance.QRCodeByteEncodingName;
            bpp.QRCodeEncoding = barcodeInstance.QRCodeEncoding;
            bpp.QRCodeErrorCorrection2 = barcodeInstance.QRCodeErrorCorrectionLevel;
            bpp.QRCodeModuleSize = barcodeInstance.QRCodeModuleSize;
            bpp.QRCodeVersion = barcodeInstance.QRCodeVersion;
            bpp.Margin = barcodeInstance.QuietZoneWidth;
            bpp.Rotation = barcodeInstance.Rotate;
            bpp.SegmentsPerRow = barcodeInstance.SegmentsPerRow;
            bpp.FontStrikeout = barcodeInstance.Font.FontStrikeout;
            bpp.Symbology2 = barcodeInstance.Symbology;
            bpp.TelepenEncoding = barcodeInstance.TelepenEncoding;
            bpp.DataText = barcodeInstance.Text;
            bpp.AboveAlignment = barcodeInstance.TextAlignment;
            bpp.NoticeBold = barcodeInstance.TextFont.Bold;
            bpp.NoticeItalic = barcodeInstance.TextFont.Italic;
            bpp.NoticeFontName = barcodeInstance.TextFont.Name;
            // As with the Font size above, only the number of TextFont's size is kept, not its
            // unit type.
            bpp.NoticeFontSize = barcodeInstance.TextFont.Size.Unit.Value;
            bpp.NoticeStrikeout = barcodeInstance.TextFont.Strikeout;
            bpp.NoticeUnderline = barcodeInstance.TextFont.Underline;
            bpp.NoticeColor = barcodeInstance.NoticeColor;
            bpp.TopMargin = barcodeInstance.TopMargin;
            bpp.FontUnderline = barcodeInstance.Font.FontUnderline;
            bpp.UpcESystem = barcodeInstance.UpcESystem;
            bpp.UseQuietZoneForText = barcodeInstance.UseQuietZoneForText;
            bpp.Fim = barcodeInstance.Fim;
            bpp.HorizontalBarsCount = barcodeInstance.HorizontalBarsCount;
            bpp.Width = BarcodeHelpers.ConvertWebUnit(barcodeInstance.Width, barcodeInstance.BarcodeUnit);
            // IsBarcodeRenderable is evaluated once, while the settings are built. The stored
            // result is not refreshed if the control changes afterwards.
            bpp.IncludeLabel2 = barcodeInstance.IsBarcodeRenderable();
            bpp.QRCodeProcessTilde = barcodeInstance.QRCodeProcessTilde;
            bpp.StructuredAppendFileId = barcodeInstance.StructuredAppendFileId;
            bpp.StructuredAppendCount = barcodeInstance.StructuredAppendCount;
            bpp.StructuredAppendIndex = barcodeInstance.StructuredAppendIndex;
            bpp.MicrQuietZone = barcodeInstance.MicrQuietZone;
            bpp.MicrBarWidths = barcodeInstance.MicrBarWidths;
            bpp.MicrSpaceWidths = barcodeInstance.MicrSpaceWidths;
            bpp.AztecProcessTilde = barcodeInstance.AztecProcessTilde;
            bpp.DataMatrixEncodingName = barcodeInstance.DataMatrixEncodingName;
            bpp.AllowCorrection = barcodeInstance.AllowCorrection;
            bpp.HibcStructured = barcodeInstance.HibcStructured;
            bpp.CaptionFormat = barcodeInstance.CaptionFormat;
            bpp.DataTextFormat = barcodeInstance.DataTextFormat;
            bpp.SnapsToDevicePixels = barcodeInstance.SnapsToDevicePixels;
            bpp.HanXinEncodingName = barcodeInstance.HanXinEncodingName;
            bpp.HanXinCodeEncoding2 = barcodeInstance.HanXinCodeEncoding;
            bpp.HanXinCodeErrorCorrectionLevel = barcodeInstance.HanXinCodeErrorCorrectionLevel;
            bpp.HanXinProcessTilde = barcodeInstance.HanXinProcessTilde;
            bpp.HanXinCodeVersion = barcodeInstance.HanXinCodeVersion;
            bpp.HanXinModuleSize = barcodeInstance.HanXinCodeModuleSize;
            bpp.Itf14LeftHMark = barcodeInstance.Itf14LeftHMark;
            bpp.Itf14RightHMark = barcodeInstance.Itf14RightHMark;
            bpp.LogoAlternateText = barcodeInstance.LogoAlternateText;
            bpp.LogoSource = barcodeInstance.LogoSource;
            bpp.LogoOpacity = barcodeInstance.LogoOpacity;
            bpp.LogoSizePercent = barcodeInstance.LogoSizePercent;
            bpp.LogoPosition = barcodeInstance.LogoPosition;
            bpp.MaxiCodeDrawPixelBasedSymbol = barcodeInstance.MaxiCodeDrawPixelBasedSymbol;
            bpp.Gs1Escapes = barcodeInstance.Gs1Escapes;
            bpp.DotCodeColumns = barcodeInstance.DotCodeColumns;
            bpp.DotCodeModuleSize = barcodeInstance.DotCodeModuleSize;
            bpp.DotCodeMirror = barcodeInstance.DotCodeMirror;
            bpp.DotCodeRows = barcodeInstance.DotCodeRows;
            bpp.DotCodeModuleRatio = barcodeInstance.DotCodeModuleRatio;
            bpp.DotCodeModuleShape = barcodeInstance.DotCodeModuleShape;
            bpp.BorderRadius = barcodeInstance.BorderRadius;
            bpp.AutoSize = barcodeInstance.AutoSize;
            bpp.AutoFit = barcodeInstance.AutoFit;
            bpp.DataMatrixReverse = barcodeInstance.DataMatrixReverse;
            bpp.Pharmacode2DColorFields = barcodeInstance.Pharmacode2DColorFields;
            bpp.Pharmacode2DTriggerMark = barcodeInstance.Pharmacode2DTriggerMark;
            // Color.ToArgb packs alpha, red, green and blue into one int as 0xAARRGGBB, and a
            // named colour keeps only that value. For example, opaque red gives 0xFFFF0000.
            bpp.Pharmacode2DColor1 = barcodeInstance.Pharmacode2DColor1.ToArgb();
            bpp.Pharmacode2DColor2 = barcodeInstance.Pharmacode2DColor2.ToArgb();
            bpp.Pharmacode2DColor3 = barcodeInstance.Pharmacode2DColor3.ToArgb();
            bpp.Pharmacode2DColor4 = barcodeInstance.Pharmacode2DColor4.ToArgb();
            bpp.Pharmacode2DColor5 = barcodeInstance.Pharmacode2DColor5.ToArgb();
            bpp.Pharmacode2DColor6 = barcodeInstance.Pharmacode2DColor6.ToArgb();
            bpp.Pharmacode2DColor7 = barcodeInstance.Pharmacode2DColor7.ToArgb();
            bpp.Pharmacode2DColor8 = barcodeInstance.Pharmacode2DColor8.ToArgb();
            bpp.ChannelCodeChannels = barcodeInstance.ChannelCodeChannels;
            bpp.JabCodeColors = barcodeInstance.JabCodeColors;
            bpp.JabCodeModuleSize = barcodeInstance.JabCodeModuleSize;
            bpp.JabCodeSymbolCount = barcodeInstance.JabCodeSymbolCount;
            bpp.JabCodeEncodingName = barcodeInstance.JabCodeEncodingName;
            bpp.JabCodeSymbolPositions = barcodeInstance.JabCodeSymbolPositions;
            bpp.JabCodeSymbolVersions = barcodeInstance.JabCodeSymbolVersions;
            bpp.Code11TwoCheckDigits = barcodeInstance.Code11TwoCheckDigits;
            bpp.Tlc39NarrowBarWidth = barcodeInstance.Tlc39NarrowBarWidth;
            bpp.Tlc39BarHeight = barcodeInstance.Tlc39BarHeight;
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

            settings.AztecModuleSize = BarcodeHelpers.RoundToIncrement(settings.AztecModuleSize, unit, scale);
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
            settings.EanUpcSpacing = BarcodeHelpers.RoundToIncrement(settings.EanUpcSpacing, unit, scale);
            settings.SupplementSeparation = BarcodeHelpers.RoundToIncrement(settings.SupplementSeparation, unit, scale);
            settings.BarcodeHeight = BarcodeHelpers.RoundToIncrement(settings.BarcodeHeight, unit, scale);
            // Height here and Width further down were converted into BarcodeUnit in CreateOptions,
            // so they are rounded in the same unit as the bar and module sizes.
            settings.Height = BarcodeHelpers.RoundToIncrement(settings.Height, unit, scale);
            settings.PharmacodeBarSpacing = BarcodeHelpers.RoundToIncrement(settings.PharmacodeBarSpacing, unit, scale);
            settings.PharmacodeThickBarWidth = BarcodeHelpers.RoundToIncrement(settings.PharmacodeThickBarWidth, unit, scale);
            settings.PharmacodeThinBarWidth = BarcodeHelpers.RoundToIncrement(settings.PharmacodeThinBarWidth, unit, scale);
            // These two are rescaled whatever the symbology, including the defaults left when the
            // symbology is neither Planet nor Postnet.
            settings.PostnetShortBarHeight = BarcodeHelpers.RoundToIncrement(settings.PostnetShortBarHeight, unit, scale);
            settings.PostnetTallBarHeight = BarcodeHelpers.RoundToIncrement(settings.PostnetTallBarHeight, unit, scale);
            settings.PostalBarWidth = BarcodeHelpers.RoundToIncrement(settings.PostalBarWidth, unit, scale);
            settings.PostalAscenderHeight = BarcodeHelpers.RoundToIncrement(settings.PostalAscenderHeight, unit, scale);
            settings.PostalTrackerHeight = BarcodeHelpers.RoundToIncrement(settings.PostalTrackerHeight, unit, scale);
            settings.QRCodeModuleSize = BarcodeHelpers.RoundToIncrement(settings.QRCodeModuleSize, unit, scale);
            // Margin holds QuietZoneWidth, which is separate from the Quietzone2 padding values
            // handled above.
            settings.Margin = BarcodeHelpers.RoundToIncrement(settings.Margin, unit, scale);
            settings.TopMargin = BarcodeHelpers.RoundToIncrement(settings.TopMargin, unit, scale);
            settings.Width = BarcodeHelpers.RoundToIncrement(settings.Width, unit, scale);
            settings.MicrQuietZone = BarcodeHelpers.RoundToIncrement(settings.MicrQuietZone, unit, scale);
            settings.HanXinModuleSize = BarcodeHelpers.RoundToIncrement(settings.HanXinModuleSize, unit, scale);
            settings.DotCodeModuleSize = BarcodeHelpers.RoundToIncrement(settings.DotCodeModuleSize, unit, scale);
            settings.BorderRadius = BarcodeHelpers.RoundToIncrement(settings.BorderRadius, unit, scale);
            settings.JabCodeModuleSize = BarcodeHelpers.RoundToIncrement(settings.JabCodeModuleSize, unit, scale);
            settings.UltracodeModuleSize = BarcodeHelpers.RoundToIncrement(settings.UltracodeModuleSize, unit, scale);
            settings.Tlc39NarrowBarWidth = BarcodeHelpers.RoundToIncrement(settings.Tlc39NarrowBarWidth, unit, scale);
            settings.Tlc39BarHeight = BarcodeHelpers.RoundToIncrement(settings.Tlc39BarHeight, unit, scale);
        }
    }
}
