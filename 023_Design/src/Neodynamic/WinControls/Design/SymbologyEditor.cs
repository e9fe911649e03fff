 /*
  * A drop-down editor for a barcode Symbology value: EditValue opens an owner-drawn list box in
  * the editor service's drop-down and returns the symbology the user picks. The list box is
  * created once and reused. Setup runs before each drop-down, and the choice is read back with
  * GetSelectedSymbology. A click or the Return key stores the item's symbology and closes the
  * drop-down, which ends EditValue's wait.
  */
 using System;


using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using System.Drawing.Drawing2D;



namespace Neodynamic.WinControls.Design
{
    public partial class SymbologyEditor : UITypeEditor
    {

        #region Constructors...

        public SymbologyEditor() {
        }

        #endregion


        #region Methods...

        /// <summary>
        /// Returns the incoming value untouched when the context, the service provider or the
        /// editor service is missing.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider serviceProvider, object value)
        {
            if (context != null && serviceProvider != null)
            {
                IWindowsFormsEditorService edSvc =
                    (IWindowsFormsEditorService)serviceProvider.GetService(
                        typeof(IWindowsFormsEditorService));
                if (edSvc != null)
                {
                    // Created on first use and kept in the field, so later edits reuse the same
                    // list box.
                    if (me == null)	{
                        me = new _SymbolModesSelector(this);
                    }
                    me.Setup(edSvc, (Neodynamic.WinControls.BarcodeProfessional.Symbology)value);
                    // DropDownControl blocks until CloseDropDown is called, so the next line reads
                    // the selection made while the list was open.
                    edSvc.DropDownControl(me);

                    value = me.GetSelectedSymbology();
                    me.Setup();
                }
            }

            return value;
        }


        /// <summary>
        /// Drop-down style is offered only with a context, the same condition EditValue checks
        /// before showing anything.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null)
                return UITypeEditorEditStyle.DropDown;

            return base.GetEditStyle(context);
        }



        #endregion


        #region Fields...

        private _SymbolModesSelector me;

        #endregion



        private sealed partial class _SymbolModesSelector : System.Windows.Forms.ListBox
        {
            #region Constructors...

            internal _SymbolModesSelector(System.Drawing.Design.UITypeEditor parent)
            {
                parentEditor = parent;

                // With 70-pixel fixed rows, a 210-pixel height shows exactly three symbologies at
                // once (210 / 70 = 3).
                Size = new System.Drawing.Size(380, 210);
                this.ItemHeight = 70;
                DrawMode = DrawMode.OwnerDrawFixed;
                BorderStyle = BorderStyle.None;
                MinimumSize = new Size(300, 210);
            }


            #endregion


            #region Methods...

            /// <summary>
            /// Committing on click stores the symbology and closes the drop-down, which lets
            /// EditValue continue.
            /// </summary>
            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);
                selectedSymbology = ((BarcodeSymbologyInfo)(SelectedItem)).GetSymbology();
                editorService.CloseDropDown();
            }



            /// <summary>
            /// Each 70-pixel row draws a preview image at (5, 7) and, from x = 120, the bold name
            /// at y = 3 and the caption at y = 20.
            /// </summary>
            protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
            {
                base.OnDrawItem(e);
                // Index is -1 when there is no item to paint.
                if (e.Index == -1)
                    return;

                try
                {
                    Color clrTitle = Color.FromArgb(0, 102, 145);
                    Color clrText = Color.FromArgb(255, 102, 0);
                    // Selected rows switch both text colours to HighlightText so they stay
                    // readable on the highlight that DrawBackground paints.
                    if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                    {
                        clrTitle = System.Drawing.SystemColors.HighlightText;
                        clrText = System.Drawing.SystemColors.HighlightText;
                    }

                    e.DrawBackground();

                    BarcodeSymbologyInfo s = (Items[e.Index] as BarcodeSymbologyInfo);


                    // A separate try lets the name and caption still be drawn when the preview
                    // image fails to render.
                    try
                    {
                        Image img = BarcodeSymbologyInfo.RenderImage(s.GetSymbology(), BarcodeSymbologyInfo.GetSymbologyKey(s.GetSymbology()), new SizeF(1.1F, 0.6F));
                        if (img != null)
                            e.Graphics.DrawImage(img, e.Bounds.X + 5, e.Bounds.Y + 7);
                    }
                    catch
                    {
                    }

                    e.Graphics.DrawString(s.GetName(), new Font(Strings.Decode(-894951725), 8, FontStyle.Bold), new SolidBrush(clrTitle), e.Bounds.X + 120, e.Bounds.Y + 3);
                    e.Graphics.DrawString(s.GetCaption(), new Font(Strings.Decode(-894954574), 8), new SolidBrush(clrText), e.Bounds.X + 120, e.Bounds.Y + 20);

                }
                catch
                {
                }
            }


            protected override bool ProcessDialogKey(Keys keyData)
            {

                // Return is handled like a click, so the keyboard can commit a choice and close
                // the list.
                if (keyData == Keys.Return)
                {
                    OnClick(EventArgs.Empty);
                    return true;
                }
                else
                {
                    return base.ProcessDialogKey(keyData);
                }

            }

            /// <summary>
            /// Each time the list gains focus, Setup runs again with the last stored symbology.
            /// </summary>
            protected override void OnGotFocus(EventArgs e)
            {
                base.OnGotFocus(e);
                Setup(selectedSymbology);
            }




            #endregion


            #region Fields...

            /// <summary>
            /// Used to close the drop-down from OnClick.
            /// </summary>
            private IWindowsFormsEditorService editorService;
            private Neodynamic.WinControls.BarcodeProfessional.Symbology selectedSymbology;
            private UITypeEditor parentEditor;


            #endregion

        }




    }
}
