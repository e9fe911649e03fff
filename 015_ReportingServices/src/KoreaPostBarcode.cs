/*
 * Validates a six-digit code, also accepted as 3-3 with a hyphen or as fewer digits, and draws it
 * as bars. Initialize validates the text, calls base.Initialize, then DrawBars. DrawBars strips
 * the hyphen, pads to six digits with trailing zeros, adds a mod-10 check digit and turns each
 * digit's width pattern into alternating bar and space modules.
 */
using System;
using System.Text;

using Neodynamic.ReportingServices;

internal sealed class KoreaPostBarcode : BarcodeEncoder
{
    private static string m_palette;
    // Each digit's element widths in modules, bar and space in turn from a bar; a 0 is an
    // element of no width.
    private string[] m_encodeMatrix = { "1313150613", "0713131313", "0417131313", "1506131313", "0413171313", "17171313", "1315061313", "0413131713", "17131713", "13171713" };

    static KoreaPostBarcode()
    {
        m_palette = "^(([0-9]{6})|([0-9]{3}\\-[0-9]{3})|([0-9]{1,6}))$";
    }


    /// <summary>
    /// Generates the barcode image
    /// </summary>
    override internal void Initialize()
    {
        if (GetText() == null || GetText().Length == 0)
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY); //empty barcode value
        }

        if (!BarcodeEncoder.IsMatchPattern(GetText(), m_palette))
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        base.Initialize();

        DrawBars();

    }

    protected void DrawBars()
    {
        int i;
        StringBuilder patterns = new StringBuilder();

        string s = GetText().Replace("-", "").PadRight(6, '0');
        int checksum = 0;

        for (i = 0; i < 6; i++)
            checksum += (((byte)s[i]) - 48);

        // The check digit brings the digit sum up to a multiple of 10: for 123456 the sum is 21,
        // so d is 9.
        int d = 10 - (checksum % 10);
        if (d == 10)
            d = 0;

        s += d;

        // Digits go out sixth to first, then the check digit; every pattern has an even length, so
        // each digit begins on a bar.
        for (i = 5; i >= 0; i--)
            patterns.Append(m_encodeMatrix[((byte)s[i]) - 48]);
        patterns.Append(m_encodeMatrix[((byte)s[6]) - 48]);

        bool draw = true;

        for (i = 0; i < patterns.Length; i++)
        {
            // A 0 is added as a space whatever its slot, and draw still flips so the alternation
            // stays in step.
            if (patterns[i] == '0')
            {
                AddModule(false, GetModuleWidth() * (((byte)patterns[i]) - 48));
            }
            else
            {
                AddModule(draw, GetModuleWidth() * (((byte)patterns[i]) - 48));
            }

            draw = !draw;
        }

        // The shown text is the input as given, without the check digit.
        if (GetShowCheck())
            SetResult(GetText());
    }
}
