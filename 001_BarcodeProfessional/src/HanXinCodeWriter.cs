/*
 * Turns the control's text content into a Han Xin Code module matrix and then into the bar
 * rectangles that draw its dark modules. ResetShapes drives everything through DrawModules, which
 * calls BuildMatrix. BuildMatrix runs EncodeInput to turn the text into byte and ECI codes, then
 * BuildBitStream to pick a mode for each byte and pack the segments into bits. It then chooses a
 * version, pads to capacity, adds Reed-Solomon codewords per block, interleaves them, lays out
 * finder, format and alignment patterns, places the data, masks it and writes the format
 * information. The shared Modules array holds a small integer code per module, and IsDataBit reads
 * those codes to decide what gets drawn as dark.
 */
using Neodynamic.WinControls.BarcodeProfessional;
/// <summary>
/// Encodes text into a Han Xin Code symbol and builds the rectangles of its dark modules.
/// </summary>
internal sealed class HanXinCodeWriter : BarcodeBase
{
    /// <summary>
    /// Data codeword capacity indexed by version number. BuildMatrix scans it from index 1 upward
    /// to find the smallest version that fits, and uses the chosen version's entry as the target
    /// for zero padding.
    /// </summary>
    private static readonly int[] CodewordCapacities;
    /// <summary>
    /// Block layouts, four per version, picked with index (version - 1) * 4 + error correction
    /// level. Each array holds triples: block count, data codewords per block, and error correction
    /// codewords per block.
    /// </summary>
    private static readonly int[][] BlockStructures;
    /// <summary>
    /// Alignment settings for versions 4 and up, three values per version starting at index
    /// (version - 4) * 3: the width of the first run, the spacing, and the count of interior lines.
    /// </summary>
    private static readonly int[] AlignmentParameters;
    /// <summary>
    /// Codewords of all blocks, data followed by parity, after reordering into 13 columns.
    /// CodewordsToBinary turns them into the bit string that is placed into the matrix.
    /// </summary>
    protected System.Collections.Generic.List<int> InterleavedCodewords;
    /// <summary>
    /// Set together with Rows to the module count of the chosen version, so the matrix is always
    /// square.
    /// </summary>
    protected int Columns;
    protected int Rows;
    /// <summary>
    /// Row-major module codes at index row * Columns + col. Built here: 0 empty or light data, 1
    /// dark data, 2 and 3 light and dark finder, 4 and 5 light and dark alignment, 64 and 65 light
    /// and dark format. IsDataBit decides which codes are drawn.
    /// </summary>
    protected int[] Modules;
    /// <summary>
    /// Output of EncodeInput: byte values 0 to 255 from the text encoding, plus negative entries of
    /// the form -(ECI + 1) for ECI escapes.
    /// </summary>
    protected int[] TextCodes;
    /// <summary>
    /// Total drawn height, grown by one ModuleSize per matrix row in DrawModules.
    /// </summary>
    private double barcodeHeight;
    private Neodynamic.WinControls.BarcodeProfessional.HanXinCodeEncoding dataEncoding;
    private Neodynamic.WinControls.BarcodeProfessional.HanXinCodeVersion version;
    /// <summary>
    /// When true, EncodeInput replaces tilde sequences with raw byte values or ECI markers.
    /// </summary>
    protected bool UseEscapes;
    /// <summary>
    /// Set from the version setting at the start of each build. A value of 0 asks BuildMatrix to
    /// pick the smallest fitting version, and is then replaced by that version.
    /// </summary>
    protected int RequestedVersion = -1;
    /// <summary>
    /// Data codewords for the symbol: the bytes of the bit stream followed by zeros up to the
    /// version's capacity. Cleared on each build.
    /// </summary>
    protected System.Collections.Generic.List<int> CodewordList = new System.Collections.Generic.List<int>();
    protected System.Text.Encoding TextEncoding = System.Text.Encoding.GetEncoding(ResourceStrings.GetString(-1988564014));
    /// <summary>
    /// Keeps the name exactly as passed to SetEncodingName, even when a fallback encoding was
    /// chosen.
    /// </summary>
    protected string EncodingLabel = ResourceStrings.GetString(-1988564014);
    protected double ModuleSize = 0.02;
    protected Neodynamic.WinControls.BarcodeProfessional.HanXinCodeErrorCorrectionLevel ErrorCorrection = Neodynamic.WinControls.BarcodeProfessional.HanXinCodeErrorCorrectionLevel.L2;
    /// <summary>
    /// Parallel to bitValues: entry n gives how many bits value n occupies in the stream. Both
    /// lists are cleared at the start of BuildBitStream and read back at its end.
    /// </summary>
    private System.Collections.Generic.List<int> bitLengths = new System.Collections.Generic.List<int>();
    private System.Collections.Generic.List<int> bitValues = new System.Collections.Generic.List<int>();

    /// <summary>
    /// Initializes a new instance of the HanXinCodeWriter class.
    /// </summary>
    public HanXinCodeWriter()
    {
    }

    /// <summary>
    /// Gets the Encoding to be used when converting text into binary.
    /// </summary>
    public string GetEncodingName()
    {
        return EncodingLabel;
    }

    /// <summary>
    /// Sets the Encoding to be used when converting text into binary.
    /// </summary>
    public void SetEncodingName(string name)
    {
        // The label is stored before any lookup, so GetEncodingName returns the caller's text
        // whether or not it resolved.
        EncodingLabel = name;
        // Tries the argument as an encoding name, then as a numeric code page such as "936", then
        // falls back to the default encoding, so no lookup error escapes this method.
        try
        {
            TextEncoding = System.Text.Encoding.GetEncoding(name);
        }
        catch
        {
            try
            {
                TextEncoding = System.Text.Encoding.GetEncoding(int.Parse(name));
            }
            catch
            {
                TextEncoding = System.Text.Encoding.GetEncoding(ResourceStrings.GetString(-1988564014));
            }
        }
    }

    /// <summary>
    /// Gets the module size for rendering the barcode
    /// </summary>
    public double GetModuleSize()
    {
        return ModuleSize;
    }

    /// <summary>
    /// Sets the module size for rendering the barcode
    /// </summary>
    public void SetModuleSize(double size)
    {
        ModuleSize = size;
    }

    /// <summary>
    /// Gets the encoding mode to be used for creating the barcode.
    /// </summary>
    public Neodynamic.WinControls.BarcodeProfessional.HanXinCodeEncoding GetDataEncoding()
    {
        return dataEncoding;
    }

    /// <summary>
    /// Sets the encoding mode to be used for creating the barcode.
    /// </summary>
    public void SetDataEncoding(Neodynamic.WinControls.BarcodeProfessional.HanXinCodeEncoding encoding)
    {
        dataEncoding = encoding;
    }

    /// <summary>
    /// Gets the version to generate as a HanXin Code.
    /// </summary>
    public Neodynamic.WinControls.BarcodeProfessional.HanXinCodeVersion GetVersion()
    {
        return version;
    }

    /// <summary>
    /// Sets the version to generate as a HanXin Code.
    /// </summary>
    public void SetVersion(Neodynamic.WinControls.BarcodeProfessional.HanXinCodeVersion value)
    {
        version = value;
    }

    /// <summary>
    /// Gets the error correction level.
    /// </summary>
    public Neodynamic.WinControls.BarcodeProfessional.HanXinCodeErrorCorrectionLevel GetErrorCorrectionLevel()
    {
        return ErrorCorrection;
    }

    /// <summary>
    /// Sets the error correction level.
    /// </summary>
    public void SetErrorCorrectionLevel(Neodynamic.WinControls.BarcodeProfessional.HanXinCodeErrorCorrectionLevel level)
    {
        ErrorCorrection = level;
    }

    /// <summary>
    /// Gets if the encoder will process tildes in the text as part of ECI escape designators.
    /// </summary>
    public bool GetUseEscapes()
    {
        return UseEscapes;
    }

    /// <summary>
    /// Sets if the encoder will process tildes in the text as part of ECI escape designators.
    /// </summary>
    public void SetUseEscapes(bool value)
    {
        UseEscapes = value;
    }

    /// <summary>
    /// Indicates if barcode is 2D
    /// </summary>
    public override bool IsDataValid()
    {
        // No up-front check is made; content problems surface while building, where EncodeInput,
        // BuildBitStream and BuildMatrix throw.
        return true;
    }

