/*
 * Turns each character of the uppercased data into one bar rectangle. The width of each bar and
 * the gap after it come from caller-supplied arrays. BuildGeometry rejects data that is empty or
 * fails ValidPattern, runs the base geometry step, and then calls BuildElements. BuildElements
 * appends one BoundingBox per character to the geometry's element list, so widths and spaces must
 * be set before it runs.
 */
#pragma warning disable 1591
using System;
using Neodynamic.Web.MVC.Barcode;

using System.Text.RegularExpressions;

#region PRIVATE SECTION (NOT FOR EXTERNAL USE)

internal sealed class BarWidthBarcode : BarcodeBase
{
	//Field
	private double[] _BarWidths = null;
	private double[] _BarSpaces = null;

	//Ctor
	public BarWidthBarcode()
	{
		SetIsValidated(false);
	}

	internal static string ValidPattern = EmbeddedResourceStrings.GetString(821053232);

	#region Accesor Methods

	public double[] GetBarWidths()
	{
		return _BarWidths;
	}

	public void SetBarWidths(double[] value)
	{
		_BarWidths = value;
	}

	public double[] GetBarSpaces()
	{
		return _BarSpaces;
	}

	public void SetBarSpaces(double[] value)
	{
		_BarSpaces = value;
	}

	public override string GetData()
	{
		return base.GetData();
	}

	public override void SetData(string value)
	{
		// Uppercasing happens before the base stores the value, so ValidPattern is matched against
		// the uppercased text; a null value throws here.
		base.SetData(value.ToUpper());
	}

	#endregion

	internal override void BuildGeometry()
	{
		if (GetData() == null || GetData().Length == 0)
		{
			throw new BarcodeException(10000);
		}
		if (!IsValidFormat(GetData()))
		{
			throw new BarcodeException(11000);
		}

		base.BuildGeometry();
		BuildElements();
	}

	public bool IsValidFormat(string str)
	{
		bool retVal = Regex.IsMatch(str, ValidPattern);

		return retVal;
	}

	//Utility Methods
	protected void BuildElements()
	{
		int numBars;
		double[] tempBW, tempBS;
		int iter;
		int itWidth;
		int itSpace;
		double barX = 0;
		double barW = 0;
		// Height falls back to 0.117 when GetBarHeight is zero or negative.
		double barH = (GetBarHeight() > 0) ? GetBarHeight() : 0.11699999999999999;

		numBars = GetData().Length;

		tempBW = new double[numBars];
		// Copies widths up to the data length and pads the rest with the last given width. With no
		// widths the array stays all zero, which later selects the 0.091 default. For data ABC
		// with widths {0.05}, all three bars get 0.05.
		if (_BarWidths != null && _BarWidths.Length > 0)
		{
			for (iter = 0; iter < _BarWidths.Length; iter++)
			{
				if (iter < numBars)
				{
					tempBW[iter] = _BarWidths[iter];
				}
			}
			if (_BarWidths.Length < numBars)
			{
				for (itWidth = _BarWidths.Length; itWidth < numBars; itWidth++)
				{
					tempBW[itWidth] = _BarWidths[_BarWidths.Length - 1];
				}
			}
		}
		tempBS = new double[numBars];
		// Spaces are padded the same way; an all-zero entry later selects the 0.125 default
		// advance.
		if (_BarSpaces != null && _BarSpaces.Length > 0)
		{
			for (itWidth = 0; itWidth < _BarSpaces.Length; itWidth++)
			{
				if (itWidth < numBars)
				{
					tempBS[itWidth] = _BarSpaces[itWidth];
				}
			}
			if (_BarSpaces.Length < numBars)
			{
				for (itSpace = _BarSpaces.Length; itSpace < numBars; itSpace++)
				{
					tempBS[itSpace] = _BarSpaces[_BarSpaces.Length - 1];
				}
			}
		}

		for (iter = 0; iter < numBars; iter++)
		{
			// Width is replaced when it is not positive, but the advance is replaced only when it
			// is exactly zero, so negative spaces are used as given. For ABC with spaces {0.2,
			// 0.3}, bars start at x = 0, 0.2 and 0.5.
			barW = (tempBW[iter] > 0) ? tempBW[iter] : 0.091;
			GetGeometry().GetElements().Add(new BoundingBox(barX, 0, barW, barH));
			barX += (tempBS[iter] != 0) ? tempBS[iter] : 0.125;
		}
	}

	public override bool SupportsSupplement()
	{
		return true;
	}
}

#endregion
#pragma warning restore 1591
