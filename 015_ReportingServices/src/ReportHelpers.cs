/*
 * Supports a Reporting Services barcode item with five parts: version-to-width profiles, a
 * bar-and-space encoder that can append a check character, a renderer that fills glyph outlines
 * built from arc and line segments, a Code 128 variant for one fixed article id format, and report
 * utilities. The utilities convert report length strings to 96-per-inch units or to inches, build
 * GDI+ fonts from three report style models by reducing each to five strings, turn colors into
 * text and back, and read license owner and key attributes from an XML file. The encoders keep
 * their text, pattern list, check tag and result in base-class state, reached through getters and
 * setters. So Render or RenderBars must run after the text has been set.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Text;
using Neodynamic.ReportingServices;
using System.IO;
using System.Xml;
using System.Security.Permissions;


/// <summary>
/// Named, immutable profiles that pair a rank with a width table. GetWidth picks a width either
/// from one of the shared static tables, chosen by rank, or from the profile's own table.
/// </summary>
internal  sealed class SymbolProfile
{
	/// <summary>
	/// Profiles without a table lookup use their own three-entry table. GetWidth indexes it with
	/// (version + 7) / 17.
	/// </summary>
	internal static readonly SymbolProfile Small = new SymbolProfile(false, 1u, new int[3] { 10, 12, 14 });
	internal static readonly SymbolProfile Tiny = new SymbolProfile(false, 2u, new int[3] { 9, 11, 13 });
	internal static readonly SymbolProfile Medium = new SymbolProfile(false, 4u, new int[3] { 8, 16, 16 });
	internal static readonly SymbolProfile Large = new SymbolProfile(false, 8u, new int[3] { 8, 10, 12 });
	internal static readonly SymbolProfile Huge = new SymbolProfile(false, 7u, new int[3]);
	internal static readonly SymbolProfile Jumbo = new SymbolProfile(false, 5u, new int[3]);

	private uint rank;

	private int[] table;

	internal bool UsesTable;

	/// <summary>
	/// Four shared tables of 32 entries each. GetWidth indexes them by version - 1, so versions 1
	/// to 32 are valid and anything else throws IndexOutOfRangeException.
	/// </summary>
	private static int[] level1Widths = new int[32]
	{
		4, 5, 6, 7, 7, 5, 6, 7, 7, 8,
		4, 6, 7, 7, 8, 8, 5, 6, 7, 7,
		8, 8, 7, 7, 8, 8, 9, 7, 8, 8,
		8, 9
	};

	private static int[] level2Widths = new int[32]
	{
		3, 5, 5, 6, 6, 5, 5, 6, 6, 7,
		4, 5, 6, 6, 7, 7, 5, 6, 6, 7,
		7, 8, 6, 7, 7, 7, 8, 6, 7, 7,
		8, 8
	};

	private static int[] level3Widths = new int[32]
	{
		3, 4, 5, 5, 6, 4, 5, 5, 6, 6,
		3, 5, 5, 6, 6, 7, 4, 5, 6, 6,
		7, 7, 6, 6, 7, 7, 7, 6, 6, 7,
		7, 8
	};

	private static int[] level4Widths = new int[32]
	{
		2, 3, 4, 5, 5, 3, 4, 5, 5, 6,
		2, 4, 5, 5, 6, 6, 3, 5, 5, 6,
		6, 7, 5, 5, 6, 6, 7, 5, 6, 6,
		6, 7
	};

	/// <summary>
	/// Static initializers run in textual order, so the width arrays above are filled before these
	/// profiles capture them. Level7 and Level5 size their tables from level1Widths.Length, so they
	/// must stay below it.
	/// </summary>
	internal static readonly SymbolProfile Level1 = new SymbolProfile(true, 1u, level1Widths);

	internal static readonly SymbolProfile Level2 = new SymbolProfile(true, 2u, level2Widths);

	internal static readonly SymbolProfile Level3 = new SymbolProfile(true, 3u, level3Widths);

	internal static readonly SymbolProfile Level4 = new SymbolProfile(true, 4u, level4Widths);

	internal static readonly SymbolProfile Level7 = new SymbolProfile(true, 7u, new int[level1Widths.Length]);

	internal static readonly SymbolProfile Level5 = new SymbolProfile(true, 5u, new int[level1Widths.Length]);

	private SymbolProfile(bool usesTable, uint rank, params int[] table)
	{
		this.rank = rank;
		this.table = table;
		UsesTable = usesTable;
	}

	internal uint GetRank()
	{
		return rank;
	}

	internal int[] GetTable()
	{
		return table;
	}

	/// <summary>
	/// For table profiles, the rank selects the shared array, and a rank outside 1 to 4 yields 0
	/// even when the profile has its own table. Other profiles use their own table with the
	/// bucketed index below.
	/// </summary>
	internal int GetWidth(int version)
	{
		if (UsesTable)
		{
			if (GetRank() == 1u)
			{
				return level1Widths[version - 1];
			}
			if (GetRank() == 2u)
			{
				return level2Widths[version - 1];
			}
			if (GetRank() == 3u)
			{
				return level3Widths[version - 1];
			}
			if (GetRank() == 4u)
			{
				return level4Widths[version - 1];
			}
			return 0;
		}
		// Versions 1 to 9 map to index 0, 10 to 26 map to index 1, and 27 to 43 map to index 2.
		// For example, Small at version 10 gives (10 + 7) / 17 = 1, so the width is 12. Version 44
		// or higher runs past a three-entry table.
		return GetTable()[(version + 7) / 17];
	}
}
/// <summary>
/// Builds the bar and space sequence as width letters paired with color letters. It writes a start
/// pattern, then one pattern per text character, then an optional check character and a stop
/// pattern.
/// </summary>
internal  sealed class NarrowWideEncoder : PostnetEncoder
{
	protected override void RenderBars()
	{
		NarrowWideEncoder encoder = this;
		// The start pattern is four narrow elements: bar, space, bar, space.
		string startWidths = "nnnn";
		string startColors = "bwbw";
		encoder.AddPattern(startWidths, startColors);
		int i;
		int j;
		int k;
		for (i = 0; i < GetText().Length; i++)
		{
			// BarPatterns must map every text character to a string of width letters. Each letter
			// becomes a bar of that width, followed by a narrow space.
			string text = (string)encoder.BarPatterns[GetText()[i]];
			for (j = 0; j < text.Length; j++)
			{
				encoder.AddPattern(text[j].ToString(System.Globalization.CultureInfo.InvariantCulture), "b");
				encoder.AddPattern("n", "w");
			}
		}
		// When this flag is set, the check digit is encoded after the data with the same
		// bar-plus-narrow-space rule, and it is stored through SetTag for the result text.
		if (encoder.GetIsReversed())
		{
			try
			{
				// char.Parse accepts only a one-character string, so the check value must print as
				// a single digit. Otherwise FormatException propagates.
				char c = char.Parse(encoder.ComputeCheckDigit().ToString(System.Globalization.CultureInfo.InvariantCulture));
				string text2 = (string)encoder.BarPatterns[c];
				for (k = 0; k < text2.Length; k++)
				{
					encoder.AddPattern(text2[k].ToString(System.Globalization.CultureInfo.InvariantCulture), "b");
					encoder.AddPattern("n", "w");
				}
				encoder.SetTag(c);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		// The stop pattern is a wide bar, a narrow space and a narrow bar.
		encoder.AddPattern("wnn", "bwb");
		// The result text is set only when the check display is on. The stored tag is appended
		// only when the check flag and the full display are both set.
		if (encoder.GetShowCheck())
		{
			if (encoder.GetIsReversed() && encoder.GetShowFull())
			{
				encoder.SetResult(GetText() + encoder.GetTag());
			}
			else
			{
				encoder.SetResult(GetText());
			}
		}
	}
}
/// <summary>
/// Converts a symbol into a filled GDI+ path. It builds the outline segments of the symbol's glyph
/// and fills them as one even-odd path.
/// </summary>
internal  sealed class BarShapeRenderer
{
	/// <summary>
	/// The arguments are x, y, a horizontal radius, a vertical radius and a short kind code. The
	/// kind moves the top-left corner of the 2rx-by-2ry bounding box and sets the start angle and
	/// the sweep. For kinds 0 to 12 and 14, this puts the start of the arc at (x, y).
	/// </summary>
	private static void AddArcSegment(GraphicsPath path, EncodingRequest segment)
	{
		float num = Convert.ToSingle(segment.GetArguments()[0]);
		float num2 = Convert.ToSingle(segment.GetArguments()[1]);
		float num3 = Convert.ToSingle(segment.GetArguments()[2]);
		float num4 = Convert.ToSingle(segment.GetArguments()[3]);
		short num5 = (short)segment.GetArguments()[4];
		float num6 = 0f;
		float num7 = 90f;
		// Kinds 12 to 15 draw eighth arcs, with a 45-degree sweep instead of a quarter.
		if (num5 == 12 || num5 == 13 || num5 == 14 || num5 == 15)
		{
			num7 = 45f;
		}
		// For example, kind 0 with x=10, y=20 and radii of 5 gives the box (10, 15, 10, 10) with
		// start 180. The ellipse center is then (15, 20), so the arc starts at (10, 20). Kinds 4
		// to 7, 13 and 15 negate the sweep, reversing the direction. Kinds 8 to 11 double it to a
		// half ellipse.
		switch (num5)
		{
		case 0:
			num2 -= num4;
			num6 = 180f;
			break;
		case 1:
			num -= num3;
			num6 = 270f;
			break;
		case 2:
			num -= 2f * num3;
			num2 -= num4;
			num6 = 0f;
			break;
		case 3:
			num -= num3;
			num2 -= 2f * num4;
			num6 = 90f;
			break;
		case 4:
			num -= num3;
			num6 = 270f;
			num7 *= -1f;
			break;
		case 5:
			num -= 2f * num3;
			num2 -= num4;
			num6 = 0f;
			num7 *= -1f;
			break;
		case 6:
			num -= num3;
			num2 -= 2f * num4;
			num6 = 90f;
			num7 *= -1f;
			break;
		case 7:
			num2 -= num4;
			num6 = 180f;
			num7 *= -1f;
			break;
		case 8:
			num -= num3;
			num2 -= 2f * num4;
			num6 = 90f;
			num7 *= 2f;
			break;
		case 9:
			num -= num3;
			num6 = 270f;
			num7 *= 2f;
			break;
		case 10:
			num -= 2f * num3;
			num2 -= num4;
			num6 = 0f;
			num7 *= 2f;
			break;
		case 11:
			num2 -= num4;
			num6 = 180f;
			num7 *= 2f;
			break;
		case 12:
			num -= 2f * num3;
			num2 -= num4;
			num6 = 0f;
			break;
		case 13:
			num -= num3;
			num6 = 225f;
			num7 *= -1f;
			break;
		case 14:
			num2 -= num4;
			num6 = 180f;
			break;
		case 15:
			num -= num3;
			num2 -= 2f * num4;
			num6 = 45f;
			num7 *= -1f;
			break;
		}
		// GDI+ measures angles clockwise from the positive x axis, because y grows downward.
		path.AddArc(num, num2, num3 * 2f, num4 * 2f, num6, num7);
	}

	private static void AddLineSegment(GraphicsPath path, EncodingRequest segment)
	{
		float x = Convert.ToSingle(segment.GetArguments()[0]);
		float y = Convert.ToSingle(segment.GetArguments()[1]);
		float x2 = Convert.ToSingle(segment.GetArguments()[2]);
		float y2 = Convert.ToSingle(segment.GetArguments()[3]);
		path.AddLine(x, y, x2, y2);
	}

	/// <summary>
	/// Draws nothing for characters outside the listed set. Several characters share a glyph: B, #
	/// and $; C and @; A, [ and ]; D and -.
	/// </summary>
	internal static void DrawSymbol(Graphics graphics, Brush brush, char symbol, float x, float y, float width, float height)
	{
		if ("0123456789ABCD#$-[]@".IndexOf(symbol) <= -1)
		{
			return;
		}
		System.Collections.Generic.List<ElementContainer> list = null;
		if (symbol == '0')
		{
			list = GlyphFactory.BuildGlyphSet01(x, y, width, height);
		}
		else if (symbol == '1')
		{
			list = GlyphFactory.BuildGlyphSet02(x, y, width, height);
		}
		else if (symbol == '2')
		{
			list = GlyphFactory.BuildGlyphSet03(x, y, width, height);
		}
		else if (symbol == '3')
		{
			list = GlyphFactory.BuildGlyphSet04(x, y, width, height);
		}
		else if (symbol == '4')
		{
			list = GlyphFactory.BuildGlyphSet05(x, y, width, height);
		}
		else if (symbol == '5')
		{
			list = GlyphFactory.BuildGlyphSet06(x, y, width, height);
		}
		else if (symbol == '6')
		{
			list = GlyphFactory.BuildGlyphSet07(x, y, width, height);
		}
		else if (symbol == '7')
		{
			list = GlyphFactory.BuildGlyphSet08(x, y, width, height);
		}
		else if (symbol == '8')
		{
			list = GlyphFactory.BuildGlyphSet09(x, y, width, height);
		}
		else if (symbol == '9')
		{
			list = GlyphFactory.BuildGlyphSet10(x, y, width, height);
		}
		else if (symbol == 'B' || symbol == '#' || symbol == '$')
		{
			list = GlyphFactory.BuildGlyphSet11(x, y, width, height);
		}
		else if (symbol == 'C' || symbol == '@')
		{
			list = GlyphFactory.BuildGlyphSet12(x, y, width, height);
		}
		else if (symbol == 'A' || symbol == '[' || symbol == ']')
		{
			list = GlyphFactory.BuildGlyphSet13(x, y, width, height);
		}
		else if (symbol == 'D' || symbol == '-')
		{
			list = GlyphFactory.BuildGlyphSet14(x, y, width, height);
		}
		// Each element container is one closed figure. Arc and line segments are appended in
		// order, and kinds other than Arc and Line are skipped.
		if (list != null)
		{
			EncodingRequest segment = null;
			int num = 0;
			int count = list.Count;
			using (GraphicsPath graphicsPath = new GraphicsPath())
			{
				for (int i = 0; i < count; i++)
				{
					num = list[i].GetElements().Count;
					for (int j = 0; j < num; j++)
					{
						segment = list[i].GetElements()[j];
						if (segment.GetKind() == EncodingRequest.BarcodeKind.Arc)
						{
							AddArcSegment(graphicsPath, segment);
						}
						else if (segment.GetKind() == EncodingRequest.BarcodeKind.Line)
						{
							AddLineSegment(graphicsPath, segment);
						}
					}
					// Starting a new figure between containers keeps GDI+ from joining one
					// outline's end to the next outline's start.
					if (i < count - 1)
					{
						graphicsPath.StartFigure();
					}
				}
				// Alternate (even-odd) filling leaves a region enclosed by an inner outline
				// unfilled, which makes holes inside the glyph.
				graphicsPath.FillMode = FillMode.Alternate;
				graphics.FillPath(brush, graphicsPath);
			}
		}
	}
}
/// <summary>
/// A Code 128 barcode for article ids that must match ValidationPattern. Render rewrites the id
/// into marked groups before the base encoder runs.
/// </summary>
internal  sealed class ArticleIdBarcode : Code128Barcode
{
	/// <summary>
	/// The pattern requires 29 characters: 997, then 016 or 001, two digits, three letters or
	/// digits, and eighteen digits.
	/// </summary>
	internal static string ValidationPattern = "^(997(016|001)\\d{2}[A-Z0-9]{3}\\d{18})$";

	private string articleId = string.Empty;

	public override string GetText()
	{
		return base.GetText();
	}

	public override void SetText(string value)
	{
		// Validation runs on the upper-cased copy kept for Render, while the base class receives
		// the value as given. If validation fails, the base text stays unchanged.
		articleId = value.ToUpperInvariant();
		if (!BarcodeEncoder.IsMatchPattern(articleId, ValidationPattern))
		{
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
		base.SetText(value);
	}

	protected override void Render()
	{
		SetIsReversed(true);
		char c = 'Ë';
		SetSymbology(Code128.Auto);
		// The 29 characters are split into three groups: indexes 0 to 7, then 8 to 10, then 11 to
		// the end. The group marker characters are inserted before the first group, between the
		// first and second, and between the second and third.
		base.SetText(c + articleId.Substring(0, 8) + 'É' + articleId.Substring(8, 3) + c + articleId.Substring(11));
		base.Render();
		if (GetShowCheck())
		{
			// The text shows 16 characters starting at index 8, which are the three alphanumerics
			// and the first 13 of the 18 digits.
			SetResult("AP Article Id: " + articleId.Substring(8, 16));
		}
	}

	/// <summary>
	/// Accepts 23 characters, dropping the first 8, or exactly 15 characters. Letters are mapped to
	/// digits before a GS1 checksum is computed. Any other length, or any character that is not a
	/// digit or an upper-case letter, throws.
	/// </summary>
	internal static int ToNumericCode(string code)
	{
		string text;
		if (code.Length == 23)
		{
			text = code.Substring(8);
		}
		else
		{
			if (code.Length != 15)
			{
				throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
			}
			text = code;
		}
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] >= '0' && text[i] <= '9')
			{
				stringBuilder.Append(text[i]);
			}
			else if (text[i] >= 'A' && text[i] <= 'E')
			{
				// A maps to 5 and E maps to 9 (65 - 60 = 5). F to O and P to Y each map to 0 to 9.
				// Z maps to 0.
				stringBuilder.Append((byte)text[i] - 60);
			}
			else if (text[i] >= 'F' && text[i] <= 'O')
			{
				stringBuilder.Append((byte)text[i] - 70);
			}
			else if (text[i] >= 'P' && text[i] <= 'Y')
			{
				stringBuilder.Append((byte)text[i] - 80);
			}
			else
			{
				if (text[i] != 'Z')
				{
					throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
				}
				stringBuilder.Append('0');
			}
		}
		return BarcodeEncoder.CalcGs1Checksum(stringBuilder.ToString());
	}
}

/// <summary>
/// Conversion helpers shared by the report item for colors, lengths, fonts, unit scaling and
/// license lookup.
/// </summary>
internal  sealed class ReportHelpers
{
	/// <summary>
	/// Parsing uses the invariant culture. "Empty" in any case, and any text the converter rejects,
	/// both give Color.Empty rather than an exception.
	/// </summary>
	public static Color ParseColor(string colorstr)
	{
		System.Drawing.Color result = System.Drawing.Color.Empty;
		try
		{
			System.Drawing.ColorConverter colorConverter = new System.Drawing.ColorConverter();
			if (string.Compare(colorstr, "Empty", ignoreCase: true) == 0)
			{
				result = System.Drawing.Color.Empty;
			}
			else
			{
				result = (System.Drawing.Color)colorConverter.ConvertFromString(null, System.Globalization.CultureInfo.InvariantCulture, colorstr);
			}
		}
		catch
		{
		}
		return result;
	}

	/// <summary>
	/// Known, named and system colors return their name. Any other color goes through
	/// ColorConverter in the invariant culture, and a failure gives an empty string.
	/// </summary>
	public static string ColorToString(Color c)
	{
		string result = "";
		try
		{
			if (!c.IsKnownColor && !c.IsNamedColor && !c.IsSystemColor)
			{
				System.Drawing.ColorConverter colorConverter = new System.Drawing.ColorConverter();
				result = colorConverter.ConvertToString(null, System.Globalization.CultureInfo.InvariantCulture, c);
			}
			else
			{
				result = c.Name;
			}
		}
		catch
		{
			result = "";
		}
		return result;
	}

	/// <summary>
	/// The number is the text before the first unit found, searched in the order pt, in, mm, cm,
	/// pc; with no unit the whole string is used. The result is 0 on any parse failure.
	/// </summary>
	public static double ParseLength(string s)
	{
		double result = 0.0;
		int num = s.IndexOf("pt");
		if (num == -1)
		{
			num = s.IndexOf("in");
			if (num == -1)
			{
				num = s.IndexOf("mm");
				if (num == -1)
				{
					num = s.IndexOf("cm");
					if (num == -1)
					{
						num = s.IndexOf("pc");
					}
				}
			}
		}
		if (num == -1)
		{
			num = s.Length;
		}
		try
		{
			string text = s.Substring(0, num);
			int num2 = text.LastIndexOf(',');
			int num3 = text.LastIndexOf('.');
			// When the last comma comes after the last dot, the comma is the decimal mark:
			// "1.234,5mm" becomes "1234.5". With "1,000.5pt" the comma is a group separator, and
			// NumberStyles.Any parses 1000.5.
			if (num2 > num3)
			{
				text = text.Replace(".", "").Replace(',', '.');
			}
			result = double.Parse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
		}
		catch
		{
			result = 0.0;
		}
		return result;
	}

	/// <summary>
	/// Converts to units of 1/96 inch, and a string without a unit counts as pt. For example,
	/// "12pt" gives 16 and "1in" gives 96.
	/// </summary>
	public static double ToPoints(string s)
	{
		double num = ParseLength(s);
		string text2;
		int num2 = s.IndexOf("pt");
		if (num2 > -1)
		{
			text2 = "pt";
		}
		else
		{
			num2 = s.IndexOf("in");
			if (num2 > -1)
			{
				text2 = "in";
			}
			else
			{
				num2 = s.IndexOf("mm");
				if (num2 > -1)
				{
					text2 = "mm";
				}
				else
				{
					num2 = s.IndexOf("cm");
					if (num2 > -1)
					{
						text2 = "cm";
					}
					else
					{
						num2 = s.IndexOf("pc");
						text2 = ((num2 > -1) ? "pc" : "pt");
					}
				}
			}
		}
		switch (text2)
		{
		case "pt":
			num *= 4.0 / 3.0;
			break;
		case "pc":
			num *= 16.0;
			break;
		case "in":
			num *= 96.0;
			break;
		case "mm":
			num *= 3.7799999713897705;
			break;
		case "cm":
			num *= 37.79999923706055;
			break;
		}
		return num;
	}

	/// <summary>
	/// Rounds with Math.Round's default banker's rounding, so 2.5 becomes 2.
	/// </summary>
	public static int ToPointsRounded(string s)
	{
		double num = ToPoints(s);
		return (int)Math.Round(num, 0);
	}

	/// <summary>
	/// Returns the family names in the order the installed collection lists them.
	/// </summary>
	public static string[] GetInstalledFonts()
	{
		int num = 0;
		System.Drawing.Text.InstalledFontCollection installedFontCollection = new System.Drawing.Text.InstalledFontCollection();
		string[] array = new string[installedFontCollection.Families.GetLength(0)];
		num = 0;
		System.Drawing.FontFamily[] families = installedFontCollection.Families;
		foreach (System.Drawing.FontFamily fontFamily in families)
		{
			array[num] = fontFamily.Name;
			num++;
		}
		return array;
	}

	/// <summary>
	/// Reduces the on-demand style to five strings. Any style property that is null stays an empty
	/// string.
	/// </summary>
	public static System.Drawing.Font CreateFont(Microsoft.ReportingServices.OnDemandReportRendering.CustomReportItem c)
	{
		string fontfamilystr = string.Empty;
		string fontweightstr = string.Empty;
		string fontsizestr = string.Empty;
		string fontstylestr = string.Empty;
		string textdecorationstr = string.Empty;
		if (c.Style.FontFamily != null)
		{
			fontfamilystr = c.Style.FontFamily.Value;
		}
		if (c.Style.FontWeight != null)
		{
			fontweightstr = c.Style.FontWeight.Value.ToString();
		}
		if (c.Style.FontSize != null)
		{
			// The size string is formatted in the current culture, which matches the float.Parse
			// in the string overload.
			fontsizestr = c.Style.FontSize.Value.ToPoints().ToString();
		}
		if (c.Style.FontStyle != null)
		{
			fontstylestr = c.Style.FontStyle.Value.ToString();
		}
		if (c.Style.TextDecoration != null)
		{
			textdecorationstr = c.Style.TextDecoration.Value.ToString();
		}
		return CreateFont(fontfamilystr, fontweightstr, fontsizestr, fontstylestr, textdecorationstr);
	}

	/// <summary>
	/// Reads style values by name. A size must be present, because an empty size string makes
	/// float.Parse in the string overload throw.
	/// </summary>
	public static System.Drawing.Font CreateFont(Microsoft.ReportingServices.ReportRendering.CustomReportItem c)
	{
		string fontfamilystr = string.Empty;
		string fontweightstr = string.Empty;
		string fontsizestr = string.Empty;
		string fontstylestr = string.Empty;
		string textdecorationstr = string.Empty;
		if (c.Style["FontFamily"] != null)
		{
			fontfamilystr = c.Style["FontFamily"].ToString();
		}
		if (c.Style["FontWeight"] != null)
		{
			fontweightstr = c.Style["FontWeight"].ToString();
		}
		if (c.Style["FontSize"] != null)
		{
			// ToPoints returns 96-per-inch units, so multiplying by 72/96 brings the value back to
			// points. For example, "12pt" gives 16 and then 12.
			fontsizestr = (ToPoints(c.Style["FontSize"].ToString()) * 72.0 / 96.0).ToString();
		}
		if (c.Style["FontStyle"] != null)
		{
			fontstylestr = c.Style["FontStyle"].ToString();
		}
		if (c.Style["TextDecoration"] != null)
		{
			textdecorationstr = c.Style["TextDecoration"].ToString();
		}
		return CreateFont(fontfamilystr, fontweightstr, fontsizestr, fontstylestr, textdecorationstr);
	}

	/// <summary>
	/// The font of a report item style as the designer edits it; an expression counts as unset.
	/// </summary>
	public static System.Drawing.Font CreateFont(Microsoft.ReportingServices.RdlObjectModel.Style style)
	{
		string fontfamilystr = style.FontFamily.IsExpression ? string.Empty : style.FontFamily.Value;
		string fontweightstr = style.FontWeight.IsExpression ? string.Empty : style.FontWeight.Value.ToString();
		// A size that is an expression or not positive falls back to 10 points.
		string fontsizestr = style.FontSize.IsExpression || style.FontSize.Value.Value <= 0 ? "10" : style.FontSize.Value.ToPoints().ToString();
		string fontstylestr = style.FontStyle.IsExpression ? string.Empty : style.FontStyle.Value.ToString();
		string textdecorationstr = style.TextDecoration.IsExpression ? string.Empty : style.TextDecoration.Value.ToString();
		return CreateFont(fontfamilystr, fontweightstr, fontsizestr, fontstylestr, textdecorationstr);
	}

	/// <summary>
	/// The family defaults to Arial when empty. Italic, bold, underline and strikeout are added
	/// only for exact, case-sensitive matches on the style strings.
	/// </summary>
	public static System.Drawing.Font CreateFont(string fontfamilystr, string fontweightstr, string fontsizestr, string fontstylestr, string textdecorationstr)
	{
		string fontfamilystr2 = fontfamilystr;
		string text = fontweightstr;
		string text2 = fontstylestr;
		string textstr = textdecorationstr;
		string familyName = "Arial";
		FontStyle fontStyle = FontStyle.Regular;
		if (fontfamilystr2 != null && fontfamilystr2.Length > 0)
		{
			familyName = fontfamilystr2;
		}
		// Parses with the current culture. An empty or non-numeric size throws FormatException.
		float emSize = float.Parse(fontsizestr);
		if (text2 != null && text2 == "Italic")
		{
			fontStyle |= FontStyle.Italic;
		}
		// Every weight from Medium up counts as bold. Lighter weights and unknown values stay
		// regular.
		if (text != null && (text == "Medium" || text == "SemiBold" || text == "Bold" || text == "ExtraBold" || text == "Heavy"))
		{
			fontStyle |= FontStyle.Bold;
		}
		// A single decoration string can match only one of Underline and LineThrough, so the two
		// styles never combine.
		if (textstr != null && textstr == "Underline")
		{
			fontStyle |= FontStyle.Underline;
		}
		if (textstr != null && textstr == "LineThrough")
		{
			fontStyle |= FontStyle.Strikeout;
		}
		return new System.Drawing.Font(familyName, emSize, fontStyle, GraphicsUnit.Point);
	}

	/// <summary>
	/// Uses the same unit search as ToPoints, but a missing unit counts as inches. For example,
	/// "36pt" gives 0.5 and "2.54cm" gives about 1.
	/// </summary>
	public static float ToInches(string s)
	{
		float num = (float)ParseLength(s);
		string text2;
		int num2 = s.IndexOf("pt");
		if (num2 > -1)
		{
			text2 = "pt";
		}
		else
		{
			num2 = s.IndexOf("in");
			if (num2 > -1)
			{
				text2 = "in";
			}
			else
			{
				num2 = s.IndexOf("mm");
				if (num2 > -1)
				{
					text2 = "mm";
				}
				else
				{
					num2 = s.IndexOf("cm");
					if (num2 > -1)
					{
						text2 = "cm";
					}
					else
					{
						num2 = s.IndexOf("pc");
						text2 = ((num2 > -1) ? "pc" : "in");
					}
				}
			}
		}
		switch (text2)
		{
		case "pt":
			num *= 0.013888889f;
			break;
		case "pc":
			num *= 1f / 6f;
			break;
		case "in":
			break;
		case "mm":
			num *= 0.03937008f;
			break;
		case "cm":
			num *= 0.39370078f;
			break;
		}
		return num;
	}

	/// <summary>
	/// Converts at 96 pixels per 72 points, so 9 pt gives 12 px.
	/// </summary>
	internal static int PointsToPixels(float pt)
	{
		float num = pt;
		return (int)Math.Round(num * 96f / 72f);
	}

	internal static double PixelsToInches(double px)
	{
		double num = px;
		// The result is px / 96. For example, 96 px gives 1.
		return num / 96.0;
	}

	/// <summary>
	/// Looks in the assembly's own folder first, then in a fixed folder under Program Files. The
	/// first file holding exactly one LicenseInfo element supplies the LicenseOwner and LicenseKey
	/// attributes.
	/// </summary>
	[FileIOPermission(SecurityAction.Assert, AllLocalFiles = FileIOPermissionAccess.PathDiscovery)]
	public static void ReadLicense(out string licownerstr, out string licnumberstr)
	{
		string strLicFilePath = string.Empty;
		try
		{
			string strLicFileName = "Neodynamic.ReportingServices.Barcode.lic";
			string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
			string codeBase = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase;
			// CodeBase is a URI, so its directory is turned back into a local path through
			// Uri.LocalPath.
			Uri uri = new Uri(Path.GetDirectoryName(codeBase));
			strLicFilePath = uri.LocalPath;
			string strPath = strLicFilePath + "\\" + strLicFileName;
			string text = folderPath + "\\Neodynamic\\Licenses\\BarcodeProSSRS110\\" + strLicFileName;
			XmlNode xmlNode = LoadLicenseNode(strPath);
			if (xmlNode != null)
			{
				licownerstr = xmlNode.Attributes["LicenseOwner"].InnerText;
				licnumberstr = xmlNode.Attributes["LicenseKey"].InnerText;
				return;
			}
			// The Program Files location is read only when the assembly folder yields no node.
			xmlNode = LoadLicenseNode(text);
			if (xmlNode != null)
			{
				licownerstr = xmlNode.Attributes["LicenseOwner"].InnerText;
				licnumberstr = xmlNode.Attributes["LicenseKey"].InnerText;
				return;
			}
		}
		catch
		{
		}
		// No file found, a missing attribute, or any exception leaves both outputs as empty
		// strings.
		licownerstr = "";
		licnumberstr = "";
	}

	/// <summary>
	/// Returns null for an empty path, a missing file, XML that fails to load, or a document
	/// without exactly one LicenseInfo element.
	/// </summary>
	public static XmlNode LoadLicenseNode(string licfilePath)
	{
		FileIOPermission fileIOPermission = new FileIOPermission(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write | FileIOPermissionAccess.Append | FileIOPermissionAccess.PathDiscovery, licfilePath);
		fileIOPermission.Assert();
		if (licfilePath != null && licfilePath.Length > 0 && File.Exists(licfilePath))
		{
			XmlDocument xmlDocument = new XmlDocument();
			// With no resolver set, external DTDs and entities referenced by the file are not
			// fetched while it loads.
			xmlDocument.XmlResolver = null;
			try
			{
				xmlDocument.Load(licfilePath);
			}
			catch
			{
				return null;
			}
			XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName("LicenseInfo");
			if (elementsByTagName.Count == 1)
			{
				return elementsByTagName.Item(0);
			}
			return null;
		}
		return null;
	}
}
