/*
 * Checks UPC-E input, builds the bars of a UPC-E symbol, and can place a PDF417 or MicroPDF417
 * symbol for add-on data beside it. InitializeLayout splits the input on '|' and checks its length
 * and check digit, then calls base.InitializeLayout and BuildPattern in that order. BuildPattern
 * turns each accepted length into a UPC-A string with its check digit at index 11. It then derives
 * the six compressed digits and uses the check digit to choose each digit's even or odd pattern
 * from the tables built by InitializeTables. When FallbackLevel is above zero, the add-on symbol
 * and the UPC-E bars are merged into one layout.
 */
using System;
using System.Text.RegularExpressions;
namespace Neodynamic.SDK.Printing
{
	internal sealed class UpcEBarcode : UpcEanRenderer
	{
		/// <summary>
		/// Ten parity strings per number system, indexed by the check digit 0 to 9. Character i of
		/// a string selects the even set when it is 'E' and the odd set otherwise, for compressed
		/// digit i.
		/// </summary>
		private string[] system0Parities;
		private string[] system1Parities;
		/// <summary>
		/// Keyed by the chars '0' to '9', which matches the char lookup in BuildPattern.
		/// </summary>
		private System.Collections.Hashtable evenPatterns;
		private System.Collections.Hashtable oddPatterns;
		/// <summary>
		/// The six digits that are actually drawn. BuildPattern sets this value, and the caption
		/// uses it.
		/// </summary>
		private string compressedData;
		private UpcE numberSystem;

		/// <summary>
		/// Chooses the add-on symbol in BuildPattern: 0 draws none, 1 tries PDF417, and 2 uses
		/// MicroPDF417. Level 1 drops to 2 if building the PDF417 symbol throws. InitializeLayout
		/// resets this to 0 only when there is no add-on text.
		/// </summary>
		internal short FallbackLevel;

		/// <summary>
		/// The text after the first '|' of the input, or empty when there is none.
		/// </summary>
		private string addOnData = string.Empty;

		/// <summary>
		/// Initializes a new instance of UpcE
		/// </summary>
		public UpcEBarcode()
		{
			// The tables are built here because BuildPattern reads them on every layout.
			InitializeTables();
			this.numberSystem = Neodynamic.SDK.Printing.UpcE.System0;
		}

		/// <summary>
		/// The digit pattern used by both InitializeLayout and the static ExpandToUpcA.
		/// </summary>
		private static string dataPattern = ResourceStrings2.GetString(1460779053);

		public UpcE GetNumberSystem()
		{
			return this.numberSystem;
		}

		public void SetNumberSystem(UpcE value)
		{
			this.numberSystem = value;
		}

		internal override void InitializeLayout()
		{
			if (this.GetBarcodeData() == null || this.GetBarcodeData().Length == 0)
			{
				throw new BarcodeException(10000);
			}

			// For "0123456|ABC", the barcode data becomes "0123456" and addOnData becomes "ABC".
			// Any text after a second '|' is not kept.
			string[] parts = this.GetBarcodeData().Split('|');
			base.SetBarcodeData(parts[0]);
			if (parts.Length > 1)
			{
				addOnData = parts[1];
			}
			else
			{
				addOnData = string.Empty;
			}

			// A value that fails the pattern, or has a length outside the allowed ranges, throws
			// 11000. An 11-digit value turns ShowLabel on. A 12-digit value must end in its
			// correct check digit.
			if (BarcodeSymbology2.IsMatchPattern(this.GetBarcodeData(), dataPattern))
			{
				// 6 to 8 digits (expanded and checked in BuildPattern), 11 or 12 digits pass here.
				if (this.GetBarcodeData().Length < 6 || this.GetBarcodeData().Length > 8)
				{
					if (this.GetBarcodeData().Length < 11 || this.GetBarcodeData().Length > 12)
					{
						throw new BarcodeException(11000);
					}
				}

				if (this.GetBarcodeData().Length == 11)
				{
					SetShowLabel(true);
				}
				else if ((this.GetBarcodeData().Length == 12) && !IsValidCheckDigit(this.GetBarcodeData()))
				{
					throw new BarcodeException(11000);
				}
			}
			else
			{
				throw new BarcodeException(11000);
			}

			// When GetInverted is true, add-on text is checked as application identifiers.
			// Otherwise its characters are checked, and a failure throws 11001. With add-on text
			// present, FallbackLevel keeps whatever value it already had.
			if (addOnData.Length > 0)
			{
				if (this.GetInverted())
				{
					AddOnCodeHelper.ValidateApplicationIdentifiers(addOnData);
				}
				else if (!AddOnCodeHelper.AreCharactersValid(addOnData))
				{
					throw new BarcodeException(11001);
				}
			}
			else
			{
				FallbackLevel = 0;
			}

			// The base layout is initialised before BuildPattern adds patterns to it.
			base.InitializeLayout();
			this.BuildPattern();
		}

