/*
 * Holds two name-keyed dictionaries, a set of MethodInfo objects and a resolution mode. Case
 * sensitivity is fixed in the constructor and cannot change afterwards, because its setter and
 * those of the comparer and comparison are private. The getters return the live collections, so
 * callers add and remove entries directly.
 */
using Neodynamic.SDK.Printing;
using System;
using System.Collections.Generic;
using System.Reflection;

internal sealed class MethodRegistry
{
    private readonly Dictionary<string, BarcodeSource> descriptorsByName;
    private readonly Dictionary<string, TypeDescriptor2> definitionsByName;
    private readonly HashSet<MethodInfo> methodSet;
    private bool ignoreCase;
    private StringComparison comparison;
    private IEqualityComparer<string> comparer;
    private ResolutionMode resolutionMode;

    public MethodRegistry(bool caseInsensitive)
    {
        this.SetIgnoreCase(caseInsensitive);

        // Both dictionaries share this invariant-culture comparer. With caseInsensitive true,
        // "Code" and "CODE" are the same key, so adding both throws ArgumentException.
        StringComparer stringComparer = this.IsIgnoreCase() ? StringComparer.InvariantCultureIgnoreCase : StringComparer.InvariantCulture;
        this.SetComparer(stringComparer);
        // Kept in step with the comparer, so a caller using GetComparison matches names the same
        // way the dictionaries do.
        this.SetComparison(this.IsIgnoreCase() ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture);
        this.descriptorsByName = new Dictionary<string, BarcodeSource>(this.GetComparer());
        this.definitionsByName = new Dictionary<string, TypeDescriptor2>(this.GetComparer());
        this.methodSet = new HashSet<MethodInfo>();
        // The resolution mode starts at ResolutionMode.Null and is the only setting with a public
        // setter.
        this.SetResolutionMode(ResolutionMode.Null);
    }
    public IDictionary<string, TypeDescriptor2> GetDefinitionsByName() =>
        this.definitionsByName;
    public IDictionary<string, BarcodeSource> GetDescriptorsByName() =>
        this.descriptorsByName;
    public HashSet<MethodInfo> GetMethodSet() =>
        this.methodSet;
    public bool IsIgnoreCase() =>
        this.ignoreCase;
    private void SetIgnoreCase(bool value) =>
        this.ignoreCase = value;
    public StringComparison GetComparison() =>
        this.comparison;
    private void SetComparison(StringComparison value) =>
        this.comparison = value;
    public IEqualityComparer<string> GetComparer() =>
        this.comparer;
    private void SetComparer(IEqualityComparer<string> value) =>
        this.comparer = value;
    public ResolutionMode GetResolutionMode() =>
        this.resolutionMode;
    public void SetResolutionMode(ResolutionMode value) =>
        this.resolutionMode = value;
}
