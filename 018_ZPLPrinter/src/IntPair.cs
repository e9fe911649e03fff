/// <summary>
/// Mutable value pair of two integers, set together by the constructor.
/// </summary>
internal struct IntPair
{
    public int First;

    public int Second;

    public IntPair(int first, int second)
    {
        First = first;
        Second = second;
    }
}
