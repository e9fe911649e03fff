/*
 * Settings form logic that moves values between the shared MyAppSettingsModule.g_AppSettings
 * object and the form's controls. On load, LoadConfiguration copies each setting into its control.
 * On Save, SaveConfiguration copies the controls back, and SaveSettings then persists them. The
 * browse buttons fill text boxes from the dialogs, and the checkbox enables or disables the
 * template-detection group. Test runs a print service pass directly from the form.
 */
using System;
using System.Windows.Forms;

namespace Valtatia.ExLabel
{
    public partial class frmPrintServiceSettings
    {
        /// <summary>
        /// Setting Checked to true raises CheckedChanged, which enables the detection group that
        /// the designer creates disabled. Left false, the group stays disabled.
        /// </summary>
        private void LoadConfiguration()
        {
            txtWatchFolder.Text = MyAppSettingsModule.g_AppSettings.WatchFolder;
            txtFileExtension.Text = MyAppSettingsModule.g_AppSettings.DataFileExtension;
            // NumericUpDown throws if the stored interval is outside 1..2880, for example 0 or
            // 3000. frmSettings_Load then shows the message, and the template fields below are not
            // loaded.
            numInterval.Value = new decimal(MyAppSettingsModule.g_AppSettings.ScheduleIntervalInSecond);
            txtDefaultExLabelFile.Text = MyAppSettingsModule.g_AppSettings.DefaultExLabelFilePath;

            chkEnableDetectLabelTemplate.Checked = MyAppSettingsModule.g_AppSettings.EnableDetectExLabelTemplate;
            txtExLabelFolder.Text = MyAppSettingsModule.g_AppSettings.ExLabelFolder;
            txtExLabelDatafield.Text = MyAppSettingsModule.g_AppSettings.ExLabelDatafield;
            txtPrinterDatafield.Text = MyAppSettingsModule.g_AppSettings.PrinterDatafield;

        }
        /// <summary>
        /// Only changes the in-memory settings object. Nothing reaches storage until SaveSettings
        /// is called.
        /// </summary>
        private void SaveConfiguration()
        {
            MyAppSettingsModule.g_AppSettings.WatchFolder = txtWatchFolder.Text.Trim();
            MyAppSettingsModule.g_AppSettings.DataFileExtension = txtFileExtension.Text.Trim();
            // The control shows whole numbers, so a value such as 30 converts to 30 seconds.
            MyAppSettingsModule.g_AppSettings.ScheduleIntervalInSecond = Convert.ToInt32(numInterval.Value);
            MyAppSettingsModule.g_AppSettings.DefaultExLabelFilePath = txtDefaultExLabelFile.Text.Trim();

            MyAppSettingsModule.g_AppSettings.EnableDetectExLabelTemplate = chkEnableDetectLabelTemplate.Checked;
            MyAppSettingsModule.g_AppSettings.ExLabelFolder = txtExLabelFolder.Text.Trim();
            MyAppSettingsModule.g_AppSettings.ExLabelDatafield = txtExLabelDatafield.Text;
            MyAppSettingsModule.g_AppSettings.PrinterDatafield = txtPrinterDatafield.Text;
        }
        private void frmSettings_Load(object sender, EventArgs e)
        {
            try
            {
                LoadConfiguration();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error");
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {

            try
            {
                SaveConfiguration();
                // Must follow SaveConfiguration so the persisted object holds the values currently
                // on the form.
                MyAppSettingsModule.g_AppSettings.SaveSettings();
                MessageBox.Show("Saved Successfully!", "Information");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error");
            }
        }

        private void btnBrowseWatchFolder_Click(object sender, EventArgs e)
        {
            if (FolderBrowserDialog1.ShowDialog() == DialogResult.OK)
                txtWatchFolder.Text = FolderBrowserDialog1.SelectedPath;
        }

        private void btnBrouseExLabelFolder_Click(object sender, EventArgs e)
        {
            // Both folder buttons share one FolderBrowserDialog, so SelectedPath starts at
            // whichever folder was last picked by either button.
            if (FolderBrowserDialog1.ShowDialog() == DialogResult.OK)
                txtExLabelFolder.Text = FolderBrowserDialog1.SelectedPath;
        }

        private void btnBrowseExLabelFile_Click(object sender, EventArgs e)
        {
            if (OpenFileDialog1.ShowDialog() == DialogResult.OK)
                txtDefaultExLabelFile.Text = OpenFileDialog1.FileName;
        }

        private void chkEnableDetectLabelTemplate_CheckedChanged(object sender, EventArgs e)
        {
            grpDetectExLabelTemplate.Enabled = chkEnableDetectLabelTemplate.Checked;
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            try
            {
                string logFolder = MyAppSettingsModule.g_AppSettings.LoggingFolder;
                string logFileName = "ExLabelPrintServiceLog";
                // The file listener is added before the service runs so that its log output lands
                // in the logging folder at Minimal level.
                Valtatia.Logging.Log.AddListener(new Valtatia.Logging.FileLogListener(Valtatia.Logging.LogLevel.Minimal, logFolder, logFileName));

                PrintService prnService = new PrintService();
                // Configuration is loaded before ProceedSourceFolder, and the source folder is
                // then processed synchronously on the UI thread.
                prnService.LoadConfigurations();
                prnService.ProceedSourceFolder();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
