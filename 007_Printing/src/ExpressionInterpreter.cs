/*
 * Keeps a registry of named constants, expressions and type descriptors, plus a set of expression
 * visitors, and turns a named expression into a CompiledExpression. The constructor reads
 * BuilderOptions flags to set the registry's case mode and choose which built-in tables to load,
 * then adds one RestrictedExpressionVisitor. The Add methods fill the registry and return the same
 * instance, so calls can be chained. Compile wraps the name, registry, return type and parameters
 * in BarcodeData, has ExpressionGenerator build an expression, passes it through every visitor,
 * and wraps the result.
 */
using Neodynamic.SDK.Printing;
internal sealed class ExpressionInterpreter
{
    internal readonly MethodRegistry registry;
    /// <summary>
    /// HashSet enumeration order is not guaranteed, so when several visitors are present Compile
    /// may apply them in any order.
    /// </summary>
    private readonly System.Collections.Generic.ISet<System.Linq.Expressions.ExpressionVisitor> visitors = new System.Collections.Generic.HashSet<System.Linq.Expressions.ExpressionVisitor>();

    public ExpressionInterpreter(BuilderOptions options)
    {
        // Each flag is tested with its own mask, so options can be combined. For example,
        // IgnoreCase | Constants loads only the named constants, into a case-insensitive registry.
        bool ignoreCase = (options & BuilderOptions.IgnoreCase) == BuilderOptions.IgnoreCase;
        registry = new MethodRegistry(ignoreCase);
        // Constants go through AddEntries and so through AddEntry, so a table name that is also in
        // TypeTables.TypeNames makes the constructor throw.
        if ((options & BuilderOptions.Constants) == BuilderOptions.Constants)
        {
            AddEntries(TypeTables.NamedConstants);
        }

        // One flag loads two tables. A later descriptor with the same target name overwrites an
        // earlier one, so MappedTypes wins over PrimitiveTypes on clashes.
        if ((options & BuilderOptions.PrimitiveTypes) == BuilderOptions.PrimitiveTypes)
        {
            AddMethods(TypeTables.PrimitiveTypes);
            AddMethods(TypeTables.MappedTypes);
        }

        if ((options & BuilderOptions.UtilityTypes) == BuilderOptions.UtilityTypes)
        {
            AddMethods(TypeTables.UtilityTypes);
        }

        // Added whatever the options are; RemoveBuiltInVisitor, or editing the set returned by
        // GetVisitors, takes it out again.
        visitors.Add(new RestrictedExpressionVisitor());
    }

    public bool IsEnabled()
    {
        // Reports the registry's ignore-case flag, which the constructor set from
        // BuilderOptions.IgnoreCase.
        return registry.IsIgnoreCase();
    }

