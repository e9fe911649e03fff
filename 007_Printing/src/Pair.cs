/// <summary>
/// Two integers kept together: CheckDigits uses First as a digit's base and Second as its value.
/// </summary>
internal struct Pair
{
    public int First;
    public int Second;
}
