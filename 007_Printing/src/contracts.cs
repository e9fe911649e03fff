/*
 * Contracts for value holders, string mapping, XML persistence, JSON object conversion and name
 * and type-name resolution, plus a date-parts struct. IItemSource<T> returns an IValueHolder<T>,
 * which adds a typed GetValue and Reinitialize to the untyped IResettableValue, so one holder
 * serves both typed callers and object callers.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal interface IValueSource
{
    IResettableValue GetHolder();
}

internal interface IItemSource<T> : IValueSource
{
    IValueHolder<T> GetEnumerator();
}

internal interface IStringMapper
{
    string Transform(string value, string from, string to);
}

internal interface IResettableValue
{
    bool HasValue();

    object GetValue();

    void Reset();
}

internal interface IReinitializable
{
    void Reinitialize();
}

internal interface IValueHolder<T> : IResettableValue, IReinitializable
{
    /// <summary>
    /// new hides the object-returning GetValue, so an implementation provides both; a caller that
    /// goes through IResettableValue receives a value-type T boxed.
    /// </summary>
    new T GetValue();
}

internal interface IXmlPersistable
{
    void WriteToXml(XmlWriter writer);

    void ReadFromXml(XmlReader reader);
}

internal abstract class ObjectConverterBase
{
    public abstract IEnumerable<Type> GetKnownTypes();

    public abstract object Deserialize(IDictionary<string, object> values, Type type, JsonParser parser);

    public abstract IDictionary<string, object> Serialize(object value, JsonParser parser);
}

internal interface INameResolver
{
    IStringMapper GetFormatter();

    string GetDisplayName();

    string Format(string value);
}

internal abstract class TypeNameResolver
{
    public abstract Type ParseType(string typeName);

    public abstract string GetTypeName(Type type);
}

internal struct DateParts
{
    public int Year;

    public int Month;

    public int Day;

    public char Separator;
}
