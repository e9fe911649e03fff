// GS1-128 and the symbologies built on it (SSCC-18, SCC-14, EAN-14, FedEx Ground 96, USPS PIC,
// VICS BOL and SCAC PRO, USPS container): part 001's Gs1128Barcode2, FedExGround96Barcode,
// Gs1Barcode, ValidatedNumericBarcode, SsccEncoder and LeadingCharBarcode (the classes its engine
// builds for these symbologies), ported onto this part's BarcodeBase under the names
// RenderOptions.Build calls them by. Its GS1 element-string helpers are read by the EAN/UPC,
// composite, GS1 QR Code, Data Matrix and DataBar encoders too (under the names after them).
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// Barcode class for GS1-128 and GS1-128 Composite (CC-A, CC-B or CC-C) barcodes
/// </summary>
internal class AddOnValidator : BarcodeBase
{
	/// <summary>
	/// Each constant is a Code 128 codeword kept as a char whose numeric value is the codeword
	/// value, so it can index patterns directly. 'g', 'h' and 'i' are 103, 104 and 105 (Start A, B,
	/// C), 'c', 'd' and 'e' are 99, 100 and 101 (Code C, B, A), and 'f' is 102 (FNC1). The codeword
	/// strings built below mix these with data codewords of the same char type.
	/// </summary>
	private const char StartA = 'g';
	private const char StartB = 'h';
	private const char StartC = 'i';
	private const char CodeC = 'c';
	private const char CodeB = 'd';
	private const char CodeA = 'e';
	private const char Fnc1 = 'f';
	/// <summary>
	/// Char 200 marks an FNC1 position in the input text, not in the codeword string.
	/// ExpandAiString inserts it after variable-length fields, and the encoders turn it into the
	/// Fnc1 codeword. The readable-text helpers use it as a field separator or strip it.
	/// </summary>
	private const char Fnc1Input = '\u00C8';

	/// <summary>
	/// Bar patterns indexed by codeword value. The static constructor loads 106 entries, so every
	/// codeword value from 0 to 105 has one, and so does the check character, which is always below
	/// 103.
	/// </summary>
	private static string[] patterns;
	/// <summary>
	/// Readable text that BuildBars passes to SetResult. Subclasses overwrite it after calling the
	/// base BuildBars, so their value is the one passed on last.
	/// </summary>
	protected string EncodedData;
	/// <summary>
	/// Keys are AI numbers stored as ints, so leading zeros are lost: both "00" and "0" read key 0.
	/// Values are the total field length including the AI digits, or -1 for variable length. A
	/// missing key means ExpandAiString and ToParenthesizedAi treat the AI as unknown.
	/// </summary>
	private static Hashtable aiLengths;
	private static string patternTag;
	/// <summary>
	/// Set only when a composite is requested, as the codeword count after the linkage codewords
	/// plus two. BuildBars uses it for the minimum-size gate of 9, to derive the horizontal offset
	/// in modes 1 and 2, and as the column count of the mode 3 symbol.
	/// </summary>
	internal int ModuleCount;
	/// <summary>
	/// 0 means no composite, 1 tries CompositeEncoderA, 2 tries MicroPdf417Barcode and 3 uses
	/// Pdf417FixedBarcode. Validate forces 0 when the composite text is missing or invalid.
	/// BuildBars moves 1 to 2, and 2 to 3, when a composite encoder throws.
	/// </summary>
	internal short CompositeMode;
	/// <summary>
	/// Text after the first '|' of the input, set by Validate; it stays empty when the input holds
	/// no '|'.
	/// </summary>
	private string compositeData = string.Empty;
	/// <summary>
	/// Read through GetGs1Enabled; when true, IsValidInput runs the full AI validation instead of
	/// the character-set test.
	/// </summary>
	private bool rawInput;
	/// <summary>
	/// Three-char codes that ValidateIssuerPrefix and ValidateIssuerPrefixAlt accept as the first
	/// three chars of a value. knownPrefixes plays the same part for the ValidateKnownPrefix
	/// methods.
	/// </summary>
	private static string[] issuerPrefixes;
	private static string[] knownPrefixes;

	/// <summary>
	/// Runs once before the class is first used and fills every shared table. All of them are
	/// static and are read without null checks, so the AI table and the pattern list must be ready
	/// before any encode or validate call.
	/// </summary>
	static AddOnValidator()
	{
		aiLengths = new Hashtable();
		patternTag = ResourceStrings.GetString(-1988564156);

		// Strings are loaded in id order. Repeated ids only repeat entries, which does not change
		// the Array.IndexOf lookups that read this list.
		issuerPrefixes = LoadStrings(new int[] {
			-1988584397, -1988575677, -1988584391, -1988563232, -1988584505, -1988575677, -1988584499, -1988584485, -1988584485, -1988563280,
			-1988584479, -1988584465, -1988584459, -1988575677, -1988584573, -1988584567, -1988584553, -1988584547, -1988584533, -1988584527,
			-1988575677, -1988584513, -1988584635, -1988584621, -1988584615, -1988584601, -1988584595, -1988584581, -1988584505, -1988575671,
			-1988584703, -1988584689, -1988584683, -1988584505, -1988584669, -1988584663, -1988584635, -1988584649, -1988563504, -1988584643,
			-1988584757, -1988584751, -1988584737, -1988584757, -1988584757, -1988584731, -1988584717, -1988584711, -1988584459, -1988584459,
			-1988584825, -1988584819, -1988584805, -1988584799, -1988584757, -1988584785, -1988584779, -1988584635, -1988584893, -1988584887,
			-1988584873, -1988584867, -1988575677, -1988563578, -1988584853, -1988584847, -1988584485, -1988584833, -1988584505, -1988584955,
			-1988563640, -1988584505, -1988584757, -1988563600, -1988575677, -1988563620, -1988575677, -1988584941, -1988584853, -1988584935,
			-1988575677, -1988575677, -1988575677, -1988584921, -1988575677, -1988584757, -1988584915, -1988584901, -1988575677, -1988585023,
			-1988585009, -1988575677, -1988584853, -1988584485, -1988575677, -1988584505, -1988563756, -1988585003, -1988584989, -1988584635,
			-1988584983, -1988563824, -1988584505, -1988584459, -1988575677, -1988584969, -1988584963, -1988585077, -1988585071, -1988584615,
			-1988585057, -1988585051, -1988585037, -1988585031, -1988575677, -1988585003, -1988585145, -1988575677, -1988585139, -1988585125,
			-1988585003, -1988585119, -1988585105, -1988585099, -1988584459, -1988585213, -1988585207, -1988585193, -1988585187, -1988585173,
			-1988575677, -1988585167, -1988585153, -1988585275, -1988585261, -1988585255, -1988585241, -1988575677, -1988575677, -1988585235,
			-1988585221, -1988585343, -1988585329, -1988585323, -1988585309, -1988584635, -1988575677, -1988584505, -1988575677, -1988585303,
			-1988585289, -1988575677, -1988585283, -1988585397, -1988585391, -1988584505, -1988585377, -1988575677, -1988585371, -1988575677,
			-1988584485, -1988585357, -1988585351, -1988585465, -1988585459, -1988585275, -1988584459, -1988585445, -1988575677, -1988584921,
			-1988584785, -1988585439, -1988584635, -1988585425, -1988584785, -1988584459, -1988584505, -1988584689, -1988585419, -1988585533,
			-1988584505, -1988585527, -1988584505, -1988585513, -1988585507, -1988585493, -1988585487, -1988584785, -1988585473, -1988575677,
			-1988584505, -1988585595, -1988575677, -1988585581, -1988585575, -1988585561, -1988575677, -1988585555, -1988584485, -1988584485,
			-1988575677, -1988575677, -1988584485, -1988585541, -1988575677, -1988585663, -1988585649, -1988584635, -1988585643, -1988585629,
			-1988585623, -1988585609, -1988584867, -1988585603, -1988575677, -1988575677, -1988585717, -1988585711, -1988585275, -1988585697,
			-1988575677, -1988585691, -1988585677, -1988585671, -1988584689, -1988585785, -1988585779, -1988585241, -1988585765, -1988585759,
			-1988585745, -1988585739, -1988585853, -1988585847, -1988585833, -1988584505, -1988584635, -1988584785, -1988585827, -1988585813,
			-1988585807, -1988585793, -1988585915, -1988584505, -1988584459, -1988585901, -1988585895, -1988585881, -1988585003, -1988584505,
			-1988584505, -1988585875, -1988585861, -1988585983, -1988585969, -1988585963, -1988585949, -1988585943, -1988584505, -1988584505,
			-1988584921, -1988585357, -1988585929, -1988585923, -1988586037, -1988586031, -1988586017, -1988586011, -1988585997, -1988585991,
			-1988586105, -1988586099, -1988586085, -1988586079, -1988586065 });

		knownPrefixes = LoadStrings(new int[] {
			-1988586059, -1988584391, -1988563232, -1988586173, -1988563212, -1988586167, -1988586153, -1988563252, -1988586147, -1988563280,
			-1988584479, -1988584465, -1988584459, -1988586133, -1988563286, -1988584567, -1988584553, -1988584547, -1988584533, -1988563456,
			-1988586127, -1988584513, -1988586113, -1988584621, -1988584601, -1988584595, -1988586235, -1988586221, -1988584703, -1988586215,
			-1988586201, -1988586195, -1988584669, -1988563388, -1988586181, -1988584649, -1988584643, -1988563436, -1988584751, -1988563504,
			-1988584737, -1988586303, -1988586289, -1988584731, -1988584711, -1988586283, -1988586269, -1988584825, -1988584805, -1988586263,
			-1988586249, -1988586243, -1988584779, -1988584893, -1988584887, -1988586357, -1988586351, -1988563578, -1988586337, -1988584853,
			-1988584847, -1988563552, -1988584833, -1988586331, -1988584955, -1988563640, -1988586317, -1988563600, -1988563586, -1988563606,
			-1988584941, -1988586311, -1988584935, -1988586425, -1988586419, -1988576452, -1988586405, -1988586399, -1988586385, -1988584915,
			-1988586379, -1988586493, -1988586487, -1988585009, -1988563708, -1988586473, -1988586467, -1988563776, -1988586453, -1988563756,
			-1988586447, -1988584989, -1988586433, -1988584983, -1988563824, -1988586555, -1988586541, -1988584969, -1988584963, -1988585077,
			-1988585071, -1988584615, -1988585057, -1988585037, -1988585031, -1988586535, -1988586521, -1988585145, -1988586515, -1988585139,
			-1988585125, -1988586501, -1988585119, -1988585105, -1988585099, -1988586623, -1988585213, -1988585207, -1988585193, -1988585187,
			-1988585173, -1988586609, -1988585167, -1988585153, -1988585261, -1988585255, -1988586603, -1988586589, -1988586583, -1988585235,
			-1988585221, -1988586569, -1988585329, -1988585323, -1988585309, -1988586563, -1988586677, -1988586671, -1988586657, -1988585303,
			-1988585289, -1988586651, -1988585397, -1988586637, -1988585377, -1988586631, -1988585371, -1988586745, -1988586739, -1988585357,
			-1988586725, -1988585465, -1988585459, -1988586719, -1988585445, -1988586705, -1988586699, -1988584785, -1988585439, -1988586813,
			-1988585425, -1988586807, -1988586793, -1988586787, -1988584689, -1988585419, -1988585533, -1988586773, -1988586767, -1988586753,
			-1988585513, -1988585507, -1988585493, -1988585487, -1988586875, -1988586861, -1988586855, -1988586841, -1988585595, -1988586835,
			-1988585575, -1988585561, -1988586821, -1988586943, -1988585555, -1988586929, -1988586923, -1988586909, -1988586903, -1988586889,
			-1988585541, -1988586883, -1988585663, -1988585649, -1988586997, -1988586991, -1988585629, -1988585623, -1988585609, -1988586977,
			-1988586971, -1988586957, -1988585717, -1988585711, -1988585275, -1988586951, -1988585697, -1988587065, -1988585691, -1988587059,
			-1988587045, -1988587039, -1988585785, -1988585779, -1988585241, -1988585745, -1988587025, -1988587019, -1988585847, -1988585833,
			-1988587133, -1988587127, -1988587113, -1988585827, -1988585813, -1988585807, -1988587107, -1988587093, -1988587087, -1988587073,
			-1988585901, -1988587195, -1988585881, -1988585003, -1988584505, -1988587181, -1988585861, -1988585969, -1988585963, -1988587175,
			-1988585943, -1988587161, -1988587155, -1988587141, -1988587263, -1988587249, -1988587243, -1988587229, -1988587223 });

		// Field length (AI digits included) per application identifier; -1 means variable length
		aiLengths[0] = 20;
		// Worked example: AI 01 is two AI digits plus 14 data digits, so 16. ExpandAiString
		// rejects "(01)" followed by anything other than 14 chars, since 14 + 2 must equal 16. Key
		// 0 above is AI 00: 2 + 18 = 20.
		aiLengths[1] = 16;
		aiLengths[2] = 16;
		aiLengths[10] = -1;
		aiLengths[11] = 8;
		aiLengths[12] = 8;
		aiLengths[13] = 8;
		aiLengths[15] = 8;
		aiLengths[16] = 8;
		aiLengths[17] = 8;
		aiLengths[20] = 4;
		aiLengths[21] = -1;
		aiLengths[22] = -1;
		aiLengths[23] = -1;
		aiLengths[235] = -1;
		aiLengths[240] = -1;
		aiLengths[241] = -1;
		aiLengths[242] = -1;
		aiLengths[243] = -1;
		aiLengths[250] = -1;
		aiLengths[251] = -1;
		aiLengths[252] = -1;
		aiLengths[253] = -1;
		aiLengths[254] = -1;
		aiLengths[255] = -1;
		aiLengths[30] = -1;
		// Four-digit AIs 3100 to 3699 share one length, 4 AI digits plus 6 data digits = 10.
		// ValidateAiSequence separately demands six data chars for the subranges it handles.
		for (int i = 3100; i < 3700; i++)
			aiLengths[i] = 10;
		aiLengths[37] = -1;
		for (int i = 3900; i < 3940; i++)
			aiLengths[i] = -1;
		aiLengths[3940] = 8;
		aiLengths[3941] = 8;
		aiLengths[3950] = 8;
		aiLengths[3951] = 8;
		aiLengths[3952] = 8;
		aiLengths[3953] = 8;
		aiLengths[400] = -1;
		aiLengths[401] = -1;
		aiLengths[402] = 20;
		aiLengths[403] = -1;
		// AIs 410 to 417 are 3 AI digits plus 13 data digits = 16.
		for (int i = 410; i <= 417; i++)
			aiLengths[i] = 16;
		aiLengths[420] = -1;
		aiLengths[421] = -1;
		aiLengths[422] = 6;
		aiLengths[423] = -1;
		aiLengths[424] = 6;
		aiLengths[425] = 6;
		aiLengths[426] = 6;
		aiLengths[427] = -1;
		// The loop first marks 4300 to 4326 as variable. The assignments right after it override a
		// few of them with fixed lengths, so they must stay after the loop or it would reset them
		// to -1.
		for (int i = 4300; i <= 4326; i++)
			aiLengths[i] = -1;
		// 4307 and 4317 are 4 AI digits plus 2 data chars = 6. The next lines follow the same sum;
		// for example, 4324 is 4 + 10 = 14.
		aiLengths[4307] = aiLengths[4317] = 6;
		aiLengths[4321] = aiLengths[4322] = aiLengths[4323] = 5;
		aiLengths[4324] = aiLengths[4325] = 14;
		aiLengths[4326] = 10;
		// 7001 is 4 AI digits plus 13 data digits = 17.
		aiLengths[7001] = 17;
		aiLengths[7002] = -1;
		aiLengths[7003] = 14;
		aiLengths[7004] = -1;
		aiLengths[7005] = -1;
		aiLengths[7006] = 10;
		aiLengths[7007] = -1;
		aiLengths[7008] = -1;
		aiLengths[7009] = -1;
		aiLengths[7010] = -1;
		for (int i = 7020; i <= 7023; i++)
			aiLengths[i] = -1;
		for (int i = 7030; i < 7040; i++)
			aiLengths[i] = -1;
		aiLengths[7040] = 8;
		aiLengths[710] = -1;
		aiLengths[711] = -1;
		aiLengths[712] = -1;
		aiLengths[713] = -1;
		aiLengths[714] = -1;
		aiLengths[715] = -1;
		for (int i = 7230; i < 7240; i++)
			aiLengths[i] = -1;
		aiLengths[7240] = -1;
		// 8001 is 4 AI digits plus 14 data digits = 18.
		aiLengths[8001] = 18;
		aiLengths[8002] = -1;
		aiLengths[8003] = -1;
		aiLengths[8004] = -1;
		aiLengths[8005] = 10;
		aiLengths[8006] = 22;
		aiLengths[8007] = -1;
		aiLengths[8008] = -1;
		aiLengths[8009] = -1;
		aiLengths[8010] = -1;
		aiLengths[8011] = -1;
		aiLengths[8012] = -1;
		aiLengths[8013] = -1;
		aiLengths[8017] = -1;
		aiLengths[8018] = 22;
		aiLengths[8019] = -1;
		aiLengths[8020] = -1;
		aiLengths[8026] = 22;
		aiLengths[8100] = 10;
		aiLengths[8101] = 14;
		aiLengths[8102] = 6;
		aiLengths[8110] = -1;
		aiLengths[8111] = 8;
		aiLengths[8112] = -1;
		aiLengths[8113] = -1;
		aiLengths[8200] = -1;
		// AIs 90 to 99 are variable-length two-digit keys, so ToParenthesizedAi matches them on
		// its first, two-char try.
		for (int i = 90; i < 100; i++)
			aiLengths[i] = -1;

		// Code 128 bar patterns, indexed by codeword value
		patterns = LoadStrings(new int[] {
			-1988564492, -1988564607, -1988564590, -1988564577, -1988564568, -1988564555, -1988564666, -1988564653, -1988564644, -1988564631,
			-1988564614, -1988564729, -1988564720, -1988564707, -1988564690, -1988564677, -1988564796, -1988564783, -1988564766, -1988564753,
			-1988564744, -1988564859, -1988564842, -1988564829, -1988564820, -1988564807, -1988564918, -1988564905, -1988564896, -1988564883,
			-1988564866, -1988564981, -1988564972, -1988564959, -1988564942, -1988564929, -1988565048, -1988565035, -1988565018, -1988565005,
			-1988564996, -1988565111, -1988565094, -1988565081, -1988565072, -1988565059, -1988565170, -1988565157, -1988565148, -1988565135,
			-1988565246, -1988565233, -1988565224, -1988565211, -1988565194, -1988565309, -1988565300, -1988565287, -1988565270, -1988565257,
			-1988565376, -1988565363, -1988565346, -1988565333, -1988565324, -1988565439, -1988565422, -1988565409, -1988565400, -1988565387,
			-1988565498, -1988565485, -1988565476, -1988565463, -1988565446, -1988565561, -1988565552, -1988565539, -1988565522, -1988565509,
			-1988565628, -1988565615, -1988565598, -1988565585, -1988565576, -1988565691, -1988565674, -1988565661, -1988565652, -1988565639,
			-1988565750, -1988565737, -1988565728, -1988565715, -1988565698, -1988565813, -1988565804, -1988565791, -1988565774, -1988565761,
			-1988565880, -1988565867, -1988565850, -1988565837, -1988565828, -1988565943 });
	}

