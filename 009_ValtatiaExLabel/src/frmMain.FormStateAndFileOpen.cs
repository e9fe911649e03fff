using Microsoft.VisualBasic.CompilerServices;
using Valtatia.Logging;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Management;
using System.Windows.Forms;
using System.Xml;
using Valtatia.ExLabel.My;
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.Forms.ThermalLabelEditor;
using Neodynamic.Windows.ThermalLabelEditor;
using System.ServiceProcess;
using Microsoft.Win32;
using Microsoft.VisualBasic;
using Valtatia.ExLabel.SDK;
namespace Valtatia.ExLabel
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// The ref argument must hold a boxed TextAlignment or BarcodeTextAlignment; any other type
        /// leaves it unchanged, and null throws on GetType. Barcode values map to the matching
        /// Below position.
        /// </summary>
        private void SetTextAlignment(ref object objItemTextAlignment, TextAlignment objTextAlignment)
        {
            // All four buttons are reset before one is highlighted, so at most one shows as
            // selected. An alignment outside the four cases leaves none highlighted.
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
                case TextAlignment.Left:
                    {
                        tbmMain.Tools["Text Align Left"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                        tbmMain.Tools["Text Align Left"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                        if (objItemTextAlignment.GetType() == typeof(TextAlignment))
                        {
                            objItemTextAlignment = TextAlignment.Left;
                        }
                        else if (objItemTextAlignment.GetType() == typeof(BarcodeTextAlignment))
                        {
                            objItemTextAlignment = BarcodeTextAlignment.BelowLeft;
                        }
                        break;
                    }

                case TextAlignment.Center:
                    {
                        if (objItemTextAlignment.GetType() == typeof(TextAlignment))
                        {
                            objItemTextAlignment = TextAlignment.Center;
                        }
                        else if (objItemTextAlignment.GetType() == typeof(BarcodeTextAlignment))
                        {
                            objItemTextAlignment = BarcodeTextAlignment.BelowCenter;
                        }
                        tbmMain.Tools["Text Align Center"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                        tbmMain.Tools["Text Align Center"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);

                        break;
                    }

                case TextAlignment.Right:
                    {
                        if (objItemTextAlignment.GetType() == typeof(TextAlignment))
                        {
                            objItemTextAlignment = TextAlignment.Right;
                        }
                        else if (objItemTextAlignment.GetType() == typeof(BarcodeTextAlignment))
                        {
                            objItemTextAlignment = BarcodeTextAlignment.BelowRight;
                        }
                        tbmMain.Tools["Text Align Right"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                        tbmMain.Tools["Text Align Right"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);


                        break;
                    }

                case TextAlignment.Justify:
                    {
                        if (objItemTextAlignment.GetType() == typeof(TextAlignment))
                        {
                            objItemTextAlignment = TextAlignment.Justify;
                        }
                        else if (objItemTextAlignment.GetType() == typeof(BarcodeTextAlignment))
                        {
                            objItemTextAlignment = BarcodeTextAlignment.BelowJustify;
                        }
                        tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                        tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);

                        break;
                    }
            }
        }
        public void LoadLabelData()
        {
            // Each option is checked independently, and execution continues after Close.
            if (CommandLineParams != null)
            {
                if (CommandLineParams.ExitApplicaion)
                {
                    Close();
                }
                if (CommandLineParams.SystemTrayMode)
                {
                    WindowState = FormWindowState.Minimized;
                    Hide();
                }
                // A null or whitespace-only LabelFile is skipped.
                if (CommandLineParams.LabelFile != null && CommandLineParams.LabelFile.Trim().Length > 0)
                {
                    FileOpen(CommandLineParams.LabelFile);
                }
                // This guarantees ProcessLabelCommandLine sees a container, even when no file was
                // opened.
                if (m_lcLabelContainer == null)
                    m_lcLabelContainer = new LabelContainer();
                ProcessLabelCommandLine();
            }
        }

        private void SecondInstance(ref Message m)
        {
        }
        private void DelaymSeconds(long lngmSeconds)
        {
            try
            {
                // Pending messages are pumped before and after the pause so the UI repaints around
                // it.
                Application.DoEvents();
                // The checked cast throws for values beyond Int32, and Sleep rejects other
                // negative values. Both are swallowed, so the call returns without waiting.
                System.Threading.Thread.Sleep(checked((int)(lngmSeconds)));
                Application.DoEvents();
            }
            catch (Exception ex)
            {
            }
        }
        private void LoadThermalLabelLicense()
        {
            // Thermal Label SDK for .NET Licensing properties & methods.
            // Thermal Label License data        

            ThermalLabel.LicenseOwner = "Valtatia PTY LTD-Ultimate Edition-OEM Developer License";
            ThermalLabel.LicenseKey = "YOUR_THERMALLABEL_LICENSE_KEY";

            // Online documentation and samples: http://www.neodynamic.com/support/thermallabel_sdk/windows_forms/

            ThermalLabelEditor.LicenseOwner = "Valtatia PTY LTD-OEM Developer License";
            ThermalLabelEditor.LicenseKey = "YOUR_THERMALLABELEDITOR_LICENSE_KEY";
        }

        private XmlDocument GetThermalLabelXmlData(ThermalLabelEditor tleEditor)
        {
            var xmlData = new XmlDocument();

            using (System.IO.MemoryStream objMStream = new System.IO.MemoryStream())
            {
                // The editor serializes its current label into the stream as XML.
                tleEditor.Save(objMStream, false);
                // Save leaves the stream positioned at its end, so it is rewound before loading;
                // otherwise the XML reader would start at the end and find no root element.
                objMStream.Position = 0;
                xmlData.Load(objMStream);
            }
            return xmlData;
        }

        private string GetLabelExpressions(List<string> expressions)
        {
            // Generate line label expressions
            System.Text.StringBuilder sbExpression = new System.Text.StringBuilder();
            // The expressions are joined with newlines, without a trailing one. An empty list
            // gives an empty string, and a null list throws.
            for (int i = 0, loopTo = expressions.Count - 1; i <= loopTo; i++)
            {
                sbExpression.Append(expressions[i]);
                if (i < expressions.Count - 1)
                    sbExpression.Append(Environment.NewLine);
            }
            return sbExpression.ToString();
        }

        private void SetLabelExpressions(ref ThermalLabel tLabel, string strExpression)
        {
            // Existing expressions are always cleared first, so a null or whitespace argument
            // leaves the label with no expressions.
            tLabel.Expressions.Clear();
            if (!string.IsNullOrWhiteSpace(strExpression))
            {
                // RemoveEmptyEntries drops blank lines, so "a", "", "b" joined by
                // GetLabelExpressions comes back as two expressions, "a" and "b". Lines of spaces
                // are not empty and are kept.
                string[] arrExpressions = strExpression.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0, loopTo = arrExpressions.Length - 1; i <= loopTo; i++)
                    tLabel.Expressions.Add(arrExpressions[i]);
            }
        }
        private void RestoreFormState()
        {
            try
            {
                // Restore window state
                if (MyAppSettingsModule.g_AppSettings.FormSize != default(Size) && MyAppSettingsModule.g_AppSettings.FormLocation != default(Point) && MyAppSettingsModule.g_AppSettings.FormLocation.Y >= 0 && MyAppSettingsModule.g_AppSettings.FormSize.Width + MyAppSettingsModule.g_AppSettings.FormSize.Height >= 0)
                {
                    // Only Maximized or Minimized is applied here. Normal is left to
                    // RestoreFormPosition, which restores size and location.
                    if (MyAppSettingsModule.g_AppSettings.FormWindowState == FormWindowState.Maximized | MyAppSettingsModule.g_AppSettings.FormWindowState == FormWindowState.Minimized)
                        WindowState = MyAppSettingsModule.g_AppSettings.FormWindowState;
                }
                else
                    WindowState = FormWindowState.Maximized;
            }
            catch (Exception ex)
            {
                // Any failure reading the settings falls back to a maximized window.
                WindowState = FormWindowState.Maximized;
            }
        }

        private void RestoreFormPosition()
        {
            try
            {
                if (MyAppSettingsModule.g_AppSettings.FormSize != default(Size) && MyAppSettingsModule.g_AppSettings.FormLocation != default(Point) && MyAppSettingsModule.g_AppSettings.FormLocation.Y >= 0 && MyAppSettingsModule.g_AppSettings.FormSize.Width + MyAppSettingsModule.g_AppSettings.FormSize.Height >= 0)
                {
                    if (MyAppSettingsModule.g_AppSettings.FormWindowState == FormWindowState.Normal)
                        // restore window position setting
                        Size = MyAppSettingsModule.g_AppSettings.FormSize;
                    // Only the Size assignment depends on the Normal check; Location is applied
                    // for any saved window state that passes the outer test.
                    Location = MyAppSettingsModule.g_AppSettings.FormLocation;
                }
            }
            catch (Exception ex)
            {
                WindowState = FormWindowState.Maximized;
            }
        }
        private void ShowSplashScreenProgress(int intLoadingPercentage)
        {
            if (m_frmSplashScreen != null)
            {
                // The value must lie within the progress bar's Minimum and Maximum, or the setter
                // throws ArgumentOutOfRangeException.
                m_frmSplashScreen.prbLoading.Value = intLoadingPercentage;
                Application.DoEvents();
                // The short pause gives the splash screen time to show each step.
                DelaymSeconds(10);
            }
        }
        private void UpdateFormState()
        {
            if (m_lcLabelContainer is null)
                m_lcLabelContainer = new LabelContainer();
            // Nearly every command depends only on whether a label is loaded; the clipboard and
            // undo commands also ask the editor.
            mnuLabelSetup.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            tbmMain.Tools["Label Setup"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            mnuEdit.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            ToolToolStripMenuItem.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            // Save needs both an open label and unsaved changes; Save As and the other file
            // commands need only the label.
            tbmMain.Tools["Save"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null & m_blnModified;
            mnuSave.Enabled = m_lcLabelContainer.ThermalLabel is not null & m_blnModified;
            mnuSaveAs.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            mnuSaveAll.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            mnuClose.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            tbmMain.Tools["Database Setup"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            mnuDatabaseSetup.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            tbmMain.Tools["Print Preview"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            mnuPrintPreview.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            tbmMain.Tools["Print"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            mnuPrint.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            mnuCut.Enabled = m_lcLabelContainer.ThermalLabel is not null && m_LabelEditor?.CanCut == true;
            mnuCopy.Enabled = m_lcLabelContainer.ThermalLabel is not null && m_LabelEditor?.CanCopy == true;
            // Paste depends on a previously copied item list rather than on the editor's own
            // state.
            mnuPaste.Enabled = m_lcLabelContainer.ThermalLabel is not null && mdlDeclaration.g_lstCopiedItem is not null;
            mnuUndo.Enabled = m_lcLabelContainer.ThermalLabel is not null && m_LabelEditor?.CanUndo == true;
            mnuRedo.Enabled = m_lcLabelContainer.ThermalLabel is not null && m_LabelEditor?.CanRedo == true;
            mnuHelp.Enabled = m_lcLabelContainer is not null;
            mnuArrange.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            mnuCenterInLabel.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            mnuSpacing.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            mnuLockSelectedItems.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            mnuUnlockSelectedItems.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            mnuGroupSelectedItems.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            mnuUngroupSelectedItem.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            cmLock.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            cmUnlock.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            cmGroup.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            cmUngroup.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            // These are forced off here and re-enabled only for a multiple selection below. This
            // overrides the mnuSpacing value set a few lines earlier.
            mnuAlign.Enabled = false;
            mnuSpacing.Enabled = false;
            mnuMakeSameSize.Enabled = false;
            cmSetPicture.Visible = false;
            tbmMain.Tools["Pointer"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            tbmMain.Tools["Rectangle"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            tbmMain.Tools["Ellipse"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            tbmMain.Tools["Line"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            tbmMain.Tools[NAME_TEXT].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            tbmMain.Tools[NAME_PICTURE].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            tbmMain.Tools[NAME_BARCODE].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            tbmMain.Tools[NAME_RFID].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            tbmMain.Tools["Zoom In"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            tbmMain.Tools["Zoom Out"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            tbmMain.Tools["Zoom 100"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            tbmMain.Tools["Bring To Front"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            tbmMain.Tools["Send To Back"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            tbmMain.Tools["Group"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            tbmMain.Tools["Ungroup"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            tbmMain.Tools["Expression"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            // With no editor, the null-conditional yields null, so these font and alignment tools
            // stay disabled.
            tbmMain.Tools["Font"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null && m_LabelEditor?.CurrentSelection is not null;
            tbmMain.Tools["Font Size"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null && m_LabelEditor?.CurrentSelection is not null;
            tbmMain.Tools["Text Bold"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null && m_LabelEditor?.CurrentSelection is not null;
            tbmMain.Tools["Text Italic"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null && m_LabelEditor?.CurrentSelection is not null;
            tbmMain.Tools["Text Underline"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null && m_LabelEditor?.CurrentSelection is not null;
            tbmMain.Tools["Text BW"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null && m_LabelEditor?.CurrentSelection is not null;
            tbmMain.Tools["Text Align Left"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null && m_LabelEditor?.CurrentSelection is not null;
            tbmMain.Tools["Text Align Center"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null && m_LabelEditor?.CurrentSelection is not null;
            tbmMain.Tools["Text Align Right"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null && m_LabelEditor?.CurrentSelection is not null;
            tbmMain.Tools["Text Align Justify"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel is not null && m_LabelEditor?.CurrentSelection is not null;
            uebAlignment.Enabled = m_lcLabelContainer.ThermalLabel is not null;
            // The container was created at the top, so this returns only when there is no editor.
            // The selection-dependent menus then keep the defaults set above.
            if (m_lcLabelContainer is null | m_LabelEditor is null)
            {
                return;
            }

            // Text and barcode items both carry fonts, so both show the font command. Image items
            // show Set Picture instead.
            if (m_iCurrentItem is TextItem | m_iCurrentItem is BarcodeItem)
            {
                GetItemFontDetail();
                cmSep1.Visible = true;
                cmFont.Visible = true;
            }
            else if (m_iCurrentItem is ImageItem)
            {
                cmSep1.Visible = true;
                cmFont.Visible = false;
                cmSetPicture.Visible = true;
            }
            else if (m_LabelEditor.CurrentSelection is MultipleSelectionItem)
            {
                GetItemFontDetail();
                cmSep1.Visible = false;
                cmFont.Visible = false;
                mnuAlign.Enabled = true;
                mnuMakeSameSize.Enabled = true;
                mnuSpacing.Enabled = true;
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
            UltraExplorerBarItemsCollection.UltraExplorerBarItemEnumerator enumObject = uebAlignment.Groups[0].Items.GetEnumerator();
            while (enumObject.MoveNext())
            {
                UltraExplorerBarItem aObject = enumObject.Current;
                // This loop reads mnuAlign.Enabled, so it must run after the selection branch
                // above has set it. Centering items need only a selection; every other alignment
                // item needs a multiple selection.
                if (aObject.Key != "Centers Horizontally" & aObject.Key != "Centers Vertically")
                {
                    if (mnuAlign.Enabled)
                    {
                        aObject.Settings.Enabled = Infragistics.Win.DefaultableBoolean.True;
                    }
                    else
                    {
                        aObject.Settings.Enabled = Infragistics.Win.DefaultableBoolean.False;
                    }
                }
                else if (m_LabelEditor.CurrentSelection is not null)
                {
                    aObject.Settings.Enabled = Infragistics.Win.DefaultableBoolean.True;
                }
                else
                {
                    aObject.Settings.Enabled = Infragistics.Win.DefaultableBoolean.False;
                }
            }
            if (m_lcLabelContainer.ThermalLabel is not null && tabMdiManager.ActiveTab is not null && tabMdiManager.ActiveTab.TextResolved is not null)
            {
                // Trailing asterisks are stripped before one is appended, so repeated calls never
                // stack markers. For example, "Label1.xlb**" becomes "Label1.xlb", plus "*" while
                // modified.
                tabMdiManager.ActiveTab.Text = tabMdiManager.ActiveTab.TextResolved.TrimEnd("*".ToCharArray()).Trim();
                if (m_blnModified)
                {
                    tabMdiManager.ActiveTab.Text += "*";
                }
            }
        }
        private void SetActiveTool(EditorTool etTool, BarcodeSymbology bsSymbology = BarcodeSymbology.Code128)
        {
            Item iItem = null;
            switch (etTool)
            {
                case EditorTool.Text:
                    {
                        iItem = new TextItem();
                        var textItem = (TextItem)iItem;
                        // The default sizes are in the label's unit.
                        textItem.UnitType = m_lcLabelContainer.ThermalLabel.UnitType;
                        textItem.Font.Name = "Arial";
                        textItem.Font.Size = 10.0d;
                        textItem.Text = "Sample Text";
                        textItem.Width = 80.0d;
                        textItem.Height = 20.0d;
                        break;
                    }

                case EditorTool.Image:
                    {
                        iItem = new ImageItem();
                        break;
                    }

                case EditorTool.Barcode:
                    {
                        iItem = new BarcodeItem();
                        var barcodeItem = (BarcodeItem)iItem;
                        barcodeItem.Symbology = bsSymbology;
                        barcodeItem.AddChecksum = false;
                        barcodeItem.Code = Neodynamic.SDK.Printing.BarcodeItemUtils.GenerateSampleCode(bsSymbology);
                        barcodeItem.Font.Name = "Arial";
                        barcodeItem.Font.Size = 7.0d;
                        barcodeItem.BarcodeAlignment = BarcodeAlignment.MiddleCenter;
                        barcodeItem.Sizing = BarcodeSizing.FitProportional;
                        // This clears only the local alias; iItem still holds the configured
                        // barcode, which is what gets assigned below.
                        barcodeItem = null;
                        break;
                    }

                case EditorTool.RFIDTag:
                    {
                        iItem = new RFIDTagItem();
                        break;
                    }

                case EditorTool.Rectangle:
                    {
                        iItem = new RectangleShapeItem();
                        break;
                    }

                case EditorTool.Ellipse:
                    {
                        iItem = new EllipseShapeItem();
                        break;
                    }

                case EditorTool.Line:
                    {
                        iItem = new LineShapeItem();
                        break;
                    }

                case EditorTool.Pointer:
                    {
                        break;
                    }
            }
            // The tool is always switched. For Pointer, iItem stays null and the previous
            // ActiveToolItem is left in place.
            m_LabelEditor.ActiveTool = etTool;
            if (iItem is not null)
            {
                // This needs a loaded ThermalLabel, as does the Text case. New items are converted
                // to the label's unit before the editor uses them as templates.
                iItem.ConvertToUnit(m_lcLabelContainer.ThermalLabel.UnitType);
                m_LabelEditor.ActiveToolItem = iItem;
            }
        }
        private void FileNew()
        {
            using (frmLabelSetup fLabelSetup = new frmLabelSetup())
            {
                if (fLabelSetup.ShowDialog(this) == DialogResult.OK)
                {
                    tslMessage.Text = "";
                    string strNewFileName = "";
                    short i;
                    var frmEditor = default(frmLabelEditor);
                    // This tries the numbers 1 to 100 and keeps the first name with no tab. For
                    // example, with tabs 1 and 2 open it picks 3. If all 100 are taken, the loop
                    // ends holding the 100th name.
                    for (i = 1; i <= 100; i++)
                    {
                        strNewFileName = Conversions.ToString(EXLABEL_UNTITLED_DOC + i + EXLABEL_FILE_EXTENSION);
                        if (tabMdiManager.TabFromKey(strNewFileName) is null)
                        {
                            break;
                        }
                    }

                    // The container from the setup dialog becomes current before the editor loads
                    // its ThermalLabel. On Cancel, nothing here changes.
                    m_lcLabelContainer = fLabelSetup.LabelContainer;
                    frmEditor = new frmLabelEditor();
                    frmEditor.Text = strNewFileName;
                    frmEditor.MdiParent = this;
                    frmEditor.tleEditor.ContextMenuStrip = cmsContext;
                    frmEditor.tleEditor.EnableEditor();
                    frmEditor.tleEditor.LoadThermalLabel(m_lcLabelContainer.ThermalLabel);
                    frmEditor.MyLabelContainer = m_lcLabelContainer;
                    frmEditor.Show();
                    // The active editor reference is taken after Show, once the form is parented
                    // and displayed.
                    m_LabelEditor = frmEditor.tleEditor;
                }
            }
        }
        private void FileOpen(string strOpenFilePath)
        {
            // FileInfo is built before the tab lookup, so a malformed path throws even when a tab
            // for it already exists.
            var objFile = new System.IO.FileInfo(strOpenFilePath);
            MdiTab tabTemp = tabMdiManager.TabFromKey(strOpenFilePath);
            // Tabs are keyed by the full path. Reopening an open file only activates its tab, and
            // the editor fields and modified flag are not reset here.
            if (tabTemp is not null)
            {
                tabTemp.Activate();
            }
            else
            {
                var frmEditor = new frmLabelEditor(strOpenFilePath);
                frmEditor.Text = objFile.Name;
                frmEditor.Tag = strOpenFilePath;
                frmEditor.MdiParent = this;
                frmEditor.tleEditor.ContextMenuStrip = cmsContext;
                frmEditor.Show();
                frmEditor.Focus();
                m_LabelEditor = frmEditor.tleEditor;
                m_lcLabelContainer = frmEditor.MyLabelContainer;
                // A freshly loaded file starts unmodified, so Save stays disabled until an edit.
                m_blnModified = false;
            }
            tslMessage.Text = strOpenFilePath;
            // The path is added to the MRU list whether the tab was reused or newly opened.
            m_MruList.Add(strOpenFilePath);
            // This runs last so menu and toolbar state reflect the editor and container just
            // assigned.
            UpdateFormState();
        }
    }
}
