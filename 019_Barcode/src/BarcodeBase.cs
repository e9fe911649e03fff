/*
 * Holds shared layout state and helpers for concrete barcode types: size settings, the readable
 * text, and a geometry collection of BoundingBox elements. A subclass starts a fresh collection
 * with BuildGeometry and then lays the symbol out left to right with AddPattern, AddBinaryPattern,
 * AddGuardBar or AddElement, each of which places rectangles at the cursor _x and moves it right.
 * AddBar and its variants place rectangles at absolute positions instead. The static Calculate*
 * methods turn digit strings into single check values and throw BarcodeException on null or empty
 * input. SetFullBarHeight and SetMarkerHeight also overwrite _barHeight, so the order of setter
 * calls matters.
 */
using System;
using System.Collections;
using System.Text;
using System.Globalization;
using System.Text.RegularExpressions;

using Neodynamic.Web.MVC.Barcode;

abstract class BarcodeBase
{
	private string	_data;
	private double	_barHeight;
	private double	_normalMW;
	private double	_wR;
	private bool	_includeChecksum;
	/// <summary>
	/// Horizontal drawing cursor; the layout methods place each element at its current value and
	/// then advance it.
	/// </summary>
	private double	_x;
	private double	_fullBarHeight;
	private double	_barInset;
	private bool	_showText;
	private double	_altBarHeight;
	/// <summary>
	/// When true, the two-argument AddElement draws bars at _altBarHeight instead of _barHeight.
	/// </summary>
	private bool	_useAltBarHeight;
	private double	_markerHeight;
	private double	_markerBarWidth;
	private double	_gapWidth;
	/// <summary>
	/// Extra width added to every bar and taken from every gap by AddElement, so a bar and the gap
	/// after it still span their nominal total.
	/// </summary>
	private double	_space;

	/// <summary>
	/// Must be created by BuildGeometry, SetGeometry or GetGeometry before any Add* call, because
	/// those methods use the field directly.
	/// </summary>
	protected ElementCollection	geometry;
	private object	_tagValue;

	private bool	_isPrintable = true;
	private bool	_isChecksumRequired = true;
	/// <summary>
	/// The subclasses shown here set readable text only while this is true.
	/// </summary>
	private bool	_isValidated = true;
	private string	_encodedText = String.Empty;
	private Hashtable	_lookupTable = new Hashtable();

	/// <summary>
	/// Defaults are bar height 0.2, wide ratio 2 and narrow module 1/96 (about 0.0104), with the
	/// checksum off and the text shown. _space stays 0, so bars and gaps keep their nominal widths
	/// until SetBarSpacing is called.
	/// </summary>
	protected BarcodeBase() 
	{
		_barHeight = 0.2d;
		_fullBarHeight = 0.2d;
		_barInset = 0.1;
		_normalMW = (1d / 96d);
		_wR = 2;
		_data = String.Empty;
		_includeChecksum = false;

		_showText = true;
		_altBarHeight = 0.25d;
		_useAltBarHeight = false;
		_x = 0d;
		_gapWidth = 0.03;
		_markerHeight = 0.08;
		_markerBarWidth = 0.02;
	}

	public string GetEncodedText() {
		return _encodedText;
	}

	public void SetEncodedText(string value) {
		_encodedText = value;
	}

	public object GetTagValue() {
		return _tagValue;
	}

	public void SetTagValue(object value) {
		_tagValue = value;
	}

	public virtual string GetData() {
		return _data;
	}

	public virtual void SetData(string value) {
		_data = value;
	}

	public double GetBarHeight() {
		return _barHeight;
	}

	public void SetBarHeight(double value) {
		_barHeight = value;
	}

	public double GetModuleWidth() {
		return _normalMW;
	}

	public void SetModuleWidth(double value) {
		_normalMW = value;
	}

	public double GetWideRatio() {
		return _wR;
	}

	public void SetWideRatio(double value) {
		_wR = value;
	}

	public bool GetIsPrintable() {
		return _isPrintable;
	}

	public void SetIsPrintable(bool value) {
		_isPrintable = value;
	}

	public bool GetIsChecksumRequired() {
		return _isChecksumRequired;
	}

	public void SetIsChecksumRequired(bool value) {
		_isChecksumRequired = value;
	}

	public bool GetIsValidated() {
		return _isValidated;
	}

