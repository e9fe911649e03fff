/// <summary>
/// Writes a start pattern, then for each value-text character its charPatterns entry plus a fixed
/// gap pattern, then a stop pattern; with ShowChecksum on, the value text becomes the custom
/// display text.
/// </summary>
internal sealed class Code39Writer : BarcodeWriterBase {
    protected override void EncodeDigits() {
        AddPattern(ResourceStrings.GetString(2108223410), ResourceStrings.GetString(2108223421));
        int index = 0;
        while (index < GetValueText().Length) {
            AddPattern((string)charPatterns[GetValueText()[index]], ResourceStrings.GetString(2108212002));
            AddPattern(ResourceStrings.GetString(2108214221), ResourceStrings.GetString(2108223368));
            index++;
        }
        AddPattern(ResourceStrings.GetString(2108223376), ResourceStrings.GetString(2108223386));
        if (GetShowChecksum()) {
            SetCustomText(GetValueText());
        }
    }
}
