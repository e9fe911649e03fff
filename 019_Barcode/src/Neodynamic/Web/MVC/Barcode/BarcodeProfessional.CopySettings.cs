/*
 * Builds a new BarcodeProfessional that carries this instance's settings. It constructs one with
 * the parameterless constructor, then assigns it, one member at a time, the value each setting
 * holds on this instance, and returns it. The source is only read and is never changed. The
 * assignments run in one fixed order.
 */
using System;
using System.Drawing;
using System.Drawing.Text;


namespace Neodynamic.Web.MVC.Barcode
{
    /// <summary>
    /// Helps you get one-dimensional and two-dimensional barcodes on your Web applications (MVC) data as quickly 
    /// and easily as possible, in virtually any bar code symbology. It also provides you with the flexibility 
    /// to customize the look of the bar code.
    /// 
    /// It supports most barcode symbologies, such as Code 39, Code 128, EAN 128, EAN 13, Extended 39, Interleaved 2 5, 
    /// MSI, PostNet, UPC-A , Code 2 of 7, EAN 8, Extended Code 3 of 9, PDF417, UPC-E, Code 2 of 7 Strict, EAN UCC- 128, 
    /// Intelligent Mail (USPS OneCode), QRCode (Quick Response), DataMatrix, Aztec Code, Maxicode, Code16K, Codabar, 
    /// ITF-14, MicroPDF17 and GS1-128.
    /// It also supports Intelligent Mail (USPS OneCode), Postal 4 State and MICR barcodes.
    /// </summary>
    public partial class BarcodeProfessional : IDisposable, ICloneable
    {

