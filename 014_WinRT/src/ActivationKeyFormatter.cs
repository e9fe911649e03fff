/*
 * Checks a value against a stored pattern before passing it to the Code 39 base with one separator
 * string removed. When guard display is on, it rebuilds the caption by putting that separator back
 * between fixed-length groups of the stored content.
 */
using System;
using System.Text.RegularExpressions;

sealed class ActivationKeyFormatter : Code39Barcode
{
    public ActivationKeyFormatter()
    {
        Inverted(false);
        WideRatio(3.0);
        Height(UnitConverter.InchesToPixels(0.2));
    }

    public override string Content()
    {
        return base.Content();
    }

    public override void Content(string value)
    {
        if (Regex.IsMatch(value, ResourceStrings.GetString(1721532005)))
        {
            // Only the separator is removed, so the base class stores the remaining characters as
            // they are.
            string val = value.Replace(ResourceStrings.GetString(1721519150), string.Empty);
            base.Content(val);
        }
        else
        {
            throw new Exception(ResourceStrings.GetString(1721531952));
        }
    }


    protected override void ComputeCheckDigit()
    {
        base.ComputeCheckDigit();

        if (ShowGuard())
        {
            string[] parts = new string[8];
            parts[0] = ResourceStrings.GetString(1721532124);
            // The groups take 5, 6, 6 and 2 characters, so Content must hold at least 19
            // characters or Substring throws.
            parts[1] = Content().Substring(0, 5);
            parts[2] = ResourceStrings.GetString(1721519150);
            parts[3] = Content().Substring(5, 6);
            parts[4] = ResourceStrings.GetString(1721519150);
            parts[5] = Content().Substring(11, 6);
            parts[6] = ResourceStrings.GetString(1721519150);
            parts[7] = Content().Substring(17, 2);
            ((BarcodeBase)this).Caption(string.Concat(parts));
        }
    }
}
