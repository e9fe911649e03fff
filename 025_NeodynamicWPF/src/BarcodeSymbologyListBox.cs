/*
 * Shows a fixed-size list of barcode symbologies, each item drawn by a template built in code with
 * its name, an optional help button, a description and a live barcode preview. The constructor
 * builds that template and binds ItemsSource to the list that SymbologyItem.GetData returns. When
 * the user picks an item, OnSelectionChanged looks up that index in a fresh GetData list. It
 * stores the item's Symbology in SelectedSymbology and raises the direct ClosePopup event so a
 * host can react.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Controls;
using Neodynamic.WPF;

namespace Neodynamic.WPF
{
    internal class BarcodeSymbologyListBox : ListBox
    {
        /// <summary>
        /// Direct routing means only handlers attached to this list box itself, through ClosePopup
        /// or AddHandler, are invoked; the event does not bubble up to a containing element.
        /// </summary>
        public static readonly RoutedEvent ClosePopupEvent = EventManager.RegisterRoutedEvent("ClosePopupEvent",
                RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(BarcodeSymbologyListBox));

        /// <summary>
        /// Holds the symbology last chosen by the user; only OnSelectionChanged writes it here, and
        /// it starts as null until a selection is made.
        /// </summary>
        public static readonly DependencyProperty SelectedSymbologyProperty = DependencyProperty.Register("SelectedSymbology", typeof(Symbology), typeof(BarcodeSymbologyListBox), new FrameworkPropertyMetadata(null));

        public BarcodeSymbologyListBox()
        {
            CreateTemplate();
        }


        private void CreateTemplate()
        {
            // Invokes GetData on SymbologyItem; binding to the provider without a path yields the
            // returned list, whose elements feed the Name, Info and Symbology bindings below.
            var dataSource = new ObjectDataProvider();
            dataSource.ObjectType = typeof(SymbologyItem);
            dataSource.MethodName = "GetData";

            var item = new FrameworkElementFactory(typeof(StackPanel));

            var sp_title_info = new FrameworkElementFactory(typeof(StackPanel));
            sp_title_info.SetValue(StackPanel.VerticalAlignmentProperty, VerticalAlignment.Center);
            sp_title_info.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);

            var tb_title = new FrameworkElementFactory(typeof(TextBlock));
            tb_title.SetBinding(TextBlock.TextProperty, new Binding("Name"));
            tb_title.SetValue(TextBlock.FontSizeProperty, 14.0);
            tb_title.SetValue(TextBlock.FontWeightProperty, FontWeights.Bold);
            tb_title.SetValue(TextBlock.ForegroundProperty, new SolidColorBrush(Color.FromArgb(255, 0x00, 0x33, 0x66)));
            tb_title.SetValue(TextBlock.MarginProperty, new Thickness(0, 3, 0, 0));

            var btnHelp = new FrameworkElementFactory(typeof(HelpButton));
            btnHelp.SetBinding(HelpButton.SymbologyProperty, new Binding("Symbology"));
            btnHelp.SetValue(HelpButton.MarginProperty, new Thickness(8, 0, 0, 0));
            btnHelp.SetValue(HelpButton.WidthProperty, 18.0);
            btnHelp.SetValue(HelpButton.HeightProperty, 18.0);

            sp_title_info.AppendChild(tb_title);

            // The registry and file lookup runs once per construction, so the help button appears
            // in every item or in none; it is added only when a help file path came back.
            var helpFullPath = Utilities.GetHelpPath();
            if (helpFullPath != null && helpFullPath.Length > 0)
            {
                btnHelp.SetValue(HelpButton.HelpDocPathProperty, helpFullPath);
                sp_title_info.AppendChild(btnHelp);
            }



            item.AppendChild(sp_title_info);

            tb_title = new FrameworkElementFactory(typeof(TextBlock));
            tb_title.SetBinding(TextBlock.TextProperty, new Binding("Info"));
            tb_title.SetValue(TextBlock.ForegroundProperty, new SolidColorBrush(Color.FromArgb(255, 0x66, 0x66, 0x66)));
            tb_title.SetValue(TextBlock.MarginProperty, new Thickness(5));
            item.AppendChild(tb_title);

            var img = new FrameworkElementFactory(typeof(BarcodePreviewElement));

            // The converter turns each item's Symbology into the value the preview element draws,
            // so every row shows a sample of its own symbology.
            var btopath = new System.Windows.Data.Binding("Symbology");
            btopath.Converter = new BarcodeConverter();
            img.SetBinding(BarcodePreviewElement.DrawingProperty, btopath);

            img.SetValue(BarcodePreviewElement.MarginProperty, new Thickness(5, 0, 5, 20));
            item.AppendChild(img);


            var template = new DataTemplate();
            template.VisualTree = item;

            var itemsSrc = new System.Windows.Data.Binding();
            itemsSrc.Source = dataSource;

            this.ItemTemplate = template;
            this.SetBinding(ListBox.ItemsSourceProperty, itemsSrc);

            this.BorderThickness = new Thickness(0);
            this.Height = 300;
            this.Width = 400;

        }


        public event RoutedEventHandler ClosePopup
        {
            add { AddHandler(ClosePopupEvent, value); }
            remove { RemoveHandler(ClosePopupEvent, value); }
        }

        protected void RaiseClosePopupEvent()
        {
            var newEventArgs = new RoutedEventArgs(BarcodeSymbologyListBox.ClosePopupEvent);
            RaiseEvent(newEventArgs);
        }


        public Symbology SelectedSymbology
        {
            get
            {
                return (Symbology)GetValue(SelectedSymbologyProperty);
            }
            set
            {
                SetValue(SelectedSymbologyProperty, value);
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);

            // An index of -1 means nothing is selected, for example after the selection is
            // cleared; then SelectedSymbology keeps its old value and no event is raised.
            var selIndex = this.SelectedIndex;

            if (selIndex > -1)
            {
                // Indexing a fresh GetData list assumes it returns the same items in the same
                // order as the list bound to ItemsSource; for example, picking the third row reads
                // items[2].
                var items = SymbologyItem.GetData();
                this.SelectedSymbology = items[selIndex].Symbology;
                this.RaiseClosePopupEvent();
            }
        }

    }
}
