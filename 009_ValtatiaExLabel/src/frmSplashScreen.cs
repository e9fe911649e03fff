/*
 * Splash form that shows fixed company text plus the running application's product name and
 * version over a logo and a progress bar. Callers can also raise modal message boxes owned by it.
 */
using System;

namespace Valtatia.ExLabel
{
    public partial class frmSplashScreen
    {
        public frmSplashScreen()
        {
            // Load is hooked before InitializeComponent, so the labels are filled only when the
            // form is first shown.
            Load += frmSplashScreen_Load;
            InitializeComponent();
        }

        private void frmSplashScreen_Load(object sender, EventArgs e)
        {
            lblCompany.Text = "VALTATIA";
            lblCopyrightCompany.Text = "VALTATIA";

            lblProduct.Text = System.Windows.Forms.Application.ProductName;
            lblVersion.Text = System.Windows.Forms.Application.ProductVersion;

            // Pumping pending messages and repainting at once makes the new label text appear even
            // if the caller keeps the UI thread busy right after showing.
            System.Windows.Forms.Application.DoEvents();
            Invalidate();
            Refresh();
        }

        private void tmrClose_Tick(object sender, EventArgs e)
        {
        }

        public void ShowMessage(string strMessage, string strCaption)
        {
            // Passing this as owner keeps the box in front of the topmost splash.
            System.Windows.Forms.MessageBox.Show(this, strMessage, strCaption);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