	/// <summary>
	/// constructor.
	/// </summary>		
	public AddOnValidator()
	{
	}

	/// <summary>
	/// Returns an array as long as ids, with the string for ids[i] at index i. A position in the id
	/// list is therefore the index callers read, which for patterns is the codeword value.
	/// </summary>
	private static string[] LoadStrings(int[] ids)
	{
		string[] result = new string[ids.Length];
		for (int i = 0; i < ids.Length; i++)
			result[i] = ResourceStrings.GetString(ids[i]);
		return result;
	}

	/// <summary>
	/// Returns true if the application identifier has a variable length field
	/// </summary>
	protected static bool IsVariableLength(int ai)
	{
		// An AI absent from the table is reported as not variable, so callers treat unknown AIs as
		// fixed length.
		if (!aiLengths.ContainsKey(ai))
			return false;
		return (int)aiLengths[ai] == -1;
	}

	/// <summary>
	/// Reports the flag that makes IsValidInput run full AI validation.
	/// </summary>
	public bool GetGs1Enabled()
	{
		return rawInput;
	}

	public void SetGs1Enabled(bool value)
	{
		rawInput = value;
	}

	/// <summary>
	/// Encodes GS1-128 composite
	/// </summary>		
	internal override void Validate()
	{
		// Null or empty text is rejected before splitting. The text is then split on '|': the part
		// before the first '|' becomes the linear text and the second part the composite text, and
		// any further parts are dropped. base.SetText is a non-virtual call, so a subclass SetText
		// override does not see the primary part.
		if (GetText() == null || GetText().Length == 0)
			throw new BarcodeException(10000);
		string[] arr = GetText().Split('|');
		base.SetText(arr[0]);
		compositeData = arr.Length > 1 ? arr[1] : string.Empty;

		// Runs on the primary part only, after the split, so neither the '|' nor the composite
		// text reaches the linear check.
		if (!IsValidInput(GetText()))
			throw new BarcodeException(11000);

		// CompositeMode drops to 0 (no composite) when there is no composite text or when that text
		// fails validation. Otherwise the mode set by the caller is kept.
		if (compositeData.Length > 0)
		{
			// Invalid composite text does not fail the symbol; it only turns the composite off,
			// and the linear part is still built.
			if (!IsValidInput(compositeData))
				CompositeMode = 0;
		}
		else
			CompositeMode = 0;
		// BuildBars runs last because it reads the primary text and CompositeMode as they were
		// settled above.
		base.Validate();

		BuildBars();
	}

	/// <summary>
	/// Method to check whether a string is supported (Encodable) by this encoding scheme(charset)
	/// </summary>
	/// <param name="str">The input string to check</param>
	/// <returns>true if supported; otherwise false</returns>
	public virtual bool IsValidInput(string str)
	{
		// With the GS1 flag on, validation errors come out as exceptions from ValidateAiSequence,
		// and any input that survives is accepted. Otherwise only the character set is tested.
		// Subclasses replace this with their own patterns.
		if (GetGs1Enabled())
		{
			ValidateAiSequence(str);
			return true;
		}
		return IsValidCharset(str);
	}

