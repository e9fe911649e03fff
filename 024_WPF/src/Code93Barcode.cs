/*
 * Turns the barcode text into a sequence of bar patterns and can add two weighted modulo-47 check
 * symbols. ResetElements checks the text against one of two regular expressions, chosen by the
 * fullAscii flag, then resets the base elements and calls EncodeSymbols. EncodeSymbols adds a
 * fixed leading pattern, then one or two table symbols per character, since full-ASCII mode
 * expands each character through fullAsciiTable. When GetInverted is true it adds the check
 * symbols from ComputeCheckDigits, then a fixed trailing pattern, and then builds the caption. The
 * three lookup tables are built once in the constructor and are shared by validation, encoding and
 * the checksum.
 */
using Neodynamic.WPF;
using System;
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;

internal sealed class Code93Barcode : BarcodeSymbology
{
    /// <summary>
    /// Maps each symbol key to its bar pattern string. InitPatterns adds 47 entries using the same
    /// key ids, in the same order, as the first 47 entries of values, so a key's pattern and its
    /// check value line up.
    /// </summary>
    private System.Collections.Hashtable patterns;
    /// <summary>
    /// Maps each symbol key to a number from 0 to 46 for the checksum, and is also searched in
    /// reverse to turn a check number back into a key. It holds 48 entries: two different keys map
    /// to 0, and only one of them has a pattern.
    /// </summary>
    private System.Collections.Hashtable values;
    /// <summary>
    /// Expansion table with 128 entries, indexed by the integer value of EncodeChar for a
    /// character. An entry is either a key used directly or a three-character string that is split
    /// into a two-character key and a one-character key.
    /// </summary>
    private string[] fullAsciiTable;
    /// <summary>
    /// Selects the validation regex, and also whether characters pass through fullAsciiTable before
    /// encoding and checksumming; the constructor sets it to true.
    /// </summary>
    private bool fullAscii;

    /// <summary>
    /// Builds the three lookup tables once per instance. Nothing changes them afterwards, so
    /// SetFullAsciiMode only switches which path reads them.
    /// </summary>
    public Code93Barcode()
    {
        this.fullAscii = true;
        this.InitPatterns();
        this.InitValues();
        this.InitFullAsciiTable();
    }

    /// <summary>
    /// Tag passed with every symbol pattern; the trailing pattern gets it with an extra suffix
    /// appended.
    /// </summary>
    private static string patternTag = StringTable.GetCachedString(-809524699);
    /// <summary>
    /// Regex that IsValidInput uses when fullAscii is false; the next field is the one used when it
    /// is true.
    /// </summary>
    private static string standardInputPattern = StringTable.GetCachedString(-809518924);
    private static string fullAsciiInputPattern = StringTable.GetCachedString(-809518954);

    public bool FullAsciiMode()
    {
        return this.fullAscii;
    }

    /// <summary>
    /// Only stores the flag. Nothing is re-validated or re-encoded until ResetElements runs again.
    /// </summary>
    public void SetFullAsciiMode(bool value)
    {
        this.fullAscii = value;
    }

    /// <summary>
    /// Rebuilds the element list from the current text. It throws 10000 for null or empty text and
    /// 11000 when the text fails the regex of the current mode.
    /// </summary>
    internal override void ResetElements()
    {
        if ((base.GetText() == null) || (base.GetText().Length == 0))
        {
            throw new BarcodeException(10000);
        }
        if (!this.IsValidInput(base.GetText()))
        {
            throw new BarcodeException(11000);
        }
        // Validation comes before base.ResetElements, so a rejected text throws before the base
        // reset runs and before any pattern is added.
        base.ResetElements();
        this.EncodeSymbols();
    }

    /// <summary>
    /// Matches against the regex of the current mode. Regex.IsMatch throws ArgumentNullException
    /// for a null value, and ResetElements rules that out before calling here.
    /// </summary>
    public bool IsValidInput(string value)
    {
        if (this.fullAscii)
        {
            return Regex.IsMatch(value, fullAsciiInputPattern);
        }
        return Regex.IsMatch(value, standardInputPattern);
    }

