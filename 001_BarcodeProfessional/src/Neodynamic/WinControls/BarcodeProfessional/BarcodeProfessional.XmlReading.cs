/*
 * Restores the barcode control's settings from an XML fragment by moving the reader through one
 * fixed sequence of child elements and assigning each parsed value straight to a property of this
 * object. ReadSettingsFromXml expects the reader at an outer element that wraps a second, named
 * element. It reads every child in a set order and then consumes both end tags. Element names are
 * not literals: they are fetched from ResourceStrings by integer key, so the XML must use the same
 * names in exactly this order. Text becomes values through bool.Parse, int.Parse, double and float
 * parsing under the invariant culture, Enum.Parse and Color.FromArgb. Any failure stops the read
 * part-way, with the properties read before it already changed.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace Neodynamic.WinControls.BarcodeProfessional
{
    public partial class BarcodeProfessional
    {
        /// <summary>
        /// Call this with the reader on, or just before, the wrapping element; ReadStartElement
        /// first calls MoveToContent, so a leading XML declaration, comments or whitespace are
        /// skipped. Each property is set as soon as its element is parsed. A setter that depends on
        /// another property therefore sees only the values assigned above it. An XmlException,
        /// FormatException or ArgumentException from any step leaves the control with a mix of
        /// newly loaded and earlier settings.
        /// </summary>
        private void ReadSettingsFromXml(XmlReader reader)
        {
            // Opens the outer element under whatever name it has, because no name is passed; the
            // last ReadEndElement at the bottom closes it.
            reader.ReadStartElement();
            // The named settings element must come next. ReadStartElement(name) throws
            // XmlException when the current element has a different name, and the same check
            // enforces the order of every child read below.
            reader.ReadStartElement(ResourceStrings.GetString(-1988590909));

            // This is the pattern for most settings: open the named child, take its text with
            // ReadString, parse it, then consume the end tag. ReadString returns an empty string
            // for an element without text. bool.Parse accepts only True or False, in any letter
            // case and with surrounding whitespace ignored, so an empty or misspelled value throws
            // FormatException here.
            reader.ReadStartElement(ResourceStrings.GetString(-1988578946));
            AddChecksum = bool.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988579060));
            AntiAlias = bool.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988579044));
            AutoSize = bool.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988579025));
            // int.Parse without a format provider uses the current culture, unlike the double
            // reads, which pin InvariantCulture. Plain digit strings such as 23 parse the same way
            // under either culture.
            AztecCodeErrorCorrection = int.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988563997));
            // This Enum.Parse overload matches member names case-sensitively and throws
            // ArgumentException for an unknown name. A numeric string is also accepted and cast,
            // even if no member has that value.
            AztecCodeFormat = (AztecCodeFormat)Enum.Parse(typeof(AztecCodeFormat), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988579122));
            // InvariantCulture fixes '.' as the decimal point, so 0.5 reads as 0.5 on any machine.
            // By contrast, 0,5 is taken as digits with a thousands separator and yields 5.
            AztecCodeModuleSize = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988579100));
            AztecCodeRune = int.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988579080));
            // This is the guarded form. When the element has text, ReadStartElement leaves the
            // reader on that text node, so HasValue is true and both the text and the end tag are
            // read. A self-closing element has no end tag of its own, and the reader has already
            // moved on to the following element, which has no value. Both reads are then skipped,
            // and the property keeps whatever value it had before.
            if (reader.HasValue)
            {
                // Byte-encoding names are stored as plain strings with no lookup here. An empty
                // element leaves the current name in place, and so does every other
                // ByteEncodingName read below.
                AztecCodeByteEncodingName = reader.ReadString();
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589300));
            if (reader.HasValue)
            {
                AztecCodeProcessTilde = bool.Parse(reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988579176));
            // The text is the signed 32-bit ARGB value, alpha in the top byte. So -16777216
            // (0xFF000000) gives opaque black, -1 gives opaque white and 0 gives fully transparent
            // black.
            BackColor = Color.FromArgb(int.Parse(reader.ReadString()));
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988579160));
            if (reader.HasValue)
            {
                // The padding text goes to ParseFromString on the current BarcodePadding object
                // rather than being assigned, so this never replaces that object. An empty element
                // leaves the existing padding as it is.
                BarcodePadding.ParseFromString(reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988579139));
            BarcodeUnit = (BarcodeUnit)Enum.Parse(typeof(BarcodeUnit), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988579245));
            BarColor = Color.FromArgb(int.Parse(reader.ReadString()));
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988579230));
            BarHeight = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988579214));
            BarRatio = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988579203));
            BarWidth = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988579316));
            BarWidthAdjustment = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988579291));
            BearerBarStyle = (BearerBarStyle)Enum.Parse(typeof(BearerBarStyle), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988579266));
            BearerBarWidth = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988587565));
            BorderColor = Color.FromArgb(int.Parse(reader.ReadString()));
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988587551));
            BorderWidth = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988587529));
            BottomMargin = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988587638));
            // The start and stop characters share the CodabarStartStopChar type, so both elements
            // are parsed against the same set of member names.
            CodabarStartChar = (CodabarStartStopChar)Enum.Parse(typeof(CodabarStartStopChar), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988587619));
            CodabarStopChar = (CodabarStartStopChar)Enum.Parse(typeof(CodabarStartStopChar), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988575616));
            // Unlike the guarded reads, which keep the old value, an empty element here clears
            // Code to an empty string, so no previously loaded code survives a blank entry.
            if (!reader.HasValue)
            {
                Code = string.Empty;
            }
            else
            {
                Code = reader.ReadString();
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988587593));
            Code128CharSet = (Code128)Enum.Parse(typeof(Code128), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988587704));
            Code16kMode = (Code16k)Enum.Parse(typeof(Code16k), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988587682));
            CodeAlignment = (Alignment)Enum.Parse(typeof(Alignment), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988587662));
            DataMatrixEncoding = (DataMatrixEncoding)Enum.Parse(typeof(DataMatrixEncoding), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988571346));
            DataMatrixFormat = (DataMatrixFormat)Enum.Parse(typeof(DataMatrixFormat), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988587765));
            DataMatrixModuleSize = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988587738));
            // This tilde flag uses the unguarded form, so an empty element throws FormatException
            // instead of keeping the current value.
            DataMatrixProcessTilde = bool.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988589488));
            if (reader.HasValue)
            {
                DataMatrixByteEncodingName = reader.ReadString();
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988587837));
            DisplayChecksum = bool.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988587819));
            DisplayCode = bool.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988587895));
            DisplayStartStopChar = bool.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988587797));
            DisplayLightMarginIndicator = bool.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988587841));
            // This follows the same clearing rule as Code: an empty element sets the supplement
            // code to an empty string rather than leaving it unchanged.
            if (!reader.HasValue)
            {
                EanUpcSupplementCode = string.Empty;
            }
            else
            {
                EanUpcSupplementCode = reader.ReadString();
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988587868));
            EanUpcSupplement = (Supplement)Enum.Parse(typeof(Supplement), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988587942));
            EanUpcSupplementSeparation = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988587909));
            EanUpcSupplementTopMargin = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588005));
            Extended = bool.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988587990));
            // The font is spread over three consecutive elements (name, size, style). They are
            // held in locals until all three are read, because a Font is built in a single
            // constructor call. The same locals are reused later for TextFont.
            string fontName = reader.ReadString();
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988587974));
            // The size is a float parsed in the invariant culture. The Font constructor below
            // throws ArgumentException if the size is zero or negative.
            float fontSize = float.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588086));
            // FontStyle is a flags enum, so a combined value written as Bold, Italic parses to
            // both bits, and Regular is 0.
            FontStyle fontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), reader.ReadString());
            reader.ReadEndElement();

            // A new Font object is assigned on each load. Its size is taken in points, the default
            // unit of this constructor.
            Font = new Font(fontName, fontSize, fontStyle);

            reader.ReadStartElement(ResourceStrings.GetString(-1988588069));
            ForeColor = Color.FromArgb(int.Parse(reader.ReadString()));
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588053));
            GuardBar = bool.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588038));
            GuardBarHeight = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588145));
            // Height and Width are whole numbers, so a value such as 120.5 fails int.Parse with
            // FormatException rather than being rounded.
            Height = int.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588179));
            if (!reader.HasValue)
            {
                EanUpcSupplementCode = string.Empty;
            }
            else
            {
                EanUpcSupplementCode = reader.ReadString();
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988588136));
            HibcFormatHumanReadableText = bool.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588098));
            // HumanReadableText is assigned only when the element has text. An empty element
            // leaves the current value, unlike Code and Text, which are cleared.
            if (reader.HasValue)
            {
                HumanReadableText = reader.ReadString();
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988588202));
            Isbt128DataStructure = (Isbt128DataStructure)Enum.Parse(typeof(Isbt128DataStructure), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588278));
            MaxiCodeMode = (MaxiCodeModes)Enum.Parse(typeof(MaxiCodeModes), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588263));
            MaxiCodeProcessTilde = bool.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588236));
            // Symbol count is assigned before symbol index, so any index setter that consults the
            // count sees the newly loaded count.
            MaxiCodeSymbolCount = int.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588334));
            MaxiCodeSymbolIndex = int.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988583322));
            MicroPdf417Version = (MicroPdf417Version)Enum.Parse(typeof(MicroPdf417Version), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988575264));
            MicroQRCodeVersion = (MicroQRCodeVersion)Enum.Parse(typeof(MicroQRCodeVersion), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588312));
            Monochrome = bool.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588295));
            MsiChecksum = (MsiChecksum)Enum.Parse(typeof(MsiChecksum), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588401));
            // When this element is empty, Pdf417FileId falls back to a string taken from
            // ResourceStrings instead of staying unchanged or becoming empty.
            if (!reader.HasValue)
            {
                Pdf417FileId = ResourceStrings.GetString(-1988563164);
            }
            else
            {
                Pdf417FileId = reader.ReadString();
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988588382));
            // Segment count again precedes segment index, so the index is set after the count has
            // been loaded.
            Pdf417SegmentCount = int.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588357));
            Pdf417SegmentIndex = int.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988576349));
            Pdf417AspectRatio = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988564061));
            Pdf417Columns = int.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588464));
            Pdf417CompactionType = (Pdf417CompactionType)Enum.Parse(typeof(Pdf417CompactionType), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588433));
            Pdf417ErrorCorrectionLevel = (Pdf417ErrorCorrection)Enum.Parse(typeof(Pdf417ErrorCorrection), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988564041));
            Pdf417Rows = int.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588532));
            Pdf417Truncated = bool.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588506));
            if (reader.HasValue)
            {
                Pdf417ByteEncodingName = reader.ReadString();
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988588605));
            PharmacodeBarsSpacing = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588577));
            PharmacodeThickBarWidth = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588551));
            PharmacodeThinBarWidth = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588646));
            PlanetHeightShortBar = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588623));
            PlanetHeightTallBar = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588721));
            PostnetHeightShortBar = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588693));
            PostnetHeightTallBar = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588794));
            Postal4StateBarsSpacing = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588768));
            Postal4StateTrackerBarHeight = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588857));
            Postal4StateTrackerBarWidth = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588827));
            Postal4StateAddStartStopChar = bool.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588920));
            if (reader.HasValue)
            {
                QRCodeByteEncodingName = reader.ReadString();
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988588891));
            QRCodeEncoding = (QRCodeEncoding)Enum.Parse(typeof(QRCodeEncoding), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988583297));
            QRCodeErrorCorrectionLevel = (QRCodeErrorCorrectionLevel)Enum.Parse(typeof(QRCodeErrorCorrectionLevel), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588866));
            QRCodeVersion = (QRCodeVersion)Enum.Parse(typeof(QRCodeVersion), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588974));
            QRCodeModuleSize = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988589272));
            // This tilde flag is guarded, like the Aztec one and unlike the DataMatrix and
            // MaxiCode flags above, so an empty element leaves it unchanged instead of throwing.
            if (reader.HasValue)
            {
                QRCodeProcessTilde = bool.Parse(reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988588955));
            QuietZoneWidth = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988588930));
            Rotate = (Rotate)Enum.Parse(typeof(Rotate), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988589045));
            // Symbology is assigned after most of the symbology-specific settings above, so those
            // values are already in place when it changes.
            Symbology = (Symbology)Enum.Parse(typeof(Symbology), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988567242));
            SegmentsPerRow = int.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988589029));
            TelepenEncoding = (TelepenEncoding)Enum.Parse(typeof(TelepenEncoding), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988575601));
            // Text follows the clearing rule: an empty element sets it to string.Empty.
            if (!reader.HasValue)
            {
                Text = string.Empty;
            }
            else
            {
                Text = reader.ReadString();
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589011));
            TextAlignment = (Alignment)Enum.Parse(typeof(Alignment), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988589119));
            // The three font locals are overwritten with the text font's parts. The first Font was
            // already built from the earlier values, so reusing the locals does not affect it.
            fontName = reader.ReadString();
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988589099));
            fontSize = float.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988589079));
            fontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), reader.ReadString());
            reader.ReadEndElement();

            TextFont = new Font(fontName, fontSize, fontStyle);

            reader.ReadStartElement(ResourceStrings.GetString(-1988589182));
            // This uses the same ARGB-integer form as ForeColor and is assigned after TextFont has
            // been built.
            TextForeColor = Color.FromArgb(int.Parse(reader.ReadString()));
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988589162));
            TopMargin = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988589146));
            UpcESystem = (UpcE)Enum.Parse(typeof(UpcE), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988589129));
            UseQuietZoneForText = bool.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988589235));
            UspsFimPattern = (FIM)Enum.Parse(typeof(FIM), reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988589210));
            UspsHorizontalBarsCount = int.Parse(reader.ReadString());
            reader.ReadEndElement();

            reader.ReadStartElement(ResourceStrings.GetString(-1988589312));
            // Width follows the same whole-number rule as Height.
            Width = int.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            reader.ReadEndElement();

            // From here to the end, every setting uses the guarded form, so an empty element keeps
            // the property's current value. Each element must still be present and in this order,
            // because ReadStartElement throws on a missing or out-of-order name.
            reader.ReadStartElement(ResourceStrings.GetString(-1988589375));
            if (reader.HasValue)
            {
                DataMatrixFileId = reader.ReadString();
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589352));
            if (reader.HasValue)
            {
                DataMatrixSymbolCount = int.Parse(reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589324));
            if (reader.HasValue)
            {
                DataMatrixSymbolIndex = int.Parse(reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589424));
            if (reader.HasValue)
            {
                // The character height is parsed as a double, while the widths and spacing that
                // follow are stored as raw strings. Whatever format those strings carry is
                // interpreted by their setters, not by this method.
                MICRCharHeight = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589403));
            if (reader.HasValue)
            {
                MICRCharWidths = reader.ReadString();
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589378));
            if (reader.HasValue)
            {
                MICRCharSpacing = reader.ReadString();
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589455));
            if (reader.HasValue)
            {
                EanUpcAutoBWAfor1278DigitsEnabled = bool.Parse(reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589543));
            if (reader.HasValue)
            {
                // The magnification factor is a float rather than a double, parsed in the
                // invariant culture, so 1.25 reads the same on every machine.
                EanUpcMagnificationFactor = float.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589511));
            if (reader.HasValue)
            {
                HibcUseIsoIec15434Encoding = bool.Parse(reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589602));
            if (reader.HasValue)
            {
                SnapsToDevicePixels = bool.Parse(reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589580));
            if (reader.HasValue)
            {
                HanXinCodeByteEncodingName = reader.ReadString();
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589675));
            if (reader.HasValue)
            {
                HanXinCodeEncoding = (HanXinCodeEncoding)Enum.Parse(typeof(HanXinCodeEncoding), reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589646));
            if (reader.HasValue)
            {
                HanXinCodeErrorCorrectionLevel = (HanXinCodeErrorCorrectionLevel)Enum.Parse(typeof(HanXinCodeErrorCorrectionLevel), reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988569380));
            if (reader.HasValue)
            {
                // The HanXin encoding, error correction level and version are enums, each parsed
                // only when its own element has text.
                HanXinCodeVersion = (HanXinCodeVersion)Enum.Parse(typeof(HanXinCodeVersion), reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589737));
            if (reader.HasValue)
            {
                HanXinCodeModuleSize = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589710));
            if (reader.HasValue)
            {
                HanXinCodeProcessTilde = bool.Parse(reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589809));
            if (reader.HasValue)
            {
                // The left and right marks share the ItfHmark type and are parsed from two
                // separate elements.
                Itf14LeftHMark = (ItfHmark)Enum.Parse(typeof(ItfHmark), reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589792));
            if (reader.HasValue)
            {
                Itf14RightHMark = (ItfHmark)Enum.Parse(typeof(ItfHmark), reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589766));
            if (reader.HasValue)
            {
                // The bar pattern and logo image are read as strings and handed to their
                // properties unchanged, with no decoding in this method.
                ArtBarImagePattern = reader.ReadString();
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589869));
            if (reader.HasValue)
            {
                ArtLogoImage = reader.ReadString();
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589850));
            if (reader.HasValue)
            {
                // Opacity and percentage are whole numbers parsed in the current culture, so a
                // value like 50.0 fails int.Parse.
                ArtLogoImageOpacity = int.Parse(reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589828));
            if (reader.HasValue)
            {
                ArtLogoImagePercentage = int.Parse(reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589927));
            if (reader.HasValue)
            {
                ArtLogoImagePosition = (LogoPosition)Enum.Parse(typeof(LogoPosition), reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589900));
            if (reader.HasValue)
            {
                MaxiCodeDrawPixelBasedSymbol = bool.Parse(reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589989));
            if (reader.HasValue)
            {
                GS1DataStrictValidation = bool.Parse(reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988589963));
            if (reader.HasValue)
            {
                DotCodeModuleSize = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590067));
            if (reader.HasValue)
            {
                DotCodeProcessTilde = bool.Parse(reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988572109));
            if (reader.HasValue)
            {
                // DotCode columns are assigned before rows.
                DotCodeColumns = int.Parse(reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988572220));
            if (reader.HasValue)
            {
                DotCodeRows = int.Parse(reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590037));
            if (reader.HasValue)
            {
                // The DotCode aspect ratio is kept as a string, unlike Pdf417AspectRatio, which is
                // parsed as a double.
                DotCodeAspectRatio = reader.ReadString();
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590144));
            if (reader.HasValue)
            {
                DotCodeModuleShape = (DotCodeModuleShape)Enum.Parse(typeof(DotCodeModuleShape), reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590119));
            if (reader.HasValue)
            {
                FitProportional = bool.Parse(reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590093));
            if (reader.HasValue)
            {
                BorderRadius = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590202));
            if (reader.HasValue)
            {
                DataMatrixIncludeRectFormatsInAutoMode = bool.Parse(reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590403));
            if (reader.HasValue)
            {
                Pharmacode2DTriggerMark = (Pharmacode2DTriggerMark)Enum.Parse(typeof(Pharmacode2DTriggerMark), reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590429));
            if (reader.HasValue)
            {
                Pharmacode2DColorFields = (Pharmacode2DColorFields)Enum.Parse(typeof(Pharmacode2DColorFields), reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590157));
            if (reader.HasValue)
            {
                // Each of the eight colour fields uses the ARGB-integer form described for
                // BackColor and is guarded on its own, so any one of them can be left empty while
                // the others are loaded.
                Pharmacode2DColorField1 = Color.FromArgb(int.Parse(reader.ReadString()));
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590259));
            if (reader.HasValue)
            {
                Pharmacode2DColorField2 = Color.FromArgb(int.Parse(reader.ReadString()));
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590225));
            if (reader.HasValue)
            {
                Pharmacode2DColorField3 = Color.FromArgb(int.Parse(reader.ReadString()));
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590327));
            if (reader.HasValue)
            {
                Pharmacode2DColorField4 = Color.FromArgb(int.Parse(reader.ReadString()));
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590293));
            if (reader.HasValue)
            {
                Pharmacode2DColorField5 = Color.FromArgb(int.Parse(reader.ReadString()));
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590395));
            if (reader.HasValue)
            {
                Pharmacode2DColorField6 = Color.FromArgb(int.Parse(reader.ReadString()));
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590361));
            if (reader.HasValue)
            {
                Pharmacode2DColorField7 = Color.FromArgb(int.Parse(reader.ReadString()));
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590463));
            if (reader.HasValue)
            {
                Pharmacode2DColorField8 = Color.FromArgb(int.Parse(reader.ReadString()));
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590497));
            if (reader.HasValue)
            {
                ChannelCode = int.Parse(reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590591));
            if (reader.HasValue)
            {
                JABCodeModuleSize = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590483));
            if (reader.HasValue)
            {
                // These JABCode counts pass InvariantCulture to int.Parse, as Height and Width do,
                // unlike the other integer reads here.
                JABCodeColors = int.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590567));
            if (reader.HasValue)
            {
                JABCodeSymbolCount = int.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988580665));
            if (reader.HasValue)
            {
                // The ECC level, symbol position and symbol version are stored as the raw element
                // text, without parsing.
                JABCodeSymbolEccLevel = reader.ReadString();
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590538));
            if (reader.HasValue)
            {
                JABCodeSymbolPosition = reader.ReadString();
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988580578));
            if (reader.HasValue)
            {
                JABCodeSymbolVersion = reader.ReadString();
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590638));
            if (reader.HasValue)
            {
                Code11TwoDigitsChecksum = bool.Parse(reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590612));
            if (reader.HasValue)
            {
                Tlc39MicroPdf417BarWidth = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590705));
            if (reader.HasValue)
            {
                Tlc39MicroPdf417RowBarHeight = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590670));
            if (reader.HasValue)
            {
                RectMicroQRCodeVersion = (RectMicroQRCodeVersion)Enum.Parse(typeof(RectMicroQRCodeVersion), reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590769));
            if (reader.HasValue)
            {
                UltracodeModuleSize = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590747));
            if (reader.HasValue)
            {
                UltracodeErrorCorrection = (UltracodeErrorCorrection)Enum.Parse(typeof(UltracodeErrorCorrection), reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590844));
            if (reader.HasValue)
            {
                QRCodeMask = (QRCodeMask)Enum.Parse(typeof(QRCodeMask), reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590827));
            if (reader.HasValue)
            {
                ArtModuleShape = (ArtModuleShape)Enum.Parse(typeof(ArtModuleShape), reader.ReadString());
                reader.ReadEndElement();
            }

            reader.ReadStartElement(ResourceStrings.GetString(-1988590802));
            if (reader.HasValue)
            {
                ArtFinderShape = (ArtFinderShape)Enum.Parse(typeof(ArtFinderShape), reader.ReadString());
                reader.ReadEndElement();
            }

            // Closes the named settings element opened at the top. The reader must be exactly on
            // its end tag, so an extra trailing child element makes ReadEndElement throw
            // XmlException.
            reader.ReadEndElement();
            // Closes the outer element and leaves the reader after it, ready for whatever the
            // caller reads next.
            reader.ReadEndElement();
        }
    }
}
