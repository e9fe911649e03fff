/*
 * Classifies characters by how they join their neighbours in cursive scripts, and maps a character
 * plus its position in a joined run to a presentation form. The two lookups are independent.
 * GetCharClass works only from code point ranges and a character category, and MapPresentationForm
 * works only from a table. Working out a position from the classes is therefore up to the caller.
 * The table is shared by all callers and is filled once by the static constructor before any
 * member runs. No shown code writes to it afterwards, and characters with no entry pass through
 * unchanged.
 */
using System.Collections.Generic;

internal abstract class ArabicShaper
{
	/// <summary>
	/// Keyed by the character code in the low 16 bits and the integer value of a
	/// PresentationPosition from bit 16 upward, so one letter can hold at most one form per
	/// position value. The values are the presentation-form characters to substitute.
	/// </summary>
	private static Dictionary<int, char> PresentationForms;

	/// <summary>
	/// Returns the joining class of one UTF-16 code unit. It tests explicit code point ranges in
	/// ascending order and returns at the first hit. The ranges never overlap, so their order only
	/// matters relative to the category fallback at the end. Because the argument is a single char,
	/// code points above U+FFFF can never match a range.
	/// </summary>
	public static CharClass GetCharClass(char c)
	{
		// Any character matched by an explicit test, such as these, keeps the listed class even
		// when its category is a mark or format character. This works because the category
		// fallback runs only after every range has missed.
		if ((c >= '\u0600' && c <= '\u0605') || c == '\u0608' || c == '\u060B')
		{
			return CharClass.NonJoining;
		}
		// U+0620 and U+0621 sit next to each other but get different classes, so each needs its
		// own test instead of one shared range.
		if (c == '\u0620')
		{
			return CharClass.DualJoining;
		}
		if (c == '\u0621')
		{
			return CharClass.NonJoining;
		}
		// These right-joining letters have only two entries each in the static constructor's
		// table, one for position value 2 and one for position value 3.
		if (c >= '\u0622' && c <= '\u0625')
		{
			return CharClass.RightJoining;
		}
		if (c == '\u0626')
		{
			return CharClass.DualJoining;
		}
		if (c == '\u0627')
		{
			return CharClass.RightJoining;
		}
		if (c == '\u0628')
		{
			return CharClass.DualJoining;
		}
		if (c == '\u0629')
		{
			return CharClass.RightJoining;
		}
		if (c >= '\u062A' && c <= '\u062E')
		{
			return CharClass.DualJoining;
		}
		if (c >= '\u062F' && c <= '\u0632')
		{
			return CharClass.RightJoining;
		}
		if (c >= '\u0633' && c <= '\u063F')
		{
			return CharClass.DualJoining;
		}
		// U+0640, the Arabic tatweel, is JoinCausing: in Unicode joining terms it makes neighbours
		// on both sides connect to it without being a letter itself.
		if (c == '\u0640')
		{
			return CharClass.JoinCausing;
		}
		if (c >= '\u0641' && c <= '\u0647')
		{
			return CharClass.DualJoining;
		}
		if (c == '\u0648')
		{
			return CharClass.RightJoining;
		}
		// One test can cover two distant ranges because they share a class. The code points
		// between U+064A and U+066E match no test at all and reach the category fallback.
		if ((c >= '\u0649' && c <= '\u064A') || (c >= '\u066E' && c <= '\u066F'))
		{
			return CharClass.DualJoining;
		}
		if (c >= '\u0671' && c <= '\u0673')
		{
			return CharClass.RightJoining;
		}
		if (c == '\u0674')
		{
			return CharClass.NonJoining;
		}
		if (c >= '\u0675' && c <= '\u0677')
		{
			return CharClass.RightJoining;
		}
		if (c >= '\u0678' && c <= '\u0687')
		{
			return CharClass.DualJoining;
		}
		if (c >= '\u0688' && c <= '\u0699')
		{
			return CharClass.RightJoining;
		}
		if (c >= '\u069A' && c <= '\u06BF')
		{
			return CharClass.DualJoining;
		}
		if (c == '\u06C0')
		{
			return CharClass.RightJoining;
		}
		if (c >= '\u06C1' && c <= '\u06C2')
		{
			return CharClass.DualJoining;
		}
		if (c >= '\u06C3' && c <= '\u06CB')
		{
			return CharClass.RightJoining;
		}
		if (c == '\u06CC')
		{
			return CharClass.DualJoining;
		}
		if (c == '\u06CD')
		{
			return CharClass.RightJoining;
		}
		if (c == '\u06CE')
		{
			return CharClass.DualJoining;
		}
		if (c == '\u06CF')
		{
			return CharClass.RightJoining;
		}
		if (c >= '\u06D0' && c <= '\u06D1')
		{
			return CharClass.DualJoining;
		}
		if ((c >= '\u06D2' && c <= '\u06D3') || c == '\u06D5')
		{
			return CharClass.RightJoining;
		}
		if (c == '\u06DD')
		{
			return CharClass.NonJoining;
		}
		if (c >= '\u06EE' && c <= '\u06EF')
		{
			return CharClass.RightJoining;
		}
		if ((c >= '\u06FA' && c <= '\u06FC') || c == '\u06FF')
		{
			return CharClass.DualJoining;
		}
		// U+0711 is skipped between this test and the next, so it reaches the category fallback
		// instead of getting an explicit class.
		if (c == '\u0710')
		{
			return CharClass.RightJoining;
		}
		if (c >= '\u0712' && c <= '\u0714')
		{
			return CharClass.DualJoining;
		}
		if (c >= '\u0715' && c <= '\u0719')
		{
			return CharClass.RightJoining;
		}
		if (c >= '\u071A' && c <= '\u071D')
		{
			return CharClass.DualJoining;
		}
		if (c == '\u071E')
		{
			return CharClass.RightJoining;
		}
		if (c >= '\u071F' && c <= '\u0727')
		{
			return CharClass.DualJoining;
		}
		if (c == '\u0728')
		{
			return CharClass.RightJoining;
		}
		if (c == '\u0729')
		{
			return CharClass.DualJoining;
		}
		if (c == '\u072A')
		{
			return CharClass.RightJoining;
		}
		if (c == '\u072B')
		{
			return CharClass.DualJoining;
		}
		if (c == '\u072C')
		{
			return CharClass.RightJoining;
		}
		if (c >= '\u072D' && c <= '\u072E')
		{
			return CharClass.DualJoining;
		}
		if (c == '\u072F' || c == '\u074D')
		{
			return CharClass.RightJoining;
		}
		if (c >= '\u074E' && c <= '\u0758')
		{
			return CharClass.DualJoining;
		}
		if (c >= '\u0759' && c <= '\u075B')
		{
			return CharClass.RightJoining;
		}
		if (c >= '\u075C' && c <= '\u076A')
		{
			return CharClass.DualJoining;
		}
		if (c >= '\u076B' && c <= '\u076C')
		{
			return CharClass.RightJoining;
		}
		if (c >= '\u076D' && c <= '\u0770')
		{
			return CharClass.DualJoining;
		}
		if (c == '\u0771')
		{
			return CharClass.RightJoining;
		}
		if (c == '\u0772')
		{
			return CharClass.DualJoining;
		}
		if (c >= '\u0773' && c <= '\u0774')
		{
			return CharClass.RightJoining;
		}
		if (c >= '\u0775' && c <= '\u0777')
		{
			return CharClass.DualJoining;
		}
		if (c >= '\u0778' && c <= '\u0779')
		{
			return CharClass.RightJoining;
		}
		// Like the test at U+0649, this pairs two distant ranges with the same class. The second
		// range, U+07CA to U+07EA, lies in the N'Ko block.
		if ((c >= '\u077A' && c <= '\u077F') || (c >= '\u07CA' && c <= '\u07EA'))
		{
			return CharClass.DualJoining;
		}
		// This is one of four JoinCausing code points in the method; the other three are U+0640,
		// U+180A and U+200D.
		if (c == '\u07FA')
		{
			return CharClass.JoinCausing;
		}
		if (c == '\u0840')
		{
			return CharClass.RightJoining;
		}
		if (c >= '\u0841' && c <= '\u0845')
		{
			return CharClass.DualJoining;
		}
		if (c == '\u0846')
		{
			return CharClass.RightJoining;
		}
		if (c >= '\u0847' && c <= '\u0848')
		{
			return CharClass.DualJoining;
		}
		if (c == '\u0849')
		{
			return CharClass.RightJoining;
		}
		if (c >= '\u084A' && c <= '\u084E')
		{
			return CharClass.DualJoining;
		}
		if (c == '\u084F')
		{
			return CharClass.RightJoining;
		}
		if (c >= '\u0850' && c <= '\u0853')
		{
			return CharClass.DualJoining;
		}
		if (c == '\u0854')
		{
			return CharClass.RightJoining;
		}
		if (c == '\u0855')
		{
			return CharClass.DualJoining;
		}
		if (c >= '\u0856' && c <= '\u0858')
		{
			return CharClass.NonJoining;
		}
		if (c >= '\u08A0' && c <= '\u08A9')
		{
			return CharClass.DualJoining;
		}
		if (c >= '\u08AA' && c <= '\u08AC')
		{
			return CharClass.RightJoining;
		}
		if (c == '\u08AD')
		{
			return CharClass.NonJoining;
		}
		if (c == '\u08AE')
		{
			return CharClass.RightJoining;
		}
		if (c >= '\u08AF' && c <= '\u08B0')
		{
			return CharClass.DualJoining;
		}
		if (c >= '\u08B1' && c <= '\u08B2')
		{
			return CharClass.RightJoining;
		}
		// Mongolian code points U+1806, U+1807, U+180A and U+180E each get a separate test. U+1808
		// to U+1809 and U+180B to U+180D fall through to the category fallback.
		if (c == '\u1806')
		{
			return CharClass.NonJoining;
		}
		if (c == '\u1807')
		{
			return CharClass.DualJoining;
		}
		if (c == '\u180A')
		{
			return CharClass.JoinCausing;
		}
		if (c == '\u180E')
		{
			return CharClass.NonJoining;
		}
		if (c >= '\u1820' && c <= '\u1877')
		{
			return CharClass.DualJoining;
		}
		if (c >= '\u1880' && c <= '\u1886')
		{
			return CharClass.NonJoining;
		}
		if ((c >= '\u1887' && c <= '\u18A8') || c == '\u18AA')
		{
			return CharClass.DualJoining;
		}
		// U+200C (zero width non-joiner) and U+200D (zero width joiner) get opposite classes, so
		// placing one between two letters breaks or forces their connection. Both are listed
		// before the fallback, so neither is treated as a transparent format character.
		if (c == '\u200C')
		{
			return CharClass.NonJoining;
		}
		if (c == '\u200D')
		{
			return CharClass.JoinCausing;
		}
		// U+2066 to U+2069 are given NonJoining explicitly rather than being left to the category
		// test.
		if (c >= '\u2066' && c <= '\u2069')
		{
			return CharClass.NonJoining;
		}
		if (c >= '\uA840' && c <= '\uA871')
		{
			return CharClass.DualJoining;
		}
		// U+A872 is the only character in the method classed as LeftJoining.
		if (c == '\uA872')
		{
			return CharClass.LeftJoining;
		}
		if (c == '\uA873')
		{
			return CharClass.NonJoining;
		}
		// Reached only when no explicit range matched. Marks and format characters become
		// Transparent, which in Unicode joining terms means they are skipped when deciding how the
		// characters around them join.
		CharCategory category = CodeTables.GetPattern(c);
		if (category == CharCategory.NonSpacingMark || category == CharCategory.EnclosingMark || category == CharCategory.Format)
		{
			return CharClass.Transparent;
		}
		// NonJoining is the default, so a character outside every listed range only ever gets
		// Transparent or NonJoining.
		return CharClass.NonJoining;
	}

