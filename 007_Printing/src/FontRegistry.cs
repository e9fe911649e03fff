/*
 * Caches SkiaSharp typefaces under string ids built from a font name plus style suffixes, and one
 * text shaper per typeface, in a process-wide singleton. ResolveTypeface turns a Font description
 * into an id, loads a typeface from a font file or by family name when that id is new, and returns
 * the cached entry. FindOrCreateTypeface does the same from a family name and SKFontStyle. This
 * class only adds entries to its two concurrent maps. The private constructor preloads seven fonts
 * whose names also fill NativeFontNames.
 */
using Neodynamic.SDK.Printing;
using SkiaSharp;
using SkiaSharp.HarfBuzz;
using System;
using System.Collections.Concurrent;
using System.IO;

internal sealed class FontRegistry
{
    /// <summary>
    /// Keys are a family name plus a style suffix, with an extra marker suffix for fonts read from
    /// a plain file path; see ResolveTypeface.
    /// </summary>
    private System.Collections.Concurrent.ConcurrentDictionary<string, SKTypeface> _fontCollection = new System.Collections.Concurrent.ConcurrentDictionary<string, SKTypeface>();
    private System.Collections.Concurrent.ConcurrentDictionary<SKTypeface, SKShaper> _skShapers = new System.Collections.Concurrent.ConcurrentDictionary<SKTypeface, SKShaper>();

    private FontRegistry()
    {
        // Each preload goes through ResolveTypeface, so these fonts are cached under the same ids
        // that later lookups compute.
        ResolveTypeface(new Neodynamic.SDK.Printing.Font() { Name = ResourceStrings2.GetString(1460702111), CustomFontFile = ResourceStrings2.GetString(1460701615) });
        ResolveTypeface(new Neodynamic.SDK.Printing.Font() { Name = ResourceStrings2.GetString(1460701766), CustomFontFile = ResourceStrings2.GetString(1460721505) });
        ResolveTypeface(new Neodynamic.SDK.Printing.Font() { Name = ResourceStrings2.GetString(1460701791), CustomFontFile = ResourceStrings2.GetString(1460670319) });
        ResolveTypeface(new Neodynamic.SDK.Printing.Font() { Name = ResourceStrings2.GetString(1460675651), CustomFontFile = ResourceStrings2.GetString(1460675664) });
        ResolveTypeface(new Neodynamic.SDK.Printing.Font() { Name = ResourceStrings2.GetString(1460924560), CustomFontFile = ResourceStrings2.GetString(1460924513) });
        ResolveTypeface(new Neodynamic.SDK.Printing.Font() { Name = ResourceStrings2.GetString(1460948824), CustomFontFile = ResourceStrings2.GetString(1460948780) });
        ResolveTypeface(new Neodynamic.SDK.Printing.Font() { Name = ResourceStrings2.GetString(1461160467), CustomFontFile = ResourceStrings2.GetString(1461160423) });
    }

    /// <summary>
    /// Lazy&lt;T&gt; in its default mode creates the registry once, even on concurrent first
    /// access, so the preloading constructor runs once.
    /// </summary>
    private static readonly System.Lazy<FontRegistry> s_instance = new System.Lazy<FontRegistry>(() => { return new FontRegistry(); });
    
    // bundled fonts
    internal static readonly System.Collections.Generic.HashSet<string> NativeFontNames = new System.Collections.Generic.HashSet<string>(System.StringComparer.Ordinal) 
    { ResourceStrings2.GetString(1460702111), ResourceStrings2.GetString(1460701766), ResourceStrings2.GetString(1460701791), ResourceStrings2.GetString(1460675651), ResourceStrings2.GetString(1460924560), ResourceStrings2.GetString(1460948824), ResourceStrings2.GetString(1461160467) 
    };

    internal static FontRegistry GetInstance()
    {
        return s_instance.Value;
    }

    internal System.Collections.Concurrent.ConcurrentDictionary<string, SKTypeface> GetTypefaceCache()
    {
        return this._fontCollection;
    }

    internal static bool IsBoldStyle(SKFontStyle skStyle)
    {
        // Bold means a weight of 700 or more: SemiBold (600) is not bold, while ExtraBold (800)
        // is. A null style counts as not bold.
        return (skStyle != null ? skStyle.Weight >= (int)SKFontStyleWeight.Bold : false);
    }

    internal static bool IsItalicStyle(SKFontStyle skStyle)
    {
        return (skStyle != null ? skStyle.Slant != SKFontStyleSlant.Upright : false);
    }

    internal static string GetStyleSuffix(SKFontStyle style)
    {
        // Bold suffix then italic suffix, or the regular suffix when there is neither. The
        // regular, bold and italic suffixes come from the same resource strings ResolveTypeface
        // uses.
        var sStyle = (IsBoldStyle(style) ? ResourceStrings2.GetString(1460766996) : string.Empty) + (IsItalicStyle(style) ? ResourceStrings2.GetString(1460766916) : string.Empty);

        return sStyle.Length > 0 ? sStyle : ResourceStrings2.GetString(1460766892);
    }

    internal void AddTypeface(string fontID, SKTypeface skFont)
    {
        // The first typeface stored under an id wins. A later one passed for an existing id is
        // neither stored nor disposed here.
        if (!ContainsTypeface(fontID))
        {
            this._fontCollection.TryAdd(fontID, skFont);
        }
    }

    internal bool ContainsTypeface(string fontID)
    {
        return this._fontCollection.ContainsKey(fontID);
    }

