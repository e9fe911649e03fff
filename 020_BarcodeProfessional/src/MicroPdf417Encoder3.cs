using System;
using Neodynamic.WebControls.BarcodeProfessional;

internal sealed class MicroPdf417Encoder3 : MicroPdf417Encoder2
{
    /// <summary>
    /// Two columns is the only value this class sets; the version search below only accepts table
    /// rows whose first entry equals it.
    /// </summary>
    internal short ColumnCount = (short)2;
    public MicroPdf417Encoder3()
        : base()
    {
    }

    /// <summary>
    /// Returns false and leaves the codewords untouched when the value text is null or empty;
    /// throws when no version of this column count can hold the data.
    /// </summary>
    protected override bool BuildCodewords()
    {
        if (GetValueText() != null && GetValueText().Length > 0)
        {
            // Auto-select version.
            Codewords = new System.Collections.ArrayList();

            // 920 always opens the stream, so it counts toward the length compared against version
            // capacity.
            Codewords.Add(920);

            int i, j;

            // Get the byte value of each group of 8 bits of the data to encode.
            string asBin = DataEncoder.Encode(Code128Barcode2.ExpandAiData(this.GetValueText()), 2, ColumnCount).Bits;
            // Any trailing bits short of a full byte are dropped by this integer division, e.g. 20
            // bits give 2 bytes.
            int byteCount = asBin.Length / 8;
            byte[] bData = new byte[byteCount];
            for (int a = 0; a < byteCount; a++)
            {
                // Each 8-character slice is read as a base-2 number, so the string is expected to
                // hold only '0' and '1'.
                bData[a] = Convert.ToByte(Convert.ToInt32(asBin.Substring(a * 8, 8), 2));
            }

            // Add all byte values to our collection.
            Codewords.AddRange(EncodeBinary(bData));


            // Length of the data to encode.
            int msgCount = Codewords.Count;

            // The minimum Version where the data can fit..
            i = -1;
            // The first matching row is the smallest fit, which assumes the table is ordered by
            // increasing capacity within each column count.
            for (j = 0; j < 34; j++)
            {
                // Column 4 of a table row is the data capacity; a row matches only when its column
                // count is equal and its capacity is at least the current codeword count.
                if ((int)MicroPdf417Encoder2.VersionCapacities[j][0] == (int)this.ColumnCount && MicroPdf417Encoder2.VersionCapacities[j][4] >= msgCount)
                {
                    i = j;
                    break;
                }
            }


            if (i == -1)
            {
                // Reached when every matching row is too small for the data.
                throw new Exception();
            }
            else
            {
                Columns = MicroPdf417Encoder2.VersionCapacities[i][0]; // Columns to use
                Rows = MicroPdf417Encoder2.VersionCapacities[i][1]; // Rows to use

                GetProperties().Add(ResourceStrings.GetString(2108214081), Columns);
                GetProperties().Add(ResourceStrings.GetString(2108214101), Rows);

                // Zero when the data exactly fills the chosen version, in which case no padding is
                // added.
                int pad = MicroPdf417Encoder2.VersionCapacities[i][4] - msgCount; // Available space to add padding.

                // Fill the unused data codewords with padding.
                if (pad > 0)
                {
                    for (j = 0; j < pad; j++)
                    {
                        // 900 fills the slack so the data length equals the version capacity
                        // exactly, e.g. capacity 20 with 17 codewords adds three.
                        Codewords.Add(900);
                    }
                }


                // Get the number of error correction codewords.
                int ecCodewords = MicroPdf417Encoder2.VersionCapacities[i][3];

                // Get the final collection to build our barcode.
                int[] data = (int[])Codewords.ToArray(typeof(int));

                // Compute the error correction codewords and add them to our collection.
                Codewords.AddRange(ComputeErrorCorrection(data, MicroPdf417Encoder2.CodewordClusters, ecCodewords, MicroPdf417Encoder2.VersionCapacities[i][5]));


                // Select the version
                SetCurrentVersion((MicroPdf417Version)i + 1);
                // Version numbers are one more than the table index, so row 0 maps to version 1.
                return true;
            }
        }
        return false;
    }
}
