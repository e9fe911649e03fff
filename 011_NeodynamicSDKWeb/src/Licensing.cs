/*
 * Builds the license trailer appended after the job data, made of an owner part, '|' and a key
 * part. A set owner is written as "asp>" followed by the Base64 of its ASCII bytes, and a set key
 * as ASCII. An empty owner or key is written as a token from GenerateToken.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Neodynamic.SDK.Web
{
	
	class Licensing
	{

		internal static byte[] GetLicenseInfo()
		{
            string owner = WebClientPrint.LicenseOwner;
			string key = WebClientPrint.LicenseKey;

            List<byte> buffer = new List<byte>();

			if (string.IsNullOrEmpty(owner))
				buffer.AddRange(GenerateToken());
			else
			{
				buffer.AddRange(Encoding.ASCII.GetBytes("asp>"));
                buffer.AddRange(Encoding.ASCII.GetBytes(Convert.ToBase64String(Encoding.ASCII.GetBytes(owner))));
			}

			buffer.Add((byte)'|');

			if (string.IsNullOrEmpty(key))
				buffer.AddRange(GenerateToken());
			else
				buffer.AddRange(Encoding.ASCII.GetBytes(key));

            return buffer.ToArray();
		}

		internal static byte[] GenerateToken()
		{
            // Takes the first 8 hex characters of a new Guid with its dashes removed, so every
            // call gives different text.
            return Encoding.ASCII.GetBytes(Guid.NewGuid().ToString().Replace("-", "").Substring(0, 8));
		}

	}


}
