/// <summary>
/// Groups helper types for a barcode printing library: thin JSON text serialization wrappers,
/// static resource-backed tables, a bounded per-item picture cache, several barcode symbology
/// subclasses and string parsing extensions. Most barcode classes follow one pattern: a data setter
/// checks the input against a pattern and keeps a raw copy, and a build override calls the base
/// build and then rewrites the bars or the caption. ThirteenDigitBarcode draws a stacked symbol of
/// five bands and, in composite mode, places a PDF417 or MicroPDF417 component above it, falling
/// back from the first to the second when building the first throws. The cache keys entries by item
/// identity plus a string key and stops accepting entries once its count reaches its capacity.
/// </summary>
internal static class TextSerializer {
    public static void Serialize(object value, JsonParser settings, System.Text.StringBuilder output) {
        JsonSerializer serializer = new JsonSerializer(settings);
        serializer.Serialize(value, output);
    }
    public static void Serialize(object value, JsonParser settings, System.IO.TextWriter writer) {
        JsonSerializer serializer = new JsonSerializer(settings);
        serializer.Serialize(value, writer);
    }
    public static object Deserialize(string text, JsonParser settings) {
        if (settings == null) {
            // Null settings are rejected before any reader is created; the text itself is not
            // checked here, and a null text makes the StringReader constructor throw.
            throw new System.ArgumentNullException(ResourceStrings2.GetString(1461127672));
        }
        System.IO.StringReader reader = new System.IO.StringReader(text);
        // Delegates to the TextReader overload, which repeats the settings check.
        return Deserialize(reader, settings);
    }
    public static object Deserialize(System.IO.TextReader reader, JsonParser settings) {
        if (settings == null) {
            throw new System.ArgumentNullException(ResourceStrings2.GetString(1461127631));
        }
        JsonDeserializer deserializer = new JsonDeserializer(settings);
        return deserializer.Deserialize(reader);
    }
}
internal sealed class CodeWidthTables {
    /// <summary>
    /// Both notice strings are resolved once, when the type is first initialized, and are shared by
    /// all callers.
    /// </summary>
    internal static readonly string NoticeTextFirst = ResourceStrings2.GetString(1461138023);
    internal static readonly string NoticeTextSecond = ResourceStrings2.GetString(1461138046);
    public static readonly byte[] TrialTagBytes = new byte[] {91, 84, 82, 73, 65, 76, 93};
    internal static int[] WidthsSetA = new int[] {6, 0, 12, 6, 0, 6, 6, 18, 18, 6, 6, 18, 6, 24, 12, 6};
    internal static int[] WidthsSetB = new int[] {0, 0, 12, 6, 6, 6, 6, 24};
    internal static int[] WidthsSetC = new int[] {0, 0, 18, 6, 18, 6, 6, 6, 6, 12, 12, 6, 0, 18, 6, 6, 0, 24, 24, 6};
    internal static int[] WidthsSetD = new int[] {0, 0, 18, 6, 18, 6, 6, 6, 6, 12, 12, 6, 18, 18, 6, 6, 0, 24, 18, 6};
    internal static int[] WidthsSetE = new int[] {12, 0, 6, 30, 6, 6, 6, 6, 0, 12, 6, 6, 0, 18, 24, 6};
    internal static int[] WidthsSetF = new int[] {0, 0, 24, 6, 0, 6, 6, 6, 0, 12, 18, 6, 18, 18, 6, 6, 0, 24, 18, 6};
    internal static int[] WidthsSetG = new int[] {6, 0, 12, 6, 0, 6, 6, 18, 6, 12, 12, 6, 18, 18, 6, 6, 6, 24, 12, 6};
    internal static int[] WidthsSetH = new int[] {0, 0, 24, 6, 18, 6, 6, 6, 12, 12, 6, 6, 6, 18, 6, 12};
    internal static int[] WidthsSetI = new int[] {6, 0, 12, 6, 0, 6, 6, 6, 18, 6, 6, 6, 6, 12, 12, 6, 0, 18, 6, 6, 18, 18, 6, 6, 6, 24, 12, 6};
    internal static int[] WidthsSetJ = new int[] {6, 0, 12, 6, 0, 6, 6, 6, 18, 6, 6, 18, 6, 12, 12, 6, 6, 24, 12, 6};
    internal static int[] WidthsSetK = new int[] {0, 0, 18, 6, 6, 6, 6, 24};
    internal static int[] WidthsSetL = new int[] {0, 0, 18, 6, 0, 6, 6, 24, 18, 6, 6, 12, 6, 18, 12, 6, 18, 24, 6, 6};
    internal static int[] WidthsSetM = new int[] {0, 0, 18, 6, 6, 6, 6, 18, 0, 24, 18, 6};
    internal static int[] WidthsSetN = new int[] {6, 0, 12, 6, 0, 6, 6, 24, 6, 18, 12, 6, 18, 6, 6, 24};
    internal static int[] WidthsSetO = new int[] {0, 0, 6, 30, 6, 24, 12, 6};
}
internal sealed class ItemCache {
    /// <summary>
    /// Upper bound on stored entries, checked before each insert; nothing is ever evicted, so once
    /// the bound is reached later additions are silently dropped.
    /// </summary>
    private readonly int maxEntries;

