/// <summary>
/// Builds the symbol's codeword list: a leading 918, the compacted data, 900 pads up to the
/// version's capacity, then error correction codewords. The version comes from the data count
/// unless one is set, and its table row supplies columns, rows, capacity and correction count.
/// </summary>
internal sealed class MicroPdf417Encoder : BarcodeEncoderBase
{
    internal short Mode = 2;

    public MicroPdf417Encoder()
    {
    }

    protected override bool BuildCodewords()
    {
        // Null or empty data skips all work and returns false, leaving Codewords untouched.
        if (GetBarcodeData() != null && GetBarcodeData().Length > 0)
        {
            Codewords = new System.Collections.ArrayList();
            Codewords.Add(918);
            Codewords.AddRange(CompactData(GetBarcodeData(), 2));
            // More than 126 codewords, counting the leading one, is rejected before any version
            // lookup.
            if (Codewords.Count > 126)
            {
                throw new Neodynamic.SDK.Printing.BarcodeException(15000);
            }
            int versionIndex;
            Neodynamic.SDK.Printing.MicroPdf417Version requiredVersion;
            int i;
            int dataCount = Codewords.Count;
            requiredVersion = GetVersionForCodewordCount(dataCount);
            // A zero result is treated as no version fitting this count.
            if (requiredVersion == 0)
            {
                throw new Neodynamic.SDK.Printing.BarcodeException(15000);
            }
            // Zero means no version was set, so the required one is used; a set version that is
            // too small throws instead of being enlarged.
            if (Version == 0)
            {
                Version = requiredVersion;
            }
            else if (Version < requiredVersion)
            {
                throw new Neodynamic.SDK.Printing.BarcodeException(15000);
            }
            GetAttributes().Add(ResourceStrings2.GetString(1460782266), Version);
            // Versions count from one, so table rows are indexed by version minus one.
            versionIndex = (int)Version - 1;
            Columns = BarcodeEncoderBase.VersionTable[versionIndex][0];
            if (Columns < 4)
            {
                // Versions narrower than four columns are replaced by the smallest 4-column version,
                // from table row 23 upward, that holds the data; the rows and pad count come from it.
                versionIndex = 23;
                while (BarcodeEncoderBase.VersionTable[versionIndex][4] < dataCount)
                {
                    versionIndex++;
                }
                Columns = 4;
                Version = (Neodynamic.SDK.Printing.MicroPdf417Version)(versionIndex + 1);
            }
            Rows = BarcodeEncoderBase.VersionTable[versionIndex][1];
            GetAttributes().Add(ResourceStrings2.GetString(1460770883), Columns);
            GetAttributes().Add(ResourceStrings2.GetString(1460770911), Rows);
            // Pads fill the data area to the row's capacity; with 30 codewords and capacity 34,
            // four 900 codewords are added.
            int padCount = BarcodeEncoderBase.VersionTable[versionIndex][4] - dataCount;
            if (padCount > 0)
            {
                for (i = 0; i < padCount; i++)
                {
                    Codewords.Add(900);
                }
            }
            int errorCorrectionCount = BarcodeEncoderBase.VersionTable[versionIndex][3];
            int[] dataCodewords = (int[])Codewords.ToArray(typeof(int));
            // Correction codewords are computed over data and pads together, then appended after
            // them.
            Codewords.AddRange(ComputeErrorCorrection(dataCodewords, BarcodeEncoderBase.ErrorCorrectionFactors, errorCorrectionCount, BarcodeEncoderBase.VersionTable[versionIndex][5]));
            return true;
        }
        return false;
    }
}
