/*
 * Writes the barcode's current settings into a SerializationInfo as named entries, one AddValue
 * call per setting, in the form used by .NET runtime serialization through ISerializable. Each
 * entry name comes from LocalizedText.GetString called with an integer, so the names are resolved
 * at run time and not written as literals here. Values that are not plain data are flattened
 * before they are stored: colors become ARGB integers, each font is split into name, size in
 * points and style text, padding becomes the string from ToCsv, and the text rendering hint
 * becomes text. Code that restores the settings has to look each entry up under the same name and
 * rebuild these values from their flattened forms.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Neodynamic.SDK.Barcode
{
	public partial class BarcodeProfessional : ISerializable, IXmlSerializable, IDisposable, ICloneable
	{
		/// <summary>
		/// Takes the same parameters as ISerializable.GetObjectData and only reads properties, so
		/// calling it does not change the barcode's state. SerializationInfo.AddValue throws a
		/// SerializationException when a name is added twice, so the strings that all these
		/// GetString ids resolve to must differ from one another. Font and TextFont must be
		/// non-null, because their Name, SizeInPoints and Style are read directly and a null font
		/// ends the method with a NullReferenceException partway through filling the info.
		/// </summary>
		private void SerializeSettings(SerializationInfo info, StreamingContext context)
		{
			// Entries are keyed by name and not by position, so a reader can fetch them in any
			// order; moving these calls around does not change what a name-based reader gets back.
			info.AddValue(LocalizedText.GetString(-1709349182), AddChecksum);
			info.AddValue(LocalizedText.GetString(-1709349196), AntiAlias);
			info.AddValue(LocalizedText.GetString(-1709349212), AutoSize);
			info.AddValue(LocalizedText.GetString(-1709359791), AztecCodeFormat);
			info.AddValue(LocalizedText.GetString(-1709349229), AztecCodeErrorCorrection);
			info.AddValue(LocalizedText.GetString(-1709352590), AztecCodeModuleSize);
			info.AddValue(LocalizedText.GetString(-1709352596), AztecCodeRune);
			info.AddValue(LocalizedText.GetString(-1709352640), AztecCodeByteEncodingName);
			info.AddValue(LocalizedText.GetString(-1709352672), AztecCodeProcessTilde);
			// ToArgb packs alpha, red, green and blue into one 32-bit signed integer, so the color
			// survives as a plain number. For example, opaque white (A, R, G, B all 255) becomes
			// 0xFFFFFFFF, which is -1 as an int, and Color.FromArgb(-1) gives the same channels
			// back. The known-color name is not kept, so the rebuilt value has the same channels
			// but does not compare equal to the named color.
			info.AddValue(LocalizedText.GetString(-1709352676), BackColor.ToArgb());
			// Padding is stored as the text ToCsv returns, not as an object, so restoring it needs
			// the matching parse of that text.
			info.AddValue(LocalizedText.GetString(-1709352692), BarcodePadding.ToCsv());
			info.AddValue(LocalizedText.GetString(-1709352479), BarcodeUnit);
			info.AddValue(LocalizedText.GetString(-1709352493), BarColor.ToArgb());
			info.AddValue(LocalizedText.GetString(-1709352510), BarHeight);
			info.AddValue(LocalizedText.GetString(-1709352526), BarRatio);
			info.AddValue(LocalizedText.GetString(-1709352543), BarWidth);
			info.AddValue(LocalizedText.GetString(-1709352560), BarWidthAdjustment);
			info.AddValue(LocalizedText.GetString(-1709352567), BearerBarStyle);
			info.AddValue(LocalizedText.GetString(-1709352834), BearerBarWidth);
			info.AddValue(LocalizedText.GetString(-1709352877), BorderColor.ToArgb());
			info.AddValue(LocalizedText.GetString(-1709352891), BorderWidth);
			info.AddValue(LocalizedText.GetString(-1709352905), BottomMargin);
			info.AddValue(LocalizedText.GetString(-1709352918), CodabarStartChar);
			info.AddValue(LocalizedText.GetString(-1709352959), CodabarStopChar);
			info.AddValue(LocalizedText.GetString(-1709348829), Code);
			info.AddValue(LocalizedText.GetString(-1709352713), Code128CharSet);
			info.AddValue(LocalizedText.GetString(-1709352724), Code16kMode);
			info.AddValue(LocalizedText.GetString(-1709352738), CodeAlignment);
			info.AddValue(LocalizedText.GetString(-1709352782), DataMatrixEncoding);
			info.AddValue(LocalizedText.GetString(-1709368932), DataMatrixFormat);
			info.AddValue(LocalizedText.GetString(-1709352789), DataMatrixModuleSize);
			info.AddValue(LocalizedText.GetString(-1709352826), DataMatrixProcessTilde);
			info.AddValue(LocalizedText.GetString(-1709352093), DisplayChecksum);
			info.AddValue(LocalizedText.GetString(-1709352103), DisplayCode);
			info.AddValue(LocalizedText.GetString(-1709352117), DisplayLightMarginIndicator);
			info.AddValue(LocalizedText.GetString(-1709352147), DisplayStartStopChar);
			info.AddValue(LocalizedText.GetString(-1709352184), EanUpcSupplement);
			info.AddValue(LocalizedText.GetString(-1709351937), EanUpcSupplementCode);
			info.AddValue(LocalizedText.GetString(-1709351974), EanUpcSupplementSeparation);
			info.AddValue(LocalizedText.GetString(-1709352005), EanUpcSupplementTopMargin);
			info.AddValue(LocalizedText.GetString(-1709352037), Extended);
			// A font is not stored as one object but as three entries: its family name, its size
			// and its style. Rebuilding it means creating a new font from these three values.
			info.AddValue(LocalizedText.GetString(-1709352054), Font.Name);
			// SizeInPoints is used rather than Size, so the stored number is in points whatever
			// unit the font was created with; a font made at 12 pixels is stored as its point
			// equivalent, and a reader can rebuild it in points without knowing the original unit.
			info.AddValue(LocalizedText.GetString(-1709352326), Font.SizeInPoints);
			// The style is stored as the enum's text. For a flags value such as Bold combined with
			// Italic, ToString gives "Bold, Italic", which Enum.Parse turns back into the combined
			// value.
			info.AddValue(LocalizedText.GetString(-1709352342), Font.Style.ToString());
			info.AddValue(LocalizedText.GetString(-1709352357), ForeColor.ToArgb());
			info.AddValue(LocalizedText.GetString(-1709352373), GuardBar);
			info.AddValue(LocalizedText.GetString(-1709352390), GuardBarHeight);
			info.AddValue(LocalizedText.GetString(-1709352401), Height);
			info.AddValue(LocalizedText.GetString(-1709352420), HibcFormatHumanReadableText);
			info.AddValue(LocalizedText.GetString(-1709352194), HumanReadableText);
			info.AddValue(LocalizedText.GetString(-1709352234), Isbt128DataStructure);
			info.AddValue(LocalizedText.GetString(-1709352271), EanUpcSupplementCode);
			info.AddValue(LocalizedText.GetString(-1709352278), MaxiCodeMode);
			info.AddValue(LocalizedText.GetString(-1709352291), MaxiCodeProcessTilde);
			info.AddValue(LocalizedText.GetString(-1709351560), MaxiCodeSymbolCount);
			info.AddValue(LocalizedText.GetString(-1709351598), MaxiCodeSymbolIndex);
			info.AddValue(LocalizedText.GetString(-1709345083), MicroPdf417Version);
			info.AddValue(LocalizedText.GetString(-1709348541), MicroQRCodeVersion);
			info.AddValue(LocalizedText.GetString(-1709351604), Monochrome);
			info.AddValue(LocalizedText.GetString(-1709351619), MsiChecksum);
			info.AddValue(LocalizedText.GetString(-1709351633), Pdf417FileId);
			info.AddValue(LocalizedText.GetString(-1709351678), Pdf417SegmentCount);
			info.AddValue(LocalizedText.GetString(-1709351429), Pdf417SegmentIndex);
			info.AddValue(LocalizedText.GetString(-1709347582), Pdf417AspectRatio);
			info.AddValue(LocalizedText.GetString(-1709359855), Pdf417Columns);
			info.AddValue(LocalizedText.GetString(-1709351468), Pdf417CompactionType);
			info.AddValue(LocalizedText.GetString(-1709351473), Pdf417ErrorCorrectionLevel);
			info.AddValue(LocalizedText.GetString(-1709359867), Pdf417Rows);
			info.AddValue(LocalizedText.GetString(-1709351536), Pdf417Truncated);
			info.AddValue(LocalizedText.GetString(-1709351546), Pdf417ByteEncodingName);
			info.AddValue(LocalizedText.GetString(-1709351837), PharmacodeBarsSpacing);
			info.AddValue(LocalizedText.GetString(-1709351841), PharmacodeThickBarWidth);
			info.AddValue(LocalizedText.GetString(-1709351875), PharmacodeThinBarWidth);
			info.AddValue(LocalizedText.GetString(-1709351910), PlanetHeightShortBar);
			info.AddValue(LocalizedText.GetString(-1709351691), PlanetHeightTallBar);
			info.AddValue(LocalizedText.GetString(-1709351697), PostnetHeightShortBar);
			info.AddValue(LocalizedText.GetString(-1709351733), PostnetHeightTallBar);
			info.AddValue(LocalizedText.GetString(-1709351770), Postal4StateBarsSpacing);
			info.AddValue(LocalizedText.GetString(-1709351804), Postal4StateTrackerBarHeight);
			info.AddValue(LocalizedText.GetString(-1709351065), Postal4StateTrackerBarWidth);
			info.AddValue(LocalizedText.GetString(-1709351095), Postal4StateAddStartStopChar);
			info.AddValue(LocalizedText.GetString(-1709351124), QRCodeByteEncodingName);
			info.AddValue(LocalizedText.GetString(-1709351159), QRCodeEncoding);
			info.AddValue(LocalizedText.GetString(-1709345090), QRCodeErrorCorrectionLevel);
			info.AddValue(LocalizedText.GetString(-1709350914), QRCodeVersion);
			info.AddValue(LocalizedText.GetString(-1709350958), QRCodeModuleSize);
			info.AddValue(LocalizedText.GetString(-1709350967), QRCodeProcessTilde);
			info.AddValue(LocalizedText.GetString(-1709351006), QuietZoneWidth);
			info.AddValue(LocalizedText.GetString(-1709351017), Rotate);
			info.AddValue(LocalizedText.GetString(-1709373323), SegmentsPerRow);
			info.AddValue(LocalizedText.GetString(-1709351036), Symbology);
			info.AddValue(LocalizedText.GetString(-1709351308), TelepenEncoding);
			info.AddValue(LocalizedText.GetString(-1709348818), Text);
			info.AddValue(LocalizedText.GetString(-1709351318), TextAlignment);
			// The human-readable text has its own font, written with the same three-entry scheme
			// as Font but under separate names, so the two fonts can differ and are restored
			// independently.
			info.AddValue(LocalizedText.GetString(-1709351330), TextFont.Name);
			info.AddValue(LocalizedText.GetString(-1709351374), TextFont.SizeInPoints);
			info.AddValue(LocalizedText.GetString(-1709351386), TextFont.Style.ToString());
			info.AddValue(LocalizedText.GetString(-1709351397), TextForeColor.ToArgb());
			info.AddValue(LocalizedText.GetString(-1709351409), TopMargin);
			info.AddValue(LocalizedText.GetString(-1709351169), UpcESystem);
			info.AddValue(LocalizedText.GetString(-1709351216), UseQuietZoneForText);
			info.AddValue(LocalizedText.GetString(-1709351222), UspsFimPattern);
			info.AddValue(LocalizedText.GetString(-1709351233), UspsHorizontalBarsCount);
			info.AddValue(LocalizedText.GetString(-1709351267), Width);
			// These entries come after unrelated settings in the list. Because lookup is by name,
			// their position has no effect on a reader.
			info.AddValue(LocalizedText.GetString(-1709351287), DataMatrixFileId);
			info.AddValue(LocalizedText.GetString(-1709354656), DataMatrixSymbolCount);
			info.AddValue(LocalizedText.GetString(-1709354660), DataMatrixSymbolIndex);
			info.AddValue(LocalizedText.GetString(-1709354696), MICRCharHeight);
			info.AddValue(LocalizedText.GetString(-1709354707), MICRCharWidths);
			info.AddValue(LocalizedText.GetString(-1709354750), MICRCharSpacing);
			info.AddValue(LocalizedText.GetString(-1709354504), DataMatrixByteEncodingName);
			// The rendering hint is written as its name text, not as its numeric value, so a
			// reader has to parse it back by name.
			info.AddValue(LocalizedText.GetString(-1709354535), TextRenderingHint.ToString());
			info.AddValue(LocalizedText.GetString(-1709354575), EanUpcAutoBWAfor1278DigitsEnabled);
			info.AddValue(LocalizedText.GetString(-1709354599), EanUpcMagnificationFactor);
			info.AddValue(LocalizedText.GetString(-1709354887), HibcUseIsoIec15434Encoding);
			info.AddValue(LocalizedText.GetString(-1709354918), SnapsToDevicePixels);
			info.AddValue(LocalizedText.GetString(-1709354956), HanXinCodeByteEncodingName);
			info.AddValue(LocalizedText.GetString(-1709354987), HanXinCodeEncoding);
			info.AddValue(LocalizedText.GetString(-1709354994), HanXinCodeErrorCorrectionLevel);
			info.AddValue(LocalizedText.GetString(-1709375393), HanXinCodeVersion);
			info.AddValue(LocalizedText.GetString(-1709354797), HanXinCodeModuleSize);
			info.AddValue(LocalizedText.GetString(-1709354802), HanXinCodeProcessTilde);
			info.AddValue(LocalizedText.GetString(-1709354837), Itf14LeftHMark);
			info.AddValue(LocalizedText.GetString(-1709354880), Itf14RightHMark);
			info.AddValue(LocalizedText.GetString(-1709354122), ArtBarImagePattern);
			// The logo image is added as the object itself, so whatever formatter later writes
			// this info has to be able to serialize that object's runtime type. A null image is
			// accepted by AddValue and stored as null.
			info.AddValue(LocalizedText.GetString(-1709354129), ArtLogoImage);
			info.AddValue(LocalizedText.GetString(-1709354174), ArtLogoImageOpacity);
			info.AddValue(LocalizedText.GetString(-1709354180), ArtLogoImagePercentage);
			info.AddValue(LocalizedText.GetString(-1709354215), ArtLogoImagePosition);
			info.AddValue(LocalizedText.GetString(-1709353996), MaxiCodeDrawPixelBasedSymbol);
			info.AddValue(LocalizedText.GetString(-1709353855), GS1DataStrictValidation);
			info.AddValue(LocalizedText.GetString(-1709354025), DotCodeModuleSize);
			info.AddValue(LocalizedText.GetString(-1709354033), DotCodeProcessTilde);
			info.AddValue(LocalizedText.GetString(-1709368703), DotCodeColumns);
			info.AddValue(LocalizedText.GetString(-1709367946), DotCodeRows);
			info.AddValue(LocalizedText.GetString(-1709354071), DotCodeAspectRatio);
			info.AddValue(LocalizedText.GetString(-1709354110), DotCodeModuleShape);
			info.AddValue(LocalizedText.GetString(-1709354373), FitProportional);
			info.AddValue(LocalizedText.GetString(-1709354415), BorderRadius);
			info.AddValue(LocalizedText.GetString(-1709354428), DataMatrixIncludeRectFormatsInAutoMode);
			// Each of the eight Pharmacode2D color fields is flattened to an ARGB integer like the
			// other colors. All eight are written whatever value Pharmacode2DColorFields holds, so
			// a reader always finds every color name present.
			info.AddValue(LocalizedText.GetString(-1709354479), Pharmacode2DColorField1.ToArgb());
			info.AddValue(LocalizedText.GetString(-1709354481), Pharmacode2DColorField2.ToArgb());
			info.AddValue(LocalizedText.GetString(-1709354259), Pharmacode2DColorField3.ToArgb());
			info.AddValue(LocalizedText.GetString(-1709354293), Pharmacode2DColorField4.ToArgb());
			info.AddValue(LocalizedText.GetString(-1709354327), Pharmacode2DColorField5.ToArgb());
			info.AddValue(LocalizedText.GetString(-1709354361), Pharmacode2DColorField6.ToArgb());
			info.AddValue(LocalizedText.GetString(-1709353627), Pharmacode2DColorField7.ToArgb());
			info.AddValue(LocalizedText.GetString(-1709353661), Pharmacode2DColorField8.ToArgb());
			info.AddValue(LocalizedText.GetString(-1709353695), Pharmacode2DColorFields);
			info.AddValue(LocalizedText.GetString(-1709353697), Pharmacode2DTriggerMark);
			// ChannelCode and the JABCode entries that follow are written as their property
			// values, with no conversion step.
			info.AddValue(LocalizedText.GetString(-1709353475), ChannelCode);
			info.AddValue(LocalizedText.GetString(-1709353489), JABCodeColors);
			info.AddValue(LocalizedText.GetString(-1709353533), JABCodeModuleSize);
			info.AddValue(LocalizedText.GetString(-1709353541), JABCodeSymbolCount);
			info.AddValue(LocalizedText.GetString(-1709343642), JABCodeSymbolEccLevel);
			info.AddValue(LocalizedText.GetString(-1709353580), JABCodeSymbolPosition);
			info.AddValue(LocalizedText.GetString(-1709343331), JABCodeSymbolVersion);
			info.AddValue(LocalizedText.GetString(-1709353872), Code11TwoDigitsChecksum);
			info.AddValue(LocalizedText.GetString(-1709353874), Tlc39MicroPdf417BarWidth);
			info.AddValue(LocalizedText.GetString(-1709353907), Tlc39MicroPdf417RowBarHeight);
			info.AddValue(LocalizedText.GetString(-1709353968), RectMicroQRCodeVersion);
			info.AddValue(LocalizedText.GetString(-1709353971), UltracodeModuleSize);
			info.AddValue(LocalizedText.GetString(-1709353753), UltracodeErrorCorrection);
			// The last group covers the QR code mask and the art module and finder shapes, also
			// passed straight to AddValue; settings added later are appended in the same way under
			// new distinct names.
			info.AddValue(LocalizedText.GetString(-1709353786), QRCodeMask);
			info.AddValue(LocalizedText.GetString(-1709353801), ArtModuleShape);
			info.AddValue(LocalizedText.GetString(-1709353812), ArtFinderShape);
		}
	}
}