    /// <summary>
    /// Kept as a long and touched only through Interlocked, so reads and increments are atomic even
    /// where plain 64-bit accesses are not.
    /// </summary>
    private long entryCount;

    private readonly System.Collections.Concurrent.ConcurrentDictionary<ItemCache.ItemCacheKey, PictureEntry> entries = new System.Collections.Concurrent.ConcurrentDictionary<ItemCache.ItemCacheKey, PictureEntry>();

    /// <summary>
    /// Default capacity is 500 entries.
    /// </summary>
    internal ItemCache(int capacity = 500) {
        maxEntries = capacity;
    }

    /// <summary>
    /// Lookup builds the same composite key as AddToCache: the item's reference identity plus the
    /// ordinal string key, with null treated as empty.
    /// </summary>
    internal bool TryGetCached(Neodynamic.SDK.Printing.Item item, string key, out PictureEntry entry) {
        return entries.TryGetValue(new ItemCache.ItemCacheKey(item, key), out entry);
    }

    internal void AddToCache(Neodynamic.SDK.Printing.Item item, string key, PictureEntry entry) {
        long currentCount = System.Threading.Interlocked.Read(ref entryCount);
        if (currentCount >= maxEntries) {
            return;
        }
        ItemCache.ItemCacheKey cacheKey = new ItemCache.ItemCacheKey(item, key);
        // TryAdd returns false for a key already present, so re-adding the same item and key keeps
        // the first entry and leaves the count unchanged.
        if (entries.TryAdd(cacheKey, entry)) {
            System.Threading.Interlocked.Increment(ref entryCount);
        }
    }

    /// <summary>
    /// Builds a readable description from a resource prefix plus the item's most telling content:
    /// text for text items, code for barcode items, and for image items the first non-empty source
    /// among file path, base64 string and binary data, checked in that order.
    /// </summary>
    internal static string DescribeItem(Neodynamic.SDK.Printing.Item item) {
        Neodynamic.SDK.Printing.TextItem textItem = item as Neodynamic.SDK.Printing.TextItem;
        if (textItem != null) {
            return ResourceStrings2.GetString(1461128186) + (textItem.Text ?? string.Empty);
        }
        Neodynamic.SDK.Printing.BarcodeItem barcodeItem = item as Neodynamic.SDK.Printing.BarcodeItem;
        if (barcodeItem != null) {
            return ResourceStrings2.GetString(1461128131) + (barcodeItem.Code ?? string.Empty);
        }
        Neodynamic.SDK.Printing.ImageItem imageItem = item as Neodynamic.SDK.Printing.ImageItem;
        if (imageItem == null) {
            return ResourceStrings2.GetString(1461128120);
        }
        if (!string.IsNullOrEmpty(imageItem.SourceFile)) {
            return ResourceStrings2.GetString(1461128136) + imageItem.SourceFile;
        }
        if (!string.IsNullOrEmpty(imageItem.SourceBase64)) {
            return ResourceStrings2.GetString(1461128158) + imageItem.SourceBase64;
        }
        if (imageItem.SourceBinary != null && imageItem.SourceBinary.Length != 0) {
            byte[] data = imageItem.SourceBinary;
            // Binary images are summarized rather than dumped: the length plus base64 of the first
            // and last up to 32 bytes. For 100 bytes sampleLength is 32 and the tail starts at
            // offset 68; for 10 bytes both samples cover the whole array.
            int sampleLength = System.Math.Min(32, data.Length);
            return ResourceStrings2.GetString(1461128098) + data.Length.ToString() + ResourceStrings2.GetString(1460783575) + System.Convert.ToBase64String(data, 0, sampleLength) + ResourceStrings2.GetString(1460783575) + System.Convert.ToBase64String(data, data.Length - sampleLength, sampleLength);
        }
        // Reached by an image item with no file, no base64 and null or empty binary data.
        return ResourceStrings2.GetString(1461128118);
    }

