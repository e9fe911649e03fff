/// <summary>
/// Format control codes (the first two characters of the data) of the 4-state encoder in
/// MaxiCodeEncoder.cs, and the character that frames the encoded text. These values are a reading
/// of the encoder (the 16-bar customer field is FCC 59, the 30-bar one FCC 62), not the original
/// constants, which are in no part; the extended code and the frame character are placeholders.
/// </summary>
internal static class MaxiCodeConstants
{
    internal const string c_ModeStructuredCarrierMessageUsingNumericalZipCode = "62";
    internal const string c_ModeStructuredCarrierMessageUsingNumericalZipCodeExtended = "12";
    internal const string c_ModeStructuredAlphaNumericUsingUPSMethodOfCarrierSpecification = "59";
    internal const int c_MaxiCodeStart = 0x1E;
}
