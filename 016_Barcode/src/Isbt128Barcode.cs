/*
 * Validates and formats ISBT 128 data for drawing by BarcodeRendererBase. SetText strips the
 * current structure's data identifier and, for most structures, checks the rest against that
 * structure's pattern, so SetDataStructure must be called before SetText. Validate computes check
 * characters where the table asks for them, rebuilds the full text, runs the base validation and
 * formats the caption from _displayText.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

sealed class Isbt128Barcode : BarcodeRendererBase
{
	Isbt128DataStructure _dataStructure;

	/// <summary>
	/// _checkDigits is recomputed only for structures whose ShowsCheckCharacter flag is set.
	/// </summary>
	string _checkDigits = String.Empty;
	string _displayText = String.Empty;

	public Isbt128Barcode()
	{

	}

	public Isbt128DataStructure GetDataStructure()
	{
		return _dataStructure;
	}

	public void SetDataStructure(Isbt128DataStructure value)
	{
		_dataStructure = value;
	}

	public override string GetText()
	{
		return base.GetText();
	}

	/// <summary>
	/// An identifier prefix from DataIdentifiers, chosen by data structure, is stripped when present so either
	/// form of the value is accepted.
	/// </summary>
	public override void SetText(string value)
	{
		string num = Isbt128Tables.DataIdentifiers[(int)_dataStructure];

		string num2;
		if (value.StartsWith(num))
		{
			num2 = value.Substring(num.Length);
		}
		else
		{
			num2 = value;
		}

		// The first two characters give a field count, and from index 5 on the text is fields each
		// led by '=' or '&'. A count of 03 followed by '=A1&B2=C3' yields A1, B2 and C3, matching
		// the count.
		if (_dataStructure == Isbt128DataStructure.AdditionalExpandedDataThreeCharacterQualifiersHumanReadableInterpretations)
		{

			int num3 = 0;
			try
			{
				// Non-numeric or missing digits leave the count at 0, which is rejected below.
				num3 = int.Parse(num2.Substring(0, 2));
			}
			catch
			{
			}

			if (num3 <= 0)
			{
				throw new BarcodeException(BarcodeExceptionType.InvalidTextToEncode);
			}

			var list = new ArrayList();
			string text3 = num2.Substring(5);
			if (text3[0] != '=' && text3[0] != '&')
			{
				throw new BarcodeException(BarcodeExceptionType.InvalidTextToEncode);
			}

			string[] array2 = text3.Substring(1).Split('=');
			for (int i = 0; i < array2.Length; i++)
			{
				list.AddRange(array2[i].Split('&'));
			}

			if (list.Count != num3)
			{
				throw new BarcodeException(BarcodeExceptionType.InvalidTextToEncode);
			}

			int mCount = -1;
			string tex = null;
			foreach (var item4 in list)
			{
				// Each field is located by its first occurrence in text3; one at position 0 or not
				// found is rejected.
				mCount = text3.IndexOf(item4.ToString());
				if (mCount < 1)
				{
					throw new BarcodeException(BarcodeExceptionType.InvalidTextToEncode);
				}

				// When the character at the field's position is in this set, the whole field is
				// checked against ValidationPatterns[0]; otherwise the two characters at the field start pick the
				// ValidationPatterns entry and the leading character is dropped before the check.
				if (ResourceStrings.bqj(-1709344357).IndexOf(text3[mCount]) >= 0)
				{
					tex = item4.ToString();
					mCount = 0;
				}
				else
				{
					mCount = BarcodeBase.IndexOf(Isbt128Tables.DataIdentifiers, text3.Substring(mCount - 1, 2));
					if (mCount < 1)
					{
						throw new BarcodeException(BarcodeExceptionType.InvalidTextToEncode);
					}
					tex = item4.ToString().Substring(1);
				}

				if (!BarcodeBase.IsMatchPattern(tex, Isbt128Tables.ValidationPatterns[mCount]))
				{
					throw new BarcodeException(BarcodeExceptionType.InvalidTextToEncode);
				}
			}

			// For this structure the full value, identifier included, is kept and used as is in
			// Validate.
			_displayText = value;
			base.SetText(value);
		}
		else
		{
			if (BarcodeBase.IsMatchPattern(num2, Isbt128Tables.ValidationPatterns[(int)_dataStructure]))
			{
				_displayText = num2;
				base.SetText(num2);
			}
			else
			{
				throw new BarcodeException(BarcodeExceptionType.InvalidTextToEncode);
			}

		}

	}


	internal override void Validate()
	{
		int num = (int)_dataStructure;

		if (Isbt128Tables.ShowsCheckCharacter[num])
		{
			string from = _displayText;
			// Structure 0 leaves out its last two characters when computing the check.
			if (num == 0)
			{
				from = _displayText.Substring(0, _displayText.Length - 2);
			}

			_checkDigits = Isbt128Tables.CalculateCheckCharacter(from);
		}

		if (_dataStructure == Isbt128DataStructure.AdditionalExpandedDataThreeCharacterQualifiersHumanReadableInterpretations)
		{
			base.SetText(_displayText);
		}
		else
		{
			base.SetText(Isbt128Tables.DataIdentifiers[num] + _displayText);
		}

		base.Validate();

		if (GetDisplayCode())
		{
			if (num == 0)
			{
				var s = _displayText + _checkDigits;
				// Structure 0 splits value plus check into groups of 5, 2, 6, 2 and 1 characters,
				// so that string must be at least 16 long.
				SetResult(string.Format(ResourceStrings.bqj(-1709344658), new string[] { s.Substring(0, 5), s.Substring(5, 2), s.Substring(7, 6), s.Substring(13, 2), s.Substring(15, 1) }));
			}
			else
			{
				if (Isbt128Tables.ShowsCheckCharacter[num])
				{
					SetResult(string.Format(ResourceStrings.bqj(-1709344695), new string[] { _displayText, _checkDigits }));
				}
				else
				{
					SetResult(string.Format(ResourceStrings.bqj(-1709344668), _displayText + _checkDigits));
				}
			}
		}

	}

}
