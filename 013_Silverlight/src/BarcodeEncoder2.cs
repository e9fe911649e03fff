/*
 * Draws the add-on symbol that follows an EAN/UPC barcode, using drawing state inherited from
 * BarcodeBase. Render moves the drawing position forward and records where the supplement starts
 * and ends in the layout. It emits a start pattern, then one bar pattern per digit, with a
 * delimiter pattern between digits. Each digit's pattern comes from an even- or odd-parity table
 * built by the constructor, and the value itself picks the table for each digit. Render shortens
 * the long bar height while it draws and restores it at the end, and ComputeCheckDigit is a
 * separate static mod-10 helper.
 */
using System.Globalization;
using System.Collections.Generic;
using Neodynamic.Silverlight;

/// <summary>
/// Encodes the two- and five-digit supplements (add-ons) of EAN/UPC barcodes.
/// </summary>
class BarcodeEncoder2 : BarcodeBase
{
  /// <summary>
  /// Render takes the two-digit path only for Digits2; any other mode, None included, is encoded as
  /// a five-digit supplement.
  /// </summary>
  private Supplement mSupplement = Supplement.None;
  /// <summary>
  /// Read by GapWidth and clamped to zero or more in Render, where it is subtracted from the bar
  /// height.
  /// </summary>
  private double mSpaceIncludingAddOn = 0.1;
  /// <summary>
  /// Added to CurrentX before the supplement starts, so it sets the horizontal space before the
  /// add-on.
  /// </summary>
  private double mSpaceIncludingAddOn2 = 0.15;
  private string mSupplementValue = string.Empty;

  protected Dictionary<char, string> evenPatterns;
  protected Dictionary<char, string> oddPatterns;
  protected string[] parityPatterns;

  private bool mShowKValue = false;

  /// <summary>
  /// Initializes a new instance.
  /// </summary>
  public BarcodeEncoder2() : base()
  {
    // The pattern tables must exist before Render looks digits up in them.
    InitPatterns();
  }

  public Supplement SupplementMode()
  {
    return this.mSupplement;
  }
  public void SupplementMode(Supplement value)
  {
    this.mSupplement = value;
  }
  public double GapWidth()
  {
    return this.mSpaceIncludingAddOn;
  }
  public void GapWidth(double value)
  {
    this.mSpaceIncludingAddOn = value;
  }
  public double CharSpacing()
  {
    return this.mSpaceIncludingAddOn2;
  }
  public void CharSpacing(double value)
  {
    this.mSpaceIncludingAddOn2 = value;
  }

  public string Label()
  {
    return mSupplementValue;
  }
  public void Label(string value)
  {
    mSupplementValue = value;
  }
  public bool ShowText()
  {
    return this.mShowKValue;
  }
  public void ShowText(bool value)
  {
    this.mShowKValue = value;
  }

  internal static bool IsWideChar(char c)
  {
    return false;
  }

  internal static bool IsNarrowChar(char c)
  {
    return false;
  }

