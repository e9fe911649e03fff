/*
 * Holds shared read-only values: a LINQ expression constant for null and a four-entry array of
 * option strings read from the resource table.
 */
using Neodynamic.SDK.Printing;
using System.Linq.Expressions;
using System.Text;

internal static class BarcodeConstants
{
    public static readonly Expression NullExpression = Expression.Constant(null);

    public static readonly string[] Options = new string[4]
    {
        ResourceStrings2.GetString(1460769938),
        ResourceStrings2.GetString(1460769933),
        ResourceStrings2.GetString(1460769899),
        ResourceStrings2.GetString(1460769905)
    };
}
