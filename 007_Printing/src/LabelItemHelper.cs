/*
 * Inspects a label's items for counters, masks, overflow-split text and data fields, and steps
 * masked values forward. Each Has method stops at the first matching item. The Get methods return
 * dictionaries keyed by the item's position in label.Items, so their keys only line up with that
 * list while it is unchanged. IncrementMaskedValue works character by character, adding an
 * increment with carry and driven by the same Mask and MaskIncrement properties the masked-item
 * checks test. The label is passed by ref but only read.
 */
using System;
using System.Runtime.CompilerServices;
internal sealed class LabelItemHelper
{
	/// <summary>
	/// A text or barcode item counts when its CounterStep is nonzero; other item types are ignored.
	/// </summary>
	internal static bool HasCounterItems(ref global::Neodynamic.SDK.Printing.ThermalLabel label)
	{
		bool x = false;
		foreach (global::Neodynamic.SDK.Printing.Item item in label.Items)
		{
			if (item is global::Neodynamic.SDK.Printing.TextItem)
			{
				if (((global::Neodynamic.SDK.Printing.TextItem)item).CounterStep == 0)
				{
					continue;
				}
				x = true;
				break;
			}
			if (item is global::Neodynamic.SDK.Printing.BarcodeItem && ((global::Neodynamic.SDK.Printing.BarcodeItem)item).CounterStep != 0)
			{
				x = true;
				break;
			}
		}
		return x;
	}

	internal static global::System.Collections.Generic.Dictionary<int, string>[] GetCounterValues(ref global::Neodynamic.SDK.Printing.ThermalLabel label)
	{
		// Element 0 of the result maps each counter item's index to the digits from
		// ExtractTrailingDigits, and element 1 maps it to the full Text or Code. Both dictionaries
		// share the same keys.
		global::System.Collections.Generic.Dictionary<int, string> dictionary = new global::System.Collections.Generic.Dictionary<int, string>();
		global::System.Collections.Generic.Dictionary<int, string> dictionary2 = new global::System.Collections.Generic.Dictionary<int, string>();
		global::Neodynamic.SDK.Printing.Item item = null;
		for (int num = 0; num < label.Items.Count; num++)
		{
			item = label.Items[num];
			if (item is global::Neodynamic.SDK.Printing.TextItem)
			{
				if (((global::Neodynamic.SDK.Printing.TextItem)item).CounterStep != 0)
				{
					dictionary.Add(num, ExtractTrailingDigits(((global::Neodynamic.SDK.Printing.TextItem)item).Text));
					dictionary2.Add(num, ((global::Neodynamic.SDK.Printing.TextItem)item).Text);
				}
			}
			else if (item is global::Neodynamic.SDK.Printing.BarcodeItem && ((global::Neodynamic.SDK.Printing.BarcodeItem)item).CounterStep != 0)
			{
				dictionary.Add(num, ExtractTrailingDigits(((global::Neodynamic.SDK.Printing.BarcodeItem)item).Code));
				dictionary2.Add(num, ((global::Neodynamic.SDK.Printing.BarcodeItem)item).Code);
			}
		}
		return new global::System.Collections.Generic.Dictionary<int, string>[2] { dictionary, dictionary2 };
	}

	internal static string ExtractTrailingDigits(string text)
	{
		// Scans from the end, skipping characters until the first digit, then collects digits
		// until the next non-digit. It therefore returns the last run of digits even when that run
		// is not at the very end: "AB12C" gives "12" and "ABC" gives empty. Digits are gathered
		// backwards and reversed at the end.
		global::System.Text.StringBuilder stringBuilder = new global::System.Text.StringBuilder();
		bool flag = false;
		for (int num3 = text.Length - 1; num3 >= 0; num3--)
		{
			byte b = (byte)text[num3];
			if (b >= 48 && b <= 57)
			{
				stringBuilder.Append((char)b);
				flag = true;
			}
			else if (flag)
			{
				break;
			}
		}
		if (stringBuilder.Length > 0)
		{
			return UnitConversion.ReverseString(stringBuilder.ToString());
		}
		return string.Empty;
	}

