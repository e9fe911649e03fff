/*
 * Windows Forms user control that edits one barcode object from the barcode library and shows only
 * the option controls that apply to the symbology being edited. The constructor builds the
 * designer controls and creates a default barcode. It then fills the sample-name combos and the
 * symbology list, and selects the first entry of each option combo. Picking an entry in the
 * symbology list rewrites two link captions, swaps the visible option set through
 * ShowSymbologyOptions, and then pushes the current inputs into the barcode with
 * ApplyInputsToBarcode. SetBarcode works the other way: it stores a caller's barcode and then
 * calls LoadBarcodeToInputs. GetScale and SetScale read and write scaleNumeric.
 */
using System;
using System.Windows.Forms;

using Neodynamic.WinControls.BarcodeProfessional;

internal sealed partial class BarcodeSettingsPanel : UserControl
{
    /// <summary>
    /// The barcode this panel edits. The constructor fills it, so it is non-null until a caller
    /// passes null to SetBarcode, which has no null check.
    /// </summary>
    private BarcodeProfessional barcode;
    private SaveFileDialog saveDialog = new SaveFileDialog();
    /// <summary>
    /// Display names fetched from resources by integer key, in a fixed order. sampleNameCombo binds
    /// to this array itself and sampleSourceCombo binds to a clone of it. Both combos start on
    /// index 0.
    /// </summary>
    private string[] sampleNames = new string[]
    {
        ResourceStrings.LookupString(-1963401821), ResourceStrings.LookupString(-1963401836), ResourceStrings.LookupString(-1963401831), ResourceStrings.LookupString(-1963401844),
        ResourceStrings.LookupString(-1963401744), ResourceStrings.LookupString(-1963401756), ResourceStrings.LookupString(-1963401774), ResourceStrings.LookupString(-1963401788),
        ResourceStrings.LookupString(-1963401930), ResourceStrings.LookupString(-1963401927), ResourceStrings.LookupString(-1963401940), ResourceStrings.LookupString(-1963401953),
        ResourceStrings.LookupString(-1963401982), ResourceStrings.LookupString(-1963401868), ResourceStrings.LookupString(-1963401881), ResourceStrings.LookupString(-1963401898),
        ResourceStrings.LookupString(-1963401913), ResourceStrings.LookupString(-1963401912), ResourceStrings.LookupString(-1963401543), ResourceStrings.LookupString(-1963401558),
        ResourceStrings.LookupString(-1963401573), ResourceStrings.LookupString(-1963401588), ResourceStrings.LookupString(-1963401475), ResourceStrings.LookupString(-1963401490),
        ResourceStrings.LookupString(-1963401505), ResourceStrings.LookupString(-1963401536), ResourceStrings.LookupString(-1963401679), ResourceStrings.LookupString(-1963401694),
        ResourceStrings.LookupString(-1963401709), ResourceStrings.LookupString(-1963401722), ResourceStrings.LookupString(-1963401720), ResourceStrings.LookupString(-1963401605),
        ResourceStrings.LookupString(-1963401618), ResourceStrings.LookupString(-1963401647), ResourceStrings.LookupString(-1963401660), ResourceStrings.LookupString(-1963401289),
        ResourceStrings.LookupString(-1963401286), ResourceStrings.LookupString(-1963401299), ResourceStrings.LookupString(-1963401328), ResourceStrings.LookupString(-1963401341),
        ResourceStrings.LookupString(-1963401226), ResourceStrings.LookupString(-1963401223), ResourceStrings.LookupString(-1963401236), ResourceStrings.LookupString(-1963401249),
        ResourceStrings.LookupString(-1963401278), ResourceStrings.LookupString(-1963401419), ResourceStrings.LookupString(-1963401416), ResourceStrings.LookupString(-1963401429),
        ResourceStrings.LookupString(-1963401442), ResourceStrings.LookupString(-1963401471), ResourceStrings.LookupString(-1963401356), ResourceStrings.LookupString(-1963401369),
        ResourceStrings.LookupString(-1963401366), ResourceStrings.LookupString(-1963401379), ResourceStrings.LookupString(-1963401408), ResourceStrings.LookupString(-1963405133),
        ResourceStrings.LookupString(-1963405146), ResourceStrings.LookupString(-1963405143), ResourceStrings.LookupString(-1963405156), ResourceStrings.LookupString(-1963405169),
        ResourceStrings.LookupString(-1963405072), ResourceStrings.LookupString(-1963405072), ResourceStrings.LookupString(-1963405074), ResourceStrings.LookupString(-1963405092),
        ResourceStrings.LookupString(-1963405109), ResourceStrings.LookupString(-1963405255), ResourceStrings.LookupString(-1963405289), ResourceStrings.LookupString(-1963405306),
        ResourceStrings.LookupString(-1963405195), ResourceStrings.LookupString(-1963405212), ResourceStrings.LookupString(-1963405229), ResourceStrings.LookupString(-1963405246),
        ResourceStrings.LookupString(-1963404879), ResourceStrings.LookupString(-1963404896), ResourceStrings.LookupString(-1963404899), ResourceStrings.LookupString(-1963404916),
        ResourceStrings.LookupString(-1963404816), ResourceStrings.LookupString(-1963404829), ResourceStrings.LookupString(-1963404842), ResourceStrings.LookupString(-1963404863),
        ResourceStrings.LookupString(-1963405007), ResourceStrings.LookupString(-1963405023), ResourceStrings.LookupString(-1963405025), ResourceStrings.LookupString(-1963405056),
        ResourceStrings.LookupString(-1963404941), ResourceStrings.LookupString(-1963404954), ResourceStrings.LookupString(-1963404969), ResourceStrings.LookupString(-1963404965),
        ResourceStrings.LookupString(-1963404977), ResourceStrings.LookupString(-1963404612), ResourceStrings.LookupString(-1963404631), ResourceStrings.LookupString(-1963404666),
        ResourceStrings.LookupString(-1963404557), ResourceStrings.LookupString(-1963404576), ResourceStrings.LookupString(-1963404579), ResourceStrings.LookupString(-1963404598),
        ResourceStrings.LookupString(-1963404761), ResourceStrings.LookupString(-1963404780), ResourceStrings.LookupString(-1963404798), ResourceStrings.LookupString(-1963404674),
        ResourceStrings.LookupString(-1963404695), ResourceStrings.LookupString(-1963404711), ResourceStrings.LookupString(-1963404727), ResourceStrings.LookupString(-1963404359),
        ResourceStrings.LookupString(-1963404375), ResourceStrings.LookupString(-1963404391), ResourceStrings.LookupString(-1963404407), ResourceStrings.LookupString(-1963404295),
        ResourceStrings.LookupString(-1963404311), ResourceStrings.LookupString(-1963404327), ResourceStrings.LookupString(-1963404485), ResourceStrings.LookupString(-1963404500),
        ResourceStrings.LookupString(-1963404528), ResourceStrings.LookupString(-1963404531), ResourceStrings.LookupString(-1963404441), ResourceStrings.LookupString(-1963404461),
        ResourceStrings.LookupString(-1963404478), ResourceStrings.LookupString(-1963404111), ResourceStrings.LookupString(-1963404128), ResourceStrings.LookupString(-1963404129),
        ResourceStrings.LookupString(-1963404146), ResourceStrings.LookupString(-1963404035), ResourceStrings.LookupString(-1963404052), ResourceStrings.LookupString(-1963404069),
        ResourceStrings.LookupString(-1963404086), ResourceStrings.LookupString(-1963404231), ResourceStrings.LookupString(-1963404266), ResourceStrings.LookupString(-1963404281),
        ResourceStrings.LookupString(-1963404161), ResourceStrings.LookupString(-1963404201), ResourceStrings.LookupString(-1963404222), ResourceStrings.LookupString(-1963403843),
        ResourceStrings.LookupString(-1963403861), ResourceStrings.LookupString(-1963403880), ResourceStrings.LookupString(-1963403790), ResourceStrings.LookupString(-1963403795),
        ResourceStrings.LookupString(-1963403814), ResourceStrings.LookupString(-1963403979), ResourceStrings.LookupString(-1963403996), ResourceStrings.LookupString(-1963404016)
    };

