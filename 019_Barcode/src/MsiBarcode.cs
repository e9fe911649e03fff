/// <summary>
/// Draws an MSI barcode: a start pattern, one pattern per digit from a digit-keyed table, optional
/// check digits, then a stop pattern. BuildGeometry validates the data before Encode runs. Encode
/// chooses the check scheme from ChecksumMode using the two checksum methods, stores the check
/// digits as the tag value, and appends them to the encoded text when required.
/// </summary>
internal sealed class MsiBarcode : BarcodeBase {
    private System.Collections.Hashtable patterns;
    private Neodynamic.Web.MVC.Barcode.MsiChecksum checksumMode;
    public MsiBarcode() {
        InitializePatterns();
    }
    private static string patternStyle = EmbeddedResourceStrings.GetString(821039381);
    private static string validationPattern = EmbeddedResourceStrings.GetString(821048158);
    public Neodynamic.Web.MVC.Barcode.MsiChecksum ChecksumMode {
        get {
            return checksumMode;
        }
        set {
            checksumMode = value;
        }
    }
    internal override void BuildGeometry() {
        if (GetData() == null || GetData().Length == 0) {
            throw new Neodynamic.Web.MVC.Barcode.BarcodeException(10000);
        }
        if (!BarcodeBase.MatchesPattern(GetData(), validationPattern)) {
            throw new Neodynamic.Web.MVC.Barcode.BarcodeException(11000);
        }
        base.BuildGeometry();
        Encode();
    }
    /// <summary>
    /// Counting from the rightmost digit as position 1, the odd-position digits form a number that
    /// is doubled. The digits of that product are summed with the even-position digits. For
    /// "1234567": 1357 * 2 = 2714, giving 14; plus 6 + 4 + 2 = 26; so the check is 10 - 6 = 4.
    /// </summary>
    public int ComputeMod10Checksum(string value) {
        if (value != null && value.Length > 0) {
            string oddDigits = string.Empty;
            int sum, index;
            bool isOddPosition = true;
            sum = 0;
            for (index = value.Length - 1; index >= 0; index--) {
                if (!isOddPosition) {
                    sum += int.Parse(value[index].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                }
                if (isOddPosition) {
                    oddDigits = value[index].ToString(System.Globalization.CultureInfo.InvariantCulture) + oddDigits;
                }
                isOddPosition = !isOddPosition;
            }
            oddDigits = (long.Parse(oddDigits, System.Globalization.CultureInfo.InvariantCulture) * 2L).ToString(System.Globalization.CultureInfo.InvariantCulture);
            int checkDigit, position;
            for (position = oddDigits.Length - 1; position >= 0; position--) {
                sum += int.Parse(oddDigits[position].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
            }
            checkDigit = sum % 10;
            if (checkDigit != 0) {
                checkDigit = 10 - checkDigit;
            }
            return checkDigit;
        }
        throw new Neodynamic.Web.MVC.Barcode.BarcodeException(10000);
    }
    /// <summary>
    /// Weights 2 to 7 repeat from the right. For "1234": 4*2 + 3*3 + 2*4 + 1*5 = 30, and 30 mod 11
    /// = 8. A remainder of 10 returns -1, meaning there is no digit.
    /// </summary>
    public int ComputeMod11Checksum(string value) {
        if (value != null && value.Length > 0) {
            int weight = 2;
            int sum = 0;
            int checkDigit;
            for (int index = value.Length - 1; index >= 0; index--) {
                sum += int.Parse(value[index].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture) * weight;
                weight++;
                if (weight > 7) {
                    weight = 2;
                }
            }
            checkDigit = sum % 11;
            if (checkDigit == 10) {
                return -1;
            }
            return checkDigit;
        }
        throw new Neodynamic.Web.MVC.Barcode.BarcodeException(10000);
    }
    protected void Encode() {
        AddPattern(EmbeddedResourceStrings.GetString(821054823), EmbeddedResourceStrings.GetString(821054828));
        int digit;
        for (int index = 0; index < GetData().Length; index++) {
            AddPattern((string)patterns[GetData()[index]], patternStyle);
        }
        if (GetIncludeChecksum()) {
            try {
                string checksum = string.Empty;
                // The default mode gives one Mod10 digit. TwoMod10 adds a second Mod10 digit over
                // the data plus the first. Mod11AndMod10 adds a Mod10 digit over the data plus the
                // Mod11 digit, leaving the Mod11 digit out when it is -1. Any other mode leaves
                // the checksum empty.
                if (ChecksumMode == default(Neodynamic.Web.MVC.Barcode.MsiChecksum)) {
                    digit = ComputeMod10Checksum(GetData());
                    checksum = digit.ToString();
                } else if (ChecksumMode == Neodynamic.Web.MVC.Barcode.MsiChecksum.TwoMod10) {
                    checksum = ComputeMod10Checksum(GetData()).ToString();
                    digit = ComputeMod10Checksum(GetData() + checksum);
                    checksum += digit.ToString();
                } else if (ChecksumMode == Neodynamic.Web.MVC.Barcode.MsiChecksum.Mod11AndMod10) {
                    digit = ComputeMod11Checksum(GetData());
                    if (digit > -1) {
                        checksum = digit.ToString();
                    }
                    digit = ComputeMod10Checksum(GetData() + checksum);
                    checksum += digit.ToString();
                }
                int position;
                for (position = 0; position < checksum.Length; position++) {
                    AddPattern((string)patterns[checksum[position]], patternStyle);
                }
                SetTagValue(checksum);
            } catch (System.Exception) {
                throw new Neodynamic.Web.MVC.Barcode.BarcodeException(13000);
            }
        }
        AddPattern(EmbeddedResourceStrings.GetString(821054837), EmbeddedResourceStrings.GetString(821048636));
        if (GetIsValidated()) {
            // Check digits appear in the encoded text only when they are both included and
            // required.
            if (GetIncludeChecksum() && GetIsChecksumRequired()) {
                SetEncodedText(GetData() + GetTagValue().ToString());
                return;
            }
            SetEncodedText(GetData());
        }
    }
    private void InitializePatterns() {
        patterns = new System.Collections.Hashtable();
        patterns.Add('0', EmbeddedResourceStrings.GetString(821054843));
        patterns.Add('1', EmbeddedResourceStrings.GetString(821054602));
        patterns.Add('2', EmbeddedResourceStrings.GetString(821054621));
        patterns.Add('3', EmbeddedResourceStrings.GetString(821054636));
        patterns.Add('4', EmbeddedResourceStrings.GetString(821054655));
        patterns.Add('5', EmbeddedResourceStrings.GetString(821054670));
        patterns.Add('6', EmbeddedResourceStrings.GetString(821054673));
        patterns.Add('7', EmbeddedResourceStrings.GetString(821054688));
        patterns.Add('8', EmbeddedResourceStrings.GetString(821054707));
        patterns.Add('9', EmbeddedResourceStrings.GetString(821054466));
    }
}