	/// <summary>
	/// Returns c itself when the table has no entry, so callers can pass every character through
	/// without first checking whether it has contextual forms.
	/// </summary>
	public static char MapPresentationForm(char c, PresentationPosition position)
	{
		int key = c | (int)position << 16;
		if (ArabicShaper.PresentationForms.ContainsKey(key))
		{
			return ArabicShaper.PresentationForms[key];
		}
		return c;
	}

	/// <summary>
	/// Runs once, before the first access to any static member, and builds every key in the same
	/// way as MapPresentationForm.
	/// </summary>
	static ArabicShaper()
	{
		ArabicShaper.PresentationForms = new Dictionary<int, char>();
		// Every key in this table uses a position value from 0 to 3. For example, 198257 is 3 <<
		// 16 (196608) plus 1649 (U+0671), and 132721 is 2 << 16 (131072) plus the same code.
		ArabicShaper.PresentationForms[198257] = 'ﭐ';
		ArabicShaper.PresentationForms[132721] = 'ﭑ';
		ArabicShaper.PresentationForms[198267] = 'ﭒ';
		ArabicShaper.PresentationForms[132731] = 'ﭓ';
		ArabicShaper.PresentationForms[1659] = 'ﭔ';
		ArabicShaper.PresentationForms[67195] = 'ﭕ';
		ArabicShaper.PresentationForms[198270] = 'ﭖ';
		ArabicShaper.PresentationForms[132734] = 'ﭗ';
		ArabicShaper.PresentationForms[1662] = 'ﭘ';
		ArabicShaper.PresentationForms[67198] = 'ﭙ';
		ArabicShaper.PresentationForms[198272] = 'ﭚ';
		ArabicShaper.PresentationForms[132736] = 'ﭛ';
		ArabicShaper.PresentationForms[1664] = 'ﭜ';
		ArabicShaper.PresentationForms[67200] = 'ﭝ';
		ArabicShaper.PresentationForms[198266] = 'ﭞ';
		ArabicShaper.PresentationForms[132730] = 'ﭟ';
		ArabicShaper.PresentationForms[1658] = 'ﭠ';
		ArabicShaper.PresentationForms[67194] = 'ﭡ';
		ArabicShaper.PresentationForms[198271] = 'ﭢ';
		ArabicShaper.PresentationForms[132735] = 'ﭣ';
		ArabicShaper.PresentationForms[1663] = 'ﭤ';
		ArabicShaper.PresentationForms[67199] = 'ﭥ';
		ArabicShaper.PresentationForms[198265] = 'ﭦ';
		ArabicShaper.PresentationForms[132729] = 'ﭧ';
		ArabicShaper.PresentationForms[1657] = 'ﭨ';
		ArabicShaper.PresentationForms[67193] = 'ﭩ';
		ArabicShaper.PresentationForms[198308] = 'ﭪ';
		ArabicShaper.PresentationForms[132772] = 'ﭫ';
		ArabicShaper.PresentationForms[1700] = 'ﭬ';
		ArabicShaper.PresentationForms[67236] = 'ﭭ';
		ArabicShaper.PresentationForms[198310] = 'ﭮ';
		ArabicShaper.PresentationForms[132774] = 'ﭯ';
		ArabicShaper.PresentationForms[1702] = 'ﭰ';
		ArabicShaper.PresentationForms[67238] = 'ﭱ';
		ArabicShaper.PresentationForms[198276] = 'ﭲ';
		ArabicShaper.PresentationForms[132740] = 'ﭳ';
		ArabicShaper.PresentationForms[1668] = 'ﭴ';
		ArabicShaper.PresentationForms[67204] = 'ﭵ';
		ArabicShaper.PresentationForms[198275] = 'ﭶ';
		ArabicShaper.PresentationForms[132739] = 'ﭷ';
		ArabicShaper.PresentationForms[1667] = 'ﭸ';
		ArabicShaper.PresentationForms[67203] = 'ﭹ';
		ArabicShaper.PresentationForms[198278] = 'ﭺ';
		ArabicShaper.PresentationForms[132742] = 'ﭻ';
		ArabicShaper.PresentationForms[1670] = 'ﭼ';
		ArabicShaper.PresentationForms[67206] = 'ﭽ';
		ArabicShaper.PresentationForms[198279] = 'ﭾ';
		ArabicShaper.PresentationForms[132743] = 'ﭿ';
		ArabicShaper.PresentationForms[1671] = 'ﮀ';
		ArabicShaper.PresentationForms[67207] = 'ﮁ';
		ArabicShaper.PresentationForms[198285] = 'ﮂ';
		ArabicShaper.PresentationForms[132749] = 'ﮃ';
		ArabicShaper.PresentationForms[198284] = 'ﮄ';
		ArabicShaper.PresentationForms[132748] = 'ﮅ';
		ArabicShaper.PresentationForms[198286] = 'ﮆ';
		ArabicShaper.PresentationForms[132750] = 'ﮇ';
		ArabicShaper.PresentationForms[198280] = 'ﮈ';
		ArabicShaper.PresentationForms[132744] = 'ﮉ';
		ArabicShaper.PresentationForms[198296] = 'ﮊ';
		ArabicShaper.PresentationForms[132760] = 'ﮋ';
		ArabicShaper.PresentationForms[198289] = 'ﮌ';
		ArabicShaper.PresentationForms[132753] = 'ﮍ';
		ArabicShaper.PresentationForms[198313] = 'ﮎ';
		ArabicShaper.PresentationForms[132777] = 'ﮏ';
		ArabicShaper.PresentationForms[1705] = 'ﮐ';
		ArabicShaper.PresentationForms[67241] = 'ﮑ';
		ArabicShaper.PresentationForms[198319] = 'ﮒ';
		ArabicShaper.PresentationForms[132783] = 'ﮓ';
		ArabicShaper.PresentationForms[1711] = 'ﮔ';
		ArabicShaper.PresentationForms[67247] = 'ﮕ';
		ArabicShaper.PresentationForms[198323] = 'ﮖ';
		ArabicShaper.PresentationForms[132787] = 'ﮗ';
		ArabicShaper.PresentationForms[1715] = 'ﮘ';
		ArabicShaper.PresentationForms[67251] = 'ﮙ';
		ArabicShaper.PresentationForms[198321] = 'ﮚ';
		ArabicShaper.PresentationForms[132785] = 'ﮛ';
		ArabicShaper.PresentationForms[1713] = 'ﮜ';
		ArabicShaper.PresentationForms[67249] = 'ﮝ';
		ArabicShaper.PresentationForms[198330] = 'ﮞ';
		ArabicShaper.PresentationForms[132794] = 'ﮟ';
		ArabicShaper.PresentationForms[198331] = 'ﮠ';
		ArabicShaper.PresentationForms[132795] = 'ﮡ';
		ArabicShaper.PresentationForms[1723] = 'ﮢ';
		ArabicShaper.PresentationForms[67259] = 'ﮣ';
		ArabicShaper.PresentationForms[198336] = 'ﮤ';
		ArabicShaper.PresentationForms[132800] = 'ﮥ';
		ArabicShaper.PresentationForms[198337] = 'ﮦ';
		ArabicShaper.PresentationForms[132801] = 'ﮧ';
		ArabicShaper.PresentationForms[1729] = 'ﮨ';
		ArabicShaper.PresentationForms[67265] = 'ﮩ';
		ArabicShaper.PresentationForms[198334] = 'ﮪ';
		ArabicShaper.PresentationForms[132798] = 'ﮫ';
		ArabicShaper.PresentationForms[1726] = 'ﮬ';
		ArabicShaper.PresentationForms[67262] = 'ﮭ';
		ArabicShaper.PresentationForms[198354] = 'ﮮ';
		ArabicShaper.PresentationForms[132818] = 'ﮯ';
		ArabicShaper.PresentationForms[198355] = 'ﮰ';
		ArabicShaper.PresentationForms[132819] = 'ﮱ';
		ArabicShaper.PresentationForms[198317] = 'ﯓ';
		ArabicShaper.PresentationForms[132781] = 'ﯔ';
		ArabicShaper.PresentationForms[1709] = 'ﯕ';
		ArabicShaper.PresentationForms[67245] = 'ﯖ';
		ArabicShaper.PresentationForms[198343] = 'ﯗ';
		ArabicShaper.PresentationForms[132807] = 'ﯘ';
		ArabicShaper.PresentationForms[198342] = 'ﯙ';
		ArabicShaper.PresentationForms[132806] = 'ﯚ';
		ArabicShaper.PresentationForms[198344] = 'ﯛ';
		ArabicShaper.PresentationForms[132808] = 'ﯜ';
		// U+0677 (198263 is 196608 plus 1655) has a single entry, so only position value 3 maps it
		// to a different character.
		ArabicShaper.PresentationForms[198263] = 'ﯝ';
		ArabicShaper.PresentationForms[198347] = 'ﯞ';
		ArabicShaper.PresentationForms[132811] = 'ﯟ';
		ArabicShaper.PresentationForms[198341] = 'ﯠ';
		ArabicShaper.PresentationForms[132805] = 'ﯡ';
		ArabicShaper.PresentationForms[198345] = 'ﯢ';
		ArabicShaper.PresentationForms[132809] = 'ﯣ';
		ArabicShaper.PresentationForms[198352] = 'ﯤ';
		ArabicShaper.PresentationForms[132816] = 'ﯥ';
		ArabicShaper.PresentationForms[1744] = 'ﯦ';
		ArabicShaper.PresentationForms[67280] = 'ﯧ';
		ArabicShaper.PresentationForms[1609] = 'ﯨ';
		ArabicShaper.PresentationForms[67145] = 'ﯩ';
		ArabicShaper.PresentationForms[198348] = 'ﯼ';
		ArabicShaper.PresentationForms[132812] = 'ﯽ';
		ArabicShaper.PresentationForms[1740] = 'ﯾ';
		ArabicShaper.PresentationForms[67276] = 'ﯿ';
		// U+0621, which GetCharClass classes as NonJoining, has only the position-3 entry (198177
		// is 196608 plus 1569).
		ArabicShaper.PresentationForms[198177] = 'ﺀ';
		ArabicShaper.PresentationForms[198178] = 'ﺁ';
		ArabicShaper.PresentationForms[132642] = 'ﺂ';
		ArabicShaper.PresentationForms[198179] = 'ﺃ';
		ArabicShaper.PresentationForms[132643] = 'ﺄ';
		ArabicShaper.PresentationForms[198180] = 'ﺅ';
		ArabicShaper.PresentationForms[132644] = 'ﺆ';
		ArabicShaper.PresentationForms[198181] = 'ﺇ';
		ArabicShaper.PresentationForms[132645] = 'ﺈ';
		ArabicShaper.PresentationForms[198182] = 'ﺉ';
		ArabicShaper.PresentationForms[132646] = 'ﺊ';
		// U+0626 is DualJoining in GetCharClass and has entries for all four position values. The
		// right-joining letters just above it have only two.
		ArabicShaper.PresentationForms[1574] = 'ﺋ';
		ArabicShaper.PresentationForms[67110] = 'ﺌ';
		ArabicShaper.PresentationForms[198183] = 'ﺍ';
		ArabicShaper.PresentationForms[132647] = 'ﺎ';
		ArabicShaper.PresentationForms[198184] = 'ﺏ';
		ArabicShaper.PresentationForms[132648] = 'ﺐ';
		ArabicShaper.PresentationForms[1576] = 'ﺑ';
		ArabicShaper.PresentationForms[67112] = 'ﺒ';
		ArabicShaper.PresentationForms[198185] = 'ﺓ';
		ArabicShaper.PresentationForms[132649] = 'ﺔ';
		ArabicShaper.PresentationForms[198186] = 'ﺕ';
		ArabicShaper.PresentationForms[132650] = 'ﺖ';
		ArabicShaper.PresentationForms[1578] = 'ﺗ';
		ArabicShaper.PresentationForms[67114] = 'ﺘ';
		ArabicShaper.PresentationForms[198187] = 'ﺙ';
		ArabicShaper.PresentationForms[132651] = 'ﺚ';
		ArabicShaper.PresentationForms[1579] = 'ﺛ';
		ArabicShaper.PresentationForms[67115] = 'ﺜ';
		ArabicShaper.PresentationForms[198188] = 'ﺝ';
		ArabicShaper.PresentationForms[132652] = 'ﺞ';
		ArabicShaper.PresentationForms[1580] = 'ﺟ';
		ArabicShaper.PresentationForms[67116] = 'ﺠ';
		ArabicShaper.PresentationForms[198189] = 'ﺡ';
		ArabicShaper.PresentationForms[132653] = 'ﺢ';
		ArabicShaper.PresentationForms[1581] = 'ﺣ';
		ArabicShaper.PresentationForms[67117] = 'ﺤ';
		ArabicShaper.PresentationForms[198190] = 'ﺥ';
		ArabicShaper.PresentationForms[132654] = 'ﺦ';
		ArabicShaper.PresentationForms[1582] = 'ﺧ';
		ArabicShaper.PresentationForms[67118] = 'ﺨ';
		ArabicShaper.PresentationForms[198191] = 'ﺩ';
		ArabicShaper.PresentationForms[132655] = 'ﺪ';
		ArabicShaper.PresentationForms[198192] = 'ﺫ';
		ArabicShaper.PresentationForms[132656] = 'ﺬ';
		ArabicShaper.PresentationForms[198193] = 'ﺭ';
		ArabicShaper.PresentationForms[132657] = 'ﺮ';
		ArabicShaper.PresentationForms[198194] = 'ﺯ';
		ArabicShaper.PresentationForms[132658] = 'ﺰ';
		ArabicShaper.PresentationForms[198195] = 'ﺱ';
		ArabicShaper.PresentationForms[132659] = 'ﺲ';
		ArabicShaper.PresentationForms[1587] = 'ﺳ';
		ArabicShaper.PresentationForms[67123] = 'ﺴ';
		ArabicShaper.PresentationForms[198196] = 'ﺵ';
		ArabicShaper.PresentationForms[132660] = 'ﺶ';
		ArabicShaper.PresentationForms[1588] = 'ﺷ';
		ArabicShaper.PresentationForms[67124] = 'ﺸ';
		ArabicShaper.PresentationForms[198197] = 'ﺹ';
		ArabicShaper.PresentationForms[132661] = 'ﺺ';
		ArabicShaper.PresentationForms[1589] = 'ﺻ';
		ArabicShaper.PresentationForms[67125] = 'ﺼ';
		ArabicShaper.PresentationForms[198198] = 'ﺽ';
		ArabicShaper.PresentationForms[132662] = 'ﺾ';
		ArabicShaper.PresentationForms[1590] = 'ﺿ';
		ArabicShaper.PresentationForms[67126] = 'ﻀ';
		ArabicShaper.PresentationForms[198199] = 'ﻁ';
		ArabicShaper.PresentationForms[132663] = 'ﻂ';
		ArabicShaper.PresentationForms[1591] = 'ﻃ';
		ArabicShaper.PresentationForms[67127] = 'ﻄ';
		ArabicShaper.PresentationForms[198200] = 'ﻅ';
		ArabicShaper.PresentationForms[132664] = 'ﻆ';
		ArabicShaper.PresentationForms[1592] = 'ﻇ';
		ArabicShaper.PresentationForms[67128] = 'ﻈ';
		ArabicShaper.PresentationForms[198201] = 'ﻉ';
		ArabicShaper.PresentationForms[132665] = 'ﻊ';
		ArabicShaper.PresentationForms[1593] = 'ﻋ';
		ArabicShaper.PresentationForms[67129] = 'ﻌ';
		ArabicShaper.PresentationForms[198202] = 'ﻍ';
		ArabicShaper.PresentationForms[132666] = 'ﻎ';
		ArabicShaper.PresentationForms[1594] = 'ﻏ';
		ArabicShaper.PresentationForms[67130] = 'ﻐ';
		ArabicShaper.PresentationForms[198209] = 'ﻑ';
		ArabicShaper.PresentationForms[132673] = 'ﻒ';
		ArabicShaper.PresentationForms[1601] = 'ﻓ';
		ArabicShaper.PresentationForms[67137] = 'ﻔ';
		ArabicShaper.PresentationForms[198210] = 'ﻕ';
		ArabicShaper.PresentationForms[132674] = 'ﻖ';
		ArabicShaper.PresentationForms[1602] = 'ﻗ';
		ArabicShaper.PresentationForms[67138] = 'ﻘ';
		ArabicShaper.PresentationForms[198211] = 'ﻙ';
		ArabicShaper.PresentationForms[132675] = 'ﻚ';
		ArabicShaper.PresentationForms[1603] = 'ﻛ';
		ArabicShaper.PresentationForms[67139] = 'ﻜ';
		ArabicShaper.PresentationForms[198212] = 'ﻝ';
		ArabicShaper.PresentationForms[132676] = 'ﻞ';
		ArabicShaper.PresentationForms[1604] = 'ﻟ';
		ArabicShaper.PresentationForms[67140] = 'ﻠ';
		ArabicShaper.PresentationForms[198213] = 'ﻡ';
		ArabicShaper.PresentationForms[132677] = 'ﻢ';
		ArabicShaper.PresentationForms[1605] = 'ﻣ';
		ArabicShaper.PresentationForms[67141] = 'ﻤ';
		ArabicShaper.PresentationForms[198214] = 'ﻥ';
		ArabicShaper.PresentationForms[132678] = 'ﻦ';
		ArabicShaper.PresentationForms[1606] = 'ﻧ';
		ArabicShaper.PresentationForms[67142] = 'ﻨ';
		ArabicShaper.PresentationForms[198215] = 'ﻩ';
		ArabicShaper.PresentationForms[132679] = 'ﻪ';
		ArabicShaper.PresentationForms[1607] = 'ﻫ';
		ArabicShaper.PresentationForms[67143] = 'ﻬ';
		ArabicShaper.PresentationForms[198216] = 'ﻭ';
		ArabicShaper.PresentationForms[132680] = 'ﻮ';
		ArabicShaper.PresentationForms[198217] = 'ﻯ';
		ArabicShaper.PresentationForms[132681] = 'ﻰ';
		ArabicShaper.PresentationForms[198218] = 'ﻱ';
		ArabicShaper.PresentationForms[132682] = 'ﻲ';
		ArabicShaper.PresentationForms[1610] = 'ﻳ';
		ArabicShaper.PresentationForms[67146] = 'ﻴ';
	}
}
