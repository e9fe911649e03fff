/// <summary>
/// Holds a position and a text.
/// </summary>
internal struct PlacedText
{
    /// <summary>
    /// Holds the x-coordinate.
    /// </summary>
    private float x;
    /// <summary>
    /// Holds the y-coordinate.
    /// </summary>
    private float y;
    /// <summary>
    /// Holds the text.
    /// </summary>
    private string label;

    /// <summary>
    /// The parameters define the x-,y-coordinates and the text.
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="barType"></param>
    public PlacedText(float x, float y, string barType)
    {
        // The barType argument is stored as the label text.
        this.x = x;
        this.y = y;
        this.label = barType;
    }
    /// <summary>
    /// Used to retrieve or assign the x-coordinate.
    /// </summary>
    public float GetX()
    {
        return this.x;
    }

    public void SetX(float value)
    {
        this.x = value;
    }
    /// <summary>
    /// Used to retrieve or assign the y-coordinate.
    /// </summary>
    public float GetY()
    {
        return this.y;
    }

    public void SetY(float value)
    {
        this.y = value;
    }
    /// <summary>
    /// Used to retrieve or assign the text.
    /// </summary>
    public string GetLabel()
    {
        return this.label;
    }

    public void SetLabel(string value)
    {
        this.label = value;
    }
}
