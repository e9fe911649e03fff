/*
 * Builds PDF417 codewords with a column count derived from SecurityLevel. It compacts the expanded
 * code, writes a length codeword, a 920 codeword and the byte-encoded compacted bits, then pads
 * with 900 up to the data capacity. It sets the error level from the error correction codeword
 * count and appends the error correction codewords.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Neodynamic.Silverlight.Barcode
{
    internal sealed class Pdf417SecurityBarcode : Pdf417Barcode
    {
        internal int SecurityLevel;

        public Pdf417SecurityBarcode()
        {
        }

        protected override bool TryBuildCodewords()
        {
            int i;
            int numRows;
            string binStr;
            int text_codeSets;
            int count;
            int extraCws;
            int length_bytes_data;
            byte[] tmpBytes;
            int size_codewords;
            int j;
            int errCorrLevel = this.SecurityLevel;
            // SecurityLevel must be at least 7 to avoid the throw. For example, 7 gives 93/17 = 5,
            // minus 4 is 1, and 10 gives 126/17 = 7, minus 4 is 3. The result becomes Columns
            // below.
            numRows = ((errCorrLevel * 11 + 22 - 1 - 5) / 17) - 4;
            if ((numRows < 1))
            {
                throw new ArgumentException();
            }

            Pdf417Compaction.CompactionResult textEnc = Pdf417Compaction.Compact(GS1128Barcode.Expand(this.Code()), 3, (short)numRows);

            // Codewords available for data: rows times columns less the error correction count in
            // EccCodewords.
            size_codewords = (numRows * textEnc.Rows) - textEnc.EccCodewords;
            this.Codewords = new System.Collections.Generic.List<int>();
            // The first codeword is the total data count including itself, and the padding below
            // fills up to exactly this number.
            this.Codewords.Add(size_codewords);
            this.Codewords.Add(920);
            binStr = textEnc.Bits;
            // Bits are grouped into whole bytes; any trailing bits short of 8 are dropped.
            length_bytes_data = binStr.Length / 0x08;
            tmpBytes = new byte[length_bytes_data];
            for ( i = 0; (i < length_bytes_data); i++)
            {
                tmpBytes[i] = (byte)Convert.ToInt32(binStr.Substring((i * 8), 8),2);
            }

            this.Codewords.AddRange(EncodeBytes(tmpBytes));
            
            text_codeSets = this.Codewords.Count;

            count = textEnc.EccCodewords;

            // Finds j with 2^(j+1) equal to the error correction count; for example, 16 gives j 3.
            // If nothing matches, the loop ends with j 9.
            for ( j = 0; (j <= 8); j++)
            {
                if ((((int)(Math.Pow(2, (j + 1))))== count))
                {
                    break;
                }
            }

            SetErrorLevel((Pdf417ErrorCorrection)( j));

            this.Columns = numRows;
            this.Rows = textEnc.Rows;
            // A grid of more than 928 codewords returns false with Codewords already partly
            // filled.
            if ((this.Rows * this.Columns) > 928)
            {
                return false;
            }
            else
            {
                // 900 fills the gap; nothing is added if the data already reaches or passes the
                // capacity.
                extraCws = (size_codewords - text_codeSets);

                if ((extraCws > 0))
                {
                    for ( i = 0; (i < extraCws); i++)
                    {
                        this.Codewords.Add(900);
                    }
                }
                
                int[] inputCws = this.Codewords.ToArray();
                // j both picks the coefficient row and was passed to SetErrorLevel above.
                this.Codewords.AddRange(ComputeErrorCorrection(inputCws, Pdf417Barcode.CoefficientTable, count, j));
                return true;
            }
        }
    }
}
