/*
 * Accepts a value of at least 28 characters and encodes it with automatic Code 128 subset
 * selection. The first character must fall in the 32–127 range and the rest must match a pattern.
 * When guards are shown, the label drops the first character, groups the rest with spaces and ends
 * with a check character computed over those same characters.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Drawing.Design;
using Neodynamic.WinControls.BarcodeProfessional;

internal sealed class Code128Barcode : Code128Encoder
{
    private string _Data = string.Empty;

    public Code128Barcode()
        : base()
    {
        SetInverted(true);
        Subset(Code128.Auto);
    }

    public override string GetContent()
    {
        return base.GetContent();
    }

    public override void SetContent(string value)
    {
        if (value == null)
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        if (value.Length < 28)
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        if ((byte)value[0] < 32 || (byte)value[0] > 127)
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        if (!BarcodeBase.IsMatchPattern(value.Substring(1), ResourceStrings.GetString(-1988571171)))
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        _Data = value;
        base.SetContent(value);
    }

    /// <summary>
    /// Builds the barcode and its text with the check character
    /// </summary>
    protected override void RenderBars()
    {
        base.RenderBars();

        if (GetShowGuards())
        {
            int i, check;
            int modulus = 36;
            check = modulus;
            StringBuilder text;
            string alphabet = ResourceStrings.GetString(-1988571148);
            text = new StringBuilder();

            for (i = 1; i < _Data.Length; i++)
            {
                text.Append(_Data[i]);
                // Add the character's alphabet position, fold values above 36 down by 36, double,
                // then fold values of 37 or more down by 37. For example, check 36 plus index 5
                // gives 41, which folds to 5 and doubles to 10.
                check += alphabet.IndexOf(_Data[i]);
                if (check > modulus)
                    check -= modulus;
                check *= 2;
                if (check >= modulus + 1)
                    check -= modulus + 1;

                // A space follows the characters at these indexes, splitting the label into
                // groups.
                switch (i)
                {
                    case 4:
                    case 7:
                    case 11:
                    case 15:
                    case 19:
                    case 21:
                    case 24:
                    case 27:
                        text.Append(' ');
                        break;
                }
            }

            // Subtract from 37 and map 36 to 0, so a running value of 1 ends as alphabet[0].
            check = modulus + 1 - check;
            if (check == modulus)
                check = 0;

            text.Append(alphabet[check]);
            SetLabel(text.ToString());
        }
    }//End of RenderBars
}//End of Code128Barcode
