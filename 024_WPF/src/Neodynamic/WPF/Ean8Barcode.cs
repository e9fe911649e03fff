/*
 * Checks a seven- or eight-digit value and lays it out as bar patterns, with an optional component
 * symbol stacked above it. ResetElements splits the value at '|' into the code and the component
 * data and checks both. It then runs base.ResetElements and DrawBars in that order. DrawBars
 * appends the check digit to seven-digit input and adds guard and digit patterns from the two
 * tables built in the constructor, recording guard positions in the element layout. When
 * ComponentMode is above 0, DrawBars builds the component with another encoder, places it first
 * and moves the linear bars under it; ResetElements resets ComponentMode to 0 without component
 * data, and DrawBars may change it from 1 to 2.
 */
using System;
using System.Resources;
using System.Collections;
using System.Globalization;

namespace Neodynamic.WPF
{
	internal sealed class Ean8Barcode : SupplementRenderer
	{
		/// <summary>
		/// ResetElements passes this pattern to BarcodeSymbology.MatchesPattern; text that fails it
		/// is rejected with error 11000 before any length check.
		/// </summary>
		private static String EncodingPattern = StringTable.GetCachedString(-809532967);

		/// <summary>
		/// Digit-to-pattern tables built once in the constructor; DrawBars uses mDCharSet for text
		/// positions 0 to 3 and mTCharSet for positions 4 to 7.
		/// </summary>
		protected Hashtable mDCharSet;
		protected Hashtable mTCharSet;
		/// <summary>
		/// 0 means no component; DrawBars treats 1 as Pdf417Encoder2 with a MicroPdf417Encoder
		/// fallback and 2 as MicroPdf417Encoder directly.
		/// </summary>
		internal Int16 ComponentMode = 0;
		/// <summary>
		/// Text after the first '|' of the supplied value; empty when there is none.
		/// </summary>
		private string mCodeFlagData = String.Empty;

		public Ean8Barcode()
		{
			SetupEncodingTable();
		}

		/// <summary>
		/// Every validation failure throws before base.ResetElements, so nothing is drawn for
		/// rejected input; DrawBars runs only after the base step.
		/// </summary>
		internal override void ResetElements()
		{
			if (GetText() == null || GetText().Length == 0)
			{
				throw new BarcodeException(10000);
			}

			//Split the value in segments.
			//The segments delimiter is '|'
			//break the value supplied format ([code]|[flag data])
			String[] raw = GetText().Split(new char[] { '|' });

			// Only the code part is kept as the text, so the checks below and DrawBars never see
			// the '|' segment: "1234567|ABC" gives text "1234567" and component data "ABC", and
			// anything after a second '|' is dropped.
			base.SetText(raw[0]);

			//get the flag data (component data)
			mCodeFlagData = (raw.Length > 1) ? raw[1] : String.Empty;

			if (BarcodeSymbology.MatchesPattern(GetText(), EncodingPattern))
			{
				if (GetText().Length < 7 || GetText().Length > 8)
				{
					throw new BarcodeException(11000);
				}

				// Seven digits are accepted without a check digit, which DrawBars appends later;
				// eight digits must already carry a correct one.
				if (GetText().Length == 7)
				{
					SetInverted(true);
				}
				else
				{
					if (IsValidChecksum(GetText()) == false)
					{
						throw new BarcodeException(11000);
					}
				}
			}
			else
			{
				throw new BarcodeException(11000);
			}

			//validate that the component data is valid
			if (mCodeFlagData.Length > 0)
			{
				// The Inverted state, set above for seven-digit input, decides which check the
				// component data gets.
				if (Inverted())
				{
					Gs1Barcode128.ValidateApplicationIdentifiers(mCodeFlagData);
				}
				else if (!Gs1Barcode128.IsValidCharacters(mCodeFlagData))
				{
					throw new BarcodeException(11001);
				}
			}
			else
			{
				ComponentMode = 0;
			}

			//if all is ok, so
			//run the base ResetElements()
			base.ResetElements();

			//and calculate...
			DrawBars();

		}//ResetElements

