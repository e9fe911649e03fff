/*
 * Generates an Aztec Code symbol as a grid of module values and turns that grid into rectangles
 * for drawing. ResetShapes checks the content and calls RenderModules. RenderModules calls
 * BuildMatrix, which runs the chain in order: EncodeText turns the content into byte values and
 * marker codes, EncodeHighLevel turns those into a bit string of mode codes, SplitIntoWords
 * bit-stuffs the string into codewords, a ReedSolomonEncoder adds check words, and DrawSymbol
 * writes the bullseye, orientation marks, reference grid, mode message and data layers into
 * matrix. Instance fields carry state between these steps: symbolIndex selects the row of
 * symbolSizes in use, eciValues links marker positions to ECI numbers, and primaryBits and
 * secondaryBits hold the split data bits. When the content is empty and a fixed byte in 0 to 255
 * is set, a small rune symbol with only the bullseye and a mode message is drawn instead.
 */
using Neodynamic.WinControls.BarcodeProfessional;

internal class AztecCodeGenerator : BarcodeBase
{
    /// <summary>
    /// Percent used whenever SetErrorCorrectionPercent gets a value outside 1 to 99.
    /// </summary>
    private const int DefaultErrorCorrectionPercent = 23;
    /// <summary>
    /// Running height in drawing units; RenderModules adds moduleSize for each matrix row it walks.
    /// </summary>
    private double totalHeight;
    /// <summary>
    /// X position of the last module RenderModules visited, updated for every module whether it is
    /// dark or light.
    /// </summary>
    private double currentX;
    /// <summary>
    /// Side length of one square module in drawing units; every rectangle position in RenderModules
    /// is a multiple of it.
    /// </summary>
    private double moduleSize;
    /// <summary>
    /// Aztec Code symbol size parameters depending on the value of "Format" property
    /// </summary>	   
    private static readonly int[,] symbolSizes;
    /// <summary>
    /// Mapping of mode values
    /// </summary>	   
    private static readonly int[,] modeCharacters;
    /// <summary>
    /// Aztec Code format
    /// </summary>	   
    private AztecCodeFormat format;
    /// <summary>
    /// Characters array of encoded text
    /// </summary>	   
    private int[] encodedData;
    /// <summary>
    /// Matrix format
    /// </summary>	   
    private int symbolIndex;
    /// <summary>
    /// 2D array represeting the Aztec Code bit pattern
    /// </summary>	   
    private int[,] matrix;
    /// <summary>
    /// Bits of the data words split in two rows per layer
    /// </summary>	   
    private char[] primaryBits;
    /// <summary>
    /// Same length as primaryBits; entry k is the partner bit placed on the line just inside the
    /// one where primaryBits[k] goes.
    /// </summary>
    private char[] secondaryBits;
    /// <summary>
    /// System.Text.Encoding used to encode extended chars.
    /// </summary>	   
    private System.Text.Encoding encoding;
    /// <summary>
    /// If true tilde escape sequences are processed
    /// </summary>	   
    protected bool useEscapes = false;
    /// <summary>
    /// Share of the symbol set aside for check words; BuildMatrix divides by 100 minus this value,
    /// so the setter keeps it in 1 to 99.
    /// </summary>
    private int errorCorrectionPercent = DefaultErrorCorrectionPercent;
    /// <summary>
    /// Byte value for a rune symbol, or -1 for none; it is only used when the content is empty.
    /// </summary>
    private int fixedByte = -1;
    /// <summary>
    /// Maps a position in the EncodeText output list to the number from its ~7 escape, so
    /// EncodeHighLevel can write that number's digits after the marker 1002.
    /// </summary>
    protected System.Collections.Generic.Dictionary<int, int> eciValues = new System.Collections.Generic.Dictionary<int, int>();
    /// <summary>
    /// Name returned by GetCharsetName; it starts as the same resource string the constructor uses
    /// for the default encoding.
    /// </summary>
    private string charsetName = ResourceStrings.GetString(-1988564014);

    public AztecCodeGenerator()
    {
        moduleSize = 0.02;
        currentX = 0;
        // The default encoding turns each character into the byte values that EncodeText collects.
        encoding = System.Text.Encoding.GetEncoding(ResourceStrings.GetString(-1988564014));
    }

    public override bool IsDataValid()
    {
        // Always accepts; bad content is rejected later, by ResetShapes or by exceptions thrown
        // while encoding.
        return true;
    }

    /// <summary>
    /// Gets the X dimension (width) of one module.
    /// </summary>
    public double GetModuleSize()
    {
        return moduleSize;
    }

    /// <summary>
    /// Sets the X dimension (width) of one module.
    /// </summary>
    public void SetModuleSize(double value)
    {
        moduleSize = value;
    }

    /// <summary>
    /// Gets the percent of how much error correction data is created for.
    /// </summary>
    public int GetErrorCorrectionPercent()
    {
        return errorCorrectionPercent;
    }

    /// <summary>
    /// Sets the percent of how much error correction data is created for.
    /// </summary>
    public void SetErrorCorrectionPercent(int value)
    {
        // Out-of-range input falls back to 23 instead of throwing, so the divisor 100 - percent in
        // BuildMatrix stays between 1 and 99.
        if (value < 1 || value > 99)
            errorCorrectionPercent = DefaultErrorCorrectionPercent;
        else errorCorrectionPercent = value;
    }

    /// <summary>
    /// Gets the Aztec code format.
    /// </summary>
    public AztecCodeFormat GetFormat()
    {
        return format;
    }

    /// <summary>
    /// Sets the Aztec code format.
    /// </summary>
    public void SetFormat(AztecCodeFormat value)
    {
        format = value;
    }

    /// <summary>
    /// Gets the Aztec Code Rune Ordinal value.
    /// </summary>
    public int GetFixedByte()
    {
        return fixedByte;
    }

    /// <summary>
    /// Sets the Aztec Code Rune Ordinal value.
    /// </summary>
    public void SetFixedByte(int value)
    {
        // Any value outside 0 to 255 turns rune mode off by storing -1, which BuildMatrix and
        // ResetShapes test for.
        if (value < 0 || value > 255)
            fixedByte = -1;
        else fixedByte = value;
    }

    /// <summary>
    /// Gets the name of System.Text.Encoding used to encode extended chars.
    /// </summary>	    
    public string GetCharsetName()
    {
        return charsetName;
    }

    /// <summary>
    /// Sets the name or code page of System.Text.Encoding used to encode extended chars.
    /// </summary>	    
    public void SetCharsetName(string value)
    {
        // The name is stored as given, even when one of the fallbacks below ends up choosing a
        // different encoding.
        charsetName = value;
        try
        {
            // First tries the value as an encoding name; if that throws, tries it as a numeric
            // code page written in digits; if that also throws, returns to the default encoding.
            encoding = System.Text.Encoding.GetEncoding(value);
        }
        catch
        {
            try
            {
                encoding = System.Text.Encoding.GetEncoding(int.Parse(value));
            }
            catch
            {
                encoding = System.Text.Encoding.GetEncoding(ResourceStrings.GetString(-1988564014));
            }
        }
    }

