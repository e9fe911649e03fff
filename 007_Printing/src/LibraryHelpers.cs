using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using SkiaSharp;
using Neodynamic.SDK.Printing;

// Small helpers of the label library that its files call and that were in no part.

/// <summary>Right-to-left text helpers used by the text and barcode renderers.</summary>
internal static class TextEncoder
{
    /// <summary>Reverses a right-to-left run (keeping surrogate pairs together) into visual order.</summary>
    internal static string ReverseRun(string run)
    {
        var parts = new List<string>();
        for (int i = 0; i < run.Length; i++)
        {
            if (char.IsHighSurrogate(run[i]) && i + 1 < run.Length) { parts.Add(run.Substring(i, 2)); i++; }
            else parts.Add(CharCodeMapper.MirrorBracket(run[i]).ToString());
        }
        parts.Reverse();
        return string.Concat(parts);
    }

    /// <summary>Text already in visual order needs no further change before drawing.</summary>
    internal static string Encode(string visualText) { return visualText; }
}

internal static class BidiConverter
{
    internal static string ToVisualOrder(string text) { return TextUtilities.ReorderBidi(text); }

    private static bool IsRtl(char c) { return (c >= '\u0590' && c <= '\u08FF') || (c >= '\uFB1D' && c <= '\uFEFC'); }

    /// <summary>Visual order of a right-to-left paragraph: runs in reverse order, right-to-left runs mirrored.</summary>
    internal static string ReorderRuns(string text)
    {
        List<int> map, offsets;
        return ReorderRuns(text, out map, out offsets);
    }

    /// <summary>As ReorderRuns(text); indexMap[k] (and charOffsets[k]) is the source index of visual character k.</summary>
    internal static string ReorderRuns(string text, out List<int> indexMap, out List<int> charOffsets)
    {
        var runs = new List<List<int>>();
        bool? rtl = null;
        for (int i = 0; i < text.Length; i++)
        {
            bool r = IsRtl(text[i]) || (char.IsWhiteSpace(text[i]) && rtl == true);
            if (rtl != r || runs.Count == 0) { runs.Add(new List<int>()); rtl = r; }
            runs[runs.Count - 1].Add(i);
        }
        indexMap = new List<int>();
        for (int k = runs.Count - 1; k >= 0; k--)
        {
            List<int> run = runs[k];
            if (IsRtl(text[run[0]]) || char.IsWhiteSpace(text[run[0]])) run.Reverse();
            indexMap.AddRange(run);
        }
        StringBuilder sb = new StringBuilder(text.Length);
        foreach (int i in indexMap) sb.Append(IsRtl(text[i]) ? text[i] : CharCodeMapper.MirrorBracket(text[i]));
        charOffsets = new List<int>(indexMap);
        return sb.ToString();
    }
}

internal static class CharCodeMapper
{
    private const string Pairs = "()[]{}<>«»";

    /// <summary>The mirrored glyph of a paired bracket (drawn right to left), else the character.</summary>
    internal static char MirrorBracket(char c)
    {
        int i = Pairs.IndexOf(c);
        if (i < 0) return c;
        return Pairs[i % 2 == 0 ? i + 1 : i - 1];
    }
}

internal static class AssemblyHelper
{
    /// <summary>An assembly already loaded in the domain under the (simple or full) name, or null.</summary>
    internal static Assembly FindLoadedAssembly(string name)
    {
        foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
        {
            AssemblyName n = a.GetName();
            if (n.FullName == name || n.Name == name) return a;
        }
        return null;
    }
}

internal static partial class ResourceAssemblyLoader
{
    private sealed partial class AssemblyEntry
    {
        internal Assembly GetAssembly() { return loadedAssembly ?? (loadedAssembly = LoadAssembly(assemblyName)); }
    }
}

/// <summary>Licence key text (base-32, RFC 4648 alphabet, '-' and spaces ignored) to the signature bytes.</summary>
internal static class fs
{
    internal static byte[] cpu(string key)
    {
        const string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";
        var bytes = new List<byte>();
        int buffer = 0, bits = 0;
        foreach (char ch in key.ToUpperInvariant())
        {
            int v = alphabet.IndexOf(ch);
            if (v < 0) continue;
            buffer = (buffer << 5) | v;
            bits += 5;
            if (bits >= 8) { bits -= 8; bytes.Add((byte)(buffer >> bits)); buffer &= (1 << bits) - 1; }
        }
        return bytes.ToArray();
    }
}

/// <summary>Zip package of rendered pages (one entry per label image) written to a stream.</summary>
internal sealed class ZipPackageWriter : IDisposable
{
    private readonly ZipArchive zip;

    internal ZipPackageWriter(Stream output) { zip = new ZipArchive(output, ZipArchiveMode.Create, true); }

    internal void AddEntry(string entryName, byte[] data)
    {
        ZipArchiveEntry e = zip.CreateEntry(entryName);
        using (Stream s = e.Open()) s.Write(data, 0, data.Length);
    }

    public void Dispose() { zip.Dispose(); }
}

/// <summary>Renders a barcode item through the barcode builder; LastErrorMessage holds the last error text.</summary>
internal static class BarcodeItemRenderer
{
    [ThreadStatic] internal static string LastErrorMessage;

    private static SKColor ToSk(Color c, string hex) { return !string.IsNullOrEmpty(hex) ? SKColor.Parse(hex) : c == Color.Black ? SKColors.Black : c == Color.White ? SKColors.White : SKColors.Transparent; }

