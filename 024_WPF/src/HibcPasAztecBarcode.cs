/*
 * Wraps the Aztec encoder for a text that gets a check digit and is accepted only if it matches
 * one of four patterns. When the symbol is drawn, DrawModules rebuilds the encoded text as a
 * cached prefix, the stored data and a computed check character. It can wrap that text in add-on
 * delimiters with FNC1 enabled, and can set a caption from it.
 */
using System.Text;
using Neodynamic.WPF;

internal sealed class HibcPasAztecBarcode : AztecEncoder
{
    bool showAddOn;
    bool encodeText = true;

    private string data = string.Empty;

    public bool EncodeText()
    {
        return encodeText;
    }

    public void SetEncodeText(bool value)
    {
        encodeText = value;
    }

    public bool ShowAddOn()
    {
        return showAddOn;
    }

    public void SetShowAddOn(bool value)
    {
        showAddOn = value;
    }


    public override string GetText()
    {            
        return base.GetText();
    }


    public override void SetText(string value)
    {
        // The check digit is applied once here and the result is kept in data, which DrawModules
        // reuses on every draw.
        data = Code39Helper.ApplyCheckDigit(value, StringTable.GetCachedString(-809528211));


        if (MatchesPattern(data, StringTable.GetCachedString(-809528204)) || MatchesPattern(data, StringTable.GetCachedString(-809528084)) || MatchesPattern(data, StringTable.GetCachedString(-809528183)) || MatchesPattern(data, StringTable.GetCachedString(-809506011)))
        {
            base.SetText(data);
        }
        else
            throw new BarcodeException(BarcodeExceptionMessages.InvalidBarcodeValue);
    }

    protected override void DrawModules()
    {
        StringBuilder textData = new StringBuilder(StringTable.GetCachedString(-809528211));
        textData.Append(data); 
        textData.Append(Code39Helper.ComputeCheckChar(textData.ToString()));

        // This overwrites the base text on each draw, so after drawing, base.GetText returns the
        // composed string, not the value passed to SetText.
        base.SetText(textData.ToString());


        if (ShowAddOn())
        {
            string extCodeDelimiter = StringTable.GetCachedString(-809527892);

            string extCodeIndF = StringTable.GetCachedString(-809527932);

            base.SetText(StringTable.GetCachedString(-809527920) + extCodeDelimiter + StringTable.GetCachedString(-809527906) + StringTable.GetCachedString(-809527880) + base.GetText() + extCodeDelimiter + extCodeIndF);

            // FNC1 is enabled only on the add-on path, and it stays enabled for later draws.
            SetFnc1Enabled(true);
        }

        base.DrawModules();

        if (GetRightAligned())
        {
            // The caption is built from the text after drawing, wrapped in the same cached string
            // on both sides; it is normalized only when EncodeText is true.
            base.SetText(StringTable.GetCachedString(-809519664) + base.GetText() + StringTable.GetCachedString(-809519664));
            if (EncodeText())
                SetCaption(Code39Helper.NormalizeInput(base.GetText()));
            else SetCaption(base.GetText());
        }
        
    }       
}
