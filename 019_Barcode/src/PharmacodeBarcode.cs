/*
 * Draws an integer from 3 to 131070 as a row of narrow bars, wide bars and spaces. BuildGeometry
 * checks the text with IsValidNumber, runs the base step, then calls Encode. Encode calls
 * ValueToBinary, which stores a digit string in _binValue, then walks that string from its end to
 * its start and calls AddElement with widths taken from the getters. Widths changed through the
 * setters are used the next time the symbol is built.
 */
using System.Text;
using Neodynamic.Web.MVC.Barcode;

internal sealed class PharmacodeBarcode : BarcodeBase 
{
#region Private Class Data Members
	private double _narrowBarWidth = 0.02f;
	private double _wideBarWidth = 0.06f;
	private double _spaceWidth = 0.04f;
	/// <summary>
	/// Digit string passed from ValueToBinary to Encode: 1 is a narrow bar, 2 is a wide bar and 0
	/// is a space.
	/// </summary>
	private string _binValue = string.Empty;
#endregion //Data Members

#region Constructors

	public PharmacodeBarcode()
		: base() 
	{
	}	
#endregion //Constructors

	#region Internal Class Members

	/// <summary>
	/// Text found in this list is rejected by IsValidNumber even when its value is inside the
	/// numeric range.
	/// </summary>
	internal static string[] validNumbers = new string[]{
		EmbeddedResourceStrings.GetString(821040647), EmbeddedResourceStrings.GetString(821036764),
		EmbeddedResourceStrings.GetString(821036772), EmbeddedResourceStrings.GetString(821053669),
		EmbeddedResourceStrings.GetString(821053674), EmbeddedResourceStrings.GetString(821053683),
		EmbeddedResourceStrings.GetString(821053688), EmbeddedResourceStrings.GetString(821040873),
		EmbeddedResourceStrings.GetString(821053441), EmbeddedResourceStrings.GetString(821053462),
		EmbeddedResourceStrings.GetString(821053468), EmbeddedResourceStrings.GetString(821053474),
		EmbeddedResourceStrings.GetString(821053480), EmbeddedResourceStrings.GetString(821053502),
		EmbeddedResourceStrings.GetString(821053508), EmbeddedResourceStrings.GetString(821053514),
		EmbeddedResourceStrings.GetString(821053521), EmbeddedResourceStrings.GetString(821053540),
		EmbeddedResourceStrings.GetString(821053547), EmbeddedResourceStrings.GetString(821053566),
		EmbeddedResourceStrings.GetString(821054341), EmbeddedResourceStrings.GetString(821054344),
		EmbeddedResourceStrings.GetString(821054367), EmbeddedResourceStrings.GetString(821054370),
		EmbeddedResourceStrings.GetString(821054390), EmbeddedResourceStrings.GetString(821054394),
		EmbeddedResourceStrings.GetString(821054414), EmbeddedResourceStrings.GetString(821054418),
		EmbeddedResourceStrings.GetString(821054438), EmbeddedResourceStrings.GetString(821054442)
				};
#endregion //Internal Class Members

#region Public Class Members

	/// <summary>
	/// Gets the width of the narrow bars
	/// </summary>
	public double GetNarrowBarWidth()
	{
		return _narrowBarWidth;
	}

	/// <summary>
	/// Sets the width of the narrow bars
	/// </summary>
	public void SetNarrowBarWidth(double value)
	{
		_narrowBarWidth = value;
	}

	/// <summary>
	/// Gets the width of the wide bars
	/// </summary>
	public double GetWideBarWidth()
	{
		return _wideBarWidth;
	}

	/// <summary>
	/// Sets the width of the wide bars
	/// </summary>
	public void SetWideBarWidth(double value)
	{
		_wideBarWidth = value;
	}

	/// <summary>
	/// Gets the width of the spaces between bars
	/// </summary>
	public double GetSpaceWidth()
	{
		return _spaceWidth;
	}

	/// <summary>
	/// Sets the width of the spaces between bars
	/// </summary>
	public void SetSpaceWidth(double value)
	{
		_spaceWidth = value;
	}

	internal override void BuildGeometry()
	{
		if (GetData() == null || GetData().Length == 0)
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

		if (!IsValidNumber(GetData()))
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

		base.BuildGeometry();
		
		Encode();
	}

	/// <summary>
	/// Returns false instead of throwing: text that int.Parse cannot read, values outside 3 to
	/// 131070, and text found in validNumbers all give false.
	/// </summary>
	public bool IsValidNumber(string text)
	{
		bool ok = false;

		try
		{
			int tmpVal = int.Parse(text);
            if (tmpVal < 3 || tmpVal > 131070)
			{
				ok = false;
			}
			else
            {
                if (FindIndex(validNumbers, text) > -1)
                    ok = false;
                else
                    ok = true;
            }

		}
		catch
		{
			ok = false;
		}

		return ok;	
	}

	protected void Encode()
	{
		ValueToBinary(GetData());

		// Digits are produced lowest first, so walking backwards draws the highest one first.
		for (int i = _binValue.Length - 1; i >= 0; i--)
		{
			double value;
			bool draw = false;
			if(_binValue[i] == '1')
			{
				value = GetNarrowBarWidth();
				draw = true;
			}
			else if (_binValue[i] == '2')
			{
				value = GetWideBarWidth();
				draw = true;
			}
			else
			{
				value = GetSpaceWidth();
				draw = false;
			}

			AddElement(draw, value);
		}

		// The label is the number exactly as given, with nothing added.
		if (GetIsValidated())
			SetEncodedText(GetData());
	}

	/// <summary>
	/// At each step an odd value takes 1 and an even value takes 2, then the value becomes (value -
	/// step) / 2, with a 0 placed between steps. For example, 5 is odd, so it gives 1 and moves to
	/// 2; 2 is even, so it gives 2 and moves to 0, which makes 102, drawn as wide bar, space,
	/// narrow bar.
	/// </summary>
	private void ValueToBinary(string value)
	{
		int dataValue = int.Parse(value);
		// Repeats the range check from IsValidNumber, so a direct call also fails with
		// CODE_NOT_VALID.
		if (dataValue < 3 || dataValue > 131070)
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

		StringBuilder collection = new StringBuilder();
		int v = 0;
		while (dataValue > 0)
		{
			if ((dataValue % 2) == 0)
			{
				collection.Append('2');
				v = 2;
			}
			else
			{
				collection.Append('1');
				v = 1;
			}
			dataValue = (dataValue - v) / 2;
			if (dataValue > 0)
				collection.Append('0');
		}

		_binValue = collection.ToString();
	}
#endregion //Public class members
}
