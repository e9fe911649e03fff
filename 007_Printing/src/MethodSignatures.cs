using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

/// <summary>
/// Provides a set of static (shared in Visual Basic) methods for reading method signatures and extension methods by reflection.
/// </summary>
internal static class MethodSignatures
{
    /// <summary>
    /// Get the MethodSignature info based on the specified type and parameter names
    /// </summary>
    /// <param name="cppType">type as Type</param>
    /// <param name="names">parameter names as string[]</param>
    /// <returns>MethodSignature instance</returns>
    public static MethodSignature GetMethodSignature(Type cppType, string[] names)
    {

        // The method name comes from a resource string, so it is looked up by name alone; an
        // overloaded name would make GetMethod throw AmbiguousMatchException.
        System.Reflection.MethodInfo method = cppType.GetMethod(ResourceStrings2.GetString(1460769858));
        if (method == null)
        {
            throw new ArgumentException(ResourceStrings2.GetString(1460769643));
        }
        System.Reflection.ParameterInfo[] methodParameters = method.GetParameters();
        ExpressionParameter[] parameters = new ExpressionParameter[methodParameters.Length];
        var inNames2 = names != null && names.Length != 0;

        // Custom names are optional, but when given there must be exactly one per parameter; a
        // null or empty array falls back to the reflected parameter names.
        if (inNames2 && names.Length != parameters.Length)
        {
            throw new ArgumentException(
                string.Format(ResourceStrings2.GetString(1460769630), parameters.Length)
            );
        }

        for (int i = 0; i < parameters.Length; ++i)
        {
            var inName = inNames2 ? names[i] : methodParameters[i].Name;
            var inType = methodParameters[i].ParameterType;
            // Parameters carry only name and type here; the third argument is always null.
            parameters[i] = new ExpressionParameter(inName, inType, null);
        }
        return new MethodSignature(method.ReturnType, parameters);
    }

    /// <summary>
    /// Gets the methods marked with extension attributes of the specified static, non-generic and non-nested type.
    /// </summary>
    public static IEnumerable<MethodInfo> GetExtensionMethods(Type type)
    {
        // A static class is compiled as sealed and abstract, so this test admits only static,
        // non-generic, top-level classes, the only places C# allows extension methods.
        if (type.IsSealed && type.IsAbstract && !type.IsGenericType && !type.IsNested)
        {
            var methods = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
            // The filter is lazy: the attribute check runs each time the result is enumerated.
            return methods.Where(method => method.IsDefined(typeof(System.Runtime.CompilerServices.ExtensionAttribute), false));
        }
        return Enumerable.Empty<MethodInfo>();
    }

    /// <summary>
    /// Holds the return type and the parameters of a method.
    /// </summary>
    internal sealed class MethodSignature
    {
        public MethodSignature(Type returnType, ExpressionParameter[] parameters)
        {
            SetReturnType(returnType);
            SetParameters(parameters);
        }
        public Type ReturnType()
        {
            return returnType;
        }
        private void SetReturnType(Type val)
        {
            returnType = val;
        }
        public ExpressionParameter[] Parameters()
        {
            return parameters;
        }
        private void SetParameters(ExpressionParameter[] val)
        {
            parameters = val;
        }
        private Type returnType;
        private ExpressionParameter[] parameters;
    }
}
