using System;

/// <summary>
/// The licence key check that BarcodeGenerator.CheckLicenseState runs (ported from part 007's
/// SymbolShapeBuilder.VerifyKey). The verification keys are not in the sources and stay empty,
/// so every key fails and the trial notice applies.
/// </summary>
internal static class LicenseKeyStore
{
	internal static readonly byte[] StandardKey1 = new byte[0];
	internal static readonly byte[] StandardKey2 = new byte[0];
	internal static readonly byte[] StandardKey3 = new byte[0];
	internal static readonly byte[] ExtendedKey1 = new byte[0];
	internal static readonly byte[] ExtendedKey2 = new byte[0];
	internal static readonly byte[] ExtendedKey3 = new byte[0];

	/// <summary>
	/// Returns true when the key does not verify (blank owner or key, a signature mismatch or any
	/// failure), which is when CheckLicenseState applies the trial notice; false only when the
	/// owner's signature checks out.
	/// </summary>
	internal static bool Verify(string owner, string key, byte[] modulus, byte[] generator, byte[] publicKey)
	{
		if (owner == null || key == null)
			return true;
		owner = owner.Trim();
		key = key.Trim();
		if (owner.Length == 0 || key.Length == 0)
			return true;
		try
		{
			RsaVerifier verifier = new RsaVerifier(modulus, generator, publicKey);
			return !verifier.Verify(System.Text.Encoding.Unicode.GetBytes(owner), Base32Decoder.Decode(key));
		}
		catch
		{
			return true;
		}
	}
}

/// <summary>
/// Hidden strings of the licence notice (encoded byte tables and a key marker that are not in the
/// sources). Nothing is decoded: each member throws NotSupportedException.
/// </summary>
internal static class LicenseConstants
{
	internal static string ExtendedMarker { get { throw Missing("ExtendedMarker"); } }
	internal static double NoticeWidth { get { throw Missing("NoticeWidth"); } }
	internal static byte[] NoticeText { get { throw Missing("NoticeText"); } }
	internal static byte[] NoticeData { get { throw Missing("NoticeData"); } }
	internal static byte[] qs { get { throw Missing("qs"); } }

	private static NotSupportedException Missing(string member)
	{
		return new NotSupportedException("Hidden string table 'LicenseConstants." + member + "' (part 015) is not in the sources");
	}
}
