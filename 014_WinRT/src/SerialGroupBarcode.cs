/*
 * Builds a barcode from the digits of a pattern-checked value: non-digit characters are dropped
 * and the digits are split after the twentieth. CheckCharCalculator.EncodeBarcode turns the two
 * parts into a string whose characters are appended one by one. The human-readable text is
 * regrouped from the full content, not from the digit-only copy.
 */
using Neodynamic.WinRT;
using System;
using System.Linq;
using System.Text;



internal sealed class SerialGroupBarcode : BarcodeBase
{
    public SerialGroupBarcode()
    {
    }

    private static string Pattern = ResourceStrings.GetString(1721529005);

    internal override void Build()
    {

        if (Content() == null && Content().Length == 0)
        {
            throw new System.ArgumentException(ResourceStrings.GetString(1721518272));
        }

        if (!BarcodeBase.IsMatch(Content(), Pattern))
        {
            throw new System.ArgumentException(ResourceStrings.GetString(1721518253));
        }

        base.Build();
        BuildSymbol();
    }

    protected void BuildSymbol()
    {
        int i;
        System.Text.StringBuilder AuxData = new System.Text.StringBuilder();

        for (i = 0; i < Content().Length; i++)
        {
            if (UnitConverter.IsDigitCharacter(Content()[i]))
            {
                AuxData.Append(Content()[i]);
            }
        }

        string Data = AuxData.ToString();
        // Fewer than 20 digits makes Substring throw; the second part may be empty.
        string FirstPart = Data.Substring(0, 20);
        string SecondPart = Data.Substring(20);
        string StrData = CheckCharCalculator.EncodeBarcode(FirstPart, SecondPart);

        // A null result from EncodeBarcode appends nothing.
        if (StrData != null)
        {
            for (i = 0; i < StrData.Length; i++)
            {
                this.AppendControl(StrData[i]);
            }
        }

        if (ShowGuard())
        {
            String AltText;
            // The first four groups cover content positions 0 to 20 in widths 2, 3, 6 and 9;
            // lengths 25, 29 and 31 add one, two or three more groups of 5, 4 and 2, and any other
            // length keeps just the four.
            AltText = Content().Substring(0, 2) + ResourceStrings.GetString(1721519969) + Content().Substring(2, 3) + ResourceStrings.GetString(1721519969) + Content().Substring(5, 6) + ResourceStrings.GetString(1721519969) + Content().Substring(11, 9);

            if (Content().Length == 25)
            {
                AltText += ResourceStrings.GetString(1721519969) + Content().Substring(20, 5);
            }
            else if (Content().Length == 29)
            {
                AltText += ResourceStrings.GetString(1721519969) + Content().Substring(20, 5) + ResourceStrings.GetString(1721519969) + Content().Substring(25, 4);
            }
            else if (Content().Length == 31)
            {
                AltText += ResourceStrings.GetString(1721519969) + Content().Substring(20, 5) + ResourceStrings.GetString(1721519969) + Content().Substring(25, 4) + ResourceStrings.GetString(1721519969) + Content().Substring(29, 2);
            }

            this.Caption(AltText);
        }
    }
}
