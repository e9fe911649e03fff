/*
 * Builds the MicroPDF417 codeword list for a MicroPdf417Symbol. It starts with a fixed codeword
 * 918 followed by mixed-mode encoded content, then picks or checks a version and records version,
 * columns and rows as properties. It pads with 900 to the version's data capacity and appends
 * error-correction codewords computed over the padded list.
 */
using System.Collections;
using Neodynamic.WinControls.BarcodeProfessional;

internal sealed class MicroPdf417Encoder2 : MicroPdf417Symbol
{
    internal short SecurityLevel = 2;

    public MicroPdf417Encoder2()
    {
    }

    protected override bool BuildCodewords()
    {
        if (this.GetContent() != null && this.GetContent().Length > 0)
        {
            this.Codewords = new ArrayList();
            this.Codewords.Add(918);
            this.Codewords.AddRange(this.EncodeMixed(this.GetContent(), 2));
            // More than 126 codewords, counting the leading 918, throws before any version is
            // chosen.
            if (this.Codewords.Count > 126)
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
            int dataCount = this.Codewords.Count;
            MicroPdf417Version requiredVersion = this.SelectVersion(dataCount);
            if (requiredVersion == MicroPdf417Version.Auto)
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
            // Auto takes the required version. An explicit version that compares lower than the
            // required one is rejected as an overflow.
            if (this.SelectedVersion == MicroPdf417Version.Auto)
                this.SelectedVersion = requiredVersion;
            else if (this.SelectedVersion < requiredVersion)
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
            this.GetProperties().Add(ResourceStrings.GetString(-1988583322), this.SelectedVersion);
            int versionIndex = (int) this.SelectedVersion - 1;
            this.Columns = MicroPdf417Symbol.VersionCapacities[versionIndex][0];
            // Versions narrower than four columns are replaced by the smallest 4-column entry, from
            // index 23 upward, that holds the data, and SelectedVersion is updated to match.
            if (this.Columns < 4)
            {
                versionIndex = 23;
                while (MicroPdf417Symbol.VersionCapacities[versionIndex][4] < dataCount)
                    ++versionIndex;
                this.Columns = 4;
                this.SelectedVersion = (MicroPdf417Version) (versionIndex + 1);
            }
            this.Rows = MicroPdf417Symbol.VersionCapacities[versionIndex][1];
            this.GetProperties().Add(ResourceStrings.GetString(-1988564061), this.Columns);
            this.GetProperties().Add(ResourceStrings.GetString(-1988564041), this.Rows);
            // VersionCapacities[i][4] is the data capacity. For 10 codewords and a capacity of 14,
            // four 900s are appended.
            int padCount = MicroPdf417Symbol.VersionCapacities[versionIndex][4] - dataCount;
            if (padCount > 0)
            {
                for (int i = 0; i < padCount; ++i)
                    this.Codewords.Add(900);
            }
            // The error-correction count comes from column 3 of the version row, and it is
            // computed over the padded data only.
            int eccCount = MicroPdf417Symbol.VersionCapacities[versionIndex][3];
            int[] data = (int[]) this.Codewords.ToArray(typeof (int));
            this.Codewords.AddRange(this.ComputeErrorCorrection(data, MicroPdf417Symbol.RowPatterns, eccCount, MicroPdf417Symbol.VersionCapacities[versionIndex][5]));
            return true;
        }
        // Null or empty content returns false and leaves Codewords untouched.
        return false;
    }
}
