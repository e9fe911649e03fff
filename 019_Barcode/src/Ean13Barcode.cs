/*
 * Builds bar geometry for a 12- or 13-digit EAN-13 value, with optional composite data after a
 * '|'. BuildGeometry splits and validates the input, then runs the base setup. BuildBars appends a
 * missing check digit and lays out the left guard, six left digits, the centre guard, six right
 * digits and the right guard with AddPattern, storing cursor positions in the geometry as layout
 * markers. When FallbackLevel is above zero, BuildBars also builds a 2D component from the
 * composite data and moves the linear bars below it. The digit tables are filled once, in the
 * constructor.
 */
using System;
using System.Collections;
using System.Globalization;
using Neodynamic.Web.MVC.Barcode;

internal sealed class Ean13Barcode : EanBarcode
{
	/// <summary>
	/// Ten parity strings indexed by the leading digit. Character k decides whether data position k
	/// + 2 uses the even table ('B') or the odd table.
	/// </summary>
	private string[] parityPatterns;
	private Hashtable oddEncodings;
	private Hashtable evenEncodings;
	private Hashtable rightEncodings;
	/// <summary>
	/// Picks the composite component: 1 tries AddOn2Barcode first, and 2 goes straight to
	/// MicroPdf417Encoder2. BuildGeometry resets it to 0 when there is no composite data; otherwise
	/// its current value is kept.
	/// </summary>
	internal short FallbackLevel;
	/// <summary>
	/// Text after the first '|' in the data, or empty when there is none.
	/// </summary>
	private string compositeData = string.Empty;
	public Ean13Barcode()
	{
		this.InitTables();
	}
	private static string validPattern = EmbeddedResourceStrings.GetString(821048158);
	internal override void BuildGeometry()
	{
		if (this.GetData() == null || this.GetData().Length == 0)
		{
			throw new BarcodeException(10000);
		}
		// Only the first two parts are used: "A|B|C" keeps A as the data and B as the composite
		// data, and C is dropped.
		string[] array = this.GetData().Split(new char[]
		{
			'|'
		});
		this.SetData(array[0]);
		this.compositeData = ((array.Length > 1) ? array[1] : string.Empty);
		if (BarcodeBase.MatchesPattern(this.GetData(), Ean13Barcode.validPattern))
		{
			// A 12-digit value gets its check digit appended later in BuildBars. A 13-digit value
			// must already carry the correct one.
			if (this.GetData().Length < 12 || this.GetData().Length > 13)
			{
				throw new BarcodeException(11000);
			}
			if (this.GetData().Length == 12)
			{
				this.SetIncludeChecksum(true);
			}
			else
			{
				if (!this.IsValidCheckDigit(this.GetData()))
				{
					throw new BarcodeException(11000);
				}
			}
		}
		else
		{
			throw new BarcodeException(11000);
		}
		if (this.compositeData.Length > 0)
		{
			if (this.GetCompact())
			{
				// Only exceptions from this call matter here, because its return value is
				// discarded.
				Gs1CompositeBarcode.EncodeAiSequence(this.compositeData);
			}
			else
			{
				if (!Gs1CompositeBarcode.HasValidCharacters(this.compositeData))
				{
					throw new BarcodeException(11001);
				}
			}
		}
		else
		{
			this.FallbackLevel = 0;
		}
		base.BuildGeometry();
		this.BuildBars();
	}
	public bool IsValidCheckDigit(string value)
	{
		if (value.Length != 13)
		{
			throw new BarcodeException(11000);
		}
		// Compares the check digit computed from the first 12 characters, as a character, with the
		// 13th. Any other length throws instead of returning false.
		return char.Parse(EanBarcode.ComputeCheckDigit(value.Substring(0, 12)).ToString(CultureInfo.InvariantCulture)) == value[12];
	}
	protected void BuildBars()
	{
		// Extended-mode correction is one thirteenth of a module, e.g. 0.13 for a module width of
		// 1.69. It is added to or taken from the bar spacing for a single digit.
		double num = this.GetModuleWidth() / 13.0;
		double num2 = this.GetBarSpacing();
		// From here on the data holds 13 digits, which the indexing up to position 12 needs.
		if (this.GetData().Length == 12)
		{
			int num3 = EanBarcode.ComputeCheckDigit(this.GetData());
			this.SetData(this.GetData() + num3.ToString(CultureInfo.InvariantCulture));
		}
		// With text shown, guard bars use the alternate bar height. The flag is cleared straight
		// after so that digit bars use the normal height.
		if (this.GetShowText())
		{
			this.SetUseAltBarHeight(true);
			this.AddPattern(EmbeddedResourceStrings.GetString(821048161), EmbeddedResourceStrings.GetString(821048636));
			this.SetUseAltBarHeight(false);
		}
		else
		{
			this.AddPattern(EmbeddedResourceStrings.GetString(821048161), EmbeddedResourceStrings.GetString(821048636));
		}
		// Cursor positions become layout markers: MarginRight after the left guard, MarginBottom
		// before the centre guard, BarWidth after it, BarHeight after the last digit and Gap after
		// the right guard.
		this.GetGeometry().SetMarginRight(this.GetCursorX());
		// The leading digit draws no bars of its own; it only selects the parity string. For
		// example, data starting with '5' uses parityPatterns[5] for positions 2 to 6.
		string text = this.parityPatterns[int.Parse(this.GetData()[0].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)];
		// Position 1 always uses the odd table. For odd-table digits, an odd-parity digit narrows
		// the spacing and an even-parity digit widens it.
		if (EanBarcode.IsOddParity(this.GetData()[1]) && this.IsExtendedMode())
		{
			this.SetBarSpacing(num2 - num);
		}
		else
		{
			if (EanBarcode.IsEvenParity(this.GetData()[1]) && this.IsExtendedMode())
			{
				this.SetBarSpacing(num2 + num);
			}
		}
		string pbuf = (string)this.oddEncodings[this.GetData()[1]];
		this.AddPattern(pbuf, EmbeddedResourceStrings.GetString(821041400));
		// Spacing is restored after each digit so that corrections never add up.
		this.SetBarSpacing(num2);
		for (int i = 2; i < 12; i++)
		{
			if (i <= 6)
			{
				// 'B' selects the even table, which reverses the direction of the spacing
				// correction.
				if (text[i - 2] == 'B')
				{
					if (EanBarcode.IsOddParity(this.GetData()[i]) && this.IsExtendedMode())
					{
						this.SetBarSpacing(num2 + num);
					}
					else
					{
						if (EanBarcode.IsEvenParity(this.GetData()[i]) && this.IsExtendedMode())
						{
							this.SetBarSpacing(num2 - num);
						}
					}
					pbuf = (string)this.evenEncodings[this.GetData()[i]];
				}
				else
				{
					if (EanBarcode.IsOddParity(this.GetData()[i]) && this.IsExtendedMode())
					{
						this.SetBarSpacing(num2 - num);
					}
					else
					{
						if (EanBarcode.IsEvenParity(this.GetData()[i]) && this.IsExtendedMode())
						{
							this.SetBarSpacing(num2 + num);
						}
					}
					pbuf = (string)this.oddEncodings[this.GetData()[i]];
				}
				this.AddPattern(pbuf, EmbeddedResourceStrings.GetString(821041400));
			}
			else
			{
				// Positions 7 to 11 use the right table and the right-side mask. Position 12 is
				// drawn after the loop with the same rule.
				if (EanBarcode.IsOddParity(this.GetData()[i]) && this.IsExtendedMode())
				{
					this.SetBarSpacing(num2 + num);
				}
				else
				{
					if (EanBarcode.IsEvenParity(this.GetData()[i]) && this.IsExtendedMode())
					{
						this.SetBarSpacing(num2 - num);
					}
				}
				pbuf = (string)this.rightEncodings[this.GetData()[i]];
				this.AddPattern(pbuf, EmbeddedResourceStrings.GetString(821048603));
			}
			this.SetBarSpacing(num2);
			// The centre guard sits between positions 6 and 7.
			if (i == 6)
			{
				this.GetGeometry().SetMarginBottom(this.GetCursorX());
				if (this.GetShowText())
				{
					this.SetUseAltBarHeight(true);
					this.AddPattern(EmbeddedResourceStrings.GetString(821048183), EmbeddedResourceStrings.GetString(821048187));
					this.SetUseAltBarHeight(false);
				}
				else
				{
					this.AddPattern(EmbeddedResourceStrings.GetString(821048183), EmbeddedResourceStrings.GetString(821048187));
				}
				this.GetGeometry().SetBarWidth(this.GetCursorX());
			}
		}
		if (EanBarcode.IsOddParity(this.GetData()[12]) && this.IsExtendedMode())
		{
			this.SetBarSpacing(num2 + num);
		}
		else
		{
			if (EanBarcode.IsEvenParity(this.GetData()[12]) && this.IsExtendedMode())
			{
				this.SetBarSpacing(num2 - num);
			}
		}
		pbuf = (string)this.rightEncodings[this.GetData()[12]];
		this.AddPattern(pbuf, EmbeddedResourceStrings.GetString(821048603));
		this.SetBarSpacing(num2);
		this.GetGeometry().SetBarHeight(this.GetCursorX());
		if (this.GetShowText())
		{
			this.SetUseAltBarHeight(true);
			this.AddPattern(EmbeddedResourceStrings.GetString(821048161), EmbeddedResourceStrings.GetString(821048636));
			this.SetUseAltBarHeight(false);
		}
		else
		{
			this.AddPattern(EmbeddedResourceStrings.GetString(821048161), EmbeddedResourceStrings.GetString(821048636));
		}
		this.GetGeometry().SetGap(this.GetCursorX());
		// Supplement digits come from GetData2, not from the main data.
		if (this.GetSupplement() != Supplement.None)
		{
			this.EncodeEanData(this.GetData2());
		}
		if (this.GetIsValidated())
		{
			// The tag value is appended to the text only when the checksum is both included and
			// required.
			if (this.GetIncludeChecksum() && this.GetIsChecksumRequired())
			{
				this.SetEncodedText((this.GetTagValue() != null) ? (this.GetData() + this.GetTagValue()) : this.GetData());
			}
			else
			{
				this.SetEncodedText(this.GetData());
			}
		}
		// The 2D component is built with this barcode's module width and wide ratio. Its lookup
		// entries are copied into this barcode's table, and the linear elements are then laid out
		// again below it.
		if (this.FallbackLevel > 0)
		{
			BarcodeBase barcode = null;
			if (this.FallbackLevel == 1)
			{
				try
				{
					barcode = new AddOn2Barcode
					{
						dataColumns = 4
					};
					barcode.SetData(this.compositeData);
					barcode.SetModuleWidth(this.GetModuleWidth());
					barcode.SetWideRatio(this.GetWideRatio());
					barcode.BuildGeometry();
					if (barcode.GetLookupTable().Count > 0)
					{
						foreach (object current in ((IDictionary)(barcode.GetLookupTable())).Keys)
						{
							((IDictionary)(this.GetLookupTable())).Add(current, ((IDictionary)(barcode.GetLookupTable()))[current]);
						}
					}
				}
				catch
				{
					// Any exception from AddOn2Barcode, including one caused by the composite
					// data, drops to level 2 so that MicroPdf417Encoder2 is tried. An exception at
					// level 2 is not caught.
					this.FallbackLevel = 2;
				}
			}
			if (this.FallbackLevel == 2)
			{
				barcode = new MicroPdf417Encoder2
				{
					dataColumns = 4
				};
				barcode.SetData(this.compositeData);
				barcode.SetModuleWidth(this.GetModuleWidth());
				barcode.SetWideRatio(this.GetWideRatio());
				barcode.BuildGeometry();
				if (barcode.GetLookupTable().Count > 0)
				{
					foreach (object current2 in ((IDictionary)(barcode.GetLookupTable())).Keys)
					{
						((IDictionary)(this.GetLookupTable())).Add(current2, ((IDictionary)(barcode.GetLookupTable()))[current2]);
					}
				}
			}
			// When the 2D geometry is empty, the linear bars stay where they are.
			if (barcode.GetGeometry().GetElements().Count > 0)
			{
				ElementCollection elements = new ElementCollection();
				// The linear elements are saved and the geometry cleared, so the 2D elements come
				// first in the list.
				elements.GetElements().AddRange(this.GetGeometry().GetElements());
				this.GetGeometry().GetElements().Clear();
				Point2D origin = barcode.GetGeometry().GetBounds();
				// Horizontal shift for the linear bars: the 2D bounds X minus the linear Gap
				// marker minus one module. Example: bounds X 100, Gap 95 and module 1 give 4.
				double num4 = origin.GetX() - this.GetGeometry().GetGap() - this.GetModuleWidth();
				double num5 = origin.GetY();
				this.GetGeometry().GetElements().AddRange(barcode.GetGeometry().GetElements());
				// Three rows of two boxes, each one module wide and two modules tall, separate the
				// parts. In the middle row the left box moves one module left and the right box
				// one module right. Y advances two modules per row, so the linear bars start six
				// modules below the bounds Y.
				this.GetGeometry().GetElements().Add(new BoundingBox(num4, num5, this.GetModuleWidth(), 2.0 * this.GetModuleWidth(), true));
				this.GetGeometry().GetElements().Add(new BoundingBox(origin.GetX() - this.GetModuleWidth() * 2.0, num5, this.GetModuleWidth(), 2.0 * this.GetModuleWidth(), true));
				num5 += this.GetModuleWidth() * 2.0;
				this.GetGeometry().GetElements().Add(new BoundingBox(num4 - this.GetModuleWidth(), num5, this.GetModuleWidth(), 2.0 * this.GetModuleWidth(), true));
				this.GetGeometry().GetElements().Add(new BoundingBox(origin.GetX() - this.GetModuleWidth(), num5, this.GetModuleWidth(), 2.0 * this.GetModuleWidth(), true));
				num5 += this.GetModuleWidth() * 2.0;
				this.GetGeometry().GetElements().Add(new BoundingBox(num4, num5, this.GetModuleWidth(), 2.0 * this.GetModuleWidth(), true));
				this.GetGeometry().GetElements().Add(new BoundingBox(origin.GetX() - this.GetModuleWidth() * 2.0, num5, this.GetModuleWidth(), 2.0 * this.GetModuleWidth(), true));
				num5 += this.GetModuleWidth() * 2.0;
				// Each saved linear element moves right by num4 and down by the final separator Y.
				for (int j = 0; j < elements.GetElements().Count; j++)
				{
					BoundingBox box = elements.GetElements()[j];
					box.Left(box.Left() + num4);
					box.Top(box.Top() + num5);
					elements.GetElements()[j] = box;
				}
				this.GetGeometry().GetElements().AddRange(elements.GetElements());
				// Every marker, BarHeight and MarginTop included, gets the same horizontal offset
				// num4.
				this.GetGeometry().SetBarWidth(this.GetGeometry().GetBarWidth() + num4);
				this.GetGeometry().SetMarginBottom(this.GetGeometry().GetMarginBottom() + num4);
				this.GetGeometry().SetMarginRight(this.GetGeometry().GetMarginRight() + num4);
				this.GetGeometry().SetGap(this.GetGeometry().GetGap() + num4);
				this.GetGeometry().SetBarHeight(this.GetGeometry().GetBarHeight() + num4);
				this.GetGeometry().SetMarginTop(this.GetGeometry().GetMarginTop() + num4);
				this.GetGeometry().SetMarginLeft(this.GetGeometry().GetMarginLeft() + num4);
			}
		}
	}
	private void InitTables()
	{
		// Keys in the digit tables are chars, so lookups must index with a char such as
		// GetData()[i], not a string or an int.
		this.parityPatterns = new string[]
		{
			EmbeddedResourceStrings.GetString(821047951),
			EmbeddedResourceStrings.GetString(821047955),
			EmbeddedResourceStrings.GetString(821047975),
			EmbeddedResourceStrings.GetString(821047979),
			EmbeddedResourceStrings.GetString(821047999),
			EmbeddedResourceStrings.GetString(821048003),
			EmbeddedResourceStrings.GetString(821048023),
			EmbeddedResourceStrings.GetString(821048027),
			EmbeddedResourceStrings.GetString(821048047),
			EmbeddedResourceStrings.GetString(821048051)
		};
		this.oddEncodings = new Hashtable();
		this.oddEncodings.Add('0', EmbeddedResourceStrings.GetString(821042062));
		this.oddEncodings.Add('1', EmbeddedResourceStrings.GetString(821042069));
		this.oddEncodings.Add('2', EmbeddedResourceStrings.GetString(821042072));
		this.oddEncodings.Add('3', EmbeddedResourceStrings.GetString(821042095));
		this.oddEncodings.Add('4', EmbeddedResourceStrings.GetString(821042098));
		this.oddEncodings.Add('5', EmbeddedResourceStrings.GetString(821042105));
		this.oddEncodings.Add('6', EmbeddedResourceStrings.GetString(821042124));
		this.oddEncodings.Add('7', EmbeddedResourceStrings.GetString(821047815));
		this.oddEncodings.Add('8', EmbeddedResourceStrings.GetString(821047818));
		this.oddEncodings.Add('9', EmbeddedResourceStrings.GetString(821042131));
		this.evenEncodings = new Hashtable();
		this.evenEncodings.Add('0', EmbeddedResourceStrings.GetString(821047825));
		this.evenEncodings.Add('1', EmbeddedResourceStrings.GetString(821047844));
		this.evenEncodings.Add('2', EmbeddedResourceStrings.GetString(821047851));
		this.evenEncodings.Add('3', EmbeddedResourceStrings.GetString(821047870));
		this.evenEncodings.Add('4', EmbeddedResourceStrings.GetString(821047877));
		this.evenEncodings.Add('5', EmbeddedResourceStrings.GetString(821047880));
		this.evenEncodings.Add('6', EmbeddedResourceStrings.GetString(821047903));
		this.evenEncodings.Add('7', EmbeddedResourceStrings.GetString(821047906));
		this.evenEncodings.Add('8', EmbeddedResourceStrings.GetString(821047913));
		this.evenEncodings.Add('9', EmbeddedResourceStrings.GetString(821047932));
		// Uses the same resource keys as oddEncodings, so right digits differ from left odd digits
		// only in the mask passed to AddPattern.
		this.rightEncodings = new Hashtable();
		this.rightEncodings.Add('0', EmbeddedResourceStrings.GetString(821042062));
		this.rightEncodings.Add('1', EmbeddedResourceStrings.GetString(821042069));
		this.rightEncodings.Add('2', EmbeddedResourceStrings.GetString(821042072));
		this.rightEncodings.Add('3', EmbeddedResourceStrings.GetString(821042095));
		this.rightEncodings.Add('4', EmbeddedResourceStrings.GetString(821042098));
		this.rightEncodings.Add('5', EmbeddedResourceStrings.GetString(821042105));
		this.rightEncodings.Add('6', EmbeddedResourceStrings.GetString(821042124));
		this.rightEncodings.Add('7', EmbeddedResourceStrings.GetString(821047815));
		this.rightEncodings.Add('8', EmbeddedResourceStrings.GetString(821047818));
		this.rightEncodings.Add('9', EmbeddedResourceStrings.GetString(821042131));
	}
	/// <summary>
	/// True only while a composite fallback level is set.
	/// </summary>
	public override bool SupportsSupplement()
	{
		return this.FallbackLevel > 0;
	}
}
