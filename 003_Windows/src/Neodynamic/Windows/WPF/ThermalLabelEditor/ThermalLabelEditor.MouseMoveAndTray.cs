/*
 * Handles pointer movement over the label design canvas, and keeps the canvas host, the selection
 * adorners and the tray of container items laid out. While the pointer is down, OnCanvasMouseMove
 * either sizes an element being drawn or, by activeHandleName, moves, reshapes, rotates or resizes
 * the selected items. It then stores the pointer as dragStartPoint, so the next event applies only
 * the new delta; with the pointer up it only picks a cursor. Edits end in RefreshSelection, which
 * measures the selection with GetSelectionBounds and pushes each item's zoomed geometry into
 * selectionTracker. LayoutTrayItems places container items below the label and passes the tray
 * height to ApplyCanvasSize through labelTopPadding.
 */
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.ThermalLabelEditor;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace Neodynamic.Windows.WPF.ThermalLabelEditor
{
    public partial class ThermalLabelEditor : Grid
    {
        /// <summary>
        /// Runs on every pointer move. With isPointerDown set it edits geometry and returns early;
        /// otherwise it falls through to the cursor choice at the end. Each edit uses only the
        /// movement since the previous event, because dragStartPoint is overwritten with the
        /// current point before that early return.
        /// </summary>
        private void OnCanvasMouseMove(object sender, MouseEventArgs e)
        {

            //if slide or dragging then ...
            if (isPointerDown)
            {
                LabelElement shape;
                int c;
                double diffX;
                double diffY;

                // Per-axis body growth and the matching translation shift, filled in by the resize
                // branch below and left at 0 by every other branch.
                double diffVisualX = 0;
                double diffVisualY = 0;
                double diffVisualWidth = 0;
                double diffVisualHeight = 0;

                // Sign factors set per resize handle. signX and signY multiply the rotated drag on
                // each axis before it is added to the body size, and 0 ignores that axis.
                // signDiffX and signDiffY steer the translation shift that goes with the size
                // change.
                int signX = 0;
                int signY = 0;
                int signDiffX = 0;
                int signDiffY = 0;

                // Shift is read once per event; only the line-handle branch uses it, to constrain
                // a line to horizontal or vertical.
                bool shiftIsDown = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
                int n;
                string selectedShapeName;
                double diffAngle;

                //new shape?
                Point curPoint = e.GetPosition(this);
                // GetPosition is relative to the editor, so the scroll offsets are added to put
                // the point in scrolled content space. dragStartPoint is stored from this same
                // adjusted value, so the two can be subtracted directly.
                curPoint.X += scrollViewer.HorizontalOffset;
                curPoint.Y += scrollViewer.VerticalOffset;
                // While the mouse is captured, a new element is being drawn from lastMousePosition
                // to the pointer, and the selection lists are not touched.
                if (isMouseCaptured)
                {
                    double diffX_new = curPoint.X - lastMousePosition.X;
                    double diffY_new = curPoint.Y - lastMousePosition.Y;

                    // Dragging down and right just grows the element from its anchor. Otherwise
                    // the size uses absolute deltas and the anchor moves to the pointer on each
                    // negative axis. For example, anchor (100,100) and pointer (80,130) give size
                    // 20×30 placed at (80,100).
                    if (diffX_new >= 0 && diffY_new >= 0)
                        selectionTracker.ResizeLastElement(new Size(diffX_new, diffY_new));
                    else
                    {
                        Size sz = new Size(Math.Abs(diffX_new), Math.Abs(diffY_new));
                        Point pt = lastMousePosition;
                        if (diffX_new < 0)
                            pt.X = curPoint.X;
                        if (diffY_new < 0)
                            pt.Y = curPoint.Y;

                        selectionTracker.PlaceLastElement(sz, pt);
                    }
                }
                else
                {
                    // The delta since the previous event, converted from screen pixels to design
                    // units. A 30 px move at zoomFactor 1.5 is 20 units.
                    diffX = (curPoint.X - dragStartPoint.X) / zoomFactor;
                    diffY = (curPoint.Y - dragStartPoint.Y) / zoomFactor;

                    int n2 = selectedItemNames.Count;
                    if (n2 > 0)
                    {
                        // This branch moves the whole selection by the delta. Container items and
                        // locked or non-editable items are skipped.
                        if (activeHandleName == PrefixChecks.EncodedSettingOne)
                        {
                            // Movement is held back until the pointer has left dragStartPoint2 by
                            // the system drag distance on either axis. On the event that crosses
                            // it, the delta becomes the full distance from dragStartPoint2, so
                            // movement taken under the threshold is not lost. With a 4 px minimum
                            // and moves of 2 then 3 px, the second event applies 5 px /
                            // zoomFactor.
                            if (!dragThresholdReached)
                            {
                                double distanceX = curPoint.X - dragStartPoint2.X;
                                double distanceY = curPoint.Y - dragStartPoint2.Y;

                                if (Math.Abs(distanceX) >= SystemParameters.MinimumHorizontalDragDistance ||
                                    Math.Abs(distanceY) >= SystemParameters.MinimumVerticalDragDistance)
                                {
                                    dragThresholdReached = true;
                                    diffX = distanceX / zoomFactor;
                                    diffY = distanceY / zoomFactor;
                                }
                            }

                            //move selected items
                            if (dragThresholdReached)
                            {
                                //check if snap
                                if (SnapToItems && selectedItemNames.Count > 0)
                                {
                                    // Snap guides are computed from where the dragged item or
                                    // group will be after this delta, in design units. A single
                                    // selected item that is missing or can contain children hides
                                    // both guide lines instead.
                                    if (selectedItemNames.Count == 1)
                                    {
                                        shape = FindItemByName(selectedItemNames[0]);
                                        if (shape != null && !shape.CanContainChildren())
                                        {
                                            double newShapeNewWorldX = shape.GetTranslationX() + diffX;
                                            double newShapeNewWorldY = shape.GetTranslationY() + diffY;
                                            UpdateSnapGuides(newShapeNewWorldX, newShapeNewWorldY);
                                        }
                                        else
                                        {
                                            designCanvas.GetHorizontalLine().Visibility = Visibility.Collapsed;
                                            designCanvas.GetVerticalLine().Visibility = Visibility.Collapsed;
                                        }
                                    }
                                    else
                                    {
                                        //move selected shapes area
                                        Rect newShapesArea = GetVisibleSelectionBounds();
                                        // GetVisibleSelectionBounds returns unscaled design units,
                                        // the same space as the translation values used in the
                                        // single-item case above.
                                        double areaNewWorldX = newShapesArea.X + diffX;
                                        double areaNewWorldY = newShapesArea.Y + diffY;
                                        UpdateSnapGuides(areaNewWorldX, areaNewWorldY);
                                    }
                                }

                                // Each selected item is shifted by the same delta. Container items
                                // and locked or non-editable items keep their position.
                                for (int i = 0; i < n2; i++)
                                {
                                    shape = FindItemByName(selectedItemNames[i]);
                                    if (shape != null && !shape.CanContainChildren() &&
                                    !shape.GetItem().Locked && shape.GetItem().Editable)
                                    {
                                        shape.SetTranslationX(shape.GetTranslationX() + diffX);
                                        shape.SetTranslationY(shape.GetTranslationY() + diffY);

                                        // A line's end point is stored apart from its translation,
                                        // so both ends are shifted to move the line without
                                        // changing its length or direction.
                                        if (shape is LineElement)
                                        {
                                            LineElement s = (LineElement)shape;
                                            s.SetEndX(s.GetEndX() + diffX);

                                            LineElement s1 = (LineElement)shape;
                                            s1.SetEndY(s1.GetEndY() + diffY);
                                        }

                                        // documentModified is set only when at least one item
                                        // actually moved.
                                        documentModified = true;
                                    }
                                }
                            }
                        }
                        else if (PrefixChecks.HasAlternatePrefix(activeHandleName))
                        {
                            // Line handles reshape only LineElement items that are unlocked,
                            // editable and resizable; other selected items are left as they are.
                            for (int i = 0; i < n2; i++)
                            {
                                shape = FindItemByName(selectedItemNames[i]);
                                if (shape != null && shape is LineElement &&
                                !shape.GetItem().Locked && shape.GetItem().Editable && shape.GetItem().Resizable)
                                {
                                    // With Shift held on a handle starting with
                                    // EncodedSettingTwelve, the line snaps to vertical or
                                    // horizontal by its longer extent. Start (0,0) and end (3,10)
                                    // give xDiff 3 ≤ yDiff 10, so EndX becomes 0 and only EndY
                                    // follows the pointer. Without Shift, such a handle goes to
                                    // the later branches.
                                    if (shiftIsDown && activeHandleName.StartsWith(PrefixChecks.EncodedSettingTwelve))
                                    {
                                        double xDiff = Math.Abs(((LineElement)shape).GetEndX() - shape.GetTranslationX());
                                        double yDiff = Math.Abs(((LineElement)shape).GetEndY() - shape.GetTranslationY());

                                        if (xDiff <= yDiff)
                                        {
                                            ((LineElement)shape).SetEndX(shape.GetTranslationX());
                                            ((LineElement)shape).SetEndY(((LineElement)shape).GetEndY() + diffY);
                                        }
                                        else
                                        {
                                            ((LineElement)shape).SetEndX(((LineElement)shape).GetEndX() + diffX);
                                            ((LineElement)shape).SetEndY(shape.GetTranslationY());
                                        }
                                    }
                                    else if (activeHandleName.StartsWith(PrefixChecks.EncodedSettingEleven))
                                    {
                                        ((LineElement)shape).SetTranslationX(shape.GetTranslationX() + diffX);
                                        ((LineElement)shape).SetTranslationY(shape.GetTranslationY() + diffY);
                                    }
                                    else
                                    {
                                        ((LineElement)shape).SetEndX(((LineElement)shape).GetEndX() + diffX);
                                        ((LineElement)shape).SetEndY(((LineElement)shape).GetEndY() + diffY);
                                    }
                                    documentModified = true;
                                }
                            }
                        }
                        else if (activeHandleName.StartsWith(PrefixChecks.EncodedSettingTen))
                        {
                            //rotate
                            ElementKind kind = ElementKind.Text;
                            // Rotation handle: the text after the EncodedSettingTen prefix,
                            // skipping one more character, is appended to a loaded string to name
                            // the tracker element. Text elements are searched first, then table
                            // elements. c is that element's tracker index and is also used as the
                            // index into selectedItemNames.
                            c = selectionTracker.FindTextElementIndex(EmbeddedStringLoader.GetString(381637211) + activeHandleName.Substring(PrefixChecks.EncodedSettingTen.Length + 1));
                            if (c < 0)
                            {
                                c = selectionTracker.FindTableElementIndex(EmbeddedStringLoader.GetString(381638872) + activeHandleName.Substring(PrefixChecks.EncodedSettingTen.Length + 1));
                                kind = ElementKind.Table;
                            }

                            // When neither lookup finds the element, c stays negative and nothing
                            // rotates on this event.
                            if (c >= 0)
                            {
                                shape = FindItemByName(selectedItemNames[c]);
                                if (shape != null && !shape.GetItem().Locked && shape.GetItem().Editable)
                                {
                                    shape.SetDecimalPlaces(AngleSnap);

                                    // Centre of the item's body in the same scrolled, zoomed space
                                    // as curPoint: origin, plus zoomed translation, plus half the
                                    // zoomed body size.
                                    double shapeWorldCenterX = originX + (shape.GetTranslationX() * zoomFactor) + ((shape.GetBodyWidth() * zoomFactor) / 2);
                                    double shapeWorldCenterY = originY + (shape.GetTranslationY() * zoomFactor) + ((shape.GetBodyHeight() * zoomFactor) / 2);

                                    // Atan2 measures from the positive x axis. Adding 90 below
                                    // makes a pointer straight above the centre 0 degrees, to the
                                    // right 90 and below 180.
                                    double angle = RotationMath.RadiansToDegrees(Math.Atan2(curPoint.Y - shapeWorldCenterY, curPoint.X - shapeWorldCenterX));

                                    // C# % keeps the sign, so a pointer up-left gives -135 + 90 =
                                    // -45, which is corrected to 315. The angle is then rounded to
                                    // whole degrees.
                                    angle = (angle + 90) % 360;
                                    if (angle < 0)
                                        angle += 360;
                                    angle = Math.Round(angle, 0);

                                    // The change from the old angle is kept, so the other selected
                                    // items turn by the same step instead of taking the same
                                    // absolute angle.
                                    diffAngle = angle - shape.GetRotationAngle();
                                    shape.SetRotationAngle(angle);

                                    // The tracker adorner at index c gets the new angle through
                                    // the method that matches the kind found above.
                                    if (kind == ElementKind.Text)
                                        selectionTracker.SetTextElementSpacing(c, shape.GetRotationAngle());
                                    else if (kind == ElementKind.Table)
                                        selectionTracker.SetTableElementRotation(c, shape.GetRotationAngle());

                                    // Other selected items are rotated by diffAngle, and their
                                    // tracker entries are updated with the same kind as the active
                                    // element.
                                    if (n2 > 1)
                                    {
                                        for (n = 0; n < n2; n++)
                                        {
                                            if (n != c)
                                            {
                                                //rotate remaining items by the same angle difference
                                                shape = FindItemByName(selectedItemNames[n]);
                                                if (shape != null && !shape.GetItem().Locked && shape.GetItem().Editable)
                                                {
                                                    shape.SetDecimalPlaces(AngleSnap);
                                                    // Here the sum is taken modulo 360 and rounded
                                                    // without being shifted into 0..360, so a negative
                                                    // result stays negative.
                                                    angle = (shape.GetRotationAngle() + diffAngle) % 360;
                                                    angle = Math.Round(angle, 0);
                                                    shape.SetRotationAngle(angle);

                                                    if (kind == ElementKind.Text)
                                                        selectionTracker.SetTextElementSpacing(n, shape.GetRotationAngle());
                                                    else if (kind == ElementKind.Table)
                                                        selectionTracker.SetTableElementRotation(n, shape.GetRotationAngle());
                                                }
                                            }
                                        }
                                    }

                                    documentModified = true;
                                }
                            }
                        }
                        else if (PrefixChecks.HasExpectedPrefix(activeHandleName))
                        {
                            // Resize handle: when the name holds the loaded marker string, the
                            // part before it is the handle kind and the part after it names the
                            // tracker element. Without the marker, the whole name is the handle
                            // kind and tracker index 0 is used.
                            int spl = activeHandleName.IndexOf(EmbeddedStringLoader.GetString(381637201));
                            selectedShapeName = (spl >= 0) ? activeHandleName.Substring(0, spl) : activeHandleName;
                            if (spl >= 0)
                            {
                                string tableCellItemName = EmbeddedStringLoader.GetString(381637211) + activeHandleName.Substring(spl + 1);
                                c = selectionTracker.FindTextElementIndex(tableCellItemName);
                                if (c < 0)
                                {
                                    tableCellItemName = EmbeddedStringLoader.GetString(381638872) + activeHandleName.Substring(spl + 1);
                                    c = selectionTracker.FindTableElementIndex(tableCellItemName);
                                }
                            }
                            else
                                c = 0;

                            if (c >= 0)
                            {
                                shape = FindItemByName(selectedItemNames[c]);
                                // Boxes, container items, and locked, non-editable or
                                // non-resizable items are not resized by handles.
                                if (shape != null && shape.GetElementKind() != ElementKind.Box && !shape.CanContainChildren() &&
                                    !shape.GetItem().Locked && shape.GetItem().Editable && shape.GetItem().Resizable)
                                {
                                    // These stay -1 unless a column or row tick is found, which
                                    // sends the change to the table-cell paths below.
                                    int selectedCol = -1;
                                    int selectedRow = -1;

                                    // Each handle kind fixes the four sign factors. At zero angle,
                                    // EncodedSettingTwo (-1,-1,-1,1) with a drag of (-10,-6) grows
                                    // the body by 10×6 and shifts its translation by (-10,-6), so
                                    // the far corner stays put. EncodedSettingSix (1,1,1,-1) with
                                    // a drag of (10,6) grows it by 10×6 with no translation
                                    // change.
                                    if (selectedShapeName == PrefixChecks.EncodedSettingTwo)
                                    {
                                        signX = -1;
                                        signY = -1;
                                        signDiffX = -1;
                                        signDiffY = 1;
                                    }
                                    else if (selectedShapeName == PrefixChecks.EncodedSettingThree)
                                    {
                                        signX = 0;
                                        signY = -1;
                                        signDiffX = -1;
                                        signDiffY = 1;
                                    }
                                    else if (selectedShapeName == PrefixChecks.EncodedSettingFour)
                                    {
                                        signX = 1;
                                        signY = -1;
                                        signDiffX = 1;
                                        signDiffY = 1;
                                    }
                                    else if (selectedShapeName == PrefixChecks.EncodedSettingFive)
                                    {
                                        signX = 1;
                                        signY = 0;
                                        signDiffX = 1;
                                        signDiffY = -1;
                                    }
                                    else if (selectedShapeName == PrefixChecks.EncodedSettingNine)
                                    {
                                        signX = -1;
                                        signY = 0;
                                        signDiffX = -1;
                                        signDiffY = 1;
                                    }
                                    else if (selectedShapeName == PrefixChecks.EncodedSettingEight)
                                    {
                                        signX = -1;
                                        signY = 1;
                                        signDiffX = -1;
                                        signDiffY = -1;
                                    }
                                    else if (selectedShapeName == PrefixChecks.EncodedSettingSeven)
                                    {
                                        signX = 0;
                                        signY = 1;
                                        signDiffX = 1;
                                        signDiffY = -1;
                                    }
                                    else if (selectedShapeName == PrefixChecks.EncodedSettingSix)
                                    {
                                        signX = 1;
                                        signY = 1;
                                        signDiffX = 1;
                                        signDiffY = -1;
                                    }
                                    //columns
                                    else if (selectedShapeName.StartsWith(PrefixChecks.EncodedSettingFourteen))
                                    {
                                        // The tracker element at index c is taken as a
                                        // RulerControl and searched for the tick named by the
                                        // whole handle; the tick's user data is the column index.
                                        // If either is missing, all signs stay 0, every increment
                                        // below is 0, and nothing is resized.
                                        RulerControl _table = selectionTracker.Children[c] as RulerControl;
                                        if (_table != null)
                                        {
                                            ShapeCanvas cr = _table.FindTick(activeHandleName);
                                            if (cr != null)
                                            {
                                                selectedCol = (int)cr.GetUserData();
                                                signX = -1;
                                                signY = 0;
                                                signDiffX = -1;
                                                signDiffY = 1;
                                            }
                                        }
                                    }
                                    //rows
                                    else if (selectedShapeName.StartsWith(PrefixChecks.EncodedSettingThirteen))
                                    {
                                        // Same lookup for a row tick; its user data is the row
                                        // index.
                                        RulerControl _table = selectionTracker.Children[c] as RulerControl;
                                        if (_table != null)
                                        {
                                            ShapeCanvas cr = _table.FindTick(activeHandleName);
                                            if (cr != null)
                                            {
                                                selectedRow = (int)cr.GetUserData();
                                                signX = 0;
                                                signY = -1;
                                                signDiffX = -1;
                                                signDiffY = 1;
                                            }
                                        }
                                    }

                                    // The pointer delta is turned by the inverse of the item's
                                    // rotation, so it is measured along the item's own axes. At 90
                                    // degrees, a drag of (0,10) becomes (10,0).
                                    Point diffPt1 = new Point(diffX, diffY);
                                    RotateTransform rtf = new RotateTransform(shape.GetRotationAngle());
                                    Point diffPt2 = rtf.Inverse.Transform(diffPt1);

                                    diffVisualX = diffPt2.X;
                                    diffVisualY = diffPt2.Y;

                                    //rotate incrementals from using sign's
                                    diffVisualX *= signX;
                                    diffVisualY *= signY;

                                    //rotate found increments 
                                    Point locDiffPt1 = new Point(signDiffX * diffVisualX / 2, signDiffY * diffVisualY / 2);
                                    // Half of the signed change is turned back by the inverse
                                    // rotation and combined with the other half to give the
                                    // translation shift applied with the size change. At zero
                                    // angle the rotation does nothing, as in the handle examples
                                    // above.
                                    Point locDiffPt2 = rtf.Inverse.Transform(locDiffPt1);

                                    diffVisualWidth = locDiffPt2.X - diffVisualX / 2;
                                    diffVisualHeight = locDiffPt2.Y + diffVisualY / 2;

                                    //check if resizing a table cell
                                    if (selectedCol >= 0)
                                    {
                                        // Column widths are converted to pixels, changed by the
                                        // horizontal shift and written back in the table's unit. A
                                        // change that would make the width zero or negative is
                                        // ignored. Dragging a column tick right by 10 at zero
                                        // angle gives diffVisualX -10 and diffVisualWidth 10, so
                                        // the column widens by 10.
                                        TableShapeItem _tableItem = shape.GetItem() as TableShapeItem;

                                        double[] columnsSize = _tableItem.GetColumnsSize();
                                        for (int k = 0; k < columnsSize.Length; k++)
                                            columnsSize[k] = UnitUtils.ToPixels(_tableItem.UnitType, columnsSize[k]);

                                        if (((columnsSize[selectedCol] + diffVisualWidth) > 0))
                                        {
                                            columnsSize[selectedCol] += diffVisualWidth;
                                            ((TableShapeItem)shape.GetItem()).Columns[selectedCol].Width =
                                            UnitUtils.PixelsToUnit(columnsSize[selectedCol], _tableItem.UnitType);

                                            shape.RefreshDetails();
                                        }
                                    }
                                    else if (selectedRow >= 0)
                                    {
                                        // Rows work the same way with the vertical shift
                                        // subtracted. A downward drag of 6 gives diffVisualY -6
                                        // and diffVisualHeight -6, so the row grows by 6.
                                        TableShapeItem _tableItem = shape.GetItem() as TableShapeItem;

                                        double[] rowsSize = _tableItem.GetRowsSize();
                                        for (int k = 0; k < rowsSize.Length; k++)
                                            rowsSize[k] = UnitUtils.ToPixels(_tableItem.UnitType, rowsSize[k]);

                                        if (((rowsSize[selectedRow] - diffVisualHeight) > 0))
                                        {
                                            rowsSize[selectedRow] -= diffVisualHeight;
                                            ((TableShapeItem)shape.GetItem()).Rows[selectedRow].Height =
                                            UnitUtils.PixelsToUnit(rowsSize[selectedRow], _tableItem.UnitType);

                                            shape.RefreshDetails();
                                        }
                                    }
                                    else
                                    {
                                        // The body changes only if both new sides stay above 1. A
                                        // drag that would collapse either side is dropped for both
                                        // axes on this event.
                                        if (((shape.GetBodyWidth() + diffVisualX) > 1) &&
                                            ((shape.GetBodyHeight() + diffVisualY) > 1))
                                        {
                                            shape.SetBodyWidth(shape.GetBodyWidth() + diffVisualX);
                                            shape.SetTranslationX(shape.GetTranslationX() + diffVisualWidth);

                                            shape.SetBodyHeight(shape.GetBodyHeight() + diffVisualY);
                                            shape.SetTranslationY(shape.GetTranslationY() - diffVisualHeight);
                                        }

                                        //keep processing if we have multiple objects selecteds
                                        if (n2 > 1)
                                        {
                                            // Every other unlocked, editable, resizable selected
                                            // item gets the same pointer delta and sign factors.
                                            // Each delta is turned by that item's own rotation,
                                            // and the same size limit applies.
                                            for (n = 0; n < n2; n++)
                                            {
                                                if (n != c)
                                                {
                                                    shape = FindItemByName(selectedItemNames[n]);
                                                    if (shape != null && !shape.GetItem().Locked && shape.GetItem().Editable && shape.GetItem().Resizable)
                                                    {
                                                        diffPt1 = new Point(diffX, diffY);
                                                        rtf = new RotateTransform(shape.GetRotationAngle());
                                                        diffPt2 = rtf.Inverse.Transform(diffPt1);

                                                        diffVisualX = diffPt2.X;
                                                        diffVisualY = diffPt2.Y;

                                                        //rotate incrementals from using sign's
                                                        diffVisualX *= signX;
                                                        diffVisualY *= signY;

                                                        //rotate found increments 
                                                        locDiffPt1 = new Point(signDiffX * diffVisualX / 2, signDiffY * diffVisualY / 2);
                                                        locDiffPt2 = rtf.Inverse.Transform(locDiffPt1);

                                                        diffVisualWidth = locDiffPt2.X - diffVisualX / 2;
                                                        diffVisualHeight = locDiffPt2.Y + diffVisualY / 2;


                                                        if (((shape.GetBodyWidth() + diffVisualX) > 1) &&
                                                            ((shape.GetBodyHeight() + diffVisualY) > 1))
                                                        {
                                                            shape.SetBodyWidth(shape.GetBodyWidth() + diffVisualX);
                                                            shape.SetTranslationX(shape.GetTranslationX() + diffVisualWidth);

                                                            shape.SetBodyHeight(shape.GetBodyHeight() + diffVisualY);
                                                            shape.SetTranslationY(shape.GetTranslationY() - diffVisualHeight);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    documentModified = true;
                                }
                            }
                        }


                        //update the selection area
                        UpdateAdornersByNames(selectedItemNames);

                        // Recomputes the selection bounds and pushes the new geometry into the
                        // tracker after any of the edits above.
                        RefreshSelection();
                    }


                }

                //set end drag point
                dragStartPoint = curPoint;

                // Rulers are refreshed on every move while the pointer is down, including while an
                // element is being drawn.
                UpdateRulers();
                return;

            }

            // Pointer up: the cursor is picked from the element under the pointer. The rotation
            // ellipse, resize rectangles and line handles are checked before the active tool.
            if (e.Source is Ellipse)
            {
                if (((Ellipse)e.Source).Name.StartsWith(PrefixChecks.EncodedSettingTen))
                {
                    Cursor = dragCursor;
                    return;
                }
            }
            else if (e.Source is Rectangle)
            {
                if (PrefixChecks.HasExpectedPrefix(((Rectangle)e.Source).Name))
                {
                    // The handle's Tag gives its angle when it holds a double; any other Tag is
                    // swallowed and leaves 0. The part of the name before the first underscore
                    // selects the resize icon.
                    double angle = 0;
                    try
                    {
                        if (((Rectangle)e.Source).Tag != null)
                            angle = (double)((Rectangle)e.Source).Tag;
                    }
                    catch { }
                    string resizerIcon = ((Rectangle)e.Source).Name.Substring(0, ((Rectangle)e.Source).Name.IndexOf('_'));
                    Cursor = ResizeCursorSelector.GetResizeCursor(angle, resizerIcon);
                    return;
                }
                else if (PrefixChecks.HasAlternatePrefix(((Rectangle)e.Source).Name))
                {
                    Cursor = Cursors.Cross;
                    return;
                }
            }

            // With any tool other than the pointer, the canvas shows a crosshair.
            if (activeTool != EditorTool.Pointer)
            {
                Cursor = Cursors.Cross;
                return;
            }

            Cursor = Cursors.Arrow;
        }


        /// <summary>
        /// Recomputes the frame corners and the canvas size whenever the editor itself is resized.
        /// </summary>
        private void OnEditorSizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateFrameCorners();
            RefreshCanvasSize();
        }

        private void RefreshCanvasSize()
        {
            ApplyCanvasSize();
        }


        /// <summary>
        /// The host is sized to the zoomed label plus ruler room, and its height also includes
        /// labelTopPadding and extraHeight. A 400-wide canvas at zoomFactor 1.5 with a 20 px ruler
        /// gives a host 620 wide. The selection is refreshed afterwards because its adorners use
        /// zoomed coordinates.
        /// </summary>
        internal void ApplyCanvasSize()
        {
            canvasHost.Width = Math.Round((designCanvas.Width * zoomFactor) + horizontalPadding.GetRulerSize());
            canvasHost.Height = Math.Round(((designCanvas.Height + labelTopPadding + extraHeight) * zoomFactor) +
             horizontalRuler.GetRulerSize());

            designCanvas.SetZoom(zoomFactor);
            RefreshSelection();
        }

        /// <summary>
        /// Lays the tray out at once, then queues ResetUpdateState at Loaded priority. Because
        /// isScrolling is set before queuing, later calls still lay out the tray but queue no
        /// second callback while the flag stays set.
        /// </summary>
        internal void QueueTrayRefresh()
        {
            LayoutTrayItems();

            if (!isScrolling)
            {
                if (designCanvas != null)
                {
                    isScrolling = true;
                    designCanvas.Dispatcher.BeginInvoke(
                            new Action(ResetUpdateState),
                            DispatcherPriority.Loaded
                        );
                }
            }

        }

        /// <summary>
        /// Places the non-active container items listed by itemIndices in a grid strip below the
        /// label, then resizes the canvas and refreshes the selection to match.
        /// </summary>
        private void LayoutTrayItems()
        {
            LabelElement trayItem = null;


            if (designCanvas == null)
                return;


            List<LabelElement> vTrayItems = new List<LabelElement>();
            //collect the items to show in the tray
            foreach (int trayItemIndex in itemIndices)
            {
                // Indices that are negative or past the end of the canvas children are skipped. So
                // are children that are not LabelElement, cannot contain children, or are active.
                if (trayItemIndex >= 0)
                {
                    if (trayItemIndex < designCanvas.GetChildren().Count)
                    {
                        trayItem = designCanvas.GetChildren()[trayItemIndex] as LabelElement;
                        if (trayItem != null && trayItem.CanContainChildren() && !trayItem.IsActive())
                        {
                            vTrayItems.Add(trayItem);
                        }
                    }
                }
            }

            // With nothing to show, the overlay is hidden and the padding drops to 0. The canvas
            // is not resized on this path.
            if (vTrayItems.Count == 0)
            {
                designCanvas.GetOverlay().Visibility = Visibility.Collapsed;
                labelTopPadding = 0;
                return;
            }


            // Sizes are clamped so the row count never divides by zero: the icon is at least 1,
            // the frame gap at least 0, and the icon gap a quarter of the icon but at least 2.
            double itemSize = Math.Max(1, TrayIconSize);
            double frameGap = Math.Max(0, TrayFrameGap);
            double itemGap = Math.Max(2, itemSize * 0.25);

            double trayW = designCanvas.Width;
            // As many icons per row as fit with a gap before each and one extra gap, but at least
            // one. A 400-wide canvas with 32 px icons has a gap of 8, so (400-8)/40 gives 9 per
            // row; 20 items need 3 rows and a tray height of 3×32 + 4×8 = 128.
            int iconsByRow = Math.Max(1, (int)((trayW - itemGap) / (itemSize + itemGap)));
            int rows = (int)Math.Ceiling((double)vTrayItems.Count / (double)iconsByRow);
            double trayH = (rows * itemSize) + ((rows + 1) * itemGap);

            double trayY = designCanvas.Height + frameGap;

            designCanvas.GetOverlay().SetColors(TrayBackColor, TrayBorderColor, LabelDocumentFrameCornerRadius);
            designCanvas.GetOverlay().SetPosition(0, trayY, trayW, trayH);
            designCanvas.GetOverlay().Visibility = Visibility.Visible;

            for (int i = 0, loopTo1 = vTrayItems.Count - 1; i <= loopTo1; i++)
            {
                // Items fill rows left to right. In that example, item 10 lands in column 1, row
                // 1, at x 48 and y trayY + 48.
                int column = i % iconsByRow;
                int row = i / iconsByRow;

                double newX = itemGap + (column * (itemSize + itemGap));
                double newY = trayY + itemGap + (row * (itemSize + itemGap));

                trayItem = vTrayItems[i];
                trayItem.SetTranslationX(newX);
                trayItem.SetTranslationY(newY);

                // Images and shape labels are resized to the icon size; other container kinds are
                // only moved.
                if (trayItem is ImageShapeElement)
                    ((ImageShapeElement)trayItem).Resize(itemSize);
                else if (trayItem is ShapeLabelElement)
                    ((ShapeLabelElement)trayItem).SetSize(itemSize);
            }

            // The tray height becomes labelTopPadding, which ApplyCanvasSize adds to the host
            // height, so it has to be set before that call.
            labelTopPadding = frameGap + trayH;
            ApplyCanvasSize();
            UpdateLabelPosition();
            designCanvas.UpdateLayout();
            RefreshSelection();
        }

        /// <summary>
        /// Linear search by body name that returns the first match, or null when no child has that
        /// name.
        /// </summary>
        private LabelElement FindItemByName(string name)
        {
            foreach (LabelElement item in designCanvas.GetChildren())
            {
                if (item.GetBodyName() == name)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Same search returning the child's position, or -1 when there is no match. Children that
        /// are not LabelElement are skipped.
        /// </summary>
        private int IndexOfItemName(string name)
        {
            int index = -1;
            for (int i = 0, count = designCanvas.GetChildren().Count; i < count; i++)
            {
                LabelElement item = designCanvas.GetChildren()[i] as LabelElement;
                if (item != null && item.GetBodyName() == name)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Bounding box of the selection in the scrolled, zoomed space used by the adorners. The
        /// union is built in design units and then scaled and offset: (10,20,30,40) at zoomFactor 2
        /// with origin (50,60) becomes (70,100,60,80).
        /// </summary>
        private Rect GetSelectionBounds()
        {
            Rect area = default(Rect);
            int count = selectedItemNames.Count;
            for (int i = 0; i < count; i++)
            {
                LabelElement shape = FindItemByName(selectedItemNames[i]);
                if (shape == null)
                    continue;

                Rect bounds;
                // A line's box is the normalised rectangle of its two ends, so a horizontal line
                // has height 0. Rotated items use their rotated bounds instead.
                if (shape is LineElement)
                {
                    double x1 = shape.GetTranslationX();
                    double y1 = shape.GetTranslationY();
                    double x2 = ((LineElement)shape).GetEndX();
                    double y2 = ((LineElement)shape).GetEndY();
                    bounds = new Rect(Math.Min(x1, x2), Math.Min(y1, y2), Math.Abs(x2 - x1), Math.Abs(y2 - y1));
                }
                else
                {
                    double angle = shape.GetRotationAngle();
                    bounds = new Rect(shape.GetTranslationX(), shape.GetTranslationY(), shape.GetBodyWidth(), shape.GetBodyHeight());
                    if (angle != 0)
                        bounds = RotationMath.GetRotatedBounds(bounds, angle);
                }

                // The first item sets the area and later items are unioned into it.
                if (i == 0)
                    area = bounds;
                else
                    area.Union(bounds);
            }

            area.X = area.X * zoomFactor + originX;
            area.Y = area.Y * zoomFactor + originY;
            area.Width *= zoomFactor;
            area.Height *= zoomFactor;
            return area;
        }

        /// <summary>
        /// Same union in unscaled design units but skipping container items; the move branch uses
        /// it to place the snap guides for a group.
        /// </summary>
        private Rect GetVisibleSelectionBounds()
        {
            Rect area = default(Rect);
            int count = selectedItemNames.Count;
            for (int i = 0; i < count; i++)
            {
                LabelElement shape = FindItemByName(selectedItemNames[i]);
                if (shape == null || shape.CanContainChildren())
                    continue;

                Rect bounds;
                if (shape is LineElement)
                {
                    double x1 = shape.GetTranslationX();
                    double y1 = shape.GetTranslationY();
                    double x2 = ((LineElement)shape).GetEndX();
                    double y2 = ((LineElement)shape).GetEndY();
                    bounds = new Rect(Math.Min(x1, x2), Math.Min(y1, y2), Math.Abs(x2 - x1), Math.Abs(y2 - y1));
                }
                else
                {
                    double angle = shape.GetRotationAngle();
                    bounds = new Rect(shape.GetTranslationX(), shape.GetTranslationY(), shape.GetBodyWidth(), shape.GetBodyHeight());
                    if (angle != 0)
                        bounds = RotationMath.GetRotatedBounds(bounds, angle);
                }

                if (i == 0)
                    area = bounds;
                else
                    area.Union(bounds);
            }

            return area;
        }

        /// <summary>
        /// Publishes the zoomed selection bounds through OnSelectionAreaChanged and brings the
        /// tracker in line with the selection. The tracker is hidden only when both width and
        /// height are 0 or less, so a straight horizontal or vertical line still shows.
        /// </summary>
        private void RefreshSelection()
        {
            contentBounds = GetSelectionBounds();
            OnSelectionAreaChanged(EventArgs.Empty);

            if (contentBounds.Width <= 0 && contentBounds.Height <= 0)
            {
                selectionTracker.HideAllElements();
                return;
            }

            int n = 0;
            int i = 0;
            bool bChanged = false;

            // The lists are compared in order against pendingItemNames, so the same names in a
            // different order also count as a change.
            if (selectedItemNames.Count != pendingItemNames.Count)
                bChanged = true;
            else
            {
                n = selectedItemNames.Count;
                for (; i < n; i++)
                {
                    if (selectedItemNames[i] != pendingItemNames[i])
                    {
                        bChanged = true;
                        break;
                    }
                }
            }


            // On a change, pendingItemNames takes a copy, extra tracker elements are removed, and
            // one element per found item is added in selection order. That order is what lets
            // OnCanvasMouseMove use a tracker index as an index into selectedItemNames.
            if (bChanged)
            {

                pendingItemNames.Clear();
                pendingItemNames.AddRange(selectedItemNames);
            }

            n = selectedItemNames.Count;
            if (n > 0)
            {
                if (bChanged)
                    selectionTracker.RemoveExtraElements();

                for (i = 0; i < n; i++)
                {
                    LabelElement shape = FindItemByName(selectedItemNames[i]);
                    if (shape != null)
                    {
                        if (bChanged)
                            selectionTracker.AddElement(shape.GetElementKind());

                        // Each update passes the zoomed size and the origin-offset position. Text
                        // and table entries also get their rotation first, plus the unscaled size,
                        // the document unit and the fractional digit count.
                        if (shape.GetElementKind() == ElementKind.Text)
                        {
                            selectionTracker.SetTextElementSpacing(i,
                                shape.GetRotationAngle());
                            selectionTracker.UpdateTextElement(i,
                                new Size(shape.GetBodyWidth() * zoomFactor, shape.GetBodyHeight() * zoomFactor),
                                new Point(originX + (shape.GetTranslationX() * zoomFactor),
                                originY + (shape.GetTranslationY() * zoomFactor)),
                                shape.GetBodyWidth(), shape.GetBodyHeight(),
                                labelDocument.UnitType, labelDocument.NumOfFractionalDigits, shape.GetItem());
                        }
                        else if (shape.GetElementKind() == ElementKind.Box)
                            selectionTracker.UpdateBoxElement(i,
                                new Size(shape.GetBodyWidth() * zoomFactor, shape.GetBodyHeight() * zoomFactor),
                                new Point(originX + (shape.GetTranslationX() * zoomFactor),
                                originY + (shape.GetTranslationY() * zoomFactor)));
                        else if (shape.GetElementKind() == ElementKind.Line && shape is LineElement)
                            selectionTracker.UpdateDimensionLine(i,
                                originX + (shape.GetTranslationX() * zoomFactor),
                                originY + (shape.GetTranslationY() * zoomFactor),
                                originX + ((shape as LineElement).GetEndX() * zoomFactor),
                                originY + ((shape as LineElement).GetEndY() * zoomFactor),
                                labelDocument.UnitType, labelDocument.NumOfFractionalDigits, shape.GetItem());
                        else if (shape.GetElementKind() == ElementKind.Table)
                        {
                            // Tables also receive zoomFactor, and lines pass both end points
                            // converted in the same way.
                            selectionTracker.SetTableElementRotation(i,
                                shape.GetRotationAngle());
                            selectionTracker.UpdateTableElement(i,
                                new Size(shape.GetBodyWidth() * zoomFactor, shape.GetBodyHeight() * zoomFactor),
                                new Point(originX + (shape.GetTranslationX() * zoomFactor),
                                originY + (shape.GetTranslationY() * zoomFactor)),
                                shape.GetBodyWidth(), shape.GetBodyHeight(),
                                labelDocument.UnitType, labelDocument.NumOfFractionalDigits, shape.GetItem(), zoomFactor);
                        }
                        else if (shape.GetElementKind() == ElementKind.Oval)
                            selectionTracker.UpdateOvalElement(i,
                                new Size(shape.GetBodyWidth() * zoomFactor, shape.GetBodyHeight() * zoomFactor),
                                new Point(originX + (shape.GetTranslationX() * zoomFactor),
                                originY + (shape.GetTranslationY() * zoomFactor)));
                    }
                }
            }
        }
    }
}
