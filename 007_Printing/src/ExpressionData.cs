/*
 * Gathers the inputs for parsing one expression and turns them into an expression tree.
 * BarcodeData holds the expression text, the registry, the return type and the parameters.
 * ExpressionGenerator reads these to set up a DynamicExpresso interpreter: it takes case
 * sensitivity from the registry, references each registered type and sets each named expression,
 * then parses the text. EntryFinder looks one name up in both registry maps.
 */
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
        // A null parameter array becomes an empty one, so GetParameters and the Select in Generate
        // never enumerate null.
        this.parameters = parameters ?? new ExpressionParameter[0];
    }

    internal string GetName() { return name; }
    internal Type GetReturnType() { return returnType; }
    internal MethodRegistry GetRegistry() { return registry; }
    /// <summary>
    /// Each call wraps the registry in a new Settings, so the case rule and comparison are read
    /// from the registry when used, not stored here.
    /// </summary>
    internal Settings GetSettings() { return new Settings(registry); }
    internal IEnumerable<ExpressionParameter> GetParameters() { return parameters; }
    /// <summary>
    /// Returns the same array as GetParameters.
    /// </summary>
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
        // Holds up to two entries: the type definition first, then the named source. It stays
        // empty when neither map has the name.
        ElementCollection r = new ElementCollection();
        TypeDescriptor2 d;
        if (registry.GetDefinitionsByName().TryGetValue(name, out d)) r.Add(d);
        BarcodeSource s;
        if (registry.GetDescriptorsByName().TryGetValue(name, out s)) r.Add(s);
        return r;
    }
}

/// <summary>
/// Parses an expression text with the interpreter of DynamicExpresso.Core, fed with the registry's
/// types and named expressions and with the data's parameters, and returns the parsed tree.
/// </summary>
internal static class ExpressionGenerator
{
    internal static System.Linq.Expressions.Expression Generate(BarcodeData data)
    {
        // An ignore-case registry gives a case-insensitive interpreter; otherwise names must match
        // exactly.
        DynamicExpresso.Interpreter interpreter = new DynamicExpresso.Interpreter(data.GetSettings().IsCaseSensitive() ? DynamicExpresso.InterpreterOptions.None : DynamicExpresso.InterpreterOptions.CaseInsensitive);
        foreach (TypeDescriptor2 type in data.GetResults())
        {
            interpreter.Reference(type.GetTargetType(), type.GetTargetName());
        }
        foreach (BarcodeSource source in data.GetSources())
        {
            interpreter.SetExpression(source.GetName(), source.GetExpression());
        }
        // Parameter order follows the stored array, so the parsed tree's parameters line up with
        // it.
        DynamicExpresso.Parameter[] parameters = data.GetParameters().Select(p => new DynamicExpresso.Parameter(p.Parameter())).ToArray();
        // The stored name is the text that gets parsed. Only the expression tree is returned; no
        // delegate is compiled here.
        return interpreter.Parse(data.GetName(), data.GetReturnType(), parameters).Expression;
    }
}
