/*
 * Holds a single text value, empty by default, which the virtual Describe returns unless a
 * subclass overrides it.
 */
using System;

internal class ElementBase
{
    private string m_text = String.Empty;

    public ElementBase()
    {
    }

    public string GetText()
    {
        return this.m_text;
    }

    public void SetText(string value)
    {
        this.m_text = value;
    }

    protected internal virtual string Describe()
    {
        return GetText();
    }
}
