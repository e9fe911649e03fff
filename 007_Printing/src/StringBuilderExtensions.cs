/*
 * Provides bounded versions of each StringBuilder.Append overload. Each one appends first, then
 * throws InvalidOperationException if the builder is now longer than maxLength. They take the
 * builder as an ordinary first parameter, without this, so they are called as static helpers
 * rather than as extension methods.
 */
using System;
using System.Text;

using Neodynamic.SDK.Printing;


internal static class StringBuilderExtensions
{
    /// <summary>
    /// The check runs after the append, so a throwing call leaves the over-long text in the
    /// builder. A length equal to the limit passes. With a limit of 5, "abc" plus "de" passes,
    /// while "abc" plus "def" throws but the builder holds "abcdef".
    /// </summary>
    static void AppendCheck(StringBuilder sb, int destIndex)
    {
        StringBuilder csb = sb;
        int CIndex = destIndex;
            if (csb.Length > CIndex)
                throw new InvalidOperationException(ResourceStrings2.GetString(1461133811));

    }
    public static StringBuilder AppendChecked(StringBuilder builder, int maxLength, char[] value)
    {
        // Append returns the same builder, so result and builder are one object.
        StringBuilder result = builder.Append(value);

        AppendCheck(builder, maxLength);

        return result;
    }
    public static StringBuilder AppendChecked(StringBuilder builder, int maxLength, string value)
    {
        StringBuilder result = builder.Append(value);

        AppendCheck(builder, maxLength);

        return result;
    }
    public static StringBuilder AppendChecked(StringBuilder builder, int maxLength, bool value)
    {
        // A bool appends "True" or "False", so it adds 4 or 5 characters.
        StringBuilder result = builder.Append(value);

        AppendCheck(builder, maxLength);

        return result;
    }
    public static StringBuilder AppendChecked(StringBuilder builder, int maxLength, byte value)
    {
        StringBuilder result = builder.Append(value);

        AppendCheck(builder, maxLength);

        return result;
    }
    public static StringBuilder AppendChecked(StringBuilder builder, int maxLength, decimal value)
    {
        StringBuilder result = builder.Append(value);

        AppendCheck(builder, maxLength);

        return result;
    }
    public static StringBuilder AppendChecked(StringBuilder builder, int maxLength, double value)
    {
        // Floating-point and decimal values are formatted with the current culture, so the
        // appended length can vary with culture.
        StringBuilder result = builder.Append(value);

        AppendCheck(builder, maxLength);

        return result;
    }
    public static StringBuilder AppendChecked(StringBuilder builder, int maxLength, short value)
    {
        StringBuilder result = builder.Append(value);

        AppendCheck(builder, maxLength);

        return result;
    }
    public static StringBuilder AppendChecked(StringBuilder builder, int maxLength, int value)
    {
        StringBuilder result = builder.Append(value);

        AppendCheck(builder, maxLength);

        return result;
    }
    public static StringBuilder AppendChecked(StringBuilder builder, int maxLength, long value)
    {
        StringBuilder result = builder.Append(value);

        AppendCheck(builder, maxLength);

        return result;
    }
    public static StringBuilder AppendChecked(StringBuilder builder, int maxLength, object value)
    {
        StringBuilder result = builder.Append(value);

        AppendCheck(builder, maxLength);

        return result;
    }
    public static StringBuilder AppendChecked(StringBuilder builder, int maxLength, sbyte value)
    {
        StringBuilder result = builder.Append(value);

        AppendCheck(builder, maxLength);

        return result;
    }
    public static StringBuilder AppendChecked(StringBuilder builder, int maxLength, float value)
    {
        StringBuilder result = builder.Append(value);

        AppendCheck(builder, maxLength);

        return result;
    }
    public static StringBuilder AppendChecked(StringBuilder builder, int maxLength, ushort value)
    {
        StringBuilder result = builder.Append(value);

        AppendCheck(builder, maxLength);

        return result;
    }
    public static StringBuilder AppendChecked(StringBuilder builder, int maxLength, uint value)
    {
        StringBuilder result = builder.Append(value);

        AppendCheck(builder, maxLength);

        return result;
    }
    public static StringBuilder AppendChecked(StringBuilder builder, int maxLength, ulong value)
    {
        StringBuilder result = builder.Append(value);

        AppendCheck(builder, maxLength);

        return result;
    }
    public static StringBuilder AppendChecked(StringBuilder builder, int maxLength, char value)
    {
        StringBuilder result = builder.Append(value);

        AppendCheck(builder, maxLength);

        return result;
    }
    public static StringBuilder AppendChecked(StringBuilder builder, int maxLength, char value, int repeatCount)
    {
        // A negative repeatCount throws from Append before the length check runs.
        StringBuilder result = builder.Append(value, repeatCount);

        AppendCheck(builder, maxLength);

        return result;
    }
    public static StringBuilder AppendChecked(StringBuilder builder, int maxLength, char[] value, int startIndex, int count)
    {
        StringBuilder result = builder.Append(value, startIndex, count);

        AppendCheck(builder, maxLength);

        return result;
    }
    public static StringBuilder AppendChecked(StringBuilder builder, int maxLength, string value, int startIndex, int count)
    {
        // Out-of-range startIndex or count throws from Append before the length check runs.
        StringBuilder result = builder.Append(value, startIndex, count);

        AppendCheck(builder, maxLength);

        return result;
    }
}
