/*
 * Holds three drawing helpers and a character table used when laying out printed labels.
 * BitmapRecipe is filled from a dot-separated string by Parse, and RenderBitmap turns it into a
 * transparent stamp bitmap with one foreground pixel for each '1' bit of its pattern, caching the
 * result per foreground color until the color changes or Dispose is called. GlyphListWriter
 * overrides WriteEntries to emit pattern entries for the bits of each code character's table
 * entry, plus an optional check character, between start and end markers, and then sets the
 * caption text. TypefaceCache keeps SkiaSharp typefaces by name in a concurrent dictionary and
 * disposes each one it removes. BracketMirror maps a bracket-like character to its mirrored
 * partner and returns any other character unchanged.
 */
using System;
using System.IO;
using System.Globalization;
using SkiaSharp;
using System.Collections.Concurrent;

/// <summary>
/// Describes one bitmap stamp: a kind byte, a size and offsets, and a hex or Base64 bit pattern,
/// plus the last rendered stamp and the color it was drawn in. The recipe owns cachedBitmap and
/// disposes it on a color change or in Dispose, so a bitmap returned from the cache must not be
/// disposed by the caller.
/// </summary>
sealed class BitmapRecipe : IDisposable
{
    /// <summary>
    /// Filled by LoadFields in the order of the encoded parts; fields not reached before a parse
    /// error keep these zero or null values.
    /// </summary>
    byte kind = 0;
    int scale = 0;
    int height = 0;
    int offsetX = 0;
    int offsetY = 0;
    int width = 0;
    string pattern = null;

    /// <summary>
    /// Last stamp produced by RenderBitmap; null until a render completes, and set back to null
    /// when a color change discards it.
    /// </summary>
    SKBitmap cachedBitmap = null;
    /// <summary>
    /// Color that cachedBitmap was drawn in; SKColor.Empty before the first completed render, and
    /// compared on each RenderBitmap call.
    /// </summary>
    SKColor cachedBitmapForegroundColor = SKColor.Empty;

    public BitmapRecipe() { }

    internal byte GetKind() { return kind; }
    internal void SetKind(byte value) { kind = value; }

    internal int GetScale() { return scale; }
    internal void SetScale(int value) { scale = value; }

    internal int GetHeight() { return height; }
    internal void SetHeight(int value) { height = value; }

    internal int GetOffsetX() { return offsetX; }
    internal void SetOffsetX(int value) { offsetX = value; }

    internal int GetOffsetY() { return offsetY; }
    internal void SetOffsetY(int value) { offsetY = value; }

    internal int GetWidth() { return width; }
    internal void SetWidth(int value) { width = value; }

    internal string GetPattern() { return pattern; }
    internal void SetPattern(string value) { pattern = value; }

    /// <summary>
    /// Returns the stored stamp without rendering anything, so it is null before the first
    /// completed RenderBitmap call.
    /// </summary>
    internal SKBitmap GetBitmap() { return cachedBitmap; }

    /// <summary>
    /// Builds a recipe from an encoded string and never throws: any error, including a null string,
    /// is swallowed, leaving the fields set before the failure and the rest at zero or null. For
    /// example, if the third part is not a number, kind and height are already set but scale stays
    /// 0, so RenderBitmap returns a 1x1 placeholder.
    /// </summary>
    internal static BitmapRecipe Parse(string encodedString)
    {
        BitmapRecipe d = new BitmapRecipe();
        try
        {
            d.LoadFields(encodedString);
        }
        catch (Exception) { }

        return d;
    }

    /// <summary>
    /// Expects exactly seven dot-separated parts, in the order kind, height, scale, offset X,
    /// offset Y, width, pattern; any other count leaves the recipe unchanged. A dot inside the
    /// pattern would raise the count above seven. Int32.Parse uses the current culture and throws
    /// on bad text, which Parse swallows.
    /// </summary>
    internal void LoadFields(string encodedString)
    {
        var tmpStringArray = encodedString.Split('.');
        if (tmpStringArray.Length == 7)
        {
            // The kind part is read as a hexadecimal byte, so "1F" gives 31 and anything above FF
            // throws. When the part starts with the table string, its first character is skipped
            // before parsing.
            SetKind(Convert.ToByte(tmpStringArray[0].Substring(tmpStringArray[0].StartsWith(StringTable.Get(-1373901269)) ? 1 : 0), 16));
            SetHeight(Int32.Parse(tmpStringArray[1]));
            SetScale(Int32.Parse(tmpStringArray[2]));
            SetOffsetX(Int32.Parse(tmpStringArray[3]));
            SetOffsetY(Int32.Parse(tmpStringArray[4]));
            SetWidth(Int32.Parse(tmpStringArray[5]));
            SetPattern(tmpStringArray[6]);
        }
    }

