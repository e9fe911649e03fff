/// <summary>
/// Builds a barcode image from the query string of an HTTP request and writes the bytes to the
/// response. It reads a symbology name, creates a fresh barcode control, copies a long fixed list
/// of optional parameters onto the control's properties one at a time in source order, then picks
/// an output format and renders. Most parameters are parsed inside their own try with an empty
/// catch, so a malformed value keeps the control's current value, while flag parameters become true
/// by mere presence and false by absence. Exceptions that escape those local catches, such as an
/// unknown symbology, bad Base64 data or a rendering failure, reach one outer catch. There the
/// control's ErrorBehavior chooses between writing a blank PNG, writing the message as a PNG,
/// rethrowing, or writing nothing, and no state is kept between calls.
/// </summary>
internal sealed class BarcodeImageHandler
{
	/// <summary>
	/// Takes the current request and response and writes the result straight into the response;
	/// nothing is returned. Anything beyond the content type needs a symbology parameter: when it
	/// is absent the outer if is skipped, and when it is empty the method returns early. In both
	/// cases the response has the default content type set below and no body.
	/// </summary>
	public static void ProcessBarcodeRequest(global::System.Web.HttpRequest request, global::System.Web.HttpResponse response)
	{
		// Set first so that every exit, including the early returns for a missing or empty
		// symbology, leaves some content type on the response. The image branches near the end and
		// the error branches in the catch each replace it with the type of the bytes they actually
		// write.
		response.ContentType = ResourceStrings.GetString(2108225046);
		// The local value is reused for each parameter in turn, and each block overwrites it. Its
		// content therefore only means something between its read and the checks that directly
		// follow.
		string value = request.QueryString[ResourceStrings.GetString(2108218209)];
		if (value != null)
		{
			// An empty symbology is treated like a missing one. A request that has the key with
			// nothing after the equals sign gets no image and never reaches the error handling
			// below.
			if (value.Length <= 0)
			{
				return;
			}
			// Created outside the try so the catch block can still read ErrorBehavior from it.
			// Until the ErrorBehavior parameter is applied much further down, that property holds
			// the control's own default, which therefore governs failures in all earlier steps.
			global::Neodynamic.WebControls.BarcodeProfessional.BarcodeProfessional barcodeProfessional = new global::Neodynamic.WebControls.BarcodeProfessional.BarcodeProfessional();
			try
			{
				global::Neodynamic.WebControls.BarcodeProfessional.Symbology symbology;
				try
				{
					// Matching ignores case, so any casing of a member name works. Enum.Parse also
					// accepts a numeric string, so a digit string is cast to that number even when
					// the enum defines no member for it; only text that is neither a name nor a
					// number fails here.
					symbology = (global::Neodynamic.WebControls.BarcodeProfessional.Symbology)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.Symbology), value, ignoreCase: true);
				}
				catch
				{
					// Replaces the parse error with a generic exception carrying a fixed resource
					// message, and the original exception is dropped. Nothing catches it locally,
					// so control jumps to the outer catch, where the still-default ErrorBehavior
					// decides what is written.
					throw new global::System.Exception(ResourceStrings.GetString(2108225126));
				}
				barcodeProfessional.Symbology = symbology;
				// Barcode data can come from two parameters. This plain-text one wins whenever it
				// is present, and the Base64 one below is read only when this one is missing.
				value = request.QueryString[ResourceStrings.GetString(2108218593)];
				if (value != null)
				{
					// The query-string collection already hands back decoded values, so this
					// decodes a second time. A client sending %2541 delivers %41 here, which
					// becomes A, and %2B arrives as a plus sign that the second pass turns into a
					// space.
					barcodeProfessional.Code = global::System.Web.HttpUtility.UrlDecode(value);
				}
				else
				{
					// Base64 route for the data, decoded below with a selectable text encoding;
					// consulted only when the plain-text parameter is absent.
					value = request.QueryString[ResourceStrings.GetString(2108225184)];
					if (value == null)
					{
						// With neither data parameter present the control gets an empty string.
						// Whether that renders or fails is up to the control, and a failure lands
						// in the outer catch.
						barcodeProfessional.Code = string.Empty;
					}
					else
					{
						// UTF-8 is the default for turning the decoded bytes into text. It stays
						// in force when no encoding name is given or when the name is not
						// recognized.
						global::System.Text.Encoding encoding = global::System.Text.Encoding.UTF8;
						string encodingName = request.QueryString[ResourceStrings.GetString(2108225195)];
						if (encodingName != null)
						{
							try
							{
								// Encoding.GetEncoding throws for an unknown name. The empty catch
								// swallows that, so a misspelled encoding falls back to UTF-8
								// instead of failing the request.
								encoding = global::System.Text.Encoding.GetEncoding(encodingName);
							}
							catch
							{
							}
						}
						// Convert.FromBase64String throws FormatException on malformed input such
						// as a wrong length. Nothing catches that here, so it goes to the outer
						// catch. Example: SGk= decodes to the bytes 0x48 0x69, which UTF-8 reads
						// as Hi.
						barcodeProfessional.Code = encoding.GetString(global::System.Convert.FromBase64String(value));
					}
				}
				// Must run before the Height and Width blocks near the end, because those read
				// BarcodeUnit to pick the unit type of the new size. An unparseable value leaves
				// the control's default unit in place.
				value = request.QueryString[ResourceStrings.GetString(2108225209)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.BarcodeUnit = (global::Neodynamic.WebControls.BarcodeProfessional.BarcodeUnit)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.BarcodeUnit), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				// Presence flags. The property becomes true whenever the key appears with any
				// value, even an empty one or the word false, and false when the key is absent.
				// These flags therefore always overwrite the control's defaults rather than
				// keeping them.
				barcodeProfessional.AddChecksum = request.QueryString[ResourceStrings.GetString(2108225154)] != null;
				barcodeProfessional.AntiAlias = request.QueryString[ResourceStrings.GetString(2108225163)] != null;
				barcodeProfessional.DisplayChecksum = request.QueryString[ResourceStrings.GetString(2108225172)] != null;
				barcodeProfessional.DisplayCode = request.QueryString[ResourceStrings.GetString(2108225183)] != null;
				barcodeProfessional.Monochrome = request.QueryString[ResourceStrings.GetString(2108225256)] != null;
				barcodeProfessional.UseQuietZoneForText = request.QueryString[ResourceStrings.GetString(2108225267)] != null;
				value = request.QueryString[ResourceStrings.GetString(2108225278)];
				if (value != null)
				{
					try
					{
						// Colors go through ColorTranslator.FromHtml, which takes forms such as
						// #RRGGBB or a known color name like Red. A leading # must be sent
						// percent-encoded as %23, because a raw # starts the URL fragment, which
						// the browser never sends to the server. Text that cannot be parsed leaves
						// the previous color.
						barcodeProfessional.BackColor = global::System.Drawing.ColorTranslator.FromHtml(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108225224)];
				if (value != null)
				{
					try
					{
						// BarColor and BorderColor follow the same rule as BackColor. Each has its
						// own try, so a bad value in one does not stop the others from being
						// applied.
						barcodeProfessional.BarColor = global::System.Drawing.ColorTranslator.FromHtml(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108225233)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.BorderColor = global::System.Drawing.ColorTranslator.FromHtml(value);
					}
					catch
					{
					}
				}
				// From here on the pattern repeats: read the key, skip if absent, parse and assign
				// inside a try with an empty catch. Any exception is discarded and the control
				// keeps its prior value, whether it comes from parsing (abc, or 99999999999
				// overflowing int) or from the setter rejecting the value.
				value = request.QueryString[ResourceStrings.GetString(2108225243)];
				if (value != null)
				{
					try
					{
						// Parsed as a whole number, so a value such as 23.5 fails int.Parse and
						// the setting stays as it was.
						barcodeProfessional.AztecCodeErrorCorrection = int.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224806)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.AztecCodeFormat = (global::Neodynamic.WebControls.BarcodeProfessional.AztecCodeFormat)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.AztecCodeFormat), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224816)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.AztecCodeRune = int.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224826)];
				if (value != null)
				{
					try
					{
						// No parsing happens here. The try only catches an exception the setter
						// itself may throw for an unacceptable name, which is then ignored.
						barcodeProfessional.AztecCodeByteEncodingName = value;
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224773)];
				if (value != null)
				{
					try
					{
						// double.Parse uses the current thread culture. Where the decimal
						// separator is a comma and the group separator a period, 0.5 is read as 5,
						// because the default number style allows group separators, and 0,5 is
						// read as 0.5. The same applies to every double and float parsed below.
						barcodeProfessional.BarHeight = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224782)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.BarRatio = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224791)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.BarWidth = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224864)];
				if (value != null)
				{
					try
					{
						// Enum parsing here and for every option below ignores case, and, as with
						// the symbology, a bare number is accepted as a value.
						barcodeProfessional.BearerBarStyle = (global::Neodynamic.WebControls.BarcodeProfessional.BearerBarStyle)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.BearerBarStyle), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224874)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.BearerBarWidth = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224884)];
				if (value != null)
				{
					try
					{
						// Unit.Parse accepts a number with an optional unit suffix such as 2px or
						// 1pt; a bare number such as 2 is taken as pixels.
						barcodeProfessional.BorderWidth = global::System.Web.UI.WebControls.Unit.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224894)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.BottomMargin = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224839)];
				if (value != null)
				{
					try
					{
						// Start and stop characters come from two separate keys but share one enum
						// type, so each can be set without the other.
						barcodeProfessional.CodabarStartChar = (global::Neodynamic.WebControls.BarcodeProfessional.CodabarStartStopChar)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.CodabarStartStopChar), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224850)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.CodabarStopChar = (global::Neodynamic.WebControls.BarcodeProfessional.CodabarStartStopChar)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.CodabarStartStopChar), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224861)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.Code128CharSet = (global::Neodynamic.WebControls.BarcodeProfessional.Code128)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.Code128), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224938)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.Code16kMode = (global::Neodynamic.WebControls.BarcodeProfessional.Code16k)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.Code16k), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224950)];
				if (value != null)
				{
					try
					{
						// Two keys map to the same Alignment enum, one for CodeAlignment and one
						// for TextAlignment; they are parsed independently.
						barcodeProfessional.CodeAlignment = (global::Neodynamic.WebControls.BarcodeProfessional.Alignment)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.Alignment), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224959)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.TextAlignment = (global::Neodynamic.WebControls.BarcodeProfessional.Alignment)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.Alignment), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224904)];
				if (value != null)
				{
					try
					{
						// Encoding and format come from separate keys and are applied
						// independently; how they combine is left to the control.
						barcodeProfessional.DataMatrixEncoding = (global::Neodynamic.WebControls.BarcodeProfessional.DataMatrixEncoding)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.DataMatrixEncoding), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224914)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.DataMatrixFormat = (global::Neodynamic.WebControls.BarcodeProfessional.DataMatrixFormat)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.DataMatrixFormat), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				// Another run of presence flags; each property is false unless its key appears.
				barcodeProfessional.DataMatrixProcessTilde = request.QueryString[ResourceStrings.GetString(2108224924)] != null;
				barcodeProfessional.DisplayLightMarginIndicator = request.QueryString[ResourceStrings.GetString(2108224999)] != null;
				barcodeProfessional.DisplayStartStopChar = request.QueryString[ResourceStrings.GetString(2108225010)] != null;
				value = request.QueryString[ResourceStrings.GetString(2108225021)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.Dpi = float.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224967)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.EanUpcSupplement = (global::Neodynamic.WebControls.BarcodeProfessional.Supplement)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.Supplement), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224977)];
				if (value != null)
				{
					// Unlike most parameters, this one is assigned on both branches: the raw value
					// when present, an empty string when absent. The control's previous supplement
					// code therefore never survives. The value is taken as delivered, without the
					// second URL decode applied to the data at the top.
					barcodeProfessional.EanUpcSupplementCode = value;
				}
				else
				{
					barcodeProfessional.EanUpcSupplementCode = string.Empty;
				}
				value = request.QueryString[ResourceStrings.GetString(2108224988)];
				if (value != null)
				{
					try
					{
						// Parsed as float rather than double, under the same culture rules.
						barcodeProfessional.EanUpcSupplementSeparation = float.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224551)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.EanUpcSupplementTopMargin = double.Parse(value);
					}
					catch
					{
					}
				}
				barcodeProfessional.Extended = request.QueryString[ResourceStrings.GetString(2108224563)] != null;
				string fitWidth = request.QueryString[ResourceStrings.GetString(2108224573)];
				string fitHeight = request.QueryString[ResourceStrings.GetString(2108224520)];
				if (fitWidth != null && fitHeight != null)
				{
					try
					{
						// FitBarsAreaToSize needs both dimensions. It is set only when both keys
						// are present and both parse, so 2 and 1 give SizeF(2, 1). A single key or
						// one bad number leaves the property untouched.
						barcodeProfessional.FitBarsAreaToSize = new global::System.Drawing.SizeF(float.Parse(fitWidth), float.Parse(fitHeight));
					}
					catch
					{
					}
				}
				// These four font flags are always assigned, so an absent key turns the style off
				// even if the control's default had it on.
				barcodeProfessional.Font.Bold = request.QueryString[ResourceStrings.GetString(2108224531)] != null;
				barcodeProfessional.Font.Italic = request.QueryString[ResourceStrings.GetString(2108224542)] != null;
				barcodeProfessional.Font.Strikeout = request.QueryString[ResourceStrings.GetString(2108224617)] != null;
				barcodeProfessional.Font.Underline = request.QueryString[ResourceStrings.GetString(2108224628)] != null;
				value = request.QueryString[ResourceStrings.GetString(2108224639)];
				if (value != null)
				{
					// Any font name is accepted here without checking that such a font exists.
					barcodeProfessional.Font.Name = value;
				}
				value = request.QueryString[ResourceStrings.GetString(2108224586)];
				if (value != null)
				{
					try
					{
						// FontUnit.Parse accepts named sizes as well as numbers with unit
						// suffixes. Anything else is dropped by the empty catch and the size stays
						// as it was.
						barcodeProfessional.Font.Size = global::System.Web.UI.WebControls.FontUnit.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224598)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.ForeColor = global::System.Drawing.ColorTranslator.FromHtml(value);
					}
					catch
					{
					}
				}
				// GuardBar follows the presence-flag rule. GuardBarHeight below is parsed whether
				// or not the flag is set.
				barcodeProfessional.GuardBar = request.QueryString[ResourceStrings.GetString(2108224673)] != null;
				value = request.QueryString[ResourceStrings.GetString(2108224682)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.GuardBarHeight = double.Parse(value);
					}
					catch
					{
					}
				}
				barcodeProfessional.HibcFormatHumanReadableText = request.QueryString[ResourceStrings.GetString(2108224692)] != null;
				barcodeProfessional.HighQualityGif = request.QueryString[ResourceStrings.GetString(2108224640)] != null;
				value = request.QueryString[ResourceStrings.GetString(2108224652)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.Isbt128DataStructure = (global::Neodynamic.WebControls.BarcodeProfessional.Isbt128DataStructure)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.Isbt128DataStructure), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224662)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.MicroPdf417Version = (global::Neodynamic.WebControls.BarcodeProfessional.MicroPdf417Version)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.MicroPdf417Version), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224738)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.Pdf417AspectRatio = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224750)];
				if (value != null)
				{
					try
					{
						// Columns and rows come from separate keys, so supplying one does not
						// require the other.
						barcodeProfessional.Pdf417Columns = int.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224761)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.Pdf417Rows = int.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224708)];
				if (value != null)
				{
					try
					{
						// Segment count and index are two independent ints, and whatever pairing
						// arrives is handed to the control as is.
						barcodeProfessional.Pdf417SegmentCount = int.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224720)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.Pdf417SegmentIndex = int.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224732)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.Pdf417CompactionType = (global::Neodynamic.WebControls.BarcodeProfessional.Pdf417CompactionType)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.Pdf417CompactionType), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224296)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.Pdf417ErrorCorrectionLevel = (global::Neodynamic.WebControls.BarcodeProfessional.Pdf417ErrorCorrection)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.Pdf417ErrorCorrection), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224308)];
				if (value != null)
				{
					// Assigned with no try, so an exception from this setter reaches the outer
					// catch instead of being ignored, unlike the guarded string setters nearby.
					barcodeProfessional.Pdf417FileId = value;
				}
				barcodeProfessional.Pdf417Truncated = request.QueryString[ResourceStrings.GetString(2108224256)] != null;
				value = request.QueryString[ResourceStrings.GetString(2108224267)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.Pdf417ByteEncodingName = value;
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224280)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.PharmacodeBarsSpacing = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224355)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.PharmacodeThickBarWidth = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224367)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.PharmacodeThinBarWidth = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224379)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.PlanetHeightShortBar = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224327)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.PlanetHeightTallBar = double.Parse(value);
					}
					catch
					{
					}
				}
				barcodeProfessional.Postal4StateAddStartStopChar = request.QueryString[ResourceStrings.GetString(2108224339)] != null;
				value = request.QueryString[ResourceStrings.GetString(2108224416)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.Postal4StateBarsSpacing = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224428)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.Postal4StateTrackerBarHeight = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224441)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.Postal4StateTrackerBarWidth = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224390)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.PostnetHeightShortBar = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224402)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.PostnetHeightTallBar = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224414)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.QRCodeEncoding = (global::Neodynamic.WebControls.BarcodeProfessional.QRCodeEncoding)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.QRCodeEncoding), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224488)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.QRCodeErrorCorrectionLevel = (global::Neodynamic.WebControls.BarcodeProfessional.QRCodeErrorCorrectionLevel)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.QRCodeErrorCorrectionLevel), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224499)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.QRCodeVersion = (global::Neodynamic.WebControls.BarcodeProfessional.QRCodeVersion)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.QRCodeVersion), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224509)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.QuietZoneWidth = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224454)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.Rotate = (global::Neodynamic.WebControls.BarcodeProfessional.Rotate)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.Rotate), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108218217)];
				if (value != null)
				{
					// Text is taken verbatim, without the second URL decode applied to the data
					// and pattern parameters.
					barcodeProfessional.Text = value;
				}
				value = request.QueryString[ResourceStrings.GetString(2108224464)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.TopMargin = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224473)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.UpcESystem = (global::Neodynamic.WebControls.BarcodeProfessional.UpcE)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.UpcE), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224036)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.UspsFimPattern = (global::Neodynamic.WebControls.BarcodeProfessional.FIM)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.FIM), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224046)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.UspsHorizontalBarsCount = int.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224056)];
				if (value != null)
				{
					try
					{
						// The same key is read for six module-size properties: AztecCodeModuleSize
						// here, then DataMatrix, QRCode, HanXinCode, JABCode and Ultracode. One
						// value sets all of them. Because each reparses the same text, a bad
						// number leaves each of them unchanged.
						barcodeProfessional.AztecCodeModuleSize = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224056)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.DataMatrixModuleSize = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224056)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.QRCodeModuleSize = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224056)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.HanXinCodeModuleSize = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224001)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.TopPadding = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224012)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.LeftPadding = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224023)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.RightPadding = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224098)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.BottomPadding = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224109)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.BarWidthAdjustment = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224119)];
				if (value != null && value.Length > 0)
				{
					// An empty value counts as absent here, so HumanReadableText keeps its current
					// value rather than being blanked.
					barcodeProfessional.HumanReadableText = value;
				}
				value = request.QueryString[ResourceStrings.GetString(2108224065)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.MaxiCodeMode = (global::Neodynamic.WebControls.BarcodeProfessional.MaxiCodeModes)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.MaxiCodeModes), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				barcodeProfessional.MaxiCodeProcessTilde = request.QueryString[ResourceStrings.GetString(2108224075)] != null;
				value = request.QueryString[ResourceStrings.GetString(2108224086)];
				if (value != null)
				{
					try
					{
						// Symbol count and index are parsed separately and passed on as given, as
						// with the PDF417 segment pair.
						barcodeProfessional.MaxiCodeSymbolCount = int.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224161)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.MaxiCodeSymbolIndex = int.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224172)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.MicroQRCodeVersion = (global::Neodynamic.WebControls.BarcodeProfessional.MicroQRCodeVersion)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.MicroQRCodeVersion), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224182)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.MsiChecksum = (global::Neodynamic.WebControls.BarcodeProfessional.MsiChecksum)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.MsiChecksum), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224131)];
				if (value != null && value.Length > 0)
				{
					// Same rule as HumanReadableText: only a non-empty encoding name is applied,
					// and an empty one leaves the control's setting.
					barcodeProfessional.QRCodeByteEncodingName = value;
				}
				value = request.QueryString[ResourceStrings.GetString(2108224142)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.SegmentsPerRow = int.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224152)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.TiffCompression = (global::Neodynamic.WebControls.BarcodeProfessional.TiffCompression)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.TiffCompression), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				// The same always-assigned flag rule as for Font above, applied to the separate
				// TextFont object.
				barcodeProfessional.TextFont.Bold = request.QueryString[ResourceStrings.GetString(2108224228)] != null;
				barcodeProfessional.TextFont.Italic = request.QueryString[ResourceStrings.GetString(2108224240)] != null;
				barcodeProfessional.TextFont.Strikeout = request.QueryString[ResourceStrings.GetString(2108224252)] != null;
				barcodeProfessional.TextFont.Underline = request.QueryString[ResourceStrings.GetString(2108224200)] != null;
				value = request.QueryString[ResourceStrings.GetString(2108224212)];
				if (value != null)
				{
					barcodeProfessional.TextFont.Name = value;
				}
				value = request.QueryString[ResourceStrings.GetString(2108223776)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.TextFont.Size = global::System.Web.UI.WebControls.FontUnit.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108223789)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.TextForeColor = global::System.Drawing.ColorTranslator.FromHtml(value);
					}
					catch
					{
					}
				}
				// Tilde processing for Aztec and QR is switched on by key presence only, like the
				// Data Matrix, MaxiCode, Han Xin and DotCode tilde flags elsewhere.
				barcodeProfessional.AztecCodeProcessTilde = request.QueryString[ResourceStrings.GetString(2108223801)] != null;
				barcodeProfessional.QRCodeProcessTilde = request.QueryString[ResourceStrings.GetString(2108223748)] != null;
				value = request.QueryString[ResourceStrings.GetString(2108223759)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.DataMatrixSymbolCount = int.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108223770)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.DataMatrixSymbolIndex = int.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108223845)];
				if (value != null)
				{
					try
					{
						// Guarded by a try, so a setter exception here is ignored, unlike the
						// unguarded Pdf417FileId assignment earlier.
						barcodeProfessional.DataMatrixFileId = value;
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108223857)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.MICRCharHeight = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108223870)];
				if (value != null)
				{
					try
					{
						// MICR spacing and widths are passed as raw strings, unlike MICRCharHeight
						// just above, which is parsed as a number.
						barcodeProfessional.MICRCharSpacing = value;
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108223819)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.MICRCharWidths = value;
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108223832)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.DataMatrixByteEncodingName = value;
					}
					catch
					{
					}
				}
				barcodeProfessional.EanUpcAutoBWAfor1278DigitsEnabled = request.QueryString[ResourceStrings.GetString(2108223907)] != null;
				value = request.QueryString[ResourceStrings.GetString(2108223919)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.EanUpcMagnificationFactor = float.Parse(value);
					}
					catch
					{
					}
				}
				barcodeProfessional.HibcUseIsoIec15434Encoding = request.QueryString[ResourceStrings.GetString(2108223930)] != null;
				value = request.QueryString[ResourceStrings.GetString(2108223879)];
				if (value == null)
				{
					// Both format patterns are always assigned. They get an empty string when
					// absent, or otherwise the value decoded a second time, as with the data
					// parameter. A pattern whose text contains a percent sign followed by two hex
					// digits is therefore changed by that second pass.
					barcodeProfessional.CodeFormatPattern = string.Empty;
				}
				else
				{
					barcodeProfessional.CodeFormatPattern = global::System.Web.HttpUtility.UrlDecode(value);
				}
				value = request.QueryString[ResourceStrings.GetString(2108223889)];
				if (value == null)
				{
					barcodeProfessional.TextFormatPattern = string.Empty;
				}
				else
				{
					barcodeProfessional.TextFormatPattern = global::System.Web.HttpUtility.UrlDecode(value);
				}
				barcodeProfessional.SnapsToDevicePixels = request.QueryString[ResourceStrings.GetString(2108223899)] != null;
				value = request.QueryString[ResourceStrings.GetString(2108223973)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.HanXinCodeByteEncodingName = value;
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108223985)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.HanXinCodeEncoding = (global::Neodynamic.WebControls.BarcodeProfessional.HanXinCodeEncoding)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.HanXinCodeEncoding), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108223996)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.HanXinCodeErrorCorrectionLevel = (global::Neodynamic.WebControls.BarcodeProfessional.HanXinCodeErrorCorrectionLevel)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.HanXinCodeErrorCorrectionLevel), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108223944)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.HanXinCodeVersion = (global::Neodynamic.WebControls.BarcodeProfessional.HanXinCodeVersion)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.HanXinCodeVersion), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				barcodeProfessional.HanXinCodeProcessTilde = request.QueryString[ResourceStrings.GetString(2108223955)] != null;
				value = request.QueryString[ResourceStrings.GetString(2108223967)];
				if (value != null)
				{
					try
					{
						// Left and right marks are separate keys of the same ItfHmark enum and are
						// applied independently.
						barcodeProfessional.Itf14LeftHMark = (global::Neodynamic.WebControls.BarcodeProfessional.ItfHmark)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.ItfHmark), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108223529)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.Itf14RightHMark = (global::Neodynamic.WebControls.BarcodeProfessional.ItfHmark)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.ItfHmark), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108223539)];
				if (value != null)
				{
					// Image pattern and logo are passed to the control as raw strings; how they
					// are resolved is decided there.
					barcodeProfessional.ArtBarImagePattern = value;
				}
				value = request.QueryString[ResourceStrings.GetString(2108223550)];
				if (value != null)
				{
					barcodeProfessional.ArtLogoImage = value;
				}
				value = request.QueryString[ResourceStrings.GetString(2108223496)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.ArtLogoImagePosition = (global::Neodynamic.WebControls.BarcodeProfessional.LogoPosition)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.LogoPosition), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108223507)];
				if (value != null)
				{
					try
					{
						// Opacity and percentage are plain int parses. Any range check happens in
						// the setters, and a rejection there is swallowed.
						barcodeProfessional.ArtLogoImageOpacity = int.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108223518)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.ArtLogoImagePercentage = int.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108223595)];
				if (value != null)
				{
					try
					{
						// ErrorBehavior is applied only here, near the end. Failures before this
						// point, such as an unknown symbology or bad Base64, are handled with the
						// control's default. Failures after it, including rendering, use the
						// requested behavior. An unparseable value keeps the default.
						barcodeProfessional.ErrorBehavior = (global::Neodynamic.WebControls.BarcodeProfessional.ErrorBehavior)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.ErrorBehavior), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				barcodeProfessional.MaxiCodeDrawPixelBasedSymbol = request.QueryString[ResourceStrings.GetString(2108223604)] != null;
				barcodeProfessional.GS1DataStrictValidation = request.QueryString[ResourceStrings.GetString(2108223553)] != null;
				value = request.QueryString[ResourceStrings.GetString(2108223566)];
				if (value != null)
				{
					try
					{
						// DotCodeAspectRatio takes the raw string rather than a parsed number.
						barcodeProfessional.DotCodeAspectRatio = value;
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108223579)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.DotCodeColumns = int.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108223655)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.DotCodeRows = int.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108223667)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.DotCodeModuleShape = (global::Neodynamic.WebControls.BarcodeProfessional.DotCodeModuleShape)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.DotCodeModuleShape), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108223616)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.DotCodeModuleSize = double.Parse(value);
					}
					catch
					{
					}
				}
				barcodeProfessional.DotCodeProcessTilde = request.QueryString[ResourceStrings.GetString(2108223629)] != null;
				// FitProportional is a presence flag, read separately from the FitBarsAreaToSize
				// pair earlier.
				barcodeProfessional.FitProportional = request.QueryString[ResourceStrings.GetString(2108223642)] != null;
				value = request.QueryString[ResourceStrings.GetString(2108223717)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.BorderRadius = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108223727)];
				if (value != null)
				{
					try
					{
						// The number is paired with a unit type that BarcodeHelpers.ToUnitType
						// derives from BarcodeUnit, so the same value means different sizes under
						// different units. This is why BarcodeUnit is parsed near the top.
						barcodeProfessional.Height = new global::System.Web.UI.WebControls.Unit(double.Parse(value), BarcodeHelpers.ToUnitType(barcodeProfessional.BarcodeUnit));
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108223740)];
				if (value != null)
				{
					try
					{
						// Width follows the same rule as Height, and the two are independent, so
						// either can be set alone.
						barcodeProfessional.Width = new global::System.Web.UI.WebControls.Unit(double.Parse(value), BarcodeHelpers.ToUnitType(barcodeProfessional.BarcodeUnit));
					}
					catch
					{
					}
				}
				// Inverted flag: AutoSize stays true unless the key's value equals one fixed
				// resource string exactly, using case-sensitive string equality. An absent key
				// yields null, which never equals it, so the default here is true, and any other
				// value also leaves it true.
				barcodeProfessional.AutoSize = !(request.QueryString[ResourceStrings.GetString(2108223688)] == ResourceStrings.GetString(2108218617));
				// Same inverted rule: stays true unless the value exactly matches that fixed
				// string.
				barcodeProfessional.DataMatrixIncludeRectFormatsInAutoMode = !(request.QueryString[ResourceStrings.GetString(2108223698)] == ResourceStrings.GetString(2108218617));
				value = request.QueryString[ResourceStrings.GetString(2108223710)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.ChannelCode = int.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108198696)];
				if (value != null)
				{
					try
					{
						// Eight color fields share the FromHtml rule. Each has its own key and
						// try, so any subset can be supplied.
						barcodeProfessional.Pharmacode2DColorField1 = global::System.Drawing.ColorTranslator.FromHtml(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108198710)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.Pharmacode2DColorField2 = global::System.Drawing.ColorTranslator.FromHtml(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108198660)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.Pharmacode2DColorField3 = global::System.Drawing.ColorTranslator.FromHtml(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108198674)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.Pharmacode2DColorField4 = global::System.Drawing.ColorTranslator.FromHtml(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108198752)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.Pharmacode2DColorField5 = global::System.Drawing.ColorTranslator.FromHtml(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108198766)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.Pharmacode2DColorField6 = global::System.Drawing.ColorTranslator.FromHtml(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108198780)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.Pharmacode2DColorField7 = global::System.Drawing.ColorTranslator.FromHtml(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108198730)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.Pharmacode2DColorField8 = global::System.Drawing.ColorTranslator.FromHtml(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108198744)];
				if (value != null)
				{
					try
					{
						// Pharmacode2DColorFields is a separate enum key, read after and
						// independently of the eight colors above.
						barcodeProfessional.Pharmacode2DColorFields = (global::Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DColorFields)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DColorFields), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108198821)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.Pharmacode2DTriggerMark = (global::Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DTriggerMark)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DTriggerMark), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224056)];
				if (value != null)
				{
					try
					{
						// The shared module-size key once more, here feeding JABCodeModuleSize.
						barcodeProfessional.JABCodeModuleSize = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108198834)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.JABCodeColors = int.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108198845)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.JABCodeSymbolCount = int.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108198793)];
				if (value != null)
				{
					try
					{
						// These three JAB Code settings take raw strings; any format they must
						// follow is enforced, if at all, by the setters.
						barcodeProfessional.JABCodeSymbolEccLevel = value;
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108198807)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.JABCodeSymbolPosition = value;
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108198883)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.JABCodeSymbolVersion = value;
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108198895)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.RectMicroQRCodeVersion = (global::Neodynamic.WebControls.BarcodeProfessional.RectMicroQRCodeVersion)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.RectMicroQRCodeVersion), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108224056)];
				if (value != null)
				{
					try
					{
						// Ultracode module size is the sixth property driven by the shared
						// module-size key.
						barcodeProfessional.UltracodeModuleSize = double.Parse(value);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108198906)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.UltracodeErrorCorrection = (global::Neodynamic.WebControls.BarcodeProfessional.UltracodeErrorCorrection)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.UltracodeErrorCorrection), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108198853)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.QRCodeMask = (global::Neodynamic.WebControls.BarcodeProfessional.QRCodeMask)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.QRCodeMask), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108198863)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.ArtFinderShape = (global::Neodynamic.WebControls.BarcodeProfessional.ArtFinderShape)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.ArtFinderShape), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				value = request.QueryString[ResourceStrings.GetString(2108198873)];
				if (value != null)
				{
					try
					{
						barcodeProfessional.ArtModuleShape = (global::Neodynamic.WebControls.BarcodeProfessional.ArtModuleShape)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.ArtModuleShape), value, ignoreCase: true);
					}
					catch
					{
					}
				}
				// Output format selection. With no format key, the browser capability data
				// decides: its preferred image MIME type is used both as the response content type
				// and as the format argument to GetBarcodeImage.
				value = request.QueryString[ResourceStrings.GetString(2108198435)];
				if (value == null)
				{
					// The content type is set before rendering. If GetBarcodeImage throws, the
					// error branches that write a PNG replace it, while a rethrow leaves it as set
					// here.
					response.ContentType = request.Browser.PreferredImageMime;
					response.BinaryWrite(barcodeProfessional.GetBarcodeImage(request.Browser.PreferredImageMime));
				}
				else if (value.ToLower() == ResourceStrings.GetString(2108198446))
				{
					// The request value is lowercased with ToLower, which follows the current
					// culture, and compared with a fixed resource string. The same MIME string
					// then serves as content type and format argument, so the two always agree.
					response.ContentType = ResourceStrings.GetString(2108198457);
					response.BinaryWrite(barcodeProfessional.GetBarcodeImage(ResourceStrings.GetString(2108198457)));
				}
				else if (value.ToLower() == ResourceStrings.GetString(2108198418) || value.ToLower() == ResourceStrings.GetString(2108198428))
				{
					// Two accepted spellings lead to one MIME type, used for both the header and
					// the rendering call.
					response.ContentType = ResourceStrings.GetString(2108198501);
					response.BinaryWrite(barcodeProfessional.GetBarcodeImage(ResourceStrings.GetString(2108198501)));
				}
				else
				{
					// Fallback for all other values: the text is parsed as BarcodeImageFormat,
					// defaulting to Gif when it does not match. An unknown format name still
					// produces an image rather than an error.
					global::Neodynamic.WebControls.BarcodeProfessional.BarcodeImageFormat barcodeImageFormat = global::Neodynamic.WebControls.BarcodeProfessional.BarcodeImageFormat.Gif;
					try
					{
						barcodeImageFormat = (global::Neodynamic.WebControls.BarcodeProfessional.BarcodeImageFormat)global::System.Enum.Parse(typeof(global::Neodynamic.WebControls.BarcodeProfessional.BarcodeImageFormat), value, ignoreCase: true);
					}
					catch
					{
					}
					// The content type is a fixed prefix plus the lowercased ImageFormat name; for
					// ImageFormat.Png, ToString gives Png, so the suffix is png.
					global::System.Drawing.Imaging.ImageFormat imageFormat = global::Neodynamic.WebControls.BarcodeProfessional.BarcodeProfessional.ToImageFormat(barcodeImageFormat);
					response.ContentType = ResourceStrings.GetString(2108198466) + imageFormat.ToString().ToLower();
					response.BinaryWrite(barcodeProfessional.GetBarcodeImage(imageFormat));
				}
			}
			catch (global::System.Exception ex)
			{
				// Reached by any exception not swallowed above, including the symbology and Base64
				// failures and rendering errors. ErrorBehavior is read at this moment, so it
				// reflects the query value only if the failure came after that parameter was
				// applied.
				if (barcodeProfessional.ErrorBehavior == global::Neodynamic.WebControls.BarcodeProfessional.ErrorBehavior.BlankImage)
				{
					// The using blocks dispose both the bitmap and the stream. ToArray copies the
					// bytes out first, so the array written to the response stays valid after
					// disposal.
					using (global::System.Drawing.Bitmap bitmap = BitmapUtils.CreateBlankImage())
					{
						using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream())
						{
							// The error image is PNG whatever format was requested, and the
							// content type is reset to match.
							bitmap.Save(memoryStream, global::System.Drawing.Imaging.ImageFormat.Png);
							response.ContentType = ResourceStrings.GetString(2108198479);
							response.BinaryWrite(memoryStream.ToArray());
						}
					}
				}
				else if (barcodeProfessional.ErrorBehavior == global::Neodynamic.WebControls.BarcodeProfessional.ErrorBehavior.ErrorDescriptionImage)
				{
					// The exception message is drawn as text. For an unknown symbology that is the
					// fixed resource message, not the original parse error.
					using (global::System.Drawing.Bitmap bitmap = BitmapUtils.RenderTextImage(ex.Message))
					{
						using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream())
						{
							bitmap.Save(memoryStream, global::System.Drawing.Imaging.ImageFormat.Png);
							response.ContentType = ResourceStrings.GetString(2108198479);
							response.BinaryWrite(memoryStream.ToArray());
						}
					}
				}
				else if (barcodeProfessional.ErrorBehavior == global::Neodynamic.WebControls.BarcodeProfessional.ErrorBehavior.ThrowException)
				{
					// The exception leaves the handler to its caller, and any content type set
					// earlier remains on the response. If ErrorBehavior matches none of the three
					// values checked, nothing is written and the exception ends here.
					throw ex;
				}
			}
		}
	}
}
