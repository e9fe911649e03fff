/*
 * Text barcode that accepts a '#'-separated description and embeds a check character in it. In
 * EncodeBars it assembles a '+'-prefixed string closed by a computed check character, which
 * becomes the base content before the base encoding runs. The input stays in zone2, so each encode
 * starts again from it. With ShowGuard() on, the content is then wrapped in a resource string and
 * captioned, through ReplacePlaceholders when _enableCS is set.
 */
using System;
using System.Linq;
using System.Text;
using Neodynamic.WinRT.Barcode;

internal sealed class PrefixedBarcode : TextBarcodeBase
{
    private bool _enableCS = true;
    private string zone2 = string.Empty;

    public PrefixedBarcode()
    {
    }

    /// <summary>
    /// Reads _enableCS, which is true by default and chooses the caption form; SetEncodedOutput
    /// writes it.
    /// </summary>
    public bool GetEncodedOutput()
    {
        return this._enableCS;
    }

    public void SetEncodedOutput(bool a)
    {
        this._enableCS = a;
    }

    public override string Content()
    {
        return base.Content();
    }

    public override void Content(string a)
    {
        // Embedding comes first, the three patterns are matched against the embedded text, and
        // zone2 keeps that text for EncodeBars.
        this.zone2 = CheckCharCalculator2.EmbedCheckChar(a, ResourceStrings.GetString(1721520723));

        if (BarcodeBase.IsMatch(this.zone2, ResourceStrings.GetString(1721526187)) || BarcodeBase.IsMatch(this.zone2, ResourceStrings.GetString(1721525885)) || BarcodeBase.IsMatch(this.zone2, ResourceStrings.GetString(1721525915)))
        {
            base.Content(this.zone2);
        }
        else
        {
            throw new Exception(ResourceStrings.GetString(1721525525));
        }
    }

    protected override void EncodeBars()
    {
        // Set on every encode, overriding any earlier Inverted(false).
        this.Inverted(true);

        StringBuilder Code93Desc = new StringBuilder();
        Code93Desc.Append('+');

        if (this.zone2.Contains(ResourceStrings.GetString(1721525552)))
        {
            int IsNationalIndex = this.zone2.IndexOf(ResourceStrings.GetString(1721521068));
            string Code93PreDesc;
            string Code93PrePreDesc;

            if (IsNationalIndex == -1)
            {
                Code93PrePreDesc = this.zone2;
            }
            else
            {
                Code93PrePreDesc = this.zone2.Substring(IsNationalIndex + 1);
                Code93Desc.Append(this.zone2.Substring(0, IsNationalIndex + 1));
            }

            // At least three '#'-separated fields are needed when the marker is present, since
            // fields 1 and 2 are read directly.
            string[] Code93PreDescSeq = Code93PrePreDesc.Split(new char[] { '#' });

            Code93PreDesc = Code93PreDescSeq[0];

            if (Code93PreDesc != ResourceStrings.GetString(1721524079))
            {
                Code93Desc.Append(ResourceStrings.GetString(1721525544));
                // A two-character first field is flagged with '8' and any other length with '9'.
                Code93Desc.Append((Code93PreDesc.Length == 2 ? 8 : 9));
                Code93Desc.Append(Code93PreDesc);
            }

            string Code93PrePreDescPostPreFix = Code93PreDescSeq[1];

            if (Code93PrePreDescPostPreFix != ResourceStrings.GetString(1721524079))
            {
                if (Code93PreDesc == ResourceStrings.GetString(1721524079) && !Code93PreDescSeq[2].StartsWith(ResourceStrings.GetString(1721519150)))
                {
                    Code93Desc.Append(ResourceStrings.GetString(1721525544));
                }

                Code93Desc.Append(Code93PrePreDescPostPreFix);
            }

            string Code93PrePreDescPostPostSulf = Code93PreDescSeq[2];

            if (Code93PrePreDescPostPostSulf.StartsWith(ResourceStrings.GetString(1721519150)))
            {
                if (Code93PrePreDescPostPostSulf.Length == 2)
                {
                    Code93Desc.Append(Code93PrePreDescPostPostSulf[1]);
                }
            }
            else
            {
                // When both leading fields equal the resource value, '$' goes before the final
                // field.
                if (Code93PreDesc == ResourceStrings.GetString(1721524079) && Code93PrePreDescPostPreFix == ResourceStrings.GetString(1721524079))
                {
                    Code93Desc.Append('$');
                }

                Code93Desc.Append(Code93PrePreDescPostPostSulf);
            }
        }
        else
        {
            Code93Desc.Append(this.zone2);
        }

        Code93Desc.Append(CheckCharCalculator2.ComputeCheckChar(Code93Desc.ToString()));

        // Calling the setter on base skips this class's Content(string), so the assembled text is
        // not embedded or checked again.
        base.Content(Code93Desc.ToString());

        base.EncodeBars();
        if (this.ShowGuard())
        {
            // The wrapping happens after base.EncodeBars has run.
            base.Content(ResourceStrings.GetString(1721517254) + base.Content() + ResourceStrings.GetString(1721517254));
            if (this._enableCS)
            {
                this.Caption(CheckCharCalculator2.ReplacePlaceholders(base.Content()));
            }
            else
            {
                this.Caption(base.Content());
            }
        }
    }
}