    /// <summary>
    /// Gets whether tilde escape sequences are processed or not.
    /// </summary>	    
    public bool GetUseEscapes()
    {
        return useEscapes;
    }

    /// <summary>
    /// Sets whether tilde escape sequences are processed or not.
    /// </summary>	    
    public void SetUseEscapes(bool value)
    {
        useEscapes = value;
    }

    #region Utils
    protected void EncodeText(string data)
    {
        int parity = default;
        //Process escape sequences like: ~1, ~7 followed by six digits, ~d123, ~h2F and ~~

        //Empty data is only allowed when a fixed byte is set
        if (string.IsNullOrEmpty(data))
            if (fixedByte <= -1 || fixedByte > 255)
                throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

        //Process macro chars
        System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
        eciValues.Clear();

        // Each pass reads one character. Escape branches move i past the characters they consume,
        // so the loop's own i++ lands on the character after the escape. With empty content that
        // passed the check above, the loop does nothing and encodedData ends up empty.
        for (int i = 0, n = data.Length; i < n; i++)
        {
            if (useEscapes && data[i] == '~')
            {
                // A tilde as the last character has nothing after it and is encoded as a plain
                // character.
                if (i + 1 < n)
                {
                    if (data[i + 1] == '1')
                    {
                        list.Add(1001);
                        // Together with the loop's i++, this consumes both characters of ~1.
                        i++;
                    }
                    else if (data[i + 1] == '7')
                    {
                        // Needs six more characters, all digits. For example, ~7000026 stores the
                        // number 26 against the position of its 1002 marker.
                        if (i + 7 < n && IsDigit(data[i + 2]) && IsDigit(data[i + 3]) && IsDigit(data[i + 4]) && IsDigit(data[i + 5]) && IsDigit(data[i + 6]) && IsDigit(data[i + 7]))
                        {
                            try
                            {
                                parity = int.Parse(data.Substring(i + 2, 6));
                                list.Add(1002);
                                // eciValues is cleared at the start of each call, so positions
                                // from an earlier call on the same object do not collide.
                                eciValues.Add(list.Count - 1, parity);
                                // Moves i to the last digit; the loop's i++ then steps past the
                                // whole eight-character escape.
                                i += 7;
                            }
                            catch
                            {
                                throw new BarcodeException(14001, BarcodeException.Errors[14000] + ResourceStrings.GetString(-1988563893) + BarcodeException.Errors[14001]);
                            }
                        }
                        else throw new BarcodeException(14001, BarcodeException.Errors[14000] + ResourceStrings.GetString(-1988563893) + BarcodeException.Errors[14001]);

                    }
                    else if (data[i + 1] == 'd')
                    {
                        // Three decimal digits give one byte value, so ~d065 adds 65. byte.Parse
                        // throws above 255, as for ~d300, and that throw is reported as error
                        // 14002.
                        if (i + 4 < n && IsDigit(data[i + 2]) && IsDigit(data[i + 3]) && IsDigit(data[i + 4]))
                        {
                            try
                            {
                                list.Add(System.Convert.ToInt32(byte.Parse(data.Substring(i + 2, 3))));
                                i += 4;
                            }
                            catch
                            {
                                throw new BarcodeException(14002, BarcodeException.Errors[14000] + ResourceStrings.GetString(-1988563893) + BarcodeException.Errors[14002]);
                            }
                        }
                        else throw new BarcodeException(14002, BarcodeException.Errors[14000] + ResourceStrings.GetString(-1988563893) + BarcodeException.Errors[14002]);

                    }
                    else if (data[i + 1] == 'h')
                    {
                        // Two hex characters follow, so ~h2F adds 47. Non-hex characters make
                        // Convert.ToInt32 throw, and that throw is reported as error 14003.
                        if (i + 3 < n)
                        {
                            try
                            {
                                parity = System.Convert.ToInt32(data.Substring(i + 2, 2), 16);
                                if (parity <= 255)//max. valid hex ascii char
                                    list.Add(parity);
                                else throw new BarcodeException(14003, BarcodeException.Errors[14000] + ResourceStrings.GetString(-1988563893) + BarcodeException.Errors[14003]);
                                i += 3;
                            }
                            catch
                            {
                                throw new BarcodeException(14003, BarcodeException.Errors[14000] + ResourceStrings.GetString(-1988563893) + BarcodeException.Errors[14003]);
                            }
                        }
                        else throw new BarcodeException(14003, BarcodeException.Errors[14000] + ResourceStrings.GetString(-1988563893) + BarcodeException.Errors[14003]);
                    }
                    else if (data[i + 1] == '~')
                    {
                        // ~~ adds the tilde's own code, 126, by casting the char directly instead
                        // of running it through the encoding.
                        list.Add((byte)data[i + 1]);
                        i++;
                    }
                    else
                        list.AddRange(BarcodeHelpers.ToIntArray(encoding.GetBytes(data.Substring(i, 1))));
                }
                else list.AddRange(BarcodeHelpers.ToIntArray(encoding.GetBytes(data.Substring(i, 1))));
            }
            else list.AddRange(BarcodeHelpers.ToIntArray(encoding.GetBytes(data.Substring(i, 1))));
        }

        // Replaced on every call, so no values from earlier content are kept here.
        encodedData = list.ToArray();
    }

    /// <summary>
    /// Tests only the first character; a null or empty string counts as not a digit.
    /// </summary>
    protected bool IsDigit(string c)
    {
        if (c == null || c.Length == 0)
            return false;

        return IsDigit(c[0]);
    }

    /// <summary>
    /// Casting to byte keeps only the low eight bits of the char before the range test.
    /// </summary>
    protected bool IsDigit(char c)
    {
        return IsDigit((byte)c);
    }

    protected bool IsDigit(byte c)
    {
        // 48 to 57 are the ASCII codes of '0' to '9'.
        return c >= 48 && c <= 57;
    }
    #endregion

