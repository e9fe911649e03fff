/*
 * Splits the data at '|' into a main number and a supplement. The main number must have 6, 11 or
 * 12 characters, and a 12-character one must carry a valid check digit. BuildEanBars completes 11
 * digits with a check digit or expands 6, then draws a guard, six left digits, a center pattern,
 * six right digits and a guard. In extended mode it adjusts bar spacing by digit parity, and with
 * text shown it records cursor positions in the geometry fields. When addOnType is positive it
 * builds a supplement symbol, places it first and moves the main symbol's elements after it.
 * BuildGeometry has to run before BuildEanBars, because it sets the data and supplementData that
 * the bars are built from.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Neodynamic.Web.MVC.Barcode;

internal sealed class UpcABarcode : EanBarcode
{
	private Hashtable leftPatterns;
	private Hashtable rightPatterns;
	/// <summary>
	/// 0 means no supplement and 1 tries AddOn2Barcode first. If that first build throws, the value
	/// becomes 2 and MicroPdf417Encoder2 is used instead.
	/// </summary>
	internal short addOnType;
	private string supplementData = string.Empty;
	public UpcABarcode() : base()
	{
		this.InitializePatterns();
	}
	private static string ValidCharacters = EmbeddedResourceStrings.GetString(821048158);
	internal override void BuildGeometry()
	{
		if (GetData() == null || GetData().Length == 0)
		{
			throw new BarcodeException(10000);
		}
		// Only the first two parts are used, so "123|AB|C" gives the supplement "AB".
		string[] parts = GetData().Split('|');
		// From here on GetData returns only the main part.
		base.SetData(parts[0]);
		supplementData = parts.Length > 1 ? parts[1] : string.Empty;
		if (BarcodeBase.MatchesPattern(GetData(), ValidCharacters))
		{
			// Six characters pass the length check and are expanded later. Eleven turn the
			// checksum on, and twelve must pass HasValidCheckDigit.
			if (GetData().Length != 6)
			{
				if (GetData().Length < 11 || GetData().Length > 12)
				{
					throw new BarcodeException(11000);
				}
			}
			if (GetData().Length == 11)
			{
				this.SetIncludeChecksum(true);
			}
			else {
				if (GetData().Length != 6 && !this.HasValidCheckDigit(GetData()))
				{
					throw new BarcodeException(11000);
				}
			}
		}
		else {
			throw new BarcodeException(11000);
		}
		if (supplementData.Length > 0)
		{
			if (this.GetCompact())
			{
				// In compact mode the supplement goes through EncodeAiSequence, and its return
				// value is not kept.
				Gs1CompositeBarcode.EncodeAiSequence(supplementData);
			}
			else {
				if (!Gs1CompositeBarcode.HasValidCharacters(supplementData))
				{
					throw new BarcodeException(11001);
				}
			}
		}
		else {
			addOnType = 0;
		}
		base.BuildGeometry();
		this.BuildEanBars();
	}
	public bool HasValidCheckDigit(string value)
	{
		// Compares the computed digit for the first 11 characters with the 12th; any other length
		// throws 11000.
		if (value.Length == 12)
		{
			return char.Parse(EanBarcode.ComputeCheckDigit(value.Substring(0, 11)).ToString(System.Globalization.CultureInfo.InvariantCulture)) == value[11];
		}
		throw new BarcodeException(11000);
	}
	protected void BuildEanBars()
	{
		BarcodeBase addOn;
		int i;
		double top, left, spacing;
		ElementCollection savedElements;
		int j;
		// The parity adjustment is one thirteenth of a module: a module width of 1.3 gives 0.1.
		double spacingDelta = GetModuleWidth() / 13d;
		spacing = GetBarSpacing();
		// The loop below reads 12 positions, so the data is completed or expanded first.
		if (GetData().Length == 11)
		{
			string data = GetData();
			int checkDigit = EanBarcode.ComputeCheckDigit(GetData());
			this.SetData(data + checkDigit.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
		else if (GetData().Length == 6)
		{
			this.SetData(UpcBarcode.ExpandUpcE(GetData()));
		}
		if (GetShowText())
		{
			SetUseAltBarHeight(true);
			AddPattern(EmbeddedResourceStrings.GetString(821048161), EmbeddedResourceStrings.GetString(821048636));
		}
		else {
			AddPattern(EmbeddedResourceStrings.GetString(821048161), EmbeddedResourceStrings.GetString(821048636));
		}
		string pattern = string.Empty;
		for (i = 0; i < 12; i ++)
		{
			// In the left half, odd-parity digits narrow the spacing and even-parity digits widen
			// it; the right half does the reverse. Both changes apply only in extended mode.
			if (i <= 5)
			{
				if (EanBarcode.IsOddParity(GetData()[i]) && IsExtendedMode())
				{
					SetBarSpacing(spacing - spacingDelta);
				}
				else {
					if (EanBarcode.IsEvenParity(GetData()[i]) && IsExtendedMode())
					{
						SetBarSpacing(spacing + spacingDelta);
					}
				}
				pattern = (string) leftPatterns[GetData()[i]];
				AddPattern(pattern, EmbeddedResourceStrings.GetString(821041400));
				if (i == 0 && GetShowText())
				{
					SetUseAltBarHeight(false);
					// With text shown, the cursor X after the first digit is stored in
					// MarginRight. The one after the center is stored in MarginBottom and
					// BarWidth, and the one before the last digit in BarHeight.
					this.GetGeometry().SetMarginRight(GetCursorX());
				}
			}
			else {
				if (EanBarcode.IsOddParity(GetData()[i]) && IsExtendedMode())
				{
					SetBarSpacing(spacing + spacingDelta);
				}
				else {
					if (EanBarcode.IsEvenParity(GetData()[i]) && IsExtendedMode())
					{
						SetBarSpacing(spacing - spacingDelta);
					}
				}
				pattern = (string) rightPatterns[GetData()[i]];
				if (i == 11 && GetShowText())
				{
					this.GetGeometry().SetBarHeight(GetCursorX());
					SetUseAltBarHeight(true);
				}
				AddPattern(pattern, EmbeddedResourceStrings.GetString(821048603));
			}
			// Spacing is reset after every digit, so a parity adjustment never carries over to the
			// next digit.
			SetBarSpacing(spacing);
			if (i == 5)
			{
				if (GetShowText())
				{
					this.GetGeometry().SetMarginBottom(GetCursorX());
					SetUseAltBarHeight(true);
					AddPattern(EmbeddedResourceStrings.GetString(821048183), EmbeddedResourceStrings.GetString(821048187));
					SetUseAltBarHeight(false);
					this.GetGeometry().SetBarWidth(GetCursorX());
				}
				else {
					AddPattern(EmbeddedResourceStrings.GetString(821048183), EmbeddedResourceStrings.GetString(821048187));
				}
			}
		}
		if (GetShowText())
		{
			AddPattern(EmbeddedResourceStrings.GetString(821048161), EmbeddedResourceStrings.GetString(821048636));
			SetUseAltBarHeight(false);
		}
		else {
			AddPattern(EmbeddedResourceStrings.GetString(821048161), EmbeddedResourceStrings.GetString(821048636));
		}
		// Gap records the cursor X at the end of the main symbol and is used later to place the
		// supplement.
		GetGeometry().SetGap(GetCursorX());
		if (GetSupplement() != 0)
		{
			EncodeEanData(GetData2());
		}
		if (GetIsValidated())
		{
			if (this.GetIncludeChecksum() && this.GetIsChecksumRequired())
			{
				// If no tag value is set, only the data is shown even when the checksum is
				// required.
				this.SetEncodedText((this.GetTagValue() != null ? GetData() + this.GetTagValue().ToString() : GetData()));
			}
			else {
				SetEncodedText(GetData());
			}
		}
		if (addOnType > 0)
		{
			addOn = null;
			if (addOnType == 1)
			{
				try
				{
					addOn = new AddOn2Barcode();
					((AddOn2Barcode) addOn).dataColumns = 4;
					addOn.SetData(supplementData);
					addOn.SetModuleWidth(GetModuleWidth());
					addOn.SetWideRatio(GetWideRatio());
					addOn.BuildGeometry();
					if (addOn.GetLookupTable().Count > 0)
					{
						foreach (var key in addOn.GetLookupTable().Keys)
						{
							GetLookupTable().Add(key, addOn.GetLookupTable()[key]);
						}
					}
				}
				catch
				{
					// Any failure while building the first supplement type switches to the second.
					addOnType = 2;
				}
			}
			if (addOnType == 2)
			{
				addOn = new MicroPdf417Encoder2();
				((MicroPdf417Encoder2) addOn).dataColumns = 4;
				addOn.SetData(supplementData);
				addOn.SetModuleWidth(GetModuleWidth());
				addOn.SetWideRatio(GetWideRatio());
				addOn.BuildGeometry();
				if (addOn.GetLookupTable().Count > 0)
				{
					foreach (var key in addOn.GetLookupTable().Keys)
					{
						GetLookupTable().Add(key, addOn.GetLookupTable()[key]);
					}
				}
			}
			// The main elements are saved and cleared, and the supplement's elements are added
			// first. Six 1×2-module boxes follow in three rows, with the middle row one module
			// further left. Last, the main elements are shifted by left and by the final top.
			if (addOn.GetGeometry().GetElements().Count > 0)
			{
				savedElements = new ElementCollection();
				savedElements.GetElements().AddRange(GetGeometry().GetElements());
				GetGeometry().GetElements().Clear();
				BoundingBox box;
				Point2D bounds = addOn.GetGeometry().GetBounds();
				// Example: module 1, bounds (50, 10) and gap 40 give left 9. The boxes sit at x 9
				// and 48, then 8 and 49, then 9 and 48, at tops 10, 12 and 14, and the main
				// elements move by (9, 16).
				left = bounds.GetX() - GetGeometry().GetGap() - GetModuleWidth();
				top = bounds.GetY();
				GetGeometry().GetElements().AddRange(addOn.GetGeometry().GetElements());
				GetGeometry().GetElements().Add(new BoundingBox(left, top, GetModuleWidth(), 2d * GetModuleWidth(), true));
				GetGeometry().GetElements().Add(new BoundingBox(bounds.GetX() - GetModuleWidth() * 2d, top, GetModuleWidth(), 2d * GetModuleWidth(), true));
				top += GetModuleWidth() * 2d;
				GetGeometry().GetElements().Add(new BoundingBox(left - GetModuleWidth(), top, GetModuleWidth(), 2d * GetModuleWidth(), true));
				GetGeometry().GetElements().Add(new BoundingBox(bounds.GetX() - GetModuleWidth(), top, GetModuleWidth(), 2d * GetModuleWidth(), true));
				top += GetModuleWidth() * 2d;
				GetGeometry().GetElements().Add(new BoundingBox(left, top, GetModuleWidth(), 2d * GetModuleWidth(), true));
				GetGeometry().GetElements().Add(new BoundingBox(bounds.GetX() - GetModuleWidth() * 2d, top, GetModuleWidth(), 2d * GetModuleWidth(), true));
				top += GetModuleWidth() * 2d;
				for (j = 0; j < savedElements.GetElements().Count; j ++)
				{
					box = savedElements.GetElements()[j];
					box.Left(box.Left() + left);
					box.Top(box.Top() + top);
					savedElements.GetElements()[j] = box;
				}
				GetGeometry().GetElements().AddRange(savedElements.GetElements());
				ElementCollection geometry = GetGeometry();
				// Every recorded geometry value, the vertical ones included, is moved by the same
				// left offset.
				geometry.SetBarWidth(geometry.GetBarWidth() + left);
				geometry = GetGeometry();
				geometry.SetMarginBottom(geometry.GetMarginBottom() + left);
				geometry = GetGeometry();
				geometry.SetMarginRight(geometry.GetMarginRight() + left);
				geometry = GetGeometry();
				geometry.SetGap(geometry.GetGap() + left);
				geometry = GetGeometry();
				geometry.SetBarHeight(geometry.GetBarHeight() + left);
				geometry = GetGeometry();
				geometry.SetMarginTop(geometry.GetMarginTop() + left);
				geometry = GetGeometry();
				geometry.SetMarginLeft(geometry.GetMarginLeft() + left);
			}
		}
	}
	/// <summary>
	/// Both tables map each digit to the same resource strings, so the left and right halves look
	/// up identical pattern strings.
	/// </summary>
	private void InitializePatterns()
	{
		leftPatterns = new Hashtable();
		leftPatterns.Add('0', EmbeddedResourceStrings.GetString(821042062));
		leftPatterns.Add('1', EmbeddedResourceStrings.GetString(821042069));
		leftPatterns.Add('2', EmbeddedResourceStrings.GetString(821042072));
		leftPatterns.Add('3', EmbeddedResourceStrings.GetString(821042095));
		leftPatterns.Add('4', EmbeddedResourceStrings.GetString(821042098));
		leftPatterns.Add('5', EmbeddedResourceStrings.GetString(821042105));
		leftPatterns.Add('6', EmbeddedResourceStrings.GetString(821042124));
		leftPatterns.Add('7', EmbeddedResourceStrings.GetString(821047815));
		leftPatterns.Add('8', EmbeddedResourceStrings.GetString(821047818));
		leftPatterns.Add('9', EmbeddedResourceStrings.GetString(821042131));
		rightPatterns = new Hashtable();
		rightPatterns.Add('0', EmbeddedResourceStrings.GetString(821042062));
		rightPatterns.Add('1', EmbeddedResourceStrings.GetString(821042069));
		rightPatterns.Add('2', EmbeddedResourceStrings.GetString(821042072));
		rightPatterns.Add('3', EmbeddedResourceStrings.GetString(821042095));
		rightPatterns.Add('4', EmbeddedResourceStrings.GetString(821042098));
		rightPatterns.Add('5', EmbeddedResourceStrings.GetString(821042105));
		rightPatterns.Add('6', EmbeddedResourceStrings.GetString(821042124));
		rightPatterns.Add('7', EmbeddedResourceStrings.GetString(821047815));
		rightPatterns.Add('8', EmbeddedResourceStrings.GetString(821047818));
		rightPatterns.Add('9', EmbeddedResourceStrings.GetString(821042131));
	}
	/// <summary>
	/// True only when a supplement type is set, that is, when addOnType is positive.
	/// </summary>
	public override bool SupportsSupplement()
	{
		return addOnType > 0;
	}
}
