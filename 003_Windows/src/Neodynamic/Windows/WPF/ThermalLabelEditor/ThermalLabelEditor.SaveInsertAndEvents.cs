using System;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.Generic;
using Neodynamic.SDK.Printing;
using System.Linq;
using System.Windows;
using System.IO;
using System.Runtime.CompilerServices;
using Neodynamic.Windows.ThermalLabelEditor;
using TextChangedEventHandler = Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler;
using TextChangedEventArgs = Neodynamic.Windows.ThermalLabelEditor.TextChangedEventArgs;

namespace Neodynamic.Windows.WPF.ThermalLabelEditor
{
    public partial class ThermalLabelEditor : Grid
    {

        #region Public methods

        /// <summary>
        /// Creates a ThermalLabel based upon the design.
        /// </summary>
        public ThermalLabel CreateThermalLabel()
        {
            // Turns the on-screen design into a ThermalLabel: copies label settings, pages and
            // non-active items, converts units and applies the duplex out-of-bounds policy.
            // Returns null when there is no document or a warning handler cancels.
            LabelElement ti_selected;

            if (labelDocument == null)
                return null;

            var template = thermalLabel;

            if (!(template is null))
            {
                // The existing label is cloned and its Items and Pages emptied so that label-level
                // settings not copied below are kept, while items and pages come only from the
                // current design.
                template = template.Clone();
                template.Items.Clear();
                template.Pages.Clear();
            }
            else
            {
                template = new ThermalLabel();
            }
            
            // These settings are always taken from the design document, replacing any values the
            // cloned label carried.
            template.UnitType = labelDocument.UnitType;
            template.Width = labelDocument.Width;
            template.Height = labelDocument.Height;
            template.GapLength = labelDocument.GapLength;
            template.IsContinuous = labelDocument.IsContinuous;
            template.LabelsHorizontalGapLength = labelDocument.LabelsHorizontalGapLength;
            template.LabelsPerRow = labelDocument.LabelsPerRow;
            template.MarkLength = labelDocument.MarkLength;
            template.OffsetLength = labelDocument.OffsetLength;
            template.PrintMirror = labelDocument.PrintMirror;
            template.PrintSpeed = labelDocument.PrintSpeed;
            template.CutAfterPrinting = labelDocument.CutAfterPrinting;
            template.Darkness = labelDocument.Darkness;
            template.SheetLabelsCount = labelDocument.SheetLabelsCount;
            template.SheetLabelsMargin = labelDocument.SheetLabelsMargin;
            template.SheetLabelsWidth = labelDocument.SheetLabelsWidth;
            template.SheetLabelsHeight = labelDocument.SheetLabelsHeight;
            template.Margin = labelDocument.Margin;
            template.DesignBackgroundImage = labelDocument.DesignBackgroundImage;
            template.Shape = labelDocument.Shape;
            template.IsDuplexDesign = labelDocument.IsDuplexDesign;
            template.UseDefaultMediaType = labelDocument.UseDefaultMediaType;
            template.DataFieldReplicates = labelDocument.DataFieldReplicates;


            foreach (var doc_page in labelDocument.Pages)
            {
                template.Pages.Add(new ThermalLabelPage() { X = doc_page.X, Y = doc_page.Y, Width = doc_page.Width, Height = doc_page.Height });
            }

            // Duplex page mapping and out-of-bounds checks apply only when the design is flagged
            // duplex and has exactly two pages; with any other page count items keep their design
            // coordinates unchanged.
            bool isValidDuplexDesign = labelDocument.IsDuplexDesign && labelDocument.Pages.Count == 2;
            List<DuplexOutOfBoundsItem> outOfBoundsItems = new List<DuplexOutOfBoundsItem>();

            for (int i = 0; i < this.itemIndices.Count; i++)
            {
                // itemIndices holds positions into the canvas children, not item objects; a stale
                // or out-of-range index here throws, so every insert or removal on the canvas must
                // keep this list in step.
                ti_selected = this.designCanvas.GetChildren()[itemIndices[i]] as LabelElement;
                
                // Active elements are left out of the output label, so only committed design items
                // become ThermalLabel items.
                if (ti_selected != null && !ti_selected.IsActive())
                {
                    // A text item still being typed into holds its pending text in the editor;
                    // transferring it first makes the saved item carry what the user sees on
                    // screen.
                    if (ti_selected is TextItemEditor editor && editor.IsInEditingMode)
                        editor.TransferText(true);

                    Item ii_converted = ti_selected.ToItemUnits(template.UnitType, labelDocument.NumOfFractionalDigits);

                    if (isValidDuplexDesign)
                    {
                        if (ti_selected.GetDuplexSide().HasValue)
                        {

                            // The duplex side value is used directly as an index into Pages, so it
                            // must be 0 or 1 to stay within the two pages guaranteed above.
                            var desOutOfBoundsItem = this.labelDocument.Pages[(int)ti_selected.GetDuplexSide().Value];
                            // Containment is tested on the design element against its page before
                            // the page offset is added, so both share the same page-relative
                            // frame.
                            bool isItemInsideDesignOutOfBoundsItem = IsWithinPage(ti_selected, desOutOfBoundsItem);

                            // Item coordinates are page-relative in the design; adding the page
                            // origin places them on the combined label. For example, an item at X
                            // 0.5 on a page starting at X 2 ends at X 2.5.
                            ii_converted.X += desOutOfBoundsItem.X;
                            ii_converted.Y += desOutOfBoundsItem.Y;

                            if (!isItemInsideDesignOutOfBoundsItem)
                            {
                                // The recorded item is a clone taken after the page offset but
                                // before the policy below moves or hides it, so event handlers see
                                // the item's real intended position.
                                outOfBoundsItems.Add(new DuplexOutOfBoundsItem(ii_converted.Clone(), ti_selected.GetDuplexSide().Value));

                                if (this.DuplexOutOfBoundsHandling == DuplexOutOfBoundsPolicy.SetInvisible)
                                {
                                    ii_converted.Visible = false;
                                }
                                else if (this.DuplexOutOfBoundsHandling == DuplexOutOfBoundsPolicy.IgnoreItem)
                                {
                                    // Moving the item past the right edge, by the label width plus
                                    // 50 pixels' worth of the label's unit, pushes it off the
                                    // printable area while keeping it in the template.
                                    ii_converted.X = template.Width + UnitUtils.PixelsToUnit(50, template.UnitType);
                                    ii_converted.Y = 0;
                                }
                            }
                        }
                    }
                    

                    template.Items.Add(ii_converted);
                }
            }


            // The warning event is raised only after every item is converted, so handlers receive
            // the full list of out-of-bounds items in one call.
            if (isValidDuplexDesign && outOfBoundsItems.Count > 0 && this.DuplexOutOfBoundsHandling == DuplexOutOfBoundsPolicy.RaiseValidationWarning)
            {

                DuplexOutOfBoundsEventArgs e = new DuplexOutOfBoundsEventArgs(outOfBoundsItems);
                OnDuplexItemsOutOfBounds(e);

                // A handler that sets Cancel makes this method return null, and the Save methods
                // then throw, so cancelling here also aborts any save in progress.
                if (e.Cancel)
                    return null;
            }


            return template;
        }


