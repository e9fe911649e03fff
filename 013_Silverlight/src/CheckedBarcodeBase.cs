/*
 * Draws Code 39 symbols into the inherited bar layout. BuildBarcode rejects empty or non-matching
 * data, starts a fresh layout and calls WriteBars, which emits the start '*', each data symbol, an
 * optional modulo-43 check symbol and the stop '*', each followed by a one-module light gap except
 * the stop. In full ASCII mode, the default, each input character is first replaced by its one- or
 * two-symbol sequence from _code39Pattern, and both the bars and the check sum use those expanded
 * symbols. IsValid, WriteBars and ComputeCheckDigit all read the mode flag, so set it before a
 * build.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Code 39 (Options' Code39 case) and the base of its variants. Ported from the twin in part 014
/// (Code39Barcode), with the element tables written as n/w widths that AddPattern reads. The full
/// ASCII pattern, the check-character alphabet, the messages and the text delimiter are read from
/// this part's string table under the ids its Code 93 and HIBC code use for them.
/// </summary>
internal class CheckedBarcodeBase : BarcodeBase
{
    /// <summary>
    /// Maps each plain Code 39 character to its nine narrow (n) and wide (w) elements.
    /// </summary>
    protected Dictionary<char, string> CharacterEncodings;
    /// <summary>
    /// Indexed by character code 0–127; each entry is the symbol sequence drawn for that character
    /// in full ASCII mode, e.g. 'a' (97) becomes "+A".
    /// </summary>
    private string[] _code39Pattern;
    private bool _fullASCIIMode;

    public CheckedBarcodeBase()
    {
        // Full ASCII is on by default; for characters such as 'A' or '5' the table entry is the
        // character itself, so plain data draws the same bars in either mode.
        this._fullASCIIMode = true;
        this.init();
        this.initCode39();
    }

    /// <summary>
    /// Element colours of one symbol. It is a hidden string of this part that no file holds
    /// (README), so reading it throws like the StringTable lookups.
    /// </summary>
    protected static string InterCharacterGap
    {
        get { throw new NotSupportedException("Hidden string 'CheckedBarcodeBase.InterCharacterGap' (part 013) is not in the sources"); }
    }
    /// <summary>
    /// Plain-mode whitelist of digits, upper-case letters and - . space $ / + %, with '*' left out.
    /// The * quantifier lets an empty string match, which is why BuildBarcode checks for empty data
    /// separately.
    /// </summary>
    private static string reCode39 = "^[0-9A-Z\\-. $/+%]*$";
    /// <summary>
    /// Static initializer, so this pattern is read once, when the type is first used.
    /// </summary>
    private static string reCode39FullASCII = StringTable.abv(1554882830);

    /// <summary>
    /// Takes effect on the next IsValid, BuildBarcode or ComputeCheckDigit call; bars already in
    /// the layout stay as they are.
    /// </summary>
    public void SetFullAsciiMode(bool value)
    {
        this._fullASCIIMode = value;
    }

    internal override void BuildBarcode()
    {
        // Both checks run before base.BuildBarcode, so rejected data throws while the previous
        // layout is still in place.
        if (Code() == null || Code().Length == 0)
        {
            throw new ArgumentException(StringTable.abv(1554885917));
        }
        if (!this.IsValid(Code()))
        {
            throw new ArgumentException(StringTable.abv(1554886000));
        }
        base.BuildBarcode();
        this.WriteBars();
    }

    protected virtual void WriteBars()
    {
        this.AddPattern(this.CharacterEncodings['*'], InterCharacterGap);
        // One-module light gap after the start symbol; AppendCharacter gives every data symbol the
        // same trailing gap.
        this.AddBar(false, this.ModuleWidth());
        int i;
        for (i = 0; i < Code().Length; i = i + 1)
        {
            if (this._fullASCIIMode)
            {
                int j;
                // The character code is the index, so each character must have a code below 128,
                // the table length; one input character can produce two drawn symbols.
                string k = this._code39Pattern[(int)Code()[i]];
                for (j = 0; j < k.Length; j = j + 1)
                {
                    this.AppendCharacter(k[j]);
                }
            }
            else
            {
                // Plain mode: the character itself must be a CharacterEncodings key, which holds
                // for every character reCode39 accepts.
                this.AppendCharacter(Code()[i]);
            }
        }
        if (this.AddChecksum())
        {
            // Drawn between the data and the stop symbol, and stored through SetChecksum so the
            // display text can append it.
            char a = this.ComputeCheckDigit();
            this.AddPattern(this.CharacterEncodings[a], InterCharacterGap);
            this.AddBar(false, this.ModuleWidth());
            this.SetChecksum(a);
        }
        // Stop symbol, with no light gap after it.
        this.AddPattern(this.CharacterEncodings['*'], InterCharacterGap);
        if (this.DisplayCode())
        {
            // Uses the raw input, not the full-ASCII expansion: "a" is shown as "a" although the
            // bars encode "+A".
            string text = Code();
            if (this.AddChecksum() && this.DisplayChecksum())
            {
                text += this.GetChecksum().ToString();
            }
            // Example: data "AB" with check symbol c gives "ABc" wrapped in the delimiter on both
            // sides; with DisplayChecksum off, c is still drawn but not shown.
            if (this.UseStartStop())
            {
                text = StringTable.abv(1554882843) + text + StringTable.abv(1554882843);
            }
            this.SetDisplayText(text);
        }
    }

    private void AppendCharacter(char a)
    {
        // The dictionary indexer throws KeyNotFoundException for a character that has no entry.
        this.AddPattern(this.CharacterEncodings[a], InterCharacterGap);
        this.AddBar(false, this.ModuleWidth());
    }

    public bool IsValid(string a)
    {
        // Chooses the pattern by the current mode; null input makes Regex.IsMatch throw
        // ArgumentNullException.
        if (this._fullASCIIMode)
        {
            return Regex.IsMatch(a, reCode39FullASCII);
        }
        return Regex.IsMatch(a, reCode39);
    }

    /// <summary>
    /// Sums the index of every symbol in the alphabet string and takes the result modulo 43.
    /// </summary>
    protected internal virtual char ComputeCheckDigit()
    {
        // Null or empty data skips the sum and throws with the table message.
        if (Code() != null && Code().Length > 0)
        {
            int num = 0;
            int i;
            string text;
            int j;
            for (i = 0; i < Code().Length; i = i + 1)
            {
                if (this._fullASCIIMode)
                {
                    // Sums over the expanded symbols, matching what WriteBars draws: for '$' shift
                    // plus 'A', each symbol adds its own alphabet index.
                    text = this._code39Pattern[(int)Code()[i]];
                    for (j = 0; j < text.Length; j = j + 1)
                    {
                        // A '*' in the sequence adds nothing to the sum.
                        if (text[j] != '*')
                        {
                            num = num + StringTable.Get(1554882851).IndexOf(text[j]);
                        }
                    }
                }
                else if (Code()[i] != '*')
                {
                    num = num + StringTable.Get(1554882851).IndexOf(Code()[i]);
                }
            }
            // Example: indices adding up to 50 give 50 % 43 = 7, which selects the alphabet's
            // eighth symbol; WriteBars can only draw it if that symbol is a CharacterEncodings
            // key.
            return StringTable.Get(1554882851)[num % 43];
        }
        throw new Exception(StringTable.abv(1554885473));
    }

    private void init()
    {
        // The strings hold widths only: 'n' is one module and 'w' is WideRatio modules, while the
        // dark/light order comes from the colours string passed to AddPattern. '0' (nnnwwnwnn) has
        // six n and three w, so with the default WideRatio of 2 it spans 12 modules before its
        // gap.
        this.CharacterEncodings = new Dictionary<char, string>();
        this.CharacterEncodings.Add('0', "nnnwwnwnn");
        this.CharacterEncodings.Add('1', "wnnwnnnnw");
        this.CharacterEncodings.Add('2', "nnwwnnnnw");
        this.CharacterEncodings.Add('3', "wnwwnnnnn");
        this.CharacterEncodings.Add('4', "nnnwwnnnw");
        this.CharacterEncodings.Add('5', "wnnwwnnnn");
        this.CharacterEncodings.Add('6', "nnwwwnnnn");
        this.CharacterEncodings.Add('7', "nnnwnnwnw");
        this.CharacterEncodings.Add('8', "wnnwnnwnn");
        this.CharacterEncodings.Add('9', "nnwwnnwnn");
        this.CharacterEncodings.Add('A', "wnnnnwnnw");
        this.CharacterEncodings.Add('B', "nnwnnwnnw");
        this.CharacterEncodings.Add('C', "wnwnnwnnn");
        this.CharacterEncodings.Add('D', "nnnnwwnnw");
        this.CharacterEncodings.Add('E', "wnnnwwnnn");
        this.CharacterEncodings.Add('F', "nnwnwwnnn");
        this.CharacterEncodings.Add('G', "nnnnnwwnw");
        this.CharacterEncodings.Add('H', "wnnnnwwnn");
        this.CharacterEncodings.Add('I', "nnwnnwwnn");
        this.CharacterEncodings.Add('J', "nnnnwwwnn");
        this.CharacterEncodings.Add('K', "wnnnnnnww");
        this.CharacterEncodings.Add('L', "nnwnnnnww");
        this.CharacterEncodings.Add('M', "wnwnnnnwn");
        this.CharacterEncodings.Add('N', "nnnnwnnww");
        this.CharacterEncodings.Add('O', "wnnnwnnwn");
        this.CharacterEncodings.Add('P', "nnwnwnnwn");
        this.CharacterEncodings.Add('Q', "nnnnnnwww");
        this.CharacterEncodings.Add('R', "wnnnnnwwn");
        this.CharacterEncodings.Add('S', "nnwnnnwwn");
        this.CharacterEncodings.Add('T', "nnnnwnwwn");
        this.CharacterEncodings.Add('U', "wwnnnnnnw");
        this.CharacterEncodings.Add('V', "nwwnnnnnw");
        this.CharacterEncodings.Add('W', "wwwnnnnnn");
        this.CharacterEncodings.Add('X', "nwnnwnnnw");
        this.CharacterEncodings.Add('Y', "wwnnwnnnn");
        this.CharacterEncodings.Add('Z', "nwwnwnnnn");
        this.CharacterEncodings.Add('-', "nwnnnnwnw");
        this.CharacterEncodings.Add('.', "wwnnnnwnn");
        this.CharacterEncodings.Add(' ', "nwwnnnwnn");
        this.CharacterEncodings.Add('$', "nwnwnwnnn");
        this.CharacterEncodings.Add('/', "nwnwnnnwn");
        this.CharacterEncodings.Add('+', "nwnnnwnwn");
        this.CharacterEncodings.Add('%', "nnnwnwnwn");
        // Start/stop symbol; it is in the table so WriteBars can draw it, even though reCode39
        // keeps it out of plain-mode data.
        this.CharacterEncodings.Add('*', "nwnnwnwnn");
    }

    private void initCode39()
    {
        CheckedBarcodeBase _self_ = this;
        // Codes 1–26 use $ shifts and 0 and 27–31 use % shifts; punctuation uses / or %; lower
        // case is + followed by the upper-case letter. Digits, upper-case letters, space, '-' and
        // '.' map to themselves.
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
