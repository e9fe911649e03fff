/*
 * Turns the text into the symbol's codeword list: a leading 918, the encoded segments, padding up
 * to the chosen version's data capacity, and error-correction codewords. The version is picked
 * from the data size unless one is already set, and a version with fewer than four columns is
 * swapped for a four-column one. Columns and rows come from versionTable and are also stored as
 * properties.
 */
using System.Collections;
using Neodynamic.WPF;

	internal sealed class MicroPdf417Barcode : MicroPdf417Barcode2
	{
        internal short fieldCount = 2;

        public MicroPdf417Barcode()
        {
        }

        protected override bool EncodeCodewords()
        {
            // Null or empty text returns false and leaves Codewords untouched.
            if (this.GetText() != null && this.GetText().Length > 0)
            {
                this.Codewords = new ArrayList();
                this.Codewords.Add(918);
                this.Codewords.AddRange(this.EncodeSegments(this.GetText(), 2));

                if (this.Codewords.Count > 126)
                    throw new BarcodeException(15000);

                int dataCount = this.Codewords.Count;
                MicroPdf417Version version = this.SelectVersion(dataCount);

                if (version == 0)
                    throw new BarcodeException(15000);

                // A preset version is kept if it is at least as large as the one needed; a smaller
                // preset throws.
                if (this.currentVersion == 0)
                    this.currentVersion = version;
                else if (this.currentVersion < version)
                    throw new BarcodeException(15000);

                this.GetProperties().Add(StringTable.GetCachedString(-809502698), this.currentVersion);

                int versionIndex = (int)this.currentVersion - 1;
                this.Columns = versionTable[versionIndex][0];
                // Versions with fewer than 4 columns are replaced by the smallest 4-column
                // entry, from table row 23 upward, that holds the data.
                if (this.Columns < 4)
                {
                    versionIndex = 23;
                    while (versionTable[versionIndex][4] < dataCount)
                        ++versionIndex;
                    this.Columns = 4;
                    this.currentVersion = (MicroPdf417Version)(versionIndex + 1);
                }
                this.Rows = versionTable[versionIndex][1];

                this.GetProperties().Add(StringTable.GetCachedString(-809524670), this.Columns);
                this.GetProperties().Add(StringTable.GetCachedString(-809524650), this.Rows);

                //pad the data codewords
                int padding = versionTable[versionIndex][4] - dataCount;
                if (padding > 0)
                {
                    for (int i = 0; i < padding; i++)
                        this.Codewords.Add(900);
                }

                int errorCount = versionTable[versionIndex][3];
                // Error correction covers every codeword so far, including 918 and the padding,
                // and is appended after them.
                int[] data = (int[])this.Codewords.ToArray(typeof(int));
                this.Codewords.AddRange(this.ComputeErrorCorrection(data, errorCorrectionTable, errorCount, versionTable[versionIndex][5]));

                return true;
            }

            return false;
        }
	}
