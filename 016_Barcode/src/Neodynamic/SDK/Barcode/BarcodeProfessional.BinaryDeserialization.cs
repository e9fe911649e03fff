/*
 * Restores a BarcodeProfessional's settings from a SerializationInfo bag, the per-instance store
 * used by .NET's ISerializable runtime serialization. One private method reads one value per
 * property and assigns it through the public property setters in a fixed order. Each value is read
 * under a key returned by LocalizedText.GetString for an integer argument. Enums are fetched with
 * GetValue and cast, colors arrive as ARGB integers, fonts as separate family, size and style
 * entries, and padding as a string. No value is read conditionally, so every key the method asks
 * for must be present in the supplied info.
 */
using System;
using SD = System.Drawing;
using Neodynamic.SDK.Barcode;
using System.Runtime.Serialization;
using System.Xml.Serialization;


namespace Neodynamic.SDK.Barcode
{
    public partial class BarcodeProfessional: ISerializable, IXmlSerializable, IDisposable, ICloneable
    {
        #region Serialization support methods

        /// <summary>
        /// Copies each stored value into the instance through property setters rather than backing
        /// fields, so any logic in a setter runs for every value. A setter that looks at other
        /// properties sees only those assigned earlier in this list. The StreamingContext parameter
        /// is not used. If a key is absent, SerializationInfo throws SerializationException and the
        /// method stops partway through, leaving the properties assigned before that point already
        /// changed.
        /// </summary>
        private void ReadSerializedFields(SerializationInfo info, StreamingContext context)
        {
            // BarcodeUnit is the first property restored, so every dimension setter that follows
            // already sees the stored unit rather than the instance's previous one.
            this.BarcodeUnit = (BarcodeUnit)info.GetValue(LocalizedText.GetString(-1709352479), typeof(BarcodeUnit));
            // GetBoolean, GetInt32, GetDouble and GetSingle convert through the formatter
            // converter when the stored value has another primitive type. For example, an entry
            // saved as an int can still be read by GetDouble as a double.
            this.AddChecksum = info.GetBoolean(LocalizedText.GetString(-1709349182));
            this.AntiAlias = info.GetBoolean(LocalizedText.GetString(-1709349196));
            this.AutoSize = info.GetBoolean(LocalizedText.GetString(-1709349212));
            // The error correction value is taken as a plain int and handed to the setter
            // unchanged, so any range rule is left to that setter.
            this.AztecCodeErrorCorrection = info.GetInt32(LocalizedText.GetString(-1709349229));
            // Enum entries are read with GetValue plus the target type, which returns an object
            // that is then cast. A stored value that cannot be converted to the requested type
            // raises an exception at this point.
            this.AztecCodeFormat = (AztecCodeFormat)info.GetValue(LocalizedText.GetString(-1709359791), typeof(AztecCodeFormat));
            this.AztecCodeModuleSize = info.GetDouble(LocalizedText.GetString(-1709352590));
            this.AztecCodeRune = info.GetInt32(LocalizedText.GetString(-1709352596));
            // The encoding name arrives as a plain string. GetString returns null if null was
            // stored, and this line passes it to the setter without a check.
            this.AztecCodeByteEncodingName = info.GetString(LocalizedText.GetString(-1709352640));
            this.AztecCodeProcessTilde = info.GetBoolean(LocalizedText.GetString(-1709352672));
            // Colors are stored as one 32-bit ARGB int and rebuilt with Color.FromArgb, which
            // takes alpha from the top byte; for example, -16777216 (0xFF000000) becomes opaque
            // black. The rebuilt color is not a named color, so Color equality treats it as
            // different from Color.Black even though every channel matches.
            this.BackColor = SD.Color.FromArgb(info.GetInt32(LocalizedText.GetString(-1709352676)));
            // Padding is not replaced: the existing BarcodePadding object is updated in place by
            // parsing the stored margins string. BarcodePadding must therefore be non-null when
            // this runs, and the accepted text format is whatever ParseMargins accepts.
            this.BarcodePadding.ParseMargins(info.GetString(LocalizedText.GetString(-1709352692)));
            this.BarColor = SD.Color.FromArgb(info.GetInt32(LocalizedText.GetString(-1709352493)));
            this.BarHeight = info.GetDouble(LocalizedText.GetString(-1709352510));
            this.BarRatio = info.GetDouble(LocalizedText.GetString(-1709352526));
            this.BarWidth = info.GetDouble(LocalizedText.GetString(-1709352543));
            this.BarWidthAdjustment = info.GetDouble(LocalizedText.GetString(-1709352560));
            this.BearerBarStyle = (BearerBarStyle)info.GetValue(LocalizedText.GetString(-1709352567), typeof(BearerBarStyle));
            this.BearerBarWidth = info.GetDouble(LocalizedText.GetString(-1709352834));
            this.BorderColor = SD.Color.FromArgb(info.GetInt32(LocalizedText.GetString(-1709352877)));
            this.BorderWidth = info.GetDouble(LocalizedText.GetString(-1709352891));
            this.BottomMargin = info.GetDouble(LocalizedText.GetString(-1709352905));
            this.CodabarStartChar = (CodabarStartStopChar)info.GetValue(LocalizedText.GetString(-1709352918), typeof(CodabarStartStopChar));
            this.CodabarStopChar = (CodabarStartStopChar)info.GetValue(LocalizedText.GetString(-1709352959), typeof(CodabarStartStopChar));
            this.Code = info.GetString(LocalizedText.GetString(-1709348829));
            this.Code128CharSet = (Code128)info.GetValue(LocalizedText.GetString(-1709352713), typeof(Code128));
            this.Code16kMode = (Code16k)info.GetValue(LocalizedText.GetString(-1709352724), typeof(Code16k));
            this.CodeAlignment = (Alignment)info.GetValue(LocalizedText.GetString(-1709352738), typeof(Alignment));
            this.DataMatrixEncoding = (DataMatrixEncoding)info.GetValue(LocalizedText.GetString(-1709352782), typeof(DataMatrixEncoding));
            this.DataMatrixFormat = (DataMatrixFormat)info.GetValue(LocalizedText.GetString(-1709368932), typeof(DataMatrixFormat));
            this.DataMatrixModuleSize = info.GetDouble(LocalizedText.GetString(-1709352789));
            this.DataMatrixProcessTilde = info.GetBoolean(LocalizedText.GetString(-1709352826));
            this.DataMatrixByteEncodingName = info.GetString(LocalizedText.GetString(-1709354504));
            this.DisplayChecksum = info.GetBoolean(LocalizedText.GetString(-1709352093));
            this.DisplayCode = info.GetBoolean(LocalizedText.GetString(-1709352103));
            this.DisplayLightMarginIndicator = info.GetBoolean(LocalizedText.GetString(-1709352117));
            this.DisplayStartStopChar = info.GetBoolean(LocalizedText.GetString(-1709352147));
            this.EanUpcSupplementCode = info.GetString(LocalizedText.GetString(-1709351937)) == string.Empty ? LocalizedText.GetString(-1709364662) : info.GetString(LocalizedText.GetString(-1709351937));
            this.EanUpcSupplement = (Supplement)info.GetValue(LocalizedText.GetString(-1709352184), typeof(Supplement));
            this.EanUpcSupplementSeparation = info.GetDouble(LocalizedText.GetString(-1709351974));
            this.EanUpcSupplementTopMargin = info.GetDouble(LocalizedText.GetString(-1709352005));
            this.Extended = info.GetBoolean(LocalizedText.GetString(-1709352037));
            // Each font is stored as three entries, and the style string is parsed first with
            // Enum.Parse. Enum.Parse accepts a comma-separated flag list, so "Bold, Italic" yields
            // FontStyle.Bold | FontStyle.Italic, and a name that is not a FontStyle member throws
            // ArgumentException.
            SD.FontStyle fontStyle = (SD.FontStyle)Enum.Parse(typeof(SD.FontStyle), info.GetString(LocalizedText.GetString(-1709352342)));
            // A new Font is built from the stored family name, the float size and the parsed
            // style, then assigned. The Font constructor throws ArgumentException when the size is
            // zero or below.
            this.Font = new SD.Font(info.GetString(LocalizedText.GetString(-1709352054)), info.GetSingle(LocalizedText.GetString(-1709352326)), fontStyle);
            this.ForeColor = SD.Color.FromArgb(info.GetInt32(LocalizedText.GetString(-1709352357)));
            this.GuardBar = info.GetBoolean(LocalizedText.GetString(-1709352373));
            this.GuardBarHeight = info.GetDouble(LocalizedText.GetString(-1709352390));
            this.EanUpcSupplementCode = info.GetString(LocalizedText.GetString(-1709352271));
            this.Height = info.GetDouble(LocalizedText.GetString(-1709352401));
            this.HibcFormatHumanReadableText = info.GetBoolean(LocalizedText.GetString(-1709352420));
            this.HumanReadableText = info.GetString(LocalizedText.GetString(-1709352194));
            this.Isbt128DataStructure = (Isbt128DataStructure)info.GetValue(LocalizedText.GetString(-1709352234), typeof(Isbt128DataStructure));
            this.MaxiCodeMode = (MaxiCodeModes)info.GetValue(LocalizedText.GetString(-1709352278), typeof(MaxiCodeModes));
            this.MaxiCodeProcessTilde = info.GetBoolean(LocalizedText.GetString(-1709352291));
            // The MaxiCode symbol count and index are read as independent ints, and this method
            // checks no relation between them. The same holds for the PDF417 segment pair and the
            // DataMatrix symbol pair below.
            this.MaxiCodeSymbolCount = info.GetInt32(LocalizedText.GetString(-1709351560));
            this.MaxiCodeSymbolIndex = info.GetInt32(LocalizedText.GetString(-1709351598));
            this.MicroPdf417Version = (MicroPdf417Version)info.GetValue(LocalizedText.GetString(-1709345083), typeof(MicroPdf417Version));
            this.MicroQRCodeVersion = (MicroQRCodeVersion)info.GetValue(LocalizedText.GetString(-1709348541), typeof(MicroQRCodeVersion));
            this.Monochrome = info.GetBoolean(LocalizedText.GetString(-1709351604));
            this.MsiChecksum = (MsiChecksum)info.GetValue(LocalizedText.GetString(-1709351619), typeof(MsiChecksum));
            this.Pdf417Columns = info.GetInt32(LocalizedText.GetString(-1709359855));
            this.Pdf417CompactionType = (Pdf417CompactionType)info.GetValue(LocalizedText.GetString(-1709351468), typeof(Pdf417CompactionType));
            this.Pdf417ErrorCorrectionLevel = (Pdf417ErrorCorrection)info.GetValue(LocalizedText.GetString(-1709351473), typeof(Pdf417ErrorCorrection));
            this.Pdf417Rows = info.GetInt32(LocalizedText.GetString(-1709359867));
            this.Pdf417Truncated = info.GetBoolean(LocalizedText.GetString(-1709351536));
            this.Pdf417FileId = info.GetString(LocalizedText.GetString(-1709351633));
            this.Pdf417SegmentCount = info.GetInt32(LocalizedText.GetString(-1709351678));
            this.Pdf417SegmentIndex = info.GetInt32(LocalizedText.GetString(-1709351429));
            // The PDF417 aspect ratio is a double, unlike DotCodeAspectRatio further down, which
            // is stored and read as a string.
            this.Pdf417AspectRatio = info.GetDouble(LocalizedText.GetString(-1709347582));
            this.Pdf417ByteEncodingName = info.GetString(LocalizedText.GetString(-1709351546));
            this.PharmacodeBarsSpacing = info.GetDouble(LocalizedText.GetString(-1709351837));
            this.PharmacodeThickBarWidth = info.GetDouble(LocalizedText.GetString(-1709351841));
            this.PharmacodeThinBarWidth = info.GetDouble(LocalizedText.GetString(-1709351875));
            this.PlanetHeightShortBar = info.GetDouble(LocalizedText.GetString(-1709351910));
            this.PlanetHeightTallBar = info.GetDouble(LocalizedText.GetString(-1709351691));
            this.PostnetHeightShortBar = info.GetDouble(LocalizedText.GetString(-1709351697));
            this.PostnetHeightTallBar = info.GetDouble(LocalizedText.GetString(-1709351733));
            this.Postal4StateBarsSpacing = info.GetDouble(LocalizedText.GetString(-1709351770));
            this.Postal4StateTrackerBarHeight = info.GetDouble(LocalizedText.GetString(-1709351804));
            this.Postal4StateTrackerBarWidth = info.GetDouble(LocalizedText.GetString(-1709351065));
            this.Postal4StateAddStartStopChar = info.GetBoolean(LocalizedText.GetString(-1709351095));
            this.QRCodeByteEncodingName = info.GetString(LocalizedText.GetString(-1709351124));
            this.QRCodeEncoding = (QRCodeEncoding)info.GetValue(LocalizedText.GetString(-1709351159), typeof(QRCodeEncoding));
            this.QRCodeErrorCorrectionLevel = (QRCodeErrorCorrectionLevel)info.GetValue(LocalizedText.GetString(-1709345090), typeof(QRCodeErrorCorrectionLevel));
            this.QRCodeVersion = (QRCodeVersion)info.GetValue(LocalizedText.GetString(-1709350914), typeof(QRCodeVersion));
            this.QRCodeModuleSize = info.GetDouble(LocalizedText.GetString(-1709350958));
            this.QRCodeProcessTilde = info.GetBoolean(LocalizedText.GetString(-1709350967));
            this.QuietZoneWidth = info.GetDouble(LocalizedText.GetString(-1709351006));
            this.Rotate = (Rotate)info.GetValue(LocalizedText.GetString(-1709351017), typeof(Rotate));
            this.SegmentsPerRow = info.GetInt32(LocalizedText.GetString(-1709373323));
            // Symbology is restored only after Code and most of the symbology-specific settings. A
            // setter that reacts to the current symbology therefore sees the earlier values
            // already in place, while Code's setter still ran under the instance's previous
            // symbology.
            this.Symbology = (Symbology)info.GetValue(LocalizedText.GetString(-1709351036), typeof(Symbology));
            this.TelepenEncoding = (TelepenEncoding)info.GetValue(LocalizedText.GetString(-1709351308), typeof(TelepenEncoding));
            // Text is read under its own key, separate from both Code and HumanReadableText, so
            // the three strings are restored independently.
            this.Text = info.GetString(LocalizedText.GetString(-1709348818));
            this.TextAlignment = (Alignment)info.GetValue(LocalizedText.GetString(-1709351318), typeof(Alignment));
            // The same fontStyle local is reused for the text font. It is overwritten with the
            // TextFont style entry before TextFont is built, so the two fonts' styles come from
            // separate keys.
            fontStyle = (SD.FontStyle)Enum.Parse(typeof(SD.FontStyle), info.GetString(LocalizedText.GetString(-1709351386)));
            this.TextFont = new SD.Font(info.GetString(LocalizedText.GetString(-1709351330)), info.GetSingle(LocalizedText.GetString(-1709351374)), fontStyle);
            this.TextForeColor = SD.Color.FromArgb(info.GetInt32(LocalizedText.GetString(-1709351397)));
            this.TopMargin = info.GetDouble(LocalizedText.GetString(-1709351409));
            this.UpcESystem = (UpcE)info.GetValue(LocalizedText.GetString(-1709351169), typeof(UpcE));
            this.UseQuietZoneForText = info.GetBoolean(LocalizedText.GetString(-1709351216));
            this.UspsHorizontalBarsCount = info.GetInt32(LocalizedText.GetString(-1709351233));
            this.UspsFimPattern = (FIM)info.GetValue(LocalizedText.GetString(-1709351222), typeof(FIM));
            this.Width = info.GetDouble(LocalizedText.GetString(-1709351267));
            this.DataMatrixFileId = info.GetString(LocalizedText.GetString(-1709351287));
            this.DataMatrixSymbolCount = info.GetInt32(LocalizedText.GetString(-1709354656));
            this.DataMatrixSymbolIndex = info.GetInt32(LocalizedText.GetString(-1709354660));
            this.MICRCharHeight = info.GetDouble(LocalizedText.GetString(-1709354696));
            this.MICRCharWidths = info.GetString(LocalizedText.GetString(-1709354707));
            this.MICRCharSpacing = info.GetString(LocalizedText.GetString(-1709354750));
            // TextRenderingHint is the System.Drawing.Text enum and is cast from GetValue like the
            // other enum entries.
            this.TextRenderingHint = (SD.Text.TextRenderingHint)info.GetValue(LocalizedText.GetString(-1709354535), typeof(SD.Text.TextRenderingHint));
            this.EanUpcAutoBWAfor1278DigitsEnabled = info.GetBoolean(LocalizedText.GetString(-1709354575));
            // The magnification factor is read as a float with GetSingle, while most sizes in this
            // method use GetDouble. The stored entry converts through the formatter converter
            // either way.
            this.EanUpcMagnificationFactor = info.GetSingle(LocalizedText.GetString(-1709354599));
            this.HibcUseIsoIec15434Encoding = info.GetBoolean(LocalizedText.GetString(-1709354887));
            this.SnapsToDevicePixels = info.GetBoolean(LocalizedText.GetString(-1709354918));
            this.HanXinCodeByteEncodingName = info.GetString(LocalizedText.GetString(-1709354956));
            this.HanXinCodeEncoding = (HanXinCodeEncoding)info.GetValue(LocalizedText.GetString(-1709354987), typeof(HanXinCodeEncoding));
            this.HanXinCodeErrorCorrectionLevel = (HanXinCodeErrorCorrectionLevel)info.GetValue(LocalizedText.GetString(-1709354994), typeof(HanXinCodeErrorCorrectionLevel));
            this.HanXinCodeVersion = (HanXinCodeVersion)info.GetValue(LocalizedText.GetString(-1709375393), typeof(HanXinCodeVersion));
            this.HanXinCodeModuleSize = info.GetDouble(LocalizedText.GetString(-1709354797));
            this.HanXinCodeProcessTilde = info.GetBoolean(LocalizedText.GetString(-1709354802));
            // The left and right ITF-14 H-mark settings share the ItfHmark type but are read under
            // separate keys, so each side keeps its own value.
            this.Itf14LeftHMark = (ItfHmark)info.GetValue(LocalizedText.GetString(-1709354837), typeof(ItfHmark));
            this.Itf14RightHMark = (ItfHmark)info.GetValue(LocalizedText.GetString(-1709354880), typeof(ItfHmark));
            // The bar image pattern and the logo image both arrive as strings. This method does
            // not interpret them; it hands them to the setters as they were stored.
            this.ArtBarImagePattern = info.GetString(LocalizedText.GetString(-1709354122));
            this.ArtLogoImage = info.GetString(LocalizedText.GetString(-1709354129));
            // Logo opacity and percentage are plain ints passed to the setters with no range check
            // here.
            this.ArtLogoImageOpacity = info.GetInt32(LocalizedText.GetString(-1709354174));
            this.ArtLogoImagePercentage = info.GetInt32(LocalizedText.GetString(-1709354180));
            this.ArtLogoImagePosition = (LogoPosition)info.GetValue(LocalizedText.GetString(-1709354215), typeof(LogoPosition));
            this.MaxiCodeDrawPixelBasedSymbol = info.GetBoolean(LocalizedText.GetString(-1709353996));
            this.GS1DataStrictValidation = info.GetBoolean(LocalizedText.GetString(-1709353855));
            this.DotCodeModuleSize = info.GetDouble(LocalizedText.GetString(-1709354025));
            this.DotCodeProcessTilde = info.GetBoolean(LocalizedText.GetString(-1709354033));
            this.DotCodeColumns = info.GetInt32(LocalizedText.GetString(-1709368703));
            this.DotCodeRows = info.GetInt32(LocalizedText.GetString(-1709367946));
            // The DotCode aspect ratio is a string, while the column and row counts just above it
            // are ints.
            this.DotCodeAspectRatio = info.GetString(LocalizedText.GetString(-1709354071));
            this.DotCodeModuleShape = (DotCodeModuleShape)info.GetValue(LocalizedText.GetString(-1709354110), typeof(DotCodeModuleShape));
            this.FitProportional = info.GetBoolean(LocalizedText.GetString(-1709354373));
            this.BorderRadius = info.GetDouble(LocalizedText.GetString(-1709354415));
            this.DataMatrixIncludeRectFormatsInAutoMode = info.GetBoolean(LocalizedText.GetString(-1709354428));
            // Each of the eight Pharmacode2D color fields is an ARGB int rebuilt with FromArgb,
            // like BackColor. The Pharmacode2DColorFields enum is a separate entry read after all
            // eight.
            this.Pharmacode2DColorField1 = SD.Color.FromArgb(info.GetInt32(LocalizedText.GetString(-1709354479)));
            this.Pharmacode2DColorField2 = SD.Color.FromArgb(info.GetInt32(LocalizedText.GetString(-1709354481)));
            this.Pharmacode2DColorField3 = SD.Color.FromArgb(info.GetInt32(LocalizedText.GetString(-1709354259)));
            this.Pharmacode2DColorField4 = SD.Color.FromArgb(info.GetInt32(LocalizedText.GetString(-1709354293)));
            this.Pharmacode2DColorField5 = SD.Color.FromArgb(info.GetInt32(LocalizedText.GetString(-1709354327)));
            this.Pharmacode2DColorField6 = SD.Color.FromArgb(info.GetInt32(LocalizedText.GetString(-1709354361)));
            this.Pharmacode2DColorField7 = SD.Color.FromArgb(info.GetInt32(LocalizedText.GetString(-1709353627)));
            this.Pharmacode2DColorField8 = SD.Color.FromArgb(info.GetInt32(LocalizedText.GetString(-1709353661)));
            this.Pharmacode2DColorFields = (Pharmacode2DColorFields)info.GetValue(LocalizedText.GetString(-1709353695), typeof(Pharmacode2DColorFields));
            this.Pharmacode2DTriggerMark = (Pharmacode2DTriggerMark)info.GetValue(LocalizedText.GetString(-1709353697), typeof(Pharmacode2DTriggerMark));
            this.ChannelCode = info.GetInt32(LocalizedText.GetString(-1709353475));
            this.JABCodeColors = info.GetInt32(LocalizedText.GetString(-1709353489));
            this.JABCodeModuleSize = info.GetDouble(LocalizedText.GetString(-1709353533));
            this.JABCodeSymbolCount = info.GetInt32(LocalizedText.GetString(-1709353541));
            // The JAB Code ECC level, symbol position and version are strings, while the color
            // count and symbol count are ints. No relation between them is checked here.
            this.JABCodeSymbolEccLevel = info.GetString(LocalizedText.GetString(-1709343642));
            this.JABCodeSymbolPosition = info.GetString(LocalizedText.GetString(-1709353580));
            this.JABCodeSymbolVersion = info.GetString(LocalizedText.GetString(-1709343331));
            this.Code11TwoDigitsChecksum = info.GetBoolean(LocalizedText.GetString(-1709353872));
            this.Tlc39MicroPdf417BarWidth = info.GetDouble(LocalizedText.GetString(-1709353874));
            this.Tlc39MicroPdf417RowBarHeight = info.GetDouble(LocalizedText.GetString(-1709353907));
            this.RectMicroQRCodeVersion = (RectMicroQRCodeVersion)info.GetValue(LocalizedText.GetString(-1709353968), typeof(RectMicroQRCodeVersion));
            this.UltracodeModuleSize = info.GetDouble(LocalizedText.GetString(-1709353971));
            this.UltracodeErrorCorrection = (UltracodeErrorCorrection)info.GetValue(LocalizedText.GetString(-1709353753), typeof(UltracodeErrorCorrection));
            this.QRCodeMask = (QRCodeMask)info.GetValue(LocalizedText.GetString(-1709353786), typeof(QRCodeMask));
            this.ArtModuleShape = (ArtModuleShape)info.GetValue(LocalizedText.GetString(-1709353801), typeof(ArtModuleShape));
            // This is the last entry read. SerializationInfo is only queried by name, so any extra
            // entries in info that are not listed here are ignored.
            this.ArtFinderShape = (ArtFinderShape)info.GetValue(LocalizedText.GetString(-1709353812), typeof(ArtFinderShape));

        }



        #endregion
    }



}
