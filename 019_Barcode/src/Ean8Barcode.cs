/*
 * Builds bar geometry for a 7- or 8-digit EAN-8 value, with optional composite data after a '|'.
 * BuildGeometry splits and validates the input and runs the base setup. DrawBarcode then appends a
 * missing check digit and lays out the left guard, four left digits, the centre guard, four right
 * digits and the right guard, storing cursor positions as layout markers. When compositeMode is
 * above zero, it builds a 2D component with three data columns and moves the linear bars below it.
 */
using System;
using System.Collections;
using System.Globalization;
using Neodynamic.Web.MVC.Barcode;

internal sealed  class Ean8Barcode : EanBarcode
{
	/// <summary>
	/// Matched against the first '|' part only. Lengths other than 7 or 8 are rejected separately
	/// below.
	/// </summary>
	static string m_validChars =   @"\d+(\.\d+)?(\|\d+(\.\d+)?)?";              
	Hashtable m_charToLeftBars=null;    
	Hashtable m_charToRightBars=null;
	/// <summary>
	/// 1 tries AddOn2Barcode and then MicroPdf417Encoder2, and 2 uses MicroPdf417Encoder2 only. It
	/// is reset to 0 when there is no composite data.
	/// </summary>
	internal short compositeMode=0;
	string m_barcode2ddCompositeData=String.Empty;

	public Ean8Barcode():base()
	{
		InitCharToBarsTables();
	}

	internal override void BuildGeometry()
	{
		if (GetData() == null || GetData().Length == 0)
			throw new BarcodeException(10000);
			
		// Parts after the second '|' are ignored.
		string[] iDataArray = GetData().Split('|');
		SetData(iDataArray[0]);
		m_barcode2ddCompositeData = iDataArray.Length > 1? iDataArray[1]: String.Empty;

		if (BarcodeBase.MatchesPattern(GetData(), m_validChars))
		{
			if (GetData().Length < 7 || GetData().Length > 8)
				throw new BarcodeException(11000);
			else if (GetData().Length == 7)
				SetIncludeChecksum(true);
			else if (!HasValidCheckDigit(GetData()))
				throw new BarcodeException(11000);
		}
		else
			throw new BarcodeException(11000);


		if (m_barcode2ddCompositeData.Length > 0)
		{
			if (GetCompact())
				Gs1CompositeBarcode.EncodeAiSequence(m_barcode2ddCompositeData);
			else if (!Gs1CompositeBarcode.HasValidCharacters(m_barcode2ddCompositeData))
				throw new BarcodeException(11001);
		}
		else
			compositeMode=0;

		base.BuildGeometry(); 

		DrawBarcode();
	}

	public bool HasValidCheckDigit(string iDataStr)
	{
			// The first seven characters go to ComputeCheckDigit, and the result is compared as a
			// character with the eighth. Any other length throws.
			if (iDataStr.Length==8)
			{
				int checkDigitValue= EanBarcode.ComputeCheckDigit(iDataStr.Substring(0,7));
				return (Char.Parse(checkDigitValue.ToString(CultureInfo.InvariantCulture)) == iDataStr[7]);
			}
			else
				throw new BarcodeException(11000);
	}

