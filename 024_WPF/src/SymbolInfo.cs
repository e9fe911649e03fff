/*
 * Describes one data segment by a variant, an item count and a payload bit length; the factory
 * methods derive that bit length from the count under each scheme. ComputeTotalBits sums header,
 * count-field and payload bits over a list of segments for a version, returning -1 when a count
 * does not fit its field or the sum exceeds int range.
 */
using System;
using System.Collections.Generic;

    internal sealed class SymbolInfo
    {

        private FieldVariant variant = FieldVariant.ShortVariantA;
        private int dataCount;
        private int bitCount;

        internal SymbolInfo(FieldVariant variant, int dataCount, int bitCount)
        {
            // Only dataCount is range-checked: a negative value throws, while bitCount is stored
            // as given.
            if (dataCount < 0)
            {
                throw new ArgumentOutOfRangeException(StringTable.GetCachedString(-809565310), StringTable.GetCachedString(-809565297));
            }

            this.variant = variant;
            this.dataCount = dataCount;
            this.bitCount = bitCount;
        }

        internal static SymbolInfo CreateVariantA(int count, bool longVariant)
        {
            FieldVariant selected = longVariant ? FieldVariant.LongVariantC : FieldVariant.ShortVariantC;
            SymbolInfo info = new SymbolInfo(selected, count, count * 8);

            return info;
        }

        internal static SymbolInfo CreateVariantB(int count, bool longVariant)
        {
            FieldVariant selected = longVariant ? FieldVariant.LongVariantD : FieldVariant.ShortVariantD;
            SymbolInfo info = new SymbolInfo(selected, count, count * 13);

            return info;
        }

        internal static SymbolInfo CreateSquareSymbol(int count, bool longVariant)
        {
            // Each group of three items takes 10 bits, a leftover one 4 and a leftover two 7; e.g.
            // count 7 gives 10 * 2 + 4 = 24.
            int bits = 10 * (count / 3);
            if (count % 3 == 1)
            {
                bits += 4;
            }
            else if (count % 3 == 2)
            {
                bits += 7;
            }

            return new SymbolInfo(longVariant ? FieldVariant.LongVariantA : FieldVariant.ShortVariantA, count, bits);
        }

        internal static SymbolInfo CreateRectangularSymbol(int count, bool longVariant)
        {
            // Pairs take 11 bits and a lone item 6; e.g. count 5 gives 11 * 2 + 6 = 28.
            int bits = 11 * (count / 2) + 6 * (count % 2);
            return new SymbolInfo(longVariant ? FieldVariant.LongVariantB : FieldVariant.ShortVariantB, count, bits);
        }

        internal static SymbolInfo CreateNumericSymbol(int count, bool longVariant)
        {
            // The bit length depends only on the size of count: 8 bits up to 127, 16 up to 16383,
            // else 24; the segment itself carries a data count of 0.
            int bits = 0;
            if (count <= 127)
            {
                bits += 8;
            }
            else if (count <= 16383)
            {
                bits += 16;
            }
            else
            {
                bits += 24;
            }

            return new SymbolInfo(longVariant ? FieldVariant.LongVariantE : FieldVariant.ShortVariantE, 0, bits);
        }

        internal static SymbolInfo CreateCompactSymbol(bool longVariant)
        {
            FieldVariant selected = longVariant ? FieldVariant.LongVariantF : FieldVariant.ShortVariantF;

            return new SymbolInfo(selected, 0, 0);
        }

        internal FieldVariant GetSymbology()
        {
            return variant;
        }

        internal int GetDataCount()
        {
            return dataCount;
        }

        internal int GetBitCount()
        {
            return bitCount;
        }

        internal static int ComputeTotalBits(List<SymbolInfo> items, int version)
        {
            long total = 0L;
            int countBits;

            foreach (SymbolInfo info in items)
            {
                // countBits is the width of the count field for this variant at this version; a
                // count of 2^countBits or more cannot be written, so the whole list is rejected.
                countBits = info.GetSymbology().GetTableValue(version);
                if (info.GetDataCount() >= 1 << countBits)
                {
                    return -1;
                }

                // E.g. a 4-bit header, a 10-bit count field and 24 payload bits add 38.
                total += (info.GetSymbology().isTableBased ? 3 : 4) + countBits + info.GetBitCount();
                if (total > 2147483647L)
                {
                    return -1;
                }
            }

            return (int)total;
        }
    }
