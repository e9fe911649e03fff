/*
 * Runs a dialog where the user writes a label expression in a text box, with a catalogue of known
 * expressions to browse. On Load the catalogue is built as a list of five-string tuples (category,
 * name, syntax, description, example). It starts from the printing library's supported expressions
 * and adds the label's named items, their Expressionable properties, the database field names,
 * five custom functions and one variable. The category list drives the name list, and the chosen
 * name fills the syntax, description and example boxes. Double-clicking a name pastes its syntax
 * at the caret, and callers seed and read the text through Expression and check DialogResult,
 * which the OK and Cancel buttons set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;

namespace Valtatia.ExLabel
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmExpressionEditor : Form
    {
        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // The finally block makes sure the base Form teardown runs even if disposing the
            // component container throws.
            try
            {
                // Managed components are released only on an explicit Dispose, not from the
                // finalizer path, and only if the designer created a container.
                if (disposing && components is object)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            txtExprSyntax = new TextBox();
            label6 = new Label();
            txtExprExample = new TextBox();
            label5 = new Label();
            btnOK = new Button();
            btnCancel = new Button();
            txtExprDescription = new TextBox();
            label4 = new Label();
            lstExprName = new ListBox();
            label3 = new Label();
            lstExprCategories = new ListBox();
            label2 = new Label();
            txtExpression = new TextBox();
            label1 = new Label();
            SuspendLayout();
            // 
            // txtExprSyntax
            // 
            txtExprSyntax.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtExprSyntax.Location = new System.Drawing.Point(418, 273);
            txtExprSyntax.Multiline = true;
            txtExprSyntax.Name = "txtExprSyntax";
            txtExprSyntax.ReadOnly = true;
            txtExprSyntax.ScrollBars = ScrollBars.Vertical;
            txtExprSyntax.Size = new System.Drawing.Size(356, 70);
            txtExprSyntax.TabIndex = 23;
            // 
            // label6
            // 
            label6.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(415, 257);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(42, 13);
            label6.TabIndex = 22;
            label6.Text = "Syntax:";
            // 
            // txtExprExample
            // 
            txtExprExample.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtExprExample.Location = new System.Drawing.Point(418, 367);
            txtExprExample.Multiline = true;
            txtExprExample.Name = "txtExprExample";
            txtExprExample.ReadOnly = true;
            txtExprExample.ScrollBars = ScrollBars.Vertical;
            txtExprExample.Size = new System.Drawing.Size(356, 70);
            txtExprExample.TabIndex = 25;
            // 
            // label5
            // 
            label5.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(415, 351);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(50, 13);
            label5.TabIndex = 24;
            label5.Text = "Example:";
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Location = new System.Drawing.Point(617, 459);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(76, 23);
            btnOK.TabIndex = 26;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Location = new System.Drawing.Point(699, 459);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 27;
            btnCancel.Text = "&Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // txtExprDescription
            // 
            txtExprDescription.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtExprDescription.Location = new System.Drawing.Point(418, 147);
            txtExprDescription.Multiline = true;
            txtExprDescription.Name = "txtExprDescription";
            txtExprDescription.ReadOnly = true;
            txtExprDescription.ScrollBars = ScrollBars.Vertical;
            txtExprDescription.Size = new System.Drawing.Size(356, 95);
            txtExprDescription.TabIndex = 21;
            // 
            // label4
            // 
            label4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(415, 131);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(63, 13);
            label4.TabIndex = 20;
            label4.Text = "Description:";
            // 
            // lstExprName
            // 
            lstExprName.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lstExprName.FormattingEnabled = true;
            lstExprName.Location = new System.Drawing.Point(217, 147);
            lstExprName.Name = "lstExprName";
            lstExprName.Size = new System.Drawing.Size(170, 290);
            lstExprName.TabIndex = 19;
            // 
            // label3
            // 
            label3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(217, 131);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(38, 13);
            label3.TabIndex = 18;
            label3.Text = "Name:";
            // 
            // lstExprCategories
            // 
            lstExprCategories.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lstExprCategories.FormattingEnabled = true;
            lstExprCategories.Location = new System.Drawing.Point(17, 147);
            lstExprCategories.Name = "lstExprCategories";
            lstExprCategories.Size = new System.Drawing.Size(170, 290);
            lstExprCategories.TabIndex = 17;
            // 
            // label2
            // 
            label2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(17, 131);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(52, 13);
            label2.TabIndex = 16;
            label2.Text = "Category:";
            // 
            // txtExpression
            // 
            txtExpression.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtExpression.Location = new System.Drawing.Point(17, 31);
            txtExpression.Multiline = true;
            txtExpression.Name = "txtExpression";
            txtExpression.ScrollBars = ScrollBars.Vertical;
            txtExpression.Size = new System.Drawing.Size(757, 83);
            txtExpression.TabIndex = 15;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(14, 14);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(61, 13);
            label1.TabIndex = 14;
            label1.Text = "Expression:";
            // 
            // frmExpressionEditor
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(789, 496);
            Controls.Add(txtExprSyntax);
            Controls.Add(label6);
            Controls.Add(txtExprExample);
            Controls.Add(label5);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            Controls.Add(txtExprDescription);
            Controls.Add(label4);
            Controls.Add(lstExprName);
            Controls.Add(label3);
            Controls.Add(lstExprCategories);
            Controls.Add(label2);
            Controls.Add(txtExpression);
            Controls.Add(label1);
            Name = "frmExpressionEditor";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Expression Editor";
            ResumeLayout(false);
            PerformLayout();
        }

        private TextBox _txtExprSyntax;

        private TextBox txtExprSyntax
        {
            get
            {
                return _txtExprSyntax;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _txtExprSyntax = value;
            }
        }

        private Label _label6;

        private Label label6
        {
            get
            {
                return _label6;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _label6 = value;
            }
        }

        private TextBox _txtExprExample;

        private TextBox txtExprExample
        {
            get
            {
                return _txtExprExample;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _txtExprExample = value;
            }
        }

        private Label _label5;

        private Label label5
        {
            get
            {
                return _label5;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _label5 = value;
            }
        }

        private Button _btnOK;

        private Button btnOK
        {
            get
            {
                return _btnOK;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                // The setter takes the event handler off the control being replaced before storing
                // the new one, so a control never keeps a handler for a form field that no longer
                // points to it; assigning null only unhooks.
                var withEventsField__btnOK = _btnOK;
                if (withEventsField__btnOK != null)
                {
                    withEventsField__btnOK.Click -= btnOK_Click;
                }

                _btnOK = value;
                // Re-reading the stored field means the Click handler is attached to whatever was
                // just assigned, which is how the assignment in InitializeComponent wires the
                // button.
                withEventsField__btnOK = _btnOK;
                if (withEventsField__btnOK != null)
                {
                    withEventsField__btnOK.Click += btnOK_Click;
                }
            }
        }

        private Button _btnCancel;

        private Button btnCancel
        {
            get
            {
                return _btnCancel;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var withEventsField__btnCancel = _btnCancel;
                if (withEventsField__btnCancel != null)
                {
                    withEventsField__btnCancel.Click -= btnCancel_Click;
                }

                _btnCancel = value;
                withEventsField__btnCancel = _btnCancel;
                if (withEventsField__btnCancel != null)
                {
                    withEventsField__btnCancel.Click += btnCancel_Click;
                }
            }
        }

        private TextBox _txtExprDescription;

        private TextBox txtExprDescription
        {
            get
            {
                return _txtExprDescription;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _txtExprDescription = value;
            }
        }

        private Label _label4;

        private Label label4
        {
            get
            {
                return _label4;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _label4 = value;
            }
        }

        private ListBox _lstExprName;

        private ListBox lstExprName
        {
            get
            {
                return _lstExprName;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                // The name list carries two handlers: selection fills the detail boxes and a
                // double-click pastes the syntax, and both are moved together when the control is
                // replaced.
                var withEventsField__lstExprName = _lstExprName;
                if (withEventsField__lstExprName != null)
                {
                    withEventsField__lstExprName.SelectedIndexChanged -= lstExprName_SelectedIndexChanged;
                    withEventsField__lstExprName.DoubleClick -= lstExprName_DoubleClick;
                }

                _lstExprName = value;
                withEventsField__lstExprName = _lstExprName;
                if (withEventsField__lstExprName != null)
                {
                    withEventsField__lstExprName.SelectedIndexChanged += lstExprName_SelectedIndexChanged;
                    withEventsField__lstExprName.DoubleClick += lstExprName_DoubleClick;
                }
            }
        }

        private Label _label3;

        private Label label3
        {
            get
            {
                return _label3;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _label3 = value;
            }
        }

        private ListBox _lstExprCategories;

        private ListBox lstExprCategories
        {
            get
            {
                return _lstExprCategories;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                // Changing the category selection is what repopulates the name list, so this
                // wiring is what connects the two lists.
                var withEventsField__lstExprCategories = _lstExprCategories;
                if (withEventsField__lstExprCategories != null)
                {
                    withEventsField__lstExprCategories.SelectedIndexChanged -= lstExprCategories_SelectedIndexChanged;
                }

                _lstExprCategories = value;
                withEventsField__lstExprCategories = _lstExprCategories;
                if (withEventsField__lstExprCategories != null)
                {
                    withEventsField__lstExprCategories.SelectedIndexChanged += lstExprCategories_SelectedIndexChanged;
                }
            }
        }

        private Label _label2;

        private Label label2
        {
            get
            {
                return _label2;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _label2 = value;
            }
        }

        private TextBox _txtExpression;

        private TextBox txtExpression
        {
            get
            {
                return _txtExpression;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _txtExpression = value;
            }
        }

        private Label _label1;

        private Label label1
        {
            get
            {
                return _label1;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _label1 = value;
            }
        }

        /// <summary>
        /// Holds the catalogue shared by all handlers; Item1 is the category key without spaces,
        /// Item2 the name used for lookups, Item3 the syntax, Item4 the description and Item5 the
        /// example. It stays null until Load runs.
        /// </summary>
        private List<Tuple<string, string, string, string, string>> _supportedExpressions;
        private Valtatia.ExLabel.SDK.LabelContainer m_lcLabelContainer;

        public frmExpressionEditor(Valtatia.ExLabel.SDK.LabelContainer lcLabelContainer)
        {
            // The Load handler is attached before the controls exist, but it runs only when the
            // form is shown, by which time InitializeComponent and the container assignment below
            // have both finished.
            Load += frmExpressionEditor_Load;
            _supportedExpressions = null;
            InitializeComponent();
            m_lcLabelContainer = lcLabelContainer;
        }

        private void frmExpressionEditor_Load(object sender, EventArgs e)
        {
            // ToList on the next line gives a private copy, so the inserts below change only this
            // form's catalogue and not the library's list.
            _supportedExpressions = Neodynamic.SDK.Printing.ExpressionBuilder.SupportedExpressions;
            // OrderBy is a stable sort, so library entries are grouped by category while keeping
            // their original order within each category.
            _supportedExpressions = _supportedExpressions.OrderBy(t => t.Item1).ToList();
            // With no label loaded, or a label with no items, the item and item-property entries
            // are skipped and only library, field and custom entries remain.
            if (m_lcLabelContainer.ThermalLabel is object && m_lcLabelContainer.ThermalLabel.Items.Count > 0)
            {
                foreach (var item in m_lcLabelContainer.ThermalLabel.Items)
                {
                    string itemName = item.Name;
                    // Duplicate names are checked across every category with a case-sensitive
                    // comparison, so an item whose name matches any existing Item2 is not added
                    // again. Names that are blank or only whitespace are ignored.
                    if (!string.IsNullOrWhiteSpace(itemName) && _supportedExpressions.Find(t => Operators.CompareString(t.Item2, itemName, false) == 0) == null)
                        _supportedExpressions.Insert(0, new Tuple<string, string, string, string, string>("Items", item.Name, string.Format("[Items!{0}]", item.Name), string.Format("Returns the content of item '{0}'.", item.Name), string.Format("[Items!{0}]", item.Name)));
                    // Only public properties marked with the library's Expressionable attribute
                    // are listed. They are walked in descending name order and each one is
                    // inserted at the front, so each item's properties end up in ascending order.
                    foreach (var p in item.GetType().GetProperties().Where(p => Attribute.IsDefined(p, typeof(Neodynamic.SDK.Printing.ExpressionableAttribute))).OrderByDescending(p => p.Name))
                    {
                        string itemAttributeName = item.Name + "." + p.Name;
                        // Labels the property type for the description: enums get "Enum ",
                        // primitives and strings get nothing, and any other type gets "Class ".
                        // For a string property P on item A, the description reads "Gets the item
                        // attribute 'A.P'. Type: System.String", then a blank line, then the
                        // SetAttribute hint.
                        string itemAttributeDesc = p.PropertyType.IsEnum ? "Enum " : p.PropertyType.IsPrimitive || p.PropertyType == typeof(string) ? "" : "Class ";
                        // The duplicate test uses the combined "item.property" name, so the same
                        // property name on two different items gives two entries.
                        if (_supportedExpressions.Find(t => Operators.CompareString(t.Item2, itemAttributeName, false) == 0) == null)
                            _supportedExpressions.Insert(0, new Tuple<string, string, string, string, string>("ItemsAttributes", itemAttributeName, string.Format("[Items!{0}]", itemAttributeName), string.Format("Gets the item attribute '{0}'. {1}Type: {2}{3}{4}To set this attribute, use the SetAttribute function.", itemAttributeName, itemAttributeDesc, p.PropertyType, Environment.NewLine, Environment.NewLine), string.Format("[Items!{0}]", itemAttributeName)));
                    }
                }
            }

            // Only the Fields collection is checked for null or empty here; each non-blank field
            // name not already used by another entry becomes a DataFields entry referenced as
            // [DataFields!name].
            if (m_lcLabelContainer.LabelDatabase.Fields is object && m_lcLabelContainer.LabelDatabase.Fields.Count > 0)
            {
                foreach (var fieldName in m_lcLabelContainer.LabelDatabase.Fields)
                {
                    if (!string.IsNullOrWhiteSpace(fieldName) && _supportedExpressions.Find(t => Operators.CompareString(t.Item2, fieldName, false) == 0) == null)
                        _supportedExpressions.Insert(0, new Tuple<string, string, string, string, string>("DataFields", fieldName, string.Format("[DataFields!{0}]", fieldName), string.Format("Returns the content of Data Field  '{0}'.", fieldName), string.Format("[DataFields!{0}]", fieldName)));
                }
            }

            // Custom Functions

            var descCF_GetCoOLLogoPath = "Returns a path of CoOL photo based on the percentage.\r\n";
            // Builds a multi-line description with CRLF breaks, listing the thirteen logo file
            // names that the description says must exist.
            descCF_GetCoOLLogoPath += "Must have these logos:\r\n";
            descCF_GetCoOLLogoPath += " 1. Cool_Logo_Ruler_00.png\r\n";
            descCF_GetCoOLLogoPath += " 2. Cool_Logo_Ruler_05.png\r\n";
            descCF_GetCoOLLogoPath += " 3. Cool_Logo_Ruler_10.png\r\n";
            descCF_GetCoOLLogoPath += " 4. Cool_Logo_Ruler_20.png\r\n";
            descCF_GetCoOLLogoPath += " 5. Cool_Logo_Ruler_30.png\r\n";
            descCF_GetCoOLLogoPath += " 6. Cool_Logo_Ruler_40.png\r\n";
            descCF_GetCoOLLogoPath += " 7. Cool_Logo_Ruler_50.png\r\n";
            descCF_GetCoOLLogoPath += " 8. Cool_Logo_Ruler_60.png\r\n";
            descCF_GetCoOLLogoPath += " 9. Cool_Logo_Ruler_70.png\r\n";
            descCF_GetCoOLLogoPath += " 10. Cool_Logo_Ruler_80.png\r\n";
            descCF_GetCoOLLogoPath += " 11. Cool_Logo_Ruler_90.png\r\n";
            descCF_GetCoOLLogoPath += " 12. Cool_Logo_Ruler_95.png\r\n";
            descCF_GetCoOLLogoPath += " 13. Cool_Logo_Ruler_100.png\r\n";

            // A verbatim string, so each doubled quote becomes one quote in the shown example; the
            // next two lines use ordinary escapes, and the doubled backslash there shows a single
            // backslash.
            var exampleCF_GetCoOLLogoPath = @"1. CF_GetCoOLLogoPath([DataFields!CoOLPercentage], ""Cool_Logo_Ruler_"","".png"",""""))";
            exampleCF_GetCoOLLogoPath += "\r\n2. CF_GetCoOLLogoPath([DataFields!CoOLPercentage], \"Cool_Logo_Ruler_\",\".png\",\"Labels\")";
            exampleCF_GetCoOLLogoPath += "\r\n3. CF_GetCoOLLogoPath([DataFields!CoOLPercentage], \"Cool_Logo_Ruler_\",\".png\",\"C:\\\\Labels\")";

            // Custom function entries are inserted without a duplicate check. Because they go to
            // the front, a name they share with an earlier entry is the one found first when a
            // name is selected.
            _supportedExpressions.Insert(0, new Tuple<string, string, string, string, string>("CustomFunctions", "CF_GetCoOLLogoPath", "CF_GetCoOLLogoPath(strPercentage as String, strLogoPrefix as String, strLogoSuffix as String, strSrcLogoFolder as String)", descCF_GetCoOLLogoPath ?? "", exampleCF_GetCoOLLogoPath ?? ""));

            // For this entry the syntax text also holds the parameter notes after a blank line, so
            // the syntax box shows them and a double-click pastes them into the expression along
            // with the call.
            _supportedExpressions.Insert(0, new Tuple<string, string, string, string, string>("CustomFunctions", "CF_GetRetail13DigitPriceEmbeddedBarcode", "CF_GetRetail13DigitPriceEmbeddedBarcode(strGS1ItemIDWithPrefix As String, strPrice2Decimal As String)" + "\r\n\r\nWhere: " + "\r\n  - strGS1ItemIDWithPrefix: Must be 6 digits (2 digits GS1 Prefix + 4 digits GS1 Item ID)" + "\r\n  - strPrice2Decimal: Price with 2 decimal places", "VMN13 - Retail 13-Digit Price Embedded Barcode", @"CF_GetRetail13DigitPriceEmbeddedBarcode(""222452"",""26.88"")"));

            _supportedExpressions.Insert(0, new Tuple<string, string, string, string, string>("CustomFunctions", "CF_GetPriceVerifier5Digit", "CF_GetPriceVerifier5Digit(strPrice5Digit as String)", "Check digit calculation for the five-digit price field", "CF_GetPriceVerifier5Digit(\"12345\")"));

            _supportedExpressions.Insert(0, new Tuple<string, string, string, string, string>("CustomFunctions", "CF_GetPriceVerifier4Digit", "CF_GetPriceVerifier4Digit(strPrice4Digit as String)", "Check digit calculation for the four-digit price field", "CF_GetPriceVerifier4Digit(\"1234\")"));

            _supportedExpressions.Insert(0, new Tuple<string, string, string, string, string>("CustomFunctions", "CF_CStrProperCase", "CF_CStrProperCase(strData as String)", "Capitalize first letter of each word in a string format", "CF_CStrProperCase(\"I AM EXLABEL\")"));


            // Other Functions
            _supportedExpressions.Insert(0, new Tuple<string, string, string, string, string>("Variables", "EAN128_FIELD_TERMINATOR", "EAN128_FIELD_TERMINATOR", "Return EAN128 Field Terminator", "Return EAN128 Field Terminator"));

            // Category keys are turned into display text by adding a space before "Functions" and
            // "Operators", for example "CustomFunctions" becomes "Custom Functions", and Distinct
            // leaves one entry per category. The list is never empty, because the custom functions
            // and the variable are always added.
            var cats = _supportedExpressions.Select(t => t.Item1.Replace("Functions", " Functions").Replace("Operators", " Operators")).Distinct().ToList();
            cats.Sort();

            // Binding the data source selects an item in the category list, which normally
            // triggers the category handler and, through it, fills the name list and the detail
            // boxes.
            lstExprCategories.DataSource = cats;
        }

        /// <summary>
        /// Callers set this before showing the dialog to edit existing text and read it afterwards;
        /// it is the raw text box content and is not checked in any way.
        /// </summary>
        public string Expression
        {
            get
            {
                return txtExpression.Text;
            }

            set
            {
                txtExpression.Text = value;
            }
        }

        private void lstExprCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reverses the display formatting by removing every space, so "Custom Functions"
            // matches the key "CustomFunctions" again. The handler expects a current selection.
            var Category = lstExprCategories.SelectedItem.ToString().Replace(" ", "");
            // The filtered names keep the catalogue's list order, so front-inserted entries such
            // as the custom functions are listed in the reverse order of their inserts.
            lstExprName.DataSource = _supportedExpressions.Where(t => Operators.CompareString(t.Item1, Category, false) == 0).Select(t => t.Item2).ToList();
        }

        private void lstExprName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected name is the only link back to the catalogue; the lookups below search
            // all categories, not just the current one.
            var Name = lstExprName.SelectedItem.ToString();

            // Each of the three boxes takes the first tuple whose name matches exactly with case
            // sensitivity, so an earlier entry hides any later one with the same name.
            txtExprSyntax.Text = _supportedExpressions.Where(t => Operators.CompareString(t.Item2, Name, false) == 0).First().Item3;
            txtExprDescription.Text = _supportedExpressions.Where(t => Operators.CompareString(t.Item2, Name, false) == 0).First().Item4;
            txtExprExample.Text = _supportedExpressions.Where(t => Operators.CompareString(t.Item2, Name, false) == 0).First().Item5;
        }

        private void lstExprName_DoubleClick(object sender, EventArgs e)
        {
            // Nothing is pasted when no name is selected; the pasted text is whatever the syntax
            // box currently shows, which the selection handler has already filled.
            if (lstExprName.SelectedItem != null)
            {
                string Expression = txtExprSyntax.Text;
                // Inserts at the caret and does not replace any selected text. For example, with
                // text "A+B", the caret at 2 and syntax "X", the result is "A+XB".
                txtExpression.Text = txtExpression.Text.Insert(txtExpression.SelectionStart, Expression);
                // Moves the caret to the end of the whole expression, not just past the inserted
                // text; in the example it goes to 4, not 3.
                txtExpression.SelectionStart = txtExpression.Text.Length;
                txtExpression.Focus();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown as a dialog closes it, and the caller then
            // reads Expression.
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel closes the dialog the same way; the text box keeps what was typed, so callers
            // are expected to ignore Expression when the result is Cancel.
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
