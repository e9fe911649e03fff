/*
 * Supplies a designer property editor for a symbology value: an inline row with a text box bound
 * to StringValue beside an edit-mode switch button, and an extended view with a
 * BarcodeSymbologyListBox bound two-way to Value. Both templates are built in code with
 * FrameworkElementFactory when the editor is constructed, and the inline grid gets its column
 * layout from a Loaded handler.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Media.TextFormatting;
using Microsoft.Windows.Design.PropertyEditing;

namespace Neodynamic.WPF
{
    class SymbologyEditor : ExtendedPropertyValueEditor
    {
        public SymbologyEditor()
        {
            this.ExtendedEditorTemplate = this.CreateExtendedDataTemplate();
            this.InlineEditorTemplate = this.CreateInlineDataTemplate();
        }

        private DataTemplate CreateExtendedDataTemplate()
        {
            // TwoWay lets a selection in the list box write back to the property's Value rather
            // than only display it.
            FrameworkElementFactory factory = new FrameworkElementFactory(typeof(BarcodeSymbologyListBox));
            Binding binding = new Binding("Value");
            binding.Mode = BindingMode.TwoWay;
            factory.SetBinding(BarcodeSymbologyListBox.SelectedSymbologyProperty, binding);
            DataTemplate template = new DataTemplate();
            template.VisualTree = factory;
            return template;
        }

        private DataTemplate CreateInlineDataTemplate()
        {

            FrameworkElementFactory grid = new FrameworkElementFactory(typeof(Grid));
            FrameworkElementFactory cd1 = new FrameworkElementFactory(typeof(ColumnDefinition));
            cd1.SetValue(ColumnDefinition.WidthProperty, new GridLength(1d, GridUnitType.Star));
            FrameworkElementFactory cd2 = new FrameworkElementFactory(typeof(ColumnDefinition));
            cd2.SetValue(ColumnDefinition.WidthProperty, new GridLength(0d, GridUnitType.Auto));

            FrameworkElementFactory textBox = new FrameworkElementFactory(typeof(TextBox));
            // TextBox.Text binds two-way by default, so typed text updates StringValue; the box
            // fills the star-width first column with no border.
            textBox.SetBinding(TextBox.TextProperty, new Binding("StringValue"));
            textBox.SetValue(Grid.ColumnProperty, 0);
            textBox.SetValue(Control.BorderThicknessProperty, new Thickness(0));

            FrameworkElementFactory switchBtn = new FrameworkElementFactory(typeof(EditModeSwitchButton));
            // The second column is auto-sized to the button, leaving the rest of the row to the
            // text box.
            switchBtn.SetValue(Grid.ColumnProperty, 1);

            // Column definitions are added when the grid loads, as a template factory can only
            // hold UI elements; the widths match these factories.
            grid.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(OnInlineGridLoaded));
            grid.AppendChild(textBox);
            grid.AppendChild(switchBtn);


            DataTemplate template = new DataTemplate();
            template.VisualTree = grid;
            return template;
        }

        /// <summary>
        /// The count check stops repeated Loaded events, which fire again when the grid is
        /// re-attached to the tree, from adding a second pair of columns.
        /// </summary>
        private static void OnInlineGridLoaded(object sender, RoutedEventArgs e)
        {
            Grid g = sender as Grid;
            if (g != null && g.ColumnDefinitions.Count == 0)
            {
                g.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1d, GridUnitType.Star) });
                g.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0d, GridUnitType.Auto) });
            }
        }
    }
}
