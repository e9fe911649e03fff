/*
 * Turns a 64-bit value into a digit string of bar widths plus a check symbol. EncodeValue splits
 * the value into a quotient and remainder by 2013571, maps each half to one of seven ranges with
 * GetRangeIndex2, and passes the range and its odd/even split to EncodeCharacter. ComputeChecksum
 * then weights the digits of both characters to choose the middle symbol from SymbolTable. The
 * result is left in PartOne, PartTwo and PrefixCode as well as returned, so those fields reflect
 * the most recent EncodeValue call.
 */
using System;

namespace Neodynamic.Silverlight.Barcode
{
    internal sealed class BarcodeEncoder : PostalEncoder
    {

        /// <summary>
        /// Seven parallel tables indexed by the range number from GetRangeIndex2. RangeStarts2
        /// holds the lowest value of each range, matching GetRangeIndex2's bounds. RangeDivisors
        /// splits a value's offset within its range into an odd part (the quotient) and an even
        /// part (the remainder).
        /// </summary>
        protected Int32[] RangeStarts2 = { 0, 183064, 820064, 1000776, 1491021, 1979845, 1996939 };
        protected Int32[] RangeDivisors = { 28, 728, 6454, 203, 2408, 1, 16632 };
        /// <summary>
        /// Per-range arguments that EncodeCharacter passes to EncodeWidths, the odd pair for the
        /// odd part and the even pair for the even part.
        /// </summary>
        protected Int32[] OddMultipliers = { 17, 13, 9, 15, 11, 19, 7 };
        protected Int32[] EvenMultipliers = { 9, 13, 17, 11, 15, 7, 19 };
        protected Int32[] OddDivisors = { 6, 5, 3, 5, 4, 8, 1 };
        protected Int32[] EvenDivisors = { 3, 4, 6, 4, 5, 1, 8 };
        //checkSymbol weights and values
        protected Int32[, ] WeightTable = {
{ 1,   3,   9,  27,  81,  65,  17,  51,  64,  14,  42,  37,  22,  66},
{ 20,  60,   2,   6,  18,  54,  73,  41,  34,  13,  39,  28,  84,  74}
};
        /// <summary>
        /// Has 89 entries, one for each value 0..88 that ComputeChecksum can return.
        /// </summary>
        protected String[] SymbolTable = {StringTable.Get(1554877434), StringTable.Get(1554877207), StringTable.Get(1554877228), StringTable.Get(1554877241), StringTable.Get(1554877270), StringTable.Get(1554877283), StringTable.Get(1554877304), StringTable.Get(1554876565), StringTable.Get(1554876578), StringTable.Get(1554876607), StringTable.Get(1554876628), StringTable.Get(1554876641), StringTable.Get(1554876670), StringTable.Get(1554876427), StringTable.Get(1554876448), StringTable.Get(1554876477), StringTable.Get(1554876490), StringTable.Get(1554876519),
 StringTable.Get(1554876540), 
            StringTable.Get(1554876809), StringTable.Get(1554876838), StringTable.Get(1554876851), StringTable.Get(1554876872), StringTable.Get(1554876901), StringTable.Get(1554876914), StringTable.Get(1554876687), StringTable.Get(1554876708), StringTable.Get(1554876721), StringTable.Get(1554876750), 
            StringTable.Get(1554876763), StringTable.Get(1554876784), StringTable.Get(1554876045), StringTable.Get(1554876058), StringTable.Get(1554876087), StringTable.Get(1554876108), StringTable.Get(1554876121), StringTable.Get(1554876150), StringTable.Get(1554875907), StringTable.Get(1554875928),
             StringTable.Get(1554875957), StringTable.Get(1554875970), StringTable.Get(1554875999), StringTable.Get(1554876020), StringTable.Get(1554876289), StringTable.Get(1554876318), StringTable.Get(1554876331), StringTable.Get(1554876352), StringTable.Get(1554876381), StringTable.Get(1554876394),
            StringTable.Get(1554876167), StringTable.Get(1554876188), StringTable.Get(1554876201), StringTable.Get(1554876230), StringTable.Get(1554876243), StringTable.Get(1554876264), StringTable.Get(1554875525), StringTable.Get(1554875538), StringTable.Get(1554875567), StringTable.Get(1554875588),
             StringTable.Get(1554875601), StringTable.Get(1554875630), StringTable.Get(1554875643), StringTable.Get(1554875408), StringTable.Get(1554875437), StringTable.Get(1554875450), StringTable.Get(1554875479), StringTable.Get(1554875500), StringTable.Get(1554875513), StringTable.Get(1554875798),
             StringTable.Get(1554875811), StringTable.Get(1554875832), StringTable.Get(1554875861), StringTable.Get(1554875874), StringTable.Get(1554875903), StringTable.Get(1554875668), StringTable.Get(1554875681), StringTable.Get(1554875710), StringTable.Get(1554875723), StringTable.Get(1554875744),
             StringTable.Get(1554875773), StringTable.Get(1554875018), StringTable.Get(1554875047), StringTable.Get(1554875068), StringTable.Get(1554875081), StringTable.Get(1554875110), StringTable.Get(1554875123), StringTable.Get(1554874888), StringTable.Get(1554874917), StringTable.Get(1554874930)
        };

