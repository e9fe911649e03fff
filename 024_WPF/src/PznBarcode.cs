/// <summary>
/// PZN (Pharmazentralnummer), ported from part 020's twin: Code 39 characters of '-', the digits
/// and a modulo 11 check digit between the '*' start and stop characters. The weights rise from
/// 1, or from 2 for six digits (PZN 7); a remainder of 10 cannot be written.
/// </summary>
internal sealed class PznBarcode : Code39Encoder
{
    public PznBarcode()
    {
        SetExtendedMode(false);
    }

    public override bool IsValidInput(string data)
    {
        if (data.Length < 6 || data.Length > 7)
            return false;
        foreach (char c in data)
        {
            if (c < '0' || c > '9')
                return false;
        }
        return true;
    }

    protected internal override char ComputeChecksum()
    {
        int weightOffset = GetText().Length == 6 ? 2 : 1;
        int sum = 0;
        for (int i = 0; i < GetText().Length; i++)
            sum += (GetText()[i] - '0') * (i + weightOffset);
        int check = sum % 11;
        if (check == 10)
            throw new BarcodeException(13000);
        return (char)('0' + check);
    }

    protected override void WriteSymbol()
    {
        char check = ComputeChecksum();
        string characters = StartCharacter().ToString() + "-" + GetText() + check;
        foreach (char c in characters)
        {
            AddPattern((string)PatternTable[c], BarStyle);
            AddBar(false, GetModuleWidth());
        }
        AddPattern((string)PatternTable[StopCharacter()], BarStyle);
        SetTag(check);

        if (GetRightAligned())
        {
            if (GetShowGuards())
                SetCaption("-" + GetText() + check);
            else
                SetCaption("-" + GetText());
        }
    }
}
