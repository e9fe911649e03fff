using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Neodynamic.WebControls.BarcodeProfessional;

namespace Neodynamic.WebControls.Design
{
    /// <summary>
    /// The body of the builder: what BarcodeBuilderUI docks under its toolbar. The part does not
    /// hold it; this stand-in (the WinForms analogues are 023_Design's BarcodeSettingsPanel and
    /// 017_Barcode's BarcodeSettingsControl, thousands of lines of per-option fields) shows the
    /// control's properties in a PropertyGrid beside a preview, plus the two optional tabs.
    /// </summary>
    internal sealed class BarcodeBuilderUITabMain : UserControl
    {
        readonly TabControl tabs = new TabControl();
        readonly TabPage tabBarcode = new TabPage("Barcode");
        readonly TabPage tabSymbologies = new TabPage("Barcode Symbologies Info");
        readonly TabPage tabDemos = new TabPage("Online Demos And Guides");
        readonly PropertyGrid grid = new PropertyGrid();
        readonly PictureBox preview = new PictureBox();
        readonly Label status = new Label();
        readonly NumericUpDown dpi = new NumericUpDown();
        readonly ListBox symbologies = new ListBox();
        BarcodeProfessional.BarcodeProfessional barcode;

        public BarcodeBuilderUITabMain()
        {
            var split = new SplitContainer { Dock = DockStyle.Fill, SplitterDistance = 300 };
            grid.Dock = DockStyle.Fill;
            grid.PropertyValueChanged += delegate { CheckBarcodeMinimumWidth(); RefreshPreview(); };
            split.Panel1.Controls.Add(grid);

            var top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
            top.Controls.Add(new Label { Text = "DPI:", AutoSize = true, Margin = new Padding(3, 7, 3, 3) });
            dpi.Minimum = 1; dpi.Maximum = 2400; dpi.Value = 96;
            dpi.ValueChanged += delegate { CheckBarcodeMinimumWidth(); RefreshPreview(); };
            top.Controls.Add(dpi);
            status.Dock = DockStyle.Bottom;
            status.Height = 40;
            status.ForeColor = Color.DarkRed;
            preview.Dock = DockStyle.Fill;
            preview.SizeMode = PictureBoxSizeMode.CenterImage;
            split.Panel2.Controls.Add(preview);
            split.Panel2.Controls.Add(status);
            split.Panel2.Controls.Add(top);
            tabBarcode.Controls.Add(split);

            symbologies.Dock = DockStyle.Fill;
            symbologies.Items.AddRange(SymbologyListItem.CreateAll().ToArray());
            tabSymbologies.Controls.Add(symbologies);
            tabDemos.Controls.Add(new Label { Dock = DockStyle.Fill, Text = "Online demos and step-by-step guides (links not in the part)." });

            tabs.Dock = DockStyle.Fill;
            tabs.TabPages.AddRange(new[] { tabBarcode, tabSymbologies, tabDemos });
            Controls.Add(tabs);
        }

        /// <summary>The barcode being edited; setting it shows its properties and redraws the preview.</summary>
        public BarcodeProfessional.BarcodeProfessional Barcode
        {
            get { return barcode; }
            set
            {
                barcode = value;
                grid.SelectedObject = value;
                CheckBarcodeMinimumWidth();
                RefreshPreview();
            }
        }

        /// <summary>The resolution (dpi) the preview is drawn at and images are saved with.</summary>
        public float HorizontalResolution
        {
            get { return (float)dpi.Value; }
            set { dpi.Value = (decimal)value; }
        }

        public bool DisplayTabBarcodeSymbologiesInfo
        {
            get { return tabs.TabPages.Contains(tabSymbologies); }
            set { ShowTab(tabSymbologies, value, 1); }
        }

        public bool DisplayTabDemosAndGuides
        {
            get { return tabs.TabPages.Contains(tabDemos); }
            set { ShowTab(tabDemos, value, tabs.TabPages.Count); }
        }

        void ShowTab(TabPage page, bool show, int index)
        {
            if (show == tabs.TabPages.Contains(page)) return;
            if (show) tabs.TabPages.Insert(Math.Min(index, tabs.TabPages.Count), page);
            else tabs.TabPages.Remove(page);
        }

        /// <summary>The text under the preview: a warning, or why the preview could not be drawn.</summary>
        internal string StatusText { get { return status.Text; } }

        /// <summary>
        /// Warns (under the preview) when the narrow bar is thinner than one dot at the chosen
        /// resolution, where it would vanish or print unevenly.
        /// </summary>
        public void CheckBarcodeMinimumWidth()
        {
            if (barcode == null) return;
            double inches = BarcodeUnitConvertor.ConvertTo(barcode.BarcodeUnit, barcode.BarWidth, BarcodeUnit.Inch);
            status.Text = inches * HorizontalResolution < 1d
                ? "BarWidth is thinner than one dot at " + HorizontalResolution + " dpi."
                : string.Empty;
        }

        void RefreshPreview()
        {
            if (barcode == null) return;
            Image old = preview.Image;
            try
            {
                byte[] png = barcode.GetBarcodeImage(ImageFormat.Png, HorizontalResolution);
                preview.Image = Image.FromStream(new MemoryStream(png));
            }
            catch (Exception ex)
            {
                preview.Image = null;
                status.Text = ex.GetType().Name + ": " + ex.Message;
            }
            if (old != null) old.Dispose();
        }
    }
}