		/// <summary>
		/// Only 12-character strings are accepted; any other length throws 11000. The check digit
		/// of the first 11 characters is turned into one char and compared with the last character.
		/// For example, "036000291452" passes only if that computation gives 2.
		/// </summary>
		public bool IsValidCheckDigit(string data)
		{
			if (data.Length == 12)
			{
				char lastDigit = System.Convert.ToChar(ComputeCheckDigit(data.Substring(0, (data.Length - 1))).ToString(System.Globalization.CultureInfo.InvariantCulture));
				return (lastDigit == data[(data.Length - 1)]);
			}
			else
			{
				throw new BarcodeException(11000);
			}
		}

		protected void BuildPattern()
		{
			BarcodeSymbology2 addOnSymbol = null;
			Pdf417Symbol labelPDF417 = null;
			MicroPdf417Encoder labelFallback = null;

			// One thirteenth of the module width. It is the shift applied below to digits with
			// guard adjustment.
			double moduleWidth = GetModuleWidth() / 13.0;
			// Saved here so the trailing space can be restored after each digit.
			double xPos = GetTrailingSpace();

			//calculate the check digit
			string s1 = null;
			int objChar = 0;
			// Each branch leaves s1 holding the expanded or full code with the check digit at
			// index 11, and objChar holds that check digit as a number. An 11-digit input gets its
			// check digit computed and appended.
			if (this.GetBarcodeData().Length == 11)
			{
				objChar = ComputeCheckDigit(this.GetBarcodeData());
				s1 = this.GetBarcodeData() + objChar.ToString(System.Globalization.CultureInfo.InvariantCulture);
			}
			else if ((this.GetBarcodeData().Length >= 6) && (this.GetBarcodeData().Length <= 8))
			{
				s1 = ExpandToUpcA(this.GetBarcodeData());
				// For a plain 6-digit input outside System0, the first digit of the expansion
				// becomes "1". The check digit is then recomputed over the 11 leading digits,
				// because the old one covered the old first digit.
				if ((this.GetBarcodeData().Length == 6) && (this.numberSystem != UpcE.System0))
				{
					s1 = "1" + s1.Substring(1, 10);
					s1 += ComputeCheckDigit(s1).ToString(System.Globalization.CultureInfo.InvariantCulture);
				}
				objChar = int.Parse(s1[11].ToString());
			}
			else
			{
				s1 = this.GetBarcodeData();
				objChar = int.Parse(s1[11].ToString());
			}

			// For 7- and 8-digit input, the leading '0' (and the trailing digit of an 8-digit
			// input) is dropped, leaving the same six digits that ExpandToUpcA used. For 11- and
			// 12-digit input the code is compressed, which throws 11000 if no rule fits.
			if (this.GetBarcodeData().Length == 6)
			{
				compressedData = this.GetBarcodeData();
			}
			else if (this.GetBarcodeData().Length == 7 || this.GetBarcodeData().Length == 8)
			{
				compressedData = this.GetBarcodeData().Substring(1, 6);
			}
			else
			{
				compressedData = CompressToUpcE(s1);
			}

			// The caption is eight characters: the first digit of s1, the six compressed digits,
			// and the check digit.
			this.SetCaption(s1[0] + compressedData + s1[11]);
			// With inverted bars, the start guard is drawn with tall bars, and the x position
			// after it is recorded as GuardStartX.
			if (this.GetInvertBars())
			{
				this.SetUseTallBars(true);
				this.AddPattern(ResourceStrings2.GetString(1460779068), ResourceStrings2.GetString(1460780040));
				this.SetUseTallBars(false);
				this.GetLayoutOrCreate().SetGuardStartX(this.GetXPosition());
			}
			else
			{
				this.AddPattern(ResourceStrings2.GetString(1460779068), ResourceStrings2.GetString(1460780040));
			}

			string parities = string.Empty;
			// The check digit chooses the parity string. For example, check digit 7 under System0
			// uses system0Parities[7], and its i-th character selects the set for compressed digit
			// i.
			if (this.numberSystem == UpcE.System0)
			{
				parities = system0Parities[objChar];
			}
			else
			{
				parities = system1Parities[objChar];
			}

			string pattern = string.Empty;
			for (int i = 0; i < compressedData.Length; i++)
			{
				if (parities[i] == 'E')
				{
					// With guard-digit adjustment on, the trailing space moves by one moduleWidth
					// before the digit, in opposite directions for the even and odd sets. It is
					// reset to xPos once the digit is added.
					if (IsGuardStartDigit(compressedData[i]) && this.GetGuardDigitAdjust())
					{
						SetTrailingSpace((xPos + moduleWidth));
					}
					else if (IsGuardEndDigit(compressedData[i]) && this.GetGuardDigitAdjust())
					{
						SetTrailingSpace((xPos - moduleWidth));
					}
					pattern = (string)evenPatterns[compressedData[i]];
				}
				else
				{ //parityPattern[i] == 'O'

					if (IsGuardStartDigit(compressedData[i]) && this.GetGuardDigitAdjust())
					{
						SetTrailingSpace((xPos - moduleWidth));
					}
					else if (IsGuardEndDigit(compressedData[i]) && this.GetGuardDigitAdjust())
					{
						SetTrailingSpace((xPos + moduleWidth));
					}
					pattern = (string)oddPatterns[compressedData[i]];
				}

				this.AddPattern(pattern, ResourceStrings2.GetString(1460768593));
				SetTrailingSpace(xPos);
			}

			// Before the end pattern, its x position becomes CenterEndX when bars are inverted.
			// The x position after the pattern becomes the text baseline, which the add-on
			// placement uses below.
			if (this.GetInvertBars())
			{
				this.GetLayoutOrCreate().SetCenterEndX(this.GetXPosition());
				this.SetUseTallBars(true);
				this.AddPattern(ResourceStrings2.GetString(1460743902), ResourceStrings2.GetString(1460768588));
				this.SetUseTallBars(false);
			}
			else
			{
				this.AddPattern(ResourceStrings2.GetString(1460743902), ResourceStrings2.GetString(1460768588));
			}
			this.GetLayoutOrCreate().SetTextBaseline(this.GetXPosition());

			//draw text beneath the barcode if necessary
			if (this.GetSupplement() != Neodynamic.SDK.Printing.Supplement.None)
			{
				// A supplement is rendered from GetCaption2 after the main digits are complete.
				this.RenderBarcode(this.GetCaption2());
			}

			// Level 1 builds a PDF417 symbol from addOnData at security level 2, using this module
			// width and ratio. Any exception in that block moves to level 2, a MicroPDF417 symbol
			// in mode 2. The attributes of the symbol that gets built are copied into this
			// symbol's attributes.
			if (FallbackLevel > 0)
			{
				addOnSymbol = null;
				if (FallbackLevel == 1)
				{
					//1- PDF417
					try
					{
						labelPDF417 = new Pdf417Symbol();
						addOnSymbol = labelPDF417;
						labelPDF417.SecurityLevel = 2;
						labelPDF417.SetBarcodeData(addOnData);
						labelPDF417.SetModuleWidth(this.GetModuleWidth());
						labelPDF417.SetWideRatio(this.GetWideRatio());
						labelPDF417.InitializeLayout();

						if (labelPDF417.GetAttributes().Count > 0)
						{
							foreach (object keyName in labelPDF417.GetAttributes().Keys)
							{
								this.GetAttributes().Add(keyName, labelPDF417.GetAttributes()[keyName]);
							}
						}
					}
					catch
					{
						FallbackLevel = 2;
					}
				}

				if (FallbackLevel == 2)
				{
					labelFallback = new MicroPdf417Encoder();
					addOnSymbol = labelFallback;
					labelFallback.Mode = 2;
					labelFallback.SetBarcodeData(addOnData);
					labelFallback.SetModuleWidth(this.GetModuleWidth());
					labelFallback.SetWideRatio(this.GetWideRatio());
					labelFallback.InitializeLayout();

					if (labelFallback.GetAttributes().Count > 0)
					{
						foreach (object keyName in labelFallback.GetAttributes().Keys)
						{
							this.GetAttributes().Add(keyName, labelFallback.GetAttributes()[keyName]);
						}
					}
				}

				// The UPC-E bars are set aside and the add-on bars are added first. Next come six
				// boxes, each one module wide and two modules tall, in three rows below the
				// add-on. Last come the UPC-E bars, shifted by pdf417PosX and moved down below
				// those rows.
				if (addOnSymbol.GetLayoutOrCreate().GetBars().Count > 0)
				{
					BarLayout currentLabelObjects = new BarLayout();
					currentLabelObjects.GetBars().AddRange(this.GetLayoutOrCreate().GetBars());
					this.GetLayoutOrCreate().GetBars().Clear();
					BoundingBox labelObject;

					BarBounds barcodeBounds = addOnSymbol.GetLayoutOrCreate().GetBounds();
					// Example: with add-on width 60, text baseline 40 and module width 1,
					// pdf417PosX = 60 - 40 - 1 = 19.
					double pdf417PosX = (barcodeBounds.GetWidth() - this.GetLayoutOrCreate().GetTextBaseline()) - this.GetModuleWidth();
					double pdf417PosY = barcodeBounds.GetHeight();

					this.GetLayoutOrCreate().GetBars().AddRange(addOnSymbol.GetLayoutOrCreate().GetBars());

					// The rows start at the add-on height h and step down two modules each. With
					// module 1 and width 60, the boxes sit at x 19 and 58, then 18 and 59, then 19
					// and 58, which leaves pdf417PosY at h + 6.
					this.GetLayoutOrCreate().GetBars().Add(new BoundingBox(pdf417PosX, pdf417PosY, this.GetModuleWidth(), this.GetModuleWidth() * 2, true));
					this.GetLayoutOrCreate().GetBars().Add(new BoundingBox((barcodeBounds.GetWidth() - this.GetModuleWidth() * 2), pdf417PosY, this.GetModuleWidth(), this.GetModuleWidth() * 2, true));
					pdf417PosY += this.GetModuleWidth() * 2;

					this.GetLayoutOrCreate().GetBars().Add(new BoundingBox((pdf417PosX - this.GetModuleWidth()), pdf417PosY, this.GetModuleWidth(), this.GetModuleWidth() * 2, true));
					this.GetLayoutOrCreate().GetBars().Add(new BoundingBox((barcodeBounds.GetWidth() - this.GetModuleWidth()), pdf417PosY, this.GetModuleWidth(), this.GetModuleWidth() * 2, true));
					pdf417PosY += this.GetModuleWidth() * 2;

					this.GetLayoutOrCreate().GetBars().Add(new BoundingBox((pdf417PosX), pdf417PosY, this.GetModuleWidth(), this.GetModuleWidth() * 2, true));
					this.GetLayoutOrCreate().GetBars().Add(new BoundingBox((barcodeBounds.GetWidth() - this.GetModuleWidth() * 2), pdf417PosY, this.GetModuleWidth(), this.GetModuleWidth() * 2, true));
					pdf417PosY += this.GetModuleWidth() * 2;

					for (int i = 0; i < currentLabelObjects.GetBars().Count; i++)
					{
						labelObject = currentLabelObjects.GetBars()[i];
						// Each saved UPC-E box is moved by both offsets and written back into its
						// slot in the list.
						labelObject.SetLeft(labelObject.GetLeft() + pdf417PosX);
						labelObject.SetTop(labelObject.GetTop() + pdf417PosY);
						currentLabelObjects.GetBars()[i] = labelObject;
					}

					this.GetLayoutOrCreate().GetBars().AddRange(currentLabelObjects.GetBars());

					// The layout's recorded guard, center, baseline and origin values are all
					// increased by pdf417PosX.
					this.GetLayoutOrCreate().SetCenterStartX(this.GetLayoutOrCreate().GetCenterStartX() + pdf417PosX);
					this.GetLayoutOrCreate().SetGuardEndX(this.GetLayoutOrCreate().GetGuardEndX() + pdf417PosX);
					this.GetLayoutOrCreate().SetGuardStartX(this.GetLayoutOrCreate().GetGuardStartX() + pdf417PosX);

					this.GetLayoutOrCreate().SetTextBaseline(this.GetLayoutOrCreate().GetTextBaseline() + pdf417PosX);
					this.GetLayoutOrCreate().SetCenterEndX(this.GetLayoutOrCreate().GetCenterEndX() + pdf417PosX);
					this.GetLayoutOrCreate().SetOriginY(this.GetLayoutOrCreate().GetOriginY() + pdf417PosX);
					this.GetLayoutOrCreate().SetOriginX(this.GetLayoutOrCreate().GetOriginX() + pdf417PosX);
				}
			}
		}

