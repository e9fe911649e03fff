/*
 * Converts file bytes to hexadecimal text and loads custom font data given either as a file path
 * or as Base64 content. LoadHexFromFile reads the bytes and passes them to ToHexString. The two
 * font loaders try the value as a path first and fall back to Base64 decoding.
 */
using System;
using System.Runtime.CompilerServices;
internal sealed class FontFileLoader
{
	public static string LoadHexFromFile(string filePath, out int length)
	{
		if (!global::System.IO.File.Exists(filePath))
		{
			length = 0;
			return null;
		}
		byte[] bytes = ByteReader.ReadFileBytes(filePath);
		return ToHexString(bytes, out length);
	}

	public static string ToHexString(byte[] bytes, out int length)
	{
		if (bytes != null && bytes.Length != 0)
		{
			string hexDigits = ResourceStrings2.GetString(1460792238);
			try
			{
				length = bytes.Length;
				global::System.Text.StringBuilder builder = new global::System.Text.StringBuilder();
				// Each byte becomes two characters: the high nibble, then the low nibble, indexes
				// the digit string. Byte 0x3C looks up positions 3 and 12, and the output is twice
				// the byte count long.
				for (int i = 0; i < length; i++)
				{
					byte value = bytes[i];
					builder.Append(hexDigits[value >> 4]);
					builder.Append(hexDigits[value & 0xF]);
				}
				return builder.ToString();
			}
			catch
			{
			}
		}
		// Null or empty input, or any exception in the loop, ends here with null and length 0.
		length = 0;
		return null;
	}

	internal static global::System.IO.Stream LoadFontStream(global::Neodynamic.SDK.Printing.Font font)
	{
		if (!string.IsNullOrWhiteSpace(font.CustomFontFile))
		{
			try
			{
				// A value naming an existing file is opened; any other value is decoded whole as
				// Base64. The caller must dispose the returned stream. Failures, including bad
				// Base64, are rethrown as a plain Exception whose message is a localized prefix
				// plus the original message.
				if (global::System.IO.File.Exists(font.CustomFontFile))
				{
					return global::System.IO.File.OpenRead(font.CustomFontFile);
				}
				return new global::System.IO.MemoryStream(global::System.Convert.FromBase64String(font.CustomFontFile));
			}
			catch (global::System.Exception ex)
			{
				throw new global::System.Exception(global::Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1461130282)) + ex.Message);
			}
		}
		return null;
	}

	internal static byte[] LoadFontBytes(global::Neodynamic.SDK.Printing.Font font)
	{
		// Same path-or-Base64 rule as LoadFontStream, but returns the whole content as bytes, or
		// null when CustomFontFile is blank.
		if (!string.IsNullOrWhiteSpace(font.CustomFontFile))
		{
			try
			{
				if (global::System.IO.File.Exists(font.CustomFontFile))
				{
					return global::System.IO.File.ReadAllBytes(font.CustomFontFile);
				}
				return global::System.Convert.FromBase64String(font.CustomFontFile);
			}
			catch (global::System.Exception ex)
			{
				throw new global::System.Exception(global::Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1461130282)) + ex.Message);
			}
		}
		return null;
	}
}