	protected void DrawBarcode()
	{
		int i;
		int k;
		double spacing;
		double addonCompX;
		double addonCompY;
		BarcodeBase add= null;
		ElementCollection savedElements=null;

		// Extended-mode correction is one thirteenth of a module. Spacing is restored after every
		// digit, so corrections never add up.
		double stepLeft = GetModuleWidth() / 13;
		spacing = GetBarSpacing();
		string lCode = string.Empty;

		//if check digit doesn't exist then add it
		if (GetData().Length==7)
			//Store new value of inputData
			SetData(GetData() + EanBarcode.ComputeCheckDigit(GetData()).ToString(CultureInfo.InvariantCulture));

		//Draw EAN left guard
		if (GetShowText())
		{
			SetUseAltBarHeight(true);
			AddPattern(EmbeddedResourceStrings.GetString(821048161), EmbeddedResourceStrings.GetString(821048636));
			SetUseAltBarHeight(false);
		}
		else
			AddPattern(EmbeddedResourceStrings.GetString(821048161), EmbeddedResourceStrings.GetString(821048636));

		// Records the cursor after the left guard. MarginBottom, BarWidth, BarHeight and Gap
		// follow the same way at the centre guard, after the last digit and after the right guard.
		GetGeometry().SetMarginRight(GetCursorX());

		//Draw data
		for (i=0; i<8; i++)
		{
			// No leading digit selects tables here: positions 0 to 3 always use the left table. On
			// the left an odd-parity digit narrows the spacing and an even one widens it; on the
			// right the directions swap.
			if (i <= 3)
			{
				if (EanBarcode.IsOddParity(GetData()[i]) && IsExtendedMode())
					SetBarSpacing(spacing - stepLeft);
				else if (EanBarcode.IsEvenParity(GetData()[i]) && IsExtendedMode())
					SetBarSpacing(spacing + stepLeft);

				lCode = (string)m_charToLeftBars[GetData()[i]];
				AddPattern(lCode, EmbeddedResourceStrings.GetString(821041400));
			}
			else
			{
				if (EanBarcode.IsOddParity(GetData()[i]) && IsExtendedMode())
					SetBarSpacing(spacing + stepLeft);
				else if (EanBarcode.IsEvenParity(GetData()[i]) && IsExtendedMode())
					SetBarSpacing(spacing - stepLeft);

				lCode = (string)m_charToRightBars[GetData()[i]];
				AddPattern(lCode, EmbeddedResourceStrings.GetString(821048603));
			}

			SetBarSpacing(spacing);

			// The centre guard goes between positions 3 and 4.
			if (i == 3)
			{
				GetGeometry().SetMarginBottom(GetCursorX());

				//Draw EAN center guard
				if (GetShowText())
				{
					SetUseAltBarHeight(true);
					AddPattern(EmbeddedResourceStrings.GetString(821048183), EmbeddedResourceStrings.GetString(821048187));
					SetUseAltBarHeight(false);
				}
				else
					AddPattern(EmbeddedResourceStrings.GetString(821048183), EmbeddedResourceStrings.GetString(821048187));

				GetGeometry().SetBarWidth(GetCursorX());
			}
		}

		GetGeometry().SetBarHeight(GetCursorX());

		//Draw EAN right guard
		if (GetShowText())
		{
			SetUseAltBarHeight(true);
			AddPattern(EmbeddedResourceStrings.GetString(821048161), EmbeddedResourceStrings.GetString(821048636));
			SetUseAltBarHeight(false);
		}
		else
			AddPattern(EmbeddedResourceStrings.GetString(821048161), EmbeddedResourceStrings.GetString(821048636));

		GetGeometry().SetGap(GetCursorX());

		if (GetSupplement() != 0)
			EncodeEanData(GetData2());

		//Add readable text
		if (GetIsValidated())
		{
			// The tag value is appended only when the checksum is both included and required.
			if (GetIncludeChecksum() && GetIsChecksumRequired())
				SetEncodedText(GetTagValue() != null ? GetData() + GetTagValue().ToString() : GetData());
			else
				SetEncodedText(GetData());
		}

		//If a composite component is required, create it and place the linear barcode below it
		if (compositeMode > 0)
		{
			add = null;

			// Any exception from AddOn2Barcode moves to mode 2. An exception in mode 2 reaches the
			// caller.
			if (compositeMode == 1)
			{
				try
				{
					add = new AddOn2Barcode();
					((AddOn2Barcode)add).dataColumns = 3;
					add.SetData(m_barcode2ddCompositeData);
					add.SetModuleWidth(GetModuleWidth());
					add.SetWideRatio(GetWideRatio());
					add.BuildGeometry();

					// Lookup entries of the 2D component are copied into this barcode's table.
					if (add.GetLookupTable().Count > 0)
					{
						foreach (object key in add.GetLookupTable().Keys)
							GetLookupTable().Add(key, add.GetLookupTable()[key]);
					}
				}
				catch
				{
					compositeMode = 2;
				}
			}

			if (compositeMode == 2)
			{
				add = new MicroPdf417Encoder2();
				((MicroPdf417Encoder2)add).dataColumns = 3;
				add.SetData(m_barcode2ddCompositeData);
				add.SetModuleWidth(GetModuleWidth());
				add.SetWideRatio(GetWideRatio());
				add.BuildGeometry();

				if (add.GetLookupTable().Count > 0)
				{
					foreach (object key in add.GetLookupTable().Keys)
						GetLookupTable().Add(key, add.GetLookupTable()[key]);
				}
			}

			// Nothing is moved when the 2D component has no elements.
			if (add.GetGeometry().GetElements().Count > 0)
			{
				savedElements = new ElementCollection();
				savedElements.GetElements().AddRange(GetGeometry().GetElements());
				GetGeometry().GetElements().Clear();

				BoundingBox b;
				Point2D twoDBounds = add.GetGeometry().GetBounds();

				// Example: 2D bounds X 80, Gap 67 and module 1 give an offset of 12. The right
				// guard then ends at 79, one module before the bounds X.
				addonCompX = twoDBounds.GetX() - GetGeometry().GetGap() - GetModuleWidth();
				addonCompY = twoDBounds.GetY();

				GetGeometry().GetElements().AddRange(add.GetGeometry().GetElements());

				//separator pattern between the 2D component and the linear barcode
				GetGeometry().GetElements().Add(new BoundingBox(addonCompX, addonCompY, GetModuleWidth(), 2d * GetModuleWidth(), true));
				GetGeometry().GetElements().Add(new BoundingBox(twoDBounds.GetX() - GetModuleWidth() * 2d, addonCompY, GetModuleWidth(), 2d * GetModuleWidth(), true));
				addonCompY += GetModuleWidth() * 2d;
				GetGeometry().GetElements().Add(new BoundingBox(addonCompX - GetModuleWidth(), addonCompY, GetModuleWidth(), 2d * GetModuleWidth(), true));
				GetGeometry().GetElements().Add(new BoundingBox(twoDBounds.GetX() - GetModuleWidth(), addonCompY, GetModuleWidth(), 2d * GetModuleWidth(), true));
				addonCompY += GetModuleWidth() * 2d;
				// After three separator rows of two-module-tall boxes, addonCompY is six modules
				// below the 2D bounds Y, and the linear bars start there.
				GetGeometry().GetElements().Add(new BoundingBox(addonCompX, addonCompY, GetModuleWidth(), 2d * GetModuleWidth(), true));
				GetGeometry().GetElements().Add(new BoundingBox(twoDBounds.GetX() - GetModuleWidth() * 2d, addonCompY, GetModuleWidth(), 2d * GetModuleWidth(), true));
				addonCompY += GetModuleWidth() * 2d;

				// adjust the position of the linear barcode below the 2D component
				for (k = 0; k < savedElements.GetElements().Count; k++)
				{
					b = savedElements.GetElements()[k];
					b.Left(b.Left() + addonCompX);
					b.Top(b.Top() + addonCompY);
					savedElements.GetElements()[k] = b;
				}

				GetGeometry().GetElements().AddRange(savedElements.GetElements());

				// Every marker, BarHeight and MarginTop included, gets the same horizontal offset.
				GetGeometry().SetBarWidth(GetGeometry().GetBarWidth() + addonCompX);
				GetGeometry().SetMarginBottom(GetGeometry().GetMarginBottom() + addonCompX);
				GetGeometry().SetMarginRight(GetGeometry().GetMarginRight() + addonCompX);
				GetGeometry().SetGap(GetGeometry().GetGap() + addonCompX);
				GetGeometry().SetBarHeight(GetGeometry().GetBarHeight() + addonCompX);
				GetGeometry().SetMarginTop(GetGeometry().GetMarginTop() + addonCompX);
				GetGeometry().SetMarginLeft(GetGeometry().GetMarginLeft() + addonCompX);
			}
		}
	}

