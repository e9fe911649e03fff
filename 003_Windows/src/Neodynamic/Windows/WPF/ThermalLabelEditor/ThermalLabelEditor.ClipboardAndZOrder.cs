using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Input;
using Neodynamic.SDK.Printing;
using System.Windows.Documents;
using Control = System.Windows.Controls.Control;
using DuplexSide = Neodynamic.Windows.ThermalLabelEditor.DuplexSide;
using DuplexItemSideChangedEventArgs = Neodynamic.Windows.ThermalLabelEditor.DuplexItemSideChangedEventArgs;
using UnitUtils = Neodynamic.Windows.ThermalLabelEditor.UnitUtils;

namespace Neodynamic.Windows.WPF.ThermalLabelEditor
{
    public partial class ThermalLabelEditor : Grid
    {
        #region Properties Members...

        /// <summary>
        /// Determines whether the current ThermalLabelEditor has any selected items and, therefore, an object can be copied from this ThermalLabelEditor
        /// <example>
        /// To enable/disable a Copy menu-item using this property:
        /// <code>
        /// MenuItem1.Enabled = ThermalLabelEditor1.CanCopy;
        /// </code>
        /// </example>
        /// </summary>
        public bool CanCopy
        {
            get { return (bool)GetValue(CanCopyProperty); }
        }

        /// <summary>
        /// Determines whether the current ThermalLabelEditor has any selected items and, therefore, an object can be cutted from this ThermalLabelEditor
        /// <example>
        /// To enable/disable a Cut menu-item using this property:
        /// <code>
        /// MenuItem1.Enabled = ThermalLabelEditor1.CanCut;
        /// </code>
        /// </example>
        /// </summary>
        public bool CanCut
        {
            get { return (bool)GetValue(CanCutProperty); }
        }

        /// <summary>
        /// Determines whether the current ThermalLabelEditor has any items in clipboard ready to be pasted/duplicated into its surface
        /// <example>
        /// To enable/disable a Paste menu-item using this property:
        /// <code>
        /// MenuItem1.Enabled = ThermalLabelEditor1.CanPaste;
        /// </code>
        /// </example>
        /// </summary>
        public bool CanPaste
        {
            get { return (bool)GetValue(CanPasteProperty); }
        }
        #endregion

        #region Clipboard members...

        /// <summary>
        /// Copies the elements from ThermalLabelEditor, if any, selected by the end-user into the ClipboardItems
        /// </summary>
        public void Copy()
        {
            if (labelDocument != null)
            {
                //restore items of a pending cut...
                if (hasPendingPaste)
                {
                    foreach (string itemId in clipboardIds)
                    {
                        int indexOfItem = IndexOfItemName(itemId);
                        if (indexOfItem < 0)
                            continue;

                        var item = designCanvas.GetChildren()[indexOfItem] as LabelElement;
                        if (item != null)
                        {
                            item.SetActive(false);
                            ApplySideVisibility(item);
                        }
                    }
                    hasPendingPaste = false;
                }

                // An empty selection keeps the previous clipboard ids, so Copy with nothing
                // selected does not clear the clipboard.
                if (selectedItemNames.Count > 0)
                {
                    clipboardIds.Clear();
                    clipboardIds.AddRange(selectedItemNames);

                    CopyToClipboard();
                }

                UpdateClipboardState();
            }
        }


        /// <summary>
        /// Cuts the elements from ThermalLabelEditor, if any, selected by the end-user into the ClipboardItems
        /// </summary>
        public void Cut()
        {
            if (labelDocument != null)
            {
                // Copy runs first. It restores any earlier pending cut and loads clipboardIds from
                // the current selection before these items are marked as cut.
                Copy();

                // Items stay on the canvas until Paste. The flag tells Paste and Copy to restore
                // them rather than duplicate them.
                this.hasPendingPaste = true;

                LabelElement labelElement;
                foreach (string itemId in clipboardIds)
                {
                    labelElement = FindItemByName(itemId);

                    // Only items with settings that are marked Editable are touched here. Other
                    // selected ids still stay in the clipboard.
                    if (labelElement != null && labelElement.GetItem() != null && labelElement.GetItem().Editable)
                    {
                        labelElement.SetActive(true);
                        ApplySideVisibility(labelElement);
                    }
                }

                // The selection is cleared, so CanCopy and CanCut become false in the
                // UpdateClipboardState call below.
                selectedItemNames.Clear();
                RefreshSelection();
                UpdateRulers();
                PushState();
                OnSelectionChanged(EventArgs.Empty);

                UpdateClipboardState();
            }
        }

