/// <summary>
/// Holds message texts fetched once through ResourceStrings2.GetString by integer key and cached in
/// static fields, so callers such as CodedException read a field instead of repeating the lookup.
/// The lookups run as static field initializers, in the order written, the first time any member of
/// the class is touched.
/// </summary>
static class StringTable {
	/// <summary>
	/// An exception thrown by any lookup during initialization is wrapped in a
	/// TypeInitializationException, and every later access to any field of this class throws again,
	/// so one bad key disables the whole table.
	/// </summary>
	internal static string EncodedText01 = ResourceStrings2.GetString(1460769522);
	internal static string EncodedText02 = ResourceStrings2.GetString(1460769454);
	internal static string EncodedText03 = ResourceStrings2.GetString(1460769383);
	internal static string EncodedText04 = ResourceStrings2.GetString(1460769373);
	internal static string EncodedText05 = ResourceStrings2.GetString(1460769301);
	internal static string EncodedText06 = ResourceStrings2.GetString(1460769238);
	internal static string EncodedText07 = ResourceStrings2.GetString(1460769160);
	internal static string EncodedText08 = ResourceStrings2.GetString(1460769134);
	internal static string EncodedText09 = ResourceStrings2.GetString(1460769092);
	internal static string EncodedText10 = ResourceStrings2.GetString(1460769063);
	internal static string EncodedText11 = ResourceStrings2.GetString(1460769074);
	internal static string EncodedText12 = ResourceStrings2.GetString(1460769039);
	internal static string EncodedText13 = ResourceStrings2.GetString(1460768997);
	internal static string EncodedText14 = ResourceStrings2.GetString(1460769019);
	internal static string EncodedText15 = ResourceStrings2.GetString(1460768985);
	/// <summary>
	/// CodedException passes this to string.Format with the message as argument 0 and the numeric
	/// code as argument 1, so its placeholders must stay within those two indices or formatting
	/// throws FormatException.
	/// </summary>
	internal static string EncodedText16 = ResourceStrings2.GetString(1460768914);
	internal static string EncodedText17 = ResourceStrings2.GetString(1460768872);
	internal static string EncodedText18 = ResourceStrings2.GetString(1460768846);
	internal static string EncodedText19 = ResourceStrings2.GetString(1460768772);
	internal static string EncodedText20 = ResourceStrings2.GetString(1460772801);
	internal static string EncodedText21 = ResourceStrings2.GetString(1460772783);
	internal static string EncodedText22 = ResourceStrings2.GetString(1460772740);
	internal static string EncodedText23 = ResourceStrings2.GetString(1460772731);
	internal static string EncodedText24 = ResourceStrings2.GetString(1460772643);
	internal static string EncodedText25 = ResourceStrings2.GetString(1460772627);
	internal static string EncodedText26 = ResourceStrings2.GetString(1460772607);
	internal static string EncodedText27 = ResourceStrings2.GetString(1460772527);
	internal static string EncodedText28 = ResourceStrings2.GetString(1460772492);
	internal static string EncodedText29 = ResourceStrings2.GetString(1460772429);
	internal static string EncodedText30 = ResourceStrings2.GetString(1460772358);
	internal static string EncodedText31 = ResourceStrings2.GetString(1460772343);
	internal static string EncodedText32 = ResourceStrings2.GetString(1460772290);
	internal static string EncodedText33 = ResourceStrings2.GetString(1460772305);
	internal static string EncodedText34 = ResourceStrings2.GetString(1460772283);
	internal static string EncodedText35 = ResourceStrings2.GetString(1460772250);
	internal static string EncodedText36 = ResourceStrings2.GetString(1460772176);
	internal static string EncodedText37 = ResourceStrings2.GetString(1460772099);
	internal static string EncodedText38 = ResourceStrings2.GetString(1460772093);
}
