using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Static helper that yields reflection members lazily, so nothing is looked up until the caller
/// starts enumerating.
/// </summary>
internal static class MemberEnumeration {

    /// <summary>
    /// Enumerates the fields of a type first and then its properties
    /// </summary>
    /// <param name="type">the type whose members are enumerated</param>
    /// <param name="bindingFlags">the flags used to look up fields and properties</param>
    /// <returns></returns>
    internal static IEnumerable<MemberInfo> GetFieldsAndProperties(Type type, BindingFlags bindingFlags) {

        // Fields are yielded before properties; callers relying on this order get every field
        // ahead of any property.
        foreach(MemberInfo field in type.GetFields(bindingFlags))
            yield return field;

        // Auto-property backing fields also appear above when flags include NonPublic.
        foreach(MemberInfo property in type.GetProperties(bindingFlags))
            yield return property;

    }

}
