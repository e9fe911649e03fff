/*
 * PostalBarcode encodes digit content in pairs. A resource prefix may be placed in front of the
 * content, and a check character is added when Inverted() is true. Each pair of digits is then
 * written as alternating elements between a start pattern and a stop pattern, and the caption is
 * set.
 */
using System;

internal class PostalBarcode : DigitBarcodeBase
{
    public PostalBarcode()
    {
    }

    protected override void EncodeDigitPairs() { 
        // Whether the prefix is added depends on both the parity of the content length and whether
        // a check character follows. The prefix is written back into Content(), so the caption
        // shows it too.
        if (this.Content().Length % 2 == 0)
        {
            if (this.Inverted() == true)
            { 
                Content(ResourceStrings.GetString(1721524079) + Content());
            }
        }
        else
        { 
            if (this.Inverted() == false)
            { 
                Content(ResourceStrings.GetString(1721524079) + Content());
            }
        }

        char chCheckSum;
        string content;

        if (Inverted() == true)
        {
            try
            {
                // The first character of Caption() is used as the check character and is also
                // stored in Tag for the caption.
                chCheckSum = this.Caption().ToString()[0];
                content = Content() + chCheckSum;
                this.Tag(chCheckSum);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        else
        {
            content = Content();
        }

        AppendPattern(ResourceStrings.GetString(1721526634), ResourceStrings.GetString(1721521595));
        // The loop reads content[i + 1], so an odd total length throws IndexOutOfRangeException.
        // The five elements of each pair's two digit patterns are interleaved, and every pattern
        // needs at least five characters.
        for (int i = 0; i < content.Length; i+=2)
        {
            String odd = digitPatterns[content[i]];
            String even = digitPatterns[content[i + 1]];
            for (int j = 0; j < 5; j++)
            {
                AppendPattern(odd[j].ToString(), ResourceStrings.GetString(1721519637));
                AppendPattern(even[j].ToString(), ResourceStrings.GetString(1721526631));
            }
        }

        AppendPattern(ResourceStrings.GetString(1721526559), ResourceStrings.GetString(1721521537));

        if (ShowGuard()) {
            if (this.Inverted() == true && this.ShowDigits() == true) {
                Caption(Content() + Tag().ToString());
            } else {
                Caption(Content());
            }

        }

    }
}
