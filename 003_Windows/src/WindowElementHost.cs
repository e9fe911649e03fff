using System;

internal partial class WindowElementHost
{
    private const uint GW_HWNDNEXT = 2;
    private const uint GW_CHILD = 5;

    /// <summary>
    /// Gives the host's native child windows (the WPF content's window) the host's Enabled state,
    /// so a disabled host also stops input to the editor inside it.
    /// </summary>
    private void UpdateChildWindowsEnabled()
    {
        if (!IsHandleCreated)
            return;
        for (IntPtr child = GetWindow(Handle, GW_CHILD); child != IntPtr.Zero; child = GetWindow(child, GW_HWNDNEXT))
            EnableWindow(child, Enabled);
    }
}
