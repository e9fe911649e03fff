/*
 * Appends value's tail from startIndex to builder; startIndex equal to value.Length appends
 * nothing.
 */
#pragma warning disable
using System.Text;

internal static class StringBuilderHelper
{
    internal static StringBuilder AppendFromIndex(StringBuilder builder, string value, int startIndex)
    {
        return builder.Append(value, startIndex, value.Length - startIndex);
    }
}
#pragma warning restore
