/*
 * Validates an EAN-13 value, optionally followed by '|' and supplement data, and draws it as guard
 * patterns and seven-character digit patterns. Validate splits the input and checks digits, length
 * and check digit, then calls GenerateBarcode. GenerateBarcode appends a missing check digit and
 * picks each left digit's table from the first digit's parity row. It shifts guard digits
 * vertically and records group edges on the canvas. When CompositeLevel is positive, a
 * FullPageLayout or BlockEncoder add-on is built from the supplement, and the EAN is placed below
 * it with linkage bars, with every recorded edge moved by the same offset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

	/// <summary>
	/// EAN-13 barcode with optional supplement
	/// </summary>
	// EAN-13 (with JAN, ISBN, ISSN, ISMN and EAN-99). Ported from part 007.
sealed class Ean13Symbol : BarcodeBase
	{
		#region Private Fields
		/// <summary>
		/// Indexed by the first digit. In a row, 'B' selects leftEvenCodes and any other letter
		/// selects leftOddCodes.
		/// </summary>
		private string[] parityPatterns;
		/// <summary>
		/// The tables are keyed by char, which matches the lookups by GetCode()[j]; the Hashtable
		/// indexer returns null for a key it does not hold.
		/// </summary>
		private Hashtable leftOddCodes;
		private Hashtable leftEvenCodes;
		private Hashtable rightCodes;
		/// <summary>
		/// Text after the first '|' of the input, set again on each Validate.
		/// </summary>
		private string supplementData = string.Empty;

		/// <summary>
		/// 0 means no add-on; 1 tries FullPageLayout and falls back to 2, which uses BlockEncoder.
		/// </summary>
		internal short CompositeLevel = 0;
		private static readonly string digitsPattern = @"^\d+$";
		#endregion

		#region Construction
		public Ean13Symbol()
		{
			InitializeTables();
		}
		#endregion

		#region BarcodeBase overrides
		
		internal override void Validate()
		{
			if (this.GetCode() == null || this.GetCode().Length == 0)
				throw new BarcodeException(10000);
			
			// Only the first two '|'-separated parts are used; anything after a second '|' is
			// dropped.
			string[] input = this.GetCode().Split('|');
			
			base.SetValue(input[0]);
			supplementData = (input.Length > 1) ? input[1] : string.Empty;
			
			if (MatchesPattern(this.GetCode(), digitsPattern))
			{
				// A 12-digit value is accepted without its check digit, which GenerateBarcode
				// computes. A 13-digit value must already carry the correct one.
				if (this.GetCode().Length < 12 || this.GetCode().Length > 13)
					throw new BarcodeException(11000);
				
				if (this.GetCode().Length == 12)
				{
					this.SetShowBorder(true);
				}
				else
				{
					if (!this.IsValidCheckDigit(this.GetCode()))
						throw new BarcodeException(11000);					
				}
			}
			else
				throw new BarcodeException(11000);
			
			// CompositeLevel is cleared only when there is no supplement, so a level set earlier by
			// a caller survives when supplement data is present.
			if (supplementData.Length > 0)
			{
				// In matrix mode Code128Encoder validates the supplement segments; otherwise any
				// character outside its charset raises 11001.
				if (this.GetUseMatrixMode())
					Code128Encoder.ValidateSegments(this.supplementData);
				else
				{
					if (!Code128Encoder.IsValidCharset(supplementData))
						throw new BarcodeException(11001);
				}
			}
			else
				CompositeLevel = 0; 

			base.Validate();

			this.GenerateBarcode();
		}
		
		#endregion

		#region Public Methods
		/// <summary>
		/// Compares the last digit with ComputeCheckDigit of the first twelve; any length other
		/// than 13 throws 11000. char.Parse needs the check digit's text to be a single character.
		/// </summary>
		public bool IsValidCheckDigit(string code)
		{
			if(code.Length == 13)
			{
				char w_chk;
				w_chk = char.Parse(BarcodeBase.ComputeCheckDigit(code.Substring(0, 12)).ToString(CultureInfo.InvariantCulture));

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

			// The vertical offset for guard digits is one thirteenth of the module width, so a
			// module width of 13 moves such digits by 1.
			double wbar = this.GetModuleWidth() / 13;

			char cht;
			int chk;
			int j;

			// The current scale is kept in cury so every digit can return to it after an offset.
			cury = this.GetScale();

			//checksum
			if(this.GetCode().Length == 12)
				this.SetValue(this.GetCode() + (chk = BarcodeBase.ComputeCheckDigit(this.GetCode())).ToString(CultureInfo.InvariantCulture));

			//left guard bars
			if(GetShowCaptionBelow()) 
			{
				// Guard patterns use tall bars only while the caption is below, and the flag is
				// cleared straight after so the digits stay short.
				SetUseTallBars(true);
				this.AddPattern(@"000000000", @"101");
				SetUseTallBars(false);
			}
			else
				this.AddPattern(@"000000000", @"101");

			this.GetCanvas().SetLeftGroupStart(GetX());

			//determine left parity
			chk = int.Parse((cht = this.GetCode()[0]).ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
			// Validate's digit check keeps this index between 0 and 9. Digit 1 always uses
			// leftOddCodes, which agrees with every parity row starting with 'A'; digits 2 to 6
			// read parity[j - 2].
			string parity =  parityPatterns[chk];
			
			//vertical offset of left characters A or B?	
			if(BarcodeBase.IsGuardStartDigit(this.GetCode()[1]) && this.GetAutoCheckDigit())
				SetScale(cury - wbar);
			else if(BarcodeBase.IsGuardEndDigit(this.GetCode()[1]) && this.GetAutoCheckDigit())
				SetScale(cury + wbar);
			
			//Left Hand Characters
			string cc = (string)leftOddCodes[this.GetCode()[1]];

			this.AddPattern(cc, @"010101");
			SetScale(cury);

			for (j = 2; j < 12; j++)
			{
				if(j <= 6)
				{
					// Guard-start and guard-end digits move the scale by wbar only when
					// AutoCheckDigit is on. The direction flips between even and odd left digits,
					// and right digits move the same way as even ones.
					if(parity[j - 2] == 'B')
					{
						if(BarcodeBase.IsGuardStartDigit(this.GetCode()[j]) && this.GetAutoCheckDigit())
							SetScale(cury + wbar);
						else if(BarcodeBase.IsGuardEndDigit(this.GetCode()[j]) && this.GetAutoCheckDigit())
							SetScale(cury - wbar);

						cc = (string)leftEvenCodes[this.GetCode()[j]];
					}
					else
					{
						if(BarcodeBase.IsGuardStartDigit(this.GetCode()[j]) && this.GetAutoCheckDigit())
							SetScale(cury - wbar);
						else if(BarcodeBase.IsGuardEndDigit(this.GetCode()[j]) && this.GetAutoCheckDigit())
							SetScale(cury + wbar);

						cc = (string)leftOddCodes[this.GetCode()[j]];
					}

					AddPattern(cc, @"010101");
				}
				else  //Right Hand Characters 
				{
					if(BarcodeBase.IsGuardStartDigit(this.GetCode()[j]) && this.GetAutoCheckDigit())
						SetScale(cury + wbar);
					else if(BarcodeBase.IsGuardEndDigit(this.GetCode()[j]) && this.GetAutoCheckDigit())
						SetScale(cury - wbar);

					// rightCodes holds the same strings as leftOddCodes; the right side differs in
					// the second pattern passed to AddPattern.
					cc = (string)rightCodes[this.GetCode()[j]];
					
					AddPattern(cc, @"1010101");
				}
				
				//back on track
				SetScale(cury);
				
				//Middle Guard Bars
				if (j == 6)
				{
					// The middle guard follows the sixth digit, between the recorded left-group
					// end and right-group start.
					GetCanvas().SetLeftGroupEnd(GetX());

					if(GetShowCaptionBelow()) 
					{
						SetUseTallBars(true);
						AddPattern(@"00000", @"01010");
						SetUseTallBars(false);
					}
					else
						AddPattern(@"00000", @"01010");

					GetCanvas().SetRightGroupStart(GetX());
				}
			}
			
			//Right Hand Check Character
			if(BarcodeBase.IsGuardStartDigit(this.GetCode()[12]) && this.GetAutoCheckDigit())
				SetScale(cury + wbar);
			else if(BarcodeBase.IsGuardEndDigit(this.GetCode()[12]) && this.GetAutoCheckDigit())
				SetScale(cury - wbar);

			cc = (string)rightCodes[this.GetCode()[12]];
				
			AddPattern(cc, @"1010101");

			//back on track
			SetScale(cury);
			GetCanvas().SetRightGroupEnd(GetX());
			if(GetShowCaptionBelow())
			{
				SetUseTallBars(true);
				AddPattern(@"000000000", @"101");
				SetUseTallBars(false);
			}
			else
				AddPattern(@"000000000", @"101");

			//end of Right Guard Bar
			GetCanvas().SetSymbolEnd (GetX());

			// Depends only on GetSupplement, not on CompositeLevel.
			if (GetSupplement() != SupplementMode.None)
				RenderBarcode(GetSupplementText());

			if (this.GetShowCaption())
			{
				// With both border and inversion set, the checksum is appended to the caption when
				// it is not null.
				if (this.GetShowBorder() && this.GetInverted())
				{
					SetHumanReadableText((GetChecksum() != null) ? GetCode() + this.GetChecksum().ToString() : this.GetCode());
				}
				else
				{
					SetHumanReadableText(this.GetCode());
				}
			}

			//generate Supplemetary barcode
			if (CompositeLevel > 0)
			{
				BarcodeBase3 supp = null;
				
				// The same level-1-to-level-2 fallback as the other symbol, here passing 4 as the
				// add-on's Options or Density.
				if(CompositeLevel == 1)
				{
					try
					{
						supp = new FullPageLayout();
						((FullPageLayout)supp).Options = 4;
						supp.SetValue(supplementData);
						supp.SetModuleWidth(this.GetModuleWidth());
						supp.SetMagnification(this.GetMagnification());
						
						supp.Validate();
						
						if(supp.GetAttributes().Count > 0)
						{
							foreach (object key in supp.GetAttributes().Keys)
							{
								GetAttributes().Add(key, supp.GetAttributes()[key]);
							}
						}
					}
					catch
					{
						this.CompositeLevel = 2;
					}
				}
				
				if(this.CompositeLevel == 2)
				{
					supp = new BlockEncoder();
					((BlockEncoder)supp).Density = 4; 
					supp.SetValue(supplementData);
					supp.SetModuleWidth(GetModuleWidth());
					supp.SetMagnification(GetMagnification());
					
					supp.Validate();
					
					if(supp.GetAttributes().Count > 0)
					{
						foreach (object key in supp.GetAttributes().Keys)
						{
							GetAttributes().Add(key, supp.GetAttributes()[key]);
						}
					}
				}

				if(supp.GetCanvas().GetBars().Count > 0)
				{
					// The EAN bars are set aside and the add-on bars go in unshifted. The EAN is
					// then moved right by cury and down by the add-on height plus three two-module
					// linkage rows.
					BarGroup sbla = new BarGroup();
					sbla.GetBars ().AddRange(GetCanvas ().GetBars ());
					GetCanvas().GetBars ().Clear ();

					Bar vect;
					BarMetrics rc = supp.GetCanvas().GetSize();

					// cury becomes the x offset that puts the EAN's end one module left of the
					// add-on's right edge. Example: add-on width 40, symbol end 30 and module 1
					// give 9, so the end lands at 39.
					cury = rc.GetWidth() - this.GetCanvas().GetSymbolEnd () -   this.GetModuleWidth();
					curx = rc.GetHeight();
					// Six one-by-two-module linkage bars follow in three rows, starting at the
					// add-on height. The left column sits at cury, cury minus a module, then cury;
					// the right column sits two, one, then two modules in from the add-on's right
					// edge.
					GetCanvas ().GetBars ().AddRange(supp.GetCanvas().GetBars());

					//linkage bars
					GetCanvas().GetBars().Add(new Bar(cury, curx, GetModuleWidth(), 2*GetModuleWidth(), true));
					GetCanvas().GetBars().Add(new Bar(rc.GetWidth() - 2*GetModuleWidth(), curx, GetModuleWidth(), 2*GetModuleWidth(), true));
					curx += 2* GetModuleWidth();
					GetCanvas().GetBars().Add(new Bar(cury - GetModuleWidth(), curx, GetModuleWidth(), 2*GetModuleWidth(), true));
					GetCanvas().GetBars().Add(new Bar(rc.GetWidth() - GetModuleWidth(), curx, GetModuleWidth(), 2*GetModuleWidth(), true));
					curx += 2* GetModuleWidth();
					GetCanvas().GetBars().Add(new Bar(cury, curx, GetModuleWidth(), 2*GetModuleWidth(), true));
					GetCanvas().GetBars().Add(new Bar(rc.GetWidth() - 2*GetModuleWidth(), curx, GetModuleWidth(), 2*GetModuleWidth(), true));
					curx += 2*GetModuleWidth();

					// Bar is copied out, changed and written back, so each shifted bar
					// must be stored again to keep the change.
					for(var i = 0; i < sbla.GetBars().Count; i++)
					{
						vect = sbla.GetBars()[i];
						vect.SetX(vect.GetX() + cury);
						vect.SetY(vect.GetY() + curx);
						sbla.GetBars()[i] = vect;		
					}

					GetCanvas().GetBars().AddRange(sbla.GetBars ());

					// Every recorded edge is moved by the same x offset so it matches the shifted
					// EAN bars; no y shift is applied to the edges.
					GetCanvas().SetRightGroupStart(GetCanvas().GetRightGroupStart() + cury);
					GetCanvas().SetLeftGroupEnd(GetCanvas().GetLeftGroupEnd() + cury);
					GetCanvas().SetLeftGroupStart(GetCanvas().GetLeftGroupStart() + cury);
					GetCanvas().SetSymbolEnd(GetCanvas().GetSymbolEnd() + cury);
					GetCanvas().SetRightGroupEnd(GetCanvas().GetRightGroupEnd() + cury);
					GetCanvas().SetSupplementEnd(GetCanvas().GetSupplementEnd() + cury);
					GetCanvas().SetSupplementStart(GetCanvas().GetSupplementStart() + cury);
				}
			}
		}
		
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
			leftOddCodes.Add('7', @"0000101");
			leftOddCodes.Add('8', @"0010001");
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
			rightCodes.Add('7', @"0000101");
			rightCodes.Add('8', @"0010001");
			rightCodes.Add('9', @"0001011");
		}


		#endregion

		#region Properties
		/// <summary>
		/// Reports support only when a composite add-on level is set.
		/// </summary>
		public override bool IsSupported()
		{
			return CompositeLevel > 0;
		}
		#endregion
	}