    /// <summary>
    /// Returns the cached stamp if it was drawn in the same color; otherwise it decodes the pattern
    /// into bits, paints a raw bitmap from them and draws that onto a stamp as wide as the recipe
    /// and as tall as the context's final best height. Only a completed stamp is cached. The
    /// placeholders for empty or non-positive input and for an unusable Base64 pattern are new on
    /// each call and are not cached, so the caller owns them.
    /// </summary>
    internal SKBitmap RenderBitmap(ref RenderContext pi, SKColor viewPixelColor)
    {
        // A color change invalidates the cache; the old bitmap is disposed before the reference is
        // dropped so its native pixel memory is released.
        if (viewPixelColor != cachedBitmapForegroundColor && cachedBitmap != null)
        {
            cachedBitmap.Dispose();
            cachedBitmap = null;
        }

        // Cache hit: same color as the last completed render, so the stored bitmap is returned as
        // is.
        if (cachedBitmap != null) return cachedBitmap;

        // A positive height keeps the width division below from dividing by zero, and a positive
        // width keeps the stamp size valid.
        if (String.IsNullOrWhiteSpace(GetPattern()) || GetScale() <= 0 || GetHeight() <= 0 || GetWidth() <= 0)
            return new SKBitmap(1, 1);


        // GlyphRegistry decides whether the pattern is hex or Base64; each branch turns it into a
        // string of '0' and '1' characters, one character per pixel.
        var encInfo = GlyphRegistry.getEncoding(GetPattern());

        string gData = null;

        if (encInfo == GlyphKind.Hex)
        {
            gData = ChecksumHelper.ConvertHexStringToBinaryString(GetPattern());
        }
        else if (encInfo == GlyphKind.Base64)
        {
            // A Base64 pattern must decode to exactly one hex string; a null result, an empty list
            // or several strings give a transparent placeholder one pixel wide and as tall as the
            // recipe.
            var stringList = GlyphRegistry.GetImagesUnicodesFromBase64String(GetPattern());
            if (stringList != null && stringList.Count == 1)
            {
                gData = ChecksumHelper.ConvertHexStringToBinaryString(stringList[0]);
            }
            else
                return new SKBitmap(1, GetHeight());
        }

        // The raw width is the bits per row: the total bit count divided by the height, rounded
        // down, so bits that do not fill a full row are ignored. A 16-bit string with height 2
        // gives an 8x2 raw bitmap, and 17 bits give the same size with the last bit dropped.
        var rawBitmap = new SKBitmap((gData.Length / GetHeight()), GetHeight());

        try
        {
            // Starts from a fully transparent bitmap; the loop below then sets each of its width
            // times height pixels.
            rawBitmap.Erase(SKColors.Transparent);

            // The loop edits this array, and the assignment after the loop stores it back into the
            // bitmap.
            var pixels = rawBitmap.Pixels;

            // Row-major walk: xpos runs over rows and ypos over columns, and both the bit and the
            // pixel use the index row * width + column. With width 8, row 1 column 3 is index 11.
            for (int xpos = 0; xpos < rawBitmap.Height; xpos++)
            {
                for (int ypos = 0; ypos < rawBitmap.Width; ypos++)
                {
                    // A '1' bit becomes the foreground color; any other character, '0' included,
                    // stays transparent.
                    pixels[xpos * rawBitmap.Width + ypos] = ((gData[xpos * rawBitmap.Width + ypos]) == '1' ? viewPixelColor : SKColors.Transparent);
                }
            }

            rawBitmap.Pixels = pixels;

            // The stamp size comes from the recipe width and the render context, not from the raw
            // bitmap size; parts of the raw bitmap drawn outside it are clipped.
            var tmpStampBitmap = new SKBitmap(GetWidth(), pi.getFinalBestHeight(), false);
            tmpStampBitmap.Erase(SKColors.Transparent);

            using (var canvas = new SKCanvas(tmpStampBitmap))
            {
                // The horizontal position is the X offset. The vertical position depends on the
                // sign of the Y offset: a negative offset is used as its absolute value, while
                // zero or a positive offset is subtracted from the context's final best width. For
                // example, offset -5 draws at y = 5, and offset 20 with a final best width of 200
                // draws at y = 180.
                canvas.DrawBitmap(rawBitmap, GetOffsetX(), (GetOffsetY() < 0 ? Math.Abs(GetOffsetY()) : pi.getFinalBestWidth() - GetOffsetY()), null);
            }

            // Only this path fills the cache, and it records the color so that the next call with
            // the same color can reuse the stamp.
            cachedBitmap = tmpStampBitmap;
            cachedBitmapForegroundColor = viewPixelColor;

            return tmpStampBitmap;
        }
        finally
        {
            // The raw bitmap is only an intermediate, so it is disposed on both the return path
            // and the exception path; the stamp is kept because it is cached and returned.
            rawBitmap.Dispose();
        }
    }

