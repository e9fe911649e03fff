using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using Neodynamic.SDK.ZPLPrinter;
using SkiaSharp;

/// <summary>
/// Draws one field of a label. ZplRenderer fills the fields below with the printer state before
/// each call; DrawCommand() then draws the command in Command into a bitmap of the field's size
/// and sets BitmapOffset, the offset from the field origin at which that bitmap goes (the
/// baseline of a ^FT field, the right edge of a right-justified one).
/// </summary>
internal sealed class FieldRenderer
{
    internal ZPLCmdLH LabelHome;                            // label home
    internal ZPLCmd Command;                                // the command to draw
    internal ZPLCmdFD FieldData;                            // field data
    internal ZPLCmdFH FieldHex;                             // field hex indicator, or null
    internal ZPLCmdFW FieldOrientation;                     // field orientation and justification
    internal ZPLCmdFP FieldDirection;                       // field direction
    internal ZPLCmd FieldOrigin;                            // field origin (^FO or ^FT)
    internal DefaultFontCmd DefaultFont;                    // ^CF default font
    internal SKPoint BitmapOffset;                          // where the drawn bitmap goes, from the field origin
    internal ZPLCmdFB FieldBlockCommand;                    // field block
    internal ZPLCmdTB TextBlockCommand;                     // text block
    internal ZplBarcodeDefaultsCmd BarcodeDefaults;         // ^BY defaults
    internal ZPLCmd PendingBarcodeCommand;                  // pending barcode command
    internal ZPLCmdPA AdvancedTextProperties;               // advanced text properties
    internal ZPLCmd InterpretationFont;                     // font of a barcode's interpretation line
    internal bool AntiAlias;                                // antialias
    internal SKColor ForegroundColor;                       // ribbon (black) colour
    internal SKColor BackgroundColor;                       // canvas background
    internal SKColor EraseColor;                            // label (white) colour
    internal ZPLCmdMU PrintUnits;                           // units
    internal Encoding DataEncoding;                         // encoding of the commands
    internal Encoding CurrentEncoding;                      // encoding set by ^CI
    internal CodePageCmd CharacterEncodingCommand;
    internal Palette Resources;                             // printer memory
    internal float DotsPerInch;                             // dots per inch
    internal bool bou;                      // unlicensed
    internal TypefaceCache Typefaces;                       // loaded fonts

    /// <summary>
    /// Draws Command. Returns null when the command draws nothing.
    /// </summary>
    internal SKBitmap DrawCommand()
    {
        BitmapOffset = SKPoint.Empty;
        ZPLCmd cmd = Command;
        if (cmd == null)
            return null;

        if (cmd is ZPLCmdGB)
            return DrawBox((ZPLCmdGB)cmd);
        if (cmd is ZPLCmdGC)
        {
            ZPLCmdGC circle = (ZPLCmdGC)cmd;
            return DrawEllipse(circle.Diameter, circle.Diameter, circle.Thickness, circle.Color);
        }
        if (cmd is ZPLCmdGE)
        {
            ZPLCmdGE ellipse = (ZPLCmdGE)cmd;
            return DrawEllipse(ellipse.Width, ellipse.Height, ellipse.Thickness, ellipse.Color);
        }
        if (cmd is ZPLCmdGD)
            return DrawDiagonal((ZPLCmdGD)cmd);
        if (cmd is ZPLCmdGF)
            return ZplGraphic2SKBitmap((ZPLCmdGF)cmd);
        if (cmd is ZPLCmdXG)
        {
            ZPLCmdXG recall = (ZPLCmdXG)cmd;
            return StoredGraphic(recall.Drive + recall.Path + recall.Extension);
        }
        if (cmd is ZPLCmdIM)
        {
            ZPLCmdIM move = (ZPLCmdIM)cmd;
            return StoredGraphic(move.Drive + move.FileName + move.Extension);
        }
        if (cmd is ZPLCmdIL)
        {
            ZPLCmdIL load = (ZPLCmdIL)cmd;
            return StoredGraphic(load.Drive + load.FileName + load.Extension);
        }
        if (cmd is ZPLCmdWC)
            return DrawLines(((ZPLCmdWC)cmd).entries, "0", 18f, 10f);
        if (cmd is ZPLCmdA)
        {
            ZPLCmdA font = (ZPLCmdA)cmd;
            return DrawText(font.FontName, font.Height, font.Width);
        }
        if (cmd is ZPLCmdAAt)
        {
            ZPLCmdAAt font = (ZPLCmdAAt)cmd;
            return DrawText(font.Drive + font.FileName + font.FileExtension, font.Height, font.Width);
        }
        if (cmd is ZPLCmdGS)
        {
            ZPLCmdGS symbol = (ZPLCmdGS)cmd;
            return DrawText("GS", symbol.Height, symbol.Width);
        }
        return DrawBarcode(cmd);
    }

