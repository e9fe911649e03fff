/*
 * Validates and formats text for four symbologies built on inherited encoders. Isbt128Barcode uses
 * its data-structure index to pick a prefix, pattern and check flag from Isbt128Barcode2. It
 * strips the prefix when text is set, parses a counted list of sub-structures for index 22, and
 * re-adds the prefix with a check character and caption at render time. Gs1128Barcode accepts text
 * matching one pattern, inserts a mod-11 digit into 12-character input and wraps its fields in
 * fixed separators. DanishPostal39Barcode appends a checksum and a fixed suffix after the base
 * reset. HumanReadableBarcode follows the same prefix-and-check-character flow as UpcABarcode,
 * with an optional wrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using Neodynamic.WPF;

#region ISBT 128 - BARCODE
/// <summary>
/// ISBT 128 Barcode
/// </summary>
internal sealed class Isbt128Barcode : DataMatrixBarcode2
{        
    /// <summary>
    /// Cast to int, this indexes Isbt128Barcode2.prefixes, patterns and requiresCheck. Index 0 and
    /// index 22 get special handling in both SetText and RenderModules.
    /// </summary>
    private Isbt128DataStructure _dataStructure;
    /// <summary>
    /// Set in RenderModules only when the current structure needs a check; otherwise it keeps its
    /// earlier value, which starts empty.
    /// </summary>
    private string checkCharacter = System.String.Empty;
    /// <summary>
    /// The accepted data, without prefix for ordinary structures and as the full input for index
    /// 22.
    /// </summary>
    private string _parsedData = string.Empty;

    public Isbt128Barcode()
    {
    }

    public Isbt128DataStructure GetSymbology()
    {
        return _dataStructure;
    }

    public void SetSymbology(Isbt128DataStructure value)
    {
        _dataStructure = value;
    }

    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {                
        int fidx = (int)_dataStructure;

        string data = Isbt128Barcode2.prefixes[fidx];

        string _data = null;
        // Input is accepted with or without the structure's prefix; only a leading copy is
        // removed.
        if (value.StartsWith(data))
            _data = value.Substring(data.Length);
        else
            _data = value;

        // For index 22, the first two characters give a segment count and characters 2 to 4 are
        // skipped. Character 5 must be '=' or '&' and opens a list split on both delimiters, whose
        // length must equal the count.
        if (fidx == 22)
        {
            int cnt = 0;
            try
            {
                // A non-numeric count or input shorter than two characters throws inside the try
                // and is swallowed, leaving cnt at 0, which the next check rejects.
                cnt = System.Int32.Parse(_data.Substring(0, 2));
            }
            catch (Exception) { }
            if (cnt <= 0)
                throw new BarcodeException(11000);

            ArrayList cads = new ArrayList();
            int ndx = 0;

            string _cads = _data.Substring(5);
            if (_cads[0] != '=' && _cads[0] != '&')
                throw new BarcodeException(11000);

            String[] pcads = _cads.Substring(1).Split('=');
            for (int i = 0; i < pcads.Length; i++)
            {
                cads.AddRange(pcads[i].Split('&'));
            }

            if (cads.Count != cnt)
                throw new BarcodeException(11000);

            ndx = -1;
            String scad = null;

            foreach (Object tt in cads)
            {
                // Each segment is located by its first occurrence in the list and must not sit at
                // position 0. Duplicate segments all resolve to the first match.
                ndx = _cads.IndexOf(tt.ToString());
                if (ndx < 1)
                    throw new BarcodeException(11000);

                // If the character at the match is in a fixed set, the whole segment is checked
                // against patterns[0]. Otherwise the delimiter plus the first character are looked
                // up as a prefix, and the rest of the segment is checked against that prefix's
                // pattern.
                if (StringTable.GetCachedString(-809504824).IndexOf(_cads[ndx]) >= 0)
                {
                    scad = tt.ToString();
                    ndx = 0;
                }
                else
                {
                    ndx = BarcodeSymbology.IndexOf3(Isbt128Barcode2.prefixes, _cads.Substring(ndx - 1, 2));
                    if (ndx < 1)
                        throw new BarcodeException(11000);

                    scad = tt.ToString().Substring(1);
                }

                if (!(BarcodeSymbology.MatchesPattern(scad, Isbt128Barcode2.patterns[ndx])))
                    throw new BarcodeException(11000);
            }

            //set the passed data as its has passed the validation process
            _parsedData = value;
            // The full value, prefix included, is stored for index 22, which is why RenderModules
            // does not add the prefix again for it.
            base.SetText(value);
            return;
        }

        if (BarcodeSymbology.MatchesPattern(_data, Isbt128Barcode2.patterns[fidx]))
        {
            _parsedData = _data;

            base.SetText(_data);
        }
        else
            throw new BarcodeException(11000);

    }
    
    protected override void RenderModules()
    {            
         
        //get the check character (if needed)
        //to be included in the human-readable text
        int dataStrIdx = (int)_dataStructure;
        if (Isbt128Barcode2.requiresCheck[dataStrIdx])
        {
            // For structure 0, the check is computed over all but the last two characters; other
            // structures use all of the data.
            string theData = (dataStrIdx == 0) ? _parsedData.Substring(0, _parsedData.Length - 2) : _parsedData;
            
            checkCharacter = Isbt128Barcode2.ComputeCheckCharacter(theData);                
        }

        ////Reconstruct the original _data with type header
        if (dataStrIdx == 22)
        {                
          base.SetText(_parsedData);
        }
        else
        {
          base.SetText(Isbt128Barcode2.prefixes[dataStrIdx] + _parsedData);
        }

        base.RenderModules();

        if (GetRightAligned())
        {
            string parenthesesFormat = StringTable.GetCachedString(-809504841);
            if (dataStrIdx == 0)
            {
                parenthesesFormat = StringTable.GetCachedString(-809504835);
                
                string uData = _parsedData + checkCharacter;

                // The caption uses offsets 0, 5, 7, 13 and 15 of the data plus the check
                // character, so uData needs at least 16 characters or Substring throws.
                SetCaption(String.Format(parenthesesFormat, uData.Substring(0, 5),
                                                        uData.Substring(5, 2),
                                                        uData.Substring(7, 6),
                                                        uData.Substring(13, 2),
                                                        uData.Substring(15, 1)));
            }
            else
            {
                // With a check, the data and check character go into separate format arguments;
                // without one, checkCharacter is appended, usually as an empty string.
                if (Isbt128Barcode2.requiresCheck[dataStrIdx])                    
                {                        
                    //Add Check character caption                        
                    parenthesesFormat = StringTable.GetCachedString(-809504870);

                    SetCaption(String.Format(parenthesesFormat, _parsedData, 
                                                            checkCharacter));
                    
                }
                else 
                    SetCaption(String.Format(parenthesesFormat, _parsedData + checkCharacter));
            }    
        }
    }
}
#endregion ISBT 128


#region CODE 128 - EAN
/// <summary>
/// Code128 with EAN-128 Barcode
/// </summary>
internal sealed class Gs1128Barcode : Code128Encoder
{

    string _uData = string.Empty;

    /// <summary>
    /// Inverted is set at construction and the code set is left to automatic selection.
    /// </summary>
    public Gs1128Barcode()
    {
        SetInverted(true);
        SetCodeSet(Code128.Auto);
    }

    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        if (BarcodeSymbology.MatchesPattern(value, StringTable.GetCachedString(-809529767)))
        {
            _uData = value;
            base.SetText(value);
        }
        else
            throw new BarcodeException(11000);

    }

    protected override void BuildSymbol()
    {

        // With 12 characters, a mod-11 digit over characters 2 to 9 is inserted at position 10,
        // giving 13. Because _uData keeps this result, a later build finds 13 characters and does
        // not insert again.
        if (_uData.Length == 12)
        {
            int cd = BarcodeSymbology.ComputeMod11Checksum(_uData.Substring(2, 8));
            _uData = _uData.Substring(0, 10) + cd.ToString() + _uData.Substring(10, 2);
        }


        // Wraps three fields, characters 0-1, 2-9 and 10-12, in fixed separator strings; this
        // needs at least 13 characters.
        base.SetText(StringTable.GetCachedString(-809529843) + _uData.Substring(0, 2) + StringTable.GetCachedString(-809529835) + _uData.Substring(2, 8) + StringTable.GetCachedString(-809529843) + _uData.Substring(10, 3));

        base.BuildSymbol();

        if (GetRightAligned())
        {
            // The caption groups the characters 2-2-3-3-3 with a fixed separator between groups.
            SetCaption(_uData.Substring(0, 2) + StringTable.GetCachedString(-809522966) + _uData.Substring(2, 2) + StringTable.GetCachedString(-809522966) + _uData.Substring(4, 3) +
                StringTable.GetCachedString(-809522966) + _uData.Substring(7, 3) + StringTable.GetCachedString(-809522966) + _uData.Substring(10, 3));
        }
    }
}
#endregion EAN


internal sealed class DanishPostal39Barcode : Code39Encoder
{     
    private string _pattern = StringTable.GetCachedString(-809529693);

    public DanishPostal39Barcode()
    {
        SetInverted(false);
    }
    
    /// <summary>
    /// Rejects empty text (10000) and text not matching the fixed pattern (11000). After the base
    /// reset, it appends the base checksum character and a fixed suffix, then writes the symbol.
    /// </summary>
    internal override void ResetElements()
    {
        if (GetText() == null || GetText().Length == 0)
            throw new BarcodeException(10000);

        if (!(BarcodeSymbology.MatchesPattern(GetText(), _pattern)))
            throw new BarcodeException(11000);

        base.ResetElements();

        string EAN = base.GetText();
        char vDigit = base.ComputeChecksum();
        base.SetText(EAN + vDigit + StringTable.GetCachedString(-809529717));
        WriteSymbol();
    }        
}


internal sealed class HumanReadableBarcode : DataMatrixBarcode2
{
    private bool _includeExtra;
    private bool _addStartStopInText = true;
    private string _uData = string.Empty;

    public HumanReadableBarcode()
    {
    }

    public bool GetShowText3()
    {
        return _addStartStopInText;
    }

    public void SetShowText3(bool value)
    {
        _addStartStopInText = value;
    }

    public bool GetIncludeExtra()
    {
        return _includeExtra;
    }

    public void SetIncludeExtra(bool value)
    {
        _includeExtra = value;
    }

    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        // Unlike UpcABarcode, _uData is updated only after the text passes one of the four
        // patterns.
        string checkedData = Code39Helper.ApplyCheckDigit(value, StringTable.GetCachedString(-809528211));

        if (BarcodeSymbology.MatchesPattern(checkedData, StringTable.GetCachedString(-809528204)) || BarcodeSymbology.MatchesPattern(checkedData, StringTable.GetCachedString(-809528084)) || BarcodeSymbology.MatchesPattern(checkedData, StringTable.GetCachedString(-809528183)) || BarcodeSymbology.MatchesPattern(checkedData, StringTable.GetCachedString(-809506011)))
        {
            _uData = checkedData;
            base.SetText(_uData);
        }
        else
            throw new BarcodeException(11000);
    }

    protected override void RenderModules()
    {
        StringBuilder sData = new StringBuilder(StringTable.GetCachedString(-809528211));
        sData.Append(_uData);
        sData.Append(Code39Helper.ComputeCheckChar(sData.ToString()));

        base.SetText(sData.ToString());

        // With IncludeExtra, the prefixed text is wrapped in fixed strings and separators, and
        // extended mode is turned on before the base render.
        if (GetIncludeExtra())
        {
            string separator = StringTable.GetCachedString(-809527892);
            string suffix = StringTable.GetCachedString(-809527932);
            base.SetText(StringTable.GetCachedString(-809527920) + separator + StringTable.GetCachedString(-809527906) + StringTable.GetCachedString(-809527880) + base.GetText() + separator + suffix);
            SetExtendedMode(true);
        }

        base.RenderModules();

        if (GetRightAligned())
        {
            // After rendering, the stored text is wrapped in the same fixed string on both sides,
            // and the caption is built from that wrapped text.
            base.SetText(StringTable.GetCachedString(-809519664) + base.GetText() + StringTable.GetCachedString(-809519664));

            if (_addStartStopInText)
                SetCaption(Code39Helper.NormalizeInput(base.GetText()));
            else
                SetCaption(base.GetText());
        }
    }
}