  /// <summary>
  /// Weights digits counted from the right: first, third, fifth and so on by 3, the others by 1,
  /// and returns how far the sum is below the next multiple of ten. For "12345" the odd total is
  /// 5+3+1=9 and the even total is 4+2=6, so 9*3+6=33 and the result is 10-3=7. A sum already
  /// divisible by ten gives 0. Any non-digit character makes int.Parse throw.
  /// </summary>
  public static int ComputeCheckDigit(string s)
  {
    int i;
    int j;
    // First, add the odd-position figures. Using *odd-positions* figures sum up the 
    // numbers in the 1st, 3rd, 5th, etc... positions.
    int odd_total = 0;
    int even_total = 0;

    bool odd = true;
    for (i = s.Length - 1; i >= 0; i--)
    {
      if (odd)
        odd_total += int.Parse(s[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
      else
        even_total += int.Parse(s[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);

      odd = !odd;
    }

    int total = odd_total * 3 + (even_total);

    // Next, find the next higher number divisible by ten . 
    // Subtract the sum from the next higher number divisible by ten. 
    j = total % 10;
    // Without this test a total such as 30 would return 10 instead of the single digit 0.
    if (j != 0)
      j = 10 - j;
    return j;
  }

  /// <summary>
  /// value must hold only digits 0-9, at least two for Digits2 and at least five otherwise. Shorter
  /// input fails on indexing, and other characters fail in the dictionary lookup.
  /// </summary>
  public void Render(string value)
  {
    if (value == null || value.Length == 0 || value == string.Empty)
      return;

    int i;

    //size and position of lines
    double offset = this.ModuleWidth() / 13d;
    // Saved so the width adjustment can be reset after each digit's pattern.
    double x = this.BarWidthAdjustment();

    // Recorded after the spacing is added, so the supplement start excludes the gap.
    this.CurrentX(CurrentX() + mSpaceIncludingAddOn2);

    double height = this.CurrentX();
    Layout().SetSupplementStart(height);

    // Holds the long bar height, not an x position, and is restored at the end so later drawing
    // sees the original height.
    double currentX = this.LongBarHeight();

    double spaces = mSpaceIncludingAddOn > 0 ? mSpaceIncludingAddOn : 0;

    // Starts from the long bar height when ExtendedGuards is on, otherwise from the normal bar
    // height, then subtracts the gap.
    if (ExtendedGuards()) //HRI is showing text?
      LongBarHeight(LongBarHeight() - spaces);
    else
      LongBarHeight(BarHeight() - spaces);

    string pattern = string.Empty;

    if (this.mSupplement == Supplement.Digits2)
    {
      int r;

      // The numeric value modulo 4 picks the parity string; for "34" the remainder is 2 and the
      // third string is used. If parsing fails, the first string is used.
      try
      {
        r = int.Parse(value, CultureInfo.InvariantCulture) % 4;
      }
      catch
      {
        r = 0;
      }

      string spat = StringTable.abv(1554878056);

      if (r == 1)
        spat = StringTable.abv(1554878065);
      else if (r == 2)
        spat = StringTable.abv(1554878074);
      else if (r == 3)
        spat = StringTable.abv(1554878339);

      this.AddPattern(StringTable.abv(1554886513), StringTable.abv(1554886718), LongBarHeight(), spaces);

      // The first character of the parity string chooses the table for the first digit, and the
      // second character the table for the second digit.
      if (spat[0] == 'E')
      {
        //even parity
        if (IsWideChar(value[0]))
          BarWidthAdjustment(x + offset);
        else if (IsNarrowChar(value[0]))
          BarWidthAdjustment(x - offset);

        pattern = this.evenPatterns[value[0]];
      }
      else
      {
        //odd parity
        if (IsWideChar(value[0]))
          BarWidthAdjustment(x - offset);
        else if (IsNarrowChar(value[0]))
          BarWidthAdjustment(x + offset);

        pattern = this.oddPatterns[value[0]];
      }

      this.AddPattern(pattern, StringTable.abv(1554882560), LongBarHeight(), spaces);
      // Resets the width so an adjustment made for one digit does not carry over to the delimiter
      // or to the next digit.
      BarWidthAdjustment(x);
      this.AddPattern(StringTable.abv(1554878109), StringTable.abv(1554878356), LongBarHeight(), spaces);

      //next parity
      if (spat[1] == 'E')
      {
        //even parity
        if (IsWideChar(value[1]))
          BarWidthAdjustment(x + offset);
        else if (IsNarrowChar(value[1]))
          BarWidthAdjustment(x - offset);

        pattern = this.evenPatterns[value[1]];
      }
      else
      {
        //odd parity
        if (IsWideChar(value[1]))
          BarWidthAdjustment(x - offset);
        else if (IsNarrowChar(value[1]))
          BarWidthAdjustment(x + offset);

        pattern = this.oddPatterns[value[1]];
      }

      this.AddPattern(pattern, StringTable.abv(1554882560), LongBarHeight(), spaces);
      BarWidthAdjustment(x);
    }
    else
    {
      //SUPPLEMENT IS EAN-5
      int odd_total = 0;
      int even_total = 0;

      bool odd = true;

      // Same right-to-left alternation as ComputeCheckDigit, but the weights here are 3 and 9.
      for (i = value.Length - 1; i >= 0; i--)
      {
        if (odd)
          odd_total += int.Parse(value[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        else
          even_total += int.Parse(value[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);

        odd = !odd;
      }

      // For "52495" the odd total is 5+4+5=14 and the even total is 9+2=11, so 42+99=141.
      int total = odd_total * 3 + even_total * 9;

      string checksumStr = total.ToString(CultureInfo.InvariantCulture);

      // The last decimal digit of the total indexes the ten parity strings. The total 141 selects
      // entry 1.
      string switchpat = this.parityPatterns[int.Parse(checksumStr.Substring(checksumStr.Length - 1, 1), CultureInfo.InvariantCulture)];

      this.AddPattern(StringTable.abv(1554886513), StringTable.abv(1554886718), LongBarHeight(), spaces);

      for (i = 0; i < 5; i++)
      {
        if (switchpat[i] == 'E')
        {
          //even parity
          if (IsWideChar(value[i]))
            BarWidthAdjustment(x + offset);
          else if (IsNarrowChar(value[i]))
            BarWidthAdjustment(x - offset);

          pattern = evenPatterns[value[i]];
        }
        else
        {
          //odd parity
          if (IsWideChar(value[i]))
            BarWidthAdjustment(x - offset);
          else if (IsNarrowChar(value[i]))
            BarWidthAdjustment(x + offset);

          pattern = oddPatterns[value[i]];
        }

        this.AddPattern(pattern, StringTable.abv(1554882560), LongBarHeight(), spaces);
        BarWidthAdjustment(x);

        // The delimiter goes only between digits, so four are drawn for five digits.
        if (i < 4)
        {
          this.AddPattern(StringTable.abv(1554878109), StringTable.abv(1554878356), LongBarHeight(), spaces);
        }
      }
    }

    // Recorded before the height is restored, marking the horizontal extent of the supplement.
    Layout().SetSupplementEnd(CurrentX());

    //restore size
    LongBarHeight(currentX);
  }

  #region Private Members
  /// <summary>
  /// Both tables are keyed by the characters '0' to '9' only. parityPatterns has ten entries, one
  /// for each possible last digit of the five-digit checksum.
  /// </summary>
  private void InitPatterns()
  {
    evenPatterns = new Dictionary<char, string>();

    #region Even parity sequences
    evenPatterns.Add('0', StringTable.abv(1554887153));
    evenPatterns.Add('1', StringTable.abv(1554886916));
    evenPatterns.Add('2', StringTable.abv(1554886927));
    evenPatterns.Add('3', StringTable.abv(1554886930));
    evenPatterns.Add('4', StringTable.abv(1554886949));
    evenPatterns.Add('5', StringTable.abv(1554886952));
    evenPatterns.Add('6', StringTable.abv(1554886963));
    evenPatterns.Add('7', StringTable.abv(1554886982));
    evenPatterns.Add('8', StringTable.abv(1554886985));
    evenPatterns.Add('9', StringTable.abv(1554887004));
    #endregion
    #region Odd parity sequences
    oddPatterns = new Dictionary<char, string>();
    oddPatterns.Add('0', StringTable.abv(1554882680));
    oddPatterns.Add('1', StringTable.abv(1554882947));
    oddPatterns.Add('2', StringTable.abv(1554882966));
    oddPatterns.Add('3', StringTable.abv(1554882969));
    oddPatterns.Add('4', StringTable.abv(1554882988));
    oddPatterns.Add('5', StringTable.abv(1554882999));
    oddPatterns.Add('6', StringTable.abv(1554883002));
    oddPatterns.Add('7', StringTable.abv(1554887131));
    oddPatterns.Add('8', StringTable.abv(1554887150));
    oddPatterns.Add('9', StringTable.abv(1554883021));
    #endregion

    parityPatterns = new string[]
    {
      StringTable.abv(1554878365),
      StringTable.abv(1554878369),
      StringTable.abv(1554878389),
      StringTable.abv(1554878393),
      StringTable.abv(1554878413),
      StringTable.abv(1554878417),
      StringTable.abv(1554878437),
      StringTable.abv(1554878441),
      StringTable.abv(1554878461),
      StringTable.abv(1554878209)
    };
  }

  #endregion
}
