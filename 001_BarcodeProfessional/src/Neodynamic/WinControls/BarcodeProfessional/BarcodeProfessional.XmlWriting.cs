/*
 * Turns the barcode control's current configuration into XML text for a class that declares
 * IXmlSerializable. A single private method writes the properties in a fixed order. Each property
 * becomes a separate element with text content only and no attributes, all under one wrapper
 * element. Values become text by a few fixed conversions: booleans and enumeration members through
 * ToString, fractional numbers in the invariant culture, colors as ARGB integers, and fonts as
 * name, point size and style. Anything that reads this XML has to reverse the same conversion for
 * each element.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Globalization;


namespace Neodynamic.WinControls.BarcodeProfessional {
	/// <summary>
	/// Generate and display barcode images.
	/// </summary>
	public partial class BarcodeProfessional : Control, ISerializable, ICloneable, IXmlSerializable {

		#region Private members


		/// <summary>
		/// Writes every setting as a child of one Properties element, one element per setting,
		/// named after its property. Font and TextFont are split into three elements each, and the
		/// supplement code is written twice, the second time under the reader's key for it. All
		/// elements are written whatever the selected Symbology is, so settings the current
		/// symbology ignores are stored too. The writer must already be at a point where an element
		/// may start; the caller opens and closes the document and any enclosing element.
		/// </summary>
		private void SerializeSettings(XmlWriter writer) {
			// Opens the wrapper element. The braced block below only marks the scope visually; the
			// actual nesting comes from this call pairing with the end call at the bottom of the
			// method.
			writer.WriteStartElement("Properties");
			{

				// Every setting uses the same three calls: open an element named after the
				// property, write its value as text, close it. Starts and ends must stay paired,
				// because a missing end call would nest every later setting inside this one and
				// leave the wrapper unbalanced.
				writer.WriteStartElement("AddChecksum");
				// Boolean ToString yields "True" or "False" whatever the current culture is, so
				// the stored text is the same on every machine.
				writer.WriteString(this.AddChecksum.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("AntiAlias");
				writer.WriteString(this.AntiAlias.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("AutoSize");
				writer.WriteString(this.AutoSize.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("AztecCodeErrorCorrection");
				// Enumeration values are stored by member name rather than by number. If an enum
				// member is renamed, the text written here changes too, and data saved under the
				// old name no longer matches any member.
				writer.WriteString(this.AztecCodeErrorCorrection.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("AztecCodeFormat");
				writer.WriteString(this.AztecCodeFormat.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("AztecCodeModuleSize");
				// Numeric settings that may carry fractions are formatted in the invariant
				// culture, so the decimal separator is always a period. For example, 2.5 is
				// written as "2.5", where a culture using a comma would otherwise produce "2,5".
				writer.WriteString(this.AztecCodeModuleSize.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("AztecCodeRune");
				writer.WriteString(this.AztecCodeRune.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("AztecCodeByteEncodingName");
				// Encoding names are string properties handed straight to the writer. The writer
				// escapes characters such as & and < itself, so the value needs no extra encoding
				// here.
				writer.WriteString(this.AztecCodeByteEncodingName);
				writer.WriteEndElement();


				writer.WriteStartElement("AztecCodeProcessTilde");
				writer.WriteString(this.AztecCodeProcessTilde.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("BackColor");
				// A color is flattened to its signed 32-bit ARGB integer. Opaque white,
				// 0xFFFFFFFF, is written as -1, and opaque red, 0xFFFF0000, as -65536. A named or
				// system color keeps only its channel values, not its name.
				writer.WriteString(this.BackColor.ToArgb().ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("BarcodePadding");
				// Padding goes through its own ToConfigString conversion instead of ToString, so
				// the text here has whatever layout that method produces, and a reader must accept
				// that same layout.
				writer.WriteString(this.BarcodePadding.ToConfigString());
				writer.WriteEndElement();


				writer.WriteStartElement("BarcodeUnit");
				// The unit is stored by name. The sizes and margins written as bare numbers
				// elsewhere in this list carry no unit in their own text.
				writer.WriteString(this.BarcodeUnit.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("BarColor");
				writer.WriteString(this.BarColor.ToArgb().ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("BarHeight");
				// Bar dimensions, margins and border widths below follow the same
				// invariant-culture rule as the module sizes.
				writer.WriteString(this.BarHeight.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("BarRatio");
				writer.WriteString(this.BarRatio.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("BarWidth");
				writer.WriteString(this.BarWidth.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("BarWidthAdjustment");
				writer.WriteString(this.BarWidthAdjustment.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("BearerBarStyle");
				writer.WriteString(this.BearerBarStyle.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("BearerBarWidth");
				writer.WriteString(this.BearerBarWidth.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("BorderColor");
				writer.WriteString(this.BorderColor.ToArgb().ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("BorderWidth");
				writer.WriteString(this.BorderWidth.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("BottomMargin");
				writer.WriteString(this.BottomMargin.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("CodabarStartChar");
				writer.WriteString(this.CodabarStartChar.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("CodabarStopChar");
				writer.WriteString(this.CodabarStopChar.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Code");
				// The barcode data is written as element text. The writer escapes XML-special
				// characters, so data containing < or & is stored as literal text rather than
				// markup.
				writer.WriteString(this.Code);
				writer.WriteEndElement();


				writer.WriteStartElement("Code128CharSet");
				writer.WriteString(this.Code128CharSet.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Code16kMode");
				writer.WriteString(this.Code16kMode.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("CodeAlignment");
				writer.WriteString(this.CodeAlignment.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("DataMatrixEncoding");
				writer.WriteString(this.DataMatrixEncoding.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("DataMatrixFormat");
				writer.WriteString(this.DataMatrixFormat.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("DataMatrixModuleSize");
				writer.WriteString(this.DataMatrixModuleSize.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("DataMatrixProcessTilde");
				writer.WriteString(this.DataMatrixProcessTilde.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("DataMatrixByteEncodingName");
				writer.WriteString(this.DataMatrixByteEncodingName);
				writer.WriteEndElement();


				writer.WriteStartElement("DisplayChecksum");
				writer.WriteString(this.DisplayChecksum.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("DisplayCode");
				writer.WriteString(this.DisplayCode.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("DisplayStartStopChar");
				writer.WriteString(this.DisplayStartStopChar.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("DisplayLightMarginIndicator");
				writer.WriteString(this.DisplayLightMarginIndicator.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("EanUpcSupplementCode");
				writer.WriteString(this.EanUpcSupplementCode);
				writer.WriteEndElement();


				writer.WriteStartElement("EanUpcSupplement");
				writer.WriteString(this.EanUpcSupplement.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("EanUpcSupplementSeparation");
				writer.WriteString(this.EanUpcSupplementSeparation.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("EanUpcSupplementTopMargin");
				writer.WriteString(this.EanUpcSupplementTopMargin.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("Extended");
				writer.WriteString(this.Extended.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("FontName");
				// Only the family name, size and style of the font are kept. Other Font details,
				// such as the unit it was created in or its character set, are not written.
				writer.WriteString(this.Font.Name);
				writer.WriteEndElement();


				writer.WriteStartElement("FontSize");
				// SizeInPoints converts from whatever unit the font was created in, so a font of
				// 0.5 inch is stored as 36. The invariant culture keeps a size such as 10.5 as
				// "10.5".
				writer.WriteString(this.Font.SizeInPoints.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("FontStyle");
				// FontStyle is a flags enumeration, so a combination is written as a
				// comma-separated list of names, for example "Bold, Italic". A font with no style
				// flags is written as "Regular".
				writer.WriteString(this.Font.Style.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("ForeColor");
				// Same ARGB conversion as BackColor. Opaque black, 0xFF000000, becomes -16777216.
				writer.WriteString(this.ForeColor.ToArgb().ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("GuardBar");
				writer.WriteString(this.GuardBar.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("GuardBarHeight");
				writer.WriteString(this.GuardBarHeight.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("Height");
				// Height is written here, but Width appears far later in the sequence, so the two
				// size elements are not adjacent in the output.
				writer.WriteString(this.Height.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				// The supplement code is stored a second time here, under the key the reader and the
				// binary data use for this place, not under its own element name again.
				writer.WriteStartElement(ResourceStrings.GetString(-1988588179));
				// This is the same property written under EanUpcSupplementCode above, so both
				// elements hold identical text within a single call.
				writer.WriteString(this.EanUpcSupplementCode);
				writer.WriteEndElement();


				writer.WriteStartElement("HibcFormatHumanReadableText");
				writer.WriteString(this.HibcFormatHumanReadableText.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("HumanReadableText");
				// Every element is written unconditionally, so an empty human-readable text still
				// produces an element. The presence of the element therefore does not mean a value
				// was set.
				writer.WriteString(this.HumanReadableText);
				writer.WriteEndElement();


				writer.WriteStartElement("Isbt128DataStructure");
				writer.WriteString(this.Isbt128DataStructure.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("MaxiCodeMode");
				writer.WriteString(this.MaxiCodeMode.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("MaxiCodeProcessTilde");
				writer.WriteString(this.MaxiCodeProcessTilde.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("MaxiCodeSymbolCount");
				writer.WriteString(this.MaxiCodeSymbolCount.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("MaxiCodeSymbolIndex");
				writer.WriteString(this.MaxiCodeSymbolIndex.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("MicroPdf417Version");
				writer.WriteString(this.MicroPdf417Version.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("MicroQRCodeVersion");
				writer.WriteString(this.MicroQRCodeVersion.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Monochrome");
				writer.WriteString(this.Monochrome.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("MsiChecksum");
				writer.WriteString(this.MsiChecksum.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Pdf417FileId");
				// The file id is a string and is stored exactly as held. The segment count and
				// index that follow are separate elements.
				writer.WriteString(this.Pdf417FileId);
				writer.WriteEndElement();


				writer.WriteStartElement("Pdf417SegmentCount");
				writer.WriteString(this.Pdf417SegmentCount.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Pdf417SegmentIndex");
				writer.WriteString(this.Pdf417SegmentIndex.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Pdf417AspectRatio");
				writer.WriteString(this.Pdf417AspectRatio.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("Pdf417Columns");
				writer.WriteString(this.Pdf417Columns.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Pdf417CompactionType");
				writer.WriteString(this.Pdf417CompactionType.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Pdf417ErrorCorrectionLevel");
				writer.WriteString(this.Pdf417ErrorCorrectionLevel.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Pdf417Rows");
				writer.WriteString(this.Pdf417Rows.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Pdf417Truncated");
				writer.WriteString(this.Pdf417Truncated.ToString());
				writer.WriteEndElement();

				writer.WriteStartElement("Pdf417ByteEncodingName");
				writer.WriteString(this.Pdf417ByteEncodingName);
				writer.WriteEndElement();


				writer.WriteStartElement("PharmacodeBarsSpacing");
				writer.WriteString(this.PharmacodeBarsSpacing.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("PharmacodeThickBarWidth");
				writer.WriteString(this.PharmacodeThickBarWidth.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("PharmacodeThinBarWidth");
				writer.WriteString(this.PharmacodeThinBarWidth.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("PlanetHeightShortBar");
				writer.WriteString(this.PlanetHeightShortBar.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("PlanetHeightTallBar");
				writer.WriteString(this.PlanetHeightTallBar.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("PostnetHeightShortBar");
				writer.WriteString(this.PostnetHeightShortBar.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("PostnetHeightTallBar");
				writer.WriteString(this.PostnetHeightTallBar.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("Postal4StateBarsSpacing");
				writer.WriteString(this.Postal4StateBarsSpacing.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("Postal4StateTrackerBarHeight");
				writer.WriteString(this.Postal4StateTrackerBarHeight.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("Postal4StateTrackerBarWidth");
				writer.WriteString(this.Postal4StateTrackerBarWidth.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("Postal4StateAddStartStopChar");
				writer.WriteString(this.Postal4StateAddStartStopChar.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("QRCodeByteEncodingName");
				writer.WriteString(this.QRCodeByteEncodingName);
				writer.WriteEndElement();


				writer.WriteStartElement("QRCodeEncoding");
				writer.WriteString(this.QRCodeEncoding.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("QRCodeErrorCorrectionLevel");
				writer.WriteString(this.QRCodeErrorCorrectionLevel.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("QRCodeVersion");
				writer.WriteString(this.QRCodeVersion.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("QRCodeModuleSize");
				writer.WriteString(this.QRCodeModuleSize.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("QRCodeProcessTilde");
				writer.WriteString(this.QRCodeProcessTilde.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("QuietZoneWidth");
				writer.WriteString(this.QuietZoneWidth.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("Rotate");
				writer.WriteString(this.Rotate.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Symbology");
				// The selected symbology is stored by enum name at this fixed position in the
				// sequence rather than first. Nothing written before or after this element depends
				// on its value.
				writer.WriteString(this.Symbology.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("SegmentsPerRow");
				writer.WriteString(this.SegmentsPerRow.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("TelepenEncoding");
				writer.WriteString(this.TelepenEncoding.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Text");
				// Text is written as its own element, separate from Code and HumanReadableText, so
				// all three strings are kept independently even when they hold the same value.
				writer.WriteString(this.Text);
				writer.WriteEndElement();


				writer.WriteStartElement("TextAlignment");
				writer.WriteString(this.TextAlignment.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("TextFontName");
				// TextFont gets the same three-element split as Font, with a Text prefix on each
				// name, so the control font and the text font are kept apart and can differ.
				writer.WriteString(this.TextFont.Name);
				writer.WriteEndElement();


				writer.WriteStartElement("TextFontSize");
				writer.WriteString(this.TextFont.SizeInPoints.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("TextFontStyle");
				writer.WriteString(this.TextFont.Style.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("TextForeColor");
				// The text color is converted to ARGB on its own, independent of ForeColor.
				writer.WriteString(this.TextForeColor.ToArgb().ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("TopMargin");
				writer.WriteString(this.TopMargin.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("UpcESystem");
				writer.WriteString(this.UpcESystem.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("UseQuietZoneForText");
				writer.WriteString(this.UseQuietZoneForText.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("UspsFimPattern");
				writer.WriteString(this.UspsFimPattern.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("UspsHorizontalBarsCount");
				writer.WriteString(this.UspsHorizontalBarsCount.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Width");
				// Width is the counterpart of Height above and uses the same invariant-culture
				// formatting.
				writer.WriteString(this.Width.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("DataMatrixFileId");
				// The Data Matrix file id is a string written verbatim. Its symbol count and index
				// follow as separate elements.
				writer.WriteString(this.DataMatrixFileId);
				writer.WriteEndElement();


				writer.WriteStartElement("DataMatrixSymbolCount");
				writer.WriteString(this.DataMatrixSymbolCount.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("DataMatrixSymbolIndex");
				writer.WriteString(this.DataMatrixSymbolIndex.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("MICRCharHeight");
				writer.WriteString(this.MICRCharHeight.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("MICRCharWidths");
				// MICRCharWidths and MICRCharSpacing are string properties, so whatever format
				// they hold is written exactly as stored, with no conversion here.
				writer.WriteString(this.MICRCharWidths);
				writer.WriteEndElement();


				writer.WriteStartElement("MICRCharSpacing");
				writer.WriteString(this.MICRCharSpacing);
				writer.WriteEndElement();


				writer.WriteStartElement("EanUpcAutoBWAfor1278DigitsEnabled");
				writer.WriteString(this.EanUpcAutoBWAfor1278DigitsEnabled.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("EanUpcMagnificationFactor");
				// The magnification factor may carry a fraction, so it uses the invariant culture
				// like the other sizes.
				writer.WriteString(this.EanUpcMagnificationFactor.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();



				writer.WriteStartElement("HibcUseIsoIec15434Encoding");
				writer.WriteString(this.HibcUseIsoIec15434Encoding.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("SnapsToDevicePixels");
				writer.WriteString(this.SnapsToDevicePixels.ToString());
				writer.WriteEndElement();



				writer.WriteStartElement("HanXinCodeByteEncodingName");
				writer.WriteString(this.HanXinCodeByteEncodingName);
				writer.WriteEndElement();


				writer.WriteStartElement("HanXinCodeEncoding");
				writer.WriteString(this.HanXinCodeEncoding.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("HanXinCodeErrorCorrectionLevel");
				writer.WriteString(this.HanXinCodeErrorCorrectionLevel.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("HanXinCodeVersion");
				writer.WriteString(this.HanXinCodeVersion.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("HanXinCodeModuleSize");
				writer.WriteString(this.HanXinCodeModuleSize.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("HanXinCodeProcessTilde");
				writer.WriteString(this.HanXinCodeProcessTilde.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Itf14LeftHMark");
				writer.WriteString(this.Itf14LeftHMark.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Itf14RightHMark");
				writer.WriteString(this.Itf14RightHMark.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("ArtBarImagePattern");
				// ArtBarImagePattern and ArtLogoImage are strings written as they are. No image
				// data is produced here, only the string each property holds.
				writer.WriteString(this.ArtBarImagePattern);
				writer.WriteEndElement();


				writer.WriteStartElement("ArtLogoImage");
				writer.WriteString(this.ArtLogoImage);
				writer.WriteEndElement();


				writer.WriteStartElement("ArtLogoImageOpacity");
				// Opacity and percentage are written with ToString and no culture argument, so
				// their text takes whatever default form their type's ToString gives.
				writer.WriteString(this.ArtLogoImageOpacity.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("ArtLogoImagePercentage");
				writer.WriteString(this.ArtLogoImagePercentage.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("ArtLogoImagePosition");
				writer.WriteString(this.ArtLogoImagePosition.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("MaxiCodeDrawPixelBasedSymbol");
				writer.WriteString(this.MaxiCodeDrawPixelBasedSymbol.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("GS1DataStrictValidation");
				writer.WriteString(this.GS1DataStrictValidation.ToString());
				writer.WriteEndElement();

				
				writer.WriteStartElement("DotCodeModuleSize");
				writer.WriteString(this.DotCodeModuleSize.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("DotCodeProcessTilde");
				writer.WriteString(this.DotCodeProcessTilde.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("DotCodeColumns");
				writer.WriteString(this.DotCodeColumns.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("DotCodeRows");
				writer.WriteString(this.DotCodeRows.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("DotCodeAspectRatio");
				// DotCodeAspectRatio is a string property rather than a number, so it is written
				// verbatim and no culture formatting applies.
				writer.WriteString(this.DotCodeAspectRatio);
				writer.WriteEndElement();


				writer.WriteStartElement("DotCodeModuleShape");
				writer.WriteString(this.DotCodeModuleShape.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("FitProportional");
				writer.WriteString(this.FitProportional.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("BorderRadius");
				writer.WriteString(this.BorderRadius.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("DataMatrixIncludeRectFormatsInAutoMode");
				writer.WriteString(this.DataMatrixIncludeRectFormatsInAutoMode.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Pharmacode2DColorField1");
				// Each of the eight Pharmacode 2D color fields uses the same ARGB conversion, one
				// element per field. The number of fields in use is written after them, and all
				// eight are stored whatever that number is.
				writer.WriteString(this.Pharmacode2DColorField1.ToArgb().ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Pharmacode2DColorField2");
				writer.WriteString(this.Pharmacode2DColorField2.ToArgb().ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Pharmacode2DColorField3");
				writer.WriteString(this.Pharmacode2DColorField3.ToArgb().ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Pharmacode2DColorField4");
				writer.WriteString(this.Pharmacode2DColorField4.ToArgb().ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Pharmacode2DColorField5");
				writer.WriteString(this.Pharmacode2DColorField5.ToArgb().ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Pharmacode2DColorField6");
				writer.WriteString(this.Pharmacode2DColorField6.ToArgb().ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Pharmacode2DColorField7");
				writer.WriteString(this.Pharmacode2DColorField7.ToArgb().ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Pharmacode2DColorField8");
				writer.WriteString(this.Pharmacode2DColorField8.ToArgb().ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Pharmacode2DColorFields");
				// The field count follows the eight colors as its own element and is written with
				// plain ToString.
				writer.WriteString(this.Pharmacode2DColorFields.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Pharmacode2DTriggerMark");
				writer.WriteString(this.Pharmacode2DTriggerMark.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("ChannelCode");
				writer.WriteString(this.ChannelCode.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("JABCodeModuleSize");
				writer.WriteString(this.JABCodeModuleSize.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("JABCodeColors");
				// JABCode color count and symbol count are formatted in the invariant culture,
				// like the module size before them.
				writer.WriteString(this.JABCodeColors.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("JABCodeSymbolCount");
				writer.WriteString(this.JABCodeSymbolCount.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("JABCodeSymbolEccLevel");
				// The JABCode ECC level, position and version are string properties, written
				// verbatim with no parsing or checking here.
				writer.WriteString(this.JABCodeSymbolEccLevel);
				writer.WriteEndElement();


				writer.WriteStartElement("JABCodeSymbolPosition");
				writer.WriteString(this.JABCodeSymbolPosition);
				writer.WriteEndElement();


				writer.WriteStartElement("JABCodeSymbolVersion");
				writer.WriteString(this.JABCodeSymbolVersion);
				writer.WriteEndElement();


				writer.WriteStartElement("Code11TwoDigitsChecksum");
				writer.WriteString(this.Code11TwoDigitsChecksum.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("Tlc39MicroPdf417BarWidth");
				writer.WriteString(this.Tlc39MicroPdf417BarWidth.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("Tlc39MicroPdf417RowBarHeight");
				writer.WriteString(this.Tlc39MicroPdf417RowBarHeight.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("RectMicroQRCodeVersion");
				writer.WriteString(this.RectMicroQRCodeVersion.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("UltracodeModuleSize");
				writer.WriteString(this.UltracodeModuleSize.ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();


				writer.WriteStartElement("UltracodeErrorCorrection");
				writer.WriteString(this.UltracodeErrorCorrection.ToString());
				writer.WriteEndElement();


				
				// The QR mask is written with plain ToString, beside the other QR settings written
				// much earlier in the sequence.
				writer.WriteStartElement("QRCodeMask");
				writer.WriteString(this.QRCodeMask.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("ArtModuleShape");
				writer.WriteString(this.ArtModuleShape.ToString());
				writer.WriteEndElement();


				writer.WriteStartElement("ArtFinderShape");
				writer.WriteString(this.ArtFinderShape.ToString());
				// This is the last setting. A new setting goes inside this block before the
				// wrapper closes, under an element name the reading side also knows.
				writer.WriteEndElement();

			}

			// Closing the wrapper leaves the writer just after Properties, so the caller can write
			// sibling content or close its own enclosing element.
			writer.WriteEndElement();//Properties
		}



		#endregion



	}
}
