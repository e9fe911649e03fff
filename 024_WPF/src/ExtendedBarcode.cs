/*
 * Subclasses QrCodeBarcode so that SetText validates the input and DrawModules rebuilds it into a
 * different encoded string just before the base class draws. SetText stores the accepted input in
 * _data. DrawModules reads _data, not the base text, so SetText must run first for a non-empty
 * payload. The extended-mode flag chooses the layout: either '('-separated groups between fixed
 * header and trailer pieces with escapes enabled, or a '+'-led form of reshaped '#'-separated
 * fields ending in a check character. After drawing, the base text and caption may be reset for
 * display.
 */
using System;
using System.Text;
using Neodynamic.WPF;

internal sealed class ExtendedBarcode : QrCodeBarcode
{
    /// <summary>
    /// Read on every SetText and DrawModules call, so changing it between the two encodes data that
    /// was validated under the other mode.
    /// </summary>
    bool _extendedMode = false;
    bool _cleanString = true;

    /// <summary>
    /// Last accepted input, kept apart because DrawModules overwrites the base text with the
    /// encoded form.
    /// </summary>
    string _data = String.Empty;

    public ExtendedBarcode() : base() { }


    public bool GetHumanReadable()
    {
        return _cleanString;
    }

    public void SetHumanReadable(bool value)
    {
        _cleanString = value;
    }


    public bool GetExtendedMode()
    {
        return _extendedMode;
    }

    public void SetExtendedMode(bool value)
    {
        _extendedMode = value;
    }

    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        // In extended mode the value is stored unchanged, and only after the pattern matches. On a
        // mismatch, _data keeps its earlier value and BarcodeException 11000 is thrown.
        if (GetExtendedMode())
        {
            if (BarcodeSymbology.MatchesPattern(value, StringTable.GetCachedString(-809527858)))
            {
                _data = value;
                base.SetText(value);
            }
            else
                throw new BarcodeException(11000);
        }
        else
        {
            // Saved so that a value rejected by all three patterns leaves _data as it was before
            // the call.
            string previous = _data;
            _data = Code39Helper.ApplyCheckDigit(value, StringTable.GetCachedString(-809519162));

            if (BarcodeSymbology.MatchesPattern(_data, StringTable.GetCachedString(-809527396)) || (BarcodeSymbology.MatchesPattern(_data, StringTable.GetCachedString(-809527726)) || BarcodeSymbology.MatchesPattern(_data, StringTable.GetCachedString(-809527636))))
                base.SetText(_data);
            else
            {
                _data = previous;
                throw new BarcodeException(11000);
            }
        }
    }


    protected override void DrawModules()
    {
        StringBuilder fullData = new StringBuilder();

        if (GetExtendedMode())
        {
            string separator = StringTable.GetCachedString(-809527892);
            string groupSeparator = StringTable.GetCachedString(-809527880);
            string terminator = StringTable.GetCachedString(-809527932);
            SetEscapeEnabled(true);

            fullData.Append(StringTable.GetCachedString(-809527920) + separator + StringTable.GetCachedString(-809527906) + groupSeparator);

            // Splitting "(01)123(10)AB" gives "", "01)123" and "10)AB". Empty parts are skipped,
            // and a group separator follows each non-empty part except the last.
            string[] parts = _data.Split(new char[] { '(' });
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i].Length > 0)
                {
                    fullData.Append(parts[i].Replace(StringTable.GetCachedString(-809528219), string.Empty));
                    if (i < parts.Length - 1)
                        fullData.Append(groupSeparator);
                }
            }

            fullData.Append(separator + terminator);
        }
        else
        {
            // This layout always starts with '+' and ends with a check character computed over
            // everything before it.
            fullData.Append('+');

            if (_data.Contains(StringTable.GetCachedString(-809527824)))
            {
                // If the marker is missing or is the last character, all of _data is parsed as
                // fields. Otherwise the text up to and including the marker is copied through and
                // only the rest is split.
                int prefixEnd = _data.IndexOf(StringTable.GetCachedString(-809519147));
                string fields;
                if (prefixEnd == -1 || prefixEnd == _data.Length - 1)
                {
                    fields = _data;
                }
                else
                {
                    fields = _data.Substring(prefixEnd + 1);
                    fullData.Append(_data, 0, prefixEnd + 1);
                }

                // At least three '#'-separated tokens are required, since tokens[1] and tokens[2]
                // are read unconditionally.
                string[] tokens = fields.Split(new char[] { '#' });
                string none = StringTable.GetCachedString(-809520134);

                string first = tokens[0];
                if (first != none)
                {
                    fullData.Append(StringTable.GetCachedString(-809527816));
                    // The length digit is 8 for a two-character token and 9 otherwise, so "AB" is
                    // written as "8AB".
                    fullData.Append(first.Length == 2 ? 8 : 9);
                    fullData.Append(first);
                }

                string second = tokens[1];
                if (second != none)
                {
                    if (first == none && !tokens[2].StartsWith(StringTable.GetCachedString(-809518142)))
                        fullData.Append(StringTable.GetCachedString(-809527816));
                    fullData.Append(second);
                }

                string third = tokens[2];
                string suffix = string.Empty;
                // Text from a '/' that is past the first character is held back and appended after
                // the encoded token. For example, "123/X" becomes "123" plus the suffix "/X".
                if (third.IndexOf('/') > 0)
                {
                    suffix = third.Substring(third.IndexOf('/'));
                    third = third.Substring(0, third.IndexOf('/'));
                }

                if (third.StartsWith(StringTable.GetCachedString(-809518142)))
                {
                    // For this prefix, only a two-character token contributes, and only its second
                    // character.
                    if (third.Length == 2)
                        fullData.Append(third[1]);
                }
                else
                {
                    bool numeric = third.StartsWith(StringTable.GetCachedString(-809527865));

                    if (first == none && second == none)
                    {
                        fullData.Append('$');
                        if (numeric)
                            fullData.Append('+');
                    }
                    else if (numeric)
                    {
                        // If the searched string is absent, LastIndexOf returns -1 and the
                        // insertion lands at position 0.
                        fullData.Insert(fullData.ToString().LastIndexOf(StringTable.GetCachedString(-809519349)) + 1, StringTable.GetCachedString(-809519162));
                    }

                    if (numeric)
                        CodeSetWriter.AppendEncoded(fullData, third, 2);
                    else
                        fullData.Append(third);
                }

                fullData.Append(suffix);
            }
            else
            {
                fullData.Append(_data);
            }

            fullData.Append(Code39Helper.ComputeCheckChar(fullData.ToString()));
        }

        // The base draws from its own text, so the encoded string must be set before
        // base.DrawModules.
        base.SetText(fullData.ToString());

        base.DrawModules();

        if (GetRightAligned())
        {
            if (!GetExtendedMode())
                base.SetText(StringTable.GetCachedString(-809519664) + base.GetText() + StringTable.GetCachedString(-809519664));
            else
                base.SetText(_data);

            if (_cleanString)
                SetCaption(Code39Helper.NormalizeInput(base.GetText()));
            else
                SetCaption(base.GetText());
        }
    }
}
