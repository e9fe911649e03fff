/*
 * Validates and encodes data for a selected data structure on top of Code128Symbol. The prefix,
 * validation pattern and need for a check character come from static tables indexed by the
 * selected Isbt128DataStructure value. SetData strips the table prefix, checks the rest against
 * the structure's pattern and keeps it, while value 22 instead parses a counted list of tokens
 * checked against patterns found through Prefixes. BuildSymbols computes a mod 37 check character
 * when the table asks for one, re-adds the prefix and formats the readable text. SetDataStructure
 * has to be called before SetData, which reads the index.
 */
using System;
using System.Globalization;
using Neodynamic.Web.MVC.Barcode;

internal sealed class SymbologyTables : Code128Symbol

{

    /// <summary>
    /// Parallel arrays indexed by the integer value of Isbt128DataStructure.
    /// </summary>
    internal static bool[] NeedsCheckCharacter;
    internal static string[] Prefixes;
    internal static string[] ValidationPatterns;

    private Isbt128DataStructure m_isbt128DataStructure;
    private string m_iSBT128DataStructure = String.Empty;
    private string m_input = String.Empty;

    public SymbologyTables()

    {
    }

    /// <summary>
    /// Maps each digit to 0..9 and each uppercase letter to 10..35, skipping all other characters,
    /// and folds them as sum = (sum + value) * 2 % 37. The result (38 - sum) % 37 lies in 0..36 and
    /// indexes the alphabet string. For "12": (0 + 1) * 2 = 2, then (2 + 2) * 2 = 8, so the index
    /// is 30.
    /// </summary>
    internal static string ComputeCheckCharacter(string text)
    {
        int nthChar = 0;
        int iChar;
        int sumacc = 0;
        string alphabet = EmbeddedResourceStrings.GetString(821058770);

        iChar = 0;
        for (int i = 0; i < text.Length; i++)
        {
            // The byte cast keeps only the low 8 bits of the char.
            nthChar = (byte)text[i];

            bool isNum = (nthChar >= 48 & nthChar <= 57);
            bool isAlpha = (nthChar >= 65 & nthChar <= 90);
            if (isNum | isAlpha)
            {
                if (isNum)
                {
                    iChar = (nthChar - 48);
                }
                else
                {
                    iChar = ((nthChar - 65) + 10);
                }

                sumacc = (sumacc + iChar) * 2 % 37;

            }

        }

        iChar = (38 - sumacc) % 37;

        return alphabet[iChar].ToString();

    }

    public Isbt128DataStructure GetDataStructure()
    {
        return this.m_isbt128DataStructure;
    }

    public void SetDataStructure(Isbt128DataStructure value)
    {
        this.m_isbt128DataStructure = value;
    }

    public override string GetData()
    {
        return base.GetData();
    }

    public override void SetData(string value)
    {
        int idx = (int) this.m_isbt128DataStructure;
        string uPrefix = Prefixes[idx];
        string text = null;
        if (value.StartsWith(uPrefix))
            text = value.Substring(uPrefix.Length);
        else
            text = value;

        // Structure 22 carries a count and a list of tokens instead of a single pattern-checked
        // string.
        if (idx == 22)
        {
            int cntGS1AIs = 0;
            // A missing or non-numeric count is swallowed and left at 0, which the next check
            // rejects.
            try { cntGS1AIs = int.Parse(text.Substring(0, 2)); }
            catch { }
            if (cntGS1AIs <= 0){
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }
            System.Collections.ArrayList gs1AIs = new System.Collections.ArrayList();
            // Skips the first five characters, the first two of which are the count; what remains
            // must open with '=' or '&'.
            string txtGS1AIs = text.Substring(5);
            if ((txtGS1AIs[0] != '=') && (txtGS1AIs[0] != '&'))
            {
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }
            // Tokens are split on both '=' and '&', and their number must equal the count.
            string[] strGS1AIs = txtGS1AIs.Substring(1).Split(new char[] { '=' });
            for (int i = 0; i < strGS1AIs.Length; i++)
            {
                gs1AIs.AddRange(strGS1AIs[i].Split(new char[] { '&' }));
            }
            if (gs1AIs.Count != cntGS1AIs){
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }
            int pos = -1;
            string sAi = null;
            foreach (object o in gs1AIs)
            {
                // A token must not start at index 0. If its first character is in the fixed set,
                // the whole token is checked against pattern 0. Otherwise the separator before it
                // plus its first character must match a Prefixes entry at index 1 or above, and
                // that entry's pattern checks the rest of the token. IndexOf finds only the first
                // occurrence of a repeated token.
                pos = txtGS1AIs.IndexOf(o.ToString());
                if (pos < 1){
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                }
                if (EmbeddedResourceStrings.GetString(821058566).IndexOf(txtGS1AIs[pos]) >= 0){
                    sAi = o.ToString();
                    pos = 0;
                }
                else
                {
                    pos = BarcodeBase.FindIndex(Prefixes, txtGS1AIs.Substring(pos - 1, 2));
                    if (pos < 1){
                        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                    }
                    sAi = o.ToString().Substring(1);
                }

                if (!BarcodeBase.MatchesPattern(sAi, ValidationPatterns[pos]))
                {
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                }

            }

            // Unlike the other structures, the full value, prefix included, is kept.
            this.m_input = value;
            base.SetData(value);

            return;
        }


        if (BarcodeBase.MatchesPattern(text, ValidationPatterns[idx]))
        {
            this.m_input = text;
            base.SetData(text);
            return;
        }
        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
    }

    protected override void BuildSymbols()
    {
        int idx = (int)m_isbt128DataStructure;
        if (SymbologyTables.NeedsCheckCharacter[idx])
        {
            // For structure 0, the last two input characters are left out of the check
            // computation.
            string chkString = m_input;
            if (idx == 0)
                chkString = m_input.Substring(0, m_input.Length - 2);

            m_iSBT128DataStructure = SymbologyTables.ComputeCheckCharacter(chkString);

        }

        // Structure 22 input already holds its full value, so no prefix is added.
        if (idx == 22)
        {
            base.SetData(m_input);
        }
        else
        {
            base.SetData(SymbologyTables.Prefixes[idx] + m_input);
        }

        base.BuildSymbols();

        if (GetIsValidated())
        {
            string strText = EmbeddedResourceStrings.GetString(821058607);

            if (idx == 0)
            {
                strText = EmbeddedResourceStrings.GetString(821058613);
                string checkedInput = m_input + m_iSBT128DataStructure;
                // Splits input plus check character into groups of 5, 2, 6, 2 and 1 characters,
                // which needs at least 16 characters.
                SetEncodedText(string.Format(CultureInfo.InvariantCulture, strText, new object[] { checkedInput.Substring(0, 5), checkedInput.Substring(5, 2), checkedInput.Substring(7, 6), checkedInput.Substring(13, 2), checkedInput.Substring(15, 1) }));
                return;
            }

            if (SymbologyTables.NeedsCheckCharacter[idx])
            {
                strText = EmbeddedResourceStrings.GetString(821058632);

                SetEncodedText(String.Format(CultureInfo.InvariantCulture, strText, m_input, m_iSBT128DataStructure));

                return;
            }

            // Appends the stored check-character field, which stays empty unless this instance
            // computed one in an earlier build.
            SetEncodedText(String.Format(CultureInfo.InvariantCulture, strText, m_input + m_iSBT128DataStructure));
        }
    }


}
