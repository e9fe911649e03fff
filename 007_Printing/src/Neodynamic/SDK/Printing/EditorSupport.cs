/*
 * Helpers for the label editors: a composite item that treats several selected items as one,
 * preview rendering to base-64 text, a placeholder path for empty image items and sample data for
 * each barcode symbology. MultipleSelectionItem keeps its children in one private list. It
 * forwards XML writing, drawing and command generation to each child in list order. Clone and
 * UpdateFrom fill the list with the children's own clones. ItemRenderer relies on each item's
 * DrawTo and RenderBitmap. GenerateSampleCode chooses by the text of the symbology's member name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using SkiaSharp;

namespace Neodynamic.SDK.Printing
{
    /// <summary>Several selected items handled as one by the editors (not saved in templates).</summary>
    public class MultipleSelectionItem : Item
    {
        /// <summary>
        /// The list object is never replaced, so Items hands out the live selection and changes
        /// made through it change this item.
        /// </summary>
        private readonly List<Item> _items = new List<Item>();

        public IList<Item> Items { get { return _items; } }

        /// <summary>
        /// Each child writes its own element in list order with no wrapping element around them.
        /// </summary>
        internal override void WriteToXml(XmlWriter writer) { foreach (Item i in _items) i.WriteToXml(writer); }

        internal override void ReadFromXml(XmlReader reader) { }

        public override Item Clone()
        {
            MultipleSelectionItem m = new MultipleSelectionItem();
            // CopyBaseTo copies only the shared properties; the loop adds clones of the children
            // so that editing the copy leaves the original items untouched.
            CopyBaseTo(m);
            foreach (Item i in _items) m._items.Add(i.Clone());
            return m;
        }

        public override void UpdateFrom(Item item)
        {
            MultipleSelectionItem m = item as MultipleSelectionItem;
            // Any other item type throws; the message is resource text followed by this item's
            // element name.
            if (m == null) throw new ArgumentException(ThermalLabel.I18N.GetResourceString("SameItemTypeAssigmentError") + XmlElementName());
            // Clearing first makes the result exactly the source's children rather than an append.
            // Only the children are replaced; shared properties such as X and Name keep their
            // values.
            _items.Clear();
            foreach (Item i in m._items) _items.Add(i.Clone());
        }

        /// <summary>
        /// Children are drawn in list order, so later items paint over earlier ones.
        /// </summary>
        internal override void DrawTo(SKCanvas canvas) { foreach (Item i in _items) i.DrawTo(canvas); }

        /// <summary>
        /// A child with nothing for the language adds no bytes instead of failing the whole
        /// selection. Example: under CPCL the base Item returns null from
        /// BuiltinRasterCommandBytes.
        /// </summary>
        internal override byte[] GetCommandBytes(ProgrammingLanguage pl) { return _items.SelectMany(i => i.GetCommandBytes(pl) ?? new byte[0]).ToArray(); }
    }

    /// <summary>Draws items for the editors' previews.</summary>
    public static class ItemRenderer
    {
        /// <summary>
        /// The base DrawTo draws nothing for a null canvas or a hidden item.
        /// </summary>
        public static void DrawOnCanvas(Item item, SKCanvas canvas) { item.DrawTo(canvas); }

        /// <summary>The image item's picture as base-64 text (from its file, base-64 or bytes).</summary>
        public static string GetImage(ImageItem item)
        {
            // Precedence is base-64 text, then bytes, then file. An item with both SourceBase64
            // and SourceFile returns the text unchanged and never reads the file.
            if (!string.IsNullOrEmpty(item.SourceBase64)) return item.SourceBase64;
            if (item.SourceBinary != null && item.SourceBinary.Length > 0) return Convert.ToBase64String(item.SourceBinary);
            // A path to a missing file falls through to the empty string rather than throwing.
            if (!string.IsNullOrEmpty(item.SourceFile) && System.IO.File.Exists(item.SourceFile)) return Convert.ToBase64String(System.IO.File.ReadAllBytes(item.SourceFile));
            return string.Empty;
        }

        /// <summary>The item drawn alone, as base-64 PNG text (empty when it draws nothing). With
        /// returnErrorMessage a rendering error gives its message instead of being thrown.</summary>
        public static string GetImage(Item item, bool returnErrorMessage = false)
        {
            // The base RenderBitmap returns null, so item types that don't override it give an
            // empty string.
            try
            {
                // The bitmap is disposed once its PNG bytes are copied out.
                using (SKBitmap b = item.RenderBitmap())
                    return b == null ? string.Empty : Convert.ToBase64String(b.Encode(SKEncodedImageFormat.Png, 100).ToArray());
            }
            catch (Exception ex) when (returnErrorMessage) { return ex.Message; }
        }
    }

    public static class ImageSourceTypes
    {
        /// <summary>Path markup of the picture the editors show for an image item without an image.</summary>
        public const string PLACEHOLDER_IMAGE = "M2,2 L22,2 L22,18 L2,18 Z M4,16 L9,9 L13,13 L16,10 L20,16 Z M16,5 A2,2 0 1 1 15.99,5 Z";
    }

    public static class BarcodeItemUtils
    {
        /// <summary>A valid sample code for the symbology (numeric for the numeric symbologies, with their lengths).</summary>
        public static string GenerateSampleCode(BarcodeSymbology symbology)
        {
            // Enum.ToString picks an unspecified name when several members share a value, so the
            // alias spellings EAN13 and UPCA are tested alongside Ean13 and UpcA.
            string n = symbology.ToString();
            // Order matters: the Ean13 prefix also catches Ean13CCA, Ean13CCB and Ean13Plus2
            // before any later test. Samples have one digit fewer than the 13-digit symbol.
            if (n.StartsWith("Ean13") || n.StartsWith("Jan13") || n == "EAN13" || n == "Isbn" || n == "Ismn") return n == "Isbn" ? "978123456789" : n == "Ismn" ? "979012345678" : "123456789012";
            // Seven digits for the 8-digit EAN-8 and JAN-8 symbols, including their CCA and CCB
            // forms.
            if (n.StartsWith("Ean8") || n.StartsWith("Jan8")) return "1234567";
            if (n.StartsWith("UpcA") || n == "UPCA") return "01234567890";
            if (n.StartsWith("UpcE")) return "0123456";
            if (n == "Issn") return "1234567";
            if (n.StartsWith("EanUpcAddOn2")) return "12";
            if (n.StartsWith("EanUpcAddOn5")) return "12345";
            // Thirteen digits for 14-digit symbols; the Dun14 prefix catches both Dun14Itf and
            // Dun14Ean.
            if (n == "Itf14" || n == "Scc14" || n == "Ean14" || n.StartsWith("Dun14")) return "1234567890123";
            // Seventeen digits for the 18-digit SSCC.
            if (n == "Sscc18") return "12345678901234567";
            // This test must stay above the GS1 one, because GS1DataBar names also begin with GS1.
            // Example: GS1DataBarExpandedCCA contains Expanded and gets the AI string, while
            // RssLimited gets 13 digits.
            if (n.StartsWith("GS1DataBar") || n.StartsWith("Rss")) return n.Contains("Expanded") ? "(01)01234567890128(15)991231" : "0123456789012";
            // Catches GS1128, GS1QRCode, GS1DataMatrix, GS1AztecCode and GS1RectMicroQRCode, and
            // also UccEan128 with its CC forms.
            if (n.StartsWith("GS1") || n.StartsWith("UccEan128")) return "(01)01234567890128";
            if (n == "Postnet" || n == "Planet") return "12345";
            if (n == "Pharmacode") return "1234";
            if (n == "Codabar") return "123456";
            // The 2of5 test covers Industrial, Interleaved, Matrix, IATA and DataLogic 2of5;
            // ItalianPost25 is named separately because its name lacks that text.
            if (n.Contains("2of5") || n.Contains("2Of5") || n == "Msi" || n == "Plessey" || n == "Telepen" || n == "Pzn" || n == "Code11" || n.StartsWith("DeutschePost") || n == "ItalianPost25") return "123456";
            // Only UspsIntelligentMail gets 20 digits. Other Usps names such as UspsTrayLabel, and
            // the Mailmark and AustraliaPost families, get 123456.
            if (n.StartsWith("Usps") || n.StartsWith("AustraliaPost") || n == "RoyalMail" || n == "RoyalTpgPostKix" || n == "JapanPost" || n == "KoreaPost" || n.StartsWith("Mailmark")) return n == "UspsIntelligentMail" ? "01234567094987654321" : "123456";
            // Every symbology not matched above, for example Code128, QRCode or DataMatrix, gets
            // this alphanumeric sample.
            return "ABC12345";
        }
    }
}
