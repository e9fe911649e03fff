/*
 * Pairs a glyph segment kind, line or arc, with an object array of its values. GlyphOutline holds
 * an ordered list of these, which starts empty and is returned by reference so callers add to it
 * directly.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ArgumentPack
{
    private ArgumentPack.ArgumentInfo info;
    /// <summary>
    /// Stored by reference, not copied, so later changes to the caller's array show here.
    /// </summary>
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

    /// <summary>Kind of a glyph segment: a straight line or an arc.</summary>
    internal enum ArgumentInfo
    {
        Line,
        Arc
    }
}

internal sealed class GlyphOutline
{
    private List<ArgumentPack> _Elements = new List<ArgumentPack>();

    public GlyphOutline()
    {
        
    }

    internal List<ArgumentPack> GetElements()
    {
        return _Elements;
    }
}
