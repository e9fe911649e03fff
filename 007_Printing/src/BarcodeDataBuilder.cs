/*
 * Turns labels' barcode data and images into bytes to send to a printer. SymbolSpec holds fixed
 * integer tables that are picked by mode and index. PatternBarcode adds a weighted check digit to
 * the data and draws bars and spaces from character pairs. ImageSourceResolver chooses one source
 * from an ImageItem and returns a resized SKBitmap, leaving a per-thread error message when it
 * returns null. The static BarcodeDataBuilder methods then put a text or binary header naming the
 * graphic and its size in front of the bitmap's encoded bytes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Neodynamic.SDK.Printing;

/// <summary>
/// Pairs a mode number with an integer array. The constructor is private, so the only instances are
/// the static fields set up in the static constructor.
/// </summary>
internal sealed class SymbolSpec
{
    /// <summary>
    /// Returned by GetVersion. For alternate specs it is compared against ExtMode1 to ExtMode4 to
    /// choose which table GetCodewordCount reads.
    /// </summary>
    private uint _Width;
    private int[] _ModuleData;
    /// <summary>
    /// True sends GetCodewordCount to a one-based lookup in the shared tables. False makes it index
    /// GetBlockSizes by (index + 7) / 17.
    /// </summary>
    internal bool IsAlternate;

    private SymbolSpec(bool use256, uint width, params int[] data)
    {
        this._Width = width;
        this._ModuleData = data;
        this.IsAlternate = use256;
    }

    internal static readonly SymbolSpec Mode1;
    internal static readonly SymbolSpec Mode2;
    internal static readonly SymbolSpec Mode4;
    internal static readonly SymbolSpec Mode8;
    internal static readonly SymbolSpec Mode7;
    internal static readonly SymbolSpec Mode5;
    internal static readonly SymbolSpec ExtMode1;
    internal static readonly SymbolSpec ExtMode2;
    internal static readonly SymbolSpec ExtMode3;
    internal static readonly SymbolSpec ExtMode4;
    internal static readonly SymbolSpec ExtMode7;
    internal static readonly SymbolSpec ExtMode5;

    /// <summary>
    /// Each of the four tables has 32 entries, so the one-based index for the extended modes must
    /// be 1 to 32.
    /// </summary>
    private static int[] DataMatrixSizesModuleData = new int[]
    {
        4, 5, 6, 7, 7,
        5, 6, 7, 7, 8,
        5, 6, 7, 7, 8,
        8, 5, 7, 7, 8,
        8, 8, 7, 7, 8,
        8, 9, 7, 8, 8,
        8, 9
    };

    private static int[] DataMatrixWidths = new int[]
    {
        3, 5, 5, 6, 6,
        5, 5, 6, 6, 7,
        4, 5, 6, 6, 7,
        7, 5, 6, 6, 7,
        7, 8, 6, 7, 7,
        7, 8, 6, 7, 7,
        8, 8
    };

    private static int[] DataMatrixHeights = new int[]
    {
        3, 4, 5, 5, 6,
        4, 5, 5, 6, 6,
        3, 5, 5, 6, 6,
        7, 4, 5, 6, 6,
        7, 7, 6, 6, 7,
        7, 7, 6, 6, 7,
        7, 8
    };

    private static int[] DataMatrixMargins = new int[]
    {
        2, 3, 4, 5, 5,
        3, 4, 5, 5, 6,
        2, 4, 5, 5, 6,
        6, 3, 5, 5, 6,
        6, 7, 5, 5, 6,
        6, 7, 5, 6, 6,
        6, 7
    };

    /// <summary>
    /// ExtMode7 and ExtMode5 get zero-filled arrays as long as the tables, and Mode7 and Mode5 get
    /// three zeros. Versions 7 and 5 match none of ExtMode1 to ExtMode4, so GetCodewordCount
    /// returns 0 for the extended pair.
    /// </summary>
    static SymbolSpec()
    {
        Mode1 = new SymbolSpec(false, 1, new int[] { 10, 12, 14 });
        Mode2 = new SymbolSpec(false, 2, new int[] { 9, 11, 13 });
        Mode4 = new SymbolSpec(false, 4, new int[] { 8, 16, 16 });
        Mode8 = new SymbolSpec(false, 8, new int[] { 8, 10, 12 });
        Mode7 = new SymbolSpec(false, 7, new int[3] { 0, 0, 0 });
        Mode5 = new SymbolSpec(false, 5, new int[3] { 0, 0, 0 });

        ExtMode1 = new SymbolSpec(true, 1, SymbolSpec.DataMatrixSizesModuleData);
        ExtMode2 = new SymbolSpec(true, 2, SymbolSpec.DataMatrixWidths);
        ExtMode3 = new SymbolSpec(true, 3, SymbolSpec.DataMatrixHeights);
        ExtMode4 = new SymbolSpec(true, 4, SymbolSpec.DataMatrixMargins);

        ExtMode7 = new SymbolSpec(true, 7, new int[SymbolSpec.DataMatrixSizesModuleData.Length]);
        ExtMode5 = new SymbolSpec(true, 5, new int[SymbolSpec.DataMatrixSizesModuleData.Length]);
    }

    internal uint GetVersion()
    {
        return this._Width;
    }

    internal int[] GetBlockSizes()
    {
        return this._ModuleData;
    }

    /// <summary>
    /// An alternate spec reads table[index - 1]. For example, ExtMode3 with index 1 gives
    /// DataMatrixHeights[0] = 3, and index 0 or 33 throws IndexOutOfRangeException. A version other
    /// than 1 to 4 returns 0.
    /// </summary>
    internal int GetCodewordCount(int index)
    {
        if (this.IsAlternate)
        {
            if (this.GetVersion() == SymbolSpec.ExtMode1.GetVersion())
                return SymbolSpec.DataMatrixSizesModuleData[index - 1];
            else if (this.GetVersion() == SymbolSpec.ExtMode2.GetVersion())
                return SymbolSpec.DataMatrixWidths[index - 1];
            else if (this.GetVersion() == SymbolSpec.ExtMode3.GetVersion())
                return SymbolSpec.DataMatrixHeights[index - 1];
            else if (this.GetVersion() == SymbolSpec.ExtMode4.GetVersion())
                return SymbolSpec.DataMatrixMargins[index - 1];

            return 0;
        }

        // Indexes 0 to 9 map to slot 0, 10 to 26 to slot 1, and 27 to 43 to slot 2. For example,
        // Mode1 with index 10 gives 17 / 17 = 1, so 12. Above 43, the three-element arrays throw.
        return this.GetBlockSizes()[(index + 7) / 17];
    }
}

/// <summary>
/// Takes character data, adds a weighted check digit and interleaves the characters two at a time
/// into bar and space patterns.
/// </summary>
internal sealed class PatternBarcode : Interleaved2Of5Barcode2
{
    public override string GetBarcodeData()
    {
        return base.GetBarcodeData();
    }

    public override void SetBarcodeData(string value)
    {
        // Any string of code points U+0000 to U+00FF, including the empty string, is stored.
        // Anything else throws BarcodeException 11000.
        if (Regex.IsMatch(value, @"^[\u0000-\u00FF]{0,}$"))
            base.SetBarcodeData(value);
        else
            throw new BarcodeException(11000);
    }

    protected override void BuildBars()
    {
        int n = default(int);

        string dataToEncode = this.GetBarcodeData();
        // Data of even length gets a leading zero, so the digits pair up once the check digit is
        // appended.
        if (dataToEncode.Length % 2 == 0)
            dataToEncode = "0" + dataToEncode;
        // Failures from the check digit calculation go on to the caller, and no bars are added in
        // that case.
        try
        {
            int n3 = BarcodeSymbology2.CalculateWeightedCheckDigit(dataToEncode);
            n = n3;
            // For example, "1234" becomes "01234" and then gains one check digit, giving six
            // characters and so three pairs for the loop.
            dataToEncode += n.ToString();
        }
        catch (Exception e)
        {
            throw e;
        }

        // The start pattern is added before any data pairs, and the stop pattern after them.
        this.AddPattern(ResourceStrings2.GetString(1460780064), ResourceStrings2.GetString(1460780087));
        // The loop reads i + 1, so it relies on the even length set up above.
        for (int i = 0; i < dataToEncode.Length; i += 2)
        {
            // Each patternTable entry is read at positions 0 to 4, so an entry needs at least five
            // characters. The first character of a pair sets the bars ("b") and the second sets
            // the spaces ("w") between them.
            string left = (string)patternTable[dataToEncode[i]];
            string right = (string)patternTable[dataToEncode[i + 1]];
            for (int j = 0; j < 5; j++)
            {
                this.AddPattern(left[j].ToString(CultureInfo.InvariantCulture), "b");
                this.AddPattern(right[j].ToString(CultureInfo.InvariantCulture), "w");
            }
        }
        this.AddPattern(ResourceStrings2.GetString(1460780034), ResourceStrings2.GetString(1460780040));
        // The caption splits after the eleventh character, or before the check digit of shorter data.
        int captionSplit = Math.Min(11, dataToEncode.Length - 1);
        // The caption is only replaced when checksum use is on.
        if (this.GetUseChecksum())
            this.SetCaption(dataToEncode.Substring(0, captionSplit) + " " + dataToEncode.Substring(captionSplit));
    }
}

internal sealed class ImageSourceResolver
{
    /// <summary>
    /// ThreadStatic gives each thread its own value, and each call to LoadBitmap resets it. Read it
    /// on the same thread right after a null result.
    /// </summary>
    [ThreadStatic]
    internal static string ErrorMessage;
    /// <summary>
    /// Returns null on failure, with ErrorMessage set. The item's Width, Height and LockAspectRatio
    /// may be changed.
    /// </summary>
    internal static SkiaSharp.SKBitmap LoadBitmap(ImageItem imgItem)
    {
        ErrorMessage = string.Empty;
        bool bValid = false;
        string filename = string.Empty;
        string base64 = string.Empty;
        byte[] b = null;
        // Sources are tried in a fixed order: cached file, cached base64, cached binary, then
        // source file, base64 and binary. The first non-empty one wins. The "--updating--" marker
        // ends the call early with the updating message.
        if (!string.IsNullOrEmpty(imgItem.CachedSourceFile))
        {
            if (imgItem.CachedSourceFile == "--updating--")
            {
                ErrorMessage = ThermalLabel.I18N.GetResourceString("PrinterObject_ImageUpdating");
                return null;
            }
            bValid = true;
            filename = imgItem.CachedSourceFile;
        }
        else if (!string.IsNullOrEmpty(imgItem.CachedSourceBase64))
        {
            bValid = true;
            base64 = imgItem.CachedSourceBase64;
        }
        else if (imgItem.CachedSourceBinary != null && imgItem.CachedSourceBinary.Length > 0)
        {
            bValid = true;
            b = imgItem.CachedSourceBinary;
        }
        else if (!string.IsNullOrEmpty(imgItem.SourceFile))
        {
            bValid = true;
            filename = imgItem.SourceFile;
        }
        else if (!string.IsNullOrEmpty(imgItem.SourceBase64))
        {
            bValid = true;
            base64 = imgItem.SourceBase64;
        }
        else if (imgItem.SourceBinary != null && imgItem.SourceBinary.Length > 0)
        {
            bValid = true;
            b = imgItem.SourceBinary;
        }
        SkiaSharp.SKBitmap img = null;
        if (bValid)
        {
            // When both sizes are zero, the natural size is measured and written back to the item.
            // The lock is set to None so both measured sides are used. When a file is the source,
            // s stays null.
            if (imgItem.Width == 0 && imgItem.Height == 0)
            {
                MemoryStream s = null;
                if (!string.IsNullOrEmpty(base64))
                {
                    s = new MemoryStream(Convert.FromBase64String(base64));
                }
                else if (b != null && b.Length > 0)
                {
                    s = new MemoryStream(b);
                }
                double[] sz = BitmapEncoder.GetImageNaturalSize(filename, s, imgItem.UnitType, imgItem.SourceDpi);
                if (s != null)
                    s.Dispose();

                imgItem.Width = sz[0];
                imgItem.Height = sz[1];
                imgItem.LockAspectRatio = LockAspectRatio.None;
            }

            // Both sizes are converted to dots. The side that the aspect-ratio lock does not fix
            // becomes -1: width-based keeps w and sets h to -1, and height-based keeps h and sets
            // w to -1.
            int w = UnitConversion.ToDotsRounded(imgItem.Width, imgItem.UnitType, imgItem.Dpi, false);
            int h = UnitConversion.ToDotsRounded(imgItem.Height, imgItem.UnitType, imgItem.Dpi, false);

            if (imgItem.LockAspectRatio == LockAspectRatio.WidthBased)
                h = -1;

            if (imgItem.LockAspectRatio == LockAspectRatio.HeightBased)
                w = -1;

            // The resize call matches the chosen source. Only the Fit lock passes true for the fit
            // flag.
            if (!string.IsNullOrEmpty(filename))
            {
                img = BitmapEncoder.ImgResizeFromFile(filename, w, h, imgItem.LockAspectRatio == LockAspectRatio.Fit, imgItem.RotationAngle, imgItem.Flip, imgItem);
            }
            else if (!string.IsNullOrEmpty(base64))
            {
                img = BitmapEncoder.ImgResizeFromBase64(base64, w, h, imgItem.LockAspectRatio == LockAspectRatio.Fit, imgItem.RotationAngle, imgItem.Flip, imgItem);
            }
            else if (b != null && b.Length > 0)
            {
                img = BitmapEncoder.ImgResizeFromBinary(b, w, h, imgItem.LockAspectRatio == LockAspectRatio.Fit, imgItem.RotationAngle, imgItem.Flip, imgItem);
            }
            else
                ErrorMessage = ThermalLabel.I18N.GetResourceString("PrinterObject_ImageUpdating");
        }
        else
            ErrorMessage = ThermalLabel.I18N.GetResourceString("PrinterObject_ImageUpdating");


        // A null bitmap takes its message from BitmapEncoder.m_ErrMsg.
        if (img == null)
            ErrorMessage = BitmapEncoder.m_ErrMsg;

        return img;
    }
}

internal sealed class BarcodeDataBuilder
{
    /// <summary>
    /// Builds the header text, adds the raw bytes and returns them. A name whose second character
    /// is not ':', or whose length is 2 or less, gets the download prefix. For example, "logo"
    /// becomes "EBIF_Download:logo.NVB". The extension check ignores case, so "E:logo.nvb" is kept
    /// as it is.
    /// </summary>
    internal static byte[] ToEplImage(ref SkiaSharp.SKBitmap img, string name)
    {
        int w = 0;
        int h = 0;
        // w and h come out of the conversion, so the header sizes match the encoded bytes.
        byte[] ba = BitmapEncoder.BitmapToBytes(ref img, out w, out h, false);

        StringBuilder sB = new StringBuilder("\x1d(L");

        if (name.Length <= 2 || name[1] != ':')
            sB.Append(@"EBIF_Download:");

        sB.Append(name);

        if (!name.ToUpperInvariant().EndsWith(".NVB"))
            sB.Append(".NVB");

        sB.Append(",");
        sB.Append(w.ToString());
        sB.Append(",");
        sB.Append(h.ToString());
        sB.Append(",");

        List<byte> retList = new List<byte>();
        // The header text is UTF-8 encoded, and the raw bitmap bytes follow it with no separator.
        retList.AddRange(Encoding.UTF8.GetBytes(sB.ToString()));
        retList.AddRange(ba);
        return retList.ToArray();
    }

    /// <summary>
    /// Returns null when the monochrome conversion returns null. Otherwise it returns two identical
    /// GK lines, then a GM line ending with the byte count in decimal, then the raw bytes.
    /// </summary>
    internal static byte[] ToZplImage(ref SkiaSharp.SKBitmap img, string name)
    {
        byte[] data = BitmapEncoder.BMPBytesMonochrome(ref img, 96);
        if (data != null)
        {
            string n = "R:" + name + "R:";
            StringBuilder sB = new StringBuilder();
            sB.Append("\n");
            sB.Append("GK" + n + "\n");
            sB.Append("GK" + n + "\n");
            sB.Append("GM" + n + data.Length + "\n");

            List<byte> retList = new List<byte>();
            retList.AddRange(Encoding.UTF8.GetBytes(sB.ToString()));
            retList.AddRange(data);

            return retList.ToArray();
        }

        return null;
    }

    internal static byte[] ToTsplImage(ref SkiaSharp.SKBitmap img, string name)
    {
        // Returns null when the conversion returns null. The header line is "~DG R:name.PCX,"
        // followed by the length and ",24", and the data is followed by a trailing newline. ASCII
        // encoding turns characters outside ASCII in the name into '?'.
        byte[] data = BitmapEncoder.BMPBytesMonochrome(ref img, 96);
        if (data != null)
        {
            string n = "R:" + name + ".PCX";
            StringBuilder sB = new StringBuilder("~DG");
            sB.Append(" " + n + ",");
            sB.Append(data.Length.ToString() + ",");
            sB.Append("24");
            sB.Append("\n");

            List<byte> retList = new List<byte>();
            retList.AddRange(Encoding.ASCII.GetBytes(sB.ToString()));
            retList.AddRange(data);
            retList.AddRange(Encoding.ASCII.GetBytes("\n"));

            return retList.ToArray();
        }

        return null;
    }

    /// <summary>
    /// Writes one binary block: three command bytes, a two-byte length, fixed bytes, two name
    /// bytes, two two-byte values from the encoder, then the data.
    /// </summary>
    internal static byte[] ToEscPosRaster(ref SkiaSharp.SKBitmap img, string name)
    {
        List<byte> retList;
        byte[] ba;
        int fL, nL, nH;
        ba = BitmapEncoder.PixelsByLineToBytes(ref img, out nL, out nH);
        retList = new List<byte>();
        retList.AddRange(new byte[] { 0x1d, 0x28, 0x4c });

        // The 11 counts the bytes between the length field and the data: 3 + 2 + 1 + 4 + 1. The
        // length is written low byte first, and only its low 16 bits are kept.
        fL = ba.Length + 11;
        retList.Add((byte)fL);
        retList.Add((byte)(fL >> 8));

        retList.AddRange(new byte[] { 0x30, 0x43, 0x30 });

        // The name must have at least two characters, or this throws. The byte cast keeps only
        // each character's low 8 bits.
        retList.Add((byte)name[0]);
        retList.Add((byte)name[1]);

        retList.Add(0x01);

        // nL and nH are each written as two bytes, low byte first.
        retList.Add((byte)nL);
        retList.Add((byte)(nL >> 8));
        retList.Add((byte)nH);
        retList.Add((byte)(nH >> 8));

        retList.Add(0x31);
        retList.AddRange(ba);

        return retList.ToArray();
    }

    /// <summary>
    /// Returns null when the encoder returns null. For example, slot 3 with the name "MYLOGO123"
    /// gives "SETSYDM 3 ;SETSY MYLOGO12;WIDTH w;HEIGHT h" followed by the bytes.
    /// </summary>
    internal static byte[] ToCpclImage(ref SkiaSharp.SKBitmap img, string name, int slot, bool addCompressionTag)
    {
        byte[] ba = BitmapEncoder.PixelsByLineToBytes(ref img, addCompressionTag);
        if (ba != null)
        {
            string t = null;
            // A null or whitespace name drops the SETSY part, leaving "SETSYDM 3 ;;WIDTH ...".
            // Longer names are cut to eight characters.
            if (!string.IsNullOrWhiteSpace(name))
                t = name.Length > 8 ? name.Substring(0, 8) : name;

            StringBuilder sB = new StringBuilder();
            sB.Append(string.Format(CultureInfo.InvariantCulture, "SETSYDM {0} ;", slot));

            if (t != null)
                sB.Append("SETSY " + t);

            sB.Append(';');
            // WIDTH and HEIGHT are appended separated by ';', in pixels from the
            // bitmap after encoding, since img is passed by ref and may be replaced.
            sB.Append(string.Format(CultureInfo.InvariantCulture, "WIDTH {0};", img.Width));
            sB.Append(string.Format(CultureInfo.InvariantCulture, "HEIGHT {0}", img.Height));

            List<byte> retList = new List<byte>();
            retList.AddRange(Encoding.ASCII.GetBytes(sB.ToString()));
            retList.AddRange(ba);

            return retList.ToArray();
        }

        return null;
    }
}
