/*
 * Lays out an EAN-8 symbol, with an optional two-dimensional add-on stacked above it.
 * InitializeLayout splits the data at '|' into main and add-on parts and accepts seven or eight
 * allowed characters; an eighth must match the computed check digit. It then checks the add-on and
 * calls Encode. Encode appends a missing check digit and adds the start guard, four left digits,
 * the center guard, four right digits and the stop guard. Along the way it records the guard and
 * center x positions in the shared layout. When addOnMode is 1 or 2, a PDF417 or MicroPDF417
 * add-on is built and the main bars are shifted below it.
 */
using System;
using System.Collections;
using System.Globalization;

using Neodynamic.SDK.Printing;

/// <summary>
/// Class used to process EAN-8 barcode with an optional add-on code
/// </summary>
internal sealed class Ean8Barcode : UpcEanRenderer
{
	/// <summary>
	/// Both tables hold the same resource string for each digit; left and right digits differ only
	/// in the width string passed to AddPattern.
	/// </summary>
	private Hashtable leftTable;
	private Hashtable rightTable;
	/// <summary>
	/// 0 means no add-on, 1 tries PDF417 first and 2 uses MicroPDF417. It is reset to 0 when the
	/// add-on data is empty and to 2 if the PDF417 attempt throws.
	/// </summary>
	internal short addOnMode;
	private string addOnData = string.Empty;

	private static string allowedChars = ResourceStrings2.GetString(1460779053);

	public Ean8Barcode()
	{
		InitSymbols();
	}

	/// <summary>
	/// Check if data to encode is well-formed
	/// </summary>
	internal override void InitializeLayout()
	{
		if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
			throw new BarcodeException(10000);

		// Example: "1234567|ABC" gives main data 1234567 and add-on ABC; any text after a second
		// '|' is dropped.
		string[] parts = GetBarcodeData().Split(new char[] { '|' });
		base.SetBarcodeData(parts[0]);
		addOnData = parts.Length > 1 ? parts[1] : string.Empty;

		if (BarcodeSymbology2.IsMatchPattern(GetBarcodeData(), allowedChars))
		{
			if (GetBarcodeData().Length < 7 || GetBarcodeData().Length > 8)
				throw new BarcodeException(11000);

			// Seven digits switch the label on so a check digit is shown; eight digits must
			// already carry a valid check digit.
			if (GetBarcodeData().Length == 7)
				SetShowLabel(true);
			else if (!IsValidCheckDigit(GetBarcodeData()))
				throw new BarcodeException(11000);
		}
		else
		{
			throw new BarcodeException(11000);
		}

		if (addOnData.Length > 0)
		{
			// With GetInverted true the add-on is validated as application identifiers; otherwise
			// only its characters are checked, and a failure throws 11001.
			if (GetInverted())
				AddOnCodeHelper.ValidateApplicationIdentifiers(addOnData);
			else if (!AddOnCodeHelper.AreCharactersValid(addOnData))
				throw new BarcodeException(11001);
		}
		else
		{
			addOnMode = 0;
		}

		base.InitializeLayout();

		Encode();
	}

	public bool IsValidCheckDigit(string value)
	{
		// Compares ComputeCheckDigit over the first seven digits with the eighth character; any
		// other length throws 11000.
		if (value.Length == 8)
			return char.Parse(UpcEanRenderer.ComputeCheckDigit(value.Substring(0, 7)).ToString(CultureInfo.InvariantCulture)) == value[7];

		throw new BarcodeException(11000);
	}

