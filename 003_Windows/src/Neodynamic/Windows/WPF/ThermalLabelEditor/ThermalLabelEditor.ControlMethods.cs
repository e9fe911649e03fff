using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.ThermalLabelEditor;
using DuplexSide = Neodynamic.Windows.ThermalLabelEditor.DuplexSide;
using TextChangedEventHandler = Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler;
using UnitUtils = Neodynamic.Windows.ThermalLabelEditor.UnitUtils;


namespace Neodynamic.Windows.WPF.ThermalLabelEditor
{
    public partial class ThermalLabelEditor : Grid
    {
        private void ApplyToolTipStyleTo(LabelElement item)
        {
            // Null elements are ignored so callers can pass lookup results directly.
            if (item is null)
                return;

#pragma warning disable
            item.SetBackgroundColor(ItemToolTipBackColor);
            item.SetBorderColor(ItemToolTipBorderColor);
            item.SetForegroundColor(ItemToolTipForeColor);
            item.SetAccentColor(ItemIndexToolTipForeColor);
            item.LayoutMarkers(RefIconsOpacity);
#pragma warning restore
        }

        private void ApplyItemSpecificSettings(LabelElement item)
        {
            if (item != null)
            {
                // Items are checked in this order; each element gets only the settings of the
                // first type it matches.
                if (item is TextItemEditor)
                    ((TextItemEditor)item).isEditEnabled = this.TextItemEditModeEnabled;

                else if (item is ImageItemView)
                {
                    ImageItemView imgItem = (ImageItemView)item;
                    imgItem.labelText = this.NoImageFileName;                    
                    imgItem.scaleFactor = this.ImageProcessingDpi;                    
                    imgItem.Dpi = this.ImageProcessingMonochromeDpi;
                }
                else if (item is ImageShapeElement)
                {
                    ImageShapeElement rfidTagItem = ((ImageShapeElement)item);                    
                    rfidTagItem.SetFillColor(this.RFIDTagVectorIconColor);
                    rfidTagItem.SetGeometryData(this.RFIDTagVectorIconData);
                    rfidTagItem.SetImagePath(this.RFIDTagImageFileName);
                }
                else if (item is ShapeLabelElement)
                {
                    ShapeLabelElement literalItem = ((ShapeLabelElement)item);
                    literalItem.SetFillColor(this.LiteralVectorIconColor);
                    literalItem.SetGeometryData(this.LiteralVectorIconData);
                    literalItem.SetImagePath(this.LiteralImageFileName);
                }
                    
                else if (item is RepeaterCountFrame)
                    ((RepeaterCountFrame)item).SetStrokeColor(this.RepeaterItemColor);
            }
        }

        private bool HasActiveTextEditing()
        {
            LabelElement di = null;
            // Only visible children are checked, so editing on the hidden duplex side is ignored;
            // every child is cast to LabelElement.
            foreach (UIElement item in designCanvas.GetChildren())
            {
                if(item.Visibility != Visibility.Visible)
                    continue;

                di = (LabelElement)item;
                if (di is TextItemEditor && ((TextItemEditor)di).IsInEditingMode)
                    return true;
            }

            return false;
        }

        private void StopOtherTextEditing (string exceptId)
        {
            LabelElement di = null;

            foreach (UIElement item in designCanvas.GetChildren())
            {
                if (item.Visibility != Visibility.Visible)
                    continue;

                di = (LabelElement)item;
                // Each other editor is closed, and its text edit is pushed to history once, with
                // the flag reset so it is not pushed again.
                if (di.GetBodyName() != exceptId && di is TextItemEditor && ((TextItemEditor)di).IsInEditingMode)
                {
                    ((TextItemEditor)di).ToggleEditMode();
                    if (((TextItemEditor)di).isTextModified)
                    {
                        this.PushState();
                        ((TextItemEditor)di).isTextModified = false;
                    }
                }
            }
        }

        private void BeginEditingSingleText()
        {
            if(this.selectedItemNames.Count == 1)
            {
                TextItemEditor dit = this.FindItemByName(this.selectedItemNames[0]) as TextItemEditor;
                if (dit != null && dit.GetItem() != null && dit.GetItem().Editable)
                {
                    // The handler is removed before it is added, so repeated calls never attach it
                    // twice.
                    dit.RemoveTextChanged(new TextChangedEventHandler(OnItemTextChanged));
                    dit.AddTextChanged(new TextChangedEventHandler(OnItemTextChanged));
                    dit.ShowEditor();
                }
            }
        }


        /// <summary>Gets or sets the <see cref="LabelDocument"/> to be used to initialize the design surface of <b><i>ThermalLabelEditor</i></b> control.</summary>
        public LabelDocument LabelDocument
        {
            get { return (LabelDocument)GetValue(LabelDocumentProperty); }
        }
        
