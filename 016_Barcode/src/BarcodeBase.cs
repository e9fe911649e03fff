using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// The base of every encoder that RenderOptions.Build creates: it holds the encoder's settings,
/// lays the bars out from left to right (a cursor moves along as bars and spaces are added) into a
/// BarCollection, and keeps the human-readable text and the render info. Ported from the sibling
/// product's BarcodeBase (part 001). Build sets the settings, calls Encode and reads the bars,
/// the text and the info back. An encoder overrides Validate: it checks its text, calls
/// base.Validate (which starts a new collection) and adds its bars; GetText/SetText are the text
/// it encodes. Lengths are in inches.
/// The encoders of this part were named apart from one another, so the members also stand under
/// the names they call them by (after the members, grouped by member).
/// </summary>
internal abstract class BarcodeBase
{
	private string text;
	private string result;
	private object tag;
	private double barHeight;
	private double barWidth;
	private double barRatio;
	private bool displayStartStopChar = true;
	private bool displayChecksum = true;
	private bool displayCode = true;
	private bool addChecksum;
	private double tallBarHeight;
	private double shortBarHeight;
	private bool extendedGuardBars;
	private double guardBarHeight;
	private double cursorX;
	private double postalTallBarHeight;
	private double postalShortBarHeight;
	private double postalBarWidth;
	private double extraSpacing;
	private bool altHeight;
	private BarCollection renderState = new BarCollection();
	private Hashtable renderInfo = new Hashtable();

	/// <summary>
	/// The defaults of the sibling product: a 0.2 in bar height, one-pixel (1/96 in) bars with a
	/// wide-to-narrow ratio of 2, extended guard bars 0.25 in high, and the 4-state sizes.
	/// </summary>
	protected BarcodeBase()
	{
		barHeight = 0.2;
		tallBarHeight = 0.2;
		shortBarHeight = 0.1;
		barWidth = 0.010416666666666666;
		barRatio = 2.0;
		text = string.Empty;
		result = string.Empty;
		extendedGuardBars = true;
		guardBarHeight = 0.25;
		postalBarWidth = 0.03;
		postalTallBarHeight = 0.08;
		postalShortBarHeight = 0.02;
	}

	public virtual string GetText() { return text; }
	public virtual void SetText(string value) { text = value; }

	/// <summary>The human-readable text the encoder made.</summary>
	public string GetResult() { return result; }
	public void SetResult(string value) { result = value; }

	/// <summary>The check character (or digits) the encoder computed.</summary>
	public object GetTag() { return tag; }
	public void SetTag(object value) { tag = value; }

	public double GetBarHeight() { return barHeight; }
	public void SetBarHeight(double value) { barHeight = value; }
	public double GetBarWidth() { return barWidth; }
	public void SetBarWidth(double value) { barWidth = value; }
	public double GetBarRatio() { return barRatio; }
	public void SetBarRatio(double value) { barRatio = value; }
	public bool GetDisplayStartStopChar() { return displayStartStopChar; }
	public void SetDisplayStartStopChar(bool value) { displayStartStopChar = value; }
	public bool GetDisplayChecksum() { return displayChecksum; }
	public void SetDisplayChecksum(bool value) { displayChecksum = value; }
	public bool GetDisplayCode() { return displayCode; }
	public void SetDisplayCode(bool value) { displayCode = value; }

	/// <summary>Whether the encoder adds its check character (Build's ShowText).</summary>
	public bool GetShowText() { return addChecksum; }
	public void SetShowText(bool value) { addChecksum = value; }

	/// <summary>The heights of the tall and short bars of the 2-state postal codes.</summary>
	public double GetTallBarHeight() { return tallBarHeight; }
	public void SetTallBarHeight(double value) { tallBarHeight = value; }
	public double GetShortBarHeight() { return shortBarHeight; }
	public void SetShortBarHeight(double value) { shortBarHeight = value; }

	public bool GetExtendedGuardBars() { return extendedGuardBars; }
	public void SetExtendedGuardBars(bool value) { extendedGuardBars = value; }
	public double GetGuardBarHeight() { return guardBarHeight; }
	public void SetGuardBarHeight(double value) { guardBarHeight = value; }
	public double GetCursorX() { return cursorX; }
	public void SetCursorX(double value) { cursorX = value; }

