using System;

/// <summary>
/// Data that does not have the expected form (a record, a chunk or an image row).
/// </summary>
internal sealed class DataException : Exception
{
    internal DataException(string message) : base(message) { }
    internal DataException(Exception inner) : base(inner.Message, inner) { }
}

/// <summary>
/// A stored checksum that does not match the data.
/// </summary>
internal sealed class ChecksumException : Exception
{
    internal ChecksumException(string message) : base(message) { }
}

/// <summary>
/// A setting that the encoder cannot work with.
/// </summary>
internal sealed class ConfigurationException : Exception
{
    internal ConfigurationException(string message) : base(message) { }
}

/// <summary>
/// A chunk whose header or length is wrong.
/// </summary>
internal sealed class ChunkFormatException : Exception
{
    internal ChunkFormatException(string message) : base(message) { }
}
