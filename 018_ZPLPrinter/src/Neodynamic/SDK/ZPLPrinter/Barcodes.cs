/*
 * Defines one command class per barcode type, each linked to a ZPL enum value through Name and
 * holding the settings read from that command's argument text. Each ParseArguments shown first
 * removes one StringTable text from the input, then splits it on the given separator, then assigns
 * fields by position, so a part's index decides which setting it fills. A blank or missing
 * position leaves its field at the field initializer's value. Character settings keep only the
 * first character of the upper-cased part. Numeric parts are read through ChecksumHelper with the
 * current value passed in, and the result is made non-negative with Math.Abs.
 */
using System;
namespace Neodynamic.SDK.ZPLPrinter;

public class Code128BarcodeCommand : ZPLCmd
{
    /// <summary>
    /// Orientation has no initializer, so it holds '\0' until a non-blank first argument is parsed;
    /// Height likewise starts at 0.
    /// </summary>
    private char orientation;
    private float height;
    /// <summary>
    /// These initial values are what the command keeps for any argument position that is left empty
    /// or omitted.
    /// </summary>
    private char printInterpretation = 'Y';
    private char printInterpretationAbove = 'N';
    private char checkDigit = 'N';
    private char mode = 'N';
    public override ZPL Name => ZPL.BC;

    internal override bool IsCompound()
    {
        return true;
    }

    public char Orientation { get => orientation; set => orientation = value; }

    public float Height { get => height; set => height = value; }

    public char PrintInterpretation { get => printInterpretation; set => printInterpretation = value; }

    public char PrintInterpretationAbove { get => printInterpretationAbove; set => printInterpretationAbove = value; }

    public char CheckDigit { get => checkDigit; set => checkDigit = value; }

    public char Mode { get => mode; set => mode = value; }

    internal override void ParseArguments(string text, char separator)
    {
        // Split always returns at least one element, so parts[0] exists even for empty text; empty
        // text gives a single empty part and leaves every field unchanged.
        string[] parts = text.Replace(StringTable.buo(-1373929785), string.Empty).Replace(StringTable.buo(-1373929785), string.Empty).Split(separator);
        if (parts.Length != 0)
        {
            if (!string.IsNullOrWhiteSpace(parts[0]))
            {
                // Only the first character of the upper-cased part is kept, so "yes" becomes 'Y'.
                // A part such as " n" passes the whitespace check and stores ' '. Example with
                // separator ',': "r,100,n,,y" sets Orientation to 'R', reads Height from "100",
                // and sets PrintInterpretation to 'N'. The empty fourth part leaves
                // PrintInterpretationAbove at 'N', CheckDigit becomes 'Y', and Mode keeps 'N'.
                Orientation = parts[0].ToUpperInvariant()[0];
            }
        }

        if (parts.Length > 1 && !string.IsNullOrWhiteSpace(parts[1]))
        {
            // The current Height is passed to ReadValueF, and Math.Abs stores any negative result
            // as its magnitude, so Height is never negative after parsing.
            Height = Math.Abs(ChecksumHelper.ReadValueF(parts[1], Height, true));
        }

        if (parts.Length > 2 && !string.IsNullOrWhiteSpace(parts[2]))
        {
            PrintInterpretation = parts[2].ToUpperInvariant()[0];
        }

        if (parts.Length > 3 && !string.IsNullOrWhiteSpace(parts[3]))
        {
            PrintInterpretationAbove = parts[3].ToUpperInvariant()[0];
        }

        if (parts.Length > 4 && !string.IsNullOrWhiteSpace(parts[4]))
        {
            CheckDigit = parts[4].ToUpperInvariant()[0];
        }

        if (parts.Length > 5 && !string.IsNullOrWhiteSpace(parts[5]))
        {
            // Mode is the sixth and last position read; any parts after it are ignored.
            Mode = parts[5].ToUpperInvariant()[0];
        }
    }
}
public class MaxiCodeCommand : ZPLCmd
{
    /// <summary>
    /// Mode is a character while the other two settings are integers, and all three keep these
    /// values when their argument is blank.
    /// </summary>
    private char mode = '2';
    private int symbolNumber = 1;
    private int errorLevel = 1;
    public override ZPL Name => ZPL.BD;