    private bool isInitialized = false;

    private System.ComponentModel.IContainer components = null;

    private ImagePanel optionsCacheField;
    private System.Windows.Forms.TabPage basicTab;

    private System.Windows.Forms.GroupBox modeGroup;
    private System.Windows.Forms.RadioButton modeRadioA;
    private System.Windows.Forms.RadioButton modeRadioB;
    private System.Windows.Forms.RadioButton modeRadioC;
    private System.Windows.Forms.RadioButton modeRadioD;
    private System.Windows.Forms.Label modeLabelA;
    private System.Windows.Forms.Label modeLabelB;
    private ColorPickerBox basicSettings;
    private ColorPickerBox secondarySettings;
    private System.Windows.Forms.TabPage linksTab;
    private System.Windows.Forms.CheckBox displayCodeCheck;
    /// <summary>
    /// Its caption, and the caption of sampleLinkLabelTwo, is rebuilt from the selected symbology's
    /// name each time OnSampleSelected handles a non-null selection.
    /// </summary>
    private System.Windows.Forms.LinkLabel sampleLinkLabel;
    private System.Windows.Forms.PictureBox samplePictureBox;
    /// <summary>
    /// Host of the option controls. HideOptionControls hides its direct children in one sweep
    /// before ShowSymbologyOptions makes the matching subset visible again.
    /// </summary>
    private System.Windows.Forms.FlowLayoutPanel optionsFlowPanel;
    private LabeledTextBox optionsA;
    private LabeledTextBox optionsB;
    private System.Windows.Forms.Panel panelA;
    private System.Windows.Forms.NumericUpDown barRatioNumeric;
    private System.Windows.Forms.Label labelA;
    private LabeledTextBox optionsC;
    private LabeledTextBox optionsD;
    private System.Windows.Forms.Panel panelB;
    private System.Windows.Forms.ComboBox comboA;
    private System.Windows.Forms.Label labelB;
    private System.Windows.Forms.Panel panelC;
    private System.Windows.Forms.ComboBox comboB;
    private System.Windows.Forms.Label labelC;
    private System.Windows.Forms.CheckBox extendedCheck;
    private System.Windows.Forms.CheckBox displayStartStopCheck;
    private System.Windows.Forms.Panel panelD;
    private System.Windows.Forms.ComboBox comboC;
    private System.Windows.Forms.Label labelD;
    private System.Windows.Forms.Panel panelE;
    private System.Windows.Forms.ComboBox comboD;
    private System.Windows.Forms.Label labelE;
    private System.Windows.Forms.Panel panelF;
    private System.Windows.Forms.ComboBox comboE;
    private System.Windows.Forms.Label labelF;
    private System.Windows.Forms.Panel panelG;
    private System.Windows.Forms.ComboBox comboF;
    private System.Windows.Forms.Label labelG;
    private LabeledTextBox optionsE;
    private System.Windows.Forms.CheckBox processTildeCheck;
    private System.Windows.Forms.Panel panelH;
    private System.Windows.Forms.NumericUpDown pdf417ColumnsNumeric;
    private System.Windows.Forms.Label labelH;
    private System.Windows.Forms.Panel panelI;
    private System.Windows.Forms.NumericUpDown pdf417RowsNumeric;
    private System.Windows.Forms.Label labelI;
    private System.Windows.Forms.Panel panelJ;
    private System.Windows.Forms.ComboBox comboG;
    private System.Windows.Forms.Label labelJ;
    private System.Windows.Forms.Panel panelK;
    private System.Windows.Forms.ComboBox comboH;
    private System.Windows.Forms.Label labelK;
    private System.Windows.Forms.CheckBox pdf417TruncatedCheck;
    private LabeledTextBox optionsF;
    private LabeledTextBox optionsG;
    private LabeledTextBox optionsH;
    private System.Windows.Forms.CheckBox postal4StateStartStopCheck;
    private System.Windows.Forms.CheckBox guardBarCheck;
    private LabeledTextBox optionsI;
    private System.Windows.Forms.CheckBox lightMarginIndicatorCheck;
    private System.Windows.Forms.Panel panelL;
    private System.Windows.Forms.ComboBox comboI;
    private System.Windows.Forms.Label labelL;
    private System.Windows.Forms.GroupBox groupA;
    private LabeledTextBox optionsJ;
    private System.Windows.Forms.Panel panelM;
    private System.Windows.Forms.ComboBox comboJ;
    private System.Windows.Forms.Label labelM;
    private System.Windows.Forms.CheckBox addChecksumCheck;
    private System.Windows.Forms.CheckBox displayChecksumCheck;
    private System.Windows.Forms.GroupBox groupB;
    private System.Windows.Forms.Panel panelN;
    private System.Windows.Forms.ComboBox comboK;
    private System.Windows.Forms.Label labelN;
    private System.Windows.Forms.Panel panelO;
    private System.Windows.Forms.TextBox supplementCodeText;
    private System.Windows.Forms.Label labelO;
    private LabeledTextBox optionsK;
    private LabeledTextBox optionsL;
    private System.Windows.Forms.GroupBox groupC;
    private LabeledTextBox optionsM;
    private LabeledTextBox optionsN;
    private LabeledTextBox optionsO;
    private System.Windows.Forms.TextBox codeText;
    private System.Windows.Forms.Label labelP;
    private System.Windows.Forms.TextBox symbologyNameBox;
    private System.Windows.Forms.Label labelQ;
    /// <summary>
    /// Bound to the BarcodeSymbologyInfo list built in the constructor. Its selected item drives
    /// OnSampleSelected.
    /// </summary>
    private System.Windows.Forms.ListBox sampleList;
    private System.Windows.Forms.Label sampleListLabel;
    private System.Windows.Forms.TabControl tabControl;
    private System.Windows.Forms.Panel panelP;
    private System.Windows.Forms.ComboBox comboL;
    private System.Windows.Forms.Label labelR;
    private System.Windows.Forms.Panel panelQ;
    private System.Windows.Forms.ComboBox comboM;
    private System.Windows.Forms.Label labelS;
    private System.Windows.Forms.Panel panelR;
    private System.Windows.Forms.ComboBox comboN;
    private System.Windows.Forms.Label labelT;
    private System.Windows.Forms.Panel panelS;
    private System.Windows.Forms.ComboBox comboO;
    private System.Windows.Forms.Label labelU;
    private System.Windows.Forms.Panel panelT;
    private System.Windows.Forms.NumericUpDown uspsHorizontalBarsNumeric;
    private System.Windows.Forms.Label labelV;
    private System.Windows.Forms.Panel panelU;
    private System.Windows.Forms.ComboBox comboP;
    private System.Windows.Forms.Label labelW;
    private LabeledTextBox optionsP;
    private LabeledTextBox optionsQ;
    private LabeledTextBox optionsR;
    private System.Windows.Forms.Panel panelV;
    private System.Windows.Forms.ComboBox comboQ;
    private System.Windows.Forms.Label labelX;
    private System.Windows.Forms.Panel panelW;
    private System.Windows.Forms.NumericUpDown aztecErrorCorrectionNumeric;
    private System.Windows.Forms.Label labelY;
    private System.Windows.Forms.Panel panelX;
    private System.Windows.Forms.NumericUpDown pdf417AspectRatioNumeric;
    private System.Windows.Forms.Label labelZ;
    private System.Windows.Forms.Panel panelY;
    private System.Windows.Forms.TextBox pdf417FileIdText;
    private System.Windows.Forms.Label labelAA;
    private System.Windows.Forms.Panel panelZ;
    private System.Windows.Forms.NumericUpDown pdf417SegmentIndexNumeric;
    private System.Windows.Forms.Label labelAB;
    private System.Windows.Forms.Panel panelAA;
    private System.Windows.Forms.NumericUpDown pdf417SegmentCountNumeric;
    private System.Windows.Forms.Label labelAC;
    private System.Windows.Forms.Panel panelAB;
    private System.Windows.Forms.ComboBox comboR;
    private System.Windows.Forms.Label labelAD;
    private System.Windows.Forms.Panel panelAC;
    private System.Windows.Forms.ComboBox comboS;
    private System.Windows.Forms.Label labelAE;
    private System.Windows.Forms.CheckBox hibcFormatTextCheck;
    private System.Windows.Forms.CheckBox quietZoneForTextCheck;
    private SeparatorLabel settingSectionA;
    private SeparatorLabel settingSectionB;
    private SeparatorLabel settingSectionC;
    private System.Windows.Forms.CheckBox antiAliasCheck;
    private System.Windows.Forms.Panel panelAD;
    private System.Windows.Forms.ComboBox comboT;
    private System.Windows.Forms.Label labelAF;
    private System.Windows.Forms.Panel panelAE;
    private System.Windows.Forms.ComboBox comboU;
    private System.Windows.Forms.Label labelAG;
    private System.Windows.Forms.Panel panelAF;
    private System.Windows.Forms.ComboBox comboV;
    private System.Windows.Forms.Label labelAH;
    private System.Windows.Forms.CheckBox maxiCodeProcessTildeCheck;
    private System.Windows.Forms.Panel panelAG;
    private System.Windows.Forms.NumericUpDown maxiCodeSymbolIndexNumeric;
    private System.Windows.Forms.Label labelAI;
    private System.Windows.Forms.Panel panelAH;
    private System.Windows.Forms.NumericUpDown maxiCodeSymbolCountNumeric;
    private System.Windows.Forms.Label labelAJ;
    private System.Windows.Forms.Panel panelAI;
    private System.Windows.Forms.NumericUpDown barWidthAdjustmentNumeric;
    private System.Windows.Forms.Label labelAK;
    private System.Windows.Forms.Panel panelAJ;
    private System.Windows.Forms.NumericUpDown segmentsPerRowNumeric;
    private System.Windows.Forms.Label labelAL;
    private System.Windows.Forms.GroupBox groupD;
    private LabeledTextBox optionsS;
    private LabeledTextBox optionsT;
    private LabeledTextBox optionsU;
    private LabeledTextBox optionsV;
    private SeparatorLabel settingSectionD;
    private System.Windows.Forms.Panel panelAK;
    private System.Windows.Forms.ComboBox sampleNameCombo;
    private System.Windows.Forms.Label labelAM;
    private System.Windows.Forms.Panel panelAL;
    /// <summary>
    /// Backs GetScale and SetScale. Its Minimum and Maximum bound the values SetScale can accept
    /// without throwing.
    /// </summary>
    private System.Windows.Forms.NumericUpDown scaleNumeric;
    private System.Windows.Forms.Label labelAN;
    private System.Windows.Forms.CheckBox snapToPixelsCheck;
    private System.Windows.Forms.Label labelAO;
    private System.Windows.Forms.Label labelAP;
    private BarcodePreview bindingA;
    private BarcodePreview bindingB;
    private System.Windows.Forms.Panel panelAM;
    private System.Windows.Forms.ComboBox comboX;
    private System.Windows.Forms.Label labelAQ;
    private System.Windows.Forms.Panel panelAN;
    private System.Windows.Forms.ComboBox comboY;
    private System.Windows.Forms.Label labelAR;
    private System.Windows.Forms.CheckBox hibcIsoIec15434Check;
    private System.Windows.Forms.Panel panelAO;
    private System.Windows.Forms.ComboBox comboZ;
    private System.Windows.Forms.Label labelAS;
    private System.Windows.Forms.Panel panelAP;
    private System.Windows.Forms.ComboBox sampleSourceCombo;
    private System.Windows.Forms.Label labelAT;
    private System.Windows.Forms.Panel panelAQ;
    private System.Windows.Forms.ComboBox comboAB;
    private System.Windows.Forms.Label labelAU;
    private System.Windows.Forms.Panel panelAR;
    private System.Windows.Forms.ComboBox comboAC;
    private System.Windows.Forms.Label labelAV;
    private System.Windows.Forms.LinkLabel sampleLinkLabelTwo;
    private System.Windows.Forms.TabPage secondTab;
    private System.Windows.Forms.Panel panelAS;
    private System.Windows.Forms.Label labelAW;
    private System.Windows.Forms.Label labelAX;
    private SeparatorLabel settingSectionE;
    private System.Windows.Forms.Button buttonA;
    private System.Windows.Forms.TextBox fileNameBox;
    private System.Windows.Forms.Label labelAY;
    private System.Windows.Forms.ComboBox comboAD;
    private System.Windows.Forms.Label labelAZ;
    private System.Windows.Forms.Label labelBA;
    private System.Windows.Forms.NumericUpDown logoPercentageNumeric;
    private System.Windows.Forms.Label labelBB;
    private System.Windows.Forms.NumericUpDown logoOpacityNumeric;
    private System.Windows.Forms.Button buttonB;
    private System.Windows.Forms.TextBox secondFileNameBox;
    private System.Windows.Forms.Label labelBC;
    private SeparatorLabel settingSectionF;
    private System.Windows.Forms.Label labelBD;
    private System.Windows.Forms.CheckBox maxiCodePixelBasedCheck;
    private System.Windows.Forms.CheckBox gs1StrictValidationCheck;
    private System.Windows.Forms.Panel otherUnitsPanel;
    private LabeledTextBox optionsW;
    private LabeledTextBox optionsX;
    private System.Windows.Forms.RadioButton customUnitRadio;
    private System.Windows.Forms.RadioButton radioF;
    private System.Windows.Forms.Label labelBE;
    private System.Windows.Forms.Label labelBF;
    private System.Windows.Forms.Label labelBG;
    private System.Windows.Forms.Label labelBH;
    private System.Windows.Forms.Panel panelAU;
    private System.Windows.Forms.NumericUpDown dotCodeRowsNumeric;
    private System.Windows.Forms.Label labelBI;
    private System.Windows.Forms.Panel panelAV;
    private System.Windows.Forms.NumericUpDown dotCodeColumnsNumeric;
    private System.Windows.Forms.Label labelBJ;
    private System.Windows.Forms.Panel panelAW;
    private System.Windows.Forms.TextBox dotCodeAspectRatioText;
    private System.Windows.Forms.Label labelBK;
    private System.Windows.Forms.Panel panelAX;
    private System.Windows.Forms.ComboBox comboAE;
    private System.Windows.Forms.Label labelBL;
    private SeparatorLabel settingSectionG;
    private System.Windows.Forms.GroupBox groupE;
    private ColorPickerBox basicPanel;
    private LabeledTextBox optionsY;
    private LabeledTextBox optionsZ;
    private System.Windows.Forms.Label labelBM;
    private System.Windows.Forms.Label labelBN;
    private System.Windows.Forms.Button buttonC;
    private System.Windows.Forms.Panel panelAY;
    private System.Windows.Forms.CheckBox eanUpcMagnificationCheck;
    private System.Windows.Forms.NumericUpDown eanUpcMagnificationFactorNumeric;
    private System.Windows.Forms.Label labelBO;
    private System.Windows.Forms.CheckBox dataMatrixRectFormatsCheck;
    private System.Windows.Forms.Panel panelAZ;
    private System.Windows.Forms.NumericUpDown channelCodeNumeric;
    private System.Windows.Forms.Label labelBP;
    private System.Windows.Forms.Button buttonD;
    private System.Windows.Forms.Panel panelBA;
    private System.Windows.Forms.ComboBox comboAF;
    private System.Windows.Forms.Label labelBQ;
    private System.Windows.Forms.Panel panelBB;
    private System.Windows.Forms.ComboBox comboAG;
    private System.Windows.Forms.Label labelBR;
    private System.Windows.Forms.GroupBox groupF;
    private ColorPickerBox panelSettingA;
    private ColorPickerBox panelSettingB;
    private ColorPickerBox panelSettingC;
    private ColorPickerBox panelSettingD;
    private System.Windows.Forms.GroupBox groupG;
    private ColorPickerBox panelSettingE;
    private ColorPickerBox panelSettingF;
    private ColorPickerBox panelSettingG;
    private ColorPickerBox panelSettingH;
    private System.Windows.Forms.Panel panelBC;
    private System.Windows.Forms.ComboBox comboAH;
    private System.Windows.Forms.Label labelBS;
    private System.Windows.Forms.Panel panelBD;
    private System.Windows.Forms.NumericUpDown jabCodeSymbolCountNumeric;
    private System.Windows.Forms.Label labelBT;
    private System.Windows.Forms.Panel panelBE;
    private System.Windows.Forms.TextBox jabCodeEccLevelText;
    private System.Windows.Forms.Label labelBU;
    private System.Windows.Forms.Panel panelBF;
    private System.Windows.Forms.TextBox jabCodeVersionText;
    private System.Windows.Forms.Label labelBV;
    private System.Windows.Forms.Panel panelBG;
    private System.Windows.Forms.TextBox jabCodePositionText;
    private System.Windows.Forms.Label labelBW;
    private LabeledTextBox optionsAA;
    private LabeledTextBox optionsAB;
    private System.Windows.Forms.Panel panelBH;
    private System.Windows.Forms.ComboBox comboAI;
    private System.Windows.Forms.Label labelBX;
    private System.Windows.Forms.Panel panelBI;
    private System.Windows.Forms.ComboBox comboAJ;
    private System.Windows.Forms.Label labelBY;
    private System.Windows.Forms.Panel panelBJ;
    private System.Windows.Forms.ComboBox comboAK;
    private System.Windows.Forms.Label labelBZ;
    private System.Windows.Forms.ComboBox comboAL;
    private System.Windows.Forms.Label labelCA;
    private System.Windows.Forms.ComboBox comboAM;
    private System.Windows.Forms.Label labelCB;
    private SeparatorLabel settingSectionH;

