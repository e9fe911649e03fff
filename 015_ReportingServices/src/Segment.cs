/*
 * Describes a run of data by its profile, character count and payload bit cost. Factory methods
 * choose a compact or a regular profile. CalculateBitLength adds up a list of runs for one version
 * and returns -1 when a count doesn't fit its field or the total passes Int32.MaxValue.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Represents a run of data in one encoding mode together with its bit cost.
/// </summary>
internal sealed class Segment
{
    private int charCount;
    private int bitCount;
    private SymbolProfile mode = SymbolProfile.Small;

    #region Constructors
    /// <summary>
    /// Only a negative character count is rejected; bitCount is stored without checks.
    /// </summary>
    internal Segment(SymbolProfile mode, int numChars, int bitCount)        
    {
        if (numChars < 0)
        {
            throw new ArgumentOutOfRangeException("numChars", "Invalid value");
        }
        this.mode = mode;
        this.charCount = numChars;
        this.bitCount = bitCount;
    } 
    #endregion


    #region Factory methods


    internal static Segment CreateByteSegment(int byteCount, bool isCompact)
    {
        return new Segment(isCompact ? SymbolProfile.Level3 : SymbolProfile.Medium, byteCount, 8 * byteCount);
    }

    internal static Segment CreateKanjiSegment(int byteCount, bool isCompact)
    {
        return new Segment(isCompact ? SymbolProfile.Level4 : SymbolProfile.Large, byteCount, 13 * byteCount);
    }

    /// <summary>
    /// Ten bits for each three digits, plus 4 or 7 for one or two leftover digits; for example, 8
    /// digits cost 20 + 7 = 27 bits.
    /// </summary>
    internal static Segment CreateNumericSegment(int numChars, bool isCompact)
    {
        int r = 10 * (numChars / 3);
        if (numChars % 3 == 1)
        {
            r += 4;
        }
        else if (numChars % 3 == 2)
        {
            r += 7;
        }
        return new Segment(isCompact ? SymbolProfile.Level1 : SymbolProfile.Small, numChars, r);
    }

    internal static Segment CreateAlphanumericSegment(int numChars, bool isCompact)
    {
        // Eleven bits per pair plus 6 for an odd character; for example, 5 characters cost 22 + 6
        // = 28 bits.
        return new Segment(isCompact ? SymbolProfile.Level2 : SymbolProfile.Tiny, numChars, 11 * (numChars / 2) + 6 * (numChars % 2));
    }

    /// <summary>
    /// A value up to 127 costs 8 bits, up to 16383 costs 16, and anything larger costs 24; the
    /// character count is 0.
    /// </summary>
    internal static Segment CreateHeaderSegment(int value, bool isCompact)
    {
        int bits = 0;
        if (value <= 127)
        {
            bits += 8;
        }
        else if (value <= 16383)
        {
            bits += 16;
        }
        else
        {
            bits += 24;
        }
        return new Segment(isCompact ? SymbolProfile.Level7 : SymbolProfile.Huge, 0, bits);
    }

    internal static Segment CreateEmptySegment(bool isCompact)
    {
        return new Segment(isCompact ? SymbolProfile.Level5 : SymbolProfile.Jumbo, 0, 0);
    } 
    #endregion


    #region Properties

    internal SymbolProfile GetMode()
    {
        return this.mode;
    }

    internal int GetCharCount()
    {
        return this.charCount; ;
    }

    internal int GetBitCost()
    {
        return this.bitCount;
    }
    #endregion

    internal static int CalculateBitLength(List<Segment> segments, int version)
    {
        long totalBits = 0;
        foreach (Segment segment in segments)
        {
            int countBits = segment.GetMode().GetWidth(version);
            // A count too large for the profile's count width makes the whole list unfit; for
            // example, 1024 characters fail a 10-bit width.
            if (segment.GetCharCount() >= (1 << countBits))
            {
                return -1;
            }
            // Each run adds a 3- or 4-bit prefix, its count field and its payload. The total is
            // kept as a long so overflow can be detected; an empty list yields 0.
            totalBits += (segment.GetMode().UsesTable ? 3 : 4) + countBits + segment.GetBitCost();
            if (totalBits > Int32.MaxValue)
            {
                return -1;
            }
        }
        return (int)totalBits;
    }

}