    /// <summary>
    /// Pairs an item, compared by reference identity rather than value equality, with an ordinal
    /// string key.
    /// </summary>
    private readonly struct ItemCacheKey : System.IEquatable<ItemCache.ItemCacheKey> {
        private readonly Neodynamic.SDK.Printing.Item item;

        private readonly string key;

        internal ItemCacheKey(Neodynamic.SDK.Printing.Item item, string key) {
            this.item = item;
            // Normalizing null to empty lets GetHashCode call key.GetHashCode without a null check
            // and makes a null key equal to an empty one.
            this.key = key ?? string.Empty;
        }

        public bool Equals(ItemCache.ItemCacheKey other) {
            // ReferenceEquals means two distinct item objects with identical content never share
            // an entry.
            if (!ReferenceEquals(item, other.item)) {
                return false;
            }
            return string.Equals(key, other.key, System.StringComparison.Ordinal);
        }

        public override bool Equals(object obj) {
            if (obj is ItemCache.ItemCacheKey) {
                ItemCache.ItemCacheKey other = (ItemCache.ItemCacheKey)obj;
                return Equals(other);
            }
            return false;
        }

        public override int GetHashCode() {
            int hash = 527;
            // RuntimeHelpers.GetHashCode gives the identity hash, matching the ReferenceEquals
            // test in Equals even if the item type overrides GetHashCode.
            int itemHash = item != null ? System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(item) : 0;
            int combined = (hash + itemHash) * 31;
            // Equal keys always yield equal hashes, because both parts come from exactly the
            // values Equals compares.
            return combined + key.GetHashCode();
        }
    }
}
internal sealed class ShiftedBarLayout : DataMatrixBarcode {
    /// <summary>
    /// Builds the base modules, then prepends two guard bars and shifts all existing bars right to
    /// make room for them.
    /// </summary>
    protected override void BuildModules() {
        base.BuildModules();
        // The shift is five module widths, narrowed by the trailing space when one is set: module
        // 2 with trailing 0 gives 10; module 2 with trailing 0.5 gives 7.5.
        double offset = GetModuleSize() * 5d;
        if (GetTrailingSpace() != 0d) {
            offset = (GetModuleSize() - GetTrailingSpace()) * 5d;
        }
        // Only the height of the base layout is used, so the added bars span the full symbol
        // height.
        BarBounds bounds = GetLayoutOrCreate().GetBounds();
        BarLayout shifted = new BarLayout();
        // The two added bars sit at x = 0 and x = 2 modules, each one module wide minus the
        // trailing space.
        shifted.GetBars().Add(new BoundingBox(0d, 0d, GetModuleSize() - GetTrailingSpace(), bounds.GetHeight()));
        shifted.GetBars().Add(new BoundingBox(GetModuleSize() * 2d, 0d, GetModuleSize() - GetTrailingSpace(), bounds.GetHeight()));
        // BoundingBox is a value type (it is created with default), so each bar is copied field by
        // field into a new box whose left edge carries the offset; all other fields are kept.
        foreach (BoundingBox bar in layout.GetBars()) {
            BoundingBox moved;
            moved = default(BoundingBox);
            moved.SetIsVisible(bar.GetIsVisible());
            moved.SetHeight(bar.GetHeight());
            moved.SetWidth(bar.GetWidth());
            moved.SetTop(bar.GetTop());
            moved.SetLeft(bar.GetLeft() + offset);
            shifted.GetBars().Add(moved);
        }
        // Replaces the layout wholesale; the base bars survive only as the shifted copies.
        SetLayout(shifted);
    }
}
internal sealed class PrefixedBarcode : AddOnCodeHelper {
    private string rawData = string.Empty;

    public PrefixedBarcode() {
    }

    /// <summary>
    /// Pattern the data setter enforces; it is resolved once for the type.
    /// </summary>
    internal static string ValidPattern = ResourceStrings2.GetString(1460743343);

    public override string GetBarcodeData() {
        return base.GetBarcodeData();
    }

    public override void SetBarcodeData(string value) {
        // Invalid data throws error 11000 before any state changes, so the previous data stays in
        // effect.
        if (!BarcodeSymbology2.IsMatchPattern(value, ValidPattern)) {
            throw new Neodynamic.SDK.Printing.BarcodeException(11000);
        }
        // rawData keeps the caller's value without the start character that CreateBarcode adds.
        rawData = value;
        base.SetBarcodeData(value);
    }

    /// <summary>
    /// Always shows the label, and each build rebuilds the encoded data from rawData, so repeated
    /// builds never stack more than one start character.
    /// </summary>
    protected override void CreateBarcode() {
        SetShowLabel(true);
        char startChar = 'Ó';
        // Going through base.SetBarcodeData skips this class's own pattern check on the prefixed
        // string.
        base.SetBarcodeData(string.Concat(startChar.ToString(), rawData));
        base.CreateBarcode();
        // With checksums on, the caption is set to the raw data, without the start character.
        if (GetUseChecksum()) {
            SetCaption(rawData);
        }
    }
}
/// <summary>
/// Wraps a named LINQ expression parameter together with its CLR type and a current value.
/// </summary>
internal sealed class ExpressionParameter {
    private string name;

    private System.Type valueType;

    private object value;

    private System.Linq.Expressions.ParameterExpression parameter;

    /// <summary>
    /// Infers the parameter type from the value's runtime type, so a null value is rejected because
    /// no type can be derived from it.
    /// </summary>
    public ExpressionParameter(string name, object value) {
        if (value == null) {
            throw new System.ArgumentNullException(ResourceStrings2.GetString(1460769982));
        }
        SetName(name);
        SetValueType(value.GetType());
        SetValue(value);
        // Expression.Parameter creates a ParameterExpression of the inferred type bearing the
        // given name.
        SetParameter(System.Linq.Expressions.Expression.Parameter(ValueType(), name));
    }

