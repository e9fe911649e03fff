/*
 * Wraps Code128Symbol with the checksum on and an automatic code set. SetData accepts only strings
 * of 28 or more characters whose first character casts to a byte in the range 32 to 127 and whose
 * remainder matches a stored pattern. Once validated, BuildSymbols formats the characters after
 * the first into space-separated groups and ends the text with a check character taken from
 * ALPHABET.
 */
#pragma warning disable 1591

using System;
using Neodynamic.Web.MVC.Barcode;

#region PRIVATE SECTION (NOT FOR EXTERNAL USE)

#region Code128

internal sealed class DpdCodeBarcode : Code128Symbol
{
	//Field
	private string _dataString = string.Empty;

	//Ctor
	public DpdCodeBarcode()
	{
		SetIncludeChecksum(true);
		CodeSet(Neodynamic.Web.MVC.Barcode.Code128.Auto);
	}

	#region Accesor Methods

	public override string GetData()
	{
		return base.GetData();
	}

	public override void SetData(string value)
	{
		if (value == null)
		{
			throw new BarcodeException(11000);
		}
		if (value.Length < 28)
		{
			throw new BarcodeException(11000);
		}
		if (((byte)value[0] < 32) || ((byte)value[0] > 127))
		{
			throw new BarcodeException(11000);
		}
		if (BarcodeBase.MatchesPattern(value.Substring(1), EmbeddedResourceStrings.GetString(821048729)))
		{
			_dataString = value;
			base.SetData(value);
		}
		else
		{
			throw new BarcodeException(11000);
		}
	}

	#endregion

	//Utility Methods
	protected override void BuildSymbols()
	{
		base.BuildSymbols();
		if (GetIsValidated())
		{
			int ShiftIndex;
			// For each character, the check adds its ALPHABET index, subtracts 36 if the total
			// exceeds 36, doubles it, and subtracts 37 if the result is at least 37. Starting at
			// 36, an index of 5 gives 41, then 5, then 10.
			int WeightedNumber = 36;
			int ShiftNumber = WeightedNumber;

			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			string ALPHABET = EmbeddedResourceStrings.GetString(821048752);

			for (int iter = 1; iter < _dataString.Length; iter++)
			{
				sb.Append(_dataString[iter]);
				ShiftNumber += ALPHABET.IndexOf(_dataString[iter]);
				if (ShiftNumber > WeightedNumber)
				{
					ShiftNumber -= WeightedNumber;
				}

				ShiftNumber *= 2;
				if (ShiftNumber >= WeightedNumber + 1)
				{
					ShiftNumber -= WeightedNumber + 1;
				}

				switch (iter)
				{
					case 4:
					case 7:
					case 11:
					case 15:
					case 19:
					case 21:
					case 24:
					case 27:
						sb.Append(' ');
						break;
				}
			}

			//CheckDigit calculation
			ShiftIndex = WeightedNumber + 1 - ShiftNumber;
			if (ShiftIndex == WeightedNumber)
			{
				ShiftIndex = 0;
			}

			sb.Append(ALPHABET[ShiftIndex]);

			SetEncodedText(sb.ToString());
		}
	}
}
#endregion

#endregion

#pragma warning restore 1591