	public void SetIsValidated(bool value) {
		_isValidated = value;
	}

	public bool GetIncludeChecksum() {
		return _includeChecksum;
	}

	public void SetIncludeChecksum(bool value) {
		_includeChecksum = value;
	}

	public double GetFullBarHeight() {
		return _fullBarHeight;
	}

	/// <summary>
	/// Also overwrites _barHeight, so a SetBarHeight made before this call is lost; call
	/// SetBarHeight afterwards to make the two heights differ.
	/// </summary>
	public void SetFullBarHeight(double value) {
		_fullBarHeight = value;
		_barHeight = value;
	}

	public double GetBarInset() {
		return _barInset;
	}

	public void SetBarInset(double value) {
		_barInset = value;
	}

	public bool GetShowText() {
		return _showText;
	}

	public void SetShowText(bool value) {
		_showText = value;
	}

	public double GetAltBarHeight() {
		return _altBarHeight;
	}

	public void SetAltBarHeight(double value) {
		_altBarHeight = value;
	}

	public double GetCursorX() {
		return _x;
	}

	public void SetCursorX(double value) {
		_x = value;
	}

	public double GetMarkerHeight() {
		return _markerHeight;
	}

	/// <summary>
	/// Sets _barHeight to three marker heights, which is the height of the tallest guard bar
	/// AddGuardBar draws; 0.08 gives 0.24. A later SetBarHeight overrides it.
	/// </summary>
	public void SetMarkerHeight(double value) {
		_markerHeight = value;
		_barHeight = value * 3d;
	}

	public double GetMarkerBarWidth() {
		return _markerBarWidth;
	}

	public void SetMarkerBarWidth(double value) {
		_markerBarWidth = value;
	}

	public double GetGapWidth() {
		return _gapWidth;
	}

	public void SetGapWidth(double value) {
		_gapWidth = value;
	}

	public double GetBarSpacing() {
		return _space;
	}

	public void SetBarSpacing(double value) {
		_space = value;
	}

	internal void SetGeometry(ElementCollection r) { geometry = r; }

	/// <summary>
	/// Creates an empty collection on first access, so this never returns null.
	/// </summary>
	internal ElementCollection GetGeometry() {
		if (geometry == null)
			geometry = new ElementCollection();

		return geometry;
	}

	public Hashtable GetLookupTable() {
		return _lookupTable;
	}

	/// <summary>
	/// Discards any earlier elements, so an override that calls base starts its layout from an
	/// empty collection.
	/// </summary>
	internal virtual void BuildGeometry() {
		geometry = new ElementCollection();
	}

	/// <summary>
	/// A bar is widened by _space and the cursor moves past the widened bar, while a gap is
	/// narrowed by _space and adds no element. With _space 0.001 and both widths 0.01, the bar and
	/// the gap advance 0.011 + 0.009 = 0.02, the same as with no spacing.
	/// </summary>
	internal void AddElement(bool isBar, double width) {

		if (isBar) {
			BoundingBox r;

			if (_useAltBarHeight) {
				r = new BoundingBox(_x, 0, width + _space, _altBarHeight);
			}
			else {
				r = new BoundingBox(_x, 0, width + _space, _barHeight);
			}

			geometry.GetElements().Add(r);

			_x = _x + width + _space;
		}
		else {
			_x = _x + width - _space;
		}
	}

	/// <summary>
	/// Uses the same cursor rules as the two-argument form, but takes height and y from the caller
	/// and ignores both bar-height fields and the alt flag.
	/// </summary>
	internal void AddElement(bool isBar, double width, double height, double y) {

		if (isBar) {
			geometry.GetElements().Add(new BoundingBox(_x, y, width + _space, height));

			_x = _x + width + _space;
		}
		else {
			_x = _x + width - _space;
		}
	}

	/// <summary>
	/// Walks two parallel strings. ds1 gives each element's width: 'n' is one module, 'w' is a
	/// module times the wide ratio, and a digit is that many modules. ds2 marks a bar with 'b', and
	/// any other character is a gap. With module 0.01 and ratio 2, ds1 "nw3" and ds2 "bsb" give a
	/// 0.01 bar, a 0.02 gap and a 0.03 bar.
	/// </summary>
	internal void AddPattern(string ds1, string ds2) {
		int i;
		// The loop runs over ds2's length, so ds1 must be at least as long. A ds1 character other
		// than n, w or a digit adds nothing and leaves the cursor where it is.
		for (i = 0; i < ds2.Length; i++) {
			if (ds1[i] == 'n')
				AddElement((ds2[i] == 'b'), _normalMW);
			else if (ds1[i] == 'w')
				AddElement((ds2[i] == 'b'), _normalMW * _wR);
			else if (UnitHelpers.IsDigitChar(ds1[i]))
				AddElement((ds2[i] == 'b'), _normalMW * (ds1[i] - '0'));
		}
	}