    internal override bool IsCompound()
    {
        return true;
    }

    public char Mode { get => mode; set => mode = value; }

    public int SymbolNumber { get => symbolNumber; set => symbolNumber = value; }

    public int ErrorLevel { get => errorLevel; set => errorLevel = value; }

    internal override void ParseArguments(string text, char separator)
    {
        // Positions are mode, symbol number and error level, in that order.
        string[] parts = text.Replace(StringTable.buo(-1373929785), string.Empty).Split(separator);
        if (parts.Length != 0)
        {
            if (!string.IsNullOrWhiteSpace(parts[0]))
            {
                // For example, "3,2,4" with separator ',' sets Mode to '3' and passes "2" and "4"
                // to ReadValueI for SymbolNumber and ErrorLevel.
                Mode = parts[0].ToUpperInvariant()[0];
            }
        }

        if (parts.Length > 1 && !string.IsNullOrWhiteSpace(parts[1]))
        {
            // The current value is passed to ReadValueI, and Math.Abs keeps the stored number
            // non-negative.
            SymbolNumber = Math.Abs(ChecksumHelper.ReadValueI(parts[1], SymbolNumber, true));
        }

        if (parts.Length > 2 && !string.IsNullOrWhiteSpace(parts[2]))
        {
            ErrorLevel = Math.Abs(ChecksumHelper.ReadValueI(parts[2], ErrorLevel, true));
        }
    }
}
public class Ean8BarcodeCommand : ZPLCmd
{
    private char orientation;
    private float height;
    private char printInterpretation = 'Y';
    private char printInterpretationAbove = 'N';
    public override ZPL Name => ZPL.BE;

    internal override bool IsCompound()
    {
        return true;
    }

    public char Orientation { get => orientation; set => orientation = value; }

    public float Height { get => height; set => height = value; }

    public char PrintInterpretation { get => printInterpretation; set => printInterpretation = value; }

    public char PrintInterpretationAbove { get => printInterpretationAbove; set => printInterpretationAbove = value; }

    /// <summary>
    /// Uses the same first four positions as the Code128 command (orientation, height,
    /// interpretation line, line above), with no check-digit or mode positions.
    /// </summary>
    internal override void ParseArguments(string text, char separator)
    {
        string[] parts = text.Replace(StringTable.buo(-1373929785), string.Empty).Split(separator);
        if (parts.Length != 0)
        {
            if (!string.IsNullOrWhiteSpace(parts[0]))
            {
                Orientation = parts[0].ToUpperInvariant()[0];
            }
        }

        if (parts.Length > 1 && !string.IsNullOrWhiteSpace(parts[1]))
        {
            // A negative reading is stored as its magnitude, so Height stays non-negative.
            Height = Math.Abs(ChecksumHelper.ReadValueF(parts[1], Height, true));
        }

        if (parts.Length > 2 && !string.IsNullOrWhiteSpace(parts[2]))
        {
            PrintInterpretation = parts[2].ToUpperInvariant()[0];
        }

        if (parts.Length > 3 && !string.IsNullOrWhiteSpace(parts[3]))
        {
            PrintInterpretationAbove = parts[3].ToUpperInvariant()[0];
        }
    }
}
public class MicroPdf417Command : ZPLCmd
{
    private char orientation;
    private float height;
    private int columns;
    internal int secondaryMode;
    internal int errorLevel;
    public override ZPL Name => ZPL.BF;

    internal override bool IsCompound()
    {
        return true;
    }

    public char Orientation { get => orientation; set => orientation = value; }

    public float Height { get => height; set => height = value; }

    public int Columns { get => columns; set => columns = value; }

