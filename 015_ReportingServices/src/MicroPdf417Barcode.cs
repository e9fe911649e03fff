/*
 * Builds the codeword list for a MicroPDF417 symbol: a leading 918 and the auto-encoded text, then
 * a version and grid from versionTable. The data is padded with 900 up to the chosen entry's
 * capacity and error-correction words follow. Null or empty text returns false; otherwise version,
 * columns and rows are recorded in the cache.
 */
using System.Collections;
using Neodynamic.ReportingServices;

internal sealed class MicroPdf417Barcode : MicroPdf417Encoder
{
    internal short dataSegments = 2;

    protected override bool BuildCodewords()
    {
        if (GetText() != null && GetText().Length > 0)
        {
            Codewords = new ArrayList();

            Codewords.Add(918);
            Codewords.AddRange(EncodeAuto(GetText(), 2));
            if (Codewords.Count > 126)
            {
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
            }

            int versionIndex;
            MicroPdf417Version required;
            int index;
            int count = Codewords.Count;
            // SelectVersion returns 0 when no version fits. A version of 0 is chosen
            // automatically, while a preset version smaller than the required one is rejected, not
            // raised.
            required = SelectVersion(count);
            if (required == 0)
            {
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
            }
            else
            {
                if (version == 0)
                {
                    version = required;
                }
                else if (version < required)
                {
                    throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                }
            }

            GetCache().Add("MicroPdf417Version", version);
            // Versions are numbered from 1, so rows are indexed by version - 1. Column 0 is the
            // column count, 1 the row count, 3 the check-word count and 4 the data capacity.
            versionIndex = (int)version - 1;
            ColumnCount = versionTable[versionIndex][0];
            // Versions with fewer than four columns are replaced by the smallest 4-column entry,
            // from index 23 upward, that holds the data.
            if (ColumnCount < 4)
            {
                versionIndex = 23;
                while (versionTable[versionIndex][4] < count)
                    ++versionIndex;
                ColumnCount = 4;
                version = (MicroPdf417Version)(versionIndex + 1);
            }
            RowCount = versionTable[versionIndex][1];
            GetCache().Add("Pdf417Columns", ColumnCount);
            GetCache().Add("Pdf417Rows", RowCount);

            // Pads with 900 up to the capacity in column 4: 10 words in an entry holding 14 get
            // four 900s.
            int padCount = versionTable[versionIndex][4] - count;
            if (padCount > 0)
            {
                for (index = 0; index < padCount; index++)
                {
                    Codewords.Add(900);
                }
            }

            int errorCorrectionCount = versionTable[versionIndex][3];
            int[] data = (int[])Codewords.ToArray(typeof(int));
            // Check words are computed over the padded data and appended after it.
            Codewords.AddRange(ComputeErrorCorrection(data, clusterPatterns, errorCorrectionCount, versionTable[versionIndex][5]));
            return true;
        }

        return false;
    }
}
