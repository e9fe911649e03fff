/*
 * Holds one data segment as its mode, character count and data bit length. The static Create
 * methods compute the bit length for each kind of data. Each picks the plain or the alternate mode
 * from allowStructuredAppend. CalculateTotalBits sums header, count field and data bits over a
 * list of segments for one versionBits value.
 */
using System;
using System.Collections.Generic;

internal sealed class Segment
{
    private readonly SymbolSpec mode;
    private readonly int numChars;
    private readonly int numBits;

    internal Segment(SymbolSpec md, int count, int bits)
    {
        // A negative count is rejected, while the bit length is stored as given.
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException(ResourceStrings2.GetString(1461135136), ResourceStrings2.GetString(1461135159));
        }
        mode = md;
        numChars = count;
        numBits = bits;
    }

    internal static Segment CreateByteSegment(int numChars, bool allowStructuredAppend)
    {
        int numBits = numChars * 8;
        return new Segment(allowStructuredAppend ? SymbolSpec.ExtMode3 : SymbolSpec.Mode4, numChars, numBits);
    }

    internal static Segment CreateKanjiSegment(int numChars, bool allowStructuredAppend)
    {
        int numBits = 13 * numChars;
        return new Segment(allowStructuredAppend ? SymbolSpec.ExtMode4 : SymbolSpec.Mode8, numChars, numBits);
    }

    internal static Segment CreateNumericSegment(int numChars, bool allowStructuredAppend)
    {
        // For example, 8 characters give 10·2 + 7 = 27 bits.
        int numBits = 10 * (numChars / 3); // Tuples of 3 characters
        if (numChars % 3 == 1)
        { // One more character left over: 4-bit encoding
            numBits += 4;
        }
        else if (numChars % 3 == 2)
        { // Two more characters left over: 7-bit encoding
            numBits += 7;
        }

        return new Segment(allowStructuredAppend ? SymbolSpec.ExtMode1 : SymbolSpec.Mode1, numChars, numBits);
    }

    internal static Segment CreateAlphanumericSegment(int numChars, bool allowStructuredAppend)
    {
        // For example, 5 characters give 11·2 + 6 = 28 bits.
        int numBits = 11 * (numChars / 2) + 6 * (numChars % 2); // Groups of two characters, one character left over
        return new Segment(allowStructuredAppend ? SymbolSpec.ExtMode2 : SymbolSpec.Mode2, numChars, numBits);
    }

    internal static Segment CreateEciSegment(int numChars, bool allowStructuredAppend)
    {
        // Here numChars is the value being encoded, not a count. Values up to 127 take 8 bits, up
        // to 16383 take 16, and larger values take 24, so 200 gives 16 bits. The segment itself
        // records a count of 0.
        int numBits = 0;
        if (numChars <= 127)
        {
            numBits += 8;
        }
        else if (numChars <= 16383)
        {
            numBits += 16;
        }
        else
        {
            numBits += 24;
        }
        return new Segment(allowStructuredAppend ? SymbolSpec.ExtMode7 : SymbolSpec.Mode7, 0, numBits);
    }

    internal static Segment CreateEmptySegment(bool allowStructuredAppend)
    {
        return new Segment(allowStructuredAppend ? SymbolSpec.ExtMode5 : SymbolSpec.Mode5, 0, 0);
    }

    // Returns the mode
    internal SymbolSpec GetMode()
    {
        return mode;
    }

    // Returns the number of characters
    internal int GetCount()
    {
        return numChars;
    }

    // Returns the number of data bits
    internal int GetBitLength()
    {
        return numBits;
    }

    //Returns the total number of bits of all segments, or -1 if they don't fit
    internal static int CalculateTotalBits(List<Segment> segments, int versionBits)
    {
        // A long keeps the running sum from overflowing before it is compared with Int32.MaxValue.
        // An empty list gives 0.
        long dataSize = 0;
        foreach (Segment segment in segments)
        {
            // The count field width depends on the mode and versionBits. With an 8-bit field, a
            // count of 256 or more cannot be stored, and the whole list gets -1.
            int countBits = segment.GetMode().GetCodewordCount(versionBits);
            if (segment.GetCount() >= (1 << countBits)) // the character count can't be stored in the count field
            {
                return -1;
            }
            // Each segment costs a 3-bit header in an alternate mode or 4 bits otherwise, plus the
            // count field and its data bits.
            dataSize += (segment.GetMode().IsAlternate ? 3 : 4) + countBits + segment.GetBitLength();
            if (dataSize > Int32.MaxValue)
            {
                return -1;
            }
        }

        return (int)dataSize;
    }
}
