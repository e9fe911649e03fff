// ISBT 128: part 001's Isbt128Encoder (the class its engine builds for this symbology), ported onto
// this part's Code128Encoder under the name RenderOptions.Build calls it by.
// Its data-structure tables are read by the ISBT 128 Data Matrix encoder and the renderer too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// Keeps the structure chosen through SetDataStructure. Each static table is indexed by its integer
/// value. If it is never set, it holds the enum's 0 value, so structure 0's identifier and pattern
/// apply.
/// </summary>
internal sealed class Isbt128Tables : Code128Encoder {

    /// <summary>
    /// Set only by RenderBars, and only when the structure's ShowsCheckCharacter entry is true. It
    /// goes into the displayed text but is never passed to base.SetText, so the bars do not carry
    /// it.
    /// </summary>
    private string checkCharacter = String.Empty;

    /// <summary>
    /// Holds the input with the structure's identifier removed, or the whole input for structure
    /// 22. RenderBars builds both the encoded text and the displayed text from it.
    /// </summary>
    private string dataContent = String.Empty;

    internal static bool[] showsCheckCharacter;

    /// <summary>
    /// Indexed by the integer value of Isbt128DataStructure, like ValidationPatterns and
    /// ShowsCheckCharacter. SetText strips the current entry from the input and RenderBars puts it
    /// back in front.
    /// </summary>
    internal static string[] DataIdentifiers;

    internal static string[] ValidationPatterns;

    private Isbt128DataStructure dataStructure;

    /// <summary>
    /// Maps 0–9 to 0–9 and A–Z to 10–35, and folds each value in as sum = (sum + value) × 2 mod 37.
    /// The final value indexes a 37-character table whose last entry is '*'.
    /// </summary>
    internal static string CalculateCheckCharacter(string data) {

        int code = default(int);

        int value;

        int index;

        code = 0;

        int sum = 0;

        value = 0;

        bool isDigit;

        bool isLetter = false;

        string checkChars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ*";

        for (index = 0; (index < data.Length); index = (index + 1)) {

            // Lowercase letters fall outside both ranges below and are skipped, as are spaces and
            // punctuation.
            code = (byte)(data[index]);

            isDigit = ((code >= 48) 
                        && (code <= 57));

            isLetter = ((code >= 65) 
                        && (code <= 90));

            if ((isDigit || isLetter)) {

                if (isDigit) {

                    value = (code - 48);

                } else {

                    value = ((code - 65) 
                                + 10);

                }

                sum = (((sum + value) 
                            * 2) 
                            % 37);

            }

        }

        // sum is 0–36, so the index is 0–36. For "A1": A gives (0 + 10) × 2 mod 37 = 20, then 1
        // gives (20 + 1) × 2 mod 37 = 5, and (38 − 5) mod 37 = 33 selects 'X'. Empty input leaves
        // sum 0 and returns "1".
        value = ((38 - sum) 
                    % 37);

        return checkChars[value].ToString();

    }

    public Isbt128DataStructure GetDataStructure() {

        return this.dataStructure;

    }

    public void SetDataStructure(Isbt128DataStructure value) {

        this.dataStructure = value;

    }

    public override string GetText() {

        return base.GetText();

    }

