// Stand-in for the explorer bar of a third-party WinForms control suite as the label app uses it:
// a panel of groups whose items are plain buttons; clicks raise ItemClick / GroupClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
    public enum GroupStyle { Default, LargeImagesWithText, ListView, Panel, SmallImagesWithText }
    public enum ItemHotTrackStyle { Default, None, HighlightEntireItem, HighlightTextOnly }
    public enum UltraExplorerBarStyle { Default, ExplorerBar, Listbar, OutlookNavigationPane, Toolbox, VisualStudio2005Toolbox }
    public enum UltraExplorerBarViewStyle { Default, Standard, XP, Office2000, Office2003, VisualStudio2005, Office2007, OutlookExpress }

    public delegate void ItemClickEventHandler(object sender, ItemEventArgs e);
    public delegate void GroupClickEventHandler(object sender, GroupEventArgs e);

    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(UltraExplorerBarItem item) { Item = item; }
        public UltraExplorerBarItem Item { get; }
    }

    public class GroupEventArgs : EventArgs
    {
        public GroupEventArgs(UltraExplorerBarGroup group) { Group = group; }
        public UltraExplorerBarGroup Group { get; }
    }

    public class AppearancesHolder
    {
        public Appearance Appearance { get; set; } = new Appearance();
    }

    public class ItemSettings
    {
        internal Action Changed;
        private DefaultableBoolean _enabled;
        public AppearancesHolder AppearancesLarge { get; } = new AppearancesHolder();
        public AppearancesHolder AppearancesSmall { get; } = new AppearancesHolder();
        public ItemHotTrackStyle HotTrackStyle { get; set; }
        public DefaultableBoolean Enabled { get { return _enabled; } set { _enabled = value; Changed?.Invoke(); } }
    }

    public class GroupSettings
    {
        public DefaultableBoolean HeaderVisible { get; set; }
        public GroupStyle Style { get; set; }
    }

    public class UltraExplorerBarItem
    {
        internal Button Button;
        private bool _visible = true, _checked;
        public UltraExplorerBarItem() { Settings.Changed = Update; }
        public string Key { get; set; }
        public string Text { get; set; }
        public string ToolTipText { get; set; }
        public ItemSettings Settings { get; } = new ItemSettings();
        public bool Visible { get { return _visible; } set { _visible = value; Update(); } }
        public bool Checked { get { return _checked; } set { _checked = value; Update(); } }

        internal void Update()
        {
            if (Button == null) return;
            Button.Visible = _visible;
            Button.Enabled = Settings.Enabled != DefaultableBoolean.False;
            Button.BackColor = _checked ? SystemColors.ControlDark : SystemColors.Control;
        }
    }

    public class UltraExplorerBarItemsCollection : IEnumerable<UltraExplorerBarItem>
    {
        private readonly List<UltraExplorerBarItem> _items = new List<UltraExplorerBarItem>();
        public UltraExplorerBarItem this[string key] { get { return _items.First(i => string.Equals(i.Key, key, StringComparison.OrdinalIgnoreCase)); } }
        /// <summary>
        /// Adding items here does not rebuild the bar. Items added after their group is in the bar
        /// appear only at the next rebuild (EndInit, a change in narrowness, or Groups.AddRange),
        /// whereas the real control shows them at once.
        /// </summary>
        public void AddRange(UltraExplorerBarItem[] items) { _items.AddRange(items); }
        public UltraExplorerBarItemEnumerator GetEnumerator() { return new UltraExplorerBarItemEnumerator(_items); }
        IEnumerator<UltraExplorerBarItem> IEnumerable<UltraExplorerBarItem>.GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }

        public class UltraExplorerBarItemEnumerator : IEnumerator<UltraExplorerBarItem>
        {
            private readonly List<UltraExplorerBarItem> _list;
            private int _index = -1;
            internal UltraExplorerBarItemEnumerator(List<UltraExplorerBarItem> list) { _list = list; }
            public UltraExplorerBarItem Current { get { return _list[_index]; } }
            object IEnumerator.Current { get { return Current; } }
            public bool MoveNext() { return ++_index < _list.Count; }
            public void Reset() { _index = -1; }
            public void Dispose() { }
        }
    }

    public class UltraExplorerBarGroup
    {
        public string Key { get; set; }
        public string Text { get; set; }
        public UltraExplorerBarItemsCollection Items { get; } = new UltraExplorerBarItemsCollection();
    }

    public class UltraExplorerBarGroupsCollection : IEnumerable<UltraExplorerBarGroup>
    {
        private readonly List<UltraExplorerBarGroup> _groups = new List<UltraExplorerBarGroup>();
        internal Action Changed;
        public UltraExplorerBarGroup this[int index] { get { return _groups[index]; } }
        public void AddRange(UltraExplorerBarGroup[] groups) { _groups.AddRange(groups); Changed?.Invoke(); }
        public IEnumerator<UltraExplorerBarGroup> GetEnumerator() { return _groups.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _groups.GetEnumerator(); }
    }

    /// <summary>Vertical bar of groups; each item is a button.</summary>
    public class UltraExplorerBar : Panel, ISupportInitialize
    {
        private int _init;
        public UltraExplorerBar()
        {
            AutoScroll = true;
            Groups = new UltraExplorerBarGroupsCollection();
            Groups.Changed = () => { if (_init == 0) Rebuild(); };
        }
        public UltraExplorerBarGroupsCollection Groups { get; }
        public GroupSettings GroupSettings { get; } = new GroupSettings();
        public ItemSettings ItemSettings { get; } = new ItemSettings();
        /// <summary>
        /// Style, ViewStyle and UseOsThemes are only stored and change nothing that is drawn, as
        /// are GroupSettings.Style and ItemSettings.HotTrackStyle. In the real control these set
        /// its look.
        /// </summary>
        public UltraExplorerBarStyle Style { get; set; }
        public UltraExplorerBarViewStyle ViewStyle { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }

        public event ItemClickEventHandler ItemClick;
        public event GroupClickEventHandler GroupClick;

        public void BeginInit() { _init++; }
        public void EndInit() { if (--_init <= 0) { _init = 0; Rebuild(); } }

        /// <summary>
        /// In this stub every group header is a bold Label and every item a flat Button docked in
        /// one column, all recreated on each rebuild; the real control paints its groups and items
        /// itself rather than as child controls. When the bar is under 100 pixels wide, items that
        /// have an image lose their text.
        /// </summary>
        private void Rebuild()
        {
            SuspendLayout();
            Controls.Clear();
            var tips = new ToolTip();
            bool narrow = _narrow = Width < 100;
            var added = new List<Control>();
            foreach (var group in Groups)
            {
                if (GroupSettings.HeaderVisible != DefaultableBoolean.False && !string.IsNullOrEmpty(group.Text))
                {
                    var header = new Label { Text = group.Text, Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleLeft, Font = new Font(Font, FontStyle.Bold) };
                    var g = group;
                    header.Click += (s, e) => GroupClick?.Invoke(this, new GroupEventArgs(g));
                    added.Add(header);
                }
                foreach (var item in group.Items)
                {
                    var img = (item.Settings.AppearancesSmall.Appearance.Image ?? item.Settings.AppearancesLarge.Appearance.Image) as Image;
                    var b = new Button
                    {
                        Dock = DockStyle.Top,
                        FlatStyle = FlatStyle.Flat,
                        Image = img,
                        Text = narrow && img != null ? "" : item.Text,
                        TextImageRelation = TextImageRelation.ImageBeforeText,
                        ImageAlign = narrow ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft,
                        TextAlign = ContentAlignment.MiddleLeft,
                        Height = img != null ? Math.Max(28, img.Height + 8) : 28,
                    };
                    b.FlatAppearance.BorderSize = 0;
                    tips.SetToolTip(b, item.ToolTipText ?? item.Text ?? item.Key);
                    var it = item;
                    b.Click += (s, e) => ItemClick?.Invoke(this, new ItemEventArgs(it));
                    item.Button = b;
                    item.Update();
                    added.Add(b);
                }
            }
            // docked controls are laid out last-added first
            for (int i = added.Count - 1; i >= 0; i--) Controls.Add(added[i]);
            ResumeLayout();
        }

        private bool _narrow;

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // narrow bars show the item images only
            if (_init == 0 && Controls.Count > 0 && (Width < 100) != _narrow) Rebuild();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (_init == 0 && Controls.Count == 0) Rebuild();
        }
    }
}
