/*
 * Draws a code in which every character becomes a pattern from charPatterns followed by a gap one
 * module wide: first a start character, then the content, then an optional check character and a
 * stop character. ResetShapes validates the content against one of two regular expressions and
 * then calls BuildBars. The useTable flag chooses the expression. It also decides whether each
 * content character is drawn as itself or replaced by the characters stored in extendedPatterns at
 * its byte value. ComputeCheckCharacter follows the same choice, so the check covers the
 * characters actually drawn.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using Neodynamic.WinControls.BarcodeProfessional;

internal class Code39Barcode: BarcodeBase {
    /// <summary>
    /// Maps each of the 44 drawable characters (digits, A to Z, eight symbols and '*') to its
    /// pattern string; lookups use a char key.
    /// </summary>
    protected Hashtable charPatterns;
    /// <summary>
    /// Has 128 strings, indexed by GetByteFromChar of a content character. The characters of each
    /// string are drawn one by one through AddCharacter.
    /// </summary>
    private string[] extendedPatterns;
    private bool useTable = true;
    protected static string elementStyle = ResourceStrings.GetString(-1988566614);
    private static string directPattern = ResourceStrings.GetString(-1988566598);
    private static string tablePattern = ResourceStrings.GetString(-1988566700);

    public Code39Barcode() {
        this.InitCharPatterns();
        this.InitExtendedPatterns();
    }
    public bool GetUseTable() {
        return useTable;
    }
    public void SetUseTable(bool value)  {
        useTable = value;
    }
    /// <summary>
    /// Overrides must return a key of charPatterns, because BuildBars looks up the start and stop
    /// patterns there.
    /// </summary>
    protected virtual char StartCharacter() {
        return '*';
    }
    protected virtual char StopCharacter() {
        return '*';
    }
    internal override void ResetShapes() {
        // Validation comes first, so empty or rejected content throws before base.ResetShapes runs
        // and before any bar is added.
        if (this.GetContent() == null || this.GetContent().Length == 0) {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }
        if (!IsValidInput(this.GetContent())) {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }
        base.ResetShapes();
        BuildBars();
    }
    /// <summary>
    /// Every pattern except the stop pattern is followed by a one-module gap, which separates the
    /// characters.
    /// </summary>
    protected virtual void BuildBars() {
        AddPattern((string)charPatterns[StartCharacter()], elementStyle);
        AddBar(false, GetModuleWidth());
        for (int i = 0; i < GetContent().Length; i++) {
            // With the table, a character whose extended string has n characters is drawn as n
            // patterns, each with its own gap.
            if (useTable) {
                string s = extendedPatterns[GetByteFromChar(GetContent()[i])];
                for (int j = 0; j < s.Length; j++) {
                    AddCharacter(s[j]);
                }
            }
            else {
                AddCharacter(GetContent()[i]);
            }
        }
        // When GetInverted() is true, the check character is drawn just before the stop pattern
        // and kept as the tag, which the label code below reads back.
        if (GetInverted())  {
            try {
                char c = ComputeCheckCharacter();
                AddPattern((string)charPatterns[c], elementStyle);
                AddBar(false, GetModuleWidth());
                SetTag(c);
            }
            catch (Exception exception) {
                throw exception;
            }
        }
        AddPattern((string)charPatterns[StopCharacter()], elementStyle);
        // The label is set only when GetShowGuards() is true. The check character is added only
        // when GetInverted() and GetShowChecksum() are both true. GetShowText() wraps the result
        // in the start and stop characters, so ABC becomes *ABC* with the default characters.
        if (GetShowGuards()) {
            string s = GetContent();
            if (GetInverted() && GetShowChecksum())
                s = s + GetTag().ToString();
            if (GetShowText())
                s = StartCharacter() + s + StopCharacter();
            SetLabel(s);
        }
    }
    private void AddCharacter(char c) {
        AddPattern((string)charPatterns[c], elementStyle);
        AddBar(false, GetModuleWidth());
    }
    /// <summary>
    /// The pattern depends on useTable, so SetUseTable changes which contents ResetShapes accepts.
    /// </summary>
    public virtual bool IsValidInput(string value) {
        if (useTable) return Regex.IsMatch(value, tablePattern);
        else return Regex.IsMatch(value, directPattern);
    }
    /// <summary>
    /// Adds up each drawn character's position in a resource string, skipping '*', and takes the
    /// sum modulo 43. The result picks the check character from that same string: a sum of 100
    /// gives 100 % 43 = 14, the character at position 14. With useTable the sum runs over the
    /// extended strings, matching what BuildBars draws.
    /// </summary>
    protected internal virtual char ComputeCheckCharacter() {
        if (GetContent() != null && GetContent().Length > 0) {
            int sum = 0;
            for (int i = 0; i < GetContent().Length; i++) {
                if (useTable) {
                    string s = extendedPatterns[GetByteFromChar(GetContent()[i])];
                    for (int j = 0; j < s.Length; j++) {
                        // A character missing from the resource string has IndexOf -1, which
                        // lowers the sum. A negative sum stays negative after %, so the indexer
                        // throws and the catch reports CHECKSUM_GEN_FAILED.
                        if (s[j] != '*')
                            sum += ResourceStrings.GetString(-1988566679).IndexOf(s[j]);
                    }
                }
                else {
                    if (GetContent()[i] != '*')
                        sum += ResourceStrings.GetString(-1988566679).IndexOf(GetContent()[i]);
                }
            }
            sum = sum % 43;
            try {
                if (sum > 42)
                    return '0';
                else 
                    return ResourceStrings.GetString(-1988566679)[sum];
            }
            catch {
                throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
            }
        }
        else  {
            // Null or empty content cannot produce a check character.
            throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
        }
    }
    /// <summary>
    /// Hashtable.Add throws on a duplicate key, so each character can appear only once in this
    /// list.
    /// </summary>
    private void InitCharPatterns() {
        charPatterns = new Hashtable();
        charPatterns.Add('0', ResourceStrings.GetString(-1988566753));
        charPatterns.Add('1', ResourceStrings.GetString(-1988566737));
        charPatterns.Add('2', ResourceStrings.GetString(-1988566721));
        charPatterns.Add('3', ResourceStrings.GetString(-1988566833));
        charPatterns.Add('4', ResourceStrings.GetString(-1988566817));
        charPatterns.Add('5', ResourceStrings.GetString(-1988566801));
        charPatterns.Add('6', ResourceStrings.GetString(-1988566785));
        charPatterns.Add('7', ResourceStrings.GetString(-1988566897));
        charPatterns.Add('8', ResourceStrings.GetString(-1988566881));
        charPatterns.Add('9', ResourceStrings.GetString(-1988566865));
        charPatterns.Add('A', ResourceStrings.GetString(-1988566849));
        charPatterns.Add('B', ResourceStrings.GetString(-1988566961));
        charPatterns.Add('C', ResourceStrings.GetString(-1988566945));
        charPatterns.Add('D', ResourceStrings.GetString(-1988566929));
        charPatterns.Add('E', ResourceStrings.GetString(-1988566913));
        charPatterns.Add('F', ResourceStrings.GetString(-1988567025));
        charPatterns.Add('G', ResourceStrings.GetString(-1988567009));
        charPatterns.Add('H', ResourceStrings.GetString(-1988566993));
        charPatterns.Add('I', ResourceStrings.GetString(-1988566977));
        charPatterns.Add('J', ResourceStrings.GetString(-1988558897));
        charPatterns.Add('K', ResourceStrings.GetString(-1988558881));
        charPatterns.Add('L', ResourceStrings.GetString(-1988558865));
        charPatterns.Add('M', ResourceStrings.GetString(-1988558849));
        charPatterns.Add('N', ResourceStrings.GetString(-1988558961));
        charPatterns.Add('O', ResourceStrings.GetString(-1988558945));
        charPatterns.Add('P', ResourceStrings.GetString(-1988558929));
        charPatterns.Add('Q', ResourceStrings.GetString(-1988558913));
        charPatterns.Add('R', ResourceStrings.GetString(-1988559025));
        charPatterns.Add('S', ResourceStrings.GetString(-1988559009));
        charPatterns.Add('T', ResourceStrings.GetString(-1988558993));
        charPatterns.Add('U', ResourceStrings.GetString(-1988558977));
        charPatterns.Add('V', ResourceStrings.GetString(-1988559089));
        charPatterns.Add('W', ResourceStrings.GetString(-1988559073));
        charPatterns.Add('X', ResourceStrings.GetString(-1988559057));
        charPatterns.Add('Y', ResourceStrings.GetString(-1988559041));
        charPatterns.Add('Z', ResourceStrings.GetString(-1988559153));
        charPatterns.Add('-', ResourceStrings.GetString(-1988559137));
        charPatterns.Add('.', ResourceStrings.GetString(-1988559121));
        charPatterns.Add(' ', ResourceStrings.GetString(-1988559105));
        charPatterns.Add('$', ResourceStrings.GetString(-1988559217));
        charPatterns.Add('/', ResourceStrings.GetString(-1988559201));
        charPatterns.Add('+', ResourceStrings.GetString(-1988559185));
        charPatterns.Add('%', ResourceStrings.GetString(-1988559169));
        charPatterns.Add('*', ResourceStrings.GetString(-1988559281));
    }
    /// <summary>
    /// Fills the table in order, so position i holds the string for byte value i, covering values 0
    /// to 127.
    /// </summary>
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
        extendedPatterns = new string[ids.Length];
        for (int i = 0; i < ids.Length; i++) {
            extendedPatterns[i] = ResourceStrings.GetString(ids[i]);
        }
    }
}