	/// <summary>
	/// Encodes GS1-128 primary text and the composite part
	/// </summary>		
	protected virtual void BuildBars()
	{
		string sbCodeWords;
		// Validate has already rejected empty input, so the text is non-empty here. A first char
		// of 0xD2, 0xD3 or 0xD4 selects the path where the text itself chooses the subsets; any
		// other first char lets EncodeCodewords choose them. Both paths first pass the text
		// through ExpandAiString.
		char first = GetText()[0];
		if (first == '\u00D2' || first == '\u00D3' || first == '\u00D4')
			sbCodeWords = EncodeExplicitSubsets(ExpandAiString(GetText()));
		else
			sbCodeWords = EncodeCodewords(ExpandAiString(GetText()));

		int i;
		// The linkage codeword appended below depends on the subset active at the end of the data
		// and on whether the mode is 3. Modes 1 and 2 always take the same string, so falling back
		// from 1 to 2 never needs a new linear encode.
		if (CompositeMode > 0)
		{
			char subset = ' ';

			//find Subset		
			for (i = sbCodeWords.Length - 1; i >= 0; i--)
			{
				// Scans backward so the last subset-setting codeword wins. Both encoders begin
				// their output with a start char, so a match is always found at index 0 at the
				// latest.
				if (sbCodeWords[i] == StartA || sbCodeWords[i] == StartB || sbCodeWords[i] == StartC || sbCodeWords[i] == CodeC || sbCodeWords[i] == CodeB || sbCodeWords[i] == CodeA)
				{
					subset = sbCodeWords[i];
					break;
				}
			}
			if (subset == StartA || subset == CodeA)
			{
				if (CompositeMode == 3)
					sbCodeWords = sbCodeWords + ResourceStrings.GetString(-1988587209);
				else
					sbCodeWords = sbCodeWords + ResourceStrings.GetString(-1988587201);
			}
			else if (subset == StartB || subset == CodeB)
			{
				if (CompositeMode == 3)
					sbCodeWords = sbCodeWords + ResourceStrings.GetString(-1988587321);
				else
					sbCodeWords = sbCodeWords + ResourceStrings.GetString(-1988587209);
			}
			else if (subset == StartC || subset == CodeC)
			{
				if (CompositeMode == 3)
					sbCodeWords = sbCodeWords + ResourceStrings.GetString(-1988587201);
				else
					sbCodeWords = sbCodeWords + ResourceStrings.GetString(-1988587321);
			}
			// Counts the codewords so far plus the check character and the closing pattern added
			// below. For example, a string of 11 codewords, linkage included, gives a ModuleCount
			// of 13.
			ModuleCount = sbCodeWords.Length + 2;
		}

		// check character
		int checksum = sbCodeWords[0];
		for (i = 1; i < sbCodeWords.Length; i++)
			checksum += i * sbCodeWords[i];
		checksum %= 103;
		sbCodeWords += ((char)checksum).ToString();

		// Each char's value indexes patterns, and the closing pattern, with its own tag, follows
		// the check character.
		for (i = 0; i < sbCodeWords.Length; i++)
			AddPattern(patterns[sbCodeWords[i]], patternTag);
		AddPattern(ResourceStrings.GetString(-1988565926), ResourceStrings.GetString(-1988564169));

		//Human readable part...
		if (GetDisplayCode())
		{
			// The readable text comes from the unexpanded input. Text matching the pattern read
			// here goes through ToFnc1Format with its FNC1 markers removed; other text goes
			// through ToParenthesizedAi.
			if (Regex.IsMatch(GetText(), ResourceStrings.GetString(-1988575121)))
				EncodedData = ToFnc1Format(GetText().Replace(Fnc1Input.ToString(), string.Empty));
			else
				EncodedData = ToParenthesizedAi(GetText());
			SetResult(EncodedData);
		}

		//Composite
		if (CompositeMode > 0 && ModuleCount >= 9)
		{
			BarcodeBase composite = null;
			// Fallback chain: if CompositeEncoderA throws, the next block tries MicroPDF417. If
			// that throws too, its catch switches to mode 3 and re-encodes. The mode 3 block has
			// no catch, so its exceptions leave BuildBars.
			if (CompositeMode == 1)
			{
				try
				{
					CompositeEncoderA encoder = new CompositeEncoderA();
					composite = encoder;
					encoder.Mode = 4;
					composite.SetText(compositeData);
					composite.SetBarWidth(GetBarWidth());
					composite.SetBarRatio(GetBarRatio());
					composite.Validate();
					// Merges the composite's render info into this symbol's before the bars are
					// combined.
					CopyProperties(composite);
				}
				catch
				{
					CompositeMode = 2;
				}
			}
			if (CompositeMode == 2)
			{
				try
				{
					MicroPdf417Barcode encoder = new MicroPdf417Barcode();
					composite = encoder;
					// The MicroPDF417 fallback is fixed at four columns and takes the composite
					// text plus the linear symbol's bar width and ratio.
					encoder.Columns = 4;
					composite.SetText(compositeData);
					composite.SetBarWidth(GetBarWidth());
					composite.SetBarRatio(GetBarRatio());
					composite.Validate();
					CopyProperties(composite);
				}
				catch
				{
					CompositeMode = 3;
					// The trailing codeword depends on the mode, so the linear symbol is encoded again.
					base.Validate();
					BuildBars();
					// The nested BuildBars has already drawn the mode 3 composite and combined the
					// bars. Returning here keeps this call from placing the failed MicroPDF417
					// result on top of that.
					return;
				}
			}
			if (CompositeMode == 3)
			{
				Pdf417FixedBarcode symbol = new Pdf417FixedBarcode();
				composite = symbol;
				// The PDF417 width follows the linear symbol: its column count is ModuleCount.
				symbol.Columns = ModuleCount;
				composite.SetText(compositeData);
				composite.SetBarWidth(GetBarWidth());
				composite.SetBarRatio(GetBarRatio());
				composite.Validate();
				CopyProperties(composite);
			}

			// Nothing is combined when the composite produced no bars. Otherwise the linear bars
			// are moved to their own collection and cleared here, so the result can be rebuilt top
			// to bottom: composite, separator row, then linear symbol.
			if (composite.GetRenderState().GetBars().Count > 0)
			{
				BarCollection linear = new BarCollection();
				linear.GetBars().AddRange(GetRenderState().GetBars());
				GetRenderState().GetBars().Clear();

				SymbolSize compositeBounds = composite.GetRenderState().GetSize();
				// Default for mode 3: the separator row and linear bars move right by seven bar
				// widths while the composite bars stay where they are.
				double offsetX = 7d * GetBarWidth();
				if (CompositeMode < 3)
				{
					// Modes 1 and 2 shift the composite instead. Example with bar width 1,
					// ModuleCount 13, a linear size X of 200 and a composite size X of 100:
					// extraColumns = (13 - 9) / 2 = 2, so offsetX = 200 - 22 - 3 - 100 = 75.
					// Integer division makes a ModuleCount of 14 give 2 as well.
					int extraColumns = (ModuleCount - 9) / 2;
					offsetX = linear.GetSize().GetX() - extraColumns * GetBarWidth() * 11d - 3d * GetBarWidth() - compositeBounds.GetX();
				}
				// The separator row is drawn at the composite's height, and the linear symbol
				// starts one bar width below it.
				double offsetY = compositeBounds.GetY();

				BarRect bar;
				// Only modes 1 and 2 move the composite bars; each bar is read, shifted and
				// written back at its index.
				if (CompositeMode != 3)
				{
					for (i = 0; i < composite.GetRenderState().GetBars().Count; i++)
					{
						bar = composite.GetRenderState().GetBars()[i];
						bar.SetX(bar.GetX() + offsetX);
						composite.GetRenderState().GetBars()[i] = bar;
					}
				}
				GetRenderState().GetBars().AddRange(composite.GetRenderState().GetBars());

				// separator row between the composite and the linear part
				double separatorShift = CompositeMode == 3 ? offsetX : 0d;
				// One separator bar fills each gap between neighbouring linear bars, from the
				// right edge of one to the left edge of the next, one bar width high. n linear
				// bars give n - 1 separator bars, so a single bar gives none. In mode 3 the row
				// takes the same offsetX as the linear bars.
				for (i = 0; i < linear.GetBars().Count - 1; i++)
				{
					BarRect current = linear.GetBars()[i];
					BarRect next = linear.GetBars()[i + 1];
					GetRenderState().GetBars().Add(new BarRect(separatorShift + current.GetX() + current.GetWidth(), offsetY, next.GetX() - (current.GetX() + current.GetWidth()), GetBarWidth(), true));
				}
				offsetY += GetBarWidth();

				// Moves every linear bar below the separator row and, in mode 3, right by offsetX.
				for (i = 0; i < linear.GetBars().Count; i++)
				{
					bar = linear.GetBars()[i];
					if (CompositeMode == 3)
						bar.SetX(bar.GetX() + offsetX);
					bar.SetY(bar.GetY() + offsetY);
					linear.GetBars()[i] = bar;
				}
				GetRenderState().GetBars().AddRange(linear.GetBars());
			}
		}
	}

	/// <summary>
	/// Adds each key of the source's render info to this symbol's, with its value. Nothing is added
	/// when the source has no entries.
	/// </summary>
	private void CopyProperties(BarcodeBase source)
	{
		if (source.GetRenderInfo().Count > 0)
		{
			foreach (object key in source.GetRenderInfo().Keys)
				GetRenderInfo().Add(key, source.GetRenderInfo()[key]);
		}
	}

	/// <summary>
	/// Turns a "(AI)data" string into AI digits and data with FNC1 after variable length fields
	/// </summary>
	internal static string ExpandAiString(string text)
	{
		// Text starting with the prefix read here is parsed group by group; other text is only
		// stripped of marker chars. Example: "(10)ABC(01)12345678901231" becomes "10ABC", then an
		// FNC1 marker, then "0112345678901231". AI 10 is variable and another group follows it, so
		// a marker is added; AI 01 passes the fixed check 14 + 2 = 16.
		string expanded;
		if (text.StartsWith(ResourceStrings.GetString(-1988572763)))
		{
			int open = 0;
			StringBuilder sb = new StringBuilder();
			// Each pass handles one group: the AI runs from open + 1 to the next ')', and its data
			// runs to the next '(' or to the end. The loop ends when no '(' follows.
			while (open >= 0)
			{
				int close = text.IndexOf(')', open);
				if (close < 0)
					throw new BarcodeException(11000);
				// A missing ')', an AI shorter than two chars, or an AI absent from aiLengths
				// throws BarcodeException 11000. int.Parse throws its own FormatException on
				// non-digits.
				string aiCode = text.Substring(open + 1, close - (open + 1));
				if (aiCode.Length < 2)
					throw new BarcodeException(11000);
				int aiNumber = int.Parse(aiCode);
				int fieldLength = aiLengths[aiNumber] != null ? (int)aiLengths[aiNumber] : 0;
				if (fieldLength == 0)
					throw new BarcodeException(11000);
				// The AI is rebuilt from the parsed number, so leading zeros are dropped: "(010)"
				// is written as "10". A single-digit result gets the prefix string read here
				// placed in front of it.
				aiCode = aiNumber.ToString();
				if (aiCode.Length == 1)
					aiCode = ResourceStrings.GetString(-1988559624) + aiCode;
				open = text.IndexOf('(', close);
				int end = open < 0 ? text.Length : open;
				sb.Append(aiCode + text.Substring(close + 1, end - (close + 1)));
				// Variable-length fields get an FNC1 marker only when another group follows. Fixed
				// fields must satisfy data length plus AI digits equal to the table length, or
				// 11000 is thrown.
				if (fieldLength < 0 || IsVariableLength(int.Parse(aiCode)))
				{
					if (open >= 0)
						sb.Append(Fnc1Input);
				}
				else if (end - close - 1 + aiCode.Length != fieldLength)
					throw new BarcodeException(11000);
			}
			expanded = sb.ToString();
		}
		else
			expanded = text;

		// Marker chars 0xCA to 0xCD are removed on both paths, so they never reach the codeword
		// encoders; only ToFnc1Format, on the readable-text path, reads them.
		return expanded.Replace('\u00CA'.ToString(), string.Empty)
			.Replace('\u00CB'.ToString(), string.Empty)
			.Replace('\u00CC'.ToString(), string.Empty)
			.Replace('\u00CD'.ToString(), string.Empty);
	}

	/// <summary>
	/// Keeps only chars 32 to 126, so FNC1 markers and other non-ASCII chars drop out of the
	/// readable text. Empty input gives an empty string.
	/// </summary>
	private static string StripNonPrintable(string text)
	{
		int length = text.Length;
		StringBuilder sb = new StringBuilder(length);
		for (int i = 0; i < length; i++)
		{
			char c = text[i];
			if (c >= ' ' && c <= '~')
				sb.Append(c);
		}
		return sb.ToString();
	}

	/// <summary>
	/// Checks that <paramref name="count"/> digits follow at <paramref name="index"/>, FNC1 characters skipped
	/// </summary>
	private bool IsNumericRun(string text, int index, int count)
	{
		// Digits are taken in pairs, and FNC1 markers between pairs are skipped, but a marker
		// inside a pair fails. For example, "12È34" with count 4 is true, while "1È234" is false.
		// The method returns true only when all count digits are found before the end; a marker
		// after the last pair is not examined.
		int length = text.Length;
		while (index < length && count > 0)
		{
			if (text[index] == Fnc1Input)
			{
				index++;
			}
			else
			{
				// Callers pass only 2 or 4, so pair is always 2, and the bound test makes sure
				// both chars of the pair exist.
				int pair = Math.Min(2, count);
				if (index + pair > length)
					return false;
				while (pair-- > 0)
				{
					char c = text[index++];
					if (c < '0' || c > '9')
						return false;
					count--;
				}
			}
		}
		return count == 0;
	}

	/// <summary>
	/// Encodes a digit run as subset C codewords; the first char of the result is the number of chars consumed
	/// </summary>
	private string EncodeNumericRun(string text, int index, int count)
	{
		// Callers first check IsNumericRun with the same count; this method assumes the digits are
		// there and reads without bounds checks. Example: "12È34" with count 4 gives codewords 12,
		// FNC1 and 34 and consumes 5 chars, so the result is char 5 followed by those three.
		// Callers add the first char to their position and append the rest from index 1.
		StringBuilder sb = new StringBuilder();
		int start = index;
		while (count > 0)
		{
			if (text[index] == Fnc1Input)
			{
				sb.Append(Fnc1);
				index++;
			}
			else
			{
				count -= 2;
				int high = text[index++] - 48;
				int low = text[index++] - 48;
				sb.Append((char)(high * 10 + low));
			}
		}
		return ((char)(index - start)).ToString() + sb.ToString();
	}