        /// <summary>
        /// Saves the current design in a ThermalLabel XML template format.
        /// </summary>
        /// <param name="fileName">(required) Specifies the name of the file.</param>
        /// <param name="keepViewRotation">(optional) Gets or Sets whether to keep current view rotation
        ///  or set label rotation to 0 degree on saving to a file.
        ///  Default value: false</param>
        /// <exception cref="System.Exception">It raises a System.Exception if null is passed to fileName parameter.</exception>
        public void Save(string fileName, bool keepViewRotation = false)
        {
            // A null label from CreateThermalLabel, because there is no document or the duplex
            // warning was cancelled, becomes an exception so a save never writes an empty file
            // silently.
            ThermalLabel ctx = CreateThermalLabel();

            if (ctx is null)
                throw new Exception(ThermalLabel.I18N.GetResourceString("ThermalLabelEditor_CanNotCreate_ThermalLabel"));

            // Unless the caller asks to keep the view rotation, a rotated view is turned back to 0
            // degrees before serializing, so saved templates do not depend on how the designer was
            // being viewed.
            if (keepViewRotation || this.ViewRotation == Rotate.Rotate0)
            {
                File.WriteAllText(fileName, ctx.GetXmlTemplate(false));
            }
            else
            {
                File.WriteAllText(fileName, RotateLabel(ctx, this.ViewRotation, Rotate.Rotate0).GetXmlTemplate(false));
            }

        }