    /// <summary>
    /// Releases the cached stamp, so no bitmap handed out from the cache may be used after this
    /// call.
    /// </summary>
    public void Dispose()
    {
        if (cachedBitmap != null)
        {
            cachedBitmap.Dispose();
        }

    }
}

/// <summary>
/// Emits the pattern list for a code: a start marker, the bits of each character's byteTable entry,
/// optionally the bits of a check character, then an end marker, and finally the human-readable
/// caption.
/// </summary>
sealed class GlyphListWriter : GlyphWriterBase
{
    protected override void WriteEntries()
    {
        // Opening marker entry, written before any character bits.
        AddPattern(StringTable.Get(-1373936553), StringTable.Get(-1373936574));
        int counter, counter2;
        string currentByteBinary;
        // Each code character is looked up in byteTable, which needs an entry for it; the entry is
        // cast to string and read as a sequence of bit characters.
        for (counter = 0; counter < GetCode().Length; counter++)
        {
            currentByteBinary = (string)byteTable[GetCode()[counter]];
            // Each bit character yields two entries: the bit itself with one table string, then a
            // fixed pair of table strings. An entry of 5 bits therefore adds 10 entries.
            for (counter2 = 0; counter2 < currentByteBinary.Length; counter2++)
            {
                AddPattern(currentByteBinary[counter2].ToString(CultureInfo.InvariantCulture), StringTable.Get(-1373929868));
                AddPattern(StringTable.Get(-1373929955), StringTable.Get(-1373936567));
            }
        }
        // When the border flag is set, a computed check character is encoded in the same way and
        // then stored through SetChecksum.
        if (GetShowBorder())
        {
            try
            {
                // The value from getUCCDigit is turned into text and parsed back as a char, which
                // only works when that text is exactly one character; a value of 10 makes
                // char.Parse throw a FormatException.
                char _char = char.Parse(getUCCDigit().ToString(CultureInfo.InvariantCulture));
                // The check character needs its own byteTable entry, just like the code
                // characters.
                string currentByteBinary2 = (string)byteTable[_char];
                for (counter2 = 0; counter2 < currentByteBinary2.Length; counter2++)
                {
                    AddPattern(currentByteBinary2[counter2].ToString(CultureInfo.InvariantCulture), StringTable.Get(-1373929868));
                    AddPattern(StringTable.Get(-1373929955), StringTable.Get(-1373936567));
                }
                SetChecksum(_char);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        // Closing marker entry, written after the last bit pair whether or not a check character
        // was added.
        AddPattern(StringTable.Get(-1373936527), StringTable.Get(-1373936513));
        // The caption is set only when captions are shown, and it includes the check character
        // only when both the border and inverted flags are set. For example, code 123 with check
        // character 4 gives 1234 in that case and 123 otherwise.
        if (GetShowCaption())
        {
            if (GetShowBorder() && GetInverted())
            {
                SetHumanReadableText(GetCode() + GetChecksum().ToString());
                return;
            }
            SetHumanReadableText(GetCode());
        }
    }
}

/// <summary>
/// Name-keyed store of SkiaSharp typefaces backed by a ConcurrentDictionary with the default,
/// case-sensitive string comparer. Remove and RemoveAll dispose the typefaces they take out, so a
/// typeface returned by Get or GetOrCreate stays usable only while its name stays in the cache.
/// Adding a name that is already present does nothing and keeps the first typeface.
/// </summary>
sealed class TypefaceCache
{
    private ConcurrentDictionary<string, SKTypeface> fonts = new ConcurrentDictionary<string, SKTypeface>();

    public TypefaceCache()
    {

    }

    /// <summary>
    /// Loads a typeface from raw font data and stores it under the name unless the name is already
    /// present. Any failure ends as an ArgumentException whose message contains the name and the
    /// inner error text.
    /// </summary>
    public void Add(string name, byte[] data)
    {
        if (!Contains(name))
        {
            try
            {
                // If TryAdd finds the name already taken, the exception thrown here is caught just
                // below and wrapped again, so callers see a single ArgumentException with this
                // message inside its text.
                if (!fonts.TryAdd(name, SKTypeface.FromStream(new MemoryStream(data))))
                {
                    throw new ArgumentException(StringTable.Get(-1373959518) + name + StringTable.Get(-1373959591));
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException(StringTable.Get(-1373959518) + name + StringTable.Get(-1373959580) + ex.Message + StringTable.Get(-1373959624));
            }
        }
    }

    public bool Contains(string typefaceName)
    {
        return fonts.ContainsKey(typefaceName);
    }

    /// <summary>
    /// Returns the typeface stored under exactly this name and throws an ArgumentException naming
    /// it when it is absent; use Contains or GetOrCreate to avoid the exception.
    /// </summary>
    public SKTypeface Get(string typefaceName)
    {
        SKTypeface tf = null;
        if (fonts.TryGetValue(typefaceName, out tf))
        {
            return tf;
        }
        throw new ArgumentException(StringTable.Get(-1373959518) + typefaceName + StringTable.Get(-1373959647));
    }

    /// <summary>
    /// Removes and disposes the typeface stored under the name and ignores unknown names. Contains
    /// is only a shortcut; TryRemove decides whether this call got the entry it then disposes.
    /// </summary>
    public void Remove(string typefaceName)
    {
        SKTypeface tf;
        if (Contains(typefaceName) && fonts.TryRemove(typefaceName, out tf))
        {
            if (tf != null)
            {
                tf.Dispose();
                tf = null;
            }
        }
    }

    /// <summary>
    /// Copies the names out first so the removals do not change the collection being walked, then
    /// removes and disposes each typeface by name.
    /// </summary>
    public void RemoveAll()
    {
        try
        {
            // Each read of Keys takes a fresh snapshot, so if a name is added between taking Count
            // here and calling CopyTo, the array is too small, CopyTo throws, and the catch below
            // takes over.
            string[] typefaceNames = new string[fonts.Keys.Count];

            fonts.Keys.CopyTo(typefaceNames, 0);

            for (int i = 0; i < typefaceNames.Length; i++)
            {
                Remove(typefaceNames[i]);
            }
        }
        catch
        {
            // On any failure the remaining entries are cleared from the dictionary in one step.
            fonts.Clear();
        }
    }

    /// <summary>
    /// Stores an already created typeface under the name unless the name exists. When the name
    /// exists, the passed typeface is not stored and the cache takes no ownership of it. Errors are
    /// wrapped in the same way as in the byte-array overload.
    /// </summary>
    internal void Add(string name, SKTypeface tface)
    {
        if (!Contains(name))
        {
            try
            {
                if (!fonts.TryAdd(name, tface))
                {
                    throw new ArgumentException(StringTable.Get(-1373959518) + name + StringTable.Get(-1373959591));
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException(StringTable.Get(-1373959518) + name + StringTable.Get(-1373959580) + ex.Message + StringTable.Get(-1373959624));
            }
        }
    }

    /// <summary>
    /// Returns the cached typeface for a family and style, creating it with
    /// SKTypeface.FromFamilyName on the first request. The key is the family name, minus its first
    /// seven characters when it starts with the table prefix, followed by the style suffix. A
    /// family of Arial with weight 700, width 5 and slant 0 that is not BoldItalic gets the key
    /// Arial-700-5-0.
    /// </summary>
    internal SKTypeface GetOrCreate(string familyName, SKFontStyle fontStyle)
    {
        // Normal style adds no suffix. Other styles add their weight, width and slant values, and
        // BoldItalic also gets an extra table string.
        string styleSuffix = (fontStyle == SKFontStyle.Normal ? string.Empty : string.Format(CultureInfo.InvariantCulture, "-{0}-{1}-{2}", fontStyle.Weight, fontStyle.Width, (int)fontStyle.Slant) + (fontStyle == SKFontStyle.BoldItalic ? StringTable.Get(-1373933457) : string.Empty));
        // Family names that differ only by the prefix share one key, so whichever is requested
        // first decides the cached typeface.
        string fontNameBoldItalic = (familyName.StartsWith(StringTable.Get(-1373959224)) ? familyName.Substring(7) : familyName) + styleSuffix;

        if (Contains(fontNameBoldItalic))
        {
            return Get(fontNameBoldItalic);
        }
        else
        {
            // The typeface is created from the full family name, prefix included; the following
            // Get returns what Add stored under the stripped key.
            this.Add(fontNameBoldItalic, SKTypeface.FromFamilyName(familyName, fontStyle));

            return Get(fontNameBoldItalic);
        }
    }

}

/// <summary>
/// Static lookup of mirrored partners for bracket-like characters.
/// </summary>
abstract class BracketMirror
{
    /// <summary>
    /// Returns the mirrored partner of a bracket, angle quote or paired math symbol, for example
    /// '(' to ')' and ')' back to '('; any character not listed comes back unchanged, so 'a' stays
    /// 'a'. Nested range tests split the cases so that each switch holds one band of code points,
    /// and each bound equals the last character that its lower branch handles.
    /// </summary>
    public static char MirrorBracket(char xopen)
    {
        if (xopen <= 9001)
        {
            // 5787 is '᚛', the last character of the lower band; its partner '᚜' at 5788 starts
            // the next switch.
            if (xopen <= 5787)
            {
                // 93 is ']', so the ASCII brackets up to ']' are split off here; '{' and '}' fall
                // into the next band together with the guillemets.
                if (xopen <= 93)
                {
                    // 60 is '<': '(' at 40, ')' at 41 and '<' are at or below it, while '>' at 62,
                    // '[' at 91 and ']' at 93 are above.
                    if (xopen <= 60)
                    {
                        switch (xopen)
                        {
                            case '(':
                                return ')';
                            case ')':
                                return '(';
                            case '<':
                                return '>';
                        }
                    }
                    else
                    {
                        switch (xopen)
                        {
                            case '>':
                                return '<';
                            case '[':
                                return ']';
                            case ']':
                                return '[';
                        }
                    }
                }
                else
                {
                    switch (xopen)
                    {
                        case '{':
                            return '}';
                        case '}':
                            return '{';
                        case '«':
                            return '»';
                        case '»':
                            return '«';
                        case '༺':
                            return '༻';
                        case '༻':
                            return '༺';
                        case '༼':
                            return '༽';
                        case '༽':
                            return '༼';
                        case '᚛':
                            return '᚜';
                    }
                }
            }
            else
            {
                switch (xopen)
                {
                    case '᚜':
                        return '᚛';
                    case '‹':
                        return '›';
                    case '›':
                        return '‹';
                    case '⁅':
                        return '⁆';
                    case '⁆':
                        return '⁅';
                    case '⁽':
                        return '⁾';
                    case '⁾':
                        return '⁽';
                    case '₍':
                        return '₎';
                    case '₎':
                        return '₍';
                    // Non-bracket relation symbols are mirrored too, such as element-of and
                    // contains-as-member, which swap in both directions.
                    case '∈':
                        return '∋';
                    case '∉':
                        return '∌';
                    case '∊':
                        return '∍';
                    case '∋':
                        return '∈';
                    case '∌':
                        return '∉';
                    case '∍':
                        return '∊';
                    // Some partners lie far apart in code space: '∕' maps to '⧵' in the upper
                    // band, and '⧵' maps back from there.
                    case '∕':
                        return '⧵';
                    case '∼':
                        return '∽';
                    case '∽':
                        return '∼';
                    case '≃':
                        return '⋍';
                    case '≒':
                        return '≓';
                    case '≓':
                        return '≒';
                    case '≔':
                        return '≕';
                    case '≕':
                        return '≔';
                    case '≤':
                        return '≥';
                    case '≥':
                        return '≤';
                    case '≦':
                        return '≧';
                    case '≧':
                        return '≦';
                    case '≨':
                        return '≩';
                    case '≩':
                        return '≨';
                    case '≪':
                        return '≫';
                    case '≫':
                        return '≪';
                    case '≮':
                        return '≯';
                    case '≯':
                        return '≮';
                    case '≰':
                        return '≱';
                    case '≱':
                        return '≰';
                    case '≲':
                        return '≳';
                    case '≳':
                        return '≲';
                    case '≴':
                        return '≵';
                    case '≵':
                        return '≴';
                    case '≶':
                        return '≷';
                    case '≷':
                        return '≶';
                    case '≸':
                        return '≹';
                    case '≹':
                        return '≸';
                    case '≺':
                        return '≻';
                    case '≻':
                        return '≺';
                    case '≼':
                        return '≽';
                    case '≽':
                        return '≼';
                    case '≾':
                        return '≿';
                    case '≿':
                        return '≾';
                    case '⊀':
                        return '⊁';
                    case '⊁':
                        return '⊀';
                    case '⊂':
                        return '⊃';
                    case '⊃':
                        return '⊂';
                    case '⊄':
                        return '⊅';
                    case '⊅':
                        return '⊄';
                    case '⊆':
                        return '⊇';
                    case '⊇':
                        return '⊆';
                    case '⊈':
                        return '⊉';
                    case '⊉':
                        return '⊈';
                    case '⊊':
                        return '⊋';
                    case '⊋':
                        return '⊊';
                    case '⊏':
                        return '⊐';
                    case '⊐':
                        return '⊏';
                    case '⊑':
                        return '⊒';
                    case '⊒':
                        return '⊑';
                    case '⊘':
                        return '⦸';
                    case '⊢':
                        return '⊣';
                    case '⊣':
                        return '⊢';
                    case '⊦':
                        return '⫞';
                    case '⊨':
                        return '⫤';
                    case '⊩':
                        return '⫣';
                    case '⊫':
                        return '⫥';
                    case '⊰':
                        return '⊱';
                    case '⊱':
                        return '⊰';
                    case '⊲':
                        return '⊳';
                    case '⊳':
                        return '⊲';
                    case '⊴':
                        return '⊵';
                    case '⊵':
                        return '⊴';
                    case '⊶':
                        return '⊷';
                    case '⊷':
                        return '⊶';
                    case '⋉':
                        return '⋊';
                    case '⋊':
                        return '⋉';
                    case '⋋':
                        return '⋌';
                    case '⋌':
                        return '⋋';
                    case '⋍':
                        return '≃';
                    case '⋐':
                        return '⋑';
                    case '⋑':
                        return '⋐';
                    case '⋖':
                        return '⋗';
                    case '⋗':
                        return '⋖';
                    case '⋘':
                        return '⋙';
                    case '⋙':
                        return '⋘';
                    case '⋚':
                        return '⋛';
                    case '⋛':
                        return '⋚';
                    case '⋜':
                        return '⋝';
                    case '⋝':
                        return '⋜';
                    case '⋞':
                        return '⋟';
                    case '⋟':
                        return '⋞';
                    case '⋠':
                        return '⋡';
                    case '⋡':
                        return '⋠';
                    case '⋢':
                        return '⋣';
                    case '⋣':
                        return '⋢';
                    case '⋤':
                        return '⋥';
                    case '⋥':
                        return '⋤';
                    case '⋦':
                        return '⋧';
                    case '⋧':
                        return '⋦';
                    case '⋨':
                        return '⋩';
                    case '⋩':
                        return '⋨';
                    case '⋪':
                        return '⋫';
                    case '⋫':
                        return '⋪';
                    case '⋬':
                        return '⋭';
                    case '⋭':
                        return '⋬';
                    case '⋰':
                        return '⋱';
                    case '⋱':
                        return '⋰';
                    case '⋲':
                        return '⋺';
                    case '⋳':
                        return '⋻';
                    case '⋴':
                        return '⋼';
                    case '⋶':
                        return '⋽';
                    case '⋷':
                        return '⋾';
                    case '⋺':
                        return '⋲';
                    case '⋻':
                        return '⋳';
                    case '⋼':
                        return '⋴';
                    case '⋽':
                        return '⋶';
                    case '⋾':
                        return '⋷';
                    case '⌈':
                        return '⌉';
                    case '⌉':
                        return '⌈';
                    case '⌊':
                        return '⌋';
                    case '⌋':
                        return '⌊';
                    case '\u2329':
                        return '\u232A';
                }
            }
        }
        else
        {
            switch (xopen)
            {
                case '\u232A':
                    return '\u2329';
                case '❨':
                    return '❩';
                case '❩':
                    return '❨';
                case '❪':
                    return '❫';
                case '❫':
                    return '❪';
                case '❬':
                    return '❭';
                case '❭':
                    return '❬';
                case '❮':
                    return '❯';
                case '❯':
                    return '❮';
                case '❰':
                    return '❱';
                case '❱':
                    return '❰';
                case '❲':
                    return '❳';
                case '❳':
                    return '❲';
                case '❴':
                    return '❵';
                case '❵':
                    return '❴';
                case '⟃':
                    return '⟄';
                case '⟄':
                    return '⟃';
                case '⟅':
                    return '⟆';
                case '⟆':
                    return '⟅';
                case '⟈':
                    return '⟉';
                case '⟉':
                    return '⟈';
                case '⟋':
                    return '⟍';
                case '⟍':
                    return '⟋';
                case '⟕':
                    return '⟖';
                case '⟖':
                    return '⟕';
                case '⟝':
                    return '⟞';
                case '⟞':
                    return '⟝';
                case '⟢':
                    return '⟣';
                case '⟣':
                    return '⟢';
                case '⟤':
                    return '⟥';
                case '⟥':
                    return '⟤';
                case '⟦':
                    return '⟧';
                case '⟧':
                    return '⟦';
                case '⟨':
                    return '⟩';
                case '⟩':
                    return '⟨';
                case '⟪':
                    return '⟫';
                case '⟫':
                    return '⟪';
                case '⟬':
                    return '⟭';
                case '⟭':
                    return '⟬';
                case '⟮':
                    return '⟯';
                case '⟯':
                    return '⟮';
                case '⦃':
                    return '⦄';
                case '⦄':
                    return '⦃';
                case '⦅':
                    return '⦆';
                case '⦆':
                    return '⦅';
                case '⦇':
                    return '⦈';
                case '⦈':
                    return '⦇';
                case '⦉':
                    return '⦊';
                case '⦊':
                    return '⦉';
                case '⦋':
                    return '⦌';
                case '⦌':
                    return '⦋';
                // '⦍' pairs with '⦐' and '⦎' with '⦏', crosswise rather than with the next code
                // point.
                case '⦍':
                    return '⦐';
                case '⦎':
                    return '⦏';
                case '⦏':
                    return '⦎';
                case '⦐':
                    return '⦍';
                case '⦑':
                    return '⦒';
                case '⦒':
                    return '⦑';
                case '⦓':
                    return '⦔';
                case '⦔':
                    return '⦓';
                case '⦕':
                    return '⦖';
                case '⦖':
                    return '⦕';
                case '⦗':
                    return '⦘';
                case '⦘':
                    return '⦗';
                case '⦸':
                    return '⊘';
                case '⧀':
                    return '⧁';
                case '⧁':
                    return '⧀';
                case '⧄':
                    return '⧅';
                case '⧅':
                    return '⧄';
                case '⧏':
                    return '⧐';
                case '⧐':
                    return '⧏';
                case '⧑':
                    return '⧒';
                case '⧒':
                    return '⧑';
                case '⧔':
                    return '⧕';
                case '⧕':
                    return '⧔';
                case '⧘':
                    return '⧙';
                case '⧙':
                    return '⧘';
                case '⧚':
                    return '⧛';
                case '⧛':
                    return '⧚';
                case '⧵':
                    return '∕';
                case '⧸':
                    return '⧹';
                case '⧹':
                    return '⧸';
                case '⧼':
                    return '⧽';
                case '⧽':
                    return '⧼';
                case '⨫':
                    return '⨬';
                case '⨬':
                    return '⨫';
                case '⨭':
                    return '⨮';
                case '⨮':
                    return '⨭';
                case '⨴':
                    return '⨵';
                case '⨵':
                    return '⨴';
                case '⨼':
                    return '⨽';
                case '⨽':
                    return '⨼';
                case '⩤':
                    return '⩥';
                case '⩥':
                    return '⩤';
                case '⩹':
                    return '⩺';
                case '⩺':
                    return '⩹';
                case '⩽':
                    return '⩾';
                case '⩾':
                    return '⩽';
                case '⩿':
                    return '⪀';
                case '⪀':
                    return '⩿';
                case '⪁':
                    return '⪂';
                case '⪂':
                    return '⪁';
                case '⪃':
                    return '⪄';
                case '⪄':
                    return '⪃';
                case '⪋':
                    return '⪌';
                case '⪌':
                    return '⪋';
                case '⪑':
                    return '⪒';
                case '⪒':
                    return '⪑';
                case '⪓':
                    return '⪔';
                case '⪔':
                    return '⪓';
                case '⪕':
                    return '⪖';
                case '⪖':
                    return '⪕';
                case '⪗':
                    return '⪘';
                case '⪘':
                    return '⪗';
                case '⪙':
                    return '⪚';
                case '⪚':
                    return '⪙';
                case '⪛':
                    return '⪜';
                case '⪜':
                    return '⪛';
                case '⪡':
                    return '⪢';
                case '⪢':
                    return '⪡';
                case '⪦':
                    return '⪧';
                case '⪧':
                    return '⪦';
                case '⪨':
                    return '⪩';
                case '⪩':
                    return '⪨';
                case '⪪':
                    return '⪫';
                case '⪫':
                    return '⪪';
                case '⪬':
                    return '⪭';
                case '⪭':
                    return '⪬';
                case '⪯':
                    return '⪰';
                case '⪰':
                    return '⪯';
                case '⪳':
                    return '⪴';
                case '⪴':
                    return '⪳';
                case '⪻':
                    return '⪼';
                case '⪼':
                    return '⪻';
                case '⪽':
                    return '⪾';
                case '⪾':
                    return '⪽';
                case '⪿':
                    return '⫀';
                case '⫀':
                    return '⪿';
                case '⫁':
                    return '⫂';
                case '⫂':
                    return '⫁';
                case '⫃':
                    return '⫄';
                case '⫄':
                    return '⫃';
                case '⫅':
                    return '⫆';
                case '⫆':
                    return '⫅';
                case '⫍':
                    return '⫎';
                case '⫎':
                    return '⫍';
                case '⫏':
                    return '⫐';
                case '⫐':
                    return '⫏';
                case '⫑':
                    return '⫒';
                case '⫒':
                    return '⫑';
                case '⫓':
                    return '⫔';
                case '⫔':
                    return '⫓';
                case '⫕':
                    return '⫖';
                case '⫖':
                    return '⫕';
                case '⫞':
                    return '⊦';
                case '⫣':
                    return '⊩';
                case '⫤':
                    return '⊨';
                case '⫥':
                    return '⊫';
                case '⫬':
                    return '⫭';
                case '⫭':
                    return '⫬';
                case '⫷':
                    return '⫸';
                case '⫸':
                    return '⫷';
                case '⫹':
                    return '⫺';
                case '⫺':
                    return '⫹';
                case '⸂':
                    return '⸃';
                case '⸃':
                    return '⸂';
                case '⸄':
                    return '⸅';
                case '⸅':
                    return '⸄';
                case '⸉':
                    return '⸊';
                case '⸊':
                    return '⸉';
                case '⸌':
                    return '⸍';
                case '⸍':
                    return '⸌';
                case '⸜':
                    return '⸝';
                case '⸝':
                    return '⸜';
                case '⸠':
                    return '⸡';
                case '⸡':
                    return '⸠';
                case '⸢':
                    return '⸣';
                case '⸣':
                    return '⸢';
                case '⸤':
                    return '⸥';
                case '⸥':
                    return '⸤';
                case '⸦':
                    return '⸧';
                case '⸧':
                    return '⸦';
                case '⸨':
                    return '⸩';
                case '⸩':
                    return '⸨';
                case '〈':
                    return '〉';
                case '〉':
                    return '〈';
                case '《':
                    return '》';
                case '》':
                    return '《';
                case '「':
                    return '」';
                case '」':
                    return '「';
                case '『':
                    return '』';
                case '』':
                    return '『';
                case '【':
                    return '】';
                case '】':
                    return '【';
                case '〔':
                    return '〕';
                case '〕':
                    return '〔';
                case '〖':
                    return '〗';
                case '〗':
                    return '〖';
                case '〘':
                    return '〙';
                case '〙':
                    return '〘';
                case '〚':
                    return '〛';
                case '〛':
                    return '〚';
                case '﹙':
                    return '﹚';
                case '﹚':
                    return '﹙';
                case '﹛':
                    return '﹜';
                case '﹜':
                    return '﹛';
                case '﹝':
                    return '﹞';
                case '﹞':
                    return '﹝';
                case '﹤':
                    return '﹥';
                case '﹥':
                    return '﹤';
                case '（':
                    return '）';
                case '）':
                    return '（';
                case '＜':
                    return '＞';
                case '＞':
                    return '＜';
                case '［':
                    return '］';
                case '］':
                    return '［';
                case '｛':
                    return '｝';
                case '｝':
                    return '｛';
                case '｟':
                    return '｠';
                case '｠':
                    return '｟';
                case '｢':
                    return '｣';
                case '｣':
                    return '｢';
            }
        }
        // Reached by any character that matches no case above, including characters that pass the
        // range tests but fall outside their band's switch.
        return xopen;
    }
}
