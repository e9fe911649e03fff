/*
 * Appends the tail of value, from startIndex to its end, to builder and returns that same builder.
 */
#pragma warning disable
using System.Text;

// Ported from part 007.
internal static class SubstringAppender
{
    internal static StringBuilder AppendSubstring(StringBuilder builder, string value, int startIndex)
    {
        return builder.Append(value, startIndex, value.Length - startIndex);
    }
}
#pragma warning restore
