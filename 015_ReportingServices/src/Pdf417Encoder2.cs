/*
 * Builds PDF417 codewords from GS1-normalized text. A column count derived from ColumnInput sizes
 * a Code128Encoder result, whose bit string is repacked into bytes and emitted after a length
 * codeword and 920. The encoder's error count then sets the error-correction level, columns and
 * rows are cached, and padding with 900 precedes the error-correction codewords.
 */
using System;
using System.Collections;
using Neodynamic.ReportingServices;

/// <summary>
/// PDF417 class.
/// </summary>
internal sealed class Pdf417Encoder2 : Pdf417Barcode
{
	internal int ColumnInput = 0;

	/// <summary>
	/// Base encoder method.
	/// </summary>
	protected override bool BuildCodewords()
	{
        int padCnt, subRC, codeColumns, i, dataSize;
        string bits;
        int binaryBytes;
        byte[] bytes;
        int codeWords, errorCW;

        // Integer division, e.g. ColumnInput 10 gives 126/17 = 7, minus 4 = 3 data columns; a
        // result below 1 throws.
        codeColumns = (ColumnInput * 11 + 22 - 1 - 5) / 17 - 4;
        if (codeColumns < 1)
            throw new ArgumentException();

        Code128Encoder.EncodeResult gw = Code128Encoder.EncodeData(Gs1BarcodeEncoder.NormalizeAiData(GetText()), 3, (short)codeColumns); //packs the data into codewords
        codeWords = codeColumns * gw.Rows - gw.ErrorCorrection;
        Codewords = new ArrayList();
        Codewords.Add(codeWords); //tell how much data
        Codewords.Add(920);


        bits = gw.Bits;
        binaryBytes = bits.Length / 8;
        bytes = new byte[binaryBytes];
        // Each 8-character slice is parsed as base 2; bits past the last full byte are dropped.
        for (i = 0; i < binaryBytes; i++)
            bytes[i] = Convert.ToByte(Convert.ToInt32(bits.Substring(i * 8, 8), 2));
        Codewords.AddRange(EncodeBinary(bytes));

        dataSize = Codewords.Count;

        //calculate error correction
        errorCW = gw.ErrorCorrection;
        subRC = 0; //ec level
        // Finds the level whose 2^(subRC+1) equals errorCW, e.g. 16 gives 3; with no match the
        // loop leaves subRC at 9.
        for (subRC = 0; subRC <= 8; subRC++)
        {
            if ((int)Math.Pow(2, subRC + 1) == errorCW)
                break;
        }

        SetErrorCorrectionLevel((Pdf417ErrorCorrection)subRC);

        ColumnCount = codeColumns;
        RowCount = gw.Rows;
        GetCache().Add("Pdf417Columns", ColumnCount);
        GetCache().Add("Pdf417Rows", RowCount);

        // Grids over 928 cells fail here, after the cache entries above are added.
        if (RowCount * ColumnCount > 928) return false;

        padCnt = codeWords - dataSize;
        if (padCnt > 0)
            for (i = 0; i < padCnt; i++)
                Codewords.Add(900); //pad the unused characters with latch

        int[] intBC = (int[])Codewords.ToArray(typeof(int));
        Codewords.AddRange(ComputeErrorCorrection(intBC, ErrorCoefficients, errorCW, subRC));
        return true;
    }
}
