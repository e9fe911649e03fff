using System.IO;
using System.Text;
using System.Web.Script.Serialization;

/// <summary>
/// JSON settings object handed to ObjectSerializer, ObjectReader and ObjectWriter; the reading and
/// writing are done by the framework's JavaScriptSerializer (System.Web.Extensions).
/// </summary>
internal class JsonParser
{
    internal readonly JavaScriptSerializer Serializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };

    /// <summary>
    /// Parses JSON text into Dictionary&lt;string, object&gt; (objects), object[] (arrays) and
    /// primitives.
    /// </summary>
    public object Deserialize(string input)
    {
        return ObjectSerializer.Deserialize(input, this);
    }
}

internal sealed class ObjectReader
{
    private readonly JsonParser parser;

    public ObjectReader(JsonParser parser)
    {
        this.parser = parser;
    }

    public object Read(TextReader reader)
    {
        return parser.Serializer.DeserializeObject(reader.ReadToEnd());
    }
}

internal sealed class ObjectWriter
{
    private readonly JsonParser parser;

    public ObjectWriter(JsonParser parser)
    {
        this.parser = parser;
    }

    public void Write(object obj, StringBuilder builder)
    {
        parser.Serializer.Serialize(obj, builder);
    }

    public void Write(object obj, TextWriter writer)
    {
        writer.Write(parser.Serializer.Serialize(obj));
    }
}
