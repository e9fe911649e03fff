/// <summary>
/// Builds the bar sequence for a symbol whose characters map to 47 numbered code values. Build
/// checks the content against one of two regular expressions, then BuildBars writes a start
/// pattern, one or two code words per character, optional check symbols and a stop pattern, and
/// finally the caption. In full-ASCII mode each character is first looked up in extendedTable,
/// whose entries name keys of the patterns table. patterns and values share their keys, so one key
/// gives both the bars to draw and the number ComputeCheckSymbols weighs. The three tables are
/// filled once in the constructor and only read afterwards.
/// </summary>
internal sealed class Code93Barcode : BarcodeBase
{
    public Code93Barcode()
        : base()
    {
        // Full-ASCII mode is on by default; Caption() reads it and ShowText(bool) changes it,
        // which switches both the validating expression and the per-character lookup through
        // extendedTable.
        fullAscii = true;
        // All three tables must exist before Build or ComputeCheckSymbols run, since both index
        // them directly.
        this.InitPatterns();
        this.InitValues();
        this.InitExtendedTable();
    }

    /// <summary>
    /// Mask passed with the start pattern and every data and check code word; the stop pattern uses
    /// it with one more resource string appended.
    /// </summary>
    private static string elementMask = ResourceStrings.GetString(1721519729);
    /// <summary>
    /// Expression used by Caption(string) when fullAscii is false.
    /// </summary>
    private static string standardPattern = ResourceStrings.GetString(1721517109);
    /// <summary>
    /// Expression used by Caption(string) when fullAscii is true.
    /// </summary>
    private static string extendedPattern = ResourceStrings.GetString(1721517267);
    /// <summary>
    /// Maps each code-value key to its bar pattern; an absent key makes the dictionary lookup throw
    /// KeyNotFoundException.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, string> patterns;
    /// <summary>
    /// Maps the same keys to the numbers 0 to 46, plus one extra key to 0 that has no entry in
    /// patterns.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, int> values;
    /// <summary>
    /// Indexed by a character's value cast to byte; an entry of length 3 is split into a
    /// two-character key and a one-character key, and any other entry contributes only its first
    /// character as a key.
    /// </summary>
    private string[] extendedTable;

    /// <summary>
    /// Getter for fullAscii, the flag that selects the validating expression and the extendedTable
    /// lookup.
    /// </summary>
    public bool Caption()
    {
        return fullAscii;
    }

    /// <summary>
    /// Setter for fullAscii; it changes how content is validated and encoded, not whether text is
    /// shown.
    /// </summary>
    public void ShowText(bool value)
    {
        fullAscii = value;
    }

    private bool fullAscii;

    internal override void Build()
    {
        if (Content() == null && Content().Length == 0)
        {
            throw new System.ArgumentException(ResourceStrings.GetString(1721518272));
        }

        // Caption(string) here is the validator declared below, so a value not matching the active
        // expression throws before any bars are built.
        if (this.Caption(Content()) == false)
        {
            throw new System.ArgumentException(ResourceStrings.GetString(1721518253));
        }

        // base.Build runs before BuildBars appends any pattern.
        base.Build();

        BuildBars();
    }

