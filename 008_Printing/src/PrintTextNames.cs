/*
 * Turns a CodePage value or a rotation angle into a string of payload text separated by delimiter
 * groups. Each group is a printable { from ControlCodes.GetControlNames, one literal brace, a raw
 * 0x02 character and a printable }. Both methods build their results in this same way. Any input
 * they do not match yields string.Empty rather than an exception.
 */
using Neodynamic.SDK.Printing;

internal sealed class PrintTextNames
{
    /// <summary>
    /// Each case returns a group, then Q, then a group, then the encoding label, then a final
    /// group. For UTF_8 the result is {{, 0x02, }Q{}, 0x02, }utf-8{}, 0x02, } in that order.
    /// </summary>
    internal static string CodePageName(CodePage codePage)
    {
        switch (codePage)
        {
            case CodePage.UTF_8:
                // The leading operand is a string, so each (char) cast is appended as a character
                // rather than added as a number.
                return ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "{" + (char)ControlCodes.StartOfText +
                        ControlCodes.GetControlNames()[ControlCodes.EndOfText] + "Q" +
                        ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "}" + (char)ControlCodes.StartOfText +
                        ControlCodes.GetControlNames()[ControlCodes.EndOfText] + "utf-8" +
                        ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "}" + (char)ControlCodes.StartOfText +
                        ControlCodes.GetControlNames()[ControlCodes.EndOfText];

            // This case and every later one differ from UTF_8 only in the label between the second
            // and third groups.
            case CodePage.Unicode:
                return ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "{" + (char)ControlCodes.StartOfText +
                        ControlCodes.GetControlNames()[ControlCodes.EndOfText] + "Q" +
                        ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "}" + (char)ControlCodes.StartOfText +
                        ControlCodes.GetControlNames()[ControlCodes.EndOfText] + "unicode" +
                        ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "}" + (char)ControlCodes.StartOfText +
                        ControlCodes.GetControlNames()[ControlCodes.EndOfText];

            case CodePage.BigEndianUnicode:
                return ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "{" + (char)ControlCodes.StartOfText +
                        ControlCodes.GetControlNames()[ControlCodes.EndOfText] + "Q" +
                        ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "}" + (char)ControlCodes.StartOfText +
                        ControlCodes.GetControlNames()[ControlCodes.EndOfText] + "unicode,big-endian" +
                        ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "}" + (char)ControlCodes.StartOfText +
                        ControlCodes.GetControlNames()[ControlCodes.EndOfText];

            case CodePage.ANSI:
                return ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "{" + (char)ControlCodes.StartOfText +
                        ControlCodes.GetControlNames()[ControlCodes.EndOfText] + "Q" +
                        ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "}" + (char)ControlCodes.StartOfText +
                        ControlCodes.GetControlNames()[ControlCodes.EndOfText] + "ansi" +
                        ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "}" + (char)ControlCodes.StartOfText +
                        ControlCodes.GetControlNames()[ControlCodes.EndOfText];

            case CodePage.ASCII:
                return ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "{" + (char)ControlCodes.StartOfText +
                        ControlCodes.GetControlNames()[ControlCodes.EndOfText] + "Q" +
                        ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "}" + (char)ControlCodes.StartOfText +
                        ControlCodes.GetControlNames()[ControlCodes.EndOfText] + "ascii" +
                        ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "}" + (char)ControlCodes.StartOfText +
                        ControlCodes.GetControlNames()[ControlCodes.EndOfText];

            case CodePage.UTF_32:
                return ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "{" + (char)ControlCodes.StartOfText +
                        ControlCodes.GetControlNames()[ControlCodes.EndOfText] + "Q" +
                        ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "}" + (char)ControlCodes.StartOfText +
                        ControlCodes.GetControlNames()[ControlCodes.EndOfText] + "utf-32" +
                        ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "}" + (char)ControlCodes.StartOfText +
                        ControlCodes.GetControlNames()[ControlCodes.EndOfText];

            case CodePage.UTF_7:
                return ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "{" + (char)ControlCodes.StartOfText +
                        ControlCodes.GetControlNames()[ControlCodes.EndOfText] + "Q" +
                        ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "}" + (char)ControlCodes.StartOfText +
                        ControlCodes.GetControlNames()[ControlCodes.EndOfText] + "utf-7" +
                        ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "}" + (char)ControlCodes.StartOfText +
                        ControlCodes.GetControlNames()[ControlCodes.EndOfText];
        }

        // Any CodePage value without a case reaches this line, so the caller gets an empty
        // fragment instead of an error.
        return string.Empty;
    }

    /// <summary>
    /// Matches only the exact angles 0, 90, 180, 270 and 360. The angle text sits between two
    /// groups shaped as in CodePageName, with no Q part.
    /// </summary>
    internal static string RotationName(int orientation)
    {
        // 0 and 360 both produce the 360 fragment, so the output cannot tell them apart.
        if (orientation == 0 || orientation == 360)
            return ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "{" + (char)ControlCodes.StartOfText +
                    ControlCodes.GetControlNames()[ControlCodes.EndOfText] + "360" +
                    ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "}" + (char)ControlCodes.StartOfText +
                    ControlCodes.GetControlNames()[ControlCodes.EndOfText];

        // For 90 the result is {{, 0x02, }90{}, 0x02, } in that order.
        if (orientation == 90)
            return ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "{" + (char)ControlCodes.StartOfText +
                    ControlCodes.GetControlNames()[ControlCodes.EndOfText] + "90" +
                    ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "}" + (char)ControlCodes.StartOfText +
                    ControlCodes.GetControlNames()[ControlCodes.EndOfText];

        if (orientation == 180)
            return ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "{" + (char)ControlCodes.StartOfText +
                    ControlCodes.GetControlNames()[ControlCodes.EndOfText] + "180" +
                    ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "}" + (char)ControlCodes.StartOfText +
                    ControlCodes.GetControlNames()[ControlCodes.EndOfText];

        if (orientation == 270)
            return ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "{" + (char)ControlCodes.StartOfText +
                    ControlCodes.GetControlNames()[ControlCodes.EndOfText] + "270" +
                    ControlCodes.GetControlNames()[ControlCodes.StartOfText] + "}" + (char)ControlCodes.StartOfText +
                    ControlCodes.GetControlNames()[ControlCodes.EndOfText];

        // Other values, such as 45, -90 or 450, are not normalized and return string.Empty.
        return string.Empty;
    }
}
