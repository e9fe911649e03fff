/*
 * Handles editor events and font toolbar actions for a thermal-label editor form. Editor callbacks
 * for clipboard, undo, selection, deletion, text edits and new items set the modified flag and
 * refresh the enabled state of menus and toolbar tools. The selection handler stores the chosen
 * item in m_iCurrentItem, and the font, picture and property handlers work on that stored item.
 * Font edits go from the toolbar tools through SetItemFontDetail to SetFontSingleItem and then
 * SetTextFont, which changes each text or barcode font and then calls GetTextFont to show the
 * result on the toolbar. GetItemFontDetail reads a selection into the toolbar while
 * m_blnIsGettingFontDetail is set, so the font value-changed handlers do not write those values
 * back.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.VisualBasic.CompilerServices;
using Neodynamic.Windows.ThermalLabelEditor;

namespace Valtatia.ExLabel
{
    public partial class frmLabelEditor2 : Form
    {

        /// <summary>
        /// Spreads a multiple selection evenly in the vertical direction. The first pass finds the
        /// highest top edge and the lowest bottom edge and adds up all item heights. The second
        /// pass places the items one after another, with an equal gap between each pair. Items are
        /// placed in the order of multipleItems.Items, not in their order on screen.
        /// </summary>
        private void tsmiSpaceVertically_Click(object sender, EventArgs e)
        {

            // Only a multiple selection on a loaded label qualifies. A single item or an empty
            // selection leaves the label unchanged.
            if (m_lcLabelContainer.ThermalLabel != null && m_LabelEditor.CurrentSelection != null && m_LabelEditor.CurrentSelection is Neodynamic.SDK.Printing.MultipleSelectionItem) {
                Neodynamic.SDK.Printing.MultipleSelectionItem multipleItems = (Neodynamic.SDK.Printing.MultipleSelectionItem)m_LabelEditor.CurrentSelection;
                // firstY ends as the smallest top and lastY as the largest bottom across the
                // selection. sumItemsH is the total vertical extent of all items.
                double firstY = 0.0;
                double lastY = 0.0;
                double sumItemsH = 0.0;
                bool blnFirstY = false;
                int intCount = 0;
                foreach (Neodynamic.SDK.Printing.Item objItem in multipleItems.Items) {
                    RectangleF objIBounds = GetItemBounds(objItem);
                    float floatIH = objIBounds.Height;
                    // An item rotated 90 or 270 degrees lies on its side, so the width of its
                    // bounds is used as its vertical extent. The angle is compared as text, and
                    // RotationAngle and Y are read through reflection instead of a typed property.
                    if ((objItem.GetType().GetProperty("RotationAngle").GetValue(objItem, null).ToString() == "90") | (objItem.GetType().GetProperty("RotationAngle").GetValue(objItem, null).ToString() == "270"))
                        floatIH = objIBounds.Width;
                    // The first item sets both ends of the range, and later items can only widen
                    // it.
                    if (!blnFirstY) {
                        firstY = Conversions.ToDouble(objItem.GetType().GetProperty("Y").GetValue(objItem, null));
                        lastY = Conversions.ToDouble(objItem.GetType().GetProperty("Y").GetValue(objItem, null)) + floatIH;
                        blnFirstY = true;
                    } else {
                        if (Conversions.ToDouble(objItem.GetType().GetProperty("Y").GetValue(objItem, null)) < firstY)
                            firstY = Conversions.ToDouble(objItem.GetType().GetProperty("Y").GetValue(objItem, null));
                        if ((Conversions.ToDouble(objItem.GetType().GetProperty("Y").GetValue(objItem, null)) + floatIH) > lastY)
                            lastY = Conversions.ToDouble(objItem.GetType().GetProperty("Y").GetValue(objItem, null)) + floatIH;
                    }
                    sumItemsH += floatIH;
                    intCount += 1;
                }
                if (blnFirstY) {
                    // The gap is the free space divided by the number of gaps. For example, items
                    // of heights 10, 20 and 10 spanning from Y 0 to 100 give (100 - 0 - 40) / 2 =
                    // 30.
                    double dblSpacing = (lastY - firstY - sumItemsH) / (intCount - 1);
                    // Heights are not stored from the first pass, so they are recomputed here with
                    // the same rotation rule.
                    foreach (Neodynamic.SDK.Printing.Item objItem in multipleItems.Items) {
                        RectangleF objIBounds = GetItemBounds(objItem);
                        float floatIH = objIBounds.Height;
                        if ((objItem.GetType().GetProperty("RotationAngle").GetValue(objItem, null).ToString() == "90") | (objItem.GetType().GetProperty("RotationAngle").GetValue(objItem, null).ToString() == "270"))
                            floatIH = objIBounds.Width;
                        // firstY now works as a running cursor. Continuing the example, the items
                        // land at Y 0, 40 and 90, and the last one ends at 100, the original
                        // bottom.
                        objItem.GetType().GetProperty("Y").SetValue(objItem, firstY, null);
                        firstY += (floatIH + dblSpacing);
                    }
                    // The selection is updated from itself and the editor refreshes its selection
                    // properties, so the new Y values take effect in the editor.
                    m_LabelEditor.CurrentSelection.UpdateFrom((Neodynamic.SDK.Printing.Item)m_LabelEditor.CurrentSelection);
                    m_LabelEditor.UpdateSelectionItemsProperties();
                }
            }
        }

        /// <summary>
        /// Each clipboard command is enabled only when a label is loaded and the editor reports
        /// that it can do the action.
        /// </summary>
        private void tlsEditor_ClipboardStateChanged(object sender, EventArgs e)
        {
            cmCut.Enabled = ((m_lcLabelContainer.ThermalLabel != null) && m_LabelEditor.CanCut);
            cmCopy.Enabled = ((m_lcLabelContainer.ThermalLabel != null) && m_LabelEditor.CanCopy);
            cmPaste.Enabled = ((m_lcLabelContainer.ThermalLabel != null) && m_LabelEditor.CanPaste);

            // The toolbar tools and main menu items copy the context-menu states, so the
            // context-menu items must be set first.
            this.tbmMain.Tools["Cut"].SharedProps.Enabled = cmCut.Enabled;
            this.tbmMain.Tools["Copy"].SharedProps.Enabled = cmCopy.Enabled;
            this.tbmMain.Tools["Paste"].SharedProps.Enabled = cmPaste.Enabled;
            this.mnuCut.Enabled = this.cmCut.Enabled;
            this.mnuCopy.Enabled = this.cmCopy.Enabled;
            this.mnuPaste.Enabled = this.cmPaste.Enabled;
        }

        private void tlsEditor_UndoStateChanged(object sender, EventArgs e)
        {
            // Whenever undo is available the form is marked modified. Nothing in this handler
            // clears the flag.
            if (this.m_LabelEditor.CanUndo)
                this.m_blnModified = true;
            // Undo and Redo on the toolbar and the menu are enabled only when a label is loaded
            // and the editor can undo or redo.
            this.tbmMain.Tools["Undo"].SharedProps.Enabled = ((m_lcLabelContainer.ThermalLabel != null) && this.m_LabelEditor.CanUndo);
            this.mnuUndo.Enabled = ((m_lcLabelContainer.ThermalLabel != null) && this.m_LabelEditor.CanUndo);

            this.tbmMain.Tools["Redo"].SharedProps.Enabled = ((m_lcLabelContainer.ThermalLabel != null) && this.m_LabelEditor.CanRedo);
            this.mnuRedo.Enabled = ((m_lcLabelContainer.ThermalLabel != null) && this.m_LabelEditor.CanRedo);
        }

        private void tlsEditor_SelectionChanged(object sender, EventArgs e)
        {
            // Clearing the field first means an empty selection leaves m_iCurrentItem null, and
            // cmProperties_Click checks for that.
            this.m_iCurrentItem = null;
            if (this.m_LabelEditor.CurrentSelection != null) {
                // m_iCurrentItem holds the selection object itself. The font, picture and
                // property handlers below all work on this value.
                this.m_iCurrentItem = (Neodynamic.SDK.Printing.Item)m_LabelEditor.CurrentSelection;
                // The Properties context item is shown only while something is selected.
                this.cmProperties.Visible = true;
            } else {
                this.cmProperties.Visible = false;
            }
            // UpdateFormState runs after m_iCurrentItem is set, so it sees the new selection.
            this.UpdateFormState();
        }

        private void tlsEditor_CurrentSelectionAfterDelete(object sender, EventArgs e)
        {
            // Deleting the selection counts as a change to the label.
            this.m_blnModified = true;
            this.UpdateFormState();
        }

        private void tlsEditor_CurrentSelectionTextChanged(object sender, Neodynamic.Windows.ThermalLabelEditor.TextChangedEventArgs e)
        {
            // Editing text counts as a change to the label.
            this.m_blnModified = true;
            this.UpdateFormState();
        }

        private void tlsEditor_NewItemCreated(object sender, EventArgs e)
        {
            // Adding an item counts as a change to the label.
            this.m_blnModified = true;
            this.UpdateFormState();
        }

        private void m_tbtFontFamily_ToolValueChanged(object sender, Infragistics.Win.UltraWinToolbars.ToolEventArgs e)
        {
            // The guard skips the write-back while GetItemFontDetail is filling the toolbar from
            // the selection. Without it, just selecting an item would rewrite its font name.
            if (!this.m_blnIsGettingFontDetail) {
                this.SetItemFontDetail(true);
            }
        }

        private void m_tbtFontSize_ToolValueChanged(object sender, Infragistics.Win.UltraWinToolbars.ToolEventArgs e)
        {
            try {
                if (!this.m_blnIsGettingFontDetail) {
                    if (Conversions.ToDouble(((Infragistics.Win.UltraWinToolbars.TextBoxTool)this.m_tbtFontSize).Text.Trim()) > 0) {
                        this.SetItemFontDetail(false, true);
                    } else {
                        MessageBox.Show("Font Size must be greater than 0!", "Error");
                    }
                }
            } catch (Exception ex) {
                // The exception is only recorded as a project error and then cleared; nothing is
                // shown to the user.
                ProjectData.SetProjectError(ex);
                Exception objError = ex;
                ProjectData.ClearProjectError();
            }
        }

        private void OpenExLabelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows the form again and maximizes it.
            this.Show();
            this.WindowState = FormWindowState.Maximized;
        }

        private void cmsContext_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Refreshes the command states just before the context menu appears, so its items
            // match the current selection.
            this.UpdateFormState();
        }

        private void cmFont_Click(object sender, EventArgs e)
        {
            // Only text and barcode items supply a font here. For any other item objItemFont stays
            // null and nothing happens.
            Neodynamic.SDK.Printing.Font objItemFont = null;
            if (this.m_iCurrentItem is Neodynamic.SDK.Printing.TextItem) {
                objItemFont = ((Neodynamic.SDK.Printing.TextItem)this.m_iCurrentItem).Font;
            } else if (this.m_iCurrentItem is Neodynamic.SDK.Printing.BarcodeItem) {
                objItemFont = ((Neodynamic.SDK.Printing.BarcodeItem)this.m_iCurrentItem).Font;
            }

            if (objItemFont != null) {
                // A font named "ZPL Font 0" gets Bold set on the item's own font before the dialog
                // opens, so this change stays even if the dialog is cancelled.
                if (objItemFont.Name == "ZPL Font 0") {
                    objItemFont.Bold = true;
                }

                using (FontDialog dialog = new FontDialog()) {
                    // The library font is converted to a GDI font for the dialog. The chosen font
                    // is converted back and copied into the item's existing Font with UpdateFrom,
                    // not assigned as a new object.
                    dialog.Font = Neodynamic.Windows.ThermalLabelEditor.FontUtils.ConvertToGdiFont(objItemFont);
                    if (dialog.ShowDialog(this) == DialogResult.OK) {
                        if (this.m_iCurrentItem is Neodynamic.SDK.Printing.TextItem){
                            ((Neodynamic.SDK.Printing.TextItem)this.m_iCurrentItem).Font.UpdateFrom(Neodynamic.Windows.ThermalLabelEditor.FontUtils.ConvertToFont(dialog.Font));
                        } else if (this.m_iCurrentItem is Neodynamic.SDK.Printing.BarcodeItem){
                            ((Neodynamic.SDK.Printing.BarcodeItem)this.m_iCurrentItem).Font.UpdateFrom(Neodynamic.Windows.ThermalLabelEditor.FontUtils.ConvertToFont(dialog.Font));
                        }
                        // Makes the editor pick up the changed font.
                        this.m_LabelEditor.UpdateSelectionItemsProperties();
                    }
                }
            }
        }

        private void cmSetPicture_Click(object sender, EventArgs e)
        {
            // The filter lists bmp, gif, jpg and png first, with a fallback to all files.
            using (OpenFileDialog dialog = new OpenFileDialog()) {
                dialog.Filter = "Image File|*.bmp; *.gif; *.jpg; *.png|All Files (*.*)|*.*";
                if (dialog.ShowDialog(this) == DialogResult.OK) {
                    // Only an ImageItem takes the picture, as the whole file's bytes in
                    // SourceBinary. Any other selection ignores the chosen file, and errors from
                    // ReadAllBytes are not caught here.
                    if (this.m_iCurrentItem is Neodynamic.SDK.Printing.ImageItem)
                        ((Neodynamic.SDK.Printing.ImageItem)this.m_iCurrentItem).SourceBinary = File.ReadAllBytes(dialog.FileName);
                }
            }
        }

        private void cmProperties_Click(object sender, EventArgs e)
        {
            if(m_iCurrentItem != null){
                // The container's label is rebuilt from the editor first, so the property dialog
                // gets the current layout along with the selected item.
                m_lcLabelContainer.ThermalLabel = m_LabelEditor.CreateThermalLabel();
                using (var propertyForm = new frmLabelItemProperty(m_lcLabelContainer, m_iCurrentItem)) {
                    // The dialog result is not used here.
                    if (propertyForm.ShowDialog() == DialogResult.OK) {
                    }
                }
            }
        }

        #region Private Methods


        /// <summary>
        /// Shows the selected item's font on the toolbar. All style and alignment tools first go
        /// back to the plain Control colour, and then GetTextFont and GetTextAlignment set them
        /// from the item.
        /// </summary>
        private void GetItemFontDetail()
        {
            try {

                this.tbmMain.Tools["Text Bold"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                this.tbmMain.Tools["Text Bold"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
                this.tbmMain.Tools["Text Italic"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                this.tbmMain.Tools["Text Italic"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
                this.tbmMain.Tools["Text Underline"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                this.tbmMain.Tools["Text Underline"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;

                this.tbmMain.Tools["Text Align Left"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                this.tbmMain.Tools["Text Align Left"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;

                this.tbmMain.Tools["Text Align Center"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                this.tbmMain.Tools["Text Align Center"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;

                this.tbmMain.Tools["Text Align Right"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                this.tbmMain.Tools["Text Align Right"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;


                this.tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                this.tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;


                // The flag is set before the toolbar values change, so the value-changed handlers
                // do not call SetItemFontDetail. The finally block clears it even if an error
                // occurs.
                m_blnIsGettingFontDetail = true;
                if (this.m_LabelEditor.CurrentSelection is Neodynamic.SDK.Printing.MultipleSelectionItem) {
                    // A multiple selection has no single font, so the family and size boxes are
                    // left empty.
                    m_tbtFontFamily.Text = "";
                    m_tbtFontSize.Text = "";
                } else {
                    // The types are compared exactly, so a subclass of TextItem or BarcodeItem
                    // goes to the final else branch.
                    var objItemType = this.m_iCurrentItem.GetType();
                    if ((objItemType == typeof(Neodynamic.SDK.Printing.TextItem))) {
                        Neodynamic.SDK.Printing.TextItem objTextItem = (Neodynamic.SDK.Printing.TextItem)m_iCurrentItem;
                        GetTextFont(objTextItem.Font);
                        // The alignment is boxed into an object, passed by reference to
                        // GetTextAlignment, and converted back to an integer. Whatever value that
                        // call leaves in the object is written back to the item.
                        object objAlignment = objTextItem.TextAlignment;
                        this.GetTextAlignment(ref objAlignment);
                        objTextItem.TextAlignment = (Neodynamic.SDK.Printing.TextAlignment)Conversions.ToInteger(objAlignment);

                    } else if (objItemType == typeof(Neodynamic.SDK.Printing.BarcodeItem)) {
                        var objBarcodeItem = (Neodynamic.SDK.Printing.BarcodeItem)m_iCurrentItem;
                        GetTextFont(objBarcodeItem.Font);
                        // Barcode items use CodeAlignment, a BarcodeTextAlignment, instead of
                        // TextAlignment.
                        object objAlignment = objBarcodeItem.CodeAlignment;
                        this.GetTextAlignment(ref objAlignment);
                        objBarcodeItem.CodeAlignment = (Neodynamic.SDK.Printing.BarcodeTextAlignment)Conversions.ToInteger(objAlignment);
                    } else {
                        // Items without a font get empty family and size boxes and plain style
                        // tools.
                        m_tbtFontFamily.Text = "";
                        m_tbtFontSize.Text = "";
                        this.tbmMain.Tools["Text Bold"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                        this.tbmMain.Tools["Text Bold"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
                        this.tbmMain.Tools["Text Italic"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                        this.tbmMain.Tools["Text Italic"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
                        this.tbmMain.Tools["Text Underline"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                        this.tbmMain.Tools["Text Underline"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
                    }
                }

            } catch (Exception ex) {
                // Unlike the font-size handler, errors here are shown to the user in a message
                // box.
                ProjectData.SetProjectError(ex);
                Exception objError = ex;
                System.Windows.Forms.MessageBox.Show(objError.Message, "Error");
                ProjectData.ClearProjectError();
            } finally {
                m_blnIsGettingFontDetail = false;
            }
        }

        /// <summary>
        /// Applies the chosen font changes to the selection. Each flag chooses one attribute.
        /// objTextAlignment is used only when blnSetTextAlignment is true. For example,
        /// SetItemFontDetail(true) from the family box changes only the font name.
        /// </summary>
        private void SetItemFontDetail(bool blnSetFontFamily = false, bool blnSetFontSize = false, bool blnSetFontWeight = false, bool blnSetFontItalic = false, bool blnSetFontUnderline = false, bool blnSetFontBW = false, bool blnSetTextAlignment = false, Neodynamic.SDK.Printing.TextAlignment objTextAlignment = (Neodynamic.SDK.Printing.TextAlignment)0)
        {
            if (this.m_LabelEditor.CurrentSelection is Neodynamic.SDK.Printing.MultipleSelectionItem) {
                Neodynamic.SDK.Printing.MultipleSelectionItem objMultipleItems = (Neodynamic.SDK.Printing.MultipleSelectionItem)this.m_LabelEditor.CurrentSelection;
                // Each item in a multiple selection is changed in turn through a loop copy,
                // because a foreach variable cannot be passed by ref.
                foreach (Neodynamic.SDK.Printing.Item objItem in objMultipleItems.Items) {
                    Neodynamic.SDK.Printing.Item objLoopItem = objItem;
                    this.SetFontSingleItem(ref objLoopItem, blnSetFontFamily, blnSetFontSize, blnSetFontWeight, blnSetFontItalic, blnSetFontUnderline, blnSetFontBW, blnSetTextAlignment, objTextAlignment);
                }
                // After all items change, the selection is updated from itself and the editor
                // refreshes its selection properties.
                this.m_LabelEditor.CurrentSelection.UpdateFrom(this.m_LabelEditor.CurrentSelection);
                this.m_LabelEditor.UpdateSelectionItemsProperties();
            } else {
                Neodynamic.SDK.Printing.Item objTmpItem = this.m_iCurrentItem;
                this.SetFontSingleItem(ref objTmpItem, blnSetFontFamily, blnSetFontSize, blnSetFontWeight, blnSetFontItalic, blnSetFontUnderline, blnSetFontBW, blnSetTextAlignment, objTextAlignment);
                // The possibly replaced reference is stored back in m_iCurrentItem before the
                // editor is refreshed.
                this.m_iCurrentItem = objTmpItem;
                this.m_LabelEditor.UpdateSelectionItemsProperties();
            }
        }

        private void SetFontSingleItem(ref Neodynamic.SDK.Printing.Item objItem, bool blnSetFontFamily = false, bool blnSetFontSize = false, bool blnSetFontWeight = false, bool blnSetFontItalic = false, bool blnSetFontUnderline = false, bool blnSetFontBW = false, bool blnSetTextAlignment = false, Neodynamic.SDK.Printing.TextAlignment objTextAlignment = (Neodynamic.SDK.Printing.TextAlignment)0)
        {
            // Only exact TextItem and BarcodeItem types are changed; any other item passes through
            // unchanged.
            var objItemType = objItem.GetType();
            if ((objItemType == typeof(Neodynamic.SDK.Printing.TextItem))) {
                Neodynamic.SDK.Printing.TextItem objTextItem = (Neodynamic.SDK.Printing.TextItem)objItem;
                Neodynamic.SDK.Printing.Font objItemFont = objTextItem.Font;
                // objItemFont refers to the item's own Font, so the changes made by SetTextFont
                // apply to the item. The false argument keeps black-and-white handling out of
                // SetTextFont, because that is done below.
                this.SetTextFont(ref objItemFont, blnSetFontFamily, blnSetFontSize, blnSetFontWeight, blnSetFontItalic, blnSetFontUnderline, false);
                if (blnSetTextAlignment) {
                    object objAlignment = objTextItem.TextAlignment;
                    this.SetTextAlignment(ref objAlignment, objTextAlignment);
                    objTextItem.TextAlignment = (Neodynamic.SDK.Printing.TextAlignment)Conversions.ToInteger(objAlignment);
                }
                if (blnSetFontBW) {
                    // The black-and-white option is a toggle. A black background becomes white
                    // with black text, and any other background becomes black with white text.
                    // This applies only to text items.
                    if (objTextItem.BackColor == Neodynamic.SDK.Printing.Color.Black) {
                        objTextItem.BackColor = Neodynamic.SDK.Printing.Color.White;
                        objTextItem.ForeColor = Neodynamic.SDK.Printing.Color.Black;
                    } else {
                        objTextItem.BackColor = Neodynamic.SDK.Printing.Color.Black;
                        objTextItem.ForeColor = Neodynamic.SDK.Printing.Color.White;
                    }
                }
            } else if (objItemType == typeof(Neodynamic.SDK.Printing.BarcodeItem)) {
                var objBarcodeItem = (Neodynamic.SDK.Printing.BarcodeItem)objItem;
                Neodynamic.SDK.Printing.Font objItemFont = objBarcodeItem.Font;
                this.SetTextFont(ref objItemFont, blnSetFontFamily, blnSetFontSize, blnSetFontWeight, blnSetFontItalic, blnSetFontUnderline, false);
                // Barcode alignment goes through the same boxed round trip, but is stored as a
                // BarcodeTextAlignment.
                if (blnSetTextAlignment) {
                    object objAlignment = objBarcodeItem.CodeAlignment;
                    this.SetTextAlignment(ref objAlignment, objTextAlignment);
                    objBarcodeItem.CodeAlignment = (Neodynamic.SDK.Printing.BarcodeTextAlignment)Conversions.ToInteger(objAlignment);
                }
            }
        }

        /// <summary>
        /// Copies the font name and size into the toolbar boxes. Each of bold, italic and underline
        /// is highlighted with HIGHLIGHT_COLOR_HEX when on, or reset to the Control colour when
        /// off.
        /// </summary>
        private void GetTextFont(Neodynamic.SDK.Printing.Font objItemFont)
        {
            m_tbtFontFamily.Value = objItemFont.Name;
            m_tbtFontSize.Value = objItemFont.Size;
            if (objItemFont.Bold) {
                this.tbmMain.Tools["Text Bold"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                this.tbmMain.Tools["Text Bold"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
            } else {
                this.tbmMain.Tools["Text Bold"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                this.tbmMain.Tools["Text Bold"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
            }
            if (objItemFont.Italic) {
                this.tbmMain.Tools["Text Italic"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                this.tbmMain.Tools["Text Italic"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
            } else {
                this.tbmMain.Tools["Text Italic"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                this.tbmMain.Tools["Text Italic"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
            }
            if (objItemFont.Underline) {
                this.tbmMain.Tools["Text Underline"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                this.tbmMain.Tools["Text Underline"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
            } else {
                this.tbmMain.Tools["Text Underline"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
                this.tbmMain.Tools["Text Underline"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
            }

        }

        private void SetTextFont(ref Neodynamic.SDK.Printing.Font objItemFont, bool blnSetFontFamily = false, bool blnSetFontSize = false, bool blnSetFontWeight = false, bool blnSetFontItalic = false, bool blnSetFontUnderline = false, bool blnSetFontBW = false)
        {
            if (blnSetFontFamily) objItemFont.Name = m_tbtFontFamily.Text;
            if (blnSetFontSize) objItemFont.Size = Conversions.ToDouble(m_tbtFontSize.Text);
            // Bold, italic and underline are flipped, not set to a given value, so applying the
            // same flag twice restores the original style.
            if (blnSetFontWeight) {
                if (objItemFont.Bold) {
                    objItemFont.Bold = false;
                } else {
                    objItemFont.Bold = true;
                }
            }
            if (blnSetFontItalic) {
                if (objItemFont.Italic) {
                    objItemFont.Italic = false;
                } else {
                    objItemFont.Italic = true;
                }
            }
            if (blnSetFontUnderline) {
                if (objItemFont.Underline) {
                    objItemFont.Underline = false;
                } else {
                    objItemFont.Underline = true;
                }
            }
            if (blnSetFontBW) {
            }

            // Ends by showing the updated font on the toolbar, so the style highlights match the
            // item after each change.
            this.GetTextFont(objItemFont);
        }
        #endregion

    }
}
