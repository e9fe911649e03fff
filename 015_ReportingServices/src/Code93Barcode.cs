/*
 * Draws text as a start pattern, one six-width pattern per symbol, two optional check symbols and
 * a stop pattern. Initialize checks the text, lets the base class set up, and then DrawBars walks
 * the text; in extended mode each character goes through code128DataSets to one or two keys of
 * CODE128_B. The check symbols come from ComputeCheckCharacters, which sums weighted
 * CODE128_values modulo 47, and the display text is set last. MailItemCode128 accepts only a fixed
 * reference layout, completes its check digit when rendering, and passes its Code128Barcode base a
 * text split into groups by marker characters.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections;

using Neodynamic.ReportingServices;

internal sealed class Code93Barcode : BarcodeEncoder
{
  /// <summary>
  /// Maps each symbol key to its six module widths; the keys are single characters plus the
  /// two-character shift keys "_1" to "_4". DrawBars draws every symbol from this table.
  /// </summary>
  Hashtable CODE128_B;
  /// <summary>
  /// Maps the same keys to their values 0 to 46 for the check sums. "*" is also given 0, but the
  /// check lookup never searches for 0, so "*" is never returned as a check key.
  /// </summary>
  Hashtable CODE128_values;

  /// <summary>
  /// Colour sequence paired with each six-width pattern: bar and space alternating, three of each.
  /// </summary>
  const string PAT = "bwbwbw";
  /// <summary>
  /// Base character set: digits, upper-case letters, space and - . $ / + %.
  /// </summary>
  const string RANGE_B_PAT = @"^[0-9A-Z\-.$/\+% ]*$";
  /// <summary>
  /// Extended set: every character from 0 to 127, written as octal escapes.
  /// </summary>
  const string FULLASCII_PAT = @"^[\000-\177]*$";

  /// <summary>
  /// Extended-mode table, indexed by the character's byte value. Each entry is either one base key
  /// or a shift key followed by one base key.
  /// </summary>
  string[] code128DataSets;
  /// <summary>
  /// True selects the extended table. It starts true and is read and written through IsExtended and
  /// SetExtended.
  /// </summary>
  bool optimizeBarcode = true;

  /// <summary>
  /// Builds the three lookup tables that every drawing and check method reads, so they exist before
  /// Initialize can run.
  /// </summary>
  public Code93Barcode()
  {
    InitializeCODE128_B();
    InitializeCODE128_values();
    InitDataSets();
  }

  public bool IsExtended()
  {
    return this.optimizeBarcode;
  }

  public void SetExtended(bool value)
  {
    this.optimizeBarcode = value;
  }

  /// <summary>
  /// The text must be present and valid for the current mode before the base setup and bar drawing
  /// run; otherwise a BarcodeException is thrown.
  /// </summary>
  internal override void Initialize()
  {
    if (GetText() == null || GetText().Length == 0)
    {
      throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NULL_OR_EMPTY);
    }
    if (!IsValidData(GetText()))
    {
      throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
    }

    base.Initialize();
    DrawBars();
  }

  /// <summary>
  /// Both patterns also match an empty string, so Initialize rejects empty text before calling
  /// this.
  /// </summary>
  public bool IsValidData(string data)
  {

    // Extended mode accepts any 7-bit character. Otherwise only the base set passes.
    if (this.optimizeBarcode)
      return Regex.IsMatch(data, FULLASCII_PAT);
    else
      return Regex.IsMatch(data, RANGE_B_PAT);

  }

  /// <summary>
  /// Derives two check keys from the current text and returns them joined. Each key is one
  /// character or a two-character shift key, so the result has two to four characters.
  /// </summary>
  public string ComputeCheckCharacters()
  {
    if (GetText() != null && GetText().Length > 0)
    {
      ArrayList alVals = new ArrayList();
      // Walks the text from its last character, so the rightmost symbol gets weight 1.
      for (int i = GetText().Length - 1; i >= 0; i--)
      {
        string s = this.optimizeBarcode ? this.code128DataSets[GetLatinByte(GetText()[i])] : GetText()[i].ToString(CultureInfo.InvariantCulture);
        // A three-character entry is a shift key plus a base key. The base key is added first
        // because the list is built right to left, which keeps the symbols in reverse order.
        if (s.Length == 3)
        {
          alVals.Add((int)CODE128_values[(s[2]).ToString(CultureInfo.InvariantCulture)]);
          alVals.Add((int)CODE128_values[s.Substring(0, 2)]);
        }
        else
          alVals.Add((int)CODE128_values[(s[0]).ToString(CultureInfo.InvariantCulture)]);
      }


      int[] allVals = (int[])alVals.ToArray(typeof(int));

      // The first weight runs 1..20 and the second 2..15, and each wraps back to 1. Example with
      // "AB" in base mode: the values are B=11 and A=10, so result = 11·1 + 10·2 = 31 and result2
      // = 11·2 + 10·3 = 52.
      int cnt = 1, cnt2 = 2;
      int result = 0, result2 = 0;
      for (int i = 0; i < allVals.Length; i++)
      {
        result += allVals[i] * cnt;
        result2 += allVals[i] * cnt2;

        cnt++;
        cnt2++;

        if (cnt > 20)
          cnt = 1;
        if (cnt2 > 15)
          cnt2 = 1;

      }

      // Adding the whole first sum gives the same remainder as adding the first check value at
      // weight 1. For "AB", checkVal = 31 ("V") and checkVal2 = (52 + 31) % 47 = 36 ("-"), so the
      // method returns "V-".
      int checkVal = result % 47;
      int checkVal2 = (result2 + result) % 47;

      bool found = true;

      // A value of 0 becomes key "0" without a search. Any other value 1..46 is found by scanning
      // the table, where each such value belongs to exactly one key.
      string checkDigit1 = "0";
      if (checkVal != 0)
      {
        found = false;
        foreach (string key in this.CODE128_values.Keys)
          if ((int)CODE128_values[key] == checkVal)
          {
            checkDigit1 = key;
            found = true;
            break;
          }
      }

      if (!found)
      {
        throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CHECKSUM_GEN_FAILED);
      }
      else
      {

        string checkDigit2 = "0";
        if (checkVal2 != 0)
        {
          found = false;
          foreach (string key in this.CODE128_values.Keys)
            if ((int)CODE128_values[key] == checkVal2)
            {
              checkDigit2 = key;
              found = true;
              break;
            }
        }

        if (!found)
        {
          throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CHECKSUM_GEN_FAILED);
        }
        else
          return checkDigit1 + checkDigit2;
      }
    }
    else
      throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CHECKSUM_GEN_FAILED);
  }

  /// <summary>
  /// Adds the patterns in drawing order: the start pattern, one or two patterns per character, the
  /// two check patterns when GetIsReversed() is true, then the stop pattern. Last it sets the
  /// display text if GetShowCheck() is on.
  /// </summary>
  protected void DrawBars()
  {
    AddPattern("111141", PAT);

    for (int i=0; i < GetText().Length; i++)
    {
      if (this.optimizeBarcode)
      {
        // For a three-character entry such as "_1A", the shift key "_1" is drawn first and then
        // "A". A one-character entry is drawn directly.
        string s = this.code128DataSets[GetLatinByte(GetText()[i])];

        string sk;
        if (s.Length == 3)
        {
          sk = s.Substring(0, 2);
          Code128GetPattern(sk);
          char sc = s[2];
          sk = sc.ToString(CultureInfo.InvariantCulture);
        }
        else
        {
          char sc = s[0];
          sk = sc.ToString(CultureInfo.InvariantCulture);
        }

        Code128GetPattern(sk);
      }
      else
        Code128GetPattern(GetText()[i].ToString(CultureInfo.InvariantCulture));
    }

    if (GetIsReversed())
    {
      string checkChars = ComputeCheckCharacters();
      string checkC = string.Empty;
      string checkK = string.Empty;

      // The returned string is split back into the two check keys by its length. "V-" gives "V"
      // and "-"; "_2A" gives "_2" and "A"; "A_2" gives "A" and "_2"; four characters are two shift
      // keys.
      switch (checkChars.Length)
      {
        case 2:
          checkC = checkChars[0].ToString();
          checkK = checkChars[1].ToString();
          break;
        case 3:
          if (checkChars[0] == '_')
          {
            checkC = checkChars.Substring(0, 2);
            checkK = checkChars.Substring(2, 1);
          }
          else
          {
            checkC = checkChars.Substring(0, 1);
            checkK = checkChars.Substring(1, 2);
          }
          break;
        case 4:
          checkC = checkChars.Substring(0, 2);
          checkK = checkChars.Substring(2, 2);
          break;
      }

      AddPattern((string)CODE128_B[checkC], PAT);
      AddPattern((string)CODE128_B[checkK], PAT);
      // The tag keeps the first character of each check key, which is "_" for a shift key.
      SetTag(checkC.Substring(0, 1) + checkK.Substring(0, 1));
    }

    // The stop pattern has seven widths, so its colour string gets one more "b".
    AddPattern("1111411", PAT + "b");

    // The display text is the raw input, optionally followed by the check tag, and wrapped in "*"
    // when digits are shown.
    if (GetShowCheck())
    {
      string data = GetText();

      if (GetIsReversed() && GetShowFull())
        data += GetTag().ToString();

      if (GetShowDigits())
        data = "*" + data + "*";

      SetResult(data);
    }
  }

  void Code128GetPattern(string k)
  {
    AddPattern((string)CODE128_B[k], PAT);
  }

  /// <summary>
  /// Entries are looked up by GetLatinByte of a text character. In extended mode IsValidData limits
  /// the text to characters 0..127.
  /// </summary>
  void InitDataSets()
  {
    string[] tmpstr = {
               "_2U" 
                   ,"_1A","_1B","_1C","_1D","_1E",
                   "_1F","_1G","_1H","_1I","_1J",
                   "_1K","_1L","_1M","_1N","_1O",
                   "_1P","_1Q","_1R","_1S","_1T",
                   "_1U","_1V","_1W","_1X","_1Y",
                   "_1Z","_2A","_2B","_2C","_2D",
                   "_2E"," ","_3A","_3B","_3C",
                   "_3D","_3E","_3F","_3G","_3H",
                   "_3I","_3J","_3K","_3L","-",
                   ".","_3O","0","1","2",
                   "3","4","5","6","7",
                   "8","9","_3Z","_2F","_2G",
                   "_2H","_2I","_2J","_2V","A",
                   "B","C","D","E","F",
                   "G","H","I","J","K",
                   "L","M","N","O","P",
                   "Q","R","S","T","U",
                   "V","W","X","Y","Z",
                   "_2K","_2L","_2M","_2N","_2O",
                   "_2W","_4A","_4B","_4C","_4D",
                   "_4E","_4F","_4G","_4H","_4I",
                   "_4J","_4K","_4L","_4M","_4N",
                   "_4O","_4P","_4Q","_4R","_4S",
                   "_4T","_4U","_4V","_4W","_4X",
                   "_4Y","_4Z","_2P","_2Q","_2R",
                   "_2S","_2T"
                  };

    this.code128DataSets = tmpstr;
  }

  void InitializeCODE128_B()
  {
    CODE128_B = new Hashtable();

    CODE128_B.Add("0", "131112");
    CODE128_B.Add("1", "111213");
    CODE128_B.Add("2", "111312");
    CODE128_B.Add("3", "111411");
    CODE128_B.Add("4", "121113");
    CODE128_B.Add("5", "121212");
    CODE128_B.Add("6", "121311");
    CODE128_B.Add("7", "111114");
    CODE128_B.Add("8", "131211");
    CODE128_B.Add("9", "141111");
    CODE128_B.Add("A", "211113");
    CODE128_B.Add("B", "211212");
    CODE128_B.Add("C", "211311");
    CODE128_B.Add("D", "221112");
    CODE128_B.Add("E", "221211");
    CODE128_B.Add("F", "231111");
    CODE128_B.Add("G", "112113");
    CODE128_B.Add("H", "112212");
    CODE128_B.Add("I", "112311");
    CODE128_B.Add("J", "122112");
    CODE128_B.Add("K", "132111");
    CODE128_B.Add("L", "111123");
    CODE128_B.Add("M", "111222");
    CODE128_B.Add("N", "111321");
    CODE128_B.Add("O", "121122");
    CODE128_B.Add("P", "131121");
    CODE128_B.Add("Q", "212112");
    CODE128_B.Add("R", "212211");
    CODE128_B.Add("S", "211122");
    CODE128_B.Add("T", "211221");
    CODE128_B.Add("U", "221121");
    CODE128_B.Add("V", "222111");
    CODE128_B.Add("W", "112122");
    CODE128_B.Add("X", "112221");
    CODE128_B.Add("Y", "122121");
    CODE128_B.Add("Z", "123111");
    CODE128_B.Add("-", "121131");
    CODE128_B.Add(".", "311112");
    CODE128_B.Add(" ", "311211");
    CODE128_B.Add("$", "321111");
    CODE128_B.Add("/", "112131");
    CODE128_B.Add("+", "113121");
    CODE128_B.Add("%", "211131");
    CODE128_B.Add("_1", "121221");
    CODE128_B.Add("_2", "312111");
    CODE128_B.Add("_3", "311121");
    CODE128_B.Add("_4", "122211");
  }


  void InitializeCODE128_values()
  {
    CODE128_values = new Hashtable();
    CODE128_values.Add("0", 0);
    CODE128_values.Add("1", 1);
    CODE128_values.Add("2", 2);
    CODE128_values.Add("3", 3);
    CODE128_values.Add("4", 4);
    CODE128_values.Add("5", 5);
    CODE128_values.Add("6", 6);
    CODE128_values.Add("7", 7);
    CODE128_values.Add("8", 8);
    CODE128_values.Add("9", 9);
    CODE128_values.Add("A", 10);
    CODE128_values.Add("B", 11);
    CODE128_values.Add("C", 12);
    CODE128_values.Add("D", 13);
    CODE128_values.Add("E", 14);
    CODE128_values.Add("F", 15);
    CODE128_values.Add("G", 16);
    CODE128_values.Add("H", 17);
    CODE128_values.Add("I", 18);
    CODE128_values.Add("J", 19);
    CODE128_values.Add("K", 20);
    CODE128_values.Add("L", 21);
    CODE128_values.Add("M", 22);
    CODE128_values.Add("N", 23);
    CODE128_values.Add("O", 24);
    CODE128_values.Add("P", 25);
    CODE128_values.Add("Q", 26);
    CODE128_values.Add("R", 27);
    CODE128_values.Add("S", 28);
    CODE128_values.Add("T", 29);
    CODE128_values.Add("U", 30);
    CODE128_values.Add("V", 31);
    CODE128_values.Add("W", 32);
    CODE128_values.Add("X", 33);
    CODE128_values.Add("Y", 34);
    CODE128_values.Add("Z", 35);
    CODE128_values.Add("-", 36);
    CODE128_values.Add(".", 37);
    CODE128_values.Add(" ", 38);
    CODE128_values.Add("$", 39);
    CODE128_values.Add("/", 40);
    CODE128_values.Add("+", 41);
    CODE128_values.Add("%", 42);
    CODE128_values.Add("_1", 43);
    CODE128_values.Add("_2", 44);
    CODE128_values.Add("_3", 45);
    CODE128_values.Add("_4", 46);
    CODE128_values.Add("*", 0);
  }

}

/// <summary>
/// Renders a mail-item reference through Code128Barcode. The constructor fixes reversed mode and
/// automatic subset choice, SetText checks and stores the reference, and Render completes and
/// splits it.
/// </summary>
internal sealed class MailItemCode128 : Code128Barcode
{

  /// <summary>
  /// Holds the checked reference. Render extends a 12-character value to 13 by inserting the check
  /// digit and keeps the extended value.
  /// </summary>
  string macroPDF417CCFixed1 = string.Empty;


  public MailItemCode128()
  {
    SetIsReversed(true);
    SetSymbology(Neodynamic.ReportingServices.Code128.Auto);
  }

  public override string GetText()
  {
    return base.GetText();
  }

  /// <summary>
  /// Accepts only two letters (R followed by A–Y, or NN, LX, VV), then 8 or 9 digits, then two
  /// upper-case letters, so the stored value has 12 or 13 characters. Anything else throws
  /// CODE_NOT_VALID.
  /// </summary>
  public override void SetText(string val)
  {
    if (BarcodeEncoder.IsMatchPattern(val, @"^(R[A-Y]{1}|NN|LX|VV)(\d{8}|\d{9})([A-Z]{2})$"))
    {
      macroPDF417CCFixed1 = val;
      base.SetText(val);
    }
    else
    {
      throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
    }
  }

  protected override void Render()
  {
    // With 8 digits, the mod-11 check over those digits is inserted after them, giving 13
    // characters; a second Render then sees 13 and leaves the value alone. A 9-digit input is used
    // as given.
    if (macroPDF417CCFixed1.Length == 12)
    {
      int chkSum = BarcodeEncoder.CalcMod11Checksum(macroPDF417CCFixed1.Substring(2, 8));
      macroPDF417CCFixed1 = macroPDF417CCFixed1.Substring(0, 10) + chkSum.ToString() + macroPDF417CCFixed1.Substring(10, 2);
    }

    // Puts a marker character before each group: the prefix, the 8 digits and the last three
    // characters. The base encoder reads the markers along with the data.
    object[] o = new object[6];

    o[0] = 'Ê';
    o[1] = macroPDF417CCFixed1.Substring(0, 2);
    o[2] = 'Ë';
    o[3] = macroPDF417CCFixed1.Substring(2, 8);
    o[4] = 'Ê';
    o[5] = macroPDF417CCFixed1.Substring(10, 3);

    // base.SetText is used because the overriding SetText would reject the marked-up text.
    base.SetText(string.Concat(o));

    base.Render();

    // The display text groups the 13 characters 2-2-3-3-3, so "RA12345678dGB" shows as "RA 12 345
    // 678 dGB", with d the inserted digit.
    if (GetShowCheck())
      SetResult
      (
         macroPDF417CCFixed1.Substring(0, 2) + " " +
       macroPDF417CCFixed1.Substring(2, 2) + " " +
       macroPDF417CCFixed1.Substring(4, 3) + " " +
       macroPDF417CCFixed1.Substring(7, 3) + " " +
       macroPDF417CCFixed1.Substring(10, 3)
      );

  }
}
