/// <summary>
/// Holds a string that starts empty; GetDisplayText returns it unchanged unless a subclass
/// overrides it.
/// </summary>
internal class TextHolder
{
    private string text = string.Empty;

    public TextHolder()
    {
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }

    protected internal virtual string GetDisplayText()
    {
        return this.GetText();
    }

}
