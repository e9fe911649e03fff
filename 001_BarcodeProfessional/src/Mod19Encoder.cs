/*
 * Encodes a postal code of letters and digits as Codabar-style width characters with a mod-19
 * check. ResetShapes checks the content against a pattern of a letter, one to seven digits and a
 * letter, resets the base shapes and calls EncodeSymbols. EncodeSymbols maps the uppercased text
 * onto 20 symbols from the alphabet "0123456789-abcdefgh" and pads the rest with 'd'. It sums the
 * symbol indices for the check symbol, then passes a start code, the symbol patterns, the check
 * pattern and a stop code through AddCodabarChar one character at a time.
 */
using System;


using System.Collections.Generic;

using System.Text;









internal sealed class Mod19Encoder : BarcodeBase {

    public Mod19Encoder() {

    }

    private static string validationPattern = @"^(([a-z]{1}[\d]{6,7}[a-z]{1})|([a-z]{1}[\d]{1}[a-z]{1})|([a-z]{1}[\d]{2}[a-z]{1})|([a-z]{1}[\d]{3}[a-z]{1})|([a-z]{1}[\d]{4}[a-z]{1})|([a-z]{1}[\d]{5}[a-z]{1}))$";

    /// <summary>
    /// Holds 19 entries, one per character of "0123456789-abcdefgh", in the same order. The check
    /// computation relies on this alignment.
    /// </summary>
    private string[] symbolPatterns = new string[] {
            ResourceStrings.GetString(-1988581296),
            ResourceStrings.GetString(-1988581282),
            ResourceStrings.GetString(-1988581276),
            ResourceStrings.GetString(-1988581262),
            ResourceStrings.GetString(-1988581256),
            ResourceStrings.GetString(-1988581370),
            ResourceStrings.GetString(-1988581364),
            ResourceStrings.GetString(-1988581350),
            ResourceStrings.GetString(-1988581344),
            ResourceStrings.GetString(-1988581330),
            ResourceStrings.GetString(-1988581324),
            ResourceStrings.GetString(-1988581438),
            ResourceStrings.GetString(-1988581432),
            ResourceStrings.GetString(-1988581418),
            ResourceStrings.GetString(-1988581412),
            ResourceStrings.GetString(-1988581398),
            ResourceStrings.GetString(-1988581392),
            ResourceStrings.GetString(-1988581378),
            ResourceStrings.GetString(-1988581500)};

    internal override void ResetShapes() {

        if ((((this.GetContent() == null) || 
                    (this.GetContent().Length == 0)))) {

            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NULL_OR_EMPTY);

        }

        if (!BarcodeBase.IsMatchPattern(this.GetContent(), validationPattern)) {

            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID);

        }

        base.ResetShapes();

        this.EncodeSymbols();

    }

    protected void EncodeSymbols() {

        int index;

        string text;

        int count;

        char[] symbols;

        int check;

        StringBuilder chars = new StringBuilder();

        char checkChar = '0';

        // The array has room for 23 symbols. A letter that starts at slot 19 still writes slot 20
        // safely.
        symbols = new char[23];

        text = this.GetContent().ToUpperInvariant();

        // A hyphen after the postal code's third or (once that is removed) seventh character is
        // dropped.
        if ((text.Length > 3 && text[3] == '-')) {

            text = text.Remove(3, 1);

        }

        if ((text.Length > 7 && text[7] == '-')) {

            text = text.Remove(7, 1);

        }

        index = 0;

        // Every unused slot among the 20 defaults to 'd', which is index 14 in the alphabet and
        // counts toward the checksum.
        for (; (index < 20); index = (index + 1)) {

            symbols[index] = 'd';

        }

        index = 0;

        count = 0;

        // Digits and '-' take one slot. A letter takes two slots: a band symbol ('a' for A–J, 'b'
        // for K–T, 'c' for U–Z) followed by the letter's offset within its band as a digit.
        // Characters in none of these ranges are skipped. The loop needs non-empty text, which
        // ResetShapes guarantees.
        do  {

            if ((((text[index] >= '0') 
                        && (text[index] <= '9')) 
                        || (text[index] == '-'))) {

                symbols[count] = text[index];

                count = (count + 1);

            } else {

                if ((((text[index] >= 'A') 
                            && (text[index] <= 'J')))) {

                    symbols[count] = 'a';

                    symbols[(count + 1)] = ((char)(((text[index] - 'A') + 48)));

                    count = (count + 2);

                }

                if ((((text[index] >= 'K') 
                            && (text[index] <= 'T')))) {

                    symbols[count] = 'b';

                    symbols[(count + 1)] = ((char)(((text[index] - 'K') + 48)));

                    count = (count + 2);

                }

                if ((((text[index] >= 'U') 
                            && (text[index] <= 'Z')))) {

                    symbols[count] = 'c';

                    symbols[(count + 1)] = ((char)(((text[index] - 'U') + 48)));

                    count = (count + 2);

                }

            }

            index = (index + 1);

        } while (((index < text.Length) 
                    && (count < 20)));

        chars.Append("411");

        int sum = 0;

        index = 0;

        for (; (index < 20); index = (index + 1)) {

            chars.Append(this.symbolPatterns["0123456789-abcdefgh".IndexOf(symbols[index])]);

            sum = (sum 
                        + "0123456789-abcdefgh".IndexOf(symbols[index]));

        }

        // For example, "A12B" fills 'a', '0', '1', '2', 'a', '1' and 14 × 'd'. The sum is 26 + 196
        // = 222, and 222 % 19 = 13, so check = 6. A remainder of 0 gives 0.
        check = (19 - (sum % 19));

        if ((check == 19)) {

            check = 0;

        }

        // Check values map back onto the same alphabet: 0–9 become digits, 10 becomes '-', and
        // 11–18 become 'a'–'h'. The index of checkChar therefore equals check.
        if ((check 
                    <= 9)) {

            checkChar = ((char)((check + 48)));

        }

        if ((check == 10)) {

            checkChar = '-';

        }

        if ((check 
                    >= 11)) {

            checkChar = ((char)(((check - 11) + 97)));

        }

        chars.Append(this.symbolPatterns["0123456789-abcdefgh".IndexOf(checkChar)]);

        chars.Append("1311");

        index = 0;

        for (; (index < chars.Length); index = (index + 1)) {

            this.AddCodabarChar(chars[index]);

        }

        if (this.GetShowGuards()) {

            // The label shows the content as entered, not uppercased.
            this.SetLabel(this.GetContent());

        }

    }

}