        public BarcodeEncoder() : base()
        {                   
        }
        
        protected override Int16 CompositeLevel
        {
            get { return 3; }
        }
        
        protected override Int32 SegmentCount
        {
            get { return 7; }
        }

        protected override String EncodeValue(Int64 value)
        {
            Int32 leftRange, rightRange;
            
            System.Text.StringBuilder builder;

            
            Int32 left, right;

            
            // The remainder by this divisor always falls in 0..2013570 for a non-negative value,
            // which is the exact span GetRangeIndex2 covers.
            Int32 divisor = 2013571;
            


            // `mode` is inherited state; when it is positive, the value is shifted by these two
            // constants before it is split.
            if (mode > 0) 
            {
                value -= 10000000000000;
                value += 2015133531096;
            }
            
            
            Int64 quotient = value / divisor;
            Int64 remainder = value % divisor;


            
            left = (Int32)quotient;
            right = (Int32)remainder;


            // A quotient above 2013570 gets -1 and throws below. So does a negative value, whose
            // C# remainder is negative.
            leftRange = GetRangeIndex2(left);
            rightRange = GetRangeIndex2(right);
            
            if (leftRange == -1 || rightRange == -1) throw new ArgumentOutOfRangeException();
                        
            // Example: left = 200000 falls in range 1 (start 183064, divisor 728), so the offset
            // 16936 gives leftOdd = 23 and leftEven = 192.
            Int32 leftOdd = (left - RangeStarts2[leftRange]) / RangeDivisors[leftRange];
                       
            Int32 leftEven = (left - RangeStarts2[leftRange]) % RangeDivisors[leftRange];


            Int32 rightOdd = (right - RangeStarts2[rightRange]) / RangeDivisors[rightRange];
            Int32 rightEven = (right - RangeStarts2[rightRange]) % RangeDivisors[rightRange];

           
            this.PartOne = this.EncodeCharacter(1, leftRange, leftOdd, leftEven);
            this.PartTwo = this.EncodeCharacter(2, rightRange, rightOdd, rightEven);
            // The checksum reads both encoded characters, so both must be built before the middle
            // symbol can be chosen.
            var checksum = this.ComputeChecksum(new String[]{PartOne, PartTwo});
            this.PrefixCode = SymbolTable[checksum];
            
            // The output is the same StringTable marker at both ends, surrounding the left
            // character, the check symbol and the right character, in that order.
            builder = new System.Text.StringBuilder(StringTable.Get(1554878109));
            builder.Append(PartOne);
            builder.Append(PrefixCode);
            builder.Append(PartTwo);
            builder.Append(StringTable.Get(1554878109));
            return builder.ToString();

        }


        /// <summary>
        /// Bounds are contiguous and agree with RangeStarts2. The result is 0..6, or -1 outside
        /// 0..2013570.
        /// </summary>
        protected Int32 GetRangeIndex2(Int32 value)
        {
            if (value >= 0 && value <= 183063) return 0;
            if (value >= 183064 && value <= 820063) return 1;
            if (value >= 820064 && value <= 1000775) return 2;
            if (value >= 1000776 && value <= 1491020) return 3;
            if (value >= 1491021 && value <= 1979844) return 4;
            if (value >= 1979845 && value <= 1996938) return 5;
            if (value >= 1996939 && value <= 2013570) return 6;
            return -1;
        }


        /// <summary>
        /// Interleaves the width digits, odd width k then even width k. evenWidths must be at least
        /// as long as oddWidths. ComputeChecksum reads one digit per position, so it relies on each
        /// width being written as a single character.
        /// </summary>
        protected override String EncodeCharacter(Int32 side, Int32 range, Int32 oddValue, Int32 evenValue)
        {
            Int32[] oddWidths = EncodeWidths(oddValue, OddMultipliers[range], OddDivisors[range], 1);
            Int32[] evenWidths = EncodeWidths(evenValue, EvenMultipliers[range], EvenDivisors[range], 0);

            var builder = new System.Text.StringBuilder();
            for (int k = 0; k < oddWidths.Length; k++)
            {
                builder.Append((oddWidths[k]).ToString());
                builder.Append((evenWidths[k]).ToString());
            }
            
            
            return builder.ToString();
        }


        /// <summary>
        /// Takes a weighted sum of the first 14 digits of each part, using WeightTable row p for
        /// part p, and reduces it mod 89 to index SymbolTable. A part shorter than 14 characters
        /// throws IndexOutOfRangeException. Example: if DigitValue gives 2 for part one's first
        /// character and 0 everywhere else, the sum is 2 * 1 = 2 and the result is 2.
        /// </summary>
        protected override Int32 ComputeChecksum(String[] parts)
        {
            Int32 sum = 0, p;

            for (p = 0; p < 2; p++)
            {
                for (int k = 0; k < 14; k++)
                {
                    sum += DigitValue(parts[p][k]) * WeightTable[p, k];
                }
            }

            return (sum % 89);
        }
    }
}