    /// <summary>
    /// Explicit-type overload: here the value may be null, and it is not checked against the type.
    /// </summary>
    public ExpressionParameter(string name, System.Type type, object value = null) {
        SetName(name);
        SetValueType(type);
        SetValue(value);
        SetParameter(System.Linq.Expressions.Expression.Parameter(type, name));
    }

    public string Name() {
        return name;
    }

    private void SetName(string newName) {
        name = newName;
    }

    public System.Type ValueType() {
        return valueType;
    }

    private void SetValueType(System.Type type) {
        valueType = type;
    }

    public object Value() {
        return value;
    }

    private void SetValue(object newValue) {
        value = newValue;
    }

    public System.Linq.Expressions.ParameterExpression Parameter() {
        return parameter;
    }

    private void SetParameter(System.Linq.Expressions.ParameterExpression newParameter) {
        parameter = newParameter;
    }
}

internal sealed class ModulusElevenBarcode : Code39Encoder {
    /// <summary>
    /// Pattern is per instance and is checked in InitializeLayout rather than in a setter.
    /// </summary>
    private string validPattern = ResourceStrings2.GetString(1460773213);

    public ModulusElevenBarcode() {
        SetShowLabel(false);
    }

    /// <summary>
    /// Validates, runs the base layout once, then appends the checksum and a resource suffix to the
    /// data, discards the drawn bars and draws again from the start.
    /// </summary>
    internal override void InitializeLayout() {
        // Null or empty data fails with 10000, a pattern mismatch with 11000.
        if (GetBarcodeData() == null || GetBarcodeData().Length == 0) {
            throw new Neodynamic.SDK.Printing.BarcodeException(10000);
        }
        if (!BarcodeSymbology2.IsMatchPattern(GetBarcodeData(), validPattern)) {
            throw new Neodynamic.SDK.Printing.BarcodeException(11000);
        }
        base.InitializeLayout();
        string data = base.GetBarcodeData();
        // ComputeChecksum reads GetBarcodeData, so it must run before SetBarcodeData replaces the
        // data with the encoded string.
        char checksum = ComputeChecksum();
        string encoded = string.Concat(data, checksum.ToString(), ResourceStrings2.GetString(1460773174));
        base.SetBarcodeData(encoded);
        // The base layout already drew the data without the checksum; start over.
        SetLayout(new BarLayout());
        // Resets the drawing position to zero so the second pass starts at the left edge before
        // InitTechFist runs on the encoded data.
        SetXPosition(0);
        InitTechFist();
    }

    /// <summary>
    /// Weighted modulus-11 check over the eight characters at positions 2 through 9, so the data
    /// must be at least ten characters long; non-digits at those positions add nothing.
    /// </summary>
    protected internal override char ComputeChecksum() {
        if (GetBarcodeData() != null && GetBarcodeData().Length > 0) {
            int[] weights = new int[] {3, 5, 7, 9, 8, 6, 2, 4};
            int sum = 0;
            int remainder;
            for (int i = 0; i < 8; i++) {
                if (BarcodeMath.IsDigitChar(GetBarcodeData()[i + 2])) {
                    sum += int.Parse(GetBarcodeData().Substring(i + 2, 1)) * weights[i];
                }
            }
            // Example: digits 1 to 8 at those positions give 3+10+21+36+40+36+14+32 = 192; 192 %
            // 11 = 5, so the check is 11 - 5 = 6. Remainder 0 maps to '5' and remainder 1 (11 - 1
            // = 10) to '0', keeping the result a single digit.
            remainder = sum % 11;
            if (remainder == 0) {
                return '5';
            }
            if (11 - remainder == 10) {
                return '0';
            }
            return (11 - remainder).ToString()[0];
        }
        // Null or empty data fails with error 13000.
        throw new Neodynamic.SDK.Printing.BarcodeException(13000);
    }
}

internal sealed class Code32Barcode : BarcodeBase {
    /// <summary>
    /// Full validated input including its first character; BuildSymbol reads it for the caption and
    /// check character.
    /// </summary>
    private string fullData = string.Empty;

    public Code32Barcode() {
        SetShowLabel(true);
        // Sets the Code128 option to Auto.
        SetCode128Options(Neodynamic.SDK.Printing.Code128.Auto);
    }

    public override string GetBarcodeData() {
        return base.GetBarcodeData();
    }

    /// <summary>
    /// Accepts only data of 28 or more characters whose first character, cast to a byte, lies in
    /// 32..127 and whose remainder matches a resource pattern; every failure throws 11000.
    /// </summary>
    public override void SetBarcodeData(string value) {
        if (value == null) {
            throw new Neodynamic.SDK.Printing.BarcodeException(11000);
        }
        if (value.Length < 28) {
            throw new Neodynamic.SDK.Printing.BarcodeException(11000);
        }
        if ((byte)value[0] < 32 || (byte)value[0] > 127) {
            throw new Neodynamic.SDK.Printing.BarcodeException(11000);
        }
        if (BarcodeSymbology2.IsMatchPattern(value.Substring(1), ResourceStrings2.GetString(1460780213))) {
            fullData = value;
            base.SetBarcodeData(value);
            return;
        }
        throw new Neodynamic.SDK.Printing.BarcodeException(11000);
    }

