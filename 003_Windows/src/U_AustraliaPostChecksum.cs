using System;

/// <summary>
/// Check digit of the Australia Post domestic eParcel barcode: the GS1-128 modulus 10 digit over
/// the code's digits.
/// </summary>
internal static class U_AustraliaPostChecksum
{
    internal static int GetDomesticEParcelChecksum(string code)
    {
        if (string.IsNullOrEmpty(code))
            throw new ArgumentException("The code is empty.");
        return Modulus10Checksum.Calculate(code);
    }
}
