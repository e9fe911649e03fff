/// <summary>
/// Holds a mutable pair of double coordinates behind getter and setter methods, and a sealed class
/// whose instances come only from a private constructor taking a table flag, a kind code and a
/// coefficient array. GetTableValue is the one lookup: table-based instances use the kind code to
/// pick one of four shared static arrays, while the others index their own coefficients.
/// </summary>
internal struct Point2D
{
    private double coordX;
    private double coordY;

    public Point2D(double coordX, double coordY)
    {
        this.coordX = coordX;
        this.coordY = coordY;
    }

    public double GetCoordX()
    {
        return this.coordX;
    }

    public void SetCoordX(double value)
    {
        this.coordX = value;
    }

    public double GetCoordY()
    {
        return this.coordY;
    }

    public void SetCoordY(double value)
    {
        this.coordY = value;
    }
}

internal sealed class FieldVariant
{
    internal static readonly FieldVariant ShortVariantA;
    internal static readonly FieldVariant ShortVariantB;
    internal static readonly FieldVariant ShortVariantC;
    internal static readonly FieldVariant ShortVariantD;
    internal static readonly FieldVariant ShortVariantE;
    internal static readonly FieldVariant ShortVariantF;

    private uint kindCode;
    private int[] coefficients;

    internal bool isTableBased;

    private static int[] tableOne;
    private static int[] tableTwo;
    private static int[] tableThree;
    private static int[] tableFour;

    internal static readonly FieldVariant LongVariantA;
    internal static readonly FieldVariant LongVariantB;
    internal static readonly FieldVariant LongVariantC;
    internal static readonly FieldVariant LongVariantD;
    internal static readonly FieldVariant LongVariantE;
    internal static readonly FieldVariant LongVariantF;

    private FieldVariant(bool tableBased, uint kind, params int[] values)
    {
        this.kindCode = kind;
        this.coefficients = values;
        this.isTableBased = tableBased;
    }

    internal uint GetKindCode()
    {
        return this.kindCode;
    }

    internal int[] GetCoefficients()
    {
        return this.coefficients;
    }

    internal int GetTableValue(int val)
    {
        if (isTableBased) {
            // Kind codes 1 to 4 pick a static table, and val is 1-based, so val 1 reads element 0;
            // any other kind code yields 0.
            if (GetKindCode() == 1)
                return tableOne[val - 1];
            else if (GetKindCode() == 2)
                return tableTwo[val - 1];
            else if (GetKindCode() == 3)
                return tableThree[val - 1];
            else if (GetKindCode() == 4)
                return tableFour[val - 1];
            else
                return 0;
        }
        else {
            // Integer division groups val in runs of 17 after adding 7: val 9 gives 16 / 17 = 0,
            // val 10 gives 17 / 17 = 1 and val 27 gives 34 / 17 = 2.
            return GetCoefficients()[(val + 7) / 17];
        }
    }
}
