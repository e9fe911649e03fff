/*
 * Editor operations for snapping to grid, undo/redo history and duplex (front/back) design. Every
 * editing path ends in PushState, which either records a full snapshot from CaptureState in the
 * history held by the clipboard field or, when history is off, sets a modified flag. PushState
 * then calls UpdateUndoState to refresh CanUndo, CanRedo and IsModified and raise the change
 * events. Undo and Redo give a stored snapshot to RestoreState, which rebuilds the canvas
 * children, z-order, selection and active side from it. Duplex helpers decide which side each
 * element belongs to, hide elements on the inactive side, find elements that fall outside their
 * page, and animate the switch between sides.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Neodynamic.Windows.ThermalLabelEditor;
using Neodynamic.SDK.Printing;
using DuplexSide = Neodynamic.Windows.ThermalLabelEditor.DuplexSide;

namespace Neodynamic.Windows.WPF.ThermalLabelEditor
{
    public partial class ThermalLabelEditor : System.Windows.Controls.Grid
    {
        /// <summary>
        /// Snap current selected thermal label element (if any) to grid.
        /// </summary>        
        public void SnapToGridByCurrentSelection()
        {
            // With no document loaded the call does nothing, and no history entry is recorded.
            if (labelDocument != null)
            {
                // Ends up true if at least one SnapItemToGrid call reports a snap. Once it is
                // true, the remaining items are still snapped but their results are no longer
                // needed.
                bool snapped = false;
                foreach (var name in selectedItemNames)
                {
                    LabelElement itemControl = FindItemByName(name);
                    // Elements on the inactive duplex side are collapsed, so they are skipped even
                    // when their names are still selected.
                    if (itemControl != null && itemControl.Visibility == Visibility.Visible)
                    {
                        if (!snapped)
                            snapped = SnapItemToGrid(itemControl);
                        else
                            SnapItemToGrid(itemControl);
                    }
                }

                // Selection, rulers, the undo snapshot and clipboard state are refreshed only when
                // something actually moved, so a no-op snap leaves no undo step.
                if (snapped)
                {
                    RefreshSelection();
                    UpdateRulers();
                    PushState();
                    UpdateClipboardState();
                }
            }
        }

        /// <summary>
        /// Snap a thermal label element to grid by its name.        
        /// </summary>
        /// <param name="itemName">The thermal label element name to be snapped.</param>
        public void SnapToGridByItemName(string itemName)
        {
            if (labelDocument != null &&
                !string.IsNullOrEmpty(itemName))
            {
                bool snapped = false;
                // Only the first visible element whose item name matches is snapped. A later
                // element with the same name is left alone.
                foreach (LabelElement itemControl in designCanvas.GetChildren())
                {
                    if (itemControl.Visibility == Visibility.Visible &&
                        itemControl.GetItem().Name == itemName)
                    {
                        snapped = SnapItemToGrid(itemControl);
                        break;
                    }
                }

                if (snapped)
                {
                    RefreshSelection();
                    UpdateRulers();
                    PushState();
                    UpdateClipboardState();
                }
            }
        }

        /// <summary>
        /// Snap to grid a thermal label element by its item order index.        
        /// </summary>
        /// <param name="itemIndex">The thermal label element Index.</param>
        /// <remarks> Use ItemCount to retrieving the max itemIndex in the thermal label. 
        /// </remarks> 
        public void SnapToGridByItemIndex(int itemIndex)
        {
            // The index counts visible items only. For example, with three visible items an index
            // of 3 or -1 does nothing.
            if (labelDocument != null && itemIndex > -1)
            {
                List<LabelElement> itemControls = GetVisibleItems();
                bool snapped = false;
                if (itemIndex < itemControls.Count)
                {
                    LabelElement itemControl = itemControls[itemIndex];
                    if (itemControl.Visibility == Visibility.Visible)
                    {
                        snapped = SnapItemToGrid(itemControl);
                    }
                }
                if (snapped)
                {
                    RefreshSelection();
                    UpdateRulers();
                    PushState();
                    UpdateClipboardState();
                }
            }
        }


        /// <summary>
        /// Occurs when the undo/redo state for the window has changed.
        /// </summary>
        public event EventHandler UndoStateChanged
        {
            // Lock-free add: the combined delegate is swapped in only if the field still holds the
            // value that was read. If another thread changed it in between, the loop retries with
            // the new value. UpdateUndoState invokes the handlers stored here.
            add
            {
                EventHandler _safe = null;
                EventHandler _orig = selectionStateHandler;
                do
                {
                    _safe = _orig;
                    EventHandler _comb = (EventHandler)Delegate.Combine(_safe, value);
                    _orig = System.Threading.Interlocked.CompareExchange(ref selectionStateHandler, _comb, _safe);
                } while (_orig != _safe);
            }

            // Same compare-and-swap retry loop as add, using Delegate.Remove.
            remove
            {
                EventHandler _safe = null;
                EventHandler _orig = selectionStateHandler;
                do
                {
                    _safe = _orig;
                    EventHandler _comb = (EventHandler)Delegate.Remove(_safe, value);
                    _orig = System.Threading.Interlocked.CompareExchange(ref selectionStateHandler, _comb, _safe);
                } while (_orig != _safe);
            }
        }

        /// <summary>
        /// Called after every history change. UndoStateChanged is raised on every call, while
        /// ModifiedChanged is raised only when the computed modified state differs from the last
        /// reported one, which isUpdatingLayout stores.
        /// </summary>
        private void UpdateUndoState()
        {
            SetCanUndo(clipboard.CanUndo());
            SetCanRedo(clipboard.CanRedo());

            bool modifiedState = ComputeIsModified();
            SetIsModified(modifiedState);

            if (selectionStateHandler != null)
                selectionStateHandler(this, EventArgs.Empty);

            // For example, two edits in a row while already modified raise UndoStateChanged twice
            // but ModifiedChanged only once.
            if (modifiedState != isUpdatingLayout)
            {
                isUpdatingLayout = modifiedState;
                if (modifiedHandler != null)
                    modifiedHandler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets a value that indicates whether editor has been modified.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        [Bindable(true, BindingDirection.OneWay)]
        [Description("Gets a value that indicates whether editor has been modified.")]
        public bool IsModified
        {
            get { return (bool)GetValue(IsModifiedProperty); }
        }

        private void SetIsModified(bool value)
        {
            this.SetValue(IsModifiedPropertyKey, value);
        }

        /// <summary>
        /// Occurs when the IsModified property value changes.
        /// </summary>
        public event EventHandler ModifiedChanged
        {
            // Same compare-and-swap subscription loop as UndoStateChanged, here for the handlers
            // UpdateUndoState calls when the modified state flips.
            add
            {
                EventHandler _safe = null;
                EventHandler _orig = modifiedHandler;
                do
                {
                    _safe = _orig;
                    EventHandler _comb = (EventHandler)Delegate.Combine(_safe, value);
                    _orig = System.Threading.Interlocked.CompareExchange(ref modifiedHandler, _comb, _safe);
                } while (_orig != _safe);
            }

            remove
            {
                EventHandler _safe = null;
                EventHandler _orig = modifiedHandler;
                do
                {
                    _safe = _orig;
                    EventHandler _comb = (EventHandler)Delegate.Remove(_safe, value);
                    _orig = System.Threading.Interlocked.CompareExchange(ref modifiedHandler, _comb, _safe);
                } while (_orig != _safe);
            }
        }

        /// <summary>
        /// Call this method to tell editor that all changes have been saved.
        /// </summary>
        /// <remarks> This method must be called by your code when label template have been saved after editing in editor; this method will set the IsModified property to False.
        /// <br/>See also IsModified.
        /// </remarks> 
        public void MarkAsSaved()
        {
            // Without a document IsModified is already false, so there is nothing to reset.
            if (labelDocument == null)
                return;

            MarkHistorySaved();
            UpdateUndoState();
        }

        /// <summary>
        /// Clears both sources that ComputeIsModified reads: the history's own modified marker and
        /// the flag PushState sets when history is disabled.
        /// </summary>
        void MarkHistorySaved()
        {
            clipboard.ResetModifyState();
            isDesignLoaded = false;
        }

        /// <summary>
        /// A document changed while the history was disabled counts as modified regardless of the
        /// history. Otherwise the history's own modified marker decides.
        /// </summary>
        bool ComputeIsModified()
        {
            if (labelDocument == null)
                return false;

            if (isDesignLoaded)
                return true;

            return clipboard.IsModified();
        }

        /// <summary>
        /// Gets or sets a value that indicates whether to record element selection in undo history.
        /// </summary>
        [Category("Behavior") ]
        [Description("Gets or sets a value that indicates whether to record element selection in undo history.")]
        [DefaultValue(false)]
        public bool RecordSelectionInUndoHistory
        {
            get
            {
                // The setting is stored in isDuplexLayoutPending, and RecordSelectionState reads
                // it.
                return isDuplexLayoutPending;
            }

            set
            {
                isDuplexLayoutPending = value;
            }
        }

        /// <summary>
        /// When the setting is on, a selection change becomes a full undo step. When it is off,
        /// only the current selected names are handed to the history, and no new entry is pushed.
        /// </summary>
        private void RecordSelectionState()
        {            
            if (RecordSelectionInUndoHistory)
                PushState();
            else
                RecordSelection();            
        }

        private void RecordSelection()
        {
            clipboard.SetEmptySelectionState(selectedItemNames.ToArray());
        }

        /// <summary>
        /// Returns the Duplex Side that is currently active in editor.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        [Description("Returns the Duplex Side that is currently active in Editor.")]
        public DuplexSide ActiveDuplexSide
        {
            get { return duplexSide; }
        }

        /// <summary>
        /// Occurs when the ActiveDuplexSide property value changes.
        /// </summary>
        public event EventHandler ActiveDuplexSideChanged
        {
            // Same compare-and-swap subscription loop, for the handlers OnActiveDuplexSideChanged
            // invokes.
            add
            {
                EventHandler _safe = null;
                EventHandler _orig = activeSideHandlers;
                do
                {
                    _safe = _orig;
                    EventHandler _comb = (EventHandler)Delegate.Combine(_safe, value);
                    _orig = System.Threading.Interlocked.CompareExchange(ref activeSideHandlers, _comb, _safe);
                } while (_orig != _safe);
            }

            remove
            {
                EventHandler _safe = null;
                EventHandler _orig = activeSideHandlers;
                do
                {
                    _safe = _orig;
                    EventHandler _comb = (EventHandler)Delegate.Remove(_safe, value);
                    _orig = System.Threading.Interlocked.CompareExchange(ref activeSideHandlers, _comb, _safe);
                } while (_orig != _safe);
            }
        }

        /// <exclude/>
        protected virtual void OnActiveDuplexSideChanged(EventArgs e)
        {
            // Called by FlipDuplexSide after each flip, and by RestoreState only when the restored
            // side differs from the current one.
            if (activeSideHandlers != null)
                activeSideHandlers(this, e);
        }

        /// <summary>
        /// Occurs when there are duplex items out of design bounds.
        /// </summary>
        public event DuplexOutOfBoundsEventHandler DuplexItemsOutOfBounds
        {
            // Same compare-and-swap subscription loop, for DuplexItemsOutOfBounds handlers.
            add
            {
                DuplexOutOfBoundsEventHandler _safe = null;
                DuplexOutOfBoundsEventHandler _orig = duplexOutOfBoundsHandler;
                do
                {
                    _safe = _orig;
                    DuplexOutOfBoundsEventHandler _comb = (DuplexOutOfBoundsEventHandler)Delegate.Combine(_safe, value);
                    _orig = System.Threading.Interlocked.CompareExchange(ref duplexOutOfBoundsHandler, _comb, _safe);
                } while (_orig != _safe);
            }

            remove
            {
                DuplexOutOfBoundsEventHandler _safe = null;
                DuplexOutOfBoundsEventHandler _orig = duplexOutOfBoundsHandler;
                do
                {
                    _safe = _orig;
                    DuplexOutOfBoundsEventHandler _comb = (DuplexOutOfBoundsEventHandler)Delegate.Remove(_safe, value);
                    _orig = System.Threading.Interlocked.CompareExchange(ref duplexOutOfBoundsHandler, _comb, _safe);
                } while (_orig != _safe);
            }
        }

        /// <exclude />
        protected virtual void OnDuplexItemsOutOfBounds(DuplexOutOfBoundsEventArgs e)
        {
            if (duplexOutOfBoundsHandler != null)
                duplexOutOfBoundsHandler(this, e);
        }

        /// <summary>
        /// Occurs when a duplex item side has been changed (because out of bounds).
        /// </summary>
        public event DuplexItemSideChangedEventHandler DuplexItemSideChanged
        {
            // Same compare-and-swap subscription loop, for DuplexItemSideChanged handlers.
            add
            {
                DuplexItemSideChangedEventHandler _safe = null;
                DuplexItemSideChangedEventHandler _orig = duplexItemSideHandler;
                do
                {
                    _safe = _orig;
                    DuplexItemSideChangedEventHandler _comb = (DuplexItemSideChangedEventHandler)Delegate.Combine(_safe, value);
                    _orig = System.Threading.Interlocked.CompareExchange(ref duplexItemSideHandler, _comb, _safe);
                } while (_orig != _safe);
            }

            remove
            {
                DuplexItemSideChangedEventHandler _safe = null;
                DuplexItemSideChangedEventHandler _orig = duplexItemSideHandler;
                do
                {
                    _safe = _orig;
                    DuplexItemSideChangedEventHandler _comb = (DuplexItemSideChangedEventHandler)Delegate.Remove(_safe, value);
                    _orig = System.Threading.Interlocked.CompareExchange(ref duplexItemSideHandler, _comb, _safe);
                } while (_orig != _safe);
            }
        }

        /// <exclude />
        protected virtual void OnDuplexItemSideChanged(DuplexItemSideChangedEventArgs e)
        {
            if (duplexItemSideHandler != null)
                duplexItemSideHandler(this, e);
        }

        /// <summary>
        /// Gets or sets the out of design bounds setting policy.
        /// </summary>
        public DuplexOutOfBoundsPolicy DuplexOutOfBoundsHandling
        {
            get { return outOfBoundsPolicy; }
            set { outOfBoundsPolicy = value; }
        }


        /// <summary>
        /// Occurs before disabling duplex design.
        /// </summary>
        public event BeforeDuplexDesignDisabledEventHandler BeforeDuplexDesignDisabled
        {
            // Same compare-and-swap subscription loop, for BeforeDuplexDesignDisabled handlers.
            add
            {
                BeforeDuplexDesignDisabledEventHandler _safe = null;
                BeforeDuplexDesignDisabledEventHandler _orig = beforeDisabledHandlers;
                do
                {
                    _safe = _orig;
                    BeforeDuplexDesignDisabledEventHandler _comb = (BeforeDuplexDesignDisabledEventHandler)Delegate.Combine(_safe, value);
                    _orig = System.Threading.Interlocked.CompareExchange(ref beforeDisabledHandlers, _comb, _safe);
                } while (_orig != _safe);
            }

            remove
            {
                BeforeDuplexDesignDisabledEventHandler _safe = null;
                BeforeDuplexDesignDisabledEventHandler _orig = beforeDisabledHandlers;
                do
                {
                    _safe = _orig;
                    BeforeDuplexDesignDisabledEventHandler _comb = (BeforeDuplexDesignDisabledEventHandler)Delegate.Remove(_safe, value);
                    _orig = System.Threading.Interlocked.CompareExchange(ref beforeDisabledHandlers, _comb, _safe);
                } while (_orig != _safe);
            }
        }

        /// <exclude />
        protected virtual void OnBeforeDuplexDesignDisabled(BeforeDuplexDesignDisabledEventArgs e)
        {
            if (beforeDisabledHandlers != null)
                beforeDisabledHandlers(this, e);
        }

        /// <summary>
        /// Reassigns sides for every canvas child. Elements that can contain children always get no
        /// side. With forceToFront set, every other element goes to the front. Otherwise every
        /// element loses its side, and those in the list are also set active, which
        /// ApplySideVisibility treats as hidden and GetDuplexItemsOutOfBounds skips.
        /// </summary>
        private void SetSideForItems(bool forceToFront, List<LabelElement> itemCtrlsOutOfBounds)
        {
            foreach (LabelElement itemCtrl in designCanvas.GetChildren())
            {
                if (itemCtrl.CanContainChildren())
                {
                    itemCtrl.SetDuplexSide(null);
                    continue;
                }

                if (forceToFront)
                    itemCtrl.SetDuplexSide(DuplexSide.Front);
                else
                {
                    if (itemCtrlsOutOfBounds != null && itemCtrlsOutOfBounds.Contains(itemCtrl))
                        itemCtrl.SetActive(true);

                    itemCtrl.SetDuplexSide(null);
                }
            }
        }

        /// <summary>
        /// Gets the index of current side (page index).
        /// </summary>
        private int GetPageForPosition(double xPos)
        {
            // For example, if Pages[1].X is 400, then xPos 399.5 gives page 0 and xPos 400 gives
            // page 1. Outside a two-page duplex design every position is page 0.
            if (labelDocument != null && labelDocument.IsDuplexDesign && labelDocument.Pages.Count == 2 && xPos >= labelDocument.Pages[1].X)
                return 1;

            return 0;
        }


        /// <summary>
        /// Moves the item to its correct side.
        /// </summary>
        private void ApplyDefaultSide(LabelElement itemCtrl)
        {
            // Container elements and all elements of a non-duplex or non-two-page document get no
            // side, which keeps them visible on both sides. Other elements join the side currently
            // shown.
            if (itemCtrl.CanContainChildren())
                itemCtrl.SetDuplexSide(null);
            else if (labelDocument == null || !labelDocument.IsDuplexDesign || labelDocument.Pages.Count != 2)
                itemCtrl.SetDuplexSide(null);
            else
                itemCtrl.SetDuplexSide(duplexSide);
        }

        /// <summary>
        /// Makes selected controls visible or invisible depending on the active duplex side.
        /// </summary>
        private void ApplySideVisibility(LabelElement itemCtrl)
        {
            if (itemCtrl == null)
                return;
            // An element is shown when it has no side or its side is the active one, and it is not
            // set active. Active elements stay hidden on both sides.
            bool isVisible = (!itemCtrl.GetDuplexSide().HasValue || itemCtrl.GetDuplexSide().Value == duplexSide) && !itemCtrl.IsActive();

            // An element is hit-testable only when it is visible and its item is editable. An
            // element without an item counts as editable.
            bool isHitTestVisible = isVisible && (itemCtrl.GetItem() == null ? true : itemCtrl.GetItem().Editable);
            itemCtrl.IsHitTestVisible = isHitTestVisible;
            // Collapsed rather than Hidden, so elements on the inactive side take no layout space.
            itemCtrl.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Validates the item is within the page design bounds
        /// </summary>
        private bool IsWithinPage(LabelElement itemCtrl, ThermalLabelPage page)
        {
            // A missing element or page is reported as within bounds, so it never shows up in the
            // out-of-bounds results.
            if (itemCtrl == null || page == null)
                return true;

            // The page rectangle is anchored at 0,0 whatever the page's X offset, and its size is
            // converted from document units to pixels.
            Rect r = new Rect(0, 0,
                                UnitUtils.ToPixels(labelDocument.UnitType, page.Width),
                                UnitUtils.ToPixels(labelDocument.UnitType, page.Height));

            Rect itemCtrlRect = GetItemBounds(itemCtrl);

            // Edges count as inside. For example, on a 100x50 pixel page an element at x 90 with
            // width 10 fits, while width 15 reaches 105 and does not.
            return r.Contains(itemCtrlRect);
        }

        /// <summary>
        /// Gets all the items injected in back page that are out of duplex design bounds.
        /// </summary>
        public System.Collections.Generic.IReadOnlyList<DuplexOutOfBoundsItem> GetDuplexItemsOutOfBounds()
        {
            List<DuplexOutOfBoundsItem> result = new List<DuplexOutOfBoundsItem>();

            // Outside a two-page duplex design the result is an empty list, never null.
            if (labelDocument == null || (!labelDocument.IsDuplexDesign || labelDocument.Pages.Count != 2))
                return result;

            foreach (LabelElement itemCtrl in designCanvas.GetChildren())
            {
                // Active elements are already hidden and excluded from layout, and sideless
                // elements appear on both pages, so neither kind is checked.
                if (itemCtrl.IsActive())
                    continue;

                if (!itemCtrl.GetDuplexSide().HasValue)
                    continue;

                // The side's enum value is used directly as the index into Pages.
                ThermalLabelPage page = labelDocument.Pages[(int)itemCtrl.GetDuplexSide().Value];

                // Each reported item is converted to document units with the document's fractional
                // digits, and is paired with the side it was checked against.
                if (!IsWithinPage(itemCtrl, page))
                    result.Add(new DuplexOutOfBoundsItem(itemCtrl.ToItemUnits(labelDocument.UnitType, labelDocument.NumOfFractionalDigits), itemCtrl.GetDuplexSide().Value));
            }

            return result;
        }

        /// <summary>
        /// Toggles duplex side using animation.
        /// </summary>
        public void FlipDuplexSide()
        {
            // Same guard as OnLabelFlip. Outside a two-page duplex design the side never changes.
            if (labelDocument == null || !labelDocument.IsDuplexDesign || labelDocument.Pages.Count != 2)
                return;

            // The selection is cleared before the animation so no adorners remain from the side
            // being hidden.
            selectedItemNames.Clear();
            RefreshSelection();

            // Centering the scale on the zoomed canvas makes the flip shrink toward the middle
            // instead of toward the left edge.
            zoomTransform.CenterX = designCanvas.Width * zoomFactor / 2;
            zoomTransform.CenterY = designCanvas.Height * zoomFactor / 2;

            // First half: ScaleX runs from 1 to 0 over 120 ms. The side is swapped only when it
            // completes, while the canvas is squashed flat, so the swap itself is not seen.
            DoubleAnimation FlipAnimation1 = new DoubleAnimation(1d, 0d, TimeSpan.FromMilliseconds(120));
            FlipAnimation1.Completed += (s, e) =>
            {
                // Toggles between the two sides, and every step below uses the new value.
                duplexSide = duplexSide == DuplexSide.Front ? DuplexSide.Back : DuplexSide.Front;

                RenderLabelPreview();
                ApplyCanvasSize();
                UpdateLabelPosition();
                // Each element is shown or collapsed according to the new side.
                foreach (LabelElement itemCtrl in designCanvas.GetChildren())
                {
                    ApplySideVisibility(itemCtrl);
                }
                
                UpdateRulers();
                UpdateAdorners();

                // Selection changed is raised as well, because the selection was cleared before
                // the animation.
                OnActiveDuplexSideChanged(EventArgs.Empty); //notifies the active duplex side has been changed.
                OnSelectionChanged(EventArgs.Empty);

                // The flip is recorded as an undo step. CaptureState stores the new active side,
                // so undoing it returns to the previous side.
                PushState();

                // The center is recomputed because ApplyCanvasSize may have changed the canvas
                // size for the new side.
                zoomTransform.CenterX = designCanvas.Width * zoomFactor / 2;
                zoomTransform.CenterY = designCanvas.Height * zoomFactor / 2;

                // Second half: ScaleX runs from 0 back to 1 over another 120 ms, so the whole flip
                // takes about 240 ms.
                DoubleAnimation FlipAnimation2 = new DoubleAnimation(0d, 1d, TimeSpan.FromMilliseconds(120));
                FlipAnimation2.Completed += ClearZoomAnimation;
                zoomTransform.BeginAnimation(ScaleTransform.ScaleXProperty, FlipAnimation2);

            };

            zoomTransform.BeginAnimation(ScaleTransform.ScaleXProperty, FlipAnimation1);
        }

        /// <summary>
        /// Flip button handler: starts the duplex flip and reports whether there was a side to
        /// flip to.
        /// </summary>
        private bool OnLabelFlip()
        {
            // Repeats FlipDuplexSide's guard so the caller learns whether a flip was started.
            if (labelDocument == null || !labelDocument.IsDuplexDesign || labelDocument.Pages.Count != 2)
                return false;
            FlipDuplexSide();
            return true;
        }

        /// <summary>
        /// Gets a value that indicates whether the most recent action can be undone.
        /// </summary>
        public bool CanUndo
        {
            get { return (bool)GetValue(CanUndoProperty); }
        }

        private void SetCanUndo(bool value)
        {
            this.SetValue(CanUndoPropertyKey, value);
        }

        /// <summary>
        /// Gets a value that indicates whether the most recent undone action can be redone.
        /// </summary>
        public bool CanRedo
        {
            get { return (bool)GetValue(CanRedoProperty); }
        }

        private void SetCanRedo(bool value)
        {
            this.SetValue(CanRedoPropertyKey, value);
        }

        /// <summary>
        /// Undoes the last change.
        /// </summary>
        public void Undo()
        {
            // When there is nothing to undo, a null state reaches RestoreState, which ignores it.
            if (labelDocument != null)
                RestoreState(clipboard.Undo());
        }

        /// <summary>
        /// Redoes the last undone change.
        /// </summary>
        public void Redo()
        {
            if (labelDocument != null)
                RestoreState(clipboard.Redo());
        }

        /// <summary>
        /// Rebuilds the editor from a snapshot made by CaptureState. The canvas children are
        /// reconciled by name, not recreated, so elements present in both states are reused.
        /// </summary>
        private void RestoreState(PrintBatch state)
        {
            if (state == null)
                return;

            // The canvas is sized from the snapshot's document, converted to pixels, before the
            // document itself is updated.
            designCanvas.Width = UnitUtils.ToPixels(state.document.UnitType, state.document.Width);
            designCanvas.Height = UnitUtils.ToPixels(state.document.UnitType, state.document.Height);
            labelDocument.UpdateFrom(state.document);

            // The side change is computed before duplexSide is overwritten, so the event at the
            // end can be raised only when the side really changes.
            bool sideChanged = duplexSide != state.duplexSide;
            duplexSide = state.duplexSide;
            pageNumber = state.copies;

            lastPasteKeys.Clear();
            if (state.fieldNames != null)
                lastPasteKeys.AddRange(state.fieldNames);

            RenderLabelPreview();
            ApplyCanvasSize();
            UpdateLabelPosition();

            //remove the elements the restored state does not hold
            for (int i = designCanvas.GetChildren().Count - 1; i >= 0; i--)
            {
                // Runs from the last child to the first so that RemoveAt does not shift the
                // indices still to be visited.
                if (state.FindEntryByName(((LabelElement)designCanvas.GetChildren()[i]).GetBodyName()) == null)
                    designCanvas.GetChildren().RemoveAt(i);
            }

            for (int i = 0; i < state.entries.Count; i++)
            {
                PrintItemState entry = state.entries[i];
                // Elements the canvas still holds are updated in place. Any others are created
                // from the stored item.
                LabelElement element = FindItemByName(entry.GetTitle());
                if (element == null)
                {
                    element = LabelElement.CreateElementFor(entry.GetPrintItem());
                    element.SetUnit(labelDocument.UnitType);
                    element.SetOrderIndex(labelDocument.NumOfFractionalDigits);
                    element.SetOriginX(labelDocument.Margin.Left);
                    element.SetOriginY(labelDocument.Margin.Top);
                    ApplyItemSpecificSettings(element);
                    // The element receives a Clone of the stored item rather than the stored
                    // instance itself.
                    element.SetItem(entry.GetPrintItem().Clone());
                    element.SetBodyName(entry.GetTitle());
                    element.SetDuplexSide(entry.GetDuplexSide());
                    element.SetActive(entry.GetIsChecked());
                    ApplySideVisibility(element);
                    ApplyToolTipStyleTo(element);
                    element.SetScaleFactor(zoomFactor);
                    element.SetDecimalPlaces(AngleSnap);
                    // Only new elements are subscribed here. Reused elements keep their existing
                    // subscription, so handlers are not attached twice.
                    element.PropertyChanged += OnItemPropertyChanged;
                    element.RefreshDetails();
                    // Inserting at index i places each new element at its position in the
                    // snapshot's entry order.
                    designCanvas.GetChildren().Insert(i, element);
                }
                else
                {
                    element.SetUnit(labelDocument.UnitType);
                    element.SetOrderIndex(labelDocument.NumOfFractionalDigits);
                    element.SetOriginX(labelDocument.Margin.Left);
                    element.SetOriginY(labelDocument.Margin.Top);
                    ApplyItemSpecificSettings(element);
                    element.SetItem(entry.GetPrintItem().Clone());
                    element.SetDuplexSide(entry.GetDuplexSide());
                    element.SetActive(entry.GetIsChecked());
                    ApplySideVisibility(element);
                    element.RefreshDetails();
                }

                UpdateAdorner(element);
            }

            // itemIndices lists child indices in z-order. For example, a stored order of [2,0,1]
            // gives child 2 ZIndex 0, child 0 ZIndex 1 and child 1 ZIndex 2. This relies on the
            // children now matching the snapshot's entry order.
            itemIndices.Clear();
            itemIndices.AddRange(state.pageOrder);
            int count = itemIndices.Count;
            for (int i = 0; i < count; i++)
            {
                designCanvas.GetChildren()[itemIndices[i]].SetValue(Panel.ZIndexProperty, i);
            }

            QueueTrayRefresh();
            designCanvas.FlushLayoutAndMemory();

            // The saved selection is restored after the elements exist, so RefreshSelection can
            // find them.
            selectedItemNames.Clear();
            selectedItemNames.AddRange(state.labelNames);
            OnSelectionChanged(EventArgs.Empty);

            // CanUndo, CanRedo and IsModified are refreshed after the history moved its position.
            UpdateUndoState();
            RefreshSelection();
            UpdateRulers();
            RaiseViewRotationChanged(state.rotation);

            if (sideChanged)
                OnActiveDuplexSideChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Takes a full snapshot: document settings, z-order, selected names, each element
        /// converted to document units, and the editor's side and related values. Entries are added
        /// in canvas child order, which RestoreState's Insert(i) and z-order indices depend on.
        /// </summary>
        private PrintBatch CaptureState()
        {
            PrintBatch state = new PrintBatch();
            state.document.UpdateFrom(labelDocument);
            state.pageOrder = itemIndices.ToArray();
            state.labelNames = selectedItemNames.ToArray();

            foreach (LabelElement element in designCanvas.GetChildren())
            {
                PrintItemState entry = new PrintItemState();
                entry.SetPrintItem(element.ToItemUnits(labelDocument.UnitType, labelDocument.NumOfFractionalDigits));
                // Besides the item, each entry keeps its name, visibility, active flag and side,
                // so RestoreState can reapply visibility.
                entry.GetPrintItem().ConvertToUnit(labelDocument.UnitType, labelDocument.NumOfFractionalDigits);
                entry.GetPrintItem().UnitType = labelDocument.UnitType;
                entry.SetTitle(element.GetBodyName());
                entry.SetVisibility(element.Visibility);
                entry.SetIsChecked(element.IsActive());
                entry.SetDuplexSide(element.GetDuplexSide());
                state.entries.Add(entry);
            }

            state.duplexSide = duplexSide;
            state.copies = pageNumber;
            state.fieldNames = lastPasteKeys.ToArray();
            state.rotation = ViewRotation;
            return state;
        }

        /// <summary>
        /// With DisableClipboard set, no snapshot is taken. Instead a flag is set that keeps
        /// IsModified true until MarkAsSaved. UpdateUndoState runs in both cases.
        /// </summary>
        private void PushState()
        {
            if (!DisableClipboard)
                clipboard.Push(CaptureState());
            else
                isDesignLoaded = true;

            UpdateUndoState();
        }
    }
}
