/*
 * Draws a two row symbol with a separator row between the rows. The data is padded to 13 digits,
 * with an embedded prefix when a composite part is wanted, parsed to a long and encoded into width
 * codewords. The codewords are split into top and bottom width strings. Module patterns for both
 * rows give the separator, whose dark modules mark where the rows agree or alternate. When
 * validated, the encoded text gets an EAN check digit. A composite component can be placed above
 * the rows, which moves the rows down and adds another separator.
 */
using System.Text;
using Neodynamic.Web.MVC.Barcode;

internal sealed partial class IntelligentMailBarcode : BarcodeRenderBase
{
	protected override short Mode {
		get {
			// Passed as dataColumns to the composite builders below.
			return 2;
		}
	}

	protected override void BuildBars ()
	{
		hasComposite = compositeMode > 0;

		string digits;
		if (hasComposite)
			digits = EmbeddedResourceStrings.GetString (821039396) + GetData ().PadLeft (13, '0');
		else
			digits = GetData ().PadLeft (13, '0');

		// long.Parse throws on non-digit characters or on a value too large for a long.
		long number = long.Parse (digits);
		string codewords = EncodeData (number);
		int half = codewords.Length / 2;
		// The codewords are split in half; the same embedded string ends the top widths and starts
		// the bottom widths.
		string topWidths = codewords.Substring (0, half) + EmbeddedResourceStrings.GetString (821050755);
		string bottomWidths = EmbeddedResourceStrings.GetString (821050755) + codewords.Substring (half);
		string topPattern = BuildModulePattern (topWidths, false);
		string bottomPattern = BuildModulePattern (bottomWidths, true);

		//separator row between both halves
		StringBuilder separator = new StringBuilder ();
		int length = topPattern.Length;
		separator.Append ('0');
		// Where top and bottom modules match, the separator takes the opposite of the top module;
		// where they differ, it flips its own previous module. The bottom pattern must be at least
		// as long as the top one.
		for (int i = 1; i < length; i++) {
			if (topPattern[i] == bottomPattern[i])
				separator.Append (topPattern[i] == '1' ? '0' : '1');
			else
				separator.Append (separator[i - 1] == '1' ? '0' : '1');
		}
		// The first four and last four separator modules are forced light.
		for (int i = 0; i < 4; i++) {
			separator[i] = '0';
			separator[length - (i + 1)] = '0';
		}
		string separatorPattern = separator.ToString ();

		// Example: with a module width of 2, the rows are 10 and 14 high and the separator is 2
		// high.
		double topHeight = 5d * GetModuleWidth ();
		double bottomHeight = 7d * GetModuleWidth ();
		double separatorHeight = GetModuleWidth ();

		//top row
		StringBuilder topModules = new StringBuilder ();
		bool isBar = true;
		// The top row starts one module in and skips the first width character.
		SetCursorX (GetModuleWidth ());
		for (int i = 1; i < topWidths.Length; i++) {
			AddElement (isBar, GetModuleWidth () * (topWidths[i] - '0'), topHeight, 0d);
			// A module string of the top row is recorded, '1' for dark and '0' for light; it is
			// used only for the composite separator.
			topModules.Append (isBar ? EmbeddedResourceStrings.GetString (821039396).PadRight (topWidths[i] - '0', '1') : EmbeddedResourceStrings.GetString (821036732).PadRight (topWidths[i] - '0', '0'));
			isBar = !isBar;
		}

		//separator row
		SetCursorX (0d);
		for (int i = 0; i < length; i++) {
			// Without bar spacing every separator module is added through AddElement. With bar
			// spacing only dark modules become boxes, grown by the spacing and widened when the
			// next module is light.
			if (GetBarSpacing () == 0d) {
				AddElement (separatorPattern[i] == '1', GetModuleWidth (), separatorHeight, topHeight);
			} else {
				if (separatorPattern[i] == '1') {
					if (i < length - 1 && separatorPattern[i + 1] == '1')
						geometry.GetElements ().Add (new BoundingBox (GetCursorX (), topHeight - GetBarSpacing (), GetModuleWidth (), GetModuleWidth () + GetBarSpacing ()));
					else
						geometry.GetElements ().Add (new BoundingBox (GetCursorX (), topHeight - GetBarSpacing (), GetModuleWidth () + GetBarSpacing (), GetModuleWidth () + GetBarSpacing ()));
				}
				SetCursorX (GetCursorX () + GetModuleWidth ());
			}
		}

		//bottom row
		SetCursorX (0d);
		isBar = true;
		for (int i = 0; i < bottomWidths.Length; i++) {
			// The bottom row sits below both the top row and the separator.
			AddElement (isBar, GetModuleWidth () * (bottomWidths[i] - '0'), bottomHeight, separatorHeight + topHeight);
			isBar = !isBar;
		}

		if (GetIsValidated ()) {
			int start = 0;
			// With a composite prefix the digits have 14 characters, so the first is skipped to
			// get the 13 digits shown.
			if (digits.Length == 14)
				start = 1;
			string gtin = digits.Substring (start, 13);
			SetEncodedText (EmbeddedResourceStrings.GetString (821050349) + gtin + BarcodeBase.CalculateEanCheckDigit (gtin).ToString ());
		}

		//check for composite component
		if (compositeMode > 0) {
			BarcodeBase composite = null;

			// The same fallback as in UpcBarcode: a failed AddOn2Barcode build switches to
			// MicroPdf417Encoder2.
			if (compositeMode == 1) {
				try {
					composite = new AddOn2Barcode ();
					((AddOn2Barcode)composite).dataColumns = Mode;
					composite.SetData (compositeData);
					composite.SetModuleWidth (GetModuleWidth ());
					composite.SetWideRatio (GetWideRatio ());
					composite.BuildGeometry ();

					if (composite.GetLookupTable ().Count > 0) {
						foreach (object k in composite.GetLookupTable ().Keys) {
							GetLookupTable ().Add (k, composite.GetLookupTable ()[k]);
						}
					}
				} catch {
					compositeMode = 2;
				}
			}

			if (compositeMode == 2) {
				composite = new MicroPdf417Encoder2 ();
				((MicroPdf417Encoder2)composite).dataColumns = Mode;
				composite.SetData (compositeData);
				composite.SetModuleWidth (GetModuleWidth ());
				composite.SetWideRatio (GetWideRatio ());
				composite.BuildGeometry ();

				if (composite.GetLookupTable ().Count > 0) {
					foreach (object k in composite.GetLookupTable ().Keys) {
						GetLookupTable ().Add (k, composite.GetLookupTable ()[k]);
					}
				}
			}

			if (composite.GetGeometry ().GetElements ().Count > 0) {
				ElementCollection mainElements = new ElementCollection ();
				mainElements.GetElements ().AddRange (GetGeometry ().GetElements ());
				GetGeometry ().GetElements ().Clear ();

				Point2D compositeBounds = composite.GetGeometry ().GetBounds ();
				mainElements.GetBounds ();
				// The composite is moved right by one module, and the main rows move down by the
				// composite's bounds Y plus one module.
				double offsetX = GetModuleWidth ();
				double offsetY = compositeBounds.GetY ();
				BoundingBox element;

				for (int i = 0; i < composite.GetGeometry ().GetElements ().Count; i++) {
					element = composite.GetGeometry ().GetElements ()[i];
					element.Left(element.Left() + offsetX);
					composite.GetGeometry ().GetElements ()[i] = element;
				}

				GetGeometry ().GetElements ().AddRange (composite.GetGeometry ().GetElements ());

				for (int i = 0; i < mainElements.GetElements ().Count; i++) {
					element = mainElements.GetElements ()[i];
					element.Top(element.Top() + (offsetY + GetModuleWidth ()));
					mainElements.GetElements ()[i] = element;
				}

				GetGeometry ().GetElements ().AddRange (mainElements.GetElements ());

				//separator between composite component and top row
				double x = 5d * GetModuleWidth ();
				for (int i = 4; i < topModules.Length - 4; i++) {
					if (i <= 17 && topModules[i] == '0') {
						GetGeometry ().GetElements ().Add (new BoundingBox (x, offsetY, GetModuleWidth (), GetModuleWidth (), true));
					} else if (i > 17 && i <= 32) {
						if (topModules[i] == '0' && topModules[i - 1] == '1')
							isBar = true;
						if (topModules[i] == '0' & isBar)
							GetGeometry ().GetElements ().Add (new BoundingBox (x, offsetY, GetModuleWidth (), GetModuleWidth (), true));
						if (topModules[i] == '0')
							isBar = !isBar;
					} else if (i > 32 && topModules[i] == '0') {
						GetGeometry ().GetElements ().Add (new BoundingBox (x, offsetY, GetModuleWidth (), GetModuleWidth (), true));
					}
					x += GetModuleWidth ();
				}
			}
		}
	}
}
