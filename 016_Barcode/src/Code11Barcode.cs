/*
 * Code 11 style barcode. Validate checks that the text is non-empty and matches the pattern, then
 * BuildCode11 lays out a start pattern, a dash, every character, a modulo-11 check digit and a
 * closing pattern, each looked up in _Encodings. The check digit is also stored as the tag so the
 * caption can show it.
 */
using System;
using System.Collections;
using System.Globalization;
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

internal sealed class Code11Barcode : BarcodeBase
{
    /// <summary>
    /// Maps each digit, '-' and '*' to its bar pattern string; for a character not in the table the
    /// Hashtable returns null.
    /// </summary>
    Hashtable _Encodings;

    public Code11Barcode()
    {
        InitEncodings();
    }

    private static string _BarStyle = ResourceStrings.bqj(-1709361384);
    private static string _PatternData = ResourceStrings.bqj(-1709348307);

    internal override void Validate()
    {


        if (GetText() == null || GetText().Length == 0)
            throw new BarcodeException(10000);

        if (!BarcodeBase.IsMatchPattern(GetText(), _PatternData))
            throw new BarcodeException(11000);


        base.Validate();
        BuildCode11();
    }

    //Modulo 11 calculation on 'data' using position weights
    public char ComputeCheckDigit(string data)
    {
        if (data != null && data.Length > 0)
        {
            int weigth = 0;
            // Weights start at 2 for six-character data and at 1 otherwise. For example, "123"
            // gives 1*1+2*2+3*3=14 and 14%11=3, so '3'; "123456" gives 2+6+12+20+30+42=112 and
            // 112%11=2.
            int offset = data.Length == 6 ? 2 : 1;
            int w;

            for (int i = 0; i < data.Length; i++)
            {
                weigth += int.Parse(data[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) * (i + offset);
            }

            w = weigth % 11;

            // A remainder of 10 has no single-digit form; BuildCode11 turns this plain exception
            // into BarcodeException(13000).
            if (w == 10)
                throw new Exception();

            return w.ToString()[0];
        }
        else
            throw new BarcodeException(10000);
    }

    protected void BuildCode11()
    {
        
        AppendEncoding('*');
        AppendEncoding('-');

        for (int i = 0; i < GetText().Length; i++)
            AppendEncoding(GetText()[i]);

        try
        {
            char chkC = ComputeCheckDigit(GetText());
            AppendEncoding(chkC);
            SetTag(chkC);
        }
        catch
        {
            throw new BarcodeException(13000);
        }


        // The closing pattern is not followed by the narrow space that AppendEncoding adds after
        // every other character.
        AddPattern((string)_Encodings['*'], _BarStyle);
        
        if (GetDisplayCode())
        {
            if (GetDisplayChecksum())
            {
                // The caption puts a fixed leading string before the text, and adds the check
                // digit only when GetDisplayChecksum() is true.
                SetResult(ResourceStrings.bqj(-1709348349) + GetText() + GetTag().ToString());
                return;
            }
            SetResult(ResourceStrings.bqj(-1709348349) + GetText());
        }

    }

    void AppendEncoding(char c)
    {
        AddPattern((string)_Encodings[c], _BarStyle);
        AddBar(false, GetBarWidth());
    }

    void InitEncodings()
    {
        _Encodings = new Hashtable();

        _Encodings.Add('0', ResourceStrings.bqj(-1709361235)); 
        _Encodings.Add('1', ResourceStrings.bqj(-1709361251));
        _Encodings.Add('2', ResourceStrings.bqj(-1709361267));
        _Encodings.Add('3', ResourceStrings.bqj(-1709361539));
        _Encodings.Add('4', ResourceStrings.bqj(-1709361555));
        _Encodings.Add('5', ResourceStrings.bqj(-1709361571));
        _Encodings.Add('6', ResourceStrings.bqj(-1709361587));
        _Encodings.Add('7', ResourceStrings.bqj(-1709361603));
        _Encodings.Add('8', ResourceStrings.bqj(-1709361619));
        _Encodings.Add('9', ResourceStrings.bqj(-1709361635));
        _Encodings.Add('-', ResourceStrings.bqj(-1709365139));

        _Encodings.Add('*', ResourceStrings.bqj(-1709364995));
        
    }

}
