/*
 * Draws an omnidirectional stacked linear symbol. An upper and a lower row of GetNarrowBar height
 * are separated by three one-module rows: a top separator, a middle row of alternating modules and
 * a bottom separator. The value is encoded as in the two-row variant. BuildSeparatorRow derives
 * the top and bottom separators from each row's binary pattern, and the middle row's recorded
 * pattern shapes how the bottom separator is drawn when bar spacing is set. Drawing shares the
 * inherited X position, AddBar and barCollection, so each row resets X. A positive CompositeType
 * adds a component above with its own separator, derived from the upper row's module string.
 */
using System;
using System.Text;

internal sealed class DataBarStackedOmniBarcode : SymbolBase
{

	override protected short GetEncodingId()
	{
		// Returns 2, which is also used as the composite encoder's ColumnCount.
		return 2;
	}
	
	override protected void BuildBars()
	{
		IsComposite = CompositeType > 0;
		int count, index;
		StringBuilder separatorPattern;
		string encoded;
		StringBuilder joined;
		int position, row;
		string scannableDigits = String.Empty;
		if (IsComposite)
			scannableDigits = (String)(ResourceStrings.GetString(-809524735) + GetValueText().PadLeft(13, '0'));
		else
			scannableDigits = GetValueText().PadLeft(13, '0');

		String topPattern;
		// Parsing uses the current culture's number format. It throws on non-digit text or on a
		// value beyond the range of long.
		encoded = EncodeValue(long.Parse(scannableDigits, System.Globalization.CultureInfo.CurrentCulture.NumberFormat));
		count = encoded.Length / 2;
		// The first half of the element string gets a resource string at its end and the second
		// half gets it at its start. Both the width strings and their binary module strings are
		// kept.
		String leftChars = encoded.Substring(0, count) + ResourceStrings.GetString(-809533308);
		String rightChars = ResourceStrings.GetString(-809533308) + encoded.Substring(count);
		String leftBinary = EncodeBinaryPattern(encoded.Substring(0, count) + ResourceStrings.GetString(-809533308), false);
		String rightBinary = EncodeBinaryPattern(ResourceStrings.GetString(-809533308) + encoded.Substring(count), true);
		joined = new StringBuilder();
		count = leftBinary.Length;
		int column;
		joined.Append('0');
		for (position = 1; position < count; position++)
		{
			if (leftBinary[position] == rightBinary[position])
			{
				joined.Append(leftBinary[position] == '1' ? '0' : '1');
			}
			else
			{
				joined.Append(joined[position - 1] == '1' ? '0' : '1');
			}
		}
		for (column = 0; column < 4; column++)
		{
			joined[column] = '0';
			joined[count - (column + 1)] = '0';
		}

		// Each of the three separator rows is one module high. Rows stack at 0, GetNarrowBar, plus
		// one, two and three separator heights.
		double separatorHeight = GetModuleWidth();
		separatorPattern = new StringBuilder();
		bool isBar = true;

		// The upper row starts one module in, skips the first element character, and uses each
		// character minus '0' as a width in modules, alternating bar and space from a bar.
		SetXPosition(GetModuleWidth());
		for (int bar = 1; bar < leftChars.Length; bar++)
		{
			AddBar(isBar, GetModuleWidth() * ((byte)leftChars[bar] - 48), GetNarrowBar(), 0);
			// Records the upper row's modules, padded with '1' for bars and '0' for spaces. The
			// composite separator reads this record later.
			separatorPattern.Append(isBar ? ResourceStrings.GetString(-809524735).PadRight((byte)encoded[bar] - 48, '1') : ResourceStrings.GetString(-809520134).PadRight((byte)encoded[bar] - 48, '0'));
			isBar = !isBar;
		}
		topPattern = BuildSeparatorRow(true, leftBinary);
		SetXPosition(0);
		for (row = 0; row < count; row++)
		{

			// Without spacing, AddBar draws each module. With spacing, dark modules become
			// rectangles raised by the spacing and one spacing taller, widened only where the next
			// module is light, so X is advanced by hand.
			if (GetBarSpacing() == 0)
			{
				AddBar(topPattern[row] == '1', GetModuleWidth(), separatorHeight, GetNarrowBar());
			}
			else
			{
				if (topPattern[row] == '1')
				{
					if ((row < count - 1 && topPattern[row + 1] == '1'))
					{
						barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition(), GetNarrowBar() - GetBarSpacing(), GetModuleWidth(), GetModuleWidth() + GetBarSpacing()));
					}
					else
					{
						barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition(), GetNarrowBar() - GetBarSpacing(), GetModuleWidth() + GetBarSpacing(), GetModuleWidth() + GetBarSpacing()));

					}
				}
				SetXPosition(GetXPosition() + GetModuleWidth());
			}


		}
		// The middle row spans columns 4 to count-5, starting at X 4 modules with a light module
		// and then alternating.
		SetXPosition(GetModuleWidth() * 4);

		isBar = false;
		StringBuilder middlePattern = new StringBuilder(ResourceStrings.GetString(-809521371));
		for (column = 4; column < count - 4; column++)
		{
			if (GetBarSpacing() == 0)
			{
				AddBar(isBar, GetModuleWidth(), separatorHeight, GetNarrowBar() + separatorHeight);
			}
			else
			{
				// Dark middle modules under a dark top-separator module keep the row's top. Under
				// a light one, they extend up by the spacing.
				if (isBar)
				{
					if (topPattern[column] == '1')
					{
						barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition(), GetNarrowBar() + separatorHeight, GetModuleWidth() + GetBarSpacing(), GetModuleWidth()));
					}
					else
					{
						barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition(), GetNarrowBar() + separatorHeight - GetBarSpacing(), GetModuleWidth() + GetBarSpacing(), GetModuleWidth() + GetBarSpacing()));
					}
				}
				SetXPosition(GetXPosition() + GetModuleWidth());
			}

			isBar = !isBar;
			// middlePattern gets one resource string per column between a leading and a trailing
			// resource string. The bottom separator reads it by index.
			middlePattern.Append(isBar ? ResourceStrings.GetString(-809524735) : ResourceStrings.GetString(-809520134));
		}
		middlePattern.Append(ResourceStrings.GetString(-809531602));
		topPattern = BuildSeparatorRow(false, rightBinary);
		SetXPosition(0);
		for (index = 0; index < count; index++)
		{

			if (GetBarSpacing() == 0)
			{
				AddBar(topPattern[index] == '1', GetModuleWidth(), separatorHeight, GetNarrowBar() + separatorHeight * 2);
			}
			else
			{
				// With spacing, a dark bottom module lying below a dark middle module stays at the
				// row's top. Inside a run it is widened only when the middle row turns light next,
				// and then a strip of the spacing's absolute width is added above the following
				// module. A dark bottom module under a light middle module is raised by the
				// spacing, as in the top separator.
				if (topPattern[index] == '1')
				{
					if (middlePattern[index] == '1')
					{
						if (index < count - 1 && topPattern[index + 1] == '1')
						{
							if (middlePattern[index + 1] == '1')
							{
								barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition(), GetNarrowBar() + separatorHeight * 2, GetModuleWidth(), GetModuleWidth()));
							}
							else
							{
								barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition(), GetNarrowBar() + separatorHeight * 2, GetModuleWidth() + GetBarSpacing(), GetModuleWidth()));
								barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition() + GetModuleWidth() + GetBarSpacing(), GetNarrowBar() + separatorHeight * 2 - GetBarSpacing(), Math.Abs(GetBarSpacing()), GetModuleWidth() + GetBarSpacing()));
							}
						}
						else
						{
							barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition(), GetNarrowBar() + separatorHeight * 2, GetModuleWidth() + GetBarSpacing(), GetModuleWidth()));
						}
					}
					else
					{
						if (index < count - 1 && topPattern[index + 1] == '1')
						{
							barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition(), GetNarrowBar() + separatorHeight * 2 - GetBarSpacing(), GetModuleWidth(), GetModuleWidth() + GetBarSpacing()));
						}
						else
						{
							barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition(), GetNarrowBar() + separatorHeight * 2 - GetBarSpacing(), GetModuleWidth() + GetBarSpacing(), GetModuleWidth() + GetBarSpacing()));
						}
					}
				}
				SetXPosition(GetXPosition() + GetModuleWidth());
			}
		}
		SetXPosition(0);

		isBar = true;
		// The lower row starts at X 0, draws every element character from a bar, and sits below
		// the three separator rows.
		for (int bar = 0; bar < rightChars.Length; bar++)
		{
			AddBar(isBar, GetModuleWidth() * ((byte)rightChars[bar] - 48), GetNarrowBar(), separatorHeight * 3 + GetNarrowBar());
			isBar = !isBar;
		}

		if (GetShowChecksum())
		{
			int start = 0;
			// A 14-character composite text drops its first character, so the caption holds 13
			// digits and their EAN check digit after a resource-string prefix.
			if (scannableDigits.Length == 14)
				start = 1;
			String captionDigits = scannableDigits.Substring(start, 13);
			SetCustomText(ResourceStrings.GetString(-809526994) + captionDigits + (ComputeEanCheckDigit(captionDigits).ToString()));
		}

		// Type 1 uses CompositeEncoderA and type 2 uses MicroPdf417Encoder3, and the encoder's
		// properties are merged into this symbol's properties.
		if (CompositeType > 0)
		{
			BarcodeSymbology addOn = null;
			if (CompositeType == 1)
			{
				try
				{
					addOn = new CompositeEncoderA();
					((CompositeEncoderA)addOn).ColumnCount = GetEncodingId();
					addOn.SetValueText(CompositeData);
					addOn.SetModuleWidth(GetModuleWidth());
					addOn.SetWideRatio(GetWideRatio());
					addOn.ResetBarCollection();

					if (addOn.GetProperties().Count > 0)
					{
						foreach (object key in addOn.GetProperties().Keys)
						{
							GetProperties().Add(key, addOn.GetProperties()[key]);
						}
					}
				}
				catch
				{
					// Any exception from the first encoder switches to the second, and
					// CompositeType remains 2 afterwards.
					CompositeType = 2;
				}
			}

			if (CompositeType == 2)
			{
					addOn = new MicroPdf417Encoder3();
					((MicroPdf417Encoder3)addOn).ColumnCount = GetEncodingId();
					addOn.SetValueText(CompositeData);
					addOn.SetModuleWidth(GetModuleWidth());
					addOn.SetWideRatio(GetWideRatio());
					addOn.ResetBarCollection();

					if (addOn.GetProperties().Count > 0)
					{
						foreach (object key in addOn.GetProperties().Keys)
						{
							GetProperties().Add(key, addOn.GetProperties()[key]);
						}
					}
			}


			if (addOn.GetBarCollection().GetRectangles().Count > 0)
			{
				BarCollection linearPart = new BarCollection();
                        linearPart.GetRectangles().AddRange(GetBarCollection().GetRectangles());
                        GetBarCollection().GetRectangles().Clear();

				SymbolMetrics addOnBounds = addOn.GetBarCollection().GetSize();

				linearPart.GetSize();

				double shift = GetModuleWidth();
				double addOnHeight = addOnBounds.GetHeight();

				// to translate the add on towards x direction with space available
				for (int i = 0; i < addOn.GetBarCollection().GetRectangles().Count; i++)
				{
					ModuleRectangle item = addOn.GetBarCollection().GetRectangles()[i];
					item.SetLeft(item.GetLeft() + shift);
					addOn.GetBarCollection().GetRectangles()[i] = item;
				}

				//adding all the translated barcodes to the final one
					GetBarCollection().GetRectangles().AddRange(addOn.GetBarCollection().GetRectangles());

				for (int i = 0; i < linearPart.GetRectangles().Count; i++)
				{

					ModuleRectangle item = linearPart.GetRectangles()[i];
					// Moving the linear rows down by the component height plus one module opens a
					// one-module row, at the component's height, for its separator.
					item.SetTop(item.GetTop() + (addOnHeight + GetModuleWidth()));
					linearPart.GetRectangles()[i] = item;
				}

					GetBarCollection().GetRectangles().AddRange(linearPart.GetRectangles());

				double x = 5 * GetModuleWidth();

				//drawing add on seperator codes
				for (index = 4; index < separatorPattern.Length - 4; index++)
				{
					// Outside indices 18 to 32, each light upper module gets a dark separator
					// module. Inside that range, light modules alternate dark and light,
					// restarting dark after every bar. For example, '1','0','0','0' gives nothing,
					// dark, light, dark.
					if (index <= 17 && separatorPattern[index] == '0')
					{
						GetBarCollection().GetRectangles().Add(new ModuleRectangle(x, addOnHeight, GetModuleWidth(), GetModuleWidth(), true));
					}
					else if (index > 17 && index <= 32)
					{
						if (separatorPattern[index] == '0' && separatorPattern[index - 1] == '1')
						{
							isBar = true;
						}
						if (separatorPattern[index] == '0' && isBar)
						{
							GetBarCollection().GetRectangles().Add(new ModuleRectangle(x, addOnHeight, GetModuleWidth(), GetModuleWidth(), true));
						}
						if (separatorPattern[index] == '0')
						{
							isBar = !isBar;
						}
					}
					else if (index > 32 && separatorPattern[index] == '0')
					{
						GetBarCollection().GetRectangles().Add(new ModuleRectangle(x, addOnHeight, GetModuleWidth(), GetModuleWidth(), true));
					}
					x += GetModuleWidth();
				}

			}
			}

	}

	/// <summary>
	/// Builds a separator row for a binary pattern, covering modules 18 to 30 for the top row and
	/// 19 to 31 for the bottom. Outside that range each module is the opposite of the pattern.
	/// Inside, bar modules give light and reset, and space modules alternate starting dark. For
	/// example, '1','0','0','0','1' gives '0','1','0','1','0'. The four modules at each end are
	/// then forced light.
	/// </summary>
	private String BuildSeparatorRow(bool isTop, String pattern)
	{
		int index;
		System.Text.StringBuilder row = new System.Text.StringBuilder();
		int edge;
		bool isBar;
		int length = pattern.Length;
		int first = isTop ? 18 : 19;
		int last = isTop ? 30 : 31;
		isBar = true;
		for (index = 0; index < length; index++)
		{
			if (index < first || index > last)
			{
				row.Append(pattern[index] == '1' ? '0' : '1');
			}
			else if (pattern[index] == '1')
			{
				row.Append('0');
				isBar = true;
			}
			else
			{
				row.Append(isBar ? '1' : '0');
				isBar = !isBar;
			}
		}
		for (edge = 0; edge < 4; edge++)
		{
			row[edge] = '0';
			row[length - (edge + 1)] = '0';
		}
		return row.ToString();
	}

}
