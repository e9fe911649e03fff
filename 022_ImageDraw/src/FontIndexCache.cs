/*
 * Holds one static table from strings to integers; it stays null until something assigns it.
 */
using System.Collections.Generic;

internal sealed class FontIndexCache
{
    internal static Dictionary<string, int> Indexes;
}
