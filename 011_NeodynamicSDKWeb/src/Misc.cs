/*
 * Shared helpers: the '|' field separator for serialized settings, UTF-8 conversion used for
 * printer data, and FormatHexValues. FormatHexValues turns command text with embedded hex notation
 * into bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Neodynamic.SDK.Web
{

	class Misc
	{
        internal const char SER_SEP = '|';
        internal const char GLOBAL_SEP = ':';

        internal static byte[] GetBytes(string s)
        {
            return Encoding.UTF8.GetBytes(s);
        }

        internal static string GetString(byte[] buffer)
        {
            return Encoding.UTF8.GetString(buffer);
        }
         
        /// <summary>
        /// Scans left to right. "0x" or "&amp;H" followed by one or two hex digits becomes that
        /// byte, and any other character is encoded alone with enc. "A0x1BC" gives 'A', 0x1B, 'C';
        /// at most two digits are consumed, so the 'C' stays text. A prefix with no digit after it,
        /// or "0X" or "&amp;h", stays literal text.
        /// </summary>
        internal static byte[] FormatHexValues(string s, Encoding enc)
		{
            List<byte> buffer = new List<byte>();
 
			int len = s.Length;
			int i = 0;
			
			while(i < len)
			{	
				if ((s[i] == '0' || s[i] == '&')) // valid hex prefix: 0x || &H
				{
					if (i + 1 < len && ((s[i] == '0' && s[i + 1] == 'x') || (s[i] == '&' && s[i + 1] == 'H')))
					{
						if (i + 2 < len && ((s[i + 2] >= '0' && s[i + 2] <= '9') || (s[i + 2] >= 'a' && s[i + 2] <= 'f') || (s[i + 2] >= 'A' && s[i + 2] <= 'F')))
						{
							if (i + 3 < len && ((s[i + 3] >= '0' && s[i + 3] <= '9') || (s[i + 3] >= 'a' && s[i + 3] <= 'f') || (s[i + 3] >= 'A' && s[i + 3] <= 'F')))
							{
								try
								{
                                    // This path is reached only after both characters were checked
                                    // as hex digits.
                                    buffer.Add(ConvertByteFromHex(s.Substring(i + 2, 2)));
									i += 4;
								}
								catch 
								{
									throw new ArgumentException("Invalid hex notation in the specified printer commands at index: " + i.ToString());
								}
								continue;
							}

							try
							{
                                buffer.Add(ConvertByteFromHex(s.Substring(i + 2, 1)));
								i += 3;
							}
							catch
							{
								throw new ArgumentException("Invalid hex notation in the specified printer commands at index: " + i.ToString());
							}
							continue;
						}
					}
				}

				buffer.AddRange(enc.GetBytes(s.Substring(i, 1)));
				i++;
			}

			return buffer.ToArray();
		}

		internal static byte ConvertByteFromHex(string hex)
		{
			// Parses the text as base 16. Convert.ToByte throws on text that is not valid hex.
			return System.Convert.ToByte(hex, 16);
		}

	}

}
