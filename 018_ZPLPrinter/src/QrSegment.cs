/// <summary>
/// Describes the size of a QR segment without holding its data: a mode, a character count and a
/// payload bit length computed by per-mode factories. ComputeTotalBits adds each segment's header,
/// count field and payload for a version. It returns -1 when a count does not fit its field or when
/// the sum exceeds int.MaxValue.
/// </summary>
internal sealed class QrSegment
{
    private int _dataBits;
    private int _numBits;
    private SegmentMode _mode = SegmentMode.Numeric;

    internal QrSegment(SegmentMode mode, int numChars, int bitData)
    {
        if (numChars < 0)
            throw new System.ArgumentOutOfRangeException("numChars");

        this._mode = mode;
        // _numBits stores the character count, which is what GetCharCount returns.
        this._numBits = numChars;
        this._dataBits = bitData;
    }

    internal static QrSegment CreateByteSegment(int numBytes)
    {
        return new QrSegment(SegmentMode.Byte, numBytes, numBytes * 8);
    }

    internal static QrSegment CreateKanjiSegment(int numChars)
    {
        return new QrSegment(SegmentMode.Kanji, numChars, numChars * 13);
    }

    internal static QrSegment CreateNumericSegment(int numDigits)
    {
        // Digits pack in groups of three into 10 bits, with 4 or 7 bits for a leftover one or two
        // digits; 7 digits give 20 + 4 = 24.
        int dataLen = 10 * (numDigits / 3);
        if (numDigits % 3 == 1)
            dataLen += 4;
        else if (numDigits % 3 == 2)
            dataLen += 7;

        return new QrSegment(SegmentMode.Numeric, numDigits, dataLen);
    }

    internal static QrSegment CreateAlphanumericSegment(int numChars)
    {
        // Pairs take 11 bits and a leftover character takes 6; 5 characters give 22 + 6 = 28.
        return new QrSegment(SegmentMode.Alphanumeric, numChars, 11 * (numChars / 2) + 6 * (numChars % 2));
    }

    internal static QrSegment CreateEciSegment(int utf8Bytes)
    {
        // The argument only picks an 8-, 16- or 24-bit width, so 200 gives 16; the segment counts
        // no characters.
        int dataLen = 0;
        if (utf8Bytes <= 127)
            dataLen += 8;
        else if (utf8Bytes <= 0x3FFF)
            dataLen += 16;
        else
            dataLen += 24;

        return new QrSegment(SegmentMode.Eci, 0, dataLen);
    }

    internal static QrSegment CreateTerminatorSegment()
    {
        return new QrSegment(SegmentMode.Terminator, 0, 0);
    }

    internal SegmentMode GetMode()
    {
        return this._mode;
    }

    internal int GetCharCount()
    {
        return this._numBits;
    }

    internal int GetBitCount()
    {
        return this._dataBits;
    }

    internal static int ComputeTotalBits(System.Collections.Generic.List<QrSegment> segs, int version)
    {
        long result = 0;
        foreach (var seg in segs)
        {
            var seg_CCGD = seg.GetMode().GetCharCountBits(version);
            // A count field of n bits holds at most 2^n − 1, so with an 8-bit field a count of 256
            // is rejected.
            if (seg.GetCharCount() >= (1 << seg_CCGD))
            {
                return -1;
            }

            // The mode indicator takes 3 bits when HasShortIndicator is set and 4 otherwise;
            // summing in a long lets overflow past int be caught.
            result += (seg.GetMode().HasShortIndicator ? 3 : 4) + seg_CCGD + seg.GetBitCount();
            if (result > int.MaxValue)
            {
                return -1;
            }
        }

        return (int)result;
    }
}
