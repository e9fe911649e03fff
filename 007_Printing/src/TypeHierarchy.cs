/*
 * Lazily yields a type, then each of its base types until BaseType is null.
 */
#nullable enable

using System;
using System.Collections.Generic;

internal sealed class TypeHierarchy
{
    private static IEnumerable<Type> GetBaseTypes(Type? type)
    {
        // A null argument yields an empty sequence.
        for (; type != null; type = type.BaseType)
        {
            yield return type;
        }
    }
}
