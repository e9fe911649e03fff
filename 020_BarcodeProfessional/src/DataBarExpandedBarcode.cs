/*
 * Builds a MaxiCode-type symbol as a staggered grid of rectangles. ResetBarCollection validates
 * the value text, then RenderModules has EncodeMessage fill the 144-entry codewords array and
 * draws 33 rows of 30 modules by looking up each cell in moduleMap. EncodeMessage writes the
 * primary part (codewords 0–19) in one of two ways: from a postal code, country and service number
 * (modes 2 and 3), or from the mode number and the start of the message (modes 4 to 6). It packs
 * the message through EncodeCodewords and then adds Reed–Solomon check codewords for the primary
 * and secondary parts. Rows, columns and escape handling must be set before rendering, because
 * EncodeMessage reads them.
 */
using System;
using System.Collections;
using System.Text;
using Neodynamic.WebControls.BarcodeProfessional;


internal sealed class DataBarExpandedBarcode : BarcodeSymbology {

  /// <summary>
  /// Pattern the whole value text must match in ResetBarCollection; a mismatch throws error 11000.
  /// </summary>
  private static string validPattern;
  /// <summary>
  /// Character table: column 0 holds a codeword value, and columns 1 to 5 hold the byte that
  /// codeword stands for in code sets 1 to 5. GetCodeword and FindCodeSet scan it row by row.
  /// </summary>
  private static readonly int[,] codeSetTable;
  /// <summary>
  /// 33 by 30 cell map read by RenderModules. -1 marks a cell whose flag is always set and 0 one
  /// that is never set. A positive k takes the flag from the k-th (1-based) bit of the 864-bit
  /// codeword string.
  /// </summary>
  private int[,] moduleMap;
  /// <summary>
  /// The 144 six-bit codewords of the symbol: 0–9 primary data, 10–19 primary check codewords, and
  /// 20–143 secondary data and check codewords, interleaved.
  /// </summary>
  private int[] codewords;
  /// <summary>
  /// Chooses the primary layout (2 and 3 postal, 4 to 6 message), the capacity limit, and the
  /// number of secondary check codewords (56 for mode 5, 40 otherwise).
  /// </summary>
  private int mode;
  /// <summary>
  /// When true, each ~ followed by three digits in the value text is replaced by the character with
  /// that decimal code before encoding.
  /// </summary>
  private bool escapeSequences;
  /// <summary>
  /// Structured-append values, kept in 1–8 by the setters; a rows value above 1 turns structured
  /// append on, and columns is then capped at rows.
  /// </summary>
  private int columns;
  private int rows;
  /// <summary>
  /// Set by EncodeMessage from rows. When true, two codewords (33 and the packed columns/rows
  /// value) are inserted, and the capacity check counts them.
  /// </summary>
  private bool structuredAppend;

  /// <summary>
  /// The settings create the symbol with its MaxiCode mode (2 to 6, the MaxiCodeModes value).
  /// </summary>
  public DataBarExpandedBarcode(int mode) {
    this.mode = mode;
  }


  public bool GetEscapeSequences() {
    return escapeSequences;
  }

  public void SetEscapeSequences(bool value) {
    escapeSequences = value;
  }


  public int GetColumns() {
    return columns;
  }

  /// <summary>
  /// Any value outside 1–8, including 0 or negatives, falls back to 1 rather than to the nearest
  /// bound, so a set value always fits the 3 bits GetStructuredAppendCodeword gives it.
  /// </summary>
  public void SetColumns(int value) {
    if (value < 1 || value > 8) {
      columns = 1;
      return;
    }
    columns = value;
  }


  public int GetRows() {
    return rows;
  }

  /// <summary>
  /// Same 1–8 rule as SetColumns; a value above 1 later switches structured append on.
  /// </summary>
  public void SetRows(int value) {
    if (value < 1 || value > 8) {
      rows = 1;
      return;
    }
    rows = value;
  }


  /// <summary>
  /// Always true; the value checks live in ResetBarCollection, which throws BarcodeException
  /// instead.
  /// </summary>
  public override bool IsValid() {
    return true;
  }


  /// <summary>
  /// Null or empty text throws error 10000 and text not matching validPattern throws 11000, both
  /// before the base reset runs.
  /// </summary>
  internal override void ResetBarCollection() {
    if (GetValueText() == null || GetValueText().Length == 0)
      throw new BarcodeException(10000);

    if (!IsMatchPattern(GetValueText(), validPattern))
      throw new BarcodeException(11000);

    // The base reset runs before RenderModules adds the new rectangles.
    base.ResetBarCollection();
    RenderModules();
  }//ResetBarCollection


