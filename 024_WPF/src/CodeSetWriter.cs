using System.Text;

/// <summary>
/// Appends a field to the data being built, from the given position on: the characters before it
/// are the field's marker or count, which the callers have already handled.
/// </summary>
internal static class CodeSetWriter
{
    internal static void AppendEncoded(StringBuilder builder, string value, int start)
    {
        builder.Append(value, start, value.Length - start);
    }
}
