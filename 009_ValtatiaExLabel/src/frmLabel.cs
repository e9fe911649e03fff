/*
 * Shows a form filled by a thermal label editor control and carries a LabelContainer for callers
 * to set and read. The designer part builds the editor and stores it through the tleEditor
 * property, and the constructor subscribes to Load before running that setup.
 */
using System;
using System.Windows.Forms;

namespace Valtatia.ExLabel
{
    public partial class frmLabel
    {
        private Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor _tleEditor;

        public virtual Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor tleEditor
        {
            get
            {
                return _tleEditor;
            }

            // Synchronized makes each assignment lock on the form instance.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _tleEditor = value;
            }
        }

        /// <summary>
        /// Null until a caller assigns it.
        /// </summary>
        private Valtatia.ExLabel.SDK.LabelContainer _LabelContainer;

        public Valtatia.ExLabel.SDK.LabelContainer LabelContainer
        {
            get
            {
                return _LabelContainer;
            }

            set
            {
                _LabelContainer = value;
            }
        }

        public frmLabel()
        {
            Load += frmLabel_Load;
            InitializeComponent();
        }

        private void frmLabel_Load(object sender, EventArgs e)
        {

        }
    }
}