	/// <summary>
	/// Transforms the input data to Code 128 code words, choosing subsets automatically
	/// </summary>
	private string EncodeCodewords(string data)
	{
		// Empty data still yields Start B followed by FNC1. Every non-empty result also opens with
		// a start code followed by FNC1.
		StringBuilder codewords = new StringBuilder();
		int length = data.Length;
		if (length == 0)
		{
			codewords.Append(StartB);
			codewords.Append(Fnc1);
			return codewords.ToString();
		}

		int ch = data[0];
		char subset = StartB;
		int pos = 0;
		string run;
		// The first char picks the start subset: two leading digits pick C, a control char below
		// 32 picks A, and anything else picks B. In B, a leading FNC1 marker adds a second FNC1
		// codeword, and other chars take the value ch - 32; for example, 'A' (65) becomes 33.
		if (IsNumericRun(data, pos, 2))
		{
			subset = StartC;
			codewords.Append(subset);
			codewords.Append(Fnc1);
			run = EncodeNumericRun(data, pos, 2);
			pos += run[0];
			StringBuilderHelper.AppendSuffix(codewords, run, 1);
		}
		else if (ch < 32)
		{
			subset = StartA;
			codewords.Append(subset);
			codewords.Append(Fnc1);
			// Subset A maps control chars to ch + 64; for example, char 29 becomes 93.
			codewords.Append((char)(ch + 64));
			pos++;
		}
		else
		{
			codewords.Append(subset);
			codewords.Append(Fnc1);
			if (ch == Fnc1Input)
				codewords.Append(Fnc1);
			else
				codewords.Append((char)(ch - 32));
			pos++;
		}

		// Each pass consumes one char or one numeric run and may switch subset. Only Code A/B/C
		// switches are used, and each stays in force until the next switch.
		while (pos < length)
		{
			switch (subset)
			{
				case StartA:
					// From A or B, the code switches to C only for four digits: the switch plus
					// two pair codewords make three codewords, against four single digits. Two
					// digits alone stay in the current subset.
					if (IsNumericRun(data, pos, 4))
					{
						subset = StartC;
						codewords.Append(CodeC);
						run = EncodeNumericRun(data, pos, 4);
						pos += run[0];
						StringBuilderHelper.AppendSuffix(codewords, run, 1);
					}
					else
					{
						ch = data[pos++];
						// The FNC1 test must come first, because char 200 is also above 95 and
						// would otherwise force a switch to B.
						if (ch == Fnc1Input)
							codewords.Append(Fnc1);
						else if (ch > 95)
						{
							subset = StartB;
							codewords.Append(CodeB);
							codewords.Append((char)(ch - 32));
						}
						else if (ch < 32)
							codewords.Append((char)(ch + 64));
						else
							codewords.Append((char)(ch - 32));
					}
					break;
				case StartB:
					if (IsNumericRun(data, pos, 4))
					{
						subset = StartC;
						codewords.Append(CodeC);
						run = EncodeNumericRun(data, pos, 4);
						pos += run[0];
						StringBuilderHelper.AppendSuffix(codewords, run, 1);
					}
					else
					{
						ch = data[pos++];
						// The FNC1 test must precede the default ch - 32, which would turn char
						// 200 into codeword 168.
						if (ch == Fnc1Input)
							codewords.Append(Fnc1);
						else if (ch < 32)
						{
							subset = StartA;
							codewords.Append(CodeA);
							codewords.Append((char)(ch + 64));
						}
						else
							codewords.Append((char)(ch - 32));
					}
					break;
				// Subset C continues while two digits follow. A single digit or any other char
				// switches to A for control chars and to B for the rest. So in "1A" the "1" is
				// encoded in B as 49 - 32 = 17.
				case StartC:
					if (IsNumericRun(data, pos, 2))
					{
						run = EncodeNumericRun(data, pos, 2);
						pos += run[0];
						StringBuilderHelper.AppendSuffix(codewords, run, 1);
					}
					else
					{
						ch = data[pos++];
						if (ch == Fnc1Input)
							codewords.Append(Fnc1);
						else if (ch < 32)
						{
							subset = StartA;
							codewords.Append(CodeA);
							codewords.Append((char)(ch + 64));
						}
						else
						{
							subset = StartB;
							codewords.Append(CodeB);
							codewords.Append((char)(ch - 32));
						}
					}
					break;
			}
		}
		return codewords.ToString();
	}

	/// <summary>
	/// Formats AI digits and data as "(AI)data" text
	/// </summary>
	internal static string ToParenthesizedAi(string text)
	{
		// Works in the opposite direction to ExpandAiString. Each step skips leading FNC1 markers,
		// then tries AI prefixes of 2, 3 and 4 digits; the first one found in aiLengths with a
		// non-zero length wins. Example: "0112345678901231" followed by "10ABC" gives
		// "(01)12345678901231(10)ABC".
		StringBuilder sb = new StringBuilder();
		string fnc = Fnc1Input.ToString();
		try
		{
			while (true)
			{
				if (text.StartsWith(fnc))
				{
					text = text.Substring(1);
					continue;
				}

				int fieldLength = 0;
				int aiLength = 0;
				// For text starting "3103", the prefixes 31 and 310 have no entry, so the
				// four-digit AI 3103, with length 10, is used.
				for (int l = 2; l < 5; l++)
				{
					if (text.Length < l)
						break;
					object entry = aiLengths[int.Parse(text.Substring(0, l))];
					if (entry != null && (fieldLength = (int)entry) != 0)
					{
						aiLength = l;
						break;
					}
				}
				// Text that starts with no known AI ends the loop, and all of it is then appended
				// by the final StripNonPrintable.
				if (aiLength == 0)
					break;

				sb.Append('(').Append(text, 0, aiLength).Append(')');
				text = text.Substring(aiLength);
				if (fieldLength > 0)
				{
					// The data length is the table length minus the AI digits, e.g. 16 - 2 = 14
					// for AI 01. When no more than that remains, the loop stops and the final
					// append writes it, so a fixed field at the very end still appears.
					fieldLength -= aiLength;
					if (text.Length <= fieldLength)
						break;
					sb.Append(StripNonPrintable(text.Substring(0, fieldLength)));
					text = text.Substring(fieldLength);
				}
				else
				{
					// A variable field ends at the next FNC1 marker, which is consumed. Without a
					// marker, the rest of the text is the field, and the final append writes it.
					int separator = text.IndexOf(Fnc1Input);
					if (separator < 0)
						break;
					sb.Append(text, 0, separator);
					text = text.Substring(separator + 1);
				}
			}
		}
		catch
		{
		}
		// Any exception, such as int.Parse failing on a prefix that holds non-digits, ends parsing
		// without an error. The text left over is still appended with non-printable chars removed.
		sb.Append(StripNonPrintable(text));
		return sb.ToString();
	}

	/// <summary>
	/// Replaces AI markers (chars 202 to 205, followed by 2 to 5 AI digits) with parentheses
	/// </summary>
	internal static string ToFnc1Format(string text)
	{
		// Each marker char from 0xCA to 0xCD is followed by c - 200 AI digits, so 2 to 5. For
		// example, 0xCB (203) followed by "310" yields "(310)". Other chars are copied. When fewer
		// chars follow than the marker asks for, StringBuilder.Append throws
		// ArgumentOutOfRangeException.
		StringBuilder sb = new StringBuilder();
		int i = 0;
		while (i < text.Length)
		{
			char c = text[i];
			if (c >= '\u00CA' && c <= '\u00CD')
			{
				sb.Append('(');
				sb.Append(text, i + 1, c - 200);
				sb.Append(')');
				i += 1 + c - 200;
			}
			else
			{
				sb.Append(c);
				i++;
			}
		}
		return sb.ToString();
	}

	/// <summary>
	/// Transforms the input data to code words, using the subsets chosen in the text
	/// </summary>
	private string EncodeExplicitSubsets(string data)
	{
		// The text picks the subsets: 0xD2, 0xD3 and 0xD4 are replaced by the StartA, StartB and
		// StartC chars. The first of these becomes the start codeword, and later ones act as
		// switches. Unlike EncodeCodewords, no FNC1 is added after the start; FNC1 codewords
		// appear only where the text holds the marker.
		StringBuilder codewords = new StringBuilder();
		string text = data.Replace('\u00D2', StartA).Replace('\u00D3', StartB).Replace('\u00D4', StartC);
		char subset = text[0];
		codewords.Append(subset);
		int length = text.Length;
		int pos = 1;
		string run;
		while (pos < length)
		{
			int ch = text[pos];
			switch (subset)
			{
				// In A, control chars take ch + 64 and other chars ch - 32.
				case StartA:
					if (ch == StartC)
					{
						subset = StartC;
						codewords.Append(CodeC);
					}
					else if (ch == StartB)
					{
						subset = StartB;
						codewords.Append(CodeB);
					}
					else if (ch == Fnc1Input)
						codewords.Append(Fnc1);
					else if (ch < 32)
						codewords.Append((char)(ch + 64));
					else
						codewords.Append((char)(ch - 32));
					pos++;
					break;
				case StartB:
					if (ch == StartC)
					{
						subset = StartC;
						codewords.Append(CodeC);
					}
					else if (ch == StartA)
					{
						subset = StartA;
						codewords.Append(CodeA);
					}
					else if (ch == Fnc1Input)
						codewords.Append(Fnc1);
					else
						codewords.Append((char)(ch - 32));
					pos++;
					break;
				// In C, switch chars are tested before digits. Digit pairs are then taken as in
				// EncodeCodewords, and a single leftover char switches to A or B on its own.
				case StartC:
					if (ch == StartB)
					{
						subset = StartB;
						codewords.Append(CodeB);
						pos++;
					}
					else if (ch == StartA)
					{
						subset = StartA;
						codewords.Append(CodeA);
						pos++;
					}
					else if (IsNumericRun(text, pos, 2))
					{
						run = EncodeNumericRun(text, pos, 2);
						pos += run[0];
						StringBuilderHelper.AppendSuffix(codewords, run, 1);
					}
					else
					{
						ch = text[pos++];
						if (ch == Fnc1Input)
							codewords.Append(Fnc1);
						else if (ch < 32)
						{
							subset = StartA;
							codewords.Append(CodeA);
							codewords.Append((char)(ch + 64));
						}
						else
						{
							subset = StartB;
							codewords.Append(CodeB);
							codewords.Append((char)(ch - 32));
						}
					}
					break;
			}
		}
		return codewords.ToString();
	}

	/// <summary>
	/// Null or empty input is invalid. Besides the chars IsAllowedChar accepts, the marker chars
	/// 0xCA to 0xCD and 0xD2 to 0xD4 pass; ToFnc1Format and the explicit-subset path in BuildBars
	/// consume these.
	/// </summary>
	internal static bool IsValidCharset(string value)
	{
		bool valid = value != null && value.Length > 0;
		for (int i = 0; valid && i < value.Length; i++)
		{
			char c = value[i];
			if (!IsAllowedChar(c) && "\u00CA\u00CB\u00CC\u00CD\u00D2\u00D3\u00D4ghicde\u00C8f".IndexOf(c) < 0)
			{
				valid = false;
				break;
			}
		}
		return valid;
	}

	/// <summary>
	/// Accepts ASCII digits and letters, the FNC1 marker, and the listed punctuation and space;
	/// every other char is rejected.
	/// </summary>
	private static bool IsAllowedChar(char c)
	{
		if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z'))
			return true;
		return c == Fnc1Input || "#!\"%&'()*+,-./:;<=>?_ ".IndexOf(c) >= 0;
	}

	/// <summary>
	/// Reports whether a composite part is active. After Validate, it is false whenever the
	/// composite text was missing or invalid.
	/// </summary>
	public override bool IsEnabled()
	{
		return CompositeMode > 0;
	}

