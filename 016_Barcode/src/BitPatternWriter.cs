using System;
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

internal sealed class BitPatternWriter : BarcodeBase
{
    static int[] odds = new int[] { 403, 365, 427, 471 };

    FIM _mode = FIM.A;

    private string GetBitString(FIM mode)
    {
        // odds holds one entry per FIM mode, indexed by the enum value. Leading zeros are dropped,
        // so the pattern length depends on the stored value.
        return Convert.ToString(odds[(int)mode], 2);
    }

    internal override void Validate()
    {
        base.Validate();

        string s = GetBitString(GetPattern());

        //add symbols
        for (int i = 0; i < s.Length; i++)
        {
            // Each bit becomes one bar of X width: '1' draws a bar, '0' leaves a space.
            AddVBar(s[i] == '1', XWeightedSize);
        }
    }

    #region Public Methods

    /// <summary>
    /// Gets the Flag Identifier Mode (FIM).
    /// </summary>
    public FIM GetPattern()
    {
        return _mode;
    }

    /// <summary>
    /// Sets the Flag Identifier Mode (FIM).
    /// </summary>
    public void SetPattern(FIM value)
    {
        _mode = value;
    }

    #endregion
}
