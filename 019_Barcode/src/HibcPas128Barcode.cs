/*
 * Validates input after a check-digit step, accepting it only if it matches one of four stored
 * patterns. It then builds a Code 128 symbol from a fixed prefix, the input and a mod 43 check
 * character. Finally it wraps the stored data in a delimiter on both sides for the human-readable
 * text.
 */
using System;
using System.Text;
using Neodynamic.Web.MVC.Barcode;

internal sealed class HibcPas128Barcode : Code128Symbol

{
    private bool m_showPrefixAIOnHRText = true;
    /// <summary>
    /// Assigned before validation in SetData, so a rejected value still replaces the previous one
    /// here.
    /// </summary>
    private string m_input = String.Empty;

    public HibcPas128Barcode()

    {
    }

    /// <summary>
    /// Despite its name, this reads the flag that chooses whether special characters are replaced
    /// in the readable text.
    /// </summary>
    public bool GetGroupDigits()
    {
        return this.m_showPrefixAIOnHRText;
    }

    public void SetGroupDigits(bool value)
    {
        this.m_showPrefixAIOnHRText = value;
    }

    public override string GetData()
    {
        return base.GetData();
    }

    public override void SetData(string value)
    {
        // The check-digit step runs first, so the four patterns are matched against the already
        // transformed string.
        m_input = Code39Helper.ApplyCheckDigit(value, EmbeddedResourceStrings.GetString(821046971));

        if (BarcodeBase.MatchesPattern(m_input, EmbeddedResourceStrings.GetString(821046976)))
        {
            base.SetData(m_input);
        }
        else if (BarcodeBase.MatchesPattern(m_input, EmbeddedResourceStrings.GetString(821046840)))
        {
            base.SetData(m_input);
        }
        else if (BarcodeBase.MatchesPattern(m_input, EmbeddedResourceStrings.GetString(821045663)))
        {
            base.SetData(m_input);
        }
        else if (BarcodeBase.MatchesPattern(m_input, EmbeddedResourceStrings.GetString(821045747)))
        {
            base.SetData(m_input);
        }
        else
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

    }


    /// <summary>
    /// Calls base.SetData directly, so the assembled string skips this class's pattern checks. Each
    /// build restarts from m_input, so repeated builds do not stack prefixes or check characters.
    /// </summary>
    protected override void BuildSymbols()
    {
        SetIncludeChecksum(true);
        StringBuilder b = new StringBuilder(EmbeddedResourceStrings.GetString(821046971));
        b.Append(m_input);
        // The mod 43 character is computed over prefix plus input, not over the input alone.
        b.Append(Code39Helper.Mod43CheckChar(b.ToString()));
        base.SetData(b.ToString());
        base.BuildSymbols();

        if (GetIsValidated())
        {
            // The delimiter is added only after base.BuildSymbols, so it affects the stored data
            // and text, not the encoded bars.
            base.SetData(EmbeddedResourceStrings.GetString(821038290) + base.GetData() + EmbeddedResourceStrings.GetString(821038290));
            if (m_showPrefixAIOnHRText)
            {
                SetEncodedText(Code39Helper.ReplaceSpecialChars(base.GetData()));
                return;
            }
            SetEncodedText(base.GetData());
        }

    }
}
