/*
 * Groups static byte arrays, a data length and text fields on one sealed class; only Name and
 * Description are writable.
 */
using System.Runtime.CompilerServices;
namespace Neodynamic.SDK.Barcode;

sealed class Resources
{
    public static readonly byte[] KeyBytes;

    public static readonly byte[] DataBytes;

    public static readonly int DataLength;

    public static readonly string Title;

    public static readonly byte[] WatermarkText;

    public static string Name;

    public static string Description;

    internal static readonly string Label;
}