        /// <summary>
        /// Paste the elements currently in the ClipboardItems to the ThermalLabelEditor's surface
        /// </summary>
        public void Paste()
        {
            LabelElement thermalLabelElement;
            int indexOfItem;
            DuplexSide? itemDuplexSide;

            if (labelDocument != null)
            {
                // Content from the outside clipboard is preferred. When it pastes, the internal
                // clipboard ids are ignored and the clipboard state is not refreshed here.
                if (TryPasteFromClipboard())
                    return;


                if (clipboardIds.Count > 0)
                {
                    /*
                     pageNumber is used to offset the position of the pasted items.
                     Each time the clipboard content changes, pageNumber will be reset.
                    */

                    if (clipboardIds.Count != lastPasteKeys.Count)
                    {
                        pageNumber = 1;
                        lastPasteKeys.Clear();
                        lastPasteKeys.AddRange(clipboardIds);
                    }
                    else
                    {
                        bool changed = false;
                        for (int i = 0; i < clipboardIds.Count; i++)
                        {
                            if (clipboardIds[i] != lastPasteKeys[i])
                            {
                                changed = true;
                                break;
                            }
                        }

                        if (changed)
                        {
                            pageNumber = 1;
                            lastPasteKeys.Clear();
                            lastPasteKeys.AddRange(clipboardIds);
                        }
                        else
                        {
                            pageNumber++;
                        }
                    }

                    selectedItemNames.Clear();

                    //This is used to avoid replicate/paste duplicate groupnames and keep them all inside same group...
                    var renamedGroups = new Dictionary<string, string>();


                    foreach (string itemId in clipboardIds)
                    {
                        thermalLabelElement = FindItemByName(itemId);
                        if (thermalLabelElement == null)
                            continue;

                        // A pending cut does not create copies. The hidden originals are
                        // reactivated and moved to the current duplex side, which raises
                        // DuplexItemSideChanged. They are selected and brought to the front, and
                        // no offset is applied.
                        if (hasPendingPaste)
                        {
                            if (labelDocument.IsDuplexDesign && labelDocument.Pages.Count == 2)
                            {
                                itemDuplexSide = thermalLabelElement.GetDuplexSide();
                                if (itemDuplexSide.HasValue && itemDuplexSide.Value != duplexSide)
                                {
                                    var oldItemDuplexSide = itemDuplexSide.Value;
                                    thermalLabelElement.SetDuplexSide(duplexSide);
                                    OnDuplexItemSideChanged(new DuplexItemSideChangedEventArgs(
                                                                     thermalLabelElement.ToItemUnits(
                                                                         labelDocument.UnitType,
                                                                         labelDocument.NumOfFractionalDigits),
                                                                     oldItemDuplexSide, duplexSide));
                                }
                            }

                            thermalLabelElement.SetActive(false);
                            ApplySideVisibility(thermalLabelElement);

                            selectedItemNames.Add(thermalLabelElement.GetBodyName());

                            // BringToFront works on the whole selection built so far, so earlier
                            // restored items are restacked again on each pass.
                            BringToFront();
                            UpdateAdorner(thermalLabelElement);
                            continue;
                        }


                        var clientCopy = thermalLabelElement.CreateCopy();
                        clientCopy.SetDuplexSide(duplexSide);
                        clientCopy.SetActive(false);
                        clientCopy.SetItem(thermalLabelElement.ToItemUnits(labelDocument.UnitType,
                            labelDocument.NumOfFractionalDigits));


                        // Every copy whose group name matches another copy in the same paste gets
                        // the same new name. Pasted groups stay grouped together and never merge
                        // with the source group. The name ends with the current tick count plus the
                        // number of groups already renamed, so it changes on each paste and per group.
                        if (clientCopy.GetItem() != null && !string.IsNullOrWhiteSpace(clientCopy.GetItem().GroupName))
                        {
                            if (!renamedGroups.ContainsKey(clientCopy.GetItem().GroupName))
                            {
                                var newGroupName = EmbeddedStringLoader.GetString(381646289) + (DateTime.Now.Ticks + renamedGroups.Count).ToString();
                                renamedGroups.Add(clientCopy.GetItem().GroupName, newGroupName);
                            }

                            clientCopy.GetItem().GroupName = renamedGroups[clientCopy.GetItem().GroupName];
                        }


                        clientCopy.SetScaleFactor(zoomFactor);
                        // When the source item sits on the other side of a two-sided label, the
                        // offset is one step smaller. The first paste onto the other side then
                        // lands at the original position (pageNumber 1 gives 0 pixels), and later
                        // pastes start stepping from there.
                        int pastePositionBuffer = labelDocument.IsDuplexDesign && labelDocument.Pages.Count == 2 &&
                                                  thermalLabelElement.GetDuplexSide().HasValue &&
                                                  thermalLabelElement.GetDuplexSide().Value != duplexSide
                                                      ? pageNumber - 1
                                                      : pageNumber;
                        // The offset is computed in pixels and turned into document units. With
                        // pageNumber 3 on the same side, X and Y each move by the unit value of 30
                        // pixels.
                        clientCopy.GetItem().X += UnitUtils.PixelsToUnit(10 * pastePositionBuffer, labelDocument.UnitType);
                        clientCopy.GetItem().Y += UnitUtils.PixelsToUnit(10 * pastePositionBuffer, labelDocument.UnitType);

                        // The new element goes at the end of the canvas children. Its canvas index
                        // is appended to itemIndices, so it starts as the topmost item in the
                        // stacking order.
                        indexOfItem = designCanvas.GetChildren().Count;


                        this.itemIndices.Add(indexOfItem);

                        clientCopy.SetStackOrder(indexOfItem);

                        // Subscribe before RefreshDetails so that property changes raised while
                        // refreshing reach the editor.
                        clientCopy.PropertyChanged += new PropertyChangedEventHandler(OnItemPropertyChanged);
                        clientCopy.RefreshDetails();

                        ApplySideVisibility(clientCopy);

                        designCanvas.GetChildren().Add(clientCopy);

                        selectedItemNames.Add(clientCopy.GetBodyName());

                        UpdateAdorner(clientCopy);
                    }


                    QueueTrayRefresh();
                    RefreshSelection();
                    UpdateRulers();

                    // A cut can be pasted only once. The ids are cleared here, so a later Paste
                    // with no outside clipboard content does nothing.
                    if (hasPendingPaste)
                    {
                        clipboardIds.Clear();
                        hasPendingPaste = false;
                    }

                    PushState();
                    OnSelectionChanged(EventArgs.Empty);
                    OnNewItemCreated(EventArgs.Empty);
                }

                UpdateClipboardState();
            }
        }

