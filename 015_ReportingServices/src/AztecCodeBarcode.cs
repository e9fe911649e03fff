/*
 * Builds an Aztec symbol as a square grid of module values and turns the dark ones into drawn
 * boxes. Initialize checks the input and calls DrawModules, which runs InitCode. For non-empty
 * text, ParseInputText turns characters and tilde escapes into byte values and marker codes.
 * CreateBitstring packs these into mode-switched bit groups and GetMessageWords cuts the bits into
 * stuffed codewords; Reed–Solomon check words, the mode message and the data spiral are then laid
 * into _aztecCodeMatrix. With empty text and a rune value from 0 to 255, only an 11×11 core with a
 * mode message is built. Fields such as _messageData, tildeCodeValues, _buffer and _buffer2 are
 * filled by one step and read by the next, so the steps depend on that order.
 */
using Neodynamic.ReportingServices;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;

/// <summary>
/// Define the Aztec 2D symbology barcodes. 
/// Supports standard barcodes (Aztec - ISO/IEC 24778) and Aztec Runes barcodes.
/// </summary>
internal class AztecCodeBarcode : BarcodeEncoder
{
    /// <summary>
    /// Set by DrawModules as it walks the matrix: currentX takes the x of each module visited and
    /// currentY grows by one moduleSize per row.
    /// </summary>
    private double currentY;
    private double currentX;
    /// <summary>
    /// Side length of one square module, used as the step between columns and rows when boxes are
    /// placed; the constructor sets 0.02.
    /// </summary>
    private double moduleSize;

    /// <summary>
    /// One row per symbol format, searched over indices 0 to 35. Column 0 is the layer count, 1 the
    /// matrix size, 2 the codeword slots, 3 the word size in bits, and 4 the bit capacity compared
    /// with the needed bits. Indices 0, 2, 4 and 6 are treated as compact.
    /// </summary>
    private static readonly int[,] MaxCapacity;
    /// <summary>
    /// 32 rows: column 0 holds the value written to the bit stream, and columns 1 to 5 hold the
    /// code each mode encodes with that value.
    /// </summary>
    private static readonly int[,] Table;

    /// <summary>
    /// Byte values from the text plus the markers 1001 (~1) and 1002 (~7), produced by
    /// ParseInputText and read by CreateBitstring.
    /// </summary>
    private int[] _messageData;
    /// <summary>
    /// Row index into MaxCapacity chosen by InitCode; a non-Auto AztecCodeFormat value is this
    /// index plus 1, and -1 marks that no format fits.
    /// </summary>
    private int _aztecCodeFormat;
    /// <summary>
    /// Module grid indexed [x, y]: 0 light, 1 dark, 2 light reference-grid module, 3 dark
    /// reference-grid module.
    /// </summary>
    private int[,] _aztecCodeMatrix;
    /// <summary>
    /// First and second bit of each two-module pair that RenderData places, filled in step by
    /// ConvertWords.
    /// </summary>
    private char[] _buffer;
    private char[] _buffer2;
    /// <summary>
    /// Turns each text character into bytes; replaced by SetEncodingName.
    /// </summary>
    private System.Text.Encoding _DataEncoding;

    /// <summary>
    /// Number carried by each ~7 escape, keyed by the index of its 1002 marker in _messageData.
    /// </summary>
    protected Dictionary<int, int> tildeCodeValues = new Dictionary<int, int>();

    public AztecCodeBarcode() :
        base()
    {
        // With these defaults each character of the text maps to one byte until SetEncodingName
        // changes the encoding.
        moduleSize = 0.02;
        currentX = 0;
        
        //default Data Encoding - to provide a safe C# string conversion
        _DataEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
    }

    public override bool HasValidInput()
    {
        // Input is accepted here; empty input and data that does not fit are rejected later by
        // Initialize and InitCode with BarcodeException.
        return true;
    }

    public double GetModuleSize()
    {
        return moduleSize;
    }

    public void SetModuleSize(double value)
    {
        moduleSize = value;
    }

    /// <summary>
    /// Share of the symbol, in percent, kept for error correction; 23 unless set.
    /// </summary>
    private int _percentEC = 23;
    /// <summary>
    /// Gets a value indicating the minimum error correction ratio to use. Between 1% and 99%
    /// </summary>
    public int GetErrorCorrectionPercent()
    {
        return _percentEC;
    }

    public void SetErrorCorrectionPercent(int value)
    {
        // Values outside 1–99 raise no error but fall back to the default 23.
        if (value >= 1 && value <= 99)
            _percentEC = value;
        else
            _percentEC = 23;
    }

    private AztecCodeFormat _aztecFormat;
    public AztecCodeFormat GetCodeFormat()
    {
        return _aztecFormat;
    }

    public void SetCodeFormat(AztecCodeFormat value)
    {
        _aztecFormat = value;
    }

    /// <summary>
    /// A value from 0 to 255 selects the rune path in InitCode when the text is empty; -1 means no
    /// rune.
    /// </summary>
    private int _aztecRune = -1;
    /// <summary>
    /// Gets the Value for the Aztec Rune barcode 
    /// -1 when no rune value is set
    /// </summary>
    public int GetEciValue()
    {
        return _aztecRune;
    }

    public void SetEciValue(int value)
    {
        // Any value outside 0–255 switches the rune off rather than failing.
        if (value >= 0 && value <= 255)
            _aztecRune = value;
        else
            _aztecRune = -1;
    }

    private string _dataEncodingWindowsCodePageName = "ISO-8859-1";
    public string GetEncodingName()
    {
        return _dataEncodingWindowsCodePageName;
    }

    public void SetEncodingName(string value)
    {
        // The stored name keeps the given string even when a fallback encoding is used below.
        _dataEncodingWindowsCodePageName = value; 
        try 
        {
            // Tries the string as an encoding name, then as a numeric code page, and finally falls
            // back to ISO-8859-1, so this setter never throws for a bad name.
            _DataEncoding = System.Text.Encoding.GetEncoding(value);
        }
        catch
        {
            try
            {
                _DataEncoding = System.Text.Encoding.GetEncoding(Int32.Parse(value));
            }
            catch
            {
                _DataEncoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            }
        }
    }

    /// <summary>
    /// When false, '~' is ordinary data and ParseInputText encodes every character as it is.
    /// </summary>
    protected bool enableEscapes;
    public bool GetEnableEscapes()
    {
        return enableEscapes;
    }

    public void SetEnableEscapes(bool value)
    {
        enableEscapes = value;
    }

    #region Protected fields and methods

