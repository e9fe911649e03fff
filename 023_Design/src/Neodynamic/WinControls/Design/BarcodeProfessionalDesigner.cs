using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace Neodynamic.WinControls.Design
{
    /// <summary>
    /// Designer of the barcode control (named by its Designer attribute): hands the smart-tag
    /// action list, which opens the builder dialog, to the design surface.
    /// </summary>
    public class BarcodeProfessionalDesigner : ControlDesigner
    {
        public override DesignerActionListCollection ActionLists
        {
            get { return new DesignerActionListCollection(new DesignerActionList[] { new BarcodeDesignerActionList(Component) }); }
        }
    }
}