    /// <summary>
    /// Prepares the control for use. It creates the designer controls, binds every list and combo
    /// to its data, and moves each combo to its first entry, so the panel opens with a default
    /// barcode and a complete set of selections.
    /// </summary>
    public BarcodeSettingsPanel()
    {
        // This call has to come first. Every control field used below stays null until it is
        // created here, so touching any of them earlier would throw NullReferenceException.
        InitializeComponent();


        this.Disposed += new EventHandler(HandleDisposed);

        // Starts with a fresh barcode so GetBarcode has an object to return before any SetBarcode
        // call.
        barcode = new BarcodeProfessional();

        // sampleSourceCombo gets its own copy of the array as DataSource. Windows Forms gives a
        // shared list the same binding context, so one shared array would let selecting in one
        // combo move the current position of the other.
        sampleNameCombo.DataSource = sampleNames;
        // Selects the first name explicitly after binding. Because the array is built from a fixed
        // list of entries it is never empty, so index 0 is always in range.
        sampleNameCombo.SelectedIndex = 0;

        // Clone makes a new array but shares the string references, which causes no trouble
        // because strings are immutable. Only the array instance has to differ.
        sampleSourceCombo.DataSource = (string[])sampleNames.Clone();
        sampleSourceCombo.SelectedIndex = 0;

        // SelectedIndex = 0 throws ArgumentOutOfRangeException on a ComboBox with no items. Each
        // of these combos must therefore already hold items when the constructor reaches this
        // point.
        comboJ.SelectedIndex = 0;
        comboA.SelectedIndex = 0;
        comboB.SelectedIndex = 0;
        comboD.SelectedIndex = 0;
        comboC.SelectedIndex = 0;
        comboE.SelectedIndex = 0;
        comboF.SelectedIndex = 0;
        comboG.SelectedIndex = 0;
        comboH.SelectedIndex = 0;
        comboK.SelectedIndex = 0;
        comboI.SelectedIndex = 0;
        comboN.SelectedIndex = 0;
        comboL.SelectedIndex = 0;
        comboM.SelectedIndex = 0;
        comboO.SelectedIndex = 0;
        comboP.SelectedIndex = 0;
        comboQ.SelectedIndex = 0;
        comboR.SelectedIndex = 0;
        comboS.SelectedIndex = 0;
        // Each item is a BarcodeSymbologyInfo. OnSampleSelected casts SelectedItem back to that
        // type and does nothing for anything else.
        sampleList.DataSource = BarcodeSymbologyInfo.LoadAll();
        // ListBox shows a horizontal scroll bar only when HorizontalScrollbar is true and
        // HorizontalExtent is wider than the visible area.
        sampleList.HorizontalScrollbar = true;
        // Lets the list scroll sideways across 250 pixels, so entries wider than the box can still
        // be read in full.
        sampleList.HorizontalExtent = 250;

        secondarySettings.SetAllowDithered(false);
        basicSettings.SetAllowDithered(true);
        basicPanel.SetAllowDithered(true);

        // The combo holds member names as strings. Enum.GetNames orders them by underlying value,
        // so index 0 is the member with the lowest value.
        comboAI.DataSource = Enum.GetNames(typeof(RectMicroQRCodeVersion));
        comboAI.SelectedIndex = 0;

        // Same pattern as above: the names of the error-correction enum, with the lowest-valued
        // member selected first.
        comboAJ.DataSource = Enum.GetNames(typeof(UltracodeErrorCorrection));
        comboAJ.SelectedIndex = 0;

        // Same pattern for the mask enum. The first entry is its lowest-valued member.
        comboAK.DataSource = Enum.GetNames(typeof(QRCodeMask));
        comboAK.SelectedIndex = 0;

        // CODE ART OPTIONS
        comboAM.DataSource = Enum.GetNames(typeof(ArtFinderShape));
        // The finder-shape names come from Enum.GetNames, so index 0 is the lowest-valued shape.
        comboAM.SelectedIndex = 0;

        // Module-shape names, with the lowest-valued member selected, matching the finder-shape
        // combo above.
        comboAL.DataSource = Enum.GetNames(typeof(ArtModuleShape));
        comboAL.SelectedIndex = 0;
    }