	/// <summary>
	/// Element widths (in modules) of each digit: AddPattern reads every character as a width, and
	/// the bar/space masks it is given set the colours, so left and right digits share the widths.
	/// </summary>
	private void InitCharToBarsTables()
	{
		// Keys are chars, so lookups index with GetData()[i].
		m_charToLeftBars = new Hashtable();
		m_charToLeftBars.Add('0', "3211");
		m_charToLeftBars.Add('1', "2221");
		m_charToLeftBars.Add('2', "2122");
		m_charToLeftBars.Add('3', "1411");
		m_charToLeftBars.Add('4', "1132");
		m_charToLeftBars.Add('5', "1231");
		m_charToLeftBars.Add('6', "1114");
		m_charToLeftBars.Add('7', "1312");
		m_charToLeftBars.Add('8', "1213");
		m_charToLeftBars.Add('9', "3112");

		m_charToRightBars = new Hashtable();
		m_charToRightBars.Add('0', "3211");
		m_charToRightBars.Add('1', "2221");
		m_charToRightBars.Add('2', "2122");
		m_charToRightBars.Add('3', "1411");
		m_charToRightBars.Add('4', "1132");
		m_charToRightBars.Add('5', "1231");
		m_charToRightBars.Add('6', "1114");
		m_charToRightBars.Add('7', "1312");
		m_charToRightBars.Add('8', "1213");
		m_charToRightBars.Add('9', "3112");
	}

	public override bool SupportsSupplement()
	{
		// True only while a composite mode is set.
		return compositeMode > 0;
	}
}