    /// <summary>
    /// Reads three positions: orientation, height and columns. Any later parts are ignored.
    /// </summary>
    internal override void ParseArguments(string text, char separator)
    {
        string[] parts = text.Replace(StringTable.buo(-1373929785), string.Empty).Split(separator);
        if (parts.Length != 0)
        {
            if (!string.IsNullOrWhiteSpace(parts[0]))
            {
                Orientation = parts[0].ToUpperInvariant()[0];
            }
        }

        if (parts.Length > 1 && !string.IsNullOrWhiteSpace(parts[1]))
        {
            Height = Math.Abs(ChecksumHelper.ReadValueF(parts[1], Height, true));
        }

        if (parts.Length > 2 && !string.IsNullOrWhiteSpace(parts[2]))
        {
            // Columns is read as an integer through ReadValueI with its current value passed in,
            // then made non-negative.
            Columns = Math.Abs(ChecksumHelper.ReadValueI(parts[2], Columns, true));
        }
    }
}
public class Interleaved2of5Command : ZPLCmd
{
    private char orientation;
    private float height;
    private char printInterpretation = 'Y';
    private char printInterpretationAbove = 'N';
    public override ZPL Name => ZPL.BI;

    internal override bool IsCompound()
    {
        return true;
    }

    public char Orientation { get => orientation; set => orientation = value; }

    public float Height { get => height; set => height = value; }

    public char PrintInterpretation { get => printInterpretation; set => printInterpretation = value; }

    public char PrintInterpretationAbove { get => printInterpretationAbove; set => printInterpretationAbove = value; }

    /// <summary>
    /// Same positional layout as the EAN-8 command: orientation, height, interpretation line, then
    /// the line-above flag.
    /// </summary>
    internal override void ParseArguments(string text, char separator)
    {
        string[] parts = text.Replace(StringTable.buo(-1373929785), string.Empty).Split(separator);
        if (parts.Length != 0)
        {
            if (!string.IsNullOrWhiteSpace(parts[0]))
            {
                Orientation = parts[0].ToUpperInvariant()[0];
            }
        }

        if (parts.Length > 1 && !string.IsNullOrWhiteSpace(parts[1]))
        {
            // Math.Abs keeps Height non-negative whatever sign ReadValueI or ReadValueF returns.
            Height = Math.Abs(ChecksumHelper.ReadValueF(parts[1], Height, true));
        }

        if (parts.Length > 2 && !string.IsNullOrWhiteSpace(parts[2]))
        {
            PrintInterpretation = parts[2].ToUpperInvariant()[0];
        }

        if (parts.Length > 3 && !string.IsNullOrWhiteSpace(parts[3]))
        {
            PrintInterpretationAbove = parts[3].ToUpperInvariant()[0];
        }
    }
}
public class Standard2of5Command : ZPLCmd
{
    private char orientation;
    private float height;
    private char printInterpretation = 'Y';
    private char printInterpretationAbove = 'N';
    public override ZPL Name => ZPL.BJ;

    internal override bool IsCompound()
    {
        return true;
    }

    public char Orientation { get => orientation; set => orientation = value; }

    public float Height { get => height; set => height = value; }

    public char PrintInterpretation { get => printInterpretation; set => printInterpretation = value; }

    public char PrintInterpretationAbove { get => printInterpretationAbove; set => printInterpretationAbove = value; }

