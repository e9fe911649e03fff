// The bars of the Plessey encoder (the piece of this partial class that no file of this part
// holds): part 001's AlphanumericEncoder.EncodeBars (AlphanumericEncoder.Bars.cs), ported onto this
// part's SpacedCodeBarcode under the name its other piece calls it by.
using System.Text;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// The bar drawing of the Plessey encoder (the other piece keeps its validation and the tables
/// that no member reads): each hex digit is four bits, least significant first, a one is a wide bar
/// and a narrow space, a zero a narrow bar and a wide space; the start is the digit B, and eight
/// CRC bits (polynomial x^8+x^7+x^6+x^5+x^3+1) and a termination bar end the symbol. Written after
/// the twin in the ZPL printer emulator.
/// </summary>
internal sealed partial class SpacedCodeBarcode
{
    private const string HexDigits = "0123456789ABCDEF";

    private string checksumText = string.Empty;

    private void AddBit(int bit)
    {
        this.AddPattern(bit == 1 ? "wn" : "nw", "bw");
    }

    protected void EncodeBars()
    {
        string content = this.GetText();
        byte[] polynomial = { 1, 1, 1, 1, 0, 1, 0, 0, 1 };
        // Four bits per character, plus eight zeroed bits that receive the remainder.
        byte[] bits = new byte[content.Length * 4 + 8];
        for (int b = 0; b < 4; b++)
        {
            this.AddBit((HexDigits.IndexOf('B') >> b) & 1);
        }
        for (int i = 0; i < content.Length; i++)
        {
            int value = HexDigits.IndexOf(content[i]);
            for (int b = 0; b < 4; b++)
            {
                bits[i * 4 + b] = (byte)((value >> b) & 1);
                this.AddBit(bits[i * 4 + b]);
            }
        }
        // Polynomial division over GF(2); afterwards the last eight bits hold the remainder.
        for (int start = 0; start < content.Length * 4; start++)
        {
            if (bits[start] != 0)
            {
                for (int offset = 0; offset < 9; offset++)
                {
                    bits[start + offset] ^= polynomial[offset];
                }
            }
        }
        StringBuilder check = new StringBuilder();
        for (int half = 0; half < 2; half++)
        {
            int value = 0;
            for (int b = 0; b < 4; b++)
            {
                int bit = bits[content.Length * 4 + half * 4 + b];
                this.AddBit(bit);
                value |= bit << b;
            }
            check.Append(HexDigits[value]);
        }
        this.checksumText = check.ToString();
        // Termination bar.
        this.AddPattern("wwnwnnwnw", "bwbwbwbwb");
        if (this.GetDisplayCode())
        {
            this.SetResult(this.GetDisplayStartStopChar() && this.GetDisplayChecksum() ? content + this.checksumText : content);
        }
    }
}
