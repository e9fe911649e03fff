/*
 * Encodes ISBT 128 data structures on top of the Code 128 encoder. The integer value of the chosen
 * data structure indexes three static tables: whether a check character applies, the identifier
 * prefix, and the validation pattern. SetContent strips a leading identifier, validates the rest
 * and keeps it in dataContent; structure 22 is instead parsed as a counted list of delimited
 * parts. RenderBars computes the mod-37 check character where one applies and hands the prefixed
 * text to the base renderer. It then builds the label from dataContent and the check character.
 * SetDataStructure must be called before SetContent, because the prefix and pattern are looked up
 * when content is set.
 */
using System;

using System.Collections;

using System.Collections.Generic;

using System.Text;









internal sealed class Isbt128Encoder : Code128Encoder {

    /// <summary>
    /// Set by RenderBars for structures that carry a check character; empty until then.
    /// </summary>
    private string checkCharacter = String.Empty;

    /// <summary>
    /// Holds the validated content: without its identifier prefix for most structures, but the full
    /// given value for structure 22.
    /// </summary>
    private string dataContent = String.Empty;

    internal static bool[] hasCheckCharacter;

    internal static string[] applicationIdentifiers;

    internal static string[] validationPatterns;

    private Neodynamic.WinControls.BarcodeProfessional.Isbt128DataStructure dataStructure;

    /// <summary>
    /// Each digit or uppercase letter maps to 0–35, and other characters are skipped. The running
    /// sum becomes ((sum + value) * 2) % 37, and the result indexes checkChars at (38 - sum) % 37.
    /// For example, "A1" gives (0+10)*2 % 37 = 20, then (20+1)*2 % 37 = 5, then (38-5) % 37 = 33,
    /// which returns "X".
    /// </summary>
    internal static string ComputeMod37Check(string data) {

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

        value = ((38 - sum) 
                    % 37);

        return checkChars[value].ToString();

    }

    public Neodynamic.WinControls.BarcodeProfessional.Isbt128DataStructure GetDataStructure() {

        return this.dataStructure;

    }

    public void SetDataStructure(Neodynamic.WinControls.BarcodeProfessional.Isbt128DataStructure value) {

        this.dataStructure = value;

    }

    public override string GetContent() {

        return base.GetContent();

    }

    public override void SetContent(string value) {

        int position;

        string data;

        string body;

        int index;

        // The structure is read before the value is examined, so the prefix and the pattern always
        // follow the structure set beforehand.
        int structure = ((int)(this.dataStructure));

        int expectedCount;

        ArrayList parts;

        string partData;

        string prefix = Isbt128Encoder.applicationIdentifiers[structure];

        data = null;

        // A null value throws here on StartsWith. A value without the prefix is validated as it
        // stands.
        if (value.StartsWith(prefix)) {

            data = value.Substring(prefix.Length);

        } else {

            data = value;

        }

        // Structure 22 starts with a two-digit part count. If the data is too short or not
        // numeric, parsing fails inside the try and the count stays 0, which is then rejected.
        if ((structure == 22)) {

            expectedCount = 0;

            try {

                expectedCount = Int32.Parse(data.Substring(0, 2));

            } catch {

            }

            if ((expectedCount <= 0)) {

                throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID);

            }

            parts = new ArrayList();

            // The parts start at index 5, and the first of them must be preceded by '=' or '&'.
            // Data of five characters or fewer fails on Substring or on body[0] with a runtime
            // exception, not a BarcodeException.
            body = data.Substring(5);

            if (((((body[0] != '=') 
                        && (body[0] != '&'))))) {

                throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID);

            }

            // The parts are split on '=' and then on '&'. For example, body "=AB&CD=EF" yields
            // "AB", "CD" and "EF", so the count must be 3.
            string[] groups = body.Substring(1).Split('=');

            for (index = 0; (index < groups.Length); index = (index + 1)) {

                parts.AddRange(groups[index].Split('&'));

            }

            if ((parts.Count 
                        != expectedCount)) {

                throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID);

            }

            position = -1;

            partData = null;

            // Each part is located by its first occurrence in body. Its first character either
            // marks it as checked whole against pattern 0, or the delimiter plus that character
            // are looked up with IndexOf3 among the identifiers. In the second case, the rest of
            // the part is checked against the pattern at the found index.
            foreach (object part in parts) {

                position = body.IndexOf(part.ToString());

                if ((position < 1)) {

                    throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID);

                }

                if ((ResourceStrings.GetString(-1988579560).IndexOf(body[position]) 
                            >= 0)) {

                    partData = part.ToString();

                    position = 0;

                } else {

                    position = BarcodeBase.IndexOf3(Isbt128Encoder.applicationIdentifiers, body.Substring((position - 1), 2));

                    if ((position < 1)) {

                        throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID);

                    }

                    partData = part.ToString().Substring(1);

                }

                if (!BarcodeBase.IsMatchPattern(partData, Isbt128Encoder.validationPatterns[position])) {

                    throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID);

                }

            }

            // The whole value, including any prefix, is stored and passed on, because these parts
            // already carry their own identifiers.
            this.dataContent = value;

            base.SetContent(value);

            return;

        }

        if (BarcodeBase.IsMatchPattern(data, Isbt128Encoder.validationPatterns[structure])) {

            this.dataContent = data;

            base.SetContent(data);

            return;

        } else {

            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID);

        }

    }

    protected override void RenderBars() {

        int structure = ((int)(this.dataStructure));

        if (Isbt128Encoder.hasCheckCharacter[structure]) {

            string checkedData = this.dataContent;

            // For structure 0 the last two characters are left out of the check computation. With
            // 15 characters of content, only the first 13 are used.
            if ((structure == 0)) {

                checkedData = this.dataContent.Substring(0, (this.dataContent.Length - 2));

            }

            this.checkCharacter = Isbt128Encoder.ComputeMod37Check(checkedData);

        }

        if ((structure == 22)) {

            // base.SetContent is called directly, so the prefixed text skips this class's
            // validation and dataContent stays unprefixed.
            base.SetContent(this.dataContent);

        } else {

            base.SetContent((Isbt128Encoder.applicationIdentifiers[structure] + this.dataContent));

        }

        base.RenderBars();

        if (this.GetShowGuards()) {

            string format = ResourceStrings.GetString(-1988579647);

            // The 16-character text, made of 15 content characters and the check character, is cut
            // into groups of 5, 2, 6, 2 and 1. Shorter content makes Substring throw.
            if ((structure == 0)) {

                format = ResourceStrings.GetString(-1988579633);

                string text = (this.dataContent + this.checkCharacter);

                this.SetLabel(String.Format(format, text.Substring(0, 5), text.Substring(5, 2), text.Substring(7, 6), text.Substring(13, 2), text.Substring(15, 1)));

                return;

            }

            if (Isbt128Encoder.hasCheckCharacter[structure]) {

                format = ResourceStrings.GetString(-1988579606);

                this.SetLabel(String.Format(format, this.dataContent, this.checkCharacter));

                return;

            }

            // This branch is reached only when hasCheckCharacter is false. This method does not
            // assign checkCharacter for such structures.
            this.SetLabel(String.Format(format, (this.dataContent + this.checkCharacter)));

        }

    }

}
