/*
 * Turns input values into bar-width patterns and bar layouts, and reads one compressed stream
 * format. CodeEncoder splits a long number into two halves, maps each half to a segment range and
 * two width groups, and joins both patterns around a checksum character. GzipReadStream parses a
 * two-byte zlib-style header, inflates the body through a DeflateStream over the same raw stream,
 * and collects a four-byte trailer when the body ends or the stream is closed. UpcEanBarcode
 * validates 6, 11 or 12 character content with an optional '|'-separated add-on, then lays out
 * guard and digit patterns and can stack a second symbol above them. PrefixedBarcode and
 * ByteComparer are small helpers for prefixed Code 128 content and for byte-array comparison.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Compression;

internal sealed class CodeEncoder : DataBarSymbol {
    /// <summary>
    /// Each entry is the first value of a segment and equals the lower bound tested in
    /// GetSegmentIndex. Subtracting it gives the offset inside the segment, which Encode splits as
    /// offset = odd * SegmentDivisors[s] + even.
    /// </summary>
    protected int[] SegmentStarts = new int[]{0, 183064, 820064, 1000776, 1491021, 1979845, 1996939};
    protected int[] SegmentDivisors = new int[]{28, 728, 6454, 203, 2408, 1, 16632};
    /// <summary>
    /// These four arrays are indexed by segment number (0 to 6). BuildSegment passes them to
    /// GetWidths as the group size and width limit for the odd and even parts.
    /// </summary>
    protected int[] OddGroupSizes = new int[]{17, 13, 9, 15, 11, 19, 7};
    protected int[] EvenGroupSizes = new int[]{9, 13, 17, 11, 15, 7, 19};
    protected int[] OddGroupWidths = new int[]{6, 5, 3, 5, 4, 8, 1};
    protected int[] EvenGroupWidths = new int[]{3, 4, 6, 4, 5, 1, 8};
    /// <summary>
    /// One row per side, with 14 weights each, one per character of that side's segment pattern as
    /// read by ComputeChecksum.
    /// </summary>
    protected int[,] WeightTable = new int[,]{{1, 3, 9, 27, 81, 65, 17, 51, 64, 14, 42, 37, 22, 66}, {20, 60, 2, 6, 18, 54, 73, 41, 34, 13, 39, 28, 84, 74}};
    /// <summary>
    /// Holds 89 entries, so every checksum from sum % 89 (0 to 88) has a character to select.
    /// </summary>
    protected String[] CharacterSet = new String[]{StringTable.buo(-1373939507), StringTable.buo(-1373939482), StringTable.buo(-1373939557), StringTable.buo(-1373939572), StringTable.buo(-1373939551), StringTable.buo(-1373939622), StringTable.buo(-1373939633), StringTable.buo(-1373939616), StringTable.buo(-1373939691), StringTable.buo(-1373939698), StringTable.buo(-1373939677), StringTable.buo(-1373939244), StringTable.buo(-1373939255), StringTable.buo(-1373939230), StringTable.buo(-1373939305), StringTable.buo(-1373939320), StringTable.buo(-1373939267), StringTable.buo(-1373939370), StringTable.buo(-1373939381), StringTable.buo(-1373939332), StringTable.buo(-1373939439), StringTable.buo(-1373939446), StringTable.buo(-1373939393), StringTable.buo(-1373940016), StringTable.buo(-1373940027), StringTable.buo(-1373939970), StringTable.buo(-1373940077), StringTable.buo(-1373940092), StringTable.buo(-1373940039), StringTable.buo(-1373940142), StringTable.buo(-1373940153), StringTable.buo(-1373940104), StringTable.buo(-1373940115), StringTable.buo(-1373940218), StringTable.buo(-1373940165), StringTable.buo(-1373940180), StringTable.buo(-1373939775), StringTable.buo(-1373939718), StringTable.buo(-1373939729), StringTable.buo(-1373939840), StringTable.buo(-1373939787), StringTable.buo(-1373939794), StringTable.buo(-1373939901), StringTable.buo(-1373939852), StringTable.buo(-1373939863), StringTable.buo(-1373939966), StringTable.buo(-1373939913), StringTable.buo(-1373939928), StringTable.buo(-1373940515), StringTable.buo(-1373940490), StringTable.buo(-1373940501), StringTable.buo(-1373940580), StringTable.buo(-1373940559), StringTable.buo(-1373940566), StringTable.buo(-1373940641), StringTable.buo(-1373940624), StringTable.buo(-1373940635), StringTable.buo(-1373940706), StringTable.buo(-1373940685), StringTable.buo(-1373940700), StringTable.buo(-1373940263), StringTable.buo(-1373940238), StringTable.buo(-1373940249), StringTable.buo(-1373940328), StringTable.buo(-1373940339), StringTable.buo(-1373940314), StringTable.buo(-1373940389), StringTable.buo(-1373940404), StringTable.buo(-1373940383), StringTable.buo(-1373940454), StringTable.buo(-1373940465), StringTable.buo(-1373940448), StringTable.buo(-1373941035), StringTable.buo(-1373941042), StringTable.buo(-1373941021), StringTable.buo(-1373941100), StringTable.buo(-1373941111), StringTable.buo(-1373941086), StringTable.buo(-1373941161), StringTable.buo(-1373941176), StringTable.buo(-1373941123), StringTable.buo(-1373941226), StringTable.buo(-1373941237), StringTable.buo(-1373941188), StringTable.buo(-1373940783), StringTable.buo(-1373940790), StringTable.buo(-1373940737), StringTable.buo(-1373940848), StringTable.buo(-1373940859)};
    public CodeEncoder() {
    }
    protected override short WeightCount {
        get {
            return 3;
        }
    }
    protected override int ChecksumModulus {
        get {
            return 7;
        }
    }
    /// <summary>
    /// Splits the value into a quotient and a remainder of 2013571 and turns each half into a
    /// segment pattern. The two patterns are stored in segment1Pattern and segment2Pattern and the
    /// checksum character in checkLeft, and the result is built as delimiter, left pattern, check
    /// character, right pattern, delimiter.
    /// </summary>
    protected override String Encode(long value) {
        int leftSegment, rightSegment, leftValue, rightValue;
        int divisor = 2013571;
        // The shift is applied before the split, so both halves carry it. For a value below
        // 10000000000000 the subtraction alone would go negative, but the addition is made
        // afterwards.
        if (CompositeLevel > 0) {
            value -= 10000000000000L;
            value += 2015133531096L;
        }
        // Example: value = 5 * 2013571 + 200000 gives quotient 5 and remainder 200000.
        long quotient = value / divisor;
        long remainder = value % divisor;
        leftValue = (int)quotient;
        rightValue = (int)remainder;
        leftSegment = GetSegmentIndex(leftValue);
        rightSegment = GetSegmentIndex(rightValue);
        // The remainder always falls in 0..2013570 and so always finds a segment. Only a negative
        // value or a quotient above 2013570 gives -1 and is rejected.
        if (leftSegment == -1 || rightSegment == -1) {
            throw new BarcodeException(11000);
        }
        // Continuing the example: left 5 is in segment 0, so odd = 5 / 28 = 0 and even = 5 % 28 =
        // 5. Right 200000 is in segment 1 with offset 16936, so odd = 16936 / 728 = 23 and even =
        // 192.
        int leftOdd = (leftValue - SegmentStarts[leftSegment]) / SegmentDivisors[leftSegment];
        int leftEven = (leftValue - SegmentStarts[leftSegment]) % SegmentDivisors[leftSegment];
        int rightOdd = (rightValue - SegmentStarts[rightSegment]) / SegmentDivisors[rightSegment];
        int rightEven = (rightValue - SegmentStarts[rightSegment]) % SegmentDivisors[rightSegment];
        segment1Pattern = BuildSegment(1, leftSegment, leftOdd, leftEven);
        segment2Pattern = BuildSegment(2, rightSegment, rightOdd, rightEven);
        // Both patterns must be built before this call, because the checksum weighs the characters
        // of both sides.
        int checksum = ComputeChecksum(new String[]{segment1Pattern, segment2Pattern});
        checkLeft = CharacterSet[checksum];
        // The same delimiter string opens and closes the result.
        System.Text.StringBuilder builder = new System.Text.StringBuilder(StringTable.buo(-1373937117));
        builder.Append(segment1Pattern);
        builder.Append(checkLeft);
        builder.Append(segment2Pattern);
        builder.Append(StringTable.buo(-1373937117));
        return builder.ToString();
    }
    /// <summary>
    /// The seven ranges are contiguous and together cover 0 to 2013570, one less than the divisor
    /// in Encode. A value outside them returns -1.
    /// </summary>
    protected int GetSegmentIndex(int value) {
        if (value >= 0 && value <= 183063) {
            return 0;
        }
        if (value >= 183064 && value <= 820063) {
            return 1;
        }
        if (value >= 820064 && value <= 1000775) {
            return 2;
        }
        if (value >= 1000776 && value <= 1491020) {
            return 3;
        }
        if (value >= 1491021 && value <= 1979844) {
            return 4;
        }
        if (value >= 1979845 && value <= 1996938) {
            return 5;
        }
        if (value >= 1996939 && value <= 2013570) {
            return 6;
        }
        return -1;
    }
    /// <summary>
    /// Expands the odd and even values into width arrays and interleaves them as odd, even, odd,
    /// even. The loop runs over oddWidths.Length and indexes evenWidths with the same index, so the
    /// even array must be at least as long.
    /// </summary>
    protected override String BuildSegment(int side, int segment, int oddValue, int evenValue) {
        int[] oddWidths = GetWidths(oddValue, OddGroupSizes[segment], OddGroupWidths[segment], 1);
        int[] evenWidths = GetWidths(evenValue, EvenGroupSizes[segment], EvenGroupWidths[segment], 0);
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        for (int i = 0; i < oddWidths.Length; i++) {
            builder.Append(oddWidths[i].ToString());
            builder.Append(evenWidths[i].ToString());
        }
        return builder.ToString();
    }
    /// <summary>
    /// Weights the first 14 characters of each side's pattern by that side's WeightTable row and
    /// reduces the total mod 89. Each pattern must have at least 14 characters or the indexing
    /// throws.
    /// </summary>
    protected override int ComputeChecksum(String[] segments) {
        int sum = 0;
        for (int side = 0; side < 2; side++) {
            for (int i = 0; i < 14; i++) {
                sum += DigitValue(segments[side][i]) * WeightTable[side, i];
            }
        }
        return sum % 89;
    }
}
/// <summary>
/// Wraps a raw stream holding a zlib-style layout: a two-byte header, an optional four-byte
/// dictionary id, a deflate body and a four-byte trailer. The header is parsed lazily on the first
/// Read or close, and the inflater is created only when bytes are first requested.
/// </summary>
internal sealed class GzipReadStream : StreamBase {
    public GzipReadStream(System.IO.Stream stream, bool leaveOpen) : base(stream, leaveOpen) {
    }
    private System.IO.Compression.DeflateStream deflateStream;
    private bool headerRead;
    private bool closed;
    private bool hasDictionary;
    private int compressionInfo;
    private byte[] dictionaryId;
    /// <summary>
    /// Stays null until the four trailer bytes are read. Its non-null value also marks them as
    /// consumed, so Read and CloseResources take the trailer at most once between them.
    /// </summary>
    private byte[] checksum;
    /// <summary>
    /// Parses the header first, even for a zero-byte request, so the raw stream position is past
    /// the header before any body data is inflated.
    /// </summary>
    public override int Read(byte[] buffer, int offset, int count) {
        if (!headerRead) {
            ReadHeader();
        }
        // The inflater is created only for a non-empty request, so a zero-count Read never touches
        // the deflate body.
        if (deflateStream == null && count > 0) {
            CreateDeflateStream();
        }
        if (count == 0) {
            return 0;
        }
        int read = deflateStream.Read(buffer, offset, count);
        // A result below 1 means the deflate body is exhausted, so the next four raw bytes are
        // taken as the trailer. Later reads that also return 0 skip this because checksum is
        // already set.
        if (read < 1) {
            if (checksum == null) {
                checksum = new byte[4];
                for (int i = 0; i < 4; i++) {
                    checksum[i] = (byte)rawStream.ReadByte();
                }
            }
        }
        return read;
    }
    /// <summary>
    /// Can be called repeatedly; the closed flag makes every call after the first return early. The
    /// header is still parsed first, so closing an unread stream consumes its header and then its
    /// trailer.
    /// </summary>
    public void CloseResources() {
        if (!headerRead) {
            ReadHeader();
        }
        if (closed) {
            return;
        }
        closed = true;
        if (deflateStream != null) {
            deflateStream.Dispose();
        }
        if (checksum == null) {
            checksum = new byte[4];
            for (int i = 0; i < 4; i++) {
                checksum[i] = (byte)rawStream.ReadByte();
            }
        }
        // The raw stream is released only here, because the inflater was opened with leaveOpen set
        // and never closes it.
        if (!leaveOpen) {
            rawStream.Dispose();
        }
    }
    private void CreateDeflateStream() {
        if (deflateStream != null) {
            return;
        }
        // The leaveOpen argument of true keeps rawStream open when the inflater is disposed, so
        // the trailer can still be read afterwards.
        deflateStream = new System.IO.Compression.DeflateStream(rawStream, System.IO.Compression.CompressionMode.Decompress, true);
    }
    /// <summary>
    /// headerRead is set before anything is read, so a header that throws or ends early is never
    /// parsed a second time.
    /// </summary>
    private void ReadHeader() {
        if (headerRead) {
            return;
        }
        headerRead = true;
        int methodFlags = rawStream.ReadByte();
        int flags = rawStream.ReadByte();
        // A stream with fewer than two bytes is treated as having no header and gives no error
        // here.
        if (methodFlags == -1 || flags == -1) {
            return;
        }
        // The low four bits of the first byte must be 8 (deflate). Any other method aborts with
        // the raw byte value appended to the message.
        if ((methodFlags & 15) != 8) {
            throw new System.Exception(StringTable.buo(-1374005587) + methodFlags.ToString());
        }
        compressionInfo = (methodFlags & 240) >> 8;
        // Bit 0x20 of the second byte signals a preset dictionary, whose four-byte id follows the
        // header and must be consumed before the deflate body starts.
        hasDictionary = (flags & 32) != 0;
        if (hasDictionary) {
            dictionaryId = new byte[4];
            for (int i = 0; i < 4; i++) {
                dictionaryId[i] = (byte)rawStream.ReadByte();
            }
        }
    }
    public override void Flush() {
        if (deflateStream != null) {
            deflateStream.Flush();
        }
    }
    public override String GetName() {
        return StringTable.buo(-1374005664);
    }
    /// <summary>
    /// Stream resources are released only on the explicit dispose path, not from a finalizer.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (disposing) {
            CloseResources();
        }
        base.Dispose(disposing);
    }
}
/// <summary>
/// Validates content of 6, 11 or 12 characters plus optional add-on data, then lays out left and
/// right digit patterns between guard patterns. When errorLevel is above zero, it places a second
/// symbol built from the add-on data above the linear bars.
/// </summary>
internal sealed class UpcEanBarcode : BarcodeBase {
    private System.Collections.Hashtable leftPatterns;
    private System.Collections.Hashtable rightPatterns;
    internal short errorLevel;
    private string compositeData = String.Empty;
    public UpcEanBarcode() {
        InitPatterns();
    }
    private static string validChars = StringTable.buo(-1373936205);
    /// <summary>
    /// Validation also runs the layout, so a successful call leaves the canvas filled with bars.
    /// </summary>
    internal override void Validate() {
        if (Content == null || Content.Length == 0) {
            throw new BarcodeException(10000);
        }
        // Example: "012345678905|ABC" gives Content "012345678905" and compositeData "ABC". Text
        // after a second '|' is dropped.
        String[] parts = Content.Split(new char[]{'|'});
        base.Content = parts[0];
        compositeData = (parts.Length > 1) ? parts[1] : String.Empty;
        if (BarcodeBase3.MatchesPattern(Content, validChars)) {
            // Accepted lengths are 6, 11 and 12. Any other length, or a character not matching
            // validChars, throws 11000.
            if (Content.Length != 6) {
                if (Content.Length < 11 || Content.Length > 12) {
                    throw new BarcodeException(11000);
                }
            }
            // Eleven characters get their check digit appended later in Layout, so only the
            // 12-character form has its last digit checked here. The 6-character form skips the
            // check.
            if (Content.Length == 11) {
                SetShowBorder(true);
            } else if (Content.Length != 6 && !IsValidCheckDigit(Content)) {
                throw new BarcodeException(11000);
            }
        } else {
            throw new BarcodeException(11000);
        }
        // In matrix mode the add-on is checked segment by segment; otherwise it must fit the Code
        // 128 character set or 11001 is thrown.
        if (compositeData.Length > 0) {
            if (GetUseMatrixMode()) {
                Code128Encoder.ValidateSegments(compositeData);
            } else if (!Code128Encoder.IsValidCharset(compositeData)) {
                throw new BarcodeException(11001);
            }
        } else {
            // With no add-on data, errorLevel is forced to 0 so Layout skips the stacked part and
            // IsSupported stays false.
            errorLevel = 0;
        }
        // Layout runs after base validation and relies on Content already holding only the part
        // before '|'.
        base.Validate();
        Layout();
    }
    /// <summary>
    /// Computes the check digit of the first 11 characters and compares it with the 12th.
    /// char.Parse requires the formatted check digit to be a single character. Any length other
    /// than 12 throws.
    /// </summary>
    public bool IsValidCheckDigit(String value) {
        if (value.Length == 12) {
            return char.Parse(BarcodeBase.ComputeCheckDigit(value.Substring(0, 11)).ToString(System.Globalization.CultureInfo.InvariantCulture)) == value[11];
        } else {
            throw new BarcodeException(11000);
        }
    }
    /// <summary>
    /// Lays out the symbol left to right at the running X position: the outer guard, six left-table
    /// digits, the middle guard, six right-table digits and the outer guard. Then it adds the
    /// supplement and the caption, and stacks an add-on symbol when errorLevel is positive.
    /// </summary>
    protected void Layout() {
        BarcodeBase3 composite;
        int i;
        double y, x, baseline;
        BarGroup originalBars;
        int index;
        // Example: a module width of 2.6 gives offset 0.2, so with a baseline scale of 1 the
        // adjusted digits are drawn at scale 0.8 or 1.2.
        double offset = GetModuleWidth() / 13d;
        baseline = GetScale();
        // Both paths leave Content at the length the loop below indexes. The 11-character form
        // gains its check digit, and the 6-character form is expanded by
        // PostnetRenderer.ExpandCode.
        if (Content.Length == 11) {
            Content = Content + BarcodeBase.ComputeCheckDigit(Content).ToString(System.Globalization.CultureInfo.InvariantCulture);
        } else if (Content.Length == 6) {
            Content = PostnetRenderer.ExpandCode(Content);
        }
        // Both branches add the same outer guard. With the caption below, tall bars are switched
        // on first so the guard extends past the digits.
        if (GetShowCaptionBelow()) {
            SetUseTallBars(true);
            AddPattern(StringTable.buo(-1373936222), StringTable.buo(-1373936513));
        } else {
            AddPattern(StringTable.buo(-1373936222), StringTable.buo(-1373936513));
        }
        String pattern = String.Empty;
        for (i = 0; i < 12; i++) {
            // Positions 0 to 5 use the left table and 6 to 11 the right. The scale shift is
            // mirrored between halves: a guard-start digit is drawn smaller on the left and larger
            // on the right.
            if (i <= 5) {
                if (BarcodeBase.IsGuardStartDigit(Content[i]) && GetAutoCheckDigit()) {
                    SetScale(baseline - offset);
                } else if (BarcodeBase.IsGuardEndDigit(Content[i]) && GetAutoCheckDigit()) {
                    SetScale(baseline + offset);
                }
                pattern = (String)leftPatterns[Content[i]];
                AddPattern(pattern, StringTable.buo(-1373936216));
                // The left caption group starts after the first digit, so digit 0 is drawn tall
                // and stays outside the group.
                if (i == 0 && GetShowCaptionBelow()) {
                    SetUseTallBars(false);
                    GetCanvas().SetLeftGroupStart(GetX());
                }
            } else {
                if (BarcodeBase.IsGuardStartDigit(Content[i]) && GetAutoCheckDigit()) {
                    SetScale(baseline + offset);
                } else if (BarcodeBase.IsGuardEndDigit(Content[i]) && GetAutoCheckDigit()) {
                    SetScale(baseline - offset);
                }
                pattern = (String)rightPatterns[Content[i]];
                // The right caption group ends before the last digit is added, and tall bars are
                // turned on so digit 11 matches digit 0.
                if (i == 11 && GetShowCaptionBelow()) {
                    GetCanvas().SetRightGroupEnd(GetX());
                    SetUseTallBars(true);
                }
                AddPattern(pattern, StringTable.buo(-1373936574));
            }
            // The scale is reset after every digit, so a shift applies to one digit only.
            SetScale(baseline);
            // The middle guard comes right after the sixth digit. With the caption below, it is
            // the only tall pattern between the two group markers.
            if (i == 5) {
                if (GetShowCaptionBelow()) {
                    GetCanvas().SetLeftGroupEnd(GetX());
                    SetUseTallBars(true);
                    AddPattern(StringTable.buo(-1373936297), StringTable.buo(-1373936317));
                    SetUseTallBars(false);
                    GetCanvas().SetRightGroupStart(GetX());
                } else {
                    AddPattern(StringTable.buo(-1373936297), StringTable.buo(-1373936317));
                }
            }
        }
        if (GetShowCaptionBelow()) {
            AddPattern(StringTable.buo(-1373936222), StringTable.buo(-1373936513));
            SetUseTallBars(false);
        } else {
            AddPattern(StringTable.buo(-1373936222), StringTable.buo(-1373936513));
        }
        // The symbol end is recorded before the supplement, so the stacking code below measures
        // from the main symbol's right edge.
        GetCanvas().SetSymbolEnd(GetX());
        if (GetSupplement() != 0) {
            RenderBarcode(GetSupplementText());
        }
        if (GetShowCaption()) {
            if (GetShowBorder() && GetInverted()) {
                SetHumanReadableText((GetChecksum() != null) ? Content + GetChecksum().ToString() : Content);
            } else {
                SetHumanReadableText(Content);
            }
        }
        // errorLevel 1 tries FullPageLayout and falls back to BlockEncoder if anything in that
        // attempt throws. errorLevel 2 goes straight to BlockEncoder, and any exception there
        // propagates to the caller.
        if (errorLevel > 0) {
            composite = null;
            if (errorLevel == 1) {
                try {
                    composite = new FullPageLayout();
                    ((FullPageLayout)composite).Options = 4;
                    composite.Content = compositeData;
                    composite.SetModuleWidth(GetModuleWidth());
                    composite.SetMagnification(GetMagnification());
                    composite.Validate();
                    // Hashtable.Add throws on a key that already exists, so the add-on symbol's
                    // attributes must not repeat keys already present on this barcode.
                    if (composite.GetAttributes().Count > 0) {
                        foreach (Object key in composite.GetAttributes().Keys) {
                            GetAttributes().Add(key, composite.GetAttributes()[key]);
                        }
                    }
                } catch {
                    errorLevel = 2;
                }
            }
            if (errorLevel == 2) {
                composite = new BlockEncoder();
                ((BlockEncoder)composite).Density = 4;
                composite.Content = compositeData;
                composite.SetModuleWidth(GetModuleWidth());
                composite.SetMagnification(GetMagnification());
                composite.Validate();
                if (composite.GetAttributes().Count > 0) {
                    foreach (Object key in composite.GetAttributes().Keys) {
                        GetAttributes().Add(key, composite.GetAttributes()[key]);
                    }
                }
            }
            // With an empty add-on canvas, the linear bars are left as they are.
            if (composite.GetCanvas().GetBars().Count > 0) {
                originalBars = new BarGroup();
                originalBars.GetBars().AddRange(GetCanvas().GetBars());
                GetCanvas().GetBars().Clear();
                Bar bar;
                BarMetrics metrics = composite.GetCanvas().GetSize();
                // The linear bars are shifted right so their end sits one module inside the
                // add-on's right edge. Example: width 100, symbol end 95 and module 1 give x = 4.
                x = metrics.GetWidth() - GetCanvas().GetSymbolEnd() - GetModuleWidth();
                y = metrics.GetHeight();
                GetCanvas().GetBars().AddRange(composite.GetCanvas().GetBars());
                // Three rows of two small bars, each two modules tall, are added from the add-on's
                // bottom at y = height. Rows alternate between x and x - 1 on the left and between
                // width - 2 and width - 1 on the right.
                GetCanvas().GetBars().Add(new Bar(x, y, GetModuleWidth(), 2d * GetModuleWidth(), true));
                GetCanvas().GetBars().Add(new Bar(metrics.GetWidth() - GetModuleWidth() * 2d, y, GetModuleWidth(), 2d * GetModuleWidth(), true));
                y += GetModuleWidth() * 2d;
                GetCanvas().GetBars().Add(new Bar(x - GetModuleWidth(), y, GetModuleWidth(), 2d * GetModuleWidth(), true));
                GetCanvas().GetBars().Add(new Bar(metrics.GetWidth() - GetModuleWidth(), y, GetModuleWidth(), 2d * GetModuleWidth(), true));
                y += GetModuleWidth() * 2d;
                GetCanvas().GetBars().Add(new Bar(x, y, GetModuleWidth(), 2d * GetModuleWidth(), true));
                GetCanvas().GetBars().Add(new Bar(metrics.GetWidth() - GetModuleWidth() * 2d, y, GetModuleWidth(), 2d * GetModuleWidth(), true));
                y += GetModuleWidth() * 2d;
                // After the three rows, y is six modules below the add-on. Every linear bar is
                // moved by (x, y), and writing each one back keeps the change whether Bar is a
                // value or a reference type.
                for (index = 0; index < originalBars.GetBars().Count; index++) {
                    bar = originalBars.GetBars()[index];
                    bar.SetX(bar.GetX() + x);
                    bar.SetY(bar.GetY() + y);
                    originalBars.GetBars()[index] = bar;
                }
                GetCanvas().GetBars().AddRange(originalBars.GetBars());
                // The group markers move only horizontally, by the same x as the bars, so caption
                // placement follows the shifted linear symbol.
                BarGroup group = GetCanvas();
                group.SetRightGroupStart(group.GetRightGroupStart() + x);
                group.SetLeftGroupEnd(group.GetLeftGroupEnd() + x);
                group.SetLeftGroupStart(group.GetLeftGroupStart() + x);
                group.SetSymbolEnd(group.GetSymbolEnd() + x);
                group.SetRightGroupEnd(group.GetRightGroupEnd() + x);
                group.SetSupplementEnd(group.GetSupplementEnd() + x);
                group.SetSupplementStart(group.GetSupplementStart() + x);
            }
        }
    }
    /// <summary>
    /// Both tables use the same ten StringTable ids and are keyed by char, so lookups must pass a
    /// char such as Content[i], not a one-character string.
    /// </summary>
    private void InitPatterns() {
        leftPatterns = new System.Collections.Hashtable();
        leftPatterns.Add('0', StringTable.buo(-1373936953));
        leftPatterns.Add('1', StringTable.buo(-1373936910));
        leftPatterns.Add('2', StringTable.buo(-1373936903));
        leftPatterns.Add('3', StringTable.buo(-1373936924));
        leftPatterns.Add('4', StringTable.buo(-1373937005));
        leftPatterns.Add('5', StringTable.buo(-1373936994));
        leftPatterns.Add('6', StringTable.buo(-1373937019));
        leftPatterns.Add('7', StringTable.buo(-1373936976));
        leftPatterns.Add('8', StringTable.buo(-1373936961));
        leftPatterns.Add('9', StringTable.buo(-1373936982));
        rightPatterns = new System.Collections.Hashtable();
        rightPatterns.Add('0', StringTable.buo(-1373936953));
        rightPatterns.Add('1', StringTable.buo(-1373936910));
        rightPatterns.Add('2', StringTable.buo(-1373936903));
        rightPatterns.Add('3', StringTable.buo(-1373936924));
        rightPatterns.Add('4', StringTable.buo(-1373937005));
        rightPatterns.Add('5', StringTable.buo(-1373936994));
        rightPatterns.Add('6', StringTable.buo(-1373937019));
        rightPatterns.Add('7', StringTable.buo(-1373936976));
        rightPatterns.Add('8', StringTable.buo(-1373936961));
        rightPatterns.Add('9', StringTable.buo(-1373936982));
    }
    /// <summary>
    /// Validate sets errorLevel to 0 when there is no add-on data, so this is true only with add-on
    /// data and a positive errorLevel set elsewhere.
    /// </summary>
    public override bool IsSupported() {
        return errorLevel > 0;
    }
}
/// <summary>
/// Keeps the caller's text in rawContent and, at build time, encodes it behind a fixed leading
/// character while the caption shows only the caller's text.
/// </summary>
internal sealed class PrefixedBarcode : Code128Encoder {
    private String rawContent = String.Empty;
    public PrefixedBarcode() {
    }
    internal static string requiredPrefix = StringTable.buo(-1373957694);
    public override String Content {
        get {
            return base.Content;
        }
        set {
            // The value is checked against requiredPrefix before it is stored, so a rejected
            // value leaves rawContent and base.Content unchanged.
            if (!BarcodeBase3.MatchesPattern(value, requiredPrefix)) {
                throw new BarcodeException(11000);
            }
            rawContent = value;
            base.Content = value;
        }
    }
    /// <summary>
    /// base.Content is rebuilt from rawContent on every call, so repeated builds do not stack the
    /// leading character.
    /// </summary>
    protected override void BuildBarcode() {
        SetShowBorder(true);
        char startChar = 'Ó';
        base.Content = startChar.ToString() + rawContent;
        base.BuildBarcode();
        if (GetShowCaption()) {
            SetHumanReadableText(rawContent);
        }
    }
}
internal sealed class ByteComparer {
    /// <summary>
    /// Compares only the first four bytes. Both arrays need at least four elements or the indexing
    /// throws.
    /// </summary>
    internal static bool HasSignature(byte[] data, byte[] signature) {
        return data[0] == signature[0]
            && data[1] == signature[1]
            && data[2] == signature[2]
            && data[3] == signature[3];
    }
    /// <summary>
    /// Arrays of different lengths differ immediately. Otherwise the bytes are compared in order
    /// until the first mismatch, and two empty arrays compare equal.
    /// </summary>
    internal static bool BytesEqual(byte[] first, byte[] second) {
        if (first.Length != second.Length) {
            return false;
        }
        for (int i = 0; i < first.Length; i++) {
            if (first[i] != second[i]) {
                return false;
            }
        }
        return true;
    }
}
