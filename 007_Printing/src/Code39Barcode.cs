/*
 * Encodes digit data as a symbol framed by '*' patterns, with a position-weighted modulo-11 check
 * digit. InitializeLayout validates the data and runs the base layout before BuildBars. BuildBars
 * writes the start characters, each data character, the check digit (also kept in Tag) and a
 * closing '*'. It sets the caption when checksums are used.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;

using Neodynamic.SDK.Printing;

using SkiaSharp;

internal sealed class Code39Barcode : BarcodeSymbology2
{
    private Hashtable patterns;

    public Code39Barcode()
    {
        InitializePatterns();
    }

    private static string barMask = ResourceStrings2.GetString(1460768327);

    private static string validChars = ResourceStrings2.GetString(1460793229);

    internal override void InitializeLayout()
    {
        if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
        {
            throw new BarcodeException(10000);
        }

        if (!BarcodeSymbology2.IsMatchPattern(GetBarcodeData(), validChars))
        {
            throw new BarcodeException(11000);
        }

        base.InitializeLayout();

        BuildBars();
    }

    /// <summary>
    /// Weights each digit by its position plus an offset: 1-based normally, 2-based for 6-character
    /// data. Example: "123" gives 1*1 + 2*2 + 3*3 = 14, remainder 3, so '3'. "123456" uses weights
    /// 2..7, giving a sum of 112 and remainder 2.
    /// </summary>
    public char ComputeCheckDigit(string data)
    {
        if (data != null && data.Length > 0)
        {
            int sum = 0;
            int offset = data.Length == 6 ? 2 : 1;
            for (int i = 0; i < data.Length; i++)
            {
                // Each character must be a digit; anything else makes int.Parse throw.
                sum += int.Parse(data[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) * (i + offset);
            }

            int remainder = sum % 11;

            // A remainder of 10 has no single-digit form, so it throws.
            if (remainder == 10) throw new Exception();

            return remainder.ToString()[0];
        }
        else
        {
            throw new BarcodeException(10000);
        }
    }

    protected void BuildBars()
    {
        //Start chars
        AddCharacter('*');
        // '-' is emitted right after the opening '*' as part of the start sequence.
        AddCharacter('-');

        for (int i = 0; i < GetBarcodeData().Length; i++)
        {
            AddCharacter(GetBarcodeData()[i]);
        }

        //checksum char
        try
        {
            // Any exception from the check digit, including a remainder of 10 or a non-digit
            // character, becomes BarcodeException(13000).
            char checksum = ComputeCheckDigit(GetBarcodeData());
            AddCharacter(checksum);
            SetTag(checksum);
        }
        catch
        {
            throw new BarcodeException(13000);
        }

        // The closing '*' is added directly, without the trailing one-module element that
        // AddCharacter appends.
        AddPattern((string)patterns['*'], barMask);

        if (GetUseChecksum())
        {
            if (GetEnabled())
                SetCaption(ResourceStrings2.GetString(1460793191) + GetBarcodeData() + GetTag().ToString());
            else
                SetCaption(ResourceStrings2.GetString(1460793191) + GetBarcodeData());
        }
    }

    /// <summary>
    /// Every character is its pattern followed by one extra element of module width, added through
    /// AddBar with false.
    /// </summary>
    private void AddCharacter(char value)
    {
        AddPattern((string)patterns[value], barMask);

        AddBar(false, GetModuleWidth());
    }

    private void InitializePatterns()
    {
        patterns = new Hashtable();
        patterns.Add('0', ResourceStrings2.GetString(1460768240));
        patterns.Add('1', ResourceStrings2.GetString(1460768192));
        patterns.Add('2', ResourceStrings2.GetString(1460768208));
        patterns.Add('3', ResourceStrings2.GetString(1460768160));
        patterns.Add('4', ResourceStrings2.GetString(1460768176));
        patterns.Add('5', ResourceStrings2.GetString(1460768128));
        patterns.Add('6', ResourceStrings2.GetString(1460768144));
        patterns.Add('7', ResourceStrings2.GetString(1460768096));
        patterns.Add('8', ResourceStrings2.GetString(1460768112));
        patterns.Add('9', ResourceStrings2.GetString(1460768064));
        patterns.Add('-', ResourceStrings2.GetString(1460767664));
        patterns.Add('*', ResourceStrings2.GetString(1460767520));
    }
}