	/// <summary>
	/// The 4-state postal codes: the tracker height (a full bar is three trackers high, an
	/// ascender or descender two), the bar width and the space between bars.
	/// </summary>
	public double GetPostalTallBarHeight() { return postalTallBarHeight; }
	public void SetPostalTallBarHeight(double value) { postalTallBarHeight = value; }
	public double GetPostalShortBarHeight() { return postalShortBarHeight; }
	public void SetPostalShortBarHeight(double value) { postalShortBarHeight = value; }
	public double GetPostalBarWidth() { return postalBarWidth; }
	public void SetPostalBarWidth(double value) { postalBarWidth = value; }

	/// <summary>
	/// The bar width adjustment: added to every bar and taken from every space, so the symbol's
	/// length does not change.
	/// </summary>
	public double GetExtraSpacing() { return extraSpacing; }
	public void SetExtraSpacing(double value) { extraSpacing = value; }

	internal BarCollection GetRenderState() { return renderState; }
	internal void SetRenderState(BarCollection value) { renderState = value; }
	public Hashtable GetRenderInfo() { return renderInfo; }

	/// <summary>A rectangle given its size, or an ellipse (Code 49's rows, the dot codes).</summary>
	internal void AddRectangleFilled(double x, double y, double width, double height, bool isCircle)
	{
		renderState.GetBars().Add(new BarRect(x, y, width, height, isCircle));
	}

	/// <summary>While set, bars take the guard-bar height (the EAN/UPC guards).</summary>
	internal void SetAltHeight(bool value) { altHeight = value; }

	/// <summary>What Build calls: checks the text and lays out the bars.</summary>
	internal void Encode()
	{
		Validate();
	}

	/// <summary>
	/// Starts a new bar collection at the left edge. Encoders override it to check their text,
	/// call it, and then add their bars.
	/// </summary>
	internal virtual void Validate()
	{
		renderState = new BarCollection();
		cursorX = 0.0;
	}

	/// <summary>Whether the encoder supports its current settings; no caller asks.</summary>
	public virtual bool IsEnabled()
	{
		return false;
	}

	/// <summary>
	/// Adds a bar (or, when isBar is false, a space) of the given width at the cursor.
	/// </summary>
	internal void AddBar(bool isBar, double width)
	{
		if (isBar)
		{
			renderState.GetBars().Add(new BarRect(cursorX, 0.0, width + extraSpacing, altHeight ? guardBarHeight : barHeight));
			cursorX += width + extraSpacing;
			return;
		}
		cursorX += width - extraSpacing;
	}

	internal void AddBar(bool isBar, double width, double height, double offset)
	{
		if (isBar)
		{
			renderState.GetBars().Add(new BarRect(cursorX, offset, width + extraSpacing, height));
			cursorX += width + extraSpacing;
			return;
		}
		cursorX += width - extraSpacing;
	}

	/// <summary>
	/// Adds one element per character of the pattern: 'n' narrow, 'w' wide, a digit that many
	/// narrow widths; the same position of style says whether it is a bar ('b') or a space.
	/// </summary>
	internal void AddPattern(string pattern, string style)
	{
		for (int i = 0; i < style.Length; i++)
		{
			AddBar(style[i] == 'b', GetElementWidth(pattern[i]));
		}
	}

	internal void AddPattern(string pattern, string style, double height, double offset)
	{
		for (int i = 0; i < style.Length; i++)
		{
			AddBar(style[i] == 'b', GetElementWidth(pattern[i]), height, offset);
		}
	}

	private double GetElementWidth(char element)
	{
		switch (element)
		{
			case 'n':
				return barWidth;
			case 'w':
				return barWidth * barRatio;
			default:
				return char.IsDigit(element) ? barWidth * (element - '0') : 0.0;
		}
	}

	/// <summary>
	/// The 2-state postal bars: '0' a short bar standing on the baseline, anything else a tall
	/// bar; each bar is followed by a space barRatio bars wide.
	/// </summary>
	internal void AddPostnetBars(string pattern)
	{
		for (int i = 0; i < pattern.Length; i++)
		{
			if (pattern[i] == '0')
				renderState.GetBars().Add(new BarRect(cursorX, tallBarHeight - shortBarHeight, barWidth + extraSpacing, shortBarHeight));
			else
				renderState.GetBars().Add(new BarRect(cursorX, 0.0, barWidth + extraSpacing, tallBarHeight));
			cursorX += barWidth + barWidth * barRatio;
		}
	}