	/// <summary>
	/// The whole value must match the pattern read here, then the check digit computed over the
	/// first 17 chars must equal the last char.
	/// </summary>
	internal static void ValidateSscc(string value)
	{
		if (!IsMatchPattern(value, ResourceStrings.GetString(-1988570781)))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988587313) + value);
		if (CalculateModulus10Checksum(value.Substring(0, 17)).ToString() != value.Substring(value.Length - 1, 1))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988587384) + value);
	}

	/// <summary>
	/// Checks the pattern, then compares the check digit of the first 13 chars with the last char.
	/// </summary>
	internal static void ValidateGtin14(string value)
	{
		if (!IsMatchPattern(value, ResourceStrings.GetString(-1988587440)))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988587421) + value);
		if (CalculateModulus10Checksum(value.Substring(0, 13)).ToString() != value.Substring(value.Length - 1, 1))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988587503) + value);
	}

	/// <summary>
	/// Only a maximum is enforced, so an empty value passes. Each char must occur in the allowed
	/// set read from ResourceStrings, and the name goes into the error text.
	/// </summary>
	internal static void ValidateCharset(int maxLength, string value, string name)
	{
		if (value.Length > maxLength)
			throw new BarcodeException(30000, string.Concat(ResourceStrings.GetString(-1988595755), name, ResourceStrings.GetString(-1988595739), value));
		for (int i = 0; i < value.Length; i++)
		{
			if (!ResourceStrings.GetString(-1988595718).Contains(value.Substring(i, 1)))
				throw new BarcodeException(30000, string.Concat(ResourceStrings.GetString(-1988595885), name, ResourceStrings.GetString(-1988595856), value.Substring(i, 1)));
		}
	}

	/// <summary>
	/// Same as ValidateCharset with a minimum added; a minimum of 1 rejects empty data.
	/// </summary>
	internal static void ValidateCharsetLength(int minLength, int maxLength, string value, string name)
	{
		if (value.Length < minLength || value.Length > maxLength)
			throw new BarcodeException(30000, string.Concat(ResourceStrings.GetString(-1988595755), name, ResourceStrings.GetString(-1988595739), value));
		for (int i = 0; i < value.Length; i++)
		{
			if (!ResourceStrings.GetString(-1988595718).Contains(value.Substring(i, 1)))
				throw new BarcodeException(30000, string.Concat(ResourceStrings.GetString(-1988595885), name, ResourceStrings.GetString(-1988595856), value.Substring(i, 1)));
		}
	}

	/// <summary>
	/// The length is inserted between two pattern pieces read from ResourceStrings, and the value
	/// must match the resulting expression.
	/// </summary>
	internal static void ValidateFixedLength(int length, string value, string name)
	{
		if (!IsMatchPattern(value, ResourceStrings.GetString(-1988595842) + length.ToString() + ResourceStrings.GetString(-1988595963)))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988595755) + name + ResourceStrings.GetString(-1988595856) + value);
	}

	/// <summary>
	/// Both bounds are inserted into one expression, between three pieces read from
	/// ResourceStrings.
	/// </summary>
	internal static void ValidateFixedLengthRange(int minLength, int maxLength, string value, string name)
	{
		if (!IsMatchPattern(value, ResourceStrings.GetString(-1988595842) + minLength.ToString() + ResourceStrings.GetString(-1988595950) + maxLength.ToString() + ResourceStrings.GetString(-1988595963)))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988595755) + name + ResourceStrings.GetString(-1988595856) + value);
	}

	/// <summary>
	/// Six chars, with the year, month and day pairs each matched against their own pattern.
	/// </summary>
	internal static void ValidateYymmdd(string value, bool extendedDayPattern)
	{
		if (value.Length != 6)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988595942) + value);
		if (!IsMatchPattern(value.Substring(0, 2), ResourceStrings.GetString(-1988595916)))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988596026) + value);
		string month = value.Substring(2, 2);
		if (!IsMatchPattern(month, ResourceStrings.GetString(-1988595992)))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988596096) + value);
		// The day pattern is assembled from two or three pieces; the middle piece is added only
		// when extendedDayPattern is set. ValidateAiSequence sets it for one group of date AIs and
		// clears it for others.
		string dayPattern = ResourceStrings.GetString(-1988596053);
		if (extendedDayPattern)
			dayPattern += ResourceStrings.GetString(-1988596145);
		dayPattern += ResourceStrings.GetString(-1988596139);
		if (!IsMatchPattern(value.Substring(4, 2), dayPattern))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988596126) + value);
		// A day equal to the value read here is then refused for the five months listed.
		if (value.Substring(4, 2) == ResourceStrings.GetString(-1988576486))
		{
			if (month == ResourceStrings.GetString(-1988596217) || month == ResourceStrings.GetString(-1988596212) || month == ResourceStrings.GetString(-1988569866) || month == ResourceStrings.GetString(-1988596203) || month == ResourceStrings.GetString(-1988573241))
				throw new BarcodeException(30000, ResourceStrings.GetString(-1988596126) + value);
		}
	}

	/// <summary>
	/// Needs at least 13 chars. The first 13 must match the pattern, with the 13th equal to the
	/// check digit of the first 12. Any rest, up to 17 chars, is checked against the character set.
	/// </summary>
	internal static void ValidateEanWithSuffix(string value)
	{
		if (value.Length < 13)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988596190) + value);
		if (!IsMatchPattern(value.Substring(0, 13), ResourceStrings.GetString(-1988569342)))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988596254) + value);
		if (CalculateModulus10Checksum(value.Substring(0, 12)).ToString() != value.Substring(12, 1))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988596325) + value);
		if (value.Length > 13)
			ValidateCharset(17, value.Substring(13), ResourceStrings.GetString(-1988596378));
	}

	/// <summary>
	/// Same 13-char head as ValidateEanWithSuffix, but any rest is checked by pattern as 1 to 12
	/// chars.
	/// </summary>
	internal static void ValidateEanFixedCheck(string value)
	{
		if (value.Length < 13)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988596437) + value);
		if (!IsMatchPattern(value.Substring(0, 13), ResourceStrings.GetString(-1988569342)))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988596513) + value);
		if (CalculateModulus10Checksum(value.Substring(0, 12)).ToString() != value.Substring(12, 1))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988596600) + value);
		if (value.Length > 13)
			ValidateFixedLengthRange(1, 12, value.Substring(13), ResourceStrings.GetString(-1988596661));
	}

	/// <summary>
	/// Needs at least four chars and a whole-value pattern match, then the first three chars must
	/// be one of issuerPrefixes. ValidateIssuerPrefixAlt differs only in its length and pattern
	/// messages.
	/// </summary>
	internal static void ValidateIssuerPrefix(string value)
	{
		if (value.Length < 4)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988596736) + value);
		if (!IsMatchPattern(value, ResourceStrings.GetString(-1988596798)))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988596781) + value);
		string code = value.Substring(0, 3);
		if (Array.IndexOf(issuerPrefixes, code) >= 0)
			return;
		throw new BarcodeException(30000, ResourceStrings.GetString(-1988596854) + code + ResourceStrings.GetString(-1988596818) + value);
	}

	internal static void ValidateIssuerPrefixAlt(string value)
	{
		if (value.Length < 4)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988596921) + value);
		if (!IsMatchPattern(value, ResourceStrings.GetString(-1988596798)))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988596953) + value);
		string code = value.Substring(0, 3);
		if (Array.IndexOf(issuerPrefixes, code) >= 0)
			return;
		throw new BarcodeException(30000, ResourceStrings.GetString(-1988596854) + code + ResourceStrings.GetString(-1988596818) + value);
	}

	/// <summary>
	/// Exactly 17 chars, and the check digit over the first 16 must equal the last char.
	/// </summary>
	internal static void ValidateGtin17(string value)
	{
		if (value.Length != 17)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988596996) + value);
		if (!IsMatchPattern(value, ResourceStrings.GetString(-1988597178)))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988597167) + value);
		if (CalculateModulus10Checksum(value.Substring(0, 16)).ToString() != value.Substring(value.Length - 1, 1))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988597232) + value);
	}

	/// <summary>
	/// The regular expression's match length is cut from the front, and the rest must be 1 to 30
	/// allowed chars. Example: a 10-char value with a 7-char match leaves 3 chars to check, while a
	/// match covering the whole value leaves nothing and fails the minimum of 1. Three methods
	/// below repeat this logic with other messages.
	/// </summary>
	internal static void ValidateRegexRemainder(string value)
	{
		if (value.Length < 7)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988597279) + value);
		Regex regex = new Regex(ResourceStrings.GetString(-1988597326));
		Match match = regex.Match(value);
		if (match.Success)
		{
			ValidateCharsetLength(1, 30, value.Substring(match.Value.Length), ResourceStrings.GetString(-1988597315));
			return;
		}
		throw new BarcodeException(30000, ResourceStrings.GetString(-1988597473) + value);
	}

	/// <summary>
	/// Exactly 13 chars, matching the pattern, with the check digit over the first 12 equal to the
	/// last char; the name labels the messages.
	/// </summary>
	internal static void ValidateFixedDigits(string value, string name)
	{
		if (value.Length != 13)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988595755) + name + ResourceStrings.GetString(-1988595739) + value);
		if (!IsMatchPattern(value, ResourceStrings.GetString(-1988569342)))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988595755) + name + ResourceStrings.GetString(-1988595856) + value);
		if (CalculateModulus10Checksum(value.Substring(0, 12)).ToString() != value.Substring(value.Length - 1, 1))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988597512) + name + ResourceStrings.GetString(-1988595856) + value);
	}

	/// <summary>
	/// The first three chars must be in knownPrefixes, and the rest must be 1 to 9 allowed chars,
	/// so the total length runs from 4 to 12.
	/// </summary>
	internal static void ValidateKnownPrefix(string value)
	{
		if (value.Length < 4)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988597602) + value);
		string code = value.Substring(0, 3);
		if (Array.IndexOf(knownPrefixes, code) < 0)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988597638) + code + ResourceStrings.GetString(-1988596818) + value);
		ValidateCharsetLength(1, 9, value.Substring(3), ResourceStrings.GetString(-1988597735));
	}

	/// <summary>
	/// Exactly three chars, which must appear in knownPrefixes.
	/// </summary>
	internal static void ValidateKnownPrefixOnly(string value)
	{
		if (value.Length != 3)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988597786) + value);
		string code = value;
		if (Array.IndexOf(knownPrefixes, code) < 0)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988597638) + code + ResourceStrings.GetString(-1988596818) + value);
	}

	/// <summary>
	/// After the prefix check, the whole value, prefix included, must match a 3 to 15 char pattern.
	/// </summary>
	internal static void ValidateKnownPrefixDate(string value)
	{
		if (value.Length < 4)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988597876) + value);
		string code = value.Substring(0, 3);
		if (Array.IndexOf(knownPrefixes, code) < 0)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988597638) + code + ResourceStrings.GetString(-1988596818) + value);
		ValidateFixedLengthRange(3, 15, value, ResourceStrings.GetString(-1988597945));
	}

	/// <summary>
	/// Four or six chars, checked pair by pair: the first pair against one pattern, the second and
	/// any third against another.
	/// </summary>
	internal static void ValidateDateOrYymm(string value)
	{
		if (value.Length != 4 && value.Length != 6)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988597909) + value);
		if (!IsMatchPattern(value.Substring(0, 2), ResourceStrings.GetString(-1988598011)))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988597980) + value);
		if (!IsMatchPattern(value.Substring(2, 2), ResourceStrings.GetString(-1988598073)))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988598021) + value);
		if (value.Length == 6 && !IsMatchPattern(value.Substring(4, 2), ResourceStrings.GetString(-1988598073)))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988598120) + value);
	}

	/// <summary>
	/// Ten chars: a full six-char date, then four chars checked by ValidateDateOrYymm.
	/// </summary>
	internal static void ValidateDatePair(string value)
	{
		if (value.Length != 10)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988598087) + value);
		ValidateYymmdd(value.Substring(0, 6), false);
		ValidateDateOrYymm(value.Substring(6, 4));
	}

	/// <summary>
	/// Twelve chars holding two full six-char dates.
	/// </summary>
	internal static void ValidateDatePairSix(string value)
	{
		if (value.Length != 12)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988595942) + value);
		ValidateYymmdd(value.Substring(0, 6), false);
		ValidateYymmdd(value.Substring(6, 6), false);
	}

	/// <summary>
	/// Pattern only; no length limit is applied here.
	/// </summary>
	internal static void ValidateNumericOnly(string value)
	{
		if (!IsMatchPattern(value, ResourceStrings.GetString(-1988598174)))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988598157) + value);
	}

	/// <summary>
	/// Same as ValidateKnownPrefix, but the remainder may hold 1 to 27 chars.
	/// </summary>
	internal static void ValidateKnownPrefixLength27(string value)
	{
		if (value.Length < 4)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988598242) + value);
		string code = value.Substring(0, 3);
		if (Array.IndexOf(knownPrefixes, code) < 0)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988597638) + code + ResourceStrings.GetString(-1988596818) + value);
		ValidateCharsetLength(1, 27, value.Substring(3), ResourceStrings.GetString(-1988598295));
	}

	/// <summary>
	/// Needs at least 14 chars. The first 14 match the pattern, with the 14th equal to the check
	/// digit over the first 13, and any rest must be 1 to 16 allowed chars.
	/// </summary>
	internal static void ValidateGtin14Check(string value)
	{
		if (value.Length < 14)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988598363) + value);
		if (!IsMatchPattern(value.Substring(0, 14), ResourceStrings.GetString(-1988598424)))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988598408) + value);
		if (CalculateModulus10Checksum(value.Substring(0, 13)).ToString() != value.Substring(13, 1))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988598476) + value);
		if (value.Length > 14)
			ValidateCharsetLength(1, 16, value.Substring(14), ResourceStrings.GetString(-1988598650));
	}

	/// <summary>
	/// Same logic as ValidateRegexRemainder; only the messages differ.
	/// </summary>
	internal static void ValidateRegexLength30(string value)
	{
		if (value.Length < 7)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988598706) + value);
		Regex regex = new Regex(ResourceStrings.GetString(-1988597326));
		Match match = regex.Match(value);
		if (match.Success)
		{
			ValidateCharsetLength(1, 30, value.Substring(match.Value.Length), ResourceStrings.GetString(-1988598771));
			return;
		}
		throw new BarcodeException(30000, ResourceStrings.GetString(-1988598815) + value);
	}

	internal static void ValidateGtin18(string value)
	{
		if (value.Length != 18)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988598860) + value);
		if (!IsMatchPattern(value, ResourceStrings.GetString(-1988570781)))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988599038) + value);
		if (CalculateModulus10Checksum(value.Substring(0, 13)).ToString() != value.Substring(13, 1))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988599103) + value);
	}

	internal static void ValidateLengthOneDigit(string value)
	{
		if (value.Length != 4)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988599130) + value);
		// The first char is checked as a single-char field, and the remaining 3 against the 3-char
		// limit.
		ValidateFixedLength(1, value.Substring(0, 1), ResourceStrings.GetString(-1988599189));
		ValidateCharset(3, value.Substring(1), ResourceStrings.GetString(-1988599257));
	}

	/// <summary>
	/// Twelve chars: a full date, then six chars for ValidateDateOrYymm, whose six-char form checks
	/// three pairs.
	/// </summary>
	internal static void ValidateDatePair12(string value)
	{
		if (value.Length != 12)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988598087) + value);
		ValidateYymmdd(value.Substring(0, 6), false);
		ValidateDateOrYymm(value.Substring(6, 6));
	}

	internal static void ValidateRegexLength30Alt(string value)
	{
		if (value.Length < 7)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988599339) + value);
		Regex regex = new Regex(ResourceStrings.GetString(-1988597326));
		Match match = regex.Match(value);
		if (match.Success)
		{
			ValidateCharsetLength(1, 30, value.Substring(match.Value.Length), ResourceStrings.GetString(-1988599407));
			return;
		}
		throw new BarcodeException(30000, ResourceStrings.GetString(-1988599459) + value);
	}

	/// <summary>
	/// Exactly 18 chars, with the check digit over the first 17 equal to the 18th. ValidateSscc
	/// checks the same pattern and digit without this explicit length test.
	/// </summary>
	internal static void ValidateSscc18(string value)
	{
		if (value.Length != 18)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988599511) + value);
		if (!IsMatchPattern(value, ResourceStrings.GetString(-1988570781)))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988599576) + value);
		if (CalculateModulus10Checksum(value.Substring(0, 17)).ToString() != value.Substring(17, 1))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988599648) + value);
	}

	/// <summary>
	/// Length 5 to 30, every char in the allowed set, and the first four must also match the
	/// four-char pattern.
	/// </summary>
	internal static void ValidateLengthRange(string value)
	{
		if (value.Length < 5 || value.Length > 30)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988599698) + value);
		ValidateCharsetLength(1, value.Length, value, ResourceStrings.GetString(-1988599755));
		ValidateFixedLength(4, value.Substring(0, 4), ResourceStrings.GetString(-1988591635));
	}

	/// <summary>
	/// Needs at least three chars: the first two from the character set, then 1 to 28 allowed
	/// chars.
	/// </summary>
	internal static void ValidateTwoDigitPrefix(string value)
	{
		if (value.Length < 3)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988591682) + value);
		ValidateCharsetLength(1, 2, value.Substring(0, 2), ResourceStrings.GetString(-1988591761));
		if (value.Length > 2)
			ValidateCharsetLength(1, 28, value.Substring(2), ResourceStrings.GetString(-1988591862));
	}

	internal static void ValidateRegex7(string value)
	{
		if (value.Length < 7)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988591836) + value);
		Regex regex = new Regex(ResourceStrings.GetString(-1988597326));
		Match match = regex.Match(value);
		if (match.Success)
		{
			ValidateCharsetLength(1, 30, value.Substring(match.Value.Length), ResourceStrings.GetString(-1988591909));
			return;
		}
		throw new BarcodeException(30000, ResourceStrings.GetString(-1988591979) + value);
	}

	/// <summary>
	/// Checks length 18 and the pattern only; no check digit is tested.
	/// </summary>
	internal static void ValidateGtin18Pattern(string value)
	{
		if (value.Length != 18)
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988592040) + value);
		if (!IsMatchPattern(value, ResourceStrings.GetString(-1988570781)))
			throw new BarcodeException(30000, ResourceStrings.GetString(-1988592190) + value);
	}

	/// <summary>
	/// Checks every application identifier and its data in the input
	/// </summary>
	internal static void ValidateAiSequence(string text)
	{
		// Both input forms are first turned into parenthesised text. Text matching the pattern
		// read here goes through ToFnc1Format with its FNC1 markers removed; other text goes
		// through ToParenthesizedAi.
		string formatted;
		if (Regex.IsMatch(text, ResourceStrings.GetString(-1988575121)))
			formatted = ToFnc1Format(text.Replace(Fnc1Input.ToString(), string.Empty));
		else
			formatted = ToParenthesizedAi(text);

		// After an optional leading '(', splitting on '(' gives one "AI)data" part per group. A
		// part without ')' makes Substring throw ArgumentOutOfRangeException, and a non-numeric AI
		// makes int.Parse throw.
		int start = formatted[0] == '(' ? 1 : 0;
		string[] parts = formatted.Substring(start).Split('(');
		for (int i = 0; i < parts.Length; i++)
		{
			int close = parts[i].IndexOf(')');
			string aiCode = parts[i].Substring(0, close);
			string data = parts[i].Substring(close + 1);
			int aiNumber = int.Parse(aiCode);
			// The label puts the prefix read here before the AI for use in error messages.
			string label = ResourceStrings.GetString(-1988572763) + aiCode;

			// Branches are tested in order, and the first match wins; each applies one validator
			// to the data. An AI that matches no branch gets no check at all and passes.
			if (aiCode == ResourceStrings.GetString(-1988574796))
				ValidateSscc(data);
			else if (aiCode == ResourceStrings.GetString(-1988567399) || aiCode == ResourceStrings.GetString(-1988596217))
				ValidateGtin14(data);
			else if (aiCode == ResourceStrings.GetString(-1988561325))
				ValidateCharset(20, data, label + ResourceStrings.GetString(-1988592222));
			else if (aiCode == ResourceStrings.GetString(-1988573241) || aiCode == ResourceStrings.GetString(-1988592194) || aiCode == ResourceStrings.GetString(-1988563885) || aiCode == ResourceStrings.GetString(-1988576508) || aiCode == ResourceStrings.GetString(-1988592313) || aiCode == ResourceStrings.GetString(-1988573236))
				ValidateYymmdd(data, true);
			else if (aiCode == ResourceStrings.GetString(-1988592308))
				ValidateFixedLength(2, data, label + ResourceStrings.GetString(-1988592299));
			else if (aiCode == ResourceStrings.GetString(-1988573194))
				ValidateCharset(20, data, label + ResourceStrings.GetString(-1988592275));
			else if (aiCode == ResourceStrings.GetString(-1988592377))
				ValidateCharset(28, data, label + ResourceStrings.GetString(-1988592371));
			else if (aiCode == ResourceStrings.GetString(-1988592432))
				ValidateCharset(30, data, label + ResourceStrings.GetString(-1988592418));
			else if (aiCode == ResourceStrings.GetString(-1988592479))
				ValidateCharset(30, data, label + ResourceStrings.GetString(-1988592465));
			else if (aiCode == ResourceStrings.GetString(-1988584935))
				ValidateFixedLengthRange(1, 6, data, label + ResourceStrings.GetString(-1988592568));
			else if (aiCode == ResourceStrings.GetString(-1988592525))
				ValidateCharset(20, data, label + ResourceStrings.GetString(-1988592519));
			else if (aiCode == ResourceStrings.GetString(-1988586419))
				ValidateCharset(30, data, label + ResourceStrings.GetString(-1988592612));
			else if (aiCode == ResourceStrings.GetString(-1988592580))
				ValidateCharset(30, data, label + ResourceStrings.GetString(-1988592694));
			else if (aiCode == ResourceStrings.GetString(-1988592663))
				ValidateEanWithSuffix(data);
			else if (aiCode == ResourceStrings.GetString(-1988576452))
				ValidateCharset(20, data, label + ResourceStrings.GetString(-1988592649));
			else if (aiCode == ResourceStrings.GetString(-1988576566))
				ValidateEanFixedCheck(data);
			else if (aiCode == ResourceStrings.GetString(-1988576499))
				ValidateFixedLengthRange(1, 8, data, label + ResourceStrings.GetString(-1988592745));
			else if (aiNumber >= 3100 && aiNumber <= 3169 || aiNumber >= 3200 && aiNumber <= 3299 || aiNumber >= 3500 && aiNumber <= 3579 || aiNumber >= 3600 && aiNumber <= 3669)
				ValidateFixedLength(6, data, label + ResourceStrings.GetString(-1988592722));
			else if (aiNumber >= 3300 && aiNumber <= 3369 || aiNumber >= 3400 && aiNumber <= 3499 || aiNumber >= 3530 && aiNumber <= 3559 || aiNumber >= 3620 && aiNumber <= 3699)
				ValidateFixedLength(6, data, label + ResourceStrings.GetString(-1988592832));
			else if (aiNumber >= 3370 && aiNumber <= 3379)
				ValidateFixedLength(6, data, label + ResourceStrings.GetString(-1988592807));
			else if (aiCode == ResourceStrings.GetString(-1988592772))
				ValidateFixedLengthRange(1, 8, data, label + ResourceStrings.GetString(-1988592891));
			else if (aiNumber >= 3900 && aiNumber <= 3909)
				ValidateFixedLengthRange(1, 15, data, label + ResourceStrings.GetString(-1988592957));
			else if (aiNumber >= 3910 && aiNumber <= 3919)
				ValidateIssuerPrefix(data);
			else if (aiNumber >= 3920 && aiNumber <= 3929)
				ValidateFixedLengthRange(1, 15, data, label + ResourceStrings.GetString(-1988592918));
			else if (aiNumber >= 3930 && aiNumber <= 3939)
				ValidateIssuerPrefixAlt(data);
			else if (aiNumber >= 3940 && aiNumber <= 3949)
				ValidateFixedLength(4, data, ResourceStrings.GetString(-1988592989));
			else if (aiNumber >= 3950 && aiNumber <= 3959)
				ValidateFixedLength(4, data, ResourceStrings.GetString(-1988593083));
			else if (aiCode == ResourceStrings.GetString(-1988585119))
				ValidateCharsetLength(1, 30, data, label + ResourceStrings.GetString(-1988593119));
			else if (aiCode == ResourceStrings.GetString(-1988593172))
				ValidateRegexRemainder(data);
			else if (aiCode == ResourceStrings.GetString(-1988593158))
				ValidateGtin17(data);
			else if (aiCode == ResourceStrings.GetString(-1988593280))
				ValidateCharsetLength(1, 30, data, label + ResourceStrings.GetString(-1988593266));
			else if (aiCode == ResourceStrings.GetString(-1988585207))
				ValidateFixedDigits(data, ResourceStrings.GetString(-1988593245));
			else if (aiCode == ResourceStrings.GetString(-1988593327))
				ValidateFixedDigits(data, ResourceStrings.GetString(-1988593313));
			else if (aiCode == ResourceStrings.GetString(-1988593395))
				ValidateFixedDigits(data, ResourceStrings.GetString(-1988593381));
			else if (aiCode == ResourceStrings.GetString(-1988593465))
				ValidateFixedDigits(data, ResourceStrings.GetString(-1988593459));
			else if (aiCode == ResourceStrings.GetString(-1988585193))
				ValidateFixedDigits(data, ResourceStrings.GetString(-1988593518));
			else if (aiCode == ResourceStrings.GetString(-1988593577))
				ValidateFixedDigits(data, ResourceStrings.GetString(-1988593571));
			else if (aiCode == ResourceStrings.GetString(-1988593647))
				ValidateFixedDigits(data, ResourceStrings.GetString(-1988593633));
			else if (aiCode == ResourceStrings.GetString(-1988585187))
				ValidateFixedDigits(data, ResourceStrings.GetString(-1988593713));
			else if (aiCode == ResourceStrings.GetString(-1988593676))
				ValidateCharsetLength(1, 20, data, label + ResourceStrings.GetString(-1988593790));
			else if (aiCode == ResourceStrings.GetString(-1988593848))
				ValidateKnownPrefix(data);
			else if (aiCode == ResourceStrings.GetString(-1988585167) || aiCode == ResourceStrings.GetString(-1988593834) || aiCode == ResourceStrings.GetString(-1988593828) || aiCode == ResourceStrings.GetString(-1988585153))
				ValidateKnownPrefixOnly(data);
			else if (aiCode == ResourceStrings.GetString(-1988593814))
				ValidateKnownPrefixDate(data);
			else if (aiCode == ResourceStrings.GetString(-1988593808))
				ValidateCharsetLength(1, 3, data, label + ResourceStrings.GetString(-1988593794));
			else if (aiCode == ResourceStrings.GetString(-1988593862))
				ValidateCharsetLength(1, 35, data, label + ResourceStrings.GetString(-1988593983));
			else if (aiCode == ResourceStrings.GetString(-1988593937))
				ValidateCharsetLength(1, 35, data, label + ResourceStrings.GetString(-1988593926));
			else if (aiCode == ResourceStrings.GetString(-1988594016))
				ValidateCharsetLength(1, 70, data, label + ResourceStrings.GetString(-1988594001));
			else if (aiCode == ResourceStrings.GetString(-1988594085))
				ValidateCharsetLength(1, 70, data, label + ResourceStrings.GetString(-1988594074));
			else if (aiCode == ResourceStrings.GetString(-1988594158))
				ValidateCharsetLength(1, 70, data, label + ResourceStrings.GetString(-1988594151));
			else if (aiCode == ResourceStrings.GetString(-1988594115))
				ValidateCharsetLength(1, 70, data, label + ResourceStrings.GetString(-1988594232));
			else if (aiCode == ResourceStrings.GetString(-1988594190))
				ValidateCharsetLength(1, 70, data, label + ResourceStrings.GetString(-1988594183));
			else if (aiCode == ResourceStrings.GetString(-1988594275))
				ValidateCharset(2, data, label + ResourceStrings.GetString(-1988594264));
			else if (aiCode == ResourceStrings.GetString(-1988594346))
				ValidateCharsetLength(1, 30, data, label + ResourceStrings.GetString(-1988594339));
			else if (aiCode == ResourceStrings.GetString(-1988594417))
				ValidateCharsetLength(1, 35, data, label + ResourceStrings.GetString(-1988594406));
			else if (aiCode == ResourceStrings.GetString(-1988594379))
				ValidateCharsetLength(1, 35, data, label + ResourceStrings.GetString(-1988594496));
			else if (aiCode == ResourceStrings.GetString(-1988594461))
				ValidateCharsetLength(1, 70, data, label + ResourceStrings.GetString(-1988594450));
			else if (aiCode == ResourceStrings.GetString(-1988594545))
				ValidateCharsetLength(1, 70, data, label + ResourceStrings.GetString(-1988594534));
			else if (aiCode == ResourceStrings.GetString(-1988594501))
				ValidateCharsetLength(1, 70, data, label + ResourceStrings.GetString(-1988594618));
			else if (aiCode == ResourceStrings.GetString(-1988594593))
				ValidateCharsetLength(1, 70, data, label + ResourceStrings.GetString(-1988594582));
			else if (aiCode == ResourceStrings.GetString(-1988594687))
				ValidateCharsetLength(1, 70, data, label + ResourceStrings.GetString(-1988594676));
			else if (aiCode == ResourceStrings.GetString(-1988594651))
				ValidateCharset(2, data, label + ResourceStrings.GetString(-1988594640));
			else if (aiCode == ResourceStrings.GetString(-1988594733))
				ValidateCharsetLength(1, 20, data, label + ResourceStrings.GetString(-1988594722));
			else if (aiCode == ResourceStrings.GetString(-1988594696))
				ValidateCharsetLength(1, 30, data, label + ResourceStrings.GetString(-1988594809));
			else if (aiCode == ResourceStrings.GetString(-1988594774))
				ValidateCharsetLength(1, 35, data, label + ResourceStrings.GetString(-1988594767));
			else if (aiCode == ResourceStrings.GetString(-1988594858))
				ValidateFixedLength(1, data, label + ResourceStrings.GetString(-1988594851));
			else if (aiCode == ResourceStrings.GetString(-1988594818))
				ValidateFixedLength(1, data, label + ResourceStrings.GetString(-1988594939));
			else if (aiCode == ResourceStrings.GetString(-1988594907))
				ValidateFixedLength(1, data, label + ResourceStrings.GetString(-1988594896));
			else if (aiCode == ResourceStrings.GetString(-1988594992))
				ValidateFixedLength(10, data, label + ResourceStrings.GetString(-1988594977));
			else if (aiCode == ResourceStrings.GetString(-1988595071))
				ValidateFixedLength(10, data, label + ResourceStrings.GetString(-1988595060));
			else if (aiCode == ResourceStrings.GetString(-1988595023))
				ValidateFixedLength(6, data, label + ResourceStrings.GetString(-1988595012));
			else if (aiCode == ResourceStrings.GetString(-1988595119))
				ValidateFixedLength(13, data, label + ResourceStrings.GetString(-1988595108));
			else if (aiCode == ResourceStrings.GetString(-1988595076))
				ValidateCharsetLength(1, 30, data, label + ResourceStrings.GetString(-1988595189));
			else if (aiCode == ResourceStrings.GetString(-1988595139))
				ValidateDatePair(data);
			else if (aiCode == ResourceStrings.GetString(-1988595256))
				ValidateFixedLengthRange(1, 4, data, label + ResourceStrings.GetString(-1988595241));
			else if (aiCode == ResourceStrings.GetString(-1988595218))
				ValidateCharsetLength(1, 12, data, label + ResourceStrings.GetString(-1988595211));
			else if (aiCode == ResourceStrings.GetString(-1988595320))
				ValidateYymmdd(data, false);
			else if (aiCode == ResourceStrings.GetString(-1988595305))
				ValidateDatePairSix(data);
			else if (aiCode == ResourceStrings.GetString(-1988595294))
				ValidateCharsetLength(1, 3, data, label + ResourceStrings.GetString(-1988595287));
			else if (aiCode == ResourceStrings.GetString(-1988595374))
				ValidateCharsetLength(1, 10, data, label + ResourceStrings.GetString(-1988595367));
			else if (aiCode == ResourceStrings.GetString(-1988595337))
				ValidateNumericOnly(data);
			else if (aiNumber >= 7020 && aiNumber <= 7022)
			{
				// AIs 7020 to 7022 share one length rule; only the suffix of the error message
				// differs.
				string suffix = ResourceStrings.GetString(-1988595454);
				if (aiNumber == 7021)
					suffix = ResourceStrings.GetString(-1988595431);
				if (aiNumber == 7022)
					suffix = ResourceStrings.GetString(-1988595407);
				ValidateCharsetLength(1, 20, data, label + ResourceStrings.GetString(-1988595509) + suffix);
			}
			else if (aiNumber == 7023)
				ValidateLengthRange(data);
			else if (aiNumber >= 7030 && aiNumber <= 7039)
				ValidateKnownPrefixLength27(data);
			else if (aiNumber >= 710 && aiNumber <= 715)
				ValidateCharsetLength(1, 20, data, label + ResourceStrings.GetString(-1988595504));
			else if (aiCode == ResourceStrings.GetString(-1988595576))
				ValidateLengthOneDigit(data);
			else if (aiCode == ResourceStrings.GetString(-1988595561))
				ValidateFixedLength(14, data, ResourceStrings.GetString(-1988595550));
			else if (aiCode == ResourceStrings.GetString(-1988595611))
				ValidateCharsetLength(1, 20, data, label + ResourceStrings.GetString(-1988595600));
			else if (aiCode == ResourceStrings.GetString(-1988595683))
				ValidateGtin14Check(data);
			else if (aiCode == ResourceStrings.GetString(-1988573185))
				ValidateRegexLength30(data);
			else if (aiCode == ResourceStrings.GetString(-1988595672))
				ValidateFixedLength(6, data, ResourceStrings.GetString(-1988595657));
			else if (aiCode == ResourceStrings.GetString(-1988603945))
				ValidateGtin18(data);
			else if (aiCode == ResourceStrings.GetString(-1988603934))
				ValidateCharsetLength(1, 34, data, label + ResourceStrings.GetString(-1988603927));
			else if (aiCode == ResourceStrings.GetString(-1988604002))
				ValidateDatePair12(data);
			else if (aiCode == ResourceStrings.GetString(-1988603995))
				ValidateRegexLength30Alt(data);
			else if (aiCode == ResourceStrings.GetString(-1988603984))
				ValidateFixedLengthRange(1, 12, data, label + ResourceStrings.GetString(-1988603969));
			else if (aiCode == ResourceStrings.GetString(-1988604051))
				ValidateCharsetLength(1, 20, data, label + ResourceStrings.GetString(-1988604040));
			else if (aiCode == ResourceStrings.GetString(-1988604143))
				ValidateCharsetLength(1, 30, data, label + ResourceStrings.GetString(-1988604132));
			else if (aiCode == ResourceStrings.GetString(-1988604222) || aiCode == ResourceStrings.GetString(-1988604215))
				ValidateSscc18(data);
			else if (aiCode == ResourceStrings.GetString(-1988604204))
				ValidateFixedLengthRange(1, 10, data, label + ResourceStrings.GetString(-1988604189));
			else if (aiCode == ResourceStrings.GetString(-1988604269))
				ValidateCharsetLength(1, 25, data, label + ResourceStrings.GetString(-1988604258));
			else if (aiCode == ResourceStrings.GetString(-1988604352))
				ValidateCharsetLength(1, 70, data, label + ResourceStrings.GetString(-1988604337));
			else if (aiCode == ResourceStrings.GetString(-1988604405))
				ValidateFixedLength(4, data, label + ResourceStrings.GetString(-1988604394));
			else if (aiCode == ResourceStrings.GetString(-1988604363))
				ValidateCharsetLength(1, 70, data, label + ResourceStrings.GetString(-1988604480));
			else if (aiCode == ResourceStrings.GetString(-1988573227))
				ValidateCharsetLength(1, 30, data, label + ResourceStrings.GetString(-1988604445));
			else if (aiNumber >= 91 && aiNumber <= 99)
				ValidateCharsetLength(1, 30, data, label + ResourceStrings.GetString(-1988604516));
			else if (aiCode == ResourceStrings.GetString(-1988604607))
				ValidateCharsetLength(1, 70, data, label + ResourceStrings.GetString(-1988604596));
			else if (aiNumber >= 7230 && aiNumber <= 7239)
				ValidateTwoDigitPrefix(data);
			else if (aiCode == ResourceStrings.GetString(-1988604650))
				ValidateCharsetLength(1, 20, data, label + ResourceStrings.GetString(-1988604643));
			else if (aiCode == ResourceStrings.GetString(-1988604623))
				ValidateCharsetLength(1, 50, data, label + ResourceStrings.GetString(-1988604612));
			else if (aiCode == ResourceStrings.GetString(-1988604696))
				ValidateGtin18Pattern(data);
		}
	}

	// the names the other encoders of this part call the element-string helpers by
	internal static void Check(string text) { ValidateAiSequence(text); }
	/// <summary>
	/// Prepare expands parenthesised groups into AI digits with FNC1 markers, EncodeFnc1 turns such
	/// digits back into parenthesised text, and Check runs the full validation. Each one only
	/// forwards its call.
	/// </summary>
	internal static string Prepare(string text) { return ExpandAiString(text); }
	internal static string EncodeFnc1(string text) { return ToParenthesizedAi(text); }
}