    /// <summary>
    /// Preprocesses data string. Dealing with ECI escape designators.
    /// </summary>
    protected void EncodeInput(string text)
    {
        int hexValue = default, eciValue = default;
        // Null or empty text leaves TextCodes as it was; ResetShapes rejects empty content before
        // this point is reached.
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        int i;
        System.Collections.Generic.List<int> codes;
        int length;
        // With escapes on, each character is converted separately so raw codes from escape
        // sequences can sit between the encoded characters.
        if (GetUseEscapes())
        {
            codes = new System.Collections.Generic.List<int>();
            for (length = text.Length, i = 0; i < length; i++)
            {
                if (UseEscapes && text[i] == '~')
                {
                    if (i + 1 < length)
                    {
                        // ~d must be followed by exactly three digits, giving one raw byte;
                        // "~d065" adds 65 and the loop skips the four characters after the tilde.
                        // Fewer digits, or a value above 255, which byte.Parse rejects, throws
                        // error 14002.
                        if (text[i + 1] == 'd' || text[i + 1] == 'D')
                        {
                            if (i + 4 < length && IsDigit(text[i + 2]) && IsDigit(text[i + 3]) && IsDigit(text[i + 4]))
                            {
                                try
                                {
                                    // byte.Parse limits the result to 0–255.
                                    codes.Add(byte.Parse(text.Substring(i + 2, 3)));
                                    i += 4;
                                    continue;
                                }
                                catch
                                {
                                    throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(14002, Neodynamic.WinControls.BarcodeProfessional.BarcodeException.Errors[14000] + ResourceStrings.GetString(-1988563893) + Neodynamic.WinControls.BarcodeProfessional.BarcodeException.Errors[14002]);
                                }
                            }
                            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(14002, Neodynamic.WinControls.BarcodeProfessional.BarcodeException.Errors[14000] + ResourceStrings.GetString(-1988563893) + Neodynamic.WinControls.BarcodeProfessional.BarcodeException.Errors[14002]);
                        }
                        // ~h must be followed by two hex characters, giving one byte; "~h41" adds
                        // 65. Non-hex text makes the conversion throw, and that is reported as
                        // error 14003, as is a missing second character.
                        if (text[i + 1] == 'h' || text[i + 1] == 'H')
                        {
                            if (i + 3 < length)
                            {
                                try
                                {
                                    hexValue = System.Convert.ToInt32(text.Substring(i + 2, 2), 16);
                                    if (hexValue > 255)
                                    {
                                        throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(14003, Neodynamic.WinControls.BarcodeProfessional.BarcodeException.Errors[14000] + ResourceStrings.GetString(-1988563893) + Neodynamic.WinControls.BarcodeProfessional.BarcodeException.Errors[14003]);
                                    }
                                    codes.Add(hexValue);
                                    i += 3;
                                    continue;
                                }
                                catch
                                {
                                    throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(14003, Neodynamic.WinControls.BarcodeProfessional.BarcodeException.Errors[14000] + ResourceStrings.GetString(-1988563893) + Neodynamic.WinControls.BarcodeProfessional.BarcodeException.Errors[14003]);
                                }
                            }
                            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(14003, Neodynamic.WinControls.BarcodeProfessional.BarcodeException.Errors[14000] + ResourceStrings.GetString(-1988563893) + Neodynamic.WinControls.BarcodeProfessional.BarcodeException.Errors[14003]);
                        }
                        // A doubled tilde adds a single tilde code, 126, and the second tilde is
                        // consumed so it is not read as the start of a new escape.
                        if (text[i + 1] == '~')
                        {
                            codes.Add(text[i + 1]);
                            i++;
                        }
                        else
                        {
                            // ~e with six digits is an ECI designator. It is stored as -(value +
                            // 1), so ECI 0 becomes -1 and can never be mistaken for byte 0;
                            // "~e000003" adds -4. Fewer than six digits throws error 14001.
                            if (text[i + 1] == 'e' || text[i + 1] == 'E')
                            {
                                if (i + 7 < length && IsDigit(text[i + 2]) && IsDigit(text[i + 3]) && IsDigit(text[i + 4]) && IsDigit(text[i + 5]) && IsDigit(text[i + 6]) && IsDigit(text[i + 7]))
                                {
                                    try
                                    {
                                        eciValue = int.Parse(text.Substring(i + 2, 6));
                                        codes.Add(-(eciValue + 1));
                                        i += 7;
                                        continue;
                                    }
                                    catch
                                    {
                                        throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(14001, Neodynamic.WinControls.BarcodeProfessional.BarcodeException.Errors[14000] + ResourceStrings.GetString(-1988563893) + Neodynamic.WinControls.BarcodeProfessional.BarcodeException.Errors[14001]);
                                    }
                                }
                                throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(14001, Neodynamic.WinControls.BarcodeProfessional.BarcodeException.Errors[14000] + ResourceStrings.GetString(-1988563893) + Neodynamic.WinControls.BarcodeProfessional.BarcodeException.Errors[14001]);
                            }
                            // A tilde followed by any other character is encoded as ordinary text,
                            // and the following character is handled on the next loop pass.
                            codes.AddRange(BarcodeHelpers.ToIntArray(TextEncoding.GetBytes(text.Substring(i, 1))));
                        }
                    }
                    else
                    {
                        // A tilde at the very end of the text is encoded as ordinary text.
                        codes.AddRange(BarcodeHelpers.ToIntArray(TextEncoding.GetBytes(text.Substring(i, 1))));
                    }
                }
                else
                {
                    codes.AddRange(BarcodeHelpers.ToIntArray(TextEncoding.GetBytes(text.Substring(i, 1))));
                }
            }
            TextCodes = codes.ToArray();
            return;
        }
        // Without escapes the whole text is encoded in one call and each byte is copied into
        // TextCodes unchanged.
        int j;
        byte[] bytes = TextEncoding.GetBytes(text);
        TextCodes = new int[bytes.Length];
        for (j = 0; j < bytes.Length; j++)
        {
            TextCodes[j] = bytes[j];
        }
    }

    /// <summary>
    /// True if c is a digit
    /// </summary>
    private bool IsDigit(char c)
    {
        // The cast to byte keeps only the char's low eight bits, which are then compared with the
        // ASCII digit range.
        return IsDigit((byte)c);
    }

    /// <summary>
    /// True if value is a digit
    /// </summary>
    private bool IsDigit(byte value)
    {
        // 48 to 57 are the codes of '0' to '9'.
        if (value < 48)
        {
            return false;
        }
        return value <= 57;
    }

    /// <summary>
    /// True if value is a digit
    /// </summary>
    private bool IsNumeric(int value)
    {
        // Same range as IsDigit but on int codes, so the negative ECI markers in TextCodes are
        // never treated as digits.
        if (value < 48)
        {
            return false;
        }
        return value <= 57;
    }

    /// <summary>
    /// Check if the byte pair belongs to the first region of Chinese characters.
    /// </summary>
    private bool IsRegion1Pair(int first, int second)
    {
        // Accepts lead 176–215 with trail 161–254, lead 161–163 with trail 161–254, or lead 168
        // with trail 161–192. These are exactly the three ranges that the region 1 numbering in
        // BuildBitStream handles.
        if (first >= 176 && first <= 215 && second >= 161 && second <= 254)
        {
            return true;
        }
        if (first < 161 || first > 163 || second < 161 || second > 254)
        {
            return first == 168 && second >= 161 && !(second > 192);
        }
        return true;
    }

    /// <summary>
    /// Check if the byte pair belongs to the second region of Chinese characters.
    /// </summary>
    private bool IsRegion2Pair(int first, int second)
    {
        // Lead 216–247 with trail 161–254, the only range the region 2 numbering in BuildBitStream
        // handles.
        if (first < 216 || first > 247 || second < 161)
        {
            return false;
        }
        return second <= 254;
    }

    /// <summary>
    /// Check if the byte pair is a two byte GB18030 character.
    /// </summary>
    private bool IsTwoByteGB18030(int first, int second)
    {
        // Lead 129–254 with trail 64–126 or 128–254; trail 127 and trails below 64 are rejected.
        if (first < 129 || first > 254)
        {
            return false;
        }
        if (second >= 64 && second <= 126)
        {
            return true;
        }
        if (second >= 128)
        {
            return second <= 254;
        }
        return false;
    }

    /// <summary>
    /// Check if the four bytes are a four byte GB18030 character.
    /// </summary>
    private bool IsFourByteGB18030(int first, int second, int third, int fourth)
    {
        // The pattern is lead 129–254, digit byte 48–57, byte 129–254, digit byte 48–57; for
        // example 129, 49, 130, 50 passes.
        if (first < 129 || first > 254 || second < 48)
        {
            return false;
        }
        if (second <= 57 && third >= 129 && third <= 254 && fourth >= 48)
        {
            return fourth <= 57;
        }
        return false;
    }

    /// <summary>
    /// Check if the value is a digit or a Latin letter.
    /// </summary>
    private bool IsTextSet1(int value)
    {
        // The 62 values accepted here are the ones the first text submode table in BuildBitStream
        // numbers 0 to 61.
        if (value >= 48 && value <= 57)
        {
            return true;
        }
        if (value >= 65 && value <= 90)
        {
            return true;
        }
        if (value >= 97)
        {
            return value <= 122;
        }
        return false;
    }

    /// <summary>
    /// Check if the value is in the text mode symbol set
    /// </summary>
    private bool IsTextSet2(int value)
    {
        // Accepts 0–27, 32–47, 58–64, 91–96 and 123–127. Together with IsTextSet1 this covers
        // every value from 0 to 127 except 28 to 31. Negative ECI markers fail every branch.
        if (value >= 0 && value <= 27)
        {
            return true;
        }
        if (value >= 32 && value <= 47)
        {
            return true;
        }
        if (value < 58 || value > 64)
        {
            if (value < 91 || value > 96)
            {
                return value >= 123 && !(value > 127);
            }
        }
        return true;
    }

    /// <summary>
    /// Check if the value is an ECI designator, that means it is
    /// less than 0 in the encoded input.
    /// </summary>
    private bool IsEci(int value)
    {
        // Relies on EncodeInput storing every ECI designator as a negative number and every byte
        // as 0 or more.
        return value < 0;
    }

