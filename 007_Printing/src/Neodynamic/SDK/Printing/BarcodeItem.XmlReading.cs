/*
 * Restores a barcode item's settings from the attributes of one XML element. The reader must sit
 * on an element whose name equals the item's runtime type name. The common item attributes are
 * read first through ReadBaseItemAttributesFromXml, then each barcode attribute is looked up by
 * name and converted to its property's type. An attribute that is absent leaves its property
 * untouched, so the item keeps its earlier value. The first value that fails to convert stops the
 * read, and its exception reaches the caller.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Linq;

namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// Represents a %Barcode item on the label. %Barcode items can display barcode from diferents symbologies.
    /// </summary>
    public partial class BarcodeItem : Item
	{
        /// <summary>
        /// playerReader must be positioned on the start element itself, because its Name is
        /// compared before any attribute move. Each lookup calls MoveToAttribute, which finds the
        /// attribute by name from wherever the reader sits, so the order of attributes in the XML
        /// does not matter. When a name is missing, the call returns false and the reader does not
        /// move. On return the reader is left on the last attribute that was found.
        /// </summary>
        internal override void ReadFromXml(XmlReader playerReader)
        {
            // Every conversion below runs inside this block, and any exception leaves through the
            // catch. Properties assigned before the failing attribute keep their new values, so a
            // failed read can leave the item partly updated rather than in its old state.
            try
            {
                // The match uses the runtime type name, so a plain BarcodeItem needs an element
                // named "BarcodeItem". Otherwise the else branch throws an Exception whose message
                // is the localized resource text, a newline, the found name, " - " and the
                // expected name. For example, an element named "Other" gives "...\nOther -
                // BarcodeItem".
                if (playerReader.Name == this.GetType().Name)
                {

                    // The attributes handled by the Item base are read before the barcode-specific
                    // ones. Where that call leaves the reader does not affect the lookups below,
                    // because each MoveToAttribute searches by name.
                    ReadBaseItemAttributesFromXml(playerReader);

                    // Numbers are parsed with the invariant culture, so a stored "1.5" reads as
                    // 1.5 on every machine, whatever its regional settings. double.Parse allows
                    // thousands separators by default, so under the invariant culture "1,5" is
                    // read as 15 instead of failing.
                    if (playerReader.MoveToAttribute("Width"))
                        Width = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("Height"))
                        Height = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    // Enum.Parse matches member names case-sensitively, so the text must match the
                    // enum's spelling exactly, and an unknown name throws ArgumentException. A
                    // numeric string is also accepted and cast, whether or not it names a defined
                    // member. Symbology is read early because later lookups branch on its value.
                    if (playerReader.MoveToAttribute("Symbology"))
                        Symbology = (BarcodeSymbology)Enum.Parse(typeof(BarcodeSymbology), playerReader.Value);

                    // XmlConvert.DecodeName turns _xHHHH_ escapes back into characters. For
                    // example, "A_x0020_B" becomes "A B", which lets code text with spaces or
                    // other characters that are not allowed in XML names be stored. Text without
                    // such escapes passes through unchanged.
                    if (playerReader.MoveToAttribute("Code"))
                        Code = XmlConvert.DecodeName(playerReader.Value);

                    // bool.Parse accepts "True" or "false" in any letter case, with surrounding
                    // whitespace. Values such as "1", "0" or "yes" throw a FormatException.
                    if (playerReader.MoveToAttribute("AddChecksum"))
                        AddChecksum = bool.Parse(playerReader.Value);

                    // Encoding names are taken verbatim, without the DecodeName step used for Code
                    // and the other text values. An _xHHHH_ sequence here therefore stays literal.
                    if (playerReader.MoveToAttribute("AztecCodeByteEncodingName"))
                        AztecCodeByteEncodingName = playerReader.Value;

                    // int.Parse with the invariant culture accepts only whole numbers. "2.0"
                    // throws a FormatException, and a value outside the signed 32-bit range throws
                    // an OverflowException.
                    if (playerReader.MoveToAttribute("AztecCodeErrorCorrection"))
                        AztecCodeErrorCorrection = int.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("AztecCodeFormat"))
                        AztecCodeFormat = (AztecCodeFormat)Enum.Parse(typeof(AztecCodeFormat), playerReader.Value);

                    if (playerReader.MoveToAttribute("AztecCodeModuleSize"))
                        AztecCodeModuleSize = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("AztecCodeProcessTilde"))
                        AztecCodeProcessTilde = bool.Parse(playerReader.Value);

                    if (playerReader.MoveToAttribute("AztecCodeRune"))
                        AztecCodeRune = int.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    // Named colors must be members of the Color enum. The hex-string forms of the
                    // same colors are read much later, after all the named colors.
                    if (playerReader.MoveToAttribute("BackColor"))
                        BackColor = (Color)Enum.Parse(typeof(Color), playerReader.Value);

                    if (playerReader.MoveToAttribute("BarcodeAlignment"))
                        BarcodeAlignment = (BarcodeAlignment)Enum.Parse(typeof(BarcodeAlignment), playerReader.Value);

                    // BarcodePadding is not reassigned. The object the property already holds is
                    // updated in place from the string, so this step relies on the property
                    // returning an existing object.
                    if (playerReader.MoveToAttribute("BarcodePadding"))
                        BarcodePadding.ImportFromString(playerReader.Value);

                    if (playerReader.MoveToAttribute("BarColor"))
                        BarColor = (Color)Enum.Parse(typeof(Color), playerReader.Value);

                    if (playerReader.MoveToAttribute("BarHeight"))
                        BarHeight = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("BarRatio"))
                        BarRatio = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("BarWidth"))
                        BarWidth = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("BarWidthAdjustment"))
                        BarWidthAdjustment = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("BearerBarStyle"))
                        BearerBarStyle = (BearerBarStyle)Enum.Parse(typeof(BearerBarStyle), playerReader.Value);

                    if (playerReader.MoveToAttribute("BearerBarThickness"))
                        BearerBarThickness = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("BorderColor"))
                        BorderColor = (Color)Enum.Parse(typeof(Color), playerReader.Value);

                    // Like BarcodePadding, BorderThickness is filled in place through
                    // ImportFromString rather than replaced with a new value.
                    if (playerReader.MoveToAttribute("BorderThickness"))
                        BorderThickness.ImportFromString(playerReader.Value);

                    if (playerReader.MoveToAttribute("CodabarStartChar"))
                        CodabarStartChar = (CodabarStartStopChar)Enum.Parse(typeof(CodabarStartStopChar), playerReader.Value);

                    if (playerReader.MoveToAttribute("CodabarStopChar"))
                        CodabarStopChar = (CodabarStartStopChar)Enum.Parse(typeof(CodabarStartStopChar), playerReader.Value);

                    // The Code128 character set and the Code16k mode are read for every symbology.
                    // Unlike the full-ASCII flags below, they are not gated on Symbology.
                    if (playerReader.MoveToAttribute("Code128CharSet"))
                        Code128CharSet = (Code128)Enum.Parse(typeof(Code128), playerReader.Value);

                    if (playerReader.MoveToAttribute("Code16kMode"))
                        Code16kMode = (Code16k)Enum.Parse(typeof(Code16k), playerReader.Value);

                    // This flag is read only when Symbology equals Code39 at this point. That
                    // depends on the Symbology attribute parsed above; if the element has none,
                    // the item's existing Symbology decides. For any other symbology the attribute
                    // is ignored even when present, and the property keeps its value.
                    if (Symbology == BarcodeSymbology.Code39 && playerReader.MoveToAttribute("Code39FullAsciiMode"))
                        Code39FullAsciiMode = bool.Parse(playerReader.Value);

                    // This uses the same gate as the Code39 flag, keyed to Code93. An element with
                    // Symbology Code39 that also carries Code93FullAsciiMode reads only the Code39
                    // flag.
                    if (Symbology == BarcodeSymbology.Code93 && playerReader.MoveToAttribute("Code93FullAsciiMode"))
                        Code93FullAsciiMode = bool.Parse(playerReader.Value);

                    if (playerReader.MoveToAttribute("CodeAlignment"))
                        CodeAlignment = (BarcodeTextAlignment)Enum.Parse(typeof(BarcodeTextAlignment), playerReader.Value);

                    // CornerRadius is updated in place from the attribute text, like the other
                    // ImportFromString targets.
                    if (playerReader.MoveToAttribute("CornerRadius"))
                        CornerRadius.ImportFromString(playerReader.Value);

                    // CounterStep is a signed integer, so a negative text such as "-1" parses as
                    // well. No range check happens here, and the parsed value goes straight to the
                    // setter.
                    if (playerReader.MoveToAttribute("CounterStep"))
                        CounterStep = int.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("CounterUseLeadingZeros"))
                        CounterUseLeadingZeros = bool.Parse(playerReader.Value);

                    if (playerReader.MoveToAttribute("DataMatrixByteEncodingName"))
                        DataMatrixByteEncodingName = playerReader.Value;

                    if (playerReader.MoveToAttribute("DataMatrixEncoding"))
                        DataMatrixEncoding = (DataMatrixEncoding)Enum.Parse(typeof(DataMatrixEncoding), playerReader.Value);

                    if (playerReader.MoveToAttribute("DataMatrixFileId"))
                        DataMatrixFileId = playerReader.Value;

                    if (playerReader.MoveToAttribute("DataMatrixFormat"))
                        DataMatrixFormat = (DataMatrixFormat)Enum.Parse(typeof(DataMatrixFormat), playerReader.Value);

                    if (playerReader.MoveToAttribute("DataMatrixModuleSize"))
                        DataMatrixModuleSize = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("DataMatrixProcessTilde"))
                        DataMatrixProcessTilde = bool.Parse(playerReader.Value);

                    // The symbol count and index are independent attributes. No check here ties
                    // the index to the count; each is parsed and assigned on its own.
                    if (playerReader.MoveToAttribute("DataMatrixSymbolCount"))
                        DataMatrixSymbolCount = int.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("DataMatrixSymbolIndex"))
                        DataMatrixSymbolIndex = int.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("DisplayChecksum"))
                        DisplayChecksum = bool.Parse(playerReader.Value);

                    if (playerReader.MoveToAttribute("DisplayCode"))
                        DisplayCode = bool.Parse(playerReader.Value);

                    if (playerReader.MoveToAttribute("DisplayStartStopChar"))
                        DisplayStartStopChar = bool.Parse(playerReader.Value);

                    if (playerReader.MoveToAttribute("EanUpcDisplayLightMarginIndicator"))
                        EanUpcDisplayLightMarginIndicator = bool.Parse(playerReader.Value);

                    if (playerReader.MoveToAttribute("EanUpcGuardBar"))
                        EanUpcGuardBar = bool.Parse(playerReader.Value);

                    if (playerReader.MoveToAttribute("EanUpcGuardBarHeight"))
                        EanUpcGuardBarHeight = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    // The supplement kind is an enum, while the supplement code is kept as a raw
                    // string. Unlike Code, it gets no DecodeName step.
                    if (playerReader.MoveToAttribute("EanUpcSupplement"))
                        EanUpcSupplement = (Supplement)Enum.Parse(typeof(Supplement), playerReader.Value);

                    if (playerReader.MoveToAttribute("EanUpcSupplementCode"))
                        EanUpcSupplementCode = playerReader.Value;

                    if (playerReader.MoveToAttribute("EanUpcSupplementSeparation"))
                        EanUpcSupplementSeparation = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("EanUpcSupplementTopMargin"))
                        EanUpcSupplementTopMargin = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    // Font is filled in place from its string form rather than assigned a new
                    // object. TextFont below is handled the same way.
                    if (playerReader.MoveToAttribute("Font"))
                        Font.ImportFromString(playerReader.Value);

                    if (playerReader.MoveToAttribute("ForeColor"))
                        ForeColor = (Color)Enum.Parse(typeof(Color), playerReader.Value);

                    if (playerReader.MoveToAttribute("HibcFormatHumanReadableText"))
                        HibcFormatHumanReadableText = bool.Parse(playerReader.Value);

                    // HumanReadableText is decoded from _xHHHH_ escapes, like Code and Text.
                    if (playerReader.MoveToAttribute("HumanReadableText"))
                        HumanReadableText = XmlConvert.DecodeName(playerReader.Value);

                    if (playerReader.MoveToAttribute("Isbt128DataStructure"))
                        Isbt128DataStructure = (Isbt128DataStructure)Enum.Parse(typeof(Isbt128DataStructure), playerReader.Value);

                    // Mask and MaskIncrement are stored verbatim. An _xHHHH_ sequence in them is
                    // not decoded.
                    if (playerReader.MoveToAttribute("Mask"))
                        Mask = playerReader.Value;

                    if (playerReader.MoveToAttribute("MaskIncrement"))
                        MaskIncrement = playerReader.Value;

                    if (playerReader.MoveToAttribute("MaxiCodeMode"))
                        MaxiCodeMode = (MaxiCodeModes)Enum.Parse(typeof(MaxiCodeModes), playerReader.Value);

                    if (playerReader.MoveToAttribute("MaxiCodeProcessTilde"))
                        MaxiCodeProcessTilde = bool.Parse(playerReader.Value);

                    if (playerReader.MoveToAttribute("MaxiCodeSymbolCount"))
                        MaxiCodeSymbolCount = int.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("MaxiCodeSymbolIndex"))
                        MaxiCodeSymbolIndex = int.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("MicroPdf417Version"))
                        MicroPdf417Version = (MicroPdf417Version)Enum.Parse(typeof(MicroPdf417Version), playerReader.Value);

                    if (playerReader.MoveToAttribute("MicroQRCodeVersion"))
                        MicroQRCodeVersion = (MicroQRCodeVersion)Enum.Parse(typeof(MicroQRCodeVersion), playerReader.Value);

                    if (playerReader.MoveToAttribute("MsiChecksum"))
                        MsiChecksum = (MsiChecksum)Enum.Parse(typeof(MsiChecksum), playerReader.Value);

                    // Pdf417AspectRatio is a double parsed with the invariant culture. The Pdf417
                    // row, column and segment values below are whole numbers and throw on a
                    // fractional text.
                    if (playerReader.MoveToAttribute("Pdf417AspectRatio"))
                        Pdf417AspectRatio = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("Pdf417ByteEncodingName"))
                        Pdf417ByteEncodingName = playerReader.Value;

                    if (playerReader.MoveToAttribute("Pdf417Columns"))
                        Pdf417Columns = int.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("Pdf417CompactionType"))
                        Pdf417CompactionType = (Pdf417CompactionType)Enum.Parse(typeof(Pdf417CompactionType), playerReader.Value);

                    if (playerReader.MoveToAttribute("Pdf417ErrorCorrectionLevel"))
                        Pdf417ErrorCorrectionLevel = (Pdf417ErrorCorrection)Enum.Parse(typeof(Pdf417ErrorCorrection), playerReader.Value);

                    if (playerReader.MoveToAttribute("Pdf417FileId"))
                        Pdf417FileId = playerReader.Value;

                    if (playerReader.MoveToAttribute("Pdf417Rows"))
                        Pdf417Rows = int.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("Pdf417SegmentCount"))
                        Pdf417SegmentCount = int.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("Pdf417SegmentIndex"))
                        Pdf417SegmentIndex = int.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("Pdf417Truncated"))
                        Pdf417Truncated = bool.Parse(playerReader.Value);

                    if (playerReader.MoveToAttribute("Pdf417ProcessTilde"))
                        Pdf417ProcessTilde = bool.Parse(playerReader.Value);

                    if (playerReader.MoveToAttribute("PharmacodeBarsSpacing"))
                        PharmacodeBarsSpacing = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("PharmacodeThickBarWidth"))
                        PharmacodeThickBarWidth = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("PharmacodeThinBarWidth"))
                        PharmacodeThinBarWidth = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    // The Planet and Postnet bar heights are read in exclusive branches keyed to
                    // the current Symbology. With Symbology Postnet, for example, the Planet
                    // height attributes are skipped even if present. With any other symbology,
                    // neither pair is read.
                    if (Symbology == BarcodeSymbology.Planet)
                    {
                        if (playerReader.MoveToAttribute("PlanetHeightShortBar"))
                            PlanetHeightShortBar = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);
                        
                        if (playerReader.MoveToAttribute("PlanetHeightTallBar"))
                            PlanetHeightTallBar = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (Symbology == BarcodeSymbology.Postnet)
                    {
                        if (playerReader.MoveToAttribute("PostnetHeightShortBar"))
                            PostnetHeightShortBar = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);
                        
                        if (playerReader.MoveToAttribute("PostnetHeightTallBar"))
                            PostnetHeightTallBar = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);
                    }

                    // The Postal4State attributes are read for every symbology, with no Symbology
                    // gate.
                    if (playerReader.MoveToAttribute("Postal4StateAddStartStopChar"))
                        Postal4StateAddStartStopChar = bool.Parse(playerReader.Value);

                    if (playerReader.MoveToAttribute("Postal4StateBarsSpacing"))
                        Postal4StateBarsSpacing = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("Postal4StateTrackerBarHeight"))
                        Postal4StateTrackerBarHeight = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("Postal4StateTrackerBarWidth"))
                        Postal4StateTrackerBarWidth = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    // The QR Code byte-encoding name is a raw string, while the encoding,
                    // error-correction level and version are parsed as enum names.
                    if (playerReader.MoveToAttribute("QRCodeByteEncodingName"))
                        QRCodeByteEncodingName = playerReader.Value;

                    if (playerReader.MoveToAttribute("QRCodeEncoding"))
                        QRCodeEncoding = (QRCodeEncoding)Enum.Parse(typeof(QRCodeEncoding), playerReader.Value);

                    if (playerReader.MoveToAttribute("QRCodeErrorCorrectionLevel"))
                        QRCodeErrorCorrectionLevel = (QRCodeErrorCorrectionLevel)Enum.Parse(typeof(QRCodeErrorCorrectionLevel), playerReader.Value);

                    if (playerReader.MoveToAttribute("QRCodeModuleSize"))
                        QRCodeModuleSize = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("QRCodeProcessTilde"))
                        QRCodeProcessTilde = bool.Parse(playerReader.Value);

                    if (playerReader.MoveToAttribute("QRCodeVersion"))
                        QRCodeVersion = (QRCodeVersion)Enum.Parse(typeof(QRCodeVersion), playerReader.Value);

                    // QuietZone is updated in place through ImportFromString on the object the
                    // property already holds.
                    if (playerReader.MoveToAttribute("QuietZone"))
                        QuietZone.ImportFromString(playerReader.Value);

                    // RotationAngle is parsed as an integer, so "90" works but "90.5" throws a
                    // FormatException.
                    if (playerReader.MoveToAttribute("RotationAngle"))
                        RotationAngle = int.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("SegmentsPerRow"))
                        SegmentsPerRow = int.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("Sizing"))
                        Sizing = (BarcodeSizing)Enum.Parse(typeof(BarcodeSizing), playerReader.Value);

                    if (playerReader.MoveToAttribute("TelepenEncoding"))
                        TelepenEncoding = (TelepenEncoding)Enum.Parse(typeof(TelepenEncoding), playerReader.Value);

                    // Text is decoded from _xHHHH_ escapes before it is assigned, like Code.
                    if (playerReader.MoveToAttribute("Text"))
                        Text = XmlConvert.DecodeName(playerReader.Value);

                    if (playerReader.MoveToAttribute("TextAlignment"))
                        TextAlignment = (BarcodeTextAlignment)Enum.Parse(typeof(BarcodeTextAlignment), playerReader.Value);

                    if (playerReader.MoveToAttribute("TextFont"))
                        TextFont.ImportFromString(playerReader.Value);

                    if (playerReader.MoveToAttribute("TextForeColor"))
                        TextForeColor = (Color)Enum.Parse(typeof(Color), playerReader.Value);

                    if (playerReader.MoveToAttribute("UpcESystem"))
                        UpcESystem = (UpcE)Enum.Parse(typeof(UpcE), playerReader.Value);

                    if (playerReader.MoveToAttribute("UseQuietZoneForText"))
                        UseQuietZoneForText = bool.Parse(playerReader.Value);

                    if (playerReader.MoveToAttribute("UspsFimPattern"))
                        UspsFimPattern = (FIM)Enum.Parse(typeof(FIM), playerReader.Value);

                    if (playerReader.MoveToAttribute("UspsHorizontalBarsCount"))
                        UspsHorizontalBarsCount = int.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    // HideIfEmpty is read as a plain bool and follows the same case-insensitive
                    // "true"/"false" rule as the other flags.
                    if (playerReader.MoveToAttribute("HideIfEmpty"))
                        HideIfEmpty = bool.Parse(playerReader.Value);

                    // This value is parsed as a single-precision float, unlike the other sizes
                    // here, which are doubles. "1.1" therefore becomes the nearest float, not the
                    // nearest double.
                    if (playerReader.MoveToAttribute("EanUpcMagnificationFactor"))
                        EanUpcMagnificationFactor = float.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("HibcUseIsoIec15434Encoding"))
                        HibcUseIsoIec15434Encoding = bool.Parse(playerReader.Value);

                    // Both format patterns are passed through XmlConvert.DecodeName, so escaped
                    // characters in them are restored before assignment.
                    if (playerReader.MoveToAttribute("CodeFormatPattern"))
                        CodeFormatPattern = XmlConvert.DecodeName(playerReader.Value);

                    if (playerReader.MoveToAttribute("TextFormatPattern"))
                        TextFormatPattern = XmlConvert.DecodeName(playerReader.Value);

                    if (playerReader.MoveToAttribute("HanXinCodeByteEncodingName"))
                        HanXinCodeByteEncodingName = playerReader.Value;

                    if (playerReader.MoveToAttribute("HanXinCodeEncoding"))
                        HanXinCodeEncoding = (HanXinCodeEncoding)Enum.Parse(typeof(HanXinCodeEncoding), playerReader.Value);

                    if (playerReader.MoveToAttribute("HanXinCodeErrorCorrectionLevel"))
                        HanXinCodeErrorCorrectionLevel = (HanXinCodeErrorCorrectionLevel)Enum.Parse(typeof(HanXinCodeErrorCorrectionLevel), playerReader.Value);

                    if (playerReader.MoveToAttribute("HanXinCodeVersion"))
                        HanXinCodeVersion = (HanXinCodeVersion)Enum.Parse(typeof(HanXinCodeVersion), playerReader.Value);

                    if (playerReader.MoveToAttribute("HanXinCodeModuleSize"))
                        HanXinCodeModuleSize = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("HanXinCodeProcessTilde"))
                        HanXinCodeProcessTilde = bool.Parse(playerReader.Value);

                    if (playerReader.MoveToAttribute("Itf14LeftHMark"))
                        Itf14LeftHMark = (ItfHmark)Enum.Parse(typeof(ItfHmark), playerReader.Value);

                    if (playerReader.MoveToAttribute("Itf14RightHMark"))
                        Itf14RightHMark = (ItfHmark)Enum.Parse(typeof(ItfHmark), playerReader.Value);

                    // ErrorBehavior must name a BarcodeErrorBehavior member exactly, including
                    // letter case, or Enum.Parse throws.
                    if (playerReader.MoveToAttribute("ErrorBehavior"))
                        ErrorBehavior = (BarcodeErrorBehavior)Enum.Parse(typeof(BarcodeErrorBehavior), playerReader.Value);

                    if (playerReader.MoveToAttribute("GS1DataStrictValidation"))
                        GS1DataStrictValidation = bool.Parse(playerReader.Value);

                    if (playerReader.MoveToAttribute("MaxiCodeDrawPixelBasedSymbol"))
                        MaxiCodeDrawPixelBasedSymbol = bool.Parse(playerReader.Value);

                    if (playerReader.MoveToAttribute("DotCodeModuleSize"))
                        DotCodeModuleSize = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("DotCodeProcessTilde"))
                        DotCodeProcessTilde = bool.Parse(playerReader.Value);

                    // DotCodeColumns and DotCodeRows are parsed with the current thread culture
                    // instead of the invariant one. For plain digit strings such as "12", the
                    // result is the same.
                    if (playerReader.MoveToAttribute("DotCodeColumns"))
                        DotCodeColumns = int.Parse(playerReader.Value);

                    if (playerReader.MoveToAttribute("DotCodeRows"))
                        DotCodeRows = int.Parse(playerReader.Value);

                    // DotCodeAspectRatio is kept as a string and is not parsed here.
                    if (playerReader.MoveToAttribute("DotCodeAspectRatio"))
                        DotCodeAspectRatio = playerReader.Value;

                    if (playerReader.MoveToAttribute("DotCodeModuleShape"))
                        DotCodeModuleShape = (DotCodeModuleShape)Enum.Parse(typeof(DotCodeModuleShape), playerReader.Value);

                    if (playerReader.MoveToAttribute("DataMatrixIncludeRectFormatsInAutoMode"))
                        DataMatrixIncludeRectFormatsInAutoMode = bool.Parse(playerReader.Value);

                    // The hex color strings are read after the named colors BackColor, BarColor,
                    // BorderColor, ForeColor and TextForeColor. When an element carries both forms
                    // of one color, the hex setter runs second.
                    if (playerReader.MoveToAttribute("BackColorHex"))
                        BackColorHex = playerReader.Value;

                    if (playerReader.MoveToAttribute("BarColorHex"))
                        BarColorHex = playerReader.Value;

                    if (playerReader.MoveToAttribute("ForeColorHex"))
                        ForeColorHex = playerReader.Value;

                    if (playerReader.MoveToAttribute("BorderColorHex"))
                        BorderColorHex = playerReader.Value;

                    if (playerReader.MoveToAttribute("TextForeColorHex"))
                        TextForeColorHex = playerReader.Value;

                    if (playerReader.MoveToAttribute("Code11TwoDigitsChecksum"))
                        Code11TwoDigitsChecksum = bool.Parse(playerReader.Value);

                    if (playerReader.MoveToAttribute("Tlc39MicroPdf417BarWidth"))
                        Tlc39MicroPdf417BarWidth = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("Tlc39MicroPdf417RowBarHeight"))
                        Tlc39MicroPdf417RowBarHeight = double.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    // The rectangular Micro QR Code version is a separate enum from
                    // MicroQRCodeVersion read earlier. Each is parsed from its own attribute.
                    if (playerReader.MoveToAttribute("RectMicroQRCodeVersion"))
                        RectMicroQRCodeVersion = (RectMicroQRCodeVersion)Enum.Parse(typeof(RectMicroQRCodeVersion), playerReader.Value);

                    if (playerReader.MoveToAttribute("RightToLeft"))
                        RightToLeft = bool.Parse(playerReader.Value);

                    if (playerReader.MoveToAttribute("PrintAsResidentElement"))
                        PrintAsResidentElement = bool.Parse(playerReader.Value);

                    if (playerReader.MoveToAttribute("QRCodeMask"))
                        QRCodeMask = (QRCodeMask)Enum.Parse(typeof(QRCodeMask), playerReader.Value);

                    if (playerReader.MoveToAttribute("CodeEncoding"))
                        CodeEncoding = (CodeEncoding)Enum.Parse(typeof(CodeEncoding), playerReader.Value);

                    // The art image pattern and logo image are stored as raw strings. This method
                    // does not interpret them.
                    if (playerReader.MoveToAttribute("ArtBarImagePattern"))
                        ArtBarImagePattern = playerReader.Value;

                    if (playerReader.MoveToAttribute("ArtLogoImage"))
                        ArtLogoImage = playerReader.Value;

                    if (playerReader.MoveToAttribute("ArtLogoImagePosition"))
                        ArtLogoImagePosition = (LogoPosition)Enum.Parse(typeof(LogoPosition), playerReader.Value);

                    // The logo percentage and opacity are parsed as integers with no range check
                    // here. Whatever whole number the attribute holds is passed to the setter.
                    if (playerReader.MoveToAttribute("ArtLogoImagePercentage"))
                        ArtLogoImagePercentage = int.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("ArtLogoImageOpacity"))
                        ArtLogoImageOpacity = int.Parse(playerReader.Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (playerReader.MoveToAttribute("ArtModuleShape"))
                        ArtModuleShape = (ArtModuleShape)Enum.Parse(typeof(ArtModuleShape), playerReader.Value);

                    if (playerReader.MoveToAttribute("ArtFinderShape"))
                        ArtFinderShape = (ArtFinderShape)Enum.Parse(typeof(ArtFinderShape), playerReader.Value);

                    // ReadOnly is read last, so it is assigned only after every other property
                    // from this element has been set.
                    if (playerReader.MoveToAttribute("ReadOnly"))
                        ReadOnly = bool.Parse(playerReader.Value);
                }
                else
                    throw new Exception(ThermalLabel.I18N.GetResourceString("BarcodeItem_IsNotInCorrectReadFormat") + "\n" + playerReader.Name + " - " + this.GetType().Name);
            }
            catch (Exception ex)
            {
                // This rethrows the caught exception object itself. Callers see the original
                // FormatException, ArgumentException, OverflowException or type-mismatch
                // Exception, not a wrapper.
                throw ex;
            }
        }   
    }
}
