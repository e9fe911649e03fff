/// <summary>
/// Attribute carrying four display settings (header, footer, title and an enabled switch) that may
/// be placed on almost any code element, repeatedly, and is not inherited by derived members; each
/// property just reads or writes its field.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Assembly | System.AttributeTargets.Class |
                       System.AttributeTargets.Struct | System.AttributeTargets.Enum |
                       System.AttributeTargets.Method | System.AttributeTargets.Property |
                       System.AttributeTargets.Field | System.AttributeTargets.Event |
                       System.AttributeTargets.Interface | System.AttributeTargets.Parameter |
                       System.AttributeTargets.Delegate,
                       Inherited = false,
                       AllowMultiple = true)]
[System.Runtime.InteropServices.ComVisible(true)]
sealed class DisplayOptionsAttribute : System.Attribute
{
    bool showHeader;
    bool showFooter;
    string title;
    bool enabled;

    /// <summary>
    /// Defaults for a usage that sets no named arguments: header, footer and Enabled all true, and
    /// Title set to the literal text "None", so it reads as a non-null string unless a usage
    /// assigns null.
    /// </summary>
    public DisplayOptionsAttribute()
    {
        showHeader = true;
        showFooter = true;
        title = "None";
        enabled = true;
    }

    public bool ShowHeader
    {
        get { return showHeader; }
        set { showHeader = value; }
    }

    public bool ShowFooter
    {
        get { return showFooter; }
        set { showFooter = value; }
    }


    public string Title
    {
        get { return title; }
        set { title = value; }
    }

    public bool Enabled
    {
        get { return enabled; }
        set { enabled = value; }

    }


}
