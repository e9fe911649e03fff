// HIBC LIC Code 39: part 001's ExtendedCodeBarcode (the class its engine builds for this symbology), ported onto
// this part's Code39Barcode under the name RenderOptions.Build calls it by.
using System;
using System.Text;
using System.Globalization;
namespace Neodynamic.SDK.Barcode;

internal sealed class HibcLic39Barcode : Code39Barcode
{
    /// <summary>
    /// Read and written by GetHumanReadable and SetHumanReadable. When GetDisplayCode is on, Encode
    /// uses it to pick the result text: true passes the encoded text through
    /// Code39Utility.ToHumanReadable, false sets the encoded text as it is.
    /// </summary>
    private bool applyChecksum = true;
    /// <summary>
    /// The accepted input is kept here because Encode replaces the base text with the fully built
    /// string. Each Encode call therefore rebuilds from this value.
    /// </summary>
    private string data = string.Empty;
    public HibcLic39Barcode() { }
    public bool GetHumanReadable()
    {
        return applyChecksum;
    }
    public void SetHumanReadable(bool value)
    {
        applyChecksum = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetText()
    {
        return base.GetText();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetText(string s)
    {
        // The input first goes through AppendCheckCharacter and must then match at least one of
        // three patterns. Input that matches none raises BarcodeException 11000, and the base text
        // is left unchanged.
        data = Code39Utility.AppendCheckCharacter(s, ResourceStrings.GetString(-1988560764));
        if (BarcodeBase.IsMatchPattern(data, ResourceStrings.GetString(-1988569356)) || BarcodeBase.IsMatchPattern(data, ResourceStrings.GetString(-1988569430)) || BarcodeBase.IsMatchPattern(data, ResourceStrings.GetString(-1988569660)))
        {
            base.SetText(data);
        }
        else
        {
            throw new BarcodeException(11000);
        }
    }
    protected override void Encode()
    {
        SetShowText(false);
        SetFullAsciiMode(false);
        StringBuilder sb = new StringBuilder();
        // Every built string starts with '+', and the final check character is computed over this
        // prefix too.
        sb.Append('+');
        if (data.Contains(ResourceStrings.GetString(-1988569848)))
        {
            // If the separator is found and is not the last character, everything up to and
            // including it is copied unchanged and only the remainder is parsed. Otherwise the
            // whole of data is parsed.
            int iPosSeparator = data.IndexOf(ResourceStrings.GetString(-1988560747));
            string strData;
            if (iPosSeparator == -1 || iPosSeparator == data.Length - 1)
            {
                strData = data;
            }
            else
            {
                strData = data.Substring(iPosSeparator + 1);
                sb.Append(data, 0, iPosSeparator + 1);
            }
            // The parsed text needs at least three '#'-separated fields (lot, serial, expiry).
            // Fewer fields raise IndexOutOfRangeException at a[1] or a[2].
            string[] a = strData.Split('#');
            string lot = a[0];
            if (lot != ResourceStrings.GetString(-1988559624))
            {
                sb.Append(ResourceStrings.GetString(-1988569840));
                // The lot length selects the digit: a two-character lot such as "AB" adds 8 then
                // "AB", and any other length such as "ABC" adds 9 then "ABC".
                sb.Append((lot.Length == 2 ? 8 : 9));
                sb.Append(lot);
            }
            string serial = a[1];
            if (serial != ResourceStrings.GetString(-1988559624))
            {
                // With no lot, the marker still goes before the serial, unless the expiry field
                // starts with the string checked at the expiry branch.
                if (lot == ResourceStrings.GetString(-1988559624) && !a[2].StartsWith(ResourceStrings.GetString(-1988565981)))
                    sb.Append(ResourceStrings.GetString(-1988569840));
                sb.Append(serial);
            }
            string expDate = a[2];
            string linkage = string.Empty;
            // A '/' after the first character splits the field. For "1231/L", expDate becomes
            // "1231" and linkage becomes "/L", and the linkage is appended last. A '/' at index 0
            // causes no split.
            if (expDate.IndexOf('/') > 0)
            {
                linkage = expDate.Substring(expDate.IndexOf('/'));
                expDate = expDate.Substring(0, expDate.IndexOf('/'));
            }
            if (expDate.StartsWith(ResourceStrings.GetString(-1988565981)))
            {
                // In this branch only a two-character expiry adds anything: its second character.
                // Any other length adds nothing.
                if (expDate.Length == 2)
                    sb.Append(expDate[1]);
            }
            else
            {
                // With neither lot nor serial, '$' introduces the date. Otherwise the string is
                // inserted just after the last occurrence of the searched text, or at index 0 if
                // that text is absent.
                if (lot == ResourceStrings.GetString(-1988559624) && serial == ResourceStrings.GetString(-1988559624))
                {
                    sb.Append('$');
                    if (expDate.StartsWith(ResourceStrings.GetString(-1988569831)))
                        sb.Append('+');
                }
                else if (expDate.StartsWith(ResourceStrings.GetString(-1988569831)))
                {
                    sb.Insert(sb.ToString().LastIndexOf(ResourceStrings.GetString(-1988560693)) + 1, ResourceStrings.GetString(-1988560764));
                }
                if (expDate.StartsWith(ResourceStrings.GetString(-1988569831)))
                {
                    StringBuilderHelper.AppendSuffix(sb, expDate, 2);
                }
                else
                {
                    sb.Append(expDate);
                }
            }
            sb.Append(linkage);
        }
        else
        {
            sb.Append(data);
        }
        // The check character covers the whole built string, including '+' and any copied prefix.
        sb.Append(Code39Utility.ComputeCheckCharacter(sb.ToString()));
        // The content is replaced before base.Encode because the base class encodes whatever
        // content is set at that moment.
        base.SetText(sb.ToString());
        base.Encode();
        if (GetDisplayCode())
        {
            if (applyChecksum)
            {
                SetResult(Code39Utility.ToHumanReadable(base.GetText()));
            }
            else
            {
                SetResult(base.GetText());
            }
        }
    }
}
