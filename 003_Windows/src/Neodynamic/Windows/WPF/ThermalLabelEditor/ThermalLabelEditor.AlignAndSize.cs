/*
 * Aligns, distributes, equalizes the size of, and grid-snaps label elements on the editor's design
 * canvas. The align, distribute and size methods look elements up by name through FindItemByName
 * and measure each one's extent: the box between a LineElement's start and end points, or the
 * rotated bounds of any other element's body. They then write new translations, end points or body
 * sizes, skipping locked or non-editable elements. The methods share selectedItemNames,
 * designCanvas and the refresh helpers with the rest of the partial class. Once an operation
 * reaches its change path, it calls UpdateAdorner per element and then refreshes the selection and
 * rulers, with PushState last.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Linq;

using Neodynamic.Windows.ThermalLabelEditor;


namespace Neodynamic.Windows.WPF.ThermalLabelEditor
{
    public partial class ThermalLabelEditor : Grid
    {

        /// <summary>
        /// Allows to arrange the selected elements in the specified layout alignment
        /// </summary>
        /// <param name="layoutAlignment">The layout alignment.</param>
        public void LayoutSelectedItems(LayoutAlignment layoutAlignment)
        {

            // A single selection is aligned against the design canvas itself. Left and top stay 0,
            // and width and height take the canvas size, or 0 when there is no canvas. So Right
            // puts the element's right edge at the canvas width, and the centre modes use half the
            // canvas size.
            if (selectedItemNames.Count == 1)
            {
                double left = 0;
                double top = 0;
                double width = designCanvas != null ? designCanvas.Width : 0;
                double height = designCanvas != null ? designCanvas.Height : 0;

                // x and y hold the new translation computed for non-line elements before it is
                // written.
                double x = 0;
                double y = 0;

                // A name that no longer resolves to an element ends the call with nothing moved,
                // refreshed or recorded.
                LabelElement re = FindItemByName(selectedItemNames[0]);
                if (re == null) return;

                // cbounds is the extent the alignment works on. For a line it is the box spanned
                // by its start (translation) and end points, whichever way the line runs. For
                // other elements it is the bounds of the body after rotation by its angle, so a
                // rotated element aligns by its rotated outline rather than its unrotated body.
                Rect cbounds = Rect.Empty;

                if (re is LineElement)
                    cbounds = new Rect(Math.Min(((LineElement)re).GetTranslationX(), ((LineElement)re).GetEndX()),
                                            Math.Min(((LineElement)re).GetTranslationY(), ((LineElement)re).GetEndY()),
                                            Math.Abs(((LineElement)re).GetEndX() - ((LineElement)re).GetTranslationX()),
                                            Math.Abs(((LineElement)re).GetEndY() - ((LineElement)re).GetTranslationY()));
                else
                    cbounds = RotationMath.GetRotatedBounds(new Rect(re.GetTranslationX(), re.GetTranslationY(), re.GetBodyWidth(), re.GetBodyHeight()), re.GetRotationAngle());

                // Locked or non-editable elements are left untouched, and no refresh or PushState
                // happens for them.
                if (re != null && !re.GetItem().Locked && re.GetItem().Editable)
                {
                    if (layoutAlignment == LayoutAlignment.Left)
                    {
                        if (re is LineElement)
                        {
                            // A line moves both endpoints together, keeping its length and
                            // direction, and whichever of start or end has the smaller X lands on
                            // left. The endpoint read by the first statement is written second, so
                            // the two statements cannot be swapped. Example: start 30, end 80
                            // becomes end 0 + 50 = 50, then start 0.
                            if (((LineElement)re).GetEndX() >= re.GetTranslationX())
                            {
                                ((LineElement)re).SetEndX(left + (((LineElement)re).GetEndX() - re.GetTranslationX()));
                                re.SetTranslationX(left);
                            }
                            else
                            {
                                // The start lies right of the end here. The start becomes left
                                // plus the line's width, computed from the old end, and only then
                                // does the end move to left.
                                re.SetTranslationX(left + (re.GetTranslationX() - ((LineElement)re).GetEndX()));
                                ((LineElement)re).SetEndX(left);
                            } 
                        }
                        else 
                        {
                            // The translation places the unrotated body. (cbounds.Width - body
                            // width) / 2 is the gap between a body's edge and its rotated bounds'
                            // edge when both share a centre. Example: a body 100 wide rotated 90
                            // degrees with height 40 has rotated width 40, so x = 0 + (40 - 100) /
                            // 2 = -30.
                            if (re.GetRotationAngle() != 0)
                                x = left + (cbounds.Width - re.GetBodyWidth()) / 2;
                            else
                                x = left;
                            // Only X changes; the element's vertical position is kept.
                            re.SetTranslationX(x);
                        }
                    }
                    else if (layoutAlignment == LayoutAlignment.Right)
                    {
                        if (re is LineElement)
                        {
                            // Right puts the larger of the line's two X coordinates at left +
                            // width and shifts the other by the same amount. Example: canvas width
                            // 200, start 30, end 80 gives start 200 - 50 = 150, then end 200.
                            if (((LineElement)re).GetEndX() >= re.GetTranslationX())
                            {
                                re.SetTranslationX(left + width - (((LineElement)re).GetEndX() - re.GetTranslationX()));
                                ((LineElement)re).SetEndX(left + width);
                            }
                            else
                            {
                                ((LineElement)re).SetEndX(left + width - (re.GetTranslationX() - ((LineElement)re).GetEndX()));
                                // The start is the rightmost point in this branch, so the end is
                                // computed from the old start first, and then the start is placed
                                // on the right edge.
                                re.SetTranslationX(left + width);
                            } 
                        }
                        else
                        {
                            // The rotated bounds are made flush with the right edge, then shifted
                            // by the same half-difference as for Left, because the translation
                            // describes the unrotated body.
                            if (re.GetRotationAngle() != 0)
                                x = left + width - cbounds.Width + (cbounds.Width - re.GetBodyWidth()) / 2;
                            else
                                x = left + width - cbounds.Width;
                            re.SetTranslationX(x);
                        }
                    }
                    else if (layoutAlignment == LayoutAlignment.Top)
                    {
                        if (re is LineElement)
                        {
                            // Top is the vertical counterpart of Left: the line endpoint with the
                            // smaller Y goes to top and the other keeps its offset, with the same
                            // read-before-write order.
                            if (((LineElement)re).GetEndY() >= re.GetTranslationY())
                            {
                                ((LineElement)re).SetEndY(top + (((LineElement)re).GetEndY() - re.GetTranslationY()));
                                re.SetTranslationY(top);
                            }
                            else
                            {
                                re.SetTranslationY(top + (re.GetTranslationY() - ((LineElement)re).GetEndY()));
                                ((LineElement)re).SetEndY(top);
                            } 
                        }
                        else
                        {
                            // The half-difference of rotated height and body height plays the same
                            // role as the width offset does for Left.
                            if (re.GetRotationAngle() != 0)
                                y = top + (cbounds.Height - re.GetBodyHeight()) / 2;
                            else
                                y = top;
                            re.SetTranslationY(y);
                        }
                    }
                    else if (layoutAlignment == LayoutAlignment.Bottom)
                    {
                        if (re is LineElement)
                        {
                            // Bottom puts the larger Y endpoint at top + height, the canvas height
                            // here. Example: height 300, start Y 40, end Y 100 gives start 240 and
                            // end 300.
                            if (((LineElement)re).GetEndY() >= re.GetTranslationY())
                            {
                                re.SetTranslationY(top + height - (((LineElement)re).GetEndY() - re.GetTranslationY()));
                                ((LineElement)re).SetEndY(top + height);
                            }
                            else
                            {
                                ((LineElement)re).SetEndY(top + height - (re.GetTranslationY() - ((LineElement)re).GetEndY()));
                                re.SetTranslationY(top + height);
                            } 
                        }
                        else
                        {
                            // Rotated bounds are made flush with the bottom edge, then offset back
                            // to the body's translation by half the difference of rotated height
                            // and body height.
                            if (re.GetRotationAngle() != 0)
                                y = top + height - cbounds.Height + (cbounds.Height - re.GetBodyHeight()) / 2;
                            else
                                y = top + height - cbounds.Height;
                            re.SetTranslationY(y);
                        }
                    }
                    else if (layoutAlignment == LayoutAlignment.CenterHorizontal)
                    {
                        if (re is LineElement)
                        {
                            // tp and tp1 capture start and end X before either is written, so both
                            // centring formulas use the original positions. The line's midpoint
                            // moves to left + width / 2 with its length and direction kept.
                            // Example: canvas width 200, start 10, end 50 gives start 80, end 120.
                            double tp = re.GetTranslationX(), tp1 = ((LineElement)re).GetEndX();
                            if (((LineElement)re).GetEndX() >= re.GetTranslationX())
                            {
                                re.SetTranslationX(left + width / 2 - (tp1 - tp) / 2);
                                ((LineElement)re).SetEndX(left + width / 2 + (tp1 - tp) / 2);
                            }
                            else
                            {
                                // For a line running leftward, the start lands half its length
                                // right of centre and the end half its length left of centre.
                                re.SetTranslationX(left + width / 2 + (tp - tp1) / 2);
                                ((LineElement)re).SetEndX(left + width / 2 - (tp - tp1) / 2);
                            } 
                        }
                        else
                        {
                            // Both branches reduce to left + width / 2 - body width / 2, because
                            // the rotated-bounds terms cancel. So the body centre is placed on the
                            // horizontal middle whatever the rotation.
                            if (re.GetRotationAngle() != 0)
                                x = left + width / 2 - cbounds.Width / 2 + (cbounds.Width - re.GetBodyWidth()) / 2;
                            else
                                x = left + width / 2 - re.GetBodyWidth() / 2;
                            re.SetTranslationX(x);
                        }
                    }
                    else if (layoutAlignment == LayoutAlignment.CenterVertical)
                    {
                        if (re is LineElement)
                        {
                            // tp and tp1 hold the original start and end Y, so the second write
                            // does not see the first.
                            double tp = re.GetTranslationY(), tp1 = ((LineElement)re).GetEndY();
                            if (((LineElement)re).GetEndY() >= re.GetTranslationY())
                            {
                                // The line's midpoint moves to top + height / 2. Example: height
                                // 300, start Y 100, end Y 160 gives start 120, end 180.
                                re.SetTranslationY(top + height / 2 - (tp1 - tp) / 2);
                                ((LineElement)re).SetEndY(top + height / 2 + (tp1 - tp) / 2);
                            }
                            else
                            {
                                re.SetTranslationY(top + height / 2 + (tp - tp1) / 2);
                                ((LineElement)re).SetEndY(top + height / 2 - (tp - tp1) / 2);
                            } 
                        }
                        else
                        {
                            // As with horizontal centring, the rotated terms cancel, and y puts
                            // the body's vertical centre at the middle of the canvas.
                            if (re.GetRotationAngle() != 0)
                                y = top + height / 2 - cbounds.Height / 2 + (cbounds.Height - re.GetBodyHeight()) / 2;
                            else
                                y = top + height / 2 - re.GetBodyHeight() / 2;
                            re.SetTranslationY(y);
                        }
                    }
                    else if (layoutAlignment == LayoutAlignment.DistributeHorizontal)
                    {
                        // Distribution needs at least two elements, so with a single selection
                        // these modes return without any refresh.
                        return;
                    }
                    else if (layoutAlignment == LayoutAlignment.DistributeVertical)
                    {
                        return;
                    }

                    // The adorner is updated after the element has moved. Selection listeners, the
                    // selection display and the rulers follow, and PushState runs last, after
                    // every change.
                    UpdateAdorner(re);

                    OnSelectionChanged(EventArgs.Empty);
                    RefreshSelection();
                    UpdateRulers();
                    PushState();
                }
            }
            else if (selectedItemNames.Count > 1)
            {
                // With several elements, the reference is either the first selected element (align
                // modes) or the computed gap and outermost elements (distribute modes).
                double left = 0;
                double top = 0;
                double x = 0;
                double y = 0;

                // ventreHrz and vgranHrz track the smallest left edge and the largest right edge
                // among distributable elements. vgranVert and vpetitVert track the smallest top
                // and the largest bottom. Each starts at the opposite extreme, so the first
                // element examined replaces it.
                double ventreHrz = double.MaxValue;
                double vgranHrz = double.MinValue;
                double vgranVert = double.MaxValue;
                double vpetitVert = double.MinValue;

                // rightH and bottomV keep the right edge or bottom of the element with the
                // smallest left edge or top. Distribution starts placing elements after that one.
                double rightH = 0;
                double bottomV = 0;

                // width and height first accumulate the summed extents and then become the gap
                // between neighbours. In align modes they are overwritten with the reference
                // element's size.
                double width = 0;
                double height = 0;

                // bounds collects the union of all distributable extents. Union on Rect.Empty
                // yields the other rectangle, so the first union just copies bounds1.
                Rect bounds = Rect.Empty;
                Rect bounds1 = Rect.Empty;
                List<string> item_colEnOrdre = null;

                if (layoutAlignment == LayoutAlignment.DistributeHorizontal || layoutAlignment == LayoutAlignment.DistributeVertical)
                {
                    // itemsToSort maps each element name to its left edge or top for ordering. Add
                    // throws if the same name is added twice.
                    Dictionary<string, double> itemsToSort = new Dictionary<string, double>();

                    for (int i = 0; i < selectedItemNames.Count; i++)
                    {
                        LabelElement re = FindItemByName(selectedItemNames[i]);
                        // Missing, item-less, locked and non-editable elements are left out of the
                        // sums, the union and the ordering. They neither move nor affect the
                        // spacing.
                        if (re == null || re.GetItem() == null || re.GetItem().Locked || !re.GetItem().Editable)
                            continue;

                        // Extents are measured the same way as in the single-selection case:
                        // endpoint box for lines, rotated body bounds otherwise.
                        if (re is LineElement)
                            bounds1 = new Rect(Math.Min(((LineElement)re).GetTranslationX(), ((LineElement)re).GetEndX()),
                                            Math.Min(((LineElement)re).GetTranslationY(), ((LineElement)re).GetEndY()),
                                            Math.Abs(((LineElement)re).GetEndX() - ((LineElement)re).GetTranslationX()),
                                            Math.Abs(((LineElement)re).GetEndY() - ((LineElement)re).GetTranslationY()));
                        else
                            bounds1 = RotationMath.GetRotatedBounds(new Rect(re.GetTranslationX(), re.GetTranslationY(), re.GetBodyWidth(), re.GetBodyHeight()), re.GetRotationAngle());

                        width += bounds1.Width;
                        height += bounds1.Height;

                        if (layoutAlignment == LayoutAlignment.DistributeHorizontal)
                        {
                            // Only a strictly smaller left edge replaces the leftmost. On a tie,
                            // the element seen first keeps its right edge in rightH.
                            if (bounds1.X < ventreHrz)
                            {
                                ventreHrz = bounds1.X;
                                rightH = bounds1.X + bounds1.Width;
                            }
                            // Any element's right edge can raise vgranHrz, independently of the
                            // leftmost test.
                            if (bounds1.X + bounds1.Width > vgranHrz)
                                vgranHrz = bounds1.X + bounds1.Width;
                        }
                        else if (layoutAlignment == LayoutAlignment.DistributeVertical)
                        {
                            // Vertical distribution tracks the smallest top, with its bottom, and
                            // the largest bottom in the same way.
                            if (bounds1.Y < vgranVert)
                            {
                                vgranVert = bounds1.Y;
                                bottomV = bounds1.Y + bounds1.Height;
                            }
                            if (bounds1.Y + bounds1.Height > vpetitVert)
                                vpetitVert = bounds1.Y + bounds1.Height;
                        }

                        bounds.Union(bounds1);

                        // Elements are later ordered by left edge for horizontal distribution and
                        // by top for vertical distribution.
                        if (layoutAlignment == LayoutAlignment.DistributeHorizontal)
                            itemsToSort.Add(selectedItemNames[i], bounds1.X);
                        else
                            itemsToSort.Add(selectedItemNames[i], bounds1.Y);
                    }

                    // Fewer than two distributable elements ends the call without moving anything
                    // or refreshing.
                    if (itemsToSort.Count > 1)
                    {
                        // The free space inside the union is divided among n - 1 gaps. Example:
                        // extents 0-10, 15-25 and 50-60 give union width 60, summed widths 30 and
                        // gap (60 - 30) / 2 = 15. Overlapping elements can make the gap negative.
                        width = (bounds.Width - width) / (itemsToSort.Count - 1);
                        height = (bounds.Height - height) / (itemsToSort.Count - 1);

                        // The names are ordered by ascending left edge or top, so placement
                        // proceeds left to right or top to bottom.
                        item_colEnOrdre = (from it in itemsToSort orderby it.Value ascending select it).ToDictionary(t => t.Key, t => t.Value).Keys.ToList();
                    }
                    else
                        return;
                }
                else
                {
                    // Align modes use the selection list as it is, so the first selected element
                    // is the reference.
                    item_colEnOrdre = selectedItemNames;
                }

                if (item_colEnOrdre.Count > 1)
                {
                    // Placement begins at the far edge of the leftmost or topmost element, which
                    // itself stays where it is.
                    if (layoutAlignment == LayoutAlignment.DistributeHorizontal)
                        left = rightH;
                    else if (layoutAlignment == LayoutAlignment.DistributeVertical)
                        top = bottomV;

                    for (int i = 0; i < item_colEnOrdre.Count; i++)
                    {
                        // Each element's extent is recomputed from its current position when it is
                        // reached.
                        LabelElement re = FindItemByName(item_colEnOrdre[i]);
                        if (re != null)
                        {
                            if (re is LineElement)
                                bounds1 = new Rect(Math.Min(((LineElement)re).GetTranslationX(), ((LineElement)re).GetEndX()),
                                                Math.Min(((LineElement)re).GetTranslationY(), ((LineElement)re).GetEndY()),
                                                Math.Abs(((LineElement)re).GetEndX() - ((LineElement)re).GetTranslationX()),
                                                Math.Abs(((LineElement)re).GetEndY() - ((LineElement)re).GetTranslationY()));
                            else
                                bounds1 = RotationMath.GetRotatedBounds(new Rect(re.GetTranslationX(), re.GetTranslationY(), re.GetBodyWidth(), re.GetBodyHeight()), re.GetRotationAngle());
                            // In align modes the first element is never moved; its extent supplies
                            // left, top, width and height for the others. If its name does not
                            // resolve, these stay 0, and the rest align to the origin with zero
                            // size.
                            if (i == 0 && layoutAlignment != LayoutAlignment.DistributeHorizontal && layoutAlignment != LayoutAlignment.DistributeVertical)
                            {
                                left = bounds1.X;
                                top = bounds1.Y;
                                width = bounds1.Width;
                                height = bounds1.Height;
                            }
                            else if (re != null && !re.GetItem().Locked && re.GetItem().Editable)
                            {
                                // Locked and non-editable elements are skipped. The Left to
                                // CenterVertical branches reuse the single-selection formulas,
                                // with the first element's extent in place of the canvas and
                                // bounds1 in place of cbounds. In distribute modes the first
                                // sorted element also comes here, because the reference branch
                                // above excludes those modes.
                                if (layoutAlignment == LayoutAlignment.Left)
                                {
                                    if (re is LineElement)
                                    {
                                        if (((LineElement)re).GetEndX() >= re.GetTranslationX())
                                        {
                                            ((LineElement)re).SetEndX(left + (((LineElement)re).GetEndX() - re.GetTranslationX()));
                                            re.SetTranslationX(left);
                                        }
                                        else
                                        {
                                            re.SetTranslationX(left + (re.GetTranslationX() - ((LineElement)re).GetEndX()));
                                            ((LineElement)re).SetEndX(left);
                                        } 
                                    }
                                    else 
                                    {
                                        if (re.GetRotationAngle() != 0)
                                            x = left + (bounds1.Width - re.GetBodyWidth()) / 2;
                                        else
                                            x = left;
                                        re.SetTranslationX(x);
                                    }
                                }
                                else if (layoutAlignment == LayoutAlignment.Right)
                                {
                                    // Right edges are aligned to the reference's right edge, left
                                    // + width, keeping each line's length and direction.
                                    if (re is LineElement)
                                    {
                                        if (((LineElement)re).GetEndX() >= re.GetTranslationX())
                                        {
                                            re.SetTranslationX(left + width - (((LineElement)re).GetEndX() - re.GetTranslationX()));
                                            ((LineElement)re).SetEndX(left + width);
                                        }
                                        else
                                        {
                                            ((LineElement)re).SetEndX(left + width - (re.GetTranslationX() - ((LineElement)re).GetEndX()));
                                            re.SetTranslationX(left + width);
                                        } 
                                    }
                                    else
                                    {
                                        if (re.GetRotationAngle() != 0)
                                            x = left + width - bounds1.Width + (bounds1.Width - re.GetBodyWidth()) / 2;
                                        else
                                            x = left + width - bounds1.Width;
                                        re.SetTranslationX(x);
                                    }
                                }
                                else if (layoutAlignment == LayoutAlignment.Top)
                                {
                                    // Top edges, or the smaller Y endpoint of a line, are aligned
                                    // to the reference's top.
                                    if (re is LineElement)
                                    {
                                        if (((LineElement)re).GetEndY() >= re.GetTranslationY())
                                        {
                                            ((LineElement)re).SetEndY(top + (((LineElement)re).GetEndY() - re.GetTranslationY()));
                                            re.SetTranslationY(top);
                                        }
                                        else
                                        {
                                            re.SetTranslationY(top + (re.GetTranslationY() - ((LineElement)re).GetEndY()));
                                            ((LineElement)re).SetEndY(top);
                                        } 
                                    }
                                    else
                                    {
                                        if (re.GetRotationAngle() != 0)
                                            y = top + (bounds1.Height - re.GetBodyHeight()) / 2;
                                        else
                                            y = top;
                                        re.SetTranslationY(y);
                                    }
                                }
                                else if (layoutAlignment == LayoutAlignment.Bottom)
                                {
                                    // Bottom edges, or the larger Y endpoint of a line, are
                                    // aligned to the reference's bottom, top + height.
                                    if (re is LineElement)
                                    {
                                        if (((LineElement)re).GetEndY() >= re.GetTranslationY())
                                        {
                                            re.SetTranslationY(top + height - (((LineElement)re).GetEndY() - re.GetTranslationY()));
                                            ((LineElement)re).SetEndY(top + height);
                                        }
                                        else
                                        {
                                            ((LineElement)re).SetEndY(top + height - (re.GetTranslationY() - ((LineElement)re).GetEndY()));
                                            re.SetTranslationY(top + height);
                                        } 
                                    }
                                    else
                                    {
                                        if (re.GetRotationAngle() != 0)
                                            y = top + height - bounds1.Height + (bounds1.Height - re.GetBodyHeight()) / 2;
                                        else
                                            y = top + height - bounds1.Height;
                                        re.SetTranslationY(y);
                                    }
                                }
                                else if (layoutAlignment == LayoutAlignment.CenterHorizontal)
                                {
                                    // Each element's centre is moved onto the reference's
                                    // horizontal centre. For lines, the original X values are
                                    // captured first.
                                    if (re is LineElement)
                                    {
                                        double tp = re.GetTranslationX(), tp1 = ((LineElement)re).GetEndX();
                                        if (((LineElement)re).GetEndX() >= re.GetTranslationX())
                                        {
                                            re.SetTranslationX(left + width / 2 - (tp1 - tp) / 2);
                                            ((LineElement)re).SetEndX(left + width / 2 + (tp1 - tp) / 2);
                                        }
                                        else
                                        {
                                            re.SetTranslationX(left + width / 2 + (tp - tp1) / 2);
                                            ((LineElement)re).SetEndX(left + width / 2 - (tp - tp1) / 2);
                                        } 
                                    }
                                    else
                                    {
                                        // As in the single case, both branches give left + width /
                                        // 2 - body width / 2 for the reference's extent.
                                        if (re.GetRotationAngle() != 0)
                                            x = left + width / 2 - bounds1.Width / 2 + (bounds1.Width - re.GetBodyWidth()) / 2;
                                        else
                                            x = left + width / 2 - re.GetBodyWidth() / 2;
                                        re.SetTranslationX(x);
                                    }
                                }
                                else if (layoutAlignment == LayoutAlignment.CenterVertical)
                                {
                                    // Vertical centring onto the reference's middle, top + height
                                    // / 2, mirrors the horizontal case.
                                    if (re is LineElement)
                                    {
                                        double tp = re.GetTranslationY(), tp1 = ((LineElement)re).GetEndY();
                                        if (((LineElement)re).GetEndY() >= re.GetTranslationY())
                                        {
                                            re.SetTranslationY(top + height / 2 - (tp1 - tp) / 2);
                                            ((LineElement)re).SetEndY(top + height / 2 + (tp1 - tp) / 2);
                                        }
                                        else
                                        {
                                            re.SetTranslationY(top + height / 2 + (tp - tp1) / 2);
                                            ((LineElement)re).SetEndY(top + height / 2 - (tp - tp1) / 2);
                                        } 
                                    }
                                    else
                                    {
                                        if (re.GetRotationAngle() != 0)
                                            y = top + height / 2 - bounds1.Height / 2 + (bounds1.Height - re.GetBodyHeight()) / 2;
                                        else
                                            y = top + height / 2 - re.GetBodyHeight() / 2;
                                        re.SetTranslationY(y);
                                    }
                                }
                                else if (layoutAlignment == LayoutAlignment.DistributeHorizontal && width != 0)
                                {
                                    // When the computed gap is exactly 0, no element is moved. Any
                                    // element whose left edge equals the leftmost or whose right
                                    // edge equals the rightmost stays put. Each other element is
                                    // placed one gap after the running edge left. Example: with
                                    // gap 15 and left starting at 10, the middle element at 15-25
                                    // moves to 25.
                                    if (bounds1.X != ventreHrz && bounds1.X + bounds1.Width != vgranHrz)
                                    {
                                        // A line is shifted so its smaller X lands at left + width
                                        // (the gap), keeping length and direction. The same
                                        // read-before-write order applies as for Left.
                                        if (re is LineElement)
                                        {
                                            if (((LineElement)re).GetEndX() >= re.GetTranslationX())
                                            {
                                                ((LineElement)re).SetEndX(left + width + (((LineElement)re).GetEndX() - re.GetTranslationX()));
                                                re.SetTranslationX(left + width);
                                            }
                                            else
                                            {
                                                re.SetTranslationX(left + width + (re.GetTranslationX() - ((LineElement)re).GetEndX()));
                                                ((LineElement)re).SetEndX(left + width);
                                            } 
                                        }
                                        else
                                        {
                                            // For rotated elements, the rotated bounds start at
                                            // the new position and the body is offset by the
                                            // half-difference.
                                            if (re.GetRotationAngle() != 0)
                                                x = left + width + (bounds1.Width - re.GetBodyWidth()) / 2;
                                            else
                                                x = left + width;
                                            re.SetTranslationX(x);
                                        }

                                        // left advances past the element just placed plus one gap.
                                        // Continuing the example, left becomes 10 + 10 + 15 = 35.
                                        left += bounds1.Width + width;
                                     
                                    }
                                }
                                else if (layoutAlignment == LayoutAlignment.DistributeVertical && height != 0 && bounds1.Y != vgranVert && bounds1.Y + bounds1.Height != vpetitVert)
                                {
                                    // Vertical distribution uses tops, heights and the running
                                    // top. The zero-gap and outermost-element tests are folded
                                    // into the branch condition.
                                    if (re is LineElement)
                                    {
                                        if (((LineElement)re).GetEndY() >= re.GetTranslationY())
                                        {
                                            ((LineElement)re).SetEndY(top + height + (((LineElement)re).GetEndY() - re.GetTranslationY()));
                                            re.SetTranslationY(top + height);
                                        }
                                        else
                                        {
                                            re.SetTranslationY(top + height + (re.GetTranslationY() - ((LineElement)re).GetEndY()));
                                            ((LineElement)re).SetEndY(top + height);
                                        }
                                    }
                                    else
                                    {
                                        if (re.GetRotationAngle() != 0)
                                            y = top + height + (bounds1.Height - re.GetBodyHeight()) / 2;
                                        else
                                            y = top + height;
                                        re.SetTranslationY(y);
                                    }

                                    // top moves past the placed element plus one gap, ready for
                                    // the next element in order.
                                    top += bounds1.Height + height;
                                }

                                // The adorner is updated for every element that reaches this
                                // branch, including those a distribute mode left in place.
                                UpdateAdorner(re);
                            }
                        }
                    }

                    // The notifications and PushState run once for the whole group whenever two or
                    // more names were processed, even if every element was skipped.
                    OnSelectionChanged(EventArgs.Empty);
                    RefreshSelection();
                    UpdateRulers();
                    PushState();
                }
            }
        }
        /// <summary>
        /// Sets all selected elements to the same Width or Height or both to the same Width and Height.
        /// </summary>
        /// <param name="sameWidth">Sets selected elements to the same Width.</param>
        /// <param name="sameHeight">Sets selected elements to the same Height.</param>
        public void SetSelectedItemsToSameSize(bool sameWidth, bool sameHeight)
        {
            // Two or more elements are needed. The first selected element supplies the target size
            // and is never resized.
            if (selectedItemNames.Count > 1)
            {
                LabelElement first = FindItemByName(selectedItemNames[0]);
                // Nothing happens if the first name does not resolve or its element is not one of
                // the listed types, even when other selected elements could be resized.
                if (first != null)
                {
                    if (first is TextItemEditor || first is BarcodeDesignElement || first is ImageItemView || first is RectangleShapeElement ||
                        first is EllipseItemControl || first is LineElement || first is TableShapeElement || first is RepeaterCountFrame)
                    {
                        // refresh records that some element was resized; it is never reset inside
                        // the loop.
                        double w = 0, h = 0;
                        bool refresh = false;
                        // Each listed type supplies its body width and height. The reference's
                        // lock and editable flags are not checked, because it is only read.
                        if (first is TextItemEditor)
                        {
                            w = ((TextItemEditor)first).GetBodyWidth();
                            h = ((TextItemEditor)first).GetBodyHeight();
                        }
                        else if (first is BarcodeDesignElement)
                        {
                            w = ((BarcodeDesignElement)first).GetBodyWidth();
                            h = ((BarcodeDesignElement)first).GetBodyHeight();
                        }
                        else if (first is ImageItemView)
                        {
                            w = ((ImageItemView)first).GetBodyWidth();
                            h = ((ImageItemView)first).GetBodyHeight();
                        }
                        else if (first is RectangleShapeElement)
                        {
                            w = ((RectangleShapeElement)first).GetBodyWidth();
                            h = ((RectangleShapeElement)first).GetBodyHeight();
                        }
                        else if (first is EllipseItemControl)
                        {
                            w = ((EllipseItemControl)first).GetBodyWidth();
                            h = ((EllipseItemControl)first).GetBodyHeight();
                        }
                        else if (first is LineElement)
                        {
                            // A line's size is the box spanned by its endpoints. Example: start
                            // (10, 40) and end (70, 20) give w = 60, h = 20.
                            Rect r = new Rect(Math.Min(((LineElement)first).GetTranslationX(), ((LineElement)first).GetEndX()),
                                            Math.Min(((LineElement)first).GetTranslationY(), ((LineElement)first).GetEndY()),
                                            Math.Abs(((LineElement)first).GetEndX() - ((LineElement)first).GetTranslationX()),
                                            Math.Abs(((LineElement)first).GetEndY() - ((LineElement)first).GetTranslationY()));
                            w = r.Width;
                            h = r.Height;
                        }
                        else if (first is TableShapeElement)
                        {
                            w = ((TableShapeElement)first).GetBodyWidth();
                            h = ((TableShapeElement)first).GetBodyHeight();
                        }
                        else if (first is RepeaterCountFrame)
                        {
                            w = ((RepeaterCountFrame)first).GetBodyWidth();
                            h = ((RepeaterCountFrame)first).GetBodyHeight();
                        }

                        // The loop starts at 1 so the reference element is not resized.
                        for (int i = 1; i < selectedItemNames.Count; i++)
                        {
                            LabelElement re = FindItemByName(selectedItemNames[i]);
                            // Only elements with an item that is unlocked, editable and resizable
                            // are changed; others keep their size.
                            if (re != null && re.GetItem() != null && !re.GetItem().Locked && re.GetItem().Editable && re.GetItem().Resizable)
                            {
                                if (re is TextItemEditor)
                                {
                                    if (sameWidth)
                                        ((TextItemEditor)re).SetBodyWidth(w);
                                    if (sameHeight)
                                        ((TextItemEditor)re).SetBodyHeight(h);
                                    refresh = true;
                                }
                                else if (re is BarcodeDesignElement)
                                {
                                    if (sameWidth)
                                        ((BarcodeDesignElement)re).SetBodyWidth(w);
                                    if (sameHeight)
                                        ((BarcodeDesignElement)re).SetBodyHeight(h);
                                    refresh = true;
                                }
                                else if (re is ImageItemView)
                                {
                                    if (sameWidth)
                                        ((ImageItemView)re).SetBodyWidth(w);
                                    if (sameHeight)
                                        ((ImageItemView)re).SetBodyHeight(h);
                                    refresh = true;
                                }
                                else if (re is RectangleShapeElement)
                                {
                                    if (sameWidth)
                                        ((RectangleShapeElement)re).SetBodyWidth(w);
                                    if (sameHeight)
                                        ((RectangleShapeElement)re).SetBodyHeight(h);

                                    refresh = true;
                                }
                                else if (re is EllipseItemControl)
                                {
                                    if (sameWidth)
                                        ((EllipseItemControl)re).SetBodyWidth(w);
                                    if (sameHeight)
                                        ((EllipseItemControl)re).SetBodyHeight(h);

                                    refresh = true;
                                }
                                else if (re is LineElement)
                                {
                                    // A line is resized by moving its end to its start plus the
                                    // reference extent, so the start stays fixed. The end lands
                                    // right of or below the start whichever way the line ran
                                    // before. Example: start X 50, end X 20, w = 60 gives end X
                                    // 110.
                                    if (sameWidth)
                                        ((LineElement)re).SetEndX(w + ((LineElement)re).GetTranslationX());
                                    if (sameHeight)
                                        ((LineElement)re).SetEndY(h + ((LineElement)re).GetTranslationY());

                                    refresh = true;
                                }
                                else if (re is TableShapeElement)
                                {
                                    if (sameWidth)
                                        ((TableShapeElement)re).SetBodyWidth(w);
                                    if (sameHeight)
                                        ((TableShapeElement)re).SetBodyHeight(h);

                                    refresh = true;
                                }
                                else if (re is RepeaterCountFrame)
                                {
                                    if (sameWidth)
                                        ((RepeaterCountFrame)re).SetBodyWidth(w);
                                    if (sameHeight)
                                        ((RepeaterCountFrame)re).SetBodyHeight(h);

                                    refresh = true;
                                }

                                // Once refresh is true it stays true. So, from the first resized
                                // element on, every later element passing the checks gets its
                                // adorner updated, including types not handled above.
                                if (refresh)
                                    UpdateAdorner(re);
                            }
                        }

                        // Listeners, the selection display, rulers and PushState run once, and
                        // only if at least one element was resized.
                        if (refresh)
                        {
                            OnSelectionChanged(EventArgs.Empty);
                            RefreshSelection();
                            UpdateRulers();
                            PushState();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Snap in grid all contained elements in Label.
        /// </summary>
        public void SnapToGridAll()
        {
            // A label document must be loaded. Every visible element on the canvas is snapped, not
            // just the selection.
            if (labelDocument != null)
            {
                bool changed = false;
                // Each child of the design canvas is taken as a LabelElement by the foreach.
                foreach (LabelElement re in designCanvas.GetChildren())
                {
                    // Hidden elements keep their positions and do not count toward the change
                    // flag.
                    if (re.Visibility != Visibility.Visible)
                        continue;
                    
                    // SnapItemToGrid runs for every visible element and only the flag update is
                    // conditional, so later elements are still snapped after an earlier one
                    // reported a change.
                    bool res = SnapItemToGrid(re);
                    
                    if (!changed)
                        changed = res;
                }

                // The refresh, PushState and clipboard state update run once, and only if some
                // element reported a change. Unlike the align and size methods, no
                // OnSelectionChanged is raised here.
                if (changed)
                {
                    RefreshSelection();
                    UpdateRulers();
                    PushState();
                    UpdateClipboardState();
                }
            }
        }
    }
}
