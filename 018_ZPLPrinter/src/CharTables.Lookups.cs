internal abstract partial class CharTables
{
	/// <summary>
	/// Indexes Entries directly by the character, unlike the lookups below, which fall back to a
	/// default.
	/// </summary>
	public static CharEntry GetEntry(char e)
	{
		return CharTables.Entries[e];
	}

	/// <summary>
	/// Each lookup below checks the key first, so a missing character returns a default instead of
	/// throwing.
	/// </summary>
	public static CharRecord GetRecord(char e)
	{
		if (CharTables.Records.ContainsKey(e))
		{
			return CharTables.Records[e];
		}
		return CharRecord.Default;
	}

	/// <summary>
	/// A character absent from Flags gets CharFlag.EsDiagonal.
	/// </summary>
	public static CharFlag GetFlag(char e)
	{
		if (CharTables.Flags.ContainsKey(e))
		{
			return CharTables.Flags[e];
		}
		return CharFlag.EsDiagonal;
	}

	public static CharFormat GetFormat(char e)
	{
		if (CharTables.Formats.ContainsKey(e))
		{
			return CharTables.Formats[e];
		}
		return CharFormat.Default;
	}

	/// <summary>
	/// Returns null when the character has no label.
	/// </summary>
	public static string GetLabel(char e)
	{
		if (CharTables.Labels.ContainsKey(e))
		{
			return CharTables.Labels[e];
		}
		return null;
	}

	public static char GetCharByLabel(string e)
	{
		if (CharTables.ReverseLabels.ContainsKey(e))
		{
			return CharTables.ReverseLabels[e];
		}
		return '\uFFFF';
	}
}
