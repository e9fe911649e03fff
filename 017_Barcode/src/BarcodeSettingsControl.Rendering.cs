/*
 * Keeps a barcode object and a large settings panel in step, and draws a live preview of the
 * barcode. ShowBarcodeSettings copies the barcode's properties into the controls while a flag
 * holds off re-rendering. It then draws the preview once and raises the flag. After that, each
 * *Changed handler calls RenderBarcode, which copies every control back onto the barcode and draws
 * it. It then lists the output settings, or shows an error image with a hint button. A few
 * controls are shared by several symbologies, so the reading side picks which property to show
 * from the current symbology; small helpers map rotation radios, unit captions and file picks.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

internal sealed partial class BarcodeSettingsControl : UserControl
{
    /// <summary>
    /// Copies every control onto the barcode in one pass, with no check for what changed, then
    /// regenerates the image. Any exception from any step lands in the catch below, and the
    /// assignments made before it stay applied to the barcode. Such exceptions include an enum
    /// parse of a combo text that names no member, an integer parse, or a library validation error.
    /// </summary>
    private void RenderBarcode()
    {   
        // Both links are hidden at the start of every call, so a hint left by an earlier failure
        // goes away once a render succeeds; only the catch turns them back on.
        SecondResultLink.Visible = false;
        linkButton.Visible = false;

        // ShowBarcodeSettings clears this flag while it fills the controls. A handler that fires
        // during that time returns here instead of reading half-filled controls and writing them
        // back over the barcode.
        if (!_bMenuInitializationCompleted)
            return;
        
        // Only assigned on the success path; tells whether the output settings have anything to
        // list.
        bool bHasElements;

        try
        {
           
            // Only a SymbologyItem entry changes the symbology; no selection, or an entry of
            // another type, keeps the barcode's current symbology.
            if (SampleList.SelectedItem is SymbologyItem)
                Barcode.Symbology = (SampleList.SelectedItem as SymbologyItem).GetSymbology();
            Barcode.AddChecksum = addChecksumCheckBox.Checked;
            Barcode.AntiAlias = checkBoxAntiAlias.Checked;
            Barcode.BackColor = PrimaryOptions.GetColor();
            Barcode.BarColor = SecondaryOptions.GetColor();
            Barcode.BarHeight = instanceCUnitBarHeight.GetValue();
            Barcode.BarRatio = (double)ratioUpDown.Value;
            Barcode.BarWidth = instanceCUnitBarWidth.GetValue();
            Barcode.BarWidthAdjustment = (double)numericBarWidthAdjustment.Value;                
            // Enum.Parse(Type, string) is case-sensitive and throws ArgumentException when the
            // combo text is empty or names no member of the enum. The catch then turns that into
            // the red error image instead of a preview.
            Barcode.BearerBarStyle = (BearerBarStyle)Enum.Parse(typeof(BearerBarStyle), firstGroupComboBox.Text);
            Barcode.BearerBarWidth = firstGroupInput.GetValue();                
            Barcode.BottomMargin = instanceCUnitBottom.GetValue();
            Barcode.CodabarStartChar = (CodabarStartStopChar)Enum.Parse(typeof(CodabarStartStopChar), comboBoxStartChar.Text);
            Barcode.CodabarStopChar = (CodabarStartStopChar)Enum.Parse(typeof(CodabarStartStopChar), comboBoxStopChar.Text);
            Barcode.Code = symbologyTextBox.Text;
            Barcode.Code128CharSet = (Code128)Enum.Parse(typeof(Code128), fourthTypeComboBox.Text);
            Barcode.Code16kMode = (Code16k)Enum.Parse(typeof(Code16k), secondModeComboBox.Text);
            // leftPreview supplies alignment, font and color for the barcode's code text;
            // rightPreview supplies the same three for the separate Text property further down.
            Barcode.CodeAlignment = leftPreview.GetAlignment();
            Barcode.DataMatrixEncoding = (DataMatrixEncoding)Enum.Parse(typeof(DataMatrixEncoding), thirdEncodingComboBox.Text);
            Barcode.DataMatrixFormat = (DataMatrixFormat)Enum.Parse(typeof(DataMatrixFormat), secondSizesComboBox.Text);
            // This one module-size box also feeds the QR, Aztec, HanXin, DotCode, JAB and
            // Ultracode module sizes below, so all of them get the same value whatever symbology
            // is selected. ShowBarcodeSettings reads the box back from the property that matches
            // the symbology.
            Barcode.DataMatrixModuleSize = instanceCUnitBarcodeModuleSize.GetValue();
            // checkDigitCheckBox doubles as the tilde-processing switch: the same Checked value is
            // also written to the Aztec, QR, HanXin and DotCode tilde properties below.
            Barcode.DataMatrixProcessTilde = checkDigitCheckBox.Checked;
            Barcode.DisplayChecksum = checkBoxDisplayChecksum.Checked;
            Barcode.DisplayCode = checkBoxDisplayCode.Checked;
            Barcode.DisplayLightMarginIndicator = checkBoxDisplayLightMarginIndicator.Checked;
            Barcode.DisplayStartStopChar = checkBoxDisplayStartStopChars.Checked;
            Barcode.EanUpcSupplement = (Supplement)Enum.Parse(typeof(Supplement), secondGroupComboBox.Text);
            // A blank or whitespace-only supplement box sends "1" instead. Other text is sent
            // untrimmed: "  " becomes "1", while " 12" stays " 12".
            Barcode.EanUpcSupplementCode = secondGroupTextBox.Text.Trim() == string.Empty ? "1" : secondGroupTextBox.Text;
            Barcode.EanUpcSupplementSeparation = instanceCUnitSuppSeparation.GetValue();
            Barcode.EanUpcSupplementTopMargin = instanceCUnitSuppTopMargin.GetValue();
            Barcode.Extended = checkBoxExtended.Checked;
            Barcode.Font = leftPreview.GetFont();
            Barcode.ForeColor = leftPreview.GetColor();
            Barcode.GuardBar = guardBarCheckBox.Checked;
            Barcode.GuardBarHeight = guardBarInput.GetValue();
            Barcode.Pdf417Columns = (int)columnCountUpDown.Value;
            Barcode.Pdf417Rows = (int)rowCountUpDown.Value;
            Barcode.Pdf417CompactionType = (Pdf417CompactionType)Enum.Parse(typeof(Pdf417CompactionType), fifthTypeComboBox.Text);
            Barcode.Pdf417ErrorCorrectionLevel = (Pdf417ErrorCorrection)Enum.Parse(typeof(Pdf417ErrorCorrection), thirdCorrectionComboBox.Text);
            Barcode.Pdf417Truncated = checkBoxPdf417Truncated.Checked;
            // One pair of height boxes serves both PLANET and POSTNET, so both property pairs
            // receive identical values here. On the reading side, the PLANET pair fills the boxes
            // only when PLANET is the symbology.
            Barcode.PlanetHeightShortBar = instanceCUnitPlanetPostnetHeightShortBar.GetValue();
            Barcode.PlanetHeightTallBar = instanceCUnitPlanetPostnetHeightTallBar.GetValue();
            Barcode.Postal4StateAddStartStopChar = checkBoxPostal4StateAddStartStopChar.Checked;
            Barcode.Postal4StateBarsSpacing = instanceCUnitPostal4StateBarsSpacing.GetValue();
            Barcode.Postal4StateTrackerBarHeight = instanceCUnitPostal4StateTrackerBarHeight.GetValue();
            Barcode.Postal4StateTrackerBarWidth = instanceCUnitPostal4StateTrackerBarWidth.GetValue();
            Barcode.PostnetHeightShortBar = instanceCUnitPlanetPostnetHeightShortBar.GetValue();
            Barcode.PostnetHeightTallBar = instanceCUnitPlanetPostnetHeightTallBar.GetValue();
            Barcode.QuietZoneWidth = instanceCUnitQuietZoneWidth.GetValue();
            // GetRotate maps the rotation radio group to a Rotate value; a value of 0 is used when
            // none of the 90, 180 or 270 radios is checked.
            Barcode.Rotate = GetRotate();
            Barcode.Text = textBoxText.Text;
            Barcode.TextAlignment = rightPreview.GetAlignment();
            Barcode.TextFont = rightPreview.GetFont();
            Barcode.TextForeColor = rightPreview.GetColor();
            Barcode.TopMargin = instanceCUnitTop.GetValue();
            Barcode.UpcESystem = (UpcE)Enum.Parse(typeof(UpcE), comboBoxUpceSystem.Text);
            // The list's text is passed as is, with no parsing, so whatever string the list shows
            // reaches the barcode.
            Barcode.QRCodeByteEncodingName = FirstSymbologyList.Text;
            Barcode.QRCodeEncoding = (QRCodeEncoding)Enum.Parse(typeof(QRCodeEncoding), qrEncodingComboBox.Text);
            Barcode.QRCodeErrorCorrectionLevel = (QRCodeErrorCorrectionLevel)Enum.Parse(typeof(QRCodeErrorCorrectionLevel), firstCorrectionComboBox.Text);
            Barcode.QRCodeVersion = (QRCodeVersion)Enum.Parse(typeof(QRCodeVersion), qrVersionComboBox.Text);
            Barcode.QRCodeModuleSize = instanceCUnitBarcodeModuleSize.GetValue();
            Barcode.MicroQRCodeVersion = (MicroQRCodeVersion)Enum.Parse(typeof(MicroQRCodeVersion), firstVersionComboBox.Text);
            Barcode.UspsFimPattern = (FIM)Enum.Parse(typeof(FIM), comboBoxUspsFimPattern.Text);
            Barcode.UspsHorizontalBarsCount = (int)numericHorzBarsCount.Value;
            Barcode.TelepenEncoding = (TelepenEncoding)Enum.Parse(typeof(TelepenEncoding), firstEncodingComboBox.Text);
            Barcode.PharmacodeBarsSpacing = instanceCUnitPharmacodeBarsSpacing.GetValue();
            Barcode.PharmacodeThickBarWidth = instanceCUnitPharmacodeThickBarWidth.GetValue();
            Barcode.PharmacodeThinBarWidth = instanceCUnitPharmacodeThinBarWidth.GetValue();
            Barcode.AztecCodeErrorCorrection = (int)errorPercentUpDown.Value;
            Barcode.AztecCodeFormat = (AztecCodeFormat)Enum.Parse(typeof(AztecCodeFormat), firstSizesComboBox.Text);
            Barcode.AztecCodeModuleSize = instanceCUnitBarcodeModuleSize.GetValue();
            Barcode.Pdf417AspectRatio = (double)numericPdf417AspectRatio.Value;
            Barcode.Pdf417FileId = idTextBox.Text;
            Barcode.Pdf417SegmentCount = (int)totalUpDown.Value;
            Barcode.Pdf417SegmentIndex = (int)indexUpDown.Value;
            Barcode.MicroPdf417Version = (MicroPdf417Version)Enum.Parse(typeof(MicroPdf417Version), thirdVersionComboBox.Text);
            Barcode.Isbt128DataStructure = (Isbt128DataStructure)Enum.Parse(typeof(Isbt128DataStructure), comboBoxIsbt128DataStructure.Text);                
            Barcode.HibcFormatHumanReadableText = checkBoxHIBCFormatHumanReadableText.Checked;
            Barcode.UseQuietZoneForText = checkBoxUseQuietZoneForText.Checked;
            Barcode.SegmentsPerRow = (int)segmentsUpDown.Value;
            // Margin takes its four values in the order left, top, right, bottom.
            Barcode.BarcodePadding = new Neodynamic.SDK.Barcode.Margin(instanceCUnitPaddingLeft.GetValue(), instanceCUnitPaddingTop.GetValue(), instanceCUnitPaddingRight.GetValue(), instanceCUnitPaddingBottom.GetValue());
            Barcode.MsiChecksum = (MsiChecksum)Enum.Parse(typeof(MsiChecksum), levelComboBox.Text);
            Barcode.MaxiCodeMode = (MaxiCodeModes)Enum.Parse(typeof(MaxiCodeModes), firstModeComboBox.Text);
            // rowsUpDown carries the MaxiCode symbol count and columnsUpDown the symbol index;
            // ShowBarcodeSettings fills them the same way.
            Barcode.MaxiCodeSymbolCount = (int)rowsUpDown.Value;
            Barcode.MaxiCodeSymbolIndex = (int)columnsUpDown.Value;
            Barcode.MaxiCodeProcessTilde = checkBoxMaxiCodeProcessTilde.Checked;
            Barcode.MaxiCodeDrawPixelBasedSymbol = checkBoxMaxiCodeDrawPixelBasedSymbol.Checked;

            Barcode.AztecCodeProcessTilde = checkDigitCheckBox.Checked;
            Barcode.QRCodeProcessTilde = checkDigitCheckBox.Checked;
            Barcode.Itf14LeftHMark = (ItfHmark)Enum.Parse(typeof(ItfHmark), comboBoxItf14LeftHMark.Text);
            Barcode.Itf14RightHMark = (ItfHmark)Enum.Parse(typeof(ItfHmark), comboBoxItf14RightHMark.Text);
            Barcode.HibcUseIsoIec15434Encoding = checkBoxHibcUseIsoIec15434Encoding.Checked;

            Barcode.HanXinCodeByteEncodingName = SecondSymbologyList.Text;
            Barcode.HanXinCodeEncoding = (HanXinCodeEncoding)Enum.Parse(typeof(HanXinCodeEncoding), secondEncodingComboBox.Text);
            Barcode.HanXinCodeErrorCorrectionLevel = (HanXinCodeErrorCorrectionLevel)Enum.Parse(typeof(HanXinCodeErrorCorrectionLevel), secondCorrectionComboBox.Text);
            Barcode.HanXinCodeVersion = (HanXinCodeVersion)Enum.Parse(typeof(HanXinCodeVersion), secondVersionComboBox.Text);
            Barcode.HanXinCodeModuleSize = instanceCUnitBarcodeModuleSize.GetValue();
            Barcode.HanXinCodeProcessTilde = checkDigitCheckBox.Checked;
            Barcode.SnapsToDevicePixels = checkSnapsToDevicePixels.Checked;
            Barcode.ArtBarImagePattern = barImageTextBox.Text;
            Barcode.ArtLogoImage = logoImageTextBox.Text;
            // Logo position, size percentage and opacity are copied only when a logo path is set.
            // With an empty path, the barcode keeps whatever values it already had for those
            // three.
            if (!string.IsNullOrEmpty(Barcode.ArtLogoImage))
            {
                Barcode.ArtLogoImagePosition = (LogoPosition)Enum.Parse(typeof(LogoPosition), logoModeComboBox.Text);
                Barcode.ArtLogoImagePercentage = (int)numericLogoImagePercentage.Value;
                Barcode.ArtLogoImageOpacity = (int)numericLogoImageOpacity.Value;
            }
            Barcode.GS1DataStrictValidation = checkBoxGS1DataStrictValidation.Checked;

            Barcode.DotCodeModuleSize = instanceCUnitBarcodeModuleSize.GetValue();
            Barcode.DotCodeProcessTilde = checkDigitCheckBox.Checked;
            Barcode.DotCodeColumns = (int)numericDotCodeColumns.Value;
            Barcode.DotCodeRows = (int)numericDotCodeRows.Value;
            // The DotCode aspect ratio is sent as raw text, whereas the PDF417 aspect ratio above
            // is converted from a number.
            Barcode.DotCodeAspectRatio = textAspectRatio.Text;
            Barcode.DotCodeModuleShape = (DotCodeModuleShape)Enum.Parse(typeof(DotCodeModuleShape), comboBoxDotCodeModuleShape.Text);
            Barcode.DataMatrixIncludeRectFormatsInAutoMode = checkBoxDataMatrixIncludeRectFormatsInAutoMode.Checked;
            // ChannelCode comes from moduleSizeUpDown, not from the shared module-size unit box
            // used by the 2D symbologies.
            Barcode.ChannelCode = (int)moduleSizeUpDown.Value;

            Barcode.Pharmacode2DTriggerMark = (Pharmacode2DTriggerMark)Enum.Parse(typeof(Pharmacode2DTriggerMark), comboBoxPh2DTriggerMark.Text);
            Barcode.Pharmacode2DColorFields = (Pharmacode2DColorFields)Enum.Parse(typeof(Pharmacode2DColorFields), comboBoxPh2DColorFields.Text);
            Barcode.Pharmacode2DColorField1 = firstColorsFirstPicker.GetColor();
            Barcode.Pharmacode2DColorField2 = firstColorsSecondPicker.GetColor();
            Barcode.Pharmacode2DColorField3 = firstColorsThirdPicker.GetColor();
            Barcode.Pharmacode2DColorField4 = firstColorsFourthPicker.GetColor();
            Barcode.Pharmacode2DColorField5 = secondColorsFirstPicker.GetColor();
            Barcode.Pharmacode2DColorField6 = secondColorsSecondPicker.GetColor();
            Barcode.Pharmacode2DColorField7 = secondColorsThirdPicker.GetColor();
            Barcode.Pharmacode2DColorField8 = secondColorsFourthPicker.GetColor();


            // Int32.Parse throws FormatException for empty or non-integer text, which the catch
            // turns into the error image.
            Barcode.JABCodeColors = Int32.Parse(comboBoxJABCodeColors.Text);                
            Barcode.JABCodeModuleSize = instanceCUnitBarcodeModuleSize.GetValue();
            Barcode.JABCodeSymbolCount = (int)levelCountUpDown.Value;
            // JAB ECC level, symbol position and version travel as raw strings, with no parsing
            // here.
            Barcode.JABCodeSymbolEccLevel = comboBoxJABCodeSymbolEccLevel.Text;
            Barcode.JABCodeSymbolPosition = comboBoxJABCodeSymbolPosition.Text;
            Barcode.JABCodeSymbolVersion = comboBoxJABCodeSymbolVersion.Text;
            Barcode.Tlc39MicroPdf417RowBarHeight = instanceCUnitTlc39MicroPdf417RowBarHeight.GetValue();
            Barcode.Tlc39MicroPdf417BarWidth = instanceCUnitTlc39MicroPdf417BarWidth.GetValue();

            // AutoSize and FitProportional are set before the size. FitProportional takes
            // manualRadio's state.
            Barcode.AutoSize = checkBoxAutoSize.Checked;
            Barcode.FitProportional = manualRadio.Checked;
            // secondarySettings holds the width and primarySettings the height. Each is written
            // only when greater than 0, so a zero or negative entry leaves the barcode's previous
            // Width or Height in place.
            if (secondarySettings.GetValue() > 0)
                Barcode.Width = secondarySettings.GetValue();
            if (primarySettings.GetValue() > 0)
                Barcode.Height = primarySettings.GetValue();

            Barcode.BorderWidth = instanceCUnitBorderWidth.GetValue();
            Barcode.BorderColor = TertiaryOptions.GetColor();
            Barcode.BorderRadius = instanceCUnitBorderRadius.GetValue();
            // With the magnification box off, the factor is sent as 0. ShowBarcodeSettings treats
            // only a factor above 0 as checked, so a 0 factor comes back as an unchecked box.
            if (heightCheckBox.Checked)
                Barcode.EanUpcMagnificationFactor = (float)heightUpDown.Value;
            else
                Barcode.EanUpcMagnificationFactor = 0f;

            Barcode.RectMicroQRCodeVersion = (RectMicroQRCodeVersion)Enum.Parse(typeof(RectMicroQRCodeVersion), MicroQRVersionList.Text);
            Barcode.UltracodeErrorCorrection = (UltracodeErrorCorrection)Enum.Parse(typeof(UltracodeErrorCorrection), UltracodeCorrectionList.Text);
            Barcode.UltracodeModuleSize = instanceCUnitBarcodeModuleSize.GetValue();

            Barcode.QRCodeMask = (QRCodeMask)Enum.Parse(typeof(QRCodeMask), QRCodeMaskList.Text);

            Barcode.ArtFinderShape = (ArtFinderShape)Enum.Parse(typeof(ArtFinderShape), ArtFinderShapeList.Text);
            Barcode.ArtModuleShape = (ArtModuleShape)Enum.Parse(typeof(ArtModuleShape), ArtModuleShapeList.Text);

            // Regenerates the image from all the properties set above, passing ModuleSizeInput's
            // value to GetBarcodeImage as a float.
            PreviewBox.SetImage(Barcode.GetBarcodeImage((float)ModuleSizeInput.Value));

            // With auto size on, the size boxes are overwritten from the image just drawn. Its
            // pixel height and width are divided by ModuleSizeInput, passed to ConvertUnits
            // together with Point and the barcode's unit, and rounded to two decimals. For
            // example, a 300-pixel-high image with ModuleSizeInput 2 gives 150 before conversion.
            // Since the boxes now hold positive figures, the next render sends them back as Height
            // and Width.
            if (checkBoxAutoSize.Checked)
            {
                primarySettings.SetValue(Math.Round(BarcodeUtils2.ConvertUnits(BarcodeUnit.Point, PreviewBox.GetImage().Height / (double)ModuleSizeInput.Value, Barcode.BarcodeUnit), 2));
                secondarySettings.SetValue(Math.Round(BarcodeUtils2.ConvertUnits(BarcodeUnit.Point, PreviewBox.GetImage().Width / (double)ModuleSizeInput.Value, Barcode.BarcodeUnit), 2));
            }

            // A null or empty OutputSettings hides both info labels and leaves the text empty.
            bHasElements = Barcode.OutputSettings != null && Barcode.OutputSettings.Count > 0;
            infoTextLabel.Visible = infoTitleLabel.Visible = bHasElements;
            infoTextLabel.Text = string.Empty;            
            // Each entry adds a newline before "key: value", so the text always starts with a line
            // break. For a single entry Foo with value 1, the text is a newline followed by "Foo:
            // 1". Keys and values go through ToString, so a null value would throw and send
            // control to the catch.
            if (bHasElements)
            foreach (DictionaryEntry item in Barcode.OutputSettings)
            {
                infoTextLabel.Text += Environment.NewLine + item.Key.ToString() + ": " + item.Value.ToString();
            }

        }
        catch (Exception ex)
        {                
            // Every failure replaces the preview with a red message bitmap, hides the info labels
            // and shows SecondResultLink. Failures include a bad combo text, a parse error, a
            // library validation error or an imaging error.
            PreviewBox.SetImage(CreateErrorImage(ex.Message));
            infoTextLabel.Visible = infoTitleLabel.Visible = false;
            SecondResultLink.Visible = true;
                            
            // Only BarcodeException codes 11000 and 10000 show the red "Font not available" button
            // tagged "font". Any other BarcodeException code leaves linkButton hidden, as it was
            // set at the top of the method. Exceptions of any other type show the blue "See Log"
            // button tagged "log", so the tag tells the two kinds of hint apart.
            if (ex is BarcodeException)
            {
                switch (((BarcodeException)ex).ErrorCode)
                {
                    case 11000:
                    case 10000:
                        linkButton.Text = "Font not available"; ;
                        linkButton.BackColor = Color.FromArgb(255, 192, 0, 0);
                        linkButton.Tag = "font";
                        linkButton.Visible = true;
                        break;
                }
            }
            else
            {
                linkButton.Text = "See Log";
                linkButton.BackColor = Color.FromArgb(255, 0, 191, 255);
                linkButton.Tag = "log";
                linkButton.Visible = true;
            }
        }                          
    }


    /// <summary>
    /// Loads the barcode's properties into the controls, the reverse of RenderBarcode. It clears
    /// _bMenuInitializationCompleted first, so any render triggered by these assignments returns
    /// early. It sets the flag again only at the very end, after drawing the preview itself.
    /// </summary>
    internal void ShowBarcodeSettings()
    {
        _bMenuInitializationCompleted = false;

        addChecksumCheckBox.Checked = Barcode.AddChecksum;
        checkBoxAntiAlias.Checked = Barcode.AntiAlias;
        PrimaryOptions.SetColor(Barcode.BackColor);
        SecondaryOptions.SetColor(Barcode.BarColor);
        instanceCUnitBarHeight.SetValue(Barcode.BarHeight);
        // Each NumericUpDown assignment needs the barcode value to lie between that control's
        // Minimum and Maximum; otherwise the Value setter throws ArgumentOutOfRangeException.
        ratioUpDown.Value = (decimal)Barcode.BarRatio;
        instanceCUnitBarWidth.SetValue(Barcode.BarWidth);
        numericBarWidthAdjustment.Value = (decimal)Barcode.BarWidthAdjustment;
        // Enum values are shown through ToString, which gives the member name that RenderBarcode
        // hands back to Enum.Parse. A combo text set this way therefore parses back to the same
        // value.
        firstGroupComboBox.Text = Barcode.BearerBarStyle.ToString();
        firstGroupInput.SetValue(Barcode.BearerBarWidth);            
        instanceCUnitBottom.SetValue(Barcode.BottomMargin);
        comboBoxStartChar.Text = Barcode.CodabarStartChar.ToString();
        comboBoxStopChar.Text = Barcode.CodabarStopChar.ToString();
        symbologyTextBox.Text = Barcode.Code;
        fourthTypeComboBox.Text = Barcode.Code128CharSet.ToString();
        secondModeComboBox.Text = Barcode.Code16kMode.ToString();
        leftPreview.SetAlignment(Barcode.CodeAlignment);
        thirdEncodingComboBox.Text = Barcode.DataMatrixEncoding.ToString();
        secondSizesComboBox.Text = Barcode.DataMatrixFormat.ToString();

        // The symbology decides which properties feed the shared module-size box and tilde
        // checkbox. The DataMatrix, QR and Aztec families, HanXin and DotCode each read their own
        // pair. JABCode and Ultracode read only a module size and leave the checkbox as it was.
        // Any other symbology falls back to the DataMatrix pair.
        if (Barcode.Symbology == Symbology.DataMatrix ||
            Barcode.Symbology == Symbology.GS1DataMatrix ||
            Barcode.Symbology == Symbology.IfaPznDataMatrix ||
            Barcode.Symbology == Symbology.NtinDataMatrix ||
            Barcode.Symbology == Symbology.PpnDataMatrix ||
            Barcode.Symbology == Symbology.HibcLicDataMatrix ||
            Barcode.Symbology == Symbology.DeutschePostDataMatrix ||
            Barcode.Symbology == Symbology.IsbtDataMatrix ||
            Barcode.Symbology == Symbology.Mailmark2D ||
            Barcode.Symbology == Symbology.GS1DigitalLinkDataMatrix ||
            Barcode.Symbology == Symbology.SwissPostDataMatrix ||
            Barcode.Symbology == Symbology.UdiDataMatrix
            )
        {
            instanceCUnitBarcodeModuleSize.SetValue(Barcode.DataMatrixModuleSize);
            checkDigitCheckBox.Checked = Barcode.DataMatrixProcessTilde;
        }
        else if (Barcode.Symbology == Symbology.QRCode ||
                 Barcode.Symbology == Symbology.MicroQRCode ||
                 Barcode.Symbology == Symbology.GS1QRCode ||
                 Barcode.Symbology == Symbology.HibcLicQRCode ||
                 Barcode.Symbology == Symbology.PpnQRCode ||
                 Barcode.Symbology == Symbology.SwissQRCode ||
                 Barcode.Symbology == Symbology.GS1DigitalLinkQRCode ||
                 Barcode.Symbology == Symbology.EpcQRCode ||
                 Barcode.Symbology == Symbology.ZatcaQRCode ||
                 Barcode.Symbology == Symbology.UpiQRCode ||
                 Barcode.Symbology == Symbology.PixQRCode
                 )
        {
            instanceCUnitBarcodeModuleSize.SetValue(Barcode.QRCodeModuleSize);
            checkDigitCheckBox.Checked = Barcode.QRCodeProcessTilde;
        }
        else if (Barcode.Symbology == Symbology.AztecCode ||
                 Barcode.Symbology == Symbology.HibcLicAztecCode ||
                 Barcode.Symbology == Symbology.PpnAztecCode ||
                 Barcode.Symbology == Symbology.GS1AztecCode
            )
        {
            instanceCUnitBarcodeModuleSize.SetValue(Barcode.AztecCodeModuleSize);
            checkDigitCheckBox.Checked = Barcode.AztecCodeProcessTilde;
        }
        else if (Barcode.Symbology == Symbology.HanXinCode)
        {
            instanceCUnitBarcodeModuleSize.SetValue(Barcode.HanXinCodeModuleSize);
            checkDigitCheckBox.Checked = Barcode.HanXinCodeProcessTilde;
        }
        else if (Barcode.Symbology == Symbology.DotCode)
        {
            instanceCUnitBarcodeModuleSize.SetValue(Barcode.DotCodeModuleSize);
            checkDigitCheckBox.Checked = Barcode.DotCodeProcessTilde;
        }
        else if( Barcode.Symbology == Symbology.JABCode)
        {
            instanceCUnitBarcodeModuleSize.SetValue(Barcode.JABCodeModuleSize);
        }
        else if( Barcode.Symbology == Symbology.Ultracode)
        {
            instanceCUnitBarcodeModuleSize.SetValue(Barcode.UltracodeModuleSize);
        }
        else
        {
            instanceCUnitBarcodeModuleSize.SetValue(Barcode.DataMatrixModuleSize);
            checkDigitCheckBox.Checked = Barcode.DataMatrixProcessTilde;
        }

        FirstSymbologyList.Text = Barcode.QRCodeByteEncodingName;
        firstCorrectionComboBox.Text = Barcode.QRCodeErrorCorrectionLevel.ToString();
        qrEncodingComboBox.Text = Barcode.QRCodeEncoding.ToString();
        qrVersionComboBox.Text = Barcode.QRCodeVersion.ToString();
        firstVersionComboBox.Text = Barcode.MicroQRCodeVersion.ToString();
        levelComboBox.Text = Barcode.MsiChecksum.ToString();
        checkBoxDisplayChecksum.Checked = Barcode.DisplayChecksum;
        // The display-checksum box can only be used while a checksum is added, the same rule
        // OnAddChecksumChanged applies on user changes.
        checkBoxDisplayChecksum.Enabled = Barcode.AddChecksum;
        checkBoxDisplayCode.Checked = Barcode.DisplayCode;
        checkBoxDisplayLightMarginIndicator.Checked = Barcode.DisplayLightMarginIndicator;
        checkBoxDisplayStartStopChars.Checked = Barcode.DisplayStartStopChar;
        secondGroupComboBox.Text = Barcode.EanUpcSupplement.ToString();
        secondGroupTextBox.Text = Barcode.EanUpcSupplementCode;
        instanceCUnitSuppSeparation.SetValue(Barcode.EanUpcSupplementSeparation);
        instanceCUnitSuppTopMargin.SetValue(Barcode.EanUpcSupplementTopMargin);
        checkBoxExtended.Checked = Barcode.Extended;
        leftPreview.SetFont(Barcode.Font);
        leftPreview.SetColor(Barcode.ForeColor);
        guardBarCheckBox.Checked = Barcode.GuardBar;
        guardBarInput.SetValue(Barcode.GuardBarHeight);
        // The guard bar height box is enabled only while guard bars are on, matching
        // OnGuardBarChanged.
        guardBarInput.Enabled = Barcode.GuardBar;

        columnCountUpDown.Value = (decimal)Barcode.Pdf417Columns;
        rowCountUpDown.Value = (decimal)Barcode.Pdf417Rows;
        fifthTypeComboBox.Text = Barcode.Pdf417CompactionType.ToString();
        thirdCorrectionComboBox.Text = Barcode.Pdf417ErrorCorrectionLevel.ToString();
        checkBoxPdf417Truncated.Checked = Barcode.Pdf417Truncated;

        //POSTNET-PLANET
        if (Barcode.Symbology == Symbology.PLANET)
        {
            instanceCUnitPlanetPostnetHeightShortBar.SetValue(Barcode.PlanetHeightShortBar);
            instanceCUnitPlanetPostnetHeightTallBar.SetValue(Barcode.PlanetHeightTallBar);
        }
        else
        {
            instanceCUnitPlanetPostnetHeightShortBar.SetValue(Barcode.PostnetHeightShortBar);
            instanceCUnitPlanetPostnetHeightTallBar.SetValue(Barcode.PostnetHeightTallBar);
        }

        checkBoxPostal4StateAddStartStopChar.Checked = Barcode.Postal4StateAddStartStopChar;
        instanceCUnitPostal4StateBarsSpacing.SetValue(Barcode.Postal4StateBarsSpacing);
        instanceCUnitPostal4StateTrackerBarHeight.SetValue(Barcode.Postal4StateTrackerBarHeight);
        instanceCUnitPostal4StateTrackerBarWidth.SetValue(Barcode.Postal4StateTrackerBarWidth);

        instanceCUnitQuietZoneWidth.SetValue(Barcode.QuietZoneWidth);
        SetRotate(Barcode.Rotate);
        // Selecting the matching list entry may raise the list's selection event. Any render it
        // leads to returns early, because the flag is still false at this point.
        SelectSymbologyItem(Barcode.Symbology);
        textBoxText.Text = Barcode.Text;
        rightPreview.SetAlignment(Barcode.TextAlignment);
        rightPreview.SetFont(Barcode.TextFont);
        rightPreview.SetColor(Barcode.TextForeColor);
        instanceCUnitTop.SetValue(Barcode.TopMargin);
        comboBoxUpceSystem.Text = Barcode.UpcESystem.ToString();

        comboBoxUspsFimPattern.Text = Barcode.UspsFimPattern.ToString();
        // UspsHorizontalBarsCount converts implicitly to decimal here, unlike the explicit casts
        // used for the double properties above.
        numericHorzBarsCount.Value = Barcode.UspsHorizontalBarsCount;

        firstEncodingComboBox.Text = Barcode.TelepenEncoding.ToString();

        instanceCUnitPharmacodeBarsSpacing.SetValue(Barcode.PharmacodeBarsSpacing);
        instanceCUnitPharmacodeThickBarWidth.SetValue(Barcode.PharmacodeThickBarWidth);
        instanceCUnitPharmacodeThinBarWidth.SetValue(Barcode.PharmacodeThinBarWidth);

        firstSizesComboBox.Text = Barcode.AztecCodeFormat.ToString();
        errorPercentUpDown.Value = Barcode.AztecCodeErrorCorrection;

        numericPdf417AspectRatio.Value = (decimal)Barcode.Pdf417AspectRatio;
        idTextBox.Text = Barcode.Pdf417FileId;
        totalUpDown.Value = Barcode.Pdf417SegmentCount;
        indexUpDown.Value = Barcode.Pdf417SegmentIndex;
        thirdVersionComboBox.Text = Barcode.MicroPdf417Version.ToString();
        comboBoxIsbt128DataStructure.Text = Barcode.Isbt128DataStructure.ToString();
        checkBoxHIBCFormatHumanReadableText.Checked = Barcode.HibcFormatHumanReadableText;
        checkBoxUseQuietZoneForText.Checked = Barcode.UseQuietZoneForText;
        firstModeComboBox.Text = Barcode.MaxiCodeMode.ToString();
        rowsUpDown.Value = Barcode.MaxiCodeSymbolCount;
        columnsUpDown.Value = Barcode.MaxiCodeSymbolIndex;
        checkBoxMaxiCodeProcessTilde.Checked = Barcode.MaxiCodeProcessTilde;
        checkBoxMaxiCodeDrawPixelBasedSymbol.Checked = Barcode.MaxiCodeDrawPixelBasedSymbol;
        segmentsUpDown.Value = Barcode.SegmentsPerRow;

        instanceCUnitPaddingBottom.SetValue(Barcode.BarcodePadding.Bottom);
        instanceCUnitPaddingLeft.SetValue(Barcode.BarcodePadding.Left);
        instanceCUnitPaddingRight.SetValue(Barcode.BarcodePadding.Right);
        instanceCUnitPaddingTop.SetValue(Barcode.BarcodePadding.Top);

        comboBoxItf14LeftHMark.Text = Barcode.Itf14LeftHMark.ToString();
        comboBoxItf14RightHMark.Text = Barcode.Itf14RightHMark.ToString();
        checkBoxHibcUseIsoIec15434Encoding.Checked = Barcode.HibcUseIsoIec15434Encoding;

        SecondSymbologyList.Text = Barcode.HanXinCodeByteEncodingName;
        secondCorrectionComboBox.Text = Barcode.HanXinCodeErrorCorrectionLevel.ToString();
        secondEncodingComboBox.Text = Barcode.HanXinCodeEncoding.ToString();
        secondVersionComboBox.Text = Barcode.HanXinCodeVersion.ToString();

        barImageTextBox.Text = Barcode.ArtBarImagePattern;
        logoImageTextBox.Text = Barcode.ArtLogoImage;
        // Logo position, percentage and opacity are shown even when no logo path is set, though
        // RenderBarcode writes them back only when a path is present.
        logoModeComboBox.Text = Barcode.ArtLogoImagePosition.ToString();
        numericLogoImagePercentage.Value = Barcode.ArtLogoImagePercentage;
        numericLogoImageOpacity.Value = Barcode.ArtLogoImageOpacity;

        checkBoxGS1DataStrictValidation.Checked = Barcode.GS1DataStrictValidation;

        numericDotCodeColumns.Value = Barcode.DotCodeColumns;
        numericDotCodeRows.Value = Barcode.DotCodeRows;
        textAspectRatio.Text = Barcode.DotCodeAspectRatio;
        comboBoxDotCodeModuleShape.Text = Barcode.DotCodeModuleShape.ToString();

        checkBoxDataMatrixIncludeRectFormatsInAutoMode.Checked = Barcode.DataMatrixIncludeRectFormatsInAutoMode;
        // moduleSizeUpDown holds ChannelCode, mirroring the assignment in RenderBarcode.
        moduleSizeUpDown.Value = Barcode.ChannelCode;

        comboBoxPh2DTriggerMark.Text = Barcode.Pharmacode2DTriggerMark.ToString();
        comboBoxPh2DColorFields.Text = Barcode.Pharmacode2DColorFields.ToString();
        firstColorsFirstPicker.SetColor( Barcode.Pharmacode2DColorField1);
        firstColorsSecondPicker.SetColor( Barcode.Pharmacode2DColorField2);
        firstColorsThirdPicker.SetColor( Barcode.Pharmacode2DColorField3);
        firstColorsFourthPicker.SetColor( Barcode.Pharmacode2DColorField4);
        secondColorsFirstPicker.SetColor( Barcode.Pharmacode2DColorField5);
        secondColorsSecondPicker.SetColor( Barcode.Pharmacode2DColorField6);
        secondColorsThirdPicker.SetColor( Barcode.Pharmacode2DColorField7);
        secondColorsFourthPicker.SetColor( Barcode.Pharmacode2DColorField8);

        comboBoxJABCodeColors.Text = Barcode.JABCodeColors.ToString();
        levelCountUpDown.Value = Barcode.JABCodeSymbolCount;
        comboBoxJABCodeSymbolEccLevel.Text = Barcode.JABCodeSymbolEccLevel;
        comboBoxJABCodeSymbolPosition.Text = Barcode.JABCodeSymbolPosition;
        comboBoxJABCodeSymbolVersion.Text = Barcode.JABCodeSymbolVersion;
        instanceCUnitTlc39MicroPdf417RowBarHeight.SetValue(Barcode.Tlc39MicroPdf417RowBarHeight);
        instanceCUnitTlc39MicroPdf417BarWidth.SetValue(Barcode.Tlc39MicroPdf417BarWidth);

        // Width goes to secondarySettings and Height to primarySettings, the same pairing
        // RenderBarcode uses when reading them back.
        secondarySettings.SetValue(Barcode.Width);
        primarySettings.SetValue(Barcode.Height);
        checkBoxAutoSize.Checked = Barcode.AutoSize;
        checkSnapsToDevicePixels.Checked = Barcode.SnapsToDevicePixels;

        leftPreview.SetFont(Barcode.Font);
        rightPreview.SetFont(Barcode.TextFont);

        instanceCUnitBorderWidth.SetValue(Barcode.BorderWidth);
        TertiaryOptions.SetColor(Barcode.BorderColor);
        instanceCUnitBorderRadius.SetValue(Barcode.BorderRadius);
        // A factor of 0 or less unchecks the box and leaves heightUpDown at its previous value,
        // since that control is written only when the factor is positive.
        heightCheckBox.Checked = Barcode.EanUpcMagnificationFactor > 0 ;
        if(Barcode.EanUpcMagnificationFactor > 0)
            heightUpDown.Value = (decimal)Barcode.EanUpcMagnificationFactor;

        MicroQRVersionList.Text = Barcode.RectMicroQRCodeVersion.ToString();
        UltracodeCorrectionList.Text = Barcode.UltracodeErrorCorrection.ToString();
        QRCodeMaskList.Text = Barcode.QRCodeMask.ToString();

        ArtFinderShapeList.Text = Barcode.ArtFinderShape.ToString();
        ArtModuleShapeList.Text = Barcode.ArtModuleShape.ToString();
        
        // Refreshes every unit caption so it names the barcode's current unit before the preview
        // is drawn.
        UpdateUnitControls();            

        //-> create preview barcode image
        try
        {
            // Draws directly instead of through RenderBarcode, which would return at once while
            // the flag is false; nothing is read back from the controls here. On failure the same
            // red message image is shown, but no hint button is set up.
            PreviewBox.SetImage(Barcode.GetBarcodeImage((float)ModuleSizeInput.Value));
        }
        catch (Exception Error)
        {
            PreviewBox.SetImage(CreateErrorImage(Error.Message));
        }

        // From this point on, control changes that reach RenderBarcode push their values onto the
        // barcode and redraw it.
        _bMenuInitializationCompleted = true;
    }

    /// <summary>
    /// Checks the 90, 180 and 270 radios in that order and returns the first one found checked.
    /// When none of them is checked, including when the no-rotation radio is, the result stays
    /// Rotate0.
    /// </summary>
    Rotate GetRotate()
    {
        Rotate rotate = Rotate.Rotate0;
        if (rotate90Radio.Checked)
            rotate = Rotate.Rotate90;
        else if (rotate180Radio.Checked)
            rotate = Rotate.Rotate180;
        else if (rotate270Radio.Checked)
            rotate = Rotate.Rotate270;

        return rotate;
    }

    /// <summary>
    /// Checks the radio for 90, 180 or 270 degrees; any other Rotate value, Rotate0 included,
    /// checks the no-rotation radio.
    /// </summary>
    void SetRotate(Rotate rt)
    {
        if (rt == Rotate.Rotate90)
            rotate90Radio.Checked = true;
        else if (rt == Rotate.Rotate180)
            rotate180Radio.Checked = true;
        else if (rt == Rotate.Rotate270)
            rotate270Radio.Checked = true;
        else
            rotateNoneRadio.Checked = true;
    }

    /// <summary>
    /// Scans the list from the top and selects the first SymbologyItem whose symbology matches.
    /// Entries of other types are skipped, and if nothing matches, the current selection stays as
    /// it was.
    /// </summary>
    void SelectSymbologyItem(Symbology symb)
    {
        for (int i = 0; i < this.SampleList.Items.Count; i++)
        {
            SymbologyItem item = this.SampleList.Items[i] as SymbologyItem;
            if (item != null && item.GetSymbology() == symb)
            {
                this.SampleList.SelectedIndex = i;
                break;
            }
        }
    }

    /// <summary>
    /// Builds a help address by appending the selected item's example string to a fixed web
    /// address, then hands it to Process.Start. With no selection, or a selected entry that is not
    /// a SymbologyItem, nothing happens. Any exception from starting the process is swallowed, so
    /// the link click never surfaces an error.
    /// </summary>
    private void OpenSymbologyLink(object sender, LinkLabelLinkClickedEventArgs e)
    {
        //show help
        try
        {
            SymbologyItem item = SampleList.SelectedItem as SymbologyItem;
            if (item != null)
                System.Diagnostics.Process.Start(@"https://www.neodynamic.com/support/barcode-sdk/barcode-types/" + item.GetExample());
        }
        catch
        {
        }

    }

    /// <summary>
    /// Enables the display-checksum box to match the checksum box before rendering, so the control
    /// state and the preview change together.
    /// </summary>
    void OnAddChecksumChanged(object sender, EventArgs e)
    {
        checkBoxDisplayChecksum.Enabled = addChecksumCheckBox.Checked;

        RenderBarcode();
    }

    /// <summary>
    /// Enables the guard bar height box only while guard bars are on, then redraws.
    /// </summary>
    void OnGuardBarChanged(object sender, EventArgs e)
    {
        guardBarInput.Enabled = guardBarCheckBox.Checked;

        RenderBarcode();
    }

    /// <summary>
    /// The switch-to-byte-encoding label is enabled only when the combo text is exactly "Auto" or
    /// "Byte", compared case-sensitively; any other encoding disables it.
    /// </summary>
    void OnQRCodeEncodingChanged(object sender, EventArgs e)
    {
        this.labelQRCodeSwitchToByteEnc.Enabled = qrEncodingComboBox.Text == "Auto" || qrEncodingComboBox.Text == "Byte";
        RenderBarcode();
    }

    void OnFormatChanged(object sender, EventArgs e)
    {
        RenderBarcode();
    }

    /// <summary>
    /// Writes the same unit caption into every LabeledTextBox found in three places: directly in
    /// OptionsPanel, directly inside a GroupBox that sits in OptionsPanel, or directly in
    /// tabOtherSettings. Boxes nested deeper, or inside other container types, keep their old
    /// caption. The caption is recomputed for each box from the barcode's current unit.
    /// </summary>
    private void UpdateUnitControls()
    {
        foreach (Control ctrl in this.OptionsPanel.Controls)
        {
            if (ctrl is LabeledTextBox)
            {
                (ctrl as LabeledTextBox).SetUnit(GetUnitLabel(Barcode.BarcodeUnit));
            }
            else if (ctrl is GroupBox)
            {
                foreach (Control innerCtrl in ctrl.Controls)
                {
                    if (innerCtrl is LabeledTextBox)
                    {
                        (innerCtrl as LabeledTextBox).SetUnit(GetUnitLabel(Barcode.BarcodeUnit));
                    }
                }
            }
        }

        foreach (Control ctrl in this.tabOtherSettings.Controls)
        {
            if (ctrl is LabeledTextBox)
            {
                (ctrl as LabeledTextBox).SetUnit(GetUnitLabel(Barcode.BarcodeUnit));
            }
        }
    }

    /// <summary>
    /// Point, Inch and Mm each get their own caption; any other unit value is labelled as pixels.
    /// </summary>
    string GetUnitLabel(BarcodeUnit bu)
    {
        if (bu == BarcodeUnit.Point)
            return "Barcode Unit: Points";
        else if (bu == BarcodeUnit.Inch)
            return "Barcode Unit: Inches";
        else if (bu == BarcodeUnit.Mm)
            return "Barcode Unit: Millimeters";
        else
            return "Barcode Unit: Pixels";
    }

    /// <summary>
    /// Draws the message in red, centred both ways, on a white 400 by 150 bitmap. The text
    /// rectangle is inset by 10 on each side: it starts at (10, 10) and is 400 − 2×10 = 380 wide
    /// and 150 − 2×10 = 130 high. The caller receives the bitmap.
    /// </summary>
    Bitmap CreateErrorImage(string errorMessage)
    {
        Bitmap b = new Bitmap(400, 150);

        float margin = 10f;
        float offset = 10f;

        float w, h;
        w = b.Width - margin * 2;
        h = b.Height - offset * 2;


        using (Graphics g = Graphics.FromImage(b))
        {
            g.Clear(Color.White);
            // The constructor copies GenericTypographic, so setting the alignments here leaves the
            // shared instance unchanged; the copy is disposed after drawing.
            using (StringFormat sf = new StringFormat(StringFormat.GenericTypographic))
            {
                sf.LineAlignment = StringAlignment.Center;
                sf.Alignment = StringAlignment.Center;
                g.DrawString(errorMessage, System.Drawing.SystemFonts.MessageBoxFont, Brushes.Red, new RectangleF(margin, offset, w, h), sf);
            }
        }

        return b;
    }

    void OnDisplayChanged(object sender, EventArgs e)
    {
        RenderBarcode();
    }

    /// <summary>
    /// Fills the logo path only when a file was chosen, so cancelling keeps the old path. Nothing
    /// is redrawn here; RenderBarcode reads the path on its next call.
    /// </summary>
    private void OnBrowseLogoImage(object sender, EventArgs e)
    {
        string filename = BrowseForFile();
        if (!string.IsNullOrEmpty(filename))
            logoImageTextBox.Text = filename;
    }

    /// <summary>
    /// Same as the logo picker: a cancelled dialog leaves the bar image pattern box unchanged.
    /// </summary>
    private void OnBrowseBarImage(object sender, EventArgs e)
    {
        string filename = BrowseForFile();
        if (!string.IsNullOrEmpty(filename))
            barImageTextBox.Text = filename;
    }

    /// <summary>
    /// Shows an open-file dialog limited to png, bmp, gif and jpg files. It returns the chosen
    /// path, or an empty string for any result other than OK, which both callers treat as "keep the
    /// current value".
    /// </summary>
    private string BrowseForFile()
    {
        OpenFileDialog dlg = new OpenFileDialog();
        dlg.Filter = @"Image Files (*.png;*.bmp;*.gif;*.jpg)|*.png;*.bmp;*.gif;*.jpg";
        if (dlg.ShowDialog() == DialogResult.OK)
            return dlg.FileName;
        else
            return string.Empty;
    }

    void OnMarginChanged(object sender, EventArgs e)
    {
        RenderBarcode();
    }

    void OnTextStyleChanged(object sender, EventArgs e)
    {
        RenderBarcode();
    }

    void OnColorChanged(object sender, EventArgs e)
    {
        RenderBarcode();
    }

    void OnSizeChanged(object sender, EventArgs e)
    {
        RenderBarcode();
    }

    void OnLogoChanged(object sender, EventArgs e)
    {
        RenderBarcode();
    }

    /// <summary>
    /// Only re-renders; unit captions are refreshed by UpdateUnitControls, which
    /// ShowBarcodeSettings calls.
    /// </summary>
    void OnUnitChanged(object sender, EventArgs e)
    {
        RenderBarcode();
    }
}
