internal abstract partial class CodeTables
{
	public static GlyphData GetGlyph(char character)
	{
		// Indexes Entries directly with no ContainsKey check, unlike the lookups below.
		return Entries[character];
	}

	public static CharCategory GetPattern(char character)
	{
		if (CharEntryMap.ContainsKey(character))
		{
			return CharEntryMap[character];
		}

		// Characters absent from CharEntryMap fall back to CharCategory.Unknown instead of
		// throwing.
		return CharCategory.Unknown;
	}

	public static BarEntry GetBarEntry(char character)
	{
		if (BarEntries.ContainsKey(character))
		{
			return BarEntries[character];
		}

		// Absent characters yield the default BarEntry, which callers cannot tell apart from a
		// character mapped to that value.
		return default(BarEntry);
	}

	public static SpacingEntry GetSpacing(char character)
	{
		if (CharSegmentMap.ContainsKey(character))
		{
			return CharSegmentMap[character];
		}

		return default(SpacingEntry);
	}

	public static string GetText(char character)
	{
		if (CharTextMap.ContainsKey(character))
		{
			return CharTextMap[character];
		}

		return null;
	}

	public static char GetCharForKey(string key)
	{
		if (CharByKey.ContainsKey(key))
		{
			return CharByKey[key];
		}

		return '\uFFFF';
	}
}
