// Stand-in for the tabbed MDI manager of a third-party WinForms control suite as the label app
// uses it: a plain TabControl strip over the MDI client, one tab per MDI child form.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabs
{
    /// <summary>
    /// Shows each MDI child form of MdiParent as a page of a single TabControl strip docked above
    /// the MDI client. A tab is built the first time its form is activated. ActiveTab and the
    /// selected page are kept in step, and the tab is removed when its form closes or is hidden.
    /// Unlike the real manager, there is only ever one tab group and one close button, at the
    /// strip's right edge. ViewStyle, TabGroupSettings, AllowClose and ActiveTabAppearance are
    /// stored but never read.
    /// </summary>
    public enum TabCloseButtonLocation { Default, None, HeaderArea, Tab }
    public enum TabStyle { Default, Flat, PropertyPage, PropertyPage2003, Office2007Ribbon, VisualStudio2008 }
}

namespace Infragistics.Win.UltraWinTabbedMdi
{
    public enum ViewStyle { Default, Standard, Office2003, VisualStudio2005, Office2007 }
    public enum MdiTabCloseAction { Default, Close, Hide, None }

    public delegate void MdiTabEventHandler(object sender, MdiTabEventArgs e);
    public delegate void CancelableMdiTabEventHandler(object sender, CancelableMdiTabEventArgs e);

    public class MdiTabEventArgs : EventArgs
    {
        public MdiTabEventArgs(MdiTab tab) { Tab = tab; }
        public MdiTab Tab { get; }
    }

    public class CancelableMdiTabEventArgs : CancelEventArgs
    {
        public CancelableMdiTabEventArgs(MdiTab tab) { Tab = tab; }
        public MdiTab Tab { get; }
    }

    public class MdiTab
    {
        internal TabPage Page;
        internal UltraTabbedMdiManager Manager;
        private string _text, _toolTip;
        internal MdiTab(Form form) { Form = form; }
        public Form Form { get; }
        public string Key { get; set; }
        /// <summary>Caption set on the tab itself; null means the form's caption.</summary>
        public string Text { get { return _text; } set { _text = value; if (Page != null) Page.Text = TextResolved; } }
        public string TextResolved { get { return _text ?? Form.Text; } }
        public string ToolTip { get { return _toolTip; } set { _toolTip = value; if (Page != null) Page.ToolTipText = value; } }
        public void Activate() { Form.Activate(); Manager?.Select(this); }
        public void Close() { Manager?.CloseTab(this); }
    }

    public class MdiTabsCollection : IEnumerable<MdiTab>
    {
        internal readonly List<MdiTab> List = new List<MdiTab>();
        public IEnumerator<MdiTab> GetEnumerator() { return List.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return List.GetEnumerator(); }
    }

    public class MdiTabGroup
    {
        public MdiTabsCollection Tabs { get; } = new MdiTabsCollection();
    }

    public class MdiTabGroupsCollection : IEnumerable<MdiTabGroup>
    {
        private readonly MdiTabGroup _group;
        internal MdiTabGroupsCollection(MdiTabGroup group) { _group = group; }
        /// <summary>One group while any tab is open, none otherwise.</summary>
        public int Count { get { return _group.Tabs.List.Count > 0 ? 1 : 0; } }
        public IEnumerator<MdiTabGroup> GetEnumerator() { if (Count > 0) yield return _group; }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class MdiTabGroupSettings
    {
        public UltraWinTabs.TabCloseButtonLocation CloseButtonLocation { get; set; }
        public UltraWinTabs.TabStyle TabStyle { get; set; }
    }

    public class MdiTabSettings
    {
        public Appearance ActiveTabAppearance { get; set; }
        public DefaultableBoolean AllowClose { get; set; }
        public MdiTabCloseAction TabCloseAction { get; set; }
    }

    /// <summary>Shows the MDI children of MdiParent as tabs and raises the tab events.</summary>
    public class UltraTabbedMdiManager : Component, ISupportInitialize
    {
        private readonly MdiTabGroup _group = new MdiTabGroup();
        private Form _parent;
        private Panel _strip;
        private TabControl _tabs;
        private bool _selecting;

        public UltraTabbedMdiManager() { TabGroups = new MdiTabGroupsCollection(_group); }
        public UltraTabbedMdiManager(IContainer container) : this() { container?.Add(this); }

        public MdiTabGroupsCollection TabGroups { get; }
        public MdiTabGroupSettings TabGroupSettings { get; } = new MdiTabGroupSettings();
        public MdiTabSettings TabSettings { get; } = new MdiTabSettings();
        public ViewStyle ViewStyle { get; set; }
        public MdiTab ActiveTab { get; private set; }

