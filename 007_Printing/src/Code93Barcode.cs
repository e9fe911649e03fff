/*
 * Builds the bar sequence and optional caption of a Code 93 symbol from the barcode data. Each
 * instance loads three lookup tables from resource strings: symbol key to bar pattern, symbol key
 * to check value, and character code to key sequence. InitializeLayout checks the data against the
 * current mode's regex and runs the base layout. It then calls CreateBars, which adds the start
 * pattern, one or two symbol patterns per data character, optional check characters from
 * ComputeCheckDigits, and the stop pattern. extendedMode decides whether data characters go
 * through the ASCII table or are used directly as keys.
 */
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;
using Neodynamic.SDK.Printing;

/// <summary>
/// Encodes Code 93 barcodes.
/// </summary>
internal sealed class Code93Barcode : BarcodeSymbology2
{
    /// <summary>
    /// Maps each symbol key to its bar pattern string. FillPatterns fills it from the parallel
    /// CharKeyIds and PatternIds arrays.
    /// </summary>
    private Hashtable patterns;
    /// <summary>
    /// Maps each symbol key to a check value from 0 to 46, which is the key's position in
    /// CharKeyIds. One extra key also maps to 0.
    /// </summary>
    private Hashtable values;
    /// <summary>
    /// Indexed by character code. An entry of three characters is read as a two-character key
    /// followed by a one-character key; any other entry is read as its first character alone.
    /// </summary>
    private string[] fullAsciiTable;
    private bool extendedMode;

    public Code93Barcode()
    {
        // Extended mode is on by default. The tables do not depend on the mode, so SetExtendedMode
        // can switch it at any time before layout.
        extendedMode = true;
        FillPatterns();
        FillValues();
        FillFullAsciiTable();
    }

    private static string patternStyle = ResourceStrings2.GetString(1460770860);
    private static string standardPattern = ResourceStrings2.GetString(1460768343);
    private static string extendedPattern = ResourceStrings2.GetString(1460768297);

    // Resource ids of the 47 symbol characters, in order of their values
    private static readonly int[] CharKeyIds = {
        1460767125, 1460770816, 1460767133, 1460771107, 1460767077, 1460767085, 1460767093, 1460767101, 1460767045, 1460767053,
        1460768383, 1460766996, 1460767004, 1460766948, 1460766956, 1460769808, 1460766964, 1460766972, 1460766916, 1460766924,
        1460766932, 1460766940, 1460766884, 1460766892, 1460766900, 1460766908, 1460766852, 1460766860, 1460766868, 1460766876,
        1460766820, 1460766828, 1460766836, 1460766844, 1460766788, 1460766796, 1460769947, 1460767108, 1460771115, 1460778460,
        1460778342, 1460769891, 1460778404, 1460777214, 1460777160, 1460777122, 1460777148
    };

    // Resource ids of the bar patterns of the symbol characters above
    private static readonly int[] PatternIds = {
        1460777743, 1460777744, 1460777701, 1460777718, 1460777723, 1460777676, 1460777681, 1460777634, 1460777655, 1460777656,
        1460777613, 1460777630, 1460777571, 1460777588, 1460777593, 1460777546, 1460777567, 1460777504, 1460777525, 1460777478,
        1460777483, 1460777500, 1460777441, 1460777458, 1460777415, 1460777416, 1460777437, 1460777390, 1460777395, 1460777348,
        1460777353, 1460777370, 1460777327, 1460777328, 1460777285, 1460777302, 1460777307, 1460777260, 1460777265, 1460777218,
        1460777239, 1460777240, 1460777197, 1460777159, 1460777169, 1460777131, 1460777093
    };