    /// <summary>
    /// After the base symbol is built, and only with checksums on, replaces the caption with the
    /// data after its first character, spaced into groups, plus a computed check character.
    /// </summary>
    protected override void BuildSymbol() {
        base.BuildSymbol();
        if (GetUseChecksum()) {
            int i, checksum;
            // The running value starts at 36; for each character it adds the alphabet index,
            // subtracts 36 when above 36, doubles, and subtracts 37 when 37 or more. Example with
            // index 5: 36 + 5 = 41, minus 36 is 5, doubled is 10.
            int modulus = 36;
            checksum = modulus;
            System.Text.StringBuilder caption;
            string alphabet = ResourceStrings2.GetString(1460780172);
            caption = new System.Text.StringBuilder();
            // Index 0 is skipped: it is checked in SetBarcodeData but takes no part in the caption
            // or the check.
            for (i = 1; i < fullData.Length; i++) {
                caption.Append(fullData[i]);
                checksum += alphabet.IndexOf(fullData[i]);
                if (checksum > modulus) {
                    checksum -= modulus;
                }
                checksum *= 2;
                if (checksum >= modulus + 1) {
                    checksum -= modulus + 1;
                }
                // A space follows the characters at indexes 4, 7, 11, 15, 19, 21, 24 and 27,
                // grouping the caption.
                switch (i) {
                    case 4:
                    case 7:
                    case 11:
                    case 15:
                    case 19:
                    case 21:
                    case 24:
                    case 27:
                        caption.Append(' ');
                        break;
                }
            }
            // The final check index is 37 minus the running value, with 36 mapped to 0; a running
            // value of 10 gives index 27.
            checksum = modulus + 1 - checksum;
            if (checksum == modulus) {
                checksum = 0;
            }
            caption.Append(alphabet[checksum]);
            SetCaption(caption.ToString());
        }
    }
}

internal sealed partial class ThirteenDigitBarcode : FourStateBarcodeBase {
    /// <summary>
    /// This value is passed on as the PDF417 security level or the MicroPDF417 mode of the
    /// composite component.
    /// </summary>
    protected override short GetEncodingVariant() {
        return 2;
    }

