/*
 * Pastes label items from a clipboard payload, reports whether a paste is possible, and holds a
 * few zoom and layout helpers for the editor. PasteFromXmlTemplate parses the payload's XML into a
 * ThermalLabel, then clones every item with new group names and a cascading offset before
 * inserting them. In Internal mode CanPaste2 answers from the list of clipboard ids. In System
 * mode it uses a cached flag, which StartClipboardMonitor, StopClipboardMonitor and
 * OnClipboardChanged keep in step with a clipboard listener. System clipboard reads go through
 * InvokeWithRetry, because clipboard access can throw COM exceptions for a moment.
 */
using System;
using System.Collections.Generic;
using Neodynamic.Windows.ThermalLabelEditor;
using Neodynamic.SDK.Printing;
using SkiaSharp;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Windows.Input;
using System.Windows.Documents;
using WinForms = System.Windows.Forms;

namespace Neodynamic.Windows.WPF.ThermalLabelEditor
{
    /// <summary>
    /// Represents a WPF Control for designing thermal labels.
    /// </summary>
    public partial class ThermalLabelEditor : Grid
    {
        void PasteFromXmlTemplate(ClipboardPayload payload)
        {
            ThermalLabel lTemplate = null;

            string baseXml = payload.XmlTemplate;

            try
            {
                // A payload whose XML cannot be parsed is dropped silently, and nothing is pasted.
                lTemplate = ThermalLabel.CreateFromXmlTemplate(baseXml);
            }
            catch
            {
                return;
            }

            // An empty template also ends the paste, before any paste counters are touched.
            if (lTemplate == null || lTemplate.Items.Count == 0)
                return;

            //clear list of Ids used for pasting in the same document
            if (hasPendingPaste)
            {
                hasPendingPaste = false;
                clipboardIds.Clear();
            }

            Item clonedItem;

            var clbId = EmbeddedStringLoader.GetString(381647006) + payload.SourceName;

            // The key is the same only when the last paste came from the same source name. Then
            // the counter grows, so each new copy cascades further from the original.
            if (lastPasteKeys.Count == 1 && lastPasteKeys[0] == clbId)
            {
                //same item, paste it again and again
                pageNumber++;
            }
            else
            {
                //different item, reset paste count
                pageNumber = 1;
                lastPasteKeys.Clear();
                lastPasteKeys.Add(clbId);
            }

            // Copies from this editor are always shifted, and the first one already sits 10 px
            // off. Copies from another editor start at their stored position. Example: the third
            // paste of one item from this editor gives pageNumber 3, so a 30 px offset. From
            // another editor it gives 20 px.
            int pasteCount = payload.SourceKey == editorInstanceId ? pageNumber : pageNumber - 1;

            var groups = new Dictionary<string, string>();

            string newGroupName;
            List<Item> itemsToBePasted = new List<Item>();
            foreach (var it in lTemplate.Items)
            {
                clonedItem = it.Clone();

                if(!string.IsNullOrWhiteSpace(clonedItem.GroupName) )
                {
                    // Every distinct source group maps to one new name for the whole paste. Pasted
                    // items stay grouped with each other but not with the items they were copied
                    // from.
                    if(! groups.TryGetValue(clonedItem.GroupName, out newGroupName))
                    {
                        newGroupName = "grp" + Guid.NewGuid().ToString("N");
                        groups.Add(clonedItem.GroupName, newGroupName);
                    }
                    clonedItem.GroupName = newGroupName;
                }

				if (pasteCount > 0)
				{
					// The pixel offset is turned into the item's own unit before it is added to X
					// and Y.
					var buffer = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.PixelsToUnit(10 * pasteCount, clonedItem.UnitType);
                    clonedItem.X += buffer;
					clonedItem.Y += buffer;
				}

                itemsToBePasted.Add(clonedItem);
            }

            // All clones are inserted in one call, with int.MaxValue as the insertion index.
            InsertItemsRange(int.MaxValue, itemsToBePasted);

            // A copy of selectedItemNames is passed, so the adorner update does not iterate the
            // live collection.
            UpdateAdornersByNames(new List<string>(selectedItemNames));
        }