        /// <summary>
        /// Saves the current design in a ThermalLabel XML template format to a stream.
        /// </summary>
        /// <param name="stream">(required) Specifies the stream where to save the XML format.</param>
        /// <param name="keepViewRotation">(optional) Gets or Sets whether to keep current view rotation
        ///  or set label rotation to 0 degree on saving to a file.
        ///  Default value: false</param>
        /// <exception cref="System.Exception">It raises a System.Exception if null is passed to stream parameter.</exception>
        public void Save(Stream stream, bool keepViewRotation = false)
        {
            ThermalLabel ctx = CreateThermalLabel();

            if (ctx is null)
                throw new Exception(ThermalLabel.I18N.GetResourceString("ThermalLabelEditor_CanNotCreate_ThermalLabel"));

            byte[] data = null;

            if (keepViewRotation || this.ViewRotation == Rotate.Rotate0)
            {
                // The template text is written as UTF-8 bytes; the stream is left open and its
                // position is not reset.
                data = System.Text.Encoding.UTF8.GetBytes(ctx.GetXmlTemplate(false));
            }
            else
            {
                data = System.Text.Encoding.UTF8.GetBytes(RotateLabel(ctx, this.ViewRotation, Rotate.Rotate0).GetXmlTemplate(false));
            }

            stream.Write(data, 0, data.Length);
        }


        /// <summary>
        /// Saves the current design in a ThermalLabel JSON template format.
        /// </summary>
        /// <param name="fileName">(required) Specifies the name of the file.</param>
        /// <param name="keepViewRotation">(optional) Gets or Sets whether to keep current view rotation
        ///  or set label rotation to 0 degree on saving to a file.
        ///  Default value: false</param>
        /// <exception cref="System.Exception">It raises a System.Exception if null is passed to fileName parameter.</exception>
        public void SaveAsJson(string fileName, bool keepViewRotation = false)
        {
            ThermalLabel ctx = CreateThermalLabel();

            if (ctx is null)
                throw new Exception(ThermalLabel.I18N.GetResourceString("ThermalLabelEditor_CanNotCreate_ThermalLabel"));

            if (keepViewRotation || this.ViewRotation == Rotate.Rotate0)
            {
                File.WriteAllText(fileName, ctx.GetJsonTemplate(false));
            }
            else
            {
                File.WriteAllText(fileName, RotateLabel(ctx, this.ViewRotation, Rotate.Rotate0).GetJsonTemplate(false));
            }
        }


        /// <summary>
        /// Saves the current design in a ThermalLabel JSON template format to a stream.
        /// </summary>
        /// <param name="stream">(required) Specifies the stream where to save the JSON format.</param>
        /// <param name="keepViewRotation">(optional) Gets or Sets whether to keep current view rotation
        ///  or set label rotation to 0 degree on saving to a file.
        ///  Default value: false</param>
        /// <exception cref="System.Exception">It raises a System.Exception if null is passed to stream parameter.</exception>
        public void SaveAsJson(Stream stream, bool keepViewRotation = false)
        {
            ThermalLabel ctx = CreateThermalLabel();

            if (ctx is null)
                throw new Exception(ThermalLabel.I18N.GetResourceString("ThermalLabelEditor_CanNotCreate_ThermalLabel"));

            byte[] data = null;

            if (keepViewRotation || this.ViewRotation == Rotate.Rotate0)
            {
                data = System.Text.Encoding.UTF8.GetBytes(ctx.GetJsonTemplate(false));
            }
            else
            {
                data = System.Text.Encoding.UTF8.GetBytes(RotateLabel(ctx, this.ViewRotation, Rotate.Rotate0).GetJsonTemplate(false));
            }

            stream.Write(data, 0, data.Length);
        }


