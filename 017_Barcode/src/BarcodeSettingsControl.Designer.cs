using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

internal sealed partial class BarcodeSettingsControl : UserControl
{
    /// <summary>
    /// Builds every control; layout is suspended until all are configured, then resumed.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(BarcodeSettingsControl));
        appearanceTabPage = new TabPage();
        extraGroupBox = new GroupBox();
        extraRightLabel = new Label();
        extraRightInput = new LabeledTextBox();
        extraLeftLabel = new Label();
        TertiaryOptions = new ColorPicker();
        extraLeftInput = new LabeledTextBox();
        secondaryCheckBox = new CheckBox();
        primaryCheckBox = new CheckBox();
        rotationGroupBox = new GroupBox();
        rotate270Radio = new RadioButton();
        rotateNoneRadio = new RadioButton();
        rotate180Radio = new RadioButton();
        rotate90Radio = new RadioButton();
        primaryOptionsLabel = new Label();
        secondaryOptionsLabel = new Label();
        rightPreview = new BarcodePreview();
        leftPreview = new BarcodePreview();
        colorsSeparator = new LabeledSeparator();
        rightPreviewSeparator = new LabeledSeparator();
        leftPreviewSeparator = new LabeledSeparator();
        PrimaryOptions = new ColorPicker();
        SecondaryOptions = new ColorPicker();
        symbologyTabPage = new TabPage();
        symbologyButton = new Button();
        sizingPanel = new Panel();
        primarySettings = new LabeledTextBox();
        secondarySettings = new LabeledTextBox();
        manualRadio = new RadioButton();
        autoRadio = new RadioButton();
        primarySettingsLabel = new Label();
        secondarySettingsLabel = new Label();
        sizingHeaderLabel = new Label();
        optionsHeaderLabel = new Label();
        optionsSeparator = new LabeledSeparator();
        sizingSeparator = new LabeledSeparator();
        valueCheckBox = new CheckBox();
        ResultLink = new LinkLabel();
        linkIcon = new PictureBox();
        OptionsPanel = new FlowLayoutPanel();
        firstDimensionInput = new LabeledTextBox();
        secondDimensionInput = new LabeledTextBox();
        ratioPanel = new Panel();
        ratioUpDown = new NumericUpDown();
        ratioLabel = new Label();
        thirdDimensionInput = new LabeledTextBox();
        fourthDimensionInput = new LabeledTextBox();
        moduleSizePanel = new Panel();
        moduleSizeUpDown = new NumericUpDown();
        moduleSizeLabel = new Label();
        segmentsPanel = new Panel();
        segmentsUpDown = new NumericUpDown();
        segmentsLabel = new Label();
        fifthDimensionInput = new LabeledTextBox();
        sixthDimensionInput = new LabeledTextBox();
        firstModePanel = new Panel();
        firstModeComboBox = new ComboBox();
        firstModeLabel = new Label();
        secondCheckDigitCheckBox = new CheckBox();
        rowsPanel = new Panel();
        rowsUpDown = new NumericUpDown();
        rowsLabel = new Label();
        columnsPanel = new Panel();
        columnsUpDown = new NumericUpDown();
        columnsLabel = new Label();
        marginCheckBox = new CheckBox();
        levelPanel = new Panel();
        levelComboBox = new ComboBox();
        levelLabel = new Label();
        firstStylePanel = new Panel();
        firstStyleComboBox = new ComboBox();
        firstStyleLabel = new Label();
        secondStylePanel = new Panel();
        secondStyleComboBox = new ComboBox();
        secondStyleLabel = new Label();
        firstTypePanel = new Panel();
        firstTypeComboBox = new ComboBox();
        firstTypeLabel = new Label();
        secondTypePanel = new Panel();
        secondTypeComboBox = new ComboBox();
        secondTypeLabel = new Label();
        thirdTypePanel = new Panel();
        thirdTypeComboBox = new ComboBox();
        thirdTypeLabel = new Label();
        countPanel = new Panel();
        countUpDown = new NumericUpDown();
        countLabel = new Label();
        firstEncodingPanel = new Panel();
        firstEncodingComboBox = new ComboBox();
        firstEncodingLabel = new Label();
        firstOptionCheckBox = new CheckBox();
        secondOptionCheckBox = new CheckBox();
        thirdOptionCheckBox = new CheckBox();
        fourthOptionCheckBox = new CheckBox();
        microQRVersionPanel = new Panel();
        MicroQRVersionList = new ComboBox();
        microQRVersionLabel = new Label();
        secondModePanel = new Panel();
        secondModeComboBox = new ComboBox();
        secondModeLabel = new Label();
        fourthTypePanel = new Panel();
        fourthTypeComboBox = new ComboBox();
        fourthTypeLabel = new Label();
        letterPanel = new Panel();
        letterComboBox = new ComboBox();
        letterLabel = new Label();
        qrEncodingPanel = new Panel();
        qrEncodingComboBox = new ComboBox();
        qrEncodingLabel = new Label();
        firstSymbologyPanel = new Panel();
        FirstSymbologyList = new ComboBox();
        firstSymbologyLabel = new Label();
        firstVersionPanel = new Panel();
        firstVersionComboBox = new ComboBox();
        firstVersionLabel = new Label();
        qrVersionPanel = new Panel();
        qrVersionComboBox = new ComboBox();
        qrVersionLabel = new Label();
        firstCorrectionPanel = new Panel();
        firstCorrectionComboBox = new ComboBox();
        firstCorrectionLabel = new Label();
        qrMaskPanel = new Panel();
        QRCodeMaskList = new ComboBox();
        qrMaskLabel = new Label();
        secondEncodingPanel = new Panel();
        secondEncodingComboBox = new ComboBox();
        secondEncodingLabel = new Label();
        secondSymbologyPanel = new Panel();
        SecondSymbologyList = new ComboBox();
        secondSymbologyLabel = new Label();
        secondVersionPanel = new Panel();
        secondVersionComboBox = new ComboBox();
        secondVersionLabel = new Label();
        secondCorrectionPanel = new Panel();
        secondCorrectionComboBox = new ComboBox();
        secondCorrectionLabel = new Label();
        firstSizesPanel = new Panel();
        firstSizesComboBox = new ComboBox();
        firstSizesLabel = new Label();
        errorPercentPanel = new Panel();
        errorPercentUpDown = new NumericUpDown();
        errorPercentLabel = new Label();
        thirdEncodingPanel = new Panel();
        thirdEncodingComboBox = new ComboBox();
        thirdEncodingLabel = new Label();
        secondSizesPanel = new Panel();
        secondSizesComboBox = new ComboBox();
        secondSizesLabel = new Label();
        fifthOptionCheckBox = new CheckBox();
        seventhDimensionInput = new LabeledTextBox();
        checkDigitCheckBox = new CheckBox();
        textStyleCheckBox = new CheckBox();
        thirdVersionPanel = new Panel();
        thirdVersionComboBox = new ComboBox();
        thirdVersionLabel = new Label();
        columnCountPanel = new Panel();
        columnCountUpDown = new NumericUpDown();
        columnCountLabel = new Label();
        rowCountPanel = new Panel();
        rowCountUpDown = new NumericUpDown();
        rowCountLabel = new Label();
        fifthTypePanel = new Panel();
        fifthTypeComboBox = new ComboBox();
        fifthTypeLabel = new Label();
        thirdCorrectionPanel = new Panel();
        thirdCorrectionComboBox = new ComboBox();
        thirdCorrectionLabel = new Label();
        sixthOptionCheckBox = new CheckBox();
        fractionPanel = new Panel();
        fractionUpDown = new NumericUpDown();
        fractionLabel = new Label();
        indexPanel = new Panel();
        indexUpDown = new NumericUpDown();
        indexLabel = new Label();
        totalPanel = new Panel();
        totalUpDown = new NumericUpDown();
        totalLabel = new Label();
        idPanel = new Panel();
        idTextBox = new TextBox();
        idLabel = new Label();
        eighthDimensionInput = new LabeledTextBox();
        ninthDimensionInput = new LabeledTextBox();
        heightPanel = new Panel();
        heightCheckBox = new CheckBox();
        heightUpDown = new NumericUpDown();
        heightLabel = new Label();
        offsetPanel = new Panel();
        offsetUpDown = new NumericUpDown();
        offsetLabel = new Label();
        tenthDimensionInput = new LabeledTextBox();
        seventhOptionCheckBox = new CheckBox();
        guardBarCheckBox = new CheckBox();
        guardBarInput = new LabeledTextBox();
        eighthOptionCheckBox = new CheckBox();
        fourthEncodingPanel = new Panel();
        fourthEncodingComboBox = new ComboBox();
        fourthEncodingLabel = new Label();
        firstGroupBox = new GroupBox();
        firstGroupInput = new LabeledTextBox();
        firstGroupPanel = new Panel();
        firstGroupComboBox = new ComboBox();
        firstGroupLabel = new Label();
        addChecksumCheckBox = new CheckBox();
        ninthOptionCheckBox = new CheckBox();
        secondGroupBox = new GroupBox();
        secondGroupPanel = new Panel();
        secondGroupComboBox = new ComboBox();
        secondGroupLabel = new Label();
        secondGroupTextPanel = new Panel();
        secondGroupTextBox = new TextBox();
        secondGroupTextLabel = new Label();
        secondGroupFirstInput = new LabeledTextBox();
        secondGroupSecondInput = new LabeledTextBox();
        eleventhDimensionInput = new LabeledTextBox();
        twelfthDimensionInput = new LabeledTextBox();
        thirteenthDimensionInput = new LabeledTextBox();
        sixthTypePanel = new Panel();
        sixthTypeComboBox = new ComboBox();
        sixthTypeLabel = new Label();
        seventhTypePanel = new Panel();
        seventhTypeComboBox = new ComboBox();
        seventhTypeLabel = new Label();
        firstColorsGroupBox = new GroupBox();
        firstColorsFourthPicker = new ColorPicker();
        firstColorsThirdPicker = new ColorPicker();
        firstColorsSecondPicker = new ColorPicker();
        firstColorsFirstPicker = new ColorPicker();
        secondColorsGroupBox = new GroupBox();
        secondColorsFourthPicker = new ColorPicker();
        secondColorsThirdPicker = new ColorPicker();
        secondColorsSecondPicker = new ColorPicker();
        secondColorsFirstPicker = new ColorPicker();
        colorValuePanel = new Panel();
        colorValueUpDown = new NumericUpDown();
        colorValueLabel = new Label();
        sizeValuePanel = new Panel();
        sizeValueUpDown = new NumericUpDown();
        sizeValueLabel = new Label();
        logoValuePanel = new Panel();
        logoValueTextBox = new TextBox();
        logoValueLabel = new Label();
        unitPanel = new Panel();
        unitComboBox = new ComboBox();
        unitLabel = new Label();
        eighthTypePanel = new Panel();
        eighthTypeComboBox = new ComboBox();
        eighthTypeLabel = new Label();
        levelCountPanel = new Panel();
        levelCountUpDown = new NumericUpDown();
        levelCountLabel = new Label();
        firstTextPanel = new Panel();
        firstTextBox = new TextBox();
        firstTextLabel = new Label();
        secondTextPanel = new Panel();
        secondTextBox = new TextBox();
        secondTextLabel = new Label();
        thirdTextPanel = new Panel();
        thirdTextBox = new TextBox();
        thirdTextLabel = new Label();
        ultracodeCorrectionPanel = new Panel();
        UltracodeCorrectionList = new ComboBox();
        ultracodeCorrectionLabel = new Label();
        thirdGroupBox = new GroupBox();
        thirdGroupFirstInput = new LabeledTextBox();
        thirdGroupSecondInput = new LabeledTextBox();
        thirdGroupThirdInput = new LabeledTextBox();
        fourthGroupBox = new GroupBox();
        fourthGroupFourthInput = new LabeledTextBox();
        fourthGroupThirdInput = new LabeledTextBox();
        fourthGroupSecondInput = new LabeledTextBox();
        fourthGroupFirstInput = new LabeledTextBox();
        extraTextBox = new TextBox();
        extraTextLabel = new Label();
        symbologyTextBox = new TextBox();
        symbologyTextLabel = new Label();
        SampleList = new ListBox();
        sampleListLabel = new Label();
        mainTabControl = new TabControl();
        imageTabPage = new TabPage();
        warningLabel = new Label();
        browseBarImageButton = new Button();
        barImageTextBox = new TextBox();
        barImageLabel = new Label();
        logoHeightUpDown = new NumericUpDown();
        logoHeightLabel = new Label();
        logoWidthUpDown = new NumericUpDown();
        logoWidthLabel = new Label();
        logoModeComboBox = new ComboBox();
        logoModeLabel = new Label();
        browseLogoButton = new Button();
        logoImageTextBox = new TextBox();
        logoImageLabel = new Label();
        infoPanel = new Panel();
        infoTextLabel = new Label();
        infoTitleLabel = new Label();
        barImageSeparator = new LabeledSeparator();
        logoSeparator = new LabeledSeparator();
        statusPanel = new Panel();
        SecondResultLink = new LinkLabel();
        statusValueLabel = new Label();
        statusCaptionLabel = new Label();
        displayCheckBox = new CheckBox();
        ModuleSizeInput = new NumericUpDown();
        resolutionLabel = new Label();
        linkButton = new Button();
        PreviewBox = new ImageScrollPanel();
        artSeparator = new LabeledSeparator();
        ArtFinderShapeList = new ComboBox();
        artFinderShapeLabel = new Label();
        ArtModuleShapeList = new ComboBox();
        artModuleShapeLabel = new Label();
        appearanceTabPage.SuspendLayout();
        extraGroupBox.SuspendLayout();
        rotationGroupBox.SuspendLayout();
        symbologyTabPage.SuspendLayout();
        sizingPanel.SuspendLayout();
        ((ISupportInitialize)linkIcon).BeginInit();
        OptionsPanel.SuspendLayout();
        ratioPanel.SuspendLayout();
        ((ISupportInitialize)ratioUpDown).BeginInit();
        moduleSizePanel.SuspendLayout();
        ((ISupportInitialize)moduleSizeUpDown).BeginInit();
        segmentsPanel.SuspendLayout();
        ((ISupportInitialize)segmentsUpDown).BeginInit();
        firstModePanel.SuspendLayout();
        rowsPanel.SuspendLayout();
        ((ISupportInitialize)rowsUpDown).BeginInit();
        columnsPanel.SuspendLayout();
        ((ISupportInitialize)columnsUpDown).BeginInit();
        levelPanel.SuspendLayout();
        firstStylePanel.SuspendLayout();
        secondStylePanel.SuspendLayout();
        firstTypePanel.SuspendLayout();
        secondTypePanel.SuspendLayout();
        thirdTypePanel.SuspendLayout();
        countPanel.SuspendLayout();
        ((ISupportInitialize)countUpDown).BeginInit();
        firstEncodingPanel.SuspendLayout();
        microQRVersionPanel.SuspendLayout();
        secondModePanel.SuspendLayout();
        fourthTypePanel.SuspendLayout();
        letterPanel.SuspendLayout();
        qrEncodingPanel.SuspendLayout();
        firstSymbologyPanel.SuspendLayout();
        firstVersionPanel.SuspendLayout();
        qrVersionPanel.SuspendLayout();
        firstCorrectionPanel.SuspendLayout();
        qrMaskPanel.SuspendLayout();
        secondEncodingPanel.SuspendLayout();
        secondSymbologyPanel.SuspendLayout();
        secondVersionPanel.SuspendLayout();
        secondCorrectionPanel.SuspendLayout();
        firstSizesPanel.SuspendLayout();
        errorPercentPanel.SuspendLayout();
        ((ISupportInitialize)errorPercentUpDown).BeginInit();
        thirdEncodingPanel.SuspendLayout();
        secondSizesPanel.SuspendLayout();
        thirdVersionPanel.SuspendLayout();
        columnCountPanel.SuspendLayout();
        ((ISupportInitialize)columnCountUpDown).BeginInit();
        rowCountPanel.SuspendLayout();
        ((ISupportInitialize)rowCountUpDown).BeginInit();
        fifthTypePanel.SuspendLayout();
        thirdCorrectionPanel.SuspendLayout();
        fractionPanel.SuspendLayout();
        ((ISupportInitialize)fractionUpDown).BeginInit();
        indexPanel.SuspendLayout();
        ((ISupportInitialize)indexUpDown).BeginInit();
        totalPanel.SuspendLayout();
        ((ISupportInitialize)totalUpDown).BeginInit();
        idPanel.SuspendLayout();
        heightPanel.SuspendLayout();
        ((ISupportInitialize)heightUpDown).BeginInit();
        offsetPanel.SuspendLayout();
        ((ISupportInitialize)offsetUpDown).BeginInit();
        fourthEncodingPanel.SuspendLayout();
        firstGroupBox.SuspendLayout();
        firstGroupPanel.SuspendLayout();
        secondGroupBox.SuspendLayout();
        secondGroupPanel.SuspendLayout();
        secondGroupTextPanel.SuspendLayout();
        sixthTypePanel.SuspendLayout();
        seventhTypePanel.SuspendLayout();
        firstColorsGroupBox.SuspendLayout();
        secondColorsGroupBox.SuspendLayout();
        colorValuePanel.SuspendLayout();
        ((ISupportInitialize)colorValueUpDown).BeginInit();
        sizeValuePanel.SuspendLayout();
        ((ISupportInitialize)sizeValueUpDown).BeginInit();
        logoValuePanel.SuspendLayout();
        unitPanel.SuspendLayout();
        eighthTypePanel.SuspendLayout();
        levelCountPanel.SuspendLayout();
        ((ISupportInitialize)levelCountUpDown).BeginInit();
        firstTextPanel.SuspendLayout();
        secondTextPanel.SuspendLayout();
        thirdTextPanel.SuspendLayout();
        ultracodeCorrectionPanel.SuspendLayout();
        thirdGroupBox.SuspendLayout();
        fourthGroupBox.SuspendLayout();
        mainTabControl.SuspendLayout();
        imageTabPage.SuspendLayout();
        ((ISupportInitialize)logoHeightUpDown).BeginInit();
        ((ISupportInitialize)logoWidthUpDown).BeginInit();
        infoPanel.SuspendLayout();
        statusPanel.SuspendLayout();
        ((ISupportInitialize)ModuleSizeInput).BeginInit();
        this.SuspendLayout();
        // 
        // appearanceTabPage
        // 
        appearanceTabPage.Controls.Add(extraGroupBox);
        appearanceTabPage.Controls.Add(secondaryCheckBox);
        appearanceTabPage.Controls.Add(primaryCheckBox);
        appearanceTabPage.Controls.Add(rotationGroupBox);
        appearanceTabPage.Controls.Add(primaryOptionsLabel);
        appearanceTabPage.Controls.Add(secondaryOptionsLabel);
        appearanceTabPage.Controls.Add(rightPreview);
        appearanceTabPage.Controls.Add(leftPreview);
        appearanceTabPage.Controls.Add(colorsSeparator);
        appearanceTabPage.Controls.Add(rightPreviewSeparator);
        appearanceTabPage.Controls.Add(leftPreviewSeparator);
        appearanceTabPage.Controls.Add(PrimaryOptions);
        appearanceTabPage.Controls.Add(SecondaryOptions);
        appearanceTabPage.Location = new Point(4, 22);
        appearanceTabPage.Name = ResourceLookup.GetString(1844423959);
        appearanceTabPage.Padding = new Padding(3);
        appearanceTabPage.Size = new Size(895, 569);
        appearanceTabPage.TabIndex = 1;
        appearanceTabPage.Text = ResourceLookup.GetString(1844423939);
        appearanceTabPage.UseVisualStyleBackColor = true;
        // 
        // extraGroupBox
        // 
        extraGroupBox.Controls.Add(extraRightLabel);
        extraGroupBox.Controls.Add(extraRightInput);
        extraGroupBox.Controls.Add(extraLeftLabel);
        extraGroupBox.Controls.Add(TertiaryOptions);
        extraGroupBox.Controls.Add(extraLeftInput);
        extraGroupBox.Location = new Point(449, 269);
        extraGroupBox.Name = ResourceLookup.GetString(1844423999);
        extraGroupBox.Size = new Size(433, 47);
        extraGroupBox.TabIndex = 13;
        extraGroupBox.TabStop = false;
        extraGroupBox.Text = ResourceLookup.GetString(1844423983);
        // 
        // extraRightLabel
        // 
        extraRightLabel.AutoSize = true;
        extraRightLabel.Location = new Point(146, 23);
        extraRightLabel.Name = ResourceLookup.GetString(1844424005);
        extraRightLabel.Size = new Size(43, 13);
        extraRightLabel.TabIndex = 17;
        extraRightLabel.Text = ResourceLookup.GetString(1844424011);
        // 
        // extraRightInput
        // 
        extraRightInput.SetCaption(string.Empty);
        extraRightInput.Location = new Point(188, 19);
        extraRightInput.SetMultiline(false);
        extraRightInput.Name = ResourceLookup.GetString(1844424057);
        extraRightInput.Size = new Size(71, 21);
        extraRightInput.TabIndex = 16;
        extraRightInput.SetAlignment(HorizontalAlignment.Left);
        extraRightInput.SetUnit(ResourceLookup.GetString(1844424120));
        extraRightInput.SetValue(0d);
        extraRightInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // extraLeftLabel
        // 
        extraLeftLabel.AutoSize = true;
        extraLeftLabel.Location = new Point(10, 23);
        extraLeftLabel.Name = ResourceLookup.GetString(1844423831);
        extraLeftLabel.Size = new Size(57, 13);
        extraLeftLabel.TabIndex = 15;
        extraLeftLabel.Text = ResourceLookup.GetString(1844423813);
        // 
        // TertiaryOptions
        // 
        TertiaryOptions.BackColor = Color.Transparent;
        TertiaryOptions.SetColor(Color.Black);
        TertiaryOptions.Location = new Point(276, 15);
        TertiaryOptions.Name = ResourceLookup.GetString(1844423862);
        TertiaryOptions.Size = new Size(151, 23);
        TertiaryOptions.TabIndex = 14;
        TertiaryOptions.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // extraLeftInput
        // 
        extraLeftInput.SetCaption(string.Empty);
        extraLeftInput.Location = new Point(69, 19);
        extraLeftInput.SetMultiline(false);
        extraLeftInput.Name = ResourceLookup.GetString(1844423843);
        extraLeftInput.Size = new Size(71, 21);
        extraLeftInput.TabIndex = 14;
        extraLeftInput.SetAlignment(HorizontalAlignment.Left);
        extraLeftInput.SetUnit(ResourceLookup.GetString(1844424120));
        extraLeftInput.SetValue(0d);
        extraLeftInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // secondaryCheckBox
        // 
        secondaryCheckBox.AutoSize = true;
        secondaryCheckBox.Location = new Point(246, 239);
        secondaryCheckBox.Name = ResourceLookup.GetString(1844423896);
        secondaryCheckBox.Size = new Size(135, 17);
        secondaryCheckBox.TabIndex = 12;
        secondaryCheckBox.Text = ResourceLookup.GetString(1844423883);
        secondaryCheckBox.UseVisualStyleBackColor = true;
        secondaryCheckBox.CheckedChanged += new EventHandler(OnFormatChanged);
        // 
        // primaryCheckBox
        // 
        primaryCheckBox.AutoSize = true;
        primaryCheckBox.Location = new Point(246, 280);
        primaryCheckBox.Name = ResourceLookup.GetString(1844423913);
        primaryCheckBox.Size = new Size(152, 17);
        primaryCheckBox.TabIndex = 7;
        primaryCheckBox.Text = ResourceLookup.GetString(1844423687);
        primaryCheckBox.UseVisualStyleBackColor = true;
        primaryCheckBox.CheckedChanged += new EventHandler(OnFormatChanged);
        // 
        // rotationGroupBox
        // 
        rotationGroupBox.Controls.Add(rotate270Radio);
        rotationGroupBox.Controls.Add(rotateNoneRadio);
        rotationGroupBox.Controls.Add(rotate180Radio);
        rotationGroupBox.Controls.Add(rotate90Radio);
        rotationGroupBox.Location = new Point(449, 222);
        rotationGroupBox.Name = ResourceLookup.GetString(1844423719);
        rotationGroupBox.Size = new Size(274, 41);
        rotationGroupBox.TabIndex = 5;
        rotationGroupBox.TabStop = false;
        rotationGroupBox.Text = ResourceLookup.GetString(1844423767);
        // 
        // rotate270Radio
        // 
        rotate270Radio.AutoSize = true;
        rotate270Radio.Location = new Point(192, 17);
        rotate270Radio.Name = ResourceLookup.GetString(1844423750);
        rotate270Radio.Size = new Size(48, 17);
        rotate270Radio.TabIndex = 3;
        rotate270Radio.Text = ResourceLookup.GetString(1844423797);
        rotate270Radio.UseVisualStyleBackColor = true;
        rotate270Radio.CheckedChanged += new EventHandler(OnFormatChanged);
        // 
        // rotateNoneRadio
        // 
        rotateNoneRadio.AutoSize = true;
        rotateNoneRadio.Checked = true;
        rotateNoneRadio.Location = new Point(34, 17);
        rotateNoneRadio.Name = ResourceLookup.GetString(1844423800);
        rotateNoneRadio.Size = new Size(50, 17);
        rotateNoneRadio.TabIndex = 0;
        rotateNoneRadio.TabStop = true;
        rotateNoneRadio.Text = ResourceLookup.GetString(1844423784);
        rotateNoneRadio.UseVisualStyleBackColor = true;
        rotateNoneRadio.CheckedChanged += new EventHandler(OnFormatChanged);
        // 
        // rotate180Radio
        // 
        rotate180Radio.AutoSize = true;
        rotate180Radio.Location = new Point(138, 17);
        rotate180Radio.Name = ResourceLookup.GetString(1844425619);
        rotate180Radio.Size = new Size(48, 17);
        rotate180Radio.TabIndex = 2;
        rotate180Radio.Text = ResourceLookup.GetString(1844425602);
        rotate180Radio.UseVisualStyleBackColor = true;
        rotate180Radio.CheckedChanged += new EventHandler(OnFormatChanged);
        // 
        // rotate90Radio
        // 
        rotate90Radio.AutoSize = true;
        rotate90Radio.Location = new Point(90, 17);
        rotate90Radio.Name = ResourceLookup.GetString(1844425653);
        rotate90Radio.Size = new Size(42, 17);
        rotate90Radio.TabIndex = 1;
        rotate90Radio.Text = ResourceLookup.GetString(1844425659);
        rotate90Radio.UseVisualStyleBackColor = true;
        rotate90Radio.CheckedChanged += new EventHandler(OnFormatChanged);
        // 
        // primaryOptionsLabel
        // 
        primaryOptionsLabel.AutoSize = true;
        primaryOptionsLabel.Location = new Point(21, 267);
        primaryOptionsLabel.Name = ResourceLookup.GetString(1844425645);
        primaryOptionsLabel.Size = new Size(95, 13);
        primaryOptionsLabel.TabIndex = 3;
        primaryOptionsLabel.Text = ResourceLookup.GetString(1844425683);
        // 
        // secondaryOptionsLabel
        // 
        secondaryOptionsLabel.AutoSize = true;
        secondaryOptionsLabel.Location = new Point(21, 226);
        secondaryOptionsLabel.Name = ResourceLookup.GetString(1844425675);
        secondaryOptionsLabel.Size = new Size(62, 13);
        secondaryOptionsLabel.TabIndex = 1;
        secondaryOptionsLabel.Text = ResourceLookup.GetString(1844425721);
        // 
        // rightPreview
        // 
        rightPreview.Font = new Font(ResourceLookup.GetString(1844422558), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        rightPreview.Location = new Point(351, 29);
        rightPreview.Name = ResourceLookup.GetString(1844425492);
        rightPreview.Size = new Size(317, 166);
        rightPreview.TabIndex = 1;
        rightPreview.SetAlignment(default(Alignment));
        rightPreview.SetFont(new Font(ResourceLookup.GetString(1844425486), 6f));
        rightPreview.SetColor(Color.Black);
        rightPreview.AddAlignmentChangedHandler(new EventHandler(OnFormatChanged));
        rightPreview.AddFontChangedHandler(new EventHandler(OnFormatChanged));
        rightPreview.AddColorChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // leftPreview
        // 
        leftPreview.Font = new Font(ResourceLookup.GetString(1844422558), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        leftPreview.Location = new Point(6, 29);
        leftPreview.Name = ResourceLookup.GetString(1844425534);
        leftPreview.Size = new Size(317, 166);
        leftPreview.TabIndex = 0;
        leftPreview.SetAlignment(default(Alignment));
        leftPreview.SetFont(new Font(ResourceLookup.GetString(1844425486), 6f));
        leftPreview.SetColor(Color.Black);
        leftPreview.AddAlignmentChangedHandler(new EventHandler(OnFormatChanged));
        leftPreview.AddFontChangedHandler(new EventHandler(OnFormatChanged));
        leftPreview.AddColorChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // colorsSeparator
        // 
        colorsSeparator.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        colorsSeparator.BackColor = Color.Transparent;
        colorsSeparator.SetDarkLineColor(SystemColors.ControlDark);
        colorsSeparator.SetLightLineColor(SystemColors.ControlLightLight);
        colorsSeparator.Location = new Point(11, 206);
        colorsSeparator.Name = ResourceLookup.GetString(1844425552);
        colorsSeparator.Size = new Size(712, 14);
        colorsSeparator.TabIndex = 11;
        colorsSeparator.SetCaption(ResourceLookup.GetString(1844425548));
        // 
        // rightPreviewSeparator
        // 
        rightPreviewSeparator.BackColor = Color.Transparent;
        rightPreviewSeparator.SetDarkLineColor(SystemColors.ControlDark);
        rightPreviewSeparator.SetLightLineColor(SystemColors.ControlLightLight);
        rightPreviewSeparator.Location = new Point(351, 15);
        rightPreviewSeparator.Name = ResourceLookup.GetString(1844425580);
        rightPreviewSeparator.Size = new Size(319, 14);
        rightPreviewSeparator.TabIndex = 9;
        rightPreviewSeparator.SetCaption(ResourceLookup.GetString(1844425368));
        // 
        // leftPreviewSeparator
        // 
        leftPreviewSeparator.BackColor = Color.Transparent;
        leftPreviewSeparator.SetDarkLineColor(SystemColors.ControlDark);
        leftPreviewSeparator.SetLightLineColor(SystemColors.ControlLightLight);
        leftPreviewSeparator.Location = new Point(11, 15);
        leftPreviewSeparator.Name = ResourceLookup.GetString(1844425378);
        leftPreviewSeparator.Size = new Size(323, 14);
        leftPreviewSeparator.TabIndex = 8;
        leftPreviewSeparator.SetCaption(ResourceLookup.GetString(1844425438));
        // 
        // PrimaryOptions
        // 
        PrimaryOptions.BackColor = Color.Transparent;
        PrimaryOptions.SetColor(Color.Empty);
        PrimaryOptions.Location = new Point(24, 280);
        PrimaryOptions.Name = ResourceLookup.GetString(1844425440);
        PrimaryOptions.Size = new Size(181, 23);
        PrimaryOptions.TabIndex = 4;
        PrimaryOptions.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // SecondaryOptions
        // 
        SecondaryOptions.BackColor = Color.Transparent;
        SecondaryOptions.SetColor(Color.Empty);
        SecondaryOptions.Location = new Point(24, 239);
        SecondaryOptions.Name = ResourceLookup.GetString(1844425235);
        SecondaryOptions.Size = new Size(181, 23);
        SecondaryOptions.TabIndex = 2;
        SecondaryOptions.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // symbologyTabPage
        // 
        symbologyTabPage.Controls.Add(symbologyButton);
        symbologyTabPage.Controls.Add(sizingPanel);
        symbologyTabPage.Controls.Add(sizingHeaderLabel);
        symbologyTabPage.Controls.Add(optionsHeaderLabel);
        symbologyTabPage.Controls.Add(optionsSeparator);
        symbologyTabPage.Controls.Add(sizingSeparator);
        symbologyTabPage.Controls.Add(valueCheckBox);
        symbologyTabPage.Controls.Add(ResultLink);
        symbologyTabPage.Controls.Add(linkIcon);
        symbologyTabPage.Controls.Add(OptionsPanel);
        symbologyTabPage.Controls.Add(extraTextBox);
        symbologyTabPage.Controls.Add(extraTextLabel);
        symbologyTabPage.Controls.Add(symbologyTextBox);
        symbologyTabPage.Controls.Add(symbologyTextLabel);
        symbologyTabPage.Controls.Add(SampleList);
        symbologyTabPage.Controls.Add(sampleListLabel);
        symbologyTabPage.Location = new Point(4, 22);
        symbologyTabPage.Name = ResourceLookup.GetString(1844425229);
        symbologyTabPage.Padding = new Padding(3);
        symbologyTabPage.Size = new Size(895, 569);
        symbologyTabPage.TabIndex = 0;
        symbologyTabPage.Text = ResourceLookup.GetString(1844425278);
        symbologyTabPage.UseVisualStyleBackColor = true;
        // 
        // symbologyButton
        // 
        symbologyButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        symbologyButton.Location = new Point(545, 55);
        symbologyButton.Name = ResourceLookup.GetString(1844425260);
        symbologyButton.Size = new Size(101, 22);
        symbologyButton.TabIndex = 15;
        symbologyButton.Text = ResourceLookup.GetString(1844425284);
        symbologyButton.UseVisualStyleBackColor = true;
        symbologyButton.Click += new EventHandler(OnSymbologyChanged);
        // 
        // sizingPanel
        // 
        sizingPanel.Controls.Add(primarySettings);
        sizingPanel.Controls.Add(secondarySettings);
        sizingPanel.Controls.Add(manualRadio);
        sizingPanel.Controls.Add(autoRadio);
        sizingPanel.Controls.Add(primarySettingsLabel);
        sizingPanel.Controls.Add(secondarySettingsLabel);
        sizingPanel.Location = new Point(222, 120);
        sizingPanel.Name = ResourceLookup.GetString(1844425331);
        sizingPanel.Size = new Size(490, 26);
        sizingPanel.TabIndex = 14;
        // 
        // primarySettings
        // 
        primarySettings.SetCaption(string.Empty);
        primarySettings.Enabled = false;
        primarySettings.Location = new Point(389, 2);
        primarySettings.SetMultiline(false);
        primarySettings.Name = ResourceLookup.GetString(1844425323);
        primarySettings.Size = new Size(87, 21);
        primarySettings.TabIndex = 4;
        primarySettings.SetAlignment(HorizontalAlignment.Left);
        primarySettings.SetUnit(ResourceLookup.GetString(1844424120));
        primarySettings.SetValue(0d);
        primarySettings.AddTextChangedHandler(new EventHandler(OnRadioCheckedRedraw));
        // 
        // secondarySettings
        // 
        secondarySettings.SetCaption(string.Empty);
        secondarySettings.Enabled = false;
        secondarySettings.Location = new Point(241, 2);
        secondarySettings.SetMultiline(false);
        secondarySettings.Name = ResourceLookup.GetString(1844425093);
        secondarySettings.Size = new Size(87, 21);
        secondarySettings.TabIndex = 2;
        secondarySettings.SetAlignment(HorizontalAlignment.Left);
        secondarySettings.SetUnit(ResourceLookup.GetString(1844424120));
        secondarySettings.SetValue(0d);
        secondarySettings.AddTextChangedHandler(new EventHandler(OnRadioCheckedUpdate));
        // 
        // manualRadio
        // 
        manualRadio.AutoSize = true;
        manualRadio.Location = new Point(87, 4);
        manualRadio.Name = ResourceLookup.GetString(1844425142);
        manualRadio.Size = new Size(102, 17);
        manualRadio.TabIndex = 1;
        manualRadio.Text = ResourceLookup.GetString(1844425145);
        manualRadio.UseVisualStyleBackColor = true;
        manualRadio.CheckedChanged += new EventHandler(OnRadioCheckedChanged);
        // 
        // autoRadio
        // 
        autoRadio.AutoSize = true;
        autoRadio.Checked = true;
        autoRadio.Location = new Point(3, 4);
        autoRadio.Name = ResourceLookup.GetString(1844425169);
        autoRadio.Size = new Size(70, 17);
        autoRadio.TabIndex = 0;
        autoRadio.TabStop = true;
        autoRadio.Text = ResourceLookup.GetString(1844425156);
        autoRadio.UseVisualStyleBackColor = true;
        // 
        // primarySettingsLabel
        // 
        primarySettingsLabel.AutoSize = true;
        primarySettingsLabel.Location = new Point(348, 6);
        primarySettingsLabel.Name = ResourceLookup.GetString(1844425204);
        primarySettingsLabel.Size = new Size(42, 13);
        primarySettingsLabel.TabIndex = 5;
        primarySettingsLabel.Text = ResourceLookup.GetString(1844425210);
        // 
        // secondarySettingsLabel
        // 
        secondarySettingsLabel.AutoSize = true;
        secondarySettingsLabel.Location = new Point(200, 6);
        secondarySettingsLabel.Name = ResourceLookup.GetString(1844425192);
        secondarySettingsLabel.Size = new Size(39, 13);
        secondarySettingsLabel.TabIndex = 3;
        secondarySettingsLabel.Text = ResourceLookup.GetString(1844424990);
        // 
        // sizingHeaderLabel
        // 
        sizingHeaderLabel.AutoSize = true;
        sizingHeaderLabel.Font = new Font(ResourceLookup.GetString(1844422558), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        sizingHeaderLabel.Location = new Point(217, 105);
        sizingHeaderLabel.Name = ResourceLookup.GetString(1844424963);
        sizingHeaderLabel.Size = new Size(134, 13);
        sizingHeaderLabel.TabIndex = 13;
        sizingHeaderLabel.Text = ResourceLookup.GetString(1844425009);
        // 
        // optionsHeaderLabel
        // 
        optionsHeaderLabel.AutoSize = true;
        optionsHeaderLabel.Font = new Font(ResourceLookup.GetString(1844422558), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        optionsHeaderLabel.Location = new Point(219, 150);
        optionsHeaderLabel.Name = ResourceLookup.GetString(1844425045);
        optionsHeaderLabel.Size = new Size(120, 13);
        optionsHeaderLabel.TabIndex = 12;
        optionsHeaderLabel.Text = ResourceLookup.GetString(1844425051);
        // 
        // optionsSeparator
        // 
        optionsSeparator.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        optionsSeparator.BackColor = Color.Transparent;
        optionsSeparator.SetDarkLineColor(SystemColors.ControlDark);
        optionsSeparator.SetLightLineColor(SystemColors.ControlLightLight);
        optionsSeparator.Location = new Point(220, 152);
        optionsSeparator.Name = ResourceLookup.GetString(1844425084);
        optionsSeparator.Size = new Size(651, 14);
        optionsSeparator.TabIndex = 11;
        optionsSeparator.SetCaption(string.Empty);
        // 
        // sizingSeparator
        // 
        sizingSeparator.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        sizingSeparator.BackColor = Color.Transparent;
        sizingSeparator.SetDarkLineColor(SystemColors.ControlDark);
        sizingSeparator.SetLightLineColor(SystemColors.ControlLightLight);
        sizingSeparator.Location = new Point(220, 107);
        sizingSeparator.Name = ResourceLookup.GetString(1844425064);
        sizingSeparator.Size = new Size(651, 14);
        sizingSeparator.TabIndex = 10;
        sizingSeparator.SetCaption(string.Empty);
        // 
        // valueCheckBox
        // 
        valueCheckBox.AutoSize = true;
        valueCheckBox.Location = new Point(220, 83);
        valueCheckBox.Name = ResourceLookup.GetString(1844424836);
        valueCheckBox.Size = new Size(140, 17);
        valueCheckBox.TabIndex = 4;
        valueCheckBox.Text = ResourceLookup.GetString(1844424881);
        valueCheckBox.UseVisualStyleBackColor = true;
        valueCheckBox.CheckedChanged += new EventHandler(OnFormatChanged);
        // 
        // ResultLink
        // 
        ResultLink.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        ResultLink.AutoSize = true;
        ResultLink.Font = new Font(ResourceLookup.GetString(1844422558), 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        ResultLink.Location = new Point(236, 12);
        ResultLink.Name = ResourceLookup.GetString(1844424919);
        ResultLink.Size = new Size(125, 18);
        ResultLink.TabIndex = 8;
        ResultLink.TabStop = true;
        ResultLink.Text = ResourceLookup.GetString(1844424901);
        ResultLink.LinkClicked += new LinkLabelLinkClickedEventHandler(OpenSymbologyLink);
        // 
        // linkIcon
        // 
        linkIcon.Image = (Image)resources.GetObject(ResourceLookup.GetString(1844424956));
        linkIcon.Location = new Point(218, 13);
        linkIcon.Name = ResourceLookup.GetString(1844424724);
        linkIcon.Size = new Size(16, 16);
        linkIcon.SizeMode = PictureBoxSizeMode.AutoSize;
        linkIcon.TabIndex = 8;
        linkIcon.TabStop = false;
        // 
        // OptionsPanel
        // 
        OptionsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        OptionsPanel.AutoScroll = true;
        OptionsPanel.Controls.Add(firstDimensionInput);
        OptionsPanel.Controls.Add(secondDimensionInput);
        OptionsPanel.Controls.Add(ratioPanel);
        OptionsPanel.Controls.Add(thirdDimensionInput);
        OptionsPanel.Controls.Add(fourthDimensionInput);
        OptionsPanel.Controls.Add(moduleSizePanel);
        OptionsPanel.Controls.Add(segmentsPanel);
        OptionsPanel.Controls.Add(fifthDimensionInput);
        OptionsPanel.Controls.Add(sixthDimensionInput);
        OptionsPanel.Controls.Add(firstModePanel);
        OptionsPanel.Controls.Add(secondCheckDigitCheckBox);
        OptionsPanel.Controls.Add(rowsPanel);
        OptionsPanel.Controls.Add(columnsPanel);
        OptionsPanel.Controls.Add(marginCheckBox);
        OptionsPanel.Controls.Add(levelPanel);
        OptionsPanel.Controls.Add(firstStylePanel);
        OptionsPanel.Controls.Add(secondStylePanel);
        OptionsPanel.Controls.Add(firstTypePanel);
        OptionsPanel.Controls.Add(secondTypePanel);
        OptionsPanel.Controls.Add(thirdTypePanel);
        OptionsPanel.Controls.Add(countPanel);
        OptionsPanel.Controls.Add(firstEncodingPanel);
        OptionsPanel.Controls.Add(firstOptionCheckBox);
        OptionsPanel.Controls.Add(secondOptionCheckBox);
        OptionsPanel.Controls.Add(thirdOptionCheckBox);
        OptionsPanel.Controls.Add(fourthOptionCheckBox);
        OptionsPanel.Controls.Add(microQRVersionPanel);
        OptionsPanel.Controls.Add(secondModePanel);
        OptionsPanel.Controls.Add(fourthTypePanel);
        OptionsPanel.Controls.Add(letterPanel);
        OptionsPanel.Controls.Add(qrEncodingPanel);
        OptionsPanel.Controls.Add(firstSymbologyPanel);
        OptionsPanel.Controls.Add(firstVersionPanel);
        OptionsPanel.Controls.Add(qrVersionPanel);
        OptionsPanel.Controls.Add(firstCorrectionPanel);
        OptionsPanel.Controls.Add(qrMaskPanel);
        OptionsPanel.Controls.Add(secondEncodingPanel);
        OptionsPanel.Controls.Add(secondSymbologyPanel);
        OptionsPanel.Controls.Add(secondVersionPanel);
        OptionsPanel.Controls.Add(secondCorrectionPanel);
        OptionsPanel.Controls.Add(firstSizesPanel);
        OptionsPanel.Controls.Add(errorPercentPanel);
        OptionsPanel.Controls.Add(thirdEncodingPanel);
        OptionsPanel.Controls.Add(secondSizesPanel);
        OptionsPanel.Controls.Add(fifthOptionCheckBox);
        OptionsPanel.Controls.Add(seventhDimensionInput);
        OptionsPanel.Controls.Add(checkDigitCheckBox);
        OptionsPanel.Controls.Add(textStyleCheckBox);
        OptionsPanel.Controls.Add(thirdVersionPanel);
        OptionsPanel.Controls.Add(columnCountPanel);
        OptionsPanel.Controls.Add(rowCountPanel);
        OptionsPanel.Controls.Add(fifthTypePanel);
        OptionsPanel.Controls.Add(thirdCorrectionPanel);
        OptionsPanel.Controls.Add(sixthOptionCheckBox);
        OptionsPanel.Controls.Add(fractionPanel);
        OptionsPanel.Controls.Add(indexPanel);
        OptionsPanel.Controls.Add(totalPanel);
        OptionsPanel.Controls.Add(idPanel);
        OptionsPanel.Controls.Add(eighthDimensionInput);
        OptionsPanel.Controls.Add(ninthDimensionInput);
        OptionsPanel.Controls.Add(heightPanel);
        OptionsPanel.Controls.Add(offsetPanel);
        OptionsPanel.Controls.Add(tenthDimensionInput);
        OptionsPanel.Controls.Add(seventhOptionCheckBox);
        OptionsPanel.Controls.Add(guardBarCheckBox);
        OptionsPanel.Controls.Add(guardBarInput);
        OptionsPanel.Controls.Add(eighthOptionCheckBox);
        OptionsPanel.Controls.Add(fourthEncodingPanel);
        OptionsPanel.Controls.Add(firstGroupBox);
        OptionsPanel.Controls.Add(addChecksumCheckBox);
        OptionsPanel.Controls.Add(ninthOptionCheckBox);
        OptionsPanel.Controls.Add(secondGroupBox);
        OptionsPanel.Controls.Add(eleventhDimensionInput);
        OptionsPanel.Controls.Add(twelfthDimensionInput);
        OptionsPanel.Controls.Add(thirteenthDimensionInput);
        OptionsPanel.Controls.Add(sixthTypePanel);
        OptionsPanel.Controls.Add(seventhTypePanel);
        OptionsPanel.Controls.Add(firstColorsGroupBox);
        OptionsPanel.Controls.Add(secondColorsGroupBox);
        OptionsPanel.Controls.Add(colorValuePanel);
        OptionsPanel.Controls.Add(sizeValuePanel);
        OptionsPanel.Controls.Add(logoValuePanel);
        OptionsPanel.Controls.Add(unitPanel);
        OptionsPanel.Controls.Add(eighthTypePanel);
        OptionsPanel.Controls.Add(levelCountPanel);
        OptionsPanel.Controls.Add(firstTextPanel);
        OptionsPanel.Controls.Add(secondTextPanel);
        OptionsPanel.Controls.Add(thirdTextPanel);
        OptionsPanel.Controls.Add(ultracodeCorrectionPanel);
        OptionsPanel.Controls.Add(thirdGroupBox);
        OptionsPanel.Controls.Add(fourthGroupBox);
        OptionsPanel.Location = new Point(220, 168);
        OptionsPanel.Name = ResourceLookup.GetString(1844424710);
        OptionsPanel.Size = new Size(651, 152);
        OptionsPanel.TabIndex = 9;
        // 
        // firstDimensionInput
        // 
        firstDimensionInput.SetCaption(ResourceLookup.GetString(1844424753));
        firstDimensionInput.Location = new Point(8, 8);
        firstDimensionInput.Margin = new Padding(8);
        firstDimensionInput.SetMultiline(false);
        firstDimensionInput.Name = ResourceLookup.GetString(1844424749);
        firstDimensionInput.Size = new Size(113, 34);
        firstDimensionInput.TabIndex = 0;
        firstDimensionInput.SetAlignment(HorizontalAlignment.Left);
        firstDimensionInput.SetUnit(ResourceLookup.GetString(1844424120));
        firstDimensionInput.SetValue(0d);
        firstDimensionInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // secondDimensionInput
        // 
        secondDimensionInput.SetCaption(ResourceLookup.GetString(1844424792));
        secondDimensionInput.Location = new Point(137, 8);
        secondDimensionInput.Margin = new Padding(8);
        secondDimensionInput.SetMultiline(false);
        secondDimensionInput.Name = ResourceLookup.GetString(1844424779);
        secondDimensionInput.Size = new Size(113, 34);
        secondDimensionInput.TabIndex = 1;
        secondDimensionInput.SetAlignment(HorizontalAlignment.Left);
        secondDimensionInput.SetUnit(ResourceLookup.GetString(1844424120));
        secondDimensionInput.SetValue(0d);
        secondDimensionInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // ratioPanel
        // 
        ratioPanel.Controls.Add(ratioUpDown);
        ratioPanel.Controls.Add(ratioLabel);
        ratioPanel.Location = new Point(266, 8);
        ratioPanel.Margin = new Padding(8);
        ratioPanel.Name = ResourceLookup.GetString(1844424805);
        ratioPanel.Size = new Size(71, 34);
        ratioPanel.TabIndex = 2;
        // 
        // ratioUpDown
        // 
        ratioUpDown.DecimalPlaces = 2;
        ratioUpDown.Location = new Point(0, 13);
        ratioUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        ratioUpDown.Name = ResourceLookup.GetString(1844426647);
        ratioUpDown.Size = new Size(71, 21);
        ratioUpDown.TabIndex = 1;
        ratioUpDown.TextAlign = HorizontalAlignment.Center;
        ratioUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        ratioUpDown.ValueChanged += new EventHandler(OnFormatChanged);
        // 
        // ratioLabel
        // 
        ratioLabel.AutoSize = true;
        ratioLabel.Location = new Point(-3, -1);
        ratioLabel.Name = ResourceLookup.GetString(1844426625);
        ratioLabel.Size = new Size(55, 13);
        ratioLabel.TabIndex = 0;
        ratioLabel.Text = ResourceLookup.GetString(1844426678);
        // 
        // thirdDimensionInput
        // 
        thirdDimensionInput.SetCaption(ResourceLookup.GetString(1844426663));
        thirdDimensionInput.Location = new Point(353, 8);
        thirdDimensionInput.Margin = new Padding(8);
        thirdDimensionInput.SetMultiline(false);
        thirdDimensionInput.Name = ResourceLookup.GetString(1844426694);
        thirdDimensionInput.Size = new Size(113, 34);
        thirdDimensionInput.TabIndex = 1;
        thirdDimensionInput.SetAlignment(HorizontalAlignment.Left);
        thirdDimensionInput.SetUnit(ResourceLookup.GetString(1844424120));
        thirdDimensionInput.SetValue(0d);
        thirdDimensionInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // fourthDimensionInput
        // 
        fourthDimensionInput.SetCaption(ResourceLookup.GetString(1844426724));
        fourthDimensionInput.Location = new Point(482, 8);
        fourthDimensionInput.Margin = new Padding(8);
        fourthDimensionInput.SetMultiline(false);
        fourthDimensionInput.Name = ResourceLookup.GetString(1844426496);
        fourthDimensionInput.Size = new Size(113, 34);
        fourthDimensionInput.TabIndex = 0;
        fourthDimensionInput.SetAlignment(HorizontalAlignment.Left);
        fourthDimensionInput.SetUnit(ResourceLookup.GetString(1844424120));
        fourthDimensionInput.SetValue(0d);
        fourthDimensionInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // moduleSizePanel
        // 
        moduleSizePanel.Controls.Add(moduleSizeUpDown);
        moduleSizePanel.Controls.Add(moduleSizeLabel);
        moduleSizePanel.Location = new Point(8, 58);
        moduleSizePanel.Margin = new Padding(8);
        moduleSizePanel.Name = ResourceLookup.GetString(1844426535);
        moduleSizePanel.Size = new Size(71, 34);
        moduleSizePanel.TabIndex = 80;
        // 
        // moduleSizeUpDown
        // 
        moduleSizeUpDown.Location = new Point(0, 13);
        moduleSizeUpDown.Maximum = new decimal(new int[] { 8, 0, 0, 0 });
        moduleSizeUpDown.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
        moduleSizeUpDown.Name = ResourceLookup.GetString(1844426588);
        moduleSizeUpDown.Size = new Size(71, 21);
        moduleSizeUpDown.TabIndex = 1;
        moduleSizeUpDown.TextAlign = HorizontalAlignment.Center;
        moduleSizeUpDown.Value = new decimal(new int[] { 8, 0, 0, 0 });
        moduleSizeUpDown.ValueChanged += new EventHandler(OnFormatChanged);
        // 
        // moduleSizeLabel
        // 
        moduleSizeLabel.AutoSize = true;
        moduleSizeLabel.Location = new Point(-3, -1);
        moduleSizeLabel.Name = ResourceLookup.GetString(1844426569);
        moduleSizeLabel.Size = new Size(50, 13);
        moduleSizeLabel.TabIndex = 0;
        moduleSizeLabel.Text = ResourceLookup.GetString(1844426623);
        // 
        // segmentsPanel
        // 
        segmentsPanel.Controls.Add(segmentsUpDown);
        segmentsPanel.Controls.Add(segmentsLabel);
        segmentsPanel.Location = new Point(95, 58);
        segmentsPanel.Margin = new Padding(8);
        segmentsPanel.Name = ResourceLookup.GetString(1844426606);
        segmentsPanel.Size = new Size(71, 34);
        segmentsPanel.TabIndex = 62;
        // 
        // segmentsUpDown
        // 
        segmentsUpDown.Increment = new decimal(new int[] { 2, 0, 0, 0 });
        segmentsUpDown.Location = new Point(0, 13);
        segmentsUpDown.Maximum = new decimal(new int[] { 22, 0, 0, 0 });
        segmentsUpDown.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
        segmentsUpDown.Name = ResourceLookup.GetString(1844426374);
        segmentsUpDown.Size = new Size(71, 21);
        segmentsUpDown.TabIndex = 1;
        segmentsUpDown.TextAlign = HorizontalAlignment.Center;
        segmentsUpDown.Value = new decimal(new int[] { 4, 0, 0, 0 });
        segmentsUpDown.ValueChanged += new EventHandler(OnFormatChanged);
        // 
        // segmentsLabel
        // 
        segmentsLabel.AutoSize = true;
        segmentsLabel.Location = new Point(-3, -1);
        segmentsLabel.Name = ResourceLookup.GetString(1844426430);
        segmentsLabel.Size = new Size(76, 13);
        segmentsLabel.TabIndex = 0;
        segmentsLabel.Text = ResourceLookup.GetString(1844426412);
        // 
        // fifthDimensionInput
        // 
        fifthDimensionInput.SetCaption(ResourceLookup.GetString(1844426456));
        fifthDimensionInput.Location = new Point(182, 58);
        fifthDimensionInput.Margin = new Padding(8);
        fifthDimensionInput.SetMultiline(false);
        fifthDimensionInput.Name = ResourceLookup.GetString(1844426481);
        fifthDimensionInput.Size = new Size(113, 34);
        fifthDimensionInput.TabIndex = 2;
        fifthDimensionInput.SetAlignment(HorizontalAlignment.Left);
        fifthDimensionInput.SetUnit(ResourceLookup.GetString(1844424120));
        fifthDimensionInput.SetValue(0d);
        fifthDimensionInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // sixthDimensionInput
        // 
        sixthDimensionInput.SetCaption(ResourceLookup.GetString(1844426472));
        sixthDimensionInput.Location = new Point(311, 58);
        sixthDimensionInput.Margin = new Padding(8);
        sixthDimensionInput.SetMultiline(false);
        sixthDimensionInput.Name = ResourceLookup.GetString(1844426242);
        sixthDimensionInput.Size = new Size(113, 34);
        sixthDimensionInput.TabIndex = 3;
        sixthDimensionInput.SetAlignment(HorizontalAlignment.Left);
        sixthDimensionInput.SetUnit(ResourceLookup.GetString(1844424120));
        sixthDimensionInput.SetValue(0d);
        sixthDimensionInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // firstModePanel
        // 
        firstModePanel.Controls.Add(firstModeComboBox);
        firstModePanel.Controls.Add(firstModeLabel);
        firstModePanel.Location = new Point(440, 58);
        firstModePanel.Margin = new Padding(8);
        firstModePanel.Name = ResourceLookup.GetString(1844426298);
        firstModePanel.Size = new Size(71, 34);
        firstModePanel.TabIndex = 57;
        // 
        // firstModeComboBox
        // 
        firstModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        firstModeComboBox.FormattingEnabled = true;
        firstModeComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844426320), ResourceLookup.GetString(1844426308), ResourceLookup.GetString(1844426312), ResourceLookup.GetString(1844426364), ResourceLookup.GetString(1844426336) });
        firstModeComboBox.Location = new Point(0, 13);
        firstModeComboBox.Name = ResourceLookup.GetString(1844426132);
        firstModeComboBox.Size = new Size(71, 21);
        firstModeComboBox.TabIndex = 1;
        firstModeComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // firstModeLabel
        // 
        firstModeLabel.AutoSize = true;
        firstModeLabel.Location = new Point(-3, -1);
        firstModeLabel.Name = ResourceLookup.GetString(1844426114);
        firstModeLabel.Size = new Size(37, 13);
        firstModeLabel.TabIndex = 0;
        firstModeLabel.Text = ResourceLookup.GetString(1844426160);
        // 
        // secondCheckDigitCheckBox
        // 
        secondCheckDigitCheckBox.AutoSize = true;
        secondCheckDigitCheckBox.Location = new Point(527, 58);
        secondCheckDigitCheckBox.Margin = new Padding(8);
        secondCheckDigitCheckBox.Name = ResourceLookup.GetString(1844426148);
        secondCheckDigitCheckBox.Size = new Size(88, 17);
        secondCheckDigitCheckBox.TabIndex = 58;
        secondCheckDigitCheckBox.Text = ResourceLookup.GetString(1844426202);
        secondCheckDigitCheckBox.UseVisualStyleBackColor = true;
        secondCheckDigitCheckBox.CheckedChanged += new EventHandler(OnFormatChanged);
        // 
        // rowsPanel
        // 
        rowsPanel.Controls.Add(rowsUpDown);
        rowsPanel.Controls.Add(rowsLabel);
        rowsPanel.Location = new Point(8, 108);
        rowsPanel.Margin = new Padding(8);
        rowsPanel.Name = ResourceLookup.GetString(1844426230);
        rowsPanel.Size = new Size(82, 34);
        rowsPanel.TabIndex = 59;
        // 
        // rowsUpDown
        // 
        rowsUpDown.Location = new Point(0, 13);
        rowsUpDown.Maximum = new decimal(new int[] { 8, 0, 0, 0 });
        rowsUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        rowsUpDown.Name = ResourceLookup.GetString(1844426217);
        rowsUpDown.Size = new Size(79, 21);
        rowsUpDown.TabIndex = 1;
        rowsUpDown.TextAlign = HorizontalAlignment.Center;
        rowsUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        rowsUpDown.ValueChanged += new EventHandler(OnFormatChanged);
        // 
        // rowsLabel
        // 
        rowsLabel.AutoSize = true;
        rowsLabel.Location = new Point(-3, -1);
        rowsLabel.Name = ResourceLookup.GetString(1844425996);
        rowsLabel.Size = new Size(76, 13);
        rowsLabel.TabIndex = 0;
        rowsLabel.Text = ResourceLookup.GetString(1844426034);
        // 
        // columnsPanel
        // 
        columnsPanel.Controls.Add(columnsUpDown);
        columnsPanel.Controls.Add(columnsLabel);
        columnsPanel.Location = new Point(106, 108);
        columnsPanel.Margin = new Padding(8);
        columnsPanel.Name = ResourceLookup.GetString(1844426030);
        columnsPanel.Size = new Size(82, 34);
        columnsPanel.TabIndex = 60;
        // 
        // columnsUpDown
        // 
        columnsUpDown.Location = new Point(0, 13);
        columnsUpDown.Maximum = new decimal(new int[] { 8, 0, 0, 0 });
        columnsUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        columnsUpDown.Name = ResourceLookup.GetString(1844426049);
        columnsUpDown.Size = new Size(79, 21);
        columnsUpDown.TabIndex = 1;
        columnsUpDown.TextAlign = HorizontalAlignment.Center;
        columnsUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        columnsUpDown.ValueChanged += new EventHandler(OnFormatChanged);
        // 
        // columnsLabel
        // 
        columnsLabel.AutoSize = true;
        columnsLabel.Location = new Point(-3, -1);
        columnsLabel.Name = ResourceLookup.GetString(1844426084);
        columnsLabel.Size = new Size(77, 13);
        columnsLabel.TabIndex = 0;
        columnsLabel.Text = ResourceLookup.GetString(1844426090);
        // 
        // marginCheckBox
        // 
        marginCheckBox.AutoSize = true;
        marginCheckBox.Location = new Point(204, 108);
        marginCheckBox.Margin = new Padding(8);
        marginCheckBox.Name = ResourceLookup.GetString(1844425862);
        marginCheckBox.Size = new Size(145, 17);
        marginCheckBox.TabIndex = 72;
        marginCheckBox.Text = ResourceLookup.GetString(1844425900);
        marginCheckBox.UseVisualStyleBackColor = true;
        marginCheckBox.CheckedChanged += new EventHandler(OnMarginChanged);
        // 
        // levelPanel
        // 
        levelPanel.Controls.Add(levelComboBox);
        levelPanel.Controls.Add(levelLabel);
        levelPanel.Location = new Point(365, 108);
        levelPanel.Margin = new Padding(8);
        levelPanel.Name = ResourceLookup.GetString(1844425922);
        levelPanel.Size = new Size(71, 34);
        levelPanel.TabIndex = 56;
        // 
        // levelComboBox
        // 
        levelComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        levelComboBox.FormattingEnabled = true;
        levelComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844425983), ResourceLookup.GetString(1844425966), ResourceLookup.GetString(1844425757) });
        levelComboBox.Location = new Point(0, 13);
        levelComboBox.Name = ResourceLookup.GetString(1844425737);
        levelComboBox.Size = new Size(71, 21);
        levelComboBox.TabIndex = 1;
        levelComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // levelLabel
        // 
        levelLabel.AutoSize = true;
        levelLabel.Location = new Point(-3, -1);
        levelLabel.Name = ResourceLookup.GetString(1844425766);
        levelLabel.Size = new Size(59, 13);
        levelLabel.TabIndex = 0;
        levelLabel.Text = ResourceLookup.GetString(1844425812);
        // 
        // firstStylePanel
        // 
        firstStylePanel.Controls.Add(firstStyleComboBox);
        firstStylePanel.Controls.Add(firstStyleLabel);
        firstStylePanel.Location = new Point(452, 108);
        firstStylePanel.Margin = new Padding(8);
        firstStylePanel.Name = ResourceLookup.GetString(1844425796);
        firstStylePanel.Size = new Size(71, 34);
        firstStylePanel.TabIndex = 65;
        // 
        // firstStyleComboBox
        // 
        firstStyleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        firstStyleComboBox.FormattingEnabled = true;
        firstStyleComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844423784), ResourceLookup.GetString(1844425846), ResourceLookup.GetString(1844425850), ResourceLookup.GetString(1844425838), ResourceLookup.GetString(1844427666), ResourceLookup.GetString(1844427654), ResourceLookup.GetString(1844427658), ResourceLookup.GetString(1844427710) });
        firstStyleComboBox.Location = new Point(0, 13);
        firstStyleComboBox.Name = ResourceLookup.GetString(1844427682);
        firstStyleComboBox.Size = new Size(71, 21);
        firstStyleComboBox.TabIndex = 1;
        firstStyleComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // firstStyleLabel
        // 
        firstStyleLabel.AutoSize = true;
        firstStyleLabel.Location = new Point(-3, -1);
        firstStyleLabel.Name = ResourceLookup.GetString(1844427740);
        firstStyleLabel.Size = new Size(66, 13);
        firstStyleLabel.TabIndex = 0;
        firstStyleLabel.Text = ResourceLookup.GetString(1844427714);
        // 
        // secondStylePanel
        // 
        secondStylePanel.Controls.Add(secondStyleComboBox);
        secondStylePanel.Controls.Add(secondStyleLabel);
        secondStylePanel.Location = new Point(539, 108);
        secondStylePanel.Margin = new Padding(8);
        secondStylePanel.Name = ResourceLookup.GetString(1844427773);
        secondStylePanel.Size = new Size(71, 34);
        secondStylePanel.TabIndex = 66;
        // 
        // secondStyleComboBox
        // 
        secondStyleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        secondStyleComboBox.FormattingEnabled = true;
        secondStyleComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844423784), ResourceLookup.GetString(1844425846), ResourceLookup.GetString(1844425850), ResourceLookup.GetString(1844425838), ResourceLookup.GetString(1844427666), ResourceLookup.GetString(1844427654), ResourceLookup.GetString(1844427658), ResourceLookup.GetString(1844427710) });
        secondStyleComboBox.Location = new Point(0, 13);
        secondStyleComboBox.Name = ResourceLookup.GetString(1844427752);
        secondStyleComboBox.Size = new Size(71, 21);
        secondStyleComboBox.TabIndex = 1;
        secondStyleComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // secondStyleLabel
        // 
        secondStyleLabel.AutoSize = true;
        secondStyleLabel.Location = new Point(-3, -1);
        secondStyleLabel.Name = ResourceLookup.GetString(1844427547);
        secondStyleLabel.Size = new Size(72, 13);
        secondStyleLabel.TabIndex = 0;
        secondStyleLabel.Text = ResourceLookup.GetString(1844427529);
        // 
        // firstTypePanel
        // 
        firstTypePanel.Controls.Add(firstTypeComboBox);
        firstTypePanel.Controls.Add(firstTypeLabel);
        firstTypePanel.Location = new Point(8, 158);
        firstTypePanel.Margin = new Padding(8);
        firstTypePanel.Name = ResourceLookup.GetString(1844427557);
        firstTypePanel.Size = new Size(71, 34);
        firstTypePanel.TabIndex = 3;
        // 
        // firstTypeComboBox
        // 
        firstTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        firstTypeComboBox.FormattingEnabled = true;
        firstTypeComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844427615), ResourceLookup.GetString(1844427591), ResourceLookup.GetString(1844427599), ResourceLookup.GetString(1844427639) });
        firstTypeComboBox.Location = new Point(0, 13);
        firstTypeComboBox.Name = ResourceLookup.GetString(1844427647);
        firstTypeComboBox.Size = new Size(71, 21);
        firstTypeComboBox.TabIndex = 1;
        firstTypeComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // firstTypeLabel
        // 
        firstTypeLabel.AutoSize = true;
        firstTypeLabel.Location = new Point(-3, -1);
        firstTypeLabel.Name = ResourceLookup.GetString(1844427409);
        firstTypeLabel.Size = new Size(61, 13);
        firstTypeLabel.TabIndex = 0;
        firstTypeLabel.Text = ResourceLookup.GetString(1844427398);
        // 
        // secondTypePanel
        // 
        secondTypePanel.Controls.Add(secondTypeComboBox);
        secondTypePanel.Controls.Add(secondTypeLabel);
        secondTypePanel.Location = new Point(95, 158);
        secondTypePanel.Margin = new Padding(8);
        secondTypePanel.Name = ResourceLookup.GetString(1844427440);
        secondTypePanel.Size = new Size(71, 34);
        secondTypePanel.TabIndex = 4;
        // 
        // secondTypeComboBox
        // 
        secondTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        secondTypeComboBox.FormattingEnabled = true;
        secondTypeComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844427615), ResourceLookup.GetString(1844427591), ResourceLookup.GetString(1844427599), ResourceLookup.GetString(1844427639) });
        secondTypeComboBox.Location = new Point(0, 13);
        secondTypeComboBox.Name = ResourceLookup.GetString(1844427433);
        secondTypeComboBox.Size = new Size(71, 21);
        secondTypeComboBox.TabIndex = 1;
        secondTypeComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // secondTypeLabel
        // 
        secondTypeLabel.AutoSize = true;
        secondTypeLabel.Location = new Point(-3, -1);
        secondTypeLabel.Name = ResourceLookup.GetString(1844427458);
        secondTypeLabel.Size = new Size(59, 13);
        secondTypeLabel.TabIndex = 0;
        secondTypeLabel.Text = ResourceLookup.GetString(1844427511);
        // 
        // thirdTypePanel
        // 
        thirdTypePanel.Controls.Add(thirdTypeComboBox);
        thirdTypePanel.Controls.Add(thirdTypeLabel);
        thirdTypePanel.Location = new Point(182, 158);
        thirdTypePanel.Margin = new Padding(8);
        thirdTypePanel.Name = ResourceLookup.GetString(1844427488);
        thirdTypePanel.Size = new Size(71, 34);
        thirdTypePanel.TabIndex = 40;
        // 
        // thirdTypeComboBox
        // 
        thirdTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        thirdTypeComboBox.FormattingEnabled = true;
        thirdTypeComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844427615), ResourceLookup.GetString(1844427591), ResourceLookup.GetString(1844427599), ResourceLookup.GetString(1844427639) });
        thirdTypeComboBox.Location = new Point(0, 13);
        thirdTypeComboBox.Name = ResourceLookup.GetString(1844427285);
        thirdTypeComboBox.Size = new Size(71, 21);
        thirdTypeComboBox.TabIndex = 1;
        thirdTypeComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // thirdTypeLabel
        // 
        thirdTypeLabel.AutoSize = true;
        thirdTypeLabel.Location = new Point(-3, -1);
        thirdTypeLabel.Name = ResourceLookup.GetString(1844427265);
        thirdTypeLabel.Size = new Size(29, 13);
        thirdTypeLabel.TabIndex = 0;
        thirdTypeLabel.Text = ResourceLookup.GetString(1844427319);
        // 
        // countPanel
        // 
        countPanel.Controls.Add(countUpDown);
        countPanel.Controls.Add(countLabel);
        countPanel.Location = new Point(269, 158);
        countPanel.Margin = new Padding(8);
        countPanel.Name = ResourceLookup.GetString(1844427322);
        countPanel.Size = new Size(71, 34);
        countPanel.TabIndex = 41;
        // 
        // countUpDown
        // 
        countUpDown.Location = new Point(0, 13);
        countUpDown.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
        countUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        countUpDown.Name = ResourceLookup.GetString(1844427349);
        countUpDown.Size = new Size(71, 21);
        countUpDown.TabIndex = 1;
        countUpDown.TextAlign = HorizontalAlignment.Center;
        countUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        countUpDown.ValueChanged += new EventHandler(OnFormatChanged);
        // 
        // countLabel
        // 
        countLabel.AutoSize = true;
        countLabel.Location = new Point(-3, -1);
        countLabel.Name = ResourceLookup.GetString(1844427328);
        countLabel.Size = new Size(32, 13);
        countLabel.TabIndex = 0;
        countLabel.Text = ResourceLookup.GetString(1844427382);
        // 
        // firstEncodingPanel
        // 
        firstEncodingPanel.Controls.Add(firstEncodingComboBox);
        firstEncodingPanel.Controls.Add(firstEncodingLabel);
        firstEncodingPanel.Location = new Point(356, 158);
        firstEncodingPanel.Margin = new Padding(8);
        firstEncodingPanel.Name = ResourceLookup.GetString(1844427386);
        firstEncodingPanel.Size = new Size(71, 34);
        firstEncodingPanel.TabIndex = 42;
        // 
        // firstEncodingComboBox
        // 
        firstEncodingComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        firstEncodingComboBox.FormattingEnabled = true;
        firstEncodingComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844427371), ResourceLookup.GetString(1844427167) });
        firstEncodingComboBox.Location = new Point(0, 13);
        firstEncodingComboBox.Name = ResourceLookup.GetString(1844427149);
        firstEncodingComboBox.Size = new Size(71, 21);
        firstEncodingComboBox.TabIndex = 1;
        firstEncodingComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // firstEncodingLabel
        // 
        firstEncodingLabel.AutoSize = true;
        firstEncodingLabel.Location = new Point(-3, -1);
        firstEncodingLabel.Name = ResourceLookup.GetString(1844427174);
        firstEncodingLabel.Size = new Size(54, 13);
        firstEncodingLabel.TabIndex = 0;
        firstEncodingLabel.Text = ResourceLookup.GetString(1844427220);
        // 
        // firstOptionCheckBox
        // 
        firstOptionCheckBox.AutoSize = true;
        firstOptionCheckBox.Location = new Point(443, 158);
        firstOptionCheckBox.Margin = new Padding(8);
        firstOptionCheckBox.Name = ResourceLookup.GetString(1844427204);
        firstOptionCheckBox.Size = new Size(189, 17);
        firstOptionCheckBox.TabIndex = 4;
        firstOptionCheckBox.Text = ResourceLookup.GetString(1844427254);
        firstOptionCheckBox.UseVisualStyleBackColor = true;
        firstOptionCheckBox.CheckedChanged += new EventHandler(OnFormatChanged);
        // 
        // secondOptionCheckBox
        // 
        secondOptionCheckBox.AutoSize = true;
        secondOptionCheckBox.Location = new Point(8, 208);
        secondOptionCheckBox.Margin = new Padding(8);
        secondOptionCheckBox.Name = ResourceLookup.GetString(1844427038);
        secondOptionCheckBox.Size = new Size(153, 17);
        secondOptionCheckBox.TabIndex = 5;
        secondOptionCheckBox.Text = ResourceLookup.GetString(1844427068);
        secondOptionCheckBox.UseVisualStyleBackColor = true;
        secondOptionCheckBox.CheckedChanged += new EventHandler(OnFormatChanged);
        // 
        // thirdOptionCheckBox
        // 
        thirdOptionCheckBox.AutoSize = true;
        thirdOptionCheckBox.Location = new Point(177, 208);
        thirdOptionCheckBox.Margin = new Padding(8);
        thirdOptionCheckBox.Name = ResourceLookup.GetString(1844427102);
        thirdOptionCheckBox.Size = new Size(169, 17);
        thirdOptionCheckBox.TabIndex = 54;
        thirdOptionCheckBox.Text = ResourceLookup.GetString(1844427125);
        thirdOptionCheckBox.UseVisualStyleBackColor = true;
        thirdOptionCheckBox.CheckedChanged += new EventHandler(OnFormatChanged);
        // 
        // fourthOptionCheckBox
        // 
        fourthOptionCheckBox.AutoSize = true;
        fourthOptionCheckBox.Location = new Point(362, 208);
        fourthOptionCheckBox.Margin = new Padding(8);
        fourthOptionCheckBox.Name = ResourceLookup.GetString(1844426902);
        fourthOptionCheckBox.Size = new Size(165, 17);
        fourthOptionCheckBox.TabIndex = 67;
        fourthOptionCheckBox.Text = ResourceLookup.GetString(1844426894);
        fourthOptionCheckBox.UseVisualStyleBackColor = true;
        fourthOptionCheckBox.CheckedChanged += new EventHandler(OnFormatChanged);
        // 
        // microQRVersionPanel
        // 
        microQRVersionPanel.Controls.Add(MicroQRVersionList);
        microQRVersionPanel.Controls.Add(microQRVersionLabel);
        microQRVersionPanel.Location = new Point(543, 208);
        microQRVersionPanel.Margin = new Padding(8);
        microQRVersionPanel.Name = ResourceLookup.GetString(1844426927);
        microQRVersionPanel.Size = new Size(71, 34);
        microQRVersionPanel.TabIndex = 90;
        // 
        // MicroQRVersionList
        // 
        MicroQRVersionList.DropDownStyle = ComboBoxStyle.DropDownList;
        MicroQRVersionList.FormattingEnabled = true;
        MicroQRVersionList.Location = new Point(0, 13);
        MicroQRVersionList.Name = ResourceLookup.GetString(1844426944);
        MicroQRVersionList.Size = new Size(71, 21);
        MicroQRVersionList.TabIndex = 1;
        MicroQRVersionList.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // microQRVersionLabel
        // 
        microQRVersionLabel.AutoSize = true;
        microQRVersionLabel.Location = new Point(-3, -1);
        microQRVersionLabel.Name = ResourceLookup.GetString(1844427001);
        microQRVersionLabel.Size = new Size(46, 13);
        microQRVersionLabel.TabIndex = 0;
        microQRVersionLabel.Text = ResourceLookup.GetString(1844426991);
        // 
        // secondModePanel
        // 
        secondModePanel.Controls.Add(secondModeComboBox);
        secondModePanel.Controls.Add(secondModeLabel);
        secondModePanel.Location = new Point(8, 258);
        secondModePanel.Margin = new Padding(8);
        secondModePanel.Name = ResourceLookup.GetString(1844426782);
        secondModePanel.Size = new Size(71, 34);
        secondModePanel.TabIndex = 6;
        // 
        // secondModeComboBox
        // 
        secondModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        secondModeComboBox.FormattingEnabled = true;
        secondModeComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844426763), ResourceLookup.GetString(1844426815), ResourceLookup.GetString(1844426320) });
        secondModeComboBox.Location = new Point(0, 13);
        secondModeComboBox.Name = ResourceLookup.GetString(1844426787);
        secondModeComboBox.Size = new Size(71, 21);
        secondModeComboBox.TabIndex = 1;
        secondModeComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // secondModeLabel
        // 
        secondModeLabel.AutoSize = true;
        secondModeLabel.Location = new Point(-3, -1);
        secondModeLabel.Name = ResourceLookup.GetString(1844426840);
        secondModeLabel.Size = new Size(37, 13);
        secondModeLabel.TabIndex = 0;
        secondModeLabel.Text = ResourceLookup.GetString(1844426160);
        // 
        // fourthTypePanel
        // 
        fourthTypePanel.Controls.Add(fourthTypeComboBox);
        fourthTypePanel.Controls.Add(fourthTypeLabel);
        fourthTypePanel.Location = new Point(95, 258);
        fourthTypePanel.Margin = new Padding(8);
        fourthTypePanel.Name = ResourceLookup.GetString(1844426829);
        fourthTypePanel.Size = new Size(71, 34);
        fourthTypePanel.TabIndex = 8;
        // 
        // fourthTypeComboBox
        // 
        fourthTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        fourthTypeComboBox.FormattingEnabled = true;
        fourthTypeComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844424066), ResourceLookup.GetString(1844427615), ResourceLookup.GetString(1844427591), ResourceLookup.GetString(1844427599) });
        fourthTypeComboBox.Location = new Point(0, 13);
        fourthTypeComboBox.Name = ResourceLookup.GetString(1844426853);
        fourthTypeComboBox.Size = new Size(71, 21);
        fourthTypeComboBox.TabIndex = 1;
        fourthTypeComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // fourthTypeLabel
        // 
        fourthTypeLabel.AutoSize = true;
        fourthTypeLabel.Location = new Point(-3, -1);
        fourthTypeLabel.Name = ResourceLookup.GetString(1844428701);
        fourthTypeLabel.Size = new Size(58, 13);
        fourthTypeLabel.TabIndex = 0;
        fourthTypeLabel.Text = ResourceLookup.GetString(1844428674);
        // 
        // letterPanel
        // 
        letterPanel.Controls.Add(letterComboBox);
        letterPanel.Controls.Add(letterLabel);
        letterPanel.Location = new Point(182, 258);
        letterPanel.Margin = new Padding(8);
        letterPanel.Name = ResourceLookup.GetString(1844428723);
        letterPanel.Size = new Size(77, 34);
        letterPanel.TabIndex = 53;
        // 
        // letterComboBox
        // 
        letterComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        letterComboBox.FormattingEnabled = true;
        letterComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844428718), ResourceLookup.GetString(1844428754), ResourceLookup.GetString(1844428742), ResourceLookup.GetString(1844428746), ResourceLookup.GetString(1844428798), ResourceLookup.GetString(1844428770), ResourceLookup.GetString(1844428566), ResourceLookup.GetString(1844428570), ResourceLookup.GetString(1844428558), ResourceLookup.GetString(1844428594), ResourceLookup.GetString(1844428582), ResourceLookup.GetString(1844428586), ResourceLookup.GetString(1844428638), ResourceLookup.GetString(1844428610), ResourceLookup.GetString(1844428662), ResourceLookup.GetString(1844428666), ResourceLookup.GetString(1844428654), ResourceLookup.GetString(1844428434), ResourceLookup.GetString(1844428422), ResourceLookup.GetString(1844428426), ResourceLookup.GetString(1844428478), ResourceLookup.GetString(1844428450), ResourceLookup.GetString(1844428502), ResourceLookup.GetString(1844428506), ResourceLookup.GetString(1844428494), ResourceLookup.GetString(1844428530) });
        letterComboBox.Location = new Point(0, 13);
        letterComboBox.Name = ResourceLookup.GetString(1844428518);
        letterComboBox.Size = new Size(77, 21);
        letterComboBox.TabIndex = 1;
        letterComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // letterLabel
        // 
        letterLabel.AutoSize = true;
        letterLabel.Location = new Point(-3, -1);
        letterLabel.Name = ResourceLookup.GetString(1844428305);
        letterLabel.Size = new Size(82, 13);
        letterLabel.TabIndex = 0;
        letterLabel.Text = ResourceLookup.GetString(1844428295);
        // 
        // qrEncodingPanel
        // 
        qrEncodingPanel.Controls.Add(qrEncodingComboBox);
        qrEncodingPanel.Controls.Add(qrEncodingLabel);
        qrEncodingPanel.Location = new Point(275, 258);
        qrEncodingPanel.Margin = new Padding(8);
        qrEncodingPanel.Name = ResourceLookup.GetString(1844428349);
        qrEncodingPanel.Size = new Size(71, 34);
        qrEncodingPanel.TabIndex = 37;
        // 
        // qrEncodingComboBox
        // 
        qrEncodingComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        qrEncodingComboBox.FormattingEnabled = true;
        qrEncodingComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844424066), ResourceLookup.GetString(1844427167), ResourceLookup.GetString(1844428329), ResourceLookup.GetString(1844428356), ResourceLookup.GetString(1844424117) });
        qrEncodingComboBox.Location = new Point(0, 13);
        qrEncodingComboBox.Name = ResourceLookup.GetString(1844428360);
        qrEncodingComboBox.Size = new Size(71, 21);
        qrEncodingComboBox.TabIndex = 1;
        qrEncodingComboBox.SelectedIndexChanged += new EventHandler(OnQRCodeEncodingChanged);
        // 
        // qrEncodingLabel
        // 
        qrEncodingLabel.AutoSize = true;
        qrEncodingLabel.Location = new Point(-3, -1);
        qrEncodingLabel.Name = ResourceLookup.GetString(1844428388);
        qrEncodingLabel.Size = new Size(54, 13);
        qrEncodingLabel.TabIndex = 0;
        qrEncodingLabel.Text = ResourceLookup.GetString(1844427220);
        // 
        // firstSymbologyPanel
        // 
        firstSymbologyPanel.Controls.Add(FirstSymbologyList);
        firstSymbologyPanel.Controls.Add(firstSymbologyLabel);
        firstSymbologyPanel.Location = new Point(362, 258);
        firstSymbologyPanel.Margin = new Padding(8);
        firstSymbologyPanel.Name = ResourceLookup.GetString(1844428394);
        firstSymbologyPanel.Size = new Size(94, 34);
        firstSymbologyPanel.TabIndex = 64;
        // 
        // FirstSymbologyList
        // 
        FirstSymbologyList.DropDownStyle = ComboBoxStyle.DropDownList;
        FirstSymbologyList.DropDownWidth = 100;
        FirstSymbologyList.FormattingEnabled = true;
        FirstSymbologyList.Location = new Point(0, 13);
        FirstSymbologyList.Name = ResourceLookup.GetString(1844428161);
        FirstSymbologyList.Size = new Size(94, 21);
        FirstSymbologyList.TabIndex = 1;
        FirstSymbologyList.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // firstSymbologyLabel
        // 
        firstSymbologyLabel.AutoSize = true;
        firstSymbologyLabel.Location = new Point(-3, -1);
        firstSymbologyLabel.Name = ResourceLookup.GetString(1844428216);
        firstSymbologyLabel.Size = new Size(79, 13);
        firstSymbologyLabel.TabIndex = 0;
        firstSymbologyLabel.Text = ResourceLookup.GetString(1844428206);
        // 
        // firstVersionPanel
        // 
        firstVersionPanel.Controls.Add(firstVersionComboBox);
        firstVersionPanel.Controls.Add(firstVersionLabel);
        firstVersionPanel.Location = new Point(472, 258);
        firstVersionPanel.Margin = new Padding(8);
        firstVersionPanel.Name = ResourceLookup.GetString(1844428251);
        firstVersionPanel.Size = new Size(71, 34);
        firstVersionPanel.TabIndex = 55;
        // 
        // firstVersionComboBox
        // 
        firstVersionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        firstVersionComboBox.FormattingEnabled = true;
        firstVersionComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844424066), ResourceLookup.GetString(1844428287), ResourceLookup.GetString(1844428256), ResourceLookup.GetString(1844428265), ResourceLookup.GetString(1844428050) });
        firstVersionComboBox.Location = new Point(0, 13);
        firstVersionComboBox.Name = ResourceLookup.GetString(1844428059);
        firstVersionComboBox.Size = new Size(71, 21);
        firstVersionComboBox.TabIndex = 1;
        firstVersionComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // firstVersionLabel
        // 
        firstVersionLabel.AutoSize = true;
        firstVersionLabel.Location = new Point(-3, -1);
        firstVersionLabel.Name = ResourceLookup.GetString(1844428095);
        firstVersionLabel.Size = new Size(46, 13);
        firstVersionLabel.TabIndex = 0;
        firstVersionLabel.Text = ResourceLookup.GetString(1844426991);
        // 
        // qrVersionPanel
        // 
        qrVersionPanel.Controls.Add(qrVersionComboBox);
        qrVersionPanel.Controls.Add(qrVersionLabel);
        qrVersionPanel.Location = new Point(559, 258);
        qrVersionPanel.Margin = new Padding(8);
        qrVersionPanel.Name = ResourceLookup.GetString(1844428077);
        qrVersionPanel.Size = new Size(71, 34);
        qrVersionPanel.TabIndex = 38;
        // 
        // qrVersionComboBox
        // 
        qrVersionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        qrVersionComboBox.FormattingEnabled = true;
        qrVersionComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844424066), ResourceLookup.GetString(1844428120), ResourceLookup.GetString(1844428098), ResourceLookup.GetString(1844428148), ResourceLookup.GetString(1844428158), ResourceLookup.GetString(1844428128), ResourceLookup.GetString(1844428138), ResourceLookup.GetString(1844427932), ResourceLookup.GetString(1844427910), ResourceLookup.GetString(1844427912), ResourceLookup.GetString(1844427954), ResourceLookup.GetString(1844427940), ResourceLookup.GetString(1844427950), ResourceLookup.GetString(1844427984), ResourceLookup.GetString(1844427994), ResourceLookup.GetString(1844427980), ResourceLookup.GetString(1844428022), ResourceLookup.GetString(1844428024), ResourceLookup.GetString(1844428002), ResourceLookup.GetString(1844427796), ResourceLookup.GetString(1844427806), ResourceLookup.GetString(1844427776), ResourceLookup.GetString(1844427786), ResourceLookup.GetString(1844427836), ResourceLookup.GetString(1844427814), ResourceLookup.GetString(1844427816), ResourceLookup.GetString(1844427858), ResourceLookup.GetString(1844427844), ResourceLookup.GetString(1844427854), ResourceLookup.GetString(1844427888), ResourceLookup.GetString(1844427898), ResourceLookup.GetString(1844427884), ResourceLookup.GetString(1844413334), ResourceLookup.GetString(1844413336), ResourceLookup.GetString(1844413314), ResourceLookup.GetString(1844413364), ResourceLookup.GetString(1844413374), ResourceLookup.GetString(1844413344), ResourceLookup.GetString(1844413354), ResourceLookup.GetString(1844413404), ResourceLookup.GetString(1844413382) });
        qrVersionComboBox.Location = new Point(0, 13);
        qrVersionComboBox.Name = ResourceLookup.GetString(1844413384);
        qrVersionComboBox.Size = new Size(71, 21);
        qrVersionComboBox.TabIndex = 1;
        qrVersionComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // qrVersionLabel
        // 
        qrVersionLabel.AutoSize = true;
        qrVersionLabel.Location = new Point(-3, -1);
        qrVersionLabel.Name = ResourceLookup.GetString(1844413435);
        qrVersionLabel.Size = new Size(46, 13);
        qrVersionLabel.TabIndex = 0;
        qrVersionLabel.Text = ResourceLookup.GetString(1844426991);
        // 
        // firstCorrectionPanel
        // 
        firstCorrectionPanel.Controls.Add(firstCorrectionComboBox);
        firstCorrectionPanel.Controls.Add(firstCorrectionLabel);
        firstCorrectionPanel.Location = new Point(8, 308);
        firstCorrectionPanel.Margin = new Padding(8);
        firstCorrectionPanel.Name = ResourceLookup.GetString(1844413417);
        firstCorrectionPanel.Size = new Size(88, 34);
        firstCorrectionPanel.TabIndex = 39;
        // 
        // firstCorrectionComboBox
        // 
        firstCorrectionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        firstCorrectionComboBox.FormattingEnabled = true;
        firstCorrectionComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844413208), ResourceLookup.GetString(1844413184), ResourceLookup.GetString(1844413192), ResourceLookup.GetString(1844413232) });
        firstCorrectionComboBox.Location = new Point(0, 13);
        firstCorrectionComboBox.Name = ResourceLookup.GetString(1844413240);
        firstCorrectionComboBox.Size = new Size(88, 21);
        firstCorrectionComboBox.TabIndex = 1;
        firstCorrectionComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // firstCorrectionLabel
        // 
        firstCorrectionLabel.AutoSize = true;
        firstCorrectionLabel.Location = new Point(-3, -1);
        firstCorrectionLabel.Name = ResourceLookup.GetString(1844413231);
        firstCorrectionLabel.Size = new Size(88, 13);
        firstCorrectionLabel.TabIndex = 0;
        firstCorrectionLabel.Text = ResourceLookup.GetString(1844413277);
        // 
        // qrMaskPanel
        // 
        qrMaskPanel.Controls.Add(QRCodeMaskList);
        qrMaskPanel.Controls.Add(qrMaskLabel);
        qrMaskPanel.Location = new Point(112, 308);
        qrMaskPanel.Margin = new Padding(8);
        qrMaskPanel.Name = ResourceLookup.GetString(1844413301);
        qrMaskPanel.Size = new Size(88, 34);
        qrMaskPanel.TabIndex = 92;
        // 
        // QRCodeMaskList
        // 
        QRCodeMaskList.DropDownStyle = ComboBoxStyle.DropDownList;
        QRCodeMaskList.FormattingEnabled = true;
        QRCodeMaskList.Location = new Point(0, 13);
        QRCodeMaskList.Name = ResourceLookup.GetString(1844413285);
        QRCodeMaskList.Size = new Size(88, 21);
        QRCodeMaskList.TabIndex = 1;
        QRCodeMaskList.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // qrMaskLabel
        // 
        qrMaskLabel.AutoSize = true;
        qrMaskLabel.Location = new Point(-3, -1);
        qrMaskLabel.Name = ResourceLookup.GetString(1844413077);
        qrMaskLabel.Size = new Size(35, 13);
        qrMaskLabel.TabIndex = 0;
        qrMaskLabel.Text = ResourceLookup.GetString(1844413083);
        // 
        // secondEncodingPanel
        // 
        secondEncodingPanel.Controls.Add(secondEncodingComboBox);
        secondEncodingPanel.Controls.Add(secondEncodingLabel);
        secondEncodingPanel.Location = new Point(216, 308);
        secondEncodingPanel.Margin = new Padding(8);
        secondEncodingPanel.Name = ResourceLookup.GetString(1844413071);
        secondEncodingPanel.Size = new Size(71, 34);
        secondEncodingPanel.TabIndex = 68;
        // 
        // secondEncodingComboBox
        // 
        secondEncodingComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        secondEncodingComboBox.FormattingEnabled = true;
        secondEncodingComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844424066), ResourceLookup.GetString(1844427167), ResourceLookup.GetString(1844413092), ResourceLookup.GetString(1844413103), ResourceLookup.GetString(1844413144), ResourceLookup.GetString(1844413130), ResourceLookup.GetString(1844413156), ResourceLookup.GetString(1844412944) });
        secondEncodingComboBox.Location = new Point(0, 13);
        secondEncodingComboBox.Name = ResourceLookup.GetString(1844412940);
        secondEncodingComboBox.Size = new Size(71, 21);
        secondEncodingComboBox.TabIndex = 1;
        secondEncodingComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // secondEncodingLabel
        // 
        secondEncodingLabel.AutoSize = true;
        secondEncodingLabel.Location = new Point(-3, -1);
        secondEncodingLabel.Name = ResourceLookup.GetString(1844412985);
        secondEncodingLabel.Size = new Size(54, 13);
        secondEncodingLabel.TabIndex = 0;
        secondEncodingLabel.Text = ResourceLookup.GetString(1844427220);
        // 
        // secondSymbologyPanel
        // 
        secondSymbologyPanel.Controls.Add(SecondSymbologyList);
        secondSymbologyPanel.Controls.Add(secondSymbologyLabel);
        secondSymbologyPanel.Location = new Point(303, 308);
        secondSymbologyPanel.Margin = new Padding(8);
        secondSymbologyPanel.Name = ResourceLookup.GetString(1844412975);
        secondSymbologyPanel.Size = new Size(94, 34);
        secondSymbologyPanel.TabIndex = 71;
        // 
        // SecondSymbologyList
        // 
        SecondSymbologyList.DropDownStyle = ComboBoxStyle.DropDownList;
        SecondSymbologyList.DropDownWidth = 100;
        SecondSymbologyList.FormattingEnabled = true;
        SecondSymbologyList.Location = new Point(0, 13);
        SecondSymbologyList.Name = ResourceLookup.GetString(1844413004);
        SecondSymbologyList.Size = new Size(94, 21);
        SecondSymbologyList.TabIndex = 1;
        SecondSymbologyList.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // secondSymbologyLabel
        // 
        secondSymbologyLabel.AutoSize = true;
        secondSymbologyLabel.Location = new Point(-3, -1);
        secondSymbologyLabel.Name = ResourceLookup.GetString(1844413025);
        secondSymbologyLabel.Size = new Size(79, 13);
        secondSymbologyLabel.TabIndex = 0;
        secondSymbologyLabel.Text = ResourceLookup.GetString(1844428206);
        // 
        // secondVersionPanel
        // 
        secondVersionPanel.Controls.Add(secondVersionComboBox);
        secondVersionPanel.Controls.Add(secondVersionLabel);
        secondVersionPanel.Location = new Point(413, 308);
        secondVersionPanel.Margin = new Padding(8);
        secondVersionPanel.Name = ResourceLookup.GetString(1844412823);
        secondVersionPanel.Size = new Size(71, 34);
        secondVersionPanel.TabIndex = 69;
        // 
        // secondVersionComboBox
        // 
        secondVersionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        secondVersionComboBox.FormattingEnabled = true;
        secondVersionComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844424066), ResourceLookup.GetString(1844428120), ResourceLookup.GetString(1844428098), ResourceLookup.GetString(1844428148), ResourceLookup.GetString(1844428158), ResourceLookup.GetString(1844428128), ResourceLookup.GetString(1844428138), ResourceLookup.GetString(1844427932), ResourceLookup.GetString(1844427910), ResourceLookup.GetString(1844427912), ResourceLookup.GetString(1844427954), ResourceLookup.GetString(1844427940), ResourceLookup.GetString(1844427950), ResourceLookup.GetString(1844427984), ResourceLookup.GetString(1844427994), ResourceLookup.GetString(1844427980), ResourceLookup.GetString(1844428022), ResourceLookup.GetString(1844428024), ResourceLookup.GetString(1844428002), ResourceLookup.GetString(1844427796), ResourceLookup.GetString(1844427806), ResourceLookup.GetString(1844427776), ResourceLookup.GetString(1844427786), ResourceLookup.GetString(1844427836), ResourceLookup.GetString(1844427814), ResourceLookup.GetString(1844427816), ResourceLookup.GetString(1844427858), ResourceLookup.GetString(1844427844), ResourceLookup.GetString(1844427854), ResourceLookup.GetString(1844427888), ResourceLookup.GetString(1844427898), ResourceLookup.GetString(1844427884), ResourceLookup.GetString(1844413334), ResourceLookup.GetString(1844413336), ResourceLookup.GetString(1844413314), ResourceLookup.GetString(1844413364), ResourceLookup.GetString(1844413374), ResourceLookup.GetString(1844413344), ResourceLookup.GetString(1844413354), ResourceLookup.GetString(1844413404), ResourceLookup.GetString(1844413382), ResourceLookup.GetString(1844412803), ResourceLookup.GetString(1844412853), ResourceLookup.GetString(1844412863), ResourceLookup.GetString(1844412833), ResourceLookup.GetString(1844412843), ResourceLookup.GetString(1844412893), ResourceLookup.GetString(1844412871), ResourceLookup.GetString(1844412873), ResourceLookup.GetString(1844412915), ResourceLookup.GetString(1844412901), ResourceLookup.GetString(1844412911), ResourceLookup.GetString(1844412689), ResourceLookup.GetString(1844412699), ResourceLookup.GetString(1844412685), ResourceLookup.GetString(1844412727), ResourceLookup.GetString(1844412729), ResourceLookup.GetString(1844412707), ResourceLookup.GetString(1844412757), ResourceLookup.GetString(1844412767), ResourceLookup.GetString(1844412737), ResourceLookup.GetString(1844412747), ResourceLookup.GetString(1844412797), ResourceLookup.GetString(1844412775), ResourceLookup.GetString(1844412777), ResourceLookup.GetString(1844412563), ResourceLookup.GetString(1844412549), ResourceLookup.GetString(1844412559), ResourceLookup.GetString(1844412593), ResourceLookup.GetString(1844412603), ResourceLookup.GetString(1844412589), ResourceLookup.GetString(1844412631), ResourceLookup.GetString(1844412633), ResourceLookup.GetString(1844412611), ResourceLookup.GetString(1844412661), ResourceLookup.GetString(1844412671), ResourceLookup.GetString(1844412641), ResourceLookup.GetString(1844412651), ResourceLookup.GetString(1844412445), ResourceLookup.GetString(1844412423), ResourceLookup.GetString(1844412425), ResourceLookup.GetString(1844412467), ResourceLookup.GetString(1844412453), ResourceLookup.GetString(1844412463), ResourceLookup.GetString(1844412497) });
        secondVersionComboBox.Location = new Point(0, 13);
        secondVersionComboBox.Name = ResourceLookup.GetString(1844412507);
        secondVersionComboBox.Size = new Size(71, 21);
        secondVersionComboBox.TabIndex = 1;
        secondVersionComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // secondVersionLabel
        // 
        secondVersionLabel.AutoSize = true;
        secondVersionLabel.Location = new Point(-3, -1);
        secondVersionLabel.Name = ResourceLookup.GetString(1844412535);
        secondVersionLabel.Size = new Size(46, 13);
        secondVersionLabel.TabIndex = 0;
        secondVersionLabel.Text = ResourceLookup.GetString(1844426991);
        // 
        // secondCorrectionPanel
        // 
        secondCorrectionPanel.Controls.Add(secondCorrectionComboBox);
        secondCorrectionPanel.Controls.Add(secondCorrectionLabel);
        secondCorrectionPanel.Location = new Point(500, 308);
        secondCorrectionPanel.Margin = new Padding(8);
        secondCorrectionPanel.Name = ResourceLookup.GetString(1844412517);
        secondCorrectionPanel.Size = new Size(88, 34);
        secondCorrectionPanel.TabIndex = 70;
        // 
        // secondCorrectionComboBox
        // 
        secondCorrectionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        secondCorrectionComboBox.FormattingEnabled = true;
        secondCorrectionComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844414357), ResourceLookup.GetString(1844414366), ResourceLookup.GetString(1844414343), ResourceLookup.GetString(1844414344) });
        secondCorrectionComboBox.Location = new Point(0, 13);
        secondCorrectionComboBox.Name = ResourceLookup.GetString(1844414385);
        secondCorrectionComboBox.Size = new Size(88, 21);
        secondCorrectionComboBox.TabIndex = 1;
        secondCorrectionComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // secondCorrectionLabel
        // 
        secondCorrectionLabel.AutoSize = true;
        secondCorrectionLabel.Location = new Point(-3, -1);
        secondCorrectionLabel.Name = ResourceLookup.GetString(1844414369);
        secondCorrectionLabel.Size = new Size(88, 13);
        secondCorrectionLabel.TabIndex = 0;
        secondCorrectionLabel.Text = ResourceLookup.GetString(1844413277);
        // 
        // firstSizesPanel
        // 
        firstSizesPanel.Controls.Add(firstSizesComboBox);
        firstSizesPanel.Controls.Add(firstSizesLabel);
        firstSizesPanel.Location = new Point(8, 358);
        firstSizesPanel.Margin = new Padding(8);
        firstSizesPanel.Name = ResourceLookup.GetString(1844414423);
        firstSizesPanel.Size = new Size(96, 34);
        firstSizesPanel.TabIndex = 46;
        // 
        // firstSizesComboBox
        // 
        firstSizesComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        firstSizesComboBox.FormattingEnabled = true;
        firstSizesComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844424066), ResourceLookup.GetString(1844414412), ResourceLookup.GetString(1844414456), ResourceLookup.GetString(1844414445), ResourceLookup.GetString(1844414233), ResourceLookup.GetString(1844414222), ResourceLookup.GetString(1844414266), ResourceLookup.GetString(1844414255), ResourceLookup.GetString(1844414299), ResourceLookup.GetString(1844414280), ResourceLookup.GetString(1844414333), ResourceLookup.GetString(1844414306), ResourceLookup.GetString(1844414103), ResourceLookup.GetString(1844414084), ResourceLookup.GetString(1844414089), ResourceLookup.GetString(1844414142), ResourceLookup.GetString(1844414115), ResourceLookup.GetString(1844414160), ResourceLookup.GetString(1844414149), ResourceLookup.GetString(1844414154), ResourceLookup.GetString(1844414207), ResourceLookup.GetString(1844414188), ResourceLookup.GetString(1844413969), ResourceLookup.GetString(1844413958), ResourceLookup.GetString(1844413963), ResourceLookup.GetString(1844414010), ResourceLookup.GetString(1844413993), ResourceLookup.GetString(1844414040), ResourceLookup.GetString(1844414031), ResourceLookup.GetString(1844414078), ResourceLookup.GetString(1844414061), ResourceLookup.GetString(1844413852), ResourceLookup.GetString(1844413827), ResourceLookup.GetString(1844413874), ResourceLookup.GetString(1844413857), ResourceLookup.GetString(1844413904), ResourceLookup.GetString(1844413895) });
        firstSizesComboBox.Location = new Point(0, 13);
        firstSizesComboBox.Name = ResourceLookup.GetString(1844413942);
        firstSizesComboBox.Size = new Size(96, 21);
        firstSizesComboBox.TabIndex = 1;
        firstSizesComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // firstSizesLabel
        // 
        firstSizesLabel.AutoSize = true;
        firstSizesLabel.Location = new Point(-3, -1);
        firstSizesLabel.Name = ResourceLookup.GetString(1844413923);
        firstSizesLabel.Size = new Size(45, 13);
        firstSizesLabel.TabIndex = 0;
        firstSizesLabel.Text = ResourceLookup.GetString(1844413713);
        // 
        // errorPercentPanel
        // 
        errorPercentPanel.Controls.Add(errorPercentUpDown);
        errorPercentPanel.Controls.Add(errorPercentLabel);
        errorPercentPanel.Location = new Point(120, 358);
        errorPercentPanel.Margin = new Padding(8);
        errorPercentPanel.Name = ResourceLookup.GetString(1844413703);
        errorPercentPanel.Size = new Size(100, 34);
        errorPercentPanel.TabIndex = 47;
        // 
        // errorPercentUpDown
        // 
        errorPercentUpDown.Location = new Point(0, 13);
        errorPercentUpDown.Maximum = new decimal(new int[] { 95, 0, 0, 0 });
        errorPercentUpDown.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
        errorPercentUpDown.Name = ResourceLookup.GetString(1844413745);
        errorPercentUpDown.Size = new Size(97, 21);
        errorPercentUpDown.TabIndex = 1;
        errorPercentUpDown.TextAlign = HorizontalAlignment.Center;
        errorPercentUpDown.Value = new decimal(new int[] { 23, 0, 0, 0 });
        errorPercentUpDown.ValueChanged += new EventHandler(OnFormatChanged);
        // 
        // errorPercentLabel
        // 
        errorPercentLabel.AutoSize = true;
        errorPercentLabel.Location = new Point(-3, -1);
        errorPercentLabel.Name = ResourceLookup.GetString(1844413731);
        errorPercentLabel.Size = new Size(102, 13);
        errorPercentLabel.TabIndex = 0;
        errorPercentLabel.Text = ResourceLookup.GetString(1844413777);
        // 
        // thirdEncodingPanel
        // 
        thirdEncodingPanel.Controls.Add(thirdEncodingComboBox);
        thirdEncodingPanel.Controls.Add(thirdEncodingLabel);
        thirdEncodingPanel.Location = new Point(236, 358);
        thirdEncodingPanel.Margin = new Padding(8);
        thirdEncodingPanel.Name = ResourceLookup.GetString(1844413771);
        thirdEncodingPanel.Size = new Size(71, 34);
        thirdEncodingPanel.TabIndex = 9;
        // 
        // thirdEncodingComboBox
        // 
        thirdEncodingComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        thirdEncodingComboBox.FormattingEnabled = true;
        thirdEncodingComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844424066), ResourceLookup.GetString(1844427371), ResourceLookup.GetString(1844413807), ResourceLookup.GetString(1844413092), ResourceLookup.GetString(1844413585), ResourceLookup.GetString(1844413575), ResourceLookup.GetString(1844413621) });
        thirdEncodingComboBox.Location = new Point(0, 13);
        thirdEncodingComboBox.Name = ResourceLookup.GetString(1844413627);
        thirdEncodingComboBox.Size = new Size(71, 21);
        thirdEncodingComboBox.TabIndex = 1;
        thirdEncodingComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // thirdEncodingLabel
        // 
        thirdEncodingLabel.AutoSize = true;
        thirdEncodingLabel.Location = new Point(-3, -1);
        thirdEncodingLabel.Name = ResourceLookup.GetString(1844413663);
        thirdEncodingLabel.Size = new Size(54, 13);
        thirdEncodingLabel.TabIndex = 0;
        thirdEncodingLabel.Text = ResourceLookup.GetString(1844427220);
        // 
        // secondSizesPanel
        // 
        secondSizesPanel.Controls.Add(secondSizesComboBox);
        secondSizesPanel.Controls.Add(secondSizesLabel);
        secondSizesPanel.Location = new Point(323, 358);
        secondSizesPanel.Margin = new Padding(8);
        secondSizesPanel.Name = ResourceLookup.GetString(1844413644);
        secondSizesPanel.Size = new Size(101, 34);
        secondSizesPanel.TabIndex = 10;
        // 
        // secondSizesComboBox
        // 
        secondSizesComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        secondSizesComboBox.FormattingEnabled = true;
        secondSizesComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844424066), ResourceLookup.GetString(1844413670), ResourceLookup.GetString(1844413461), ResourceLookup.GetString(1844413466), ResourceLookup.GetString(1844413455), ResourceLookup.GetString(1844413491), ResourceLookup.GetString(1844413472), ResourceLookup.GetString(1844413524), ResourceLookup.GetString(1844413529), ResourceLookup.GetString(1844413518), ResourceLookup.GetString(1844413555), ResourceLookup.GetString(1844413536), ResourceLookup.GetString(1844415381), ResourceLookup.GetString(1844415386), ResourceLookup.GetString(1844415375), ResourceLookup.GetString(1844415420), ResourceLookup.GetString(1844415393), ResourceLookup.GetString(1844415446), ResourceLookup.GetString(1844415451), ResourceLookup.GetString(1844415432), ResourceLookup.GetString(1844415485), ResourceLookup.GetString(1844415458), ResourceLookup.GetString(1844415255), ResourceLookup.GetString(1844415236), ResourceLookup.GetString(1844415241), ResourceLookup.GetString(1844415294), ResourceLookup.GetString(1844415267), ResourceLookup.GetString(1844415312), ResourceLookup.GetString(1844415301), ResourceLookup.GetString(1844415348), ResourceLookup.GetString(1844415355), ResourceLookup.GetString(1844415338), ResourceLookup.GetString(1844415129), ResourceLookup.GetString(1844415112), ResourceLookup.GetString(1844415167), ResourceLookup.GetString(1844415151), ResourceLookup.GetString(1844415199), ResourceLookup.GetString(1844415183), ResourceLookup.GetString(1844415231), ResourceLookup.GetString(1844415215), ResourceLookup.GetString(1844415007), ResourceLookup.GetString(1844414991), ResourceLookup.GetString(1844415039), ResourceLookup.GetString(1844415023) });
        secondSizesComboBox.Location = new Point(0, 13);
        secondSizesComboBox.Name = ResourceLookup.GetString(1844415071);
        secondSizesComboBox.Size = new Size(98, 21);
        secondSizesComboBox.TabIndex = 1;
        secondSizesComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // secondSizesLabel
        // 
        secondSizesLabel.AutoSize = true;
        secondSizesLabel.Location = new Point(-3, -1);
        secondSizesLabel.Name = ResourceLookup.GetString(1844415089);
        secondSizesLabel.Size = new Size(45, 13);
        secondSizesLabel.TabIndex = 0;
        secondSizesLabel.Text = ResourceLookup.GetString(1844413713);
        // 
        // fifthOptionCheckBox
        // 
        fifthOptionCheckBox.AutoSize = true;
        fifthOptionCheckBox.Location = new Point(8, 408);
        fifthOptionCheckBox.Margin = new Padding(8);
        fifthOptionCheckBox.Name = ResourceLookup.GetString(1844415079);
        fifthOptionCheckBox.Size = new Size(199, 17);
        fifthOptionCheckBox.TabIndex = 79;
        fifthOptionCheckBox.Text = ResourceLookup.GetString(1844414875);
        fifthOptionCheckBox.UseVisualStyleBackColor = true;
        fifthOptionCheckBox.CheckedChanged += new EventHandler(OnFormatChanged);
        // 
        // seventhDimensionInput
        // 
        seventhDimensionInput.SetCaption(ResourceLookup.GetString(1844414892));
        seventhDimensionInput.Location = new Point(223, 408);
        seventhDimensionInput.Margin = new Padding(8);
        seventhDimensionInput.SetMultiline(false);
        seventhDimensionInput.Name = ResourceLookup.GetString(1844414943);
        seventhDimensionInput.Size = new Size(113, 34);
        seventhDimensionInput.TabIndex = 6;
        seventhDimensionInput.SetAlignment(HorizontalAlignment.Left);
        seventhDimensionInput.SetUnit(ResourceLookup.GetString(1844424120));
        seventhDimensionInput.SetValue(0d);
        seventhDimensionInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // checkDigitCheckBox
        // 
        checkDigitCheckBox.AutoSize = true;
        checkDigitCheckBox.Location = new Point(352, 408);
        checkDigitCheckBox.Margin = new Padding(8);
        checkDigitCheckBox.Name = ResourceLookup.GetString(1844414923);
        checkDigitCheckBox.Size = new Size(88, 17);
        checkDigitCheckBox.TabIndex = 7;
        checkDigitCheckBox.Text = ResourceLookup.GetString(1844426202);
        checkDigitCheckBox.UseVisualStyleBackColor = true;
        checkDigitCheckBox.CheckedChanged += new EventHandler(OnFormatChanged);
        // 
        // textStyleCheckBox
        // 
        textStyleCheckBox.AutoSize = true;
        textStyleCheckBox.Location = new Point(456, 408);
        textStyleCheckBox.Margin = new Padding(8);
        textStyleCheckBox.Name = ResourceLookup.GetString(1844414945);
        textStyleCheckBox.Size = new Size(148, 17);
        textStyleCheckBox.TabIndex = 73;
        textStyleCheckBox.Text = ResourceLookup.GetString(1844414722);
        textStyleCheckBox.UseVisualStyleBackColor = true;
        textStyleCheckBox.CheckedChanged += new EventHandler(OnTextStyleChanged);
        // 
        // thirdVersionPanel
        // 
        thirdVersionPanel.Controls.Add(thirdVersionComboBox);
        thirdVersionPanel.Controls.Add(thirdVersionLabel);
        thirdVersionPanel.Location = new Point(8, 458);
        thirdVersionPanel.Margin = new Padding(8);
        thirdVersionPanel.Name = ResourceLookup.GetString(1844414755);
        thirdVersionPanel.Size = new Size(71, 34);
        thirdVersionPanel.TabIndex = 52;
        // 
        // thirdVersionComboBox
        // 
        thirdVersionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        thirdVersionComboBox.FormattingEnabled = true;
        thirdVersionComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844424066), ResourceLookup.GetString(1844414791), ResourceLookup.GetString(1844414795), ResourceLookup.GetString(1844414847), ResourceLookup.GetString(1844414819), ResourceLookup.GetString(1844414615), ResourceLookup.GetString(1844414619), ResourceLookup.GetString(1844414607), ResourceLookup.GetString(1844414642), ResourceLookup.GetString(1844414630), ResourceLookup.GetString(1844414634), ResourceLookup.GetString(1844414686), ResourceLookup.GetString(1844414658), ResourceLookup.GetString(1844414710), ResourceLookup.GetString(1844414714), ResourceLookup.GetString(1844414701), ResourceLookup.GetString(1844414480), ResourceLookup.GetString(1844414468), ResourceLookup.GetString(1844414472), ResourceLookup.GetString(1844414524), ResourceLookup.GetString(1844414496), ResourceLookup.GetString(1844414548), ResourceLookup.GetString(1844414552), ResourceLookup.GetString(1844414540), ResourceLookup.GetString(1844414576), ResourceLookup.GetString(1844414587), ResourceLookup.GetString(1844414574), ResourceLookup.GetString(1844416401), ResourceLookup.GetString(1844416389), ResourceLookup.GetString(1844416393), ResourceLookup.GetString(1844416445), ResourceLookup.GetString(1844416417), ResourceLookup.GetString(1844416469), ResourceLookup.GetString(1844416473), ResourceLookup.GetString(1844416461) });
        thirdVersionComboBox.Location = new Point(0, 13);
        thirdVersionComboBox.Name = ResourceLookup.GetString(1844416497);
        thirdVersionComboBox.Size = new Size(71, 21);
        thirdVersionComboBox.TabIndex = 1;
        thirdVersionComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // thirdVersionLabel
        // 
        thirdVersionLabel.AutoSize = true;
        thirdVersionLabel.Location = new Point(-3, -1);
        thirdVersionLabel.Name = ResourceLookup.GetString(1844416277);
        thirdVersionLabel.Size = new Size(46, 13);
        thirdVersionLabel.TabIndex = 0;
        thirdVersionLabel.Text = ResourceLookup.GetString(1844426991);
        // 
        // columnCountPanel
        // 
        columnCountPanel.Controls.Add(columnCountUpDown);
        columnCountPanel.Controls.Add(columnCountLabel);
        columnCountPanel.Location = new Point(95, 458);
        columnCountPanel.Margin = new Padding(8);
        columnCountPanel.Name = ResourceLookup.GetString(1844416283);
        columnCountPanel.Size = new Size(71, 34);
        columnCountPanel.TabIndex = 13;
        // 
        // columnCountUpDown
        // 
        columnCountUpDown.Location = new Point(0, 13);
        columnCountUpDown.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
        columnCountUpDown.Name = ResourceLookup.GetString(1844416306);
        columnCountUpDown.Size = new Size(71, 21);
        columnCountUpDown.TabIndex = 1;
        columnCountUpDown.TextAlign = HorizontalAlignment.Center;
        columnCountUpDown.ValueChanged += new EventHandler(OnFormatChanged);
        // 
        // columnCountLabel
        // 
        columnCountLabel.AutoSize = true;
        columnCountLabel.Location = new Point(-3, -1);
        columnCountLabel.Name = ResourceLookup.GetString(1844416297);
        columnCountLabel.Size = new Size(51, 13);
        columnCountLabel.TabIndex = 0;
        columnCountLabel.Text = ResourceLookup.GetString(1844416351);
        // 
        // rowCountPanel
        // 
        rowCountPanel.Controls.Add(rowCountUpDown);
        rowCountPanel.Controls.Add(rowCountLabel);
        rowCountPanel.Location = new Point(182, 458);
        rowCountPanel.Margin = new Padding(8);
        rowCountPanel.Name = ResourceLookup.GetString(1844416334);
        rowCountPanel.Size = new Size(71, 34);
        rowCountPanel.TabIndex = 14;
        // 
        // rowCountUpDown
        // 
        rowCountUpDown.Location = new Point(0, 13);
        rowCountUpDown.Maximum = new decimal(new int[] { 90, 0, 0, 0 });
        rowCountUpDown.Name = ResourceLookup.GetString(1844416378);
        rowCountUpDown.Size = new Size(71, 21);
        rowCountUpDown.TabIndex = 1;
        rowCountUpDown.TextAlign = HorizontalAlignment.Center;
        rowCountUpDown.ValueChanged += new EventHandler(OnFormatChanged);
        // 
        // rowCountLabel
        // 
        rowCountLabel.AutoSize = true;
        rowCountLabel.Location = new Point(-3, -1);
        rowCountLabel.Name = ResourceLookup.GetString(1844416150);
        rowCountLabel.Size = new Size(37, 13);
        rowCountLabel.TabIndex = 0;
        rowCountLabel.Text = ResourceLookup.GetString(1844416132);
        // 
        // fifthTypePanel
        // 
        fifthTypePanel.Controls.Add(fifthTypeComboBox);
        fifthTypePanel.Controls.Add(fifthTypeLabel);
        fifthTypePanel.Location = new Point(269, 458);
        fifthTypePanel.Margin = new Padding(8);
        fifthTypePanel.Name = ResourceLookup.GetString(1844416136);
        fifthTypePanel.Size = new Size(116, 34);
        fifthTypePanel.TabIndex = 15;
        // 
        // fifthTypeComboBox
        // 
        fifthTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        fifthTypeComboBox.FormattingEnabled = true;
        fifthTypeComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844424066), ResourceLookup.GetString(1844416174), ResourceLookup.GetString(1844427167), ResourceLookup.GetString(1844413092) });
        fifthTypeComboBox.Location = new Point(0, 13);
        fifthTypeComboBox.Name = ResourceLookup.GetString(1844416211);
        fifthTypeComboBox.Size = new Size(116, 21);
        fifthTypeComboBox.TabIndex = 1;
        fifthTypeComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // fifthTypeLabel
        // 
        fifthTypeLabel.AutoSize = true;
        fifthTypeLabel.Location = new Point(-3, -1);
        fifthTypeLabel.Name = ResourceLookup.GetString(1844416241);
        fifthTypeLabel.Size = new Size(94, 13);
        fifthTypeLabel.TabIndex = 0;
        fifthTypeLabel.Text = ResourceLookup.GetString(1844416231);
        // 
        // thirdCorrectionPanel
        // 
        thirdCorrectionPanel.Controls.Add(thirdCorrectionComboBox);
        thirdCorrectionPanel.Controls.Add(thirdCorrectionLabel);
        thirdCorrectionPanel.Location = new Point(401, 458);
        thirdCorrectionPanel.Margin = new Padding(8);
        thirdCorrectionPanel.Name = ResourceLookup.GetString(1844416030);
        thirdCorrectionPanel.Size = new Size(116, 34);
        thirdCorrectionPanel.TabIndex = 16;
        // 
        // thirdCorrectionComboBox
        // 
        thirdCorrectionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        thirdCorrectionComboBox.FormattingEnabled = true;
        thirdCorrectionComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844416061), ResourceLookup.GetString(1844416034), ResourceLookup.GetString(1844416087), ResourceLookup.GetString(1844416068), ResourceLookup.GetString(1844416073), ResourceLookup.GetString(1844416126), ResourceLookup.GetString(1844416099), ResourceLookup.GetString(1844415888), ResourceLookup.GetString(1844415877) });
        thirdCorrectionComboBox.Location = new Point(0, 13);
        thirdCorrectionComboBox.Name = ResourceLookup.GetString(1844415882);
        thirdCorrectionComboBox.Size = new Size(116, 21);
        thirdCorrectionComboBox.TabIndex = 1;
        thirdCorrectionComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // thirdCorrectionLabel
        // 
        thirdCorrectionLabel.AutoSize = true;
        thirdCorrectionLabel.Location = new Point(-3, -1);
        thirdCorrectionLabel.Name = ResourceLookup.GetString(1844415913);
        thirdCorrectionLabel.Size = new Size(88, 13);
        thirdCorrectionLabel.TabIndex = 0;
        thirdCorrectionLabel.Text = ResourceLookup.GetString(1844413277);
        // 
        // sixthOptionCheckBox
        // 
        sixthOptionCheckBox.AutoSize = true;
        sixthOptionCheckBox.Location = new Point(8, 508);
        sixthOptionCheckBox.Margin = new Padding(8);
        sixthOptionCheckBox.Name = ResourceLookup.GetString(1844415967);
        sixthOptionCheckBox.Size = new Size(134, 17);
        sixthOptionCheckBox.TabIndex = 8;
        sixthOptionCheckBox.Text = ResourceLookup.GetString(1844415946);
        sixthOptionCheckBox.UseVisualStyleBackColor = true;
        sixthOptionCheckBox.CheckedChanged += new EventHandler(OnFormatChanged);
        // 
        // fractionPanel
        // 
        fractionPanel.Controls.Add(fractionUpDown);
        fractionPanel.Controls.Add(fractionLabel);
        fractionPanel.Location = new Point(158, 508);
        fractionPanel.Margin = new Padding(8);
        fractionPanel.Name = ResourceLookup.GetString(1844415982);
        fractionPanel.Size = new Size(71, 34);
        fractionPanel.TabIndex = 48;
        // 
        // fractionUpDown
        // 
        fractionUpDown.DecimalPlaces = 2;
        fractionUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        fractionUpDown.Location = new Point(0, 13);
        fractionUpDown.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
        fractionUpDown.Name = ResourceLookup.GetString(1844415768);
        fractionUpDown.Size = new Size(71, 21);
        fractionUpDown.TabIndex = 1;
        fractionUpDown.TextAlign = HorizontalAlignment.Center;
        fractionUpDown.ValueChanged += new EventHandler(OnFormatChanged);
        // 
        // fractionLabel
        // 
        fractionLabel.AutoSize = true;
        fractionLabel.Location = new Point(-3, -1);
        fractionLabel.Name = ResourceLookup.GetString(1844415754);
        fractionLabel.Size = new Size(72, 13);
        fractionLabel.TabIndex = 0;
        fractionLabel.Text = ResourceLookup.GetString(1844415800);
        // 
        // indexPanel
        // 
        indexPanel.Controls.Add(indexUpDown);
        indexPanel.Controls.Add(indexLabel);
        indexPanel.Location = new Point(245, 508);
        indexPanel.Margin = new Padding(8);
        indexPanel.Name = ResourceLookup.GetString(1844415828);
        indexPanel.Size = new Size(82, 34);
        indexPanel.TabIndex = 50;
        // 
        // indexUpDown
        // 
        indexUpDown.Location = new Point(0, 13);
        indexUpDown.Maximum = new decimal(new int[] { 99998, 0, 0, 0 });
        indexUpDown.Name = ResourceLookup.GetString(1844415820);
        indexUpDown.Size = new Size(79, 21);
        indexUpDown.TabIndex = 1;
        indexUpDown.TextAlign = HorizontalAlignment.Center;
        indexUpDown.ValueChanged += new EventHandler(OnFormatChanged);
        // 
        // indexLabel
        // 
        indexLabel.AutoSize = true;
        indexLabel.Location = new Point(-3, -1);
        indexLabel.Name = ResourceLookup.GetString(1844415844);
        indexLabel.Size = new Size(84, 13);
        indexLabel.TabIndex = 0;
        indexLabel.Text = ResourceLookup.GetString(1844415850);
        // 
        // totalPanel
        // 
        totalPanel.Controls.Add(totalUpDown);
        totalPanel.Controls.Add(totalLabel);
        totalPanel.Location = new Point(343, 508);
        totalPanel.Margin = new Padding(8);
        totalPanel.Name = ResourceLookup.GetString(1844415623);
        totalPanel.Size = new Size(82, 34);
        totalPanel.TabIndex = 51;
        // 
        // totalUpDown
        // 
        totalUpDown.Location = new Point(0, 13);
        totalUpDown.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
        totalUpDown.Name = ResourceLookup.GetString(1844415679);
        totalUpDown.Size = new Size(79, 21);
        totalUpDown.TabIndex = 1;
        totalUpDown.TextAlign = HorizontalAlignment.Center;
        totalUpDown.ValueChanged += new EventHandler(OnFormatChanged);
        // 
        // totalLabel
        // 
        totalLabel.AutoSize = true;
        totalLabel.Location = new Point(-3, -1);
        totalLabel.Name = ResourceLookup.GetString(1844415703);
        totalLabel.Size = new Size(85, 13);
        totalLabel.TabIndex = 0;
        totalLabel.Text = ResourceLookup.GetString(1844415685);
        // 
        // idPanel
        // 
        idPanel.Controls.Add(idTextBox);
        idPanel.Controls.Add(idLabel);
        idPanel.Location = new Point(441, 508);
        idPanel.Margin = new Padding(8);
        idPanel.Name = ResourceLookup.GetString(1844415730);
        idPanel.Size = new Size(100, 34);
        idPanel.TabIndex = 49;
        // 
        // idTextBox
        // 
        idTextBox.Location = new Point(0, 13);
        idTextBox.Name = ResourceLookup.GetString(1844415720);
        idTextBox.Size = new Size(92, 21);
        idTextBox.TabIndex = 1;
        idTextBox.TextChanged += new EventHandler(OnFormatChanged);
        // 
        // idLabel
        // 
        idLabel.AutoSize = true;
        idLabel.Location = new Point(-3, -1);
        idLabel.Name = ResourceLookup.GetString(1844415494);
        idLabel.Size = new Size(41, 13);
        idLabel.TabIndex = 0;
        idLabel.Text = ResourceLookup.GetString(1844415540);
        // 
        // eighthDimensionInput
        // 
        eighthDimensionInput.SetCaption(ResourceLookup.GetString(1844415547));
        eighthDimensionInput.Location = new Point(8, 558);
        eighthDimensionInput.Margin = new Padding(8);
        eighthDimensionInput.SetMultiline(false);
        eighthDimensionInput.Name = ResourceLookup.GetString(1844415582);
        eighthDimensionInput.Size = new Size(113, 34);
        eighthDimensionInput.TabIndex = 9;
        eighthDimensionInput.SetAlignment(HorizontalAlignment.Left);
        eighthDimensionInput.SetUnit(ResourceLookup.GetString(1844424120));
        eighthDimensionInput.SetValue(0d);
        eighthDimensionInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // ninthDimensionInput
        // 
        ninthDimensionInput.SetCaption(ResourceLookup.GetString(1844415607));
        ninthDimensionInput.Location = new Point(137, 558);
        ninthDimensionInput.Margin = new Padding(8);
        ninthDimensionInput.SetMultiline(false);
        ninthDimensionInput.Name = ResourceLookup.GetString(1844415595);
        ninthDimensionInput.Size = new Size(113, 34);
        ninthDimensionInput.TabIndex = 10;
        ninthDimensionInput.SetAlignment(HorizontalAlignment.Left);
        ninthDimensionInput.SetUnit(ResourceLookup.GetString(1844424120));
        ninthDimensionInput.SetValue(0d);
        ninthDimensionInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // heightPanel
        // 
        heightPanel.Controls.Add(heightCheckBox);
        heightPanel.Controls.Add(heightUpDown);
        heightPanel.Controls.Add(heightLabel);
        heightPanel.Location = new Point(266, 558);
        heightPanel.Margin = new Padding(8);
        heightPanel.Name = ResourceLookup.GetString(1844417421);
        heightPanel.Size = new Size(101, 34);
        heightPanel.TabIndex = 78;
        // 
        // heightCheckBox
        // 
        heightCheckBox.AutoSize = true;
        heightCheckBox.Location = new Point(8, 16);
        heightCheckBox.Name = ResourceLookup.GetString(1844417446);
        heightCheckBox.Size = new Size(15, 14);
        heightCheckBox.TabIndex = 2;
        heightCheckBox.UseVisualStyleBackColor = true;
        heightCheckBox.CheckedChanged += new EventHandler(OnHeightCheckChanged);
        // 
        // heightUpDown
        // 
        heightUpDown.DecimalPlaces = 2;
        heightUpDown.Enabled = false;
        heightUpDown.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
        heightUpDown.Location = new Point(35, 13);
        heightUpDown.Maximum = new decimal(new int[] { 200, 0, 0, 131072 });
        heightUpDown.Minimum = new decimal(new int[] { 80, 0, 0, 131072 });
        heightUpDown.Name = ResourceLookup.GetString(1844417503);
        heightUpDown.Size = new Size(66, 21);
        heightUpDown.TabIndex = 1;
        heightUpDown.TextAlign = HorizontalAlignment.Center;
        heightUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        heightUpDown.ValueChanged += new EventHandler(OnValueChanged);
        // 
        // heightLabel
        // 
        heightLabel.AutoSize = true;
        heightLabel.Location = new Point(-3, -1);
        heightLabel.Name = ResourceLookup.GetString(1844417520);
        heightLabel.Size = new Size(108, 13);
        heightLabel.TabIndex = 0;
        heightLabel.Text = ResourceLookup.GetString(1844417510);
        // 
        // offsetPanel
        // 
        offsetPanel.Controls.Add(offsetUpDown);
        offsetPanel.Controls.Add(offsetLabel);
        offsetPanel.Location = new Point(383, 558);
        offsetPanel.Margin = new Padding(8);
        offsetPanel.Name = ResourceLookup.GetString(1844417306);
        offsetPanel.Size = new Size(97, 34);
        offsetPanel.TabIndex = 61;
        // 
        // offsetUpDown
        // 
        offsetUpDown.DecimalPlaces = 4;
        offsetUpDown.Increment = new decimal(new int[] { 1, 0, 0, 196608 });
        offsetUpDown.Location = new Point(0, 13);
        offsetUpDown.Minimum = new decimal(new int[] { 100, 0, 0, int.MinValue });
        offsetUpDown.Name = ResourceLookup.GetString(1844417335);
        offsetUpDown.Size = new Size(91, 21);
        offsetUpDown.TabIndex = 1;
        offsetUpDown.TextAlign = HorizontalAlignment.Center;
        offsetUpDown.ValueChanged += new EventHandler(OnFormatChanged);
        // 
        // offsetLabel
        // 
        offsetLabel.AutoSize = true;
        offsetLabel.Location = new Point(-3, -1);
        offsetLabel.Name = ResourceLookup.GetString(1844417324);
        offsetLabel.Size = new Size(99, 13);
        offsetLabel.TabIndex = 0;
        offsetLabel.Text = ResourceLookup.GetString(1844417362);
        // 
        // tenthDimensionInput
        // 
        tenthDimensionInput.SetCaption(ResourceLookup.GetString(1844417396));
        tenthDimensionInput.Location = new Point(496, 558);
        tenthDimensionInput.Margin = new Padding(8);
        tenthDimensionInput.SetMultiline(false);
        tenthDimensionInput.Name = ResourceLookup.GetString(1844417376);
        tenthDimensionInput.Size = new Size(113, 34);
        tenthDimensionInput.TabIndex = 11;
        tenthDimensionInput.SetAlignment(HorizontalAlignment.Left);
        tenthDimensionInput.SetUnit(ResourceLookup.GetString(1844424120));
        tenthDimensionInput.SetValue(0d);
        tenthDimensionInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // seventhOptionCheckBox
        // 
        seventhOptionCheckBox.AutoSize = true;
        seventhOptionCheckBox.Location = new Point(8, 608);
        seventhOptionCheckBox.Margin = new Padding(8);
        seventhOptionCheckBox.Name = ResourceLookup.GetString(1844417181);
        seventhOptionCheckBox.Size = new Size(138, 17);
        seventhOptionCheckBox.TabIndex = 12;
        seventhOptionCheckBox.Text = ResourceLookup.GetString(1844417214);
        seventhOptionCheckBox.UseVisualStyleBackColor = true;
        seventhOptionCheckBox.CheckedChanged += new EventHandler(OnFormatChanged);
        // 
        // guardBarCheckBox
        // 
        guardBarCheckBox.AutoSize = true;
        guardBarCheckBox.Location = new Point(162, 608);
        guardBarCheckBox.Margin = new Padding(8);
        guardBarCheckBox.Name = ResourceLookup.GetString(1844417244);
        guardBarCheckBox.Size = new Size(107, 17);
        guardBarCheckBox.TabIndex = 13;
        guardBarCheckBox.Text = ResourceLookup.GetString(1844417231);
        guardBarCheckBox.UseVisualStyleBackColor = true;
        guardBarCheckBox.CheckedChanged += new EventHandler(OnGuardBarChanged);
        // 
        // guardBarInput
        // 
        guardBarInput.SetCaption(ResourceLookup.GetString(1844417253));
        guardBarInput.Location = new Point(285, 608);
        guardBarInput.Margin = new Padding(8);
        guardBarInput.SetMultiline(false);
        guardBarInput.Name = ResourceLookup.GetString(1844417055);
        guardBarInput.Size = new Size(113, 34);
        guardBarInput.TabIndex = 14;
        guardBarInput.SetAlignment(HorizontalAlignment.Left);
        guardBarInput.SetUnit(ResourceLookup.GetString(1844424120));
        guardBarInput.SetValue(0d);
        guardBarInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // eighthOptionCheckBox
        // 
        eighthOptionCheckBox.AutoSize = true;
        eighthOptionCheckBox.Location = new Point(414, 608);
        eighthOptionCheckBox.Margin = new Padding(8);
        eighthOptionCheckBox.Name = ResourceLookup.GetString(1844417072);
        eighthOptionCheckBox.Size = new Size(167, 17);
        eighthOptionCheckBox.TabIndex = 15;
        eighthOptionCheckBox.Text = ResourceLookup.GetString(1844417117);
        eighthOptionCheckBox.UseVisualStyleBackColor = true;
        eighthOptionCheckBox.CheckedChanged += new EventHandler(OnFormatChanged);
        // 
        // fourthEncodingPanel
        // 
        fourthEncodingPanel.Controls.Add(fourthEncodingComboBox);
        fourthEncodingPanel.Controls.Add(fourthEncodingLabel);
        fourthEncodingPanel.Location = new Point(8, 658);
        fourthEncodingPanel.Margin = new Padding(8);
        fourthEncodingPanel.Name = ResourceLookup.GetString(1844417146);
        fourthEncodingPanel.Size = new Size(71, 34);
        fourthEncodingPanel.TabIndex = 36;
        // 
        // fourthEncodingComboBox
        // 
        fourthEncodingComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        fourthEncodingComboBox.FormattingEnabled = true;
        fourthEncodingComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844416918), ResourceLookup.GetString(1844416900) });
        fourthEncodingComboBox.Location = new Point(0, 13);
        fourthEncodingComboBox.Name = ResourceLookup.GetString(1844416906);
        fourthEncodingComboBox.Size = new Size(71, 21);
        fourthEncodingComboBox.TabIndex = 1;
        fourthEncodingComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // fourthEncodingLabel
        // 
        fourthEncodingLabel.AutoSize = true;
        fourthEncodingLabel.Location = new Point(-3, -1);
        fourthEncodingLabel.Name = ResourceLookup.GetString(1844416934);
        fourthEncodingLabel.Size = new Size(54, 13);
        fourthEncodingLabel.TabIndex = 0;
        fourthEncodingLabel.Text = ResourceLookup.GetString(1844427220);
        // 
        // firstGroupBox
        // 
        firstGroupBox.Controls.Add(firstGroupInput);
        firstGroupBox.Controls.Add(firstGroupPanel);
        firstGroupBox.Location = new Point(92, 655);
        firstGroupBox.Margin = new Padding(5);
        firstGroupBox.Name = ResourceLookup.GetString(1844416980);
        firstGroupBox.Size = new Size(228, 70);
        firstGroupBox.TabIndex = 16;
        firstGroupBox.TabStop = false;
        firstGroupBox.Text = ResourceLookup.GetString(1844416966);
        // 
        // firstGroupInput
        // 
        firstGroupInput.SetCaption(ResourceLookup.GetString(1844417015));
        firstGroupInput.Location = new Point(105, 25);
        firstGroupInput.Margin = new Padding(8);
        firstGroupInput.SetMultiline(false);
        firstGroupInput.Name = ResourceLookup.GetString(1844417001);
        firstGroupInput.Size = new Size(113, 34);
        firstGroupInput.TabIndex = 0;
        firstGroupInput.SetAlignment(HorizontalAlignment.Left);
        firstGroupInput.SetUnit(ResourceLookup.GetString(1844424120));
        firstGroupInput.SetValue(0d);
        firstGroupInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // firstGroupPanel
        // 
        firstGroupPanel.Controls.Add(firstGroupComboBox);
        firstGroupPanel.Controls.Add(firstGroupLabel);
        firstGroupPanel.Location = new Point(9, 25);
        firstGroupPanel.Margin = new Padding(8);
        firstGroupPanel.Name = ResourceLookup.GetString(1844416769);
        firstGroupPanel.Size = new Size(71, 34);
        firstGroupPanel.TabIndex = 37;
        // 
        // firstGroupComboBox
        // 
        firstGroupComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        firstGroupComboBox.DropDownWidth = 120;
        firstGroupComboBox.FormattingEnabled = true;
        firstGroupComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844423784), ResourceLookup.GetString(1844416822), ResourceLookup.GetString(1844416826) });
        firstGroupComboBox.Location = new Point(0, 13);
        firstGroupComboBox.Name = ResourceLookup.GetString(1844416848);
        firstGroupComboBox.Size = new Size(71, 21);
        firstGroupComboBox.TabIndex = 1;
        firstGroupComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // firstGroupLabel
        // 
        firstGroupLabel.AutoSize = true;
        firstGroupLabel.Location = new Point(-3, -1);
        firstGroupLabel.Name = ResourceLookup.GetString(1844416840);
        firstGroupLabel.Size = new Size(35, 13);
        firstGroupLabel.TabIndex = 0;
        firstGroupLabel.Text = ResourceLookup.GetString(1844416894);
        // 
        // addChecksumCheckBox
        // 
        addChecksumCheckBox.AutoSize = true;
        addChecksumCheckBox.Location = new Point(333, 658);
        addChecksumCheckBox.Margin = new Padding(8);
        addChecksumCheckBox.Name = ResourceLookup.GetString(1844416867);
        addChecksumCheckBox.Size = new Size(182, 17);
        addChecksumCheckBox.TabIndex = 17;
        addChecksumCheckBox.Text = ResourceLookup.GetString(1844416664);
        addChecksumCheckBox.UseVisualStyleBackColor = true;
        addChecksumCheckBox.CheckedChanged += new EventHandler(OnAddChecksumChanged);
        // 
        // ninthOptionCheckBox
        // 
        ninthOptionCheckBox.AutoSize = true;
        ninthOptionCheckBox.Location = new Point(8, 738);
        ninthOptionCheckBox.Margin = new Padding(8);
        ninthOptionCheckBox.Name = ResourceLookup.GetString(1844416676);
        ninthOptionCheckBox.Size = new Size(111, 17);
        ninthOptionCheckBox.TabIndex = 18;
        ninthOptionCheckBox.Text = ResourceLookup.GetString(1844416733);
        ninthOptionCheckBox.UseVisualStyleBackColor = true;
        ninthOptionCheckBox.CheckedChanged += new EventHandler(OnFormatChanged);
        // 
        // secondGroupBox
        // 
        secondGroupBox.Controls.Add(secondGroupPanel);
        secondGroupBox.Controls.Add(secondGroupTextPanel);
        secondGroupBox.Controls.Add(secondGroupFirstInput);
        secondGroupBox.Controls.Add(secondGroupSecondInput);
        secondGroupBox.Location = new Point(132, 735);
        secondGroupBox.Margin = new Padding(5);
        secondGroupBox.Name = ResourceLookup.GetString(1844416756);
        secondGroupBox.Padding = new Padding(8);
        secondGroupBox.Size = new Size(263, 113);
        secondGroupBox.TabIndex = 19;
        secondGroupBox.TabStop = false;
        secondGroupBox.Text = ResourceLookup.GetString(1844416743);
        // 
        // secondGroupPanel
        // 
        secondGroupPanel.Controls.Add(secondGroupComboBox);
        secondGroupPanel.Controls.Add(secondGroupLabel);
        secondGroupPanel.Location = new Point(11, 19);
        secondGroupPanel.Margin = new Padding(8);
        secondGroupPanel.Name = ResourceLookup.GetString(1844416528);
        secondGroupPanel.Size = new Size(71, 34);
        secondGroupPanel.TabIndex = 28;
        // 
        // secondGroupComboBox
        // 
        secondGroupComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        secondGroupComboBox.FormattingEnabled = true;
        secondGroupComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844423784), ResourceLookup.GetString(1844416524), ResourceLookup.GetString(1844416562) });
        secondGroupComboBox.Location = new Point(0, 13);
        secondGroupComboBox.Name = ResourceLookup.GetString(1844416544);
        secondGroupComboBox.Size = new Size(71, 21);
        secondGroupComboBox.TabIndex = 1;
        secondGroupComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // secondGroupLabel
        // 
        secondGroupLabel.AutoSize = true;
        secondGroupLabel.Location = new Point(-3, -1);
        secondGroupLabel.Name = ResourceLookup.GetString(1844416604);
        secondGroupLabel.Size = new Size(35, 13);
        secondGroupLabel.TabIndex = 0;
        secondGroupLabel.Text = ResourceLookup.GetString(1844416578);
        // 
        // secondGroupTextPanel
        // 
        secondGroupTextPanel.Controls.Add(secondGroupTextBox);
        secondGroupTextPanel.Controls.Add(secondGroupTextLabel);
        secondGroupTextPanel.Location = new Point(98, 19);
        secondGroupTextPanel.Margin = new Padding(8);
        secondGroupTextPanel.Name = ResourceLookup.GetString(1844416630);
        secondGroupTextPanel.Size = new Size(100, 34);
        secondGroupTextPanel.TabIndex = 29;
        // 
        // secondGroupTextBox
        // 
        secondGroupTextBox.Location = new Point(0, 13);
        secondGroupTextBox.MaxLength = 5;
        secondGroupTextBox.Name = ResourceLookup.GetString(1844416622);
        secondGroupTextBox.Size = new Size(92, 21);
        secondGroupTextBox.TabIndex = 1;
        secondGroupTextBox.TextChanged += new EventHandler(OnFormatChanged);
        // 
        // secondGroupTextLabel
        // 
        secondGroupTextLabel.AutoSize = true;
        secondGroupTextLabel.Location = new Point(-3, -1);
        secondGroupTextLabel.Name = ResourceLookup.GetString(1844418438);
        secondGroupTextLabel.Size = new Size(66, 13);
        secondGroupTextLabel.TabIndex = 0;
        secondGroupTextLabel.Text = ResourceLookup.GetString(1844418484);
        // 
        // secondGroupFirstInput
        // 
        secondGroupFirstInput.SetCaption(ResourceLookup.GetString(1844418470));
        secondGroupFirstInput.Location = new Point(11, 69);
        secondGroupFirstInput.Margin = new Padding(8);
        secondGroupFirstInput.SetMultiline(false);
        secondGroupFirstInput.Name = ResourceLookup.GetString(1844418512);
        secondGroupFirstInput.Size = new Size(113, 34);
        secondGroupFirstInput.TabIndex = 0;
        secondGroupFirstInput.SetAlignment(HorizontalAlignment.Left);
        secondGroupFirstInput.SetUnit(ResourceLookup.GetString(1844424120));
        secondGroupFirstInput.SetValue(0d);
        secondGroupFirstInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // secondGroupSecondInput
        // 
        secondGroupSecondInput.SetCaption(ResourceLookup.GetString(1844418550));
        secondGroupSecondInput.Location = new Point(140, 69);
        secondGroupSecondInput.Margin = new Padding(8);
        secondGroupSecondInput.SetMultiline(false);
        secondGroupSecondInput.Name = ResourceLookup.GetString(1844418528);
        secondGroupSecondInput.Size = new Size(113, 34);
        secondGroupSecondInput.TabIndex = 1;
        secondGroupSecondInput.SetAlignment(HorizontalAlignment.Left);
        secondGroupSecondInput.SetUnit(ResourceLookup.GetString(1844424120));
        secondGroupSecondInput.SetValue(0d);
        secondGroupSecondInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // eleventhDimensionInput
        // 
        eleventhDimensionInput.SetCaption(ResourceLookup.GetString(1844418309));
        eleventhDimensionInput.Location = new Point(408, 738);
        eleventhDimensionInput.Margin = new Padding(8);
        eleventhDimensionInput.SetMultiline(false);
        eleventhDimensionInput.Name = ResourceLookup.GetString(1844418366);
        eleventhDimensionInput.Size = new Size(113, 34);
        eleventhDimensionInput.TabIndex = 43;
        eleventhDimensionInput.SetAlignment(HorizontalAlignment.Left);
        eleventhDimensionInput.SetUnit(ResourceLookup.GetString(1844424120));
        eleventhDimensionInput.SetValue(0d);
        eleventhDimensionInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // twelfthDimensionInput
        // 
        twelfthDimensionInput.SetCaption(ResourceLookup.GetString(1844418347));
        twelfthDimensionInput.Location = new Point(8, 861);
        twelfthDimensionInput.Margin = new Padding(8);
        twelfthDimensionInput.SetMultiline(false);
        twelfthDimensionInput.Name = ResourceLookup.GetString(1844418371);
        twelfthDimensionInput.Size = new Size(113, 34);
        twelfthDimensionInput.TabIndex = 44;
        twelfthDimensionInput.SetAlignment(HorizontalAlignment.Left);
        twelfthDimensionInput.SetUnit(ResourceLookup.GetString(1844424120));
        twelfthDimensionInput.SetValue(0d);
        twelfthDimensionInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // thirteenthDimensionInput
        // 
        thirteenthDimensionInput.SetCaption(ResourceLookup.GetString(1844417396));
        thirteenthDimensionInput.Location = new Point(137, 861);
        thirteenthDimensionInput.Margin = new Padding(8);
        thirteenthDimensionInput.SetMultiline(false);
        thirteenthDimensionInput.Name = ResourceLookup.GetString(1844418431);
        thirteenthDimensionInput.Size = new Size(113, 34);
        thirteenthDimensionInput.TabIndex = 45;
        thirteenthDimensionInput.SetAlignment(HorizontalAlignment.Left);
        thirteenthDimensionInput.SetUnit(ResourceLookup.GetString(1844424120));
        thirteenthDimensionInput.SetValue(0d);
        thirteenthDimensionInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // sixthTypePanel
        // 
        sixthTypePanel.Controls.Add(sixthTypeComboBox);
        sixthTypePanel.Controls.Add(sixthTypeLabel);
        sixthTypePanel.Location = new Point(266, 861);
        sixthTypePanel.Margin = new Padding(8);
        sixthTypePanel.Name = ResourceLookup.GetString(1844418198);
        sixthTypePanel.Size = new Size(71, 34);
        sixthTypePanel.TabIndex = 81;
        // 
        // sixthTypeComboBox
        // 
        sixthTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        sixthTypeComboBox.FormattingEnabled = true;
        sixthTypeComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844423784), ResourceLookup.GetString(1844418191), ResourceLookup.GetString(1844418226), ResourceLookup.GetString(1844418214), ResourceLookup.GetString(1844418216) });
        sixthTypeComboBox.Location = new Point(0, 13);
        sixthTypeComboBox.Name = ResourceLookup.GetString(1844418269);
        sixthTypeComboBox.Size = new Size(71, 21);
        sixthTypeComboBox.TabIndex = 1;
        sixthTypeComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // sixthTypeLabel
        // 
        sixthTypeLabel.AutoSize = true;
        sixthTypeLabel.Location = new Point(-3, -1);
        sixthTypeLabel.Name = ResourceLookup.GetString(1844418294);
        sixthTypeLabel.Size = new Size(71, 13);
        sixthTypeLabel.TabIndex = 0;
        sixthTypeLabel.Text = ResourceLookup.GetString(1844418276);
        // 
        // seventhTypePanel
        // 
        seventhTypePanel.Controls.Add(seventhTypeComboBox);
        seventhTypePanel.Controls.Add(seventhTypeLabel);
        seventhTypePanel.Location = new Point(353, 861);
        seventhTypePanel.Margin = new Padding(8);
        seventhTypePanel.Name = ResourceLookup.GetString(1844418064);
        seventhTypePanel.Size = new Size(71, 34);
        seventhTypePanel.TabIndex = 82;
        // 
        // seventhTypeComboBox
        // 
        seventhTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        seventhTypeComboBox.DropDownWidth = 120;
        seventhTypeComboBox.FormattingEnabled = true;
        seventhTypeComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844423784), ResourceLookup.GetString(1844418057), ResourceLookup.GetString(1844418104), ResourceLookup.GetString(1844418130) });
        seventhTypeComboBox.Location = new Point(0, 13);
        seventhTypeComboBox.Name = ResourceLookup.GetString(1844418164);
        seventhTypeComboBox.Size = new Size(71, 21);
        seventhTypeComboBox.TabIndex = 1;
        seventhTypeComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // seventhTypeLabel
        // 
        seventhTypeLabel.AutoSize = true;
        seventhTypeLabel.Location = new Point(-3, -1);
        seventhTypeLabel.Name = ResourceLookup.GetString(1844418157);
        seventhTypeLabel.Size = new Size(66, 13);
        seventhTypeLabel.TabIndex = 0;
        seventhTypeLabel.Text = ResourceLookup.GetString(1844417939);
        // 
        // firstColorsGroupBox
        // 
        firstColorsGroupBox.Controls.Add(firstColorsFourthPicker);
        firstColorsGroupBox.Controls.Add(firstColorsThirdPicker);
        firstColorsGroupBox.Controls.Add(firstColorsSecondPicker);
        firstColorsGroupBox.Controls.Add(firstColorsFirstPicker);
        firstColorsGroupBox.Location = new Point(3, 906);
        firstColorsGroupBox.Name = ResourceLookup.GetString(1844417935);
        firstColorsGroupBox.Size = new Size(570, 53);
        firstColorsGroupBox.TabIndex = 83;
        firstColorsGroupBox.TabStop = false;
        firstColorsGroupBox.Text = ResourceLookup.GetString(1844417978);
        // 
        // firstColorsFourthPicker
        // 
        firstColorsFourthPicker.BackColor = Color.Transparent;
        firstColorsFourthPicker.SetColor(Color.Empty);
        firstColorsFourthPicker.Location = new Point(443, 20);
        firstColorsFourthPicker.Name = ResourceLookup.GetString(1844418011);
        firstColorsFourthPicker.Size = new Size(117, 23);
        firstColorsFourthPicker.TabIndex = 7;
        firstColorsFourthPicker.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // firstColorsThirdPicker
        // 
        firstColorsThirdPicker.BackColor = Color.Transparent;
        firstColorsThirdPicker.SetColor(Color.Empty);
        firstColorsThirdPicker.Location = new Point(301, 20);
        firstColorsThirdPicker.Name = ResourceLookup.GetString(1844418036);
        firstColorsThirdPicker.Size = new Size(117, 23);
        firstColorsThirdPicker.TabIndex = 6;
        firstColorsThirdPicker.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // firstColorsSecondPicker
        // 
        firstColorsSecondPicker.BackColor = Color.Transparent;
        firstColorsSecondPicker.SetColor(Color.Empty);
        firstColorsSecondPicker.Location = new Point(156, 20);
        firstColorsSecondPicker.Name = ResourceLookup.GetString(1844418021);
        firstColorsSecondPicker.Size = new Size(117, 23);
        firstColorsSecondPicker.TabIndex = 5;
        firstColorsSecondPicker.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // firstColorsFirstPicker
        // 
        firstColorsFirstPicker.BackColor = Color.Transparent;
        firstColorsFirstPicker.SetColor(Color.Empty);
        firstColorsFirstPicker.Location = new Point(11, 20);
        firstColorsFirstPicker.Name = ResourceLookup.GetString(1844417814);
        firstColorsFirstPicker.Size = new Size(117, 23);
        firstColorsFirstPicker.TabIndex = 4;
        firstColorsFirstPicker.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // secondColorsGroupBox
        // 
        secondColorsGroupBox.Controls.Add(secondColorsFourthPicker);
        secondColorsGroupBox.Controls.Add(secondColorsThirdPicker);
        secondColorsGroupBox.Controls.Add(secondColorsSecondPicker);
        secondColorsGroupBox.Controls.Add(secondColorsFirstPicker);
        secondColorsGroupBox.Location = new Point(3, 965);
        secondColorsGroupBox.Name = ResourceLookup.GetString(1844417799);
        secondColorsGroupBox.Size = new Size(570, 53);
        secondColorsGroupBox.TabIndex = 84;
        secondColorsGroupBox.TabStop = false;
        secondColorsGroupBox.Text = ResourceLookup.GetString(1844417842);
        // 
        // secondColorsFourthPicker
        // 
        secondColorsFourthPicker.BackColor = Color.Transparent;
        secondColorsFourthPicker.SetColor(Color.Empty);
        secondColorsFourthPicker.Location = new Point(443, 20);
        secondColorsFourthPicker.Name = ResourceLookup.GetString(1844417875);
        secondColorsFourthPicker.Size = new Size(117, 23);
        secondColorsFourthPicker.TabIndex = 7;
        secondColorsFourthPicker.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // secondColorsThirdPicker
        // 
        secondColorsThirdPicker.BackColor = Color.Transparent;
        secondColorsThirdPicker.SetColor(Color.Empty);
        secondColorsThirdPicker.Location = new Point(301, 20);
        secondColorsThirdPicker.Name = ResourceLookup.GetString(1844417868);
        secondColorsThirdPicker.Size = new Size(117, 23);
        secondColorsThirdPicker.TabIndex = 6;
        secondColorsThirdPicker.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // secondColorsSecondPicker
        // 
        secondColorsSecondPicker.BackColor = Color.Transparent;
        secondColorsSecondPicker.SetColor(Color.Empty);
        secondColorsSecondPicker.Location = new Point(156, 20);
        secondColorsSecondPicker.Name = ResourceLookup.GetString(1844417917);
        secondColorsSecondPicker.Size = new Size(117, 23);
        secondColorsSecondPicker.TabIndex = 5;
        secondColorsSecondPicker.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // secondColorsFirstPicker
        // 
        secondColorsFirstPicker.BackColor = Color.Transparent;
        secondColorsFirstPicker.SetColor(Color.Empty);
        secondColorsFirstPicker.Location = new Point(11, 20);
        secondColorsFirstPicker.Name = ResourceLookup.GetString(1844417902);
        secondColorsFirstPicker.Size = new Size(117, 23);
        secondColorsFirstPicker.TabIndex = 4;
        secondColorsFirstPicker.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // colorValuePanel
        // 
        colorValuePanel.Controls.Add(colorValueUpDown);
        colorValuePanel.Controls.Add(colorValueLabel);
        colorValuePanel.Location = new Point(8, 1029);
        colorValuePanel.Margin = new Padding(8);
        colorValuePanel.Name = ResourceLookup.GetString(1844417695);
        colorValuePanel.Size = new Size(71, 34);
        colorValuePanel.TabIndex = 75;
        // 
        // colorValueUpDown
        // 
        colorValueUpDown.Location = new Point(0, 13);
        colorValueUpDown.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
        colorValueUpDown.Name = ResourceLookup.GetString(1844417679);
        colorValueUpDown.Size = new Size(71, 21);
        colorValueUpDown.TabIndex = 1;
        colorValueUpDown.TextAlign = HorizontalAlignment.Center;
        colorValueUpDown.ValueChanged += new EventHandler(OnColorChanged);
        // 
        // colorValueLabel
        // 
        colorValueLabel.AutoSize = true;
        colorValueLabel.Location = new Point(-3, -1);
        colorValueLabel.Name = ResourceLookup.GetString(1844417727);
        colorValueLabel.Size = new Size(37, 13);
        colorValueLabel.TabIndex = 0;
        colorValueLabel.Text = ResourceLookup.GetString(1844416132);
        // 
        // sizeValuePanel
        // 
        sizeValuePanel.Controls.Add(sizeValueUpDown);
        sizeValuePanel.Controls.Add(sizeValueLabel);
        sizeValuePanel.Location = new Point(95, 1029);
        sizeValuePanel.Margin = new Padding(8);
        sizeValuePanel.Name = ResourceLookup.GetString(1844417709);
        sizeValuePanel.Size = new Size(71, 34);
        sizeValuePanel.TabIndex = 74;
        // 
        // sizeValueUpDown
        // 
        sizeValueUpDown.Location = new Point(0, 13);
        sizeValueUpDown.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
        sizeValueUpDown.Name = ResourceLookup.GetString(1844417757);
        sizeValueUpDown.Size = new Size(71, 21);
        sizeValueUpDown.TabIndex = 1;
        sizeValueUpDown.TextAlign = HorizontalAlignment.Center;
        sizeValueUpDown.ValueChanged += new EventHandler(OnSizeChanged);
        // 
        // sizeValueLabel
        // 
        sizeValueLabel.AutoSize = true;
        sizeValueLabel.Location = new Point(-3, -1);
        sizeValueLabel.Name = ResourceLookup.GetString(1844417741);
        sizeValueLabel.Size = new Size(51, 13);
        sizeValueLabel.TabIndex = 0;
        sizeValueLabel.Text = ResourceLookup.GetString(1844416351);
        // 
        // logoValuePanel
        // 
        logoValuePanel.Controls.Add(logoValueTextBox);
        logoValuePanel.Controls.Add(logoValueLabel);
        logoValuePanel.Location = new Point(182, 1029);
        logoValuePanel.Margin = new Padding(8);
        logoValuePanel.Name = ResourceLookup.GetString(1844417779);
        logoValuePanel.Size = new Size(85, 34);
        logoValuePanel.TabIndex = 76;
        // 
        // logoValueTextBox
        // 
        logoValueTextBox.Location = new Point(0, 13);
        logoValueTextBox.Name = ResourceLookup.GetString(1844417768);
        logoValueTextBox.Size = new Size(80, 21);
        logoValueTextBox.TabIndex = 1;
        logoValueTextBox.TextChanged += new EventHandler(OnLogoChanged);
        // 
        // logoValueLabel
        // 
        logoValueLabel.AutoSize = true;
        logoValueLabel.Location = new Point(-3, -1);
        logoValueLabel.Name = ResourceLookup.GetString(1844417541);
        logoValueLabel.Size = new Size(72, 13);
        logoValueLabel.TabIndex = 0;
        logoValueLabel.Text = ResourceLookup.GetString(1844415800);
        // 
        // unitPanel
        // 
        unitPanel.Controls.Add(unitComboBox);
        unitPanel.Controls.Add(unitLabel);
        unitPanel.Location = new Point(283, 1029);
        unitPanel.Margin = new Padding(8);
        unitPanel.Name = ResourceLookup.GetString(1844417547);
        unitPanel.Size = new Size(85, 34);
        unitPanel.TabIndex = 77;
        // 
        // unitComboBox
        // 
        unitComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        unitComboBox.FormattingEnabled = true;
        unitComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844417570), ResourceLookup.GetString(1844417623) });
        unitComboBox.Location = new Point(0, 13);
        unitComboBox.Name = ResourceLookup.GetString(1844417604);
        unitComboBox.Size = new Size(82, 21);
        unitComboBox.TabIndex = 1;
        unitComboBox.SelectedIndexChanged += new EventHandler(OnUnitChanged);
        // 
        // unitLabel
        // 
        unitLabel.AutoSize = true;
        unitLabel.Location = new Point(-3, -1);
        unitLabel.Name = ResourceLookup.GetString(1844417651);
        unitLabel.Size = new Size(83, 13);
        unitLabel.TabIndex = 0;
        unitLabel.Text = ResourceLookup.GetString(1844417633);
        // 
        // eighthTypePanel
        // 
        eighthTypePanel.Controls.Add(eighthTypeComboBox);
        eighthTypePanel.Controls.Add(eighthTypeLabel);
        eighthTypePanel.Location = new Point(384, 1029);
        eighthTypePanel.Margin = new Padding(8);
        eighthTypePanel.Name = ResourceLookup.GetString(1844419486);
        eighthTypePanel.Size = new Size(85, 34);
        eighthTypePanel.TabIndex = 85;
        // 
        // eighthTypeComboBox
        // 
        eighthTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        eighthTypeComboBox.FormattingEnabled = true;
        eighthTypeComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844419465), ResourceLookup.GetString(1844419505), ResourceLookup.GetString(1844419513), ResourceLookup.GetString(1844419489), ResourceLookup.GetString(1844419498), ResourceLookup.GetString(1844419539), ResourceLookup.GetString(1844419524), ResourceLookup.GetString(1844419534) });
        eighthTypeComboBox.Location = new Point(0, 13);
        eighthTypeComboBox.Name = ResourceLookup.GetString(1844419568);
        eighthTypeComboBox.Size = new Size(82, 21);
        eighthTypeComboBox.TabIndex = 1;
        eighthTypeComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // eighthTypeLabel
        // 
        eighthTypeLabel.AutoSize = true;
        eighthTypeLabel.Location = new Point(-3, -1);
        eighthTypeLabel.Name = ResourceLookup.GetString(1844419555);
        eighthTypeLabel.Size = new Size(41, 13);
        eighthTypeLabel.TabIndex = 0;
        eighthTypeLabel.Text = ResourceLookup.GetString(1844419345);
        // 
        // levelCountPanel
        // 
        levelCountPanel.Controls.Add(levelCountUpDown);
        levelCountPanel.Controls.Add(levelCountLabel);
        levelCountPanel.Location = new Point(485, 1029);
        levelCountPanel.Margin = new Padding(8);
        levelCountPanel.Name = ResourceLookup.GetString(1844419335);
        levelCountPanel.Size = new Size(71, 34);
        levelCountPanel.TabIndex = 86;
        // 
        // levelCountUpDown
        // 
        levelCountUpDown.Location = new Point(0, 13);
        levelCountUpDown.Maximum = new decimal(new int[] { 61, 0, 0, 0 });
        levelCountUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        levelCountUpDown.Name = ResourceLookup.GetString(1844419389);
        levelCountUpDown.Size = new Size(71, 21);
        levelCountUpDown.TabIndex = 1;
        levelCountUpDown.TextAlign = HorizontalAlignment.Center;
        levelCountUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        levelCountUpDown.ValueChanged += new EventHandler(OnFormatChanged);
        // 
        // levelCountLabel
        // 
        levelCountLabel.AutoSize = true;
        levelCountLabel.Location = new Point(-3, -1);
        levelCountLabel.Name = ResourceLookup.GetString(1844419371);
        levelCountLabel.Size = new Size(73, 13);
        levelCountLabel.TabIndex = 0;
        levelCountLabel.Text = ResourceLookup.GetString(1844419417);
        // 
        // firstTextPanel
        // 
        firstTextPanel.Controls.Add(firstTextBox);
        firstTextPanel.Controls.Add(firstTextLabel);
        firstTextPanel.Location = new Point(8, 1079);
        firstTextPanel.Margin = new Padding(8);
        firstTextPanel.Name = ResourceLookup.GetString(1844419444);
        firstTextPanel.Size = new Size(85, 34);
        firstTextPanel.TabIndex = 87;
        // 
        // firstTextBox
        // 
        firstTextBox.Location = new Point(0, 13);
        firstTextBox.Name = ResourceLookup.GetString(1844419424);
        firstTextBox.Size = new Size(80, 21);
        firstTextBox.TabIndex = 1;
        firstTextBox.TextChanged += new EventHandler(OnFormatChanged);
        // 
        // firstTextLabel
        // 
        firstTextLabel.AutoSize = true;
        firstTextLabel.Location = new Point(-3, -1);
        firstTextLabel.Name = ResourceLookup.GetString(1844419228);
        firstTextLabel.Size = new Size(68, 13);
        firstTextLabel.TabIndex = 0;
        firstTextLabel.Text = ResourceLookup.GetString(1844419202);
        // 
        // secondTextPanel
        // 
        secondTextPanel.Controls.Add(secondTextBox);
        secondTextPanel.Controls.Add(secondTextLabel);
        secondTextPanel.Location = new Point(109, 1079);
        secondTextPanel.Margin = new Padding(8);
        secondTextPanel.Name = ResourceLookup.GetString(1844419261);
        secondTextPanel.Size = new Size(85, 34);
        secondTextPanel.TabIndex = 88;
        // 
        // secondTextBox
        // 
        secondTextBox.Location = new Point(0, 13);
        secondTextBox.Name = ResourceLookup.GetString(1844419285);
        secondTextBox.Size = new Size(80, 21);
        secondTextBox.TabIndex = 1;
        secondTextBox.TextChanged += new EventHandler(OnFormatChanged);
        // 
        // secondTextLabel
        // 
        secondTextLabel.AutoSize = true;
        secondTextLabel.Location = new Point(-3, -1);
        secondTextLabel.Name = ResourceLookup.GetString(1844419277);
        secondTextLabel.Size = new Size(55, 13);
        secondTextLabel.TabIndex = 0;
        secondTextLabel.Text = ResourceLookup.GetString(1844419315);
        // 
        // thirdTextPanel
        // 
        thirdTextPanel.Controls.Add(thirdTextBox);
        thirdTextPanel.Controls.Add(thirdTextLabel);
        thirdTextPanel.Location = new Point(210, 1079);
        thirdTextPanel.Margin = new Padding(8);
        thirdTextPanel.Name = ResourceLookup.GetString(1844419308);
        thirdTextPanel.Size = new Size(85, 34);
        thirdTextPanel.TabIndex = 89;
        // 
        // thirdTextBox
        // 
        thirdTextBox.Location = new Point(0, 13);
        thirdTextBox.Name = ResourceLookup.GetString(1844419077);
        thirdTextBox.Size = new Size(80, 21);
        thirdTextBox.TabIndex = 1;
        thirdTextBox.TextChanged += new EventHandler(OnFormatChanged);
        // 
        // thirdTextLabel
        // 
        thirdTextLabel.AutoSize = true;
        thirdTextLabel.Location = new Point(-3, -1);
        thirdTextLabel.Name = ResourceLookup.GetString(1844419134);
        thirdTextLabel.Size = new Size(57, 13);
        thirdTextLabel.TabIndex = 0;
        thirdTextLabel.Text = ResourceLookup.GetString(1844419116);
        // 
        // ultracodeCorrectionPanel
        // 
        ultracodeCorrectionPanel.Controls.Add(UltracodeCorrectionList);
        ultracodeCorrectionPanel.Controls.Add(ultracodeCorrectionLabel);
        ultracodeCorrectionPanel.Location = new Point(311, 1079);
        ultracodeCorrectionPanel.Margin = new Padding(8);
        ultracodeCorrectionPanel.Name = ResourceLookup.GetString(1844419166);
        ultracodeCorrectionPanel.Size = new Size(88, 34);
        ultracodeCorrectionPanel.TabIndex = 91;
        // 
        // UltracodeCorrectionList
        // 
        UltracodeCorrectionList.DropDownStyle = ComboBoxStyle.DropDownList;
        UltracodeCorrectionList.FormattingEnabled = true;
        UltracodeCorrectionList.Location = new Point(0, 13);
        UltracodeCorrectionList.Name = ResourceLookup.GetString(1844419188);
        UltracodeCorrectionList.Size = new Size(88, 21);
        UltracodeCorrectionList.TabIndex = 1;
        UltracodeCorrectionList.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // ultracodeCorrectionLabel
        // 
        ultracodeCorrectionLabel.AutoSize = true;
        ultracodeCorrectionLabel.Location = new Point(-3, -1);
        ultracodeCorrectionLabel.Name = ResourceLookup.GetString(1844419170);
        ultracodeCorrectionLabel.Size = new Size(88, 13);
        ultracodeCorrectionLabel.TabIndex = 0;
        ultracodeCorrectionLabel.Text = ResourceLookup.GetString(1844413277);
        // 
        // thirdGroupBox
        // 
        thirdGroupBox.Controls.Add(thirdGroupFirstInput);
        thirdGroupBox.Controls.Add(thirdGroupSecondInput);
        thirdGroupBox.Controls.Add(thirdGroupThirdInput);
        thirdGroupBox.Location = new Point(5, 1126);
        thirdGroupBox.Margin = new Padding(5);
        thirdGroupBox.Name = ResourceLookup.GetString(1844418960);
        thirdGroupBox.Size = new Size(373, 64);
        thirdGroupBox.TabIndex = 20;
        thirdGroupBox.TabStop = false;
        thirdGroupBox.Text = ResourceLookup.GetString(1844418947);
        // 
        // thirdGroupFirstInput
        // 
        thirdGroupFirstInput.SetCaption(ResourceLookup.GetString(1844419005));
        thirdGroupFirstInput.Location = new Point(9, 20);
        thirdGroupFirstInput.SetMultiline(false);
        thirdGroupFirstInput.Name = ResourceLookup.GetString(1844418986);
        thirdGroupFirstInput.Size = new Size(109, 34);
        thirdGroupFirstInput.TabIndex = 0;
        thirdGroupFirstInput.SetAlignment(HorizontalAlignment.Left);
        thirdGroupFirstInput.SetUnit(ResourceLookup.GetString(1844424120));
        thirdGroupFirstInput.SetValue(0d);
        thirdGroupFirstInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // thirdGroupSecondInput
        // 
        thirdGroupSecondInput.SetCaption(ResourceLookup.GetString(1844419010));
        thirdGroupSecondInput.Location = new Point(133, 20);
        thirdGroupSecondInput.SetMultiline(false);
        thirdGroupSecondInput.Name = ResourceLookup.GetString(1844419061);
        thirdGroupSecondInput.Size = new Size(109, 34);
        thirdGroupSecondInput.TabIndex = 1;
        thirdGroupSecondInput.SetAlignment(HorizontalAlignment.Left);
        thirdGroupSecondInput.SetUnit(ResourceLookup.GetString(1844424120));
        thirdGroupSecondInput.SetValue(0d);
        thirdGroupSecondInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // thirdGroupThirdInput
        // 
        thirdGroupThirdInput.SetCaption(ResourceLookup.GetString(1844419040));
        thirdGroupThirdInput.Location = new Point(257, 20);
        thirdGroupThirdInput.SetMultiline(false);
        thirdGroupThirdInput.Name = ResourceLookup.GetString(1844418838);
        thirdGroupThirdInput.Size = new Size(109, 34);
        thirdGroupThirdInput.TabIndex = 2;
        thirdGroupThirdInput.SetAlignment(HorizontalAlignment.Left);
        thirdGroupThirdInput.SetUnit(ResourceLookup.GetString(1844424120));
        thirdGroupThirdInput.SetValue(0d);
        thirdGroupThirdInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // fourthGroupBox
        // 
        fourthGroupBox.Controls.Add(fourthGroupFourthInput);
        fourthGroupBox.Controls.Add(fourthGroupThirdInput);
        fourthGroupBox.Controls.Add(fourthGroupSecondInput);
        fourthGroupBox.Controls.Add(fourthGroupFirstInput);
        fourthGroupBox.Location = new Point(5, 1200);
        fourthGroupBox.Margin = new Padding(5);
        fourthGroupBox.Name = ResourceLookup.GetString(1844418828);
        fourthGroupBox.Size = new Size(373, 64);
        fourthGroupBox.TabIndex = 63;
        fourthGroupBox.TabStop = false;
        fourthGroupBox.Text = ResourceLookup.GetString(1844418876);
        // 
        // fourthGroupFourthInput
        // 
        fourthGroupFourthInput.SetCaption(ResourceLookup.GetString(1844419040));
        fourthGroupFourthInput.Location = new Point(289, 20);
        fourthGroupFourthInput.SetMultiline(false);
        fourthGroupFourthInput.Name = ResourceLookup.GetString(1844418850);
        fourthGroupFourthInput.Size = new Size(79, 34);
        fourthGroupFourthInput.TabIndex = 3;
        fourthGroupFourthInput.SetAlignment(HorizontalAlignment.Left);
        fourthGroupFourthInput.SetUnit(ResourceLookup.GetString(1844424120));
        fourthGroupFourthInput.SetValue(0d);
        fourthGroupFourthInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // fourthGroupThirdInput
        // 
        fourthGroupThirdInput.SetCaption(ResourceLookup.GetString(1844419010));
        fourthGroupThirdInput.Location = new Point(198, 20);
        fourthGroupThirdInput.SetMultiline(false);
        fourthGroupThirdInput.Name = ResourceLookup.GetString(1844418909);
        fourthGroupThirdInput.Size = new Size(79, 34);
        fourthGroupThirdInput.TabIndex = 2;
        fourthGroupThirdInput.SetAlignment(HorizontalAlignment.Left);
        fourthGroupThirdInput.SetUnit(ResourceLookup.GetString(1844424120));
        fourthGroupThirdInput.SetValue(0d);
        fourthGroupThirdInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // fourthGroupSecondInput
        // 
        fourthGroupSecondInput.SetCaption(ResourceLookup.GetString(1844418893));
        fourthGroupSecondInput.Location = new Point(103, 20);
        fourthGroupSecondInput.SetMultiline(false);
        fourthGroupSecondInput.Name = ResourceLookup.GetString(1844418930);
        fourthGroupSecondInput.Size = new Size(79, 34);
        fourthGroupSecondInput.TabIndex = 1;
        fourthGroupSecondInput.SetAlignment(HorizontalAlignment.Left);
        fourthGroupSecondInput.SetUnit(ResourceLookup.GetString(1844424120));
        fourthGroupSecondInput.SetValue(0d);
        fourthGroupSecondInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // fourthGroupFirstInput
        // 
        fourthGroupFirstInput.SetCaption(ResourceLookup.GetString(1844418924));
        fourthGroupFirstInput.Location = new Point(9, 20);
        fourthGroupFirstInput.SetMultiline(false);
        fourthGroupFirstInput.Name = ResourceLookup.GetString(1844418704);
        fourthGroupFirstInput.Size = new Size(79, 34);
        fourthGroupFirstInput.TabIndex = 0;
        fourthGroupFirstInput.SetAlignment(HorizontalAlignment.Left);
        fourthGroupFirstInput.SetUnit(ResourceLookup.GetString(1844424120));
        fourthGroupFirstInput.SetValue(0d);
        fourthGroupFirstInput.AddTextChangedHandler(new EventHandler(OnFormatChanged));
        // 
        // extraTextBox
        // 
        extraTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        extraTextBox.Location = new Point(662, 56);
        extraTextBox.Multiline = true;
        extraTextBox.Name = ResourceLookup.GetString(1844418689);
        extraTextBox.ScrollBars = ScrollBars.Vertical;
        extraTextBox.Size = new Size(209, 44);
        extraTextBox.TabIndex = 6;
        extraTextBox.TextChanged += new EventHandler(OnFormatChanged);
        // 
        // extraTextLabel
        // 
        extraTextLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        extraTextLabel.AutoSize = true;
        extraTextLabel.Location = new Point(663, 40);
        extraTextLabel.Name = ResourceLookup.GetString(1844418743);
        extraTextLabel.Size = new Size(81, 13);
        extraTextLabel.TabIndex = 5;
        extraTextLabel.Text = ResourceLookup.GetString(1844418724);
        // 
        // symbologyTextBox
        // 
        symbologyTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        symbologyTextBox.Location = new Point(220, 56);
        symbologyTextBox.Name = ResourceLookup.GetString(1844418771);
        symbologyTextBox.Size = new Size(319, 21);
        symbologyTextBox.TabIndex = 3;
        symbologyTextBox.TextChanged += new EventHandler(OnFormatChanged);
        // 
        // symbologyTextLabel
        // 
        symbologyTextLabel.AutoSize = true;
        symbologyTextLabel.Location = new Point(217, 40);
        symbologyTextLabel.Name = ResourceLookup.GetString(1844418753);
        symbologyTextLabel.Size = new Size(88, 13);
        symbologyTextLabel.TabIndex = 2;
        symbologyTextLabel.Text = ResourceLookup.GetString(1844418806);
        // 
        // SampleList
        // 
        SampleList.FormattingEnabled = true;
        SampleList.Location = new Point(11, 31);
        SampleList.Name = ResourceLookup.GetString(1844418797);
        SampleList.Size = new Size(189, 290);
        SampleList.TabIndex = 1;
        SampleList.SelectedIndexChanged += new EventHandler(OnSampleSelected);
        // 
        // sampleListLabel
        // 
        sampleListLabel.AutoSize = true;
        sampleListLabel.Location = new Point(8, 15);
        sampleListLabel.Name = ResourceLookup.GetString(1844418584);
        sampleListLabel.Size = new Size(105, 13);
        sampleListLabel.TabIndex = 0;
        sampleListLabel.Text = ResourceLookup.GetString(1844418573);
        // 
        // mainTabControl
        // 
        mainTabControl.Controls.Add(symbologyTabPage);
        mainTabControl.Controls.Add(appearanceTabPage);
        mainTabControl.Controls.Add(imageTabPage);
        mainTabControl.Dock = DockStyle.Fill;
        mainTabControl.Location = new Point(0, 0);
        mainTabControl.Name = ResourceLookup.GetString(1844418598);
        mainTabControl.SelectedIndex = 0;
        mainTabControl.Size = new Size(903, 595);
        mainTabControl.TabIndex = 0;
        mainTabControl.SelectedIndexChanged += new EventHandler(OnTabSelectionChanged);
        // 
        // imageTabPage
        // 
        imageTabPage.Controls.Add(ArtModuleShapeList);
        imageTabPage.Controls.Add(artModuleShapeLabel);
        imageTabPage.Controls.Add(ArtFinderShapeList);
        imageTabPage.Controls.Add(artFinderShapeLabel);
        imageTabPage.Controls.Add(artSeparator);
        imageTabPage.Controls.Add(browseBarImageButton);
        imageTabPage.Controls.Add(barImageTextBox);
        imageTabPage.Controls.Add(barImageLabel);
        imageTabPage.Controls.Add(logoHeightUpDown);
        imageTabPage.Controls.Add(logoHeightLabel);
        imageTabPage.Controls.Add(logoWidthUpDown);
        imageTabPage.Controls.Add(logoWidthLabel);
        imageTabPage.Controls.Add(logoModeComboBox);
        imageTabPage.Controls.Add(logoModeLabel);
        imageTabPage.Controls.Add(browseLogoButton);
        imageTabPage.Controls.Add(logoImageTextBox);
        imageTabPage.Controls.Add(logoImageLabel);
        imageTabPage.Controls.Add(infoPanel);
        imageTabPage.Controls.Add(barImageSeparator);
        imageTabPage.Controls.Add(logoSeparator);
        imageTabPage.Location = new Point(4, 22);
        imageTabPage.Name = ResourceLookup.GetString(1844418647);
        imageTabPage.Padding = new Padding(3);
        imageTabPage.Size = new Size(895, 569);
        imageTabPage.TabIndex = 5;
        imageTabPage.Text = ResourceLookup.GetString(1844418624);
        imageTabPage.UseVisualStyleBackColor = true;
        // 
        // warningLabel
        // 
        warningLabel.AutoSize = true;
        warningLabel.Font = new Font(ResourceLookup.GetString(1844422558), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        warningLabel.ForeColor = Color.OrangeRed;
        warningLabel.Location = new Point(66, 66);
        warningLabel.Name = ResourceLookup.GetString(1844418668);
        warningLabel.Size = new Size(421, 13);
        warningLabel.TabIndex = 2;
        warningLabel.Text = ResourceLookup.GetString(1844420498);
        // 
        // browseBarImageButton
        // 
        browseBarImageButton.Location = new Point(660, 161);
        browseBarImageButton.Name = ResourceLookup.GetString(1844420597);
        browseBarImageButton.Size = new Size(37, 23);
        browseBarImageButton.TabIndex = 14;
        browseBarImageButton.Text = ResourceLookup.GetString(1844424560);
        browseBarImageButton.UseVisualStyleBackColor = true;
        browseBarImageButton.Click += new EventHandler(OnBrowseBarImage);
        // 
        // barImageTextBox
        // 
        barImageTextBox.Location = new Point(395, 162);
        barImageTextBox.Name = ResourceLookup.GetString(1844420585);
        barImageTextBox.Size = new Size(257, 21);
        barImageTextBox.TabIndex = 13;
        barImageTextBox.TextChanged += new EventHandler(OnFormatChanged);
        // 
        // barImageLabel
        // 
        barImageLabel.AutoSize = true;
        barImageLabel.Location = new Point(392, 145);
        barImageLabel.Name = ResourceLookup.GetString(1844420365);
        barImageLabel.Size = new Size(160, 13);
        barImageLabel.TabIndex = 12;
        barImageLabel.Text = ResourceLookup.GetString(1844420403);
        // 
        // logoHeightUpDown
        // 
        logoHeightUpDown.Increment = new decimal(new int[] { 5, 0, 0, 0 });
        logoHeightUpDown.Location = new Point(254, 212);
        logoHeightUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        logoHeightUpDown.Name = ResourceLookup.GetString(1844420420);
        logoHeightUpDown.Size = new Size(63, 21);
        logoHeightUpDown.TabIndex = 10;
        logoHeightUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        logoHeightUpDown.ValueChanged += new EventHandler(OnFormatChanged);
        // 
        // logoHeightLabel
        // 
        logoHeightLabel.AutoSize = true;
        logoHeightLabel.Location = new Point(251, 195);
        logoHeightLabel.Name = ResourceLookup.GetString(1844420473);
        logoHeightLabel.Size = new Size(70, 13);
        logoHeightLabel.TabIndex = 9;
        logoHeightLabel.Text = ResourceLookup.GetString(1844420463);
        // 
        // logoWidthUpDown
        // 
        logoWidthUpDown.Increment = new decimal(new int[] { 5, 0, 0, 0 });
        logoWidthUpDown.Location = new Point(167, 212);
        logoWidthUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        logoWidthUpDown.Name = ResourceLookup.GetString(1844420250);
        logoWidthUpDown.Size = new Size(63, 21);
        logoWidthUpDown.TabIndex = 8;
        logoWidthUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        logoWidthUpDown.ValueChanged += new EventHandler(OnFormatChanged);
        // 
        // logoWidthLabel
        // 
        logoWidthLabel.AutoSize = true;
        logoWidthLabel.Location = new Point(164, 195);
        logoWidthLabel.Name = ResourceLookup.GetString(1844420282);
        logoWidthLabel.Size = new Size(52, 13);
        logoWidthLabel.TabIndex = 7;
        logoWidthLabel.Text = ResourceLookup.GetString(1844420264);
        // 
        // logoModeComboBox
        // 
        logoModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        logoModeComboBox.FormattingEnabled = true;
        logoModeComboBox.Items.AddRange(new object[] { ResourceLookup.GetString(1844418214), ResourceLookup.GetString(1844418216) });
        logoModeComboBox.Location = new Point(38, 212);
        logoModeComboBox.Name = ResourceLookup.GetString(1844420312);
        logoModeComboBox.Size = new Size(103, 21);
        logoModeComboBox.TabIndex = 6;
        logoModeComboBox.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // logoModeLabel
        // 
        logoModeLabel.AutoSize = true;
        logoModeLabel.Location = new Point(39, 195);
        logoModeLabel.Name = ResourceLookup.GetString(1844420350);
        logoModeLabel.Size = new Size(48, 13);
        logoModeLabel.TabIndex = 5;
        logoModeLabel.Text = ResourceLookup.GetString(1844420332);
        // 
        // browseLogoButton
        // 
        browseLogoButton.Location = new Point(303, 161);
        browseLogoButton.Name = ResourceLookup.GetString(1844420124);
        browseLogoButton.Size = new Size(37, 23);
        browseLogoButton.TabIndex = 4;
        browseLogoButton.Text = ResourceLookup.GetString(1844424560);
        browseLogoButton.UseVisualStyleBackColor = true;
        browseLogoButton.Click += new EventHandler(OnBrowseLogoImage);
        // 
        // logoImageTextBox
        // 
        logoImageTextBox.Location = new Point(38, 162);
        logoImageTextBox.Name = ResourceLookup.GetString(1844420105);
        logoImageTextBox.Size = new Size(257, 21);
        logoImageTextBox.TabIndex = 3;
        logoImageTextBox.TextChanged += new EventHandler(OnFormatChanged);
        // 
        // logoImageLabel
        // 
        logoImageLabel.AutoSize = true;
        logoImageLabel.Location = new Point(35, 145);
        logoImageLabel.Name = ResourceLookup.GetString(1844420135);
        logoImageLabel.Size = new Size(132, 13);
        logoImageLabel.TabIndex = 2;
        logoImageLabel.Text = ResourceLookup.GetString(1844420181);
        // 
        // infoPanel
        // 
        infoPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        infoPanel.BackColor = Color.OldLace;
        infoPanel.Controls.Add(warningLabel);
        infoPanel.Controls.Add(infoTextLabel);
        infoPanel.Controls.Add(infoTitleLabel);
        infoPanel.Location = new Point(11, 15);
        infoPanel.Name = ResourceLookup.GetString(1844420214);
        infoPanel.Size = new Size(712, 87);
        infoPanel.TabIndex = 0;
        // 
        // infoTextLabel
        // 
        infoTextLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        infoTextLabel.AutoEllipsis = true;
        infoTextLabel.Font = new Font(ResourceLookup.GetString(1844422558), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
        infoTextLabel.Location = new Point(10, 23);
        infoTextLabel.Name = ResourceLookup.GetString(1844420219);
        infoTextLabel.Size = new Size(682, 64);
        infoTextLabel.TabIndex = 1;
        infoTextLabel.Text = resources.GetString(ResourceLookup.GetString(1844420201));
        // 
        // infoTitleLabel
        // 
        infoTitleLabel.AutoSize = true;
        infoTitleLabel.Font = new Font(ResourceLookup.GetString(1844422558), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        infoTitleLabel.ForeColor = Color.Sienna;
        infoTitleLabel.Location = new Point(9, 6);
        infoTitleLabel.Name = ResourceLookup.GetString(1844419972);
        infoTitleLabel.Size = new Size(275, 13);
        infoTitleLabel.TabIndex = 0;
        infoTitleLabel.Text = ResourceLookup.GetString(1844419978);
        // 
        // barImageSeparator
        // 
        barImageSeparator.BackColor = Color.Transparent;
        barImageSeparator.SetDarkLineColor(SystemColors.ControlDark);
        barImageSeparator.SetLightLineColor(SystemColors.ControlLightLight);
        barImageSeparator.Location = new Point(376, 121);
        barImageSeparator.Name = ResourceLookup.GetString(1844420056);
        barImageSeparator.Size = new Size(331, 18);
        barImageSeparator.TabIndex = 11;
        barImageSeparator.SetCaption(ResourceLookup.GetString(1844420084));
        // 
        // logoSeparator
        // 
        logoSeparator.BackColor = Color.Transparent;
        logoSeparator.SetDarkLineColor(SystemColors.ControlDark);
        logoSeparator.SetLightLineColor(SystemColors.ControlLightLight);
        logoSeparator.Location = new Point(19, 121);
        logoSeparator.Name = ResourceLookup.GetString(1844419856);
        logoSeparator.Size = new Size(331, 18);
        logoSeparator.TabIndex = 1;
        logoSeparator.SetCaption(ResourceLookup.GetString(1844419852));
        // 
        // statusPanel
        // 
        statusPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        statusPanel.BackColor = Color.Azure;
        statusPanel.Controls.Add(SecondResultLink);
        statusPanel.Controls.Add(statusValueLabel);
        statusPanel.Controls.Add(statusCaptionLabel);
        statusPanel.Controls.Add(displayCheckBox);
        statusPanel.Controls.Add(ModuleSizeInput);
        statusPanel.Controls.Add(resolutionLabel);
        statusPanel.Location = new Point(16, 350);
        statusPanel.Name = ResourceLookup.GetString(1844419896);
        statusPanel.Size = new Size(850, 29);
        statusPanel.TabIndex = 1;
        // 
        // SecondResultLink
        // 
        SecondResultLink.AutoSize = true;
        SecondResultLink.Font = new Font(ResourceLookup.GetString(1844422558), 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        SecondResultLink.Location = new Point(284, 5);
        SecondResultLink.Name = ResourceLookup.GetString(1844419885);
        SecondResultLink.Size = new Size(125, 18);
        SecondResultLink.TabIndex = 11;
        SecondResultLink.TabStop = true;
        SecondResultLink.Text = ResourceLookup.GetString(1844424901);
        SecondResultLink.TextAlign = ContentAlignment.MiddleRight;
        SecondResultLink.Visible = false;
        SecondResultLink.LinkClicked += new LinkLabelLinkClickedEventHandler(OpenSymbologyLink);
        // 
        // statusValueLabel
        // 
        statusValueLabel.AutoSize = true;
        statusValueLabel.Font = new Font(ResourceLookup.GetString(1844422558), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        statusValueLabel.Location = new Point(351, 8);
        statusValueLabel.Name = ResourceLookup.GetString(1844419932);
        statusValueLabel.Size = new Size(38, 13);
        statusValueLabel.TabIndex = 4;
        statusValueLabel.Text = ResourceLookup.GetString(1844419906);
        statusValueLabel.Visible = false;
        // 
        // statusCaptionLabel
        // 
        statusCaptionLabel.AutoSize = true;
        statusCaptionLabel.Font = new Font(ResourceLookup.GetString(1844422558), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        statusCaptionLabel.Location = new Point(266, 8);
        statusCaptionLabel.Name = ResourceLookup.GetString(1844419959);
        statusCaptionLabel.Size = new Size(89, 13);
        statusCaptionLabel.TabIndex = 3;
        statusCaptionLabel.Text = ResourceLookup.GetString(1844419941);
        statusCaptionLabel.Visible = false;
        // 
        // displayCheckBox
        // 
        displayCheckBox.AutoSize = true;
        displayCheckBox.Location = new Point(128, 7);
        displayCheckBox.Name = ResourceLookup.GetString(1844419730);
        displayCheckBox.Size = new Size(130, 17);
        displayCheckBox.TabIndex = 2;
        displayCheckBox.Text = ResourceLookup.GetString(1844419766);
        displayCheckBox.UseVisualStyleBackColor = true;
        displayCheckBox.CheckedChanged += new EventHandler(OnDisplayChanged);
        // 
        // ModuleSizeInput
        // 
        ModuleSizeInput.Increment = new decimal(new int[] { 100, 0, 0, 0 });
        ModuleSizeInput.Location = new Point(41, 4);
        ModuleSizeInput.Maximum = new decimal(new int[] { 2400, 0, 0, 0 });
        ModuleSizeInput.Minimum = new decimal(new int[] { 72, 0, 0, 0 });
        ModuleSizeInput.Name = ResourceLookup.GetString(1844419754);
        ModuleSizeInput.Size = new Size(67, 21);
        ModuleSizeInput.TabIndex = 1;
        ModuleSizeInput.TextAlign = HorizontalAlignment.Center;
        ModuleSizeInput.Value = new decimal(new int[] { 96, 0, 0, 0 });
        ModuleSizeInput.ValueChanged += new EventHandler(OnFormatChanged);
        // 
        // resolutionLabel
        // 
        resolutionLabel.AutoSize = true;
        resolutionLabel.Font = new Font(ResourceLookup.GetString(1844422558), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        resolutionLabel.Location = new Point(4, 7);
        resolutionLabel.Name = ResourceLookup.GetString(1844419807);
        resolutionLabel.Size = new Size(30, 13);
        resolutionLabel.TabIndex = 0;
        resolutionLabel.Text = ResourceLookup.GetString(1844419789);
        // 
        // linkButton
        // 
        linkButton.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        linkButton.BackColor = Color.FromArgb(192, 0, 0);
        linkButton.FlatAppearance.BorderSize = 2;
        linkButton.FlatStyle = FlatStyle.Flat;
        linkButton.Font = new Font(ResourceLookup.GetString(1844422558), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
        linkButton.ForeColor = Color.White;
        linkButton.Location = new Point(16, 380);
        linkButton.Name = ResourceLookup.GetString(1844419824);
        linkButton.Size = new Size(850, 51);
        linkButton.TabIndex = 15;
        linkButton.Text = ResourceLookup.GetString(1844424396);
        linkButton.UseVisualStyleBackColor = false;
        linkButton.Visible = false;
        linkButton.Click += new EventHandler(OnButtonClick);
        // 
        // PreviewBox
        // 
        PreviewBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        PreviewBox.BackColor = Color.FromArgb(171, 173, 179);
        PreviewBox.SetImage(null);
        PreviewBox.Location = new Point(15, 349);
        PreviewBox.Name = ResourceLookup.GetString(1844419810);
        PreviewBox.Padding = new Padding(1);
        PreviewBox.Size = new Size(871, 236);
        PreviewBox.TabIndex = 1;
        // 
        // artSeparator
        // 
        artSeparator.BackColor = Color.Transparent;
        artSeparator.SetDarkLineColor(SystemColors.ControlDark);
        artSeparator.SetLightLineColor(SystemColors.ControlLightLight);
        artSeparator.Location = new Point(19, 250);
        artSeparator.Name = ResourceLookup.GetString(1844419602);
        artSeparator.Size = new Size(331, 18);
        artSeparator.TabIndex = 15;
        artSeparator.SetCaption(ResourceLookup.GetString(1844419598));
        // 
        // ArtFinderShapeList
        // 
        ArtFinderShapeList.DropDownStyle = ComboBoxStyle.DropDownList;
        ArtFinderShapeList.FormattingEnabled = true;
        ArtFinderShapeList.Location = new Point(38, 288);
        ArtFinderShapeList.Name = ResourceLookup.GetString(1844419621);
        ArtFinderShapeList.Size = new Size(103, 21);
        ArtFinderShapeList.TabIndex = 17;
        ArtFinderShapeList.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // artFinderShapeLabel
        // 
        artFinderShapeLabel.AutoSize = true;
        artFinderShapeLabel.Location = new Point(39, 271);
        artFinderShapeLabel.Name = ResourceLookup.GetString(1844419678);
        artFinderShapeLabel.Size = new Size(79, 13);
        artFinderShapeLabel.TabIndex = 16;
        artFinderShapeLabel.Text = ResourceLookup.GetString(1844419660);
        // 
        // ArtModuleShapeList
        // 
        ArtModuleShapeList.DropDownStyle = ComboBoxStyle.DropDownList;
        ArtModuleShapeList.FormattingEnabled = true;
        ArtModuleShapeList.Location = new Point(192, 288);
        ArtModuleShapeList.Name = ResourceLookup.GetString(1844419705);
        ArtModuleShapeList.Size = new Size(148, 21);
        ArtModuleShapeList.TabIndex = 19;
        ArtModuleShapeList.SelectedIndexChanged += new EventHandler(OnFormatChanged);
        // 
        // artModuleShapeLabel
        // 
        artModuleShapeLabel.AutoSize = true;
        artModuleShapeLabel.Location = new Point(193, 271);
        artModuleShapeLabel.Name = ResourceLookup.GetString(1844437906);
        artModuleShapeLabel.Size = new Size(83, 13);
        artModuleShapeLabel.TabIndex = 18;
        artModuleShapeLabel.Text = ResourceLookup.GetString(1844417633);
        // 
        // BarcodeSettingsControl
        // 
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(linkButton);
        this.Controls.Add(statusPanel);
        this.Controls.Add(PreviewBox);
        this.Controls.Add(mainTabControl);
        this.Font = new Font(ResourceLookup.GetString(1844422558), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.Name = ResourceLookup.GetString(1844437888);
        this.Size = new Size(903, 595);
        appearanceTabPage.ResumeLayout(false);
        appearanceTabPage.PerformLayout();
        extraGroupBox.ResumeLayout(false);
        extraGroupBox.PerformLayout();
        rotationGroupBox.ResumeLayout(false);
        rotationGroupBox.PerformLayout();
        symbologyTabPage.ResumeLayout(false);
        symbologyTabPage.PerformLayout();
        sizingPanel.ResumeLayout(false);
        sizingPanel.PerformLayout();
        ((ISupportInitialize)linkIcon).EndInit();
        OptionsPanel.ResumeLayout(false);
        OptionsPanel.PerformLayout();
        ratioPanel.ResumeLayout(false);
        ratioPanel.PerformLayout();
        ((ISupportInitialize)ratioUpDown).EndInit();
        moduleSizePanel.ResumeLayout(false);
        moduleSizePanel.PerformLayout();
        ((ISupportInitialize)moduleSizeUpDown).EndInit();
        segmentsPanel.ResumeLayout(false);
        segmentsPanel.PerformLayout();
        ((ISupportInitialize)segmentsUpDown).EndInit();
        firstModePanel.ResumeLayout(false);
        firstModePanel.PerformLayout();
        rowsPanel.ResumeLayout(false);
        rowsPanel.PerformLayout();
        ((ISupportInitialize)rowsUpDown).EndInit();
        columnsPanel.ResumeLayout(false);
        columnsPanel.PerformLayout();
        ((ISupportInitialize)columnsUpDown).EndInit();
        levelPanel.ResumeLayout(false);
        levelPanel.PerformLayout();
        firstStylePanel.ResumeLayout(false);
        firstStylePanel.PerformLayout();
        secondStylePanel.ResumeLayout(false);
        secondStylePanel.PerformLayout();
        firstTypePanel.ResumeLayout(false);
        firstTypePanel.PerformLayout();
        secondTypePanel.ResumeLayout(false);
        secondTypePanel.PerformLayout();
        thirdTypePanel.ResumeLayout(false);
        thirdTypePanel.PerformLayout();
        countPanel.ResumeLayout(false);
        countPanel.PerformLayout();
        ((ISupportInitialize)countUpDown).EndInit();
        firstEncodingPanel.ResumeLayout(false);
        firstEncodingPanel.PerformLayout();
        microQRVersionPanel.ResumeLayout(false);
        microQRVersionPanel.PerformLayout();
        secondModePanel.ResumeLayout(false);
        secondModePanel.PerformLayout();
        fourthTypePanel.ResumeLayout(false);
        fourthTypePanel.PerformLayout();
        letterPanel.ResumeLayout(false);
        letterPanel.PerformLayout();
        qrEncodingPanel.ResumeLayout(false);
        qrEncodingPanel.PerformLayout();
        firstSymbologyPanel.ResumeLayout(false);
        firstSymbologyPanel.PerformLayout();
        firstVersionPanel.ResumeLayout(false);
        firstVersionPanel.PerformLayout();
        qrVersionPanel.ResumeLayout(false);
        qrVersionPanel.PerformLayout();
        firstCorrectionPanel.ResumeLayout(false);
        firstCorrectionPanel.PerformLayout();
        qrMaskPanel.ResumeLayout(false);
        qrMaskPanel.PerformLayout();
        secondEncodingPanel.ResumeLayout(false);
        secondEncodingPanel.PerformLayout();
        secondSymbologyPanel.ResumeLayout(false);
        secondSymbologyPanel.PerformLayout();
        secondVersionPanel.ResumeLayout(false);
        secondVersionPanel.PerformLayout();
        secondCorrectionPanel.ResumeLayout(false);
        secondCorrectionPanel.PerformLayout();
        firstSizesPanel.ResumeLayout(false);
        firstSizesPanel.PerformLayout();
        errorPercentPanel.ResumeLayout(false);
        errorPercentPanel.PerformLayout();
        ((ISupportInitialize)errorPercentUpDown).EndInit();
        thirdEncodingPanel.ResumeLayout(false);
        thirdEncodingPanel.PerformLayout();
        secondSizesPanel.ResumeLayout(false);
        secondSizesPanel.PerformLayout();
        thirdVersionPanel.ResumeLayout(false);
        thirdVersionPanel.PerformLayout();
        columnCountPanel.ResumeLayout(false);
        columnCountPanel.PerformLayout();
        ((ISupportInitialize)columnCountUpDown).EndInit();
        rowCountPanel.ResumeLayout(false);
        rowCountPanel.PerformLayout();
        ((ISupportInitialize)rowCountUpDown).EndInit();
        fifthTypePanel.ResumeLayout(false);
        fifthTypePanel.PerformLayout();
        thirdCorrectionPanel.ResumeLayout(false);
        thirdCorrectionPanel.PerformLayout();
        fractionPanel.ResumeLayout(false);
        fractionPanel.PerformLayout();
        ((ISupportInitialize)fractionUpDown).EndInit();
        indexPanel.ResumeLayout(false);
        indexPanel.PerformLayout();
        ((ISupportInitialize)indexUpDown).EndInit();
        totalPanel.ResumeLayout(false);
        totalPanel.PerformLayout();
        ((ISupportInitialize)totalUpDown).EndInit();
        idPanel.ResumeLayout(false);
        idPanel.PerformLayout();
        heightPanel.ResumeLayout(false);
        heightPanel.PerformLayout();
        ((ISupportInitialize)heightUpDown).EndInit();
        offsetPanel.ResumeLayout(false);
        offsetPanel.PerformLayout();
        ((ISupportInitialize)offsetUpDown).EndInit();
        fourthEncodingPanel.ResumeLayout(false);
        fourthEncodingPanel.PerformLayout();
        firstGroupBox.ResumeLayout(false);
        firstGroupPanel.ResumeLayout(false);
        firstGroupPanel.PerformLayout();
        secondGroupBox.ResumeLayout(false);
        secondGroupPanel.ResumeLayout(false);
        secondGroupPanel.PerformLayout();
        secondGroupTextPanel.ResumeLayout(false);
        secondGroupTextPanel.PerformLayout();
        sixthTypePanel.ResumeLayout(false);
        sixthTypePanel.PerformLayout();
        seventhTypePanel.ResumeLayout(false);
        seventhTypePanel.PerformLayout();
        firstColorsGroupBox.ResumeLayout(false);
        secondColorsGroupBox.ResumeLayout(false);
        colorValuePanel.ResumeLayout(false);
        colorValuePanel.PerformLayout();
        ((ISupportInitialize)colorValueUpDown).EndInit();
        sizeValuePanel.ResumeLayout(false);
        sizeValuePanel.PerformLayout();
        ((ISupportInitialize)sizeValueUpDown).EndInit();
        logoValuePanel.ResumeLayout(false);
        logoValuePanel.PerformLayout();
        unitPanel.ResumeLayout(false);
        unitPanel.PerformLayout();
        eighthTypePanel.ResumeLayout(false);
        eighthTypePanel.PerformLayout();
        levelCountPanel.ResumeLayout(false);
        levelCountPanel.PerformLayout();
        ((ISupportInitialize)levelCountUpDown).EndInit();
        firstTextPanel.ResumeLayout(false);
        firstTextPanel.PerformLayout();
        secondTextPanel.ResumeLayout(false);
        secondTextPanel.PerformLayout();
        thirdTextPanel.ResumeLayout(false);
        thirdTextPanel.PerformLayout();
        ultracodeCorrectionPanel.ResumeLayout(false);
        ultracodeCorrectionPanel.PerformLayout();
        thirdGroupBox.ResumeLayout(false);
        fourthGroupBox.ResumeLayout(false);
        mainTabControl.ResumeLayout(false);
        imageTabPage.ResumeLayout(false);
        imageTabPage.PerformLayout();
        ((ISupportInitialize)logoHeightUpDown).EndInit();
        ((ISupportInitialize)logoWidthUpDown).EndInit();
        infoPanel.ResumeLayout(false);
        infoPanel.PerformLayout();
        statusPanel.ResumeLayout(false);
        statusPanel.PerformLayout();
        ((ISupportInitialize)ModuleSizeInput).EndInit();
        this.ResumeLayout(false);
    }
}
