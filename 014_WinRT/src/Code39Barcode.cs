/*
 * Encodes text as a Code 39 symbol. Build checks the content against a regular expression chosen
 * by the full-ASCII flag, runs the base build and then ComputeCheckDigit. ComputeCheckDigit
 * appends the start '*', one pattern per symbol, an optional modulus-43 check symbol and the stop
 * '*', and then sets the caption. In full-ASCII mode each input character is first expanded
 * through _code39Pattern into one or two basic symbols, and both the bars and the checksum work on
 * that expanded form. CharacterEncodings holds the bar pattern for each basic symbol and is
 * protected so subclasses can append their own symbols.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

internal class Code39Barcode : BarcodeBase
{
    /// <summary>
    /// Maps each of the 44 basic symbols (digits, capitals, seven punctuation marks and the '*'
    /// delimiter) to a nine-character string of 0s and 1s with exactly three 1s; AppendPattern
    /// receives it together with InterCharacterGap.
    /// </summary>
    protected Dictionary<char, string> CharacterEncodings;
    /// <summary>
    /// Indexed by character code 0–127; each entry is the one or two basic symbols that stand for
    /// that character in full-ASCII mode, e.g. 'a' (97) becomes "+A" and a space (32) stays " ".
    /// </summary>
    private string[] _code39Pattern;
    /// <summary>
    /// When true (the constructor default), content is expanded through _code39Pattern before
    /// encoding and checksumming; when false, each content character is looked up in
    /// CharacterEncodings directly.
    /// </summary>
    private bool _fullASCIIMode;

    public Code39Barcode()
    {
        this._fullASCIIMode = true;
        this.init();
        this.initCode39();
    }

    /// <summary>
    /// Passed to AppendPattern with every symbol's pattern, here and in subclasses.
    /// </summary>
    protected static string InterCharacterGap = ResourceStrings.GetString(1721517061);
    /// <summary>
    /// Plain-mode pattern: only the 43 basic symbols, never '*'; the empty string also matches
    /// because of the '*' quantifier.
    /// </summary>
    private static string reCode39 = "^[0-9A-Z\\-. $/+%]*$";
    /// <summary>
    /// Full-ASCII pattern read from resources, used by Caption(string) when _fullASCIIMode is set.
    /// </summary>
    private static string reCode39FullASCII = ResourceStrings.GetString(1721517267);

    /// <summary>
    /// Hides the base Caption() getter: on this type it reports the full-ASCII flag, not a caption,
    /// while code holding a BarcodeBase reference still reaches the base member.
    /// </summary>
    public new bool Caption()
    {
        return this._fullASCIIMode;
    }

    /// <summary>
    /// Hides the base ShowText(bool) and sets the full-ASCII flag instead;
    /// BarcodeUtils.GetCode39Checksum calls it with true when the code has a character missing from
    /// the resource-stored symbol set.
    /// </summary>
    public new void ShowText(bool a)
    {
        this._fullASCIIMode = a;
    }

    internal override void Build()
    {
        if (this.Content() == null && this.Content().Length == 0)
        {
            throw new ArgumentException("A non-empty text value is mandatory.");
        }
        // Caption(string) here is the regex check declared below, not a caption setter, so content
        // that fails raises before any bar is appended.
        if (!this.Caption(this.Content()))
        {
            throw new ArgumentException(ResourceStrings.GetString(1721518253));
        }
        // Bars are appended only after the base build has run.
        base.Build();
        this.ComputeCheckDigit();
    }

    /// <summary>
    /// Despite its name, it appends the whole symbol: start '*', every content symbol, the check
    /// symbol when Inverted() is true, and the stop '*'. Subclasses override it to encode other
    /// data with the same patterns.
    /// </summary>
    protected virtual void ComputeCheckDigit()
    {
        this.AppendPattern(this.CharacterEncodings['*'], InterCharacterGap);
        // A narrow space follows every symbol except the final stop '*', separating the
        // characters.
        this.AppendBar(false, this.NarrowWidth());
        int i;
        for (i = 0; i < this.Content().Length; i = i + 1)
        {
            if (this._fullASCIIMode)
            {
                int j;
                // Example: content "a" expands to "+A", so '+' and 'A' are appended as two
                // symbols; a character code above 127 has no entry, and the array index throws.
                string k = this._code39Pattern[(int)this.Content()[i]];
                for (j = 0; j < k.Length; j = j + 1)
                {
                    this.AppendSymbol(k[j]);
                }
            }
            else
            {
                // Plain mode: the character itself must be a CharacterEncodings key, or the
                // dictionary lookup throws KeyNotFoundException.
                this.AppendSymbol(this.Content()[i]);
            }
        }
        if (this.Inverted())
        {
            try
            {
                char a = this.GetCheckCharacter();
                this.AppendPattern(this.CharacterEncodings[a], InterCharacterGap);
                this.AppendBar(false, this.NarrowWidth());
                // The check symbol is stored through the base Tag so the caption step below can
                // append it.
                base.Tag(a);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        this.AppendPattern(this.CharacterEncodings['*'], InterCharacterGap);
        if (this.ShowGuard())
        {
            string sequencyText = this.Content();
            // The check symbol joins the caption only when it was encoded and ShowDigits() is on.
            if ((this.Inverted() && this.ShowDigits()))
            {
                sequencyText += this.Tag().ToString();
            }
            // base.ShowText() is the base member, not the full-ASCII setter this class declares.
            if (base.ShowText())
            {
                sequencyText = ResourceStrings.GetString(1721517254) + sequencyText + ResourceStrings.GetString(1721517254);
            }
            base.Caption(sequencyText);
        }
    }

    /// <summary>
    /// Appends one basic symbol followed by its narrow separating space.
    /// </summary>
    private void AppendSymbol(char a)
    {
        this.AppendPattern(this.CharacterEncodings[a], InterCharacterGap);
        this.AppendBar(false, this.NarrowWidth());
    }

    /// <summary>
    /// Validates text for Build; the full-ASCII flag chooses between the resource pattern and
    /// reCode39.
    /// </summary>
    public new bool Caption(string a)
    {
        if (this._fullASCIIMode)
        {
            return Regex.IsMatch(a, reCode39FullASCII);
        }
        return Regex.IsMatch(a, reCode39);
    }

    /// <summary>
    /// Modulus-43 check: sums each symbol's index in the resource-stored symbol set, skipping '*'
    /// (in full-ASCII mode over the expanded symbols), and returns the symbol at index sum % 43.
    /// Example: indices summing to 100 give 100 % 43 = 14, so the symbol at index 14 is returned.
    /// Null or empty content throws.
    /// </summary>
    protected internal virtual char GetCheckCharacter()
    {
        if (this.Content() != null && this.Content().Length > 0)
        {
            int num = 0;
            int i;
            string text;
            int j;
            for (i = 0; i < this.Content().Length; i = i + 1)
            {
                if (this._fullASCIIMode)
                {
                    text = this._code39Pattern[(int)this.Content()[i]];
                    for (j = 0; j < text.Length; j = j + 1)
                    {
                        if (text[j] != '*')
                        {
                            num = num + ResourceStrings.GetString(1721517310).IndexOf(text[j]);
                        }
                    }
                }
                else if (this.Content()[i] != '*')
                {
                    num = num + ResourceStrings.GetString(1721517310).IndexOf(this.Content()[i]);
                }
            }
            int num2 = num % 43;
            try
            {
                if (num2 > 42)
                {
                    return '0';
                }
                return ResourceStrings.GetString(1721517310)[num2];
            }
            catch
            {
                // Any failure while reading the set is rethrown as this general checksum
                // exception.
                throw new Exception("Failed to calculate checksum for Code39-Modulus-43. Verify you provided a valid Code39 compliance data to encode.");
            }
        }
        throw new Exception("Failed to calculate checksum for Code39-Modulus-43. Verify that you assigned a string to ThreeBarDescription property.");
    }

    /// <summary>
    /// Must run before any encoding, since every symbol append reads this dictionary.
    /// </summary>
    private void init()
    {
        this.CharacterEncodings = new Dictionary<char, string>();
        this.CharacterEncodings.Add('0', "000110100");
        this.CharacterEncodings.Add('1', "100100001");
        this.CharacterEncodings.Add('2', "001100001");
        this.CharacterEncodings.Add('3', "101100000");
        this.CharacterEncodings.Add('4', "000110001");
        this.CharacterEncodings.Add('5', "100110000");
        this.CharacterEncodings.Add('6', "001110000");
        this.CharacterEncodings.Add('7', "000100101");
        this.CharacterEncodings.Add('8', "100100100");
        this.CharacterEncodings.Add('9', "001100100");
        this.CharacterEncodings.Add('A', "100001001");
        this.CharacterEncodings.Add('B', "001001001");
        this.CharacterEncodings.Add('C', "101001000");
        this.CharacterEncodings.Add('D', "000011001");
        this.CharacterEncodings.Add('E', "100011000");
        this.CharacterEncodings.Add('F', "001011000");
        this.CharacterEncodings.Add('G', "000001101");
        this.CharacterEncodings.Add('H', "100001100");
        this.CharacterEncodings.Add('I', "001001100");
        this.CharacterEncodings.Add('J', "000011100");
        this.CharacterEncodings.Add('K', "100000011");
        this.CharacterEncodings.Add('L', "001000011");
        this.CharacterEncodings.Add('M', "101000010");
        this.CharacterEncodings.Add('N', "000010011");
        this.CharacterEncodings.Add('O', "100010010");
        this.CharacterEncodings.Add('P', "001010010");
        this.CharacterEncodings.Add('Q', "000000111");
        this.CharacterEncodings.Add('R', "100000110");
        this.CharacterEncodings.Add('S', "001000110");
        this.CharacterEncodings.Add('T', "000010110");
        this.CharacterEncodings.Add('U', "110000001");
        this.CharacterEncodings.Add('V', "011000001");
        this.CharacterEncodings.Add('W', "111000000");
        this.CharacterEncodings.Add('X', "010010001");
        this.CharacterEncodings.Add('Y', "110010000");
        this.CharacterEncodings.Add('Z', "011010000");
        this.CharacterEncodings.Add('-', "010000101");
        this.CharacterEncodings.Add('.', "110000100");
        this.CharacterEncodings.Add(' ', "011000100");
        this.CharacterEncodings.Add('$', "010101000");
        this.CharacterEncodings.Add('/', "010100010");
        this.CharacterEncodings.Add('+', "010001010");
        this.CharacterEncodings.Add('%', "000101010");
        this.CharacterEncodings.Add('*', "010010100");
    }

    /// <summary>
    /// Builds the 128-entry full-ASCII table in a local array and assigns the field only once it is
    /// complete.
    /// </summary>
    private void initCode39()
    {
        Code39Barcode _self_ = this;
        string[] code39Pattern = new string[128];
        code39Pattern[0] = "%U";
        code39Pattern[1] = "$A";
        code39Pattern[2] = "$B";
        code39Pattern[3] = "$C";
        code39Pattern[4] = "$D";
        code39Pattern[5] = "$E";
        code39Pattern[6] = "$F";
        code39Pattern[7] = "$G";
        code39Pattern[8] = "$H";
        code39Pattern[9] = "$I";
        code39Pattern[10] = "$J";
        code39Pattern[11] = "$K";
        code39Pattern[12] = "$L";
        code39Pattern[13] = "$M";
        code39Pattern[14] = "$N";
        code39Pattern[15] = "$O";
        code39Pattern[16] = "$P";
        code39Pattern[17] = "$Q";
        code39Pattern[18] = "$R";
        code39Pattern[19] = "$S";
        code39Pattern[20] = "$T";
        code39Pattern[21] = "$U";
        code39Pattern[22] = "$V";
        code39Pattern[23] = "$W";
        code39Pattern[24] = "$X";
        code39Pattern[25] = "$Y";
        code39Pattern[26] = "$Z";
        code39Pattern[27] = "%A";
        code39Pattern[28] = "%B";
        code39Pattern[29] = "%C";
        code39Pattern[30] = "%D";
        code39Pattern[31] = "%E";
        code39Pattern[32] = " ";
        code39Pattern[33] = "/A";
        code39Pattern[34] = "/B";
        code39Pattern[35] = "/C";
        code39Pattern[36] = "/D";
        code39Pattern[37] = "/E";
        code39Pattern[38] = "/F";
        code39Pattern[39] = "/G";
        code39Pattern[40] = "/H";
        code39Pattern[41] = "/I";
        code39Pattern[42] = "/J";
        code39Pattern[43] = "/K";
        code39Pattern[44] = "/L";
        code39Pattern[45] = "-";
        code39Pattern[46] = ".";
        code39Pattern[47] = "/O";
        code39Pattern[48] = "0";
        code39Pattern[49] = "1";
        code39Pattern[50] = "2";
        code39Pattern[51] = "3";
        code39Pattern[52] = "4";
        code39Pattern[53] = "5";
        code39Pattern[54] = "6";
        code39Pattern[55] = "7";
        code39Pattern[56] = "8";
        code39Pattern[57] = "9";
        code39Pattern[58] = "/Z";
        code39Pattern[59] = "%F";
        code39Pattern[60] = "%G";
        code39Pattern[61] = "%H";
        code39Pattern[62] = "%I";
        code39Pattern[63] = "%J";
        code39Pattern[64] = "%V";
        code39Pattern[65] = "A";
        code39Pattern[66] = "B";
        code39Pattern[67] = "C";
        code39Pattern[68] = "D";
        code39Pattern[69] = "E";
        code39Pattern[70] = "F";
        code39Pattern[71] = "G";
        code39Pattern[72] = "H";
        code39Pattern[73] = "I";
        code39Pattern[74] = "J";
        code39Pattern[75] = "K";
        code39Pattern[76] = "L";
        code39Pattern[77] = "M";
        code39Pattern[78] = "N";
        code39Pattern[79] = "O";
        code39Pattern[80] = "P";
        code39Pattern[81] = "Q";
        code39Pattern[82] = "R";
        code39Pattern[83] = "S";
        code39Pattern[84] = "T";
        code39Pattern[85] = "U";
        code39Pattern[86] = "V";
        code39Pattern[87] = "W";
        code39Pattern[88] = "X";
        code39Pattern[89] = "Y";
        code39Pattern[90] = "Z";
        code39Pattern[91] = "%K";
        code39Pattern[92] = "%L";
        code39Pattern[93] = "%M";
        code39Pattern[94] = "%N";
        code39Pattern[95] = "%O";
        code39Pattern[96] = "%W";
        code39Pattern[97] = "+A";
        code39Pattern[98] = "+B";
        code39Pattern[99] = "+C";
        code39Pattern[100] = "+D";
        code39Pattern[101] = "+E";
        code39Pattern[102] = "+F";
        code39Pattern[103] = "+G";
        code39Pattern[104] = "+H";
        code39Pattern[105] = "+I";
        code39Pattern[106] = "+J";
        code39Pattern[107] = "+K";
        code39Pattern[108] = "+L";
        code39Pattern[109] = "+M";
        code39Pattern[110] = "+N";
        code39Pattern[111] = "+O";
        code39Pattern[112] = "+P";
        code39Pattern[113] = "+Q";
        code39Pattern[114] = "+R";
        code39Pattern[115] = "+S";
        code39Pattern[116] = "+T";
        code39Pattern[117] = "+U";
        code39Pattern[118] = "+V";
        code39Pattern[119] = "+W";
        code39Pattern[120] = "+X";
        code39Pattern[121] = "+Y";
        code39Pattern[122] = "+Z";
        code39Pattern[123] = "%P";
        code39Pattern[124] = "%Q";
        code39Pattern[125] = "%R";
        code39Pattern[126] = "%S";
        code39Pattern[127] = "%T";
        _self_._code39Pattern = code39Pattern;
    }
}
