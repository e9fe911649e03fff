/*
 * Static lookup tables of types and named constants: built-in types under their own descriptors,
 * CLR types reached through names read from resources, static utility classes, constant
 * expressions bound to names, and a shared list of type names. Each table is a public static
 * readonly array filled once by its initializer.
 */
using Neodynamic.SDK.Printing;
using System;
using System.Linq;
using System.Linq.Expressions;

internal static class TypeTables
{
    // An explicit static constructor makes the tables load on first use, not when a method that
    // names them is compiled: their names are hidden strings, and ExpressionInterpreter runs without
    // them when its options ask for none.
    static TypeTables()
    {
    }

    /// <summary>
    /// Eighteen descriptors built from the type alone, covering the built-in numeric, text and
    /// boolean types plus object, DateTime, TimeSpan and Guid.
    /// </summary>
    public static readonly TypeDescriptor2[] PrimitiveTypes = new TypeDescriptor2[]
	{
		new TypeDescriptor2(typeof(object)),
		new TypeDescriptor2(typeof(bool)),
		new TypeDescriptor2(typeof(char)),
		new TypeDescriptor2(typeof(string)),
		new TypeDescriptor2(typeof(sbyte)),
		new TypeDescriptor2(typeof(byte)),
		new TypeDescriptor2(typeof(short)),
		new TypeDescriptor2(typeof(ushort)),
		new TypeDescriptor2(typeof(int)),
		new TypeDescriptor2(typeof(uint)),
		new TypeDescriptor2(typeof(long)),
		new TypeDescriptor2(typeof(ulong)),
		new TypeDescriptor2(typeof(float)),
		new TypeDescriptor2(typeof(double)),
		new TypeDescriptor2(typeof(decimal)),
		new TypeDescriptor2(typeof(DateTime)),
		new TypeDescriptor2(typeof(TimeSpan)),
		new TypeDescriptor2(typeof(Guid))
	};

	/// <summary>
	/// Nine name-to-type pairs, and each of these types also appears in PrimitiveTypes, so it can
	/// be reached under two descriptors.
	/// </summary>
	public static readonly TypeDescriptor2[] MappedTypes = new TypeDescriptor2[]
	{
		new TypeDescriptor2(ResourceStrings2.GetString(1460770093), typeof(object)),
		new TypeDescriptor2(ResourceStrings2.GetString(1460770110), typeof(string)),
		new TypeDescriptor2(ResourceStrings2.GetString(1460770051), typeof(char)),
		new TypeDescriptor2(ResourceStrings2.GetString(1460770070), typeof(bool)),
		new TypeDescriptor2(ResourceStrings2.GetString(1460770077), typeof(byte)),
		new TypeDescriptor2(ResourceStrings2.GetString(1460770016), typeof(int)),
		new TypeDescriptor2(ResourceStrings2.GetString(1460770038), typeof(long)),
		new TypeDescriptor2(ResourceStrings2.GetString(1460770045), typeof(double)),
		new TypeDescriptor2(ResourceStrings2.GetString(1460769998), typeof(decimal))
	};

	public static readonly TypeDescriptor2[] UtilityTypes = new TypeDescriptor2[]
	{
		new TypeDescriptor2(typeof(Math)),
		new TypeDescriptor2(typeof(Convert)),
		new TypeDescriptor2(typeof(Enumerable))
	};

	/// <summary>
	/// Names bound to the constants true and false and to the shared null expression.
	/// </summary>
	public static readonly BarcodeSource[] NamedConstants = new BarcodeSource[]
	{
		new BarcodeSource(ResourceStrings2.GetString(1460770000), Expression.Constant(true)),
		new BarcodeSource(ResourceStrings2.GetString(1460769959), Expression.Constant(false)),
		new BarcodeSource(ResourceStrings2.GetString(1460769963), BarcodeConstants.NullExpression)
	};

	/// <summary>
	/// Holds the same array object as BarcodeConstants.Options, so a change to either one's
	/// elements shows in both.
	/// </summary>
	public static readonly string[] TypeNames = BarcodeConstants.Options;
}
