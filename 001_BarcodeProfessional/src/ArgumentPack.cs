/*
 * Pairs an ArgumentInfo tag, Line or Arc, with an object array of values. The constructor and
 * setters store the array reference as given, so later changes to that array show up in GetValues.
 */
using System;

internal sealed partial class ArgumentPack
{
    private ArgumentPack.ArgumentInfo info;
    private object[] values;

    public ArgumentPack(ArgumentPack.ArgumentInfo info, object[] values)
    {
        this.info = info;
        this.values = values;
    }

    internal ArgumentPack.ArgumentInfo GetInfo()
    {
        return info;
    }

    internal void SetInfo(ArgumentPack.ArgumentInfo value)
    {
        this.info = value;
    }

    internal Object[] GetValues()
    {
        return values;
    }

    internal void SetValues(Object[] value)
    {
        this.values = value;
    }

    /// <summary>What the values draw (GlyphFactory's MICR glyphs, read by ShapeRenderer).</summary>
    internal enum ArgumentInfo
    {
        Line,
        Arc
    }

}
