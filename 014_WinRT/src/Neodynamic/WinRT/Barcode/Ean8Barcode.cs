/*
 * Builds an EAN-8 bar layout from content of seven or eight digits, optionally followed by '|' and
 * addon text. Build checks and splits the content, stores the addon text and may reset
 * encodingMode, runs the base build, and then calls DrawBars, so both fields are set before
 * drawing starts. DrawBars completes the check digit and places guard patterns around two groups
 * of four digit patterns taken from the tables the constructor fills. It also records cursor
 * positions in the bar layout and sets the caption. When an addon mode is active, it builds a
 * second symbol, places that first and shifts the main bars below it.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Neodynamic.WinRT.Barcode
{
	/// <summary>
	/// EAN-8 class implementation
	/// </summary>
	internal sealed class Ean8Barcode : Ean13Encoder
	{
		/// <summary>
		/// Per-digit bar patterns keyed by digit character and filled by InitializePatterns; a
		/// character with no entry makes the DrawBars lookup throw KeyNotFoundException.
		/// </summary>
		private Dictionary<char, string> leftPatterns;
		private Dictionary<char, string> rightPatterns;
		/// <summary>
		/// Addon mode read by DrawBars: 1 tries a SequenceGenerator addon, 2 a MicroPdf417Encoder
		/// addon, and 0 or less draws none; Build forces it to 0 when there is no usable addon
		/// text.
		/// </summary>
		internal short encodingMode;
		/// <summary>
		/// Text after the first '|' in the content, set by Build and encoded by DrawBars as the
		/// addon.
		/// </summary>
		private string addonText = string.Empty;

		public Ean8Barcode()
		{
			InitializePatterns();
		}

		/// <summary>
		/// Regex pattern the main code must match before its length is checked.
		/// </summary>
		private static string DigitsPattern = ResourceStrings.GetString(1721521519);
			/// <summary>
			/// Verify code string and set code bars
			/// </summary>
		internal override void Build()
		{
			// Null or empty content is rejected before the split.
			if (Content() == null || Content().Length == 0)
			{
				throw new ArgumentException(ResourceStrings.GetString(1721518272));
			}
			// parse CodeString
			string[] arrCode = Content().Split('|');
			// Only the text before the first '|' stays as the code, and any third or later segment
			// is dropped; for example "1234567|12" leaves the code "1234567" and the addon "12".
			Content(arrCode[0]);
			addonText = arrCode.Length > 1 ? arrCode[1] : string.Empty;
			// EAN-8 codes could be numeric only with following lengths
			if (BarcodeBase.IsMatch(Content(), DigitsPattern))
			{
				// check lengths
				if (Content().Length < 7 || Content().Length > 8)
				{
					throw new ArgumentException(ResourceStrings.GetString(1721521436));
				}
				else
				{
					// Seven digits means no check digit was given, so the flag is set and DrawBars
					// appends the computed digit later; eight digits are checked here instead.
					if (Content().Length == 7)
					{
						Inverted(true);
					}
					// the eigth digit is the check digit, verify it
					else if (!Caption(Content()))
					{
						throw new ArgumentException(ResourceStrings.GetString(1721518253));
					}
                }
			}
			else
			{
				// Content that does not match gets the same message as a wrong check digit.
				throw new ArgumentException(ResourceStrings.GetString(1721518253));
			}

			// verify addon code string
			if (addonText.Length > 0) 
			{
                // An addon outside Code128Barcode's charset is dropped by setting the mode to 0,
                // with no error; a valid addon keeps whatever mode was set before Build.
                if (!Code128Barcode.CheckCharset(addonText))
                {
                    encodingMode = 0;
                }
			}
			else
            {
                encodingMode = 0;
            }

			// The base build runs first, and DrawBars then lays out this symbol's bars.
			base.Build();

		    DrawBars();
		}

		/// <summary>
		/// Verify the checksum digit of an 8-digit code
		/// </summary>
		/// <param name="code"></param>
		/// <returns></returns>
		public new bool Caption(string code)
		{
			//a check digit was included in the string
			if (code.Length == 8) 
			{
				// The check digit is computed over the first seven digits, and only its first
				// character is compared with the eighth.
				char checkDigit = Ean13Encoder.CalculateCheckDigit(code.Substring(0, 7)).ToString()[0];

				//check if supplied check digit matches computed one
				return (checkDigit == code[7]);

			}//end-if
			else
			{
				throw new ArgumentException(ResourceStrings.GetString(1721527128));
			}
		}


        		/// <summary>
		/// Calculate the EAN-8 code and create the necessary bars
		/// </summary>
		protected void DrawBars()
		{
			//calc each bar width
			double dblUnitWidth = NarrowWidth() / 13d;

			// Original margin, restored after each digit so that a shift applies only to that
			// digit's pattern.
			double dblX = Margin();

			//append the computed check digit when only 7 digits were given
			if (Content().Length == 7)
			{
				// From here the code has eight digits, which the loop below indexes 0 to 7.
				Content(Content() + Ean13Encoder.CalculateCheckDigit(Content()).ToString());
			}

			// Guard patterns use tall bars when Centered() is true, and the flag is reset right
			// after so that digit bars stay normal.
			if (Centered()) {
				UseTallBars(true);
				AppendPattern(ResourceStrings.GetString(1721521559), ResourceStrings.GetString(1721521537));
				UseTallBars(false);
			}
			else
			{
				AppendPattern(ResourceStrings.GetString(1721521559), ResourceStrings.GetString(1721521537));
			}

			// The cursor after the start guard is stored as MaxX; MaxY, CenterX, CenterY and
			// Offset below record the cursor at later points of the layout in the same way.
			GetBars().MaxX(Cursor());

			//EAN-8 consists of 2 sides: left and right
			string strSideData = string.Empty;

			for (int j = 0; j <= 7; j++) 
			{
				//check if in left group or right group
				if (j <= 3) {

					// Left-side digits flagged by AppendControl are drawn one step left and those
					// flagged by IsLowered one step right; the right-side branch uses the opposite
					// shifts.
					if (Ean13Encoder.AppendControl(Content()[j]))
					{
						Margin(dblX - dblUnitWidth);
					}
					else if (Ean13Encoder.IsLowered(Content()[j]))
					{
						Margin(dblX + dblUnitWidth);
					}

					// The left and right tables hold the same resource entries, so the two sides
					// differ only by the second argument passed to AppendPattern.
					strSideData = leftPatterns[Content()[j]];

                    
					AppendPattern(strSideData, ResourceStrings.GetString(1721517533));
				}//end-if
				else
				{
					if (Ean13Encoder.AppendControl(Content()[j]))
					{
						Margin(dblX + dblUnitWidth);
					}
					else if (Ean13Encoder.IsLowered(Content()[j]))
					{
						Margin(dblX - dblUnitWidth);
					}

					strSideData = rightPatterns[Content()[j]];

					AppendPattern(strSideData, ResourceStrings.GetString(1721521595));
				}

				Margin(dblX);

				// The center guard comes after the fourth digit, between the two halves.
				if (j == 3) {

					/* 
					 *  CENTER GROUP 
					 */

					GetBars().MaxY(Cursor());
					if (Centered()) {
						UseTallBars(true);
						AppendPattern(ResourceStrings.GetString(1721521588), ResourceStrings.GetString(1721521568));
						UseTallBars(false);
					}
					else
					{
						AppendPattern(ResourceStrings.GetString(1721521588), ResourceStrings.GetString(1721521568));
					}

					GetBars().CenterX(Cursor());
                }//end-if
                
			}//end-for


			GetBars().CenterY(Cursor());
			if (Centered()) {
				UseTallBars(true);
				AppendPattern(ResourceStrings.GetString(1721521559), ResourceStrings.GetString(1721521537));
				UseTallBars(false);
			}
			else
			{
				AppendPattern(ResourceStrings.GetString(1721521559), ResourceStrings.GetString(1721521537));
			}

			GetBars().Offset(Cursor());
            
			if (Caption() != 0) {
			    EncodeDigits(SupplementText());
			}
            
			if (ShowGuard())
			{
				if (Inverted() && ShowDigits())
                {
					((BarcodeBase)this).Caption((Tag() != null) ? Content() + Tag().ToString() : Content());
				}
                else
                {
					((BarcodeBase)this).Caption(Content());
				}
			}

			// Mode 1 tries a SequenceGenerator at stage 3, and if its build throws it falls back
			// to mode 2, a three-column MicroPdf417Encoder.
			if (this.encodingMode > 0)
			{
				BarcodeBase addon = null;
				if (this.encodingMode == 1)
				{
					try
					{
						addon = new SequenceGenerator();
						((SequenceGenerator)addon).CurrentStage = 3;
						addon.Content(this.addonText);
						addon.NarrowWidth(NarrowWidth());
						addon.WideRatio(WideRatio());
						addon.Build();
					}
					catch
					{
						encodingMode = 2;
					}
				}
				if (this.encodingMode == 2) {
					addon = new MicroPdf417Encoder();
					((MicroPdf417Encoder)addon).Columns = 3;
					addon.Content(this.addonText);
					addon.NarrowWidth(NarrowWidth());
					addon.WideRatio(WideRatio());
					addon.Build();
				}

				//the addon will be drawn now
				if (addon.GetBars().GetBars().Count > 0) {
					// The main bars are copied aside and the list is cleared, so the addon bars
					// come first, followed by the main bars shifted into place.
					BarLayout clone = new BarLayout();
					clone.GetBars().AddRange(GetBars().GetBars());
					
					GetBars().GetBars().Clear();
					
					BarcodeBounds lsSize = addon.GetBars().GetBounds();

					// Horizontal shift for the main symbol and the starting height below the
					// addon; for example, an addon 40 wide and 10 high with Offset 30 and
					// NarrowWidth 1 gives x = 9 and y = 10.
					double x = lsSize.Width() - GetBars().Offset() - NarrowWidth();
					double y = lsSize.Height();

					GetBars().GetBars().AddRange(addon.GetBars().GetBars());

					// Three rows of two small bars, each NarrowWidth wide and twice that high, go
					// between the addon and the main symbol, one near x and one near the addon's
					// right edge; in the example the rows sit at y 10, 12 and 14.
					GetBars().GetBars().Add(new ElementBounds(x, y, NarrowWidth(), 2 * NarrowWidth(), true));
					GetBars().GetBars().Add(new ElementBounds(lsSize.Width() - (NarrowWidth() * 2), y, NarrowWidth(), 2 * NarrowWidth(), true));

					y += (NarrowWidth() * 2);

					GetBars().GetBars().Add(new ElementBounds(x-NarrowWidth(), y, NarrowWidth(), 2 * NarrowWidth(), true));
					GetBars().GetBars().Add(new ElementBounds(lsSize.Width() - NarrowWidth(), y, NarrowWidth(), 2 * NarrowWidth(), true));

					y += (NarrowWidth() * 2);

					GetBars().GetBars().Add(new ElementBounds(x, y, NarrowWidth(), 2 * NarrowWidth(), true));
					GetBars().GetBars().Add(new ElementBounds(lsSize.Width()- (NarrowWidth()*2), y, NarrowWidth(), 2 * NarrowWidth(), true));

					y += (NarrowWidth() * 2);

					// Each main bar moves by (x, y), where y is now the addon height plus six
					// narrow widths, which is 9 and 16 in the example; the element is written back
					// into the list so the change is kept whether ElementBounds is a value or a
					// reference type.
					for (int i = 0; i < clone.GetBars().Count; i++) {
						ElementBounds r = clone.GetBars()[i];
						r.Left(r.Left() + x);
						r.Top(r.Top() + y);
						clone.GetBars()[i] = r;
					}
                        
					GetBars().GetBars().AddRange(clone.GetBars());
					

					// The stored layout positions move by x as well.
					GetBars().CenterX(GetBars().CenterX() + x);
					GetBars().MaxY(GetBars().MaxY() + x);
					GetBars().MaxX(GetBars().MaxX() + x);
					GetBars().Offset(GetBars().Offset() + x);
					GetBars().CenterY(GetBars().CenterY() + x);
					GetBars().MinY(GetBars().MinY() + x);
					GetBars().MinX(GetBars().MinX() + x);

				}//end-if
				
			}//end-if

		}


		//internal barcode implementation of EAN-8
		private void InitializePatterns()
		{
			//left group
			leftPatterns = new Dictionary<char, string>();
			// Left-side entries, one per digit.
			leftPatterns.Add('0', ResourceStrings.GetString(1721517477));
			leftPatterns.Add('1', ResourceStrings.GetString(1721517150));
			leftPatterns.Add('2', ResourceStrings.GetString(1721517131));
			leftPatterns.Add('3', ResourceStrings.GetString(1721517124));
			leftPatterns.Add('4', ResourceStrings.GetString(1721517169));
			leftPatterns.Add('5', ResourceStrings.GetString(1721517162));
			leftPatterns.Add('6', ResourceStrings.GetString(1721517159));
			leftPatterns.Add('7', ResourceStrings.GetString(1721521188));
			leftPatterns.Add('8', ResourceStrings.GetString(1721521361));
			leftPatterns.Add('9', ResourceStrings.GetString(1721517072));

			//right group
			rightPatterns = new Dictionary<char, string>();
			rightPatterns.Add('0', ResourceStrings.GetString(1721517477));
			rightPatterns.Add('1', ResourceStrings.GetString(1721517150));
			rightPatterns.Add('2', ResourceStrings.GetString(1721517131));
			rightPatterns.Add('3', ResourceStrings.GetString(1721517124));
			rightPatterns.Add('4', ResourceStrings.GetString(1721517169));
			rightPatterns.Add('5', ResourceStrings.GetString(1721517162));
			rightPatterns.Add('6', ResourceStrings.GetString(1721517159));
			rightPatterns.Add('7', ResourceStrings.GetString(1721521188));
			rightPatterns.Add('8', ResourceStrings.GetString(1721521361));
			rightPatterns.Add('9', ResourceStrings.GetString(1721517072));
		}

		/// <summary>
		/// True if an addon is included
		/// </summary>
		public override bool HasChecksum()
		{
			// Returns true whenever an addon mode is active.
			return encodingMode > 0;
		}

	}
}
