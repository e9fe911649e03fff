/*
 * Turns the barcode text into a PDF417 symbol: codewords are built from the text and then drawn
 * row by row as bar patterns. Initialize empty-checks the text, expands escape sequences, checks
 * the text against the chosen compaction mode and calls DrawRows. DrawRows calls BuildCodewords,
 * which compacts the text (Text, Numeric, Binary, or Auto, which keeps the shortest result) and
 * fixes the row and column counts. It then adds the length descriptor, 900 padding, an optional
 * macro segment block and Reed-Solomon error correction. Codewords, RowCount, ColumnCount and
 * currentSubMode are shared between these steps. TextEncoding, ErrorCoefficients and
 * CodewordClusters must be set before Initialize runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Neodynamic.ReportingServices;

internal class Pdf417Barcode : BarcodeEncoder
{
    #region Message Compaction

    /// <summary>
    /// ComputeErrorCorrection indexes this by error level, then by coefficient position, and needs
    /// at least GetErrorCorrectionCount(level) entries per level.
    /// </summary>
    protected static int[][] ErrorCoefficients;
    /// <summary>
    /// Indexed by cluster (0 to 2) and then by codeword value; the number found is turned into a
    /// string whose digits are the bar and space widths drawn by AddPatternStyled.
    /// </summary>
    protected static int[][] CodewordClusters;

    /// <summary>
    /// Major modes that EncodeAuto tracks to decide whether a latch codeword must be emitted before
    /// the next run.
    /// </summary>
    protected const int TEXT = 1;
    protected const int BYTE = 2;
    protected const int NUMERIC = 3;
    /// <summary>
    /// Text sub-modes; GetSubMode returns these same values, so they double as the index EncodeText
    /// switches on.
    /// </summary>
    protected const int SUBMODE_ALPHA = 1;
    protected const int SUBMODE_LOWER = 2;
    protected const int SUBMODE_MIXED = 3;
    protected const int SUBMODE_PUNCTUATION = 4;

    /// <summary>
    /// Rows outside 3 to 90 and columns outside 1 to 30 are reset to 0 by BuildCodewords, and 0
    /// means the value is computed from the data.
    /// </summary>
    protected Int32 RowCount;
    protected Int32 ColumnCount;
    /// <summary>
    /// In Auto mode BuildCodewords overwrites this with the mode that won. A later build therefore
    /// uses that fixed mode instead of Auto.
    /// </summary>
    protected Pdf417CompactionType CompactionMode;
    private Pdf417ErrorCorrection errorCorrectionLevel;
    protected Double CurrentY;
    /// <summary>
    /// When set, DrawRows ends each row with a two-module bar and space instead of the right row
    /// indicator and stop pattern.
    /// </summary>
    private bool truncated;
    /// <summary>
    /// Rows times columns minus the error-correction count; it becomes the first codeword (the
    /// length descriptor) and sets how much 900 padding is added.
    /// </summary>
    private Int32 dataCodewordCount;
    protected System.Collections.ArrayList Codewords;
    /// <summary>
    /// Character class that a Text-compacted message must match entirely; IsValidInput and the Auto
    /// comparison both use it.
    /// </summary>
    protected static String TextPattern = "^[A-Za-z\x20\x21\x22\x23\x24\x25\x26\x27\x28\x29\x2A\x2B\x2C\x2D\x2E\x2F\x30\x31\x32\x33\x34\x35\x36\x37\x38\x39\x3A\x3B\x3C\x3D\x3E\x3F\x40\x5B\x5C\x5D\x5E\x5F\x60\x7B\x7C\x7D\x7E\x0A\x0D\x09]+$";
    protected static String NumericPattern = "^[0-9]+$";
    /// <summary>
    /// A file ID is accepted only as exactly three decimal digits; anything else is replaced by
    /// "000".
    /// </summary>
    internal static String ValidationPattern = "^[0-9]{3}$";
    /// <summary>
    /// A positive TotalSegments turns on the macro control block (928, segment index, file ID, plus
    /// 922 on the last segment) at the end of the data codewords.
    /// </summary>
    protected Int32 CurrentSegmentIndex;
    protected Int32 TotalSegments;
    protected String FileIdText;
    private Double aspectRatio;
    protected Encoding TextEncoding;
    protected String EncodingLabel;
    private bool enableEscapeSequences;
    /// <summary>
    /// Text sub-mode left active by the last EncodeText call; EncodeAuto passes it into the next
    /// text run so that run resumes without a fresh latch.
    /// </summary>
    private Int32 currentSubMode;

    public bool EnableEscapeSequences() 
    {
        return this.enableEscapeSequences;
    }

    public void SetEnableEscapeSequences(bool value) 
    {
        this.enableEscapeSequences = value;
    }
    public String EncodingName() 
    {
        return this.EncodingLabel;
    }

    public void SetEncodingName(String value)
    {
        this.EncodingLabel = value;
        // The value is tried first as an encoding name, then as a numeric code page; for example
        // "1252" fails as a name and succeeds as a code page. EncodingLabel keeps the raw value
        // even when the fallback is used.
        try
        {
            this.TextEncoding = Encoding.GetEncoding(value);
            return;
        } 
        catch
        {
            try
            {
                this.TextEncoding = Encoding.GetEncoding(Int32.Parse(value));
                return;
            } 
            catch
            {
                // Fallback when both lookups throw, so TextEncoding is never left unset after this
                // setter runs.
                TextEncoding = Encoding.GetEncoding("ISO-8859-1");
            }
        }
    }
    public int Rows() 
    {
        return this.RowCount;
    }

    public void SetRows(int value)
    {
        this.RowCount = value;
    }
    public int Columns() 
    {
        return this.ColumnCount;
    }

    public void SetColumns(int value)
    {
        this.ColumnCount = value;
    }
    public Pdf417ErrorCorrection ErrorCorrectionLevel() 
    {
        return this.errorCorrectionLevel;
    }

    public void SetErrorCorrectionLevel(Pdf417ErrorCorrection value)
    {
        this.errorCorrectionLevel = value;
    }
    public Pdf417CompactionType CompactionType() 
    {
        return this.CompactionMode;
    }

    public void SetCompactionType(Pdf417CompactionType value)
    {
        this.CompactionMode = value;
    }
    public bool Truncated() 
    {
        return this.truncated;
    }

    public void SetTruncated(bool value)
    {
        this.truncated = value;
    }
    public int GetRowCount() 
    {
        return this.RowCount;
    }
    public Double AspectRatio()
    {
        return this.aspectRatio;
    }

    public void SetAspectRatio(Double value) 
    {
        this.aspectRatio = value;
    }
    public int SegmentIndex() 
    {
        return this.CurrentSegmentIndex;
    }

    public void SetSegmentIndex(int value)
    {
        // Accepts 0 through 99998; negative or larger values silently become 0 rather than
        // throwing.
        if (value < 0 || value > 0x1869E)
        {
            this.CurrentSegmentIndex = 0;
        } 
        else
        {
            this.CurrentSegmentIndex = value;
        }
    }
    public int SegmentCount() 
    {
        return this.TotalSegments;
    }

    public void SetSegmentCount(int value)
    {
        // Counts above 99999 become 0, which turns off the macro block. Negative counts are stored
        // but also fail the TotalSegments > 0 tests.
        if (value > 0x1869F)
        {
            this.TotalSegments = 0;
        } 
        else
        {
            this.TotalSegments = value;
        }
    }
    public String FileId() 
    {
        return this.FileIdText;
    }

    public void SetFileId(String value)
    {
        // Regex.IsMatch throws on a null value, so callers must pass a string. With macro segments
        // on, BuildCodewords reads FileIdText.Length, so this setter must have run before then.
        if (Regex.IsMatch(value, ValidationPattern))
        {
            this.FileIdText = value;
        } 
        else
        {
            this.FileIdText = "000";
        }
    }

    internal override void Initialize()
    {
        if (this.GetText() == null || this.GetText().Length == 0)
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }
        // Escapes are expanded before validation, so IsValidInput and the encoders see the decoded
        // text, which is also written back through base.SetText.
        base.SetText(this.ProcessEscapeSequences(this.GetText()));
        if (!this.IsValidInput(this.GetText()))
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }
        // Base initialization runs before DrawRows because DrawRows reads module width, wide ratio
        // and the cache from the base class.
        base.Initialize();
        this.DrawRows();
    }

    /// <summary>
    /// Auto and Binary accept any text; Text and Numeric must match their whole-string patterns.
    /// Any other mode gets an empty pattern, which matches every string.
    /// </summary>
    public bool IsValidInput(String data)
    {
        String expression;
        if (this.CompactionMode == Pdf417CompactionType.Auto || this.CompactionMode == Pdf417CompactionType.Binary)
        {
            return true;
        }

        String tmpStr = "";
        switch (this.CompactionMode)
        {
            case Pdf417CompactionType.Text:
                expression = TextPattern;
                break;
            case Pdf417CompactionType.Numeric:
                expression = NumericPattern;
                break;
            default:
                expression = tmpStr;
                break;
        }

        return Regex.IsMatch(data, expression);
    }

    protected virtual void DrawRows()
    {
        this.CurrentY = 0.0d;
        // Bar width must be set before BuildCodewords, because GetOptimalColumns reads it; it is
        // also the height of each drawn row.
        this.SetBarWidth(this.GetModuleWidth() * this.GetWideRatio());
        if (!this.BuildCodewords())
        {
            throw new BarcodeException(BarcodeException.CODE_GEN_FAILED);
        }

        // Walks Codewords in row-major order. BuildCodewords leaves exactly RowCount × ColumnCount
        // entries: dataCodewordCount data-side codewords plus the error-correction codewords.
        int index = 0;
        for (int i = 1; i <= this.RowCount; i++)
        {
            this.SetCursorX(0.0);
            // Start pattern, drawn identically on every row; the row indicators and data use the
            // cluster of that row.
            this.AddPatternStyled("81111113", "bwbwbwbw", this.GetBarWidth(), this.CurrentY);
            this.AddPatternStyled(this.GetCodewordPattern(i, this.GetLeftRowIndicator(i)), "bwbwbwbw", this.GetBarWidth(), this.CurrentY);
            for (int j = 0; j < this.ColumnCount; j++)
            {
                // Each codeword value is an index into the cluster table, so every value must be
                // below that table's length (929 for PDF417).
                this.AddPatternStyled(this.GetCodewordPattern(i, (Int32)Codewords[index]), "bwbwbwbw", this.GetBarWidth(), this.CurrentY);
                index++;
            }

            // A full row adds the right row indicator and the stop pattern; a truncated row only
            // closes with a single one-module bar and space.
            if (this.Truncated() == false)
            {
                this.AddPatternStyled(this.GetCodewordPattern(i, this.GetRightRowIndicator(i)), "bwbwbwbw", this.GetBarWidth(), this.CurrentY);
                this.AddPatternStyled("711311121", "bwbwbwbwb", this.GetBarWidth(), this.CurrentY);
            }
            else
            {
                this.AddPatternStyled("11", "bw", this.GetBarWidth(), this.CurrentY);
            }

            // Rows stack downward with a height equal to the bar width, so the symbol is RowCount
            // × bar width tall.
            this.CurrentY += this.GetBarWidth();
        }
    }


    private bool IsDigit(char value) 
    {
        return this.IsDigit((byte)value);
    }

    private bool IsDigit(byte value) 
    {
        return value >= 48 && value <= 57;
    }

    /// <summary>
    /// Builds a byte list and decodes it with TextEncoding at the end, so bytes produced by ~d or
    /// ~h are interpreted in that encoding. For example "A~d065B" becomes the bytes A, 65, B and
    /// decodes to "AAB".
    /// </summary>
    private String ProcessEscapeSequences(String input)
    {
        if (String.IsNullOrEmpty(input))
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }

        System.Collections.Generic.List<byte> list = new System.Collections.Generic.List<byte>();
        int length = input.Length;
        for (int i = 0; i < length; i++)
        {
            // 126 is the tilde; escapes are recognised only when they are enabled, otherwise every
            // tilde is copied as ordinary text.
            if (this.enableEscapeSequences && input[i] == 126)
            {
                if (i + 1 < length)
                {
                    // "~1" is dropped entirely: the tilde and the '1' are both skipped and nothing
                    // is added.
                    if (input[i + 1] == 49)
                    {
                        i++;
                        continue;
                    } 
                    else if (input[i + 1] == 100)
                    {
                        // "~d" needs exactly three decimal digits; Byte.Parse then rejects values
                        // above 255, which are reported as error 14002.
                        if (i + 4 < length && this.IsDigit(input[i + 2]) && this.IsDigit(input[i + 3]) && this.IsDigit(input[i + 4]))
                        {
                            try
                            {
                                list.Add(Byte.Parse(input.Substring(i + 2, 3)));
                                i = i + 4;
                                continue;
                            }
                            catch
                            {
                                throw new BarcodeException(14002, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14002]);
                            }
                        }
                        else
                        {
                            throw new BarcodeException(14002, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14002]);
                        }
                    }
                    else if (input[i + 1] == 104)
                    {
                        // "~h" takes the next two characters as hexadecimal; too few characters or
                        // invalid hex digits are reported as error 14003.
                        if (i + 3 < length)
                        {
                            try
                            {
                                Int32 value = Convert.ToInt32(input.Substring(i + 2, 2), 16);
                                if (value > 0x00FF)
                                {
                                    throw new BarcodeException(14003, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14003]);
                                }

                                list.Add((byte)value);
                                i = i + 3;
                                continue;
                            }
                            catch
                            {
                                throw new BarcodeException(14003, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14003]);
                            }
                        }
                        else
                        {
                            throw new BarcodeException(14003, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14003]);
                        }
                    }
                    else if (input[i + 1] == 51 || input[i + 1] == 53 || input[i + 1] == 54)
                    {
                        // For "~3", "~5" and "~6" only the tilde is skipped; the digit is copied
                        // as plain text on the next pass.
                        continue;
                    }
                    else if (input[i + 1] == 126)
                    {
                        // "~~" produces one literal tilde and consumes both characters.
                        list.Add((byte)input[i + 1]);
                        i++;
                        continue;
                    }
                    else if (input[i + 1] == 55)
                    {
                        // "~7" is handled like "~3": the tilde is removed and the '7' stays. Any
                        // other character after a tilde falls through, so the tilde is kept.
                        continue;
                    }
                }
                else
                {
                    // A tilde at the very end of the input has nothing to escape and is kept
                    // literally.
                    list.AddRange(this.TextEncoding.GetBytes(input.Substring(i, 1)));
                    continue;
                }
            }
            list.AddRange(this.TextEncoding.GetBytes(input.Substring(i, 1)));
        }
        // Decoding the collected bytes back to a string lets the rest of the pipeline work on
        // text; ToBytes later re-encodes it with the same encoding.
        return this.TextEncoding.GetString(list.ToArray());
    }

    /// <summary>
    /// Fills Codewords with the complete symbol content and sets RowCount and ColumnCount. Returns
    /// false only when the text is empty, which DrawRows turns into a generation error.
    /// </summary>
    protected virtual bool BuildCodewords()
    {
        if (this.GetText() != null && this.GetText().Length > 0)
        {
            this.Codewords = new System.Collections.ArrayList();
            switch (this.CompactionMode)
            {
                case Pdf417CompactionType.Text:
                    {
                        // Text compaction is the default mode at the start of a symbol, so no 900
                        // latch is written; encoding starts in the alpha sub-mode (1).
                        this.Codewords.AddRange(this.EncodeText(this.GetText(), 1));
                        break;
                    }
                case Pdf417CompactionType.Numeric:
                    {
                        // 902 latches to numeric compaction; EncodeNumeric itself writes no latch.
                        this.Codewords.Add(902);
                        this.Codewords.AddRange(this.EncodeNumeric(this.GetText(), false));
                        break;
                    }
                case Pdf417CompactionType.Binary:
                    {
                        // EncodeBinary writes its own 901 or 924 latch, so none is added here.
                        this.Codewords.AddRange(this.EncodeBinary(this.GetText()));
                        break;
                    }
                default:
                    {
                        // The mixed-mode result is the baseline; each pure mode the whole text
                        // qualifies for is then tried, and only a strictly shorter result replaces
                        // it.
                        this.Codewords.AddRange(this.EncodeAuto(this.GetText(), 1));

                        ArrayList autoArray = new ArrayList();
                        Pdf417CompactionType compactionType = Pdf417CompactionType.Auto;
                        autoArray.AddRange(this.Codewords);
                        // Inside the inner switch, continue moves on to the next enum value, so a
                        // mode the text does not match skips the length comparison.
                        foreach (Pdf417CompactionType type in Enum.GetValues(typeof(Pdf417CompactionType))) 
                        {
                            this.Codewords.Clear();
                            switch (type)
                            {
                                case Pdf417CompactionType.Text:
                                    if (Regex.IsMatch(this.GetText(), TextPattern))
                                    {
                                        this.Codewords.AddRange(this.EncodeText(this.GetText(), 1));
                                        break;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                case Pdf417CompactionType.Numeric:
                                    if (Regex.IsMatch(this.GetText(), NumericPattern))
                                    {
                                        this.Codewords.Add(902);
                                        this.Codewords.AddRange(this.EncodeNumeric(this.GetText(), false));
                                        break;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                case Pdf417CompactionType.Binary:
                                    this.Codewords.AddRange(this.EncodeBinary(this.GetText()));
                                    break;
                                case Pdf417CompactionType.Auto:
                                    continue;
                                default:
                                    break;
                            }
                            // Ties keep the earlier result, so the Auto encoding wins when a pure
                            // mode is merely equal in length.
                            if (this.Codewords.Count < autoArray.Count)
                            {
                                autoArray.Clear();
                                autoArray.AddRange(this.Codewords);
                                compactionType = type;
                            }
                        }

                        // Codewords is reused as scratch space during the comparison, so the
                        // winning list is copied back into it here.
                        this.Codewords.Clear();
                        this.Codewords.AddRange(autoArray);
                        this.CompactionMode = compactionType;
                        break;
                    }
            }

            // Checked before sizing; the length descriptor, padding, macro block and error
            // correction added later are limited separately by the 928-cell check.
            if (this.Codewords.Count > 925)
            {
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
            }

            int coefficientsCount;
            int codewordsCount = this.Codewords.Count;
            int coefficientsCount2 = this.GetErrorCorrectionCount(this.errorCorrectionLevel);

            // Reserves room for the macro block so the grid is sized with it included. With a
            // three-digit file ID: 928 (1) + segment index (2) + file ID (1) = 4, plus 922 on the
            // last segment.
            if (this.TotalSegments > 0)
            {
                Int32 tmp = 0;
                tmp = 3 + (this.FileIdText.Length / 3);
                if (this.TotalSegments == (this.CurrentSegmentIndex + 1))
                {
                    tmp++;
                }
                codewordsCount += tmp;
            }

            // Records whether the caller left the aspect ratio unset; only then may an over-tall
            // automatic layout be widened instead of rejected.
            bool flag = this.aspectRatio == 0d;
            this.ColumnCount = this.ColumnCount < 1 || this.ColumnCount > 30 ? 0 : this.ColumnCount;
            this.RowCount = this.RowCount < 3 || this.RowCount > 90 ? 0 : this.RowCount;
            int i;
            // Four sizing cases follow: both dimensions automatic, only columns given, only rows
            // given, or both given.
            if (this.ColumnCount == 0 && this.RowCount == 0) 
            {
                if (this.ColumnCount < 1 || this.ColumnCount > 30) 
                {
                    if (this.aspectRatio == 0d) 
                    {
                        this.aspectRatio = 0.5d;
                    }
                    this.ColumnCount = this.GetOptimalColumns(codewordsCount, coefficientsCount2, (Double)this.GetModuleWidth(), (Double)this.GetBarWidth());

                }
                // The +1 is the length descriptor. For example 20 data codewords at level 2 (8
                // ECC) need 29 cells.
                int totalBarcodeCodewords = codewordsCount + coefficientsCount2 + 1;
                int rows = totalBarcodeCodewords / this.ColumnCount;
                if (totalBarcodeCodewords % this.ColumnCount != 0)
                {
                    rows += 1;
                }
                // A symbol needs at least three rows, so tiny messages get extra padding rows
                // rather than fewer.
                if (rows < 3)
                {
                    rows = 3;
                }

                if (rows > 90)
                {
                    if (flag)
                    {
                        // Widens one column at a time until the rows fit in 90; reaching 30
                        // columns without fitting is an overflow.
                        for (i = (this.ColumnCount + 1); i <= 30; i++)
                        {
                            rows = totalBarcodeCodewords / i;
                            if (totalBarcodeCodewords % i != 0)
                            {
                                rows += 1;
                            }
                            if (rows <= 90)
                            {
                                this.ColumnCount = i;
                                break;
                            }
                            if (i == 30)
                            {
                                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                            }
                        }
                    }
                    else
                    {
                        // With an explicit aspect ratio the column count is not widened, so an
                        // over-tall result is rejected here.
                        throw new BarcodeException(15000, "The data to encode requires too many rows for the specified PDF417 Aspect Ratio.");
                    }
                }
                // RowCount is 0 in this branch, so this always takes the computed row count.
                if (rows > this.RowCount)
                {
                    this.RowCount = rows;
                }

            }
            else if (this.ColumnCount != 0 && this.RowCount == 0)
            {
                // Example: 20 data codewords, level 2 and 4 columns give ceil(29 / 4) = 8 rows.
                this.RowCount = Math.Max(3, (int)Math.Ceiling((codewordsCount + coefficientsCount2 + 1) / (double)this.ColumnCount));
                if (this.RowCount > 90)
                {
                    throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                }
            }
            else if (this.ColumnCount == 0 && this.RowCount != 0)
            {
                // Columns are derived from the fixed rows. No minimum is applied, but the input is
                // never empty, so at least one column results.
                this.ColumnCount = (int)Math.Ceiling((codewordsCount + coefficientsCount2 + 1) / (double)this.RowCount);
                if (this.ColumnCount > 30)
                {
                    throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
                }
            } 
            else
            {
                // Both dimensions fixed by the caller: the only check is that enough rows exist;
                // surplus cells become 900 padding.
                i = (int)Math.Ceiling((codewordsCount + coefficientsCount2 + 1) / (double)this.ColumnCount);
                if (i > this.RowCount)
                {
                    throw new BarcodeException(15000, "The data to encode requires more number of PDF417 rows.");
                }
            }

            // 928 is the largest number of codewords a PDF417 symbol can hold.
            if (this.RowCount * this.ColumnCount > 928)
            {
                throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
            }

            // Publishes the final geometry, including an aspect ratio defaulted to 0.5, through
            // the base class cache.
            this.GetCache().Add("Pdf417Columns", this.ColumnCount);
            this.GetCache().Add("Pdf417Rows", this.RowCount);
            this.GetCache().Add("Pdf417AspectRatio", this.aspectRatio);

            // Every cell not used by error correction counts as data. For example 8 rows × 4
            // columns − 8 ECC = 24, and 24 becomes the first codeword.
            this.dataCodewordCount = this.ColumnCount * this.RowCount - coefficientsCount2;
            this.Codewords.Insert(0, this.dataCodewordCount);

            // Padding fills the gap left after the descriptor, the data and the reserved macro
            // room. For example 24 − 20 − 1 = 3 codewords of 900 when there is no macro block.
            coefficientsCount = this.dataCodewordCount - codewordsCount - 1;

            if (coefficientsCount > 0)
            {
                for (int j = 0; j < coefficientsCount; j++)
                {
                    this.Codewords.Add(900);
                }
            }

            // The macro block comes after the padding, so it ends the data region just before the
            // error correction.
            if (this.TotalSegments > 0)
            {
                this.Codewords.Add(928);
                this.Codewords.AddRange(this.GetSegmentIndexCodewords());
                this.Codewords.AddRange(this.GetFileIdCodewords());
                if (this.TotalSegments == (this.CurrentSegmentIndex + 1))
                {
                    this.Codewords.Add(922);
                }
            }
            // The error correction is computed over everything now in Codewords, including the
            // length descriptor, padding and macro block.
            int[] arrCodewords = (int[])this.Codewords.ToArray(typeof(int));
            this.Codewords.AddRange(this.ComputeErrorCorrection(arrCodewords, ErrorCoefficients, this.GetErrorCorrectionCount(this.errorCorrectionLevel), (int)this.errorCorrectionLevel));
            return true;
        }
        return false;
    }


    /// <summary>
    /// a is the module width and b the bar width; their ratio scales the codeword count in the
    /// sizing equation.
    /// </summary>
    private int GetOptimalColumns(int codewordsCount, int eccCount, Double a, Double b)
    {
        Double aspectRatio = this.aspectRatio;

        // Positive root of 17r·c² + (73r − 4)·c − N·b/a = 0, where r is the aspect ratio and N is
        // the data, descriptor and ECC count. For example r = 0.5, N = 29 and b/a = 1 give c ≈
        // 0.75, which rounds to 1.
        Double x = (((-((73.0d * aspectRatio) - 4.0d) + Math.Pow(Math.Pow((73.0d * aspectRatio) - 4.0d, 2) + 68.0d * aspectRatio * ((codewordsCount + 1 + eccCount) * b / a), 0.5d)) / (34 * aspectRatio)));

        // Results at or below 0.5 would round to zero columns, so at least one column is returned.
        // No upper limit is applied here.
        if (x <= 0.5)
        {
            return 1;
        }
        return (int)Math.Round(x, 0);
    }
    /// <summary>
    /// row is 1-based and selects the cluster; cid is the codeword value looked up in that cluster.
    /// </summary>
    protected String GetCodewordPattern(int row, int cid)
    {
        int codeWord = CodewordClusters[this.GetCluster(row)][cid];
        return codeWord.ToString();
    }

    /// <summary>
    /// Rows cycle through clusters 0, 1, 2, 0, … which is the row-to-cluster rule PDF417 readers
    /// expect.
    /// </summary>
    private int GetCluster(int row)
    {
        return (row - 1) % 3;
    }

    /// <summary>
    /// Each group of three rows adds 30 to the base. Within a group, the three indicators carry the
    /// row count, the error level with row count mod 3, and the column count minus one. For
    /// example, with 8 rows, 4 columns and level 2, row 1 gives 2, row 2 gives 7, row 3 gives 3 and
    /// row 4 gives 32.
    /// </summary>
    private int GetLeftRowIndicator(int row)
    {
        int clusterFlag = this.GetCluster(row);

        if (clusterFlag == 0)
        {
            return (30 * ((row - 1) / 3)) + (this.RowCount - 1) / 3;
        }

        if (clusterFlag == 1)
        {
            return (30 * ((row - 1) / 3)) + (int)this.errorCorrectionLevel * 3 + (this.RowCount - 1) % 3;
        }

        if (clusterFlag == 2)
        {
            return (30 * ((row - 1) / 3)) + (this.ColumnCount - 1);
        }

        return 0;
    }

    /// <summary>
    /// Same three values as the left indicator, rotated one cluster along. In the 8 rows × 4
    /// columns, level 2 example, rows 1 to 3 give 3, 2 and 7.
    /// </summary>
    private int GetRightRowIndicator(int row)
    {
        int clusterFlag = this.GetCluster(row);

        if (clusterFlag == 0)
        {
            return (30 * ((row - 1) / 3)) + (this.ColumnCount - 1);
        }

        if (clusterFlag == 1)
        {
            return (30 * ((row - 1) / 3)) + (this.RowCount - 1) / 3;
        }

        if (clusterFlag == 2)
        {
            return (30 * ((row - 1) / 3)) + (int)this.errorCorrectionLevel * 3 + (this.RowCount - 1) % 3;
        }

        return 0;
    }


    /// <summary>
    /// Returns 2^(level+1): level 0 gives 2 codewords, level 2 gives 8, level 8 gives 512.
    /// </summary>
    private int GetErrorCorrectionCount(Pdf417ErrorCorrection level) 
    {
        Double b = 2;

        int a = (int)level;

        return (int)Math.Pow(b, (a + 1));
    }

    /// <summary>
    /// Printable ASCII plus tab, line feed and carriage return: the bytes the Auto mode counts as
    /// text-encodable.
    /// </summary>
    private bool IsTextByte(byte value) 
    {
        return (value >= 32 && value <= 126 || value == 9 || value == 10 || value == 13);
    }

    private bool IsNumericByte(byte value)
    {
        return (value >= 48 && value <= 57); 
    }

    /// <summary>
    /// Packs two base-30 sub-mode values into one text codeword, high value first; for example 1
    /// and 29 give 59.
    /// </summary>
    private int CombineValues(int codeword1, int codeword2)
    {
        int k = codeword1;
        return k * 30 + codeword2;
    }

    protected int[] EncodeText(String value, int mode)
    {
        return this.EncodeText(this.ToBytes(value), mode);
    }
    /// <summary>
    /// Turns bytes into sub-mode values (0 to 29), inserting latch and shift values as the sub-mode
    /// changes, then packs them in pairs. For example "Ab" gives 0, 27, 1, plus a 29 pad, which
    /// yields the codewords 27 and 59.
    /// </summary>
    protected int[] EncodeText(byte[] input, int mode)
    {
        ArrayList x = new ArrayList();

        int currentSubMode = mode;
        int index = -1;

        for (int i = 0; i < input.Length; i++)
        {
            Byte ch = input[i];
            // The fast path covers bytes the current sub-mode can encode directly, including space
            // in alpha, lower and mixed.
            int value = this.GetSubModeValue(ch, currentSubMode);

            if (value >= 0)
            {
                x.Add(value);
                continue;
            }

            // Bytes that belong to no sub-mode get -1 and are dropped without producing any value.
            index = this.GetSubMode(ch);
            if (index == SUBMODE_MIXED)
            {
                // A byte found in both mixed and punctuation tables is sent as a one-off
                // punctuation shift when the next byte returns to the current alpha or lower
                // sub-mode. This costs one value instead of latching in and back out.
                if (this.IsPunctuation(ch) && i + 1 < input.Length)
                {
                    switch (currentSubMode)
                    {
                        case SUBMODE_ALPHA:
                            if (!this.IsUpper(input[i + 1]))
                            {
                                break;
                            }
                            index = SUBMODE_PUNCTUATION;
                            break;
                        case SUBMODE_LOWER:
                            if (this.IsLower(input[i + 1]))
                            {
                                index = SUBMODE_PUNCTUATION;
                            }
                            break;
                    }
                }
            }

            // After this block, value holds the byte's code in its target sub-mode; the latch or
            // shift values are written before it.
            if (index != -1)
            {
                value = this.GetSubModeValue(ch, index);

                // Latches (27, 28, 25, and 29 from punctuation) change currentSubMode. A 27 from
                // lower and any 29 from alpha, lower or mixed shift for one byte and leave it
                // unchanged.
                switch (currentSubMode)
                {
                    case SUBMODE_ALPHA:
                        switch (index)
                        {
                            case SUBMODE_LOWER:
                                // Alpha to lower latches with 27; going back from lower needs 28
                                // then 28 through mixed, since 27 in lower only shifts to alpha.
                                x.Add(27);
                                currentSubMode = index;
                                break;
                            case SUBMODE_MIXED:
                                x.Add(28);
                                currentSubMode = index;
                                break;
                            case SUBMODE_PUNCTUATION:
                                x.Add(29);
                                break;
                            default:
                                break;
                        }
                        break;
                    case SUBMODE_LOWER:
                        switch (index)
                        {
                            // In lower, 27 shifts to alpha for this single byte, so currentSubMode
                            // stays lower.
                            case SUBMODE_ALPHA:
                                x.Add(27);
                                break;
                            case SUBMODE_MIXED:
                                x.Add(28);
                                currentSubMode = index;
                                break;
                            case SUBMODE_PUNCTUATION:
                                x.Add(29);
                                break;
                            default:
                                break;
                        }
                        break;
                    case SUBMODE_MIXED:
                        switch (index)
                        {
                            case SUBMODE_ALPHA:
                                x.Add(28);
                                currentSubMode = index;
                                break;
                            case SUBMODE_LOWER:
                                x.Add(27);
                                currentSubMode = index;
                                break;
                            case SUBMODE_PUNCTUATION:
                                // If the next byte also needs punctuation, 25 latches into
                                // punctuation; a single punctuation byte uses the 29 shift.
                                int punctMode = 29;
                                if (i + 1 < input.Length && this.GetSubMode(input[i + 1]) == index)
                                {
                                    punctMode = 25;
                                    currentSubMode = index;
                                }
                                x.Add(punctMode);
                                break;
                            default:
                                break;
                        }
                        break;
                    // Punctuation latches back only to alpha (29), so reaching lower or mixed
                    // takes two values.
                    case SUBMODE_PUNCTUATION:
                        switch (index)
                        {
                            case SUBMODE_ALPHA:
                                x.Add(29);
                                currentSubMode = index;
                                break;
                            case SUBMODE_LOWER:
                                x.Add(29);
                                x.Add(27);
                                currentSubMode = SUBMODE_LOWER;
                                break;
                            case SUBMODE_MIXED:
                                x.Add(29);
                                x.Add(28);
                                currentSubMode = SUBMODE_MIXED;
                                break;
                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }


                x.Add(value);
            }
        }


        // Text codewords hold value pairs, so an odd count is padded with 29.
        if (x.Count % 2 != 0)
        {
            x.Add(29);
        }

        // Packs adjacent values in order; x always has an even count at this point.
        int[] codewords = new int[x.Count / 2];
        index = 0;
        for (int i = 0; i < x.Count; i += 2)
        {
            codewords[index] = this.CombineValues((int)x[i], (int)x[i + 1]);
            ++index;
        }

        // Saved for EncodeAuto, which passes it as the starting sub-mode of the next text run.
        this.currentSubMode = currentSubMode;

        return codewords;
    }

    private byte[] ToBytes(String value) 
    {
        return this.TextEncoding.GetBytes(value);
    }

    /// <summary>
    /// Keeps only ASCII digit bytes, in order.
    /// </summary>
    private byte[] ExtractDigits(byte[] value)
    {
        ArrayList x = new ArrayList();
        byte b = 0;
        for (int i = 0; i < value.Length; i++)
        {
            b = value[i];
            if (b >= 48 && b <= 57)
            {
                x.Add(b);
            }
        }
        return (byte[])x.ToArray(typeof(byte));
    }

    /// <summary>
    /// Returns the byte's value in the given sub-mode, or -1 if that sub-mode cannot encode it.
    /// </summary>
    private int GetSubModeValue(byte textChar, int mode)
    {
        int result = -1;
        switch (mode)
        {
            case SUBMODE_ALPHA:
                if (this.IsUpper(textChar))
                    result = this.GetUpperValue(textChar);
                break;
            case SUBMODE_LOWER:
                if (this.IsLower(textChar))
                    result = this.GetLowerValue(textChar);
                break;
            case SUBMODE_MIXED:
                if (this.IsMixed(textChar))
                    result = this.GetMixedValue(textChar);
                break;
            case SUBMODE_PUNCTUATION:
                if (this.IsPunctuation(textChar))
                    result = this.GetPunctuationValue(textChar);
                break;
        }
        return result;
    }

    /// <summary>
    /// Checked in the order alpha, lower, mixed, punctuation, so space always maps to alpha and
    /// bytes shared by mixed and punctuation map to mixed.
    /// </summary>
    private int GetSubMode(byte ch)
    {
        int result = -1;
        if (this.IsUpper(ch))
        {
            result = SUBMODE_ALPHA;
        }
        else if (this.IsLower(ch))
        {
            result = SUBMODE_LOWER;
        }
        else if (this.IsMixed(ch))
        {
            result = SUBMODE_MIXED;
        }
        else if (this.IsPunctuation(ch))
        {
            result = SUBMODE_PUNCTUATION;
        }
        return result;
    }

    /// <summary>
    /// Space counts as upper and as lower because both tables encode it as value 26.
    /// </summary>
    private bool IsUpper(byte ch)
    {
        return (ch >= 'A' && ch <= 'Z') || ch == ' ';
    }
    private bool IsLower(byte ch)
    {
        return (ch >= 'a' && ch <= 'z') || ch == ' ';
    }
    /// <summary>
    /// Mixed covers digits, a set of symbols and space; several of these symbols are also in the
    /// punctuation table.
    /// </summary>
    private bool IsMixed(byte ch)
    {
        return "0123456789&\r\t,:#-.$/+%*=^".IndexOf((char)ch)>-1 || ch == ' ';
    }

    /// <summary>
    /// Space is not in this table, so it always has to be sent from another sub-mode.
    /// </summary>
    private bool IsPunctuation(byte ch)
    {
        return ";<>@[\\]_`~!\r\t,:\n-.$/\"|*()?{}'".IndexOf((char)ch) >-1;
    }

    /// <summary>
    /// Letters map to 0 to 25; the only other byte that reaches this method is space, which gets
    /// 26.
    /// </summary>
    private int GetUpperValue(byte ch)
    {
        if (ch >= 'A' && ch <= 'Z')
        {
            return ch - 'A';
        }

        return 26;
    }

    private int GetLowerValue(byte ch)
    {
        if (ch >= 'a' && ch <= 'z')
        {
            return ch - 'a';
        }

        return 26;
    }

    /// <summary>
    /// Digits map to 0 to 9 and the listed symbols to 10 to 24.
    /// </summary>
    private int GetMixedValue(byte ch)
    {
        if (ch >= '0' && ch <= '9')
        {
            return ch - '0';
        }

        switch (ch)
        {
            case 38:
                return 10;

            case 13:
                return 11;

            case 9:
                return 12;

            case 44:
                return 13;

            case 58:
                return 14;

            case 35:
                return 15;

            case 45:
                return 16;

            case 46:
                return 17;

            case 36:
                return 18;

            case 47:
                return 19;

            case 43:
                return 20;

            case 37:
                return 21;

            case 42:
                return 22;

            case 61:
                return 23;

            case 94:
                return 24;
        }

        // Space is the only mixed byte not listed above, so it gets 26.
        return 26;
    }

    /// <summary>
    /// Maps each punctuation byte to its value; the table in IsPunctuation decides which bytes can
    /// reach here.
    /// </summary>
    private int GetPunctuationValue(byte ch)
    {
        switch (ch)
        {
            case 59:
                return 0;

            case 60:
                return 1;

            case 62:
                return 2;

            case 64:
                return 3;

            case 91:
                return 4;

            case 92:
                return 5;

            case 93:
                return 6;

            case 95:
                return 7;

            case 96:
                return 8;

            case 126:
                return 9;

            case 33:
                return 10;

            case 13:
                return 11;

            case 9:
                return 12;

            case 44:
                return 13;

            case 58:
                return 14;

            case 10:
                return 15;

            case 45:
                return 16;

            case 46:
                return 17;

            case 36:
                return 18;

            case 47:
                return 19;

            case 34:
                return 20;

            case 124:
                return 21;

            case 42:
                return 22;

            case 40:
                return 23;

            case 41:
                return 24;

            case 63:
                return 25;

            case 123:
                return 26;

            case 125:
                return 27;
        }

        // The apostrophe is the only punctuation-table byte not listed above, so it gets 28.
        return 28;
    }

    /// <summary>
    /// Reads six bytes as a big-endian base-256 number and rewrites it as five base-900 digits.
    /// Only value[0] to value[5] are read, so the array must hold at least six bytes.
    /// </summary>
    private int[] EncodeBinaryBlock(byte[] value) 
    {
        int[] result = new int[5];

        // The largest sum is below 2^48, which a double holds exactly, so the conversion to Int64
        // loses nothing. For example the bytes 0,0,0,0,3,132 give 900.
        Int64 num = (Int64)((value[0] * Math.Pow(256, 5)) + (value[1] * Math.Pow(256, 4)) + (value[2] * Math.Pow(256, 3)) + (value[3] * Math.Pow(256, 2)) + (value[4] * 256) + value[5]);

        // Produces base-900 digits least significant first; 900 becomes 0,1,0,0,0.
        for (int i = 0; i < 5; i++)
        {
            result[i] = (int)(num % 900);
            num = num / 900;
        }

        // Reversing puts the most significant digit first, so 900 is written as 0,0,0,1,0.
        Array.Reverse(result);

        return result;
    }

    protected int[] EncodeBinary(String value)
    {
        return this.EncodeBinary(this.ToBytes(value));
    }
    /// <summary>
    /// Writes the byte latch, then one five-codeword block per full six-byte group, then any
    /// leftover bytes one codeword each. For example 8 bytes give 901, five block codewords and 2
    /// raw codewords.
    /// </summary>
    protected int[] EncodeBinary(byte[] value)
    {
        ArrayList x = new ArrayList();

        // 924 marks a length that is a multiple of 6; otherwise 901 is used, and the trailing
        // bytes are sent raw.
        if (value.Length % 6 == 0)
        {
            x.Add(924);
        }
        else
        {
            x.Add(901);
        }

        int num2 = 0;
        // num2 counts bytes already consumed by full groups, so the tail loop starts right after
        // the last complete group.
        if (value.Length >= 6)
        {
            ArrayList temp = new ArrayList();

            for (int i = 0; i < value.Length; i++)
            {
                temp.Add(value[i]);
                if (((i + 1) % 6 == 0) && (i != 0))
                {
                    x.AddRange(this.EncodeBinaryBlock((byte[])temp.ToArray(typeof(byte))));
                    temp.Clear();
                    num2 += 6;
                }
            }
        }

        // These are the 1 to 5 trailing bytes, each sent as its own byte value.
        if ((value.Length - num2) > 0)
        {
            for (int i = num2; i < value.Length; i++)
            {
                x.Add((Int32)value[i]);
            }
        }

        return (int[])x.ToArray(typeof(int));
    }

    protected int[] EncodeNumeric(String value, bool b)
    {
        return this.EncodeNumeric(this.ToBytes(value), b);
    }
    /// <summary>
    /// Splits the digits into chunks of at most 44 and base-900 encodes each chunk separately; it
    /// returns null on empty input and writes no 902 latch.
    /// </summary>
    protected int[] EncodeNumeric(byte[] input, bool onlydigits)
    {
        byte[] value;

        if (onlydigits)
        {
            value = this.ExtractDigits(input);
        }
        else
        {
            value = input;
        }

        if (value.Length == 0)
        {
            return null;
        }

        ArrayList x = new ArrayList();
        int length = value.Length;
        int num2 = 0;
        // For example 50 digits become a 44-digit chunk followed by a 6-digit chunk.
        for (int i = 0; i < length; i += 44)
        {
            num2 = (length - i) < 44 ? (length - i) : 44;
            byte[] tempData = new byte[num2];
            Array.Copy(value, i, tempData, 0, num2);
            x.AddRange(this.EncodeNumericBlock(tempData, false));
        }
        return (int[])x.ToArray(typeof(int));
    }

    /// <summary>
    /// Converts "1" followed by the digits from decimal to base 900. The leading 1 keeps leading
    /// zeros; for example "123" → 1123 → 1, 223.
    /// </summary>
    private int[] EncodeNumericBlock(byte[] vData, bool isNum)
    {
        byte[] value;
        if (isNum)
        {
            value = this.ExtractDigits(vData);
        }
        else
        {
            value = vData;
        }

        if (value.Length == 0)
        {
            return null;
        }

        int length = value.Length;
        // floor(n/3) + 1 base-900 digits always hold 10^n plus an n-digit number; 3 digits → 2
        // codewords, 5 digits → 2.
        int num2 = (int)Math.Floor((length / 3.0)) + 1;
        int[] array = new int[num2];
        int num3 = 0;
        int pos = length / 3;
        // Seeds the prepended leading 1 in the least significant slot; the first multiply-by-10
        // pass moves it up.
        array[num3 + pos] = 1;
        // Per digit: multiply the whole number by 10, add the digit at the low end, then carry
        // overflow above 899 toward index 0.
        for (int i = 0; i < length; i++)
        {
            for (int j = pos; j >= 0; j--)
            {
                array[num3 + j] = array[num3 + j] * 10;
            }

            // The bytes are taken as ASCII digits; the callers supply only bytes 48 to 57 here.
            array[num3 + pos] = array[num3 + pos] + (value[i] - 48);
            // Carries run from the lowest slot upward, so each slot ends below 900 before the next
            // digit arrives.
            for (int j = pos; j > 0; j--)
            {
                array[(num3 + j) - 1] = array[(num3 + j) - 1] + (array[num3 + j] / 900);
                array[num3 + j] = array[num3 + j] % 900;
            }
        }

        return array;
    }

    protected int[] EncodeAuto(String value, int encodingMode)
    {
        return this.EncodeAuto(this.ToBytes(value), encodingMode);
    }

    /// <summary>
    /// Greedy mixed-mode compaction: runs of 13 or more digits go to numeric, runs of 5 or more
    /// text bytes go to text, and everything else goes to byte mode. encodingMode is the assumed
    /// starting mode; BuildCodewords passes TEXT.
    /// </summary>
    protected int[] EncodeAuto(byte[] input, int encodingMode)
    {
        ArrayList codewords = new ArrayList();
        int mode = encodingMode;
        // A fresh message always starts text in the alpha sub-mode.
        this.currentSubMode = SUBMODE_ALPHA;
        int localpos;
        int lenght = input.Length;
        byte[] sub132 = null;
        int attempt_notok = 0;
        int attempt_ok = 0;

        localpos = 0;
        while (localpos < lenght)
        {
            // Counts only the consecutive digits starting at localpos.
            attempt_notok = this.CountDigits(ref input, localpos);

            // Digit would make a (s/b13) good Numeric, encode 13 or more Avoid single Numeric digits encoded as 902 codeword
            if (attempt_notok >= 13)
            {
                // After a numeric run, text needs a 900 latch again; resetting the sub-mode
                // matches what a reader assumes after that latch.
                codewords.Add(902);
                mode = NUMERIC;
                this.currentSubMode = SUBMODE_ALPHA;
                sub132 = new byte[attempt_notok];
                System.Array.Copy(input, localpos, sub132, 0, attempt_notok);
                codewords.AddRange(this.EncodeNumeric(sub132, false));
                localpos = localpos + attempt_notok;
                continue;
            }
            else
            {
                // It is not worth to switch to Numeric mode
                attempt_ok = this.CountTextBytes(ref input, localpos);

                // Fewer than five text bytes are cheaper in byte mode, so short runs fall through
                // to the binary check.
                if (attempt_ok >= 5)
                {
                    // No latch is written when already in text mode, including at the start when
                    // encodingMode is TEXT.
                    if (mode != TEXT)
                    {
                        codewords.Add(900);
                        mode = TEXT;
                        this.currentSubMode = SUBMODE_ALPHA;
                    }
                    sub132 = new byte[attempt_ok];
                    System.Array.Copy(input, localpos, sub132, 0, attempt_ok);
                    // Continues in the sub-mode where the previous text run ended, since no latch
                    // has reset it.
                    codewords.AddRange(this.EncodeText(sub132, this.currentSubMode));
                    localpos = localpos + attempt_ok;
                    continue;
                }
                else
                {
                    attempt_ok = this.CountBinaryBytes(ref input, localpos);

                    // Special case: If just one character will be encoded
                    if (attempt_ok == 1 && mode == TEXT)
                    {
                        // A lone byte while in text mode uses the 913 shift and keeps text mode
                        // active, so no 900 latch is needed afterwards.
                        codewords.Add(913);
                        codewords.Add((Int32)input[localpos]);
                    }
                    else
                    {
                        // Byte mode is entered through EncodeBinary's own latch; a later text run
                        // will then write 900.
                        mode = BYTE;
                        this.currentSubMode = SUBMODE_ALPHA;
                        sub132 = new byte[attempt_ok];
                        System.Array.Copy(input, localpos, sub132, 0, attempt_ok);
                        codewords.AddRange(this.EncodeBinary(sub132));
                    }

                    localpos = localpos + attempt_ok;
                    continue;
                }
            }
        }
        return (int[])codewords.ToArray(typeof(int));
    }

    /// <summary>
    /// Returns the length of the digit run starting at position; 0 if that byte is not a digit.
    /// </summary>
    private int CountDigits(ref byte[] source, int position)
    {
        int sourcelength = source.Length;
        int number = 0;
        for (int x = position; x < sourcelength; x++)
        {
            if (!this.IsNumericByte(source[x])) 
            {
                break;
            }
            number++;
        }
        return number;
    }

    /// <summary>
    /// Counts text-encodable bytes from position but stops before a run of 13 digits. For example
    /// "AB" followed by 13 digits returns 2, leaving the digits to the numeric branch.
    /// </summary>
    private int CountTextBytes(ref byte[] source, int position)
    {
        int sourcelength = source.Length;
        int number = 0;
        int numcount = 0;
        // From ISO/IEC15438:2001(E) - 5.4.3.4
        for (int x = position; x < sourcelength; x++)
        {
            if (!this.IsTextByte(source[x])) 
            {
                break;
            }

            if (this.IsNumericByte(source[x])) 
            {
                numcount++;
            }
            else 
            {
                numcount = 0;
            }
            number += 1;
            // The run of 13 digits is removed from the count, so the text run ends where that
            // digit run starts.
            if (numcount == 13) 
            {
                number -= 13;
                break;
            }
        }
        return number;
    }

    /// <summary>
    /// Counts bytes for byte mode, stopping before a run of at least five text bytes that contains
    /// no digit at its end, or before 13 digits.
    /// </summary>
    private int CountBinaryBytes(ref byte[] source, int position)
    {
        int byteCount;
        int sourceLength = source.Length;
        int binCount, tCount, numCount;

        byteCount = 0;
        numCount = 0;
        tCount = 0; // |- ISO/IEC 15438 5.4.3.5

        // Step I
        for (int i = position; i < sourceLength; i++)
        {
            // Every byte is counted first; the tests below remove the trailing run that ends the
            // byte segment.
            byteCount++;
            if (this.IsTextByte(source[i])) 
            {
                tCount++;
                if (this.IsNumericByte(source[i]))  // If NUM
                {
                    numCount++;
                }
                else 
                {
                    numCount = 0;
                }
            }
            else 
            {
                tCount = 0;
                numCount = 0;
            }

            // Step J
            if ((tCount >= 5) && (numCount == 0)) 
            {
                // Step K
                byteCount -= tCount;
                break;
            }
            // Step L
            if ((numCount == 13)) 
            {
                // The 13 digits are given back so that the next pass of EncodeAuto encodes them as
                // numeric.
                byteCount -= 13;
                break;
            }
        }

        binCount = byteCount;
        return (binCount);
    }


    // The following code performs Reed-Solomon based solution
    public int[] ComputeErrorCorrection(int[] data, int[][] eclevels, int eccCount, int errorLevel)
    {
        // result is a shift register over GF(929) holding the remainder of dividing the data
        // polynomial by the generator polynomial.
        int[] result;
        int termcount, position;
        int strderr = errorLevel;
        termcount = eccCount;
        result = new int[termcount];

        int coefficient = 0;
        int tmpReg = 0;
        int k = 0;
        for (int dataIndex = 0; dataIndex < data.Length; dataIndex++)
        {
            // Feedback term: the incoming codeword plus the current highest register, mod 929.
            coefficient = (data[dataIndex] + result[termcount - 1]) % 929;
            for (k = termcount - 1; k >= 0; k--)
            {
                // Subtraction mod 929 is written as adding 929 − x, which keeps every register
                // value between 0 and 928.
                tmpReg = coefficient * eclevels[strderr][k] % 929;
                int tmpReg2 = 929 - tmpReg;
                if (k == 0)
                {
                    result[k] = tmpReg2 % 929;
                }
                else
                {
                    result[k] = (result[k - 1] + tmpReg2) % 929;
                }
            }
        }

        // The remainder is negated mod 929; zero stays zero, which keeps every value below 929.
        for (position = 0; position < termcount; position++)
        {
            if (result[position] != 0)
            {
                result[position] = 929 - result[position];
            }
        }
        // Reversing puts the highest-order check codeword first, the order in which they follow
        // the data.
        Array.Reverse(result);

        return result;
    }


    /// <summary>
    /// Turns each group of three characters into one codeword; SetFileId keeps the value at three
    /// digits, so one codeword results.
    /// </summary>
    protected int[] GetFileIdCodewords()
    {
        if (this.FileIdText != null && this.FileIdText.Length > 0)
        {
            // The array has one slot per full group; the loop assumes the length is a multiple of
            // three.
            int moder3 = this.FileIdText.Length / 3;
            int[] result = new int[moder3];
            int index = 0;

            for (int i = 0; i < this.FileIdText.Length; i += 3)
            {
                result[index] = Int32.Parse(this.FileIdText.Substring(i, 3));
                ++index;
            }

            return result;
        }

        return null;
    }


    /// <summary>
    /// The index is padded to five digits, which always gives two codewords; for example 7 →
    /// "00007" → 111, 107.
    /// </summary>
    protected int[] GetSegmentIndexCodewords()
    {
        // No 902 latch is added because the macro block expects the segment index in numeric form
        // directly.
        String buffer = this.CurrentSegmentIndex.ToString().PadLeft(5, '0');
        return this.EncodeNumeric(buffer, false);
    }


    [System.Runtime.CompilerServices.SpecialName]
    public override bool HasValidInput()
    {
        // Always true here; the real input check is IsValidInput, which Initialize calls after
        // escape expansion.
        return true;
    }

    #endregion Message Compaction
}
