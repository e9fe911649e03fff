// GS1 DataBar Stacked Omnidirectional: part 024's CompositeBarcode3, ported onto this part's DataBar
// base (BarcodeRenderBase) under the name this part calls it by.
namespace Neodynamic.Web.MVC.Barcode
{
	using System;
	using System.Text;

	/// <summary>
	/// Builds a two-row stacked symbol into the inherited geometry. The first half of the encoded
	/// widths becomes the upper row, three separator rows one module tall follow, and the second
	/// half becomes the lower row. When compositeMode is positive, an add-on symbol is built
	/// separately and placed on top, and the linear part is pushed down beneath it.
	/// </summary>
	internal sealed class GS1DataBarStackedOmnidirectionalBarcode : BarcodeRenderBase
	{

		/// <summary>
		/// The value 2 is copied into dataColumns of whichever add-on encoder the composite step
		/// builds.
		/// </summary>
		override protected short Mode
		{
			get
			{
				return 2;
			}
		}
		
		override protected void BuildBars()
		{
			// compositeMode is read here and may be reset to 2 further down when the first add-on
			// type throws.
			hasComposite = compositeMode > 0;
			int count, index;
			StringBuilder separatorPattern;
			string encoded;
			StringBuilder joined;
			int position, row;
			string scannableDigits = String.Empty;
			// Data is left-padded with '0' to 13 characters, so "12345" becomes "0000000012345",
			// and longer data is kept whole. In composite mode a cached string goes in front of
			// the padded digits.
			if (hasComposite)
				scannableDigits = StringTable.GetCachedString(-809524735) + GetData().PadLeft(13, '0');
			else
				scannableDigits = GetData().PadLeft(13, '0');

			String topPattern;
			// long.Parse with the current culture's number format throws FormatException on text
			// it cannot read as a number and OverflowException past long.MaxValue, so bad data
			// stops this method before it draws anything.
			encoded = EncodeData(long.Parse(scannableDigits, System.Globalization.CultureInfo.CurrentCulture.NumberFormat));
			// count is half the encoded length rounded down, so for an odd length the second half
			// holds the extra character. Both halves are then joined to the same cached string, on
			// opposite sides.
			count = encoded.Length / 2;
			String leftChars = encoded.Substring(0, count) + StringTable.GetCachedString(-809533308);
			String rightChars = StringTable.GetCachedString(-809533308) + encoded.Substring(count);
			// The two binary rows are read at the same positions further on, so rightBinary must
			// be at least as long as leftBinary.
			String leftBinary = BuildModulePattern(encoded.Substring(0, count) + StringTable.GetCachedString(-809533308), false);
			String rightBinary = BuildModulePattern(StringTable.GetCachedString(-809533308) + encoded.Substring(count), true);
			joined = new StringBuilder();
			// From here on, count is the module count of the upper binary row, and each separator
			// loop below runs over that many columns.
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

			// Each separator row is one module tall. With module 1 and bar height 30, the upper
			// row spans 0 to 30, the separators start at 30, 31 and 32, and the lower row starts
			// at 33.
			double separatorHeight = GetModuleWidth();
			separatorPattern = new StringBuilder();
			bool isBar = true;

			// The upper row begins one module in and skips leftChars[0]. Each later character is a
			// digit width: its code minus 48 maps '0'..'9' to 0..9 modules, so '3' draws 3
			// modules. Bars and spaces alternate, starting with a bar.
			SetCursorX(GetModuleWidth());
			for (int bar = 1; bar < leftChars.Length; bar++)
			{
				AddElement(isBar, GetModuleWidth() * ((byte)leftChars[bar] - 48), GetBarHeight(), 0);
				// separatorPattern stores each element as a run of its width, '1' for a bar and
				// '0' for a space, taking the width from encoded at the same index. It is read
				// only when the composite separator is drawn.
				separatorPattern.Append(isBar ? StringTable.GetCachedString(-809524735).PadRight((byte)encoded[bar] - 48, '1') : StringTable.GetCachedString(-809520134).PadRight((byte)encoded[bar] - 48, '0'));
				isBar = !isBar;
			}
			// The top separator lies at y equal to the bar height, right under the upper row.
			topPattern = BuildSeparatorRow(true, leftBinary);
			SetCursorX(0);
			for (row = 0; row < count; row++)
			{

				// Without bar spacing, every column becomes a one-module element, a bar where the
				// separator has '1'. With spacing, only '1' columns are drawn, as boxes lifted and
				// lengthened by the spacing, and a box that ends a run of '1's is also widened by
				// it. Boxes added straight to geometry do not move the cursor, so it is stepped
				// one module per column.
				if (GetBarSpacing() == 0)
				{
					AddElement(topPattern[row] == '1', GetModuleWidth(), separatorHeight, GetBarHeight());
				}
				else
				{
					if (topPattern[row] == '1')
					{
						if ((row < count - 1 && topPattern[row + 1] == '1'))
						{
							geometry.GetElements().Add(new BoundingBox(GetCursorX(), GetBarHeight() - GetBarSpacing(), GetModuleWidth(), GetModuleWidth() + GetBarSpacing()));
						}
						else
						{
							geometry.GetElements().Add(new BoundingBox(GetCursorX(), GetBarHeight() - GetBarSpacing(), GetModuleWidth() + GetBarSpacing(), GetModuleWidth() + GetBarSpacing()));

						}
					}
					SetCursorX(GetCursorX() + GetModuleWidth());
				}


			}
			// The middle separator covers only columns 4 to count - 5, leaving four empty modules
			// at each end, and alternates space and bar starting with a space.
			SetCursorX(GetModuleWidth() * 4);

			isBar = false;
			// middlePattern gets one character per middle column, placed between two cached
			// strings. The lower separator reads it at index and index + 1 to choose box shapes.
			StringBuilder middlePattern = new StringBuilder(StringTable.GetCachedString(-809521371));
			for (column = 4; column < count - 4; column++)
			{
				if (GetBarSpacing() == 0)
				{
					AddElement(isBar, GetModuleWidth(), separatorHeight, GetBarHeight() + separatorHeight);
				}
				else
				{
					// With spacing, only middle bars are drawn, each widened by the spacing. A bar
					// is one module tall where the top separator has '1' at that column, and
					// otherwise it is lifted and lengthened by the spacing.
					if (isBar)
					{
						if (topPattern[column] == '1')
						{
							geometry.GetElements().Add(new BoundingBox(GetCursorX(), GetBarHeight() + separatorHeight, GetModuleWidth() + GetBarSpacing(), GetModuleWidth()));
						}
						else
						{
							geometry.GetElements().Add(new BoundingBox(GetCursorX(), GetBarHeight() + separatorHeight - GetBarSpacing(), GetModuleWidth() + GetBarSpacing(), GetModuleWidth() + GetBarSpacing()));
						}
					}
					SetCursorX(GetCursorX() + GetModuleWidth());
				}

				isBar = !isBar;
				middlePattern.Append(isBar ? StringTable.GetCachedString(-809524735) : StringTable.GetCachedString(-809520134));
			}
			middlePattern.Append(StringTable.GetCachedString(-809531602));
			// The lower separator comes from rightBinary with the alternating range shifted to
			// columns 19..31. It lies at the bar height plus two separator heights.
			topPattern = BuildSeparatorRow(false, rightBinary);
			SetCursorX(0);
			for (index = 0; index < count; index++)
			{

				if (GetBarSpacing() == 0)
				{
					AddElement(topPattern[index] == '1', GetModuleWidth(), separatorHeight, GetBarHeight() + separatorHeight * 2);
				}
				else
				{
					// A '1' column keeps its top at the row line when the middle pattern also has
					// '1' there, and otherwise it is lifted by the spacing. It is widened by the
					// spacing at the end of a run. When this column and the next are '1' here but
					// the next middle character is '0', it is widened as well, and a second box
					// |spacing| wide is added to its right.
					if (topPattern[index] == '1')
					{
						if (middlePattern[index] == '1')
						{
							if (index < count - 1 && topPattern[index + 1] == '1')
							{
								if (middlePattern[index + 1] == '1')
								{
									geometry.GetElements().Add(new BoundingBox(GetCursorX(), GetBarHeight() + separatorHeight * 2, GetModuleWidth(), GetModuleWidth()));
								}
								else
								{
									geometry.GetElements().Add(new BoundingBox(GetCursorX(), GetBarHeight() + separatorHeight * 2, GetModuleWidth() + GetBarSpacing(), GetModuleWidth()));
									geometry.GetElements().Add(new BoundingBox(GetCursorX() + GetModuleWidth() + GetBarSpacing(), GetBarHeight() + separatorHeight * 2 - GetBarSpacing(), Math.Abs(GetBarSpacing()), GetModuleWidth() + GetBarSpacing()));
								}
							}
							else
							{
								geometry.GetElements().Add(new BoundingBox(GetCursorX(), GetBarHeight() + separatorHeight * 2, GetModuleWidth() + GetBarSpacing(), GetModuleWidth()));
							}
						}
						else
						{
							if (index < count - 1 && topPattern[index + 1] == '1')
							{
								geometry.GetElements().Add(new BoundingBox(GetCursorX(), GetBarHeight() + separatorHeight * 2 - GetBarSpacing(), GetModuleWidth(), GetModuleWidth() + GetBarSpacing()));
							}
							else
							{
								geometry.GetElements().Add(new BoundingBox(GetCursorX(), GetBarHeight() + separatorHeight * 2 - GetBarSpacing(), GetModuleWidth() + GetBarSpacing(), GetModuleWidth() + GetBarSpacing()));
							}
						}
					}
					SetCursorX(GetCursorX() + GetModuleWidth());
				}
			}
			// The lower row starts at x 0 and uses every rightChars character, the first one
			// included, beginning with a bar. Its top is the bar height plus three separator
			// heights.
			SetCursorX(0);

			isBar = true;
			for (int bar = 0; bar < rightChars.Length; bar++)
			{
				AddElement(isBar, GetModuleWidth() * ((byte)rightChars[bar] - 48), GetBarHeight(), separatorHeight * 3 + GetBarHeight());
				isBar = !isBar;
			}

			// The caption drops the first character when the digit string is exactly 14 long,
			// keeps 13 digits and appends their check digit after a cached prefix. For example,
			// "12345" gives "0000000012345" followed by that digit.
			if (GetIsValidated())
			{
				int start = 0;
				if (scannableDigits.Length == 14)
					start = 1;
				String captionDigits = scannableDigits.Substring(start, 13);
				SetEncodedText(StringTable.GetCachedString(-809526994) + captionDigits + (CalculateEanCheckDigit(captionDigits).ToString()));
			}

			if (compositeMode > 0)
			{
				BarcodeBase addOn = null;
				// If building the first add-on type throws, compositeMode is switched to 2, so the
				// second add-on type is tried instead.
				if (compositeMode == 1)
				{
					try
					{
						addOn = new AddOn2Barcode();
						((AddOn2Barcode)addOn).dataColumns = Mode;
						addOn.SetData(compositeData);
						addOn.SetModuleWidth(GetModuleWidth());
						addOn.SetWideRatio(GetWideRatio());
						addOn.BuildGeometry();

						// Entries of the add-on's lookup table are copied into this symbol's table
						// by key.
						if (addOn.GetLookupTable().Count > 0)
						{
							foreach (object key in addOn.GetLookupTable().Keys)
							{
								GetLookupTable().Add(key, addOn.GetLookupTable()[key]);
							}
						}
					}
					catch
					{
						compositeMode = 2;
					}
				}

				// This branch has no try block, so an error from the second add-on type reaches
				// the caller.
				if (compositeMode == 2)
				{
						addOn = new MicroPdf417Encoder2();
						((MicroPdf417Encoder2)addOn).dataColumns = Mode;
						addOn.SetData(compositeData);
						addOn.SetModuleWidth(GetModuleWidth());
						addOn.SetWideRatio(GetWideRatio());
						addOn.BuildGeometry();

						if (addOn.GetLookupTable().Count > 0)
						{
							foreach (object key in addOn.GetLookupTable().Keys)
							{
								GetLookupTable().Add(key, addOn.GetLookupTable()[key]);
							}
						}
				}


				if (addOn.GetGeometry().GetElements().Count > 0)
				{
					// The linear elements are set aside and the geometry emptied, so that the
					// shifted add-on goes in first and the linear part is added back after being
					// moved down.
					ElementCollection linearPart = new ElementCollection();
                        linearPart.GetElements().AddRange(GetGeometry().GetElements());
                        GetGeometry().GetElements().Clear();

					// The Y of the add-on's bounds serves as its height for the vertical shift.
					Point2D addOnBounds = addOn.GetGeometry().GetBounds();

					linearPart.GetBounds();

					double shift = GetModuleWidth();
					double addOnHeight = addOnBounds.GetY();

					// to translate the add on towards x direction with space available
					for (int i = 0; i < addOn.GetGeometry().GetElements().Count; i++)
					{
						BoundingBox item = addOn.GetGeometry().GetElements()[i];
						// Each changed element is written back into the list, so the shift holds
						// whether BoundingBox is a value type or a reference type.
						item.Left(item.Left() + shift);
						addOn.GetGeometry().GetElements()[i] = item;
					}

					//adding all the translated barcodes to the final one
						GetGeometry().GetElements().AddRange(addOn.GetGeometry().GetElements());

					for (int i = 0; i < linearPart.GetElements().Count; i++)
					{

						BoundingBox item = linearPart.GetElements()[i];
						// The linear part moves down by the add-on height plus one module, which
						// leaves a one-module band at y = addOnHeight. With height 20 and module
						// 1, the linear part starts at 21.
						item.Top(item.Top() + (addOnHeight + GetModuleWidth()));
						linearPart.GetElements()[i] = item;
					}

						GetGeometry().GetElements().AddRange(linearPart.GetElements());

					// Squares for the composite separator start at five modules and step one
					// module per index from 4, so index i lands at (i + 1) modules.
					double x = 5 * GetModuleWidth();

					//drawing add on seperator codes
					for (index = 4; index < separatorPattern.Length - 4; index++)
					{
						// Up to index 17 and beyond 32, every '0' gets a square. Between them,
						// alternate '0's get squares, restarting with a square at each '0' that
						// follows a '1', so "1100" gives a square only at its first '0'. Before
						// the first such restart, isBar keeps its value from the middle separator
						// loop.
						if (index <= 17 && separatorPattern[index] == '0')
						{
							GetGeometry().GetElements().Add(new BoundingBox(x, addOnHeight, GetModuleWidth(), GetModuleWidth(), true));
						}
						else if (index > 17 && index <= 32)
						{
							if (separatorPattern[index] == '0' && separatorPattern[index - 1] == '1')
							{
								isBar = true;
							}
							if (separatorPattern[index] == '0' && isBar)
							{
								GetGeometry().GetElements().Add(new BoundingBox(x, addOnHeight, GetModuleWidth(), GetModuleWidth(), true));
							}
							if (separatorPattern[index] == '0')
							{
								isBar = !isBar;
							}
						}
						else if (index > 32 && separatorPattern[index] == '0')
						{
							GetGeometry().GetElements().Add(new BoundingBox(x, addOnHeight, GetModuleWidth(), GetModuleWidth(), true));
						}
						x += GetModuleWidth();
					}

				}
				}

		}

		/// <summary>
		/// Builds a separator row from a binary row. Outside the range, it is the inverse module by
		/// module. Inside the range, each '1' becomes '0' and a run of '0's becomes 1, 0, 1, ...,
		/// starting again after every '1', so a slice "10001" gives "01010".
		/// </summary>
		private String BuildSeparatorRow(bool isTop, String pattern)
		{
			int index;
			System.Text.StringBuilder row = new System.Text.StringBuilder();
			int edge;
			bool isBar;
			int length = pattern.Length;
			// Top rows alternate over columns 18..30 and bottom rows over 19..31.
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
			// Four modules at each end are forced to '0', and a pattern shorter than four makes
			// these writes throw.
			for (edge = 0; edge < 4; edge++)
			{
				row[edge] = '0';
				row[length - (edge + 1)] = '0';
			}
			return row.ToString();
		}

	}
}
