/*
 * Checks a text against a key with SignatureVerifier and returns true when the check does not
 * pass. That happens on null or blank input, an unverified signature, or any exception. It also
 * happens when the text is verified but the digits after the header mark a tick value more than 30
 * days before the class was first used.
 */
using System;
using System.Text;

internal sealed class LicenseChecker
{
	/// <summary>
	/// Set once at type initialization and used as "now" in every day count.
	/// </summary>
	private static long startTicks = DateTime.Now.Ticks;
	internal static byte[] FirstTable = new byte[8];
	internal static byte[] SecondTable = new byte[4];
	internal static byte[] ThirdTable = new byte[16];
	internal static byte[] FourthTable = new byte[16];
	internal static byte[] FifthTable = new byte[10];
	internal static byte[] SixthTable = new byte[3];

	internal static int DaysSinceReference(long val)
	{
		// Number of DateTime ticks in one day.
		const long day = 864000000000;
		long dt = startTicks - val;
		int d = (int)(dt / day);

		return d;
	}

	/// <summary>
	/// Concatenates every decimal digit from index n to the end, skipping other characters, so
	/// "a1-2b3" from 0 gives 123; no digits gives 0.
	/// </summary>
	private static long ExtractDigits(String str, int n)
	{
		long l = 0;
		StringBuilder ss = new StringBuilder();
		byte b = 0;
		int i = n;
		for (; i < str.Length; i++)
		{
			b = (byte)str[i];
			if ((b >= 48 && b <= 57))
			{
				ss.Append(str[i]);
			}
		}
		if (ss.Length > 0)
		{
			return long.Parse(ss.ToString());
		}

		return l;
	}

	internal static bool VerifyCode(string p, string pKey, byte[] pData, byte[] pSalt, byte[] pSalt2)
	{
		if (p != null && pKey != null)
		{
			p = p.Trim();
			pKey = pKey.Trim();

			if (p.Length == 0 || pKey.Length == 0)
			{
				return true;
			}

			try
			{
				SignatureVerifier verifier = new SignatureVerifier(pData, pSalt, pSalt2);
				// b is true when the signature does not verify.
				bool b = !(verifier.VerifySignature(Encoding.Unicode.GetBytes(p), FiveBitTextCodec.Decode(pKey)));

				if (!b)
				{
					int n = p.IndexOf(LookupTables.HeaderText);

					// The date is checked only when the header occurs after the first character.
					if (n > 0)
					{
						long d = 0;
						try
						{
							// Digits 8 characters past the header are read as a tick value; a
							// parse failure also counts as failing.
							d = ExtractDigits(p, n + 8);
							if (DaysSinceReference(d) > 30)
							{
								b = true;
							}
						}
						catch
						{
							b = true;
						}
					}
				}

				return b;

			}
			catch
			{
				return true;
			}
		}

		return true;
	}
}
