using System.ComponentModel;
using System.Windows.Forms;

namespace Neodynamic.WinControls.Design
{
    /// <summary>
    /// The builder dialog's editing area: the barcode settings panel filling the control. Written
    /// after the barcode builder UI's twin, with only the member the dialog calls (its toolbar for
    /// units, saving and printing is not used here).
    /// </summary>
    public class BarcodeBuilderUI : UserControl
    {
        private readonly BarcodeSettingsPanel settingsPanel = new BarcodeSettingsPanel();

        public BarcodeBuilderUI()
        {
            settingsPanel.Dock = DockStyle.Fill;
            Controls.Add(settingsPanel);
        }

        /// <summary>
        /// The barcode being edited; the settings panel reads its settings when it is set and
        /// writes every change back into it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Neodynamic.WinControls.BarcodeProfessional.BarcodeProfessional Barcode
        {
            get { return settingsPanel.GetBarcode(); }
            set { settingsPanel.SetBarcode(value); }
        }
    }
}
