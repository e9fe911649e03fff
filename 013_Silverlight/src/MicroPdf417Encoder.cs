using System;
using System.Collections.Generic;

internal sealed class MicroPdf417Encoder : MicroPdf417Barcode
{
    internal short compactionMode = 2;

    public MicroPdf417Encoder()
    {
    }

    protected override bool TryEncode()
    {
        int index, codewordCount, paddingCount, errorCorrectionCount;
        int[] cw;
        string bytes;
        if (Code() != null && Code().Length > 0)
        {
            //Normal Encoding
            wt = new List<int>();
            // The 920 codeword comes first, ahead of the compacted data.
            wt.Add(920);
            bytes = Pdf417Compaction.Compact(BarcodeEncoder3.Expand(Code()), 2, compactionMode).Bits;
            // Any trailing bits that do not fill a whole byte are dropped here.
            int len = bytes.Length / 8;
            byte[] b = new byte[len];
            for (int i = 0; i < len; i++)
            {
                b[i] = (byte)Convert.ToInt32(bytes.Substring(i * 8, 8), 2);
            }

            wt.AddRange(xe(b));

            codewordCount = wt.Count;
            index = -1;

            // Picks the first of the 34 table rows with this compaction mode whose data capacity
            // (column 4) holds every codeword. Rows are assumed ordered from smallest upward.
            for (int i = 0; i < 34; i++) //Finds the correct version
            {
                if (xu[i][0] == compactionMode && xu[i][4] >= codewordCount)
                {
                    index = i;
                    break;
                }
            }

            if (index == -1)
            {
                throw new Exception();
            }

            wn = xu[index][0];
            wm = xu[index][1];

            //Padding Codewords
            paddingCount = xu[index][4] - codewordCount;
            // Unused data slots are filled with the 900 pad codeword before error correction, so
            // the ECC covers the padding.
            if (paddingCount > 0)
            {
                for (int i = 0; i < paddingCount; i++)
                {
                    wt.Add(900);
                }
            }

            //Error Corection
            errorCorrectionCount = xu[index][3];
            cw = wt.ToArray();
            wt.AddRange(xd(cw, xt, errorCorrectionCount, xu[index][5]));

            //Output Pattern
            xz((Neodynamic.Silverlight.MicroPdf417Version)(index + 1));

            return true;
        }
        else
        {
            return false;
        }
    }
}
