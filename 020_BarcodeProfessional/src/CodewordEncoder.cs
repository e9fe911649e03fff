/*
 * Turns a digit-and-letter text into a string of 3-character cluster patterns, followed by four
 * check patterns, and also returns the four check values as a list. Encode splits the input into a
 * 2-digit top part, an 8-digit bottom part and, for two families of top parts, a short
 * alphanumeric tail. EncodeDigits and EncodeAlpha map each character to a fixed slice of lookup
 * text, and ParseCodewords turns every 3-character group back into a value from 0 to 63 by finding
 * it in ClusterPatterns. ComputeErrorCorrection then divides those values by a degree-4 generator
 * over a 64-element Galois field, whose multiplication table InitializeTables fills once on first
 * use.
 */
using System;
using System.Text;
using Neodynamic.WebControls.BarcodeProfessional;

internal sealed class CodewordEncoder
{
    /// <summary>
    /// Fills every lookup table except the Galois-field data, which waits for InitializeTables.
    /// ClusterPatterns gets 64 entries, one per 6-bit value, so an entry's index doubles as its
    /// codeword value.
    /// </summary>
    static CodewordEncoder()
    {
        CodewordEncoder.MultiplicationTable = new int[64, 64];
        CodewordEncoder.GeneratorCoefficients = new int[5];
        CodewordEncoder.DigitPairs = ResourceStrings.GetString(2108215076);
        CodewordEncoder.AlphaTriples = ResourceStrings.GetString(2108215103);
        CodewordEncoder.ClusterPatterns = new string[] {
            ResourceStrings.GetString(2108215238), ResourceStrings.GetString(2108215248), ResourceStrings.GetString(2108215258), ResourceStrings.GetString(2108214820),
            ResourceStrings.GetString(2108214830), ResourceStrings.GetString(2108214840), ResourceStrings.GetString(2108214786), ResourceStrings.GetString(2108214796),
            ResourceStrings.GetString(2108214806), ResourceStrings.GetString(2108214880), ResourceStrings.GetString(2108214890), ResourceStrings.GetString(2108214900),
            ResourceStrings.GetString(2108214910), ResourceStrings.GetString(2108214856), ResourceStrings.GetString(2108214866), ResourceStrings.GetString(2108214876),
            ResourceStrings.GetString(2108214950), ResourceStrings.GetString(2108214960), ResourceStrings.GetString(2108214970), ResourceStrings.GetString(2108214916),
            ResourceStrings.GetString(2108214926), ResourceStrings.GetString(2108214936), ResourceStrings.GetString(2108215010), ResourceStrings.GetString(2108215020),
            ResourceStrings.GetString(2108215030), ResourceStrings.GetString(2108214976), ResourceStrings.GetString(2108214986), ResourceStrings.GetString(2108214996),
            ResourceStrings.GetString(2108215006), ResourceStrings.GetString(2108214568), ResourceStrings.GetString(2108214578), ResourceStrings.GetString(2108214588),
            ResourceStrings.GetString(2108214534), ResourceStrings.GetString(2108214544), ResourceStrings.GetString(2108214554), ResourceStrings.GetString(2108214628),
            ResourceStrings.GetString(2108214638), ResourceStrings.GetString(2108214648), ResourceStrings.GetString(2108214594), ResourceStrings.GetString(2108214604),
            ResourceStrings.GetString(2108214614), ResourceStrings.GetString(2108214688), ResourceStrings.GetString(2108214698), ResourceStrings.GetString(2108214708),
            ResourceStrings.GetString(2108214718), ResourceStrings.GetString(2108214664), ResourceStrings.GetString(2108214674), ResourceStrings.GetString(2108214684),
            ResourceStrings.GetString(2108214758), ResourceStrings.GetString(2108214768), ResourceStrings.GetString(2108214778), ResourceStrings.GetString(2108214724),
            ResourceStrings.GetString(2108214734), ResourceStrings.GetString(2108214744), ResourceStrings.GetString(2108214306), ResourceStrings.GetString(2108214316),
            ResourceStrings.GetString(2108214326), ResourceStrings.GetString(2108214272), ResourceStrings.GetString(2108214282), ResourceStrings.GetString(2108214292),
            ResourceStrings.GetString(2108214302), ResourceStrings.GetString(2108214376), ResourceStrings.GetString(2108214386), ResourceStrings.GetString(2108214396) };
        // Encode keeps its own per-call codeword buffer and count, so these stay unused by it.
        DataCodewords = new int[100];
        DataCodewordCount = 0;
        initialized = false;
        
    }
    /// <summary>
    /// Runs its body once per process, guarded by initialized. Encode calls it before anything
    /// reads MultiplicationTable or GeneratorCoefficients.
    /// </summary>
    private static void InitializeTables()
    {
        if (!initialized)
        {
            int j1, j2, j3, ab;
            int ic = 0x43;
            int im = 0x40;
            //
            // Calculate the multiplication table
            // for the Galois field indicated by this polynomial:
            //
            // x6 + x + 1
            //
            for (j1 = 0; j1 < 0x40; j1++)
            {
                // Row 0 is all zero and row 1 is the identity, since 0·b = 0 and 1·b = b.
                MultiplicationTable[0, j1] = 0;
                MultiplicationTable[1, j1] = j1;
            }
            // ab walks through the powers of x. Each pass doubles ab and reduces by 0x43 when the
            // result reaches 64; for example ab = 32 gives 64 ^ 0x43 = 3, so x^6 = x + 1. The row
            // for that new element is the row for ab with every entry doubled and reduced the same
            // way, which makes MultiplicationTable[a, b] the field product of a and b. The 64
            // passes reach all 63 nonzero elements, and the last two passes rewrite rows 1 and 2
            // with the same values.
            ab = 1;
            for (j1 = 0; j1 < 0x40; j1++)
            {
                j2 = ab * 2;
                if (j2 >= im)
                {
                    j2 = j2 ^ ic;
                }
                for (j3 = 0; j3 < 0x40; j3++)
                {
                    MultiplicationTable[j2, j3] = MultiplicationTable[ab, j3] * 2;
                    if (MultiplicationTable[j2, j3] >= im)
                    {
                        MultiplicationTable[j2, j3] ^= ic;
                    }
                }
                ab = j2;
            }
            //
            // Calculate generator polynomial coefficients
            //
            GeneratorCoefficients[0] = 0x30;
            // These entries and index 0 form the degree-4 generator, lowest coefficient first. The
            // leading 1 at index 4 is what clears the top term in each division step.
            GeneratorCoefficients[1] = 0x11;
            GeneratorCoefficients[2] = 0x1D;
            GeneratorCoefficients[3] = 0x1E;
            GeneratorCoefficients[4] = 0x01;
            initialized = true;
        }
    }

