/*
 * Holds several unrelated helpers used around barcode drawing. A Micro QR encoder subclass swaps
 * in prepared text only for the duration of a draw. Rect2 is a mutable rectangle that can
 * optionally carry a flag or an index. Utilities offers ASCII character tests, array conversion
 * and ARGB color packing. A Code 39 encoder subclass reduces 8 digits plus a check digit to six
 * base-32 characters. CommandInvocation pairs a Line or Arc command with its untyped arguments.
 */
using System;
using System.Windows.Media;
using Neodynamic.WPF;

internal sealed class PageCache : RectMicroQrCodeEncoder
{
	private bool enabled;

	public bool GetEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool enabled)
	{
		this.enabled = enabled;
	}

	protected override void DrawModules()
	{
		if (GetEnabled())
		{
			Gs1Barcode128.ValidateApplicationIdentifiers(GetText());
		}
		if (GetRightAligned() && string.IsNullOrEmpty(GetCaption()))
		{
			SetCaption(Gs1Barcode128.ToHumanReadable(GetText()));
		}
		// Escape mode is switched on and stays on after this call.
		SetEscapeEnabled(true);
		string original = GetText();
		string text = Gs1Barcode128.ExpandAiCodes(original);
		SetText(StringTable.GetCachedString(-809532434) + text.Replace('È', '\u001d'));
		try
		{
			base.DrawModules();
		}
		finally
		{
			// Restoring the text in finally means callers see their own text again, even when base
			// drawing throws.
			SetText(original);
		}
	}
}
internal partial struct Rect2
{
	private double x;

	private double y;

	private double width;

	private double height;

	private bool flag;

	/// <summary>
	/// Separates "no index" from a real index of 0.
	/// </summary>
	private bool hasIndex;

	private int index;

	public Rect2(double x, double y, double width, double height)
	{
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
		flag = false;
		hasIndex = false;
		index = 0;
	}

	public Rect2(double x, double y, double width, double height, bool flag)
	{
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
		this.flag = flag;
		hasIndex = false;
		index = 0;
	}

	public Rect2(double x, double y, double width, double height, int index)
	{
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
		flag = false;
		hasIndex = true;
		this.index = index;
	}

	public double GetX()
	{
		return x;
	}

	public void SetX(double x)
	{
		this.x = x;
	}

	public double GetY()
	{
		return y;
	}

	public void SetY(double y)
	{
		this.y = y;
	}

	public double GetWidth()
	{
		return width;
	}

	public void SetWidth(double width)
	{
		this.width = width;
	}

	public double GetHeight()
	{
		return height;
	}

	public void SetHeight(double height)
	{
		this.height = height;
	}

	public bool GetFlag()
	{
		return flag;
	}

	public void SetFlag(bool flag)
	{
		this.flag = flag;
	}

	public bool GetHasIndex()
	{
		return hasIndex;
	}

	public void SetHasIndex(bool hasIndex)
	{
		this.hasIndex = hasIndex;
	}

	public int GetIndex()
	{
		return index;
	}

	public void SetIndex(int index)
	{
		this.index = index;
	}

	/// <summary>
	/// The result comes from the four-argument constructor, so flag and index are dropped. Right
	/// and bottom edges are compared as float, which rounds them. Example: (0,0,2,2) with (1,1,3,3)
	/// gives x 0, right max(2,4)=4, so (0,0,4,4).
	/// </summary>
	public static Rect2 Union(Rect2 first, Rect2 second)
	{
		double num = Math.Min(first.GetX(), second.GetX());
		double num2 = Math.Max((float)(first.GetX() + first.GetWidth()), (float)(second.GetX() + second.GetWidth()));
		double num3 = Math.Min(first.GetY(), second.GetY());
		double num4 = Math.Max((float)(first.GetY() + first.GetHeight()), (float)(second.GetY() + second.GetHeight()));
		return new Rect2(num, num3, num2 - num, num4 - num3);
	}
}
internal sealed class Utilities
{
	private static readonly Random random = new Random();

	internal static string Reverse(string value)
	{
		char[] array = value.ToCharArray();
		Array.Reverse(array);
		return new string(array);
	}

	internal static bool IsDigit(char c)
	{
		return c >= '0' && c <= '9';
	}

	internal static bool IsUpper(char c)
	{
		return c >= 'A' && c <= 'Z';
	}

	internal static bool IsLower(char c)
	{
		return c >= 'a' && c <= 'z';
	}

	internal static int[] ToIntArray(byte[] value)
	{
		if (value == null)
		{
			return null;
		}
		int[] array = new int[value.Length];
		Array.Copy(value, array, value.Length);
		return array;
	}

	/// <summary>
	/// Alpha is fixed at 96. Next(0,255) never returns 255, so each channel lies in 0..254.
	/// </summary>
	internal static Color RandomColor()
	{
		int alpha = 96;
		byte r = (byte)random.Next(0, 255);
		byte g = (byte)random.Next(0, 255);
		byte b = (byte)random.Next(0, 255);
		return Color.FromArgb((byte)alpha, r, g, b);
	}

