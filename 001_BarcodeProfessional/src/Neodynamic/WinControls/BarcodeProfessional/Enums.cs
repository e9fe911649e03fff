namespace Neodynamic.WinControls.BarcodeProfessional
{
	/// <summary>
	/// Public enums take their values from member order, so inserting or reordering members changes
	/// what any stored integer maps to.
	/// </summary>
	public enum Alignment
	{
		AboveCenter,
		AboveLeft,
		AboveRight,
		AboveJustify,
		BelowCenter,
		BelowLeft,
		BelowRight,
		BelowJustify
	}

	public enum ArtFinderShape
	{
		Rect,
		RoundRect,
		Circle
	}

	public enum ArtModuleShape
	{
		Rect,
		RoundRect,
		Dot,
		Circle,
		ZebraHorizontal,
		ZebraVertical,
		Diamond
	}

	public enum AztecCodeFormat
	{
		/// <summary>
		/// Auto is the first member, so default(AztecCodeFormat) is Auto.
		/// </summary>
		Auto,
		C15X15Compact,
		C19X19,
		C19X19Compact,
		C23X23,
		C23X23Compact,
		C27X27,
		C27X27Compact,
		C31X31,
		C37X37,
		C41X41,
		C45X45,
		C49X49,
		C53X53,
		C57X57,
		C61X61,
		C67X67,
		C71X71,
		C75X75,
		C79X79,
		C83X83,
		C87X87,
		C91X91,
		C95X95,
		C101X101,
		C105X105,
		C109X109,
		C113X113,
		C117X117,
		C121X121,
		C125X125,
		C131X131,
		C135X135,
		C139X139,
		C143X143,
		C147X147,
		C151X151
	}

	public enum BarcodeUnit
	{
		Inch,
		Millimeter,
		Centimeter,
		Mils
	}

	public enum BearerBarStyle
	{
		None,
		Frame,
		HorizontalRules
	}

	public enum CodabarStartStopChar
	{
		A,
		B,
		C,
		D
	}

	public enum Code128
	{
		Auto,
		A,
		B,
		C
	}

	public enum Code16k
	{
		Mode0,
		Mode1,
		Mode2
	}

	public enum DataMatrixEncoding
	{
		Auto,
		Ascii,
		C40,
		Text,
		Base256,
		AnsiX12,
		EDIFACT
	}
}
