/*
 * Returns a type's fields and then its properties as one lazily built sequence of MemberInfo
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq.Expressions;

internal static class MemberReflection
{
    public static IEnumerable<MemberInfo> GetDynamicMemberNames(this Type type, BindingFlags flags)
    {
        foreach(var member in type.GetFields(flags))
        {
            yield return member;
        }

        // Properties come after every field, using the same binding flags.
        foreach (var member in type.GetProperties(flags))
        {
            yield return member;
        }
    }
}