	/// <summary>
	/// Decodes widths the same way as the method above, but gives every bar the fixed height and y
	/// passed in.
	/// </summary>
	internal void AddPattern(string ds1, string ds2, double height, double y) {
		int i;
		for (i = 0; i < ds2.Length; i++) {
			if (ds1[i] == 'n')
				AddElement((ds2[i] == 'b'), _normalMW, height, y);
			else if (ds1[i] == 'w')
				AddElement((ds2[i] == 'b'), _normalMW * _wR, height, y);
			else if (UnitHelpers.IsDigitChar(ds1[i]))
				AddElement((ds2[i] == 'b'), _normalMW * (ds1[i] - '0'), height, y);
		}
	}

	/// <summary>
	/// Draws one column per character. A '0' draws a short bar of height _barInset that sits at the
	/// bottom of the full height; any other character draws a full-height bar. Each column moves
	/// the cursor by one module plus module times wide ratio, e.g. 0.01 + 0.02 = 0.03, which leaves
	/// a gap after each bar.
	/// </summary>
	internal void AddBinaryPattern(string codeChars) {
		for (int i = 0; i < codeChars.Length; i++) {
			if (codeChars[i] == '0') {
				geometry.GetElements().Add(new BoundingBox(_x, _fullBarHeight - _barInset, _normalMW + _space, _barInset));
			}
			else {
				geometry.GetElements().Add(new BoundingBox(_x, 0, _normalMW + _space, _fullBarHeight));
			}

			_x += _normalMW + _normalMW * _wR;
		}
	}

	/// <summary>
	/// Adds a square of side size at an absolute position; unlike the pattern methods it neither
	/// reads nor moves the cursor.
	/// </summary>
	internal void AddBar(double x, double y, double size) {
		geometry.GetElements().Add(new BoundingBox(x, y, size, size));
	}

	internal void AddBarWithStyle(double x, double y, double size, int style) {
		geometry.GetElements().Add(new BoundingBox(x, y, size, size, style));
	}

	internal void AddBarWithFlag(double x, double y, double width, double height, bool flag) {
		geometry.GetElements().Add(new BoundingBox(x, y, width, height, flag));
	}

	public byte ToCp1252Byte(char c)
	{
		// Returns only the first byte of the code page 1252 encoding of the character.
		return System.Text.Encoding.GetEncoding(1252).GetBytes(c.ToString(CultureInfo.InvariantCulture))[0];
	}

	public string DecodeCp1252(byte[] ba)
	{
		return System.Text.Encoding.GetEncoding(1252).GetString(ba);
	}

	public byte[] EncodeCp1252(string s)
	{
		return System.Text.Encoding.GetEncoding(1252).GetBytes(s);
	}

	/// <summary>
	/// Linear search that returns the first index whose element's CompareTo(val) gives 0, or -1 if
	/// none does. CompareTo compares under the current culture, and a null element throws.
	/// </summary>
	public static int FindIndex(string[] a, string val)
	{
		int v;
		for (v = 0; v < a.Length; v++)
		{
			if (a[v].CompareTo(val) == 0)
			{
				return v;
			}
		}
		return -1;
	}

	public static int FindIndex(int[] a, int val)
	{
		int v;
		for (v = 0; v < a.Length; v++)
		{
			if (a[v] == val)
			{
				return v;
			}
		}
		return -1;
	}

	/// <summary>
	/// It returns the index of stringvalue in a[x][0]
	/// </summary>
	public static int FindIndex(string[][] a, string val)
	{
		int v;
		for (v = 0; v < a.Length; v++)
		{
			// val is the receiver of CompareTo here, so a null val throws as soon as the first row
			// is checked, and every row needs at least one element.
			if (val.CompareTo(a[v][0]) == 0)
			{
				return v;
			}
		}
		return -1;
	}

