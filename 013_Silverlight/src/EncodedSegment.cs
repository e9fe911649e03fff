// Encoded data segment of the QR encoder ported from part 019 (copied from part 019).
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Encapsulates a mode, number of bits in character count, and number of bits total.
/// </summary>
internal sealed class EncodedSegment
{
    /// <summary>
    /// Stored from the constructor's characterCountBits argument. ComputeBitLength requires it to
    /// be below 2 to the power of the count-field width for the chosen version.
    /// </summary>
    private int characterCount;
    /// <summary>
    /// Payload bits only. ComputeBitLength adds the mode header and the count field on top of this
    /// value.
    /// </summary>
    private int bitLength;
    /// <summary>
    /// ComputeBitLength reads its per-version width and its isSpecial flag.
    /// </summary>
    private RssTableSet mode;

    /// <summary>
    /// Only a negative count is rejected, and bits is stored as given. The exception's texts come
    /// from EmbeddedResourceStrings.
    /// </summary>
    internal EncodedSegment(RssTableSet mode, int characterCountBits, int bits)
    {
        if (characterCountBits < 0)
        {
            throw new ArgumentOutOfRangeException(EmbeddedResourceStrings.GetString(821083502), EmbeddedResourceStrings.GetString(821083509));
        }

        this.mode = mode;
        characterCount = characterCountBits;
        this.bitLength = bits;
    }

    /// <summary>
    /// The one argument is used both as the count and as the byte total at 8 bits each, so 5 gives
    /// count 5 and 40 bits. The flag picks between two mode values.
    /// </summary>
    internal static EncodedSegment CreateByteSegment(int versionNumber, bool hintRMQR)
    {
        RssTableSet mode = hintRMQR ? RssTableSet.NinthTable : RssTableSet.ThirdTable;

        int w = versionNumber;
        int h = versionNumber;
        return new EncodedSegment(mode, w, h * 8);
    }

    /// <summary>
    /// Same scheme at 13 bits per unit, so 4 gives count 4 and 52 bits.
    /// </summary>
    internal static EncodedSegment CreateAlphanumericSegment(int versionNumber, bool hintRMQR)
    {
        RssTableSet mode = hintRMQR ? RssTableSet.TenthTable : RssTableSet.FourthTable;

        int w = versionNumber;
        int h = versionNumber;
        return new EncodedSegment(mode, w, h * 13);
    }

    /// <summary>
    /// Ten bits per full group of three digits, plus 4 bits for one leftover digit or 7 for two.
    /// For example, 8 digits give 10 × 2 + 7 = 27 bits.
    /// </summary>
    internal static EncodedSegment CreateDigitSegment(int numberDigits, bool hintRMQR)
    {
        int bits = 10 * (numberDigits / 3);
        if (numberDigits % 3 == 1)
        {
            bits += 4;
        }
        else if (numberDigits % 3 == 2)
        {
            bits += 7;
        }
        return new EncodedSegment(hintRMQR ? RssTableSet.SeventhTable : RssTableSet.FirstTable, numberDigits, bits);
    }

    /// <summary>
    /// Eleven bits per pair, plus 6 for an odd one left over, so 5 letters give 22 + 6 = 28 bits.
    /// </summary>
    internal static EncodedSegment CreatePairSegment(int numberLetters, bool hintRMQR)
    {
        int bits = 11 * (numberLetters / 2) + 6 * (numberLetters % 2);
        return new EncodedSegment(hintRMQR ? RssTableSet.EighthTable : RssTableSet.SecondTable, numberLetters, bits);
    }

    /// <summary>
    /// The count stays 0 and the bits step with the input size. Up to 127 gives 8 bits, up to 16383
    /// gives 16, and anything larger gives 24, so 200 bytes give 16.
    /// </summary>
    internal static EncodedSegment CreateLengthSegment(int numInputBytes, bool hintRMQR)
    {
        int bitCount = 0;
        if (numInputBytes <= 127)
        {
            bitCount += 8;
        }
        else if (numInputBytes <= 16383)
        {
            bitCount += 16;
        }
        else
        {
            bitCount += 24;
        }

        return new EncodedSegment(hintRMQR ? RssTableSet.EleventhTable : RssTableSet.FifthTable, 0, bitCount);
    }

    /// <summary>
    /// With a count of 0 and no payload, this segment adds only its header and count-field bits in
    /// ComputeBitLength.
    /// </summary>
    internal static EncodedSegment CreateEndSegment(bool rMQR)
    {
        return new EncodedSegment(rMQR ? RssTableSet.TwelfthTable : RssTableSet.SixthTable, 0, 0);
    }

    internal RssTableSet GetMode()
    {
        return mode;
    }

    internal int GetCount()
    {
        return characterCount;
    }

    internal int GetBitLength()
    {
        return bitLength;
    }

    /// <summary>
    /// Returns the total bits for all segments at one version, or -1 when any count does not fit or
    /// the sum passes int range. An empty list gives 0.
    /// </summary>
    internal static int ComputeBitLength(List<EncodedSegment> typeInfos, int version)
    {
        long result = 0;
        foreach (EncodedSegment typeInfo in typeInfos)
        {
            int bits = typeInfo.GetMode().GetWidth(version);
            if (typeInfo.GetCount() >= (1 << bits))
            {
                return -1;
            }
            // For example, if GetWidth returned 10 for a non-special mode holding an 8-digit
            // segment, this would add 4 + 10 + 27 = 41.
            result += (typeInfo.GetMode().isSpecial ? 3 : 4) + bits + typeInfo.GetBitLength();

            // Summing in a long lets an overflow past int range be caught here and reported as -1
            // instead of wrapping negative.
            if (result > int.MaxValue)
            {
                return -1;
            }
        }

        return (int)result;
    }
}