	/// <summary>
	/// One 4-state bar: '0'/'F' full, '1'/'A' ascender, '3'/'T' tracker, '2'/'D' descender.
	/// </summary>
	internal void AddFourStateBar(char state)
	{
		switch (state)
		{
			case '0':
			case 'F':
				renderState.GetBars().Add(new BarRect(cursorX, 0.0, postalShortBarHeight + extraSpacing, postalTallBarHeight * 3));
				break;
			case '1':
			case 'A':
				renderState.GetBars().Add(new BarRect(cursorX, 0.0, postalShortBarHeight + extraSpacing, postalTallBarHeight * 2));
				break;
			case '3':
			case 'T':
				renderState.GetBars().Add(new BarRect(cursorX, postalTallBarHeight, postalShortBarHeight + extraSpacing, postalTallBarHeight));
				break;
			case '2':
			case 'D':
				renderState.GetBars().Add(new BarRect(cursorX, postalTallBarHeight, postalShortBarHeight + extraSpacing, postalTallBarHeight * 2));
				break;
		}
		cursorX += postalShortBarHeight + postalBarWidth;
	}

	/// <summary>The character's byte in code page 1252.</summary>
	public byte GetByteFromChar(char c)
	{
		return Encoding.GetEncoding(1252).GetBytes(c.ToString(CultureInfo.InvariantCulture))[0];
	}