        /// <summary>
        /// A setting reaches the copy only if it is named below. Any member left out keeps whatever
        /// the parameterless constructor gives it, so a new setting needs its own line here. The
        /// assignments run top to bottom, so a setter that reads another member sees only the
        /// members assigned above it.
        /// </summary>
        private BarcodeProfessional CopySettings()
        {
            // The constructor supplies the starting state, and each assignment below overwrites
            // one member of it.
            BarcodeProfessional _bcdObj = new BarcodeProfessional();
            // BarcodeUnit is assigned first, so every size, margin and width value below is set on
            // a copy whose unit already matches the source.
            _bcdObj.BarcodeUnit = this.BarcodeUnit;
            _bcdObj.AddChecksum = this.AddChecksum;
            _bcdObj.AntiAlias = this.AntiAlias;
            _bcdObj.AutoSize = this.AutoSize;
            // Only five Aztec Code options are copied here; AztecCodeProcessTilde is assigned much
            // further down.
            _bcdObj.AztecCodeErrorCorrection = this.AztecCodeErrorCorrection;
            _bcdObj.AztecCodeFormat = this.AztecCodeFormat;
            _bcdObj.AztecCodeModuleSize = this.AztecCodeModuleSize;
            _bcdObj.AztecCodeRune = this.AztecCodeRune;
            _bcdObj.AztecCodeByteEncodingName = this.AztecCodeByteEncodingName;
            _bcdObj.BackColor = this.BackColor;
            _bcdObj.BarcodePadding = this.BarcodePadding;
            _bcdObj.BarColor = this.BarColor;
            _bcdObj.BarHeight = this.BarHeight;
            _bcdObj.BarRatio = this.BarRatio;
            _bcdObj.BarWidth = this.BarWidth;
            _bcdObj.BarWidthAdjustment = this.BarWidthAdjustment;
            _bcdObj.BearerBarStyle = this.BearerBarStyle;
            _bcdObj.BearerBarWidth = this.BearerBarWidth;
            _bcdObj.BorderColor = this.BorderColor;
            _bcdObj.BorderWidth = this.BorderWidth;
            _bcdObj.BottomMargin = this.BottomMargin;
            _bcdObj.CodabarStartChar = this.CodabarStartChar;
            _bcdObj.CodabarStopChar = this.CodabarStopChar;
            // Code is copied here, well before Symbology, which is assigned further down next to
            // Text.
            _bcdObj.Code = this.Code;
            _bcdObj.Code128CharSet = this.Code128CharSet;
            _bcdObj.Code16kMode = this.Code16kMode;
            _bcdObj.CodeAlignment = this.CodeAlignment;
            // Data Matrix options are split: four are copied here, while file id, symbol count,
            // symbol index, byte encoding name and the rectangular-format flag come further down.
            _bcdObj.DataMatrixEncoding = this.DataMatrixEncoding;
            _bcdObj.DataMatrixFormat = this.DataMatrixFormat;
            _bcdObj.DataMatrixModuleSize = this.DataMatrixModuleSize;
            _bcdObj.DataMatrixProcessTilde = this.DataMatrixProcessTilde;
            _bcdObj.DisplayChecksum = this.DisplayChecksum;
            _bcdObj.DisplayCode = this.DisplayCode;
            _bcdObj.DisplayStartStopChar = this.DisplayStartStopChar;
            _bcdObj.DisplayLightMarginIndicator = this.DisplayLightMarginIndicator;
            // EAN/UPC supplement settings are copied as a group of four;
            // EanUpcAutoBWAfor1278DigitsEnabled and EanUpcMagnificationFactor follow much later.
            _bcdObj.EanUpcSupplement = this.EanUpcSupplement;
            _bcdObj.EanUpcSupplementCode = this.EanUpcSupplementCode;
            _bcdObj.EanUpcSupplementSeparation = this.EanUpcSupplementSeparation;
            _bcdObj.EanUpcSupplementTopMargin = this.EanUpcSupplementTopMargin;
            _bcdObj.Extended = this.Extended;
            _bcdObj.Font = this.Font;
            _bcdObj.ForeColor = this.ForeColor;
            _bcdObj.GuardBar = this.GuardBar;
            _bcdObj.GuardBarHeight = this.GuardBarHeight;
            _bcdObj.Height = this.Height;
            _bcdObj.HibcFormatHumanReadableText = this.HibcFormatHumanReadableText;
            _bcdObj.HumanReadableText = this.HumanReadableText;
            _bcdObj.Isbt128DataStructure = this.Isbt128DataStructure;
            // The MaxiCode group here leaves out MaxiCodeDrawPixelBasedSymbol, which is assigned
            // further down.
            _bcdObj.MaxiCodeMode = this.MaxiCodeMode;
            _bcdObj.MaxiCodeProcessTilde = this.MaxiCodeProcessTilde; 
            _bcdObj.MaxiCodeSymbolCount = this.MaxiCodeSymbolCount;
            _bcdObj.MaxiCodeSymbolIndex = this.MaxiCodeSymbolIndex;
            // MicroPdf417Version and MicroQRCodeVersion sit apart from their PDF417 and QR Code
            // groups, and RectMicroQRCodeVersion is copied near the end.
            _bcdObj.MicroPdf417Version = this.MicroPdf417Version;
            _bcdObj.MicroQRCodeVersion = this.MicroQRCodeVersion;
            _bcdObj.Monochrome = this.Monochrome;
            _bcdObj.MsiChecksum = this.MsiChecksum;
            // The PDF417 group covers aspect ratio, file id, segments, columns, rows, compaction,
            // error correction, truncation and byte encoding; the TLC39 MicroPDF417 sizes come
            // later.
            _bcdObj.Pdf417AspectRatio = this.Pdf417AspectRatio;
            _bcdObj.Pdf417FileId = this.Pdf417FileId;
            _bcdObj.Pdf417SegmentCount = this.Pdf417SegmentCount;
            _bcdObj.Pdf417SegmentIndex = this.Pdf417SegmentIndex;
            _bcdObj.Pdf417Columns = this.Pdf417Columns;
            _bcdObj.Pdf417CompactionType = this.Pdf417CompactionType;
            _bcdObj.Pdf417ErrorCorrectionLevel = this.Pdf417ErrorCorrectionLevel;
            _bcdObj.Pdf417Rows = this.Pdf417Rows;
            _bcdObj.Pdf417Truncated = this.Pdf417Truncated;
            _bcdObj.Pdf417ByteEncodingName = this.Pdf417ByteEncodingName;
            _bcdObj.PharmacodeBarsSpacing = this.PharmacodeBarsSpacing;
            _bcdObj.PharmacodeThickBarWidth = this.PharmacodeThickBarWidth;
            _bcdObj.PharmacodeThinBarWidth = this.PharmacodeThinBarWidth;
            // Postal bar heights for Planet and Postnet are copied as short and tall pairs, and
            // the four Postal 4-State settings sit between them.
            _bcdObj.PlanetHeightShortBar = this.PlanetHeightShortBar;
            _bcdObj.PlanetHeightTallBar = this.PlanetHeightTallBar;
            _bcdObj.Postal4StateAddStartStopChar = this.Postal4StateAddStartStopChar;
            _bcdObj.Postal4StateBarsSpacing = this.Postal4StateBarsSpacing;
            _bcdObj.Postal4StateTrackerBarHeight = this.Postal4StateTrackerBarHeight;
            _bcdObj.Postal4StateTrackerBarWidth = this.Postal4StateTrackerBarWidth;
            _bcdObj.PostnetHeightShortBar = this.PostnetHeightShortBar;
            _bcdObj.PostnetHeightTallBar = this.PostnetHeightTallBar;
            // Six QR Code settings are copied here; QRCodeMask is assigned near the end.
            _bcdObj.QRCodeByteEncodingName = this.QRCodeByteEncodingName;
            _bcdObj.QRCodeEncoding = this.QRCodeEncoding;
            _bcdObj.QRCodeErrorCorrectionLevel = this.QRCodeErrorCorrectionLevel;
            _bcdObj.QRCodeModuleSize = this.QRCodeModuleSize;
            _bcdObj.QRCodeVersion = this.QRCodeVersion;
            _bcdObj.QRCodeProcessTilde = this.QRCodeProcessTilde;
          
            // QuietZoneWidth and UseQuietZoneForText are separate members, and both are carried
            // over.
            _bcdObj.QuietZoneWidth = this.QuietZoneWidth;
            _bcdObj.Rotate = this.Rotate;
            // Symbology is assigned after every symbology-specific option above, so those values
            // are already on the copy when it changes.
            _bcdObj.Symbology = this.Symbology;
            _bcdObj.TelepenEncoding = this.TelepenEncoding;
            _bcdObj.Text = this.Text;
            _bcdObj.TextAlignment = this.TextAlignment;
            _bcdObj.TextFont = this.TextFont;
            _bcdObj.TextForeColor = this.TextForeColor;
            _bcdObj.TopMargin = this.TopMargin;
            _bcdObj.UpcESystem = this.UpcESystem;
            _bcdObj.UseQuietZoneForText = this.UseQuietZoneForText;
            _bcdObj.UspsFimPattern = this.UspsFimPattern;
            _bcdObj.UspsHorizontalBarsCount = this.UspsHorizontalBarsCount;
            // Width ends the roughly alphabetical run that starts at AddChecksum; Height and
            // AutoSize were both assigned earlier.
            _bcdObj.Width = this.Width;
            // The members from here on are not in alphabetical order, so search the whole method
            // before concluding that a setting is not copied.
            _bcdObj.DataMatrixFileId = this.DataMatrixFileId;
            _bcdObj.DataMatrixSymbolCount = this.DataMatrixSymbolCount;
            _bcdObj.DataMatrixSymbolIndex = this.DataMatrixSymbolIndex;
            // The three MICR character settings travel together.
            _bcdObj.MICRCharHeight = this.MICRCharHeight;
            _bcdObj.MICRCharWidths = this.MICRCharWidths;
            _bcdObj.MICRCharSpacing = this.MICRCharSpacing;
            _bcdObj.AztecCodeProcessTilde = this.AztecCodeProcessTilde;
            _bcdObj.DataMatrixByteEncodingName = this.DataMatrixByteEncodingName;
            _bcdObj.TextRenderingHint = this.TextRenderingHint;
            _bcdObj.EanUpcAutoBWAfor1278DigitsEnabled = this.EanUpcAutoBWAfor1278DigitsEnabled;
            _bcdObj.EanUpcMagnificationFactor = this.EanUpcMagnificationFactor;
            // HIBC has two members: HibcFormatHumanReadableText, copied above, and the ISO/IEC
            // 15434 flag here.
            _bcdObj.HibcUseIsoIec15434Encoding = this.HibcUseIsoIec15434Encoding;
            _bcdObj.SnapsToDevicePixels = this.SnapsToDevicePixels;
            // The Han Xin group mirrors the QR Code group member for member: byte encoding name,
            // encoding, error correction level, module size, version and tilde processing.
            _bcdObj.HanXinCodeByteEncodingName = this.HanXinCodeByteEncodingName;
            _bcdObj.HanXinCodeEncoding = this.HanXinCodeEncoding;
            _bcdObj.HanXinCodeErrorCorrectionLevel = this.HanXinCodeErrorCorrectionLevel;
            _bcdObj.HanXinCodeModuleSize = this.HanXinCodeModuleSize;
            _bcdObj.HanXinCodeVersion = this.HanXinCodeVersion;
            _bcdObj.HanXinCodeProcessTilde = this.HanXinCodeProcessTilde;
            _bcdObj.Itf14LeftHMark = this.Itf14LeftHMark;
            _bcdObj.Itf14RightHMark = this.Itf14RightHMark;
            // Five art image settings are copied here; ArtModuleShape and ArtFinderShape are the
            // last two assignments.
            _bcdObj.ArtBarImagePattern = this.ArtBarImagePattern;
            _bcdObj.ArtLogoImage = this.ArtLogoImage;
            _bcdObj.ArtLogoImageOpacity = this.ArtLogoImageOpacity;
            _bcdObj.ArtLogoImagePercentage = this.ArtLogoImagePercentage;
            _bcdObj.ArtLogoImagePosition = this.ArtLogoImagePosition;
            _bcdObj.MaxiCodeDrawPixelBasedSymbol = this.MaxiCodeDrawPixelBasedSymbol;
            _bcdObj.GS1DataStrictValidation = this.GS1DataStrictValidation;
            // The DotCode settings copy both the column and row counts and the aspect ratio, all
            // three alongside module size, shape and tilde processing.
            _bcdObj.DotCodeColumns = this.DotCodeColumns;
            _bcdObj.DotCodeModuleSize = this.DotCodeModuleSize;
            _bcdObj.DotCodeProcessTilde = this.DotCodeProcessTilde;
            _bcdObj.DotCodeRows = this.DotCodeRows;
            _bcdObj.DotCodeAspectRatio = this.DotCodeAspectRatio;
            _bcdObj.DotCodeModuleShape = this.DotCodeModuleShape;
            _bcdObj.FitProportional = this.FitProportional;
            // BorderRadius joins BorderColor and BorderWidth, which were copied in the
            // alphabetical run above.
            _bcdObj.BorderRadius = this.BorderRadius;
            _bcdObj.DataMatrixIncludeRectFormatsInAutoMode = this.DataMatrixIncludeRectFormatsInAutoMode;
            // Pharmacode 2D copies the field count, the trigger mark and eight numbered colour
            // fields, 1 to 8, one line each.
            _bcdObj.Pharmacode2DColorFields = this.Pharmacode2DColorFields;
            _bcdObj.Pharmacode2DTriggerMark = this.Pharmacode2DTriggerMark;
            _bcdObj.Pharmacode2DColorField1 = this.Pharmacode2DColorField1;
            _bcdObj.Pharmacode2DColorField2 = this.Pharmacode2DColorField2;
            _bcdObj.Pharmacode2DColorField3 = this.Pharmacode2DColorField3;
            _bcdObj.Pharmacode2DColorField4 = this.Pharmacode2DColorField4;
            _bcdObj.Pharmacode2DColorField5 = this.Pharmacode2DColorField5;
            _bcdObj.Pharmacode2DColorField6 = this.Pharmacode2DColorField6;
            _bcdObj.Pharmacode2DColorField7 = this.Pharmacode2DColorField7;
            _bcdObj.Pharmacode2DColorField8 = this.Pharmacode2DColorField8;
            _bcdObj.ChannelCode = this.ChannelCode;
            // All six JABCode settings are copied in one block.
            _bcdObj.JABCodeColors = this.JABCodeColors;
            _bcdObj.JABCodeModuleSize = this.JABCodeModuleSize;
            _bcdObj.JABCodeSymbolCount = this.JABCodeSymbolCount;
            _bcdObj.JABCodeSymbolEccLevel = this.JABCodeSymbolEccLevel;
            _bcdObj.JABCodeSymbolPosition = this.JABCodeSymbolPosition;
            _bcdObj.JABCodeSymbolVersion = this.JABCodeSymbolVersion;
            _bcdObj.Code11TwoDigitsChecksum = this.Code11TwoDigitsChecksum;
            // These TLC39 MicroPDF417 sizes are separate from the PDF417 group above.
            _bcdObj.Tlc39MicroPdf417BarWidth = this.Tlc39MicroPdf417BarWidth;
            _bcdObj.Tlc39MicroPdf417RowBarHeight = this.Tlc39MicroPdf417RowBarHeight;
            _bcdObj.RectMicroQRCodeVersion = this.RectMicroQRCodeVersion;
            // Ultracode has two settings: error correction and module size.
            _bcdObj.UltracodeErrorCorrection = this.UltracodeErrorCorrection;
            _bcdObj.UltracodeModuleSize = this.UltracodeModuleSize;
            _bcdObj.QRCodeMask = this.QRCodeMask;
            _bcdObj.ArtModuleShape = this.ArtModuleShape;
            _bcdObj.ArtFinderShape = this.ArtFinderShape;

            // The copy is held only by this local variable, so once it is returned this instance
            // keeps no reference to it, and the caller owns it.
            return _bcdObj;
        }
    }

}