	internal static bool HasMaskedItems(ref global::Neodynamic.SDK.Printing.ThermalLabel label)
	{
		// An item needs both Mask and MaskIncrement non-empty; either one alone does not count.
		bool x = false;
		foreach (global::Neodynamic.SDK.Printing.Item item in label.Items)
		{
			if (item is global::Neodynamic.SDK.Printing.TextItem)
			{
				if (string.IsNullOrEmpty(((global::Neodynamic.SDK.Printing.TextItem)item).Mask) || string.IsNullOrEmpty(((global::Neodynamic.SDK.Printing.TextItem)item).MaskIncrement))
				{
					continue;
				}
				x = true;
				break;
			}
			if (item is global::Neodynamic.SDK.Printing.BarcodeItem && !string.IsNullOrEmpty(((global::Neodynamic.SDK.Printing.BarcodeItem)item).Mask) && !string.IsNullOrEmpty(((global::Neodynamic.SDK.Printing.BarcodeItem)item).MaskIncrement))
			{
				x = true;
				break;
			}
		}
		return x;
	}

	internal static global::System.Collections.Generic.Dictionary<int, string> GetMaskedItems(ref global::Neodynamic.SDK.Printing.ThermalLabel label)
	{
		// Uses the same test as HasMaskedItems and maps each masked item's index to its current
		// Text or Code.
		global::System.Collections.Generic.Dictionary<int, string> dictionary = new global::System.Collections.Generic.Dictionary<int, string>();
		global::Neodynamic.SDK.Printing.Item item = null;
		for (int num = 0; num < label.Items.Count; num++)
		{
			item = label.Items[num];
			if (item is global::Neodynamic.SDK.Printing.TextItem)
			{
				if (!string.IsNullOrEmpty(((global::Neodynamic.SDK.Printing.TextItem)item).Mask) && !string.IsNullOrEmpty(((global::Neodynamic.SDK.Printing.TextItem)item).MaskIncrement))
				{
					dictionary.Add(num, ((global::Neodynamic.SDK.Printing.TextItem)item).Text);
				}
			}
			else if (item is global::Neodynamic.SDK.Printing.BarcodeItem)
			{
				if (!string.IsNullOrEmpty(((global::Neodynamic.SDK.Printing.BarcodeItem)item).Mask) && !string.IsNullOrEmpty(((global::Neodynamic.SDK.Printing.BarcodeItem)item).MaskIncrement))
				{
					dictionary.Add(num, ((global::Neodynamic.SDK.Printing.BarcodeItem)item).Code);
				}
			}
		}
		return dictionary;
	}