    /// <summary>
    /// The field data as printed: each hex indicator of ^FH followed by two hex digits becomes
    /// that byte (read in the ^CI encoding), and with a ^FPR direction the text is reversed.
    /// </summary>
    internal string GetFieldText(ZPLCmdFD fieldData, ZPLCmdFH fieldHex, ZPLCmdFP fieldPosition, bool applyDirection)
    {
        if (fieldData == null || fieldData.A == null)
            return string.Empty;
        string text = fieldData.A;
        if (fieldHex != null)
        {
            List<byte> bytes = new List<byte>();
            StringBuilder result = new StringBuilder();
            Encoding encoding = CurrentEncoding ?? DataEncoding ?? Encoding.UTF8;
            for (int i = 0; i < text.Length; i++)
            {
                int value;
                if (text[i] == fieldHex.A && i + 2 < text.Length + 0 && int.TryParse(text.Substring(i + 1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
                {
                    bytes.Add((byte)value);
                    i += 2;
                    continue;
                }
                if (bytes.Count > 0)
                {
                    result.Append(encoding.GetString(bytes.ToArray()));
                    bytes.Clear();
                }
                result.Append(text[i]);
            }
            if (bytes.Count > 0)
                result.Append(encoding.GetString(bytes.ToArray()));
            text = result.ToString();
        }
        if (applyDirection && fieldPosition != null && fieldPosition.D == 'R')
        {
            char[] reversed = text.ToCharArray();
            Array.Reverse(reversed);
            text = new string(reversed);
        }
        return text;
    }

    /// <summary>
    /// Decodes a ^GF/~DG graphic: ASCII hex (with the ZPL repeat counts G-Y and g-z, ',' for a
    /// row of zeros, '!' for a row of ones and ':' for a repeated row), :B64: or :Z64: blocks, or
    /// binary data. Set bits are drawn in the ribbon colour.
    /// </summary>
    internal SKBitmap ZplGraphic2SKBitmap(ZPLCmdGF graphic)
    {
        if (graphic == null || graphic.BytesPerRow <= 0)
            return null;

        string key = graphic.TotalByteCount + "|" + graphic.BytesPerRow + "|" + graphic.Data;
        SKBitmap cached;
        if (Resources != null && Resources.EnableCache && Resources.Cache.TryGetValue(key, out cached))
            return cached.Copy();

        byte[] bits = DecodeGraphicData(graphic);
        int bytesPerRow = graphic.BytesPerRow;
        int rows = Math.Max(1, (graphic.TotalByteCount > 0 ? graphic.TotalByteCount : bits.Length) / bytesPerRow);
        SKBitmap bitmap = new SKBitmap(bytesPerRow * 8, rows, false);
        SKColor ink = ForegroundColor.Alpha == 0 ? SKColors.Black : ForegroundColor;
        SKColor[] pixels = new SKColor[bitmap.Width * bitmap.Height];
        for (int row = 0; row < rows; row++)
        {
            for (int column = 0; column < bytesPerRow; column++)
            {
                int index = row * bytesPerRow + column;
                byte value = index < bits.Length ? bits[index] : (byte)0;
                for (int bit = 0; bit < 8; bit++)
                    pixels[row * bitmap.Width + column * 8 + bit] = (value & (0x80 >> bit)) != 0 ? ink : SKColors.Transparent;
            }
        }
        bitmap.Pixels = pixels;

        if (Resources != null && Resources.EnableCache)
            Resources.Cache[key] = bitmap.Copy();
        return bitmap;
    }

    private byte[] DecodeGraphicData(ZPLCmdGF graphic)
    {
        string data = graphic.Data ?? string.Empty;
        if (graphic.Format == 'B' || graphic.Format == 'C')
            return (DataEncoding ?? Encoding.GetEncoding(850)).GetBytes(data);

        string trimmed = data.Trim();
        if (trimmed.StartsWith(":B64:", StringComparison.OrdinalIgnoreCase) || trimmed.StartsWith(":Z64:", StringComparison.OrdinalIgnoreCase))
        {
            string body = trimmed.Substring(5);
            int crc = body.IndexOf(':');
            if (crc > -1)
                body = body.Substring(0, crc);
            byte[] decoded = Convert.FromBase64String(body);
            if (trimmed[1] == 'Z' || trimmed[1] == 'z')
                decoded = Inflate(decoded);
            return decoded;
        }
        return GlyphRegistry.ToBytes(GlyphRegistry.ExpandRepeated(trimmed, graphic.BytesPerRow));
    }

    private static byte[] Inflate(byte[] zlibData)
    {
        // Zlib data: a 2-byte header before the deflate stream.
        using (MemoryStream input = new MemoryStream(zlibData, 2, zlibData.Length - 2))
        using (DeflateStream inflater = new DeflateStream(input, CompressionMode.Decompress))
        using (MemoryStream output = new MemoryStream())
        {
            inflater.CopyTo(output);
            return output.ToArray();
        }
    }

    private SKBitmap StoredGraphic(string name)
    {
        ZPLCmd stored;
        if (Resources == null || !Resources.Graphics.TryGetValue(name.ToUpperInvariant(), out stored) || !(stored is ZPLCmdGF))
            return null;
        return ZplGraphic2SKBitmap((ZPLCmdGF)stored);
    }

    private SKColor Ink(char color)
    {
        if (color == 'W')
            return EraseColor.Alpha == 0 ? SKColors.White : EraseColor;
        return ForegroundColor.Alpha == 0 ? SKColors.Black : ForegroundColor;
    }

    /// <summary>
    /// ^GB: a box whose border is Thickness dots wide; width and height are at least the
    /// thickness, so a box thinner than that is a line. Rounding 1-8 rounds the corners by
    /// rounding/8 of half the shorter side.
    /// </summary>
    private SKBitmap DrawBox(ZPLCmdGB box)
    {
        float thickness = Math.Max(1f, box.Thickness);
        float width = Math.Max(box.Width, thickness);
        float height = Math.Max(box.Height, thickness);
        SKBitmap bitmap = NewBitmap(width, height);
        using (SKCanvas canvas = new SKCanvas(bitmap))
        using (SKPaint paint = new SKPaint { IsAntialias = AntiAlias, Color = Ink(box.Color) })
        {
            float radius = Math.Min(8, box.CornerRounding) / 8f * Math.Min(width, height) / 2f;
            if (thickness * 2 >= width || thickness * 2 >= height)
            {
                paint.Style = SKPaintStyle.Fill;
                canvas.DrawRoundRect(new SKRect(0, 0, width, height), radius, radius, paint);
            }
            else
            {
                paint.Style = SKPaintStyle.Stroke;
                paint.StrokeWidth = thickness;
                float half = thickness / 2f;
                canvas.DrawRoundRect(new SKRect(half, half, width - half, height - half), Math.Max(0, radius - half), Math.Max(0, radius - half), paint);
            }
        }
        return bitmap;
    }

    private SKBitmap DrawEllipse(float width, float height, float thickness, char color)
    {
        thickness = Math.Max(1f, thickness);
        width = Math.Max(width, thickness);
        height = Math.Max(height, thickness);
        SKBitmap bitmap = NewBitmap(width, height);
        using (SKCanvas canvas = new SKCanvas(bitmap))
        using (SKPaint paint = new SKPaint { IsAntialias = AntiAlias, Color = Ink(color) })
        {
            if (thickness * 2 >= width || thickness * 2 >= height)
            {
                paint.Style = SKPaintStyle.Fill;
                canvas.DrawOval(new SKRect(0, 0, width, height), paint);
            }
            else
            {
                paint.Style = SKPaintStyle.Stroke;
                paint.StrokeWidth = thickness;
                float half = thickness / 2f;
                canvas.DrawOval(new SKRect(half, half, width - half, height - half), paint);
            }
        }
        return bitmap;
    }

    /// <summary>
    /// ^GD: a line of the given thickness across the box, from bottom left to top right ('R') or
    /// from top left to bottom right ('L').
    /// </summary>
    private SKBitmap DrawDiagonal(ZPLCmdGD line)
    {
        float thickness = Math.Max(1f, line.Thickness);
        float width = Math.Max(line.Width, thickness);
        float height = Math.Max(line.Height, thickness);
        SKBitmap bitmap = NewBitmap(width, height);
        using (SKCanvas canvas = new SKCanvas(bitmap))
        using (SKPaint paint = new SKPaint { IsAntialias = AntiAlias, Color = Ink(line.Color), Style = SKPaintStyle.Fill })
        using (SKPath path = new SKPath())
        {
            if (line.BackgroundColor == 'L')
            {
                path.MoveTo(0, 0);
                path.LineTo(thickness, 0);
                path.LineTo(width, height);
                path.LineTo(width - thickness, height);
            }
            else
            {
                path.MoveTo(0, height);
                path.LineTo(width - thickness, 0);
                path.LineTo(width, 0);
                path.LineTo(thickness, height);
            }
            path.Close();
            canvas.DrawPath(path, paint);
        }
        return bitmap;
    }

    private static SKBitmap NewBitmap(float width, float height)
    {
        SKBitmap bitmap = new SKBitmap(Math.Max(1, PixelRounder.Round(width)), Math.Max(1, PixelRounder.Round(height)), false);
        bitmap.Erase(SKColors.Transparent);
        return bitmap;
    }

    /// <summary>
    /// The font of a field: a font assigned with ^CW or added to the printer under that name,
    /// else the resident printer font of that name.
    /// </summary>
    internal SKTypeface GetTypeface(string fontName)
    {
        string key = fontName.ToUpperInvariant();
        string assigned;
        if (Resources.FontAssignments.TryGetValue(key, out assigned))
            key = assigned;
        if (!Typefaces.Contains(key))
        {
            byte[] data;
            if (!Resources.ZplFonts.TryGetValue(key, out data) || data == null)
                data = GraphicDataDecoder.LoadFontBytes(fontName);
            if (data == null)
                throw new ArgumentException("Font '" + fontName + "' is not in the printer's memory");
            Typefaces.Add(key, data);
        }
        return Typefaces.Get(key);
    }

    /// <summary>
    /// The field's text in the given font. A missing height or width comes from ^CF; a missing
    /// width keeps the font's own proportions. ^FB and ^TB wrap the text into their block.
    /// </summary>
    private SKBitmap DrawText(string fontName, float height, float width)
    {
        if (height <= 0f)
            height = DefaultFont != null && DefaultFont.Height > 0f ? DefaultFont.Height : 9f;
        if (width <= 0f && DefaultFont != null && DefaultFont.Width > 0f && (Command is ZPLCmdA) && ((ZPLCmdA)Command).Height <= 0f)
            width = DefaultFont.Width;

        string text = Command is ZPLCmdGS ? GraphicSymbol(FieldData == null ? string.Empty : FieldData.A) : GetFieldText(FieldData, FieldHex, FieldDirection, true);
        if (FieldBlockCommand != null || TextBlockCommand != null)
            return DrawBlock(fontName, text, height, width);
        return DrawLines(new List<string> { text }, fontName, height, width);
    }

    /// <summary>
    /// ^GS draws the symbols A (registered), B (copyright), C (trade mark), D and E (UL and CSA
    /// marks).
    /// </summary>
    private static string GraphicSymbol(string data)
    {
        StringBuilder symbols = new StringBuilder();
        foreach (char c in data)
        {
            switch (char.ToUpperInvariant(c))
            {
                case 'A': symbols.Append('\u00AE'); break;
                case 'B': symbols.Append('\u00A9'); break;
                case 'C': symbols.Append('\u2122'); break;
                case 'D': symbols.Append("UL"); break;
                case 'E': symbols.Append("CSA"); break;
            }
        }
        return symbols.ToString();
    }

    private SKPaint TextPaint(string fontName, float height, float width)
    {
        SKPaint paint = new SKPaint();
        paint.IsAntialias = AntiAlias;
        paint.Color = ForegroundColor.Alpha == 0 ? SKColors.Black : ForegroundColor;
        paint.Typeface = GetTypeface(fontName);
        paint.TextSize = height;
        if (width > 0f)
            paint.TextScaleX = width / height;
        return paint;
    }

    private SKBitmap DrawLines(List<string> lines, string fontName, float height, float width)
    {
        if (lines == null || lines.Count == 0)
            return null;
        using (SKPaint paint = TextPaint(fontName, height, width))
        {
            SKFontMetrics metrics = paint.FontMetrics;
            float ascent = -metrics.Ascent, lineHeight = -metrics.Ascent + metrics.Descent;
            float textWidth = 1f;
            foreach (string line in lines)
                textWidth = Math.Max(textWidth, paint.MeasureText(line));
            SKBitmap bitmap = NewBitmap(textWidth, lineHeight * lines.Count);
            using (SKCanvas canvas = new SKCanvas(bitmap))
            {
                for (int i = 0; i < lines.Count; i++)
                    canvas.DrawText(lines[i], 0f, ascent + i * lineHeight, paint);
            }
            return Orient(bitmap, ascent);
        }
    }

    /// <summary>
    /// ^FB and ^TB text: TextBlock wraps it into the block, ^FB's lines, spacing, indent and
    /// justification applied.
    /// </summary>
    private SKBitmap DrawBlock(string fontName, string text, float height, float width)
    {
        float blockWidth = FieldBlockCommand != null ? FieldBlockCommand.Width : TextBlockCommand.Width;
        using (SKPaint paint = TextPaint(fontName, height, width))
        using (TextBlock block = new TextBlock(new List<TextRun2> { new TextRun2(text) }))
        {
            float lineHeight = -paint.FontMetrics.Ascent + paint.FontMetrics.Descent;
            block.FontProvider = Typefaces;
            block.Palette = Resources;
            block.FontFamily = paint.Typeface.FamilyName;
            block.SetScale(1f);
            int lines = Math.Max(1, (int)((TextBlockCommand != null ? TextBlockCommand.Height : lineHeight) / lineHeight));
            if (FieldBlockCommand != null)
            {
                lines = Math.Max(1, FieldBlockCommand.MaxLines);
                block.SetMaxLines(lines);
                block.SetLineSpacing(FieldBlockCommand.LineSpacing);
                block.SetIndent(FieldBlockCommand.HangingIndent);
                block.SetAlignment((byte)Math.Max(0, "LCRJ".IndexOf(FieldBlockCommand.Justification)));
            }
            float blockHeight = TextBlockCommand != null ? TextBlockCommand.Height : lines * lineHeight + (lines - 1) * FieldBlockCommand.LineSpacing;
            SKBitmap bitmap = NewBitmap(blockWidth, blockHeight);
            using (SKCanvas canvas = new SKCanvas(bitmap))
                block.Draw(canvas, paint, 0f, lineHeight, blockWidth);
            return Orient(bitmap, -paint.FontMetrics.Ascent);
        }
    }

    /// <summary>
    /// Turns the drawn field to its orientation (N, R, I, B) and sets the offset: a ^FT origin
    /// is the baseline of the first line, and right justification puts the field's end on the
    /// origin.
    /// </summary>
    private SKBitmap Orient(SKBitmap bitmap, float ascent)
    {
        char orientation = FieldOrientation != null ? FieldOrientation.Orientation : 'N';
        double angle = orientation == 'R' ? 90 : orientation == 'I' ? 180 : orientation == 'B' ? 270 : 0;
        SKBitmap oriented = bitmap;
        if (angle != 0)
        {
            oriented = BitmapHelper.RotateBitmap(ref bitmap, angle);
            bitmap.Dispose();
        }

        if (FieldOrigin is ZPLCmdFT)
        {
            if (angle == 0) BitmapOffset = new SKPoint(0, -ascent);
            else if (angle == 90) BitmapOffset = new SKPoint(-(oriented.Width - ascent), 0);
            else if (angle == 180) BitmapOffset = new SKPoint(-oriented.Width, -(oriented.Height - ascent));
            else BitmapOffset = new SKPoint(-ascent, -oriented.Height);
        }
        if (FieldOrientation != null && FieldOrientation.Justification == 1)
            BitmapOffset = new SKPoint(BitmapOffset.X - oriented.Width, BitmapOffset.Y);
        return oriented;
    }

    /// <summary>
    /// A barcode field: the barcode settings of the command and of ^BY go to the barcode engine,
    /// which builds the symbol and draws it at the field's height.
    /// </summary>
    private SKBitmap DrawBarcode(ZPLCmd cmd)
    {
        BarcodeSymbology symbology;
        float height;
        bool caption, captionAbove;
        if (!BarcodeSettings(cmd, out symbology, out height, out caption, out captionAbove))
            return null;

        string data = GetFieldText(FieldData, FieldHex, FieldDirection, false);
        float module = BarcodeDefaults != null && BarcodeDefaults.ModuleWidth > 0f ? BarcodeDefaults.ModuleWidth : 2f;
        if (height <= 0f)
            height = BarcodeDefaults != null && BarcodeDefaults.Height > 0f ? BarcodeDefaults.Height : 10f;

        BarcodeGenerator barcode = new BarcodeGenerator();
        barcode.SetSymbology(symbology);
        barcode.SetData(data);
        barcode.SetCaption(data);
        barcode.SetShowCaption(caption);
        barcode.SetShowCaptionBelow(!captionAbove);
        barcode.SetOutputOptions(LengthUnit.Inch);
        barcode.SetModuleWidth(module / DotsPerInch);
        barcode.SetBarHeight(height / DotsPerInch);
        barcode.SetBarWidthRatio(BarcodeDefaults != null && BarcodeDefaults.WideBarRatio > 0f ? BarcodeDefaults.WideBarRatio : 3f);
        barcode.SetBarColor(ForegroundColor.Alpha == 0 ? SKColors.Black : ForegroundColor);
        barcode.SetBackColor(SKColors.Transparent);
        barcode.BuildSymbology();

        BarcodeRenderer renderer = new BarcodeRenderer();
        renderer.Context = Typefaces;
        BarMetrics size = renderer.MeasureBarcode(barcode, 1f, SKSize.Empty);
        SKBitmap bitmap = NewBitmap((float)size.GetWidth() * DotsPerInch, (float)size.GetHeight() * DotsPerInch);
        using (SKCanvas canvas = new SKCanvas(bitmap))
            renderer.DrawBarcode(barcode, canvas, SKPoint.Empty, new SKSize(bitmap.Width, bitmap.Height), DotsPerInch);
        return Orient(bitmap, bitmap.Height);
    }

    /// <summary>
    /// The symbology, bar height and interpretation line of a barcode command.
    /// </summary>
    private static bool BarcodeSettings(ZPLCmd cmd, out BarcodeSymbology symbology, out float height, out bool caption, out bool captionAbove)
    {
        symbology = BarcodeSymbology.Code128;
        height = 0f;
        caption = true;
        captionAbove = false;
        if (cmd is Code128BarcodeCommand) { Code128BarcodeCommand c = (Code128BarcodeCommand)cmd; symbology = c.Mode == 'U' ? BarcodeSymbology.GS1128 : BarcodeSymbology.Code128; height = c.Height; caption = c.PrintInterpretation == 'Y'; captionAbove = c.PrintInterpretationAbove == 'Y'; }
        else if (cmd is Code39Command) { Code39Command c = (Code39Command)cmd; symbology = BarcodeSymbology.Code39; height = c.Height; }
        else if (cmd is ZPLCmdB1) { ZPLCmdB1 c = (ZPLCmdB1)cmd; symbology = BarcodeSymbology.Code11; height = c.Height; caption = c.PrintInterpretation == 'Y'; }
        else if (cmd is InterleavedTwoOfFiveCommand) { InterleavedTwoOfFiveCommand c = (InterleavedTwoOfFiveCommand)cmd; symbology = BarcodeSymbology.Interleaved2of5; height = c.Height; caption = c.InterpretationLine == 'Y'; captionAbove = c.InterpretationLineAbove == 'Y'; }
        else if (cmd is Code49Command) { symbology = BarcodeSymbology.Code49; height = ((Code49Command)cmd).Height; }
        else if (cmd is PlanetCodeCommand) { symbology = BarcodeSymbology.Planet; height = ((PlanetCodeCommand)cmd).Height; }
        else if (cmd is Pdf417Command) { symbology = BarcodeSymbology.Pdf417; height = ((Pdf417Command)cmd).Height; caption = false; }
        else if (cmd is Ean8Command) { symbology = BarcodeSymbology.Ean8; height = ((Ean8Command)cmd).Height; }
        else if (cmd is UpcECommand) { symbology = BarcodeSymbology.UpcE; height = ((UpcECommand)cmd).Height; }
        else if (cmd is Code93Command) { symbology = BarcodeSymbology.Code93; height = ((Code93Command)cmd).Height; }
        else if (cmd is CodablockCommand) { symbology = BarcodeSymbology.CodablockF; height = ((CodablockCommand)cmd).Height; caption = false; }
        else if (cmd is Ean8BarcodeCommand) { Ean8BarcodeCommand c = (Ean8BarcodeCommand)cmd; symbology = BarcodeSymbology.Ean13; height = c.Height; caption = c.PrintInterpretation == 'Y'; captionAbove = c.PrintInterpretationAbove == 'Y'; }
        else if (cmd is ZplUpcABarcodeCmd) { symbology = BarcodeSymbology.UpcA; height = ((ZplUpcABarcodeCmd)cmd).Height; }
        else if (cmd is ZplUpcEanExtensionCmd) { symbology = BarcodeSymbology.EanUpcAddOn5; height = ((ZplUpcEanExtensionCmd)cmd).Height; }
        else if (cmd is ZplSerialBarcodeCmd) { ZplSerialBarcodeCmd c = (ZplSerialBarcodeCmd)cmd; symbology = BarcodeSymbology.Plessey; height = c.Height; caption = c.InterpretationLine == 'Y'; captionAbove = c.InterpretationLineAbove == 'Y'; }
        else if (cmd is ZplTlc39BarcodeCmd) { symbology = BarcodeSymbology.Tlc39; caption = false; }
        else if (cmd is ZplQrCodeCmd) { symbology = BarcodeSymbology.QRCode; caption = false; }
        else if (cmd is ZplDataMatrixCmd) { symbology = BarcodeSymbology.DataMatrix; caption = false; }
        else if (cmd is MaxiCodeCommand) { symbology = BarcodeSymbology.MaxiCode; caption = false; }
        else if (cmd is AztecCommand || cmd is ZPLCmdB0) { symbology = BarcodeSymbology.AztecCode; caption = false; }
        else if (cmd is MicroPdf417Command) { symbology = BarcodeSymbology.MicroPdf417; caption = false; }
        else if (cmd is ZplDataBarCmd) { symbology = BarcodeSymbology.GS1DataBarOmnidirectional; height = ((ZplDataBarCmd)cmd).Height; }
        else if (cmd is Interleaved2of5Command) { symbology = BarcodeSymbology.Interleaved2of5; }
        else if (cmd is Standard2of5Command) { symbology = BarcodeSymbology.Industrial2of5; }
        else if (cmd is CodabarCommand) { symbology = BarcodeSymbology.Codabar; }
        else if (cmd is LogmarsCommand) { symbology = BarcodeSymbology.Code39; }
        else if (cmd is MsiCommand) { symbology = BarcodeSymbology.Msi; }
        else if (cmd is BarCodeOrientationCmd) { symbology = BarcodeSymbology.Postnet; }
        else
            return false;
        return true;
    }
}

/// <summary>
/// A bitmap font downloaded with ~DB: its metrics and one glyph recipe per character code.
/// </summary>
internal sealed class RenderContext : IDisposable
{
    private int baseline;
    private int height;
    private string name = string.Empty;
    private int spacing;
    private int width;
    private int charCount;

    internal Dictionary<byte, BitmapRecipe> Glyphs = new Dictionary<byte, BitmapRecipe>();

    internal void SetBaseline(int value) { baseline = value; }
    internal void SetHeight(int value) { height = value; }
    internal void SetName(string value) { name = value; }
    internal void SetSpacing(int value) { spacing = value; }
    internal void SetWidth(int value) { width = value; }
    internal void SetCharCount(int value) { charCount = value; }
    internal int GetCharWidth() { return width; }
    internal int GetSpacing() { return spacing; }

    /// <summary>
    /// The cell height of every glyph.
    /// </summary>
    internal int getFinalBestHeight() { return height; }

    /// <summary>
    /// The baseline, from the top of the cell, that glyph offsets are measured from.
    /// </summary>
    internal int getFinalBestWidth() { return baseline; }

    public void Dispose()
    {
        foreach (BitmapRecipe glyph in Glyphs.Values)
            glyph.Dispose();
        Glyphs.Clear();
    }
}
