/*
 * Validates a 6, 11 or 12 digit value, optionally followed by '|' and add-on data, and draws it as
 * guard and digit patterns through AddPattern. Six-digit values are expanded by
 * UpcEBarcode.ExpandToTwelve, and eleven-digit values get a computed check digit before drawing.
 * When CompositeType is positive, a 2D symbol built from the add-on data comes first. The linear
 * bars, separator modules and digit markers are then shifted below it and to its right.
 * ResetBarCollection validates the input and sets supplementData before calling DrawBars, which
 * reads it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using Neodynamic.WebControls.BarcodeProfessional;

internal sealed class UpcABarcode : EanUpcBarcode
{
	private Hashtable leftPatterns;

	private Hashtable rightPatterns;

	/// <summary>
	/// 0 means no stacking. 1 tries CompositeEncoderA and falls back to MicroPdf417Encoder3, and 2
	/// uses MicroPdf417Encoder3 directly. It is set to 0 whenever there is no add-on data.
	/// </summary>
	internal short CompositeType;

	private static string validPattern = ResourceStrings.GetString(-1988572902);

	private string supplementData = string.Empty;

	public UpcABarcode()
	{
		InitializePatterns();
	}

	internal override void ResetBarCollection()
	{
		if (GetValueText() == null || GetValueText().Length == 0)
		{
			throw new BarcodeException(10000);
		}
		// Only the first two '|'-separated parts are used: the first replaces the value text and
		// the second becomes the add-on data, and any further parts are dropped.
		string[] array = GetValueText().Split(new char[1] { '|' });
		base.SetValueText(array[0]);
		supplementData = ((array.Length > 1) ? array[1] : string.Empty);
		if (BarcodeSymbology.IsMatchPattern(GetValueText(), validPattern))
		{
			// Accepted lengths are 6, 11 and 12, and six digits skip the check-digit test here.
			if (GetValueText().Length != 6)
			{
				if (GetValueText().Length < 11 || GetValueText().Length > 12)
				{
					throw new BarcodeException(11000);
				}
			}
			if (GetValueText().Length == 11)
			{
				// Eleven digits mark the check digit as supplied by this code; DrawBars computes
				// and appends it.
				SetIsDrawn(true);
			}
			else if (GetValueText().Length != 6 && !IsValidCheckDigit(GetValueText()))
			{
				throw new BarcodeException(11000);
			}
		}
		else
		{
			throw new BarcodeException(11000);
		}
		if (supplementData.Length > 0)
		{
			// With ForceCheck the add-on data goes through Code128Barcode2.ValidateEncodedData;
			// otherwise only its charset is tested, and a failure throws 11001.
			if (GetForceCheck())
			{
				Code128Barcode2.ValidateEncodedData(supplementData);
			}
			else if (!Code128Barcode2.IsValidCharset(supplementData))
			{
				throw new BarcodeException(11001);
			}
		}
		else
		{
			CompositeType = 0;
		}
		base.ResetBarCollection();
		DrawBars();
	}

	/// <summary>
	/// Compares the digit computed from the first 11 characters with the twelfth; any other length
	/// throws 11000.
	/// </summary>
	public bool IsValidCheckDigit(string value)
	{
		if (value.Length == 12)
		{
			return char.Parse(ComputeCheckDigit(value.Substring(0, 11)).ToString(CultureInfo.InvariantCulture)) == value[11];
		}
		throw new BarcodeException(11000);
	}

	protected void DrawBars()
	{
		// Correction step of one thirteenth of the module width. With module width 0.013 and
		// spacing s, a left-half group-one digit is drawn with s - 0.001 and a right-half one with
		// s + 0.001. Group-two digits get the opposite correction, and spacing returns to s after
		// every digit.
		double num = GetModuleWidth() / 13.0;
		double num2 = GetBarSpacing();
		if (GetValueText().Length == 11)
		{
			string text = GetValueText();
			int num5 = ComputeCheckDigit(GetValueText());
			SetValueText(text + num5.ToString(CultureInfo.InvariantCulture));
		}
		else if (GetValueText().Length == 6)
		{
			SetValueText(UpcEBarcode.ExpandToTwelve(GetValueText()));
		}
		// Under FitToWidth the start guard and the first digit are drawn tall, and LeftDigitsStart
		// is recorded after digit 0, when tall bars are switched off.
		if (GetFitToWidth())
		{
			SetUseTallBars(true);
			AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
		}
		else
		{
			AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
		}
		string value = string.Empty;
		for (int i = 0; i < 12; i++)
		{
			if (i <= 5)
			{
				if (IsGroupOneChar(GetValueText()[i]) && GetAllowCorrection())
				{
					SetBarSpacing(num2 - num);
				}
				else if (IsGroupTwoChar(GetValueText()[i]) && GetAllowCorrection())
				{
					SetBarSpacing(num2 + num);
				}
				value = (string)leftPatterns[GetValueText()[i]];
				AddPattern(value, ResourceStrings.GetString(-1988566340));
				if (i == 0 && GetFitToWidth())
				{
					SetUseTallBars(false);
					GetBarCollection().SetLeftDigitsStart(GetXPosition());
				}
			}
			else
			{
				if (IsGroupOneChar(GetValueText()[i]) && GetAllowCorrection())
				{
					SetBarSpacing(num2 + num);
				}
				else if (IsGroupTwoChar(GetValueText()[i]) && GetAllowCorrection())
				{
					SetBarSpacing(num2 - num);
				}
				value = (string)rightPatterns[GetValueText()[i]];
				// Before the last digit, RightDigitsEnd is recorded and tall bars are turned on,
				// so the final digit and the end guard are tall.
				if (i == 11 && GetFitToWidth())
				{
					GetBarCollection().SetRightDigitsEnd(GetXPosition());
					SetUseTallBars(true);
				}
				AddPattern(value, ResourceStrings.GetString(-1988571297));
			}
			SetBarSpacing(num2);
			// After the sixth digit the middle pattern is drawn, tall under FitToWidth and
			// bracketed by LeftDigitsEnd and RightDigitsStart.
			if (i == 5)
			{
				if (GetFitToWidth())
				{
					GetBarCollection().SetLeftDigitsEnd(GetXPosition());
					SetUseTallBars(true);
					AddPattern(ResourceStrings.GetString(-1988572877), ResourceStrings.GetString(-1988572865));
					SetUseTallBars(false);
					GetBarCollection().SetRightDigitsStart(GetXPosition());
				}
				else
				{
					AddPattern(ResourceStrings.GetString(-1988572877), ResourceStrings.GetString(-1988572865));
				}
			}
		}
		if (GetFitToWidth())
		{
			AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
			SetUseTallBars(false);
		}
		else
		{
			AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
		}
		GetBarCollection().SetSymbolEnd(GetXPosition());
		if (GetSupplement() != 0)
		{
			RenderDigits(GetText());
		}
		if (GetShowChecksum())
		{
			// When the check digit was computed here and AutoSize is on, the tag, if there is one,
			// is appended to the shown text.
			if (GetIsDrawn() && GetAutoSize())
			{
				SetCustomText((GetTag() != null) ? (GetValueText() + GetTag()) : GetValueText());
			}
			else
			{
				SetCustomText(GetValueText());
			}
		}
		// Only a positive CompositeType stacks a 2D symbol above the linear bars.
		if (CompositeType <= 0)
		{
			return;
		}
		BarcodeSymbology symbol = null;
		if (CompositeType == 1)
		{
			// Any exception from the four-column CompositeEncoderA switches to CompositeType 2, so
			// MicroPdf417Encoder3 is tried next.
			try
			{
				symbol = new CompositeEncoderA();
				((CompositeEncoderA)symbol).ColumnCount = 4;
				symbol.SetValueText(supplementData);
				symbol.SetModuleWidth(GetModuleWidth());
				symbol.SetWideRatio(GetWideRatio());
				symbol.ResetBarCollection();
				if (symbol.GetProperties().Count > 0)
				{
					IDictionaryEnumerator enumerator = symbol.GetProperties().GetEnumerator();
					while (enumerator.MoveNext())
					{
						object key = enumerator.Key;
						GetProperties().Add(key, symbol.GetProperties()[key]);
					}
				}
			}
			catch
			{
				CompositeType = 2;
			}
		}
		if (CompositeType == 2)
		{
			symbol = new MicroPdf417Encoder3();
			((MicroPdf417Encoder3)symbol).ColumnCount = 4;
			symbol.SetValueText(supplementData);
			symbol.SetModuleWidth(GetModuleWidth());
			symbol.SetWideRatio(GetWideRatio());
			symbol.ResetBarCollection();
			if (symbol.GetProperties().Count > 0)
			{
				IDictionaryEnumerator enumerator2 = symbol.GetProperties().GetEnumerator();
				while (enumerator2.MoveNext())
				{
					object key2 = enumerator2.Key;
					GetProperties().Add(key2, symbol.GetProperties()[key2]);
				}
			}
		}
		// An empty composite symbol leaves the linear bars unshifted.
		if (symbol.GetBarCollection().GetRectangles().Count <= 0)
		{
			return;
		}
		// The linear rectangles are copied out and the collection is cleared, so the composite
		// rectangles come first in the list.
		BarCollection previousBars = new BarCollection();
		previousBars.GetRectangles().AddRange(GetBarCollection().GetRectangles());
		GetBarCollection().GetRectangles().Clear();
		SymbolMetrics bounds = symbol.GetBarCollection().GetSize();
		// This horizontal shift puts the end of the linear symbol one module left of the
		// composite's right edge. With module width 1, composite width 50 and SymbolEnd 40, num3 =
		// 9.
		double num3 = bounds.GetWidth() - GetBarCollection().GetSymbolEnd() - GetModuleWidth();
		double num4 = bounds.GetHeight();
		GetBarCollection().GetRectangles().AddRange(symbol.GetBarCollection().GetRectangles());
		// Six separator modules follow, each one module wide and two tall, in three rows starting
		// at the composite's height. On the middle row the left module steps one module left and
		// the right module one module right. A composite height of 20 gives rows at 20, 22 and 24,
		// and the linear bars move down by 26.
		GetBarCollection().GetRectangles().Add(new ModuleRectangle(num3, num4, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
		GetBarCollection().GetRectangles().Add(new ModuleRectangle(bounds.GetWidth() - GetModuleWidth() * 2.0, num4, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
		num4 += GetModuleWidth() * 2.0;
		GetBarCollection().GetRectangles().Add(new ModuleRectangle(num3 - GetModuleWidth(), num4, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
		GetBarCollection().GetRectangles().Add(new ModuleRectangle(bounds.GetWidth() - GetModuleWidth(), num4, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
		num4 += GetModuleWidth() * 2.0;
		GetBarCollection().GetRectangles().Add(new ModuleRectangle(num3, num4, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
		GetBarCollection().GetRectangles().Add(new ModuleRectangle(bounds.GetWidth() - GetModuleWidth() * 2.0, num4, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
		num4 += GetModuleWidth() * 2.0;
		for (int j = 0; j < previousBars.GetRectangles().Count; j++)
		{
			ModuleRectangle value2 = previousBars.GetRectangles()[j];
			// ModuleRectangle is a struct, so the changed copy must be stored back into the list.
			value2.SetLeft(value2.GetLeft() + num3);
			value2.SetTop(value2.GetTop() + num4);
			previousBars.GetRectangles()[j] = value2;
		}
		GetBarCollection().GetRectangles().AddRange(previousBars.GetRectangles());
		// Every marker gets the same horizontal shift, so text and guard positions follow the
		// moved bars.
		GetBarCollection().SetRightDigitsStart(GetBarCollection().GetRightDigitsStart() + num3);
		GetBarCollection().SetLeftDigitsEnd(GetBarCollection().GetLeftDigitsEnd() + num3);
		GetBarCollection().SetLeftDigitsStart(GetBarCollection().GetLeftDigitsStart() + num3);
		GetBarCollection().SetSymbolEnd(GetBarCollection().GetSymbolEnd() + num3);
		GetBarCollection().SetRightDigitsEnd(GetBarCollection().GetRightDigitsEnd() + num3);
		GetBarCollection().SetEndPosition(GetBarCollection().GetEndPosition() + num3);
		GetBarCollection().SetStartPosition(GetBarCollection().GetStartPosition() + num3);
	}

	/// <summary>
	/// Right-half lookups use the same strings as the left half; the two halves differ only in the
	/// second argument that DrawBars passes to AddPattern.
	/// </summary>
	private void InitializePatterns()
	{
		leftPatterns = new Hashtable();
		leftPatterns.Add('0', ResourceStrings.GetString(-1988566582));
		leftPatterns.Add('1', ResourceStrings.GetString(-1988566575));
		leftPatterns.Add('2', ResourceStrings.GetString(-1988566564));
		leftPatterns.Add('3', ResourceStrings.GetString(-1988566549));
		leftPatterns.Add('4', ResourceStrings.GetString(-1988566538));
		leftPatterns.Add('5', ResourceStrings.GetString(-1988566531));
		leftPatterns.Add('6', ResourceStrings.GetString(-1988566648));
		leftPatterns.Add('7', ResourceStrings.GetString(-1988573117));
		leftPatterns.Add('8', ResourceStrings.GetString(-1988573106));
		leftPatterns.Add('9', ResourceStrings.GetString(-1988566633));
		rightPatterns = new Hashtable();
		rightPatterns.Add('0', ResourceStrings.GetString(-1988566582));
		rightPatterns.Add('1', ResourceStrings.GetString(-1988566575));
		rightPatterns.Add('2', ResourceStrings.GetString(-1988566564));
		rightPatterns.Add('3', ResourceStrings.GetString(-1988566549));
		rightPatterns.Add('4', ResourceStrings.GetString(-1988566538));
		rightPatterns.Add('5', ResourceStrings.GetString(-1988566531));
		rightPatterns.Add('6', ResourceStrings.GetString(-1988566648));
		rightPatterns.Add('7', ResourceStrings.GetString(-1988573117));
		rightPatterns.Add('8', ResourceStrings.GetString(-1988573106));
		rightPatterns.Add('9', ResourceStrings.GetString(-1988566633));
	}

	/// <summary>
	/// True only when a composite type is set, regardless of whether the digits are valid.
	/// </summary>
	[SpecialName]
	public override bool IsValid()
	{
		return CompositeType > 0;
	}
}
