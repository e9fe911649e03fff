/*
 * Checks an EAN-13 digit string and builds its bar layout. It can also attach a PDF417 or
 * MicroPDF417 add-on symbol. Initialize splits the input at '|' into the main digits and the
 * supplemental data, checks both, calls the base initializer and then RenderBars. RenderBars draws
 * the thirteen digits using the parity and width tables that the constructor fills, and records
 * cursor positions on the shared bar layout at each guard. When AddOnType is set, it encodes the
 * supplemental data with a second encoder and re-adds the EAN elements offset past that encoder's
 * elements and a set of marker boxes.
 */
using System;
using System.Web;
using System.Collections;
using Neodynamic.ReportingServices;

internal sealed class Ean13Barcode:UpcEanBarcode
{
	#region Declarations
	/// <summary>
	/// Indexed by the first digit. Each of the five letters picks the table for text indices 2 to
	/// 6: 'B' selects leftEvenEncodings and any other letter selects leftOddEncodings.
	/// </summary>
	private string [] parityPatterns;
	/// <summary>
	/// Holds width strings keyed by digit char. The entries equal rightEncodings, and each
	/// leftEvenEncodings entry is the same string reversed; for example, '3' is 1411 here and 1141
	/// there.
	/// </summary>
	private Hashtable leftOddEncodings;
	private Hashtable leftEvenEncodings;
	private Hashtable rightEncodings;

	/// <summary>
	/// Requires only one or more digits; Initialize enforces the length rule of 12 or 13
	/// separately.
	/// </summary>
	private static string digitsPattern="^\\d{1,}$";		//all digits
	
	/// <summary>
	/// Selects the add-on symbol: 0 for none, 1 tries PDF417 and falls back to 2 on any exception,
	/// and 2 uses MicroPDF417. Initialize resets it to 0 when nothing follows the '|'.
	/// </summary>
	internal short AddOnType;
	/// <summary>
	/// Holds the text after the first '|' of the input, or is empty. Anything after a second '|' is
	/// dropped.
	/// </summary>
	private string supplementText;

	public Ean13Barcode()
	{
		// The tables are built per instance, so they exist before Initialize or RenderBars reads
		// them.
		InitializeEncodingTables();
	}

				            
	#endregion

	#region Methods

	internal override void Initialize()
	{
		if (this.GetText() == null || this.GetText().Length == 0)
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);


		//-Format
		//-<barcode string>|<supplemental data>

		string[] d = this.GetText().Split(new char[] {'|'});
		// From here on GetText returns only the digits before the '|', so every later check and
		// RenderBars sees just the main code.
		base.SetText(d[0]);
		this.supplementText=(d.Length>1)?d[1]:"";

		//-check if data contains only valid chars
		if (BarcodeEncoder.IsMatchPattern(this.GetText(), digitsPattern))
		{
			// A 12-digit input is accepted and gets its check digit appended in RenderBars. A
			// 13-digit input must already end in the matching check digit. Lengths of 11 or 14 are
			// rejected.
			if ((this.GetText().Length < 12) || (this.GetText().Length > 13))
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
			else
			{
				// A 12-digit code is marked reversed. RenderBars uses that flag, together with
				// ShowFull, to append the tag to the result text.
				if (this.GetText().Length == 12)
					this.SetIsReversed(true);
				else if (!HasValidChecksum(this.GetText()))
					throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
			}
		}
		else
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

