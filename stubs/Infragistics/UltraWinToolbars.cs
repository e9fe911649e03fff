// Stand-in for the toolbar manager of a third-party WinForms control suite as the label app uses
// it: the manager builds plain ToolStrips from its tools into its dock areas and raises ToolClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Builds plain ToolStrips from the manager's toolbars when the outermost EndInit runs. Each
    /// dock area gets one strip per DockedRow. Each tool makes a button, drop-down button or combo
    /// box through CreateItem, and a click raises ToolClick with the root tool of that key. Tools
    /// on toolbars and menus use the SharedProps of the tool with the same key in Tools, so Enabled
    /// reaches every built item. Style, ViewStyle, SettingsKey, UseF10, customization and floating
    /// settings are stored but never used, unlike the real manager.
    /// </summary>
    public enum DockedPosition { Top, Bottom, Left, Right, Floating }
    public enum ToolbarStyle { Default, Office2003, Office2007, Office2010, WindowsVista, VisualStudio2005 }
    public enum ViewStyle { Default, OfficeXP, Office2003, Office2007, VisualStudio2005 }
    public enum ToolDisplayStyle { Default, DefaultForToolType, ImageOnlyOnToolbars, TextOnlyAlways, ImageAndText, TextOnlyInMenus }
    public enum PopupStyle { Menu, Toolbar, Container }
    [Flags] public enum RuntimeCustomizationOptions { None = 0, AllowCustomizeDialog = 1, AllowAltClickToolDragging = 2, AllowImageEditing = 4, All = 7 }

    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);
    public delegate void ToolEventHandler(object sender, ToolEventArgs e);

    public class ToolEventArgs : EventArgs
    {
        public ToolEventArgs(ToolBase tool) { Tool = tool; }
        public ToolBase Tool { get; }
    }

    public class ToolClickEventArgs : ToolEventArgs
    {
        public ToolClickEventArgs(ToolBase tool) : base(tool) { }
    }

    public class AppearancesHolder
    {
        internal event EventHandler Changed;
        private Appearance _appearance;
        public Appearance Appearance
        {
            get { if (_appearance == null) Appearance = new Appearance(); return _appearance; }
            set
            {
                if (_appearance != null) _appearance.Changed -= OnChanged;
                _appearance = value;
                if (_appearance != null) _appearance.Changed += OnChanged;
                OnChanged(this, EventArgs.Empty);
            }
        }
        private void OnChanged(object sender, EventArgs e) { Changed?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>Properties shared by every instance of a tool key (caption, images, enabled).</summary>
    public class SharedProps
    {
        internal readonly List<ToolStripItem> Items = new List<ToolStripItem>();
        private bool _enabled = true;
        public SharedProps() { AppearancesSmall.Changed += (s, e) => Refresh(); }
        /// <summary>
        /// Setting Caption, DisplayStyle or Width after the strips are built leaves the built items
        /// as they are, unlike the real shared properties. Only Enabled and the small back colour
        /// reach items that already exist.
        /// </summary>
        public string Caption { get; set; }
        public ToolDisplayStyle DisplayStyle { get; set; }
        public int Width { get; set; }
        public AppearancesHolder AppearancesLarge { get; } = new AppearancesHolder();
        public AppearancesHolder AppearancesSmall { get; } = new AppearancesHolder();
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; foreach (var i in Items) i.Enabled = value; }
        }
        internal void Refresh()
        {
            // a back colour other than the control colour marks the tool as pressed
            var c = AppearancesSmall.Appearance.BackColor;
            bool on = !c.IsEmpty && c != SystemColors.Control;
            foreach (var i in Items)
                if (i is ToolStripButton b) b.Checked = on;
        }
    }

    /// <summary>Properties of one tool instance on one toolbar or menu.</summary>
    public class InstanceProps
    {
        public bool IsFirstInGroup { get; set; }
        public string Caption { get; set; }
        public bool RecentlyUsed { get; set; }
        public int Width { get; set; }
    }

    public class PopupMenuToolSettings
    {
        public PopupStyle PopupStyle { get; set; }
    }

    public abstract class ToolBase
    {
        protected ToolBase(string key) { Key = key; }
        public string Key { get; }
        internal UltraToolbarsManager Manager { get; set; }
        public SharedProps SharedPropsInternal { get; } = new SharedProps();
        public InstanceProps InstanceProps { get; } = new InstanceProps();

        /// <summary>The shared properties of the root tool with this key (the one in the manager's Tools).</summary>
        public SharedProps SharedProps
        {
            get
            {
                if (Manager != null && Manager.Tools.Exists(Key)) return Manager.Tools[Key].SharedPropsInternal;
                return SharedPropsInternal;
            }
        }

        internal ToolBase Root { get { return Manager != null && Manager.Tools.Exists(Key) ? Manager.Tools[Key] : this; } }

        internal virtual ToolStripItem CreateItem(UltraToolbarsManager manager, bool onToolbar)
        {
            var props = SharedProps;
            var item = new ToolStripButton();
            Decorate(item, props, onToolbar, manager);
            item.Click += (s, e) => manager.OnToolClick(Root);
            return item;
        }

        internal void Decorate(ToolStripItem item, SharedProps props, bool onToolbar, UltraToolbarsManager manager)
        {
            item.Text = InstanceProps.Caption ?? props.Caption ?? Key;
            var img = (manager.UseLargeImagesOnToolbar ? props.AppearancesLarge.Appearance.Image : null) as Image
                ?? props.AppearancesSmall.Appearance.Image as Image ?? props.AppearancesLarge.Appearance.Image as Image;
            item.Image = img;
            if (onToolbar && img != null && props.DisplayStyle != ToolDisplayStyle.ImageAndText && props.DisplayStyle != ToolDisplayStyle.TextOnlyAlways)
                item.DisplayStyle = ToolStripItemDisplayStyle.Image;
            item.ToolTipText = item.Text;
            item.Enabled = props.Enabled;
            item.Tag = this;
            props.Items.Add(item);
        }
    }

    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key) : base(key) { }
    }

    public class ToolsCollection : IEnumerable<ToolBase>
    {
        private readonly List<ToolBase> _tools = new List<ToolBase>();
        private readonly UltraToolbarsManager _manager;
        internal ToolsCollection(UltraToolbarsManager manager) { _manager = manager; }
        public ToolBase this[string key]
        {
            get
            {
                var t = _tools.FirstOrDefault(x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase));
                if (t == null) throw new KeyNotFoundException("Key not found: " + key);
                return t;
            }
        }
        internal bool Exists(string key) { return _tools.Any(x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase)); }
        internal void Add(ToolBase tool) { tool.Manager = _manager ?? tool.Manager; _tools.Add(tool); }
        public void AddRange(ToolBase[] tools) { foreach (var t in tools) Add(t); }
        internal void SetManager(UltraToolbarsManager m) { foreach (var t in _tools) { t.Manager = m; if (t is PopupMenuTool p) p.Tools.SetManager(m); } }
        public IEnumerator<ToolBase> GetEnumerator() { return _tools.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _tools.GetEnumerator(); }
    }

    public class PopupMenuTool : ToolBase
    {
        public PopupMenuTool(string key) : base(key) { Tools = new ToolsCollection(null); }
        public ToolsCollection Tools { get; }
        public PopupMenuToolSettings Settings { get; } = new PopupMenuToolSettings();

        internal override ToolStripItem CreateItem(UltraToolbarsManager manager, bool onToolbar)
        {
            var root = (PopupMenuTool)(Root as PopupMenuTool ?? this);
            var drop = new ToolStripDropDownButton();
            Decorate(drop, SharedProps, onToolbar, manager);
            foreach (var t in root.Tools)
            {
                t.Manager = manager;
                if (t.InstanceProps.IsFirstInGroup && drop.DropDownItems.Count > 0) drop.DropDownItems.Add(new ToolStripSeparator());
                var sub = t.CreateItem(manager, false);
                sub.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                drop.DropDownItems.Add(sub);
            }
            return drop;
        }
    }

    /// <summary>A text box on a toolbar; Text is what the user typed.</summary>
    public class TextBoxTool : ToolBase
    {
        public TextBoxTool(string key) : base(key) { }
        internal readonly List<ToolStripComboBox> Boxes = new List<ToolStripComboBox>();
        private string _text = "";
        internal bool Updating;
        public event ToolEventHandler ToolValueChanged;
        public string Text
        {
            get { return _text; }
            set { _text = value ?? ""; Updating = true; try { foreach (var b in Boxes) b.Text = _text; } finally { Updating = false; } }
        }
        internal void OnValueChanged(string text)
        {
            if (Updating) return;
            _text = text;
            ToolValueChanged?.Invoke(this, new ToolEventArgs(this));
        }
        internal virtual void Fill(ToolStripComboBox box) { box.DropDownStyle = ComboBoxStyle.Simple; }

        internal override ToolStripItem CreateItem(UltraToolbarsManager manager, bool onToolbar)
        {
            var root = (TextBoxTool)(Root as TextBoxTool ?? this);
            var box = new ToolStripComboBox();
            box.AutoSize = false;
            int width = InstanceProps.Width > 0 ? InstanceProps.Width : root.SharedPropsInternal.Width;
            box.Width = width > 0 ? width : 120;
            root.Fill(box);
            box.Text = root.Text;
            box.ToolTipText = root.SharedPropsInternal.Caption ?? Key;
            box.Enabled = root.SharedPropsInternal.Enabled;
            root.SharedPropsInternal.Items.Add(box);
            box.SelectedIndexChanged += (s, e) => root.OnValueChanged(box.Text);
            box.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) root.OnValueChanged(box.Text); };
            box.Leave += (s, e) => { if (box.Text != root._text) root.OnValueChanged(box.Text); };
            root.Boxes.Add(box);
            return box;
        }
    }

    /// <summary>A drop-down list of values on a toolbar.</summary>
    public class ComboBoxTool : TextBoxTool
    {
        public ComboBoxTool(string key) : base(key) { }
        public ValueList ValueList { get; set; } = new ValueList(0);
        public bool AutoComplete { get; set; }
        public DropDownStyle DropDownStyle { get; set; }
        public object Value
        {
            get
            {
                var item = ValueList.ValueListItems.FirstOrDefault(i => string.Equals(i.DisplayText, Text, StringComparison.OrdinalIgnoreCase));
                return item != null ? item.DataValue : (Text.Length == 0 ? null : Text);
            }
            set
            {
                var item = ValueList.ValueListItems.FirstOrDefault(i => Equals(i.DataValue, value) || (value != null && string.Equals(Convert.ToString(i.DataValue), value.ToString(), StringComparison.OrdinalIgnoreCase)));
                Text = item != null ? item.DisplayText : Convert.ToString(value);
            }
        }
        internal override void Fill(ToolStripComboBox box)
        {
            box.DropDownStyle = DropDownStyle == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            foreach (var i in ValueList.ValueListItems) box.Items.Add(i.DisplayText);
        }
    }

    /// <summary>A drop-down list of the installed font families.</summary>
    public class FontListTool : TextBoxTool
    {
        public FontListTool(string key) : base(key) { }
        public object Value { get { return Text; } set { Text = Convert.ToString(value); } }
        internal override void Fill(ToolStripComboBox box)
        {
            box.DropDownStyle = ComboBoxStyle.DropDown;
            foreach (var f in FontFamily.Families) box.Items.Add(f.Name);
        }
    }

    public class ToolbarSettings
    {
        public DefaultableBoolean UseLargeImages { get; set; }
    }

    public class UltraToolbar
    {
        public UltraToolbar(string key) { Text = key; NonInheritedTools = new ToolsCollection(null); }
        public string Text { get; set; }
        public int DockedColumn { get; set; }
        public int DockedRow { get; set; }
        public Size FloatingSize { get; set; }
        public ToolsCollection NonInheritedTools { get; }
    }

    public class ToolbarsCollection : IEnumerable<UltraToolbar>
    {
        private readonly List<UltraToolbar> _list = new List<UltraToolbar>();
        public void AddRange(UltraToolbar[] items) { _list.AddRange(items); }
        public IEnumerator<UltraToolbar> GetEnumerator() { return _list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _list.GetEnumerator(); }
    }

    /// <summary>Area of a form edge that holds the manager's toolbars.</summary>
    public class UltraToolbarsDockArea : Panel
    {
        private DockedPosition _position;
        private UltraToolbarsManager _manager;
        public DockedPosition DockedPosition
        {
            get { return _position; }
            set
            {
                _position = value;
                Dock = value == DockedPosition.Top ? DockStyle.Top : value == DockedPosition.Bottom ? DockStyle.Bottom : value == DockedPosition.Left ? DockStyle.Left : value == DockedPosition.Right ? DockStyle.Right : DockStyle.None;
            }
        }
        public UltraToolbarsManager ToolbarsManager
        {
            get { return _manager; }
            set { _manager = value; if (value != null) value.DockAreas.Add(this); }
        }
    }

    /// <summary>Holds the tools and toolbars of a form and builds them as ToolStrips.</summary>
    public class UltraToolbarsManager : Component, ISupportInitialize
    {
        internal readonly List<UltraToolbarsDockArea> DockAreas = new List<UltraToolbarsDockArea>();
        private readonly List<ToolStrip> _strips = new List<ToolStrip>();
        private bool _enabled = true;
        private int _initCount;

        public UltraToolbarsManager() { Tools = new ToolsCollection(this); }
        public UltraToolbarsManager(IContainer container) : this() { container?.Add(this); }

        public ToolsCollection Tools { get; }
        public ToolbarsCollection Toolbars { get; } = new ToolbarsCollection();
        public ToolbarSettings ToolbarSettings { get; } = new ToolbarSettings();
        public int DesignerFlags { get; set; }
        public Control DockWithinContainer { get; set; }
        public Type DockWithinContainerBaseType { get; set; }
        public int FloatingToolbarFadeDelay { get; set; }
        public bool MaximizeToolInMenus { get; set; }
        public RuntimeCustomizationOptions RuntimeCustomizationOptions { get; set; }
        public SaveSettingsFormat SaveSettingsFormat { get; set; }
        public string SettingsKey { get; set; }
        public int ShowFullMenusDelay { get; set; }
        public bool ShowToolTips { get; set; } = true;
        public ToolbarStyle Style { get; set; }
        public ViewStyle ViewStyle { get; set; }
        public bool UseF10 { get; set; }
        public bool UseLargeImagesOnToolbar { get; set; }
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; foreach (var s in _strips) s.Enabled = value; }
        }

        public event ToolClickEventHandler ToolClick;

        internal void OnToolClick(ToolBase tool)
        {
            ToolClick?.Invoke(this, new ToolClickEventArgs(tool));
        }

        public void BeginInit() { _initCount++; }

        public void EndInit()
        {
            // Tools or toolbars added after this point appear only when a later EndInit runs Build
            // again, unlike the real manager, which shows them as they are added.
            if (--_initCount <= 0) { _initCount = 0; Build(); }
        }

        private void Build()
        {
            Tools.SetManager(this);
            foreach (var s in _strips) { s.Parent?.Controls.Remove(s); s.Dispose(); }
            _strips.Clear();
            foreach (var area in DockAreas)
            {
                // every toolbar is docked at the top
                var bars = Toolbars.Where(t => area.DockedPosition == DockedPosition.Top).OrderBy(t => t.DockedRow).ThenBy(t => t.DockedColumn).ToList();
                var rows = bars.GroupBy(t => t.DockedRow).ToList();
                int size = 0;
                // docked controls are laid out last-added first, so add the rows bottom-up
                for (int r = rows.Count - 1; r >= 0; r--)
                {
                    var strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, ShowItemToolTips = ShowToolTips, Enabled = _enabled };
                    bool vertical = area.DockedPosition == DockedPosition.Left || area.DockedPosition == DockedPosition.Right;
                    strip.Dock = vertical ? DockStyle.Left : DockStyle.Top;
                    if (UseLargeImagesOnToolbar || ToolbarSettings.UseLargeImages == DefaultableBoolean.True) strip.ImageScalingSize = new Size(32, 32);
                    foreach (var bar in rows[r])
                    {
                        if (strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                        foreach (var tool in bar.NonInheritedTools)
                        {
                            tool.Manager = this;
                            if (tool.InstanceProps.IsFirstInGroup && strip.Items.Count > 0 && !(strip.Items[strip.Items.Count - 1] is ToolStripSeparator))
                                strip.Items.Add(new ToolStripSeparator());
                            strip.Items.Add(tool.CreateItem(this, true));
                        }
                    }
                    area.Controls.Add(strip);
                    _strips.Add(strip);
                    size += vertical ? strip.PreferredSize.Width : strip.PreferredSize.Height;
                }
                if (area.DockedPosition == DockedPosition.Left || area.DockedPosition == DockedPosition.Right) area.Width = size; else area.Height = size;
                area.Visible = rows.Count > 0;
            }
        }
    }
}
