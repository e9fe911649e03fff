// Stand-in for the shared types of a third-party WinForms control suite (appearance, value lists,
// UI elements) as the label app calls them; plain System.Drawing/WinForms underneath.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }
    public enum GradientStyle { Default, None, Vertical, Horizontal }
    public enum GradientAlignment { Default, Element, Client, Container, Form }
    public enum HAlign { Default, Left, Center, Right }
    public enum UIElementBorderStyle { Default, None, Solid, Dotted, Dashed, Raised, Inset }
    public enum SaveSettingsFormat { Binary, Xml }
    public enum DropDownStyle { Default, DropDown, DropDownList }
    public enum TextTrimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
    public enum HeaderStyle { Default, Standard, WindowsXPCommand, XPThemed }

    /// <summary>Display settings of an element; the host controls read what they can show.</summary>
    public class Appearance
    {
        private Color _backColor = Color.Empty;
        internal event EventHandler Changed;
        /// <summary>
        /// Only the BackColor setter raises Changed in this stub, so setting any other property
        /// here notifies no one, whereas an Infragistics appearance reports a change to any of its
        /// properties.
        /// </summary>
        public Color BackColor { get { return _backColor; } set { _backColor = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public Color BackColor2 { get; set; } = Color.Empty;
        public Color ForeColor { get; set; } = Color.Empty;
        public Color BorderColor { get; set; } = Color.Empty;
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public HAlign TextHAlign { get; set; }
        public string TextHAlignAsString { get { return TextHAlign.ToString(); } set { TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value, true); } }
        public object Image { get; set; }
        public FontData FontData { get; } = new FontData();
    }

    public class FontData
    {
        public DefaultableBoolean Bold { get; set; }
        public string BoldAsString { get { return Bold.ToString(); } set { Bold = (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), value, true); } }
        public float SizeInPoints { get; set; }
    }

    public class ValueListItem
    {
        public object DataValue { get; set; }
        private string _displayText;
        public string DisplayText { get { return _displayText ?? (DataValue == null ? "" : DataValue.ToString()); } set { _displayText = value; } }
        public override string ToString() { return DisplayText; }
    }

    /// <summary>
    /// This stub offers only AddRange and enumeration, while the Infragistics collection also has
    /// Add, Count and an indexer.
    /// </summary>
    public class ValueListItemsCollection : IEnumerable<ValueListItem>
    {
        private readonly List<ValueListItem> _items = new List<ValueListItem>();
        public void AddRange(ValueListItem[] items) { _items.AddRange(items); }
        public IEnumerator<ValueListItem> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
    }

    public class ValueList
    {
        public ValueList(int key) { }
        public ValueListItemsCollection ValueListItems { get; } = new ValueListItemsCollection();
    }

    /// <summary>An element under the mouse; the grid stand-in hands out header elements.</summary>
    public class UIElement
    {
        public UIElement Parent { get; internal set; }
        public UIElement GetAncestor(Type type)
        {
            for (var e = Parent; e != null; e = e.Parent)
                if (type.IsInstanceOfType(e)) return e;
            return null;
        }
    }
}
