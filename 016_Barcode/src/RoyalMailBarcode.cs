// Royal Mail 4-state (RM4SCC), KIX and Singapore Post: part 001's AlphanumericPatternEncoder (the class its engine builds for this symbology), ported onto
// this part's BarcodeBase under the name RenderOptions.Build calls it by.
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// Draws a four-state symbol from digits and capital letters. Each character is looked up in
/// charPatterns and drawn one bar at a time through AddFourStateBar. Optional start and stop bars
/// frame the body, and an optional check character follows it. Validate is the entry point: it
/// rejects bad text and then runs Encode, so bars are produced only when every check passes.
/// </summary>
internal sealed class RoyalMailBarcode : BarcodeBase {

    /// <summary>
    /// Maps each of the 36 chars '0'-'9' and 'A'-'Z' to its string of four-state bar codes. Encode
    /// and ComputeCheckChar look it up with chars from the text, and any other char would yield
    /// null.
    /// </summary>
    private Hashtable charPatterns;
    /// <summary>
    /// Controls both the leading 'A' bar and the trailing 'F' bar in Encode. It is true by default
    /// and is changed through SetShowCheckChar.
    /// </summary>
    private bool startStopEnabled;

    /// <summary>
    /// Start and stop bars are on by default, and the pattern table is built per instance before
    /// any encoding.
    /// </summary>
    public RoyalMailBarcode() {
        startStopEnabled = true;
        InitCharPatterns();
    }

    /// <summary>
    /// Pattern the whole text must match in Validate; it is loaded once for the type from the
    /// resource table.
    /// </summary>
    private static string PATTERN_VALID_DATA = ResourceStrings.GetString(-1988582751);

    public bool IsStartStopEnabled() {
        return startStopEnabled;
    }

    /// <summary>
    /// Sets the start/stop flag read by IsStartStopEnabled. Whether a check character is drawn
    /// depends separately on GetShowText in Encode.
    /// </summary>
    public void SetShowCheckChar(bool value) {
        startStopEnabled = value;
    }

