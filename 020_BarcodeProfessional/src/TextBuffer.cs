/// <summary>
/// Holds a string, empty by default, and exposes it through ReadText, which subclasses may
/// override.
/// </summary>
internal class TextBuffer {
    private string text = string.Empty;
    public TextBuffer() {
    }
    public string GetText() {
        return text;
    }
    public void SetText(string value) {
        text = value;
    }
    protected internal virtual string ReadText() {
        return GetText();
    }
}
