/*
 * Reads a barcode report item's stored settings back into the designer's typed properties.
 * LoadValues first builds the graphic style from the item's Style: it copies the style, loads
 * defaults, updates the foreground, text and background colours, then applies the rule from
 * BuildStyleRule. It then walks a fixed list of custom property names, each guarded by
 * ContainsKey, so an absent name leaves its property as it was. Each raw string becomes the
 * property's type through a few repeated patterns: verbatim assignment, a cast to
 * ReportExpression, bool/int/double/float TryParse, case-insensitive Enum.Parse,
 * Simplifier.SimplifyMeasurement with a per-property second argument, or an expression-or-literal
 * colour. The scratch members propertyValue, parsedBool, parsedInt, parsedDouble and parsedFloat
 * are shared by the blocks, and any block that uses them writes them before reading them.
 */
using System;
using System.Drawing;
using Microsoft.ReportDesigner;
using Microsoft.ReportingServices.RdlObjectModel;

namespace Neodynamic.ReportingServices
{
    public partial class BarcodeDesigner : CustomReportItemDesigner
    {
		/// <summary>
		/// Runs top to bottom with no exception handling. If an Enum.Parse or ReportSize.Parse call
		/// throws, the method stops there: settings read earlier are already updated and every
		/// later one keeps its previous value. The order of the property blocks matters only in
		/// that sense, since no block reads a value set by another.
		/// </summary>
		private void LoadValues()
		{
			// Both style steps take a fresh conversion of the same Style through
			// Simplifier.ToStyleDefinition. Copying comes before loading defaults, and both run
			// before the colour updates below, so those updates are the last word on colour before
			// Apply.
			styleRule.CopyFrom(Simplifier.ToStyleDefinition(this.Style));
			
			styleRule.LoadDefaults(Simplifier.ToStyleDefinition(this.Style));

			GraphicStyle colorStyle = styleRule;

			// The foreground colour is read through the expression's Value and then its
			// System.Drawing Color. The same Style.Color value is passed to UpdateColor here and
			// to UpdateTextColor below, so both start from one colour.
			ReportExpression<ReportColor> colorExpression = this.Style.Color;
			ReportColor color = colorExpression.Value;
			colorStyle.UpdateColor(color.Color);
			
			GraphicStyle textStyle = styleRule;
			textStyle.UpdateTextColor(this.Style.Color.Value.Color);

			// The background colour takes the same Value-then-Color route into
			// UpdateBackgroundColor.
			GraphicStyle backStyle = styleRule;
			ReportExpression<ReportColor> backgroundExpression = this.Style.BackgroundColor;
			backStyle.UpdateBackgroundColor(backgroundExpression.Value.Color);

			// Apply runs only after all three colour updates, taking the rule produced by
			// BuildStyleRule.
			styleRule.Apply(BuildStyleRule());

			// License values are copied as raw strings with no parsing or trimming. An absent key
			// keeps whatever LicenseOwner or LicenseKey already held.
			if (this.CustomProperties.ContainsKey("LicenseOwner")) LicenseOwner = this.CustomProperties["LicenseOwner"];
			if (this.CustomProperties.ContainsKey("LicenseKey")) LicenseKey = this.CustomProperties["LicenseKey"];


			// Boolean pattern used throughout: parsedBool is preset and then bool.TryParse reads
			// the text. TryParse accepts "True" or "False" in any letter case with surrounding
			// whitespace, so "true", "FALSE" and " True " all parse.
			if (this.CustomProperties.ContainsKey("AntiAlias"))
			{
				parsedBool = false;
				propertyValue = this.CustomProperties["AntiAlias"];
				bool.TryParse(propertyValue, out parsedBool);
				AntiAlias = parsedBool;
			}
			
			
			if (this.CustomProperties.ContainsKey("AutoSize"))
			{
				parsedBool = false;
				propertyValue = this.CustomProperties["AutoSize"];
				bool.TryParse(propertyValue, out parsedBool);
				AutoSize = parsedBool;
			}
			

			// A colour setting may hold either a report expression or a literal colour, and
			// IsExpressionString decides which. Expression text such as "=Fields!Ink.Value" goes
			// into Expression to be evaluated when the report runs. Literal text is converted by
			// Simplifier.ParseColor and wrapped in a ReportColor as the Value. The same branch is
			// repeated for the eight Pharmacode2DColorField settings further down.
			if (this.CustomProperties.ContainsKey("BarColor"))
			{
                propertyValue = this.CustomProperties["BarColor"];
                ReportExpression<ReportColor> colorValue = new ReportExpression<ReportColor>();
                if (ReportExpression.IsExpressionString(propertyValue))
                {
                    colorValue.Expression = propertyValue;
                }
                else
                {
                    colorValue.Value = new ReportColor(Simplifier.ParseColor(propertyValue));
                }
				
                this.BarColor = colorValue;
			}

			
			// Measurement pattern: the raw text goes to Simplifier.SimplifyMeasurement along with
			// a second argument that differs per property (0.4 here, 0.0104 for BarWidth, 0 for
			// both margins). The result is assigned exactly as returned.
			if (this.CustomProperties.ContainsKey("BarHeight"))
			{
				propertyValue = this.CustomProperties["BarHeight"];
                this.BarHeight = Simplifier.SimplifyMeasurement(propertyValue, 0.4);
			}

			
			// Here the TryParse result is checked. Double.TryParse writes 0 to its out argument on
			// failure, so the reset turns unparsable text such as "wide" back into 2. Parsing
			// follows the current culture, so whether "2.5" or "2,5" is read as two and a half
			// depends on the machine's decimal separator.
			if (this.CustomProperties.ContainsKey("BarRatio"))
			{
				parsedDouble = 2;
				propertyValue = this.CustomProperties["BarRatio"];
				if (!Double.TryParse(propertyValue, out parsedDouble))
					parsedDouble = 2;
				this.BarRatio = parsedDouble;
			}
			

			if (this.CustomProperties.ContainsKey("BarWidth"))
			{
				propertyValue = this.CustomProperties["BarWidth"];
                this.BarWidth =  Simplifier.SimplifyMeasurement(propertyValue, 0.0104);
			}


			// BottomMargin and TopMargin are both passed 0 as the second argument.
			if (this.CustomProperties.ContainsKey("BottomMargin"))
			{
				propertyValue = this.CustomProperties["BottomMargin"];
                this.BottomMargin = Simplifier.SimplifyMeasurement(propertyValue, 0);
			}

            // Enum pattern: Enum.Parse with ignoreCase true matches member names in any letter
            // case. It also accepts a numeric string, which is converted even when no member has
            // that value. An unknown name throws ArgumentException, and since nothing here catches
            // it, none of the settings after this point are loaded.
            if (this.CustomProperties.ContainsKey("CodabarStartChar"))
            {
                propertyValue = this.CustomProperties["CodabarStartChar"];
                this.CodabarStartChar = (CodabarStartStopChar)Enum.Parse(typeof(CodabarStartStopChar), propertyValue, true);
            }

            // Start and stop characters share the CodabarStartStopChar type but come from separate
            // keys, so either may be present without the other.
            if (this.CustomProperties.ContainsKey("CodabarStopChar"))
            {
                propertyValue = this.CustomProperties["CodabarStopChar"];
                this.CodabarStopChar = (CodabarStartStopChar)Enum.Parse(typeof(CodabarStartStopChar), propertyValue, true);
            }

            // Code is cast from the stored value to ReportExpression rather than parsed. The whole
            // text is handed to that conversion, whether it is an expression or a constant.
            if (this.CustomProperties.ContainsKey("Code"))
			{
				this.Code = (ReportExpression)this.CustomProperties["Code"];
			}


			if (this.CustomProperties.ContainsKey("Code128CharSet"))
			{
				propertyValue = this.CustomProperties["Code128CharSet"];
				this.Code128CharSet = (Code128)Enum.Parse(typeof(Code128), propertyValue, true);
			}
			
			// The property is named Code16kMode while its type is Code16k; the stored text must
			// name a member of that type.
			if (this.CustomProperties.ContainsKey("Code16kMode"))
			{
				propertyValue = this.CustomProperties["Code16kMode"];
				this.Code16kMode = (Code16k)Enum.Parse(typeof(Code16k), propertyValue, true);
			}

            // CodeAlign and CodeVerticalAlign are built with the ReportExpression<T> string
            // constructor rather than Enum.Parse. The text is therefore interpreted by that type
            // and is not matched against enum names here.
            if (this.CustomProperties.ContainsKey("CodeAlign"))
			{
				propertyValue = this.CustomProperties["CodeAlign"];
                this.CodeAlign = new ReportExpression<TextAlignments>(propertyValue);
			}


            if (this.CustomProperties.ContainsKey("CodeVerticalAlign"))
            {
                propertyValue = this.CustomProperties["CodeVerticalAlign"];
                this.CodeVerticalAlign = new ReportExpression<VerticalAlignments>(propertyValue);
            }

			if (this.CustomProperties.ContainsKey("DataMatrixEncoding"))
			{
				propertyValue = this.CustomProperties["DataMatrixEncoding"];
				this.DataMatrixEncoding = (DataMatrixEncoding)Enum.Parse(typeof(DataMatrixEncoding), propertyValue, true);
			}
			
			if (this.CustomProperties.ContainsKey("DataMatrixFormat"))
			{
				propertyValue = this.CustomProperties["DataMatrixFormat"];
				this.DataMatrixFormat = (DataMatrixFormat)Enum.Parse(typeof(DataMatrixFormat), propertyValue, true);
			}

			// DataMatrixModuleSize gets the second argument 0.0417, as do the QR Code, Aztec, Han
			// Xin, JAB Code and Ultracode module sizes and PharmacodeBarsSpacing.
			if (this.CustomProperties.ContainsKey("DataMatrixModuleSize"))
			{
				propertyValue = this.CustomProperties["DataMatrixModuleSize"];
                this.DataMatrixModuleSize = Simplifier.SimplifyMeasurement(propertyValue, 0.0417);
			}
			

			if (this.CustomProperties.ContainsKey("DataMatrixProcessTilde"))
			{
				parsedBool = false;
				propertyValue = this.CustomProperties["DataMatrixProcessTilde"];
				bool.TryParse(propertyValue, out parsedBool);
				this.DataMatrixProcessTilde = parsedBool;
			}


			// DisplayChecksum, DisplayCode and DisplayStartStopChar are independent keys; none of
			// them is read in terms of another.
			if (this.CustomProperties.ContainsKey("DisplayChecksum"))
			{
				parsedBool = true;
				propertyValue = this.CustomProperties["DisplayChecksum"];
				bool.TryParse(propertyValue, out parsedBool);
				this.DisplayChecksum = parsedBool;
			}
			
			
			if (this.CustomProperties.ContainsKey("DisplayCode"))
			{
				parsedBool = true;
				propertyValue = this.CustomProperties["DisplayCode"];
				bool.TryParse(propertyValue, out parsedBool);
				this.DisplayCode = parsedBool;
			}
			
			
			if (this.CustomProperties.ContainsKey("DisplayStartStopChar"))
			{
				parsedBool = true;
				propertyValue = this.CustomProperties["DisplayStartStopChar"];
				bool.TryParse(propertyValue, out parsedBool);
				this.DisplayStartStopChar = parsedBool;
			}

			
			// The supplement kind is an enum choice, while the supplement code below is an
			// expression.
			if (this.CustomProperties.ContainsKey("EanUpcSupplement"))
			{
				propertyValue = this.CustomProperties["EanUpcSupplement"];
				this.EanUpcSupplement = (Supplement)Enum.Parse(typeof(Supplement), propertyValue, true);
			}

            // The supplement code is cast to ReportExpression like Code, so it can come from
            // report data. It is loaded whether or not EanUpcSupplement was present.
            if (this.CustomProperties.ContainsKey("EanUpcSupplementCode"))
            {

                this.EanUpcSupplementCode = (ReportExpression)this.CustomProperties["EanUpcSupplementCode"];
            }
			

			// Supplement separation and supplement top margin are both passed 0.15, the same
			// second argument as QuietZoneWidth.
			if (this.CustomProperties.ContainsKey("EanUpcSupplementSeparation"))
			{
				propertyValue = this.CustomProperties["EanUpcSupplementSeparation"];
                this.EanUpcSupplementSeparation = Simplifier.SimplifyMeasurement(propertyValue, 0.15);
			}
			

			if (this.CustomProperties.ContainsKey("EanUpcSupplementTopMargin"))
			{
				propertyValue = this.CustomProperties["EanUpcSupplementTopMargin"];
                this.EanUpcSupplementTopMargin = Simplifier.SimplifyMeasurement(propertyValue, 0.15);
			}


			if (this.CustomProperties.ContainsKey("Extended"))
			{
				parsedBool = false;
				propertyValue = this.CustomProperties["Extended"];
				bool.TryParse(propertyValue, out parsedBool);
				this.Extended = parsedBool;
			}
		
			// GuardBar and GuardBarHeight are read from separate keys; the height is loaded even
			// when the flag is absent or false.
			if (this.CustomProperties.ContainsKey("GuardBar"))
			{
				parsedBool = true;
				propertyValue = this.CustomProperties["GuardBar"];
				bool.TryParse(propertyValue, out parsedBool);
				this.GuardBar = parsedBool;
			}

			if (this.CustomProperties.ContainsKey("GuardBarHeight"))
			{
				propertyValue = this.CustomProperties["GuardBarHeight"];
                this.GuardBarHeight = Simplifier.SimplifyMeasurement(propertyValue, 0.5);
			}


			if (this.CustomProperties.ContainsKey("Height"))
			{
				propertyValue = this.CustomProperties["Height"];
				int.TryParse(propertyValue, out parsedInt);
			}


			// ImageFormat is parsed against BarcodeImageFormat, so an unrecognised format name
			// throws.
			if (this.CustomProperties.ContainsKey("ImageFormat"))
			{
				propertyValue = this.CustomProperties["ImageFormat"];
				this.ImageFormat = (BarcodeImageFormat)Enum.Parse(typeof(BarcodeImageFormat), propertyValue, true);
			}
			
			// int.TryParse accepts an optional sign and surrounding whitespace but no decimal
			// point or unit text. So "5" and " -5 " parse, while "5.0" and "5 cols" do not.
			if (this.CustomProperties.ContainsKey("Pdf417Columns"))
			{
				parsedInt = 5;
				propertyValue = this.CustomProperties["Pdf417Columns"];
				int.TryParse(propertyValue, out parsedInt);
				this.Pdf417Columns = parsedInt;
			}
            if (this.CustomProperties.ContainsKey("Pdf417Rows"))
            {
                parsedInt = 0;
                propertyValue = this.CustomProperties["Pdf417Rows"];
                int.TryParse(propertyValue, out parsedInt);
                this.Pdf417Rows = parsedInt;
            }

			// Compaction type and error correction level for PDF417 come from separate keys and
			// are parsed against different enum types (Pdf417CompactionType and
			// Pdf417ErrorCorrection).
			if (this.CustomProperties.ContainsKey("Pdf417CompactionType"))
			{
				propertyValue = this.CustomProperties["Pdf417CompactionType"];
				this.Pdf417CompactionType = (Pdf417CompactionType)Enum.Parse(typeof(Pdf417CompactionType), propertyValue, true);
			}

            if (this.CustomProperties.ContainsKey("Pdf417ErrorCorrectionLevel"))
            {
                propertyValue = this.CustomProperties["Pdf417ErrorCorrectionLevel"];
                this.Pdf417ErrorCorrectionLevel = (Pdf417ErrorCorrection)Enum.Parse(typeof(Pdf417ErrorCorrection), propertyValue, true);
            }

			if (this.CustomProperties.ContainsKey("Pdf417Truncated"))
			{
				parsedBool = false;
				propertyValue = this.CustomProperties["Pdf417Truncated"];
				bool.TryParse(propertyValue, out parsedBool);
				this.Pdf417Truncated = parsedBool;
			}
			

			// Planet and Postnet each get the same pair of second arguments: 0.06 for the short
			// bar and 0.135 for the tall bar.
			if (this.CustomProperties.ContainsKey("PlanetHeightShortBar"))
			{
				propertyValue = this.CustomProperties["PlanetHeightShortBar"];
                this.PlanetHeightShortBar = Simplifier.SimplifyMeasurement(propertyValue, 0.06);
			}

			if (this.CustomProperties.ContainsKey("PlanetHeightTallBar"))
			{
				propertyValue = this.CustomProperties["PlanetHeightTallBar"];
                this.PlanetHeightTallBar = Simplifier.SimplifyMeasurement(propertyValue, 0.135);
			}

			if (this.CustomProperties.ContainsKey("PostnetHeightShortBar"))
			{
				propertyValue = this.CustomProperties["PostnetHeightShortBar"];
                this.PostnetHeightShortBar = Simplifier.SimplifyMeasurement(propertyValue, 0.06);
			}

			if (this.CustomProperties.ContainsKey("PostnetHeightTallBar"))
			{
				propertyValue = this.CustomProperties["PostnetHeightTallBar"];
                this.PostnetHeightTallBar = Simplifier.SimplifyMeasurement(propertyValue, 0.135);
			}

			if (this.CustomProperties.ContainsKey("QuietZoneWidth"))
			{
				propertyValue = this.CustomProperties["QuietZoneWidth"];
                this.QuietZoneWidth = Simplifier.SimplifyMeasurement(propertyValue, 0.15);
			}
			

			// Rotate is parsed against the Rotate type. Any member name is accepted in any letter
			// case, and so is a numeric string.
			if (this.CustomProperties.ContainsKey("Rotate"))
			{
				propertyValue = this.CustomProperties["Rotate"];
				this.Rotate = (Rotate)Enum.Parse(typeof(Rotate), propertyValue, true);
			}

			
			// Symbology is a fixed enum choice. SymbologyExpression, loaded further down, is a
			// separate expression setting, and each is read whenever its own key is present.
			if (this.CustomProperties.ContainsKey("Symbology"))
			{
				propertyValue = this.CustomProperties["Symbology"];
				this.Symbology = (Symbology)Enum.Parse(typeof(Symbology), propertyValue, true);
			}

			
			// Text is cast to ReportExpression, like Code and HumanReadableText, so it may be an
			// expression or a constant.
			if (this.CustomProperties.ContainsKey("Text"))
			{
				this.Text = (ReportExpression)this.CustomProperties["Text"];
			}


			if (this.CustomProperties.ContainsKey("TopMargin"))
			{
				propertyValue = this.CustomProperties["TopMargin"];
                this.TopMargin =  Simplifier.SimplifyMeasurement(propertyValue, 0);
			}


			if (this.CustomProperties.ContainsKey("UpcESystem"))
			{
				propertyValue = this.CustomProperties["UpcESystem"];
				this.UpcESystem = (UpcE)Enum.Parse(typeof(UpcE), propertyValue, true);
			}


			if (this.CustomProperties.ContainsKey("Width"))
			{
				propertyValue = this.CustomProperties["Width"];
				int.TryParse(propertyValue, out parsedInt);
			}
						

			// The bearer bar style is an enum choice; its width uses the measurement pattern with
			// 0.05 as the second argument.
			if (this.CustomProperties.ContainsKey("BearerBarStyle"))
			{
				propertyValue = this.CustomProperties["BearerBarStyle"];
				this.BearerBarStyle = (BearerBarStyle)Enum.Parse(typeof(BearerBarStyle), propertyValue, true);
			}
			
			if (this.CustomProperties.ContainsKey("BearerBarWidth"))
			{
				propertyValue = this.CustomProperties["BearerBarWidth"];
                this.BearerBarWidth = Simplifier.SimplifyMeasurement(propertyValue, 0.05);
			}

			if (this.CustomProperties.ContainsKey("DisplayLightMarginIndicator"))
			{
				parsedBool = false;
				propertyValue = this.CustomProperties["DisplayLightMarginIndicator"];
				bool.TryParse(propertyValue, out parsedBool);
				this.DisplayLightMarginIndicator = parsedBool;
			}
			
			// Dpi goes through Single.TryParse, which follows the current culture. "96" parses
			// anywhere, while "96.5" depends on the decimal separator.
			if (this.CustomProperties.ContainsKey("Dpi"))
			{
				parsedFloat = 96;
				propertyValue = this.CustomProperties["Dpi"];
				Single.TryParse(propertyValue, out parsedFloat);
				this.Dpi = parsedFloat;
			}

			if (this.CustomProperties.ContainsKey("Monochrome"))
			{
				parsedBool = false;
				propertyValue = this.CustomProperties["Monochrome"];
				bool.TryParse(propertyValue, out parsedBool);
				this.Monochrome = parsedBool;
			}

			// The Postal4State settings come from four independent keys: one boolean and three
			// measurements with second arguments 0.0313, 0.08 and 0.0208.
			if (this.CustomProperties.ContainsKey("Postal4StateAddStartStopChar"))
			{
				parsedBool = true;
				propertyValue = this.CustomProperties["Postal4StateAddStartStopChar"];
				bool.TryParse(propertyValue, out parsedBool);
				this.Postal4StateAddStartStopChar = parsedBool;
			}
			
			if (this.CustomProperties.ContainsKey("Postal4StateBarsSpacing"))
			{
				propertyValue = this.CustomProperties["Postal4StateBarsSpacing"];
                this.Postal4StateBarsSpacing = Simplifier.SimplifyMeasurement(propertyValue, 0.0313);
			}

			if (this.CustomProperties.ContainsKey("Postal4StateTrackerBarHeight"))
			{
				propertyValue = this.CustomProperties["Postal4StateTrackerBarHeight"];
                this.Postal4StateTrackerBarHeight = Simplifier.SimplifyMeasurement(propertyValue, 0.08);
			}
			
			if (this.CustomProperties.ContainsKey("Postal4StateTrackerBarWidth"))
			{
				propertyValue = this.CustomProperties["Postal4StateTrackerBarWidth"];
                this.Postal4StateTrackerBarWidth = Simplifier.SimplifyMeasurement(propertyValue, 0.0208);
			}
			
			if (this.CustomProperties.ContainsKey("QRCodeModuleSize"))
			{
				propertyValue = this.CustomProperties["QRCodeModuleSize"];
				this.QRCodeModuleSize = Simplifier.SimplifyMeasurement(propertyValue, 0.0417);
			}

			// QR Code encoding, error correction level and version are parsed against three
			// separate enum types. Each is read only when its own key is present.
			if (this.CustomProperties.ContainsKey("QRCodeEncoding"))
			{
				propertyValue = this.CustomProperties["QRCodeEncoding"];
				this.QRCodeEncoding = (QRCodeEncoding)Enum.Parse(typeof(QRCodeEncoding), propertyValue, true);
			}

			if (this.CustomProperties.ContainsKey("QRCodeErrorCorrectionLevel"))
			{
				propertyValue = this.CustomProperties["QRCodeErrorCorrectionLevel"];
				this.QRCodeErrorCorrectionLevel = (QRCodeErrorCorrectionLevel)Enum.Parse(typeof(QRCodeErrorCorrectionLevel), propertyValue, true);
			}
			
			if (this.CustomProperties.ContainsKey("QRCodeVersion"))
			{
				propertyValue = this.CustomProperties["QRCodeVersion"];
				this.QRCodeVersion = (QRCodeVersion)Enum.Parse(typeof(QRCodeVersion), propertyValue, true);
			}
			
			if (this.CustomProperties.ContainsKey("UspsFimPattern"))
			{
				propertyValue = this.CustomProperties["UspsFimPattern"];
				this.UspsFimPattern = (FIM)Enum.Parse(typeof(FIM), propertyValue, true);
			}

			// The bar count is an integer key, so text with a fractional part such as "10.0" does
			// not parse.
			if (this.CustomProperties.ContainsKey("UspsHorizontalBarsCount"))
			{
				parsedInt = 10;
				propertyValue = this.CustomProperties["UspsHorizontalBarsCount"];
				int.TryParse(propertyValue, out parsedInt);
				this.UspsHorizontalBarsCount = parsedInt;
			}

			if (this.CustomProperties.ContainsKey("TelepenEncoding"))
			{
				propertyValue = this.CustomProperties["TelepenEncoding"];
				this.TelepenEncoding = (TelepenEncoding)Enum.Parse(typeof(TelepenEncoding), propertyValue, true);
			}
			
			// The Pharmacode thin width, thick width and bar spacing are loaded independently, and
			// no check here relates one to another. The thin width shares 0.0208 with
			// Postal4StateTrackerBarWidth.
			if (this.CustomProperties.ContainsKey("PharmacodeThinBarWidth"))
			{
				propertyValue = this.CustomProperties["PharmacodeThinBarWidth"];
				this.PharmacodeThinBarWidth = Simplifier.SimplifyMeasurement(propertyValue, 0.0208);
			}
			if (this.CustomProperties.ContainsKey("PharmacodeThickBarWidth"))
			{
				propertyValue = this.CustomProperties["PharmacodeThickBarWidth"];
				this.PharmacodeThickBarWidth = Simplifier.SimplifyMeasurement(propertyValue, 0.0625);
			}
			if (this.CustomProperties.ContainsKey("PharmacodeBarsSpacing"))
			{
				propertyValue = this.CustomProperties["PharmacodeBarsSpacing"];
				this.PharmacodeBarsSpacing = Simplifier.SimplifyMeasurement(propertyValue, 0.0417);
			}
			
			// AztecCodeErrorCorrection and AztecCodeRune are plain integers, while AztecCodeFormat
			// is an enum and AztecCodeModuleSize a measurement.
			if (this.CustomProperties.ContainsKey("AztecCodeErrorCorrection"))
			{
				parsedInt = 23;
				propertyValue = this.CustomProperties["AztecCodeErrorCorrection"];
				int.TryParse(propertyValue, out parsedInt);
				this.AztecCodeErrorCorrection = parsedInt;
			}
			if (this.CustomProperties.ContainsKey("AztecCodeFormat"))
			{
				propertyValue = this.CustomProperties["AztecCodeFormat"];
				this.AztecCodeFormat = (AztecCodeFormat)Enum.Parse(typeof(AztecCodeFormat), propertyValue, true);
			}
			if (this.CustomProperties.ContainsKey("AztecCodeModuleSize"))
			{
				propertyValue = this.CustomProperties["AztecCodeModuleSize"];
				this.AztecCodeModuleSize = Simplifier.SimplifyMeasurement(propertyValue, 0.0417);
			}
			if (this.CustomProperties.ContainsKey("AztecCodeRune"))
			{
				parsedInt = -1;
				propertyValue = this.CustomProperties["AztecCodeRune"];
				int.TryParse(propertyValue, out parsedInt);
				this.AztecCodeRune = parsedInt;
			}
			
			if (this.CustomProperties.ContainsKey("HibcFormatHumanReadableText"))
			{
				parsedBool = true;
				propertyValue = this.CustomProperties["HibcFormatHumanReadableText"];
				bool.TryParse(propertyValue, out parsedBool);
				this.HibcFormatHumanReadableText = parsedBool;
			}
			
			// Isbt128DataStructure and MicroPdf417Version each need a member name of their own
			// enum type.
			if (this.CustomProperties.ContainsKey("Isbt128DataStructure"))
			{
				propertyValue = this.CustomProperties["Isbt128DataStructure"];
				this.Isbt128DataStructure = (Isbt128DataStructure)Enum.Parse(typeof(Isbt128DataStructure), propertyValue, true);
			}
			
			if (this.CustomProperties.ContainsKey("MicroPdf417Version"))
			{
				propertyValue = this.CustomProperties["MicroPdf417Version"];
				this.MicroPdf417Version = (MicroPdf417Version)Enum.Parse(typeof(MicroPdf417Version), propertyValue, true);
			}
			
			// Double.TryParse also accepts exponent and thousands-separator forms, so "1e0" reads
			// as 1.
			if (this.CustomProperties.ContainsKey("Pdf417AspectRatio"))
			{
				parsedDouble = 0;
				propertyValue = this.CustomProperties["Pdf417AspectRatio"];
				Double.TryParse(propertyValue, out parsedDouble);
				this.Pdf417AspectRatio = parsedDouble;
			}
			
			// Pdf417FileId is kept as raw text and is not parsed as a number.
			if (this.CustomProperties.ContainsKey("Pdf417FileId"))
			{
				this.Pdf417FileId = this.CustomProperties["Pdf417FileId"];
			}
			

			// Segment count and segment index are read separately, and no check here compares the
			// index with the count.
			if (this.CustomProperties.ContainsKey("Pdf417SegmentCount"))
			{
				parsedInt = 0;
				propertyValue = this.CustomProperties["Pdf417SegmentCount"];
				int.TryParse(propertyValue, out parsedInt);
				this.Pdf417SegmentCount = parsedInt;
			}
			
			if (this.CustomProperties.ContainsKey("Pdf417SegmentIndex"))
			{
				parsedInt = 0;
				propertyValue = this.CustomProperties["Pdf417SegmentIndex"];
				int.TryParse(propertyValue, out parsedInt);
				this.Pdf417SegmentIndex = parsedInt;
			}
			
			// UseQuietZoneForText is a boolean read from its own key, separate from
			// QuietZoneWidth.
			if (this.CustomProperties.ContainsKey("UseQuietZoneForText"))
			{
				parsedBool = true;
				propertyValue = this.CustomProperties["UseQuietZoneForText"];
				bool.TryParse(propertyValue, out parsedBool);
				this.UseQuietZoneForText = parsedBool;
			}
			
			if (this.CustomProperties.ContainsKey("BarcodeAlignment"))
			{
				propertyValue = this.CustomProperties["BarcodeAlignment"];
				this.BarcodeAlignment = (BarcodeAlignment)Enum.Parse(typeof(BarcodeAlignment), propertyValue, true);
			}

           
            // Both fit dimensions start at 0 cm and are replaced only by keys that are present.
            // FitBarsAreaToSize is then assigned unconditionally, so with neither key present it
            // becomes 0 cm by 0 cm rather than keeping an earlier value.
            ItemSize fitSize = new ItemSize(new ReportSize(0, SizeTypes.Cm), new ReportSize(0, SizeTypes.Cm));

            
			if (this.CustomProperties.ContainsKey("FitBarsAreaToSizeWidth"))
			{
                // ReportSize.Parse is given the invariant culture, so sizes use a period as
                // decimal separator, for example "2.5cm", whatever the machine's culture. If Parse
                // throws on a malformed size, nothing here catches it.
                fitSize.Width = ReportSize.Parse(this.CustomProperties["FitBarsAreaToSizeWidth"], System.Globalization.CultureInfo.InvariantCulture);
			}
			
			if (this.CustomProperties.ContainsKey("FitBarsAreaToSizeHeight"))
			{
                fitSize.Height = ReportSize.Parse(this.CustomProperties["FitBarsAreaToSizeHeight"], System.Globalization.CultureInfo.InvariantCulture);
			}
			
            this.FitBarsAreaToSize = fitSize;


			// BarWidthAdjustment is a double read with the current culture, like BarRatio and
			// Pdf417AspectRatio.
			if (this.CustomProperties.ContainsKey("BarWidthAdjustment"))
			{
				parsedDouble = 0;
				propertyValue = this.CustomProperties["BarWidthAdjustment"];
				Double.TryParse(propertyValue, out parsedDouble);
				this.BarWidthAdjustment = parsedDouble;
			}
			
			// HumanReadableText is cast to ReportExpression, so it can be bound to report data
			// like Text.
			if (this.CustomProperties.ContainsKey("HumanReadableText"))
			{
					this.HumanReadableText = (ReportExpression)this.CustomProperties["HumanReadableText"];
			}

			// The property is MaxiCodeMode but its type is MaxiCodeModes; the stored text must
			// name a member of the latter.
			if (this.CustomProperties.ContainsKey("MaxiCodeMode"))
			{
				propertyValue = this.CustomProperties["MaxiCodeMode"];
				this.MaxiCodeMode = (MaxiCodeModes)Enum.Parse(typeof(MaxiCodeModes), propertyValue, true);
			}

			
			if (this.CustomProperties.ContainsKey("MaxiCodeProcessTilde"))
			{
				parsedBool = false;
				propertyValue = this.CustomProperties["MaxiCodeProcessTilde"];
				bool.TryParse(propertyValue, out parsedBool);
				this.MaxiCodeProcessTilde = parsedBool;
			}
			
			// MaxiCodeSymbolCount and MaxiCodeSymbolIndex are read separately, and no check here
			// relates the index to the count.
			if (this.CustomProperties.ContainsKey("MaxiCodeSymbolCount"))
			{
				parsedInt = 1;
				propertyValue = this.CustomProperties["MaxiCodeSymbolCount"];
				int.TryParse(propertyValue, out parsedInt);
				this.MaxiCodeSymbolCount = parsedInt;
			}

			if (this.CustomProperties.ContainsKey("MaxiCodeSymbolIndex"))
			{
				parsedInt = 1;
				propertyValue = this.CustomProperties["MaxiCodeSymbolIndex"];
				int.TryParse(propertyValue, out parsedInt);
				this.MaxiCodeSymbolIndex = parsedInt;
			}
			
			if (this.CustomProperties.ContainsKey("MicroQRCodeVersion"))
			{
				propertyValue = this.CustomProperties["MicroQRCodeVersion"];
				this.MicroQRCodeVersion = (MicroQRCodeVersion)Enum.Parse(typeof(MicroQRCodeVersion), propertyValue, true);
			}
			
			
			if (this.CustomProperties.ContainsKey("MsiChecksum"))
			{
				propertyValue = this.CustomProperties["MsiChecksum"];
				this.MsiChecksum = (MsiChecksum)Enum.Parse(typeof(MsiChecksum), propertyValue, true);
			}

			// Byte encoding names for QR Code, PDF417, Aztec, Data Matrix and Han Xin are stored
			// as raw text, and nothing here checks that a name refers to a known encoding.
			if (this.CustomProperties.ContainsKey("QRCodeByteEncodingName"))
			{
				this.QRCodeByteEncodingName = this.CustomProperties["QRCodeByteEncodingName"];
			}
			// SegmentsPerRow is an integer, so only whole-number text parses.
			if (this.CustomProperties.ContainsKey("SegmentsPerRow"))
			{
				parsedInt = 4;
				propertyValue = this.CustomProperties["SegmentsPerRow"];
				int.TryParse(propertyValue, out parsedInt);
				this.SegmentsPerRow = parsedInt;
			}
			if (this.CustomProperties.ContainsKey("Pdf417ByteEncodingName"))
			{
				this.Pdf417ByteEncodingName = this.CustomProperties["Pdf417ByteEncodingName"];
			}
			if (this.CustomProperties.ContainsKey("AztecCodeByteEncodingName"))
			{
				this.AztecCodeByteEncodingName = this.CustomProperties["AztecCodeByteEncodingName"];
			}
			if (this.CustomProperties.ContainsKey("AztecCodeProcessTilde"))
			{
				parsedBool = false;
				propertyValue = this.CustomProperties["AztecCodeProcessTilde"];
				bool.TryParse(propertyValue, out parsedBool);
				this.AztecCodeProcessTilde = parsedBool;
			}
			if (this.CustomProperties.ContainsKey("QRCodeProcessTilde"))
			{
				parsedBool = false;
				propertyValue = this.CustomProperties["QRCodeProcessTilde"];
				bool.TryParse(propertyValue, out parsedBool);
				this.QRCodeProcessTilde = parsedBool;
			}
			if (this.CustomProperties.ContainsKey("DataMatrixByteEncodingName"))
			{
				this.DataMatrixByteEncodingName = this.CustomProperties["DataMatrixByteEncodingName"];
			}
			// DataMatrixFileId, like Pdf417FileId, is kept as raw text.
			if (this.CustomProperties.ContainsKey("DataMatrixFileId"))
			{
				this.DataMatrixFileId = this.CustomProperties["DataMatrixFileId"];
			}
			// DataMatrixSymbolCount and DataMatrixSymbolIndex are read separately, with no check
			// between them.
			if (this.CustomProperties.ContainsKey("DataMatrixSymbolCount"))
			{
				parsedInt = 1;
				propertyValue = this.CustomProperties["DataMatrixSymbolCount"];
				int.TryParse(propertyValue, out parsedInt);
				this.DataMatrixSymbolCount = parsedInt;
			}

			if (this.CustomProperties.ContainsKey("DataMatrixSymbolIndex"))
			{
				parsedInt = 1;
				propertyValue = this.CustomProperties["DataMatrixSymbolIndex"];
				int.TryParse(propertyValue, out parsedInt);
				this.DataMatrixSymbolIndex = parsedInt;
			}

			// MICRCharHeight uses the measurement pattern with 0.117, while the character widths
			// and spacing below stay as unparsed text.
			if (this.CustomProperties.ContainsKey("MICRCharHeight"))
			{
				propertyValue = this.CustomProperties["MICRCharHeight"];
                this.MICRCharHeight = Simplifier.SimplifyMeasurement(propertyValue, 0.117);
			}

			if (this.CustomProperties.ContainsKey("MICRCharWidths"))
			{
				this.MICRCharWidths = this.CustomProperties["MICRCharWidths"];
			}
			
			if (this.CustomProperties.ContainsKey("MICRCharSpacing"))
			{
				this.MICRCharSpacing = this.CustomProperties["MICRCharSpacing"];
			}

            // SymbologyExpression is cast to ReportExpression and read independently of the
            // Symbology enum above.
            if (this.CustomProperties.ContainsKey("SymbologyExpression"))
            {
                this.SymbologyExpression = (ReportExpression)this.CustomProperties["SymbologyExpression"];
            }
            
            if (this.CustomProperties.ContainsKey("EanUpcAutoBWAfor1278DigitsEnabled"))
            {
                parsedBool = false;
                propertyValue = this.CustomProperties["EanUpcAutoBWAfor1278DigitsEnabled"];
                bool.TryParse(propertyValue, out parsedBool);
                this.EanUpcAutoBWAfor1278DigitsEnabled = parsedBool;
            }

            // EanUpcMagnificationFactor is a float read with the current culture, like Dpi.
            if (this.CustomProperties.ContainsKey("EanUpcMagnificationFactor"))
            {
                parsedFloat = 0;
                propertyValue = this.CustomProperties["EanUpcMagnificationFactor"];
                Single.TryParse(propertyValue, out parsedFloat);
                this.EanUpcMagnificationFactor = parsedFloat;
            }

			if (this.CustomProperties.ContainsKey("HibcUseIsoIec15434Encoding"))
			{
				parsedBool = false;
				propertyValue = this.CustomProperties["HibcUseIsoIec15434Encoding"];
				bool.TryParse(propertyValue, out parsedBool);
				this.HibcUseIsoIec15434Encoding = parsedBool;
			}


            // Both format patterns are cast to ReportExpression, so a pattern may be an expression
            // as well as fixed text.
            if (this.CustomProperties.ContainsKey("CodeFormatPattern"))
            {
                this.CodeFormatPattern = (ReportExpression)this.CustomProperties["CodeFormatPattern"];
            }

            if (this.CustomProperties.ContainsKey("TextFormatPattern"))
            {
                this.TextFormatPattern = (ReportExpression)this.CustomProperties["TextFormatPattern"];
            }


            if (this.CustomProperties.ContainsKey("SnapsToDevicePixels"))
            {
                parsedBool = false;
                propertyValue = this.CustomProperties["SnapsToDevicePixels"];
                bool.TryParse(propertyValue, out parsedBool);
                this.SnapsToDevicePixels = parsedBool;
            }


			// Han Xin settings mix all the patterns: raw text for the byte encoding name, three
			// enums, one measurement and one boolean.
			if (this.CustomProperties.ContainsKey("HanXinCodeByteEncodingName"))
			{
				this.HanXinCodeByteEncodingName = this.CustomProperties["HanXinCodeByteEncodingName"];
			}
			if (this.CustomProperties.ContainsKey("HanXinCodeEncoding"))
			{
				propertyValue = this.CustomProperties["HanXinCodeEncoding"];
				this.HanXinCodeEncoding = (HanXinCodeEncoding)Enum.Parse(typeof(HanXinCodeEncoding), propertyValue, true);
			}
			if (this.CustomProperties.ContainsKey("HanXinCodeErrorCorrectionLevel"))
			{
				propertyValue = this.CustomProperties["HanXinCodeErrorCorrectionLevel"];
				this.HanXinCodeErrorCorrectionLevel = (HanXinCodeErrorCorrectionLevel)Enum.Parse(typeof(HanXinCodeErrorCorrectionLevel), propertyValue, true);
			}
			if (this.CustomProperties.ContainsKey("HanXinCodeVersion"))
			{
				propertyValue = this.CustomProperties["HanXinCodeVersion"];
				this.HanXinCodeVersion = (HanXinCodeVersion)Enum.Parse(typeof(HanXinCodeVersion), propertyValue, true);
			}
			if (this.CustomProperties.ContainsKey("HanXinCodeModuleSize"))
			{
				propertyValue = this.CustomProperties["HanXinCodeModuleSize"];
				this.HanXinCodeModuleSize = Simplifier.SimplifyMeasurement(propertyValue, 0.0417);
			}
			if (this.CustomProperties.ContainsKey("HanXinCodeProcessTilde"))
			{
				parsedBool = false;
				propertyValue = this.CustomProperties["HanXinCodeProcessTilde"];
				bool.TryParse(propertyValue, out parsedBool);
				this.HanXinCodeProcessTilde = parsedBool;
			}


            // The left and right marks are both parsed against ItfHmark but come from separate
            // keys, so each side may be set alone.
            if (this.CustomProperties.ContainsKey("Itf14LeftHMark"))
            {
                propertyValue = this.CustomProperties["Itf14LeftHMark"];
                this.Itf14LeftHMark = (ItfHmark)Enum.Parse(typeof(ItfHmark), propertyValue, true);
            }
            if (this.CustomProperties.ContainsKey("Itf14RightHMark"))
            {
                propertyValue = this.CustomProperties["Itf14RightHMark"];
                this.Itf14RightHMark = (ItfHmark)Enum.Parse(typeof(ItfHmark), propertyValue, true);
            }


			// The bar image pattern and logo image are kept as raw text.
			if (this.CustomProperties.ContainsKey("ArtBarImagePattern"))
			{
				this.ArtBarImagePattern = this.CustomProperties["ArtBarImagePattern"];
			}
			if (this.CustomProperties.ContainsKey("ArtLogoImage"))
			{
				this.ArtLogoImage = this.CustomProperties["ArtLogoImage"];
			}
            if (this.CustomProperties.ContainsKey("ArtLogoImagePosition"))
            {
                propertyValue = this.CustomProperties["ArtLogoImagePosition"];
                this.ArtLogoImagePosition = (LogoPosition)Enum.Parse(typeof(LogoPosition), propertyValue, true);
            }
            // Logo percentage and opacity are whole-number integers; text such as "20%" or "0.5"
            // does not parse.
            if (this.CustomProperties.ContainsKey("ArtLogoImagePercentage"))
            {
                parsedInt = 20;
                propertyValue = this.CustomProperties["ArtLogoImagePercentage"];
                int.TryParse(propertyValue, out parsedInt);
                this.ArtLogoImagePercentage = parsedInt;
            }
            if (this.CustomProperties.ContainsKey("ArtLogoImageOpacity"))
            {
                parsedInt = 100;
                propertyValue = this.CustomProperties["ArtLogoImageOpacity"];
                int.TryParse(propertyValue, out parsedInt);
                this.ArtLogoImageOpacity = parsedInt;
            }


            // ErrorBehavior is read like any other setting. An invalid name here still throws from
            // Enum.Parse, since that call is not governed by ErrorBehavior.
            if (this.CustomProperties.ContainsKey("ErrorBehavior"))
            {
                propertyValue = this.CustomProperties["ErrorBehavior"];
                this.ErrorBehavior = (ErrorBehavior)Enum.Parse(typeof(ErrorBehavior), propertyValue, true);
            }
            if (this.CustomProperties.ContainsKey("MaxiCodeDrawPixelBasedSymbol"))
            {
                parsedBool = false;
                propertyValue = this.CustomProperties["MaxiCodeDrawPixelBasedSymbol"];
                bool.TryParse(propertyValue, out parsedBool);
                this.MaxiCodeDrawPixelBasedSymbol = parsedBool;
            }
            if (this.CustomProperties.ContainsKey("GS1DataStrictValidation"))
            {
                parsedBool = false;
                propertyValue = this.CustomProperties["GS1DataStrictValidation"];
                bool.TryParse(propertyValue, out parsedBool);
                this.GS1DataStrictValidation = parsedBool;
            }


            // FitProportional is read from its own key, separately from FitBarsAreaToSize above.
            if (this.CustomProperties.ContainsKey("FitProportional"))
            {
                parsedBool = false;
                propertyValue = this.CustomProperties["FitProportional"];
                bool.TryParse(propertyValue, out parsedBool);
                this.FitProportional = parsedBool;
            }
			if (this.CustomProperties.ContainsKey("DotCodeModuleShape"))
			{
				propertyValue = this.CustomProperties["DotCodeModuleShape"];
				this.DotCodeModuleShape = (DotCodeModuleShape)Enum.Parse(typeof(DotCodeModuleShape), propertyValue, true);
			}
			if (this.CustomProperties.ContainsKey("DotCodeColumns"))
			{
				parsedInt = 0;
				propertyValue = this.CustomProperties["DotCodeColumns"];
				int.TryParse(propertyValue, out parsedInt);
				this.DotCodeColumns = parsedInt;
			}
			if (this.CustomProperties.ContainsKey("DotCodeRows"))
			{
				parsedInt = 0;
				propertyValue = this.CustomProperties["DotCodeRows"];
				int.TryParse(propertyValue, out parsedInt);
				this.DotCodeRows = parsedInt;
			}
			if (this.CustomProperties.ContainsKey("DotCodeProcessTilde"))
			{
				parsedBool = false;
				propertyValue = this.CustomProperties["DotCodeProcessTilde"];
				bool.TryParse(propertyValue, out parsedBool);
				this.DotCodeProcessTilde = parsedBool;
			}
			// DotCodeAspectRatio stays as raw text, while Pdf417AspectRatio is parsed as a double.
			if (this.CustomProperties.ContainsKey("DotCodeAspectRatio"))
			{
				this.DotCodeAspectRatio = this.CustomProperties["DotCodeAspectRatio"];
			}
			if (this.CustomProperties.ContainsKey("DataMatrixIncludeRectFormatsInAutoMode"))
			{
				parsedBool = false;
				propertyValue = this.CustomProperties["DataMatrixIncludeRectFormatsInAutoMode"];
				bool.TryParse(propertyValue, out parsedBool);
				this.DataMatrixIncludeRectFormatsInAutoMode = parsedBool;
			}


			// Trigger mark and colour-field selection for the 2D Pharmacode are enum choices,
			// followed by eight colour settings.
			if (this.CustomProperties.ContainsKey("Pharmacode2DTriggerMark"))
			{
				propertyValue = this.CustomProperties["Pharmacode2DTriggerMark"];
				this.Pharmacode2DTriggerMark = (Pharmacode2DTriggerMark)Enum.Parse(typeof(Pharmacode2DTriggerMark), propertyValue, true);
			}
			if (this.CustomProperties.ContainsKey("Pharmacode2DColorFields"))
			{
				propertyValue = this.CustomProperties["Pharmacode2DColorFields"];
				this.Pharmacode2DColorFields = (Pharmacode2DColorFields)Enum.Parse(typeof(Pharmacode2DColorFields), propertyValue, true);
			}
			// Each of the eight colour fields repeats the expression-or-literal branch used for
			// BarColor. A new field needs its own block, since nothing loops over the keys.
			if (this.CustomProperties.ContainsKey("Pharmacode2DColorField1"))
			{
				propertyValue = this.CustomProperties["Pharmacode2DColorField1"];

                ReportExpression<ReportColor> colorValue = new ReportExpression<ReportColor>();
                if (ReportExpression.IsExpressionString(propertyValue))
                {
                    colorValue.Expression = propertyValue;
                }
                else
                {
                    colorValue.Value = new ReportColor(Simplifier.ParseColor(propertyValue));
                }
                this.Pharmacode2DColorField1 = colorValue;
			}
			if (this.CustomProperties.ContainsKey("Pharmacode2DColorField2"))
			{
				propertyValue = this.CustomProperties["Pharmacode2DColorField2"];

                ReportExpression<ReportColor> colorValue = new ReportExpression<ReportColor>();
                if (ReportExpression.IsExpressionString(propertyValue))
                {
                    colorValue.Expression = propertyValue;
                }
                else
                {
                    colorValue.Value = new ReportColor(Simplifier.ParseColor(propertyValue));
                }
                this.Pharmacode2DColorField2 = colorValue;
			}
			if (this.CustomProperties.ContainsKey("Pharmacode2DColorField3"))
			{
				propertyValue = this.CustomProperties["Pharmacode2DColorField3"];

                ReportExpression<ReportColor> colorValue = new ReportExpression<ReportColor>();
                if (ReportExpression.IsExpressionString(propertyValue))
                {
                    colorValue.Expression = propertyValue;
                }
                else
                {
                    colorValue.Value = new ReportColor(Simplifier.ParseColor(propertyValue));
                }
                this.Pharmacode2DColorField3 = colorValue;
			}
			if (this.CustomProperties.ContainsKey("Pharmacode2DColorField4"))
			{
				propertyValue = this.CustomProperties["Pharmacode2DColorField4"];

                ReportExpression<ReportColor> colorValue = new ReportExpression<ReportColor>();
                if (ReportExpression.IsExpressionString(propertyValue))
                {
                    colorValue.Expression = propertyValue;
                }
                else
                {
                    colorValue.Value = new ReportColor(Simplifier.ParseColor(propertyValue));
                }
                this.Pharmacode2DColorField4 = colorValue;
			}
			if (this.CustomProperties.ContainsKey("Pharmacode2DColorField5"))
			{
				propertyValue = this.CustomProperties["Pharmacode2DColorField5"];

                ReportExpression<ReportColor> colorValue = new ReportExpression<ReportColor>();
                if (ReportExpression.IsExpressionString(propertyValue))
                {
                    colorValue.Expression = propertyValue;
                }
                else
                {
                    colorValue.Value = new ReportColor(Simplifier.ParseColor(propertyValue));
                }
                this.Pharmacode2DColorField5 = colorValue;
			}
			if (this.CustomProperties.ContainsKey("Pharmacode2DColorField6"))
			{
				propertyValue = this.CustomProperties["Pharmacode2DColorField6"];

                ReportExpression<ReportColor> colorValue = new ReportExpression<ReportColor>();
                if (ReportExpression.IsExpressionString(propertyValue))
                {
                    colorValue.Expression = propertyValue;
                }
                else
                {
                    colorValue.Value = new ReportColor(Simplifier.ParseColor(propertyValue));
                }
                this.Pharmacode2DColorField6 = colorValue;
			}
			if (this.CustomProperties.ContainsKey("Pharmacode2DColorField7"))
			{
				propertyValue = this.CustomProperties["Pharmacode2DColorField7"];

                ReportExpression<ReportColor> colorValue = new ReportExpression<ReportColor>();
                if (ReportExpression.IsExpressionString(propertyValue))
                {
                    colorValue.Expression = propertyValue;
                }
                else
                {
                    colorValue.Value = new ReportColor(Simplifier.ParseColor(propertyValue));
                }
                this.Pharmacode2DColorField7 = colorValue;
			}
			if (this.CustomProperties.ContainsKey("Pharmacode2DColorField8"))
			{
				propertyValue = this.CustomProperties["Pharmacode2DColorField8"];

                ReportExpression<ReportColor> colorValue = new ReportExpression<ReportColor>();
                if (ReportExpression.IsExpressionString(propertyValue))
                {
                    colorValue.Expression = propertyValue;
                }
                else
                {
                    colorValue.Value = new ReportColor(Simplifier.ParseColor(propertyValue));
                }
                this.Pharmacode2DColorField8 = colorValue;
			}
			// ChannelCode and JABCodeColors are plain integers read with int.TryParse.
			if (this.CustomProperties.ContainsKey("ChannelCode"))
			{
				parsedInt = 8;
				propertyValue = this.CustomProperties["ChannelCode"];
				int.TryParse(propertyValue, out parsedInt);
				this.ChannelCode = parsedInt;
			}

			if (this.CustomProperties.ContainsKey("JABCodeColors"))
			{
				parsedInt = 8;
				propertyValue = this.CustomProperties["JABCodeColors"];
				int.TryParse(propertyValue, out parsedInt);
				this.JABCodeColors = parsedInt;
			}
			if (this.CustomProperties.ContainsKey("JABCodeModuleSize"))
			{
				propertyValue = this.CustomProperties["JABCodeModuleSize"];
				this.JABCodeModuleSize = Simplifier.SimplifyMeasurement(propertyValue, 0.0417);
			}
			if (this.CustomProperties.ContainsKey("JABCodeSymbolCount"))
			{
				parsedInt = 1;
				propertyValue = this.CustomProperties["JABCodeSymbolCount"];
				int.TryParse(propertyValue, out parsedInt);
				this.JABCodeSymbolCount = parsedInt;
			}
			// The JAB Code ECC level, symbol position and symbol version are stored as raw text
			// with no parsing.
			if (this.CustomProperties.ContainsKey("JABCodeSymbolEccLevel"))
			{
				this.JABCodeSymbolEccLevel = this.CustomProperties["JABCodeSymbolEccLevel"];
			}
			if (this.CustomProperties.ContainsKey("JABCodeSymbolPosition"))
			{
				this.JABCodeSymbolPosition = this.CustomProperties["JABCodeSymbolPosition"];
			}
			if (this.CustomProperties.ContainsKey("JABCodeSymbolVersion"))
			{
				this.JABCodeSymbolVersion = this.CustomProperties["JABCodeSymbolVersion"];
			}
			// The TLC39 MicroPDF417 bar width shares 0.0104 with BarWidth, and its row bar height
			// is passed 0.0325.
			if (this.CustomProperties.ContainsKey("Tlc39MicroPdf417BarWidth"))
			{
				propertyValue = this.CustomProperties["Tlc39MicroPdf417BarWidth"];
				this.Tlc39MicroPdf417BarWidth = Simplifier.SimplifyMeasurement(propertyValue, 0.0104);
			}
			if (this.CustomProperties.ContainsKey("Tlc39MicroPdf417RowBarHeight"))
			{
				propertyValue = this.CustomProperties["Tlc39MicroPdf417RowBarHeight"];
				this.Tlc39MicroPdf417RowBarHeight = Simplifier.SimplifyMeasurement(propertyValue, 0.0325);
			}

			// Code11TwoDigitsChecksum is a boolean from its own key, separate from
			// DisplayChecksum.
			if (this.CustomProperties.ContainsKey("Code11TwoDigitsChecksum"))
			{
				parsedBool = false;
				propertyValue = this.CustomProperties["Code11TwoDigitsChecksum"];
				bool.TryParse(propertyValue, out parsedBool);
				this.Code11TwoDigitsChecksum = parsedBool;
			}

			// RectMicroQRCodeVersion has its own enum type, separate from MicroQRCodeVersion.
			if (this.CustomProperties.ContainsKey("RectMicroQRCodeVersion"))
			{
				propertyValue = this.CustomProperties["RectMicroQRCodeVersion"];
				this.RectMicroQRCodeVersion = (RectMicroQRCodeVersion)Enum.Parse(typeof(RectMicroQRCodeVersion), propertyValue, true);
			}
			
			if (this.CustomProperties.ContainsKey("UltracodeModuleSize"))
			{
                propertyValue = this.CustomProperties["UltracodeModuleSize"];
				this.UltracodeModuleSize = Simplifier.SimplifyMeasurement(propertyValue, 0.0417);
			}

			if (this.CustomProperties.ContainsKey("UltracodeErrorCorrection"))
			{
				propertyValue = this.CustomProperties["UltracodeErrorCorrection"];
				this.UltracodeErrorCorrection = (UltracodeErrorCorrection)Enum.Parse(typeof(UltracodeErrorCorrection), propertyValue, true);
			}



            // QRCodeMask is parsed against the QRCodeMask type; a numeric string is also accepted
            // by Enum.Parse.
            if (this.CustomProperties.ContainsKey("QRCodeMask"))
            {
                propertyValue = this.CustomProperties["QRCodeMask"];
                this.QRCodeMask = (QRCodeMask)Enum.Parse(typeof(QRCodeMask), propertyValue, true);
            }


			// Module shape and finder shape are separate enum settings read from their own keys.
			if (this.CustomProperties.ContainsKey("ArtModuleShape"))
			{
				propertyValue = this.CustomProperties["ArtModuleShape"];
				this.ArtModuleShape = (ArtModuleShape)Enum.Parse(typeof(ArtModuleShape), propertyValue, true);
			}

			if (this.CustomProperties.ContainsKey("ArtFinderShape"))
			{
				propertyValue = this.CustomProperties["ArtFinderShape"];
				this.ArtFinderShape = (ArtFinderShape)Enum.Parse(typeof(ArtFinderShape), propertyValue, true);
			}

			// ProcessTilde flags exist separately for Data Matrix, MaxiCode, Aztec, QR Code, Han
			// Xin, DotCode and PDF417, each read from its own key.
			if (this.CustomProperties.ContainsKey("Pdf417ProcessTilde"))
			{
				parsedBool = false;
				propertyValue = this.CustomProperties["Pdf417ProcessTilde"];
				bool.TryParse(propertyValue, out parsedBool);
				this.Pdf417ProcessTilde = parsedBool;
			}

			// CodeEncoding is the last setting read, so reaching it means every Enum.Parse call
			// above succeeded.
			if (this.CustomProperties.ContainsKey("CodeEncoding"))
			{
				propertyValue = this.CustomProperties["CodeEncoding"];
				this.CodeEncoding = (CodeEncoding)Enum.Parse(typeof(CodeEncoding), propertyValue, true);
			}

			
	    }
			
    }
}
