/*
 * Encodes a 12-digit UPC-A style linear symbol and can stack a PDF417 or MicroPDF417 symbol above
 * it, built from the text after a '|' separator. ResetElements splits and validates the input,
 * runs the base reset, then calls EncodeBars. EncodeBars completes or expands the digits, lays out
 * the guards and the twelve digit patterns, and records layout markers as it goes. When
 * FallbackMode is positive it then merges the 2D add-on. FallbackMode must be set before
 * ResetElements, which clears it when there is no add-on text.
 */
using System;
using System.Collections;
using System.Globalization;
using Neodynamic.WPF;

internal sealed class BarcodeEncoderWithAddOn : SupplementRenderer
{
	/// <summary>
	/// Pattern map used for digit positions 0 to 5. It is filled with the same strings as
	/// mapLEdgeDigits.
	/// </summary>
	private Hashtable mapREdgeDigits;
	/// <summary>
	/// Pattern map used for digit positions 6 to 11.
	/// </summary>
	private Hashtable mapLEdgeDigits;
	/// <summary>
	/// 0 means linear symbol only, 1 tries a PDF417 add-on and drops to 2 if building it throws,
	/// and 2 builds a MicroPDF417 add-on. IsExtended reports whether this is positive.
	/// </summary>
	internal short FallbackMode;
	/// <summary>
	/// Text after the first '|', which becomes the content of the 2D add-on.
	/// </summary>
	private String strAddon = String.Empty;

	public BarcodeEncoderWithAddOn()
	{
		InitDigitMaps();
	}

	private static string codePattern = StringTable.GetCachedString(-809532967);
	internal override void ResetElements()
	{
		if (this.GetText() == null || this.GetText().Length == 0)
		{
			throw (new BarcodeException(10000));
		}


		// "012345678905|ABC" gives the main code "012345678905" and the add-on "ABC"; text after a
		// second '|' is discarded.
		String[] s = this.GetText().Split('|');

		// From here on GetText() returns only the main code, without the add-on.
		base.SetText(s[0]);
		this.strAddon = (s.Length > 1 ? s[1] : String.Empty);
		// Only 6, 11 or 12 matching characters pass: 6 is expanded later, 11 gets a computed check
		// digit, and 12 must already carry a correct one.
		if (BarcodeSymbology.MatchesPattern(this.GetText(), codePattern))
		{
			if (this.GetText().Length != 6)
			{
				if (this.GetText().Length < 11 || this.GetText().Length > 12)
				{
					throw (new BarcodeException(11000));
				}
			}

			if (this.GetText().Length == 11)
			{
				// An 11-character code is accepted without a check digit, which EncodeBars
				// appends.
				this.SetInverted(true);
			}
			else if ((this.GetText().Length != 6 && !this.IsValidCheckDigit(this.GetText())))
			{
				throw (new BarcodeException(11000));
			}
		}
		else
		{
			throw (new BarcodeException(11000));
		}


		if (this.strAddon.Length > 0)
		{
			// With Inverted() true the add-on must hold valid GS1 application identifiers;
			// otherwise only its character set is checked.
			if (this.Inverted())
			{
				Gs1Barcode128.ValidateApplicationIdentifiers(this.strAddon);
			}
			else if (!Gs1Barcode128.IsValidCharacters(this.strAddon))
			{
				throw (new BarcodeException(11001));
			}
		}
		else
		{
			// Without add-on text no 2D part can be built, so the linear-only mode is forced.
			this.FallbackMode = (short)0;
		}


		// The base reset has to run before EncodeBars appends patterns.
		base.ResetElements();

		EncodeBars();


	}

	public bool IsValidCheckDigit(String upcCode)
	{
		if (upcCode.Length == 12)
		{
			// Recomputes the check digit from the first 11 characters and compares it, as a
			// character, with the twelfth; any other length throws 11000.
			return ((char.Parse(SupplementRenderer.ComputeCheckDigit(upcCode.Substring(0, 11)).ToString(CultureInfo.InvariantCulture))) == upcCode[11]);
		}
		throw (new BarcodeException(11000));
	}