  /// <summary>
  /// Expands the codewords into one bit string of six bits each, most significant bit first.
  /// Codeword 0 supplies bits 1–6 and codeword 143 bits 859–864, which the module map indexes
  /// 1-based.
  /// </summary>
  protected void RenderModules() {
    EncodeMessage();

    StringBuilder bits = new StringBuilder();
    for (int i = 0; i < 144; i++) {
      bits.Append(ToBinary(codewords[i], 6));
    }

    double x = 0d;
    double y = 0d;
    // Vertical distance between rows is the module height minus half the module width times sin
    // 30°: 0.0401574803 − 0.0086614173 ≈ 0.031496063. This is less than the module height, so
    // neighbouring rows overlap.
    double rowStep = 0.0401574803 - 0.01732283465 * Math.Sin(0.5235987755982988);
    int module = 0;

    for (int row = 0; row < 33; row++) {
      for (int col = 0; col < 30; col++) {
        module = moduleMap[row, col];
        // A cell is flagged when the map holds -1, or when it holds a positive bit index whose bit
        // is '1'; a 0 entry is never flagged.
        AddRectangleFlagged(x, y, 0.0346456693, 0.0401574803, module == -1 || module > 0 && bits[module - 1] == '1');
        x += 0.0346456693;
      }

      // Even rows start at 0 and odd rows half a module width (0.01732283465) to the right. After
      // row 0, x moves to the half offset for row 1; after row 1 it goes back to 0.
      if (row % 2 != 0) {
        x = 0d;
      }else {
        x = 0.01732283465;
      }

      y += rowStep;
    }
  }//RenderModules


  /// <summary>
  /// Order matters. The primary codewords come first; EncodeCodewords then places the message after
  /// them and from codeword 20. The primary checks are computed from codewords 0–9 only once those
  /// are final, and the secondary checks come last.
  /// </summary>
  private void EncodeMessage() {
    string data = escapeSequences ? ParseEscapeSequences(GetValueText()) : GetValueText();

    // Structured append is on only when rows is above 1; columns is then capped at rows, so rows 3
    // with columns 5 becomes columns 3.
    structuredAppend = rows > 1;
    if (columns > rows) {
      columns = rows;
    }

    string message = null;

    // Modes 2 and 3 split the text into a postal code, a 3-digit country and a 3-digit service,
    // separated by GS (0x1D). Without the header prefix, "12345<GS>123<GS>456<GS>HELLO" gives
    // postal code 12345, country 123, service 456 and message "HELLO".
    if (mode == 2 || mode == 3) {
      try {
        int country = 0;
        int service = 0;
        string postalCode = null;

        // With the header prefix, the first 9 characters stay at the front of the message and the
        // postal code runs from index 9 to the second GS. Country and service follow the second
        // and third GS, and the message resumes after the fourth GS.
        if (data.StartsWith(GetHeaderPrefix())) {
          int firstSeparator = data.IndexOf('\u001D');
          int secondSeparator = data.IndexOf('\u001D', firstSeparator + 1);
          int thirdSeparator = data.IndexOf('\u001D', secondSeparator + 1);
          int fourthSeparator = data.IndexOf('\u001D', thirdSeparator + 1);

          postalCode = data.Substring(9, secondSeparator - 9);
          country = int.Parse(data.Substring(secondSeparator + 1, 3));
          service = int.Parse(data.Substring(thirdSeparator + 1, 3));
          message = data.Substring(0, 9) + data.Substring(fourthSeparator + 1);
        }else {
          int separator = data.IndexOf('\u001D');

          postalCode = data.Substring(0, separator);
          country = int.Parse(data.Substring(separator + 1, 3));
          // separator + 5 skips the three country digits and the one character after them.
          service = int.Parse(data.Substring(separator + 5, 3));
          message = data.Substring(separator + 9);
        }

        if (mode == 2) {
          EncodePrimaryNumeric(postalCode, country, service);
        }else {
          EncodePrimaryAlphanumeric(postalCode, country, service);
        }
      }catch {
        throw new BarcodeException(11000);
      }
    }

    if (mode == 4 || mode == 5 || mode == 6) {
      // In modes 4 to 6, the mode number itself is codeword 0 and the whole text is the message;
      // structured append takes codewords 1 and 2.
      codewords[0] = mode;
      message = data;

      if (structuredAppend) {
        codewords[1] = 33;
        codewords[2] = GetStructuredAppendCodeword();
      }
    }

    // Code page 28591 is ISO-8859-1, which gives one byte per character.
    Encoding latin1 = Encoding.GetEncoding(28591);
    EncodeCodewords(latin1.GetBytes(message));
    ComputePrimaryErrorCorrection();

    int errorCorrectionCount;
    // Mode 5 trades message space for checks: 56 secondary check codewords with 68 data codewords,
    // against 40 with 84 in the other modes.
    if (mode == 5) {
      errorCorrectionCount = 56;
    }else {
      errorCorrectionCount = 40;
    }

    ComputeSecondaryErrorCorrection(errorCorrectionCount);
  }//EncodeMessage


