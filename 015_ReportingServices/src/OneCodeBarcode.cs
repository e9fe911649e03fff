/*
 * Lays out a two-row stacked linear symbol from a numeric text, with an optional PDF417 or
 * MicroPDF417 component above it. BuildSymbol encodes the padded number into a width string,
 * splits it into top and bottom halves, and expands each half into a module map. It then draws
 * five layers from the top down: top row, a separator derived from the top map, an alternating
 * middle separator, a separator derived from the bottom map, and the bottom row. _CrowFcc turns an
 * expanded map into a separator map. With a composite, the linear part is moved below the
 * composite bars, and a further separator row built from the top-row module map sits between them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal sealed class OneCodeBarcode : Rss14Barcode
{
  /// <summary>
  /// The same value 2 also serves as the composite encoder's security level or encoding mode.
  /// </summary>
  protected override short GetSymbolRows()
  {
    return 2;
  }

  protected override void BuildSymbol()
  {
    HasComposite = CompositeMode > 0;

    int i, j;
    int k;
    int l;
    int n;

    string Data;

    // With a composite the number gets a leading "1", so text "123" becomes "10000000000123"
    // instead of "0000000000123". PadLeft does not cut longer text, and non-digit text makes
    // Int64.Parse throw.
    if (HasComposite)
    {
      Data = "1" + GetText().PadLeft(13, '0');
    }
    else
    {
      Data = GetText().PadLeft(13, '0');
    }

    long dataLong = Int64.Parse(Data);

    string s = EncodeDigits(dataLong);
    // The encoded widths are split in half, and each half gets "11" on its inner side: s1 for the
    // top row and s2 for the bottom row.
    int iLen = s.Length / 2;

    string s1 = s.Substring(0, iLen) + "11";
    string s2 = "11" + s.Substring(iLen);

    string crowResult = ExpandPattern(s.Substring(0, iLen) + "11", false);
    string fccResult = ExpandPattern("11" + s.Substring(iLen), true);

    StringBuilder sb1 = new StringBuilder();

    // From here iLen is the expanded row length, which bounds every separator loop below.
    iLen = crowResult.Length;

    sb1.Append('0');
    for (i = 1; i < iLen; i++)
    {
      if (crowResult[i] == fccResult[i])
      {
        sb1.Append(crowResult[i] == '1' ? '0' : '1');
      }
      else
      {
        sb1.Append(sb1[i - 1] == '1' ? '0' : '1');
      }
    }

    for (i = 0; i < 4; i++)
    {
      sb1[i] = '0';
      sb1[iLen - (i + 1)] = '0';
    }

    // Each separator layer is one module width high. The offsets passed below stack the layers:
    // top row at 0, separators at GetBarWidth(), then +height and +2·height, and the bottom row at
    // 3·height + GetBarWidth().
    double height = GetModuleWidth();
    StringBuilder sRMDat = new StringBuilder();

    bool isEvenBar = true;

    // Drawing of s1 starts one module in and skips its first width.
    SetCursorX(GetModuleWidth());

    for (i = 1; i < s1.Length; i++)
    {
      AddModuleStyled(isEvenBar, GetModuleWidth() * (s1[i] - '0'), GetBarWidth(), 0d);
      // sRMDat records the top row module by module ('1' for bar, '0' for space) for the composite
      // separator at the end.
      sRMDat.Append(isEvenBar ? "1".PadRight(s1[i] - '0', '1') : "0".PadRight(s1[i] - '0', '0'));
      isEvenBar = !isEvenBar;
    }

    string RMDat = _CrowFcc(true, crowResult);

    SetCursorX(0d);

    for (k = 0; k < iLen; k++)
    {
      // Without a trailing gap each module is one styled cell. With a gap, only dark modules
      // become boxes, enlarged by the gap, and the cursor is moved by hand.
      if (GetTrailingGap() == 0d)
        AddModuleStyled(RMDat[k] == '1', GetModuleWidth(), height, GetBarWidth());
      else
      {
        if (RMDat[k] == '1')
        {
          if (k < iLen - 1 && RMDat[k + 1] == '1')
            bars.GetElements().Add(new BoundingBox(GetCursorX(), GetBarWidth() - GetTrailingGap(), GetModuleWidth(), GetModuleWidth() + GetTrailingGap()));
          else
            bars.GetElements().Add(new BoundingBox(GetCursorX(), GetBarWidth() - GetTrailingGap(), GetModuleWidth() + GetTrailingGap(), GetModuleWidth() + GetTrailingGap()));
        }
        SetCursorX(GetCursorX() + GetModuleWidth());
      }
    }

    // The middle separator runs from module 4 to iLen - 5, starting with a space and alternating.
    SetCursorX(GetModuleWidth() * 4d);

    isEvenBar = false;

    // sRMDatEven mirrors the middle separator by module index. Five leading '0's cover modules
    // 0..4, each loop step records the next module, and four '0's close it; the third separator
    // reads it to shape its boxes.
    StringBuilder sRMDatEven = new StringBuilder("00000");

    for (n = 4; n < iLen - 4; n++)
    {
      if (GetTrailingGap() == 0d)
        AddModuleStyled(isEvenBar, GetModuleWidth(), height, GetBarWidth() + height);
      else
      {
        if (isEvenBar)
        {
          if (RMDat[n] == '1')
            bars.GetElements().Add(new BoundingBox(GetCursorX(), GetBarWidth() + height, GetModuleWidth() + GetTrailingGap(), GetModuleWidth()));
          else
            bars.GetElements().Add(new BoundingBox(GetCursorX(), GetBarWidth() + height - GetTrailingGap(), GetModuleWidth() + GetTrailingGap(), GetModuleWidth() + GetTrailingGap()));
        }
        SetCursorX(GetCursorX() + GetModuleWidth());
      }
      isEvenBar = !isEvenBar;

      sRMDatEven.Append(isEvenBar ? '1' : '0');

    }

    sRMDatEven.Append("0000");

    string lastResult = _CrowFcc(false, fccResult);

    SetCursorX(0d);

    for (j = 0; j < iLen; j++)
    {

      if (GetTrailingGap() == 0d)
        AddModuleStyled(lastResult[j] == '1', GetModuleWidth(), height, GetBarWidth() + height * 2d);
      else
      {
        // The box for a dark module depends on whether the module to its right is dark and whether
        // the middle separator above is dark at the same index and the next.
        if (lastResult[j] == '1')
        {
          if (sRMDatEven[j] == '1')
          {
            if (j < iLen - 1 && lastResult[j + 1] == '1')
            {
              if (sRMDatEven[j + 1] == '1')
                bars.GetElements().Add(new BoundingBox(GetCursorX(), GetBarWidth() + height * 2d, GetModuleWidth(), GetModuleWidth()));
              else
              {
                bars.GetElements().Add(new BoundingBox(GetCursorX(), GetBarWidth() + height * 2d, GetModuleWidth() + GetTrailingGap(), GetModuleWidth()));
                bars.GetElements().Add(new BoundingBox(GetCursorX() + GetModuleWidth() + GetTrailingGap(), GetBarWidth() + height * 2d - GetTrailingGap(), Math.Abs(GetTrailingGap()), GetModuleWidth() + GetTrailingGap()));
              }
            }
            else
              bars.GetElements().Add(new BoundingBox(GetCursorX(), GetBarWidth() + height * 2d, GetModuleWidth() + GetTrailingGap(), GetModuleWidth()));
          }
          else
          {
            if (j < iLen - 1 && lastResult[j + 1] == '1')
              bars.GetElements().Add(new BoundingBox(GetCursorX(), GetBarWidth() + height * 2d - GetTrailingGap(), GetModuleWidth(), GetModuleWidth() + GetTrailingGap()));
            else
              bars.GetElements().Add(new BoundingBox(GetCursorX(), GetBarWidth() + height * 2d - GetTrailingGap(), GetModuleWidth() + GetTrailingGap(), GetModuleWidth() + GetTrailingGap()));
          }
        }
        SetCursorX(GetCursorX() + GetModuleWidth());
      }
    }

    SetCursorX(0d);

    //Last Part
    isEvenBar = true;
    // The bottom row draws all of s2, starting with a bar.
    for (l = 0; l < s2.Length; l++)
    {
      AddModuleStyled(isEvenBar, GetModuleWidth() * (s2[l] - '0'), GetBarWidth(), height * 3d + GetBarWidth());
      isEvenBar = !isEvenBar;
    }

    if (GetShowCheck())
    {
      int i0 = 0;
      // A 14-digit Data carries the composite's leading "1", which the display skips. For example,
      // "10000000000123" shows as "(01)0000000000123" plus the GS1 check digit.
      if (Data.Length == 14)
      {
        i0 = 1;
      }
      string dataStr = Data.Substring(i0, 13);
      SetResult('(' + "01" + ')' + dataStr + BarcodeEncoder.CalcGs1Checksum(dataStr).ToString());
    }

    if (CompositeMode > 0)
    {
      BarcodeEncoder composite = null;

      // Mode 1 tries PDF417 and falls back to mode 2 (MicroPDF417) on any exception. Either way
      // the composite's cache entries are copied into this encoder's cache.
      if (CompositeMode == 1)
      {
        try
        {
          composite = new Pdf417Encoder();
          ((Pdf417Encoder)composite).SecurityLevel = GetSymbolRows();
          composite.SetText(CompositeData);
          composite.SetModuleWidth(GetModuleWidth());
          composite.SetWideRatio(GetWideRatio());
          composite.Initialize();
          if (composite.GetCache().Count > 0)
          {
            foreach (object key in composite.GetCache().Keys)
            {
              GetCache().Add(key, composite.GetCache()[key]);
            }
          }
        }
        catch
        {
          CompositeMode = 2;
        }
      }

      if (CompositeMode == 2)
      {
        composite = new BinaryMicroPdf417Encoder();
        ((BinaryMicroPdf417Encoder)composite).encodingMode = GetSymbolRows();
        composite.SetText(CompositeData);
        composite.SetModuleWidth(GetModuleWidth());
        composite.SetWideRatio(GetWideRatio());
        composite.Initialize();
        if (composite.GetCache().Count > 0)
        {
          foreach (object key in composite.GetCache().Keys)
          {
            GetCache().Add(key, composite.GetCache()[key]);
          }
        }
      }

      // This runs only when the composite produced bars. The linear elements move to a temporary
      // layout, and composite bars shift right by one module. Linear bars then shift down by the
      // composite height plus one module, leaving room for the separator row at compositeHeight.
      if (composite.GetOrCreateBars().GetElements().Count > 0)
      {
        ElementLayout linearLayout = new ElementLayout();
        linearLayout.GetElements().AddRange(GetOrCreateBars().GetElements());
        GetOrCreateBars().GetElements().Clear();

        Point2D compositeBounds = composite.GetOrCreateBars().ComputeBounds();
        linearLayout.ComputeBounds();

        double offsetX = GetModuleWidth();
        double compositeHeight = compositeBounds.GetY();

        for (int idx = 0; idx < composite.GetOrCreateBars().GetElements().Count; idx++)
        {
          BoundingBox box = composite.GetOrCreateBars().GetElements()[idx];
          box.X = box.X + offsetX;
          composite.GetOrCreateBars().GetElements()[idx] = box;
        }

        GetOrCreateBars().GetElements().AddRange(composite.GetOrCreateBars().GetElements());

        for (int idx = 0; idx < linearLayout.GetElements().Count; idx++)
        {
          BoundingBox box = linearLayout.GetElements()[idx];
          box.Y = box.Y + (compositeHeight + GetModuleWidth());
          linearLayout.GetElements()[idx] = box;
        }

        GetOrCreateBars().GetElements().AddRange(linearLayout.GetElements());

        // The separator row starts five modules in and covers sRMDat indexes 4..Length-5. Up to
        // index 17 and after 32, every space module gets a box; from 18 to 32 only every other
        // space does, restarting after each bar.
        double xPos = 5d * GetModuleWidth();

        for (int m = 4; m < sRMDat.Length - 4; m++)
        {
          if (m <= 17 && sRMDat[m] == '0')
          {
            GetOrCreateBars().GetElements().Add(new BoundingBox(xPos, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
          }
          else if (m > 17 && m <= 32)
          {
            if (sRMDat[m] == '0' && sRMDat[m - 1] == '1')
            {
              isEvenBar = true;
            }
            if (sRMDat[m] == '0')
            {
              if (isEvenBar)
              {
                GetOrCreateBars().GetElements().Add(new BoundingBox(xPos, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
              }
            }
            if (sRMDat[m] == '0')
            {
              isEvenBar = !isEvenBar;
            }
          }
          else if (m > 32 && sRMDat[m] == '0')
          {
            GetOrCreateBars().GetElements().Add(new BoundingBox(xPos, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
          }
          xPos += GetModuleWidth();
        }
      }
    }
  }


  /// <summary>
  /// Builds a separator map from an expanded row. Outside index range 18..30 (19..31 when insertMap
  /// is false) every module is inverted. Inside it, bars become spaces and the spaces after each
  /// bar alternate starting dark, so "1000" turns into "0101". The first and last four modules are
  /// forced to spaces.
  /// </summary>
  static private string _CrowFcc(bool insertMap, string f)
  {
    var sb = new StringBuilder();

    bool lastEven = true;
    var length = f.Length;

    int fidxX = insertMap ? 18 : 19;
    int lidxX = insertMap ? 30 : 31;

    lastEven = true;

    for (var i = 0; i < length; i++)
    {
      if (i < fidxX || i > lidxX)
      {
        sb.Append((f[i] == '1') ? '0' : '1');
      }
      else if (f[i] == '1')
      {
        sb.Append('0');
        lastEven = true;
      }
      else
      {
        sb.Append(lastEven ? '1' : '0');
        lastEven = !lastEven;
      }
    }

    for (var i = 0; i < 4; i++)
    {
      sb[i] = '0';
      sb[length - (i + 1)] = '0';
    }

    return sb.ToString();
  }
}
