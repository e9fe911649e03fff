/*
 * Draws a digit string as bars of two widths: a start pattern, each digit's five-element pattern
 * with a narrow space after each element, an optional check digit, and a stop pattern. Initialize
 * accepts only digit text before calling RenderBars. AddPattern pairs each width letter with a 'b'
 * or 'w' in its second argument.
 */
using System;
using System.Collections;
using System.Globalization;
using Neodynamic.ReportingServices;

internal class PostnetEncoder : BarcodeEncoder
{
	/// <summary>
	/// Maps each digit character to a five-element pattern of 'w' and 'n'; filled by
	/// InitializePatterns when the encoder is made, and RenderBars assumes every digit is present.
	/// </summary>
	protected Hashtable BarPatterns;

	public static string NumericPattern = "^\\d{1,}$";

	public PostnetEncoder()
	{
		InitializePatterns();
	}

	internal override void Initialize()
	{
		if (GetText() == null || GetText().Length == 0) throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

		if (!IsMatchPattern(GetText(), PostnetEncoder.NumericPattern))
		{
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}

		base.Initialize();

		RenderBars();
	}

	/// <summary>
	/// Walks from the last digit, giving weight 3 and 1 in turn, and returns the amount up to the
	/// next multiple of 10. For "123": (3 + 1) * 3 + 2 = 14, so the result is 6. Any failure,
	/// including a parse error, comes out as CHECKSUM_GEN_FAILED.
	/// </summary>
	public int ComputeCheckDigit()
	{
		try
		{
			if (GetText() != null && GetText().Length > 0)
			{
				int k = 0;
				int o = 0;
				bool w = true;
				int r;
				int m;

				for (r = 0, m = GetText().Length - 1; m >= 0; m--)
				{
					if (w)
					{
						o += (int.Parse(GetText()[m].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
					}
					else
					{
						k += (int.Parse(GetText()[m].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
					}
					w = !w;
				}

				r = o * 3 + k;
				int t = r % 10;
				if (t != 0) t = 10 - t;
				return t;
			}
			else
			{
				throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
			}
		}
		catch
		{
			throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
		}
	}

	protected virtual void RenderBars()
	{
		string h = "wnwnnn";
		string g = "bwbwbw";

		AddPattern(h, g);

		int i;
		string s;
		int j;

		for (j = 0; j < GetText().Length; j++)
		{
			s = (string)BarPatterns[GetText()[j]];

			for (i = 0; i < s.Length; i++)
			{
				AddPattern(s[i].ToString(CultureInfo.InvariantCulture), "b");
				AddPattern("n", "w");
			}
		}

		// The check digit is drawn and saved with SetTag only when GetIsReversed is true.
		if (GetIsReversed())
		{
			char n;

			try
			{
				n = char.Parse(ComputeCheckDigit().ToString(CultureInfo.InvariantCulture));
				s = (string)BarPatterns[n];

				for (i = 0; i < s.Length; i++)
				{
					AddPattern(s[i].ToString(CultureInfo.InvariantCulture), "b");
					AddPattern("n", "w");
				}

				SetTag(n);

			}
			catch (Exception q)
			{
				throw (q);
			}
		}

		AddPattern("wnnnw", "bwbwb");

		// The result text includes the saved check digit only when the symbol is reversed and
		// GetShowFull is set.
		if (GetShowCheck())
		{
			if (GetIsReversed() && GetShowFull())
			{
				SetResult(GetText() + GetTag().ToString());
			}
			else
			{
				SetResult(GetText());
			}
		}
	}

	protected virtual void InitializePatterns()
	{
		BarPatterns = new Hashtable();
		BarPatterns.Add('0', "nnwwn");
		BarPatterns.Add('1', "wnnnw");
		BarPatterns.Add('2', "nwnnw");
		BarPatterns.Add('3', "wwnnn");
		BarPatterns.Add('4', "nnwnw");
		BarPatterns.Add('5', "wnwnn");
		BarPatterns.Add('6', "nwwnn");
		BarPatterns.Add('7', "nnnww");
		BarPatterns.Add('8', "wnnwn");
		BarPatterns.Add('9', "nwnwn");
	}
}
