using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace Valtatia.ExLabel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        private void mnuCut_EnabledChanged(object sender, EventArgs e)
        {
            cmCut.Enabled = mnuCut.Enabled;
            tbmMain.Tools["Cut"].SharedProps.Enabled = mnuCut.Enabled;
        }
        private void mnuCopy_EnabledChanged(object sender, EventArgs e)
        {
            cmCopy.Enabled = mnuCopy.Enabled;
            tbmMain.Tools["Copy"].SharedProps.Enabled = mnuCopy.Enabled;
        }
        private void mnuPaste_EnabledChanged(object sender, EventArgs e)
        {
            cmPaste.Enabled = mnuPaste.Enabled;
            tbmMain.Tools["Paste"].SharedProps.Enabled = mnuPaste.Enabled;
        }
        private void mnuUndo_EnabledChanged(object sender, EventArgs e)
        {
            tbmMain.Tools["Undo"].SharedProps.Enabled = mnuUndo.Enabled;
        }
        private void mnuRedo_EnabledChanged(object sender, EventArgs e)
        {
            tbmMain.Tools["Redo"].SharedProps.Enabled = mnuRedo.Enabled;
        }
        private void mnuSelectAll_Click(object sender, EventArgs e)
        {
            m_LabelEditor.SelectAll();
        }
        private void mnuDeleteAll_Click(object sender, EventArgs e)
        {
            m_LabelEditor.DeleteAll();
        }
        private void mnuBringToFront_Click(object sender, EventArgs e)
        {
            m_LabelEditor.BringToFront();
        }
        private void mnuSendToBack_Click(object sender, EventArgs e)
        {
            m_LabelEditor.SendToBack();
        }
        private void mnuBringForward_Click(object sender, EventArgs e)
        {
            m_LabelEditor.BringForward();
        }
        private void mnuSendBackward_Click(object sender, EventArgs e)
        {
            m_LabelEditor.SendBackward();
        }
        private void mnuLockSelectedItems_Click(object sender, EventArgs e)
        {
            m_LabelEditor.LockSelectedItems();
        }
        private void mnuUnlockSelectedItems_Click(object sender, EventArgs e)
        {
            m_LabelEditor.UnlockSelectedItems();
        }
        private void mnuGroupSelectedItems_Click(object sender, EventArgs e)
        {
            m_LabelEditor.Group(); ;
        }
        private void mnuUngroupSelectedItem_Click(object sender, EventArgs e)
        {
            m_LabelEditor.Ungroup();
        }

        private void mnuDatabaseSetup_Click(object sender, EventArgs e)
        {
            try
            {
                using (frmDatabaseSetup f = new frmDatabaseSetup(m_lcLabelContainer))
                {
                    f.ShowDialog();
                    m_blnModified = true;
                    UpdateFormState();
                }
            }
            catch (Exception ex)
            {
                Microsoft.VisualBasic.Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, MsgBoxStyle.Critical, "Error");
            }
        }
        private void mnuExportToPDF_Click(object sender, EventArgs e)
        {
        }
