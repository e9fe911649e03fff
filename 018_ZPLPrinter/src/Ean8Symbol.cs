/*
 * Builds an EAN-8 barcode as a sequence of bar patterns, with an optional composite add-on stacked
 * above it. Validate splits the input at '|' into the main code and add-on data, checks both, and
 * then calls Encode. Encode appends a missing check digit and draws the start guard, four left
 * digits, the centre guard, four right digits and the stop guard. It records the group boundaries
 * on the canvas as it goes. When CompositeLevel is above zero, it builds the add-on and moves the
 * main bars below it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// Class used to process EAN-8 barcode with an optional add-on code
/// </summary>
// EAN-8. Ported from part 007.
internal sealed class Ean8Symbol : BarcodeBase
{
	/// <summary>
	/// Map each digit character to its bar pattern for the left half (the first four digits) and
	/// the right half (the last four); InitSymbols fills both.
	/// </summary>
	private Hashtable leftTable;
	private Hashtable rightTable;
	/// <summary>
	/// Selects the add-on encoder in Encode: 1 tries FullPageLayout first, and 2 uses BlockEncoder.
	/// </summary>
	internal short CompositeLevel;
	private string addOnData = string.Empty;

	/// <summary>
	/// Allowed-character pattern that the main code must match in Validate.
	/// </summary>
	private static string allowedChars = ResourceStrings2.GetString(1460779053);

	public Ean8Symbol()
	{
		InitSymbols();
	}

	/// <summary>
	/// Check if data to encode is well-formed
	/// </summary>
	internal override void Validate()
	{
		if (GetCode() == null || GetCode().Length == 0)
			throw new BarcodeException(10000);

		// Only the text before the first '|' becomes the value, and the second part becomes the
		// add-on data. Text after a second '|' is dropped.
		string[] parts = GetCode().Split(new char[] { '|' });
		base.SetValue(parts[0]);
		addOnData = parts.Length > 1 ? parts[1] : string.Empty;

		if (BarcodeBase3.MatchesPattern(GetCode(), allowedChars))
		{
			// Anything but 7 or 8 characters is rejected. An 8-character code must carry a correct
			// check digit; a 7-character one skips that test because Encode appends the computed
			// digit.
			if (GetCode().Length < 7 || GetCode().Length > 8)
				throw new BarcodeException(11000);

			if (GetCode().Length == 7)
				SetShowBorder(true);
			else if (!IsValidCheckDigit(GetCode()))
				throw new BarcodeException(11000);
		}
		else
		{
			throw new BarcodeException(11000);
		}

		// In matrix mode the add-on is checked segment by segment; otherwise it must fit the
		// Code128 character set, or error 11001 is thrown.
		if (addOnData.Length > 0)
		{
			if (GetUseMatrixMode())
				Code128Encoder.ValidateSegments(addOnData);
			else if (!Code128Encoder.IsValidCharset(addOnData))
				throw new BarcodeException(11001);
		}
		else
		{
			// CompositeLevel is reset only when there is no add-on; otherwise it keeps whatever value
			// it was set to before.
			CompositeLevel = 0;
		}

		base.Validate();

		// Encode runs only after every check above has passed, so it can rely on a 7- or 8-digit
		// code.
		Encode();
	}

	public bool IsValidCheckDigit(string value)
	{
		// Compares the digit computed from the first seven characters with the eighth. Any other
		// length throws 11000, so callers must pass exactly eight characters.
		if (value.Length == 8)
			return char.Parse(BarcodeBase.ComputeCheckDigit(value.Substring(0, 7)).ToString(CultureInfo.InvariantCulture)) == value[7];

		throw new BarcodeException(11000);
	}

	protected void Encode()
	{
		// A thirteenth of the module width, used to nudge the scale for guard digits when auto
		// check digit is on.
		double digitOffset = GetModuleWidth() / 13d;
		double space = GetScale();

		// After this step the code is always eight digits long, which the loop below needs because
		// it indexes positions 0 to 7.
		if (GetCode().Length == 7)
		{
			int checkDigit = BarcodeBase.ComputeCheckDigit(GetCode());
			SetValue(GetCode() + checkDigit.ToString(CultureInfo.InvariantCulture));
		}

		// start guard
		if (GetShowCaptionBelow())
		{
			// Tall bars are turned on only for the guard pattern and then off again, so the digit
			// bars keep normal height.
			SetUseTallBars(true);
			AddPattern(ResourceStrings2.GetString(1460779068), ResourceStrings2.GetString(1460780040));
			SetUseTallBars(false);
		}
		else
		{
			AddPattern(ResourceStrings2.GetString(1460779068), ResourceStrings2.GetString(1460780040));
		}

		GetCanvas().SetLeftGroupStart(GetX());

		string pattern = string.Empty;
		for (int i = 0; i < 8; i++)
		{
			char digit = GetCode()[i];
			if (i <= 3)
			{
				// In the left half a guard-start digit lowers the scale and a guard-end digit
				// raises it. The right half below does the opposite.
				if (BarcodeBase.IsGuardStartDigit(digit) && GetAutoCheckDigit())
					SetScale(space - digitOffset);
				else if (BarcodeBase.IsGuardEndDigit(digit) && GetAutoCheckDigit())
					SetScale(space + digitOffset);

				pattern = (string)leftTable[digit];
				AddPattern(pattern, ResourceStrings2.GetString(1460768593));
			}
			else
			{
				if (BarcodeBase.IsGuardStartDigit(digit) && GetAutoCheckDigit())
					SetScale(space + digitOffset);
				else if (BarcodeBase.IsGuardEndDigit(digit) && GetAutoCheckDigit())
					SetScale(space - digitOffset);

				pattern = (string)rightTable[digit];
				AddPattern(pattern, ResourceStrings2.GetString(1460780087));
			}

			// The scale is restored after every digit, so a nudge applies only to that digit's
			// pattern.
			SetScale(space);

			// After the fourth digit the left group is closed, the centre guard is drawn, and the
			// right group is opened at the current X.
			if (i == 3)
			{
				GetCanvas().SetLeftGroupEnd(GetX());

				// center guard
				if (GetShowCaptionBelow())
				{
					SetUseTallBars(true);
					AddPattern(ResourceStrings2.GetString(1460779010), ResourceStrings2.GetString(1460779030));
					SetUseTallBars(false);
				}
				else
				{
					AddPattern(ResourceStrings2.GetString(1460779010), ResourceStrings2.GetString(1460779030));
				}

				GetCanvas().SetRightGroupStart(GetX());
			}
		}

		GetCanvas().SetRightGroupEnd(GetX());

		// stop guard
		if (GetShowCaptionBelow())
		{
			SetUseTallBars(true);
			AddPattern(ResourceStrings2.GetString(1460779068), ResourceStrings2.GetString(1460780040));
			SetUseTallBars(false);
		}
		else
		{
			AddPattern(ResourceStrings2.GetString(1460779068), ResourceStrings2.GetString(1460780040));
		}

		GetCanvas().SetSymbolEnd(GetX());

		if (GetSupplement() != 0)
			RenderBarcode(GetSupplementText());

		// With both border and inverted set, the caption also shows the checksum when there is
		// one.
		if (GetShowCaption())
		{
			if (GetShowBorder() && GetInverted())
				SetHumanReadableText(GetChecksum() != null ? GetCode() + GetChecksum().ToString() : GetCode());
			else
				SetHumanReadableText(GetCode());
		}

		if (CompositeLevel > 0)
		{
			BarcodeBase3 addOn = null;

			if (CompositeLevel == 1)
			{
				// Any exception while building the FullPageLayout add-on drops to level 2, so
				// BlockEncoder is tried instead.
				try
				{
					FullPageLayout pdfAddOn = new FullPageLayout();
					addOn = pdfAddOn;
					pdfAddOn.Options = 3;
					addOn.SetValue(addOnData);
					addOn.SetModuleWidth(GetModuleWidth());
					addOn.SetMagnification(GetMagnification());
					addOn.Validate();
					if (addOn.GetAttributes().Count > 0)
					{
						foreach (object key in addOn.GetAttributes().Keys)
						{
							// The add-on's attributes are copied onto this symbol's attributes.
							GetAttributes().Add(key, addOn.GetAttributes()[key]);
						}
					}
				}
				catch
				{
					CompositeLevel = 2;
				}
			}

			if (CompositeLevel == 2)
			{
				BlockEncoder fallbackAddOn = new BlockEncoder();
				addOn = fallbackAddOn;
				fallbackAddOn.Density = 3;
				addOn.SetValue(addOnData);
				addOn.SetModuleWidth(GetModuleWidth());
				addOn.SetMagnification(GetMagnification());
				addOn.Validate();
				if (addOn.GetAttributes().Count > 0)
				{
					foreach (object key in addOn.GetAttributes().Keys)
					{
						GetAttributes().Add(key, addOn.GetAttributes()[key]);
					}
				}
			}

			// Restacks the canvas: the add-on bars come first, then three rows of separator bars,
			// then the main symbol shifted right and down below them.
			if (addOn.GetCanvas().GetBars().Count > 0)
			{
				BarGroup mainLayout = new BarGroup();
				mainLayout.GetBars().AddRange(GetCanvas().GetBars());
				GetCanvas().GetBars().Clear();

				BarMetrics bounds = addOn.GetCanvas().GetSize();
				// This right-aligns the main symbol under the add-on, one module in from its edge.
				// For example, an add-on width of 100, a symbol end of 67 and a module of 1 give
				// offsetX = 32.
				double offsetX = bounds.GetWidth() - GetCanvas().GetSymbolEnd() - GetModuleWidth();
				double offsetY = bounds.GetHeight();

				GetCanvas().GetBars().AddRange(addOn.GetCanvas().GetBars());

				// Each separator row is two modules tall. The left bar sits at offsetX, then
				// offsetX - module, then offsetX, and the right bar steps between width - 2
				// modules and width - 1 module.
				GetCanvas().GetBars().Add(new Bar(offsetX, offsetY, GetModuleWidth(), 2d * GetModuleWidth(), true));
				GetCanvas().GetBars().Add(new Bar(bounds.GetWidth() - GetModuleWidth() * 2d, offsetY, GetModuleWidth(), 2d * GetModuleWidth(), true));
				offsetY += GetModuleWidth() * 2d;
				GetCanvas().GetBars().Add(new Bar(offsetX - GetModuleWidth(), offsetY, GetModuleWidth(), 2d * GetModuleWidth(), true));
				GetCanvas().GetBars().Add(new Bar(bounds.GetWidth() - GetModuleWidth(), offsetY, GetModuleWidth(), 2d * GetModuleWidth(), true));
				offsetY += GetModuleWidth() * 2d;
				GetCanvas().GetBars().Add(new Bar(offsetX, offsetY, GetModuleWidth(), 2d * GetModuleWidth(), true));
				GetCanvas().GetBars().Add(new Bar(bounds.GetWidth() - GetModuleWidth() * 2d, offsetY, GetModuleWidth(), 2d * GetModuleWidth(), true));
				offsetY += GetModuleWidth() * 2d;

				// Main bars move down past the add-on height plus the six modules of separator
				// rows.
				for (int i = 0; i < mainLayout.GetBars().Count; i++)
				{
					Bar bar = mainLayout.GetBars()[i];
					bar.SetX(bar.GetX() + offsetX);
					bar.SetY(bar.GetY() + offsetY);
					mainLayout.GetBars()[i] = bar;
				}

				GetCanvas().GetBars().AddRange(mainLayout.GetBars());

				BarGroup layout = GetCanvas();
				// The group markers move only horizontally, by the same offsetX, so they stay
				// aligned with the shifted bars.
				layout.SetRightGroupStart(layout.GetRightGroupStart() + offsetX);
				layout.SetLeftGroupEnd(layout.GetLeftGroupEnd() + offsetX);
				layout.SetLeftGroupStart(layout.GetLeftGroupStart() + offsetX);
				layout.SetSymbolEnd(layout.GetSymbolEnd() + offsetX);
				layout.SetRightGroupEnd(layout.GetRightGroupEnd() + offsetX);
				layout.SetSupplementEnd(layout.GetSupplementEnd() + offsetX);
				layout.SetSupplementStart(layout.GetSupplementStart() + offsetX);
			}
		}
	}

	private void InitSymbols()
	{
		leftTable = new Hashtable();

		// Both tables map '0' to '9' to patterns read from resources; Encode chooses the table by
		// digit position.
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

	public override bool IsSupported()
	{
		// Reports support only when a composite level has been set.
		return CompositeLevel > 0;
	}
}
