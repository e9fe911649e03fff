/*
 * Tracks which label elements on the design canvas are selected, keyed by body name in
 * selectedItemNames, and implements the commands that act on that set: marquee and programmatic
 * selection, lock, delete, group, and clearing the clipboard. Marquee hit-testing maps each
 * element from canvas units to screen coordinates with zoomFactor plus originX/originY, and
 * UpdateLabelPosition computes that origin, so it must be current before SelectItemsInRect runs.
 * Most public selection methods follow one order: change the set, RefreshSelection, UpdateRulers,
 * record state, raise SelectionChanged, then UpdateClipboardState. Index-based selection goes
 * through itemIndices via GetVisibleItems, and DeleteSelectedItems keeps itemIndices aligned with
 * the canvas child list. Out-of-label outlines come from comparing each element's bounds with the
 * label area left after the document margins.
 */
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.ThermalLabelEditor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Neodynamic.Windows.WPF.ThermalLabelEditor
{
    public partial class ThermalLabelEditor : Grid
    {
        /// <summary>
        /// Adds to the current selection without clearing it. Every visible, editable element hit
        /// by selArea is added; selArea is in screen coordinates. With partial hit-testing any
        /// overlap counts; otherwise the element's bounds must lie wholly inside. Example: with
        /// zoomFactor 2 and originX 30, an element at canvas X 10 with width 40 maps to screen x 50
        /// and width 80 before it is compared with selArea.
        /// </summary>
        private void SelectItemsInRect(System.Windows.Rect selArea)
        {
            
            LabelElement currItem = null;
            double minX = 0;
            double maxX = 0;
            double minY = 0;
            double maxY = 0;

            double x, y, w, h, angle;
            bool isInside = false;

            // Read once so every element in this pass is tested under the same mode.
            bool partialHitTestSelection = this.AllowPartialHitTestSelection;

            foreach (LabelElement adr in designCanvas.GetChildren())
            {

                currItem = adr;


                if (currItem.Visibility != Visibility.Visible)
                    continue;



                // Elements with no item, or whose item is not editable, are never picked by the
                // marquee.
                if (currItem.GetItem() != null && currItem.GetItem().Editable == true)
                {
                    double scaleFactor = this.zoomFactor;

                    // A line's box is built from its two endpoints, sorted so min is never above
                    // max, and no rotation angle is applied to it. Example: start (50,20) and end
                    // (10,60) give minX 10, maxX 50, minY 20, maxY 60, so the box is 40 by 40
                    // before zoom.
                    if (currItem is LineElement)
                    {
                        double x1 = currItem.GetTranslationX();
                        double x2 = ((LineElement)currItem).GetEndX();
                        double y1 = currItem.GetTranslationY();
                        double y2 = ((LineElement)currItem).GetEndY();

                        if (x1 <= x2)
                        {
                            minX = x1;
                            maxX = x2;
                        }
                        else
                        {
                            minX = x2;
                            maxX = x1;
                        }

                        if (y1 <= y2)
                        {
                            minY = y1;
                            maxY = y2;
                        }
                        else
                        {
                            minY = y2;
                            maxY = y1;
                        }

                        // Same canvas-to-screen mapping as for other elements: scale by zoom, then
                        // shift by the label origin.
                        x = minX * scaleFactor + originX;
                        y = minY * scaleFactor + originY;
                        w = (maxX - minX) * scaleFactor;
                        h = (maxY - minY) * scaleFactor;
                    }
                    else
                    {
                        x = currItem.GetTranslationX() * scaleFactor + originX;
                        y = currItem.GetTranslationY() * scaleFactor + originY;
                        w = currItem.GetBodyWidth() * scaleFactor;
                        h = currItem.GetBodyHeight() * scaleFactor;
                        // A nonzero angle replaces the box with the axis-aligned bounds of the
                        // rotated rectangle, so the test uses the full extent the rotated element
                        // covers on screen.
                        angle = currItem.GetRotationAngle();

                        if (angle != 0)
                        {
                            Rect irect = RotationMath.GetRotatedBounds(new Rect(x, y, w, h), angle);
                            x = irect.X;
                            y = irect.Y;
                            w = irect.Width;
                            h = irect.Height;
                        }
                    }
                    
                    // Partial mode selects on any contact; the else branch below requires full
                    // containment.
                    if (partialHitTestSelection)
                    {
                        // A line's bounding box is far larger than the line when diagonal, so the
                        // actual segment is first tested against each of the four sides of the
                        // selection rectangle before falling back to its endpoints.
                        if (currItem is LineElement)
                        {
                            // Endpoints are mapped to screen coordinates unsorted, because the
                            // crossing test does not depend on which end comes first.
                            Vector lineP1 = new Vector(currItem.GetTranslationX() * scaleFactor + originX, currItem.GetTranslationY() * scaleFactor + originY);
                            Vector lineP2 = new Vector(((LineElement)currItem).GetEndX() * scaleFactor + originX, ((LineElement)currItem).GetEndY() * scaleFactor + originY);

                            Vector v_area0 = new Vector(selArea.X, selArea.Y);
                            Vector v_area1 = new Vector(selArea.X + selArea.Width, selArea.Y);
                                                        
                            isInside = SegmentsIntersect(lineP1, lineP2, v_area0, v_area1); //Check Top of Sel Region
                            if (!isInside)
                            {
                                v_area0 = new Vector(selArea.X, selArea.Y + selArea.Height);
                                v_area1 = new Vector(selArea.X + selArea.Width, selArea.Y + selArea.Height);

                                isInside = SegmentsIntersect(lineP1, lineP2, v_area0, v_area1); //Check Bottom of Sel Region

                                if (!isInside)
                                {
                                    v_area0 = new Vector(selArea.X + selArea.Width, selArea.Y);
                                    v_area1 = new Vector(selArea.X + selArea.Width, selArea.Y + selArea.Height);

                                    isInside = SegmentsIntersect(lineP1, lineP2, v_area0, v_area1); //Check Right of Sel Region

                                    if (!isInside)
                                    {
                                        v_area0 = new Vector(selArea.X, selArea.Y);
                                        v_area1 = new Vector(selArea.X, selArea.Y + selArea.Height);

                                        isInside = SegmentsIntersect(lineP1, lineP2, v_area0, v_area1); //Check Left of Sel Region

                                        // No side was crossed, so the segment is either wholly
                                        // inside the marquee or clear of it; testing one of its
                                        // endpoints settles the inside case.
                                        if (!isInside)
                                        {
                                            // WPF Rect.Contains counts points on the border as
                                            // inside, so a line lying along a selection edge,
                                            // which the parallel check in SegmentsIntersect
                                            // rejects, is still caught here through its endpoints.
                                            isInside = selArea.Contains((Point)lineP1) || selArea.Contains((Point)lineP2); //Check Endpoints as last resource
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Rect.IntersectsWith also returns true when the rectangles only share
                            // an edge, so touching the marquee is enough to select.
                            Rect r = new Rect(x, y, w, h);
                            isInside = selArea.IntersectsWith(r);
                        }
                    }
                    else
                    {
                        // Full containment, with edges inclusive. Example: selArea (0,0,100,100)
                        // and an element at x 90 with width 20 gives a right edge of 110, which
                        // exceeds 100, so the element is not selected even though the two overlap.
                        isInside = (x >= selArea.X && y >= selArea.Y && (x + w) <= (selArea.X + selArea.Width) && (y + h <= selArea.Y + selArea.Height));
                    }
                   

                    // Already-selected names are skipped, so the set only grows. SelectionChanged
                    // fires once per element added, so a marquee over three ungrouped elements
                    // raises it three times.
                    if (isInside && !selectedItemNames.Contains(currItem.GetBodyName()))
                    {
                        // A grouped element is not added directly. SelectGroupMembers adds it
                        // together with every other visible, editable member of the same group.
                        if (String.IsNullOrWhiteSpace(currItem.GetItem().GroupName))
                        {
                            selectedItemNames.Add(currItem.GetBodyName());
                            OnSelectionChanged(EventArgs.Empty);
                        }
                        else
                        {
                            SelectGroupMembers(currItem.GetItem().GroupName);
                        }
                    }
                }//EDITABLE
            }
            
        }

        /// <summary>
        /// Parametric segment test: t0 is the crossing's fraction along the first segment and t1
        /// along the second. Both must lie in [0,1], ends included, so touching at an endpoint
        /// counts. Example: (0,0)-(10,10) against (0,10)-(10,0) gives v1 (10,10), v2 (10,-10),
        /// denominator -200, v3 (0,10), t0 -100/-200 = 0.5 and t1 0.5, so the segments meet at
        /// (5,5).
        /// </summary>
        private bool SegmentsIntersect(Vector line1P1, Vector line1P2, Vector line2P1, Vector line2P2)
        {
            Vector v1 =  line1P2 - line1P1;
            Vector v2 = line2P2 - line2P1;

            // Cross product of the two direction vectors; zero means parallel or collinear
            // segments, which this test reports as not crossing, so a line lying along a selection
            // edge is only caught by the endpoint fallback.
            double denominator = (v1.X * v2.Y - v1.Y * v2.X);
            if (denominator == 0)
            {
                return false;
            }

            Vector v3 = line2P1 - line1P1;
            // Cross product of the start offset with the second direction, scaled by the
            // denominator, giving the position along the first segment.
            double t0 = (v3.X * v2.Y - v3.Y * v2.X) / denominator;
            if (t0 < 0 || t0 > 1)
            {
                return false;
            }

            // Same scheme with the first direction, giving the position along the second segment;
            // both must be in range for a true crossing.
            double t1 = (v3.X * v1.Y - v3.Y * v1.X) / denominator;
            if (t1 < 0 || t1 > 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Scans all canvas children and adds each visible, editable, not-yet-selected element
        /// whose group name equals groupName by ordinal string comparison. Hidden members are
        /// skipped, so a group can end up only partly selected. SelectionChanged is raised once for
        /// each element added.
        /// </summary>
        private void SelectGroupMembers(String groupName)
        {
            LabelElement currItem = null;

            foreach (LabelElement adr in designCanvas.GetChildren())
            {
                currItem = adr;

                if (currItem.Visibility != Visibility.Visible)
                    continue;

                if (currItem.GetItem() != null && currItem.GetItem().Editable == true

                        && currItem.GetItem().GroupName == groupName

                         && !selectedItemNames.Contains(currItem.GetBodyName()))
                {
                    selectedItemNames.Add(currItem.GetBodyName());
                    OnSelectionChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Centres the label frame inside the viewport, past the rulers, and feeds the resulting
        /// origin to both rulers. Example: ViewportWidth 800, ruler size 30, canvas width 400 and
        /// zoom 1 give originX (800-30-400)/2 = 185, and adding the ruler size makes it 215.
        /// </summary>
        internal void UpdateLabelPosition()
        {
            double left = horizontalPadding.GetRulerSize();
            double top = horizontalRuler.GetRulerSize();

            originX = (scrollViewer.ViewportWidth - left - designCanvas.Width * zoomFactor) / 2;
            // The vertical extent includes labelTopPadding and extraHeight, so centring accounts
            // for the space drawn above the label.
            double h = (designCanvas.Height + labelTopPadding + extraHeight) * zoomFactor;
            originY = (scrollViewer.ViewportHeight - top - h) / 2;

            // When the zoomed label is larger than the viewport, the origin is pinned at the ruler
            // edge instead of going negative, and scrolling reveals the rest.
            if (originX < 0)
                originX = 0;

            if (originY < 0)
                originY = 0;

            // Width and Height on a WPF element default to NaN until set, and NaN also passes the
            // clamps above, so nothing is moved until both origins are real numbers.
            if (!Double.IsNaN(originX) && !Double.IsNaN(originY))
            {

                originX = originX + left;
                originY = originY + top;

                // After centring, originY is shifted down past the zoomed extraHeight band, so it
                // marks the label itself. SelectItemsInRect adds this origin to scaled canvas
                // coordinates.
                originY += extraHeight * zoomFactor;

                labelFrame.Margin = new System.Windows.Thickness(originX, originY, 0, 0);

                // Ticks are rebuilt only when the origin really moved, so repeated layout passes
                // do not regenerate them.
                if (horizontalRuler.GetOrigin() != originX)
                {
                    horizontalRuler.SetOrigin(originX);
                    horizontalRuler.RebuildTicks();
                }

                if (horizontalPadding.GetOrigin() != originY)
                {
                    horizontalPadding.SetOrigin(originY);
                    horizontalPadding.RebuildTicks();
                }

            }
        }

        /// <summary>
        /// Refreshes the out-of-label outline of every canvas child; the direct cast expects each
        /// child to be a LabelElement.
        /// </summary>
        private void UpdateAdorners()
        {
            foreach (object item in designCanvas.GetChildren())
            {
                UpdateAdorner((LabelElement)item);
            }
        }

        /// <summary>
        /// Only the named elements are refreshed; a null result from FindItemByName is ignored by
        /// UpdateAdorner.
        /// </summary>
        private void UpdateAdornersByNames(List<String> names)
        {
            foreach (String name in names)
            {
                UpdateAdorner(FindItemByName(name));
            }
        }

        /// <summary>
        /// The element's outline acts as the out-of-label marker. Its stroke colour is reapplied on
        /// each call, so a change to AdornerOutOfLabelColor shows up on the next refresh. Hidden
        /// rather than Collapsed keeps its layout space.
        /// </summary>
        private void UpdateAdorner(LabelElement adr)
        {
            if (adr != null)
            {
                if (AdornerOutOfLabelVisible == true)
                {
                    adr.GetOutline().SetValue(Shape.StrokeProperty, new SolidColorBrush(this.AdornerOutOfLabelColor));
                    adr.GetOutline().Visibility = IsItemOutOfLabel(adr) == true ? Visibility.Visible : Visibility.Hidden;

                }
                else
                {
                    adr.GetOutline().Visibility = System.Windows.Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Returns bounds in unzoomed canvas pixels, without the screen origin. A line uses the box
        /// of its two endpoints. Other elements use their rotated bounds, but X and Y are then
        /// replaced by the item's position converted to document units and back to pixels. Width
        /// and height are rounded to four decimals, the same precision IsItemOutOfLabel uses for
        /// the label area, so tiny floating-point remainders do not flag an element that sits
        /// exactly on the edge.
        /// </summary>
        private System.Windows.Rect GetItemBounds(LabelElement adr)
        {
            Rect dr = new Rect();
            if (adr is LineElement)
            {
                dr = new Rect(Math.Min(((LineElement)adr).GetTranslationX(), ((LineElement)adr).GetEndX()),
                                Math.Min(((LineElement)adr).GetTranslationY(), ((LineElement)adr).GetEndY()),
                                Math.Abs(((LineElement)adr).GetEndX() - ((LineElement)adr).GetTranslationX()),
                                Math.Abs(((LineElement)adr).GetEndY() - ((LineElement)adr).GetTranslationY()));
            }
            else
            {
                dr = RotationMath.GetRotatedBounds(new Rect(adr.GetTranslationX(),
                                            adr.GetTranslationY(),
                                            adr.GetBodyWidth(),
                                            adr.GetBodyHeight()
                                            ), 
                                            adr.GetRotationAngle());

                Item item = adr.ToItemUnits(labelDocument.UnitType, labelDocument.NumOfFractionalDigits);
                dr.X = UnitUtils.ToPixels(labelDocument.UnitType, item.X);
                dr.Y = UnitUtils.ToPixels(labelDocument.UnitType, item.Y);
                dr.Width = Math.Round(dr.Width, 4, MidpointRounding.AwayFromZero); //4 fraction digits
                dr.Height = Math.Round(dr.Height, 4, MidpointRounding.AwayFromZero); //4 fraction digits
            }
           
           return dr;
        }

        /// <summary>
        /// True when the element's bounds do not fit the usable label area. Margins apply only when
        /// SheetLabelsCount is zero or less; otherwise the area is the whole canvas. Lines are
        /// compared against an area starting at the top-left margin corner, while other elements
        /// use an area starting at 0,0. Example: a 400 px wide canvas with 10 px side margins gives
        /// a width of 380, from x 10 to 390 for lines and from 0 to 380 for others.
        /// </summary>
        private bool IsItemOutOfLabel(LabelElement adr)
        {
            if (adr != null)
            {
                Rect r = GetItemBounds(adr);

                FrameThickness cm = new FrameThickness();

                if (LabelDocument.SheetLabelsCount <= 0)
                {
                    cm = new FrameThickness()
                        {
                            Left = UnitUtils.ToPixels(labelDocument.UnitType, labelDocument.Margin.Left),
                            Right = UnitUtils.ToPixels(labelDocument.UnitType, labelDocument.Margin.Right),
                            Top = UnitUtils.ToPixels(labelDocument.UnitType, labelDocument.Margin.Top),
                            Bottom = UnitUtils.ToPixels(labelDocument.UnitType, labelDocument.Margin.Bottom)
                        };
                }

                Rect dr = new Rect(
                                (adr is LineElement) ? cm.Left : 0,
                                (adr is LineElement) ? cm.Top : 0,
                                Math.Round(designCanvas.Width - cm.Left - cm.Right, 4, MidpointRounding.AwayFromZero),//4 fraction digits precision
                                Math.Round(designCanvas.Height - cm.Top - cm.Bottom, 4, MidpointRounding.AwayFromZero));//4 fraction digits precision
                
                // Non-rectangular label shapes defer to IsRectInsideShape. For rectangles,
                // Rect.Contains is edge-inclusive, so bounds touching the border still count as
                // inside.
                if (GetLabelShape() != LabelShape.Rectangle)
                {
                    return !IsRectInsideShape(r, dr, GetLabelShape());
                }
                else
                    return !dr.Contains(r);
            }
            else
                return false;
        }


        /// <summary>
        /// Clears the selection of all items in the current label document.
        /// </summary>
        public void UnselectAll()
        {
            // Does nothing when the selection is already empty, so no SelectionChanged is raised
            // in that case.
            if (labelDocument != null && selectedItemNames.Count > 0)
            {
                selectedItemNames.Clear();
                RefreshSelection();
                UpdateRulers();
                // Selection-only methods here call RecordSelectionState, while the ones that
                // change items (lock, delete, group) call PushState.
                RecordSelectionState();

                OnSelectionChanged(EventArgs.Empty);
                UpdateClipboardState();
            }
        }

        /// <summary>
        /// Selects all items in the current label document.
        /// </summary>
        public void SelectAll()
        {
            // Replaces the selection with every visible, editable element. The event is raised
            // even if the set ends up empty or unchanged.
            if (labelDocument != null)
            {
                selectedItemNames.Clear();
                LabelElement currItem = null;

                foreach (LabelElement item in designCanvas.GetChildren())
                {
                    currItem = item;
                    if (currItem.Visibility != Visibility.Visible)
                        continue;

                    if (currItem.GetItem() != null && currItem.GetItem().Editable == true)
                        selectedItemNames.Add(currItem.GetBodyName());
                }

                RefreshSelection();
                UpdateRulers();
                RecordSelectionState();

                OnSelectionChanged(EventArgs.Empty);
                UpdateClipboardState();
            }
        }

        /// <summary>
        /// Locks all selected items in the current label document.
        /// </summary>
        public void LockSelectedItems()
        {
            SetLockState(true);
        }

        /// <summary>
        /// Unlocks all selected items in the current label document.
        /// </summary>
        public void UnlockSelectedItems()
        {
            SetLockState(false);
        }

        /// <summary>
        /// Writes the Locked flag on every selected item whose element still exists, without
        /// checking Editable. Setting the item back through ToItemUnits/SetItem makes the element
        /// take up the new flag before its tooltip is refreshed. QueueTrayRefresh is queued once
        /// after the loop if any affected element can contain children.
        /// </summary>
        private void SetLockState(bool lockUnlock)
        {
            if (labelDocument != null)
            {
                
                LabelElement currItem;
                bool restoreBarcodeOnLock = false;

                foreach (String id in selectedItemNames)
                {
                    currItem = this.FindItemByName(id);
                    if (currItem == null)
                        continue;

                    if (currItem.GetItem() != null)
                    {
                        currItem.GetItem().Locked = lockUnlock;

                        //refresh item
                        currItem.SetItem(currItem.ToItemUnits(labelDocument.UnitType, labelDocument.NumOfFractionalDigits));
                        currItem.UpdateTooltipText();

                        if (currItem.CanContainChildren())
                            restoreBarcodeOnLock = true;
                    }
                }
                
                if (restoreBarcodeOnLock)
                    QueueTrayRefresh();

                RefreshSelection();
                PushState();

                OnSelectionChanged(EventArgs.Empty);
                UpdateClipboardState();
            }
        }

        /// <summary>
        /// Deletes all items in the current label document.
        /// </summary>
        public void DeleteAll()
        {
            if (labelDocument != null)
            {
                
                LabelElement currItem = null;
             
                // Side filtering applies only to a duplex design with exactly two pages; otherwise
                // every editable element is affected.
                bool dualMode = (labelDocument.IsDuplexDesign && labelDocument.Pages.Count == 2);
                
                foreach (LabelElement item in designCanvas.GetChildren())
                {
                    currItem = item;
                    if (currItem.GetItem() != null)
                    {
                        if (currItem.GetItem().Editable == false)
                            continue;
                    }

                    if (dualMode)
                    {
                        
                        // Elements assigned to the other duplex side are kept. Elements with no
                        // side assigned are affected whichever side is current.
                        if (currItem.GetDuplexSide().HasValue)
                        {
                            if (currItem.GetDuplexSide().Value != duplexSide)
                                continue;
                        }

                    }

                    // Elements are not removed from the canvas; each is marked active and its side
                    // visibility reapplied. GetVisibleItems leaves out active elements, so these
                    // no longer count in z-order indexes. Elements without an item are also
                    // processed here.
                    currItem.SetActive(true);
                    ApplySideVisibility(currItem); 
                }

                selectedItemNames.Clear();
                RefreshSelection();
                UpdateRulers();
                PushState();

                OnSelectionChanged(EventArgs.Empty);
                UpdateClipboardState();
            }
        }


        /// <summary>
        /// Deletes the selected items in the current label document.
        /// </summary>
        public void DeleteSelectedItems()
        {
            // Subscribers can cancel through OnCurrentSelectionBeforeDelete before anything is
            // removed. Otherwise each selected element that is still on the canvas and editable is
            // removed, and itemIndices is kept consistent after each removal.
            if (labelDocument != null && selectedItemNames.Count > 0)
            {
               
                CancelEventArgs e = new CancelEventArgs();
                OnCurrentSelectionBeforeDelete(e);
                if (e.Cancel)
                    return;

                int index = 0;
                String id = null;
                foreach (String sid in selectedItemNames)
                {
                    id = sid;

                    // The child index is looked up again for each name, because every RemoveAt
                    // shifts the children after it.
                    index = IndexOfItemName(id);
                    if (index < 0)
                        continue;

                    LabelElement adr = designCanvas.GetChildren()[index] as LabelElement;
                    if (adr != null)
                    {
                        if (adr.GetItem() != null)
                        {
                            if (adr.GetItem().Editable == false)
                                continue;
                        }

                        designCanvas.GetChildren().RemoveAt(index);

                        //must update the ZOrderIndexes List basically we remove the old indexes and move forward 
                        //the ones that are right of the deleted index
                        int i = 0;
                        int p = 0;

                        //we must get index p (Position) based on the value of i (old List has sequential indexes)
                        for (i = 0; i < itemIndices.Count; i++)
                        {
                            // itemIndices maps z-order position to child index; this finds the
                            // position p that held the removed child.
                            if (itemIndices[i] == index)
                            {
                                p = i;
                                break;
                            }
                        }
                        
                        itemIndices.RemoveAt(p);

                        // Child indexes above the removed one move down by one. Example:
                        // itemIndices [2,0,3,1] with child 0 removed drops position 1, giving
                        // [2,3,1], then decrements to [1,2,0].
                        for (i = 0; i < itemIndices.Count; i++)
                        {
                            if (itemIndices[i] > index)
                                itemIndices[i] = itemIndices[i] - 1;
                        }
                    }
                }

                selectedItemNames.Clear();
                RefreshSelection();
                UpdateRulers();
                PushState();

                OnSelectionChanged(EventArgs.Empty);
                UpdateClipboardState();
                // Raised last, after the canvas, selection and history have all been updated.
                OnCurrentSelectionAfterDelete(EventArgs.Empty);
            }
        }


        /// <summary>
        /// Selects the item in the current label document (can be literal, barcode, image or shape) identified by its name.
        /// </summary>
        /// <param name="itemName">the item name.</param>
        public void SelectItemByName(String itemName)
        {
            // Matches on the item's Name, not the body name kept in the selection, and stops at
            // the first visible match. With no match the selection is left empty, but the update
            // sequence and the event still run.
            if (labelDocument != null && !String.IsNullOrEmpty(itemName))
            {
                selectedItemNames.Clear();
                LabelElement currItem = null;

                foreach (LabelElement item in designCanvas.GetChildren())
                {
                    currItem = item;
                    if (currItem.Visibility != Visibility.Visible || currItem.GetItem().Name != itemName)
                        continue;

                    selectedItemNames.Add(currItem.GetBodyName());
                    break;
                }

                RefreshSelection();
                UpdateRulers();
                RecordSelectionState();

                OnSelectionChanged(EventArgs.Empty);
                UpdateClipboardState();
            }
        }


        /// <summary>
        /// Selects all items in the current label document that has the item name specified in the list of item names.
        /// </summary>
        /// <param name="itemNames">the list of item names.</param>
        public void SelectItemsByNames(String[] itemNames)
        {
            // Each visible element is added at most once thanks to the inner break. Several
            // elements sharing one Name are all selected.
            if (labelDocument != null && itemNames != null && itemNames.Length > 0)
            {
                selectedItemNames.Clear();
                LabelElement currItem = null;
                
                foreach (LabelElement item in designCanvas.GetChildren())
                {
                    currItem = item;
                    if (currItem.Visibility != Visibility.Visible)
                        continue;

                    foreach (String itemName in itemNames)
                    {
                        if (currItem.GetItem().Name == itemName)
                        {
                            selectedItemNames.Add(currItem.GetBodyName());
                            break;
                        }
                    }

                }

                RefreshSelection();
                UpdateRulers();
                RecordSelectionState();

                OnSelectionChanged(EventArgs.Empty);
                UpdateClipboardState();
            }
        }

        /// <summary>
        /// Selects all items in the current label document that match the item's tag specified.
        /// </summary>
        /// <param name="tag">the item's tag.</param>
        public void SelectItemsByTag(String tag)
        {
            // Exact, case-sensitive tag match on visible elements; the previous selection is
            // replaced.
            if (labelDocument != null && !string.IsNullOrEmpty(tag))
            {
                selectedItemNames.Clear();
                LabelElement currItem = null;

                foreach (LabelElement item in designCanvas.GetChildren())
                {
                    currItem = item;
                    if (currItem.Visibility != Visibility.Visible)
                        continue;

                    if (currItem.GetItem().Tag == tag)
                        selectedItemNames.Add(currItem.GetBodyName());
                }

                RefreshSelection();
                UpdateRulers();
                RecordSelectionState();

                OnSelectionChanged(EventArgs.Empty);
                UpdateClipboardState();
            }
        }

        /// <summary>
        /// Selects an item in the current label document by its index position.
        /// Note that positions are in the order of Z (like a z-buffer). 
        /// A z-order position uses 0-based numbering (0 is first, 1 is second, and so on) with respect to other items' positions.
        /// </summary>
        /// <param name="itemIndex">the item index.</param>
        public void SelectItemByIndex(int itemIndex)
        {
            // itemIndex is a position in the list from GetVisibleItems, not a child index. An
            // index past the end leaves the selection cleared. A negative index fails the guard,
            // so the current selection is kept.
            if (labelDocument != null && itemIndex > -1)
            {
                selectedItemNames.Clear();

                List<LabelElement> l = GetVisibleItems();
                if (itemIndex < l.Count)
                {
                    LabelElement adr = l[itemIndex];
                    if (adr.Visibility == Visibility.Visible)
                        selectedItemNames.Add(adr.GetBodyName());
                }

                RefreshSelection();
                UpdateRulers();
                RecordSelectionState();

                OnSelectionChanged(EventArgs.Empty);
                UpdateClipboardState();
            }
        }

        /// <summary>
        /// Walks itemIndices in z-order and resolves each entry to a canvas child, skipping
        /// negative or out-of-range entries and elements reporting IsActive. A position in the
        /// returned list is the index used by the public index methods. Example: itemIndices
        /// [2,0,1] with child 0 active gives [child 2, child 1], so index 1 means child 1.
        /// Visibility is not checked here; callers check it.
        /// </summary>
        private List<LabelElement> GetVisibleItems()
        {
            int p = 0;
            List<LabelElement> l = new List<LabelElement>();
            foreach (int idx in itemIndices)
            {
                p = idx;
                if (p < 0)
                    continue;

                if (p < designCanvas.GetChildren().Count)
                {
                    LabelElement adr = designCanvas.GetChildren()[p] as LabelElement;
                    if (adr != null && !adr.IsActive())
                        l.Add(adr);
                }

            }

            return l;
        }


        /// <summary>
        /// Selects all items in the current label document that match the position specified by its index in the list of indexes.
        /// Note that indexes are respected to the list of positions in "z-order".
        /// </summary>
        /// <param name="itemIndexes">the item indexes.</param>
        public void SelectItemsByIndexes(int[] itemIndexes)
        {
            if (labelDocument != null && itemIndexes != null && itemIndexes.Length > 0)
            {

                List<LabelElement> l = GetVisibleItems();
                selectedItemNames.Clear();
                int j = 0;

                // Distinct keeps a repeated index from adding the same body name twice. Negative
                // and out-of-range indexes are ignored.
                foreach (int i in itemIndexes.Distinct())
                {
                    j = i;
                    if (j < 0)
                        continue;

                    if (j < l.Count)
                    {
                        LabelElement adr = l[j];
                        if (adr.Visibility == Visibility.Visible)
                            selectedItemNames.Add(adr.GetBodyName());
                    }
                }



                RefreshSelection();
                UpdateRulers();
                RecordSelectionState();

                OnSelectionChanged(EventArgs.Empty);
                UpdateClipboardState();
            }
        }

        /// <summary>
        /// Gets a list with the zero-based indexes of the selected items in the current label document.
        /// Zero-based indexes represent positions in "z-order".
        /// </summary>
        /// <returns>A list with items' indexes selected in the current label document.</returns>
        public int[] GetSelectedItemsIndexes()
        {
            // Indexes come back in selection order, not sorted. Selected elements missing from the
            // visible list are left out, and there is an empty array when no document is loaded.
            List<int> l = new List<int>();

            if (labelDocument != null)
            {
                LabelElement adr;
                List<LabelElement> ll = GetVisibleItems();
                int idx;

                foreach (String id in selectedItemNames)
                {
                    adr = FindItemByName(id);
                    idx = (adr != null) ? ll.IndexOf(adr) : -1;
                    if (idx >= 0)
                    {
                        l.Add(idx);
                    }
                }
            }

            return l.ToArray();
        }

        /// <summary>
        /// Selects all items in the current label document that match the item's type specified.
        /// </summary>
        /// <param name="itemType">the item type.</param>
        public void SelectItemsByType(String itemType)
        {
            // Each branch pairs a string from EmbeddedStringLoader with an item class; an element
            // is added when itemType equals that string and its item is of the paired class. The
            // || chain adds a matching element only once.
            if (labelDocument != null && !string.IsNullOrEmpty(itemType))
            {
                selectedItemNames.Clear();
                LabelElement currItem = null;

                foreach (LabelElement item in designCanvas.GetChildren())
                {
                    currItem = item;
                    if (currItem.Visibility != Visibility.Visible)
                        continue;

                    if (itemType == EmbeddedStringLoader.GetString(381646056) && currItem.GetItem() is TextItem ||
                        itemType == EmbeddedStringLoader.GetString(381646105) && currItem.GetItem() is BarcodeItem ||
                        itemType == EmbeddedStringLoader.GetString(381646095) && currItem.GetItem() is ImageItem ||
                        itemType == EmbeddedStringLoader.GetString(381646143) && currItem.GetItem() is RFIDTagItem ||
                        itemType == EmbeddedStringLoader.GetString(381646125) && currItem.GetItem() is LiteralItem ||
                        itemType == EmbeddedStringLoader.GetString(381646163) && currItem.GetItem() is LineShapeItem ||
                        itemType == EmbeddedStringLoader.GetString(381646151) && currItem.GetItem() is RectangleShapeItem ||
                        itemType == EmbeddedStringLoader.GetString(381646190) && currItem.GetItem() is EllipseShapeItem ||
                        itemType == EmbeddedStringLoader.GetString(381646231) && currItem.GetItem() is CircleShapeItem ||
                        itemType == EmbeddedStringLoader.GetString(381646265) && currItem.GetItem() is TableShapeItem ||
                        itemType == EmbeddedStringLoader.GetString(381646252) && currItem.GetItem() is RepeaterItem)
                        selectedItemNames.Add(currItem.GetBodyName());
                }

                RefreshSelection();
                UpdateRulers();
                RecordSelectionState();

                OnSelectionChanged(EventArgs.Empty);
                UpdateClipboardState();
            }
        }

        /// <summary>
        /// Groups the selected items in the current label document into a group.
        /// </summary>
        public void Group()
        {
            if (labelDocument != null && selectedItemNames.Count > 0)
            {
                // The group name is a loaded prefix plus the current tick count, so each grouping
                // gets a new name and overwrites any earlier group of the selected editable items.
                // No SelectionChanged is raised.
                String gName = EmbeddedStringLoader.GetString(381646289) + DateTime.Now.Ticks.ToString();
                LabelElement adr;

                foreach (String id in selectedItemNames)
                {
                    adr = FindItemByName(id);
                    if (adr != null)
                    {
                        if (adr.GetItem().Editable == true)
                        {
                            adr.GetItem().GroupName = gName;
                        }
                    }
                }

                PushState();
                UpdateClipboardState();
            }
        }


        /// <summary>
        /// Ungroups the selected items in the current label document into a group.
        /// </summary>
        public void Ungroup()
        {
            // Non-editable selected items keep their group. An empty name is what
            // SelectItemsInRect treats as ungrouped.
            if (labelDocument != null && selectedItemNames.Count > 0)
            {
                LabelElement adr = null;
                String id = null;

                foreach (String sid in selectedItemNames)
                {
                    id = sid;
                    adr = FindItemByName(id);
                    if (adr == null)
                        continue;

                    if (adr.GetItem().Editable == true)
                    {
                        adr.GetItem().GroupName = String.Empty;
                    }
                }

                PushState();
                UpdateClipboardState();
            }

        }


        /// <summary>
        /// Clears all items in the internal memory of the clipboard.
        /// </summary>
        public void ClipboardClear()
        {
            if (labelDocument != null)
            {
                // Read before the clear is pushed to history, so the branch below depends on
                // whether the document was modified before this call.
                bool isModified = ComputeIsModified();

                clipboard.Clear();
                clipboardIds.Clear();

                this.PushState();

                // A document that was already modified gets MarkModified on the clipboard;
                // otherwise MarkHistorySaved is called after the push.
                if (isModified)
                    clipboard.MarkModified();
                else
                    MarkHistorySaved();

                UpdateClipboardState();
                UpdateUndoState();
            }
        }
    }
}
