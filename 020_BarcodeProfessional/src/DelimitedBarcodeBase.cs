/*
 * Draws a delimited linear symbol from a fixed character table. Each character becomes its pattern
 * followed by a narrow space one module wide, and the whole value sits between start and stop
 * delimiter patterns. ResetBarCollection validates the value, resets the base state, then calls
 * PrepareSymbol. In extended mode each input character is first turned, through ToCp1252Byte, into
 * a sequence of table characters, and drawing and CheckCharacter both use that same sequence. A
 * modulo-43 check character is drawn before the stop delimiter when GetIsDrawn() is true.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using Neodynamic.WebControls.BarcodeProfessional;

internal class DelimitedBarcodeBase: BarcodeSymbology {
    /// <summary>
    /// Maps each of the 44 table characters (digits, A to Z, '-', '.', space, '$', '/', '+', '%'
    /// and '*') to its bar pattern; looking up any other char gives null.
    /// </summary>
    protected Hashtable Patterns;
    /// <summary>
    /// Holds 128 sequences indexed by the value from ToCp1252Byte, so every character drawn in
    /// extended mode must map below 128.
    /// </summary>
    private string[] extendedPatterns;
    /// <summary>
    /// On by default; it selects the validation pattern and decides whether characters are expanded
    /// before drawing and summing.
    /// </summary>
    private bool extendedMode = true;
    /// <summary>
    /// Passed as the second AddPattern argument for every character; it is protected so subclasses
    /// draw with the same value.
    /// </summary>
    protected static string BarSpacePattern = ResourceStrings.GetString(-1988566614);
    private static string directPattern = ResourceStrings.GetString(-1988566598);
    private static string tablePattern = ResourceStrings.GetString(-1988566700);

    /// <summary>
    /// Both tables are filled here, before any override of PrepareSymbol or CheckCharacter can run
    /// on this instance.
    /// </summary>
    public DelimitedBarcodeBase() {
        this.InitCharPatterns();
        this.InitExtendedPatterns();
    }
    public bool GetExtendedMode() {
        return extendedMode;
    }
    public void SetExtendedMode(bool value)  {
        extendedMode = value;
    }
    /// <summary>
    /// Both delimiters default to '*', which is looked up in Patterns like any other character; an
    /// override must return a key that Patterns contains.
    /// </summary>
    protected virtual char GetStartDelimiter() {
        return '*';
    }
    protected virtual char GetStopDelimiter() {
        return '*';
    }
    internal override void ResetBarCollection() {
        // The checks run before base.ResetBarCollection(), so an empty value (10000) or one
        // failing IsValid (11000) throws before the base state is touched.
        if (this.GetValueText() == null || this.GetValueText().Length == 0) {
            throw new BarcodeException(10000);
        }
        if (!IsValid(this.GetValueText())) {
            throw new BarcodeException(11000);
        }
        base.ResetBarCollection();
        PrepareSymbol();
    }
    protected virtual void PrepareSymbol() {
        // Every pattern, the delimiters included, is followed by a narrow space one module wide.
        AddPattern((string)Patterns[GetStartDelimiter()], BarSpacePattern);
        AddBar(false, GetModuleWidth());
        for (int i = 0; i < GetValueText().Length; i++) {
            if (extendedMode) {
                // One input character can expand into several table characters, and each is drawn
                // with its own pattern and space.
                string s = extendedPatterns[ToCp1252Byte(GetValueText()[i])];
                for (int j = 0; j < s.Length; j++) {
                    AddCharacter(s[j]);
                }
            }
            else {
                AddCharacter(GetValueText()[i]);
            }
        }
        // The check character is added only when GetIsDrawn() is true; it is also stored with
        // SetTag so the label can show it.
        if (GetIsDrawn())  {
            try {
                // The check character sits between the last data character and the stop delimiter.
                char c = CheckCharacter();
                AddPattern((string)Patterns[c], BarSpacePattern);
                AddBar(false, GetModuleWidth());
                SetTag(c);
            }
            catch (Exception exception) {
                throw exception;
            }
        }
        AddPattern((string)Patterns[GetStopDelimiter()], BarSpacePattern);
        // The label is built only when guards are shown. It adds the check character if one was
        // computed and checksum display is on, and wraps the text in the start/stop characters
        // when GetShowLabel() is set.
        if (GetShowChecksum()) {
            string s = GetValueText();
            if (GetIsDrawn() && GetAutoSize())
                s = s + GetTag().ToString();
            if (GetShowLabel())
                s = GetStartDelimiter() + s + GetStopDelimiter();
            SetCustomText(s);
        }
    }
    private void AddCharacter(char c) {
        AddPattern((string)Patterns[c], BarSpacePattern);
        AddBar(false, GetModuleWidth());
    }
    /// <summary>
    /// The pattern used for validation depends on extendedMode, so changing the mode can make
    /// previously valid content fail.
    /// </summary>
    public virtual bool IsValid(string value) {
        if (extendedMode) return Regex.IsMatch(value, tablePattern);
        else return Regex.IsMatch(value, directPattern);
    }
    protected internal virtual char CheckCharacter() {
        // A null or empty value throws BarcodeException(13000).
        if (GetValueText() != null && GetValueText().Length > 0) {
            // Each character adds its index in a fixed resource string, and the total modulo 43
            // picks the check character from that same string: a sum of 50 gives 50 % 43 = 7, the
            // character at index 7.
            int sum = 0;
            for (int i = 0; i < GetValueText().Length; i++) {
                if (extendedMode) {
                    string s = extendedPatterns[ToCp1252Byte(GetValueText()[i])];
                    for (int j = 0; j < s.Length; j++) {
                        // '*' delimiters are left out of the sum, both here and for direct
                        // characters.
                        if (s[j] != '*')
                            sum += ResourceStrings.GetString(-1988566679).IndexOf(s[j]);
                    }
                }
                else {
                    if (GetValueText()[i] != '*')
                        sum += ResourceStrings.GetString(-1988566679).IndexOf(GetValueText()[i]);
                }
            }
            // IndexOf returns -1 for a character missing from the string, which lowers the sum. A
            // negative remainder makes the indexer throw, and the catch turns that into
            // BarcodeException(13000).
            sum = sum % 43;
            try {
                if (sum > 42)
                    return '0';
                else 
                    return ResourceStrings.GetString(-1988566679)[sum];
            }
            catch {
                throw new BarcodeException(13000);
            }
        }
        else  {
            throw new BarcodeException(13000);
        }
    }
    private void InitCharPatterns() {
        // Each instance builds its own table.
        Patterns = new Hashtable();
        Patterns.Add('0', ResourceStrings.GetString(-1988566753));
        Patterns.Add('1', ResourceStrings.GetString(-1988566737));
        Patterns.Add('2', ResourceStrings.GetString(-1988566721));
        Patterns.Add('3', ResourceStrings.GetString(-1988566833));
        Patterns.Add('4', ResourceStrings.GetString(-1988566817));
        Patterns.Add('5', ResourceStrings.GetString(-1988566801));
        Patterns.Add('6', ResourceStrings.GetString(-1988566785));
        Patterns.Add('7', ResourceStrings.GetString(-1988566897));
        Patterns.Add('8', ResourceStrings.GetString(-1988566881));
        Patterns.Add('9', ResourceStrings.GetString(-1988566865));
        Patterns.Add('A', ResourceStrings.GetString(-1988566849));
        Patterns.Add('B', ResourceStrings.GetString(-1988566961));
        Patterns.Add('C', ResourceStrings.GetString(-1988566945));
        Patterns.Add('D', ResourceStrings.GetString(-1988566929));
        Patterns.Add('E', ResourceStrings.GetString(-1988566913));
        Patterns.Add('F', ResourceStrings.GetString(-1988567025));
        Patterns.Add('G', ResourceStrings.GetString(-1988567009));
        Patterns.Add('H', ResourceStrings.GetString(-1988566993));
        Patterns.Add('I', ResourceStrings.GetString(-1988566977));
        Patterns.Add('J', ResourceStrings.GetString(-1988558897));
        Patterns.Add('K', ResourceStrings.GetString(-1988558881));
        Patterns.Add('L', ResourceStrings.GetString(-1988558865));
        Patterns.Add('M', ResourceStrings.GetString(-1988558849));
        Patterns.Add('N', ResourceStrings.GetString(-1988558961));
        Patterns.Add('O', ResourceStrings.GetString(-1988558945));
        Patterns.Add('P', ResourceStrings.GetString(-1988558929));
        Patterns.Add('Q', ResourceStrings.GetString(-1988558913));
        Patterns.Add('R', ResourceStrings.GetString(-1988559025));
        Patterns.Add('S', ResourceStrings.GetString(-1988559009));
        Patterns.Add('T', ResourceStrings.GetString(-1988558993));
        Patterns.Add('U', ResourceStrings.GetString(-1988558977));
        Patterns.Add('V', ResourceStrings.GetString(-1988559089));
        Patterns.Add('W', ResourceStrings.GetString(-1988559073));
        Patterns.Add('X', ResourceStrings.GetString(-1988559057));
        Patterns.Add('Y', ResourceStrings.GetString(-1988559041));
        Patterns.Add('Z', ResourceStrings.GetString(-1988559153));
        Patterns.Add('-', ResourceStrings.GetString(-1988559137));
        Patterns.Add('.', ResourceStrings.GetString(-1988559121));
        Patterns.Add(' ', ResourceStrings.GetString(-1988559105));
        Patterns.Add('$', ResourceStrings.GetString(-1988559217));
        Patterns.Add('/', ResourceStrings.GetString(-1988559201));
        Patterns.Add('+', ResourceStrings.GetString(-1988559185));
        Patterns.Add('%', ResourceStrings.GetString(-1988559169));
        Patterns.Add('*', ResourceStrings.GetString(-1988559281));
    }
    private void InitExtendedPatterns() {
        int[] ids = new int[] {
            -1988559265, -1988559260, -1988559251, -1988559238, -1988559357, -1988559352, -1988559343, -1988559330, -1988559321, -1988559316,
            -1988559307, -1988559422, -1988559413, -1988559408, -1988559399, -1988559386, -1988559377, -1988559372, -1988559363, -1988559478,
            -1988559469, -1988559464, -1988559455, -1988559442, -1988559433, -1988559428, -1988559547, -1988559534, -1988559525, -1988559520,
            -1988559511, -1988559498, -1988563893, -1988559489, -1988559612, -1988559603, -1988559590, -1988559581, -1988559576, -1988559567,
            -1988559554, -1988559673, -1988559668, -1988559659, -1988559646, -1988565981, -1988559637, -1988559629, -1988559624, -1988564128,
            -1988559744, -1988563901, -1988559736, -1988559728, -1988559720, -1988559712, -1988559704, -1988559696, -1988559688, -1988559807,
            -1988559794, -1988559785, -1988559780, -1988559771, -1988559758, -1988566622, -1988559749, -1988559869, -1988559861, -1988559853,
            -1988559845, -1988559837, -1988559829, -1988559821, -1988559813, -1988559933, -1988559925, -1988559917, -1988559909, -1988559901,
            -1988559893, -1988559885, -1988559877, -1988559997, -1988559989, -1988559981, -1988559973, -1988559965, -1988559957, -1988559949,
            -1988559941, -1988560061, -1988560056, -1988560047, -1988560034, -1988560025, -1988560020, -1988560011, -1988560126, -1988560117,
            -1988560112, -1988560103, -1988560090, -1988560081, -1988560076, -1988560067, -1988560182, -1988560173, -1988560168, -1988560159,
            -1988560146, -1988560137, -1988560132, -1988560251, -1988560238, -1988560229, -1988560224, -1988560215, -1988560202, -1988560193,
            -1988560316, -1988560307, -1988560294, -1988560285, -1988560280, -1988560271, -1988560258, -1988560377
        };
        // Entries keep the order of ids, so position i holds the sequence for byte value i.
        extendedPatterns = new string[ids.Length];
        for (int i = 0; i < ids.Length; i++) {
            extendedPatterns[i] = ResourceStrings.GetString(ids[i]);
        }
    }
}
