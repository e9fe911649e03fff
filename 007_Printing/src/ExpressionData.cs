using System;
using System.Collections.Generic;
using System.Linq;
using Neodynamic.SDK.Printing;

/// <summary>
/// What an expression is compiled from: its text (name), the registry of functions and types it
/// may use, the return type and the parameters.
/// </summary>
internal sealed class BarcodeData
{
    internal sealed class Settings
    {
        private readonly MethodRegistry registry;
        internal Settings(MethodRegistry registry) { this.registry = registry; }
        internal bool IsCaseSensitive() { return !registry.IsIgnoreCase(); }
        internal StringComparison GetStringComparison() { return registry.GetComparison(); }
    }

    private readonly string name;
    private readonly MethodRegistry registry;
    private readonly Type returnType;
    private readonly ExpressionParameter[] parameters;

    internal BarcodeData(string name, MethodRegistry registry, Type returnType, ExpressionParameter[] parameters)
    {
        this.name = name;
        this.registry = registry;
        this.returnType = returnType;
        this.parameters = parameters ?? new ExpressionParameter[0];
    }

    internal string GetName() { return name; }
    internal Type GetReturnType() { return returnType; }
    internal MethodRegistry GetRegistry() { return registry; }
    internal Settings GetSettings() { return new Settings(registry); }
    internal IEnumerable<ExpressionParameter> GetParameters() { return parameters; }
    internal IEnumerable<ExpressionParameter> GetArguments() { return parameters; }
    internal IEnumerable<TypeDescriptor2> GetResults() { return registry.GetDefinitionsByName().Values; }
    internal IEnumerable<BarcodeSource> GetSources() { return registry.GetDescriptorsByName().Values; }
    public override string ToString() { return name; }
}

/// <summary>Registry entries (functions and types) found under one name.</summary>
internal sealed class ElementCollection : List<object> { }

internal sealed class EntryFinder
{
    private readonly MethodRegistry registry;

    internal EntryFinder(MethodRegistry registry) { this.registry = registry; }

    internal ElementCollection Find(string name)
    {
        ElementCollection r = new ElementCollection();
        TypeDescriptor2 d;
        if (registry.GetDefinitionsByName().TryGetValue(name, out d)) r.Add(d);
        BarcodeSource s;
        if (registry.GetDescriptorsByName().TryGetValue(name, out s)) r.Add(s);
        return r;
    }
}

/// <summary>
/// Stand-in for the expression language's parser, which is not in the sources: compiling an
/// expression text into a LINQ expression tree is refused.
/// </summary>
internal static class ExpressionGenerator
{
    internal static System.Linq.Expressions.Expression Generate(BarcodeData data)
    {
        throw new NotSupportedException("The expression parser (ExpressionGenerator) is not in the sources: " + data.GetName());
    }
}
