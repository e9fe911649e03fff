/*
 * Declares a two-value Register/UnRegister choice and a RECT struct of four sequentially laid-out
 * ints that match a native rectangle for interop calls.
 */
using System;
using System.Windows.Forms;

namespace SSRSNeodynamicBarcodeInstaller
{
    public enum Action
    {
        Register,
        UnRegister
    }

    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