		/// <summary>
		/// Fills both parity tables with ten entries each, and both pattern tables with the ten
		/// digit keys, all read from resources.
		/// </summary>
		private void InitializeTables()
		{
			this.system0Parities = new string[] {
				ResourceStrings2.GetString(1460743843), 
				ResourceStrings2.GetString(1460743860), 
				ResourceStrings2.GetString(1460743865), 
				ResourceStrings2.GetString(1460743818), 
				ResourceStrings2.GetString(1460743839), 
				ResourceStrings2.GetString(1460743776), 
				ResourceStrings2.GetString(1460743797), 
				ResourceStrings2.GetString(1460743750), 
				ResourceStrings2.GetString(1460743755), 
				ResourceStrings2.GetString(1460743772)
			};
			this.system1Parities = new string[] {
				ResourceStrings2.GetString(1460743713), 
				ResourceStrings2.GetString(1460743730), 
				ResourceStrings2.GetString(1460743687), 
				ResourceStrings2.GetString(1460743688), 
				ResourceStrings2.GetString(1460743709), 
				ResourceStrings2.GetString(1460743662), 
				ResourceStrings2.GetString(1460743667), 
				ResourceStrings2.GetString(1460743620), 
				ResourceStrings2.GetString(1460743625), 
				ResourceStrings2.GetString(1460743642)
			};

			this.evenPatterns = new System.Collections.Hashtable();
			this.evenPatterns.Add('0', ResourceStrings2.GetString(1460774764));
			this.evenPatterns.Add('1', ResourceStrings2.GetString(1460774771));
			this.evenPatterns.Add('2', ResourceStrings2.GetString(1460774726));
			this.evenPatterns.Add('3', ResourceStrings2.GetString(1460774733));
			this.evenPatterns.Add('4', ResourceStrings2.GetString(1460774736));
			this.evenPatterns.Add('5', ResourceStrings2.GetString(1460774695));
			this.evenPatterns.Add('6', ResourceStrings2.GetString(1460774698));
			this.evenPatterns.Add('7', ResourceStrings2.GetString(1460774705));
			this.evenPatterns.Add('8', ResourceStrings2.GetString(1460774660));
			this.evenPatterns.Add('9', ResourceStrings2.GetString(1460774667));

			this.oddPatterns = new System.Collections.Hashtable();
			this.oddPatterns.Add('0', ResourceStrings2.GetString(1460768423));
			this.oddPatterns.Add('1', ResourceStrings2.GetString(1460768426));
			this.oddPatterns.Add('2', ResourceStrings2.GetString(1460768433));
			this.oddPatterns.Add('3', ResourceStrings2.GetString(1460768388));
			this.oddPatterns.Add('4', ResourceStrings2.GetString(1460768395));
			this.oddPatterns.Add('5', ResourceStrings2.GetString(1460768414));
			this.oddPatterns.Add('6', ResourceStrings2.GetString(1460768357));
			this.oddPatterns.Add('7', ResourceStrings2.GetString(1460774802));
			this.oddPatterns.Add('8', ResourceStrings2.GetString(1460774809));
			this.oddPatterns.Add('9', ResourceStrings2.GetString(1460768360));
		}

