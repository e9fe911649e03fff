/// <summary>
/// Assembly-level attribute, allowed once, holding a flag fixed by the constructor and returned by
/// IsEnabled(), plus a settable Extended property that defaults to true.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
[System.Runtime.InteropServices.ComVisible(true)]
internal sealed class SwitchAttribute : System.Attribute
{
    public SwitchAttribute(bool isStart)
    {
        enabled = isStart;
        extended = true;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public bool Extended
    {
        get
        {
            return extended;
        }
        set
        {
            extended = value;
        }
    }

    private bool enabled;
    private bool extended;
}