	internal void SetUseAltBarHeight(bool useAltBarHeight)
	{
		_useAltBarHeight = useAltBarHeight;
	}

	/// <summary>
	/// Draws one marker bar of width _markerBarWidth + _space, chosen by c. '0'/'F' spans 0 to 3
	/// marker heights, '1'/'A' spans 0 to 2, '3'/'T' spans 1 to 2, and '2'/'D' spans 1 to 3. With
	/// marker height 0.08, '2' gives a bar from 0.08 to 0.24.
	/// </summary>
	internal void AddGuardBar(char c)
	{
		switch (c)
		{
			case '0':
			case 'F':
				//fat
				geometry.GetElements().Add(new BoundingBox(_x, 0, _markerBarWidth + _space, _markerHeight * 3));
				break;
			case '1':
			case 'A':
				//thin
				geometry.GetElements().Add(new BoundingBox(_x, 0, _markerBarWidth + _space, _markerHeight * 2));
				break;
			case '3':
			case 'T':
				//thinTall
				geometry.GetElements().Add(new BoundingBox(_x, _markerHeight, _markerBarWidth + _space, _markerHeight));
				break;
			case '2':
			case 'D':
				//fatTall
				geometry.GetElements().Add(new BoundingBox(_x, _markerHeight, _markerBarWidth + _space, _markerHeight * 2));
				break;
		}

		// The cursor moves by the bar width plus _gapWidth even when c matches no case, which
		// leaves an empty slot.
		_x += _markerBarWidth + _gapWidth;
	}