  /// <summary>
  /// Packs service (10 bits), country (10), postal-code length (6) and the postal code as a number
  /// (30) into 56 bits, then appends a fixed tail from the resource table. The first 60 bits become
  /// ten codewords stored in reverse, so the first six bits go to codewords[9]. int.Parse throws on
  /// non-digit codes.
  /// </summary>
  private void EncodePrimaryNumeric(string postalCode, int country, int service) {
    string bits = ToBinary(service, 10) + ToBinary(country, 10) + ToBinary(postalCode.Length, 6) + ToBinary(int.Parse(postalCode), 30) + ResourceStrings.GetString(2108201193);

    for (int i = 0; i < 10; i++) {
      codewords[9 - i] = FromBinary(bits.Substring(i * 6, 6));
    }
  }//EncodePrimaryNumeric


  private void EncodePrimaryAlphanumeric(string postalCode, int country, int service) {
    StringBuilder bits = new StringBuilder();
    bits.Append(ToBinary(service, 10));
    bits.Append(ToBinary(country, 10));

    // Exactly six characters are read: shorter codes are padded with spaces, and characters past
    // the sixth are ignored.
    string padded = postalCode.ToUpper().PadRight(6, ' ');

    for (int i = 0; i < 6; i++) {
      // Letters A–Z become 1–26, digits keep their character code (48–57), and anything else,
      // padding spaces included, becomes 32; each value fits in 6 bits.
      if (BarcodeHelpers.IsUpperLetter(padded[i])) {
        bits.Append(ToBinary((byte)padded[i] - 64, 6));
      }else if (BarcodeHelpers.IsDigit(padded[i])) {
        bits.Append(ToBinary((int)(byte)padded[i], 6));
      }else {
        bits.Append(ToBinary(32, 6));
      }
    }

    bits.Append(ResourceStrings.GetString(2108201204));

    string allBits = bits.ToString();
    for (int i = 0; i < 10; i++) {
      codewords[9 - i] = FromBinary(allBits.Substring(i * 6, 6));
    }
  }//EncodePrimaryAlphanumeric


  /// <summary>
  /// Reed–Solomon over codewords 0–9: ten check symbols are built, and positions 10–19 of the
  /// buffer are copied into codewords 10–19.
  /// </summary>
  private void ComputePrimaryErrorCorrection() {
    int[] primary = new int[20];
    Array.Copy(codewords, primary, 10);

    int[] buffer = new int[primary.Length + 1];
    Array.Copy(primary, buffer, 10);

    ReedSolomonEncoder encoder = new ReedSolomonEncoder();
    encoder.SetPrimitivePolynomial(67);
    encoder.BuildGenerator(10, 1);
    encoder.Encode(ref buffer, 10);

    Array.Copy(buffer, 10, codewords, 10, 10);
  }//ComputePrimaryErrorCorrection


