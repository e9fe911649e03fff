/// <summary>
/// Plain mutable value type holding a row, a column, an offset and a marker character.
/// </summary>
internal struct BarSegment
{
    public int Row;
    public int Column;
    public int Offset;
    public char Marker;
}
