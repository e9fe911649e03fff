using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Valtatia.Licensing;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Valtatia.ExLabel
{
    public sealed partial class frmAbout : Form
    {
        /// <summary>
        /// Licensing object that frmActivation and the deactivate handler also use; when it is
        /// null, LoadLicenseDetail leaves the "..." placeholder texts in place.
        /// </summary>
        private Valtatia.Licensing.Licensing m_lLicensing;

        public frmAbout(Valtatia.Licensing.Licensing lLicensing)
        {
            Load += frmAbout_Load;
            InitializeComponent();
            m_lLicensing = lLicensing;
        }

        private void LoadLicenseDetail()
        {
            if (m_lLicensing is not null)
            {
                var strLicenseStatus = mdlMain.GetLicenseState(m_lLicensing);
                string strLicenseType = "";
                // An expiry line is built only for a limited license whose expiry year is after
                // 2018; an expiry in 2018 or earlier leaves the type label blank.
                if (m_lLicensing.ExpiryUnlimited == false & m_lLicensing.ExpiryUTC.Year > 2018)
                    strLicenseType = "Valid until " + m_lLicensing.ExpiryUTC.ToLocalTime().ToLongDateString();
                // The support code appears only while the license is not LicenseOk and a device
                // key is set; default(Guid) and Guid.Empty are the same all-zero value.
                if (m_lLicensing.LicenseState != LicenseStatus.LicenseOk & m_lLicensing.DeviceKey != default(Guid) & m_lLicensing.DeviceKey != Guid.Empty)
                {
                    lblLicenseSupportCode.Text = "Support Code: " + m_lLicensing.DeviceKey.ToString().ToUpper();
                    btnCopySupportCode.Visible = true;
                }
                else
                {
                    // Clearing is needed so that a refresh after a successful activation hides a
                    // support code shown earlier.
                    lblLicenseSupportCode.Text = "";
                    btnCopySupportCode.Visible = false;
                }

                lblLicenseStatus.Text = strLicenseStatus;
                lblLicenseType.Text = strLicenseType;
            }
        }

        private void frmAbout_Load(object sender, EventArgs e)
        {
            // Falls back to the assembly name without its extension when the Title attribute is
            // empty.
            Text = string.Format("About {0}", !string.IsNullOrEmpty(My.MyProject.Application.Info.Title) ? My.MyProject.Application.Info.Title : Path.GetFileNameWithoutExtension(My.MyProject.Application.Info.AssemblyName));
            lblProductName.Text = My.MyProject.Application.Info.ProductName;
            lblVersion.Text = string.Format("Version {0}", System.Windows.Forms.Application.ProductVersion);
            lblCopyright.Text = My.MyProject.Application.Info.Copyright;
            LoadLicenseDetail();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnCheckForUpdate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                var strUpdaterPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "updater.exe");
                // The updater must sit beside the executable; a launch failure is swallowed by the
                // catch below.
                using (var pScanUpdater = Process.Start(strUpdaterPath, "/checknow"))
                {
                    // Blocks the UI thread until the updater exits; only exit code 0 sets the
                    // update flag, and any other code leaves it as it was.
                    pScanUpdater.WaitForExit();
                    if (pScanUpdater.ExitCode == 0)
                        mdlDeclaration.g_blnUpdateAvailale = true;
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void btnChangeLicenseKey_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (var scanActivation = new frmActivation(m_lLicensing))
            {
                // Only an OK result refreshes the labels; a cancelled dialog leaves them
                // unchanged.
                if (scanActivation.ShowDialog() == DialogResult.OK)
                    LoadLicenseDetail();
            }
        }

        private void btnCopySupportCode_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Copies the same uppercase key text that the support-code label shows.
                My.MyProject.Computer.Clipboard.SetText(m_lLicensing.DeviceKey.ToString().ToUpper());
            }
            catch (Exception ex)
            {
            }
        }

        private async void btnDeactivateLicense_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The wait label and the disabled link are set before the confirmation prompt, and
                // the finally block restores them and refreshes the details even when the user
                // answers No.
                lblPleaseWait.Visible = true;
                btnDeactivateLicense.Enabled = false;
                if (MessageBox.Show("De-activating license!" + "\r\n" + "\r\n" + "Are you sure you want to continue?", "Confimation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    await m_lLicensing.DeleteLicenseAsync();
            }
            catch (AggregateException ex)
            {
                MessageBox.Show(this, ex.Message, "Error");
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error");
            }
            finally
            {
                lblPleaseWait.Visible = false;
                btnDeactivateLicense.Enabled = true;
                LoadLicenseDetail();
            }
        }
    }
}
