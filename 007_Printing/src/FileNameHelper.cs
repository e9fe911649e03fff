using System;
using System.IO;

/// <summary>
/// Helpers to split and build file names
/// </summary>
internal static class FileNameHelper
{
	internal static void SplitFileName(string fileName, out string baseName, out string extension)
	{
		string ext = Path.GetExtension(fileName);
		if (ext == null)
			ext = string.Empty;

		extension = ext;
		// The extension includes its dot, so "a.txt" gives base "a" and extension ".txt"; with no
		// extension the whole name is the base.
		baseName = fileName.Substring(0, fileName.Length - extension.Length);
	}

	internal static string BuildNumberedName(string fileName, string extension, int index)
	{
		// extension must be a suffix of fileName, since only its length is used to cut it off.
		string baseName = fileName.Substring(0, fileName.Length - extension.Length);
		// The shown number starts at 1, so index 0 gives base + separator + "1" + extension.
		int number = index + 1;
		return baseName + ResourceStrings2.GetString(1460786749) + number.ToString() + extension;
	}

	/// <summary>
	/// Returns the current ticks, always greater than the last returned value
	/// </summary>
	internal static string NextUniqueTimestamp(ref long lastTimestamp)
	{
		long ticks = DateTime.Now.Ticks;
		// Two calls in the same tick still get different values; the caller must keep
		// lastTimestamp for this to work.
		if (ticks <= lastTimestamp)
			ticks = lastTimestamp + 1L;

		lastTimestamp = ticks;
		return ticks.ToString();
	}
}
