using System.Windows.Forms.Design;
using Neodynamic.WebControls.BarcodeProfessional;

namespace Neodynamic.WebControls.Design
{
    // The other half of SymbologyListBox, which the part does not hold: what EditValue and
    // OnGotFocus call.
    public partial class SymbologyEditor
    {
        private sealed partial class SymbologyListBox
        {
            /// <summary>The symbology picked by a click or Return, or the one passed to SetParams.</summary>
            internal Symbology SelectedSymbology
            {
                get { return this.selectedSymbology; }
            }

            /// <summary>
            /// Starts an edit: keeps the editor service (OnClick closes the drop-down through it)
            /// and the current value, fills the list on first use and highlights the value.
            /// </summary>
            internal void SetParams(IWindowsFormsEditorService editorService, Symbology value)
            {
                this.windowsFormEditorService = editorService;
                this.selectedSymbology = value;
                if (this.Items.Count == 0)
                    this.Items.AddRange(SymbologyListItem.CreateAll().ToArray());
                this.SelectSymbology(value);
            }

            /// <summary>Ends an edit: the editor service is released.</summary>
            internal void SetParams()
            {
                this.windowsFormEditorService = null;
            }

            /// <summary>Highlights the row of the given symbology, if the list has one.</summary>
            internal void SelectSymbology(Symbology symbology)
            {
                for (int i = 0; i < this.Items.Count; i++)
                    if (((SymbologyListItem)this.Items[i]).Symbology == symbology)
                    {
                        this.SelectedIndex = i;
                        return;
                    }
            }
        }
    }
}
