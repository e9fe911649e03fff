using System.Collections.Generic;

/// <summary>
/// The editor's undo/redo history: a list of design snapshots (PrintBatch) with the position of
/// the one on screen, plus the position that was last saved, from which IsModified is worked out.
/// </summary>
internal sealed class ClipboardManager
{
    private readonly List<PrintBatch> states = new List<PrintBatch>();
    private int current = -1;
    private int savedIndex = -1;
    private bool forcedModified;

    /// <summary>
    /// Adds a snapshot after the current one. Snapshots that were undone are dropped, so they
    /// can no longer be redone.
    /// </summary>
    internal void Push(PrintBatch state)
    {
        if (current < states.Count - 1)
        {
            states.RemoveRange(current + 1, states.Count - current - 1);
            // The saved snapshot was among the dropped ones: no position matches it any more.
            if (savedIndex > current)
                savedIndex = -2;
        }
        states.Add(state);
        current = states.Count - 1;
    }

    internal bool CanUndo()
    {
        return current > 0;
    }

    internal bool CanRedo()
    {
        return current >= 0 && current < states.Count - 1;
    }

    /// <summary>Returns the snapshot before the current one, or null when there is none.</summary>
    internal PrintBatch Undo()
    {
        if (!CanUndo())
            return null;
        current--;
        return states[current];
    }

    /// <summary>Returns the snapshot after the current one, or null when there is none.</summary>
    internal PrintBatch Redo()
    {
        if (!CanRedo())
            return null;
        current++;
        return states[current];
    }

    internal void Clear()
    {
        states.Clear();
        current = -1;
        savedIndex = -1;
        forcedModified = false;
    }

    internal bool IsModified()
    {
        return forcedModified || current != savedIndex;
    }

    /// <summary>Takes the current snapshot as the saved one.</summary>
    internal void ResetModifyState()
    {
        savedIndex = current;
        forcedModified = false;
    }

    /// <summary>Keeps IsModified true until the next ResetModifyState or Clear.</summary>
    internal void MarkModified()
    {
        forcedModified = true;
    }

    /// <summary>
    /// Stores the selection in the current snapshot without adding an undo step, so undoing to it
    /// restores that selection.
    /// </summary>
    internal void SetEmptySelectionState(string[] selectedNames)
    {
        if (current >= 0)
            states[current].labelNames = selectedNames;
    }
}