    /// <summary>
    /// Each character selects three characters of AlphaTriples, laid out as 26 uppercase, 26
    /// lowercase and 10 digit triples (offsets 0, 78 and 156), then two final triples. For example
    /// 'C' gives (67 − 65) × 3 = 6, so characters 6 to 8 are appended. Space and any other
    /// character outside these ranges share the second-to-last triple, and '#' takes the last. The
    /// output is always three times the input length.
    /// </summary>
    private static string EncodeAlpha(string pxText)
    {
        StringBuilder m_Builder = new StringBuilder();
        byte AsciiChar;
        int temp = 0;
        for (int i = 0; i < pxText.Length; i++)
        {
            AsciiChar = (byte)pxText.Substring(i, 1)[0];
            if (AsciiChar > 64 && AsciiChar < 91) //Checking uppercase letters
            {
                temp = (AsciiChar - 65) * 3;
            }
            else if (AsciiChar > 96 && AsciiChar < 123) //Checking lowercase letters
            {
                temp = (AsciiChar - 97) * 3 + 78;
            }
            else if (AsciiChar > 47 && AsciiChar < 58) //Checking digits
            {
                temp = (AsciiChar - 48) * 3 + 156;
            }
            else if (AsciiChar == 32) //space
            {
                temp = AlphaTriples.Length - 6;
            }
            else if (AsciiChar == 35) //#
            {
                temp = AlphaTriples.Length - 3;
            }
            else
            {
                temp = AlphaTriples.Length - 6;
            }
            m_Builder.Append(AlphaTriples, temp, 3);
        }

        return m_Builder.ToString();
    }
    //create a string of subindex of bc
    private static string BuildClusterText(int[] pxCodes)
    {
        // Expects at least four values, each from 0 to 63, and appends their patterns in order.
        StringBuilder m_Builder = new StringBuilder();
        for (int i = 0; i < 4; i++)
        {
            m_Builder.Append(ClusterPatterns[pxCodes[i]]);
        }
        return m_Builder.ToString();
    }

