/*
 * Builds a two-row stacked symbol. The text is padded to 13 digits, with a fixed prefix when a
 * composite is requested, and turned into element widths by EncodeDataCharacters. Those widths are
 * split in half and drawn as an upper row, three one-module separator rows and a lower row.
 * BuildSeparatorRow derives the first and third separator rows from the binary module pattern of
 * each half. When CompositeType is above 0, a second symbol built from CompositeData is placed
 * above, the linear part is moved down beneath it, and a further separator is drawn between them.
 * The X position set through the base class is reset before each row.
 */
namespace Neodynamic.WPF
{
	using System;
	using System.Text;

	internal sealed class GS1DataBarStackedOmnidirectionalBarcode : Rss14Barcode
	{

		/// <summary>
		/// Returns the variant number 2, which also serves as the column count of the composite
		/// add-on.
		/// </summary>
		override protected short EncodingVariant()
		{
			return 2;
		}
		
		override protected void BuildBars()
		{
			// IsComposite is recomputed from CompositeType on every build.
			IsComposite = CompositeType > 0;
			int count, index;
			StringBuilder separatorPattern;
			string encoded;
			StringBuilder joined;
			int position, row;
			string scannableDigits = String.Empty;
			if (IsComposite)
				scannableDigits = StringTable.GetCachedString(-809524735) + GetText().PadLeft(13, '0');
			else
				scannableDigits = GetText().PadLeft(13, '0');

			String topPattern;
			// Parsing uses the current culture's number format, so text that is not a plain number
			// throws here.
			encoded = EncodeDataCharacters(long.Parse(scannableDigits, System.Globalization.CultureInfo.CurrentCulture.NumberFormat));
			// count is half the element-width string. The left half followed by a fixed string
			// forms the upper row, and the fixed string followed by the right half forms the lower
			// row.
			count = encoded.Length / 2;
			String leftChars = encoded.Substring(0, count) + StringTable.GetCachedString(-809533308);
			String rightChars = StringTable.GetCachedString(-809533308) + encoded.Substring(count);
			String leftBinary = EncodeBinaryPattern(encoded.Substring(0, count) + StringTable.GetCachedString(-809533308), false);
			String rightBinary = EncodeBinaryPattern(StringTable.GetCachedString(-809533308) + encoded.Substring(count), true);
			// For each module after the first, joined holds the inverse of the two halves' value
			// where they agree, and otherwise the inverse of the previous module. Its four
			// outermost modules at each end are then set to '0'.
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

			double separatorHeight = GetModuleWidth();
			separatorPattern = new StringBuilder();
			// The upper row starts one module in and skips the first character of leftChars. Each
			// other character is a width in modules (its code minus 48, so '3' gives 3),
			// alternating bar and space. separatorPattern gets one run of '1' or '0' per element,
			// sized from encoded at the same position, for the composite separator later.
			bool isBar = true;

			SetXPosition(GetModuleWidth());
			for (int bar = 1; bar < leftChars.Length; bar++)
			{
				AddBar(isBar, GetModuleWidth() * ((byte)leftChars[bar] - 48), GetBarHeight(), 0);
				separatorPattern.Append(isBar ? StringTable.GetCachedString(-809524735).PadRight((byte)encoded[bar] - 48, '1') : StringTable.GetCachedString(-809520134).PadRight((byte)encoded[bar] - 48, '0'));
				isBar = !isBar;
			}
			// The first separator row comes from the left half's pattern and is drawn at the upper
			// row's height, starting at X 0.
			topPattern = BuildSeparatorRow(true, leftBinary);
			SetXPosition(0);
			for (row = 0; row < count; row++)
			{

				// With no bar gap, every module is drawn as bar or space. Otherwise only dark
				// modules are added as rectangles raised by the gap, and the last module of a dark
				// run is also widened by it.
				if (GetBarGap() == 0)
				{
					AddBar(topPattern[row] == '1', GetModuleWidth(), separatorHeight, GetBarHeight());
				}
				else
				{
					if (topPattern[row] == '1')
					{
						if ((row < count - 1 && topPattern[row + 1] == '1'))
						{
							elements.GetItems().Add(new Rect2(GetXPosition(), GetBarHeight() - GetBarGap(), GetModuleWidth(), GetModuleWidth() + GetBarGap()));
						}
						else
						{
							elements.GetItems().Add(new Rect2(GetXPosition(), GetBarHeight() - GetBarGap(), GetModuleWidth() + GetBarGap(), GetModuleWidth() + GetBarGap()));

						}
					}
					SetXPosition(GetXPosition() + GetModuleWidth());
				}


			}
			// The middle separator row starts four modules in and alternates space and bar from
			// column 4 to count - 5. middlePattern records that alternation between two fixed
			// strings so the third row can be compared with it.
			SetXPosition(GetModuleWidth() * 4);

			isBar = false;
			StringBuilder middlePattern = new StringBuilder(StringTable.GetCachedString(-809521371));
			for (column = 4; column < count - 4; column++)
			{
				if (GetBarGap() == 0)
				{
					AddBar(isBar, GetModuleWidth(), separatorHeight, GetBarHeight() + separatorHeight);
				}
				else
				{
					if (isBar)
					{
						// A dark module is widened by the gap, and it is also raised by the gap
						// only where the first separator row above is light.
						if (topPattern[column] == '1')
						{
							elements.GetItems().Add(new Rect2(GetXPosition(), GetBarHeight() + separatorHeight, GetModuleWidth() + GetBarGap(), GetModuleWidth()));
						}
						else
						{
							elements.GetItems().Add(new Rect2(GetXPosition(), GetBarHeight() + separatorHeight - GetBarGap(), GetModuleWidth() + GetBarGap(), GetModuleWidth() + GetBarGap()));
						}
					}
					SetXPosition(GetXPosition() + GetModuleWidth());
				}

				isBar = !isBar;
				middlePattern.Append(isBar ? StringTable.GetCachedString(-809524735) : StringTable.GetCachedString(-809520134));
			}
			middlePattern.Append(StringTable.GetCachedString(-809531602));
			// The third separator row comes from the right half's pattern and sits two separator
			// heights below the upper row's height.
			topPattern = BuildSeparatorRow(false, rightBinary);
			SetXPosition(0);
			for (index = 0; index < count; index++)
			{

				if (GetBarGap() == 0)
				{
					AddBar(topPattern[index] == '1', GetModuleWidth(), separatorHeight, GetBarHeight() + separatorHeight * 2);
				}
				else
				{
					// With a gap, a dark module extends upward only where the middle row above is
					// light. It widens by the gap at the end of a dark run. Where the run
					// continues but the middle row's next module is light, an extra rectangle
					// Math.Abs(gap) wide fills the step.
					if (topPattern[index] == '1')
					{
						if (middlePattern[index] == '1')
						{
							if (index < count - 1 && topPattern[index + 1] == '1')
							{
								if (middlePattern[index + 1] == '1')
								{
									elements.GetItems().Add(new Rect2(GetXPosition(), GetBarHeight() + separatorHeight * 2, GetModuleWidth(), GetModuleWidth()));
								}
								else
								{
									elements.GetItems().Add(new Rect2(GetXPosition(), GetBarHeight() + separatorHeight * 2, GetModuleWidth() + GetBarGap(), GetModuleWidth()));
									elements.GetItems().Add(new Rect2(GetXPosition() + GetModuleWidth() + GetBarGap(), GetBarHeight() + separatorHeight * 2 - GetBarGap(), Math.Abs(GetBarGap()), GetModuleWidth() + GetBarGap()));
								}
							}
							else
							{
								elements.GetItems().Add(new Rect2(GetXPosition(), GetBarHeight() + separatorHeight * 2, GetModuleWidth() + GetBarGap(), GetModuleWidth()));
							}
						}
						else
						{
							if (index < count - 1 && topPattern[index + 1] == '1')
							{
								elements.GetItems().Add(new Rect2(GetXPosition(), GetBarHeight() + separatorHeight * 2 - GetBarGap(), GetModuleWidth(), GetModuleWidth() + GetBarGap()));
							}
							else
							{
								elements.GetItems().Add(new Rect2(GetXPosition(), GetBarHeight() + separatorHeight * 2 - GetBarGap(), GetModuleWidth() + GetBarGap(), GetModuleWidth() + GetBarGap()));
							}
						}
					}
					SetXPosition(GetXPosition() + GetModuleWidth());
				}
			}
			SetXPosition(0);

			// Unlike the upper row, the lower row uses every character of rightChars, starts with
			// a bar at X 0, and sits three separator heights below the upper row's height.
			isBar = true;
			for (int bar = 0; bar < rightChars.Length; bar++)
			{
				AddBar(isBar, GetModuleWidth() * ((byte)rightChars[bar] - 48), GetBarHeight(), separatorHeight * 3 + GetBarHeight());
				isBar = !isBar;
			}

			if (GetRightAligned())
			{
				int start = 0;
				// A 14-character digit string drops its first character. The caption always shows
				// 13 digits and their EAN checksum after a fixed prefix.
				if (scannableDigits.Length == 14)
					start = 1;
				String captionDigits = scannableDigits.Substring(start, 13);
				SetCaption(StringTable.GetCachedString(-809526994) + captionDigits + (ComputeEanChecksum(captionDigits).ToString()));
			}

			if (CompositeType > 0)
			{
				BarcodeSymbology addOn = null;
				// For CompositeType 1, the first add-on encoder is tried. Any exception from it,
				// including its SetText rejecting CompositeData, sets CompositeType to 2, and that
				// change stays on this object.
				if (CompositeType == 1)
				{
					try
					{
						addOn = new Pdf417Encoder2();
						((Pdf417Encoder2)addOn).columnCount = EncodingVariant();
						addOn.SetText(CompositeData);
						addOn.SetModuleWidth(GetModuleWidth());
						addOn.SetWideRatio(GetWideRatio());
						addOn.ResetElements();

						// The add-on's properties are copied into this symbol's properties under
						// the same keys.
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
						CompositeType = 2;
					}
				}

				// CompositeType 2 uses the second encoder with the same settings, without a catch.
				if (CompositeType == 2)
				{
						addOn = new MicroPdf417Encoder();
						((MicroPdf417Encoder)addOn).columnCount = EncodingVariant();
						addOn.SetText(CompositeData);
						addOn.SetModuleWidth(GetModuleWidth());
						addOn.SetWideRatio(GetWideRatio());
						addOn.ResetElements();

						if (addOn.GetProperties().Count > 0)
						{
							foreach (object key in addOn.GetProperties().Keys)
							{
								GetProperties().Add(key, addOn.GetProperties()[key]);
							}
						}
				}


				// The add-on is merged only when it has elements. The linear elements are moved
				// aside, the add-on is shifted right one module, and the linear part is moved down
				// by the Y of the add-on's bounds plus one module.
				if (addOn.EnsureElements().GetItems().Count > 0)
				{
					BarcodeLayout linearPart = new BarcodeLayout();
                        linearPart.GetItems().AddRange(EnsureElements().GetItems());
                        EnsureElements().GetItems().Clear();

					Point2D addOnBounds = addOn.EnsureElements().ComputeBounds();

					linearPart.ComputeBounds();

					double shift = GetModuleWidth();
					double addOnHeight = addOnBounds.GetCoordY();

					// to translate the add on towards x direction with space available
					for (int i = 0; i < addOn.EnsureElements().GetItems().Count; i++)
					{
						Rect2 item = addOn.EnsureElements().GetItems()[i];
						item.SetX(item.GetX() + shift);
						addOn.EnsureElements().GetItems()[i] = item;
					}

					//adding all the translated barcodes to the final one
						EnsureElements().GetItems().AddRange(addOn.EnsureElements().GetItems());

					for (int i = 0; i < linearPart.GetItems().Count; i++)
					{

						Rect2 item = linearPart.GetItems()[i];
						item.SetY(item.GetY() + (addOnHeight + GetModuleWidth()));
						linearPart.GetItems()[i] = item;
					}

						EnsureElements().GetItems().AddRange(linearPart.GetItems());

					// The composite separator starts five modules in at the add-on's height and
					// reads separatorPattern from index 4 to length - 5. Light positions up to 17
					// and beyond 32 are drawn as one-module squares. Between 18 and 32, light
					// positions alternate between drawn and skipped, restarting with a drawn one
					// after each dark-to-light change.
					double x = 5 * GetModuleWidth();

					//drawing add on seperator codes
					for (index = 4; index < separatorPattern.Length - 4; index++)
					{
						if (index <= 17 && separatorPattern[index] == '0')
						{
							EnsureElements().GetItems().Add(new Rect2(x, addOnHeight, GetModuleWidth(), GetModuleWidth(), true));
						}
						else if (index > 17 && index <= 32)
						{
							if (separatorPattern[index] == '0' && separatorPattern[index - 1] == '1')
							{
								isBar = true;
							}
							if (separatorPattern[index] == '0' && isBar)
							{
								EnsureElements().GetItems().Add(new Rect2(x, addOnHeight, GetModuleWidth(), GetModuleWidth(), true));
							}
							if (separatorPattern[index] == '0')
							{
								isBar = !isBar;
							}
						}
						else if (index > 32 && separatorPattern[index] == '0')
						{
							EnsureElements().GetItems().Add(new Rect2(x, addOnHeight, GetModuleWidth(), GetModuleWidth(), true));
						}
						x += GetModuleWidth();
					}

				}
				}

		}

		/// <summary>
		/// Outside a window (18-30 for the top row, 19-31 otherwise), each module of pattern is
		/// inverted. Inside the window, a '1' becomes '0', and each run of '0' becomes alternating
		/// '1' and '0'. For example, 1,0,0,0 gives 0,1,0,1. The four outermost modules at each end
		/// are then forced to '0'.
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
}