	/// <summary>
	/// Each byte cast keeps only the low 8 bits of the shifted value. Example: 0x80FF0000 gives A
	/// 0x80, R 0xFF, G 0, B 0.
	/// </summary>
	internal static Color ColorFromArgb(int argb)
	{
		byte a = (byte)(argb >> 24);
		byte r = (byte)(argb >> 16);
		byte g = (byte)(argb >> 8);
		return Color.FromArgb(a, r, g, (byte)argb);
	}

	internal static int ColorToArgb(Color color)
	{
		// An alpha of 128 or more sets the sign bit, so the result is negative. ColorFromArgb
		// still reads it back unchanged.
		return color.A << 24 | color.R << 16 | color.G << 8 | color.B;
	}
}
internal sealed class Code : Code39Encoder
{
	private string digits = string.Empty;

	public Code()
	{
		SetInverted(true);
	}

	public override string GetText()
	{
		return base.GetText();
	}

	public override void SetText(string value)
	{
		base.SetText(value);
		ParseDigits(value);
	}

	/// <summary>
	/// Accepts 8 to 10 characters. Ten keeps characters 1..8. Nine drops the first character when
	/// it equals the cached prefix, and otherwise keeps the first 8. The kept text must parse as an
	/// int, or error 11000 is thrown.
	/// </summary>
	private void ParseDigits(string s)
	{
		if (string.IsNullOrEmpty(s))
		{
			throw new BarcodeException(10000);
		}
		int length = s.Length;
		if (length > 10 || length < 8)
		{
			throw new BarcodeException(11000);
		}
		string text;
		if (length == 10)
		{
			text = s.Substring(1, 8);
		}
		else if (length == 9)
		{
			text = (s.StartsWith(StringTable.GetCachedString(-809518884)) ? s.Substring(1, 8) : s.Substring(0, 8));
		}
		else
		{
			text = s;
		}
		try
		{
			int.Parse(text);
		}
		catch
		{
			throw new BarcodeException(11000);
		}
		digits = text;
	}

	/// <summary>
	/// Doubles the digits at odd positions, sums the digits of those products, adds the digits at
	/// even positions, and returns the total mod 10. Example: "12345678" gives 4+8+1+2+1+6=22, plus
	/// 1+3+5+7=16, total 38, check digit 8.
	/// </summary>
	private int ComputeCheckDigit(string v)
	{
		try
		{
			int p1 = 2 * int.Parse(v[1].ToString());
			int p3 = 2 * int.Parse(v[3].ToString());
			int p5 = 2 * int.Parse(v[5].ToString());
			int p7 = 2 * int.Parse(v[7].ToString());
			int evenSum = p1 / 10 + p3 / 10 + p5 / 10 + p7 / 10 + p1 % 10 + p3 % 10 + p5 % 10 + p7 % 10;
			int oddSum = int.Parse(v[0].ToString());
			oddSum += int.Parse(v[2].ToString());
			oddSum += int.Parse(v[4].ToString());
			oddSum += int.Parse(v[6].ToString());
			return (evenSum + oddSum) % 10;
		}
		catch
		{
			throw new BarcodeException(13000);
		}
	}

	private char ToBase32Char(string v)
	{
		int num = Convert.ToInt32(v, 2);
		if (num < 10)
		{
			return num.ToString()[0];
		}
		if (num >= 10 && num <= 12)
		{
			return (char)(num + 56);
		}
		if (num >= 13 && num <= 15)
		{
			return (char)(num + 57);
		}
		if (num >= 16 && num <= 20)
		{
			return (char)(num + 58);
		}
		return (char)(num + 59);
	}

	protected override void WriteSymbol()
	{
		AddPattern((string)PatternTable[(object)'*'], Code39Encoder.BarStyle);
		AddBar(false, GetModuleWidth());
		int num = 0;
		try
		{
			num = ComputeCheckDigit(digits);
		}
		catch (Exception ex)
		{
			throw ex;
		}
		string value = digits + num;
		// Nine digits are at most 999999999, below 2^30. So 30 bits always suffice, and they split
		// into six 5-bit groups.
		string text = Convert.ToString(int.Parse(value), 2).PadLeft(30, '0');
		for (int i = 0; i < text.Length; i += 5)
		{
			char c = ToBase32Char(text.Substring(i, 5));
			AddPattern((string)PatternTable[(object)c], Code39Encoder.BarStyle);
			AddBar(false, GetModuleWidth());
		}
		SetCaption(StringTable.GetCachedString(-809518884) + value);
		AddPattern((string)PatternTable[(object)'*'], Code39Encoder.BarStyle);
	}
}
internal sealed partial class CommandInvocation
{
	/// <summary>The drawing commands of the glyph outlines (GlyphFactory).</summary>
	internal enum Command
	{
		Line,
		Arc
	}

	private Command command;

	private object[] arguments;

	public CommandInvocation(Command command, object[] arguments)
	{
		this.command = command;
		this.arguments = arguments;
	}

	internal Command GetCommand()
	{
		return command;
	}

	internal void SetCommand(Command command)
	{
		this.command = command;
	}

	internal object[] GetArguments()
	{
		return arguments;
	}

	internal void SetArguments(object[] arguments)
	{
		this.arguments = arguments;
	}
}