	/// <summary>
	/// Weights digits from the right: the rightmost digit and every second one to its left count
	/// three times, the rest once, and the result tops the total up to a multiple of 10. For
	/// "400638133393" the sums are 23 and 20, so 23*3 + 20 = 89 and the check is 1. Any non-digit
	/// makes Int32.Parse throw FormatException.
	/// </summary>
	public static int CalculateEanCheckDigit(string value)
	{
		if (value != null && value.Length > 0)
		{
			int i, totalValue;

			int sumEven = 0;
			int sumOdd = 0;

			bool isOdd = true;
			for (i = value.Length - 1; i >= 0; i--)
			{
				if (isOdd)
					sumOdd += Int32.Parse(value[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
				else
					sumEven += Int32.Parse(value[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);

				isOdd = !isOdd;
			}

			totalValue = (sumOdd * 3 + sumEven) % 10;
			// A total that is already a multiple of 10 gives 0, not 10.
			if (totalValue != 0)
				totalValue = (10 - totalValue);

			return totalValue;
		}

		throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
	}

	/// <summary>
	/// Reads left to right: the first, third and later odd-position digits weigh 4, the others 9.
	/// For "12": 1*4 + 2*9 = 22, remainder 2, so the check is 8.
	/// </summary>
	public static int CalculateWeightedCheckDigit94(string value)
	{
		if (value != null && value.Length > 0)
		{
			int i, totalValue;

			int sumEven = 0;
			int sumOdd = 0;

			bool isEven = false;
			for (i = 0; i < value.Length; i++)
			{
				if (isEven)
					sumEven += Int32.Parse(value[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
				else
					sumOdd += Int32.Parse(value[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);

				isEven = !isEven;
			}

			//multiply even by 9 and odd by 4 then add 
			totalValue = ((sumEven * 9) + (sumOdd * 4)) % 10;
			if (totalValue != 0)
				totalValue = 10 - totalValue;

			return totalValue;
		}

		throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
	}

	/// <summary>
	/// Doubling starts at the leftmost digit. Digits at even indexes are doubled, and a double
	/// above 9 is replaced by the sum of its two digits; the other digits are added as they are.
	/// For "79": 7*2 = 14 becomes 5, adding 9 gives 14, so the check is 6.
	/// </summary>
	public static int CalculateLuhnCheckDigit(string value)
	{
		if (value != null && value.Length > 0)
		{
			int i, check;

			int total = 0;
			int sumEven = 0;
			int charPos = 0;

			bool isEven = false;
			for (i = 0; i < value.Length; i++)
			{
				if (isEven)
				{
					//evens are added directly
					sumEven += Int32.Parse(value[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
				}
				else
				{
					//multiply odds by 2
					charPos = Int32.Parse(value[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) * 2;
					if (charPos > 9)
						total += (Int32.Parse(charPos.ToString().Substring(0, 1)) + Int32.Parse(charPos.ToString().Substring(1, 1)));
					else
						total += charPos;
				}

				isEven = !isEven;
			}

			check = (sumEven + total) % 10;
			if (check != 0)
				check = 10 - check;

			return check;
		}

		throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
	}

	/// <summary>
	/// Uses left-to-right weights 1, 3, 1, 3 and so on. For an even-length input this puts weight 3
	/// on the rightmost digit, so the result equals CalculateEanCheckDigit. For "12": 1 + 2*3 = 7,
	/// so the check is 3.
	/// </summary>
	public static int CalculateEanCheckDigitFromLeft(string value)
	{
		if (value != null && value.Length > 0)
		{
			int i, totalValue;

			int sumEven = 0;
			int sumOdd = 0;

			bool isEven = false;
			for (i = 0; i < value.Length; i++)
			{
				if (isEven)
					sumEven += Int32.Parse(value[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
				else
					sumOdd += Int32.Parse(value[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);

				isEven = !isEven;
			}

			totalValue = ((sumEven * 3) + sumOdd) % 10;
			if (totalValue != 0)
				totalValue = 10 - totalValue;

			return totalValue;
		}

		throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
	}

	/// <summary>
	/// Digits at odd indexes weigh 11 and the others 1. The decimal digits of that total are
	/// summed, and the last digit of that sum is returned without any 10-minus step. For "12": 1 +
	/// 2*11 = 23, then 2 + 3 = 5, so the result is 5.
	/// </summary>
	public static int CalculateMod11SumCheckDigit(string value)
	{
		if (value != null && value.Length > 0)
		{
			int i;

			int sumEven = 0;
			int sumOdd = 0;

			bool isEven = false;
			for (i = 0; i < value.Length; i++)
			{
				if (isEven)
					sumEven += Int32.Parse(value[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
				else
					sumOdd += Int32.Parse(value[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);

				isEven = !isEven;
			}

			int total;
			total = sumEven * 11 + sumOdd;

			string s = total.ToString();
			total = 0;
			for (i = 0; i < s.Length; i++)
				total += Int32.Parse(s.Substring(i, 1));

			return total % 10;
		}

		throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
	}

	/// <summary>
	/// Multiplies each character's code, cut to a byte by the cast, by its index plus 2, and
	/// returns the sum mod 97. The result lies in 0 to 96, and the input need not be digits. For
	/// "AB": 65*2 + 66*3 = 328, and 328 % 97 = 37.
	/// </summary>
	public static int CalculateMod97CheckDigit(string value)
	{
		if (value != null && value.Length > 0)
		{
			int sum = 0;
			int i = 0;

			while (i < value.Length)
			{
				sum = sum + (((byte)value[i]) * (i + 2));
				i += 1;
			}

			return sum % 97;
		}

		throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
	}

	/// <summary>
	/// long.Parse limits the input to values that fit in Int64. Longer digit strings throw
	/// OverflowException.
	/// </summary>
	public static int CalculateMod7CheckDigit(string value)
	{
		// For non-negative input the result is 0 to 6; "100" gives 2.
		if (value != null && value.Length > 0)
		{
			return (int)(long.Parse(value) % 7);
		}

		throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
	}

	/// <summary>
	/// Accepts exactly eight characters, and any other length throws. Each digit (character code
	/// minus 48) is multiplied by the matching character of the weight string, read the same way,
	/// and the sum is taken mod 11.
	/// </summary>
	public static int CalculateModulus11CheckDigit(string value)
	{
		if (value != null && value.Length == 8)
		{
			string weights = EmbeddedResourceStrings.GetString(821039572);
			int sum = 0;
			int check;

			for (int i = 0; i < value.Length; i++)
				sum += ((byte)value[i] - 48) * ((byte)weights[i] - 48);

			check = sum % 11;
			if (check == 1)
				throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

			// A remainder of 0 gives 0; any other gives 11 minus it, so 3 gives 8. A remainder of
			// 1 would give 10, which the throw above rejects.
			if (check != 0)
				check = 11 - check;

			return check;
		}

		throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
	}

	public static bool MatchesPattern(string str, string regex)
	{
		return Regex.IsMatch(str, regex);
	}

	public virtual bool SupportsSupplement() { return false; }
}
