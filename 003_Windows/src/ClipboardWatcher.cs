/*
 * Raises clipboard-change notifications by giving each thread a hidden message-only window,
 * registering it as a clipboard format listener, and invoking the combined handler whenever the
 * window receives WM_CLIPBOARDUPDATE. AddListener creates the window on the first subscription and
 * RemoveListener disposes it once the last handler is gone; both must run on the same thread
 * because the window and handlers are thread-static.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

internal static class ClipboardWatcher
{
	[DllImport("user32.dll", SetLastError = true)]
	private static extern bool AddClipboardFormatListener(IntPtr hwnd);

	[DllImport("user32.dll", SetLastError = true)]
	private static extern bool RemoveClipboardFormatListener(IntPtr hwnd);

	/// <summary>
	/// Using this as the parent window makes the window message-only, so it is never shown but
	/// still receives messages.
	/// </summary>
	private static readonly IntPtr HWND_MESSAGE = new IntPtr(-3);

	[ThreadStatic]
	private static HwndSource hwndSource;

	[ThreadStatic]
	private static EventHandler clipboardUpdate;

	internal static bool AddListener(EventHandler action)
	{
		if (hwndSource == null)
		{
			hwndSource = new HwndSource(new HwndSourceParameters(nameof(ClipboardWatcher))
			{
				Width = 0,
				Height = 0,
				WindowStyle = 0,
				ParentWindow = HWND_MESSAGE,
			});
			hwndSource.AddHook(HwndHook);
			if (!AddClipboardFormatListener(hwndSource.Handle))
			{
				// Adding the listener failed, so the HwndSource must be disposed.
				hwndSource.Dispose();
				hwndSource = null;

				return false;
			}
		}
		// Adding the same handler twice subscribes it twice, so it must also be removed twice
		// before the window is released.
		clipboardUpdate += action;
		return true;
	}

	internal static void RemoveListener(EventHandler action)
	{
		clipboardUpdate -= action;
		if (clipboardUpdate == null)
		{
			if (hwndSource != null)
			{
				RemoveClipboardFormatListener(hwndSource.Handle);
				hwndSource.RemoveHook(HwndHook);
				hwndSource.Dispose();
				hwndSource = null;
			}
		}
	}

	private static IntPtr HwndHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
	{
		const int WM_CLIPBOARDUPDATE = 0x031D;
		if (msg == WM_CLIPBOARDUPDATE)
		{
			clipboardUpdate?.Invoke(null, EventArgs.Empty);
		}

		return IntPtr.Zero;
	}
}
