using System;

/// <summary>
/// Modulus 10 check digit with weights 3 and 1 from the rightmost digit (the GS1 rule). Only
/// digits take part; any other character is skipped.
/// </summary>
internal static class Modulus10Checksum
{
    internal static int Calculate(string code)
    {
        int sum = 0;
        bool weightThree = true;
        for (int i = code.Length - 1; i >= 0; i--)
        {
            char c = code[i];
            if (c < '0' || c > '9')
                continue;
            sum += (c - '0') * (weightThree ? 3 : 1);
            weightThree = !weightThree;
        }
        return (10 - sum % 10) % 10;
    }
}