		/// <summary>
		/// Accepts 6 digits, or 7 or 8 digits that begin with '0', in which case the next six
		/// digits are used. Anything else, including null or a failed pattern match, throws 11000.
		/// </summary>
		internal static string ExpandToUpcA(string objCode)
		{
			//supported codes:
			//123456
			//0123456 (beginning with zero)
			//01234565 (beginning with zero and valid check digit)
			string ret = null;
			string aux = null;
			if (objCode != null)
			{
				if (Regex.IsMatch(objCode, dataPattern))
				{
					if (objCode.Length == 6)
					{
						ret = objCode;
					}
					else if (objCode.Length == 7)
					{
						if (objCode[0] != '0')
						{
							throw new BarcodeException(11000);
						}
						ret = objCode.Substring(1, 6);
					}
					else if (objCode.Length == 8)
					{
						if (objCode[0] != '0')
						{
							throw new BarcodeException(11000);
						}
						ret = objCode.Substring(1, 6);
					}
				}
			}

			if (ret == null)
			{
				throw new BarcodeException(11000);
			}

			// The sixth digit decides where a filler string goes. For 0 to 2 it follows the first
			// two digits, for 3 the first three, for 4 the first four, and for 5 to 9 all five.
			// The filler string itself depends on the case.
			char pd1 = ret[0];
			char pd2 = ret[1];
			char pd3 = ret[2];
			char pd4 = ret[3];
			char pd5 = ret[4];
			char pd6 = ret[5];

			// The result begins with a resource prefix, and the rearranged digits follow it.
			aux = ResourceStrings2.GetString(1460767125);

			if (pd6 == '0')
			{
				aux += pd1.ToString() + pd2.ToString() + ResourceStrings2.GetString(1460770924) + pd3.ToString() + pd4.ToString() + pd5.ToString();
			}
			else if (pd6 == '1')
			{
				aux += pd1.ToString() + pd2.ToString() + ResourceStrings2.GetString(1460743599) + pd3.ToString() + pd4.ToString() + pd5.ToString();
			}
			else if (pd6 == '2')
			{
				aux += pd1.ToString() + pd2.ToString() + ResourceStrings2.GetString(1460743603) + pd3.ToString() + pd4.ToString() + pd5.ToString();
			}
			else if (pd6 == '3')
			{
				aux += pd1.ToString() + pd2.ToString() + pd3.ToString() + ResourceStrings2.GetString(1460770924) + pd4.ToString() + pd5.ToString();
			}
			else if (pd6 == '4')
			{
				aux += pd1.ToString() + pd2.ToString() + pd3.ToString() + pd4.ToString() + ResourceStrings2.GetString(1460770924) + pd5.ToString();
			}
			else if (pd6 == '5')
			{
				aux += pd1.ToString() + pd2.ToString() + pd3.ToString() + pd4.ToString() + pd5.ToString() + ResourceStrings2.GetString(1460743559);
			}
			else if (pd6 == '6')
			{
				aux += pd1.ToString() + pd2.ToString() + pd3.ToString() + pd4.ToString() + pd5.ToString() + ResourceStrings2.GetString(1460743563);
			}
			else if (pd6 == '7')
			{
				aux += pd1.ToString() + pd2.ToString() + pd3.ToString() + pd4.ToString() + pd5.ToString() + ResourceStrings2.GetString(1460743583);
			}
			else if (pd6 == '8')
			{
				aux += pd1.ToString() + pd2.ToString() + pd3.ToString() + pd4.ToString() + pd5.ToString() + ResourceStrings2.GetString(1460743523);
			}
			else
			{
				aux += pd1.ToString() + pd2.ToString() + pd3.ToString() + pd4.ToString() + pd5.ToString() + ResourceStrings2.GetString(1460743543);
			}

			//calculate the check digit
			string checkdigit = UpcEanRenderer.ComputeCheckDigit(aux).ToString();

			// For 8-digit input, the last digit must equal the first character of the computed
			// check digit, otherwise 11000 is thrown with a message. The check digit is then
			// appended to the returned string.
			if ((objCode.Length == 8) && (checkdigit[0] != objCode[7]))
			{
				throw new BarcodeException(11000, ResourceStrings2.GetString(1460743547));
			}

			return aux + checkdigit;
		}

