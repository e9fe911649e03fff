/*
 * Checks and prepares ISBT 128 values for the selected data structure. SetValueText strips the
 * structure's identifier prefix and matches the pattern, with a separate parser for DS023 compound
 * messages. Encode computes any check character and gives the base the text to encode, putting the
 * prefix back for all but index 22. If asked, it sets a human-readable text. SetDataStructure must
 * come before SetValueText, since the prefix and pattern depend on it.
 */
using System;
using System.Collections;
using Neodynamic.WebControls.BarcodeProfessional;


internal sealed class Isbt128DataMatrixBarcode : BarcodeBase {

  /// <summary>
  /// Index into Isbt128Barcode.prefixes, patterns and hasCheckDigit; read by both SetValueText and
  /// Encode.
  /// </summary>
  private Isbt128DataStructure _dataStructure;

  /// <summary>
  /// Set only in Encode, and only for structures with a check digit; appended in the display text.
  /// </summary>
  private string _checkSumCalc = string.Empty;
  /// <summary>
  /// Value kept after SetValueText: the code without its prefix for ordinary structures, or the
  /// full text as given for DS023.
  /// </summary>
  private string _codeWithCheckSum = string.Empty;


  public Isbt128DataMatrixBarcode() {}


  public Isbt128DataStructure GetDataStructure() {
    return _dataStructure;
  }


  public void SetDataStructure(Isbt128DataStructure value) {
    _dataStructure = value;
  }


  public override string GetValueText() {
    return base.GetValueText();
  }


  public override void SetValueText(string value) {

    string code;
    int iDataStructure = (int)_dataStructure;
    string prefix = Isbt128Barcode.prefixes[iDataStructure];

    // The same code remains whether or not the value starts with the structure's prefix.
    if (value.StartsWith(prefix)) {
      code = value.Substring(prefix.Length);
    }else {
      code = value;
    }
    
    switch (_dataStructure) {
      case Isbt128DataStructure.DS023 :            
        // DS023 layout: the first two characters give the number of data items, characters 2–4 are
        // skipped, and from index 5 the items follow, each led by '=' or '&'.
        int dataSeparatorCount = 0;
        try {
          dataSeparatorCount = int.Parse(code.Substring(0, 2));
        }catch {}

        if (dataSeparatorCount <= 0) 
          throw new BarcodeException(11000);

        ArrayList dataSeparators = new ArrayList();          
        
        string dataMessages = code.Substring(5);

        //dataSeparators Must be a = or an & Char
        if (dataMessages[0] != '=' && dataMessages[0] != '&')
          throw new BarcodeException(11000);
        
        // Splitting on '=' and then on '&' yields each item without its leading separator; doubled
        // separators produce empty items, which are also counted.
        string[] parts = dataMessages.Substring(1).Split(new char[] {'='});

        for (int i = 0; i < parts.Length; i++) {
          dataSeparators.AddRange(parts[i].Split(new char[] {'&'}));
        }

        //Separators count must match with dataSeparatorCount
        if (dataSeparators.Count != dataSeparatorCount)
          throw new BarcodeException(11000);

        int pos = -1;
        string subCode = null;

        // IndexOf finds the first occurrence, so a repeated item is always checked at its first
        // position.
        foreach (object item in dataSeparators) {
          //search start position of current dataSeparator item inside dataMessages
          pos = dataMessages.IndexOf(item.ToString());
          
          //pos must be >= 1
          if (pos < 1)
            throw new BarcodeException(11000);

          // If the character at the item's position is in the resource set, the whole item is
          // checked against patterns[0]. Otherwise, the character before it and the one at it must
          // form a prefix with index 1 or more, and the item minus its first character is checked
          // against that pattern.
          if (ResourceStrings.GetString(2108196355).IndexOf(dataMessages[pos]) >= 0) {
            subCode = item.ToString();
            pos = 0;
          }else {
            
            pos = BarcodeSymbology.FindIndex(Isbt128Barcode.prefixes, dataMessages.Substring(pos-1, 2));
            if (pos < 1)

              throw new BarcodeException(11000);

            subCode = item.ToString().Substring(1);
          }

          if (!BarcodeSymbology.IsMatchPattern(subCode, Isbt128Barcode.patterns[pos]))
            throw new BarcodeException(11000);

        }//foreach

        // DS023 stores the value as given, prefix included if present.
        _codeWithCheckSum = value;
        base.SetValueText(value);
        
        return;

      default:
        // Other structures keep only the code after the prefix; Encode adds the prefix back.
        if (BarcodeSymbology.IsMatchPattern(code, Isbt128Barcode.patterns[iDataStructure])) {
          _codeWithCheckSum = code;
          base.SetValueText(code);
          return;
        }else 
          throw new BarcodeException(11000);

    }//switch (_dataStructure)

  }//SetData



  /// <summary>
  /// Runs after validation. It computes the check character first, then replaces the base value
  /// text through base.SetValueText, which skips this class's pattern checks. Base encoding
  /// follows, then the display text.
  /// </summary>
  protected override void Encode() {	

    int iDataStructure = (int)_dataStructure;
    if (Isbt128Barcode.hasCheckDigit[iDataStructure]) {
      string code = _codeWithCheckSum;
      
      //For Donor ID (01), the last two characters don´t participate for calculation
      if (iDataStructure == 0) {
        code = _codeWithCheckSum.Substring(0, _codeWithCheckSum.Length - 2);
      }
      
      _checkSumCalc = Isbt128Barcode.ComputeCheckCharacter(code);
    }

    //CompoundData has it´s own format (identifier * & values)
    //The rest of data structures are coded including it´s identifiers
    if (iDataStructure == 22) {
      // Structure index 22 is encoded as stored; every other index gets its prefix in front of the
      // stored code.
      base.SetValueText(_codeWithCheckSum);
    }else
       base.SetValueText(Isbt128Barcode.prefixes[iDataStructure] + _codeWithCheckSum);

    base.Encode();

    if (this.GetShowChecksum()) 
    {
      string text1 = ResourceStrings.GetString(2108196460);

      // The Donor ID text is cut from code plus check character into 5, 2, 6, 2 and 1 characters,
      // so it needs at least 16.
      if (iDataStructure == 0) {	//Donor ID
        text1 = ResourceStrings.GetString(2108196470);
        string code = _codeWithCheckSum + _checkSumCalc;
        this.SetCustomText(string.Format(text1, new Object [] {code.Substring(0, 5), code.Substring(5, 2), code.Substring(7, 6), code.Substring(13, 2), code.Substring(15, 1)}));			    
      }else {
        // With a check digit, code and check character are passed as two format arguments;
        // otherwise one argument, the code with _checkSumCalc appended.
        if (Isbt128Barcode.hasCheckDigit[iDataStructure]) {
          text1 = ResourceStrings.GetString(2108196433);
          this.SetCustomText(string.Format(text1, _codeWithCheckSum, _checkSumCalc));
          return;
        }
            
        this.SetCustomText(string.Format(text1, _codeWithCheckSum + _checkSumCalc));
      }

    }//if (GetShowChecksum())

  }//EncodeText

}//Isbt128DataMatrixBarcode