    //convert a string which is a text of subindex of bc to an array of the subindex
    private static void ParseCodewords(string pxText, ref int[] pxCodewords)
    {
        // Reads whole 3-character groups only, dropping any trailing remainder, and stores each
        // group's ClusterPatterns index at the matching position. A group that matches no pattern
        // leaves its entry as it was, which is 0 in the fresh buffer Encode passes in. pxCodewords
        // must hold at least length / 3 entries.
        int len = (int)(pxText.Length / 3);
        string subindex;
        int i;
        for (i = 1; i <= len; i++)
        {
            subindex = pxText.Substring((i - 1) * 3, 3);
            int j;
            for (j = 0; j < 64; j++)
            {
                if (ClusterPatterns[j] == subindex)
                {
                    pxCodewords[i - 1] = (int)j;
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Each decimal digit d appends two characters of DigitPairs starting at 2·d, so ten digits
    /// give twenty characters. Any non-digit makes int.Parse throw, and Encode rethrows that as a
    /// BarcodeException.
    /// </summary>
    private static string EncodeDigits(string pxText)
    {

        StringBuilder mBuilder = new StringBuilder();
        int temp;
        int i = 0;
        while (i < pxText.Length)
        {
            temp = int.Parse(pxText[i].ToString()) * 2;
            mBuilder.Append(DigitPairs, temp, 2);
            i++;
        }
        return mBuilder.ToString();
    }


    /// <summary>
    /// Needs at least ten characters: the first two choose the layout and the next eight must be
    /// digits. A top part matching the first resource string allows up to 5 tail characters, padded
    /// to a counter of 16. The two other matches allow up to 10, padded to 30. Any other top part
    /// uses no tail. Every failure inside, including input that is too short, is rethrown as
    /// BarcodeException 12000 with the inner message appended.
    /// </summary>
    public static string Encode(string pxText, out string pxSubindex)
    {
        string TopText, BottomText, AlphaText;
        CharCell VerDataProps = new CharCell();
        try
        {
            // Init
            InitializeTables();

            // Get the top text.
            TopText = pxText.Substring(0, 2);

            // Get the bottom text
            BottomText = pxText.Substring(2, 8);

            // Get the alpha text
            AlphaText = String.Empty;
            if (TopText == ResourceStrings.GetString(2108214342))
            {
                VerDataProps.ThirdIndex = 5;
                VerDataProps.SecondIndex = 16;
                VerDataProps.FirstIndex = 59;
                try
                {
                    AlphaText = pxText.Substring(10, 5);
                }
                catch (Exception)
                {
                    // When fewer tail characters follow the digits than the layout allows, the
                    // tail is whatever remains, possibly empty.
                    AlphaText = pxText.Substring(10);
                }
            }
            else if (TopText == ResourceStrings.GetString(2108214351) || TopText == ResourceStrings.GetString(2108214360))
            {
                VerDataProps.ThirdIndex = 10;
                VerDataProps.SecondIndex = 31;
                VerDataProps.FirstIndex = 62;
                try
                {
                    AlphaText = pxText.Substring(10, 10);
                }
                catch (Exception)
                {
                    AlphaText = pxText.Substring(10);
                }
            }
            else
            {
                VerDataProps.ThirdIndex = 0;
                VerDataProps.SecondIndex = 0;
                VerDataProps.FirstIndex = 11;
            }

            VerDataProps.Character = 'C';

            string TopSub = EncodeDigits(TopText);
            string botSub = EncodeDigits(BottomText);

            string asSub = String.Empty;
            if (AlphaText != null && AlphaText.Length > 0)
            {
                asSub = EncodeAlpha(AlphaText);
            }
            // i counts padding appends, not characters. With 5 tail letters asSub starts at 15
            // characters, so the padding string is appended once to reach the counter of 16.
            int i = asSub.Length;
            if (VerDataProps.FirstIndex == 59)
            {
                while (i < 16)
                {
                    i++;
                    asSub += ResourceStrings.GetString(2108214433);
                }
            }
            else if (VerDataProps.FirstIndex == 62)
            {
                while (i < 30)
                {
                    i++;
                    asSub += ResourceStrings.GetString(2108214433);

                }
            }
            string dataCodewords = TopSub + botSub + asSub;
            // ParseCodewords reads only whole 3-character groups, so padding is appended until the
            // length is a multiple of 3.
            while (dataCodewords.Length % 3 != 0)
            {
                dataCodewords += ResourceStrings.GetString(2108214433);
            }

            // ComputeErrorCorrection works in a 31-slot array that includes four check slots, so
            // codewordCount may be at most 27. A larger count throws inside and surfaces as a
            // BarcodeException.
            int codewordCount = (int)(dataCodewords.Length / 3);
            int[] codewordBuffer = new int[100];
            ParseCodewords(dataCodewords, ref codewordBuffer);

            // produce the 4 clusters
            int[] pxClusters = new int[4];
            // Only the first codewordCount entries take part, and the per-call buffer holds 100.
            ComputeErrorCorrection(codewordCount, ref codewordBuffer, ref pxClusters);
            // Lists the four check values as decimal numbers with the separator string between
            // them, highest-degree value first.
            pxSubindex = pxClusters[0].ToString() + ResourceStrings.GetString(2108214441) + pxClusters[1].ToString() + ResourceStrings.GetString(2108214441) + pxClusters[2].ToString() + ResourceStrings.GetString(2108214441) + pxClusters[3].ToString();
            string sb = BuildClusterText(pxClusters);
            // The result is the data patterns followed by the four check patterns, wrapped on both
            // sides by the same marker string.
            return ResourceStrings.GetString(2108214449) + dataCodewords + sb + ResourceStrings.GetString(2108214449);
        }
        catch (Exception ex)
        {
            throw new BarcodeException(12000, BarcodeException.Errors[12000] + ResourceStrings.GetString(2108214441) + ex.Message);
        }
    }

    //Calculates the error correction codewords and returns them
    //in an array of integer values
    //
    // Process stream of codewords by dividing by the generator polynomial.
    //
    private static void ComputeErrorCorrection(int dataCodewordsCount, ref int[] dataCodewords, ref int[] pxCodewords)
    {
        // b holds the message polynomial. Slots 0–3 are the zeroed check positions, and the data
        // sits above them reversed, so dataCodewords[0] lands in the highest slot, k − 1. For
        // example, with 12 codewords k = 16 and dataCodewords[0] goes to b[15].
        int i, k, j;
        int[] b = new int[31];
        k = dataCodewordsCount + 4;

        // Initialize bP array
        b[0] = 0;
        b[1] = 0;
        b[2] = 0;
        b[3] = 0;
        for (i = 4; i <= k - 1; i++)
        {
            b[i] = dataCodewords[k - 1 - i];
        }

        // Long division from the top term down. For each i, the leading term b[i + 4] times the
        // generator is XORed into b[i..i + 4]. The j = 4 step multiplies by 1 and clears b[i + 4]
        // last, after the lower slots have already used its value. What is left in b[0..3] is the
        // remainder.
        for (i = dataCodewordsCount - 1; i >= 0; i--)
        {
            for (j = 0; j <= 4; j++)
            {
                b[i + j] = (b[i + j] ^ MultiplicationTable[GeneratorCoefficients[j], b[i + 4]]);
            }
        }
        // The remainder is written highest degree first, so pxCodewords[0] is b[3].
        for (i = 0; i <= 3; i++)
        {
            pxCodewords[i] = (int)b[3 - i];
        }
    }
    /// <summary>
    /// Indexed [a, b] with both values in 0–63; each entry holds the field product of a and b.
    /// </summary>
    private static int[,] MultiplicationTable;
    private static int[] GeneratorCoefficients;
    /// <summary>
    /// DigitPairs holds two characters per digit; AlphaTriples holds three per letter, digit, space
    /// or '#'.
    /// </summary>
    private static string DigitPairs;
    private static string AlphaTriples;

    // Representations of 3 clusters
    private static string[] ClusterPatterns;

    private static int[] DataCodewords;
    private static int DataCodewordCount;
    /// <summary>
    /// Set once InitializeTables has filled the field tables.
    /// </summary>
    private static bool initialized;

}
