/*
 * ValueRecord is a struct copied by value; PictureEntry holds a SkiaSharp picture with a cache
 * flag and a label.
 */
using System;

internal struct ValueRecord
{
    public ValueRecordTarget Target;

    public string Key;

    public int Index;
}

internal sealed class PictureEntry
{
    internal SkiaSharp.SKPicture Picture;

    internal bool IsCached;

    internal string Label;
}