    /// <summary>
    /// Uses Regex.IsMatch on the whole value, so whether a partial match passes depends on how the
    /// selected expression is anchored.
    /// </summary>
    public bool Caption(string aValue)
    {
        if (fullAscii)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(aValue, extendedPattern);
        }
        else
        {
            return System.Text.RegularExpressions.Regex.IsMatch(aValue, standardPattern);
        }
    }

    /// <summary>
    /// Computes two check symbols from the current content and returns their keys joined together;
    /// BuildBars splits the result back into the two keys by its length. Empty content throws.
    /// </summary>
    public string ComputeCheckSymbols()
    {
        if (Content() != null && Content().Length > 0)
        {
            bool found;
            int value, value2, i;
            string getCodeWord;
            System.Collections.Generic.List<int> codeValues = new System.Collections.Generic.List<int>();

            // Walks from the last character to the first, so codes[0] holds the rightmost code
            // value and receives the smallest weights.
            for (int index = Content().Length - 1; index >= 0; index--)
            {
                // The cast through byte means only the low eight bits of a character select its
                // extendedTable entry; without full-ASCII mode the character itself is the key.
                getCodeWord = fullAscii ? extendedTable[(int)(byte)Content()[index]] : Content()[index].ToString();
                // For a three-character entry the one-character key is added before the
                // two-character key, because BuildBars draws them the other way round and this
                // list is built right to left.
                if (getCodeWord.Length == 3)
                {
                    codeValues.Add(values[getCodeWord[2].ToString()]);
                    codeValues.Add(values[getCodeWord.Substring(0, 2)]);
                }
                else
                {
                    codeValues.Add(values[getCodeWord[0].ToString()]);
                }
            }

            // value is the first weight, running 1 to 20; value2 is the second weight, starting at
            // 2 and running to 15; c and value4 collect the two weighted sums.
            int c, value3 = 0;
            int[] codes = codeValues.ToArray();
            value = 1;
            value2 = 2;
            c = 0;
            int value4 = 0;

            //iterates each dataword
            for (i = 0; i < codes.Length; i++)
            {
                // Example: codes {3, 5} gives c = 3*1 + 5*2 = 13 and value4 = 3*2 + 5*3 = 21.
                c += codes[i] * value;
                value4 += codes[i] * value2;
                value++;
                value2++;

                //readjust weights if next value exceeds max weight value
                if (value > 20)
                {
                    value = 1;
                }
                if (value2 > 15)
                {
                    value2 = 1;
                }
            }

            // value5 adds c once more, which is the same modulo 47 as adding value3 with weight 1
            // ahead of the data. With c = 13 and value4 = 21 this gives value3 = 13 and value5 =
            // 34.
            value3 = c % 47;
            int value5 = (value4 + c) % 47;

            found = true;

            // Starts from the key whose value is 0, so a result of 0 needs no search.
            string valueStr = ResourceStrings.GetString(1721524079);
            if (value3 != 0)
            {
                found = false;
                // Linear search for the key carrying value3; the extra key also mapped to 0 does
                // not matter here because 0 is handled above.
                foreach (string key in values.Keys)
                {
                    if (values[key] == value3)
                    {
                        valueStr = key;
                        found = true;
                        break;
                    }
                }
            }

            if (found == false)
            {
                throw new System.Exception(ResourceStrings.GetString(1721519871));
            }

            // Second check value is resolved the same way as the first.
            string valueStr2 = ResourceStrings.GetString(1721524079);
            if (value5 != 0)
            {
                found = false;
                foreach (string key in values.Keys)
                {
                    if (values[key] == value5)
                    {
                        valueStr2 = key;
                        found = true;
                        break;
                    }
                }
            }

            if (found == false)
            {
                throw new System.Exception(ResourceStrings.GetString(1721519871));
            }

            // Keys are joined without a separator, so BuildBars has to recover them from the
            // combined length.
            return (valueStr + valueStr2);
        }
        throw new System.Exception(ResourceStrings.GetString(1721519804));
    }

    /// <summary>
    /// Appends in a fixed order: start pattern, data code words, optional check code words, stop
    /// pattern, then the caption. Every call appends to the bars already present.
    /// </summary>
    protected void BuildBars()
    {
        this.AppendPattern(ResourceStrings.GetString(1721523603), elementMask);

        string strTest, strValue, strValue2;
        string value;
        for (int index = 0; index < Content().Length; index++)
        {
            // In full-ASCII mode one character can produce two code words, both drawn with
            // elementMask.
            if (fullAscii)
            {
                string dataCodeWord = extendedTable[(int)(byte)Content()[index]];
                if (dataCodeWord.Length == 3)
                {
                    // The two-character key is drawn first, then the one-character key, matching
                    // the reverse order ComputeCheckSymbols uses.
                    AppendCodeWord(dataCodeWord.Substring(0, 2));

                    var symbol = dataCodeWord[2];
                    AppendCodeWord(symbol.ToString());
                }
                else
                {
                    var symbol = dataCodeWord[0];
                    AppendCodeWord(symbol.ToString());
                }
            }
            else
            {
                AppendCodeWord(Content()[index].ToString());
            }
        }

        #region inserting CheckCodeword
        // Check code words are drawn only when base.Inverted() is true; ComputeCheckSymbols reads
        // the same content and tables as the loop above.
        if (base.Inverted())
        {
            try
            {
                strTest = this.ComputeCheckSymbols();
                strValue = string.Empty;
                strValue2 = string.Empty;

                // Length 2 means two one-character keys and length 4 two two-character keys; for
                // length 3 a leading '_' marks the first key as the two-character one, otherwise
                // the second key is.
                switch (strTest.Length)
                {
                    case 2:
                        strValue = strTest[0].ToString();
                        strValue2 = strTest[1].ToString();
                        break;
                    case 3:
                        if (strTest[0] == '_')
                        {
                            strValue = strTest.Substring(0, 2);
                            strValue2 = strTest.Substring(2, 1);
                        }
                        else
                        {
                            strValue = strTest.Substring(0, 1);
                            strValue2 = strTest.Substring(1, 2);
                        }
                        break;
                    case 4:
                        strValue = strTest.Substring(0, 2);
                        strValue2 = strTest.Substring(2, 2);
                        break;
                }

                this.AppendPattern(patterns[strValue], elementMask);
                this.AppendPattern(patterns[strValue2], elementMask);

                // Tag keeps the first character of each check key; the caption step reads it back
                // when ShowDigits() is true.
                base.Tag((strValue.Substring(0, 1) + strValue2.Substring(0, 1)));
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        // Stop pattern, drawn with elementMask extended by another resource string.
        this.AppendPattern(ResourceStrings.GetString(1721523598), elementMask + ResourceStrings.GetString(1721519637));

        // The caption is set only when ShowGuard() is true.
        if (this.ShowGuard())
        {
            value = this.Content();
            // Check characters from Tag are added to the caption only when check code words were
            // drawn and ShowDigits() is true.
            if (base.Inverted() && this.ShowDigits())
            {
                value += this.Tag().ToString();
            }
            // ShowText() here is the inherited getter, not the ShowText(bool) declared in this
            // class, which changes fullAscii; when true, the caption is wrapped on both sides with
            // the same resource string.
            if (this.ShowText())
            {
                value = ResourceStrings.GetString(1721517254) + value + ResourceStrings.GetString(1721517254);
            }

            // base.Caption(string) is the inherited setter; the Caption(string) declared in this
            // class only validates.
            base.Caption(value);
        }
    }

    /// <summary>
    /// Every code word is drawn with elementMask; an unknown key throws KeyNotFoundException from
    /// the lookup.
    /// </summary>
    private void AppendCodeWord(string aCodeWord)
    {
        this.AppendPattern(patterns[aCodeWord], elementMask);
    }

    /// <summary>
    /// Keys are added in the same order and with the same resource ids as in InitValues, so the nth
    /// pattern pairs with value n. Dictionary.Add throws if two keys come out equal.
    /// </summary>
    private void InitPatterns()
    {
        patterns = new System.Collections.Generic.Dictionary<string, string>();

        patterns.Add(ResourceStrings.GetString(1721524079), ResourceStrings.GetString(1721523644));
        patterns.Add(ResourceStrings.GetString(1721519645), ResourceStrings.GetString(1721523627));
        patterns.Add(ResourceStrings.GetString(1721524071), ResourceStrings.GetString(1721523622));
        patterns.Add(ResourceStrings.GetString(1721519874), ResourceStrings.GetString(1721523285));
        patterns.Add(ResourceStrings.GetString(1721523999), ResourceStrings.GetString(1721523264));
        patterns.Add(ResourceStrings.GetString(1721523991), ResourceStrings.GetString(1721523327));
        patterns.Add(ResourceStrings.GetString(1721523983), ResourceStrings.GetString(1721523306));
        patterns.Add(ResourceStrings.GetString(1721523975), ResourceStrings.GetString(1721523225));
        patterns.Add(ResourceStrings.GetString(1721524031), ResourceStrings.GetString(1721523220));
        patterns.Add(ResourceStrings.GetString(1721524023), ResourceStrings.GetString(1721523203));
        patterns.Add(ResourceStrings.GetString(1721517069), ResourceStrings.GetString(1721523262));
        patterns.Add(ResourceStrings.GetString(1721524204), ResourceStrings.GetString(1721523245));
        patterns.Add(ResourceStrings.GetString(1721524196), ResourceStrings.GetString(1721523416));
        patterns.Add(ResourceStrings.GetString(1721524124), ResourceStrings.GetString(1721523415));
        patterns.Add(ResourceStrings.GetString(1721524116), ResourceStrings.GetString(1721523394));
        patterns.Add(ResourceStrings.GetString(1721524108), ResourceStrings.GetString(1721523441));
        patterns.Add(ResourceStrings.GetString(1721524100), ResourceStrings.GetString(1721523436));
        patterns.Add(ResourceStrings.GetString(1721524156), ResourceStrings.GetString(1721523355));
        patterns.Add(ResourceStrings.GetString(1721524148), ResourceStrings.GetString(1721523350));
        patterns.Add(ResourceStrings.GetString(1721524140), ResourceStrings.GetString(1721523333));
        patterns.Add(ResourceStrings.GetString(1721524132), ResourceStrings.GetString(1721523376));
        patterns.Add(ResourceStrings.GetString(1721523804), ResourceStrings.GetString(1721523375));
        patterns.Add(ResourceStrings.GetString(1721523796), ResourceStrings.GetString(1721520986));
        patterns.Add(ResourceStrings.GetString(1721523788), ResourceStrings.GetString(1721520969));
        patterns.Add(ResourceStrings.GetString(1721523780), ResourceStrings.GetString(1721520964));
        patterns.Add(ResourceStrings.GetString(1721523836), ResourceStrings.GetString(1721521011));
        patterns.Add(ResourceStrings.GetString(1721523828), ResourceStrings.GetString(1721521006));
        patterns.Add(ResourceStrings.GetString(1721523820), ResourceStrings.GetString(1721520925));
        patterns.Add(ResourceStrings.GetString(1721523812), ResourceStrings.GetString(1721520904));
        patterns.Add(ResourceStrings.GetString(1721523740), ResourceStrings.GetString(1721520903));
        patterns.Add(ResourceStrings.GetString(1721523732), ResourceStrings.GetString(1721520946));
        patterns.Add(ResourceStrings.GetString(1721523724), ResourceStrings.GetString(1721520929));
        patterns.Add(ResourceStrings.GetString(1721523716), ResourceStrings.GetString(1721521116));
        patterns.Add(ResourceStrings.GetString(1721523772), ResourceStrings.GetString(1721521099));
        patterns.Add(ResourceStrings.GetString(1721523764), ResourceStrings.GetString(1721521094));
        patterns.Add(ResourceStrings.GetString(1721523756), ResourceStrings.GetString(1721521141));
        patterns.Add(ResourceStrings.GetString(1721519150), ResourceStrings.GetString(1721521120));
        patterns.Add(ResourceStrings.GetString(1721524092), ResourceStrings.GetString(1721521055));
        patterns.Add(ResourceStrings.GetString(1721519969), ResourceStrings.GetString(1721521034));
        patterns.Add(ResourceStrings.GetString(1721521081), ResourceStrings.GetString(1721521073));
        patterns.Add(ResourceStrings.GetString(1721521068), ResourceStrings.GetString(1721521060));
        patterns.Add(ResourceStrings.GetString(1721520723), ResourceStrings.GetString(1721520715));
        patterns.Add(ResourceStrings.GetString(1721520710), ResourceStrings.GetString(1721520766));
        patterns.Add(ResourceStrings.GetString(1721520749), ResourceStrings.GetString(1721520740));
        patterns.Add(ResourceStrings.GetString(1721520659), ResourceStrings.GetString(1721520650));
        patterns.Add(ResourceStrings.GetString(1721520697), ResourceStrings.GetString(1721520688));
        patterns.Add(ResourceStrings.GetString(1721520687), ResourceStrings.GetString(1721520678));
    }

    private void InitValues()
    {
        values = new System.Collections.Generic.Dictionary<string, int>();

        // Values 0 to 46 follow the key order of InitPatterns one to one.
        values.Add(ResourceStrings.GetString(1721524079), 0);
        values.Add(ResourceStrings.GetString(1721519645), 1);
        values.Add(ResourceStrings.GetString(1721524071), 2);
        values.Add(ResourceStrings.GetString(1721519874), 3);
        values.Add(ResourceStrings.GetString(1721523999), 4);
        values.Add(ResourceStrings.GetString(1721523991), 5);
        values.Add(ResourceStrings.GetString(1721523983), 6);
        values.Add(ResourceStrings.GetString(1721523975), 7);
        values.Add(ResourceStrings.GetString(1721524031), 8);
        values.Add(ResourceStrings.GetString(1721524023), 9);
        values.Add(ResourceStrings.GetString(1721517069), 10);
        values.Add(ResourceStrings.GetString(1721524204), 11);
        values.Add(ResourceStrings.GetString(1721524196), 12);
        values.Add(ResourceStrings.GetString(1721524124), 13);
        values.Add(ResourceStrings.GetString(1721524116), 14);
        values.Add(ResourceStrings.GetString(1721524108), 15);
        values.Add(ResourceStrings.GetString(1721524100), 16);
        values.Add(ResourceStrings.GetString(1721524156), 17);
        values.Add(ResourceStrings.GetString(1721524148), 18);
        values.Add(ResourceStrings.GetString(1721524140), 19);
        values.Add(ResourceStrings.GetString(1721524132), 20);
        values.Add(ResourceStrings.GetString(1721523804), 21);
        values.Add(ResourceStrings.GetString(1721523796), 22);
        values.Add(ResourceStrings.GetString(1721523788), 23);
        values.Add(ResourceStrings.GetString(1721523780), 24);
        values.Add(ResourceStrings.GetString(1721523836), 25);
        values.Add(ResourceStrings.GetString(1721523828), 26);
        values.Add(ResourceStrings.GetString(1721523820), 27);
        values.Add(ResourceStrings.GetString(1721523812), 28);
        values.Add(ResourceStrings.GetString(1721523740), 29);
        values.Add(ResourceStrings.GetString(1721523732), 30);
        values.Add(ResourceStrings.GetString(1721523724), 31);
        values.Add(ResourceStrings.GetString(1721523716), 32);
        values.Add(ResourceStrings.GetString(1721523772), 33);
        values.Add(ResourceStrings.GetString(1721523764), 34);
        values.Add(ResourceStrings.GetString(1721523756), 35);
        values.Add(ResourceStrings.GetString(1721519150), 36);
        values.Add(ResourceStrings.GetString(1721524092), 37);
        values.Add(ResourceStrings.GetString(1721519969), 38);
        values.Add(ResourceStrings.GetString(1721521081), 39);
        values.Add(ResourceStrings.GetString(1721521068), 40);
        values.Add(ResourceStrings.GetString(1721520723), 41);
        values.Add(ResourceStrings.GetString(1721520710), 42);
        values.Add(ResourceStrings.GetString(1721520749), 43);
        values.Add(ResourceStrings.GetString(1721520659), 44);
        values.Add(ResourceStrings.GetString(1721520697), 45);
        values.Add(ResourceStrings.GetString(1721520687), 46);

        // Extra key mapped to 0; it is the same resource string that wraps captions in BuildBars.
        // Dictionary.Add would throw here if it equalled one of the 47 keys above.
        values.Add(ResourceStrings.GetString(1721517254), 0);
    }

    private void InitExtendedTable()
    {
        // Every key an entry names must exist in patterns and values; a character whose byte value
        // lies past the last entry makes the array index throw IndexOutOfRangeException.
        this.extendedTable = new string[]{
        ResourceStrings.GetString(1721520853),
        ResourceStrings.GetString(1721520847),
        ResourceStrings.GetString(1721520889),
        ResourceStrings.GetString(1721520883),
        ResourceStrings.GetString(1721520877),
        ResourceStrings.GetString(1721520871),
        ResourceStrings.GetString(1721520785),
        ResourceStrings.GetString(1721520779),
        ResourceStrings.GetString(1721520773),
        ResourceStrings.GetString(1721520831),
        ResourceStrings.GetString(1721520809),
        ResourceStrings.GetString(1721520803),
        ResourceStrings.GetString(1721520477),
        ResourceStrings.GetString(1721520471),
        ResourceStrings.GetString(1721520449),
        ResourceStrings.GetString(1721520507),
        ResourceStrings.GetString(1721520501),
        ResourceStrings.GetString(1721520495),
        ResourceStrings.GetString(1721520409),
        ResourceStrings.GetString(1721520403),
        ResourceStrings.GetString(1721520397),
        ResourceStrings.GetString(1721520391),
        ResourceStrings.GetString(1721520433),
        ResourceStrings.GetString(1721520427),
        ResourceStrings.GetString(1721520421),
        ResourceStrings.GetString(1721520607),
        ResourceStrings.GetString(1721520585),
        ResourceStrings.GetString(1721520579),
        ResourceStrings.GetString(1721520637),
        ResourceStrings.GetString(1721520631),
        ResourceStrings.GetString(1721520609),
        ResourceStrings.GetString(1721520539),
        ResourceStrings.GetString(1721519969),
        ResourceStrings.GetString(1721520533),
        ResourceStrings.GetString(1721520527),
        ResourceStrings.GetString(1721520569),
        ResourceStrings.GetString(1721520563),
        ResourceStrings.GetString(1721520557),
        ResourceStrings.GetString(1721520551),
        ResourceStrings.GetString(1721520209),
        ResourceStrings.GetString(1721520203),
        ResourceStrings.GetString(1721520197),
        ResourceStrings.GetString(1721520255),
        ResourceStrings.GetString(1721520233),
        ResourceStrings.GetString(1721520227),
        ResourceStrings.GetString(1721519150),
        ResourceStrings.GetString(1721524092),
        ResourceStrings.GetString(1721520157),
        ResourceStrings.GetString(1721524079),
        ResourceStrings.GetString(1721519645),
        ResourceStrings.GetString(1721524071),
        ResourceStrings.GetString(1721519874),
        ResourceStrings.GetString(1721523999),
        ResourceStrings.GetString(1721523991),
        ResourceStrings.GetString(1721523983),
        ResourceStrings.GetString(1721523975),
        ResourceStrings.GetString(1721524031),
        ResourceStrings.GetString(1721524023),
        ResourceStrings.GetString(1721520151),
        ResourceStrings.GetString(1721520129),
        ResourceStrings.GetString(1721520187),
        ResourceStrings.GetString(1721520181),
        ResourceStrings.GetString(1721520175),
        ResourceStrings.GetString(1721520345),
        ResourceStrings.GetString(1721520339),
        ResourceStrings.GetString(1721517069),
        ResourceStrings.GetString(1721524204),
        ResourceStrings.GetString(1721524196),
        ResourceStrings.GetString(1721524124),
        ResourceStrings.GetString(1721524116),
        ResourceStrings.GetString(1721524108),
        ResourceStrings.GetString(1721524100),
        ResourceStrings.GetString(1721524156),
        ResourceStrings.GetString(1721524148),
        ResourceStrings.GetString(1721524140),
        ResourceStrings.GetString(1721524132),
        ResourceStrings.GetString(1721523804),
        ResourceStrings.GetString(1721523796),
        ResourceStrings.GetString(1721523788),
        ResourceStrings.GetString(1721523780),
        ResourceStrings.GetString(1721523836),
        ResourceStrings.GetString(1721523828),
        ResourceStrings.GetString(1721523820),
        ResourceStrings.GetString(1721523812),
        ResourceStrings.GetString(1721523740),
        ResourceStrings.GetString(1721523732),
        ResourceStrings.GetString(1721523724),
        ResourceStrings.GetString(1721523716),
        ResourceStrings.GetString(1721523772),
        ResourceStrings.GetString(1721523764),
        ResourceStrings.GetString(1721523756),
        ResourceStrings.GetString(1721520333),
        ResourceStrings.GetString(1721520327),
        ResourceStrings.GetString(1721520369),
        ResourceStrings.GetString(1721520363),
        ResourceStrings.GetString(1721520357),
        ResourceStrings.GetString(1721520287),
        ResourceStrings.GetString(1721520265),
        ResourceStrings.GetString(1721520259),
        ResourceStrings.GetString(1721520317),
        ResourceStrings.GetString(1721520311),
        ResourceStrings.GetString(1721520289),
        ResourceStrings.GetString(1721522011),
        ResourceStrings.GetString(1721522005),
        ResourceStrings.GetString(1721521999),
        ResourceStrings.GetString(1721522041),
        ResourceStrings.GetString(1721522035),
        ResourceStrings.GetString(1721522029),
        ResourceStrings.GetString(1721522023),
        ResourceStrings.GetString(1721521937),
        ResourceStrings.GetString(1721521931),
        ResourceStrings.GetString(1721521925),
        ResourceStrings.GetString(1721521983),
        ResourceStrings.GetString(1721521961),
        ResourceStrings.GetString(1721521955),
        ResourceStrings.GetString(1721522141),
        ResourceStrings.GetString(1721522135),
        ResourceStrings.GetString(1721522113),
        ResourceStrings.GetString(1721522171),
        ResourceStrings.GetString(1721522165),
        ResourceStrings.GetString(1721522159),
        ResourceStrings.GetString(1721522073),
        ResourceStrings.GetString(1721522067),
        ResourceStrings.GetString(1721522061),
        ResourceStrings.GetString(1721522055),
        ResourceStrings.GetString(1721522097),
        ResourceStrings.GetString(1721522091),
        ResourceStrings.GetString(1721522085)
        };
    }
}
