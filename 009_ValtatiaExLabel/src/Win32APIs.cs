using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Valtatia.ExLabel
{
    /// <summary>
    /// Windows messages and calls used to hand a later launch's command line to the running
    /// window.
    /// </summary>
    public static class Win32APIs
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct FLASHWINFO
        {
            public uint cbSize;
            public IntPtr hwnd;
            public uint dwFlags;
            public uint uCount;
            public uint dwTimeout;
        }

        private const uint FLASHW_CAPTION = 1;
        private const uint FLASHW_TRAY = 2;

        [DllImport("user32.dll")]
        private static extern bool FlashWindowEx(ref FLASHWINFO pwfi);

        /// <summary>
        /// Flashes the window's caption and/or task bar button count times. Returns false where
        /// the system has no such call.
        /// </summary>
        public static bool FlashWindow(ref IntPtr hWnd, bool blnFlashTitleBar, bool blnFlashTray, int intCount)
        {
            var fi = new FLASHWINFO();
            fi.cbSize = (uint)Marshal.SizeOf(fi);
            fi.hwnd = hWnd;
            fi.dwFlags = (blnFlashTitleBar ? FLASHW_CAPTION : 0) | (blnFlashTray ? FLASHW_TRAY : 0);
            fi.uCount = (uint)intCount;
            try
            {
                return FlashWindowEx(ref fi);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Reads a command line handed over as base64 text of its XML form.
    /// </summary>
    public static class SerialHelper
    {
        public static object DeserializeFromBase64String(string strData)
        {
            var xs = new XmlSerializer(typeof(string[]));
            using (var ms = new MemoryStream(Convert.FromBase64String(strData)))
                return xs.Deserialize(ms);
        }
    }
}