	internal static string IncrementMaskedValue(string value, string mask, string increment)
	{
		// Null becomes empty, and empty is returned as it is.
		if (string.IsNullOrEmpty(value))
		{
			return value ?? string.Empty;
		}
		if (mask == null)
		{
			mask = string.Empty;
		}
		if (increment == null)
		{
			increment = string.Empty;
		}
		// Eight character sets. Each mask letter below selects one, and a character's position in
		// its set is its digit value.
		string[] charSets = new string[8]
		{
			ResourceStrings2.GetString(1460794938),
			ResourceStrings2.GetString(1460792238),
			ResourceStrings2.GetString(1461138148),
			ResourceStrings2.GetString(1461138175),
			ResourceStrings2.GetString(1460790229),
			ResourceStrings2.GetString(1461138126),
			ResourceStrings2.GetString(1460780172),
			ResourceStrings2.GetString(1461138095)
		};
		int length = value.Length;
		// Mask and increment are right-aligned to the value. Longer ones keep only their last
		// characters; shorter ones are left-padded with '%' in the mask (a fixed position) and '0'
		// in the increment.
		string maskText = mask.Length >= length ? mask.Substring(mask.Length - length) : mask.PadLeft(length, '%');
		string incrementText = increment.Length >= length ? increment.Substring(increment.Length - length) : increment.PadLeft(length, '0');
		int[] setIndexes = new int[length];
		int[] currentIndexes = new int[length];
		int[] stepIndexes = new int[length];
		for (int i = 0; i < length; i++)
		{
			switch (maskText[i])
			{
			case 'D':
			case 'd':
				setIndexes[i] = 0;
				break;
			case 'H':
				setIndexes[i] = 1;
				break;
			case 'h':
				setIndexes[i] = 2;
				break;
			case 'O':
			case 'o':
				setIndexes[i] = 3;
				break;
			case 'A':
				setIndexes[i] = 4;
				break;
			case 'a':
				setIndexes[i] = 5;
				break;
			case 'N':
				setIndexes[i] = 6;
				break;
			case 'n':
				setIndexes[i] = 7;
				break;
			default:
				// Any other mask character, including the '%' padding, leaves that position
				// unchanged.
				setIndexes[i] = -1;
				break;
			}
			if (setIndexes[i] == -1)
			{
				currentIndexes[i] = -1;
				stepIndexes[i] = -1;
				continue;
			}
			currentIndexes[i] = charSets[setIndexes[i]].IndexOf(value[i]);
			// A value character outside its set, or a '%' in the increment, also fixes the
			// position.
			if (currentIndexes[i] == -1 || incrementText[i] == '%')
			{
				stepIndexes[i] = -1;
				continue;
			}
			stepIndexes[i] = charSets[setIndexes[i]].IndexOf(incrementText[i]);
			if (stepIndexes[i] == -1)
			{
				// An increment character not found in the set steps by 0, but that position still
				// absorbs a carry.
				stepIndexes[i] = 0;
			}
		}
		int[] resultIndexes = new int[length];
		int carry = 0;
		// Adds right to left like a number whose positions may have different bases. Fixed
		// positions are skipped without clearing the carry, so it passes on to the next position
		// to the left. A carry out of the leftmost position is dropped. Index and step are both
		// below the set length, so the sum stays below twice the length and one subtraction wraps
		// it. Example with a 10-character set, indexes [1,9] and steps [0,1]: 9+1=10 wraps to 0
		// with carry, then 1+0+1=2, giving [2,0].
		for (int num3 = length - 1; num3 >= 0; num3--)
		{
			if (stepIndexes[num3] == -1)
			{
				resultIndexes[num3] = currentIndexes[num3];
				continue;
			}
			int setLength = charSets[setIndexes[num3]].Length;
			int num4 = currentIndexes[num3] + stepIndexes[num3] + carry;
			carry = 0;
			if (num4 < setLength)
			{
				resultIndexes[num3] = num4;
				continue;
			}
			carry = 1;
			resultIndexes[num3] = num4 - setLength;
		}
		global::System.Text.StringBuilder stringBuilder = new global::System.Text.StringBuilder(length);
		for (int j = 0; j < length; j++)
		{
			// Fixed positions copy the original character.
			if (resultIndexes[j] == -1)
			{
				stringBuilder.Append(value[j]);
			}
			else
			{
				stringBuilder.Append(charSets[setIndexes[j]][resultIndexes[j]]);
			}
		}
		return stringBuilder.ToString();
	}

	internal static bool HasOverflowSplitText(ref global::Neodynamic.SDK.Printing.ThermalLabel label)
	{
		bool x = false;
		foreach (global::Neodynamic.SDK.Printing.Item item in label.Items)
		{
			// Only a TextItem whose Sizing is OverflowSplit makes this true.
			if (!(item is global::Neodynamic.SDK.Printing.TextItem) || ((global::Neodynamic.SDK.Printing.TextItem)item).Sizing != global::Neodynamic.SDK.Printing.TextSizing.OverflowSplit)
			{
				continue;
			}
			x = true;
			break;
		}
		return x;
	}

	internal static bool HasDataFieldItems(ref global::Neodynamic.SDK.Printing.ThermalLabel label)
	{
		bool result = false;
		foreach (global::Neodynamic.SDK.Printing.Item item in label.Items)
		{
			// Any item type counts when its DataField holds non-whitespace text.
			if (string.IsNullOrWhiteSpace(item.DataField))
			{
				continue;
			}
			result = true;
			break;
		}
		return result;
	}
}
