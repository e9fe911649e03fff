/*
 * Draws a whole number from 4 to 64570080 as a row of three kinds of bars, one per base-3 digit.
 * EncodeSymbol writes the digits into m_eancode, least significant first. DrawEncodedBars reads
 * that string backwards, so the most significant bar comes first, with a one-module space between
 * bars.
 */
using System.Text;

using Neodynamic.ReportingServices;

internal sealed class NumericTriStateBarcode : BarcodeEncoder
{
    /// <summary>
    /// Bar letters from the last EncodeSymbol call, least significant first.
    /// </summary>
    private string m_eancode = string.Empty;

    internal override void Initialize()
    {
        if (GetText() == null || GetText().Length == 0)
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY); //empty barcode value
        }

        if (!IsValidNumber(GetText()))
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        base.Initialize();

        DrawEncodedBars();

    }

    /// <summary>
    /// Evaluates if value is numeric and within the supported range
    /// </summary>
    public bool IsValidNumber(string s)
    {
        try
        {
            int i = int.Parse(s);

            // Text that int.Parse rejects, including numbers beyond the int range, returns false
            // through the catch.
            if (i < 4 || i > 64570080)
                return false;

            return true;

        }
        catch
        {                
            return false;
        }
    }


    protected void DrawEncodedBars()
    {
        EncodeSymbol(GetText());

        for (int i = m_eancode.Length - 1; i >= 0; i--)
        {
            // F draws at full bar size; D and A draw at half, with D offset by half the bar size
            // and A by none.
            AddModuleStyled(true, GetModuleWidth(), m_eancode[i] == 'F' ? GetBarWidth() : GetBarWidth() / 2d, m_eancode[i] == 'D' ? GetBarWidth() / 2d : 0d);
            if (i > 0)
                AddModule(false, GetModuleWidth());
        }

        if (GetShowCheck())
            SetResult(GetText());
    }


    #region Encoding methods

    /// <summary>
    /// Encodes the value into the sequence of bars to be drawn
    /// </summary>
    private void EncodeSymbol(string s)
    {
        IsValidNumber(s);
        int v = int.Parse(s);

        StringBuilder sb = new StringBuilder();

        // The digits 1, 2 and 3 stand for D, A and F, and there is no zero digit. For example, 10
        // gives D (v becomes 3) then F (v becomes 0); drawn as F then D, it reads 3*3 + 1 = 10.
        do
        {
            switch (v % 3)
            {
                case 0:
                    sb.Append('F');
                    v = (v - 3) / 3;
                    break;
                case 1:
                    sb.Append('D');
                    v = (v - 1) / 3;
                    break;
                case 2:
                    sb.Append('A');
                    v = (v - 2) / 3;
                    break;
            }
        } while (v != 0);
        m_eancode = sb.ToString();
    }

    #endregion
}