        /// <summary>
        /// Gets the list of Item objects corresponding to the content currently in the ClipboardItems.
        /// </summary>
        /// <returns>List of Item objects</returns>
        public List<Item> ClipboardItems()
        {
            // Ids of items no longer on the canvas are skipped. The list can therefore be shorter
            // than the clipboard, and it is empty when no document is loaded.
            LabelElement thermalLabelElement;

            var clipboardItems = new List<Item>();

            if (labelDocument != null)
            {
                if (clipboardIds.Count > 0)
                {
                    foreach (string itemId in clipboardIds)
                    {
                        thermalLabelElement = FindItemByName(itemId);
                        if (thermalLabelElement == null)
                            continue;

                        clipboardItems.Add(thermalLabelElement.ToItemUnits(labelDocument.UnitType,
                            labelDocument.NumOfFractionalDigits));
                    }
                }
            }

            return clipboardItems;
        }
        #endregion

        #region TriggerClipboardState members ...

        private void SetCanCopy(bool value)
        {
            SetValue(CanCopyPropertyKey, value);
        }

        private void SetCanCut(bool value)
        {
            SetValue(CanCutPropertyKey, value);
        }

        private void SetCanPaste(bool value)
        {
            SetValue(CanPastePropertyKey, value);
        }
        #endregion

