/*
 * Snaps selected label items to the edges and centres of other items on the design canvas, and
 * handles a mouse press on that canvas. ComputeSnapAlignment scans the unselected, unlocked,
 * visible, non-container elements and picks the closest alignment on each axis within a
 * zoom-scaled distance. UpdateSnapGuides uses that result to show and place the guide lines,
 * SnapPosition uses it to shift a proposed position, and SnapSelectedItemsToItems turns it into
 * one offset applied to every movable selected item. OnCanvasMouseDown records where a drag
 * starts. It then creates an element for the active tool, starts a move or handle drag on the
 * selection, or clears the selection and starts a rubber-band selection. All of these share
 * selectedItemNames, zoomFactor, designCanvas and the drag fields.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows.Ink;
using System.ComponentModel;
using System.Xml.Serialization;
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.ThermalLabelEditor;

namespace Neodynamic.Windows.WPF.ThermalLabelEditor
{
    public partial class ThermalLabelEditor : Grid
    {
        /// <summary>
        /// Returns true when either axis snapped. newLeft/newTop are the snapped top-left of
        /// selectedItemRect, and guideXStart/guideYStart are the canvas coordinates of the matched
        /// edge or centre line. The X and Y axes are resolved independently, so one can snap while
        /// the other doesn't.
        /// </summary>
        private Boolean ComputeSnapAlignment(System.Windows.Rect selectedItemRect, out double newLeft, out double newTop, out double guideXStart, out double guideYStart, out bool showGuideX, out bool showGuideY)
        {
            // An axis that finds no match keeps the rectangle's own coordinate, and its guide
            // position stays 0.
            newLeft = selectedItemRect.Left;
            newTop = selectedItemRect.Top;
            guideXStart = 0;
            guideYStart = 0;

            // The threshold is 6 screen pixels converted to canvas units: at zoom 2 it is 3 units,
            // at zoom 0.5 it is 12. A zoom of zero or less falls back to 6 and avoids dividing by
            // zero.
            double snapDistance = this.zoomFactor > 0 ? 6d / this.zoomFactor : 6d;

            showGuideX = false;
            showGuideY = false;
            // Best distance found so far on each axis. Starting at MaxValue lets the first
            // candidate under the threshold win. Later candidates replace it only when strictly
            // closer, so on a tie the earlier element, or the earlier check in the order centre,
            // left, right, left-to-right, right-to-left, is kept.
            double diffGuideX = double.MaxValue;
            double diffGuideY = double.MaxValue;

            Rect itemRect = new Rect();
            double baseLeft; //content item
            double baseTop;  //content item
            double baseWidth;    //content item
            double baseHeight;   //content item

            foreach (LabelElement content in designCanvas.GetChildren())
            {
                //skip selected items
                if (selectedItemNames.Contains(content.GetBodyName())) continue;

                // Locked items are never snap targets; an element whose item is null passes this
                // check.
                if (content.GetItem() != null && content.GetItem().Locked) continue;

                // Hidden elements and elements that can contain children are not snap targets
                // either.
                if (content.Visibility != Visibility.Visible || content.CanContainChildren()) continue;

                baseLeft = content.GetTranslationX();
                baseTop = content.GetTranslationY();
                baseWidth = content.ActualWidth;
                baseHeight = content.ActualHeight;

                // Default bounds come from the element's translation and its rendered size.
                itemRect = new Rect(baseLeft, baseTop, baseWidth, baseHeight);

                if (content is LineElement)
                {
                    LineElement tLine = (LineElement)content;
                    // Line bounds come from the start and end points, using Min and Abs so width
                    // and height are never negative. For example, start (50,10) and end (20,40)
                    // give Rect(20,10,30,30).
                    itemRect = new Rect(Math.Min(tLine.GetTranslationX(), tLine.GetEndX()), Math.Min(tLine.GetTranslationY(), tLine.GetEndY()), Math.Abs(tLine.GetEndX() - tLine.GetTranslationX()), Math.Abs(tLine.GetEndY() - tLine.GetTranslationY()));
                }
                else if (content.GetRotationAngle() != 0)
                {
                    // A rotated element is compared by the axis-aligned bounds of its rotated
                    // rectangle, not by its unrotated box.
                    itemRect = RotationMath.GetRotatedBounds(new Rect(baseLeft, baseTop, baseWidth, baseHeight), content.GetRotationAngle());
                }

                //Middle V
                double diff = Math.Abs(selectedItemRect.Left + selectedItemRect.Width / 2 - (itemRect.Left + itemRect.Width / 2));
                // Centre-to-centre on X. Example: a selection at Left 10 with Width 20 has centre
                // 20, and a target at Left 0 with Width 41 has centre 20.5. The distance is 0.5,
                // so newLeft = 20.5 - 10 = 10.5 and the guide sits at 20.5.
                if (diff < snapDistance && diff < diffGuideX)
                {
                    diffGuideX = diff;
                    newLeft = itemRect.Left + itemRect.Width / 2 - selectedItemRect.Width / 2;

                    guideXStart = itemRect.Left + itemRect.Width / 2;
                    showGuideX = true;
                }
                //Left to Left
                diff = Math.Abs(selectedItemRect.Left - itemRect.Left);
                // Aligns both left edges; the guide is drawn on the target's left edge.
                if (diff < snapDistance && diff < diffGuideX)
                {
                    diffGuideX = diff;
                    newLeft = itemRect.Left;

                    guideXStart = itemRect.Left;
                    showGuideX = true;
                }
                //Right to Right
                diff = Math.Abs(selectedItemRect.Right - itemRect.Right);
                // Chooses newLeft so that the selection's right edge lands exactly on the target's
                // right edge.
                if (diff < snapDistance && diff < diffGuideX)
                {
                    diffGuideX = diff;
                    newLeft = itemRect.Right - selectedItemRect.Width;

                    guideXStart = itemRect.Right;
                    showGuideX = true;
                }
                //Left selected to Right Item
                diff = Math.Abs(selectedItemRect.Left - itemRect.Right);
                // Places the selection just to the right of the target, with its left edge
                // touching the target's right edge.
                if (diff < snapDistance && diff < diffGuideX)
                {
                    diffGuideX = diff;
                    newLeft = itemRect.Right;

                    guideXStart = itemRect.Right;
                    showGuideX = true;
                }
                //Right selected to Left Item
                diff = Math.Abs(selectedItemRect.Right - itemRect.Left);
                // Places the selection just to the left of the target, with its right edge
                // touching the target's left edge.
                if (diff < snapDistance && diff < diffGuideX)
                {
                    diffGuideX = diff;
                    newLeft = itemRect.Left - selectedItemRect.Width;

                    guideXStart = itemRect.Left;
                    showGuideX = true;
                }

                //Middle H
                diff = Math.Abs(selectedItemRect.Top + selectedItemRect.Height / 2 - (itemRect.Top + itemRect.Height / 2));
                // The Y checks mirror the X checks in the same order, starting with
                // centre-to-centre, and keep their own best distance in diffGuideY.
                if (diff < snapDistance && diff < diffGuideY)
                {
                    diffGuideY = diff;
                    newTop = itemRect.Top + itemRect.Height / 2 - selectedItemRect.Height / 2;

                    guideYStart = itemRect.Top + itemRect.Height / 2;
                    showGuideY = true;
                }
                //Top to Top
                diff = Math.Abs(selectedItemRect.Top - itemRect.Top);
                if (diff < snapDistance && diff < diffGuideY)
                {
                    diffGuideY = diff;
                    newTop = itemRect.Top;

                    guideYStart = itemRect.Top;
                    showGuideY = true;
                }
                //Bottom to Bottom
                diff = Math.Abs(selectedItemRect.Bottom - itemRect.Bottom);
                // Aligns the bottom edges by moving the top to target Bottom minus the selection's
                // height.
                if (diff < snapDistance && diff < diffGuideY)
                {
                    diffGuideY = diff;
                    newTop = itemRect.Bottom - selectedItemRect.Height;

                    guideYStart = itemRect.Bottom;
                    showGuideY = true;
                }
                //Top selected to Bottom Item
                diff = Math.Abs(selectedItemRect.Top - itemRect.Bottom);
                // Stacks the selection directly below the target.
                if (diff < snapDistance && diff < diffGuideY)
                {
                    diffGuideY = diff;
                    newTop = itemRect.Bottom;

                    guideYStart = itemRect.Bottom;
                    showGuideY = true;
                }
                //Bottom selected to Top Item
                diff = Math.Abs(selectedItemRect.Bottom - itemRect.Top);
                // Stacks the selection directly above the target.
                if (diff < snapDistance && diff < diffGuideY)
                {
                    diffGuideY = diff;
                    newTop = itemRect.Top - selectedItemRect.Height;

                    guideYStart = itemRect.Top;
                    showGuideY = true;
                }
            }

            // Both flags are already final, so the non-short-circuit OR gives the same result as
            // ||.
            return (showGuideX | showGuideY);
        }

        /// <summary>
        /// Takes the proposed position of the selection being dragged, gets the selection bounds at
        /// that position and shows or hides the two guide lines. It only displays guides and never
        /// moves items.
        /// </summary>
        private void UpdateSnapGuides(double pLeft, double pTop)
        {
            System.Windows.Rect tSelectionRect = new System.Windows.Rect();
            // When no selection bounds are available, both guides are hidden.
            if (TryGetSelectionBounds(pLeft, pTop, out tSelectionRect))
            {
                double newLeft;
                double newTop;
                double diffLineX;
                double diffLineY;

                bool showLineX;
                bool showLineY;


                // The boolean return value isn't used here, because the two show flags carry the
                // same information per axis.
                ComputeSnapAlignment(tSelectionRect, out newLeft, out newTop, out diffLineX, out diffLineY, out showLineX, out showLineY);

                this.designCanvas.GetVerticalLine().Visibility = showLineX ? Visibility.Visible : Visibility.Hidden;
                // The position is set even when the line is hidden; in that case it is 0.
                this.designCanvas.SetVerticalLinePosition(diffLineX);
                this.designCanvas.GetHorizontalLine().Visibility = showLineY ? Visibility.Visible : Visibility.Hidden;
                this.designCanvas.SetHorizontalLinePosition(diffLineY);
            }
            else
            {
                this.designCanvas.GetVerticalLine().Visibility = Visibility.Hidden;
                this.designCanvas.GetHorizontalLine().Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Replaces left/top with a snapped position and keeps the offset between the passed point
        /// and the selection bounds. For example, left 100 with bounds.Left 95 gives diffLeft 5; if
        /// the bounds snap to 97, left becomes 102.
        /// </summary>
        private void SnapPosition(ref double left, ref double top)
        {
            System.Windows.Rect tSelectionRect = new System.Windows.Rect();
            if (TryGetSelectionBounds(left, top, out tSelectionRect))
            {
                double diffLeft = left - tSelectionRect.Left;
                double diffTop = top - tSelectionRect.Top;

                double newLeft;
                double newTop;
                double diffLineX;
                double diffLineY;

                bool showLineX;
                bool showLineY;


                ComputeSnapAlignment(tSelectionRect, out newLeft, out newTop, out diffLineX, out diffLineY, out showLineX, out showLineY);


                // Each axis is overwritten only when it snapped; otherwise the caller's value is
                // returned unchanged.
                if (showLineX)
                {
                    left = newLeft + diffLeft;
                }
                if (showLineY)
                {
                    top = newTop + diffTop;
                }
            }
        }

        /// <summary>
        /// Computes one snap offset for the current selection and adds it to every movable selected
        /// item, so the items keep their relative layout.
        /// </summary>
        private void SnapSelectedItemsToItems()
        {
            LabelElement tItem;

            double left;
            double top;

            // With a single selection the reference point is that item's own translation. With
            // several items it is the top-left of the visible selection bounds.
            if (selectedItemNames.Count == 1)
            {
                tItem = FindItemByName(selectedItemNames[0]);
                // If the single name no longer resolves to an element, nothing moves.
                if (tItem == null) return;

                left = tItem.GetTranslationX();
                top = tItem.GetTranslationY();

                SnapPosition(ref left, ref top);

                // Turns the snapped position back into a delta: 0 means that axis didn't snap.
                left -= tItem.GetTranslationX();
                top -= tItem.GetTranslationY();

            }
            else
            {
                System.Windows.Rect tSelectionRect = GetVisibleSelectionBounds();
                left = tSelectionRect.X;
                top = tSelectionRect.Y;

                SnapPosition(ref left, ref top);

                left -= tSelectionRect.X;
                top -= tSelectionRect.Y;
            }
            // When neither axis snapped, nothing is moved and documentModified is left as it was.
            if (left == 0 && top == 0)
                return;

            foreach (string cName in selectedItemNames)
            {
                tItem = FindItemByName(cName);
                // Containers and items that are locked or not editable stay where they are, even
                // though they helped define the selection bounds.
                if (tItem != null && !tItem.CanContainChildren() && (!tItem.GetItem().Locked && tItem.GetItem().Editable))
                {
                    tItem.SetTranslationX(tItem.GetTranslationX() + left);
                    tItem.SetTranslationY(tItem.GetTranslationY() + top);

                    //if it's a line, its end point has to be moved also
                    if (tItem is LineElement)
                    {
                        // A line's end point gets the same delta as its start, so the line is
                        // moved rather than stretched.
                        LineElement tLine = (LineElement)tItem;
                        tLine.SetEndX(tLine.GetEndX() + left);
                        tLine.SetEndY(tLine.GetEndY() + top);
                    }

                    // The document is marked modified only if at least one item actually moved.
                    this.documentModified = true;
                }
            }
        }


        void OnCanvasMouseDown(object sender, MouseButtonEventArgs e)
        {
            // referencePoint is in designCanvas coordinates. dragStartPoint is in this control's
            // coordinates plus the scroll offsets, so it stays fixed in scrolled content space
            // while the view scrolls.
            this.referencePoint = e.GetPosition(designCanvas);
            this.dragStartPoint = e.GetPosition(this);
            this.dragStartPoint.X = this.dragStartPoint.X + this.scrollViewer.HorizontalOffset;
            this.dragStartPoint.Y = this.dragStartPoint.Y + this.scrollViewer.VerticalOffset;

            this.dragThresholdReached = false;
            // Keeps a second copy of the start point, so later code can change dragStartPoint and
            // still have the original.
            this.dragStartPoint2 = this.dragStartPoint;

            this.activeHandleName = null;


            // The left button means a pointer press and the right button means a drag start. Both
            // can be true, and if neither is pressed nothing else happens.
            this.isPointerDown = e.LeftButton == MouseButtonState.Pressed;
            this.isDragStarted = e.RightButton == MouseButtonState.Pressed;

            if (this.isPointerDown || this.isDragStarted)
            {

                // An item is created only when a tool other than Pointer is active and a document
                // is loaded; a right-button-only press does nothing on this path.
                if (this.activeTool != EditorTool.Pointer && this.labelDocument != null)
                {
                    if (isPointerDown) //user can only create new items with the left button
                    {
                        // Throws when there is no template to clone for the new item.
                        if (this.itemTemplate == null) throw new System.Exception("Selected Item Type not available!");

                        //Destination type must match Source type
                        if ((this.activeTool == EditorTool.Barcode && !(this.itemTemplate is BarcodeItem)) ||
                            (this.activeTool == EditorTool.Ellipse && !(this.itemTemplate is EllipseShapeItem)) ||
                            (this.activeTool == EditorTool.Image && !(this.itemTemplate is ImageItem)) ||
                            (this.activeTool == EditorTool.Line && !(this.itemTemplate is LineShapeItem)) ||
                            (this.activeTool == EditorTool.Literal && !(this.itemTemplate is LiteralItem)) ||
                            (this.activeTool == EditorTool.Rectangle && !(this.itemTemplate is RectangleShapeItem)) ||
                            ((this.activeTool == EditorTool.Text && !(this.itemTemplate is TextItem)) &&
                            (this.activeTool == EditorTool.RFIDTag && !(this.itemTemplate is RFIDTagItem)) &&
                            (this.activeTool == EditorTool.Table && !(this.itemTemplate is TableShapeItem)) &&
                            (this.activeTool == EditorTool.Repeater && !(this.itemTemplate is RepeaterItem))))
                            throw new System.Exception("Selected Item Type is incompatible!");


                        this.Cursor = System.Windows.Input.Cursors.Cross;
                        
                        //deselect shapes before adding new one
                        this.StopOtherTextEditing(string.Empty);
                        // Creating an item first clears the current selection and hides the
                        // selection tracker.
                        this.selectedItemNames.Clear();
                        this.selectionTracker.HideAllElements();
                        

                        // Converts the press point to unscaled label coordinates. For example, X
                        // 250 with originX 50 and zoom 2 gives 100.
                        double cLeft = (this.dragStartPoint.X - originX) / zoomFactor;
                        double cTop = (this.dragStartPoint.Y - originY) / zoomFactor;

                        //snap to grid?
                        if (SnapToGrid)
                        {
                            // Rounds to the nearest multiple of the grid size in pixels, with
                            // halves rounding away from zero. For example, with a 10 px grid, 25
                            // becomes 30 and 24 becomes 20.
                            cLeft = Math.Round((cLeft / UnitUtils.ToPixels(labelDocument.UnitType, GridSize)), 0, MidpointRounding.AwayFromZero) * UnitUtils.ToPixels(labelDocument.UnitType, GridSize);
                            cTop = Math.Round((cTop / UnitUtils.ToPixels(labelDocument.UnitType, GridSize)), 0, MidpointRounding.AwayFromZero) * UnitUtils.ToPixels(labelDocument.UnitType, GridSize);
                        }



                        // The element class is chosen by the active tool; any tool not listed
                        // leaves this null and nothing is created.
                        LabelElement tContentItem = null;

                        if (this.activeTool == EditorTool.Rectangle)
                            tContentItem = new RectangleShapeElement();
                        else if (this.activeTool == EditorTool.Ellipse)
                            tContentItem = new EllipseItemControl();
                        else if (this.activeTool == EditorTool.Text)
                        {
                            tContentItem = new TextItemEditor();
                            ((TextItemEditor)tContentItem).isEditEnabled = this.TextItemEditModeEnabled;

                            // isSnapping is set only when a text element is created.
                            this.isSnapping = true;
                        }
                        else if (this.activeTool == EditorTool.Line)
                            tContentItem = new LineElement();
                        else if (this.activeTool == EditorTool.Image)
                        {
                            tContentItem = new ImageItemView();
                            ((ImageItemView)tContentItem).labelText = NoImageFileName;
                            ((ImageItemView)tContentItem).scaleFactor = ImageProcessingDpi;
                            ((ImageItemView)tContentItem).Dpi = ImageProcessingMonochromeDpi;
                        }
                        else if (this.activeTool == EditorTool.Barcode)
                            tContentItem = new BarcodeDesignElement();
                        else if (this.activeTool == EditorTool.Literal)
                        {
                            tContentItem = new ShapeLabelElement();
                            ((ShapeLabelElement)tContentItem).SetFillColor(this.LiteralVectorIconColor);
                            ((ShapeLabelElement)tContentItem).SetGeometryData(this.LiteralVectorIconData);
                            ((ShapeLabelElement)tContentItem).SetImagePath(this.LiteralImageFileName);
                        }
                        else if (this.activeTool == EditorTool.RFIDTag)
                        {
                            tContentItem = new ImageShapeElement();
                            ((ImageShapeElement)tContentItem).SetFillColor(this.RFIDTagVectorIconColor);
                            ((ImageShapeElement)tContentItem).SetGeometryData(this.RFIDTagVectorIconData);
                            ((ImageShapeElement)tContentItem).SetImagePath(this.RFIDTagImageFileName);
                        }
                        else if (this.activeTool == EditorTool.Table)
                        {
                            tContentItem = new TableShapeElement();
                        }
                        else if (this.activeTool == EditorTool.Repeater)
                        {
                            tContentItem = new RepeaterCountFrame();
                            ((RepeaterCountFrame)tContentItem).SetStrokeColor(this.RepeaterItemColor);
                        }

                        if (tContentItem != null)
                        {
                            tContentItem.SetOrderIndex(this.labelDocument.NumOfFractionalDigits);
                            // The element's origin is the document's top-left margin.
                            tContentItem.SetOriginX(this.labelDocument.Margin.Left);
                            tContentItem.SetOriginY(this.labelDocument.Margin.Top);


                            this.ApplyToolTipStyleTo(tContentItem);

                            tContentItem.SetScaleFactor(zoomFactor);
                            tContentItem.SetUnit(this.labelDocument.UnitType);
                            // The element gets a clone of the template, so each new element owns
                            // its own item and the template can be reused for the next one.
                            tContentItem.SetItem(this.itemTemplate.Clone());
                            tContentItem.GetItem().UnitType = this.labelDocument.UnitType;
                            tContentItem.UpdateTooltipText();
                            tContentItem.SetDecimalPlaces(this.AngleSnap);

                            tContentItem.SetTranslationX(cLeft);
                            tContentItem.SetTranslationY(cTop);

                            // A new line starts with its end 2 units diagonally from the start,
                            // and other non-container elements start at 1x1. The handle set
                            // further down lets the same drag size them.
                            if (tContentItem is LineElement)
                            {
                                ((LineElement)tContentItem).SetEndX(cLeft + 2);
                                ((LineElement)tContentItem).SetEndY(cTop + 2);
                            }
                            else if (!tContentItem.CanContainChildren())
                            {
                                tContentItem.SetBodyWidth(1);
                                tContentItem.SetBodyHeight(1);
                            }

                            // The z-order is the child count taken before Add, which puts the new
                            // element above every existing child.
                            int tDefZOrder = designCanvas.GetChildren().Count;

                            this.itemIndices.Add(tDefZOrder);
                            tContentItem.SetStackOrder(tDefZOrder);


                            tContentItem.PropertyChanged += new PropertyChangedEventHandler(OnItemPropertyChanged);

                            ApplyDefaultSide(tContentItem);

                            // The element is added only after all its settings and the event
                            // handler are in place.
                            designCanvas.GetChildren().Add(tContentItem);

                            // The selection was cleared above, so the new element becomes the only
                            // selected item.
                            this.selectedItemNames.Add(tContentItem.GetBodyName());

                            // Containers also queue a tray refresh.
                            if (tContentItem.CanContainChildren())
                                QueueTrayRefresh();

                            this.OnSelectionChanged(EventArgs.Empty);
                            this.OnNewItemCreated(EventArgs.Empty);

                            this.RefreshSelection();

                            documentModified = true;

                            //reset active tool, just added a new item
                            if (this.activeTool != EditorTool.Pointer)
                            {
                                // An active handle is assigned so that the following mouse moves
                                // resize the new element. Lines get a different handle name from
                                // all other elements.
                                if (this.activeTool == EditorTool.Line)
                                    this.activeHandleName = PrefixChecks.EncodedSettingTwelve;
                                else
                                    this.activeHandleName = PrefixChecks.EncodedSettingSix;

                                // The tool goes back to Pointer after a single creation.
                                ActiveTool = EditorTool.Pointer;

                                // The transform-start event is raised only if no transform is
                                // already in progress.
                                if (!IsUserTransformingSelection)
                                {
                                    this.SetUserTransforming(true);
                                    this.OnSelectionTransformStarted(EventArgs.Empty);
                                }
                            }
                        }
                    }
                }
                else if ((e.Source is FrameworkElement || e.Source is System.Windows.Documents.Inline))
                {
                    // Finds the name of the clicked element. For inline text content the code
                    // walks up the parent chain to the nearest FrameworkElement and uses its name.
                    string cName = string.Empty;

                    if (e.Source is FrameworkElement)
                    {
                        cName = ((FrameworkElement)e.Source).Name;
                    }
                    else if (e.Source is System.Windows.Documents.Inline)
                    {
                        var tParent = ((Inline)e.Source).Parent;

                        while (!(tParent is FrameworkElement))
                            tParent = ((System.Windows.FrameworkContentElement)tParent).Parent;

                        if (tParent is FrameworkElement)
                            cName = ((FrameworkElement)tParent).Name;
                    }


                    // Names with the loaded prefix are treated as item bodies and looked up with
                    // FindItemByName.
                    if (cName.StartsWith(EmbeddedStringLoader.GetString(381639416)))
                    {
                        this.StopOtherTextEditing(cName);

                        LabelElement tClickedItem = this.FindItemByName(cName);
                        // Only an editable item starts a move; any other item is handled like a
                        // click on empty space.
                        if (tClickedItem != null && tClickedItem.GetItem() != null && tClickedItem.GetItem().Editable)
                        {
                            //user pressed ControlKey to select or move several items.
                            bool tMultipleItemsSelectionMode = System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl);


                            // Clicking an item that is already selected leaves the selection as it
                            // is, so several selected items can be dragged together.
                            if (!this.selectedItemNames.Contains(cName))
                            {
                                if (!tMultipleItemsSelectionMode)
                                    selectedItemNames.Clear();

                                //This a selected Item, raise SelectionChanged
                                if (String.IsNullOrWhiteSpace(tClickedItem.GetItem().GroupName))
                                {
                                    this.selectedItemNames.Add(cName);
                                    this.OnSelectionChanged(EventArgs.Empty);
                                }
                                else SelectGroupMembers(tClickedItem.GetItem().GroupName);

                                this.RefreshSelection();
                                this.UpdateRulers();
                                this.RecordSelectionState();
                            }

                            // Sets the handle name that makes the following mouse moves drag the
                            // selected items.
                            this.activeHandleName = PrefixChecks.EncodedSettingOne;

                            this.Cursor = System.Windows.Input.Cursors.SizeAll;

                            if (!IsUserTransformingSelection)
                            {
                                this.SetUserTransforming(true);
                                this.OnSelectionTransformStarted(EventArgs.Empty);
                            }
                        }
                        else
                        {
                            // Clicking a non-editable item clears the selection, the same as
                            // clicking empty space.
                            this.StopOtherTextEditing(string.Empty);
                            this.selectedItemNames.Clear();
                            this.OnSelectionChanged(EventArgs.Empty);
                            this.RecordSelection();
                            this.selectionTracker.HideAllElements();

                            // A rubber-band selection starts only with the left button. The
                            // tracker begins as a 1x1 rectangle at the press point, with empty
                            // content bounds and the mouse marked as captured.
                            if (this.isPointerDown)
                            {
                                //This is a Multiple Selection Drag mode, so lets store the starting point
                                this.lastMousePosition = dragStartPoint;
                                this.contentBounds = new System.Windows.Rect(0, 0, 0, 0);
                                this.isMouseCaptured = true;

                                this.selectionTracker.PlaceLastElement(new System.Windows.Size(1, 1), this.lastMousePosition);
                            }
                        }
                    }
                    else if (cName.StartsWith(PrefixChecks.EncodedSettingTen) || PrefixChecks.HasExpectedPrefix(cName) || PrefixChecks.HasAlternatePrefix(cName))
                    {
                        //User drag the rotate/resize handlers 
                        if (this.isPointerDown)
                        {
                            // A handle drag starts only with the left button; the handle's name
                            // becomes the active handle.
                            this.activeHandleName = cName;

                            if (cName.StartsWith(PrefixChecks.EncodedSettingTen))
                            {
                                // The cursor depends on which prefix matched; a name that matches
                                // only the expected prefix keeps the current cursor.
                                this.Cursor = ThermalLabelEditor.moveCursor;
                            }
                            else if (PrefixChecks.HasAlternatePrefix(cName))
                            {
                                this.Cursor = System.Windows.Input.Cursors.Cross;
                            }

                            if (!IsUserTransformingSelection)
                            {
                                this.SetUserTransforming(true);
                                this.OnSelectionTransformStarted(EventArgs.Empty);
                            }
                        }

                    }
                    else
                    {
                        //reset selected shapes as User clicked on non-item places
                        this.StopOtherTextEditing(string.Empty);
                        this.selectedItemNames.Clear();
                        this.OnSelectionChanged(EventArgs.Empty);
                        this.RecordSelection();
                        this.selectionTracker.HideAllElements();

                        if (this.isPointerDown)
                        {
                            //This is a Multiple Selection Drag mode, so lets store the starting point
                            this.lastMousePosition = dragStartPoint;
                            this.contentBounds = new System.Windows.Rect(0, 0, 0, 0);
                            this.isMouseCaptured = true;

                            this.selectionTracker.PlaceLastElement(new System.Windows.Size(1, 1), this.lastMousePosition);
                        }
                    }

                }
            }
        }
    }
}