        private void SetLabelDocumentValue(LabelDocument value)
        {
            SetValue(LabelDocumentPropertyKey, value);
        }


        /// <summary>
        /// Allows you to initialize the designer surface with an instance of <see cref="ThermalLabel" /> class
        /// </summary>
        /// <param name="thermalLabel">An instance of <see cref="ThermalLabel" /> class that contains all data to initialize the designer surface.</param>
        public void LoadThermalLabel(ThermalLabel thermalLabel)
        {
            // The previous design is pushed onto history before it is cleared, so loading a new
            // label can be undone while a design is open.
            if (this.labelDocument != null)
                PushState();

            clipboard.Clear();
            clipboardIds.Clear();
            selectedItemNames.Clear();
            selectionTracker.RemoveExtraElements();
            designCanvas.ClearChildren();
            itemIndices.Clear();

            contentBounds = new Rect(0, 0, 0, 0);

            this.thermalLabel = thermalLabel;
            this.BuildDesignFromLabel();
            designCanvas.UpdateLayout();
            scrollViewer.UpdateLayout();

            // The freshly loaded design is pushed and marked as saved, so it becomes the clean
            // baseline for undo and for change tracking.
            this.PushState();
            this.MarkHistorySaved();
            this.OnLabelLoaded(EventArgs.Empty);
            this.OnSelectionChanged(EventArgs.Empty);
            this.OnSelectionAreaChanged(EventArgs.Empty);
            this.UpdateClipboardState();
            this.UpdateUndoState();
            this.RaiseViewRotationChanged(Rotate.Rotate0);

        }

        /// <summary>Closes the current <see cref="LabelDocument" />.</summary>
        public void Close()
        {
            // The canvas is hidden first and only becomes visible again when BuildDesignFromLabel
            // finishes, so a closed editor shows nothing.
            designCanvas.Visibility = Visibility.Hidden;

            this.labelDocument = null;
            clipboard.Clear();
            isDesignLoaded = false;
            clipboardIds.Clear();
            selectedItemNames.Clear();
            selectionTracker.RemoveExtraElements();
            designCanvas.ClearChildren();
            itemIndices.Clear();            

            contentBounds = new Rect(0, 0, 0, 0);

            this.thermalLabel = null;

            this.UpdateRulers();
            this.OnSelectionChanged(EventArgs.Empty);
            this.OnSelectionAreaChanged(EventArgs.Empty);
            this.UpdateClipboardState();
            this.UpdateUndoState();            
        }


