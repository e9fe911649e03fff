/// <summary>
/// One character of human-readable text and the point where it is drawn in the EPS output.
/// </summary>
internal struct PositionedText
{
    private float x;
    private float y;
    private string text;

    public PositionedText(float x, float y, string text)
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