    void HandleDisposed(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Returns the stored instance, not a copy. Changes a caller makes to the returned object
    /// therefore act on the same barcode this panel edits.
    /// </summary>
    public BarcodeProfessional GetBarcode()
    {
        return barcode;
    }

    /// <summary>
    /// Replaces the edited barcode and refreshes the inputs from it.
    /// </summary>
    public void SetBarcode(BarcodeProfessional value)
    {
        // Assigned before LoadBarcodeToInputs runs, so that call already sees the new object
        // through the barcode field. A null value is stored as given.
        barcode = value;
        LoadBarcodeToInputs();
    }

    /// <summary>
    /// Reads the preview scale from the spinner.
    /// </summary>
    public float GetScale()
    {
        // Casts the decimal spinner value to float. A value such as 1.5 converts exactly, while
        // 0.1 comes back as the nearest float to it.
        return (float)scaleNumeric.Value;
    }

    /// <summary>
    /// Writes the preview scale into the spinner.
    /// </summary>
    public void SetScale(float value)
    {
        // A float-to-decimal cast throws OverflowException for NaN or infinity and keeps at most
        // about seven significant digits. A finite value outside scaleNumeric's Minimum..Maximum
        // makes the Value setter throw ArgumentOutOfRangeException. A value like 2f lands
        // unchanged.
        scaleNumeric.Value = (decimal)value;
    }


    /// <summary>
    /// Resets the options area so no option control is visible.
    /// </summary>
    private void HideOptionControls()
    {
        // Walks only the direct children of optionsFlowPanel. Controls nested inside those
        // children keep their own Visible flag, but they cannot appear while their parent is
        // hidden.
        foreach (Control item in optionsFlowPanel.Controls)
        {
            item.Visible = false;
        }
    }

    /// <summary>
    /// Hides every option control, then shows the ones whose settings the symbology reads: the
    /// bar and margin settings of every symbology, and the groups whose symbology family appears
    /// in the symbology's name (Pdf417 also covers MicroPdf417 and CompactPdf417, DataMatrix the
    /// Data Matrix variants, and so on).
    /// </summary>
    private void ShowSymbologyOptions(Symbology symbology)
    {
        // Everything is hidden first because the loop below only ever sets Visible to true.
        // Without this step, options from the previously selected symbology would stay on screen.
        HideOptionControls();
        // An enum's ToString yields the member name. For a value with no named member it yields
        // the number instead, and then only the string.Empty entry below matches.
        string name = symbology.ToString();
        // A flat array of pairs. Each even index holds a substring to look for in the name, and
        // the following odd index holds the controls to show when it is found. The loop steps by
        // two, so pairs must stay adjacent. An odd-length array would make families[i + 1] throw
        // IndexOutOfRangeException, and a misplaced entry would fail one of the casts.
        object[] families = new object[]
        {
            string.Empty, new Control[] { optionsA, optionsB, panelA, panelAI, addChecksumCheck, displayChecksumCheck, groupA, groupC, groupD },
            "Codabar", new Control[] { panelB, panelC, displayStartStopCheck },
            "Code39", new Control[] { extendedCheck, displayStartStopCheck },
            "Code93", new Control[] { extendedCheck },
            "128", new Control[] { panelE },
            "Code16k", new Control[] { panelD },
            "Msi", new Control[] { panelAE },
            "Itf14", new Control[] { panelAM, panelAN },
            "Postnet", new Control[] { optionsC, optionsD },
            "Planet", new Control[] { optionsC, optionsD },
            "MaxiCode", new Control[] { panelAF, maxiCodeProcessTildeCheck, panelAG, panelAH, maxiCodePixelBasedCheck },
            "UspsFim", new Control[] { panelS },
            "UspsHorizontalBars", new Control[] { panelT },
            "Telepen", new Control[] { panelU },
            "Hibc", new Control[] { hibcFormatTextCheck, hibcIsoIec15434Check },
            "Isbt128", new Control[] { panelAC },
            "QRCode", new Control[] { panelP, panelAK, panelQ, panelR, panelBJ, optionsE, processTildeCheck },
            "MicroQRCode", new Control[] { panelAD },
            "RectMicroQRCode", new Control[] { panelBH },
            "HanXin", new Control[] { panelAO, panelAP, panelAQ, panelAR, optionsE, processTildeCheck },
            "Aztec", new Control[] { panelV, panelW, optionsE, processTildeCheck },
            "DataMatrix", new Control[] { panelF, panelG, optionsE, dataMatrixRectFormatsCheck, processTildeCheck },
            "GS1", new Control[] { gs1StrictValidationCheck },
            "MicroPdf417", new Control[] { panelAB },
            "Pdf417", new Control[] { panelH, panelI, panelJ, panelK, pdf417TruncatedCheck, panelX, panelZ, panelAA, panelY },
            "Tlc39", new Control[] { optionsAB, optionsAA },
            "ChannelCode", new Control[] { panelAZ },
            "ExpandedStacked", new Control[] { panelAJ },
            "Mailmark4State", new Control[] { optionsF, optionsG, optionsH, postal4StateStartStopCheck },
            "AustraliaPost", new Control[] { optionsF, optionsG, optionsH, postal4StateStartStopCheck },
            "RoyalMail", new Control[] { optionsF, optionsG, optionsH, postal4StateStartStopCheck },
            "Ean", new Control[] { guardBarCheck, optionsI, lightMarginIndicatorCheck, panelAY, groupB },
            "Upc", new Control[] { guardBarCheck, optionsI, lightMarginIndicatorCheck, panelAY, groupB },
            "UpcE", new Control[] { panelL },
            "Pharmacode", new Control[] { optionsP, optionsQ, optionsR },
            "Pharmacode2D", new Control[] { panelBA, panelBB, groupF, groupG },
            "DotCode", new Control[] { panelAU, panelAV, panelAW, panelAX, optionsE, processTildeCheck },
            "JABCode", new Control[] { panelBC, panelBD, panelBE, panelBF, panelBG, optionsE },
            "Ultracode", new Control[] { panelBI, optionsE }
        };
        // Visits every pair whatever has matched before, so one symbology can switch on controls
        // from several entries.
        for (int i = 0; i < families.Length; i += 2)
        {
            // string.Contains is an ordinal, case-sensitive test, so "pdf417" would not match
            // "Pdf417". The empty string matches every name, which keeps the first group always
            // visible. Example: a name "RectMicroQRCode" contains "RectMicroQRCode", "MicroQRCode"
            // and "QRCode", so panelBH, panelAD and the whole QR group all show.
            if (name.Contains((string)families[i]))
            {
                // The odd slot is cast to Control[]. A control listed under several matching
                // entries is simply set visible again, and nothing here ever hides it.
                foreach (Control control in (Control[])families[i + 1])
                {
                    control.Visible = true;
                }
            }
        }
    }

    /// <summary>
    /// Handles a change of selection in sampleList. It updates the link captions, swaps the visible
    /// option set and applies the inputs to the barcode.
    /// </summary>
    private void OnSampleSelected(object sender, EventArgs e)
    {
        // The 'as' cast yields null when nothing is selected or the item is not a
        // BarcodeSymbologyInfo. In that case the handler leaves captions, options and the barcode
        // unchanged.
        BarcodeSymbologyInfo b = sampleList.SelectedItem as BarcodeSymbologyInfo;
        if (b != null)
        {
            // Builds each caption as a resource prefix, the symbology's name and a resource
            // suffix. The two labels use different prefixes but the same suffix key.
            sampleLinkLabel.Text = ResourceStrings.LookupString(-1963404022) + b.GetName() + ResourceStrings.LookupString(-1963403907);
            sampleLinkLabelTwo.Text = ResourceStrings.LookupString(-1963403933) + b.GetName() + ResourceStrings.LookupString(-1963403907);

            // The visible option set is switched to the new symbology before the inputs are
            // applied. ApplyInputsToBarcode then runs with the controls as they stand at that
            // point.
            ShowSymbologyOptions(b.GetSymbology());
            ApplyInputsToBarcode();
        }
    }
}