        /// <summary>
        /// Creates a new LabelDocument object (if there is not an object created already) to represent the underlying design surface properties of <b><i>ThermalLabelEditor</i></b> control and initializes the design surface with the current <see cref="ThermalLabel" /> properties.
        /// </summary>
        private void BuildDesignFromLabel()
        {
            if (this.thermalLabel is null)
                return;

            //convert label size to pixels because we will display everything in pixels always!
            double width = UnitUtils.ToPixels(this.thermalLabel.UnitType, this.thermalLabel.Width);
            double height = UnitUtils.ToPixels(this.thermalLabel.UnitType, this.thermalLabel.Height);


            // Width and height are checked after conversion to pixels; a zero or negative size
            // stops loading before the document or canvas is touched.
            if (width <= 0 )
                throw new Exception(ThermalLabel.I18N.GetResourceString(EmbeddedStringLoader.GetString(381646284)));
            
            if (height <= 0 )
                throw new Exception(ThermalLabel.I18N.GetResourceString(EmbeddedStringLoader.GetString(381646313)));


            // The document object is created once and reused on later loads, so bindings to
            // LabelDocument keep the same instance.
            if (this.labelDocument == null)
            {
                this.labelDocument = new LabelDocument();
                this.SetLabelDocumentValue(this.labelDocument);
            }

            
            this.labelDocument.UnitType = this.thermalLabel.UnitType;
            this.labelDocument.Width = this.thermalLabel.Width;
            this.labelDocument.Height = this.thermalLabel.Height;
            this.labelDocument.GapLength = this.thermalLabel.GapLength;
            this.labelDocument.IsContinuous = this.thermalLabel.IsContinuous;
            this.labelDocument.LabelsHorizontalGapLength = this.thermalLabel.LabelsHorizontalGapLength;
            this.labelDocument.LabelsPerRow = this.thermalLabel.LabelsPerRow;
            this.labelDocument.MarkLength = this.thermalLabel.MarkLength;
            this.labelDocument.OffsetLength = this.thermalLabel.OffsetLength;
            this.labelDocument.PrintSpeed = this.thermalLabel.PrintSpeed;
            this.labelDocument.Darkness = this.thermalLabel.Darkness;
            this.labelDocument.CutAfterPrinting = this.thermalLabel.CutAfterPrinting;
            this.labelDocument.SheetLabelsCount = this.thermalLabel.SheetLabelsCount;
            this.labelDocument.SheetLabelsMargin = this.thermalLabel.SheetLabelsMargin;
            this.labelDocument.SheetLabelsWidth = this.thermalLabel.SheetLabelsWidth;
            this.labelDocument.SheetLabelsHeight = this.thermalLabel.SheetLabelsHeight;
            this.labelDocument.Margin = this.thermalLabel.Margin;
            this.labelDocument.DesignBackgroundImage = this.thermalLabel.DesignBackgroundImage;
            this.labelDocument.Shape = this.thermalLabel.Shape;
            this.labelDocument.Pages = this.thermalLabel.Pages;
            this.labelDocument.IsDuplexDesign = this.thermalLabel.IsDuplexDesign;
            this.labelDocument.UseDefaultMediaType = this.thermalLabel.UseDefaultMediaType;
            this.labelDocument.DataFieldReplicates = this.thermalLabel.DataFieldReplicates;

            designCanvas.SetUnit(this.labelDocument.UnitType);
            this.UpdateRulers();

            designCanvas.Width = width;
            designCanvas.Height = height;



            this.RenderLabelPreview();
            

            LabelElement ditem;
            Item modelItem;            
            int itemsCount = this.thermalLabel.Items.Count;

            // z starts at the current child count so stacking orders continue after any children
            // already on the canvas; it advances only when an element is actually added, so
            // skipped item types leave no gaps.
            for (int i = 0, z = designCanvas.GetChildren().Count; i < itemsCount; i++)
            {
                modelItem = this.thermalLabel.Items[i];
                // The model item is forced to the document unit before cloning so every element
                // works in one unit.
                modelItem.UnitType = this.labelDocument.UnitType;

                ditem = null;

                if (modelItem is TextItem)
                    ditem = new TextItemEditor();

                else if (modelItem is RectangleShapeItem)
                    ditem = new RectangleShapeElement();

                else if (modelItem is EllipseShapeItem || modelItem is CircleShapeItem)
                    ditem = new EllipseItemControl();

                else if (modelItem is LineShapeItem)
                    ditem = new LineElement();

                else if (modelItem is ImageItem)
                    ditem = new ImageItemView();

                else if (modelItem is BarcodeItem)
                    ditem = new BarcodeDesignElement();

                else if (modelItem is LiteralItem)
                    ditem = new ShapeLabelElement();
                
                else if (modelItem is RFIDTagItem)
                    ditem = new ImageShapeElement();

                else if (modelItem is TableShapeItem)
                    ditem = new TableShapeElement();

                else if (modelItem is RepeaterItem)
                    ditem = new RepeaterCountFrame();

                // Model items of a type not matched above get no element and are silently left out
                // of the design.
                if (ditem != null)
                {
                    //make sure we set current LabelElement formatting
                    ditem.SetOrderIndex(this.labelDocument.NumOfFractionalDigits);

                    ditem.SetOriginX(this.labelDocument.Margin.Left);
                    ditem.SetOriginY(this.labelDocument.Margin.Top);

                    this.ApplyToolTipStyleTo(ditem);
                    this.ApplyItemSpecificSettings(ditem);
 
                    ditem.SetUnit(this.labelDocument.UnitType);
                    ditem.SetDecimalPlaces(this.AngleSnap);
                    ditem.SetScaleFactor(this.zoomFactor);

                    // The element gets a clone, so edits on the design surface never touch the
                    // items of the loaded ThermalLabel until the design is read back.
                    ditem.SetItem(modelItem.Clone());

                    // Only a duplex design with exactly two pages splits items by side; any other
                    // page count leaves every element with no side, so it shows on the single
                    // surface.
                    if (this.labelDocument.IsDuplexDesign && this.labelDocument.Pages.Count == 2)
                    {
                        // The page is picked from the item's absolute X, then the page origin is
                        // subtracted so the element stores coordinates relative to its own page.
                        // Example: a page at X=4 and an item at X=5.5 give a stored X of 1.5.
                        int pageIndex = this.GetPageForPosition(ditem.GetItem().X);
                        ThermalLabelPage p = this.labelDocument.Pages[pageIndex];
                        ditem.GetItem().X -= p.X;
                        ditem.GetItem().Y -= p.Y;
                        ditem.SetDuplexSide((DuplexSide)pageIndex);
                    }
                    else
                        ditem.SetDuplexSide(null);



                    ditem.UpdateTooltipText();

                    ditem.SetStackOrder(z);

                    ditem.PropertyChanged += new PropertyChangedEventHandler(OnItemPropertyChanged);
                    this.itemIndices.Add(z);

                    

                    designCanvas.GetChildren().Add(ditem);
                    z++;
                    this.ApplySideVisibility(ditem);
                    this.UpdateAdorner(ditem);
                    
                }

               

            }
            designCanvas.Visibility = Visibility.Visible;
            this.QueueTrayRefresh();
            this.ApplyZoom();
            
        }



