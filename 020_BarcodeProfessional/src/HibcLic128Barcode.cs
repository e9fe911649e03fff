/*
 * Encodes HIBC LIC data as Code 128. SetValueText strips a prefix, checks the data against three
 * patterns and keeps it in `data`. DrawBars rebuilds the encoded string from `data` each time: a
 * leading '+', the parsed fields and a computed check character. It hands that string to the base
 * drawing and afterwards sets the text shown under the bars.
 */
using System;
using System.Text;
using Neodynamic.WebControls.BarcodeProfessional;

internal sealed class HibcLic128Barcode : Code128Barcode
{
    /// <summary>
    /// Holds the stripped input. DrawBars overwrites the base value, so it rebuilds from this field
    /// and not from GetValueText.
    /// </summary>
    string data = String.Empty;
    /// <summary>
    /// Read and written through the UseCheckCharacter accessors, but only used to pick
    /// FormatReadable for the display text.
    /// </summary>
    bool showText = true;

    public HibcLic128Barcode() : base() { }

    public bool GetUseCheckCharacter()
    {
        return this.showText;
    }

    public void SetUseCheckCharacter(bool value)
    {
        this.showText = value;
    }

    public override string GetValueText()
    {
        return base.GetValueText();
    }

    public override void SetValueText(string value)
    {
        data = TextHelper.StripPrefix(value, ResourceStrings.GetString(-1988560764));

        // Input is accepted if it matches any one of the three patterns; anything else throws
        // 11000.
        if (IsMatchPattern(data, ResourceStrings.GetString(-1988569356)
            ) || IsMatchPattern(data, ResourceStrings.GetString(-1988569430)
            ) || IsMatchPattern(data, ResourceStrings.GetString(-1988569660)
            ))
        {
            base.SetValueText(data);
        }
        else
        {
            throw new BarcodeException(11000);
        }
    }

    protected override void DrawBars()
    {
        SetIsDrawn(true);

        StringBuilder sb = new StringBuilder();
        sb.Append('+');


        //check separators
        if (data.Contains(ResourceStrings.GetString(-1988569848)))
        {

            int locGS = data.IndexOf(ResourceStrings.GetString(-1988560747));
            string addData;

            // The header up to and including the separator is copied as it is and only the
            // remainder is parsed. If the separator is missing or is the last character, the whole
            // data is parsed.
            if (locGS >= 0 && (locGS != data.Length - 1))
            {
                addData = data.Substring(locGS + 1);
                sb.Append(data, 0, locGS + 1);  //append header data
            }
            else
                addData = data;

            // Fields 0, 1 and 2 are read below, so the parsed part must hold at least two '#'
            // characters.
            string[] addDataArr = addData.Split('#');

            //Check Domestic Post Code

            string domesticLocation = addDataArr[0];
            string internationalLocation = addDataArr[1];

            if (domesticLocation != String.Empty)
            {
                sb.Append(ResourceStrings.GetString(-1988569840));
                // A two-character domestic field gets the digit 8 before it and any other length
                // gets 9; for example "AB" becomes the resource string + "8AB".
                sb.Append((domesticLocation.Length == 2 ? 8 : 9).ToString());
                sb.Append(domesticLocation);
            }

            if (internationalLocation != String.Empty)
            {
                //append separator first, if there is no domestic postal code
                if (domesticLocation == String.Empty && !addDataArr[2].StartsWith(ResourceStrings.GetString(-1988565981)))
                    sb.Append(ResourceStrings.GetString(-1988569840));

                sb.Append(internationalLocation);
            }

            //Subsidiary information
            string postIdMailSpe = addDataArr[2];
            string removedInfo = String.Empty;

            //postal id/Mail sorting specific Info
            if (postIdMailSpe.IndexOf('/') > 0)
            {
                removedInfo = postIdMailSpe.Substring(postIdMailSpe.IndexOf('/'));
                postIdMailSpe = postIdMailSpe.Substring(0, postIdMailSpe.IndexOf('/'));
            }

            if (postIdMailSpe.StartsWith(ResourceStrings.GetString(-1988565981)))
            {
                // Under this prefix, only a two-character value adds its second character; longer
                // values add nothing.
                if (postIdMailSpe.Length == 2)
                    sb.Append(postIdMailSpe[1]); //postal id direct append
            }
            else
            {
                //Check if using ECI Character, set switching code
                if (domesticLocation == String.Empty && internationalLocation == String.Empty)
                {
                    sb.Append('$');

                    if (postIdMailSpe.StartsWith(ResourceStrings.GetString(-1988569831)))
                    {
                        sb.Append('+');
                    }
                }
                else if (postIdMailSpe.StartsWith(ResourceStrings.GetString(-1988569831)))
                {
                    // If the searched string is absent, LastIndexOf gives -1, so '#' is inserted
                    // at index 0.
                    sb.Insert(sb.ToString().LastIndexOf(ResourceStrings.GetString(-1988560693)) + 1,
                        "#"); //International 3 format uses # as a fill character
                }

                //Appent mail sorting specific & Post Id (check for ECI)
                if (postIdMailSpe.StartsWith(ResourceStrings.GetString(-1988569831)))
                {
                    TextAppender.AppendSubstring(sb, postIdMailSpe, 2);
                }
                else
                {
                    sb.Append(postIdMailSpe);
                }
            }

            //Append Removed information if any
            sb.Append(removedInfo);
        }
        else
        {
            sb.Append(data);
        }

        // The check character covers everything built so far, including '+' and any copied header.
        sb.Append(TextHelper.ComputeCheckCharacter(sb.ToString()));

        //Set data to encode
        base.SetValueText(sb.ToString());

        base.DrawBars();

        if (GetShowChecksum())
        {
            // The value is wrapped only after base.DrawBars, so the bars encode the unwrapped
            // string.
            base.SetValueText(ResourceStrings.GetString(-1988561258)
                + base.GetValueText() + ResourceStrings.GetString(-1988561258));


            //if ShowText
            if (showText)
                SetCustomText(TextHelper.FormatReadable(base.GetValueText()));
            else
                SetCustomText(base.GetValueText());
        }
    }

}
