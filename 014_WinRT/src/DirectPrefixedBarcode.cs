/*
 * Code 39 variant that takes a '#'-separated description and embeds a check character in it. At
 * encode time it rebuilds the description into one string that starts with '+' and ends with a
 * computed check character, then hands that string to Code39Barcode for the bars. The input kept
 * in code93tDescription is never replaced, while the base content is overwritten with the
 * assembled string on each encode. _enableCS chooses whether the caption passes through
 * ReplacePlaceholders.
 */
using System;
using System.Linq;
using System.Text;
using Neodynamic.WinRT.Barcode;

internal sealed class DirectPrefixedBarcode : Code39Barcode
{
    private bool _enableCS = true;
    private string code93tDescription = string.Empty;

    public DirectPrefixedBarcode()
    {
    }

    /// <summary>
    /// Hides Caption() and ShowText(bool), which on Code39Barcode mean the full-ASCII flag, and
    /// reuses those names for _enableCS.
    /// </summary>
    public new bool Caption()
    {
        return this._enableCS;
    }
    public new void ShowText(bool a)
    {
        this._enableCS = a;
    }

    public override string Content()
    {
        return base.Content();
    }

    public override void Content(string value)
    {
        // The check character is embedded before validation, so the three patterns below are
        // matched against the embedded form.
        this.code93tDescription = CheckCharCalculator2.EmbedCheckChar(value, ResourceStrings.GetString(1721520723));

        if (BarcodeBase.IsMatch(this.code93tDescription, ResourceStrings.GetString(1721526187)) || BarcodeBase.IsMatch(this.code93tDescription, ResourceStrings.GetString(1721525885)) || BarcodeBase.IsMatch(this.code93tDescription, ResourceStrings.GetString(1721525915)))
        {
            base.Content(this.code93tDescription);
        }
        else
        {
            throw new Exception(ResourceStrings.GetString(1721525525));
        }
    }

    protected override void ComputeCheckDigit()
    {
        // This turns off the modulus-43 symbol. base.ShowText(false) is Code39Barcode's setter, so
        // full-ASCII mode is also off and each assembled character is looked up in
        // CharacterEncodings directly.
        this.Inverted(false);
        base.ShowText(false);

        StringBuilder Code93Desc = new StringBuilder();
        Code93Desc.Append('+');

        if (this.code93tDescription.Contains(ResourceStrings.GetString(1721525552)))
        {
            int IsNationalIndex = this.code93tDescription.IndexOf(ResourceStrings.GetString(1721521068));
            string Code93PreDesc;
            string Code93PrePreDesc;

            if (IsNationalIndex == -1)
            {
                Code93PrePreDesc = this.code93tDescription;

            }
            else
            {
                Code93PrePreDesc = this.code93tDescription.Substring(IsNationalIndex + 1);
                Code93Desc.Append(this.code93tDescription.Substring(0, IsNationalIndex + 1));
            }

            // When the marker is present the text needs at least three '#'-separated fields, since
            // indices 1 and 2 are read without a length check; with fewer,
            // IndexOutOfRangeException is thrown.
            string[] Code93PreDescSeq = Code93PrePreDesc.Split(new char[] { '#' });

            Code93PreDesc = Code93PreDescSeq[0];

            if (Code93PreDesc != ResourceStrings.GetString(1721524079))
            {
                Code93Desc.Append(ResourceStrings.GetString(1721525544));
                // Length flag: a two-character first field adds '8' and any other length adds '9',
                // e.g. "12" gives "812" after the resource prefix.
                Code93Desc.Append(((Code93PreDesc.Length == 2) ? 8 : 9));
                Code93Desc.Append(Code93PreDesc);
            }

            string Code93PrePreDescPostPreFix = Code93PreDescSeq[1];

            if (Code93PrePreDescPostPreFix != ResourceStrings.GetString(1721524079))
            {
                if ((Code93PreDesc == ResourceStrings.GetString(1721524079)) && (!Code93PreDescSeq[2].StartsWith(ResourceStrings.GetString(1721519150))))
                {
                    Code93Desc.Append(ResourceStrings.GetString(1721525544));
                }

                Code93Desc.Append(Code93PrePreDescPostPreFix);
            }

            string Code93PrePreDescPostPostSulf = Code93PreDescSeq[2];

            if (Code93PrePreDescPostPostSulf.StartsWith(ResourceStrings.GetString(1721519150)))
            {
                // A third field that starts with the resource prefix contributes only its second
                // character, and only when it is exactly two characters long.
                if (Code93PrePreDescPostPostSulf.Length == 2)
                {
                    Code93Desc.Append(Code93PrePreDescPostPostSulf[1]);
                }
            }
            else
            {
                if ((Code93PreDesc == ResourceStrings.GetString(1721524079)) && (Code93PrePreDescPostPreFix == ResourceStrings.GetString(1721524079)))
                {
                    Code93Desc.Append('$');
                }

                Code93Desc.Append(Code93PrePreDescPostPostSulf);
            }
        }
        else
        {
            Code93Desc.Append(this.code93tDescription);
        }

        Code93Desc.Append(CheckCharCalculator2.ComputeCheckChar(Code93Desc.ToString()));

        // Calling the setter on base bypasses this class's Content(string), so the assembled
        // string is not embedded or validated again before base.ComputeCheckDigit encodes it.
        base.Content(Code93Desc.ToString());
        base.ComputeCheckDigit();

        if (this.ShowGuard())
        {
            if (this._enableCS)
            {
                ((BarcodeBase)this).Caption(CheckCharCalculator2.ReplacePlaceholders(base.Content()));
            }
            else
            {
                ((BarcodeBase)this).Caption(base.Content());
            }
        }
    }
}
