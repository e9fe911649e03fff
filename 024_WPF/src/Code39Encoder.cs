/*
 * Turns the barcode text into a sequence of bar patterns and a caption for Code 39, in plain or
 * full ASCII mode. The constructor fills two lookup tables. ResetElements checks the text, then
 * calls WriteSymbol. WriteSymbol emits a start pattern, one or more patterns per input character,
 * an optional check character from ComputeChecksum, and a stop pattern. The mode flag decides both
 * which regex IsValidInput uses and whether each character is first expanded through
 * specialFullAsciiChars, so changing it takes effect at the next ResetElements.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using Neodynamic.WPF;

/// <summary>
/// Class to support Code 39 Barcode symbology and its full ASCII version.
/// </summary>
internal class Code39Encoder: BarcodeSymbology {

    /// <summary>
    /// Maps each encodable character to its pattern string: 44 keys, which are the digits, the
    /// capital letters, seven symbols and '*'. A Hashtable indexer returns null for a missing key,
    /// so any character reaching encodeCharacter must be one of these keys.
    /// </summary>
    protected Hashtable PatternTable;
    /// <summary>
    /// Holds 128 strings indexed by the int value EncodeChar returns, so that index must fall in
    /// 0–127. Each string's characters are looked up in PatternTable in turn, so one input
    /// character can produce several patterns.
    /// </summary>
    private string[] specialFullAsciiChars;
    private bool fullASCIIMode;

    /// <summary>
    /// Full ASCII mode is on by default. Both tables are built here, before any ResetElements call
    /// can read them.
    /// </summary>
    public Code39Encoder(): base() {
        fullASCIIMode = true;
        buildSupportedCharactersSets();
        buildSpecialFullAsciiChars();
    }

    /// <summary>
    /// Passed as the style of every pattern added in WriteSymbol and encodeCharacter.
    /// </summary>
    protected static string BarStyle = StringTable.GetCachedString(-809518940);
    /// <summary>
    /// Each regex is chosen by the current mode in IsValidInput.
    /// </summary>
    private static string validationPattern = StringTable.GetCachedString(-809518924);
    private static string fullAsciiValidationPattern = StringTable.GetCachedString(-809518954);

    public bool IsExtendedMode() {
        return fullASCIIMode;
    }

    public void SetExtendedMode(bool value) {
        fullASCIIMode = value;
    }

    protected virtual char StartCharacter() {
        return '*';
    }

    protected virtual char StopCharacter() {
        return '*';
    }

    /// <summary>
    /// Null or empty text fails with code 10000 and text that fails the regex fails with 11000.
    /// Both checks run before base.ResetElements and WriteSymbol, so a rejected text throws before
    /// either is called.
    /// </summary>
    internal override void ResetElements() {
        if (GetText() == null || GetText().Length==0)
            throw new  BarcodeException(10000);

        //better to explicitly encode and validate Code
        if(!IsValidInput(GetText()))
            throw new BarcodeException(11000);

        base.ResetElements();
        WriteSymbol();
    }

    /// <summary>
    /// Every pattern except the stop pattern is followed by AddBar(false, module width), so the
    /// symbol ends on the stop pattern itself.
    /// </summary>
    protected virtual void WriteSymbol() {
        AddPattern((string)PatternTable[StartCharacter()], BarStyle);
        AddBar(false, GetModuleWidth());

        string code = null;

        // In full ASCII mode each input character is replaced by its specialFullAsciiChars string
        // and each character of that string is encoded. Otherwise the input character is encoded
        // directly.
        for (int i = 0; i < GetText().Length; i++) {	
            if (fullASCIIMode) {
                code = specialFullAsciiChars[(int)EncodeChar(GetText()[i])];
                for (int j = 0; j < code.Length; j++)
                    encodeCharacter(code[j]);
            }
            else
                encodeCharacter(GetText()[i]);
        }

        // The check character is added only when GetInverted() is true, placed between the data
        // and the stop pattern. SetTag stores it so the caption code below can read it back with
        // GetTag.
        if (GetInverted()) {
            try {
                char checksumChar = ComputeChecksum();
                AddPattern((string)PatternTable[checksumChar], BarStyle);
                AddBar(false, GetModuleWidth());

                //save calculated checksum digit
                SetTag(checksumChar);
            }
            catch(Exception ex) {
                throw ex;
            }
        }

        // The stop pattern gets no trailing AddBar.
        AddPattern((string)PatternTable[StopCharacter()], BarStyle);

        // The caption is set only when GetRightAligned() is true. For example, text "AB" with
        // check character c gives "ABc" if GetInverted() and GetShowGuards() are both true, and
        // "*ABc*" if GetShowText() is also true. The wrap uses StartCharacter and StopCharacter,
        // so overrides change it too.
        if(GetRightAligned()) {
            string dataToDisplay = GetText();
            if(GetInverted() && GetShowGuards())
                dataToDisplay += GetTag().ToString();

            if(GetShowText())
                dataToDisplay = string.Concat(StartCharacter().ToString(), dataToDisplay, StopCharacter().ToString());

            SetCaption(dataToDisplay);
        }
    }

    /// <summary>
    /// Adds one character's pattern followed by a one-module AddBar(false, ...).
    /// </summary>
    private void encodeCharacter(char c) {
        AddPattern((string)PatternTable[c], BarStyle);
        AddBar(false, GetModuleWidth());
    }

    /// <summary>
    /// The regex depends on fullASCIIMode at call time, so validation and encoding always use the
    /// same mode within one ResetElements.
    /// </summary>
    public virtual bool IsValidInput(string data) {
         if(fullASCIIMode)
           return Regex.IsMatch(data, fullAsciiValidationPattern);

        return Regex.IsMatch(data, validationPattern);
    }

    /// <summary>
    /// Adds up each character's position in a cached lookup string and takes the sum mod 43. The
    /// character at that position is the check character. In full ASCII mode the sum runs over the
    /// expanded characters, not the raw input. For example, positions 10, 20 and 30 sum to 60, and
    /// 60 % 43 = 17, so the character at index 17 is returned. Null or empty text throws code
    /// 13000.
    /// </summary>
    protected internal virtual char ComputeChecksum() {
        if(GetText()!=null && GetText().Length > 0) {
            int sum = 0;
            for (int i = 0; i < GetText().Length; i++) {
                if (fullASCIIMode) {
                    string code = specialFullAsciiChars[(int)EncodeChar(GetText()[i])];
                    for (int j = 0; j < code.Length; j++) {
                        // '*' characters add nothing to the sum. String.IndexOf returns -1 for a
                        // character the lookup string lacks, which lowers the sum by one.
                        if (code[j] != '*')
                            sum += StringTable.GetCachedString(-809517207).IndexOf(code[j]);
                    }
                }
                else if(GetText()[i] != '*')
                    sum += StringTable.GetCachedString(-809517207).IndexOf(GetText()[i]);
            }

            // With a non-negative sum, modValue is in 0–42. A negative sum gives a negative
            // remainder in C#, and indexing with it throws inside the try, where the error is
            // turned into code 13000.
            int modValue = sum % 43;
            try {
                if(modValue > 42)
                    return '0';

                return StringTable.GetCachedString(-809517207)[modValue];
            }
            catch {
                // Any failure while reading the lookup string, such as an index outside it,
                // becomes a BarcodeException with code 13000.
                throw new BarcodeException(13000);
            }
        }
        else
            throw new BarcodeException(13000);
    }

    /// <summary>
    /// Rebuilds PatternTable from scratch. Hashtable.Add throws on a duplicate key, so each
    /// character can appear only once here.
    /// </summary>
    private void buildSupportedCharactersSets() {
        PatternTable = new Hashtable();
        PatternTable.Add('0', StringTable.GetCachedString(-809517217));
        PatternTable.Add('1', StringTable.GetCachedString(-809517265));
        PatternTable.Add('2', StringTable.GetCachedString(-809517249));
        PatternTable.Add('3', StringTable.GetCachedString(-809517297));
        PatternTable.Add('4', StringTable.GetCachedString(-809517281));
        PatternTable.Add('5', StringTable.GetCachedString(-809517073));
        PatternTable.Add('6', StringTable.GetCachedString(-809517057));
        PatternTable.Add('7', StringTable.GetCachedString(-809517105));
        PatternTable.Add('8', StringTable.GetCachedString(-809517089));
        PatternTable.Add('9', StringTable.GetCachedString(-809517137));
        PatternTable.Add('A', StringTable.GetCachedString(-809517121));
        PatternTable.Add('B', StringTable.GetCachedString(-809517169));
        PatternTable.Add('C', StringTable.GetCachedString(-809517153));
        PatternTable.Add('D', StringTable.GetCachedString(-809517457));
        PatternTable.Add('E', StringTable.GetCachedString(-809517441));
        PatternTable.Add('F', StringTable.GetCachedString(-809517489));
        PatternTable.Add('G', StringTable.GetCachedString(-809517473));
        PatternTable.Add('H', StringTable.GetCachedString(-809517521));
        PatternTable.Add('I', StringTable.GetCachedString(-809517505));
        PatternTable.Add('J', StringTable.GetCachedString(-809517553));
        PatternTable.Add('K', StringTable.GetCachedString(-809517537));
        PatternTable.Add('L', StringTable.GetCachedString(-809517329));
        PatternTable.Add('M', StringTable.GetCachedString(-809517313));
        PatternTable.Add('N', StringTable.GetCachedString(-809517361));
        PatternTable.Add('O', StringTable.GetCachedString(-809517345));
        PatternTable.Add('P', StringTable.GetCachedString(-809517393));
        PatternTable.Add('Q', StringTable.GetCachedString(-809517377));
        PatternTable.Add('R', StringTable.GetCachedString(-809517425));
        PatternTable.Add('S', StringTable.GetCachedString(-809517409));
        PatternTable.Add('T', StringTable.GetCachedString(-809517713));
        PatternTable.Add('U', StringTable.GetCachedString(-809517697));
        PatternTable.Add('V', StringTable.GetCachedString(-809517745));
        PatternTable.Add('W', StringTable.GetCachedString(-809517729));
        PatternTable.Add('X', StringTable.GetCachedString(-809517777));
        PatternTable.Add('Y', StringTable.GetCachedString(-809517761));
        PatternTable.Add('Z', StringTable.GetCachedString(-809517809));
        PatternTable.Add('-', StringTable.GetCachedString(-809517793));
        PatternTable.Add('.', StringTable.GetCachedString(-809517585));
        PatternTable.Add(' ', StringTable.GetCachedString(-809517569));
        PatternTable.Add('$', StringTable.GetCachedString(-809517617));
        PatternTable.Add('/', StringTable.GetCachedString(-809517601));
        PatternTable.Add('+', StringTable.GetCachedString(-809517649));
        PatternTable.Add('%', StringTable.GetCachedString(-809517633));
        PatternTable.Add('*', StringTable.GetCachedString(-809517681));	//StartStop character "*"
    }

    /// <summary>
    /// Builds the 128-entry expansion table in index order. The string at index i is what
    /// WriteSymbol and ComputeChecksum use when EncodeChar returns i.
    /// </summary>
    private void buildSpecialFullAsciiChars() {
        specialFullAsciiChars = new string[] {
            StringTable.GetCachedString(-809517665), StringTable.GetCachedString(-809517978), StringTable.GetCachedString(-809517971), StringTable.GetCachedString(-809517964),
            StringTable.GetCachedString(-809518013), StringTable.GetCachedString(-809518006), StringTable.GetCachedString(-809517999), StringTable.GetCachedString(-809517992),
            StringTable.GetCachedString(-809518041), StringTable.GetCachedString(-809518034), StringTable.GetCachedString(-809518027), StringTable.GetCachedString(-809518020),
            StringTable.GetCachedString(-809518069), StringTable.GetCachedString(-809518062), StringTable.GetCachedString(-809518055), StringTable.GetCachedString(-809517856),
            StringTable.GetCachedString(-809517841), StringTable.GetCachedString(-809517834), StringTable.GetCachedString(-809517827), StringTable.GetCachedString(-809517884),
            StringTable.GetCachedString(-809517869), StringTable.GetCachedString(-809517862), StringTable.GetCachedString(-809517919), StringTable.GetCachedString(-809517912),
            StringTable.GetCachedString(-809517897), StringTable.GetCachedString(-809517890), StringTable.GetCachedString(-809517947), StringTable.GetCachedString(-809517940),
            StringTable.GetCachedString(-809517925), StringTable.GetCachedString(-809520286), StringTable.GetCachedString(-809520279), StringTable.GetCachedString(-809520272),
            StringTable.GetCachedString(-809522966), StringTable.GetCachedString(-809520257), StringTable.GetCachedString(-809520314), StringTable.GetCachedString(-809520307),
            StringTable.GetCachedString(-809520300), StringTable.GetCachedString(-809520349), StringTable.GetCachedString(-809520342), StringTable.GetCachedString(-809520335),
            StringTable.GetCachedString(-809520328), StringTable.GetCachedString(-809520377), StringTable.GetCachedString(-809520370), StringTable.GetCachedString(-809520363),
            StringTable.GetCachedString(-809520356), StringTable.GetCachedString(-809518142), StringTable.GetCachedString(-809520149), StringTable.GetCachedString(-809520141),
            StringTable.GetCachedString(-809520134), StringTable.GetCachedString(-809524735), StringTable.GetCachedString(-809520190), StringTable.GetCachedString(-809522974),
            StringTable.GetCachedString(-809520182), StringTable.GetCachedString(-809520174), StringTable.GetCachedString(-809520166), StringTable.GetCachedString(-809520222),
            StringTable.GetCachedString(-809520214), StringTable.GetCachedString(-809520206), StringTable.GetCachedString(-809520198), StringTable.GetCachedString(-809520255),
            StringTable.GetCachedString(-809520248), StringTable.GetCachedString(-809520233), StringTable.GetCachedString(-809520226), StringTable.GetCachedString(-809520539),
            StringTable.GetCachedString(-809520532), StringTable.GetCachedString(-809518884), StringTable.GetCachedString(-809520517), StringTable.GetCachedString(-809520573),
            StringTable.GetCachedString(-809520565), StringTable.GetCachedString(-809520557), StringTable.GetCachedString(-809520549), StringTable.GetCachedString(-809520605),
            StringTable.GetCachedString(-809520597), StringTable.GetCachedString(-809520589), StringTable.GetCachedString(-809520581), StringTable.GetCachedString(-809520637),
            StringTable.GetCachedString(-809520629), StringTable.GetCachedString(-809520621), StringTable.GetCachedString(-809520613), StringTable.GetCachedString(-809520413),
            StringTable.GetCachedString(-809520405), StringTable.GetCachedString(-809520397), StringTable.GetCachedString(-809520389), StringTable.GetCachedString(-809520445),
            StringTable.GetCachedString(-809520437), StringTable.GetCachedString(-809520429), StringTable.GetCachedString(-809520421), StringTable.GetCachedString(-809520477),
            StringTable.GetCachedString(-809520469), StringTable.GetCachedString(-809520461), StringTable.GetCachedString(-809520453), StringTable.GetCachedString(-809520509),
            StringTable.GetCachedString(-809520502), StringTable.GetCachedString(-809520495), StringTable.GetCachedString(-809520488), StringTable.GetCachedString(-809520793),
            StringTable.GetCachedString(-809520786), StringTable.GetCachedString(-809520779), StringTable.GetCachedString(-809520772), StringTable.GetCachedString(-809520821),
            StringTable.GetCachedString(-809520814), StringTable.GetCachedString(-809520807), StringTable.GetCachedString(-809520864), StringTable.GetCachedString(-809520849),
            StringTable.GetCachedString(-809520842), StringTable.GetCachedString(-809520835), StringTable.GetCachedString(-809520892), StringTable.GetCachedString(-809520877),
            StringTable.GetCachedString(-809520870), StringTable.GetCachedString(-809520671), StringTable.GetCachedString(-809520664), StringTable.GetCachedString(-809520649),
            StringTable.GetCachedString(-809520642), StringTable.GetCachedString(-809520699), StringTable.GetCachedString(-809520692), StringTable.GetCachedString(-809520677),
            StringTable.GetCachedString(-809520734), StringTable.GetCachedString(-809520727), StringTable.GetCachedString(-809520720), StringTable.GetCachedString(-809520705),
            StringTable.GetCachedString(-809520762), StringTable.GetCachedString(-809520755), StringTable.GetCachedString(-809520748), StringTable.GetCachedString(-809521053),
            StringTable.GetCachedString(-809521046), StringTable.GetCachedString(-809521039), StringTable.GetCachedString(-809521032), StringTable.GetCachedString(-809521081)};

    }
}
