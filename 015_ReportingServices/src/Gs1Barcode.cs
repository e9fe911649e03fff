/*
 * Checks and encodes a data string in one of two modes chosen by the parenthesized flag. SetText
 * tests the input with regular expressions and stores it in preproccesedValue, so SetParenthesized
 * must come first. DrawModules rebuilds a raw encoded string from that stored value and sets it as
 * the base text. It then draws and sets the result text. Parenthesized input becomes an envelope
 * of separator-delimited elements, and other input gets a "+" prefix, an optionally rewritten
 * '#'-delimited section and a trailing check character.
 */
using System;
using System.Text;
using Neodynamic.ReportingServices;

internal sealed class Gs1Barcode : BarcodeLayoutBase
{
    private bool parenthesized;
    private bool showHumanText = true;
    /// <summary>
    /// Holds the value accepted by SetText; DrawModules reads it because the base text is
    /// overwritten with the encoded form.
    /// </summary>
    private string preproccesedValue = String.Empty;

    public Gs1Barcode() { }

    public bool GetShowHumanText()
    {
        return showHumanText;
    }

    public void SetShowHumanText(bool value)
    {
        showHumanText = value;
    }

    public bool GetParenthesized()
    {
        return parenthesized;
    }

    public void SetParenthesized(bool value)
    {
        parenthesized = value;
    }

