/*
 * Keeps the formatting toolbar and the selected label items in step, in both directions.
 * GetItemFontDetail reads the current item's font and alignment into the font family and size
 * boxes and paints the matching bold, italic, underline and alignment buttons with the highlight
 * color; GetTextFont and GetTextAlignment do that painting. SetItemFontDetail goes the other way:
 * it applies the flagged changes through SetFontSingleItem and SetTextFont to one item or to each
 * item of a multiple selection, then asks the label editor to refresh. Only items whose exact type
 * is TextItem or BarcodeItem are read or changed, and SetTextFont repaints the toolbar after every
 * change it makes.
 */
using System;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.VisualBasic.CompilerServices;
using Neodynamic.SDK.Printing;
using System.Windows.Forms;

namespace Valtatia.ExLabel
{
    public partial class frmMain
        : Form
    {
        private void GetItemFontDetail()
        {
            // All seven formatting buttons are reset to the control color first, so a button lit
            // for the previous selection never stays lit; only the branches below can highlight
            // them again. When there is no multiple selection, a null m_iCurrentItem makes GetType
            // throw, and the catch below turns that into an error box.
            try
            {
                // Reset toolbar button colors to "Control" before reading the selection
                tbmMain.Tools["Text Bold"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.SystemColors.Control;
                tbmMain.Tools["Text Bold"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.SystemColors.Control;

                tbmMain.Tools["Text Italic"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.SystemColors.Control;
                tbmMain.Tools["Text Italic"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.SystemColors.Control;

                tbmMain.Tools["Text Underline"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.SystemColors.Control;
                tbmMain.Tools["Text Underline"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.SystemColors.Control;

                tbmMain.Tools["Text Align Left"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.SystemColors.Control;
                tbmMain.Tools["Text Align Left"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.SystemColors.Control;

                tbmMain.Tools["Text Align Center"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.SystemColors.Control;
                tbmMain.Tools["Text Align Center"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.SystemColors.Control;

                tbmMain.Tools["Text Align Right"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.SystemColors.Control;
                tbmMain.Tools["Text Align Right"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.SystemColors.Control;

                tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.SystemColors.Control;
                tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.SystemColors.Control;
                // The flag is raised only while the toolbar is being filled from the item, and it
                // is lowered in the finally block, so it is cleared even when an error was shown.
                m_blnIsGettingFontDetail = true;
                // A multiple selection has no single font, so the family and size boxes are
                // blanked and the style and alignment buttons keep the reset color.
                if (m_LabelEditor.CurrentSelection is MultipleSelectionItem)
                {
                    m_tbtFontFamily.Text = "";
                    m_tbtFontSize.Text = "";
                }
                else if (m_iCurrentItem.GetType() == typeof(TextItem))
                {
                    // This is an exact type match, so a subclass of TextItem falls through to the
                    // last branch. The alignment is boxed so that GetTextAlignment can test its
                    // runtime type.
                    var objItem = (TextItem)m_iCurrentItem;
                    GetTextFont(objItem.Font);
                    object argobjItemTextAlignment = objItem.TextAlignment;
                    GetTextAlignment(ref argobjItemTextAlignment);
                    // GetTextAlignment only reads the boxed value, so this writes back the same
                    // alignment. For example, Center goes out as a boxed TextAlignment, comes back
                    // unchanged, and is converted to its integer and cast back to Center.
                    objItem.TextAlignment = (TextAlignment)Conversions.ToInteger(argobjItemTextAlignment);
                }
                else if (m_iCurrentItem.GetType() == typeof(BarcodeItem))
                {
                    // Barcodes share the font path but keep their alignment in CodeAlignment, a
                    // BarcodeTextAlignment, so GetTextAlignment lights the buttons from that enum
                    // instead.
                    var objItem = (BarcodeItem)m_iCurrentItem;
                    GetTextFont(objItem.Font);
                    object argobjItemTextAlignment1 = objItem.CodeAlignment;
                    GetTextAlignment(ref argobjItemTextAlignment1);
                    objItem.CodeAlignment = (BarcodeTextAlignment)Conversions.ToInteger(argobjItemTextAlignment1);
                }
                #region Hide Not Support Buttoms
                else
                {
                    // Any other item type has no font to show, so the boxes are blanked and the
                    // style buttons are set back to the plain color.
                    m_tbtFontFamily.Text = "";
                    m_tbtFontSize.Text = "";
                    tbmMain.Tools["Text Bold"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.SystemColors.Control;
                    tbmMain.Tools["Text Bold"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.SystemColors.Control;

                    tbmMain.Tools["Text Italic"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.SystemColors.Control;
                    tbmMain.Tools["Text Italic"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.SystemColors.Control;

                    tbmMain.Tools["Text Underline"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.SystemColors.Control;
                    tbmMain.Tools["Text Underline"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.SystemColors.Control;
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Errors are shown to the user and not rethrown, so the caller carries on after a
                // failed read.
                MessageBox.Show(ex.Message, "Error");
            }
            finally
            {
                m_blnIsGettingFontDetail = false;
            }
        }

        // Thit lp FontFamily cho cc i tng TextItem hay BarcodeItem c chn.
        private void SetItemFontDetail(bool blnSetFontFamily = false,
                                        bool blnSetFontSize = false,
                                        bool blnSetFontWeight = false,
                                        bool blnSetFontItalic = false,
                                        bool blnSetFontUnderline = false,
                                        bool blnSetFontBW = false,
                                        bool blnSetTextAlignment = false,
                                        TextAlignment objTextAlignment = TextAlignment.Left)
        {
            // Each flag selects one change, and several can be combined in one call. The style
            // flags toggle rather than set, so in a multiple selection each item flips from its
            // own state: a bold item becomes plain while a plain item becomes bold. Nothing is
            // caught here, so a size box that isn't a number stops the loop part-way, leaving
            // earlier items changed, and the exception reaches the caller.
            Item iItem;
            if (m_LabelEditor.CurrentSelection is MultipleSelectionItem)
            {
                var objMultiSelectItem = (MultipleSelectionItem)m_LabelEditor.CurrentSelection;
                // Every selected item is passed on; SetFontSingleItem leaves alone any item that
                // is not a text or barcode item.
                foreach (Item itemCurrentLoopItem in objMultiSelectItem.Items)
                {
                    iItem = itemCurrentLoopItem;
                    SetFontSingleItem(ref iItem, blnSetFontFamily, blnSetFontSize, blnSetFontWeight, blnSetFontItalic, blnSetFontUnderline, blnSetFontBW, blnSetTextAlignment, objTextAlignment);
                }
                // Both refresh calls come after the loop, so they run once for the whole selection
                // rather than once per item.
                m_LabelEditor.CurrentSelection.UpdateFrom(m_LabelEditor.CurrentSelection);
                m_LabelEditor.UpdateSelectionItemsProperties();
            }
            else
            {
                // SetFontSingleItem takes the item by ref, so the local is written back to
                // m_iCurrentItem before the selection is refreshed from it.
                var argobjItem = m_iCurrentItem;
                SetFontSingleItem(ref argobjItem, blnSetFontFamily, blnSetFontSize, blnSetFontWeight, blnSetFontItalic, blnSetFontUnderline, blnSetFontBW, blnSetTextAlignment, objTextAlignment);
                m_iCurrentItem = argobjItem;
                m_LabelEditor.CurrentSelection.UpdateFrom(m_iCurrentItem);
                m_LabelEditor.UpdateSelectionItemsProperties();
            }
        }

        // Thit lp FontFamily cho mt i tng TextItem hay BarCodeItem c chn.
        private void SetFontSingleItem(ref Item objItem,
                                        bool blnSetFontFamily = false,
                                        bool blnSetFontSize = false,
                                        bool blnSetFontWeight = false,
                                        bool blnSetFontItalic = false,
                                        bool blnSetFontUnderline = false,
                                        bool blnSetFontBW = false,
                                        bool blnSetTextAlignment = false,
                                        TextAlignment objTextAlignment = TextAlignment.Left)
        {
            // Items that are neither exactly TextItem nor exactly BarcodeItem fall through both
            // branches and are left untouched.
            if (objItem.GetType() == typeof(TextItem))
            {
                var objTextItem = (TextItem)objItem;
                Font objItemFont = objTextItem.Font;
                // SetTextFont changes the font and also repaints the toolbar from it, so after a
                // multiple selection the buttons show the state of the last item processed.
                SetTextFont(ref objItemFont, blnSetFontFamily, blnSetFontSize, blnSetFontWeight, blnSetFontItalic, blnSetFontUnderline);
                if (blnSetTextAlignment)
                {
                    object argobjItemTextAlignment = objTextItem.TextAlignment;
                    // objTextAlignment is a TextAlignment in both branches; SetTextAlignment
                    // receives the item's current value boxed and hands back the new one through
                    // the ref argument.
                    SetTextAlignment(ref argobjItemTextAlignment, objTextAlignment);
                    objTextItem.TextAlignment = (TextAlignment)Conversions.ToInteger(argobjItemTextAlignment);
                }
                // Ly tnh Backcolor, thit lp ForeColor cho TextItem
                if (blnSetFontBW)
                {
                    // Bn l trng
                    if (objTextItem.BackColor == Color.White)
                    {
                        // Only a background exactly equal to white takes this branch and is
                        // inverted to white text on black.
                        objTextItem.BackColor = Color.Black;
                        objTextItem.ForeColor = Color.White;
                    }
                    // Bn l en
                    else
                    {
                        // Any other background, for example red, ends up white with black text, so
                        // repeated toggles alternate between the two black-and-white pairs.
                        objTextItem.BackColor = Color.White;
                        objTextItem.ForeColor = Color.Black;
                    }
                }
            }
            else if (objItem.GetType() == typeof(BarcodeItem))
            {
                // Barcodes get the same font and alignment handling, but the black-and-white flag
                // has no effect on them.
                var objBarCodeItem = (BarcodeItem)objItem;
                Font objItemFont = objBarCodeItem.Font;
                SetTextFont(ref objItemFont, blnSetFontFamily, blnSetFontSize, blnSetFontWeight, blnSetFontItalic, blnSetFontUnderline);
                if (blnSetTextAlignment)
                {
                    object argobjItemTextAlignment1 = objBarCodeItem.CodeAlignment;
                    SetTextAlignment(ref argobjItemTextAlignment1, objTextAlignment);
                    objBarCodeItem.CodeAlignment = (BarcodeTextAlignment)Conversions.ToInteger(argobjItemTextAlignment1);
                }
            }
        }

        /// <summary>
        /// Fills the family and size boxes from the font, then sets each style button's large and
        /// small appearance together: the highlight color when the style is on and the control
        /// color when it is off, so a button looks the same at either display size. The alignment
        /// buttons are not touched here.
        /// </summary>
        private void GetTextFont(Font objItemFont)
        {
            m_tbtFontFamily.Value = objItemFont.Name;
            m_tbtFontSize.Value = objItemFont.Size;
            if (objItemFont.Bold)
            {
                tbmMain.Tools["Text Bold"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                tbmMain.Tools["Text Bold"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
            }
            else
            {
                tbmMain.Tools["Text Bold"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.SystemColors.Control;
                tbmMain.Tools["Text Bold"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.SystemColors.Control;
            }

            if (objItemFont.Italic)
            {
                tbmMain.Tools["Text Italic"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                tbmMain.Tools["Text Italic"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
            }
            else
            {
                tbmMain.Tools["Text Italic"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.SystemColors.Control;
                tbmMain.Tools["Text Italic"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.SystemColors.Control;
            }

            if (objItemFont.Underline)
            {
                tbmMain.Tools["Text Underline"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                tbmMain.Tools["Text Underline"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
            }
            else
            {
                tbmMain.Tools["Text Underline"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.SystemColors.Control;
                tbmMain.Tools["Text Underline"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.SystemColors.Control;
            }
        }

        /// <summary>
        /// Family and size are taken from the toolbar boxes as they stand, while bold, italic and
        /// underline are flipped from their current values. For example, a font that is bold and
        /// not italic, with the weight and italic flags set, becomes not bold and italic.
        /// </summary>
        private void SetTextFont(ref Font objItemFont,
                                 bool blnSetFontFamily = false,
                                 bool blnSetFontSize = false,
                                 bool blnSetFontWeight = false,
                                 bool blnSetFontItalic = false,
                                 bool blnSetFontUnderline = false,
                                 bool blnSetFontBW = false)
        {
            if (blnSetFontFamily)
                objItemFont.Name = m_tbtFontFamily.Text;
            if (blnSetFontSize)
                objItemFont.Size = Conversions.ToDouble(m_tbtFontSize.Text);
            if (blnSetFontWeight)
            {
                if (objItemFont.Bold)
                    objItemFont.Bold = false;
                else
                    objItemFont.Bold = true;
            }
            if (blnSetFontItalic)
            {
                if (objItemFont.Italic)
                    objItemFont.Italic = false;
                else
                    objItemFont.Italic = true;
            }
            if (blnSetFontUnderline)
            {
                if (objItemFont.Underline)
                    objItemFont.Underline = false;
                else
                    objItemFont.Underline = true;
            }
            // Repaints the toolbar from the changed font, so the buttons match the item without a
            // separate read.
            GetTextFont(objItemFont);
        }

        /// <summary>
        /// Lights the one alignment button that matches the boxed value, with the enum chosen by
        /// the value's runtime type; a value outside the four checked for each enum lights nothing.
        /// Buttons are never cleared here, so the reset in GetItemFontDetail is what turns the
        /// other three off. The ref argument is only read, and a null argument would make GetType
        /// throw.
        /// </summary>
        private void GetTextAlignment(ref object objItemTextAlignment)
        {
            if (objItemTextAlignment.GetType() == typeof(TextAlignment))
            {
                object objTextAlignment = objItemTextAlignment;
                // ConditionalCompareObjectEqual compares the boxed enum with the integer by
                // numeric value, so a boxed Left matches (int)TextAlignment.Left.
                if (Operators.ConditionalCompareObjectEqual(objTextAlignment, (int)TextAlignment.Left, false))
                {
                    tbmMain.Tools["Text Align Left"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    tbmMain.Tools["Text Align Left"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                }
                else if (Operators.ConditionalCompareObjectEqual(objTextAlignment, (int)TextAlignment.Center, false))
                {
                    tbmMain.Tools["Text Align Center"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    tbmMain.Tools["Text Align Center"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                }
                else if (Operators.ConditionalCompareObjectEqual(objTextAlignment, (int)TextAlignment.Right, false))
                {
                    tbmMain.Tools["Text Align Right"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    tbmMain.Tools["Text Align Right"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                }
                else if (Operators.ConditionalCompareObjectEqual(objTextAlignment, (int)TextAlignment.Justify, false))
                {
                    tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                }
            }
            else if (objItemTextAlignment.GetType() == typeof(BarcodeTextAlignment))
            {
                object objTextAlignment = objItemTextAlignment;
                // The four below-text barcode alignments map onto the same Left, Center, Right and
                // Justify buttons used for text items.
                if (Operators.ConditionalCompareObjectEqual(objTextAlignment, (int)BarcodeTextAlignment.BelowLeft, false))
                {
                    tbmMain.Tools["Text Align Left"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    tbmMain.Tools["Text Align Left"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                }
                else if (Operators.ConditionalCompareObjectEqual(objTextAlignment, (int)BarcodeTextAlignment.BelowCenter, false))
                {
                    tbmMain.Tools["Text Align Center"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    tbmMain.Tools["Text Align Center"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                }
                else if (Operators.ConditionalCompareObjectEqual(objTextAlignment, (int)BarcodeTextAlignment.BelowRight, false))
                {
                    tbmMain.Tools["Text Align Right"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    tbmMain.Tools["Text Align Right"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                }
                else if (Operators.ConditionalCompareObjectEqual(objTextAlignment, (int)BarcodeTextAlignment.BelowJustify, false))
                {
                    tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesLarge.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                }
            }
        }
    }
}