        #region Event Subscription...

        /// <summary>
        /// Raised when the clipboard state changes, e.g. after Cut, Copy or Paste.
        /// </summary>
        public event EventHandler ClipboardStateChanged
        {
            add { clipboardStateChanged += value; }
            remove { clipboardStateChanged -= value; }
        }

        /// <summary>
        /// Raised whenever a double click happens in the editing area of the ThermalLabelEditor.
        /// A double-click is defined as two clicks within the system's specified double-click time.
        /// </summary>
        public event MouseButtonEventHandler MouseDoubleClick
        {
            add { mouseButtonHandler += value; }
            remove { mouseButtonHandler -= value; }
        }
        #endregion

        #region Events Raisers...
        private void UpdateClipboardState()
        {
            SetCanCopy(selectedItemNames.Count > 0);
            // Cut uses the same rule as Copy: it is possible only while something is selected.
            SetCanCut(CanCopy);
            SetCanPaste(CanPaste2());

            if (clipboardStateChanged != null) clipboardStateChanged(this, EventArgs.Empty);
        }

        private void RaiseMouseDoubleClick(MouseButtonEventArgs e)
        {
            if (this.mouseButtonHandler != null)
                mouseButtonHandler(this, e);
        }

        #endregion Events Raisers

        #region ZIndex members...

        /// <summary>
        /// itemIndices lists canvas child indices from back to front. Each child's ZIndex is
        /// rewritten to its position in that list, so ZIndex values always run 0..n-1 with no
        /// duplicates.
        /// </summary>
        private void RefreshZOrder()
        {
            //Reset all ZIndexes so no more overlapping zIndexes occurs...
            var totalElements = itemIndices.Count;
            for (var i = 0; i < totalElements; i++)
            {
                designCanvas.GetChildren()[itemIndices[i]].SetValue(Panel.ZIndexProperty, i);
            }

            //Reorder the list of selected items by their stack order...
            totalElements = selectedItemNames.Count;
            if (totalElements > 0)
            {
                // The selection is re-sorted by stack order so that the forward and backward loops
                // meet the items in back-to-front order. Adding to the dictionary throws if two
                // selected items report the same stack order. FindItemByName must not return null
                // for any selected name.
                var sortedList = new SortedDictionary<int, string>();

                var canvasChildIndex = 0;
                for (var i = 0; i < totalElements; i++)
                {
                    canvasChildIndex = FindItemByName(selectedItemNames[i]).GetStackOrder();
                    sortedList.Add(canvasChildIndex, selectedItemNames[i]);
                }
                selectedItemNames.Clear();

                foreach (var item in sortedList)
                {
                    selectedItemNames.Add(item.Value);
                }

            }
            QueueTrayRefresh();
            PushState();
        }

        /// <summary>
        /// Brings the selected items of ThermalLabelEditor one level forward
        /// </summary>
        public void BringForward()
        {
            if (labelDocument != null)
            {
                int totalItemsZIndex = itemIndices.Count;

                if (selectedItemNames.Count > 0 && totalItemsZIndex > 1)
                {
                    int idx, newZIdx;
                    // The selection is walked from the front. Each item then moves up before the
                    // item behind it does, so neighbouring selected items keep their relative
                    // order and do not swap.
                    for (int i = selectedItemNames.Count - 1; i >= 0; i--)
                    {
                        idx = IndexOfItemName(selectedItemNames[i]);
                        if (idx >= 0)
                        {
                            newZIdx = itemIndices.IndexOf(idx);
                            // An item already at the front stays there. Because of this, a
                            // selected item directly behind it cannot pass it.
                            if (newZIdx < totalItemsZIndex - 1)
                            {
                                itemIndices.Remove(idx);
                                itemIndices.Insert(newZIdx + 1, idx);
                            }
                        }
                    }
                    RefreshZOrder();
                }
            }
        }


