/*
 * Reflection helpers that decide whether a type can be created, what item or value type a
 * collection holds, and that read and write fields and properties through MemberInfo.
 * GetDictionaryValueType relies on FindGenericDictionaryInterface, which checks the type itself
 * and then recurses into its interfaces for IDictionary<,>. The member helpers switch on
 * MemberInfo.MemberType and handle only fields and properties (plus events in GetMemberValueType);
 * any other kind ends in an exception or false. EnumerateMembers yields exactly the two kinds that
 * GetMemberValue and SetMemberValue accept.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

internal static class TypeHelper
{
    /// <summary>
    /// Open generic definition that FindGenericDictionaryInterface compares each candidate's
    /// definition against.
    /// </summary>
    static readonly Type genericDictionaryType = typeof(IDictionary<,>);

    /// <summary>
    /// Static classes are abstract and sealed, so they also return false; a struct without a
    /// declared parameterless constructor gets null from GetConstructor and returns false too.
    /// </summary>
    public static bool IsInstantiable(Type type)
    {
        if (type == null)
            throw new ArgumentNullException("type"); // Type must be resolved before call

        // An array needs a length to be created, so no parameterless construction applies to it.
        if (type.IsAbstract || type.IsInterface || type.IsArray)
            return false;

        if (!HasParameterlessConstructor(type))
            return false;

        return true;
    }

    /// <summary>
    /// Only a public instance constructor taking no parameters counts.
    /// </summary>
    public static bool HasParameterlessConstructor(Type type)
    {
        if (type == null)
            throw new ArgumentNullException("type"); // Type must be resolved before call

        return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public, null,
            Type.EmptyTypes, null) != null;
    }

    /// <summary>
    /// First asks whether a baseOrInterface value fits in type. Failing that, when type is
    /// constructed and baseOrInterface is an open definition, it closes the definition with type's
    /// own arguments and asks again. Example: IEnumerable&lt;int&gt; with List&lt;&gt; gives
    /// List&lt;int&gt;, which IEnumerable&lt;int&gt; accepts, so the result is true. The argument
    /// counts must match, or MakeGenericType throws ArgumentException.
    /// </summary>
    public static bool IsCompatibleWithGenericDefinition(Type type, Type baseOrInterface)
    {
        if (type == null)
            throw new ArgumentNullException("type"); // Type must be resolved before call

        if (type.IsAssignableFrom(baseOrInterface))
            return true;
        if (type.IsGenericType
            && baseOrInterface.IsGenericTypeDefinition
            && type.IsAssignableFrom(baseOrInterface.MakeGenericType(type.GetGenericArguments())))
            return true;
        return false;
    }

    /// <summary>
    /// Searches upward in this order: equality, then each implemented interface when the target is
    /// an interface, then the open definition of a constructed generic, then the base class.
    /// Example: List&lt;int&gt; against IEnumerable&lt;&gt; reaches IEnumerable&lt;int&gt;, whose
    /// definition equals IEnumerable&lt;&gt;, so the result is true.
    /// </summary>
    public static bool InheritsFrom(Type type, Type baseOrInterface)
    {
        if (type == null || baseOrInterface == null)
            return false;

        if (type == baseOrInterface)
            return true;

        if (baseOrInterface.IsInterface)
        {
            foreach (var i in type.GetInterfaces())
            {
                if (InheritsFrom(i, baseOrInterface))
                    return true;
            }
        }

        // Comparing the open definition lets List<int> match a target of List<>.
        if (type.IsGenericType && !type.IsGenericTypeDefinition)
        {
            if (InheritsFrom(type.GetGenericTypeDefinition(), baseOrInterface))
                return true;
        }

        // Interfaces and object have a null BaseType, so the null check at the top ends the
        // recursion with false.
        return InheritsFrom(type.BaseType, baseOrInterface);
    }

    /// <summary>
    /// For a generic type it accepts only a type whose definition passes the List&lt;&gt; check;
    /// IList&lt;T&gt;, collection classes and non-generic ArrayList all fall through to the
    /// exception.
    /// </summary>
    public static Type GetItemType(Type type)
    {
        if (type == null)
            throw new ArgumentNullException("type"); // Type must be resolved before call

        // Use array element type
        if (type.IsArray)
            return type.GetElementType();
        // If it's generic, always return the first generic argument (only support single argument)
        if (type.IsGenericType && typeof(List<>).IsAssignableFrom(type.GetGenericTypeDefinition()))
            return type.GetGenericArguments()[0];

        throw new Exception("not a IList");
    }

    /// <summary>
    /// Returns TValue of the first generic dictionary interface found; for example,
    /// Dictionary&lt;string,int&gt; yields int. A non-generic IDictionary such as Hashtable yields
    /// null, which callers must handle, and any other type throws.
    /// </summary>
    public static Type GetDictionaryValueType(Type type)
    {
        if (type == null)
            throw new ArgumentNullException("type"); // Type must be resolved before call

        var kvtypes = FindGenericDictionaryInterface(type);
        if (kvtypes != null)
        {
            // Return value of KeyValuePair
            return kvtypes.GetGenericArguments()[1];
        }

        if (typeof(IDictionary).IsAssignableFrom(type))
        {
            // Can't get type just from IDictionary; it knows nothing of contained type
            //  if the actual objects don't exist yet, i.e. when deserializing
            return null;
        }

        throw new Exception("type is not an IDictionary");
    }

    /// <summary>
    /// Requires a non-null type; GetDictionaryValueType checks for null before calling. If a type
    /// implements IDictionary&lt;,&gt; with more than one argument pair, the first match in
    /// GetInterfaces order wins, and that order is not guaranteed.
    /// </summary>
    public static Type FindGenericDictionaryInterface(Type type)
    {
        if (type.IsGenericType && genericDictionaryType.IsAssignableFrom(type.GetGenericTypeDefinition()))
            return type;

        var interfaces = type.GetInterfaces();
        if (interfaces != null)
        {
            for (var i = 0; i < interfaces.Length; i++)
            {
                var found = FindGenericDictionaryInterface(interfaces[i]);
                if (found != null)
                    return found;
            }
        }

        return null;
    }

    /// <summary>
    /// An event reports its delegate type; a method, constructor or nested type throws
    /// ArgumentException.
    /// </summary>
    public static Type GetMemberValueType(MemberInfo aMemberInfo)
    {
        switch (aMemberInfo.MemberType)
        {
            case MemberTypes.Field:
                return ((FieldInfo)aMemberInfo).FieldType;
            case MemberTypes.Property:
                return ((PropertyInfo)aMemberInfo).PropertyType;
            case MemberTypes.Event:
                return ((EventInfo)aMemberInfo).EventHandlerType;
        }
        throw new ArgumentException("MemberInfo must be if type FieldInfo, PropertyInfo or EventInfo", "member");
    }

    /// <summary>
    /// Fields and other non-property members are never indexed, so they give false.
    /// </summary>
    public static bool IsIndexedProperty(MemberInfo aMemberInfo)
    {
        if (aMemberInfo == null) throw new ArgumentNullException("memberInfo");
        var propInfo = aMemberInfo as PropertyInfo;
        if (propInfo != null)
            return IsIndexedProperty(propInfo);
        return false;
    }

    public static bool IsIndexedProperty(PropertyInfo propertyInfo)
    {
        if (propertyInfo == null) throw new ArgumentNullException("propertyInfo");
        // An indexer such as this[int] has one index parameter, so it counts as indexed.
        return propertyInfo.GetIndexParameters().Length > 0;
    }

    /// <summary>
    /// obj is the instance, or null for a static member. Calling GetValue on an indexed property
    /// without index arguments throws TargetParameterCountException, which is rethrown as
    /// ArgumentException with the original as its inner exception. Events are not accepted here,
    /// although GetMemberValueType handles them.
    /// </summary>
    public static object GetMemberValue(MemberInfo aMemberInfo, object obj)
    {
        switch (aMemberInfo.MemberType)
        {
            case MemberTypes.Field:
                return ((FieldInfo)aMemberInfo).GetValue(obj);
            case MemberTypes.Property:
                try { return ((PropertyInfo)aMemberInfo).GetValue(obj, null); }
                catch (TargetParameterCountException tpce) { throw new ArgumentException("MemberInfo has index parameters", "member", tpce); }
        }
        throw new ArgumentException("MemberInfo is not if type FieldInfo or PropertyInfo", "aMemberInfo");
    }

    /// <summary>
    /// Reflection throws when aValue does not fit the member's type or when the property has no
    /// setter; checking IsWritable first avoids the second case.
    /// </summary>
    public static void SetMemberValue(MemberInfo aMemberInfo, object aObject, object aValue)
    {
        switch (aMemberInfo.MemberType)
        {
            case MemberTypes.Field:
                ((FieldInfo)aMemberInfo).SetValue(aObject, aValue); return;
            case MemberTypes.Property:
                ((PropertyInfo)aMemberInfo).SetValue(aObject, aValue, null); return;
        }
        throw new ArgumentException("MemberInfo is not if type FieldInfo or PropertyInfo", "aMemberInfo");
    }

    /// <summary>
    /// A field always counts as readable; a property defers to CanRead, and every other member kind
    /// gives false.
    /// </summary>
    public static bool IsReadable(MemberInfo aMemberInfo)
    {
        switch (aMemberInfo.MemberType)
        {
            case MemberTypes.Field:
                return true;
            case MemberTypes.Property:
                return ((PropertyInfo)aMemberInfo).CanRead;
        }
        return false;
    }

    /// <summary>
    /// A field returns true without checking IsInitOnly or IsLiteral; a property defers to
    /// CanWrite.
    /// </summary>
    public static bool IsWritable(MemberInfo aMemberInfo)
    {
        switch (aMemberInfo.MemberType)
        {
            case MemberTypes.Field:
                return true;
            case MemberTypes.Property:
                return ((PropertyInfo)aMemberInfo).CanWrite;
        }
        return false;
    }

    /// <summary>
    /// Lazy iterator: a null aType throws only when enumeration starts. Fields come before
    /// properties, both are filtered by the same aFlags, and methods and events are never yielded.
    /// </summary>
    public static IEnumerable<MemberInfo> EnumerateMembers(Type aType, BindingFlags aFlags)
    {
        foreach (var info in aType.GetFields(aFlags))
            yield return info;
        foreach (var info in aType.GetProperties(aFlags))
            yield return info;
    }
}