  /// <summary>
  /// Splits the secondary data starting at codeword 20 into two streams, protects each with half
  /// the check codewords, and interleaves them back. Mode 5 has 34 data and 28 checks per stream;
  /// other modes have 42 and 20. Both make 62 pairs, so codewords 20–143 are always filled.
  /// </summary>
  private void ComputeSecondaryErrorCorrection(int errorCorrectionCount) {
    int dataCount = 68;
    if (errorCorrectionCount == 40) {
      dataCount = 84;
    }

    int[] oddData = new int[dataCount / 2];
    int[] evenData = new int[dataCount / 2];

    // Even i (codewords 20, 22, …) goes to oddData and odd i (21, 23, …) to evenData.
    for (int i = 0; i < dataCount; i++) {
      if (i % 2 == 0) {
        oddData[i / 2] = codewords[i + 20];
      }else {
        evenData[(i - 1) / 2] = codewords[i + 20];
      }
    }

    int[] oddBuffer = new int[oddData.Length + errorCorrectionCount / 2 + 1];
    Array.Copy(oddData, oddBuffer, oddData.Length);

    int[] evenBuffer = new int[evenData.Length + errorCorrectionCount / 2 + 1];
    Array.Copy(evenData, evenBuffer, evenData.Length);

    ReedSolomonEncoder encoder = new ReedSolomonEncoder();
    encoder.SetPrimitivePolynomial(67);
    encoder.BuildGenerator(errorCorrectionCount / 2, 1);
    encoder.Encode(ref oddBuffer, dataCount / 2);
    encoder.Encode(ref evenBuffer, dataCount / 2);

    int index = 20;
    // Writes the streams alternately, so codeword 20 + 2k comes from oddBuffer[k] and 21 + 2k from
    // evenBuffer[k]. Indexes past the data length take what Encode stored after it.
    for (int i = 0; i < (dataCount + errorCorrectionCount) / 2; i++) {
      codewords[index] = oddBuffer[i];
      index++;
      codewords[index] = evenBuffer[i];
      index++;
    }
  }//ComputeSecondaryErrorCorrection


  private string GetHeaderPrefix() {
    return ResourceStrings.GetString(2108201215);
  }


  /// <summary>
  /// Zero-pads on the left to width but does not cut longer values; for example, ToBinary(5, 6) is
  /// "000101".
  /// </summary>
  private string ToBinary(int value, int width) {
    return Convert.ToString(value, 2).PadLeft(width, '0');
  }


  private int FromBinary(string bits) {
    return Convert.ToInt32(bits, 2);
  }


  /// <summary>
  /// Returns the first code set whose column holds value, scanning rows in table order and sets 1
  /// to 5 within a row; returns -1 when no set has it.
  /// </summary>
  private int FindCodeSet(int value) {
    int count = codeSetTable.GetLength(0);
    for (int i = 0; i < count; i++) {
      if (codeSetTable[i, 1] == value) return 1;
      if (codeSetTable[i, 2] == value) return 2;
      if (codeSetTable[i, 3] == value) return 3;
      if (codeSetTable[i, 4] == value) return 4;
      if (codeSetTable[i, 5] == value) return 5;
    }
    return -1;
  }//FindCodeSet


  /// <summary>
  /// Returns column 0 of the first row whose codeSet column equals value, or -1 when that set lacks
  /// the byte.
  /// </summary>
  private int GetCodeword(int value, int codeSet) {
    int count = codeSetTable.GetLength(0);
    for (int i = 0; i < count; i++) {
      if (codeSetTable[i, codeSet] == value) {
        return codeSetTable[i, 0];
      }
    }
    return -1;
  }//GetCodeword


