using System;

/// <summary>
/// Encodes the value as a DataMatrix with escapes turned on; the source 'È' characters are replaced
/// by the string-table prefix value.
/// </summary>
internal sealed class PrefixedValue : DataMatrixSymbol
{
    #region Constructors (1) 

    public PrefixedValue()
        : base()
    {
    }
    #endregion Constructors 

    #region Overrides (1)

    protected override void RenderModules()
    {
        // The text is taken from the unexpanded Code(), so it must be set before Code() is
        // rewritten below.
        if (DisplayCode() && string.IsNullOrEmpty(GetDisplayText()))
        {
            SetDisplayText(GS1128Barcode.GroupTokens(Code()));
        }

        SetUseEscapes(true);
        string dataToEncode = GS1128Barcode.Expand(Code());

        // Overwrites Code(), so running this method a second time expands the already rewritten
        // value.
        Code(StringTable.Get(1554874959) + dataToEncode.Replace('È'.ToString(), StringTable.Get(1554874959)));

        base.RenderModules();
    }

    #endregion Overrides
}
