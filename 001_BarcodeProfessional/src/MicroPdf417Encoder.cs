/*
 * Builds the codeword list for a small two-dimensional symbol. The list starts with 0x398,
 * followed by the expanded content encoded to bits and packed into bytes. It is padded with 900 up
 * to the data capacity of the chosen table row, and error correction codewords are added last. The
 * method returns false for null or empty content and throws when no row fits.
 */
using System;
using System.Collections;
using Neodynamic.WinControls.BarcodeProfessional;

internal sealed class MicroPdf417Encoder: MicroPdf417Symbol {
    internal short version = 2;

    public MicroPdf417Encoder() {}
    protected override bool BuildCodewords() {
        if (GetContent() != null && GetContent().Length > 0) {
            Codewords = new ArrayList();
            Codewords.Add(0x398);
            string bits = DataEncoder.Encode(Gs1128Barcode.ExpandAiString(GetContent()), 2, version).Bits;
            // Bits are packed eight at a time; a shorter trailing group, such as the last 4 of 20
            // bits, is dropped.
            int byteCount = bits.Length / 8;
            byte[] buffer = new byte[byteCount];
            int i;
            for (i = 0; i < byteCount; i++) {
                buffer[i] = Convert.ToByte(bits.Substring(i * 8, 8), 2);
            }
            Codewords.AddRange(EncodeBinary(buffer));
            int count = Codewords.Count;
            int selected = -1;
            // The first of the 34 rows whose column 0 equals version and whose capacity holds
            // every codeword so far is chosen. The version field therefore selects the column
            // count, and selected + 1 becomes the version set below.
            for (i = 0; i < 0x22; i++) {
                if ((VersionCapacities[i][0] == version) && (VersionCapacities[i][4] >= count)) {
                    selected = i;
                    break;
                }
            }
            if (selected == -1) {
                throw new Exception();
            }
            Columns = VersionCapacities[selected][0];
            Rows = VersionCapacities[selected][1];
            GetProperties().Add(ResourceStrings.GetString(-1988564061), Columns);
            GetProperties().Add(ResourceStrings.GetString(-1988564041), Rows);
            int padding = VersionCapacities[selected][4] - count;
            if (padding > 0) {
                for (i = 0; i < padding; i++) {
                    Codewords.Add(900);
                }
            }
            int eccCount = VersionCapacities[selected][3];
            int[] data = (int[])Codewords.ToArray(typeof(int));
            Codewords.AddRange(ComputeErrorCorrection(data, RowPatterns, eccCount, VersionCapacities[selected][5]));
            SetSelectedVersion((MicroPdf417Version)(selected + 1));
            return true;
        }
        return false;
    }
}
