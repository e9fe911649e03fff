/*
 * Keeps the panel's input controls and a barcode object in step in both directions and renders a
 * preview of the result. ApplyInputsToBarcode reads every control, parses combo text into enum
 * values, writes it all to barcode, and renders an image into optionsCacheField. If anything
 * throws, it renders the exception message as an image and, depending on the error, shows buttonC
 * and sampleLinkLabelTwo. LoadBarcodeToInputs works the other way: it clears isInitialized while
 * it fills the controls, so any handler that calls ApplyInputsToBarcode during the load does
 * nothing, then renders and sets the flag again. The event handlers at the end update which
 * controls are enabled and then re-apply everything, so the preview follows each edit.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;

using Neodynamic.WinControls.BarcodeProfessional;

internal sealed partial class BarcodeSettingsPanel : System.Windows.Forms.UserControl
{
	/// <summary>
	/// Writes the whole panel to barcode in one pass, then renders. All assignments share one try,
	/// so when a line throws, the properties set before it stay applied and the later ones keep
	/// their old values.
	/// </summary>
	private void ApplyInputsToBarcode()
	{
		// Both error controls are hidden first, so they show again only if this run fails in the
		// catch below.
		buttonC.Visible = false;
		sampleLinkLabelTwo.Visible = false;

		// isInitialized is false while LoadBarcodeToInputs runs, and in that time the whole method
		// does nothing. This stops half-loaded controls from being written back into barcode.
		if (isInitialized)
		{
			try
			{
				// If nothing is selected, or the item is not a BarcodeSymbologyInfo, the barcode
				// keeps its current symbology and the rest is still applied.
				BarcodeSymbologyInfo sbI = sampleList.SelectedItem as BarcodeSymbologyInfo;
				if (sbI != null)
					barcode.Symbology = sbI.GetSymbology();

				barcode.AddChecksum = addChecksumCheck.Checked;
				barcode.AntiAlias = antiAliasCheck.Checked;
				barcode.BackColor = basicSettings.GetColor();
				barcode.BarColor = secondarySettings.GetColor();
				barcode.BarHeight = optionsA.GetAmount();
				barcode.BarRatio = (double)barRatioNumeric.Value;
				barcode.BarWidth = optionsB.GetAmount();
				barcode.BarWidthAdjustment = (double) barWidthAdjustmentNumeric.Value;
				// Enum.Parse throws when the combo text is empty or is not a member name of the
				// enum. The catch block then turns the message into the preview image and shows
				// buttonC in its non-BarcodeException form.
				barcode.BearerBarStyle = (BearerBarStyle)(Enum.Parse( typeof(BearerBarStyle), comboJ.Text ) );
				barcode.BearerBarWidth = optionsJ.GetAmount();
				barcode.BottomMargin = optionsO.GetAmount();
				barcode.CodabarStartChar = (CodabarStartStopChar)(Enum.Parse( typeof(CodabarStartStopChar), comboA.Text ) );
				barcode.CodabarStopChar = (CodabarStartStopChar)(Enum.Parse( typeof(CodabarStartStopChar), comboB.Text ) );
				barcode.Code = symbologyNameBox.Text;
				barcode.Code128CharSet = (Code128)(Enum.Parse( typeof(Code128), comboD.Text ) );
				barcode.Code16kMode = (Code16k)(Enum.Parse( typeof(Code16k), comboC.Text ) );
				barcode.CodeAlignment = bindingB.GetAlignment();
				barcode.DataMatrixEncoding = (DataMatrixEncoding)(Enum.Parse( typeof(DataMatrixEncoding), comboE.Text ) );
				barcode.DataMatrixFormat = (DataMatrixFormat)(Enum.Parse( typeof(DataMatrixFormat), comboF.Text ) );
				barcode.DataMatrixModuleSize = optionsE.GetAmount();
				barcode.DataMatrixProcessTilde = processTildeCheck.Checked;
				barcode.DisplayChecksum = displayChecksumCheck.Checked;
				barcode.DisplayCode = displayCodeCheck.Checked;
				barcode.DisplayLightMarginIndicator = lightMarginIndicatorCheck.Checked;
				barcode.DisplayStartStopChar = displayStartStopCheck.Checked;
				barcode.EanUpcSupplement = (Supplement)(Enum.Parse( typeof(Supplement), comboK.Text ) );
				// A blank or whitespace-only box is replaced by a resource string. Any other text
				// is passed as typed, with no trimming.
				barcode.EanUpcSupplementCode = supplementCodeText.Text.Trim() == String.Empty? ResourceStrings.LookupString(-1963403630): supplementCodeText.Text;
				barcode.EanUpcSupplementSeparation = optionsK.GetAmount();
				barcode.EanUpcSupplementTopMargin = optionsL.GetAmount();
				barcode.Extended = extendedCheck.Checked;
				barcode.Font = bindingB.GetFont();
				barcode.ForeColor = bindingB.GetColor();
				barcode.GuardBar = guardBarCheck.Checked;
				barcode.GuardBarHeight = optionsI.GetAmount();
				// Casting the decimal Value to int drops any fraction, so 3.7 would become 3.
				barcode.Pdf417Columns = (int)pdf417ColumnsNumeric.Value;
				barcode.Pdf417Rows = (int)pdf417RowsNumeric.Value;
				barcode.Pdf417CompactionType = (Pdf417CompactionType)(Enum.Parse( typeof(Pdf417CompactionType), comboG.Text ));
				barcode.Pdf417ErrorCorrectionLevel = (Pdf417ErrorCorrection)(Enum.Parse( typeof(Pdf417ErrorCorrection), comboH.Text ));
				barcode.Pdf417Truncated = pdf417TruncatedCheck.Checked;
				// optionsD and optionsC feed both the Planet and the Postnet bar heights. On load,
				// the pair they show is chosen by whether the symbology is Planet.
				barcode.PlanetHeightShortBar = optionsD.GetAmount();
				barcode.PlanetHeightTallBar = optionsC.GetAmount();
				barcode.Postal4StateAddStartStopChar = postal4StateStartStopCheck.Checked;
				barcode.Postal4StateBarsSpacing = optionsH.GetAmount();
				barcode.Postal4StateTrackerBarHeight = optionsG.GetAmount();
				barcode.Postal4StateTrackerBarWidth = optionsF.GetAmount();
				barcode.PostnetHeightShortBar = optionsD.GetAmount();
				barcode.PostnetHeightTallBar = optionsC.GetAmount();
				barcode.QuietZoneWidth = optionsM.GetAmount();
				barcode.Rotate = GetSelectedRotate();
				barcode.Text = codeText.Text;
				barcode.TextAlignment = bindingA.GetAlignment(); 
				barcode.TextFont = bindingA.GetFont();
				barcode.TextForeColor = bindingA.GetColor();
				barcode.TopMargin = optionsN.GetAmount();
				barcode.UpcESystem = (UpcE)(Enum.Parse( typeof(UpcE), comboI.Text ) );
				barcode.QRCodeByteEncodingName = sampleNameCombo.Text;
				barcode.QRCodeEncoding = (QRCodeEncoding)(Enum.Parse( typeof(QRCodeEncoding), comboL.Text ) );
				barcode.QRCodeErrorCorrectionLevel = (QRCodeErrorCorrectionLevel)(Enum.Parse( typeof(QRCodeErrorCorrectionLevel), comboN.Text ) );
				barcode.QRCodeVersion = (QRCodeVersion)(Enum.Parse( typeof(QRCodeVersion), comboM.Text ) );
				// optionsE is one shared module-size input. It is written to every 2D symbology's
				// module size, and the same applies to processTildeCheck for every ProcessTilde flag.
				// LoadBarcodeToInputs reads them back from the family of the current symbology
				// only.
				barcode.QRCodeModuleSize = optionsE.GetAmount();
				barcode.MicroQRCodeVersion = (MicroQRCodeVersion)(Enum.Parse( typeof(MicroQRCodeVersion), comboT.Text ) );
				barcode.UspsFimPattern = (FIM)(Enum.Parse( typeof(FIM), comboO.Text ) );
				barcode.UspsHorizontalBarsCount = (int)uspsHorizontalBarsNumeric.Value;
				barcode.TelepenEncoding = (TelepenEncoding)(Enum.Parse( typeof(TelepenEncoding), comboP.Text ));
				barcode.PharmacodeBarsSpacing = optionsR.GetAmount();
				barcode.PharmacodeThickBarWidth = optionsP.GetAmount();
				barcode.PharmacodeThinBarWidth = optionsQ.GetAmount();
				barcode.AztecCodeErrorCorrection = (int)aztecErrorCorrectionNumeric.Value;
				barcode.AztecCodeFormat = (AztecCodeFormat) (Enum.Parse( typeof(AztecCodeFormat), comboQ.Text ));
				barcode.AztecCodeModuleSize = optionsE.GetAmount();
				barcode.Pdf417AspectRatio = (double)pdf417AspectRatioNumeric.Value;
				barcode.Pdf417FileId = pdf417FileIdText.Text;
				barcode.Pdf417SegmentCount = (int)pdf417SegmentCountNumeric.Value;
				barcode.Pdf417SegmentIndex = (int)pdf417SegmentIndexNumeric.Value;
				barcode.MicroPdf417Version = (MicroPdf417Version) (Enum.Parse( typeof(MicroPdf417Version), comboR.Text ));
				barcode.Isbt128DataStructure = (Isbt128DataStructure) (Enum.Parse( typeof(Isbt128DataStructure), comboS.Text ));
				barcode.HibcFormatHumanReadableText = hibcFormatTextCheck.Checked;
				barcode.UseQuietZoneForText = quietZoneForTextCheck.Checked;
				barcode.SegmentsPerRow = (int)segmentsPerRowNumeric.Value;
				// The inputs go in the order optionsV, optionsT, optionsU, optionsS.
				// LoadBarcodeToInputs fills those same controls from Left, Top, Right and Bottom.
				barcode.BarcodePadding = new Neodynamic.WinControls.BarcodeProfessional.Margin(optionsV.GetAmount(), optionsT.GetAmount(), optionsU.GetAmount(), optionsS.GetAmount());
				barcode.MsiChecksum = (MsiChecksum) (Enum.Parse( typeof(MsiChecksum), comboU.Text ));
				barcode.MaxiCodeMode = (MaxiCodeModes) (Enum.Parse( typeof(MaxiCodeModes), comboV.Text ));
				barcode.MaxiCodeSymbolCount = (int)maxiCodeSymbolCountNumeric.Value;
				barcode.MaxiCodeSymbolIndex = (int)maxiCodeSymbolIndexNumeric.Value;
				barcode.MaxiCodeProcessTilde = maxiCodeProcessTildeCheck.Checked;
				barcode.AztecCodeProcessTilde = processTildeCheck.Checked;
				barcode.QRCodeProcessTilde = processTildeCheck.Checked;
				barcode.Itf14LeftHMark = (ItfHmark)Enum.Parse(typeof(ItfHmark), comboX.Text);
				barcode.Itf14RightHMark = (ItfHmark)Enum.Parse(typeof(ItfHmark), comboY.Text);
				barcode.HibcUseIsoIec15434Encoding = hibcIsoIec15434Check.Checked;
				barcode.HanXinCodeByteEncodingName = sampleSourceCombo.Text;
				barcode.HanXinCodeEncoding = (HanXinCodeEncoding)Enum.Parse(typeof(HanXinCodeEncoding), comboZ.Text);
				barcode.HanXinCodeErrorCorrectionLevel = (HanXinCodeErrorCorrectionLevel)Enum.Parse(typeof(HanXinCodeErrorCorrectionLevel), comboAC.Text);
				barcode.HanXinCodeVersion = (HanXinCodeVersion)Enum.Parse(typeof(HanXinCodeVersion), comboAB.Text);
				barcode.HanXinCodeModuleSize = optionsE.GetAmount();
				barcode.HanXinCodeProcessTilde = processTildeCheck.Checked;
				barcode.SnapsToDevicePixels = snapToPixelsCheck.Checked;
				barcode.ArtBarImagePattern = secondFileNameBox.Text;
				barcode.ArtLogoImage = fileNameBox.Text;
				// Position, percentage and opacity are only written when a logo file name is set.
				// With no logo, barcode keeps whatever values it had before.
				if (!String.IsNullOrEmpty(barcode.ArtLogoImage))
				{
					barcode.ArtLogoImagePosition = (LogoPosition)Enum.Parse(typeof(LogoPosition), comboAD.Text);
					barcode.ArtLogoImagePercentage = (int)logoPercentageNumeric.Value;
					barcode.ArtLogoImageOpacity = (int)logoOpacityNumeric.Value;
				}
				barcode.GS1DataStrictValidation = gs1StrictValidationCheck.Checked;
				barcode.MaxiCodeDrawPixelBasedSymbol = maxiCodePixelBasedCheck.Checked;
				barcode.DotCodeModuleSize = optionsE.GetAmount();
				barcode.DotCodeProcessTilde = processTildeCheck.Checked;
				barcode.DotCodeColumns = (int) dotCodeColumnsNumeric.Value;
				barcode.DotCodeRows = (int) dotCodeRowsNumeric.Value;
				barcode.DotCodeAspectRatio = dotCodeAspectRatioText.Text;
				barcode.DotCodeModuleShape = (DotCodeModuleShape)Enum.Parse(typeof(DotCodeModuleShape), comboAE.Text);
				// When radioF is checked, the size inputs are later overwritten from the rendered
				// image. So Width and Height set just below are only the starting values for that
				// case.
				barcode.AutoSize = radioF.Checked;
				barcode.FitProportional = customUnitRadio.Checked;
				// The amount is converted to base units, multiplied by the scale and rounded away
				// from zero. If the conversion gives 2.5 at scale 1, Width becomes 3, where the
				// default banker's rounding would give 2. A zero or negative amount leaves Width
				// unchanged.
				if (optionsX.GetAmount() > 0)
					barcode.Width = (int) Math.Round(UnitConverter.ToBaseUnit(barcode.BarcodeUnit, optionsX.GetAmount()) * (double) scaleNumeric.Value, 0, System.MidpointRounding.AwayFromZero);

				if (optionsW.GetAmount() > 0)
					barcode.Height = (int) Math.Round(UnitConverter.ToBaseUnit(barcode.BarcodeUnit, optionsW.GetAmount()) * (double) scaleNumeric.Value, 0, System.MidpointRounding.AwayFromZero);

				barcode.DataMatrixIncludeRectFormatsInAutoMode = dataMatrixRectFormatsCheck.Checked;
				barcode.ChannelCode = (int) channelCodeNumeric.Value;
				barcode.Pharmacode2DTriggerMark = (Pharmacode2DTriggerMark) Enum.Parse(typeof(Pharmacode2DTriggerMark), comboAF.Text);
				barcode.Pharmacode2DColorFields = (Pharmacode2DColorFields) Enum.Parse(typeof(Pharmacode2DColorFields), comboAG.Text);
				barcode.Pharmacode2DColorField1 = panelSettingD.GetColor();
				barcode.Pharmacode2DColorField2 = panelSettingC.GetColor();
				barcode.Pharmacode2DColorField3 = panelSettingB.GetColor();
				barcode.Pharmacode2DColorField4 = panelSettingA.GetColor();
				barcode.Pharmacode2DColorField5 = panelSettingH.GetColor();
				barcode.Pharmacode2DColorField6 = panelSettingG.GetColor();
				barcode.Pharmacode2DColorField7 = panelSettingF.GetColor();
				barcode.Pharmacode2DColorField8 = panelSettingE.GetColor();
				// int.Parse throws FormatException on text that is not a number. The catch below
				// handles it the same way as an Enum.Parse failure.
				barcode.JABCodeColors = int.Parse(comboAH.Text);
				barcode.JABCodeModuleSize = optionsE.GetAmount();
				barcode.JABCodeSymbolCount = (int) jabCodeSymbolCountNumeric.Value;
				barcode.JABCodeSymbolEccLevel = jabCodeEccLevelText.Text;
				barcode.JABCodeSymbolPosition = jabCodePositionText.Text;
				barcode.JABCodeSymbolVersion = jabCodeVersionText.Text;
				barcode.Tlc39MicroPdf417RowBarHeight = optionsAA.GetAmount();
				barcode.Tlc39MicroPdf417BarWidth = optionsAB.GetAmount();
				barcode.BorderWidth = optionsZ.GetAmount();
				barcode.BorderColor = basicPanel.GetColor();
				barcode.BorderRadius = optionsY.GetAmount();
				// Zero is how the panel stores "no magnification". LoadBarcodeToInputs ticks the
				// box only for a factor above zero.
				if (eanUpcMagnificationCheck.Checked)
					barcode.EanUpcMagnificationFactor = (float) eanUpcMagnificationFactorNumeric.Value;
				else
					barcode.EanUpcMagnificationFactor = 0;

				barcode.RectMicroQRCodeVersion = (RectMicroQRCodeVersion)Enum.Parse(typeof(RectMicroQRCodeVersion), comboAI.Text);
				barcode.UltracodeErrorCorrection = (UltracodeErrorCorrection)Enum.Parse(typeof(UltracodeErrorCorrection), comboAJ.Text);
				barcode.UltracodeModuleSize = optionsE.GetAmount();
				barcode.QRCodeMask = (QRCodeMask)Enum.Parse(typeof(QRCodeMask), comboAK.Text);
				barcode.ArtFinderShape = (ArtFinderShape)Enum.Parse(typeof(ArtFinderShape), comboAM.Text);
				barcode.ArtModuleShape = (ArtModuleShape)Enum.Parse(typeof(ArtModuleShape), comboAL.Text);

				// Rendering must come after every property assignment above. Otherwise the preview
				// would show the previous settings.
				this.optionsCacheField.SetImage(this.barcode.GetBarcodeImage((float)scaleNumeric.Value));

				// With auto size on, the size inputs are refreshed from the image: pixel size
				// divided by scale, converted by ConvertUnit from BarcodeUnit.Inch to
				// barcode.BarcodeUnit, and rounded to two decimals. An image 300 high at scale 2
				// sends 150 through the conversion.
				if (radioF.Checked)
				{
					optionsW.SetAmount(Math.Round(UnitConverter.ConvertUnit(BarcodeUnit.Inch, optionsCacheField.GetImage().Height / (double) scaleNumeric.Value, barcode.BarcodeUnit), 2));
					optionsX.SetAmount(Math.Round(UnitConverter.ConvertUnit(BarcodeUnit.Inch, optionsCacheField.GetImage().Width / (double) scaleNumeric.Value, barcode.BarcodeUnit), 2));
				}
				// The labels show only when OutputSettings holds at least one entry. The text is
				// then rebuilt from empty, so old entries never stay.
				labelAP.Visible = labelAO.Visible = (barcode.OutputSettings != null && barcode.OutputSettings.Count > 0);
				labelAO.Text = String.Empty;

				foreach(DictionaryEntry de in barcode.OutputSettings)
				{
					// Each entry adds a resource prefix, the key, a resource separator and the
					// value, one after another.
					labelAO.Text += ResourceStrings.LookupString(-1963403622) + de.Key.ToString() + ResourceStrings.LookupString(-1963403647) + de.Value.ToString();
				}
			}
			catch(Exception ex)
			{
				//in case of exception, show an image with the error message
				optionsCacheField.SetImage(this.RenderTextImage(ex.Message));

				// The output labels are hidden on failure, because their text belongs to an
				// earlier successful render.
				labelAP.Visible = labelAO.Visible = false;
				sampleLinkLabelTwo.Visible = true;

				// BarcodeExceptions with error code 11000 or 10000 show buttonC in red, and other
				// BarcodeExceptions leave it hidden. Any other exception, such as a parse failure
				// from the combos, shows it in blue with different text and Tag.
				if (ex is BarcodeException)
				{
					int exCode = ((BarcodeException)ex).ErrorCode;
					if (exCode == 11000 || exCode == 10000)
					{
						buttonC.Text = ResourceStrings.LookupString(-1963403639);
						buttonC.BackColor = Color.FromArgb(255,192,0,0);
						buttonC.Tag = ResourceStrings.LookupString(-1963403578);
						buttonC.Visible = true;
					}
				}
				else
				{
					buttonC.Text = ResourceStrings.LookupString(-1963403721);
					buttonC.BackColor = Color.FromArgb(255,0,191,255);
					buttonC.Tag = ResourceStrings.LookupString(-1963403663);
					buttonC.Visible = true;
				}
			}
		}
	}

	/// <summary>
	/// Copies every barcode property into its control, the reverse of ApplyInputsToBarcode, and
	/// then renders. Only the render is inside a try. If an earlier line throws, for example a
	/// NumericUpDown given a value outside its Minimum and Maximum, the method stops before the end
	/// and isInitialized stays false.
	/// </summary>
	internal void LoadBarcodeToInputs()
	{
		this.isInitialized = false;
		this.radioF.Checked = this.barcode.AutoSize;
		this.customUnitRadio.Checked = this.barcode.FitProportional;
		this.addChecksumCheck.Checked = this.barcode.AddChecksum;
		this.antiAliasCheck.Checked = this.barcode.AntiAlias;
		this.basicSettings.SetColor(this.barcode.BackColor);
		this.secondarySettings.SetColor(this.barcode.BarColor);
		this.optionsA.SetAmount(this.barcode.BarHeight);
		this.barRatioNumeric.Value = (decimal) this.barcode.BarRatio;
		this.optionsB.SetAmount(this.barcode.BarWidth);
		this.barWidthAdjustmentNumeric.Value = (decimal) this.barcode.BarWidthAdjustment;
		// Combos get the enum's ToString name, which is the same text Enum.Parse reads back. So an
		// unchanged combo round-trips to the same value.
		this.comboJ.Text = this.barcode.BearerBarStyle.ToString();
		this.optionsJ.SetAmount(this.barcode.BearerBarWidth);
		this.optionsO.SetAmount(this.barcode.BottomMargin);
		this.comboA.Text = this.barcode.CodabarStartChar.ToString();
		this.comboB.Text = this.barcode.CodabarStopChar.ToString();
		this.symbologyNameBox.Text = this.barcode.Code;
		this.comboD.Text = this.barcode.Code128CharSet.ToString();
		this.comboC.Text = this.barcode.Code16kMode.ToString();
		this.bindingB.SetAlignment(this.barcode.CodeAlignment);
		this.comboE.Text = this.barcode.DataMatrixEncoding.ToString();
		this.comboF.Text = this.barcode.DataMatrixFormat.ToString();
		// Chooses which family's module size and tilde flag appear in the shared inputs. JABCode
		// and Ultracode set only the size and leave processTildeCheck as it was. Any symbology not
		// listed, linear ones included, shows the DataMatrix values.
		if (this.barcode.Symbology == Symbology.DataMatrix || this.barcode.Symbology == Symbology.GS1DataMatrix || this.barcode.Symbology == Symbology.Isbt128DataMatrix || this.barcode.Symbology == Symbology.Ppn || this.barcode.Symbology == Symbology.DeutschePostDataMatrix || this.barcode.Symbology == Symbology.HibcLicDataMatrix || this.barcode.Symbology == Symbology.HibcPasDataMatrix || this.barcode.Symbology == Symbology.IfaDataMatrix || this.barcode.Symbology == Symbology.Mailmark2D || this.barcode.Symbology == Symbology.GS1DigitalLinkDataMatrix || this.barcode.Symbology == Symbology.UicDataMatrix || this.barcode.Symbology == Symbology.DigitalStampDataMatrix)
		{
			this.optionsE.SetAmount(this.barcode.DataMatrixModuleSize);
			this.processTildeCheck.Checked = this.barcode.DataMatrixProcessTilde;
		}
		else if (this.barcode.Symbology == Symbology.QRCode || this.barcode.Symbology == Symbology.MicroQRCode || this.barcode.Symbology == Symbology.GS1QRCode || this.barcode.Symbology == Symbology.HibcLicQRCode || this.barcode.Symbology == Symbology.HibcPasQRCode || this.barcode.Symbology == Symbology.GS1DigitalLinkQRCode || this.barcode.Symbology == Symbology.SwissQRCode || this.barcode.Symbology == Symbology.RectMicroQRCode || this.barcode.Symbology == Symbology.EPCQRCode)
		{
			this.optionsE.SetAmount(this.barcode.QRCodeModuleSize);
			this.processTildeCheck.Checked = this.barcode.QRCodeProcessTilde;
		}
		else if (this.barcode.Symbology == Symbology.AztecCode || this.barcode.Symbology == Symbology.HibcLicAztecCode || this.barcode.Symbology == Symbology.HibcPasAztecCode || this.barcode.Symbology == Symbology.AztecRune)
		{
			this.optionsE.SetAmount(this.barcode.AztecCodeModuleSize);
			this.processTildeCheck.Checked = this.barcode.AztecCodeProcessTilde;
		}
		else if (this.barcode.Symbology == Symbology.HanXinCode)
		{
			this.optionsE.SetAmount(this.barcode.HanXinCodeModuleSize);
			this.processTildeCheck.Checked = this.barcode.HanXinCodeProcessTilde;
		}
		else if (this.barcode.Symbology == Symbology.DotCode)
		{
			this.optionsE.SetAmount(this.barcode.DotCodeModuleSize);
			this.processTildeCheck.Checked = this.barcode.DotCodeProcessTilde;
		}
		else if (this.barcode.Symbology == Symbology.JABCode)
		{
			this.optionsE.SetAmount(this.barcode.JABCodeModuleSize);
		}
		else if (this.barcode.Symbology == Symbology.Ultracode)
		{
			this.optionsE.SetAmount(this.barcode.UltracodeModuleSize);
		}
		else
		{
			this.optionsE.SetAmount(this.barcode.DataMatrixModuleSize);
			this.processTildeCheck.Checked = this.barcode.DataMatrixProcessTilde;
		}

		this.sampleNameCombo.Text = this.barcode.QRCodeByteEncodingName;
		this.comboN.Text = this.barcode.QRCodeErrorCorrectionLevel.ToString();
		this.comboL.Text = this.barcode.QRCodeEncoding.ToString();
		this.comboM.Text = this.barcode.QRCodeVersion.ToString();
		this.comboT.Text = this.barcode.MicroQRCodeVersion.ToString();

		this.comboU.Text = this.barcode.MsiChecksum.ToString();
		this.displayChecksumCheck.Checked = barcode.DisplayChecksum;
		// This mirrors UpdateChecksumEnabled: the display-checksum box can only be used while a
		// checksum is added.
		this.displayChecksumCheck.Enabled = barcode.AddChecksum;
		this.displayCodeCheck.Checked = barcode.DisplayCode;
		this.lightMarginIndicatorCheck.Checked = barcode.DisplayLightMarginIndicator;
		this.displayStartStopCheck.Checked = barcode.DisplayStartStopChar;
		this.comboK.Text = this.barcode.EanUpcSupplement.ToString();
		this.supplementCodeText.Text = this.barcode.EanUpcSupplementCode;
		this.optionsK.SetAmount(this.barcode.EanUpcSupplementSeparation);
		this.optionsL.SetAmount(this.barcode.EanUpcSupplementTopMargin);
		this.extendedCheck.Checked = this.barcode.Extended;
		this.bindingB.SetFont(this.barcode.Font);
		this.bindingB.SetColor(this.barcode.ForeColor);
		this.guardBarCheck.Checked = this.barcode.GuardBar;
		this.optionsI.SetAmount(this.barcode.GuardBarHeight);
		// This matches UpdateGuardBarEnabled, so the height input is usable only while guard bars
		// are on.
		this.optionsI.Enabled = this.barcode.GuardBar;
		this.pdf417ColumnsNumeric.Value = this.barcode.Pdf417Columns;
		this.pdf417RowsNumeric.Value = this.barcode.Pdf417Rows;
		this.comboG.Text = this.barcode.Pdf417CompactionType.ToString();
		this.comboH.Text = this.barcode.Pdf417ErrorCorrectionLevel.ToString();
		this.pdf417TruncatedCheck.Checked = this.barcode.Pdf417Truncated;

		// The Planet bar heights are shown only for Planet. Every other symbology shows the
		// Postnet heights in the same two inputs.
		if (this.barcode.Symbology == Symbology.Planet)
		{
			this.optionsD.SetAmount(this.barcode.PlanetHeightShortBar);
			this.optionsC.SetAmount(this.barcode.PlanetHeightTallBar);
		}
		else
		{
			this.optionsD.SetAmount(this.barcode.PostnetHeightShortBar);
			this.optionsC.SetAmount(this.barcode.PostnetHeightTallBar);
		}

		this.postal4StateStartStopCheck.Checked = this.barcode.Postal4StateAddStartStopChar;
		this.optionsH.SetAmount(this.barcode.Postal4StateBarsSpacing);
		this.optionsG.SetAmount(this.barcode.Postal4StateTrackerBarHeight);
		this.optionsF.SetAmount(this.barcode.Postal4StateTrackerBarWidth);

		this.optionsM.SetAmount(this.barcode.QuietZoneWidth);
		this.SetSelectedRotate(this.barcode.Rotate);
		// If no list item matches this symbology, the list selection stays as it was.
		this.SelectSymbology(this.barcode.Symbology);
		this.codeText.Text = this.barcode.Text;
		this.bindingA.SetAlignment(this.barcode.TextAlignment);
		this.bindingA.SetFont(this.barcode.TextFont);
		this.bindingA.SetColor(this.barcode.TextForeColor);
		this.optionsN.SetAmount(this.barcode.TopMargin);
		this.comboI.Text = this.barcode.UpcESystem.ToString();
		this.comboO.Text = this.barcode.UspsFimPattern.ToString();
		this.uspsHorizontalBarsNumeric.Value = this.barcode.UspsHorizontalBarsCount;
		this.comboP.Text = this.barcode.TelepenEncoding.ToString();

		this.optionsR.SetAmount(this.barcode.PharmacodeBarsSpacing);
		this.optionsP.SetAmount(this.barcode.PharmacodeThickBarWidth);
		this.optionsQ.SetAmount(this.barcode.PharmacodeThinBarWidth);

		this.comboQ.Text = this.barcode.AztecCodeFormat.ToString();
		this.aztecErrorCorrectionNumeric.Value = this.barcode.AztecCodeErrorCorrection;

		this.pdf417AspectRatioNumeric.Value = (decimal) this.barcode.Pdf417AspectRatio;
		this.pdf417FileIdText.Text = this.barcode.Pdf417FileId;
		this.pdf417SegmentCountNumeric.Value = this.barcode.Pdf417SegmentCount;
		this.pdf417SegmentIndexNumeric.Value = this.barcode.Pdf417SegmentIndex;
		this.comboR.Text = this.barcode.MicroPdf417Version.ToString();
		this.comboS.Text = this.barcode.Isbt128DataStructure.ToString();
		this.hibcFormatTextCheck.Checked = this.barcode.HibcFormatHumanReadableText;
		this.quietZoneForTextCheck.Checked = this.barcode.UseQuietZoneForText;
		this.comboV.Text = this.barcode.MaxiCodeMode.ToString();
		this.maxiCodeSymbolCountNumeric.Value = this.barcode.MaxiCodeSymbolCount;
		this.maxiCodeSymbolIndexNumeric.Value = this.barcode.MaxiCodeSymbolIndex;
		this.maxiCodeProcessTildeCheck.Checked = this.barcode.MaxiCodeProcessTilde;
		this.segmentsPerRowNumeric.Value = this.barcode.SegmentsPerRow;

		// Each padding side goes to the input whose position matches the constructor argument in
		// ApplyInputsToBarcode.
		this.optionsS.SetAmount(this.barcode.BarcodePadding.Bottom);
		this.optionsV.SetAmount(this.barcode.BarcodePadding.Left);
		this.optionsU.SetAmount(this.barcode.BarcodePadding.Right);
		this.optionsT.SetAmount(this.barcode.BarcodePadding.Top);

		this.comboX.Text = this.barcode.Itf14LeftHMark.ToString();
		this.comboY.Text = this.barcode.Itf14RightHMark.ToString();
		this.hibcIsoIec15434Check.Checked = this.barcode.HibcUseIsoIec15434Encoding;

		this.sampleSourceCombo.Text = this.barcode.HanXinCodeByteEncodingName;
		this.comboAC.Text = this.barcode.HanXinCodeErrorCorrectionLevel.ToString();
		this.comboZ.Text = this.barcode.HanXinCodeEncoding.ToString();
		this.comboAB.Text = this.barcode.HanXinCodeVersion.ToString();
		this.snapToPixelsCheck.Checked = this.barcode.SnapsToDevicePixels;

		this.secondFileNameBox.Text = this.barcode.ArtBarImagePattern;
		this.fileNameBox.Text = this.barcode.ArtLogoImage;
		this.comboAD.Text = this.barcode.ArtLogoImagePosition.ToString();
		this.logoPercentageNumeric.Value = this.barcode.ArtLogoImagePercentage;
		this.logoOpacityNumeric.Value = this.barcode.ArtLogoImageOpacity;

		this.gs1StrictValidationCheck.Checked = this.barcode.GS1DataStrictValidation;
		this.maxiCodePixelBasedCheck.Checked = this.barcode.MaxiCodeDrawPixelBasedSymbol;

		this.dotCodeColumnsNumeric.Value = this.barcode.DotCodeColumns;
		this.dotCodeRowsNumeric.Value = this.barcode.DotCodeRows;
		this.dotCodeAspectRatioText.Text = this.barcode.DotCodeAspectRatio;
		this.comboAE.Text = this.barcode.DotCodeModuleShape.ToString();

		// Width and height are divided by the scale and converted from BarcodeUnit.Inch to the
		// barcode's unit. Unlike the auto-size refresh in ApplyInputsToBarcode, the result is not
		// rounded here.
		this.optionsX.SetAmount(UnitConverter.ConvertUnit(BarcodeUnit.Inch, this.barcode.Width / (double) scaleNumeric.Value, this.barcode.BarcodeUnit));
		this.optionsW.SetAmount(UnitConverter.ConvertUnit(BarcodeUnit.Inch, this.barcode.Height / (double) scaleNumeric.Value, this.barcode.BarcodeUnit));

		this.bindingB.SetFont(this.barcode.Font);
		this.bindingA.SetFont(this.barcode.TextFont);

		this.optionsZ.SetAmount(this.barcode.BorderWidth);
		this.basicPanel.SetColor(this.barcode.BorderColor);
		this.optionsY.SetAmount(this.barcode.BorderRadius);
		// The factor numeric is only written when the factor is positive. A zero factor unticks
		// the box and leaves the numeric's last value.
		this.eanUpcMagnificationCheck.Checked = (this.barcode.EanUpcMagnificationFactor > 0);
		if (this.barcode.EanUpcMagnificationFactor > 0)
			this.eanUpcMagnificationFactorNumeric.Value = (decimal) this.barcode.EanUpcMagnificationFactor;

		this.dataMatrixRectFormatsCheck.Checked = this.barcode.DataMatrixIncludeRectFormatsInAutoMode;

		this.channelCodeNumeric.Value = this.barcode.ChannelCode;
		this.comboAF.Text = this.barcode.Pharmacode2DTriggerMark.ToString();
		this.comboAG.Text = this.barcode.Pharmacode2DColorFields.ToString();

		this.panelSettingD.SetColor(this.barcode.Pharmacode2DColorField1);
		this.panelSettingC.SetColor(this.barcode.Pharmacode2DColorField2);
		this.panelSettingB.SetColor(this.barcode.Pharmacode2DColorField3);
		this.panelSettingA.SetColor(this.barcode.Pharmacode2DColorField4);
		this.panelSettingH.SetColor(this.barcode.Pharmacode2DColorField5);
		this.panelSettingG.SetColor(this.barcode.Pharmacode2DColorField6);
		this.panelSettingF.SetColor(this.barcode.Pharmacode2DColorField7);
		this.panelSettingE.SetColor(this.barcode.Pharmacode2DColorField8);

		this.comboAH.Text = this.barcode.JABCodeColors.ToString();
		this.jabCodeSymbolCountNumeric.Value = this.barcode.JABCodeSymbolCount;
		this.jabCodeEccLevelText.Text = this.barcode.JABCodeSymbolEccLevel;
		this.jabCodePositionText.Text = this.barcode.JABCodeSymbolPosition;
		this.jabCodeVersionText.Text = this.barcode.JABCodeSymbolVersion;

		this.optionsAA.SetAmount(this.barcode.Tlc39MicroPdf417RowBarHeight);
		this.optionsAB.SetAmount(this.barcode.Tlc39MicroPdf417BarWidth);

		this.comboAI.Text = this.barcode.RectMicroQRCodeVersion.ToString();
		this.comboAJ.Text = this.barcode.UltracodeErrorCorrection.ToString();

		this.comboAK.Text = this.barcode.QRCodeMask.ToString();

		this.comboAM.Text = this.barcode.ArtFinderShape.ToString();
		this.comboAL.Text = this.barcode.ArtModuleShape.ToString();

		RefreshUnitControls();

		// A failed render shows the exception message as the preview image instead of ending the
		// load. That lets isInitialized still be set to true below.
		try
		{
			this.optionsCacheField.SetImage(this.barcode.GetBarcodeImage((float)scaleNumeric.Value));
		}
		catch (Exception ex)
		{
			optionsCacheField.SetImage(this.RenderTextImage(ex.Message));
		}

		// Write-back is allowed again only after every control holds the barcode's values.
		this.isInitialized = true;
	}

	/// <summary>
	/// Maps the rotation radios to Rotate: modeRadioD is 90, modeRadioC is 180 and modeRadioA is
	/// 270. They are checked in that order. If none is checked the result is None, which is the
	/// case SetSelectedRotate marks with modeRadioB.
	/// </summary>
	private Rotate GetSelectedRotate()
	{
		Rotate ret = Rotate.None;

		if (modeRadioD.Checked)
		{
			ret = Rotate.Degree90;
		}
		else if (modeRadioC.Checked)
		{
			ret = Rotate.Degree180;
		}
		else if (modeRadioA.Checked)
		{
			ret = Rotate.Degree270;
		}

		return ret;
	}

	/// <summary>
	/// Any value other than the three rotations, None included, checks modeRadioB.
	/// </summary>
	private void SetSelectedRotate(Rotate rot)
	{
		if (rot == Rotate.Degree90)
		{
			this.modeRadioD.Checked = true;
		}
		else if (rot == Rotate.Degree180)
		{
			this.modeRadioC.Checked = true;
		}
		else if (rot == Rotate.Degree270)
		{
			this.modeRadioA.Checked = true;
		}
		else
		{
			this.modeRadioB.Checked = true;
		}
	}

	/// <summary>
	/// Selects the first list item whose symbology equals symb, using a linear scan. Items that are
	/// not BarcodeSymbologyInfo are skipped.
	/// </summary>
	private void SelectSymbology(Symbology symb)
	{
		for (int index = 0; index < sampleList.Items.Count; index++)
		{
			BarcodeSymbologyInfo sbI = sampleList.Items[index] as BarcodeSymbologyInfo;
			if (sbI != null && sbI.GetSymbology() == symb)
			{
				sampleList.SelectedIndex = index;
				return;
			}
		}
	}

	/// <summary>
	/// Joins a resource prefix with the selected item's details and passes the result to
	/// Process.Start. Any exception is caught and ignored, so a failed launch has no visible
	/// effect.
	/// </summary>
	private void OpenSymbologyLink(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			BarcodeSymbologyInfo helpUrlSymbologyC = sampleList.SelectedItem as BarcodeSymbologyInfo;
			if (helpUrlSymbologyC != null)
				System.Diagnostics.Process.Start(ResourceStrings.LookupString(-1963403674) + helpUrlSymbologyC.GetDetails());
		}
		catch{}
	}

	/// <summary>
	/// Keeps the display-checksum box usable only while a checksum is added, then re-renders with
	/// the new state.
	/// </summary>
	private void UpdateChecksumEnabled(object sender, System.EventArgs e)
	{
		this.displayChecksumCheck.Enabled = this.addChecksumCheck.Checked;
		this.ApplyInputsToBarcode();
	}

	/// <summary>
	/// Enables the guard-bar height input only while guard bars are on, then re-renders.
	/// </summary>
	private void UpdateGuardBarEnabled(object sender, System.EventArgs e)
	{
		this.optionsI.Enabled = this.guardBarCheck.Checked;
		this.ApplyInputsToBarcode();
	}

	private void UpdateEncodingDependentControls(object sender, System.EventArgs e)
	{
		// The == comparison is an exact ordinal string match. panelAK is enabled only when
		// comboL's text equals one of the two resource strings exactly.
		this.panelAK.Enabled = (this.comboL.Text == ResourceStrings.LookupString(-1963403701) || this.comboL.Text == ResourceStrings.LookupString(-1963403344));
		this.ApplyInputsToBarcode();
	}

	/// <summary>
	/// This is the shared handler for inputs that need nothing beyond a full re-apply and a new
	/// preview.
	/// </summary>
	private void RefreshBarcodePreview(object sender, System.EventArgs e)
	{
		this.ApplyInputsToBarcode();
	}
}