    public System.Collections.Generic.IEnumerable<TypeDescriptor2> GetMethodEntries()
    {
        System.Collections.Generic.IDictionary<string, TypeDescriptor2> definitions = registry.GetDefinitionsByName();
        // ToList copies the values into a new list, so later Add calls do not change a list that
        // was already returned.
        return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(definitions, entry => entry.Value));
    }

    /// <summary>
    /// Same snapshot approach as GetMethodEntries, over the name-keyed BarcodeSource entries that
    /// AddEntry fills.
    /// </summary>
    public System.Collections.Generic.IEnumerable<BarcodeSource> GetTypeEntries()
    {
        System.Collections.Generic.IDictionary<string, BarcodeSource> descriptors = registry.GetDescriptorsByName();
        return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(descriptors, entry => entry.Value));
    }

    public ResolutionMode GetRoot()
    {
        return registry.GetResolutionMode();
    }

    /// <summary>
    /// Changes the mode on the shared registry, so it affects every later compile and Find on this
    /// instance.
    /// </summary>
    public ExpressionInterpreter UseRoot(ResolutionMode mode)
    {
        registry.SetResolutionMode(mode);
        return this;
    }

    /// <summary>
    /// Returns the live set, not a copy, so visitors added or removed through it change what
    /// Compile applies.
    /// </summary>
    public System.Collections.Generic.ISet<System.Linq.Expressions.ExpressionVisitor> GetVisitors()
    {
        return visitors;
    }

    public ExpressionInterpreter RemoveBuiltInVisitor()
    {
        System.Collections.Generic.ISet<System.Linq.Expressions.ExpressionVisitor> current = GetVisitors();
        // Removes only the first RestrictedExpressionVisitor found, and does nothing when none
        // remain.
        System.Linq.Expressions.ExpressionVisitor builtIn = System.Linq.Enumerable.FirstOrDefault(current, visitor => visitor is RestrictedExpressionVisitor);
        if (builtIn != null)
        {
            GetVisitors().Remove(builtIn);
        }

        return this;
    }

    public ExpressionInterpreter AddDelegate(string name, System.Delegate value)
    {
        return AddConstant(name, value);
    }

    public ExpressionInterpreter AddConstant(string name, object value)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            throw new System.ArgumentNullException(ResourceStrings2.GetString(1460770248));
        }

        // Without an explicit type, Expression.Constant takes the value's runtime type, or object
        // for null. The three-argument overload fixes the type.
        return AddExpression(name, System.Linq.Expressions.Expression.Constant(value));
    }

    public ExpressionInterpreter AddConstant(string name, object value, System.Type type)
    {
        if (type == null)
        {
            throw new System.ArgumentNullException(ResourceStrings2.GetString(1460770271));
        }

        if (string.IsNullOrWhiteSpace(name))
        {
            throw new System.ArgumentNullException(ResourceStrings2.GetString(1460770210));
        }

        return AddExpression(name, System.Linq.Expressions.Expression.Constant(value, type));
    }

    public ExpressionInterpreter AddExpression(string name, System.Linq.Expressions.Expression expression)
    {
        return AddEntry(new BarcodeSource(name, expression));
    }

    public ExpressionInterpreter AddEntries(System.Collections.Generic.IEnumerable<BarcodeSource> entries)
    {
        foreach (BarcodeSource entry in entries)
        {
            AddEntry(entry);
        }

        return this;
    }

    public ExpressionInterpreter AddEntry(BarcodeSource entry)
    {
        if (entry == null)
        {
            throw new System.ArgumentNullException(ResourceStrings2.GetString(1460770217));
        }

        // Names listed in TypeTables.TypeNames are reserved and rejected with
        // InvalidOperationException.
        if (System.Linq.Enumerable.Contains(TypeTables.TypeNames, entry.GetName()))
        {
            throw new System.InvalidOperationException(entry.GetName() + ResourceStrings2.GetString(1460770236));
        }

        // Indexer assignment, so an entry with an existing name replaces the old one rather than
        // being rejected.
        registry.GetDescriptorsByName()[entry.GetName()] = entry;
        return this;
    }

    public ExpressionInterpreter AddType(System.Type type)
    {
        if (type == null)
        {
            throw new System.ArgumentNullException(ResourceStrings2.GetString(1460770194));
        }

        // Uses type.Name, which has no namespace; AddNamedType lets a caller choose a different
        // name.
        return AddNamedType(type, type.Name);
    }

    public ExpressionInterpreter AddMethods(System.Collections.Generic.IEnumerable<TypeDescriptor2> descriptors)
    {
        if (descriptors == null)
        {
            throw new System.ArgumentNullException(ResourceStrings2.GetString(1460770201));
        }

        foreach (TypeDescriptor2 descriptor in descriptors)
        {
            AddMethod(descriptor);
        }

        return this;
    }

    public ExpressionInterpreter AddNamedType(System.Type type, string name)
    {
        return AddMethod(new TypeDescriptor2(name, type));
    }

    public ExpressionInterpreter AddMethod(TypeDescriptor2 descriptor)
    {
        if (descriptor == null)
        {
            throw new System.ArgumentNullException(ResourceStrings2.GetString(1460770156));
        }

        // Replaces any earlier descriptor with the same target name, but does not take that
        // descriptor's methods back out of the method set.
        registry.GetDefinitionsByName()[descriptor.GetTargetName()] = descriptor;
        foreach (System.Reflection.MethodInfo method in descriptor.GetTargetMethods())
        {
            registry.GetMethodSet().Add(method);
        }

        return this;
    }

    public CompiledExpression CreateCall(string name, ExpressionParameter[] parameters)
    {
        return CreateCall(name, typeof(void), parameters);
    }

    public CompiledExpression CreateCall(string name, System.Type returnType, ExpressionParameter[] parameters)
    {
        return Compile(name, returnType, parameters);
    }

    /// <summary>
    /// The delegate type's signature supplies the return type and parameter list, with
    /// parameterNames naming the parameters.
    /// </summary>
    public CompiledExpression CreateDelegateCall<TDelegate>(string name, string[] parameterNames)
    {
        MethodSignatures.MethodSignature signature = MethodSignatures.GetMethodSignature(typeof(TDelegate), parameterNames);
        return Compile(name, signature.ReturnType(), signature.Parameters());
    }

    public object Invoke(string name, ExpressionParameter[] parameters)
    {
        return Invoke(name, typeof(void), parameters);
    }

    public T Invoke<T>(string name, ExpressionParameter[] parameters)
    {
        return (T)Invoke(name, typeof(T), parameters);
    }

    /// <summary>
    /// Builds a fresh CompiledExpression on every call; keeping CreateCall's result avoids
    /// compiling again.
    /// </summary>
    public object Invoke(string name, System.Type returnType, ExpressionParameter[] parameters)
    {
        return CreateCall(name, returnType, parameters).Invoke(parameters);
    }

    public ElementCollection Find(string name)
    {
        // A new EntryFinder over the shared registry on each call, so it sees every entry added up
        // to that point.
        EntryFinder finder = new EntryFinder(registry);
        return finder.Find(name);
    }

    private CompiledExpression Compile(string name, System.Type returnType, ExpressionParameter[] parameters)
    {
        BarcodeData data = new BarcodeData(name, registry, returnType, parameters);
        System.Linq.Expressions.Expression expression = ExpressionGenerator.Generate(data);
        // Each visitor receives the previous visitor's output, so one that rewrites nodes changes
        // what later ones see.
        foreach (System.Linq.Expressions.ExpressionVisitor visitor in GetVisitors())
        {
            expression = visitor.Visit(expression);
        }

        return new CompiledExpression(expression, data);
    }
}