        public event MdiTabEventHandler InitializeTab;
        public event MdiTabEventHandler TabActivated;
        public event CancelableMdiTabEventHandler TabClosing;
        public event MdiTabEventHandler TabClosed;

        public Form MdiParent
        {
            get { return _parent; }
            set
            {
                if (_parent != null) _parent.MdiChildActivate -= OnMdiChildActivate;
                _parent = value;
                if (_parent != null) _parent.MdiChildActivate += OnMdiChildActivate;
            }
        }

        public MdiTab TabFromKey(string key)
        {
            return _group.Tabs.FirstOrDefault(t => string.Equals(t.Key, key, StringComparison.OrdinalIgnoreCase));
        }

        private MdiTab TabFromForm(Form form) { return _group.Tabs.FirstOrDefault(t => t.Form == form); }

        public void BeginInit() { }
        public void EndInit() { }

        private void EnsureStrip()
        {
            if (_strip != null || _parent == null) return;
            _strip = new Panel { Dock = DockStyle.Top, Height = 24, Visible = false };
            _tabs = new TabControl { Dock = DockStyle.Fill, ShowToolTips = true };
            // This button closes the active tab whatever CloseButtonLocation is set to, unlike the
            // real manager, where that setting places the close buttons.
            var close = new Button { Text = "x", Dock = DockStyle.Right, Width = 24, FlatStyle = FlatStyle.Flat };
            close.Click += (s, e) => { if (ActiveTab != null) CloseTab(ActiveTab); };
            _tabs.SelectedIndexChanged += (s, e) =>
            {
                if (_selecting || _tabs.SelectedTab == null) return;
                var tab = _group.Tabs.FirstOrDefault(t => t.Page == _tabs.SelectedTab);
                if (tab != null && tab != ActiveTab) tab.Form.Activate();
            };
            _strip.Controls.Add(_tabs);
            _strip.Controls.Add(close);
            _parent.Controls.Add(_strip);
            var client = _parent.Controls.OfType<MdiClient>().FirstOrDefault();
            // the strip is docked just before the MDI client, so it sits right above it
            _parent.Controls.SetChildIndex(_strip, 0);
            if (client != null) _parent.Controls.SetChildIndex(client, 0);
        }

        private void OnMdiChildActivate(object sender, EventArgs e)
        {
            var form = _parent.ActiveMdiChild;
            if (form == null) return;
            var tab = TabFromForm(form);
            if (tab == null)
            {
                EnsureStrip();
                tab = new MdiTab(form) { Manager = this };
                InitializeTab?.Invoke(this, new MdiTabEventArgs(tab));
                tab.Page = new TabPage(tab.TextResolved) { ToolTipText = tab.ToolTip };
                _group.Tabs.List.Add(tab);
                _selecting = true;
                try { _tabs.TabPages.Add(tab.Page); } finally { _selecting = false; }
                _strip.Visible = true;
                form.TextChanged += (s, a) => { if (tab.Text == null && tab.Page != null) tab.Page.Text = form.Text; };
                form.FormClosed += (s, a) => RemoveTab(tab);
                form.WindowState = FormWindowState.Maximized;
            }
            if (tab == ActiveTab) return;
            ActiveTab = tab;
            Select(tab);
            TabActivated?.Invoke(this, new MdiTabEventArgs(tab));
        }

        internal void Select(MdiTab tab)
        {
            if (_tabs == null || tab.Page == null) return;
            _selecting = true;
            try { _tabs.SelectedTab = tab.Page; } finally { _selecting = false; }
        }

        internal void CloseTab(MdiTab tab)
        {
            // a tab already hidden by an earlier close only has its form left to close
            if (!_group.Tabs.List.Contains(tab)) { tab.Form.Close(); return; }
            var args = new CancelableMdiTabEventArgs(tab);
            TabClosing?.Invoke(this, args);
            if (args.Cancel) return;
            if (TabSettings.TabCloseAction == MdiTabCloseAction.Hide)
            {
                tab.Form.Hide();
                RemoveTab(tab);
            }
            else tab.Form.Close();
        }

        private void RemoveTab(MdiTab tab)
        {
            if (!_group.Tabs.List.Remove(tab)) return;
            _selecting = true;
            try { _tabs.TabPages.Remove(tab.Page); } finally { _selecting = false; }
            tab.Page = null;
            if (_group.Tabs.List.Count == 0) _strip.Visible = false;
            if (ActiveTab == tab) ActiveTab = null;
            TabClosed?.Invoke(this, new MdiTabEventArgs(tab));
            if (ActiveTab == null && _group.Tabs.List.Count > 0) _group.Tabs.List[_group.Tabs.List.Count - 1].Form.Activate();
        }
    }
}