        /// <summary>
        /// Sets the design local properties (i.e. label width, height, unit, etc) to the designer local properties.
        /// </summary>
        /// <param name="unit">The label unit type.</param>
        /// <param name="width">The label width.</param>
        /// <param name="height">The label height.</param>
        /// <param name="numOfFractionalDigits">The number of fractional digits. Specify -1 for max number of digits.</param>
        public void UpdateLabelDocument(UnitType unit, double width, double height, int numOfFractionalDigits)
        {
            if (this.labelDocument is null)
                return;

            // Nothing is pushed or redrawn when every value matches, so identical calls add no
            // history entries.
            if (unit != this.labelDocument.UnitType ||
                width != this.labelDocument.Width ||
                height != this.labelDocument.Height ||
                numOfFractionalDigits != this.labelDocument.NumOfFractionalDigits)
            {
                PushState();

                //convert to pixels
                designCanvas.Width = UnitUtils.ToPixels(unit, width);
                this.labelDocument.Width = width;

                designCanvas.Height = UnitUtils.ToPixels (unit, height);
                this.labelDocument.Height = height;

                this.labelDocument.NumOfFractionalDigits = numOfFractionalDigits;

                // The grid and the elements are converted only when the unit really changes; the
                // check runs before UnitType is overwritten just below.
                if (unit != this.labelDocument.UnitType)
                {
                    // The old unit is still stored at this point, so the grid is converted from
                    // it; the conversion uses 96 DPI to match the canvas pixels.
                    this.GridSize = UnitUtils.ConvertUnit(this.labelDocument.UnitType, this.GridSize, unit, 96);
                    designCanvas.SetUnit(unit);
                    this.labelDocument.UnitType = unit;

                    LabelElement item;                    
                    foreach (UIElement ui in designCanvas.GetChildren())
                    {
                        item = (LabelElement)ui;
                        item.SetUnit(unit);
                        item.SetOrderIndex(this.labelDocument.NumOfFractionalDigits);

                        item.SetOriginX(this.labelDocument.Margin.Left);
                        item.SetOriginY(this.labelDocument.Margin.Top);

                        this.ApplyItemSpecificSettings(item);
                        //apply formatting                        
                        item.GetItem().ConvertToUnit(unit, -1);
                        item.GetItem().UnitType = unit;

                    }

                    this.OnSelectionChanged(EventArgs.Empty);
                    this.UpdateRulers();
                    this.RefreshSelection();
                }

                this.UpdateAdorners();
                // A state is pushed both before and after the change, so the change can be undone
                // as one step.
                this.PushState();
            }
        }

        

