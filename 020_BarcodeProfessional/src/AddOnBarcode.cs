/*
 * Validates the value text and rebuilds it into the form that the base class encodes. SetValueText
 * strips a resource-string prefix, accepts the result only if it matches one of four patterns, and
 * keeps it in addOnData. Encode then builds prefix + addOnData + check character. When add-on
 * display is on, it wraps that text with more resource strings and turns on tilde processing. It
 * then runs the base encoding. When checksum display is on, it wraps the value once more and sets
 * the custom text. SetValueText must run before Encode, or Encode works on empty data.
 */
using Neodynamic.WebControls.BarcodeProfessional;

internal sealed class AddOnBarcode : BarcodeBase
{
    private bool showAddOn;
    private bool showText = true;
    private string addOnData = string.Empty;

    public AddOnBarcode()
    {
    }

    public bool GetShowText()
    {
        AddOnBarcode barcode = this;
        return barcode.showText;
    }

    public void SetShowText(bool value)
    {
        showText = value;
    }

    public bool GetShowAddOn()
    {
        AddOnBarcode barcode = this;
        return barcode.showAddOn;
    }

    public void SetShowAddOn(bool value)
    {
        showAddOn = value;
    }

    public override string GetValueText()
    {
        return base.GetValueText();
    }

    public override void SetValueText(string value)
    {
        //checking if value is in valid format, otherwise raising exception
        string checkedData = TextHelper.StripPrefix(value, ResourceStrings.GetString(2108198054));
        // The stripped text is what gets tested and stored, so Encode can prepend the same
        // resource string without adding it twice.
        if (BarcodeSymbology.IsMatchPattern(checkedData, ResourceStrings.GetString(2108198063)) || 
                BarcodeSymbology.IsMatchPattern(checkedData, ResourceStrings.GetString(2108197671)) || 
                BarcodeSymbology.IsMatchPattern(checkedData, ResourceStrings.GetString(2108197698)) || 
                BarcodeSymbology.IsMatchPattern(checkedData, ResourceStrings.GetString(2108197790)))
        {
            addOnData = checkedData;
            base.SetValueText( addOnData );
            return ;

        }
        else
        {
            // Code 11000 is the same code MsiBarcode raises for a value that fails its pattern.
            throw new BarcodeException(11000);
        }
    }

    protected override void Encode()
    {
        var builder = new System.Text.StringBuilder(ResourceStrings.GetString(2108198054));

        builder.Append( addOnData );

        // The check character covers the prefix as well as the data, because it is computed from
        // the builder's full text.
        builder.Append( TextHelper.ComputeCheckCharacter( builder.ToString() ));

        // This calls base.SetValueText rather than the override, so the rebuilt text is not
        // validated again and addOnData keeps the stripped data.
        base.SetValueText(builder.ToString() );

        if (GetShowAddOn())
        {
            string separator = ResourceStrings.GetString(2108197999); 

            string suffix = ResourceStrings.GetString(2108197959);

            // base.GetValueText() is read before the write, so the wrapped string contains the
            // checksummed value built above.
            base.SetValueText(ResourceStrings.GetString(2108197971) + separator + ResourceStrings.GetString(2108197981) + ResourceStrings.GetString(2108198011) + base.GetValueText() + separator + suffix);

            SetProcessTilde(true);
        }


        base.Encode();


        if (GetShowChecksum())
        {
            // This runs after base.Encode, so the wrapping added here only affects the value text
            // and custom text set from now on.
            base.SetValueText(ResourceStrings.GetString(2108216948) + base.GetValueText() + ResourceStrings.GetString(2108216948));
            // showText picks whether the displayed text goes through TextHelper.FormatReadable or is the raw
            // content.
            if(showText)
                SetCustomText( TextHelper.FormatReadable(base.GetValueText()));
            else
                SetCustomText(base.GetValueText());
        }
    }

}