  /// <summary>
  /// Walks the bytes and emits codewords into a list, tracking the current code set from set 1. A
  /// run of nine or more digits becomes codeword 31 plus five codewords, whatever the current set,
  /// and shorter digit runs are sent in set 1. Any other byte is sent in the current set if it has
  /// one; otherwise a shift (one character) or a latch (changes currentSet) to FindCodeSet's set
  /// comes first.
  /// </summary>
  private void EncodeCodewords(byte[] data) {
    int currentSet = 1;
    int targetSet = -1;
    int value = 0;
    int codeword = 0;
    ArrayList list = new ArrayList();
    int digitCount = 0;
    bool shifted = false;
    int length = data.Length;
    int index = 0;

    while (index < length) {
      digitCount = CountDigits(data, index);

      // Only nine digits are taken even if the run is longer, and the rest is recounted on the
      // next pass. For example, 12 digits give one 9-digit block and three single digits in set 1.
      if (digitCount >= 9) {
        list.Add(31);
        EncodeNineDigits(ref list, data, index);
        index += 9;
        continue;
      }

      value = data[index];

      if (digitCount > 0) {
        if (currentSet == 1) {
          list.Add(GetCodeword(value, currentSet));
          index++;
          continue;
        }
        targetSet = 1;
      }else {
        codeword = GetCodeword(value, currentSet);
        if (codeword > -1) {
          list.Add(codeword);
          index++;
          continue;
        }
        targetSet = FindCodeSet(value);
      }

      codeword = GetCodeword(value, targetSet);

      if (currentSet == targetSet) {
        list.Add(codeword);
      }else {
        switch (currentSet) {
          case 1:
            switch (targetSet) {
              case 2:
                // Going from set 1 to set 2, a latch (63) is used only when the next byte also
                // needs set 2; otherwise a one-character shift (59) is used.
                if (index + 1 < length && GetCodeword(data[index + 1], 2) > -1 && GetCodeword(data[index + 1], 1) == -1) {
                  currentSet = targetSet;
                  list.Add(63);
                }else {
                  list.Add(59);
                  shifted = true;
                }
                break;
              case 3:
                list.Add(60);
                shifted = true;
                break;
              case 4:
                list.Add(61);
                shifted = true;
                break;
              case 5:
                list.Add(62);
                shifted = true;
                break;
            }
            break;

          case 2:
            switch (targetSet) {
              case 1:
                // Going from set 2 back to set 1: with three more set-1 bytes ahead the code
                // latches (63). With two ahead it emits 57 and the current byte plus the next two
                // in set 1; with one ahead, 56 and two bytes; otherwise a single shift (59). The
                // 57 and 56 branches leave currentSet at 2.
                if (index + 1 < length && GetCodeword(data[index + 1], 1) > -1 && index + 2 < length && GetCodeword(data[index + 2], 1) > -1 && index + 3 < length && GetCodeword(data[index + 3], 1) > -1) {
                  currentSet = targetSet;
                  list.Add(63);
                }else {
                  if (index + 1 < length && GetCodeword(data[index + 1], 1) > -1 && index + 2 < length && GetCodeword(data[index + 2], 1) > -1) {
                    list.Add(57);
                    list.Add(GetCodeword(value, targetSet));
                    index++;
                    value = data[index];
                    list.Add(GetCodeword(value, targetSet));
                    index++;
                    value = data[index];
                    list.Add(GetCodeword(value, targetSet));
                    index++;
                    continue;
                  }

                  if (index + 1 < length && GetCodeword(data[index + 1], 1) > -1) {
                    list.Add(56);
                    list.Add(GetCodeword(value, targetSet));
                    index++;
                    value = data[index];
                    list.Add(GetCodeword(value, targetSet));
                    index++;
                    continue;
                  }

                  list.Add(59);
                  shifted = true;
                }
                break;
              case 3:
                list.Add(60);
                shifted = true;
                break;
              case 4:
                list.Add(61);
                shifted = true;
                break;
              case 5:
                list.Add(62);
                shifted = true;
                break;
            }
            break;

          case 3:
            switch (targetSet) {
              case 1:
                // From sets 3, 4 and 5, set 1 is reached by latch 58 and set 2 by latch 63; the
                // other sets only by shifts 60, 61 and 62.
                currentSet = targetSet;
                list.Add(58);
                break;
              case 2:
                currentSet = targetSet;
                list.Add(63);
                break;
              case 4:
                list.Add(61);
                shifted = true;
                break;
              case 5:
                list.Add(62);
                shifted = true;
                break;
            }
            break;

          case 4:
            switch (targetSet) {
              case 1:
                currentSet = targetSet;
                list.Add(58);
                break;
              case 2:
                currentSet = targetSet;
                list.Add(63);
                break;
              case 3:
                list.Add(60);
                shifted = true;
                break;
              case 5:
                list.Add(62);
                shifted = true;
                break;
            }
            break;

          case 5:
            switch (targetSet) {
              case 1:
                currentSet = targetSet;
                list.Add(58);
                break;
              case 2:
                currentSet = targetSet;
                list.Add(63);
                break;
              case 3:
                list.Add(60);
                shifted = true;
                break;
              case 4:
                list.Add(61);
                shifted = true;
                break;
            }
            break;
        }

        // After a shift, the byte is coded in the target set and currentSet is unchanged; after a
        // latch, currentSet already equals targetSet.
        if (shifted) {
          list.Add(GetCodeword(value, targetSet));
          shifted = false;
        }else {
          list.Add(GetCodeword(value, currentSet));
        }
      }

      index++;
    }//while

    int[] encoded = (int[])list.ToArray(typeof(int));
    // Capacity includes the two structured-append codewords: 84 for modes 2 and 3 (all secondary
    // data), 93 for modes 4 and 6 (9 primary + 84 secondary), and 77 for mode 5 (9 + 68). Going
    // over throws error 15000.
    int offset = structuredAppend ? 2 : 0;

    if (mode == 2 || mode == 3) {
      if (encoded.Length + offset > 84)
        throw new BarcodeException(15000);
    }else if (mode == 4 || mode == 6) {
      if (encoded.Length + offset > 93)
        throw new BarcodeException(15000);
    }else if (encoded.Length + offset > 77) {
      throw new BarcodeException(15000);
    }

    // Modes 2 and 3 keep codewords 0–19 for the postal primary, so the message and any
    // structured-append pair start at codeword 20.
    if (mode == 2 || mode == 3) {
      if (structuredAppend) {
        codewords[20] = 33;
        codewords[21] = GetStructuredAppendCodeword();
      }
      Array.Copy(encoded, 0, codewords, 20 + offset, encoded.Length);
    }

    // Modes 4–6 put the first 9 − offset codewords at 1 + offset through 9, skip 10–19 for the
    // primary checks, and continue from 20. Example without structured append: 15 codewords fill
    // 1–9 and 20–25.
    if (mode == 4 || mode == 6 || mode == 5) {
      if (encoded.Length < 9 - offset) {
        Array.Copy(encoded, 0, codewords, 1 + offset, encoded.Length);
      }else {
        Array.Copy(encoded, 0, codewords, 1 + offset, 9 - offset);
      }

      if (encoded.Length > 9 - offset) {
        Array.Copy(encoded, 9 - offset, codewords, 20, encoded.Length - 9 + offset);
      }
    }
  }//EncodeCodewords


