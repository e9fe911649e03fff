/// <summary>
/// Mutable value type grouping one char with three int fields; it holds no logic.
/// </summary>
internal struct CharacterMetrics
{
    public int position;
    public int length;
    public int count;
    public char symbol;
}
