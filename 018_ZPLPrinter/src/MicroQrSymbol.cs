using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// Micro QR Code, versions M1 to M4 (11 to 17 modules): one finder pattern, timing along the top
/// row and left column, one data segment and one error correction block. M1 holds digits only
/// and only detects errors; M2 and M3 take level L or M, M4 also Q.
/// </summary>
// Micro QR Code. Ported from part 007.
internal sealed class MicroQrSymbol : QrCodeSymbol
{
  // Data bits and error correction codewords by version (M1..M4) and level (L, M, Q); 0 where
  // the level does not exist. M1 and M3 end with a 4-bit data codeword.
  private static readonly int[][] DataBits = {
    new[] { 20, 20, 0 }, new[] { 40, 32, 0 }, new[] { 84, 68, 0 }, new[] { 128, 112, 80 }
  };
  private static readonly int[][] EccCodewords = {
    new[] { 2, 2, 0 }, new[] { 5, 6, 0 }, new[] { 6, 8, 0 }, new[] { 8, 10, 14 }
  };
  // Format symbol numbers: M1, M2-L, M2-M, M3-L, M3-M, M4-L, M4-M, M4-Q.
  private static readonly int[][] SymbolNumbers = {
    new[] { 0, 0, -1 }, new[] { 1, 2, -1 }, new[] { 3, 4, -1 }, new[] { 5, 6, 7 }
  };
  // The four Micro QR masks are QR masks 1, 4, 6 and 7.
  private static readonly int[] Masks = { 1, 4, 6, 7 };

  private VariantKind microVersion = VariantKind.Auto;

  public VariantKind GetVariant()
  {
    return this.microVersion;
  }
  public void SetVariant(VariantKind value)
  {
    this.microVersion = value;
  }

  protected override void BuildSymbol()
  {
    this.OmitControlCodes = true;
    EncodeEscapedText(GetCode());
    int[] codes = this.EncodedData;
    int mode = GetMode(codes);
    int level = Math.Min((int)this.Level, 3);

    int version = (int)this.microVersion;
    int first = version == 0 ? 1 : version;
    int last = version == 0 ? 4 : version;
    List<bool> bits = null;
    for (version = first; version <= last; version++)
    {
      bits = EncodeData(codes, mode, version, level);
      if (bits != null)
        break;
    }
    if (bits == null)
      throw new BarcodeException(15000);
    if (version == 1)
      level = 0;

    int capacity = DataBits[version - 1][level];
    int dataCodewords = (capacity + 7) / 8;
    // Terminator, then zeros to the codeword boundary, then alternating pad codewords; the short
    // last codeword of M1 and M3 is padded with zeros.
    AppendBits(bits, 0, Math.Min(2 * version + 1, capacity - bits.Count));
    int fullBytes = capacity % 8 == 0 ? capacity : capacity - 4;
    if (bits.Count < fullBytes)
      AppendBits(bits, 0, (8 - bits.Count % 8) % 8);
    for (int pad = 0xEC; bits.Count < fullBytes; pad ^= 0xEC ^ 0x11)
      AppendBits(bits, pad, 8);
    AppendBits(bits, 0, capacity - bits.Count);

    int ecc = EccCodewords[version - 1][level];
    int[] block = new int[dataCodewords + ecc];
    for (int i = 0; i < capacity; i++)
      if (bits[i])
        block[i >> 3] |= 1 << (7 - (i & 7));
    BitBuffer rs = new BitBuffer();
    rs.InitTables(0x11D);
    rs.BuildGenerator(ecc, 0);
    rs.ComputeParity(ref block, dataCodewords);
    for (int i = 0; i < ecc; i++)
      AppendBits(bits, block[dataCodewords + i], 8);

    int size = 9 + 2 * version;
    this.Padding = size;
    this.Version = version;
    DrawFunctionPatterns(size);
    PlaceBits(bits, size);

    int best = -1, mask = 0;
    for (int m = 0; m < 4; m++)
    {
      ApplyMask(Masks[m]);
      int right = 0, bottom = 0;
      for (int i = 1; i < size; i++)
      {
        if (this.dark[i, size - 1]) right++;
        if (this.dark[size - 1, i]) bottom++;
      }
      int score = right <= bottom ? right * 16 + bottom : bottom * 16 + right;
      if (score > best)
      {
        best = score;
        mask = m;
      }
      ApplyMask(Masks[m]);
    }
    ApplyMask(Masks[mask]);
    DrawFormatBits(SymbolNumbers[version - 1][level] << 2 | mask);
    this.Mode = mask;

    for (int y = 0; y < size; y++)
      for (int x = 0; x < size; x++)
        if (this.dark[y, x])
          AddSpacerElement(this.Tolerance * x, this.Tolerance * y, this.Tolerance);
  }