  /// <summary>
  /// Counts consecutive ASCII digits (bytes 48–57) from start; returns 0 when start is past the end
  /// or the byte there is not a digit.
  /// </summary>
  private int CountDigits(byte[] data, int start) {
    int length = data.Length;
    if (start >= length) {
      return 0;
    }

    int count = 0;
    for (int i = start; i < length; i++) {
      if (data[i] < 48 || data[i] > 57) {
        break;
      }
      count++;
    }
    return count;
  }//CountDigits


  /// <summary>
  /// Nine digits make at most 999,999,999, which is below 2^30 and so fits in 30 bits. These are
  /// split into five 6-bit codewords, most significant first; for example, 000000063 gives 0, 0, 0,
  /// 0, 63. The caller has already checked that nine digits are present.
  /// </summary>
  private void EncodeNineDigits(ref ArrayList list, byte[] data, int start) {
    StringBuilder digits = new StringBuilder();

    for (int i = start; i < start + 9; i++) {
      int digit = data[i] - 48;
      digits.Append(digit.ToString());
    }

    string bits = ToBinary(int.Parse(digits.ToString()), 30);
    for (int i = 0; i < 5; i++) {
      list.Add(FromBinary(bits.Substring(i * 6, 6)));
    }
  }//EncodeNineDigits


  /// <summary>
  /// Replaces each ~ followed by three digits with the character of that decimal code; for example,
  /// "A~029B" becomes A, GS (29), B. This lets the GS separators of modes 2 and 3 be typed. A ~
  /// without three digits after it is kept as is.
  /// </summary>
  private string ParseEscapeSequences(string text) {
    StringBuilder result = new StringBuilder();
    int index = 0;
    int length = text.Length;
    int charCode = 0;

    while (index < length) {
      if (text[index] == '~' && index + 1 < length && BarcodeHelpers.IsDigit(text[index + 1]) && index + 2 < length && BarcodeHelpers.IsDigit(text[index + 2]) && index + 3 < length && BarcodeHelpers.IsDigit(text[index + 3])) {
        charCode = int.Parse(text.Substring(index + 1, 3));
        result.Append((char)charCode);
        index += 4;
      }else {
        result.Append(text[index]);
        index++;
      }
    }
    return result.ToString();
  }//ParseEscapeSequences


  /// <summary>
  /// Packs columns − 1 into the high three bits and rows − 1 into the low three; for example,
  /// columns 2 and rows 3 give 001010 = 10.
  /// </summary>
  private int GetStructuredAppendCodeword() {
    return FromBinary(ToBinary(columns - 1, 3) + ToBinary(rows - 1, 3));
  }

}//DataBarExpandedBarcode