    // Resource ids of the symbol character sequences of the ASCII characters 0 to 127
    private static readonly int[] FullAsciiIds = {
        1460777110, 1460777116, 1460777058, 1460777064, 1460777086, 1460777028, 1460777034, 1460777040, 1460776998, 1460777004,
        1460777010, 1460777016, 1460776974, 1460776980, 1460776986, 1460781024, 1460781046, 1460781052, 1460780994, 1460781000,
        1460781022, 1460780964, 1460780970, 1460780976, 1460780934, 1460780940, 1460780946, 1460780952, 1460780910, 1460780916,
        1460780922, 1460780864, 1460771115, 1460780886, 1460780892, 1460780834, 1460780840, 1460780862, 1460780804, 1460780810,
        1460780816, 1460780774, 1460780780, 1460780786, 1460780792, 1460769947, 1460767108, 1460780750, 1460767125, 1460770816,
        1460767133, 1460771107, 1460767077, 1460767085, 1460767093, 1460767101, 1460767045, 1460767053, 1460780756, 1460780762,
        1460780704, 1460780726, 1460780732, 1460780674, 1460780680, 1460768383, 1460766996, 1460767004, 1460766948, 1460766956,
        1460769808, 1460766964, 1460766972, 1460766916, 1460766924, 1460766932, 1460766940, 1460766884, 1460766892, 1460766900,
        1460766908, 1460766852, 1460766860, 1460766868, 1460766876, 1460766820, 1460766828, 1460766836, 1460766844, 1460766788,
        1460766796, 1460780702, 1460780644, 1460780650, 1460780656, 1460780614, 1460780620, 1460780626, 1460780632, 1460780590,
        1460780596, 1460780602, 1460780544, 1460780566, 1460780572, 1460780514, 1460780520, 1460780542, 1460780484, 1460780490,
        1460780496, 1460780454, 1460780460, 1460780466, 1460780472, 1460780430, 1460780436, 1460780442, 1460780384, 1460780406,
        1460780412, 1460780354, 1460780360, 1460780382, 1460780324, 1460780330, 1460780336, 1460780294
    };

    public bool GetExtendedMode()
    {
        return extendedMode;
    }

    public void SetExtendedMode(bool value)
    {
        extendedMode = value;
    }

    internal override void InitializeLayout()
    {
        // Missing or empty data fails with error 10000 before the regex runs. Data that fails the
        // mode's regex fails with 11000.
        if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
            throw new BarcodeException(10000);

        if (!IsValidInput(GetBarcodeData()))
            throw new BarcodeException(11000);

        base.InitializeLayout();
        CreateBars();
    }

    public bool IsValidInput(string contents)
    {
        // Each mode has its own regex, so the same data can pass in one mode and fail in the
        // other.
        if (extendedMode)
            return Regex.IsMatch(contents, extendedPattern);

        return Regex.IsMatch(contents, standardPattern);
    }

    public string ComputeCheckDigits()
    {
        string data = GetBarcodeData();
        if (data != null && data.Length > 0)
        {
            // values of the symbol characters, from the last one to the first one
            ArrayList symbolValues = new ArrayList();
            // Walking backward from the last character makes the rightmost symbol the first list
            // entry, so it gets weight 1 in the loop below.
            for (int index = data.Length - 1; index >= 0; index--)
            {
                string encoded = extendedMode
                    ? fullAsciiTable[ToCp1252Byte(data[index])]
                    : data[index].ToString(CultureInfo.InvariantCulture);
                // A three-character entry holds two keys. The one-character key is added before
                // the two-character key so that the list stays in right-to-left order. In extended
                // mode, one data character can therefore contribute two values.
                if (encoded.Length == 3)
                {
                    symbolValues.Add((int)values[encoded[2].ToString(CultureInfo.InvariantCulture)]);
                    symbolValues.Add((int)values[encoded.Substring(0, 2)]);
                }
                else
                {
                    symbolValues.Add((int)values[encoded[0].ToString(CultureInfo.InvariantCulture)]);
                }
            }

            int[] codes = (int[])symbolValues.ToArray(typeof(int));
            // The C weight runs from 1 to 20 and then restarts at 1. The K weight starts at 2,
            // runs to 15 and then restarts at 1. For values [3, 5] (last symbol first), cSum = 3·1
            // + 5·2 = 13 and kSum = 3·2 + 5·3 = 21.
            int cWeight = 1;
            int kWeight = 2;
            int cSum = 0;
            int kSum = 0;
            for (int index = 0; index < codes.Length; index++)
            {
                cSum += codes[index] * cWeight;
                kSum += codes[index] * kWeight;
                cWeight++;
                kWeight++;
                if (cWeight > 20)
                    cWeight = 1;
                if (kWeight > 15)
                    kWeight = 1;
            }

            int cValue = cSum % 47;
            // cSum is congruent to cValue modulo 47, so adding cSum counts the C check character
            // at weight 1 in the K sum. With the sums above, C = 13 and K = (21 + 13) % 47 = 34.
            int kValue = (kSum + cSum) % 47;

            string cChar = FindCharForValue(cValue);
            string kChar = FindCharForValue(kValue);
            // The result holds one key per check character, so it is two to four characters long
            // depending on the key lengths. CreateBars splits it back apart.
            return cChar + kChar;
        }

        throw new BarcodeException(13000);
    }

