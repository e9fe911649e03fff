/*
 * Code 128 encoder for a chosen set (A, B, C or Auto), held in _Code128FormB and defaulting to
 * Auto. Initialize rejects empty text and text that fails the set's regex, runs base
 * initialization, then calls Render. Render either hands off to the automatic encoders or, for a
 * fixed set, adds the start pattern, one pattern per character or digit pair, the check pattern
 * and the stop pattern. The constructor calls InitTables, and both Render and CalculateChecksum
 * read _code128Table and the three set tables.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Schema;
using System.Reflection.Emit;
using System.Xml.Serialization;
using System.Web.UI;


internal partial class Code128Barcode : BarcodeEncoder
{
    //TABLES
    private String[] _code128Table;
    /// <summary>
    /// For sets A and B, the position found for a character code is the symbol value; it picks the
    /// pattern and weights the checksum.
    /// </summary>
    private int[] _Code128Atable;
    private int[] _Code128Btable;
    private int[] _Code128Ctable;
    private Neodynamic.ReportingServices.Code128 _Code128FormB;

    /// <summary>
    /// Colors for the six widths of an ordinary symbol, bar first.
    /// </summary>
    private static string _modulesPattern = "bwbwbw";
    /// <summary>
    /// Set A accepts codes 0 to 95 (octal 000 to 137) plus 300 to 303 (U+012C to U+012F).
    /// </summary>
    private static string _validCharsCode128a = @"^[\000-\137\u012C\u012D\u012E\u012F]*$";
    /// <summary>
    /// Set B accepts codes 32 to 127 plus 300 to 303.
    /// </summary>
    private static string _validCharsCode128b = @"^[\040-\177\u012C\u012D\u012E\u012F]*$";
    /// <summary>
    /// Set C accepts an even count of digits, so every pair is complete.
    /// </summary>
    private static string _validCharsCode128c = @"^([0-9]{2})*$";
    /// <summary>
    /// Auto accepts codes 0 to 127, the set markers 201 to 203, and 300 to 303.
    /// </summary>
    private static string _validCharsGS1 = @"^[\000-\177\xC9-\xCB\u012C\u012D\u012E\u012F]*$";

    public Code128Barcode()			
    {
        InitTables();
        _Code128FormB = Neodynamic.ReportingServices.Code128.Auto;
        SetIsReversed(true);
    }

    public Neodynamic.ReportingServices.Code128 GetSymbology()
    {
        return _Code128FormB;
    }

    public void SetSymbology(Neodynamic.ReportingServices.Code128 value)
    {
        _Code128FormB = value;
    }

    internal override void Initialize()
    {
        if (GetText() == null || GetText().Length == 0)
        {
            throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NULL_OR_EMPTY);
        }


        if (!(IsValidData(GetText())))
        {
            throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
        }


        base.Initialize();
        Render();
    }

    public Boolean IsValidData(string txt)
    {
        string regExValue = "";


        switch (_Code128FormB)
        {
            case Neodynamic.ReportingServices.Code128.Auto:
                regExValue = _validCharsGS1;
                break;
            case Neodynamic.ReportingServices.Code128.A:
                regExValue = _validCharsCode128a;
                break;
            case Neodynamic.ReportingServices.Code128.B:
                regExValue = _validCharsCode128b;
                break;
            case Neodynamic.ReportingServices.Code128.C:
                regExValue = _validCharsCode128c;
                break;
        }


        if(System.Text.RegularExpressions.Regex.IsMatch(txt, regExValue))
        {
            return true; 
        }
        else
        {
            return false; 
        }
    }

    /// <summary>
    /// The sum starts at the set's start value and adds each symbol value times its 1-based
    /// position. The remainder modulo 103 is mapped through the set table, and Render looks that
    /// entry up again to get the pattern. Auto has no case here, so usedTable stays empty.
    /// </summary>
    public int CalculateChecksum()
    {
        int checkSumValue, weightValue, digitValue, i, index;
        int[] usedTable;

        // Null or empty text throws CHECKSUM_GEN_FAILED.
        if (GetText() != null && GetText().Length > 0)
        {
            index = 0;
            checkSumValue = 0;
            usedTable = new int[0];
            switch (_Code128FormB)
            {

                case Neodynamic.ReportingServices.Code128.A:
                    checkSumValue = 103;
                    usedTable = _Code128Atable;
                    break;
                case Neodynamic.ReportingServices.Code128.B:
                    checkSumValue = 104;
                    usedTable = _Code128Btable;
                    break;
                case Neodynamic.ReportingServices.Code128.C:
                    checkSumValue = 105;
                    usedTable = _Code128Ctable;
                    break;
            }

            weightValue = 1;
            digitValue = 0;
            for (i = 0; i < GetText().Length; i += 1)
            {
                if (_Code128FormB == Neodynamic.ReportingServices.Code128.C)
                {
                    string strExt = GetText()[i].ToString(CultureInfo.InvariantCulture);


                    // In set C the index moves to the second digit here, so the loop step skips
                    // past the pair and each pair takes one weight.
                    if (((i = (i + 1)) < GetText().Length))
                    {
                        strExt += GetText()[i].ToString(CultureInfo.InvariantCulture);
                    }

                    digitValue = int.Parse(strExt);
                    index = IndexOf4(usedTable, digitValue);
                    if (index != -1)
                    {
                        checkSumValue += (index * weightValue);
                    }
                    else
                    {
                        throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CHECKSUM_GEN_FAILED);
                    }
                }
                else
                {
                    digitValue = GetText()[i];
                    index = IndexOf4(usedTable, digitValue);
                    if (index != -1)
                    {
                        checkSumValue += (index * weightValue);
                    }
                    else
                    {
                        throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CHECKSUM_GEN_FAILED);
                    }
                }


                // The weight grows by one per symbol; e.g. three set-B symbols at positions p1, p2
                // and p3 sum to 104 + p1 + 2·p2 + 3·p3.
                weightValue++;
            }


            int finalValue = checkSumValue % 103;
            int toRet;

            // A remainder beyond the table's length is reported as a checksum failure instead of
            // an index error.
            try
            {
                toRet = usedTable[finalValue];              
            }
            catch
            {
                throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CHECKSUM_GEN_FAILED);
            }
            return toRet;
        }
        else
        {
            throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CHECKSUM_GEN_FAILED);
        }
    }

    
    protected virtual void Render()
    {
        int checkSum;
        int i;
        int[] usedTable;
        int index, j;
        String strToRet;
        int Pattern;
        int charCode;
        System.Text.StringBuilder strToDraw;

        // Auto delegates everything up to the stop pattern; the caption step below still runs.
        if (GetSymbology() == Neodynamic.ReportingServices.Code128.Auto)
        {
            EncodePatternAuto();
        }
        else
        {
            usedTable = new int[0];
            switch (_Code128FormB)
            {
                case Neodynamic.ReportingServices.Code128.A:
                    usedTable = _Code128Atable;
                    AddPattern("211412", _modulesPattern);
                    break;
                case Neodynamic.ReportingServices.Code128.B:
                    usedTable = _Code128Btable;
                    AddPattern("211214", _modulesPattern);
                    break;
                case Neodynamic.ReportingServices.Code128.C:
                    usedTable = _Code128Ctable;
                    AddPattern("211232", _modulesPattern);
                    break;
            }

            Pattern = 0;
            index = 0;
            // In set C, i advances inside the body so that each iteration takes two digits, whose
            // numeric value indexes _code128Table directly.
            for (i = 0; i < GetText().Length; i += 1)
            {
                if (_Code128FormB == Neodynamic.ReportingServices.Code128.C)
                {
                    string strExt = GetText()[i].ToString(CultureInfo.InvariantCulture);


                    if (((i = (i + 1)) < GetText().Length))
                    {
                        strExt += GetText()[i].ToString(CultureInfo.InvariantCulture);
                    }

                    index = int.Parse(strExt);

                    if (Pattern != -1)
                    {
                        strToRet = _code128Table[index];
                        AddPattern(strToRet, _modulesPattern);
                    }
                }
                else
                {
                    // When the lookup returns -1, the character gets no pattern.
                    index = GetText()[i];
                    Pattern = IndexOf4(usedTable, index);
                    if (Pattern != -1)
                    {
                        strToRet = _code128Table[Pattern];
                        AddPattern(strToRet, _modulesPattern);
                    }
                }
            }


            try
            {
                // CalculateChecksum returns a table entry, so it is turned back into a position
                // before the pattern is chosen.
                checkSum = CalculateChecksum();
                Pattern = IndexOf4(usedTable, checkSum);
                if (Pattern != -1)
                {
                    strToRet = _code128Table[Pattern];
                    AddPattern(strToRet, _modulesPattern);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }


            AddPattern("2331112", "bwbwbwb");
        }


        if (GetShowCheck())
        {
            strToDraw = new System.Text.StringBuilder();
            charCode = 0;
            for (j = 0; j < GetText().Length; j++)
            {
                charCode = GetText()[j];
                // The set markers 201 to 203 and the values 300 to 303 are left out of the
                // caption.
                if (charCode != 201 && charCode != 202 && charCode != 203 && charCode != 300 && charCode != 301 && charCode != 302 && charCode != 303)
                {
                    strToDraw.Append(GetText()[j]);
                }
            }
            SetResult(strToDraw.ToString());
        }
    }
}