    /// <summary>
    /// Create an Aztec Code array representing the code pattern
    /// </summary>	 
    private void BuildMatrix()
    {
        // Normal path: encode the content, choose a symbol size, add check words and draw. The
        // else branch draws a rune when the content is empty.
        if (GetContent() != null && GetContent().Length > 0)
        {
            EncodeText(GetContent());
            // text holds one '0' or '1' character per bit.
            string text = EncodeHighLevel(encodedData);

            // Rows of symbolSizes are read as follows: column 0 is the layer count L, column 1 the
            // matrix side R, column 2 the total codeword count, column 3 the codeword size in
            // bits, and column 4 the capacity in bits.
            int wordSize;
            int stuffBit = 0;
            // Bits the data needs once the error-correction share is added. For example, 100 bits
            // at 23 percent gives ceil(10000 / 77) = 130.
            int paddedText = (int)System.Math.Ceiling(text.Length * 100.0 / (100.0 - errorCorrectionPercent));

            // Extra words of headroom, for example ceil(300 / 77) = 4 at 23 percent. In the
            // capacity test below this count is multiplied by the row's word size and added to
            // paddedText.
            int tryNo = (int)System.Math.Ceiling(300.0 / (100.0 - errorCorrectionPercent));

            //Basic format
            if (format == AztecCodeFormat.Auto)
                symbolIndex = 0;
            else symbolIndex = (int)(format) - 1;
            //Resize
            if (symbolSizes[symbolIndex, 4] < paddedText + tryNo * symbolSizes[symbolIndex, 3])
                if (format == AztecCodeFormat.Auto)
                    symbolIndex = FindSymbolIndex(symbolIndex, paddedText, tryNo);
                else symbolIndex = -1;

            // A fixed format that is too small gives -1 here and ends in a data overflow. With
            // Auto, FindSymbolIndex searches larger rows instead and throws the same exception
            // itself when none fits.
            if (symbolIndex == -1)
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);

            //Get word size
            wordSize = symbolSizes[symbolIndex, 3];
            // Bit-stuffs text into words of the chosen row's size; the word count it returns
            // becomes the data word count in the mode message.
            int[] encodedWords = SplitIntoWords(wordSize, text);

            int wordNo = encodedWords.Length;
            // Column 2 is the total number of codewords, so whatever the data words leave over
            // becomes check words, for example 40 - 28 = 12. The value is clamped at 0, so an
            // over-full size gets no check words.
            stuffBit = symbolSizes[symbolIndex, 2] - wordNo;
            if (stuffBit < 0)
                stuffBit = 0;

            // One slot longer than data plus check words. SplitBits reverses this array and skips
            // index 0, so this trailing slot is never placed.
            int[] codewords = new int[wordNo + stuffBit + 1];
            System.Array.Copy(encodedWords, codewords, wordNo);

            // Field value matching the word size; see GetPolynomial.
            int aux = GetPolynomial(wordSize);
            if (stuffBit > 0)
            {
                ReedSolomonEncoder stuffer = new ReedSolomonEncoder();
                stuffer.InitField(aux);
                // Generator for stuffBit check words; ComputeRemainder receives the array together
                // with the count of data words at its front.
                stuffer.BuildGenerator(stuffBit, 1);
                stuffer.ComputeRemainder(ref codewords, wordNo);
            }

            int R = symbolSizes[symbolIndex, 1];
            int L = symbolSizes[symbolIndex, 0];
            // The mode message records the layer count L and the data word count, in the compact
            // or full layout.
            string modeInfo = BuildModeMessage(L, wordNo, IsCompact());
            DrawSymbol(R, wordSize, IsCompact(), modeInfo, codewords);
            // Stores the format actually used by adding 1, the reverse of (int)format - 1 above,
            // so an Auto request reports a concrete size.
            GetProperties().Add(ResourceStrings.GetString(-1988563997), (AztecCodeFormat)(symbolIndex + 1));
        }
        else
        {
            //Rune
            if (fixedByte > -1 && fixedByte <= 255)
            {
                ReedSolomonEncoder e = new ReedSolomonEncoder();
                // Same field value that BuildModeMessage uses; here the words are 4-bit nibbles.
                e.InitField(19);

                // The rune byte is split into two 4-bit words, so 65 gives "01000001" and the
                // words 4 and 1. Five check words are then added, giving 7 words.
                string modeInfo = ToBinary(fixedByte, 8);
                int[] codewords = new int[8];
                codewords[0] = System.Convert.ToInt32(modeInfo.Substring(0, 4), 2);
                codewords[1] = System.Convert.ToInt32(modeInfo.Substring(4, 4), 2);
                e.BuildGenerator(5, 1);
                e.ComputeRemainder(ref codewords, 2);
                System.Text.StringBuilder aa = new System.Text.StringBuilder();
                for (int i = 0; i < 7; i++)
                {
                    // Each of the 7 words is XORed with 1010 before it is written, giving 28 bits,
                    // which PlaceModeBits lays out as 7 per side.
                    aa.Append(ToBinary(codewords[i] ^ 0xa, 4));
                }
                // A rune is an 11 by 11 compact symbol with the bullseye, orientation marks and
                // mode ring only. It has no data layers and no reference grid.
                int R = 11;
                //Create new array
                matrix = new int[R, R];
                DrawFinderPattern(R, true);
                DrawOrientationMarks(R, true);
                PlaceModeBits(aa.ToString(), R, true);
            }
        }
    }

    /// <summary>
    /// Fills a fresh R by R matrix in a fixed order. The reference grid overwrites the bullseye
    /// along the center row and column. PlaceModeBits and PlaceDataBits look for grid values 2 and
    /// 3 to step over those modules, so the grid must already be drawn when they run.
    /// </summary>
    private void DrawSymbol(int R, int wordSize, bool compact, string modeInfo, int[] codewords)
    {
        matrix = new int[R, R];
        //
        DrawFinderPattern(R, compact);
        DrawOrientationMarks(R, compact);
        DrawReferenceGrid(R, compact);
        PlaceModeBits(modeInfo, R, compact);
        PlaceDataBits(codewords, wordSize, R, compact);
    }

    /// <summary>
    /// Draw the "Bullseye" (or "Finder") pattern at the center of the matrix
    /// </summary>	
    /// <param name="R">Matrix length</param>	
    /// <param name="compact">Is Aztec compact code?</param>	
    private void DrawFinderPattern(int R, bool compact)
    {
        #region Orientation pattern
        //Outer square
        int outerRadius = 6;
        if (compact)
            outerRadius = 4;

        int i, j;

        // Matrix values are 0 for light and 1 for dark. The reference grid adds 2 for light and 3
        // for dark grid modules, and RenderModules draws 1 and 3 as dark.
        int center = (R - 1) / 2;
        int Color = 0;
        for (i = -outerRadius; i <= outerRadius; i++)
        {
            for (j = -outerRadius; j <= outerRadius; j++)
            {
                // The color depends only on the ring distance d = max(|i|, |j|). (d + 1) % 2 makes
                // the center (d = 0) dark, d = 1 light, and so on, and the outermost ring, at 6 or
                // 4, is dark in both forms.
                Color = (System.Math.Max(System.Math.Abs(i), System.Math.Abs(j)) + 1) % 2;
                matrix[i + center, j + center] = Color;
            }
        }
        #endregion
    }

    /// <summary>
    /// Draw the orientation marks around the finder pattern
    /// </summary>	
    /// <param name="R">Matrix length</param>	
    /// <param name="compact">Is Aztec compact code?</param>	
    private void DrawOrientationMarks(int R, bool compact)
    {
        int outerRadius = 6;
        if (compact)
            outerRadius = 4;

        int center = (R - 1) / 2;

        // The first index is x (column) and the second is y (row), because RenderModules draws
        // matrix[i, m] at x = i, y = m. These three lines set the corner module at (center - r -
        // 1, center - r - 1) and its two neighbors, just outside the outermost bullseye ring.
        matrix[-outerRadius - 1 + center, -outerRadius + center] = 1;
        matrix[-outerRadius - 1 + center, -outerRadius - 1 + center] = 1;
        matrix[-outerRadius + center, -outerRadius - 1 + center] = 1;

        // Three more marks on column x = center + r + 1: at the top corner, in the row below it,
        // and in row y = center + r next to the bottom corner.
        matrix[outerRadius + 1 + center, -outerRadius - 1 + center] = 1;
        matrix[outerRadius + 1 + center, outerRadius + center] = 1;
        matrix[outerRadius + 1 + center, -outerRadius + center] = 1;
    }

    /// <summary>
    /// Draw the data reference grid for full Aztec codes
    /// </summary>	
    private void DrawReferenceGrid(int R, bool compact)
    {
        // Compact symbols have no grid. Grid lines run every 16 modules out from the center row
        // and column in both directions, because C# also gives 0 for -16 % 16.
        if (!compact)
        {
            int center = (R - 1) / 2;
            for (int i = -center; i <= center; i++)
            {
                for (int j = -center; j <= center; j++)
                {
                    if (i % 16 == 0 || j % 16 == 0)
                    {
                        // Values alternate along each line: modules where i + j is even get 3
                        // (dark) and those where it is odd get 2 (light). The center is therefore
                        // dark, and along the center row and column this matches the bullseye
                        // colors being overwritten.
                        if ((i + j + 1) % 2 == 0)
                            matrix[i + center, j + center] = 2;
                        else matrix[i + center, j + center] = 3;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Place the mode message bits on the four sides around the finder pattern
    /// </summary>	    
    /// <param name="modeInfo">Mode message bits</param>	
    /// <param name="R">Matrix length</param>	
    /// <param name="compact">Is Aztec compact code?</param>		
    public void PlaceModeBits(string modeInfo, int R, bool compact)
    {
        // Writes the mode message in four equal runs, one per side of the ring just outside the
        // bullseye, going clockwise: top row left to right, right column top to bottom, bottom row
        // right to left, left column bottom to top. Each run starts one module in from its corner,
        // which leaves the corners to the orientation marks. In full symbols, a run that meets a
        // grid module shifts by one and stays shifted for the rest of that side.
        int x, y, radius;
        int center = (R - 1) / 2;
        radius = 6;
        if (compact)
            radius = 4;

        // 28 bits give 7 per side for compact symbols and runes; 40 bits give 10 per side for full
        // symbols.
        int sideLength = modeInfo.Length / 4;

        // For example, a compact symbol with R = 15 has center 7 and radius 4, so the top run is
        // row y = 2 with x from 4 to 10.
        x = center - (radius - 1);
        y = center - (radius + 1);
        for (int i = 0; i < sideLength; i++)
        {
            if (!compact && (matrix[x + i, y] == 2 || matrix[x + i, y] == 3))
                x++;
            matrix[x + i, y] = BitValue(modeInfo[i]);
        }

        x = center + radius + 1;
        y = center - (radius - 1);
        for (int i = 0; i < sideLength; i++)
        {
            if (!compact && (matrix[x, y + i] == 2 || matrix[x, y + i] == 3))
                y++;
            matrix[x, y + i] = BitValue(modeInfo[sideLength + i]);
        }

        y = center + radius + 1;
        x = center + (radius - 1);
        for (int i = 0; i < sideLength; i++)
        {
            if (!compact && (matrix[x - i, y] == 2 || matrix[x - i, y] == 3))
                x--;
            matrix[x - i, y] = BitValue(modeInfo[sideLength * 2 + i]);
        }

        y = center + (radius - 1);
        x = center - (radius + 1);
        for (int i = 0; i < sideLength; i++)
        {
            if (!compact && (matrix[x, y - i] == 2 || matrix[x, y - i] == 3))
                y--;
            matrix[x, y - i] = BitValue(modeInfo[sideLength * 3 + i]);
        }
    }

    /// <summary>
    /// Place the data words in layers around the center of the matrix
    /// </summary>	   
    private void PlaceDataBits(int[] codewords, int wordSize, int size, bool compact)
    {
        // Lays primaryBits and secondaryBits out layer by layer, starting just outside the mode
        // ring and moving two modules outward per layer. Each layer has four runs: along row
        // souths with x increasing, down column norths, back along row norths with x decreasing,
        // and up column easts. For each index k, primaryBits[k] goes on the outer line of the
        // two-module band and secondaryBits[k] on the inner line. In full symbols, writes skip
        // modules that hold grid values 2 and 3.
        int j, b, n, k, m, norths, souths, easts, wests, layer, minimalOffset, layerPadding;
        int center = (size - 1) / 2;

        int maxOffset = 6;
        if (compact)
            maxOffset = 4;

        #region Drawing data message
        //Create "Bit stuff" for each word from encoded data
        SplitBits(wordSize, codewords);

        if (primaryBits != null)
        {
            if (secondaryBits != null)
            {
                k = 0;
                layer = 1;

                wests = 0;
                wests = center - (maxOffset + 1);
                souths = 0;
                norths = 0;
                easts = 0;
                layerPadding = 0;

                while (k < primaryBits.Length)
                {
                    // Beyond layer 4 of a full symbol, the band is pushed outward by a count taken
                    // from the side length in column 1 of row layer + 3. For example, a side of 49
                    // gives (49 - 1) / 32 = 1.
                    if (!compact)
                        if (layer > 4)
                            layerPadding = (symbolSizes[layer + 3, 1] - 1) / 32;

                    // Outer row of this layer's top band: layer 1 sits at center - maxOffset - 3,
                    // and each further layer is two modules farther out.
                    souths = center - (maxOffset + 3) - (layer - 1) * 2 - layerPadding;

                    if (!compact)
                    {
                        // If the row just inside the outer line is a grid line, minimalOffset = 1
                        // moves the secondary bits one module farther in, past that line.
                        if (matrix[wests, souths + 1] == 2 || matrix[wests, souths + 1] == 3)
                            minimalOffset = 1;
                        else minimalOffset = 0;
                    }
                    else minimalOffset = 0;

                    // Stops once the band would leave the matrix.
                    if (wests < 0 || souths < 0)
                        break;

                    // norths mirrors souths about the center; both lie maxOffset + 1 + 2 * layer +
                    // layerPadding away from it.
                    norths = center + maxOffset + 1 + layer * 2 + layerPadding;
                    // The left column uses the same coordinate as the top row, so each band is
                    // square.
                    easts = souths;


                    for (n = wests; n <= norths; n++)
                    {
                        if (compact || matrix[n, souths] != 2 && matrix[n, souths] != 3)
                        {
                            matrix[n, souths] = BitValue(primaryBits[k]);
                            matrix[n, souths + 1 + minimalOffset] = BitValue(secondaryBits[k]);
                            k++;
                        }
                    }

                    // Starts two rows below the top band, or three past a grid line, so this run
                    // does not rewrite the corner modules the top run already filled.
                    for (b = easts + 2 + minimalOffset; b <= norths; b++)
                    {
                        if (compact || matrix[norths, b] != 2 && matrix[norths, b] != 3)
                        {
                            // Each run after the first stops as soon as every bit has been placed.
                            if (k >= primaryBits.Length)
                                break;

                            matrix[norths - 1 - minimalOffset, b] = BitValue(secondaryBits[k]);
                            matrix[norths, b] = BitValue(primaryBits[k]);
                            k++;
                        }
                    }

                    // Starts two short of norths for the same reason: the previous run already
                    // wrote the corner pair.
                    for (m = norths - 2 - minimalOffset; m >= easts; m--)
                    {
                        if (compact || matrix[m, norths] != 2 && matrix[m, norths] != 3)
                        {
                            if (k >= primaryBits.Length)
                                break;

                            matrix[m, norths] = BitValue(primaryBits[k]);
                            matrix[m, norths - 1 - minimalOffset] = BitValue(secondaryBits[k]);
                            k++;
                        }
                    }

                    for (j = norths - 2 - minimalOffset; j >= easts; j--)
                    {
                        if (compact || matrix[easts, j] != 2 && matrix[easts, j] != 3)
                        {
                            if (k >= primaryBits.Length)
                                break;

                            matrix[easts, j] = BitValue(primaryBits[k]);
                            matrix[easts + 1 + minimalOffset, j] = BitValue(secondaryBits[k]);
                            k++;
                        }
                    }
                    layer++;
                    // The next layer's start column moves two modules out, or three when the new
                    // column or the one inside it holds a grid value in row 0.
                    wests -= 2;
                    if ((matrix[wests, 0] == 2 || matrix[wests, 0] == 3) || (matrix[wests + 1, 0] == 2 || matrix[wests + 1, 0] == 3))
                        wests--;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Chooses the value passed to ReedSolomonEncoder.InitField for a word size: 301 for 8-bit,
    /// 1033 for 10-bit and 4201 for 12-bit words. Every other size, 6-bit included, keeps the
    /// default 67.
    /// </summary>
    private int GetPolynomial(int wordSize)
    {
        int Puncture = 67;
        switch (wordSize)
        {
            case 8://8-BitEncoder
                Puncture = 301;
                break;

            case 10://10-BitEncoder
                Puncture = 1033;
                break;

            case 12://12-BitEncoder
                Puncture = 4201;
                break;

            case 9://9-BitEncoder
            case 11://11-BitEncoder
                break;
        }
        return Puncture;
    }

    /// <summary>
    /// Check if the aztec code is compact.
    /// </summary>	
    private bool IsCompact()
    {
        // Even indices 0, 2, 4 and 6 of symbolSizes are the compact sizes; every other row is
        // treated as a full symbol.
        return symbolIndex == 0 || symbolIndex == 2 || symbolIndex == 4 || symbolIndex == 6;
    }

    /// <summary>
    /// Find the minimal aztec size from given parameters
    /// </summary>
    /// <param name="code">First symbol size to try</param>
    /// <param name="paddedText">Bits needed for the data</param>
    /// <param name="tryNo">Number of extra words needed</param>
    /// <returns>The index of the symbol size</returns>   
    private int FindSymbolIndex(int code, int paddedText, int tryNo)
    {
        // Searches forward from the starting row through row 35 and returns the first row whose
        // capacity in column 4 holds paddedText plus tryNo words of that row's word size.
        for (int i = code; i < 36; i++)
            if (symbolSizes[i, 4] >= paddedText + tryNo * symbolSizes[i, 3])
                return i;

        throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
    }

    /// <summary>
    /// Convert one character in digit-type to integer
    /// </summary>	   
    private int BitValue(char c)
    {
        // Any character other than '1', '0' included, maps to 0.
        if (c == '1')
            return 1;
        return 0;
    }

    /// <summary>
    /// Convert text to different layers of aztec encoding
    /// </summary>	   
    /// <param name="wordSize">Bits of each code word</param>
    /// <param name="text">Encoded text</param>
    /// <returns></returns>		
    private int[] SplitIntoWords(int wordSize, string text)
    {
        // Bit-stuffs the bit string into words of wordSize bits. Each word first takes m =
        // wordSize - 1 bits. If those bits are all 0, a '1' is added; if they are all 1, a '0' is
        // added; in both cases only m bits are consumed. Otherwise the next real bit completes the
        // word and wordSize bits are consumed. For example, with wordSize 6, input starting
        // "00000" gives the word "000001" and moves on by 5.
        int j;
        string padStr;
        System.Text.StringBuilder n = new System.Text.StringBuilder();
        int m = wordSize - 1;
        // oneStr holds m '0' characters and zeroStr holds m '1' characters; each m-bit chunk is
        // compared against both below.
        string oneStr = new string('0', m);
        string zeroStr = new string('1', m);
        n = new System.Text.StringBuilder();

        padStr = string.Empty;
        for (int i = 0; i < text.Length; )
        {
            // When i + m reaches the end of the text, the remaining tail is padded with '1'
            // characters and the loop ends.
            if (i + m < text.Length)
            {
                padStr = text.Substring(i, m);
            }
            else
            {
                padStr = text.Substring(i);
                //Check the last one
                bool Wo = true;
                for (j = 0; j < padStr.Length; j++)
                    if (padStr[j] == '0')
                    {
                        Wo = false;
                        break;
                    }

                // An all-ones tail such as "11" with wordSize 6 becomes "11111" plus '0', so the
                // last word is not all ones. Any other tail is only padded, so "101" becomes
                // "101111".
                if (Wo)
                {
                    n.Append(padStr.PadRight(wordSize - 1, '1'));
                    n.Append('0');
                    break;
                }
                else
                {
                    n.Append(padStr.PadRight(wordSize, '1'));
                    break;
                }
            }
            n.Append(padStr);
            if (padStr == oneStr)
            {
                n.Append('1');
                i += m;
                continue;
            }
            if (padStr == zeroStr)
            {
                n.Append('0');
                i += m;
                continue;
            }
            n.Append(text[i + m]);
            i += wordSize;
        }

        string word = n.ToString();

        // Every iteration appends exactly wordSize characters, so this division is exact.
        int words = word.Length / wordSize;
        int[] encodedWords = new int[words];
        words = 0;

        for (int i2 = 0; i2 < word.Length; i2 += wordSize)
        {
            encodedWords[words] = System.Convert.ToInt32(word.Substring(i2, wordSize), 2);
            words++;
        }
        return encodedWords;
    }

    /// <summary>
    /// Convert one code word to bit-stuff sets
    /// </summary>
    /// <param name="wordSize"></param>
    /// <param name="codewordWord"></param>
    private void SplitBits(int wordSize, int[] codewordWord)
    {
        //Change sequences of bits to reverse order
        System.Array.Reverse(codewordWord);

        #region Split the layer into two-layer enviroment    

        int j;
        int i;
        // Each word except the one at index 0 after the reversal yields wordSize / 2 primary and
        // wordSize / 2 secondary bits. Index 0 is the spare trailing slot that BuildMatrix
        // allocated. For example, 30 entries of 6-bit words give 29 * 3 = 87 bits in each array.
        int length = (codewordWord.Length - 1) * (wordSize / 2);
        primaryBits = new char[length];
        secondaryBits = new char[length];
        char[] x = null;
        char[] y = null;

        int m = 0;

        //Skip *first-word* because of bit-stuff
        //So it must be begin form the second word
        for (i = 1; i < codewordWord.Length; i++)
        {
            // DeinterleaveBits sends the bits at even positions to x and the bits at odd positions
            // to y, each stored back to front.
            DeinterleaveBits(ToBinary(codewordWord[i], wordSize), out x, out y);

            if ((x != null) && (y != null))
                for (j = 0; j < wordSize / 2; j++)
                {
                    primaryBits[m] = x[j];
                    secondaryBits[m] = y[j];
                    m++;
                }
        }
        #endregion
    }

    private void DeinterleaveBits(string wordStuff, out char[] x, out char[] y)
    {
        x = null;
        y = null;
        if ((wordStuff != null) && (wordStuff.Length > 0))
        {
            // For example, "101100" gives '1', '1', '0' from the even positions, stored back to
            // front as x = "011", and '0', '1', '0' from the odd positions, giving y = "010".
            int count = wordStuff.Length / 2;
            x = new char[count];
            y = new char[count];

            int j = count - 1;
            for (int i = 0; i < wordStuff.Length; i += 2)
            {
                x[j] = wordStuff[i];
                y[j] = wordStuff[i + 1];
                j--;
            }
        }
    }

    /// <summary>
    /// Encode the text based on Aztec encoding	
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>	
    private string EncodeHighLevel(int[] data)
    {
        // Converts the values from EncodeText into a bit string. nextMode is the currently latched
        // mode (1 to 5, starting at 1) and nearMode is the mode where the next value is found. A
        // value codable in the current mode is written directly. Otherwise a latch or shift
        // sequence to nearMode is written first, and values found in no mode are sent as a binary
        // run. Codes are 5 bits wide, except in mode 5, where they are 4.
        System.Text.StringBuilder text = new System.Text.StringBuilder();
        int nextMode = 1;
        int nearMode = -1;
        int punctChar = 0;
        int modeChar = 0;

        System.Collections.Generic.List<int> binaryText = null;
        // Marks a one-shot shift: the next code is written in nearMode's width, but nextMode stays
        // unchanged.
        bool uToL = false;
        for (int i = 0; i < data.Length; i++)
        {
            punctChar = data[i];
            modeChar = GetModeCode(punctChar, nextMode);
            // Direct hit: the value has a code in the current mode.
            if (modeChar >= 0)
            {
                text.Append(ToBinary(modeChar, GetModeBitCount(nextMode)));
            }
            else
            {
                // Markers 1001 and 1002 are always sent through mode 4.
                if (punctChar == 1001 || punctChar == 1002)
                    nearMode = 4;
                else nearMode = FindMode(punctChar);
                if (nearMode == -1)
                {
                    // Before a binary run, mode 4 exits with code 31 and mode 5 with the 4-bit
                    // code 14; other modes start the run directly.
                    if (nextMode == 4)
                        text.Append(ToBinary(31, 5));
                    else if (nextMode == 5)
                        text.Append(ToBinary(14, 4));

                    binaryText = new System.Collections.Generic.List<int>();
                    binaryText.Add(data[i]);
                    if (i + 1 < data.Length)
                    {
                        // Collects the following values into the same binary run until one belongs
                        // to a mode or is a marker. i advances with each value taken, so the outer
                        // loop resumes after the run.
                        for (int j = i + 1; j < data.Length; j++)
                        {
                            punctChar = data[j];
                            if (punctChar == 1001 || punctChar == 1002)
                                break;

                            nearMode = FindMode(punctChar);
                            if (nearMode != -1)
                                break;

                            binaryText.Add(data[j]);
                            i++;
                        }
                    }

                    text.Append(EncodeBinary(binaryText.ToArray()));
                    // After a run that had to leave mode 4 or 5, encoding continues in mode 1.
                    if (nextMode == 4 || nextMode == 5)
                        nextMode = 1;
                    continue;
                }
                // Code of the value in its target mode, written after the switch codes chosen
                // below.
                modeChar = GetModeCode(punctChar, nearMode);
                GetModeBitCount(nextMode);
                // Switch codes depend on the current mode. In mode 1, codes 28, 29 and 30 latch to
                // modes 2, 3 and 5, and code 0 shifts once to mode 4. For example, from mode 1 a
                // value found only in mode 3 writes 11101, then its 5-bit code, and later values
                // stay in mode 3.
                switch (nextMode)
                {
                    case 1:
                        switch (nearMode)
                        {
                            case 2:
                                text.Append(ToBinary(28, 5));
                                nextMode = nearMode;
                                break;

                            case 3:
                                text.Append(ToBinary(29, 5));
                                nextMode = nearMode;
                                break;

                            case 4:
                                text.Append(ToBinary(0, 5));
                                uToL = true;
                                break;

                            case 5:
                                text.Append(ToBinary(30, 5));
                                nextMode = nearMode;
                                break;
                        }
                        break;

                    case 2:
                        switch (nearMode)
                        {
                            // From mode 2, code 28 is a one-shot shift back to mode 1, not a
                            // latch.
                            case 1:
                                text.Append(ToBinary(28, 5));
                                uToL = true;
                                break;

                            case 3:
                                text.Append(ToBinary(29, 5));
                                nextMode = nearMode;
                                break;

                            case 4:
                                text.Append(ToBinary(0, 5));
                                uToL = true;
                                break;

                            case 5:
                                text.Append(ToBinary(30, 5));
                                nextMode = nearMode;
                                break;
                        }
                        break;

                    case 3:
                        switch (nearMode)
                        {
                            case 1:
                                text.Append(ToBinary(29, 5));
                                nextMode = nearMode;
                                break;

                            case 2:
                                text.Append(ToBinary(28, 5));
                                nextMode = nearMode;
                                break;

                            case 4:
                                if (punctChar == 1001 || punctChar == 1002)
                                {
                                    text.Append(ToBinary(0, 5));
                                    uToL = true;
                                    break;
                                }
                                // Mode 3 latches into mode 4 with code 30 for ordinary values, but
                                // markers use the one-shot shift 0 so mode 3 is kept.
                                text.Append(ToBinary(30, 5));
                                nextMode = nearMode;
                                break;

                            // Mode 3 has no direct latch to mode 5, so it goes through mode 1 with
                            // 29 and then to mode 5 with 30.
                            case 5:
                                text.Append(ToBinary(29, 5));
                                text.Append(ToBinary(30, 5));
                                nextMode = nearMode;
                                break;
                        }
                        break;

                    case 4:
                        switch (nearMode)
                        {
                            case 1:
                                // Leaving mode 4 always starts with 31, which returns to mode 1,
                                // followed where needed by the latch from mode 1.
                                text.Append(ToBinary(31, 5));
                                nextMode = nearMode;
                                break;

                            case 2:
                                text.Append(ToBinary(31, 5));
                                text.Append(ToBinary(28, 5));
                                nextMode = nearMode;
                                break;

                            case 3:
                                text.Append(ToBinary(31, 5));
                                text.Append(ToBinary(29, 5));
                                nextMode = nearMode;
                                break;

                            case 5:
                                text.Append(ToBinary(31, 5));
                                text.Append(ToBinary(30, 5));
                                nextMode = nearMode;
                                break;

                            case 4:
                                // Already in mode 4, whose 0 code is the FLG itself.
                                uToL = true;
                                break;
                        }
                        break;

                    case 5:
                        switch (nearMode)
                        {
                            case 1:
                                // Mode 5 codes are 4 bits wide: 14 returns to mode 1, and 0 shifts
                                // once into mode 4.
                                text.Append(ToBinary(14, 4));
                                nextMode = nearMode;
                                break;

                            case 2:
                                text.Append(ToBinary(14, 4));
                                text.Append(ToBinary(28, 5));
                                nextMode = nearMode;
                                break;

                            case 3:
                                text.Append(ToBinary(14, 4));
                                text.Append(ToBinary(29, 5));
                                nextMode = nearMode;
                                break;

                            case 4:
                                text.Append(ToBinary(0, 4));
                                uToL = true;
                                break;
                        }
                        break;
                }
                if (uToL)
                {
                    // After a shift, a 1001 marker writes a fixed bit sequence from resources. A
                    // 1002 marker writes another such sequence, then a 3-bit digit count, then
                    // each digit as the 4-bit value digit + 2. For example, ECI 26 gives the count
                    // "010" followed by 4 and 8 as "0100" and "1000". The lookup eciValues[i]
                    // works because i indexes the same list whose positions EncodeText recorded.
                    if (punctChar == 1001 && nearMode == 4)
                        text.Append(ResourceStrings.GetString(-1988563979));
                    else if (punctChar == 1002 && nearMode == 4)
                    {
                        text.Append(ResourceStrings.GetString(-1988564092));
                        text.Append(ToBinary(CountDigits(eciValues[i]), 3));
                        string parity = eciValues[i].ToString();
                        for (int p = 0; p < parity.Length; p++)
                            text.Append(ToBinary(parity[p] - 48 + 2, 4));
                    }
                    else text.Append(ToBinary(modeChar, GetModeBitCount(nearMode)));
                    // Clears the shift so the next value is checked against nextMode again.
                    uToL = false;
                }
                else text.Append(ToBinary(modeChar, GetModeBitCount(nextMode)));
            }
        }
        return text.ToString();
    }

    /// <summary>
    /// Number of bits of a code word in the given mode
    /// </summary>	   
    private int GetModeBitCount(int nextMode)
    {
        // Mode 5 codes are 4 bits wide; every other mode uses 5.
        if (nextMode == 5)
            return 4;
        return 5;
    }

    /// <summary>
    /// Find the mode that holds the given char
    /// </summary>
    /// <param name="utf8"></param>
    /// <returns></returns>		
    private int FindMode(int utf8)
    {
        // Scans row by row and checks modes 1 to 5 within each row. A value present in several
        // modes therefore gets the mode from the earliest row; lower mode numbers win only within
        // the same row. -1 means no mode holds the value.
        for (int i = 0; i <= 31; i++)
        {
            if (modeCharacters[i, 1] == utf8)
                return 1;
            if (modeCharacters[i, 2] == utf8)
                return 2;
            if (modeCharacters[i, 3] == utf8)
                return 3;
            if (modeCharacters[i, 4] == utf8)
                return 4;
            if (modeCharacters[i, 5] == utf8)
                return 5;
        }
        return -1;
    }

    /// <summary>
    /// Get the code of given char in the given mode
    /// </summary>	 
    /// <param name="codeChar"></param>
    /// <param name="mode"></param>
    /// <returns></returns>		
    private int GetModeCode(int codeChar, int mode)
    {
        // Column 0 holds the code for each of the 32 rows; -1 means the value is not in the given
        // mode's column.
        for (int i = 0; i <= 31; i++)
        {
            if (modeCharacters[i, mode] == codeChar)
                return modeCharacters[i, 0];
        }
        return -1;
    }

    /// <summary>
    /// Compose binary data for encoding. A "[Binary Switch]" is written right before the bytes,
    /// followed by a 5 bit length, or a zero and an 11 bit length for more than 31 bytes.
    /// </summary>	
    /// <param name="binaryText"></param>
    /// <returns>Returns encoded data</returns>		
    private string EncodeBinary(int[] binaryText)
    {
        System.Text.StringBuilder osFunctionCharacter = new System.Text.StringBuilder();
        osFunctionCharacter.Append(ToBinary(31, 5));
        int Length = binaryText.Length;
        if (Length <= 31)
        {
            osFunctionCharacter.Append(ToBinary(Length, 5));
        }
        else
        {
            // For example, 40 bytes give 11111, then 00000, then 9 in 11 bits, so the long length
            // field counts the bytes beyond 31; 320 data bits follow.
            osFunctionCharacter.Append(ToBinary(0, 5));
            osFunctionCharacter.Append(ToBinary(Length - 31, 11));
        }
        for (int i = 0; i < Length; i++)
        {
            osFunctionCharacter.Append(ToBinary(binaryText[i], 8));
        }
        return osFunctionCharacter.ToString();
    }

    private string ToBinary(int c, int len)
    {
        // Pads on the left to len bits but never cuts longer values; for example, ToBinary(5, 4)
        // is "0101".
        return System.Convert.ToString(c, 2).PadLeft(len, '0');
    }

    /// <summary>
    /// Generate mode messager
    /// </summary>	  
    /// <param name="L"></param>
    /// <param name="wordNo"></param>
    /// <param name="compact"></param>
    /// <returns></returns>
    private string BuildModeMessage(int L, int wordNo, bool compact)
    {
        //----------------------------------------------
        //Community Mode Message for compact symbols
        //    Layers  2 Bits
        //    Data Codewords  6 Bits
        //    RS Codewords  5 Bits (3 version)

        //Full Mode Message for full symbols
        //    Layers  5 Bits
        //    Data Codewords  11 Bits
        //    RS Codewords  6 Bits (4 version)
        //-----------------------------------------------
        System.Text.StringBuilder encoded = new System.Text.StringBuilder();
        int[] messageError = null;

        //Encode mode message		
        ReedSolomonEncoder messageEncoder = new ReedSolomonEncoder();
        // Mode message words are 4 bits wide, and the same field value 19 serves the compact, full
        // and rune forms.
        messageEncoder.InitField(19);

        if (compact)
        {
            // Rune case, built the same way as the rune path in BuildMatrix, with each word XORed
            // with 1010.
            if ((GetContent() == null || GetContent().Length == 0) && fixedByte > -1 && fixedByte <= 255)
            {
                string runeModeInfo = ToBinary(fixedByte, 8);
                messageError = new int[8];

                messageError[0] = System.Convert.ToInt32(runeModeInfo.Substring(0, 4), 2);
                messageError[1] = System.Convert.ToInt32(runeModeInfo.Substring(4, 4), 2);
                messageEncoder.BuildGenerator(5, 1);
                messageEncoder.ComputeRemainder(ref messageError, 2);

                for (int m = 0; m < 7; m++)
                {
                    encoded.Append(ToBinary(messageError[m] ^ 0xA, 4));
                }
            }
            else
            {
                //Encode mode message for each element				
                string smallSymbolEncoding = ToBinary(L - 1, 2) + ToBinary(wordNo - 1, 6);
                // For example, L = 2 with 10 data words gives "01" + "001001" = "01001001", split
                // into the words 4 and 9. Five check words bring the total to 7 words, or 28 bits.
                // The array has one slot more than the loop writes.
                messageError = new int[8];

                messageError[0] = System.Convert.ToInt32(smallSymbolEncoding.Substring(0, 4), 2);
                messageError[1] = System.Convert.ToInt32(smallSymbolEncoding.Substring(4, 4), 2);
                messageEncoder.BuildGenerator(5, 1);
                messageEncoder.ComputeRemainder(ref messageError, 2);

                for (int m2 = 0; m2 < 7; m2++)
                {
                    encoded.Append(ToBinary(messageError[m2], 4));
                }
            }
        }
        else
        {
            //Encode mode message for each element						
            string fullSymbolEncoding = ToBinary(L - 1, 5) + ToBinary(wordNo - 1, 11);
            // Full form: 5 + 11 = 16 bits in four words, plus 6 check words, for 10 words or 40
            // bits. The array again has one slot more than the loop writes.
            messageError = new int[11];

            messageError[0] = System.Convert.ToInt32(fullSymbolEncoding.Substring(0, 4), 2);
            messageError[1] = System.Convert.ToInt32(fullSymbolEncoding.Substring(4, 4), 2);
            messageError[2] = System.Convert.ToInt32(fullSymbolEncoding.Substring(8, 4), 2);
            messageError[3] = System.Convert.ToInt32(fullSymbolEncoding.Substring(12, 4), 2);

            messageEncoder.BuildGenerator(6, 1);
            messageEncoder.ComputeRemainder(ref messageError, 4);

            for (int k = 0; k < 10; k++)
            {
                encoded.Append(ToBinary(messageError[k], 4));
            }
        }
        return encoded.ToString();
    }

    /// <summary>
    /// Count the decimal digits of the given value
    /// </summary>	   
    /// <param name="n"></param>
    /// <returns></returns>		
    private int CountDigits(int n)
    {
        // Used for ECI numbers, which EncodeText limits to six digits, so 6 is the largest count;
        // 0 counts as one digit.
        if (n <= 9)
            return 1;
        if (n <= 99)
            return 2;
        if (n <= 999)
            return 3;
        if (n <= 9999)
            return 4;
        if (n <= 99999)
            return 5;
        return 6;
    }

    internal override void ResetShapes()
    {
        //Empty data is only allowed when a fixed byte is set
        if (GetContent() == null || GetContent().Length == 0 && (fixedByte <= -1 || fixedByte > 255))
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

        // Null content always throws above; empty content passes only with a rune byte in 0 to
        // 255. The base reset runs before RenderModules adds the new shapes.
        base.ResetShapes();
        RenderModules();
    }

    protected virtual void RenderModules()
    {
        int j, k;
        double left = 0, top = 0;
        // Rebuilds matrix from the current settings on every call.
        BuildMatrix();

        if (matrix != null)
        {
            int colorFlag = 0;
            int i, m, bottom, north, na;
            int x0 = matrix.GetLength(0);
            int y0 = matrix.GetLength(1);
            #region Draw Aztec Code
            // With a quiet zone value of 0, each dark module (value 1 or 3) becomes one moduleSize
            // square at x = i, y = m in module units.
            if (GetQuietZone() == 0)
            {
                for (m = 0; m < x0; m++)
                {
                    for (i = 0; i < y0; i++)
                    {
                        colorFlag = matrix[i, m];
                        if (colorFlag == 1 || colorFlag == 3)
                        {
                            AddRectangle(left + moduleSize * (i), top + moduleSize * (m), moduleSize);
                        }
                        currentX = left + moduleSize * (i);
                    }
                    totalHeight += moduleSize;
                }
            }
            else
            {
                // With a nonzero GetQuietZone() value, everything moves down by that amount, and
                // each dark module's rectangle is widened or lengthened by it depending on its
                // neighbors.
                top += GetQuietZone();
                bottom = 0;
                north = 0;

                for (k = 0; k < x0; k++)
                {
                    for (j = 0; j < y0; j++)
                    {
                        // Neighbors read below: bottom is the module one row up (k - 1), north the
                        // module one column to the right (j + 1), and na the module diagonally up
                        // and to the right. Neighbors outside the matrix count as 0.
                        colorFlag = matrix[j, k];
                        if (colorFlag == 1 || colorFlag == 3)
                        {
                            //Square	
                            if (k > 0)
                                bottom = matrix[j, k - 1];
                            else bottom = 0;

                            if (j < y0 - 1)
                                north = matrix[j + 1, k];
                            else north = 0;

                            if (k > 0 && j < y0 - 1)
                                na = matrix[j + 1, k - 1];
                            else na = 0;

                            // Both neighbors are empty: the rectangle starts GetQuietZone() higher
                            // and gains that amount in both width and height.
                            if (bottom == 0 && north == 0)
                            {
                                Shapes.GetBars().Add(new BarRectangle2(left + moduleSize * j, top + moduleSize * k - GetQuietZone(), moduleSize + GetQuietZone(), moduleSize + GetQuietZone()));
                            }
                            else if (bottom == 0 && north != 0)
                            {
                                Shapes.GetBars().Add(new BarRectangle2(left + moduleSize * j, top + moduleSize * k - GetQuietZone(), moduleSize, moduleSize + GetQuietZone()));
                            }
                            else if (bottom != 0 && north == 0)
                            {
                                Shapes.GetBars().Add(new BarRectangle2(left + moduleSize * j, top + moduleSize * k, moduleSize + GetQuietZone(), moduleSize));
                            }
                            else if (na == 0)
                            {
                                // Both neighbors are filled but the diagonal is empty: a rectangle
                                // extended to the right, plus a strip of width |GetQuietZone()|
                                // beside it reaching upward.
                                Shapes.GetBars().Add(new BarRectangle2(left + moduleSize * j, top + moduleSize * k, moduleSize + GetQuietZone(), moduleSize));
                                Shapes.GetBars().Add(new BarRectangle2((left + moduleSize * j) + moduleSize + GetQuietZone(), top + moduleSize * k - GetQuietZone(), System.Math.Abs(GetQuietZone()), moduleSize + GetQuietZone()));
                            }
                            else
                            {
                                // All three neighbors are filled: a plain module-sized square.
                                Shapes.GetBars().Add(new BarRectangle2(left + moduleSize * j, top + moduleSize * k, moduleSize, moduleSize));
                            }
                        }
                        currentX = left + moduleSize * (j);
                    }
                    totalHeight += moduleSize;
                }
            }
            #endregion
        }
    }
}
