// The encoders name BarcodeException's error codes under three sets of names (BarcodeExceptionType,
// CodeValidationError, BarcodeError, BarcodeExceptionEnums); each name stands for one code of
// BarcodeException.
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// Three aliases: the null-or-empty code, the not-valid code and the checksum-failure code. Each is
/// a const that copies BarcodeException's value at compile time, so it can be used as a case label
/// and always equals the code it names.
/// </summary>
internal static class BarcodeExceptionType
{
	internal const int UndefinedTextToEncode = BarcodeException.CODE_NULL_OR_EMPTY;
	internal const int InvalidTextToEncode = BarcodeException.CODE_NOT_VALID;
	internal const int FailedCalculatingCheckSum = BarcodeException.CHECKSUM_GEN_FAILED;
}

/// <summary>
/// This set has only two aliases; no name here stands for the checksum-failure code.
/// </summary>
internal static class CodeValidationError
{
	internal const int CodeToEncodeCannotBeEmpty = BarcodeException.CODE_NULL_OR_EMPTY;
	internal const int ActualCodeDoesNotMatchSymbology = BarcodeException.CODE_NOT_VALID;
}

/// <summary>
/// The same three codes as BarcodeExceptionType, under longer names.
/// </summary>
internal static class BarcodeError
{
	internal const int InputDataCanNotBeEqualToNullOrNothingOrEmpty = BarcodeException.CODE_NULL_OR_EMPTY;
	internal const int DataCanNotContainsInvalidCharacter = BarcodeException.CODE_NOT_VALID;
	internal const int ChecksumCanNotBeCalculated = BarcodeException.CHECKSUM_GEN_FAILED;
}

/// <summary>
/// Like CodeValidationError, this set names only the null-or-empty and not-valid codes.
/// </summary>
internal static class BarcodeExceptionEnums
{
	internal const int DataToEncodeValueCannotBeEmpty = BarcodeException.CODE_NULL_OR_EMPTY;
	internal const int InvalidDataToEncodeValueToGenerateThisBarcode = BarcodeException.CODE_NOT_VALID;
}
