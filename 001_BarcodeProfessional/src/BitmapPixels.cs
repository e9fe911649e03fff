/*
 * Moves pixel data between GDI+ bitmaps and managed storage through LockBits and raw pointers.
 * LockBitmap locks the whole image, and every lock must be paired with UnlockBitmap.
 * ExtractChannels, WriteChannels and the per-pixel get/set methods expect a BitmapData that is
 * already locked, while GetArgbPixels and SetArgbPixels lock and unlock by themselves. Pixel bytes
 * are handled in memory order: blue, green, red, then alpha for Format32bppArgb. The channel
 * methods keep each channel in its own [x, y] byte table inside a CodewordTables.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

internal sealed class BitmapPixels
{
    public static BitmapData LockBitmapReadWrite(Bitmap srcBitmap)
    {
        return LockBitmap(srcBitmap, ImageLockMode.ReadWrite);
    }

    public static BitmapData LockBitmap(Bitmap srcBitmap, ImageLockMode lockMode)
    {
        // Locks the full image in the bitmap's own pixel format, so no conversion happens and
        // callers must handle whatever layout the bitmap already has.
        return srcBitmap.LockBits(new Rectangle(0, 0, 0 + srcBitmap.Width, (0 + srcBitmap.Height))
            , lockMode, srcBitmap.PixelFormat);
    }

    public static void UnlockBitmap(Bitmap srcBitmap, BitmapData bitmapData)
    {
        srcBitmap.UnlockBits(bitmapData);
    }

    public static void ExtractChannels(Bitmap b, BitmapData pbits, ref CodewordTables r)
    {
        ExtractChannels(b, pbits, ref r, ColorChannel.All);
    }

    //Extract the Red, Green, Blue and Alpha (if any) components of a given bitmap using unsafe code
    public static unsafe void ExtractChannels(Bitmap b, BitmapData pbits, ref CodewordTables r, ColorChannel rgbComponent)
    {
        // Only the selected channels get fresh width-by-height tables; tables for unselected
        // channels keep whatever they held.
        if (rgbComponent == ColorChannel.All || rgbComponent == ColorChannel.Red)
            r.SetClusterTable0(new byte[b.Width, b.Height]);

        if (rgbComponent == ColorChannel.All || rgbComponent == ColorChannel.Green)
            r.SetClusterTable1(new byte[b.Width, b.Height]);

        if (rgbComponent == ColorChannel.All || rgbComponent == ColorChannel.Blue)
            r.SetClusterTable2(new byte[b.Width, b.Height]);

        if (rgbComponent == ColorChannel.All || rgbComponent == ColorChannel.Alpha)
            r.SetClusterTable3(new byte[b.Width, b.Height]);

        PixelFormat p = pbits.PixelFormat;

        byte* scan0 = (byte*)(void*)pbits.Scan0;

        int yPos, xPos;

        for (yPos = 0; yPos < b.Height; yPos++)// for rows
        {
            // Each row starts Stride bytes after the previous one because GDI+ pads rows to a
            // multiple of 4 bytes; a 24bpp image 5 pixels wide has 15 data bytes but a stride of
            // 16.
            byte* ptr = scan0 + yPos * pbits.Stride;

            for (xPos = 0; xPos < b.Width; xPos++)// for columns
            {
                if (rgbComponent == ColorChannel.All || rgbComponent == ColorChannel.Blue)
                    r.GetClusterTable2()[xPos, yPos] = *(ptr);	// blue
                // The pointer steps past every channel byte even when that channel is skipped,
                // which keeps it aligned on pixel boundaries.
                ptr++;

                if (rgbComponent == ColorChannel.All || rgbComponent == ColorChannel.Green)
                    r.GetClusterTable1()[xPos, yPos] = *(ptr);	// green
                ptr++;

                if (rgbComponent == ColorChannel.All || rgbComponent == ColorChannel.Red)
                    r.GetClusterTable0()[xPos, yPos] = *(ptr); // red
                ptr++;


                // Only Format32bppArgb gets a fourth byte per pixel; every other format is stepped
                // at three bytes per pixel, the Format24bppRgb layout.
                if (p == PixelFormat.Format32bppArgb)	// channel interleaved specific code
                {
                    if (rgbComponent == ColorChannel.All || rgbComponent == ColorChannel.Alpha)
                        r.GetClusterTable3()[xPos, yPos] = *(ptr); // alpha
                    ptr++;
                }

            }
        }

    }

    //Fill the Red, Green, Blue and Alpha (if any) components to the given bitmap using unsafe code
    public static void WriteChannels(Bitmap b, BitmapData pbits, ref CodewordTables r)
    {
        WriteChannels(b, pbits, ref r, ColorChannel.All);
    }

    /// <summary>
    /// Copies the selected table values back into the locked pixel bytes in the same blue, green,
    /// red, alpha order that ExtractChannels reads. The tables must already be at least width by
    /// height, for example from a prior extract. The lock must allow writing for the changes to
    /// reach the bitmap.
    /// </summary>
    public static unsafe void WriteChannels(Bitmap b, BitmapData pbits, ref CodewordTables r, ColorChannel rgbComponent)
    {
        PixelFormat p = pbits.PixelFormat;

        byte* scan0 = (byte*)(void*)pbits.Scan0;

        int yPos, xPos;

        for (yPos = 0; yPos < b.Height; yPos++)// for rows
        {
            byte* ptr = scan0 + yPos * pbits.Stride;

            for (xPos = 0; xPos < b.Width; xPos++)// for columns
            {
                if (rgbComponent == ColorChannel.All || rgbComponent == ColorChannel.Blue)
                    *(ptr) = r.GetClusterTable2()[xPos, yPos];	// blue
                ptr++;

                if (rgbComponent == ColorChannel.All || rgbComponent == ColorChannel.Green)
                    *(ptr) = r.GetClusterTable1()[xPos, yPos];	// green
                ptr++;

                if (rgbComponent == ColorChannel.All || rgbComponent == ColorChannel.Red)
                    *(ptr) = r.GetClusterTable0()[xPos, yPos]; // red
                ptr++;


                if (p == PixelFormat.Format32bppArgb)	// channel interleaved specific code
                {
                    if (rgbComponent == ColorChannel.All || rgbComponent == ColorChannel.Alpha)
                        *(ptr) = r.GetClusterTable3()[xPos, yPos]; // alpha
                    ptr++;
                }

            }
        }


    }

    //Return the Color object from a given (xPos, yPos) position using a locked bitmap using unsafe code.
    public static unsafe Color GetPixelColor(BitmapData pbits, int xPos, int yPos)
    {
        // The byte offset is row * Stride + column * bytes per pixel; with stride 40 in 32bpp,
        // pixel (2, 1) starts at byte 48. Coordinates are not bounds-checked, and formats other
        // than these two return Color.Empty.
        if (pbits.PixelFormat == PixelFormat.Format32bppArgb)
        {
            byte* ptr = (byte*)(void*)pbits.Scan0 + yPos * pbits.Stride + xPos * 4;

            // Memory holds B, G, R, A, so the bytes are passed to FromArgb in reverse.
            return Color.FromArgb(ptr[3], ptr[2], ptr[1], ptr[0]);
        }
        else
            if (pbits.PixelFormat == PixelFormat.Format24bppRgb)
            {
                byte* ptr = (byte*)(void*)pbits.Scan0 + yPos * pbits.Stride + xPos * 3;

                return Color.FromArgb(ptr[2], ptr[1], ptr[0]);
            }
            else
                return Color.Empty;
    }

    //Set a color pixel into the given (xPos, yPos) position using a locked bitmap using unsafe code.
    public static unsafe void SetPixelColor(BitmapData pbits, int xPos, int yPos, Color bColor)
    {
        // Writes to formats other than 32bppArgb and 24bppRgb do nothing, and the 24bpp branch
        // drops the colour's alpha.
        if (pbits.PixelFormat == PixelFormat.Format32bppArgb)
        {
            byte* ptr = (byte*)(void*)pbits.Scan0 + yPos * pbits.Stride + xPos * 4;

            ptr[0] = bColor.B;
            ptr[1] = bColor.G;
            ptr[2] = bColor.R;
            ptr[3] = bColor.A;

        }
        else
            if (pbits.PixelFormat == PixelFormat.Format24bppRgb)
            {
                byte* ptr = (byte*)(void*)pbits.Scan0 + yPos * pbits.Stride + xPos * 3;

                ptr[0] = bColor.B;
                ptr[1] = bColor.G;
                ptr[2] = bColor.R;
            }
    }


    //Convert Bitmap into integer array | using unsafe code
    public static unsafe int[] GetArgbPixels(Bitmap srcBitmap)
    {

        // Requires Format32bppArgb; for any other format the bitmap is unlocked before
        // ArgumentException is thrown, so it is not left locked.
        BitmapData bitmapData = LockBitmap(srcBitmap, ImageLockMode.ReadOnly);

        if (bitmapData.PixelFormat != PixelFormat.Format32bppArgb)
        {
            UnlockBitmap(srcBitmap, bitmapData);
            throw new ArgumentException();
        }

        byte* ptr;

        int i = 0, j, k;

        int[] iArr = new int[srcBitmap.Width * srcBitmap.Height];

        // The pointer runs through the buffer without consulting Stride, which relies on Stride
        // equalling Width * 4 so that rows lie back to back. The result is row-major: pixel (x, y)
        // lands at index y * Width + x.
        ptr = (byte*)(void*)bitmapData.Scan0;

        for (j = 0; j < srcBitmap.Height; j++)// for rows
        {
            for (k = 0; k < srcBitmap.Width; k++)// for columns
            {
                byte B, G, R, A;

                B = *ptr;
                ptr++;

                G = *ptr;
                ptr++;

                R = *ptr;
                ptr++;

                A = *ptr;
                ptr++;

                // ToArgb packs the four channels into one int as 0xAARRGGBB.
                iArr[i] = Color.FromArgb(A, R, G, B).ToArgb();

                i++;

            }
        }

        UnlockBitmap(srcBitmap, bitmapData);

        return iArr;
    }

    //Convert int array into Bitmap | using unsafe code
    public static unsafe void SetArgbPixels(Bitmap destBitmap, int[] iArr)
    {

        // iArr must hold at least Width * Height values, in the row-major order GetArgbPixels
        // produces, and the bitmap must be Format32bppArgb.
        BitmapData bitmapData = LockBitmap(destBitmap, ImageLockMode.ReadWrite);

        if (bitmapData.PixelFormat != PixelFormat.Format32bppArgb)
        {
            UnlockBitmap(destBitmap, bitmapData);
            throw new ArgumentException();
        }

        byte* ptr;

        int i = 0, j, k;

        ptr = (byte*)(void*)bitmapData.Scan0;

        for (j = 0; j < destBitmap.Height; j++)// for rows
        {
            for (k = 0; k < destBitmap.Width; k++)// for columns
            {
                Color c = Color.FromArgb(iArr[i]);

                *ptr = c.B;// blue
                ptr++;

                *ptr = c.G;// green 
                ptr++;

                *ptr = c.R;// red 
                ptr++;

                *ptr = c.A;// alpha 
                ptr++;

                i++;

            }
        }

        // Unlocking a ReadWrite lock commits the written bytes to the bitmap.
        UnlockBitmap(destBitmap, bitmapData);
    }

}
