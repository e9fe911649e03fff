/// <summary>
/// Hands one fixed NumberFormatInfo, given at construction, to any formatting or parsing call that
/// receives this provider.
/// </summary>
internal sealed class NumberFormatProvider : System.IFormatProvider
{
    private System.Globalization.NumberFormatInfo numberFormat;

    internal NumberFormatProvider(System.Globalization.NumberFormatInfo format)
    {
        numberFormat = format;
    }

    /// <summary>
    /// Any other requested type throws ArgumentException instead of returning null; the stored
    /// format is returned unchecked.
    /// </summary>
    private object GetNumberFormat(System.Type formatType)
    {
        if (formatType != typeof(System.Globalization.NumberFormatInfo))
        {
            throw new System.ArgumentException();
        }
        return numberFormat;
    }

    object System.IFormatProvider.GetFormat(System.Type formatType)
    {
        return GetNumberFormat(formatType);
    }
}
