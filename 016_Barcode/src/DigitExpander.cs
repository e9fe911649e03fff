/*
 * Encodes a six-digit compressed code, framed by a number-system digit and a check digit, into
 * guard and digit bar patterns, can stack a composite add-on above it, and separately reduces
 * image colors to a palette with an octree. DigitExpander.Validate splits the data at '|', checks
 * the main part, and ends by calling EncodeBars. EncodeBars converts between the six-digit and
 * twelve-digit forms, draws the digits with even or odd patterns chosen by the check digit, and
 * then merges the add-on's bars with the main bars. SupplementBarcode draws one of six resource
 * patterns, picked by a small number. ColorQuantizer first feeds every pixel into an OctreeTree,
 * then merges nodes until the leaf count fits the palette, then maps each pixel to a palette slot
 * by walking the same branches it was inserted along.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using System.Drawing;
using System.Drawing.Imaging;


using System.Collections;
using System.Globalization;
using System.Xml.Serialization;




using System.Resources;

using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;


/// <summary>
/// The main symbol's state lives in these fields and is filled by Validate and EncodeBars. Validate
/// must run first, because EncodeBars reads addOnCode and addOnMode and assumes Data() has already
/// passed the length and digit checks.
/// </summary>
internal sealed class DigitExpander : EanUpcBase
{

	/// <summary>
	/// Ten parity strings, one per check digit 0 to 9. Each string has one character per compressed
	/// digit, and 'E' selects the even pattern table for that digit.
	/// </summary>
	private string[] parityPatternsSystem0;
	/// <summary>
	/// Used instead of the System0 table whenever numberSystem is not UpcE.System0.
	/// </summary>
	private string[] parityPatternsSystem1;

	/// <summary>
	/// Keyed by the digit characters '0' to '9', not by integers, because EncodeBars looks them up
	/// with compressedCode[i].
	/// </summary>
	private System.Collections.Hashtable evenDigitPatterns;
	private System.Collections.Hashtable oddDigitPatterns;

	/// <summary>
	/// The six digits actually drawn between the guards. EncodeBars sets this on every call.
	/// </summary>
	private string compressedCode;
	private UpcE numberSystem;
	/// <summary>
	/// 0 means no add-on. 1 tries CompositeEncoderA and falls back to 2 if that throws. 2 uses
	/// MicroPdf417Barcode. Validate resets it to 0 when there is no add-on text.
	/// </summary>
	internal short addOnMode;
	/// <summary>The composite part (1 CC-A, 2 CC-B) as RenderOptions.Build sets it.</summary>
	internal short CompositeMode { get { return addOnMode; } set { addOnMode = value; } }
	/// <summary>
	/// The text after the first '|' in the data. Any further '|' sections are dropped.
	/// </summary>
	private string addOnCode;


	/// <summary>
	/// Shared with the static ExpandToFullCode, so Validate and expansion accept the same character
	/// set.
	/// </summary>
	static private string codePattern = ResourceStrings.bqj(-1709367399);


	public DigitExpander()
	{
		this.InitializeTables();
		this.numberSystem = UpcE.System0;
		this.addOnCode = string.Empty;
	}

	public UpcE GetNumberSystem()
	{
		return this.numberSystem;
	}

	public void SetNumberSystem(UpcE value)
	{
		this.numberSystem = value;
	}

	/// <summary>
	/// Throws code 10000 on empty data and 11000 on a bad main part. A bad add-on throws 11001,
	/// unless GS1 is on, in which case AddOnValidator.ValidateAiSequence checks it instead.
	/// </summary>
	internal override void Validate()
	{
		if (base.Data() == null || base.Data().Length == 0)
		{
			throw new BarcodeException(10000);
		}

		//Add-On
		string[] splitCode = base.Data().Split(new char[] { '|' });


		// The data is replaced with only the part before '|', so the length checks below see the
		// main code without the add-on.
		base.SetText(splitCode[0]);

		this.addOnCode = splitCode.Length > 1 ? splitCode[1] : string.Empty;


		if (BarcodeBase.IsMatchPattern(base.Data(), codePattern))
		{
			// Lengths accepted here are 6 to 8, 11 and 12. Twelve digits must carry a valid check
			// digit, 6 to 8 are checked later during expansion, and eleven call SetShowText(true).
			if (base.Data().Length < 6 || base.Data().Length > 8)
			{
				if (!(base.Data().Length >= 11 && base.Data().Length <= 12))
					throw new BarcodeException(11000);
			}
			if (base.Data().Length != 11)
			{
				// An 11-digit code has no check digit to verify, and 6 to 8 digit codes are
				// verified in ExpandToFullCode.
				if ((base.Data().Length == 12) && (!this.IsCheckDigitValid(base.Data())))
				{
					throw new BarcodeException(11000);
				}
			}
			else
			{
				this.SetShowText(true);
			}
		}
		else
		{
			throw new BarcodeException(11000);
		}



		// Add-On
		if (this.addOnCode.Length > 0)
		{
			// Validate Add-On
			if (this.GetGs1Enabled())
				AddOnValidator.ValidateAiSequence(this.addOnCode);
			else if (!AddOnValidator.IsValidCharset(this.addOnCode))
				throw new BarcodeException(11001);
		}
		else
		{
			this.addOnMode = 0;
		}


		// The base checks run before EncodeBars, so a failure there leaves this object's bars
		// unchanged.
		base.Validate();
		this.EncodeBars();


	}

	/// <summary>
	/// Recomputes the check digit over the first 11 characters and compares it with the 12th. Any
	/// other length throws instead of returning false.
	/// </summary>
	public bool IsCheckDigitValid(string code)
	{
		if (code.Length == 12)
		{
			return (char.Parse(EanUpcBase.CalculateCheckDigit(code.Substring(0, 11)).ToString(CultureInfo.InvariantCulture)) == code[11]);
		}
		throw new BarcodeException(11000);
	}

	/// <summary>
	/// Derives a 12-digit fullCode and the six-digit compressedCode from Data(). The result text is
	/// the first digit of fullCode, then the six drawn digits, then the check digit. For example,
	/// 11 digits get their check digit appended, and "123450" expands through ExpandToFullCode.
	/// </summary>
	protected void EncodeBars()
	{
		BarcodeBase addOn;
		double sepY, offsetX;
		int i;
		string fullCode;
		double baseHeight;
		int checkDigit;
		BarCollection mainBars;
		int j;
		// With GetCompositeFlag() set, each digit's height is raised or lowered by one thirteenth of GetBarWidth(). For
		// example, if GetBarWidth() is 13, the step is 1, and it is reset after every digit.
		double heightStep = this.GetBarWidth() / 13d;
		baseHeight = this.GetExtraSpacing();
		fullCode = null;
		checkDigit = 0;
		if (base.Data().Length == 11)
		{
			checkDigit = EanUpcBase.CalculateCheckDigit(base.Data());
			fullCode = base.Data() + checkDigit.ToString(CultureInfo.InvariantCulture);
		}
		else if (base.Data().Length >= 6 && base.Data().Length <= 8)
		{
			fullCode = ExpandToFullCode(base.Data());
			// A six-digit code gives no number-system digit, so a non-System0 setting replaces the
			// leading digit with '1'. Substring(1, 10) also drops the old check digit, and a new
			// one is computed over the resulting 11 digits.
			if (base.Data().Length == 6 && this.numberSystem != UpcE.System0)
			{
				fullCode = "1" + fullCode.Substring(1, 10);
				fullCode += EanUpcBase.CalculateCheckDigit(fullCode).ToString(CultureInfo.InvariantCulture);
			}
			// Every branch leaves fullCode with 12 characters, so index 11 is always the check
			// digit.
			checkDigit = int.Parse(fullCode[11].ToString());

		}
		else
		{
			fullCode = base.Data();
			checkDigit = int.Parse(fullCode[11].ToString());
		}


		if (base.Data().Length == 6)
		{
			this.compressedCode = base.Data();
		}
		else if (base.Data().Length == 7 || base.Data().Length == 8)
		{
			// The leading digit of a 7 or 8 digit input is dropped, as is the check digit in an 8
			// digit input. ExpandToFullCode has already required that leading digit to be '0'.
			this.compressedCode = base.Data().Substring(1, 6);
		}
		else
		{
			// Only the 11 and 12 digit forms reach here. They throw unless their zero runs fit one
			// of the compression cases.
			this.compressedCode = CompressFromFullCode(fullCode);
		}


		base.SetResult(fullCode[0].ToString() + this.compressedCode + fullCode[11].ToString());

		if (this.GetExtendedGuardBars())
		{

			this.SetAltHeight(true);

			//for left guard
			this.AddPattern(ResourceStrings.bqj(-1709367416), ResourceStrings.bqj(-1709368886));

			this.SetAltHeight(false);

			// The data region is measured from just after the left guard. That marker is only
			// recorded here, when extended guard bars are on.
			this.GetRenderState().SetLeftDataStart(this.GetCursorX());
		}
		else
		{
			//for left guard
			this.AddPattern(ResourceStrings.bqj(-1709367416), ResourceStrings.bqj(-1709368886));
		}

		string binCode = string.Empty;
		// The check digit picks the parity string, so the even/odd mix of the six digits encodes
		// it without drawing it as its own digit.
		if (this.numberSystem == UpcE.System0)
		{
			binCode = this.parityPatternsSystem0[checkDigit];
		}
		else
		{
			binCode = this.parityPatternsSystem1[checkDigit];
		}
		string pattern = string.Empty;
		for (i = 0; i < this.compressedCode.Length; i++)
		{
			if (binCode[i] == 'E')
			{
				// For a composite symbol, digits 1 and 2 move in opposite directions under even
				// and odd parity, and so do digits 7 and 8. For example, even parity raises a 1
				// and odd parity lowers it.
				if (EanUpcBase.IsDigitOneOrTwo(this.compressedCode[i]) && this.GetCompositeFlag())
				{
					this.SetExtraSpacing(baseHeight + heightStep);
				}
				else if (EanUpcBase.IsDigitSevenOrEight(this.compressedCode[i]) && this.GetCompositeFlag())
				{
					this.SetExtraSpacing(baseHeight - heightStep);
				}
				pattern = (string)this.evenDigitPatterns[this.compressedCode[i]];
			}
			else
			{
				if (EanUpcBase.IsDigitOneOrTwo(this.compressedCode[i]) && this.GetCompositeFlag())
				{
					this.SetExtraSpacing(baseHeight - heightStep);
				}
				else if (EanUpcBase.IsDigitSevenOrEight(this.compressedCode[i]) && this.GetCompositeFlag())
				{
					this.SetExtraSpacing(baseHeight + heightStep);
				}
				pattern = (string)this.oddDigitPatterns[this.compressedCode[i]];
			}
			this.AddPattern(pattern, ResourceStrings.bqj(-1709362162));

			// Restores the base spacing after each digit so that one digit's offset never carries
			// into the next.
			this.SetExtraSpacing(baseHeight);

		}
		if (this.GetExtendedGuardBars())
		{

			this.GetRenderState().SetRightDataEnd(this.GetCursorX());

			this.SetAltHeight(true);

			//for right guard
			this.AddPattern(ResourceStrings.bqj(-1709335344), ResourceStrings.bqj(-1709362175));

			this.SetAltHeight(false);

		}
		else
		{
			//for right guard
			this.AddPattern(ResourceStrings.bqj(-1709335344), ResourceStrings.bqj(-1709362175));
		}

		// SymbolEnd is taken after the right guard and before any supplement. The add-on layout
		// below aligns to this value.
		this.GetRenderState().SetSymbolEnd(this.GetCursorX());

		if (((int)this.GetSupplement()) != 0)
		{
			this.AddSupplement(this.GetSupplementCode());
		}

		//Add-On
		if (addOnMode > 0)
		{
			addOn = null;

			if (addOnMode == 1)
			{

				// Any exception from the two-digit composite encoder is swallowed and switches to
				// the MicroPdf417 path below. addOnMode keeps the value 2 afterwards.
				try
				{
					//Add-On 2 digits
					addOn = new CompositeEncoderA();
					((CompositeEncoderA)addOn).Mode = 2;
					addOn.SetText(this.addOnCode);
					addOn.SetBarWidth(this.GetBarWidth());
					addOn.SetBarRatio(this.GetBarRatio());
					addOn.Encode();

					if (addOn.GetRenderInfo().Count > 0)
					{
						foreach (object key in addOn.GetRenderInfo().Keys)
							this.GetRenderInfo().Add(key, addOn.GetRenderInfo()[key]);
					}

				}
				catch
				{
					this.addOnMode = 2;
				}

			}


			if (this.addOnMode == 2)
			{
				//Add-On 5 digits
				addOn = new MicroPdf417Barcode();
				((MicroPdf417Barcode)addOn).Columns = 2;
				addOn.SetText(this.addOnCode);
				addOn.SetBarWidth(this.GetBarWidth());
				addOn.SetBarRatio(this.GetBarRatio());
				addOn.Encode();

				if (addOn.GetRenderInfo().Count > 0)
				{
					foreach (object key in addOn.GetRenderInfo().Keys)
						this.GetRenderInfo().Add(key, addOn.GetRenderInfo()[key]);
				}

			}

			// When the add-on drew no bars, the main bars stay where they are and no separator is
			// added.
			if (addOn.GetRenderState().GetBars().Count > 0)
			{

				mainBars = new BarCollection();


				mainBars.GetBars().AddRange(this.GetRenderState().GetBars());
				// The main bars are moved aside so that the add-on bars come first in the list,
				// and the main bars are added back later with shifted positions.
				this.GetRenderState().GetBars().Clear();

				BarRect temp;
				SymbolSize sep = addOn.GetRenderState().GetSize();
				// Right-aligns the main symbol under the add-on. For example, an add-on 100 wide,
				// a SymbolEnd of 70 and a bar width of 1 give an offsetX of 29, so the main symbol
				// ends at 99.
				offsetX = sep.GetWidth() - this.GetRenderState().GetSymbolEnd() - GetBarWidth();
				sepY = sep.GetHeight();

				// The add-on bars keep their own coordinates. Everything else is placed relative
				// to the add-on's size.
				this.GetRenderState().GetBars().AddRange(addOn.GetRenderState().GetBars());

				//Separator guard
				this.GetRenderState().GetBars().Add(new BarRect(offsetX, sepY, GetBarWidth(), (GetBarWidth() * 2.0), true));
				// Each separator row has two bars, one at the left edge of the shifted symbol and
				// one near the add-on's right edge. The middle row moves both bars one bar width
				// to the right of rows one and three.
				this.GetRenderState().GetBars().Add(new BarRect(sep.GetWidth() - (GetBarWidth() * 2.0), sepY, GetBarWidth(), (GetBarWidth() * 2.0), true));
				// Each separator row is GetBarWidth() * 2 tall, so after three rows the main symbol starts
				// 6 * GetBarWidth() below sep.GetHeight().
				sepY += (GetBarWidth() * 2.0);

				//Separator guard2
				this.GetRenderState().GetBars().Add(new BarRect(offsetX - GetBarWidth(), sepY, GetBarWidth(), (GetBarWidth() * 2.0), true));
				this.GetRenderState().GetBars().Add(new BarRect(sep.GetWidth() - GetBarWidth(), sepY, GetBarWidth(), (GetBarWidth() * 2.0), true));
				sepY += (GetBarWidth() * 2.0);


				//Separator guard3
				this.GetRenderState().GetBars().Add(new BarRect(offsetX, sepY, GetBarWidth(), (GetBarWidth() * 2.0), true));
				this.GetRenderState().GetBars().Add(new BarRect(sep.GetWidth() - (GetBarWidth() * 2.0), sepY, GetBarWidth(), (GetBarWidth() * 2.0), true));
				sepY += (GetBarWidth() * 2.0);


				// BarRect is read, changed and written back into the list, so the shifted copy is
				// what gets stored.
				for (j = 0; j < mainBars.GetBars().Count; j++)
				{
					temp = mainBars.GetBars()[j];
					temp.SetX(temp.GetX() + offsetX);
					temp.SetY(temp.GetY() + sepY);
					mainBars.GetBars()[j] = temp;
				}

				this.GetRenderState().GetBars().AddRange(mainBars.GetBars());

				// All horizontal markers move by offsetX so that later text and guard placement
				// follow the moved bars. sepY only affects the bars' Y values.
				this.GetRenderState().SetRightDataStart(this.GetRenderState().GetRightDataStart() + offsetX);
				this.GetRenderState().SetLeftDataEnd(this.GetRenderState().GetLeftDataEnd() + offsetX);
				this.GetRenderState().SetLeftDataStart(this.GetRenderState().GetLeftDataStart() + offsetX);
				this.GetRenderState().SetSymbolEnd(this.GetRenderState().GetSymbolEnd() + offsetX);
				this.GetRenderState().SetRightDataEnd(this.GetRenderState().GetRightDataEnd() + offsetX);
				this.GetRenderState().SetFirstEnd(this.GetRenderState().GetFirstEnd() + offsetX);
				this.GetRenderState().SetFirstStart(this.GetRenderState().GetFirstStart() + offsetX);

			}

		}

	}

	/// <summary>
	/// Fills the tables from resource strings. The constructor calls this before any encoding.
	/// </summary>
	private void InitializeTables()
	{
		this.parityPatternsSystem0 = new string[]
		{
			ResourceStrings.bqj(-1709335331), ResourceStrings.bqj(-1709335350),
			ResourceStrings.bqj(-1709335369), ResourceStrings.bqj(-1709335388),
			ResourceStrings.bqj(-1709335407), ResourceStrings.bqj(-1709335394),
			ResourceStrings.bqj(-1709335413), ResourceStrings.bqj(-1709334664),
			ResourceStrings.bqj(-1709334683), ResourceStrings.bqj(-1709334702)
		};
		this.parityPatternsSystem1 = new string[]
		{
			ResourceStrings.bqj(-1709334689), ResourceStrings.bqj(-1709334708),
			ResourceStrings.bqj(-1709334727), ResourceStrings.bqj(-1709334746),
			ResourceStrings.bqj(-1709334765), ResourceStrings.bqj(-1709334784),
			ResourceStrings.bqj(-1709334771), ResourceStrings.bqj(-1709334534),
			ResourceStrings.bqj(-1709334553), ResourceStrings.bqj(-1709334572)
		};
		this.evenDigitPatterns = new System.Collections.Hashtable();
		this.evenDigitPatterns.Add('0', ResourceStrings.bqj(-1709367592));
		this.evenDigitPatterns.Add('1', ResourceStrings.bqj(-1709367613));
		this.evenDigitPatterns.Add('2', ResourceStrings.bqj(-1709367602));
		this.evenDigitPatterns.Add('3', ResourceStrings.bqj(-1709367623));
		this.evenDigitPatterns.Add('4', ResourceStrings.bqj(-1709367644));
		this.evenDigitPatterns.Add('5', ResourceStrings.bqj(-1709367633));
		this.evenDigitPatterns.Add('6', ResourceStrings.bqj(-1709367654));
		this.evenDigitPatterns.Add('7', ResourceStrings.bqj(-1709367675));
		this.evenDigitPatterns.Add('8', ResourceStrings.bqj(-1709371024));
		this.evenDigitPatterns.Add('9', ResourceStrings.bqj(-1709371013));
		this.oddDigitPatterns = new System.Collections.Hashtable();
		this.oddDigitPatterns.Add('0', ResourceStrings.bqj(-1709361288));
		this.oddDigitPatterns.Add('1', ResourceStrings.bqj(-1709361309));
		this.oddDigitPatterns.Add('2', ResourceStrings.bqj(-1709361298));
		this.oddDigitPatterns.Add('3', ResourceStrings.bqj(-1709361319));
		this.oddDigitPatterns.Add('4', ResourceStrings.bqj(-1709361340));
		this.oddDigitPatterns.Add('5', ResourceStrings.bqj(-1709361329));
		this.oddDigitPatterns.Add('6', ResourceStrings.bqj(-1709361350));
		this.oddDigitPatterns.Add('7', ResourceStrings.bqj(-1709367582));
		this.oddDigitPatterns.Add('8', ResourceStrings.bqj(-1709367571));
		this.oddDigitPatterns.Add('9', ResourceStrings.bqj(-1709361371));
	}

	/// <summary>
	/// Takes 6, 7 or 8 digits and returns 12: an 11-digit expansion followed by its computed check
	/// digit. A 7 or 8 digit input must start with '0'. For 8 digits, the last digit must match the
	/// computed check digit.
	/// </summary>
	internal static string ExpandToFullCode(string value)
	{
		char lastDigit;
		string code = null;
		if (value != null)
		{
			if (Regex.IsMatch(value, codePattern))
			{
				if (value.Length == 6)
				{
					code = value;
				}
				else if (value.Length == 7)
				{
					if (value[0] != '0')
						throw new BarcodeException(11000);

					code = value.Substring(1, 6);
				}
				else if (value.Length == 8)
				{
					if (value[0] != '0')
						throw new BarcodeException(11000);

					code = value.Substring(1, 6);
				}
			}
		}
		// Reached for null input, input that does not match codePattern, and any length other than
		// 6 to 8.
		if (code == null)
			throw new BarcodeException(11000);


		char digit1 = code[0];
		char digit2 = code[1];
		char digit3 = code[2];
		char digit4 = code[3];
		char digit5 = code[4];
		lastDigit = code[5];


		string expanded = ResourceStrings.bqj(-1709364662);
		// The sixth digit decides where a resource string is inserted among the first five digits.
		// For 0 to 2 it goes after two digits, for 3 after three, for 4 after four, and for 5 to 9
		// at the end.
		if (lastDigit == '0')
		{
			expanded = expanded + digit1.ToString() + digit2.ToString() + ResourceStrings.bqj(-1709359818) + digit3.ToString() + digit4.ToString() + digit5.ToString();
		}
		else if (lastDigit == '1')
		{
			expanded = expanded + digit1.ToString() + digit2.ToString() + ResourceStrings.bqj(-1709334591) + digit3.ToString() + digit4.ToString() + digit5.ToString();
		}
		else if (lastDigit == '2')
		{
			expanded = expanded + digit1.ToString() + digit2.ToString() + ResourceStrings.bqj(-1709334579) + digit3.ToString() + digit4.ToString() + digit5.ToString();
		}
		else if (lastDigit == '3')
		{
			expanded = expanded + digit1.ToString() + digit2.ToString() + digit3.ToString() + ResourceStrings.bqj(-1709359818) + digit4.ToString() + digit5.ToString();
		}
		else if (lastDigit == '4')
		{
			expanded = expanded + digit1.ToString() + digit2.ToString() + digit3.ToString() + digit4.ToString() + ResourceStrings.bqj(-1709359818) + digit5.ToString();
		}
		else if (lastDigit == '5')
		{
			expanded = expanded + digit1.ToString() + digit2.ToString() + digit3.ToString() + digit4.ToString() + digit5.ToString() + ResourceStrings.bqj(-1709334599);
		}
		else if (lastDigit == '6')
		{
			expanded = expanded + digit1.ToString() + digit2.ToString() + digit3.ToString() + digit4.ToString() + digit5.ToString() + ResourceStrings.bqj(-1709334619);
		}
		else if (lastDigit == '7')
		{
			expanded = expanded + digit1.ToString() + digit2.ToString() + digit3.ToString() + digit4.ToString() + digit5.ToString() + ResourceStrings.bqj(-1709334639);
		}
		else if (lastDigit == '8')
		{
			expanded = expanded + digit1.ToString() + digit2.ToString() + digit3.ToString() + digit4.ToString() + digit5.ToString() + ResourceStrings.bqj(-1709334627);
		}
		else
		{
			expanded = expanded + digit1.ToString() + digit2.ToString() + digit3.ToString() + digit4.ToString() + digit5.ToString() + ResourceStrings.bqj(-1709334647);

		}

		// The check digit is computed over the expanded string, and not over the input.
		string checkDigit = EanUpcBase.CalculateCheckDigit(expanded).ToString();
		if (value.Length == 8)
		{
			if (checkDigit[0] != value[7])
			{
				throw new BarcodeException(11000, ResourceStrings.bqj(-1709334923));
			}
		}
		return (expanded + checkDigit);
	}


	/// <summary>
	/// Reads only characters 1 to 10, so the leading and check digits are not examined here. Each
	/// case needs a different run of zeros, and the cases cannot overlap. For example,
	/// "012000003455" has d3 = 0 and zeros at d4 to d7, so it becomes "123450".
	/// </summary>
	internal static string CompressFromFullCode(string value)
	{
		if ((value != null) && Regex.IsMatch(value, ResourceStrings.bqj(-1709334957)))
		{
			char d1 = value[1];
			char d2 = value[2];
			char d3 = value[3];
			char d4 = value[4];
			char d5 = value[5];
			char d6 = value[6];
			char d7 = value[7];
			char d8 = value[8];
			char d9 = value[9];
			char d10 = value[10];
			// This case keeps d1 to d5 and the final digit. It needs a nonzero d5, followed by
			// four zeros, followed by a final digit from 5 to 9.
			if ((d10 >= '5' && d10 <= '9') && (d6 == '0' && d7 == '0' && d8 == '0' && d9 == '0' && d5 != '0'))
			{
				return (d1.ToString() + d2.ToString() + d3.ToString() + d4.ToString() + d5.ToString() + d10.ToString());
			}
			if (d5 == '0' && d6 == '0' && d7 == '0' && d8 == '0' && d9 == '0' && d4 != '0')
			{
				return (d1.ToString() + d2.ToString() + d3.ToString() + d4.ToString() + d10.ToString() + ResourceStrings.bqj(-1709364678));
			}
			if ((d3 >= '0' && d3 <= '2') && (d4 == '0' && d5 == '0' && d6 == '0' && d7 == '0'))
			{
				return (d1.ToString() + d2.ToString() + d8.ToString() + d9.ToString() + d10.ToString() + d3.ToString());
			}
			if ((d3 >= '3' && d3 <= '9') && (d4 == '0' && d5 == '0' && d6 == '0' && d7 == '0' && d8 == '0'))
			{
				return (d1.ToString() + d2.ToString() + d3.ToString() + d9.ToString() + d10.ToString() + ResourceStrings.bqj(-1709360399));
			}
			// The input passed the format check, but its zeros fit none of the cases, so it cannot
			// be compressed.
			throw new BarcodeException(11000, ResourceStrings.bqj(-1709334973));
		}
		throw new BarcodeException(11000);
	}

	//Add-On
	public override bool IsEnabled()
	{
		// This reports whether an add-on is active, not general enablement. It is false after
		// Validate finds no add-on text.
		return this.addOnMode > 0;
	}
}


/// <summary>
/// The numeric text picks one of six label patterns, and Validate draws that label after
/// AddOnPrefix.
/// </summary>
internal sealed class SupplementBarcode : BarcodeBase
{

	static protected string AddOnPrefix = ResourceStrings.bqj(-1709359739);
	internal static string AddOnFormat = ResourceStrings.bqj(-1709346747);
	private string[] labels;
	private string code;


	public SupplementBarcode()
	{

		this.labels = new string[] {
						ResourceStrings.bqj(-1709346415),
						ResourceStrings.bqj(-1709346401),
						ResourceStrings.bqj(-1709346419),
						ResourceStrings.bqj(-1709346693),
						ResourceStrings.bqj(-1709346711),
						ResourceStrings.bqj(-1709346729) };
		this.code = string.Empty;
	}
	public override string GetText()
	{
		return base.GetText();
	}

	/// <summary>
	/// The value is stored in this class only and checked against AddOnFormat. It is not passed to
	/// base.SetText.
	/// </summary>
	public override void SetText(string value)
	{
		this.code = value;
		if (!BarcodeBase.IsMatchPattern(this.code, AddOnFormat))
		{
			throw new BarcodeException(11000);
		}
	}

	internal override void Validate()
	{
		base.Validate();
		// The code must parse to a number from 1 to 6 to index the six labels. For example, "3"
		// selects labels[2].
		int index = int.Parse(this.code) - 1;
		this.AddPattern(this.labels[index], AddOnPrefix);
	}

}


/// <summary>
/// Reserves palette slot maxColors for transparent pixels, and the octree fills the slots below it.
/// </summary>
internal sealed class ColorQuantizer : QuantizerBase
{

	private OctreeTree octree;
	private int maxColors;


	public ColorQuantizer(int numberOfColors, int bitsPerPixel) : base(false)
	{
		// The limit is 255 so that maxColors itself still fits in a byte as the transparent index.
		if (numberOfColors > 0xff)
		{
			throw new ArgumentOutOfRangeException(ResourceStrings.bqj(-1709336600), numberOfColors, ResourceStrings.bqj(-1709336621));
		}
		if ((bitsPerPixel < 1) || (bitsPerPixel > 8))
		{
			throw new ArgumentOutOfRangeException(ResourceStrings.bqj(-1709336666), bitsPerPixel, ResourceStrings.bqj(-1709336687));
		}
		this.octree = new OctreeTree(bitsPerPixel);
		this.maxColors = numberOfColors;
	}

	protected unsafe override void AddPixel(PixelData* paux)
	{
		this.octree.InsertPixel(paux);
	}


	protected unsafe override byte GetPixelIndex(PixelData* paux)
	{
		// Pixels failing the Alpha test map to slot maxColors, which BuildPalette fills with
		// transparent white.
		byte index = (byte)this.maxColors;
		if ((*paux).Alpha > 0)
		{
			index = (byte)this.octree.LookupPixelIndex(paux);
		}
		return index;
	}



	/// <summary>
	/// Asks for at most maxColors - 1 colors and then writes transparent white at index maxColors.
	/// Entries without a color are left as they were in the palette passed in.
	/// </summary>
	protected override ColorPalette BuildPalette(ColorPalette palette)
	{
		ArrayList list = this.octree.GetPalette(this.maxColors - 1);
		for (int i = 0; i < list.Count; i++)
		{
			palette.Entries[i] = (Color)list[i];
		}
		palette.Entries[this.maxColors] = Color.FromArgb(0, 0xff, 0xff, 0xff);
		return palette;
	}



	/// <summary>
	/// Builds a tree that takes one bit of each channel per level, down to maxColorBits levels.
	/// Leaves hold color sums. Reduction merges nodes from the deepest level first.
	/// </summary>
	private sealed class OctreeTree
	{

		static private int[] mask = new int[] { 0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01 };


		private OctreeNode root;
		private int leafCount;
		/// <summary>
		/// Linked lists of inner nodes, one list per level. Each new inner node is pushed at the
		/// head of its level's list.
		/// </summary>
		private OctreeNode[] reducibleNodes;
		private int maxColorBits;
		/// <summary>
		/// The leaf that received the last inserted pixel. InsertPixel uses it together with
		/// previousColor.
		/// </summary>
		private OctreeNode previousNode;
		private int previousColor;


		public OctreeTree(int bitsPerPixel)
		{
			this.maxColorBits = bitsPerPixel;

			this.leafCount = 0;
			// Nine slots cover levels 0 to 8, because bitsPerPixel is at most 8.
			this.reducibleNodes = new OctreeNode[9];
			this.root = new OctreeNode(0, this.maxColorBits, this);
			this.previousColor = 0;
			this.previousNode = null;
		}



		public unsafe void InsertPixel(PixelData* paux)
		{
			// Runs of identical Argb values reuse the leaf hit last time instead of descending
			// again. The null check covers the first pixel and the state after ReduceTree.
			if (this.previousColor == (*paux).Argb)
			{
				if (this.previousNode == null)
				{
					this.previousColor = (*paux).Argb;
					this.root.AddColor(paux, this.maxColorBits, 0, this);
				}
				else
				{
					this.previousNode.AccumulateColor(paux);
				}
			}
			else
			{
				this.previousColor = (*paux).Argb;
				this.root.AddColor(paux, this.maxColorBits, 0, this);
			}
		}

		/// <summary>
		/// Merges the most recently created inner node at the deepest level that has one, and never
		/// searches below level 0. The cached leaf is cleared because it may have been merged into
		/// its parent.
		/// </summary>
		public void ReduceTree()
		{
			int level;
			for (level = this.maxColorBits - 1; (level > 0) && (this.reducibleNodes[level] == null); level--)
			{
			}
			OctreeNode node = this.reducibleNodes[level];
			this.reducibleNodes[level] = node.GetNextReducible();
			// Merging k children into one leaf removes k leaves and adds one, so the count drops
			// by k - 1.
			this.leafCount -= node.MergeChildren();
			this.previousNode = null;
		}

		public int GetLeafCount()
		{
			return this.leafCount;
		}

		public void SetLeafCount(int value)
		{
			this.leafCount = value;
		}


		protected OctreeNode[] GetLevelHeads()
		{
			return this.reducibleNodes;
		}


		protected void SetLastLeaf(OctreeNode value)
		{
			this.previousNode = value;
		}


		/// <summary>
		/// Reduces until the leaf count is at most numberOfColors, then numbers the leaves in tree
		/// order. These numbers are what LookupPixelIndex later returns, so this must run before
		/// any lookup.
		/// </summary>
		public ArrayList GetPalette(int numberOfColors)
		{
			while (this.GetLeafCount() > numberOfColors)
			{
				this.ReduceTree();
			}
			ArrayList list = new ArrayList(this.GetLeafCount());
			int index = 0;
			this.root.CollectColors(list, ref index);
			return list;
		}


		public unsafe int LookupPixelIndex(PixelData* paux)
		{
			return this.root.GetColorIndex(paux, 0);
		}


		internal sealed class OctreeNode
		{


			/// <summary>
			/// A node made as an inner node becomes a leaf when MergeChildren runs, and then it
			/// keeps its summed color.
			/// </summary>
			private bool isLeaf;
			/// <summary>
			/// The sums use ulong so that large images do not overflow while channel values are
			/// added up.
			/// </summary>
			private ulong pixelCount;
			private ulong red;
			private ulong green;
			private ulong blue;
			private OctreeNode[] children;
			private OctreeNode nextReducible;
			private int paletteIndex;


			/// <summary>
			/// A node at maxLevel is a leaf and raises the tree's leaf count. Any other node joins
			/// its level's reducible list at once, including the root at level 0.
			/// </summary>
			public OctreeNode(int rLevel, int maxLevel, OctreeTree parent)
			{
				this.isLeaf = rLevel == maxLevel;


				this.blue = this.green = this.red = this.pixelCount = 0;

				if (this.isLeaf)
				{
					parent.SetLeafCount(parent.GetLeafCount() + 1);
					this.nextReducible = null;
					this.children = null;
				}
				else
				{
					this.nextReducible = parent.GetLevelHeads()[rLevel];
					parent.GetLevelHeads()[rLevel] = this;
					this.children = new OctreeNode[8];
				}
			}


			public unsafe void AddColor(PixelData* paux, int pofBits, int pLevel, OctreeTree parent)
			{
				if (this.isLeaf)
				{
					this.AccumulateColor(paux);
					parent.SetLastLeaf(this);
				}
				else
				{
					// For example, at level 0 the mask is 0x80. Red 0xFF gives 4, Green 0x00 gives
					// 0 and Blue 0x80 gives 1, so the pixel goes to child 5.
					int shift = 7 - pLevel;
					// One masked bit from each of Red, Green and Blue is packed into a child slot
					// 0..7, with Red highest. GetColorIndex repeats this exact formula, so lookups
					// follow the insertion path.
					int index = ((((paux->Red & OctreeTree.mask[pLevel]) >> (shift - 2)) | ((paux->Green & OctreeTree.mask[pLevel]) >> (shift - 1))) | ((paux->Blue & OctreeTree.mask[pLevel]) >> shift));
					OctreeNode child = this.children[index];
					if (child == null)
					{
						child = new OctreeNode(pLevel + 1, pofBits, parent);
						this.children[index] = child;
					}
					child.AddColor(paux, pofBits, pLevel + 1, parent);
				}
			}


			public OctreeNode GetNextReducible()
			{
				return this.nextReducible;
			}


			public void SetNextReducible(OctreeNode value)
			{
				this.nextReducible = value;
			}

			public OctreeNode[] GetChildren()
			{
				return this.children;
			}



			/// <summary>
			/// Adds every child's sums into this node, detaches the children and marks the node as
			/// a leaf. It returns the number of children removed minus one.
			/// </summary>
			public int MergeChildren()
			{
				int childCount = 0;
				this.blue = this.green = this.red = 0L;
				for (int index = 0; index < 8; index++)
				{
					if (this.children[index] != null)
					{
						this.red += this.children[index].red;
						this.green += this.children[index].green;
						this.blue += this.children[index].blue;
						this.pixelCount += this.children[index].pixelCount;
						childCount++;
						this.children[index] = null;
					}
				}
				this.isLeaf = true;
				return childCount - 1;
			}


			/// <summary>
			/// Depth-first in child order 0 to 7. Each leaf's color is its average channel value,
			/// and each leaf stores the slot index it was given.
			/// </summary>
			public void CollectColors(ArrayList palette, ref int index)
			{
				if (this.isLeaf)
				{
					this.paletteIndex = index++;
					palette.Add(Color.FromArgb((int)(this.red / this.pixelCount), (int)(this.green / this.pixelCount), (int)(this.blue / this.pixelCount)));
				}
				else
				{
					for (int i = 0; i < 8; i++)
					{
						if (this.children[i] != null)
						{
							this.children[i].CollectColors(palette, ref index);
						}
					}
				}
			}


			/// <summary>
			/// Follows the same child choice as AddColor down to a leaf. It throws if a branch is
			/// missing, which happens when the pixel's color was never inserted.
			/// </summary>
			public unsafe int GetColorIndex(PixelData* paux, int pLevel)
			{
				int index = this.paletteIndex;
				if (!this.isLeaf)
				{
					int shift = 7 - pLevel;
					int childIndex = ((((paux->Red & OctreeTree.mask[pLevel]) >> (shift - 2)) | ((paux->Green & OctreeTree.mask[pLevel]) >> (shift - 1))) | ((paux->Blue & OctreeTree.mask[pLevel]) >> shift));
					if (this.children[childIndex] == null)
					{
						throw new Exception(ResourceStrings.bqj(-1709336818));
					}
					index = this.children[childIndex].GetColorIndex(paux, pLevel + 1);
				}
				return index;
			}


			/// <summary>
			/// Only leaves accumulate. AddColor calls this at the leaf, and InsertPixel calls it on
			/// the cached leaf for repeated colors.
			/// </summary>
			public unsafe void AccumulateColor(PixelData* paux)
			{
				this.pixelCount++;
				this.red += (uint)paux->Red;
				this.green += (uint)paux->Green;
				this.blue += (uint)paux->Blue;
			}

		}
	}
}