	public static int IndexOf(string[] items, string value)
	{
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i].CompareTo(value) == 0)
				return i;
		}
		return -1;
	}

	public static int IndexOf(int[] items, int value)
	{
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i] == value)
				return i;
		}
		return -1;
	}

	public static int IndexOf(string[][] rows, string value)
	{
		for (int i = 0; i < rows.Length; i++)
		{
			if (value.CompareTo(rows[i][0]) == 0)
				return i;
		}
		return -1;
	}

	/// <summary>True when every character of value is in allowed.</summary>
	public static bool ContainsOnly(string value, string allowed)
	{
		foreach (char c in value)
		{
			if (allowed.IndexOf(c) < 0)
				return false;
		}
		return true;
	}

	public static int ParseNumber(string value)
	{
		return int.Parse(value, CultureInfo.InvariantCulture);
	}

	/// <summary>The GS1 modulo-10 check digit (weights 3 and 1 from the right).</summary>
	public static int CalculateModulus10Checksum(string value)
	{
		if (value == null || value.Length == 0)
			throw new BarcodeException(13000);
		int odd = 0, even = 0;
		bool weighted = true;
		for (int i = value.Length - 1; i >= 0; i--)
		{
			if (weighted)
				odd += value[i] - '0';
			else
				even += value[i] - '0';
			weighted = !weighted;
		}
		int check = (odd * 3 + even) % 10;
		return check == 0 ? 0 : 10 - check;
	}

	/// <summary>The Leitcode/Identcode check digit: weights 4 and 9 from the left, modulo 10.</summary>
	public static int CalculateWeightedChecksum94(string value)
	{
		if (value == null || value.Length == 0)
			throw new BarcodeException(13000);
		int four = 0, nine = 0;
		bool weighted = false;
		for (int i = 0; i < value.Length; i++)
		{
			if (weighted)
				nine += value[i] - '0';
			else
				four += value[i] - '0';
			weighted = !weighted;
		}
		int check = (nine * 9 + four * 4) % 10;
		return check == 0 ? 0 : 10 - check;
	}

	/// <summary>The Luhn check digit, doubling the digits at even indexes.</summary>
	public static int CalculateLuhnChecksum(string value)
	{
		if (value == null || value.Length == 0)
			throw new BarcodeException(13000);
		int plain = 0, doubled = 0;
		bool doubleIt = true;
		foreach (char c in value)
		{
			int digit = c - '0';
			if (doubleIt)
			{
				digit *= 2;
				doubled += digit > 9 ? digit - 9 : digit;
			}
			else
				plain += digit;
			doubleIt = !doubleIt;
		}
		int check = (plain + doubled) % 10;
		return check == 0 ? 0 : 10 - check;
	}

	/// <summary>The EAN check digit: weight 1 on even indexes, 3 on odd indexes.</summary>
	public static int CalculateEanChecksum(string value)
	{
		if (value == null || value.Length == 0)
			throw new BarcodeException(13000);
		int weighted = 0, plain = 0;
		for (int i = 0; i < value.Length; i++)
		{
			if (i % 2 == 1)
				weighted += value[i] - '0';
			else
				plain += value[i] - '0';
		}
		int check = (weighted * 3 + plain) % 10;
		return check == 0 ? 0 : 10 - check;
	}

	/// <summary>The digit sum of the weighted total (weight 11 on odd indexes), modulo 10.</summary>
	public static int CalculateWeightedMod10Checksum(string value)
	{
		if (value == null || value.Length == 0)
			throw new BarcodeException(13000);
		int even = 0, odd = 0;
		for (int i = 0; i < value.Length; i++)
		{
			if (i % 2 == 1)
				odd += value[i] - '0';
			else
				even += value[i] - '0';
		}
		int digitSum = 0;
		foreach (char c in (odd * 11 + even).ToString(CultureInfo.InvariantCulture))
			digitSum += c - '0';
		return digitSum % 10;
	}

	/// <summary>The PPN check digits: the characters' codes weighted by position from 2, modulo 97.</summary>
	public static int CalculateMod97Checksum(string value)
	{
		if (value == null || value.Length == 0)
			throw new BarcodeException(13000);
		int sum = 0;
		for (int i = 0; i < value.Length; i++)
		{
			sum += (byte)value[i] * (i + 2);
		}
		return sum % 97;
	}

	/// <summary>The DHL Airway Bill check digit: the number modulo 7.</summary>
	public static int CalculateMod7Checksum(string value)
	{
		if (value == null || value.Length == 0)
			throw new BarcodeException(13000);
		return (int)(long.Parse(value, CultureInfo.InvariantCulture) % 7);
	}

	/// <summary>
	/// The Deutsche Post modulo-11 check digit of 8 digits; its weights are in the hidden string
	/// table. A remainder of 1 has no check digit.
	/// </summary>
	public static int CalculateMod11Checksum(string value)
	{
		if (value == null || value.Length != 8)
			throw new BarcodeException(13000);
		string weight = ResourceStrings.Mod11Weights;
		int total = 0;
		for (int i = 0; i < value.Length; i++)
		{
			total += (value[i] - '0') * (weight[i] - '0');
		}
		int check = total % 11;
		if (check == 1)
			throw new BarcodeException(13000);
		return check == 0 ? 0 : 11 - check;
	}

	public static bool IsMatchPattern(string value, string pattern)
	{
		return Regex.IsMatch(value, pattern);
	}

	// GetText, SetText, Encode
	internal string GetCodeToEncode() { return GetText(); }
	internal string GetTextToEncode() { return GetText(); }
	internal string GetContent() { return GetText(); }
	internal string Data() { return GetText(); }
	// GetResult, SetResult
	internal void SetHumanReadableText(string value) { SetResult(value); }
	internal void SetTextWithin(string value) { SetResult(value); }
	internal void AddCodeInTextLabel(string value) { SetResult(value); }
	// GetTag, SetTag
	internal object GetValidationChar() { return GetTag(); }
	internal void SetValidationChar(object value) { SetTag(value); }
	// bar height, bar width and ratio
	internal double GetBarDeltaX() { return GetBarWidth(); }
	internal double XWeightedSize { get { return GetBarWidth(); } }
	// display flags and the check character
	internal bool GetValueWithin() { return GetDisplayCode(); }
	internal bool HasValidationChar() { return GetShowText(); }
	// bars, info and layout
	internal BarCollection RenderContext { get { return GetRenderState(); } }
	internal Hashtable GetInfoData() { return GetRenderInfo(); }
	internal double GetQuietZone() { return GetExtraSpacing(); }
	internal void AddSquare(double x, double y, double size) { renderState.GetBars().Add(new BarRect(x, y, size, size)); }
	internal void AddVBar(bool isBar, double width) { AddBar(isBar, width); }
	internal void StoreBarThin(bool isBar, double width) { AddBar(isBar, width); }
	internal void AddToModuleSequence(bool isBar, double width) { AddBar(isBar, width); }
	internal void WriteStringToBuilder(string pattern, string style) { AddPattern(pattern, style); }
	// static helpers
	internal static int IndexOfItem(string[] items, string value) { return IndexOf(items, value); }
	internal static bool CharsExists(string value, string allowed) { return ContainsOnly(value, allowed); }
	internal static bool ValidateCodeWithRegExp(string value, string pattern) { return IsMatchPattern(value, pattern); }
	internal static bool StringCompare(string value, string pattern) { return IsMatchPattern(value, pattern); }
	internal static bool ValidateDataToEncode(string value, string pattern) { return IsMatchPattern(value, pattern); }
}
