/*
 * Holds four two-dimensional byte arrays behind plain get and set pairs, with no checks.
 */
namespace Neodynamic.SDK.Barcode;
internal sealed class MatrixHolder
{
    /// <summary>
    /// All four fields start null. Each getter returns the very array reference last passed to its
    /// setter, so changes made through it are shared with its caller.
    /// </summary>
    private byte[,] firstMatrix;
    private byte[,] secondMatrix;
    private byte[,] thirdMatrix;
    private byte[,] fourthMatrix;

    public byte[,] GetFirstMatrix()
    {
        return firstMatrix;
    }

    public void SetFirstMatrix(byte[,] value)
    {
        firstMatrix = value;
    }

    public byte[,] GetSecondMatrix()
    {
        return secondMatrix;
    }

    public void SetSecondMatrix(byte[,] value)
    {
        secondMatrix = value;
    }

    public byte[,] GetThirdMatrix()
    {
        return thirdMatrix;
    }

    public void SetThirdMatrix(byte[,] value)
    {
        thirdMatrix = value;
    }

    public byte[,] GetFourthMatrix()
    {
        return fourthMatrix;
    }

    public void SetFourthMatrix(byte[,] value)
    {
        fourthMatrix = value;
    }
}