    #region Overriden properties
    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        if (GetParenthesized())
        {
            // Accepts one or more "(id)data" groups of digits and capitals, such as
            // "(01)123(10)AB".
            if (BarcodeEncoder.IsMatchPattern(value, "^(\\([0-9A-Z]+\\)[0-9A-Z]+)+$"))
            {
                preproccesedValue = value;
                base.SetText(value);
            }
            else
            {
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }
        }
        else
        {
            // The value goes through AppendCheckChar before matching, so the patterns test, and
            // the base stores, that returned string.
            preproccesedValue = Code39Checksum.AppendCheckChar(value, "+");

            // Three shapes pass: a single block, a block of three '#'-separated fields, or a
            // block, "/", then such a '#' block with optional "/S", "/16D", "/14D" and "/Q"
            // suffixes.
            if (BarcodeEncoder.IsMatchPattern(preproccesedValue, "^[A-Z]{1}[A-Z0-9]{3}[A-Z0-9]{1,18}[0-9]{1}$") ||
                BarcodeEncoder.IsMatchPattern(preproccesedValue, "^(0|\\d{2}|\\d{5})#(0|7|\\d{4}|\\d{5}|((2|3)\\d{6})|5\\d{5}|6\\d{7}|4\\d{8})#((\\-|\\-[A-Z0-9\\-\\.\\s\\$/\\+%])|([A-Z0-9]{1,18}|[A-Z0-9]{1,18}[A-Z0-9\\-\\.\\s\\$/\\+%]))$") ||
                BarcodeEncoder.IsMatchPattern(preproccesedValue, "^[A-Z]{1}[A-Z0-9]{3}[A-Z0-9]{1,18}[0-9]{1}/(0|\\d{2}|\\d{5})#(0|7|\\d{4}|\\d{5}|((2|3)\\d{6})|5\\d{5}|6\\d{7}|4\\d{8})#(\\-|[A-Z0-9]{1,18})((/S[A-Z0-9]{1,18})?(/16D\\d{8})?(/14D\\d{8})?(/Q\\d{1,5})?)?$"))
            {
                base.SetText(preproccesedValue);
            }
            else
            {
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }
        }
    }
    #endregion

    protected override void DrawModules()
    {
        // Tilde-decimal escape sequences, interpreted because SetEscapeSequences(true) is set in
        // the parenthesized path.
        string GS = "~d029"; // group separator
        string RS = "~d030"; // record separator
        string EOT = "~d004"; // end of transmission

        StringBuilder rawval = new StringBuilder();
        if (GetParenthesized())
        {
            this.SetEscapeSequences(true);

            rawval.Append("[)>" + RS + "06" + GS);

            // Splitting "(01)123(10)AB" on '(' gives "", "01)123" and "10)AB". The empty part is
            // skipped, and dropping ')' appends "01123", GS, "10AB". GS is left off after the last
            // element.
            string[] msgElements = preproccesedValue.Split('(');
            for (int x = 0; x < msgElements.Length; x++)
            {
                if (msgElements[x].Length > 0)
                {
                    rawval.Append(msgElements[x].Replace(")", ""));
                    if (x < msgElements.Length - 1)
                        rawval.Append(GS);
                }
            }

            rawval.Append(RS + EOT);
        }
        else
        {
            rawval.Append("+");

            if (preproccesedValue.Contains("#"))
            {
                int slashIndex = preproccesedValue.IndexOf("/");
                string[] DPTable;
                string postcode;
                string sortableInternal;

                // A slash not at the end marks a leading block, which is copied unchanged,
                // including the slash. Only the text after it is parsed as '#' fields.
                if (slashIndex != -1 && slashIndex != preproccesedValue.Length - 1)
                {
                    sortableInternal = preproccesedValue.Substring(slashIndex + 1);
                    rawval.Append(preproccesedValue.Substring(0, slashIndex + 1));
                }
                else
                {
                    sortableInternal = preproccesedValue;
                }

                DPTable = sortableInternal.Split('#');

                postcode = DPTable[0];
                // "0" means the field is absent. Otherwise "$$" is written, then 8 for a
                // two-character value or 9 for any other length, then the value, so "12" becomes
                // "$$812".
                if (postcode != "0")
                {
                    rawval.Append(@"$$");
                    rawval.Append((postcode.Length == 2) ? 8 : 9);
                    rawval.Append(postcode);
                }

                string aiEight = DPTable[1];
                if (aiEight != "0")
                {
                    // With no first field, this field starts the "$$" section itself, unless the
                    // third field starts with "-".
                    if (postcode == "0" && !DPTable[2].StartsWith("-"))
                        rawval.Append(@"$$");

                    rawval.Append(aiEight);
                }

                string comp = DPTable[2];
                string aiFour = "";
                // A '/' inside the third field starts the suffix options; they are split off here
                // and appended after it at the end.
                if (comp.IndexOf('/') > 0)
                {
                    aiFour = comp.Substring(comp.IndexOf('/'));
                    comp = comp.Substring(0, comp.IndexOf('/'));
                }

                // "-" alone adds nothing and "-X" adds only X.
                if (comp.StartsWith(@"-"))
                {
                    if (comp.Length == 2)
                        rawval.Append(comp[1]);
                }
                else
                {
                    if (postcode == "0" && aiEight == "0")
                    {
                        rawval.Append('$');
                        if (comp.StartsWith("SN"))
                            rawval.Append('+');
                    }
                    else if (comp.StartsWith("SN"))
                    {
                        // Puts "+" right after the last '$' already written; for "+$$812" that is
                        // index 3, giving "+$$+812".
                        rawval.Insert(rawval.ToString().LastIndexOf("$") + 1, "+");
                    }

                    if (comp.StartsWith("SN"))
                        BuilderHelper.AppendFrom(rawval, comp, 2);
                    else
                    {
                        rawval.Append(comp);
                    }
                }

                rawval.Append(aiFour);
            }
            else
            {
                rawval.Append(preproccesedValue);
            }

            // The check character covers the whole assembled string, including the leading "+".
            rawval.Append(Code39Checksum.ComputeCheckChar(rawval.ToString()));
        }

        base.SetText(rawval.ToString());

        base.DrawModules();

        // The result text is set after drawing. Asterisks are added only in the unparenthesized
        // mode, and the parenthesized mode shows the stored input instead.
        if (GetShowCheck())
        {
            if (!GetParenthesized())
            {
                base.SetText("*" + base.GetText() + "*");
            }
            else
            {
                base.SetText(preproccesedValue);
            }

            if (showHumanText)
            {
                SetResult(Code39Checksum.ReplaceSpecialChars(base.GetText()));
            }
            else
            {
                SetResult(base.GetText());
            }
        }
    }
}
