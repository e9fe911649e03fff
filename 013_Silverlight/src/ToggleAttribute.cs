/// <summary>
/// Assembly-level attribute, allowed once per assembly, holding a flag fixed by its constructor and
/// readable only through GetFlag, plus a settable Enabled switch that starts true.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Assembly,
                       Inherited = false,
                       AllowMultiple = false)]
[System.Runtime.InteropServices.ComVisible(true)]
sealed class ToggleAttribute : System.Attribute
{
    bool flag;
    bool enabled;

    public ToggleAttribute(bool flag)
    {
        this.flag = flag;
        this.enabled = true;
    }

    public bool GetFlag()
    {
        return flag;
    }
    
    public bool Enabled
    {
        get { return enabled; }
        set { enabled = value; }
    }
}
