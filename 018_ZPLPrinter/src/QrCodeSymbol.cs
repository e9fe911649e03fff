/*
 * Builds a QR Code module matrix from the input codes and emits one box per dark module. Validate
 * rejects empty input and then calls BuildSymbol, which runs a fixed sequence. EncodeEscapedText
 * fills EncodedData and SplitSegments cuts it into runs and markers. CountBits picks or checks the
 * version, AppendSegments plus padding produce the data codewords, and AddErrorCorrection
 * interleaves data and parity. DrawFunctionPatterns must run before PlaceCodewords, because it
 * allocates the shared dark and function arrays, and placement and masking skip every module
 * marked in function.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// QR Code (model 2) symbol, versions 1 to 40. The input codes from EncodeEscapedText are split into
/// numeric, alphanumeric, byte or Kanji segments, error correction is added per block, and the
/// module matrix is masked and drawn as one square box per dark module, Tolerance wide.
/// </summary>
// QR Code (model 2), and the base of Micro QR and GS1 QR Code. Ported from part 007.
internal class QrCodeSymbol : SegmentEncoder
{
  // Error correction codewords per block and number of blocks, by level (L, M, Q, H) and version.
  private static readonly int[][] EccPerBlock = {
    new int[] { 7, 10, 15, 20, 26, 18, 20, 24, 30, 18, 20, 24, 26, 30, 22, 24, 28, 30, 28, 28, 28, 28, 30, 30, 26, 28, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30 },
    new int[] { 10, 16, 26, 18, 24, 16, 18, 22, 22, 26, 30, 22, 22, 24, 24, 28, 28, 26, 26, 26, 26, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28 },
    new int[] { 13, 22, 18, 26, 18, 24, 18, 22, 20, 24, 28, 26, 24, 20, 30, 24, 28, 28, 26, 30, 28, 30, 30, 30, 30, 28, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30 },
    new int[] { 17, 28, 22, 16, 22, 28, 26, 26, 24, 28, 24, 28, 22, 24, 24, 30, 28, 28, 26, 28, 30, 24, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30 }
  };
  /// <summary>
  /// Indexed like EccPerBlock, [level][version - 1]; the product of the two entries is the parity
  /// codeword total that GetDataCodewords subtracts from the raw capacity.
  /// </summary>
  private static readonly int[][] BlockCount = {
    new int[] { 1, 1, 1, 1, 1, 2, 2, 2, 2, 4, 4, 4, 4, 4, 6, 6, 6, 6, 7, 8, 8, 9, 9, 10, 12, 12, 12, 13, 14, 15, 16, 17, 18, 19, 19, 20, 21, 22, 24, 25 },
    new int[] { 1, 1, 1, 2, 2, 4, 4, 4, 5, 5, 5, 8, 9, 9, 10, 10, 11, 13, 14, 16, 17, 17, 18, 20, 21, 23, 25, 26, 28, 29, 31, 33, 35, 37, 38, 40, 43, 45, 47, 49 },
    new int[] { 1, 1, 2, 2, 4, 4, 6, 6, 8, 8, 8, 10, 12, 16, 12, 17, 16, 18, 21, 20, 23, 23, 25, 27, 29, 34, 34, 35, 38, 40, 43, 45, 48, 51, 53, 56, 59, 62, 65, 68 },
    new int[] { 1, 1, 2, 4, 4, 4, 5, 6, 8, 8, 11, 11, 16, 16, 18, 16, 19, 21, 25, 25, 25, 34, 30, 32, 35, 37, 40, 42, 45, 48, 51, 54, 57, 60, 63, 66, 70, 74, 77, 81 }
  };

  /// <summary>
  /// Four-bit mode indicators written ahead of each data segment by AppendSegments; they also
  /// select the branch in AppendSegmentData and the count width in GetCountBits.
  /// </summary>
  protected const int ModeNumeric = 1;
  protected const int ModeAlphanumeric = 2;
  protected const int ModeByte = 4;
  protected const int ModeKanji = 8;

  /// <summary>
  /// BuildSymbol treats a cast value of 0 as a request to search versions 1 to 40 for the smallest
  /// fit; any other value is used as the version itself.
  /// </summary>
  private QrMode requestedVersion = QrMode.Automatic;
  /// <summary>
  /// BuildSymbol subtracts one from the cast value, so a result below zero starts the penalty
  /// search over masks 0 to 7, and any other value fixes the mask.
  /// </summary>
  private ModuleSet requestedMask = ModuleSet.Auto;
  /// <summary>
  /// Both matrices are indexed [y, x] and sized Padding by Padding; function marks modules owned by
  /// fixed patterns so codeword placement and masking leave them alone.
  /// </summary>
  protected bool[,] dark;
  protected bool[,] function;

  public QrMode GetQrMode()
  {
    return this.requestedVersion;
  }
  public void SetQrMode(QrMode value)
  {
    this.requestedVersion = value;
  }

  public ModuleSet GetModule()
  {
    return this.requestedMask;
  }
  public void SetModule(ModuleSet value)
  {
    this.requestedMask = value;
  }

  /// <summary>
  /// Null or empty code throws 10000 before the base checks run; BuildSymbol runs last, so a symbol
  /// that does not fit surfaces as 15000 from here.
  /// </summary>
  internal override void Validate()
  {
    if (GetCode() == null || GetCode().Length == 0)
      throw new BarcodeException(10000);
    base.Validate();
    BuildSymbol();
  }

  /// <summary>
  /// Encodes the data, chooses the smallest version that holds it (or checks the requested one)
  /// and draws the matrix.
  /// </summary>
  protected virtual void BuildSymbol()
  {
    // SplitSegments reads SegmentLengths by position in EncodedData, so it is cleared before
    // EncodeEscapedText runs.
    this.OmitControlCodes = false;
    this.SegmentLengths.Clear();
    EncodeEscapedText(GetCode());
    int level = GetLevelIndex();

    List<int[]> segments = SplitSegments();
    int version = (int)this.requestedVersion;
    if (version == 0)
    {
      // Takes the first version whose segment bit count fits the data capacity; CountBits is rerun
      // per version because count field widths change at versions 10 and 27.
      for (version = 1; version <= 40; version++)
      {
        if (CountBits(segments, version) <= GetDataCodewords(version, level) * 8)
          break;
      }
    }
    // If the search ran past 40 the first test short-circuits, so CountBits is never called with
    // version 41; a requested version that is too small fails the second test.
    if (version > 40 || CountBits(segments, version) > GetDataCodewords(version, level) * 8)
      throw new BarcodeException(15000);

    List<bool> bits = new List<bool>();
    AppendSegments(bits, segments, version);
    int capacity = GetDataCodewords(version, level) * 8;
    // Terminator of up to four zero bits, shortened when less room is left, then zero bits up to
    // the next byte boundary.
    AppendBits(bits, 0, Math.Min(4, capacity - bits.Count));
    AppendBits(bits, 0, (8 - bits.Count % 8) % 8);
    // pad ^= 0xEC ^ 0x11 alternates the pad byte: 0xEC, then 0x11, then 0xEC again, until capacity
    // is reached.
    for (int pad = 0xEC; bits.Count < capacity; pad ^= 0xEC ^ 0x11)
      AppendBits(bits, pad, 8);
    // Packs the bits into bytes, most significant bit first; bit 10 lands in byte 1 as 1 << 5.
    byte[] dataCodewords = new byte[bits.Count / 8];
    for (int i = 0; i < bits.Count; i++)
      if (bits[i])
        dataCodewords[i >> 3] |= (byte)(1 << (7 - (i & 7)));

    this.Version = version;
    // Padding, from GetCharCountBits(version), serves as the matrix side length in every drawing,
    // placement and masking method from here on.
    this.Padding = GetCharCountBits(version);
    // DrawFunctionPatterns allocates dark and function, which PlaceCodewords needs in order to
    // skip fixed modules, so the order of these calls cannot change.
    byte[] allCodewords = AddErrorCorrection(dataCodewords, version, level);
    DrawFunctionPatterns(version);
    PlaceCodewords(allCodewords);

    int mask = (int)this.requestedMask - 1;
    if (mask < 0)
    {
      int best = int.MaxValue;
      // Each trial applies mask m and writes its format bits so they count in the penalty. It then
      // scores the matrix and applies m again to undo it, because ApplyMask is its own inverse.
      // The lowest penalty wins, and on a tie the lower mask number stays.
      for (int m = 0; m < 8; m++)
      {
        ApplyMask(m);
        DrawFormatBits(level, m);
        int penalty = GetPenalty();
        if (penalty < best)
        {
          best = penalty;
          mask = m;
        }
        ApplyMask(m);
      }
    }
    // Final mask and its format bits; Mode records which mask was used.
    ApplyMask(mask);
    DrawFormatBits(level, mask);
    this.Mode = mask;

    // Each dark module becomes a square of side Tolerance at (Tolerance * x, Tolerance * y); light
    // modules add nothing.
    for (int y = 0; y < this.Padding; y++)
      for (int x = 0; x < this.Padding; x++)
        if (this.dark[y, x])
          AddSpacerElement(this.Tolerance * x, this.Tolerance * y, this.Tolerance);
  }

  // The format information stores L, M, Q, H as 1, 0, 3, 2.
  private int GetLevelIndex()
  {
    // The cast index selects the row in EccPerBlock and BlockCount and the entry of levelBits in
    // DrawFormatBits.
    return (int)this.Level;
  }

  private static int GetRawCodewords(int version)
  {
    // Modules left for codewords after the fixed patterns, floored to whole bytes. Version 1 has
    // (16 + 128) * 1 + 64 = 208 modules, so 26 codewords. Version 7 has 1744 modules; three
    // alignment positions remove (75 - 10) * 3 - 55 = 140 and the version areas remove 36, leaving
    // 1568 modules, or 196 codewords.
    int modules = (16 * version + 128) * version + 64;
    if (version >= 2)
    {
      int align = version / 7 + 2;
      modules -= (25 * align - 10) * align - 55;
      if (version >= 7)
        modules -= 36;
    }
    return modules / 8;
  }

  private static int GetDataCodewords(int version, int level)
  {
    // Version 1 at level index 0: 26 - 7 * 1 = 19 data codewords.
    return GetRawCodewords(version) - EccPerBlock[level][version - 1] * BlockCount[level][version - 1];
  }

  /// <summary>
  /// Splits EncodedData into runs of one mode; an ECI marker is its own segment ({-1002, value}) and a
  /// leading FNC1 marker selects the GS1 mode ({-1001}).
  /// </summary>
  private List<int[]> SplitSegments()
  {
    // An ECI marker takes its value from SegmentLengths at the same index; a -1001 past index 0
    // stays in the current run as data.
    List<int[]> segments = new List<int[]>();
    List<int> run = new List<int>();
    for (int i = 0; i < this.EncodedData.Length; i++)
    {
      int code = this.EncodedData[i];
      if (code == -1002 || (code == -1001 && i == 0))
      {
        if (run.Count > 0)
          segments.Add(run.ToArray());
        run.Clear();
        segments.Add(code == -1002 ? new int[] { -1002, this.SegmentLengths[i] } : new int[] { -1001 });
        continue;
      }
      run.Add(code);
    }
    if (run.Count > 0)
      segments.Add(run.ToArray());
    return segments;
  }

  protected int GetMode(int[] run)
  {
    // A mode qualifies only if every code in the run fits it. The preference in Sink wins only
    // when the run fits it, and byte only when the run is not all Kanji. Otherwise the first
    // fitting mode of numeric, alphanumeric, Kanji and byte is used.
    bool numeric = true, alphanumeric = true, kanji = true;
    foreach (int c in run)
    {
      numeric &= IsNumeric(c);
      alphanumeric &= IsAlphanumericMode(c);
      kanji &= IsKanji(c);
    }
    if (this.Sink == QrVersion.Numeric && numeric) return ModeNumeric;
    if (this.Sink == QrVersion.AlphaNumeric && alphanumeric) return ModeAlphanumeric;
    if (this.Sink == QrVersion.Kanji && kanji) return ModeKanji;
    if (this.Sink == QrVersion.Byte && !kanji) return ModeByte;
    if (numeric) return ModeNumeric;
    if (alphanumeric) return ModeAlphanumeric;
    if (kanji) return ModeKanji;
    return ModeByte;
  }

  private static int GetCountBits(int mode, int version)
  {
    // Count field width grows in three version bands: 1 to 9, 10 to 26 and 27 to 40. Version 10
    // numeric uses 12 bits, and the default case serves Kanji.
    int group = version <= 9 ? 0 : (version <= 26 ? 1 : 2);
    switch (mode)
    {
      case ModeNumeric: return new int[] { 10, 12, 14 }[group];
      case ModeAlphanumeric: return new int[] { 9, 11, 13 }[group];
      case ModeByte: return new int[] { 8, 16, 16 }[group];
      default: return new int[] { 8, 10, 12 }[group];
    }
  }

  private int CountBits(List<int[]> segments, int version)
  {
    List<bool> bits = new List<bool>();
    AppendSegments(bits, segments, version);
    return bits.Count;
  }

  private void AppendSegments(List<bool> bits, List<int[]> segments, int version)
  {
    foreach (int[] run in segments)
    {
      // FNC1 in first position writes only the mode indicator 5, with no count or data.
      if (run[0] == -1001 && run.Length == 1)
      {
        AppendBits(bits, 5, 4);
        continue;
      }
      if (run[0] == -1002 && run.Length == 2)
      {
        // ECI designator: values below 128 take one byte, below 16384 two bytes led by bits 10 (2
        // << 14), and larger values three bytes led by 110 (6 << 21). Value 200 is written as
        // 1000000011001000.
        AppendBits(bits, 7, 4);
        if (run[1] < 128) AppendBits(bits, run[1], 8);
        else if (run[1] < 16384) AppendBits(bits, 2 << 14 | run[1], 16);
        else AppendBits(bits, 6 << 21 | run[1], 24);
        continue;
      }
      int mode = GetMode(run);
      List<int> values = new List<int>();
      // Byte mode expands codes above 0xFF into high and low bytes, so its count field uses
      // values.Count; the other modes count the codes in the run.
      foreach (int c in run)
      {
        // FNC1 inside the data is a GS character in byte mode.
        if (mode == ModeByte && c == -1001) values.Add(0x1D);
        else if (mode == ModeByte && c > 0xFF) { values.Add(c >> 8); values.Add(c & 0xFF); }
        else values.Add(c);
      }
      AppendBits(bits, mode, 4);
      AppendBits(bits, mode == ModeByte ? values.Count : run.Length, GetCountBits(mode, version));
      AppendSegmentData(bits, mode, values);
    }
  }

  /// <summary>
  /// Appends the data bits of one segment in the given mode (QR and Micro QR alike).
  /// </summary>
  protected void AppendSegmentData(List<bool> bits, int mode, List<int> values)
  {
    // Digits go in groups of three as 10 bits; a final group of two takes 7 bits and a final group
    // of one takes 4, that is n * 3 + 1. "12345" gives 123 in 10 bits, then 45 in 7.
    if (mode == ModeNumeric)
    {
      for (int i = 0; i < values.Count; i += 3)
      {
        int n = Math.Min(3, values.Count - i);
        int v = 0;
        for (int j = 0; j < n; j++) v = v * 10 + (values[i + j] - '0');
        AppendBits(bits, v, n * 3 + 1);
      }
    }
    else if (mode == ModeAlphanumeric)
    {
      // Pairs become index * 45 + index in 11 bits; an odd last character takes 6 bits.
      for (int i = 0; i < values.Count; i += 2)
      {
        if (i + 1 < values.Count)
          AppendBits(bits, GetAlphanumericIndex(values[i]) * 45 + GetAlphanumericIndex(values[i + 1]), 11);
        else
          AppendBits(bits, GetAlphanumericIndex(values[i]), 6);
      }
    }
    else if (mode == ModeKanji)
    {
      foreach (int c in values)
      {
        // Two-byte codes are rebased by 0x8140 or 0xC140, then packed as high * 0xC0 + low in 13
        // bits. For 0x935F: 0x935F - 0x8140 = 0x121F, and 18 * 192 + 31 = 3487.
        int v = c - (c <= 0x9FFC ? 0x8140 : 0xC140);
        AppendBits(bits, (v >> 8) * 0xC0 + (v & 0xFF), 13);
      }
    }
    else
    {
      // Byte mode keeps only the low 8 bits of each value.
      foreach (int c in values) AppendBits(bits, c & 0xFF, 8);
    }
  }

  protected static void AppendBits(List<bool> bits, int value, int count)
  {
    // Writes the low count bits of value, most significant first, and drops any higher bits;
    // AppendBits(bits, 5, 4) adds 0101.
    for (int i = count - 1; i >= 0; i--)
      bits.Add(((value >> i) & 1) != 0);
  }

  /// <summary>
  /// Splits the data into blocks (short blocks first), computes the parity of each over GF(256)
  /// with polynomial 0x11D, and interleaves data then parity codewords.
  /// </summary>
  private static byte[] AddErrorCorrection(byte[] data, int version, int level)
  {
    // The raw codewords split into blocks whose sizes differ by at most one, and the first
    // shortBlocks blocks hold one data codeword fewer. Version 5 at level index 2 has raw 134, 4
    // blocks and ecc 18. So shortBlocks = 4 - 134 % 4 = 2 blocks of 15 data codewords, then two
    // blocks of 16, 62 in all.
    int blocks = BlockCount[level][version - 1];
    int ecc = EccPerBlock[level][version - 1];
    int raw = GetRawCodewords(version);
    int shortBlocks = blocks - raw % blocks;
    int shortLength = raw / blocks;
    // One BitBuffer holding the generator for ecc parity codewords serves every block.
    BitBuffer rs = new BitBuffer();
    rs.InitTables(0x11D);
    rs.BuildGenerator(ecc, 0);
    List<int[]> dataBlocks = new List<int[]>();
    List<int[]> eccBlocks = new List<int[]>();
    for (int i = 0, k = 0; i < blocks; i++)
    {
      int length = shortLength - ecc + (i < shortBlocks ? 0 : 1);
      // The block array leaves room for parity after the data; after ComputeParity the values from
      // position length onward are copied out as that block's parity.
      int[] block = new int[length + ecc];
      for (int j = 0; j < length; j++) block[j] = data[k + j];
      k += length;
      int[] dataPart = new int[length];
      Array.Copy(block, dataPart, length);
      rs.ComputeParity(ref block, length);
      int[] eccPart = new int[ecc];
      Array.Copy(block, length, eccPart, 0, ecc);
      dataBlocks.Add(dataPart);
      eccBlocks.Add(eccPart);
    }
    List<byte> result = new List<byte>();
    // Interleaving takes codeword j from each block in turn. The last j, equal to the short data
    // length, exists only in the long blocks, so the length check skips short ones. Parity
    // codewords follow, interleaved the same way.
    for (int j = 0; j <= shortLength - ecc; j++)
      foreach (int[] block in dataBlocks)
        if (j < block.Length) result.Add((byte)block[j]);
    for (int j = 0; j < ecc; j++)
      foreach (int[] block in eccBlocks)
        result.Add((byte)block[j]);
    return result.ToArray();
  }

  /// <summary>
  /// Marks the module as fixed so PlaceCodewords and ApplyMask skip it; later calls for the same
  /// module overwrite its colour.
  /// </summary>
  protected void SetFunction(int x, int y, bool isDark)
  {
    this.dark[y, x] = isDark;
    this.function[y, x] = true;
  }

  private void DrawFunctionPatterns(int version)
  {
    int size = this.Padding;
    this.dark = new bool[size, size];
    this.function = new bool[size, size];
    // Timing patterns lie on row and column 6, dark at even indices; the finders drawn next
    // overwrite the overlapping ends.
    for (int i = 0; i < size; i++)
    {
      SetFunction(6, i, i % 2 == 0);
      SetFunction(i, 6, i % 2 == 0);
    }
    // Finder patterns with their light separators.
    int[][] finders = { new int[] { 3, 3 }, new int[] { size - 4, 3 }, new int[] { 3, size - 4 } };
    // Each finder is drawn as a 9 by 9 square centred three modules in from its corner. Rings at
    // Chebyshev distance 2 and 4 are light, and distances 0, 1 and 3 are dark. The distance-4 ring
    // is the separator and is clipped where it leaves the matrix.
    foreach (int[] f in finders)
      for (int dy = -4; dy <= 4; dy++)
        for (int dx = -4; dx <= 4; dx++)
        {
          int x = f[0] + dx, y = f[1] + dy;
          int dist = Math.Max(Math.Abs(dx), Math.Abs(dy));
          if (x >= 0 && x < size && y >= 0 && y < size)
            SetFunction(x, y, dist != 2 && dist != 4);
        }
    if (version >= 2)
    {
      // The first alignment centre is at 6 and the last at version * 4 + 10, which equals size -
      // 7. The rest are spaced by an even step counted back from the last. Version 7 gives count
      // 3, step (56 + 9 + 5) / 8 * 2 = 16 and positions 6, 22, 38. Version 32 uses step 26 in
      // place of the formula.
      int count = version / 7 + 2;
      int step = version == 32 ? 26 : (version * 8 + count * 3 + 5) / (count * 4 - 4) * 2;
      int[] positions = new int[count];
      positions[0] = 6;
      for (int i = count - 1, pos = version * 4 + 10; i >= 1; i--, pos -= step)
        positions[i] = pos;
      for (int i = 0; i < count; i++)
        for (int j = 0; j < count; j++)
        {
          // Skips the three centre pairs that would land on the finders.
          if ((i == 0 && j == 0) || (i == 0 && j == count - 1) || (i == count - 1 && j == 0))
            continue;
          for (int dy = -2; dy <= 2; dy++)
            for (int dx = -2; dx <= 2; dx++)
              SetFunction(positions[i] + dx, positions[j] + dy, Math.Max(Math.Abs(dx), Math.Abs(dy)) != 1);
        }
    }
    // Reserve the format areas; DrawFormatBits fills them.
    DrawFormatBits(0, 0);
    // Versions 7 and up write the version number followed by its 12-bit remainder after division
    // by 0x1F25, 18 bits in all. They go in twice, as blocks three wide and six tall beside the
    // top-right finder and mirrored beside the bottom-left one.
    if (version >= 7)
    {
      int rem = version;
      for (int i = 0; i < 12; i++)
        rem = (rem << 1) ^ ((rem >> 11) * 0x1F25);
      int bits = version << 12 | rem;
      for (int i = 0; i < 18; i++)
      {
        bool bit = ((bits >> i) & 1) != 0;
        int a = size - 11 + i % 3, b = i / 3;
        SetFunction(a, b, bit);
        SetFunction(b, a, bit);
      }
    }
  }

  private void DrawFormatBits(int level, int mask)
  {
    int size = this.Padding;
    int[] levelBits = { 1, 0, 3, 2 };
    // The five data bits are the level code and the mask. A 10-bit remainder by 0x537 is appended,
    // and the 15 bits are XORed with 0x5412. Level index 0 with mask 0 gives data 1 << 3 = 8.
    int data = levelBits[level] << 3 | mask;
    int rem = data;
    for (int i = 0; i < 10; i++)
      rem = (rem << 1) ^ ((rem >> 9) * 0x537);
    int bits = (data << 10 | rem) ^ 0x5412;
    // The first copy wraps the top-left finder along column 8 and row 8, stepping over the timing
    // modules at index 6.
    for (int i = 0; i <= 5; i++)
      SetFunction(8, i, ((bits >> i) & 1) != 0);
    SetFunction(8, 7, ((bits >> 6) & 1) != 0);
    SetFunction(8, 8, ((bits >> 7) & 1) != 0);
    SetFunction(7, 8, ((bits >> 8) & 1) != 0);
    for (int i = 9; i < 15; i++)
      SetFunction(14 - i, 8, ((bits >> i) & 1) != 0);
    // In the second copy, bits 0 to 7 run along row 8 leftward from the right edge and bits 8 to
    // 14 run down column 8 at the bottom; (8, size - 8) is set dark in every symbol.
    for (int i = 0; i < 8; i++)
      SetFunction(size - 1 - i, 8, ((bits >> i) & 1) != 0);
    for (int i = 8; i < 15; i++)
      SetFunction(8, size - 15 + i, ((bits >> i) & 1) != 0);
    SetFunction(8, size - 8, true);
  }

  /// <summary>
  /// Fills the non-function modules in two-column zigzags from the bottom right, skipping the
  /// vertical timing column.
  /// </summary>
  private void PlaceCodewords(byte[] codewords)
  {
    int size = this.Padding;
    int i = 0;
    // Column pairs run leftward from the right edge, and reaching column 6 shifts to 5 so the
    // timing column is never used. The direction alternates: for size 21 the first pair (20, 19)
    // goes upward because (20 + 1) & 2 is 0.
    for (int right = size - 1; right >= 1; right -= 2)
    {
      if (right == 6)
        right = 5;
      for (int vert = 0; vert < size; vert++)
        for (int j = 0; j < 2; j++)
        {
          int x = right - j;
          bool upward = ((right + 1) & 2) == 0;
          int y = upward ? size - 1 - vert : vert;
          // Modules left after the last bit keep the light value they got at allocation until
          // masking.
          if (!this.function[y, x] && i < codewords.Length * 8)
          {
            this.dark[y, x] = ((codewords[i >> 3] >> (7 - (i & 7))) & 1) != 0;
            i++;
          }
        }
    }
  }

  // Applying a mask twice removes it.
  protected void ApplyMask(int mask)
  {
    int size = this.Padding;
    for (int y = 0; y < size; y++)
      for (int x = 0; x < size; x++)
      {
        // Each mask tests the module coordinates; only non-function modules flip, so the format,
        // version and fixed patterns survive.
        bool invert;
        switch (mask)
        {
          case 0: invert = (x + y) % 2 == 0; break;
          case 1: invert = y % 2 == 0; break;
          case 2: invert = x % 3 == 0; break;
          case 3: invert = (x + y) % 3 == 0; break;
          case 4: invert = (x / 3 + y / 2) % 2 == 0; break;
          case 5: invert = x * y % 2 + x * y % 3 == 0; break;
          case 6: invert = (x * y % 2 + x * y % 3) % 2 == 0; break;
          default: invert = ((x + y) % 2 + x * y % 3) % 2 == 0; break;
        }
        if (invert && !this.function[y, x])
          this.dark[y, x] = !this.dark[y, x];
      }
  }

  /// <summary>
  /// Penalty of the current matrix: runs of five or more, 2x2 blocks, finder-like patterns and
  /// the dark/light balance.
  /// </summary>
  private int GetPenalty()
  {
    int size = this.Padding;
    int penalty = 0;
    int darkCount = 0;
    // Pass 0 scans rows and pass 1 scans columns by the same rules; darkCount is gathered in pass
    // 0 only, so each module is counted once.
    for (int pass = 0; pass < 2; pass++)
      for (int a = 0; a < size; a++)
      {
        int run = 0;
        bool last = false;
        int pattern = 0;
        for (int b = 0; b < size; b++)
        {
          bool d = pass == 0 ? this.dark[a, b] : this.dark[b, a];
          // A run reaching five adds 3 and each further module adds 1, so a run of seven costs 5;
          // the run restarts at the start of each line because b is 0 there.
          if (b > 0 && d == last)
          {
            run++;
            if (run == 5) penalty += 3;
            else if (run > 5) penalty++;
          }
          else
          {
            run = 1;
            last = d;
          }
          // Keeps the last 11 modules as bits. 0x5D0 and 0x05D are the finder-like 1:1:3:1:1
          // pattern with four light modules after or before it, and each match adds 40. The b >=
          // 10 test waits until the window is full.
          pattern = ((pattern << 1) | (d ? 1 : 0)) & 0x7FF;
          if (b >= 10 && (pattern == 0x5D0 || pattern == 0x05D))
            penalty += 40;
          if (pass == 0 && d) darkCount++;
        }
      }
    // Every 2 by 2 square of one colour adds 3, and overlapping squares each count.
    for (int y = 0; y < size - 1; y++)
      for (int x = 0; x < size - 1; x++)
      {
        bool d = this.dark[y, x];
        if (d == this.dark[y, x + 1] && d == this.dark[y + 1, x] && d == this.dark[y + 1, x + 1])
          penalty += 3;
      }
    int total = size * size;
    // Balance term scaled by total modules: for size 21 with 265 dark, |5300 - 4410| = 890 and
    // (890 + 440) / 441 = 3, so (3 - 1) * 10 = 20 is added.
    penalty += ((Math.Abs(darkCount * 20 - total * 10) + total - 1) / total - 1) * 10;
    return penalty;
  }
}
