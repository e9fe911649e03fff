using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Creates instances of type T. This class is useful for implementing custom Json converters.
    /// </summary>
    /// <typeparam name="T">The type of object to create.</typeparam>
    public abstract class JsonCreationConverter<T> : JsonConverter
    {
        /// <summary>
        /// Creates an instance of type T.
        /// </summary>
        /// <param name="objectType">The type of object being created.</param>
        /// <param name="jObject">Contents of JSON object that will be deserialized.</param>
        /// <returns></returns>
        protected abstract T Create(Type objectType, JObject jObject);


        /// <summary>
        /// Returns true whether the converter can convert the specified type.
        /// </summary>
        /// <param name="objectType"></param>
        /// <returns></returns>
        public override bool CanConvert(Type objectType)
        {
            // Only an exact type match converts, so types derived from T are not picked up.
            return (typeof(T) == objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            try
            {
                // The whole object is loaded first so Create can inspect its contents and choose
                // the instance before any property is set.
                var jObject = JObject.Load(reader);
                var target = Create(objectType, jObject);
                // Populate fills the instance that Create returned, so Create must not return
                // null.
                serializer.Populate(jObject.CreateReader(), target);
                return target;
            }
            catch (JsonReaderException)
            {
                // Malformed JSON yields null instead of an exception.
                return null;
            }
        }

        /// <summary>
        /// Writing is never handled here, so the serializer writes values its own way and WriteJson
        /// is not reached through it.
        /// </summary>
        public override bool CanWrite
        {
            get
            {
                return false;
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