        /// <summary>
        /// Inserts a specific ThermalLabel.Item at the specific zero-based index in the Designer.
        /// </summary>
        /// <param name="index">(required) Specifies the zero-based index where the Item will be inserted.
        /// If index is greater than the number of items, it inserted at the end.</param>
        /// <param name="item">(required) Specifies the ThermalLabel.Item to be inserted.</param>
        public void InsertItem(int index, Item item)
        {
            if (labelDocument == null || item is null)
                return;

            // The insert position is clamped to 0..child count, so negative or oversized indexes
            // such as int.MaxValue from AddItem never throw.
            int idx = index;

            if (designCanvas.GetChildren().Count == 0)
                idx = 0;
            else if (index < 0)
                idx = 0;
            else if (index >= designCanvas.GetChildren().Count)
                idx = designCanvas.GetChildren().Count;

            // Any text editing in progress is ended and the selection cleared before inserting, so
            // the new item becomes the only selected one.
            StopOtherTextEditing(string.Empty);

            this.selectedItemNames.Clear();

            this.selectionTracker.HideAllElements();

            LabelElement ti = null;

            // Only the item types listed here get a design element; any other Item type falls
            // through with ti null and the call does nothing.
            if (item is RectangleShapeItem)
                ti = new RectangleShapeElement();

            else if (item is EllipseShapeItem)
                ti = new EllipseItemControl();

            else if (item is TextItem)
                ti = new TextItemEditor();

            else if (item is LineShapeItem)
                ti = new LineElement();

            else if (item is ImageItem)
                ti = new ImageItemView();

            else if (item is BarcodeItem)
                ti = new BarcodeDesignElement();

            else if (item is LiteralItem)
                ti = new ShapeLabelElement();

            else if (item is RFIDTagItem)
                ti = new ImageShapeElement();

            else if (item is TableShapeItem)
                ti = new TableShapeElement();

            else if (item is RepeaterItem)
                ti = new RepeaterCountFrame();


            if (ti != null)
            {
                ti.SetOrderIndex(labelDocument.NumOfFractionalDigits);
                ti.SetOriginX(labelDocument.Margin.Left);
                ti.SetOriginY(labelDocument.Margin.Top);
                ApplyItemSpecificSettings(ti);
                ApplyToolTipStyleTo(ti);
                ti.SetScaleFactor(zoomFactor);
                ti.SetUnit(labelDocument.UnitType);

                // The caller's item is converted to the document unit in place, so the passed-in
                // object is changed; the designer then keeps a clone of it.
                item.ConvertToUnit(labelDocument.UnitType, -1);

                ti.SetItem(item.Clone());
                ti.GetItem().UnitType = labelDocument.UnitType;
                ti.UpdateTooltipText();

                ti.SetDecimalPlaces(AngleSnap);

                // The stack order is the child count before insertion, not idx, so a new item is
                // always numbered last even when inserted at a lower canvas position.
                int idx_added = this.designCanvas.GetChildren().Count;

                this.itemIndices.Add(idx_added);
                ti.SetStackOrder(idx_added);

                ti.PropertyChanged += new PropertyChangedEventHandler(OnItemPropertyChanged);
                // The default duplex side is assigned before the element is added to the canvas,
                // so it is already set when the canvas first shows it.
                ApplyDefaultSide(ti);

                this.designCanvas.GetChildren().Insert(idx, ti);

                this.selectedItemNames.Add(ti.GetBodyName());

                // Only elements that can hold children need the tray refreshed; InsertItemsRange
                // always refreshes instead, since any of its items may need it.
                if (ti.CanContainChildren())
                {
                    QueueTrayRefresh();
                }

                UpdateRulers();
                // The undo state is pushed after the element is on the canvas and before events
                // fire, so handlers see a design that undo already covers.
                PushState();

                OnSelectionChanged(EventArgs.Empty);
                OnNewItemCreated(EventArgs.Empty);

                RefreshSelection();
                UpdateClipboardState();
            }

        }


