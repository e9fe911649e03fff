using System;
using System.IO;
using System.Text;

/// <summary>
/// Represents an internal object serializer
/// </summary>
internal static class ObjectSerializer
{
    /// <summary>
    /// Serializes an object into a StringBuilder.
    /// </summary>
    /// <param name="obj">Object to serialize</param>
    /// <param name="parser">The parser settings used to serialize the object</param>
    /// <param name="builder">The StringBuilder that receives the output</param>
    public static void Serialize(object obj, JsonParser parser, StringBuilder builder)
    {
        // A fresh writer per call keeps no state shared between calls.
        ObjectWriter ws = new ObjectWriter(parser);
        ws.Write(obj, builder);
    }

    /// <summary>
    /// Serializes an object to a TextWriter.
    /// </summary>
    /// <param name="obj">Object to serialize</param>
    /// <param name="parser">The parser settings used to serialize the object</param>
    /// <param name="writer">The TextWriter that receives the output</param>
    public static void Serialize(object obj, JsonParser parser, TextWriter writer)
    {
        ObjectWriter ws = new ObjectWriter(parser);
        ws.Write(obj, writer);
    }

    /// <summary>
    /// Deserializes a text string to an object.
    /// </summary>
    /// <param name="s">the string that holds the serialized object.</param>
    /// <param name="parser">The parser settings used to deserialize the object</param>
    /// <returns></returns>
    public static object Deserialize(string s, JsonParser parser)
    {
        // The check comes before the reader is built, so a null parser fails with a clear argument
        // error rather than later inside the reader.
        if (parser == null)
            throw new ArgumentNullException(ResourceStringCache.LookupString(-450605792));

        // The string overload only wraps the text and hands it to the TextReader overload; the
        // reader is not disposed here.
        StringReader theReader = new StringReader(s);
        return Deserialize(theReader, parser);
    }

    /// <summary>
    /// Deserializes text to an object.
    /// </summary>
    /// <param name="reader">the text reader that holds the serialized object.</param>
    /// <param name="parser">The parser settings used to deserialize the object</param>
    /// <returns></returns>
    public static object Deserialize(TextReader reader, JsonParser parser)
    {
        if (parser == null)
            throw new ArgumentNullException(ResourceStringCache.LookupString(-450605605));

        // Each call creates its own reader from the given parser settings.
        ObjectReader rs = new ObjectReader(parser);
        return rs.Read(reader);
    }

}
