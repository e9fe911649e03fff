/*
 * Validates, check-digits and prefixes the text of a Code128 symbol according to a selectable
 * format. SetValue checks the text against the pattern for the current format and stores it.
 * Commit later computes a mod-37 check character when that format calls for one, passes the
 * prefixed text to the base symbol and builds the caption. Format-dependent data sits in three
 * parallel static arrays indexed by the integer value of the format, so the format should be set
 * before SetValue and Commit are called.
 */
using System;

internal sealed class CheckDigitEntry : Code128Symbol
{
    public FormatKind GetFormat()
    {
        return format;
    }

    public void SetFormat(FormatKind value)
    {
        format = value;
    }

    /// <summary>
    /// True where that format gets a computed check character; Commit reads it both to compute the
    /// character and to pick the caption layout.
    /// </summary>
    internal static bool[] CheckDigitFlags = new bool[] { true, false, false, false, false, false, false, false, false, false, true, true, true, true, true, true, false, false, true, false, false, false, false, false, false, false, true, false, false, false, false, false, false, false };

    /// <summary>
    /// Prefixes prepended to the value, one for each format.
    /// </summary>
    internal static string[] Prefixes = new string[] { StringTable.buo(-1373940905), StringTable.buo(-1373940897), StringTable.buo(-1373940924), StringTable.buo(-1373940915), StringTable.buo(-1373940870), StringTable.buo(-1373940893), StringTable.buo(-1373940888), StringTable.buo(-1373940975), StringTable.buo(-1373940962), StringTable.buo(-1373940985), StringTable.buo(-1373940980), StringTable.buo(-1373940939), StringTable.buo(-1373940958), StringTable.buo(-1373940949), StringTable.buo(-1373941552), StringTable.buo(-1373941543), StringTable.buo(-1373941562), StringTable.buo(-1373941553), StringTable.buo(-1373941516), StringTable.buo(-1373941507), StringTable.buo(-1373941526), StringTable.buo(-1373934500), StringTable.buo(-1373941613), StringTable.buo(-1373941608), StringTable.buo(-1373941631), StringTable.buo(-1373941618), StringTable.buo(-1373941577), StringTable.buo(-1373941572), StringTable.buo(-1373934248), StringTable.buo(-1373934217), StringTable.buo(-1373941595), StringTable.buo(-1373941678), StringTable.buo(-1373934258), StringTable.buo(-1373941669) };

    internal static string[] ValidPatterns = new string[] { StringTable.buo(-1373941696), StringTable.buo(-1373941734), StringTable.buo(-1373941709), StringTable.buo(-1373941312), StringTable.buo(-1373941262), StringTable.buo(-1373941312), StringTable.buo(-1373941262), StringTable.buo(-1373941312), StringTable.buo(-1373941262), StringTable.buo(-1373941251), StringTable.buo(-1373941359), StringTable.buo(-1373941359), StringTable.buo(-1373941359), StringTable.buo(-1373941359), StringTable.buo(-1373941359), StringTable.buo(-1373941359), StringTable.buo(-1373941376), StringTable.buo(-1373941319), StringTable.buo(-1373941336), StringTable.buo(-1373941406), StringTable.buo(-1373941470), StringTable.buo(-1373942080), StringTable.buo(-1373942024), StringTable.buo(-1373941262), StringTable.buo(-1373942038), StringTable.buo(-1373941312), StringTable.buo(-1373941359), StringTable.buo(-1373942144), StringTable.buo(-1373942182), StringTable.buo(-1373942195), StringTable.buo(-1373942172), StringTable.buo(-1373942249), StringTable.buo(-1373942261), StringTable.buo(-1373941818) };

    /// <summary>
    /// Constructor. Creates a new instance of the CheckDigitEntry object.
    /// </summary>
    public CheckDigitEntry() : base() { }

    /// <summary>
    /// Picks one character of the chars table from a running mod-37 sum over orig's digits and
    /// uppercase letters, which count 0 to 9 and 10 to 35; all other characters are skipped.
    /// </summary>
    internal static string ComputeCheckDigit(string orig)
    {
        String chars = StringTable.buo(-1373941886);
        int t = 0;
        int oddc = 0, i;

        bool ch, lt;
        int at = 0;
        for (i = 0; i < orig.Length; i++)
        {
            // The cast keeps only the char's low byte, so a character above 255 is judged by that
            // byte.
            at = (byte)orig[i];

            ch = ((at >= 48) && (at <= 57));
            lt = ((at >= 65) && (at <= 90));
            if ((ch || lt))
            {
                if (ch)
                {
                    t = at - 48;
                }
                else
                {
                    t = at - 65 + 10;
                }
                // Doubling after each addition weights earlier characters more: "1" gives (0 + 1)
                // * 2 % 37 = 2, and "A" gives 20.
                oddc = (oddc + t) * 2 % 37;
            }
        }
        // oddc lies in 0 to 36, so pos does too: "1" gives (38 - 2) % 37 = 36, "A" gives 18, and
        // input with no digits or letters gives 1.
        int pos = ((38 - oddc) % 37);
        return chars[pos].ToString();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override String GetCode()
    {
        return base.GetCode();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetValue(String text)
    {
        int whichModel = (int)format;
        // Failing text throws error 11000 and leaves the stored value unchanged; accepted text is
        // stored without the prefix, which Commit adds.
        if (BarcodeBase3.MatchesPattern(text, ValidPatterns[whichModel]))
        {
            value = text;
            base.SetValue(text);
        }
        else
        {
            throw new BarcodeException(11000);
        }
    }

    protected override void Commit()
    {
        int whichModel = (int)format;
        if (CheckDigitFlags[whichModel])
        {
            String textForChecksum = value;
            // Format 0 leaves its last two characters out of the check calculation, so its value
            // needs at least two characters or Substring throws.
            if (whichModel == 0)
            {
                textForChecksum = value.Substring(0, value.Length - 2);
            }
            checkDigit = ComputeCheckDigit(textForChecksum);
        }

        // Replaces the unprefixed text that SetValue gave the base, before the base commits.
        base.SetValue(Prefixes[whichModel] + value);

        base.Commit();
        if (GetShowCaption())
        {
            String template = StringTable.buo(-1373941842);
            if (whichModel == 0)
            {
                template = StringTable.buo(-1373941932);
                // The check character is appended and the result cut into pieces of 5, 2, 6, 2 and
                // 1, so value needs at least 15 characters; with exactly 15, the check comes from
                // the first 13 and forms the last piece.
                String upca = value + checkDigit;
                SetHumanReadableText(string.Format(template, new object[] { upca.Substring(0, 5), upca.Substring(5, 2), upca.Substring(7, 6), upca.Substring(13, 2), upca.Substring(15, 1) }));
            }
            else if (CheckDigitFlags[whichModel])
            {
                template = StringTable.buo(-1373941901);
                SetHumanReadableText(string.Format(template, new object[] { value, checkDigit }));
            }
            else
            {
                SetHumanReadableText(string.Format(template, (value + checkDigit)));
            }
        }
    }

    /// <summary>
    /// Fields
    /// </summary>
    private String checkDigit = string.Empty;
    private String value = string.Empty;
    private FormatKind format;
}
