/*
 * Draws a paired-digit code. SetContent rejects content that fails a resource pattern. DrawBars
 * appends the check digit from CalculateLuhnChecksum, checks the result against the pattern again,
 * then draws a start pattern, the digits in pairs and a stop pattern.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Neodynamic.WinControls.BarcodeProfessional;

internal sealed class OpcBarcode: BarcodeRenderer {
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetContent()  {
        return base.GetContent();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetContent(string value) {
        if (Regex.IsMatch(value, ResourceStrings.GetString(-1988575787))) {
            base.SetContent(value);
        }
        else {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }
    }
    protected override void DrawBars () {
        string data;
        try {
            int checksum = BarcodeBase.CalculateLuhnChecksum(GetContent());
            // The content including the check digit must still match the format that SetContent
            // checks.
            data = this.GetContent() + checksum.ToString();
            if (!Regex.IsMatch(data, ResourceStrings.GetString(-1988575787))) {
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }
        }
        catch (Exception exception) {
            throw exception;
        }
        AddPattern(ResourceStrings.GetString(-1988571312), ResourceStrings.GetString(-1988571297));
        // Digits are read in pairs. The first digit's pattern gives five elements of one style and
        // the second digit's pattern five of the other, interleaved, so "1234" draws pair 1-2 and
        // then 3-4. With an odd-length data, data[index + 1] throws IndexOutOfRangeException.
        for (int index = 0; index < data.Length; index += 2) {
            string barDigits = (string)CharPatterns[data[index]];
            string spaceDigits = (string)CharPatterns[data[index + 1]];
            for (int i = 0; i < 5; i++) {
                char c = barDigits[i];
                AddPattern(c.ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988564120));
                c = spaceDigits[i];
                AddPattern(c.ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988571286));
            }
        }
        AddPattern(ResourceStrings.GetString(-1988571278), ResourceStrings.GetString(-1988571272));
        // The label includes the check digit and is set only when GetShowGuards() is true.
        if (GetShowGuards()) {
            SetLabel(data);
        }
    }
}