    /// <summary>
    /// Checks for malformed or unexpected input data
    /// </summary>
    internal override void Validate() {
        if(GetText() == null || GetText().Length == 0) {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }

        if(!BarcodeBase.IsMatchPattern(GetText(), PATTERN_VALID_DATA)) {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        // The base checks run before Encode, so text rejected by any check throws before a single
        // bar is added.
        base.Validate();
        Encode();
    }

    #region HELPER METHODS

    public char ComputeCheckChar() {
        if(GetText() != null && GetText().Length > 0) {
            int word = 0;
            int wordValue = 0;
            int sum1 = 0;
            int sum2 = 0;

            for(int i = 0; i < GetText().Length; i++) {
                if(BarcodeUtils2.IsDigit(GetText()[i]) || BarcodeUtils2.IsUpperLetter(GetText()[i])) {
                    // The character's position in a resource string is read as a 6-column table.
                    // Position / 6 gives the row, and below, position - row * 6 gives the column;
                    // for example, position 13 gives row 2 and column 1.
                    word = ResourceStrings.GetString(-1988571148).IndexOf(GetText()[i]) / 6;

                    // A row or column of 5 or more counts as 0 and any other as index + 1, so
                    // position 13 adds 3 to sum1 and 2 to sum2.
                    if(word >= 5) {
                        wordValue = 0;
                    } else {
                        wordValue = word + 1;
                    }

                    sum1 += wordValue;

                    word = ResourceStrings.GetString(-1988571148).IndexOf(GetText()[i]) - (word * 6);

                    if(word >= 5) {
                        wordValue = 0;
                    } else {
                        wordValue = word + 1;
                    }

                    sum2 += wordValue;
                }
            }

            // Each sum is reduced mod 6 with 0 mapped to 6, giving 1..6. For example, sum1 = 8
            // becomes 2 and sum2 = 12 becomes 6.
            sum1 %= 6;

            if(sum1 == 0) {
                sum1 = 6;
            }

            sum2 %= 6;

            if(sum2 == 0) {
                sum2 = 6;
            }

            // t3 = (sum1 - 1) * 6 + (sum2 - 1) always lies in 0..35; with sum1 = 2 and sum2 = 6 it
            // is 11.
            int t3 = ((sum1 - 1) * 6) + sum2 - 1;

            char CRCChar;

            // Values 0..9 map to '0'..'9' and 10..35 to 'A'..'Z', so t3 = 11 gives 'B', which is a
            // key of charPatterns.
            if(t3 < 10) {
                CRCChar = (char)(t3 + '0');
            } else {
                CRCChar = (char)(t3 + 'A' - 10);
            }

            return CRCChar;
        } else {
            // Null or empty text has no check character; Encode turns this exception into
            // CHECKSUM_GEN_FAILED.
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }
    }

    /// <summary>
    /// Encodes a valid Barcode text
    /// </summary>
    protected void Encode() {
        int i;
        string w = string.Empty;

        if(IsStartStopEnabled()) {
            AddFourStateBar('A');
        }

        // BODY OF THE SYMBOL!
        for(i = 0; i < GetText().Length; i++) {
            if(BarcodeUtils2.IsDigit(GetText()[i]) || BarcodeUtils2.IsUpperLetter(GetText()[i])) {
                // Characters that are neither digits nor capitals are skipped, and w keeps the
                // pattern of the last encoded character.
                w = (string)charPatterns[GetText()[i]];

                for(int j = 0; j < w.Length; j++) {
                    AddFourStateBar(w[j]);
                }
            }
        }

        // CRC!
        if(GetShowText()) {
            try {
                // The check character is computed over the same filtered characters as the body
                // and drawn right after it, before the stop bar.
                char t = ComputeCheckChar();
                string CRCChar = (string)charPatterns[t];

                for(i = 0; i < w.Length; i++) {
                    AddFourStateBar(CRCChar[i]);
                }
                // The tag keeps the check character so the human-readable result below can append
                // it.
                SetTag(t);
            } catch {
                // Any failure while computing, looking up or drawing the check character surfaces
                // as CHECKSUM_GEN_FAILED.
                throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
            }
        }

        if(IsStartStopEnabled()) {
            AddFourStateBar('F');
        }

        // The result text is set only when display code is on. It includes the check character
        // only when check bars were drawn (GetShowText) and GetDisplayChecksum is also on.
        if(GetDisplayCode()) {
            if(GetShowText() && GetDisplayChecksum()) {
                SetResult(GetText() + GetTag().ToString());
            } else {
                SetResult(GetText());
            }
        }
    }

    /// <summary>
    /// Fills the table of bar patterns for every encodable char
    /// </summary>
    private void InitCharPatterns() {
        // One entry per encodable character, keyed by char, so lookups with a char from the text
        // find their pattern.
        charPatterns = new Hashtable();
        charPatterns.Add('0', ResourceStrings.GetString(-1988583824));
        charPatterns.Add('1', ResourceStrings.GetString(-1988583809));
        charPatterns.Add('2', ResourceStrings.GetString(-1988583926));
        charPatterns.Add('3', ResourceStrings.GetString(-1988583919));
        charPatterns.Add('4', ResourceStrings.GetString(-1988583908));
        charPatterns.Add('5', ResourceStrings.GetString(-1988583893));
        charPatterns.Add('6', ResourceStrings.GetString(-1988583882));
        charPatterns.Add('7', ResourceStrings.GetString(-1988583875));
        charPatterns.Add('8', ResourceStrings.GetString(-1988583992));
        charPatterns.Add('9', ResourceStrings.GetString(-1988583977));
        charPatterns.Add('A', ResourceStrings.GetString(-1988583966));
        charPatterns.Add('B', ResourceStrings.GetString(-1988583959));
        charPatterns.Add('C', ResourceStrings.GetString(-1988583948));
        charPatterns.Add('D', ResourceStrings.GetString(-1988584061));
        charPatterns.Add('E', ResourceStrings.GetString(-1988584050));
        charPatterns.Add('F', ResourceStrings.GetString(-1988584043));
        charPatterns.Add('G', ResourceStrings.GetString(-1988584032));
        charPatterns.Add('H', ResourceStrings.GetString(-1988584017));
        charPatterns.Add('I', ResourceStrings.GetString(-1988584006));
        charPatterns.Add('J', ResourceStrings.GetString(-1988584127));
        charPatterns.Add('K', ResourceStrings.GetString(-1988584116));
        charPatterns.Add('L', ResourceStrings.GetString(-1988584101));
        charPatterns.Add('M', ResourceStrings.GetString(-1988584090));
        charPatterns.Add('N', ResourceStrings.GetString(-1988584083));
        charPatterns.Add('O', ResourceStrings.GetString(-1988584072));
        charPatterns.Add('P', ResourceStrings.GetString(-1988584185));
        charPatterns.Add('Q', ResourceStrings.GetString(-1988584174));
        charPatterns.Add('R', ResourceStrings.GetString(-1988584167));
        charPatterns.Add('S', ResourceStrings.GetString(-1988584156));
        charPatterns.Add('T', ResourceStrings.GetString(-1988584141));
        charPatterns.Add('U', ResourceStrings.GetString(-1988584130));
        charPatterns.Add('V', ResourceStrings.GetString(-1988584251));
        charPatterns.Add('W', ResourceStrings.GetString(-1988584240));
        charPatterns.Add('X', ResourceStrings.GetString(-1988584225));
        charPatterns.Add('Y', ResourceStrings.GetString(-1988584214));
        charPatterns.Add('Z', ResourceStrings.GetString(-1988584207));
    }

    #endregion
}
