/*
 * Serializes a barcode item's settings into one XML element: it opens an element named by
 * XmlNodeName, lets the base Item write its shared attributes, then adds the barcode-specific
 * attributes and closes the element. Most settings are written only when they differ from a fixed
 * comparison value, which keeps the markup short. Symbology, Code, Font and TextFont are written
 * unconditionally. Numbers are formatted with the invariant culture. Code, HumanReadableText,
 * Text, CodeFormatPattern and TextFormatPattern pass through XmlConvert.EncodeName, while every
 * other string is written as is.
 */
using System.Text;
using System.Xml;
using SkiaSharp;

namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// Represents a Barcode item for rendering any supported barcode symbology with a wide range of customization options.
    /// </summary>
    public partial class BarcodeItem : Item
    {
        /// <summary>
        /// Writes exactly one start tag and its attributes and then closes it, so the caller must
        /// hand over a writer in a state where a new element may begin. Because most attributes are
        /// written only when they differ from their comparison values, the comparison values act as
        /// implied defaults. Any code that reads this XML back must assume the same values when an
        /// attribute is absent, or a round trip would change the item.
        /// </summary>
        internal override void WriteToXml(XmlWriter xml)
        {
            // Every WriteAttributeString below attaches to this element until the WriteEndElement
            // call at the end of the method. XmlWriter accepts attributes only while the start tag
            // is still open.
            xml.WriteStartElement(XmlNodeName);            

            // The shared Item attributes go first, so base and barcode-specific attributes end up
            // on the same start tag. Attribute order has no meaning in XML, so reordering these
            // calls only changes the text layout, not what a parser sees.
            base.WriteBaseItemAttributesToXml(xml);

            // The invariant culture keeps the decimal point fixed. For example, 0.5 is written as
            // "0.5" even when the current culture uses a comma, where it would otherwise come out
            // as "0,5" and not parse back as the same number.
            if (Width != 1d) xml.WriteAttributeString("Width", this.Width.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // The comparisons use exact double equality, so a height computed as 0.5000001 differs
            // from 0.5 and is written out.
            if (Height != 0.5) xml.WriteAttributeString("Height", this.Height.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // Written unconditionally as the enum member name, so the symbology is always explicit
            // in the XML.
            xml.WriteAttributeString("Symbology", this.Symbology.ToString());

            // Written unconditionally. EncodeName replaces characters that are not valid in an XML
            // name with _xHHHH_ escapes, so "12 34" becomes "12_x0020_34". A reader must apply
            // XmlConvert.DecodeName to recover the value.
            xml.WriteAttributeString("Code", XmlConvert.EncodeName(Code));
                        
            // bool.ToString yields "True" or "False". Since this flag is written only when set,
            // its value here is always "True".
            if (AddChecksum) xml.WriteAttributeString("AddChecksum", this.AddChecksum.ToString());            

            // The name is compared with the generator's constant and, when different, written
            // verbatim without EncodeName. The writer still escapes characters such as & or < in
            // the attribute value.
            if (AztecCodeByteEncodingName != BarcodeGenerator.DEFAULT_BYTE_ENCODING_NAME)
                xml.WriteAttributeString("AztecCodeByteEncodingName", AztecCodeByteEncodingName);

            // Any error correction value other than 23 is written, including 0 or negative
            // numbers.
            if (AztecCodeErrorCorrection != 23)
                xml.WriteAttributeString("AztecCodeErrorCorrection", this.AztecCodeErrorCorrection.ToString());

            if (AztecCodeFormat != AztecCodeFormat.Auto)
                xml.WriteAttributeString("AztecCodeFormat", this.AztecCodeFormat.ToString());

            // Exact comparison with the literal 0.0417. A size that differs only in later digits,
            // such as 0.04170001, is still written.
            if (AztecCodeModuleSize != 0.0417)
                xml.WriteAttributeString("AztecCodeModuleSize", this.AztecCodeModuleSize.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // Comparing with false is the same as testing the flag directly, so the attribute
            // appears only as "True".
            if (AztecCodeProcessTilde != false) xml.WriteAttributeString("AztecCodeProcessTilde", this.AztecCodeProcessTilde.ToString());

            // -1 is the only value omitted. A rune of 0 differs from it and is therefore written.
            if (AztecCodeRune != -1)
                xml.WriteAttributeString("AztecCodeRune", this.AztecCodeRune.ToString());

            // Only BackColor is compared with White. BarColor, BorderColor, ForeColor and
            // TextForeColor are compared with Black further down.
            if (BackColor != Color.White)
                xml.WriteAttributeString("BackColor", this.BackColor.ToString());

            // Padding is omitted when IsZero reports it as zero. Otherwise the whole value is
            // written in the form produced by ToSerializedString.
            if (!BarcodePadding.IsZero())
                xml.WriteAttributeString("BarcodePadding", this.BarcodePadding.ToSerializedString());

            if (BarcodeAlignment != BarcodeAlignment.TopLeft)
                xml.WriteAttributeString("BarcodeAlignment", this.BarcodeAlignment.ToString());

            if (BarColor != Color.Black)
                xml.WriteAttributeString("BarColor", this.BarColor.ToString());

            if (BarHeight != 0.5)
                xml.WriteAttributeString("BarHeight", this.BarHeight.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (BarRatio != 2d)
                xml.WriteAttributeString("BarRatio", this.BarRatio.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // As with the module sizes, the bar width is compared exactly with its literal, so a
            // width set to 0.01 is written while 0.0104 is not.
            if (BarWidth != 0.0104)
                xml.WriteAttributeString("BarWidth", this.BarWidth.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (BarWidthAdjustment != 0d)
                xml.WriteAttributeString("BarWidthAdjustment", this.BarWidthAdjustment.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (BearerBarStyle != BearerBarStyle.None)
                xml.WriteAttributeString("BearerBarStyle", this.BearerBarStyle.ToString());

            if (BearerBarThickness != 0.05)
                xml.WriteAttributeString("BearerBarThickness", this.BearerBarThickness.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (BorderColor != Color.Black)
                xml.WriteAttributeString("BorderColor", this.BorderColor.ToString());

            if (!BorderThickness.IsZero())
                xml.WriteAttributeString("BorderThickness", this.BorderThickness.ToSerializedString());

            // Start and stop characters are checked separately. Setting only the stop character to
            // B writes CodabarStopChar and leaves CodabarStartChar out.
            if (CodabarStartChar != CodabarStartStopChar.A)
                xml.WriteAttributeString("CodabarStartChar", this.CodabarStartChar.ToString());

            if (CodabarStopChar != CodabarStartStopChar.A)
                xml.WriteAttributeString("CodabarStopChar", this.CodabarStopChar.ToString());

            if (Code128CharSet != Code128.Auto)
                xml.WriteAttributeString("Code128CharSet", this.Code128CharSet.ToString());

            if (Code16kMode != Code16k.Mode1)
                xml.WriteAttributeString("Code16kMode", this.Code16kMode.ToString());

            // The sense is inverted here: this flag is written only when it is false, so the
            // attribute value is always "False". The same holds for Code93FullAsciiMode,
            // DisplayChecksum, DisplayCode, DisplayStartStopChar, EanUpcGuardBar,
            // HibcFormatHumanReadableText and Postal4StateAddStartStopChar.
            if (!Code39FullAsciiMode)
                xml.WriteAttributeString("Code39FullAsciiMode", this.Code39FullAsciiMode.ToString());

            if (!Code93FullAsciiMode)
                xml.WriteAttributeString("Code93FullAsciiMode", this.Code93FullAsciiMode.ToString());

            if (CodeAlignment != BarcodeTextAlignment.BelowCenter)
                xml.WriteAttributeString("CodeAlignment", this.CodeAlignment.ToString());

            if (!CornerRadius.IsZero())
                xml.WriteAttributeString("CornerRadius", this.CornerRadius.ToSerializedString());

            // A step of 0 is omitted. Any nonzero step, negative ones included, is written.
            if (CounterStep != 0)
                xml.WriteAttributeString("CounterStep", this.CounterStep.ToString());

            if (CounterUseLeadingZeros)
                xml.WriteAttributeString("CounterUseLeadingZeros", this.CounterUseLeadingZeros.ToString());

            if (DataMatrixByteEncodingName != BarcodeGenerator.DEFAULT_BYTE_ENCODING_NAME)
                xml.WriteAttributeString("DataMatrixByteEncodingName", DataMatrixByteEncodingName);

            if (DataMatrixEncoding != DataMatrixEncoding.Automatic)
                xml.WriteAttributeString("DataMatrixEncoding", this.DataMatrixEncoding.ToString());

            // The file id is compared with the generator's constant and, when different, written
            // verbatim without name encoding. Pdf417FileId below follows the same rule.
            if (DataMatrixFileId != BarcodeGenerator.DEFAULT_FILEID)
                xml.WriteAttributeString("DataMatrixFileId", DataMatrixFileId);

            if (DataMatrixFormat != DataMatrixFormat.Automatic)
                xml.WriteAttributeString("DataMatrixFormat", this.DataMatrixFormat.ToString());

            if (DataMatrixModuleSize != 0.0417)
                xml.WriteAttributeString("DataMatrixModuleSize", this.DataMatrixModuleSize.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (DataMatrixProcessTilde != false) xml.WriteAttributeString("DataMatrixProcessTilde", this.DataMatrixProcessTilde.ToString());

            // Symbol count and index are both omitted at 1. A count of 3 with index 1 writes only
            // DataMatrixSymbolCount.
            if (DataMatrixSymbolCount != 1)
                xml.WriteAttributeString("DataMatrixSymbolCount", this.DataMatrixSymbolCount.ToString());

            if (DataMatrixSymbolIndex != 1)
                xml.WriteAttributeString("DataMatrixSymbolIndex", this.DataMatrixSymbolIndex.ToString());

            if (!DisplayChecksum)
                xml.WriteAttributeString("DisplayChecksum", this.DisplayChecksum.ToString());

            if (!DisplayCode)
                xml.WriteAttributeString("DisplayCode", this.DisplayCode.ToString());

            if (!DisplayStartStopChar)
                xml.WriteAttributeString("DisplayStartStopChar", this.DisplayStartStopChar.ToString());

            if (EanUpcDisplayLightMarginIndicator)
                xml.WriteAttributeString("EanUpcDisplayLightMarginIndicator", this.EanUpcDisplayLightMarginIndicator.ToString());

            if (!EanUpcGuardBar)
                xml.WriteAttributeString("EanUpcGuardBar", this.EanUpcGuardBar.ToString());

            if (EanUpcGuardBarHeight != 0.55)
                xml.WriteAttributeString("EanUpcGuardBarHeight", this.EanUpcGuardBarHeight.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (EanUpcSupplement != Supplement.None)
                xml.WriteAttributeString("EanUpcSupplement", this.EanUpcSupplement.ToString());

            // Compared with a generator constant rather than an empty string, so an empty
            // supplement code is written whenever that constant is not empty.
            if (EanUpcSupplementCode != BarcodeGenerator.DEFAULT_EXTENSION_CODE)
                xml.WriteAttributeString("EanUpcSupplementCode", this.EanUpcSupplementCode.ToString());

            if (EanUpcSupplementSeparation != 0.15)
                xml.WriteAttributeString("EanUpcSupplementSeparation", this.EanUpcSupplementSeparation.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (EanUpcSupplementTopMargin != 0.15)
                xml.WriteAttributeString("EanUpcSupplementTopMargin", this.EanUpcSupplementTopMargin.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // The font is written unconditionally in the string form produced by ToCssString.
            // TextFont below is handled the same way.
            xml.WriteAttributeString("Font", Font.ToCssString());

            if (ForeColor != Color.Black)
                xml.WriteAttributeString("ForeColor", this.ForeColor.ToString());

            if (!HibcFormatHumanReadableText)
                xml.WriteAttributeString("HibcFormatHumanReadableText", this.HibcFormatHumanReadableText.ToString());

            // Encoded with EncodeName like Code, so a reader must decode it. Only the empty string
            // is treated as absent.
            if (HumanReadableText != string.Empty)
                xml.WriteAttributeString("HumanReadableText", XmlConvert.EncodeName(this.HumanReadableText));

            if (Isbt128DataStructure != Isbt128DataStructure.None)
                xml.WriteAttributeString("Isbt128DataStructure", this.Isbt128DataStructure.ToString());

            // Unlike Code and Text, the mask is written without EncodeName. A reader must
            // therefore take this value as is and must not run DecodeName on it. MaskIncrement
            // follows the same rule.
            if (Mask != string.Empty)
                xml.WriteAttributeString("Mask", this.Mask);

            if (MaskIncrement != string.Empty)
                xml.WriteAttributeString("MaskIncrement", this.MaskIncrement);

            if (MaxiCodeMode != MaxiCodeModes.Mode4)
                xml.WriteAttributeString("MaxiCodeMode", this.MaxiCodeMode.ToString());

            if (MaxiCodeProcessTilde != false) xml.WriteAttributeString("MaxiCodeProcessTilde", this.MaxiCodeProcessTilde.ToString());

            // The MaxiCode symbol count and index use 1 as their omitted value, matching the
            // DataMatrix pair.
            if (MaxiCodeSymbolCount != 1)
                xml.WriteAttributeString("MaxiCodeSymbolCount", this.MaxiCodeSymbolCount.ToString());

            if (MaxiCodeSymbolIndex != 1)
                xml.WriteAttributeString("MaxiCodeSymbolIndex", this.MaxiCodeSymbolIndex.ToString());

            if (MicroPdf417Version != MicroPdf417Version.Auto)
                xml.WriteAttributeString("MicroPdf417Version", this.MicroPdf417Version.ToString());

            if (MicroQRCodeVersion != MicroQRCodeVersion.Auto)
                xml.WriteAttributeString("MicroQRCodeVersion", this.MicroQRCodeVersion.ToString());

            if (MsiChecksum != MsiChecksum.Mod10)
                xml.WriteAttributeString("MsiChecksum", this.MsiChecksum.ToString());

            if (Pdf417AspectRatio != 0d)
                xml.WriteAttributeString("Pdf417AspectRatio", this.Pdf417AspectRatio.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (Pdf417ByteEncodingName != BarcodeGenerator.DEFAULT_BYTE_ENCODING_NAME)
                xml.WriteAttributeString("Pdf417ByteEncodingName", Pdf417ByteEncodingName);

            if (Pdf417Columns != 0)
                xml.WriteAttributeString("Pdf417Columns", this.Pdf417Columns.ToString());

            if (Pdf417CompactionType != Pdf417CompactionType.Automatic)
                xml.WriteAttributeString("Pdf417CompactionType", this.Pdf417CompactionType.ToString());

            if (Pdf417ErrorCorrectionLevel != Pdf417ErrorCorrection.Level2)
                xml.WriteAttributeString("Pdf417ErrorCorrectionLevel", Pdf417ErrorCorrectionLevel.ToString());

            if (Pdf417FileId != BarcodeGenerator.DEFAULT_FILEID)
                xml.WriteAttributeString("Pdf417FileId", Pdf417FileId);

            if (Pdf417Rows != 0)
                xml.WriteAttributeString("Pdf417Rows", this.Pdf417Rows.ToString());

            // The PDF417 segment count and index use 0 as their omitted value, unlike the
            // DataMatrix and MaxiCode pairs, which use 1.
            if (Pdf417SegmentCount != 0)
                xml.WriteAttributeString("Pdf417SegmentCount", this.Pdf417SegmentCount.ToString());

            if (Pdf417SegmentIndex != 0)
                xml.WriteAttributeString("Pdf417SegmentIndex", this.Pdf417SegmentIndex.ToString());

            if (Pdf417Truncated)
                xml.WriteAttributeString("Pdf417Truncated", this.Pdf417Truncated.ToString());

            if (Pdf417ProcessTilde != false) xml.WriteAttributeString("Pdf417ProcessTilde", this.Pdf417ProcessTilde.ToString());

            if (PharmacodeBarsSpacing != 0.0417)
                xml.WriteAttributeString("PharmacodeBarsSpacing", this.PharmacodeBarsSpacing.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (PharmacodeThickBarWidth != 0.0625)
                xml.WriteAttributeString("PharmacodeThickBarWidth", this.PharmacodeThickBarWidth.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (PharmacodeThinBarWidth != 0.0208)
                xml.WriteAttributeString("PharmacodeThinBarWidth", this.PharmacodeThinBarWidth.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (PlanetHeightShortBar != 0.1)
                xml.WriteAttributeString("PlanetHeightShortBar", this.PlanetHeightShortBar.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (PlanetHeightTallBar != 0.2)
                xml.WriteAttributeString("PlanetHeightTallBar", this.PlanetHeightTallBar.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (!Postal4StateAddStartStopChar)
                xml.WriteAttributeString("Postal4StateAddStartStopChar", this.Postal4StateAddStartStopChar.ToString());

            if (Postal4StateBarsSpacing != 0.0313)
                xml.WriteAttributeString("Postal4StateBarsSpacing", this.Postal4StateBarsSpacing.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (Postal4StateTrackerBarHeight != 0.08)
                xml.WriteAttributeString("Postal4StateTrackerBarHeight", this.Postal4StateTrackerBarHeight.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (Postal4StateTrackerBarWidth != 0.0208)
                xml.WriteAttributeString("Postal4StateTrackerBarWidth", this.Postal4StateTrackerBarWidth.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (PostnetHeightShortBar != 0.1)
                xml.WriteAttributeString("PostnetHeightShortBar", this.PostnetHeightShortBar.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (PostnetHeightTallBar != 0.2)
                xml.WriteAttributeString("PostnetHeightTallBar", this.PostnetHeightTallBar.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (QRCodeByteEncodingName != BarcodeGenerator.DEFAULT_BYTE_ENCODING_NAME)
                xml.WriteAttributeString("QRCodeByteEncodingName", QRCodeByteEncodingName);

            if (QRCodeEncoding != QRCodeEncoding.Automatic)
                xml.WriteAttributeString("QRCodeEncoding", this.QRCodeEncoding.ToString());

            if (QRCodeErrorCorrectionLevel != QRCodeErrorCorrectionLevel.M)
                xml.WriteAttributeString("QRCodeErrorCorrectionLevel", this.QRCodeErrorCorrectionLevel.ToString());

            if (QRCodeModuleSize != 0.0417)
                xml.WriteAttributeString("QRCodeModuleSize", this.QRCodeModuleSize.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (QRCodeProcessTilde != false) xml.WriteAttributeString("QRCodeProcessTilde", this.QRCodeProcessTilde.ToString());

            if (QRCodeVersion != QRCodeVersion.Automatic)
                xml.WriteAttributeString("QRCodeVersion", this.QRCodeVersion.ToString());

            // The four sides are compared with 0.1, 0, 0.1 and 0.02. If any single side differs,
            // the whole quiet zone is serialized. For example, Left 0.1, Top 0, Right 0.1, Bottom
            // 0.05 writes the attribute because Bottom differs.
            if (QuietZone.Left != 0.1 || QuietZone.Top != 0d || QuietZone.Right != 0.1 || QuietZone.Bottom != 0.02)
                xml.WriteAttributeString("QuietZone", this.QuietZone.ToSerializedString());

            // Any nonzero angle is written, including negative values.
            if (RotationAngle != 0)
                xml.WriteAttributeString("RotationAngle", this.RotationAngle.ToString());

            if (SegmentsPerRow != 4)
                xml.WriteAttributeString("SegmentsPerRow", this.SegmentsPerRow.ToString());

            if (Sizing != BarcodeSizing.FitSmallSide)
                xml.WriteAttributeString("Sizing", this.Sizing.ToString());

            if (TelepenEncoding != TelepenEncoding.Ascii)
                xml.WriteAttributeString("TelepenEncoding", this.TelepenEncoding.ToString());

            // Encoded with EncodeName, so a reader must decode Text the same way it decodes Code.
            if (Text != string.Empty)
                xml.WriteAttributeString("Text", XmlConvert.EncodeName(this.Text));

            if (TextAlignment != BarcodeTextAlignment.Left)
                xml.WriteAttributeString("TextAlignment", this.TextAlignment.ToString());

            // Always written, just like Font. Both font attributes appear even when they hold the
            // same value.
            xml.WriteAttributeString("TextFont", TextFont.ToCssString());

            if (TextForeColor != Color.Black)
                xml.WriteAttributeString("TextForeColor", this.TextForeColor.ToString());

            if (UpcESystem != UpcE.System0)
                xml.WriteAttributeString("UpcESystem", this.UpcESystem.ToString());

            if (UseQuietZoneForText)
                xml.WriteAttributeString("UseQuietZoneForText", this.UseQuietZoneForText.ToString());

            if (UspsFimPattern != FIM.A)
                xml.WriteAttributeString("UspsFimPattern", this.UspsFimPattern.ToString());

            if (UspsHorizontalBarsCount != 10)
                xml.WriteAttributeString("UspsHorizontalBarsCount", this.UspsHorizontalBarsCount.ToString());

            if (HideIfEmpty)
                xml.WriteAttributeString("HideIfEmpty", this.HideIfEmpty.ToString());

            // Compared with a float zero, so only an exact zero is omitted.
            if (EanUpcMagnificationFactor != 0f)
                xml.WriteAttributeString("EanUpcMagnificationFactor", this.EanUpcMagnificationFactor.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (HibcUseIsoIec15434Encoding)
                xml.WriteAttributeString("HibcUseIsoIec15434Encoding", this.HibcUseIsoIec15434Encoding.ToString());

            // Both format patterns are encoded with EncodeName, which turns spaces and other
            // characters that are not valid in XML names into _xHHHH_ escapes.
            if (CodeFormatPattern != string.Empty)
                xml.WriteAttributeString("CodeFormatPattern", XmlConvert.EncodeName(this.CodeFormatPattern));

            if (TextFormatPattern != string.Empty)
                xml.WriteAttributeString("TextFormatPattern", XmlConvert.EncodeName(this.TextFormatPattern));

            if (HanXinCodeByteEncodingName != BarcodeGenerator.DEFAULT_BYTE_ENCODING_NAME)
                xml.WriteAttributeString("HanXinCodeByteEncodingName", this.HanXinCodeByteEncodingName);

            if (HanXinCodeEncoding != HanXinCodeEncoding.Automatic)
                xml.WriteAttributeString("HanXinCodeEncoding", this.HanXinCodeEncoding.ToString());

            if (HanXinCodeErrorCorrectionLevel != HanXinCodeErrorCorrectionLevel.Level1)
                xml.WriteAttributeString("HanXinCodeErrorCorrectionLevel", this.HanXinCodeErrorCorrectionLevel.ToString());

            if (HanXinCodeVersion != HanXinCodeVersion.Automatic)
                xml.WriteAttributeString("HanXinCodeVersion", this.HanXinCodeVersion.ToString());

            if (HanXinCodeModuleSize != 0.0417)
                xml.WriteAttributeString("HanXinCodeModuleSize", this.HanXinCodeModuleSize.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (HanXinCodeProcessTilde != false)
                xml.WriteAttributeString("HanXinCodeProcessTilde", this.HanXinCodeProcessTilde.ToString());

            if (Itf14LeftHMark != ItfHmark.Portrait)
                xml.WriteAttributeString("Itf14LeftHMark", this.Itf14LeftHMark.ToString());

            if (Itf14RightHMark != ItfHmark.Portrait)
                xml.WriteAttributeString("Itf14RightHMark", this.Itf14RightHMark.ToString());

            if (ErrorBehavior != BarcodeErrorBehavior.RenderError)
                xml.WriteAttributeString("ErrorBehavior", this.ErrorBehavior.ToString());

            if (GS1DataStrictValidation)
                xml.WriteAttributeString("GS1DataStrictValidation", this.GS1DataStrictValidation.ToString());

            if (MaxiCodeDrawPixelBasedSymbol)
                xml.WriteAttributeString("MaxiCodeDrawPixelBasedSymbol", this.MaxiCodeDrawPixelBasedSymbol.ToString());

            if (DotCodeModuleSize != 0.0417)
                xml.WriteAttributeString("DotCodeModuleSize", this.DotCodeModuleSize.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (DotCodeProcessTilde != false) xml.WriteAttributeString("DotCodeProcessTilde", this.DotCodeProcessTilde.ToString());

            if (DotCodeColumns != 0)
                xml.WriteAttributeString("DotCodeColumns", this.DotCodeColumns.ToString());

            if (DotCodeRows != 0)
                xml.WriteAttributeString("DotCodeRows", this.DotCodeRows.ToString());

            // IsNullOrEmpty omits both null and empty aspect ratios. Any other string is written
            // verbatim.
            if (!string.IsNullOrEmpty(DotCodeAspectRatio))
                xml.WriteAttributeString("DotCodeAspectRatio", this.DotCodeAspectRatio);

            if (DotCodeModuleShape != DotCodeModuleShape.BlackModules)
                xml.WriteAttributeString("DotCodeModuleShape", this.DotCodeModuleShape.ToString());

            if (DataMatrixIncludeRectFormatsInAutoMode)
                xml.WriteAttributeString("DataMatrixIncludeRectFormatsInAutoMode", this.DataMatrixIncludeRectFormatsInAutoMode.ToString());

            // The hex color strings are written independently of the Color attributes above, so
            // BackColor and BackColorHex can both appear on the same element.
            if (!string.IsNullOrEmpty(BackColorHex))
                xml.WriteAttributeString("BackColorHex", BackColorHex);

            if (!string.IsNullOrEmpty(BarColorHex))
                xml.WriteAttributeString("BarColorHex", BarColorHex);

            if (!string.IsNullOrEmpty(ForeColorHex))
                xml.WriteAttributeString("ForeColorHex", ForeColorHex);

            if (!string.IsNullOrEmpty(BorderColorHex))
                xml.WriteAttributeString("BorderColorHex", BorderColorHex);

            if (!string.IsNullOrEmpty(TextForeColorHex))
                xml.WriteAttributeString("TextForeColorHex", TextForeColorHex);

            if (Code11TwoDigitsChecksum)
                xml.WriteAttributeString("Code11TwoDigitsChecksum", Code11TwoDigitsChecksum.ToString());

            // Exact comparison with this double literal, so only a width holding precisely this
            // double value is omitted.
            if (Tlc39MicroPdf417BarWidth != 0.010416666666666666)
                xml.WriteAttributeString("Tlc39MicroPdf417BarWidth", Tlc39MicroPdf417BarWidth.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // Compared exactly with 0.03125. Any other row bar height is written using the
            // invariant culture.
            if (Tlc39MicroPdf417RowBarHeight != 0.03125)
                xml.WriteAttributeString("Tlc39MicroPdf417RowBarHeight", Tlc39MicroPdf417RowBarHeight.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (RectMicroQRCodeVersion != RectMicroQRCodeVersion.Auto)
                xml.WriteAttributeString("RectMicroQRCodeVersion", this.RectMicroQRCodeVersion.ToString());

            if (RightToLeft)
                xml.WriteAttributeString("RightToLeft", this.RightToLeft.ToString());

            if (PrintAsResidentElement)
                xml.WriteAttributeString("PrintAsResidentElement", this.PrintAsResidentElement.ToString());

            if (QRCodeMask != QRCodeMask.Auto)
                xml.WriteAttributeString("QRCodeMask", this.QRCodeMask.ToString());

            if (CodeEncoding != CodeEncoding.Auto)
                xml.WriteAttributeString("CodeEncoding", this.CodeEncoding.ToString());

            if (!string.IsNullOrEmpty(ArtBarImagePattern))
                xml.WriteAttributeString("ArtBarImagePattern", ArtBarImagePattern);

            if (!string.IsNullOrEmpty(ArtLogoImage))
                xml.WriteAttributeString("ArtLogoImage", ArtLogoImage);

            if (ArtLogoImagePosition != LogoPosition.Default)
                xml.WriteAttributeString("ArtLogoImagePosition", ArtLogoImagePosition.ToString());

            // The logo percentage is omitted at 20 and the opacity at 100. Both are formatted with
            // the invariant culture.
            if (ArtLogoImagePercentage != 20)
                xml.WriteAttributeString("ArtLogoImagePercentage", ArtLogoImagePercentage.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (ArtLogoImageOpacity != 100)
                xml.WriteAttributeString("ArtLogoImageOpacity", ArtLogoImageOpacity.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (ArtModuleShape != ArtModuleShape.Default)
                xml.WriteAttributeString("ArtModuleShape", ArtModuleShape.ToString());

            if (ArtFinderShape != ArtFinderShape.Default)
                xml.WriteAttributeString("ArtFinderShape", ArtFinderShape.ToString());

            // Closes the element opened at the top of the method. If any call above throws,
            // execution never reaches this line and the element is left open in the writer.
            xml.WriteEndElement();
        }
    }
}