    /// <summary>
    /// Any result of % 47 lies between 0 and 46 and exists in values. Value 0, however, is held by
    /// two keys, and Hashtable enumeration order is not fixed. So 0 is answered directly with the
    /// first CharKeyIds key, and only other values use the scan.
    /// </summary>
    private string FindCharForValue(int value)
    {
        if (value == 0)
            return ResourceStrings2.GetString(1460767125);

        foreach (string key in values.Keys)
        {
            if ((int)values[key] == value)
                return key;
        }

        throw new BarcodeException(13000);
    }

    protected void CreateBars()
    {
        // The start pattern goes in before any data character.
        AddPattern(ResourceStrings2.GetString(1460777768), patternStyle);

        string data = GetBarcodeData();
        for (int index = 0; index < data.Length; index++)
        {
            if (extendedMode)
            {
                // In extended mode, a character may expand to two symbol patterns: the
                // two-character key first, then the one-character key.
                string encoded = fullAsciiTable[ToCp1252Byte(data[index])];
                string part;
                if (encoded.Length == 3)
                {
                    part = encoded.Substring(0, 2);
                    AddCharPattern(part);
                    part = encoded[2].ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    part = encoded[0].ToString(CultureInfo.InvariantCulture);
                }
                AddCharPattern(part);
            }
            else
            {
                AddCharPattern(data[index].ToString(CultureInfo.InvariantCulture));
            }
        }

        // Check characters are added only when GetShowLabel is true. They sit between the data
        // patterns and the stop pattern.
        if (GetShowLabel())
        {
            string checkChars = ComputeCheckDigits();
            string first = string.Empty;
            string second = string.Empty;
            // The split treats a leading '_' as marking a two-character key. Length 2 means two
            // one-character keys, length 4 means two two-character keys, and length 3 is split on
            // whichever side holds the '_'.
            switch (checkChars.Length)
            {
                case 2:
                    first = checkChars[0].ToString();
                    second = checkChars[1].ToString();
                    break;
                case 3:
                    if (checkChars[0] == '_')
                    {
                        first = checkChars.Substring(0, 2);
                        second = checkChars.Substring(2, 1);
                    }
                    else
                    {
                        first = checkChars.Substring(0, 1);
                        second = checkChars.Substring(1, 2);
                    }
                    break;
                case 4:
                    first = checkChars.Substring(0, 2);
                    second = checkChars.Substring(2, 2);
                    break;
            }
            AddPattern((string)patterns[first], patternStyle);
            AddPattern((string)patterns[second], patternStyle);
            // The tag keeps only the first character of each check key. It is appended to the
            // caption below when the label is shown and the barcode is enabled.
            SetTag(first.Substring(0, 1) + second.Substring(0, 1));
        }

        // Unlike every other pattern, the stop pattern uses the pattern style plus an extra
        // resource suffix.
        AddPattern(ResourceStrings2.GetString(1460777789), patternStyle + ResourceStrings2.GetString(1460770824));

        // The caption is set only when GetUseChecksum is true. It is the raw data, optionally
        // followed by the tag, and wrapped on both sides in the same resource string when the
        // barcode is visible.
        if (GetUseChecksum())
        {
            string caption = GetBarcodeData();
            if (GetShowLabel() && GetEnabled())
                caption += GetTag().ToString();
            if (GetVisible())
                caption = ResourceStrings2.GetString(1460777883) + caption + ResourceStrings2.GetString(1460777883);
            SetCaption(caption);
        }
    }

    private void AddCharPattern(string symbolChar)
    {
        AddPattern((string)patterns[symbolChar], patternStyle);
    }

    private void FillPatterns()
    {
        patterns = new Hashtable();
        // Index i pairs a key with its pattern. Hashtable.Add throws if a key string repeats.
        for (int index = 0; index < CharKeyIds.Length; index++)
        {
            patterns.Add(ResourceStrings2.GetString(CharKeyIds[index]), ResourceStrings2.GetString(PatternIds[index]));
        }
    }

    private void FillValues()
    {
        values = new Hashtable();
        for (int index = 0; index < CharKeyIds.Length; index++)
        {
            // A key's value is its index, so the order of CharKeyIds fixes the check arithmetic.
            values.Add(ResourceStrings2.GetString(CharKeyIds[index]), index);
        }
        // This second key worth 0 is why FindCharForValue answers 0 without scanning.
        values.Add(ResourceStrings2.GetString(1460777883), 0);
    }

    private void FillFullAsciiTable()
    {
        // Holds 128 entries, indexed directly by the converted data character in both
        // ComputeCheckDigits and CreateBars.
        fullAsciiTable = new string[FullAsciiIds.Length];
        for (int index = 0; index < FullAsciiIds.Length; index++)
        {
            fullAsciiTable[index] = ResourceStrings2.GetString(FullAsciiIds[index]);
        }
    }
}