        bool CanPaste2()
        {
            if (labelDocument == null)
                return false;

            // In Internal mode the system clipboard is never queried.
            if (clipboardMode != EditorClipboardMode.System)
                return clipboardIds.Count > 0;

            //if System and Clipboard changed Handler created then the cachedPasteAvailable (cached value) is already updated
            if (isClipboardBusy && cachedPasteAvailable.HasValue)
                return cachedPasteAvailable.Value;

            try
            {
                bool canPasteInSystem = false;
                // The result is cached only while the monitor is active, because only then does
                // OnClipboardChanged clear the cache when the clipboard changes. If the query
                // still fails after its retries, the internal id list is used instead.
                InvokeWithRetry(() => canPasteInSystem = Clipboard.ContainsData(EmbeddedStringLoader.GetString(381634486)));
                //store the result in cachedPasteAvailable (cached value)
                if (isClipboardBusy)
                    cachedPasteAvailable = canPasteInSystem;
                return canPasteInSystem;
            }
            catch
            {
                //fallback to internal clipboard format
                return clipboardIds.Count > 0;
            }
        }

        /// <summary>
        /// Creates a nonblocking watch on the Clipboard.
        /// </summary>
        void StartClipboardMonitor()
        {
            if (isClipboardBusy || clipboardMode != EditorClipboardMode.System)
                return;

            // The busy flag is set only when the listener was actually added, so a failed
            // registration leaves the cache unused.
            if(ClipboardWatcher.AddListener(OnClipboardChanged))
            {
                isClipboardBusy = true;
                cachedPasteAvailable = null;  //cachedPasteAvailable will be updated in next request
                UpdateClipboardState();
            }
        }

        /// <summary>
        /// Remove the nonblocking watch on the Clipboard.
        /// </summary>
        void StopClipboardMonitor()
        {
            if (!isClipboardBusy)
                return;

            ClipboardWatcher.RemoveListener(OnClipboardChanged);
            isClipboardBusy = false;
            // Once the listener is gone, nothing would clear a cached value, so the next check
            // must ask the system.
            cachedPasteAvailable = null; //need to ask the system for cachedPasteAvailable value in next CanPaste2 method (explicit request)
        }

        void OnClipboardChanged(object sender, EventArgs e)
        {
            cachedPasteAvailable = null; //need to ask the system for cachedPasteAvailable value in next CanPaste2 method (explicit request)
            UpdateClipboardState();
            // This makes WPF re-evaluate the CanExecute state of commands, so the Paste command's
            // state follows the new clipboard contents.
            CommandManager.InvalidateRequerySuggested();
        }

        internal void DisposeClipboardMonitor()
        {
            StopClipboardMonitor();
        }

        /// <summary>
        /// The action gets up to five attempts, 20 ms apart. On the fifth failure the filters no
        /// longer match, so the exception propagates. Any other exception type propagates at once.
        /// </summary>
        private static void InvokeWithRetry(Action action)
        {
            int _remainingReties = 5;
            for (int count = 1; ; count++)
            {
                try
                {
                    action();
                    break;
                }
                catch (System.Runtime.InteropServices.COMException ex) when (count < _remainingReties)
                {
                    int delayMs = 20;
                    System.Threading.Thread.Sleep(delayMs);
                }
                catch (System.Runtime.InteropServices.ExternalException) when (count < _remainingReties)
                {
                    int delayMs = 20;
                    System.Threading.Thread.Sleep(delayMs);
                }
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            StopClipboardMonitor();
        }

        private void ResetUpdateState()
        {
            isScrolling = false;
            LayoutTrayItems();
        }

        /// <summary>
        /// Removing the animation with null lets the local ScaleX value of 1 take effect again,
        /// since an active animation would override it.
        /// </summary>
        void ClearZoomAnimation(object sender, EventArgs e)
        {
            //clear previous animation if present
            zoomTransform.BeginAnimation(ScaleTransform.ScaleXProperty, null);
            zoomTransform.ScaleX = 1d;
        }

        /// <summary>
        /// Resets the current zoom.
        /// </summary>
        void ResetZoom()
        {
            this.Zoom = 0;
        }

        private sealed class ClipboardPayload
        {
            public string SourceKey;
            public string SourceName;
            public string XmlTemplate;
        }
    }
}
