/*
 * Builds the Code 39 string from user data on top of Code39Encoder. SetBarcodeData inserts a check
 * character, stores the result in the data field and passes it to the base only if it matches one
 * of three patterns; otherwise it throws BarcodeException 11000. InitTechFist later rebuilds the
 * encoded string from that field. It starts with '+', rewrites '#'-separated tag data into start
 * and end markers plus content, then appends a computed check character. It stores the result in
 * the base, runs the base initialization and sets the caption. SetBarcodeData therefore has to run
 * before InitTechFist.
 */
using System.Text;
using Neodynamic.SDK.Printing;

internal sealed class EncodedBarcode : Code39Encoder
{
    /// <summary>
    /// Affects only the caption format at the end of InitTechFist, and only while GetUseChecksum is
    /// true.
    /// </summary>
    bool useCheckDigit = true;

    string data = string.Empty;

    public bool GetUseCheckDigit()
    {
        return useCheckDigit;
    }

    public void SetUseCheckDigit(bool value)
    {
        useCheckDigit = value;
    }

    public override string GetBarcodeData()
    {
        return base.GetBarcodeData();
    }

    public override void SetBarcodeData(string value)
    {
        data = Code39Utilities.InsertCheckChar(value, ResourceStrings2.GetString(1460769891));

        // Matching any one of the three patterns is enough.
        if (BarcodeSymbology2.IsMatchPattern(data, ResourceStrings2.GetString(1460786596)) ||
            BarcodeSymbology2.IsMatchPattern(data, ResourceStrings2.GetString(1460786578)) ||
            BarcodeSymbology2.IsMatchPattern(data, ResourceStrings2.GetString(1460786420)))
            base.SetBarcodeData(data);
        else
            throw new BarcodeException(11000);
    }

    protected override void InitTechFist()
    {
        SetShowLabel(false);
        SetUsingElementTable(false);

        var s = new StringBuilder();
        s.Append('+');

        //If there are Beginning/Ending tags for Start or End operators, we need to handle it here
        if (data.Contains(ResourceStrings2.GetString(1460786224)))
        {
            var pos = data.IndexOf(ResourceStrings2.GetString(1460778342));
            string[] subdata;

            //separates left data (tags) and right data (content)
            string strDataTags;
            // If the separator is missing or is the last character, all of the data is treated as
            // tags. Otherwise the text up to and including the separator is copied as it stands
            // and the rest is split.
            if (pos == -1 || pos == data.Length - 1)
                strDataTags = data;
            else
            {
                strDataTags = data.Substring(pos + 1);
                s.Append(data, 0, pos + 1);
            }

            // Fields 0, 1 and 2 are read below, so tagged data needs at least three '#'-separated
            // fields or indexing throws.
            subdata = strDataTags.Split(['#']);
            //process Starting
            var startingTag = subdata[0];
            if (startingTag != ResourceStrings2.GetString(1460767125))
            {
                s.Append(ResourceStrings2.GetString(1460786232));
                // Before the starting tag, the digit 8 is written for a two-character tag and 9
                // for any other length.
                if (startingTag.Length == 2)
                    s.Append(8);
                else
                    s.Append(9);
                s.Append(startingTag);
            }

            //process Ending
            var endingTag = subdata[1];
            if (endingTag != ResourceStrings2.GetString(1460767125))
            {
                if (startingTag == ResourceStrings2.GetString(1460767125) && !subdata[2].StartsWith(ResourceStrings2.GetString(1460769947)))
                    s.Append(ResourceStrings2.GetString(1460786232));

                s.Append(endingTag);
            }

            //data in 3th element of array, process it
            var codeType = subdata[2];
            var tag = string.Empty;

            // Only a '/' after the first character splits: "AB/CD" gives codeType "AB" and tag
            // "/CD".
            var tagPos = codeType.IndexOf('/');
            //check if there is an Ending Tag
            if (tagPos > 0)
            {
                tag = codeType.Substring(tagPos);
                codeType = codeType.Substring(0, tagPos);
            }

            if (codeType.StartsWith(ResourceStrings2.GetString(1460769947)))
            {
                // With this prefix, only a two-character value adds anything, its second
                // character; longer values add nothing.
                if (codeType.Length == 2)
                    s.Append(codeType[1]);
            }
            else
            {
                if (startingTag == ResourceStrings2.GetString(1460767125) && endingTag == ResourceStrings2.GetString(1460767125))
                {
                    s.Append('$');
                    if (codeType.StartsWith(ResourceStrings2.GetString(1460786177)))
                        s.Append('+');
                }
                else if (codeType.StartsWith(ResourceStrings2.GetString(1460786177)))
                {
                    // If the searched text is absent, LastIndexOf returns −1 and the insert lands
                    // at index 0.
                    s.Insert(s.ToString().LastIndexOf(ResourceStrings2.GetString(1460778460)) + 1, ResourceStrings2.GetString(1460769891));
                }

                if (codeType.StartsWith(ResourceStrings2.GetString(1460786177)))
                    StringBuilderHelper.AppendFromIndex(s, codeType, 2);
                else
                    s.Append(codeType);
            }

            s.Append(tag);
        }
        else
            s.Append(data);

        //Append validation Check Digit character
        s.Append(Code39Utilities.ComputeCheckChar(s.ToString()));

        // Replaces the value SetBarcodeData stored with the rebuilt string.
        base.SetBarcodeData(s.ToString());

        base.InitTechFist();

        // The caption is set only when checksums are on; useCheckDigit chooses the display form
        // over the raw encoded data.
        if (GetUseChecksum())
            if (useCheckDigit)
                SetCaption(Code39Utilities.ToDisplayText(base.GetBarcodeData()));
            else
                SetCaption(base.GetBarcodeData());
    }
}
