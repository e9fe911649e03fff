/// <summary>
/// Encodes a 2- or 5-digit add-on whose length is fixed at construction. The value text is
/// zero-padded or cut to that length, and a parity string derived from the digits decides,
/// character by character, whether oddEncodings or evenEncodings supplies the bars, with a start
/// pattern first and separators between characters. When correction is allowed, bar spacing is
/// nudged by a thirteenth of the module width for characters in the two EanUpcBarcode groups and
/// restored after each character.
/// </summary>
internal sealed class SupplementBarcode : EanUpcBarcode {
    private int supplementLength = 2;
    /// <summary>
    /// Lengths other than 2 and 5 fall back to 2.
    /// </summary>
    public SupplementBarcode(int length) {
        if (length == 2 || length == 5){
            supplementLength = length;
        }else{
            supplementLength = 2;
        }
    }
    internal override void ResetBarCollection() {
        int numericValue = default(int);
        if (GetValueText() == null || GetValueText().Length == 0) {
            throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(10000);
        }
        string data;
        double barSpacing;
        // Example: module width 1.3 gives a correction of 0.1; the original spacing is captured
        // first so it can be restored after each character.
        double correction = GetModuleWidth() / 13d;
        barSpacing = GetBarSpacing();
        base.ResetBarCollection();
        // Pads with zeros on the left and then keeps the first characters: "7" becomes "07" for
        // length 2, and "12345" becomes "12".
        data = GetValueText().PadLeft(supplementLength, '0').Substring(0, supplementLength);
        if (supplementLength == 2) {
            SetSupplement(Neodynamic.WebControls.BarcodeProfessional.Supplement.Digits2);
        }
        else {
            SetSupplement(Neodynamic.WebControls.BarcodeProfessional.Supplement.Digits5);
        }
        int index;
        string encoding = string.Empty;
        if (GetSupplement() == Neodynamic.WebControls.BarcodeProfessional.Supplement.Digits2) {
            // Non-numeric two-digit data fails with 11002; the five-digit path below does not wrap
            // its parsing, so a non-digit there surfaces as the FormatException from int.Parse.
            try {
                int parsed = int.Parse(data, System.Globalization.CultureInfo.InvariantCulture);
                numericValue = parsed;
            }
            catch {
                throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(11002);
            }
            // value % 4 picks one of four parity strings, e.g. "07" gives 3 and the last one; only
            // its first two letters are read.
            string parity = ResourceStrings.GetString(2108221423);
            if (numericValue % 4 == 1) {
                parity = ResourceStrings.GetString(2108221432);
            }
            if (numericValue % 4 == 2) {
                parity = ResourceStrings.GetString(2108221377);
            }
            if (numericValue % 4 == 3) {
                parity = ResourceStrings.GetString(2108221386);
            }
            AddPattern(ResourceStrings.GetString(2108215010), ResourceStrings.GetString(2108223386));
            // 'E' selects oddEncodings with the group adjustments in one direction; any other
            // letter selects evenEncodings with the adjustments reversed.
            if (parity[0] == 'E') {
                if (EanUpcBarcode.IsGroupOneChar(data[0]) && GetAllowCorrection()) {
                    SetBarSpacing(barSpacing + correction);
                }
                else if (EanUpcBarcode.IsGroupTwoChar(data[0]) && GetAllowCorrection()) {
                    SetBarSpacing(barSpacing - correction);
                }
                encoding = (string)oddEncodings[data[0]];
            }
            else {
                if (EanUpcBarcode.IsGroupOneChar(data[0]) && GetAllowCorrection()) {
                    SetBarSpacing(barSpacing - correction);
                }
                else if (EanUpcBarcode.IsGroupTwoChar(data[0]) && GetAllowCorrection()) {
                    SetBarSpacing(barSpacing + correction);
                }
                encoding = (string)evenEncodings[data[0]];
            }
            AddPattern(encoding, ResourceStrings.GetString(2108211806));
            // Spacing returns to the original before the separator, so the nudge applies only to
            // that one character.
            SetBarSpacing(barSpacing);
            AddPattern(ResourceStrings.GetString(2108221221), ResourceStrings.GetString(2108221395));
            if (parity[1] == 'E') {
                if (EanUpcBarcode.IsGroupOneChar(data[1]) && GetAllowCorrection()) {
                    SetBarSpacing(barSpacing + correction);
                }
                else if (EanUpcBarcode.IsGroupTwoChar(data[1]) && GetAllowCorrection()) {
                    SetBarSpacing(barSpacing - correction);
                }
                encoding = (string)oddEncodings[data[1]];
            }
            else {
                if (EanUpcBarcode.IsGroupOneChar(data[1]) && GetAllowCorrection()) {
                    SetBarSpacing(barSpacing - correction);
                }
                else if (EanUpcBarcode.IsGroupTwoChar(data[1]) && GetAllowCorrection()) {
                    SetBarSpacing(barSpacing + correction);
                }
                encoding = (string)evenEncodings[data[1]];
            }
            AddPattern(encoding, ResourceStrings.GetString(2108211806));
            SetBarSpacing(barSpacing);
        }
        else {
            int position;
            bool isOdd = true;
            int oddSum = 0;
            int evenSum = 0;
            // Digits are summed from the right, alternately into oddSum and evenSum, and the last
            // digit of oddSum*3 + evenSum*9 indexes parityPatterns. Example: "12345" gives oddSum
            // 5+3+1 = 9 and evenSum 4+2 = 6, so 27+54 = 81 and entry 1.
            for (position = data.Length - 1; position >= 0; position--) {
                if (isOdd) {
                    oddSum += int.Parse(data[position].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                }
                else {
                    evenSum += int.Parse(data[position].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                }
                isOdd = !isOdd;
            }
            string checksumText = (oddSum * 3 + evenSum * 9).ToString(System.Globalization.CultureInfo.InvariantCulture);
            string parityPattern = parityPatterns[int.Parse(checksumText.Substring(checksumText.Length - 1, 1), System.Globalization.CultureInfo.InvariantCulture)];
            AddPattern(ResourceStrings.GetString(2108215010), ResourceStrings.GetString(2108223386));
            for (index = 0; index < 5; index++) {
                if (parityPattern[index] == 'E') {
                    if (EanUpcBarcode.IsGroupOneChar(data[index]) && GetAllowCorrection()) {
                        SetBarSpacing(barSpacing + correction);
                    }
                    else if (EanUpcBarcode.IsGroupTwoChar(data[index]) && GetAllowCorrection()) {
                        SetBarSpacing(barSpacing - correction);
                    }
                    encoding = (string)oddEncodings[data[index]];
                }
                else {
                    if (EanUpcBarcode.IsGroupOneChar(data[index]) && GetAllowCorrection()) {
                        SetBarSpacing(barSpacing - correction);
                    }
                    else if (EanUpcBarcode.IsGroupTwoChar(data[index]) && GetAllowCorrection()) {
                        SetBarSpacing(barSpacing + correction);
                    }
                    encoding = (string)evenEncodings[data[index]];
                }
                AddPattern(encoding, ResourceStrings.GetString(2108211806));
                SetBarSpacing(barSpacing);
                // Separators go only between characters, four for five digits.
                if (index < 4) {
                    AddPattern(ResourceStrings.GetString(2108221221), ResourceStrings.GetString(2108221395));
                }
            }
        }
        // The shown text is the padded or cut data, not the raw value text.
        if (GetShowChecksum()) {
            SetCustomText(data);
        }
    }
}
