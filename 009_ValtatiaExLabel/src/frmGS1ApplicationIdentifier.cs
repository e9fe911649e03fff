/*
 * Shows a dialog for picking one GS1 Application Identifier (AI) code from a fixed list, which the
 * user can filter by code or description before confirming one row. When the form loads,
 * PopulateAIList builds every code and description pair into the master list m_lstAI and shows it
 * in the list view. That list stays the master copy for the life of the form. Each change to the
 * search box clears the view and re-adds the matching items from m_lstAI, so the visible rows are
 * always a subset of the master list in its original order. Pressing OK with a row selected copies
 * that row's code into AICode and sets DialogResult.OK. Cancel sets DialogResult.Cancel and leaves
 * AICode as it was, so a caller should check the result before reading AICode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace Valtatia.ExLabel
{
    /// <summary>
    /// Form that shows the AI catalogue and returns the chosen code. Its child controls are
    /// internal virtual properties. Three of them (txtSearch, butCancel and btnOK) wrap backing
    /// fields whose setters attach this form's event handlers. Because of that, assigning a control
    /// anywhere, including inside InitializeComponent, moves the handler onto the new instance and
    /// removes it from the one being replaced. The list view and the label are plain
    /// auto-properties with no handler behind them.
    /// </summary>
    [DesignerGenerated]
    public class frmGS1ApplicationIdentifier : Form
    {
        /// <summary>
        /// Container for designer components that need disposal; Dispose releases it only on the
        /// explicit disposal path and only when it is non-null.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Backing field for txtSearch. Write it only through the property, so that the TextChanged
        /// handler follows whichever text box is current.
        /// </summary>
        private TextBox _txtSearch;
        /// <summary>
        /// Backing field for butCancel. Write it only through the property, so that the Click
        /// handler follows whichever button is current.
        /// </summary>
        private Button _butCancel;
        /// <summary>
        /// Backing field for btnOK. Write it only through the property, so that the Click handler
        /// follows whichever button is current.
        /// </summary>
        private Button _btnOK;
        /// <summary>
        /// Master catalogue of every row, built once by PopulateAIList. The list view holds either
        /// all of these instances or a filtered subset of the same instances, so filtering never
        /// creates new ListViewItem objects and never drops an entry for good. The list must be
        /// non-null before any search text changes, which the constructor ensures.
        /// </summary>
        private List<ListViewItem> m_lstAI;
        /// <summary>
        /// Backing field for AICode; null until btnOK_Click stores a code.
        /// </summary>
        private string _AICode;

        /// <summary>
        /// Attaches the Load handler, allocates the master list, then builds the controls. The list
        /// is allocated before InitializeComponent, so any event raised while the controls are
        /// being set up finds a valid, if empty, list. The catalogue itself is filled later, in the
        /// Load handler, not here.
        /// </summary>
        public frmGS1ApplicationIdentifier()
        {
            // Load is raised before the form is first displayed, after the controls exist, so
            // PopulateAIList can configure the list view and add rows to it.
            Load += frmGS1ApplicationIdentifier_Load;
            // One list for the whole life of the form: PopulateAIList adds to it, and the search
            // handler only reads it.
            m_lstAI = new List<ListViewItem>();
            // Assigning txtSearch, butCancel and btnOK inside this call goes through their
            // property setters, which is where their TextChanged and Click handlers are attached.
            InitializeComponent();
        }

        /// <summary>
        /// Standard Form disposal. It releases the component container only on explicit disposal,
        /// then always hands over to the base class, which disposes the form's child controls and
        /// window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // disposing is false when this is reached from finalization; other managed objects
                // must not be touched then, so the container is disposed only on the explicit
                // path.
                if (disposing && components != null)
                    components.Dispose();
            }
            finally
            {
                // Placed in finally so that the base cleanup still runs if disposing the container
                // throws.
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Creates the label, search box, list view and two buttons, sets their layout, then adds
        /// them to the form. Layout is suspended until every property is set, so the form is laid
        /// out once rather than after each assignment. The list view is anchored top, left and
        /// right, so it widens with the form but keeps its height. Both buttons are anchored
        /// bottom-right. btnOK has DialogResult.None, so clicking it does not close the form by
        /// itself and btnOK_Click decides. butCancel carries DialogResult.Cancel, so it closes a
        /// modal form even without its handler. DebuggerStepThrough makes the debugger step over
        /// this method.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            lblSearch = new Label();
            txtSearch = new TextBox();
            lvApplicationIdentifiers = new ListView();
            butCancel = new Button();
            btnOK = new Button();
            SuspendLayout();
            lblSearch.AutoSize = true;
            lblSearch.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            lblSearch.Location = new Point(3, 385);
            lblSearch.Name = "lblSearch";
            lblSearch.Size = new Size(163, 16);
            lblSearch.TabIndex = 5;
            lblSearch.Text = "Search (AI or Description):";
            txtSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtSearch.Location = new Point(172, 384);
            txtSearch.Multiline = false;
            txtSearch.Name = "txtSearch";
            txtSearch.Size = new Size(421, 20);
            txtSearch.TabIndex = 4;
            lvApplicationIdentifiers.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lvApplicationIdentifiers.Location = new Point(6, 6);
            lvApplicationIdentifiers.Name = "lvApplicationIdentifiers";
            lvApplicationIdentifiers.Size = new Size(587, 372);
            lvApplicationIdentifiers.TabIndex = 3;
            lvApplicationIdentifiers.UseCompatibleStateImageBehavior = false;
            butCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            butCancel.DialogResult = DialogResult.Cancel;
            butCancel.Location = new Point(518, 456);
            butCancel.Name = "butCancel";
            butCancel.Size = new Size(75, 23);
            butCancel.TabIndex = 6;
            butCancel.Text = "Cancel";
            butCancel.UseVisualStyleBackColor = true;
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.DialogResult = DialogResult.None;
            btnOK.Location = new Point(437, 456);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 6;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(598, 491);
            Controls.Add(btnOK);
            Controls.Add(butCancel);
            Controls.Add(lblSearch);
            Controls.Add(txtSearch);
            Controls.Add(lvApplicationIdentifiers);
            Name = "frmGS1ApplicationIdentifier";
            StartPosition = FormStartPosition.CenterParent;
            Text = "GS1 Application Identifier";
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Caption next to the search box; no events are attached to it, so a plain auto-property
        /// is enough.
        /// </summary>
        internal virtual Label lblSearch { get; set; }

        /// <summary>
        /// Search box property. The setter removes txtSearch_TextChanged from the previous box and
        /// attaches it to the new one, so only the current box drives the filter and a replaced box
        /// stops triggering it. Assigning null just removes the handler.
        /// </summary>
        internal virtual TextBox txtSearch
        {
            // The filter handler reads txtSearch.Text through this getter, so it always sees the
            // box the setter last stored.
            get => _txtSearch;
            // Synchronized locks this form instance for the length of the setter, so two calls
            // cannot interleave their remove and attach steps.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // One delegate is used for both -= and +=. Removal works because delegates bound
                // to the same method and the same target compare equal.
                EventHandler value1 = txtSearch_TextChanged;
                // Capture the old box before overwriting the field, since the handler has to come
                // off that instance.
                var textBox = _txtSearch;
                // The field is null the first time the property is set from InitializeComponent,
                // so the handler is removed only when a box was already there.
                if (textBox != null)
                    textBox.TextChanged -= value1;
                // Store the new box first; the handler is then attached to whatever the field now
                // holds.
                _txtSearch = value;
                // Re-read from the field so that the instance that gets the handler is exactly the
                // one the getter will return.
                textBox = _txtSearch;
                if (textBox != null)
                    textBox.TextChanged += value1;
            }
        }

        /// <summary>
        /// No handler is wired through this property. Rows are chosen with the mouse or keyboard
        /// and confirmed with the OK button.
        /// </summary>
        internal virtual ListView lvApplicationIdentifiers { get; set; }

        /// <summary>
        /// Same remove-then-attach pattern as txtSearch, here for the Cancel button's Click event.
        /// </summary>
        internal virtual Button butCancel
        {
            get => _butCancel;
            // Synchronized locks this form instance while the handler moves from the old button to
            // the new one.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = butCancel_Click;
                var button = _butCancel;
                // Null on the first assignment from InitializeComponent, so there is nothing to
                // remove then.
                if (button != null)
                    button.Click -= value1;
                _butCancel = value;
                button = _butCancel;
                // Attach only when a button was assigned; setting null leaves butCancel_Click on
                // no button.
                if (button != null)
                    button.Click += value1;
            }
        }

        /// <summary>
        /// Same pattern for the OK button. Because btnOK.DialogResult is None, this Click handler
        /// is the only path that closes the form with DialogResult.OK.
        /// </summary>
        internal virtual Button btnOK
        {
            get => _btnOK;
            // Synchronized locks this form instance while the handler moves from the old button to
            // the new one.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = btnOK_Click;
                var button = _btnOK;
                // Null on the first assignment from InitializeComponent, so there is nothing to
                // remove then.
                if (button != null)
                    button.Click -= value1;
                _btnOK = value;
                button = _btnOK;
                // Attach only when a button was assigned; setting null leaves btnOK_Click on no
                // button.
                if (button != null)
                    button.Click += value1;
            }
        }

        /// <summary>
        /// The dialog's result: the text of the AI column of the confirmed row, such as "01" or
        /// "3103". It is kept as a string so that leading zeros survive. Only btnOK_Click sets it
        /// from within the form, and only when a row is selected. Cancel leaves it unchanged, so
        /// callers should read it only after DialogResult.OK. The public setter lets a caller
        /// assign a value, but nothing in this form reads it to preselect a row.
        /// </summary>
        public string AICode
        {
            // Returns null if no code was confirmed and no caller has assigned one.
            get => _AICode;
            set => _AICode = value;
        }

        /// <summary>
        /// Sets up the list view as a two-column grid, fills the master list with the fixed
        /// catalogue, then shows all of it. Each row is a ListViewItem built from a two-element
        /// array. Element 0 becomes the item text and the AI column, and element 1 becomes the
        /// Description subitem. btnOK_Click reads element 0 back, and the search tests both
        /// elements. It is called from the Load handler, and its exceptions are handled there.
        /// </summary>
        private void PopulateAIList()
        {
            // Details view is needed for the column headers and the description text to appear; in
            // the icon and list views only the code would be shown.
            lvApplicationIdentifiers.View = View.Details;
            // Grid lines separate the many rows whose descriptions are identical and differ only
            // in the code.
            lvApplicationIdentifiers.GridLines = true;
            // FullRowSelect lets a click on the description select the row, so the user does not
            // have to hit the narrow code column before pressing OK.
            lvApplicationIdentifiers.FullRowSelect = true;
            // The column order matches the array order of every entry below: AI first, Description
            // second.
            lvApplicationIdentifiers.Columns.Add("AI");
            lvApplicationIdentifiers.Columns.Add("Description");
            // Entries are added in ascending text order of the code: "37" comes after "3695", and
            // "7040" comes before "710". No sort order is set on the view, so it shows rows in
            // insertion order. The filter keeps that order because it walks this list from the
            // start.
            m_lstAI.Add(new ListViewItem(new[] { "00", "Serial Shipping Container Code (SSCC)" }));
            m_lstAI.Add(new ListViewItem(new[] { "01", "Global Trade Item Number (GTIN)" }));
            m_lstAI.Add(new ListViewItem(new[] { "02", "GTIN of contained trade items" }));
            m_lstAI.Add(new ListViewItem(new[] { "10", "Batch or lot number" }));
            m_lstAI.Add(new ListViewItem(new[] { "11", "Production date (YYMMDD)" }));
            m_lstAI.Add(new ListViewItem(new[] { "12", "Due date (YYMMDD)" }));
            m_lstAI.Add(new ListViewItem(new[] { "13", "Packaging date (YYMMDD)" }));
            m_lstAI.Add(new ListViewItem(new[] { "15", "Best before date (YYMMDD)" }));
            m_lstAI.Add(new ListViewItem(new[] { "16", "Sell by date (YYMMDD)" }));
            m_lstAI.Add(new ListViewItem(new[] { "17", "Expiration date (YYMMDD)" }));
            m_lstAI.Add(new ListViewItem(new[] { "20", "Internal product variant" }));
            m_lstAI.Add(new ListViewItem(new[] { "21", "Serial number" }));
            m_lstAI.Add(new ListViewItem(new[] { "22", "Consumer product variant" }));
            // Three-digit codes such as 235 fall between the two-digit ones because ordering is by
            // character, not by numeric value.
            m_lstAI.Add(new ListViewItem(new[] { "235", "Third Party Controlled, Serialised Extension of GTIN (TPX)" }));
            m_lstAI.Add(new ListViewItem(new[] { "240", "Additional product identification assigned by the manufacturer" }));
            m_lstAI.Add(new ListViewItem(new[] { "241", "Customer part number" }));
            m_lstAI.Add(new ListViewItem(new[] { "242", "Made-to-Order variation number" }));
            m_lstAI.Add(new ListViewItem(new[] { "243", "Packaging component number" }));
            m_lstAI.Add(new ListViewItem(new[] { "250", "Secondary serial number" }));
            m_lstAI.Add(new ListViewItem(new[] { "251", "Reference to source entity" }));
            m_lstAI.Add(new ListViewItem(new[] { "253", "Global Document Type Identifier (GDTI)" }));
            m_lstAI.Add(new ListViewItem(new[] { "254", "GLN extension component" }));
            m_lstAI.Add(new ListViewItem(new[] { "255", "Global Coupon Number (GCN)" }));
            m_lstAI.Add(new ListViewItem(new[] { "30", "Variable count of items (variable measure trade item)" }));
            // Codes that differ only in the last digit, such as 3100 to 3105, share one
            // description and are listed as separate rows. The user therefore picks the exact
            // four-digit code, and AICode returns it verbatim. Searching for the shared
            // description text shows all six rows together.
            m_lstAI.Add(new ListViewItem(new[] { "3100", "Net weight, kilograms (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3101", "Net weight, kilograms (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3102", "Net weight, kilograms (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3103", "Net weight, kilograms (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3104", "Net weight, kilograms (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3105", "Net weight, kilograms (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3110", "Length or first dimension, metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3111", "Length or first dimension, metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3112", "Length or first dimension, metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3113", "Length or first dimension, metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3114", "Length or first dimension, metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3115", "Length or first dimension, metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3120", "Width, diameter, or second dimension, metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3121", "Width, diameter, or second dimension, metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3122", "Width, diameter, or second dimension, metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3123", "Width, diameter, or second dimension, metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3124", "Width, diameter, or second dimension, metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3125", "Width, diameter, or second dimension, metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3130", "Depth, thickness, height, or third dimension, metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3131", "Depth, thickness, height, or third dimension, metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3132", "Depth, thickness, height, or third dimension, metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3133", "Depth, thickness, height, or third dimension, metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3134", "Depth, thickness, height, or third dimension, metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3135", "Depth, thickness, height, or third dimension, metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3140", "Area, square metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3141", "Area, square metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3142", "Area, square metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3143", "Area, square metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3144", "Area, square metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3145", "Area, square metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3150", "Net volume, litres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3151", "Net volume, litres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3152", "Net volume, litres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3153", "Net volume, litres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3154", "Net volume, litres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3155", "Net volume, litres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3160", "Net volume, cubic metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3161", "Net volume, cubic metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3162", "Net volume, cubic metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3163", "Net volume, cubic metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3164", "Net volume, cubic metres (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3165", "Net volume, cubic metres (variable measure trade item)" }));
            // The same six-row pattern, final digits 0 to 5 under one description, continues
            // through the 32xx to 36xx groups with other units and measures.
            m_lstAI.Add(new ListViewItem(new[] { "3200", "Net weight, pounds (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3201", "Net weight, pounds (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3202", "Net weight, pounds (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3203", "Net weight, pounds (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3204", "Net weight, pounds (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3205", "Net weight, pounds (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3210", "Length or first dimension, inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3211", "Length or first dimension, inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3212", "Length or first dimension, inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3213", "Length or first dimension, inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3214", "Length or first dimension, inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3215", "Length or first dimension, inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3220", "Length or first dimension, feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3221", "Length or first dimension, feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3222", "Length or first dimension, feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3223", "Length or first dimension, feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3224", "Length or first dimension, feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3225", "Length or first dimension, feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3230", "Length or first dimension, yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3231", "Length or first dimension, yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3232", "Length or first dimension, yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3233", "Length or first dimension, yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3234", "Length or first dimension, yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3235", "Length or first dimension, yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3240", "Width, diameter, or second dimension, inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3241", "Width, diameter, or second dimension, inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3242", "Width, diameter, or second dimension, inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3243", "Width, diameter, or second dimension, inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3244", "Width, diameter, or second dimension, inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3245", "Width, diameter, or second dimension, inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3250", "Width, diameter, or second dimension, feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3251", "Width, diameter, or second dimension, feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3252", "Width, diameter, or second dimension, feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3253", "Width, diameter, or second dimension, feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3254", "Width, diameter, or second dimension, feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3255", "Width, diameter, or second dimension, feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3260", "Width, diameter, or second dimension, yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3261", "Width, diameter, or second dimension, yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3262", "Width, diameter, or second dimension, yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3263", "Width, diameter, or second dimension, yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3264", "Width, diameter, or second dimension, yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3265", "Width, diameter, or second dimension, yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3270", "Depth, thickness, height, or third dimension, inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3271", "Depth, thickness, height, or third dimension, inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3272", "Depth, thickness, height, or third dimension, inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3273", "Depth, thickness, height, or third dimension, inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3274", "Depth, thickness, height, or third dimension, inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3275", "Depth, thickness, height, or third dimension, inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3280", "Depth, thickness, height, or third dimension, feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3281", "Depth, thickness, height, or third dimension, feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3282", "Depth, thickness, height, or third dimension, feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3283", "Depth, thickness, height, or third dimension, feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3284", "Depth, thickness, height, or third dimension, feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3285", "Depth, thickness, height, or third dimension, feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3290", "Depth, thickness, height, or third dimension, yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3291", "Depth, thickness, height, or third dimension, yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3292", "Depth, thickness, height, or third dimension, yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3293", "Depth, thickness, height, or third dimension, yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3294", "Depth, thickness, height, or third dimension, yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3295", "Depth, thickness, height, or third dimension, yards (variable measure trade item)" }));
            // From here the descriptions drop the "(variable measure trade item)" suffix, so a
            // search for that suffix lists only the rows that carry it.
            m_lstAI.Add(new ListViewItem(new[] { "3300", "Logistic weight, kilograms" }));
            m_lstAI.Add(new ListViewItem(new[] { "3301", "Logistic weight, kilograms" }));
            m_lstAI.Add(new ListViewItem(new[] { "3302", "Logistic weight, kilograms" }));
            m_lstAI.Add(new ListViewItem(new[] { "3303", "Logistic weight, kilograms" }));
            m_lstAI.Add(new ListViewItem(new[] { "3304", "Logistic weight, kilograms" }));
            m_lstAI.Add(new ListViewItem(new[] { "3305", "Logistic weight, kilograms" }));
            m_lstAI.Add(new ListViewItem(new[] { "3310", "Length or first dimension, metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3311", "Length or first dimension, metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3312", "Length or first dimension, metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3313", "Length or first dimension, metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3314", "Length or first dimension, metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3315", "Length or first dimension, metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3320", "Width, diameter, or second dimension, metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3321", "Width, diameter, or second dimension, metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3322", "Width, diameter, or second dimension, metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3323", "Width, diameter, or second dimension, metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3324", "Width, diameter, or second dimension, metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3325", "Width, diameter, or second dimension, metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3330", "Depth, thickness, height, or third dimension, metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3331", "Depth, thickness, height, or third dimension, metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3332", "Depth, thickness, height, or third dimension, metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3333", "Depth, thickness, height, or third dimension, metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3334", "Depth, thickness, height, or third dimension, metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3335", "Depth, thickness, height, or third dimension, metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3340", "Area, square metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3341", "Area, square metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3342", "Area, square metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3343", "Area, square metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3344", "Area, square metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3345", "Area, square metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3350", "Logistic volume, litres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3351", "Logistic volume, litres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3352", "Logistic volume, litres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3353", "Logistic volume, litres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3354", "Logistic volume, litres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3355", "Logistic volume, litres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3360", "Logistic volume, cubic metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3361", "Logistic volume, cubic metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3362", "Logistic volume, cubic metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3363", "Logistic volume, cubic metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3364", "Logistic volume, cubic metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3365", "Logistic volume, cubic metres" }));
            m_lstAI.Add(new ListViewItem(new[] { "3370", "Kilograms per square metre" }));
            m_lstAI.Add(new ListViewItem(new[] { "3371", "Kilograms per square metre" }));
            m_lstAI.Add(new ListViewItem(new[] { "3372", "Kilograms per square metre" }));
            m_lstAI.Add(new ListViewItem(new[] { "3373", "Kilograms per square metre" }));
            m_lstAI.Add(new ListViewItem(new[] { "3374", "Kilograms per square metre" }));
            m_lstAI.Add(new ListViewItem(new[] { "3375", "Kilograms per square metre" }));
            m_lstAI.Add(new ListViewItem(new[] { "3400", "Logistic weight, pounds" }));
            m_lstAI.Add(new ListViewItem(new[] { "3401", "Logistic weight, pounds" }));
            m_lstAI.Add(new ListViewItem(new[] { "3402", "Logistic weight, pounds" }));
            m_lstAI.Add(new ListViewItem(new[] { "3403", "Logistic weight, pounds" }));
            m_lstAI.Add(new ListViewItem(new[] { "3404", "Logistic weight, pounds" }));
            m_lstAI.Add(new ListViewItem(new[] { "3405", "Logistic weight, pounds" }));
            m_lstAI.Add(new ListViewItem(new[] { "3410", "Length or first dimension, inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3411", "Length or first dimension, inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3412", "Length or first dimension, inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3413", "Length or first dimension, inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3414", "Length or first dimension, inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3415", "Length or first dimension, inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3420", "Length or first dimension, feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3421", "Length or first dimension, feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3422", "Length or first dimension, feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3423", "Length or first dimension, feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3424", "Length or first dimension, feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3425", "Length or first dimension, feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3430", "Length or first dimension, yards" }));
            m_lstAI.Add(new ListViewItem(new[] { "3431", "Length or first dimension, yards" }));
            m_lstAI.Add(new ListViewItem(new[] { "3432", "Length or first dimension, yards" }));
            m_lstAI.Add(new ListViewItem(new[] { "3433", "Length or first dimension, yards" }));
            m_lstAI.Add(new ListViewItem(new[] { "3434", "Length or first dimension, yards" }));
            m_lstAI.Add(new ListViewItem(new[] { "3435", "Length or first dimension, yards" }));
            m_lstAI.Add(new ListViewItem(new[] { "3440", "Width, diameter, or second dimension, inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3441", "Width, diameter, or second dimension, inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3442", "Width, diameter, or second dimension, inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3443", "Width, diameter, or second dimension, inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3444", "Width, diameter, or second dimension, inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3445", "Width, diameter, or second dimension, inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3450", "Width, diameter, or second dimension, feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3451", "Width, diameter, or second dimension, feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3452", "Width, diameter, or second dimension, feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3453", "Width, diameter, or second dimension, feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3454", "Width, diameter, or second dimension, feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3455", "Width, diameter, or second dimension, feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3460", "Width, diameter, or second dimension, yard" }));
            m_lstAI.Add(new ListViewItem(new[] { "3461", "Width, diameter, or second dimension, yard" }));
            m_lstAI.Add(new ListViewItem(new[] { "3462", "Width, diameter, or second dimension, yard" }));
            m_lstAI.Add(new ListViewItem(new[] { "3463", "Width, diameter, or second dimension, yard" }));
            m_lstAI.Add(new ListViewItem(new[] { "3464", "Width, diameter, or second dimension, yard" }));
            m_lstAI.Add(new ListViewItem(new[] { "3465", "Width, diameter, or second dimension, yard" }));
            m_lstAI.Add(new ListViewItem(new[] { "3470", "Depth, thickness, height, or third dimension, inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3471", "Depth, thickness, height, or third dimension, inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3472", "Depth, thickness, height, or third dimension, inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3473", "Depth, thickness, height, or third dimension, inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3474", "Depth, thickness, height, or third dimension, inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3475", "Depth, thickness, height, or third dimension, inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3480", "Depth, thickness, height, or third dimension, feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3481", "Depth, thickness, height, or third dimension, feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3482", "Depth, thickness, height, or third dimension, feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3483", "Depth, thickness, height, or third dimension, feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3484", "Depth, thickness, height, or third dimension, feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3485", "Depth, thickness, height, or third dimension, feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3490", "Depth, thickness, height, or third dimension, yards" }));
            m_lstAI.Add(new ListViewItem(new[] { "3491", "Depth, thickness, height, or third dimension, yards" }));
            m_lstAI.Add(new ListViewItem(new[] { "3492", "Depth, thickness, height, or third dimension, yards" }));
            m_lstAI.Add(new ListViewItem(new[] { "3493", "Depth, thickness, height, or third dimension, yards" }));
            m_lstAI.Add(new ListViewItem(new[] { "3494", "Depth, thickness, height, or third dimension, yards" }));
            m_lstAI.Add(new ListViewItem(new[] { "3495", "Depth, thickness, height, or third dimension, yards" }));
            m_lstAI.Add(new ListViewItem(new[] { "3500", "Area, square inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3501", "Area, square inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3502", "Area, square inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3503", "Area, square inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3504", "Area, square inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3505", "Area, square inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3510", "Area, square feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3511", "Area, square feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3512", "Area, square feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3513", "Area, square feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3514", "Area, square feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3515", "Area, square feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3520", "Area, square yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3521", "Area, square yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3522", "Area, square yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3523", "Area, square yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3524", "Area, square yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3525", "Area, square yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3530", "Area, square inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3531", "Area, square inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3532", "Area, square inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3533", "Area, square inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3534", "Area, square inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3535", "Area, square inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3540", "Area, square feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3541", "Area, square feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3542", "Area, square feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3543", "Area, square feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3544", "Area, square feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3545", "Area, square feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3550", "Area, square yards" }));
            m_lstAI.Add(new ListViewItem(new[] { "3551", "Area, square yards" }));
            m_lstAI.Add(new ListViewItem(new[] { "3552", "Area, square yards" }));
            m_lstAI.Add(new ListViewItem(new[] { "3553", "Area, square yards" }));
            m_lstAI.Add(new ListViewItem(new[] { "3554", "Area, square yards" }));
            m_lstAI.Add(new ListViewItem(new[] { "3555", "Area, square yards" }));
            m_lstAI.Add(new ListViewItem(new[] { "3560", "Net weight, troy ounces (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3561", "Net weight, troy ounces (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3562", "Net weight, troy ounces (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3563", "Net weight, troy ounces (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3564", "Net weight, troy ounces (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3565", "Net weight, troy ounces (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3570", "Net weight (or volume), ounces (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3571", "Net weight (or volume), ounces (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3572", "Net weight (or volume), ounces (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3573", "Net weight (or volume), ounces (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3574", "Net weight (or volume), ounces (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3575", "Net weight (or volume), ounces (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3600", "Net volume, quarts (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3601", "Net volume, quarts (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3602", "Net volume, quarts (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3603", "Net volume, quarts (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3604", "Net volume, quarts (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3605", "Net volume, quarts (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3610", "Net volume, gallons U.S. (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3611", "Net volume, gallons U.S. (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3612", "Net volume, gallons U.S. (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3613", "Net volume, gallons U.S. (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3614", "Net volume, gallons U.S. (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3615", "Net volume, gallons U.S. (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3620", "Logistic volume, quarts" }));
            m_lstAI.Add(new ListViewItem(new[] { "3621", "Logistic volume, quarts" }));
            m_lstAI.Add(new ListViewItem(new[] { "3622", "Logistic volume, quarts" }));
            m_lstAI.Add(new ListViewItem(new[] { "3623", "Logistic volume, quarts" }));
            m_lstAI.Add(new ListViewItem(new[] { "3624", "Logistic volume, quarts" }));
            m_lstAI.Add(new ListViewItem(new[] { "3625", "Logistic volume, quarts" }));
            m_lstAI.Add(new ListViewItem(new[] { "3630", "Logistic volume, gallons U.S." }));
            m_lstAI.Add(new ListViewItem(new[] { "3631", "Logistic volume, gallons U.S." }));
            m_lstAI.Add(new ListViewItem(new[] { "3632", "Logistic volume, gallons U.S." }));
            m_lstAI.Add(new ListViewItem(new[] { "3633", "Logistic volume, gallons U.S." }));
            m_lstAI.Add(new ListViewItem(new[] { "3634", "Logistic volume, gallons U.S." }));
            m_lstAI.Add(new ListViewItem(new[] { "3635", "Logistic volume, gallons U.S." }));
            m_lstAI.Add(new ListViewItem(new[] { "3640", "Net volume, cubic inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3641", "Net volume, cubic inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3642", "Net volume, cubic inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3643", "Net volume, cubic inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3644", "Net volume, cubic inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3645", "Net volume, cubic inches (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3650", "Net volume, cubic feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3651", "Net volume, cubic feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3652", "Net volume, cubic feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3653", "Net volume, cubic feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3654", "Net volume, cubic feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3655", "Net volume, cubic feet (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3660", "Net volume, cubic yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3661", "Net volume, cubic yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3662", "Net volume, cubic yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3663", "Net volume, cubic yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3664", "Net volume, cubic yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3665", "Net volume, cubic yards (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3670", "Logistic volume, cubic inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3671", "Logistic volume, cubic inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3672", "Logistic volume, cubic inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3673", "Logistic volume, cubic inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3674", "Logistic volume, cubic inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3675", "Logistic volume, cubic inches" }));
            m_lstAI.Add(new ListViewItem(new[] { "3680", "Logistic volume, cubic feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3681", "Logistic volume, cubic feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3682", "Logistic volume, cubic feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3683", "Logistic volume, cubic feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3684", "Logistic volume, cubic feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3685", "Logistic volume, cubic feet" }));
            m_lstAI.Add(new ListViewItem(new[] { "3690", "Logistic volume, cubic yards" }));
            m_lstAI.Add(new ListViewItem(new[] { "3691", "Logistic volume, cubic yards" }));
            m_lstAI.Add(new ListViewItem(new[] { "3692", "Logistic volume, cubic yards" }));
            m_lstAI.Add(new ListViewItem(new[] { "3693", "Logistic volume, cubic yards" }));
            m_lstAI.Add(new ListViewItem(new[] { "3694", "Logistic volume, cubic yards" }));
            m_lstAI.Add(new ListViewItem(new[] { "3695", "Logistic volume, cubic yards" }));
            // "37" sits between the 36xx and 39xx groups because the list is ordered by text.
            m_lstAI.Add(new ListViewItem(new[] { "37", "Count of trade items or trade item pieces contained in a logistic unit" }));
            // The 39xx groups run through final digit 9, ten rows each, unlike the six-row measure
            // groups above; the 3940 group stops at 3943.
            m_lstAI.Add(new ListViewItem(new[] { "3900", "Applicable amount payable or Coupon value, local currency" }));
            m_lstAI.Add(new ListViewItem(new[] { "3901", "Applicable amount payable or Coupon value, local currency" }));
            m_lstAI.Add(new ListViewItem(new[] { "3902", "Applicable amount payable or Coupon value, local currency" }));
            m_lstAI.Add(new ListViewItem(new[] { "3903", "Applicable amount payable or Coupon value, local currency" }));
            m_lstAI.Add(new ListViewItem(new[] { "3904", "Applicable amount payable or Coupon value, local currency" }));
            m_lstAI.Add(new ListViewItem(new[] { "3905", "Applicable amount payable or Coupon value, local currency" }));
            m_lstAI.Add(new ListViewItem(new[] { "3906", "Applicable amount payable or Coupon value, local currency" }));
            m_lstAI.Add(new ListViewItem(new[] { "3907", "Applicable amount payable or Coupon value, local currency" }));
            m_lstAI.Add(new ListViewItem(new[] { "3908", "Applicable amount payable or Coupon value, local currency" }));
            m_lstAI.Add(new ListViewItem(new[] { "3909", "Applicable amount payable or Coupon value, local currency" }));
            m_lstAI.Add(new ListViewItem(new[] { "3910", "Applicable amount payable with ISO currency code" }));
            m_lstAI.Add(new ListViewItem(new[] { "3911", "Applicable amount payable with ISO currency code" }));
            m_lstAI.Add(new ListViewItem(new[] { "3912", "Applicable amount payable with ISO currency code" }));
            m_lstAI.Add(new ListViewItem(new[] { "3913", "Applicable amount payable with ISO currency code" }));
            m_lstAI.Add(new ListViewItem(new[] { "3914", "Applicable amount payable with ISO currency code" }));
            m_lstAI.Add(new ListViewItem(new[] { "3915", "Applicable amount payable with ISO currency code" }));
            m_lstAI.Add(new ListViewItem(new[] { "3916", "Applicable amount payable with ISO currency code" }));
            m_lstAI.Add(new ListViewItem(new[] { "3917", "Applicable amount payable with ISO currency code" }));
            m_lstAI.Add(new ListViewItem(new[] { "3918", "Applicable amount payable with ISO currency code" }));
            m_lstAI.Add(new ListViewItem(new[] { "3919", "Applicable amount payable with ISO currency code" }));
            m_lstAI.Add(new ListViewItem(new[] { "3920", "Applicable amount payable, single monetary area (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3921", "Applicable amount payable, single monetary area (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3922", "Applicable amount payable, single monetary area (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3923", "Applicable amount payable, single monetary area (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3924", "Applicable amount payable, single monetary area (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3925", "Applicable amount payable, single monetary area (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3926", "Applicable amount payable, single monetary area (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3927", "Applicable amount payable, single monetary area (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3928", "Applicable amount payable, single monetary area (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3929", "Applicable amount payable, single monetary area (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3930", "Applicable amount payable with ISO currency code (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3931", "Applicable amount payable with ISO currency code (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3932", "Applicable amount payable with ISO currency code (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3933", "Applicable amount payable with ISO currency code (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3934", "Applicable amount payable with ISO currency code (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3935", "Applicable amount payable with ISO currency code (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3936", "Applicable amount payable with ISO currency code (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3937", "Applicable amount payable with ISO currency code (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3938", "Applicable amount payable with ISO currency code (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3939", "Applicable amount payable with ISO currency code (variable measure trade item)" }));
            m_lstAI.Add(new ListViewItem(new[] { "3940", "Percentage discount of a coupon" }));
            m_lstAI.Add(new ListViewItem(new[] { "3941", "Percentage discount of a coupon" }));
            m_lstAI.Add(new ListViewItem(new[] { "3942", "Percentage discount of a coupon" }));
            m_lstAI.Add(new ListViewItem(new[] { "3943", "Percentage discount of a coupon" }));
            // The search matches any part of a code. Typing "41" shows 410 to 417, and also other
            // codes containing those characters, such as 3141 and 3410.
            m_lstAI.Add(new ListViewItem(new[] { "400", "Customers purchase order number" }));
            m_lstAI.Add(new ListViewItem(new[] { "401", "Global Identification Number for Consignment (GINC)" }));
            m_lstAI.Add(new ListViewItem(new[] { "402", "Global Shipment Identification Number (GSIN)" }));
            m_lstAI.Add(new ListViewItem(new[] { "403", "Routing code" }));
            m_lstAI.Add(new ListViewItem(new[] { "410", "Ship to - Deliver to Global Location Number" }));
            m_lstAI.Add(new ListViewItem(new[] { "411", "Bill to - Invoice to Global Location Number" }));
            m_lstAI.Add(new ListViewItem(new[] { "412", "Purchased from Global Location Number" }));
            m_lstAI.Add(new ListViewItem(new[] { "413", "Ship for - Deliver for - Forward to Global Location Number" }));
            m_lstAI.Add(new ListViewItem(new[] { "414", "Identification of a physical location - Global Location Number" }));
            m_lstAI.Add(new ListViewItem(new[] { "415", "Global Location Number of the invoicing party" }));
            m_lstAI.Add(new ListViewItem(new[] { "416", "GLN of the production or service location" }));
            m_lstAI.Add(new ListViewItem(new[] { "417", "Party GLN" }));
            m_lstAI.Add(new ListViewItem(new[] { "420", "Ship to - Deliver to postal code within a single postal authority" }));
            m_lstAI.Add(new ListViewItem(new[] { "421", "Ship to - Deliver to postal code with ISO country code" }));
            m_lstAI.Add(new ListViewItem(new[] { "422", "Country of origin of a trade item" }));
            m_lstAI.Add(new ListViewItem(new[] { "423", "Country of initial processing" }));
            m_lstAI.Add(new ListViewItem(new[] { "424", "Country of processing" }));
            m_lstAI.Add(new ListViewItem(new[] { "425", "Country of disassembly" }));
            m_lstAI.Add(new ListViewItem(new[] { "426", "Country covering full process chain" }));
            m_lstAI.Add(new ListViewItem(new[] { "427", "Country subdivision Of origin" }));
            m_lstAI.Add(new ListViewItem(new[] { "7001", "NATO Stock Number (NSN)" }));
            m_lstAI.Add(new ListViewItem(new[] { "7002", "UN/ECE meat carcasses and cuts classification" }));
            m_lstAI.Add(new ListViewItem(new[] { "7003", "Expiration date and time" }));
            m_lstAI.Add(new ListViewItem(new[] { "7004", "Active potency" }));
            m_lstAI.Add(new ListViewItem(new[] { "7005", "Catch area" }));
            m_lstAI.Add(new ListViewItem(new[] { "7006", "First freeze date" }));
            m_lstAI.Add(new ListViewItem(new[] { "7007", "Harvest date" }));
            m_lstAI.Add(new ListViewItem(new[] { "7008", "Species for fishery purposes" }));
            m_lstAI.Add(new ListViewItem(new[] { "7009", "Fishing gear type" }));
            m_lstAI.Add(new ListViewItem(new[] { "7010", "Production method" }));
            m_lstAI.Add(new ListViewItem(new[] { "7020", "Refurbishment lot ID" }));
            m_lstAI.Add(new ListViewItem(new[] { "7021", "Functional status" }));
            m_lstAI.Add(new ListViewItem(new[] { "7022", "Revision status" }));
            m_lstAI.Add(new ListViewItem(new[] { "7023", "Global Individual Asset Identifier (GIAI) of an assembly" }));
            m_lstAI.Add(new ListViewItem(new[] { "7030", "Number of processor with ISO Country Code" }));
            m_lstAI.Add(new ListViewItem(new[] { "7031", "Number of processor with ISO Country Code" }));
            m_lstAI.Add(new ListViewItem(new[] { "7032", "Number of processor with ISO Country Code" }));
            m_lstAI.Add(new ListViewItem(new[] { "7033", "Number of processor with ISO Country Code" }));
            m_lstAI.Add(new ListViewItem(new[] { "7034", "Number of processor with ISO Country Code" }));
            m_lstAI.Add(new ListViewItem(new[] { "7035", "Number of processor with ISO Country Code" }));
            m_lstAI.Add(new ListViewItem(new[] { "7036", "Number of processor with ISO Country Code" }));
            m_lstAI.Add(new ListViewItem(new[] { "7037", "Number of processor with ISO Country Code" }));
            m_lstAI.Add(new ListViewItem(new[] { "7038", "Number of processor with ISO Country Code" }));
            m_lstAI.Add(new ListViewItem(new[] { "7039", "Number of processor with ISO Country Code" }));
            m_lstAI.Add(new ListViewItem(new[] { "7040", "GS1 UIC with Extension 1 and Importer index" }));
            // These descriptions name countries, so a country search reaches them too: "France"
            // shows only the 711 row.
            m_lstAI.Add(new ListViewItem(new[] { "710", "National Healthcare Reimbursement Number (NHRN) - Germany PZN" }));
            m_lstAI.Add(new ListViewItem(new[] { "711", "National Healthcare Reimbursement Number (NHRN) - France CIP" }));
            m_lstAI.Add(new ListViewItem(new[] { "712", "National Healthcare Reimbursement Number (NHRN) - Spain CN" }));
            m_lstAI.Add(new ListViewItem(new[] { "713", "National Healthcare Reimbursement Number (NHRN) - Brasil DRN" }));
            m_lstAI.Add(new ListViewItem(new[] { "714", "National Healthcare Reimbursement Number (NHRN) - Portugal AIM" }));
            m_lstAI.Add(new ListViewItem(new[] { "8001", "Roll products (width, length, core diameter, direction, splices)" }));
            m_lstAI.Add(new ListViewItem(new[] { "8002", "Cellular mobile telephone identifier" }));
            m_lstAI.Add(new ListViewItem(new[] { "8003", "Global Returnable Asset Identifier (GRAI)" }));
            m_lstAI.Add(new ListViewItem(new[] { "8004", "Global Individual Asset Identifier (GIAI)" }));
            m_lstAI.Add(new ListViewItem(new[] { "8005", "Price per unit of measure" }));
            m_lstAI.Add(new ListViewItem(new[] { "8006", "Identification of an individual trade item piece" }));
            m_lstAI.Add(new ListViewItem(new[] { "8007", "International Bank Account Number (IBAN)" }));
            m_lstAI.Add(new ListViewItem(new[] { "8008", "Date and time of production" }));
            m_lstAI.Add(new ListViewItem(new[] { "8009", "Optically Readable Sensor Indicator" }));
            m_lstAI.Add(new ListViewItem(new[] { "8010", "Component/Part Identifier (CPID)" }));
            m_lstAI.Add(new ListViewItem(new[] { "8011", "Component/Part Identifier serial number (CPID SERIAL)" }));
            m_lstAI.Add(new ListViewItem(new[] { "8012", "Software version" }));
            m_lstAI.Add(new ListViewItem(new[] { "8013", "Global Model Number (GMN)" }));
            // Long descriptions such as this one set the width of the Description column, because
            // AutoResizeColumns below sizes each column to its widest content.
            m_lstAI.Add(new ListViewItem(new[] { "8017", "Global Service Relation Number to identify the relationship between an organisation offering services and the provider of services" }));
            m_lstAI.Add(new ListViewItem(new[] { "8018", "Global Service Relation Number to identify the relationship between an organisation offering services and the recipient of services" }));
            m_lstAI.Add(new ListViewItem(new[] { "8019", "Service Relation Instance Number (SRIN)" }));
            m_lstAI.Add(new ListViewItem(new[] { "8020", "Payment slip reference number" }));
            m_lstAI.Add(new ListViewItem(new[] { "8026", "Identification of pieces of a trade item (ITIP) contained in a logistic unit" }));
            m_lstAI.Add(new ListViewItem(new[] { "8110", "Coupon code identification for use in North America" }));
            m_lstAI.Add(new ListViewItem(new[] { "8111", "Loyalty points of a coupon" }));
            m_lstAI.Add(new ListViewItem(new[] { "8112", "Paperless coupon code identification for use in North America" }));
            m_lstAI.Add(new ListViewItem(new[] { "8200", "Extended Packaging URL" }));
            // 91 to 99 share one description, so searching for that text lists all nine, while 90
            // has its own.
            m_lstAI.Add(new ListViewItem(new[] { "90", "Information mutually agreed between trading partners" }));
            m_lstAI.Add(new ListViewItem(new[] { "91", "Company internal information" }));
            m_lstAI.Add(new ListViewItem(new[] { "92", "Company internal information" }));
            m_lstAI.Add(new ListViewItem(new[] { "93", "Company internal information" }));
            m_lstAI.Add(new ListViewItem(new[] { "94", "Company internal information" }));
            m_lstAI.Add(new ListViewItem(new[] { "95", "Company internal information" }));
            m_lstAI.Add(new ListViewItem(new[] { "96", "Company internal information" }));
            m_lstAI.Add(new ListViewItem(new[] { "97", "Company internal information" }));
            m_lstAI.Add(new ListViewItem(new[] { "98", "Company internal information" }));
            m_lstAI.Add(new ListViewItem(new[] { "99", "Company internal information" }));
            // The same ListViewItem instances now sit in both m_lstAI and the view. A ListViewItem
            // can belong to only one ListView at a time. The filter therefore clears the view
            // before re-adding instances, and never adds copies.
            lvApplicationIdentifiers.Items.AddRange(m_lstAI.ToArray());
            // Widths are computed once, from the full catalogue. Later filtering does not
            // recompute them, so the columns keep the width of the longest code and the longest
            // description.
            lvApplicationIdentifiers.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Accepts the current selection. With at least one row selected, it stores that row's code
        /// and sets DialogResult.OK, which closes the form when it was shown with ShowDialog. With
        /// nothing selected, it shows an error box owned by this form and leaves DialogResult
        /// unset. The dialog then stays open for another try, and AICode keeps its previous value.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // A ListView allows multiple selection by default. If several rows are selected, only
            // the first entry of SelectedItems is used.
            if (lvApplicationIdentifiers.SelectedItems.Count > 0)
            {
                // Index 0 is valid because this branch runs only when Count is above zero.
                var item = lvApplicationIdentifiers.SelectedItems[0];
                // SubItems[0] is the item's own text, that is the AI column. For the selected row
                // "3103" / "Net weight, kilograms ...", the result is "3103", not the description.
                AICode = item.SubItems[0].Text;
                // Set after AICode, so a caller that sees OK always finds the code already stored.
                DialogResult = DialogResult.OK;
            }
            else
                MessageBox.Show(this, "Please select one AI code!", "Error");
        }

        /// <summary>
        /// Mirrors the button's own DialogResult.Cancel; either one alone closes a form shown with
        /// ShowDialog, and AICode is left unchanged.
        /// </summary>
        private void butCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Builds the catalogue when the form loads. Any exception from PopulateAIList is shown in
        /// a message box and then swallowed, so the form still opens. The view then holds whatever
        /// was added before the failure.
        /// </summary>
        private void frmGS1ApplicationIdentifier_Load(object sender, EventArgs e)
        {
            try
            {
                // Called here rather than in the constructor, so the catalogue is built only once
                // the form is about to be shown.
                PopulateAIList();
            }
            catch (Exception ex)
            {
                // Records the exception in the Visual Basic runtime's error state, so code that
                // reads Err sees it; ClearProjectError below resets that state once the message
                // has been shown.
                ProjectData.SetProjectError(ex);
                var ex1 = ex;
                // Owned by this form, so the message appears over the dialog; only the exception
                // message is shown, not the stack trace.
                MessageBox.Show(this, ex1.Message, "Error");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Rebuilds the visible rows on every change of the search text. It empties the view, then
        /// either restores the whole master list or adds each item whose code or description
        /// contains the text. Matching uses string.Contains, which is ordinal and case-sensitive:
        /// "GTIN" shows 01, 02 and 235, while "gtin" shows nothing. Results keep the master-list
        /// order.
        /// </summary>
        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            // Read once, so every comparison in the loops below uses the same text even if the box
            // changes meanwhile.
            var search = txtSearch.Text;
            // Clearing first takes every instance out of the view, so each can be added back
            // without appearing twice or belonging to the view already.
            lvApplicationIdentifiers.Items.Clear();
            // Null, empty or whitespace-only text shows every row. Any other text is used
            // untrimmed, so " GTIN" with a leading space matches only 235, whose description
            // contains "of GTIN".
            if (string.IsNullOrWhiteSpace(search))
                lvApplicationIdentifiers.Items.AddRange(m_lstAI.ToArray());
            else
            {
                // Walks the master list, not the view, so rows hidden by an earlier search can
                // reappear when the text gets shorter.
                foreach (var item in m_lstAI)
                {
                    // SubItems includes the first column, so both the code and the description are
                    // tested: searching "31" matches codes such as 3100 and 3310 through the code
                    // column.
                    foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                    {
                        // A substring anywhere counts: "10" matches code 10 and also 3100, 3310,
                        // 7010 and others.
                        if (subItem.Text.Contains(search))
                        {
                            // If both columns contain the text, the inner loop reaches the same
                            // item twice; this check adds it only once.
                            if (!lvApplicationIdentifiers.Items.Contains(item))
                                lvApplicationIdentifiers.Items.Add(item);
                        }
                    }
                }
            }
            // Forces an immediate repaint of the list after the whole batch of changes.
            lvApplicationIdentifiers.Refresh();
        }
    }
}
