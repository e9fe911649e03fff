/*
 * Builds a GS1-128 linear barcode and can stack a second symbology above it as a composite part;
 * it also checks Application Identifier (AI) data. InitializeLayout splits the input on '|',
 * validates the linear part and then calls CreateBarcode. CreateBarcode normalizes AI text with
 * ConvertAiToData and turns it into Code 128 codeword characters with Format8 or Format82. It then
 * appends the modulo-103 checksum and adds one pattern per codeword. The static tables (codeword
 * patterns, AI lengths, prefix lists) are written only in the type initializer and are shared by
 * every instance. When CompositeLevel is above zero, a Pdf417Symbol, MicroPdf417Encoder or
 * Pdf417Encoder2 is built from the composite text, and its bars are merged with the linear bars,
 * with a separator row between them.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;

using Neodynamic.SDK.Printing;

/// <summary>
///  GS1-128 (formerly known as UCC/EAN-128 and still widely used with this name) is a subset of Code 128, 
///  which is used extensively in shipping containers and monetary coupons and other small labels. 
///  The "numeric keys" for GS1-128 are called Application Identifiers or AIs for short.
/// </summary>
internal class AddOnCodeHelper : BarcodeSymbology2
{
    /// <summary>
    /// Bar patterns indexed by codeword value. The type initializer loads 106 entries, so valid
    /// indices are 0..105. Besides the data values, this range covers the letters this class uses
    /// as control codewords: 'c', 'd' and 'e' (99..101) as set switches, 'f' (102) as FNC1, and
    /// 'g', 'h' and 'i' (103..105) as start codes.
    /// </summary>
    private static string[] _codePatterns;

    /// <summary>
    /// Caption text that CreateBarcode builds only when GetUseChecksum is true. It holds AI groups
    /// in parentheses as produced by ExpandVariableAis or FormatAiString, not the raw codeword
    /// characters.
    /// </summary>
    protected string EncodedText;

    //table with all valid AI values and their data lengths
    private static Hashtable _ais2d_values = new Hashtable();

    /// <summary>
    /// Options string that is passed with every codeword pattern to AddPattern. It is loaded once
    /// in the type initializer.
    /// </summary>
    private static string _patternOptions;

    /// <summary>
    /// Length of the linear codeword string plus two, set by CreateBarcode only when CompositeLevel
    /// is above zero. The composite part is built only when this is at least 9. It becomes the
    /// column count at level 3 and drives the horizontal offset at levels 1 and 2.
    /// </summary>
    internal int ContentLength;

    /// <summary>
    /// InitializeLayout resets this to 0 when there is no composite text, and CreateBarcode raises
    /// it to 2 or 3 when building the composite part at a lower level throws.
    /// </summary>
    internal short CompositeLevel; //0=linear only, 1..3=composite levels

    /// <summary>
    /// When true, Validate runs the full AI value checks instead of the character check. It is
    /// changed only through SetComposite.
    /// </summary>
    private bool _isComposite;

    /// <summary>
    /// Three-character codes that ValidateIssuerPrefix and ValidateIssuerPrefixChecked compare, by
    /// exact string equality, with the first three characters of a value.
    /// </summary>
    private static string[] _issuerPrefixes;
    /// <summary>
    /// Three-character codes searched by IsKnownPrefix for the prefixed-value validators, for
    /// example ValidateNumberWithPrefix and ValidatePrefixedAlnum.
    /// </summary>
    private static string[] _prefixes;

    /// <summary>
    /// Composite text taken from the input after the first '|' in InitializeLayout. It stays empty
    /// when the input has no '|' and is what the composite symbology encodes.
    /// </summary>
    private string _textToShowOnTop = String.Empty;

    /// <summary>
    /// Runs once before the type is first used. Every table here is static, so all instances read
    /// the same arrays and Hashtable.
    /// </summary>
    static AddOnCodeHelper()
    {
        // These resource lookups run before any instance exists. An exception thrown here surfaces
        // as a TypeInitializationException, and the class cannot be used afterwards.
        _patternOptions = Res(1460770860);

        _issuerPrefixes = LoadStrings(new int[] {
            1460739645, 1460789574, 1460739587, 1460771712, 1460739593, 1460789574, 1460739615, 1460739557, 1460739557, 1460771664,
            1460739563, 1460739569, 1460739527, 1460789574, 1460739533, 1460739539, 1460739545, 1460739503, 1460739509, 1460739515,
            1460789574, 1460739457, 1460739479, 1460739485, 1460739427, 1460739433, 1460739455, 1460739397, 1460739593, 1460789580,
            1460739403, 1460739409, 1460739367, 1460739593, 1460739373, 1460739379, 1460739479, 1460739385, 1460771504, 1460739343,
            1460739349, 1460739355, 1460739297, 1460739349, 1460739349, 1460739319, 1460739325, 1460739267, 1460739527, 1460739527,
            1460739273, 1460739295, 1460739237, 1460739243, 1460739349, 1460739249, 1460739207, 1460739479, 1460739213, 1460739219,
            1460739225, 1460739183, 1460789574, 1460771438, 1460739189, 1460739195, 1460739557, 1460739137, 1460739593, 1460739159,
            1460771368, 1460739593, 1460739349, 1460771344, 1460789574, 1460771332, 1460789574, 1460739165, 1460739189, 1460739107,
            1460789574, 1460789574, 1460789574, 1460739113, 1460789574, 1460739349, 1460739135, 1460739077, 1460789574, 1460739083,
            1460739089, 1460789574, 1460739189, 1460739557, 1460789574, 1460739593, 1460771260, 1460739047, 1460739053, 1460739479,
            1460739059, 1460771184, 1460739593, 1460739527, 1460789574, 1460739065, 1460739023, 1460739029, 1460739035, 1460739427,
            1460738977, 1460738999, 1460739005, 1460738947, 1460789574, 1460739047, 1460738953, 1460789574, 1460738975, 1460738917,
            1460739047, 1460738923, 1460738929, 1460738887, 1460739527, 1460738893, 1460738899, 1460738905, 1460738863, 1460738869,
            1460789574, 1460738875, 1460738817, 1460738839, 1460738845, 1460738787, 1460738793, 1460789574, 1460789574, 1460738815,
            1460738757, 1460738763, 1460738769, 1460738727, 1460738733, 1460739479, 1460789574, 1460739593, 1460789574, 1460738739,
            1460738745, 1460789574, 1460738703, 1460738709, 1460738715, 1460739593, 1460738657, 1460789574, 1460738679, 1460789574,
            1460739557, 1460738685, 1460738627, 1460797400, 1460738633, 1460738839, 1460739527, 1460738655, 1460789574, 1460739113,
            1460739249, 1460738597, 1460739479, 1460738603, 1460739249, 1460739527, 1460739593, 1460739409, 1460738609, 1460738567,
            1460739593, 1460738573, 1460739593, 1460738579, 1460738585, 1460738543, 1460738549, 1460739249, 1460738555, 1460789574,
            1460739593, 1460738497, 1460789574, 1460738519, 1460738525, 1460738467, 1460789574, 1460738473, 1460739557, 1460739557,
            1460789574, 1460789574, 1460739557, 1460738495, 1460789574, 1460738437, 1460738443, 1460739479, 1460738449, 1460738407,
            1460738413, 1460738419, 1460739183, 1460738425, 1460789574, 1460789574, 1460738383, 1460738389, 1460738839, 1460738395,
            1460789574, 1460738337, 1460738359, 1460738365, 1460739409, 1460738307, 1460738313, 1460738793, 1460738335, 1460738277,
            1460738283, 1460738289, 1460738247, 1460738253, 1460738259, 1460739593, 1460739479, 1460739249, 1460738265, 1460738223,
            1460738229, 1460738235, 1460738177, 1460739593, 1460739527, 1460738199, 1460738205, 1460738147, 1460739047, 1460739593,
            1460739593, 1460738153, 1460738175, 1460738117, 1460738123, 1460738129, 1460738087, 1460738093, 1460739593, 1460739593,
            1460739113, 1460738685, 1460738099, 1460738105, 1460738063, 1460738069, 1460738075, 1460733921, 1460733943, 1460733949,
            1460733891, 1460733897, 1460733919, 1460733861, 1460733867 });

        _prefixes = LoadStrings(new int[] {
            1460733873, 1460739587, 1460771712, 1460733831, 1460771740, 1460733837, 1460733843, 1460771764, 1460733849, 1460771664,
            1460739563, 1460739569, 1460739527, 1460733807, 1460771658, 1460739539, 1460739545, 1460739503, 1460739509, 1460771552,
            1460733813, 1460739457, 1460733819, 1460739485, 1460739433, 1460739455, 1460733761, 1460733783, 1460739403, 1460733789,
            1460733731, 1460733737, 1460739373, 1460771628, 1460733759, 1460739385, 1460739343, 1460771580, 1460739355, 1460771504,
            1460739297, 1460733701, 1460733707, 1460739319, 1460739267, 1460733713, 1460733671, 1460739273, 1460739237, 1460733677,
            1460733683, 1460733689, 1460739207, 1460739213, 1460739219, 1460733647, 1460733653, 1460771438, 1460733659, 1460739189,
            1460739195, 1460771392, 1460739137, 1460733601, 1460739159, 1460771368, 1460733623, 1460771344, 1460771302, 1460771338,
            1460739165, 1460733629, 1460739107, 1460733571, 1460733577, 1460792803, 1460733599, 1460733541, 1460733547, 1460739135,
            1460733553, 1460733511, 1460733517, 1460739089, 1460771308, 1460733523, 1460733529, 1460771232, 1460733487, 1460771260,
            1460733493, 1460739053, 1460733499, 1460739059, 1460771184, 1460733441, 1460733463, 1460739065, 1460739023, 1460739029,
            1460739035, 1460739427, 1460738977, 1460739005, 1460738947, 1460733469, 1460733411, 1460738953, 1460733417, 1460738975,
            1460738917, 1460733439, 1460738923, 1460738929, 1460738887, 1460733381, 1460738893, 1460738899, 1460738905, 1460738863,
            1460738869, 1460733387, 1460738875, 1460738817, 1460738845, 1460738787, 1460733393, 1460733351, 1460733357, 1460738815,
            1460738757, 1460733363, 1460738769, 1460738727, 1460738733, 1460733369, 1460733327, 1460733333, 1460733339, 1460738739,
            1460738745, 1460733281, 1460738709, 1460733303, 1460738657, 1460733309, 1460738679, 1460733251, 1460733257, 1460738685,
            1460733279, 1460797400, 1460738633, 1460733221, 1460738655, 1460733227, 1460733233, 1460739249, 1460738597, 1460733191,
            1460738603, 1460733197, 1460733203, 1460733209, 1460739409, 1460738609, 1460738567, 1460733167, 1460733173, 1460733179,
            1460738579, 1460738585, 1460738543, 1460738549, 1460733121, 1460733143, 1460733149, 1460733091, 1460738497, 1460733097,
            1460738525, 1460738467, 1460733119, 1460733061, 1460738473, 1460733067, 1460733073, 1460733031, 1460733037, 1460733043,
            1460738495, 1460733049, 1460738437, 1460738443, 1460733007, 1460733013, 1460738407, 1460738413, 1460738419, 1460733019,
            1460732961, 1460732983, 1460738383, 1460738389, 1460738839, 1460732989, 1460738395, 1460732931, 1460738337, 1460732937,
            1460732959, 1460732901, 1460738307, 1460738313, 1460738793, 1460738283, 1460732907, 1460732913, 1460738253, 1460738259,
            1460732871, 1460732877, 1460732883, 1460738265, 1460738223, 1460738229, 1460732889, 1460732847, 1460732853, 1460732859,
            1460738199, 1460732801, 1460738147, 1460739047, 1460739593, 1460732823, 1460738175, 1460738123, 1460738129, 1460732829,
            1460738093, 1460732771, 1460732777, 1460732799, 1460732741, 1460732747, 1460732753, 1460732711, 1460732717 });

        //Fill _ais2d_values table
        // -1 means AI has variable length
        _ais2d_values[0] = 20;
        // Fixed lengths count the AI digits as well as the value. ConvertAiToData compares AI text
        // length plus value length with the entry, and FormatAiString subtracts the AI digit count
        // from it. For example, key 11 with 8 allows a six-character value after the two AI
        // digits, and key 3100 with 10 allows six characters after four digits.
        _ais2d_values[1] = 16;
        _ais2d_values[2] = 16;
        _ais2d_values[10] = -1;
        _ais2d_values[11] = 8;
        _ais2d_values[12] = 8;
        _ais2d_values[13] = 8;
        _ais2d_values[15] = 8;
        _ais2d_values[16] = 8;
        _ais2d_values[17] = 8;
        _ais2d_values[20] = 4;
        _ais2d_values[21] = -1;
        _ais2d_values[22] = -1;
        _ais2d_values[23] = -1;
        _ais2d_values[235] = -1;
        _ais2d_values[240] = -1;
        _ais2d_values[241] = -1;
        _ais2d_values[242] = -1;
        _ais2d_values[243] = -1;
        _ais2d_values[250] = -1;
        _ais2d_values[251] = -1;
        _ais2d_values[252] = -1;
        _ais2d_values[253] = -1;
        _ais2d_values[254] = -1;
        _ais2d_values[255] = -1;
        _ais2d_values[30] = -1;
        // Every four-digit key from 3100 to 3699 gets 10, meaning four AI digits plus a
        // six-character value.
        for (int i = 3100; i < 3700; i++)
            _ais2d_values[i] = 10;

        _ais2d_values[37] = -1;
        // Keys 3900 through 3939 are all variable length, so ConvertAiToData inserts a char 200
        // separator after them when another group follows.
        for (int i = 3900; i < 3940; i++)
            _ais2d_values[i] = -1;

        _ais2d_values[3940] = 8;
        _ais2d_values[3941] = 8;
        _ais2d_values[3950] = 8;
        _ais2d_values[3951] = 8;
        _ais2d_values[3952] = 8;
        _ais2d_values[3953] = 8;
        _ais2d_values[400] = -1;
        _ais2d_values[401] = -1;
        _ais2d_values[402] = 20;
        _ais2d_values[403] = -1;
        // Keys 410 through 417 get 16, which is three AI digits plus 13 value characters.
        for (int i = 410; i <= 417; i++)
            _ais2d_values[i] = 16;
        _ais2d_values[420] = -1;
        _ais2d_values[421] = -1;
        _ais2d_values[422] = 6;
        _ais2d_values[423] = -1;
        _ais2d_values[424] = 6;
        _ais2d_values[425] = 6;
        _ais2d_values[426] = 6;
        _ais2d_values[427] = -1;
        // The whole 4300..4326 block is first marked variable. The assignments that follow
        // overwrite selected keys with fixed lengths, so they must stay after this loop or the
        // loop would reset them to -1.
        for (int i = 4300; i <= 4326; i++)
            _ais2d_values[i] = -1;
        // A chained assignment gives both keys the same value; here 4307 and 4317 become fixed at
        // 6.
        _ais2d_values[4307] = _ais2d_values[4317] = 6;
        _ais2d_values[4321] = _ais2d_values[4322] = _ais2d_values[4323] = 5;
        _ais2d_values[4324] = _ais2d_values[4325] = 14;
        _ais2d_values[4326] = 10;
        _ais2d_values[7001] = 17;
        _ais2d_values[7002] = -1;
        _ais2d_values[7003] = 14;
        _ais2d_values[7004] = -1;
        _ais2d_values[7005] = -1;
        _ais2d_values[7006] = 10;
        _ais2d_values[7007] = -1;
        _ais2d_values[7008] = -1;
        _ais2d_values[7009] = -1;
        _ais2d_values[7010] = -1;
        for (int i = 7020; i <= 7023; i++)
            _ais2d_values[i] = -1;

        // Keys 7030 through 7039 are variable, matching the range that
        // ValidateApplicationIdentifiers sends to ValidatePrefixedAlnum.
        for (int i = 7030; i < 7040; i++)
            _ais2d_values[i] = -1;
        _ais2d_values[7040] = 8;

        _ais2d_values[710] = -1;
        _ais2d_values[711] = -1;
        _ais2d_values[712] = -1;
        _ais2d_values[713] = -1;
        _ais2d_values[714] = -1;
        _ais2d_values[715] = -1;
        for (int i = 7230; i < 7240; i++)
            _ais2d_values[i] = -1;
        _ais2d_values[7240] = -1;

        // Key 8001 with 18 means four AI digits plus 14 value characters.
        _ais2d_values[8001] = 18;
        _ais2d_values[8002] = -1;
        _ais2d_values[8003] = -1;
        _ais2d_values[8004] = -1;
        _ais2d_values[8005] = 10;
        _ais2d_values[8006] = 22;
        _ais2d_values[8007] = -1;
        _ais2d_values[8008] = -1;
        _ais2d_values[8009] = -1;
        _ais2d_values[8010] = -1;
        _ais2d_values[8011] = -1;
        _ais2d_values[8012] = -1;
        _ais2d_values[8013] = -1;
        _ais2d_values[8017] = -1;
        _ais2d_values[8018] = 22;
        _ais2d_values[8019] = -1;
        _ais2d_values[8020] = -1;
        _ais2d_values[8026] = 22;
        _ais2d_values[8100] = 10;
        _ais2d_values[8101] = 14;
        _ais2d_values[8102] = 6;
        _ais2d_values[8110] = -1;
        _ais2d_values[8111] = 8;
        _ais2d_values[8112] = -1;
        _ais2d_values[8113] = -1;
        _ais2d_values[8200] = -1;
        // Keys 90 through 99 are variable length; ValidateApplicationIdentifiers checks 91..99 as
        // 1..30 characters.
        for (int i = 90; i < 100; i++)
            _ais2d_values[i] = -1;

        // The pattern table is loaded last. CreateBarcode indexes it with the numeric value of
        // every codeword character, including the checksum.
        _codePatterns = LoadStrings(new int[] {
            1460766342, 1460766347, 1460766364, 1460766305, 1460766322, 1460766279, 1460766280, 1460766301, 1460766254, 1460766259,
            1460766212, 1460766217, 1460766234, 1460766191, 1460766192, 1460766149, 1460766166, 1460766171, 1460766124, 1460766129,
            1460766082, 1460766103, 1460766104, 1460766061, 1460766078, 1460766019, 1460766036, 1460766041, 1460765994, 1460766015,
            1460765952, 1460765973, 1460765926, 1460765931, 1460765948, 1460765889, 1460765906, 1460765863, 1460765864, 1460765885,
            1460765838, 1460765843, 1460765796, 1460765801, 1460765818, 1460765775, 1460765776, 1460765733, 1460765750, 1460765755,
            1460765708, 1460765713, 1460765666, 1460765687, 1460765688, 1460765645, 1460765662, 1460765603, 1460765620, 1460765625,
            1460765578, 1460765599, 1460765536, 1460765557, 1460765510, 1460765515, 1460765532, 1460765473, 1460765490, 1460765447,
            1460765448, 1460765469, 1460765422, 1460765427, 1460765380, 1460765385, 1460765402, 1460765359, 1460765360, 1460765317,
            1460765334, 1460765339, 1460765292, 1460765297, 1460765250, 1460765271, 1460765272, 1460765229, 1460765246, 1460765187,
            1460765204, 1460765209, 1460765162, 1460765183, 1460765120, 1460765141, 1460765094, 1460765099, 1460765116, 1460765057,
            1460765074, 1460765031, 1460765032, 1460765053, 1460765006, 1460765011 });
    }

    public AddOnCodeHelper()
    {
    }

    /// <summary>
    /// Every resource string in this class comes through here. The integer is an opaque key passed
    /// to ResourceStrings2.GetString.
    /// </summary>
    private static string Res(int id)
    {
        return ResourceStrings2.GetString(id);
    }

    /// <summary>
    /// Returns an array of the same length and order as ids, so result[i] is the string for ids[i].
    /// A repeated id yields the same string again at each of its positions.
    /// </summary>
    private static string[] LoadStrings(int[] ids)
    {
        string[] result = new string[ids.Length];
        for (int i = 0; i < ids.Length; i++)
            result[i] = Res(ids[i]);
        return result;
    }

    /// <summary>
    /// Returns false for AIs not in the table, so callers treat unknown AIs as not variable. Only
    /// an entry of exactly -1 counts as variable.
    /// </summary>
    protected static bool IsVariableLengthAi(int ai)
    {
        if (!_ais2d_values.ContainsKey(ai))
            return false;

        return (int)_ais2d_values[ai] == -1;
    }

    public bool IsComposite()
    {
        return _isComposite;
    }

    /// <summary>
    /// Must be set before InitializeLayout, because Validate reads this flag during that call.
    /// </summary>
    public void SetComposite(bool value)
    {
        _isComposite = value;
    }

    internal override void InitializeLayout()
    {
        // A null or empty input is rejected with code 10000 before any splitting.
        if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
            throw (new BarcodeException(10000));

        //split data parts if this is a composite string
        string[] dataParts = GetBarcodeData().Split('|');
        // Only the text before the first '|' is kept as barcode data. Later GetBarcodeData calls
        // in CreateBarcode therefore see the linear part only, and anything after a second '|' is
        // dropped.
        base.SetBarcodeData(dataParts[0]);
        _textToShowOnTop = (dataParts.Length > 1) ? dataParts[1] : String.Empty;

        // A linear part that fails Validate raises code 11000. In composite mode the AI checks may
        // throw their own BarcodeException 30000 first.
        if (!Validate(GetBarcodeData()))
            throw (new BarcodeException(11000));

        if (_textToShowOnTop.Length > 0)
        {
            // In composite mode Validate either returns true or throws, so this reset to
            // linear-only happens only when the character check rejects the composite text.
            if (!this.Validate(_textToShowOnTop))
                CompositeLevel = 0;
        }
        else
            CompositeLevel = 0; //no composite string passed

        // The base layout is initialized before CreateBarcode adds patterns. The level-3 fallback
        // in CreateBarcode repeats this same pair of calls.
        base.InitializeLayout();

        CreateBarcode();
    }

    public virtual bool Validate(string data)
    {
        // Composite mode validates the AI values, which throw on the first bad value, and then
        // reports success.
        if (IsComposite())
        {
            ValidateApplicationIdentifiers(data);
            return true;
        }

        // Non-composite mode checks only that every character belongs to the accepted set.
        return AreCharactersValid(data);
    }

    protected virtual void CreateBarcode()
    {
        string tmpCodeString;

        // A first character of 210, 211 or 212 (the Latin-1 letters Ò, Ó and Ô, which Format82
        // maps to the start letters) selects explicit set handling. Otherwise Format8 chooses the
        // sets itself. InitializeLayout has already rejected empty data, so index 0 exists.
        if ((GetBarcodeData()[0] == 210) || (GetBarcodeData()[0] == 211) || (GetBarcodeData()[0] == 212))
        {
            tmpCodeString = Format82(ConvertAiToData(GetBarcodeData()));
        }
        else
            tmpCodeString = Format8(ConvertAiToData(GetBarcodeData()));

        // The attribute stores the codeword string before any composite suffix and before the
        // checksum.
        GetAttributes()[Res(1460796380)] = tmpCodeString;

        if (CompositeLevel > 0)
        {
            //detect the last set from the tmpCodeString
            char cc = ' ';
            // Scans backwards for the last start or switch letter, so cc ends up as the code set
            // active at the end of the symbol. It stays a space if none is found.
            for (int i = tmpCodeString.Length - 1; i >= 0; i--)
            {
                if (
                    tmpCodeString[i] == 'g' ||
                    tmpCodeString[i] == 'h' ||
                    tmpCodeString[i] == 'i' ||
                    tmpCodeString[i] == 'c' ||
                    tmpCodeString[i] == 'd' ||
                    tmpCodeString[i] == 'e'
                    )
                {
                    cc = tmpCodeString[i];
                    break;
                }
            }

            // Each set group appends one of three resource sequences, and whether CompositeLevel
            // is 3 decides which one. The same three sequences are rotated across the three set
            // groups.
            if (cc == 'g' || cc == 'e')
            {
                if (CompositeLevel == 3)
                    tmpCodeString += Res(1460732723);
                else
                    tmpCodeString += Res(1460732731);
            }
            else if (cc == 'h' || cc == 'd')
            {
                if (CompositeLevel == 3)
                    tmpCodeString += Res(1460732675);
                else
                    tmpCodeString += Res(1460732723);
            }
            else if (cc == 'i' || cc == 'c')
            {
                if (CompositeLevel == 3)
                    tmpCodeString += Res(1460732731);
                else
                    tmpCodeString += Res(1460732675);
            }

            // For example, a 10-character string after the suffix gives ContentLength 12. The
            // suffix is already included, so it also takes part in the checksum below.
            ContentLength = tmpCodeString.Length + 2;
        }

        //Compute the checksum by summing the code word with their position
        //starting with 1 for the left and adding them
        int chkSum = tmpCodeString[0]; // Start character is in position 0 but as it is the start character so it has a position value = 1

        // Each codeword after the start is weighted by its position, so the second character
        // counts once, the third twice, and so on.
        for (int i = 1; i < tmpCodeString.Length; i++)
        {
            chkSum += (i * tmpCodeString[i]);
        }

        // Worked example: Format8 of "12" gives 'i', 'f', (char)12. The sum is 105 + 1*102 + 2*12
        // = 231, and 231 % 103 = 25, so codeword 25 is appended.
        chkSum %= 103;

        // The remainder is below 103, so the checksum character is always a valid index into the
        // 106 patterns.
        tmpCodeString += ((char)chkSum).ToString();

        for (int i = 0; i < tmpCodeString.Length; i++)
        {
            // Each character's numeric value is the pattern index, so every character produced by
            // Format8 or Format82 must be below 106.
            AddPattern(_codePatterns[tmpCodeString[i]], _patternOptions);
        }
        // A closing pattern with its own options from resources, added after the checksum pattern.
        AddPattern(Res(1460764964), Res(1460766713));

        // The caption is built from the original barcode data, not from the codeword string.
        if (GetUseChecksum())
        {
            // Data matching the resource pattern goes through ExpandVariableAis after its char 200
            // separators are removed. Other data is split into AIs by FormatAiString.
            if (Regex.IsMatch(GetBarcodeData(), Res(1460776799)))
                EncodedText = ExpandVariableAis(GetBarcodeData().Replace(((char)200).ToString(), String.Empty));
            else
                EncodedText = FormatAiString(GetBarcodeData());

            SetCaption(EncodedText);
        }

        // The composite part is built only at a positive level with at least 9 in ContentLength.
        // Shorter linear content stays linear-only even when composite text was given.
        if (CompositeLevel > 0 && ContentLength >= 9)
        {
            BarcodeSymbology2 composite = null;

            if (CompositeLevel == 1)
            {
                // Any exception at level 1 drops to level 2. The attributes of the inner symbol
                // are copied into this symbol's attributes.
                try
                {
                    Pdf417Symbol symbol = new Pdf417Symbol();
                    composite = symbol;
                    // Level 1 uses a Pdf417Symbol with security level 4, encoding the composite
                    // text with this symbol's module width and wide ratio.
                    symbol.SecurityLevel = 4;
                    composite.SetBarcodeData(_textToShowOnTop);
                    composite.SetModuleWidth(GetModuleWidth());
                    composite.SetWideRatio(GetWideRatio());
                    composite.InitializeLayout();
                    if (composite.GetAttributes().Count > 0)
                    {
                        foreach (object k in composite.GetAttributes().Keys)
                        {
                            GetAttributes().Add(k, composite.GetAttributes()[k]);
                        }
                    }
                }
                catch
                {
                    // The catch accepts every exception. Because the level-2 test comes next, the
                    // fallback runs in this same call.
                    CompositeLevel = 2;
                }
            }

            if (CompositeLevel == 2)
            {
                try
                {
                    // Level 2 uses a MicroPdf417Encoder in mode 4 with the same text and sizing as
                    // level 1.
                    MicroPdf417Encoder fallback = new MicroPdf417Encoder();
                    composite = fallback;
                    fallback.Mode = 4;
                    composite.SetBarcodeData(_textToShowOnTop);
                    composite.SetModuleWidth(GetModuleWidth());
                    composite.SetWideRatio(GetWideRatio());
                    composite.InitializeLayout();
                    if (composite.GetAttributes().Count > 0)
                    {
                        foreach (object k in composite.GetAttributes().Keys)
                        {
                            GetAttributes().Add(k, composite.GetAttributes()[k]);
                        }
                    }
                }
                catch
                {
                    CompositeLevel = 3;
                    // The appended sequence depends on the level, so the linear symbol is encoded again.
                    base.InitializeLayout();
                    SetXPosition(0d);
                    // With CompositeLevel now 3, the recursive call skips the level-1 and level-2
                    // blocks, which hold the only catches, so it recurses at most once. The return
                    // stops this call from placing bars a second time.
                    CreateBarcode();
                    return;
                }
            }

            if (CompositeLevel == 3)
            {
                // Level 3 sets the encoder's column count to ContentLength. There is no catch
                // here, so its exceptions reach the caller of CreateBarcode.
                Pdf417Encoder2 encoder = new Pdf417Encoder2();
                composite = encoder;
                encoder.Columns = ContentLength;
                composite.SetBarcodeData(_textToShowOnTop);
                composite.SetModuleWidth(GetModuleWidth());
                composite.SetWideRatio(GetWideRatio());
                composite.InitializeLayout();
                if (composite.GetAttributes().Count > 0)
                {
                    foreach (object k in composite.GetAttributes().Keys)
                    {
                        GetAttributes().Add(k, composite.GetAttributes()[k]);
                    }
                }
            }

            // Bars are merged only when the composite symbology produced any. Otherwise the layout
            // keeps the linear bars alone.
            if (composite.GetLayoutOrCreate().GetBars().Count > 0)
            {
                //keep the linear bars apart while the composite part is placed on top
                BarLayout linear = new BarLayout();
                // Copying and then clearing the current layout makes the composite bars come first
                // in the final list, followed by the separator row and then the linear bars.
                linear.GetBars().AddRange(GetLayoutOrCreate().GetBars());
                GetLayoutOrCreate().GetBars().Clear();

                BarBounds compositeBounds = composite.GetLayoutOrCreate().GetBounds();
                // Seven modules is the default offset, used only at level 3, where the linear bars
                // and the separator row move right instead of the composite part.
                double offsetX = 7d * GetModuleWidth();
                if (CompositeLevel < 3)
                {
                    // Integer division means ContentLength 9 or 10 gives 0. ContentLength 13 gives
                    // 2, so the offset becomes the linear width minus 22 modules, minus 3 modules,
                    // minus the composite width.
                    int extraColumns = (ContentLength - 9) / 2;
                    offsetX = linear.GetBounds().GetWidth() - extraColumns * GetModuleWidth() * 11d - 3d * GetModuleWidth() - compositeBounds.GetWidth();
                }
                // The composite part keeps its vertical position. The separator row starts at its
                // height, and the linear bars go below that row.
                double offsetY = compositeBounds.GetHeight();

                if (CompositeLevel != 3)
                {
                    // At levels 1 and 2 every composite bar moves right by offsetX and is written
                    // back into the list, aligning the composite part over the linear bars.
                    for (int i = 0; i < composite.GetLayoutOrCreate().GetBars().Count; i++)
                    {
                        BoundingBox bar = composite.GetLayoutOrCreate().GetBars()[i];
                        bar.SetLeft(bar.GetLeft() + offsetX);
                        composite.GetLayoutOrCreate().GetBars()[i] = bar;
                    }
                }
                GetLayoutOrCreate().GetBars().AddRange(composite.GetLayoutOrCreate().GetBars());

                //separator row between the composite part and the linear bars
                double separatorX = CompositeLevel == 3 ? offsetX : 0d;
                // Adds one box per gap between neighbouring linear bars, Count-1 boxes in all.
                // Each box runs from the right edge of one bar to the left edge of the next, at
                // offsetY, with the module width as its remaining size.
                for (int i = 0; i < linear.GetBars().Count - 1; i++)
                {
                    BoundingBox current = linear.GetBars()[i];
                    BoundingBox next = linear.GetBars()[i + 1];
                    GetLayoutOrCreate().GetBars().Add(new BoundingBox(separatorX + current.GetLeft() + current.GetWidth(), offsetY, next.GetLeft() - (current.GetLeft() + current.GetWidth()), GetModuleWidth(), true));
                }

                // The linear bars start one module lower, below the separator row.
                offsetY += GetModuleWidth();
                for (int i = 0; i < linear.GetBars().Count; i++)
                {
                    BoundingBox bar = linear.GetBars()[i];
                    if (CompositeLevel == 3)
                    {
                        bar.SetLeft(bar.GetLeft() + offsetX);
                    }
                    bar.SetTop(bar.GetTop() + offsetY);
                    linear.GetBars()[i] = bar;
                }
                // The shifted linear bars are appended last, completing the composite, separator
                // and linear order.
                GetLayoutOrCreate().GetBars().AddRange(linear.GetBars());
            }
        }
    }

    internal static string ConvertAiToData(string data)
    {
        int i, ii;
        string tmp;
        StringBuilder sb;
        int l, aiLen;
        string curData;

        // Only input that begins with the resource prefix is parsed as groups of AI in brackets
        // followed by a value. Any other input passes through unchanged except for the removals at
        // the end.
        if (data.StartsWith(Res(1460732683)))
        {
            i = 0;
            sb = new StringBuilder();
            // The loop ends when no further '(' follows a group, which sets i to -1.
            while (i >= 0)
            {
                // Every group needs a closing ')'; if it is missing, code 11000 is raised.
                ii = data.IndexOf(')', i);
                if (ii < 0)
                    throw (new BarcodeException(11000));

                // The AI text lies between the opening character at i and the ')'. Fewer than two
                // characters there is rejected.
                tmp = data.Substring(i + 1, ii - (i + 1));

                if (tmp.Length < 2)
                    throw (new BarcodeException(11000));

                // int.Parse drops leading zeros and throws a FormatException for non-digit AI
                // text.
                int ai = int.Parse(tmp);

                // An AI missing from the table yields 0, which is rejected with code 11000.
                aiLen = (_ais2d_values[ai] != null) ? (int)_ais2d_values[ai] : 0;

                if (aiLen == 0)
                    throw (new BarcodeException(11000));

                tmp = ai.ToString();
                // A one-digit number after parsing gets the resource prefix put in front before it
                // is written to the output.
                if (tmp.Length == 1)
                    tmp = Res(1460767125) + tmp;

                // The value runs from after the ')' to the next '(' or to the end of the string.
                i = data.IndexOf('(', ii);
                l = (i < 0) ? data.Length : i;
                curData = data.Substring(ii + 1, l - (ii + 1));

                sb.Append(tmp + curData);

                // A variable-length AI gets a char 200 separator only when another group follows,
                // so the last group never ends with one.
                if ((aiLen < 0) || (IsVariableLengthAi(int.Parse(tmp))))
                {
                    if (i >= 0)
                        sb.Append((char)200);
                }
                else
                {
                    // fixed length data
                    if ((l - ii - 1 + tmp.Length) != aiLen)
                        throw (new BarcodeException(11000));
                }
            }

            tmp = sb.ToString();
        }
        else
            tmp = data;

        // Chars 202 through 205 are removed from both the parsed and the pass-through results.
        return tmp.Replace(((char)202).ToString(), String.Empty).Replace(((char)203).ToString(), String.Empty).Replace(((char)204).ToString(), String.Empty).Replace(((char)205).ToString(), String.Empty);
    }

    /// <summary>
    /// Keeps only printable ASCII from ' ' to '~'. For example, "AB" + (char)200 + "C" becomes
    /// "ABC", so FNC1 separators disappear from display text.
    /// </summary>
    private static string CleanString(string text)
    {
        int l = text.Length;
        StringBuilder sb = new StringBuilder(l);
        char ch;

        for (int i = 0; i < l; i++)
        {
            ch = text[i];
            if ((ch >= ' ') && (ch <= '~'))
                sb.Append(ch);
        }

        return sb.ToString();
    }

    //checks that the next count chars are digits, skipping FNC1 chars (200)
    private bool CheckVariableFields(string s, int from, int count)
    {
        // Example: "12" + (char)200 + "34" from 0 with count 4 returns true, because the separator
        // is skipped. "123" with count 4 returns false, because the second pair would run past the
        // end.
        int l = s.Length;

        while ((from < l) && (count > 0))
        {
            if (s[from] == 200)
            {
                from++;
                continue;
            }

            // Digits are taken in pairs. If fewer characters remain than a pair needs, the method
            // fails at once instead of accepting a trailing single digit.
            int f = Math.Min(2, count);
            if ((from + f) > l)
                return false;

            while (f-- > 0)
            {
                char ch = s[from++];
                if ((ch < '0') || (ch > '9'))
                    return false;

                count--;
            }
        }

        // Running out of input before count reaches zero also returns false.
        return (count == 0);
    }

    //encodes digit pairs in Code Set C; the first char of the result holds the number of consumed chars
    private string EncodeCodeC(string data, int index, int count)
    {
        StringBuilder sb = new StringBuilder();
        int start = index;

        // Relies on a prior CheckVariableFields call for the same index and count. Without it the
        // loop can read past the end or pair non-digits.
        while (count > 0)
        {
            if (data[index] == 200)
            { //FNC1
                sb.Append('f');
                index++;
            }
            else
            {
                count -= 2;
                int high = data[index++] - '0';
                int low = data[index++] - '0';
                // Two digits become one value from 0 to 99; for example '3', '4' become (char)34.
                sb.Append((char)(high * 10 + low));
            }
        }

        // The count of consumed characters includes skipped FNC1 separators. For example, "12" +
        // (char)200 + "34" with count 4 gives (char)5 followed by 12, 'f', 34.
        return ((char)(index - start)).ToString() + sb.ToString();
    }

    private string Format8(string data)
    {
        StringBuilder sb = new StringBuilder();

        int l = data.Length;

        // Empty data still produces a start B ('h') followed by FNC1 ('f').
        if (l == 0)
        {
            sb.Append('h');
            sb.Append('f');
            return sb.ToString();
        }

        int c = data[0];

        char _set = 'h';
        int i = 0;
        string encoded;

        // Two leading digits choose start C ('i'). Every start is followed by FNC1 'f', and the
        // first digit pair is encoded right away.
        if (CheckVariableFields(data, i, 2))
        {
            _set = 'i'; //Code C
            sb.Append(_set);
            sb.Append('f');

            encoded = EncodeCodeC(data, i, 2);
            i += encoded[0];
            StringBuilderHelper.AppendFromIndex(sb, encoded, 1);
        }
        else if (c < 32)
        {
            // A leading control character chooses start A and is encoded as c + 64; for example,
            // char 9 becomes 73.
            _set = 'g'; //Code A;
            sb.Append(_set).Append('f');
            sb.Append((char)(c + 64));
            i++;
        }
        else
        {
            // Any other first character uses start B. A leading char 200 adds a second FNC1;
            // otherwise the character becomes c - 32, for example 'A' (65) becomes 33.
            sb.Append(_set).Append('f');
            if (c == 200)
                sb.Append('f');
            else
                sb.Append((char)(c - 32));

            i++;
        }

        while (i < l)
        {
            switch (_set)
            {
                case 'g': //Code Set A

                    // Set A switches to C with 'c' (99) only when four digits follow. A single
                    // pair stays in set A.
                    if (CheckVariableFields(data, i, 4))
                    {
                        _set = 'i';
                        sb.Append('c');

                        encoded = EncodeCodeC(data, i, 4);
                        i += encoded[0];
                        StringBuilderHelper.AppendFromIndex(sb, encoded, 1);
                        break;
                    }

                    c = data[i++];

                    if (c == 200)
                    { //FNC1
                        // no need to change set
                        sb.Append('f');
                    }
                    else
                        if (c > 95)
                        {
                            _set = 'h'; // switch set code
                            sb.Append('d');

                            sb.Append((char)(c - 32));
                        }
                        else
                            if (c < 32)
                            {
                                sb.Append((char)(c + 64));
                            }
                            else
                            {
                                sb.Append((char)(c - 32));
                            }

                    break;
                case 'h': //Code Set B

                    // Set B uses the same four-digit rule before switching to C with 'c'.
                    if (CheckVariableFields(data, i, 4))
                    {
                        _set = 'i';
                        sb.Append('c');

                        encoded = EncodeCodeC(data, i, 4);
                        i += encoded[0];
                        StringBuilderHelper.AppendFromIndex(sb, encoded, 1);
                        break;
                    }

                    c = data[i++];

                    if (c == 200)
                    { //FNC1
                        // no need to change set
                        sb.Append('f');
                    }
                    else
                        if (c < 32)
                        { //Code A

                            _set = 'g';
                            sb.Append('e');
                            sb.Append((char)(c + 64));
                        }
                        else
                        {   //Code Set B
                            sb.Append((char)(c - 32));
                        }

                    break;
                case 'i': //Code Set C

                    // Set C keeps pairing while two digits remain. Otherwise one character leaves
                    // C: control characters go to A via 'e', and all others go to B via 'd'.
                    if (CheckVariableFields(data, i, 2))
                    {
                        encoded = EncodeCodeC(data, i, 2);
                        i += encoded[0];
                        StringBuilderHelper.AppendFromIndex(sb, encoded, 1);
                    }
                    else
                    {
                        c = data[i++];

                        if (c == 200)
                        { //FNC1
                            sb.Append('f');
                        }
                        else
                            if (c < 32)
                            { //Code A
                                _set = 'g';
                                sb.Append('e');
                                sb.Append((char)(c + 64));
                            }
                            else
                            { //Code B
                                _set = 'h';
                                sb.Append('d');
                                sb.Append((char)(c - 32));
                            }
                    }

                    break;
            }
        }

        return sb.ToString();
    }

    //this is a variant of Format8 for data starting with an explicit start set character
    private string Format82(string data)
    {
        StringBuilder sb = new StringBuilder();

        // The letters Ò, Ó and Ô anywhere in the data become 'g', 'h' and 'i'. The loop below
        // reads these as set changes, and s[0] becomes the start character.
        string s = data.Replace('Ò', 'g').Replace('Ó', 'h').Replace('Ô', 'i');

        int c;

        char _set = s[0];
        string encoded;

        // Unlike Format8, no FNC1 is added after the start here. An FNC1 appears only where the
        // data holds char 200.
        sb.Append(_set);

        int l = s.Length;
        int ii = 1;
        while (ii < l)
        {
            c = s[ii];

            switch (_set)
            {
                case 'g': //Code Set A
                    // In set A, 'i' and 'h' are not encoded as data. They emit the switch
                    // codewords 'c' and 'd' and change the current set.
                    if (s[ii] == 'i')
                    {
                        _set = 'i';
                        sb.Append('c');
                    }
                    else
                        if (s[ii] == 'h')
                    {
                        _set = 'h';
                        sb.Append('d');
                    }
                    else
                        if (c == 200)
                    { //FNC1
                        sb.Append('f');
                    }
                    else
                          if (c < 32)
                    {
                        sb.Append((char)(c + 64));
                    }
                    else
                    {
                        sb.Append((char)(c - 32));
                    }

                    // Every branch of set A consumes exactly one input character.
                    ii++;

                    break;
                case 'h': //Code Set B

                    // In set B only 'i' and 'g' act as switches, so a literal 'h' in set B is
                    // encoded as data, as c - 32.
                    if (s[ii] == 'i')
                    {
                        _set = 'i';
                        sb.Append('c');
                    }
                    else
                        if (s[ii] == 'g')
                    {
                        _set = 'g';
                        sb.Append('e');
                    }
                    else
                    if (c == 200)
                    { //FNC1
                        sb.Append('f');
                    }
                    else
                    {   //Code Set B
                        sb.Append((char)(c - 32));
                    }

                    ii++;

                    break;
                case 'i': //Code Set C

                    if (s[ii] == 'h')
                    {
                        _set = 'h';
                        sb.Append('d');
                        // The switch letter is consumed here, as in the 'g' branch.
                        ii++;
                    }
                    else
                            if (s[ii] == 'g')
                    {
                        _set = 'g';
                        sb.Append('e');
                        ii++;
                    }
                    else
                        if (CheckVariableFields(s, ii, 2))
                    {
                        encoded = EncodeCodeC(s, ii, 2);
                        ii += encoded[0];
                        StringBuilderHelper.AppendFromIndex(sb, encoded, 1);
                    }
                    else
                    {
                        c = s[ii++];

                        if (c == 200)
                        { //FNC1
                            sb.Append('f');
                        }
                        else
                            if (c < 32)
                        { //Code A
                            _set = 'g';
                            sb.Append('e');
                            sb.Append((char)(c + 64));
                        }
                        else
                        { //Code B
                            _set = 'h';
                            sb.Append('d');
                            sb.Append((char)(c - 32));
                        }
                    }

                    break;
                default:
                    break;
            }
        }

        return sb.ToString();
    }

    //converts raw AI data back into a "(AI)value" string for display
    internal static string FormatAiString(string data)
    {
        StringBuilder sb = new StringBuilder();
        string fnc1 = ((char)200).ToString();

        try
        {
            while (true)
            {
                // Leading FNC1 characters are stripped before each AI, including those that
                // separate variable-length values.
                if (data.StartsWith(fnc1))
                {
                    data = data.Substring(1);
                    continue;
                }

                int aiLen = 0;
                int aiDigits = 0;
                // Tries the first 2, 3 and then 4 characters as an AI, and the shortest prefix
                // with a nonzero table entry wins. Non-digit text makes int.Parse throw, which is
                // caught below.
                for (int n = 2; n < 5; n++)
                {
                    if (data.Length < n)
                        break;

                    object value = _ais2d_values[int.Parse(data.Substring(0, n))];
                    if (value != null && (aiLen = (int)value) != 0)
                    {
                        aiDigits = n;
                        break;
                    }
                }

                // When no AI matches, parsing stops and the remaining text is appended after
                // cleaning.
                if (aiDigits == 0)
                    break;

                sb.Append('(').Append(data, 0, aiDigits).Append(')');
                data = data.Substring(aiDigits);

                // Example: "0112345678901231" matches "01" with entry 16, leaving a 14-character
                // value. That equals the remaining length, so the loop stops and the final append
                // gives "(01)12345678901231".
                if (aiLen > 0)
                {
                    // fixed length data
                    aiLen -= aiDigits;
                    // When the remaining text is no longer than the fixed value, the loop stops.
                    // The final append then writes that text, so a complete last value still
                    // appears.
                    if (data.Length <= aiLen)
                        break;

                    sb.Append(CleanString(data.Substring(0, aiLen)));
                    data = data.Substring(aiLen);
                }
                else
                {
                    // A variable value runs up to the next char 200. For example, "10ABC" +
                    // (char)200 + "11240101" yields "(10)ABC(11)240101".
                    int sep = data.IndexOf((char)200);
                    if (sep < 0)
                        break;

                    sb.Append(data, 0, sep);
                    data = data.Substring(sep + 1);
                }
            }
        }
        catch
        {
        }

        // Whatever was not parsed, whether the loop stopped normally or through an exception, is
        // appended with non-printable characters removed.
        sb.Append(CleanString(data));
        return sb.ToString();
    }

    //chars 202..205 announce an AI of 2..5 digits which is written in parentheses
    internal static string ExpandVariableAis(string data)
    {
        StringBuilder sb = new StringBuilder();
        int i = 0;

        while (i < data.Length)
        {
            char ch = data[i];
            if (ch == 202 || ch == 203 || ch == 204 || ch == 205)
            {
                // The marker's offset from 200 gives the AI digit count; for example, char 203
                // means three digits, so 203 followed by "235ABC" becomes "(235)ABC".
                int aiLength = ch - 200;
                sb.Append('(');
                // StringBuilder.Append with a start index and count throws
                // ArgumentOutOfRangeException if fewer than aiLength characters follow the marker.
                sb.Append(data, i + 1, aiLength);
                sb.Append(')');
                i += 1 + aiLength;
            }
            else
            {
                sb.Append(ch);
                i++;
            }
        }

        return sb.ToString();
    }

    internal static bool AreCharactersValid(string data)
    {
        // Empty data starts as invalid, and the loop cannot change that, so empty input returns
        // false.
        bool valid = data != null && data.Length > 0;

        foreach (char ch in data)
        {
            // Besides the characters IsGS128Valid accepts, the length markers 202..205 and the
            // explicit start characters 210..212 are allowed.
            if (!IsGS128Valid(ch) &&
                ch != 202 && ch != 203 && ch != 204 && ch != 205 &&
                ch != 210 && ch != 211 && ch != 212 &&
                ch != 'g' && ch != 'h' && ch != 'i' && ch != 'c' && ch != 'd' && ch != 'e' &&
                ch != 200 && ch != 'f')
            {
                valid = false;
                break;
            }
        }

        return valid;
    }

    private static bool IsGS128Valid(char c)
    {
        if ((c >= '0') && (c <= '9'))
            return true;
        if ((c >= 'A') && (c <= 'Z'))
            return true;
        if ((c >= 'a') && (c <= 'z'))
            return true;
        // Digits, ASCII letters, char 200, space and the listed punctuation pass; everything else,
        // including other symbols and non-ASCII letters, fails.
        return (c == 200 || "#!\"%&'()*+,-./:;<=>?_ ".IndexOf(c) > -1);
    }

    public override bool SupportsChecksum()
    {
        // Reports support only while CompositeLevel is positive, so the answer depends on whether
        // InitializeLayout has already reset the level.
        return CompositeLevel > 0;
    }

    #region "AI Check Methods"

    internal static void ValidateSscc(string data)
    {
        // The value must match the resource pattern as a whole. Then the digit that
        // CalculateGtinCheckDigit computes over the first 17 characters must equal the last
        // character; each failure has its own message.
        if (!IsMatchPattern(data, Res(1460789175)))
        {
            throw new BarcodeException(30000, Res(1460732691) + data);
        }
        else if (CalculateGtinCheckDigit(data.Substring(0, 17)).ToString() != data.Substring(data.Length - 1, 1))
        {
            throw new BarcodeException(30000, Res(1460732628) + data);
        }
    }

    internal static void ValidateGtin14(string data)
    {
        // Same two steps as ValidateSscc, but the check digit is computed over the first 13
        // characters.
        if (!IsMatchPattern(data, Res(1460732572)))
        {
            throw new BarcodeException(30000, Res(1460732527) + data);
        }
        else if (CalculateGtinCheckDigit(data.Substring(0, 13)).ToString() != data.Substring(data.Length - 1, 1))
        {
            throw new BarcodeException(30000, Res(1460732509) + data);
        }
    }

    internal static void ValidateMaxLength(int maxLength, string data, string text)
    {
        // Rejects only values that are too long, so an empty value passes. The message joins the
        // label text and the value.
        if (data.Length > maxLength)
        {
            throw new BarcodeException(30000, Res(1460732441) + text + Res(1460732393) + data);
        }

        // Every character must occur in the resource character set, and the first one that does
        // not is named in the exception.
        for (int i = 0; i < data.Length; i++)
        {
            if (!Res(1460732358).Contains(data.Substring(i, 1)))
            {
                throw new BarcodeException(30000, Res(1460732319) + text + Res(1460732284) + data.Substring(i, 1));
            }
        }
    }

    internal static void ValidateRange(int min, int max, string data, string text)
    {
        // Same as ValidateMaxLength, but it also rejects values shorter than min.
        if ((data.Length < min) || (data.Length > max))
        {
            throw new BarcodeException(30000, Res(1460732441) + text + Res(1460732393) + data);
        }

        for (int i = 0; i < data.Length; i++)
        {
            if (!Res(1460732358).Contains(data.Substring(i, 1)))
            {
                throw new BarcodeException(30000, Res(1460732319) + text + Res(1460732284) + data.Substring(i, 1));
            }
        }
    }

    internal static void ValidateFixedLength(int length, string data, string text)
    {
        // The pattern is built from two resource pieces around the length digits; for example,
        // length 6 puts "6" between the pieces.
        if (!IsMatchPattern(data, Res(1460732226) + length.ToString() + Res(1460732233)))
        {
            throw new BarcodeException(30000, Res(1460732441) + text + Res(1460732284) + data);
        }
    }

    internal static void ValidateDigitsLength(int min, int max, string data, string text)
    {
        // The pattern places min and max between resource pieces with a resource separator, so one
        // regex checks both bounds.
        if (!IsMatchPattern(data, Res(1460732226) + min.ToString() + Res(1460783698) + max.ToString() + Res(1460732233)))
        {
            throw new BarcodeException(30000, Res(1460732441) + text + Res(1460732284) + data);
        }
    }

    internal static void ValidateDate(string data, bool extendDayPattern)
    {
        // Only six-character values are accepted. The first two, the middle two and the last two
        // characters are then checked against separate patterns.
        if (data.Length != 6)
        {
            throw new BarcodeException(30000, Res(1460732254) + data);
        }

        if (!IsMatchPattern(data.Substring(0, 2), Res(1460732208)))
        {
            throw new BarcodeException(30000, Res(1460732162) + data);
        }

        string month = data.Substring(2, 2);
        if (!IsMatchPattern(month, Res(1460732140)))
        {
            throw new BarcodeException(30000, Res(1460732100) + data);
        }

        // The day pattern is assembled from two or three resource pieces, and the middle piece is
        // added only when extendDayPattern is true.
        string dayPattern = Res(1460732079);
        if (extendDayPattern)
        {
            dayPattern += Res(1460732043);
        }
        dayPattern += Res(1460732049);

        if (!IsMatchPattern(data.Substring(4, 2), dayPattern))
        {
            throw new BarcodeException(30000, Res(1460732006) + data);
        }

        // A particular day value is rejected for the listed month values, even after passing the
        // day pattern.
        if (data.Substring(4, 2) == Res(1460792889))
        {
            if (month == Res(1460731971) || month == Res(1460731976) || month == Res(1460785964) || month == Res(1460731985) || month == Res(1460774686))
            {
                throw new BarcodeException(30000, Res(1460732006) + data);
            }
        }
    }

    internal static void ValidateGtinTail(string data)
    {
        // The first 13 characters must match the pattern, and the check digit over the first 12
        // must equal the 13th character. Any extra tail of up to 17 characters goes through
        // ValidateMaxLength.
        if (data.Length < 13)
        {
            throw new BarcodeException(30000, Res(1460731942) + data);
        }

        if (!IsMatchPattern(data.Substring(0, 13), Res(1460786730)))
        {
            throw new BarcodeException(30000, Res(1460735974) + data);
        }

        if (CalculateGtinCheckDigit(data.Substring(0, 12)).ToString() != data.Substring(12, 1))
        {
            throw new BarcodeException(30000, Res(1460735967) + data);
        }

        if (data.Length > 13)
        {
            ValidateMaxLength(17, data.Substring(13), Res(1460735842));
        }
    }

    internal static void ValidateGtinAndSerial(string data)
    {
        // Same leading 13-character check as ValidateGtinTail, but the tail must instead satisfy
        // the 1..12 digit-length pattern.
        if (data.Length < 13)
        {
            throw new BarcodeException(30000, Res(1460735791) + data);
        }

        if (!IsMatchPattern(data.Substring(0, 13), Res(1460786730)))
        {
            throw new BarcodeException(30000, Res(1460735771) + data);
        }

        if (CalculateGtinCheckDigit(data.Substring(0, 12)).ToString() != data.Substring(12, 1))
        {
            throw new BarcodeException(30000, Res(1460735692) + data);
        }

        if (data.Length > 13)
        {
            ValidateDigitsLength(1, 12, data.Substring(13), Res(1460735631));
        }
    }

    internal static void ValidateIssuerPrefix(string data)
    {
        // Needs at least four characters and a whole-value pattern match. Then the first three
        // characters must equal an entry in _issuerPrefixes.
        if (data.Length < 4)
        {
            throw new BarcodeException(30000, Res(1460735556) + data);
        }

        if (!IsMatchPattern(data, Res(1460735494)))
        {
            throw new BarcodeException(30000, Res(1460735511) + data);
        }

        string prefix = data.Substring(0, 3);
        // The linear search returns at the first match, so duplicate entries in the table do no
        // harm.
        for (int i = 0; i < _issuerPrefixes.Length; i++)
        {
            if (_issuerPrefixes[i] == prefix)
                return;
        }

        throw new BarcodeException(30000, Res(1460735438) + prefix + Res(1460735402) + data);
    }

    internal static void ValidateIssuerPrefixChecked(string data)
    {
        // Follows the same steps as ValidateIssuerPrefix, but reports length and pattern failures
        // with different messages.
        if (data.Length < 4)
        {
            throw new BarcodeException(30000, Res(1460735363) + data);
        }

        if (!IsMatchPattern(data, Res(1460735494)))
        {
            throw new BarcodeException(30000, Res(1460735267) + data);
        }

        string prefix = data.Substring(0, 3);
        for (int i = 0; i < _issuerPrefixes.Length; i++)
        {
            if (_issuerPrefixes[i] == prefix)
                return;
        }

        throw new BarcodeException(30000, Res(1460735438) + prefix + Res(1460735402) + data);
    }

    internal static void ValidateCheckDigit17(string data)
    {
        // Exactly 17 characters matching the pattern, with the check digit over the first 16
        // compared with the last character.
        if (data.Length != 17)
        {
            throw new BarcodeException(30000, Res(1460735224) + data);
        }

        if (!IsMatchPattern(data, Res(1460735106)))
        {
            throw new BarcodeException(30000, Res(1460735125) + data);
        }

        if (CalculateGtinCheckDigit(data.Substring(0, 16)).ToString() != data.Substring(data.Length - 1, 1))
        {
            throw new BarcodeException(30000, Res(1460735060) + data);
        }
    }

    internal static void ValidateAlphaNumericHead(string data)
    {
        // Needs at least seven characters and a match of the resource regex. The characters after
        // the matched length must then be 1..30 characters from the allowed set.
        if (data.Length < 7)
        {
            throw new BarcodeException(30000, Res(1460734949) + data);
        }

        Regex regex = new Regex(Res(1460734902));
        Match m = regex.Match(data);

        if (m.Success)
        {
            string rest = data.Substring(m.Value.Length);
            ValidateRange(1, 30, rest, Res(1460734905));
            return;
        }

        throw new BarcodeException(30000, Res(1460734811) + data);
    }

    internal static void ValidateGtin13Check(string data, string text)
    {
        // Exactly 13 characters matching the pattern, with the check digit over the first 12
        // compared with the last. The text argument names the field in every message.
        if (data.Length != 13)
        {
            throw new BarcodeException(30000, Res(1460732441) + text + Res(1460732393) + data);
        }

        if (!IsMatchPattern(data, Res(1460786730)))
        {
            throw new BarcodeException(30000, Res(1460732441) + text + Res(1460732284) + data);
        }

        if (CalculateGtinCheckDigit(data.Substring(0, 12)).ToString() != data.Substring(data.Length - 1, 1))
        {
            throw new BarcodeException(30000, Res(1460734716) + text + Res(1460732284) + data);
        }
    }

    /// <summary>
    /// Exact, case-sensitive string comparison against each entry in _prefixes, in table order.
    /// </summary>
    private static bool IsKnownPrefix(string prefix)
    {
        for (int i = 0; i < _prefixes.Length; i++)
        {
            if (_prefixes[i] == prefix)
                return true;
        }
        return false;
    }

    internal static void ValidateNumberWithPrefix(string data)
    {
        // The value needs at least four characters; its first three must be a known prefix, and
        // the rest must be 1..9 allowed characters.
        if (data.Length < 4)
        {
            throw new BarcodeException(30000, Res(1460734682) + data);
        }

        string prefix = data.Substring(0, 3);
        if (!IsKnownPrefix(prefix))
            throw new BarcodeException(30000, Res(1460734590) + prefix + Res(1460735402) + data);

        ValidateRange(1, 9, data.Substring(3), Res(1460734557));
    }

    internal static void ValidatePrefixOnly(string data)
    {
        // The value must consist of exactly three characters forming a known prefix. The message
        // repeats the value in place of the prefix.
        if (data.Length != 3)
        {
            throw new BarcodeException(30000, Res(1460734434) + data);
        }

        if (!IsKnownPrefix(data))
            throw new BarcodeException(30000, Res(1460734590) + data + Res(1460735402) + data);
    }

    internal static void ValidatePrefixedNumber(string data)
    {
        // After the prefix check, the whole value, prefix included, must satisfy the 3..15
        // digit-length pattern.
        if (data.Length < 4)
        {
            throw new BarcodeException(30000, Res(1460734408) + data);
        }

        string prefix = data.Substring(0, 3);
        if (!IsKnownPrefix(prefix))
            throw new BarcodeException(30000, Res(1460734590) + prefix + Res(1460735402) + data);

        ValidateDigitsLength(3, 15, data, Res(1460734339));
    }

    internal static void ValidateYyMmDdPair(string data)
    {
        // Accepts four or six characters. The first pair has its own pattern, and the second pair,
        // plus a third pair for six characters, share a different pattern.
        if (data.Length != 4 && data.Length != 6)
        {
            throw new BarcodeException(30000, Res(1460734319) + data);
        }

        if (!IsMatchPattern(data.Substring(0, 2), Res(1460734273)))
        {
            throw new BarcodeException(30000, Res(1460734240) + data);
        }

        if (!IsMatchPattern(data.Substring(2, 2), Res(1460734211)))
        {
            throw new BarcodeException(30000, Res(1460734207) + data);
        }

        if (data.Length == 6 && !IsMatchPattern(data.Substring(4, 2), Res(1460734211)))
        {
            throw new BarcodeException(30000, Res(1460734172) + data);
        }
    }

    internal static void ValidateTenDigits(string data)
    {
        // The first six characters are checked as a date without the extended day pattern, and the
        // last four as a pair by ValidateYyMmDdPair.
        if (data.Length != 10)
        {
            throw new BarcodeException(30000, Res(1460734141) + data);
        }

        ValidateDate(data.Substring(0, 6), false);
        ValidateYyMmDdPair(data.Substring(6, 4));
    }

    internal static void ValidateTwoDates(string data)
    {
        // Exactly 12 characters, each half checked as a date without the extended day pattern.
        if (data.Length != 12)
        {
            throw new BarcodeException(30000, Res(1460732254) + data);
        }

        ValidateDate(data.Substring(0, 6), false);
        ValidateDate(data.Substring(6, 6), false);
    }

    internal static void ValidateAnyOf(string data)
    {
        // The whole value must match a single resource pattern.
        if (!IsMatchPattern(data, Res(1460734054)))
        {
            throw new BarcodeException(30000, Res(1460734071) + data);
        }
    }

    internal static void ValidatePrefixedAlnum(string data)
    {
        // A known three-character prefix followed by 1..27 allowed characters.
        if (data.Length < 4)
        {
            throw new BarcodeException(30000, Res(1460734042) + data);
        }

        string prefix = data.Substring(0, 3);
        if (!IsKnownPrefix(prefix))
            throw new BarcodeException(30000, Res(1460734590) + prefix + Res(1460735402) + data);

        ValidateRange(1, 27, data.Substring(3), Res(1460746221));
    }

    internal static void ValidateGtin14Check(string data)
    {
        // The first 14 characters must match the pattern, and the check digit over the first 13
        // must equal the 14th character. Any tail must be 1..16 allowed characters.
        if (data.Length < 14)
        {
            throw new BarcodeException(30000, Res(1460746145) + data);
        }

        if (!IsMatchPattern(data.Substring(0, 14), Res(1460746092)))
        {
            throw new BarcodeException(30000, Res(1460746108) + data);
        }

        if (CalculateGtinCheckDigit(data.Substring(0, 13)).ToString() != data.Substring(13, 1))
        {
            throw new BarcodeException(30000, Res(1460746032) + data);
        }

        if (data.Length > 14)
        {
            ValidateRange(1, 16, data.Substring(14), Res(1460745922));
        }
    }

    internal static void ValidateAlphaNumericTail(string data)
    {
        // Same structure as ValidateAlphaNumericHead, with different messages and label.
        if (data.Length < 7)
        {
            throw new BarcodeException(30000, Res(1460745866) + data);
        }

        Regex regex = new Regex(Res(1460734902));
        Match m = regex.Match(data);

        if (m.Success)
        {
            string rest = data.Substring(m.Value.Length);
            ValidateRange(1, 30, rest, Res(1460745801));
            return;
        }

        throw new BarcodeException(30000, Res(1460745701) + data);
    }

    internal static void ValidateSsccCheck(string data)
    {
        // Requires exactly 18 characters matching the whole-value pattern before the check-digit
        // comparison.
        if (data.Length != 18)
        {
            throw new BarcodeException(30000, Res(1460745648) + data);
        }

        if (!IsMatchPattern(data, Res(1460789175)))
        {
            throw new BarcodeException(30000, Res(1460745542) + data);
        }

        if (CalculateGtinCheckDigit(data.Substring(0, 13)).ToString() != data.Substring(13, 1))
        {
            throw new BarcodeException(30000, Res(1460745477) + data);
        }
    }

    internal static void ValidateSmallNumber(string data)
    {
        // Exactly four characters: the first must pass a fixed-length-1 check, and the other three
        // must come from the allowed set.
        if (data.Length != 4)
        {
            throw new BarcodeException(30000, Res(1460745378) + data);
        }

        ValidateFixedLength(1, data.Substring(0, 1), Res(1460745327));
        ValidateMaxLength(3, data.Substring(1), Res(1460745251));
    }

    internal static void ValidateSixPlusSix(string data)
    {
        // Exactly 12 characters: a six-character date followed by six characters checked by
        // ValidateYyMmDdPair in its three-pair form.
        if (data.Length != 12)
        {
            throw new BarcodeException(30000, Res(1460734141) + data);
        }

        ValidateDate(data.Substring(0, 6), false);
        ValidateYyMmDdPair(data.Substring(6, 6));
    }

    internal static void ValidateExtendedHead(string data)
    {
        // Same regex-prefix structure as ValidateAlphaNumericHead, with the tail limited to 1..30
        // characters.
        if (data.Length < 7)
        {
            throw new BarcodeException(30000, Res(1460745233) + data);
        }

        Regex regex = new Regex(Res(1460734902));
        Match m = regex.Match(data);

        if (m.Success)
        {
            string rest = data.Substring(m.Value.Length);
            ValidateRange(1, 30, rest, Res(1460745173));
            return;
        }

        throw new BarcodeException(30000, Res(1460745113) + data);
    }

    internal static void ValidateSsccWithCheck(string data)
    {
        // Exactly 18 characters matching the pattern, with the check digit over the first 17
        // compared with the 18th character.
        if (data.Length != 18)
        {
            throw new BarcodeException(30000, Res(1460745005) + data);
        }

        if (!IsMatchPattern(data, Res(1460789175)))
        {
            throw new BarcodeException(30000, Res(1460744940) + data);
        }

        if (CalculateGtinCheckDigit(data.Substring(0, 17)).ToString() != data.Substring(17, 1))
        {
            throw new BarcodeException(30000, Res(1460744868) + data);
        }
    }

    internal static void ValidateVariableLength(string data)
    {
        // Accepts 5..30 characters, all from the allowed set. The first four must also match the
        // fixed-length pattern for four.
        if (data.Length < 5 || data.Length > 30)
        {
            throw new BarcodeException(30000, Res(1460744810) + data);
        }

        ValidateRange(1, data.Length, data, Res(1460744753));

        ValidateFixedLength(4, data.Substring(0, 4), Res(1460744681));
    }

    internal static void ValidateTwoPlusRest(string data)
    {
        // Needs at least three characters: the first two from the allowed set, then 1..28 more.
        if (data.Length < 3)
        {
            throw new BarcodeException(30000, Res(1460744634) + data);
        }

        ValidateRange(1, 2, data.Substring(0, 2), Res(1460744555));

        if (data.Length > 2)
        {
            ValidateRange(1, 28, data.Substring(2), Res(1460744526));
        }
    }

    internal static void ValidateExtendedTail(string data)
    {
        // Same regex-prefix structure as ValidateExtendedHead, with its own messages.
        if (data.Length < 7)
        {
            throw new BarcodeException(30000, Res(1460744480) + data);
        }

        Regex regex = new Regex(Res(1460734902));
        Match m = regex.Match(data);

        if (m.Success)
        {
            string rest = data.Substring(m.Value.Length);
            ValidateRange(1, 30, rest, Res(1460744479));
            return;
        }

        throw new BarcodeException(30000, Res(1460744401) + data);
    }

    internal static void ValidateSsccFormat(string data)
    {
        // Checks only the length of 18 and the pattern; this variant computes no check digit.
        if (data.Length != 18)
        {
            throw new BarcodeException(30000, Res(1460744348) + data);
        }

        if (!IsMatchPattern(data, Res(1460789175)))
        {
            throw new BarcodeException(30000, Res(1460744198) + data);
        }
    }

    //splits the data into its AIs and validates each value
    internal static void ValidateApplicationIdentifiers(string data)
    {
        string formatted;
        // Uses the same normalization as the caption in CreateBarcode, so validation sees the same
        // groups that are displayed.
        if (Regex.IsMatch(data, Res(1460776799)))
            formatted = ExpandVariableAis(data.Replace(((char)200).ToString(), String.Empty));
        else
            formatted = FormatAiString(data);

        // A leading '(' is skipped so the split does not produce an empty first part. For example,
        // "(10)ABC(11)240101" splits into "10)ABC" and "11)240101".
        int start = (formatted[0] == '(') ? 1 : 0;
        string[] parts = formatted.Substring(start).Split('(');

        foreach (string part in parts)
        {
            // Every part must contain ')'; otherwise Substring receives -1 and throws
            // ArgumentOutOfRangeException.
            int close = part.IndexOf(')');
            string ai = part.Substring(0, close);
            string value = part.Substring(close + 1);
            // The numeric form is used only for the range tests in the chain below; int.Parse
            // throws for non-digit AI text.
            int aiNumber = int.Parse(ai);
            // The label combines the resource prefix with the AI text and opens most validation
            // messages.
            string label = Res(1460732683) + ai;

            // The branches are tested in order and the first match wins, so where string or
            // numeric ranges overlap, the earlier branch decides. An AI that matches no branch
            // passes without any check.
            if (ai == Res(1460772964))
                ValidateSscc(value);
            else if (ai == Res(1460776321) || ai == Res(1460731971))
                ValidateGtin14(value);
            else if (ai == Res(1460777820))
                ValidateMaxLength(20, value, label + Res(1460748198));
            else if (ai == Res(1460774686) || ai == Res(1460794677) || ai == Res(1460771123) || ai == Res(1460792875) || ai == Res(1460748218) || ai == Res(1460774631))
                ValidateDate(value, true);
            else if (ai == Res(1460748163))
                ValidateFixedLength(2, value, label + Res(1460748168));
            else if (ai == Res(1460774593))
                ValidateMaxLength(20, value, label + Res(1460748128));
            else if (ai == Res(1460748154))
                ValidateMaxLength(28, value, label + Res(1460748096));
            else if (ai == Res(1460748047))
                ValidateMaxLength(30, value, label + Res(1460748053));
            else if (ai == Res(1460747996))
                ValidateMaxLength(30, value, label + Res(1460747938));
            else if (ai == Res(1460739107))
                ValidateDigitsLength(1, 6, value, label + Res(1460747911));
            else if (ai == Res(1460747886))
                ValidateMaxLength(20, value, label + Res(1460747892));
            else if (ai == Res(1460733577))
                ValidateMaxLength(30, value, label + Res(1460747859));
            else if (ai == Res(1460747827))
                ValidateMaxLength(30, value, label + Res(1460747833));
            else if (ai == Res(1460747748))
                ValidateGtinTail(value);
            else if (ai == Res(1460792803))
                ValidateMaxLength(20, value, label + Res(1460747754));
            else if (ai == Res(1460792809))
                ValidateGtinAndSerial(value);
            else if (ai == Res(1460792880))
                ValidateDigitsLength(1, 8, value, label + Res(1460747722));
            else if ((aiNumber >= 3100 && aiNumber <= 3169) || (aiNumber >= 3200 && aiNumber <= 3299) || (aiNumber >= 3500 && aiNumber <= 3579) || (aiNumber >= 3600 && aiNumber <= 3669))
                ValidateFixedLength(6, value, label + Res(1460747685));
            else if ((aiNumber >= 3300 && aiNumber <= 3369) || (aiNumber >= 3400 && aiNumber <= 3499) || (aiNumber >= 3530 && aiNumber <= 3559) || (aiNumber >= 3620 && aiNumber <= 3699))
                ValidateFixedLength(6, value, label + Res(1460747711));
            else if (aiNumber >= 3370 && aiNumber <= 3379)
                ValidateFixedLength(6, value, label + Res(1460747668));
            else if (ai == Res(1460747635))
                ValidateDigitsLength(1, 8, value, label + Res(1460747640));
            else if (aiNumber >= 3900 && aiNumber <= 3909)
                ValidateDigitsLength(1, 15, value, label + Res(1460747582));
            else if (aiNumber >= 3910 && aiNumber <= 3919)
                ValidateIssuerPrefix(value);
            else if (aiNumber >= 3920 && aiNumber <= 3929)
                ValidateDigitsLength(1, 15, value, label + Res(1460747545));
            else if (aiNumber >= 3930 && aiNumber <= 3939)
                ValidateIssuerPrefixChecked(value);
            else if (aiNumber >= 3940 && aiNumber <= 3949)
                ValidateFixedLength(4, value, Res(1460747486));
            else if (aiNumber >= 3950 && aiNumber <= 3959)
                ValidateFixedLength(4, value, Res(1460747448));
            else if (ai == Res(1460738923))
                ValidateRange(1, 30, value, label + Res(1460747356));
            else if (ai == Res(1460747235))
                ValidateAlphaNumericHead(value);
            else if (ai == Res(1460747241))
                ValidateCheckDigit17(value);
            else if (ai == Res(1460747263))
                ValidateRange(1, 30, value, label + Res(1460747205));
            else if (ai == Res(1460738899))
                ValidateGtin13Check(value, Res(1460747230));
            else if (ai == Res(1460747148))
                ValidateGtin13Check(value, Res(1460747154));
            else if (ai == Res(1460747072))
                ValidateGtin13Check(value, Res(1460747094));
            else if (ai == Res(1460747066))
                ValidateGtin13Check(value, Res(1460747008));
            else if (ai == Res(1460738905))
                ValidateGtin13Check(value, Res(1460746945));
            else if (ai == Res(1460746890))
                ValidateGtin13Check(value, Res(1460746896));
            else if (ai == Res(1460746828))
                ValidateGtin13Check(value, Res(1460746834));
            else if (ai == Res(1460738863))
                ValidateGtin13Check(value, Res(1460746754));
            else if (ai == Res(1460746731))
                ValidateRange(1, 20, value, label + Res(1460746737));
            else if (ai == Res(1460746631))
                ValidateNumberWithPrefix(value);
            else if (ai == Res(1460738875) || ai == Res(1460746637) || ai == Res(1460746643) || ai == Res(1460738817))
                ValidatePrefixOnly(value);
            else if (ai == Res(1460746649))
                ValidatePrefixedNumber(value);
            else if (ai == Res(1460746607))
                ValidateRange(1, 3, value, label + Res(1460746613));
            else if (ai == Res(1460746537))
                ValidateRange(1, 35, value, label + Res(1460746556));
            else if (ai == Res(1460746466))
                ValidateRange(1, 35, value, label + Res(1460746473));
            else if (ai == Res(1460746463))
                ValidateRange(1, 70, value, label + Res(1460746402));
            else if (ai == Res(1460746390))
                ValidateRange(1, 70, value, label + Res(1460746397));
            else if (ai == Res(1460746305))
                ValidateRange(1, 70, value, label + Res(1460746324));
            else if (ai == Res(1460746288))
                ValidateRange(1, 70, value, label + Res(1460746247));
            else if (ai == Res(1460742113))
                ValidateRange(1, 70, value, label + Res(1460742132));
            else if (ai == Res(1460742096))
                ValidateMaxLength(2, value, label + Res(1460742055));
            else if (ai == Res(1460742029))
                ValidateRange(1, 30, value, label + Res(1460742032));
            else if (ai == Res(1460741954))
                ValidateRange(1, 35, value, label + Res(1460741961));
            else if (ai == Res(1460741928))
                ValidateRange(1, 35, value, label + Res(1460741951));
            else if (ai == Res(1460741918))
                ValidateRange(1, 70, value, label + Res(1460741861));
            else if (ai == Res(1460741826))
                ValidateRange(1, 70, value, label + Res(1460741833));
            else if (ai == Res(1460741814))
                ValidateRange(1, 70, value, label + Res(1460741821));
            else if (ai == Res(1460741778))
                ValidateRange(1, 70, value, label + Res(1460741785));
            else if (ai == Res(1460741756))
                ValidateRange(1, 70, value, label + Res(1460741699));
            else if (ai == Res(1460741720))
                ValidateMaxLength(2, value, label + Res(1460741679));
            else if (ai == Res(1460741646))
                ValidateRange(1, 20, value, label + Res(1460741653));
            else if (ai == Res(1460741623))
                ValidateRange(1, 30, value, label + Res(1460741626));
            else if (ai == Res(1460741593))
                ValidateRange(1, 35, value, label + Res(1460741548));
            else if (ai == Res(1460741517))
                ValidateFixedLength(1, value, label + Res(1460741520));
            else if (ai == Res(1460741493))
                ValidateFixedLength(1, value, label + Res(1460741496));
            else if (ai == Res(1460741464))
                ValidateFixedLength(1, value, label + Res(1460741423));
            else if (ai == Res(1460741391))
                ValidateFixedLength(10, value, label + Res(1460741394));
            else if (ai == Res(1460741372))
                ValidateFixedLength(10, value, label + Res(1460741315));
            else if (ai == Res(1460741292))
                ValidateFixedLength(6, value, label + Res(1460741299));
            else if (ai == Res(1460741260))
                ValidateFixedLength(13, value, label + Res(1460741267));
            else if (ai == Res(1460741235))
                ValidateRange(1, 30, value, label + Res(1460741190));
            else if (ai == Res(1460741168))
                ValidateTenDigits(value);
            else if (ai == Res(1460741127))
                ValidateDigitsLength(1, 4, value, label + Res(1460741130));
            else if (ai == Res(1460741093))
                ValidateRange(1, 12, value, label + Res(1460741096));
            else if (ai == Res(1460741063))
                ValidateDate(value, false);
            else if (ai == Res(1460741066))
                ValidateTwoDates(value);
            else if (ai == Res(1460741073))
                ValidateRange(1, 3, value, label + Res(1460741028));
            else if (ai == Res(1460740993))
                ValidateRange(1, 10, value, label + Res(1460741012));
            else if (ai == Res(1460740970))
                ValidateAnyOf(value);
            else if (aiNumber >= 7020 && aiNumber <= 7022)
            {
                // The 7020..7022 range shares one length rule, and only the kind text in the
                // message differs by AI.
                string kind = Res(1460740977);
                if (aiNumber == 7021)
                    kind = Res(1460740948);
                if (aiNumber == 7022)
                    kind = Res(1460740908);
                ValidateRange(1, 20, value, label + Res(1460740870) + kind);
            }
            else if (aiNumber == 7023)
                ValidateVariableLength(value);
            else if (aiNumber >= 7030 && aiNumber <= 7039)
                ValidatePrefixedAlnum(value);
            else if (aiNumber >= 710 && aiNumber <= 715)
                ValidateRange(1, 20, value, label + Res(1460740879));
            else if (ai == Res(1460740807))
                ValidateSmallNumber(value);
            else if (ai == Res(1460740810))
                ValidateFixedLength(14, value, Res(1460740817));
            else if (ai == Res(1460740760))
                ValidateRange(1, 20, value, label + Res(1460740719));
            else if (ai == Res(1460740688))
                ValidateGtin14Check(value);
            else if (ai == Res(1460774614))
                ValidateAlphaNumericTail(value);
            else if (ai == Res(1460740647))
                ValidateFixedLength(6, value, Res(1460740650));
            else if (ai == Res(1460740618))
                ValidateSsccCheck(value);
            else if (ai == Res(1460740625))
                ValidateRange(1, 34, value, label + Res(1460740580));
            else if (ai == Res(1460740565))
                ValidateSixPlusSix(value);
            else if (ai == Res(1460740568))
                ValidateExtendedHead(value);
            else if (ai == Res(1460740527))
                ValidateDigitsLength(1, 12, value, label + Res(1460740530));
            else if (ai == Res(1460740448))
                ValidateRange(1, 20, value, label + Res(1460740471));
            else if (ai == Res(1460740428))
                ValidateRange(1, 30, value, label + Res(1460740435));
            else if (ai == Res(1460740401) || ai == Res(1460740356))
                ValidateSsccWithCheck(value);
            else if (ai == Res(1460740363))
                ValidateDigitsLength(1, 10, value, label + Res(1460740382));
            else if (ai == Res(1460740302))
                ValidateRange(1, 25, value, label + Res(1460740309));
            else if (ai == Res(1460740287))
                ValidateRange(1, 70, value, label + Res(1460740226));
            else if (ai == Res(1460740166))
                ValidateFixedLength(4, value, label + Res(1460740173));
            else if (ai == Res(1460740136))
                ValidateRange(1, 70, value, label + Res(1460740159));
            else if (ai == Res(1460774636))
                ValidateRange(1, 30, value, label + Res(1460740126));
            else if (aiNumber >= 91 && aiNumber <= 99)
                ValidateRange(1, 30, value, label + Res(1460744147));
            else if (ai == Res(1460744124))
                ValidateRange(1, 70, value, label + Res(1460744067));
            else if (aiNumber >= 7230 && aiNumber <= 7239)
                ValidateTwoPlusRest(value);
            else if (ai == Res(1460744013))
                ValidateRange(1, 20, value, label + Res(1460744016));
            else if (ai == Res(1460743980))
                ValidateRange(1, 50, value, label + Res(1460743987));
            else if (ai == Res(1460743911))
                ValidateSsccFormat(value);
        }
    }
    #endregion
}
