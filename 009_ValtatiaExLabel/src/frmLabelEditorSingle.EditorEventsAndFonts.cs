/*
 * Handles the label editor's events and keeps the font toolbar in step with the selected item. On
 * a selection change, the selection is cloned into m_iCurrentItem. The font, picture and property
 * commands edit that copy, and the font paths copy it back into the editor with UpdateFrom and
 * UpdateSelectionItemsProperties. GetItemFontDetail reads font and alignment from the copy into
 * the toolbar while m_blnIsGettingFontDetail is set, so the toolbar's value-changed handlers do
 * not write those values straight back. SetItemFontDetail goes the other way: it applies the
 * toolbar values to the copy, or to every item of a multiple selection, through SetFontSingleItem
 * and SetTextFont.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using Valtatia.ExLabel.SDK;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.VisualBasic.CompilerServices;
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.Forms.ThermalLabelEditor;

namespace Valtatia.ExLabel
{
    public partial class frmLabelEditorSingle : Form
    {
        #region " Events "

        private void tlsEditor_UndoStateChanged(object sender, EventArgs e)
        {
            // The modified flag is only ever raised here, never cleared, so undoing back to an
            // empty stack still leaves the label marked as changed.
            if (m_LabelEditor.CanUndo)
                m_blnModified = true;
            // Undo and redo stay disabled whenever no label is loaded, even if the editor still
            // reports history.
            tbmMain.Tools["Undo"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel != null && m_LabelEditor.CanUndo;
            mnuUndo.Enabled = m_lcLabelContainer.ThermalLabel != null && m_LabelEditor.CanUndo;
            tbmMain.Tools["Redo"].SharedProps.Enabled = m_lcLabelContainer.ThermalLabel != null && m_LabelEditor.CanRedo;
            mnuRedo.Enabled = m_lcLabelContainer.ThermalLabel != null && m_LabelEditor.CanRedo;
        }

        private void tlsEditor_SelectionChanged(object sender, EventArgs e)
        {
            // Cleared first so that an empty selection leaves no stale working item for the font
            // and property commands.
            m_iCurrentItem = null;
            if (m_LabelEditor.CurrentSelection != null)
            {
                // A clone, so toolbar and dialog edits land on this copy and reach the label only
                // when a later UpdateFrom pushes them back.
                m_iCurrentItem = m_LabelEditor.CurrentSelection.Clone();
                // The properties command is shown only while something is selected.
                cmProperties.Visible = true;
            }
            else
            {
                cmProperties.Visible = false;
            }
            UpdateFormState();
        }

        private void tlsEditor_CurrentSelectionAfterDelete(object sender, EventArgs e)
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

        private void m_tbtFontFamily_ToolValueChanged(object sender, ToolEventArgs e)
        {
            // The flag is true while GetItemFontDetail is filling the toolbar; without this check,
            // showing an item's font would immediately rewrite that font. Only the family is
            // applied here.
            if (!m_blnIsGettingFontDetail)
                SetItemFontDetail(true);
        }

        private void m_tbtFontSize_ToolValueChanged(object sender, ToolEventArgs e)
        {
            // Non-numeric text such as "abc" makes the conversion throw, and the empty catch
            // swallows it, so nothing is applied and no message appears.
            try
            {
                // A size of "12" is applied as 12; "0" or "-2" fails the test and shows the
                // message instead of touching the item.
                if (!m_blnIsGettingFontDetail)
                    if (Conversions.ToDouble(m_tbtFontSize.Text.Trim()) > 0d)
                        SetItemFontDetail(false, true);
                    else
                    {
                        MessageBox.Show("Font Size must be greater than 0!", "Error");
                    }
            }
            catch (Exception)
            {
            }
        }

        private void OpenExLabelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Brings the form back on screen and maximizes it, whatever its previous window state.
            Show();
            WindowState = FormWindowState.Maximized;
        }

        private void cmsContext_Opening(object sender, CancelEventArgs e)
        {
            UpdateFormState();
        }

        private void cmFont_Click(object sender, EventArgs e)
        {
            // Only text and barcode items carry a font; for any other item type theFont stays null
            // and the command does nothing.
            Neodynamic.SDK.Printing.Font theFont = null;
            if (m_iCurrentItem is Neodynamic.SDK.Printing.TextItem)
                theFont = ((Neodynamic.SDK.Printing.TextItem)m_iCurrentItem).Font;
            else if (m_iCurrentItem is Neodynamic.SDK.Printing.BarcodeItem)
                theFont = ((Neodynamic.SDK.Printing.BarcodeItem)m_iCurrentItem).Font;
            if (theFont != null)
            {
                // The comparison is binary, so it is case-sensitive. A font with exactly this name
                // is marked bold on the working copy before the dialog opens, and that change
                // stays on the copy even if the dialog is cancelled.
                if (Operators.CompareString(theFont.Name, "ZPL Font 0", false) == 0)
                    theFont.Bold = true;
                using (FontDialog frmFontDialog = new FontDialog())
                {
                    // The SDK font is converted to a GDI font so the standard dialog opens showing
                    // the item's current settings.
                    frmFontDialog.Font = Neodynamic.Windows.ThermalLabelEditor.FontUtils.ConvertToGdiFont(theFont);
                    if (frmFontDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        if (m_iCurrentItem is Neodynamic.SDK.Printing.TextItem)
                            ((Neodynamic.SDK.Printing.TextItem)m_iCurrentItem).Font.UpdateFrom(Neodynamic.Windows.ThermalLabelEditor.FontUtils.ConvertToFont(frmFontDialog.Font));
                        else if (m_iCurrentItem is Neodynamic.SDK.Printing.BarcodeItem)
                            ((Neodynamic.SDK.Printing.BarcodeItem)m_iCurrentItem).Font.UpdateFrom(Neodynamic.Windows.ThermalLabelEditor.FontUtils.ConvertToFont(frmFontDialog.Font));
                        // The edited copy is written into the live selection, then the editor
                        // refreshes the selected items so the change shows on the canvas.
                        m_LabelEditor.CurrentSelection.UpdateFrom(m_iCurrentItem);
                        m_LabelEditor.UpdateSelectionItemsProperties();
                    }
                }
            }
        }

        private void cmSetPicture_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog frmImageDialog = new OpenFileDialog())
            {
                // The first filter entry limits the list to bmp, gif, jpg and png files; the
                // second allows any file.
                frmImageDialog.Filter = "Image File|*.bmp; *.gif; *.jpg; *.png|All Files (*.*)|*.*";
                if (frmImageDialog.ShowDialog(this) == DialogResult.OK)
                    if (m_iCurrentItem is Neodynamic.SDK.Printing.ImageItem)
                    {
                        Neodynamic.SDK.Printing.ImageItem theImageItem = (Neodynamic.SDK.Printing.ImageItem)m_iCurrentItem;
                        // Whatever the source format, the image is re-encoded as PNG bytes before
                        // it is stored.
                        byte[] result = GeneralMethods.GetImageBinary(System.Drawing.Image.FromFile(frmImageDialog.FileName), System.Drawing.Imaging.ImageFormat.Png);
                        // The Base64 source is emptied before the binary source is set, so the
                        // item is left holding only the new bytes.
                        theImageItem.SourceBase64 = "";
                        theImageItem.SourceBinary = result;
                    }
            }
        }

        private void cmProperties_Click(object sender, EventArgs e)
        {
            if (m_iCurrentItem != null)
            {
                // The expressions are copied out first, because the next line replaces the
                // container's label with a fresh one built from the editor.
                var exps = m_lcLabelContainer.ThermalLabel.Expressions.ToList();
                m_lcLabelContainer.ThermalLabel = m_LabelEditor.CreateThermalLabel();

                // The label goes through a local variable because a property cannot be passed by
                // ref; the result is then assigned back to the container.
                var lbl = m_lcLabelContainer.ThermalLabel;
                SetLabelExpressions(ref lbl, GetLabelExpressions(exps));
                m_lcLabelContainer.ThermalLabel = lbl;

                // The property dialog receives the rebuilt container together with the working
                // copy of the selected item.
                using (frmLabelItemProperty frmLabelItemProperty = new frmLabelItemProperty(m_lcLabelContainer, m_iCurrentItem))
                {
                    frmLabelItemProperty.ShowDialog();
                }
            }
        }

        #endregion

        #region " Methods ---- Set Font Details "

        /// <summary>
        /// Reads the selected item's font and alignment into the toolbar. The bold, italic,
        /// underline and alignment highlights are reset first, and each branch then sets only what
        /// applies to its item type.
        /// </summary>
        private void GetItemFontDetail()
        {
            try
            {
                tbmMain.Tools["Text Bold"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                tbmMain.Tools["Text Bold"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
                tbmMain.Tools["Text Italic"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                tbmMain.Tools["Text Italic"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
                tbmMain.Tools["Text Underline"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                tbmMain.Tools["Text Underline"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
                tbmMain.Tools["Text Align Left"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                tbmMain.Tools["Text Align Left"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
                tbmMain.Tools["Text Align Center"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                tbmMain.Tools["Text Align Center"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
                tbmMain.Tools["Text Align Right"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                tbmMain.Tools["Text Align Right"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
                tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
                // Set before any toolbar value is written, so the value-changed handlers skip
                // their write-back while the toolbar is being filled.
                m_blnIsGettingFontDetail = true;
                // A multiple selection has no single font, so the family and size boxes are
                // blanked.
                if (m_LabelEditor.CurrentSelection is MultipleSelectionItem)
                {
                    m_tbtFontFamily.Text = "";
                    m_tbtFontSize.Text = "";
                }
                else if (m_iCurrentItem.GetType() == typeof(Neodynamic.SDK.Printing.TextItem))
                {
                    var theItem = (Neodynamic.SDK.Printing.TextItem)m_iCurrentItem;
                    this.GetTextFont(theItem.Font);
                    // The alignment is boxed into an object so it can be passed by ref, then
                    // converted through an integer back into the enum and stored again.
                    object nv = theItem.TextAlignment;
                    this.GetTextAlignment(ref nv);
                    theItem.TextAlignment = (Neodynamic.SDK.Printing.TextAlignment)Conversions.ToInteger(nv);
                }
                else if (m_iCurrentItem.GetType() == typeof(Neodynamic.SDK.Printing.BarcodeItem))
                {
                    var theItem = (Neodynamic.SDK.Printing.BarcodeItem)m_iCurrentItem;
                    this.GetTextFont(theItem.Font);
                    // Works the same way as the text branch, but on the barcode's code alignment
                    // and its own enum type.
                    object nv = theItem.CodeAlignment;
                    this.GetTextAlignment(ref nv);
                    theItem.CodeAlignment = (Neodynamic.SDK.Printing.BarcodeTextAlignment)Conversions.ToInteger(nv);
                }
                else
                {
                    // Item types other than text and barcode have no font, so the boxes are
                    // blanked and the style highlights are turned off.
                    m_tbtFontFamily.Text = "";
                    m_tbtFontSize.Text = "";
                    tbmMain.Tools["Text Bold"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                    tbmMain.Tools["Text Bold"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
                    tbmMain.Tools["Text Italic"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                    tbmMain.Tools["Text Italic"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
                    tbmMain.Tools["Text Underline"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                    tbmMain.Tools["Text Underline"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
                }
            }
            catch (Exception ex)
            {
                // Any error while reading the item is reported in a message box instead of being
                // thrown to the caller.
                MessageBox.Show(ex.Message, "Error");
            }
            finally
            {
                // Cleared in finally so that an exception cannot leave the toolbar handlers
                // permanently muted.
                m_blnIsGettingFontDetail = false;
            }
        }

        /// <summary>
        /// Each flag selects one property to change, and all of them default to false. For example,
        /// SetItemFontDetail(true) changes only the family, and SetItemFontDetail(false, true)
        /// changes only the size.
        /// </summary>
        private void SetItemFontDetail(bool blnSetFontFamily = false, bool blnSetFontSize = false, bool blnSetFontWeight = false, bool blnSetFontItalic = false, bool blnSetFontUnderline = false, bool blnSetFontBW = false, bool blnSetTextAlignment = false, Neodynamic.SDK.Printing.TextAlignment objTextAlignment = default(Neodynamic.SDK.Printing.TextAlignment))
        {
            if (m_LabelEditor.CurrentSelection is MultipleSelectionItem)
            {
                var theMultipleItem = (MultipleSelectionItem)m_LabelEditor.CurrentSelection;
                // Each member of the multiple selection is edited in place. The ref local only
                // lets the callee swap its own variable, while changes to the item's font and
                // colors reach the real member.
                foreach (var item in theMultipleItem.Items)
                {
                    Neodynamic.SDK.Printing.Item theItem = item;
                    SetFontSingleItem(ref theItem, blnSetFontFamily, blnSetFontSize, blnSetFontWeight, blnSetFontItalic, blnSetFontUnderline, blnSetFontBW, blnSetTextAlignment, objTextAlignment);
                }
                // The selection is updated from itself after its members have changed, and the
                // editor is then refreshed to redraw them.
                m_LabelEditor.CurrentSelection.UpdateFrom(m_LabelEditor.CurrentSelection);
                m_LabelEditor.UpdateSelectionItemsProperties();
            }
            else
            {
                // A single selection is edited through the working copy rather than the live item.
                Neodynamic.SDK.Printing.Item item = m_iCurrentItem;
                SetFontSingleItem(ref item, blnSetFontFamily, blnSetFontSize, blnSetFontWeight, blnSetFontItalic, blnSetFontUnderline, blnSetFontBW, blnSetTextAlignment, objTextAlignment);
                m_iCurrentItem = item;
                // The copy is pushed back only when both the copy and a live selection exist.
                if (m_iCurrentItem != null && m_LabelEditor.CurrentSelection != null)
                {
                    m_LabelEditor.CurrentSelection.UpdateFrom(m_iCurrentItem);
                    m_LabelEditor.UpdateSelectionItemsProperties();
                }
            }
        }

        /// <summary>
        /// Applies the requested changes to one item. The checks compare exact types, so only items
        /// that are exactly TextItem or BarcodeItem change; any other type is left untouched.
        /// </summary>
        private void SetFontSingleItem(ref Neodynamic.SDK.Printing.Item objItem, bool blnSetFontFamily = false, bool blnSetFontSize = false, bool blnSetFontWeight = false, bool blnSetFontItalic = false, bool blnSetFontUnderline = false, bool blnSetFontBW = false, bool blnSetTextAlignment = false, Neodynamic.SDK.Printing.TextAlignment objTextAlignment = default(Neodynamic.SDK.Printing.TextAlignment))
        {
            if (objItem.GetType() == typeof(Neodynamic.SDK.Printing.TextItem))
            {
                var theItem = (Neodynamic.SDK.Printing.TextItem)objItem;
                var theItemFont = theItem.Font;
                // SetTextFont changes the font object taken from the item, so the item sees the
                // new family, size and styles without being reassigned.
                this.SetTextFont(ref theItemFont, blnSetFontFamily, blnSetFontSize, blnSetFontWeight, blnSetFontItalic, blnSetFontUnderline);
                if (blnSetTextAlignment)
                {
                    object nv = theItem.TextAlignment;
                    this.SetTextAlignment(ref nv, objTextAlignment);
                    theItem.TextAlignment = (Neodynamic.SDK.Printing.TextAlignment)Conversions.ToInteger(nv);
                }
                // The black-and-white swap is applied only to text items. A white background
                // becomes black with white text; any other background becomes white with black
                // text.
                if (blnSetFontBW)
                    if (theItem.BackColor == Neodynamic.SDK.Printing.Color.White)
                    {
                        theItem.BackColor = Neodynamic.SDK.Printing.Color.Black;
                        theItem.ForeColor = Neodynamic.SDK.Printing.Color.White;
                    }
                    else
                    {
                        theItem.BackColor = Neodynamic.SDK.Printing.Color.White;
                        theItem.ForeColor = Neodynamic.SDK.Printing.Color.Black;
                    }
            }
            else if (objItem.GetType() == typeof(Neodynamic.SDK.Printing.BarcodeItem))
            {
                var theItem = (Neodynamic.SDK.Printing.BarcodeItem)objItem;
                var theItemFont = theItem.Font;
                this.SetTextFont(ref theItemFont, blnSetFontFamily, blnSetFontSize, blnSetFontWeight, blnSetFontItalic, blnSetFontUnderline);
                if (blnSetTextAlignment)
                {
                    // Barcodes use CodeAlignment, boxed and converted back in the same way as the
                    // text branch.
                    object nv = theItem.CodeAlignment;
                    this.SetTextAlignment(ref nv, objTextAlignment);
                    theItem.CodeAlignment = (Neodynamic.SDK.Printing.BarcodeTextAlignment)Conversions.ToInteger(nv);
                }
            }
        }

        /// <summary>
        /// Copies the font's name and size into the toolbar boxes, and highlights each of bold,
        /// italic and underline if it is on or resets it to the control color if it is off.
        /// </summary>
        private void GetTextFont(Neodynamic.SDK.Printing.Font objItemFont)
        {
            m_tbtFontFamily.Value = objItemFont.Name;
            m_tbtFontSize.Value = objItemFont.Size;
            if (objItemFont.Bold)
            {
                // The highlight color comes from the HTML-style hex constant, which is parsed each
                // time it is used.
                tbmMain.Tools["Text Bold"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                tbmMain.Tools["Text Bold"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
            }
            else
            {
                tbmMain.Tools["Text Bold"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                tbmMain.Tools["Text Bold"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
            }
            if (objItemFont.Italic)
            {
                tbmMain.Tools["Text Italic"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                tbmMain.Tools["Text Italic"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
            }
            else
            {
                tbmMain.Tools["Text Italic"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                tbmMain.Tools["Text Italic"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
            }
            if (objItemFont.Underline)
            {
                tbmMain.Tools["Text Underline"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                tbmMain.Tools["Text Underline"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
            }
            else
            {
                tbmMain.Tools["Text Underline"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                tbmMain.Tools["Text Underline"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
            }
        }

        /// <summary>
        /// Family and size are copied from the toolbar text, while bold, italic and underline are
        /// flipped rather than set. For example, a bold font passed with blnSetFontWeight true
        /// comes out not bold.
        /// </summary>
        private void SetTextFont(ref Neodynamic.SDK.Printing.Font objItemFont, bool blnSetFontFamily = false, bool blnSetFontSize = false, bool blnSetFontWeight = false, bool blnSetFontItalic = false, bool blnSetFontUnderline = false, bool blnSetFontBW = false)
        {
            if (blnSetFontFamily)
                objItemFont.Name = m_tbtFontFamily.Text;
            // Non-numeric size text makes this conversion throw; when the call comes from the
            // font-size handler, that handler's catch absorbs it.
            if (blnSetFontSize)
                objItemFont.Size = Conversions.ToDouble(m_tbtFontSize.Text);
            if (blnSetFontWeight)
                if (objItemFont.Bold)
                    objItemFont.Bold = false;
                else
                {
                    objItemFont.Bold = true;
                }
            if (blnSetFontItalic)
                if (objItemFont.Italic)
                    objItemFont.Italic = false;
                else
                {
                    objItemFont.Italic = true;
                }
            if (blnSetFontUnderline)
                if (objItemFont.Underline)
                    objItemFont.Underline = false;
                else
                {
                    objItemFont.Underline = true;
                }
            // The toolbar is refreshed from the font that was just edited. With a multiple
            // selection this runs once per item, so the toolbar ends up showing the last text or
            // barcode item processed.
            GetTextFont(objItemFont);
        }

        #endregion
    }
}
