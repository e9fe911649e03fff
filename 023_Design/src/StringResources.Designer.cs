using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;

[System.Diagnostics.DebuggerNonUserCode(), System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class StringResources
{
    private static System.Resources.ResourceManager resourceManager;
    private static System.Globalization.CultureInfo resourceCulture;

    internal StringResources()
    {
    }

    internal static System.Resources.ResourceManager GetResourceManager()
    {
        if (object.ReferenceEquals(resourceManager, null))
        {
            resourceManager = new System.Resources.ResourceManager(ResourceStrings.LookupString(-1963417655), typeof(StringResources).Assembly);
        }
        return resourceManager;
    }

    internal static System.Globalization.CultureInfo GetCulture()
    {
        return resourceCulture;
    }

    internal static void SetCulture(System.Globalization.CultureInfo culture)
    {
        resourceCulture = culture;
    }
}