    /// <summary>Draws the item on the canvas at its position, or, with no canvas, returns it as a bitmap.</summary>
    internal static SKBitmap Render(BarcodeItem item, SKCanvas canvas)
    {
        LastErrorMessage = string.Empty;
        try
        {
            BarcodeBuilder b = new BarcodeBuilder();
            b.SetSymbology(item.Symbology);
            b.SetData(item.Code);
            b.SetUnitOfMeasure(item.UnitType);
            b.SetBarWidth(item.BarWidth);
            b.SetXDimension(item.BarWidth);
            b.SetRatio(item.BarRatio);
            b.SetShowText(item.DisplayCode);
            b.SetTextAlignment(item.CodeAlignment);
            b.SetBarColor(ToSk(item.BarColor, ""));
            b.SetForeColor(ToSk(item.ForeColor, ""));
            b.SetBackColor(ToSk(item.BackColor, ""));
            b.SetAutoSize(item.Sizing == BarcodeSizing.AutoSize);
            b.SetErrorBehavior(item.ErrorBehavior);
            float dpi = (float)item.Dpi;
            float w = (float)UnitConversion.ConvertUnits(item.UnitType, item.Width, UnitType.DotsPerInch, dpi);
            float h = (float)UnitConversion.ConvertUnits(item.UnitType, item.Height, UnitType.DotsPerInch, dpi);
            BarcodeRenderer r = new BarcodeRenderer();
            if (canvas != null)
            {
                float x = (float)UnitConversion.ConvertUnits(item.UnitType, item.X, UnitType.DotsPerInch, dpi);
                float y = (float)UnitConversion.ConvertUnits(item.UnitType, item.Y, UnitType.DotsPerInch, dpi);
                r.DrawBarcode(b, canvas, new SKPoint(x, y), new SKSize(w, h), dpi);
                return null;
            }
            SKBitmap bmp = new SKBitmap(Math.Max(1, (int)Math.Ceiling(w)), Math.Max(1, (int)Math.Ceiling(h)));
            using (SKCanvas c = new SKCanvas(bmp))
            {
                c.Clear(SKColors.Transparent);
                r.DrawBarcode(b, c, new SKPoint(0, 0), new SKSize(w, h), dpi);
            }
            return bmp;
        }
        catch (Exception ex)
        {
            LastErrorMessage = ex.Message;
            return null;
        }
    }
}

/// <summary>appSettings keys of the licence owner and key used by web print jobs.</summary>
internal static class PrinterSetupConfigurationStrings
{
    internal const string LicenseOwner = "ThermalLabelLicenseOwner";
    internal const string LicenseKey = "ThermalLabelLicenseKey";
}

/// <summary>
/// Protects the licence strings carried in a web print job (base-64 of the UTF-8 text with each
/// byte XOR-ed by a position mask), so they are not plain text in the payload.
/// </summary>
internal static class ProtectionHelper
{
    private static byte[] Mask(byte[] b) { for (int i = 0; i < b.Length; i++) b[i] ^= (byte)(0x5A + i * 7); return b; }

    internal static string Encrypt(string text) { return Convert.ToBase64String(Mask(Encoding.UTF8.GetBytes(text ?? ""))); }

    internal static string Decrypt(string text) { return Encoding.UTF8.GetString(Mask(Convert.FromBase64String(text ?? ""))); }
}

/// <summary>
/// The data a web print job carries for a label: the data source as a DataTable, serialized
/// (schema bytes + row bytes) for the payload, and back.
/// </summary>
internal static class LabelGroupDataFormatter
{
    /// <summary>The label's data as a table (null when it has none).</summary>
    internal static System.Data.DataTable GetRaw(object dataSource, string dataMember)
    {
        return dataSource == null ? null : DataTableConverter.ToDataTable(dataSource, dataMember);
    }

    /// <summary>"schema|rows" as two base-64 parts (empty when there is no data).</summary>
    internal static string Normalize(System.Data.DataTable table)
    {
        if (table == null) return string.Empty;
        if (string.IsNullOrEmpty(table.TableName)) table.TableName = "Data";
        using (StringWriter schema = new StringWriter())
        using (StringWriter rows = new StringWriter())
        {
            table.WriteXmlSchema(schema);
            table.WriteXml(rows);
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(schema.ToString())) + "|" + Convert.ToBase64String(Encoding.UTF8.GetBytes(rows.ToString()));
        }
    }

    internal static System.Data.DataTable Denormalize(byte[] schema, byte[] rows)
    {
        System.Data.DataTable t = new System.Data.DataTable();
        t.ReadXmlSchema(new StringReader(Encoding.UTF8.GetString(schema)));
        t.ReadXml(new StringReader(Encoding.UTF8.GetString(rows)));
        return t;
    }
}

/// <summary>Windows writes to a USB printer's transmitter pipe (006 BidiPort).</summary>
internal static class PrinterWriter
{
    internal static void WriteTransmitterPipe(Microsoft.Win32.SafeHandles.SafeFileHandle pipe, string printerName, int portNumber, byte[] data)
    {
        using (FileStream fs = new FileStream(pipe, FileAccess.Write, Math.Max(1, data.Length), false))
        {
            fs.Write(data, 0, data.Length);
            fs.Flush();
        }
    }
}

/// <summary>Parameterless base for the PDF writer's elements that set their data later.</summary>
internal abstract partial class PageElement
{
    protected PageElement() { }
}

/// <summary>JSON reading with the library's JSON settings.</summary>
internal sealed class JsonDeserializer
{
    private readonly JsonParser parser;
    internal JsonDeserializer(JsonParser parser) { this.parser = parser; }
    internal object Deserialize(TextReader reader) { return parser.Parse(reader.ReadToEnd()); }
}

/// <summary>The fill colours the table renderer compares against (the label colour enum).</summary>
internal static class ColorName
{
    internal const Color Black = Color.Black;
    internal const Color White = Color.White;
}