    /// <summary>
    /// Reads the same four positions as the interleaved command, so an argument string written for
    /// one maps field by field onto the other.
    /// </summary>
    internal override void ParseArguments(string text, char separator)
    {
        string[] parts = text.Replace(StringTable.buo(-1373929785), string.Empty).Split(separator);
        if (parts.Length != 0)
        {
            if (!string.IsNullOrWhiteSpace(parts[0]))
            {
                Orientation = parts[0].ToUpperInvariant()[0];
            }
        }

        if (parts.Length > 1 && !string.IsNullOrWhiteSpace(parts[1]))
        {
            // Height keeps its earlier value when this part is blank, and otherwise takes the
            // non-negative parsed value.
            Height = Math.Abs(ChecksumHelper.ReadValueF(parts[1], Height, true));
        }

        if (parts.Length > 2 && !string.IsNullOrWhiteSpace(parts[2]))
        {
            PrintInterpretation = parts[2].ToUpperInvariant()[0];
        }

        if (parts.Length > 3 && !string.IsNullOrWhiteSpace(parts[3]))
        {
            PrintInterpretationAbove = parts[3].ToUpperInvariant()[0];
        }
    }
}
public class CodabarCommand : ZPLCmd
{
    private char orientation;
    private char checkDigit = 'N';
    private float height;
    private char printInterpretation = 'Y';
    private char printInterpretationAbove = 'N';
    private char startCharacter = 'A';
    private char stopCharacter = 'A';
    public override ZPL Name => ZPL.BK;

    internal override bool IsCompound()
    {
        return true;
    }
    public char Orientation
    {
        get => orientation;
        set => orientation = value;
    }
    public char CheckDigit
    {
        get => checkDigit;
        set => checkDigit = value;
    }
    public float Height
    {
        get => height;
        set => height = value;
    }
    public char PrintInterpretation
    {
        get => printInterpretation;
        set => printInterpretation = value;
    }
    public char PrintInterpretationAbove
    {
        get => printInterpretationAbove;
        set => printInterpretationAbove = value;
    }
    public char StartCharacter
    {
        get => startCharacter;
        set => startCharacter = value;
    }
    public char StopCharacter
    {
        get => stopCharacter;
        set => stopCharacter = value;
    }
    /// <summary>
    /// The layout differs from the other linear codes: the check digit comes second and height
    /// third, so Code128-style indexes would put values in the wrong fields. Example with ',':
    /// "N,N,80,Y,N,B,D" reads Height from "80", sets StartCharacter to 'B' and StopCharacter to
    /// 'D'.
    /// </summary>
    internal override void ParseArguments(string text, char separator)
    {
        string[] parts = text.Replace(StringTable.buo(-1373929785), string.Empty).Split(separator);
        if(parts.Length != 0)
        {
            if(!string.IsNullOrWhiteSpace(parts[0]))
            {
                Orientation = parts[0].ToUpperInvariant()[0];
            }
        }
        if(parts.Length > 1 && !string.IsNullOrWhiteSpace(parts[1]))
        {
            CheckDigit = parts[1].ToUpperInvariant()[0];
        }
        if(parts.Length > 2 && !string.IsNullOrWhiteSpace(parts[2]))
        {
            // Height sits at index 2 here, not 1, because the check-digit flag takes index 1.
            Height = Math.Abs(ChecksumHelper.ReadValueF(parts[2], Height, true));
        }
        if(parts.Length > 3 && !string.IsNullOrWhiteSpace(parts[3]))
        {
            PrintInterpretation = parts[3].ToUpperInvariant()[0];
        }
        if(parts.Length > 4 && !string.IsNullOrWhiteSpace(parts[4]))
        {
            PrintInterpretationAbove = parts[4].ToUpperInvariant()[0];
        }
        if(parts.Length > 5 && !string.IsNullOrWhiteSpace(parts[5]))
        {
            // Start and stop characters both default to 'A', so text with only five parts keeps
            // 'A' for both.
            StartCharacter = parts[5].ToUpperInvariant()[0];
        }
        if(parts.Length > 6 && !string.IsNullOrWhiteSpace(parts[6]))
        {
            StopCharacter = parts[6].ToUpperInvariant()[0];
        }
    }
}
public class LogmarsCommand : ZPLCmd
{
    private char orientation;
    private float height;
    private char printInterpretationAbove = 'N';
    public override ZPL Name => ZPL.BL;