        /// <summary>
        /// Sets the label document associated to designer with new values.
        /// </summary>
        /// <param name="unit">The unit measurement used to be displayed in the designer.</param>
        /// <param name="width">The label width.</param>
        /// <param name="height">The label height.</param>
        /// <param name="numOfFractionalDigits">The number of fractional digits. Specify -1 for max number of digits.</param>
        /// <param name="gapLength">The distance (<paramref name="unit"/> units) between labels or marks.</param>
        /// <param name="markLength">The mark length (<paramref name="unit"/> units).</param>
        /// <param name="offsetLength">The offset length (<paramref name="unit"/> units).</param>
        /// <param name="labelsPerRow">The number of labels per row to print.</param>
        /// <param name="labelsHorizontalGapLength">The horizontal distance (<paramref name="unit"/> units) between labels when number of labels per row is greater or equal to 2.</param>
        /// <param name="isContinuous">When is <b><i>false</i></b>, indicates the printer to take note of mark and gap sizes. When is <b><i>true</i></b>, specifies to print on continuous roll media without considering mark or gap sizes.</param>
        /// <param name="sheetLabelsWidth">The width (<paramref name="unit"/> units) of each label contained in the sheet.</param>
        /// <param name="sheetLabelsHeight">The height (<paramref name="unit"/> units) of each label contained in the sheet.</param>
        /// <param name="sheetLabelsCount">The count of labels contained in the preprinted sheet.</param>
        /// <param name="sheetLabelsMargin">The margin of each label contained in the sheet.</param>
        /// <param name="designBackgroundImage">Specifies an image showing where items should be placed in the design surface. This normally is a printout of the whole sheet of preprinted media (<i>support only when printing with <see cref="ThermalLabel" /> and <see cref="ThermalPrinter" /> components</i>). </param>
        /// <param name="pages">Specifies the two preprinted pages where thermal items can be printed on.</param>
        /// <param name="margin">Specifies the space between the preprinted sheet of label media's border and label's 0x0 position. When set a negative value, items printed on the top or left side will be clipped, and the blank space on the bottom or right side will be ejected. To print without clipping items, you can increase the sheet of label media height or width to accommodate items inside the margin.</param>
        /// <param name="isDuplexDesign">Specifies if the printer uses label duplex (front-back) printing.</param>
        /// <param name="useDefaultMediaType">Specifies if the printer uses the printer's default media type.</param>
        /// <param name="dataFieldReplicates">Specifies a string containing a list of data fields names to replicate when working with Data Driven Print Jobs. For example: "Barcode;Name", meaning Barcode and Name data fields have to be replicated when printed onto the second label set that's why when using Duplex Design Mode, such data fields are locked for editing for back side items (the ones assigned to an underlying preprinted page).</param>
        /// <param name="shape">Specifies the shape of the label surface to be rendered.</param>
        public bool UpdateLabelDocument(UnitType unit, double width, double height, int numOfFractionalDigits, double gapLength, double markLength, double offsetLength, int labelsPerRow, double labelsHorizontalGapLength, bool isContinuous, double sheetLabelsWidth, double sheetLabelsHeight, int sheetLabelsCount, FrameThickness sheetLabelsMargin, string designBackgroundImage = "", System.Collections.ObjectModel.Collection<ThermalLabelPage> pages = null, FrameThickness margin = null, bool isDuplexDesign = false, bool useDefaultMediaType = false, string dataFieldReplicates = "", LabelShape? shape = null)
        {

            if (this.labelDocument != null)
            {
                UnitType oldUnitType = this.labelDocument.UnitType;
                FrameThickness oldMargin = this.labelDocument.Margin;

                if (
                    unit != this.labelDocument.UnitType ||
                    width != this.labelDocument.Width ||
                    height != this.labelDocument.Height ||
                    numOfFractionalDigits != this.labelDocument.NumOfFractionalDigits ||
                    gapLength != this.labelDocument.GapLength ||
                    offsetLength != this.labelDocument.OffsetLength ||
                    markLength != this.labelDocument.MarkLength ||
                    labelsPerRow != this.labelDocument.LabelsPerRow ||
                    labelsHorizontalGapLength != this.labelDocument.LabelsHorizontalGapLength ||
                    isContinuous != this.labelDocument.IsContinuous ||
                    isDuplexDesign != this.labelDocument.IsDuplexDesign ||
                    useDefaultMediaType != this.labelDocument.UseDefaultMediaType ||
                    dataFieldReplicates != this.labelDocument.DataFieldReplicates ||
                    sheetLabelsWidth != this.labelDocument.SheetLabelsWidth ||
                    sheetLabelsHeight != this.labelDocument.SheetLabelsHeight ||
                    sheetLabelsCount != this.labelDocument.SheetLabelsCount ||
                    sheetLabelsMargin != this.labelDocument.SheetLabelsMargin ||
                    (margin != null && margin != this.labelDocument.Margin) ||
                    designBackgroundImage != this.labelDocument.DesignBackgroundImage ||
                    (shape.HasValue && shape.Value != this.labelDocument.Shape) ||
                    pages != null)
                {
                    LabelElement item;
                    double x1 = 0, y1 = 0;
                    bool updateItemAndZoom = false;
                    bool isFrontPageMargin = false;
                    

                    // Duplex only counts as active with exactly two pages, both before and after
                    // the change; a duplex flag with any other page count is treated as off.
                    bool oldIsDuplexDesignVal = this.labelDocument.IsDuplexDesign && this.labelDocument.Pages.Count == 2;
                    bool newIsDuplexDesignVal = isDuplexDesign && pages != null && pages.Count == 2;

                    //enabling/disabling duplex mode
                    List<LabelElement> itemsToDelete = null;
                    // Turning duplex off removes back-side elements, so the handler gets a chance
                    // to cancel first. Active elements and elements that can contain children are
                    // never collected.
                    if (oldIsDuplexDesignVal && !newIsDuplexDesignVal)
                    {
                        itemsToDelete = new List<LabelElement>();
                        List<Item> thermalItemsToDelete = new List<Item>();

                        //collect items to delete
                        foreach (UIElement ui in designCanvas.GetChildren())
                        {
                            item = (LabelElement)ui;
                            if (item.IsActive())
                                continue;

                            if (!item.CanContainChildren() && item.GetDuplexSide() == DuplexSide.Back)
                            {
                                itemsToDelete.Add(item);
                                thermalItemsToDelete.Add(item.ToItemUnits(this.labelDocument.UnitType, this.labelDocument.NumOfFractionalDigits));
                            }
                        }

                        //raise event only if there are items to delete
                        if (thermalItemsToDelete.Count > 0)
                        {
                            BeforeDuplexDesignDisabledEventArgs e = new BeforeDuplexDesignDisabledEventArgs(thermalItemsToDelete);
                            this.OnBeforeDuplexDesignDisabled(e);
                            if (e.Cancel)
                                return false;
                        }

                    }

                    // The pre-change state is pushed here, after the cancel check, so a cancelled
                    // call leaves no history entry.
                    PushState();


                    // The margin is reset to zero before the resizing below; the real margin is
                    // applied again further down, either the new one or the saved old one.
                    Neodynamic.SDK.Printing.FrameThickness newMargin = new FrameThickness();
                    if (this.labelDocument.Margin != newMargin)
                        this.labelDocument.Margin = newMargin;


                    designCanvas.Width = UnitUtils.ToPixels(unit, width);
                    this.labelDocument.Width = width;

                    designCanvas.Height = UnitUtils.ToPixels(unit, height);
                    this.labelDocument.Height = height;

                    this.labelDocument.DesignBackgroundImage = designBackgroundImage;
                    
                    this.labelDocument.Pages = pages;
                    this.labelDocument.IsDuplexDesign = isDuplexDesign;
                        if (shape.HasValue)
                        this.labelDocument.Shape = shape.Value;
                    this.labelDocument.UseDefaultMediaType = useDefaultMediaType;
                    this.labelDocument.DataFieldReplicates = dataFieldReplicates;




                    // A null margin means keep the current margin; the old value saved at the
                    // start is restored because the margin was reset to zero above.
                    if (margin != null)
                    {
                        if (oldMargin != margin)
                        {
                            // The old margins are converted into the new unit so the difference is
                            // taken in a single unit. Example: an old left margin of 0.1 in,
                            // converted to mm (2.54), with a new left of 5 mm, gives x1 = 2.46 mm.
                            double oldMarginL = UnitUtils.ConvertUnit(oldUnitType, oldMargin.Left, unit, 96);
                            double oldMarginT = UnitUtils.ConvertUnit(oldUnitType, oldMargin.Top, unit, 96);
                            double oldMarginR = UnitUtils.ConvertUnit(oldUnitType, oldMargin.Right, unit, 96);
                            double oldMarginB = UnitUtils.ConvertUnit(oldUnitType, oldMargin.Bottom, unit, 96);


                            isFrontPageMargin = true;

                            // The margin change is mapped into view axes: with the view turned 90,
                            // 180 or 270 degrees, a different edge lies at the visual left or top
                            // and some shifts change sign, so elements move with the margin as
                            // seen on screen.
                            if (ViewRotation == Rotate.Rotate0)
                            {
                                x1 = margin.Left - oldMarginL;
                                y1 = margin.Top - oldMarginT;
                            }
                            else if (ViewRotation == Rotate.Rotate90)
                            {
                                x1 = (margin.Top - oldMarginT) * (-1);
                                y1 = margin.Right - oldMarginR;
                            }
                            else if (ViewRotation == Rotate.Rotate180)
                            {
                                x1 = (margin.Right - oldMarginR) * (-1);
                                y1 = (margin.Bottom - oldMarginB) * (-1);
                            }
                            else if (ViewRotation == Rotate.Rotate270)
                            {
                                x1 = margin.Left - oldMarginL;
                                y1 = (margin.Bottom - oldMarginB) * (-1);
                            }

                            this.labelDocument.Margin = margin;
                            updateItemAndZoom = true;

                            
                        }
                        else
                            this.labelDocument.Margin = margin;
                    }
                    else
                        this.labelDocument.Margin = oldMargin;


                    // Elements are also refreshed when only the unit changes, even if the margin
                    // stayed the same.
                    if (!updateItemAndZoom)
                        updateItemAndZoom = unit != oldUnitType;

                    this.labelDocument.UnitType = unit;
                    designCanvas.SetUnit(unit);


                    //disabling or enabling DualSide editing
                    bool duplexModeChanged = oldIsDuplexDesignVal != newIsDuplexDesignVal;
                    bool changeToActiveDuplexSide = false;
                    // Switching duplex on or off clears the selection and returns the editor to
                    // the front side; the side-change event is raised only when the side really
                    // switched.
                    if (duplexModeChanged)
                    {
                        selectedItemNames.Clear();
                        this.RefreshSelection();
                        this.SetSideForItems(newIsDuplexDesignVal, itemsToDelete);

                        if (this.duplexSide != DuplexSide.Front)
                        {
                            this.duplexSide = DuplexSide.Front;
                            changeToActiveDuplexSide = true;
                        }
                    }

                    // The preview is rendered after the pages, shape and margin are set and before
                    // the canvas size is updated, so both use the new page layout.
                    this.RenderLabelPreview();

                    if (duplexModeChanged)
                    {
                        this.ApplyCanvasSize();
                        this.UpdateLabelPosition();

                        foreach (UIElement ui in designCanvas.GetChildren())
                        {
                            item = (LabelElement)ui;
                            this.ApplySideVisibility(item);
                        }

                        this.UpdateRulers();

                        if (changeToActiveDuplexSide)
                            this.OnActiveDuplexSideChanged(EventArgs.Empty);

                        this.OnSelectionChanged(EventArgs.Empty);
                    }




                    this.labelDocument.NumOfFractionalDigits = numOfFractionalDigits;

                    this.labelDocument.GapLength = gapLength;
                    this.labelDocument.IsContinuous = isContinuous;
                    this.labelDocument.LabelsHorizontalGapLength = labelsHorizontalGapLength;
                    this.labelDocument.LabelsPerRow = labelsPerRow;
                    this.labelDocument.MarkLength = markLength;
                    this.labelDocument.OffsetLength = offsetLength;
                    this.labelDocument.SheetLabelsCount = sheetLabelsCount;
                    this.labelDocument.SheetLabelsMargin = sheetLabelsMargin;
                    this.labelDocument.SheetLabelsWidth = sheetLabelsWidth;
                    this.labelDocument.SheetLabelsHeight = sheetLabelsHeight;
                    


                    if (updateItemAndZoom)
                    {
                        // The grid size is converted from the old unit using 96 DPI, the same
                        // resolution as the canvas pixels, so the grid keeps its physical spacing.
                        this.GridSize = UnitUtils.ConvertUnit(oldUnitType, this.GridSize, unit, 96);

                        foreach (UIElement ui in designCanvas.GetChildren())
                        {
                            item = (LabelElement)ui;

                            item.SetUnit(this.labelDocument.UnitType);
                            item.SetOrderIndex(this.labelDocument.NumOfFractionalDigits);

                            item.SetOriginX(this.labelDocument.Margin.Left);
                            item.SetOriginY(this.labelDocument.Margin.Top);

                            this.ApplyItemSpecificSettings(item);

                            

                            //apply formatting                        
                            item.GetItem().ConvertToUnit(unit, -1);
                            item.GetItem().UnitType = unit;

                            //set position by update its left and top position with the same margin difference
                            if (isFrontPageMargin)
                            {
                                // x1 and y1 are in the new unit, which is already stored on the
                                // document, so the pixel conversion uses that unit. Line elements
                                // also move their end point so the whole line shifts rather than
                                // stretching.
                                item.SetTranslationX(item.GetTranslationX() + UnitUtils.ToPixels(this.labelDocument.UnitType, x1));
                                item.SetTranslationY(item.GetTranslationY() + UnitUtils.ToPixels(this.labelDocument.UnitType, y1));
                                if(item is LineElement)
                                {
                                    LineElement diLine = (LineElement)item;
                                    diLine.SetEndX(diLine.GetEndX() + UnitUtils.ToPixels(this.labelDocument.UnitType, x1));
                                    diLine.SetEndY(diLine.GetEndY() + UnitUtils.ToPixels(this.labelDocument.UnitType, y1));
                                }
                            }
                        }

                        this.OnSelectionChanged(EventArgs.Empty);
                        this.UpdateRulers();
                        this.RefreshSelection();
                    }

                    this.UpdateAdorners();
                    this.PushState();
                }

                // True means the document exists, whether or not anything changed; false means no
                // document is loaded or the duplex disable was cancelled.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sets the design label document to the new values of <paramref name="fromLabelDocument"/>.
        /// </summary>
        /// <param name="fromLabelDocument">The label document containing all information to update the design document.</param>

        public bool UpdateLabelDocument(LabelDocument fromLabelDocument)
        {
            if (fromLabelDocument is null)
                return false;

            bool updated = this.UpdateLabelDocument(fromLabelDocument.UnitType, fromLabelDocument.Width, fromLabelDocument.Height, fromLabelDocument.NumOfFractionalDigits, fromLabelDocument.GapLength, fromLabelDocument.MarkLength, fromLabelDocument.OffsetLength, fromLabelDocument.LabelsPerRow, fromLabelDocument.LabelsHorizontalGapLength, fromLabelDocument.IsContinuous, fromLabelDocument.SheetLabelsWidth, fromLabelDocument.SheetLabelsHeight, fromLabelDocument.SheetLabelsCount, fromLabelDocument.SheetLabelsMargin, fromLabelDocument.DesignBackgroundImage, fromLabelDocument.Pages, fromLabelDocument.Margin, fromLabelDocument.IsDuplexDesign, fromLabelDocument.UseDefaultMediaType, fromLabelDocument.DataFieldReplicates, fromLabelDocument.Shape);

            // Frame corners are redrawn only after an update that returned true.
            if (updated)
                this.UpdateFrameCorners();

            return updated;
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // While the user is dragging or resizing, change notifications closer together than
            // doubleClickInterval are dropped to throttle the event; at other times every change
            // is raised.
            if (this.IsUserTransformingSelection)
            {
                DateTime now = DateTime.UtcNow;
                if (now - this.lastClickTime < doubleClickInterval)
                    return;

                this.lastClickTime = now;
            }

            this.OnSelectionItemPropertyChanged(new SelectionItemPropertyChangedEventArgs(this.IsUserTransformingSelection));
        }

        /// <summary>Sets the current thermal item to the item (or items) of the selected elements</summary>
        private void RefreshCurrentSelection()
        {
            int count = this.selectedItemNames.Count;
            if (count == 0)
            {
                this.currentSelectionItem = null;
                return;
            }

            LabelElement item;
            // A single selection is exposed only if its item is editable; otherwise there is no
            // current selection item.
            if (count == 1)
            {
                item = this.FindItemByName(this.selectedItemNames[0]);
                if (item != null && item.GetItem() != null && item.GetItem().Editable)
                {
                    //convert its coordinates and sizes to the same unit of the Label Container
                    this.currentSelectionItem = item.ToItemUnits(this.labelDocument.UnitType, this.labelDocument.NumOfFractionalDigits);
                    return;
                }

                this.currentSelectionItem = null;
                return;
            }

            // With more than one selection, non-editable or missing items are skipped, so the list
            // can be shorter than selectedItemNames.
            MultipleSelectionItem multipleItem = new MultipleSelectionItem();
            for (int i = 0; i < count; i++)
            {
                item = this.FindItemByName(this.selectedItemNames[i]);
                if (item != null && item.GetItem() != null && item.GetItem().Editable)
                    multipleItem.Items.Add(item.ToItemUnits(this.labelDocument.UnitType, this.labelDocument.NumOfFractionalDigits));
            }

            this.currentSelectionItem = multipleItem;
        }

        /// <summary>Gets the selected item</summary>
        public Item CurrentSelection
        {
            get { return (Item)GetValue(CurrentSelectionProperty); }
        }

        private void SetCurrentSelectionValue(Item value)
        {
            SetValue(CurrentSelectionPropertyKey, value);
        }

        /// <summary>
        /// Applies any change made into the current items selected in design surface
        /// </summary>
        public void UpdateSelectionItemsProperties()
        {
            if (this.currentSelectionItem != null)
            {
                LabelElement dib = null;
                //check if it is a MultipleSelectionItem type, then update properties for each item
                if (this.currentSelectionItem is MultipleSelectionItem)
                {
                    int c = this.selectedItemNames.Count;
                    int j = 0;
                    for (int i = 0; i < c; i++)
                    {
                        dib = this.FindItemByName(this.selectedItemNames[i]);
                        if (dib != null && dib.GetItem() != null && dib.GetItem().Editable)
                        {
                            //apply formatting
                            dib.SetUnit(this.labelDocument.UnitType);
                            // Items are matched to the editable selected names in order, the same
                            // way the multiple selection was built.
                            dib.SetItem(((MultipleSelectionItem)this.currentSelectionItem).Items[j++]);
                            dib.RefreshDetails();
                            this.UpdateAdorner(dib);
                        }
                    }

                }
                else
                {
                    // A single current item is always applied to the first selected name.
                    dib = this.FindItemByName(this.selectedItemNames[0]);
                    if (dib != null)
                    {
                        //apply formatting
                        dib.SetUnit(this.labelDocument.UnitType);
                        dib.SetItem(this.currentSelectionItem);
                        dib.RefreshDetails();
                        this.UpdateAdorner(dib);


                    }
                }

                this.RefreshSelection();                
                this.UpdateRulers();
                this.QueueTrayRefresh();
                // The applied changes are pushed once, after all elements are refreshed, so they
                // undo as one step.
                this.PushState();
            }
        }



        /// <summary>
        /// Recalculates the selection area in the unit of the label document
        /// </summary>
        private void RecalculateSelectionArea()
        {
            // The selection bounds are in zoomed canvas pixels: the origin is subtracted, then the
            // zoom is divided out before converting. Example: at zoom 2, a bounds X of 300 with
            // origin 100 gives 100 px in document units.
            if (this.labelDocument != null)
                this.dragStartRect = new Rect(UnitUtils.PixelsToUnit((contentBounds.X - originX) / zoomFactor, this.labelDocument.UnitType),
                                                     UnitUtils.PixelsToUnit((contentBounds.Y - originY) / zoomFactor, this.labelDocument.UnitType),
                                                     UnitUtils.PixelsToUnit(this.contentBounds.Width / this.zoomFactor, this.labelDocument.UnitType),
                                                     UnitUtils.PixelsToUnit(this.contentBounds.Height / this.zoomFactor, this.labelDocument.UnitType));
            else
                this.dragStartRect = new Rect(0, 0, 0, 0);          
            
        }

        /// <summary>
        /// Gets the selected item's area
        /// </summary>
        public Rect CurrentSelectionArea
        {
            get { return (Rect)GetValue(CurrentSelectionAreaProperty); }
        }

        private void SetCurrentSelectionAreaValue(Rect value)
        {
            SetValue(CurrentSelectionAreaPropertyKey, value);
        }
    }
}