	protected void EncodeBars()
	{
		int i;
		BarcodeSymbology compBarcode;

		// One thirteenth of the module width, used as the gap shift for alternate parity.
		double barWidth = this.GetModuleWidth() / 13d;
		// Original gap, restored after each digit so parity shifts never accumulate.
		double newX = this.GetBarGap();

		//we may receive 11 or 6 lenght input code
		//if its 11 then calculate checksum (12 in total)
		if (this.GetText().Length == 11)
		{
			// After this branch the text always holds 12 digits: 11 digits plus a computed check
			// digit, or a 6-digit code expanded by ExpandUpcE.
			this.SetText(this.GetText() + SupplementRenderer.ComputeCheckDigit(this.GetText()).ToString(CultureInfo.InvariantCulture));
		}
		else if (this.GetText().Length == 6)
		{
			//the code 6 is a zero suppressed UPC-A barcode
			this.SetText(UpcEBarcode.ExpandUpcE(this.GetText()));
		}

		// Both branches add the same start pattern; the border branch differs only in turning on
		// the alternate height first.
		if (this.GetShowBorder())
		{
			this.SetUseAltHeight(true);
			this.AddPattern(StringTable.GetCachedString(-809533014), StringTable.GetCachedString(-809529990));
		}
		else
		{
			this.AddPattern(StringTable.GetCachedString(-809533014), StringTable.GetCachedString(-809529990));
		}

		String c = String.Empty;

		for (i = 0; i < 12; i++)
		{
			if (i <= 5)
			{
				// Left-half digits narrow the gap for parity A and widen it for parity B; the
				// right half below does the opposite.
				if (SupplementRenderer.IsParityA(this.GetText()[i]) && this.UseAlternateParity())
				{
					this.SetBarGap(newX - barWidth);
				}
				else if (SupplementRenderer.IsParityB(this.GetText()[i]) && this.UseAlternateParity())
				{
					this.SetBarGap(newX + barWidth);
				}

				c = (String)this.mapREdgeDigits[this.GetText()[i]];

				this.AddPattern(c, StringTable.GetCachedString(-809518658));

				// After the first digit the right margin marker takes the current X position and
				// the alternate height is switched off.
				if (i == 0 && this.GetShowBorder())
				{
					this.SetUseAltHeight(false);
					this.EnsureElements().SetRightMargin(this.GetXPosition());
				}
			}
			else
			{
				if (SupplementRenderer.IsParityA(this.GetText()[i]) && this.UseAlternateParity())
				{
					this.SetBarGap(newX + barWidth);
				}
				else if (SupplementRenderer.IsParityB(this.GetText()[i]) && this.UseAlternateParity())
				{
					this.SetBarGap(newX - barWidth);
				}

				c = (String)this.mapLEdgeDigits[this.GetText()[i]];

				// Before the last digit is drawn, the right guard marker is recorded and the
				// alternate height is switched back on.
				if (i == 11 && this.GetShowBorder())
				{
					this.EnsureElements().SetGuardRight(this.GetXPosition());
					this.SetUseAltHeight(true);
				}

				this.AddPattern(c, StringTable.GetCachedString(-809529697));
			}
			
			this.SetBarGap(newX);


			// After the sixth digit the centre pattern splits the halves; with a border, the
			// bottom margin and left guard markers record its two edges.
			if (i == 5)
			{
				if (this.GetShowBorder())
				{
					this.EnsureElements().SetBottomMargin(this.GetXPosition());

					this.SetUseAltHeight(true);
					AddPattern(StringTable.GetCachedString(-809533008), StringTable.GetCachedString(-809532996));
					this.SetUseAltHeight(false);
					this.EnsureElements().SetGuardLeft(this.GetXPosition());
				}
				else
				{
					AddPattern(StringTable.GetCachedString(-809533008), StringTable.GetCachedString(-809532996));
				}
			}

		} //for


		if (this.GetShowBorder())
		{
			AddPattern(StringTable.GetCachedString(-809533014), StringTable.GetCachedString(-809529990));
			this.SetUseAltHeight(false);
		}
		else
		{
			AddPattern(StringTable.GetCachedString(-809533014), StringTable.GetCachedString(-809529990));
		}


		// GuardTop holds the X position after the end pattern, the linear width used below to
		// align the 2D part.
		this.EnsureElements().SetGuardTop(this.GetXPosition());

		
		// A nonzero SupplementType draws a supplement from Value() after the main symbol.
		if (this.SupplementType() != 0)
		{
			this.Render(this.Value());
		}

		if (this.GetRightAligned())
		{
			if (this.GetInverted() && this.GetShowGuards())
			{
				// When the check digit was computed and guards are shown, the caption adds the tag
				// after the text.
				this.SetCaption(this.GetTag() != null ? this.GetText() + this.GetTag().ToString() : this.GetText());
			}
			else
			{
				this.SetCaption(this.GetText());
			}
		}


		if (this.FallbackMode > 0)
		{
			compBarcode = null;

			if (this.FallbackMode == 1)
			{
				// Any exception while building the PDF417 symbol moves on to the MicroPDF417
				// branch.
				try
				{
					Pdf417Encoder2 pdfBarcode = new Pdf417Encoder2();
					pdfBarcode.columnCount = 4;
					compBarcode = pdfBarcode;
					compBarcode.SetText(this.strAddon);
					compBarcode.SetModuleWidth(this.GetModuleWidth());
					compBarcode.SetWideRatio(this.GetWideRatio());
					compBarcode.ResetElements();

					if (compBarcode.GetProperties().Count > 0)
					{
						// Properties produced by the 2D encoder are copied into this symbol's
						// properties.
						foreach (object key in compBarcode.GetProperties().Keys)
						{
							this.GetProperties().Add(key, compBarcode.GetProperties()[key]);
						}
					}
				}
				catch
				{
					this.FallbackMode = 2;
				}

			}

			if (this.FallbackMode == 2)
			{
				MicroPdf417Encoder microBarcode = new MicroPdf417Encoder();
				microBarcode.columnCount = 4;
				compBarcode = microBarcode;
				compBarcode.SetText(this.strAddon);
				compBarcode.SetModuleWidth(this.GetModuleWidth());
				compBarcode.SetWideRatio(this.GetWideRatio());
				compBarcode.ResetElements();

				if (compBarcode.GetProperties().Count > 0)
				{
					foreach (object key in compBarcode.GetProperties().Keys)
					{
						this.GetProperties().Add(key, compBarcode.GetProperties()[key]);
					}
				}
			}

			// The 2D items go first, then six 1-by-2-module separator bars in three rows, then the
			// linear bars moved below them.
			if (compBarcode.EnsureElements().GetItems().Count > 0)
			{
				BarcodeLayout layoutBackup = new BarcodeLayout();
				layoutBackup.GetItems().AddRange(this.EnsureElements().GetItems());
				this.EnsureElements().GetItems().Clear();

				int j;
				Rect2 t;
				Point2D bounds = compBarcode.EnsureElements().ComputeBounds();
				// Example with module width 1, 2D bounds 120 by 40 and GuardTop 100: dx is 19,
				// separators sit at y 40, 42 and 44, and the linear bars start at y 46, shifted
				// right by 19.
				double dx = bounds.GetCoordX() - this.EnsureElements().GetGuardTop() - this.GetModuleWidth();
				double dy = bounds.GetCoordY();

				this.EnsureElements().GetItems().AddRange(compBarcode.EnsureElements().GetItems());
				// In each row the left bar alternates between dx and dx minus one module, and the
				// right bar between two modules and one module inside the 2D right edge.
				this.EnsureElements().GetItems().Add(new Rect2(dx, dy, this.GetModuleWidth(), 2d * this.GetModuleWidth(), true));
				this.EnsureElements().GetItems().Add(new Rect2(bounds.GetCoordX() - this.GetModuleWidth() * 2d, dy, this.GetModuleWidth(), 2d * this.GetModuleWidth(), true));
				dy += this.GetModuleWidth() * 2d;
				this.EnsureElements().GetItems().Add(new Rect2(dx - this.GetModuleWidth(), dy, this.GetModuleWidth(), 2d * this.GetModuleWidth(), true));
				this.EnsureElements().GetItems().Add(new Rect2(bounds.GetCoordX() - this.GetModuleWidth(), dy, this.GetModuleWidth(), 2d * this.GetModuleWidth(), true));
				dy += this.GetModuleWidth() * 2d;
				this.EnsureElements().GetItems().Add(new Rect2(dx, dy, this.GetModuleWidth(), 2d * this.GetModuleWidth(), true));
				this.EnsureElements().GetItems().Add(new Rect2(bounds.GetCoordX() - this.GetModuleWidth() * 2d, dy, this.GetModuleWidth(), 2d * this.GetModuleWidth(), true));
				dy += this.GetModuleWidth() * 2d;

				for (j = 0; j < layoutBackup.GetItems().Count; j++)
				{
					t = layoutBackup.GetItems()[j];
					t.SetX(t.GetX() + dx);
					t.SetY(t.GetY() + dy);
					layoutBackup.GetItems()[j] = t;
				}

				this.EnsureElements().GetItems().AddRange(layoutBackup.GetItems());

				// Layout markers are shifted horizontally by dx only; their vertical positions are
				// left as they were.
				BarcodeLayout layout = this.EnsureElements();
				layout.SetGuardLeft(layout.GetGuardLeft() + dx);
				layout.SetBottomMargin(layout.GetBottomMargin() + dx);
				layout.SetRightMargin(layout.GetRightMargin() + dx);
				layout.SetGuardTop(layout.GetGuardTop() + dx);
				layout.SetGuardRight(layout.GetGuardRight() + dx);
				layout.SetTopMargin(layout.GetTopMargin() + dx);
				layout.SetLeftMargin(layout.GetLeftMargin() + dx);
			}
		}

	} //EncodeBars

