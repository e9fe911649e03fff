/*
 * Checks text against four accepted shapes and draws it through the Code 128 base. SetText stores
 * the value from AppendCheckChar and rejects anything no pattern matches. Render prefixes "+/",
 * appends a check character computed over that whole string and draws it. When shown, the result
 * text is then wrapped in asterisks.
 */
using System;
using Neodynamic.ReportingServices;

internal sealed class PostalBarcode : Code128Barcode
{
    private bool showHumanText = true;
    private string preproccesedValue = String.Empty;

    public PostalBarcode() { }

    public bool GetShowHumanText()
    {
        return showHumanText;
    }

    public void SetShowHumanText(bool value)
    {
        showHumanText = value;
    }

    #region overriden properties
    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        preproccesedValue = Code39Checksum.AppendCheckChar(value, "+/");

        // Accepted shapes: several '/'-separated groups, a single group, a group led by "1", or a
        // "2"-led block with an optional one-character tail.
        if (BarcodeEncoder.IsMatchPattern(preproccesedValue, "^(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))((([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))([A-Z0-9]{1,15})/){1,}(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))([A-Z0-9]{1,15})$") ||
            BarcodeEncoder.IsMatchPattern(preproccesedValue, "^(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))([A-Z0-9]{1,15})$") ||
            BarcodeEncoder.IsMatchPattern(preproccesedValue, "^1(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))([A-Z0-9]{1,15})$") ||
            BarcodeEncoder.IsMatchPattern(preproccesedValue, "^((2([A-Z0-9]{1,15}))|(2([A-Z0-9]{1,15})(([A-Z0-9]{1})|(\\.|-|\\s|\\$|/|\\+|%))))$"))
        {
            base.SetText(preproccesedValue);
        }
        else
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }
    }
    #endregion

    protected override void Render()
    {
        SetIsReversed(true);

        System.Text.StringBuilder rawval = new System.Text.StringBuilder("+/");

        rawval.Append(preproccesedValue);

        // The "+/" prefix is already in the builder, so it is included in the check character.
        rawval.Append(Code39Checksum.ComputeCheckChar(rawval.ToString()));

        base.SetText(rawval.ToString());

        base.Render();

        if (GetShowCheck())
        {
            // The asterisks are added after base.Render, so they affect only the result text and
            // not the drawn bars.
            base.SetText("*" + base.GetText() + "*");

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
