/*
 * Handles zoom, moves the selection between editable elements, and rotates the design view. Zoom
 * scales the design surface and the horizontal rulers from the Zoom percentage. Rotating the view
 * starts from a snapshot made by CreateThermalLabel. RotateLabel rewrites that snapshot's size,
 * margin, pages and items for the new angle, and the new angle is stored in the read-only
 * ViewRotation property while ViewRotationChanged is raised. The result is then reloaded through
 * ApplyThermalLabel, which copies label settings into the shared labelDocument, resizes the canvas
 * and hands label items to the existing canvas elements in order, after which PushState is called.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Neodynamic.SDK.Printing;

namespace Neodynamic.Windows.WPF.ThermalLabelEditor
{
    /// <summary>
    /// The WPF User Control that represents a WPF thermal label editor component.
    /// </summary>
    public partial class ThermalLabelEditor : Grid
    {
        /// <summary>
        /// Converts the Zoom percentage into the factor cached in zoomFactor, e.g. Zoom 150 gives
        /// 1.5; when the factor has not changed nothing below runs, so repeated calls with the same
        /// Zoom do no work.
        /// </summary>
        private void ApplyZoom()
        {
            double newZoomLevel = Zoom / 100.0d;
            if (newZoomLevel != zoomFactor)
            {
                zoomFactor = newZoomLevel;

                // Both axes get the same factor so the surface scales without distortion;
                // afterwards the canvas size is reapplied and both the horizontal ruler and
                // padding get SetScale before RebuildTicks.
                surfaceTransform.ScaleX = zoomFactor;
                surfaceTransform.ScaleY = zoomFactor;

                ApplyCanvasSize();

                horizontalRuler.SetScale(zoomFactor);
                horizontalRuler.RebuildTicks();
                horizontalPadding.SetScale(zoomFactor);
                horizontalPadding.RebuildTicks();
            }
        }


        /// <summary>
        /// Moves the selection to the next editable element in canvas order, stepping by direction
        /// and wrapping around either end, and leaves that element as the only selection. Returns
        /// without changes when the canvas has no children or no LabelElement child holds an
        /// editable item.
        /// </summary>
        private void SelectAdjacentEditableItem(int direction)
        {
            int designElementsCount = designCanvas.GetChildren().Count;
            if (designElementsCount == 0) return;

            //first check if there is at least an editable design object
            //to prevent of a infinite loop
            bool atLeastOneObjectIsEditable = true;

            // This scan is what lets the endless loop below end: the flag stays true only when no
            // child is a LabelElement with an editable item, and in that case the method returns.
            for (int i = 0; i < designElementsCount; i++)
            {
                LabelElement designObject = designCanvas.GetChildren()[i] as LabelElement;
                if (designObject != null && designObject.GetItem() != null && designObject.GetItem().Editable)
                {
                    atLeastOneObjectIsEditable = false;
                    break;
                }
            }

            //if there's no editable design objects than abort
            if (atLeastOneObjectIsEditable) return;

            int i1;

            // With a single selection the search starts from that element's index; otherwise the
            // start is placed one step before the first index to visit, e.g. with 5 children and
            // direction +1 the start is 4 so the first step wraps to 0, and with direction -1 the
            // start is 0 so the first step wraps to 4.
            if (selectedItemNames.Count == 1)
            {
                //if there's only one design object selected
                i1 = IndexOfItemName(selectedItemNames[0]);
            }
            else
            {
                //but if there's more than one selected, or zero object selected then
                i1 = direction > 0 ? designElementsCount - 1 : 0;
            }


            // Each pass advances by direction and wraps past either end, e.g. from index 4 of 5
            // with +1 to index 0. The selection is cleared before every test, so while
            // non-editable elements are passed over nothing is selected, and RecordSelection is
            // called after each one.
            while (true)
            {
                i1 += direction;
                if (i1 > designElementsCount - 1) i1 = 0;
                if (i1 < 0) i1 = designElementsCount - 1;

                //Clear all selections and force this new design object to be selected
                selectedItemNames.Clear();

                // Only a LabelElement whose item is set and Editable can be chosen; its body name
                // becomes the sole selected name, OnSelectionChanged is invoked, and the selection
                // visuals and rulers are refreshed before returning.
                LabelElement designObject = designCanvas.GetChildren()[i1] as LabelElement;
                if (designObject != null && designObject.GetItem() != null && designObject.GetItem().Editable)
                {
                    //Force this new design object to be selected
                    selectedItemNames.Add(designObject.GetBodyName());

                    OnSelectionChanged(EventArgs.Empty);

                    RefreshSelection();

                    UpdateRulers();
                    return;
                }
                RecordSelection();
            }
        }

        /// <summary>
        /// Gets the rotation angle for viewing the label for design.
        /// </summary>
        public Rotate ViewRotation
        {
            // Outside code can only read this dependency property; it is written through
            // SetViewRotation with the property key.
            get { return (Rotate)GetValue(ViewRotationProperty); }
        }

        private void SetViewRotation(Rotate value)
        {
            // Writing through the DependencyPropertyKey is how WPF lets a read-only dependency
            // property be changed; RaiseViewRotationChanged is the caller that also notifies
            // subscribers.
            SetValue(ViewRotationPropertyKey, value);
        }


        //Expose our own events for subscribers
        public event EventHandler ViewRotationChanged
        {
            // Subscribers are kept in the rotationChangedHandler delegate field, which
            // RaiseViewRotationChanged invokes after the property value changes.
            add { rotationChangedHandler += value; }
            remove { rotationChangedHandler -= value; }
        }

        /// <summary>
        /// Writes the new angle first and only then invokes handlers with empty args, so a handler
        /// reading ViewRotation already sees the new value; with no subscribers only the property
        /// is set.
        /// </summary>
        private void RaiseViewRotationChanged(Rotate value)
        {
            //change the DP value
            SetViewRotation(value);

            //Fire the Changed event on our own, since DP doesn't provide a notification for us
            if (rotationChangedHandler != null)
                rotationChangedHandler(this, EventArgs.Empty);
        }


        /// <summary>
        /// Rotate the view by a specified rotation angle.
        /// </summary>
        /// <param name="viewRotation">the rotation angle.</param>
        public void RotateView(Rotate viewRotation)
        {
            // Nothing happens when the requested rotation equals the current one or when
            // CreateThermalLabel returns null.
            if (viewRotation != ViewRotation)
            {
                ThermalLabel thermalLabel = CreateThermalLabel();
                if (thermalLabel != null)
                {
                    //Rotate first, then raise the ViewRotation changed event
                    ThermalLabel rotatedLabel = RotateLabel(thermalLabel, ViewRotation, viewRotation);

                    // Must follow RotateLabel, because RotateLabel receives the current
                    // ViewRotation as its starting angle and this call replaces it with the target
                    // angle.
                    RaiseViewRotationChanged(viewRotation);

                    // The rotated label is loaded into the existing canvas elements, and PushState
                    // is called only once that load has finished.
                    ApplyThermalLabel(rotatedLabel);

                    PushState();
                }
            }
        }


        //Loads the specified ThermalLabel into this editor.
        private void ApplyThermalLabel(ThermalLabel label)
        {
            // Loads label into the canvas elements already present rather than creating new ones;
            // the child count read here bounds the item loop below.
            int designElementsCount = designCanvas.GetChildren().Count;

            thermalLabel = label;

            // Label size is converted from its unit to pixels; a width or height of zero or less
            // after conversion throws with a localized message before labelDocument or the canvas
            // is changed, though the thermalLabel field already holds the new label.
            double width = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(thermalLabel.UnitType, thermalLabel.Width);
            double height = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(thermalLabel.UnitType, thermalLabel.Height);

            if (width <= 0)
                throw new Exception(global::Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("labelWidthZero"));

            if (height <= 0)
                throw new Exception(global::Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("labelHeightZero"));

            //Create the label document first if needed
            if (labelDocument == null)
            {
                // The document is created on first load and passed to SetLabelDocumentValue; later
                // loads reuse it and only overwrite its properties.
                labelDocument = new Neodynamic.Windows.ThermalLabelEditor.LabelDocument();
                SetLabelDocumentValue(labelDocument);
            }

            // Page setup values, margin, design background and shape are copied property by
            // property from the label, followed by its pages.
            labelDocument.UnitType = thermalLabel.UnitType;
            labelDocument.Width = thermalLabel.Width;
            labelDocument.Height = thermalLabel.Height;
            labelDocument.GapLength = thermalLabel.GapLength;
            labelDocument.IsContinuous = thermalLabel.IsContinuous;
            labelDocument.LabelsHorizontalGapLength = thermalLabel.LabelsHorizontalGapLength;
            labelDocument.LabelsPerRow = thermalLabel.LabelsPerRow;
            labelDocument.MarkLength = thermalLabel.MarkLength;
            labelDocument.OffsetLength = thermalLabel.OffsetLength;
            labelDocument.PrintSpeed = thermalLabel.PrintSpeed;
            labelDocument.Darkness = thermalLabel.Darkness;
            labelDocument.CutAfterPrinting = thermalLabel.CutAfterPrinting;
            labelDocument.SheetLabelsCount = thermalLabel.SheetLabelsCount;
            labelDocument.SheetLabelsMargin = thermalLabel.SheetLabelsMargin;
            labelDocument.SheetLabelsWidth = thermalLabel.SheetLabelsWidth;
            labelDocument.SheetLabelsHeight = thermalLabel.SheetLabelsHeight;
            labelDocument.Margin = thermalLabel.Margin;
            labelDocument.DesignBackgroundImage = thermalLabel.DesignBackgroundImage;
            labelDocument.Shape = thermalLabel.Shape;

            labelDocument.Pages = thermalLabel.Pages;


            designCanvas.SetUnit(labelDocument.UnitType);

            UpdateRulers();

            // The canvas gets the label's pixel size without zoom; zoom is applied separately
            // through the scale on surfaceTransform.
            designCanvas.Width = width;
            designCanvas.Height = height;


            RenderLabelPreview();

            ApplyCanvasSize();
            UpdateLabelPosition();



            //Now load the items
            bool designMode = labelDocument.IsDuplexDesign && labelDocument.Pages.Count == 2;

            // designMode is true only for a duplex design with exactly two pages. u counts items
            // taken from label.Items, separately from i: the u-th qualifying element receives
            // label.Items[u], while elements that are not LabelElements, have no item, or are
            // active are skipped without taking an item.
            int u = 0;
            for (int i = 0; i < designElementsCount; i++)
            {
                // itemIndices maps the loop position to a canvas child index, so elements are
                // visited in that mapped order; it is indexed for every position below the child
                // count.
                LabelElement designObject = 
                    designCanvas.GetChildren()[itemIndices[i]] as LabelElement;

                if (designObject != null && designObject.GetItem() != null
                    && !designObject.IsActive())
                {
                    Item itemLoad = label.Items[u];

                    if (designMode)
                    {
                        //if design is in duplex and there are 2 pages, we need 
                        //to offset the item position by its page position
                        if (designObject.GetDuplexSide().HasValue)
                        {
                            // The duplex side value indexes label.Pages, and that page's X and Y
                            // are subtracted so the position becomes relative to its page, e.g. an
                            // item at X 5 on a page at X 3 becomes 2. The item object taken from
                            // label is changed in place.
                            ThermalLabelPage smallLabelPageToprint = label.Pages[(int)designObject.GetDuplexSide().Value];
                            itemLoad.X -= smallLabelPageToprint.X;
                            itemLoad.Y -= smallLabelPageToprint.Y;
                        }
                    }

                    // Each matched element gets its item, the label's left and top margin as its
                    // origin, refreshed details and its side visibility.
                    designObject.SetItem(itemLoad);

                    designObject.SetOriginX(labelDocument.Margin.Left);
                    designObject.SetOriginY(labelDocument.Margin.Top);

                    designObject.RefreshDetails();

                    ApplySideVisibility(designObject);	

                    u++;
                }
            }

            // After all items are placed, selection visuals and adorners are refreshed and a tray
            // refresh is queued.
            RefreshSelection();

            UpdateAdorners();

            QueueTrayRefresh();
        }


        /// <summary>
        /// Rotates the specified ThermalLabel object by a specified angle.
        /// </summary>
        /// <param name="thermalLabel">The thermal label to be rotated.</param>
        /// <param name="currentRotateView">The current rotation.</param>
        /// <param name="newRotateView">The new rotation.</param>
        /// <returns>A rotated copy of the ThermalLabel.</returns>
        public ThermalLabel RotateLabel(ThermalLabel thermalLabel, Rotate currentRotateView, Rotate newRotateView)
        {
            // A null label throws with a localized message; an unchanged rotation returns the
            // passed label itself, not a clone.
            if (thermalLabel == null)
                throw new Exception(global::Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("labelNull"));

            //Don't modify the view rotation 
            if (currentRotateView == newRotateView) return thermalLabel;



            //Rotate the whole design: Label's width and height, and every Label's Items (Design objects)		
            int rotateAngle = 0;

            // The table yields the clockwise turn from the current view to the new one, that is
            // new minus current wrapped into 0 to 270, e.g. Rotate270 to NoRotation is 90 and
            // Rotate90 to Rotate270 is 180. Pairs not listed leave rotateAngle at 0.
            if (currentRotateView == Rotate.NoRotation)
            {
                if (newRotateView == Rotate.Rotate90)
                {
                    rotateAngle = 90;
                }
                else if (newRotateView == Rotate.Rotate180)
                {
                    rotateAngle = 180;
                }
                else if (newRotateView == Rotate.Rotate270)
                {
                    rotateAngle = 270;
                }
            }
            else if (currentRotateView == Rotate.Rotate90)
            {
                if (newRotateView == Rotate.NoRotation)
                {
                    rotateAngle = 270;
                }
                else if (newRotateView == Rotate.Rotate180)
                {
                    rotateAngle = 90;
                }
                else if (newRotateView == Rotate.Rotate270)
                {
                    rotateAngle = 180;
                }
            }
            else if (currentRotateView == Rotate.Rotate180)
            {
                if (newRotateView == Rotate.NoRotation)
                {
                    rotateAngle = 180;
                }
                else if (newRotateView == Rotate.Rotate90)
                {
                    rotateAngle = 270;
                }
                else if (newRotateView == Rotate.Rotate270)
                {
                    rotateAngle = 90;
                }
            }
            else if (currentRotateView == Rotate.Rotate270)
            {
                if (newRotateView == Rotate.NoRotation)
                {
                    rotateAngle = 90;
                }
                else if (newRotateView == Rotate.Rotate90)
                {
                    rotateAngle = 180;
                }
                else if (newRotateView == Rotate.Rotate180)
                {
                    rotateAngle = 270;
                }
            }


            //Update Label Size and Margin
            RotateTransform retateTransform = new RotateTransform(rotateAngle);
            // Rotating the rectangle (0, 0, Width, Height) about the origin gives the new size and
            // a negative offset whose absolute value shifts rotated points back into positive
            // space. Positive WPF angles turn clockwise, so a 4 by 6 label at 90 gives bounds X
            // -6, Y 0, Width 6, Height 4 and tfRect (6, 0); at 180 it is (4, 6), at 270 (0, 4).
            Rect tfRect = retateTransform.TransformBounds(new Rect(0, 0, thermalLabel.Width, thermalLabel.Height));
            tfRect.X = Math.Abs(tfRect.X);
            tfRect.Y = Math.Abs(tfRect.Y);

            // The clone takes the rotated bounds as its size, so width and height swap for 90 and
            // 270 and stay for 180.
            ThermalLabel resultLabel = thermalLabel.Clone();

            resultLabel.Width = tfRect.Width;
            resultLabel.Height = tfRect.Height;
            FrameThickness newMargin = thermalLabel.Margin;

            // The four old margin sides are passed in an order shifted by one place per quarter
            // turn, so each value follows the edge it was on.
            if (rotateAngle == 90)
            {
                newMargin = new FrameThickness(thermalLabel.Margin.Bottom, thermalLabel.Margin.Left, thermalLabel.Margin.Top, thermalLabel.Margin.Right);
            }
            else if (rotateAngle == 180)
            {
                newMargin = new FrameThickness(thermalLabel.Margin.Right, thermalLabel.Margin.Bottom, thermalLabel.Margin.Left, thermalLabel.Margin.Top);
            }
            else if (rotateAngle == 270)
            {
                newMargin = new FrameThickness(thermalLabel.Margin.Top, thermalLabel.Margin.Right, thermalLabel.Margin.Bottom, thermalLabel.Margin.Left);
            }

            resultLabel.Margin = newMargin;


            //Update Pages
            double other3 = 0;
            // Scratch values shared by the page and item loops; the two appendix values are reset
            // at the start of every pass.
            double widthOtherAppendix = 0;
            double heightOtherAppendix = 0;
            Rect transformBounds = new Rect();
            Point p1 = new Point();
            Point p2 = new Point();

            foreach (ThermalLabelPage page in resultLabel.Pages)
            {
                widthOtherAppendix = 0;
                heightOtherAppendix = 0;

                
                // Each page is moved by rotating the corner that becomes its top-left after the
                // turn: bottom-left for 90, bottom-right for 180, top-right for 270, then adding
                // tfRect. For a 4 by 6 label at 90 and a 1 by 1 page at (1, 2): p1 is (1, 3),
                // rotated to (-3, 1), plus (6, 0) gives (3, 1).
                if (rotateAngle == 90 || rotateAngle == 180)
                {
                    heightOtherAppendix = page.Height;
                }

                if (rotateAngle == 270 || rotateAngle == 180)
                {
                    widthOtherAppendix = page.Width;
                }

                p1 = new Point(page.X + widthOtherAppendix, page.Y + heightOtherAppendix);
                p2 = retateTransform.Transform(p1);

                page.X = tfRect.X + p2.X;
                page.Y = tfRect.Y + p2.Y;

                // Quarter turns swap the page's width and height; a half turn keeps them.
                if (rotateAngle == 90 || rotateAngle == 270)
                {
                    other3 = page.Width;
                    page.Width = page.Height;
                    page.Height = other3;
                }
            }


            //Update Items
            foreach (Item otherNdObject in resultLabel.Items)
            {
                // Only these item types are moved and re-angled; items of any other type keep
                // their position and properties.
                if (otherNdObject is RectangleShapeItem || 
                otherNdObject is EllipseShapeItem || 
                otherNdObject is TextItem || 
                otherNdObject is BarcodeItem || 
                otherNdObject is ImageItem ||
                otherNdObject is LineShapeItem ||
                otherNdObject is TableShapeItem ||
                otherNdObject is RepeaterItem)
                {
                    double width2 = 0;
                    double height2 = 0;
                    // Width, height and the item's own angle are read per type through casts; a
                    // line is treated as angle 0 here.
                    int previousRotationAngle2 = 0;

                    if (otherNdObject is RectangleShapeItem)
                    {
                        width2 = ((RectangleShapeItem)otherNdObject).Width;
                        height2 = ((RectangleShapeItem)otherNdObject).Height;
                        previousRotationAngle2 = ((RectangleShapeItem)otherNdObject).RotationAngle;
                    }
                    else if (otherNdObject is EllipseShapeItem)
                    {
                        width2 = ((EllipseShapeItem)otherNdObject).Width;
                        height2 = ((EllipseShapeItem)otherNdObject).Height;
                        previousRotationAngle2 = ((EllipseShapeItem)otherNdObject).RotationAngle;
                    }
                    else if (otherNdObject is TextItem)
                    {
                        width2 = ((TextItem)otherNdObject).Width;
                        height2 = ((TextItem)otherNdObject).Height;
                        previousRotationAngle2 = ((TextItem)otherNdObject).RotationAngle;
                    }
                    else if (otherNdObject is BarcodeItem)
                    {
                        width2 = ((BarcodeItem)otherNdObject).Width;
                        height2 = ((BarcodeItem)otherNdObject).Height;  
                        previousRotationAngle2 = ((BarcodeItem)otherNdObject).RotationAngle;
                    }
                    else if (otherNdObject is ImageItem)
                    {
                        width2 = ((ImageItem)otherNdObject).Width;
                        height2 = ((ImageItem)otherNdObject).Height;
                        previousRotationAngle2 = ((ImageItem)otherNdObject).RotationAngle;
                    }
                    else if (otherNdObject is LineShapeItem)
                    {
                        width2 = ((LineShapeItem)otherNdObject).Width;
                        height2 = ((LineShapeItem)otherNdObject).Height;  

                        //LineShapeItem doesn't have RotationAngle property, so we need to
                        //flip the width and height
                        //Note: we deal with flip Width and Height later

                        previousRotationAngle2 = 0;
                    }
                    else if (otherNdObject is TableShapeItem)
                    {
                        width2 = ((TableShapeItem)otherNdObject).Width;
                        height2 = ((TableShapeItem)otherNdObject).Height;
                        previousRotationAngle2 = ((TableShapeItem)otherNdObject).RotationAngle;
                    }  
                    else if (otherNdObject is RepeaterItem)
                    {
                        width2 = ((RepeaterItem)otherNdObject).Width;
                        height2 = ((RepeaterItem)otherNdObject).Height;
                        previousRotationAngle2 = ((RepeaterItem)otherNdObject).RotationAngle;
                    }  


                    // The bounding box returned by RotationMath.GetRotatedBounds for the item's
                    // own angle, not its raw size, supplies the corner offsets, using the same
                    // corner rule as for pages.
                    transformBounds = RotationMath.GetRotatedBounds(new Rect(otherNdObject.X, otherNdObject.Y, width2, height2), previousRotationAngle2);

                    
                    widthOtherAppendix = 0;
                    heightOtherAppendix = 0;

                    if (rotateAngle == 90 || rotateAngle == 180)
                    {
                        heightOtherAppendix = transformBounds.Height;
                    }

                    if (rotateAngle == 270 || rotateAngle == 180)
                    {
                        widthOtherAppendix = transformBounds.Width;
                    }

                    // Rotating that corner and adding tfRect gives the item's new top-left,
                    // exactly as for pages.
                    p1 = new Point(otherNdObject.X + widthOtherAppendix, otherNdObject.Y + heightOtherAppendix);
                    p2 = retateTransform.Transform(p1);

                    otherNdObject.X = tfRect.X + p2.X;
                    otherNdObject.Y = tfRect.Y + p2.Y;

                    // The position is then reduced by sides of the new margin chosen per
                    // transition, e.g. NoRotation to Rotate90 subtracts the new top margin from X,
                    // and Rotate180 to NoRotation subtracts the new left from X and the new top
                    // from Y.
                    if (currentRotateView == Rotate.NoRotation)
                    {
                        if (newRotateView == Rotate.Rotate90)
                        {
                            otherNdObject.X -= newMargin.Top;
                        }
                        else if (newRotateView == Rotate.Rotate180)
                        {
                            otherNdObject.X -= newMargin.Right;
                            otherNdObject.Y -= newMargin.Bottom;
                        }
                        else if (newRotateView == Rotate.Rotate270)
                        {
                            otherNdObject.Y -= newMargin.Bottom;
                        }
                    }
                    else if (currentRotateView == Rotate.Rotate90)
                    {
                        if (newRotateView == Rotate.NoRotation)
                        {
                            otherNdObject.Y -= newMargin.Top;
                        }
                        else if (newRotateView == Rotate.Rotate180)
                        {
                            otherNdObject.X -= newMargin.Right;
                        }
                        else if (newRotateView == Rotate.Rotate270)
                        {
                            otherNdObject.X -= newMargin.Left;
                            otherNdObject.Y -= newMargin.Bottom;
                        }
                    }
                    else if (currentRotateView == Rotate.Rotate180)
                    {
                        if (newRotateView == Rotate.NoRotation)
                        {
                            otherNdObject.X -= newMargin.Left;
                            otherNdObject.Y -= newMargin.Top;
                        }
                        else if (newRotateView == Rotate.Rotate90)
                        {
                            otherNdObject.Y -= newMargin.Top;
                        }
                        else if (newRotateView == Rotate.Rotate270)
                        {
                            otherNdObject.X -= newMargin.Left;
                        }
                    }
                    else if (currentRotateView == Rotate.Rotate270)
                    {
                        if (newRotateView == Rotate.NoRotation)
                        {
                            otherNdObject.X -= newMargin.Left;
                        }
                        else if (newRotateView == Rotate.Rotate90)
                        {
                            otherNdObject.X -= newMargin.Right;
                            otherNdObject.Y -= newMargin.Top;
                        }
                        else if (newRotateView == Rotate.Rotate180)
                        {
                            otherNdObject.Y -= newMargin.Bottom;
                        }
                    }


                    // Each item's own angle is advanced by the view turn through NormalizeAngle,
                    // e.g. a text item at 270 turned by 180 ends at 90.
                    if (otherNdObject is RectangleShapeItem)
                    {
                        ((RectangleShapeItem)otherNdObject).RotationAngle = NormalizeAngle(((RectangleShapeItem)otherNdObject).RotationAngle, rotateAngle);
                    }
                    else if (otherNdObject is EllipseShapeItem)
                    {
                        ((EllipseShapeItem)otherNdObject).RotationAngle = NormalizeAngle(((EllipseShapeItem)otherNdObject).RotationAngle, rotateAngle);
                    }
                    else if (otherNdObject is TextItem)
                    {
                        ((TextItem)otherNdObject).RotationAngle = NormalizeAngle(((TextItem)otherNdObject).RotationAngle, rotateAngle); 
                    }
                    else if (otherNdObject is BarcodeItem)
                    {
                        ((BarcodeItem)otherNdObject).RotationAngle = NormalizeAngle(((BarcodeItem)otherNdObject).RotationAngle, rotateAngle); 
                    }
                    else if (otherNdObject is ImageItem)
                    {
                        ((ImageItem)otherNdObject).RotationAngle = NormalizeAngle(((ImageItem)otherNdObject).RotationAngle, rotateAngle); 
                    }
                    else if (otherNdObject is LineShapeItem)
                    {
                        //flip Line's width and height unless it is turned upside down
                        width2 = ((LineShapeItem)otherNdObject).Width;
                        height2 = ((LineShapeItem)otherNdObject).Height;
                        ((LineShapeItem)otherNdObject).Width = rotateAngle == 180 ? width2 : height2;
                        ((LineShapeItem)otherNdObject).Height = rotateAngle == 180 ? height2 : width2;

                        //flip Line orientation
                        if(rotateAngle != 180)
                        {
                            // A quarter turn swaps horizontal with vertical and back slash with
                            // forward slash, since it maps each diagonal onto the other; a half
                            // turn keeps the orientation.
                            if(((LineShapeItem)otherNdObject).Orientation == LineOrientation.Horizontal)
                            {
                                ((LineShapeItem)otherNdObject).Orientation = LineOrientation.Vertical;
                            }
                            else if(((LineShapeItem)otherNdObject).Orientation == LineOrientation.Vertical)
                            {
                                ((LineShapeItem)otherNdObject).Orientation = LineOrientation.Horizontal;
                            }
                            else if(((LineShapeItem)otherNdObject).Orientation == LineOrientation.BackSlash)
                            {
                                ((LineShapeItem)otherNdObject).Orientation = LineOrientation.ForwardSlash;
                            }
                            else if(((LineShapeItem)otherNdObject).Orientation == LineOrientation.ForwardSlash)
                            {
                                ((LineShapeItem)otherNdObject).Orientation = LineOrientation.BackSlash;
                            }
                        }
                    }
                    else if (otherNdObject is TableShapeItem)
                    {
                        ((TableShapeItem)otherNdObject).RotationAngle = NormalizeAngle(((TableShapeItem)otherNdObject).RotationAngle, rotateAngle); 
                    }
                    else if (otherNdObject is RepeaterItem)
                    {
                        ((RepeaterItem)otherNdObject).RotationAngle = NormalizeAngle(((RepeaterItem)otherNdObject).RotationAngle, rotateAngle); 
                    }
                }
            }



            // The pages and items edited above are those reached through resultLabel, the clone
            // made earlier.
            return resultLabel;
        }

        //Return proper angle rotation of the transformed object
        private int NormalizeAngle(int originalRotationAngle, int viewAngleRotation)
        {
            // Adds the view turn to the item's angle and wraps once into 0 to 359: 270 plus 180
            // gives 450, returned as 90. With an original angle of 0 to 359 and a view angle of 0
            // to 270 the sum is at most 629, so one correction is enough.
            int resultAngle = originalRotationAngle + viewAngleRotation;

            if (resultAngle >= 360)
            {
                return resultAngle - 360;
            }

            if (resultAngle < 0)
            {
                return resultAngle + 360;
            }

            return resultAngle;
        }
    }
}
