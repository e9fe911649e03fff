/*
 * Builds an EAN-13 symbol, optionally stacked under a PDF417 or MicroPDF417 symbol made from
 * supplement text. InitializeLayout splits the stored data at '|', checks the 12- or 13-digit main
 * code and the supplement characters, runs the base layout, then calls GenerateBarcode.
 * GenerateBarcode appends a missing check digit, adds guard and digit patterns left to right while
 * recording guard and center X positions in the layout, and sets the caption. When FallbackLevel
 * is above zero it builds the two-dimensional symbol, places its bars first, adds linkage bars,
 * and moves the EAN-13 bars and the recorded positions below and to the right of it.
 */
using System;
using System.Collections;
using System.Globalization;
using Neodynamic.SDK.Printing;

namespace Neodynamic.SDK.Printing
{
	/// <summary>
	/// EAN-13 barcode with optional supplement
	/// </summary>
	sealed class Ean13Barcode2 : UpcEanRenderer
	{
		#region Private Fields
		/// <summary>
		/// One parity string per leading digit 0-9; GenerateBarcode uses it to choose between the
		/// odd and even left-hand tables.
		/// </summary>
		private string[] parityPatterns;
		private Hashtable leftOddCodes;
		private Hashtable leftEvenCodes;
		/// <summary>
		/// Filled with the same module strings as leftOddCodes.
		/// </summary>
		private Hashtable rightCodes;
		/// <summary>
		/// Text after the first '|' in the data, or empty when there is none; it is encoded into
		/// the two-dimensional part only when FallbackLevel is above zero.
		/// </summary>
		private string supplementData = string.Empty;

		/// <summary>
		/// 0 adds no two-dimensional part, 1 tries PDF417 and drops to 2 if that throws, and 2 uses
		/// MicroPDF417. InitializeLayout resets it to 0 when there is no supplement text.
		/// </summary>
		internal short FallbackLevel = 0;
		private static readonly string digitsPattern = @"^\d+$";
		#endregion

		#region Construction
		public Ean13Barcode2()
		{
			InitializeTables();
		}
		#endregion

		#region BarcodeBase overrides
		
		/// <summary>
		/// Example: "590123412345|ABC" keeps "590123412345" as the main code and "ABC" as the
		/// supplement. A 12-digit code turns the label on and gets its check digit in
		/// GenerateBarcode. A 13-digit code must already carry a matching check digit. Any other
		/// length, or any non-digit, throws 11000. Only the first two '|' parts are used.
		/// </summary>
		internal override void InitializeLayout()
		{
			if (this.GetBarcodeData() == null || this.GetBarcodeData().Length == 0)
				throw new BarcodeException(10000);
			
			string[] input = this.GetBarcodeData().Split('|');
			
			// The main code alone is written back as the barcode data, and everything after this
			// point reads it from there.
			base.SetBarcodeData(input[0]);
			supplementData = (input.Length > 1) ? input[1] : string.Empty;
			
			if (IsMatchPattern(this.GetBarcodeData(), digitsPattern))
			{
				if (this.GetBarcodeData().Length < 12 || this.GetBarcodeData().Length > 13)
					throw new BarcodeException(11000);
				
				if (this.GetBarcodeData().Length == 12)
				{
					this.SetShowLabel(true);
				}
				else
				{
					if (!this.IsValidCheckDigit(this.GetBarcodeData()))
						throw new BarcodeException(11000);					
				}
			}
			else
				throw new BarcodeException(11000);
			
			// With GetInverted the supplement goes through application identifier validation;
			// otherwise only its characters are checked, and a failure throws 11001.
			if (supplementData.Length > 0)
			{
				if (this.GetInverted())
					AddOnCodeHelper.ValidateApplicationIdentifiers(this.supplementData);
				else
				{
					if (!AddOnCodeHelper.AreCharactersValid(supplementData))
						throw new BarcodeException(11001);
				}
			}
			else
				FallbackLevel = 0; 

			// The base layout is initialised before GenerateBarcode adds any pattern.
			base.InitializeLayout();

			this.GenerateBarcode();
		}
		
