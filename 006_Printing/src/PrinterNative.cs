/*
 * Moves printer DEVMODE data between byte arrays and the Windows print spooler. MergeDevMode opens
 * the printer and asks DocumentProperties for the required size. It can merge in a caller's
 * DEVMODE and show the driver's properties dialog, then returns the resulting DEVMODE bytes.
 * ValidateDevMode checks an array's size fields and device name before use, and SetDevMode copies
 * the bytes into a global memory block and applies that block to a PrintDocument. The private
 * helpers read the size fields at offsets 68 and 70 and the device name in the first 64 bytes.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Drawing.Printing;

internal static class PrinterNative
{
    #region PInvoke entry points

    [DllImport("winspool.drv", EntryPoint = "OpenPrinter", SetLastError = true, CharSet = CharSet.Unicode)]
    private static extern bool OpenPrinter(string printerName, out IntPtr hPrinter, IntPtr pd);

    [DllImport("winspool.drv", EntryPoint = "ClosePrinter", SetLastError = true)]
    private static extern bool ClosePrinter(IntPtr hPrinter);

    [DllImport("winspool.drv", EntryPoint = "DocumentProperties", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern int DocumentProperties(IntPtr hwnd, IntPtr hPrinter, string deviceName, IntPtr outDevMode, IntPtr inDevMode, int fMode);

    [DllImport("kernel32.dll", EntryPoint = "GlobalAlloc", SetLastError = true)]
    private static extern IntPtr GlobalAlloc(uint flags, UIntPtr bytes);

    [DllImport("kernel32.dll", EntryPoint = "GlobalLock", SetLastError = true)]
    private static extern IntPtr GlobalLock(IntPtr hMem);

    [DllImport("kernel32.dll", EntryPoint = "GlobalUnlock", SetLastError = true)]
    private static extern bool GlobalUnlock(IntPtr hMem);

    [DllImport("kernel32.dll", EntryPoint = "GlobalFree", SetLastError = true)]
    private static extern IntPtr GlobalFree(IntPtr hMem);

    #endregion

    #region Public API

    internal static byte[] MergeDevMode(string printerName, IntPtr hwnd, bool showDialog, byte[] initialDevMode)
    {
        // An empty name falls back to the default printer name from PrinterSettings.
        if (string.IsNullOrEmpty(printerName))
            printerName = new System.Drawing.Printing.PrinterSettings().PrinterName;

        if (initialDevMode != null)
            ValidateDevMode(initialDevMode, printerName);

        if (!OpenPrinter(printerName, out IntPtr hPrinter, IntPtr.Zero))
            throw new Win32Exception(Marshal.GetLastWin32Error(), "Could not open printer '" + printerName + "'.");

        IntPtr requiredDevMode = IntPtr.Zero;
        IntPtr initialDevModePtr = IntPtr.Zero;
        try
        {
            // With fMode 0 and no buffers, DocumentProperties returns the DEVMODE size the driver
            // needs, and that size is used to allocate the output buffer.
            int size = DocumentProperties(IntPtr.Zero, hPrinter, printerName, IntPtr.Zero, IntPtr.Zero, 0);
            if (size <= 0)
                throw new Win32Exception(Marshal.GetLastWin32Error(), "DocumentProperties (sized) failed for '" + printerName + "'.");

            requiredDevMode = Marshal.AllocHGlobal(size);
            const int DM_OUT_BUFFER = 0x2;

            int flags = DM_OUT_BUFFER;
            if (initialDevMode != null)
            {
                int initialDevModeSize = SizeOfDevMode(initialDevMode);
                // The input buffer holds at least size bytes, so the driver can read a full
                // DEVMODE even when the caller's array is shorter; only initialDevModeSize bytes
                // are copied in.
                initialDevModePtr = Marshal.AllocHGlobal(Math.Max(size, initialDevModeSize));
                Marshal.Copy(initialDevMode, 0, initialDevModePtr, initialDevModeSize);

                const int DM_IN_BUFFER = 0x8;
                flags |= DM_IN_BUFFER;
            }

            if (showDialog)
                flags |= 0x4; // DM_PROMPT

            // The window handle is passed only when the dialog is shown.
            int result = DocumentProperties((showDialog ? hwnd : IntPtr.Zero), hPrinter, printerName, requiredDevMode, initialDevModePtr, flags);
            if (result < 0)
                throw new Win32Exception(Marshal.GetLastWin32Error(), "DocumentProperties (sized) failed for '" + printerName + "'.");

            // When the prompt flag is set, any result other than IDOK (1) is treated as cancel and
            // returns null.
            if (showDialog && result != 1) //IDOK
                return null; //user clicked Cancel in the Printer Properties dialog

            // Size is dmSize + dmDriverExtra of the DEVMODE returned by DocumentProperties.
            int copySize = Math.Min(size, (ushort)Marshal.ReadInt16(requiredDevMode, 68) + (ushort)Marshal.ReadInt16(requiredDevMode, 70));

            byte[] devModeData = new byte[copySize];
            Marshal.Copy(requiredDevMode, devModeData, 0, copySize);
            return devModeData;
        }
        finally
        {
            // Both buffers are freed and the printer is closed on every path, including the throws
            // and the cancel return above.
            if (initialDevModePtr != IntPtr.Zero) Marshal.FreeHGlobal(initialDevModePtr);
            if (requiredDevMode != IntPtr.Zero) Marshal.FreeHGlobal(requiredDevMode);
            ClosePrinter(hPrinter);
        }
    }

    internal static void ValidateDevMode(byte[] allDevModeData, string printerName)
    {
        // 72 bytes are needed to read the two 16-bit size fields at offsets 68 and 70.
        if (allDevModeData == null || allDevModeData.Length < 72)
            throw new ArgumentException("Invalid DEVMODE byte array.");

        int dmSizeL = BitConverter.ToUInt16(allDevModeData, 68);
        int dmDriverExtra = BitConverter.ToUInt16(allDevModeData, 70);
        // A dmSize below 72 cannot cover these fields, and dmSize plus dmDriverExtra beyond the
        // array length would make later copies read past its end.
        if (dmSizeL < 72 || dmSizeL + dmDriverExtra > allDevModeData.Length)
            throw new ArgumentException("Invalid DEVMODE byte array.");

        string devModeName = GetDevModeDeviceName(allDevModeData);
        // The device-name check is skipped when no printer name is given.
        if (!string.IsNullOrEmpty(printerName))
        {
            if (!IsSamePrinterName(devModeName, printerName))
                throw new ArgumentException("The provided DEVMODE has a device name ('" + devModeName + "') that does not match the printer name '" + printerName + "'.");
        }
    }

    internal static void SetDevMode(PrintDocument doc, byte[] allDevModeData)
    {
        IntPtr hGlob = IntPtr.Zero;
        // Nothing is validated here, so the array must hold at least dmSize plus dmDriverExtra
        // bytes, which ValidateDevMode checks.
        int totalSize = SizeOfDevMode(allDevModeData);
        hGlob = GlobalAlloc(0x0042 /* GMEM_MOVEABLE | GMEM_ZEROINIT */, (UIntPtr)(uint)totalSize);

        if (hGlob == IntPtr.Zero)
            throw new Win32Exception(Marshal.GetLastWin32Error());

        try
        {
            // GlobalLock gives a pointer into the movable block, and the block is unlocked before
            // its handle is passed on.
            IntPtr pDevMode = GlobalLock(hGlob);
            if (pDevMode == IntPtr.Zero)
                throw new Win32Exception(Marshal.GetLastWin32Error());

            try
            {
                Marshal.Copy(allDevModeData, 0, pDevMode, totalSize);
            }
            finally
            {
                GlobalUnlock(hGlob);
            }

            //apply copies to printersettings
            doc.PrinterSettings.SetHdevmode(hGlob);

            //apply landscape, paper kind, etc. to DefaultPageSettings
            doc.DefaultPageSettings.SetHdevmode(hGlob);
        }
        finally
        {
            // The block is freed after both SetHdevmode calls have used it.
            GlobalFree(hGlob);
        }
    }
    #endregion

    #region Private helpers
    private static int SizeOfDevMode(byte[] devMode)
    {
        int dmSizeL = BitConverter.ToUInt16(devMode, 68);
        int dmDriverExtra = BitConverter.ToUInt16(devMode, 70);
        return (dmSizeL + dmDriverExtra);
    }

    private static string GetDevModeDeviceName(byte[] allDevModeData)
    {
        // The 64 bytes decode to 32 UTF-16 characters; the name ends at the first NUL, or spans
        // all 32 characters if there is none.
        string devModeName = System.Text.Encoding.Unicode.GetString(allDevModeData, 0, 64);
        int devModeNameEndLimit = devModeName.IndexOf('\0');
        if (devModeNameEndLimit < 0) // no terminator found
            return devModeName;

        return devModeName.Substring(0, devModeNameEndLimit);
    }

    private static bool IsSamePrinterName(string devModeDeviceName, string printerName)
    {
        // Both names are cut to 31 characters and compared without regard to case, so a
        // 40-character printer name matches a stored name that holds its first 31 characters.
        if (printerName.Length > 31)
            printerName = printerName.Substring(0, 31);

        if (devModeDeviceName.Length > 31)
            devModeDeviceName = devModeDeviceName.Substring(0, 31);

        return string.Equals(devModeDeviceName, printerName, StringComparison.OrdinalIgnoreCase);
    }

    #endregion
}
