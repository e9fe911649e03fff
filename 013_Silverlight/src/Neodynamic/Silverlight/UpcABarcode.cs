/*
 * Builds a UPC-A symbol. BuildBarcode splits off an optional supplement after '|', accepts a main
 * code of 6, 11 or 12 digits and checks the check digit when there are 12. RenderEan then draws
 * the start pattern, twelve digit patterns with a middle guard after the sixth, and the end
 * pattern, nudging bar widths for digits that BarcodeEncoder2 marks wide or narrow. When
 * SupplementMode2 is 1 or 2, a PDF417 or MicroPDF417 symbol is built from the supplement and
 * placed first in the layout. The UPC-A bars and saved guard positions are shifted by its size,
 * with guard bars added between the two.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Neodynamic.Silverlight {
	//Common UpcA Encoder
	sealed class UpcABarcode : BarcodeEncoder2 {
		
		/// <summary>
		/// Digit-to-pattern tables for the left half (lOdds) and the right half (rOdds); setTables
		/// fills both from the same stored entries.
		/// </summary>
		Dictionary<char, string> lOdds;
		Dictionary<char, string> rOdds;
		string supCode = string.Empty;
		/// <summary>
		/// Set from outside this class; BuildBarcode forces it to 0 when there is no supplement or
		/// GS1128Barcode.IsValid rejects it. A value of 1 tries PDF417 first and 2 uses
		/// MicroPDF417.
		/// </summary>
		internal Int16 SupplementMode2;
		
		//UPCA constants
		private static string UpcARegEx = StringTable.Get(1554886812);

		public UpcABarcode () {
			setTables ();
		}

		internal override void BuildBarcode () {
			if (Code() == null || Code().Length == 0) {
				throw new ArgumentException(StringTable.Get(1554885917));
			}

			// Text after the first '|' becomes the supplement, and any later '|' parts are
			// ignored; "012345678905|ABC" gives main code "012345678905" and supplement "ABC".
			string[] tmpCode = Code().Split('|');

			// Code is replaced by the main part, so a second BuildBarcode call finds no '|' and
			// clears the supplement mode.
			Code(tmpCode[0]);
			supCode = tmpCode.Length > 1 ? tmpCode[1] : string.Empty;

			if (BarcodeBase.IsMatch (Code(), UpcARegEx)) {
				// Only lengths 6, 11 and 12 pass; a 6-digit code is later expanded to 12 digits in
				// RenderEan.
				if (Code().Length != 6 && (Code().Length < 11 || Code().Length > 12)) {
					throw new ArgumentException(StringTable.Get(1554886819));
				}

				// Eleven digits have no check digit, so the checksum is turned on and RenderEan
				// appends one; twelve must already carry a correct one; six skips this check.
				if (Code().Length == 11) {
					AddChecksum(true);
				} else if (Code().Length != 6 && !HasValidCheckDigit(Code())) {
					throw new ArgumentException(StringTable.Get(1554886000));
				}
			} else {
				throw new ArgumentException(StringTable.Get(1554886000));
			}

			if (supCode.Length > 0)
			{
				if (!GS1128Barcode.IsValid(supCode))
				{
					SupplementMode2 = 0;
				}
			}
			else
			{
				SupplementMode2 = 0;
			}

			base.BuildBarcode ();

			RenderEan ();
		}

		/// <summary>
		/// Recomputes the check digit from the first 11 digits and compares it with the twelfth;
		/// any other length throws.
		/// </summary>
		public bool HasValidCheckDigit (string value) {
			if (value.Length == 12) {
				char checkDig = BarcodeEncoder2.ComputeCheckDigit(value.Substring(0, 11)).ToString(CultureInfo.InvariantCulture)[0];
				return (checkDig == value[11]);
			} else {
				throw new ArgumentException(StringTable.Get(1554899493));
			}
		}
		
		protected void RenderEan () {
			// width is a thirteenth of a module, so with ModuleWidth 13 a wide digit shifts
			// BarWidthAdjustment by 1 from its starting value curX, which is restored after each
			// digit.
			double width = ModuleWidth() / 13d;
			double curX = BarWidthAdjustment();
			            
			// Both branches leave exactly 12 digits, which the loop below indexes from 0 to 11.
			if (Code().Length == 11) {
				Code(Code() + BarcodeEncoder2.ComputeCheckDigit(Code()).ToString(CultureInfo.InvariantCulture)); //add check digit if it wasn't provided
			} else if (Code().Length == 6) {
				Code(UpcEBarcode.ExpandUpcE(Code()));
			}

			//Start pattern
			if (ExtendedGuards()) {
				// With extended guards, long bars start before the start pattern and stay on
				// through the first digit.
				LongBars (true);
				this.AddPattern(StringTable.Get(1554886708), StringTable.Get(1554886718)); //Upca.StartPattern
			}
			else {
				this.AddPattern(StringTable.Get(1554886708), StringTable.Get(1554886718)); //Upca.StartPattern
			}

			//UPCA Code 
			string code = string.Empty;

			for (int i = 0; i < 12; i++) {
				if (i <= 5) {
					// Left-half digits move the adjustment down for wide digits and up for narrow
					// ones; the right half below does the opposite.
					if (BarcodeEncoder2.IsWideChar(Code()[i])) {
						BarWidthAdjustment(curX - width);
					} else if (BarcodeEncoder2.IsNarrowChar(Code()[i])) {
						BarWidthAdjustment(curX + width);
					}
					code = lOdds[Code()[i]];
					this.AddPattern(code , StringTable.Get(1554882560)); //evenOddCode

					// After the first digit, long bars end and LeftGuardEnd records the current x
					// for later supplement placement.
					if (i == 0 && ExtendedGuards()) {
						LongBars (false);
						Layout ().SetLeftGuardEnd(CurrentX()); //save the supp pos offset	
					}
				}
				else {
					if (BarcodeEncoder2.IsWideChar(Code()[i])) {
						BarWidthAdjustment(curX + width);
					} else if (BarcodeEncoder2.IsNarrowChar(Code()[i])) {
						BarWidthAdjustment(curX - width);
					}
					code = rOdds[Code()[i]];

					// Before the last digit, RightGuardStart is saved and long bars turn on, so
					// the last digit and the end pattern are drawn long.
					if (i == 11 && ExtendedGuards ()) {
						Layout ().SetRightGuardStart(CurrentX()); //save the supp pos final
						LongBars (true);
					}

					this.AddPattern(code , StringTable.Get(1554886720));
				}
				BarWidthAdjustment(curX);

				// The middle guard follows the sixth digit; with extended guards it is drawn long,
				// and its start and end x are saved.
				if (i == 5) {
					if (ExtendedGuards ()) {
						Layout ().SetMiddleGuardStart(CurrentX()); //save the supp pos initial
						LongBars (true);
						this.AddPattern(StringTable.Get(1554886731), StringTable.Get(1554886751)); //Upca.MiddlePattern
						LongBars (false);
						Layout().SetMiddleGuardEnd(CurrentX()); //save the supp curX pos	
					} else {
						this.AddPattern(StringTable.Get(1554886731), StringTable.Get(1554886751)); //Upca.MiddlePattern
					}
				}
			}
			
			//End pattern
			if (ExtendedGuards()) {
				this.AddPattern(StringTable.Get(1554886708) , StringTable.Get(1554886718)); //Upca.StartPattern	
				LongBars (false);
			}
			else {
				this.AddPattern(StringTable.Get(1554886708) , StringTable.Get(1554886718)); //Upca.StartPattern	
			}
			
			// save the last curX position of the symbology
			Layout().SetRightGuardEnd(CurrentX());

			//Barcode text
			if (SupplementMode () != 0) {
				Render (Label ());
			}
			//Barcode text 		
			if (DisplayCode()) {
				// Set the human readable text of the barcode if the text is not null
				if (AddChecksum () && DisplayChecksum()) {
					// Output human readable text if necessary
					this.SetDisplayText(GetChecksum () != null ? Code() + GetChecksum ().ToString() : Code());	
				}
				else {
					this.SetDisplayText(Code());	
				}
			}

			//Supp Code
			if (SupplementMode2 > 0) {
				// Mode 1 builds PDF417 at security level 4; if that throws, the mode drops to 2
				// and MicroPDF417 with compaction mode 4 is built instead, without a catch.
				BarcodeBase suppSymbology = null;
				if (SupplementMode2 == 1) {
					try {
						suppSymbology = new Pdf417Barcode2 ();

						((Pdf417Barcode2)suppSymbology).SecurityLevel = 4;
						suppSymbology.Code(supCode);
						suppSymbology.ModuleWidth(this.ModuleWidth());
						suppSymbology.WideRatio(WideRatio());
						suppSymbology.BuildBarcode();
		
					} catch {
						SupplementMode2 = 2;
					}
				}

				if (SupplementMode2 == 2) {
					suppSymbology = new MicroPdf417Encoder();

					((MicroPdf417Encoder)suppSymbology).compactionMode = 4;
					suppSymbology.Code(supCode);
					suppSymbology.ModuleWidth(this.ModuleWidth());
					suppSymbology.WideRatio(WideRatio());
					suppSymbology.BuildBarcode();							
				}

				if (suppSymbology.Layout().Bars().Count > 0) {
					//correct supp barcode components if any
					BarLayout originalBlock = new BarLayout();
					// The UPC-A bars are moved aside so that the supplement bars come first in the
					// layout.
					originalBlock.Bars().AddRange(Layout().Bars());
					Layout().Bars().Clear();

					SizeD suppBlockDims = suppSymbology.Layout().ComputeBounds();
					// x sets the UPC-A right end one module short of the supplement's right edge;
					// with supplement width 200, RightGuardEnd 150 and ModuleWidth 2, x is 48 and
					// the bars end at 198.
					double x = (suppBlockDims.GetWidth() - Layout().GetRightGuardEnd() - (ModuleWidth()));
					double y = suppBlockDims.GetHeight();

					Layout().Bars().AddRange (suppSymbology.Layout().Bars());

					//Guard bars
					Layout().Bars().Add(new BoundingRect(x, y, ModuleWidth(), (2*ModuleWidth()), true)); //start guard
					Layout().Bars().Add(new BoundingRect(suppBlockDims.GetWidth() - (ModuleWidth() * 2), y, ModuleWidth(), (2*ModuleWidth()), true)); //end guard

					y += ModuleWidth() * 2;
					Layout().Bars().Add(new BoundingRect(x - (ModuleWidth()), y, ModuleWidth(), (2 * ModuleWidth()), true)); //start guard
					Layout().Bars().Add(new BoundingRect(suppBlockDims.GetWidth() - (ModuleWidth()), y, ModuleWidth(), (2 * ModuleWidth()), true)); //end guard

					y += ModuleWidth() * 2;
					Layout().Bars().Add(new BoundingRect(x, y, ModuleWidth(), (2*ModuleWidth()), true)); //start guard
					Layout().Bars().Add(new BoundingRect(suppBlockDims.GetWidth() - (ModuleWidth() * 2), y, ModuleWidth(), (2*ModuleWidth()), true)); //end guard

					y += ModuleWidth() * 2;
	    
					//Supp barcode has extra 2 pixels wide spaces around thus adjust positions of its dims
					int i;
					// Each UPC-A bar is moved by x and y and stored back into the list after its
					// setters run.
					for (i = 0; i < originalBlock.Bars().Count; i++)
					{
						BoundingRect crItem = originalBlock.Bars()[i];
						crItem.SetLeft(crItem.GetLeft() + x);
						crItem.SetTop(crItem.GetTop() + y);
						originalBlock.Bars()[i] = crItem;
					}

					//Add upc-a data to our stack
					Layout().Bars().AddRange(originalBlock.Bars());

					//Adjust positions for the Supp positions. 
					Layout().SetMiddleGuardEnd(Layout().GetMiddleGuardEnd() + x);
					// Every saved guard and supplement x marker gets the same x shift as the bars.
					Layout().SetMiddleGuardStart(Layout().GetMiddleGuardStart() + x);
					Layout().SetLeftGuardEnd(Layout().GetLeftGuardEnd() + x);
					Layout().SetRightGuardEnd(Layout().GetRightGuardEnd() + x);
					Layout().SetRightGuardStart(Layout().GetRightGuardStart() + x);
					Layout().SetSupplementStart(Layout().GetSupplementStart() + x);
					Layout().SetSupplementEnd(Layout().GetSupplementEnd() + x);
				}
			}
		}

		private void setTables () {
			// set up LHS even and odds
			lOdds = new Dictionary<char, string>();
			lOdds.Add('0', StringTable.Get(1554882680)); //c0
			lOdds.Add('1', StringTable.Get(1554882947)); //c1
			lOdds.Add('2', StringTable.Get(1554882966)); //c2
			lOdds.Add('3', StringTable.Get(1554882969)); //c3
			lOdds.Add('4', StringTable.Get(1554882988)); //c4
			lOdds.Add('5', StringTable.Get(1554882999)); //c5
			lOdds.Add('6', StringTable.Get(1554883002)); //c6
			lOdds.Add('7', StringTable.Get(1554887131)); //c7
			lOdds.Add('8', StringTable.Get(1554887150)); //c8
			lOdds.Add('9', StringTable.Get(1554883021)); //c9

			// set up RHS even and odds
			rOdds = new Dictionary<char, string>();
			rOdds.Add('0', StringTable.Get(1554882680)); //c0
			rOdds.Add('1', StringTable.Get(1554882947)); //c1
			rOdds.Add('2', StringTable.Get(1554882966)); //c2
			rOdds.Add('3', StringTable.Get(1554882969)); //c3
			rOdds.Add('4', StringTable.Get(1554882988)); //c4
			rOdds.Add('5', StringTable.Get(1554882999)); //c5
			rOdds.Add('6', StringTable.Get(1554883002)); //c6
			rOdds.Add('7', StringTable.Get(1554887131)); //c7
			rOdds.Add('8', StringTable.Get(1554887150)); //c8
			rOdds.Add('9', StringTable.Get(1554883021)); //c9
		}

		/// <summary>
		/// Reports a supplement only when mode 1 or 2 survived BuildBarcode.
		/// </summary>
		public override bool HasSupplement () {
			return SupplementMode2 > 0;
		}
	}
}
