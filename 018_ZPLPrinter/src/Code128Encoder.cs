/*
 * Turns a text value into the bars of a Code 128 linear symbol, optionally stacked under a
 * composite part, and checks identifier-tagged data field by field. Validate splits the value at
 * '|', checks both parts with TryProcessSegment, settles SecurityLevel and then calls
 * BuildBarcode. BuildBarcode expands parenthesised identifiers with ExpandBracketCodes, converts
 * the text to symbol values with EncodeAuto or EncodeExplicit, appends a weighted mod-103 check
 * value and draws one pattern per value. Symbol values travel as chars, so 'c' to 'i' (99 to 105)
 * serve as the mode switches, the separator value 102 and the three start values. The static
 * tables are filled once and shared by all instances; aiLengths drives both the joining of fields
 * for encoding and their splitting again for captions and for ValidateSegments, which reports bad
 * fields as BarcodeException 30000.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

internal class Code128Encoder : BarcodeBase3
{
	/// <summary>
	/// Bar and space pattern strings indexed by symbol value. BuildBarcode looks up each char of
	/// the encoded string here by its numeric value, so every value the encoders produce must fall
	/// inside the table's bounds.
	/// </summary>
	private static string[] symbolPatterns;

	/// <summary>
	/// Caption text built in BuildBarcode when the caption is shown, either by expanding the Ê to Í
	/// identifier markers or by re-inserting parentheses through ContractBracketCodes.
	/// </summary>
	protected string displayText;
	/// <summary>
	/// Maps an identifier number to the total length of identifier digits plus data, or to -1 when
	/// the data has variable length and ends at a 'È' separator. A missing key (the Hashtable
	/// indexer then returns null) or 0 means the identifier is unknown. ExpandBracketCodes uses it
	/// to check and join fields, ContractBracketCodes to split them again.
	/// </summary>
	private static Hashtable aiLengths = new Hashtable();
	/// <summary>
	/// Style passed with every data pattern in BuildBarcode; the closing pattern is added with a
	/// different table string.
	/// </summary>
	private static string barStyle = StringTable.buo(-1373929904);
	/// <summary>
	/// Symbol count of the linear part, including the check value and closing pattern, set only
	/// when a composite level is active. It decides whether a composite is drawn at all (9 or
	/// more), how far the composite is shifted at levels 1 and 2, and the Version given to the
	/// level-3 encoder.
	/// </summary>
	internal int SymbolWidth = 0;
	/// <summary>
	/// Composite level: 0 draws only the linear symbol, while 1, 2 and 3 select the FullPageLayout,
	/// BlockEncoder and FallbackLayoutEncoder paths in BuildBarcode. Validate forces it to 0 when
	/// there is no valid composite data, and BuildBarcode lowers 1 to 2 and 2 to 3 when the current
	/// encoder throws.
	/// </summary>
	internal short SecurityLevel = 0;
	/// <summary>
	/// Text after the first '|' of the code, handed to the composite encoders; empty when the code
	/// has no '|'.
	/// </summary>
	private string compositeData = string.Empty;

	/// <summary>
	/// Table string searched by ExpandBracketCodes for a wrapped identifier. Identifiers found in
	/// it get a 'È' separator like variable-length ones and skip the fixed-length check, even when
	/// aiLengths gives them a length.
	/// </summary>
	internal static string SpecialCharSet = StringTable.buo(-1373946519);
	/// <summary>
	/// When true, TryProcessSegment runs the full per-identifier checks of ValidateSegments instead
	/// of only the character-set test.
	/// </summary>
	private bool fallbackEnabled;
	/// <summary>
	/// Three-character codes that the first three characters of the data must equal in
	/// ValidateCountryPrefix and ValidateCountryPrefixStrict; each lookup is a linear search.
	/// </summary>
	private static string[] currencyCodes;
	/// <summary>
	/// Three-character codes searched by ValidateCountryCode and the ValidateCountryCodeLength
	/// methods.
	/// </summary>
	private static string[] countryCodes;

	/// <summary>
	/// Fills every static table once, before the type is first used. The tables are shared by all
	/// encoder instances and the rest of the class only reads them.
	/// </summary>
	static Code128Encoder()
	{
		currencyCodes = new string[]
		{
			StringTable.buo(-1373946908), StringTable.buo(-1373942449), StringTable.buo(-1373946990), StringTable.buo(-1373946984),
			StringTable.buo(-1373947002), StringTable.buo(-1373942449), StringTable.buo(-1373946996), StringTable.buo(-1373946950),
			StringTable.buo(-1373946950), StringTable.buo(-1373946976), StringTable.buo(-1373946962), StringTable.buo(-1373947052),
			StringTable.buo(-1373947070), StringTable.buo(-1373942449), StringTable.buo(-1373947064), StringTable.buo(-1373947018),
			StringTable.buo(-1373947012), StringTable.buo(-1373947030), StringTable.buo(-1373947120), StringTable.buo(-1373947106),
			StringTable.buo(-1373942449), StringTable.buo(-1373947132), StringTable.buo(-1373947086), StringTable.buo(-1373947080),
			StringTable.buo(-1373947098), StringTable.buo(-1373947092), StringTable.buo(-1373947686), StringTable.buo(-1373947712),
			StringTable.buo(-1373947002), StringTable.buo(-1373942411), StringTable.buo(-1373947698), StringTable.buo(-1373947660),
			StringTable.buo(-1373947678), StringTable.buo(-1373947002), StringTable.buo(-1373947672), StringTable.buo(-1373947754),
			StringTable.buo(-1373947086), StringTable.buo(-1373947748), StringTable.buo(-1373947766), StringTable.buo(-1373947728),
			StringTable.buo(-1373947714), StringTable.buo(-1373947740), StringTable.buo(-1373947822), StringTable.buo(-1373947714),
			StringTable.buo(-1373947714), StringTable.buo(-1373947816), StringTable.buo(-1373947834), StringTable.buo(-1373947828),
			StringTable.buo(-1373947070), StringTable.buo(-1373947070), StringTable.buo(-1373947782), StringTable.buo(-1373947808),
			StringTable.buo(-1373947794), StringTable.buo(-1373947884), StringTable.buo(-1373947714), StringTable.buo(-1373947902),
			StringTable.buo(-1373947896), StringTable.buo(-1373947086), StringTable.buo(-1373947850), StringTable.buo(-1373947844),
			StringTable.buo(-1373947862), StringTable.buo(-1373947440), StringTable.buo(-1373942449), StringTable.buo(-1373947426),
			StringTable.buo(-1373947452), StringTable.buo(-1373947406), StringTable.buo(-1373946950), StringTable.buo(-1373947400),
			StringTable.buo(-1373947002), StringTable.buo(-1373947418), StringTable.buo(-1373947412), StringTable.buo(-1373947002),
			StringTable.buo(-1373947714), StringTable.buo(-1373947494), StringTable.buo(-1373942449), StringTable.buo(-1373947520),
			StringTable.buo(-1373942449), StringTable.buo(-1373947506), StringTable.buo(-1373947452), StringTable.buo(-1373947468),
			StringTable.buo(-1373942449), StringTable.buo(-1373942449), StringTable.buo(-1373942449), StringTable.buo(-1373947486),
			StringTable.buo(-1373942449), StringTable.buo(-1373947714), StringTable.buo(-1373947480), StringTable.buo(-1373947562),
			StringTable.buo(-1373942449), StringTable.buo(-1373947556), StringTable.buo(-1373947574), StringTable.buo(-1373942449),
			StringTable.buo(-1373947452), StringTable.buo(-1373946950), StringTable.buo(-1373942449), StringTable.buo(-1373947002),
			StringTable.buo(-1373947536), StringTable.buo(-1373947522), StringTable.buo(-1373947548), StringTable.buo(-1373947086),
			StringTable.buo(-1373947630), StringTable.buo(-1373947624), StringTable.buo(-1373947002), StringTable.buo(-1373947070),
			StringTable.buo(-1373942449), StringTable.buo(-1373947642), StringTable.buo(-1373947636), StringTable.buo(-1373947590),
			StringTable.buo(-1373947616), StringTable.buo(-1373947098), StringTable.buo(-1373947602), StringTable.buo(-1373948204),
			StringTable.buo(-1373948222), StringTable.buo(-1373948216), StringTable.buo(-1373942449), StringTable.buo(-1373947522),
			StringTable.buo(-1373948170), StringTable.buo(-1373942449), StringTable.buo(-1373948164), StringTable.buo(-1373948182),
			StringTable.buo(-1373947522), StringTable.buo(-1373948272), StringTable.buo(-1373948258), StringTable.buo(-1373948284),
			StringTable.buo(-1373947070), StringTable.buo(-1373948238), StringTable.buo(-1373948232), StringTable.buo(-1373948250),
			StringTable.buo(-1373948244), StringTable.buo(-1373948326), StringTable.buo(-1373942449), StringTable.buo(-1373948352),
			StringTable.buo(-1373948338), StringTable.buo(-1373948300), StringTable.buo(-1373948318), StringTable.buo(-1373948312),
			StringTable.buo(-1373948394), StringTable.buo(-1373942449), StringTable.buo(-1373942449), StringTable.buo(-1373948388),
			StringTable.buo(-1373948406), StringTable.buo(-1373948368), StringTable.buo(-1373948354), StringTable.buo(-1373948380),
			StringTable.buo(-1373947950), StringTable.buo(-1373947086), StringTable.buo(-1373942449), StringTable.buo(-1373947002),
			StringTable.buo(-1373942449), StringTable.buo(-1373947944), StringTable.buo(-1373947962), StringTable.buo(-1373942449),
			StringTable.buo(-1373947956), StringTable.buo(-1373947910), StringTable.buo(-1373947936), StringTable.buo(-1373947002),
			StringTable.buo(-1373947922), StringTable.buo(-1373942449), StringTable.buo(-1373948012), StringTable.buo(-1373942449),
			StringTable.buo(-1373946950), StringTable.buo(-1373948030), StringTable.buo(-1373948024), StringTable.buo(-1373947978),
			StringTable.buo(-1373947972), StringTable.buo(-1373948300), StringTable.buo(-1373947070), StringTable.buo(-1373947990),
			StringTable.buo(-1373942449), StringTable.buo(-1373947486), StringTable.buo(-1373947902), StringTable.buo(-1373948080),
			StringTable.buo(-1373947086), StringTable.buo(-1373948066), StringTable.buo(-1373947902), StringTable.buo(-1373947070),
			StringTable.buo(-1373947002), StringTable.buo(-1373947660), StringTable.buo(-1373948092), StringTable.buo(-1373948046),
			StringTable.buo(-1373947002), StringTable.buo(-1373948040), StringTable.buo(-1373947002), StringTable.buo(-1373948058),
			StringTable.buo(-1373948052), StringTable.buo(-1373948134), StringTable.buo(-1373948160), StringTable.buo(-1373947902),
			StringTable.buo(-1373948146), StringTable.buo(-1373942449), StringTable.buo(-1373947002), StringTable.buo(-1373948108),
			StringTable.buo(-1373942449), StringTable.buo(-1373948126), StringTable.buo(-1373948120), StringTable.buo(-1373948714),
			StringTable.buo(-1373942449), StringTable.buo(-1373948708), StringTable.buo(-1373946950), StringTable.buo(-1373946950),
			StringTable.buo(-1373942449), StringTable.buo(-1373942449), StringTable.buo(-1373946950), StringTable.buo(-1373948726),
			StringTable.buo(-1373942449), StringTable.buo(-1373948688), StringTable.buo(-1373948674), StringTable.buo(-1373947086),
			StringTable.buo(-1373948700), StringTable.buo(-1373948782), StringTable.buo(-1373948776), StringTable.buo(-1373948794),
			StringTable.buo(-1373947440), StringTable.buo(-1373948788), StringTable.buo(-1373942449), StringTable.buo(-1373942449),
			StringTable.buo(-1373948742), StringTable.buo(-1373948768), StringTable.buo(-1373948300), StringTable.buo(-1373948754),
			StringTable.buo(-1373942449), StringTable.buo(-1373948844), StringTable.buo(-1373948862), StringTable.buo(-1373948856),
			StringTable.buo(-1373947660), StringTable.buo(-1373948810), StringTable.buo(-1373948804), StringTable.buo(-1373948394),
			StringTable.buo(-1373948822), StringTable.buo(-1373948912), StringTable.buo(-1373948898), StringTable.buo(-1373948924),
			StringTable.buo(-1373948878), StringTable.buo(-1373948872), StringTable.buo(-1373948890), StringTable.buo(-1373947002),
			StringTable.buo(-1373947086), StringTable.buo(-1373947902), StringTable.buo(-1373948884), StringTable.buo(-1373948454),
			StringTable.buo(-1373948480), StringTable.buo(-1373948466), StringTable.buo(-1373948428), StringTable.buo(-1373947002),
			StringTable.buo(-1373947070), StringTable.buo(-1373948446), StringTable.buo(-1373948440), StringTable.buo(-1373948522),
			StringTable.buo(-1373947522), StringTable.buo(-1373947002), StringTable.buo(-1373947002), StringTable.buo(-1373948516),
			StringTable.buo(-1373948534), StringTable.buo(-1373948496), StringTable.buo(-1373948482), StringTable.buo(-1373948508),
			StringTable.buo(-1373948590), StringTable.buo(-1373948584), StringTable.buo(-1373947002), StringTable.buo(-1373947002),
			StringTable.buo(-1373947486), StringTable.buo(-1373948030), StringTable.buo(-1373948602), StringTable.buo(-1373948596),
			StringTable.buo(-1373948550), StringTable.buo(-1373948576), StringTable.buo(-1373948562), StringTable.buo(-1373948652),
			StringTable.buo(-1373948670), StringTable.buo(-1373948664), StringTable.buo(-1373948618), StringTable.buo(-1373948612),
			StringTable.buo(-1373948630), StringTable.buo(-1373949232), StringTable.buo(-1373949218)
		};

		countryCodes = new string[]
		{
			StringTable.buo(-1373949244), StringTable.buo(-1373946990), StringTable.buo(-1373946984), StringTable.buo(-1373949198),
			StringTable.buo(-1373949192), StringTable.buo(-1373949210), StringTable.buo(-1373949204), StringTable.buo(-1373949286),
			StringTable.buo(-1373949312), StringTable.buo(-1373946976), StringTable.buo(-1373946962), StringTable.buo(-1373947052),
			StringTable.buo(-1373947070), StringTable.buo(-1373949298), StringTable.buo(-1373949260), StringTable.buo(-1373947018),
			StringTable.buo(-1373947012), StringTable.buo(-1373947030), StringTable.buo(-1373947120), StringTable.buo(-1373936837),
			StringTable.buo(-1373949278), StringTable.buo(-1373947132), StringTable.buo(-1373949272), StringTable.buo(-1373947080),
			StringTable.buo(-1373947092), StringTable.buo(-1373947686), StringTable.buo(-1373949354), StringTable.buo(-1373949348),
			StringTable.buo(-1373947698), StringTable.buo(-1373949366), StringTable.buo(-1373949328), StringTable.buo(-1373949314),
			StringTable.buo(-1373947672), StringTable.buo(-1373949340), StringTable.buo(-1373949422), StringTable.buo(-1373947748),
			StringTable.buo(-1373947728), StringTable.buo(-1373949416), StringTable.buo(-1373947740), StringTable.buo(-1373947766),
			StringTable.buo(-1373947822), StringTable.buo(-1373949434), StringTable.buo(-1373949428), StringTable.buo(-1373947816),
			StringTable.buo(-1373947828), StringTable.buo(-1373949382), StringTable.buo(-1373949408), StringTable.buo(-1373947782),
			StringTable.buo(-1373947794), StringTable.buo(-1373949394), StringTable.buo(-1373948972), StringTable.buo(-1373948990),
			StringTable.buo(-1373947896), StringTable.buo(-1373947850), StringTable.buo(-1373947844), StringTable.buo(-1373948984),
			StringTable.buo(-1373948938), StringTable.buo(-1373947426), StringTable.buo(-1373948932), StringTable.buo(-1373947452),
			StringTable.buo(-1373947406), StringTable.buo(-1373948950), StringTable.buo(-1373947400), StringTable.buo(-1373949040),
			StringTable.buo(-1373947418), StringTable.buo(-1373947412), StringTable.buo(-1373949026), StringTable.buo(-1373947494),
			StringTable.buo(-1373949052), StringTable.buo(-1373949006), StringTable.buo(-1373947506), StringTable.buo(-1373949000),
			StringTable.buo(-1373947468), StringTable.buo(-1373949018), StringTable.buo(-1373949012), StringTable.buo(-1373949094),
			StringTable.buo(-1373949120), StringTable.buo(-1373949106), StringTable.buo(-1373949068), StringTable.buo(-1373947480),
			StringTable.buo(-1373949086), StringTable.buo(-1373949080), StringTable.buo(-1373949162), StringTable.buo(-1373947574),
			StringTable.buo(-1373949156), StringTable.buo(-1373949174), StringTable.buo(-1373949136), StringTable.buo(-1373949122),
			StringTable.buo(-1373949148), StringTable.buo(-1373947536), StringTable.buo(-1373949742), StringTable.buo(-1373947548),
			StringTable.buo(-1373949736), StringTable.buo(-1373947630), StringTable.buo(-1373947624), StringTable.buo(-1373949754),
			StringTable.buo(-1373949748), StringTable.buo(-1373947642), StringTable.buo(-1373947636), StringTable.buo(-1373947590),
			StringTable.buo(-1373947616), StringTable.buo(-1373947098), StringTable.buo(-1373947602), StringTable.buo(-1373948222),
			StringTable.buo(-1373948216), StringTable.buo(-1373949702), StringTable.buo(-1373949728), StringTable.buo(-1373948170),
			StringTable.buo(-1373949714), StringTable.buo(-1373948164), StringTable.buo(-1373948182), StringTable.buo(-1373949804),
			StringTable.buo(-1373948272), StringTable.buo(-1373948258), StringTable.buo(-1373948284), StringTable.buo(-1373949822),
			StringTable.buo(-1373948238), StringTable.buo(-1373948232), StringTable.buo(-1373948250), StringTable.buo(-1373948244),
			StringTable.buo(-1373948326), StringTable.buo(-1373949816), StringTable.buo(-1373948352), StringTable.buo(-1373948338),
			StringTable.buo(-1373948318), StringTable.buo(-1373948312), StringTable.buo(-1373949770), StringTable.buo(-1373949764),
			StringTable.buo(-1373949782), StringTable.buo(-1373948388), StringTable.buo(-1373948406), StringTable.buo(-1373949872),
			StringTable.buo(-1373948354), StringTable.buo(-1373948380), StringTable.buo(-1373947950), StringTable.buo(-1373949858),
			StringTable.buo(-1373949884), StringTable.buo(-1373949838), StringTable.buo(-1373949832), StringTable.buo(-1373947944),
			StringTable.buo(-1373947962), StringTable.buo(-1373949850), StringTable.buo(-1373947910), StringTable.buo(-1373949844),
			StringTable.buo(-1373947922), StringTable.buo(-1373949926), StringTable.buo(-1373948012), StringTable.buo(-1373949952),
			StringTable.buo(-1373949938), StringTable.buo(-1373948030), StringTable.buo(-1373949900), StringTable.buo(-1373947978),
			StringTable.buo(-1373947972), StringTable.buo(-1373949918), StringTable.buo(-1373947990), StringTable.buo(-1373949912),
			StringTable.buo(-1373949482), StringTable.buo(-1373947902), StringTable.buo(-1373948080), StringTable.buo(-1373949476),
			StringTable.buo(-1373948066), StringTable.buo(-1373949494), StringTable.buo(-1373949456), StringTable.buo(-1373949442),
			StringTable.buo(-1373947660), StringTable.buo(-1373948092), StringTable.buo(-1373948046), StringTable.buo(-1373949468),
			StringTable.buo(-1373949550), StringTable.buo(-1373949544), StringTable.buo(-1373948058), StringTable.buo(-1373948052),
			StringTable.buo(-1373948134), StringTable.buo(-1373948160), StringTable.buo(-1373949562), StringTable.buo(-1373949556),
			StringTable.buo(-1373949510), StringTable.buo(-1373949536), StringTable.buo(-1373948108), StringTable.buo(-1373949522),
			StringTable.buo(-1373948120), StringTable.buo(-1373948714), StringTable.buo(-1373949612), StringTable.buo(-1373949630),
			StringTable.buo(-1373948708), StringTable.buo(-1373949624), StringTable.buo(-1373949578), StringTable.buo(-1373949572),
			StringTable.buo(-1373949590), StringTable.buo(-1373949680), StringTable.buo(-1373948726), StringTable.buo(-1373949666),
			StringTable.buo(-1373948688), StringTable.buo(-1373948674), StringTable.buo(-1373949692), StringTable.buo(-1373949646),
			StringTable.buo(-1373948782), StringTable.buo(-1373948776), StringTable.buo(-1373948794), StringTable.buo(-1373949640),
			StringTable.buo(-1373949658), StringTable.buo(-1373949652), StringTable.buo(-1373948742), StringTable.buo(-1373948768),
			StringTable.buo(-1373948300), StringTable.buo(-1373950246), StringTable.buo(-1373948754), StringTable.buo(-1373950272),
			StringTable.buo(-1373948844), StringTable.buo(-1373950258), StringTable.buo(-1373950220), StringTable.buo(-1373950238),
			StringTable.buo(-1373948810), StringTable.buo(-1373948804), StringTable.buo(-1373948394), StringTable.buo(-1373948898),
			StringTable.buo(-1373950232), StringTable.buo(-1373950314), StringTable.buo(-1373948872), StringTable.buo(-1373948890),
			StringTable.buo(-1373950308), StringTable.buo(-1373950326), StringTable.buo(-1373950288), StringTable.buo(-1373948884),
			StringTable.buo(-1373948454), StringTable.buo(-1373948480), StringTable.buo(-1373950274), StringTable.buo(-1373950300),
			StringTable.buo(-1373950382), StringTable.buo(-1373950376), StringTable.buo(-1373948446), StringTable.buo(-1373950394),
			StringTable.buo(-1373948522), StringTable.buo(-1373947522), StringTable.buo(-1373947002), StringTable.buo(-1373950388),
			StringTable.buo(-1373948534), StringTable.buo(-1373948482), StringTable.buo(-1373948508), StringTable.buo(-1373950342),
			StringTable.buo(-1373948584), StringTable.buo(-1373950368), StringTable.buo(-1373950354), StringTable.buo(-1373950444),
			StringTable.buo(-1373950462), StringTable.buo(-1373950456), StringTable.buo(-1373950410), StringTable.buo(-1373950404),
			StringTable.buo(-1373950422)
		};

		// Example: identifier 11 maps to 8, so its two identifier digits leave exactly 6 data
		// characters.
		aiLengths[0] = 20;
		aiLengths[1] = 16;
		aiLengths[2] = 16;
		// -1 marks a variable-length field: no length check is made, and a 'È' separator is
		// inserted when another identifier follows it.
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
		// Every four-digit identifier from 3100 to 3699 gets a total of 10, that is 4 identifier
		// digits plus 6 data characters.
		for (int i = 3100; i < 3700; i++)
		{
			aiLengths[i] = 10;
		}
		aiLengths[37] = -1;
		// Identifiers 3900 to 3939 are all variable length.
		for (int i = 3900; i < 3940; i++)
		{
			aiLengths[i] = -1;
		}
		aiLengths[3940] = 8;
		aiLengths[3941] = 8;
		aiLengths[400] = -1;
		aiLengths[401] = -1;
		// 20 here covers 3 identifier digits plus 17 data characters.
		aiLengths[402] = 20;
		aiLengths[403] = -1;
		for (int i = 410; i <= 416; i++)
		{
			aiLengths[i] = 16;
		}
		aiLengths[420] = -1;
		aiLengths[421] = -1;
		aiLengths[422] = 6;
		aiLengths[423] = -1;
		aiLengths[424] = 6;
		aiLengths[425] = 6;
		aiLengths[426] = 6;
		aiLengths[427] = -1;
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
		{
			aiLengths[i] = -1;
		}
		for (int i = 7030; i < 7040; i++)
		{
			aiLengths[i] = -1;
		}
		aiLengths[710] = -1;
		aiLengths[711] = -1;
		aiLengths[712] = -1;
		aiLengths[713] = -1;
		aiLengths[714] = -1;
		aiLengths[8001] = 18;
		aiLengths[8002] = -1;
		aiLengths[8003] = -1;
		aiLengths[8004] = -1;
		aiLengths[8005] = 10;
		aiLengths[8006] = 22;
		aiLengths[8007] = -1;
		aiLengths[8008] = -1;
		aiLengths[8010] = -1;
		aiLengths[8011] = -1;
		aiLengths[8012] = -1;
		aiLengths[8017] = -1;
		aiLengths[8018] = 22;
		aiLengths[8019] = -1;
		aiLengths[8020] = -1;
		aiLengths[8100] = 10;
		aiLengths[8101] = 14;
		aiLengths[8102] = 6;
		aiLengths[8110] = -1;
		aiLengths[8111] = 8;
		aiLengths[8112] = -1;
		aiLengths[8113] = -1;
		aiLengths[8200] = -1;
		// Two-digit identifiers 90 to 99 are all variable length.
		for (int i = 90; i < 100; i++)
		{
			aiLengths[i] = -1;
		}

		// 106 patterns, one for each symbol value 0 to 105; values 103 to 105 ('g', 'h', 'i') are
		// the start values, and the check value is always below 103.
		symbolPatterns = new string[]
		{
			StringTable.buo(-1373930294), StringTable.buo(-1373930249), StringTable.buo(-1373930272), StringTable.buo(-1373930259),
			StringTable.buo(-1373930338), StringTable.buo(-1373930357), StringTable.buo(-1373930316), StringTable.buo(-1373930335),
			StringTable.buo(-1373930414), StringTable.buo(-1373930401), StringTable.buo(-1373930424), StringTable.buo(-1373930379),
			StringTable.buo(-1373930394), StringTable.buo(-1373930477), StringTable.buo(-1373930468), StringTable.buo(-1373930487),
			StringTable.buo(-1373930438), StringTable.buo(-1373930457), StringTable.buo(-1373930032), StringTable.buo(-1373930019),
			StringTable.buo(-1373930034), StringTable.buo(-1373929989), StringTable.buo(-1373930012), StringTable.buo(-1373930095),
			StringTable.buo(-1373930110), StringTable.buo(-1373930097), StringTable.buo(-1373930056), StringTable.buo(-1373930075),
			StringTable.buo(-1373930154), StringTable.buo(-1373930173), StringTable.buo(-1373930164), StringTable.buo(-1373930119),
			StringTable.buo(-1373930134), StringTable.buo(-1373930217), StringTable.buo(-1373930240), StringTable.buo(-1373930227),
			StringTable.buo(-1373930178), StringTable.buo(-1373930197), StringTable.buo(-1373930796), StringTable.buo(-1373930815),
			StringTable.buo(-1373930766), StringTable.buo(-1373930753), StringTable.buo(-1373930776), StringTable.buo(-1373930859),
			StringTable.buo(-1373930874), StringTable.buo(-1373930829), StringTable.buo(-1373930820), StringTable.buo(-1373930839),
			StringTable.buo(-1373930918), StringTable.buo(-1373930937), StringTable.buo(-1373930896), StringTable.buo(-1373930883),
			StringTable.buo(-1373930898), StringTable.buo(-1373930981), StringTable.buo(-1373931004), StringTable.buo(-1373930959),
			StringTable.buo(-1373930974), StringTable.buo(-1373930961), StringTable.buo(-1373930536), StringTable.buo(-1373930555),
			StringTable.buo(-1373930506), StringTable.buo(-1373930525), StringTable.buo(-1373930516), StringTable.buo(-1373930599),
			StringTable.buo(-1373930614), StringTable.buo(-1373930569), StringTable.buo(-1373930592), StringTable.buo(-1373930579),
			StringTable.buo(-1373930658), StringTable.buo(-1373930677), StringTable.buo(-1373930636), StringTable.buo(-1373930655),
			StringTable.buo(-1373930734), StringTable.buo(-1373930721), StringTable.buo(-1373930744), StringTable.buo(-1373930699),
			StringTable.buo(-1373930714), StringTable.buo(-1373931309), StringTable.buo(-1373931300), StringTable.buo(-1373931319),
			StringTable.buo(-1373931270), StringTable.buo(-1373931289), StringTable.buo(-1373931376), StringTable.buo(-1373931363),
			StringTable.buo(-1373931378), StringTable.buo(-1373931333), StringTable.buo(-1373931356), StringTable.buo(-1373931439),
			StringTable.buo(-1373931454), StringTable.buo(-1373931441), StringTable.buo(-1373931400), StringTable.buo(-1373931419),
			StringTable.buo(-1373931498), StringTable.buo(-1373931517), StringTable.buo(-1373931508), StringTable.buo(-1373931463),
			StringTable.buo(-1373931478), StringTable.buo(-1373931049), StringTable.buo(-1373931072), StringTable.buo(-1373931059),
			StringTable.buo(-1373931010), StringTable.buo(-1373931029), StringTable.buo(-1373931116), StringTable.buo(-1373931135),
			StringTable.buo(-1373931086), StringTable.buo(-1373931073)
		};
	}

	/// <summary>
	/// Reports support only while a composite level remains after Validate, so a plain linear
	/// symbol returns false.
	/// </summary>
	public override bool IsSupported() { return this.SecurityLevel > 0; }

	public bool GetFallbackEnabled()
	{
		return this.fallbackEnabled;
	}

	public void SetFallbackEnabled(bool value)
	{
		this.fallbackEnabled = value;
	}

	/// <summary>
	/// Splits the code at '|' into linear and composite parts, checks each part and then builds the
	/// bars. SecurityLevel must be settled before BuildBarcode runs, because BuildBarcode appends a
	/// link string and lays out a composite only when the level is above 0.
	/// </summary>
	internal override void Validate()
	{
		// An absent or empty code is rejected with 10000 before any splitting.
		if (this.GetCode() == null || this.GetCode().Length == 0)
			throw new BarcodeException(10000);
		// Only the first two pieces are used, so text after a second '|' is dropped.
		string[] datas = this.GetCode().Split('|');
		base.SetValue(datas[0]);
		this.compositeData = datas.Length > 1 ? datas[1] : string.Empty;

		// A failing linear part aborts with 11000, whereas a failing composite part below only
		// turns the composite off.
		if (!TryProcessSegment(this.GetCode()))
			throw new BarcodeException(11000);

		if (this.compositeData.Length > 0)
		{
			if (!TryProcessSegment(this.compositeData))
			{
				this.SecurityLevel = 0;
			}
		}
		else
		{
			this.SecurityLevel = 0;
		}

		// base.Validate runs after the composite decision and before BuildBarcode draws anything.
		base.Validate();

		this.BuildBarcode();
	}

	/// <summary>
	/// Returns whether data may be encoded. With fallback enabled it always returns true, because
	/// ValidateSegments reports bad data by throwing; otherwise it returns IsValidCharset, which is
	/// false for empty text.
	/// </summary>
	public virtual bool TryProcessSegment(string data)
	{
		if (this.GetFallbackEnabled())
		{
			ValidateSegments(data);
			return true;
		}
		return IsValidCharset(data);
	}

	/// <summary>
	/// Produces the bars: encodes the code into symbol values, optionally appends a link string for
	/// the composite, appends the weighted check value, draws one pattern per value plus the
	/// closing pattern, sets the caption, and with a composite active stacks the composite above
	/// the linear bars with a one-module separator row. It calls itself once more after lowering
	/// SecurityLevel to 3.
	/// </summary>
	protected virtual void BuildBarcode()
	{
		Bar ex;
		BarcodeBase3 obj;
		// A leading 'Ò', 'Ó' or 'Ô' selects EncodeExplicit, which follows the caller's mode
		// markers; any other first character lets EncodeAuto choose modes. Both receive the text
		// after ExpandBracketCodes has replaced parenthesised identifiers and removed the Ê to Í
		// markers.
		string str = (this.GetCode()[0] != 'Ò' && this.GetCode()[0] != 'Ó' && this.GetCode()[0] != 'Ô') ? EncodeAuto(Code128Encoder.ExpandBracketCodes(this.GetCode())) : EncodeExplicit(Code128Encoder.ExpandBracketCodes(this.GetCode()));

		BarGroup linearBars = null;

		if (this.SecurityLevel > 0)
		{
			char chr = ' ';
			// Scans from the end for the last start or mode-switch value to learn which mode the
			// encoded string ends in. If none is found chr stays ' ' and no link string is
			// appended.
			for (int i = str.Length - 1; i >= 0; i--)
			{
				if (str[i] == 'g' || str[i] == 'h' || str[i] == 'i' || str[i] == 'c' || str[i] == 'd' || str[i] == 'e')
				{
					chr = str[i];
					break;
				}
			}
			// The link string depends on that final mode and on whether the level is 3, so the
			// same final mode gets a different link at level 3 than at levels 1 and 2.
			if (chr == 'g' || chr == 'e')
			{
				if (this.SecurityLevel == 3)
				{
					str = string.Concat(str, StringTable.buo(-1373950000));
				}
				else
				{
					str = string.Concat(str, StringTable.buo(-1373949992));
				}
			}
			else if (chr == 'h' || chr == 'd')
			{
				if (this.SecurityLevel == 3)
				{
					str = string.Concat(str, StringTable.buo(-1373950016));
				}
				else
				{
					str = string.Concat(str, StringTable.buo(-1373950000));
				}
			}
			else if (chr == 'i' || chr == 'c')
			{
				if (this.SecurityLevel == 3)
				{
					str = string.Concat(str, StringTable.buo(-1373949992));
				}
				else
				{
					str = string.Concat(str, StringTable.buo(-1373950016));
				}
			}

			// The +2 counts the check value and the closing pattern that are added below.
			this.SymbolWidth = (str.Length + 2);
		}

		// Weighted check sum: the first value counts once and the value at position j counts j
		// times, then the total is reduced modulo 103. Example: values 104, 102, 33 give 104 +
		// 1*102 + 2*33 = 272, and 272 mod 103 = 66, so value 66 is appended.
		int length = str[0];
		for (int j = 1; j < str.Length; j++)
		{
			length = length + j * str[j];
		}
		length = length % 103;
		str = string.Concat(str, ((char)length).ToString());

		// Each char's numeric value is used directly as the index into symbolPatterns, the check
		// value included.
		for (int i = 0; i < str.Length; i++)
		{
			AddPattern(Code128Encoder.symbolPatterns[str[i]], Code128Encoder.barStyle);
		}
		// Closing pattern, added after the check value with its own style string.
		AddPattern(StringTable.buo(-1373931096), StringTable.buo(-1373929979));

		if (this.GetShowCaption())
		{
			// When the code matches this table pattern, the caption is made by removing 'È'
			// separators and turning Ê to Í markers into parenthesised identifiers; otherwise
			// ContractBracketCodes rebuilds parentheses from the aiLengths table.
			if (Regex.IsMatch(this.GetCode(), StringTable.buo(-1373939014)))
			{
				this.displayText = Code128Encoder.ExpandFunctionMarkers(this.GetCode().Replace('È'.ToString(), string.Empty));
			}
			else
			{
				this.displayText = Code128Encoder.ContractBracketCodes(this.GetCode());
			}

			this.SetHumanReadableText(this.displayText);
		}

		// Fewer than 9 symbols leaves the linear symbol without a composite, even when a level is
		// set.
		if (this.SecurityLevel > 0 && this.SymbolWidth >= 9)
		{
			obj = null;
			// A level that succeeds copies the composite encoder's attributes into this encoder; a
			// level that throws moves on to the next one.
			if (this.SecurityLevel == 1)
			{
				try
				{
					obj = new FullPageLayout()
					{
						Options = 4
					};
					obj.SetValue(this.compositeData);
					obj.SetModuleWidth(this.GetModuleWidth());
					obj.SetMagnification(this.GetMagnification());
					obj.Validate();
					if (obj.GetAttributes().Count > 0)
					{
						foreach (object key in obj.GetAttributes().Keys)
						{
							this.GetAttributes().Add(key, obj.GetAttributes()[key]);
						}
					}
				}
				catch
				{
					// A failed level-1 composite falls through to the level-2 attempt just below
					// without rebuilding, because levels 1 and 2 append the same link string.
					this.SecurityLevel = 2;
				}
			}
			if (this.SecurityLevel == 2)
			{
				try
				{
					obj = new BlockEncoder()
					{
						Density = 4
					};
					obj.SetValue(this.compositeData);
					obj.SetModuleWidth(this.GetModuleWidth());
					obj.SetMagnification(this.GetMagnification());
					obj.Validate();
					if (obj.GetAttributes().Count > 0)
					{
						foreach (object key1 in obj.GetAttributes().Keys)
						{
							this.GetAttributes().Add(key1, obj.GetAttributes()[key1]);
						}
					}
				}
				catch
				{
					this.SecurityLevel = 3;
					// The appended link symbol depends on the level, so the linear symbol is encoded again.
					base.Validate();
					// The second pass starts again from an x position of 0 before BuildBarcode
					// adds its patterns.
					this.SetX(0d);
					this.BuildBarcode();
					return;
				}
			}
			// Level 3 has no catch, so a failure of FallbackLayoutEncoder propagates out of
			// BuildBarcode and Validate. Its Version follows the linear symbol count.
			if (this.SecurityLevel == 3)
			{
				obj = new FallbackLayoutEncoder()
				{
					Version = this.SymbolWidth
				};
				obj.SetValue(this.compositeData);
				obj.SetModuleWidth(this.GetModuleWidth());
				obj.SetMagnification(this.GetMagnification());
				obj.Validate();
				if (obj.GetAttributes().Count > 0)
				{
					foreach (object key2 in obj.GetAttributes().Keys)
					{
						this.GetAttributes().Add(key2, obj.GetAttributes()[key2]);
					}
				}
			}
			// Merging happens only when the composite encoder produced bars; otherwise the linear
			// bars stay as drawn.
			if (obj.GetCanvas().GetBars().Count > 0)
			{
				// The linear bars are moved aside into linearBars and cleared from the output. The
				// composite bars can then be added first, and the linear bars re-added afterwards
				// with shifted positions.
				linearBars = new BarGroup();
				int num3 = 0;
				linearBars.GetBars().AddRange(this.GetCanvas().GetBars());
				this.GetCanvas().GetBars().Clear();
				BarMetrics compositeSize = obj.GetCanvas().GetSize();
				// Default offset of 7 module widths, used at level 3 to shift the linear bars and
				// the separator row right while the composite keeps its own positions.
				double num5 = 7 * this.GetModuleWidth();
				if (this.SecurityLevel < 3)
				{
					// At levels 1 and 2 the composite is shifted instead. Example with module
					// width 1, SymbolWidth 15, linear width 200 and composite width 100: num3 =
					// (15 - 9) / 2 = 3 and num5 = 200 - 3*11 - 3 - 100 = 64, so the composite
					// spans 64 to 164. SymbolWidth 16 gives the same num3 because of integer
					// division.
					num3 = (this.SymbolWidth - 9) / 2;
					num5 = linearBars.GetSize().GetWidth() - num3 * this.GetModuleWidth() * 11 - 3 * this.GetModuleWidth() - compositeSize.GetWidth();
				}
				// The composite height becomes the y offset of the separator row; the linear bars
				// go one module lower than that.
				double num6 = compositeSize.GetHeight();
				if (this.SecurityLevel != 3)
				{
					// Bars are written back by index so the moved position is kept in the list
					// whether Bar is a class or a struct.
					for (int j = 0; j < obj.GetCanvas().GetBars().Count; j++)
					{
						Bar item = obj.GetCanvas().GetBars()[j];
						item.SetX(item.GetX() + num5);
						obj.GetCanvas().GetBars()[j] = item;
					}
				}

				// Composite bars go into the output first, then the separator row, then the
				// shifted linear bars.
				this.GetCanvas().GetBars().AddRange(obj.GetCanvas().GetBars());
				double num7 = (this.SecurityLevel == 3 ? num5 : 0);
				// One separator bar fills each gap between consecutive linear bars, so there is
				// one fewer separator than linear bars, each one module high.
				for (int k = 0; k < linearBars.GetBars().Count - 1; k++)
				{
					Bar ex1 = linearBars.GetBars()[k];
					Bar ex2 = linearBars.GetBars()[k + 1];

					// Each separator starts at the right edge of bar k and ends at the left edge
					// of bar k+1, shifted by num7 at level 3 so it stays aligned with the shifted
					// linear bars.
					this.GetCanvas().GetBars().Add(new Bar(num7 + ex1.GetX() + ex1.GetWidth(), num6, ex2.GetX() - (ex1.GetX() + ex1.GetWidth()), this.GetModuleWidth(), true));
				}
				num6 = num6 + this.GetModuleWidth();
				for (int l = 0; l < linearBars.GetBars().Count; l++)
				{
					ex = linearBars.GetBars()[l];
					if (this.SecurityLevel == 3)
					{
						// Only at level 3 do the linear bars move right; at levels 1 and 2 the
						// composite was moved instead.
						ex.SetX(ex.GetX() + num5);
					}
					ex.SetY(ex.GetY() + num6);
					linearBars.GetBars()[l] = ex;
				}
				this.GetCanvas().GetBars().AddRange(linearBars.GetBars());
			}
		}
	}

	/// <summary>
	/// Turns text that starts with the table's opening string into identifier digits followed by
	/// data, checking each fixed-length field against aiLengths and inserting 'È' after a
	/// variable-length field that is followed by another identifier. Text that doesn't start that
	/// way passes through unchanged. Either way the Ê to Í markers are removed at the end. A
	/// malformed identifier throws BarcodeException 11000.
	/// </summary>
	internal static string ExpandBracketCodes(string str)
	{
		string str1;
		if (str.StartsWith(StringTable.buo(-1373950008)))
		{
			// num holds the position of the current opening marker and becomes -1 once no further
			// '(' is found, which ends the loop.
			int num = 0;
			StringBuilder stringBuilder = new StringBuilder();
			while (num >= 0)
			{
				// A missing ')' after an opening marker is an error.
				int num1 = str.IndexOf(')', num);
				if (num1 < 0)
				{
					throw new BarcodeException(11000);
				}
				str1 = str.Substring(num + 1, num1 - (num + 1));
				// The identifier text must have at least 2 characters.
				if (str1.Length < 10 - 8)
				{
					throw new BarcodeException(11000);
				}
				// Non-digit identifier text makes int.Parse throw FormatException rather than a
				// BarcodeException.
				int num2 = int.Parse(str1);
				// A missing key and a 0 entry both mean an unknown identifier, which is rejected.
				int num3 = (Code128Encoder.aiLengths[num2] != null ? (int)Code128Encoder.aiLengths[num2] : 0);

				if (num3 == 0)
				{
					throw new BarcodeException(11000);
				}
				// The identifier is rewritten from its parsed number, so leading zeros are lost; a
				// one-digit result gets the table prefix string put in front before it is appended
				// and length-checked.
				str1 = num2.ToString();
				if (str1.Length == 10 - 9)
				{
					str1 = string.Concat(StringTable.buo(-1373932764), str1);
				}
				// The data runs from after ')' up to the next '(' or to the end of the text.
				num = str.IndexOf('(', num1);
				int num4 = (num >= 0 ? num : str.Length);
				stringBuilder.Append(string.Concat(str1, str.Substring(num1 + 1, num4 - (num1 + 1))));
				// Variable-length identifiers and those listed in SpecialCharSet get a 'È'
				// separator only when another identifier follows, since the last field needs none.
				if (num3 < 0 || Code128Encoder.SpecialCharSet.Contains(string.Concat(StringTable.buo(-1373950008), str1, StringTable.buo(-1373949968))))
				{
					if (num >= 0)
					{
						stringBuilder.Append('È');
					}
				}
				else if (num4 - num1 - 1 + str1.Length != num3)
				{
					// Fixed-length fields must fill the table length exactly. Example: identifier
					// 402 has length 20, so its data must be 20 - 3 = 17 characters; 16 or 18
					// throws.
					throw new BarcodeException(11000);
				}
			}
			str1 = stringBuilder.ToString();
		}
		else
		{
			str1 = str;
		}
		// Ê, Ë, Ì and Í are dropped in both branches, so neither encoder ever sees them.
		return str1.Replace('Ê'.ToString(), string.Empty).Replace('Ë'.ToString(), string.Empty).Replace('Ì'.ToString(), string.Empty).Replace('Í'.ToString(), string.Empty);
	}

	/// <summary>
	/// Keeps only characters from space to '~' (32 to 126), dropping 'È' and control characters;
	/// used for caption text.
	/// </summary>
	private static string FilterPrintable(string str)
	{
		int length = str.Length;
		StringBuilder stringBuilder = new StringBuilder(length);
		for (int i = 0; i < length; i++)
		{
			char chr = str[i];
			if (chr >= ' ' && chr <= '~')
			{
				stringBuilder.Append(chr);
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Tells whether count digits can be read from ndx, skipping 'È' separators, which don't count.
	/// Digits are taken in chunks of up to two, and a chunk that would run past the end fails.
	/// Examples: "12È34" from 0 with count 4 is true; "123" with count 4 fails when the second
	/// chunk would need indexes 2 and 3.
	/// </summary>
	private bool IsNumericRun(string str, int ndx, int count)
	{
		int length = str.Length;
		while (ndx < length && count > 0)
		{
			if (str[ndx] != 'È')
			{
				int num = System.Math.Min(10 - 8, count);
				if (ndx + num > length)
				{
					return false;
				}
				while (num-- > 0)
				{
					char chr = str[ndx++];
					if (chr < '0' || chr > '9')
					{
						return false;
					}
					count--;
				}
			}
			else
			{
				ndx++;
			}
		}
		// Running out of text first leaves count above 0 and gives false.
		return count == 0;
	}

	/// <summary>
	/// Packs digit pairs into symbol values 0 to 99 and turns each 'È' met before the last pair
	/// into 102 ('f'). The returned string starts with a char holding how many input characters
	/// were consumed, which callers add to their index before handing the string and position 1 to
	/// SubstringAppender.AppendSubstring. Example: "12È34" with count 4 gives a leading 5 and then
	/// 12, 102, 34. Callers pass only 2 or 4 and call it after IsNumericRun returned true for the
	/// same arguments.
	/// </summary>
	private string PackDigits(string str, int ndx, int count)
	{
		StringBuilder stringBuilder = new StringBuilder();
		int num = ndx;
		while (count > 0)
		{
			if (str[ndx] == 'È')
			{
				stringBuilder.Append('f');
				ndx++;
			}
			else
			{
				count = count - (15 - 13);
				// Subtracting 48 turns '0' to '9' into 0 to 9.
				int num1 = str[ndx++] - 48;
				int num2 = str[ndx++] - 48;
				stringBuilder.Append((char)(num1 * 10 + num2));
			}
		}
		return string.Concat(((char)(ndx - num)).ToString(), stringBuilder.ToString());
	}

	/// <summary>
	/// Encodes text into symbol values, choosing modes as it goes: 'g' mode adds 64 to control
	/// characters, 'h' mode subtracts 32 from printable ones, and 'i' mode packs digit pairs.
	/// Output starts with a start value followed by 102 ('f'), and 'È' becomes 102 in every mode.
	/// Example: for "123" the first two digits become value 12 in 'i' mode; '3' alone cannot form a
	/// pair, so 100 ('d') switches to 'h' mode and '3' becomes 51 - 32 = 19.
	/// </summary>
	private string EncodeAuto(string str)
	{
		StringBuilder stringBuilder = new StringBuilder();
		int num;
		char chr;
		int length = str.Length;
		// Empty text still yields a start value and 102.
		if (length == 0)
		{
			stringBuilder.Append('h');
			stringBuilder.Append('f');
			return stringBuilder.ToString();
		}
		int chr1 = str[0];
		chr = 'h';
		num = 0;
		// The start mode is 'i' when the first two characters are digits, 'g' when the first
		// character is a control character, and 'h' otherwise.
		if (!this.IsNumericRun(str, num, 10 - 8))
		{
			if (chr1 < 32)
			{
				chr = 'g';
				stringBuilder.Append(chr);
				stringBuilder.Append('f');
				// Control characters 0 to 31 become values 64 to 95 in 'g' mode.
				stringBuilder.Append((char)(chr1 + 64));
				num++;
			}
			else
			{
				stringBuilder.Append(chr);
				stringBuilder.Append('f');
				// A leading 'È' (200) is written as a second 102 instead of being shifted.
				if (chr1 != 200)
				{
					stringBuilder.Append((char)(chr1 - 32));
				}
				else
				{
					stringBuilder.Append('f');
				}
				num++;
			}
		}
		else
		{
			chr = 'i';
			stringBuilder.Append(chr);
			stringBuilder.Append('f');
			string str1 = this.PackDigits(str, num, 10 - 8);
			// The index advances by the consumed count stored in the first char of the packed
			// string.
			num = num + str1[0];
			SubstringAppender.AppendSubstring(stringBuilder, str1, 1);
		}
		if (num >= length)
		{
			return stringBuilder.ToString();
		}

		// Each pass encodes at least one character and may change the mode held in chr; the loop
		// returns once the index reaches the end.
		while (true)
		{
			switch (chr)
			{
				case 'g':
					{
						// In 'g' and 'h' mode a switch to 'i' needs four upcoming digits, so
						// shorter digit runs stay in the current mode; in 'i' mode two digits are
						// enough to stay.
						if (!this.IsNumericRun(str, num, 4))
						{
							chr1 = str[num++];
							if (chr1 != 200)
							{
								// Characters 0 to 95 fit 'g' mode; anything above 95 switches to
								// 'h' for good with 100 ('d').
								if (chr1 <= 95)
								{
									if (chr1 >= 32)
									{
										stringBuilder.Append((char)(chr1 - 32));
									}
									else
									{
										stringBuilder.Append((char)(chr1 + 64));
									}
								}
								else
								{
									chr = 'h';
									stringBuilder.Append('d');
									stringBuilder.Append((char)(chr1 - 32));
								}
							}
							else
							{
								stringBuilder.Append('f');
							}
							break;
						}
						else
						{
							chr = 'i';
							// 99 ('c') switches to digit-pair mode.
							stringBuilder.Append('c');
							string str2 = this.PackDigits(str, num, 4);
							num = num + str2[0];
							SubstringAppender.AppendSubstring(stringBuilder, str2, 1);
							break;
						}
					}
				case 'h':
					{
						if (!this.IsNumericRun(str, num, 4))
						{
							chr1 = str[num++];
							if (chr1 != 200)
							{
								if (chr1 >= 32)
								{
									stringBuilder.Append((char)(chr1 - 32));
								}
								else
								{
									// A control character in 'h' mode switches to 'g' for good
									// with 101 ('e').
									chr = 'g';
									stringBuilder.Append('e');
									stringBuilder.Append((char)(chr1 + 64));
								}
							}
							else
							{
								stringBuilder.Append('f');
							}
							break;
						}
						else
						{
							chr = 'i';
							stringBuilder.Append('c');
							string str3 = this.PackDigits(str, num, 4);
							num = num + str3[0];
							SubstringAppender.AppendSubstring(stringBuilder, str3, 1);
							break;
						}
					}
				case 'i':
					{
						// A character that can't start a digit pair leaves 'i' mode: printable
						// ones go to 'h' via 100, control characters to 'g' via 101, while 'È'
						// stays in 'i' mode as 102.
						if (!this.IsNumericRun(str, num, 2))
						{
							chr1 = str[num++];
							if (chr1 != 200)
							{
								if (chr1 >= 32)
								{
									chr = 'h';
									stringBuilder.Append('d');
									stringBuilder.Append((char)(chr1 - 32));
								}
								else
								{
									chr = 'g';
									stringBuilder.Append('e');
									stringBuilder.Append((char)(chr1 + 64));
								}
							}
							else
							{
								stringBuilder.Append('f');
							}
							break;
						}
						else
						{
							string str4 = this.PackDigits(str, num, 10 - 8);
							num = num + str4[0];
							SubstringAppender.AppendSubstring(stringBuilder, str4, 1);
							break;
						}
					}
			}
			if (num >= length)
			{
				return stringBuilder.ToString();
			}
		}
	}

	/// <summary>
	/// Rebuilds the "(identifier)data" form from joined text, for captions and for
	/// ValidateSegments. Each step drops a leading 'È', then tries the first 2, 3 and 4 characters
	/// as an identifier and takes the first with a nonzero aiLengths entry. Fixed fields take the
	/// table length minus the identifier length; variable ones run to the next 'È'. Example:
	/// "1123010110ABC" gives "(11)230101(10)ABC".
	/// </summary>
	internal static string ContractBracketCodes(string barcode)
	{
		StringBuilder stringBuilder = new StringBuilder();
		int num; int length; string str = 'È'.ToString();
		try
		{
			while (true)
			{
				if (barcode.StartsWith(str))
				{
					barcode = barcode.Substring(1);
				}
				else
				{
					num = 0;
					length = 0;
					// Shorter identifiers win: "3101..." first tries 31 and 310, which have no
					// entry, and then 3101 with length 10.
					for (int i = 2; i < 5; i++)
					{
						if (barcode.Length < i)
						{
							break;
						}
						// int.Parse throws on non-digit text; the empty catch then ends the loop
						// and the remaining text is still appended.
						object item = Code128Encoder.aiLengths[int.Parse(barcode.Substring(0, i))];
						if (item != null)
						{
							num = (int)item;
							if (num != 0)
							{
								length = i;
								break;
							}
						}
					}
					// No matching identifier ends the loop, and the rest is appended as plain
					// text.
					if (length == 0) break;
					stringBuilder.Append('(').Append(barcode, 0, length).Append(')');
					barcode = barcode.Substring(length);
					if (num > 0)
					{
						num = num - length;
						// If the text isn't longer than the data length the loop stops and the
						// final step appends the remainder, so a fixed field at the very end still
						// appears.
						if (barcode.Length <= num)
						{
							break;
						}
						stringBuilder.Append(Code128Encoder.FilterPrintable(barcode.Substring(0, num)));
						barcode = barcode.Substring(num);
					}
					else
					{
						// Variable data ends at the next 'È', which is consumed; without one the
						// rest is appended after the loop.
						int num3 = barcode.IndexOf('È');
						if (num3 < 0)
						{
							break;
						}
						stringBuilder.Append(barcode, 0, num3);
						barcode = barcode.Substring(num3 + 1);
					}
				}
			}
		}
		catch
		{
		}
		// Anything left over, including text after a parse failure, is appended with non-printable
		// characters removed.
		stringBuilder.Append(Code128Encoder.FilterPrintable(barcode));

		return stringBuilder.ToString();
	}

	/// <summary>
	/// Replaces each Ê, Ë, Ì or Í with the following 2, 3, 4 or 5 characters wrapped in
	/// parentheses; the count is the marker's code minus 200. Example: "Ë12345X" becomes
	/// "(123)45X". Each marker needs that many characters after it, or StringBuilder.Append throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	internal static string ExpandFunctionMarkers(string str)
	{
		StringBuilder stringBuilder = new StringBuilder();
		int num = 0;
		while (num < str.Length)
		{
			char chr = str[num];
			if (chr == 'Ê' || chr == 'Ë' || chr == 'Ì' || chr == 'Í')
			{
				stringBuilder.Append('(');
				stringBuilder.Append(str, num + 1, chr - 200);
				stringBuilder.Append(')');
				num = num + 1 + (chr - 200);
			}
			else
			{
				stringBuilder.Append(chr);
				num++;
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Encodes text whose first character is a 'Ò', 'Ó' or 'Ô' marker, which become start values
	/// 103, 104 and 105; later markers switch mode where the caller put them. Unlike EncodeAuto, no
	/// 102 follows the start value. Example: "Ó12Ô3456" gives 104, 17, 18, 99, 34, 56.
	/// </summary>
	private string EncodeExplicit(string str)
	{
		int num;
		StringBuilder stringBuilder = new StringBuilder();
		// The replacement turns every marker into 'g', 'h' or 'i', and the loop then treats these
		// letters as mode requests wherever they occur, including any that were already in the
		// text.
		string str1 = str.Replace('Ò', 'g').Replace('Ó', 'h').Replace('Ô', 'i');
		char chr = str1[0];
		stringBuilder.Append(chr);
		int length = str1.Length;
		num = 1;
		while (num < length)
		{
			int num1 = str1[num];
			switch (chr)
			{
				// BuildBarcode calls this method only when the first character is a marker, so chr
				// starts as 'g', 'h' or 'i', and every later assignment keeps it among those
				// three.
				default:
					{
						break;
					}
				// In 'g' mode a requested 'i' emits 99 ('c') and a requested 'h' emits 100 ('d');
				// other characters are shifted as in EncodeAuto, one character per pass.
				case 'g':
					{
						if (str1[num] != 'i')
						{
							if (str1[num] != 'h')
							{
								if (num1 != 200)
								{
									if (num1 >= 32)
									{
										stringBuilder.Append((char)(num1 - 32));
									}
									else
									{
										stringBuilder.Append((char)(num1 + 64));
									}
								}
								else
								{
									stringBuilder.Append('f');
								}
							}
							else
							{
								chr = 'h';
								stringBuilder.Append('d');
							}
						}
						else
						{
							chr = 'i';
							stringBuilder.Append('c');
						}
						num++;
						break;
					}
				// 'h' mode mirrors 'g' mode: 'i' emits 99 and 'g' emits 101 ('e'), and every other
				// character except 'È' is reduced by 32.
				case 'h':
					{
						if (str1[num] != 'i')
						{
							if (str1[num] != 'g')
							{
								if (num1 != 200)
								{
									stringBuilder.Append((char)(num1 - 32));
								}
								else
								{
									stringBuilder.Append('f');
								}
							}
							else
							{
								chr = 'g';
								stringBuilder.Append('e');
							}
						}
						else
						{
							chr = 'i';
							stringBuilder.Append('c');
						}
						num++;
						break;
					}
				case 'i':
					{
						if (str1[num] != 'h')
						{
							if (str1[num] != 'g')
							{
								// In 'i' mode digit pairs are packed; a character that can't start
								// a pair forces a switch as in EncodeAuto, even without a marker.
								if (!this.IsNumericRun(str1, num, 10 - 8))
								{
									num1 = str1[num++];
									if (num1 != 200)
									{
										if (num1 >= 32)
										{
											chr = 'h';
											stringBuilder.Append('d');
											stringBuilder.Append((char)(num1 - 32));
										}
										else
										{
											chr = 'g';
											stringBuilder.Append('e');
											stringBuilder.Append((char)(num1 + 64));
										}
									}
									else
									{
										stringBuilder.Append('f');
									}
									break;
								}
								else
								{
									string str2 = this.PackDigits(str1, num, 10 - 8);
									num = num + str2[0];
									SubstringAppender.AppendSubstring(stringBuilder, str2, 1);
									break;
								}
							}
							else
							{
								chr = 'g';
								stringBuilder.Append('e');
								num++;
							}
						}
						else
						{
							chr = 'h';
							stringBuilder.Append('d');
							num++;
						}
						break;
					}
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Accepts non-empty text made only of IsAllowedChar characters plus the markers Ê to Í and Ò
	/// to Ô. Empty text gives false because obj starts false and the loop doesn't run.
	/// </summary>
	internal static bool IsValidCharset(string text)
	{
		bool obj = (text == null || text.Length <= 0 ? false : true);
		string str = text;
		for (int i = 0; i < str.Length; i++)
		{
			char chr = str[i];
			if (!Code128Encoder.IsAllowedChar(chr) && chr != 'Ê' && chr != 'Ë' && chr != 'Ì' && chr != 'Í' && chr != 'Ò' && chr != 'Ó' && chr != 'Ô' && chr != 'g' && chr != 'h' && chr != 'i' && chr != 'c' && chr != 'd' && chr != 'e' && chr != 'È' && chr != 'f')
			{
				obj = false;
				break;
			}
		}
		return obj;
	}

	/// <summary>
	/// Allows digits, ASCII letters, space, 'È' and a fixed set of punctuation. Printable
	/// characters outside it, such as '$', '@', '[', '\', ']', '^', '`', '{', '|', '}' and '~', are
	/// refused.
	/// </summary>
	private static bool IsAllowedChar(char chX)
	{
		if ((chX < '0' || chX > '9') && (chX < 'A' || chX > 'Z') && (chX < 'a' || chX > 'z') && chX != 'È' && chX != '#' && chX != '!' && chX != '"' && chX != '%' && chX != '&' && chX != '\'' && chX != '(' && chX != ')' && chX != '*' && chX != '+' && chX != ',' && chX != '-' && chX != '.' && chX != '/' && chX != ':' && chX != ';' && chX != '<' && chX != '=' && chX != '>' && chX != '?' && chX != '_')
		{
			return chX == ' ';
		}
		return true;
	}

	/// <summary>
	/// Checks the value against a table pattern, then requires the check digit computed over the
	/// first 17 characters to equal the last character; either failure throws 30000 with the value
	/// in the message.
	/// </summary>
	internal static void ValidateCheckDigit17(string botLPN)
	{
		if (!BarcodeBase3.MatchesPattern(botLPN, StringTable.buo(-1373941359)))
		{
			throw new BarcodeException(30000, StringTable.buo(-1373949960) + botLPN);
		}
		if (BarcodeBase3.CalculateGtinCheckDigit(botLPN.Substring(0, 17)).ToString() != botLPN.Substring(botLPN.Length - 1, 1))
		{
			throw new BarcodeException(30000, StringTable.buo(-1373950027) + botLPN);
		}
	}

	/// <summary>
	/// Same as ValidateCheckDigit17, but the check digit covers the first 13 characters.
	/// </summary>
	internal static void ValidateCheckDigit13(string apn)
	{
		if (!BarcodeBase3.MatchesPattern(apn, StringTable.buo(-1373950083)))
		{
			throw new BarcodeException(30000, StringTable.buo(-1373950100) + apn);
		}
		if (BarcodeBase3.CalculateGtinCheckDigit(apn.Substring(0, 13)).ToString() != apn.Substring(apn.Length - 1, 1))
		{
			throw new BarcodeException(30000, StringTable.buo(-1373950174) + apn);
		}
	}

	/// <summary>
	/// Rejects values longer than expLength and any character missing from the table's allowed set;
	/// the message names the field and, for a bad character, that character. Empty values pass.
	/// </summary>
	internal static void ValidateMaxLengthCharset(int expLength, string refValue, string name)
	{
		if (refValue.Length > expLength)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373950746), name, StringTable.buo(-1373950826), refValue));
		}
		for (int i = 0; i < refValue.Length; i++)
		{
			if (!StringTable.buo(-1373950841).Contains(refValue.Substring(i, 1)))
			{
				throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373950852), name, StringTable.buo(-1373950947), refValue.Substring(i, 1)));
			}
		}
	}

	/// <summary>
	/// Like ValidateMaxLengthCharset, but also enforces a minimum; both bounds are inclusive, so
	/// minLength 1 rejects empty data.
	/// </summary>
	internal static void ValidateLengthCharset(int minLength, int maxLength, string refValue, string name)
	{
		if (refValue.Length < minLength || refValue.Length > maxLength)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373950746), name, StringTable.buo(-1373950826), refValue));
		}
		for (int i = 0; i < refValue.Length; i++)
		{
			if (!StringTable.buo(-1373950841).Contains(refValue.Substring(i, 1)))
			{
				throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373950852), name, StringTable.buo(-1373950947), refValue.Substring(i, 1)));
			}
		}
	}

	/// <summary>
	/// Builds a pattern from two table strings around exactLen and matches the whole value against
	/// it.
	/// </summary>
	internal static void ValidateFixedPattern(int exactLen, string refValue, string name)
	{
		if (!BarcodeBase3.MatchesPattern(refValue, string.Concat(StringTable.buo(-1373950965), exactLen.ToString(), StringTable.buo(-1373950922))))
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373950746), name, StringTable.buo(-1373950947), refValue));
		}
	}

	/// <summary>
	/// Same approach as ValidateFixedPattern, with minLen and maxLen placed between the table
	/// pieces.
	/// </summary>
	internal static void ValidatePatternLength(int minLen, int maxLen, string refValue, string name)
	{
		if (!BarcodeBase3.MatchesPattern(refValue, string.Concat(StringTable.buo(-1373950965), minLen.ToString(), StringTable.buo(-1373950913), maxLen.ToString(), StringTable.buo(-1373950922))))
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373950746), name, StringTable.buo(-1373950947), refValue));
		}
	}

	/// <summary>
	/// Checks a six-character value as three two-character pairs, each against its own pattern; fc1
	/// adds an extra alternative to the pattern for the last pair. A final rule rejects one
	/// particular last pair combined with any of five middle pairs, even though each pair passed on
	/// its own.
	/// </summary>
	internal static void ValidateDateCode(string refValue, bool fc1)
	{
		if (refValue.Length != 6)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373950937), refValue));
		}
		if (!BarcodeBase3.MatchesPattern(refValue.Substring(0, 2), StringTable.buo(-1373950527)))
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373950477), refValue));
		}
		string str = refValue.Substring(2, 2);
		if (!BarcodeBase3.MatchesPattern(str, StringTable.buo(-1373950571)))
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373950579), refValue));
		}
		string pattern = StringTable.buo(-1373950636);
		if (fc1)
		{
			pattern = string.Concat(pattern, StringTable.buo(-1373950600));
		}

		pattern = string.Concat(pattern, StringTable.buo(-1373950618));
		if (!BarcodeBase3.MatchesPattern(refValue.Substring(4, 2), pattern))
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373950609), refValue));
		}
		if (refValue.Substring(4, 2) == StringTable.buo(-1373943348))
		{
			if (str == StringTable.buo(-1373950672) || str == StringTable.buo(-1373950663) || str == StringTable.buo(-1373950682) || str == StringTable.buo(-1373950673) || str == StringTable.buo(-1373937117))
			{
				throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373950609), refValue));
			}
		}
	}

	/// <summary>
	/// Needs at least 13 characters: the first 13 must match a pattern and the 13th must equal the
	/// check digit of the first 12. Up to 17 further characters are then checked against the
	/// allowed set.
	/// </summary>
	internal static void ValidateCheckDigit13Suffix(string refValue)
	{
		if (refValue.Length < 13)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373951276), refValue));
		}
		if (!BarcodeBase3.MatchesPattern(refValue.Substring(0, 13), StringTable.buo(-1373941918)))
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373951340), refValue));
		}
		if (BarcodeBase3.CalculateGtinCheckDigit(refValue.Substring(0, 12)).ToString() != refValue.Substring(12, 1))
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373951315), refValue));
		}
		if (refValue.Length > 13)
		{
			Code128Encoder.ValidateMaxLengthCharset(17, refValue.Substring(13), StringTable.buo(-1373951464));
		}
	}

	/// <summary>
	/// Same 13-character head as ValidateCheckDigit13Suffix, but any remainder must match a 1 to 12
	/// character pattern.
	/// </summary>
	internal static void ValidateCheckDigit13Extension(string refValue)
	{
		if (refValue.Length < 13)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373951011), refValue));
		}
		if (!BarcodeBase3.MatchesPattern(refValue.Substring(0, 13), StringTable.buo(-1373941918)))
		{
			throw new BarcodeException(30000, StringTable.buo(-1373951087) + refValue);
		}
		if (BarcodeBase3.CalculateGtinCheckDigit(refValue.Substring(0, 12)).ToString() != refValue.Substring(12, 16 - 15))
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373951070), refValue));
		}
		if (refValue.Length > 13)
		{
			Code128Encoder.ValidatePatternLength(1, 12, refValue.Substring(13), StringTable.buo(-1373951107));
		}
	}

	/// <summary>
	/// Needs at least 4 characters matching a table pattern; the first three must equal an entry of
	/// currencyCodes, or 30000 names those three characters.
	/// </summary>
	internal static void ValidateCountryPrefix(string refValue)
	{
		if (refValue.Length < 13 - 9)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373951174), refValue));
		}
		if (!BarcodeBase3.MatchesPattern(refValue, StringTable.buo(-1373951756)))
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373951771), refValue));
		}
		string str = refValue.Substring(0, 2 + 1);
		for (int i = 0; i < Code128Encoder.currencyCodes.Length; i++)
		{
			if (Code128Encoder.currencyCodes[i] == str)
			{
				return;
			}
		}
		throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373951812), str, StringTable.buo(-1373951936), refValue));
	}

	/// <summary>
	/// Same checks as ValidateCountryPrefix, with different messages for the length and pattern
	/// failures.
	/// </summary>
	internal static void ValidateCountryPrefixStrict(string refValue)
	{
		if (refValue.Length < 15 - 11)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373951879), refValue));
		}
		if (!BarcodeBase3.MatchesPattern(refValue, StringTable.buo(-1373951756)))
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373951527), refValue));
		}
		string str = refValue.Substring(0, 3);
		for (int i = 0; i < Code128Encoder.currencyCodes.Length; i++)
		{
			if (Code128Encoder.currencyCodes[i] == str)
			{
				return;
			}
		}
		throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373951812), str, StringTable.buo(-1373951936), refValue));
	}

	/// <summary>
	/// Exactly 17 characters, a pattern match, and a check digit over the first 16 compared with
	/// the last.
	/// </summary>
	internal static void ValidateCheckDigit16(string refValue)
	{
		if (refValue.Length != 20 - 3)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373951562), refValue));
		}
		if (!BarcodeBase3.MatchesPattern(refValue, StringTable.buo(-1373951624)))
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373951637), refValue));
		}
		if (BarcodeBase3.CalculateGtinCheckDigit(refValue.Substring(0, 16)).ToString() != refValue.Substring(refValue.Length - 1, 10 - 9))
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373951702), refValue));
		}
	}

	/// <summary>
	/// Needs at least 7 characters and a match of a table regex. As many leading characters as the
	/// match is long are removed, and the remaining 1 to 30 characters must come from the allowed
	/// set.
	/// </summary>
	internal static void ValidateRegexRemainder(string refValue)
	{
		if (refValue.Length < 2 + 5)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373952357), refValue));
		}
		Regex regex = new Regex(StringTable.buo(-1373952444));
		Match match = regex.Match(refValue);
		if (!match.Success)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373952047), refValue));
		}
		string value = refValue.Substring(match.Value.Length);
		Code128Encoder.ValidateLengthCharset(1, 30, value, StringTable.buo(-1373952393));
	}

	/// <summary>
	/// Exactly 13 characters, a pattern match and a check digit over the first 12; gsname only
	/// labels the messages.
	/// </summary>
	internal static void ValidateCheckDigit13Fixed(string refValue, string gsname)
	{
		if (refValue.Length != 15 - 2)
		{
			throw new BarcodeException(30000, string.Concat(new string[] { StringTable.buo(-1373950746), gsname, StringTable.buo(-1373950826), refValue }));
		}
		if (!BarcodeBase3.MatchesPattern(refValue, StringTable.buo(-1373941918)))
		{
			throw new BarcodeException(30000, string.Concat(new string[] { StringTable.buo(-1373950746), gsname, StringTable.buo(-1373950947), refValue }));
		}
		if (BarcodeBase3.CalculateGtinCheckDigit(refValue.Substring(0, 12)).ToString() != refValue.Substring(refValue.Length - 1, 10 - 9))
		{
			throw new BarcodeException(30000, string.Concat(new string[] { StringTable.buo(-1373952078), gsname, StringTable.buo(-1373950947), refValue }));
		}
	}

	/// <summary>
	/// At least 4 characters; the first three must appear in countryCodes and the rest must be 1 to
	/// 9 allowed characters.
	/// </summary>
	internal static void ValidateCountryCode(string refValue)
	{
		if (refValue.Length < 9 - 5)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373952176), refValue));
		}
		bool flag = false;
		string str = refValue.Substring(0, 7 - 4);
		for (int i = 0; i < Code128Encoder.countryCodes.Length; i++)
		{
			if (Code128Encoder.countryCodes[i] == str)
			{
				flag = true;
				break;
			}
		}
		if (!flag)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373952244), str, StringTable.buo(-1373951936), refValue));
		}
		Code128Encoder.ValidateLengthCharset(1, 5 + 4, refValue.Substring(2 + 1), StringTable.buo(-1373952813));
	}

	/// <summary>
	/// The whole value must be exactly three characters and appear in countryCodes.
	/// </summary>
	internal static void ValidateCountryCodeLength3(string refValue)
	{
		if (refValue.Length != 9 - 6)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373952872), refValue));
		}
		bool flag = false;
		string str = refValue;
		for (int i = 0; i < Code128Encoder.countryCodes.Length; i++)
		{
			if (Code128Encoder.countryCodes[i] == str)
			{
				flag = true;
				break;
			}
		}
		if (!flag)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373952244), str, StringTable.buo(-1373951936), refValue));
		}
	}

	/// <summary>
	/// At least 4 characters with the first three in countryCodes; then the whole value, not just
	/// the rest, must match a 3 to 15 pattern.
	/// </summary>
	internal static void ValidateCountryCodeLength15(string refValue)
	{
		if (refValue.Length < (18 - 14))
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373952858), refValue));
		}
		bool flag = false;
		string str = refValue.Substring(0, 3);
		for (int i = 0; i < Code128Encoder.countryCodes.Length; i++)
		{
			if (Code128Encoder.countryCodes[i] == str)
			{
				flag = true;
				break;
			}
		}
		if (!flag)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373952244), str, StringTable.buo(-1373951936), refValue));
		}
		Code128Encoder.ValidatePatternLength(3, 10 + 5, refValue, StringTable.buo(-1373952903));
	}

	/// <summary>
	/// Accepts 4 or 6 characters checked as two-character pairs; the second pair and the optional
	/// third pair share one pattern.
	/// </summary>
	internal static void ValidateYearMonth(string refValue)
	{
		if (refValue.Length != 4 && refValue.Length != 6)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373952995), refValue));
		}
		if (!BarcodeBase3.MatchesPattern(refValue.Substring(0, (6 - 4)), StringTable.buo(-1373952961)))
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373952546), refValue));
		}
		if (!BarcodeBase3.MatchesPattern(refValue.Substring((7 - 5), 16 - 14), StringTable.buo(-1373952519)))
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373952627), refValue));
		}
		if (refValue.Length == 12 - 6)
		{
			if (!BarcodeBase3.MatchesPattern(refValue.Substring((16 - 12), 2), StringTable.buo(-1373952519)))
			{
				throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373952686), refValue));
			}
		}
	}

	/// <summary>
	/// Exactly 10 characters: a six-character date code without the fc1 alternative, then a
	/// four-character ValidateYearMonth value.
	/// </summary>
	internal static void ValidateTenDigitCode(string refValue)
	{
		if (refValue.Length != 18 - 8)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373952653), refValue));
		}
		Code128Encoder.ValidateDateCode(refValue.Substring(0, 12 - 6), false);
		Code128Encoder.ValidateYearMonth(refValue.Substring(6, 4));
	}

	/// <summary>
	/// Exactly 12 characters, read as two consecutive six-character date codes.
	/// </summary>
	internal static void ValidateTwelveDigitCode(string refValue)
	{
		if (refValue.Length != 26 - 14)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373950937), refValue));
		}
		Code128Encoder.ValidateDateCode(refValue.Substring(0, 10 - 4), false);
		Code128Encoder.ValidateDateCode(refValue.Substring(7 - 1, 8 - 2), false);
	}

	/// <summary>
	/// Only a whole-value pattern match, with no separate length check.
	/// </summary>
	internal static void ValidateLiteral(string refValue)
	{
		if (!BarcodeBase3.MatchesPattern(refValue, StringTable.buo(-1373952748)))
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373952763), refValue));
		}
	}

	/// <summary>
	/// At least 4 characters; the first three must be in countryCodes and the rest 1 to 27 allowed
	/// characters.
	/// </summary>
	internal static void ValidateCountryCodeLength27(string refValue)
	{
		if (refValue.Length < 2 + 2)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373953328), refValue));
		}
		bool flag = false;
		string str = refValue.Substring(0, 5 - 2);
		for (int i = 0; i < Code128Encoder.countryCodes.Length; i++)
		{
			if (Code128Encoder.countryCodes[i] == str)
			{
				flag = true;
				break;
			}
		}
		if (!flag)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373952244), str, StringTable.buo(-1373951936), refValue));
		}
		Code128Encoder.ValidateLengthCharset(1, 30 - 3, refValue.Substring(3 - 0), StringTable.buo(-1373953405));
	}

	/// <summary>
	/// At least 14 characters: the first 14 must match a pattern and the 14th must equal the check
	/// digit of the first 13. A remainder of 1 to 16 allowed characters may follow.
	/// </summary>
	internal static void ValidateCheckDigit14(string refValue)
	{
		if (refValue.Length < 16 - 2)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373953441), refValue));
		}
		if (!BarcodeBase3.MatchesPattern(refValue.Substring(0, 19 - 5), StringTable.buo(-1373953534)))
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373953486), refValue));
		}
		if (BarcodeBase3.CalculateGtinCheckDigit(refValue.Substring(0, 20 - 7)).ToString() != refValue.Substring(13 - 0, 15 - 14))
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373953074), refValue));
		}
		if (refValue.Length > 14)
		{
			Code128Encoder.ValidateLengthCharset(1, 16, refValue.Substring(14), StringTable.buo(-1373953096));
		}
	}

	/// <summary>
	/// Same steps as ValidateRegexRemainder, with its own messages.
	/// </summary>
	internal static void ValidateRegexRemainderPlain(string refValue)
	{
		if (refValue.Length < 7)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373953184), refValue));
		}
		Regex regex = new Regex(StringTable.buo(-1373952444));
		Match match = regex.Match(refValue);
		if (!match.Success)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373953893), refValue));
		}
		string value = refValue.Substring(match.Value.Length);
		Code128Encoder.ValidateLengthCharset(1, 30, value, StringTable.buo(-1373953241));
	}

	/// <summary>
	/// Exactly 18 characters matching a pattern, with the check digit of the first 13 compared
	/// against the character at index 13.
	/// </summary>
	internal static void ValidateCheckDigit18Prefix(string refValue)
	{
		if (refValue.Length != 19 - 1)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373953970), refValue));
		}
		if (!BarcodeBase3.MatchesPattern(refValue, StringTable.buo(-1373941359)))
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373953996), refValue));
		}
		if (BarcodeBase3.CalculateGtinCheckDigit(refValue.Substring(0, 16 - 3)).ToString() != refValue.Substring(1 + 12, 1 + 0))
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373953541), refValue));
		}
	}

	/// <summary>
	/// Exactly 12 characters: a six-character date code followed by a six-character
	/// ValidateYearMonth value, so that value is checked as three pairs.
	/// </summary>
	internal static void ValidateTwelveDigitNoCheck(string refValue)
	{
		if (refValue.Length != 21 - 9)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373952653), refValue));
		}
		Code128Encoder.ValidateDateCode(refValue.Substring(0, 6 + 0), false);
		Code128Encoder.ValidateYearMonth(refValue.Substring(19 - 13, 15 - 9));
	}

	/// <summary>
	/// Same steps as ValidateRegexRemainder, with its own messages.
	/// </summary>
	internal static void ValidateRegexRemainderAlt(string refValue)
	{
		if (refValue.Length < 16 - 9)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373953704), refValue));
		}
		Regex regex = new Regex(StringTable.buo(-1373952444));
		Match match = regex.Match(refValue);
		if (!match.Success)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373954368), refValue));
		}
		string value = refValue.Substring(match.Value.Length);
		Code128Encoder.ValidateLengthCharset(2 - 1, 30, value, StringTable.buo(-1373953772));
	}

	/// <summary>
	/// Exactly 18 characters, a pattern match and a check digit over the first 17 compared with the
	/// last.
	/// </summary>
	internal static void ValidateCheckDigit18Suffix(string refValue)
	{
		if (refValue.Length != 18)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373954420), refValue));
		}
		if (!BarcodeBase3.MatchesPattern(refValue, StringTable.buo(-1373941359)))
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373954481), refValue));
		}
		if (BarcodeBase3.CalculateGtinCheckDigit(refValue.Substring(0, 18 - 1)).ToString() != refValue.Substring(17 - 0, 22 - 21))
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373954553), refValue));
		}
	}

	/// <summary>
	/// Length 5 to 30. The ValidateLengthCharset call uses the value's own length as its maximum,
	/// so it only checks characters; the first four characters must then fit a four-character
	/// pattern.
	/// </summary>
	internal static void ValidateMaxLength30(string refValue)
	{
		if (refValue.Length < 4 + 1 || refValue.Length > 30)
		{
			throw new BarcodeException(30000, string.Concat(StringTable.buo(-1373954099), refValue));
		}

		Code128Encoder.ValidateLengthCharset(1, refValue.Length, refValue, StringTable.buo(-1373954120));
		Code128Encoder.ValidateFixedPattern(4, refValue.Substring(0, 9 - 5), StringTable.buo(-1373954192));
	}

	/// <summary>
	/// Checks identifier-tagged data field by field and returns normally only if every field
	/// passes. Markers are stripped, ContractBracketCodes puts the text in "(identifier)data" form,
	/// and the text is split at '(' into "identifier)data" pieces. Each identifier selects one rule
	/// in the chain below, tested top to bottom so only the first matching branch applies; an
	/// identifier with no rule throws 30000.
	/// </summary>
	internal static void ValidateSegments(string expression)
	{
		expression = expression.Replace('Ê'.ToString(), string.Empty).Replace('Ë'.ToString(), string.Empty).Replace('Ì'.ToString(), string.Empty).Replace('Í'.ToString(), string.Empty).Replace('Ò'.ToString(), string.Empty).Replace('Ó'.ToString(), string.Empty).Replace('Ô'.ToString(), string.Empty);
		// Field boundaries come from aiLengths here, so text that contraction can't split stays
		// attached to the data of the field before it.
		expression = Code128Encoder.ContractBracketCodes(expression);
		int num = 0;
		// A leading '(' is skipped so that Split doesn't produce an empty first piece.
		if (expression[0] == '(')
		{
			num = 1;
		}
		string[] strArrays = expression.Substring(num).Split('(');
		int num1 = 0;
		string str = string.Empty;
		string str1 = string.Empty;
		int num2 = 0;
		num = 0;
		while (num < strArrays.Length)
		{
			// A piece without ')' gives -1 here, and the Substring call on the next line then
			// throws ArgumentOutOfRangeException.
			num1 = strArrays[num].IndexOf(')');
			str = strArrays[num].Substring(0, num1);
			str1 = strArrays[num].Substring(num1 + 1);
			// The number is parsed before the chain so range branches can use it, and non-digit
			// identifiers throw FormatException here. String branches compare the identifier text
			// as written, leading zeros included, while range branches use the number.
			num2 = int.Parse(str);
			if (str == StringTable.buo(-1373938205))
			{
				// Every branch passes only the data part, without the identifier.
				Code128Encoder.ValidateCheckDigit17(str1);
			}
			else if (str == StringTable.buo(-1373939516) || str == StringTable.buo(-1373950672))
			{
				Code128Encoder.ValidateCheckDigit13(str1);
			}
			else if (str == StringTable.buo(-1373934969))
			{
				Code128Encoder.ValidateMaxLengthCharset(20, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373954243));
			}
			else if (str == StringTable.buo(-1373937117) || str == StringTable.buo(-1373954855) || str == StringTable.buo(-1373943353) || str == StringTable.buo(-1373954874) || str == StringTable.buo(-1373954865) || str == StringTable.buo(-1373937112))
			{
				// These six identifiers accept the fc1 alternative for the last pair of their date
				// code.
				Code128Encoder.ValidateDateCode(str1, true);
			}
			else if (str == StringTable.buo(-1373954828))
			{
				Code128Encoder.ValidateFixedPattern(2, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373954819));
			}
			else if (str == StringTable.buo(-1373936654))
			{
				Code128Encoder.ValidateMaxLengthCharset(20, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373954923));
			}
			else if (str == StringTable.buo(-1373954929))
			{
				Code128Encoder.ValidateMaxLengthCharset(30, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373954891));
			}
			else if (str == StringTable.buo(-1373954948))
			{
				Code128Encoder.ValidateMaxLengthCharset(30, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373954966));
			}
			else if (str == StringTable.buo(-1373947468))
			{
				Code128Encoder.ValidatePatternLength(1, 6, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373955065));
			}
			else if (str == StringTable.buo(-1373955026))
			{
				Code128Encoder.ValidateMaxLengthCharset(20, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373954604));
			}
			else if (str == StringTable.buo(-1373949012))
			{
				Code128Encoder.ValidateMaxLengthCharset(30, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373954565));
			}
			else if (str == StringTable.buo(-1373954661))
			{
				Code128Encoder.ValidateMaxLengthCharset(30, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373954687));
			}
			else if (str == StringTable.buo(-1373954652))
			{
				Code128Encoder.ValidateCheckDigit13Suffix(str1);
			}
			else if (str == StringTable.buo(-1373949094))
			{
				Code128Encoder.ValidateMaxLengthCharset(20, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373954734));
			}
			else if (str == StringTable.buo(-1373954702))
			{
				Code128Encoder.ValidateCheckDigit13Extension(str1);
			}
			else if (str == StringTable.buo(-1373954696))
			{
				Code128Encoder.ValidatePatternLength(1, 8, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373954719));
			}
			else if ((num2 >= 3100 && num2 <= 3169) || (num2 >= 3200 && num2 <= 3299) || (num2 >= 3500 && num2 <= 3579) || (num2 >= 3600 && num2 <= 3669))
			{
				// Ranges of four-digit identifiers share a six-character fixed pattern; the label
				// passed in tells which group failed.
				Code128Encoder.ValidateFixedPattern(6, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373954792));
			}
			else if ((num2 >= 3300 && num2 <= 3369) || (num2 >= 3400 && num2 <= 3499) || (num2 >= 3530 && num2 <= 3559) || (num2 >= 3620 && num2 <= 3699))
			{
				Code128Encoder.ValidateFixedPattern(6, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373954766));
			}
			else if (num2 >= 3370 && num2 <= 3379)
			{
				Code128Encoder.ValidateFixedPattern(6, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373954773));
			}
			else if (str == StringTable.buo(-1373955378))
			{
				Code128Encoder.ValidatePatternLength(1, 8, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373955337));
			}
			else if (num2 >= 3900 && num2 <= 3909)
			{
				Code128Encoder.ValidatePatternLength(1, 15, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373955443));
			}
			else if (num2 >= 3910 && num2 <= 3919)
			{
				// Whole data goes to helpers that read a three-character code from its start.
				Code128Encoder.ValidateCountryPrefix(str1);
			}
			else if (num2 >= 3920 && num2 <= 3929)
			{
				Code128Encoder.ValidatePatternLength(1, 15, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373955500));
			}
			else if (num2 >= 3930 && num2 <= 3939)
			{
				Code128Encoder.ValidateCountryPrefixStrict(str1);
			}
			else if (num2 >= 3940 && num2 <= 3949)
			{
				Code128Encoder.ValidateFixedPattern(1 + 3, str1, StringTable.buo(-1373955475));
			}
			else if (str == StringTable.buo(-1373948272))
			{
				Code128Encoder.ValidateLengthCharset(1, 30, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373955529));
			}
			else if (str == StringTable.buo(-1373955102))
			{
				Code128Encoder.ValidateRegexRemainder(str1);
			}
			else if (str == StringTable.buo(-1373955096))
			{
				Code128Encoder.ValidateCheckDigit16(str1);
			}
			else if (str == StringTable.buo(-1373955178))
			{
				Code128Encoder.ValidateLengthCharset(1, 30, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373955172));
			}
			else if (str == StringTable.buo(-1373948232))
			{
				Code128Encoder.ValidateCheckDigit13Fixed(str1, StringTable.buo(-1373955151));
			}
			else if (str == StringTable.buo(-1373955257))
			{
				Code128Encoder.ValidateCheckDigit13Fixed(str1, StringTable.buo(-1373955251));
			}
			else if (str == StringTable.buo(-1373955325))
			{
				Code128Encoder.ValidateCheckDigit13Fixed(str1, StringTable.buo(-1373955319));
			}
			else if (str == StringTable.buo(-1373955883))
			{
				Code128Encoder.ValidateCheckDigit13Fixed(str1, StringTable.buo(-1373955901));
			}
			else if (str == StringTable.buo(-1373948250))
			{
				Code128Encoder.ValidateCheckDigit13Fixed(str1, StringTable.buo(-1373955968));
			}
			else if (str == StringTable.buo(-1373956027))
			{
				Code128Encoder.ValidateCheckDigit13Fixed(str1, StringTable.buo(-1373955981));
			}
			else if (str == StringTable.buo(-1373956089))
			{
				Code128Encoder.ValidateCheckDigit13Fixed(str1, StringTable.buo(-1373956083));
			}
			else if (str == StringTable.buo(-1373955619))
			{
				Code128Encoder.ValidateLengthCharset(1, 20, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373955637));
			}
			else if (str == StringTable.buo(-1373955663))
			{
				Code128Encoder.ValidateCountryCode(str1);
			}
			else if (str == StringTable.buo(-1373948352) || str == StringTable.buo(-1373955649) || str == StringTable.buo(-1373955675) || str == StringTable.buo(-1373948338))
			{
				Code128Encoder.ValidateCountryCodeLength3(str1);
			}
			else if (str == StringTable.buo(-1373955757))
			{
				Code128Encoder.ValidateCountryCodeLength15(str1);
			}
			else if (str == StringTable.buo(-1373955751))
			{
				Code128Encoder.ValidateLengthCharset(1, 3, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373955769));
			}
			else if (str == StringTable.buo(-1373955837))
			{
				Code128Encoder.ValidateFixedPattern(13, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373955826));
			}
			else if (str == StringTable.buo(-1373955794))
			{
				Code128Encoder.ValidateLengthCharset(1, 30, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373956395));
			}
			else if (str == StringTable.buo(-1373956369))
			{
				Code128Encoder.ValidateTenDigitCode(str1);
			}
			else if (str == StringTable.buo(-1373956454))
			{
				Code128Encoder.ValidatePatternLength(1, 4, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373956479));
			}
			else if (str == StringTable.buo(-1373956424))
			{
				Code128Encoder.ValidateLengthCharset(1, 12, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373956441));
			}
			else if (str == StringTable.buo(-1373956518))
			{
				Code128Encoder.ValidateDateCode(str1, false);
			}
			else if (str == StringTable.buo(-1373956543))
			{
				Code128Encoder.ValidateTwelveDigitCode(str1);
			}
			else if (str == StringTable.buo(-1373956532))
			{
				Code128Encoder.ValidateLengthCharset(1, 3, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373956485));
			}
			else if (str == StringTable.buo(-1373956580))
			{
				Code128Encoder.ValidateLengthCharset(1, 10, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373956597));
			}
			else if (str == StringTable.buo(-1373956575))
			{
				Code128Encoder.ValidateLiteral(str1);
			}
			else if (num2 >= 7020 && num2 <= 7022)
			{
				// Identifiers 7020 to 7022 share a 1 to 20 character rule and differ only in the
				// name added to the message.
				string name = StringTable.buo(-1373956564);
				if (num2 == 7021)
				{
					name = StringTable.buo(-1373956149);
				}
				if (num2 == 7022)
				{
					name = StringTable.buo(-1373956125);
				}
				Code128Encoder.ValidateLengthCharset(1, 20, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373956203) + name);
			}
			else if (num2 == 7023)
			{
				// 7023 uses the combined length, character and four-character prefix rule of
				// ValidateMaxLength30.
				Code128Encoder.ValidateMaxLength30(str1);
			}
			else if (num2 >= 7030 && num2 <= 7039)
			{
				Code128Encoder.ValidateCountryCodeLength27(str1);
			}
			else if (num2 >= 710 && num2 <= 714)
			{
				Code128Encoder.ValidateLengthCharset(1, 20, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373956222));
			}
			else if (str == StringTable.buo(-1373956262))
			{
				Code128Encoder.ValidateFixedPattern(14, str1, StringTable.buo(-1373956287));
			}
			else if (str == StringTable.buo(-1373956344))
			{
				Code128Encoder.ValidateLengthCharset(1, 20, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373956297));
			}
			else if (str == StringTable.buo(-1373956928))
			{
				Code128Encoder.ValidateCheckDigit14(str1);
			}
			else if (str == StringTable.buo(-1373936645))
			{
				Code128Encoder.ValidateRegexRemainderPlain(str1);
			}
			else if (str == StringTable.buo(-1373956913))
			{
				Code128Encoder.ValidateFixedPattern(6, str1, StringTable.buo(-1373956870));
			}
			else if (str == StringTable.buo(-1373956966))
			{
				Code128Encoder.ValidateCheckDigit18Prefix(str1);
			}
			else if (str == StringTable.buo(-1373956991))
			{
				Code128Encoder.ValidateLengthCharset(1, 34, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373956980));
			}
			else if (str == StringTable.buo(-1373957027))
			{
				Code128Encoder.ValidateTwelveDigitNoCheck(str1);
			}
			else if (str == StringTable.buo(-1373957048))
			{
				Code128Encoder.ValidateRegexRemainderAlt(str1);
			}
			else if (str == StringTable.buo(-1373957001))
			{
				Code128Encoder.ValidatePatternLength(1, 12, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373957022));
			}
			else if (str == StringTable.buo(-1373957072))
			{
				Code128Encoder.ValidateLengthCharset(1, 20, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373957057));
			}
			else if (str == StringTable.buo(-1373956652))
			{
				Code128Encoder.ValidateLengthCharset(1, 30, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373956669));
			}
			else if (str == StringTable.buo(-1373956639) || str == StringTable.buo(-1373956628))
			{
				Code128Encoder.ValidateCheckDigit18Suffix(str1);
			}
			else if (str == StringTable.buo(-1373956709))
			{
				Code128Encoder.ValidatePatternLength(1, 10, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373956730));
			}
			else if (str == StringTable.buo(-1373956778))
			{
				Code128Encoder.ValidateLengthCharset(1, 25, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373956771));
			}
			else if (str == StringTable.buo(-1373956761))
			{
				Code128Encoder.ValidateLengthCharset(1, 70, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373956846));
			}
			else if (str == StringTable.buo(-1373956818))
			{
				Code128Encoder.ValidateFixedPattern(4, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373957419));
			}
			else if (str == StringTable.buo(-1373957384))
			{
				Code128Encoder.ValidateLengthCharset(1, 70, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373957401));
			}
			else if (str == StringTable.buo(-1373936687))
			{
				Code128Encoder.ValidateLengthCharset(1, 30, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373957498));
			}
			else if (num2 >= 91 && num2 <= 99)
			{
				// Two-digit identifiers 91 to 99 share a 1 to 30 character rule.
				Code128Encoder.ValidateLengthCharset(1, 30, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373957565));
			}
			else if (str == StringTable.buo(-1373957532))
			{
				Code128Encoder.ValidateLengthCharset(1, 70, str1, StringTable.buo(-1373950008) + str + StringTable.buo(-1373957613));
			}
			else
			{
				// Any identifier not covered above is refused with its text in the message.
				throw new BarcodeException(30000, StringTable.buo(-1373957163) + str);
			}
			num++;
		}
	}
}