private void mnuQRCode_Click(object sender, EventArgs e)
        {
            if (m_lcLabelContainer.ThermalLabel != null)
                SetActiveTool(Neodynamic.Windows.ThermalLabelEditor.EditorTool.Barcode, Neodynamic.SDK.Printing.BarcodeSymbology.QRCode);
        }
        private void mnuAboutExLabel_Click(object sender, EventArgs e)
        {
            try
            {
                using (frmAbout f = new frmAbout(m_lLicensing))
                {
                    f.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error");
            }
        }
        private void mnuPrintServiceSetup_Click(object sender, EventArgs e)
        {
            try
            {
                using (frmPrintServiceSettings f = new frmPrintServiceSettings())
                {
                    f.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error");
            }
        }
        private void mnuMakeSameSizeW_Click(object sender, EventArgs e)
        {
            if (m_LabelEditor != null)
                m_LabelEditor.SetSelectedItemsToSameSize(true, false);
        }
        private void mnuMakeSameSizeH_Click(object sender, EventArgs e)
        {
            if (m_LabelEditor != null)
                m_LabelEditor.SetSelectedItemsToSameSize(false, true);
        }
        private void mnuMakeSameSizeBoth_Click(object sender, EventArgs e)
        {
            if (m_LabelEditor != null)
                m_LabelEditor.SetSelectedItemsToSameSize(true, true);
        }
        private void mnuUserPreferences_Click(object sender, EventArgs e)
        {
            using (frmUserPreferences f = new frmUserPreferences())
            {
                if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (m_LabelEditor != null)
                    {
                        m_LabelEditor.ArrowKeysShortStep = MyAppSettingsModule.g_AppSettings.ArrowKeysShortStep;
                        m_LabelEditor.ArrowKeysLargeStep = MyAppSettingsModule.g_AppSettings.ArrowKeysLargeStep;
                    }
                }
            }
        }
        private void tsmiAlignLeftEdges_Click(object sender, EventArgs e)
        {
            if (m_LabelEditor != null)
                m_LabelEditor.LayoutSelectedItems(Neodynamic.Windows.ThermalLabelEditor.LayoutAlignment.Left);
        }

        private void tsmiAlignRightEdges_Click(object sender, EventArgs e)
        {
            if (null != m_LabelEditor)
                m_LabelEditor.LayoutSelectedItems(Neodynamic.Windows.ThermalLabelEditor.LayoutAlignment.Right);
        }

        private void tsmiAlignTopEdges_Click(object sender, EventArgs e)
        {
            if (m_LabelEditor != null)
                m_LabelEditor.LayoutSelectedItems(Neodynamic.Windows.ThermalLabelEditor.LayoutAlignment.Top);
        }

        private void tsmiAlignBottomEdges_Click(object sender, EventArgs e)
        {
            if (m_LabelEditor != null)
                m_LabelEditor.LayoutSelectedItems(Neodynamic.Windows.ThermalLabelEditor.LayoutAlignment.Bottom);
        }

        private void mnuAlignCentrersHorizontally_Click(object sender, EventArgs e)
        {
            if (m_LabelEditor != null)
                m_LabelEditor.LayoutSelectedItems(Neodynamic.Windows.ThermalLabelEditor.LayoutAlignment.CenterHorizontal);
        }

        private void mnuAlignCentrersVertically_Click(object sender, EventArgs e)
        {
            if (m_LabelEditor != null)
                m_LabelEditor.LayoutSelectedItems(Neodynamic.Windows.ThermalLabelEditor.LayoutAlignment.CenterVertical);
        }

        private void mnuCenterHorizontally_Click(object sender, EventArgs e)
        {
            Neodynamic.SDK.Printing.MultipleSelectionItem milabel;
            System.Drawing.RectangleF local;
            double defx, minX, maxY, DWidth, maxYPlusHeight;

            if (m_lcLabelContainer.ThermalLabel != null && m_LabelEditor.CurrentSelection != null)
            {
                if (m_LabelEditor.CurrentSelection is Neodynamic.SDK.Printing.MultipleSelectionItem)
                {
                    milabel = (Neodynamic.SDK.Printing.MultipleSelectionItem)m_LabelEditor.CurrentSelection;
                    defx = m_lcLabelContainer.ThermalLabel.Width / 2;
                    // calculates the minimun X
                    minX = m_lcLabelContainer.ThermalLabel.Width;
                    maxY = 0;

                    foreach (dynamic item in milabel.Items)
                    {
                        local = GetItemBounds(item);
                        if (Microsoft.VisualBasic.CompilerServices.Operators.ConditionalCompareObjectLess(item.X, minX, false))
                            minX = Conversions.ToDouble(item.X);
                        DWidth = Conversions.ToDouble(Operators.AddObject(item.X, local.Width));
                        if (Operators.CompareString(item.RotationAngle.ToString(), "90", false) == 0 | Operators.CompareString(item.RotationAngle.ToString(), "270", false) == 0)
                            DWidth = Conversions.ToDouble(Operators.AddObject(item.X, local.Height));
                        if (DWidth > maxY)
                            maxY = DWidth;
                    }
                    maxYPlusHeight = (maxY + minX) / 2;
                    double DeltaX = defx - maxYPlusHeight;
                    foreach (Neodynamic.SDK.Printing.Item item in milabel.Items)
                        item.X += DeltaX;
                }
                else
                {
                    object locallabel = m_LabelEditor.CurrentSelection;
                    double defVal = m_lcLabelContainer.ThermalLabel.Width / 2;
                    local = GetItemBounds(((Neodynamic.SDK.Printing.Item)locallabel));
                    double value;
                    var DHeight = local.Width;
                    if (Operators.CompareString(((Neodynamic.SDK.Printing.Item)locallabel).RotationAngle.ToString(), "90", false) == 0 | Operators.CompareString(((Neodynamic.SDK.Printing.Item)locallabel).RotationAngle.ToString(), "270", false) == 0)
                    {
                        DHeight = local.Height;
                    }
                    value = Conversions.ToDouble(Operators.DivideObject(Operators.AddObject(Operators.AddObject(((Neodynamic.SDK.Printing.Item)locallabel).X, ((Neodynamic.SDK.Printing.Item)locallabel).X), (DHeight)), 2));
                    var defValMinusValue = defVal - value;
                    ((Neodynamic.SDK.Printing.Item)locallabel).X += defValMinusValue;
                }
                m_LabelEditor.CurrentSelection.UpdateFrom(m_LabelEditor.CurrentSelection);
                m_LabelEditor.UpdateSelectionItemsProperties();
            }
        }

        private void mnuCenterVertically_Click(object sender, EventArgs e)
        {
            Neodynamic.SDK.Printing.MultipleSelectionItem milabel;
            System.Drawing.RectangleF local;
            double defx, minX, maxY, DWidth, maxYPlusHeight;

            if (m_LabelEditor != null && m_lcLabelContainer.ThermalLabel != null && m_LabelEditor.CurrentSelection != null)
            {
                if (m_LabelEditor.CurrentSelection is Neodynamic.SDK.Printing.MultipleSelectionItem)
                {
                    milabel = (Neodynamic.SDK.Printing.MultipleSelectionItem)m_LabelEditor.CurrentSelection;
                    defx = m_lcLabelContainer.ThermalLabel.Height / 2;
                    // calculates the minimun X
                    minX = m_lcLabelContainer.ThermalLabel.Height;
                    maxY = 0;

                    foreach (dynamic item in milabel.Items)
                    {
                        local = GetItemBounds(item);
                        if (Microsoft.VisualBasic.CompilerServices.Operators.ConditionalCompareObjectLess(item.Y, minX, false))
                            minX = Conversions.ToDouble(item.Y);
                        DWidth = Conversions.ToDouble(Operators.AddObject(item.Y, local.Height));
                        if (Operators.CompareString(item.RotationAngle.ToString(), "90", false) == 0 | Operators.CompareString(item.RotationAngle.ToString(), "270", false) == 0)
                            DWidth = Conversions.ToDouble(Operators.AddObject(item.Y, local.Width));
                        if (DWidth > maxY)
                            maxY = DWidth;
                    }
                    maxYPlusHeight = (maxY + minX) / 2;
                    double DeltaX = defx - maxYPlusHeight;
                    foreach (Neodynamic.SDK.Printing.Item item in milabel.Items)
                        item.Y += DeltaX;
                }
                else
                {
                    object locallabel = m_LabelEditor.CurrentSelection;
                    double defVal = m_lcLabelContainer.ThermalLabel.Height / 2;
                    local = GetItemBounds(((Neodynamic.SDK.Printing.Item)locallabel));
                    double value;
                    float DHeight = local.Height;
                    if (Operators.CompareString(((Neodynamic.SDK.Printing.Item)locallabel).RotationAngle.ToString(), "90", false) == 0 | Operators.CompareString(((Neodynamic.SDK.Printing.Item)locallabel).RotationAngle.ToString(), "270", false) == 0)
                    {
                        DHeight = local.Width;
                    }
                    value = Conversions.ToDouble(Operators.DivideObject(Operators.AddObject(Operators.AddObject(((Neodynamic.SDK.Printing.Item)locallabel).Y, ((Neodynamic.SDK.Printing.Item)locallabel).Y), (DHeight)), 2));
                    var defValMinusValue = defVal - value;
                    ((Neodynamic.SDK.Printing.Item)locallabel).Y += defValMinusValue;
                }
                m_LabelEditor.CurrentSelection.UpdateFrom(m_LabelEditor.CurrentSelection);
                m_LabelEditor.UpdateSelectionItemsProperties();
            }
        }

        private void tsmiSpaceHorizontally_Click(object sender, EventArgs e)
        {
            if (m_LabelEditor != null)
                m_LabelEditor.LayoutSelectedItems(Neodynamic.Windows.ThermalLabelEditor.LayoutAlignment.DistributeHorizontal);
        }

        private void tsmiSpaceVertically_Click(object sender, EventArgs e)
        {
            if (m_LabelEditor != null)
                m_LabelEditor.LayoutSelectedItems(Neodynamic.Windows.ThermalLabelEditor.LayoutAlignment.DistributeVertical);
        }

        private void tlsEditor_ClipboardStateChanged(object sender, System.EventArgs e)
        {
        }

        private void tlsEditor_UndoStateChanged(object sender, EventArgs e)
        {
            if (m_LabelEditor.CanUndo)
                m_blnModified = true;
            tbmMain.Tools["Undo"].SharedProps.Enabled = (m_lcLabelContainer.ThermalLabel != null && m_LabelEditor.CanUndo);
            mnuUndo.Enabled = (m_lcLabelContainer.ThermalLabel != null && m_LabelEditor.CanUndo);
            tbmMain.Tools["Redo"].SharedProps.Enabled = (m_lcLabelContainer.ThermalLabel != null && m_LabelEditor.CanRedo);
            mnuRedo.Enabled = (m_lcLabelContainer.ThermalLabel != null && m_LabelEditor.CanRedo);
        }

        private void tlsEditor_SelectionChanged(object sender, System.EventArgs e)
        {
            m_iCurrentItem = null;
            if (m_LabelEditor.CurrentSelection != null)
            {
                m_iCurrentItem = m_LabelEditor.CurrentSelection.Clone();
                cmProperties.Visible = true;
            }
            else
            {
                cmProperties.Visible = false;
            }
            UpdateFormState();
        }

        private void tlsEditor_CurrentSelectionAfterDelete(object sender, System.EventArgs e)
        {
            m_blnModified = true;
            UpdateFormState();
        }

        private void tlsEditor_CurrentSelectionTextChanged(object sender, Neodynamic.Windows.ThermalLabelEditor.TextChangedEventArgs e)
        {
            m_blnModified = true;
            UpdateFormState();
        }

        private void tlsEditor_NewItemCreated(object sender, EventArgs e)
        {
            m_blnModified = true;
            UpdateFormState();
        }

        private void m_tbtFontFamily_ToolValueChanged(object sender, Infragistics.Win.UltraWinToolbars.ToolEventArgs e)
        {
            if (!m_blnIsGettingFontDetail)
                SetItemFontDetail(true, false, false, false, false, false, false, Neodynamic.SDK.Printing.TextAlignment.Left);
        }

        private void m_tbtFontSize_ToolValueChanged(object sender, Infragistics.Win.UltraWinToolbars.ToolEventArgs e)
        {
            try
            {
                if (!m_blnIsGettingFontDetail)
                    if (Conversions.ToDouble(((Infragistics.Win.UltraWinToolbars.TextBoxTool)m_tbtFontSize).Text.Trim()) > 0.00)
                        SetItemFontDetail(false, true, false, false, false, false, false, Neodynamic.SDK.Printing.TextAlignment.Left);
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Font Size must be greater than 0!", "Error");
                    }
            }
            catch (Exception ex)
            {
            }
        }

        private void OpenExLabelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Show();
            WindowState = FormWindowState.Maximized;
        }

        private void cmsContext_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            UpdateFormState();
        }

        private void cmFont_Click(object sender, EventArgs e)
        {
            Neodynamic.SDK.Printing.Font theFont = null;
            if (m_iCurrentItem is Neodynamic.SDK.Printing.TextItem)
                theFont = ((Neodynamic.SDK.Printing.TextItem)m_iCurrentItem).Font;
            else if (m_iCurrentItem is Neodynamic.SDK.Printing.BarcodeItem)
                theFont = ((Neodynamic.SDK.Printing.BarcodeItem)m_iCurrentItem).Font;

            if (theFont != null)
            {
                if (string.Compare(theFont.Name, "ZPL Font 0", false) == 0)
                    theFont.Bold = true;
                using (System.Windows.Forms.FontDialog f = new FontDialog())
                {
                    f.Font = Neodynamic.Windows.ThermalLabelEditor.FontUtils.ConvertToGdiFont(theFont);
                    if (f.ShowDialog(this) == DialogResult.OK)
                    {
                        if (m_iCurrentItem is Neodynamic.SDK.Printing.TextItem)
                            ((Neodynamic.SDK.Printing.TextItem)m_iCurrentItem).Font.UpdateFrom(Neodynamic.Windows.ThermalLabelEditor.FontUtils.ConvertToFont(f.Font));
                        else if (m_iCurrentItem is Neodynamic.SDK.Printing.BarcodeItem)
                            ((Neodynamic.SDK.Printing.BarcodeItem)m_iCurrentItem).Font.UpdateFrom(Neodynamic.Windows.ThermalLabelEditor.FontUtils.ConvertToFont(f.Font));
                        m_LabelEditor.CurrentSelection.UpdateFrom(m_iCurrentItem);
                        m_LabelEditor.UpdateSelectionItemsProperties();
                        m_blnModified = true;
                    }
                }
            }
        }

        private void cmSetPicture_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog f = new OpenFileDialog())
            {
                f.Filter = "Image File|*.bmp; *.gif; *.jpg; *.png|All Files (*.*)|*.*";
                if (f.ShowDialog(this) == DialogResult.OK)
                {
                    if (m_iCurrentItem is Neodynamic.SDK.Printing.ImageItem)
                    {
                        Neodynamic.SDK.Printing.ImageItem i = (Neodynamic.SDK.Printing.ImageItem)m_iCurrentItem;
                        byte[] imgData = Valtatia.ExLabel.SDK.GeneralMethods.GetImageBinary(System.Drawing.Image.FromFile(f.FileName), System.Drawing.Imaging.ImageFormat.Png);
                        i.SourceBase64 = "";
                        i.SourceBinary = imgData;
                    }
                }
            }
        }

        private void cmProperties_Click(object sender, EventArgs e)
        {
            if (m_iCurrentItem != null)
            {
                var expression_List = m_lcLabelContainer.ThermalLabel.Expressions.ToList();
                m_lcLabelContainer.ThermalLabel = m_LabelEditor.CreateThermalLabel();
                Neodynamic.SDK.Printing.ThermalLabel labelclone;
                labelclone = m_lcLabelContainer.ThermalLabel;
                SetLabelExpressions(ref labelclone, GetLabelExpressions(expression_List));
                m_lcLabelContainer.ThermalLabel = labelclone;
                using (frmLabelItemProperty f = new frmLabelItemProperty(m_lcLabelContainer, m_iCurrentItem))
                {
                    if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {

                    }
                }
            }
        }
    }
}