    /// <summary>
    /// The structure must be set first, because the identifier to strip and the pattern to match
    /// both come from it. The identifier is optional in the input. A pattern mismatch throws
    /// BarcodeException 11000.
    /// </summary>
    public override void SetText(string value) {

        int position;

        string data;

        string body;

        int index;

        int structure = ((int)(this.dataStructure));

        int expectedCount;

        ArrayList parts;

        string partData;

        string prefix = Isbt128Tables.DataIdentifiers[structure];

        data = null;

        if (value.StartsWith(prefix)) {

            data = value.Substring(prefix.Length);

        } else {

            data = value;

        }

        // Structure 22 input is a two-digit part count, then three characters not checked here,
        // then parts each introduced by '=' or '&'. Each part must pass its own pattern.
        if ((structure == 22)) {

            expectedCount = 0;

            try {

                // A non-numeric or too-short start leaves expectedCount at 0, which the next check
                // turns into exception 11000.
                expectedCount = Int32.Parse(data.Substring(0, 2));

            } catch {

            }

            if ((expectedCount <= 0)) {

                throw new BarcodeException(11000);

            }

            parts = new ArrayList();

            body = data.Substring(5);

            if (((((body[0] != '=') 
                        && (body[0] != '&'))))) {

                throw new BarcodeException(11000);

            }

            // Splitting on '=' and then on '&' yields the parts in order. For example, body
            // "=abc&def" gives "abc" and "def", so the count must be 02.
            string[] groups = body.Substring(1).Split('=');

            for (index = 0; (index < groups.Length); index = (index + 1)) {

                parts.AddRange(groups[index].Split('&'));

            }

            if ((parts.Count 
                        != expectedCount)) {

                throw new BarcodeException(11000);

            }

            position = -1;

            partData = null;

            foreach (object part in parts) {

                position = body.IndexOf(part.ToString());

                // Every real part follows the leading separator, so it is found at 1 or later. An
                // empty part matches at 0 and is rejected.
                if ((position < 1)) {

                    throw new BarcodeException(11000);

                }

                // A part starting with a character from the resource set is checked whole against
                // pattern 0. Otherwise the separator plus the part's first character must be an
                // identifier at index 1 or above, and the rest of the part is checked against that
                // structure's pattern.
                if ((ResourceStrings.GetString(-1988579560).IndexOf(body[position]) 
                            >= 0)) {

                    partData = part.ToString();

                    position = 0;

                } else {

                    position = BarcodeBase.IndexOf(Isbt128Tables.DataIdentifiers, body.Substring((position - 1), 2));

                    if ((position < 1)) {

                        throw new BarcodeException(11000);

                    }

                    partData = part.ToString().Substring(1);

                }

                if (!BarcodeBase.IsMatchPattern(partData, Isbt128Tables.ValidationPatterns[position])) {

                    throw new BarcodeException(11000);

                }

            }

            this.dataContent = value;

            base.SetText(value);

            return;

        }

        if (BarcodeBase.IsMatchPattern(data, Isbt128Tables.ValidationPatterns[structure])) {

            this.dataContent = data;

            base.SetText(data);

            return;

        } else {

            throw new BarcodeException(11000);

        }

    }

    /// <summary>
    /// Calls base.SetText rather than this class's SetText, so the identifier-prefixed text is not
    /// stripped and validated again before base.RenderBars draws it.
    /// </summary>
    protected override void RenderBars() {

        int structure = ((int)(this.dataStructure));

        if (Isbt128Tables.ShowsCheckCharacter[structure]) {

            string checkedData = this.dataContent;

            if ((structure == 0)) {

                // For structure 0, the last two data characters are left out of the check
                // computation.
                checkedData = this.dataContent.Substring(0, (this.dataContent.Length - 2));

            }

            this.checkCharacter = Isbt128Tables.CalculateCheckCharacter(checkedData);

        }

        if ((structure == 22)) {

            base.SetText(this.dataContent);

        } else {

            base.SetText((Isbt128Tables.DataIdentifiers[structure] + this.dataContent));

        }

        base.RenderBars();

        if (this.GetDisplayCode()) {

            string format = ResourceStrings.GetString(-1988579647);

            if ((structure == 0)) {

                format = ResourceStrings.GetString(-1988579633);

                string text = (this.dataContent + this.checkCharacter);

                // Shows data plus check split into groups of 5, 2, 6, 2 and 1 characters. The
                // combined text must therefore be at least 16 characters long, or Substring
                // throws.
                this.SetResult(String.Format(format, text.Substring(0, 5), text.Substring(5, 2), text.Substring(7, 6), text.Substring(13, 2), text.Substring(15, 1)));

                return;

            }

            if (Isbt128Tables.ShowsCheckCharacter[structure]) {

                format = ResourceStrings.GetString(-1988579606);

                this.SetResult(String.Format(format, this.dataContent, this.checkCharacter));

                return;

            }

            this.SetResult(String.Format(format, (this.dataContent + this.checkCharacter)));

        }

    }

    /// <summary>Whether each data structure shows its check character (the renderer reads it).</summary>
    internal static bool[] ShowsCheckCharacter { get { return showsCheckCharacter; } }
}
