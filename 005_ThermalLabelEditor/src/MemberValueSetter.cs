/*
 * Reflection helpers for a serializer. They decide whether a type can be instantiated, test
 * assignability and interface implementation, find the element type of arrays and lists and the
 * value type of dictionaries, and read or write fields and properties through a MemberInfo. Most
 * checks walk interfaces or base types recursively and compare open generic definitions. The only
 * shared state is one static open-generic type. TypeNameResolver is the abstract hook for turning
 * type names into Types and back. Invalid input raises exceptions whose messages come from
 * ResourceStringCache.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Abstract two-way mapping between a type name string and a Type; subclasses supply both
/// directions.
/// </summary>
internal abstract class TypeNameResolver
{
    public abstract Type ResolveType(string typeName);
    public abstract string GetTypeName(Type type);
}

internal static class ReflectionUtils
{
	/// <summary>
	/// Open IDictionary&lt;,&gt; definition, compared against generic type definitions when
	/// searching for a dictionary interface.
	/// </summary>
	private static readonly Type GenericDictionaryType = typeof(IDictionary<,>);

	/// <summary>
	/// Returns true only for non-abstract, non-interface, non-array types that have a public
	/// parameterless instance constructor; a null type throws.
	/// </summary>
	public static bool CanCreateInstance(Type type)
	{
		if (type == null)
		{
			throw new ArgumentNullException(ResourceStringCache.LookupString(-450606192));
		}
		if (type.IsAbstract || type.IsInterface || type.IsArray)
		{
			return false;
		}
		if (!HasParameterlessConstructor(type))
        {
			return false;
        }

        return true;
	}

	public static bool HasParameterlessConstructor(Type type)
	{
		if (type == null)
		{
			throw new ArgumentNullException(ResourceStringCache.LookupString(-450606197));
		}
		// The Instance | Public flags leave out static and non-public constructors, so a type with
		// only a private default constructor reports false.
		return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null) != null;
	}

	public static bool CanAssignTo(Type targetType, Type sourceType)
	{
		if (targetType == null)
		{
			throw new ArgumentNullException(ResourceStringCache.LookupString(-450606146));
		}
		if (targetType.IsAssignableFrom(sourceType))
		{
			return true;
		}
		// Falls back to closing an open source definition with the target's arguments, so target
		// IList<int> with source List<> tests List<int> and returns true.
		return targetType.IsGenericType && sourceType.IsGenericTypeDefinition && targetType.IsAssignableFrom(sourceType.MakeGenericType(targetType.GetGenericArguments()));
	}

	/// <summary>
	/// Checks the type itself, then each interface, then its generic definition, then its base
	/// type; recursion ends when BaseType is null, giving false. Example: List&lt;int&gt; against
	/// IEnumerable&lt;&gt; reaches IEnumerable&lt;int&gt;, whose definition equals
	/// IEnumerable&lt;&gt;, so it returns true.
	/// </summary>
	public static bool ImplementsType(Type type, Type otherType)
	{
		if (type == null || otherType == null)
		{
			return false;
		}
		if (type == otherType)
		{
			return true;
		}
		if (otherType.IsInterface)
		{
			foreach (Type interfaceType in type.GetInterfaces())
			{
				if (ImplementsType(interfaceType, otherType))
				{
					return true;
				}
			}
		}
		if (type.IsGenericType && !type.IsGenericTypeDefinition && ImplementsType(type.GetGenericTypeDefinition(), otherType))
		{
			return true;
		}
		return ImplementsType(type.BaseType, otherType);
	}

	public static Type GetCollectionItemType(Type type)
	{
		if (type == null)
		{
			throw new ArgumentNullException(ResourceStringCache.LookupString(-450606159));
		}
		if (type.IsArray)
		{
			return type.GetElementType();
		}
		// Handles arrays and generic types whose definition passes the List<> assignability check,
		// returning the first type argument; any other type throws.
		if (type.IsGenericType && typeof(List<>).IsAssignableFrom(type.GetGenericTypeDefinition()))
        {
			return type.GetGenericArguments()[0];
        }
        throw new Exception(ResourceStringCache.LookupString(-450606172));
	}

	public static Type GetDictionaryValueType(Type type)
	{
		if (type == null)
		{
			throw new ArgumentNullException(ResourceStringCache.LookupString(-450608037));
		}
		// Example: Dictionary<string, int> yields IDictionary<string, int>, so the value type
		// returned is int.
		Type dictionaryType = FindGenericDictionaryInterface(type);
		if (dictionaryType != null)
        {
			return dictionaryType.GetGenericArguments()[1];
        }
        // A dictionary with no generic IDictionary interface, such as Hashtable, returns null,
        // meaning the value type is unknown; non-dictionaries throw.
        if (typeof(System.Collections.IDictionary).IsAssignableFrom(type))
        {
			return null;
        }
        throw new Exception(ResourceStringCache.LookupString(-450606172));
	}

	/// <summary>
	/// Returns the constructed IDictionary&lt;K, V&gt; found on the type or any inherited
	/// interface, depth first, or null. The type must not be null.
	/// </summary>
	public static Type FindGenericDictionaryInterface(Type type)
	{
		if (type.IsGenericType && GenericDictionaryType.IsAssignableFrom(type.GetGenericTypeDefinition()))
        {
			return type;
        }
        Type[] interfaces = type.GetInterfaces();
		if (interfaces != null)
		{
			for (int i = 0; i < interfaces.Length; i++)
			{
				Type dictionaryType = FindGenericDictionaryInterface(interfaces[i]);
				if (dictionaryType != null)
				{
					return dictionaryType;
				}
			}
		}
		return null;
	}

	public static Type GetMemberType(MemberInfo member)
	{
		// Supports events, fields and properties only; any other member kind throws
		// ArgumentException.
		switch (member.MemberType)
		{
		case MemberTypes.Event:
            return ((EventInfo)member).EventHandlerType;
        case MemberTypes.Field:
            return ((FieldInfo)member).FieldType;
        case MemberTypes.Property:
            return ((PropertyInfo)member).PropertyType;
        }
        throw new ArgumentException(ResourceStringCache.LookupString(-450608050), ResourceStringCache.LookupString(-450608124));
	}

	public static bool IsIndexedProperty(MemberInfo member)
	{
		if (member == null)
		{
			throw new ArgumentNullException(ResourceStringCache.LookupString(-450608065));
		}
		PropertyInfo propertyInfo = member as PropertyInfo;
		if (propertyInfo != null)
		{
			return IsIndexedProperty(propertyInfo);
		}
		return false;
	}

	public static bool IsIndexedProperty(PropertyInfo property)
	{
		if (property == null)
		{
			throw new ArgumentNullException(ResourceStringCache.LookupString(-450608078));
		}
		// A property is indexed when its getter takes parameters, as with a C# indexer.
		return property.GetIndexParameters().Length != 0;
	}

	public static object GetMemberValue(MemberInfo member, object target)
	{
		switch (member.MemberType)
		{
		case MemberTypes.Field:
			return ((FieldInfo)member).GetValue(target);
		case MemberTypes.Property:
			// Reading an indexed property with no index arguments raises
			// TargetParameterCountException, which is rethrown as ArgumentException with the
			// original as inner exception.
			try
			{
				return ((PropertyInfo)member).GetValue(target, null);
			}
			catch (TargetParameterCountException inner)
			{
				throw new ArgumentException(ResourceStringCache.LookupString(-450608091), ResourceStringCache.LookupString(-450607933), inner);
			}
		default:
            throw new ArgumentException(ResourceStringCache.LookupString(-450607882), ResourceStringCache.LookupString(-450607944));
		}
	}

	public static void SetMemberValue(MemberInfo member, object target, object value)
	{
		switch (member.MemberType)
		{
		case MemberTypes.Field:
			((FieldInfo)member).SetValue(target, value);
			break;
		case MemberTypes.Property:
			((PropertyInfo)member).SetValue(target, value, null);
			break;
		default:
			throw new ArgumentException(ResourceStringCache.LookupString(-450607949), ResourceStringCache.LookupString(-450607754));
		}
	}

	public static bool CanReadMember(MemberInfo member)
	{
		switch (member.MemberType)
		{
		// Fields count as readable and writable regardless of modifiers; properties defer to their
		// accessors.
		case MemberTypes.Field:
			return true;
		case MemberTypes.Property:
			return ((PropertyInfo)member).CanRead;
		default:
			return false;
		}
	}

	public static bool CanWriteMember(MemberInfo member)
	{
		switch (member.MemberType)
		{
		case MemberTypes.Field:
			return true;
		case MemberTypes.Property:
			return ((PropertyInfo)member).CanWrite;
		default:
			return false;
		}
	}

	/// <summary>
	/// Lazy iterator that yields every field before any property. The reflection calls run only
	/// when enumeration starts, so a bad type fails then, not at the call.
	/// </summary>
	public static IEnumerable<MemberInfo> GetFieldsAndProperties(Type type, BindingFlags bindingFlags)
	{
		MemberInfo[] members = type.GetFields(bindingFlags);
		for (int i = 0; i < members.Length; i++)
		{
			yield return members[i];
		}
		members = type.GetProperties(bindingFlags);
		for (int i = 0; i < members.Length; i++)
		{
			yield return members[i];
		}
	}
}
