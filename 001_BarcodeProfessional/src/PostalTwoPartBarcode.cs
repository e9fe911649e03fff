/*
 * Draws a three-row four-state linear symbol from numeric content and, when encoderKind is above
 * 0, a PDF417 or MicroPDF417 composite placed above it. The content is padded to 13 digits and
 * turned into a four-state string. That string is split into upper and lower halves whose digits
 * give bar and space widths, and a middle row is derived bit by bit from both halves. The
 * composite is encoded last; the linear bars are then moved below it, and a separator row that
 * follows the upper row's spaces fills the one-module gap between them.
 */
using System.Text;
using Neodynamic.WinControls.BarcodeProfessional;

/// <summary>
/// Encodes a two-part postal barcode with an optional stacked composite part.
/// </summary>
internal sealed class PostalTwoPartBarcode : FourStateBarcodeBase
{
	protected override short GetFormatVariant()
	{
		return 2;
	}

	protected override void EncodeBars()
	{
		// isExtended and the extra leading digit follow encoderKind, so a composite symbol carries
		// a 14-digit number and the label skips its first digit.
		isExtended = encoderKind > 0;

		string digits;
		if (isExtended)
			digits = string.Concat(ResourceStrings.GetString(-1988564128), GetContent().PadLeft(13, '0'));
		else
			digits = GetContent().PadLeft(13, '0');

		// Fourteen digits fit in a long; content that is not digits throws FormatException here.
		long number = long.Parse(digits);
		string fourState = BuildFourStateString(number);

		// Halves the four-state string; when the length is odd, the lower half gets the extra
		// character.
		int length = fourState.Length / 2;
		string upperPart = string.Concat(fourState.Substring(0, length), ResourceStrings.GetString(-1988573241));
		string lowerPart = string.Concat(ResourceStrings.GetString(-1988573241), fourState.Substring(length));

		string upperBits = EncodeDigits(upperPart, false);
		string lowerBits = EncodeDigits(lowerPart, true);

		// Position 0 is '0'. Where the upper and lower bits agree, the middle module is the
		// inverse of the upper bit (1,1 gives '0' and 0,0 gives '1'); where they differ, it flips
		// the previous middle module. lowerBits must be at least as long as upperBits.
		StringBuilder middle = new StringBuilder();
		length = upperBits.Length;
		middle.Append('0');
		for (int i = 1; i < length; i++)
		{
			if (upperBits[i] == lowerBits[i])
				middle.Append(upperBits[i] == '1' ? '0' : '1');
			else
				middle.Append(middle[i - 1] == '1' ? '0' : '1');
		}

		// Forces the first and last four middle modules to '0'; fewer than 4 modules would produce
		// a negative index.
		for (int i = 0; i < 4; i++)
		{
			middle[i] = '0';
			middle[length - (i + 1)] = '0';
		}

		string middleBits = middle.ToString();

		// The rows stack from the top: upper is 5 modules tall at y 0, middle is 1 module tall at
		// y 5, and lower is 7 modules tall at y 6.
		double upperHeight = 5d * GetModuleWidth();
		double lowerHeight = 7d * GetModuleWidth();
		double middleHeight = GetModuleWidth();

		//upper row
		StringBuilder upperModules = new StringBuilder();
		bool bar = true;
		SetCursorX(GetModuleWidth());
		// The upper row starts one module in and skips upperPart[0]; each digit character's code
		// minus 48 is its width in modules, alternating bar and space.
		for (int i = 1; i < upperPart.Length; i++)
		{
			AddBar(bar, GetModuleWidth() * ((byte)upperPart[i] - 48), upperHeight, 0d);
			// upperModules mirrors the upper row module by module, so the separator loop below can
			// find its space modules.
			upperModules.Append(bar ? ResourceStrings.GetString(-1988564128).PadRight((byte)upperPart[i] - 48, '1') : ResourceStrings.GetString(-1988559624).PadRight((byte)upperPart[i] - 48, '0'));
			bar = !bar;
		}

		//middle row
		SetCursorX(0d);
		for (int i = 0; i < length; i++)
		{
			// With a quiet zone, only '1' modules are drawn, stretched up by the quiet zone; the
			// last module of a run is also widened by it.
			if (GetQuietZone() == 0d)
				AddBar(middleBits[i] == '1', GetModuleWidth(), middleHeight, upperHeight);
			else
			{
				if (middleBits[i] == '1')
				{
					if (i < length - 1 && middleBits[i + 1] == '1')
						Shapes.GetBars().Add(new BarRectangle2(GetCursorX(), upperHeight - GetQuietZone(), GetModuleWidth(), GetModuleWidth() + GetQuietZone()));
					else
						Shapes.GetBars().Add(new BarRectangle2(GetCursorX(), upperHeight - GetQuietZone(), GetModuleWidth() + GetQuietZone(), GetModuleWidth() + GetQuietZone()));
				}
				SetCursorX(GetCursorX() + GetModuleWidth());
			}
		}

		//lower row
		SetCursorX(0d);
		bar = true;
		// Unlike the upper row, the lower row starts at x 0 and includes lowerPart[0].
		for (int i = 0; i < lowerPart.Length; i++)
		{
			AddBar(bar, GetModuleWidth() * ((byte)lowerPart[i] - 48), lowerHeight, middleHeight + upperHeight);
			bar = !bar;
		}

		if (GetShowGuards())
		{
			int start = 0;
			if (digits.Length == 14)
				start = 1;

			string labelDigits = digits.Substring(start, 13);
			// The label shows the 13 digits after any leading composite digit, followed by their
			// GS1 check digit.
			SetLabel(string.Concat(ResourceStrings.GetString(-1988574807), labelDigits, BarcodeBase.CalculateGs1Checksum(labelDigits).ToString()));
		}

		if (encoderKind > 0)
		{
			BarcodeBase composite = null;

			if (encoderKind == 1)
			{
				try
				{
					composite = new Pdf417Encoder();
					((Pdf417Encoder)composite).ErrorLevel = GetFormatVariant();
					composite.SetContent(supplementData);
					composite.SetModuleWidth(GetModuleWidth());
					composite.SetWideRatio(GetWideRatio());
					composite.ResetShapes();

					if (composite.GetProperties().Count > 0)
					{
						foreach (object key in composite.GetProperties().Keys)
							GetProperties().Add(key, composite.GetProperties()[key]);
					}
				}
				catch
				{
					// Any failure of the PDF417 composite falls back to MicroPDF417, and the
					// change persists in encoderKind for later calls.
					encoderKind = 2;
				}
			}

			if (encoderKind == 2)
			{
				composite = new MicroPdf417Encoder();
				((MicroPdf417Encoder)composite).version = GetFormatVariant();
				composite.SetContent(supplementData);
				composite.SetModuleWidth(GetModuleWidth());
				composite.SetWideRatio(GetWideRatio());
				composite.ResetShapes();

				if (composite.GetProperties().Count > 0)
				{
					foreach (object key in composite.GetProperties().Keys)
						GetProperties().Add(key, composite.GetProperties()[key]);
				}
			}

			// Composite bars shift right by one module, and the linear bars shift down by the
			// composite's bounds Y plus one module.
			if (composite.GetShapes().GetBars().Count > 0)
			{
				BarLayer linearBars = new BarLayer();
				linearBars.GetBars().AddRange(GetShapes().GetBars());
				GetShapes().GetBars().Clear();

				PointD compositeBounds = composite.GetShapes().GetBounds();
				linearBars.GetBounds();

				double offsetX = GetModuleWidth();
				double offsetY = compositeBounds.GetY();

				BarRectangle2 rect;
				for (int i = 0; i < composite.GetShapes().GetBars().Count; i++)
				{
					rect = composite.GetShapes().GetBars()[i];
					rect.SetLeft(rect.GetLeft() + offsetX);
					composite.GetShapes().GetBars()[i] = rect;
				}

				GetShapes().GetBars().AddRange(composite.GetShapes().GetBars());

				for (int i = 0; i < linearBars.GetBars().Count; i++)
				{
					rect = linearBars.GetBars()[i];
					rect.SetTop(rect.GetTop() + (offsetY + GetModuleWidth()));
					linearBars.GetBars()[i] = rect;
				}

				GetShapes().GetBars().AddRange(linearBars.GetBars());

				//separator pattern between the composite and the linear part
				double x = 5d * GetModuleWidth();
				// Starting at x = 5 modules, modules 4 to 17 and above 32 get a separator square
				// under each '0'. Between them, '0' modules alternate, and a 1-to-0 transition
				// restarts drawing; until the first such transition, bar keeps the value the
				// lower-row loop left in it.
				for (int i = 4; i < upperModules.Length - 4; i++)
				{
					if (i <= 17 && upperModules[i] == '0')
						GetShapes().GetBars().Add(new BarRectangle2(x, offsetY, GetModuleWidth(), GetModuleWidth(), true));
					else if (i > 17 && i <= 32)
					{
						if (upperModules[i] == '0' && upperModules[i - 1] == '1')
							bar = true;

						if (upperModules[i] == '0' & bar)
							GetShapes().GetBars().Add(new BarRectangle2(x, offsetY, GetModuleWidth(), GetModuleWidth(), true));

						if (upperModules[i] == '0')
							bar = !bar;
					}
					else if (i > 32 && upperModules[i] == '0')
						GetShapes().GetBars().Add(new BarRectangle2(x, offsetY, GetModuleWidth(), GetModuleWidth(), true));

					x += GetModuleWidth();
				}
			}
		}
	}
}
