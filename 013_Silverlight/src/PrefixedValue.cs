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
        // Text is taken from the unexpanded CodeValue, so it must be set before CodeValue is
        // rewritten below.
        if (AutosizeBarsMode && string.IsNullOrEmpty(Text))
        {
            Text = BarcodeEncoder3.GroupTokens(CodeValue);
        }

        SetUseEscapes(true);
        string dataToEncode = BarcodeEncoder3.Expand(CodeValue);

        // Overwrites CodeValue, so running this method a second time expands the already rewritten
        // value.
        CodeValue = StringTable.Get(1554874959) + dataToEncode.Replace('È'.ToString(), StringTable.Get(1554874959));

        base.RenderModules();
    }

    #endregion Overrides
}