        /// <summary>
        /// Adds a ThermalLabel.Item at the end of the ThermalLabelEditor.Designer.
        /// </summary>
        /// <param name="item">The ThermalLabel.Item to be added.</param>
        public void AddItem(Item item)
        {
            InsertItem(int.MaxValue, item);
        }


        /// <summary>
        /// Inserts a range of Thermal Label items at the specific zero-based index in the Designer.
        /// </summary>
        /// <param name="index">(required) Specifies the zero-based index where the Range of Items will be inserted.
        /// If index is greater than the number of items, it inserted at the end.</param>
        /// <param name="items">(required) List containing the Thermal Label Items to be inserted.</param>
        public void InsertItemsRange(int index, List<Item> items)
        {
            // A null or empty list returns without clearing the current selection or ending text
            // editing.
            if (this.labelDocument is null || (items is null || items.Count == 0))
                return;

            LabelElement ti = null;

            int idx = index;

            if (this.designCanvas.GetChildren().Count == 0)
                idx = 0;
            else if (index < 0)
                idx = 0;
            else if (index >= this.designCanvas.GetChildren().Count)
                idx = this.designCanvas.GetChildren().Count;

            StopOtherTextEditing(string.Empty);

            this.selectedItemNames.Clear();

            this.selectionTracker.HideAllElements();

            // Tracks whether any item had a known type; when none did, no state is pushed and no
            // events fire.
            bool atLeastItemInserted = false;


            foreach (var item in items)
            {
                ti = null;

                if (item is RectangleShapeItem)
                    ti = new RectangleShapeElement();

                else if (item is EllipseShapeItem)
                    ti = new EllipseItemControl();

                else if (item is TextItem)
                    ti = new TextItemEditor();

                else if (item is LineShapeItem)
                    ti = new LineElement();

                else if (item is ImageItem)
                    ti = new ImageItemView();

                else if (item is BarcodeItem)
                    ti = new BarcodeDesignElement();

                else if (item is LiteralItem)
                    ti = new ShapeLabelElement();

                else if (item is RFIDTagItem)
                    ti = new ImageShapeElement();

                else if (item is TableShapeItem)
                    ti = new TableShapeElement();

                else if (item is RepeaterItem)
                    ti = new RepeaterCountFrame();


                if (ti != null)
                {
                    ti.SetOrderIndex(labelDocument.NumOfFractionalDigits);
                    ti.SetOriginX(labelDocument.Margin.Left);
                    ti.SetOriginY(labelDocument.Margin.Top);
                    ApplyItemSpecificSettings(ti);
                    ApplyToolTipStyleTo(ti);
                    ti.SetScaleFactor(zoomFactor);
                    ti.SetUnit(this.labelDocument.UnitType);

                    item.ConvertToUnit(this.labelDocument.UnitType, -1);

                    ti.SetItem(item.Clone());
                    ti.GetItem().UnitType = this.labelDocument.UnitType;
                    ti.UpdateTooltipText();

                    ti.SetDecimalPlaces(this.AngleSnap);

                    int idx_added = this.designCanvas.GetChildren().Count;

                    this.itemIndices.Add(idx_added);
                    ti.SetStackOrder(idx_added);

                    ti.PropertyChanged += new PropertyChangedEventHandler(OnItemPropertyChanged);                    
                    ApplyDefaultSide(ti);

                    // Each item in the range is inserted right after the one before it, so the
                    // range keeps its list order on the canvas.
                    this.designCanvas.GetChildren().Insert(idx++, ti);

                    this.selectedItemNames.Add(ti.GetBodyName());

                    atLeastItemInserted = true;

                }

            }

            if (atLeastItemInserted)
            {
                QueueTrayRefresh();
                UpdateRulers();
                PushState();

                OnSelectionChanged(EventArgs.Empty);
                // Raised once for the whole range rather than once per item.
                OnNewItemCreated(EventArgs.Empty); //get it only fired once

                RefreshSelection();
                UpdateClipboardState();

            }

        }


