using System;

namespace Neodynamic.WebControls.BarcodeProfessional
{
    /// <summary>
    /// The other half of the QR Code encoder: the per-version tables of ISO/IEC 18004 (error
    /// correction block structure, alignment pattern centres, format information positions) and
    /// the alignment pattern and version information that the matrix builder places.
    /// </summary>
    internal partial class QRCodeEncoder
    {
        // Error correction codewords per block and number of blocks, by level (L, M, Q, H) and
        // version 1 to 40 (ISO/IEC 18004, table 9).
        static readonly int[][] EcCodewordsPerBlock = {
            new int[] { 7, 10, 15, 20, 26, 18, 20, 24, 30, 18, 20, 24, 26, 30, 22, 24, 28, 30, 28, 28, 28, 28, 30, 30, 26, 28, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30 },
            new int[] { 10, 16, 26, 18, 24, 16, 18, 22, 22, 26, 30, 22, 22, 24, 24, 28, 28, 26, 26, 26, 26, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28 },
            new int[] { 13, 22, 18, 26, 18, 24, 18, 22, 20, 24, 28, 26, 24, 20, 30, 24, 28, 28, 26, 30, 28, 30, 30, 30, 30, 28, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30 },
            new int[] { 17, 28, 22, 16, 22, 28, 26, 26, 24, 28, 24, 28, 22, 24, 24, 30, 28, 28, 26, 28, 30, 24, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30 }
        };
        static readonly int[][] EcBlockCount = {
            new int[] { 1, 1, 1, 1, 1, 2, 2, 2, 2, 4, 4, 4, 4, 4, 6, 6, 6, 6, 7, 8, 8, 9, 9, 10, 12, 12, 12, 13, 14, 15, 16, 17, 18, 19, 19, 20, 21, 22, 24, 25 },
            new int[] { 1, 1, 1, 2, 2, 4, 4, 4, 5, 5, 5, 8, 9, 9, 10, 10, 11, 13, 14, 16, 17, 17, 18, 20, 21, 23, 25, 26, 28, 29, 31, 33, 35, 37, 38, 40, 43, 45, 47, 49 },
            new int[] { 1, 1, 2, 2, 4, 4, 6, 6, 8, 8, 8, 10, 12, 16, 12, 17, 16, 18, 21, 20, 23, 23, 25, 27, 29, 34, 34, 35, 38, 40, 43, 45, 48, 51, 53, 56, 59, 62, 65, 68 },
            new int[] { 1, 1, 2, 4, 4, 4, 5, 6, 8, 8, 11, 11, 16, 16, 18, 16, 19, 21, 25, 25, 25, 34, 30, 32, 35, 37, 40, 42, 45, 48, 51, 54, 57, 60, 63, 66, 70, 74, 77, 81 }
        };

        static QRCodeEncoder()
        {
            // One row per version and level, in the order the encoder reads them
            // ((version - 1) * 4 + level): block count, data codewords per block and error
            // correction codewords per block, for the short blocks and then the long blocks
            // (one data codeword more) when the data does not split evenly.
            BlockStructure = new int[160][];
            for (int version = 1; version <= 40; version++)
            {
                for (int level = 0; level < 4; level++)
                {
                    int ec = EcCodewordsPerBlock[level][version - 1];
                    int blocks = EcBlockCount[level][version - 1];
                    int data = TotalCodewords[version] - ec * blocks;
                    int longBlocks = data % blocks;
                    int shortData = data / blocks;
                    BlockStructure[(version - 1) * 4 + level] = longBlocks == 0
                        ? new int[] { blocks, shortData, ec }
                        : new int[] { blocks - longBlocks, shortData, ec, longBlocks, shortData + 1, ec };
                }
            }

            // Alignment pattern centres, seven slots per version from version 2: the first is
            // always 6 and the others are evenly spaced back from size - 7 (version 32 uses 26).
            AlignmentPositions = new int[39 * 7];
            AlignmentPositionCounts = new int[40];
            for (int version = 2; version <= 40; version++)
            {
                int count = version / 7 + 2;
                int step = version == 32 ? 26 : (version * 8 + count * 3 + 5) / (count * 4 - 4) * 2;
                AlignmentPositionCounts[version - 1] = count;
                AlignmentPositions[(version - 2) * 7] = 6;
                for (int i = count - 1, pos = version * 4 + 10; i >= 1; i--, pos -= step)
                    AlignmentPositions[(version - 2) * 7 + i] = pos;
            }

            // Format information bits 0 to 14 around the top-left finder: down column 8 (skipping
            // the timing row 6), then left along row 8 (skipping the timing column 6).
            FormatInfoX = new byte[] { 8, 8, 8, 8, 8, 8, 8, 8, 7, 5, 4, 3, 2, 1, 0 };
            FormatInfoY = new byte[] { 0, 1, 2, 3, 4, 5, 7, 8, 8, 8, 8, 8, 8, 8, 8 };
        }

        /// <summary>
        /// Writes a 5x5 alignment pattern centred on column x, row y: dark modules as 5 and light
        /// ones as 4 (IsControlMode counts 5 as dark).
        /// </summary>
        private void AddAlignmentPattern(ref int[] image, int size, int x, int y)
        {
            for (int dy = -2; dy <= 2; dy++)
            {
                for (int dx = -2; dx <= 2; dx++)
                {
                    image[((y + dy) * size) + (x + dx)] = Math.Max(Math.Abs(dx), Math.Abs(dy)) == 1 ? 4 : 5;
                }
            }
        }

        /// <summary>
        /// The 18 version information bits of versions 7 to 40, most significant first: the six
        /// version bits followed by their BCH(18,6) check bits (generator 0x1F25).
        /// </summary>
        private string GetVersionInformation(int version)
        {
            int remainder = version;
            for (int i = 0; i < 12; i++)
                remainder = (remainder << 1) ^ ((remainder >> 11) * 0x1F25);
            return Convert.ToString((version << 12) | remainder, 2).PadLeft(18, '0');
        }
    }
}
