using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace Valtatia.ExLabel
{
    public partial class frmLabelEditor2 : System.Windows.Forms.Form
    {

        private void GetTextAlignment(ref object objItemTextAlignment)
        {
            if (objItemTextAlignment.GetType() == typeof(Neodynamic.SDK.Printing.TextAlignment))
            {
                var currentObjItemTextAlignment = objItemTextAlignment;
                bool switchValue;
                switchValue = Operators.ConditionalCompareObjectEqual(currentObjItemTextAlignment, Neodynamic.SDK.Printing.TextAlignment.Left, false);
                if (switchValue)
                {
                    tbmMain.Tools["Text Align Left"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    tbmMain.Tools["Text Align Left"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                }
                else
                {
                    switchValue = Operators.ConditionalCompareObjectEqual(currentObjItemTextAlignment, Neodynamic.SDK.Printing.TextAlignment.Center, false);
                    if (switchValue)
                    {
                        tbmMain.Tools["Text Align Center"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                        tbmMain.Tools["Text Align Center"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    }
                    else
                    {
                        switchValue = Operators.ConditionalCompareObjectEqual(currentObjItemTextAlignment, Neodynamic.SDK.Printing.TextAlignment.Right, false);
                        if (switchValue)
                        {
                            tbmMain.Tools["Text Align Right"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                            tbmMain.Tools["Text Align Right"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                        }
                        else
                        {
                            switchValue = Operators.ConditionalCompareObjectEqual(currentObjItemTextAlignment, Neodynamic.SDK.Printing.TextAlignment.Justify, false);
                            if (switchValue)
                            {
                                tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                                tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                            }
                        }
                    }
                }
            }
            else if (objItemTextAlignment.GetType() == typeof(Neodynamic.SDK.Printing.BarcodeTextAlignment))
            {
                var currentobjItemTextAlignment1 = objItemTextAlignment;
                bool switchValue;
                switchValue = Operators.ConditionalCompareObjectEqual(currentobjItemTextAlignment1, Neodynamic.SDK.Printing.BarcodeTextAlignment.TopLeft, false);
                if (switchValue)
                {
                    tbmMain.Tools["Text Align Left"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    tbmMain.Tools["Text Align Left"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                }
                else
                {
                    switchValue = Operators.ConditionalCompareObjectEqual(currentobjItemTextAlignment1, Neodynamic.SDK.Printing.BarcodeTextAlignment.TopCenter, false);
                    if (switchValue)
                    {
                        tbmMain.Tools["Text Align Center"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                        tbmMain.Tools["Text Align Center"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    }
                    else
                    {
                        switchValue = Operators.ConditionalCompareObjectEqual(currentobjItemTextAlignment1, Neodynamic.SDK.Printing.BarcodeTextAlignment.TopRight, false);
                        if (switchValue)
                        {
                            tbmMain.Tools["Text Align Right"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                            tbmMain.Tools["Text Align Right"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                        }
                        else
                        {
                            switchValue = Operators.ConditionalCompareObjectEqual(currentobjItemTextAlignment1, Neodynamic.SDK.Printing.BarcodeTextAlignment.TopJustify, false);
                            if (switchValue)
                            {
                                tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                                tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                            }
                        }
                    }
                }
            }
        }

        private void SetTextAlignment(ref object objItemTextAlignment, Neodynamic.SDK.Printing.TextAlignment objTextAlignment)
        {
            tbmMain.Tools["Text Align Left"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
            tbmMain.Tools["Text Align Left"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
            tbmMain.Tools["Text Align Center"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
            tbmMain.Tools["Text Align Center"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
            tbmMain.Tools["Text Align Right"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
            tbmMain.Tools["Text Align Right"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
            tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
            tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
            switch (objTextAlignment)
            {
                case Neodynamic.SDK.Printing.TextAlignment.Left:
                    {
                        tbmMain.Tools["Text Align Left"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                        tbmMain.Tools["Text Align Left"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                        if (objItemTextAlignment.GetType() == typeof(Neodynamic.SDK.Printing.TextAlignment))
                            objItemTextAlignment = Neodynamic.SDK.Printing.TextAlignment.Left;
                        else if (objItemTextAlignment.GetType() == typeof(Neodynamic.SDK.Printing.BarcodeTextAlignment))
                            objItemTextAlignment = Neodynamic.SDK.Printing.BarcodeTextAlignment.TopLeft;
                        break;
                    }

                case Neodynamic.SDK.Printing.TextAlignment.Center:
                    {
                        if (objItemTextAlignment.GetType() == typeof(Neodynamic.SDK.Printing.TextAlignment))
                            objItemTextAlignment = Neodynamic.SDK.Printing.TextAlignment.Center;
                        else if (objItemTextAlignment.GetType() == typeof(Neodynamic.SDK.Printing.BarcodeTextAlignment))
                            objItemTextAlignment = Neodynamic.SDK.Printing.BarcodeTextAlignment.TopCenter;
                        tbmMain.Tools["Text Align Center"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                        tbmMain.Tools["Text Align Center"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                        break;
                    }

                case Neodynamic.SDK.Printing.TextAlignment.Right:
                    {
                        if (objItemTextAlignment.GetType() == typeof(Neodynamic.SDK.Printing.TextAlignment))
                            objItemTextAlignment = Neodynamic.SDK.Printing.TextAlignment.Right;
                        else if (objItemTextAlignment.GetType() == typeof(Neodynamic.SDK.Printing.BarcodeTextAlignment))
                            objItemTextAlignment = Neodynamic.SDK.Printing.BarcodeTextAlignment.TopRight;
                        tbmMain.Tools["Text Align Right"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                        tbmMain.Tools["Text Align Right"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                        break;
                    }

                case Neodynamic.SDK.Printing.TextAlignment.Justify:
                    {
                        if (objItemTextAlignment.GetType() == typeof(Neodynamic.SDK.Printing.TextAlignment))
                            objItemTextAlignment = Neodynamic.SDK.Printing.TextAlignment.Justify;
                        else if (objItemTextAlignment.GetType() == typeof(Neodynamic.SDK.Printing.BarcodeTextAlignment))
                            objItemTextAlignment = Neodynamic.SDK.Printing.BarcodeTextAlignment.TopJustify;
                        tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                        tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                        break;
                    }
            }
        }

        public void LoadLabelData()
        {
            if (this.CommandLineParams is object)
            {
                bool blnLoadLabel = false;
                if (this.CommandLineParams.ExitApplicaion)
                    Close();
                if (this.CommandLineParams.SystemTrayMode)
                {
                    WindowState = FormWindowState.Minimized;
                    notifyIconMain.Visible = true;
                    this.Hide();
                }

                if (m_lcLabelContainer is null)
                    m_lcLabelContainer = new Valtatia.ExLabel.SDK.LabelContainer();
                if (this.CommandLineParams.LabelFile is object && this.CommandLineParams.LabelFile.Trim().Length > 0)
                    blnLoadLabel = LoadLabel(this.CommandLineParams.LabelFile);
                if (m_lcLabelContainer is object & blnLoadLabel)
                    ProcessLabelCommandLine();
                m_blnModified = false;
                if (m_LabelEditor is object)
                    m_LabelEditor.EnableEditor();
            }
        }

        private void DelaymSeconds(long lngmSeconds)
        {
            try
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(checked((int)Conversion.Int(lngmSeconds)));
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var ex1 = ex;
                ProjectData.ClearProjectError();
            }
        }

        private void LoadThermalLabelLicense()
        {
            Neodynamic.SDK.Printing.ThermalLabel.LicenseOwner = "Valtatia PTY LTD-Ultimate Edition-OEM Developer License";
            Neodynamic.SDK.Printing.ThermalLabel.LicenseKey = "YOUR_THERMALLABEL_LICENSE_KEY";

            Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor.LicenseOwner = "Valtatia PTY LTD-OEM Developer License";
            Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor.LicenseKey = "YOUR_THERMALLABEL_EDITOR_LICENSE_KEY";
        }

        private XmlDocument GetThermalLabelXmlData(Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor tleEditor)
        {
            var xml = new XmlDocument();
            using (var stm = new MemoryStream())
            {
                tleEditor.Save(stm, false);
                stm.Position = 0;
                xml.Load(stm);
            }

            return xml;
        }

        private void RestoreFormState()
        {
            try
            {
                if (!MyAppSettingsModule.g_AppSettings.FormSize.Equals(default(Size)) && !MyAppSettingsModule.g_AppSettings.FormLocation.Equals(default(Point)) && MyAppSettingsModule.g_AppSettings.FormLocation.Y >= 0 && checked(MyAppSettingsModule.g_AppSettings.FormSize.Width + MyAppSettingsModule.g_AppSettings.FormSize.Height) >= 0)
                {
                    if (MyAppSettingsModule.g_AppSettings.FormWindowState == FormWindowState.Maximized | MyAppSettingsModule.g_AppSettings.FormWindowState == FormWindowState.Minimized)
                        WindowState = MyAppSettingsModule.g_AppSettings.FormWindowState;
                }
                else
                {
                    WindowState = FormWindowState.Maximized;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var ex1 = ex;
                WindowState = FormWindowState.Maximized;
                ProjectData.ClearProjectError();
            }
        }

        private void RestoreFormPosition()
        {
            try
            {
                if (!MyAppSettingsModule.g_AppSettings.FormSize.Equals(default(Size)) && !MyAppSettingsModule.g_AppSettings.FormLocation.Equals(default(Point)) && MyAppSettingsModule.g_AppSettings.FormLocation.Y >= 0 && checked(MyAppSettingsModule.g_AppSettings.FormSize.Width + MyAppSettingsModule.g_AppSettings.FormSize.Height) >= 0)
                {
                    if (MyAppSettingsModule.g_AppSettings.FormWindowState == FormWindowState.Normal)
                        Size = MyAppSettingsModule.g_AppSettings.FormSize;
                    Location = MyAppSettingsModule.g_AppSettings.FormLocation;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var ex1 = ex;
                WindowState = FormWindowState.Maximized;
                ProjectData.ClearProjectError();
            }
        }

        private void ShowSplashScreenProgress(int intLoadingPercentage)
        {
            if (m_frmSplashScreen is object)
            {
                m_frmSplashScreen.prbLoading.Value = intLoadingPercentage;
                Application.DoEvents();
                DelaymSeconds(100L);
            }
        }

        private void UpdateFormState()
        {
            if (m_lcLabelContainer is null | m_LabelEditor is null)
                return;

            // MENUS
            mnuLabelSetup.Enabled = m_lcLabelContainer.ThermalLabel is object;
            tbmMain.Tools["Label Setup"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object;
            mnuEdit.Enabled = m_lcLabelContainer.ThermalLabel is object;
            s.Enabled = m_lcLabelContainer.ThermalLabel is object;
            tbmMain.Tools["Save"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object & m_blnModified;
            mnuSave.Enabled = m_lcLabelContainer.ThermalLabel is object & m_blnModified;
            mnuSaveAs.Enabled = m_lcLabelContainer.ThermalLabel is object;
            mnuClose.Enabled = m_lcLabelContainer.ThermalLabel is object;
            tbmMain.Tools["Database Setup"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object;
            mnuDatabaseSetup.Enabled = m_lcLabelContainer.ThermalLabel is object;
            tbmMain.Tools["Print Preview"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object;
            mnuPrintPreview.Enabled = m_lcLabelContainer.ThermalLabel is object;
            tbmMain.Tools["Print"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object;
            mnuPrint.Enabled = m_lcLabelContainer.ThermalLabel is object;
            mnuHelp.Enabled = m_lcLabelContainer is object;

            // ARRANGE MENU
            mnuArrange.Enabled = m_lcLabelContainer.ThermalLabel is object;
            mnuCenterInLabel.Enabled = m_lcLabelContainer.ThermalLabel is object;
            mnuSpacing.Enabled = m_lcLabelContainer.ThermalLabel is object;
            mnuLockSelectedItems.Enabled = m_lcLabelContainer.ThermalLabel is object;
            mnuUnlockSelectedItems.Enabled = m_lcLabelContainer.ThermalLabel is object;
            // Align submenus disabled unless a multiple selection enables them below
            mnuAlign.Enabled = false;
            mnuMakeSameSize.Enabled = false;
            cmSetPicture.Visible = false;

            // TOOLBARS
            tbmMain.Tools["Pointer"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object;
            tbmMain.Tools["Rectangle"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object;
            tbmMain.Tools["Ellipse"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object;
            tbmMain.Tools["Line"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object;
            tbmMain.Tools[NAME_TEXT].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object;
            tbmMain.Tools[NAME_PICTURE].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object;
            tbmMain.Tools[NAME_BARCODE].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object;
            tbmMain.Tools[NAME_RFID].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object;
            tbmMain.Tools["Zoom In"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object;
            tbmMain.Tools["Zoom Out"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object;
            tbmMain.Tools["Zoom 100"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object;
            tbmMain.Tools["Bring To Front"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object;
            tbmMain.Tools["Send To Back"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object;
            tbmMain.Tools["Font"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object & m_LabelEditor.CurrentSelection is object;
            tbmMain.Tools["Font Size"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object & m_LabelEditor.CurrentSelection is object;
            tbmMain.Tools["Text Bold"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object & m_LabelEditor.CurrentSelection is object;
            tbmMain.Tools["Text Italic"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object & m_LabelEditor.CurrentSelection is object;
            tbmMain.Tools["Text Underline"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object & m_LabelEditor.CurrentSelection is object;
            tbmMain.Tools["Text Align Left"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object & m_LabelEditor.CurrentSelection is object;
            tbmMain.Tools["Text Align Center"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object & m_LabelEditor.CurrentSelection is object;
            tbmMain.Tools["Text Align Right"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object & m_LabelEditor.CurrentSelection is object;
            tbmMain.Tools["Text Align Justify"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is object & m_LabelEditor.CurrentSelection is object;

            // CONTEXT MENU
            if (m_iCurrentItem is Neodynamic.SDK.Printing.TextItem | m_iCurrentItem is Neodynamic.SDK.Printing.BarcodeItem)
            {
                GetItemFontDetail();
                cmSep1.Visible = true;
                cmFont.Visible = true;
            }
            else if (m_iCurrentItem is Neodynamic.SDK.Printing.ImageItem)
            {
                cmSep1.Visible = true;
                cmFont.Visible = false;
                cmSetPicture.Visible = true;
            }
            else if (m_LabelEditor.CurrentSelection is Neodynamic.SDK.Printing.MultipleSelectionItem)
            {
                GetItemFontDetail();
                cmSep1.Visible = false;
                cmFont.Visible = false;
                mnuAlign.Enabled = true;
                mnuMakeSameSize.Enabled = true;
            }
            else
            {
                mnuArrange.Enabled = false;
                mnuCenterInLabel.Enabled = false;
                mnuSpacing.Enabled = false;
                mnuLockSelectedItems.Enabled = false;
                mnuUnlockSelectedItems.Enabled = false;
                cmSep1.Visible = false;
                cmFont.Visible = false;
            }

            // ALIGNMENT
            var currentUebAlignmentEnum1 = uebAlignment.Groups[0].Items.GetEnumerator();
            while (currentUebAlignmentEnum1.MoveNext())
            {
                Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem currentUebAlignmentuExbarItem = currentUebAlignmentEnum1.Current;
                if (Operators.CompareString(currentUebAlignmentuExbarItem.Key, "Align Centers Horizontally", false) != 0 & Operators.CompareString(currentUebAlignmentuExbarItem.Key, "Align Centers Vertically", false) != 0)
                    if (mnuAlign.Enabled)
                        currentUebAlignmentuExbarItem.Settings.Enabled = Infragistics.Win.DefaultableBoolean.True;
                    else
                    {
                        currentUebAlignmentuExbarItem.Settings.Enabled = Infragistics.Win.DefaultableBoolean.False;
                    }
                else
                {
                    if (m_LabelEditor.CurrentSelection is object)
                        currentUebAlignmentuExbarItem.Settings.Enabled = Infragistics.Win.DefaultableBoolean.True;
                    else
                    {
                        currentUebAlignmentuExbarItem.Settings.Enabled = Infragistics.Win.DefaultableBoolean.False;
                    }
                }
            }

            // FILENAME LABEL
            if (m_lcLabelContainer.ThermalLabel is object)
            {
                if (m_lcLabelContainer.LabelFilePath is object)
                {
                    if (m_blnModified)
                        this.Text = Application.ProductName + " - " + "[" + System.IO.Path.GetFileName(m_lcLabelContainer.LabelFilePath) + "]" + "*";
                    else
                    {
                        this.Text = Application.ProductName + " - " + "[" + System.IO.Path.GetFileName(m_lcLabelContainer.LabelFilePath) + "]";
                    }
                }
                else
                {
                    if (m_blnModified)
                        this.Text = Application.ProductName + " - " + "[untitled]" + "*";
                    else
                    {
                        this.Text = Application.ProductName + " - " + "[untitled]";
                    }
                }
            }
            else
            {
                this.Text = Application.ProductName;
            }
        }
    }
}
