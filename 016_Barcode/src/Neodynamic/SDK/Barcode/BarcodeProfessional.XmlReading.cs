/*
 * Restores a barcode's settings from XML that holds one element per setting, nested inside a
 * BarcodeProfessional element under a root element of any name. LoadFromXml walks the reader
 * forward once, converts each element's text with Boolean, Int32, Double, Single or Enum parsing,
 * and assigns the result through the public properties. Every property setter therefore runs, with
 * its range checks and its effects on other settings. A later assignment can change or throw on
 * values set earlier, so the read order matters for more than matching the written order. When the
 * method returns, the reader is past the root element's end tag.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace Neodynamic.SDK.Barcode{
	/// <summary>
	/// Represents a Barcode that encapsulates all methods that can be typically called when generating and rendering barcodes.
	/// </summary>
	public partial class BarcodeProfessional:ISerializable, IXmlSerializable, IDisposable, ICloneable{
		#region Private Members

		/// <summary>
		/// Reads every barcode setting from one fixed sequence of XML elements. ReadStartElement
		/// throws XmlException when the next element has a different name, so the order of reads
		/// here must match the order the document was written in. Reordering or removing a read
		/// makes every existing document fail to load. Element names come from the Property enum
		/// through ToString, so renaming a Property member also changes the name expected here.
		/// Nothing is caught: a parse failure partway leaves the properties already assigned with
		/// their loaded values and the rest with their previous ones.
		/// </summary>
		void LoadFromXml(XmlReader xReader){
			// Accepts a root element of any name. Like every ReadStartElement here, it first skips
			// the XML declaration, comments and whitespace through MoveToContent.
			xReader.ReadStartElement();
			// Then the element that WriteProperties wraps every property element in; it and the root
			// are closed by the two ReadEndElement calls at the very end.
			xReader.ReadStartElement("BarcodeProfessional");
			// A required element takes three calls: ReadStartElement steps onto its text,
			// ReadString returns that text, and ReadEndElement consumes the end tag and leaves the
			// reader on the next element. Any exception from a parse or from a property setter
			// leaves LoadFromXml at that point.
			xReader.ReadStartElement(Property.AddChecksum.ToString());
				// Boolean.Parse accepts only "True" or "False" in any letter case, with
				// surrounding whitespace allowed. "1", "yes" or empty text throw FormatException.
				// Elements read without a HasValue check must always hold text.
				AddChecksum = Boolean.Parse(xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.AntiAlias.ToString());
				AntiAlias = Boolean.Parse(xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.AutoSize.ToString());
				AutoSize = Boolean.Parse(xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.AztecCodeErrorCorrection.ToString());
				// Int32.Parse accepts surrounding whitespace and a leading sign. It rejects a
				// decimal such as "2.0" with FormatException, and a value beyond the Int32 range
				// such as "3000000000" with OverflowException.
				AztecCodeErrorCorrection = Int32.Parse(xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.AztecCodeFormat.ToString());
				// Enum.Parse is case-sensitive and accepts a member name or a numeric string. A
				// numeric string is accepted even when no member has that value.
				AztecCodeFormat = (AztecCodeFormat)Enum.Parse(typeof(AztecCodeFormat), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.AztecCodeModuleSize.ToString());
				// Doubles are parsed with the invariant culture, so a stored "0.0104" reads the
				// same on a machine whose decimal separator is a comma. The stored text must use
				// "." as the separator.
				AztecCodeModuleSize = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.AztecCodeRune.ToString());
				// Both Aztec integers are parsed the same way and passed to their setters, with no
				// range check in this method.
				AztecCodeRune = Int32.Parse(xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.AztecCodeByteEncodingName.ToString());
			// Pattern used for optional values. An element written as <Name/> has no end tag, and
			// ReadStartElement on it already leaves the reader on the following element, so
			// HasValue is false and ReadEndElement must be skipped. An element written as
			// <Name></Name> instead leaves the reader on its end tag, which the next
			// ReadStartElement does not skip, so an empty value has to be written self-closing.
			// When the element is empty the property keeps whatever value it had before loading.
			if (xReader.HasValue){
				// The property setter passes the string to the engine with no check of its own, so
				// any text loads here without an exception, including a name no encoding lookup
				// knows.
				AztecCodeByteEncodingName = xReader.ReadString();
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.AztecCodeProcessTilde.ToString());
			if (xReader.HasValue){
				// This property and QRCodeProcessTilde both read and write the engine's single
				// tilde-processing flag. If the QRCodeProcessTilde element further down holds
				// text, its value replaces the one assigned here.
				AztecCodeProcessTilde = Boolean.Parse(xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.BackColor.ToString());
				// Colours are stored as the signed 32-bit ARGB value with alpha in the top byte,
				// so opaque colours are negative: opaque black is -16777216 (0xFF000000) and
				// opaque white is -1. This Int32.Parse, like the other Int32 reads without a
				// culture argument, uses the current culture's number format.
				BackColor = System.Drawing.Color.FromArgb(Int32.Parse(xReader.ReadString()));
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.BarcodePadding.ToString());
			if (xReader.HasValue){
				// Padding is applied through FromString on the current BarcodePadding, not by
				// assigning a new value.
				BarcodePadding.ParseMargins(xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.BarcodeUnit.ToString());
				// The unit is set before BarHeight, BarWidth, Height, Width and the other lengths
				// read below, so each of those lengths is assigned after the loaded unit is
				// already stored.
				BarcodeUnit = (BarcodeUnit)Enum.Parse(typeof(BarcodeUnit), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.BarColor.ToString());
				BarColor = System.Drawing.Color.FromArgb(Int32.Parse(xReader.ReadString()));
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.BarHeight.ToString());
				// With the invariant culture a comma is a thousands separator, and Double.Parse
				// accepts it by default. A value written as "0,5" therefore loads as 5, not 0.5,
				// and raises no exception. Exponent forms such as "5E-1" are accepted as well.
				BarHeight = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.BarRatio.ToString());
				BarRatio = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();

			xReader.ReadStartElement(Property.BarWidth.ToString());
				BarWidth = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.BarWidthAdjustment.ToString());
				BarWidthAdjustment = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.BearerBarStyle.ToString());
				BearerBarStyle = (BearerBarStyle)Enum.Parse(typeof(BearerBarStyle), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.BearerBarWidth.ToString());
				BearerBarWidth = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();

			xReader.ReadStartElement(Property.BorderColor.ToString());
				BorderColor = System.Drawing.Color.FromArgb(Int32.Parse(xReader.ReadString()));
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.BorderWidth.ToString());
				BorderWidth = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.BottomMargin.ToString());
				BottomMargin = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.CodabarStartChar.ToString());
				// Start and stop characters are parsed into the same CodabarStartStopChar enum, so
				// any member name that is valid for one element is valid for the other.
				CodabarStartChar = (CodabarStartStopChar)Enum.Parse(typeof(CodabarStartStopChar), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.CodabarStopChar.ToString());
				CodabarStopChar = (CodabarStartStopChar)Enum.Parse(typeof(CodabarStartStopChar), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.Code.ToString());
			// An empty Code element clears the code to an empty string instead of keeping the
			// previous value, unlike most optional elements.
			if (!xReader.HasValue){
				Code = string.Empty;
			}
			else{
				// The code text is assigned exactly as read, including any leading or trailing
				// whitespace inside the element, because nothing trims it before the setter.
				Code = xReader.ReadString();
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.Code128CharSet.ToString());
				Code128CharSet = (Code128)Enum.Parse(typeof(Code128), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.Code16kMode.ToString());
				Code16kMode = (Code16k)Enum.Parse(typeof(Code16k), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.CodeAlignment.ToString());
				// This element and TextAlignment further down are both parsed into the Alignment
				// enum, so both accept the same member names.
				CodeAlignment = (Alignment)Enum.Parse(typeof(Alignment), xReader.ReadString());
			xReader.ReadEndElement();


			xReader.ReadStartElement(Property.DataMatrixEncoding.ToString());
				// The DataMatrix settings are split in two groups. Encoding, format, module size,
				// tilde flag and byte encoding name are read here; file id, symbol count and
				// symbol index come much later, after Width.
				DataMatrixEncoding = (DataMatrixEncoding)Enum.Parse(typeof(DataMatrixEncoding), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.DataMatrixFormat.ToString());
				DataMatrixFormat = (DataMatrixFormat)Enum.Parse(typeof(DataMatrixFormat), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.DataMatrixModuleSize.ToString());
				DataMatrixModuleSize = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.DataMatrixProcessTilde.ToString());
			if (xReader.HasValue){
				DataMatrixProcessTilde = Boolean.Parse(xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.DataMatrixByteEncodingName.ToString());
			if (xReader.HasValue){
				// Unlike the other encoding names, this setter checks the value with
				// Encoding.GetEncoding, first as a name and then as a numeric code page. "utf-8"
				// and "65001" both load, while an unrecognised name throws ArgumentException and
				// stops the load at this element.
				DataMatrixByteEncodingName = xReader.ReadString();
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.DisplayChecksum.ToString());
				DisplayChecksum = Boolean.Parse(xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.DisplayCode.ToString());
				DisplayCode = Boolean.Parse(xReader.ReadString());
			xReader.ReadEndElement();

			xReader.ReadStartElement(Property.DisplayStartStopChar.ToString());
				DisplayStartStopChar = Boolean.Parse(xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.DisplayLightMarginIndicator.ToString());
				DisplayLightMarginIndicator = Boolean.Parse(xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.EanUpcSupplementCode.ToString());
			// An empty supplement code becomes "0", not an empty string.
			if (!xReader.HasValue){
				EanUpcSupplementCode = "0";
			}
			else{
				EanUpcSupplementCode = xReader.ReadString();
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.EanUpcSupplement.ToString());
				// The supplement type is read after the supplement code, so the code is assigned
				// while the instance still holds its previous supplement setting.
				EanUpcSupplement = (Supplement)Enum.Parse(typeof(Supplement), xReader.ReadString());
			xReader.ReadEndElement();

			xReader.ReadStartElement(Property.EanUpcSupplementSeparation.ToString());
				EanUpcSupplementSeparation = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.EanUpcSupplementTopMargin.ToString());
				EanUpcSupplementTopMargin = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.Extended.ToString());
				Extended = Boolean.Parse(xReader.ReadString());
			xReader.ReadEndElement();
			// The main font is stored as three elements with literal names rather than Property
			// names. The Font is built only after all three have been read.
			xReader.ReadStartElement("FontName");
			string fontName = xReader.ReadString();
			xReader.ReadEndElement();
			xReader.ReadStartElement("FontSize");
			// The size is in points, because the three-argument Font constructor used below
			// measures the em size in points. A stored "8.25" gives an 8.25-point font whatever
			// the machine's locale.
			float fontSize = Single.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement("FontStyle");
			// FontStyle is a flags enum, so a combined style stored as "Bold, Italic" is parsed
			// back into both flags.
			FontStyle fontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), xReader.ReadString());
			xReader.ReadEndElement();
			// The Font constructor throws ArgumentException for a size of zero or less.
			Font = new System.Drawing.Font(fontName, fontSize, fontStyle);

			// ForeColor uses the same signed ARGB form as BackColor. A colour whose alpha byte is
			// zero is stored as a non-negative number: Color.Transparent, with ARGB 0x00FFFFFF, is
			// stored as 16777215.
			xReader.ReadStartElement(Property.ForeColor.ToString());
				ForeColor = System.Drawing.Color.FromArgb(Int32.Parse(xReader.ReadString()));
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.GuardBar.ToString());
				GuardBar = Boolean.Parse(xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.GuardBarHeight.ToString());
				GuardBarHeight = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.Height.ToString());
				// Height is loaded before Rotate, and the Rotate setter below can swap Width and
				// Height. This value therefore may not be the Height left when the load ends.
				Height = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.HibcFormatCode.ToString());

			if (xReader.HasValue){
				EanUpcSupplementCode = xReader.ReadString();
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.HibcFormatHumanReadableText.ToString());
				HibcFormatHumanReadableText = Boolean.Parse(xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.HumanReadableText.ToString());
			if (xReader.HasValue){
				// An empty HumanReadableText element leaves the previous value in place instead of
				// clearing it, unlike the Code and Text elements.
				HumanReadableText = xReader.ReadString();
				xReader.ReadEndElement();
			}
			
			xReader.ReadStartElement(Property.Isbt128DataStructure.ToString());
				Isbt128DataStructure = (Isbt128DataStructure)Enum.Parse(typeof(Isbt128DataStructure), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.MaxiCodeMode.ToString());
				MaxiCodeMode = (MaxiCodeModes)Enum.Parse(typeof(MaxiCodeModes), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.MaxiCodeProcessTilde.ToString());
				MaxiCodeProcessTilde = Boolean.Parse(xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.MaxiCodeSymbolCount.ToString());
				// The symbol count is assigned before the symbol index. The Pdf417 segment pair
				// and the DataMatrix symbol pair further down use the same order.
				MaxiCodeSymbolCount = Int32.Parse(xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.MaxiCodeSymbolIndex.ToString());
				MaxiCodeSymbolIndex = Int32.Parse(xReader.ReadString());
			xReader.ReadEndElement();

			xReader.ReadStartElement(Property.MicroPdf417Version.ToString());
				MicroPdf417Version = (MicroPdf417Version)Enum.Parse(typeof(MicroPdf417Version), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.MicroQRCodeVersion.ToString());
				MicroQRCodeVersion = (MicroQRCodeVersion)Enum.Parse(typeof(MicroQRCodeVersion), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.Monochrome.ToString());
				Monochrome = Boolean.Parse(xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.MsiChecksum.ToString());
				MsiChecksum = (MsiChecksum)Enum.Parse(typeof(MsiChecksum), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.Pdf417FileId.ToString());
			// An empty file id becomes "0", as with the supplement code.
			if (!xReader.HasValue){
				Pdf417FileId = "0";
			}
			else{
				Pdf417FileId = xReader.ReadString();
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.Pdf417SegmentCount.ToString());
				Pdf417SegmentCount = Int32.Parse(xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.Pdf417SegmentIndex.ToString());
				Pdf417SegmentIndex = Int32.Parse(xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.Pdf417AspectRatio.ToString());
				Pdf417AspectRatio = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.Pdf417Columns.ToString());
				Pdf417Columns = Int32.Parse(xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.Pdf417CompactionType.ToString());
				Pdf417CompactionType = (Pdf417CompactionType)Enum.Parse(typeof(Pdf417CompactionType), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.Pdf417ErrorCorrectionLevel.ToString());
				Pdf417ErrorCorrectionLevel = (Pdf417ErrorCorrection)Enum.Parse(typeof(Pdf417ErrorCorrection), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.Pdf417Rows.ToString());
				Pdf417Rows = Int32.Parse(xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.Pdf417Truncated.ToString());
				Pdf417Truncated = Boolean.Parse(xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.Pdf417ByteEncodingName.ToString());
			if (xReader.HasValue){
				// As with the Aztec name, the property passes this text to the engine with no
				// validation of its own.
				Pdf417ByteEncodingName = xReader.ReadString();
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.PharmacodeBarsSpacing.ToString());
				PharmacodeBarsSpacing = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.PharmacodeThickBarWidth.ToString());
				PharmacodeThickBarWidth = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.PharmacodeThinBarWidth.ToString());
				PharmacodeThinBarWidth = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.PlanetHeightShortBar.ToString());
				PlanetHeightShortBar = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.PlanetHeightTallBar.ToString());
				PlanetHeightTallBar = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.PostnetHeightShortBar.ToString());
				PostnetHeightShortBar = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.PostnetHeightTallBar.ToString());
				// The PostnetHeightTallBar setter accepts only values greater than zero. A stored
				// "0", "-1" or "NaN" throws ArgumentException here and ends the load, with every
				// setting above already applied.
				PostnetHeightTallBar = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.Postal4StateBarsSpacing.ToString());
				// Each of the three Postal4State sizes rejects zero, negative and NaN values in
				// its setter. If any of these elements holds "0", the load stops with an
				// ArgumentException.
				Postal4StateBarsSpacing = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.Postal4StateTrackerBarHeight.ToString());
				Postal4StateTrackerBarHeight = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.Postal4StateTrackerBarWidth.ToString());
				Postal4StateTrackerBarWidth = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.Postal4StateAddStartStopChar.ToString());
				Postal4StateAddStartStopChar = Boolean.Parse(xReader.ReadString());
			xReader.ReadEndElement();


		    xReader.ReadStartElement(Property.QRCodeByteEncodingName.ToString());
			if (xReader.HasValue){
				// This name is not validated, unlike DataMatrixByteEncodingName above, so an
				// unknown encoding name loads without error.
				QRCodeByteEncodingName = xReader.ReadString();
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.QRCodeEncoding.ToString());
				QRCodeEncoding = (QRCodeEncoding)Enum.Parse(typeof(QRCodeEncoding), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.QRCodeErrorCorrectionLevel.ToString());
				QRCodeErrorCorrectionLevel = (QRCodeErrorCorrectionLevel)Enum.Parse(typeof(QRCodeErrorCorrectionLevel), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.QRCodeVersion.ToString());
				QRCodeVersion = (QRCodeVersion)Enum.Parse(typeof(QRCodeVersion), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.QRCodeModuleSize.ToString());
				// The module size setter requires a value greater than zero: "0.5" loads, while
				// "0" throws ArgumentException.
				QRCodeModuleSize = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.QRCodeProcessTilde.ToString());
			if (xReader.HasValue){
				// This writes the same engine flag as AztecCodeProcessTilde above. When this
				// element holds text, its value is the one both properties report after the load.
				QRCodeProcessTilde = Boolean.Parse(xReader.ReadString());
				xReader.ReadEndElement();
			}

			xReader.ReadStartElement(Property.QuietZoneWidth.ToString());
				// Zero is a valid quiet zone, so "0" loads, while "-1" makes the setter throw
				// ArgumentException with its own message.
				QuietZoneWidth = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.Rotate.ToString());
				// If the loaded angle differs from the current one and moves between
				// None/Degree180 and Degree90/Degree270, the setter swaps Width and Height. At
				// this point Height holds its loaded value and Width its old one. Example: with
				// Width 50 before loading, a loaded Height of 30 and a change from None to
				// Degree90, Height becomes 50 and Width becomes 30. The Width element further down
				// then replaces the 30.
				Rotate = (Rotate)Enum.Parse(typeof(Rotate), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.Symbology.ToString());
				// Symbology is assigned after almost every symbology-specific setting, so those
				// settings are stored while the instance still holds its previous symbology.
				Symbology = (Symbology)Enum.Parse(typeof(Symbology), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.SegmentsPerRow.ToString());
				// The SegmentsPerRow setter passes the value to the engine with no range check, so
				// "0" or a negative count raises no exception from this property.
				SegmentsPerRow = Int32.Parse(xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.TelepenEncoding.ToString());
				TelepenEncoding = (TelepenEncoding)Enum.Parse(typeof(TelepenEncoding), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.Text.ToString());
			// An empty Text element clears the text to an empty string.
			if (!xReader.HasValue){
				Text = string.Empty;
			}
			else{
				Text = xReader.ReadString();
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.TextAlignment.ToString());
				TextAlignment = (Alignment)Enum.Parse(typeof(Alignment), xReader.ReadString());
			xReader.ReadEndElement();
			// The text font reuses the locals of the main font and follows the same three-element
			// layout under its own element names.
			xReader.ReadStartElement("TextFontName");
			fontName = xReader.ReadString();
			xReader.ReadEndElement();
			xReader.ReadStartElement("TextFontSize");
			fontSize = Single.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement("TextFontStyle");
			fontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), xReader.ReadString());
			xReader.ReadEndElement();
			// TextFont is built from the locals after all three reads above have overwritten them,
			// so no part of the main font carries over into it.
			TextFont = new System.Drawing.Font(fontName, fontSize, fontStyle);
			xReader.ReadStartElement(Property.TextForeColor.ToString());
				TextForeColor = System.Drawing.Color.FromArgb(Int32.Parse(xReader.ReadString()));
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.TopMargin.ToString());
				// TopMargin goes to the engine with no range check, so a negative margin loads as
				// given.
				TopMargin = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.UpcESystem.ToString());
				UpcESystem = (UpcE)Enum.Parse(typeof(UpcE), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.UseQuietZoneForText.ToString());
				UseQuietZoneForText = Boolean.Parse(xReader.ReadString());
			xReader.ReadEndElement();

			xReader.ReadStartElement(Property.UspsFimPattern.ToString());
				UspsFimPattern = (FIM)Enum.Parse(typeof(FIM), xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.UspsHorizontalBarsCount.ToString());
				// At least one horizontal bar is required: "0" throws ArgumentException, while "1"
				// and above load.
				UspsHorizontalBarsCount = Int32.Parse(xReader.ReadString());
			xReader.ReadEndElement();
			xReader.ReadStartElement(Property.Width.ToString());
				// The Width setter rejects zero or less with an ArgumentException. This value
				// replaces whatever the Rotate swap above put into Width, so the Width stored
				// after loading comes from this element and not from the swap.
				Width = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
			xReader.ReadEndElement();

			// From here on every value is read with the empty check, yet each element must still
			// be present in this exact position; only its text may be missing.
			xReader.ReadStartElement(Property.DataMatrixFileId.ToString());
			if (xReader.HasValue){
				// An empty element skips the setter, so its IsNotEmpty check never sees an empty
				// file id during loading. Text that the check rejects still throws
				// ArgumentException.
				DataMatrixFileId = xReader.ReadString();
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.DataMatrixSymbolCount.ToString());
			if (xReader.HasValue){
				// The count must be from 1 to 16, so "0" throws here, even though 0 is a valid
				// value for the index that follows.
				DataMatrixSymbolCount = Int32.Parse(xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.DataMatrixSymbolIndex.ToString());
			if (xReader.HasValue){
				// The index setter checks against the count loaded just above, which is why the
				// count is read first. With a count of 3, an index of 3 loads, while an index of
				// 17 is rejected whatever the count.
				DataMatrixSymbolIndex = Int32.Parse(xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.MICRCharHeight.ToString());
			if (xReader.HasValue) {
				// This size has no positivity check, so "0" and negative heights load without an
				// exception.
				MICRCharHeight = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.MICRCharWidths.ToString());
			if (xReader.HasValue){
				// MICRCharWidths and MICRCharSpacing keep the comma-separated text exactly as
				// read, spaces included. The lists are not split or validated during loading.
				MICRCharWidths = xReader.ReadString();
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.MICRCharSpacing.ToString());
			if (xReader.HasValue){
				MICRCharSpacing = xReader.ReadString();
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.TextRenderingHint.ToString());
			if (xReader.HasValue){
				// TextRenderingHint member names such as "AntiAlias" or "ClearTypeGridFit" come
				// from System.Drawing.Text, and their numeric form also parses.
				TextRenderingHint = (System.Drawing.Text.TextRenderingHint)Enum.Parse(typeof(System.Drawing.Text.TextRenderingHint), xReader.ReadString());
				xReader.ReadEndElement();
			}

			xReader.ReadStartElement(Property.EanUpcAutoBWAfor1278DigitsEnabled.ToString());
			if (xReader.HasValue){
				EanUpcAutoBWAfor1278DigitsEnabled = Boolean.Parse(xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.EanUpcMagnificationFactor.ToString());
			if (xReader.HasValue){
				// The magnification factor is a Single parsed with the invariant culture, so "1.5"
				// loads as 1.5 on any locale.
				EanUpcMagnificationFactor = Single.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.HibcUseIsoIec15434Encoding.ToString());
			if (xReader.HasValue){
				HibcUseIsoIec15434Encoding = Boolean.Parse(xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.SnapsToDevicePixels.ToString());
			if (xReader.HasValue){
				SnapsToDevicePixels = Boolean.Parse(xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.HanXinCodeByteEncodingName.ToString());
			if (xReader.HasValue){
				HanXinCodeByteEncodingName = xReader.ReadString();
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.HanXinCodeEncoding.ToString());
			if (xReader.HasValue){
				HanXinCodeEncoding = (HanXinCodeEncoding)Enum.Parse(typeof(HanXinCodeEncoding), xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.HanXinCodeErrorCorrectionLevel.ToString());
			if (xReader.HasValue){
				HanXinCodeErrorCorrectionLevel = (HanXinCodeErrorCorrectionLevel)Enum.Parse(typeof(HanXinCodeErrorCorrectionLevel), xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.HanXinCodeVersion.ToString());
			if (xReader.HasValue){
				HanXinCodeVersion = (HanXinCodeVersion)Enum.Parse(typeof(HanXinCodeVersion), xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.HanXinCodeModuleSize.ToString());
			if (xReader.HasValue){
				HanXinCodeModuleSize = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.HanXinCodeProcessTilde.ToString());
			if (xReader.HasValue){
				HanXinCodeProcessTilde = Boolean.Parse(xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.Itf14LeftHMark.ToString());
			if (xReader.HasValue) {
				// Both ITF-14 marks are parsed into the ItfHmark enum, so the left and right
				// elements accept the same member names.
				Itf14LeftHMark = (ItfHmark)Enum.Parse(typeof(ItfHmark), xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.Itf14RightHMark.ToString());
			if (xReader.HasValue) {
				Itf14RightHMark = (ItfHmark)Enum.Parse(typeof(ItfHmark), xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.ArtBarImagePattern.ToString());
			if (xReader.HasValue){
				// The image pattern and the logo image are strings assigned exactly as read, with
				// no decoding in this method.
				ArtBarImagePattern = xReader.ReadString();
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.ArtLogoImage.ToString());
			if (xReader.HasValue){
				ArtLogoImage = xReader.ReadString();
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.ArtLogoImageOpacity.ToString());
			if (xReader.HasValue){
				// Opacity and percentage are parsed with the current culture, like the earlier
				// Int32 reads, and go to their setters with no range check in this method.
				ArtLogoImageOpacity = Int32.Parse(xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.ArtLogoImagePercentage.ToString());
			if (xReader.HasValue){
				ArtLogoImagePercentage = Int32.Parse(xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.ArtLogoImagePosition.ToString());
			if (xReader.HasValue) {
				ArtLogoImagePosition = (LogoPosition)Enum.Parse(typeof(LogoPosition), xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.MaxiCodeDrawPixelBasedSymbol.ToString());
			if (xReader.HasValue) {
				MaxiCodeDrawPixelBasedSymbol = Boolean.Parse(xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.GS1DataStrictValidation.ToString());
			if (xReader.HasValue) {
				GS1DataStrictValidation = Boolean.Parse(xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.DotCodeModuleSize.ToString());
			if (xReader.HasValue){
				DotCodeModuleSize = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.DotCodeProcessTilde.ToString());
			if (xReader.HasValue){
				DotCodeProcessTilde = Boolean.Parse(xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.DotCodeColumns.ToString());
			if (xReader.HasValue){
				DotCodeColumns = Int32.Parse(xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.DotCodeRows.ToString());
			if (xReader.HasValue){
				DotCodeRows = Int32.Parse(xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.DotCodeAspectRatio.ToString());
			if (xReader.HasValue){
				// The DotCode aspect ratio is kept as a string, unlike Pdf417AspectRatio, which is
				// read as a Double.
				DotCodeAspectRatio = xReader.ReadString();
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.DotCodeModuleShape.ToString());
			if (xReader.HasValue){
				DotCodeModuleShape = (DotCodeModuleShape)Enum.Parse(typeof(DotCodeModuleShape), xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.FitProportional.ToString());
			if (xReader.HasValue){
				FitProportional = Boolean.Parse(xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.BorderRadius.ToString());
			if (xReader.HasValue){
				BorderRadius = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.DataMatrixIncludeRectFormatsInAutoMode.ToString());
			if (xReader.HasValue){
				DataMatrixIncludeRectFormatsInAutoMode = Boolean.Parse(xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.Pharmacode2DColorField1.ToString());
			if (xReader.HasValue){
				// The eight Pharmacode2D colour fields use the same signed ARGB integers as
				// BackColor. They are read in order from field 1 to field 8, before the field
				// count and the trigger mark.
				Pharmacode2DColorField1 = System.Drawing.Color.FromArgb(Int32.Parse(xReader.ReadString()));
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.Pharmacode2DColorField2.ToString());
			if (xReader.HasValue){
				Pharmacode2DColorField2 = System.Drawing.Color.FromArgb(Int32.Parse(xReader.ReadString()));
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.Pharmacode2DColorField3.ToString());
			if (xReader.HasValue){
				Pharmacode2DColorField3 = System.Drawing.Color.FromArgb(Int32.Parse(xReader.ReadString()));
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.Pharmacode2DColorField4.ToString());
			if (xReader.HasValue){
				Pharmacode2DColorField4 = System.Drawing.Color.FromArgb(Int32.Parse(xReader.ReadString()));
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.Pharmacode2DColorField5.ToString());
			if (xReader.HasValue){
				Pharmacode2DColorField5 = System.Drawing.Color.FromArgb(Int32.Parse(xReader.ReadString()));
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.Pharmacode2DColorField6.ToString());
			if (xReader.HasValue){
				Pharmacode2DColorField6 = System.Drawing.Color.FromArgb(Int32.Parse(xReader.ReadString()));
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.Pharmacode2DColorField7.ToString());
			if (xReader.HasValue){
				Pharmacode2DColorField7 = System.Drawing.Color.FromArgb(Int32.Parse(xReader.ReadString()));
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.Pharmacode2DColorField8.ToString());
			if (xReader.HasValue){
				Pharmacode2DColorField8 = System.Drawing.Color.FromArgb(Int32.Parse(xReader.ReadString()));
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.Pharmacode2DColorFields.ToString());
			if (xReader.HasValue){
				// The number of colour fields is assigned after the eight colours, so every colour
				// is already stored when the count is set.
				Pharmacode2DColorFields = (Pharmacode2DColorFields)Enum.Parse(typeof(Pharmacode2DColorFields), xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.Pharmacode2DTriggerMark.ToString());
			if (xReader.HasValue){
				Pharmacode2DTriggerMark = (Pharmacode2DTriggerMark)Enum.Parse(typeof(Pharmacode2DTriggerMark), xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement((Property.ChannelCode.ToString()));
			if (xReader.HasValue){
				// ChannelCode is parsed with the current culture and assigned with no range check
				// in this method.
				ChannelCode = Int32.Parse(xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.JABCodeModuleSize.ToString());
			if (xReader.HasValue){
			    JABCodeModuleSize = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.JABCodeColors.ToString());
			if (xReader.HasValue){
				// From here the integer reads pass the invariant culture, unlike the earlier Int32
				// reads.
				JABCodeColors = Int32.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.JABCodeSymbolCount.ToString());
			if (xReader.HasValue){
				JABCodeSymbolCount = Int32.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.JABCodeSymbolEccLevel.ToString());
			if (xReader.HasValue){
				// The JABCode ECC level, position and version are assigned as raw strings, with no
				// parsing in this method.
				JABCodeSymbolEccLevel = xReader.ReadString();
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.JABCodeSymbolPosition.ToString());
			if (xReader.HasValue){
				JABCodeSymbolPosition = xReader.ReadString();
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.JABCodeSymbolVersion.ToString());
			if (xReader.HasValue){
				JABCodeSymbolVersion = xReader.ReadString();
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.Code11TwoDigitsChecksum.ToString());
			if (xReader.HasValue) {
				Code11TwoDigitsChecksum = Boolean.Parse(xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.Tlc39MicroPdf417BarWidth.ToString());
			if (xReader.HasValue) {
				Tlc39MicroPdf417BarWidth = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.Tlc39MicroPdf417RowBarHeight.ToString());
			if (xReader.HasValue) {
				Tlc39MicroPdf417RowBarHeight = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.RectMicroQRCodeVersion.ToString());
			if (xReader.HasValue) {
				RectMicroQRCodeVersion = (RectMicroQRCodeVersion) Enum.Parse(typeof(RectMicroQRCodeVersion), xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.UltracodeModuleSize.ToString());
			if (xReader.HasValue){
				UltracodeModuleSize = Double.Parse(xReader.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.UltracodeErrorCorrection.ToString());
			if (xReader.HasValue){
				UltracodeErrorCorrection = (UltracodeErrorCorrection)Enum.Parse(typeof(UltracodeErrorCorrection), xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.QRCodeMask.ToString());
			if (xReader.HasValue){
				QRCodeMask = (QRCodeMask)Enum.Parse(typeof(QRCodeMask), xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.ArtModuleShape.ToString());
			if (xReader.HasValue){
				ArtModuleShape = (ArtModuleShape)Enum.Parse(typeof(ArtModuleShape), xReader.ReadString());
				xReader.ReadEndElement();
			}
			xReader.ReadStartElement(Property.ArtFinderShape.ToString());
			if (xReader.HasValue){
				// ArtFinderShape is the last setting read. Any element written after it must be
				// read here, before the two closing ReadEndElement calls; otherwise the first of
				// those calls throws XmlException.
				ArtFinderShape = (ArtFinderShape)Enum.Parse(typeof(ArtFinderShape), xReader.ReadString());
				xReader.ReadEndElement();
			}

			// Closes the wrapping element, which encloses all the property elements, then the root
			// element opened at the start.
			xReader.ReadEndElement();
			// After this call the reader is past the root's end tag. Content that follows the root
			// is left for the caller.
			xReader.ReadEndElement();


		}

		#endregion

    }
}
