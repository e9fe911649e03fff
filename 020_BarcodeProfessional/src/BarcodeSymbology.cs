/*
 * Shared bar geometry and check-digit arithmetic used by the symbology classes, plus several
 * concrete symbologies, a table of mode field widths and a signature check. BarcodeSymbology keeps
 * a horizontal cursor and a bar collection. AddBar, AddPattern, AddBinaryPattern and
 * AddStartStopBar append rectangles at that cursor and move it right, so callers emit elements
 * left to right once the collection exists. Its static check-digit routines turn digit strings
 * into a check value and throw BarcodeException 13000 on null or empty input. The subclasses
 * validate text in SetValueText, then rebuild the stored value and the label text in PrepareSymbol
 * or DrawModules before handing off to the base drawing code.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Neodynamic.WebControls.BarcodeProfessional;

internal abstract class BarcodeSymbology
{
	private string valueText;

	/// <summary>
	/// Bar height used by the two-argument AddBar when tall bars are off. SetGuardHeight overwrites
	/// it with three guard heights, and SetWideAndNarrowBars overwrites it with the wideBarWidth
	/// value.
	/// </summary>
	private double narrowBar;

	/// <summary>
	/// Base unit width. AddPattern scales it by 1, by wideRatio or by a digit, and AddBinaryPattern
	/// uses it as the bar width.
	/// </summary>
	private double moduleWidth;

	private double wideRatio;

	private bool isDrawn;

	/// <summary>
	/// Running horizontal cursor. The AddBar, AddPattern, AddBinaryPattern and AddStartStopBar
	/// calls start drawing at it and move it right. The AddRectangle methods take explicit
	/// coordinates and leave it alone.
	/// </summary>
	private double xPosition;

	/// <summary>
	/// Full bar height in AddBinaryPattern, and also the baseline that its short bars sit on.
	/// </summary>
	private double wideBarWidth;

	private double minorBarWidth;

	private bool fitToWidth;

	private double barHeight;

	private bool useTallBars;

	private double guardHeight;

	private double quietZone;

	private double gapWidth;

	/// <summary>
	/// Added to every drawn bar's width and subtracted from every space's advance. A bar-space pair
	/// therefore still advances twice the factor. The constructor leaves it at zero.
	/// </summary>
	private double barSpacing;

	/// <summary>
	/// The constructor does not create this collection. The Add methods use the field directly, so
	/// it must first exist through GetBarCollection, SetBarCollection or ResetBarCollection.
	/// </summary>
	protected BarCollection barCollection;

	private object tag;

	private bool showLabel;

	private bool autoSize;

	private bool showChecksum;

	private string customText;

	private Hashtable properties;

	protected BarcodeSymbology()
	{
		narrowBar = 0.2;
		wideBarWidth = 0.2;
		minorBarWidth = 0.1;
		moduleWidth = 0.010416666666666666;
		wideRatio = 2.0;
		valueText = string.Empty;
		isDrawn = false;
		fitToWidth = true;
		barHeight = 0.25;
		useTallBars = false;
		xPosition = 0.0;
		gapWidth = 0.03;
		guardHeight = 0.08;
		quietZone = 0.02;
		showLabel = true;
		autoSize = true;
		showChecksum = true;
		customText = string.Empty;
		properties = new Hashtable();
	}

	public string GetCustomText()
	{
		return customText;
	}

	public void SetCustomText(string value)
	{
		customText = value;
	}

	public object GetTag()
	{
		return tag;
	}

	public void SetTag(object o)
	{
		tag = o;
	}

	public virtual string GetValueText()
	{
		return valueText;
	}

	public virtual void SetValueText(string value)
	{
		valueText = value;
	}

	public double GetNarrowBar()
	{
		return narrowBar;
	}

	public void SetNarrowBar(double value)
	{
		narrowBar = value;
	}

	public double GetModuleWidth()
	{
		return moduleWidth;
	}

	public void SetModuleWidth(double value)
	{
		moduleWidth = value;
	}

	public double GetWideRatio()
	{
		return wideRatio;
	}

	public void SetWideRatio(double value)
	{
		wideRatio = value;
	}

	public bool GetShowLabel()
	{
		return showLabel;
	}

	public void SetShowLabel(bool value)
	{
		showLabel = value;
	}

	public bool GetAutoSize()
	{
		return autoSize;
	}

	public void SetAutoSize(bool value)
	{
		autoSize = value;
	}

	public bool GetShowChecksum()
	{
		return showChecksum;
	}

	public void SetShowChecksum(bool value)
	{
		showChecksum = value;
	}

	public bool GetIsDrawn()
	{
		return isDrawn;
	}

	public void SetIsDrawn(bool value)
	{
		isDrawn = value;
	}

	public double GetWideBarWidth()
	{
		return wideBarWidth;
	}

	/// <summary>
	/// Sets both fields at once, so the AddBinaryPattern full bar height and the AddBar default bar
	/// height change together.
	/// </summary>
	public void SetWideAndNarrowBars(double value)
	{
		wideBarWidth = value;
		narrowBar = value;
	}

	public double GetMinorBarWidth()
	{
		return minorBarWidth;
	}

	public void SetMinorBarWidth(double value)
	{
		minorBarWidth = value;
	}

	public bool GetFitToWidth()
	{
		return fitToWidth;
	}

	public void SetFitToWidth(bool value)
	{
		fitToWidth = value;
	}

	public double GetBarHeight()
	{
		return barHeight;
	}

	public void SetBarHeight(double value)
	{
		barHeight = value;
	}

	public double GetXPosition()
	{
		return xPosition;
	}

	public void SetXPosition(double value)
	{
		xPosition = value;
	}

	public double GetGuardHeight()
	{
		return guardHeight;
	}

	public void SetGuardHeight(double value)
	{
		// Also sets narrowBar to three guard heights, which matches the tallest AddStartStopBar
		// bar. A later SetNarrowBar call undoes that match.
		guardHeight = value;
		narrowBar = value * 3.0;
	}

	public double GetQuietZone()
	{
		return quietZone;
	}

	public void SetQuietZone(double value)
	{
		quietZone = value;
	}

	public double GetGapWidth()
	{
		return gapWidth;
	}

	public void SetGapWidth(double value)
	{
		gapWidth = value;
	}

	public double GetBarSpacing()
	{
		return barSpacing;
	}

	public void SetBarSpacing(double value)
	{
		barSpacing = value;
	}

	internal void SetBarCollection(BarCollection value)
	{
		barCollection = value;
	}

	internal BarCollection GetBarCollection()
	{
		// Creates the collection on first use, so this getter never returns null.
		if (barCollection == null)
		{
			barCollection = new BarCollection();
		}
		return barCollection;
	}

	public Hashtable GetProperties()
	{
		return properties;
	}

	internal virtual void ResetBarCollection()
	{
		barCollection = new BarCollection();
	}

	/// <summary>
	/// Appends one element of a given width at the cursor: a filled rectangle when drawIt is true,
	/// otherwise only an advance for a space.
	/// </summary>
	internal void AddBar(bool drawIt, double factor)
	{
		if (drawIt)
		{
			ModuleRectangle item;
			// With tall bars the height is barHeight. Otherwise the bar is narrowBar high.
			if (useTallBars)
			{
				item = new ModuleRectangle(xPosition, 0.0, factor + barSpacing, barHeight);
			}
			else
			{
				item = new ModuleRectangle(xPosition, 0.0, factor + barSpacing, narrowBar);
			}
			barCollection.GetRectangles().Add(item);
			xPosition += factor + barSpacing;
		}
		else
		{
			// A space only moves the cursor, and subtracting barSpacing takes back the extra width
			// the bar before it used. With factor 0.01 and barSpacing 0.002, a bar spans 0.012 and
			// the following space advances 0.008.
			xPosition += factor - barSpacing;
		}
	}

	/// <summary>
	/// Works like the two-argument form, but takes an explicit height and top offset and ignores
	/// useTallBars.
	/// </summary>
	internal void AddBar(bool drawIt, double factor, double height, double yAdjust)
	{
		if (drawIt)
		{
			barCollection.GetRectangles().Add(new ModuleRectangle(xPosition, yAdjust, factor + barSpacing, height));
			xPosition += factor + barSpacing;
		}
		else
		{
			xPosition += factor - barSpacing;
		}
	}

	/// <summary>
	/// ucString gives each element's width and ucPattern marks each as bar ('b') or space. For
	/// example, widths "nw3" with pattern "bsb" and a module of 0.01 give a 0.01 bar, a space of
	/// 0.01 times wideRatio, then a 0.03 bar.
	/// </summary>
	internal void AddPattern(string ucString, string ucPattern)
	{
		// The loop runs over ucPattern's length, so ucString must be at least as long. A width
		// character other than 'n', 'w' or a digit adds nothing and does not move the cursor.
		for (int i = 0; i < ucPattern.Length; i++)
		{
			if (ucString[i] == 'n')
			{
				AddBar(ucPattern[i] == 'b', moduleWidth);
			}
			else if (ucString[i] == 'w')
			{
				AddBar(ucPattern[i] == 'b', moduleWidth * wideRatio);
			}
			else if (BarcodeHelpers.IsDigit(ucString[i]))
			{
				// Subtracting 48 turns the digit character into its value, so '3' means a run of
				// three modules.
				AddBar(ucPattern[i] == 'b', moduleWidth * (double)(ucString[i] - 48));
			}
		}
	}

	/// <summary>
	/// Same mapping as the two-argument overload, but every bar gets the given height and top
	/// offset.
	/// </summary>
	internal void AddPattern(string ucString, string ucPattern, double height, double yAdjust)
	{
		for (int i = 0; i < ucPattern.Length; i++)
		{
			if (ucString[i] == 'n')
			{
				AddBar(ucPattern[i] == 'b', moduleWidth, height, yAdjust);
			}
			else if (ucString[i] == 'w')
			{
				AddBar(ucPattern[i] == 'b', moduleWidth * wideRatio, height, yAdjust);
			}
			else if (BarcodeHelpers.IsDigit(ucString[i]))
			{
				AddBar(ucPattern[i] == 'b', moduleWidth * (double)(ucString[i] - 48), height, yAdjust);
			}
		}
	}

	/// <summary>
	/// Draws one bar per character. '0' gives a short bar of height minorBarWidth that rests on the
	/// wideBarWidth baseline, and any other character gives a full bar from the top. With the
	/// defaults (0.2 and 0.1), a short bar spans y 0.1 to 0.2.
	/// </summary>
	internal void AddBinaryPattern(string pattern)
	{
		for (int i = 0; i < pattern.Length; i++)
		{
			if (pattern[i] == '0')
			{
				barCollection.GetRectangles().Add(new ModuleRectangle(xPosition, wideBarWidth - minorBarWidth, moduleWidth + barSpacing, minorBarWidth));
			}
			else
			{
				barCollection.GetRectangles().Add(new ModuleRectangle(xPosition, 0.0, moduleWidth + barSpacing, wideBarWidth));
			}
			// The step is one module plus one wide space, whatever the character.
			xPosition += moduleWidth + moduleWidth * wideRatio;
		}
	}

	internal void AddRectangle(double x, double y, double size)
	{
		barCollection.GetRectangles().Add(new ModuleRectangle(x, y, size, size));
	}

	internal void AddRectangleOfType(double x, double y, double size, int start)
	{
		barCollection.GetRectangles().Add(new ModuleRectangle(x, y, size, size, start));
	}

	internal void AddRectangleFlagged(double x, double y, double width, double height, bool border)
	{
		barCollection.GetRectangles().Add(new ModuleRectangle(x, y, width, height, border));
	}

	/// <summary>
	/// Takes only the first encoded byte. A character outside code page 1252 comes back as whatever
	/// the encoding's fallback produces.
	/// </summary>
	public byte ToCp1252Byte(char c)
	{
		return Encoding.GetEncoding(1252).GetBytes(c.ToString(CultureInfo.InvariantCulture))[0];
	}

	public string DecodeCp1252(byte[] byteArray)
	{
		Encoding encoding = Encoding.GetEncoding(1252);
		return encoding.GetString(byteArray);
	}

	public byte[] EncodeCp1252(string cp1251s)
	{
		return Encoding.GetEncoding(1252).GetBytes(cp1251s);
	}

	/// <summary>
	/// Linear search that returns the first matching index, or -1. String.CompareTo is
	/// culture-sensitive, so equality follows current-culture rules rather than ordinal comparison.
	/// </summary>
	public static int FindIndex(string[] ucTable, string ucChar)
	{
		for (int i = 0; i < ucTable.Length; i++)
		{
			if (ucTable[i].CompareTo(ucChar) == 0)
			{
				return i;
			}
		}
		return -1;
	}

	public static int FindIndex(int[] ucTable, int val)
	{
		for (int i = 0; i < ucTable.Length; i++)
		{
			if (ucTable[i] == val)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Compares only against the first element of each row and returns that row's index.
	/// </summary>
	public static int FindIndex(string[][] ucTable, string ucChar)
	{
		for (int i = 0; i < ucTable.Length; i++)
		{
			if (ucChar.CompareTo(ucTable[i][0]) == 0)
			{
				return i;
			}
		}
		return -1;
	}

	internal void SetUseTallBars(bool drawIt)
	{
		useTallBars = drawIt;
	}

	/// <summary>
	/// Draws one bar whose vertical extent depends on the character. '0'/'F' spans 3 guard heights
	/// from the top, '1'/'A' spans 2 from the top, '2'/'D' spans 2 starting one guard height down,
	/// and '3'/'T' spans 1 starting one guard height down.
	/// </summary>
	internal void AddStartStopBar(char pattern)
	{
		switch (pattern)
		{
		case '0':
		case 'F':
			barCollection.GetRectangles().Add(new ModuleRectangle(xPosition, 0.0, quietZone + barSpacing, guardHeight * 3.0));
			break;
		case '2':
		case 'D':
			barCollection.GetRectangles().Add(new ModuleRectangle(xPosition, guardHeight, quietZone + barSpacing, guardHeight * 2.0));
			break;
		case '1':
		case 'A':
			barCollection.GetRectangles().Add(new ModuleRectangle(xPosition, 0.0, quietZone + barSpacing, guardHeight * 2.0));
			break;
		case '3':
		case 'T':
			barCollection.GetRectangles().Add(new ModuleRectangle(xPosition, guardHeight, quietZone + barSpacing, guardHeight));
			break;
		}
		// The cursor advances even for a character that matched no case, which leaves an empty
		// slot.
		xPosition += quietZone + gapWidth;
	}

	/// <summary>
	/// Works from the right, with the rightmost digit weighted 3 and weights alternating 3,1.
	/// Non-digit characters make int.Parse throw. For "12": 2×3 + 1 = 7, and 10 − 7 gives 3.
	/// </summary>
	public static int ComputeEanCheckDigit(string input)
	{
		if (input != null && input.Length > 0)
		{
			bool flag = true;
			int num = 0;
			int num2 = 0;
			for (int num3 = input.Length - 1; num3 >= 0; num3--)
			{
				if (flag)
				{
					num2 += int.Parse(input[num3].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
				}
				else
				{
					num += int.Parse(input[num3].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
				}
				flag = !flag;
			}
			int num4 = (num2 * 3 + num) % 10;
			// A weighted sum ending in 0 yields check 0 rather than 10.
			if (num4 != 0)
			{
				num4 = 10 - num4;
			}
			return num4;
		}
		throw new BarcodeException(13000);
	}

	/// <summary>
	/// Works from the left: even positions (0, 2, …) are weighted 4 and odd positions 9. For "12":
	/// 2×9 + 1×4 = 22, so the check is 10 − 2 = 8.
	/// </summary>
	public static int ComputeCheckDigit9And4(string input)
	{
		if (input != null && input.Length > 0)
		{
			bool flag = false;
			int num = 0;
			int num2 = 0;
			for (int i = 0; i < input.Length; i++)
			{
				if (flag)
				{
					num2 += int.Parse(input[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
				}
				else
				{
					num += int.Parse(input[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
				}
				flag = !flag;
			}
			int num3 = (num2 * 9 + num * 4) % 10;
			if (num3 != 0)
			{
				num3 = 10 - num3;
			}
			return num3;
		}
		throw new BarcodeException(13000);
	}

	/// <summary>
	/// Doubles the digits at even positions counted from the left (0, 2, …) and adds the odd
	/// positions unchanged. For "79": 7×2 = 14 becomes 1+4 = 5, plus 9 gives 14, so the check is 6.
	/// </summary>
	public static int ComputeLuhnCheckDigit(string input)
	{
		if (input != null && input.Length > 0)
		{
			bool flag = false;
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			for (int i = 0; i < input.Length; i++)
			{
				if (flag)
				{
					num2 += int.Parse(input[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
				}
				else
				{
					num3 = int.Parse(input[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) * 2;
					if (num3 > 9)
					{
						// A doubled digit above 9 lies between 10 and 18, so it always has exactly
						// two decimal digits to add.
						num += int.Parse(num3.ToString().Substring(0, 1)) + int.Parse(num3.ToString().Substring(1, 1));
					}
					else
					{
						num += num3;
					}
				}
				flag = !flag;
			}
			int num4 = (num2 + num) % 10;
			if (num4 != 0)
			{
				num4 = 10 - num4;
			}
			return num4;
		}
		throw new BarcodeException(13000);
	}

	/// <summary>
	/// Same weights as ComputeEanCheckDigit but counted from the left, with the first digit
	/// weighted 1. Both give the same result for even-length input only. For "123": 1 + 2×3 + 3 =
	/// 10, so forward gives 0 while the right-to-left method gives 6.
	/// </summary>
	public static int ComputeEanCheckDigitForward(string input)
	{
		if (input != null && input.Length > 0)
		{
			bool flag = false;
			int num = 0;
			int num2 = 0;
			for (int i = 0; i < input.Length; i++)
			{
				if (flag)
				{
					num2 += int.Parse(input[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
				}
				else
				{
					num += int.Parse(input[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
				}
				flag = !flag;
			}
			int num3 = (num2 * 3 + num) % 10;
			if (num3 != 0)
			{
				num3 = 10 - num3;
			}
			return num3;
		}
		throw new BarcodeException(13000);
	}

	/// <summary>
	/// Sums odd-position digits times 11 plus even-position digits, then adds up the decimal digits
	/// of that total and takes it mod 10. There is no ten's complement. For "12": 2×11 + 1 = 23,
	/// then 2+3 = 5.
	/// </summary>
	public static int ComputeCheckDigitSumOfDigits(string input)
	{
		if (input != null && input.Length > 0)
		{
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			bool flag = false;
			num = 0;
			for (int i = 0; i < input.Length; i++)
			{
				if (flag)
				{
					num3 += int.Parse(input[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
				}
				else
				{
					num2 += int.Parse(input[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
				}
				flag = !flag;
			}
			num = num3 * 11 + num2;
			string text = num.ToString();
			num = 0;
			int num4 = 0;
			while (num4 < text.Length)
			{
				num += int.Parse(text.Substring(num4, 1));
				num4++;
			}
			return num % 10;
		}
		throw new BarcodeException(13000);
	}

	/// <summary>
	/// Weights each character code by its position plus 2 and returns the sum mod 97, a value from
	/// 0 to 96. For "AB": 65×2 + 66×3 = 328, and 328 mod 97 = 37.
	/// </summary>
	public static int ComputeMod97Check(string input)
	{
		if (input != null && input.Length > 0)
		{
			int num = 0;
			for (int i = 0; i < input.Length; i++)
			{
				// The byte cast keeps only the low 8 bits of each UTF-16 code unit.
				num += (byte)input[i] * (i + 2);
			}
			return num % 97;
		}
		throw new BarcodeException(13000);
	}

	/// <summary>
	/// The whole string must fit in a long, so more than 18 digits throws OverflowException.
	/// </summary>
	public static int ComputeMod7Check(string input)
	{
		if (input != null && input.Length > 0)
		{
			return (int)(long.Parse(input) % 7);
		}
		throw new BarcodeException(13000);
	}

	/// <summary>
	/// Accepts exactly eight digits and returns 11 minus the weighted sum mod 11, or 0 when the
	/// remainder is 0.
	/// </summary>
	public static int ComputeModulo11Check(string input)
	{
		if (input != null && input.Length == 8)
		{
			// The weights come from a resource string, and each character is read as a digit by
			// subtracting '0'. That string must supply at least eight positions.
			string text = ResourceStrings.GetString(2108214130);
			int num = 0;
			for (int i = 0; i < input.Length; i++)
			{
				num += ((byte)input[i] - 48) * ((byte)text[i] - 48);
			}
			int num2 = num % 11;
			// Remainder 1 would need a check value of 10, which is not a single digit, so it is
			// rejected.
			if (num2 == 1)
			{
				throw new BarcodeException(13000);
			}
			num2 = ((num2 != 0) ? (11 - num2) : 0);
			return num2;
		}
		throw new BarcodeException(13000);
	}

	/// <summary>
	/// Regex.IsMatch succeeds on a match anywhere in value unless the pattern itself is anchored.
	/// </summary>
	public static bool IsMatchPattern(string value, string pattern)
	{
		return Regex.IsMatch(value, pattern);
	}

	/// <summary>
	/// The base class reports every value as invalid, and subclasses that validate override this.
	/// </summary>
	public virtual bool IsValid()
	{
		return false;
	}
}
internal sealed class ValidatedTextSymbology : DelimitedBarcodeBase
{
	/// <summary>
	/// Decides whether PrepareSymbol sets the label to the TextHelper-formatted text or to the raw
	/// rebuilt value.
	/// </summary>
	private bool isEncoded;

	/// <summary>
	/// The value with its resource prefix removed. PrepareSymbol rebuilds from it each time, so the
	/// prefix and check character are never added twice.
	/// </summary>
	private string cleanValue;

	public ValidatedTextSymbology()
	{
		isEncoded = true;
		cleanValue = string.Empty;
	}

	public bool GetIsEncoded()
	{
		return isEncoded;
	}

	public void SetIsEncoded(bool value)
	{
		isEncoded = value;
	}

	public override string GetValueText()
	{
		return base.GetValueText();
	}

	public override void SetValueText(string value)
	{
		cleanValue = TextHelper.StripPrefix(value, ResourceStrings.GetString(2108198054));
		// The value is accepted if any one of the four resource patterns matches. Otherwise
		// exception 11000 is thrown and the stored value stays as it was.
		if (BarcodeSymbology.IsMatchPattern(cleanValue, ResourceStrings.GetString(2108198063)) || BarcodeSymbology.IsMatchPattern(cleanValue, ResourceStrings.GetString(2108197671)) || BarcodeSymbology.IsMatchPattern(cleanValue, ResourceStrings.GetString(2108197698)) || BarcodeSymbology.IsMatchPattern(cleanValue, ResourceStrings.GetString(2108197790)))
		{
			base.SetValueText(cleanValue);
			return;
		}
		throw new BarcodeException(11000);
	}

	/// <summary>
	/// Rebuilds the value as prefix + cleanValue + check character, computed over the prefixed
	/// text, then lets the base class draw it with its own label hidden.
	/// </summary>
	protected override void PrepareSymbol()
	{
		SetIsDrawn(value: false);
		SetShowLabel(false);
		StringBuilder stringBuilder = new StringBuilder(ResourceStrings.GetString(2108198054));
		stringBuilder.Append(cleanValue);
		stringBuilder.Append(TextHelper.ComputeCheckCharacter(stringBuilder.ToString()));
		// Writes through base, so the rebuilt string is stored without the pattern check in this
		// class's override.
		base.SetValueText(stringBuilder.ToString());
		base.PrepareSymbol();
		if (GetShowChecksum())
		{
			if (isEncoded)
			{
				SetCustomText(TextHelper.FormatReadable(base.GetValueText()));
			}
			else
			{
				SetCustomText(base.GetValueText());
			}
		}
	}
}
internal sealed class ExpiryValidator
{
	private static long referenceTicks;

	internal static byte[] patternTableA;

	internal static byte[] patternTableB;

	internal static byte[] patternTableC;

	internal static byte[] patternTableD;

	internal static byte[] patternTableE;

	internal static byte[] patternTableF;

	internal static int GetDaysSinceReference(long expirationDate)
	{
		// Divides the tick difference by 864,000,000,000, the number of 100-nanosecond ticks in a
		// day, giving whole days truncated toward zero.
		return (int)((referenceTicks - expirationDate) / 864000000000L);
	}

	/// <summary>
	/// Concatenates every ASCII digit from position from to the end, skipping other characters, and
	/// parses the result. For "ab12-3x4" from 0 this gives 1234. With no digits it returns 0, and
	/// too many digits throw OverflowException.
	/// </summary>
	private static long ExtractNumber(string val, int from)
	{
		long result = 0L;
		StringBuilder stringBuilder = new StringBuilder();
		byte code = 0;
		for (int i = from; i < val.Length; i++)
		{
			code = (byte)val[i];
			if (code >= 48 && code <= 57)
			{
				stringBuilder.Append(val[i]);
			}
		}
		if (stringBuilder.Length > 0)
		{
			return long.Parse(stringBuilder.ToString());
		}
		return result;
	}

	/// <summary>
	/// Returns false only when the signature verifies and the age check does not trip. Null or
	/// blank inputs, a failed verification, any exception, or an age over 30 days all return true.
	/// </summary>
	internal static bool IsLicenseValid(string licenseKey, string signatureBase64, byte[] keyPart1, byte[] keyPart2, byte[] keyPart3)
	{
		if (licenseKey != null && signatureBase64 != null)
		{
			licenseKey = licenseKey.Trim();
			signatureBase64 = signatureBase64.Trim();
			if (licenseKey.Length == 0 || signatureBase64.Length == 0)
			{
				return true;
			}
			try
			{
				RsaVerifier verifier = new RsaVerifier(keyPart1, keyPart2, keyPart3);
				// flag is true when the signature does not verify, and it is the value the method
				// returns.
				bool flag = !verifier.Verify(Encoding.Unicode.GetBytes(licenseKey), ByteArrayFormatter.FromBase64String(signatureBase64));
				if (!flag)
				{
					// A marker found after position 0 enables the age check. Digits from 8
					// characters past the marker's start onward are read as a tick value.
					int num = licenseKey.IndexOf(ConstantTables.TextValueD);
					if (num > 0)
					{
						try
						{
							// More than 30 whole days between referenceTicks and that value sets
							// the result to true. An overflow while parsing also does so, through
							// the catch.
							if (GetDaysSinceReference(ExtractNumber(licenseKey, num + 8)) > 30)
							{
								flag = true;
							}
						}
						catch
						{
							flag = true;
						}
					}
				}
				return flag;
			}
			catch
			{
				return true;
			}
		}
		return true;
	}
}
internal sealed class CheckedTextSymbology : MicroQrCodeEncoder
{
	/// <summary>
	/// When set, DrawModules validates the value first, and any exception from that stops drawing.
	/// </summary>
	private bool showHeader;

	public bool GetShowHeader()
	{
		return showHeader;
	}

	public void SetShowHeader(bool value)
	{
		showHeader = value;
	}

	/// <summary>
	/// Turns the raw value into its expanded form, then lets the base encoder draw it.
	/// </summary>
	protected override void DrawModules()
	{
		if (GetShowHeader())
		{
			Code128Barcode2.ValidateEncodedData(GetValueText());
		}
		// The label is taken from the value before expansion, and only when no custom text was
		// supplied.
		if (GetShowChecksum() && string.IsNullOrEmpty(GetCustomText()))
		{
			SetCustomText(Code128Barcode2.NormalizeDataString(GetValueText()));
		}
		SetProcessEscapes(true);
		string text = Code128Barcode2.ExpandAiData(GetValueText());
		// Replaces each 'È' with the ASCII group separator (0x1D) and stores the prefixed result.
		// GetValueText afterwards returns this expanded form.
		SetValueText(ResourceStrings.GetString(2108222478) + text.Replace('È', '\u001d'));
		base.DrawModules();
	}
}
internal sealed class GroupedCodeSymbology : DelimitedBarcodeBase
{
	public GroupedCodeSymbology()
	{
		SetIsDrawn(value: false);
		// A wide element is three modules here, and bars drawn without tall bars are 0.2 high.
		SetWideRatio(3.0);
		SetNarrowBar(0.2);
	}

	public override string GetValueText()
	{
		return base.GetValueText();
	}

	public override void SetValueText(string value)
	{
		// A value is accepted only if the resource pattern matches. Every occurrence of the
		// separator string is then removed before storing.
		if (Regex.IsMatch(value, ResourceStrings.GetString(2108200470)))
		{
			string sa = value.Replace(ResourceStrings.GetString(2108212417), string.Empty);
			base.SetValueText(sa);
			return;
		}
		throw new BarcodeException(11000);
	}

	protected override void PrepareSymbol()
	{
		base.PrepareSymbol();
		if (GetShowChecksum())
		{
			// Splits the stored value into groups of 5, 6, 6 and 2 characters with the separator
			// between them, so it needs at least 19 characters or Substring throws. For
			// "1234567890123456789" the groups are 12345, 678901, 234567 and 89.
			SetCustomText(ResourceStrings.GetString(2108200515) + GetValueText().Substring(0, 5) + ResourceStrings.GetString(2108212417) + GetValueText().Substring(5, 6) + ResourceStrings.GetString(2108212417) + GetValueText().Substring(11, 6) + ResourceStrings.GetString(2108212417) + GetValueText().Substring(17, 2));
		}
	}
}
internal sealed class ErrorCorrectionLevel
{
	internal static readonly ErrorCorrectionLevel Level7;

	internal static readonly ErrorCorrectionLevel Level8;

	internal static readonly ErrorCorrectionLevel Level9;

	internal static readonly ErrorCorrectionLevel Level10;

	/// <summary>
	/// Count field widths for the three QR version ranges. This is empty for the table-driven
	/// entries.
	/// </summary>
	private int[] codewordCounts;

	/// <summary>
	/// True for entries whose widths are looked up in the static tables by version index.
	/// </summary>
	internal bool isStandard;

	internal static readonly ErrorCorrectionLevel Level6;

	internal static readonly ErrorCorrectionLevel Level11;

	private uint levelId;

	internal static readonly ErrorCorrectionLevel Level0;

	internal static readonly ErrorCorrectionLevel Level1;

	internal static readonly ErrorCorrectionLevel Level2;

	internal static readonly ErrorCorrectionLevel Level3;

	internal static readonly ErrorCorrectionLevel Level4;

	internal static readonly ErrorCorrectionLevel Level5;

	private static int[] codewordTable1;

	private static int[] codewordTable2;

	private static int[] codewordTable3;

	private static int[] codewordTable4;

	/// <summary>
	/// The QR Code modes (ISO/IEC 18004) and the rectangular Micro QR modes (ISO/IEC 23941), each
	/// with its mode indicator and character count field widths. QR modes give the width for
	/// versions 1-9, 10-26 and 27-40; rectangular Micro QR modes read their table per version
	/// R7x43 to R17x139. ECI and FNC1 have no count field.
	/// </summary>
	static ErrorCorrectionLevel()
	{
		Level0 = new ErrorCorrectionLevel(false, 1u, 10, 12, 14);
		Level1 = new ErrorCorrectionLevel(false, 2u, 9, 11, 13);
		Level2 = new ErrorCorrectionLevel(false, 4u, 8, 16, 16);
		Level3 = new ErrorCorrectionLevel(false, 8u, 8, 10, 12);
		Level4 = new ErrorCorrectionLevel(false, 7u, 0, 0, 0);
		Level5 = new ErrorCorrectionLevel(false, 5u, 0, 0, 0);
		Level6 = new ErrorCorrectionLevel(true, 1u);
		Level7 = new ErrorCorrectionLevel(true, 2u);
		Level8 = new ErrorCorrectionLevel(true, 3u);
		Level9 = new ErrorCorrectionLevel(true, 4u);
		Level10 = new ErrorCorrectionLevel(true, 7u);
		Level11 = new ErrorCorrectionLevel(true, 5u);
		codewordTable1 = new int[] { 4, 5, 6, 7, 7, 5, 6, 7, 7, 8, 4, 6, 7, 7, 8, 8, 5, 6, 7, 7, 8, 8, 7, 7, 8, 8, 9, 7, 8, 8, 8, 9 };
		codewordTable2 = new int[] { 3, 5, 5, 6, 6, 5, 5, 6, 6, 7, 4, 5, 6, 6, 7, 7, 5, 6, 6, 7, 7, 8, 6, 6, 7, 7, 8, 6, 7, 7, 8, 8 };
		codewordTable3 = new int[] { 3, 4, 5, 5, 6, 4, 5, 5, 6, 6, 3, 5, 5, 6, 6, 7, 4, 5, 6, 6, 7, 7, 6, 6, 7, 7, 7, 6, 6, 7, 7, 8 };
		codewordTable4 = new int[] { 2, 3, 4, 5, 5, 3, 4, 5, 5, 6, 2, 4, 5, 5, 6, 6, 3, 5, 5, 6, 6, 7, 5, 5, 6, 6, 7, 5, 6, 6, 6, 7 };
	}

	private ErrorCorrectionLevel(bool standard, uint id, params int[] counts)
	{
		levelId = id;
		codewordCounts = counts;
		isStandard = standard;
	}

	internal uint GetLevelId()
	{
		return levelId;
	}

	internal int[] GetCodewordCounts()
	{
		return codewordCounts;
	}

	/// <summary>
	/// Returns the count field width for a size index. Table-driven entries index their table at
	/// sizeDim − 1, so sizeDim must be between 1 and 32.
	/// </summary>
	internal int GetCodewordCount(int sizeDim)
	{
		if (isStandard)
		{
			int result;
			if (GetLevelId() == 1u)
			{
				result = codewordTable1[sizeDim - 1];
			}
			else if (GetLevelId() == 2u)
			{
				result = codewordTable2[sizeDim - 1];
			}
			else if (GetLevelId() == 3u)
			{
				result = codewordTable3[sizeDim - 1];
			}
			else
			{
				// Table-driven entries with ids 5 and 7 have no count field and return 0.
				if (GetLevelId() != 4u)
				{
					return 0;
				}
				result = codewordTable4[sizeDim - 1];
			}
			return result;
		}
		// (sizeDim + 7) / 17 maps versions to range slots. Versions 1–9 give 8–16, which is slot
		// 0. Version 10 gives 17, which is slot 1, and 26 still gives slot 1. Versions 27–40 give
		// 34–47, which is slot 2.
		return GetCodewordCounts()[(sizeDim + 7) / 17];
	}
}
internal sealed class Binary30Symbology : DelimitedBarcodeBase
{
	/// <summary>
	/// The eight digits kept by ParseValue.
	/// </summary>
	private string digits;

	public Binary30Symbology()
	{
		digits = string.Empty;
		SetIsDrawn(value: true);
	}

	public override string GetValueText()
	{
		return base.GetValueText();
	}

	public override void SetValueText(string value)
	{
		base.SetValueText(value);
		ParseValue(value);
	}

	/// <summary>
	/// Accepts 8 to 10 characters and keeps exactly eight. Null or empty input throws 10000, and a
	/// length or digit failure throws 11000.
	/// </summary>
	private void ParseValue(string value)
	{
		if (string.IsNullOrEmpty(value))
		{
			throw new BarcodeException(10000);
		}
		int length = value.Length;
		if (length > 10 || length < 8)
		{
			throw new BarcodeException(11000);
		}
		string text;
		if (length == 10)
		{
			// A 10-character value drops its first and last characters and keeps the middle eight.
			text = value.Substring(1, 8);
		}
		else if (length == 9)
		{
			// A 9-character value drops the leading resource prefix if present. Otherwise it drops
			// the last character.
			text = (value.StartsWith(ResourceStrings.GetString(2108211520)) ? value.Substring(1, 8) : value.Substring(0, 8));
		}
		else
		{
			text = value;
		}
		try
		{
			// The parse only checks that the eight characters form an int, and its result is
			// discarded.
			int.Parse(text);
		}
		catch
		{
			throw new BarcodeException(11000);
		}
		digits = text;
	}

	/// <summary>
	/// Adds the digits at positions 0, 2, 4 and 6, plus the digit sums of the doubled digits at
	/// positions 1, 3, 5 and 7 (units via % 10, tens via / 10), and returns the total mod 10. For
	/// "12345678": 16 + (4+8+2+6) + (0+0+1+1) = 38, so the check is 8.
	/// </summary>
	private int ComputeCheckDigit(string val)
	{
		int result;
		try
		{
			int num = 2 * int.Parse(val[1].ToString()) % 10 + 2 * int.Parse(val[3].ToString()) % 10 + 2 * int.Parse(val[5].ToString()) % 10 + 2 * int.Parse(val[7].ToString()) % 10;
			int num2 = 2 * int.Parse(val[1].ToString()) / 10 + 2 * int.Parse(val[3].ToString()) / 10 + 2 * int.Parse(val[5].ToString()) / 10 + 2 * int.Parse(val[7].ToString()) / 10;
			result = (int.Parse(val[0].ToString()) + int.Parse(val[2].ToString()) + int.Parse(val[4].ToString()) + int.Parse(val[6].ToString()) + num + num2) % 10;
		}
		catch
		{
			throw new BarcodeException(13000);
		}
		return result;
	}

	/// <summary>
	/// Maps 0–31 to one character by char code, skipping some letters. 0–9 become digits, 10–12
	/// become 'B'–'D', 13–15 become 'F'–'H', 16–20 become 'J'–'N', and 21–31 become 'P'–'Z'.
	/// </summary>
	private char ToBase32Char(string binary)
	{
		int num = Convert.ToInt32(binary, 2);
		if (num < 10)
		{
			return num.ToString()[0];
		}
		if (num >= 10 && num <= 12)
		{
			return (char)(num + 56);
		}
		if (num >= 13 && num <= 15)
		{
			return (char)(num + 57);
		}
		if (num >= 16 && num <= 20)
		{
			return (char)(num + 58);
		}
		return (char)(num + 59);
	}

	/// <summary>
	/// Draws the '*' start pattern, six base-32 characters that encode the nine-digit number, and
	/// the '*' stop pattern. A one-module space follows the start pattern and each data character.
	/// </summary>
	protected override void PrepareSymbol()
	{
		AddPattern((string)Patterns['*'], DelimitedBarcodeBase.BarSpacePattern);
		AddBar(drawIt: false, GetModuleWidth());
		int num;
		try
		{
			num = ComputeCheckDigit(digits);
		}
		catch (Exception ex)
		{
			throw ex;
		}
		// Appends the check digit to a copy, giving 9 digits and keeping digits for later builds.
		string withCheck = digits + num;
		// Nine digits are at most 999,999,999, below 2^30 = 1,073,741,824, so the number fits both
		// an int and a 30-bit field, which the loop reads as six 5-bit groups.
		string text = Convert.ToString(int.Parse(withCheck), 2).PadLeft(30, '0');
		for (int num2 = 0; num2 < text.Length; num2 += 5)
		{
			char c = ToBase32Char(text.Substring(num2, 5));
			AddPattern((string)Patterns[c], DelimitedBarcodeBase.BarSpacePattern);
			AddBar(drawIt: false, GetModuleWidth());
		}
		// The label shows the resource prefix and all nine digits, including any leading zeros
		// that the numeric conversion dropped.
		SetCustomText(ResourceStrings.GetString(2108211520) + withCheck);
		AddPattern((string)Patterns['*'], DelimitedBarcodeBase.BarSpacePattern);
	}
}
