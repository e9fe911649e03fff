/*
 * Windows Forms user control for editing one barcode object: it keeps a BarcodeProfessional in a
 * field and carries a large set of designer-built inputs, drop-downs, colour pickers and preview
 * areas. The constructor runs the designer setup, creates a default barcode, binds the symbology
 * name lists, the sample list and several enum-name lists, and moves every drop-down to its first
 * entry. Picking a sample updates two link captions and hands the sample's barcode to SetBarcode,
 * which stores it, calls ShowBarcodeSettings to load its values into the inputs and then calls
 * RenderBarcode. GetBarcode returns the stored reference itself, so the caller and the control act
 * on the same object.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;


using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

internal sealed partial class BarcodeSettingsControl : UserControl
{

    /// <summary>
    /// The barcode being edited. The constructor gives it a fresh instance, so GetBarcode has an
    /// object to return before any SetBarcode call; SetBarcode later swaps in whatever reference it
    /// is given.
    /// </summary>
    private Neodynamic.SDK.Barcode.BarcodeProfessional Barcode;

    bool isLoading;

    /// <summary>
    /// Container the designer code uses for components that need disposal; it and the control
    /// fields below are set up by InitializeComponent, so none of them may be touched before that
    /// call in the constructor.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private ImageScrollPanel PreviewBox;
    private TabPage tabPage1;
    private GroupBox groupBox1;
    private RadioButton radioButton1;
    private RadioButton radioButton2;
    private RadioButton radioButton3;
    private RadioButton radioButton4;
    private Label label1;
    private Label label2;
    private ColorPicker PrimaryOptions;
    private ColorPicker SecondaryOptions;
    private TabPage tabPage2;
    private CheckBox checkBox1;
    /// <summary>
    /// Its caption, and that of SecondResultLink, is rebuilt by OnSampleSelected from the chosen
    /// sample's name each time the selection yields a SymbologyItem.
    /// </summary>
    private LinkLabel ResultLink;
    private PictureBox pictureBox1;
    /// <summary>
    /// HideAllOptionPanels hides each direct child of this panel; controls nested inside those
    /// children keep their own Visible value but are not shown while their parent is hidden.
    /// </summary>
    private FlowLayoutPanel OptionsPanel;
    private LabeledTextBox labeledTextBox1;
    private LabeledTextBox labeledTextBox2;
    private Panel panel1;
    private NumericUpDown numericUpDown1;
    private Label label3;
    private LabeledTextBox labeledTextBox3;
    private LabeledTextBox labeledTextBox4;
    private Panel panel2;
    private ComboBox showText2;
    private Label label4;
    private Panel panel3;
    private ComboBox showText1;
    private Label label5;
    private CheckBox checkBox2;
    private CheckBox checkBox3;
    private Panel panel4;
    private ComboBox imageAlignment1;
    private Label label6;
    private Panel panel5;
    private ComboBox imageAlignment2;
    private Label label7;
    private Panel panel6;
    private ComboBox dataTextAlignment2;
    private Label label8;
    private Panel panel7;
    private ComboBox dataTextAlignment1;
    private Label label9;
    private LabeledTextBox labeledTextBox5;
    private CheckBox checkDigitCheckBox;
    private Panel panel8;
    private NumericUpDown numericUpDown2;
    private Label label10;
    private Panel panel9;
    private NumericUpDown numericUpDown3;
    private Label label11;
    private Panel panel10;
    private ComboBox rotationAngle1;
    private Label label12;
    private Panel panel11;
    private ComboBox dataHAlign2;
    private Label label13;
    private CheckBox checkBox4;
    private LabeledTextBox labeledTextBox6;
    private LabeledTextBox labeledTextBox7;
    private LabeledTextBox labeledTextBox8;
    private CheckBox checkBox5;
    private CheckBox checkBox6;
    private LabeledTextBox labeledTextBox9;
    private CheckBox checkBox7;
    private Panel panel12;
    private ComboBox cropMode;
    private Label label14;
    private GroupBox groupBox2;
    private LabeledTextBox labeledTextBox10;
    private Panel panel13;
    private ComboBox enVisualStyle1;
    private Label label15;
    private CheckBox checkBox8;
    private CheckBox checkBox9;
    private GroupBox groupBox3;
    private Panel panel14;
    private ComboBox dataVAlign2;
    private Label label16;
    private Panel panel15;
    private TextBox textBox1;
    private Label label17;
    private LabeledTextBox labeledTextBox11;
    private LabeledTextBox labeledTextBox12;
    private GroupBox groupBox4;
    private LabeledTextBox labeledTextBox13;
    private LabeledTextBox labeledTextBox14;
    private LabeledTextBox labeledTextBox15;
    private TextBox textBox2;
    private Label label18;
    private TextBox symbologyTextBox;
    private Label label19;
    /// <summary>
    /// Bound in the constructor to the list from SymbologyItem.CreateAll; OnSampleSelected reads
    /// its SelectedItem back as a SymbologyItem.
    /// </summary>
    private ListBox SampleList;
    private Label label20;
    private TabControl tabControl1;
    private Panel panel16;
    private ComboBox unitOfMeasure;
    private Label label21;
    private Panel panel17;
    private ComboBox dpiSettings;
    private Label label22;
    private Panel panel18;
    private ComboBox renderMode;
    private Label label23;
    private Panel panel19;
    private ComboBox comboBox1;
    private Label label24;
    private Panel panel20;
    private NumericUpDown numericUpDown4;
    private Label label25;
    private Panel panel21;
    private ComboBox comboBox2;
    private Label label26;
    private LabeledTextBox labeledTextBox16;
    private LabeledTextBox labeledTextBox17;
    private LabeledTextBox labeledTextBox18;
    private Panel panel22;
    private ComboBox comboBox3;
    private Label label27;
    private Panel panel23;
    private NumericUpDown numericUpDown5;
    private Label label28;
    private Panel panel24;
    private NumericUpDown numericUpDown6;
    private Label label29;
    private Panel panel25;
    private TextBox textBox3;
    private Label label30;
    private Panel panel26;
    private NumericUpDown numericUpDown7;
    private Label label31;
    private Panel panel27;
    private NumericUpDown numericUpDown8;
    private Label label32;
    private Panel panel28;
    private ComboBox comboBox4;
    private Label label33;
    private Panel panel29;
    private ComboBox comboBox5;
    private Label label34;
    private CheckBox checkBox10;
    private CheckBox checkBox11;
    private LabeledSeparator separator1;
    private LabeledSeparator separator2;
    private LabeledSeparator separator3;
    private CheckBox checkBox12;
    private Panel panel30;
    private ComboBox comboBox6;
    private Label label35;
    private Panel panel31;
    private ComboBox comboBox7;
    private Label label36;
    private Panel panel32;
    private ComboBox comboBox8;
    private Label label37;
    private CheckBox checkBox13;
    private Panel panel33;
    private NumericUpDown numericUpDown9;
    private Label label38;
    private Panel panel34;
    private NumericUpDown numericUpDown10;
    private Label label39;
    private Panel panel35;
    private NumericUpDown numericUpDown11;
    private Label label40;
    private Panel panel36;
    private NumericUpDown numericUpDown12;
    private Label label41;
    private GroupBox groupBox5;
    private LabeledTextBox labeledTextBox19;
    private LabeledTextBox labeledTextBox20;
    private LabeledTextBox labeledTextBox21;
    private LabeledTextBox labeledTextBox22;
    private LabeledSeparator separator4;
    private Panel panel37;
    /// <summary>
    /// Both symbology drop-downs display SymbologyNames, so the same index in either list shows the
    /// same name.
    /// </summary>
    private ComboBox FirstSymbologyList;
    private Label label42;
    private Panel panel38;
    /// <summary>
    /// Read and written through GetModuleSize and SetModuleSize, which convert between float and
    /// this control's decimal Value.
    /// </summary>
    private NumericUpDown ModuleSizeInput;
    private Label label43;
    private CheckBox checkBox14;
    private Label label44;
    private Label label45;
    private BarcodePreview barcodePreview1;
    private BarcodePreview barcodePreview2;
    private Panel panel39;
    private ComboBox comboBox9;
    private Label label46;
    private Panel panel40;
    private ComboBox comboBox10;
    private Label label47;
    private CheckBox checkBox15;
    private Panel panel41;
    private ComboBox comboBox11;
    private Label label48;
    private Panel panel42;
    private ComboBox SecondSymbologyList;
    private Label label49;
    private Panel panel43;
    private ComboBox comboBox12;
    private Label label50;
    private Panel panel44;
    private ComboBox comboBox13;
    private Label label51;
    private LinkLabel SecondResultLink;
    private TabPage tabPage3;
    private Panel panel45;
    private Label label52;
    private Label label53;
    private LabeledSeparator separator5;
    private Button button1;
    private TextBox textBox4;
    private Label label54;
    private ComboBox comboBox14;
    private Label label55;
    private Label label56;
    private NumericUpDown numericUpDown13;
    private Label label57;
    private NumericUpDown numericUpDown14;
    private Button button2;
    private TextBox textBox5;
    private Label label58;
    private LabeledSeparator separator6;
    private Label label59;
    private CheckBox checkBox16;
    private CheckBox checkBox17;
    private Panel panel46;
    private NumericUpDown numericUpDown15;
    private Label label60;
    private Panel panel47;
    private NumericUpDown numericUpDown16;
    private Label label61;
    private Panel panel48;
    private TextBox textBox6;
    private Label label62;
    private Panel panel49;
    private ComboBox comboBox15;
    private Label label63;
    private Label label64;
    private Label label65;
    private LabeledSeparator separator7;
    private Panel panel50;
    private RadioButton manualRadio;
    private RadioButton radioButton5;
    private LabeledTextBox primarySettings;
    private LabeledTextBox secondarySettings;
    private Label label66;
    private Label label67;
    private Button linkButton;
    private GroupBox groupBox6;
    private ColorPicker TertiaryOptions;
    private LabeledTextBox labeledTextBox23;
    private Label label68;
    private Label label69;
    private LabeledTextBox labeledTextBox24;
    private Panel panel51;
    private NumericUpDown heightUpDown;
    private Label label70;
    private CheckBox heightCheckBox;
    private CheckBox checkBox18;
    private Panel panel52;
    private NumericUpDown moduleSizeUpDown;
    private Label label71;
    private Button button3;
    private Panel panel53;
    private ComboBox comboBox16;
    private Label label72;
    private Panel panel54;
    private ComboBox comboBox17;
    private Label label73;
    private GroupBox groupBox7;
    private ColorPicker colorPicker1;
    private ColorPicker colorPicker2;
    private ColorPicker colorPicker3;
    private ColorPicker colorPicker4;
    private GroupBox groupBox8;
    private ColorPicker colorPicker5;
    private ColorPicker colorPicker6;
    private ColorPicker colorPicker7;
    private ColorPicker colorPicker8;
    private Panel panel55;
    private ComboBox comboBox18;
    private Label label74;
    private Panel panel56;
    private NumericUpDown numericUpDown17;
    private Label label75;
    private Panel panel57;
    private TextBox textBox7;
    private Label label76;
    private Panel panel58;
    private TextBox textBox8;
    private Label label77;
    private Panel panel59;
    private TextBox textBox9;
    private Label label78;
    private LabeledTextBox labeledTextBox25;
    private LabeledTextBox labeledTextBox26;
    private Panel panel60;
    /// <summary>
    /// MicroQRVersionList and the lists after it show enum member names as plain strings, filled in
    /// the constructor.
    /// </summary>
    private ComboBox MicroQRVersionList;
    private Label label79;
    private Panel panel61;
    private ComboBox UltracodeCorrectionList;
    private Label label80;
    private Panel panel62;
    private ComboBox QRCodeMaskList;
    private Label label81;
    private ComboBox ArtModuleShapeList;
    private Label label82;
    private ComboBox ArtFinderShapeList;
    private Label label83;
    private LabeledSeparator separator8;

    private SaveFileDialog SaveDialog = new SaveFileDialog();

    /// <summary>
    /// Display names for the two symbology drop-downs, each fetched from ResourceLookup by a
    /// numeric key when the control is constructed. Position in this array is position in the
    /// lists, so SelectedIndex n shows element n; the array must not be empty, because the
    /// constructor sets SelectedIndex to 0 right after binding it.
    /// </summary>
    private string[] SymbologyNames = new string[]
    {
        ResourceLookup.GetString(1844422586), ResourceLookup.GetString(1844422569), ResourceLookup.GetString(1844422620), ResourceLookup.GetString(1844422593),
        ResourceLookup.GetString(1844422645), ResourceLookup.GetString(1844422649), ResourceLookup.GetString(1844422635), ResourceLookup.GetString(1844422425),
        ResourceLookup.GetString(1844422415), ResourceLookup.GetString(1844422460), ResourceLookup.GetString(1844422433), ResourceLookup.GetString(1844422486),
        ResourceLookup.GetString(1844422491), ResourceLookup.GetString(1844422473), ResourceLookup.GetString(1844422526), ResourceLookup.GetString(1844422511),
        ResourceLookup.GetString(1844422302), ResourceLookup.GetString(1844422285), ResourceLookup.GetString(1844422332), ResourceLookup.GetString(1844422307),
        ResourceLookup.GetString(1844422354), ResourceLookup.GetString(1844422337), ResourceLookup.GetString(1844422384), ResourceLookup.GetString(1844422375),
        ResourceLookup.GetString(1844422166), ResourceLookup.GetString(1844422149), ResourceLookup.GetString(1844422196), ResourceLookup.GetString(1844422203),
        ResourceLookup.GetString(1844422186), ResourceLookup.GetString(1844422239), ResourceLookup.GetString(1844422221), ResourceLookup.GetString(1844422258),
        ResourceLookup.GetString(1844422247), ResourceLookup.GetString(1844422036), ResourceLookup.GetString(1844422041), ResourceLookup.GetString(1844422030),
        ResourceLookup.GetString(1844422067), ResourceLookup.GetString(1844422048), ResourceLookup.GetString(1844422101), ResourceLookup.GetString(1844422106),
        ResourceLookup.GetString(1844422095), ResourceLookup.GetString(1844422140), ResourceLookup.GetString(1844422113), ResourceLookup.GetString(1844421910),
        ResourceLookup.GetString(1844421915), ResourceLookup.GetString(1844421896), ResourceLookup.GetString(1844421949), ResourceLookup.GetString(1844421922),
        ResourceLookup.GetString(1844421975), ResourceLookup.GetString(1844421956), ResourceLookup.GetString(1844421961), ResourceLookup.GetString(1844422014),
        ResourceLookup.GetString(1844421987), ResourceLookup.GetString(1844421776), ResourceLookup.GetString(1844421765), ResourceLookup.GetString(1844421770),
        ResourceLookup.GetString(1844421823), ResourceLookup.GetString(1844421804), ResourceLookup.GetString(1844421841), ResourceLookup.GetString(1844421830),
        ResourceLookup.GetString(1844421877), ResourceLookup.GetString(1844421877), ResourceLookup.GetString(1844421863), ResourceLookup.GetString(1844421649),
        ResourceLookup.GetString(1844421634), ResourceLookup.GetString(1844421692), ResourceLookup.GetString(1844421678), ResourceLookup.GetString(1844421727),
        ResourceLookup.GetString(1844421704), ResourceLookup.GetString(1844421753), ResourceLookup.GetString(1844421738), ResourceLookup.GetString(1844423579),
        ResourceLookup.GetString(1844423604), ResourceLookup.GetString(1844423589), ResourceLookup.GetString(1844423632), ResourceLookup.GetString(1844423617),
        ResourceLookup.GetString(1844423669), ResourceLookup.GetString(1844423674), ResourceLookup.GetString(1844423663), ResourceLookup.GetString(1844423428),
        ResourceLookup.GetString(1844423476), ResourceLookup.GetString(1844423460), ResourceLookup.GetString(1844423510), ResourceLookup.GetString(1844423493),
        ResourceLookup.GetString(1844423498), ResourceLookup.GetString(1844423551), ResourceLookup.GetString(1844423534), ResourceLookup.GetString(1844423314),
        ResourceLookup.GetString(1844423302), ResourceLookup.GetString(1844423345), ResourceLookup.GetString(1844423340), ResourceLookup.GetString(1844423391),
        ResourceLookup.GetString(1844423370), ResourceLookup.GetString(1844423397), ResourceLookup.GetString(1844423184), ResourceLookup.GetString(1844423171),
        ResourceLookup.GetString(1844423230), ResourceLookup.GetString(1844423209), ResourceLookup.GetString(1844423259), ResourceLookup.GetString(1844423287),
        ResourceLookup.GetString(1844423276), ResourceLookup.GetString(1844423068), ResourceLookup.GetString(1844423052), ResourceLookup.GetString(1844423100),
        ResourceLookup.GetString(1844423084), ResourceLookup.GetString(1844423132), ResourceLookup.GetString(1844423116), ResourceLookup.GetString(1844423164),
        ResourceLookup.GetString(1844423148), ResourceLookup.GetString(1844422940), ResourceLookup.GetString(1844422962), ResourceLookup.GetString(1844422945),
        ResourceLookup.GetString(1844422997), ResourceLookup.GetString(1844422976), ResourceLookup.GetString(1844423038), ResourceLookup.GetString(1844423018),
        ResourceLookup.GetString(1844422811), ResourceLookup.GetString(1844422836), ResourceLookup.GetString(1844422821), ResourceLookup.GetString(1844422870),
        ResourceLookup.GetString(1844422855), ResourceLookup.GetString(1844422896), ResourceLookup.GetString(1844422881), ResourceLookup.GetString(1844422674),
        ResourceLookup.GetString(1844422659), ResourceLookup.GetString(1844422716), ResourceLookup.GetString(1844422703), ResourceLookup.GetString(1844422750),
        ResourceLookup.GetString(1844422774), ResourceLookup.GetString(1844422766), ResourceLookup.GetString(1844424603), ResourceLookup.GetString(1844424624),
        ResourceLookup.GetString(1844424610), ResourceLookup.GetString(1844424669), ResourceLookup.GetString(1844424651), ResourceLookup.GetString(1844424672),
        ResourceLookup.GetString(1844424467), ResourceLookup.GetString(1844424456), ResourceLookup.GetString(1844424505), ResourceLookup.GetString(1844424533)
    };


    /// <summary>
    /// Set-up order matters here: designer controls first, then the default barcode, then the data
    /// sources, then the initial selections.
    /// </summary>
    public BarcodeSettingsControl()
    {
        // Every line below reads designer-created fields, so this call has to come first; moving
        // it down would give NullReferenceExceptions.
        InitializeComponent();
        this.Disposed += OnDisposed;

        // Default object so GetBarcode does not return null between construction and the first
        // SetBarcode call.
        Barcode = new Neodynamic.SDK.Barcode.BarcodeProfessional();


        // The second symbology list binds to a copy of the array, so inside this control's BindingContext
        // each list has its own CurrencyManager and a selection made in one list does not move the other.
        FirstSymbologyList.DataSource = SymbologyNames;
        // SelectedIndex is assigned only after DataSource, since the list's items exist only once
        // it is bound; index 0 on an empty list would throw ArgumentOutOfRangeException.
        FirstSymbologyList.SelectedIndex = 0;
        SecondSymbologyList.DataSource = (string[])SymbologyNames.Clone();
        SecondSymbologyList.SelectedIndex = 0;


        // These drop-downs are not bound here, so each must already hold at least one item from
        // earlier set-up; otherwise setting SelectedIndex to 0 throws ArgumentOutOfRangeException.
        enVisualStyle1.SelectedIndex = 0;

        showText2.SelectedIndex = 0;
        showText1.SelectedIndex = 0;

        imageAlignment2.SelectedIndex = 0;
        imageAlignment1.SelectedIndex = 0;

        dataTextAlignment2.SelectedIndex = 0;
        dataTextAlignment1.SelectedIndex = 0;

        rotationAngle1.SelectedIndex = 0;

        dataHAlign2.SelectedIndex = 0;

        dataVAlign2.SelectedIndex = 0;

        cropMode.SelectedIndex = 0;
        renderMode.SelectedIndex = 0;
        unitOfMeasure.SelectedIndex = 0;
        dpiSettings.SelectedIndex = 0;
        comboBox1.SelectedIndex = 0;
        comboBox2.SelectedIndex = 0;
        comboBox3.SelectedIndex = 0;
        comboBox4.SelectedIndex = 0;
        comboBox5.SelectedIndex = 0;

        // The sample list gets its items from SymbologyItem.CreateAll; each entry is what
        // OnSampleSelected later casts back to SymbologyItem.
        SampleList.DataSource = SymbologyItem.CreateAll();
        SampleList.HorizontalScrollbar = true;
        // HorizontalExtent is in pixels and is honoured because HorizontalScrollbar was turned on
        // the line before; when the list is narrower than 250 pixels a horizontal scrollbar lets
        // longer entries be scrolled into view.
        SampleList.HorizontalExtent = 250;


        // Only SecondaryOptions is denied an alpha channel; the other two pickers are allowed
        // translucent colours.
        SecondaryOptions.SetAllowAlpha(false);
        PrimaryOptions.SetAllowAlpha(true);
        TertiaryOptions.SetAllowAlpha(true);


        // Enum.GetNames returns member names ordered by their underlying values, so index 0 here
        // is the member with the smallest value, not necessarily the first declared. The lists
        // hold strings, so turning a selection back into the enum value has to go by name, for
        // example with Enum.Parse.
        MicroQRVersionList.DataSource = System.Enum.GetNames(typeof(RectMicroQRCodeVersion));
        MicroQRVersionList.SelectedIndex = 0;

        UltracodeCorrectionList.DataSource = System.Enum.GetNames(typeof(UltracodeErrorCorrection));
        UltracodeCorrectionList.SelectedIndex = 0;

        QRCodeMaskList.DataSource = System.Enum.GetNames(typeof(QRCodeMask));
        QRCodeMaskList.SelectedIndex = 0;

        // Same pattern as the lists above: names bound, then the first one selected; an enum with
        // no members would give an empty list and make SelectedIndex 0 throw.
        ArtFinderShapeList.DataSource = System.Enum.GetNames(typeof(ArtFinderShape));
        ArtFinderShapeList.SelectedIndex = 0;

        ArtModuleShapeList.DataSource = System.Enum.GetNames(typeof(ArtModuleShape));
        ArtModuleShapeList.SelectedIndex = 0;

    }

    private void OnDisposed(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Returns the live reference rather than a copy, so changes the caller makes are visible to
    /// this control and the other way round.
    /// </summary>
    public Neodynamic.SDK.Barcode.BarcodeProfessional GetBarcode()
    {
        return Barcode;
    }

    /// <summary>
    /// The field is assigned before the two calls so that both work on the new object; the inputs
    /// are refreshed from it first and RenderBarcode runs after.
    /// </summary>
    public void SetBarcode(Neodynamic.SDK.Barcode.BarcodeProfessional value)
    {
        Barcode = value;
        ShowBarcodeSettings();
        RenderBarcode();
    }

    /// <summary>
    /// The decimal Value is cast to float, which keeps about seven significant digits; for instance
    /// a Value of 0.123456789 comes back as the nearest float, about 0.1234568.
    /// </summary>
    public float GetModuleSize()
    {
        return (float)ModuleSizeInput.Value;
    }

    /// <summary>
    /// The cast to decimal keeps at most seven significant digits, so 0.1f becomes exactly 0.1m.
    /// NaN or infinity make the cast throw OverflowException, and a result outside the control's
    /// Minimum to Maximum range makes the Value setter throw ArgumentOutOfRangeException.
    /// </summary>
    public void SetModuleSize(float value)
    {
        ModuleSizeInput.Value = (decimal)value;
    }

    /// <summary>
    /// Walks only the direct children of OptionsPanel and hides each one; the panel itself stays
    /// visible, so afterwards it shows nothing until some child is made visible again.
    /// </summary>
    private void HideAllOptionPanels()
    {
        foreach (Control panel in OptionsPanel.Controls)
        {
            panel.Visible = false;
        }
    }

    /// <summary>
    /// The as cast yields null when nothing is selected or the entry is not a SymbologyItem, and in
    /// that case neither the captions nor the barcode change.
    /// </summary>
    private void OnSampleSelected(object sender, EventArgs e)
    {
        SymbologyItem item = SampleList.SelectedItem as SymbologyItem;
        if (item != null)
        {
            // Each caption is a resource prefix, the item's name and a resource suffix; the two
            // links use different prefix keys but the same suffix key, so for a name N the first
            // reads prefix + N + suffix.
            ResultLink.Text = ResourceLookup.GetString(1844424515) + item.GetName() + ResourceLookup.GetString(1844424560);
            SecondResultLink.Text = ResourceLookup.GetString(1844424570) + item.GetName() + ResourceLookup.GetString(1844424560);
            // SetBarcode stores the sample's barcode, reloads the inputs from it and renders it,
            // so the control's state now follows the chosen sample.
            SetBarcode(item.GetSymbology());
            RenderBarcode();
        }
    }


}
