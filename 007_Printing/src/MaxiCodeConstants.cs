/// <summary>
/// Format control codes (the first two characters of the data) of the 4-state encoder in
/// MaxiCodeEncoder.cs, and the start and stop bars that frame the encoded text. These values are a
/// reading of the encoder (the 16-bar customer field is FCC 59, the 30-bar one FCC 62) and of the
/// report item's twin (FCC 44 also takes 30 bars; ascender and tracker bars at both ends), not the
/// original constants, which are in no part.
/// </summary>
internal static class MaxiCodeConstants
{
    internal const string c_ModeStructuredCarrierMessageUsingNumericalZipCode = "62";
    internal const string c_ModeStructuredCarrierMessageUsingNumericalZipCodeExtended = "44";
    internal const string c_ModeStructuredAlphaNumericUsingUPSMethodOfCarrierSpecification = "59";
    internal const string c_MaxiCodeStart = "13";
}
