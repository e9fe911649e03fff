/*
 * Accepts text that starts with four uppercase letters, optionally followed by more uppercase
 * letters or digits. It prepends "9012K" before the base module build. When the check flag is set,
 * it shows the first five characters in parentheses as the result.
 */
using System;
using System.Text.RegularExpressions;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal sealed class AlphaCodeBarcode : Gs1BarcodeEncoder
{
    private static string allowedPattern = @"^[A-Z]{4}[0-9A-Z]*$";

    public override bool IsValid(string dataToEncode)
    {
        //validate that data only contains allowed characters
        return Regex.IsMatch(dataToEncode, allowedPattern);
    }

    protected override void BuildModules()
    {
        base.SetText("9012K" + GetText());

        base.BuildModules();

        if (GetShowCheck())
        {
            string code = base.GetText().Replace(((char)200).ToString(), "");
            HumanReadableText = "(" + code.Substring(0, 5) + ") " + code.Substring(5);
            SetResult(HumanReadableText);
        }

    }

}
