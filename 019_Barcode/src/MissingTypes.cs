using System;
using System.Globalization;
using System.Text;

// Small types that this part's files use but that no part of the sources holds under any name.
// Each is written from its callers, with only the members they call. StringAppendHelper is part
// 020's TextAppender under the name this part calls it by.

/// <summary>The call that an InvocationState holds with its arguments.</summary>
internal delegate object Handler(object[] arguments);

/// <summary>Colour model of a BarSymbol: three RGB components or four CMYK components.</summary>
internal enum BarKind
{
	Rgb,
	Cmyk
}

/// <summary>One character of human-readable text placed at a position (EPS output).</summary>
internal sealed class TextRun
{
	private float x;
	private float y;
	private string text;

	public TextRun(float x, float y, string text)
	{
		this.x = x;
		this.y = y;
		this.text = text;
	}

	public float GetX()
	{
		return x;
	}

	public float GetY()
	{
		return y;
	}

	public string GetText()
	{
		return text;
	}
}

/// <summary>
/// A round DotCode dot in EPS output: X and Y are the bottom-left corner in points, the path is
/// the circle inscribed in Width x Height. The element that follows it paints the path.
/// </summary>
internal sealed class SizedLabelLayout : PositionedElement
{
	private double width;
	private double height;

	public void SetWidth(double value)
	{
		width = value;
	}

	public void SetHeight(double value)
	{
		height = value;
	}

	protected internal override string Describe()
	{
		double radius = Math.Min(width, height) / 2d;
		StringBuilder path = new StringBuilder();
		path.Append(Invariant(GetX() + width / 2d + radius)).Append(' ').Append(Invariant(GetY() + height / 2d)).Append(" moveto").Append(Environment.NewLine);
		path.Append(Invariant(GetX() + width / 2d)).Append(' ').Append(Invariant(GetY() + height / 2d)).Append(' ').Append(Invariant(radius)).Append(" 0 360 arc closepath");
		return path.ToString();
	}

	private static string Invariant(double value)
	{
		return value.ToString(CultureInfo.InvariantCulture);
	}
}

/// <summary>
/// The MaxiCode bullseye in EPS output: X and Y are the top-left corner of the symbol in points
/// (the EPS Y axis points up). It strokes the three rings that the bitmap renderer draws in
/// DrawMaxiCodeBullseye, with the same centre, diameters and pen width.
/// </summary>
internal sealed class LayoutTextBuilder : PositionedElement
{
	protected internal override string Describe()
	{
		double cellSize = 0.03464567d;
		double sideSize = 0.040157482d;
		double delta = sideSize - 2d * (cellSize / 2d * Math.Sin(Math.PI / 6d));
		double centerX = GetX() + UnitConverter.InchesToPoints(14.5d * cellSize);
		double centerY = GetY() - UnitConverter.InchesToPoints(8.5d * sideSize + 8d * delta);
		double pen = UnitConverter.InchesToPoints(0.026377954d);
		double[] diameters = { 0.3047244d, 0.1992126d, 0.09291339d };
		StringBuilder path = new StringBuilder();
		path.Append(Invariant(pen)).Append(" setlinewidth");
		foreach (double diameter in diameters)
		{
			// The pen is inset in the bitmap renderer, so the stroke runs inside the diameter.
			double radius = UnitConverter.InchesToPoints(diameter) / 2d - pen / 2d;
			path.Append(Environment.NewLine).Append("newpath ").Append(Invariant(centerX)).Append(' ').Append(Invariant(centerY)).Append(' ').Append(Invariant(radius)).Append(" 0 360 arc stroke");
		}
		return path.ToString();
	}

	private static string Invariant(double value)
	{
		return value.ToString(CultureInfo.InvariantCulture);
	}
}

/// <summary>
/// Turns a licence key into signature bytes (base 32, five bits a character, least significant
/// first, as part 001's Base32Decoder does). The alphabet is hidden licence data that is not in
/// the sources, so reading it throws NotSupportedException.
/// </summary>
internal static class KeyParser
{
	private static string Alphabet
	{
		get { throw new NotSupportedException("Hidden licence data 'KeyParser alphabet' (part 019) is not in the sources"); }
	}

	internal static byte[] ParseSignature(string text)
	{
		string alphabet = Alphabet;
		byte[] result = new byte[text.Length * 5 / 8];
		text = text.ToUpper();
		int buffer = alphabet.IndexOf(text[0]) | alphabet.IndexOf(text[1]) << 5;
		int bitCount = 10;
		int index = 2;
		for (int i = 0; i < result.Length; i++)
		{
			result[i] = (byte)buffer;
			buffer >>= 8;
			bitCount -= 8;
			for (; bitCount < 8 && index < text.Length; bitCount += 5)
			{
				buffer |= alphabet.IndexOf(text[index++]) << bitCount;
			}
		}
		return result;
	}
}

/// <summary>Markers used by the HIBC LIC Aztec text builder.</summary>
internal static class Constants
{
	/// <summary>A '#'-separated field that holds only this character is absent.</summary>
	internal const string NULLCHAR = "\0";

	/// <summary>The library's FNC1 character (BarcodeProfessional.FNC1).</summary>
	internal const string ESC_FNC1 = "\u00C8";
}

internal enum GS1FormatCode
{
	/// <summary>FNC1 codeword in the ASCII encodation of Data Matrix.</summary>
	FNC1inASCIImode = 232
}

internal enum ShiftCharsetCode
{
	/// <summary>Code 128 code set A.</summary>
	ShiftSetA = 101
}

internal static class StringAppendHelper
{
	/// <summary>Appends s from index i to its end; i must lie between 0 and s.Length.</summary>
	internal static StringBuilder AppendSubstring(StringBuilder builder, string s, int i)
	{
		return builder.Append(s, i, s.Length - i);
	}
}

/// <summary>Code 128 code sets, as the Codablock F encoder (CodablockFBarcode) switches between them.</summary>
internal enum CodeSet
{
	A,
	B,
	C
}

/// <summary>
/// Code 128 character classes of the Codablock F encoder: a digit, a character of set A only
/// (control character), of set B only (lower case) or of both.
/// </summary>
internal enum CharClass
{
	Digit,
	ControlChar,
	LowerCase,
	Common
}