    /// <summary>
    /// Returns the two check symbols as the concatenation of their values keys. Characters are
    /// turned into numbers from the last to the first and summed with two cycling weights. Each sum
    /// modulo 47 is then mapped back to a key. Null or empty text throws 13000.
    /// </summary>
    public string ComputeCheckDigits()
    {
        char ch = '\0';
        if ((base.GetText() != null) && (base.GetText().Length > 0))
        {
            bool found;
            int weightC;
            int weightK;
            int index;
            string key;
            ArrayList list = new ArrayList();
            // Walking from the last character makes the first list item the rightmost symbol,
            // which gets weight 1 in the C sum and weight 2 in the K sum.
            for (int i = base.GetText().Length - 1; i >= 0; i--)
            {
                // In full-ASCII mode the character is expanded through fullAsciiTable; otherwise
                // the character itself is the key. A key missing from values makes the Hashtable
                // indexer return null, and the (int) unboxing cast then throws
                // NullReferenceException.
                key = this.fullAscii ? this.fullAsciiTable[(int) base.EncodeChar(base.GetText()[i])] : base.GetText()[i].ToString(CultureInfo.InvariantCulture);
                // A three-character entry stands for two symbols, two characters then one. Because
                // the list is built backwards, the trailing one-character symbol is added before
                // the two-character one.
                if (key.Length == 3)
                {
                    ch = key[2];
                    // Weights are computed from the full-ASCII expansion in full-ASCII mode, so the
                    // check matches the expanded symbol sequence.
                    list.Add((int) this.values[ch.ToString(CultureInfo.InvariantCulture)]);
                    list.Add((int) this.values[key.Substring(0, 2)]);
                }
                else
                {
                    // Any other entry length uses only its first character as the key; in standard
                    // mode the key is the single character.
                    ch = key[0];
                    list.Add((int) this.values[ch.ToString(CultureInfo.InvariantCulture)]);
                }
            }
            int[] array = (int[]) list.ToArray(typeof(int));
            // C weights start at 1 and K weights at 2, so each symbol's K weight is one more than
            // its C weight until the first wrap.
            weightC = 1;
            weightK = 2;
            int sumC = 0;
            int sumK = 0;
            index = 0;
            while (index < array.Length)
            {
                sumC += array[index] * weightC;
                sumK += array[index] * weightK;
                weightC++;
                weightK++;
                // C weights run from 1 to 20 and K weights from 1 to 15, then restart at 1. The
                // 15th symbol from the right gets K weight 1 (with C weight 15), and the 21st gets
                // C weight 1.
                if (weightC > 20)
                {
                    weightC = 1;
                }
                if (weightK > 15)
                {
                    weightK = 1;
                }
                index++;
            }
            // 0x2f is 47. Adding sumC rather than checkC gives the same remainder, so the K check
            // counts the C check at weight 1. Example: reversed values [3, 1, 2] give sumC = 3×1 +
            // 1×2 + 2×3 = 11 and sumK = 3×2 + 1×3 + 2×4 = 17, so checkC = 11 and checkK = (17 +
            // 11) % 47 = 28.
            int checkC = sumC % 0x2f;
            int checkK = (sumK + sumC) % 0x2f;
            found = true;
            // A remainder of 0 skips the search and keeps this default, which is the first key
            // added in InitValues (value 0). Searching would be ambiguous, because a second key
            // also maps to 0 and Hashtable enumeration order is not defined.
            string firstDigit = StringTable.GetCachedString(-809520134);
            if (checkC != 0)
            {
                found = false;
                // Linear search of values for the key holding checkC. Values holds every number
                // from 0 to 46, and the remainder of a non-negative sum lies in that range, so
                // such a sum finds a match.
                foreach (string candidate in this.values.Keys)
                {
                    if (((int) this.values[candidate]) == checkC)
                    {
                        firstDigit = candidate;
                        found = true;
                        break;
                    }
                }
            }
            if (!found)
            {
                throw new BarcodeException(13000);
            }
            // Same default for a zero remainder, and the same search, applied to the K check.
            string secondDigit = StringTable.GetCachedString(-809520134);
            if (checkK != 0)
            {
                found = false;
                foreach (string candidate in this.values.Keys)
                {
                    if (((int) this.values[candidate]) == checkK)
                    {
                        secondDigit = candidate;
                        found = true;
                        break;
                    }
                }
            }
            if (!found)
            {
                throw new BarcodeException(13000);
            }
            // EncodeSymbols splits this string back into two keys by its length, handling lengths
            // 2, 3 and 4.
            return (firstDigit + secondDigit);
        }
        throw new BarcodeException(13000);
    }