        /// <summary>
        /// Adds a list of ThermalLabel.Items at the end of the ThermalLabelEditor.Designer.
        /// </summary>
        /// <param name="items">List contains the ThermalLabel.Items to add.</param>
        public void AddItemsRange(List<Item> items)
        {
            InsertItemsRange(int.MaxValue, items);
        }


        #endregion


        #region SelectionTransformStarted and SelectionTransformEnded Event's stuff

        /// <summary>
        /// Occurs when resizing or rotating selected item/(s).
        /// </summary>
        public event EventHandler SelectionTransformStarted
        {
            // These event accessors store handlers in fields whose names do not match the events;
            // the raising method named after each event invokes the same field, so the two must be
            // changed together.
            add { this.selectionChangedHandler += value; }
            remove { this.selectionChangedHandler -= value; }
        }

        /// <summary>
        /// Occurs when finished resizing or rotating selected item/(s).
        /// </summary>
        public event EventHandler SelectionTransformEnded
        {
            add { this.selectionAreaChangedHandler += value; }
            remove { this.selectionAreaChangedHandler -= value; }
        }


        /// <summary>
        /// The ThermalLabelEditor.OnSelectionTransformStarted method raises the ThermalLabelEditor.SelectionTransformStarted event.
        /// </summary>
        protected virtual void OnSelectionTransformStarted(EventArgs e)
        {
            selectionChangedHandler?.Invoke(this, e);
        }


        /// <summary>
        /// The ThermalLabelEditor.OnSelectionTransformEnded method raises the ThermalLabelEditor.SelectionTransformEnded event.
        /// </summary>
        protected virtual void OnSelectionTransformEnded(EventArgs e)
        {
            selectionAreaChangedHandler?.Invoke(this, e);
        }


        /// <summary>
        /// Verifies if user is transforming a selected Items.
        /// This property is read-only
        /// </summary>
        public bool IsUserTransformingSelection
        {
            get
            {
                // True while the user is resizing or rotating the selection; it is set only
                // through SetUserTransforming.
                return this.isSelectionLocked;
            }
        }


        private void SetUserTransforming(bool value)
        {
            this.isSelectionLocked = value;
        }

        #endregion


        #region SelectionChanged and SelectionItemPropertyChanged Event's stuff

        /// <summary>
        /// Occurs when selection changes (when single or multiple items are selected or unselected).
        /// </summary>
        public event EventHandler SelectionChanged
        {
            add { this.itemPropertyChangedHandler += value; }
            remove { this.itemPropertyChangedHandler -= value; }
        }


        /// <summary>
        /// The ThermalLabelEditor.OnSelectionChanged method raises the ThermalLabelEditor.SelectionChanged event.
        /// </summary>
        protected virtual void OnSelectionChanged(EventArgs e)
        {
            // The current selection value is refreshed before subscribers run, so handlers reading
            // the selection see the new state.
            RefreshCurrentSelection();
            SetCurrentSelectionValue(this.currentSelectionItem);

            itemPropertyChangedHandler?.Invoke(this, e);

            UpdateClipboardState();
        }


        /// <summary>
        /// Occurs when selected item's properties has changed.
        /// </summary>
        public event EventHandler<SelectionItemPropertyChangedEventArgs> SelectionItemPropertyChanged
        {
            add { this.selectionItemChangedHandlers += value; }
            remove { this.selectionItemChangedHandlers -= value; }
        }


