// The error messages that the elements and actions name. Their resource files are not in the
// sources; each message here says what its name says.

internal static class ErrorsMsgs
{
    /// <summary>
    /// Being const, each message is copied into its uses at compile time, so it cannot be swapped
    /// at run time for a localized text.
    /// </summary>
    internal const string ActionSerializationError = "The XML node does not hold this action.";
    /// <summary>
    /// Same text as Strings.InvalidValue, so the two messages cannot be told apart by their
    /// wording.
    /// </summary>
    internal const string ArgumentInvalidValue = "Invalid value.";
    /// <summary>
    /// The wording rules out zero as well as negative widths.
    /// </summary>
    internal const string WidthMustBeOver0NPixels = "Width must be over 0 pixels.";
    internal const string HeightMustBeOver0NPixels = "Height must be over 0 pixels.";
    /// <summary>
    /// Three is the smallest count the message allows; a triangle is the smallest polygon.
    /// </summary>
    internal const string PolygonSidesMustBe3OrGreater = "Polygon sides must be 3 or greater.";
    internal const string RoundnessMustBe0OrGreater = "Roundness must be 0 or greater.";
    internal const string StarPointsMustBe3OrGreater = "Star points must be 3 or greater.";
    internal const string StarInnerRadiusPercentageIsOutOfRange = "Star inner radius percentage is out of range.";
}

internal static class Errors
{
    internal const string InvalidAngleRange = "The angle is out of range.";
    internal const string InvalidImageWidth = "Invalid image width.";
    internal const string InvalidImageHeight = "Invalid image height.";
    internal const string InvalidInnerRadiusPerc = "Invalid inner radius percentage.";
    internal const string InvalidNode = "Invalid XML node.";
    internal const string InvalidPointCount = "Invalid point count.";
}

/// <summary>
/// Messages about widths, shadow settings and XML nodes of the named border, distortion and shadow
/// types.
/// </summary>
internal static class Strings
{
    internal const string InvalidValue = "Invalid value.";
    internal const string Err_BorderWidthMustBeValid = "The border width must be valid.";
    internal const string Err_ShadowDistanceMustBeValidInt = "The shadow distance must be a valid integer.";
    internal const string Err_ShadowOpacityMustBeValidInt = "The shadow opacity must be a valid integer.";
    internal const string Err_ShadowSoftnessMustBeValidInt = "The shadow softness must be a valid integer.";
    internal const string Err_IncompatibleXMLDecorativeBorder = "The XML node is not a DecorativeBorder.";
    internal const string Err_IncompatibleXMLDistortCorners = "The XML node is not a DistortCorners.";
    internal const string Err_IncompatibleXMLDropShadow = "The XML node is not a DropShadow.";
}

namespace Neodynamic.SDK.Web
{
    // The namespace that TextSpan.cs and WordArtShape.cs import for these messages.
    internal static class Rep
    {
        internal const string FontSizeShouldBeMoreThanZero = "Font size should be more than zero.";
        /// <summary>
        /// The text fixes the accepted range at 0 to 100, with both ends included.
        /// </summary>
        internal const string ValueForShapePercentageShouldBeBetweenAndInclusive = "Value for shape percentage should be between 0 and 100 inclusive.";
        /// <summary>
        /// The text fixes the range at 0 to 360, with both ends included, so it fits a full-circle
        /// angle.
        /// </summary>
        internal const string ValueShouldBeBetweenAndInclusive = "Value should be between 0 and 360 inclusive.";
        internal const string WordArtShapeWrongFormat = "WordArtShape wrong format.";

        /// <summary>
        /// Builds the text at each call, for example MustBeTypeOf("Fill") returns "Must be type of
        /// Fill.". A null name gives "Must be type of ." because concatenation treats null as
        /// empty.
        /// </summary>
        internal static string MustBeTypeOf(string typeName)
        {
            return "Must be type of " + typeName + ".";
        }
    }
}