  /// <summary>
  /// Mode indicator, character count and data for one version, or null when the version cannot
  /// hold the data in that mode and level.
  /// </summary>
  private List<bool> EncodeData(int[] codes, int mode, int version, int level)
  {
    int modeIndex = mode == ModeNumeric ? 0 : mode == ModeAlphanumeric ? 1 : mode == ModeByte ? 2 : 3;
    // M1 takes digits only and levels L or M (as detection), M2 no byte or Kanji data.
    if ((version == 1 && (modeIndex > 0 || level > 1)) || (version == 2 && modeIndex > 1))
      return null;
    if (version > 1 && (level > 2 || DataBits[version - 1][level] == 0))
      return null;
    List<int> values = new List<int>();
    foreach (int c in codes)
    {
      if (c < 0) continue;
      if (mode == ModeByte && c > 0xFF) { values.Add(c >> 8); values.Add(c & 0xFF); }
      else values.Add(c);
    }
    int countBits = new[] { 2, 1, 1, 0 }[modeIndex] + version;
    if (values.Count >= 1 << countBits)
      return null;
    List<bool> bits = new List<bool>();
    AppendBits(bits, modeIndex, version - 1);
    AppendBits(bits, values.Count, countBits);
    AppendSegmentData(bits, mode, values);
    int capacity = DataBits[version - 1][version == 1 ? 0 : level];
    return bits.Count <= capacity ? bits : null;
  }

  private void DrawFunctionPatterns(int size)
  {
    this.dark = new bool[size, size];
    this.function = new bool[size, size];
    for (int dy = -3; dy <= 4; dy++)
      for (int dx = -3; dx <= 4; dx++)
      {
        int dist = Math.Max(Math.Abs(dx), Math.Abs(dy));
        SetFunction(3 + dx, 3 + dy, dist != 2 && dist != 4);
      }
    for (int i = 8; i < size; i++)
    {
      SetFunction(i, 0, i % 2 == 0);
      SetFunction(0, i, i % 2 == 0);
    }
    DrawFormatBits(0);
  }

  /// <summary>
  /// Format bits 14..7 along row 8 from column 1, bits 6..0 up column 8 from row 7: the five
  /// bits of symbol number and mask, a BCH(15,5) remainder, masked with 0x4445.
  /// </summary>
  private void DrawFormatBits(int data)
  {
    int rem = data;
    for (int i = 0; i < 10; i++)
      rem = (rem << 1) ^ ((rem >> 9) * 0x537);
    int bits = (data << 10 | rem) ^ 0x4445;
    for (int column = 1; column <= 8; column++)
      SetFunction(column, 8, ((bits >> (15 - column)) & 1) != 0);
    for (int row = 1; row <= 7; row++)
      SetFunction(8, row, ((bits >> (row - 1)) & 1) != 0);
  }

  /// <summary>
  /// Two-column strips from the right edge, the first going up, skipping function modules.
  /// </summary>
  private void PlaceBits(List<bool> bits, int size)
  {
    int i = 0;
    bool upward = true;
    for (int right = size - 1; right >= 1; right -= 2, upward = !upward)
      for (int vert = 0; vert < size; vert++)
        for (int j = 0; j < 2; j++)
        {
          int x = right - j;
          int y = upward ? size - 1 - vert : vert;
          if (!this.function[y, x])
            this.dark[y, x] = i < bits.Count && bits[i++];
        }
  }
}