    /// <summary>
    /// Draws a stacked symbol in five bands from top to bottom: left half of the encoded widths,
    /// top separator, middle alternating row, bottom separator and right half; the three middle
    /// bands are one module high, at offsets of bar height plus 0, 1 and 2 modules. In composite
    /// mode a 2D component is then placed above, with a separator row between.
    /// </summary>
    protected override void BuildBars() {
        isComposite = compositeMode > 0;
        BarcodeSymbology2 compositeSymbol;
        bool isBar;
        double rowHeight;
        int count, i, bottomIndex;
        System.Text.StringBuilder separatorPattern;
        string widths;
        int topIndex, leftIndex;
        BarLayout mainLayout;
        double posX;
        int compositeIndex, mainIndex;
        string fullData;
        if (isComposite) {
            // Composite data carries a resource-string prefix before the data, which is padded to
            // 13 digits with leading zeros.
            fullData = string.Concat(ResourceStrings2.GetString(1460770816), GetBarcodeData().PadLeft(13, '0'));
        }
        else {
            fullData = GetBarcodeData().PadLeft(13, '0');
        }
        // The attribute stores the padded 13-digit form without the composite prefix.
        GetAttributes()[ResourceStrings2.GetString(1460773040)] = GetBarcodeData().PadLeft(13, '0');
        string topEncoded, topSeparator;
        System.Text.StringBuilder middlePattern;
        string bottomSeparator;
        int middleIndex, rightIndex;
        double compositeHeight;
        BoundingBox bar;
        string leftWidths, rightWidths, bottomEncoded;
        int startIndex;
        string gtin;
        // long.Parse throws FormatException unless fullData is all digits, and OverflowException
        // when it exceeds the range of long.
        long value = long.Parse(fullData);
        widths = EncodeValue(value);
        // EncodeValue yields a string of single-digit widths split into two halves; with an odd
        // length the right half gets the extra digit, e.g. length 9 gives count 4.
        count = widths.Length / 2;
        leftWidths = string.Concat(widths.Substring(0, count), ResourceStrings2.GetString(1460774686));
        rightWidths = string.Concat(ResourceStrings2.GetString(1460774686), widths.Substring(count));
        // The same halves, completed by resource pieces, go to EncodeDigits with flags false and
        // true; the top result's length becomes the module count for all three thin rows.
        topEncoded = EncodeDigits(string.Concat(widths.Substring(0, count), ResourceStrings2.GetString(1460774686)), false);
        bottomEncoded = EncodeDigits(string.Concat(ResourceStrings2.GetString(1460774686), widths.Substring(count)), true);
        count = topEncoded.Length;
        rowHeight = GetModuleWidth();
        separatorPattern = new System.Text.StringBuilder();
        isBar = true;
        // The left band starts one module in and reads widths from index 1; each digit minus '0'
        // is a module count, so '3' gives a bar or space three modules wide, alternating from a
        // bar.
        SetXPosition(GetModuleWidth());
        for (leftIndex = 1; leftIndex < leftWidths.Length; leftIndex++) {
            AddBarWithHeight(isBar, GetModuleWidth() * (leftWidths[leftIndex] - '0'), GetBarHeight(), 0d);
            // separatorPattern records the left band module by module, padded with '1' for bars
            // and '0' for spaces to each width; it later drives the composite separator row.
            separatorPattern.Append(isBar ? ResourceStrings2.GetString(1460770816).PadRight(leftWidths[leftIndex] - '0', '1') : ResourceStrings2.GetString(1460767125).PadRight(leftWidths[leftIndex] - '0', '0'));
            isBar = !isBar;
        }
        // Top separator derived from the top encoding; see BuildSeparatorRow.
        topSeparator = BuildSeparatorRow(true, topEncoded);
        SetXPosition(0d);
        for (topIndex = 0; topIndex < count; topIndex++) {
            // With no trailing space each module goes through AddBarWithHeight; otherwise dark
            // modules are added directly as boxes shifted and enlarged by the trailing space, and
            // the position advances by hand.
            if (GetTrailingSpace() == 0d) {
                AddBarWithHeight(topSeparator[topIndex] == '1', GetModuleWidth(), rowHeight, GetBarHeight());
            }
            else {
                if (topSeparator[topIndex] == '1') {
                    // A dark module followed by another keeps its plain width so it abuts the
                    // next; only the last module of a run gets the extra trailing width.
                    if (topIndex < count - 1 && topSeparator[topIndex + 1] == '1') {
                        layout.GetBars().Add(new BoundingBox(GetXPosition(), GetBarHeight() - GetTrailingSpace(), GetModuleWidth(), GetModuleWidth() + GetTrailingSpace()));
                    }
                    else {
                        layout.GetBars().Add(new BoundingBox(GetXPosition(), GetBarHeight() - GetTrailingSpace(), GetModuleWidth() + GetTrailingSpace(), GetModuleWidth() + GetTrailingSpace()));
                    }
                }
                SetXPosition(GetXPosition() + GetModuleWidth());
            }
        }
        // The middle row covers modules 4 to count - 5, starting four modules in and alternating
        // from a space.
        SetXPosition(GetModuleWidth() * 4d);
        isBar = false;
        middlePattern = new System.Text.StringBuilder(ResourceStrings2.GetString(1460770924));
        for (middleIndex = 4; middleIndex < count - 4; middleIndex++) {
            if (GetTrailingSpace() == 0d) {
                AddBarWithHeight(isBar, GetModuleWidth(), rowHeight, GetBarHeight() + rowHeight);
            }
            else {
                if (isBar) {
                    // In trailing-space mode a middle bar over a dark top-separator module keeps
                    // its plain top and height; otherwise its top moves by the trailing space and
                    // its height grows by it.
                    if (topSeparator[middleIndex] == '1') {
                        layout.GetBars().Add(new BoundingBox(GetXPosition(), GetBarHeight() + rowHeight, GetModuleWidth() + GetTrailingSpace(), GetModuleWidth()));
                    }
                    else {
                        layout.GetBars().Add(new BoundingBox(GetXPosition(), GetBarHeight() + rowHeight - GetTrailingSpace(), GetModuleWidth() + GetTrailingSpace(), GetModuleWidth() + GetTrailingSpace()));
                    }
                }
                SetXPosition(GetXPosition() + GetModuleWidth());
            }
            isBar = !isBar;
            middlePattern.Append(isBar ? ResourceStrings2.GetString(1460770816) : ResourceStrings2.GetString(1460767125));
        }
        middlePattern.Append(ResourceStrings2.GetString(1460774584));
        // The bottom separator uses the bottom encoding and the window 19..31, one module later
        // than the top.
        bottomSeparator = BuildSeparatorRow(false, bottomEncoded);
        SetXPosition(0d);
        for (bottomIndex = 0; bottomIndex < count; bottomIndex++) {
            if (GetTrailingSpace() == 0d) {
                AddBarWithHeight(bottomSeparator[bottomIndex] == '1', GetModuleWidth(), rowHeight, GetBarHeight() + rowHeight * 2d);
            }
            else {
                if (bottomSeparator[bottomIndex] == '1') {
                    // Bottom boxes in trailing-space mode depend on the next bottom module and on
                    // middlePattern; where a run continues but the next middle entry is not '1',
                    // an extra box as wide as the absolute trailing space is added.
                    if (middlePattern[bottomIndex] == '1') {
                        if (bottomIndex < count - 1 && bottomSeparator[bottomIndex + 1] == '1') {
                            if (middlePattern[bottomIndex + 1] == '1') {
                                layout.GetBars().Add(new BoundingBox(GetXPosition(), GetBarHeight() + rowHeight * 2d, GetModuleWidth(), GetModuleWidth()));
                            }
                            else {
                                layout.GetBars().Add(new BoundingBox(GetXPosition(), GetBarHeight() + rowHeight * 2d, GetModuleWidth() + GetTrailingSpace(), GetModuleWidth()));
                                layout.GetBars().Add(new BoundingBox(GetXPosition() + GetModuleWidth() + GetTrailingSpace(), GetBarHeight() + rowHeight * 2d - GetTrailingSpace(), System.Math.Abs(GetTrailingSpace()), GetModuleWidth() + GetTrailingSpace()));
                            }
                        }
                        else {
                            layout.GetBars().Add(new BoundingBox(GetXPosition(), GetBarHeight() + rowHeight * 2d, GetModuleWidth() + GetTrailingSpace(), GetModuleWidth()));
                        }
                    }
                    else if (bottomIndex < count - 1 && bottomSeparator[bottomIndex + 1] == '1') {
                        layout.GetBars().Add(new BoundingBox(GetXPosition(), GetBarHeight() + rowHeight * 2d - GetTrailingSpace(), GetModuleWidth(), GetModuleWidth() + GetTrailingSpace()));
                    }
                    else {
                        layout.GetBars().Add(new BoundingBox(GetXPosition(), GetBarHeight() + rowHeight * 2d - GetTrailingSpace(), GetModuleWidth() + GetTrailingSpace(), GetModuleWidth() + GetTrailingSpace()));
                    }
                }
                SetXPosition(GetXPosition() + GetModuleWidth());
            }
        }
        // The right band starts at the left edge with a bar, below the three thin rows at bar
        // height plus three modules.
        SetXPosition(0d);
        isBar = true;
        for (rightIndex = 0; rightIndex < rightWidths.Length; rightIndex++) {
            AddBarWithHeight(isBar, GetModuleWidth() * (rightWidths[rightIndex] - '0'), GetBarHeight(), rowHeight * 3d + GetBarHeight());
            isBar = !isBar;
        }
        // Caption is a resource prefix, 13 digits and their GTIN check digit; a 14-character
        // fullData has its first character skipped, which in composite mode with 13-digit data is
        // the prefix.
        if (GetUseChecksum()) {
            startIndex = 0;
            if (fullData.Length == 14) {
                startIndex = 1;
            }
            gtin = fullData.Substring(startIndex, 13);
            SetCaption(string.Concat(ResourceStrings2.GetString(1460773009), gtin, BarcodeSymbology2.CalculateGtinCheckDigit(gtin).ToString()));
        }
        double offsetX;
        // Mode 1 tries PDF417 first; any exception while building it switches compositeMode to 2,
        // and as compositeMode is member state the fallback also holds for later builds.
        if (compositeMode > 0) {
            compositeSymbol = null;
            if (compositeMode == 1) {
                try {
                    compositeSymbol = new Pdf417Symbol();
                    ((Pdf417Symbol)compositeSymbol).SecurityLevel = GetEncodingVariant();
                    compositeSymbol.SetBarcodeData(secondaryData);
                    compositeSymbol.SetModuleWidth(GetModuleWidth());
                    compositeSymbol.SetWideRatio(GetWideRatio());
                    compositeSymbol.InitializeLayout();
                    // Attributes of the component are merged into this symbol's attributes with
                    // Add.
                    if (compositeSymbol.GetAttributes().Count > 0) {
                        foreach (object attributeKey in compositeSymbol.GetAttributes().Keys) {
                            GetAttributes().Add(attributeKey, compositeSymbol.GetAttributes()[attributeKey]);
                        }
                    }
                }
                catch {
                    compositeMode = 2;
                }
            }
            if (compositeMode == 2) {
                compositeSymbol = new MicroPdf417Encoder();
                ((MicroPdf417Encoder)compositeSymbol).Mode = GetEncodingVariant();
                compositeSymbol.SetBarcodeData(secondaryData);
                compositeSymbol.SetModuleWidth(GetModuleWidth());
                compositeSymbol.SetWideRatio(GetWideRatio());
                compositeSymbol.InitializeLayout();
                if (compositeSymbol.GetAttributes().Count > 0) {
                    foreach (object attributeKey in compositeSymbol.GetAttributes().Keys) {
                        GetAttributes().Add(attributeKey, compositeSymbol.GetAttributes()[attributeKey]);
                    }
                }
            }
            // Restacks only when the component drew bars: main bars are moved aside, component
            // bars go on top shifted one module right, and main bars move down by the component
            // height plus one module, leaving a one-module gap.
            if (compositeSymbol.GetLayoutOrCreate().GetBars().Count > 0) {
                mainLayout = new BarLayout();
                mainLayout.GetBars().AddRange(GetLayoutOrCreate().GetBars());
                GetLayoutOrCreate().GetBars().Clear();
                BarBounds compositeBounds = compositeSymbol.GetLayoutOrCreate().GetBounds();
                mainLayout.GetBounds();
                offsetX = GetModuleWidth();
                compositeHeight = compositeBounds.GetHeight();
                for (compositeIndex = 0; compositeIndex < compositeSymbol.GetLayoutOrCreate().GetBars().Count; compositeIndex++) {
                    bar = compositeSymbol.GetLayoutOrCreate().GetBars()[compositeIndex];
                    // Bars are value types, so each edited copy is written back to its list slot.
                    bar.SetLeft(bar.GetLeft() + offsetX);
                    compositeSymbol.GetLayoutOrCreate().GetBars()[compositeIndex] = bar;
                }
                GetLayoutOrCreate().GetBars().AddRange(compositeSymbol.GetLayoutOrCreate().GetBars());
                for (mainIndex = 0; mainIndex < mainLayout.GetBars().Count; mainIndex++) {
                    bar = mainLayout.GetBars()[mainIndex];
                    bar.SetTop(bar.GetTop() + (compositeHeight + GetModuleWidth()));
                    mainLayout.GetBars()[mainIndex] = bar;
                }
                GetLayoutOrCreate().GetBars().AddRange(mainLayout.GetBars());
                // The separator row fills the gap at y = compositeHeight from five modules in,
                // over separatorPattern positions 4 to length - 5; light positions get a box,
                // except in 18..32, where only every other light module after a dark one is
                // filled.
                posX = 5d * GetModuleWidth();
                for (i = 4; i < separatorPattern.Length - 4; i++) {
                    if (i <= 17 && separatorPattern[i] == '0') {
                        GetLayoutOrCreate().GetBars().Add(new BoundingBox(posX, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
                    }
                    else if (i > 17 && i <= 32) {
                        if (separatorPattern[i] == '0' && separatorPattern[i - 1] == '1') {
                            isBar = true;
                        }
                        if (separatorPattern[i] == '0' && isBar) {
                            GetLayoutOrCreate().GetBars().Add(new BoundingBox(posX, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
                        }
                        if (separatorPattern[i] == '0') {
                            isBar = !isBar;
                        }
                    }
                    else if (i > 32 && separatorPattern[i] == '0') {
                        GetLayoutOrCreate().GetBars().Add(new BoundingBox(posX, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
                    }
                    posX += GetModuleWidth();
                }
            }
        }
    }

    /// <summary>
    /// Derives a separator row from an encoded row: outside the window (18..30 top, 19..31 bottom)
    /// each module is inverted; inside it, dark modules become '0' and light runs alternate '1',
    /// '0', starting with '1' after each dark module. The four modules at each end are then forced
    /// to '0'.
    /// </summary>
    private string BuildSeparatorRow(bool isTop, string encoded) {
        int i;
        System.Text.StringBuilder result = new System.Text.StringBuilder();
        int edge;
        bool fill;
        int length = encoded.Length;
        int start = isTop ? 18 : 19;
        int end = isTop ? 30 : 31;
        fill = true;
        // Example inside the window: encoded 1000 yields 0101, since each dark module resets fill
        // to true and each light one toggles it.
        for (i = 0; i < length; i++) {
            if (i < start || i > end) {
                result.Append(encoded[i] == '1' ? '0' : '1');
            }
            else if (encoded[i] == '1') {
                result.Append('0');
                fill = true;
            }
            else {
                result.Append(fill ? '1' : '0');
                fill = !fill;
            }
        }
        // The row needs at least four characters; this edge pass overwrites whatever the loop
        // wrote there.
        for (edge = 0; edge < 4; edge++) {
            result[edge] = '0';
            result[length - (edge + 1)] = '0';
        }
        return result.ToString();
    }
}

internal static class StringExtensions {
    /// <summary>
    /// A null culture falls back to the invariant culture; null or whitespace-only text always
    /// yields false.
    /// </summary>
    internal static bool IsNumeric(this string text, System.Globalization.NumberStyles styles, System.Globalization.CultureInfo culture) {
        if (culture == null) {
            culture = System.Globalization.CultureInfo.InvariantCulture;
        }
        double parsed;
        return double.TryParse(text, styles, culture, out parsed) && !string.IsNullOrWhiteSpace(text);
    }
    /// <summary>
    /// The == comparisons are ordinal and case-sensitive against four resource strings; any other
    /// value yields false.
    /// </summary>
    internal static bool IsAffirmative(this string text) {
        if (text == ResourceStrings2.GetString(1460703097)) {
            return true;
        }
        if (text == ResourceStrings2.GetString(1460770000)) {
            return true;
        }
        if (text == ResourceStrings2.GetString(1460703052)) {
            return true;
        }
        return text == ResourceStrings2.GetString(1460769959);
    }
    /// <summary>
    /// Any exception from ParseDate yields false, with result set to DateTime.MinValue.
    /// </summary>
    internal static bool TryParseDate(this string text, out System.DateTime result) {
        try {
            result = ParseDate(text, System.MidpointRounding.ToEven, false, false);
            return true;
        }
        catch {
            result = System.DateTime.MinValue;
            return false;
        }
    }
    /// <summary>
    /// Parses exactly one resource-defined format in the invariant culture; RoundtripKind sets the
    /// result's Kind from any offset or UTC marker in the text.
    /// </summary>
    internal static System.DateTime ParseDate(string text, System.MidpointRounding rounding, bool firstOption, bool secondOption) {
        return System.DateTime.ParseExact(text, ResourceStrings2.GetString(1461133778), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind);
    }
}
