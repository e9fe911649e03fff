/*
 * Restores every setting of the barcode control from a SerializationInfo by reading one named
 * entry per property and assigning it through that property's setter. Each entry key is obtained
 * from ResourceStrings.GetString with a numeric id. Raw values are turned back into their runtime
 * types along the way: integers become ARGB colors, name/size/style triples become Font objects, a
 * string is parsed into the padding object, and boxed values are cast back to the control's enums.
 * Assignments run in a single fixed sequence, from the measurement unit first down to the art
 * shape settings last.
 */
#region Namespaces

using System;
using System.Runtime.Serialization;

using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using System.Data;

#endregion 

namespace Neodynamic.WinControls.BarcodeProfessional
{
    /// <summary>
    /// Windows Forms Barcode Control
    /// </summary>
    public partial class BarcodeProfessional : Control, ISerializable, IXmlSerializable, ICloneable
    {

        #region De-serialization

        /// <summary>
        /// Reads the entries one after another and gives the context argument no role. Every entry
        /// is required: if a key is missing, SerializationInfo throws SerializationException at
        /// that line. In that case the properties assigned before it keep their new values and the
        /// ones after it keep their old values. The whole method needs data written under exactly
        /// these key names.
        /// </summary>
        void ReadSerializedProperties(SerializationInfo info, StreamingContext context) {
            // Enum entries are fetched with GetValue and the target enum Type, then unboxed by the
            // cast. The first property set here is the unit, ahead of the many double-valued sizes
            // read further down.
            this.BarcodeUnit = (Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit)info.GetValue(ResourceStrings.GetString(-1988579139), typeof(Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit));
            // The typed getters (GetBoolean, GetInt32, GetDouble, GetString, GetSingle) ask the
            // info's converter to change a stored value of another type, for example a boxed Int32
            // read back by GetDouble. A stored value that cannot be converted raises an exception
            // and stops the restore at this point.
            this.AddChecksum = info.GetBoolean(ResourceStrings.GetString(-1988578946));
            this.AntiAlias = info.GetBoolean(ResourceStrings.GetString(-1988579060));
            this.AutoSize = info.GetBoolean(ResourceStrings.GetString(-1988579044));
            // The integer is passed to the setter unchanged. This method does no range check of
            // its own on it or on any other numeric entry.
            this.AztecCodeErrorCorrection = info.GetInt32(ResourceStrings.GetString(-1988579025));            
            this.AztecCodeFormat = (Neodynamic.WinControls.BarcodeProfessional.AztecCodeFormat)info.GetValue(ResourceStrings.GetString(-1988563997), typeof(Neodynamic.WinControls.BarcodeProfessional.AztecCodeFormat));
            this.AztecCodeModuleSize = info.GetDouble(ResourceStrings.GetString(-1988579122));            
            this.AztecCodeRune = info.GetInt32(ResourceStrings.GetString(-1988579100));            
            this.AztecCodeByteEncodingName = info.GetString(ResourceStrings.GetString(-1988579080));
            // Colors are stored as a single 32-bit ARGB integer and rebuilt with Color.FromArgb.
            // For example, -16777216 (0xFF000000) gives alpha 255 with red, green and blue all 0,
            // which is opaque black. The resulting Color is not a named color, even when its
            // components match one.
            this.BackColor = Color.FromArgb(info.GetInt32(ResourceStrings.GetString(-1988579176)));
            // BarcodePadding is not replaced. ParseFromString is called on the object the getter
            // returns, so that object is updated in place. The text format accepted is whatever
            // ParseFromString defines.
            this.BarcodePadding.ParseFromString(info.GetString(ResourceStrings.GetString(-1988579160)));
            this.BarColor = Color.FromArgb(info.GetInt32(ResourceStrings.GetString(-1988579245)));
            // The bar dimensions below are plain doubles, read after the unit entry above has
            // already been restored.
            this.BarHeight = info.GetDouble(ResourceStrings.GetString(-1988579230));            
            this.BarRatio = info.GetDouble(ResourceStrings.GetString(-1988579214));            
            this.BarWidth = info.GetDouble(ResourceStrings.GetString(-1988579203));            
            this.BarWidthAdjustment = info.GetDouble(ResourceStrings.GetString(-1988579316));            
            this.BearerBarStyle = (Neodynamic.WinControls.BarcodeProfessional.BearerBarStyle)info.GetValue(ResourceStrings.GetString(-1988579291), typeof(Neodynamic.WinControls.BarcodeProfessional.BearerBarStyle));
            this.BearerBarWidth = info.GetDouble(ResourceStrings.GetString(-1988579266));            
            this.BorderColor = Color.FromArgb(info.GetInt32(ResourceStrings.GetString(-1988587565)));
            this.BorderWidth = info.GetDouble(ResourceStrings.GetString(-1988587551));            
            this.BottomMargin = info.GetDouble(ResourceStrings.GetString(-1988587529));            
            this.CodabarStartChar = (Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar)info.GetValue(ResourceStrings.GetString(-1988587638), typeof(Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar));
            this.CodabarStopChar = (Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar)info.GetValue(ResourceStrings.GetString(-1988587619), typeof(Neodynamic.WinControls.BarcodeProfessional.CodabarStartStopChar));
            // The barcode's value is read from its own key, separate from the Control.Text entry
            // read further down.
            this.Code = info.GetString(ResourceStrings.GetString(-1988575616));            
            this.Code128CharSet = (Neodynamic.WinControls.BarcodeProfessional.Code128)info.GetValue(ResourceStrings.GetString(-1988587593), typeof(Neodynamic.WinControls.BarcodeProfessional.Code128));
            this.Code16kMode = (Neodynamic.WinControls.BarcodeProfessional.Code16k)info.GetValue(ResourceStrings.GetString(-1988587704), typeof(Neodynamic.WinControls.BarcodeProfessional.Code16k));            
            this.CodeAlignment = (Neodynamic.WinControls.BarcodeProfessional.Alignment)info.GetValue(ResourceStrings.GetString(-1988587682), typeof(Neodynamic.WinControls.BarcodeProfessional.Alignment));
            this.DataMatrixEncoding = (Neodynamic.WinControls.BarcodeProfessional.DataMatrixEncoding)info.GetValue(ResourceStrings.GetString(-1988587662), typeof(Neodynamic.WinControls.BarcodeProfessional.DataMatrixEncoding));
            this.DataMatrixFormat = (Neodynamic.WinControls.BarcodeProfessional.DataMatrixFormat)info.GetValue(ResourceStrings.GetString(-1988571346), typeof(Neodynamic.WinControls.BarcodeProfessional.DataMatrixFormat));
            this.DataMatrixModuleSize = info.GetDouble(ResourceStrings.GetString(-1988587765));            
            this.DataMatrixProcessTilde = info.GetBoolean(ResourceStrings.GetString(-1988587738));            
            this.DataMatrixByteEncodingName = info.GetString(ResourceStrings.GetString(-1988589488));
            this.DisplayChecksum = info.GetBoolean(ResourceStrings.GetString(-1988587837));            
            this.DisplayCode = info.GetBoolean(ResourceStrings.GetString(-1988587819));            
            this.DisplayLightMarginIndicator = info.GetBoolean(ResourceStrings.GetString(-1988587797));            
            this.DisplayStartStopChar = info.GetBoolean(ResourceStrings.GetString(-1988587895));            
            this.EanUpcSupplementCode = info.GetString(ResourceStrings.GetString(-1988587841));
            this.EanUpcSupplement = (Neodynamic.WinControls.BarcodeProfessional.Supplement)info.GetValue(ResourceStrings.GetString(-1988587868), typeof(Neodynamic.WinControls.BarcodeProfessional.Supplement));            
            this.EanUpcSupplementSeparation = info.GetDouble(ResourceStrings.GetString(-1988587942));            
            this.EanUpcSupplementTopMargin = info.GetDouble(ResourceStrings.GetString(-1988587909));            
            this.Extended = info.GetBoolean(ResourceStrings.GetString(-1988588005));
            // The style is stored as the enum's text and parsed back with Enum.Parse. A
            // comma-separated list such as "Bold, Italic" combines flags into Bold|Italic, which
            // is 1|2 = 3. A name that FontStyle does not define throws ArgumentException.
            FontStyle fontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), info.GetString(ResourceStrings.GetString(-1988588086)));
            // The control font is rebuilt from three separate entries: family name, size as a
            // float, and the parsed style. This Font constructor measures the size in points and
            // rejects a size that is zero or negative.
            this.Font = new Font(info.GetString(ResourceStrings.GetString(-1988587990)), info.GetSingle(ResourceStrings.GetString(-1988587974)), fontStyle);            
            this.ForeColor = Color.FromArgb(info.GetInt32(ResourceStrings.GetString(-1988588069)));
            this.GuardBar = info.GetBoolean(ResourceStrings.GetString(-1988588053));            
            this.GuardBarHeight = info.GetDouble(ResourceStrings.GetString(-1988588038));            
            this.EanUpcSupplementCode = info.GetString(ResourceStrings.GetString(-1988588179));            
            // Control.Height, and Control.Width further down, take whole pixels, so they are read
            // as Int32 rather than as doubles like the barcode dimensions.
            this.Height = info.GetInt32(ResourceStrings.GetString(-1988588145));            
            this.HibcFormatHumanReadableText = info.GetBoolean(ResourceStrings.GetString(-1988588136));            
            this.HumanReadableText = info.GetString(ResourceStrings.GetString(-1988588098));            
            this.Isbt128DataStructure = (Neodynamic.WinControls.BarcodeProfessional.Isbt128DataStructure)info.GetValue(ResourceStrings.GetString(-1988588202), typeof(Neodynamic.WinControls.BarcodeProfessional.Isbt128DataStructure));
            this.MaxiCodeMode = (Neodynamic.WinControls.BarcodeProfessional.MaxiCodeModes)info.GetValue(ResourceStrings.GetString(-1988588278), typeof(Neodynamic.WinControls.BarcodeProfessional.MaxiCodeModes));            
            this.MaxiCodeProcessTilde = info.GetBoolean(ResourceStrings.GetString(-1988588263));            
            this.MaxiCodeSymbolCount = info.GetInt32(ResourceStrings.GetString(-1988588236));            
            this.MaxiCodeSymbolIndex = info.GetInt32(ResourceStrings.GetString(-1988588334));
            this.MicroPdf417Version = (Neodynamic.WinControls.BarcodeProfessional.MicroPdf417Version)info.GetValue(ResourceStrings.GetString(-1988583322), typeof(Neodynamic.WinControls.BarcodeProfessional.MicroPdf417Version));
            this.MicroQRCodeVersion = (Neodynamic.WinControls.BarcodeProfessional.MicroQRCodeVersion)info.GetValue(ResourceStrings.GetString(-1988575264), typeof(Neodynamic.WinControls.BarcodeProfessional.MicroQRCodeVersion));
            this.Monochrome = info.GetBoolean(ResourceStrings.GetString(-1988588312));            
            this.MsiChecksum = (Neodynamic.WinControls.BarcodeProfessional.MsiChecksum)info.GetValue(ResourceStrings.GetString(-1988588295), typeof(Neodynamic.WinControls.BarcodeProfessional.MsiChecksum));
            // PDF417 columns and rows are restored as plain integers. No relation between them or
            // with the aspect ratio is checked here.
            this.Pdf417Columns = info.GetInt32(ResourceStrings.GetString(-1988564061));            
            this.Pdf417CompactionType = (Neodynamic.WinControls.BarcodeProfessional.Pdf417CompactionType)info.GetValue(ResourceStrings.GetString(-1988588464), typeof(Neodynamic.WinControls.BarcodeProfessional.Pdf417CompactionType));            
            this.Pdf417ErrorCorrectionLevel = (Neodynamic.WinControls.BarcodeProfessional.Pdf417ErrorCorrection)info.GetValue(ResourceStrings.GetString(-1988588433), typeof(Neodynamic.WinControls.BarcodeProfessional.Pdf417ErrorCorrection));
            this.Pdf417Rows = info.GetInt32(ResourceStrings.GetString(-1988564041));            
            this.Pdf417Truncated = info.GetBoolean(ResourceStrings.GetString(-1988588532));            
            this.Pdf417FileId = info.GetString(ResourceStrings.GetString(-1988588401));            
            this.Pdf417SegmentCount = info.GetInt32(ResourceStrings.GetString(-1988588382));            
            this.Pdf417SegmentIndex = info.GetInt32(ResourceStrings.GetString(-1988588357));             
            // The PDF417 aspect ratio is read as a double, unlike the DotCode aspect ratio further
            // down, which is stored and restored as a string.
            this.Pdf417AspectRatio = info.GetDouble(ResourceStrings.GetString(-1988576349));                              
            this.Pdf417ByteEncodingName = info.GetString(ResourceStrings.GetString(-1988588506));            
            this.PharmacodeBarsSpacing = info.GetDouble(ResourceStrings.GetString(-1988588605));            
            this.PharmacodeThickBarWidth = info.GetDouble(ResourceStrings.GetString(-1988588577));            
            this.PharmacodeThinBarWidth = info.GetDouble(ResourceStrings.GetString(-1988588551));            
            this.PlanetHeightShortBar = info.GetDouble(ResourceStrings.GetString(-1988588646));            
            this.PlanetHeightTallBar = info.GetDouble(ResourceStrings.GetString(-1988588623));            
            this.PostnetHeightShortBar = info.GetDouble(ResourceStrings.GetString(-1988588721));            
            this.PostnetHeightTallBar = info.GetDouble(ResourceStrings.GetString(-1988588693));            
            this.Postal4StateBarsSpacing = info.GetDouble(ResourceStrings.GetString(-1988588794));            
            this.Postal4StateTrackerBarHeight = info.GetDouble(ResourceStrings.GetString(-1988588768));            
            this.Postal4StateTrackerBarWidth = info.GetDouble(ResourceStrings.GetString(-1988588857));            
            this.Postal4StateAddStartStopChar = info.GetBoolean(ResourceStrings.GetString(-1988588827));            
            this.QRCodeByteEncodingName = info.GetString(ResourceStrings.GetString(-1988588920));
            this.QRCodeEncoding = (Neodynamic.WinControls.BarcodeProfessional.QRCodeEncoding)info.GetValue(ResourceStrings.GetString(-1988588891), typeof(Neodynamic.WinControls.BarcodeProfessional.QRCodeEncoding));
            this.QRCodeErrorCorrectionLevel = (Neodynamic.WinControls.BarcodeProfessional.QRCodeErrorCorrectionLevel)info.GetValue(ResourceStrings.GetString(-1988583297), typeof(Neodynamic.WinControls.BarcodeProfessional.QRCodeErrorCorrectionLevel));
            this.QRCodeVersion = (Neodynamic.WinControls.BarcodeProfessional.QRCodeVersion)info.GetValue(ResourceStrings.GetString(-1988588866), typeof(Neodynamic.WinControls.BarcodeProfessional.QRCodeVersion));
            this.QRCodeModuleSize = info.GetDouble(ResourceStrings.GetString(-1988588974));            
            this.QuietZoneWidth = info.GetDouble(ResourceStrings.GetString(-1988588955));            
            this.Rotate = (Neodynamic.WinControls.BarcodeProfessional.Rotate)info.GetValue(ResourceStrings.GetString(-1988588930), typeof(Neodynamic.WinControls.BarcodeProfessional.Rotate));            
            this.SegmentsPerRow = info.GetInt32(ResourceStrings.GetString(-1988567242));            
            // Symbology is assigned only after most symbology-specific settings above it, and
            // before the entries that follow it.
            this.Symbology = (Neodynamic.WinControls.BarcodeProfessional.Symbology)info.GetValue(ResourceStrings.GetString(-1988589045), typeof(Neodynamic.WinControls.BarcodeProfessional.Symbology));
            this.TelepenEncoding = (Neodynamic.WinControls.BarcodeProfessional.TelepenEncoding)info.GetValue(ResourceStrings.GetString(-1988589029), typeof(Neodynamic.WinControls.BarcodeProfessional.TelepenEncoding));
            // Text is the Control.Text property inherited from the base class, kept in its own
            // entry apart from Code.
            this.Text = info.GetString(ResourceStrings.GetString(-1988575601));
            this.TextAlignment = (Neodynamic.WinControls.BarcodeProfessional.Alignment)info.GetValue(ResourceStrings.GetString(-1988589011), typeof(Neodynamic.WinControls.BarcodeProfessional.Alignment));
            // The fontStyle local is reused for the second font. It is parsed again from the text
            // font's own style entry, so the two fonts do not share a style.
            fontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), info.GetString(ResourceStrings.GetString(-1988589079)));
            // The text font is rebuilt with the same three-entry pattern as the control font,
            // using a family, a size and a style each stored under their own keys.
            this.TextFont = new Font(info.GetString(ResourceStrings.GetString(-1988589119)), info.GetSingle(ResourceStrings.GetString(-1988589099)), fontStyle);
            // The ARGB integer is converted the same way as the other colors, so the alpha stored
            // in its top byte is kept.
            this.TextForeColor = Color.FromArgb(info.GetInt32(ResourceStrings.GetString(-1988589182)));
            this.TopMargin = info.GetDouble(ResourceStrings.GetString(-1988589162));            
            this.UpcESystem = (Neodynamic.WinControls.BarcodeProfessional.UpcE)info.GetValue(ResourceStrings.GetString(-1988589146), typeof(Neodynamic.WinControls.BarcodeProfessional.UpcE));            
            this.UseQuietZoneForText = info.GetBoolean(ResourceStrings.GetString(-1988589129));            
            this.UspsHorizontalBarsCount = info.GetInt32(ResourceStrings.GetString(-1988589210));            
            this.UspsFimPattern = (Neodynamic.WinControls.BarcodeProfessional.FIM)info.GetValue(ResourceStrings.GetString(-1988589235), typeof(Neodynamic.WinControls.BarcodeProfessional.FIM));            
            // Width is restored late in the sequence, well after Height and AutoSize, as a whole
            // number of pixels.
            this.Width = info.GetInt32(ResourceStrings.GetString(-1988589312));            
            this.AztecCodeProcessTilde = info.GetBoolean(ResourceStrings.GetString(-1988589300));            
            this.QRCodeProcessTilde = info.GetBoolean(ResourceStrings.GetString(-1988589272));            
            this.DataMatrixFileId = info.GetString(ResourceStrings.GetString(-1988589375));            
            this.DataMatrixSymbolCount = info.GetInt32(ResourceStrings.GetString(-1988589352));            
            this.DataMatrixSymbolIndex = info.GetInt32(ResourceStrings.GetString(-1988589324));            
            this.MICRCharHeight = info.GetDouble(ResourceStrings.GetString(-1988589424));            
            this.MICRCharWidths = info.GetString(ResourceStrings.GetString(-1988589403));            
            this.MICRCharSpacing = info.GetString(ResourceStrings.GetString(-1988589378));            
            this.EanUpcAutoBWAfor1278DigitsEnabled = info.GetBoolean(ResourceStrings.GetString(-1988589455));            
            // The magnification factor is read with GetSingle, so the stored value is converted to
            // a float rather than to the double used for most sizes.
            this.EanUpcMagnificationFactor = info.GetSingle(ResourceStrings.GetString(-1988589543));            
            this.HibcUseIsoIec15434Encoding = info.GetBoolean(ResourceStrings.GetString(-1988589511));            
            this.SnapsToDevicePixels = info.GetBoolean(ResourceStrings.GetString(-1988589602));            
            this.HanXinCodeByteEncodingName = info.GetString(ResourceStrings.GetString(-1988589580));
            this.HanXinCodeEncoding = (Neodynamic.WinControls.BarcodeProfessional.HanXinCodeEncoding)info.GetValue(ResourceStrings.GetString(-1988589675), typeof(Neodynamic.WinControls.BarcodeProfessional.HanXinCodeEncoding));            
            this.HanXinCodeErrorCorrectionLevel = (Neodynamic.WinControls.BarcodeProfessional.HanXinCodeErrorCorrectionLevel)info.GetValue(ResourceStrings.GetString(-1988589646), typeof(Neodynamic.WinControls.BarcodeProfessional.HanXinCodeErrorCorrectionLevel));
            this.HanXinCodeVersion = (Neodynamic.WinControls.BarcodeProfessional.HanXinCodeVersion)info.GetValue(ResourceStrings.GetString(-1988569380), typeof(Neodynamic.WinControls.BarcodeProfessional.HanXinCodeVersion));            
            this.HanXinCodeModuleSize = info.GetDouble(ResourceStrings.GetString(-1988589737));            
            this.HanXinCodeProcessTilde = info.GetBoolean(ResourceStrings.GetString(-1988589710));
            this.Itf14LeftHMark = (Neodynamic.WinControls.BarcodeProfessional.ItfHmark)info.GetValue(ResourceStrings.GetString(-1988589809), typeof(Neodynamic.WinControls.BarcodeProfessional.ItfHmark));            
            this.Itf14RightHMark = (Neodynamic.WinControls.BarcodeProfessional.ItfHmark)info.GetValue(ResourceStrings.GetString(-1988589792), typeof(Neodynamic.WinControls.BarcodeProfessional.ItfHmark));
            // The bar image pattern and the logo image are both restored as strings. How a string
            // becomes an image is left to the property setters.
            this.ArtBarImagePattern = info.GetString(ResourceStrings.GetString(-1988589766));
            this.ArtLogoImage = info.GetString(ResourceStrings.GetString(-1988589869));
            // Logo opacity and size percentage are plain integers passed straight to their setters
            // without clamping in this method.
            this.ArtLogoImageOpacity = info.GetInt32(ResourceStrings.GetString(-1988589850));            
            this.ArtLogoImagePercentage = info.GetInt32(ResourceStrings.GetString(-1988589828));
            this.ArtLogoImagePosition = (Neodynamic.WinControls.BarcodeProfessional.LogoPosition)info.GetValue(ResourceStrings.GetString(-1988589927), typeof(Neodynamic.WinControls.BarcodeProfessional.LogoPosition));            
            this.MaxiCodeDrawPixelBasedSymbol = info.GetBoolean(ResourceStrings.GetString(-1988589900));            
            this.GS1DataStrictValidation = info.GetBoolean(ResourceStrings.GetString(-1988589989));            
            this.DotCodeModuleSize = info.GetDouble(ResourceStrings.GetString(-1988589963));            
            this.DotCodeProcessTilde = info.GetBoolean(ResourceStrings.GetString(-1988590067));            
            this.DotCodeColumns = info.GetInt32(ResourceStrings.GetString(-1988572109));            
            this.DotCodeRows = info.GetInt32(ResourceStrings.GetString(-1988572220));            
            // The aspect ratio here is a string, unlike the double used for PDF417. Any parsing of
            // it happens in the property, not here.
            this.DotCodeAspectRatio = info.GetString(ResourceStrings.GetString(-1988590037));            
            this.DotCodeModuleShape = (Neodynamic.WinControls.BarcodeProfessional.DotCodeModuleShape)info.GetValue(ResourceStrings.GetString(-1988590144), typeof(Neodynamic.WinControls.BarcodeProfessional.DotCodeModuleShape));            
            this.FitProportional = info.GetBoolean(ResourceStrings.GetString(-1988590119));            
            this.BorderRadius = info.GetDouble(ResourceStrings.GetString(-1988590093));            
            this.DataMatrixIncludeRectFormatsInAutoMode = info.GetBoolean(ResourceStrings.GetString(-1988590202));            
            // Eight field colors follow, each rebuilt from an ARGB integer under its own key. The
            // enum that follows them is read after all eight are set.
            this.Pharmacode2DColorField1 = Color.FromArgb(info.GetInt32(ResourceStrings.GetString(-1988590157)));            
            this.Pharmacode2DColorField2 = Color.FromArgb(info.GetInt32(ResourceStrings.GetString(-1988590259)));            
            this.Pharmacode2DColorField3 = Color.FromArgb(info.GetInt32(ResourceStrings.GetString(-1988590225)));            
            this.Pharmacode2DColorField4 = Color.FromArgb(info.GetInt32(ResourceStrings.GetString(-1988590327)));            
            this.Pharmacode2DColorField5 = Color.FromArgb(info.GetInt32(ResourceStrings.GetString(-1988590293)));            
            this.Pharmacode2DColorField6 = Color.FromArgb(info.GetInt32(ResourceStrings.GetString(-1988590395)));            
            this.Pharmacode2DColorField7 = Color.FromArgb(info.GetInt32(ResourceStrings.GetString(-1988590361)));            
            this.Pharmacode2DColorField8 = Color.FromArgb(info.GetInt32(ResourceStrings.GetString(-1988590463)));
            // The color-field enum is unboxed by cast like the other enum entries. It is assigned
            // only after all eight color values above.
            this.Pharmacode2DColorFields = (Neodynamic.WinControls.BarcodeProfessional.Pharmacode2DColorFields)info.GetValue(ResourceStrings.GetString(-1988590429), typeof(Neodynamic.WinControls.BarcodeProfessional.Pharmacode2DColorFields));
            this.Pharmacode2DTriggerMark = (Neodynamic.WinControls.BarcodeProfessional.Pharmacode2DTriggerMark)info.GetValue(ResourceStrings.GetString(-1988590403), typeof(Neodynamic.WinControls.BarcodeProfessional.Pharmacode2DTriggerMark));
            this.ChannelCode = info.GetInt32(ResourceStrings.GetString(-1988590497));            
            this.JABCodeColors = info.GetInt32(ResourceStrings.GetString(-1988590483));            
            this.JABCodeModuleSize = info.GetDouble(ResourceStrings.GetString(-1988590591));            
            this.JABCodeSymbolCount = info.GetInt32(ResourceStrings.GetString(-1988590567));            
            // The JAB Code error-correction level, symbol position and symbol version are kept as
            // strings, while the symbol count beside them is an Int32.
            this.JABCodeSymbolEccLevel = info.GetString(ResourceStrings.GetString(-1988580665));            
            this.JABCodeSymbolPosition = info.GetString(ResourceStrings.GetString(-1988590538));            
            this.JABCodeSymbolVersion = info.GetString(ResourceStrings.GetString(-1988580578));            
            this.Code11TwoDigitsChecksum = info.GetBoolean(ResourceStrings.GetString(-1988590638));            
            this.Tlc39MicroPdf417BarWidth = info.GetDouble(ResourceStrings.GetString(-1988590612));            
            this.Tlc39MicroPdf417RowBarHeight = info.GetDouble(ResourceStrings.GetString(-1988590705));
            // A rectangular micro QR version has its own enum entry, separate from the
            // MicroQRCodeVersion read earlier.
            this.RectMicroQRCodeVersion = (Neodynamic.WinControls.BarcodeProfessional.RectMicroQRCodeVersion)info.GetValue(ResourceStrings.GetString(-1988590670), typeof(Neodynamic.WinControls.BarcodeProfessional.RectMicroQRCodeVersion));
            this.UltracodeModuleSize = info.GetDouble(ResourceStrings.GetString(-1988590769));            
            this.UltracodeErrorCorrection = (Neodynamic.WinControls.BarcodeProfessional.UltracodeErrorCorrection)info.GetValue(ResourceStrings.GetString(-1988590747), typeof(Neodynamic.WinControls.BarcodeProfessional.UltracodeErrorCorrection));
            this.QRCodeMask = (Neodynamic.WinControls.BarcodeProfessional.QRCodeMask)info.GetValue(ResourceStrings.GetString(-1988590844), typeof(Neodynamic.WinControls.BarcodeProfessional.QRCodeMask));
            this.ArtModuleShape = (Neodynamic.WinControls.BarcodeProfessional.ArtModuleShape)info.GetValue(ResourceStrings.GetString(-1988590827), typeof(Neodynamic.WinControls.BarcodeProfessional.ArtModuleShape));
            // This is the last entry read. Any new key added to this list must also be written
            // under the same name by the serializing side. Otherwise, reading data that lacks the
            // key throws SerializationException here.
            this.ArtFinderShape = (Neodynamic.WinControls.BarcodeProfessional.ArtFinderShape)info.GetValue(ResourceStrings.GetString(-1988590802), typeof(Neodynamic.WinControls.BarcodeProfessional.ArtFinderShape));
        }
        #endregion
    }
}
