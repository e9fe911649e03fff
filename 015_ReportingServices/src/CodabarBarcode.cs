/*
 * Encodes text as a Codabar symbol. Initialize first checks the text, wrapped in the chosen start
 * and stop characters, against m_validPattern. It then adds one seven-width pattern per character
 * through AddPattern, each followed by an "n" gap, and ends with the stop character, which gets no
 * gap. The constructor fills the character table once and defaults the start and stop characters
 * to A and B, so the setters must be called before Initialize to take effect. When GetIsReversed()
 * is true, a mod-16 character from ComputeCheckChar goes just before the stop character and is
 * kept with SetTag for the human-readable text.
 */
using Neodynamic.ReportingServices;
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Globalization;

internal sealed class CodabarBarcode : BarcodeEncoder
{
    /// <summary>
    /// A character's position in this string is its checksum value: digits 0 to 9 count as 0 to 9,
    /// '-' as 10, '+' as 15, and 'A' to 'D' as 16 to 19; the check character is always one of the
    /// first sixteen.
    /// </summary>
    private const string CODABAR_CHARS = "0123456789-$:/.+ABCD";

    /// <summary>
    /// Keyed by char (not string) with a seven-letter 'n'/'w' width string, so lookups must index
    /// with a char value.
    /// </summary>
    private Hashtable m_htCodabarChars;
    private CodabarStartStopChar m_startChar;
    private CodabarStartStopChar m_stopChar;

    /// <summary>
    /// Eight alternating bar/space modules: a character's seven widths plus the appended "n" gap
    /// fill exactly these eight.
    /// </summary>
    private static string m_barModules = "bwbwbwbw";
    /// <summary>
    /// Letters A to D are accepted only at the two ends, so text that itself contains A, B, C or D
    /// fails validation.
    /// </summary>
    private static string m_validPattern = @"^[A-D][0-9\+$:\-/\.]*[A-D]$";

    public CodabarStartStopChar GetStartChar()
    {
        return m_startChar;
    }

    public void SetStartChar(CodabarStartStopChar value)
    {
        m_startChar = value;
    }

    public CodabarStartStopChar GetStopChar()
    {
        return m_stopChar;
    }

    public void SetStopChar(CodabarStartStopChar value)
    {
        m_stopChar = value;
    }

    public CodabarBarcode()
    {
        FillCharCodes();
        m_startChar = Neodynamic.ReportingServices.CodabarStartStopChar.A;
        m_stopChar = Neodynamic.ReportingServices.CodabarStartStopChar.B;
    }

    internal override void Initialize()
    {
        if (GetText() == null || GetText().Length == 0)
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

        // This wrapped string is built only for validation; the patterns below are added from the
        // enum and the text separately.
        string aux = m_startChar.ToString(CultureInfo.InvariantCulture) + GetText() + m_stopChar.ToString(CultureInfo.InvariantCulture);

        if (BarcodeEncoder.IsMatchPattern(aux, m_validPattern) == false)
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        // Validation comes first so invalid text throws before any pattern has been added.
        base.Initialize();
        
        // Stays 'A' if m_startChar holds a value outside A to D.
        char startChar = 'A';

        switch (m_startChar)
        {
            case Neodynamic.ReportingServices.CodabarStartStopChar.A:
                startChar = 'A';
                break;
            case Neodynamic.ReportingServices.CodabarStartStopChar.B:
                startChar = 'B';
                break;
            case Neodynamic.ReportingServices.CodabarStartStopChar.C:
                startChar = 'C';
                break;
            case Neodynamic.ReportingServices.CodabarStartStopChar.D:
                startChar = 'D';
                break;
        }

        // The trailing "n" is the narrow inter-character gap that makes eight widths for the eight
        // modules.
        string startCharCode = (string)m_htCodabarChars[startChar] + "n";
        AddPattern(startCharCode, m_barModules);

        //Build the rest of code text
        for (int i = 0; i < GetText().Length; i++)
        {
            string asciiCharCode = (string)m_htCodabarChars[GetText()[i]] + "n";
            AddPattern(asciiCharCode, m_barModules);
        }

        //Check if Check Digit must be added
        if (GetIsReversed())
        {
            // Any failure while computing or adding the check character is rethrown as a
            // BarcodeException with code 13000 and the inner message appended.
            try
            {
                char charCD = ComputeCheckChar();

                string bits = (string)m_htCodabarChars[charCD] + "n";
                AddPattern(bits, m_barModules);

                // The check character is kept in the tag so the human-readable text below can
                // append it.
                this.SetTag(charCD);
            }
            catch(Exception ex)
            {
                throw new BarcodeException(13000, BarcodeException.Errors[13000] + " " + ex.Message);
            }
        }

        // Defaults to the resolved start character when m_stopChar is not one of A to D.
        char stopChar = startChar;
        switch (m_stopChar)
        {
            case Neodynamic.ReportingServices.CodabarStartStopChar.A:
                stopChar = 'A';
                break;
            case Neodynamic.ReportingServices.CodabarStartStopChar.B:
                stopChar = 'B';
                break;
            case Neodynamic.ReportingServices.CodabarStartStopChar.C:
                stopChar = 'C';
                break;
            case Neodynamic.ReportingServices.CodabarStartStopChar.D:
                stopChar = 'D';
                break;
        }

        string modules = (string)m_htCodabarChars[stopChar];

        // The stop character ends the symbol, so it has no gap and only seven modules.
        AddPattern(modules, "bwbwbwb");

        // The result text is set only when GetShowCheck() is true; the check character is added
        // only when both GetIsReversed() and GetShowFull() are true, and the start/stop names only
        // when GetShowDigits() is true.
        if (GetShowCheck())
        {
            string codeTextFormated;

            codeTextFormated = this.GetText();
            if (GetIsReversed() && GetShowFull())
                codeTextFormated = codeTextFormated + this.GetTag().ToString();

            if (GetShowDigits())
                codeTextFormated = GetStartChar().ToString() + codeTextFormated + GetStopChar().ToString();

            SetResult(codeTextFormated);
        }
    }