		/// <summary>
		/// Recomputes the check digit over the first seven characters and compares its one
		/// character with the eighth; any length other than 8 throws 11000. char.Parse needs
		/// ComputeCheckDigit to return 0 to 9, since a two-digit result would make it throw.
		/// </summary>
		public bool IsValidChecksum(String _code)
		{
			if (_code.Length == 8)
			{
				int sum = SupplementRenderer.ComputeCheckDigit(_code.Substring(0, 7));

				return (char.Parse(sum.ToString(CultureInfo.InvariantCulture))
					== _code[7]);
			}
			else
			{
				throw new BarcodeException(11000);
			}
		}

		/// <summary>
		/// Adds start guard, four left digits, middle guard, four right digits and end guard in
		/// that order, storing the current x position in the layout after each stage, then adds any
		/// supplement, caption and component.
		/// </summary>
		protected void DrawBars()
		{
			int icd = 0;
			BarcodeSymbology clsBarCode;
			double x;
			double y;
			int iRow;
			BarcodeLayout abarcodes;
			int j;

			// Bar gap correction for alternate parity, one thirteenth of the module width: a
			// module of 0.26 moves the gap by 0.02.
			double parity_adjust = GetModuleWidth() / 13d;
			double bar_gap = GetBarGap();

			//append the check digit when missing
			if (GetText().Length == 7)
			{
				// A seven-digit text gets its check digit here, so every lookup below indexes
				// eight characters.
				icd = SupplementRenderer.ComputeCheckDigit(GetText());
				SetText(GetText() + icd.ToString(CultureInfo.InvariantCulture));
			}

			//write the first guard bars
			if (GetShowBorder())
			{
				// Guard patterns use the alternate height only while GetShowBorder is on, and the
				// flag is cleared right after so digit bars keep the normal height.
				SetUseAltHeight(true);
				AddPattern(StringTable.GetCachedString(-809533014), StringTable.GetCachedString(-809529990));
				SetUseAltHeight(false);
			}
			else
			{
				AddPattern(StringTable.GetCachedString(-809533014), StringTable.GetCachedString(-809529990));
			}
			// The x position after the start guard; the later calls store the positions around the
			// middle and end guards the same way.
			EnsureElements().SetRightMargin(GetXPosition());

			string s = String.Empty;
			for (iRow = 0; iRow < 8; iRow++)
			{
				// Left digits narrow the gap for parity A and widen it for parity B, and right
				// digits do the opposite; each change lasts for one digit only, because the gap is
				// restored from bar_gap after the pattern.
				if (iRow <= 3)
				{
					//write the LHS
					if (SupplementRenderer.IsParityA(GetText()[iRow]) && UseAlternateParity())
						SetBarGap(bar_gap - parity_adjust);
					else if (SupplementRenderer.IsParityB(GetText()[iRow]) && UseAlternateParity())
						SetBarGap(bar_gap + parity_adjust);

					// Hashtable lookup by character; a character with no entry would yield null.
					s = (string)mDCharSet[GetText()[iRow]];
					AddPattern(s, StringTable.GetCachedString(-809518658));
				}
				else
				{
					//write the RHS
					if (SupplementRenderer.IsParityA(GetText()[iRow]) && UseAlternateParity())
						SetBarGap(bar_gap + parity_adjust);
					else if (SupplementRenderer.IsParityB(GetText()[iRow]) && UseAlternateParity())
						SetBarGap(bar_gap - parity_adjust);

					s = (string)mTCharSet[GetText()[iRow]];
					AddPattern(s, StringTable.GetCachedString(-809529697));
				}

				SetBarGap(bar_gap);

				// After the fourth digit the middle guard splits the symbol into two halves of
				// four.
				if (iRow == 3)
				{
					//middle guard bars
					EnsureElements().SetBottomMargin(GetXPosition());
					if (GetShowBorder())
					{
						SetUseAltHeight(true);
						AddPattern(StringTable.GetCachedString(-809533008), StringTable.GetCachedString(-809532996));
						SetUseAltHeight(false);
					}
					else
					{
						AddPattern(StringTable.GetCachedString(-809533008), StringTable.GetCachedString(-809532996));
					}
					EnsureElements().SetGuardLeft(GetXPosition());
				}
			}//iRow

			//draw the end guard bars
			EnsureElements().SetGuardRight(GetXPosition());
			if (GetShowBorder())
			{
				SetUseAltHeight(true);
				AddPattern(StringTable.GetCachedString(-809533014), StringTable.GetCachedString(-809529990));
				SetUseAltHeight(false);
			}
			else
			{
				AddPattern(StringTable.GetCachedString(-809533014), StringTable.GetCachedString(-809529990));
			}
			EnsureElements().SetGuardTop(GetXPosition());

			// The supplement is rendered after GetGuardTop has been stored, so that stored
			// position does not include it.
			if (SupplementType() != 0)
			{
				Render(Value());
			}

			if (GetRightAligned())
			{
				// The tag is appended to the caption only when GetInverted and GetShowGuards are
				// both true and a tag exists.
				if (GetInverted() && GetShowGuards())
				{
					SetCaption(GetTag() != null ? GetText() + GetTag().ToString() : GetText());
				}
				else
				{
					SetCaption(GetText());
				}
			}

			//let's just check for the component and write it out 
			if (ComponentMode > 0)
			{
				clsBarCode = null;
				// Any exception from the first encoder switches ComponentMode to 2, so the next
				// block retries the same data with MicroPdf417Encoder, and IsExtended still
				// reports true.
				if (ComponentMode == 1)
				{
					try
					{
						clsBarCode = new Pdf417Encoder2();
						((Pdf417Encoder2)clsBarCode).columnCount = 3;
						clsBarCode.SetText(mCodeFlagData);
						clsBarCode.SetModuleWidth(GetModuleWidth());
						clsBarCode.SetWideRatio(GetWideRatio());
						clsBarCode.ResetElements();
						if (clsBarCode.GetProperties().Count > 0)
						{
							foreach (object ul in clsBarCode.GetProperties().Keys)
							{
								// Properties of the component encoder are copied into this
								// symbol's own properties.
								GetProperties().Add(ul, clsBarCode.GetProperties()[ul]);
							}
						}
					}
					catch
					{
						//fall back to the other encoder
						ComponentMode = 2;
					}
				}

				if (ComponentMode == 2)
				{
					clsBarCode = new MicroPdf417Encoder();
					((MicroPdf417Encoder)clsBarCode).columnCount = 3;
					clsBarCode.SetText(mCodeFlagData);
					clsBarCode.SetModuleWidth(GetModuleWidth());
					clsBarCode.SetWideRatio(GetWideRatio());
					clsBarCode.ResetElements();
					if (clsBarCode.GetProperties().Count > 0)
					{
						foreach (object ul in clsBarCode.GetProperties().Keys)
						{
							GetProperties().Add(ul, clsBarCode.GetProperties()[ul]);
						}
					}
				}

				// With component items present, the linear bars are held aside, the component
				// items go first at their own positions, three rows of separator bars follow, and
				// the linear bars are shifted below.
				if (clsBarCode.EnsureElements().GetItems().Count > 0)
				{
					//keep the linear bars apart
					abarcodes = new BarcodeLayout();
					abarcodes.GetItems().AddRange(EnsureElements().GetItems());
					EnsureElements().GetItems().Clear();

					Rect2 cu;
					Point2D clsSize = clsBarCode.EnsureElements().ComputeBounds();

					// x aligns the linear symbol's end guard with the component's right side less
					// one module: width 50, GuardTop 40 and module 1 give x = 9.
					x = clsSize.GetCoordX() - EnsureElements().GetGuardTop() - GetModuleWidth();
					y = clsSize.GetCoordY();

					EnsureElements().GetItems().AddRange(clsBarCode.EnsureElements().GetItems());

					//separator bars between the component and the linear symbol
					EnsureElements().GetItems().Add(new Rect2(x, y, GetModuleWidth(), 2d * GetModuleWidth(), true));
					EnsureElements().GetItems().Add(new Rect2(clsSize.GetCoordX() - GetModuleWidth() * 2d, y, GetModuleWidth(), 2d * GetModuleWidth(), true));

					y += GetModuleWidth() * 2d;

					EnsureElements().GetItems().Add(new Rect2(x - GetModuleWidth(), y, GetModuleWidth(), 2d * GetModuleWidth(), true));
					EnsureElements().GetItems().Add(new Rect2(clsSize.GetCoordX() - GetModuleWidth(), y, GetModuleWidth(), 2d * GetModuleWidth(), true));

					y += GetModuleWidth() * 2d;

					EnsureElements().GetItems().Add(new Rect2(x, y, GetModuleWidth(), 2d * GetModuleWidth(), true));
					EnsureElements().GetItems().Add(new Rect2(clsSize.GetCoordX() - GetModuleWidth() * 2d, y, GetModuleWidth(), 2d * GetModuleWidth(), true));

					// After three rows y is the component height plus six modules, e.g. 20 + 6 =
					// 26 with a module of 1, where the linear bars start.
					y += GetModuleWidth() * 2d;

					//move the linear bars below the component
					for (j = 0; j < abarcodes.GetItems().Count; j++)
					{
						cu = abarcodes.GetItems()[j];
						cu.SetX(cu.GetX() + x);
						cu.SetY(cu.GetY() + y);
						abarcodes.GetItems()[j] = cu;
					}//j

					EnsureElements().GetItems().AddRange(abarcodes.GetItems());

					//finalize
					BarcodeLayout tempVar = EnsureElements();
					// The stored positions move by x only; the vertical shift y is not applied to
					// them.
					tempVar.SetGuardLeft(tempVar.GetGuardLeft() + x);
					BarcodeLayout tempVar2 = EnsureElements();
					tempVar2.SetBottomMargin(tempVar2.GetBottomMargin() + x);
					BarcodeLayout tempVar3 = EnsureElements();
					tempVar3.SetRightMargin(tempVar3.GetRightMargin() + x);
					BarcodeLayout tempVar4 = EnsureElements();
					tempVar4.SetGuardTop(tempVar4.GetGuardTop() + x);
					BarcodeLayout tempVar5 = EnsureElements();
					tempVar5.SetGuardRight(tempVar5.GetGuardRight() + x);
					BarcodeLayout tempVar6 = EnsureElements();
					tempVar6.SetTopMargin(tempVar6.GetTopMargin() + x);
					BarcodeLayout tempVar7 = EnsureElements();
					tempVar7.SetLeftMargin(tempVar7.GetLeftMargin() + x);
				}
			}//ComponentMode

		}//DrawBars

