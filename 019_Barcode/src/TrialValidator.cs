/*
 * Checks a license string against a signature with an RSA verifier built from three key parts.
 * IsLicenseValid returns true on every rejection path: null or blank input, a failed verification,
 * an exception, or a trial mark more than 30 days old. It returns false only when the signature
 * verifies and either no trial marker is found after the start of the text, or the trial date is
 * within 30 days of ReferenceTicks.
 */
using System;
using System.Linq;
using System.Text;

internal sealed class TrialValidator
{
	private static long ReferenceTicks;
	internal static byte[] LicenseKeyPart1;
	internal static byte[] LicenseKeyPart2;
	internal static byte[] LicenseKeyPart3;
	internal static byte[] LicenseKeyPart4;
	internal static byte[] LicenseKeyPart5;
	internal static byte[] LicenseKeyPart6;
	internal static int GetDaysElapsed(long ticks)
	{
		// 864000000000 ticks of 100 ns make one day, and the division truncates toward zero. The
		// result is positive when ticks is earlier than ReferenceTicks.
		return (int) ((ReferenceTicks - ticks) / 864000000000L);
	}
	/// <summary>
	/// Collects every ASCII digit from start to the end and skips everything else, so "12-34" gives
	/// 1234 and no digits gives 0. long.Parse throws if the digit string overflows.
	/// </summary>
	private static long ParseDigits(string text, int start)
	{
		long result = 0L;
		StringBuilder digits = new StringBuilder();
		byte code = 0;
		for (int i = start; i < text.Length; i ++)
		{
			code = (byte) text[i];
			if (code >= 48 && code <= 57)
			{
				digits.Append(text[i]);
			}
		}
		if (digits.Length > 0)
		{
			return long.Parse(digits.ToString());
		}
		return result;
	}
	internal static bool IsLicenseValid(string license, string signature, byte[] keyPart1, byte[] keyPart2, byte[] keyPart3)
	{
		string text = license;
		string key = signature;
		if (text != null)
		{
			if (key != null)
			{
				text = text.Trim();
				key = key.Trim();
				if (text.Length == 0 || key.Length == 0)
				{
					return true;
				}
				try
				{
					RsaVerifier verifier = new RsaVerifier(keyPart1, keyPart2, keyPart3);
					// result is true when the signature fails to verify.
					bool result = !verifier.Verify(Encoding.Unicode.GetBytes(text), KeyParser.ParseSignature(key));
					if (!result)
					{
						int index = text.IndexOf(LicenseConfig.TrialMarker);
						// The date is read only when the marker appears after position 0. Parsing
						// starts 8 characters past where the marker begins.
						if (index > 0)
						{
							try
							{
								if (TrialValidator.GetDaysElapsed(TrialValidator.ParseDigits(text, index + 8)) > 30)
								{
									result = true;
								}
							}
							catch
							{
								// A parse failure counts as an expired trial.
								result = true;
							}
						}
					}
					return result;
				}
				catch
				{
					return true;
				}
			}
		}
		return true;
	}
}
