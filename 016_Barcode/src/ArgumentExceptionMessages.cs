namespace Neodynamic.SDK.Barcode;

/// <summary>
/// The messages of the ArgumentExceptions that BarcodeProfessional's setters throw, named as the
/// setters name them (their resource file is not in the sources).
/// </summary>
internal static class ArgumentExceptionMessages
{
	internal const string Invalid_moduleSize = "The module size must be greater than zero.";
	internal const string Opacity_outofRange = "The opacity must be from 1 to 100.";
	internal const string DotCode_Columns = "The DotCode columns must be 0 (automatic) or more than 5.";
	internal const string DotCode_Rows = "The DotCode rows must be 0 (automatic) or more than 5.";
}