    internal override bool IsCompound()
    {
        return true;
    }
    public char Orientation
    {
        get => orientation;
        set => orientation = value;
    }
    public float Height
    {
        get => height;
        set => height = value;
    }
    public char PrintInterpretationAbove
    {
        get => printInterpretationAbove;
        set => printInterpretationAbove = value;
    }
    /// <summary>
    /// There is no interpretation-line setting, so the third position is the line-above flag rather
    /// than the fourth.
    /// </summary>
    internal override void ParseArguments(string text, char separator)
    {
        string[] parts = text.Replace(StringTable.buo(-1373929785), string.Empty).Split(separator);
        if(parts.Length != 0)
        {
            if(!string.IsNullOrWhiteSpace(parts[0]))
            {
                Orientation = parts[0].ToUpperInvariant()[0];
            }
        }
        if(parts.Length > 1 && !string.IsNullOrWhiteSpace(parts[1]))
        {
            Height = Math.Abs(ChecksumHelper.ReadValueF(parts[1], Height, true));
        }
        if(parts.Length > 2 && !string.IsNullOrWhiteSpace(parts[2]))
        {
            // Only the first upper-cased character is stored, so "yes" becomes 'Y'.
            PrintInterpretationAbove = parts[2].ToUpperInvariant()[0];
        }
    }
}
public class MsiCommand : ZPLCmd
{
    private char orientation;
    private char mode = 'B';
    private float height;
    private char printInterpretation = 'Y';
    private char printInterpretationAbove = 'N';
    private char checkDigitOption = 'N';
    public override ZPL Name => ZPL.BM;

    internal override bool IsCompound()
    {
        return true;
    }
    public char Orientation
    {
        get => orientation;
        set => orientation = value;
    }
    public char Mode
    {
        get => mode;
        set => mode = value;
    }
    public float Height
    {
        get => height;
        set => height = value;
    }
    public char PrintInterpretation
    {
        get => printInterpretation;
        set => printInterpretation = value;
    }
    public char PrintInterpretationAbove
    {
        get => printInterpretationAbove;
        set => printInterpretationAbove = value;
    }
    public char CheckDigitOption
    {
        get => checkDigitOption;
        set => checkDigitOption = value;
    }
    /// <summary>
    /// Mode is second and height third, as with the check digit in Codabar; the check-digit option
    /// is the sixth position.
    /// </summary>
    internal override void ParseArguments(string text, char separator)
    {
        string[] parts = text.Replace(StringTable.buo(-1373929785), string.Empty).Split(separator);
        if(parts.Length != 0)
        {
            if(!string.IsNullOrWhiteSpace(parts[0]))
            {
                Orientation = parts[0].ToUpperInvariant()[0];
            }
        }
        if(parts.Length > 1 && !string.IsNullOrWhiteSpace(parts[1]))
        {
            // Mode defaults to 'B' and is replaced only by a non-blank second part, e.g. "a"
            // stores 'A'.
            Mode = parts[1].ToUpperInvariant()[0];
        }
        if(parts.Length > 2 && !string.IsNullOrWhiteSpace(parts[2]))
        {
            Height = Math.Abs(ChecksumHelper.ReadValueF(parts[2], Height, true));
        }
        if(parts.Length > 3 && !string.IsNullOrWhiteSpace(parts[3]))
        {
            PrintInterpretation = parts[3].ToUpperInvariant()[0];
        }
        if(parts.Length > 4 && !string.IsNullOrWhiteSpace(parts[4]))
        {
            PrintInterpretationAbove = parts[4].ToUpperInvariant()[0];
        }
        if(parts.Length > 5 && !string.IsNullOrWhiteSpace(parts[5]))
        {
            // CheckDigitOption keeps 'N' unless a sixth non-blank part is present.
            CheckDigitOption = parts[5].ToUpperInvariant()[0];
        }
    }
}
/// <summary>
/// No ParseArguments override appears here, so argument parsing comes from the base type; this
/// class only sets Name and IsCompound.
/// </summary>
public class AztecCommand : ZPLCmdB0
{
    public override ZPL Name => ZPL.BO;

    internal override bool IsCompound()
    {
        return true;
    }
}