    /// <summary>
    /// Appends the full symbol sequence to the base element list and sets the caption. It reads
    /// GetText without a null check, so it relies on ResetElements having validated the text first.
    /// </summary>
    protected void EncodeSymbols()
    {
        // Leading fixed pattern, added before any character symbol.
        base.AddPattern(StringTable.GetCachedString(-809519718), patternTag);
        for (int i = 0; i < base.GetText().Length; i++)
        {
            if (this.fullAscii)
            {
                // Each character becomes one or two symbols through fullAsciiTable, split the same
                // way as in ComputeCheckDigits, but here the two-character part is added first.
                string key = this.fullAsciiTable[(int) base.EncodeChar(base.GetText()[i])];
                string symbol;
                if (key.Length == 3)
                {
                    symbol = key.Substring(0, 2);
                    this.AddSymbol(symbol);
                    symbol = key[2].ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    symbol = key[0].ToString(CultureInfo.InvariantCulture);
                }
                this.AddSymbol(symbol);
                continue;
            }
            // Standard mode: the character itself is the key in patterns.
            this.AddSymbol(base.GetText()[i].ToString(CultureInfo.InvariantCulture));
        }
        // Check symbols are computed and added only when GetInverted returns true. They go after
        // the data symbols and before the trailing pattern.
        if (base.GetInverted())
        {
            try
            {
                string checkDigits = this.ComputeCheckDigits();
                string first = string.Empty;
                string second = string.Empty;
                // Splits the concatenated keys back in two. Length 2 gives two one-character keys
                // and length 4 gives two two-character keys. Length 3 is decided by whether the
                // string starts with '_'. Any other length leaves both as empty strings.
                switch (checkDigits.Length)
                {
                    case 2:
                        first = checkDigits[0].ToString();
                        second = checkDigits[1].ToString();
                        break;

                    case 3:
                        // Example: "_ab" splits into "_a" and "b", while "a_b" splits into "a" and
                        // "_b". The split treats '_' as the first character of a two-character
                        // key.
                        if (checkDigits[0] == '_')
                        {
                            first = checkDigits.Substring(0, 2);
                            second = checkDigits.Substring(2, 1);
                        }
                        else
                        {
                            first = checkDigits.Substring(0, 1);
                            second = checkDigits.Substring(1, 2);
                        }
                        break;

                    case 4:
                        first = checkDigits.Substring(0, 2);
                        second = checkDigits.Substring(2, 2);
                        break;
                }
                base.AddPattern((string) this.patterns[first], patternTag);
                base.AddPattern((string) this.patterns[second], patternTag);
                // The tag keeps only the first character of each check key, so a two-character key
                // contributes only its first character.
                base.SetTag(first.Substring(0, 1) + second.Substring(0, 1));
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
        // Trailing fixed pattern, tagged with patternTag plus an extra suffix.
        base.AddPattern(StringTable.GetCachedString(-809520027), patternTag + StringTable.GetCachedString(-809524727));
        // The caption is built only when GetRightAligned is true. It starts from the raw text, not
        // from the expanded symbols.
        if (base.GetRightAligned())
        {
            string caption = base.GetText();
            if (base.GetInverted() && base.GetShowGuards())
            {
                // The tag set from the check keys is appended only when check symbols were added
                // (GetInverted) and GetShowGuards is true.
                caption = caption + base.GetTag().ToString();
            }
            if (base.GetShowText())
            {
                // When GetShowText is true, the caption is wrapped on both sides with the same
                // string that is the extra zero-valued key in values.
                caption = StringTable.GetCachedString(-809519664) + caption + StringTable.GetCachedString(-809519664);
            }
            base.SetCaption(caption);
        }
    }

    /// <summary>
    /// Looks up a symbol key's pattern. A key absent from patterns makes the Hashtable indexer
    /// return null, and that null is passed on as the pattern.
    /// </summary>
    private void AddSymbol(string value)
    {
        base.AddPattern((string) this.patterns[value], patternTag);
    }

    /// <summary>
    /// Adds 47 key-to-pattern entries. Hashtable.Add throws ArgumentException on a duplicate key,
    /// so construction completes only if all keys are distinct.
    /// </summary>
    private void InitPatterns()
    {
        this.patterns = new System.Collections.Hashtable();
        this.patterns.Add(StringTable.GetCachedString(-809520134), StringTable.GetCachedString(-809520009));
        this.patterns.Add(StringTable.GetCachedString(-809524735), StringTable.GetCachedString(-809520062));
        this.patterns.Add(StringTable.GetCachedString(-809520190), StringTable.GetCachedString(-809520051));
        this.patterns.Add(StringTable.GetCachedString(-809522974), StringTable.GetCachedString(-809520040));
        this.patterns.Add(StringTable.GetCachedString(-809520182), StringTable.GetCachedString(-809520085));
        this.patterns.Add(StringTable.GetCachedString(-809520174), StringTable.GetCachedString(-809520074));
        this.patterns.Add(StringTable.GetCachedString(-809520166), StringTable.GetCachedString(-809520127));
        this.patterns.Add(StringTable.GetCachedString(-809520222), StringTable.GetCachedString(-809520116));
        this.patterns.Add(StringTable.GetCachedString(-809520214), StringTable.GetCachedString(-809520097));
        this.patterns.Add(StringTable.GetCachedString(-809520206), StringTable.GetCachedString(-809519894));
        this.patterns.Add(StringTable.GetCachedString(-809518884), StringTable.GetCachedString(-809519883));
        this.patterns.Add(StringTable.GetCachedString(-809520517), StringTable.GetCachedString(-809519936));
        this.patterns.Add(StringTable.GetCachedString(-809520573), StringTable.GetCachedString(-809519917));
        this.patterns.Add(StringTable.GetCachedString(-809520565), StringTable.GetCachedString(-809519906));
        this.patterns.Add(StringTable.GetCachedString(-809520557), StringTable.GetCachedString(-809519959));
        this.patterns.Add(StringTable.GetCachedString(-809520549), StringTable.GetCachedString(-809519948));
        this.patterns.Add(StringTable.GetCachedString(-809520605), StringTable.GetCachedString(-809519993));
        this.patterns.Add(StringTable.GetCachedString(-809520597), StringTable.GetCachedString(-809519982));
        this.patterns.Add(StringTable.GetCachedString(-809520589), StringTable.GetCachedString(-809519971));
        this.patterns.Add(StringTable.GetCachedString(-809520581), StringTable.GetCachedString(-809530520));
        this.patterns.Add(StringTable.GetCachedString(-809520637), StringTable.GetCachedString(-809530501));
        this.patterns.Add(StringTable.GetCachedString(-809520629), StringTable.GetCachedString(-809530554));
        this.patterns.Add(StringTable.GetCachedString(-809520621), StringTable.GetCachedString(-809530543));
        this.patterns.Add(StringTable.GetCachedString(-809520613), StringTable.GetCachedString(-809530532));
        this.patterns.Add(StringTable.GetCachedString(-809520413), StringTable.GetCachedString(-809530577));
        this.patterns.Add(StringTable.GetCachedString(-809520405), StringTable.GetCachedString(-809530566));
        this.patterns.Add(StringTable.GetCachedString(-809520397), StringTable.GetCachedString(-809530619));
        this.patterns.Add(StringTable.GetCachedString(-809520389), StringTable.GetCachedString(-809530608));
        this.patterns.Add(StringTable.GetCachedString(-809520445), StringTable.GetCachedString(-809530397));
        this.patterns.Add(StringTable.GetCachedString(-809520437), StringTable.GetCachedString(-809530386));
        this.patterns.Add(StringTable.GetCachedString(-809520429), StringTable.GetCachedString(-809530375));
        this.patterns.Add(StringTable.GetCachedString(-809520421), StringTable.GetCachedString(-809530428));
        this.patterns.Add(StringTable.GetCachedString(-809520477), StringTable.GetCachedString(-809530409));
        this.patterns.Add(StringTable.GetCachedString(-809520469), StringTable.GetCachedString(-809530462));
        this.patterns.Add(StringTable.GetCachedString(-809520461), StringTable.GetCachedString(-809530451));
        this.patterns.Add(StringTable.GetCachedString(-809520453), StringTable.GetCachedString(-809530440));
        this.patterns.Add(StringTable.GetCachedString(-809518142), StringTable.GetCachedString(-809530485));
        this.patterns.Add(StringTable.GetCachedString(-809520149), StringTable.GetCachedString(-809530474));
        this.patterns.Add(StringTable.GetCachedString(-809522966), StringTable.GetCachedString(-809530783));
        this.patterns.Add(StringTable.GetCachedString(-809519349), StringTable.GetCachedString(-809530772));
        this.patterns.Add(StringTable.GetCachedString(-809519147), StringTable.GetCachedString(-809530753));
        this.patterns.Add(StringTable.GetCachedString(-809519162), StringTable.GetCachedString(-809530806));
        this.patterns.Add(StringTable.GetCachedString(-809519341), StringTable.GetCachedString(-809530795));
        this.patterns.Add(StringTable.GetCachedString(-809530848), StringTable.GetCachedString(-809530833));
        this.patterns.Add(StringTable.GetCachedString(-809530822), StringTable.GetCachedString(-809530879));
        this.patterns.Add(StringTable.GetCachedString(-809530868), StringTable.GetCachedString(-809530853));
        this.patterns.Add(StringTable.GetCachedString(-809530650), StringTable.GetCachedString(-809530643));
    }

    /// <summary>
    /// Adds the values 0 to 46 under the same key ids, in the same order, as InitPatterns. The
    /// final key, also mapped to 0, has no pattern entry, so a character that resolves to it counts
    /// as 0 in the checksum.
    /// </summary>
    private void InitValues()
    {
        this.values = new System.Collections.Hashtable();
        this.values.Add(StringTable.GetCachedString(-809520134), 0);
        this.values.Add(StringTable.GetCachedString(-809524735), 1);
        this.values.Add(StringTable.GetCachedString(-809520190), 2);
        this.values.Add(StringTable.GetCachedString(-809522974), 3);
        this.values.Add(StringTable.GetCachedString(-809520182), 4);
        this.values.Add(StringTable.GetCachedString(-809520174), 5);
        this.values.Add(StringTable.GetCachedString(-809520166), 6);
        this.values.Add(StringTable.GetCachedString(-809520222), 7);
        this.values.Add(StringTable.GetCachedString(-809520214), 8);
        this.values.Add(StringTable.GetCachedString(-809520206), 9);
        this.values.Add(StringTable.GetCachedString(-809518884), 10);
        this.values.Add(StringTable.GetCachedString(-809520517), 11);
        this.values.Add(StringTable.GetCachedString(-809520573), 12);
        this.values.Add(StringTable.GetCachedString(-809520565), 13);
        this.values.Add(StringTable.GetCachedString(-809520557), 14);
        this.values.Add(StringTable.GetCachedString(-809520549), 15);
        this.values.Add(StringTable.GetCachedString(-809520605), 0x10);
        this.values.Add(StringTable.GetCachedString(-809520597), 0x11);
        this.values.Add(StringTable.GetCachedString(-809520589), 0x12);
        this.values.Add(StringTable.GetCachedString(-809520581), 0x13);
        this.values.Add(StringTable.GetCachedString(-809520637), 20);
        this.values.Add(StringTable.GetCachedString(-809520629), 0x15);
        this.values.Add(StringTable.GetCachedString(-809520621), 0x16);
        this.values.Add(StringTable.GetCachedString(-809520613), 0x17);
        this.values.Add(StringTable.GetCachedString(-809520413), 0x18);
        this.values.Add(StringTable.GetCachedString(-809520405), 0x19);
        this.values.Add(StringTable.GetCachedString(-809520397), 0x1a);
        this.values.Add(StringTable.GetCachedString(-809520389), 0x1b);
        this.values.Add(StringTable.GetCachedString(-809520445), 0x1c);
        this.values.Add(StringTable.GetCachedString(-809520437), 0x1d);
        this.values.Add(StringTable.GetCachedString(-809520429), 30);
        this.values.Add(StringTable.GetCachedString(-809520421), 0x1f);
        this.values.Add(StringTable.GetCachedString(-809520477), 0x20);
        this.values.Add(StringTable.GetCachedString(-809520469), 0x21);
        this.values.Add(StringTable.GetCachedString(-809520461), 0x22);
        this.values.Add(StringTable.GetCachedString(-809520453), 0x23);
        this.values.Add(StringTable.GetCachedString(-809518142), 0x24);
        this.values.Add(StringTable.GetCachedString(-809520149), 0x25);
        this.values.Add(StringTable.GetCachedString(-809522966), 0x26);
        this.values.Add(StringTable.GetCachedString(-809519349), 0x27);
        this.values.Add(StringTable.GetCachedString(-809519147), 40);
        this.values.Add(StringTable.GetCachedString(-809519162), 0x29);
        this.values.Add(StringTable.GetCachedString(-809519341), 0x2a);
        this.values.Add(StringTable.GetCachedString(-809530848), 0x2b);
        this.values.Add(StringTable.GetCachedString(-809530822), 0x2c);
        this.values.Add(StringTable.GetCachedString(-809530868), 0x2d);
        this.values.Add(StringTable.GetCachedString(-809530650), 0x2e);
        this.values.Add(StringTable.GetCachedString(-809519664), 0);
    }

    /// <summary>
    /// Fills 128 entries as 8 rows of 16. Several positions reuse the ids of values keys: 48 to 57
    /// hold the keys valued 0 to 9, 65 to 90 those valued 10 to 35, and 32, 45 and 46 those valued
    /// 38, 36 and 37.
    /// </summary>
    private void InitFullAsciiTable()
    {
        this.fullAsciiTable = new string[] { 
            StringTable.GetCachedString(-809530632), StringTable.GetCachedString(-809530682), StringTable.GetCachedString(-809530676), StringTable.GetCachedString(-809530662), StringTable.GetCachedString(-809530720), StringTable.GetCachedString(-809530706), StringTable.GetCachedString(-809530700), StringTable.GetCachedString(-809530750), StringTable.GetCachedString(-809530744), StringTable.GetCachedString(-809530730), StringTable.GetCachedString(-809530724), StringTable.GetCachedString(-809531030), StringTable.GetCachedString(-809531024), StringTable.GetCachedString(-809531010), StringTable.GetCachedString(-809531068), StringTable.GetCachedString(-809531054), 
            StringTable.GetCachedString(-809531048), StringTable.GetCachedString(-809531098), StringTable.GetCachedString(-809531092), StringTable.GetCachedString(-809531078), StringTable.GetCachedString(-809531136), StringTable.GetCachedString(-809531122), StringTable.GetCachedString(-809531116), StringTable.GetCachedString(-809530910), StringTable.GetCachedString(-809530904), StringTable.GetCachedString(-809530890), StringTable.GetCachedString(-809530884), StringTable.GetCachedString(-809530934), StringTable.GetCachedString(-809530928), StringTable.GetCachedString(-809530914), StringTable.GetCachedString(-809530972), StringTable.GetCachedString(-809530958), 
            StringTable.GetCachedString(-809522966), StringTable.GetCachedString(-809530952), StringTable.GetCachedString(-809531002), StringTable.GetCachedString(-809530996), StringTable.GetCachedString(-809530982), StringTable.GetCachedString(-809531296), StringTable.GetCachedString(-809531282), StringTable.GetCachedString(-809531276), StringTable.GetCachedString(-809531326), StringTable.GetCachedString(-809531320), StringTable.GetCachedString(-809531306), StringTable.GetCachedString(-809531300), StringTable.GetCachedString(-809531350), StringTable.GetCachedString(-809518142), StringTable.GetCachedString(-809520149), StringTable.GetCachedString(-809531344), 
            StringTable.GetCachedString(-809520134), StringTable.GetCachedString(-809524735), StringTable.GetCachedString(-809520190), StringTable.GetCachedString(-809522974), StringTable.GetCachedString(-809520182), StringTable.GetCachedString(-809520174), StringTable.GetCachedString(-809520166), StringTable.GetCachedString(-809520222), StringTable.GetCachedString(-809520214), StringTable.GetCachedString(-809520206), StringTable.GetCachedString(-809531330), StringTable.GetCachedString(-809531388), StringTable.GetCachedString(-809531374), StringTable.GetCachedString(-809531368), StringTable.GetCachedString(-809531162), StringTable.GetCachedString(-809531156), 
            StringTable.GetCachedString(-809531142), StringTable.GetCachedString(-809518884), StringTable.GetCachedString(-809520517), StringTable.GetCachedString(-809520573), StringTable.GetCachedString(-809520565), StringTable.GetCachedString(-809520557), StringTable.GetCachedString(-809520549), StringTable.GetCachedString(-809520605), StringTable.GetCachedString(-809520597), StringTable.GetCachedString(-809520589), StringTable.GetCachedString(-809520581), StringTable.GetCachedString(-809520637), StringTable.GetCachedString(-809520629), StringTable.GetCachedString(-809520621), StringTable.GetCachedString(-809520613), StringTable.GetCachedString(-809520413), 
            StringTable.GetCachedString(-809520405), StringTable.GetCachedString(-809520397), StringTable.GetCachedString(-809520389), StringTable.GetCachedString(-809520445), StringTable.GetCachedString(-809520437), StringTable.GetCachedString(-809520429), StringTable.GetCachedString(-809520421), StringTable.GetCachedString(-809520477), StringTable.GetCachedString(-809520469), StringTable.GetCachedString(-809520461), StringTable.GetCachedString(-809520453), StringTable.GetCachedString(-809531200), StringTable.GetCachedString(-809531186), StringTable.GetCachedString(-809531180), StringTable.GetCachedString(-809531230), StringTable.GetCachedString(-809531224), 
            StringTable.GetCachedString(-809531210), StringTable.GetCachedString(-809531204), StringTable.GetCachedString(-809531254), StringTable.GetCachedString(-809531248), StringTable.GetCachedString(-809531234), StringTable.GetCachedString(-809529500), StringTable.GetCachedString(-809529486), StringTable.GetCachedString(-809529480), StringTable.GetCachedString(-809529530), StringTable.GetCachedString(-809529524), StringTable.GetCachedString(-809529510), StringTable.GetCachedString(-809529568), StringTable.GetCachedString(-809529554), StringTable.GetCachedString(-809529548), StringTable.GetCachedString(-809529598), StringTable.GetCachedString(-809529592), 
            StringTable.GetCachedString(-809529578), StringTable.GetCachedString(-809529572), StringTable.GetCachedString(-809529366), StringTable.GetCachedString(-809529360), StringTable.GetCachedString(-809529346), StringTable.GetCachedString(-809529404), StringTable.GetCachedString(-809529390), StringTable.GetCachedString(-809529384), StringTable.GetCachedString(-809529434), StringTable.GetCachedString(-809529428), StringTable.GetCachedString(-809529414), StringTable.GetCachedString(-809529472), StringTable.GetCachedString(-809529458), StringTable.GetCachedString(-809529452), StringTable.GetCachedString(-809529758), StringTable.GetCachedString(-809529752)
         };
    }
}
