/*
 * Builds a UPC-E symbol. BuildBarcode splits off an optional '|' supplement and accepts a main
 * code of 6, 11 or 12 digits. RenderUpcE derives a 12-digit form and picks six digits from it. It
 * takes a parity string from the check digit and number system, and draws each digit with the
 * pattern that parity selects, between start and end guards. The static ExpandUpcE turns six
 * digits into the 12-digit form and is also used by UpcABarcode. Supplement handling matches
 * UpcABarcode: a PDF417 or MicroPDF417 block goes first, and the UPC-E bars are shifted below it.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;
using System.Globalization;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Neodynamic.Silverlight {
	//Common UpcE Encoder
	sealed class UpcEBarcode : BarcodeEncoder2 {

		/// <summary>
		/// Ten parity strings each, indexed by check digit 0–9: parityA is used for System0 and
		/// parityB for any other number system.
		/// </summary>
		string[] parityA;
		string[] parityB;
		/// <summary>
		/// lOdds holds one set of digit patterns, chosen by parity 'E'; rOdds uses the same entries
		/// as UpcABarcode's tables.
		/// </summary>
		Dictionary<char, string> lOdds;
		Dictionary<char, string> rOdds;
		string upceCode;
		UpcE encoding;

		/// <summary>
		/// Set from outside this class; BuildBarcode forces it to 0 when there is no valid
		/// supplement. A value of 1 tries PDF417 and 2 uses MicroPDF417.
		/// </summary>
		internal Int16 SupplementMode3;
		string supCode = string.Empty;

		public UpcEBarcode () {
			setTables ();
			// Without a call to NumberSystem, parityA and the leading '0' from ExpandUpcE are
			// used.
			encoding = UpcE.System0;
		}

		//UPCE constants
		private static string UpcERegEx = StringTable.Get(1554886812);

		public UpcE NumberSystem ()
		{
		    return encoding;
		}
		
		public void NumberSystem (UpcE enc)
		{
		    encoding = enc;
		}

		internal override void BuildBarcode () {
			if (Code() == null || Code().Length == 0) {
				throw new ArgumentException(StringTable.Get(1554885917));
			}

			// Text after the first '|' is the supplement; Code keeps only the main part from here
			// on.
			string[] tmpCode = Code().Split('|');
			Code(tmpCode[0]);
			supCode = tmpCode.Length > 1 ? tmpCode[1] : string.Empty;

			if (BarcodeBase.IsMatch (Code(), UpcERegEx)) {
				if (Code().Length != 6 && (Code().Length < 11 || Code().Length > 12)) {
					throw new ArgumentException(StringTable.Get(1554886819));
				}

				// Eleven digits get a computed check digit in RenderUpcE; twelve must already
				// carry a matching one.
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
					SupplementMode3 = 0;
				}
			}
			else
			{
				SupplementMode3 = 0;
			}
			base.BuildBarcode ();

			RenderUpcE ();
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

		protected void RenderUpcE () {
			// As in UpcABarcode, wide or narrow digits shift BarWidthAdjustment by a thirteenth of
			// a module from curX and are reset after each digit.
			double width = ModuleWidth() / 13d;
			double curX = BarWidthAdjustment();
				string pCode, suppCode;

				int checkDigit = 0;

				//we add or use check digit when necessary to get parity string
				if (Code().Length == 11) {
					// Eleven digits: the computed check digit is appended, making pCode 12 digits
					// long.
					checkDigit = BarcodeEncoder2.ComputeCheckDigit(Code());
				    pCode = Code() + checkDigit.ToString(CultureInfo.InvariantCulture);
				} else if (Code().Length == 6) {
					// For any number system other than System0, the leading digit becomes '1': "1"
					// plus characters 1–10 makes 11 digits, and a fresh check digit is appended to
					// make 12.
					pCode = ExpandUpcE(Code());
					if (encoding != UpcE.System0) {
						pCode = "1" + pCode.Substring(1, 10);
						pCode = pCode + BarcodeEncoder2.ComputeCheckDigit(pCode).ToString(CultureInfo.InvariantCulture);
					}
				    // The check digit sits at index 11 and later selects the parity string.
				    char checkDig = pCode[11];
				    checkDigit = int.Parse(checkDig.ToString());
				} else {
				    // A 12-digit code is used as given, its check digit already validated in
				    // BuildBarcode.
				    pCode = Code();
				    char checkDig = pCode[11];
				    checkDigit = int.Parse(checkDig.ToString());
				}

				upceCode = string.Empty;
				// The six encoded digits are chosen by testing characters 3–5, then 4–5, then 5 of
				// pCode against stored values. Each match overwrites upceCode, so the last test
				// that passes decides.
				suppCode = pCode.Substring(3, 3);
				if (suppCode == StringTable.Get(1554886557) || suppCode == StringTable.Get(1554886461) || suppCode == StringTable.Get(1554885853)) {
				    // This form takes characters 1–2, 8–10 and then 3.
				    upceCode = pCode.Substring(1,2) + pCode.Substring(8, 3) + pCode[3].ToString(CultureInfo.InvariantCulture);
				}
				if (suppCode == StringTable.Get(1554885757) || suppCode == StringTable.Get(1554899548) || suppCode == StringTable.Get(1554899558) || suppCode == StringTable.Get(1554899560) || suppCode == StringTable.Get(1554899570) || suppCode == StringTable.Get(1554899844) || suppCode == StringTable.Get(1554899854)) {
				    // This form takes characters 1–3 and 9–10, plus a stored suffix.
				    upceCode = pCode.Substring(1, 3) + pCode.Substring(9, 2) + StringTable.Get(1554885343);
				}
				suppCode = pCode.Substring(4,2);
				if (suppCode == StringTable.Get(1554878128) || suppCode == StringTable.Get(1554899856) || suppCode == StringTable.Get(1554879767) || suppCode == StringTable.Get(1554899865) || suppCode == StringTable.Get(1554899874) || suppCode == StringTable.Get(1554899883) || suppCode == StringTable.Get(1554899900) || suppCode == StringTable.Get(1554899909) || suppCode == StringTable.Get(1554878127)) {
				    // This form takes characters 1–4 and 10, plus a stored suffix.
				    upceCode = pCode.Substring(1, 4) + pCode[10].ToString(CultureInfo.InvariantCulture) + StringTable.Get(1554889410);
				}
				suppCode = pCode[5].ToString(CultureInfo.InvariantCulture);
				if (suppCode != StringTable.Get(1554889394)) {
				    // When character 5 differs from the stored value, characters 1–5 and 10 are
				    // used.
				    upceCode = pCode.Substring(1, 5) + pCode[10].ToString(CultureInfo.InvariantCulture);
				}
				//Barcode text
				this.SetDisplayText(pCode[0] + upceCode + pCode[11]);

				//Start pattern
				if (ExtendedGuards()) {
					// With extended guards, only the start pattern is long, and LeftGuardEnd saves
					// the x where the digits begin.
					LongBars (true);
					this.AddPattern(StringTable.Get(1554886708) , StringTable.Get(1554886718)); //Upce.StartPattern
					LongBars (false);
					Layout().SetLeftGuardEnd(CurrentX()); //save the supp pos initial	
				}
				else {
					this.AddPattern(StringTable.Get(1554886708) , StringTable.Get(1554886718)); //Upce.StartPattern	
				}

				string par = string.Empty;
				
				// The parity string is picked by number system and check digit; for a check digit
				// of 7, parityA[7] or parityB[7] is used.
				if (encoding == UpcE.System0) {
					par = parityA[checkDigit];
				} else {
					par = parityB[checkDigit];
				}	
				
				string code = string.Empty;
				
				for (int i = 0; i < upceCode.Length; i++)
				{
					// An 'E' at position i draws that digit from lOdds and widens wide digits; any
					// other letter uses rOdds with the opposite shift.
					if (par[i] == 'E') {
						if (BarcodeEncoder2.IsWideChar(upceCode[i])) {
							BarWidthAdjustment(curX + width);
						} else if (BarcodeEncoder2.IsNarrowChar(upceCode[i])) {
							BarWidthAdjustment(curX - width);
						}
						code = lOdds[upceCode[i]];
					}
					else {
						if (BarcodeEncoder2.IsWideChar(upceCode[i])) {
							BarWidthAdjustment(curX - width);
						} else if (BarcodeEncoder2.IsNarrowChar(upceCode[i])) {
							BarWidthAdjustment(curX + width);
						}
						code = rOdds[upceCode[i]];
					}
					this.AddPattern(code , StringTable.Get(1554882560)); //Upce.EvenOddCode
					BarWidthAdjustment(curX);
				}
			
				//End pattern
				if (ExtendedGuards()) {
					// RightGuardStart is saved before the long end pattern so that the supplement
					// can be aligned to where the digits stop.
					Layout().SetRightGuardStart(CurrentX()); // save the supp pos final
					LongBars (true);
					this.AddPattern(StringTable.Get(1554899918) , StringTable.Get(1554882803)); //Upce.EndPattern
					LongBars (false);
				}
				else {
					this.AddPattern(StringTable.Get(1554899918) , StringTable.Get(1554882803)); //Upce.EndPattern
				}
			
				// save the last curX position of the symbology
				Layout().SetRightGuardEnd(CurrentX());

				//Barcode text
				if (SupplementMode () != 0) {
					Render (Label ());
				}

				//Supp Code
				if (SupplementMode3 > 0) {
					BarcodeBase suppSymbology = null;
					// Mode 1 tries PDF417 at security level 2; any exception drops the mode to 2,
					// which builds MicroPDF417 with compaction mode 2.
					if (SupplementMode3 == 1) {
						try {
							suppSymbology = new Pdf417Barcode2();
						    
							((Pdf417Barcode2)suppSymbology).SecurityLevel = 2;
							suppSymbology.Code(supCode);
							suppSymbology.ModuleWidth(this.ModuleWidth());
							suppSymbology.WideRatio(WideRatio());
							suppSymbology.BuildBarcode();
			
						} catch {
							SupplementMode3 = 2;
						}
					}

					if (SupplementMode3 == 2) {
						suppSymbology = new MicroPdf417Encoder();

						((MicroPdf417Encoder)suppSymbology).compactionMode = 2;
						suppSymbology.Code(supCode);
						suppSymbology.ModuleWidth(this.ModuleWidth());
						suppSymbology.WideRatio(WideRatio());
						suppSymbology.BuildBarcode();
					}

					if (suppSymbology.Layout().Bars().Count > 0) {

						//correct supp barcode components if any
						BarLayout originalBlock = new BarLayout();
						// The UPC-E bars are set aside so that the supplement bars are added
						// first.
						originalBlock.Bars().AddRange(Layout().Bars());
						Layout().Bars().Clear();

						SizeD suppBlockDims = suppSymbology.Layout().ComputeBounds();
						// x places the UPC-E right end one module inside the supplement's right
						// edge, and y starts at the supplement's height.
						double x = suppBlockDims.GetWidth() - Layout().GetRightGuardEnd() - ModuleWidth();
						double y = suppBlockDims.GetHeight();

						Layout ().Bars ().AddRange (suppSymbology.Layout().Bars());
						// Three rows of guard pairs, each two modules tall, with the middle row
						// one module further out, move y down six modules in total.
						Layout().Bars().Add(new BoundingRect(x, y, ModuleWidth(), (2 * ModuleWidth()), true)); //start guard
						
						Layout().Bars().Add(new BoundingRect(suppBlockDims.GetWidth() - (ModuleWidth() * 2), y, ModuleWidth(), (2 * ModuleWidth()), true)); //end guard
						y += ModuleWidth() * 2;
						
						Layout().Bars().Add(new BoundingRect(x - (ModuleWidth()), y, ModuleWidth(), (2 * ModuleWidth()), true)); //start guard
						
						Layout().Bars().Add(new BoundingRect(suppBlockDims.GetWidth() - (ModuleWidth()), y, ModuleWidth(), (2 * ModuleWidth()), true)); //end guard
						y += ModuleWidth() * 2;
						
						Layout().Bars().Add(new BoundingRect(x, y, ModuleWidth(), (2 * ModuleWidth()), true)); //start guard
						
						Layout().Bars().Add(new BoundingRect(suppBlockDims.GetWidth() - (ModuleWidth() * 2), y, ModuleWidth(), (2 * ModuleWidth()), true)); //end guard
						y += ModuleWidth() * 2;

						//Supp barcode has extra spaces around thus adjust positions of its dims
						int i;
						// Each UPC-E bar is moved by x and y and written back into the list before
						// the whole block is appended.
						for (i = 0; i < originalBlock.Bars().Count; i++)
						{
						    BoundingRect crItem = originalBlock.Bars()[i];
						    crItem.SetLeft(crItem.GetLeft() + x);
						    crItem.SetTop(crItem.GetTop() + y);
						    originalBlock.Bars()[i] = crItem;
					    }

					    //Add upc-e data to our stack
					    Layout().Bars().AddRange(originalBlock.Bars());

					    //Adjust positions for the Supp positions. 
					    Layout().SetMiddleGuardEnd(Layout().GetMiddleGuardEnd() + x);
					    // All saved guard and supplement x markers are shifted by x to stay
					    // aligned with the moved bars.
					    Layout().SetMiddleGuardStart(Layout().GetMiddleGuardStart() + x);
					    Layout().SetLeftGuardEnd(Layout().GetLeftGuardEnd() + x);
					    Layout().SetRightGuardEnd(Layout().GetRightGuardEnd() + x);
					    Layout().SetRightGuardStart(Layout().GetRightGuardStart() + x);
					    Layout().SetSupplementStart(Layout().GetSupplementStart() + x);
					    Layout().SetSupplementEnd(Layout().GetSupplementEnd() + x);
					}
				}
		}

		/// <summary>
		/// Fills the parity arrays and the two digit tables once per instance; RenderUpcE indexes
		/// them by check digit and by digit character.
		/// </summary>
		private void setTables () {
			// set up parity strings
			parityA = new string[10] {
				StringTable.Get(1554899923) , //System0P0
				StringTable.Get(1554899936) , //System0P1
				StringTable.Get(1554899957) , //System0P2
				StringTable.Get(1554899962) , //System0P3
				StringTable.Get(1554899727) , //System0P4
				StringTable.Get(1554899740) , //System0P5
				StringTable.Get(1554899745) , //System0P6
				StringTable.Get(1554899766) , //System0P7
				StringTable.Get(1554899771) , //System0P8
				StringTable.Get(1554899784) //System0P9
			};
			parityB = new string[10] {
				StringTable.Get(1554899805) , //System1P0
				StringTable.Get(1554899810) , //System1P1
				StringTable.Get(1554899831) , //System1P2
				StringTable.Get(1554899076) , //System1P3
				StringTable.Get(1554899081) , //System1P4
				StringTable.Get(1554899102) , //System1P5
				StringTable.Get(1554899107) , //System1P6
				StringTable.Get(1554899120) , //System1P7
				StringTable.Get(1554899141) , //System1P8
				StringTable.Get(1554899146) //System1P9
			};
			// set up parity even and odds
			lOdds = new Dictionary<char, string>();
			lOdds.Add('0', StringTable.Get(1554887153)); //c0
			lOdds.Add('1', StringTable.Get(1554886916)); //c1
			lOdds.Add('2', StringTable.Get(1554886927)); //c2
			lOdds.Add('3', StringTable.Get(1554886930)); //c3
			lOdds.Add('4', StringTable.Get(1554886949)); //c4
			lOdds.Add('5', StringTable.Get(1554886952)); //c5
			lOdds.Add('6', StringTable.Get(1554886963)); //c6
			lOdds.Add('7', StringTable.Get(1554886982)); //c7
			lOdds.Add('8', StringTable.Get(1554886985)); //c8
			lOdds.Add('9', StringTable.Get(1554887004)); //c9
			
			// set up parity even and odds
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
		/// Builds the 12-digit form from six digits, choosing the rule from the sixth digit: 0–2,
		/// 3, 4, or anything else.
		/// </summary>
		internal static string ExpandUpcE (string value) {

			string checkStr = StringTable.Get(1554889394);
			string A = null;

			// Input validation.
			if (value != null && Regex.IsMatch(value, UpcERegEx)) {

				//5 or 6 digit business method
				if (value.Length == 6) {
					// Input of exactly six characters is used as is; longer matching input uses
					// characters 1–6, dropping the leading number system digit.
					A = value;
				} else if (value.Length > 6) {
					A = value.Substring(1, 6);
				} 
			}
			
			if (A == null) {
				// Input that is null, does not match the pattern, or is shorter than six gets a
				// fallback made by left-padding a stored value with '0' to six characters.
				A = StringTable.Get(1554889394).PadLeft(6, '0');
			}

			// Every branch starts the result with this stored prefix and ends it with a check
			// digit computed over everything before it.
			checkStr = StringTable.Get(1554889394);

			// To enlarge the manufacturer’s number by appending zeroes. If 
			// the 6th digit is 0, 1 or 2 add a 0 after the fifth character 
			// of the entire barcode, followed by "XX000". 
			if (A[5] == '0' || A[5] == '1' || A[5] == '2') 
			{
				// Last digit 0, 1 or 2: characters 0–1, the last digit, a stored filler, then
				// characters 2–4.
				checkStr = checkStr + A.Substring(0, 2) + A[5] + StringTable.Get(1554877964) + A.Substring(2, 3);

				// Calculate the check digit.
				checkStr = checkStr + BarcodeEncoder2.ComputeCheckDigit(checkStr).ToString();
			} 
			// 3: Add a 0 after the 6th digit of the entire barcode 
			// followed by "00xx"
			else if (A[5] == '3') 
			{
				// Last digit 3: characters 0–2, a stored filler, then characters 3–4.
				checkStr = checkStr + A.Substring(0, 3) + StringTable.Get(1554885528) + A.Substring(3, 2);

				// Calculate the check digit.
				checkStr = checkStr + BarcodeEncoder2.ComputeCheckDigit(checkStr).ToString();
			}
			// 4: Add a 0 after the 7th digit of the entire barcode 
			// followed by "0000x".
			else if (A[5] == '4') 
			{
				// Last digit 4: characters 0–3, a stored filler, then character 4.
				checkStr = checkStr + A.Substring(0, 4) + StringTable.Get(1554885528) + A[4];

				// Calculate the check digit.
				checkStr = checkStr + BarcodeEncoder2.ComputeCheckDigit(checkStr).ToString();
			}
			// To enlarge the product number, insert the 7th digit after 
			// the 6th digit of the entire barcode followed by "0000x"
			else 
			{
				// Any other last digit: characters 0–4, a stored filler, then the last digit
				// itself.
				checkStr = checkStr + A.Substring(0, 5) + StringTable.Get(1554877964) + A[5];

				// Calculate the check digit.
				checkStr = checkStr + BarcodeEncoder2.ComputeCheckDigit(checkStr).ToString();
			}

			// RenderUpcE and UpcABarcode read up to index 11 of this result.
			return checkStr;
		}

		/// <summary>
		/// Reports a supplement only when mode 1 or 2 remains after BuildBarcode.
		/// </summary>
		public override bool HasSupplement () {
			return SupplementMode3 > 0;
		}
	}
}