		//-supplemental
		if (supplementText.Length > 0)
		{
			// When get_ShowCheck is true, the data only goes through ParseAiData and its result is
			// not kept. Otherwise IsValidGs1Data must accept it.
			if (this.get_ShowCheck())
				Gs1BarcodeEncoder.ParseAiData(supplementText);
			else if (!Gs1BarcodeEncoder.IsValidGs1Data(supplementText))
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID_IN_CC);
		}
		else
			AddOnType = 0;

		// Base initialization runs only after all validation has passed, and before RenderBars
		// adds any patterns.
		base.Initialize();

		RenderBars();	//generate barcode data
	}


	public bool HasValidChecksum(string data)
	{
		// Only 13-character input is compared; any other length throws instead of returning false.
		if (data.Length == 13)
		{
			//-Calculate check digit from data received
			char digit = char.Parse(UpcEanBarcode.ComputeCheckDigit(data.Substring(0,12)).ToString(System.Globalization.CultureInfo.InvariantCulture));

			// The computed digit is turned into a one-character string and parsed to a char so it
			// can be compared with the last character. For example, a computed 7 matches only when
			// data[12] is '7'.
			return (digit == data[12]);
		}
		else
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
	}

	protected void RenderBars()
	{

		//-Calculate nominal bar width
		double narrowBarWidth = this.GetModuleWidth()/13;
		
		//-Start guard
		double x = this.GetTrailingGap();

		if (this.GetText().Length == 12)
		{
			//-calculate check digit
			int digit = UpcEanBarcode.ComputeCheckDigit(this.GetText());
			// After this step the text always has 13 digits, which the indexing up to
			// GetText()[12] below relies on.
			this.SetText(this.GetText() + digit.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		//-draw start guard '101' quite zone and show text				
		if (GetShowLabel() == true)

		{
			// When a label is shown, each guard is drawn with the alternate width switched on and
			// then off again, so only the guard uses it.
			this.SetUseAltWidth(true);	//draw bar before
			this.AddPattern("nnn","bwb");
			this.SetUseAltWidth(false);
		}
		else
			this.AddPattern("nnn","bwb");

		
		//-Set text under all bars
		this.GetOrCreateBars().SetOriginX(this.GetCursorX());


		//-draw digits
		string sdws = parityPatterns[int.Parse(GetText()[0].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture)];

		// The first digit is not drawn as bars; it only chose sdws, the parity string for text
		// indices 2 to 6.
		string codedWidth ="";

		// When get_AddCheck is on, each digit's trailing gap is widened or narrowed by
		// narrowBarWidth according to the digit's group. For odd-table digits, group one subtracts
		// and group two adds; even-table and right digits use the opposite signs. For example, x =
		// 0.1 with narrow 0.002 gives 0.098 or 0.102.
		if (UpcEanBarcode.IsGroupOneDigit(GetText()[1]) && this.get_AddCheck())
			this.SetTrailingGap(x - narrowBarWidth);
		else if (UpcEanBarcode.IsGroupTwoDigit(GetText()[1]) && this.get_AddCheck())
			this.SetTrailingGap(x + narrowBarWidth);

		// Text index 1 always uses the odd table, whatever the parity string says.
		codedWidth = this.leftOddEncodings[GetText()[1]].ToString();
		this.AddPattern(codedWidth, "wbwb");  //draw digit chars for barcode

		// Restoring x after every digit keeps each gap adjustment limited to one digit.
		this.SetTrailingGap(x);

		for (int l=2; l<12; l++)
		{
			if (l<=6)
			{
				// sdws[l-2] maps text indices 2 to 6 onto the five parity letters.
				if (sdws[l-2] == 'B')
				{
					if (UpcEanBarcode.IsGroupOneDigit(GetText()[l]) && this.get_AddCheck())
						this.SetTrailingGap(x + narrowBarWidth);
					else if (UpcEanBarcode.IsGroupTwoDigit(GetText()[l]) && this.get_AddCheck())
						this.SetTrailingGap(x - narrowBarWidth);

					codedWidth = this.leftEvenEncodings[GetText()[l]].ToString();
				}
				else
				{
					if (UpcEanBarcode.IsGroupOneDigit(GetText()[l]) && this.get_AddCheck())
						this.SetTrailingGap(x - narrowBarWidth);
					else if (UpcEanBarcode.IsGroupTwoDigit(GetText()[l]) && this.get_AddCheck())
						this.SetTrailingGap(x + narrowBarWidth);

					codedWidth = this.leftOddEncodings[GetText()[l]].ToString();
				}
				this.AddPattern(codedWidth, "wbwb");  //draw digit chars for barcode
			}
			else
			{
				if (UpcEanBarcode.IsGroupOneDigit(GetText()[l]) && this.get_AddCheck())
					this.SetTrailingGap(x + narrowBarWidth);
				else if (UpcEanBarcode.IsGroupTwoDigit(GetText()[l]) && this.get_AddCheck())
					this.SetTrailingGap(x - narrowBarWidth);

				// Indices 7 to 11 here, and index 12 after the loop, use the right table with the
				// bar-first order "bwbw" instead of "wbwb".
				codedWidth = this.rightEncodings[GetText()[l]].ToString();
				this.AddPattern(codedWidth, "bwbw");  //draw digit chars for barcode
			}

			
			this.SetTrailingGap(x);

			if (l==6)
			{	
				// The layout records cursor positions at fixed points: OriginX after the start
				// guard, OriginY before the centre guard, Spacing after it, Margin after the last
				// digit and QuietZone after the end guard. The add-on step later offsets all of
				// them.
				this.GetOrCreateBars().SetOriginY(this.GetCursorX());
				
				//-draw center guard bars '01010'
				if (GetShowLabel() == true)

				{
					this.SetUseAltWidth(true);	//draw bar before
					this.AddPattern("nnnnn","wbwbw");
					this.SetUseAltWidth(false); //stop drawing bar
				}
				else
					this.AddPattern("nnnnn","wbwbw");

				this.GetOrCreateBars().SetSpacing(this.GetCursorX());
			}

		}

		if (UpcEanBarcode.IsGroupOneDigit(GetText()[12]) && this.get_AddCheck())
			this.SetTrailingGap(x + narrowBarWidth);
		else if (UpcEanBarcode.IsGroupTwoDigit(GetText()[12]) && this.get_AddCheck())
			this.SetTrailingGap(x - narrowBarWidth);

		codedWidth = this.rightEncodings[GetText()[12]].ToString();
		this.AddPattern(codedWidth, "bwbw");

		this.SetTrailingGap(x);
		

		this.GetOrCreateBars().SetMargin(this.GetCursorX());

		//-draw end guard '101'
		if (GetShowLabel() == true)

		{
			this.SetUseAltWidth(true);	//draw bar before
			this.AddPattern("nnn","bwb");
			this.SetUseAltWidth(false);
		}
		else
			this.AddPattern("nnn","bwb");


		this.GetOrCreateBars().SetQuietZone(this.GetCursorX());


		// This supplement path depends on get_Supplement and is separate from the AddOnType add-on
		// handled below.
		if (this.get_Supplement() != 0)
			this.DrawSupplement(this.get_Text()); //draw supplement

		if (this.GetShowCheck()==true)
		{
			// The tag's string is appended to the 13 digits only when both the reversed flag and
			// ShowFull are set and a tag exists.
			if (this.GetIsReversed()==true && this.GetShowFull()==true)
				this.SetResult(this.GetTag() != null ? this.GetText() + this.GetTag().ToString() : this.GetText()); //for text under barcode
			else
				this.SetResult(this.GetText()); //for text under barcode
		}


		//-draw supplemental char
		if (this.AddOnType > 0)
		{
			BarcodeEncoder supObj=null;

			if (this.AddOnType == 1)
			{
				try
				{
					// This attempt copies the text, module width and wide ratio into a PDF417
					// encoder, runs it, then merges its cache entries into this encoder's cache.
					supObj = new Pdf417Encoder();
					((Pdf417Encoder) supObj).SecurityLevel = 4;
					supObj.SetText(this.supplementText);
					supObj.SetModuleWidth(this.GetModuleWidth());
					supObj.SetWideRatio(this.GetWideRatio());
					supObj.Initialize();

					if (supObj.GetCache().Count > 0)
					{
						foreach (object k in supObj.GetCache().Keys)
							this.GetCache().Add(k, supObj.GetCache()[k]);
					}

				}
				catch
				{
					// Any exception on the PDF417 path switches to MicroPDF417, and the field
					// stays 2 for later renders.
					AddOnType = 2;
				}

			}

			if (AddOnType == 2)
			{
				supObj = new BinaryMicroPdf417Encoder();
				((BinaryMicroPdf417Encoder) supObj).encodingMode = 4;
				supObj.SetText(this.supplementText);
				supObj.SetModuleWidth(this.GetModuleWidth());
				supObj.SetWideRatio(this.GetWideRatio());
				supObj.Initialize();

				if (supObj.GetCache().Count > 0)
				{
					foreach (object k in supObj.GetCache().Keys)
						this.GetCache().Add(k, supObj.GetCache()[k]);
				}
			}


			if (supObj.GetOrCreateBars().GetElements().Count > 0)
			{
				//-first save Rects of supplemental data without shifting (move) them
				ElementLayout supData = new ElementLayout();
				// Despite its name, supData holds this barcode's own EAN elements, copied before
				// the list is cleared so the add-on's elements can come first.
				supData.GetElements().AddRange(this.GetOrCreateBars().GetElements());

				//-quite zone
				this.GetOrCreateBars().GetElements().Clear();
				Point2D supQiuetZone = supObj.GetOrCreateBars().ComputeBounds();
				// y1 is the horizontal offset for the EAN part. With a returned X of 1.0,
				// QuietZone 0.9 and module 0.01, y1 = 1.0 - 0.9 - 0.01 = 0.09.
				double y1 = supQiuetZone.GetX() - this.GetOrCreateBars().GetQuietZone() - this.GetModuleWidth();

				double y = supQiuetZone.GetY();
					

				this.GetOrCreateBars().GetElements().AddRange(supObj.GetOrCreateBars().GetElements());

				//--draw up black arrows
				this.GetOrCreateBars().GetElements().Add(new BoundingBox(y1, y, this.GetModuleWidth(), 2 * this.GetModuleWidth(), true));
				this.GetOrCreateBars().GetElements().Add(new BoundingBox(supQiuetZone.GetX() - this.GetModuleWidth() * 2, y, this.GetModuleWidth(), 2 * this.GetModuleWidth(), true));

				// Each row pairs a box near y1 with one near the add-on's X, and y advances two
				// modules per row. With Y = 0.5 and module 0.01, the rows sit at 0.5, 0.52 and
				// 0.54, leaving y at 0.56.
				y = y + this.GetModuleWidth() * 2;

				//--draw medium black arrows
				this.GetOrCreateBars().GetElements().Add(new BoundingBox(y1 - this.GetModuleWidth(), y, this.GetModuleWidth(), 2 * this.GetModuleWidth(), true));
				// The middle row's boxes sit one module further out on each side than those of the
				// top and bottom rows.
				this.GetOrCreateBars().GetElements().Add(new BoundingBox(supQiuetZone.GetX() - this.GetModuleWidth(), y, this.GetModuleWidth(), 2 * this.GetModuleWidth(), true));

				y = y + this.GetModuleWidth() * 2;

				//--draw down black arrows
				this.GetOrCreateBars().GetElements().Add(new BoundingBox(y1, y, this.GetModuleWidth(), 2 * this.GetModuleWidth(), true));
				this.GetOrCreateBars().GetElements().Add(new BoundingBox(supQiuetZone.GetX() - this.GetModuleWidth() * 2, y, this.GetModuleWidth(), 2 * this.GetModuleWidth(), true));

				y = y + this.GetModuleWidth() * 2;


				//-add and shift Rects of supplemental data
				BoundingBox supRect;
				for (int k = 0; k < supData.GetElements().Count; k++)
				{
					supRect = supData.GetElements()[k];
					// Each saved EAN element is moved by y1 in X and by y in Y, so it lies past
					// the add-on symbol and its marker rows.
					supRect.set_X(supRect.get_X() + y1);
					supRect.set_Y(supRect.get_Y() + y);

					// Writing the box back into the list keeps the change even when BoundingBox is
					// a value type.
					supData.GetElements()[k] = supRect;
				}

				this.GetOrCreateBars().GetElements().AddRange(supData.GetElements());
				
				//-adjust UPPER rectangle bounds
				this.GetOrCreateBars().SetSpacing(this.GetOrCreateBars().GetSpacing() + y1);
				// Each recorded position, and Height and Width below, gets only y1 added; the y
				// shift is not applied to them.
				this.GetOrCreateBars().SetOriginY(this.GetOrCreateBars().GetOriginY() + y1);
				this.GetOrCreateBars().SetOriginX(this.GetOrCreateBars().GetOriginX() + y1);

				//-adjust LOWER rectangle bounds
				this.GetOrCreateBars().SetQuietZone(this.GetOrCreateBars().GetQuietZone() + y1);
				this.GetOrCreateBars().SetMargin(this.GetOrCreateBars().GetMargin() + y1);
				this.GetOrCreateBars().SetHeight(this.GetOrCreateBars().GetHeight() + y1);

				//-adjust BOUNDS rectangle bounds
				this.GetOrCreateBars().SetWidth(this.GetOrCreateBars().GetWidth() + y1);


			}
		}

	}

	private void InitializeEncodingTables()
	{

		parityPatterns = new string[] {"AAAAA","ABABB","ABBAB","ABBBA","BAABB","BBAAB","BBBAA","BABAB","BABBA","BBABA"};

		this.leftOddEncodings = new Hashtable();
		this.leftOddEncodings.Add('0', "3211");
		this.leftOddEncodings.Add('1', "2221");
		this.leftOddEncodings.Add('2', "2122");
		this.leftOddEncodings.Add('3', "1411");
		this.leftOddEncodings.Add('4', "1132");
		this.leftOddEncodings.Add('5', "1231");
		this.leftOddEncodings.Add('6', "1114");
		this.leftOddEncodings.Add('7', "1312");
		this.leftOddEncodings.Add('8', "1213");
		this.leftOddEncodings.Add('9', "3112");

		this.leftEvenEncodings = new Hashtable();
		this.leftEvenEncodings.Add('0', "1123");
		this.leftEvenEncodings.Add('1', "1222");
		this.leftEvenEncodings.Add('2', "2212");
		this.leftEvenEncodings.Add('3', "1141");
		this.leftEvenEncodings.Add('4', "2311");
		this.leftEvenEncodings.Add('5', "1321");
		this.leftEvenEncodings.Add('6', "4111");
		this.leftEvenEncodings.Add('7', "2131");
		this.leftEvenEncodings.Add('8', "3121");
		this.leftEvenEncodings.Add('9', "2113");

		this.rightEncodings = new Hashtable();
		this.rightEncodings.Add('0', "3211");
		this.rightEncodings.Add('1', "2221");
		this.rightEncodings.Add('2', "2122");
		this.rightEncodings.Add('3', "1411");
		this.rightEncodings.Add('4', "1132");
		this.rightEncodings.Add('5', "1231");
		this.rightEncodings.Add('6', "1114");
		this.rightEncodings.Add('7', "1312");
		this.rightEncodings.Add('8', "1213");
		this.rightEncodings.Add('9', "3112");
	}
	#endregion

	#region Properties

	/// <summary>
	/// Returns true whenever an add-on type is set, including after the fallback to 2. It does not
	/// look at the digits at all.
	/// </summary>
	public override bool HasValidInput()
	{
		return (this.AddOnType > 0);
	}

	#endregion
}
