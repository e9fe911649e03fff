/*
 * Validates content with an appended check character, then at encode time rebuilds it as a
 * '+'-prefixed string. When a marker is present, the '#'-separated fields are reorganised. A check
 * character over the whole text ends the string. _IdentifierData keeps the validated value, so
 * each EncodeRows call starts over. With guards shown, the content is wrapped with a marker on
 * both sides and becomes the label, stripped of markers while _UseFNC1 (read and written by
 * Get/SetTransformEnabled) is set.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Drawing.Design;
using Neodynamic.WinControls.BarcodeProfessional;

internal sealed class HibcLicCodablockFBarcode : CodablockFBarcode
{
    private bool _UseFNC1 = true;
    private string _IdentifierData = string.Empty;

    public HibcLicCodablockFBarcode()
    {
    }

    public bool GetTransformEnabled()
    {
        return _UseFNC1;
    }

    public void SetTransformEnabled(bool value)
    {
        _UseFNC1 = value;
    }

    public override string GetContent()
    {
        return base.GetContent();
    }

    public override void SetContent(string value)
    {
        _IdentifierData = CheckCharCalculator.AppendCheckChar(value, ResourceStrings.GetString(-1988560764));
        if (!(BarcodeBase.IsMatchPattern(_IdentifierData, ResourceStrings.GetString(-1988569356))
            || BarcodeBase.IsMatchPattern(_IdentifierData, ResourceStrings.GetString(-1988569430))
            || BarcodeBase.IsMatchPattern(_IdentifierData, ResourceStrings.GetString(-1988569660))))
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        base.SetContent(_IdentifierData);
    }

    protected override void EncodeRows()
    {
        StringBuilder strCodeText = new StringBuilder();

        strCodeText.Append('+');

        if (_IdentifierData.Contains(ResourceStrings.GetString(-1988569848)))
        {
            int id1;
            string data, data1, data2;

            id1 = _IdentifierData.IndexOf(ResourceStrings.GetString(-1988560747));
            // If the separator is missing or is the last character, the whole value is treated as
            // field data. Otherwise everything up to and including it is copied to the output
            // first.
            if (id1 == -1 || id1 == _IdentifierData.Length - 1)
                data = _IdentifierData;
            else
            {
                data = _IdentifierData.Substring(id1+1);
                strCodeText.Append(_IdentifierData, 0, id1+1);
            }
            // Needs at least three '#'-separated fields, since AIs[2] is read below.
            string[] AIs = data.Split('#');
            data1 = AIs[0];

            if (data1 != ResourceStrings.GetString(-1988559624))
            {
                strCodeText.Append(ResourceStrings.GetString(-1988569840));
                // The digit records the first field's length: 2 characters gives 8, any other
                // length gives 9.
                strCodeText.Append(data1.Length == 2 ? 8 : 9);
                strCodeText.Append(data1);
            }
            
            data2 = AIs[1];

            if (data2 != ResourceStrings.GetString(-1988559624))
            {
                // The prefix goes before the second field only when the first field equalled the
                // compared string (so added no prefix) and the third field does not start with the
                // marker.
                if (data1 == ResourceStrings.GetString(-1988559624) && !AIs[2].StartsWith(ResourceStrings.GetString(-1988565981)))
                    strCodeText.Append(ResourceStrings.GetString(-1988569840));

                strCodeText.Append(data2);
            }

            data = AIs[2];

            string append = string.Empty;

            // The part from the first '/' is held back and appended after all fields; for example,
            // "AB/CD" keeps "AB" and appends "/CD" last. A '/' at index 0 does not split.
            if (data.IndexOf('/') > 0)
            {
                append = data.Substring(data.IndexOf('/'));
                data = data.Substring(0, data.IndexOf('/'));
            }

            if (data.StartsWith(ResourceStrings.GetString(-1988565981)))
            {
                // A field starting with the marker adds only its second character, and only when
                // it is exactly two characters long.
                if (data.Length == 2)
                    strCodeText.Append(data[1]);
                
            }
            else
            {
                if (data1 == ResourceStrings.GetString(-1988559624) && data2 == ResourceStrings.GetString(-1988559624))
                {
                    strCodeText.Append('$');
                    if (data.StartsWith(ResourceStrings.GetString(-1988569831)))
                        strCodeText.Append('+');
                }
                else
                {
                    if (data.StartsWith(ResourceStrings.GetString(-1988569831)))
                        strCodeText.Insert(strCodeText.ToString().LastIndexOf(ResourceStrings.GetString(-1988560693))+1, ResourceStrings.GetString(-1988560764));
                }

                if (data.StartsWith(ResourceStrings.GetString(-1988569831)))
                    TextHelper.AppendSegment(strCodeText, data, 2);
                else
                    strCodeText.Append(data);
            }

            strCodeText.Append(append);
        }
        else
            strCodeText.Append(_IdentifierData); //add the data to our string
        //Compute Check Digit
        strCodeText.Append(CheckCharCalculator.ComputeCheckChar(strCodeText.ToString()));
        base.SetContent(strCodeText.ToString());

        base.EncodeRows();


        if (GetShowGuards())
        {
            
            base.SetContent(ResourceStrings.GetString(-1988561258) +  base.GetContent() + ResourceStrings.GetString(-1988561258));
            if (_UseFNC1)
                SetLabel(CheckCharCalculator.StripMarkers(base.GetContent()));
            else
                SetLabel(base.GetContent());
            

        }


    } //End of EncodeRows

}//End of HibcLicCodablockFBarcode