    /// <summary>
    /// Builds _messageData. With escapes on, a tilde starts a sequence: ~1 adds 1001; ~7 plus six
    /// digits adds 1002 and records the number; ~d plus three digits adds that byte; ~h plus two
    /// hex digits adds that byte; ~~ adds one tilde. Malformed ~7, ~d and ~h sequences throw
    /// BarcodeException with codes 14001, 14002 and 14003.
    /// </summary>
    protected void ParseInputText(string message)
    {
        // Empty text is only allowed when a rune value from 0 to 255 is set.
        if (string.IsNullOrEmpty(message))
        {
            if (_aztecRune <= -1 || _aztecRune >= 256)
                throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }
        
        //set _messageData
        int messageLength = message.Length;
        // Holds the ~h value so it can be range-checked before it is added.
        int value;
        List<int> datal = new List<int>();
        for (int c = 0; c < messageLength; c++)
        {
            // Plain characters go through _DataEncoding.GetBytes one character at a time, so a
            // multi-byte encoding adds several byte values for one character.
            if(this.enableEscapes)
            {
                if (message[c] == '~')
                {
                    if (c + 1 < messageLength)
                    {
                        if (message[c + 1] == '1')
                        {
                            // 1001 lies outside the byte range 0–255, so CreateBitstring can tell
                            // it apart from data; c++ skips the '1'.
                            datal.Add(1001);
                            c++;
                            continue;
                        }
                        else if (message[c + 1] == '7')
                        {
                            // Needs six digits at positions c+2 to c+7; e.g. "~7000123" records
                            // 123 and moves c to the last digit. Fewer characters or any non-digit
                            // throws 14001.
                            if (c + 7 < messageLength &&
                                IsDigit(message[c + 2]) && IsDigit(message[c + 3]) && IsDigit(message[c + 4]) &&
                                IsDigit(message[c + 5]) && IsDigit(message[c + 6]) && IsDigit(message[c + 7]))
                            {
                                try
                                {
                                    int v = Int32.Parse(message.Substring(c + 2, 6));
                                    datal.Add(1002);
                                    // The index in datal equals the index in _messageData after
                                    // ToArray, which is where CreateBitstring looks the number up.
                                    tildeCodeValues[datal.Count - 1] = v;
                                    c = c + 7;
                                    continue;
                                }
                                catch
                                {
                                    throw new BarcodeException(14001, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14001]);
                                }
                            }
                            else
                                throw new BarcodeException(14001, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14001]);
                        }
                        else if (message[c + 1] == 'd')
                        {
                            // Takes exactly three decimal digits; e.g. "~d065" adds 65, while
                            // "~d300" fails in Byte.Parse and becomes error 14002.
                            if (c + 4 < messageLength &&
                                IsDigit(message[c + 2]) && IsDigit(message[c + 3]) && IsDigit(message[c + 4]))
                            {
                                try
                                {
                                    datal.Add(Byte.Parse(message.Substring(c + 2, 3)));
                                    c += 4;
                                    continue;
                                }
                                catch
                                {
                                    throw new BarcodeException(14002, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14002]);
                                }
                            }
                            else
                                throw new BarcodeException(14002, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14002]);
                        }
                        else if (message[c + 1] == 'h')
                        {
                            // Requires both hex characters at c+2 and c+3; e.g. "~h41" adds 65,
                            // and non-hex characters make Convert throw and end as 14003.
                            if (c + 3 < messageLength)
                            {
                                try
                                {
                                    value = Convert.ToInt32(message.Substring(c + 2, 2), 16);
                                    if (value > 255)
                                        throw new BarcodeException(14003, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14003]);
                                    datal.Add(value);
                                    c += 3;
                                    continue;
                                }
                                catch
                                {
                                    // This catch also receives the exception thrown just above and
                                    // rethrows it with the same code.
                                    throw new BarcodeException(14003, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14003]);
                                }
                            }
                            else
                                throw new BarcodeException(14003, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14003]);
                        }
                        else if (message[c + 1] == '~')
                        {
                            //out as byte
                            datal.Add((byte)message[c + 1]);
                            // Skipping the second tilde makes "~~" a single tilde byte.
                            c++;
                            continue;
                        }
                        else
                        {
                            //out next char
                            datal.AddRange(UnitConversion.ToIntArray(_DataEncoding.GetBytes(message.Substring(c, 1))));
                            // Any other character after '~' leaves the tilde as data; the loop
                            // reaches that character on its next pass, so "~x" gives the bytes of
                            // '~' and then 'x'.
                            continue;
                        }
                    }
                    else
                    {
                        //out -- out of bounds - out char
                        datal.AddRange(UnitConversion.ToIntArray(_DataEncoding.GetBytes(message.Substring(c, 1))));
                        // A tilde as the last character is encoded as a plain tilde.
                        continue;
                    }
                }
                else
                {
                    //out next char
                    datal.AddRange(UnitConversion.ToIntArray(_DataEncoding.GetBytes(message.Substring(c, 1))));
                    continue;
                }
            }
            else
            {
                //ignore escape chars (escapes disabled)
                datal.AddRange(UnitConversion.ToIntArray(_DataEncoding.GetBytes(message.Substring(c, 1))));
                continue;
            }

        }
        _messageData = datal.ToArray();
    }

    /// <summary>
    /// The string overload tests only the first character; null or empty gives false.
    /// </summary>
    protected bool IsDigit(string c)
    {
        string value = c;

        if (value == null || value.Length == 0)
            return false;

        return IsDigit(c[0]);
    }

    protected bool IsDigit(char c)
    {
        return IsDigit((byte)c);
    }

    protected bool IsDigit(byte b)
    {
        // 48–57 are the character codes of '0' through '9'.
        return (b >= 48 && b <= 57) ? true : false; 
    }

    #endregion Protected fields and methods

    #region Render fields and methods

    /// <summary>
    /// Chooses between the standard path, used for non-empty text, and the rune path, used for
    /// empty text with a rune value, and fills _aztecCodeMatrix with the result.
    /// </summary>
    private void InitCode()
    {
        int size;

        if (GetText() != null && GetText().Length > 0)
        {
            //Standard Aztec Code
            ParseInputText(GetText());
            string bitstring = CreateBitstring(_messageData);
            int bitstringLength = bitstring.Length;

            // ecWords is a bit count, the message bits grown so that _percentEC percent of the
            // total is left over; e.g. 100 bits at 23% gives ceil(10000 / 77) = 130.
            int ecWords = (int)Math.Ceiling(bitstringLength * 100 / ((double)(100 - _percentEC)));
            // Extra words added to the requirement, scaled by the word size below; at 23% this is
            // ceil(300 / 77) = 4.
            int ecWordsBits = (int)Math.Ceiling(300.0 / (100 - _percentEC));
            // Auto begins its search at index 0; a fixed format only maps its enum value to the
            // table index.
            if (_aztecFormat == AztecCodeFormat.Auto)
                _aztecCodeFormat = 0;
            else
                _aztecCodeFormat = (int)_aztecFormat - 1; //to align enum values with params array indice


            // Compares column 4 with ecWords plus ecWordsBits whole words. A fixed format that is
            // too small gives -1, while Auto searches upward for the first row that fits.
            if (MaxCapacity[_aztecCodeFormat, 4] < ecWords + (ecWordsBits*MaxCapacity[_aztecCodeFormat, 3]))
            {
                if (_aztecFormat == AztecCodeFormat.Auto)
                    _aztecCodeFormat = FindFormatIndex(_aztecCodeFormat, ecWords, ecWordsBits);
                else
                    _aztecCodeFormat = -1;
            }
            if (_aztecCodeFormat == -1)
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);

            // The word size of the chosen format decides how GetMessageWords cuts and stuffs the
            // bits.
            int wordSize = MaxCapacity[_aztecCodeFormat, 3];
            int[] messageWords = GetMessageWords(wordSize, bitstring);
            int totalWords = messageWords.Length;
            // Codeword slots left after the message words are used for check words; the clamp
            // keeps a message that fills every slot from producing a negative size.
            int padding = MaxCapacity[_aztecCodeFormat, 2] - totalWords;
            if (padding < 0) padding = 0;
            // One spare slot beyond message and check words; after ConvertWords reverses the
            // array, this slot comes first and is skipped.
            int[] dataWords = new int[totalWords + padding + 1];
            Array.Copy(messageWords, dataWords, totalWords);

            // The constant handed to InitTables depends only on the word size.
            int blockSize = GetBlockSize(wordSize);
            if (padding > 0)
            {
                ReedSolomonEncoder rs = new ReedSolomonEncoder();
                rs.InitTables(blockSize);
                rs.BuildGenerator(padding, 1);
                // The array is passed by reference with the message length, leaving the slots
                // after the message words to the encoder.
                rs.ComputeCheckWords(ref dataWords, totalWords);
            }
            size = MaxCapacity[_aztecCodeFormat, 1];
            int layers = MaxCapacity[_aztecCodeFormat, 0];
            // totalWords counts only message words, which is the count the mode message carries.
            string modeMessage = GenerateModeMessage(IsCompact(), layers, totalWords);
            EncodeData(size, wordSize, IsCompact(), modeMessage, dataWords);
            // Stores the format actually used, converted back to the enum by adding 1.
            GetCache().Add("AztecCodeFormat", (AztecCodeFormat) (_aztecCodeFormat + 1));
            return;
        }

        //Aztec Rune (multi-length data bits)
        if (_aztecRune > -1 && _aztecRune < 256)
        {
            // Rune path: the 8-bit rune value is split into two 4-bit words and five check words
            // are added; the data layers and reference grid are not drawn.
            ReedSolomonEncoder rs = new ReedSolomonEncoder();
            
            rs.InitTables(19);
            // E.g. rune 65 gives "01000001", so the words are 4 and 1.
            string dataBits = ToBitString(_aztecRune, 8, true);
            int[] dataWords = new int[8];
            dataWords[0] = Convert.ToInt32(dataBits.Substring(0, 4), 2);
            dataWords[1] = Convert.ToInt32(dataBits.Substring(4, 4), 2);
            rs.BuildGenerator(5, 1);
            rs.ComputeCheckWords(ref dataWords, 2);
            StringBuilder stringbuilder = new StringBuilder();
            // Seven 4-bit words give 28 bits, which PlaceModeMessage lays out as 7 per side.
            for(int i=0; i<7; i++)
                stringbuilder.Append(ToBitString(dataWords[i] ^ 0xa, 4, true));

            // Fixed 11×11 compact symbol: centre 5, search pattern radius 4, mode message ring at
            // radius 5.
            size = 11;
            _aztecCodeMatrix = new int[size, size];
            RenderSearchPattern(size, true);
            RenderOrientationPattern(size, true);
            PlaceModeMessage(stringbuilder.ToString(), size, true);
        }
    }        
           
    /// <summary>
    /// The order matters: the reference grid must be in place before the mode message and the data,
    /// because both skip cells holding 2 or 3. The grid is drawn after the search pattern and
    /// replaces its centre lines with grid values of the same shade.
    /// </summary>
    private void EncodeData(int size, int wordSize, bool compact, string message, int[] dataWords)
    {
        _aztecCodeMatrix = new int[size, size];
        RenderSearchPattern(size, compact);
        RenderOrientationPattern(size, compact);
        RenderReferenceGrid(size, compact);
        PlaceModeMessage(message, size, compact);
        RenderData(dataWords, wordSize, size, compact);
    }

    /// <summary>
    /// Draws concentric square rings around the centre (radius 4 compact, 6 full), alternating dark
    /// and light by their distance from the centre.
    /// </summary>
    private void RenderSearchPattern(int s, bool compact)
    {
        int r = compact ? 4 : 6;
        int cf = (s - 1) / 2;
        int i2 = 0;
        for (int i = -r; i <= r; i++)
        {
            for (int j = -r; j <= r; j++)
            {
                // Chebyshev distance 0 gives 1, 1 gives 0, 2 gives 1, and so on, so the centre is
                // dark and rings alternate.
                i2 = (Math.Max(Math.Abs(i), Math.Abs(j)) + 1) % 2;
                _aztecCodeMatrix[i + cf, j + cf] = i2;
            }

        }
    }

    /// <summary>
    /// Marks six dark modules on the ring just outside the search pattern (distance r+1): three
    /// around the top-left corner, two at the top-right, and one at the bottom-right, with x as the
    /// first index.
    /// </summary>
    private void RenderOrientationPattern(int s, bool compact)
    {
        int r = compact ? 4 : 6;
        int size = (s - 1) / 2;
        _aztecCodeMatrix[-r - 1 + size, -r + size] = 1;
        _aztecCodeMatrix[-r - 1 + size, -r - 1 + size] = 1;
        _aztecCodeMatrix[-r + size, -r - 1 + size] = 1;
        _aztecCodeMatrix[r + 1 + size, -r - 1 + size] = 1;
        _aztecCodeMatrix[r + 1 + size, r + size] = 1;
        _aztecCodeMatrix[r + 1 + size, -r + size] = 1;
    }

    /// <summary>
    /// Only full-size symbols get a grid: every row and column whose offset from the centre is a
    /// multiple of 16 gets values 2 and 3 alternately.
    /// </summary>
    private void RenderReferenceGrid(int s, bool compact)
    {
        if (!compact)
        {
            int nr = (s - 1) / 2;
            for (int i = -nr; i <= nr; i++)
            {
                for (int j = -nr; j <= nr; j++)
                {
                    // C# remainder keeps the sign, but a result of 0 still marks every negative
                    // multiple of 16.
                    if (i % 16 == 0 || j % 16 == 0)
                    {
                        // An even offset sum gives 3 (dark) and an odd one gives 2 (light), so the
                        // centre cell is dark, matching the search pattern where the two overlap.
                        if ((i + j + 1) % 2 == 0)
                        {
                            _aztecCodeMatrix[i + nr, j + nr] = 2;
                        }
                        else
                        {
                            _aztecCodeMatrix[i + nr, j + nr] = 3;
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Places the Mode Message around the search pattern.
    /// </summary>
    /// <param name="message"> the Mode Message. </param>
    /// <param name="matrixSize"> the size of the symbol matrix. </param>
    /// <param name="compact"> indicates if the symbol is a compact one. </param>
    public void PlaceModeMessage(string message, int matrixSize, bool compact)
    {
        // Writes message.Length/4 bits per side, clockwise: the top row left to right just above
        // the search-pattern ring, the right column downward, the bottom row right to left, and
        // the left column upward. Full symbols have 40 bits, 10 per side; compact symbols have 28
        // bits, 7 per side.
        int center = (matrixSize - 1) / 2;
        int mr = 6;
        if (compact)
            mr = 4;
        int length = message.Length / 4;
        
        int x = center - mr + 1;
        int y = center - mr - 1;

        for (int i = 0; i < length; i++)
        {
            if (!compact)
            {
                // On a full symbol each side crosses the centre grid line once; the shift
                // persists, so the remaining bits move one module along and the line is left
                // intact.
                if (_aztecCodeMatrix[x + i, y] == 2 || _aztecCodeMatrix[x + i, y] == 3)
                {
                    x++;
                }
            }
            _aztecCodeMatrix[x + i, y] = GetValue(message[i]);
        }

        x = center + mr + 1;
        y = center - mr + 1;
        for (int i = 0; i < length; i++)
        {
            if (!compact)
            {
                if (_aztecCodeMatrix[x, y + i] == 2 || _aztecCodeMatrix[x, y + i] == 3)
                {
                    y++;
                }
            }
            _aztecCodeMatrix[x, y + i] = GetValue(message[length + i]);
        }

        y = center + mr + 1;
        x = center + mr - 1;
        for (int i = 0; i < length; i++)
        {
            if (!compact)
            {
                if (_aztecCodeMatrix[x - i, y] == 2 || _aztecCodeMatrix[x - i, y] == 3)
                {
                    x--;
                }
            }
            _aztecCodeMatrix[x - i, y] = GetValue(message[length * 2 + i]);
        }

        y = center + mr - 1;
        x = center - mr - 1;
        for (int i = 0; i < length; i++)
        {
            if (!compact)
            {
                if (_aztecCodeMatrix[x, y - i] == 2 || _aztecCodeMatrix[x, y - i] == 3)
                {
                    y--;
                }
            }
            _aztecCodeMatrix[x, y - i] = GetValue(message[length * 3 + i]);
        }
    }

    /// <summary>
    /// Lays the codeword bits in two-module-wide square bands, one per layer, moving outward from
    /// the mode-message ring. Each band is written top, right, bottom, left, taking one bit pair
    /// from _buffer and _buffer2 per step, until the buffers run out or a layer would start outside
    /// the matrix.
    /// </summary>
    private void RenderData(int[] dataWords, int wordSize, int matrixSize, bool compact)
    {
        int mr = (matrixSize - 1) / 2;
        int radius = compact ? 4 : 6;
        // After the reverse in ConvertWords, the innermost layer gets the words from the end of
        // dataWords.
        ConvertWords(wordSize, dataWords);
        if (_buffer != null)
        {
            if (_buffer2 != null)
            {
                int upper = 0;
                int layer = 1;
                // x2 is the first column of the current top band; it moves two modules outward per
                // layer.
                int x2 = mr - (radius + 1);
                int offset = 0;
                int y = 0;
                int cnt = 0;
                int lineoffset = 0;
                while (upper < _buffer.Length)
                {
                    // From layer 5 on, full symbols add an extra outward shift computed from the
                    // size column of MaxCapacity row layer+3, divided by 32.
                    if (!compact && layer > 4)
                        lineoffset = (MaxCapacity[layer + 3, 1] - 1) / 32;
                    // The band's outer row: radius+3 from the centre for layer 1, then two more
                    // per layer plus lineoffset.
                    offset = mr - (radius + 3) - (layer - 1) * 2 - lineoffset;
                    // If the band's second row is a grid row, cnt = 1 moves every second bit one
                    // module further out, so each pair straddles the grid line in all four bands.
                    if (!compact && (_aztecCodeMatrix[x2, offset + 1] == 2 || _aztecCodeMatrix[x2, offset + 1] == 3))
                    {
                        cnt = 1;
                    } 
                    else 
                    {
                        cnt = 0;
                    }
                    if (x2 < 0 || offset < 0)
                    {
                        break;
                    }
                    // y is the far edge of the band, used both as the bottom row and as the right
                    // column.
                    y = mr + radius + 1 + layer * 2 + lineoffset;
                    int column1Temp = offset;
                    // Top band: left to right in rows offset and offset+1+cnt, from x2 to y; grid
                    // columns are skipped without using a bit.
                    for (int t = x2; t <= y; t++)
                    {
                        if (!compact && (_aztecCodeMatrix[t, offset] == 2 || _aztecCodeMatrix[t, offset] == 3))
                        {
                            continue;
                        }
                        _aztecCodeMatrix[t, offset] = GetValue(_buffer[upper]);
                        _aztecCodeMatrix[t, offset + 1 + cnt] = GetValue(_buffer2[upper]);
                        upper++;
                    }
                    // Right band: downward in columns y−1−cnt and y, starting just below the top
                    // band.
                    for (int u = (column1Temp + 2 + cnt); u <= y; u++)
                    {
                        if (!compact && (_aztecCodeMatrix[y, u] == 2 || _aztecCodeMatrix[y, u] == 3))
                        {
                            continue;
                        }
                        if (upper >= _buffer.Length)
                            break;
                        _aztecCodeMatrix[(y - 1 - cnt), u] = GetValue(_buffer2[upper]);
                        _aztecCodeMatrix[y, u] = GetValue(_buffer[upper]);
                        upper++;
                    }
                    // Bottom band: right to left in rows y and y−1−cnt.
                    for (int v = (y - 2 - cnt); v >= column1Temp; v--)
                    {
                        if (!compact && (_aztecCodeMatrix[v, y] == 2 || _aztecCodeMatrix[v, y] == 3))
                        {
                            continue;
                        }
                        if (upper >= _buffer.Length)
                            break;
                        _aztecCodeMatrix[v, y] = GetValue(_buffer[upper]);
                        _aztecCodeMatrix[v, (y - 1 - cnt)] = GetValue(_buffer2[upper]);
                        upper++;
                    }
                    // Left band: upward in columns column1Temp and column1Temp+1+cnt, finishing at
                    // the top band's row.
                    for (int w = (y - 2 - cnt); w >= column1Temp; w--)
                    {
                        if (!compact && (_aztecCodeMatrix[column1Temp, w] == 2 || _aztecCodeMatrix[column1Temp, w] == 3))
                        {
                            continue;
                        }
                        if (upper >= _buffer.Length)
                            break;
                        _aztecCodeMatrix[column1Temp, w] = GetValue(_buffer[upper]);
                        _aztecCodeMatrix[column1Temp + 1 + cnt, w] = GetValue(_buffer2[upper]);
                        upper++;
                    }
                   
                    layer++;
                    x2 -= 2;
                    // Row 0 shows whether a column is a grid column, so the next start column
                    // takes one extra step when it or its neighbour falls on a grid line.
                    if (_aztecCodeMatrix[x2, 0] == 2 || _aztecCodeMatrix[x2, 0] == 3 || _aztecCodeMatrix[x2 + 1, 0] == 2 || _aztecCodeMatrix[x2 + 1, 0] == 3)
                    {
                        x2--;
                    }
                }
            }
        }
    }

    private int GetBlockSize(int cc)
    {
        // 0x43 is used for any word size other than 8, 10 and 12.
        int rt = 0x43;
        int gs = cc;
        switch (gs)
        {
            case 8: rt = 0x12d; break;
            case 10: rt = 0x409; break;
            case 12: rt = 0x1069; break;
        }
        return rt;
    }

    private bool IsCompact()
    {
        // Only these four table rows produce the smaller search pattern and the short mode
        // message.
        return _aztecCodeFormat == 0 || _aztecCodeFormat == 2 || _aztecCodeFormat == 4 || _aztecCodeFormat == 6;
    }

    private int FindFormatIndex(int aztecCodeFormat, int ecWords, int ecWordsBits)
    {
        // Returns the first row, starting at the given index, whose column 4 covers the needed
        // bits; if no row up to 35 fits, it throws DATA_OVERFLOW.
        for (int i = aztecCodeFormat; i < 36; i++)
        {
            if (MaxCapacity[i, 4] >= ecWords + ecWordsBits * MaxCapacity[i, 3])
                return i;
        }
        throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
    }
    
    /// <summary>
    /// Generates the Mode Message for the barcode.
    /// </summary>
    /// <param name="compact"> indicates if the symbol is a compact one. </param>
    /// <param name="layers"> the number of layers. </param>
    /// <param name="parameterCount"> the number of data codewords. </param>
    /// <returns> the generated Mode Message. </returns>
    private string GenerateModeMessage(bool compact, int layers, int parameterCount)
    {
        // Packs layers−1 and data words−1 into 4-bit words and adds Reed–Solomon check words.
        // Compact uses 2+6 bits, so two words plus five check words make 28 bits; full uses 5+11
        // bits, so four words plus six check words make 40 bits.
        StringBuilder messageBits = new StringBuilder();
        int[] dataWords = null;
        ReedSolomonEncoder rs = new ReedSolomonEncoder();
        // Same table setup as the rune path in InitCode.
        rs.InitTables(0x13);
        if (compact)
        {
            if ((GetText() == null || GetText().Length == 0) && _aztecRune > -1 && _aztecRune < 256)
            {
                string dataBits = ToBitString(_aztecRune, 8, true);
                dataWords = new int[8];
                dataWords[0] = Convert.ToInt32(dataBits.Substring(0, 4), 2);
                dataWords[1] = Convert.ToInt32(dataBits.Substring(4, 4), 2);
                rs.BuildGenerator(5, 1);
                rs.ComputeCheckWords(ref dataWords, 2);
                for (int i = 0; i < 7; i++)
                    messageBits.Append(ToBitString(dataWords[i] ^ 0xa, 4, true));
            }
            else
            {
                // E.g. 2 layers and 10 data words give "01" + "001001" = "01001001", so the words
                // are 4 and 9.
                string dataBits = ToBitString(layers - 1, 2, true) + ToBitString(parameterCount - 1, 6, true);
                dataWords = new int[8];
                dataWords[0] = Convert.ToInt32(dataBits.Substring(0, 4), 2);
                dataWords[1] = Convert.ToInt32(dataBits.Substring(4, 4), 2);

                rs.BuildGenerator(5, 1);
                rs.ComputeCheckWords(ref dataWords, 2);
                for (int i = 0; i < 7; i++)
                    messageBits.Append(ToBitString(dataWords[i], 4, true));
            }
        }
        else
        {
            // Eleven bits hold a word count of up to 2048.
            string dataBits = ToBitString(layers - 1, 5, true) + ToBitString(parameterCount - 1, 11, true);
            dataWords = new int[11];
            dataWords[0] = Convert.ToInt32(dataBits.Substring(0, 4), 2);
            dataWords[1] = Convert.ToInt32(dataBits.Substring(4, 4), 2);
            dataWords[2] = Convert.ToInt32(dataBits.Substring(8, 4), 2);
            dataWords[3] = Convert.ToInt32(dataBits.Substring(12, 4), 2);

            rs.BuildGenerator(6, 1);
            rs.ComputeCheckWords(ref dataWords, 4);
            for (int i = 0; i < 10; i++)
                messageBits.Append(ToBitString(dataWords[i], 4, true));
        }

        return messageBits.ToString();
    }

    /// <summary>
    /// returns the module value for the given bit.
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private int GetValue(char value)
    {
        // Any character other than '1', including '0', gives a light module.
        switch (value)
        {
            case '1': return 1;
            default: return 0;
        }
    }

    /// <summary>
    /// Generates the code words given a string of bits. This only works for
    /// bit strings up to 12 bits in length.
    /// </summary>
    /// <param name="wordSize"> the length of each codeword. </param>
    /// <param name="messageBits"> The string of bits that encode the message. </param>
    /// <returns> Returns the codewords as integers. </returns>
    private int[] GetMessageWords(int wordSize, string messageBits)
    {
        // Bit stuffing: a word whose first wordSize−1 bits are all equal gets the opposite bit
        // appended instead of the next message bit, so no codeword is all zeros or all ones.
        string stuffStringSource = new string('0', wordSize - 1);
        string stuffImitationStringSource = new string('1', wordSize - 1);
        int capacity;
        int[] messageWords;
        int index;
        StringBuilder sb = new StringBuilder();
        string value;
        int i = 0;
        while (i < messageBits.Length)
        {
            // A full chunk is taken only when at least one bit remains after it; a tail of exactly
            // wordSize−1 bits or fewer goes to the padding branch.
            if (i + wordSize - 1 < messageBits.Length)
            {
                value = messageBits.Substring(i, wordSize - 1);
            }
            else
            {
                // The tail is padded with '1'; if it is all ones it is padded to wordSize−1 and
                // then ends in '0'. E.g. with wordSize 6, "101" becomes "101111" and "11" becomes
                // "111110".
                value = messageBits.Substring(i);
                bool allOnes = true;
                for (int j = 0; j < value.Length; j++)
                {
                    if (value[j] == '0')
                    {
                        allOnes = false;
                        break;
                    }
                }
                if (allOnes)
                {
                    sb.Append(value.PadRight(wordSize - 1, '1'));
                    sb.Append('0');
                    break;
                }
                sb.Append(value.PadRight(wordSize, '1'));
                break;
            }
            sb.Append(value);
            // Only wordSize−1 message bits are consumed here, so the bit that was pushed aside
            // starts the next word; e.g. with 6-bit words, "000001…" becomes "000001" and the real
            // '1' begins the next word.
            if (value == stuffStringSource)
            {
                sb.Append('1');
                i += wordSize - 1;
            }
            else if (value == stuffImitationStringSource)
            {
                sb.Append('0');
                i += wordSize - 1;
            }
            else
            {
                // In the normal case the last bit of the word is the next message bit and a full
                // wordSize is consumed.
                sb.Append(messageBits[(i + wordSize - 1)]);
                i += wordSize;
            }
        }


        string bits = sb.ToString();
        // Every branch above appends a whole word, so bits.Length is an exact multiple of
        // wordSize.
        capacity = bits.Length / wordSize;
        messageWords = new int[capacity];
        capacity = 0;
        for (index = 0; index < bits.Length; index += wordSize)
            messageWords[capacity++] = Convert.ToInt32(bits.Substring(index, wordSize), 2);

        return messageWords;
    }

    /// <summary>
    /// Reverses the order of the codewords and splits their bits into the two
    /// module streams used when writing the symbol.
    /// </summary>
    /// <param name="wordSize"> the length of each codeword. </param>
    /// <param name="words"> the codewords to be reversed. </param>
    private void ConvertWords(int wordSize, int[] words)
    {
        // Reverses the caller's array in place, since it is passed by reference.
        Array.Reverse(words);

        // Index 0 after the reverse is the spare slot InitCode appended, so the loop starts at 1;
        // e.g. 20 words of 6 bits give 19 × 3 = 57 pairs.
        int holderCapacity = (words.Length - 1) * (wordSize / 2);
        _buffer = new char[holderCapacity];
        _buffer2 = new char[holderCapacity];
        char[] bits = null;
        char[] bits2 = null;
        int count = 0;
        for (int i = 1; i < words.Length; i++)
        {
            MapBits(ToBitString(words[i], wordSize, true), out bits, out bits2);
            if (bits != null && bits2 != null)
            {
                for (int j = 0; j < wordSize / 2; j++)
                {
                    _buffer[count] = bits[j];
                    _buffer2[count++] = bits2[j];
                }
            }
        }
    }

    /// <summary>
    /// splits the given value in two parts
    /// </summary>
    /// <param name="bits"> the bits to be split </param>
    /// <returns></returns>
    private void MapBits(string bits, out char[] first, out char[] second)
    {
        // Characters at even positions go to first and those at odd positions go to second, both
        // filled from the back; e.g. "110100" gives first "001" and second "011".
        first = null;
        second = null;
        if (bits != null && bits.Length > 0)
        {
            int size = bits.Length / 2;
            first = new char[size];
            second = new char[size];
            int j = size - 1;
            for (int index = 0; index < bits.Length; index += 2)
            {
                first[j] = bits[index];
                second[j] = bits[(index + 1)];
                j--;
            }
        }
    }

    /// <summary>
    /// Encodes the message data as a bit string.
    /// </summary>
    /// <param name="messageData"> the message data. </param>
    /// <returns> the encoded bits. </returns>
    private string CreateBitstring(int[] messageData)
    {
        // Converts _messageData into the bit stream: codes are written in the current mode when
        // possible, and otherwise a shift or latch code is emitted first. Codes that no mode
        // contains are gathered into binary runs, and the ~1 and ~7 markers become special
        // sequences.
        StringBuilder bitstring = new StringBuilder();

        // flg is the latched mode (1 upper, 2 lower, 3 mixed, 4 punctuation, 5 digit, as the
        // regions below name them) and starts at 1.
        int flg = 1;
        int code = 0;
        int mode = int.MinValue;
        int value = 0;
        List<int> data = null;
        bool flagEnd = false;

        for (int i = 0; i < messageData.Length; i++)
        {
            code = messageData[i];

            // A code in the current mode's Table column is written directly, in 4 bits in digit
            // mode and 5 bits otherwise.
            value = GetValue(code, flg);
            if (value >= 0)
            {
                bitstring.Append(ToBitString(value, GetModeBits(flg), true));
                continue;
            }

            // The 1001 and 1002 markers never match Table, so they are sent through mode 4 and
            // written in the flagEnd block below.
            if (code == 1001 || code == 1002)
                mode = 4;
            else
                mode = GetNextMode(code);

            // Binary run: from punctuation, 31 in 5 bits, or from digit, 14 in 4 bits, is emitted
            // first, the same codes the switch below uses to latch to mode 1. GetBitPattern then
            // adds its own 31, and flg is set to 1 to match.
            if (mode == -1)
            {
                //switch to binary
                if (flg == 4)
                    bitstring.Append(ToBitString(31, 5, true));
                else if (flg == 5)
                    bitstring.Append(ToBitString(14, 4, true));

                data = new List<int>();
                data.Add(messageData[i]);

                // Later codes join the run until a marker or a code some mode can encode appears;
                // i advances past each one, so the outer loop resumes after the run, e.g. three
                // such codes in a row form one run of length 3.
                if(i+1 < messageData.Length)
                    for (int j = i + 1; j < messageData.Length; j++)
                    {
                        code = messageData[j];
                        if (code == 1001 || code == 1002)
                            break;

                        mode = GetNextMode(code);
                        if (mode != -1)
                            break;

                        data.Add(messageData[j]);
                        i++;
                    }

                bitstring.Append(GetBitPattern(data.ToArray()));
                if (flg == 4 || flg == 5)
                    flg = 1;
            }
            else
            {
                // The value is looked up in the target mode's column, because this code is written
                // in that mode.
                value = GetValue(code, mode);

                #region Switch flags
                // Emits the code for moving from flg to mode. Branches that set flg latch, so
                // later codes stay in the new mode. Branches that set only flagEnd shift for this
                // one code and leave flg as it was. The mixed-to-punctuation branch latches and
                // still writes its code through the flagEnd block.
                switch (flg)
                {
                    #region Upper Case
                    case 1:
                        switch (mode)
                        {
                            case 2: bitstring.Append(ToBitString(28, 5, true)); flg = mode; break;
                            case 3: bitstring.Append(ToBitString(29, 5, true)); flg = mode; break;
                            case 4: bitstring.Append(ToBitString(0, 5, true)); flagEnd = true; break;
                            case 5: bitstring.Append(ToBitString(30, 5, true)); flg = mode; break;
                        }
                        break;
                    #endregion

                    #region Lower Case
                    case 2:
                        switch (mode)
                        {
                            case 1: bitstring.Append(ToBitString(28, 5, true)); flagEnd = true; break;
                            case 3: bitstring.Append(ToBitString(29, 5, true)); flg = mode; break;
                            case 4: bitstring.Append(ToBitString(0, 5, true)); flagEnd = true; break;
                            case 5: bitstring.Append(ToBitString(30, 5, true)); flg = mode; break;
                        }
                        break;
                    #endregion

                    #region Mixed
                    case 3:
                        switch (mode)
                        {
                            case 1: bitstring.Append(ToBitString(29, 5, true)); flg = mode; break;
                            case 2: bitstring.Append(ToBitString(28, 5, true)); flg = mode; break;
                            case 4: bitstring.Append(ToBitString(30, 5, true)); flg = mode; flagEnd = true; break;
                            // Mixed to digit takes two steps: 29, the latch to mode 1, then that
                            // mode's latch to digit, 30.
                            case 5: bitstring.Append(ToBitString(29, 5, true)); bitstring.Append(ToBitString(30, 5, true)); flg = mode; break;
                        }
                        break;
                    #endregion

                    #region Punctuation
                    case 4:
                        switch (mode)
                        {
                            case 1: bitstring.Append(ToBitString(31, 5, true)); flg = mode; break;
                            // From punctuation every latch first emits 31, the code used to reach
                            // mode 1, then mode 1's latch code for the target.
                            case 2: bitstring.Append(ToBitString(31, 5, true)); bitstring.Append(ToBitString(28, 5, true)); flg = mode; break;
                            case 3: bitstring.Append(ToBitString(31, 5, true)); bitstring.Append(ToBitString(29, 5, true)); flg = mode; break;
                            case 5: bitstring.Append(ToBitString(31, 5, true)); bitstring.Append(ToBitString(30, 5, true)); flg = mode; break;
                            // Already in punctuation, whose code 0 is the FLG itself.
                            case 4: flagEnd = true; break;
                        }
                        break;
                    #endregion

                    #region Digit
                    case 5:
                        switch (mode)
                        {
                            // Digit-mode codes are 4 bits wide, so its exit code 14 is written in
                            // 4 bits, followed by mode 1's 5-bit latch where needed.
                            case 1: bitstring.Append(ToBitString(14, 4, true)); flg = mode; break;
                            case 2: bitstring.Append(ToBitString(14, 4, true)); bitstring.Append(ToBitString(28, 5, true)); flg = mode; break;
                            case 3: bitstring.Append(ToBitString(14, 4, true)); bitstring.Append(ToBitString(29, 5, true)); flg = mode; break;
                            // Digit to punctuation shifts with 0 written in 4 bits.
                            case 4: bitstring.Append(ToBitString(0, 4, true)); flagEnd = true; break;
                        }
                        break;
                    #endregion

                }

                // After a shift, the code is written in the target mode's width and flg stays
                // unchanged for the next code.
                if (flagEnd)
                {
                    if (code == 1001 && mode == 4)
                    {
                        // ~1 writes eight zero bits after the shift.
                        bitstring.Append("00000000");
                    }
                    else if (code == 1002 && mode == 4)
                    {
                        // ~7 writes five zero bits, a 3-bit digit count and each decimal digit as
                        // its value plus 2 in 4 bits; e.g. 123 gives 00000, 011, then 0011 0100
                        // 0101.
                        bitstring.Append("00000");
                        bitstring.Append(ToBitString(GetLoglength(tildeCodeValues[i]), 3, true));
                        string num = tildeCodeValues[i].ToString();
                        for (int j = 0; j < num.Length; j++)
                        {
                            bitstring.Append(ToBitString(num[j] - 48 + 2, 4, true));
                        }
                    }
                    else
                    {
                        bitstring.Append(ToBitString(value, GetModeBits(mode), true));
                    }
                    flagEnd = false;
                    continue;
                }
                #endregion

                // After a latch flg already equals mode, so the value goes out in the new mode's
                // width.
                bitstring.Append(ToBitString(value, GetModeBits(flg), true));

            }

            continue;
        }
        return bitstring.ToString();
    }

    /// <summary>
    /// returns the number of bits used by the given flag.
    /// </summary>
    /// <param name="mode"> the given flag. </param>
    /// <returns> the length of the bits. </returns>
    private int GetModeBits(int mode)
    {
        // Only mode 5 uses 4-bit codes; every other mode, including unknown numbers, uses 5.
        switch (mode)
        {
            case 5:
                return 4;
            default:
                return 5;
        }
    }

    /// <summary>
    /// returns the flag for the given value.
    /// </summary>
    /// <param name="c"> the given int. </param>
    /// <returns> the flag. </returns>
    private int GetNextMode(int c)
    {
        // Rows are scanned first, so a code present in several columns gets the mode of its lowest
        // row, and within that row the lowest mode number; -1 means no mode can encode it.
        for (int i = 0; i <= 0x1f; i++)
        {
            if (Table[i, 1] == c)
            {
                return 1;
            }
            if (Table[i, 2] == c)
            {
                return 2;
            }
            if (Table[i, 3] == c)
            {
                return 3;
            }
            if (Table[i, 4] == c)
            {
                return 4;
            }
            if (Table[i, 5] == c)
            {
                return 5;
            }
        }
        return -1;
    }

    /// <summary>
    /// returns the value for the given symbol.
    /// </summary>
    /// <param name="c"> the given int. </param>
    /// <param name="flg"> the flag. </param>
    /// <returns> the value for this bit pattern. </returns>
    private int GetValue(int c, int flg)
    {

        // Returns column 0 of the first row whose column flg matches, or -1 so the caller knows a
        // shift, latch or binary run is needed.
        for (int i = 0; i <= 0x1f; i++)
        {
            if (Table[i, flg] == c)
            {
                return Table[i, 0];
            }
        }
        return -1;
    }


    /// <summary>
    /// creates the bit pattern.
    /// </summary>
    /// <param name="messageData"> the message. </param>
    /// <returns> the bit pattern. </returns>
    private string GetBitPattern(int[] messageData)
    {
        // Writes 31 in 5 bits and then the run length: a length of 31 or less in 5 bits, otherwise
        // 5 zero bits and length−31 in 11 bits (e.g. 40 bytes give 00000 then 9). Each byte
        // follows in 8 bits.
        StringBuilder sb = new StringBuilder();
        sb.Append(ToBitString(0x1f, 5, true));
        int length = messageData.Length;
        if (length <= 31)
        {
            sb.Append(ToBitString(length, 5, true));
        }
        else
        {
            sb.Append(ToBitString(0, 5, true));
            sb.Append(ToBitString(length - 31, 0xb, true));
        }
        for (int i = 0; i < length; i++)
        {
            sb.Append(ToBitString(messageData[i], 8, true));
        }
        return sb.ToString();
    }

    /// <summary>
    /// returns the binary representation of the given value.
    /// </summary>
    /// <param name="value"> the given value. </param>
    /// <param name="length"> the minimum number of bits. </param>
    /// <param name="pad"> indicates if the bits are padded with zeros. </param>
    /// <returns> the bit string. </returns>
    private string ToBitString(int value, int length, bool pad)
    {
        // PadLeft only lengthens, so a value wider than length yields a longer string rather than
        // being cut.
        if (pad)
            return Convert.ToString(value, 2).PadLeft(length, '0');
        return Convert.ToString(value, 2);
    }


    /// <summary>
    /// determines the length of the given int.
    /// </summary>
    /// <param name="c"> the given int. </param>
    /// <returns> the number of digits. </returns>
    private int GetLoglength(int c)
    {
        // Gives the count of decimal digits written for a ~7 value; values parsed from six digits
        // keep this between 1 and 6.
        if (c <= 9)
        {
            return 1;
        }
        if (c <= 99)
        {
            return 2;
        }
        if (c <= 999)
        {
            return 3;
        }
        if (c <= 9999)
        {
            return 4;
        }
        if (c <= 99999)
        {
            return 5;
        }
        return 6;
    }

    #endregion Render fields and methods

    internal override void Initialize()
    {
        // Text must be non-null, and empty text is accepted only together with a rune value from 0
        // to 255.
        if (GetText() == null || (GetText().Length == 0 && 
            (_aztecRune <= -1 || _aztecRune >= 256)))
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

        base.Initialize();
        // Modules are drawn after the base class has initialised.
        DrawModules();
    }

    protected virtual void DrawModules()
    {
        double xpos = 0.0;
        double ypos = 0.0;
        #region AztecCode
        // Builds _aztecCodeMatrix from the current text and settings on every call.
        InitCode();

        if (_aztecCodeMatrix != null)
        {
            int j = 0;
            int h, i, n;
            int width = _aztecCodeMatrix.GetLength(0) ;
            int x = _aztecCodeMatrix.GetLength(1);

            // With no gap, each dark module (value 1 or 3) becomes one square bar at column h and
            // row i.
            if (GetTrailingGap() == 0.0)
            {
                for (i = 0; i < width; i++)
                {
                    for (h = 0; h < x; h++)
                    {
                        j = _aztecCodeMatrix[h, i];
                        if (j == 1 || j == 3)
                        {
                            AddBar(xpos + moduleSize * h, ypos + moduleSize * i, moduleSize);
                        }
                        currentX = xpos + moduleSize * h;
                    }
                    currentY += moduleSize;
                }

                return;
            }

            // Adding the gap to ypos here and subtracting it inside some boxes lets those boxes
            // start at the module's own row while others start one gap lower.
            ypos += GetTrailingGap();

            int g = 0;
            int p = 0;
            int q = 0;

            for (n = 0; n < width; n++)
            {
                for (h = 0; h < x; h++)
                {
                    j = _aztecCodeMatrix[h, n];
                    if (j == 1 || j == 3)
                    {
                        // p, g and q are the cell values above, to the right and above-right, with
                        // 0 used past the top or right edge.
                        p = n > 0 ? _aztecCodeMatrix[h, n - 1] : 0;
                        g = h < (x - 1) ? _aztecCodeMatrix[h + 1, n] : 0;
                        q = (n > 0) && (h < (x - 1)) ? _aztecCodeMatrix[h + 1, n - 1] : 0;
                        // With both p and g at 0, the box spans from n×moduleSize down by
                        // moduleSize plus the gap and is moduleSize plus the gap wide.
                        if (p == 0 && g == 0)
                        {
                            bars.GetElements().Add(new BoundingBox(xpos + moduleSize * h, ypos + moduleSize * n - GetTrailingGap(), moduleSize + GetTrailingGap(), moduleSize + GetTrailingGap()));
                        }
                        else if (p == 0 && g != 0)
                        {
                            // With a neighbour on the right, the width stays moduleSize while the
                            // height still grows by the gap.
                            bars.GetElements().Add(new BoundingBox(xpos + moduleSize * h, ypos + moduleSize * n - GetTrailingGap(), moduleSize, moduleSize + GetTrailingGap()));
                        }
                        else if (p != 0 && g == 0)
                        {
                            // With a neighbour above, the box starts one gap lower and is
                            // moduleSize tall, and its width grows by the gap.
                            bars.GetElements().Add(new BoundingBox(xpos + moduleSize * h, ypos + moduleSize * n, moduleSize + GetTrailingGap(), moduleSize));
                        }
                        else if (q == 0)
                        {
                            // When p and g are set but q is 0, a second strip the width of the gap
                            // is added to the right of the box, reaching up to the module's own
                            // row.
                            bars.GetElements().Add(new BoundingBox(xpos + moduleSize * h, ypos + moduleSize * n, moduleSize + GetTrailingGap(), moduleSize));
                            bars.GetElements().Add(new BoundingBox(xpos + moduleSize * h + moduleSize + GetTrailingGap(), ypos + moduleSize * n - GetTrailingGap(), Math.Abs(GetTrailingGap()), moduleSize + GetTrailingGap()));
                        }
                        else
                        {
                            // With all three neighbours set, a plain module-sized square is added
                            // one gap below the row.
                            bars.GetElements().Add(new BoundingBox(xpos + moduleSize * h, ypos + moduleSize * n, moduleSize, moduleSize));
                        }
                    }
                    currentX = xpos + moduleSize * h;
                }
                currentY += moduleSize;
            }
        }
        #endregion  AztecCode
    }
}
