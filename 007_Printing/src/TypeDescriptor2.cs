/*
 * Pairs a System.Type with a display name and the list of methods that
 * MethodSignatures.GetExtensionMethods returns for that type, and fixes all three at construction.
 * One constructor takes an explicit label and the other uses the type's Name. Both reject a null
 * type before anything is stored.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

internal sealed class TypeDescriptor2
{
    public TypeDescriptor2(string label, System.Type template)
    {
        // A whitespace-only label is rejected as well as a null or empty one, and each case throws
        // ArgumentNullException.
        if (string.IsNullOrWhiteSpace(label))
        {
            throw new System.ArgumentNullException(ResourceStrings2.GetString(1460769674));
        }

        if (template == null)
        {
            throw new System.ArgumentNullException(ResourceStrings2.GetString(1460769681));
        }

        SetTargetType(template);
        SetTargetName(label);
        // ToList runs the lookup once and copies the result, and GetTargetMethods hands out this
        // same list instance rather than a fresh copy.
        SetTargetMethods(MethodSignatures.GetExtensionMethods(template).ToList<MethodInfo>());
    }

    public TypeDescriptor2(System.Type template)
    {
        if (template == null)
        {
            throw new System.ArgumentNullException(ResourceStrings2.GetString(1460769636));
        }

        SetTargetType(template);
        SetTargetName(template.Name);
        SetTargetMethods(MethodSignatures.GetExtensionMethods(template).ToList<MethodInfo>());
    }

    public System.Type GetTargetType()
    {
        return targetType;
    }

    private void SetTargetType(System.Type template)
    {
        targetType = template;
    }

    public string GetTargetName()
    {
        return targetName;
    }

    private void SetTargetName(string label)
    {
        targetName = label;
    }

    public IList<MethodInfo> GetTargetMethods()
    {
        return targetMethods;
    }

    private void SetTargetMethods(IList<MethodInfo> methodsDict)
    {
        targetMethods = methodsDict;
    }

    private System.Type targetType;

    private string targetName;

    private IList<MethodInfo> targetMethods;
}
