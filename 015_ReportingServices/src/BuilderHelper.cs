/*
 * Appends text from index start to its end and returns the same builder.
 */
using System.Text;


internal static class BuilderHelper
{
    internal static System.Text.StringBuilder AppendFrom(System.Text.StringBuilder builder, string text, int start)
    {
        return builder.Append(text, start, text.Length - start);
    }
}
