/*
 * Subclasses QrCodeBarcode so that SetText stores a validated, check-digit-adjusted string in
 * _data, and DrawModules builds the drawn text from it. DrawModules writes a fixed prefix, then
 * _data, then a check character computed over both. When GetAddChecksum is true, it also wraps the
 * result in header and trailer pieces and enables escapes. After base drawing, if GetRightAligned
 * is true, the base text is wrapped on both sides and the caption is set from it.
 */
using System;
using System.Text;
using Neodynamic.WPF;

internal sealed class HibcPasQRCodeBarcode : QrCodeBarcode
{
    /// <summary>
    /// Returned by GetAddChecksum; when true, DrawModules wraps the encoded text in extra header
    /// and trailer pieces.
    /// </summary>
    bool _appendStartStopChars = false;
    bool _cleanString = true;

    string _data = String.Empty;

    public HibcPasQRCodeBarcode() : base() { }


    public bool GetHumanReadable()
    {
        return _cleanString;
    }

    public void SetHumanReadable(bool value)
    {
        _cleanString = value;
    }


    public bool GetAddChecksum()
    {
        return _appendStartStopChars;
    }

    public void SetAddChecksum(bool value)
    {
        _appendStartStopChars = value;
    }

    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        _data = Code39Helper.ApplyCheckDigit(value, StringTable.GetCachedString(-809528211));

        // A match against any one of the four patterns is enough; otherwise BarcodeException 11000
        // is thrown.
        if (BarcodeSymbology.MatchesPattern(_data, StringTable.GetCachedString(-809528204)) || (BarcodeSymbology.MatchesPattern(_data, StringTable.GetCachedString(-809528084)) || BarcodeSymbology.MatchesPattern(_data, StringTable.GetCachedString(-809528183)) || BarcodeSymbology.MatchesPattern(_data, StringTable.GetCachedString(-809506011))))
        {
            base.SetText(_data);
        }
        else
            throw new BarcodeException(11000);
    }


    protected override void DrawModules()
    {
        StringBuilder fullData = new StringBuilder(StringTable.GetCachedString(-809528211));
        fullData.Append(_data);
        // The check character covers the prefix as well as _data.
        fullData.Append(Code39Helper.ComputeCheckChar(fullData.ToString()));

        base.SetText(fullData.ToString());

        if (GetAddChecksum())
        {
            string dataSeparator = StringTable.GetCachedString(-809527892);
            string padChar = StringTable.GetCachedString(-809527932);
            base.SetText(StringTable.GetCachedString(-809527920) + dataSeparator + StringTable.GetCachedString(-809527906) + StringTable.GetCachedString(-809527880) + base.GetText() + dataSeparator + padChar);
            // Escapes are enabled only on this path, and this class never disables them.
            SetEscapeEnabled(true);
        }

        base.DrawModules();

        if (GetRightAligned())
        {
            // This wrapping runs after base.DrawModules has already been called with the unwrapped
            // text.
            base.SetText(StringTable.GetCachedString(-809519664) + base.GetText() + StringTable.GetCachedString(-809519664));

            if (_cleanString)
                SetCaption(Code39Helper.NormalizeInput(base.GetText()));
            else
                SetCaption(base.GetText());
        }
    }
}
