/*
 * Decodes a Base64 string from the embedded string table into bytes. Both loaders read the same
 * string id, so each call returns a new array with identical content.
 */
using System;

#pragma warning disable 1591 // Disable missing XML comment warnings in code

internal sealed class ResourceLoader
{
    internal static byte[] LoadPrimaryBlob()
    {
        return Convert.FromBase64String(EmbeddedStringLoader.GetString(381637541));
    }

    internal static byte[] LoadSecondaryBlob()
    {
        return Convert.FromBase64String(EmbeddedStringLoader.GetString(381637541));
    }
}

#pragma warning restore 1591 // Restore missing XML comment warnings in code
