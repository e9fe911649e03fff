/*
 * Builds a Code 128 linear symbol, optionally stacked under a two-dimensional composite component,
 * and checks application identifier (AI) data. ResetBarCollection splits the value text on '|'
 * into the linear message and optional composite data, validates each part present and calls
 * BuildEncoding. BuildEncoding expands '(AI)data' text with ExpandAiData and turns it into symbol
 * values with EncodeData or EncodeWithExplicitCodeSets. It then appends the mod-103 checksum and
 * draws patterns from the static tables the static constructor loads. When checksumLevel is above
 * zero it tries composite encoders in turn and merges their bars above a separator row.
 * ValidateEncodedData passes each AI element to one of the Check* methods.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Neodynamic.WebControls.BarcodeProfessional;

	/// <summary>
	/// Derives from BarcodeSymbology and fills its bar collection. The lookup data is static and
	/// filled once by the static constructor, while checksumLevel, integratedData and symbolWidth
	/// belong to each instance and change while a symbol is built.
	/// </summary>
	internal class Code128Barcode2 : BarcodeSymbology
	{
		/// <summary>
		/// Bar and space pattern for each Code 128 symbol value. The char codes of an encoded
		/// string index this array directly, so every value the encoders emit must be below its
		/// length.
		/// </summary>
		private static string[] code128Patterns;

		/// <summary>
		/// Human-readable text, built in BuildEncoding when GetShowChecksum is true and passed to
		/// SetCustomText.
		/// </summary>
		protected string encodedData;

		//AI lengths
		private static readonly System.Collections.Hashtable aiLengths = new System.Collections.Hashtable();

		/// <summary>
		/// Tag passed with every symbol pattern in AddPattern; loaded once from resources.
		/// </summary>
		private static string patternTag;
		/// <summary>
		/// Count of linear symbol characters. BuildEncoding sets it only when checksumLevel is
		/// above zero. The composite step needs at least 9, uses it to align the composite and
		/// passes it to CompositeEncoderC as LinearWidth.
		/// </summary>
		internal int symbolWidth;

		/// <summary>
		/// Composite level: 0 means linear only, and 1 to 3 select CompositeEncoderA,
		/// MicroPdf417Encoder3 or CompositeEncoderC. BuildEncoding raises it when an encoder fails
		/// and ResetBarCollection lowers it to 0. Either change stays in the field for later
		/// builds.
		/// </summary>
		internal short checksumLevel;

		//To identify numeric AIs
		private static readonly string c_numeric = "È";
		/// <summary>
		/// When true, ValidateInput runs the per-AI rules of ValidateEncodedData instead of the
		/// character-set check.
		/// </summary>
		private bool autoValidate;

		/// <summary>
		/// Three-character codes that CheckValidPrefix and CheckAllowedPrefix accept as the first
		/// three characters of a value.
		/// </summary>
		private static string[] currencyCodes;
		/// <summary>
		/// Three-character codes accepted by CheckPrefixedCode, CheckPrefixOnly, CheckPrefixFixed15
		/// and CheckPrefixVariable.
		/// </summary>
		private static string[] countryCodes;
		

		/// <summary>
		/// Runs once before first use and fills every static table. The order of the steps does not
		/// matter because no table is read while another is being filled.
		/// </summary>
		static Code128Barcode2()
		{
			patternTag = Text(2108214182);

			currencyCodes = LoadStrings(
				2108207611, 2108200682, 2108207557, 2108214786, 2108207567, 2108200682, 2108207577, 2108207139, 2108207139, 2108214866,
				2108207149, 2108207159, 2108207105, 2108200682, 2108207115, 2108207125, 2108207135, 2108207209, 2108207219, 2108207229,
				2108200682, 2108207175, 2108207185, 2108207195, 2108207269, 2108207279, 2108207289, 2108207235, 2108207567, 2108200692,
				2108207245, 2108207255, 2108207329, 2108207567, 2108207339, 2108207349, 2108207185, 2108207359, 2108214578, 2108207305,
				2108207315, 2108207325, 2108182311, 2108207315, 2108207315, 2108182321, 2108182331, 2108182277, 2108207105, 2108207105,
				2108182287, 2108182297, 2108182371, 2108182381, 2108207315, 2108182391, 2108182337, 2108207185, 2108182347, 2108182357,
				2108182367, 2108182441, 2108200682, 2108214628, 2108182451, 2108182461, 2108207139, 2108182407, 2108207567, 2108182417,
				2108214698, 2108207567, 2108207315, 2108214674, 2108200682, 2108214718, 2108200682, 2108182427, 2108182451, 2108182501,
				2108200682, 2108200682, 2108200682, 2108182511, 2108200682, 2108207315, 2108182521, 2108182467, 2108200682, 2108182477,
				2108182487, 2108200682, 2108182451, 2108207139, 2108200682, 2108207567, 2108214326, 2108182049, 2108182059, 2108207185,
				2108182069, 2108214386, 2108207567, 2108207105, 2108200682, 2108182079, 2108182025, 2108182035, 2108182045, 2108207269,
				2108182119, 2108182129, 2108182139, 2108182085, 2108200682, 2108182049, 2108182095, 2108200682, 2108182105, 2108182179,
				2108182049, 2108182189, 2108182199, 2108182145, 2108207105, 2108182155, 2108182165, 2108182175, 2108182249, 2108182259,
				2108200682, 2108182269, 2108182215, 2108182225, 2108182235, 2108181797, 2108181807, 2108200682, 2108200682, 2108181817,
				2108181763, 2108181773, 2108181783, 2108181857, 2108181867, 2108207185, 2108200682, 2108207567, 2108200682, 2108181877,
				2108181887, 2108200682, 2108181833, 2108181843, 2108181853, 2108207567, 2108181927, 2108200682, 2108181937, 2108200682,
				2108207139, 2108181947, 2108181893, 2108181903, 2108181913, 2108182225, 2108207105, 2108181987, 2108200682, 2108182511,
				2108182391, 2108181997, 2108207185, 2108182007, 2108182391, 2108207105, 2108207567, 2108207255, 2108181953, 2108181963,
				2108207567, 2108181973, 2108207567, 2108181983, 2108181545, 2108181555, 2108181565, 2108182391, 2108181511, 2108200682,
				2108207567, 2108181521, 2108200682, 2108181531, 2108181605, 2108181615, 2108200682, 2108181625, 2108207139, 2108207139,
				2108200682, 2108200682, 2108207139, 2108181571, 2108200682, 2108181581, 2108181591, 2108207185, 2108181665, 2108181675,
				2108181685, 2108181695, 2108182441, 2108181641, 2108200682, 2108200682, 2108181651, 2108181661, 2108182225, 2108181735,
				2108200682, 2108181745, 2108181755, 2108181701, 2108207255, 2108181711, 2108181721, 2108181807, 2108181283, 2108181293,
				2108181303, 2108181249, 2108181259, 2108181269, 2108181279, 2108207567, 2108207185, 2108182391, 2108181353, 2108181363,
				2108181373, 2108181319, 2108181329, 2108207567, 2108207105, 2108181339, 2108181413, 2108181423, 2108182049, 2108207567,
				2108207567, 2108181433, 2108181379, 2108181389, 2108181399, 2108181473, 2108181483, 2108181493, 2108207567, 2108207567,
				2108182511, 2108181947, 2108181503, 2108181449, 2108181459, 2108181469, 2108181031, 2108181041, 2108181051, 2108180997,
				2108181007, 2108181017, 2108181091, 2108181101, 2108181111);

			countryCodes = LoadStrings(
				2108181057, 2108207557, 2108214786, 2108181067, 2108214806, 2108181077, 2108181087, 2108214830, 2108181161, 2108214866,
				2108207149, 2108207159, 2108207105, 2108181171, 2108214856, 2108207125, 2108207135, 2108207209, 2108207219, 2108215010,
				2108181181, 2108207175, 2108181127, 2108207195, 2108207279, 2108207289, 2108181137, 2108181147, 2108207245, 2108181221,
				2108181231, 2108181241, 2108207339, 2108214950, 2108181187, 2108207359, 2108207305, 2108215030, 2108207325, 2108214578,
				2108182311, 2108181197, 2108181207, 2108182321, 2108182277, 2108180769, 2108180779, 2108182287, 2108182371, 2108180789,
				2108180799, 2108180745, 2108182337, 2108182347, 2108182357, 2108180755, 2108180765, 2108214628, 2108180839, 2108182451,
				2108182461, 2108214594, 2108182407, 2108180849, 2108182417, 2108214698, 2108180859, 2108214674, 2108214684, 2108214664,
				2108182427, 2108180805, 2108182501, 2108180815, 2108180825, 2108199527, 2108180899, 2108180909, 2108180919, 2108182521,
				2108180865, 2108180875, 2108180885, 2108182487, 2108214758, 2108180895, 2108180969, 2108214306, 2108180979, 2108214326,
				2108180989, 2108182059, 2108180935, 2108182069, 2108214386, 2108180945, 2108180955, 2108182079, 2108182025, 2108182035,
				2108182045, 2108207269, 2108182119, 2108182139, 2108182085, 2108180517, 2108180527, 2108182095, 2108180537, 2108182105,
				2108182179, 2108180483, 2108182189, 2108182199, 2108182145, 2108180493, 2108182155, 2108182165, 2108182175, 2108182249,
				2108182259, 2108180503, 2108182269, 2108182215, 2108182235, 2108181797, 2108180577, 2108180587, 2108180597, 2108181817,
				2108181763, 2108180607, 2108181783, 2108181857, 2108181867, 2108180553, 2108180563, 2108180573, 2108180647, 2108181877,
				2108181887, 2108180657, 2108181843, 2108180667, 2108181927, 2108180613, 2108181937, 2108180623, 2108180633, 2108181947,
				2108180707, 2108181903, 2108181913, 2108180717, 2108181987, 2108180727, 2108180673, 2108182391, 2108181997, 2108180683,
				2108182007, 2108180693, 2108180703, 2108180265, 2108207255, 2108181953, 2108181963, 2108180275, 2108180285, 2108180231,
				2108181983, 2108181545, 2108181555, 2108181565, 2108180241, 2108180251, 2108180325, 2108180335, 2108181521, 2108180345,
				2108181605, 2108181615, 2108180291, 2108180301, 2108181625, 2108180311, 2108180385, 2108180395, 2108180405, 2108180415,
				2108181571, 2108180361, 2108181581, 2108181591, 2108180371, 2108180381, 2108181675, 2108181685, 2108181695, 2108180455,
				2108180465, 2108180475, 2108181651, 2108181661, 2108182225, 2108180421, 2108181735, 2108180431, 2108181745, 2108180441,
				2108180003, 2108180013, 2108181711, 2108181721, 2108181807, 2108181303, 2108180023, 2108179969, 2108181269, 2108181279,
				2108179979, 2108179989, 2108179999, 2108181353, 2108181363, 2108181373, 2108180073, 2108180083, 2108180093, 2108180039,
				2108181339, 2108180049, 2108181423, 2108182049, 2108207567, 2108180059, 2108181379, 2108181399, 2108181473, 2108180133,
				2108181493, 2108180143, 2108180153, 2108180099, 2108180109, 2108180119, 2108180193, 2108180203, 2108180213);

			// Keys are AI numbers as ints, so a two-digit AI such as 01 is stored under 1. A
			// positive value is the total length of AI digits plus data for a fixed-length
			// element, and ExpandAiData checks it: for AI 01, 2 digits plus 14 data characters
			// give 16. -1 marks a variable-length element. An AI absent from the table is
			// rejected.
			aiLengths[0] = 20;
			aiLengths[01] = 16;
			aiLengths[02] = 16;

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
			// Four-digit AIs 3100 to 3699 all get a total of 10, which is 4 AI digits plus 6 data
			// characters.
			for(int i=3100; i<3700; i++)
				aiLengths[i] = 10;

			aiLengths[37] = -1;

			for(int i=3900; i<3940; i++)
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
			for(int i=410; i<=417; i++)
				aiLengths[i] = 16;

			aiLengths[420] = -1; 
			aiLengths[421] = -1;
			aiLengths[422] = 6;
			aiLengths[423] = -1;
			aiLengths[424] = 6;
			aiLengths[425] = 6;
			aiLengths[426] = 6;
			aiLengths[427] = -1;

			// 4300 to 4326 start as variable length. The assignments below then make some of them
			// fixed length, so they must come after this loop.
			for(int i=4300; i<=4326; i++)
				aiLengths[i] = -1;
		
			// Chained assignment: 4307 and 4317 both get 6.
			aiLengths[4307] =
			aiLengths[4317] = 6;
			aiLengths[4321] =
			aiLengths[4322] =
			aiLengths[4323] = 5;
			aiLengths[4324] =
			aiLengths[4325] = 14;
			aiLengths[4326] = 10;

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

			for(int i=7020; i<=7023; i++)
				aiLengths[i] = -1;

			for(int i=7030; i<7040; i++)
				aiLengths[i] = -1;

			aiLengths[7040] = 8;
		
			aiLengths[710] = -1;
			aiLengths[711] = -1;
			aiLengths[712] = -1;
			aiLengths[713] = -1;
			aiLengths[714] = -1;
			aiLengths[715] = -1;

			for(int i=7230; i<7240; i++)
				aiLengths[i] = -1;

			aiLengths[7240] = -1;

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
			for(int i=90; i<100; i++)
				aiLengths[i] = -1; //2-digit variable length AIs

			// 106 patterns, indexed by symbol values 0 to 105. The pattern added after the
			// checksum comes from a separate resource, not from this table.
			code128Patterns = LoadStrings(
				2108213526, 2108213603, 2108213616, 2108213629, 2108213578, 2108213591, 2108213668, 2108213681, 2108213694, 2108213643,
				2108213656, 2108213733, 2108213746, 2108213759, 2108213708, 2108213721, 2108213286, 2108213299, 2108213248, 2108213261,
				2108213274, 2108213351, 2108213364, 2108213313, 2108213326, 2108213339, 2108213416, 2108213429, 2108213378, 2108213391,
				2108213404, 2108213481, 2108213494, 2108213443, 2108213456, 2108213469, 2108213034, 2108213047, 2108212996, 2108213009,
				2108213022, 2108213099, 2108213112, 2108213061, 2108213074, 2108213087, 2108213164, 2108213177, 2108213126, 2108213139,
				2108213216, 2108213229, 2108213242, 2108213191, 2108213204, 2108212769, 2108212782, 2108212795, 2108212744, 2108212757,
				2108212834, 2108212847, 2108212860, 2108212809, 2108212822, 2108212899, 2108212912, 2108212925, 2108212874, 2108212887,
				2108212964, 2108212977, 2108212990, 2108212939, 2108212952, 2108212517, 2108212530, 2108212543, 2108212492, 2108212505,
				2108212582, 2108212595, 2108212544, 2108212557, 2108212570, 2108212647, 2108212660, 2108212609, 2108212622, 2108212635,
				2108212712, 2108212725, 2108212674, 2108212687, 2108212700, 2108212265, 2108212278, 2108212227, 2108212240, 2108212253,
				2108212330, 2108212343, 2108212292, 2108212305, 2108212318, 2108212395);
		}


		/// <summary>
		/// Composite component data, taken from the text after the first '|' in the value; empty
		/// when there is none.
		/// </summary>
		private string integratedData = string.Empty;

		public Code128Barcode2() :
			base()
		{

		}


		/// <summary>
		/// Looks up a resource string by its numeric id. Every message, pattern and comparison
		/// value in this class comes through here.
		/// </summary>
		private static string Text(int id)
		{
			return ResourceStrings.GetString(id);
		}


		/// <summary>
		/// Resolves each id in order, so the array keeps argument order and a repeated id yields a
		/// repeated entry.
		/// </summary>
		private static string[] LoadStrings(params int[] ids)
		{
			string[] result = new string[ids.Length];
			for(int i = 0; i < ids.Length; i++)
				result[i] = ResourceStrings.GetString(ids[i]);
			return result;
		}


		/// <summary>
		/// Builds the element name used in validation messages from a resource prefix, the AI text
		/// and a resource suffix chosen for each AI.
		/// </summary>
		private static string AiLabel(string ai, int suffixId)
		{
			return Text(2108221767) + ai + Text(suffixId);
		}


		/// <summary>
		/// True only for AIs that the table marks -1 (variable length). An AI missing from the
		/// table gives false.
		/// </summary>
		protected static bool IsSpecialCode(int AI)
		{
			if(aiLengths.ContainsKey(AI))
			{
				return((int)aiLengths[AI] == -1); 
			}

			return false;
		}


		public bool IsAutoValidate()
		{
			return autoValidate;
		}


		public void SetAutoValidate(bool value)
		{
			autoValidate = value;
		}


		/// <summary>
		/// Rebuild entry point: split, validate, then encode. Empty or null value text throws
		/// BarcodeException 10000 before anything else runs.
		/// </summary>
		internal override void ResetBarCollection()
		{

			if(GetValueText() == null || GetValueText().Length == 0)
				throw new BarcodeException(10000);

			// Only the first two '|'-separated parts are used. With 'X|Y|Z', X becomes the linear
			// value, Y the composite data, and Z is dropped. The value text is replaced by the
			// first part, so later GetValueText calls see only that part.
			string[] d = GetValueText().Split(new char [] {'|'});
			base.SetValueText(d[0]);
			//primary message
			integratedData = (d.Length > 1) ? d[1] : string.Empty;


			// With autoValidate set, ValidateEncodedData may throw its own 30000 before this 11000
			// check is reached.
			if(!ValidateInput(GetValueText()))
				throw new BarcodeException(11000); //Invalid code data

			//IntegratedData is optional:
			if(integratedData.Length > 0)
			{
				//if not valid, disable it instead of throwing an exception
				if(!ValidateInput(integratedData))
					checksumLevel = 0;
			}
			else
				checksumLevel = 0;

			// Runs only after validation has passed, so a validation failure leaves the current
			// bars untouched.
			base.ResetBarCollection();

			BuildEncoding();

		}


		/// <summary>
		/// With autoValidate set, the method either returns true or throws from
		/// ValidateEncodedData. Otherwise it returns the IsValidCharset result.
		/// </summary>
		public virtual bool ValidateInput(string barcodeData)
		{
			if(IsAutoValidate())
			{
				ValidateEncodedData(barcodeData);
				return true;
			}
			else
			{
				return IsValidCharset(barcodeData);
			}
		}


		/// <summary>
		/// Produces the symbol-value string, appends the composite linkage value and the checksum,
		/// and turns each value into a pattern. It then sets the human-readable text and, when
		/// checksumLevel allows, merges a composite component. It calls itself once if the level
		/// moves to 3.
		/// </summary>
		protected virtual void BuildEncoding()
		{
			string encoded;
			// A first character of 210, 211 or 212 selects explicit code-set mode; any other first
			// character lets EncodeData choose code sets itself. The test uses the value text
			// before ExpandAiData runs.
			if(GetValueText()[0] == 210 || GetValueText()[0] == 211 || GetValueText()[0] == 212)
				encoded = EncodeWithExplicitCodeSets(ExpandAiData(GetValueText()));
			else
				encoded = EncodeData(ExpandAiData(GetValueText()));

			// The appended value depends on the code set in use at the end of the data and on
			// whether the level is 3. The scan takes the last char whose value equals one of the
			// start codes 'g', 'h', 'i' (A, B, C) or one of the switches 'e', 'd', 'c' (to A, B,
			// C).
			if(checksumLevel > 0)
			{
				char lastCodeSet = ' ';
				for(int i = encoded.Length - 1; i >= 0; i--)
				{
					char c = encoded[i];
					if(c == 'g' || c == 'h' || c == 'i' || c == 'c' || c == 'd' || c == 'e')
					{
						lastCodeSet = c;
						break;
					}
				}

				if(lastCodeSet == 'g' || lastCodeSet == 'e')
				{
					if(checksumLevel == 3)
						encoded += Text(2108180223);
					else
						encoded += Text(2108180167);
				}
				else if(lastCodeSet == 'h' || lastCodeSet == 'd')
				{
					if(checksumLevel == 3)
						encoded += Text(2108180175);
					else
						encoded += Text(2108180223);
				}
				else if(lastCodeSet == 'i' || lastCodeSet == 'c')
				{
					if(checksumLevel == 3)
						encoded += Text(2108180167);
					else
						encoded += Text(2108180175);
				}

				// Counted after the linkage value and set to the current length plus two. For
				// example, 'hf' plus 5 data values plus the linkage value gives a length of 8, so
				// symbolWidth is 10.
				symbolWidth = encoded.Length + 2;
			}

			// Code 128 mod-103 checksum: the start value plus each later value times its position.
			// For start C ('i', 105) followed by values 12 and 34: 105 + 1*12 + 2*34 = 185, and
			// 185 % 103 = 82.
			int checksum = encoded[0];
			for(int i = 1; i < encoded.Length; i++)
				checksum += i * encoded[i];
			checksum %= 103;
			// The checksum is appended as a char with that value, so the pattern loop below treats
			// it like any other symbol value.
			encoded += ((char)checksum).ToString();

			// Each char code indexes code128Patterns directly, so every value must lie in 0 to
			// 105.
			for(int i = 0; i < encoded.Length; i++)
				AddPattern(code128Patterns[encoded[i]], patternTag);

			// The closing pattern is added once after all symbol values, with its own resource
			// tag.
			AddPattern(Text(2108212408), Text(2108214229));

			if(GetShowChecksum())
			{
				// When the value text matches the resource pattern, every 'È' is removed and the
				// marker characters are turned into parentheses. Otherwise NormalizeDataString
				// rebuilds the parentheses from the AI table.
				if(Regex.IsMatch(GetValueText(), Text(2108219533)))
					encodedData = ConvertFnc1Markers(GetValueText().Replace(c_numeric, string.Empty));
				else
					encodedData = NormalizeDataString(GetValueText());

				SetCustomText(encodedData);
			}

			// The composite step needs checksumLevel above zero and a linear symbol of at least 9
			// characters. symbolWidth is refreshed only when the level is above zero.
			if(checksumLevel > 0 && symbolWidth >= 9)
			{
				BarcodeSymbology composite = null;

				// The levels fall through: a failure at level 1 moves to level 2, and a failure at
				// level 2 moves to level 3. Level 3 has no catch, so its errors reach the caller.
				if(checksumLevel == 1)
				{
					try
					{
						composite = new CompositeEncoderA();
						((CompositeEncoderA)composite).ColumnCount = 4;
						composite.SetValueText(integratedData);
						composite.SetModuleWidth(GetModuleWidth());
						composite.SetWideRatio(GetWideRatio());
						composite.ResetBarCollection();
						CopyProperties(composite);
					}
					catch
					{
						checksumLevel = 2;
					}
				}

				if(checksumLevel == 2)
				{
					try
					{
						composite = new MicroPdf417Encoder3();
						((MicroPdf417Encoder3)composite).ColumnCount = 4;
						composite.SetValueText(integratedData);
						composite.SetModuleWidth(GetModuleWidth());
						composite.SetWideRatio(GetWideRatio());
						composite.ResetBarCollection();
						CopyProperties(composite);
					}
					catch
					{
						checksumLevel = 3;
						// The trailing codeword depends on the level, so the linear symbol is encoded again.
						base.ResetBarCollection();
						// The nested call rebuilds the linear symbol from the left edge at level 3
						// and does all the layout. This call therefore returns without running the
						// merge below.
						SetXPosition(0d);
						BuildEncoding();
						return;
					}
				}

				if(checksumLevel == 3)
				{
					// CompositeEncoderC is sized to the linear symbol through LinearWidth instead
					// of a fixed column count.
					composite = new CompositeEncoderC();
					((CompositeEncoderC)composite).LinearWidth = symbolWidth;
					composite.SetValueText(integratedData);
					composite.SetModuleWidth(GetModuleWidth());
					composite.SetWideRatio(GetWideRatio());
					composite.ResetBarCollection();
					CopyProperties(composite);
				}

				// If the composite produced no bars, the linear bars stay as they are. Otherwise
				// the linear bars move into mainBars and the collection is rebuilt in three
				// layers: composite on top, then a separator row, then the linear symbol.
				if(composite.GetBarCollection().GetRectangles().Count > 0)
				{
					BarCollection mainBars = new BarCollection();
					mainBars.GetRectangles().AddRange(GetBarCollection().GetRectangles());
					GetBarCollection().GetRectangles().Clear();

					SymbolMetrics compositeBounds = composite.GetBarCollection().GetSize();
					// The horizontal offset is 7 modules at level 3. At levels 1 and 2 it places
					// the composite's right edge inside the linear symbol. Example: symbolWidth
					// 13, module width 1, linear width 200 and composite width 100 give
					// extraColumns 2 and an offset of 200 - 22 - 3 - 100 = 75.
					double offsetX = 7d * GetModuleWidth();
					if(checksumLevel < 3)
					{
						int extraColumns = (symbolWidth - 9) / 2;
						offsetX = mainBars.GetSize().GetWidth() - extraColumns * GetModuleWidth() * 11d - 3d * GetModuleWidth() - compositeBounds.GetWidth();
					}
					// The separator row sits directly below the composite, at the composite's
					// height.
					double offsetY = compositeBounds.GetHeight();

					// At levels 1 and 2 the composite moves right. At level 3 it stays where it
					// is, and the linear symbol and the separator move right instead.
					if(checksumLevel != 3)
					{
						for(int i = 0; i < composite.GetBarCollection().GetRectangles().Count; i++)
						{
							ModuleRectangle bar = composite.GetBarCollection().GetRectangles()[i];
							bar.SetLeft(bar.GetLeft() + offsetX);
							composite.GetBarCollection().GetRectangles()[i] = bar;
						}
					}

					GetBarCollection().GetRectangles().AddRange(composite.GetBarCollection().GetRectangles());

					// Each separator rectangle fills the gap between two neighbouring linear bars
					// and is one module high, so n linear bars give n - 1 rectangles.
					double separatorX = (checksumLevel == 3) ? offsetX : 0d;
					for(int i = 0; i < mainBars.GetRectangles().Count - 1; i++)
					{
						ModuleRectangle current = mainBars.GetRectangles()[i];
						ModuleRectangle next = mainBars.GetRectangles()[i + 1];
						GetBarCollection().GetRectangles().Add(new ModuleRectangle(separatorX + current.GetLeft() + current.GetWidth(), offsetY, next.GetLeft() - (current.GetLeft() + current.GetWidth()), GetModuleWidth(), true));
					}

					// The linear bars are pushed below both the composite and the one-module
					// separator row.
					offsetY += GetModuleWidth();
					for(int i = 0; i < mainBars.GetRectangles().Count; i++)
					{
						ModuleRectangle bar = mainBars.GetRectangles()[i];
						if(checksumLevel == 3)
							bar.SetLeft(bar.GetLeft() + offsetX);
						bar.SetTop(bar.GetTop() + offsetY);
						mainBars.GetRectangles()[i] = bar;
					}

					GetBarCollection().GetRectangles().AddRange(mainBars.GetRectangles());
				}
			}
		}


		/// <summary>
		/// Copies every property entry of the composite encoder into this symbol's properties,
		/// using Add.
		/// </summary>
		private void CopyProperties(BarcodeSymbology source)
		{
			if(source.GetProperties().Count > 0)
			{
				foreach(object key in source.GetProperties().Keys)
					GetProperties().Add(key, source.GetProperties()[key]);
			}
		}


		/// <summary>
		/// Turns '(AI)data(AI)data' text into concatenated AI digits and data, checking each AI
		/// against aiLengths. Text without the leading marker passes through unchanged. Any bad
		/// element throws BarcodeException 11000.
		/// </summary>
		internal static string ExpandAiData(string barcodeData) 
		{

			string data = barcodeData;
			
			//this is an AI encoded string, so spit it into the HRI components
			if(data.StartsWith(Text(2108221767)))
			{
				// i always points at the opening character of the current element. The loop ends
				// once no further '(' is found and i becomes -1.
				int i = 0;
				string AI;
				int AILength;
						
				StringBuilder SB = new StringBuilder();
				while(i >= 0)
				{
					int next = data.IndexOf(')', i);
					if(next < 0) 
						throw new BarcodeException(11000); //Invalid code data

					// The AI is the text between the opener and ')'. It must have at least two
					// characters and must parse as an int, or int.Parse throws.
					AI = data.Substring(i + 1, (next) - (i+1));
					if(AI.Length < 2)  
						throw new BarcodeException(11000); //Invalid code data

					int aiNumber = int.Parse(AI);
					// A missing or zero table entry means an unknown AI, and the element is
					// rejected.
					AILength = (aiLengths[aiNumber] != null) ? (int)aiLengths[aiNumber] : 0;
					if(AILength == 0) 
						throw new BarcodeException(11000); //Invalid code data
				
					// The int round trip drops leading zeros, and a one-digit result gets a
					// resource prefix back. The written AI therefore depends only on its numeric
					// value: '(001)' and '(01)' produce the same output.
					AI = aiNumber.ToString(); //remove any leading zeros

					if(AI.Length == 1) AI = Text(2108218394) + AI;
				
					i = data.IndexOf('(', next);

					// The element's data runs from after ')' up to the next '(' or to the end of
					// the text.
					int endIndex = (i < 0) ? data.Length : i;

					SB.Append(AI + data.Substring(next+1, (endIndex) - (next+1)));

					// A variable-length element gets no length check. Unless it is the last
					// element, it is followed by 'È' (char 200), which the encoders turn into
					// FNC1.
					if(AILength < 0 || IsSpecialCode(int.Parse(AI)))
					{
						if(i >= 0)
							SB.Append(c_numeric);
						continue;
					}
					else
					{
						// A fixed-length element must match the table total exactly. '(17)' with
						// six data characters gives 6 + 2 = 8, as required; five characters would
						// throw.
						if((endIndex - next - 1) + AI.Length != AILength)
							throw new BarcodeException(11000); //Invalid code data
					}
				}

				data = SB.ToString();
			}

			// Chars 202 to 205 are the AI markers that ConvertFnc1Markers reads. They are removed
			// from the result here so they never reach the encoders.
			return data.Replace("Ê", string.Empty).Replace("Ë", string.Empty).Replace("Ì", string.Empty).Replace("Í", string.Empty);
		}


		/// <summary>
		/// Keeps only printable ASCII from space to '~'; 'È' and every other char are dropped.
		/// </summary>
		private static string StripNonPrintable(string data)
		{
			int length = data.Length;
			StringBuilder SB = new StringBuilder(length);
			for(int i = 0; i < length; i++)
			{
				char c = data[i];
				if(c >= ' ' && c <= '~')
					SB.Append(c);
			}
			return SB.ToString();
		}


		/// <summary>
		/// True when count digits can be read from start in adjacent pairs; 'È' markers between
		/// pairs are skipped and not counted. '12È34' with count 4 gives true. '1È2' with count 2
		/// gives false because the marker splits the pair. Running out of text also gives false.
		/// </summary>
		private bool IsNumberString(string data, int start, int count)
		{
			int length = data.Length;
			while(start < length && count > 0)
			{
				if(data[start] == 200)
				{
					start++;
				}
				else
				{
					int n = Math.Min(2, count);
					if(start + n > length)
						return false;

					while(n-- > 0)
					{
						char c = data[start++];
						if(c < '0' || c > '9')
							return false;
						count--;
					}
				}
			}
			return count == 0;
		}


		/// <summary>
		/// Precondition: IsNumberString returned true for the same arguments. Returns a string
		/// whose first char holds the number of input chars consumed, followed by one symbol value
		/// per digit pair and 'f' per 'È'. '12È34' with count 4 gives the chars 5, 12, 'f', 34.
		/// </summary>
		private string GetNumberString(string data, int start, int count)
		{
			StringBuilder SB = new StringBuilder();
			int begin = start;
			while(count > 0)
			{
				if(data[start] == 200)
				{
					SB.Append('f');
					start++;
				}
				else
				{
					count -= 2;
					int high = data[start++] - 48;
					int low = data[start++] - 48;
					SB.Append((char)(high * 10 + low));
				}
			}
			// Callers add the first char to their index and append the rest, so the count includes
			// the skipped markers.
			return ((char)(start - begin)).ToString() + SB.ToString();
		}


		/// <summary>
		/// Chooses code sets automatically. It picks a start set from the first characters, writes
		/// FNC1 ('f') right after the start, then walks the text and switches sets as needed. Empty
		/// input gives only start B plus FNC1.
		/// </summary>
		private string EncodeData(string barcodeData)
		{
			StringBuilder SB = new StringBuilder();
			int length = barcodeData.Length;
			if(length == 0)
			{
				SB.Append('h');
				SB.Append('f');
				return SB.ToString();
			}

			int c = barcodeData[0];
			char LastCodeSet = 'h'; //Code Set B
			int i2 = 0;

			// Starting in set C needs only two digits, while switching to C later needs four, so a
			// single digit pair in the middle of the text stays in set A or B.
			if(IsNumberString(barcodeData, i2, 2))
			{
				LastCodeSet = 'i';
				SB.Append(LastCodeSet);
				SB.Append('f');
				string NS = GetNumberString(barcodeData, i2, 2);
				i2 += NS[0];
				TextAppender.AppendSubstring(SB, NS, 1);
			}
			else if(c < 32)
			{
				// Control chars below 32 start in set A, where they take values 64 to 95 (c + 64).
				LastCodeSet = 'g';
				SB.Append(LastCodeSet);
				SB.Append('f');
				SB.Append((char)(c + 64));
				i2++;
			}
			else
			{
				// Any other first char starts set B with value c - 32. An 'È' as the first char
				// becomes a second FNC1.
				SB.Append(LastCodeSet);
				SB.Append('f');
				if(c == 200)
					SB.Append('f');
				else
					SB.Append((char)(c - 32));
				i2++;
			}

			// Example: 'ABC1234' gives start B, FNC1, 33, 34, 35, then a switch to C ('c') and the
			// values 12 and 34.
			while(i2 < length)
			{
				switch(LastCodeSet)
				{
					//CODESET-A:
					case 'g':
						if(IsNumberString(barcodeData, i2, 4))
						{
							LastCodeSet = 'i';
							SB.Append('c');
							string NS = GetNumberString(barcodeData, i2, 4);
							i2 += NS[0];
							TextAppender.AppendSubstring(SB, NS, 1);
						}
						else
						{
							c = barcodeData[i2++];
							if(c == 200)
								SB.Append('f');
							else if(c > 95)
							{
								// Set A covers only chars up to 95, so lowercase letters and other
								// higher chars switch to set B.
								LastCodeSet = 'h';
								SB.Append('d');
								SB.Append((char)(c - 32));
							}
							else if(c < 32)
								SB.Append((char)(c + 64));
							else
								SB.Append((char)(c - 32));
						}
						break;
					//CODESET-B:
					case 'h':
						if(IsNumberString(barcodeData, i2, 4))
						{
							LastCodeSet = 'i';
							SB.Append('c');
							string NS = GetNumberString(barcodeData, i2, 4);
							i2 += NS[0];
							TextAppender.AppendSubstring(SB, NS, 1);
						}
						else
						{
							c = barcodeData[i2++];
							if(c == 200)
								SB.Append('f');
							else if(c < 32)
							{
								// Control chars are not in set B, so set A is entered for them.
								LastCodeSet = 'g';
								SB.Append('e');
								SB.Append((char)(c + 64));
							}
							else
								SB.Append((char)(c - 32));
						}
						break;
					//CODESET-C:
					case 'i':
						// In set C, digit pairs and FNC1 stay in C. Any other char leaves C, for
						// set A if it is a control char and for set B otherwise.
						if(IsNumberString(barcodeData, i2, 2))
						{
							string NS = GetNumberString(barcodeData, i2, 2);
							i2 += NS[0];
							TextAppender.AppendSubstring(SB, NS, 1);
						}
						else 
						{
							c = barcodeData[i2++];
							if(c == 200)
								SB.Append('f');
							else if(c < 32)
							{
								LastCodeSet = 'g';
								SB.Append('e');
								SB.Append((char)(c + 64));
							}
							else 
							{
								LastCodeSet = 'h';
								SB.Append('d');
								SB.Append((char)(c - 32));
							}
						}
						break;
				}
			}

			return SB.ToString();
		}


		/// <summary>
		/// Rebuilds '(AI)data' display text from concatenated AI data. At each position it tries
		/// prefixes of 2, 3 and 4 chars against aiLengths and takes the first non-zero entry:
		/// '3103...' misses 31 and 310 and matches 3103. A fixed element takes its table length
		/// minus the AI length as data; a variable element runs to the next 'È'.
		/// </summary>
		internal static string NormalizeDataString(string barcodeData)
		{
			int AI;
			int AILength;
			StringBuilder SB = new StringBuilder();

			try
			{
				while(true)
				{
					// Separators left by variable elements are skipped before the next AI is
					// looked for.
					if(barcodeData.StartsWith(c_numeric))
					{
						barcodeData = barcodeData.Substring(1); //skip through encoded blocks
						continue;
					}

					AILength = 0;
					AI = 0;
					for(int i=2; i<5; i++)
					{
						if(barcodeData.Length < i)
							break;

						// A prefix with a non-digit makes int.Parse throw. The empty catch then
						// ends parsing, and the rest is appended as plain text.
						object exists = aiLengths[int.Parse(barcodeData.Substring(0, i))];
						if(exists != null)
						{
							if((AILength = (int)exists) != 0)
							{ //is a valid AI
								AI = i;
								break;
							}
						}
					}

					// When no known AI is found at the current position, the element loop ends.
					if(AI == 0)
						break;
				
					SB.Append('(').Append(barcodeData, 0, AI).Append(')');		//append AI to barcode data

					barcodeData = barcodeData.Substring(AI);

					if(AILength > 0) 
					{
						AILength -= AI;

						// When the remaining text is no longer than the data length, the loop
						// stops and the tail is appended after the loop instead, trimmed to
						// printable chars.
						if(barcodeData.Length <= AILength)
							break;

						SB.Append(StripNonPrintable(barcodeData.Substring(0, AILength)));

						barcodeData = barcodeData.Substring(AILength);

					}
					else
					{
						// Without a following separator, the variable element is the last one, and
						// its data is appended after the loop.
						int j = barcodeData.IndexOf('È');
						if(j < 0)
							break;

						SB.Append(barcodeData, 0, j);
						barcodeData = barcodeData.Substring(j + 1);
					}

				}//while

			}
			catch
			{

			}

			// Whatever is left after the loop is appended with non-printable chars removed, even
			// when an exception ended the loop.
			SB.Append(StripNonPrintable(barcodeData));
			return SB.ToString();
		}


		/// <summary>
		/// A char 200 + n (202 to 205) means the next n chars are an AI; the marker is replaced by
		/// those chars in parentheses. (char)202 followed by '01123' gives '(01)123'. At least n
		/// chars must follow each marker.
		/// </summary>
		internal static string ConvertFnc1Markers(string data)
		{
			StringBuilder SB = new StringBuilder();
			int i = 0;
			while(i < data.Length)
			{
				char c = data[i];
				if(c == 202 || c == 203 || c == 204 || c == 205)
				{
					SB.Append('(');
					SB.Append(data, i + 1, c - 200);
					SB.Append(')');
					i += 1 + c - 200;
				}
				else
				{
					SB.Append(c);
					i++;
				}
			}
			return SB.ToString();
		}


		/// <summary>
		/// Encodes with code sets given in the data. 210, 211 and 212 are mapped to the start
		/// values 'g', 'h' and 'i'; the first char becomes the start and later ones request
		/// switches. Unlike EncodeData, no FNC1 is added after the start here.
		/// </summary>
		private string EncodeWithExplicitCodeSets(string barcodeData)
		{
			StringBuilder SB = new StringBuilder();
			// After this replacement, a marker and a literal 'g', 'h' or 'i' look the same, so
			// such a letter naming another set is taken as a switch.
			string data = barcodeData.Replace('Ò', 'g').Replace('Ó', 'h').Replace('Ô', 'i');
			char LastCodeSet = data[0];
			SB.Append(LastCodeSet);
			int length = data.Length;
			int i2 = 1;

			while(i2 < length)
			{
				int c = data[i2];
				switch(LastCodeSet)
				{
					//CODESET-A:
					case 'g':
						// A request for set C switches at once, without checking that digit pairs
						// follow.
						if(data[i2] == 'i')
						{
							LastCodeSet = 'i';
							SB.Append('c');
						}
						else if(data[i2] == 'h')
						{
							LastCodeSet = 'h';
							SB.Append('d');
						}
						else if(c == 200)
							SB.Append('f');
						else if(c < 32)
							SB.Append((char)(c + 64));
						else
							SB.Append((char)(c - 32));
						i2++;
						break;
					//CODESET-B:
					case 'h':
						if(data[i2] == 'i')
						{
							LastCodeSet = 'i';
							SB.Append('c');
						}
						else if(data[i2] == 'g')
						{
							LastCodeSet = 'g';
							SB.Append('e');
						}
						else if(c == 200)
							SB.Append('f');
						else
							SB.Append((char)(c - 32));
						i2++;
						break;
					//CODESET-C:
					case 'i':
						if(data[i2] == 'h')
						{
							LastCodeSet = 'h';
							SB.Append('d');
							i2++;
						}
						else if(data[i2] == 'g')
						{
							LastCodeSet = 'g';
							SB.Append('e');
							i2++;
						}
						else if(IsNumberString(data, i2, 2))
						{
							// In set C, digits are packed two per value as in EncodeData. A char
							// that is neither a digit pair nor a switch letter forces a switch to
							// set A or B.
							string NS = GetNumberString(data, i2, 2);
							i2 += NS[0];
							TextAppender.AppendSubstring(SB, NS, 1);
						}
						else
						{
							c = data[i2++];
							if(c == 200)
								SB.Append('f');
							else if(c < 32)
							{
								LastCodeSet = 'g';
								SB.Append('e');
								SB.Append((char)(c + 64));
							}
							else
							{
								LastCodeSet = 'h';
								SB.Append('d');
								SB.Append((char)(c - 32));
							}
						}
						break;
					default:
						break;
				}
			}

			return SB.ToString();
		}


		/// <summary>
		/// True when the text is non-empty and every char either passes IsValidChar, is a marker
		/// (200, 202 to 205, 210 to 212) or is one of the letters 'c' to 'i'. An empty string gives
		/// false.
		/// </summary>
		internal static bool IsValidCharset(string data)
		{
			bool isOk = (data != null && data.Length > 0);
			string barcodedData = data;
			for (int i = 0; i < barcodedData.Length; i++)
			{
				char c = barcodedData[i];
				if(!IsValidChar(c) &&
					c != 202 &&
					c != 203 &&
					c != 204 &&
					c != 205 &&
					c != 210 &&
					c != 211 &&
					c != 212 &&
					c != 'g' && 
					c != 'h' && 
					c != 'i' && 
					c != 'c' && 
					c != 'd' && 
					c != 'e' && 
					c != 200 && 
					c != 'f')
				{
					isOk = false;
					break;
				}
			}
			
			return isOk;
		}


		/// <summary>
		/// Accepts digits, ASCII letters, space, char 200 and a fixed list of punctuation. Other
		/// printable ASCII such as '$', '@', '[', '{' and '~' is rejected, and so is '|', which
		/// ResetBarCollection uses as its part separator.
		/// </summary>
		private static bool IsValidChar(char c)
		{
			if(c >= '0' &&
				c <= '9' ||
				c >= 'A' &&
				c <= 'Z' ||
				c >= 'a' &&
				c <= 'z' ||
				c == 200 ||
				c == '#' ||
				c == '!' ||
				c == '\"' ||
				c == '%' ||
				c == '&' ||
				c == '\'' ||
				c == '(' ||
				c == ')' ||
				c == '*' ||
				c == '+' ||
				c == ',' ||
				c == '-' ||
				c == '.' ||
				c == '/' ||
				c == ':' ||
				c == ';' ||
				c == '<' ||
				c == '=' ||
				c == '>' ||
				c == '?' ||
				c == '_' ||
				c == ' ')
				return true;

			return false;
		}


		/// <summary>
		/// True only while a composite level is set, that is while checksumLevel is above zero.
		/// </summary>
		public override bool IsValid()
		{
			return checksumLevel > 0;
		}


		/// <summary>
		/// Each Check* method below returns normally on success and on failure throws
		/// BarcodeException 30000 with a resource message and the value. Here the value must match
		/// the resource pattern, and its last char must equal the EAN check digit of its first 17
		/// chars.
		/// </summary>
		internal static void CheckSsccFormat(string v)
		{
			if(!BarcodeSymbology.IsMatchPattern(v, Text(2108197322)))
				throw new BarcodeException(30000, Text(2108180183) + v);

			if(BarcodeSymbology.ComputeEanCheckDigit(v.Substring(0, 17)).ToString() != v.Substring(v.Length - 1, 1))
				throw new BarcodeException(30000, Text(2108179732) + v);
		}


		/// <summary>
		/// Same as CheckSsccFormat, but the check digit is computed over the first 13 chars.
		/// </summary>
		internal static void CheckEan13Format(string v)
		{
			if(!BarcodeSymbology.IsMatchPattern(v, Text(2108179804)))
				throw new BarcodeException(30000, Text(2108179883) + v);

			if(BarcodeSymbology.ComputeEanCheckDigit(v.Substring(0, 13)).ToString() != v.Substring(v.Length - 1, 1))
				throw new BarcodeException(30000, Text(2108179869) + v);
		}


		/// <summary>
		/// Enforces a maximum length and requires every char to appear in the allowed-character
		/// resource string. An empty value passes.
		/// </summary>
		internal static void CheckDigitsMax(int maxLength, string v, string name)
		{
			if(v.Length > maxLength)
				throw new BarcodeException(30000, Text(2108179489) + name + Text(2108179505) + v);

			for(int i = 0; i < v.Length; i++)
			{
				if(!Text(2108179458).Contains(v.Substring(i, 1)))
					throw new BarcodeException(30000, Text(2108179547) + name + Text(2108179644) + v.Substring(i, 1));
			}
		}


		/// <summary>
		/// Like CheckDigitsMax but with a minimum length as well; a minimum of 1 rejects empty
		/// values.
		/// </summary>
		internal static void CheckLengthRange(int minLength, int maxLength, string v, string name)
		{
			if(v.Length < minLength || v.Length > maxLength)
				throw new BarcodeException(30000, Text(2108179489) + name + Text(2108179505) + v);

			for(int i = 0; i < v.Length; i++)
			{
				if(!Text(2108179458).Contains(v.Substring(i, 1)))
					throw new BarcodeException(30000, Text(2108179547) + name + Text(2108179644) + v.Substring(i, 1));
			}
		}


		/// <summary>
		/// Builds a regex from resource pieces placed around the length and requires the value to
		/// match it.
		/// </summary>
		internal static void CheckFixedDigits(int length, string v, string name)
		{
			if(!BarcodeSymbology.IsMatchPattern(v, Text(2108179590) + length.ToString() + Text(2108179601)))
				throw new BarcodeException(30000, Text(2108179489) + name + Text(2108179644) + v);
		}


		/// <summary>
		/// Same as CheckFixedDigits, with a minimum and a maximum length placed in the pattern.
		/// </summary>
		internal static void CheckFixedWidth(int minLength, int maxLength, string v, string name)
		{
			if(!BarcodeSymbology.IsMatchPattern(v, Text(2108179590) + minLength.ToString() + Text(2108179610) + maxLength.ToString() + Text(2108179601)))
				throw new BarcodeException(30000, Text(2108179489) + name + Text(2108179644) + v);
		}


		/// <summary>
		/// Requires exactly six chars and checks them as three two-char fields at offsets 0, 2 and
		/// 4 against resource patterns. The day pattern gets an extra piece when allowZeroDay is
		/// true.
		/// </summary>
		internal static void CheckDateYymmdd(string v, bool allowZeroDay)
		{
			if(v.Length != 6)
				throw new BarcodeException(30000, Text(2108179682) + v);

			if(!BarcodeSymbology.IsMatchPattern(v.Substring(0, 2), Text(2108179648)))
				throw new BarcodeException(30000, Text(2108179662) + v);

			string month = v.Substring(2, 2);
			if(!BarcodeSymbology.IsMatchPattern(month, Text(2108179252)))
				throw new BarcodeException(30000, Text(2108179212) + v);

			string d = Text(2108179315);
			if(allowZeroDay)
				d += Text(2108179287);

			d += Text(2108179361);
			if(!BarcodeSymbology.IsMatchPattern(v.Substring(4, 2), d))
				throw new BarcodeException(30000, Text(2108179370) + v);

			// For one particular day value, months equal to any of five resource values are
			// rejected as well.
			if(v.Substring(4, 2) == Text(2108199425))
			{
				if(month == Text(2108179343) || month == Text(2108179352) || month == Text(2108197981) || month == Text(2108179425) || month == Text(2108221221))
					throw new BarcodeException(30000, Text(2108179370) + v);
			}
		}


		/// <summary>
		/// Needs at least 13 chars. The first 13 must match the pattern, with a valid check digit
		/// as the thirteenth; any remainder goes to CheckDigitsMax with a limit of 17.
		/// </summary>
		internal static void CheckEan13Data(string v)
		{
			if(v.Length < 13)
				throw new BarcodeException(30000, Text(2108179434) + v);
			
			if(!BarcodeSymbology.IsMatchPattern(v.Substring(0, 13), Text(2108225504)))
				throw new BarcodeException(30000, Text(2108178986) + v);
			
			if(BarcodeSymbology.ComputeEanCheckDigit(v.Substring(0, 12)).ToString() != v.Substring(12, 1))
				throw new BarcodeException(30000, Text(2108179043) + v);
			
			if(v.Length > 13)
				CheckDigitsMax(17, v.Substring(13), Text(2108179118));

		}


		/// <summary>
		/// Same first-13 checks as CheckEan13Data; any remainder goes to CheckFixedWidth with 1 to
		/// 12.
		/// </summary>
		internal static void CheckUpcAData(string v)
		{
			if(v.Length < 13)
				throw new BarcodeException(30000, Text(2108179187) + v);

			if(!BarcodeSymbology.IsMatchPattern(v.Substring(0, 13), Text(2108225504)))
				throw new BarcodeException(30000, Text(2108178727) + v);

			if(BarcodeSymbology.ComputeEanCheckDigit(v.Substring(0, 12)).ToString() != v.Substring(12, 1))
				throw new BarcodeException(30000, Text(2108178708) + v);

			if(v.Length > 13)
				CheckFixedWidth(1, 12, v.Substring(13), Text(2108178771));
		}
		

		/// <summary>
		/// Needs at least 4 chars matching the pattern, and the first three must appear in
		/// currencyCodes.
		/// </summary>
		internal static void CheckValidPrefix(string v)
		{ 
			if(v.Length < 4)
				throw new BarcodeException(30000, Text(2108178828) + v);
			
			if(!BarcodeSymbology.IsMatchPattern(v, Text(2108178890)))
				throw new BarcodeException(30000, Text(2108178907) + v);

			string c = v.Substring(0, 3);
			for(int i=0; i<currencyCodes.Length;i++)
				if(currencyCodes[i] == c)
					return;

			throw new BarcodeException(30000, Text(2108178450) + c + Text(2108178550) + v);
		}


		/// <summary>
		/// Same checks as CheckValidPrefix, with its own messages for the length and pattern
		/// failures.
		/// </summary>
		internal static void CheckAllowedPrefix(string v)
		{ 
			if(v.Length < 4)
				throw new BarcodeException(30000, Text(2108178511) + v);
			
			if(!BarcodeSymbology.IsMatchPattern(v, Text(2108178890)))
				throw new BarcodeException(30000, Text(2108178671) + v);
			
			string c = v.Substring(0, 3);
			for(int i=0; i<currencyCodes.Length; i++)
				if(currencyCodes[i] == c) return;

			throw new BarcodeException(30000, Text(2108178450) + c + Text(2108178550) + v);
		}


		/// <summary>
		/// Needs exactly 17 chars matching the pattern, and the last must be the check digit of the
		/// first 16.
		/// </summary>
		internal static void CheckVinData(string v)
		{ 
			if(v.Length != 17)
				throw new BarcodeException(30000, Text(2108186376) + v);
			
			if(!BarcodeSymbology.IsMatchPattern(v, Text(2108186446)))
				throw new BarcodeException(30000, Text(2108186461) + v);
			
			if(BarcodeSymbology.ComputeEanCheckDigit(v.Substring(0, 16)).ToString() != v.Substring(v.Length - 1, 1))
				throw new BarcodeException(30000, Text(2108186524) + v);
		}
		

		/// <summary>
		/// Needs at least 7 chars. The text after the regex match's length must have 1 to 30
		/// allowed chars. The split uses only the match length, so the match is treated as starting
		/// at index 0.
		/// </summary>
		internal static void CheckPatternData(string v)
		{
			if(v.Length < 7)
				throw new BarcodeException(30000, Text(2108186157) + v);
			
			Regex reg = new Regex(Text(2108186234));
			Match m = reg.Match(v);
			if(m.Success)
			{
				string uri = v.Substring(m.Value.Length);
				CheckLengthRange(1, 30, uri, Text(2108186185));
			}
			else
				throw new BarcodeException(30000, Text(2108186343) + v);
		}


		/// <summary>
		/// Needs exactly 13 chars, a pattern match and a valid check digit; name appears in the
		/// messages.
		/// </summary>
		internal static void CheckEan13Named(string v, string name)
		{
			if(v.Length != 13)
				throw new BarcodeException(30000, Text(2108179489) + name + Text(2108179505) + v);
			
			if(!BarcodeSymbology.IsMatchPattern(v, Text(2108225504)))
				throw new BarcodeException(30000, Text(2108179489) + name + Text(2108179644) + v);
			
			if(BarcodeSymbology.ComputeEanCheckDigit(v.Substring(0, 12)).ToString() != v.Substring(v.Length - 1, 1))
				throw new BarcodeException(30000, Text(2108185860) + name + Text(2108179644) + v);
		}


		/// <summary>
		/// The first three chars must appear in countryCodes, and the remaining 1 to 9 chars must
		/// pass CheckLengthRange.
		/// </summary>
		internal static void CheckPrefixedCode(string v)
		{
			if(v.Length < 4)
				throw new BarcodeException(30000, Text(2108185958) + v);

			bool isValid = false;
			string c = v.Substring(0, 3);
			for(int i=0; i<countryCodes.Length; i++)
			{
				if(countryCodes[i] == c)
				{
					isValid = true;
					break;
				}
			}

			if(!isValid)
				throw new BarcodeException(30000, Text(2108185986) + c + Text(2108178550) + v);

			CheckLengthRange(1, 9, v.Substring(3), Text(2108186085));
		}


		/// <summary>
		/// Needs exactly three chars that together form an entry of countryCodes.
		/// </summary>
		internal static void CheckPrefixOnly(string v)
		{
			if(v.Length != 3)
				throw new BarcodeException(30000, Text(2108185646) + v);
			
			bool isValid = false;
			string c = v;
			for(int i=0; i<countryCodes.Length; i++)
			{
				if(countryCodes[i] == c)
				{
					isValid = true;
					break;
				}
			}

			if(!isValid)
				throw new BarcodeException(30000, Text(2108185986) + c + Text(2108178550) + v);
		}


		/// <summary>
		/// Checks the prefix as CheckPrefixedCode does. Then the whole value, prefix included, must
		/// pass CheckFixedWidth with 3 to 15.
		/// </summary>
		internal static void CheckPrefixFixed15(string v)
		{
			if(v.Length < 4)
				throw new BarcodeException(30000, Text(2108185624) + v);

			bool isValid = false;
			string c = v.Substring(0, 3);
			for(int i=0; i<countryCodes.Length; i++)
			{
				if(countryCodes[i] == c)
				{
					isValid = true;
					break;
				}
			}

			if(!isValid)
				throw new BarcodeException(30000, Text(2108185986) + c + Text(2108178550) + v);

			CheckFixedWidth(3, 15, v, Text(2108185679));
		}


		/// <summary>
		/// Four or six chars, checked as two-char fields. The optional third field uses the same
		/// pattern as the second.
		/// </summary>
		internal static void CheckYearMonth(string v)
		{
			if(v.Length != 4 && v.Length != 6)
				throw new BarcodeException(30000, Text(2108185779) + v);

			if(!BarcodeSymbology.IsMatchPattern(v.Substring(0, 2), Text(2108185745)))
				throw new BarcodeException(30000, Text(2108185840) + v);

			if(!BarcodeSymbology.IsMatchPattern(v.Substring(2, 2), Text(2108185807)))
				throw new BarcodeException(30000, Text(2108185347) + v);

			if(v.Length == 6 && !BarcodeSymbology.IsMatchPattern(v.Substring(4, 2), Text(2108185807)))
				throw new BarcodeException(30000, Text(2108185444) + v);
		}


		/// <summary>
		/// Ten chars: a six-char date with no zero day allowed, then four chars for CheckYearMonth.
		/// </summary>
		internal static void CheckCompositeTen(string v)
		{
			if(v.Length != 10)
				throw new BarcodeException(30000, Text(2108185413) + v);
			
			CheckDateYymmdd(v.Substring(0, 6), false);
			CheckYearMonth(v.Substring(6, 4));
		}


		/// <summary>
		/// Twelve chars: two six-char dates, neither allowing a zero day.
		/// </summary>
		internal static void CheckCompositeTwelve(string v)
		{
			if(v.Length != 12)
				throw new BarcodeException(30000, Text(2108179682) + v);

			CheckDateYymmdd(v.Substring(0, 6), false);
			CheckDateYymmdd(v.Substring(6, 6), false);
		}


		/// <summary>
		/// The whole value must match the resource pattern.
		/// </summary>
		internal static void CheckNumericOnly(string v)
		{
			if(!BarcodeSymbology.IsMatchPattern(v, Text(2108185514)))
				throw new BarcodeException(30000, Text(2108185531) + v);
		}


		/// <summary>
		/// Checks the prefix as CheckPrefixedCode does, with 1 to 27 chars after it.
		/// </summary>
		internal static void CheckPrefixVariable(string v)
		{
			if(v.Length < 4)
				throw new BarcodeException(30000, Text(2108185574) + v);

			bool isValid = false;
			string c = v.Substring(0, 3);
			for(int i=0; i<countryCodes.Length; i++)
			{
				if(countryCodes[i] == c)
				{
					isValid = true;
					break;
				}
			}

			if(!isValid)
				throw new BarcodeException(30000, Text(2108185986) + c + Text(2108178550) + v);

			CheckLengthRange(1, 27, v.Substring(3), Text(2108185141));
		}


		/// <summary>
		/// Needs at least 14 chars, and the fourteenth must be the check digit of the first 13. Any
		/// remainder must be 1 to 16 allowed chars.
		/// </summary>
		internal static void CheckGtin14(string v)
		{ 
			if(v.Length < 14)
				throw new BarcodeException(30000, Text(2108185201) + v);
			
			if(!BarcodeSymbology.IsMatchPattern(v.Substring(0, 14), Text(2108185268)))
				throw new BarcodeException(30000, Text(2108185220) + v);

			if(BarcodeSymbology.ComputeEanCheckDigit(v.Substring(0, 13)).ToString() != v.Substring(13, 1))
				throw new BarcodeException(30000, Text(2108185280) + v);

			if(v.Length > 14)
				CheckLengthRange(1, 16, v.Substring(14), Text(2108184846));
		}
		

		/// <summary>
		/// Same checks as CheckPatternData, with different messages.
		/// </summary>
		internal static void CheckPatternPrefix(string v)
		{
			if(v.Length < 7)
				throw new BarcodeException(30000, Text(2108184918) + v);
			
			Regex r = new Regex(Text(2108186234));
			Match rm = r.Match(v);
			if(rm.Success)
			{
				string X = v.Substring(rm.Value.Length);
				CheckLengthRange(1, 30, X, Text(2108184985));
			}
			else
			{
				throw new BarcodeException(30000, Text(2108184621) + v);
			}
		}


		/// <summary>
		/// Needs exactly 18 chars matching the pattern. The check digit of the first 13 chars is
		/// compared with the fourteenth char.
		/// </summary>
		internal static void CheckSscc18(string v)
		{
			if(v.Length != 18)
				throw new BarcodeException(30000, Text(2108184640) + v);
			
			if(!BarcodeSymbology.IsMatchPattern(v, Text(2108197322)))
				throw new BarcodeException(30000, Text(2108184714) + v);
			
			if(BarcodeSymbology.ComputeEanCheckDigit(v.Substring(0, 13)).ToString() != v.Substring(13, 1))
				throw new BarcodeException(30000, Text(2108184781) + v);
		}
		

		/// <summary>
		/// Needs exactly four chars: the first is checked by CheckFixedDigits with length 1, and
		/// the other three by CheckDigitsMax.
		/// </summary>
		internal static void CheckEan8(string v)
		{
			if(v.Length != 4)
				throw new BarcodeException(30000, Text(2108184430) + v);
			
			CheckFixedDigits(1, v.Substring(0, 1), Text(2108184499));
			CheckDigitsMax(3, v.Substring(1), Text(2108184559));
		}


		/// <summary>
		/// Twelve chars: a six-char date with no zero day allowed, then six chars for
		/// CheckYearMonth.
		/// </summary>
		internal static void CheckCompositeSix(string v)
		{
			if(v.Length != 12)
				throw new BarcodeException(30000, Text(2108185413) + v);
			
			CheckDateYymmdd(v.Substring(0, 6), false);
			CheckYearMonth(v.Substring(6, 6));
		}
		

		/// <summary>
		/// Same shape as CheckPatternData, with its own messages.
		/// </summary>
		internal static void CheckRegexSuffix(string v)
		{
			if(v.Length < 7)
				throw new BarcodeException(30000, Text(2108184097) + v);
			
			Regex reg = new Regex(Text(2108186234));
			Match m = reg.Match(v);
			if(m.Success)
			{
				string uri = v.Substring(m.Value.Length);
				CheckLengthRange(1, 30, uri, Text(2108184093));
			}
			else
				throw new BarcodeException(30000, Text(2108184233) + v);
		}
		

		/// <summary>
		/// Needs exactly 18 chars matching the pattern, and the last char must be the check digit
		/// of the first 17.
		/// </summary>
		internal static void CheckSsccCheck(string v)
		{
			if(v.Length != 18)
				throw new BarcodeException(30000, Text(2108184309) + v);
			
			if(!BarcodeSymbology.IsMatchPattern(v, Text(2108197322)))
				throw new BarcodeException(30000, Text(2108183860) + v);
			
			if(BarcodeSymbology.ComputeEanCheckDigit(v.Substring(0, 17)).ToString() != v.Substring(17, 1))
				throw new BarcodeException(30000, Text(2108183916) + v);
		}
		

		/// <summary>
		/// Needs 5 to 30 chars from the allowed set, and the first four must pass CheckFixedDigits
		/// with length 4.
		/// </summary>
		internal static void CheckLengthRangeData(string v)
		{
			if(v.Length < 5 || v.Length > 30)
				throw new BarcodeException(30000, Text(2108183990) + v);
			
			CheckLengthRange(1, v.Length, v, Text(2108184001));
			CheckFixedDigits(4, v.Substring(0, 4), Text(2108183609));
		}
		

		/// <summary>
		/// Needs at least three chars. The first two are checked for allowed chars, and the rest
		/// must be 1 to 28 chars.
		/// </summary>
		internal static void CheckYearSuffix(string v)
		{ 
			if(v.Length < 3)
				throw new BarcodeException(30000, Text(2108183622) + v);
			
			CheckLengthRange(1, 2, v.Substring(0, 2), Text(2108183735));
			if(v.Length > 2)
				CheckLengthRange(1, 28, v.Substring(2), Text(2108183698));
		}
		

		/// <summary>
		/// Same shape as CheckPatternData, with its own messages.
		/// </summary>
		internal static void CheckPatternSuffix(string v)
		{
			if(v.Length < 7)
				throw new BarcodeException(30000, Text(2108183792) + v);
			
			Regex r = new Regex(Text(2108186234));
			Match rm = r.Match(v);
			if(rm.Success)
			{
				string X = v.Substring(rm.Value.Length);
				CheckLengthRange(1, 30, X, Text(2108183331));
			}
			else
			{
				throw new BarcodeException(30000, Text(2108183393) + v);
			}
		}


		/// <summary>
		/// Needs exactly 18 chars matching the pattern; no check digit is verified.
		/// </summary>
		internal static void CheckPrefixedEighteen(string v)
		{
			if(v.Length != 18)
				throw new BarcodeException(30000, Text(2108183460) + v);

			if(!BarcodeSymbology.IsMatchPattern(v, Text(2108197322)))
				throw new BarcodeException(30000, Text(2108183498) + v);
		}


		/// <summary>
		/// Strips the marker and code-set chars, rebuilds "(AI)data" text, and checks each
		/// element by its AI. Failures throw BarcodeException 30000.
		/// </summary>
		internal static void ValidateEncodedData(string data)
		{
			// Markers 202 to 205 and 210 to 212 are removed first, so NormalizeDataString sees
			// plain concatenated AI data.
			string ccData = data.Replace(((char)202).ToString(), string.Empty).Replace(((char)203).ToString(), string.Empty).Replace(((char)204).ToString(), string.Empty).Replace(((char)205).ToString(), string.Empty).Replace(((char)210).ToString(), string.Empty).Replace(((char)211).ToString(), string.Empty).Replace(((char)212).ToString(), string.Empty);

			ccData = NormalizeDataString(ccData);

			int firstIndex = 0;
			if(ccData[0] == '(')
				firstIndex = 1;

			string[] parts = ccData.Substring(firstIndex).Split(new char [] {'('});
			int ri = 0;

			string dt = string.Empty;
			string st = string.Empty;
			int ix = 0;

			for (int i = 0; i < parts.Length; i++)
			{
				// dt is the AI text and st its data; ix is the numeric AI used by the range tests.
				ri = parts[i].IndexOf(')');
				dt = parts[i].Substring(0, ri);
				st = parts[i].Substring(ri + 1);
				ix = int.Parse(dt);

				// The first matching branch wins, so order matters where ranges overlap: 3540 lies
				// in both 3500 to 3579 and 3530 to 3559 and takes the earlier branch. An AI that
				// no branch names throws BarcodeException 30000.
				if (dt == Text(2108219734))
					CheckSsccFormat(st);
				else if (dt == Text(2108227195) || dt == Text(2108179343))
					CheckEan13Format(st);
				else if (dt == Text(2108217009))
					CheckDigitsMax(20, st, AiLabel(dt, 2108183146));
				else if (dt == Text(2108221221) || dt == Text(2108183110) || dt == Text(2108214449) || dt == Text(2108199471) || dt == Text(2108183119) || dt == Text(2108221230))
					CheckDateYymmdd(st, true);
				else if (dt == Text(2108183128))
					CheckFixedDigits(2, st, AiLabel(dt, 2108183201));
				else if (dt == Text(2108221204))
					CheckDigitsMax(20, st, AiLabel(dt, 2108183225));
				else if (dt == Text(2108183183))
					CheckDigitsMax(28, st, AiLabel(dt, 2108183193));
				else if (dt == Text(2108183260))
					CheckDigitsMax(30, st, AiLabel(dt, 2108182822));
				else if (dt == Text(2108182893))
					CheckDigitsMax(30, st, AiLabel(dt, 2108182903));
				else if (dt == Text(2108182501))
					CheckFixedWidth(1, 6, st, AiLabel(dt, 2108182868));
				else if (dt == Text(2108182971))
					CheckDigitsMax(20, st, AiLabel(dt, 2108182917));
				else if (dt == Text(2108180825))
					CheckDigitsMax(30, st, AiLabel(dt, 2108183016));
				else if (dt == Text(2108182984))
					CheckDigitsMax(30, st, AiLabel(dt, 2108182994));
				else if (dt == Text(2108182581))
					CheckEan13Data(st);
				else if (dt == Text(2108199527))
					CheckDigitsMax(20, st, AiLabel(dt, 2108182591));
				else if (dt == Text(2108199537))
					CheckUpcAData(st);
				else if (dt == Text(2108199480))
					CheckFixedWidth(1, 8, st, AiLabel(dt, 2108182559));
				else if (ix >= 3100 && ix <= 3169 || ix >= 3200 && ix <= 3299 || ix >= 3500 && ix <= 3579 || ix >= 3600 && ix <= 3669)
					CheckFixedDigits(6, st, AiLabel(dt, 2108182646));
				else if (ix >= 3300 && ix <= 3369 || ix >= 3400 && ix <= 3499 || ix >= 3530 && ix <= 3559 || ix >= 3620 && ix <= 3699)
					CheckFixedDigits(6, st, AiLabel(dt, 2108182604));
				else if (ix >= 3370 && ix <= 3379)
					CheckFixedDigits(6, st, AiLabel(dt, 2108182693));
				else if (dt == Text(2108182664))
					CheckFixedWidth(1, 8, st, AiLabel(dt, 2108182673));
				else if (ix >= 3900 && ix <= 3909)
					CheckFixedWidth(1, 15, st, AiLabel(dt, 2108182731));
				else if (ix >= 3910 && ix <= 3919)
					CheckValidPrefix(st);
				else if (ix >= 3920 && ix <= 3929)
					CheckFixedWidth(1, 15, st, AiLabel(dt, 2108190514));
				else if (ix >= 3930 && ix <= 3939)
					CheckAllowedPrefix(st);
				else if (ix >= 3940 && ix <= 3949)
					CheckFixedDigits(4, st, Text(2108190571));
				else if (ix >= 3950 && ix <= 3959)
					CheckFixedDigits(4, st, Text(2108190545));
				else if (dt == Text(2108182189))
					CheckLengthRange(1, 30, st, AiLabel(dt, 2108190701));
				else if (dt == Text(2108190264))
					CheckPatternData(st);
				else if (dt == Text(2108190210))
					CheckVinData(st);
				else if (dt == Text(2108190220))
					CheckLengthRange(1, 30, st, AiLabel(dt, 2108190230));
				else if (dt == Text(2108182165))
					CheckEan13Named(st, Text(2108190315));
				else if (dt == Text(2108190301))
					CheckEan13Named(st, Text(2108190375));
				else if (dt == Text(2108190361))
					CheckEan13Named(st, Text(2108190435));
				else if (dt == Text(2108190415))
					CheckEan13Named(st, Text(2108190425));
				else if (dt == Text(2108182175))
					CheckEan13Named(st, Text(2108189978));
				else if (dt == Text(2108190047))
					CheckEan13Named(st, Text(2108190121));
				else if (dt == Text(2108190109))
					CheckEan13Named(st, Text(2108190183));
				else if (dt == Text(2108182249))
					CheckEan13Named(st, Text(2108190167));
				else if (dt == Text(2108189696))
					CheckLengthRange(1, 20, st, AiLabel(dt, 2108189706));
				else if (dt == Text(2108189780))
					CheckPrefixedCode(st);
				else if (dt == Text(2108182269) || dt == Text(2108189790) || dt == Text(2108189864) || dt == Text(2108182215))
					CheckPrefixOnly(st);
				else if (dt == Text(2108189874))
					CheckPrefixFixed15(st);
				else if (dt == Text(2108189884))
					CheckLengthRange(1, 3, st, AiLabel(dt, 2108189830));
				else if (dt == Text(2108189890))
					CheckLengthRange(1, 35, st, AiLabel(dt, 2108189901));
				else if (dt == Text(2108189495))
					CheckLengthRange(1, 35, st, AiLabel(dt, 2108189442));
				else if (dt == Text(2108189548))
					CheckLengthRange(1, 70, st, AiLabel(dt, 2108189559));
				else if (dt == Text(2108189603))
					CheckLengthRange(1, 70, st, AiLabel(dt, 2108189614));
				else if (dt == Text(2108189594))
					CheckLengthRange(1, 70, st, AiLabel(dt, 2108189669));
				else if (dt == Text(2108189641))
					CheckLengthRange(1, 70, st, AiLabel(dt, 2108189652));
				else if (dt == Text(2108189242))
					CheckLengthRange(1, 70, st, AiLabel(dt, 2108189189));
				else if (dt == Text(2108189289))
					CheckDigitsMax(2, st, AiLabel(dt, 2108189300));
				else if (dt == Text(2108189278))
					CheckLengthRange(1, 30, st, AiLabel(dt, 2108189353));
				else if (dt == Text(2108189335))
					CheckLengthRange(1, 35, st, AiLabel(dt, 2108189410));
				else if (dt == Text(2108189377))
					CheckLengthRange(1, 35, st, AiLabel(dt, 2108189388));
				else if (dt == Text(2108188971))
					CheckLengthRange(1, 70, st, AiLabel(dt, 2108188982));
				else if (dt == Text(2108188951))
					CheckLengthRange(1, 70, st, AiLabel(dt, 2108189026));
				else if (dt == Text(2108188995))
					CheckLengthRange(1, 70, st, AiLabel(dt, 2108189006));
				else if (dt == Text(2108189095))
					CheckLengthRange(1, 70, st, AiLabel(dt, 2108189106));
				else if (dt == Text(2108189069))
					CheckLengthRange(1, 70, st, AiLabel(dt, 2108189080));
				else if (dt == Text(2108189169))
					CheckDigitsMax(2, st, AiLabel(dt, 2108189180));
				else if (dt == Text(2108189147))
					CheckLengthRange(1, 20, st, AiLabel(dt, 2108188710));
				else if (dt == Text(2108188676))
					CheckLengthRange(1, 30, st, AiLabel(dt, 2108188687));
				else if (dt == Text(2108188786))
					CheckLengthRange(1, 35, st, AiLabel(dt, 2108188797));
				else if (dt == Text(2108188766))
					CheckFixedDigits(1, st, AiLabel(dt, 2108188841));
				else if (dt == Text(2108188806))
					CheckFixedDigits(1, st, AiLabel(dt, 2108188817));
				else if (dt == Text(2108188913))
					CheckFixedDigits(1, st, AiLabel(dt, 2108188924));
				else if (dt == Text(2108188892))
					CheckFixedDigits(10, st, AiLabel(dt, 2108188455));
				else if (dt == Text(2108188429))
					CheckFixedDigits(10, st, AiLabel(dt, 2108188440));
				else if (dt == Text(2108188541))
					CheckFixedDigits(6, st, AiLabel(dt, 2108188488));
				else if (dt == Text(2108188509))
					CheckFixedDigits(13, st, AiLabel(dt, 2108188584));
				else if (dt == Text(2108188552))
					CheckLengthRange(1, 30, st, AiLabel(dt, 2108188563));
				else if (dt == Text(2108188617))
					CheckCompositeTen(st);
				else if (dt == Text(2108188628))
					CheckFixedWidth(1, 4, st, AiLabel(dt, 2108188639));
				else if (dt == Text(2108188214))
					CheckLengthRange(1, 12, st, AiLabel(dt, 2108188161));
				else if (dt == Text(2108188180))
					CheckDateYymmdd(st, false);
				else if (dt == Text(2108188191))
					CheckCompositeTwelve(st);
				else if (dt == Text(2108188266))
					CheckLengthRange(1, 3, st, AiLabel(dt, 2108188277));
				else if (dt == Text(2108188250))
					CheckLengthRange(1, 10, st, AiLabel(dt, 2108188325));
				else if (dt == Text(2108188351))
					CheckNumericOnly(st);
				else if (ix >= 7020 && ix <= 7022)
				{
					// 7020 to 7022 share the same length limits and differ only in the label
					// suffix.
					string suffix = Text(2108188298);
					if (ix == 7021)
						suffix = Text(2108188389);
					if (ix == 7022)
						suffix = Text(2108188413);
					CheckLengthRange(1, 20, st, AiLabel(dt, 2108188371) + suffix);
				}
				else if (ix == 7023)
					CheckLengthRangeData(st);
				else if (ix >= 7030 && ix <= 7039)
					CheckPrefixVariable(st);
				else if (ix >= 710 && ix <= 715)
					CheckLengthRange(1, 20, st, AiLabel(dt, 2108188380));
				else if (dt == Text(2108187924))
					CheckEan8(st);
				else if (dt == Text(2108187935))
					CheckFixedDigits(14, st, Text(2108188010));
				else if (dt == Text(2108188081))
					CheckLengthRange(1, 20, st, AiLabel(dt, 2108188092));
				else if (dt == Text(2108188137))
					CheckGtin14(st);
				else if (dt == Text(2108221213))
					CheckPatternPrefix(st);
				else if (dt == Text(2108188148))
					CheckFixedDigits(6, st, Text(2108188159));
				else if (dt == Text(2108188127))
					CheckSscc18(st);
				else if (dt == Text(2108187690))
					CheckLengthRange(1, 34, st, AiLabel(dt, 2108187701));
				else if (dt == Text(2108187750))
					CheckCompositeSix(st);
				else if (dt == Text(2108187761))
					CheckRegexSuffix(st);
				else if (dt == Text(2108187772))
					CheckFixedWidth(1, 12, st, AiLabel(dt, 2108187719));
				else if (dt == Text(2108187833))
					CheckLengthRange(1, 20, st, AiLabel(dt, 2108187780));
				else if (dt == Text(2108187805))
					CheckLengthRange(1, 30, st, AiLabel(dt, 2108187880));
				else if (dt == Text(2108187850) || dt == Text(2108187861))
					CheckSsccCheck(st);
				else if (dt == Text(2108187424))
					CheckFixedWidth(1, 10, st, AiLabel(dt, 2108187435));
				else if (dt == Text(2108187419))
					CheckLengthRange(1, 25, st, AiLabel(dt, 2108187494));
				else if (dt == Text(2108187468))
					CheckLengthRange(1, 70, st, AiLabel(dt, 2108187479));
				else if (dt == Text(2108187539))
					CheckFixedDigits(4, st, AiLabel(dt, 2108187550));
				else if (dt == Text(2108187585))
					CheckLengthRange(1, 70, st, AiLabel(dt, 2108187596));
				else if (dt == Text(2108221239))
					CheckLengthRange(1, 30, st, AiLabel(dt, 2108187179));
				else if (ix >= 91 && ix <= 99)
					CheckLengthRange(1, 30, st, AiLabel(dt, 2108187240));
				else if (dt == Text(2108187213))
					CheckLengthRange(1, 70, st, AiLabel(dt, 2108187224));
				else if (ix >= 7230 && ix <= 7239)
					CheckYearSuffix(st);
				else if (dt == Text(2108187294))
					CheckLengthRange(1, 20, st, AiLabel(dt, 2108187369));
				else if (dt == Text(2108187389))
					CheckLengthRange(1, 50, st, AiLabel(dt, 2108187336));
				else if (dt == Text(2108186932))
					CheckPrefixedEighteen(st);
				else
					throw new BarcodeException(30000, Text(2108186943) + dt);
			}
		}
		
	}
