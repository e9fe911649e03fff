/*
 * Encodes GS1 element strings as a GS1-128 linear symbol. When EncodingMode is above zero and a
 * composite part follows a '|', it also places a composite component from one of the Pdf417
 * encoders above the linear bars, with a separator row between them. Initialize splits and
 * validates the text, either per AI through ParseAiData or per character through IsValidGs1Data.
 * BuildModules then turns the linear text into raw AI digits with FNC1_CHAR separators, maps them
 * to Code 128 symbol values held as chars, appends the modulo-103 check value and emits one
 * EncodingTable128 pattern per value. FormatAiString and RestoreParentheses go the other way,
 * producing the human-readable '(AI)data' text. The AI length table and the currency and country
 * lists are static and filled once; EncodingMode, LinearSymbolLength and the composite text are
 * per-instance state that Initialize sets before BuildModules reads it.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using Neodynamic.ReportingServices;

//GS1-128, known also as UCC/EAN-128 barcode symbology
internal class Gs1BarcodeEncoder : BarcodeEncoder
{
    /// <summary>
    /// Pattern table indexed directly by a symbol value: BuildModules passes each char of the
    /// internal string as the index, so every value the encoders emit must lie in 0..105, the 106
    /// entries here. Each six-digit entry is paired with the six letters of BarSpacePattern in
    /// AddPattern. The seven-element stop pattern is not in the table and is added separately.
    /// </summary>
    private static string[] EncodingTable128 = { "212222", "222122", "222221", "121223", "121322",
        "131222", "122213", "122312", "132212", "221213",
        "221312", "231212", "112232", "122132", "122231",
        "113222", "123122", "123221", "223211", "221132",
        "221231", "213212", "223112", "312131", "311222",
        "321122", "321221", "312212", "322112", "322211",
        "212123", "212321", "232121", "111323", "131123",
        "131321", "112313", "132113", "132311", "211313",
        "231113", "231311", "112133", "112331", "132131",
        "113123", "113321", "133121", "313121", "211331",
        "231131", "213113", "213311", "213131", "311123",
        "311321", "331121", "312113", "312311", "332111",
        "314111", "221411", "431111", "111224", "111422",
        "121124", "121421", "141122", "141221", "112214",
        "112412", "122114", "122411", "142112", "142211",
        "241211", "221114", "413111", "241112", "134111",
        "111242", "121142", "121241", "114212", "124112",
        "124211", "411212", "421112", "421211", "212141",
        "214121", "412121", "111143", "111341", "131141",
        "114113", "114311", "411113", "411311", "113141",
        "114131", "311141", "411131", "211412", "211214",
        "211232" };

    /// <summary>
    /// Input char standing for FNC1, compared elsewhere as the number 200. NormalizeAiData inserts
    /// it after a variable-length field that has another AI after it. Both encoders write it as
    /// symbol value 102 ('f'), and FormatAiString uses it to find where a variable-length field
    /// ends.
    /// </summary>
    private const char FNC1_CHAR = '\u00C8';
    /// <summary>
    /// Char set for ValidateAlphanumeric and ValidateAlphanumericRange. Space, '#', '$' and '@' are
    /// not in it, so they fail those checks even though isValidGS1 lets space and '#' through.
    /// </summary>
    private const string AlphaNumericSevenBitASCIIChars = "!\"%&'()*+,-./0123456789:;<=>?ABCDEFGHIJKLMNOPQRSTUVWXYZ_abcdefghijklmnopqrstuvwxyz";

    /// <summary>
    /// Text printed with the symbol. BuildModules fills it only when GetShowCheck() is true, from
    /// length markers if present and otherwise through FormatAiString.
    /// </summary>
    protected string HumanReadableText;
    /// <summary>
    /// Maps an AI number, held as an int key, to its total element length including the AI digits,
    /// or to -1 for variable length. NormalizeAiData rejects an AI with no entry, and
    /// FormatAiString stops parsing at one. It is static, so every instance shares it.
    /// </summary>
    private static Hashtable m_ApplicationIdentifiersTable = new Hashtable();
    /// <summary>
    /// Six alternating letters, one for each digit of an EncodingTable128 entry.
    /// </summary>
    private static string BarSpacePattern = "bwbwbw";
    /// <summary>
    /// Internal string length plus two, set by BuildModules only when EncodingMode is above zero.
    /// The composite step needs at least 9. Pdf417Encoder2 takes it as ColumnInput, and modes 1 and
    /// 2 derive their horizontal offset from it.
    /// </summary>
    internal int LinearSymbolLength;
    /// <summary>
    /// 0 means a linear symbol only; 1, 2 and 3 select Pdf417Encoder, BinaryMicroPdf417Encoder or
    /// Pdf417Encoder2 for the composite part. Initialize forces 0 when there is no composite text
    /// or IsValid rejects it. BuildModules lowers the value when an encoder fails, so after
    /// Initialize it can differ from what the caller set.
    /// </summary>
    internal short EncodingMode;
    /// <summary>
    /// Text after the first '|' of the input, or empty when there is none. PrepareCompositeEncoder
    /// hands it to the composite encoder.
    /// </summary>
    private string m_compositeData;
    /// <summary>
    /// When true, IsValid runs the per-AI rules of ParseAiData, which throw on error, instead of
    /// the per-character check of IsValidGs1Data.
    /// </summary>
    private bool m_applicationIdentifierMode;

    /// <summary>
    /// Three-digit codes accepted as the first part of AIs 3910-3919 and 3930-3939. Some entries
    /// repeat; lookups stop at the first match, so repeats change no result.
    /// </summary>
    private static string[] baseCodeISOCurrencyCodes = {
        "971", "978", "008", "012", "840", "978", "973", "951", "951", "032",
        "051", "533", "036", "978", "944", "044", "048", "050", "052", "974",
        "978", "084", "952", "060", "356", "064", "068", "984", "840", "977",
        "072", "578", "986", "840", "096", "975", "952", "108", "132", "116",
        "950", "124", "136", "950", "950", "152", "990", "156", "036", "036",
        "170", "970", "174", "976", "950", "554", "188", "952", "191", "192",
        "931", "532", "978", "203", "208", "262", "951", "214", "840", "818",
        "222", "840", "950", "232", "978", "230", "978", "238", "208", "242",
        "978", "978", "978", "953", "978", "950", "270", "981", "978", "936",
        "292", "978", "208", "951", "978", "840", "320", "826", "324", "952",
        "328", "332", "840", "036", "978", "340", "344", "348", "352", "356",
        "360", "960", "364", "368", "978", "826", "376", "978", "388", "392",
        "826", "400", "398", "404", "036", "408", "410", "414", "417", "418",
        "978", "422", "426", "710", "430", "434", "756", "978", "978", "446",
        "807", "969", "454", "458", "462", "952", "978", "840", "978", "478",
        "480", "978", "965", "484", "979", "840", "498", "978", "496", "978",
        "951", "504", "943", "104", "516", "710", "036", "524", "978", "953",
        "554", "558", "952", "566", "554", "036", "840", "578", "512", "586",
        "840", "590", "840", "598", "600", "604", "608", "554", "985", "978",
        "840", "634", "978", "946", "643", "646", "978", "654", "951", "951",
        "978", "978", "951", "882", "978", "678", "682", "952", "941", "690",
        "694", "702", "532", "994", "978", "978", "090", "706", "710", "728",
        "978", "144", "938", "968", "578", "748", "752", "756", "947", "948",
        "760", "901", "972", "834", "764", "840", "952", "554", "776", "780",
        "788", "949", "934", "840", "036", "800", "980", "784", "826", "840",
        "840", "997", "858", "940", "860", "548", "937", "704", "840", "840",
        "953", "504", "886", "967", "932", "955", "956", "957", "958", "963",
        "999", "959", "964", "962", "961" };

    /// <summary>
    /// Three-digit codes accepted by the country checks for AIs 421, 422-426 and 7030-7039. Lookups
    /// are linear, using ordinal string equality.
    /// </summary>
    private static string[] m_ISONumericCountryCodes = {
        "004", "008", "012", "016", "020", "024", "660", "010", "028", "032",
        "051", "533", "036", "040", "031", "044", "048", "050", "052", "112",
        "056", "084", "204", "060", "064", "068", "535", "070", "072", "074",
        "076", "086", "096", "100", "854", "108", "116", "120", "124", "132",
        "136", "140", "148", "152", "156", "162", "166", "170", "174", "178",
        "180", "184", "188", "191", "192", "531", "196", "203", "384", "208",
        "262", "212", "214", "218", "818", "222", "226", "232", "233", "231",
        "238", "234", "242", "246", "250", "254", "258", "260", "266", "270",
        "268", "276", "288", "292", "300", "304", "308", "312", "316", "320",
        "831", "324", "624", "328", "332", "334", "336", "340", "344", "348",
        "352", "356", "360", "364", "368", "372", "833", "376", "380", "388",
        "392", "832", "400", "398", "404", "296", "408", "410", "414", "417",
        "418", "428", "422", "426", "430", "434", "438", "440", "442", "446",
        "807", "450", "454", "458", "462", "466", "470", "584", "474", "478",
        "480", "175", "484", "583", "498", "492", "496", "499", "500", "504",
        "508", "104", "516", "520", "524", "528", "540", "554", "558", "562",
        "566", "570", "574", "580", "578", "512", "586", "585", "275", "591",
        "598", "600", "604", "608", "612", "616", "620", "630", "634", "642",
        "643", "646", "638", "652", "654", "659", "662", "663", "666", "670",
        "882", "674", "678", "682", "686", "688", "690", "694", "702", "534",
        "703", "705", "090", "706", "710", "239", "728", "724", "144", "729",
        "740", "744", "748", "752", "756", "760", "158", "762", "834", "764",
        "626", "768", "772", "776", "780", "788", "792", "795", "796", "798",
        "800", "804", "784", "826", "840", "581", "858", "860", "548", "862",
        "704", "092", "850", "876", "732", "887", "894", "716", "248" };

    /// <summary>
    /// Positive values count the AI digits as well as the data. For example, AI 01 maps to 16,
    /// which is 2 AI digits plus 14 data digits; NormalizeAiData compares against that total and
    /// FormatAiString subtracts the AI length from it. Keys are plain ints, so AI "00" is key 0 and
    /// two-, three- and four-digit AIs share one key space.
    /// </summary>
    static Gs1BarcodeEncoder()
    {
        //  If the value is greater than 0, the value indicates the length of the field.
        //  If the value is -1, then the field is of variant length
        m_ApplicationIdentifiersTable[0] = 20;
        m_ApplicationIdentifiersTable[1] = 16;
        m_ApplicationIdentifiersTable[2] = 16;

        m_ApplicationIdentifiersTable[10] = -1;
        m_ApplicationIdentifiersTable[11] = 8;
        m_ApplicationIdentifiersTable[12] = 8;
        m_ApplicationIdentifiersTable[13] = 8;
        m_ApplicationIdentifiersTable[15] = 8;
        m_ApplicationIdentifiersTable[16] = 8;
        m_ApplicationIdentifiersTable[17] = 8;
        m_ApplicationIdentifiersTable[20] = 4;
        m_ApplicationIdentifiersTable[21] = -1;

        m_ApplicationIdentifiersTable[22] = -1;
        m_ApplicationIdentifiersTable[23] = -1;
        m_ApplicationIdentifiersTable[235] = -1;
        m_ApplicationIdentifiersTable[240] = -1;
        m_ApplicationIdentifiersTable[241] = -1;
        m_ApplicationIdentifiersTable[242] = -1;
        m_ApplicationIdentifiersTable[243] = -1;
        m_ApplicationIdentifiersTable[250] = -1;
        m_ApplicationIdentifiersTable[251] = -1;
        m_ApplicationIdentifiersTable[252] = -1;
        m_ApplicationIdentifiersTable[253] = -1;
        m_ApplicationIdentifiersTable[254] = -1;
        m_ApplicationIdentifiersTable[255] = -1;
        m_ApplicationIdentifiersTable[30] = -1;
        // Every key from 3100 to 3699 gets a fixed length of 10. ParseAiData validates the digits
        // only for the sub-ranges it lists.
        for (int key = 3100; key < 3700; key++)
            m_ApplicationIdentifiersTable[key] = 10; //6 + DI length (4)
        m_ApplicationIdentifiersTable[37] = -1;
        // 3900-3939 are variable length; the fixed 3940-3953 entries follow.
        for (int key = 3900; key < 3940; key++)
            m_ApplicationIdentifiersTable[key] = -1;
        m_ApplicationIdentifiersTable[3940] = 8; //4 + DI length (4)
        m_ApplicationIdentifiersTable[3941] = 8;
        m_ApplicationIdentifiersTable[3950] = 8;
        m_ApplicationIdentifiersTable[3951] = 8;
        m_ApplicationIdentifiersTable[3952] = 8;
        m_ApplicationIdentifiersTable[3953] = 8;
        m_ApplicationIdentifiersTable[400] = -1;
        m_ApplicationIdentifiersTable[401] = -1;
        m_ApplicationIdentifiersTable[402] = 20; //17 + DI length (3) 
        m_ApplicationIdentifiersTable[403] = -1;
        // 410-417 are fixed: 3 AI digits plus a 13-digit GLN.
        for (int key = 410; key <= 417; key++)
            m_ApplicationIdentifiersTable[key] = 16; //13 + DI length (3)
        m_ApplicationIdentifiersTable[420] = -1; 
        m_ApplicationIdentifiersTable[421] = -1; 
        m_ApplicationIdentifiersTable[422] = 6; //3 + DI length (3)
        m_ApplicationIdentifiersTable[423] = -1; 
        m_ApplicationIdentifiersTable[424] = 6; //3 + DI length (3)
        m_ApplicationIdentifiersTable[425] = 6; //3 + DI length (3)
        m_ApplicationIdentifiersTable[426] = 6; //3 + DI length (3)
        m_ApplicationIdentifiersTable[427] = -1;
        // All of 4300-4326 start as variable length. The assignments below override the
        // fixed-length ones, so they must stay after this loop.
        for (int key = 4300; key <= 4326; key++)
            m_ApplicationIdentifiersTable[key] = -1;
        m_ApplicationIdentifiersTable[4307] = m_ApplicationIdentifiersTable[4317] = 6; //2 + DI length (4)
        m_ApplicationIdentifiersTable[4321] = m_ApplicationIdentifiersTable[4322] = m_ApplicationIdentifiersTable[4323] = 5; //1 + DI length (4)
        m_ApplicationIdentifiersTable[4324] = m_ApplicationIdentifiersTable[4325] = 14; //10 + DI length (4)
        m_ApplicationIdentifiersTable[4326] = 10; //6 + DI length (4)
        m_ApplicationIdentifiersTable[7001] = 17; //13 + DI length (4)
        m_ApplicationIdentifiersTable[7002] = -1;
        m_ApplicationIdentifiersTable[7003] = 14; //10 + DI length (4)
        m_ApplicationIdentifiersTable[7004] = -1;
        m_ApplicationIdentifiersTable[7005] = -1;
        m_ApplicationIdentifiersTable[7006] = 10; //6 + DI length (4)
        m_ApplicationIdentifiersTable[7007] = -1;
        m_ApplicationIdentifiersTable[7008] = -1;
        m_ApplicationIdentifiersTable[7009] = -1;
        m_ApplicationIdentifiersTable[7010] = -1;
        for (int key = 7020; key <= 7023; key++)
            m_ApplicationIdentifiersTable[key] = -1;
        for (int key = 7030; key < 7040; key++)
            m_ApplicationIdentifiersTable[key] = -1;
        m_ApplicationIdentifiersTable[7040] = 8; //4 + DI length (4)

        m_ApplicationIdentifiersTable[710] = -1;
        m_ApplicationIdentifiersTable[711] = -1;
        m_ApplicationIdentifiersTable[712] = -1;
        m_ApplicationIdentifiersTable[713] = -1;
        m_ApplicationIdentifiersTable[714] = -1;
        m_ApplicationIdentifiersTable[715] = -1;
        for (int key = 7230; key < 7240; key++)
            m_ApplicationIdentifiersTable[key] = -1;
        m_ApplicationIdentifiersTable[7240] = -1;

        m_ApplicationIdentifiersTable[8001] = 18; //14 + DI length (4)
        m_ApplicationIdentifiersTable[8002] = -1;
        m_ApplicationIdentifiersTable[8003] = -1;
        m_ApplicationIdentifiersTable[8004] = -1;
        m_ApplicationIdentifiersTable[8005] = 10; //6 + DI length (4)
        m_ApplicationIdentifiersTable[8006] = 22; //18 + DI length (4)
        m_ApplicationIdentifiersTable[8007] = -1;
        m_ApplicationIdentifiersTable[8008] = -1;
        m_ApplicationIdentifiersTable[8009] = -1;
        m_ApplicationIdentifiersTable[8010] = -1;
        m_ApplicationIdentifiersTable[8011] = -1;
        m_ApplicationIdentifiersTable[8012] = -1;
        m_ApplicationIdentifiersTable[8013] = -1;
        m_ApplicationIdentifiersTable[8017] = -1;
        m_ApplicationIdentifiersTable[8018] = 22; //18 + DI length (4)
        m_ApplicationIdentifiersTable[8019] = -1;
        m_ApplicationIdentifiersTable[8020] = -1;
        m_ApplicationIdentifiersTable[8026] = 22; //18 + DI length (4)
        m_ApplicationIdentifiersTable[8100] = 10; //6 + DI length (4)
        m_ApplicationIdentifiersTable[8101] = 14; //10 + DI length (4)
        m_ApplicationIdentifiersTable[8102] = 6; //2 + DI length (4)
        m_ApplicationIdentifiersTable[8110] = -1;
        m_ApplicationIdentifiersTable[8111] = 8; //4 + DI length (4)
        m_ApplicationIdentifiersTable[8112] = -1;
        m_ApplicationIdentifiersTable[8113] = -1;
        m_ApplicationIdentifiersTable[8200] = -1;


        // The two-digit AIs 90-99 are variable length.
        for (int key=90;key < 100;key++)
            m_ApplicationIdentifiersTable[key] = -1;
    }


    /// <summary>
    /// True only for an AI that is in the table with -1. An unknown AI also gives false here, so a
    /// false result does not mean the AI is known and fixed.
    /// </summary>
    protected static bool IsVariableLengthAi(int code)
    {
        return m_ApplicationIdentifiersTable.ContainsKey(code) && ((int)m_ApplicationIdentifiersTable[code] == -1);
    }

    /// <summary>
    /// IsValid reads this flag on every call, so it must be set before Initialize to affect
    /// validation.
    /// </summary>
    public bool GetApplicationIdentifierMode()
    {
        return m_applicationIdentifierMode;
    }

    public void SetApplicationIdentifierMode(bool value)
    {
        m_applicationIdentifierMode = value;
    }


    /// <summary>
    /// Needs GetText() set first. A null or empty text throws CODE_NULL_OR_EMPTY before Split, so
    /// dataArray[0] below always exists. Only the first two '|' parts are used; anything after a
    /// second '|' is dropped.
    /// </summary>
    internal override void Initialize()
    {

       if (GetText() == null ||  GetText().Length == 0)
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

        string[] dataArray = GetText().Split('|');

        // SetText replaces the full text with the linear part, so every later GetText() call,
        // including those in BuildModules, sees only the text before the first '|'. The composite
        // part is therefore taken from dataArray, not from GetText().
        base.SetText(dataArray[0]);
        m_compositeData = ( dataArray.Length > 1 ? dataArray[1] : "");

        // In AI mode, an invalid element throws from ParseAiData here instead of returning false.
        if (!IsValid(GetText()))
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        // A missing composite part, or one IsValid returns false for, only switches the composite
        // off. In AI mode, a bad composite part throws from ParseAiData just as a bad linear part
        // does.
        if (m_compositeData.Length > 0)
        {
            if (!IsValid(m_compositeData))
                EncodingMode = 0;
        }
        else
            EncodingMode = 0;
        
        base.Initialize();

        BuildModules();
    
    }

    /// <summary>
    /// In AI mode it returns true or throws; otherwise it returns the per-character check. It is
    /// virtual, so a subclass changes what Initialize accepts for both the linear and the composite
    /// parts.
    /// </summary>
    public virtual bool IsValid(string stringToCheck)
    {
        if (GetApplicationIdentifierMode())
        {
            ParseAiData(stringToCheck);
            return true;
        }
        else
            return IsValidGs1Data(stringToCheck);
    }
    

    /// <summary>
    /// Builds the bar list: first the linear symbol; then, for composite modes, the linear bars are
    /// moved under the composite component with a separator row between. The order matters: the
    /// linkage switch is appended before the check value so the check value covers it, and
    /// LinearSymbolLength must be known before the composite encoder is chosen and placed.
    /// </summary>
    protected virtual void BuildModules()
    {
        BarcodeEncoder compositeEncoder;
        string strInternalBarcode;

        if (GetText()[0] == '\u00D2' || GetText()[0] == '\u00D3' || GetText()[0] == '\u00D4')
            strInternalBarcode = EncodeWithCodeSetMarkers(NormalizeAiData(GetText()));
        else
            strInternalBarcode = Gs1128eanEncode(NormalizeAiData(GetText()));

        //a composite component requires the linkage code set switch at the end of the linear symbol
        if (EncodingMode > 0)
        {
            // Scans from the end for the last value equal to a start letter ('g', 'h', 'i') or a
            // switch letter ('c', 'd', 'e') and takes it as the set in force at the end. If none
            // is found, lastCodeSet stays ' ' and no switch is appended.
            char lastCodeSet = ' ';
            for (int i = strInternalBarcode.Length - 1; i >= 0; i--)
            {
                char c = strInternalBarcode[i];
                if (c == 'g' || c == 'h' || c == 'i' || c == 'c' || c == 'd' || c == 'e')
                {
                    lastCodeSet = c;
                    break;
                }
            }

            // The appended switch depends on the mode. For modes 1 and 2, an end in 'g' or 'e'
            // gets 'd', an end in 'h' or 'd' gets 'c', and an end in 'i' or 'c' gets 'e'; mode 3
            // uses 'c', 'e' and 'd' for those same cases. For example, a symbol ending in 'h' gets
            // 'c' in mode 1 but 'e' in mode 3.
            if (lastCodeSet == 'g' || lastCodeSet == 'e')
                strInternalBarcode += (EncodingMode == 3 ? 'c' : 'd');
            else if (lastCodeSet == 'h' || lastCodeSet == 'd')
                strInternalBarcode += (EncodingMode == 3 ? 'e' : 'c');
            else if (lastCodeSet == 'i' || lastCodeSet == 'c')
                strInternalBarcode += (EncodingMode == 3 ? 'd' : 'e');

            // Counted after the linkage value. For example, an internal string of 11 values gives
            // 13, so leftCodewords below becomes (13 - 9) / 2 = 2.
            LinearSymbolLength = strInternalBarcode.Length + 2;
        }

        // Modulo-103 check value: the first value has weight 1 and each later value is weighted by
        // its position. For example, 'i' (105), 'f' (102) and a pair value of 1 give 105 + 1*102 +
        // 2*1 = 209, and 209 % 103 = 3, so char 3 is appended and maps to EncodingTable128[3].
        int checksum = strInternalBarcode[0];
        for (int i = 1; i < strInternalBarcode.Length; i++)
            checksum += i * strInternalBarcode[i];
        checksum %= 103;
        strInternalBarcode += (char)checksum;

        //get the barcode pattern sequence
        foreach (char c in strInternalBarcode)
            AddPattern(EncodingTable128[c], BarSpacePattern);

        //stop pattern
        AddPattern("2331112", "bwbwbwb");

        // Only with GetShowCheck() set is HumanReadableText refilled and passed to SetResult;
        // otherwise it keeps its earlier value.
        if (GetShowCheck())
        {
            // Text with length markers is rebuilt from them after the FNC1 chars are removed. Text
            // already in '(AI)data' form goes through FormatAiString, which cannot parse '(' as an
            // AI and so returns it with only non-printable chars removed.
            if (Regex.IsMatch(GetText(), "[\u00CA-\u00CD]"))
                HumanReadableText = RestoreParentheses(GetText().Replace(FNC1_CHAR.ToString(), ""));
            else
                HumanReadableText = FormatAiString(GetText());

            SetResult(HumanReadableText);
        }

        // A linear symbol with LinearSymbolLength under 9 keeps only its linear bars, even when
        // EncodingMode is above zero.
        if (EncodingMode > 0 && LinearSymbolLength >= 9)
        {
            compositeEncoder = null;
            // The composite encoders are tried in order 1 → 2 → 3. Any exception while preparing
            // one drops EncodingMode to the next. Mode 3 has no catch, so its failure propagates
            // to the caller. A fallback to mode 3 encodes the linear part again, as the linkage
            // switch appended above depends on the mode.
            if (EncodingMode == 1)
            {
                try
                {
                    compositeEncoder = new Pdf417Encoder() { SecurityLevel = 4 };
                    PrepareCompositeEncoder(compositeEncoder);
                }
                catch
                {
                    // Dropping from mode 1 to mode 2 needs no new linear pass, because modes 1 and
                    // 2 append the same linkage switch.
                    EncodingMode = 2;
                }
            }

            if (EncodingMode == 2)
            {
                try
                {
                    compositeEncoder = new BinaryMicroPdf417Encoder() { encodingMode = 4 };
                    PrepareCompositeEncoder(compositeEncoder);
                }
                catch
                {
                    EncodingMode = 3;
                    // Resets the base state and moves the cursor X back to 0 before the recursive
                    // BuildModules draws the linear symbol again with the mode 3 linkage switch.
                    base.Initialize();
                    SetCursorX(0d);
                    BuildModules();
                    return;
                }
            }

            if (EncodingMode == 3)
            {
                // ColumnInput takes LinearSymbolLength, so the width of this composite follows the
                // final linear length.
                compositeEncoder = new Pdf417Encoder2() { ColumnInput = LinearSymbolLength };
                PrepareCompositeEncoder(compositeEncoder);
            }

            // If the composite encoder produced no elements, the linear bars stay untouched.
            // Otherwise the linear bars are moved out into linearLayout, the composite bars are
            // added first, and the separator and linear bars are added after them.
            if (compositeEncoder.GetOrCreateBars().GetElements().Count > 0)
            {
                ElementLayout linearLayout = new ElementLayout();
                linearLayout.GetElements().AddRange(GetOrCreateBars().GetElements());
                GetOrCreateBars().GetElements().Clear();

                Point2D compositeBounds = compositeEncoder.GetOrCreateBars().ComputeBounds();
                // Mode 3 leaves the composite in place and shifts the linear bars and the
                // separator right by 7 module widths. Modes 1 and 2 instead shift the composite by
                // an offset computed from the linear bounds.
                double offsetX = 7d * GetModuleWidth();
                if (EncodingMode < 3)
                {
                    // Example: LinearSymbolLength 13 gives leftCodewords (13 - 9) / 2 = 2 under
                    // integer division, so offsetX is the X of the linear bounds minus 2*11 + 3 =
                    // 25 module widths, minus the X of the composite bounds.
                    int leftCodewords = (LinearSymbolLength - 9) / 2;
                    offsetX = linearLayout.ComputeBounds().GetX() - leftCodewords * GetModuleWidth() * 11d - 3d * GetModuleWidth() - compositeBounds.GetX();
                }
                // The Y of the composite bounds is where the separator row goes; the linear bars
                // are placed one module width below it.
                double offsetY = compositeBounds.GetY();

                if (EncodingMode != 3)
                {
                    // Each element is read, shifted and written back into the list, so the change
                    // is kept whether BoundingBox is a class or a struct.
                    for (int i = 0; i < compositeEncoder.GetOrCreateBars().GetElements().Count; i++)
                    {
                        BoundingBox element = compositeEncoder.GetOrCreateBars().GetElements()[i];
                        element.X = element.X + offsetX;
                        compositeEncoder.GetOrCreateBars().GetElements()[i] = element;
                    }
                }
                GetOrCreateBars().GetElements().AddRange(compositeEncoder.GetOrCreateBars().GetElements());

                //separator pattern between the composite component and the linear symbol
                double separatorOffsetX = EncodingMode == 3 ? offsetX : 0d;
                // One separator box fills each gap between consecutive linear elements, running
                // from the right edge of one element to the left edge of the next, one module high
                // at offsetY. N linear elements give N - 1 boxes. In mode 3 the boxes take the
                // same 7-module shift as the linear bars.
                for (int i = 0; i < linearLayout.GetElements().Count - 1; i++)
                {
                    BoundingBox current = linearLayout.GetElements()[i];
                    BoundingBox next = linearLayout.GetElements()[i + 1];
                    GetOrCreateBars().GetElements().Add(new BoundingBox(separatorOffsetX + current.X + current.Width, offsetY, next.X - (current.X + current.Width), GetModuleWidth(), true));
                }

                offsetY += GetModuleWidth();
                // Moves every linear bar below the separator and, in mode 3 only, right by
                // offsetX. The shifted bars are then appended after the composite and separator
                // boxes.
                for (int i = 0; i < linearLayout.GetElements().Count; i++)
                {
                    BoundingBox element = linearLayout.GetElements()[i];
                    if (EncodingMode == 3)
                        element.X = element.X + offsetX;
                    element.Y = element.Y + offsetY;
                    linearLayout.GetElements()[i] = element;
                }
                GetOrCreateBars().GetElements().AddRange(linearLayout.GetElements());
            }
        }
    }

    /// <summary>
    /// Gives the composite encoder this encoder's composite text, module width and wide ratio, then
    /// initializes it; any exception it throws reaches the fallback in BuildModules. Afterwards its
    /// cache entries are copied into this encoder's cache.
    /// </summary>
    private void PrepareCompositeEncoder(BarcodeEncoder encoder)
    {
        encoder.SetText(m_compositeData);
        encoder.SetModuleWidth(GetModuleWidth());
        encoder.SetWideRatio(GetWideRatio());
        encoder.Initialize();
        if (encoder.GetCache().Count > 0)
        {
            foreach (object key in encoder.GetCache().Keys)
                GetCache().Add(key, encoder.GetCache()[key]);
        }
    }

    /// <summary>
    /// Turns '(AI)data(AI)data' into raw form: AI digits followed by their data, with FNC1_CHAR
    /// after a variable-length field only when another AI follows. A fixed-length field must match
    /// its table length exactly. An unknown AI, an AI shorter than two chars or a missing ')'
    /// throws BarcodeException, and a non-numeric AI throws FormatException from Int32.Parse. Input
    /// not starting with '(' is passed through as it is.
    /// </summary>
    internal static string NormalizeAiData(string strAI)
    {
        string finalAI;
        if (strAI.StartsWith("("))
        {
            string ai;
            int pos = 0;
            int closePos;
            StringBuilder sbAI = new StringBuilder();

            // Example: '(01)12345678901231(10)AB(21)7'. 01 is fixed, and 14 data digits + 2 AI
            // digits = 16 matches the table. 10 is variable and followed by '(', so FNC1 is added.
            // 21 is last, so nothing is added. The result is '0112345678901231' + '10AB' + FNC1 +
            // '217'.
            while (pos >= 0)
            {
                closePos = strAI.IndexOf(')', pos);

                if (closePos < 0)
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

                // ai is the text between the '(' at pos and the next ')'; fewer than two chars is
                // rejected.
                ai = strAI.Substring(pos + 1, closePos - (pos + 1));

                if (ai.Length < 2)
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);


                int aiKey = Int32.Parse(ai);
                // 0 here means the AI has no table entry, because every stored value is either -1
                // or positive.
                int aiLen = (m_ApplicationIdentifiersTable[aiKey] != null ? (int)m_ApplicationIdentifiersTable[aiKey] : 0);

                if (aiLen == 0)
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

                // The AI text is rebuilt from the parsed number and padded to two digits, so
                // '(00)' gives key 0 and the text '00'.
                ai = aiKey.ToString();

                if (ai.Length == 1)
                    ai = "0" + ai;

                // pos becomes the next '(' or -1. A value of -1 ends the loop after this field and
                // makes this field's data run to the end of the string.
                pos = strAI.IndexOf('(', closePos);
                int endPos = (pos < 0 ? strAI.Length : pos);

                sbAI.Append(ai + strAI.Substring(closePos + 1, endPos - (closePos + 1)));

                if (aiLen < 0 || IsVariableLengthAi(Int32.Parse(ai)))
                {
                    // A variable-length field that is the last element gets no FNC1.
                    if (pos >= 0)
                        sbAI.Append(FNC1_CHAR);//add a FNC1 char to separate variant length AIs from the next AI
                }
                else if (endPos - closePos - 1 + ai.Length != aiLen)
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }

            finalAI = sbAI.ToString();
        }
        else
        {
            finalAI = strAI;
        }


        // Length markers are removed from both forms, so neither encoder receives them.
        return finalAI.Replace("\u00CA", "").Replace("\u00CB", "").Replace("\u00CC", "").Replace("\u00CD", "");
    }

    /// <summary>
    /// Keeps only printable ASCII from ' ' to '~', dropping FNC1_CHAR, the length markers and any
    /// other char outside that range.
    /// </summary>
    static string RemoveNonACIChars(string text)
    {
        int len = text.Length;
        StringBuilder sbAI = new StringBuilder(len);
        for (int i = 0; i < len; ++i)
        {
            char ch = text[i];
            if (ch >= ' ' && ch <= '~')
                sbAI.Append(ch);
        }
        return sbAI.ToString();
    }

    /// <summary>
    /// Checks that the next count chars from index are all digits and that the text holds that
    /// many. FNC1_CHAR is skipped only where a pair would start. For example, count 4 over '12' +
    /// FNC1 + '34' returns true, but '1' + FNC1 + '2' returns false because the FNC1 falls inside a
    /// pair.
    /// </summary>
    private bool eanEncodeIsNumericPair(string text, int index, int count)
    {
        int len = text.Length;
        while (index < len && count > 0)
        {
            if (text[index] == FNC1_CHAR)
            {
                index++;
                continue;
            }
            int i2 = Math.Min(2, count);
            if (index + i2 > len)
                return false;
            while (i2-- > 0)
            {
                char c = text[index++];
                if (c < '0' || c > '9')
                    return false;
                --count;
            }
        }
        return count == 0;
    }

    /// <summary>
    /// Converts count digits starting at index into one value per pair, e.g. '4','2' gives 42, and
    /// writes 'f' for each FNC1_CHAR met between pairs. It reads digits without checking them, so
    /// eanEncodeIsNumericPair must have passed first. Example: '12' + FNC1 + '34' with count 4
    /// yields chars 5, 12, 'f', 34.
    /// </summary>
    private string eanEncodeAlignDigitPair(string text, int index, int count)
    {
        StringBuilder stringBuilder = new StringBuilder();
        int index2 = index;
        while (count > 0)
        {
            if (text[index] != 200)
            {
                count -= 2;
                // '0' is 48, so subtracting 48 gives each digit's value.
                int int1 = text[index++] - 48;
                int int2 = text[index++] - 48;
                stringBuilder.Append((char)(int1 * 10 + int2));
            }
            else
            {
                stringBuilder.Append('f');
                index++;
            }
        }
        // Number of input chars consumed, FNC1 included. Callers add it to their index and skip it
        // with AppendFrom(..., 1).
        int num2 = index - index2;
        return (char)num2 + stringBuilder.ToString();
    }

    /// <summary>
    /// Automatic code-set chooser. It starts in 'i' when the first two chars form a digit pair, in
    /// 'g' when the first char is below 32, and in 'h' otherwise, and always writes 'f' after the
    /// start. It then enters 'i' (writing 'c') once four digits lie ahead. It leaves 'i' for a
    /// single non-digit, moving to 'h' (writing 'd') or, for a char below 32, to 'g' (writing 'e').
    /// In 'g' it moves to 'h' for chars above 95. The result has no check value.
    /// </summary>
    private string Gs1128eanEncode(string text)
    {
        StringBuilder stringBuilder = new StringBuilder();
        int length = text.Length;
        // Empty text still yields a start value and 'f'.
        if (length == 0)
        {
            stringBuilder.Append('h');
            stringBuilder.Append('f');
            return stringBuilder.ToString();
        }
        int c2 = text[0];
        char c3 = 'h';
        int index1 = 0;
        // Example: '10AB' from '(10)AB'. '10' is a pair, so the result starts 'i', 'f', 10. Then
        // 'A' leaves 'i' with 'd' and 33, and 'B' adds 34.
        if (eanEncodeIsNumericPair(text, index1, 2))
        {
            c3 = 'i';
            stringBuilder.Append(c3);
            stringBuilder.Append('f');
            string str = eanEncodeAlignDigitPair(text, index1, 2);
            // str[0] is the number of input chars consumed, which is more than 2 when a FNC1 comes
            // before the pair.
            index1 = index1 + str[0];
            BuilderHelper.AppendFrom(stringBuilder, str, 1);
        }
        else if (c2 < 32)
        {
            c3 = 'g';
            stringBuilder.Append(c3);
            stringBuilder.Append('f');
            // A char below 32 is stored as char + 64; for example, 13 becomes 77.
            stringBuilder.Append((char)(c2 + 64));
            ++index1;
        }
        else
        {
            stringBuilder.Append(c3);
            stringBuilder.Append('f');
            // When the text opens with FNC1_CHAR, 'f' is written a second time after the one every
            // start gets.
            if (c2 == 200)
            {
                stringBuilder.Append('f');
            }
            else
            {
                stringBuilder.Append((char)(c2 - 32));
            }
            ++index1;
        }
        // Each pass consumes one char or a run of digit pairs, and may change state c3. The letter
        // written on a state change is the switch value.
        while (index1 < length)
        {
            switch (c3)
            {
                // State 'g': four digits ahead trigger a switch to 'i'. Otherwise one char is
                // written, and a char above 95 first forces a switch to 'h'.
                case 'g':
                    if (eanEncodeIsNumericPair(text, index1, 4))
                    {
                        c3 = 'i';
                        stringBuilder.Append('c');
                        string str = eanEncodeAlignDigitPair(text, index1, 4);
                        index1 = index1 + str[0];
                        BuilderHelper.AppendFrom(stringBuilder, str, 1);
                        break;
                    }
                    int index2 = index1;
                    int num1 = index2 + 1;
                    int c4 = text[index2];
                    if (c4 == 200)
                    {
                        stringBuilder.Append('f');
                    }
                    else if (c4 > 95)
                    {
                        c3 = 'h';
                        stringBuilder.Append('d');
                        stringBuilder.Append((char)(c4 - 32));
                    }
                    else if (c4 < 32)
                    {
                        stringBuilder.Append((char)(c4 + 64));
                    }
                    else
                    {
                        stringBuilder.Append((char)(c4 - 32));
                    }
                    index1 = num1;
                    break;
                // State 'h': four digits ahead switch to 'i'. A char below 32 switches to 'g' with
                // 'e' and is written as char + 64. Chars from 32 up are written as char - 32; for
                // example, 'a' (97) becomes 65.
                case 'h':
                    if (eanEncodeIsNumericPair(text, index1, 4))
                    {
                        c3 = 'i';
                        stringBuilder.Append('c');
                        string str = eanEncodeAlignDigitPair(text, index1, 4);
                        index1 = index1 + str[0];
                        BuilderHelper.AppendFrom(stringBuilder, str, 1);
                        break;
                    }
                    int index3 = index1;
                    int num2 = index3 + 1;
                    int c5 = text[index3];
                    if (c5 == 200)
                    {
                        stringBuilder.Append('f');
                    }
                    else if (c5 < 32)
                    {
                        c3 = 'g';
                        stringBuilder.Append('e');
                        stringBuilder.Append((char)(c5 + 64));
                    }
                    else
                    {
                        stringBuilder.Append((char)(c5 - 32));
                    }
                    index1 = num2;
                    break;
                // State 'i': keeps consuming digit pairs. Any single non-digit leaves it, to 'g'
                // for chars below 32 and to 'h' otherwise, except FNC1_CHAR, which is written as
                // 'f' without leaving 'i'. A lone trailing digit also leaves 'i', because a pair
                // needs two chars.
                case 'i':
                    if (eanEncodeIsNumericPair(text, index1, 2))
                    {
                        string str = eanEncodeAlignDigitPair(text, index1, 2);
                        index1 = index1 + str[0];
                        BuilderHelper.AppendFrom(stringBuilder, str, 1);
                        continue;
                    }
                    int index4 = index1;
                    int num3 = index4 + 1;
                    int num4 = text[index4];
                    if (num4 == 200)
                    {
                        stringBuilder.Append('f');
                    }
                    else if (num4 < 32)
                    {
                        c3 = 'g';
                        stringBuilder.Append('e');
                        stringBuilder.Append((char)(num4 + 64));
                    }
                    else
                    {
                        c3 = 'h';
                        stringBuilder.Append('d');
                        stringBuilder.Append((char)(num4 - 32));
                    }
                    index1 = num3;
                    break;
            }
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Rebuilds '(AI)data' from the raw form. Each step skips leading FNC1 chars, tries the first
    /// 2, 3 and 4 chars as an AI number, and takes the shortest one with a table entry. A fixed
    /// field takes the table length minus the AI digits; a variable field runs to the next FNC1.
    /// Exceptions inside the loop are swallowed, and whatever remains is appended after
    /// non-printable chars are removed.
    /// </summary>
    internal static string FormatAiString(string strAI)
    {
        int dataLng;
        StringBuilder sbAI = new StringBuilder();
        int aiLen;
        int fnc1Pos;
        object o;
        string fnc1 = FNC1_CHAR.ToString();
        try
        {
            while (true)
            {
                if (strAI.StartsWith(fnc1))
                {
                    strAI = strAI.Substring(1);
                    continue;
                }

                dataLng = 0;
                aiLen = 0;
                // Example: '0112345678901231' + FNC1 + '10AB'. '01' maps to 16, giving '(01)' and
                // 14 digits; the FNC1 is skipped; '10' maps to -1 with no later FNC1, so the loop
                // stops and 'AB' is appended. The result is '(01)12345678901231(10)AB'.
                for (int k = 2; k < 5; k++)
                {
                    if (strAI.Length < k)
                        break;
                    // Int32.Parse throws on a prefix containing a non-digit, and the catch below
                    // turns that into an early stop.
                    o = m_ApplicationIdentifiersTable[Int32.Parse(strAI.Substring(0, k))];
                    if (o != null)
                    {
                        dataLng = (int)o;
                        if (dataLng != 0)
                        {
                            aiLen = k;
                            break;
                        }
                    }
                }

                // If no prefix has a table entry, parsing ends here and the remaining text is
                // appended after the loop.
                if (aiLen == 0)
                    break;

                sbAI.Append('(').Append(strAI, 0, aiLen).Append(')');
                strAI = strAI.Substring(aiLen);

                if (dataLng > 0)
                {
                    dataLng -= aiLen;
                    // When no more than the field's own data is left, the loop stops and the tail
                    // is appended after the loop.
                    if (strAI.Length <= dataLng)
                        break;

                    sbAI.Append(RemoveNonACIChars(strAI.Substring(0, dataLng)));
                    strAI = strAI.Substring(dataLng);
                }
                else
                {
                    fnc1Pos = strAI.IndexOf(FNC1_CHAR);
                    if (fnc1Pos < 0)
                        break;

                    // Variable-field data is copied up to the FNC1, and the FNC1 itself is
                    // skipped.
                    sbAI.Append(strAI, 0, fnc1Pos);
                    strAI = strAI.Substring(fnc1Pos + 1);
                }
            }
        }
        catch
        {
        }

        sbAI.Append(RemoveNonACIChars(strAI));
        return sbAI.ToString();
    }

    internal static string RestoreParentheses(string text)
    {
        StringBuilder sbAI = new StringBuilder();
        char c;
        int i = 0;
        while (i < text.Length)
        {
            c = text[i];
            if (c == '\u00CA' || c == '\u00CB' || c == '\u00CC' || c == '\u00CD')
            {
                //the marker tells the AI length (2 to 5 digits)
                sbAI.Append('(');
                sbAI.Append(text, i + 1, c - 200);
                sbAI.Append(')');
                i += 1 + c - 200;
            }
            else
            {
                sbAI.Append(c);
                i++;
            }
        }
        return sbAI.ToString();
    }

    /// <summary>
    /// Manual code-set encoder. The first char, mapped to 'g', 'h' or 'i', becomes the start value.
    /// After the Replace, every later 'g', 'h' or 'i' in the text, whether it came from a marker or
    /// was already there, is read as a switch request and written as 'e', 'd' or 'c'. Unlike
    /// Gs1128eanEncode, no 'f' follows the start; FNC1 appears only where FNC1_CHAR is in the text.
    /// </summary>
    private string EncodeWithCodeSetMarkers(string text)
    {
        StringBuilder stringBuilder = new StringBuilder();
        string markedText = text.Replace('\u00D2', 'g').Replace('\u00D3', 'h').Replace('\u00D4', 'i');
        int c;
        char codeSet = markedText[0];
        stringBuilder.Append(codeSet);
        string str;
        int length = markedText.Length;
        int index = 1;
        while (index < length)
        {
            c = markedText[index];
            switch (codeSet)
            {
                // Set 'g' writes FNC1_CHAR as 'f', chars below 32 as char + 64 and other chars as
                // char - 32.
                case 'g':
                    if (markedText[index] == 'i')
                    {
                        codeSet = 'i';
                        stringBuilder.Append('c');
                    }
                    else if (markedText[index] == 'h')
                    {
                        codeSet = 'h';
                        stringBuilder.Append('d');
                    }
                    else if (c == 200)
                    {
                        stringBuilder.Append('f');
                    }
                    else if (c < 32)
                    {
                        stringBuilder.Append((char)(c + 64));
                    }
                    else
                    {
                        stringBuilder.Append((char)(c - 32));
                    }
                    index++;
                    break;
                // Set 'h' writes FNC1_CHAR as 'f' and other chars as char - 32.
                case 'h':
                    if (markedText[index] == 'i')
                    {
                        codeSet = 'i';
                        stringBuilder.Append('c');
                    }
                    else if (markedText[index] == 'g')
                    {
                        codeSet = 'g';
                        stringBuilder.Append('e');
                    }
                    else if (c == 200)
                    {
                        stringBuilder.Append('f');
                    }
                    else
                    {
                        stringBuilder.Append((char)(c - 32));
                    }
                    index++;
                    break;
                // Set 'i' consumes two digits per value, and index advances by the count in
                // str[0], which includes any FNC1 met between pairs. A non-digit that is not a
                // switch letter moves to 'g' or 'h' on its own, as in Gs1128eanEncode.
                case 'i':
                    if (markedText[index] == 'h')
                    {
                        codeSet = 'h';
                        stringBuilder.Append('d');
                        index++;
                    }
                    else if (markedText[index] == 'g')
                    {
                        codeSet = 'g';
                        stringBuilder.Append('e');
                        index++;
                    }
                    else if (eanEncodeIsNumericPair(markedText, index, 2))
                    {
                        str = eanEncodeAlignDigitPair(markedText, index, 2);
                        index += str[0];
                        BuilderHelper.AppendFrom(stringBuilder, str, 1);
                    }
                    else
                    {
                        c = markedText[index++];
                        if (c == 200)
                        {
                            stringBuilder.Append('f');
                        }
                        else if (c < 32)
                        {
                            codeSet = 'g';
                            stringBuilder.Append('e');
                            stringBuilder.Append((char)(c + 64));
                        }
                        else
                        {
                            codeSet = 'h';
                            stringBuilder.Append('d');
                            stringBuilder.Append((char)(c - 32));
                        }
                    }
                    break;
            }
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Accepts a non-empty string in which every char passes isValidGS1 or is a length marker, a
    /// code-set marker, a start or switch letter, 'f' or FNC1_CHAR. Empty text returns false. AI
    /// structure is not checked here.
    /// </summary>
    internal static bool IsValidGs1Data(string text)
    {
        bool isValid = text != null && text.Length > 0;
        char c;
        for (int i = 0; i < text.Length; i++)
        {
            c = text[i];
            if (!isValidGS1(c) &&
               c != '\u00CA' && c != '\u00CB' && c != '\u00CC' && c != '\u00CD' &&
               c != '\u00D2' && c != '\u00D3' && c != '\u00D4' &&
               c != 'g' && c != 'h' && c != 'i' && c != 'c' && c != 'd' && c != 'e' && c != FNC1_CHAR && c != 'f')
            {
                isValid = false;
                break;
            }
        }
        return isValid;
    }

    /// <summary>
    /// Accepts digits, ASCII letters, FNC1_CHAR, space and the punctuation listed below; '$', '@'
    /// and any other char are rejected.
    /// </summary>
    private static bool isValidGS1(char c)
    {
        if (c >= '0' && c <= '9')
            return true;

        if (c >= 'A' && c <= 'Z')
            return true;

        if (c >= 'a' && c <= 'z')
            return true;

        return c == FNC1_CHAR || c == '#' || c == '!' || c == '"' || c == '%' || c == '&' || c == '\'' || c == '(' || c == ')' ||
               c == '*' || c == '+' || c == ',' || c == '-' || c == '.' || c == '/' || c == ':' || c == ';' || c == '<' ||
               c == '=' || c == '>' || c == '?' || c == '_' || c == ' ';
    }

    /// <summary>
    /// True only while a composite mode is active, that is, when Initialize has left EncodingMode
    /// above zero.
    /// </summary>
    public override bool HasValidInput()
    {
        return EncodingMode > 0;
    }

    /// <summary>
    /// SSCC: exactly 18 digits, and CalcGs1Checksum of the first 17, as text, must equal the 18th.
    /// </summary>
    internal static void ValidateSscc(string data)
    {
        if (!IsMatchPattern(data, @"^\d{18}$"))
            throw new BarcodeException(30000, "Invalid '(00) Serial Shipping Container Code (SSCC)': " + data);

        if (CalcGs1Checksum(data.Substring(0, 17)).ToString() != data.Substring(data.Length - 1, 1))
            throw new BarcodeException(30000, "Invalid Checkdigit in the '(00) Serial Shipping Container Code': " + data);

    }

    /// <summary>
    /// GTIN for AIs 01 and 02: 14 digits, with the last one compared to CalcGs1Checksum of the
    /// first 13.
    /// </summary>
    internal static void ValidateGtin(string data)
    {
        if (!IsMatchPattern(data, @"^\d{14}$"))
            throw new BarcodeException(30000, "Invalid 'Global Trade Item Number (GTIN)': " + data);

        if (CalcGs1Checksum(data.Substring(0, 13)).ToString() != data.Substring(data.Length - 1, 1))
            throw new BarcodeException(30000, "Invalid Checkdigit in the 'Global Trade Item Number (GTIN)': " + data);
    }

    /// <summary>
    /// Only an upper length bound is applied, so an empty value passes. Each char must be in
    /// AlphaNumericSevenBitASCIIChars.
    /// </summary>
    internal static void ValidateAlphanumeric(int maxChars, string data, string elementName)
    {
        if (data.Length > maxChars)
            throw new BarcodeException(30000, "Invalid '" + elementName + "' length: " + data);

        for (int i=0;i < data.Length; i++)
        {
            if (!AlphaNumericSevenBitASCIIChars.Contains(data.Substring(i, 1)))
                throw new BarcodeException(30000, "Invalid character in the '" + elementName + "': " + data.Substring(i, 1));
        }
    }

    /// <summary>
    /// Same char rule with both bounds; for example, (1, 30) rejects '' and any 31-char value.
    /// </summary>
    internal static void ValidateAlphanumericRange(int minChars, int maxChars, string data, string elementName)
    {
        if (data.Length < minChars || data.Length > maxChars)
            throw new BarcodeException(30000, "Invalid '" + elementName + "' length: " + data);

        for (int i = 0; i < data.Length; i++)
        {
            if (!AlphaNumericSevenBitASCIIChars.Contains(data.Substring(i, 1)))
                throw new BarcodeException(30000, "Invalid character in the '" + elementName + "': " + data.Substring(i, 1));
        }
    }

    /// <summary>
    /// Builds '^\d{n}$', so numChars 6 accepts exactly six digits and nothing else.
    /// </summary>
    internal static void ValidateNumericFixed(int numChars, string data, string elementName)
    {
        if (!IsMatchPattern(data, @"^\d{" + numChars.ToString() + "}$"))
            throw new BarcodeException(30000, "Invalid '" + elementName + "': " + data);
    }

    /// <summary>
    /// For example, (1, 8) builds '^\d{1,8}$'.
    /// </summary>
    internal static void ValidateNumericRange(int minChars, int maxChars, string data, string elementName)
    {
        if (!IsMatchPattern(data, @"^\d{" + minChars.ToString() + "," + maxChars.ToString() + "}$"))
            throw new BarcodeException(30000, "Invalid '" + elementName + "': " + data);
    }

    /// <summary>
    /// YYMMDD: any two-digit year, month 01-12, and day 01-31, or 00 when allowDayNumberAt00 is
    /// set. Only day 31 is cross-checked against the month, so day 31 with month 04 fails.
    /// </summary>
    internal static void ValidateDate(string data, bool allowDayNumberAt00)
    {
        if (data.Length != 6)
            throw new BarcodeException(30000, "Invalid 'Date' length: " + data);

        if (!IsMatchPattern(data.Substring(0, 2), @"^\d{2}$"))
            throw new BarcodeException(30000, "Invalid 'Year number' in date: " + data);

        string mm = data.Substring(2,2);
        if (!IsMatchPattern(mm, @"^(1[0-2]|0[1-9])$"))
            throw new BarcodeException(30000, "Invalid 'Month number' in date: " + data);

        string regexPattern = "^(0[1-9]|1[0-9]|2[0-9]|3[0-1]";
        if (allowDayNumberAt00)
            regexPattern += "|00";

        regexPattern += ")$";
        if (!IsMatchPattern(data.Substring(4, 2), regexPattern))
            throw new BarcodeException(30000, "Invalid 'Day number' in date: " + data);
        
        //extra check for months with less than 31 days
        if (data.Substring(4, 2) == "31")
        {
            if (mm == "02" || mm == "04" || mm == "06" || mm == "09" || mm == "11")
                throw new BarcodeException(30000, "Invalid 'Day number' in date: " + data);
        }
    }

    /// <summary>
    /// GDTI: 13 digits, with the digit at index 12 checked over the first 12, then an optional
    /// serial of at most 17 alphanumerics.
    /// </summary>
    internal static void ValidateGdti(string data)
    {
        if (data.Length < 13)
            throw new BarcodeException(30000, "Invalid 'Global Document Type Identifier (GDTI)' length: " + data);

        if (!IsMatchPattern(data.Substring(0, 13), @"^\d{13}$"))
            throw new BarcodeException(30000, "Invalid 'Global Document Type Identifier (GDTI)': " + data);

        if (CalcGs1Checksum(data.Substring(0, 12)).ToString() != data.Substring(12, 1))
            throw new BarcodeException(30000, "Invalid Checkdigit in the 'Global Document Type Identifier (GDTI)': " + data);

        if (data.Length > 13)
            ValidateAlphanumeric(17, data.Substring(13), "Serial Component in the Global Document Type Identifier (GDTI)");

     }

    /// <summary>
    /// GCN: the same 13-digit head as the GDTI, then an optional serial of 1 to 12 digits.
    /// </summary>
    internal static void ValidateGcn(string data)
    {
        if (data.Length < 13)
            throw new BarcodeException(30000, "Invalid 'Global Coupon Number (GCN)' length: " + data);

        if (!IsMatchPattern(data.Substring(0, 13), @"^\d{13}$"))
            throw new BarcodeException(30000, "Invalid 'Global Coupon Number (GCN)': " + data);

        if (CalcGs1Checksum(data.Substring(0, 12)).ToString() != data.Substring(12, 1))
            throw new BarcodeException(30000, "Invalid Checkdigit in the 'Global Coupon Number (GCN)': " + data);

        if (data.Length > 13)
            ValidateNumericRange(1, 12, data.Substring(13), "Serial Component in the Global Coupon Number (GCN)");


    }

    /// <summary>
    /// 4 to 18 digits, of which the first three must be in baseCodeISOCurrencyCodes. The first
    /// matching code returns at once; no match throws. The length test runs first so a short value
    /// gets a length message.
    /// </summary>
    internal static void ValidateAmountWithCurrency(string data)
    {
        if (data.Length < 4)
            throw new BarcodeException(30000, "Invalid 'Amount payable and ISO currency code' length: " + data);
        
        if (!IsMatchPattern(data, @"^\d{4,18}$"))
            throw new BarcodeException(30000, "Invalid 'Amount payable and ISO currency code': " + data);

        string threeDigitCode = data.Substring(0, 3);
        for (int i = 0; i < baseCodeISOCurrencyCodes.Length; i++)
        {
            if (baseCodeISOCurrencyCodes[i] == threeDigitCode)
                return;
        }

        throw new BarcodeException(30000, "Invalid 'ISO currency code': " + threeDigitCode + " in element data: " + data);
    }

    /// <summary>
    /// Same rules as ValidateAmountWithCurrency, with its own messages, for AIs 3930-3939.
    /// </summary>
    internal static void ValidateVariableMeasureAmount(string data)
    {
        if (data.Length < 4)
            throw new BarcodeException(30000, "Invalid 'Amount payable for a variable measure trade item and ISO currency code' length: " + data);

        if (!IsMatchPattern(data, @"^\d{4,18}$"))
            throw new BarcodeException(30000, "Invalid 'Amount payable for a variable measure trade item and ISO currency code': " + data);

        string threeDigitCode = data.Substring(0, 3);
        for (int i = 0; i < baseCodeISOCurrencyCodes.Length; i++)
        {
            if (baseCodeISOCurrencyCodes[i] == threeDigitCode)
                return;
        }

        throw new BarcodeException(30000, "Invalid 'ISO currency code': " + threeDigitCode + " in element data: " + data);
    }

    /// <summary>
    /// GSIN: exactly 17 digits, with CalcGs1Checksum of the first 16 equal to the last.
    /// </summary>
    internal static void ValidateGsin(string data)
    {
        if (data.Length != 17)
            throw new BarcodeException(30000, "Invalid 'Global Shipment Identification Number (GSIN)' length: " + data);

        if (!IsMatchPattern(data, @"^\d{17}$"))
            throw new BarcodeException(30000, "Invalid 'Global Shipment Identification Number (GSIN)': " + data);

        if (CalcGs1Checksum(data.Substring(0, 16)).ToString() != data.Substring(data.Length - 1, 1))
            throw new BarcodeException(30000, "Invalid Checkdigit in the 'Global Shipment Identification Number (GSIN)': " + data);

    }

    /// <summary>
    /// Finds the first run of 7 to 10 digits, greedy so it takes up to 10, and checks the text
    /// after that many leading chars as 1 to 30 alphanumerics. For example, '1234567ABC' leaves
    /// 'ABC'; '12345678' is all consumed, so the empty rest fails the minimum of 1.
    /// </summary>
    internal static void ValidateGinc(string data)
    {
        if (data.Length < 7)
            throw new BarcodeException(30000, "Invalid 'Global Identification Number for Consignment (GINC)' length: " + data);

        
        Regex pattern = new Regex(@"\d{7,10}");

        Match m = pattern.Match(data);

        if (m.Success)
        {
            string gs1RestOfData = data.Substring(m.Value.Length);

            ValidateAlphanumericRange(1, 30, gs1RestOfData, "Invalid Consignment Reference for 'Global Identification Number for Consignment (GINC)'");
        }
        else
            throw new BarcodeException(30000, "Invalid GS1 Company Prefix for 'Global Identification Number for Consignment (GINC)': " + data);
    }

    /// <summary>
    /// GLN for AIs 410-417: 13 digits, with the last one compared to CalcGs1Checksum of the first
    /// 12. elementStringDesc only shapes the message.
    /// </summary>
    internal static void ValidateGln(string data, string elementStringDesc)
    {
        if (data.Length != 13)
            throw new BarcodeException(30000, "Invalid '" + elementStringDesc + "' length: " + data);

        
        if (!IsMatchPattern(data, @"^\d{13}$"))
            throw new BarcodeException(30000, "Invalid '" + elementStringDesc + "': " + data);

        if (CalcGs1Checksum(data.Substring(0, 12)).ToString() != data.Substring(data.Length-1, 1))
            throw new BarcodeException(30000, "Invalid Checkdigit in the '" + elementStringDesc + "': " + data);


    }

    /// <summary>
    /// The first three chars must be a listed country code, followed by 1 to 9 alphanumerics, so a
    /// value of only 3 chars fails on the empty remainder.
    /// </summary>
    internal static void ValidatePostalCodeWithCountry(string data)
    {
        if (data.Length < 4)
            throw new BarcodeException(30000, "Invalid 'Ship to - Deliver to postal code with three-digit ISO country code' length: " + data);


        bool validCountryCode = false;
        string threeDigitCode = data.Substring(0, 3);
        for (int i = 0; i < m_ISONumericCountryCodes.Length; i++)
        {
            if (m_ISONumericCountryCodes[i] == threeDigitCode)
            {
                validCountryCode = true;
                break;
            }
        }

        if (!validCountryCode)
            throw new BarcodeException(30000, "Invalid 'ISO country code': " + threeDigitCode + " in element data: " + data);

        ValidateAlphanumericRange(1, 9, data.Substring(3), "Ship to - Deliver to postal code with three-digit ISO country code");
    }

    /// <summary>
    /// Exactly one listed three-digit code; used for AIs 422, 424, 425 and 426.
    /// </summary>
    internal static void ValidateIsoCountryCode(string data)
    {
        if (data.Length != 3)
            throw new BarcodeException(30000, "Invalid 'ISO Country code' length: " + data);


        bool validCountryCode = false;
        string threeDigitCode = data;
        for (int i = 0; i < m_ISONumericCountryCodes.Length; i++)
        {
            if (m_ISONumericCountryCodes[i] == threeDigitCode)
            {
                validCountryCode = true;
                break;
            }
        }

        if (!validCountryCode)
            throw new BarcodeException(30000, "Invalid 'ISO country code': " + threeDigitCode + " in element data: " + data);

    }

    /// <summary>
    /// Only the first three digits are looked up in the country list. The whole value must then be
    /// 3 to 15 digits, so later digits are checked only as digits.
    /// </summary>
    internal static void ValidateCountryOfProcessing(string data)
    {
        if (data.Length < 3)
            throw new BarcodeException(30000, "Invalid 'Country of initial processing' length: " + data);

        bool validCountryCode = false;
        string threeDigitCode = data.Substring(0, 3);
        for (int i = 0; i < m_ISONumericCountryCodes.Length; i++)
        {
            if (m_ISONumericCountryCodes[i] == threeDigitCode)
            {
                validCountryCode = true;
                break;
            }
        }

        if (!validCountryCode)
            throw new BarcodeException(30000, "Invalid 'ISO country code': " + threeDigitCode + " in element data: " + data);

        ValidateNumericRange(3, 15, data, "Country of initial processing");
    }

    
    /// <summary>
    /// HHMM or HHMMSS, with hours 00-23 and minutes and seconds 00-59.
    /// </summary>
    internal static void ValidateTime(string data)
    {
        if (data.Length != 4 && data.Length!=6)
            throw new BarcodeException(30000, "Invalid 'Time' length: " + data);

        string hh = data.Substring(0, 2);
        if (!IsMatchPattern(hh, @"^(0[0-9]|1[0-9]|2[0-3])$"))
            throw new BarcodeException(30000, "Invalid 'Hour' in date: " + data);

        if (!IsMatchPattern(data.Substring(2, 2), @"^(0[0-9]|1[0-9]|2[0-9]|3[0-9]|4[0-9]|5[0-9])$"))
            throw new BarcodeException(30000, "Invalid 'Minute' in date: " + data);

        if (data.Length==6 && !IsMatchPattern(data.Substring(4, 2), @"^(0[0-9]|1[0-9]|2[0-9]|3[0-9]|4[0-9]|5[0-9])$"))
            throw new BarcodeException(30000, "Invalid 'Second' in date: " + data);
    }

    /// <summary>
    /// YYMMDDHHMM for AI 7003: day 00 is not allowed, and the time uses the four-digit form.
    /// </summary>
    internal static void ValidateDateTime(string data)
    {
        if (data.Length != 10)
            throw new BarcodeException(30000, "Invalid 'Date & Time' length: " + data);

        ValidateDate(data.Substring(0, 6), false);
        ValidateTime(data.Substring(6, 4));
    }

    /// <summary>
    /// One YYMMDD date, or two written back to back for AI 7007; each is checked without allowing
    /// day 00.
    /// </summary>
    internal static void ValidateDateRange(string data)
    {
        if (data.Length != 6 && data.Length != 12)
            throw new BarcodeException(30000, "Invalid 'Date' length: " + data);

        ValidateDate(data.Substring(0, 6), false);
        if (data.Length == 12)
            ValidateDate(data.Substring(6, 6), false);
    }

    /// <summary>
    /// Accepts exactly '01' to '04'.
    /// </summary>
    internal static void ValidateProductionMethod(string data)
    {
        if (!IsMatchPattern(data, @"^(0[1-4])$"))
            throw new BarcodeException(30000, "Invalid 'Production method' length: " + data);
    }

    /// <summary>
    /// A listed country code followed by 1 to 27 alphanumerics, for AIs 7030-7039.
    /// </summary>
    internal static void ValidateProcessorNumber(string data)
    {
        if (data.Length < 4)
            throw new BarcodeException(30000, "Invalid 'Number of processor with three-digit ISO country code' length: " + data);

        bool validCountryCode = false;
        string threeDigitCode = data.Substring(0, 3);
        for (int i = 0; i < m_ISONumericCountryCodes.Length; i++)
        {
            if (m_ISONumericCountryCodes[i] == threeDigitCode)
            {
                validCountryCode = true;
                break;
            }
        }

        if (!validCountryCode)
            throw new BarcodeException(30000, "Invalid 'ISO country code': " + threeDigitCode + " in element data: " + data);

        ValidateAlphanumericRange(1, 27, data.Substring(3), "Number of processor with three-digit ISO country code");
    }

    /// <summary>
    /// GRAI: the first 14 chars must be '0' plus 13 digits, with the digit at index 13 checked over
    /// the first 13, leading zero included. An optional serial of 1 to 16 alphanumerics may follow.
    /// </summary>
    internal static void ValidateGrai(string data)
    {
        if (data.Length < 14)
            throw new BarcodeException(30000, "Invalid 'Global Returnable Asset Identifier (GRAI)' length: " + data);

        if (!IsMatchPattern(data.Substring(0, 14), @"^0\d{13}$"))
            throw new BarcodeException(30000, "Invalid 'Global Returnable Asset Identifier (GRAI)': " + data);

        if (CalcGs1Checksum(data.Substring(0, 13)).ToString() != data.Substring(13, 1))
            throw new BarcodeException(30000, "Invalid Checkdigit in the 'Global Returnable Asset Identifier (GRAI)': " + data);

        if (data.Length > 14)
            ValidateAlphanumericRange(1, 16, data.Substring(14), "Serial Component in the Global Returnable Asset Identifier (GRAI)");
    }

    /// <summary>
    /// Same prefix-and-rest rule as ValidateGinc, used for AI 8004.
    /// </summary>
    internal static void ValidateGiai(string data)
    {
        if (data.Length < 7)
            throw new BarcodeException(30000, "Invalid 'Global Individual Asset Identifier (GIAI)' length: " + data);


        Regex pattern = new Regex(@"\d{7,10}");

        Match m = pattern.Match(data);

        if (m.Success)
        {
            string gs1RestOfData = data.Substring(m.Value.Length);

            ValidateAlphanumericRange(1, 30, gs1RestOfData, "Invalid Consignment Reference for 'Global Individual Asset Identifier (GIAI)'");
        }
        else
            throw new BarcodeException(30000, "Invalid GS1 Company Prefix for 'Global Individual Asset Identifier (GIAI)': " + data);
    
    }

    /// <summary>
    /// 18 digits. Only the digit at index 13 is checked, against CalcGs1Checksum of the first 13;
    /// the last four only need to be digits.
    /// </summary>
    internal static void ValidateTradeItemComponents(string data)
    {
        if (data.Length != 18)
            throw new BarcodeException(30000, "Invalid 'Identification of the components of a trade item' length: " + data);

        if (!IsMatchPattern(data, @"^\d{18}$"))
            throw new BarcodeException(30000, "Invalid 'Identification of the components of a trade item': " + data);

        if (CalcGs1Checksum(data.Substring(0, 13)).ToString() != data.Substring(13, 1))
            throw new BarcodeException(30000, "Invalid Checkdigit in the 'GTIN of the Identification of the components of a trade item': " + data);

    }

    /// <summary>
    /// Four chars: one digit, then three from AlphaNumericSevenBitASCIIChars.
    /// </summary>
    internal static void ValidateGs1Uic(string data)
    {
        if (data.Length != 4)
            throw new BarcodeException(30000, "Invalid 'GS1 UIC with Extension 1 and Importer index' length: " + data);

        ValidateNumericFixed(1, data.Substring(0, 1), "GS1 UIC with Extension 1 and Importer index - GS1 UIC");
        ValidateAlphanumeric(3, data.Substring(1), "GS1 UIC with Extension 1 and Importer index");

    }

    /// <summary>
    /// YYMMDDHHMMSS for AI 8008, using the six-digit time form.
    /// </summary>
    internal static void ValidateDateTimeShort(string data)
    {
        if (data.Length != 12)
            throw new BarcodeException(30000, "Invalid 'Date & Time' length: " + data);

        ValidateDate(data.Substring(0, 6), false);
        ValidateTime(data.Substring(6, 6));
    }

    /// <summary>
    /// Same prefix-and-rest rule as ValidateGinc, used for AI 8010.
    /// </summary>
    internal static void ValidateCpid(string data)
    {
        if (data.Length < 7)
            throw new BarcodeException(30000, "Invalid 'Component / Part Identifier (CPID)' length: " + data);


        Regex pattern = new Regex(@"\d{7,10}");

        Match m = pattern.Match(data);

        if (m.Success)
        {
            string gs1RestOfData = data.Substring(m.Value.Length);

            ValidateAlphanumericRange(1, 30, gs1RestOfData, "Invalid C/P reference number for 'Component / Part Identifier (CPID)'");
        }
        else
            throw new BarcodeException(30000, "Invalid GS1 Company Prefix for 'Component / Part Identifier (CPID)': " + data);

    }

    /// <summary>
    /// GSRN for AIs 8017 and 8018: 18 digits, with the last one checked over the first 17.
    /// </summary>
    internal static void ValidateGsrn(string data)
    {
        if (data.Length != 18)
            throw new BarcodeException(30000, "Invalid 'Global Service Relation Number (GSRN)' length: " + data);

        if (!IsMatchPattern(data, @"^\d{18}$"))
            throw new BarcodeException(30000, "Invalid 'Global Service Relation Number (GSRN)': " + data);

        if (CalcGs1Checksum(data.Substring(0, 17)).ToString() != data.Substring(17, 1))
            throw new BarcodeException(30000, "Invalid Checkdigit in the 'Global Service Relation Number (GSRN)': " + data);
    }

    /// <summary>
    /// 5 to 30 alphanumerics whose first four are digits. The full-length range call only applies
    /// the char rule, because the length has already been checked.
    /// </summary>
    internal static void ValidateGiaiAssembly(string data)
    {
        if (data.Length < 5 || data.Length > 30)
            throw new BarcodeException(30000, "Invalid 'Global Individual Asset Identifier of an assembly' length: " + data);

        ValidateAlphanumericRange(1, data.Length, data, "Global Individual Asset Identifier of an assembly");
        ValidateNumericFixed(4, data.Substring(0, 4), "GS Company Prefix in Global Individual Asset Identifier of an assembly");
    }

    /// <summary>
    /// A scheme of two alphanumerics, then a reference of 1 to 28; a value under 3 chars is
    /// rejected first.
    /// </summary>
    internal static void ValidateCertificationReference(string data)
    {
        if (data.Length < 3)
            throw new BarcodeException(30000, "Invalid 'Certification reference' length: " + data);

        ValidateAlphanumericRange(1, 2, data.Substring(0, 2), "Certification scheme");

        if (data.Length > 2)
            ValidateAlphanumericRange(1, 28, data.Substring(2), "Certification reference");
    }

    /// <summary>
    /// Same prefix-and-rest rule as ValidateGinc, with model-number messages.
    /// </summary>
    internal static void ValidateGmn(string data)
    {
        if (data.Length < 7)
            throw new BarcodeException(30000, "Invalid 'Global Model Number (GMN)' length: " + data);


        Regex pattern = new Regex(@"\d{7,10}");

        Match m = pattern.Match(data);

        if (m.Success)
        {
            string gs1RestOfData = data.Substring(m.Value.Length);

            ValidateAlphanumericRange(1, 30, gs1RestOfData, "Invalid Model reference for 'Global Model Number (GMN)'");
        }
        else
            throw new BarcodeException(30000, "Invalid GS1 Company Prefix for 'Global Model Number (GMN)': " + data);

    }

    /// <summary>
    /// AI 8026: exactly 18 digits, with no check-digit test.
    /// </summary>
    internal static void ValidateItip(string data)
    {
        if (data.Length != 18)
            throw new BarcodeException(30000, "Invalid 'Identification of pieces of a trade item (ITIP) contained in a logistic unit' length: " + data);

        if (!IsMatchPattern(data, @"^\d{18}$"))
            throw new BarcodeException(30000, "Invalid 'Identification of pieces of a trade item (ITIP) contained in a logistic unit:': " + data);
    }

    /// <summary>
    /// Validates every element of an AI string and throws BarcodeException on the first bad one.
    /// The input is first put into '(AI)data' form, from length markers if present and otherwise
    /// through FormatAiString. It is then split on '(', and each piece is read as the AI up to ')'
    /// followed by the data. An AI that matches no branch below passes without any check of its
    /// data.
    /// </summary>
    internal static void ParseAiData(string data)
    {
        string ai;
        string elementString;
        int aiNumber;
        string formattedData = null;

        if (Regex.IsMatch(data, "[\u00CA-\u00CD]"))
            formattedData = RestoreParentheses(data.Replace(FNC1_CHAR.ToString(), ""));
        else
            formattedData = FormatAiString(data);

        int startIndex = 0;
        // Output in '(AI)data' form starts with '(', which is skipped so Split gives no empty
        // first piece. A piece without ')' makes Substring throw ArgumentOutOfRangeException, and
        // a non-numeric AI makes int.Parse throw FormatException.
        if (formattedData[0] == '(')
            startIndex = 1;

        string[] elements = formattedData.Substring(startIndex).Split('(');

        // Pieces are checked in order, and the first failure throws before later pieces are looked
        // at.
        for (int i = 0; i < elements.Length; i++)
        {
            // ai keeps its leading zeros for the string comparisons below, while aiNumber drives
            // the range tests.
            int closePos = elements[i].IndexOf(')');
            ai = elements[i].Substring(0, closePos);
            elementString = elements[i].Substring(closePos + 1);
            aiNumber = int.Parse(ai);

            // The first matching branch wins, and overlapping ranges go to the earlier test. For
            // example, 3540 falls in 3500-3579 and is checked as a trade measure rather than a
            // logistic measure; both require six digits.
            if (ai == "00")
                ValidateSscc(elementString);
            else if (ai == "01" || ai == "02")
                ValidateGtin(elementString);
            else if (ai == "10")
                ValidateAlphanumeric(20, elementString, "(" + ai + ") Batch or lot number");
            else if (ai == "11" || ai == "12" || ai == "13" || ai == "15" || ai == "16" || ai == "17")
                ValidateDate(elementString, true);
            else if (ai == "20")
                ValidateNumericFixed(2, elementString, "(" + ai + ") Product variant");
            else if (ai == "21")
                ValidateAlphanumeric(20, elementString, "(" + ai + ") Serial Number");
            else if (ai == "235")
                ValidateAlphanumeric(28, elementString, "(" + ai + ") Third Party Controlled, Serialised Extension of GTIN (TPX)");
            else if (ai == "240")
                ValidateAlphanumeric(30, elementString, "(" + ai + ") Additional product identification assigned by the manufacturer");
            else if (ai == "241")
                ValidateAlphanumeric(30, elementString, "(" + ai + ") Customer part number");
            else if (ai == "242")
                ValidateNumericRange(1, 6, elementString, "(" + ai + ") Made-to-Order variation number");
            else if (ai == "243")
                ValidateAlphanumeric(20, elementString, "(" + ai + ") Packaging component number");
            else if (ai == "250")
                ValidateAlphanumeric(30, elementString, "(" + ai + ") Secondary serial number");
            else if (ai == "251")
                ValidateAlphanumeric(30, elementString, "(" + ai + ") Reference to source entity");
            else if (ai == "253")
                ValidateGdti(elementString);
            else if (ai == "254")
                ValidateAlphanumeric(20, elementString, "(" + ai + ") GLN extension component");
            else if (ai == "255")
                ValidateGcn(elementString);
            else if (ai == "30")
                ValidateNumericRange(1, 8, elementString, "(" + ai + ") Variable count");
            else if (aiNumber >= 3100 && aiNumber <= 3169 || (aiNumber >= 3200 && aiNumber <= 3299 || (aiNumber >= 3500 && aiNumber <= 3579 || aiNumber >= 3600 && aiNumber <= 3669)))
                ValidateNumericFixed(6, elementString, "(" + ai + ") Trade measure");
            else if (aiNumber >= 3300 && aiNumber <= 3369 || (aiNumber >= 3400 && aiNumber <= 3499 || (aiNumber >= 3530 && aiNumber <= 3559 || aiNumber >= 3620 && aiNumber <= 3699)))
                ValidateNumericFixed(6, elementString, "(" + ai + ") Logistic measure");
            else if (aiNumber >= 3370 && aiNumber <= 3379)
                ValidateNumericFixed(6, elementString, "(" + ai + ") Kilograms per square metre");
            else if (ai == "37")
                ValidateNumericRange(1, 8, elementString, "(" + ai + ") Count of trade items contained in a logistic unit");
            else if (aiNumber >= 3900 && aiNumber <= 3909)
                ValidateNumericRange(1, 15, elementString, "(" + ai + ") Amount payable or coupon value");
            else if (aiNumber >= 3910 && aiNumber <= 3919)
                ValidateAmountWithCurrency(elementString);
            else if (aiNumber >= 3920 && aiNumber <= 3929)
                ValidateNumericRange(1, 15, elementString, "(" + ai + ") Amount payable for a variable measure trade item");
            else if (aiNumber >= 3930 && aiNumber <= 3939)
                ValidateVariableMeasureAmount(elementString);
            else if (aiNumber >= 3940 && aiNumber <= 3949)
                ValidateNumericFixed(4, elementString, "Percentage discount of a coupon");
            else if (aiNumber >= 3950 && aiNumber <= 3959)
                ValidateNumericFixed(4, elementString, "Amount payable per unit of measure single monetary area (variable measure trade item)");
            else if (ai == "400")
                ValidateAlphanumericRange(1, 30, elementString, "(" + ai + ") Customer’s purchase order number");
            else if (ai == "401")
                ValidateGinc(elementString);
            else if (ai == "402")
                ValidateGsin(elementString);
            else if (ai == "403")
                ValidateAlphanumericRange(1, 30, elementString, "(" + ai + ") Routing code");
            else if (ai == "410")
                ValidateGln(elementString, "Ship to - Deliver to Global Location Number");
            else if (ai == "411")
                ValidateGln(elementString, "Bill to - Invoice to Global Location Number");
            else if (ai == "412")
                ValidateGln(elementString, "Purchased from Global Location Number");
            else if (ai == "413")
                ValidateGln(elementString, "Ship for - Deliver for - Forward to Global Location Number");
            else if (ai == "414")
                ValidateGln(elementString, "Identification of a physical location - Global Location Number");
            else if (ai == "415")
                ValidateGln(elementString, "Global Location Number of the invoicing party");
            else if (ai == "416")
                ValidateGln(elementString, "GLN of the production or service location");
            else if (ai == "417")
                ValidateGln(elementString, "Party Global Location Number (GLN)");
            else if (ai == "420")
                ValidateAlphanumericRange(1, 20, elementString, "(" + ai + ") Ship to - Deliver to postal code within a single postal authority");
            else if (ai == "421")
                ValidatePostalCodeWithCountry(elementString);
            else if (ai == "422" || ai == "424" || ai == "425" || ai == "426")
                ValidateIsoCountryCode(elementString);
            else if (ai == "423")
                ValidateCountryOfProcessing(elementString);
            else if (ai == "427")
                ValidateAlphanumericRange(1, 3, elementString, "(" + ai + ") Country subdivision of origin code for a trade item");
            else if (ai == "4300")
                ValidateAlphanumericRange(1, 35, elementString, "(" + ai + ") Ship-to / Deliver-to Company name");
            else if (ai == "4301")
                ValidateAlphanumericRange(1, 35, elementString, "(" + ai + ") Ship-to / Deliver-to contact name");
            else if (ai == "4302")
                ValidateAlphanumericRange(1, 70, elementString, "(" + ai + ") Ship-to / Deliver-to address line 1");
            else if (ai == "4303")
                ValidateAlphanumericRange(1, 70, elementString, "(" + ai + ") Ship-to / Deliver-to address line 2");
            else if (ai == "4304")
                ValidateAlphanumericRange(1, 70, elementString, "(" + ai + ") Ship-to / Deliver-to suburb");
            else if (ai == "4305")
                ValidateAlphanumericRange(1, 70, elementString, "(" + ai + ") Ship-to / Deliver-to locality");
            else if (ai == "4306")
                ValidateAlphanumericRange(1, 70, elementString, "(" + ai + ") Ship-to / Deliver-to region");
            else if (ai == "4307")
                ValidateAlphanumeric(2, elementString, "(" + ai + ") Ship-to / Deliver-to country code");
            else if (ai == "4308")
                ValidateAlphanumericRange(1, 30, elementString, "(" + ai + ") Ship-to / Deliver-to telephone number");
            else if (ai == "4310")
                ValidateAlphanumericRange(1, 35, elementString, "(" + ai + ") Return-to company name");
            else if (ai == "4311")
                ValidateAlphanumericRange(1, 35, elementString, "(" + ai + ") Return-to contact name");
            else if (ai == "4312")
                ValidateAlphanumericRange(1, 70, elementString, "(" + ai + ") Return-to address line 1");
            else if (ai == "4313")
                ValidateAlphanumericRange(1, 70, elementString, "(" + ai + ") Return-to address line 2");
            else if (ai == "4314")
                ValidateAlphanumericRange(1, 70, elementString, "(" + ai + ") Return-to suburb");
            else if (ai == "4315")
                ValidateAlphanumericRange(1, 70, elementString, "(" + ai + ") Return-to locality");
            else if (ai == "4316")
                ValidateAlphanumericRange(1, 70, elementString, "(" + ai + ") Return-to region");
            else if (ai == "4317")
                ValidateAlphanumeric(2, elementString, "(" + ai + ") Return-to country code");
            else if (ai == "4318")
                ValidateAlphanumericRange(1, 20, elementString, "(" + ai + ") Return-to postal code");
            else if (ai == "4319")
                ValidateAlphanumericRange(1, 30, elementString, "(" + ai + ") Return-to telephone number");
            else if (ai == "4320")
                ValidateAlphanumericRange(1, 35, elementString, "(" + ai + ") Service code description");
            else if (ai == "4321")
                ValidateNumericFixed(1, elementString, "(" + ai + ") Dangerous goods flag");
            else if (ai == "4322")
                ValidateNumericFixed(1, elementString, "(" + ai + ") Authority to leave flag");
            else if (ai == "4323")
                ValidateNumericFixed(1, elementString, "(" + ai + ") Signature required flag");
            else if (ai == "4324")
                ValidateNumericFixed(10, elementString, "(" + ai + ") Not before delivery date/time");
            else if (ai == "4325")
                ValidateNumericFixed(10, elementString, "(" + ai + ") Not after delivery date/time");
            else if (ai == "4326")
                ValidateNumericFixed(6, elementString, "(" + ai + ") Release date");
            else if (ai == "7001")
                ValidateNumericFixed(13, elementString, "(" + ai + ") NATO Stock Number (NSN)");
            else if (ai == "7002")
                ValidateAlphanumericRange(1, 30, elementString, "(" + ai + ") UN/ECE meat carcasses and cuts classification");
            else if (ai == "7003")
                ValidateDateTime(elementString);
            else if (ai == "7004")
                ValidateNumericRange(1, 4, elementString, "(" + ai + ") Active potency");
            else if (ai == "7005")
                ValidateAlphanumericRange(1, 12, elementString, "(" + ai + ") Catch area");
            else if (ai == "7006")
                ValidateDate(elementString, false);
            else if (ai == "7007")
                ValidateDateRange(elementString);
            else if (ai == "7008")
                ValidateAlphanumericRange(1, 3, elementString, "(" + ai + ") Species for fishery purposes");
            else if (ai == "7009")
                ValidateAlphanumericRange(1, 10, elementString, "(" + ai + ") Fishing gear type");
            else if (ai == "7010")
                ValidateProductionMethod(elementString);
            else if (aiNumber >= 7020 && aiNumber <= 7022)
            {
                // 7020-7022 share one rule and differ only in the label placed in the message.
                string elementDesc = "Refurbishment lot ID";
                if (aiNumber == 7021)
                    elementDesc = "Functional status";
                if (aiNumber == 7022)
                    elementDesc = "Revision status";
                ValidateAlphanumericRange(1, 20, elementString, "(" + ai + ") " + elementDesc);
            }
            else if (aiNumber == 7023)
                ValidateGiaiAssembly(elementString);
            else if (aiNumber >= 7030 && aiNumber <= 7039)
                ValidateProcessorNumber(elementString);
            else if (aiNumber >= 710 && aiNumber <= 715)
                ValidateAlphanumericRange(1, 20, elementString, "(" + ai + ") National Healthcare Reimbursement Number (NHRN)");
            else if (ai == "7040")
                ValidateGs1Uic(elementString);
            else if (ai == "8001")
                ValidateNumericFixed(14, elementString, "Roll products - width, length, core diameter, direction, splices");
            else if (ai == "8002")
                ValidateAlphanumericRange(1, 20, elementString, "(" + ai + ") Cellular mobile telephone identifier");
            else if (ai == "8003")
                ValidateGrai(elementString);
            else if (ai == "8004")
                ValidateGiai(elementString);
            else if (ai == "8005")
                ValidateNumericFixed(6, elementString, "Price per unit of measure");
            else if (ai == "8006")
                ValidateTradeItemComponents(elementString);
            else if (ai == "8007")
                ValidateAlphanumericRange(1, 34, elementString, "(" + ai + ") International Bank Account Number (IBAN)");
            else if (ai == "8008")
                ValidateDateTimeShort(elementString);
            else if (ai == "8010")
                ValidateCpid(elementString);
            else if (ai == "8011")
                ValidateNumericRange(1, 12, elementString, "(" + ai + ") Component / Part Identifier serial number");
            else if (ai == "8012")
                ValidateAlphanumericRange(1, 20, elementString, "(" + ai + ") Software version");
            else if (ai == "8013")
                ValidateAlphanumericRange(1, 30, elementString, "(" + ai + ") Global Model Number (GMN)");
            else if (ai == "8017" || ai == "8018")
                ValidateGsrn(elementString);
            else if (ai == "8019")
                ValidateNumericRange(1, 10, elementString, "(" + ai + ") Service Relation Instance Number (SRIN)");
            else if (ai == "8020")
                ValidateAlphanumericRange(1, 25, elementString, "(" + ai + ") Payment slip reference number");
            else if (ai == "8110")
                ValidateAlphanumericRange(1, 70, elementString, "(" + ai + ") Coupon code identification for use in North America");
            else if (ai == "8111")
                ValidateNumericFixed(4, elementString, "(" + ai + ") Loyalty points of a coupon");
            else if (ai == "8200")
                ValidateAlphanumericRange(1, 70, elementString, "(" + ai + ") Extended packaging URL");
            else if (ai == "90")
                ValidateAlphanumericRange(1, 30, elementString, "(" + ai + ") Information mutually agreed between trading partners");
            else if (aiNumber >= 91 && aiNumber <= 99)
                ValidateAlphanumericRange(1, 30, elementString, "(" + ai + ") Company internal information");
            else if (ai == "8112")
                ValidateAlphanumericRange(1, 70, elementString, "(" + ai + ") Paperless coupon code identification for use in North America");
            else if (aiNumber >= 7230 && aiNumber <= 7239)
                ValidateCertificationReference(elementString);
            else if (ai == "7240")
                ValidateAlphanumericRange(1, 20, elementString, "(" + ai + ") Protocol ID");
            else if (ai == "8009")
                ValidateAlphanumericRange(1, 50, elementString, "(" + ai + ") Optically readable sensor indicator");
            else if (ai == "8026")
                ValidateItip(elementString);
        }
    }
}
