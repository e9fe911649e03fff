/// <summary>
/// Attribute that can be placed on almost any target, several times on the same target and without
/// being inherited. It carries four settable values: Enabled, Strict and Optional default to true
/// and Label to a resource string.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Assembly | System.AttributeTargets.Class | System.AttributeTargets.Struct | System.AttributeTargets.Enum | System.AttributeTargets.Method | System.AttributeTargets.Property | System.AttributeTargets.Field | System.AttributeTargets.Event | System.AttributeTargets.Interface | System.AttributeTargets.Parameter | System.AttributeTargets.Delegate, AllowMultiple = true, Inherited = false)]
[System.Runtime.InteropServices.ComVisible(true)]
internal sealed class LayoutAttribute : System.Attribute
{
    /// <summary>
    /// Defaults are set here because named arguments in an attribute usage assign the properties
    /// after the constructor runs and override these values.
    /// </summary>
    public LayoutAttribute()
        : base()
    {
        enabled = true;
        strict = true;
        // Label starts as a resource string rather than null, so it is non-null unless a caller
        // assigns null.
        label = ResourceStrings.GetString(1721506578);
        optional = true;
    }

    public bool Enabled
    {
        get
        {
            return enabled;
        }
        set
        {
            enabled = value;
        }
    }

    public bool Strict
    {
        get
        {
            return strict;
        }
        set
        {
            strict = value;
        }
    }

    public string Label
    {
        get
        {
            return label;
        }
        set
        {
            label = value;
        }
    }

    public bool Optional
    {
        get
        {
            return optional;
        }
        set
        {
            optional = value;
        }
    }

    private bool enabled;
    private bool strict;
    private string label;
    private bool optional;
}
