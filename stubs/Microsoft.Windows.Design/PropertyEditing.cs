// Stand-in for the designer's property editing types (Microsoft.Windows.Design.PropertyEditing):
// a value editor supplies the templates the property grid shows for a property, attached to the
// property with the attribute CreateEditorAttribute makes; the switch button flips an inline
// editor to its extended view. Only the members that part 025 uses.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Windows.Design.PropertyEditing
{
    public class PropertyValueEditor
    {
        public DataTemplate InlineEditorTemplate { get; set; }

        public static Attribute CreateEditorAttribute(Type editorType)
        {
            return new EditorAttribute(editorType, typeof(PropertyValueEditor));
        }
    }

    public class ExtendedPropertyValueEditor : PropertyValueEditor
    {
        public DataTemplate ExtendedEditorTemplate { get; set; }
    }

    /// <summary>The property grid's button that opens a property's extended editor.</summary>
    public class EditModeSwitchButton : Button
    {
    }
}
