using System;

using System.Collections;

using Neodynamic.ReportingServices;

/// <summary>
/// Wraps Code 128 for ISBT 128 data structures: it strips and re-adds the format prefix, validates
/// against a per-structure pattern and can append a check character.
/// </summary>
internal sealed class Isbt128Barcode : Code128Barcode
{
    static internal bool[] RequiresCheckDigit;
    static internal string[] Prefixes;
    static internal string[] ValidationPatterns;

    private Isbt128DataStructure dataStructure;
    string checkCharacter = string.Empty;
    string data = string.Empty;

    public Isbt128Barcode()
    {
    }

    /// <summary>
    /// This is an ISO 7064 mod 37-2 style check: characters outside 0-9 and A-Z are skipped, and
    /// the result indexes a 37-character set in which 36 is '*'.
    /// </summary>
    static internal string ComputeCheckCharacter(string _s)
    {
        int _key = 0, _tmp, share = 0;
        int _index;
        bool _isDigit;
        bool _isAlpha = false;

        share = 0;

        string _alphaNumericSet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ*";

        for (_index = 0; _index < _s.Length; _index++)
        {
            // Converting to byte truncates characters above 255, which can then alias into the
            // digit or letter ranges.
            _key = (byte)_s[_index]; //will convert char to byte by checking ASCII-Extended table

            // check if the value of _key (ASCII extended) is in the range of [0..9] and [A-Z]
            _isDigit = (_key >= 48 && _key <= 57);
            _isAlpha = (_key >= 65 && _key <= 90);

            if (_isDigit || _isAlpha)
            {
                //if _isDigit convert _key char to a valid digit starting at 0
                //else convert to a valid alpha value (A=10, B=11 ... Z=35)
                if (_isDigit)
                    _tmp = _key - 48;
                else
                    _tmp = _key - 65 + 10;

                share = (share + _tmp) * 2 % 37;
            }	//else ignore char			
        }//end for

        // Adding 38 keeps the value positive: share 0 gives 1, and share 1 gives 0.
        _tmp = (38 - share) % 37;

        //index _s corresponding to the _key calculated
        // above will be the check character
        return _alphaNumericSet[_tmp] + "";
    }

    public Isbt128DataStructure GetDataStructure()
    {
        return dataStructure;
    }

    public void SetDataStructure(Isbt128DataStructure _dataStructure)
    {
        dataStructure = _dataStructure;
    }

  
	#region [ Overrides methods ]

    [System.Runtime.CompilerServices.SpecialName]
    override public string GetText()
    {
        return base.GetText();
    }

    [System.Runtime.CompilerServices.SpecialName]
    override public void SetText(string sData)
    {
        //check valid isbt128 and clean hri parameter
        int _index;
        string _hri, _data;

        // The enum value is used as an index into Prefixes, ValidationPatterns and
        // RequiresCheckDigit, so those arrays must stay in the enum's order.
        int _inx = (int)dataStructure;

        string _dataFormatIdentifier = Prefixes[(_inx)];

        //RemoveFormatIdentifier
        _data = null;
        // The prefix is optional in the input and is removed so that only the payload is
        // validated.
        if (sData.StartsWith(_dataFormatIdentifier))
            _data = sData.Substring(_dataFormatIdentifier.Length);
        else
            _data = sData;

        //For AddAdditionalData data Structional type (this data type can have a dynamic length)
        if (_inx == (int)Isbt128DataStructure.DS023)
        {
            //take len parameter (2 first chars for 22 structional is how many params are supported)
            int rightLen = 0;
            try
            {
                // A count that cannot be parsed stays 0 and is rejected just below.
                rightLen = Int32.Parse(_data.Substring(0, 2));
            }
            catch { }

            if (rightLen <= 0) throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

            ArrayList arlist = new ArrayList();

            //take only up and separators '=' or '&' chars
            _hri = _data.Substring(5);

            if ((!(_hri[0] == '=') && !(_hri[0] == '&'))) throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

            foreach (var tmpStrSpl in _hri.Substring(1).Split('='))
                arlist.AddRange(tmpStrSpl.Split('&'));

            //each parameter needs this
            if ((arlist.Count != rightLen)) throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

            _index = -1;
            string _dataLen = null;

            foreach (var _key in arlist)
            {
                //search the position where parameter starts
                _index = _hri.IndexOf(_key.ToString());
                // IndexOf finds the first match, so a parameter that also appears earlier can
                // resolve to the wrong position.
                if ((_index < 1)) throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

                //search for the use parameter
                if ("ABCDEFGHIJKLMNPQRSTUVWXYZ123456789".IndexOf(_hri[_index]) >= 0)
                {
                    _dataLen = _key.ToString();
                    _index = 0;
                }
                else
                {
                    //search for structional type
                    _index = BarcodeEncoder.IndexOf3(Prefixes, _hri.Substring(_index - 1, 2));

                    if ((_index < 1)) throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

                    // For an embedded structure the first character is dropped before matching,
                    // and the pattern is chosen by the prefix found one character earlier.
                    _dataLen = _key.ToString().Substring(1);
                }

                //check len of the AI, if wrong parameters throw exception
                if (((BarcodeEncoder.IsMatchPattern(_dataLen, ValidationPatterns[_index])) == false)) throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }//end foreach

            // Structure 22 keeps the full input, including any prefix, since Render sends it on
            // unchanged.
            data = sData;
            base.SetText(sData);
            return;
        }//end if

        //for non additional data structional
        if (((BarcodeEncoder.IsMatchPattern(_data, ValidationPatterns[_inx])) == true))
        {
            data = _data;
            base.SetText(_data);
            return;
        }

        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
    }

	/// <summary>
	/// Builds the ISBT 128 barcode
	/// </summary>
    protected override void Render()
    {
        int idx = (int)dataStructure;
        if (RequiresCheckDigit[idx])
        {
            string _data = data;

            //If ISBT128 struct type 0, then leave out the last two chars for calcs
            if (idx == (int)Isbt128DataStructure.DS001)
            {
                // For structure 0 the last two characters are left out of the check calculation.
                _data = data.Substring(0, data.Length - 2);
            }

            checkCharacter = ComputeCheckCharacter(_data);
        }

        if (idx == (int)Isbt128DataStructure.DS023)
        {
            base.SetText(data);
        }
        else
            base.SetText(Prefixes[idx] + data);					

        base.Render();

        if (base.GetShowCheck())
        {
            string indetifier = "{0}";

            if (idx == (int)Isbt128DataStructure.DS001)
            {
                indetifier = "{0} {1} {2} {3}  {4}";

                string dataToShow = data + checkCharacter;

                // This split assumes structure 0 data plus its check character has at least 16
                // characters.
                SetResult(string.Format(indetifier, new object[] { dataToShow.Substring(0, 5), dataToShow.Substring(5, 2), dataToShow.Substring(7, 6), dataToShow.Substring(13, 2), dataToShow.Substring(15, 1) }));
            }
            else
                if (RequiresCheckDigit[idx])
                {
                    indetifier = "{0}  {1}";
                    SetResult(string.Format(indetifier, new object[] { data, checkCharacter }));
                }
                else
                    SetResult(string.Format(indetifier, data + checkCharacter));
        }
    }
	        
	#endregion

}