    internal SKTypeface GetTypeface(string fontID)
    {
        if (ContainsTypeface(fontID))
        {
            return this._fontCollection[fontID];
        }
        else
        {
            throw new System.ArgumentException(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1461130422)));
        }
    }
    
    internal SKTypeface ResolveTypeface(Neodynamic.SDK.Printing.Font skFont)
    {
        var fontID = ResourceStrings2.GetString(1460766892);
        var skStyle = SKFontStyle.Normal;

        // Native printer fonts keep the regular suffix and SKFontStyle.Normal, whatever their Bold
        // and Italic flags say.
        if (!skFont.IsNativePrinterFont)
        {
            if (skFont.Bold)
            {
                if (skFont.Italic)
                {
                    skStyle = SKFontStyle.BoldItalic;
                    fontID = ResourceStrings2.GetString(1461130371);
                }
                else
                {
                    skStyle = SKFontStyle.Bold;
                    fontID = ResourceStrings2.GetString(1460766996);
                }
            }
            else if (skFont.Italic)
            {
                skStyle = SKFontStyle.Italic;
                fontID = ResourceStrings2.GetString(1460766916);
            }
        }

        string fontFullID = null;
        SKTypeface skCustomTypeface = null;
        // CustomFontFile must not be null, since StartsWith is called on it directly.
        if (skFont.CustomFontFile.StartsWith(ResourceStrings2.GetString(1461130376)))
        {
            // Drops the first nine characters and writes the result back to the caller's Font.
            // Passing the same object again therefore takes the next branch and gets the marked
            // id.
            skFont.CustomFontFile = skFont.CustomFontFile.Substring(9);
            skCustomTypeface = CreateSKTypefaceFromBytes(FontFileLoader.LoadFontBytes(skFont));
            fontFullID = (string.IsNullOrWhiteSpace(skFont.Name) ? skCustomTypeface.FamilyName : skFont.Name) + fontID;

        }
        else if (!string.IsNullOrWhiteSpace(skFont.CustomFontFile))
        {
            skCustomTypeface = CreateSKTypefaceFromBytes(FontFileLoader.LoadFontBytes(skFont));
            // A plain font file gets the marker suffix, which stores it apart from a system font
            // of the same name and style.
            fontFullID = (string.IsNullOrWhiteSpace(skFont.Name) ? skCustomTypeface.FamilyName : skFont.Name) + fontID + ResourceStrings2.GetString(1461130392);
        }
        else
        {
            fontFullID = skFont.Name + fontID;
            // A family name without a file reuses a typeface registered earlier from a file under
            // that name, before the system is asked.
            if (this.ContainsTypeface(fontFullID + ResourceStrings2.GetString(1461130392)))
                fontFullID = fontFullID + ResourceStrings2.GetString(1461130392);
        }

        if (!this.ContainsTypeface(fontFullID))
        {
            if (!string.IsNullOrWhiteSpace(skFont.CustomFontFile))
            {
                this.AddTypeface(fontFullID, skCustomTypeface != null ? skCustomTypeface : SKTypeface.FromFamilyName(skFont.Name, skStyle));
            }
            else
            {
                this.AddTypeface(fontFullID, SKTypeface.FromFamilyName(skFont.Name, skStyle));
            }
        }
        else
        {
            // The id is already cached, so the freshly loaded duplicate is disposed and the cached
            // typeface is returned.
            if (skCustomTypeface != null)
                skCustomTypeface.Dispose();
        }

        return this.GetTypeface(fontFullID);
    }

    internal SKTypeface GetFontTypeface(Neodynamic.SDK.Printing.Font font)
    {
        return this.ResolveTypeface(font);
    }

    internal SKTypeface FindOrCreateTypeface(string fontFamilyName, SKFontStyle fontStyle)
    {
        // Uses the same id scheme as ResolveTypeface. It tries the unmarked id, then the
        // file-marked id, and only then creates the typeface from the family name.
        var sStyle = GetStyleSuffix(fontStyle);
        var fontID = fontFamilyName + sStyle;

        if (this.ContainsTypeface(fontID))
            return this.GetTypeface(fontID);
        else if (this.ContainsTypeface(fontID + ResourceStrings2.GetString(1461130392)))
            return this.GetTypeface(fontID + ResourceStrings2.GetString(1461130392));
        

        this.AddTypeface(fontID, SKTypeface.FromFamilyName(fontFamilyName, fontStyle));
        return this.GetTypeface(fontID);
    }

    private SKTypeface CreateSKTypefaceFromBytes(byte[] data)
    {
        SKTypeface skTypeface;

        try
        {
            MemoryStream memoryStream = new MemoryStream(data);
            memoryStream.Flush();
            memoryStream.Position = 0;
            skTypeface = SKTypeface.FromStream(memoryStream, 0);
        }
        catch
        {
            // Any failure while loading falls back to the default font manager's match for a space
            // character, so callers still get a typeface.
            skTypeface = SKFontManager.Default.MatchCharacter(' ');
        }

        return skTypeface;
    }

    internal SKShaper GetShaper(SKTypeface skTypeface)
    {
        if (!this._skShapers.ContainsKey(skTypeface))
        {
            // One shaper per typeface object. If two threads race, TryAdd keeps the first and the
            // indexer returns that one.
            this._skShapers.TryAdd(skTypeface, new SKShaper(skTypeface));
        }

        return this._skShapers[skTypeface];
    }
}