	protected void Encode()
	{
		// One thirteenth of the module width, used to shift the trailing space of guard-start and
		// guard-end digits when GetGuardDigitAdjust is true.
		double digitOffset = GetModuleWidth() / 13d;
		double space = GetTrailingSpace();

		// A seven-digit input gets its check digit appended here, so the loop below always reads
		// eight characters.
		if (GetBarcodeData().Length == 7)
		{
			int checkDigit = UpcEanRenderer.ComputeCheckDigit(GetBarcodeData());
			SetBarcodeData(GetBarcodeData() + checkDigit.ToString(CultureInfo.InvariantCulture));
		}

		// start guard
		if (GetInvertBars())
		{
			SetUseTallBars(true);
			AddPattern(ResourceStrings2.GetString(1460779068), ResourceStrings2.GetString(1460780040));
			SetUseTallBars(false);
		}
		else
		{
			AddPattern(ResourceStrings2.GetString(1460779068), ResourceStrings2.GetString(1460780040));
		}

		// Each layout position is recorded right after the pattern that precedes it.
		GetLayoutOrCreate().SetGuardStartX(GetXPosition());

		string pattern = string.Empty;
		for (int i = 0; i < 8; i++)
		{
			char digit = GetBarcodeData()[i];
			if (i <= 3)
			{
				if (UpcEanRenderer.IsGuardStartDigit(digit) && GetGuardDigitAdjust())
					SetTrailingSpace(space - digitOffset);
				else if (UpcEanRenderer.IsGuardEndDigit(digit) && GetGuardDigitAdjust())
					SetTrailingSpace(space + digitOffset);

				pattern = (string)leftTable[digit];
				AddPattern(pattern, ResourceStrings2.GetString(1460768593));
			}
			else
			{
				if (UpcEanRenderer.IsGuardStartDigit(digit) && GetGuardDigitAdjust())
					SetTrailingSpace(space + digitOffset);
				else if (UpcEanRenderer.IsGuardEndDigit(digit) && GetGuardDigitAdjust())
					SetTrailingSpace(space - digitOffset);

				pattern = (string)rightTable[digit];
				AddPattern(pattern, ResourceStrings2.GetString(1460780087));
			}

			SetTrailingSpace(space);

			// After the fourth digit the guard end is recorded, the center guard is drawn and the
			// center start is recorded.
			if (i == 3)
			{
				GetLayoutOrCreate().SetGuardEndX(GetXPosition());

				// center guard
				if (GetInvertBars())
				{
					SetUseTallBars(true);
					AddPattern(ResourceStrings2.GetString(1460779010), ResourceStrings2.GetString(1460779030));
					SetUseTallBars(false);
				}
				else
				{
					AddPattern(ResourceStrings2.GetString(1460779010), ResourceStrings2.GetString(1460779030));
				}

				GetLayoutOrCreate().SetCenterStartX(GetXPosition());
			}
		}

		GetLayoutOrCreate().SetCenterEndX(GetXPosition());

		// stop guard
		if (GetInvertBars())
		{
			SetUseTallBars(true);
			AddPattern(ResourceStrings2.GetString(1460779068), ResourceStrings2.GetString(1460780040));
			SetUseTallBars(false);
		}
		else
		{
			AddPattern(ResourceStrings2.GetString(1460779068), ResourceStrings2.GetString(1460780040));
		}

		GetLayoutOrCreate().SetTextBaseline(GetXPosition());

		// A nonzero supplement is rendered from the second caption.
		if (GetSupplement() != 0)
			RenderBarcode(GetCaption2());

		if (GetUseChecksum())
		{
			if (GetShowLabel() && GetEnabled())
				SetCaption(GetTag() != null ? GetBarcodeData() + GetTag().ToString() : GetBarcodeData());
			else
				SetCaption(GetBarcodeData());
		}

		if (addOnMode > 0)
		{
			BarcodeSymbology2 addOn = null;

			if (addOnMode == 1)
			{
				try
				{
					Pdf417Symbol pdfAddOn = new Pdf417Symbol();
					addOn = pdfAddOn;
					pdfAddOn.SecurityLevel = 3;
					addOn.SetBarcodeData(addOnData);
					addOn.SetModuleWidth(GetModuleWidth());
					addOn.SetWideRatio(GetWideRatio());
					addOn.InitializeLayout();
					// The add-on's attributes are copied into this barcode's own; Hashtable.Add
					// throws on a key that is already present.
					if (addOn.GetAttributes().Count > 0)
					{
						foreach (object key in addOn.GetAttributes().Keys)
						{
							GetAttributes().Add(key, addOn.GetAttributes()[key]);
						}
					}
				}
				catch
				{
					// Any exception from the PDF417 attempt falls through to the MicroPDF417
					// branch below.
					addOnMode = 2;
				}
			}

			if (addOnMode == 2)
			{
				MicroPdf417Encoder fallbackAddOn = new MicroPdf417Encoder();
				addOn = fallbackAddOn;
				fallbackAddOn.Mode = 3;
				addOn.SetBarcodeData(addOnData);
				addOn.SetModuleWidth(GetModuleWidth());
				addOn.SetWideRatio(GetWideRatio());
				addOn.InitializeLayout();
				if (addOn.GetAttributes().Count > 0)
				{
					foreach (object key in addOn.GetAttributes().Keys)
					{
						GetAttributes().Add(key, addOn.GetAttributes()[key]);
					}
				}
			}

			// Runs only when the add-on produced bars: the main bars are set aside, the add-on
			// bars go in first, six linking bars are added, and then the main bars return shifted
			// by offsetX and offsetY.
			if (addOn.GetLayoutOrCreate().GetBars().Count > 0)
			{
				BarLayout mainLayout = new BarLayout();
				mainLayout.GetBars().AddRange(GetLayoutOrCreate().GetBars());
				GetLayoutOrCreate().GetBars().Clear();

				BarBounds bounds = addOn.GetLayoutOrCreate().GetBounds();
				// Example with module width 1, an add-on of 40 by 10 and a text baseline of 30:
				// offsetX = 40 - 30 - 1 = 9, and offsetY grows from 10 to 16 after the three rows
				// of linking bars.
				double offsetX = bounds.GetWidth() - GetLayoutOrCreate().GetTextBaseline() - GetModuleWidth();
				double offsetY = bounds.GetHeight();

				GetLayoutOrCreate().GetBars().AddRange(addOn.GetLayoutOrCreate().GetBars());

				// Each linking box is one module wide and two modules tall. Per row, the left box
				// alternates between offsetX and offsetX minus one module, and the right box
				// between the add-on width minus two modules and minus one module.
				GetLayoutOrCreate().GetBars().Add(new BoundingBox(offsetX, offsetY, GetModuleWidth(), 2d * GetModuleWidth(), true));
				GetLayoutOrCreate().GetBars().Add(new BoundingBox(bounds.GetWidth() - GetModuleWidth() * 2d, offsetY, GetModuleWidth(), 2d * GetModuleWidth(), true));
				offsetY += GetModuleWidth() * 2d;
				GetLayoutOrCreate().GetBars().Add(new BoundingBox(offsetX - GetModuleWidth(), offsetY, GetModuleWidth(), 2d * GetModuleWidth(), true));
				GetLayoutOrCreate().GetBars().Add(new BoundingBox(bounds.GetWidth() - GetModuleWidth(), offsetY, GetModuleWidth(), 2d * GetModuleWidth(), true));
				offsetY += GetModuleWidth() * 2d;
				GetLayoutOrCreate().GetBars().Add(new BoundingBox(offsetX, offsetY, GetModuleWidth(), 2d * GetModuleWidth(), true));
				GetLayoutOrCreate().GetBars().Add(new BoundingBox(bounds.GetWidth() - GetModuleWidth() * 2d, offsetY, GetModuleWidth(), 2d * GetModuleWidth(), true));
				offsetY += GetModuleWidth() * 2d;

				for (int i = 0; i < mainLayout.GetBars().Count; i++)
				{
					BoundingBox bar = mainLayout.GetBars()[i];
					bar.SetLeft(bar.GetLeft() + offsetX);
					bar.SetTop(bar.GetTop() + offsetY);
					mainLayout.GetBars()[i] = bar;
				}

				GetLayoutOrCreate().GetBars().AddRange(mainLayout.GetBars());

				// The recorded guard, center, text and origin positions are each shifted by
				// offsetX to follow the moved bars.
				BarLayout layout = GetLayoutOrCreate();
				layout.SetCenterStartX(layout.GetCenterStartX() + offsetX);
				layout.SetGuardEndX(layout.GetGuardEndX() + offsetX);
				layout.SetGuardStartX(layout.GetGuardStartX() + offsetX);
				layout.SetTextBaseline(layout.GetTextBaseline() + offsetX);
				layout.SetCenterEndX(layout.GetCenterEndX() + offsetX);
				layout.SetOriginY(layout.GetOriginY() + offsetX);
				layout.SetOriginX(layout.GetOriginX() + offsetX);
			}
		}
	}

