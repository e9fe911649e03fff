/*
 * Builds a BarcodeSettings object from a BarcodeProfessional control's properties and can rescale
 * the length values it holds. CreateOptions reads one control instance and copies its properties
 * into a new settings object one by one. Three of them (BorderWidth, Height and Width) are ASP.NET
 * Unit values, and each goes through BarcodeHelpers.ConvertWebUnit with the control's BarcodeUnit.
 * The Postnet bar heights come from either the Planet or the Postnet pair of properties, depending
 * on Symbology. ScaleDimensions takes such settings and passes each length-type field, with the
 * settings' Unit and a scale factor, through BarcodeHelpers.RoundToIncrement. Both methods are
 * static and keep no state of their own, and ScaleDimensions reads Unit, so that field must
 * already be set, as CreateOptions does first.
 */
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
            // Every call creates a new BarcodeSettings, so the returned object is never shared
            // with earlier calls. Any setting that is not assigned below keeps whatever value the
            // BarcodeSettings constructor gives it.
            BarcodeSettings bpp = new BarcodeSettings();

            // Unit is assigned before everything else. The ConvertWebUnit calls below read
            // barcodeInstance.BarcodeUnit directly rather than this field, but ScaleDimensions
            // later uses this field as the unit for every length it rescales.
            bpp.Unit = barcodeInstance.BarcodeUnit;
            bpp.ShowBorder2 = barcodeInstance.AddChecksum;
            bpp.AntiAlias = barcodeInstance.AntiAlias;
            bpp.AztecModuleSize = barcodeInstance.AztecCodeModuleSize;
            bpp.AztecErrorCorrection = barcodeInstance.AztecCodeErrorCorrection;
            bpp.AztecCodeFormat = barcodeInstance.AztecCodeFormat;
            bpp.AztecCodeSize = barcodeInstance.AztecCodeRune;
            bpp.AztecEncodingName = barcodeInstance.AztecCodeByteEncodingName;
            bpp.BackColor = barcodeInstance.BackColor;
            // The four padding properties fill QuietZone in left, top, right, bottom order.
            // TopMargin, BottomMargin and QuietZoneWidth are set separately further down.
            bpp.QuietZone = new Margin( barcodeInstance.LeftPadding, barcodeInstance.TopPadding, barcodeInstance.RightPadding, barcodeInstance.BottomPadding);
            bpp.BarColor = barcodeInstance.BarColor;
            bpp.BarHeight = barcodeInstance.BarHeight;
            bpp.ResolutionDpi = barcodeInstance.BarRatio;
            bpp.NarrowBarWidth = barcodeInstance.BarWidth;
            bpp.Scale2 = barcodeInstance.BarWidthAdjustment;
            bpp.BearerBarStyle = barcodeInstance.BearerBarStyle;
            bpp.BearerBarWidth = barcodeInstance.BearerBarWidth;
            bpp.ShowCheckDigit = barcodeInstance.Font.Bold;
            bpp.BorderColor = barcodeInstance.BorderColor;
            // The control's BorderWidth is an ASP.NET Unit. ConvertWebUnit receives it together
            // with BarcodeUnit and its result is stored here, the same pattern used for Height and
            // Width further down.
            bpp.BorderWidth = BarcodeHelpers.ConvertWebUnit(barcodeInstance.BorderWidth, barcodeInstance.BarcodeUnit);
            bpp.BottomMargin = barcodeInstance.BottomMargin;
            bpp.CodabarStartChar = barcodeInstance.CodabarStartChar;
            bpp.CodabarStopChar = barcodeInstance.CodabarStopChar;
            // Code is copied unchanged. CodeFormatPattern, copied near the end into CaptionFormat,
            // is stored as a separate setting and is not applied to this string here.
            bpp.Code = barcodeInstance.Code;
            bpp.Code128CharSet = barcodeInstance.Code128CharSet;
            bpp.Code16kMode = barcodeInstance.Code16kMode;
            bpp.BelowAlignment = barcodeInstance.CodeAlignment;
            bpp.DataMatrixEncoding = barcodeInstance.DataMatrixEncoding;
            bpp.DataMatrixFormat = barcodeInstance.DataMatrixFormat;
            bpp.DataMatrixModuleSize = barcodeInstance.DataMatrixModuleSize;
            bpp.ProcessTilde = barcodeInstance.DataMatrixProcessTilde;
            bpp.DisplayChecksum = barcodeInstance.DisplayChecksum;
            bpp.ShowChecksum = barcodeInstance.DisplayCode;
            bpp.ShowLightMargin = barcodeInstance.DisplayLightMarginIndicator;
            bpp.DisplayStartStopChar = barcodeInstance.DisplayStartStopChar;
            bpp.Supplement = barcodeInstance.EanUpcSupplement;
            bpp.SupplementCode = barcodeInstance.EanUpcSupplementCode;
            bpp.EanUpcSpacing = barcodeInstance.EanUpcSupplementSeparation;
            bpp.SupplementSeparation = barcodeInstance.EanUpcSupplementTopMargin;
            bpp.ExtendedEncoding = barcodeInstance.Extended;
            bpp.FontName = barcodeInstance.Font.Name;
            // Only the number of the font size is kept, because Unit.Value drops the UnitType. A
            // 10pt font and a 10px font both give 10.
            bpp.ModuleWidth = barcodeInstance.Font.Size.Unit.Value;
            bpp.ForeColor = barcodeInstance.ForeColor;
            bpp.ShowText2 = barcodeInstance.GuardBar;
            bpp.BarcodeHeight = barcodeInstance.GuardBarHeight;
            // The control's Height goes through the same ConvertWebUnit step as BorderWidth, so
            // both are converted against the same BarcodeUnit.
            bpp.Height = BarcodeHelpers.ConvertWebUnit(barcodeInstance.Height, barcodeInstance.BarcodeUnit);
            // Only the Planet and Postnet symbologies assign the short and tall bar heights, each
            // from its own pair of properties. For example, with Symbology set to Postnet, the two
            // Planet height properties are not read even if they were set. For any other symbology
            // both heights keep their constructor values.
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
            bpp.HibcAddCheckChar = barcodeInstance.HibcFormatHumanReadableText;
            bpp.NoticeText = barcodeInstance.HumanReadableText;
            bpp.Isbt128DataStructure = barcodeInstance.Isbt128DataStructure;
            bpp.FontItalic = barcodeInstance.Font.Italic;
            bpp.MaxiCodeMode = barcodeInstance.MaxiCodeMode;
            bpp.MaxiCodeProcessTilde = barcodeInstance.MaxiCodeProcessTilde;
            bpp.MaxiCodeRows = barcodeInstance.MaxiCodeSymbolCount;
            bpp.MaxiCodeColumns = barcodeInstance.MaxiCodeSymbolIndex;
            bpp.MicroPdf417Version = barcodeInstance.MicroPdf417Version;
            bpp.MicroQRCodeVersion = barcodeInstance.MicroQRCodeVersion;
            bpp.MsiChecksum = barcodeInstance.MsiChecksum;
            bpp.AspectRatio = barcodeInstance.Pdf417AspectRatio;
            bpp.Pdf417Columns = barcodeInstance.Pdf417Columns;
            bpp.Pdf417CompactionType = barcodeInstance.Pdf417CompactionType;
            bpp.Pdf417ErrorCorrection = barcodeInstance.Pdf417ErrorCorrectionLevel;
            bpp.FileId = barcodeInstance.Pdf417FileId;
            bpp.Pdf417Rows = barcodeInstance.Pdf417Rows;
            bpp.SegmentCount = barcodeInstance.Pdf417SegmentCount;
            bpp.SegmentIndex = barcodeInstance.Pdf417SegmentIndex;
            bpp.Pdf417Truncated = barcodeInstance.Pdf417Truncated;
            bpp.Pdf417EncodingName = barcodeInstance.Pdf417ByteEncodingName;
            bpp.PharmacodeBarSpacing = barcodeInstance.PharmacodeBarsSpacing;
            bpp.PharmacodeThickBarWidth = barcodeInstance.PharmacodeThickBarWidth;
            bpp.PharmacodeThinBarWidth = barcodeInstance.PharmacodeThinBarWidth;
            bpp.PostalChecksum = barcodeInstance.Postal4StateAddStartStopChar;
            bpp.PostalBarWidth = barcodeInstance.Postal4StateBarsSpacing;
            bpp.PostalAscenderHeight = barcodeInstance.Postal4StateTrackerBarHeight;
            bpp.PostalTrackerHeight = barcodeInstance.Postal4StateTrackerBarWidth;
            bpp.QRCodeEncodingName = barcodeInstance.QRCodeByteEncodingName;
            bpp.QRCodeEncoding = barcodeInstance.QRCodeEncoding;
            bpp.QRCodeErrorCorrection = barcodeInstance.QRCodeErrorCorrectionLevel;
            bpp.QRCodeModuleSize = barcodeInstance.QRCodeModuleSize;
            bpp.QRCodeVersion = barcodeInstance.QRCodeVersion;
            bpp.Margin = barcodeInstance.QuietZoneWidth;
            bpp.Rotation = barcodeInstance.Rotate;
            bpp.SegmentsPerRow = barcodeInstance.SegmentsPerRow;
            bpp.FontStrikeout = barcodeInstance.Font.Strikeout;
            bpp.Symbology = barcodeInstance.Symbology;
            bpp.TelepenEncoding = barcodeInstance.TelepenEncoding;
            // Text is copied unchanged. TextFormatPattern, copied near the end into
            // DataTextFormat, is kept as a separate setting and is not applied to this string
            // here.
            bpp.DataText = barcodeInstance.Text;
            bpp.AboveAlignment = barcodeInstance.TextAlignment;
            // The second font, TextFont, feeds the Notice settings the same way Font feeds the
            // Font settings. Its size again keeps only the numeric value.
            bpp.NoticeBold = barcodeInstance.TextFont.Bold;
            bpp.NoticeItalic = barcodeInstance.TextFont.Italic;
            bpp.NoticeFontName = barcodeInstance.TextFont.Name;
            bpp.NoticeFontSize = barcodeInstance.TextFont.Size.Unit.Value;
            bpp.NoticeStrikeout = barcodeInstance.TextFont.Strikeout;
            bpp.NoticeUnderline = barcodeInstance.TextFont.Underline;
            bpp.NoticeColor = barcodeInstance.TextForeColor;
            bpp.TopMargin = barcodeInstance.TopMargin;
            bpp.FontUnderline = barcodeInstance.Font.Underline;
            bpp.UpcESystem = barcodeInstance.UpcESystem;
            bpp.UseQuietZoneForText = barcodeInstance.UseQuietZoneForText;
            bpp.Fim = barcodeInstance.UspsFimPattern;
            bpp.HorizontalBarsCount = barcodeInstance.UspsHorizontalBarsCount;
            // Width is converted the same way as Height and BorderWidth, so all three web Unit
            // properties end up in terms of the same BarcodeUnit.
            bpp.Width = BarcodeHelpers.ConvertWebUnit(barcodeInstance.Width, barcodeInstance.BarcodeUnit);
            // IsBarcodeRenderable is evaluated once, when the options are created. The stored
            // value reflects the control's state at this call and is not refreshed later.
            bpp.LayoutPending = barcodeInstance.IsBarcodeRenderable();
            bpp.QRCodeProcessTilde = barcodeInstance.QRCodeProcessTilde;
            bpp.StructuredAppendFileId = barcodeInstance.DataMatrixFileId;
            bpp.StructuredAppendCount = barcodeInstance.DataMatrixSymbolCount;
            bpp.StructuredAppendIndex = barcodeInstance.DataMatrixSymbolIndex;
            bpp.MicrQuietZone = barcodeInstance.MICRCharHeight;
            bpp.MicrBarWidths = barcodeInstance.MICRCharWidths;
            bpp.MicrSpaceWidths = barcodeInstance.MICRCharSpacing;
            bpp.AztecProcessTilde = barcodeInstance.AztecCodeProcessTilde;
            bpp.DataMatrixEncodingName = barcodeInstance.DataMatrixByteEncodingName;
            bpp.AllowCorrection = barcodeInstance.EanUpcAutoBWAfor1278DigitsEnabled;
            bpp.HibcStructured = barcodeInstance.HibcUseIsoIec15434Encoding;
            bpp.CaptionFormat = barcodeInstance.CodeFormatPattern;
            bpp.DataTextFormat = barcodeInstance.TextFormatPattern;
            bpp.SnapsToDevicePixels = barcodeInstance.SnapsToDevicePixels;
            bpp.HanXinEncodingName = barcodeInstance.HanXinCodeByteEncodingName;
            bpp.HanXinCodeEncoding = barcodeInstance.HanXinCodeEncoding;
            bpp.HanXinCodeErrorCorrectionLevel = barcodeInstance.HanXinCodeErrorCorrectionLevel;
            bpp.HanXinProcessTilde = barcodeInstance.HanXinCodeProcessTilde;
            bpp.HanXinCodeVersion = barcodeInstance.HanXinCodeVersion;
            bpp.HanXinModuleSize = barcodeInstance.HanXinCodeModuleSize;
            bpp.Itf14LeftHMark = barcodeInstance.Itf14LeftHMark;
            bpp.Itf14RightHMark = barcodeInstance.Itf14RightHMark;
            bpp.LogoAlternateText = barcodeInstance.ArtBarImagePattern;
            bpp.LogoSource = barcodeInstance.ArtLogoImage;
            bpp.LogoOpacity = barcodeInstance.ArtLogoImageOpacity;
            bpp.LogoSizePercent = barcodeInstance.ArtLogoImagePercentage;
            bpp.LogoPosition = barcodeInstance.ArtLogoImagePosition;
            bpp.MaxiCodeDrawPixelBasedSymbol = barcodeInstance.MaxiCodeDrawPixelBasedSymbol;
            bpp.Gs1Escapes = barcodeInstance.GS1DataStrictValidation;
            bpp.DotCodeColumns = barcodeInstance.DotCodeColumns;
            bpp.DotCodeModuleSize = barcodeInstance.DotCodeModuleSize;
            bpp.DotCodeMirror = barcodeInstance.DotCodeProcessTilde;
            bpp.DotCodeRows = barcodeInstance.DotCodeRows;
            bpp.DotCodeEncodingName = barcodeInstance.DotCodeAspectRatio;
            bpp.DotCodeModuleShape = barcodeInstance.DotCodeModuleShape;
            bpp.BorderRadius = barcodeInstance.BorderRadius;
            bpp.AutoSize = barcodeInstance.AutoSize;
            bpp.AutoFit = barcodeInstance.FitProportional;
            bpp.DataMatrixReverse = barcodeInstance.DataMatrixIncludeRectFormatsInAutoMode;
            bpp.Pharmacode2DColorFields = barcodeInstance.Pharmacode2DColorFields;
            bpp.Pharmacode2DTriggerMark = barcodeInstance.Pharmacode2DTriggerMark;
            // Color.ToArgb packs each of the eight Pharmacode 2D field colors into a 32-bit int
            // holding alpha, red, green and blue. The settings therefore carry plain integers
            // instead of Color values; Color.Black, for example, becomes -16777216 (0xFF000000).
            bpp.Pharmacode2DColor1 = barcodeInstance.Pharmacode2DColorField1.ToArgb();
            bpp.Pharmacode2DColor2 = barcodeInstance.Pharmacode2DColorField2.ToArgb();
            bpp.Pharmacode2DColor3 = barcodeInstance.Pharmacode2DColorField3.ToArgb();
            bpp.Pharmacode2DColor4 = barcodeInstance.Pharmacode2DColorField4.ToArgb();
            bpp.Pharmacode2DColor5 = barcodeInstance.Pharmacode2DColorField5.ToArgb();
            bpp.Pharmacode2DColor6 = barcodeInstance.Pharmacode2DColorField6.ToArgb();
            bpp.Pharmacode2DColor7 = barcodeInstance.Pharmacode2DColorField7.ToArgb();
            bpp.Pharmacode2DColor8 = barcodeInstance.Pharmacode2DColorField8.ToArgb();
            bpp.ChannelCodeChannels = barcodeInstance.ChannelCode;
            bpp.JabCodeColors = barcodeInstance.JABCodeColors;
            bpp.JabCodeModuleSize = barcodeInstance.JABCodeModuleSize;
            bpp.JabCodeSymbolCount = barcodeInstance.JABCodeSymbolCount;
            bpp.JabCodeEncodingName = barcodeInstance.JABCodeSymbolEccLevel;
            bpp.JabCodeSymbolPositions = barcodeInstance.JABCodeSymbolPosition;
            bpp.JabCodeSymbolVersions = barcodeInstance.JABCodeSymbolVersion;
            bpp.Code11TwoCheckDigits = barcodeInstance.Code11TwoDigitsChecksum;
            bpp.Tlc39NarrowBarWidth = barcodeInstance.Tlc39MicroPdf417BarWidth;
            bpp.Tlc39BarHeight = barcodeInstance.Tlc39MicroPdf417RowBarHeight;
            bpp.RectMicroQRCodeVersion = barcodeInstance.RectMicroQRCodeVersion;
            bpp.UltracodeErrorCorrection = barcodeInstance.UltracodeErrorCorrection;
            bpp.UltracodeModuleSize = barcodeInstance.UltracodeModuleSize;
            bpp.QRCodeMask = barcodeInstance.QRCodeMask;
            bpp.ArtModuleShape = barcodeInstance.ArtModuleShape;
            bpp.ArtFinderShape = barcodeInstance.ArtFinderShape;
            // The caller receives a fully populated settings object. Converted lengths are in the
            // control's BarcodeUnit and have not been scaled; scaling is done separately by
            // ScaleDimensions.
            return bpp;
        }

        /// <summary>
        /// Rescales the length-type fields of the given settings: each field is passed with the
        /// settings' Unit and the scale factor to BarcodeHelpers.RoundToIncrement, and the result
        /// replaces the field. Font sizes (ModuleWidth, NoticeFontSize), MicrBarWidths,
        /// MicrSpaceWidths, counts, colors, text and flags are not in this list and stay as they
        /// are. Because settings is passed by ref, the assignments reach the caller's variable
        /// whether BarcodeSettings is a class or a struct.
        /// </summary>
        private static void ScaleDimensions(ref BarcodeSettings settings, double scale)
        {
            // Unit itself is never rescaled, so reading it once up front gives every field below
            // the same unit.
            BarcodeUnit unit = settings.Unit;
            Margin quietZone = settings.QuietZone;

            // Module sizes for the 2D symbologies are scaled like any other length. Aztec comes
            // first here; DataMatrix, QR Code, Han Xin, DotCode, JAB Code and Ultracode follow
            // below.
            settings.AztecModuleSize = BarcodeHelpers.RoundToIncrement(settings.AztecModuleSize, unit, scale);
            quietZone.Bottom = BarcodeHelpers.RoundToIncrement(quietZone.Bottom, unit, scale);
            quietZone.Left = BarcodeHelpers.RoundToIncrement(quietZone.Left, unit, scale);
            quietZone.Right = BarcodeHelpers.RoundToIncrement(quietZone.Right, unit, scale);
            quietZone.Top = BarcodeHelpers.RoundToIncrement(quietZone.Top, unit, scale);
            // Bar height and narrow bar width are handled separately, so scaling changes both the
            // height and the width of linear bars. The bearer bar and border widths follow with
            // the same unit and scale.
            settings.BarHeight = BarcodeHelpers.RoundToIncrement(settings.BarHeight, unit, scale);
            settings.NarrowBarWidth = BarcodeHelpers.RoundToIncrement(settings.NarrowBarWidth, unit, scale);
            settings.BearerBarWidth = BarcodeHelpers.RoundToIncrement(settings.BearerBarWidth, unit, scale);
            settings.BorderWidth = BarcodeHelpers.RoundToIncrement(settings.BorderWidth, unit, scale);
            settings.BottomMargin = BarcodeHelpers.RoundToIncrement(settings.BottomMargin, unit, scale);
            settings.DataMatrixModuleSize = BarcodeHelpers.RoundToIncrement(settings.DataMatrixModuleSize, unit, scale);
            // Both EAN/UPC supplement distances are rescaled: EanUpcSpacing and
            // SupplementSeparation. As assigned in CreateOptions, they hold
            // EanUpcSupplementSeparation and EanUpcSupplementTopMargin.
            settings.EanUpcSpacing = BarcodeHelpers.RoundToIncrement(settings.EanUpcSpacing, unit, scale);
            settings.SupplementSeparation = BarcodeHelpers.RoundToIncrement(settings.SupplementSeparation, unit, scale);
            settings.BarcodeHeight = BarcodeHelpers.RoundToIncrement(settings.BarcodeHeight, unit, scale);
            // Height and Width here are the values CreateOptions converted from the control's web
            // Unit properties, so they are rescaled in the settings' unit as well.
            settings.Height = BarcodeHelpers.RoundToIncrement(settings.Height, unit, scale);
            settings.PharmacodeBarSpacing = BarcodeHelpers.RoundToIncrement(settings.PharmacodeBarSpacing, unit, scale);
            settings.PharmacodeThickBarWidth = BarcodeHelpers.RoundToIncrement(settings.PharmacodeThickBarWidth, unit, scale);
            settings.PharmacodeThinBarWidth = BarcodeHelpers.RoundToIncrement(settings.PharmacodeThinBarWidth, unit, scale);
            // The Postnet heights are rescaled whether they were filled from the Planet or the
            // Postnet properties in CreateOptions, or left at their constructor values for other
            // symbologies.
            settings.PostnetShortBarHeight = BarcodeHelpers.RoundToIncrement(settings.PostnetShortBarHeight, unit, scale);
            settings.PostnetTallBarHeight = BarcodeHelpers.RoundToIncrement(settings.PostnetTallBarHeight, unit, scale);
            settings.PostalBarWidth = BarcodeHelpers.RoundToIncrement(settings.PostalBarWidth, unit, scale);
            settings.PostalAscenderHeight = BarcodeHelpers.RoundToIncrement(settings.PostalAscenderHeight, unit, scale);
            settings.PostalTrackerHeight = BarcodeHelpers.RoundToIncrement(settings.PostalTrackerHeight, unit, scale);
            settings.QRCodeModuleSize = BarcodeHelpers.RoundToIncrement(settings.QRCodeModuleSize, unit, scale);
            // Margin holds QuietZoneWidth, which is separate from the QuietZone padding values
            // handled above.
            settings.Margin = BarcodeHelpers.RoundToIncrement(settings.Margin, unit, scale);
            // TopMargin and BottomMargin are rescaled on their own, apart from both the QuietZone
            // sides and Margin, matching how CreateOptions assigns them separately.
            settings.TopMargin = BarcodeHelpers.RoundToIncrement(settings.TopMargin, unit, scale);
            settings.Width = BarcodeHelpers.RoundToIncrement(settings.Width, unit, scale);
            // MicrQuietZone holds the value CreateOptions took from MICRCharHeight. It is the only
            // MICR setting rescaled here.
            settings.MicrQuietZone = BarcodeHelpers.RoundToIncrement(settings.MicrQuietZone, unit, scale);
            settings.HanXinModuleSize = BarcodeHelpers.RoundToIncrement(settings.HanXinModuleSize, unit, scale);
            settings.DotCodeModuleSize = BarcodeHelpers.RoundToIncrement(settings.DotCodeModuleSize, unit, scale);
            // BorderRadius is rescaled along with BorderWidth above, so both border lengths use
            // the same scale and unit.
            settings.BorderRadius = BarcodeHelpers.RoundToIncrement(settings.BorderRadius, unit, scale);
            settings.JabCodeModuleSize = BarcodeHelpers.RoundToIncrement(settings.JabCodeModuleSize, unit, scale);
            settings.UltracodeModuleSize = BarcodeHelpers.RoundToIncrement(settings.UltracodeModuleSize, unit, scale);
            // The TLC39 narrow bar width and row bar height are the last lengths rescaled. Any new
            // length setting added to BarcodeSettings must also be added to this list, or it keeps
            // its unscaled value.
            settings.Tlc39NarrowBarWidth = BarcodeHelpers.RoundToIncrement(settings.Tlc39NarrowBarWidth, unit, scale);
            settings.Tlc39BarHeight = BarcodeHelpers.RoundToIncrement(settings.Tlc39BarHeight, unit, scale);
        }
    }
}
