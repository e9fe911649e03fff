using System;
using System.Collections;
using System.Text;
using Neodynamic.WinControls.BarcodeProfessional;

internal sealed class Isbt128Barcode : DataMatrixBarcode
{
    /// <summary>
    /// Gets the ISBT 128 base data structure from which the data format is generated
    /// </summary>
    public Isbt128DataStructure GetDataStructure()
    {
        return this._Isbt128DataStructure;
    }

    /// <summary>
    /// Sets the ISBT 128 base data structure from which the data format is generated
    /// </summary>
    public void SetDataStructure(Isbt128DataStructure value)
    {
        this._Isbt128DataStructure = value;
    }

    private Isbt128DataStructure _Isbt128DataStructure;

    private string _FlagCharacter = string.Empty;

    private string _BaseCode = string.Empty;

    public override string GetContent()
    {
        return base.GetContent();
    }

    public override void SetContent(string value)
    {
        string baseCode;

        //set base data structure code
        //Auto detect baseCode according to the ISBT 128 prefix. 
        if (value.StartsWith(Isbt128Encoder.applicationIdentifiers[(int)this._Isbt128DataStructure]))
        {
            baseCode = value.Substring(Isbt128Encoder.applicationIdentifiers[(int)this._Isbt128DataStructure].Length);
        }
        else
        {
            baseCode = value;
        }

        /* Validates the "BaseCode" */

        //if base is a concatenated code: include the "=" or "&" or both in dataStructureId.
        if (this._Isbt128DataStructure == Isbt128DataStructure.ConcatenatedCode)
        {
            ArrayList _DataIdentifiers = new ArrayList();

            int BaseDataIdentCount;
            // The first two characters give the expected number of data identifiers; a parse
            // failure counts as 0 and is rejected.
            try { BaseDataIdentCount = int.Parse(baseCode.Substring(0, 2)); }
            catch { BaseDataIdentCount = 0; }

            if (BaseDataIdentCount <= 0)
            {
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }

            //determine the data header in the message
            string searchHeaders = baseCode.Substring(5);
            //if the first character is not "equals" sign or "ampersand" sign, throw error
            if ((searchHeaders[0] != '=' && searchHeaders[0] != '&'))
            {
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }
            //Determine total occurrence of the OR condition
            String[] ORArray = searchHeaders.Substring(1).Split('=');
            //Determine total occurrence of the AND condition
            for (int i = 0; i < ORArray.Length; i++)
            {
                _DataIdentifiers.AddRange(ORArray[i].Split('&'));
            }
            //determine if the foreach loop below will have the proper amount of iterations
            if (_DataIdentifiers.Count != BaseDataIdentCount)
            {
                //undefined base data structure
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }

            int headerLocation = -1;
            string importantData = null;
            foreach (object headerCodes in _DataIdentifiers)
            {
                headerLocation = searchHeaders.IndexOf(headerCodes.ToString());

                // Index 0 is the leading separator itself, so a match there or no match is
                // invalid.
                if (headerLocation < 1)
                {
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                }
                //check to see if the data identifier is separated by an '=' or '&' if true.
                if ("=&".IndexOf(searchHeaders[headerLocation]) >= 0)
                {
                    //this data identifier follows a separator: take it whole
                    importantData = headerCodes.ToString();
                    headerLocation = 0;
                }
                else
                {
                    // The table position of the two-character application identifier found just
                    // before this match also selects the validation pattern used below.
                    headerLocation = BarcodeBase.IndexOf3(Isbt128Encoder.applicationIdentifiers, searchHeaders.Substring(headerLocation - 1, 2));
                    //check DataStructureId against searchHeaders string
                    if (headerLocation < 1)
                    {
                        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                    }
                    importantData = headerCodes.ToString().Substring(1);
                }
                //check DataStructureId combo against the validation patterns.
                if (!BarcodeBase.IsMatchPattern(importantData, Isbt128Encoder.validationPatterns[headerLocation]))
                {
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                }
            }

            // For a concatenated code the full input, prefix included, is stored, because
            // BuildElements encodes it without adding a prefix.
            this._BaseCode = value;
            base.SetContent(value);
            return;
        }
        else if (BarcodeBase.IsMatchPattern(baseCode, Isbt128Encoder.validationPatterns[(int)this._Isbt128DataStructure]))
        {
            this._BaseCode = baseCode;
            base.SetContent(baseCode);
            return;
        }
        else
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }
    }

    protected override void BuildElements()
    {
        int valid = (int)this._Isbt128DataStructure;

        //Calculates the FLAG check character
        if (Isbt128Encoder.hasCheckCharacter[valid])
        {
            string theData = this._BaseCode;

            //for the donation identification number the last two characters are left out of the calculation
            if (valid == (int)Isbt128DataStructure.DonationIdentificationNumber)
            {
                // For a donation identification number the last two characters are excluded from
                // the mod-37 check.
                theData = this._BaseCode.Substring(0, this._BaseCode.Length - 2);
            }

            this._FlagCharacter = Isbt128Encoder.ComputeMod37Check(theData);
        }

        //prefix base code with its prefix if dataStructure is not 'ConcatenatedCode'
        if (valid == (int)Isbt128DataStructure.ConcatenatedCode)
        {
            // The content is rebuilt here because SetContent stored the base code without its
            // prefix for non-concatenated structures.
            base.SetContent(this._BaseCode);
        }
        else
        {
            base.SetContent(Isbt128Encoder.applicationIdentifiers[valid] + this._BaseCode);
        }

        base.BuildElements();

        //appending human readable characters
        if (this.GetShowGuards())
        {
            string formatter = ResourceStrings.GetString(-1988579647);
            //if DonationIdentificationNumber
            if (valid == (int)Isbt128DataStructure.DonationIdentificationNumber)
            {
                formatter = ResourceStrings.GetString(-1988579633);
                string SCC = this._BaseCode + this._FlagCharacter;
                // The label splits the base code plus flag into fixed parts at offsets 0, 5, 7, 13
                // and 15, so this needs at least 16 characters or Substring throws.
                this.SetLabel(string.Format(formatter, SCC.Substring(0, 5), SCC.Substring(5, 2), SCC.Substring(7, 6), SCC.Substring(13, 2), SCC.Substring(15, 1)));
            }
            //if the data structure has a check character
            else if (Isbt128Encoder.hasCheckCharacter[valid])
            {
                formatter = ResourceStrings.GetString(-1988579606);
                this.SetLabel(string.Format(formatter, this._BaseCode, this._FlagCharacter));
            }
            else
            {
                this.SetLabel(string.Format(formatter, this._BaseCode + this._FlagCharacter));
            }
        }
    }
}
