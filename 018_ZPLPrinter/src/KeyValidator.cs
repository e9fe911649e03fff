/// <summary>
/// Checks that the code is non-empty and matches the key pattern, runs the base checks, and then
/// builds the bars in VerifyKey. VerifyKey keeps only the digits and splits them after the first
/// 20. It passes both parts to IntelligentMailEncoder and adds each returned character as a pattern
/// code. When a caption is on, it also builds grouped caption text.
/// </summary>
internal sealed class KeyValidator : BarcodeBase3 {
    private static string _keyFormat = StringTable.buo(-1373946445);

    internal override void Validate() {
        if (GetCode() == null || GetCode().Length == 0) {
            throw new BarcodeException(10000);
        }
        // This check runs before VerifyKey, which takes the first 20 collected digits and throws
        // if there are fewer.
        if (!BarcodeBase3.MatchesPattern(GetCode(), _keyFormat)) {
            throw new BarcodeException(11000);
        }
        base.Validate();
        VerifyKey();
    }

    protected void VerifyKey() {
        string text;
        int index;
        int position;
        string derived;
        System.Text.StringBuilder digits = new System.Text.StringBuilder();
        // Non-digit characters are dropped, so only the digits reach the encoder.
        for (index = 0; index < GetCode().Length; index++) {
            if (UnitConverter.IsDigitChar(GetCode()[index])) {
                digits.Append(GetCode()[index]);
            }
        }

        text = digits.ToString();
        // With 31 digits, head holds digits 0 to 19 and tail the last 11. With exactly 20 digits,
        // tail is empty.
        string head = text.Substring(0, 20);
        string tail = text.Substring(20);

        derived = IntelligentMailEncoder.EncodeBarcode(head, tail);
        // A null result adds no pattern codes and raises no error.
        if (derived != null) {
            for (position = 0; position < derived.Length; position++) {
                AddPatternCode(derived[position]);
            }
        }

        if (GetShowCaption()) {
            // The caption uses the raw code, not the collected digits, in groups of 2, 3, 6 and 9
            // characters. A 25-character code gets a further 5-character group, a 29-character
            // code 5 and 4, and a 31-character code 5, 4 and 2. Any other length keeps only the
            // first four groups.
            text = GetCode().Substring(0, 2) + StringTable.buo(-1373929785) + GetCode().Substring(2, 3) + StringTable.buo(-1373929785) + GetCode().Substring(5, 6) + StringTable.buo(-1373929785) + GetCode().Substring(11, 9);
            if (GetCode().Length == 25) {
                text = text + StringTable.buo(-1373929785) + GetCode().Substring(20, 5);
            } else if (GetCode().Length == 29) {
                text = text + StringTable.buo(-1373929785) + GetCode().Substring(20, 5) + StringTable.buo(-1373929785) + GetCode().Substring(25, 4);
            } else if (GetCode().Length == 31) {
                text = text + StringTable.buo(-1373929785) + GetCode().Substring(20, 5) + StringTable.buo(-1373929785) + GetCode().Substring(25, 4) + StringTable.buo(-1373929785) + GetCode().Substring(29, 2);
            }

            SetHumanReadableText(text);
        }
    }
}
