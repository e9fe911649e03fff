namespace Neodynamic.SDK.Barcode;

/// <summary>One character of a laid-out text line and where it starts (EPS text).</summary>
internal sealed class PositionedCharacter
{
	private float x;
	private float y;
	private string text;

	public PositionedCharacter(float x, float y, string text)
	{
		this.x = x;
		this.y = y;
		this.text = text;
	}

	public float GetX() { return x; }
	public float GetY() { return y; }
	public string GetText() { return text; }
}
