/*
 * Checks that the uppercased text uses only an allowed character set, then renders it in extended
 * mode with automatic code-set choice, after splicing fixed characters in before positions 0, 8
 * and 11. ParseNumericId turns a 15- or 23-character value into a number, one digit per character.
 */
using Neodynamic.SDK.Barcode;
using System;
namespace Neodynamic.SDK.Barcode;

internal sealed class Code128Barcode : Code128Encoder
{
	internal static string allowedCharset = ResourceStrings.GetString(-1709360451);

	private string upperText = string.Empty;

	public override string GetText()
	{
		return base.GetText();
	}

	public override void SetText(string value)
	{
		// The uppercase copy is checked and kept for RenderBars, while the base receives the value
		// as given.
		this.upperText = value.ToUpperInvariant();
		if (!BarcodeBase.ContainsOnly(this.upperText, Code128Barcode.allowedCharset))
		{
			throw new BarcodeException(11000);
		}
		base.SetText(value);
	}

	protected override void RenderBars()
	{
		this.SetExtendedMode(true);
		char separator = 'É';
		char prefix = 'Ë';
		this.SetCodeSet(Code128.Auto);
		// Needs at least 11 characters or Substring throws; the human-readable text below needs
		// 24.
		base.SetText(prefix + this.upperText.Substring(0, 8) + separator + this.upperText.Substring(8, 3) + prefix + this.upperText.Substring(11));
		base.RenderBars();
		if (this.GetDisplayCode())
		{
			this.SetHumanReadableText(ResourceStrings.GetString(-1709360502) + this.upperText.Substring(8, 16));
		}
	}

	/// <summary>
	/// A 23-character value loses its first 8 characters; any length other than 23 or 15 throws
	/// 13000.
	/// </summary>
	internal static int ParseNumericId(string value)
	{
		string text;
		if (value.Length == 23)
		{
			text = value.Substring(8);
		}
		else
		{
			if (value.Length != 15)
			{
				throw new BarcodeException(13000);
			}
			text = value;
		}
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] >= '0' && text[i] <= '9')
			{
				stringBuilder.Append(text[i]);
			}
			else
			{
				if (text[i] >= 'A' && text[i] <= 'E')
				{
					// Append(int) writes the decimal result: 'A'–'E' give 5–9 (B: 66 − 60 = 6),
					// and 'F'–'O' and 'P'–'Y' each give 0–9.
					stringBuilder.Append((byte)text[i] - 60);
				}
				else
				{
					if (text[i] >= 'F' && text[i] <= 'O')
					{
						stringBuilder.Append((byte)text[i] - 70);
					}
					else
					{
						if (text[i] >= 'P' && text[i] <= 'Y')
						{
							stringBuilder.Append((byte)text[i] - 80);
						}
						else
						{
							// 'Z' appends 0, and any other character, lowercase included, throws
							// 13000.
							if (text[i] != 'Z')
							{
								throw new BarcodeException(13000);
							}
							stringBuilder.Append('0');
						}
					}
				}
			}
		}
		return BarcodeBase.ParseNumber(stringBuilder.ToString());
	}
}
