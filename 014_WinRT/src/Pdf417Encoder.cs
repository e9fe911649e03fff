/*
 * Builds the codeword list for a stacked symbol whose width is set by Columns. The number of data
 * columns comes from Columns. The content is encoded to a bit string, packed into bytes and
 * converted to byte-mode codewords, then padded and followed by error-correction codewords. It
 * returns false when rows times columns exceed 928.
 */
using System;
using System.Collections.Generic;
using Neodynamic.WinRT;

internal sealed class Pdf417Encoder : FrameTables
{

    internal int Columns;

    public Pdf417Encoder()
    {
    }

    protected override bool EncodeCodewords()
    {
        int errorLevel, index, dataColumns, padIndex, dataCapacity;
        string bits;
        int byteCount;
        byte[] bytes;
        int errorCount, padCount;
        int width = this.Columns;
        // Example: Columns 100 gives (1100 + 16) / 17 − 4 = 61 data columns. Any Columns value
        // below 7 gives fewer than one and throws.
        dataColumns = (width * 11 + 22 - 1 - 5) / 17 - 4;
        if (dataColumns < 1)
        {
            throw new System.ArgumentException();
        }
        BarcodeEncoder.EncodeResult encoded = BarcodeEncoder.Encode(Code128Barcode.Caption(Content()), 3, Convert.ToInt16(dataColumns));
        dataCapacity = dataColumns * encoded.ModeCount - encoded.ModeParam;
        Codewords = new System.Collections.Generic.List<int>();
        // The first codeword is the total data capacity, which the padding below fills up to.
        Codewords.Add(dataCapacity);
        Codewords.Add(920);
        bits = encoded.Data;
        byteCount = bits.Length / 8;
        bytes = new byte[byteCount];
        for (index = 0; index < byteCount; index++)
        {
            bytes[index] = System.Convert.ToByte(Convert.ToInt32(bits.Substring(index * 8, 8), 2));
        }
        Codewords.AddRange(EncodeBinary(bytes));
        int count = Codewords.Count;
        errorCount = encoded.ModeParam;
        errorLevel = 0;
        // Finds the level whose 2^(level + 1) equals ModeParam; for example, 8 gives level 2. If
        // none matches, the loop ends at 9.
        for (; errorLevel <= 8; errorLevel++)
        {
            if (Convert.ToInt32(Math.Pow(2, errorLevel + 1)) == errorCount)
            {
                break;
            }
        }
        SetErrorCorrection((Pdf417ErrorCorrection)errorLevel);
        ColumnCount = dataColumns;
        RowCount = encoded.ModeCount;
        if (RowCount * ColumnCount > 928)
        {
            return false;
        }
        // Codeword 900 pads up to the capacity. If the count already exceeds the capacity, nothing
        // is added.
        padCount = dataCapacity - count;
        if (padCount > 0)
        {
            for (padIndex = 0; padIndex < padCount; padIndex++)
            {
                Codewords.Add(900);
            }
        }
        int[] codewords = Codewords.ToArray();
        Codewords.AddRange(ComputeErrorCorrection(codewords, FrameTables.ErrorCorrectionCoefficients, errorCount, errorLevel));
        return true;
    }
}
