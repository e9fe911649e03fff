/*
 * Turns composite text into MicroPDF417 codewords. It writes a leading 920, then the bytes
 * produced by Pdf417Compaction, then 900 padding up to the data capacity of the first fitting
 * version, then error-correction codewords. The chosen version sets Columns, Rows and SetVersion.
 */
using System;
using System.Collections.Generic;

internal sealed class MicroPdf417Encoder : MicroPdf417Barcode
{
    /// <summary>
    /// Passed to Pdf417Compaction.Compact as the column count and matched against each version's
    /// first capacity entry; it is 2 unless the caller changes it.
    /// </summary>
    internal short compactionMode = 2;

    public MicroPdf417Encoder()
    {
    }

    protected override bool TryBuildCodewords()
    {
        int index, codewordCount, paddingCount, errorCorrectionCount;
        int[] cw;
        string bytes;
        if (Code() != null && Code().Length > 0)
        {
            //Normal Encoding
            Codewords = new List<int>();
            Codewords.Add(920);
            bytes = Pdf417Compaction.Compact(GS1128Barcode.Expand(Code()), 2, compactionMode).Bits;
            // The bit string is cut into 8-bit bytes. Every capacity that barcodeMode 2 can return
            // is a multiple of 8, so no bits are left over.
            int len = bytes.Length / 8;
            byte[] b = new byte[len];
            for (int i = 0; i < len; i++)
            {
                b[i] = (byte)Convert.ToInt32(bytes.Substring(i * 8, 8), 2);
            }

            Codewords.AddRange(EncodeBytes(b));

            codewordCount = Codewords.Count;
            index = -1;

            // Takes the first of 34 versions whose column count matches and whose data capacity,
            // entry [4], holds all codewords so far; if none does, it throws. Example: 20
            // codewords against capacities of 18 and then 22 pick the 22, padded with two 900s.
            for (int i = 0; i < 34; i++) //Finds the correct version
            {
                if (VersionCapacities[i][0] == compactionMode && VersionCapacities[i][4] >= codewordCount)
                {
                    index = i;
                    break;
                }
            }

            if (index == -1)
            {
                throw new Exception();
            }

            Columns = VersionCapacities[index][0];
            Rows = VersionCapacities[index][1];

            //Padding Codewords
            paddingCount = VersionCapacities[index][4] - codewordCount;
            if (paddingCount > 0)
            {
                for (int i = 0; i < paddingCount; i++)
                {
                    Codewords.Add(900);
                }
            }

            //Error Corection
            errorCorrectionCount = VersionCapacities[index][3];
            cw = Codewords.ToArray();
            Codewords.AddRange(ComputeErrorCorrection(cw, CodewordClusters, errorCorrectionCount, VersionCapacities[index][5]));

            //Output Pattern
            SetVersion((MicroPdf417Version)(index + 1));

            return true;
        }
        else
        {
            return false;
        }
    }
}