		#endregion

		#region Public Methods
		/// <summary>
		/// Requires exactly 13 characters, otherwise throws 11000. It recomputes the check digit
		/// from the first 12 characters and compares that digit's character with the 13th, so a
		/// non-digit 13th character simply fails the match.
		/// </summary>
		public bool IsValidCheckDigit(string code)
		{
			if(code.Length == 13)
			{
				char w_chk;
				w_chk = char.Parse(UpcEanRenderer.ComputeCheckDigit(code.Substring(0, 12)).ToString(CultureInfo.InvariantCulture));

				if(w_chk == code[12])
					return true;
				else
					return false;
			}
			else
				throw new BarcodeException(11000);
		}
		#endregion

		#region Private Methods
		protected void GenerateBarcode()
		{
			//Generate the Barcode

			double curx, cury;

			// One thirteenth of the module width. When GetGuardDigitAdjust is set, digits flagged
			// by IsGuardStartDigit or IsGuardEndDigit are shifted up or down by this amount; for
			// example, a module width of 0.26 gives an offset of 0.02.
			double wbar = this.GetModuleWidth() / 13;

			char cht;
			int chk;
			int j;

			// cury keeps the original trailing space so it can be restored after each shifted
			// digit.
			cury = this.GetTrailingSpace();

			//checksum
			if(this.GetBarcodeData().Length == 12)
				this.SetBarcodeData(this.GetBarcodeData() + (chk = UpcEanRenderer.ComputeCheckDigit(this.GetBarcodeData())).ToString(CultureInfo.InvariantCulture));

			//left guard bars
			if(GetInvertBars()) 
			{
				// With inverted bars the guard is drawn tall, then tall bars are switched off so
				// that digit bars keep normal height.
				SetUseTallBars(true);
				this.AddPattern(@"000000000", @"101");
				SetUseTallBars(false);
			}
			else
				this.AddPattern(@"000000000", @"101");

			// The X position after the left guard becomes the guard start.
			this.GetLayoutOrCreate().SetGuardStartX(GetXPosition());

			//determine left parity
			chk = int.Parse((cht = this.GetBarcodeData()[0]).ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
			// The first digit is never drawn; it only selects the parity string. Example: a first
			// digit of '5' gives "ABBAAB", so the loop's digits 2 to 6 read letters 0 to 4 (A, B,
			// B, A, A) and use the odd, even, even, odd and odd tables. Digit 1 always uses the
			// odd table.
			string parity =  parityPatterns[chk];
			
			//vertical offset of left characters A or B?	
			if(UpcEanRenderer.IsGuardStartDigit(this.GetBarcodeData()[1]) && this.GetGuardDigitAdjust())
				SetTrailingSpace(cury - wbar);
			else if(UpcEanRenderer.IsGuardEndDigit(this.GetBarcodeData()[1]) && this.GetGuardDigitAdjust())
				SetTrailingSpace(cury + wbar);
			
			//Left Hand Characters
			string cc = (string)leftOddCodes[this.GetBarcodeData()[1]];

			this.AddPattern(cc, @"010101");
			SetTrailingSpace(cury);

			// Indices 2 to 6 finish the left half with the parity-chosen tables, and 7 to 11 use
			// rightCodes. Index 12, the check digit, is added after the loop.
			for (j = 2; j < 12; j++)
			{
				if(j <= 6)
				{
					// For the same guard flag, even-table and right-hand digits shift in the
					// opposite direction to odd-table digits.
					if(parity[j - 2] == 'B')
					{
						if(UpcEanRenderer.IsGuardStartDigit(this.GetBarcodeData()[j]) && this.GetGuardDigitAdjust())
							SetTrailingSpace(cury + wbar);
						else if(UpcEanRenderer.IsGuardEndDigit(this.GetBarcodeData()[j]) && this.GetGuardDigitAdjust())
							SetTrailingSpace(cury - wbar);

						cc = (string)leftEvenCodes[this.GetBarcodeData()[j]];
					}
					else
					{
						if(UpcEanRenderer.IsGuardStartDigit(this.GetBarcodeData()[j]) && this.GetGuardDigitAdjust())
							SetTrailingSpace(cury - wbar);
						else if(UpcEanRenderer.IsGuardEndDigit(this.GetBarcodeData()[j]) && this.GetGuardDigitAdjust())
							SetTrailingSpace(cury + wbar);

						cc = (string)leftOddCodes[this.GetBarcodeData()[j]];
					}

					AddPattern(cc, @"010101");
				}
				else  //Right Hand Characters 
				{
					if(UpcEanRenderer.IsGuardStartDigit(this.GetBarcodeData()[j]) && this.GetGuardDigitAdjust())
						SetTrailingSpace(cury + wbar);
					else if(UpcEanRenderer.IsGuardEndDigit(this.GetBarcodeData()[j]) && this.GetGuardDigitAdjust())
						SetTrailingSpace(cury - wbar);

					cc = (string)rightCodes[this.GetBarcodeData()[j]];
					
					AddPattern(cc, @"1010101");
				}
				
				//back on track
				SetTrailingSpace(cury);
				
				//Middle Guard Bars
				if (j == 6)
				{
					// After index 6 the X position is recorded as the guard end, the middle guard
					// is added, and the next X position becomes the center start.
					GetLayoutOrCreate().SetGuardEndX(GetXPosition());

					if(GetInvertBars()) 
					{
						SetUseTallBars(true);
						AddPattern(@"00000", @"01010");
						SetUseTallBars(false);
					}
					else
						AddPattern(@"00000", @"01010");

					GetLayoutOrCreate().SetCenterStartX(GetXPosition());
				}
			}
			
			//Right Hand Check Character
			if(UpcEanRenderer.IsGuardStartDigit(this.GetBarcodeData()[12]) && this.GetGuardDigitAdjust())
				SetTrailingSpace(cury + wbar);
			else if(UpcEanRenderer.IsGuardEndDigit(this.GetBarcodeData()[12]) && this.GetGuardDigitAdjust())
				SetTrailingSpace(cury - wbar);

			// The check digit must already be in the data; when the input had 12 digits it was
			// appended at the start of this method.
			cc = (string)rightCodes[this.GetBarcodeData()[12]];
				
			AddPattern(cc, @"1010101");

			//back on track
			SetTrailingSpace(cury);
			// The center end is the X position before the right guard. The X position after the
			// guard is stored in the text baseline field, which the composite placement below uses
			// as the EAN-13 width.
			GetLayoutOrCreate().SetCenterEndX(GetXPosition());
			if(GetInvertBars())
			{
				SetUseTallBars(true);
				AddPattern(@"000000000", @"101");
				SetUseTallBars(false);
			}
			else
				AddPattern(@"000000000", @"101");

			//end of Right Guard Bar
			GetLayoutOrCreate().SetTextBaseline (GetXPosition());

			// This runs independently of FallbackLevel: any Supplement setting other than None
			// renders GetCaption2 through RenderBarcode.
			if (GetSupplement() != Supplement.None)
				RenderBarcode(GetCaption2());

			// The caption is set only when UseChecksum is on. The Tag text is appended only when
			// both the label and Enabled are on.
			if (this.GetUseChecksum())
			{
				if (this.GetShowLabel() && this.GetEnabled())
				{
					SetCaption((GetTag() != null) ? GetBarcodeData() + this.GetTag().ToString() : this.GetBarcodeData());
				}
				else
				{
					SetCaption(this.GetBarcodeData());
				}
			}

			//generate Supplemetary barcode
			if (FallbackLevel > 0)
			{
				BarcodeSymbology2 supp = null;
				
				// Any exception in the PDF417 attempt, including while attributes are copied, is
				// swallowed and moves the work to level 2. Exceptions at level 2 reach the caller.
				if(FallbackLevel == 1)
				{
					try
					{
						// PDF417 security level 4, with the same module width and wide ratio as
						// the EAN-13 part.
						supp = new Pdf417Symbol();
						((Pdf417Symbol)supp).SecurityLevel = 4;
						supp.SetBarcodeData(supplementData);
						supp.SetModuleWidth(this.GetModuleWidth());
						supp.SetWideRatio(this.GetWideRatio());
						
						supp.InitializeLayout();
						
						if(supp.GetAttributes().Count > 0)
						{
							// Each attribute of the two-dimensional symbol is added to this
							// symbol's own attributes.
							foreach (object key in supp.GetAttributes().Keys)
							{
								GetAttributes().Add(key, supp.GetAttributes()[key]);
							}
						}
					}
					catch
					{
						this.FallbackLevel = 2;
					}
				}
				
				if(this.FallbackLevel == 2)
				{
					supp = new MicroPdf417Encoder();
					((MicroPdf417Encoder)supp).Mode = 4; 
					supp.SetBarcodeData(supplementData);
					supp.SetModuleWidth(GetModuleWidth());
					supp.SetWideRatio(GetWideRatio());
					
					supp.InitializeLayout();
					
					if(supp.GetAttributes().Count > 0)
					{
						foreach (object key in supp.GetAttributes().Keys)
						{
							GetAttributes().Add(key, supp.GetAttributes()[key]);
						}
					}
				}

				// The composite is assembled only when the two-dimensional symbol produced bars;
				// otherwise the EAN-13 bars stay where they are.
				if(supp.GetLayoutOrCreate().GetBars().Count > 0)
				{
					// The EAN-13 bars are moved aside into sbla so the list can be refilled in
					// stacking order: two-dimensional bars, then linkage bars, then the shifted
					// EAN-13 bars.
					BarLayout sbla = new BarLayout();
					sbla.GetBars ().AddRange(GetLayoutOrCreate ().GetBars ());
					GetLayoutOrCreate().GetBars ().Clear ();

					BoundingBox vect;
					BarBounds rc = supp.GetLayoutOrCreate().GetBounds();

					// Here cury is a horizontal offset and curx a vertical one. The offset puts
					// the end of the EAN-13 part one module short of the symbol's right edge.
					// Example: with symbol width 100, baseline 95 and module 1, cury is 4, and
					// curx is the symbol height.
					cury = rc.GetWidth() - this.GetLayoutOrCreate().GetTextBaseline () -   this.GetModuleWidth();
					curx = rc.GetHeight();
					GetLayoutOrCreate ().GetBars ().AddRange(supp.GetLayoutOrCreate().GetBars());

					//linkage bars
					GetLayoutOrCreate().GetBars().Add(new BoundingBox(cury, curx, GetModuleWidth(), 2*GetModuleWidth(), true));
					// Six linkage boxes, one module wide and two tall, in three rows stepping down
					// two modules each. On the left they sit at cury, cury minus one module, then
					// cury; on the right they sit two, one, then two modules in from the right
					// edge. In the example with height 40, the pairs are at x 4 and 98, x 3 and
					// 99, then x 4 and 98, at y 40, 42 and 44.
					GetLayoutOrCreate().GetBars().Add(new BoundingBox(rc.GetWidth() - 2*GetModuleWidth(), curx, GetModuleWidth(), 2*GetModuleWidth(), true));
					curx += 2* GetModuleWidth();
					GetLayoutOrCreate().GetBars().Add(new BoundingBox(cury - GetModuleWidth(), curx, GetModuleWidth(), 2*GetModuleWidth(), true));
					GetLayoutOrCreate().GetBars().Add(new BoundingBox(rc.GetWidth() - GetModuleWidth(), curx, GetModuleWidth(), 2*GetModuleWidth(), true));
					curx += 2* GetModuleWidth();
					GetLayoutOrCreate().GetBars().Add(new BoundingBox(cury, curx, GetModuleWidth(), 2*GetModuleWidth(), true));
					GetLayoutOrCreate().GetBars().Add(new BoundingBox(rc.GetWidth() - 2*GetModuleWidth(), curx, GetModuleWidth(), 2*GetModuleWidth(), true));
					// After the three rows, curx is the symbol height plus six modules, which is
					// the vertical offset for the EAN-13 bars (46 in the example).
					curx += 2*GetModuleWidth();

					for(var i = 0; i < sbla.GetBars().Count; i++)
					{
						vect = sbla.GetBars()[i];
						vect.SetLeft(vect.GetLeft() + cury);
						vect.SetTop(vect.GetTop() + curx);
						// Writing the box back by index makes the change reach the list even if
						// BoundingBox is a value type.
						sbla.GetBars()[i] = vect;		
					}

					GetLayoutOrCreate().GetBars().AddRange(sbla.GetBars ());

					// The layout X markers move right by the same offset cury as the bars.
					GetLayoutOrCreate().SetCenterStartX(GetLayoutOrCreate().GetCenterStartX() + cury);
					GetLayoutOrCreate().SetGuardEndX(GetLayoutOrCreate().GetGuardEndX() + cury);
					GetLayoutOrCreate().SetGuardStartX(GetLayoutOrCreate().GetGuardStartX() + cury);
					GetLayoutOrCreate().SetTextBaseline(GetLayoutOrCreate().GetTextBaseline() + cury);
					GetLayoutOrCreate().SetCenterEndX(GetLayoutOrCreate().GetCenterEndX() + cury);
					GetLayoutOrCreate().SetOriginY(GetLayoutOrCreate().GetOriginY() + cury);
					GetLayoutOrCreate().SetOriginX(GetLayoutOrCreate().GetOriginX() + cury);
				}
			}
		}
		
		/// <summary>
		/// Digit tables are keyed by the characters '0' to '9'. InitializeLayout allows only
		/// digits, so every lookup finds an entry.
		/// </summary>
		private void InitializeTables()
		{
			parityPatterns = new string[]{
									@"AAAAAA",
									@"AABABB",
									@"AABBAB",
									@"AABBBA",
									@"ABAABB",
									@"ABBAAB",
									@"ABBBAA",
									@"ABABAB",
									@"ABABBA",
									@"ABBABA"
								   };
			
			leftOddCodes = new Hashtable();
			leftOddCodes.Add('0', @"0001101");
			leftOddCodes.Add('1', @"0011001");
			leftOddCodes.Add('2', @"0010011");
			leftOddCodes.Add('3', @"0111101");
			leftOddCodes.Add('4', @"0100011");
			leftOddCodes.Add('5', @"0110001");
			leftOddCodes.Add('6', @"0101111");
			leftOddCodes.Add('7', @"0111011");
			leftOddCodes.Add('8', @"0110111");
			leftOddCodes.Add('9', @"0001011");
			
			leftEvenCodes = new Hashtable();
			leftEvenCodes.Add('0', @"0100111");
			leftEvenCodes.Add('1', @"0110011");
			leftEvenCodes.Add('2', @"0011011");
			leftEvenCodes.Add('3', @"0100001");
			leftEvenCodes.Add('4', @"0011101");
			leftEvenCodes.Add('5', @"0111001");
			leftEvenCodes.Add('6', @"0000101");
			leftEvenCodes.Add('7', @"0010001");
			leftEvenCodes.Add('8', @"0001001");
			leftEvenCodes.Add('9', @"0010111");
			
			rightCodes = new Hashtable();
			rightCodes.Add('0', @"0001101");
			rightCodes.Add('1', @"0011001");
			rightCodes.Add('2', @"0010011");
			rightCodes.Add('3', @"0111101");
			rightCodes.Add('4', @"0100011");
			rightCodes.Add('5', @"0110001");
			rightCodes.Add('6', @"0101111");
			rightCodes.Add('7', @"0111011");
			rightCodes.Add('8', @"0110111");
			rightCodes.Add('9', @"0001011");
		}


		#endregion

		#region Properties
		/// <summary>
		/// True only when FallbackLevel asks for a two-dimensional part.
		/// </summary>
		public override bool SupportsChecksum()
		{
			return FallbackLevel > 0;
		}
		#endregion
	}
}
