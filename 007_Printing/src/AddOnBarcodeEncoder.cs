/*
 * Validates a value and turns it into a prefixed, check-charactered data string for the base
 * encoder. SetBarcodeData inserts a check character, tests the result against three patterns and
 * keeps it in _inputValue. BuildSymbol must run after that, because it rebuilds the encoded text
 * from _inputValue, appends a computed check character, and hands the text to the base class to
 * build. When checksums are on, it then wraps the stored data and sets the caption.
 */
using System;
using System.Text;
using Neodynamic.SDK.Printing;

internal sealed class AddOnBarcodeEncoder : BarcodeBase
{
    private bool _checkDigitInCaption = true;
    /// <summary>
    /// Holds the validated value. BuildSymbol always rebuilds from here, so the text it writes into
    /// the base data never feeds the next build. If this is left empty, a build encodes only '+'
    /// and its check character.
    /// </summary>
    private string _inputValue = string.Empty;

    public AddOnBarcodeEncoder()
    {
    }

    public bool GetCheckDigitFlag()
    {
        return _checkDigitInCaption;
    }

    public void SetCheckDigitFlag(bool value)
    {
        _checkDigitInCaption = value;
    }

    public override string GetBarcodeData()
    {
        return base.GetBarcodeData();
    }

    public override void SetBarcodeData(string value)
    {
        // The check character is inserted before validation, so the three patterns test the value
        // with it included.
        _inputValue = Code39Utilities.InsertCheckChar(value, ResourceStrings2.GetString(1460769891));

        if (BarcodeSymbology2.IsMatchPattern(_inputValue, ResourceStrings2.GetString(1460786596)) ||
            BarcodeSymbology2.IsMatchPattern(_inputValue, ResourceStrings2.GetString(1460786578)) ||
            BarcodeSymbology2.IsMatchPattern(_inputValue, ResourceStrings2.GetString(1460786420)))
        {
            base.SetBarcodeData(_inputValue);
            return;
        }

        throw new BarcodeException(11000);
    }

    protected override void BuildSymbol()
    {
        SetShowLabel(true);

        StringBuilder sb = new StringBuilder();
        sb.Append('+');

        if (_inputValue.Contains(ResourceStrings2.GetString(1460786224)))
        {
            string rest;
            int separatorIndex = _inputValue.IndexOf(ResourceStrings2.GetString(1460778342));
            // A missing separator, or one in the last position, leaves the whole value to be
            // split. Otherwise the text up to and including the separator follows the '+'. For
            // example, a separator at index 3 copies indices 0–3 and splits from index 4.
            if (separatorIndex == -1 || separatorIndex == _inputValue.Length - 1)
            {
                rest = _inputValue;
            }
            else
            {
                rest = _inputValue.Substring(separatorIndex + 1);
                sb.Append(_inputValue, 0, separatorIndex + 1);
            }

            // Parts 0, 1 and 2 are read below, so the rest is expected to contain at least two '#'
            // characters.
            string[] parts = rest.Split(new char[] { '#' });
            string emptyPart = ResourceStrings2.GetString(1460767125);

            string first = parts[0];
            if (first != emptyPart)
            {
                sb.Append(ResourceStrings2.GetString(1460786232));
                // Appends the digit 8 when the first part has two characters, and 9 for any other
                // length.
                sb.Append(first.Length == 2 ? 8 : 9);
                sb.Append(first);
            }

            string second = parts[1];
            if (second != emptyPart)
            {
                if (first == emptyPart && !parts[2].StartsWith(ResourceStrings2.GetString(1460769947)))
                    sb.Append(ResourceStrings2.GetString(1460786232));
                sb.Append(second);
            }

            string third = parts[2];
            string suffix = string.Empty;
            // A '/' after the first character splits off a suffix that is appended last. For
            // example, "AB/12" leaves third as "AB" and suffix as "/12". A '/' at index 0 stays in
            // third.
            if (third.IndexOf('/') > 0)
            {
                suffix = third.Substring(third.IndexOf('/'));
                third = third.Substring(0, third.IndexOf('/'));
            }

            if (third.StartsWith(ResourceStrings2.GetString(1460769947)))
            {
                if (third.Length == 2)
                    sb.Append(third[1]);
            }
            else
            {
                if (first == emptyPart && second == emptyPart)
                {
                    sb.Append('$');
                    if (third.StartsWith(ResourceStrings2.GetString(1460786177)))
                        sb.Append('+');
                }
                else if (third.StartsWith(ResourceStrings2.GetString(1460786177)))
                {
                    // Inserts text just after the last occurrence of a marker in the text built so
                    // far. If the marker is absent, LastIndexOf gives -1 and the text goes in at
                    // index 0.
                    sb.Insert(sb.ToString().LastIndexOf(ResourceStrings2.GetString(1460778460)) + 1, ResourceStrings2.GetString(1460769891));
                }

                if (third.StartsWith(ResourceStrings2.GetString(1460786177)))
                    StringBuilderHelper.AppendFromIndex(sb, third, 2);
                else
                    sb.Append(third);
            }

            sb.Append(suffix);
        }
        else
        {
            sb.Append(_inputValue);
        }

        // The check character covers everything built so far, including the leading '+' and any
        // suffix.
        sb.Append(Code39Utilities.ComputeCheckChar(sb.ToString()));

        base.SetBarcodeData(sb.ToString());
        base.BuildSymbol();

        if (GetUseChecksum())
        {
            // This runs after base.BuildSymbol has used the unwrapped text. The wrapped form goes
            // to the stored data and to the caption.
            base.SetBarcodeData(ResourceStrings2.GetString(1460777883) + base.GetBarcodeData() + ResourceStrings2.GetString(1460777883));
            if (_checkDigitInCaption)
            {
                SetCaption(Code39Utilities.ToDisplayText(base.GetBarcodeData()));
                return;
            }
            SetCaption(base.GetBarcodeData());
        }
    }
}
