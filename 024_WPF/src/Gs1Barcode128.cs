/*
 * Turns a GS1 message into Code 128 codewords and bar patterns, optionally checks each application
 * identifier's data, and can stack a 2D composite part above the linear bars. ResetElements splits
 * the text at '|' into a linear part and a composite part, validates them and calls RenderBars.
 * RenderBars expands parenthesised AIs through ExpandAiCodes, then either lets StartAB pick code
 * sets or lets StartC follow explicit selectors, adds the modulo-103 check codeword and draws one
 * pattern per codeword. The static tables are filled once in the static constructor and read by
 * ExpandAiCodes, ToHumanReadable, HasVariableLength and the prefix checks. When EncodingLevel is
 * above zero, RenderBars tries Pdf417Encoder2, then MicroPdf417Encoder, then TruncatedPdf417, and
 * merges the result with a separator row. The Validate methods each check one AI's data and report
 * failure by throwing BarcodeException 30000 with a message built from cached strings.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;

using Neodynamic.WPF;

/// <summary>
/// GS1-128 symbology built from application identifiers (AIs), optionally linked to a 2D composite component.
/// </summary>
internal class Gs1Barcode128 : BarcodeSymbology
{
	#region Static variables

	//bar patterns indexed by codeword value
	private static string[] _StringGS1CompressedPatterns;

	//data length of each AI (AI digits included); -1 marks a variable length AI
	private static Hashtable _vNLC;

	/// <summary>
	/// Layout key passed to AddPattern together with every codeword pattern in RenderBars; the stop
	/// pattern is added with a different cached key.
	/// </summary>
	private static string _patternKey;

	/// <summary>
	/// Accepted three-char prefixes for ValidatePrefixFirstSet and ValidatePrefixSecondSet. Both
	/// compare the first three chars of the data with each entry and return on the first equal one,
	/// so the ids that repeat in the list do not change any result.
	/// </summary>
	private static string[] _NSINprefixes;

	/// <summary>
	/// Accepted three-char prefixes for ValidateCountryPrefix, ValidateSupplementalPrefix,
	/// ValidateSupplementalNumeric and ValidatePrefixedVariable; each walks the whole array and
	/// stops at the first equal entry.
	/// </summary>
	private static string[] _HazardousPrefixes;

	#endregion

	#region Static Constructor

	/// <summary>
	/// Runs once before the class is first used, so every table below is filled before any instance
	/// or static helper reads it; no method in this class writes to them afterwards.
	/// </summary>
	static Gs1Barcode128()
	{
		// Keys are boxed int AI numbers, so leading zeros are lost: the AI written as two zeros is
		// key 0, and int.Parse("01") finds key 1. ExpandAiCodes and ToHumanReadable both look AIs
		// up through int.Parse for that reason.
		_vNLC = new Hashtable();
		// Resolved once here and reused for every codeword pattern in RenderBars instead of being
		// fetched per bar.
		_patternKey = StringTable.GetCachedString(-809524699);

		// Every entry is resolved from StringTable at this point, so later prefix checks are plain
		// string comparisons with no lookups.
		_NSINprefixes = new string[] {
			StringTable.GetCachedString(-809515974), StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809516032), StringTable.GetCachedString(-809522623), StringTable.GetCachedString(-809516018),
			StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809516012), StringTable.GetCachedString(-809515806), StringTable.GetCachedString(-809515806), StringTable.GetCachedString(-809522671),
			StringTable.GetCachedString(-809515800), StringTable.GetCachedString(-809515786), StringTable.GetCachedString(-809515780), StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809515830),
			StringTable.GetCachedString(-809515824), StringTable.GetCachedString(-809515810), StringTable.GetCachedString(-809515868), StringTable.GetCachedString(-809515854), StringTable.GetCachedString(-809515848),
			StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809515898), StringTable.GetCachedString(-809515892), StringTable.GetCachedString(-809515878), StringTable.GetCachedString(-809510048),
			StringTable.GetCachedString(-809510034), StringTable.GetCachedString(-809510028), StringTable.GetCachedString(-809510078), StringTable.GetCachedString(-809516018), StringTable.GetCachedString(-809501133),
			StringTable.GetCachedString(-809510072), StringTable.GetCachedString(-809510058), StringTable.GetCachedString(-809510052), StringTable.GetCachedString(-809516018), StringTable.GetCachedString(-809510102),
			StringTable.GetCachedString(-809510096), StringTable.GetCachedString(-809515892), StringTable.GetCachedString(-809510082), StringTable.GetCachedString(-809522831), StringTable.GetCachedString(-809510140),
			StringTable.GetCachedString(-809510126), StringTable.GetCachedString(-809510120), StringTable.GetCachedString(-809509914), StringTable.GetCachedString(-809510126), StringTable.GetCachedString(-809510126),
			StringTable.GetCachedString(-809509908), StringTable.GetCachedString(-809509894), StringTable.GetCachedString(-809509952), StringTable.GetCachedString(-809515780), StringTable.GetCachedString(-809515780),
			StringTable.GetCachedString(-809509938), StringTable.GetCachedString(-809509932), StringTable.GetCachedString(-809509982), StringTable.GetCachedString(-809509976), StringTable.GetCachedString(-809510126),
			StringTable.GetCachedString(-809509962), StringTable.GetCachedString(-809509956), StringTable.GetCachedString(-809515892), StringTable.GetCachedString(-809510006), StringTable.GetCachedString(-809510000),
			StringTable.GetCachedString(-809509986), StringTable.GetCachedString(-809510300), StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809522905), StringTable.GetCachedString(-809510286),
			StringTable.GetCachedString(-809510280), StringTable.GetCachedString(-809515806), StringTable.GetCachedString(-809510330), StringTable.GetCachedString(-809516018), StringTable.GetCachedString(-809510324),
			StringTable.GetCachedString(-809522711), StringTable.GetCachedString(-809516018), StringTable.GetCachedString(-809510126), StringTable.GetCachedString(-809522735), StringTable.GetCachedString(-809501147),
			StringTable.GetCachedString(-809522691), StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809510310), StringTable.GetCachedString(-809510286), StringTable.GetCachedString(-809510368),
			StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809510354), StringTable.GetCachedString(-809501147),
			StringTable.GetCachedString(-809510126), StringTable.GetCachedString(-809510348), StringTable.GetCachedString(-809510398), StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809510392),
			StringTable.GetCachedString(-809510378), StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809510286), StringTable.GetCachedString(-809515806), StringTable.GetCachedString(-809501147),
			StringTable.GetCachedString(-809516018), StringTable.GetCachedString(-809523083), StringTable.GetCachedString(-809510372), StringTable.GetCachedString(-809510166), StringTable.GetCachedString(-809515892),
			StringTable.GetCachedString(-809510160), StringTable.GetCachedString(-809523151), StringTable.GetCachedString(-809516018), StringTable.GetCachedString(-809515780), StringTable.GetCachedString(-809501147),
			StringTable.GetCachedString(-809510146), StringTable.GetCachedString(-809510204), StringTable.GetCachedString(-809510190), StringTable.GetCachedString(-809510184), StringTable.GetCachedString(-809510048),
			StringTable.GetCachedString(-809510234), StringTable.GetCachedString(-809510228), StringTable.GetCachedString(-809510214), StringTable.GetCachedString(-809510272), StringTable.GetCachedString(-809501147),
			StringTable.GetCachedString(-809510372), StringTable.GetCachedString(-809510258), StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809510252), StringTable.GetCachedString(-809510558),
			StringTable.GetCachedString(-809510372), StringTable.GetCachedString(-809510552), StringTable.GetCachedString(-809510538), StringTable.GetCachedString(-809510532), StringTable.GetCachedString(-809515780),
			StringTable.GetCachedString(-809510582), StringTable.GetCachedString(-809510576), StringTable.GetCachedString(-809510562), StringTable.GetCachedString(-809510620), StringTable.GetCachedString(-809510606),
			StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809510600), StringTable.GetCachedString(-809510650), StringTable.GetCachedString(-809510644), StringTable.GetCachedString(-809510630),
			StringTable.GetCachedString(-809510432), StringTable.GetCachedString(-809510418), StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809510412),
			StringTable.GetCachedString(-809510462), StringTable.GetCachedString(-809510456), StringTable.GetCachedString(-809510442), StringTable.GetCachedString(-809510436), StringTable.GetCachedString(-809510486),
			StringTable.GetCachedString(-809515892), StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809516018), StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809510480),
			StringTable.GetCachedString(-809510466), StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809510524), StringTable.GetCachedString(-809510510), StringTable.GetCachedString(-809510504),
			StringTable.GetCachedString(-809516018), StringTable.GetCachedString(-809510810), StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809510804), StringTable.GetCachedString(-809501147),
			StringTable.GetCachedString(-809515806), StringTable.GetCachedString(-809510790), StringTable.GetCachedString(-809510848), StringTable.GetCachedString(-809510834), StringTable.GetCachedString(-809510828),
			StringTable.GetCachedString(-809510644), StringTable.GetCachedString(-809515780), StringTable.GetCachedString(-809510878), StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809510354),
			StringTable.GetCachedString(-809509962), StringTable.GetCachedString(-809510872), StringTable.GetCachedString(-809515892), StringTable.GetCachedString(-809510858), StringTable.GetCachedString(-809509962),
			StringTable.GetCachedString(-809515780), StringTable.GetCachedString(-809516018), StringTable.GetCachedString(-809510058), StringTable.GetCachedString(-809510852), StringTable.GetCachedString(-809510902),
			StringTable.GetCachedString(-809516018), StringTable.GetCachedString(-809510896), StringTable.GetCachedString(-809516018), StringTable.GetCachedString(-809510882), StringTable.GetCachedString(-809510684),
			StringTable.GetCachedString(-809510670), StringTable.GetCachedString(-809510664), StringTable.GetCachedString(-809509962), StringTable.GetCachedString(-809510714), StringTable.GetCachedString(-809501147),
			StringTable.GetCachedString(-809516018), StringTable.GetCachedString(-809510708), StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809510694), StringTable.GetCachedString(-809510752),
			StringTable.GetCachedString(-809510738), StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809510732), StringTable.GetCachedString(-809515806), StringTable.GetCachedString(-809515806),
			StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809515806), StringTable.GetCachedString(-809510782), StringTable.GetCachedString(-809501147),
			StringTable.GetCachedString(-809510776), StringTable.GetCachedString(-809510762), StringTable.GetCachedString(-809515892), StringTable.GetCachedString(-809510756), StringTable.GetCachedString(-809509014),
			StringTable.GetCachedString(-809509008), StringTable.GetCachedString(-809508994), StringTable.GetCachedString(-809510300), StringTable.GetCachedString(-809509052), StringTable.GetCachedString(-809501147),
			StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809509038), StringTable.GetCachedString(-809509032), StringTable.GetCachedString(-809510644), StringTable.GetCachedString(-809509082),
			StringTable.GetCachedString(-809501147), StringTable.GetCachedString(-809509076), StringTable.GetCachedString(-809509062), StringTable.GetCachedString(-809509120), StringTable.GetCachedString(-809510058),
			StringTable.GetCachedString(-809509106), StringTable.GetCachedString(-809509100), StringTable.GetCachedString(-809510418), StringTable.GetCachedString(-809508894), StringTable.GetCachedString(-809508888),
			StringTable.GetCachedString(-809508874), StringTable.GetCachedString(-809508868), StringTable.GetCachedString(-809508918), StringTable.GetCachedString(-809508912), StringTable.GetCachedString(-809508898),
			StringTable.GetCachedString(-809516018), StringTable.GetCachedString(-809515892), StringTable.GetCachedString(-809509962), StringTable.GetCachedString(-809508956), StringTable.GetCachedString(-809508942),
			StringTable.GetCachedString(-809508936), StringTable.GetCachedString(-809508986), StringTable.GetCachedString(-809508980), StringTable.GetCachedString(-809516018), StringTable.GetCachedString(-809515780),
			StringTable.GetCachedString(-809508966), StringTable.GetCachedString(-809509280), StringTable.GetCachedString(-809509266), StringTable.GetCachedString(-809510372), StringTable.GetCachedString(-809516018),
			StringTable.GetCachedString(-809516018), StringTable.GetCachedString(-809509260), StringTable.GetCachedString(-809509310), StringTable.GetCachedString(-809509304), StringTable.GetCachedString(-809509290),
			StringTable.GetCachedString(-809509284), StringTable.GetCachedString(-809509334), StringTable.GetCachedString(-809509328), StringTable.GetCachedString(-809516018), StringTable.GetCachedString(-809516018),
			StringTable.GetCachedString(-809510354), StringTable.GetCachedString(-809510790), StringTable.GetCachedString(-809509314), StringTable.GetCachedString(-809509372), StringTable.GetCachedString(-809509358),
			StringTable.GetCachedString(-809509352), StringTable.GetCachedString(-809509146), StringTable.GetCachedString(-809509140), StringTable.GetCachedString(-809509126), StringTable.GetCachedString(-809509184),
			StringTable.GetCachedString(-809509170), StringTable.GetCachedString(-809509164), StringTable.GetCachedString(-809509214), StringTable.GetCachedString(-809509208), StringTable.GetCachedString(-809509194)
		};

		// Resolved in the same way as the list above; the four checks that use it compare exactly
		// three chars against these entries.
		_HazardousPrefixes = new string[] {
			StringTable.GetCachedString(-809509188), StringTable.GetCachedString(-809516032), StringTable.GetCachedString(-809522623), StringTable.GetCachedString(-809509238), StringTable.GetCachedString(-809522603),
			StringTable.GetCachedString(-809509232), StringTable.GetCachedString(-809509218), StringTable.GetCachedString(-809522579), StringTable.GetCachedString(-809509532), StringTable.GetCachedString(-809522671),
			StringTable.GetCachedString(-809515800), StringTable.GetCachedString(-809515786), StringTable.GetCachedString(-809515780), StringTable.GetCachedString(-809509518), StringTable.GetCachedString(-809522677),
			StringTable.GetCachedString(-809515824), StringTable.GetCachedString(-809515810), StringTable.GetCachedString(-809515868), StringTable.GetCachedString(-809515854), StringTable.GetCachedString(-809522527),
			StringTable.GetCachedString(-809509512), StringTable.GetCachedString(-809515898), StringTable.GetCachedString(-809509562), StringTable.GetCachedString(-809515878), StringTable.GetCachedString(-809510034),
			StringTable.GetCachedString(-809510028), StringTable.GetCachedString(-809509556), StringTable.GetCachedString(-809509542), StringTable.GetCachedString(-809510072), StringTable.GetCachedString(-809509600),
			StringTable.GetCachedString(-809509586), StringTable.GetCachedString(-809509580), StringTable.GetCachedString(-809510102), StringTable.GetCachedString(-809522459), StringTable.GetCachedString(-809509630),
			StringTable.GetCachedString(-809510082), StringTable.GetCachedString(-809510140), StringTable.GetCachedString(-809522507), StringTable.GetCachedString(-809510120), StringTable.GetCachedString(-809522831),
			StringTable.GetCachedString(-809509914), StringTable.GetCachedString(-809509624), StringTable.GetCachedString(-809509610), StringTable.GetCachedString(-809509908), StringTable.GetCachedString(-809509952),
			StringTable.GetCachedString(-809509604), StringTable.GetCachedString(-809509398), StringTable.GetCachedString(-809509938), StringTable.GetCachedString(-809509982), StringTable.GetCachedString(-809509392),
			StringTable.GetCachedString(-809509378), StringTable.GetCachedString(-809509436), StringTable.GetCachedString(-809509956), StringTable.GetCachedString(-809510006), StringTable.GetCachedString(-809510000),
			StringTable.GetCachedString(-809509422), StringTable.GetCachedString(-809509416), StringTable.GetCachedString(-809522905), StringTable.GetCachedString(-809509466), StringTable.GetCachedString(-809510286),
			StringTable.GetCachedString(-809510280), StringTable.GetCachedString(-809522943), StringTable.GetCachedString(-809510330), StringTable.GetCachedString(-809509460), StringTable.GetCachedString(-809510324),
			StringTable.GetCachedString(-809522711), StringTable.GetCachedString(-809509446), StringTable.GetCachedString(-809522735), StringTable.GetCachedString(-809522721), StringTable.GetCachedString(-809522741),
			StringTable.GetCachedString(-809510310), StringTable.GetCachedString(-809509504), StringTable.GetCachedString(-809510368), StringTable.GetCachedString(-809509490), StringTable.GetCachedString(-809509484),
			StringTable.GetCachedString(-809503840), StringTable.GetCachedString(-809509790), StringTable.GetCachedString(-809509784), StringTable.GetCachedString(-809509770), StringTable.GetCachedString(-809510348),
			StringTable.GetCachedString(-809509764), StringTable.GetCachedString(-809509814), StringTable.GetCachedString(-809509808), StringTable.GetCachedString(-809510378), StringTable.GetCachedString(-809522779),
			StringTable.GetCachedString(-809509794), StringTable.GetCachedString(-809509852), StringTable.GetCachedString(-809523103), StringTable.GetCachedString(-809509838), StringTable.GetCachedString(-809523083),
			StringTable.GetCachedString(-809509832), StringTable.GetCachedString(-809510166), StringTable.GetCachedString(-809509882), StringTable.GetCachedString(-809510160), StringTable.GetCachedString(-809523151),
			StringTable.GetCachedString(-809509876), StringTable.GetCachedString(-809509862), StringTable.GetCachedString(-809510146), StringTable.GetCachedString(-809510204), StringTable.GetCachedString(-809510190),
			StringTable.GetCachedString(-809510184), StringTable.GetCachedString(-809510048), StringTable.GetCachedString(-809510234), StringTable.GetCachedString(-809510214), StringTable.GetCachedString(-809510272),
			StringTable.GetCachedString(-809509664), StringTable.GetCachedString(-809509650), StringTable.GetCachedString(-809510258), StringTable.GetCachedString(-809509644), StringTable.GetCachedString(-809510252),
			StringTable.GetCachedString(-809510558), StringTable.GetCachedString(-809509694), StringTable.GetCachedString(-809510552), StringTable.GetCachedString(-809510538), StringTable.GetCachedString(-809510532),
			StringTable.GetCachedString(-809509688), StringTable.GetCachedString(-809510582), StringTable.GetCachedString(-809510576), StringTable.GetCachedString(-809510562), StringTable.GetCachedString(-809510620),
			StringTable.GetCachedString(-809510606), StringTable.GetCachedString(-809509674), StringTable.GetCachedString(-809510600), StringTable.GetCachedString(-809510650), StringTable.GetCachedString(-809510630),
			StringTable.GetCachedString(-809510432), StringTable.GetCachedString(-809509668), StringTable.GetCachedString(-809509718), StringTable.GetCachedString(-809509712), StringTable.GetCachedString(-809510412),
			StringTable.GetCachedString(-809510462), StringTable.GetCachedString(-809509698), StringTable.GetCachedString(-809510442), StringTable.GetCachedString(-809510436), StringTable.GetCachedString(-809510486),
			StringTable.GetCachedString(-809509756), StringTable.GetCachedString(-809509742), StringTable.GetCachedString(-809509736), StringTable.GetCachedString(-809512090), StringTable.GetCachedString(-809510480),
			StringTable.GetCachedString(-809510466), StringTable.GetCachedString(-809512084), StringTable.GetCachedString(-809510510), StringTable.GetCachedString(-809512070), StringTable.GetCachedString(-809510810),
			StringTable.GetCachedString(-809512128), StringTable.GetCachedString(-809510804), StringTable.GetCachedString(-809512114), StringTable.GetCachedString(-809512108), StringTable.GetCachedString(-809510790),
			StringTable.GetCachedString(-809512158), StringTable.GetCachedString(-809510834), StringTable.GetCachedString(-809510828), StringTable.GetCachedString(-809512152), StringTable.GetCachedString(-809510878),
			StringTable.GetCachedString(-809512138), StringTable.GetCachedString(-809512132), StringTable.GetCachedString(-809509962), StringTable.GetCachedString(-809510872), StringTable.GetCachedString(-809512182),
			StringTable.GetCachedString(-809510858), StringTable.GetCachedString(-809512176), StringTable.GetCachedString(-809512162), StringTable.GetCachedString(-809511964), StringTable.GetCachedString(-809510058),
			StringTable.GetCachedString(-809510852), StringTable.GetCachedString(-809510902), StringTable.GetCachedString(-809511950), StringTable.GetCachedString(-809511944), StringTable.GetCachedString(-809511994),
			StringTable.GetCachedString(-809510882), StringTable.GetCachedString(-809510684), StringTable.GetCachedString(-809510670), StringTable.GetCachedString(-809510664), StringTable.GetCachedString(-809511988),
			StringTable.GetCachedString(-809511974), StringTable.GetCachedString(-809512032), StringTable.GetCachedString(-809512018), StringTable.GetCachedString(-809510708), StringTable.GetCachedString(-809512012),
			StringTable.GetCachedString(-809510752), StringTable.GetCachedString(-809510738), StringTable.GetCachedString(-809512062), StringTable.GetCachedString(-809512056), StringTable.GetCachedString(-809510732),
			StringTable.GetCachedString(-809512042), StringTable.GetCachedString(-809512036), StringTable.GetCachedString(-809512342), StringTable.GetCachedString(-809512336), StringTable.GetCachedString(-809512322),
			StringTable.GetCachedString(-809510782), StringTable.GetCachedString(-809512380), StringTable.GetCachedString(-809510776), StringTable.GetCachedString(-809510762), StringTable.GetCachedString(-809512366),
			StringTable.GetCachedString(-809512360), StringTable.GetCachedString(-809509014), StringTable.GetCachedString(-809509008), StringTable.GetCachedString(-809508994), StringTable.GetCachedString(-809512410),
			StringTable.GetCachedString(-809512404), StringTable.GetCachedString(-809512390), StringTable.GetCachedString(-809509038), StringTable.GetCachedString(-809509032), StringTable.GetCachedString(-809510644),
			StringTable.GetCachedString(-809512448), StringTable.GetCachedString(-809509082), StringTable.GetCachedString(-809512434), StringTable.GetCachedString(-809509076), StringTable.GetCachedString(-809512428),
			StringTable.GetCachedString(-809512222), StringTable.GetCachedString(-809512216), StringTable.GetCachedString(-809509106), StringTable.GetCachedString(-809509100), StringTable.GetCachedString(-809510418),
			StringTable.GetCachedString(-809508874), StringTable.GetCachedString(-809512202), StringTable.GetCachedString(-809512196), StringTable.GetCachedString(-809508912), StringTable.GetCachedString(-809508898),
			StringTable.GetCachedString(-809512246), StringTable.GetCachedString(-809512240), StringTable.GetCachedString(-809512226), StringTable.GetCachedString(-809508956), StringTable.GetCachedString(-809508942),
			StringTable.GetCachedString(-809508936), StringTable.GetCachedString(-809512284), StringTable.GetCachedString(-809512270), StringTable.GetCachedString(-809512264), StringTable.GetCachedString(-809512314),
			StringTable.GetCachedString(-809508966), StringTable.GetCachedString(-809512308), StringTable.GetCachedString(-809509266), StringTable.GetCachedString(-809510372), StringTable.GetCachedString(-809516018),
			StringTable.GetCachedString(-809512294), StringTable.GetCachedString(-809509310), StringTable.GetCachedString(-809509290), StringTable.GetCachedString(-809509284), StringTable.GetCachedString(-809512608),
			StringTable.GetCachedString(-809509328), StringTable.GetCachedString(-809512594), StringTable.GetCachedString(-809512588), StringTable.GetCachedString(-809512638), StringTable.GetCachedString(-809512632),
			StringTable.GetCachedString(-809512618), StringTable.GetCachedString(-809512612), StringTable.GetCachedString(-809512662), StringTable.GetCachedString(-809512656)
		};

		// Fixed entries add the AI digits to the data length: key 0 stores 20, which is 2 AI
		// digits plus 18 data chars, and key 20 stores 4, which is 2 AI digits plus 2 data chars.
		// ExpandAiCodes rejects fixed data whose length does not add up to this value.
		_vNLC[0] = 20;
		_vNLC[1] = 16;
		_vNLC[2] = 16;
		// A value of -1 marks data that runs until an 'È' (char 200) separator or the end of the
		// message; ExpandAiCodes writes that separator after such data only when another AI
		// follows.
		_vNLC[10] = -1;
		_vNLC[11] = 8;
		_vNLC[12] = 8;
		_vNLC[13] = 8;
		_vNLC[15] = 8;
		_vNLC[16] = 8;
		_vNLC[17] = 8;
		_vNLC[20] = 4;
		_vNLC[21] = -1;
		_vNLC[22] = -1;
		_vNLC[23] = -1;
		_vNLC[235] = -1;
		_vNLC[240] = -1;
		_vNLC[241] = -1;
		_vNLC[242] = -1;
		_vNLC[243] = -1;
		_vNLC[250] = -1;
		_vNLC[251] = -1;
		_vNLC[252] = -1;
		_vNLC[253] = -1;
		_vNLC[254] = -1;
		_vNLC[255] = -1;
		_vNLC[30] = -1;
		// All 600 four-digit keys from 3100 to 3699 store 10, which is 4 AI digits plus 6 data
		// chars; for example key 3103 followed by 6 digits.
		for (int i = 3100; i < 3700; i++)
		{
			_vNLC[i] = 10;
		}
		_vNLC[37] = -1;
		// 3900 to 3939 are variable; the loop stops before 3940, which is given its fixed value of
		// 8 (4 AI digits plus 4 data chars) just below.
		for (int i = 3900; i < 3940; i++)
		{
			_vNLC[i] = -1;
		}
		_vNLC[3940] = 8;
		_vNLC[3941] = 8;
		_vNLC[3950] = 8;
		_vNLC[3951] = 8;
		_vNLC[3952] = 8;
		_vNLC[3953] = 8;
		_vNLC[400] = -1;
		_vNLC[401] = -1;
		_vNLC[402] = 20;
		_vNLC[403] = -1;
		for (int i = 410; i <= 417; i++)
		{
			_vNLC[i] = 16;
		}
		_vNLC[420] = -1;
		_vNLC[421] = -1;
		_vNLC[422] = 6;
		_vNLC[423] = -1;
		_vNLC[424] = 6;
		_vNLC[425] = 6;
		_vNLC[426] = 6;
		_vNLC[427] = -1;
		// The loop first marks 4300 to 4326 as variable, and the next lines overwrite some of
		// those keys with fixed lengths; moving the loop below those lines would turn them back
		// into variable AIs.
		for (int i = 4300; i <= 4326; i++)
		{
			_vNLC[i] = -1;
		}
		// Chained assignment stores the same value under both keys, so 4307 and 4317 both end up
		// fixed at 6.
		_vNLC[4307] = _vNLC[4317] = 6;
		_vNLC[4321] = _vNLC[4322] = _vNLC[4323] = 5;
		_vNLC[4324] = _vNLC[4325] = 14;
		_vNLC[4326] = 10;
		_vNLC[7001] = 17;
		_vNLC[7002] = -1;
		_vNLC[7003] = 14;
		_vNLC[7004] = -1;
		_vNLC[7005] = -1;
		_vNLC[7006] = 10;
		_vNLC[7007] = -1;
		_vNLC[7008] = -1;
		_vNLC[7009] = -1;
		_vNLC[7010] = -1;
		// 7020 to 7023 are variable; ValidateApplicationIdentifiers checks 7020 to 7022 in one
		// shared branch and 7023 in its own branch.
		for (int i = 7020; i <= 7023; i++)
		{
			_vNLC[i] = -1;
		}
		// 7030 to 7039 are variable; ValidatePrefixedVariable checks their data.
		for (int i = 7030; i < 7040; i++)
		{
			_vNLC[i] = -1;
		}
		_vNLC[7040] = 8;
		_vNLC[710] = -1;
		_vNLC[711] = -1;
		_vNLC[712] = -1;
		_vNLC[713] = -1;
		_vNLC[714] = -1;
		_vNLC[715] = -1;
		// 7230 to 7239 are variable, the same range that ValidateApplicationIdentifiers sends to
		// ValidateTwoPartText.
		for (int i = 7230; i < 7240; i++)
		{
			_vNLC[i] = -1;
		}
		_vNLC[7240] = -1;
		_vNLC[8001] = 18;
		_vNLC[8002] = -1;
		_vNLC[8003] = -1;
		_vNLC[8004] = -1;
		_vNLC[8005] = 10;
		_vNLC[8006] = 22;
		_vNLC[8007] = -1;
		_vNLC[8008] = -1;
		_vNLC[8009] = -1;
		_vNLC[8010] = -1;
		_vNLC[8011] = -1;
		_vNLC[8012] = -1;
		_vNLC[8013] = -1;
		_vNLC[8017] = -1;
		_vNLC[8018] = 22;
		_vNLC[8019] = -1;
		_vNLC[8020] = -1;
		_vNLC[8026] = 22;
		_vNLC[8100] = 10;
		_vNLC[8101] = 14;
		_vNLC[8102] = 6;
		_vNLC[8110] = -1;
		_vNLC[8111] = 8;
		_vNLC[8112] = -1;
		_vNLC[8113] = -1;
		_vNLC[8200] = -1;
		// Two-digit keys 90 to 99 are variable; ValidateApplicationIdentifiers has a range branch
		// for 91 to 99 and handles 90 through an earlier string comparison or the final error.
		for (int i = 90; i < 100; i++)
		{
			_vNLC[i] = -1;
		}

		// 106 patterns, indexes 0 to 105, one per codeword value. RenderBars indexes this array
		// directly with each codeword char, so every value that StartAB, StartC and the check
		// digit produce must stay in that range. The stop pattern is not in the table and is added
		// separately.
		_StringGS1CompressedPatterns = new string[] {
			StringTable.GetCachedString(-809524843), StringTable.GetCachedString(-809525152), StringTable.GetCachedString(-809525133), StringTable.GetCachedString(-809525122), StringTable.GetCachedString(-809525175),
			StringTable.GetCachedString(-809525164), StringTable.GetCachedString(-809525209), StringTable.GetCachedString(-809525198), StringTable.GetCachedString(-809525187), StringTable.GetCachedString(-809525240),
			StringTable.GetCachedString(-809525221), StringTable.GetCachedString(-809525018), StringTable.GetCachedString(-809525007), StringTable.GetCachedString(-809524996), StringTable.GetCachedString(-809525041),
			StringTable.GetCachedString(-809525030), StringTable.GetCachedString(-809525083), StringTable.GetCachedString(-809525072), StringTable.GetCachedString(-809525117), StringTable.GetCachedString(-809525106),
			StringTable.GetCachedString(-809525095), StringTable.GetCachedString(-809523356), StringTable.GetCachedString(-809523337), StringTable.GetCachedString(-809523390), StringTable.GetCachedString(-809523379),
			StringTable.GetCachedString(-809523368), StringTable.GetCachedString(-809523413), StringTable.GetCachedString(-809523402), StringTable.GetCachedString(-809523455), StringTable.GetCachedString(-809523444),
			StringTable.GetCachedString(-809523425), StringTable.GetCachedString(-809523222), StringTable.GetCachedString(-809523211), StringTable.GetCachedString(-809523264), StringTable.GetCachedString(-809523245),
			StringTable.GetCachedString(-809523234), StringTable.GetCachedString(-809523287), StringTable.GetCachedString(-809523276), StringTable.GetCachedString(-809523321), StringTable.GetCachedString(-809523310),
			StringTable.GetCachedString(-809523299), StringTable.GetCachedString(-809523608), StringTable.GetCachedString(-809523589), StringTable.GetCachedString(-809523642), StringTable.GetCachedString(-809523631),
			StringTable.GetCachedString(-809523620), StringTable.GetCachedString(-809523665), StringTable.GetCachedString(-809523654), StringTable.GetCachedString(-809523707), StringTable.GetCachedString(-809523696),
			StringTable.GetCachedString(-809523485), StringTable.GetCachedString(-809523474), StringTable.GetCachedString(-809523463), StringTable.GetCachedString(-809523516), StringTable.GetCachedString(-809523497),
			StringTable.GetCachedString(-809523550), StringTable.GetCachedString(-809523539), StringTable.GetCachedString(-809523528), StringTable.GetCachedString(-809523573), StringTable.GetCachedString(-809523562),
			StringTable.GetCachedString(-809523871), StringTable.GetCachedString(-809523860), StringTable.GetCachedString(-809523841), StringTable.GetCachedString(-809523894), StringTable.GetCachedString(-809523883),
			StringTable.GetCachedString(-809523936), StringTable.GetCachedString(-809523917), StringTable.GetCachedString(-809523906), StringTable.GetCachedString(-809523959), StringTable.GetCachedString(-809523948),
			StringTable.GetCachedString(-809523737), StringTable.GetCachedString(-809523726), StringTable.GetCachedString(-809523715), StringTable.GetCachedString(-809523768), StringTable.GetCachedString(-809523749),
			StringTable.GetCachedString(-809523802), StringTable.GetCachedString(-809523791), StringTable.GetCachedString(-809523780), StringTable.GetCachedString(-809523825), StringTable.GetCachedString(-809523814),
			StringTable.GetCachedString(-809524123), StringTable.GetCachedString(-809524112), StringTable.GetCachedString(-809524157), StringTable.GetCachedString(-809524146), StringTable.GetCachedString(-809524135),
			StringTable.GetCachedString(-809524188), StringTable.GetCachedString(-809524169), StringTable.GetCachedString(-809524222), StringTable.GetCachedString(-809524211), StringTable.GetCachedString(-809524200),
			StringTable.GetCachedString(-809523989), StringTable.GetCachedString(-809523978), StringTable.GetCachedString(-809524031), StringTable.GetCachedString(-809524020), StringTable.GetCachedString(-809524001),
			StringTable.GetCachedString(-809524054), StringTable.GetCachedString(-809524043), StringTable.GetCachedString(-809524096), StringTable.GetCachedString(-809524077), StringTable.GetCachedString(-809524066),
			StringTable.GetCachedString(-809518231), StringTable.GetCachedString(-809518220), StringTable.GetCachedString(-809518265), StringTable.GetCachedString(-809518254), StringTable.GetCachedString(-809518243),
			StringTable.GetCachedString(-809518296)
		};
	}

	#endregion

	#region Private variables

	/// <summary>
	/// Caption text that RenderBars builds from the linear part and passes to SetCaption when
	/// GetRightAligned() is true.
	/// </summary>
	protected string EncodedText;

	/// <summary>
	/// Codeword count of the linear symbol including the check and stop codewords (c.Length + 2),
	/// set only when a composite is encoded. RenderBars needs at least 9 before it draws a
	/// composite, uses it as the row count of TruncatedPdf417, and derives the horizontal shift of
	/// the 2D part from it.
	/// </summary>
	internal int EncodedLength;

	/// <summary>
	/// Composite mode: 0 for none, 1 to try Pdf417Encoder2, 2 for MicroPdf417Encoder, 3 for
	/// TruncatedPdf417. ResetElements can only lower it to 0, and RenderBars raises it from 1 to 2
	/// and from 2 to 3 when an encoder throws.
	/// </summary>
	internal short EncodingLevel;

	/// <summary>
	/// When true, ValidateData runs the per-AI checks in ValidateApplicationIdentifiers instead of
	/// the character test in IsValidCharacters; changed through SetExtended and read through
	/// IsExtended2.
	/// </summary>
	private bool _aiValidationEnabled;

	//text of the linked 2D component
	private string _compositeMessage = string.Empty;

	#endregion

	/// <summary>
	/// True only for keys stored with -1; an AI missing from the table gives false rather than an
	/// error, so callers have to check the table themselves for unknown AIs.
	/// </summary>
	protected static bool HasVariableLength(int ai)
	{
		if (_vNLC.ContainsKey(ai))
		{
			return (int)_vNLC[ai] == -1;
		}
		return false;
	}

	/// <summary>
	/// Reports whether AI validation is on; IsExtended reports the composite mode instead.
	/// </summary>
	public bool IsExtended2()
	{
		return this._aiValidationEnabled;
	}

	/// <summary>
	/// Takes effect on the next ResetElements, which is where ValidateData runs.
	/// </summary>
	public void SetExtended(bool value)
	{
		this._aiValidationEnabled = value;
	}

	/// <summary>
	/// Rebuilds the whole symbol from the current text: split, validate, settle EncodingLevel, then
	/// base.ResetElements() followed by RenderBars. The level has to be settled before RenderBars,
	/// because RenderBars reads it to decide on the link string and the 2D part.
	/// </summary>
	internal override void ResetElements()
	{
		// A null or empty text fails with code 10000 before the split, so sMessages[0] below
		// always exists.
		if (this.GetText() == null || this.GetText().Length == 0) throw new BarcodeException(10000);

		//split in two substrings, if applies
		string[] sMessages = this.GetText().Split('|');

		// Only the part before the first '|' becomes the linear text; the composite message is
		// sMessages[1], and anything after a second '|' is dropped because no other element is
		// read.
		base.SetText(sMessages[0]);

		//is this a composite? (2D linked to 1D)
		this._compositeMessage = sMessages.Length > 1 ? sMessages[1] : string.Empty;

		// The linear part must pass ValidateData. With AI validation on,
		// ValidateApplicationIdentifiers throws its own BarcodeException 30000 before this 11000
		// could be raised.
		if (!ValidateData(this.GetText()))
			throw new BarcodeException(11000);

		// A composite part that fails the character check does not stop the symbol: EncodingLevel
		// drops to 0 and only the linear bars are drawn. With AI validation on, a bad composite
		// part throws instead. A composite part that passes keeps whatever EncodingLevel was
		// already set.
		if (this._compositeMessage.Length > 0)
		{
			if (!ValidateData(this._compositeMessage))
			{
				EncodingLevel = 0;
			}
		}
		else
		{
			// Without a composite part the level is forced to 0, so RenderBars adds neither a link
			// string nor a 2D part.
			EncodingLevel = 0;
		}

		base.ResetElements();

		// Runs after base.ResetElements(), so the patterns and layout items it adds are the only
		// ones produced for this text.
		RenderBars();
	}

	/// <summary>
	/// With AI validation on this either returns true or throws, because
	/// ValidateApplicationIdentifiers reports failures only by exception; otherwise it returns the
	/// result of IsValidCharacters.
	/// </summary>
	public virtual bool ValidateData(string text)
	{
		if (IsExtended2())
		{
			ValidateApplicationIdentifiers(text);
			return true;
		}
		return IsValidCharacters(text);
	}

	/// <summary>
	/// Builds the codeword string c, one char per codeword value, adds the check digit, draws one
	/// pattern per char and the stop pattern, sets the caption, and with a composite also encodes
	/// and places the 2D part. It calls itself once when the composite falls back to level 3.
	/// </summary>
	protected virtual void RenderBars()
	{
		BarcodeSymbology composite;

		string c;
		// A first char of 210, 211 or 212 means the text carries explicit code-set selectors and
		// goes through StartC; any other text has its code sets chosen by StartAB. Both paths
		// first run ExpandAiCodes, so parenthesised AIs become raw digits with 'È' separators.
		if (GetText()[0] == 210 || GetText()[0] == 211 || GetText()[0] == 212)
		{
			c = StartC(ExpandAiCodes(GetText()));
		}
		else
		{
			c = StartAB(ExpandAiCodes(GetText()));
		}

		//***********************************
		//Start - 2D
		//***********************************
		if (EncodingLevel > 0)
		{
			// Scans backwards for the last codeword with a start or switch value: 'g' or 'e' for
			// set A, 'h' or 'd' for set B, 'i' or 'c' for set C (103/101, 104/100, 105/99). c[0]
			// is a start codeword in StartAB's output, so a match is found there at the latest.
			char cT = ' ';
			for (int i = c.Length - 1; i >= 0; i--)
			{
				if (c[i] == 'g' || c[i] == 'h' || c[i] == 'i' || c[i] == 'c' || c[i] == 'd' || c[i] == 'e')
				{
					cT = c[i];
					break;
				}
			}

			// Levels 1 and 2 append the same cached string for a given code set and level 3
			// appends a different one; this is why RenderBars has to encode the linear part again
			// only when it falls back to level 3.
			if (cT == 'g' || cT == 'e')
			{
				if (EncodingLevel == 3)
					c += StringTable.GetCachedString(-809512642);
				else
					c += StringTable.GetCachedString(-809512698);
			}
			else if (cT == 'h' || cT == 'd')
			{
				if (EncodingLevel == 3)
					c += StringTable.GetCachedString(-809512690);
				else
					c += StringTable.GetCachedString(-809512642);
			}
			else if (cT == 'i' || cT == 'c')
			{
				if (EncodingLevel == 3)
					c += StringTable.GetCachedString(-809512698);
				else
					c += StringTable.GetCachedString(-809512690);
			}
			// Counts the codewords so far plus the check and stop codewords still to come: with c
			// of length 9 here, EncodedLength is 11. The link string is already part of c at this
			// point.
			EncodedLength = c.Length + 2;
		}
		//***********************************
		//End - 2D
		//***********************************

		int iCheckDigit = c[0];
		// Modulo-103 check: the start codeword has weight 1 and each later codeword is weighted by
		// its position, link string included. For c = {105, 102, 12} the sum is 105 + 1·102 + 2·12
		// = 231, and 231 % 103 = 25, which is appended as char 25.
		for (int i = 1; i < c.Length; i++)
		{
			iCheckDigit += i * c[i];
		}

		// The remainder lies between 0 and 102, so the check codeword always indexes an existing
		// pattern.
		iCheckDigit = iCheckDigit % 103;

		//Add the Check Digit
		c += ((char)iCheckDigit).ToString();

		// Each char of c is used as an index into the 106-entry pattern table, in order, so the
		// bars follow the codeword order exactly; the stop pattern comes after the loop with its
		// own key.
		for (int Y = 0; Y < c.Length; Y++)
		{
			AddPattern(_StringGS1CompressedPatterns[(int)c[Y]], _patternKey);
		}
		//stop char
		AddPattern(StringTable.GetCachedString(-809518277), StringTable.GetCachedString(-809524522));

		// The caption is built from GetText(), which holds only the linear part. When the cached
		// regex matches, 'È' chars are removed and ConvertFunctionChars turns the markers 202–205
		// into parentheses; otherwise ToHumanReadable rebuilds the parentheses from the AI table.
		if (GetRightAligned())
		{
			if (Regex.IsMatch(GetText(), StringTable.GetCachedString(-809527060)))
			{
				EncodedText = ConvertFunctionChars(GetText().Replace('È'.ToString(), string.Empty));
			}
			else
			{
				EncodedText = ToHumanReadable(GetText());
			}
			SetCaption(EncodedText);
		}

		// The 2D part is placed only when a level is set and the linear symbol has at least 9
		// codewords; below that, the linear bars are drawn with their link string but without a 2D
		// part.
		if (EncodingLevel > 0 && EncodedLength >= 9)
		{
			composite = null;

			// Any exception from Pdf417Encoder2, including one while copying its properties, moves
			// on to the level 2 block below; properties are copied into this symbol only while
			// that block runs without error.
			if (EncodingLevel == 1)
			{
				try
				{
					Pdf417Encoder2 pdf = new Pdf417Encoder2();
					// Both Pdf417Encoder2 and MicroPdf417Encoder are given 4 columns; only
					// TruncatedPdf417 is sized through its row count instead.
					pdf.columnCount = 4;
					composite = pdf;
					composite.SetText(_compositeMessage);
					composite.SetModuleWidth(GetModuleWidth());
					composite.SetWideRatio(GetWideRatio());
					composite.ResetElements();
					// Copies each property key and value from the 2D encoder into this symbol's
					// own property collection, so the merged symbol carries them.
					if (composite.GetProperties().Count > 0)
					{
						foreach (object key in composite.GetProperties().Keys)
						{
							GetProperties().Add(key, composite.GetProperties()[key]);
						}
					}
				}
				catch
				{
					// Falling from level 1 to level 2 needs no new linear encoding, because both
					// levels append the same link string.
					EncodingLevel = 2;
				}
			}

			if (EncodingLevel == 2)
			{
				try
				{
					// Same setup as level 1 with MicroPdf417Encoder; reached either when level 2
					// was set from the start or after level 1 threw.
					MicroPdf417Encoder micro = new MicroPdf417Encoder();
					micro.columnCount = 4;
					composite = micro;
					composite.SetText(_compositeMessage);
					composite.SetModuleWidth(GetModuleWidth());
					composite.SetWideRatio(GetWideRatio());
					composite.ResetElements();
					if (composite.GetProperties().Count > 0)
					{
						foreach (object key in composite.GetProperties().Keys)
						{
							GetProperties().Add(key, composite.GetProperties()[key]);
						}
					}
				}
				catch
				{
					EncodingLevel = 3;
					// The link char depends on the level, so the linear symbol is encoded again.
					base.ResetElements();
					SetXPosition(0d);
					RenderBars();
					return;
				}
			}

			// This block has no try, so an exception from TruncatedPdf417 reaches the caller of
			// ResetElements.
			if (EncodingLevel == 3)
			{
				TruncatedPdf417 truncated = new TruncatedPdf417();
				// The truncated symbol is given one row per codeword of the linear symbol, e.g. 11
				// rows for an EncodedLength of 11.
				truncated.rowCount = EncodedLength;
				composite = truncated;
				composite.SetText(_compositeMessage);
				composite.SetModuleWidth(GetModuleWidth());
				composite.SetWideRatio(GetWideRatio());
				composite.ResetElements();
				if (composite.GetProperties().Count > 0)
				{
					foreach (object key in composite.GetProperties().Keys)
					{
						GetProperties().Add(key, composite.GetProperties()[key]);
					}
				}
			}

			// Merging happens only when the 2D encoder produced rectangles; otherwise the linear
			// bars stay where they were drawn.
			if (composite.EnsureElements().GetItems().Count > 0)
			{
				//keep the linear bars aside while the 2D part is placed
				BarcodeLayout linear = new BarcodeLayout();
				// Moves the linear rectangles into a separate layout and empties this symbol's
				// list, so the final list is rebuilt in the order 2D rectangles, separator row,
				// linear bars.
				linear.GetItems().AddRange(EnsureElements().GetItems());
				EnsureElements().GetItems().Clear();

				// Bounds of the 2D part give the reference point: its X is subtracted when
				// aligning the 2D part, and its Y becomes the row of the separator.
				Point2D compositeOrigin = composite.EnsureElements().ComputeBounds();
				// Default used by level 3: the 2D part stays in place and the linear bars and
				// separators move right by 7 module widths instead.
				double offsetX = 7d * GetModuleWidth();
				if (EncodingLevel < 3)
				{
					// For levels 1 and 2 the 2D part's left edge goes to the linear left edge
					// minus shift codewords of 11 modules and 3 more modules. Example:
					// EncodedLength 13 gives shift (13 - 9) / 2 = 2; with module width 1, linear
					// left X 10 and 2D X 0, offsetX = 10 - 22 - 3 - 0 = -15.
					int shift = (EncodedLength - 9) / 2;
					offsetX = linear.ComputeBounds().GetCoordX() - shift * GetModuleWidth() * 11d - 3d * GetModuleWidth() - compositeOrigin.GetCoordX();
				}
				// The separator row and the linear bars below it are positioned from this Y.
				double offsetY = compositeOrigin.GetCoordY();

				// Only levels 1 and 2 move the 2D rectangles; each Rect2 is read, changed and
				// written back into the list by index so the list holds the moved value.
				if (EncodingLevel != 3)
				{
					for (int i = 0; i < composite.EnsureElements().GetItems().Count; i++)
					{
						Rect2 item = composite.EnsureElements().GetItems()[i];
						item.SetX(item.GetX() + offsetX);
						composite.EnsureElements().GetItems()[i] = item;
					}
				}
				EnsureElements().GetItems().AddRange(composite.EnsureElements().GetItems());

				//separator row between the 2D part and the linear bars
				double separatorOffset = EncodingLevel == 3 ? offsetX : 0d;
				// Adds one separator rectangle per gap between consecutive linear rectangles, one
				// module high at the 2D part's Y, so n linear rectangles give n - 1 separators.
				// Each starts at the right edge of one bar and spans up to the next; at level 3
				// the separators get the same 7-module shift as the linear bars.
				for (int i = 0; i < linear.GetItems().Count - 1; i++)
				{
					Rect2 current = linear.GetItems()[i];
					Rect2 next = linear.GetItems()[i + 1];
					EnsureElements().GetItems().Add(new Rect2(separatorOffset + current.GetX() + current.GetWidth(), offsetY, next.GetX() - (current.GetX() + current.GetWidth()), GetModuleWidth(), true));
				}

				// The linear bars start one module below the separator row; each keeps its own Y
				// as an offset from there.
				offsetY += GetModuleWidth();
				for (int i = 0; i < linear.GetItems().Count; i++)
				{
					// At level 3 the linear bars take the horizontal shift, since the 2D part was
					// left where its encoder placed it.
					Rect2 item = linear.GetItems()[i];
					if (EncodingLevel == 3)
					{
						item.SetX(item.GetX() + offsetX);
					}
					item.SetY(item.GetY() + offsetY);
					linear.GetItems()[i] = item;
				}
				EnsureElements().GetItems().AddRange(linear.GetItems());
			}
		}
	}

	/// <summary>
	/// Turns text that starts with the cached opening string into raw AI digits followed by data,
	/// checking each AI against the length table; other text passes through unchanged apart from
	/// the marker removal at the end. Once that test passes, segments (10)AB then (11)240101 become
	/// "10ABÈ11240101": 10 is variable and another AI follows, and 11 is fixed at 8 = 2 + 6.
	/// </summary>
	internal static string ExpandAiCodes(string str)
	{
		string processedString;

		if (str.StartsWith(StringTable.GetCachedString(-809512682)))
		{
			int indexStart = 0;
			var stringBuilder = new StringBuilder();
			while (indexStart >= 0)
			{
				// Each pass reads one AI between the current opening position and the next ')'; a
				// missing ')' or an AI shorter than two chars fails with 11000, and Int32.Parse
				// throws FormatException for AI text that is not a number.
				int indexEnd = str.IndexOf(')', indexStart);
				if (indexEnd < 0) throw new BarcodeException(11000);
				var aiTemp = str.Substring(indexStart + 1, indexEnd - (indexStart + 1));
				if (aiTemp.Length < 2) throw new BarcodeException(11000);

				var aiTempInt = Int32.Parse(aiTemp);

				// Indexing a Hashtable with a missing key yields null, so an unknown AI maps to 0
				// and is rejected with 11000.
				var dataLen = (_vNLC[aiTempInt] != null) ? (int)_vNLC[aiTempInt] : 0;

				if (dataLen == 0) throw new BarcodeException(11000);

				// Rewriting the AI from its int drops leading zeros; a result of one digit gets a
				// cached prefix string in front of it before it is written out.
				aiTemp = aiTempInt.ToString();

				if (aiTemp.Length == 1)
				{
					aiTemp = StringTable.GetCachedString(-809520134) + aiTemp;
				}
				//find next
				indexStart = str.IndexOf('(', indexEnd);
				// The data runs from just after ')' to the next '(' or to the end of the text.
				int len = indexStart < 0 ? str.Length : indexStart;
				stringBuilder.Append(aiTemp + str.Substring(indexEnd + 1, len - (indexEnd + 1)));
				// Variable data gets an 'È' (char 200) separator only when another AI follows.
				// Fixed data must have the table length minus the AI chars: key 11 stores 8, so 6
				// data chars pass (6 + 2 = 8) and 5 data chars throw 11000 (5 + 2 = 7).
				if (dataLen < 0 || HasVariableLength(Int32.Parse(aiTemp)))
				{
					if (indexStart >= 0) stringBuilder.Append('È');
				}
				else if (len - indexEnd - 1 + aiTemp.Length != dataLen) throw new BarcodeException(11000);
			}
			processedString = stringBuilder.ToString();
		}
		else
			processedString = str;

		// Marker chars 202–205 are removed from both the expanded and the passed-through text, so
		// neither StartAB nor StartC ever sees them.
		return
			processedString.Replace('Ê'.ToString(), string.Empty)
				.Replace('Ë'.ToString(), string.Empty)
				.Replace('Ì'.ToString(), string.Empty)
				.Replace('Í'.ToString(), string.Empty);
	}

	#region Private Methods

	/// <summary>
	/// Keeps only chars 32 to 126, so 'È' (200), the other markers and control chars drop out of
	/// caption text.
	/// </summary>
	private static string KeepPrintableChars(string str)
	{
		var length = str.Length;
		var sb = new StringBuilder(length);

		for (var i = 0; i < length; i++)
		{
			var c = str[i];

			if (c >= ' ' && c <= '~')
				sb.Append(c);
		}
		return sb.ToString();
	}

	/// <summary>
	/// Tells whether digitCount digits start at div, read in pairs, with 'È' (200) chars skipped
	/// before or between pairs. Example: "12È34" from 0 with 4 gives true; "123" with 4 gives
	/// false, because the second pair would run past the end; "1A" with 2 gives false at the 'A'.
	/// </summary>
	private bool SectionRecognize(string str, int div, int digitCount)
	{
		var length = str.Length;

		while (div < length && digitCount > 0)
		{
			if (str[div] == 200)
				div++;
			else
			{
				// Pairs are checked as a unit, so with the counts of 2 and 4 used by the callers,
				// half a pair at the end of the text is never accepted.
				int n = Math.Min(2, digitCount);
				if (div + n > length) return false;
				while (n-- > 0)
				{
					var c = str[div++];
					if (c < '0' || c > '9') return false;
					digitCount--;
				}
			}
		}

		return digitCount == 0;
	}

	/// <summary>
	/// Converts len digits from dataNumber into set C codewords, one per pair ('4','7' become 47),
	/// and 'È' chars into 'f' (102). The first char of the result is the number of input chars
	/// consumed, separators included; callers add it to their index and pass the whole string to
	/// CodeSetWriter.AppendEncoded with 1 as the last argument. "12È34" with len 4 gives (char)5,
	/// then 12, 102, 34.
	/// </summary>
	private string WriteStringCharacters(string str, int dataNumber, int len)
	{
		var sb = new StringBuilder();
		var startIndex = dataNumber;

		while (len > 0)
		{
			// A separator is written as its own codeword and does not count against len, which
			// counts digits only.
			if (str[dataNumber] == 200)
			{
				sb.Append('f');
				dataNumber++;
				continue;
			}

			len -= 2;
			int i = str[dataNumber++] - 48;
			int j = str[dataNumber++] - 48;
			sb.Append((char) (i * 10 + j));
		}

		// The count is computed from the index, so it covers every separator skipped as well as
		// the digits.
		return ((char) (dataNumber - startIndex)) + sb.ToString();
	}

	/// <summary>
	/// Picks code sets automatically: the start codeword comes from the first chars, an 'f'
	/// codeword follows it in every case, and the loop switches sets only when the next chars call
	/// for it. Each branch consumes at least one input char, so the loop ends.
	/// </summary>
	private string StartAB(string str)
	{
		var sb = new StringBuilder();
		int len = str.Length;

		//empty str
		if (len == 0)
		{
			// Empty input still produces start B followed by 'f'.
			sb.Append('h');
			sb.Append('f');
			return sb.ToString();
		}

		int q = str[0];
		char ccCharacter = 'h';
		int dataNumber = 0;

		// Two leading digits, with 'È' chars allowed before or between them, select start C and
		// are written as one pair codeword.
		if (SectionRecognize(str, dataNumber, 2))
		{
			ccCharacter = 'i';
			sb.Append(ccCharacter);
			sb.Append('f');
			string aiTemp = WriteStringCharacters(str, dataNumber, 2);
			dataNumber += aiTemp[0];
			CodeSetWriter.AppendEncoded(sb, aiTemp, 1);
		}
		else if (q < 32)
		{
			// A control char first selects set A, where chars 0–31 become codewords 64–95; char 9
			// becomes 73.
			ccCharacter = 'g';
			sb.Append(ccCharacter);
			sb.Append('f');
			sb.Append((char) (q + 64));
			dataNumber++;
		}
		else
		{
			// Anything else starts set B, where a char maps to its code minus 32, so 'A' (65)
			// becomes 33; a leading 'È' adds a second 'f' right after the first.
			sb.Append(ccCharacter);
			sb.Append('f');
			if (q == 200)
				sb.Append('f');
			else
				sb.Append((char) (q - 32));

			dataNumber++;
		}

		while (dataNumber < len)
		{
			switch (ccCharacter)
			{
				case 'g':
					// A switch to C is taken only with four digits ahead: 'c' plus two pair
					// codewords is 3 codewords against 4 single codewords in set A or B, while
					// with two digits both ways cost 2.
					if (SectionRecognize(str, dataNumber, 4))
					{
						ccCharacter = 'i';
						sb.Append('c');

						var aiTemp = WriteStringCharacters(str, dataNumber, 4);
						dataNumber += aiTemp[0];
						CodeSetWriter.AppendEncoded(sb, aiTemp, 1);
					}
					else
					{
						// In set A, chars 32–95 map to q - 32 as in set B, and chars below 32 map
						// to q + 64.
						q = str[dataNumber++];
						if (q == 200)
							sb.Append('f');
						else if (q > 95)
						{
							// Chars above 95, such as lowercase letters, have no set A codeword,
							// so the set switches to B with 'd' before q - 32 is written.
							ccCharacter = 'h';
							sb.Append('d');
							sb.Append((char) (q - 32));
						}
						else if (q < 32)
							sb.Append((char) (q + 64));
						else
							sb.Append((char) (q - 32));
					}

					break;
				case 'h':
					if (SectionRecognize(str, dataNumber, 4))
					{
						ccCharacter = 'i';
						sb.Append('c');

						var aiTemp = WriteStringCharacters(str, dataNumber, 4);
						dataNumber += aiTemp[0];
						CodeSetWriter.AppendEncoded(sb, aiTemp, 1);
					}
					else
					{
						// Set B takes chars 32 and up as q - 32; a control char switches to set A
						// with 'e' and is then written as q + 64.
						q = str[dataNumber++];
						if (q == 200)
							sb.Append('f');
						else if (q < 32)
						{
							ccCharacter = 'g';
							sb.Append('e');
							sb.Append((char) (q + 64));
						}
						else
							sb.Append((char) (q - 32));
					}

					break;
				case 'i':
					// In set C digits continue as pairs; any other char leaves C, to A for a
					// control char and to B otherwise, with the switch codeword written before the
					// char itself.
					if (SectionRecognize(str, dataNumber, 2))
					{
						var aiTemp = WriteStringCharacters(str, dataNumber, 2);
						dataNumber = dataNumber + aiTemp[0];
						CodeSetWriter.AppendEncoded(sb, aiTemp, 1);
					}
					else
					{
						q = str[dataNumber++];
						if (q == 200)
							sb.Append('f');
						else if (q < 32)
						{
							ccCharacter = 'g';
							sb.Append('e');
							sb.Append((char) (q + 64));
						}
						else
						{
							ccCharacter = 'h';
							sb.Append('d');
							sb.Append((char) (q - 32));
						}
					}
					break;
			}
		}
		return sb.ToString();
	}

	/// <summary>
	/// Rebuilds "(AI)data" text from raw data using the length table. Example: "3103000250" tries
	/// 31, then 310, then 3103 (value 10), writes "(3103)", and since exactly 10 - 4 = 6 chars
	/// remain, the loop stops and the closing append adds "000250", giving "(3103)000250".
	/// </summary>
	internal static string ToHumanReadable(string str)
	{
		var sb = new StringBuilder();
		string fnc1 = 'È'.ToString();

		try
		{
			while (true)
			{
				// 'È' chars between fields are skipped and never copied into the result.
				if (str.StartsWith(fnc1))
				{
					str = str.Substring(1);
				}
				else
				{
					int dataLen = 0;
					int aiLen = 0;
					// AI lengths are tried as 2, then 3, then 4 digits, and the first table key
					// found wins; text shorter than n ends the search. int.Parse throws on chars
					// that are not digits, which leaves the loop through the catch below.
					for (int n = 2; n < 5; n++)
					{
						if (str.Length < n) break;
						object entry = _vNLC[int.Parse(str.Substring(0, n))];
						if (entry != null && (dataLen = (int)entry) != 0)
						{
							aiLen = n;
							break;
						}
					}
					// Without a recognised AI the field loop ends and the remaining text is
					// appended by the closing call.
					if (aiLen == 0) break;

					sb.Append('(').Append(str, 0, aiLen).Append(')');
					str = str.Substring(aiLen);

					if (dataLen > 0)
					{
						// dataLen includes the AI digits, so they are subtracted to get the data
						// chars that follow.
						dataLen -= aiLen;
						// When no more than the field's data is left, the loop stops and the
						// closing append adds it, so the last fixed field still appears in full.
						if (str.Length <= dataLen) break;
						sb.Append(KeepPrintableChars(str.Substring(0, dataLen)));
						str = str.Substring(dataLen);
					}
					else
					{
						// Variable data ends at the next 'È'; without one, the rest is added by
						// the closing append.
						int separator = str.IndexOf('È');
						if (separator < 0) break;
						sb.Append(str, 0, separator);
						str = str.Substring(separator + 1);
					}
				}
			}
		}
		catch
		{
		}

		// Runs after a break or an exception alike, so unparsed text still appears, minus
		// non-printable chars.
		sb.Append(KeepPrintableChars(str));
		return sb.ToString();
	}

	/// <summary>
	/// Replaces each marker char 202–205 with parentheses around the following c - 200 chars: 202
	/// wraps 2 chars and 205 wraps 5, so char 202 followed by "01..." gives "(01)...". Other chars
	/// are copied unchanged. If fewer chars remain than the marker asks for, StringBuilder.Append
	/// throws ArgumentOutOfRangeException.
	/// </summary>
	internal static string ConvertFunctionChars(string str)
	{
		var sb = new StringBuilder();
		int i = 0;
		while (i < str.Length)
		{
			char c = str[i];
			if (c == 202 || c == 203 || c == 204 || c == 205)
			{
				sb.Append('(');
				sb.Append(str, i + 1, c - 200);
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
	/// Follows explicit selectors instead of choosing sets. Chars 210, 211 and 212 are first
	/// rewritten to 'g', 'h', 'i' (start A, B, C), so in this path those letters, whether rewritten
	/// or already in the text, act as selectors. The first char becomes the start codeword, and a
	/// later selector is written as the matching switch codeword: 'e' for A, 'd' for B, 'c' for C.
	/// </summary>
	private string StartC(string str)
	{
		var sb = new StringBuilder();
		string temp = str.Replace('Ò', 'g').Replace('Ó', 'h').Replace('Ô', 'i');
		// temp[0] is written as the start codeword without any check of its value.
		char charFormat = temp[0];
		sb.Append(charFormat);
		int len = temp.Length, dataNumber = 1;

		while (dataNumber < len)
		{
			int ccCharacter = temp[dataNumber];

			switch (charFormat)
			{
				// Set A has no automatic switching: digits stay single codewords until an explicit
				// 'i', and chars below 32 become q + 64.
				case 'g':
					if (temp[dataNumber] == 'i')
					{
						charFormat = 'i';
						sb.Append('c');
					}
					else if (temp[dataNumber] == 'h')
					{
						charFormat = 'h';
						sb.Append('d');
					}
					else if (ccCharacter == 200) sb.Append('f');
					else if (ccCharacter < 32) sb.Append((char) (ccCharacter + 64));
					else sb.Append((char) (ccCharacter - 32));
					dataNumber++;
					break;

				// In set B, every char other than a selector or 'È' is written as its code minus
				// 32.
				case 'h':
					if (temp[dataNumber] == 'i')
					{
						charFormat = 'i';
						sb.Append('c');
					}
					else if (temp[dataNumber] == 'g')
					{
						charFormat = 'g';
						sb.Append('e');
					}
					else if (ccCharacter == 200)
						sb.Append('f');
					else sb.Append((char) (ccCharacter - 32));
					dataNumber++;
					break;

				// In set C explicit selectors still apply, digit pairs are packed as in StartAB,
				// and any other char forces a switch to A or B the same way StartAB does.
				case 'i':
					if (temp[dataNumber] == 'h')
					{
						charFormat = 'h';
						sb.Append('d');
						dataNumber++;
					}
					else if (temp[dataNumber] == 'g')
					{
						charFormat = 'g';
						sb.Append('e');
						dataNumber++;
					}
					else if (SectionRecognize(temp, dataNumber, 2))
					{
						var tempString = WriteStringCharacters(temp, dataNumber, 2);
						dataNumber = dataNumber + tempString[0];

						CodeSetWriter.AppendEncoded(sb, tempString, 1);
					}
					else
					{
						ccCharacter = temp[dataNumber++];
						if (ccCharacter == 200) sb.Append('f');
						else if (ccCharacter < 32)
						{
							charFormat = 'g';
							sb.Append('e');
							sb.Append((char) (ccCharacter + 64));
						}
						else
						{
							charFormat = 'h';
							sb.Append('d');
							sb.Append((char) (ccCharacter - 32));
						}
					}
					break;
			}
		}
		return sb.ToString();
	}

	#endregion

	/// <summary>
	/// Used when AI validation is off: empty text fails, and every char must be accepted by
	/// IsAlphaNumeric or be a marker 202–205 or a selector 210–212; the loop stops at the first
	/// char that fails.
	/// </summary>
	internal static bool IsValidCharacters(string text)
	{
		bool ok = text != null && text.Length > 0;
		string tText = text;
		for (int i = 0; i < tText.Length; i++)
		{
			char c = tText[i];
			if (!IsAlphaNumeric(c) && c != 202 && c != 203 && c != 204 && c != 205 && c != 210 && c != 211 && c != 212 && c != 'g' && c != 'h' && c != 'i' && c != 'c' && c != 'd' && c != 'e' && c != 200 && c != 'f')
			{
				ok = false;
				break;
			}
		}
		return ok;
	}

	/// <summary>
	/// Accepts digits, ASCII letters, 'È' (200), space and a fixed set of punctuation; of printable
	/// ASCII, '$', '@', '[', '\', ']', '^', '`', '{', '|', '}' and '~' are refused.
	/// </summary>
	private static bool IsAlphaNumeric(char c)
	{
		return ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == 200 || c == '#' || c == '!' || c == '"' || c == '%' || c == '&' || c == '\x27' || c == '(' || c == ')' || c == '*' || c == '+' || c == ',' || c == '-' || c == '.' || c == '/' || c == ':' || c == ';' || c == '<' || c == '=' || c == '>' || c == '?' || c == '_' || c == ' ');
	}

	/// <summary>
	/// A level above 0 means a composite part is to be encoded with this symbol.
	/// </summary>
	public override bool IsExtended()
	{
		return this.EncodingLevel > 0;
	}

	/// <summary>
	/// Pattern check on the whole text first, then the checksum of the first 17 chars compared as
	/// text with the last char; each failure throws BarcodeException 30000 with a cached message
	/// followed by the data.
	/// </summary>
	internal static void ValidateSscc18(string text)
	{
		if (!MatchesPattern(text, StringTable.GetCachedString(-809506543)))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809512674) + text);

		if (ComputeEanChecksum(text.Substring(0, 17)).ToString() != text.Substring(text.Length - 1, 1))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809512487) + text);
	}

	/// <summary>
	/// Same two steps, with the checksum taken over the first 13 chars and compared with the last
	/// char.
	/// </summary>
	internal static void ValidateGtin14(string text)
	{
		if (!MatchesPattern(text, StringTable.GetCachedString(-809512863)))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809512846) + text);

		if (ComputeEanChecksum(text.Substring(0, 13)).ToString() != text.Substring(text.Length - 1, 1))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809512928) + text);
	}

	/// <summary>
	/// Empty text passes; only the upper bound and the cached character set are checked, one char
	/// at a time, and the first char outside the set is named in the message.
	/// </summary>
	internal static void ValidateBoundedText(int maxLength, string text, string tag)
	{
		if (text.Length > maxLength)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809512732) + tag + StringTable.GetCachedString(-809512716) + text);

		for (int i = 0; i < text.Length; i++)
		{
			if (!StringTable.GetCachedString(-809512757).Contains(text.Substring(i, 1)))
				throw new BarcodeException(30000, StringTable.GetCachedString(-809511070) + tag + StringTable.GetCachedString(-809511103) + text.Substring(i, 1));
		}
	}

	/// <summary>
	/// Same as ValidateBoundedText with a lower bound added, so a minimum of 1 rejects empty data.
	/// </summary>
	internal static void ValidateLengthRange(int minLength, int maxLength, string text, string tag)
	{
		if (text.Length < minLength || text.Length > maxLength)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809512732) + tag + StringTable.GetCachedString(-809512716) + text);

		for (int i = 0; i < text.Length; i++)
		{
			if (!StringTable.GetCachedString(-809512757).Contains(text.Substring(i, 1)))
				throw new BarcodeException(30000, StringTable.GetCachedString(-809511070) + tag + StringTable.GetCachedString(-809511103) + text.Substring(i, 1));
		}
	}

	/// <summary>
	/// The pattern is assembled from two cached pieces with the length written between them, so the
	/// decimal length becomes part of the pattern text, e.g. "6" for length 6.
	/// </summary>
	internal static void ValidateFixedLength(int length, string text, string tag)
	{
		if (!MatchesPattern(text, StringTable.GetCachedString(-809511089) + length.ToString() + StringTable.GetCachedString(-809511084)))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809512732) + tag + StringTable.GetCachedString(-809511103) + text);
	}

	/// <summary>
	/// Same construction with the minimum and maximum joined by a third cached piece.
	/// </summary>
	internal static void ValidateNumericLength(int minLength, int maxLength, string text, string tag)
	{
		if (!MatchesPattern(text, StringTable.GetCachedString(-809511089) + minLength.ToString() + StringTable.GetCachedString(-809511133) + maxLength.ToString() + StringTable.GetCachedString(-809511084)))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809512732) + tag + StringTable.GetCachedString(-809511103) + text);
	}

	/// <summary>
	/// Checks six chars as three two-char groups against cached patterns. extendedDay inserts an
	/// extra cached piece into the day pattern, and a last step rejects one cached day value when
	/// the month equals any of five cached values.
	/// </summary>
	internal static void ValidateDateYymmdd(string text, bool extendedDay)
	{
		if (text.Length != 6)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809511125) + text);

		if (!MatchesPattern(text.Substring(0, 2), StringTable.GetCachedString(-809511163)))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809511145) + text);

		string month = text.Substring(2, 2);
		if (!MatchesPattern(month, StringTable.GetCachedString(-809510919)))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809510959) + text);

		string dayPattern = StringTable.GetCachedString(-809510982);
		if (extendedDay)
			dayPattern += StringTable.GetCachedString(-809511010);
		dayPattern += StringTable.GetCachedString(-809511324);

		if (!MatchesPattern(text.Substring(4, 2), dayPattern))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809511309) + text);

		if (text.Substring(4, 2) == StringTable.GetCachedString(-809503746))
		{
			if (month == StringTable.GetCachedString(-809511338) || month == StringTable.GetCachedString(-809511331) || month == StringTable.GetCachedString(-809527906) || month == StringTable.GetCachedString(-809511388) || month == StringTable.GetCachedString(-809533308))
				throw new BarcodeException(30000, StringTable.GetCachedString(-809511309) + text);
		}
	}

	/// <summary>
	/// The first 13 chars need the pattern and a checksum over 12 compared with index 12; up to 17
	/// more chars go through ValidateBoundedText, so the longest accepted data is 30 chars.
	/// </summary>
	internal static void ValidateEan13Extended(string text)
	{
		if (text.Length < 13)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809511373) + text);

		if (!MatchesPattern(text.Substring(0, 13), StringTable.GetCachedString(-809527318)))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809511181) + text);

		if (ComputeEanChecksum(text.Substring(0, 12)).ToString() != text.Substring(12, 1))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809511254) + text);

		if (text.Length > 13)
			ValidateBoundedText(17, text.Substring(13), StringTable.GetCachedString(-809511561));
	}

	/// <summary>
	/// Same checks on the first 13 chars; the tail must pass ValidateNumericLength(1, 12), so the
	/// longest accepted data is 25 chars.
	/// </summary>
	internal static void ValidateUpcExtended(string text)
	{
		if (text.Length < 13)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809511622) + text);

		if (!MatchesPattern(text.Substring(0, 13), StringTable.GetCachedString(-809527318)))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809511442) + text);

		if (ComputeEanChecksum(text.Substring(0, 12)).ToString() != text.Substring(12, 1))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809511463) + text);

		if (text.Length > 13)
			ValidateNumericLength(1, 12, text.Substring(13), StringTable.GetCachedString(-809511526));
	}

	/// <summary>
	/// At least 4 chars, the whole text matching a cached pattern, and the first three chars equal
	/// to an entry of _NSINprefixes; the failing prefix is named in the message.
	/// </summary>
	internal static void ValidatePrefixFirstSet(string text)
	{
		if (text.Length < 4)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809511855) + text);

		if (!MatchesPattern(text, StringTable.GetCachedString(-809511917)))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809511710) + text);

		//validate first 3 digits
		string prefix = text.Substring(0, 3);
		for (int i = 0; i < _NSINprefixes.Length; i++)
		{
			if (_NSINprefixes[i] == prefix) return;
		}

		throw new BarcodeException(30000, StringTable.GetCachedString(-809511717) + prefix + StringTable.GetCachedString(-809511745) + text);
	}

	/// <summary>
	/// Same checks and prefix list as ValidatePrefixFirstSet, with its own messages for the first
	/// two failures.
	/// </summary>
	internal static void ValidatePrefixSecondSet(string text)
	{
		if (text.Length < 4)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809511786) + text);

		if (!MatchesPattern(text, StringTable.GetCachedString(-809511917)))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809555146) + text);

		//validate first 3 digits
		string prefix = text.Substring(0, 3);
		for (int i = 0; i < _NSINprefixes.Length; i++)
		{
			if (_NSINprefixes[i] == prefix) return;
		}

		throw new BarcodeException(30000, StringTable.GetCachedString(-809511717) + prefix + StringTable.GetCachedString(-809511745) + text);
	}

	/// <summary>
	/// Exactly 17 chars, a cached pattern, and a checksum over the first 16 compared with the last.
	/// </summary>
	internal static void ValidateCheckDigit17(string text)
	{
		if (text.Length != 17)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809554995) + text);

		if (!MatchesPattern(text, StringTable.GetCachedString(-809555049)))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809555360) + text);

		if (ComputeEanChecksum(text.Substring(0, 16)).ToString() != text.Substring(text.Length - 1, 1))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809555423) + text);
	}

	/// <summary>
	/// At least 7 chars. The length of the first regex match is cut from the front and the
	/// remainder must be 1–30 allowed chars, so text that is nothing but the match fails; no match
	/// throws.
	/// </summary>
	internal static void ValidateRegexPrefix(string text)
	{
		if (text.Length < 7)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809555216) + text);

		var regex = new Regex(StringTable.GetCachedString(-809555325));
		var match = regex.Match(text);

		if (match.Success)
		{
			var extText = text.Substring(match.Value.Length);
			//validate extension
			ValidateLengthRange(1, 30, extText, StringTable.GetCachedString(-809555316));
			return;
		}

		throw new BarcodeException(30000, StringTable.GetCachedString(-809555666) + text);
	}

	/// <summary>
	/// Exactly 13 chars, a cached pattern, and a checksum over 12 compared with the last; tag names
	/// the field in every message.
	/// </summary>
	internal static void ValidateEan13Check(string text, string tag)
	{
		if (text.Length != 13)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809512732) + tag + StringTable.GetCachedString(-809512716) + text);

		if (!MatchesPattern(text, StringTable.GetCachedString(-809527318)))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809512732) + tag + StringTable.GetCachedString(-809511103) + text);

		if (ComputeEanChecksum(text.Substring(0, 12)).ToString() != text.Substring(text.Length - 1, 1))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809555511) + tag + StringTable.GetCachedString(-809511103) + text);
	}

	/// <summary>
	/// The first three chars must be in _HazardousPrefixes and the rest 1–9 allowed chars; a 4-char
	/// text leaves exactly 1 char for the second check.
	/// </summary>
	internal static void ValidateCountryPrefix(string text)
	{
		if (text.Length < 4)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809555537) + text);

		var prefix = text.Substring(0, 3);
		var isPrefixFound = false;

		foreach (var t in _HazardousPrefixes)
		{
			if (t == prefix)
			{
				isPrefixFound = true;
				break;
			}
		}

		if (!isPrefixFound)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809555893) + prefix + StringTable.GetCachedString(-809511745) + text);

		ValidateLengthRange(1, 9, text.Substring(3), StringTable.GetCachedString(-809555928));
	}

	/// <summary>
	/// Exactly three chars that must equal an entry of _HazardousPrefixes.
	/// </summary>
	internal static void ValidateSupplementalPrefix(string text)
	{
		if (text.Length != 3)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809555721) + text);

		var prefix = text;
		var isPrefixFound = false;

		foreach (var t in _HazardousPrefixes)
		{
			if (t == prefix)
			{
				isPrefixFound = true;
				break;
			}
		}

		if (!isPrefixFound)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809555893) + prefix + StringTable.GetCachedString(-809511745) + text);
	}

	/// <summary>
	/// The prefix must be in the list, and then the whole text, prefix included, must pass
	/// ValidateNumericLength(3, 15).
	/// </summary>
	internal static void ValidateSupplementalNumeric(string text)
	{
		if (text.Length < 4)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809555747) + text);

		var prefix = text.Substring(0, 3);
		var isPrefixFound = false;

		foreach (var t in _HazardousPrefixes)
		{
			if (t == prefix)
			{
				isPrefixFound = true;
				break;
			}
		}

		if (!isPrefixFound)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809555893) + prefix + StringTable.GetCachedString(-809511745) + text);

		ValidateNumericLength(3, 15, text, StringTable.GetCachedString(-809555818));
	}

	/// <summary>
	/// 4 or 6 chars read as two-char groups; the first group uses one cached pattern, the second
	/// and, for 6 chars, the third another.
	/// </summary>
	internal static void ValidateYearMonth(string text)
	{
		if (text.Length != 4 && text.Length != 6)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809554054) + text);

		if (!MatchesPattern(text.Substring(0, 2), StringTable.GetCachedString(-809554092)))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809554123) + text);

		if (!MatchesPattern(text.Substring(2, 2), StringTable.GetCachedString(-809554154)))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809553974) + text);

		if (text.Length == 6 && !MatchesPattern(text.Substring(4, 2), StringTable.GetCachedString(-809554154)))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809554007) + text);
	}

	/// <summary>
	/// 10 chars: a 6-char date checked with extendedDay false, then a 4-char value through
	/// ValidateYearMonth.
	/// </summary>
	internal static void ValidateDateAndYearMonth(string text)
	{
		if (text.Length != 10)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809554040) + text);

		ValidateDateYymmdd(text.Substring(0, 6), false);

		ValidateYearMonth(text.Substring(6, 4));
	}

	/// <summary>
	/// 12 chars read as two 6-char dates, both with extendedDay false.
	/// </summary>
	internal static void ValidateDatePair(string text)
	{
		if (text.Length != 12)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809511125) + text);

		ValidateDateYymmdd(text.Substring(0, 6), false);

		ValidateDateYymmdd(text.Substring(6, 6), false);
	}

	/// <summary>
	/// Single pattern test on the whole data.
	/// </summary>
	internal static void ValidateSerialPattern(string text)
	{
		if (!MatchesPattern(text, StringTable.GetCachedString(-809554317)))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809554366) + text);
	}

	/// <summary>
	/// The first three chars must be in _HazardousPrefixes, then 1–27 allowed chars follow.
	/// </summary>
	internal static void ValidatePrefixedVariable(string text)
	{
		if (text.Length < 4)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809554385) + text);

		var prefix = text.Substring(0, 3);
		var isPrefixFound = false;

		foreach (var t in _HazardousPrefixes)
		{
			if (t == prefix)
			{
				isPrefixFound = true;
				break;
			}
		}

		if (!isPrefixFound)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809555893) + prefix + StringTable.GetCachedString(-809511745) + text);

		ValidateLengthRange(1, 27, text.Substring(3), StringTable.GetCachedString(-809554184));
	}

	/// <summary>
	/// At least 14 chars: the first 14 by pattern, a checksum over 13 compared with index 13, then
	/// an optional tail of 1–16 allowed chars.
	/// </summary>
	internal static void ValidateGtin14Extended(string text)
	{
		if (text.Length < 14)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809554252) + text);

		if (!MatchesPattern(text.Substring(0, 14), StringTable.GetCachedString(-809554567)))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809554615) + text);

		if (ComputeEanChecksum(text.Substring(0, 13)).ToString() != text.Substring(13, 1))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809554683) + text);

		if (text.Length > 14)
			ValidateLengthRange(1, 16, text.Substring(14), StringTable.GetCachedString(-809554473));
	}

	/// <summary>
	/// Same rules and regex as ValidateRegexPrefix, with its own messages.
	/// </summary>
	internal static void ValidateVariableRegex(string text)
	{
		if (text.Length < 7)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809554529) + text);

		var regex = new Regex(StringTable.GetCachedString(-809555325));
		var match = regex.Match(text);

		if (match.Success)
		{
			var extText = text.Substring(match.Value.Length);
			//validate extension
			ValidateLengthRange(1, 30, extText, StringTable.GetCachedString(-809554852));
			return;
		}

		throw new BarcodeException(30000, StringTable.GetCachedString(-809554704) + text);
	}

	/// <summary>
	/// Exactly 18 chars matching a cached pattern; the checksum covers the first 13 chars and is
	/// compared with the char at index 13.
	/// </summary>
	internal static void ValidateCheckDigit18(string text)
	{
		if (text.Length != 18)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809554811) + text);

		if (!MatchesPattern(text, StringTable.GetCachedString(-809506543)))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809557165) + text);

		if (ComputeEanChecksum(text.Substring(0, 13)).ToString() != text.Substring(13, 1))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809557232) + text);
	}

	/// <summary>
	/// Exactly 4 chars. The first is checked as a single char and the remaining 3 go to
	/// ValidateBoundedText with a limit of 3.
	/// </summary>
	internal static void ValidateIndicatorAndSerial(string text)
	{
		if (text.Length != 4)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809557065) + text);

		ValidateFixedLength(1, text.Substring(0, 1), StringTable.GetCachedString(-809557382));

		ValidateBoundedText(3, text.Substring(1), StringTable.GetCachedString(-809557450));
	}

	/// <summary>
	/// 12 chars: a 6-char date, then a 6-char value through the 6-char path of ValidateYearMonth.
	/// </summary>
	internal static void ValidateDateWithSixDigits(string text)
	{
		if (text.Length != 12)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809554040) + text);

		ValidateDateYymmdd(text.Substring(0, 6), false);

		ValidateYearMonth(text.Substring(6, 6));
	}

	/// <summary>
	/// Same rules and regex as ValidateRegexPrefix, with its own messages.
	/// </summary>
	internal static void ValidateVariableRegexAlt(string text)
	{
		if (text.Length < 7)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809557276) + text);

		var regex = new Regex(StringTable.GetCachedString(-809555325));
		var match = regex.Match(text);

		if (match.Success)
		{
			var extText = text.Substring(match.Value.Length);
			//validate extension
			ValidateLengthRange(1, 30, extText, StringTable.GetCachedString(-809557344));
			return;
		}

		throw new BarcodeException(30000, StringTable.GetCachedString(-809557652) + text);
	}

	/// <summary>
	/// Exactly 18 chars, a cached pattern, and a checksum over 17 compared with index 17.
	/// </summary>
	internal static void ValidateSsccCheck(string text)
	{
		if (text.Length != 18)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809557704) + text);

		if (!MatchesPattern(text, StringTable.GetCachedString(-809506543)))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809557511) + text);

		if (ComputeEanChecksum(text.Substring(0, 17)).ToString() != text.Substring(17, 1))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809557583) + text);
	}

	/// <summary>
	/// Length 5–30 comes first; ValidateLengthRange(1, text.Length, ...) then only adds the
	/// character-set test, and the first four chars must match the fixed-length pattern for 4.
	/// </summary>
	internal static void ValidateVariableLength5To30(string text)
	{
		if (text.Length < 5 || text.Length > 30)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809557889) + text);

		ValidateLengthRange(1, text.Length, text, StringTable.GetCachedString(-809558012));
		ValidateFixedLength(4, text.Substring(0, 4), StringTable.GetCachedString(-809557764));
	}

	/// <summary>
	/// At least 3 chars: the first two must be allowed chars, since the 1–2 bound holds for any
	/// two-char piece, and the rest must be 1–28 allowed chars.
	/// </summary>
	internal static void ValidateTwoPartText(string text)
	{
		if (text.Length < 3)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809557873) + text);

		ValidateLengthRange(1, 2, text.Substring(0, 2), StringTable.GetCachedString(-809556098));

		if (text.Length > 2)
			ValidateLengthRange(1, 28, text.Substring(2), StringTable.GetCachedString(-809556133));
	}

	/// <summary>
	/// Same rules and regex as ValidateRegexPrefix, with its own messages.
	/// </summary>
	internal static void ValidateRegexSuffix(string text)
	{
		if (text.Length < 7)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809556171) + text);

		var regex = new Regex(StringTable.GetCachedString(-809555325));
		var match = regex.Match(text);

		if (match.Success)
		{
			var extText = text.Substring(match.Value.Length);
			//validate extension
			ValidateLengthRange(1, 30, extText, StringTable.GetCachedString(-809555990));
			return;
		}

		throw new BarcodeException(30000, StringTable.GetCachedString(-809556060) + text);
	}

	/// <summary>
	/// Exactly 18 chars matching the same cached pattern as ValidateSscc18, with no checksum.
	/// </summary>
	internal static void ValidateCharset18(string text)
	{
		if (text.Length != 18)
			throw new BarcodeException(30000, StringTable.GetCachedString(-809556375) + text);

		if (!MatchesPattern(text, StringTable.GetCachedString(-809506543)))
			throw new BarcodeException(30000, StringTable.GetCachedString(-809556461) + text);
	}

	/// <summary>
	/// Checks each AI field: removes markers and selectors, rebuilds "(AI)data" text with
	/// ToHumanReadable, splits it at '(' and sends each field to the check chosen by its AI. An AI
	/// with no branch throws 30000 naming it.
	/// </summary>
	internal static void ValidateApplicationIdentifiers(string text)
	{
		//remove marker and code set chars before splitting into AIs
		string cleaned = text.Replace(((char)202).ToString(), string.Empty)
			.Replace(((char)203).ToString(), string.Empty)
			.Replace(((char)204).ToString(), string.Empty)
			.Replace(((char)205).ToString(), string.Empty)
			.Replace(((char)210).ToString(), string.Empty)
			.Replace(((char)211).ToString(), string.Empty)
			.Replace(((char)212).ToString(), string.Empty);

		// ToHumanReadable needs the table to find field ends, so text whose AIs it cannot read
		// leaves a segment without ')' and the Substring below throws ArgumentOutOfRangeException
		// instead of a BarcodeException; empty text fails at readable[0].
		string readable = ToHumanReadable(cleaned);

		int start = 0;
		if (readable[0] == '(')
			start = 1;

		// Skipping a leading '(' keeps the first segment from being empty; each segment then reads
		// "AI)data", and a '(' inside data also splits there.
		string[] segments = readable.Substring(start).Split('(');

		for (int i = 0; i < segments.Length; i++)
		{
			int close = segments[i].IndexOf(')');
			string ai = segments[i].Substring(0, close);
			string data = segments[i].Substring(close + 1);
			// int.Parse of the AI feeds the range branches, while string comparisons with cached
			// values decide the others; the chain is checked in order and the first match wins.
			int aiNumber = int.Parse(ai);
			// Cached opening string, joined with the AI and a cached label to form the tag shown
			// in error messages.
			string open = StringTable.GetCachedString(-809512682);

			// The three 6-char range branches overlap (3530–3559 lies in 3500–3579 and 3620–3669
			// in 3600–3669), so for those AIs the earlier branch supplies the tag; all three call
			// ValidateFixedLength(6, ...) and differ only in the label.
			if (ai == StringTable.GetCachedString(-809526981))
				ValidateSscc18(data);
			else if (ai == StringTable.GetCachedString(-809525689) || ai == StringTable.GetCachedString(-809511338))
				ValidateGtin14(data);
			else if (ai == StringTable.GetCachedString(-809519725))
				ValidateBoundedText(20, data, open + ai + StringTable.GetCachedString(-809556301));
			else if (ai == StringTable.GetCachedString(-809533308) || ai == StringTable.GetCachedString(-809556337) || ai == StringTable.GetCachedString(-809522958) || ai == StringTable.GetCachedString(-809503768) || ai == StringTable.GetCachedString(-809556330) || ai == StringTable.GetCachedString(-809533293))
				ValidateDateYymmdd(data, true);
			else if (ai == StringTable.GetCachedString(-809556323))
				ValidateFixedLength(2, data, open + ai + StringTable.GetCachedString(-809556636));
			else if (ai == StringTable.GetCachedString(-809531531))
				ValidateBoundedText(20, data, open + ai + StringTable.GetCachedString(-809556612));
			else if (ai == StringTable.GetCachedString(-809556650))
				ValidateBoundedText(28, data, open + ai + StringTable.GetCachedString(-809556644));
			else if (ai == StringTable.GetCachedString(-809556511))
				ValidateBoundedText(30, data, open + ai + StringTable.GetCachedString(-809556497));
			else if (ai == StringTable.GetCachedString(-809556560))
				ValidateBoundedText(30, data, open + ai + StringTable.GetCachedString(-809556546));
			else if (ai == StringTable.GetCachedString(-809510368))
				ValidateNumericLength(1, 6, data, open + ai + StringTable.GetCachedString(-809556583));
			else if (ai == StringTable.GetCachedString(-809556926))
				ValidateBoundedText(20, data, open + ai + StringTable.GetCachedString(-809556920));
			else if (ai == StringTable.GetCachedString(-809509484))
				ValidateBoundedText(30, data, open + ai + StringTable.GetCachedString(-809556947));
			else if (ai == StringTable.GetCachedString(-809556979))
				ValidateBoundedText(30, data, open + ai + StringTable.GetCachedString(-809556965));
			else if (ai == StringTable.GetCachedString(-809556744))
				ValidateEan13Extended(data);
			else if (ai == StringTable.GetCachedString(-809503840))
				ValidateBoundedText(20, data, open + ai + StringTable.GetCachedString(-809556794));
			else if (ai == StringTable.GetCachedString(-809503826))
				ValidateUpcExtended(data);
			else if (ai == StringTable.GetCachedString(-809503753))
				ValidateNumericLength(1, 8, data, open + ai + StringTable.GetCachedString(-809556826));
			else if (aiNumber >= 3100 && aiNumber <= 3169 || aiNumber >= 3200 && aiNumber <= 3299 || aiNumber >= 3500 && aiNumber <= 3579 || aiNumber >= 3600 && aiNumber <= 3669)
				ValidateFixedLength(6, data, open + ai + StringTable.GetCachedString(-809556801));
			else if (aiNumber >= 3300 && aiNumber <= 3369 || aiNumber >= 3400 && aiNumber <= 3499 || aiNumber >= 3530 && aiNumber <= 3559 || aiNumber >= 3620 && aiNumber <= 3699)
				ValidateFixedLength(6, data, open + ai + StringTable.GetCachedString(-809556847));
			else if (aiNumber >= 3370 && aiNumber <= 3379)
				ValidateFixedLength(6, data, open + ai + StringTable.GetCachedString(-809551000));
			else if (ai == StringTable.GetCachedString(-809551027))
				ValidateNumericLength(1, 8, data, open + ai + StringTable.GetCachedString(-809551020));
			else if (aiNumber >= 3900 && aiNumber <= 3909)
				ValidateNumericLength(1, 15, data, open + ai + StringTable.GetCachedString(-809551086));
			else if (aiNumber >= 3910 && aiNumber <= 3919)
				ValidatePrefixFirstSet(data);
			else if (aiNumber >= 3920 && aiNumber <= 3929)
				ValidateNumericLength(1, 15, data, open + ai + StringTable.GetCachedString(-809550853));
			else if (aiNumber >= 3930 && aiNumber <= 3939)
				ValidatePrefixSecondSet(data);
			else if (aiNumber >= 3940 && aiNumber <= 3949)
				ValidateFixedLength(4, data, StringTable.GetCachedString(-809550926));
			else if (aiNumber >= 3950 && aiNumber <= 3959)
				ValidateFixedLength(4, data, StringTable.GetCachedString(-809550956));
			else if (ai == StringTable.GetCachedString(-809510552))
				ValidateLengthRange(1, 30, data, open + ai + StringTable.GetCachedString(-809551312));
			else if (ai == StringTable.GetCachedString(-809551107))
				ValidateRegexPrefix(data);
			else if (ai == StringTable.GetCachedString(-809551157))
				ValidateCheckDigit17(data);
			else if (ai == StringTable.GetCachedString(-809551151))
				ValidateLengthRange(1, 30, data, open + ai + StringTable.GetCachedString(-809551137));
			else if (ai == StringTable.GetCachedString(-809510576))
				ValidateEan13Check(data, StringTable.GetCachedString(-809551182));
			else if (ai == StringTable.GetCachedString(-809551520))
				ValidateEan13Check(data, StringTable.GetCachedString(-809551506));
			else if (ai == StringTable.GetCachedString(-809551524))
				ValidateEan13Check(data, StringTable.GetCachedString(-809551574));
			else if (ai == StringTable.GetCachedString(-809551594))
				ValidateEan13Check(data, StringTable.GetCachedString(-809551588));
			else if (ai == StringTable.GetCachedString(-809510562))
				ValidateEan13Check(data, StringTable.GetCachedString(-809551453));
			else if (ai == StringTable.GetCachedString(-809551770))
				ValidateEan13Check(data, StringTable.GetCachedString(-809551764));
			else if (ai == StringTable.GetCachedString(-809551840))
				ValidateEan13Check(data, StringTable.GetCachedString(-809551826));
			else if (ai == StringTable.GetCachedString(-809510620))
				ValidateEan13Check(data, StringTable.GetCachedString(-809551842));
			else if (ai == StringTable.GetCachedString(-809551675))
				ValidateLengthRange(1, 20, data, open + ai + StringTable.GetCachedString(-809551661));
			else if (ai == StringTable.GetCachedString(-809551719))
				ValidateCountryPrefix(data);
			else if (ai == StringTable.GetCachedString(-809510600) || ai == StringTable.GetCachedString(-809549977) || ai == StringTable.GetCachedString(-809549971) || ai == StringTable.GetCachedString(-809510650))
				ValidateSupplementalPrefix(data);
			else if (ai == StringTable.GetCachedString(-809549957))
				ValidateSupplementalNumeric(data);
			else if (ai == StringTable.GetCachedString(-809550015))
				ValidateLengthRange(1, 3, data, open + ai + StringTable.GetCachedString(-809550001));
			else if (ai == StringTable.GetCachedString(-809550069))
				ValidateLengthRange(1, 35, data, open + ai + StringTable.GetCachedString(-809550064));
			else if (ai == StringTable.GetCachedString(-809549826))
				ValidateLengthRange(1, 35, data, open + ai + StringTable.GetCachedString(-809549877));
			else if (ai == StringTable.GetCachedString(-809549903))
				ValidateLengthRange(1, 70, data, open + ai + StringTable.GetCachedString(-809549890));
			else if (ai == StringTable.GetCachedString(-809550230))
				ValidateLengthRange(1, 70, data, open + ai + StringTable.GetCachedString(-809550217));
			else if (ai == StringTable.GetCachedString(-809550301))
				ValidateLengthRange(1, 70, data, open + ai + StringTable.GetCachedString(-809550296));
			else if (ai == StringTable.GetCachedString(-809550324))
				ValidateLengthRange(1, 70, data, open + ai + StringTable.GetCachedString(-809550311));
			else if (ai == StringTable.GetCachedString(-809550141))
				ValidateLengthRange(1, 70, data, open + ai + StringTable.GetCachedString(-809550136));
			else if (ai == StringTable.GetCachedString(-809550164))
				ValidateBoundedText(2, data, open + ai + StringTable.GetCachedString(-809550151));
			else if (ai == StringTable.GetCachedString(-809550489))
				ValidateLengthRange(1, 30, data, open + ai + StringTable.GetCachedString(-809550484));
			else if (ai == StringTable.GetCachedString(-809550498))
				ValidateLengthRange(1, 35, data, open + ai + StringTable.GetCachedString(-809550549));
			else if (ai == StringTable.GetCachedString(-809550588))
				ValidateLengthRange(1, 35, data, open + ai + StringTable.GetCachedString(-809550575));
			else if (ai == StringTable.GetCachedString(-809550350))
				ValidateLengthRange(1, 70, data, open + ai + StringTable.GetCachedString(-809550337));
			else if (ai == StringTable.GetCachedString(-809550370))
				ValidateLengthRange(1, 70, data, open + ai + StringTable.GetCachedString(-809550421));
			else if (ai == StringTable.GetCachedString(-809550454))
				ValidateLengthRange(1, 70, data, open + ai + StringTable.GetCachedString(-809550441));
			else if (ai == StringTable.GetCachedString(-809550738))
				ValidateLengthRange(1, 70, data, open + ai + StringTable.GetCachedString(-809550725));
			else if (ai == StringTable.GetCachedString(-809550768))
				ValidateLengthRange(1, 70, data, open + ai + StringTable.GetCachedString(-809550755));
			else if (ai == StringTable.GetCachedString(-809550796))
				ValidateBoundedText(2, data, open + ai + StringTable.GetCachedString(-809550847));
			else if (ai == StringTable.GetCachedString(-809550622))
				ValidateLengthRange(1, 20, data, open + ai + StringTable.GetCachedString(-809550609));
			else if (ai == StringTable.GetCachedString(-809550647))
				ValidateLengthRange(1, 30, data, open + ai + StringTable.GetCachedString(-809550634));
			else if (ai == StringTable.GetCachedString(-809550661))
				ValidateLengthRange(1, 35, data, open + ai + StringTable.GetCachedString(-809550720));
			else if (ai == StringTable.GetCachedString(-809553049))
				ValidateFixedLength(1, data, open + ai + StringTable.GetCachedString(-809553044));
			else if (ai == StringTable.GetCachedString(-809553073))
				ValidateFixedLength(1, data, open + ai + StringTable.GetCachedString(-809553068));
			else if (ai == StringTable.GetCachedString(-809553100))
				ValidateFixedLength(1, data, open + ai + StringTable.GetCachedString(-809553151));
			else if (ai == StringTable.GetCachedString(-809552927))
				ValidateFixedLength(10, data, open + ai + StringTable.GetCachedString(-809552914));
			else if (ai == StringTable.GetCachedString(-809552944))
				ValidateFixedLength(10, data, open + ai + StringTable.GetCachedString(-809552931));
			else if (ai == StringTable.GetCachedString(-809553024))
				ValidateFixedLength(6, data, open + ai + StringTable.GetCachedString(-809553011));
			else if (ai == StringTable.GetCachedString(-809553312))
				ValidateFixedLength(13, data, open + ai + StringTable.GetCachedString(-809553299));
			else if (ai == StringTable.GetCachedString(-809553331))
				ValidateLengthRange(1, 30, data, open + ai + StringTable.GetCachedString(-809553318));
			else if (ai == StringTable.GetCachedString(-809553396))
				ValidateDateAndYearMonth(data);
			else if (ai == StringTable.GetCachedString(-809553383))
				ValidateNumericLength(1, 4, data, open + ai + StringTable.GetCachedString(-809553178));
			else if (ai == StringTable.GetCachedString(-809553153))
				ValidateLengthRange(1, 12, data, open + ai + StringTable.GetCachedString(-809553212));
			else if (ai == StringTable.GetCachedString(-809553191))
				ValidateDateYymmdd(data, false);
			else if (ai == StringTable.GetCachedString(-809553242))
				ValidateDatePair(data);
			else if (ai == StringTable.GetCachedString(-809553229))
				ValidateLengthRange(1, 3, data, open + ai + StringTable.GetCachedString(-809553224));
			else if (ai == StringTable.GetCachedString(-809553565))
				ValidateLengthRange(1, 10, data, open + ai + StringTable.GetCachedString(-809553560));
			else if (ai == StringTable.GetCachedString(-809553594))
				ValidateSerialPattern(data);
			else if (aiNumber >= 7020 && aiNumber <= 7022)
			{
				// 7020, 7021 and 7022 share the 1–20 check and differ only in the cached label
				// appended to the tag.
				string kind = StringTable.GetCachedString(-809553581);
				if (aiNumber == 7021)
					kind = StringTable.GetCachedString(-809553624);
				if (aiNumber == 7022)
					kind = StringTable.GetCachedString(-809553664);
				ValidateLengthRange(1, 20, data, open + ai + StringTable.GetCachedString(-809553638) + kind);
			}
			else if (aiNumber == 7023)
				ValidateVariableLength5To30(data);
			else if (aiNumber >= 7030 && aiNumber <= 7039)
				ValidatePrefixedVariable(data);
			else if (aiNumber >= 710 && aiNumber <= 715)
				ValidateLengthRange(1, 20, data, open + ai + StringTable.GetCachedString(-809553439));
			else if (ai == StringTable.GetCachedString(-809553447))
				ValidateIndicatorAndSerial(data);
			else if (ai == StringTable.GetCachedString(-809553498))
				ValidateFixedLength(14, data, StringTable.GetCachedString(-809553485));
			else if (ai == StringTable.GetCachedString(-809553804))
				ValidateLengthRange(1, 20, data, open + ai + StringTable.GetCachedString(-809553855));
			else if (ai == StringTable.GetCachedString(-809553876))
				ValidateGtin14Extended(data);
			else if (ai == StringTable.GetCachedString(-809531524))
				ValidateVariableRegex(data);
			else if (ai == StringTable.GetCachedString(-809553863))
				ValidateFixedLength(6, data, StringTable.GetCachedString(-809553914));
			else if (ai == StringTable.GetCachedString(-809553690))
				ValidateCheckDigit18(data);
			else if (ai == StringTable.GetCachedString(-809553677))
				ValidateLengthRange(1, 34, data, open + ai + StringTable.GetCachedString(-809553672));
			else if (ai == StringTable.GetCachedString(-809553745))
				ValidateDateWithSixDigits(data);
			else if (ai == StringTable.GetCachedString(-809553740))
				ValidateVariableRegexAlt(data);
			else if (ai == StringTable.GetCachedString(-809553791))
				ValidateNumericLength(1, 12, data, open + ai + StringTable.GetCachedString(-809553778));
			else if (ai == StringTable.GetCachedString(-809552004))
				ValidateLengthRange(1, 20, data, open + ai + StringTable.GetCachedString(-809552055));
			else if (ai == StringTable.GetCachedString(-809552096))
				ValidateLengthRange(1, 30, data, open + ai + StringTable.GetCachedString(-809552083));
			else if (ai == StringTable.GetCachedString(-809552109) || ai == StringTable.GetCachedString(-809552104))
				ValidateSsccCheck(data);
			else if (ai == StringTable.GetCachedString(-809551899))
				ValidateNumericLength(1, 10, data, open + ai + StringTable.GetCachedString(-809551886));
			else if (ai == StringTable.GetCachedString(-809551966))
				ValidateLengthRange(1, 25, data, open + ai + StringTable.GetCachedString(-809551953));
			else if (ai == StringTable.GetCachedString(-809551983))
				ValidateLengthRange(1, 70, data, open + ai + StringTable.GetCachedString(-809551970));
			else if (ai == StringTable.GetCachedString(-809552294))
				ValidateFixedLength(4, data, open + ai + StringTable.GetCachedString(-809552345));
			else if (ai == StringTable.GetCachedString(-809552380))
				ValidateLengthRange(1, 70, data, open + ai + StringTable.GetCachedString(-809552367));
			else if (ai == StringTable.GetCachedString(-809533286))
				ValidateLengthRange(1, 30, data, open + ai + StringTable.GetCachedString(-809552142));
			else if (aiNumber >= 91 && aiNumber <= 99)
				ValidateLengthRange(1, 30, data, open + ai + StringTable.GetCachedString(-809552211));
			else if (ai == StringTable.GetCachedString(-809552240))
				ValidateLengthRange(1, 70, data, open + ai + StringTable.GetCachedString(-809552227));
			else if (aiNumber >= 7230 && aiNumber <= 7239)
				ValidateTwoPartText(data);
			else if (ai == StringTable.GetCachedString(-809552601))
				ValidateLengthRange(1, 20, data, open + ai + StringTable.GetCachedString(-809552596));
			else if (ai == StringTable.GetCachedString(-809552640))
				ValidateLengthRange(1, 50, data, open + ai + StringTable.GetCachedString(-809552627));
			else if (ai == StringTable.GetCachedString(-809552391))
				ValidateCharset18(data);
			else
				throw new BarcodeException(30000, StringTable.GetCachedString(-809552442) + ai);
		}
	}
}
