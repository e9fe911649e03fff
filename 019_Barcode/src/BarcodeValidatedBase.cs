/*
 * Draws a bar pattern from an integer between 4 and 64570080. BuildGeometry validates the data and
 * runs the base setup. DrawBars then turns the number into a string of 'F', 'D' and 'A' codes and
 * lays out one bar per code, with a one-module space between bars.
 */
using System;
using System.Text;
using Neodynamic.Web.MVC.Barcode;

internal sealed  class BarcodeValidatedBase : BarcodeBase
{
	string m_intermediateBarsChars = String.Empty;

	public BarcodeValidatedBase(): base()
	{
	}

	internal override void BuildGeometry()
	{	
		if (GetData() == null || GetData().Length == 0)
			throw new BarcodeException(10000);
		else if (!IsValidNumber(GetData()))
			throw new BarcodeException(11000);

		base.BuildGeometry();

		DrawBars();
	}

	public bool IsValidNumber(string value) 
	{ 
		 bool retVal;
		 try
		 {
			 // A parse failure and a value outside 4..64570080 both give false.
			 int num = int.Parse(value);
			 if ((num < 4) || (num > 64570080))
				 retVal=false;
			 else
				 retVal=true;
		 }
		 catch 
		 {
			 retVal=false;
		 }

		 return retVal;
	}

	protected void DrawBars()
	{
		CalculateIntermediateBarsChars(GetData());

		// Codes are produced least significant first, so walking backwards draws the most
		// significant first. F is full height with no offset, D is half height with a half-height
		// offset, and A is half height with no offset.
		for (int i=m_intermediateBarsChars.Length-1; i>=0; i--) 
		{
			AddElement(true, GetModuleWidth(), m_intermediateBarsChars[i]=='F'? GetBarHeight(): GetBarHeight()/2.0, m_intermediateBarsChars[i]=='D'? GetBarHeight()/2.0 : 0);	
			if (i > 0)
				AddElement(false, GetModuleWidth());
		}

		if (GetIsValidated()) 
			SetEncodedText(GetData());
	}

	private void CalculateIntermediateBarsChars(string iDataStr)
	{
		IsValidNumber(iDataStr);

		int number = int.Parse(iDataStr);
 
		StringBuilder numberStr = new StringBuilder();
		do 
		{
			// Remainders 0, 1 and 2 act as digits 3, 1 and 2, so there is no zero digit. Example:
			// 6 gives 'F' and (6-3)/3 = 1, then 'D' and 0, so the codes are "FD" and 'D' is drawn
			// first.
			switch(number%3) //mod 3
			{
				case 0:
					numberStr.Append('F');
					number = (number - 3) / 3;
					break;
				case 1:
					numberStr.Append('D');
					number = (number - 1) / 3;
					break;
				case 2:
					numberStr.Append('A');
					number = (number - 2) / 3;
					break;
			}
		}
		while (number != 0);

		m_intermediateBarsChars = numberStr.ToString();
	}
}
