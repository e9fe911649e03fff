/*
 * Saves the barcode's settings as XML through a caller-supplied XmlWriter. It writes one
 * BarcodeProfessional element, and inside it a child element for each setting, each holding a
 * single text value. Every child comes from a strict start, write-text, end triple, so the
 * elements sit side by side rather than nesting. Values with fractions are formatted with the
 * invariant culture. Colors are written as signed ARGB integers. A font is split into separate
 * name, size and style elements. Nothing is returned: the whole result is what was pushed into the
 * writer, in the order the calls appear.
 */
#region Imported Namespaces

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

    #endregion

namespace Neodynamic.SDK.Barcode
{
    /// <summary>
    ///  Represents a 1D and 2D barcode.
    /// </summary>
    public partial class BarcodeProfessional: ISerializable, IXmlSerializable, IDisposable, ICloneable
    {
        /// <summary>
        /// Walks the properties in a fixed sequence and appends each to the writer. The writer must
        /// be in a state where a new element may start, for example inside an open parent element
        /// or at document level. If any getter or formatting call throws partway through, the
        /// writer is left with BarcodeProfessional and possibly one child still open. The caller
        /// then gets only part of the output and the exception.
        /// </summary>
        void WriteProperties(XmlWriter writer)
        {
		// Opens the wrapper element that every setting below is nested in. It stays open until the
		// final WriteEndElement at the bottom of the method, so every WriteStartElement in between
		// must have its own matching WriteEndElement, or later settings end up nested inside an
		// earlier one.
		writer.WriteStartElement ("BarcodeProfessional");
		// Values formatted with the parameterless ToString get their type's default text. A bool
		// gives True or False, and an enum gives its member name. Anything that reads this element
		// must parse that same text back.
		writer.WriteStartElement ("AddChecksum");
		writer.WriteString (AddChecksum.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("AntiAlias");
		writer.WriteString (this.AntiAlias.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("AutoSize");
		writer.WriteString (this.AutoSize.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("AztecCodeErrorCorrection");
		writer.WriteString (this.AztecCodeErrorCorrection.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("AztecCodeFormat");
		writer.WriteString (this.AztecCodeFormat.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("AztecCodeModuleSize");
		// The invariant culture keeps the decimal separator as a period whatever the machine's
		// regional settings are. For example, 2.5 is written as "2.5" even under a culture that
		// would print "2,5". This lets the value be parsed the same way on any machine.
		writer.WriteString (this.AztecCodeModuleSize.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("AztecCodeRune");
		writer.WriteString (this.AztecCodeRune.ToString ());
		writer.WriteEndElement ();

		// String properties are passed straight to WriteString, which escapes markup characters:
		// an "&" in the value is written as "&amp;" and "<" as "&lt;". A null or empty string
		// writes no text, leaving an empty element.
		writer.WriteStartElement ("AztecCodeByteEncodingName");
		writer.WriteString (this.AztecCodeByteEncodingName);
		writer.WriteEndElement ();
		writer.WriteStartElement ("AztecCodeProcessTilde");
		writer.WriteString (this.AztecCodeProcessTilde.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("BackColor");
		// ToArgb packs alpha, red, green and blue into one int, and its decimal text is signed.
		// Opaque white, 0xFFFFFFFF, is written as "-1", and opaque pure red, 0xFFFF0000, as
		// "-65536". The alpha channel is kept, but any named or system color identity is lost;
		// only the numeric value survives.
		writer.WriteString (this.BackColor.ToArgb ().ToString ());
		writer.WriteEndElement ();

		writer.WriteStartElement ("BarcodePadding");
		// The text returned by BarcodePadding.ToCsv is stored verbatim. Its layout therefore is
		// the format of this element, and it must stay in step with whatever parses the padding
		// back.
		writer.WriteString (this.BarcodePadding.ToCsv());
		writer.WriteEndElement ();
		writer.WriteStartElement ("BarcodeUnit");
		writer.WriteString (this.BarcodeUnit.ToString());
		writer.WriteEndElement ();
		writer.WriteStartElement ("BarColor");
		writer.WriteString (this.BarColor.ToArgb ().ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("BarHeight");
		// Sizes, ratios and margins all go through the invariant culture, for the same reason as
		// the module size above. Changing any of these to the parameterless ToString would make
		// the output depend on the current culture.
		writer.WriteString (this.BarHeight.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("BarRatio");
		writer.WriteString (this.BarRatio.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("BarWidth");
		writer.WriteString (this.BarWidth.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("BarWidthAdjustment");
		writer.WriteString (this.BarWidthAdjustment.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("BearerBarStyle");
		writer.WriteString (this.BearerBarStyle.ToString());
		writer.WriteEndElement ();
		writer.WriteStartElement ("BearerBarWidth");
		writer.WriteString (this.BearerBarWidth.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("BorderColor");
		writer.WriteString (this.BorderColor.ToArgb ().ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("BorderWidth");
		writer.WriteString (this.BorderWidth.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("BottomMargin");
		writer.WriteString (this.BottomMargin.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("CodabarStartChar");
		writer.WriteString (this.CodabarStartChar.ToString());
		writer.WriteEndElement ();
		writer.WriteStartElement ("CodabarStopChar");
		writer.WriteString (this.CodabarStopChar.ToString());
		writer.WriteEndElement ();

		writer.WriteStartElement ("Code");
		// The string is written exactly as held, with no trimming, so leading and trailing spaces
		// are kept in the text content. Characters such as "&" are escaped by the writer.
		writer.WriteString (this.Code);
		writer.WriteEndElement ();
		writer.WriteStartElement ("Code128CharSet");
		writer.WriteString (this.Code128CharSet.ToString());
		writer.WriteEndElement ();
		writer.WriteStartElement ("Code16kMode");
		writer.WriteString (this.Code16kMode.ToString());
		writer.WriteEndElement ();
		writer.WriteStartElement ("CodeAlignment");
		writer.WriteString (this.CodeAlignment.ToString());
		writer.WriteEndElement ();
		writer.WriteStartElement ("DataMatrixEncoding");
		writer.WriteString (this.DataMatrixEncoding.ToString());
		writer.WriteEndElement ();
		writer.WriteStartElement ("DataMatrixFormat");
		writer.WriteString (this.DataMatrixFormat.ToString());
		writer.WriteEndElement ();
		writer.WriteStartElement ("DataMatrixModuleSize");
		writer.WriteString (this.DataMatrixModuleSize.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();

		writer.WriteStartElement ("DataMatrixProcessTilde");
		writer.WriteString (this.DataMatrixProcessTilde.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("DataMatrixByteEncodingName");
		writer.WriteString (this.DataMatrixByteEncodingName);
		writer.WriteEndElement ();
			
		writer.WriteStartElement ("DisplayChecksum");
		writer.WriteString (this.DisplayChecksum.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("DisplayCode");
		writer.WriteString (this.DisplayCode.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("DisplayStartStopChar");
		writer.WriteString (this.DisplayStartStopChar.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("DisplayLightMarginIndicator");
		writer.WriteString (this.DisplayLightMarginIndicator.ToString ());
		writer.WriteEndElement ();

		writer.WriteStartElement ("EanUpcSupplementCode");
		writer.WriteString (this.EanUpcSupplementCode);
		writer.WriteEndElement ();

		writer.WriteStartElement ("EanUpcSupplement");
		writer.WriteString (this.EanUpcSupplement.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("EanUpcSupplementSeparation");
		writer.WriteString (this.EanUpcSupplementSeparation.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("EanUpcSupplementTopMargin");
		writer.WriteString (this.EanUpcSupplementTopMargin.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("Extended");
		writer.WriteString (this.Extended.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("FontName");
		// The font is split into three elements because a Font object has no single text form
		// here. If Font is null, reading Name throws a NullReferenceException before FontName gets
		// any text, leaving the writer with open elements.
		writer.WriteString (this.Font.Name);
		writer.WriteEndElement ();
		writer.WriteStartElement ("FontSize");
		// SizeInPoints converts from whatever unit the font was created in. For example, a
		// 16-pixel font on a 96 DPI display is written as 12. Anything rebuilding the font from
		// this element has to treat the number as points.
		writer.WriteString (this.Font.SizeInPoints.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("FontStyle");
		// FontStyle is a flags enum, so a combined style is written as a comma-separated list of
		// names, for example "Bold, Italic", and a plain font as "Regular".
		writer.WriteString (this.Font.Style.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("ForeColor");
		writer.WriteString (this.ForeColor.ToArgb ().ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("GuardBar");
		writer.WriteString (this.GuardBar.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("GuardBarHeight");
		writer.WriteString (this.GuardBarHeight.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("Height");
		// Height, like Width further down, is written with the invariant culture. A fractional
		// value therefore always uses a period.
		writer.WriteString (this.Height.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
			
		writer.WriteStartElement ("HibcFormatCode");
		writer.WriteString (this.EanUpcSupplementCode);
		writer.WriteEndElement ();
		writer.WriteStartElement ("HibcFormatHumanReadableText");
		writer.WriteString (this.HibcFormatHumanReadableText.ToString ());
		writer.WriteEndElement ();

		writer.WriteStartElement ("HumanReadableText");
		writer.WriteString (this.HumanReadableText);
		writer.WriteEndElement ();
		writer.WriteStartElement ("Isbt128DataStructure");
		writer.WriteString (this.Isbt128DataStructure.ToString());
		writer.WriteEndElement ();
		writer.WriteStartElement ("MaxiCodeMode");
		writer.WriteString (this.MaxiCodeMode.ToString());
		writer.WriteEndElement ();
			
		writer.WriteStartElement ("MaxiCodeProcessTilde");
		writer.WriteString (this.MaxiCodeProcessTilde.ToString ());
		writer.WriteEndElement ();

		writer.WriteStartElement ("MaxiCodeSymbolCount");
		writer.WriteString (this.MaxiCodeSymbolCount.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("MaxiCodeSymbolIndex");
		writer.WriteString (this.MaxiCodeSymbolIndex.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("MicroPdf417Version");
		writer.WriteString (this.MicroPdf417Version.ToString());
		writer.WriteEndElement ();
		writer.WriteStartElement ("MicroQRCodeVersion");
		writer.WriteString (this.MicroQRCodeVersion.ToString());
		writer.WriteEndElement ();
		writer.WriteStartElement ("Monochrome");
		writer.WriteString (this.Monochrome.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("MsiChecksum");
		writer.WriteString (this.MsiChecksum.ToString());
		writer.WriteEndElement ();
		writer.WriteStartElement ("Pdf417FileId");
		writer.WriteString (this.Pdf417FileId);
		writer.WriteEndElement ();
		writer.WriteStartElement ("Pdf417SegmentCount");
		writer.WriteString (this.Pdf417SegmentCount.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("Pdf417SegmentIndex");
		writer.WriteString (this.Pdf417SegmentIndex.ToString ());
			
		// This closing call still belongs to Pdf417SegmentIndex despite the blank line before it.
		// Moving or dropping it would nest Pdf417AspectRatio and every later setting inside
		// Pdf417SegmentIndex.
		writer.WriteEndElement ();


		writer.WriteStartElement ("Pdf417AspectRatio");
		writer.WriteString (this.Pdf417AspectRatio.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("Pdf417Columns");
		writer.WriteString (this.Pdf417Columns.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("Pdf417CompactionType");
		writer.WriteString (this.Pdf417CompactionType.ToString());
		writer.WriteEndElement ();
		writer.WriteStartElement ("Pdf417ErrorCorrectionLevel");
		writer.WriteString (this.Pdf417ErrorCorrectionLevel.ToString());
		writer.WriteEndElement ();
		writer.WriteStartElement ("Pdf417Rows");
		writer.WriteString (this.Pdf417Rows.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("Pdf417Truncated");
		writer.WriteString (this.Pdf417Truncated.ToString ());
		writer.WriteEndElement ();

		writer.WriteStartElement ("Pdf417ByteEncodingName");
		writer.WriteString (this.Pdf417ByteEncodingName);
		writer.WriteEndElement ();


		writer.WriteStartElement ("PharmacodeBarsSpacing");
		writer.WriteString (this.PharmacodeBarsSpacing.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("PharmacodeThickBarWidth");
		writer.WriteString (this.PharmacodeThickBarWidth.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("PharmacodeThinBarWidth");
		writer.WriteString (this.PharmacodeThinBarWidth.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("PlanetHeightShortBar");
		writer.WriteString (this.PlanetHeightShortBar.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("PlanetHeightTallBar");
		writer.WriteString (this.PlanetHeightTallBar.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("PostnetHeightShortBar");
		writer.WriteString (this.PostnetHeightShortBar.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("PostnetHeightTallBar");
		writer.WriteString (this.PostnetHeightTallBar.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("Postal4StateBarsSpacing");
		writer.WriteString (this.Postal4StateBarsSpacing.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("Postal4StateTrackerBarHeight");
		writer.WriteString (this.Postal4StateTrackerBarHeight.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("Postal4StateTrackerBarWidth");
		writer.WriteString (this.Postal4StateTrackerBarWidth.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("Postal4StateAddStartStopChar");
		writer.WriteString (this.Postal4StateAddStartStopChar.ToString ());
		writer.WriteEndElement ();

		writer.WriteStartElement ("QRCodeByteEncodingName");
		writer.WriteString (this.QRCodeByteEncodingName);
		writer.WriteEndElement ();
		writer.WriteStartElement ("QRCodeEncoding");
		writer.WriteString (this.QRCodeEncoding.ToString());
		writer.WriteEndElement ();
		writer.WriteStartElement ("QRCodeErrorCorrectionLevel");
		writer.WriteString (this.QRCodeErrorCorrectionLevel.ToString());
		writer.WriteEndElement ();
		writer.WriteStartElement ("QRCodeVersion");
		writer.WriteString (this.QRCodeVersion.ToString());
		writer.WriteEndElement ();
		writer.WriteStartElement ("QRCodeModuleSize");
		writer.WriteString (this.QRCodeModuleSize.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("QRCodeProcessTilde");
		writer.WriteString (this.QRCodeProcessTilde.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("QuietZoneWidth");
		writer.WriteString (this.QuietZoneWidth.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("Rotate");
		writer.WriteString (this.Rotate.ToString());
		writer.WriteEndElement ();
		writer.WriteStartElement ("Symbology");
		writer.WriteString (this.Symbology.ToString());
		writer.WriteEndElement ();
		writer.WriteStartElement ("SegmentsPerRow");
		writer.WriteString (this.SegmentsPerRow.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("TelepenEncoding");
		writer.WriteString (this.TelepenEncoding.ToString());
		writer.WriteEndElement ();
		writer.WriteStartElement ("Text");
		writer.WriteString (this.Text);
		writer.WriteEndElement ();
		writer.WriteStartElement ("TextAlignment");
		writer.WriteString (this.TextAlignment.ToString());
		writer.WriteEndElement ();
		writer.WriteStartElement ("TextFontName");
		// The second font gets its own prefixed elements, so both fonts can be stored side by
		// side. The same null rule applies: a null TextFont throws when Name is read.
		writer.WriteString (this.TextFont.Name);
		writer.WriteEndElement ();
		writer.WriteStartElement ("TextFontSize");
		writer.WriteString (this.TextFont.SizeInPoints.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("TextFontStyle");
		writer.WriteString (this.TextFont.Style.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("TextForeColor");
		// Written as a signed ARGB integer like the other colors, so a reader must turn it back
		// into a Color from that integer.
		writer.WriteString (this.TextForeColor.ToArgb ().ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("TopMargin");
		writer.WriteString (this.TopMargin.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
			
 		writer.WriteStartElement ("UpcESystem");
		writer.WriteString (this.UpcESystem.ToString());
		writer.WriteEndElement ();
		writer.WriteStartElement ("UseQuietZoneForText");
		writer.WriteString (this.UseQuietZoneForText.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("UspsFimPattern");
		writer.WriteString (this.UspsFimPattern.ToString());
		writer.WriteEndElement ();
		writer.WriteStartElement ("UspsHorizontalBarsCount");
		writer.WriteString (this.UspsHorizontalBarsCount.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("Width");
		writer.WriteString (this.Width.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();

		writer.WriteStartElement ("DataMatrixFileId");
		writer.WriteString (this.DataMatrixFileId);
		writer.WriteEndElement ();
		writer.WriteStartElement ("DataMatrixSymbolCount");
		writer.WriteString (this.DataMatrixSymbolCount.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("DataMatrixSymbolIndex");
		writer.WriteString (this.DataMatrixSymbolIndex.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("MICRCharHeight");
		writer.WriteString (this.MICRCharHeight.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("MICRCharWidths");
		// MICRCharWidths and MICRCharSpacing are strings written as they are. Their internal
		// layout is not checked or reformatted here.
		writer.WriteString (this.MICRCharWidths);
		writer.WriteEndElement ();
		writer.WriteStartElement ("MICRCharSpacing");
		writer.WriteString (this.MICRCharSpacing);
		writer.WriteEndElement ();
		writer.WriteStartElement ("TextRenderingHint");
		// Written through the parameterless ToString, so the element holds that type's default
		// text for the current value.
		writer.WriteString (this.TextRenderingHint.ToString ());
		writer.WriteEndElement ();

		writer.WriteStartElement ("EanUpcAutoBWAfor1278DigitsEnabled");
		writer.WriteString (this.EanUpcAutoBWAfor1278DigitsEnabled.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("EanUpcMagnificationFactor");
		// The magnification factor can carry a fraction, so it uses the invariant culture like the
		// other measurements.
		writer.WriteString (this.EanUpcMagnificationFactor.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("HibcUseIsoIec15434Encoding");
		writer.WriteString (this.HibcUseIsoIec15434Encoding.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("SnapsToDevicePixels");
		writer.WriteString (this.SnapsToDevicePixels.ToString ());
		writer.WriteEndElement ();

		writer.WriteStartElement ("HanXinCodeByteEncodingName");
		// Like the other byte-encoding names, this string is copied straight into the element; a
		// null or empty name produces an empty element.
		writer.WriteString (this.HanXinCodeByteEncodingName);
		writer.WriteEndElement ();

		writer.WriteStartElement ("HanXinCodeEncoding");
		writer.WriteString (this.HanXinCodeEncoding.ToString());
		writer.WriteEndElement ();

		writer.WriteStartElement ("HanXinCodeErrorCorrectionLevel");
		writer.WriteString (this.HanXinCodeErrorCorrectionLevel.ToString());
		writer.WriteEndElement ();

		writer.WriteStartElement ("HanXinCodeVersion");
		writer.WriteString (this.HanXinCodeVersion.ToString());
		writer.WriteEndElement ();

		writer.WriteStartElement ("HanXinCodeModuleSize");
		writer.WriteString (this.HanXinCodeModuleSize.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();

		writer.WriteStartElement ("HanXinCodeProcessTilde");
		writer.WriteString (this.HanXinCodeProcessTilde.ToString ());
		writer.WriteEndElement ();

		writer.WriteStartElement ("Itf14LeftHMark");
		writer.WriteString (this.Itf14LeftHMark.ToString ());
		writer.WriteEndElement ();

		writer.WriteStartElement ("Itf14RightHMark");
		writer.WriteString (this.Itf14RightHMark.ToString ());
		writer.WriteEndElement ();


		writer.WriteStartElement ("ArtBarImagePattern");
		// The image pattern and logo image values are strings copied into the element unchanged
		// apart from XML escaping. However long they are, they end up as inline text content.
		writer.WriteString (this.ArtBarImagePattern);
		writer.WriteEndElement (); 
		writer.WriteStartElement ("ArtLogoImage");
		writer.WriteString (this.ArtLogoImage);
		writer.WriteEndElement ();
		writer.WriteStartElement ("ArtLogoImageOpacity");
		// Unlike the measurements, these three use the parameterless ToString. Their text follows
		// the default formatting of their types, under the current culture wherever that type's
		// formatting depends on one.
		writer.WriteString (this.ArtLogoImageOpacity.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("ArtLogoImagePercentage");
		writer.WriteString (this.ArtLogoImagePercentage.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("ArtLogoImagePosition");
		writer.WriteString (this.ArtLogoImagePosition.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("MaxiCodeDrawPixelBasedSymbol");
		writer.WriteString (this.MaxiCodeDrawPixelBasedSymbol.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("GS1DataStrictValidation");
		writer.WriteString (this.GS1DataStrictValidation.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("DotCodeModuleSize");
		writer.WriteString (this.DotCodeModuleSize.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("DotCodeProcessTilde");
		writer.WriteString (this.DotCodeProcessTilde.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("DotCodeColumns");
		writer.WriteString (this.DotCodeColumns.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("DotCodeRows");
		writer.WriteString (this.DotCodeRows.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("DotCodeAspectRatio");
		// DotCodeAspectRatio is already a string and is written without any number formatting. By
		// contrast, the DotCode module size above uses the invariant culture.
		writer.WriteString (this.DotCodeAspectRatio);
		writer.WriteEndElement ();
		writer.WriteStartElement ("DotCodeModuleShape");
		writer.WriteString (this.DotCodeModuleShape.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("FitProportional");
		writer.WriteString (this.FitProportional.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("BorderRadius");
		writer.WriteString (this.BorderRadius.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("DataMatrixIncludeRectFormatsInAutoMode");
		writer.WriteString (this.DataMatrixIncludeRectFormatsInAutoMode.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("Pharmacode2DColorField1");
		// Each of the eight color fields is written as its own signed ARGB integer, in numeric
		// order. The count in Pharmacode2DColorFields follows them, so all eight are saved
		// whatever that count is.
		writer.WriteString (this.Pharmacode2DColorField1.ToArgb ().ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("Pharmacode2DColorField2");
		writer.WriteString (this.Pharmacode2DColorField2.ToArgb ().ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("Pharmacode2DColorField3");
		writer.WriteString (this.Pharmacode2DColorField3.ToArgb ().ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("Pharmacode2DColorField4");
		writer.WriteString (this.Pharmacode2DColorField4.ToArgb ().ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("Pharmacode2DColorField5");
		writer.WriteString (this.Pharmacode2DColorField5.ToArgb ().ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("Pharmacode2DColorField6");
		writer.WriteString (this.Pharmacode2DColorField6.ToArgb ().ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("Pharmacode2DColorField7");
		writer.WriteString (this.Pharmacode2DColorField7.ToArgb ().ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("Pharmacode2DColorField8");
		writer.WriteString (this.Pharmacode2DColorField8.ToArgb ().ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("Pharmacode2DColorFields");
		writer.WriteString (this.Pharmacode2DColorFields.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("Pharmacode2DTriggerMark");
		writer.WriteString (this.Pharmacode2DTriggerMark.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("ChannelCode");
		writer.WriteString (this.ChannelCode.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("JABCodeModuleSize");
		writer.WriteString (this.JABCodeModuleSize.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("JABCodeColors");
		// JABCodeColors and JABCodeSymbolCount are given the invariant culture explicitly, while
		// the ECC level, position and version after them are strings written verbatim.
		writer.WriteString (this.JABCodeColors.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("JABCodeSymbolCount");
		writer.WriteString (this.JABCodeSymbolCount.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("JABCodeSymbolEccLevel");
		writer.WriteString (this.JABCodeSymbolEccLevel);
		writer.WriteEndElement ();
		writer.WriteStartElement ("JABCodeSymbolPosition");
		writer.WriteString (this.JABCodeSymbolPosition);
		writer.WriteEndElement ();
		writer.WriteStartElement ("JABCodeSymbolVersion");
		writer.WriteString (this.JABCodeSymbolVersion);
		writer.WriteEndElement ();
		writer.WriteStartElement ("Code11TwoDigitsChecksum");
		writer.WriteString (this.Code11TwoDigitsChecksum.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("Tlc39MicroPdf417BarWidth");
		writer.WriteString (this.Tlc39MicroPdf417BarWidth.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("Tlc39MicroPdf417RowBarHeight");
		writer.WriteString (this.Tlc39MicroPdf417RowBarHeight.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("RectMicroQRCodeVersion");
		// Written through the parameterless ToString, so the element holds that type's default
		// text for the current setting.
		writer.WriteString (this.RectMicroQRCodeVersion.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("UltracodeModuleSize");
		writer.WriteString (this.UltracodeModuleSize.ToString (System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEndElement ();
		writer.WriteStartElement ("UltracodeErrorCorrection");
		writer.WriteString (this.UltracodeErrorCorrection.ToString ());
		writer.WriteEndElement (); 
		writer.WriteStartElement ("QRCodeMask");
		// The mask value goes through the parameterless ToString like the other QR code settings
		// written earlier.
		writer.WriteString (this.QRCodeMask.ToString ());
		writer.WriteEndElement (); 
		writer.WriteStartElement ("ArtModuleShape");
		// The two shape settings are written as their ToString text, one element each, and they
		// are the last children inside the wrapper.
		writer.WriteString (this.ArtModuleShape.ToString ());
		writer.WriteEndElement ();
		writer.WriteStartElement ("ArtFinderShape");
		writer.WriteString (this.ArtFinderShape.ToString ());
		writer.WriteEndElement ();

		// Closes the BarcodeProfessional element opened at the start. It has to stay the final
		// call: anything written after it would land outside the wrapper rather than among the
		// settings.
		writer.WriteEndElement ();
        }
    }
}
