using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

internal sealed class CheckedBarcode : Gs1Barcode128
{
    static string validationPattern = StringTable.GetCachedString(-809562463);

    public override bool ValidateData(string value)
    {
        // A 16-digit value is checked only against the pattern. A 17-digit value must also end
        // with the EAN checksum of its first 16 digits.
        if (System.Text.RegularExpressions.Regex.IsMatch(value, validationPattern))
        {
            if (value.Length == 16)
                return GetInverted();
            else
                return BarcodeSymbology.ComputeEanChecksum(value.Substring(0, 16)).ToString() == value.Substring(16, 1);
        }
        else
            return false;
    }

    protected override void RenderBars()
    {

        // Only 16-digit text gets a Modulo 10 check digit, which makes it 17 digits. Text that
        // already has 17 digits is left unchanged.
        if (GetText().Length == 16)
        {
            string p = GetText();

            int checksum = BarcodeSymbology.ComputeModulo10Checksum(GetText());

            string code = p + checksum.ToString();

            base.SetText(code);

        }

        // The prefix goes on after the check digit is added, so it is not part of the checksum.
        // Text that has it already (the base encodes again after a composite fallback) is longer.
        if (GetText().Length == 17)
            base.SetText(StringTable.GetCachedString(-809551157) + GetText());

        base.RenderBars();

        if (GetRightAligned())
        {
            // Removes every '\x00C8' character before slicing. The caption takes the first three
            // remaining characters and then the rest.
            string sRP = base.GetText().Replace('\x00C8'.ToString(), string.Empty);
            EncodedText = string.Format(StringTable.GetCachedString(-809562435), StringTable.GetCachedString(-809512682) + sRP.Substring(0, 3) + StringTable.GetCachedString(-809528219), sRP.Substring(3));

            SetCaption(EncodedText);
        }

    }
}
