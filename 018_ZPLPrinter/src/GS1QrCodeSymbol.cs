/*
 * Turns GS1 bracket-coded data into the value of a QR symbol, then lets QrCodeSymbol.BuildSymbol
 * render it, after optional segment checks and a caption.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;


// GS1 QR Code. Ported from part 007.
internal sealed class GS1QrCodeSymbol : QrCodeSymbol
{
    private bool _extendedMode;

    public bool GetUseMatrixMode()
    {
        return this._extendedMode;
    }

    public void SetUseMatrixMode(bool value)
    {
        this._extendedMode = value;
    }

    protected override void BuildSymbol()
    {
        if (GetUseMatrixMode())
            Code128Encoder.ValidateSegments(GetCode());

        if (GetShowCaption() && string.IsNullOrEmpty(GetEncodedOutput()))
            SetHumanReadableText(Code128Encoder.ContractBracketCodes(GetCode()));

        SetInverted(true);

        string data = Code128Encoder.ExpandBracketCodes(GetCode());
        // The expanded data gets a fixed prefix, and each 'È' in it becomes the group separator
        // 0x1D.
        SetValue(ResourceStrings2.GetString(1460779396) + data.Replace('È', '\u001D'));

        base.BuildSymbol();
    }
}