    /// <summary>
    /// Encode the text to the module arrays for Han Xin Code
    /// </summary>
    internal override void ResetShapes()
    {
        // Empty content is rejected with CODE_NULL_OR_EMPTY before the base reset, so the previous
        // shapes are not touched.
        if (GetContent() == null || GetContent().Length == 0)
        {
            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NULL_OR_EMPTY);
        }
        // The base reset runs first, then DrawModules adds the new rectangles.
        base.ResetShapes();
        DrawModules();
    }

    /// <summary>
    /// Builds the symbol and adds a rectangle for every dark module.
    /// </summary>
    protected void DrawModules()
    {
        // Fills Modules, Rows and Columns; everything below reads them.
        BuildMatrix();
        barcodeHeight = 0d;
        int row, col;
        double top;
        double left = 0d;
        top = barcodeHeight;
        int r, c, above, right;
        int module = 0;
        // Without a quiet zone each dark module becomes one square at x = col * ModuleSize and y =
        // row * ModuleSize. With ModuleSize 0.02, the module at row 3, column 5 starts at (0.1,
        // 0.06).
        if (GetQuietZone() == 0d)
        {
            for (r = 0; r < Rows; r++)
            {
                for (c = 0; c < Columns; c++)
                {
                    module = Modules[r * Columns + c];
                    if (IsDataBit(module))
                    {
                        AddRectangle(left + ModuleSize * c, top + ModuleSize * r, ModuleSize);
                    }
                }
                // Adding once per row leaves barcodeHeight at Rows * ModuleSize after the loop.
                barcodeHeight += ModuleSize;
            }
            return;
        }
        // With a quiet zone value q, every y is shifted down by q, and each dark module's
        // rectangle is shaped by whether the modules above, to the right and above-right are dark.
        // Neighbours beyond the matrix edge count as 0, which IsDataBit treats as light.
        top += GetQuietZone();
        above = 0;
        right = 0;
        int aboveRight = 0;
        for (row = 0; row < Rows; row++)
        {
            for (col = 0; col < Columns; col++)
            {
                module = Modules[row * Columns + col];
                if (IsDataBit(module))
                {
                    if (row > 0)
                    {
                        above = Modules[(row - 1) * Columns + col];
                    }
                    else
                    {
                        above = 0;
                    }
                    if (col < Columns - 1)
                    {
                        right = Modules[row * Columns + col + 1];
                    }
                    else
                    {
                        right = 0;
                    }
                    if (row > 0 && col < Columns - 1)
                    {
                        aboveRight = Modules[(row - 1) * Columns + col + 1];
                    }
                    else
                    {
                        aboveRight = 0;
                    }
                    // Above and right both light: because top already includes q, subtracting q
                    // puts the rectangle at row * ModuleSize, and its width and height both become
                    // ModuleSize + q.
                    if (!IsDataBit(above) && !IsDataBit(right))
                    {
                        Shapes.GetBars().Add(new BarRectangle2(left + ModuleSize * col, top + ModuleSize * row - GetQuietZone(), ModuleSize + GetQuietZone(), ModuleSize + GetQuietZone()));
                    }
                    else if (!IsDataBit(above) && IsDataBit(right))
                    {
                        Shapes.GetBars().Add(new BarRectangle2(left + ModuleSize * col, top + ModuleSize * row - GetQuietZone(), ModuleSize, ModuleSize + GetQuietZone()));
                    }
                    else if (IsDataBit(above) && !IsDataBit(right))
                    {
                        Shapes.GetBars().Add(new BarRectangle2(left + ModuleSize * col, top + ModuleSize * row, ModuleSize + GetQuietZone(), ModuleSize));
                    }
                    else if (!IsDataBit(aboveRight))
                    {
                        Shapes.GetBars().Add(new BarRectangle2(left + ModuleSize * col, top + ModuleSize * row, ModuleSize + GetQuietZone(), ModuleSize));
                        Shapes.GetBars().Add(new BarRectangle2(left + ModuleSize * col + ModuleSize + GetQuietZone(), top + ModuleSize * row - GetQuietZone(), System.Math.Abs(GetQuietZone()), ModuleSize + GetQuietZone()));
                    }
                    else
                    {
                        // Above, right and above-right all dark: a plain square of ModuleSize.
                        Shapes.GetBars().Add(new BarRectangle2(left + ModuleSize * col, top + ModuleSize * row, ModuleSize, ModuleSize));
                    }
                }
            }
            barcodeHeight += ModuleSize;
        }
    }

    /// <summary>
    /// Get the bit string of the data, with the encoding mode chosen for every segment.
    /// </summary>
    private string BuildBitStream()
    {
        // Works in three passes over TextCodes: assign a mode to every byte, fold short runs into
        // the segment before them, then emit mode indicators, values and terminators into
        // bitLengths and bitValues before joining them into one bit string.
        int i, run, k, first;
        int[] modes;
        int length = TextCodes.Length;
        bitLengths.Clear();
        bitValues.Clear();
        // Per-byte mode codes: 1 numeric, 3 binary, 4 and 5 Chinese regions 1 and 2, 6 two-byte
        // GB18030, 7 four-byte GB18030, 8 ECI, 17 and 18 text submodes 1 and 2. Every byte of a
        // multi-byte character gets the same code.
        modes = new int[length];
        i = 0;
        for (; i < length; i++)
        {
            // Auto mode tests ECI, numeric, text submode 1 and text submode 2 first, so only bytes
            // 28–31 and bytes above 127 reach the pair checks. It then tries region 1, region 2,
            // two-byte and four-byte GB18030 in that order, and falls back to binary. For "A1",
            // 'A' gets 17 and '1' gets 1.
            if (dataEncoding == Neodynamic.WinControls.BarcodeProfessional.HanXinCodeEncoding.Auto)
            {
                if (IsEci(TextCodes[i]))
                {
                    modes[i] = 8;
                }
                else if (IsNumeric(TextCodes[i]))
                {
                    modes[i] = 1;
                }
                else if (IsTextSet1(TextCodes[i]))
                {
                    modes[i] = 17;
                }
                else if (IsTextSet2(TextCodes[i]))
                {
                    modes[i] = 18;
                }
                else if (i + 1 < length && IsRegion1Pair(TextCodes[i], TextCodes[i + 1]))
                {
                    // Both bytes of a matched pair get the mode, and i skips the second byte so it
                    // is not classified again.
                    modes[i] = 4;
                    modes[i + 1] = 4;
                    i++;
                }
                else if (i + 1 < length && IsRegion2Pair(TextCodes[i], TextCodes[i + 1]))
                {
                    modes[i] = 5;
                    modes[i + 1] = 5;
                    i++;
                }
                else if (i + 1 < length && IsTwoByteGB18030(TextCodes[i], TextCodes[i + 1]))
                {
                    modes[i] = 6;
                    modes[i + 1] = 6;
                    i++;
                }
                else if (i + 3 < length && IsFourByteGB18030(TextCodes[i], TextCodes[i + 1], TextCodes[i + 2], TextCodes[i + 3]))
                {
                    modes[i] = 7;
                    modes[i + 1] = 7;
                    modes[i + 2] = 7;
                    modes[i + 3] = 7;
                    i += 3;
                }
                else
                {
                    modes[i] = 3;
                }
            }
            else if (dataEncoding == Neodynamic.WinControls.BarcodeProfessional.HanXinCodeEncoding.Numeric)
            {
                if (IsNumeric(TextCodes[i]))
                {
                    modes[i] = 1;
                }
                else
                {
                    throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID);
                }
            }
            else if (dataEncoding == Neodynamic.WinControls.BarcodeProfessional.HanXinCodeEncoding.Text)
            {
                if (IsTextSet1(TextCodes[i]))
                {
                    modes[i] = 17;
                }
                else if (IsTextSet2(TextCodes[i]))
                {
                    modes[i] = 18;
                }
                else
                {
                    throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID);
                }
            }
            else if (dataEncoding == Neodynamic.WinControls.BarcodeProfessional.HanXinCodeEncoding.ChineseReg1)
            {
                // Pair modes also throw when the data ends halfway through a pair.
                if (i + 1 < length && IsRegion1Pair(TextCodes[i], TextCodes[i + 1]))
                {
                    modes[i] = 4;
                    modes[i + 1] = 4;
                    i++;
                }
                else
                {
                    throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID);
                }
            }
            else if (dataEncoding == Neodynamic.WinControls.BarcodeProfessional.HanXinCodeEncoding.ChineseReg2)
            {
                if (i + 1 < length && IsRegion2Pair(TextCodes[i], TextCodes[i + 1]))
                {
                    modes[i] = 5;
                    modes[i + 1] = 5;
                    i++;
                }
                else
                {
                    throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID);
                }
            }
            else if (dataEncoding == Neodynamic.WinControls.BarcodeProfessional.HanXinCodeEncoding.GB18030Bytes2)
            {
                if (i + 1 < length && IsTwoByteGB18030(TextCodes[i], TextCodes[i + 1]))
                {
                    modes[i] = 6;
                    modes[i + 1] = 6;
                    i++;
                }
                else
                {
                    throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID);
                }
            }
            else if (dataEncoding == Neodynamic.WinControls.BarcodeProfessional.HanXinCodeEncoding.GB18030Bytes4)
            {
                if (i + 3 < length && IsFourByteGB18030(TextCodes[i], TextCodes[i + 1], TextCodes[i + 2], TextCodes[i + 3]))
                {
                    modes[i] = 7;
                    modes[i + 1] = 7;
                    modes[i + 2] = 7;
                    modes[i + 3] = 7;
                    i += 3;
                }
                else
                {
                    throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID);
                }
            }
            else if (dataEncoding == Neodynamic.WinControls.BarcodeProfessional.HanXinCodeEncoding.BinaryByte)
            {
                if (IsEci(TextCodes[i]))
                {
                    modes[i] = 8;
                }
                else
                {
                    modes[i] = 3;
                }
            }
        }
        // Second pass: a run of digits directly after submode 1 text is folded into the text when
        // it is 11 bytes long or shorter, and after submode 2 text when it is 8 or shorter. For
        // "AB12" the digits become mode 17, so no separate numeric segment is opened.
        i = 0;
        for (; i < length; i++)
        {
            if (modes[i] == 1)
            {
                if (i > 0 && modes[i - 1] == 17)
                {
                    run = 0;
                    // The run is counted from i forward over consecutive numeric bytes. Once
                    // rewritten, the loop's later positions see 17 and are not examined again.
                    for (; i + run < length && modes[i + run] == 1; run++)
                    {
                    }
                    if (run <= 11)
                    {
                        k = 0;
                        for (; k < run; k++)
                        {
                            modes[i + k] = 17;
                        }
                    }
                }
                else if (i > 0 && modes[i - 1] == 18)
                {
                    run = 0;
                    for (; i + run < length && modes[i + run] == 1; run++)
                    {
                    }
                    if (run <= 8)
                    {
                        k = 0;
                        for (; k < run; k++)
                        {
                            modes[i + k] = 17;
                        }
                    }
                }
            }
            else if (modes[i] == 4)
            {
                // Region 1 bytes right after a two-byte GB18030 run become mode 6 when the run is
                // 22 bytes or shorter, which is 11 characters. Every region 1 pair also passes
                // IsTwoByteGB18030, so it can be encoded in that mode.
                if (i > 0 && modes[i - 1] == 6)
                {
                    run = 0;
                    for (; i + run < length && modes[i + run] == 4; run++)
                    {
                    }
                    if (run <= 22)
                    {
                        k = 0;
                        for (; k < run; k++)
                        {
                            modes[i + k] = 6;
                        }
                    }
                }
            }
            else if (modes[i] == 5 && i > 0 && modes[i - 1] == 6)
            {
                run = 0;
                for (; i + run < length && modes[i + run] == 5; run++)
                {
                }
                if (run <= 22)
                {
                    k = 0;
                    for (; k < run; k++)
                    {
                        modes[i + k] = 6;
                    }
                }
            }
        }
        // Third pass: each iteration handles a whole run of one mode starting at i and advances i
        // past it.
        i = 0;
        int second, value;
        System.Text.StringBuilder bits;
        string eciBits;
        int remainder;
        while (i < length)
        {
            value = 0;
            run = 0;
            switch (modes[i])
            {
                case 8:
                    // Undoes the -(value + 1) storage from EncodeInput; -4 gives ECI 3.
                    value = TextCodes[i];
                    value *= -1;
                    value--;
                    // As in every other mode, the ECI bytes are preceded by the 4-bit mode
                    // indicator.
                    AddModeIndicator(8);
                    // ECI 0–127 takes one 8-bit value. 128–16383 takes two 8-bit values cut from a
                    // resource prefix followed by 14 binary digits. 16387–811799 takes three 8-bit
                    // values cut from another prefix followed by 21 digits. Any other value throws
                    // PROCESS_TILDE_FAILED_INVALID_ECI.
                    if (value >= 0 && value <= 127)
                    {
                        bitLengths.Add(8);
                        bitValues.Add(value);
                    }
                    else if (value >= 128 && value <= 16383)
                    {
                        string shortBits = string.Concat(ResourceStrings.GetString(-1988561325), System.Convert.ToString(value, 2).PadLeft(14, '0'));
                        bitLengths.Add(8);
                        bitValues.Add(System.Convert.ToInt32(shortBits.Substring(0, 8), 2));
                        bitLengths.Add(8);
                        bitValues.Add(System.Convert.ToInt32(shortBits.Substring(8, 8), 2));
                    }
                    else if (value >= 16387 && value <= 811799)
                    {
                        eciBits = string.Concat(ResourceStrings.GetString(-1988563348), System.Convert.ToString(value, 2).PadLeft(21, '0'));
                        bitLengths.Add(8);
                        bitValues.Add(System.Convert.ToInt32(eciBits.Substring(0, 8), 2));
                        bitLengths.Add(8);
                        bitValues.Add(System.Convert.ToInt32(eciBits.Substring(8, 8), 2));
                        bitLengths.Add(8);
                        bitValues.Add(System.Convert.ToInt32(eciBits.Substring(16, 8), 2));
                    }
                    else
                    {
                        throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.PROCESS_TILDE_FAILED_INVALID_ECI);
                    }
                    // Each ECI occupies one entry in TextCodes, so i moves on by one.
                    i++;
                    continue;
                // Numeric: digits are grouped in threes, and each group becomes one 10-bit value
                // equal to the group read as a decimal number. value tracks the size of the last
                // group for the terminator.
                case 1:
                    while (i + run < length && modes[i + run] == 1)
                    {
                        run++;
                    }
                    AddModeIndicator(1);
                    k = i;
                    for (; k < i + run; k += 3)
                    {
                        if (k + 2 < i + run)
                        {
                            value = 3;
                            bitLengths.Add(10);
                            bitValues.Add((TextCodes[k] - 48) * 100 + (TextCodes[k + 1] - 48) * 10 + (TextCodes[k + 2] - 48));
                        }
                        else if (k + 1 < i + run)
                        {
                            value = 2;
                            bitLengths.Add(10);
                            bitValues.Add((TextCodes[k] - 48) * 10 + (TextCodes[k + 1] - 48));
                        }
                        else
                        {
                            value = 1;
                            bitLengths.Add(10);
                            bitValues.Add(TextCodes[k] - 48);
                        }
                    }
                    // The terminator records the size of the final group as 1021, 1022 or 1023.
                    // For "12345" the values are 123, 45 and then 1022.
                    if (value == 1)
                    {
                        bitLengths.Add(10);
                        bitValues.Add(1021);
                    }
                    else if (value == 2)
                    {
                        bitLengths.Add(10);
                        bitValues.Add(1022);
                    }
                    else if (value == 3)
                    {
                        bitLengths.Add(10);
                        bitValues.Add(1023);
                    }
                    i += run;
                    continue;
                // Binary: a 13-bit byte count, then each byte in 8 bits. Three bytes give 3
                // followed by the three bytes.
                case 3:
                    while (i + run < length && modes[i + run] == 3)
                    {
                        run++;
                    }
                    AddModeIndicator(3);
                    bitLengths.Add(13);
                    bitValues.Add(run);
                    k = i;
                    for (; k < i + run; k++)
                    {
                        bitLengths.Add(8);
                        bitValues.Add(TextCodes[k]);
                    }
                    i += run;
                    continue;
                case 4:
                    while (i + run < length && modes[i + run] == 4)
                    {
                        run++;
                    }
                    // A region 1 run right after region 2 gets no indicator, because the 4094 that
                    // ended the region 2 run already switched regions.
                    if (i == 0 || i > 0 && modes[i - 1] != 5)
                    {
                        AddModeIndicator(4);
                    }
                    k = i;
                    for (; k < i + run; k += 2)
                    {
                        first = TextCodes[k];
                        second = TextCodes[k + 1];
                        // Main region 1 rows are numbered (lead - 176) * 94 + (trail - 161);
                        // 176,161 gives 0 and 177,162 gives 95. Lead 161–163 start at 3760, after
                        // the 40 main rows of 94. Lead 168 starts at 4042, after 3 more rows;
                        // 168,161 gives 4042.
                        if (first >= 176 && first <= 215 && second >= 161 && second <= 254)
                        {
                            bitLengths.Add(12);
                            bitValues.Add((first - 176) * 94 + (second - 161));
                        }
                        else if (first >= 161 && first <= 163 && second >= 161 && second <= 254)
                        {
                            bitLengths.Add(12);
                            bitValues.Add((first - 161) * 94 + (second - 161) + 3760);
                        }
                        else if (first == 168 && second >= 161 && second <= 192)
                        {
                            bitLengths.Add(12);
                            bitValues.Add(second - 161 + 4042);
                        }
                    }
                    // 4095 ends the Chinese segment. 4094 switches straight to the other region
                    // when the next byte is region 2.
                    if (i + run >= length || modes[i + run] != 5)
                    {
                        bitLengths.Add(12);
                        bitValues.Add(4095);
                    }
                    else
                    {
                        bitLengths.Add(12);
                        bitValues.Add(4094);
                    }
                    i += run;
                    continue;
                case 5:
                    while (i + run < length && modes[i + run] == 5)
                    {
                        run++;
                    }
                    // As with region 1, the indicator is left out when a region 1 run has just
                    // switched here with 4094.
                    if (i == 0 || i > 0 && modes[i - 1] != 4)
                    {
                        AddModeIndicator(5);
                    }
                    k = i;
                    for (; k < i + run; k += 2)
                    {
                        first = TextCodes[k];
                        second = TextCodes[k + 1];
                        // Region 2 numbering is (lead - 216) * 94 + (trail - 161); 217,161 gives
                        // 94.
                        if (first >= 216 && first <= 247 && second >= 161 && second <= 254)
                        {
                            bitLengths.Add(12);
                            bitValues.Add((first - 216) * 94 + (second - 161));
                        }
                    }
                    if (i + run >= length || modes[i + run] != 4)
                    {
                        bitLengths.Add(12);
                        bitValues.Add(4095);
                    }
                    else
                    {
                        bitLengths.Add(12);
                        bitValues.Add(4094);
                    }
                    i += run;
                    continue;
                case 6:
                    while (i + run < length && modes[i + run] == 6)
                    {
                        run++;
                    }
                    AddModeIndicator(6);
                    k = i;
                    for (; k < i + run; k += 2)
                    {
                        first = TextCodes[k];
                        second = TextCodes[k + 1];
                        // Trail bytes 64–126 take the first 63 codes of each lead's 190; 130,64
                        // gives 190.
                        if (second >= 64 && second <= 126)
                        {
                            bitLengths.Add(15);
                            bitValues.Add((first - 129) * 190 + (second - 64));
                        }
                        else if (second >= 128 && second <= 254)
                        {
                            bitLengths.Add(15);
                            // Trail bytes 128–254 skip the unused value 127, giving (second - 65).
                            // Combined with the 63 values from 64–126, each lead byte spans 190
                            // codes. For example lead 129, trail 128 gives 63.
                            bitValues.Add((first - 129) * 190 + (second - 65));
                        }
                    }
                    // 32767, all 15 bits set, ends the GB18030 two-byte segment.
                    bitLengths.Add(15);
                    bitValues.Add(32767);
                    i += run;
                    continue;
                // Four-byte GB18030: each character gets its own indicator and one 21-bit value.
                // 129,49,130,50 gives 0 + 1260 + 10 + 2 = 1272.
                case 7:
                    while (i + run < length && modes[i + run] == 7)
                    {
                        run++;
                    }
                    k = i;
                    for (; k < i + run; k += 4)
                    {
                        AddModeIndicator(7);
                        first = TextCodes[k];
                        second = TextCodes[k + 1];
                        int third = TextCodes[k + 2];
                        int fourth = TextCodes[k + 3];
                        bitLengths.Add(21);
                        bitValues.Add((first - 129) * 12600 + (second - 48) * 1260 + (third - 129) * 10 + (fourth - 48));
                    }
                    i += run;
                    continue;
                case 17:
                    while (i + run < length && modes[i + run] == 17)
                    {
                        run++;
                    }
                    // Submode 1 text gets the indicator unless a submode 2 run has just switched
                    // here with 62.
                    if (i == 0 || i > 0 && modes[i - 1] != 18)
                    {
                        AddModeIndicator(17);
                    }
                    k = i;
                    for (; k < i + run; k++)
                    {
                        first = TextCodes[k];
                        bitLengths.Add(6);
                        // 6-bit table shared by both submodes: digits 0–9, A–Z 10–35, a–z 36–61.
                        // Submode 2 values map 0–27 as they are, 32–47 to 28–43, 58–64 to 44–50,
                        // 91–96 to 51–56, and 123–127 to 57–61. For example 'a' (97) gives 36 and
                        // ':' (58) gives 44, so digits folded in during the second pass still
                        // encode correctly.
                        if (first >= 48 && first <= 57)
                        {
                            bitValues.Add(first - 48);
                        }
                        else if (first >= 65 && first <= 90)
                        {
                            bitValues.Add(first - 55);
                        }
                        else if (first >= 97 && first <= 122)
                        {
                            bitValues.Add(first - 61);
                        }
                        else if (first >= 0 && first <= 27)
                        {
                            bitValues.Add(first);
                        }
                        else if (first >= 32 && first <= 47)
                        {
                            bitValues.Add(first - 4);
                        }
                        else if (first >= 58 && first <= 64)
                        {
                            bitValues.Add(first - 14);
                        }
                        else if (first >= 91 && first <= 96)
                        {
                            bitValues.Add(first - 40);
                        }
                        else if (first >= 123 && first <= 127)
                        {
                            bitValues.Add(first - 66);
                        }
                        else
                        {
                            // Bytes outside both text sets throw error 16000.
                            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(16000, ResourceStrings.GetString(-1988569301));
                        }
                    }
                    // 63 ends text mode. 62 switches to the other submode without leaving the
                    // segment.
                    if (i + run >= length || modes[i + run] != 18)
                    {
                        bitLengths.Add(6);
                        bitValues.Add(63);
                    }
                    else
                    {
                        bitLengths.Add(6);
                        bitValues.Add(62);
                    }
                    i += run;
                    continue;
                case 18:
                    while (i + run < length && modes[i + run] == 18)
                    {
                        run++;
                    }
                    // A submode 2 run that does not follow submode 1 opens text mode with the
                    // shared indicator and switches at once with 62, because text mode starts in
                    // submode 1.
                    if (i == 0 || i > 0 && modes[i - 1] != 17)
                    {
                        AddModeIndicator(17);
                        bitLengths.Add(6);
                        bitValues.Add(62);
                    }
                    k = i;
                    for (; k < i + run; k++)
                    {
                        first = TextCodes[k];
                        bitLengths.Add(6);
                        if (first >= 48 && first <= 57)
                        {
                            bitValues.Add(first - 48);
                        }
                        else if (first >= 65 && first <= 90)
                        {
                            bitValues.Add(first - 55);
                        }
                        else if (first >= 97 && first <= 122)
                        {
                            bitValues.Add(first - 61);
                        }
                        else if (first >= 0 && first <= 27)
                        {
                            bitValues.Add(first);
                        }
                        else if (first >= 32 && first <= 47)
                        {
                            bitValues.Add(first - 4);
                        }
                        else if (first >= 58 && first <= 64)
                        {
                            bitValues.Add(first - 14);
                        }
                        else if (first >= 91 && first <= 96)
                        {
                            bitValues.Add(first - 40);
                        }
                        else if (first >= 123 && first <= 127)
                        {
                            bitValues.Add(first - 66);
                        }
                        else
                        {
                            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(16000, ResourceStrings.GetString(-1988569301));
                        }
                    }
                    if (i + run >= length || modes[i + run] != 17)
                    {
                        bitLengths.Add(6);
                        bitValues.Add(63);
                    }
                    else
                    {
                        bitLengths.Add(6);
                        bitValues.Add(62);
                    }
                    i += run;
                    continue;
                default:
                    // A byte whose mode is still 0 is skipped and adds no bits.
                    i++;
                    continue;
            }
        }
        // Each value is written in binary, left-padded to its width; value 5 with width 4 gives
        // "0101".
        bits = new System.Text.StringBuilder();
        length = bitLengths.Count;
        i = 0;
        for (; i < length; i++)
        {
            bits.Append(System.Convert.ToString(bitValues[i], 2).PadLeft(bitLengths[i], '0'));
        }
        // When the stream is not a whole number of bytes, a resource filler left-padded with zeros
        // to 8 - remainder characters is appended. For 45 bits the remainder is 5 and the filler
        // width is 3.
        remainder = bits.Length % 8;
        if (remainder > 0)
        {
            bits.Append(ResourceStrings.GetString(-1988559624).PadLeft(8 - remainder, '0'));
        }
        return bits.ToString();
    }

    /// <summary>
    /// Builds the module matrix of the symbol: data and error correction codewords,
    /// finder, alignment and format patterns, and the mask.
    /// </summary>
    private void BuildMatrix()
    {
        // The enum's integer value is the version number, and 0 selects automatic choice below.
        RequestedVersion = (int)version;
        // EncodeInput must run before BuildBitStream, which reads TextCodes.
        EncodeInput(GetContent());
        if (TextCodes == null)
        {
            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NULL_OR_EMPTY);
        }
        int size, spacing, position, start, i, rowPos, line, mirror, dataCount, group;
        ReedSolomonEncoder encoder;
        int[] block, pattern;
        int offset, ecCount;
        int[] formatPositions1, formatPositions2;
        int alignCount, rowIndex, runLength, bitIndex;
        System.Collections.Generic.List<int> blockCodewords;
        string formatBits;
        int k;
        bool drawing;
        int nibble;
        int count = TextCodes.Length;
        position = 0;
        int[] blockStructure;
        int bitPos, readOffset, column, index, runLimit, parity, dataCodewordCount, minimalVersion, fieldSize, codewordsPerColumn, pad, blockIndex;
        string bitStream = BuildBitStream();
        // Each 8 characters of the bit stream become one data codeword.
        dataCodewordCount = bitStream.Length / 8;
        minimalVersion = 1;
        position = 1;
        // Stops at the first version whose capacity holds the data. If none does, minimalVersion
        // ends at the last index, and the capacity check below throws.
        for (; position < CodewordCapacities.Length; position++)
        {
            minimalVersion = position;
            if (CodewordCapacities[position] >= dataCodewordCount)
            {
                break;
            }
        }
        // An explicit version smaller than the minimum cannot hold the data and throws
        // DATA_OVERFLOW.
        if (RequestedVersion == 0)
        {
            RequestedVersion = minimalVersion;
        }
        else if (RequestedVersion < minimalVersion)
        {
            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.DATA_OVERFLOW);
        }
        if (CodewordCapacities[RequestedVersion] < dataCodewordCount)
        {
            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.DATA_OVERFLOW);
        }
        // Publishes the version actually used in the properties collection under a resource key.
        GetProperties().Add(ResourceStrings.GetString(-1988569380), (Neodynamic.WinControls.BarcodeProfessional.HanXinCodeVersion)RequestedVersion);
        int eccLevel, blockCount;
        string dataBits;
        int[] formatNibbles;
        int firstWidth;
        int capacity = CodewordCapacities[RequestedVersion];
        CodewordList.Clear();
        // Cuts the stream into 8-bit codewords; "0001001000110100" gives 18 and 52.
        for (readOffset = 0; readOffset < bitStream.Length; readOffset += 8)
        {
            CodewordList.Add(System.Convert.ToInt32(bitStream.Substring(readOffset, 8), 2));
        }
        // Pads with zero codewords so the list length equals the version capacity.
        for (pad = 0; pad < capacity - dataCodewordCount; pad++)
        {
            CodewordList.Add(0);
        }
        // Reed-Solomon encoder for the data blocks, initialized with field parameter 355.
        fieldSize = 355;
        encoder = new ReedSolomonEncoder();
        encoder.InitField(fieldSize);
        eccLevel = (int)ErrorCorrection;
        // For version 2 at level 1 the index is 1 * 4 + 1 = 5.
        blockStructure = BlockStructures[(RequestedVersion - 1) * 4 + eccLevel];
        // Each group takes three entries, so a six-entry layout has two groups.
        int groupCount = blockStructure.Length / 3;
        dataCount = 0;
        ecCount = 0;
        block = null;
        blockCount = 0;
        position = 0;
        int[] codewords = CodewordList.ToArray();
        blockCodewords = new System.Collections.Generic.List<int>();
        for (group = 0; group < groupCount; group++)
        {
            blockCount = blockStructure[group * 3];
            for (blockIndex = 0; blockIndex < blockCount; blockIndex++)
            {
                // group + 1 + group * 2 equals 3 * group + 1, so for group 1 this reads indices 4
                // and 5, right after the block count at index 3.
                dataCount = blockStructure[group + 1 + group * 2];
                ecCount = blockStructure[group + 2 + group * 2];
                block = new int[dataCount + ecCount];
                // Data for each block is taken consecutively from the padded codewords, and
                // position carries over across blocks and groups.
                System.Array.Copy(codewords, position, block, 0, dataCount);
                position += dataCount;
                // The generator is rebuilt for every block because the parity count can differ
                // between groups. ComputeRemainder fills the tail of block with parity codewords.
                encoder.BuildGenerator(ecCount, 1);
                encoder.ComputeRemainder(ref block, dataCount);
                blockCodewords.AddRange(block);
            }
        }
        InterleavedCodewords = new System.Collections.Generic.List<int>();
        // Codewords are read into 13 columns, taking positions column + 13 * index with ceil(count
        // / 13) rows. For 30 codewords that is 3 rows: column 0 takes 0, 13 and 26, and column 4
        // takes 4 and 17, since 30 is out of range.
        codewordsPerColumn = blockCodewords.Count / 13;
        if (blockCodewords.Count % 13 != 0)
        {
            codewordsPerColumn++;
        }
        count = blockCodewords.Count;
        position = 0;
        for (column = 0; column < 13; column++)
        {
            for (index = 0; index < codewordsPerColumn; index++)
            {
                position = column + 13 * index;
                if (position < count)
                {
                    InterleavedCodewords.Add(blockCodewords[position]);
                }
            }
        }
        // 23 + 2 * (version - 1) modules per side; version 4 gives 29.
        size = GetModuleCount(RequestedVersion);
        Columns = Rows = size;
        Modules = new int[size * size];
        // Four 8x8 finder patterns go in the corners in row-major order. They are written before
        // any data, so the non-zero codes make the placement loop below skip them.
        pattern = new int[] { 1, 1, 1, 1, 1, 1, 1, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1, 0, 1, 1, 1, 1, 1, 0, 1, 0, 1, 0, 0, 0, 0, 0, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1, 0, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
        PlaceBlock(pattern, size, 0, 0);
        pattern = new int[] { 0, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0, 1, 0, 1, 1, 1, 1, 1, 0, 1, 0, 0, 0, 0, 0, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0 };
        PlaceBlock(pattern, size, size - 8, 0);
        pattern = new int[] { 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0, 1, 0, 1, 1, 1, 1, 1, 0, 1, 0, 0, 0, 0, 0, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1, 0 };
        PlaceBlock(pattern, size, 0, size - 8);
        pattern = new int[] { 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 1, 0, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1, 0, 0, 0, 0, 0, 1, 0, 1, 0, 1, 1, 1, 1, 1, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1, 0, 1, 1, 1, 1, 1, 1, 1 };
        PlaceBlock(pattern, size, size - 8, size - 8);
        // Each list reserves 34 format slots, one list around the top corners and one around the
        // bottom. They are set to 64 now so data placement skips them.
        formatPositions1 = new int[34];
        formatPositions2 = new int[34];
        for (i = 0; i < 9; i++)
        {
            // formatPositions1 slots 0–8 run along row 8 across columns 0–8, slots 8–16 go up
            // column 8 from row 8 to row 0, slots 17–25 go down column size-9 over rows 0–8, and
            // slots 25–33 run along row 8 from column size-9 to the last column. Shared slots are
            // written twice with the same index. formatPositions2 mirrors this around the bottom
            // corners.
            formatPositions1[i] = size * 8 + i;
            formatPositions1[i + 8] = 8 + (8 - i) * size;
            formatPositions1[i + 17] = size - 9 + size * i;
            formatPositions1[i + 25] = size * 8 + (size - 9) + i;
            formatPositions2[i] = size * (size - 8) - i - 1;
            formatPositions2[i + 8] = size * (size - 8) - 9 + size * i;
            formatPositions2[i + 17] = size * (size - i - 1) + 8;
            formatPositions2[i + 25] = size * (size - 9) + (8 - i);
        }
        for (k = 0; k < 34; k++)
        {
            Modules[formatPositions1[k]] = 64;
            Modules[formatPositions2[k]] = 64;
        }
        int dataBitLength, maskIndex;
        // Only versions 4 and up get alignment patterns.
        if (RequestedVersion >= 4)
        {
            firstWidth = AlignmentParameters[(RequestedVersion - 4) * 3];
            spacing = AlignmentParameters[(RequestedVersion - 4) * 3 + 1];
            alignCount = AlignmentParameters[(RequestedVersion - 4) * 3 + 2];
            // Versions 4–10 use a single row line and a single column line of dark code 5, each
            // with a light code 4 line beside it, plus short runs on the outer edges.
            if (RequestedVersion >= 4 && RequestedVersion <= 10)
            {
                // Column 0 is dark from row 9 down to row spacing. A matching run along the last
                // row goes leftward from column size-10 and is one module shorter.
                for (rowIndex = 9; rowIndex <= spacing; rowIndex++)
                {
                    Modules[size * rowIndex] = 5;
                    if (rowIndex <= spacing - 1)
                    {
                        Modules[size * size - 1 - 9 - (rowIndex - 9)] = 5;
                    }
                }
                // Row spacing is dark from column 1 to size-spacing-1 with a light line below it
                // shifted one to the left. Column size-spacing-1 is dark downward from row
                // spacing+1 with a light column to its left.
                for (offset = 1; offset < size - spacing; offset++)
                {
                    Modules[size * spacing + offset] = 5;
                    Modules[size * (spacing + 1) + offset - 1] = 4;
                    Modules[size * (spacing + offset) + (size - spacing - 1)] = 5;
                    Modules[size * (spacing + offset) + (size - spacing - 2)] = 4;
                }
                // Where the lines meet the top edge and right edge, a dark module is placed with
                // light modules around it.
                Modules[spacing] = 5;
                Modules[spacing - 1] = Modules[spacing + 1] = Modules[size + spacing - 1] = Modules[size + spacing] = Modules[size + spacing + 1] = 4;
                Modules[size * spacing + size - 1] = 5;
                Modules[size * spacing + size - 2] = Modules[size * (spacing - 1) + size - 1] = Modules[size * (spacing - 1) + size - 2] = Modules[size * (spacing + 1) + size - 1] = Modules[size * (spacing + 1) + size - 2] = 4;
            }
            else
            {
                // Versions 11 and up draw alignCount + 2 horizontal lines: line l lies on row
                // spacing * l, and the last line is the bottom row. mirror visits the module
                // reflected across the anti-diagonal, (r, c) to (size-1-c, size-1-r), so each
                // horizontal run also lays the matching vertical run.
                for (line = 0; line < alignCount + 2; line++)
                {
                    // drawing starts true when alignCount + line is even. It flips after
                    // firstWidth modules and then after every spacing modules; with firstWidth 3
                    // and spacing 5, columns 0–2 share one state, 3–7 the other, and 8–12 the
                    // first again.
                    drawing = (alignCount + line & 1) == 0;
                    start = line == alignCount + 1 ? size * (size - 1) : size * spacing * line;
                    int rowEnd = start + size;
                    mirror = line == alignCount + 1 ? size * (size - 1) : size * size - spacing * line - 1;
                    runLength = 0;
                    runLimit = firstWidth;
                    while (start < rowEnd)
                    {
                        // When a drawn run begins, the module just before it is made dark with
                        // light neighbours. On the top line this is also done at the reflected
                        // position.
                        if (runLength == runLimit)
                        {
                            runLimit = spacing;
                            runLength = 0;
                            drawing = !drawing;
                            if (drawing && line > 0 && line < alignCount + 1)
                            {
                                Modules[start - 1] = 5;
                                Modules[start - 2] = Modules[start - 2 + size] = Modules[start - 1 + size] = 4;
                            }
                            if (drawing && line == 0)
                            {
                                Modules[start - 1] = 5;
                                Modules[start - 2] = Modules[start] = Modules[start - 2 + size] = Modules[start - 1 + size] = Modules[start + size] = 4;
                                Modules[mirror + size] = 5;
                                Modules[mirror] = Modules[mirror - 1] = Modules[mirror + size - 1] = Modules[mirror + 2 * size] = Modules[mirror + 2 * size - 1] = 4;
                            }
                        }
                        // Only empty modules are drawn, so finders and format slots are kept. A
                        // light module goes below the run and beside its reflection, except at the
                        // last module of a run and on the bottom line.
                        if (drawing && Modules[start] == 0)
                        {
                            if (line == 0)
                            {
                                // On the top line, drawing stops before column size - spacing.
                                if (start < size - spacing)
                                {
                                    Modules[start] = 5;
                                    Modules[mirror] = 5;
                                    if (runLength < runLimit - 1)
                                    {
                                        Modules[start + size] = 4;
                                        Modules[mirror - 1] = 4;
                                    }
                                }
                            }
                            else
                            {
                                Modules[start] = 5;
                                Modules[mirror] = 5;
                                if (line < alignCount + 1 && runLength < runLimit - 1)
                                {
                                    Modules[start + size] = 4;
                                    Modules[mirror - 1] = 4;
                                }
                            }
                        }
                        runLength++;
                        start++;
                        mirror -= size;
                    }
                }
                // Edge markers go on column 0 at rows spacing, 2 * spacing and so on while below
                // size - firstWidth, with reflected markers on the last row. A row is skipped when
                // the module beside it in column 1 is already set.
                rowPos = spacing;
                while (rowPos < size - firstWidth)
                {
                    if (Modules[rowPos * size + 1] == 0)
                    {
                        Modules[rowPos * size] = 5;
                        Modules[rowPos * size + 1] = Modules[(rowPos - 1) * size] = Modules[(rowPos - 1) * size + 1] = Modules[(rowPos + 1) * size] = Modules[(rowPos + 1) * size + 1] = 4;
                        Modules[size * size - rowPos - 1] = 5;
                        Modules[size * (size - 1) - rowPos] = Modules[size * (size - 1) - rowPos - 1] = Modules[size * (size - 1) - rowPos - 2] = Modules[size * size - rowPos - 2] = Modules[size * size - rowPos] = 4;
                    }
                    rowPos += spacing;
                }
            }
        }
        // Interleaved codewords are placed row-major into every module still 0. When the bits run
        // out the loop stops, and any remaining empty modules stay 0 and are drawn light.
        dataBits = CodewordsToBinary();
        count = size * size;
        position = 0;
        bitPos = 0;
        dataBitLength = dataBits.Length;
        for (; position < count; position++)
        {
            if (Modules[position] == 0)
            {
                if (bitPos >= dataBitLength)
                {
                    break;
                }
                Modules[position] = ToBit(dataBits[bitPos]);
                bitPos++;
            }
        }
        // ApplyMask flips data modules in place and returns the chosen mask number, 0 to 3.
        maskIndex = ApplyMask(ref Modules, size);
        // Format data is 8 bits of version + 20, 2 bits of level and 2 bits of mask. Version 1,
        // level 1 and mask 2 give 00010101 01 10, which splits into nibbles 1, 5 and 6.
        formatBits = ToPaddedBinary(RequestedVersion + 20, 8) + ToPaddedBinary(eccLevel, 2) + ToPaddedBinary(maskIndex, 2);
        formatNibbles = new int[3];
        for (nibble = 0; nibble < 12; nibble += 4)
        {
            formatNibbles[nibble / 4] = System.Convert.ToInt32(formatBits.Substring(nibble, 4), 2);
        }
        // Four parity nibbles from a Reed-Solomon encoder with field parameter 19 follow the three
        // data nibbles, making 28 format bits.
        fieldSize = 19;
        encoder = new ReedSolomonEncoder();
        encoder.InitField(fieldSize);
        dataCount = 3;
        ecCount = 4;
        block = new int[dataCount + ecCount];
        System.Array.Copy(formatNibbles, 0, block, 0, dataCount);
        encoder.BuildGenerator(ecCount, 1);
        encoder.ComputeRemainder(ref block, dataCount);
        for (parity = 3; parity < block.Length; parity++)
        {
            formatBits += ToPaddedBinary(block[parity], 4);
        }
        // Both copies receive the same bits, 65 for dark and 64 for light. Only the first 28 of
        // the 34 reserved slots are written; the rest stay light at 64.
        for (bitIndex = 0; bitIndex < formatBits.Length; bitIndex++)
        {
            int formatValue = formatBits[bitIndex] == '1' ? 65 : 64;
            Modules[formatPositions2[bitIndex]] = formatValue;
            Modules[formatPositions1[bitIndex]] = formatValue;
        }
    }

    /// <summary>
    /// Write the mode indicator of a segment.
    /// </summary>
    private void AddModeIndicator(int mode)
    {
        // Both text submodes share indicator 2, and submode changes inside a segment use the 62
        // value instead. The other modes use their own number as a 4-bit indicator. Any other code
        // adds nothing.
        if (mode == 1)
        {
            bitLengths.Add(4);
            bitValues.Add(1);
            return;
        }
        if (mode == 17 || mode == 18)
        {
            bitLengths.Add(4);
            bitValues.Add(2);
            return;
        }
        if (mode == 3)
        {
            bitLengths.Add(4);
            bitValues.Add(3);
            return;
        }
        if (mode == 4)
        {
            bitLengths.Add(4);
            bitValues.Add(4);
            return;
        }
        if (mode == 5)
        {
            bitLengths.Add(4);
            bitValues.Add(5);
            return;
        }
        if (mode == 6)
        {
            bitLengths.Add(4);
            bitValues.Add(6);
            return;
        }
        if (mode == 7)
        {
            bitLengths.Add(4);
            bitValues.Add(7);
            return;
        }
        if (mode == 8)
        {
            bitLengths.Add(4);
            bitValues.Add(8);
        }
    }

    /// <summary>
    /// Get unit length of version vers
    /// </summary>
    protected int GetModuleCount(int versionNumber)
    {
        // Version 1 gives 23 modules per side, and each further version adds 2.
        int baseSize = 23;
        int step = 2;
        return baseSize + step * (versionNumber - 1);
    }

    /// <summary>
    /// Put the positioning pattern
    /// </summary>
    protected void PlaceBlock(int[] pattern, int size, int left, int top)
    {
        // The pattern is indexed x + 8 * y, so each group of 8 entries is one row. Entries of 1
        // become dark finder code 3, and everything else becomes light finder code 2, overwriting
        // what was there.
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 8; y++)
            {
                if (pattern[x + 8 * y] == 1)
                {
                    Modules[(y + top) * size + (x + left)] = 3;
                }
                else
                {
                    Modules[(y + top) * size + (x + left)] = 2;
                }
            }
        }
    }

    /// <summary>
    /// When the module is black returns as true
    /// </summary>
    protected bool IsDataBit(int module)
    {
        // Codes 1, 3, 5, 17, 33 and 65 are drawn dark. Every other code, including 0, 2, 4 and 64,
        // is light.
        if (module == 3 || module == 17 || module == 1)
        {
            return true;
        }
        if (module != 65 && module != 5)
        {
            return module == 33;
        }
        return true;
    }

    /// <summary>
    /// Convert a char value to an int that is used to generate a module
    /// </summary>
    protected int ToBit(char c)
    {
        // Any character other than '1' gives 0, the light data code.
        if (c == '1')
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Convert number list to binary string
    /// </summary>
    private string CodewordsToBinary()
    {
        // Each interleaved codeword becomes 8 bits, in interleaved order.
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        for (int count = InterleavedCodewords.Count, i = 0; i < count; i++)
        {
            builder.Append(ToPaddedBinary(InterleavedCodewords[i], 8));
        }
        return builder.ToString();
    }

    /// <summary>
    /// Transform the int value to binary string, dist. length is 'length'
    /// </summary>
    protected string ToPaddedBinary(int value, int length)
    {
        // Only pads; a value that needs more than length bits comes back longer. ToPaddedBinary(5,
        // 4) gives "0101".
        string binary = System.Convert.ToString(value, 2);
        return binary.PadLeft(length, '0');
    }

    /// <summary>
    /// Process mask method
    /// </summary>
    private int ApplyMask(ref int[] modules, int size)
    {
        int col, row, mask;
        int[] maskPatterns;
        // One score per mask, index 0 to 3; ApplyMask picks the smallest.
        int[] penalties = new int[4];
        maskPatterns = new int[size * size];
        int[] trial = new int[size * size];
        col = 0;
        for (; col < size; col++)
        {
            row = 0;
            for (; row < size; row++)
            {
                // For data modules (code 0 or 1), bits 2, 4 and 8 record whether masks 1, 2 and 3
                // flip that module, using 1-based i = row + 1 and j = col + 1. At row 0, column 0:
                // (1+1) % 2 = 0 adds 2; (2 % 3 + 1 % 3) % 2 = 1 adds nothing; (0 + 0 + 1 + 1) % 2
                // = 0 adds 8, giving 10.
                if (modules[row * size + col] <= 1)
                {
                    if ((row + 1 + (col + 1)) % 2 == 0)
                    {
                        maskPatterns[row * size + col] += 2;
                    }
                    if (((row + 1 + (col + 1)) % 3 + (col + 1) % 3) % 2 == 0)
                    {
                        maskPatterns[row * size + col] += 4;
                    }
                    if (((row + 1) % (col + 1) + (col + 1) % (row + 1) + (row + 1) % 3 + (col + 1) % 3) % 2 == 0)
                    {
                        maskPatterns[row * size + col] += 8;
                    }
                }
                else
                {
                    // Non-data modules get 129, whose bits 2, 4 and 8 are all clear, and which
                    // EvaluatePenalty treats as a run break.
                    maskPatterns[row * size + col] = 129;
                }
            }
        }
        col = 0;
        int bestMask;
        bool flip;
        int xorValue;
        for (; col < size; col++)
        {
            row = 0;
            for (; row < size; row++)
            {
                // XOR with 255 for dark data modules makes a set mask bit mean "dark after that
                // mask". Light modules keep their pattern bits as they are. A dark module with
                // pattern 10 becomes 245, which has bit 4 set, so mask 2 leaves it dark.
                if (modules[row * size + col] != 129)
                {
                    if (modules[row * size + col] == 1)
                    {
                        xorValue = 255;
                    }
                    else
                    {
                        xorValue = 0;
                    }
                    trial[row * size + col] = maskPatterns[row * size + col] ^ xorValue;
                }
                else
                {
                    trial[row * size + col] = maskPatterns[row * size + col];
                }
            }
        }
        // Masks 1 to 3 are scored on the same trial array, each reading its own bit.
        mask = 1;
        for (; mask < 4; mask++)
        {
            penalties[mask] = EvaluatePenalty(ref trial, size, mask);
        }
        // The trial is rebuilt with raw values for data modules and 0 for the other modules, then
        // scored as mask 0.
        col = 0;
        for (; col < size; col++)
        {
            row = 0;
            for (; row < size; row++)
            {
                if (modules[row * size + col] != 129)
                {
                    if (modules[row * size + col] <= 1)
                    {
                        trial[row * size + col] = modules[row * size + col];
                    }
                    else
                    {
                        trial[row * size + col] = 0;
                    }
                }
                else
                {
                    trial[row * size + col] = maskPatterns[row * size + col];
                }
            }
        }
        penalties[0] = EvaluatePenalty(ref trial, size, 0);
        // The strict comparison keeps the lower mask number on a tie.
        bestMask = 0;
        int lowestPenalty = penalties[0];
        mask = 1;
        for (; mask < 4; mask++)
        {
            if (penalties[mask] < lowestPenalty)
            {
                bestMask = mask;
                lowestPenalty = penalties[mask];
            }
        }
        // Mask 0 leaves the modules as placed. Otherwise each data module whose pattern has the
        // chosen mask's bit is inverted; finder, alignment and format codes are never changed.
        if (bestMask > 0)
        {
            col = 0;
            for (; col < size; col++)
            {
                row = 0;
                for (; row < size; row++)
                {
                    flip = false;
                    switch (bestMask)
                    {
                        case 1:
                            if ((maskPatterns[row * size + col] & 2) != 0)
                            {
                                flip = true;
                            }
                            break;
                        case 2:
                            if ((maskPatterns[row * size + col] & 4) != 0)
                            {
                                flip = true;
                            }
                            break;
                        case 3:
                            if ((maskPatterns[row * size + col] & 8) != 0)
                            {
                                flip = true;
                            }
                            break;
                    }
                    if (flip && modules[row * size + col] <= 1)
                    {
                        if (modules[row * size + col] == 1)
                        {
                            modules[row * size + col] = 0;
                        }
                        else
                        {
                            modules[row * size + col] = 1;
                        }
                    }
                }
            }
        }
        return bestMask;
    }

    /// <summary>
    /// Evaluate the index mixed with penalty.
    /// </summary>
    private int EvaluatePenalty(ref int[] modules, int size, int mask)
    {
        int col, row, pattern;
        byte[] bits;
        int runCount;
        // bits gets 1 where a module is dark under the given mask and 0 otherwise. Entries equal
        // to 129 are copied so they break runs.
        int penalty = 0;
        bits = new byte[size * size];
        col = 0;
        int index;
        for (; col < size; col++)
        {
            row = 0;
            for (; row < size; row++)
            {
                index = row * size + col;
                if (modules[index] != 129)
                {
                    // For masks 1 to 3, the matching bit of the trial value decides dark; when
                    // that bit is clear, the entry stays 0.
                    switch (mask)
                    {
                        case 1:
                            if ((modules[index] & 2) == 0)
                            {
                                continue;
                            }
                            bits[index] = 1;
                            continue;
                        case 2:
                            if ((modules[index] & 4) == 0)
                            {
                                continue;
                            }
                            bits[index] = 1;
                            continue;
                        case 3:
                            if ((modules[index] & 8) == 0)
                            {
                                continue;
                            }
                            bits[index] = 1;
                            continue;
                        default:
                            continue;
                    }
                }
                bits[index] = (byte)modules[index];
            }
        }
        col = 0;
        for (; col < size; col++)
        {
            row = 0;
            // Vertical windows of seven modules are weighted 64 down to 1 from top to bottom. 87
            // is 1010111 and 117 is 1110101, and each match adds 50.
            for (; row < size - 7; row++)
            {
                pattern = 0;
                if (bits[row * size + col] == 1)
                {
                    pattern += 64;
                }
                if (bits[(row + 1) * size + col] == 1)
                {
                    pattern += 32;
                }
                if (bits[(row + 2) * size + col] == 1)
                {
                    pattern += 16;
                }
                if (bits[(row + 3) * size + col] == 1)
                {
                    pattern += 8;
                }
                if (bits[(row + 4) * size + col] == 1)
                {
                    pattern += 4;
                }
                if (bits[(row + 5) * size + col] == 1)
                {
                    pattern += 2;
                }
                if (bits[(row + 6) * size + col] == 1)
                {
                    pattern++;
                }
                if (pattern == 87 || pattern == 117)
                {
                    penalty += 50;
                }
            }
        }
        row = 0;
        for (; row < size; row++)
        {
            col = 0;
            // The same seven-module check along each row, weighted 64 down to 1 from left to
            // right.
            for (; col < size - 7; col++)
            {
                pattern = 0;
                if (bits[row * size + col] == 1)
                {
                    pattern += 64;
                }
                if (bits[row * size + col + 1] == 1)
                {
                    pattern += 32;
                }
                if (bits[row * size + col + 2] == 1)
                {
                    pattern += 16;
                }
                if (bits[row * size + col + 3] == 1)
                {
                    pattern += 8;
                }
                if (bits[row * size + col + 4] == 1)
                {
                    pattern += 4;
                }
                if (bits[row * size + col + 5] == 1)
                {
                    pattern += 2;
                }
                if (bits[row * size + col + 6] == 1)
                {
                    pattern++;
                }
                if (pattern == 87 || pattern == 117)
                {
                    penalty += 50;
                }
            }
        }
        col = 0;
        byte current;
        // Runs of equal values down each column: a run with a count of 3 or more adds (3 + count)
        // * 4, so a count of 5 adds 32. A 129 entry closes the current run.
        for (; col < size; col++)
        {
            current = bits[col];
            runCount = 1;
            row = 0;
            for (; row < size; row++)
            {
                if (bits[row * size + col] != 129)
                {
                    if (bits[row * size + col] == current)
                    {
                        runCount++;
                    }
                    else
                    {
                        if (runCount >= 3)
                        {
                            penalty += (3 + runCount) * 4;
                        }
                        runCount = 1;
                        current = bits[row * size + col];
                    }
                }
                else
                {
                    if (runCount >= 3)
                    {
                        penalty += (3 + runCount) * 4;
                    }
                    runCount = 1;
                    current = bits[row * size + col];
                }
            }
            // The run that reaches the bottom edge is scored after the inner loop ends.
            if (runCount >= 3)
            {
                penalty += (3 + runCount) * 4;
            }
        }
        row = 0;
        // The same run scoring along each row, closing at 129 entries and at the right edge.
        for (; row < size; row++)
        {
            current = bits[row * size];
            runCount = 1;
            col = 0;
            for (; col < size; col++)
            {
                if (bits[row * size + col] != 129)
                {
                    if (bits[row * size + col] == current)
                    {
                        runCount++;
                    }
                    else
                    {
                        if (runCount >= 3)
                        {
                            penalty += (3 + runCount) * 4;
                        }
                        runCount = 1;
                        current = bits[row * size + col];
                    }
                }
                else
                {
                    if (runCount >= 3)
                    {
                        penalty += (3 + runCount) * 4;
                    }
                    runCount = 1;
                    current = bits[row * size + col];
                }
            }
            if (runCount >= 3)
            {
                penalty += (3 + runCount) * 4;
            }
        }
        // Higher totals mean worse masks; ApplyMask keeps the mask with the lowest total.
        return penalty;
    }
}
