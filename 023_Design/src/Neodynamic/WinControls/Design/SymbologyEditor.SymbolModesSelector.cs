using System.Windows.Forms.Design;

namespace Neodynamic.WinControls.Design
{
    public partial class SymbologyEditor
    {
        // The selector's list handling, which EditValue and OnGotFocus call: it is filled once from
        // the symbology catalogue and keeps the editor service only while the drop-down is open.
        private sealed partial class _SymbolModesSelector
        {
            internal void Setup(IWindowsFormsEditorService service, Neodynamic.WinControls.BarcodeProfessional.Symbology symbology)
            {
                editorService = service;
                if (Items.Count == 0)
                {
                    Items.AddRange(BarcodeSymbologyInfo.LoadAll().ToArray());
                }
                Setup(symbology);
            }

            internal void Setup()
            {
                editorService = null;
            }

            internal void Setup(Neodynamic.WinControls.BarcodeProfessional.Symbology symbology)
            {
                selectedSymbology = symbology;
                for (int i = 0; i < Items.Count; i++)
                {
                    if (((BarcodeSymbologyInfo)Items[i]).GetSymbology() == symbology)
                    {
                        SelectedIndex = i;
                        break;
                    }
                }
            }

            internal Neodynamic.WinControls.BarcodeProfessional.Symbology GetSelectedSymbology()
            {
                return selectedSymbology;
            }
        }
    }
}