/// <summary>
/// FedEx Ground 96 symbol, a GS1-128 symbol of 22 digits: 21 given digits get a check digit taken
/// from characters 7 to 20. Created by BarcodeSettings; written after the twin in the MVC library,
/// whose validation pattern and caption format (the digits 7, 7 and the rest) are hidden strings,
/// read here from ResourceStrings too.
/// </summary>
internal sealed class FedExGround96Barcode : AddOnValidator
{
    public override bool IsValidInput(string value)
    {
        // Only the regular expression read from ResourceStrings decides; the GS1 flag and AI
        // validation are not consulted.
        return Regex.IsMatch(value, ResourceStrings.FedExGround96Pattern);
    }

    protected override void BuildBars()
    {
        string original = GetText();
        // A 21-char value gets the check digit that CalculateEanChecksum derives from chars 7 to
        // 20 (14 chars). A value of any other length is encoded as given.
        if (GetText().Length == 21)
        {
            SetText(GetText() + BarcodeBase.CalculateEanChecksum(GetText().Substring(7)).ToString());
        }
        base.BuildBars();
        // Restores the given data so the readable text excludes the check digit.
        SetText(original);
        if (GetDisplayCode())
        {
            // The text was restored, so a 21-char input splits 7 + 7 + 7 here and a 22-char input
            // 7 + 7 + 8.
            EncodedData = string.Format(ResourceStrings.FedExGround96CaptionFormat, GetText().Substring(0, 7), GetText().Substring(7, 7), GetText().Substring(14));
            SetResult(EncodedData);
        }
    }
}