        /// <summary>
        /// The ThermalLabelEditor.OnSelectionItemPropertyChanged method raises the ThermalLabelEditor.SelectionItemPropertyChanged event.
        /// </summary>
        protected virtual void OnSelectionItemPropertyChanged(SelectionItemPropertyChangedEventArgs e)
        {
            selectionItemChangedHandlers?.Invoke(this, e);
        }

        #endregion


        #region SelectionAreaChanged Event's stuff

        /// <summary>
        /// Occurs when the selection area changes (location or size).
        /// </summary>        
        public event EventHandler SelectionAreaChanged
        {
            add { this.activeToolChangedHandler += value; }
            remove { this.activeToolChangedHandler -= value; }
        }


        /// <summary>
        /// The ThermalLabelEditor.OnSelectionAreaChanged method raises the ThermalLabelEditor.SelectionAreaChanged event.       
        /// </summary>
        protected virtual void OnSelectionAreaChanged(EventArgs e)
        {
            // The selection area is recalculated and stored before handlers are invoked, so they
            // read the updated bounds.
            RecalculateSelectionArea();
            SetCurrentSelectionAreaValue(this.dragStartRect);

            activeToolChangedHandler?.Invoke(this, e);
        }


        #endregion


        #region NewItemCreated event stuff

        /// <summary>
        /// Occurs when new item was just created in the ThermalLabelEditor.
        /// </summary>
        public event EventHandler NewItemCreated
        {
            add { this.activeToolItemChangedHandler += value; }
            remove { this.activeToolItemChangedHandler -= value; }
        }

        /// <summary>
        /// The ThermalLabelEditor.OnNewItemCreated method raises the NewItemCreated event.       
        /// </summary>
        protected virtual void OnNewItemCreated(EventArgs e)
        {
            activeToolItemChangedHandler?.Invoke(this, e);
        }

        #endregion


        #region CurrentSelectionBeforeDelete event stuff

        /// <summary>
        /// Occurs when delete action was just called for current selection.
        /// </summary>
        public event CancelEventHandler CurrentSelectionBeforeDelete
        {
            add { this.beforeDeleteHandlers += value; }
            remove { this.beforeDeleteHandlers -= value; }
        }

        /// <summary>
        /// The ThermalLabelEditor.OnCurrentSelectionBeforeDelete method raises the CurrentSelectionBeforeDelete event.       
        /// </summary>
        protected virtual void OnCurrentSelectionBeforeDelete(CancelEventArgs e)
        {
            // Handlers can set Cancel on the shared arguments; the caller checks it after this
            // returns to decide whether to delete.
            if (beforeDeleteHandlers != null)
            {
                beforeDeleteHandlers(this, e);
            }
        }

        #endregion


        #region CurrentSelectionAfterDelete event stuff

        /// <summary>
        /// Occurs when delete action was just executed for current selection.
        /// </summary>
        public event EventHandler CurrentSelectionAfterDelete
        {
            add { this.afterDeleteHandlers += value; }
            remove { this.afterDeleteHandlers -= value; }
        }

        /// <summary>
        /// The ThermalLabelEditor.OnCurrentSelectionAfterDelete method raises the CurrentSelectionAfterDelete event.       
        /// </summary>
        protected virtual void OnCurrentSelectionAfterDelete(EventArgs e)
        {
            if (afterDeleteHandlers != null)
            {
                afterDeleteHandlers(this, e);
            }
        }

        #endregion


        #region CurrentSelectionTextChanged Event's stuff

        /// <summary>
        /// Occurs when current selected text item/(s) changes while user is editing and entering its text.
        /// </summary>   
        public event TextChangedEventHandler CurrentSelectionTextChanged
        {
            add { this.textChangedHandler += value; }
            remove { this.textChangedHandler -= value; }
        }


        /// <summary>
        /// The ThermalLabelEditor.OnCurrentSelectionTextChanged method raises the CurrentSelectionTextChanged event.
        /// </summary>
        protected virtual void OnCurrentSelectionTextChanged(TextChangedEventArgs e)
        {
            if (textChangedHandler != null)
            {
                textChangedHandler(this, e);
            }
        }

        #endregion        

    }

}