		/// <summary>
		/// Both tables hold the same ten patterns keyed by the characters '0' to '9'.
		/// </summary>
		private void SetupEncodingTable()
		{
			mDCharSet = new Hashtable();

			mDCharSet.Add('0', StringTable.GetCachedString(-809519100));
			mDCharSet.Add('1', StringTable.GetCachedString(-809519087));
			mDCharSet.Add('2', StringTable.GetCachedString(-809519074));
			mDCharSet.Add('3', StringTable.GetCachedString(-809518869));
			mDCharSet.Add('4', StringTable.GetCachedString(-809518864));
			mDCharSet.Add('5', StringTable.GetCachedString(-809518851));
			mDCharSet.Add('6', StringTable.GetCachedString(-809518902));
			mDCharSet.Add('7', StringTable.GetCachedString(-809533440));
			mDCharSet.Add('8', StringTable.GetCachedString(-809533427));
			mDCharSet.Add('9', StringTable.GetCachedString(-809518889));

			mTCharSet = new Hashtable();
			mTCharSet.Add('0', StringTable.GetCachedString(-809519100));
			mTCharSet.Add('1', StringTable.GetCachedString(-809519087));
			mTCharSet.Add('2', StringTable.GetCachedString(-809519074));
			mTCharSet.Add('3', StringTable.GetCachedString(-809518869));
			mTCharSet.Add('4', StringTable.GetCachedString(-809518864));
			mTCharSet.Add('5', StringTable.GetCachedString(-809518851));
			mTCharSet.Add('6', StringTable.GetCachedString(-809518902));
			mTCharSet.Add('7', StringTable.GetCachedString(-809533440));
			mTCharSet.Add('8', StringTable.GetCachedString(-809533427));
			mTCharSet.Add('9', StringTable.GetCachedString(-809518889));

		}//SetupEncodingTable

		/// <summary>
		/// True whenever a component is requested, including after the fallback to mode 2.
		/// </summary>
		public override bool IsExtended()
		{
			return ComponentMode > 0;
		}//IsExtended

	}//Ean8Barcode
}//ns