internal sealed class UspsPicBarcode : AddOnValidator
{
    /// <summary>
    /// Read once for all instances; IsValidInput matches the whole input against it instead of
    /// running AI validation.
    /// </summary>
    private static string validationPattern = ResourceStrings.GetString(-1988605993);

    public override bool IsValidInput(string value) => Regex.IsMatch(value, UspsPicBarcode.validationPattern);

    protected override void BuildBars()
    {
        int length = this.GetText().Length;
        bool splitAfterSecondAi = false;
        // Values that open with one of the five codes read here and are 21 or 25 chars long get a
        // check digit over the whole text appended, making 22 or 26 chars.
        if ((this.GetText().StartsWith(ResourceStrings.GetString(-1988606103)) || this.GetText().StartsWith(ResourceStrings.GetString(-1988606090)) || this.GetText().StartsWith(ResourceStrings.GetString(-1988606081)) || this.GetText().StartsWith(ResourceStrings.GetString(-1988606204)) || this.GetText().StartsWith(ResourceStrings.GetString(-1988606195))) && (length == 21 || length == 25))
        {
            this.SetText(this.GetText() + BarcodeBase.CalculateModulus10Checksum(this.GetText()).ToString(CultureInfo.InvariantCulture));
        }
        else if (this.GetText().StartsWith(ResourceStrings.GetString(-1988593676)))
        {
            // Text opening with the other code keeps its first 8 chars in front, then gets the
            // separator string read here. When the value is 29 chars, a check digit over the chars
            // from index 8 on is appended.
            if (length == 29)
                this.SetText(this.GetText().Substring(0, 8) + ResourceStrings.GetString(-1988606182) + this.GetText().Substring(8) + BarcodeBase.CalculateModulus10Checksum(this.GetText().Substring(8)).ToString(CultureInfo.InvariantCulture));
            else if (length == 33)
            {
                // For 33 chars, the codes at index 8 and index 12 decide the split. The separator
                // and check digit follow 12 lead chars instead of 8, unless the first code is one
                // of two codes and the second is none of four. splitAfterSecondAi records the
                // choice for the caption.
                string firstAi = this.GetText().Substring(8, 2);
                string secondAi = this.GetText().Substring(12, 2);
                if ((firstAi != ResourceStrings.GetString(-1988606090) && firstAi != ResourceStrings.GetString(-1988606081)) || secondAi == ResourceStrings.GetString(-1988606090) || secondAi == ResourceStrings.GetString(-1988606081) || secondAi == ResourceStrings.GetString(-1988606204) || secondAi == ResourceStrings.GetString(-1988606195))
                {
                    this.SetText(this.GetText().Substring(0, 12) + ResourceStrings.GetString(-1988606182) + this.GetText().Substring(12) + BarcodeBase.CalculateModulus10Checksum(this.GetText().Substring(12)).ToString(CultureInfo.InvariantCulture));
                    splitAfterSecondAi = true;
                }
                else
                    this.SetText(this.GetText().Substring(0, 8) + ResourceStrings.GetString(-1988606182) + this.GetText().Substring(8) + BarcodeBase.CalculateModulus10Checksum(this.GetText().Substring(8)).ToString(CultureInfo.InvariantCulture));
            }
            else
                this.SetText(this.GetText().Substring(0, 8) + ResourceStrings.GetString(-1988606182) + this.GetText().Substring(8));
        }
        else
            this.SetText(this.GetText());
        // The base encodes the rewritten text, and GetText stays rewritten, so the caption below
        // works on it.
        base.BuildBars();
        if (!this.GetDisplayCode())
            return;
        // FNC1 markers are removed so the length tests below count only data chars.
        string text = this.GetText().Replace('È'.ToString(), string.Empty);
        if (text.StartsWith(ResourceStrings.GetString(-1988606103)) || text.StartsWith(ResourceStrings.GetString(-1988606090)) || text.StartsWith(ResourceStrings.GetString(-1988606081)) || text.StartsWith(ResourceStrings.GetString(-1988606204)) || text.StartsWith(ResourceStrings.GetString(-1988606195)))
        {
            // 22 chars give six groups, five of four plus a final two. Other lengths give six
            // groups of four plus the rest, so 26 chars end with a group of 2.
            if (text.Length == 22)
                this.EncodedData = string.Format(ResourceStrings.GetString(-1988606174), text.Substring(0, 4), text.Substring(4, 4), text.Substring(8, 4), text.Substring(12, 4), text.Substring(16, 4), text.Substring(20));
            else
                this.EncodedData = string.Format(ResourceStrings.GetString(-1988606148), text.Substring(0, 4), text.Substring(4, 4), text.Substring(8, 4), text.Substring(12, 4), text.Substring(16, 4), text.Substring(20, 4), text.Substring(24));
        }
        else if (text.Length == 30)
        {
            // For 30 chars with the first code at index 8, the groups are 3, 5, five of four, then
            // the rest. Otherwise the first 8 chars are dropped and the remaining 22 are shown in
            // the six-group form.
            if (text.Substring(8, 2) == ResourceStrings.GetString(-1988606103))
                this.EncodedData = string.Format(ResourceStrings.GetString(-1988606238), text.Substring(0, 3), text.Substring(3, 5), text.Substring(8, 4), text.Substring(12, 4), text.Substring(16, 4), text.Substring(20, 4), text.Substring(24, 4), text.Substring(28));
            else
            {
                text = text.Substring(8);
                this.EncodedData = string.Format(ResourceStrings.GetString(-1988606174), text.Substring(0, 4), text.Substring(4, 4), text.Substring(8, 4), text.Substring(12, 4), text.Substring(16, 4), text.Substring(20));
            }
        }
        else
        {
            // Drops 12 or 8 lead chars, as splitAfterSecondAi says, before grouping the rest.
            text = text.Substring(splitAfterSecondAi ? 12 : 8);
            if (text.Length == 22)
                this.EncodedData = string.Format(ResourceStrings.GetString(-1988606174), text.Substring(0, 4), text.Substring(4, 4), text.Substring(8, 4), text.Substring(12, 4), text.Substring(16, 4), text.Substring(20));
            else
                this.EncodedData = string.Format(ResourceStrings.GetString(-1988606148), text.Substring(0, 4), text.Substring(4, 4), text.Substring(8, 4), text.Substring(12, 4), text.Substring(16, 4), text.Substring(20, 4), text.Substring(24));
        }
        this.SetResult(this.EncodedData);
    }
}