    /// <summary>
    /// Sums the CODABAR_CHARS positions of the start, stop and every text character, then returns
    /// the character whose value brings the sum to a multiple of 16. Example: start A (16), stop B
    /// (17) and text "12" (1+2) give 36; 36 % 16 = 4; 16 - 4 = 12 gives ':'. A sum that is already
    /// a multiple of 16 gives '0'.
    /// </summary>
    public char ComputeCheckChar()
    {
        if ((GetText() != null) && (GetText().Length > 0))
        {
            int i;
            int ivalue = 0;
            char checkDigitValue;
            char startChar = 'A';

            try
            {
                switch (m_startChar)
                {
                    case Neodynamic.ReportingServices.CodabarStartStopChar.A:
                        startChar = 'A';
                        break;
                    case Neodynamic.ReportingServices.CodabarStartStopChar.B:
                        startChar = 'B';
                        break;
                    case Neodynamic.ReportingServices.CodabarStartStopChar.C:
                        startChar = 'C';
                        break;
                    case Neodynamic.ReportingServices.CodabarStartStopChar.D:
                        startChar = 'D';
                        break;
                }

                ivalue += CODABAR_CHARS.IndexOf(startChar);

                char stopChar = startChar;
                switch (m_stopChar)
                {
                    case Neodynamic.ReportingServices.CodabarStartStopChar.A:
                        stopChar = 'A';
                        break;
                    case Neodynamic.ReportingServices.CodabarStartStopChar.B:
                        stopChar = 'B';
                        break;
                    case Neodynamic.ReportingServices.CodabarStartStopChar.C:
                        stopChar = 'C';
                        break;
                    case Neodynamic.ReportingServices.CodabarStartStopChar.D:
                        stopChar = 'D';
                        break;
                }

                ivalue += CODABAR_CHARS.IndexOf(stopChar);

                for (i = 0; i < GetText().Length; i++)
                    ivalue += CODABAR_CHARS.IndexOf(GetText()[i]);

                int modValue;

                // modValue ends up in 0 to 15, which always indexes within CODABAR_CHARS.
                modValue = ivalue % 16;

                if (modValue != 0)
                    modValue = 16 - modValue;

                try
                {
                    checkDigitValue = CODABAR_CHARS[modValue];
                }
                catch
                {
                    throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
                }

                return checkDigitValue;
            }
            catch (BarcodeException barEx)
            {
                throw barEx;
            }
        }
        else
            throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);

    }

    /// <summary>
    /// Hashtable.Add throws on a duplicate key, so this must run only once per instance, as the
    /// constructor does.
    /// </summary>
    private void FillCharCodes()
    {
        m_htCodabarChars = new Hashtable();

        m_htCodabarChars.Add('0', "nnnnnww");
        m_htCodabarChars.Add('1', "nnnnwwn");
        m_htCodabarChars.Add('2', "nnnwnnw");
        m_htCodabarChars.Add('3', "wwnnnnn");
        m_htCodabarChars.Add('4', "nnwnnwn");
        m_htCodabarChars.Add('5', "wnnnnwn");
        m_htCodabarChars.Add('6', "nwnnnnw");
        m_htCodabarChars.Add('7', "nwnnwnn");
        m_htCodabarChars.Add('8', "nwwnnnn");
        m_htCodabarChars.Add('9', "wnnwnnn");
        m_htCodabarChars.Add('-', "nnnwwnn");
        m_htCodabarChars.Add('$', "nnwwnnn");
        m_htCodabarChars.Add(':', "wnnnwnw");
        m_htCodabarChars.Add('/', "wnwnnnw");
        m_htCodabarChars.Add('.', "wnwnwnn");
        m_htCodabarChars.Add('+', "nnwnwnw");

        m_htCodabarChars.Add('A', "nnwwnwn");
        m_htCodabarChars.Add('B', "nwnwnnw");
        m_htCodabarChars.Add('C', "nnnwnww");
        m_htCodabarChars.Add('D', "nnnwwwn");
    }
}
