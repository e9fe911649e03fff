/*
 * Setting the text checks and rewrites it instead of storing it. A value without '#' must match a
 * pattern and gets a mod-97 check value. Input with '#' is read as identifier/value pairs: each
 * value is checked against its own pattern, each identifier may appear only once, and the pairs
 * are joined with a delimiter. Validate adds a prefix only while base validation runs and then
 * rejects a range of Data Matrix formats, so errors can arise both when text is set and when it is
 * validated.
 */
using System;
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// Data Matrix symbol whose data is given either as a single value or as
/// '#'-separated pairs of application identifiers and values.
/// </summary>
internal sealed class Gs1DataMatrix : BarcodeRendererBase
{
    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        DoEncode(value);
    }


    private void DoEncode(string data)
    {
        int j;
        string ch;
        // Splitting on '#' gives one piece for a bare value and an even count for pairs; "a#b#c#d"
        // gives four pieces, read as two pairs.
        string[] Fnc1Chars = data.Split(new char[] { '#' });
        int i;
        string s;
        if (Fnc1Chars.Length == 1)
        {
            s = Fnc1Chars[0];

            if (System.Text.RegularExpressions.Regex.IsMatch(s, ResourceStrings.bqj(-1709348045)))
            {

                // For an 8-character value, the check value is computed over a fixed prefix plus
                // the value and padded to two digits, so 7 becomes "07".
                if (s.Length == 8)
                {
                    j = BarcodeBase.CalculateMod97Checksum(ResourceStrings.bqj(-1709371034) + s);
                    base.SetText(ResourceStrings.bqj(-1709348070) + s + j.ToString().PadLeft(2, '0'));
                    return;
                }
                else if (s.Length == 10)
                {
                    j = BarcodeBase.CalculateMod97Checksum(s);
                    // The prefix written here is the same string that the pair loop matches as the
                    // first identifier, so a bare 10-character value is encoded like that pair.
                    base.SetText(ResourceStrings.bqj(-1709348091) + s + j.ToString().PadLeft(2, '0'));
                    return;
                }
                else
                {
                    // A value of any other length must already carry its check value: the
                    // characters after the tenth must equal the two-digit checksum of the first
                    // ten, or 11000 is thrown.
                    j = BarcodeBase.CalculateMod97Checksum(s.Substring(0, 10));
                    if (j.ToString().PadLeft(2, '0') == s.Substring(10))
                    {
                        base.SetText(ResourceStrings.bqj(-1709348091) + s);
                        return;
                    }
                    else
                        throw new BarcodeException(11000);

                }

            }
            else
            {
                throw new BarcodeException(11000);
            }

        }

        //check if the number of elements is odd o even...in odd cases it is not valid!
        if (Fnc1Chars.Length % 2 != 0)
            throw new BarcodeException(11000);

        string delimDat;
        bool FirstAIFound = false;
        bool SixthAIFound = false;
        bool SecondAIFound = false;
        bool ThirdAIFound = false;
        bool FourthAIFound = false;
        bool FifthAIFound = false;
        delimDat = ResourceStrings.bqj(-1709374893);
        // Pairs are appended to the base text one at a time, so the text starts empty.
        base.SetText(string.Empty);
        for (i = 0; i < Fnc1Chars.Length; i += 2)
        {
            ch = Fnc1Chars[i]; //beginning with this char we'll see the Application Identifier
            s = Fnc1Chars[i + 1];

            // Each identifier has its own found flag. A repeated identifier throws 11000, and one
            // that matches none of the six reaches the throw at the end of the loop.
            if (ch == ResourceStrings.bqj(-1709348091))
            {
                if (FirstAIFound)
                    throw new BarcodeException(11000);

                if (System.Text.RegularExpressions.Regex.IsMatch(s, ResourceStrings.bqj(-1709348045)))
                {
                    if (s.Length == 8)
                    {
                        j = BarcodeBase.CalculateMod97Checksum(ResourceStrings.bqj(-1709371034) + s);
                        // For 8-character values, the fixed prefix used for the checksum is also
                        // written into the text between the identifier and the value.
                        base.SetText(base.GetText() + ch + ResourceStrings.bqj(-1709371034) + s + j.ToString().PadLeft(2, '0'));
                    }
                    else if (s.Length == 10)
                    {
                        j = BarcodeBase.CalculateMod97Checksum(s);
                        base.SetText(base.GetText() + ch + s + j.ToString().PadLeft(2, '0'));
                    }
                    else
                    {
                        j = BarcodeBase.CalculateMod97Checksum(s.Substring(0, 10));
                        if (j.ToString().PadLeft(2, '0') == s.Substring(10))
                        {
                            base.SetText(base.GetText() + ch + s);
                        }
                        else
                            throw new BarcodeException(11000);

                    }

                    // The delimiter goes only between pairs: with four pieces it is added after i
                    // = 0 but not after i = 2.
                    if (i < Fnc1Chars.Length - 2)
                        base.SetText(base.GetText() + delimDat);

                    FirstAIFound = true;

                }
                else
                {
                    throw new BarcodeException(11000);
                }

                continue;

            }

            if (ch == ResourceStrings.bqj(-1709348082))
            {
                if (SecondAIFound)
                    throw new BarcodeException(11000);

                if (System.Text.RegularExpressions.Regex.IsMatch(s, ResourceStrings.bqj(-1709347849)))
                {
                    // Values of this identifier, the fourth and the sixth are stored in upper
                    // case; the others are kept as given.
                    base.SetText(base.GetText() + ch + s.ToUpper());

                    if (i < Fnc1Chars.Length - 2)
                    {
                        base.SetText(base.GetText() + delimDat);
                    }

                    SecondAIFound = true;
                }
                else
                {
                    throw new BarcodeException(11000);
                }

                continue;

            }
            else if (ch == ResourceStrings.bqj(-1709364551))
            {
                if (ThirdAIFound)
                    throw new BarcodeException(11000);

                if (System.Text.RegularExpressions.Regex.IsMatch(s, ResourceStrings.bqj(-1709347883)))
                {
                    base.SetText(base.GetText() + ch + s);
                    if (i < Fnc1Chars.Length - 2)
                    {
                        base.SetText(base.GetText() + delimDat);
                    }

                    ThirdAIFound = true;

                }
                else
                {
                    throw new BarcodeException(11000);
                }


                continue;

            }

            else if (ch == ResourceStrings.bqj(-1709363919))
            {
                if (FourthAIFound == true)
                    throw new BarcodeException(11000);

                if (System.Text.RegularExpressions.Regex.IsMatch(s, ResourceStrings.bqj(-1709347921)))
                {
                    base.SetText(base.GetText() + ch + s.ToUpper());
                    if (i < Fnc1Chars.Length - 2)
                        base.SetText(base.GetText() + delimDat);
                    FourthAIFound = true;
                }
                else
                {
                    throw new BarcodeException(11000);
                }

                continue;

            }

            else if (ch == ResourceStrings.bqj(-1709347958))
            {
                if (FifthAIFound == true)
                    throw new BarcodeException(11000);

                if (System.Text.RegularExpressions.Regex.IsMatch(s, ResourceStrings.bqj(-1709348236)))
                {
                    base.SetText(base.GetText() + ch + s);

                    if (i < Fnc1Chars.Length - 2)
                    {
                        base.SetText(base.GetText() + delimDat);
                    }

                    FifthAIFound = true;
                }
                else
                {
                    throw new BarcodeException(11000);
                }

                continue;

            }

            else if (ch == ResourceStrings.bqj(-1709348274))
            {
                if (SixthAIFound == true)
                    throw new BarcodeException(11000);

                if (System.Text.RegularExpressions.Regex.IsMatch(s, ResourceStrings.bqj(-1709348297)))
                {

                    base.SetText(base.GetText() + ch + s.ToUpper());

                    if (i < Fnc1Chars.Length - 2)
                    {
                        base.SetText(base.GetText() + delimDat);
                    }
                    SixthAIFound = true;

                }
                else
                {
                    throw new BarcodeException(11000);
                }


                continue;

            }

            throw new BarcodeException(11000);
        }

        // At least one of the first and sixth identifiers must be present, whatever else was
        // given.
        if (!FirstAIFound && !SixthAIFound)
            throw new BarcodeException(11000);


    }



    internal override void Validate()
    {
        SetProcessTilde(true);

        string text = base.GetText();
        // The prefix is present only during base validation. The finally block restores the text
        // even when validation throws, so the prefix never builds up across calls.
        base.SetText(ResourceStrings.bqj(-1709368918) + text);

        try
        {
            base.Validate();
        }
        finally
        {
            base.SetText(text);
        }


        // The format chosen during base validation is read back from the render info, and values
        // 18 to 31 are rejected with 15000.
        DataMatrixFormat dmf = (DataMatrixFormat)GetRenderInfo()[ResourceStrings.bqj(-1709368932)];

        if ((int)dmf >= 18 && (int)dmf <= 31)
            throw new BarcodeException(15000);



    }



}