	private void InitSymbols()
	{
		leftTable = new Hashtable();

		leftTable.Add('0', ResourceStrings2.GetString(1460768423));
		leftTable.Add('1', ResourceStrings2.GetString(1460768426));
		leftTable.Add('2', ResourceStrings2.GetString(1460768433));
		leftTable.Add('3', ResourceStrings2.GetString(1460768388));
		leftTable.Add('4', ResourceStrings2.GetString(1460768395));
		leftTable.Add('5', ResourceStrings2.GetString(1460768414));
		leftTable.Add('6', ResourceStrings2.GetString(1460768357));
		leftTable.Add('7', ResourceStrings2.GetString(1460774802));
		leftTable.Add('8', ResourceStrings2.GetString(1460774809));
		leftTable.Add('9', ResourceStrings2.GetString(1460768360));

		rightTable = new Hashtable();

		rightTable.Add('0', ResourceStrings2.GetString(1460768423));
		rightTable.Add('1', ResourceStrings2.GetString(1460768426));
		rightTable.Add('2', ResourceStrings2.GetString(1460768433));
		rightTable.Add('3', ResourceStrings2.GetString(1460768388));
		rightTable.Add('4', ResourceStrings2.GetString(1460768395));
		rightTable.Add('5', ResourceStrings2.GetString(1460768414));
		rightTable.Add('6', ResourceStrings2.GetString(1460768357));
		rightTable.Add('7', ResourceStrings2.GetString(1460774802));
		rightTable.Add('8', ResourceStrings2.GetString(1460774809));
		rightTable.Add('9', ResourceStrings2.GetString(1460768360));
	}

	public override bool SupportsChecksum()
	{
		return addOnMode > 0;
	}
}
