/*
 * Abstract contract for custom converters that name their supported types and map objects to and
 * from string-keyed dictionaries, with JsonParser access.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal abstract class ObjectConverter
{
	public abstract IEnumerable<Type> GetSupportedTypes();

	public abstract object Deserialize(IDictionary<string, object> dictionary, Type type, JsonParser parser);

	public abstract IDictionary<string, object> Serialize(object obj, JsonParser parser);
}
