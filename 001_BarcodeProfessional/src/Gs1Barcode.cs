/*
 * Prepares GS1 data for the inherited Gs1128Barcode bar builder and formats its human-readable
 * label. Depending on the leading prefix and the length, BuildBars appends a GS1 checksum and
 * inserts a separator string after the first 8 or 12 characters. It then calls base.BuildBars.
 * When guards are shown, it strips 'È' characters and formats the text in 4-character groups with
 * resource format strings before setting the label. splitAfterSecondAi carries the separator
 * position from the first step to the label step.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

internal sealed class Gs1Barcode : Gs1128Barcode
{
    private static string validationPattern = ResourceStrings.GetString(-1988605993);

    /// <summary>
    /// Input is valid only if it matches the resource pattern as a regular expression.
    /// </summary>
    public override bool IsValidInput(string value) => Regex.IsMatch(value, Gs1Barcode.validationPattern);

    protected override void BuildBars()
    {
        int length = this.GetContent().Length;
        bool splitAfterSecondAi = false;
        // For the five listed prefixes, lengths 21 and 25 get the checksum of the whole content
        // appended.
        if ((this.GetContent().StartsWith(ResourceStrings.GetString(-1988606103)) || this.GetContent().StartsWith(ResourceStrings.GetString(-1988606090)) || this.GetContent().StartsWith(ResourceStrings.GetString(-1988606081)) || this.GetContent().StartsWith(ResourceStrings.GetString(-1988606204)) || this.GetContent().StartsWith(ResourceStrings.GetString(-1988606195))) && (length == 21 || length == 25))
        {
            this.SetContent(this.GetContent() + BarcodeBase.CalculateGs1Checksum(this.GetContent()).ToString(CultureInfo.InvariantCulture));
        }
        else if (this.GetContent().StartsWith(ResourceStrings.GetString(-1988593676)))
        {
            // Length 29: the separator goes after character 8, and the checksum is computed over
            // the part after it.
            if (length == 29)
                this.SetContent(this.GetContent().Substring(0, 8) + ResourceStrings.GetString(-1988606182) + this.GetContent().Substring(8) + BarcodeBase.CalculateGs1Checksum(this.GetContent().Substring(8)).ToString(CultureInfo.InvariantCulture));
            else if (length == 33)
            {
                string firstAi = this.GetContent().Substring(8, 2);
                string secondAi = this.GetContent().Substring(12, 2);
                // Length 33: the split moves to character 12 when the 2-character code at 8 is
                // neither of the two listed codes, or the code at 12 is one of the four listed. In
                // that case the checksum covers everything after 12.
                if ((firstAi != ResourceStrings.GetString(-1988606090) && firstAi != ResourceStrings.GetString(-1988606081)) || secondAi == ResourceStrings.GetString(-1988606090) || secondAi == ResourceStrings.GetString(-1988606081) || secondAi == ResourceStrings.GetString(-1988606204) || secondAi == ResourceStrings.GetString(-1988606195))
                {
                    this.SetContent(this.GetContent().Substring(0, 12) + ResourceStrings.GetString(-1988606182) + this.GetContent().Substring(12) + BarcodeBase.CalculateGs1Checksum(this.GetContent().Substring(12)).ToString(CultureInfo.InvariantCulture));
                    splitAfterSecondAi = true;
                }
                else
                    this.SetContent(this.GetContent().Substring(0, 8) + ResourceStrings.GetString(-1988606182) + this.GetContent().Substring(8) + BarcodeBase.CalculateGs1Checksum(this.GetContent().Substring(8)).ToString(CultureInfo.InvariantCulture));
            }
            else
                this.SetContent(this.GetContent().Substring(0, 8) + ResourceStrings.GetString(-1988606182) + this.GetContent().Substring(8));
        }
        else
            this.SetContent(this.GetContent());
        base.BuildBars();
        if (!this.GetShowGuards())
            return;
        // The label text has every 'È' removed before grouping.
        string text = this.GetContent().Replace('È'.ToString(), string.Empty);
        if (text.StartsWith(ResourceStrings.GetString(-1988606103)) || text.StartsWith(ResourceStrings.GetString(-1988606090)) || text.StartsWith(ResourceStrings.GetString(-1988606081)) || text.StartsWith(ResourceStrings.GetString(-1988606204)) || text.StartsWith(ResourceStrings.GetString(-1988606195)))
        {
            // A 22-character text is formatted as five groups of 4 plus a 2-character tail. Any
            // other length takes seven groups, which needs at least 25 characters.
            if (text.Length == 22)
                this.EncodedData = string.Format(ResourceStrings.GetString(-1988606174), text.Substring(0, 4), text.Substring(4, 4), text.Substring(8, 4), text.Substring(12, 4), text.Substring(16, 4), text.Substring(20));
            else
                this.EncodedData = string.Format(ResourceStrings.GetString(-1988606148), text.Substring(0, 4), text.Substring(4, 4), text.Substring(8, 4), text.Substring(12, 4), text.Substring(16, 4), text.Substring(20, 4), text.Substring(24));
        }
        else if (text.Length == 30)
        {
            if (text.Substring(8, 2) == ResourceStrings.GetString(-1988606103))
                this.EncodedData = string.Format(ResourceStrings.GetString(-1988606238), text.Substring(0, 3), text.Substring(3, 5), text.Substring(8, 4), text.Substring(12, 4), text.Substring(16, 4), text.Substring(20, 4), text.Substring(24, 4), text.Substring(28));
            else
            {
                text = text.Substring(8);
                this.EncodedData = string.Format(ResourceStrings.GetString(-1988606174), text.Substring(0, 4), text.Substring(4, 4), text.Substring(8, 4), text.Substring(12, 4), text.Substring(16, 4), text.Substring(20));
            }
        }
        else
        {
            // The same 12-or-8 split chosen while building is skipped here, so only the part after
            // it is grouped.
            text = text.Substring(splitAfterSecondAi ? 12 : 8);
            if (text.Length == 22)
                this.EncodedData = string.Format(ResourceStrings.GetString(-1988606174), text.Substring(0, 4), text.Substring(4, 4), text.Substring(8, 4), text.Substring(12, 4), text.Substring(16, 4), text.Substring(20));
            else
                this.EncodedData = string.Format(ResourceStrings.GetString(-1988606148), text.Substring(0, 4), text.Substring(4, 4), text.Substring(8, 4), text.Substring(12, 4), text.Substring(16, 4), text.Substring(20, 4), text.Substring(24));
        }
        this.SetLabel(this.EncodedData);
    }
}
