/*
 * Encodes a seven-digit postal code, optionally written with a hyphen after the third digit, plus
 * up to 13 digits, uppercase letters or hyphens. EncodeData turns the input into twenty symbol
 * positions, adds a modulo-19 check character, wraps the result in "FD" and "DF", and sends every
 * character to AddCodeChar.
 */
using System.Text;
using Neodynamic.ReportingServices;

/// <summary>
/// Encodes a seven-digit postal code followed by address characters, with a check character, as a bar symbol.
/// </summary>
internal sealed class IdentifierBarcode : BarcodeEncoder
{
    #region Constructors and Destructors

    static IdentifierBarcode()
    {
        IdentifierBarcode.validPattern = "^(([0-9]{7})|([0-9]{3}\\-[0-9]{4}))[0-9A-Z\\-]{0,13}$";
    }
    #endregion

    #region Base class Overrides
    internal override void Initialize()
    {
        if ((this.GetText() == null) || (this.GetText().Length == 0))
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

        // The pattern accepts only uppercase letters, so lowercase input is rejected here even
        // though EncodeData uppercases the text later.
        if (!BarcodeEncoder.IsMatchPattern(this.GetText(), IdentifierBarcode.validPattern))
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        base.Initialize();

        this.EncodeData();
    }
    #endregion

    protected void EncodeData()
    {

        int i, j;
        int checkSum;
        char ch = '0';
        char[] gsDigits = new char[23];
        StringBuilder sb = new StringBuilder();
        string data = this.GetText().ToUpperInvariant();

        // Removes the postal-code hyphen and any hyphen directly after the seven postal digits, so
        // both input forms give the same symbols.
        if (data[3] == '-') data = data.Remove(3, 1);
        if (data.Length > 7 && data[7] == '-') data = data.Remove(7, 1);

        // Positions 0-19 start as 'd', the padding symbol used when the data runs out.
        for (i = 0; i < 20; i++)
        {
            gsDigits[i] = 'd'; 
        }

        i = 0;
        j = 0;
        do
        {
            if ((data[i] >= '0' && data[i] <= '9') || data[i] == '-')
            {
                gsDigits[j] = data[i];
                j++;
            }
            else
            {
                //[A-J], [K-T], [U-Z]
                if (data[i] >= 'A' && data[i] <= 'J')
                {
                    gsDigits[j] = 'a';
                    // A letter takes two positions, a group prefix and an offset digit; for
                    // example, 'M' becomes 'b' followed by '2' (77-75).
                    gsDigits[j + 1] = (char)((data[i] - 65) + 48);
                    j += 2;
                }

                if (data[i] >= 'K' && data[i] <= 'T')
                {
                    gsDigits[j] = 'b';
                    gsDigits[j + 1] = (char)((data[i] - 75) + 48);
                    j += 2;
                }

                if (data[i] >= 'U' && data[i] <= 'Z')
                {
                    gsDigits[j] = 'c';
                    gsDigits[j + 1] = (char)((data[i] - 85) + 48);
                    j += 2;
                }
            }
            
            i++;
        } while ((i < data.Length) && (j < 20));

        sb.Append("FD");

        int sum = 0;
        for (i = 0; i < 20; i++)
        {
            // The bar table index comes from "1234567890-abcdefgh" but the sum uses
            // "0123456789-abcdefgh", so '0' selects bar entry 9 yet adds 0.
            sb.Append(barPatterns["1234567890-abcdefgh".IndexOf(gsDigits[i])]);

            sum = sum + "0123456789-abcdefgh".IndexOf(gsDigits[i]);
        }

        // Example: a sum of 40 gives 40 % 19 = 2 and checkSum 17, which maps to 'g' (17-11+97). A
        // remainder of 0 gives 19, which is reset to 0.
        checkSum = 19 - sum % 19;

        if (checkSum == 19)
        {
            checkSum = 0;
        }

        if (checkSum <= 9 && checkSum >= 0)
        {             
            ch = (char)(checkSum + 48);
        }

        if (checkSum == 10)
        {
            ch = '-';
        }

        if (checkSum >= 11)
        {
            ch = (char)(checkSum - 11 + 97);
        }

        sb.Append(barPatterns["1234567890-abcdefgh".IndexOf(ch)]);

        sb.Append("DF");


        for (i = 0; i < sb.Length; i++)
        {
            this.AddCodeChar(sb[i]);
        }

        //Render readable text
        if (this.GetShowCheck())
            this.SetResult(this.GetText());

    }

    private static string validPattern;

    /// <summary>
    /// Bar strings looked up by a symbol's table position. Every character of the chosen string
    /// becomes one code character.
    /// </summary>
    private string[] barPatterns;
}
