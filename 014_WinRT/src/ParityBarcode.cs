/*
 * Validates a single value and appends the one pattern of six that the value selects, after the
 * base class has built its own bars. Content(value) stores the value in a private field and throws
 * if it does not match AllowedChars; the value is not passed to the base class. Build must
 * therefore run after Content has been set.
 */
using System;
using System.Text;

internal sealed class ParityBarcode : BarcodeBase
{
	private String[] patterns = { ResourceStrings.GetString(1721530605), ResourceStrings.GetString(1721530523), ResourceStrings.GetString(1721530505), ResourceStrings.GetString(1721530503), ResourceStrings.GetString(1721530549), ResourceStrings.GetString(1721530531) };
	private String digit = String.Empty;

	public ParityBarcode() { }

	protected static String Prefix = ResourceStrings.GetString(1721519652);
	internal static String AllowedChars = ResourceStrings.GetString(1721532241);

	public override String Content()
	{
	    return base.Content();
	}

	public override void Content(String value)
	{
		digit = value;
		if (!BarcodeBase.IsMatch(digit, AllowedChars))
		{
                throw new Exception(ResourceStrings.GetString(1721532224));
		}
	}

	internal override void Build()
	{
		base.Build();

		// Example: "3" selects patterns[2]. Only "1" to "6" fall inside the array; "0" or "7"
		// throws IndexOutOfRangeException, and a non-numeric value throws FormatException.
		int index = Int32.Parse(digit) - 1; // -1 due to C# array starting on 0 instead of 1
		AppendPattern(patterns[index], Prefix);
	}
}