internal sealed class VicsBolBarcode : AddOnValidator
{
    /// <summary>
    /// Read once; IsValidInput requires a match against it.
    /// </summary>
    private static string csRegExp = ResourceStrings.GetString(-1988606576);

    public override bool IsValidInput(string sBarcodeValue)
    {
        // A 17-char value must carry the check digit that CalculateModulus10Checksum derives from
        // its first 16 chars.
        if (System.Text.RegularExpressions.Regex.IsMatch(sBarcodeValue, csRegExp))
        {
            if (sBarcodeValue.Length == 16)
                return this.GetDisplayStartStopChar();
            else
                return BarcodeBase.CalculateModulus10Checksum(sBarcodeValue.Substring(0, 16)).ToString() == sBarcodeValue.Substring(16, 1);
        }
        else
            return false;

    }

    protected override void BuildBars()
    {
        int iCheckDigit = 0;

        // A 16-char value gets a check digit from CalculateEanChecksum appended, so 17 chars are
        // encoded.
        if (GetText().Length == 16)
        {
            iCheckDigit = CalculateEanChecksum(GetText());
            base.SetText(GetText() + iCheckDigit.ToString());
        }

        // The AI string read here is prepended with base.SetText, and the base then builds the
        // bars from the combined text.
        base.SetText(ResourceStrings.GetString(-1988593158) + GetText());

        base.BuildBars();

        if (GetDisplayCode())
        {
            // FNC1 markers are removed. The first three chars go between the two strings read
            // here, and the remaining text follows through the format string.
            string sTemp = base.GetText().Replace("È", string.Empty);
            EncodedData = string.Format(ResourceStrings.GetString(-1988606548), ResourceStrings.GetString(-1988572763) + sTemp.Substring(0, 3) + ResourceStrings.GetString(-1988572755)
                , sTemp.Substring(3));

            SetResult(EncodedData);
        }


    }
}

internal sealed class VicsScacProBarcode : AddOnValidator {

    /// <summary>
    /// VICS SCAC PRO: ten digits, an optional space, four digits and four letters, or twelve
    /// digits.
    /// </summary>
    private static string validationPattern = @"^[0-9]{10}[ ]?[0-9]{4}[A-Za-z]{4}$|^[0-9]{12}$";

    public override bool IsValidInput(string value) {

        // Whole-string match: ten digits, an optional space, four digits and four letters make 18
        // or 19 chars; the other form is exactly 12 digits.
        return Regex.IsMatch(value, validationPattern);

    }

    protected override void BuildBars() {

        // The prefix read here is placed before the value, and the base encodes both.
        base.SetText((ResourceStrings.GetString(-1988606636) + this.GetText()));

        base.BuildBars();

        if (this.GetDisplayCode()) {

            string content = base.GetText();

            // Char 200 is the same FNC1 marker as Fnc1Input; it is removed before the caption is
            // split.
            char separator = ((char)(200));

            string data = content.Replace(separator.ToString(), String.Empty);

            // The first five chars are wrapped by the two strings read here, and the rest follows.
            this.EncodedData = String.Format(ResourceStrings.GetString(-1988606548), (ResourceStrings.GetString(-1988572763) + (data.Substring(0, 5) + ResourceStrings.GetString(-1988572755))), data.Substring(5));

            this.SetResult(this.EncodedData);

        }

    }

}

	internal sealed class UspsContainerBarcode : AddOnValidator
	{
		private string rawContent = string.Empty;
		/// <summary>
		/// Every SetText call on this class must match this pattern.
		/// </summary>
		internal static string ContentPattern = ResourceStrings.GetString(-1988605947);

		public override string GetText()
		{
			return base.GetText();
		}

		/// <summary>
		/// rawContent is stored only after validation, so a rejected value leaves it unchanged.
		/// </summary>
		public override void SetText(string value)
		{
			// A value that does not match ContentPattern throws BarcodeException 11000.
			if (!BarcodeBase.IsMatchPattern(value, UspsContainerBarcode.ContentPattern))
				throw new BarcodeException(11000);
			rawContent = value;
			base.SetText(value);
		}

		protected override void BuildBars()
		{
			// Turns text display on for this symbol before encoding.
			SetShowText(true);
			// 0xD3 as the first char sends AddOnValidator.BuildBars down EncodeExplicitSubsets,
			// starting in subset B, so no FNC1 is added after the start codeword.
			char ch = 'Ó';
			// This calls the base SetText directly, which skips this class's pattern check on
			// the prefixed string.
			base.SetText(ch.ToString() + rawContent);
			base.BuildBars();
			// The prefix is removed again, so GetText and the caption show only the stored
			// content.
			base.SetText(rawContent);
			// The caption is the stored content, replacing the text the base BuildBars set.
			if (GetDisplayCode())
				SetResult(rawContent);
		}
	}