	private void InitDigitMaps()
	{
		mapREdgeDigits = new Hashtable();
		mapREdgeDigits.Add('0', StringTable.GetCachedString(-809519100));
		mapREdgeDigits.Add('1', StringTable.GetCachedString(-809519087));
		mapREdgeDigits.Add('2', StringTable.GetCachedString(-809519074));
		mapREdgeDigits.Add('3', StringTable.GetCachedString(-809518869));
		mapREdgeDigits.Add('4', StringTable.GetCachedString(-809518864));
		mapREdgeDigits.Add('5', StringTable.GetCachedString(-809518851));
		mapREdgeDigits.Add('6', StringTable.GetCachedString(-809518902));
		mapREdgeDigits.Add('7', StringTable.GetCachedString(-809533440));
		mapREdgeDigits.Add('8', StringTable.GetCachedString(-809533427));
		mapREdgeDigits.Add('9', StringTable.GetCachedString(-809518889));

		mapLEdgeDigits = new Hashtable();
		mapLEdgeDigits.Add('0', StringTable.GetCachedString(-809519100));
		mapLEdgeDigits.Add('1', StringTable.GetCachedString(-809519087));
		mapLEdgeDigits.Add('2', StringTable.GetCachedString(-809519074));
		mapLEdgeDigits.Add('3', StringTable.GetCachedString(-809518869));
		mapLEdgeDigits.Add('4', StringTable.GetCachedString(-809518864));
		mapLEdgeDigits.Add('5', StringTable.GetCachedString(-809518851));
		mapLEdgeDigits.Add('6', StringTable.GetCachedString(-809518902));
		mapLEdgeDigits.Add('7', StringTable.GetCachedString(-809533440));
		mapLEdgeDigits.Add('8', StringTable.GetCachedString(-809533427));
		mapLEdgeDigits.Add('9', StringTable.GetCachedString(-809518889));
	}

	/// <summary>
	/// Stays true after a PDF417 failure, because the fallback sets the mode to 2.
	/// </summary>
	public override bool IsExtended()
	{
		return this.FallbackMode > 0;
	}
}
