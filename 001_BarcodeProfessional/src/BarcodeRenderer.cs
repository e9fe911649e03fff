/*
 * Builds the bar patterns and the readable label for a symbology whose digits are encoded in
 * pairs. DrawBars may add a prefix to the stored content and may compute and store a check
 * character through the inherited ComputeCheckDigit. It then sends start, interleaved digit-pair
 * and stop patterns to AddPattern.
 */
using System;
using System.Globalization;

internal class BarcodeRenderer : LuhnChecksumEncoder
{
    protected override void DrawBars()
    {
        string encodedText = this.GetContent();
        // Length parity and GetInverted together decide the prefix because a check character is
        // appended only in the inverted case, and the pair loop below needs the final text to have
        // an even length.
        if (this.GetContent().Length % 2 == 0)
        {
            if (this.GetInverted())
            {
                this.SetContent(ResourceStrings.GetString(-1988559624) + this.GetContent());
            }
        }
        else if (!this.GetInverted())
        {
            this.SetContent(ResourceStrings.GetString(-1988559624) + this.GetContent());
        }
        if (this.GetInverted())
        {
            try
            {
                int checkDigit = this.ComputeCheckDigit();
                char checkChar = char.Parse(checkDigit.ToString(CultureInfo.InvariantCulture));
                encodedText = this.GetContent() + checkChar.ToString();
                this.SetTag(checkChar);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        else
        {
            encodedText = this.GetContent();
        }
        this.AddPattern(ResourceStrings.GetString(-1988571312), ResourceStrings.GetString(-1988571297));
        // Each step reads two characters, so an odd length would index past the end at i + 1. The
        // first character's five modules interleave with the second's.
        for (int i = 0; i < encodedText.Length; i += 2)
        {
            string firstPattern = (string)this.CharPatterns[encodedText[i]];
            string secondPattern = (string)this.CharPatterns[encodedText[i + 1]];
            for (int j = 0; j < 5; j++)
            {
                char module = firstPattern[j];
                this.AddPattern(module.ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988564120));
                module = secondPattern[j];
                this.AddPattern(module.ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988571286));
            }
        }
        this.AddPattern(ResourceStrings.GetString(-1988571278), ResourceStrings.GetString(-1988571272));
        if (this.GetShowGuards())
        {
            if (this.GetInverted() && this.GetShowChecksum())
            {
                this.SetLabel(this.GetContent() + this.GetTag().ToString());
            }
            else
            {
                this.SetLabel(this.GetContent());
            }
        }
    }
}
