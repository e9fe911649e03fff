using System;
using Neodynamic.ReportingServices;

/// <summary>
/// MICR E-13B line: one box per character, which BarcodeRenderer fills with the character's
/// glyph (BarShapeRenderer). Widths and spacings are per character, the last value repeating;
/// a character is 0.091 inch wide and 0.117 inch high (GetBarWidth) unless set, and the next one
/// starts 0.125 inch on. Ported from part 001's WidthBarcode; the characters accepted are those
/// BarShapeRenderer draws, and the space.
/// </summary>
internal sealed class MicrE13BBarcode : BarcodeEncoder
{
	internal static string ValidationPattern = "^[0-9A-D#$@\\[\\]\\- ]+$";

	private double[] barWidths;
	private double[] spaceWidths;

	public void SetBarWidths(double[] value) { barWidths = value; }
	public void SetSpaceWidths(double[] value) { spaceWidths = value; }

	public override string GetText() { return base.GetText(); }

	public override void SetText(string value) { base.SetText(value.ToUpper()); }

	internal override void Initialize()
	{
		if (GetText() == null || GetText().Length == 0)
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
		if (!IsMatchPattern(GetText(), ValidationPattern))
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

		base.Initialize();

		double height = GetBarWidth() > 0 ? GetBarWidth() : 0.117;
		int n = GetText().Length;
		double[] widths = Spread(barWidths, n);
		double[] spaces = Spread(spaceWidths, n);
		double x = 0;
		for (int i = 0; i < n; i++)
		{
			GetOrCreateBars().GetElements().Add(new BoundingBox(x, 0, widths[i] > 0 ? widths[i] : 0.091, height));
			x += spaces[i] != 0 ? spaces[i] : 0.125;
		}
		if (GetShowCheck())
			SetResult(GetText());
	}

	/// <summary>One value per character: the given values, the last one repeated; zeros when none.</summary>
	private static double[] Spread(double[] values, int n)
	{
		double[] result = new double[n];
		if (values != null && values.Length > 0)
			for (int i = 0; i < n; i++)
				result[i] = values[Math.Min(i, values.Length - 1)];
		return result;
	}
}
