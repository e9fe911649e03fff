/*
 * Lazily yields a type's fields, then its properties, both filtered by the same binding flags, as
 * one MemberInfo sequence.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

internal static class MemberEnumeration
{
    internal static IEnumerable<MemberInfo> GetFieldsAndProperties(Type type, BindingFlags bindingFlags)
    {
        // Reflection runs only once enumeration starts, not when this method is called.
        foreach (FieldInfo field in type.GetFields(bindingFlags))
        {
            yield return field;
        }

        foreach (PropertyInfo property in type.GetProperties(bindingFlags))
        {
            yield return property;
        }
    }
}