		internal static string CompressToUpcE(string objCode)
		{
			// Only indices 1 to 10 are read, so the first digit and the check digit play no part.
			// The rules are tried in order and the first match wins; if none matches, 11000 is
			// thrown with a message.
			if ((objCode != null) && Regex.IsMatch(objCode, ResourceStrings2.GetString(1460743517)))
			{
				char m1 = objCode[1];
				char m2 = objCode[2];
				char m3 = objCode[3];
				char m4 = objCode[4];
				char m5 = objCode[5];
				char p1 = objCode[6];
				char p2 = objCode[7];
				char p3 = objCode[8];
				char p4 = objCode[9];
				char p5 = objCode[10];

				// Example: "012345000058" has m1 to m5 = 1,2,3,4,5, p1 to p4 all '0', and p5 =
				// '5', so this rule returns "123455".
				if ((p5 == '5' || p5 == '6' || p5 == '7' || p5 == '8' || p5 == '9') && p1 == '0' && p2 == '0' && p3 == '0' && p4 == '0' && m5 != '0')
				{
					return m1.ToString() + m2.ToString() + m3.ToString() + m4.ToString() + m5.ToString() + p5.ToString();
				}
				else if (m5 == '0' && p1 == '0' && p2 == '0' && p3 == '0' && p4 == '0' && m4 != '0')
				{
					// This rule applies when m5 and p1 to p4 are '0' and m4 is not. It returns m1
					// to m4, then p5, then a resource suffix.
					return m1.ToString() + m2.ToString() + m3.ToString() + m4.ToString() + p5.ToString() + ResourceStrings2.GetString(1460767077);
				}
				else if ((m3 == '0' || m3 == '1' || m3 == '2') && m4 == '0' && m5 == '0' && p1 == '0' && p2 == '0')
				{
					// Example: "012000003456" fails the first two rules because p3 and p4 are not
					// '0', so this rule gives "12" + "345" + "0" = "123450".
					return m1.ToString() + m2.ToString() + p3.ToString() + p4.ToString() + p5.ToString() + m3.ToString();
				}
				else if ((m3 == '3' || m3 == '4' || m3 == '5' || m3 == '6' || m3 == '7' || m3 == '8' || m3 == '9') && m4 == '0' && m5 == '0' && p1 == '0' && p2 == '0' && p3 == '0')
				{
					// This rule applies when m3 is 3 to 9 and m4, m5 and p1 to p3 are '0'. It
					// keeps m1 to m3 and p4 and p5, then adds a resource suffix.
					return m1.ToString() + m2.ToString() + m3.ToString() + p4.ToString() + p5.ToString() + ResourceStrings2.GetString(1460771107);
				}
				else
				{
					throw new BarcodeException(11000, ResourceStrings2.GetString(1460743469));
				}
			}
			else
			{
				throw new BarcodeException(11000);
			}
		}

		/// <summary>
		/// Reports checksum support only when an add-on level above zero is set.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public override bool SupportsChecksum()
		{
			return (this.FallbackLevel > 0);
		}
	}
}