        /// <summary>
        /// Sends the selected items of ThermalLabelEditor one level backward
        /// </summary>
        public void SendBackward()
        {
            if (labelDocument != null)
            {
                int idx, newZIdx;
                int totalItemsZIndex = itemIndices.Count;

                if (selectedItemNames.Count > 0 && totalItemsZIndex > 1)
                {
                    // The selection is walked from the back for the same reason as in
                    // BringForward. An item at position 0 stays where it is.
                    for (int i = 0, cnt = selectedItemNames.Count; i < cnt; i++)
                    {
                        idx = IndexOfItemName(selectedItemNames[i]);
                        if (idx >= 0)
                        {
                            newZIdx = itemIndices.IndexOf(idx);
                            if (newZIdx > 0)
                            {
                                itemIndices.Remove(idx);
                                itemIndices.Insert(newZIdx - 1, idx);
                            }
                        }
                    }
                    RefreshZOrder();
                }
            }
        }


        /// <summary>
        /// Brings the selected items of ThermalLabelEditor to the front of all items
        /// </summary>
        public void BringToFront()
        {
            if (labelDocument != null)
            {
                if (selectedItemNames.Count > 0)
                {
                    int totalItemsZIndex = itemIndices.Count;

                    if (totalItemsZIndex > 1)
                    {
                        int idx;
                        // Going back to front and appending each item keeps the selected items in
                        // their current relative order at the top.
                        for (int i = 0, cnt = selectedItemNames.Count; i < cnt; i++)
                        {
                            idx = IndexOfItemName(selectedItemNames[i]);
                            if (idx >= 0)
                            {
                                itemIndices.Remove(idx);
                                itemIndices.Add(idx);
                            }
                        }
                        RefreshZOrder();
                    }
                }
            }
        }


        /// <summary>
        /// Sends the selected items of ThermalLabelEditor to the back of all items
        /// </summary>
        public void SendToBack()
        {
            if (labelDocument != null)
            {
                if (selectedItemNames.Count > 0)
                {
                    int totalItemsZIndex = itemIndices.Count;

                    if (totalItemsZIndex > 1)
                    {
                        int idx;
                        // Going front to back and inserting each item at 0 keeps the selected
                        // items in their current relative order at the bottom.
                        for (int i = selectedItemNames.Count - 1; i >= 0; i--)
                        {
                            idx = IndexOfItemName(selectedItemNames[i]);
                            if (idx >= 0)
                            {
                                itemIndices.Remove(idx);
                                itemIndices.Insert(0, idx);
                            }
                        }
                        RefreshZOrder();
                    }
                }
            }
        }

        #endregion

        #region Move members...

        /// <summary>
        /// Moves the selected items of the ThermalLabelEditor by the specified horizontal and vertical distances.
        /// </summary>
        /// <param name="deltaX">Horizontal distance of move</param>
        /// <param name="deltaY">Vertical distance of move</param>
        public void MoveSelectedItems(double deltaX, double deltaY)
        {
            if (selectedItemNames.Count > 0)
            {
                LabelElement thermalLabelElement;

                double offsetX = 0;
                double offsetY = 0;

                foreach (string itemId in selectedItemNames)
                {
                    thermalLabelElement = FindItemByName(itemId);

                    // Containers, locked items and items that are not editable are skipped, but
                    // the selection events and PushState still run once afterwards.
                    if (thermalLabelElement != null && !thermalLabelElement.CanContainChildren() && !thermalLabelElement.GetItem().Locked && thermalLabelElement.GetItem().Editable)
                    {
                        offsetX = thermalLabelElement.GetTranslationX() + deltaX;
                        offsetY = thermalLabelElement.GetTranslationY() + deltaY;

                        thermalLabelElement.SetTranslationX(offsetX);
                        thermalLabelElement.SetTranslationY(offsetY);

                        // A line stores its end point apart from its translation, so the end point
                        // must move by the same delta or the line would stretch.
                        if (thermalLabelElement is LineElement)
                        {
                            var lineCtrl = ((LineElement)thermalLabelElement);
                            lineCtrl.SetEndX(lineCtrl.GetEndX() + deltaX);
                            lineCtrl.SetEndY(lineCtrl.GetEndY() + deltaY);
                        }

                        UpdateAdorner(thermalLabelElement);
                    }
                }

                OnSelectionChanged(EventArgs.Empty);
                RefreshSelection();
                UpdateRulers();
                PushState();
            }
        }

        #endregion
    }
}
