/*
 * Encodes a digit string as bars: a start pattern, one eight-element pattern per digit, optional
 * check digits, then a stop pattern. Initialize rejects empty or non-digit text, then runs the
 * base setup and EncodeData. The checksum kind comes from GetChecksum. The check digits are both
 * drawn and stored with SetTag, so the displayed result can include them.
 */
#region Imports

using System;
using Neodynamic.ReportingServices;

#endregion //Imports

internal sealed class MsiBarcode : BarcodeEncoder
{

    #region Private/Static Fields
    /// <summary>
    /// Maps each digit character to its width pattern. The constructor fills it once, and the
    /// digits-only check in Initialize ensures every character has an entry.
    /// </summary>
    private System.Collections.Hashtable _digitBits;
    /// <summary>
    /// This colour string is passed with every digit pattern, so its eight elements alternate bar
    /// and space.
    /// </summary>
    private static string _protectedDigits = "bwbwbwbw";
    private static string _validPattern = @"^\d{1,}$";
    private MsiChecksum _checksum;
    #endregion //Private/Static Fields

    #region Constructors
    public MsiBarcode()
    {
        InitializeDigitBits();
    }
    #endregion //Constructors

    #region Properties
    /// <summary> 
    /// The type of Checksum used to encode this Barcode.
    /// </summary>
    public MsiChecksum GetChecksum()
    {
        return _checksum;
    }

    public void SetChecksum(MsiChecksum value)
    {
        _checksum = value;
    }

    #endregion //Properties

    #region Methods

    internal override void Initialize()
    {
        if (GetText() == null || GetText().Length == 0)
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }

        //perform regex checking
        if (!IsMatchPattern(GetText(), _validPattern))
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        // Validation must come before base.Initialize and EncodeData, which look up every
        // character in _digitBits.
        base.Initialize();

        EncodeData();

    }

    /// <summary>
    /// Working right to left, the digits at alternate positions, starting with the rightmost, are
    /// joined into a number and doubled. That number's digits are summed with the remaining digits,
    /// and the check is 10 minus the total mod 10, or 0. Example: 1234 gives 24, doubled 48, then
    /// 4+8+3+1=16, so the check is 4.
    /// </summary>
    public int ComputeMod10(string source)
    {
        if (source != null && source.Length > 0)
        {
            string partial = "";
            bool isEvenPos = true;
            int sum = 0;

            for (int i = source.Length - 1; i >= 0; i--)
            {
                if (!isEvenPos)
                    sum += int.Parse(source[i].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                else
                    partial = source[i].ToString(System.Globalization.CultureInfo.InvariantCulture) + partial;
                isEvenPos = !isEvenPos;
            }

            long partialVal = long.Parse(partial, System.Globalization.CultureInfo.InvariantCulture) * 2;
            partial = partialVal.ToString(System.Globalization.CultureInfo.InvariantCulture);

            for (int i = partial.Length - 1; i >= 0; i--)
            {
                sum += int.Parse(partial[i].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
            }

            int module = (sum % 10);

            if (module != 0)
                module = (10 - (module));

            return module;
        }
        else
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }
    }

    /// <summary>
    /// Weights 2 through 7 repeat from the rightmost digit. The method returns the sum mod 11, or
    /// -1 when that is 10. Example: 1234 gives 4·2+3·3+2·4+1·5=30, so 8.
    /// </summary>
    public int ComputeMod11(string source)
    {
        if (source != null && source.Length > 0)
        {

            int weight = 2;
            int sum = 0;

            for (int i = source.Length - 1; i >= 0; i--)
            {
                sum += int.Parse(source[i].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture) * weight;
                weight++;
                if (weight > 7) weight = 2;
            }

            int module = (sum % 11);

            if (module == 10)
                return -1;
            else
                return module;
        }
        else
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }
    }

    protected void EncodeData()
    {
        //Start
        AddPattern("wn", "bw");

        //Value to encode
        for (int i = 0; i < GetText().Length; i++)
        {
            // The cast yields null for a character with no entry, which Initialize rules out.
            AddPattern((string)_digitBits[GetText()[i]], _protectedDigits);
        }

        // Check digits are produced only when GetIsReversed is true. Otherwise the bars carry none
        // and the tag is not set here.
        if (GetIsReversed())
        {
            try
            {
                string checksumAdditional = string.Empty;
                int checksum = -1;
                if (GetChecksum() == MsiChecksum.OneMod10)
                {
                    checksum = this.ComputeMod10(GetText());
                    checksumAdditional = checksum.ToString();
                }
                else if (GetChecksum() == MsiChecksum.TwoMod10)
                {
                    // The second digit is computed over the text plus the first digit. Example:
                    // 1234 gives 4, then 12344 gives 8, so the digits are 48.
                    checksumAdditional = this.ComputeMod10(GetText()).ToString();
                    checksum = this.ComputeMod10(GetText() + checksumAdditional);
                    checksumAdditional = checksumAdditional + checksum.ToString();

                }
                else if (GetChecksum() == MsiChecksum.Mod11AndMod10)
                {
                    // When mod 11 yields -1, no digit is added and mod 10 runs on the bare text.
                    // Example: 1234 gives 8, then 12348 gives 9, so the digits are 89.
                    checksum = this.ComputeMod11(GetText());
                    if (checksum > -1)
                    {
                        checksumAdditional = checksum.ToString();
                    }

                    checksum = this.ComputeMod10(GetText() + checksumAdditional);
                    checksumAdditional = checksumAdditional + checksum.ToString();

                }


                for (int i = 0; i < checksumAdditional.Length; i++)
                {
                    AddPattern((string)_digitBits[checksumAdditional[i]], _protectedDigits);
                }


                //set checksum digits
                SetTag(checksumAdditional);

            }
            catch (Exception)
            {
                // Any failure while computing or drawing check digits is reported as this single
                // error.
                throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
            }
        }

        //Stop
        AddPattern("nwn", "bwb");

        if (GetShowCheck())
        {
            // The tag's digits are shown only when they were generated and GetShowFull is set.
            if (GetIsReversed() && GetShowFull())
            {
                SetResult(GetText() + GetTag().ToString());
                return;
            }
            SetResult(GetText());
        }
    }

    private void InitializeDigitBits()
    {
        _digitBits = new System.Collections.Hashtable();
        _digitBits.Add('0', "nwnwnwnw");
        _digitBits.Add('1', "nwnwnwwn");
        _digitBits.Add('2', "nwnwwnnw");
        _digitBits.Add('3', "nwnwwnwn");
        _digitBits.Add('4', "nwwnnwnw");
        _digitBits.Add('5', "nwwnnwwn");
        _digitBits.Add('6', "nwwnwnnw");
        _digitBits.Add('7', "nwwnwnwn");
        _digitBits.Add('8', "wnnwnwnw");
        _digitBits.Add('9', "wnnwnwwn");

    }

    #endregion //Methods

}
