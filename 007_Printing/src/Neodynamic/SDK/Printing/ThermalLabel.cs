/*
 * Holds a label design and turns it into XML, JSON and printer commands. The layout properties and
 * the Items collection are the shared state. GetXmlTemplate writes them with invariant-culture
 * numbers and only non-default attributes, LoadXmlTemplate reads them back and builds items by
 * element name, and GetJsonTemplate reshapes that same XML. Before printing, repeaters can be
 * flattened by pairing GetNextRepeaterIndex with ExpandRepeaterItem, and a label in dots can be
 * converted to inches. The header and body builders convert sizes to dots at Dpi and shift items
 * into their column of a multi-label row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// A label design: size and unit, its items, the data it is bound to and the sheet/gap layout.
    /// Saves itself as an XML template and loads from one. Written from the members its callers use.
    /// </summary>
    public enum LabelShape { Rectangle, Ellipse }

    /// <summary>One side of a duplex design: an area of the design surface.</summary>
    public class ThermalLabelPage
    {
        /// <summary>
        /// Values are in the label's unit; ConvertDotsToInches converts them together with the
        /// label.
        /// </summary>
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public class ThermalLabel
    {
        // messages of the connection errors, by their I18N keys
        internal static string E20000002 { get { return I18N.GetResourceString("E20000002"); } }
        /// <summary>
        /// Each of these reads the text through I18N on every access, so assigning a new I18N takes
        /// effect on the next read.
        /// </summary>
        internal static string E20000003 { get { return I18N.GetResourceString("E20000003"); } }
        internal static string E20000010 { get { return I18N.GetResourceString("E20000010"); } }
        internal static string E20000227 { get { return I18N.GetResourceString("E20000227"); } }

        /// <summary>Licence owner and key: set by the application; read by the licence verifier (SymbolShapeBuilder).</summary>
        internal static string hgj;
        /// <summary>
        /// The field is static, so one owner and key apply to every label in the process.
        /// </summary>
        internal static string hgk;

        /// <summary>
        /// Both properties write the static fields that GetLicenseMode checks; either left null or
        /// empty makes it return true.
        /// </summary>
        public static string LicenseOwner { get { return hgj; } set { hgj = value; } }
        public static string LicenseKey { get { return hgk; } set { hgk = value; } }

        private static I18N _i18n;

        /// <summary>Localized texts of the library's messages. Built on first use.</summary>
        public static I18N I18N
        {
            // The instance is created on first read; setting null makes the next read create a new
            // one.
            get { return _i18n ?? (_i18n = new I18N()); }
            set { _i18n = value; }
        }

        /// <summary>
        /// This is a backing field so Clone can give the copy its own collection, since Items has
        /// no setter.
        /// </summary>
        private ObservableCollection<Item> _items = new ObservableCollection<Item>();

        /// <summary>Dots per inch the label is rendered/printed at; set by the print job (96 = screen).</summary>
        internal double Dpi = 96;

        /// <summary>
        /// A label built this way has Width and Height 0 and the default inch unit until they are
        /// set or a template is loaded.
        /// </summary>
        public ThermalLabel() { }

        public ThermalLabel(UnitType unitType, double width, double height)
        {
            UnitType = unitType;
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Property defaults match the values GetXmlTemplate leaves out, so an attribute is written
        /// only when it differs; for example, LabelsPerRow 1 and BatchCut 1 are omitted.
        /// </summary>
        public UnitType UnitType { get; set; } = UnitType.Inch;
        public double Width { get; set; }
        public double Height { get; set; }
        public ObservableCollection<Item> Items { get { return _items; } }
        public double GapLength { get; set; }
        public double MarkLength { get; set; }
        public double OffsetLength { get; set; }
        /// <summary>
        /// The print-header width and each body slot's X offset are computed from this together
        /// with LabelsHorizontalGapLength.
        /// </summary>
        public int LabelsPerRow { get; set; } = 1;
        public double LabelsHorizontalGapLength { get; set; }
        /// <summary>
        /// When true, the ZPL header adds ^MNN and the EPL header sends a gap of 0.
        /// </summary>
        public bool IsContinuous { get; set; }
        public bool PrintSpeedSet { get; set; }
        public bool CutAfterPrinting { get; set; }
        public int BatchCut { get; set; } = 1;
        public bool PrintMirror { get; set; }
        public FrameThickness Margin { get; set; } = new FrameThickness();
        public bool IsSheetOfLabels { get; set; }
        public double SheetLabelsWidth { get; set; }
        public double SheetLabelsHeight { get; set; }
        public FrameThickness SheetLabelsMargin { get; set; } = new FrameThickness();
        public int SheetLabelsCount { get; set; }
        public bool IsDuplexDesign { get; set; }
        public string DataFieldReplicates { get; set; } = "";
        public object DataSource { get; set; }
        public string DataMember { get; set; } = "";
        /// <summary>
        /// This property and PrintSpeedSet are not written to the XML template.
        /// </summary>
        public CultureInfo DataSourceCultureInfo { get; set; } = CultureInfo.CurrentCulture;
        public string Comments { get; set; } = "";
        public double Darkness { get; set; }
        public string PrintSpeed { get; set; } = "";
        public bool UseDefaultMediaType { get; set; } = true;
        public string DesignBackgroundImage { get; set; } = "";
        public LabelShape Shape { get; set; } = LabelShape.Rectangle;
        /// <summary>The sides (pages) of a duplex design, as areas of the design surface.</summary>
        public Collection<ThermalLabelPage> Pages { get; set; } = new Collection<ThermalLabelPage>();
        /// <summary>Label-level expressions evaluated after the items' (e.g. variable assignments).</summary>
        public List<string> Expressions { get; set; } = new List<string>();
        public string Tag { get; set; } = "";

        /// <summary>True when any item is bound to a data field.</summary>
        public bool IsDataBound { get { return Items.Any(i => !string.IsNullOrEmpty(i.DataField)); } }

        /// <summary>Licence mode of the label (true = evaluation); the verifier decides from the owner/key.</summary>
        internal bool GetLicenseMode() { return string.IsNullOrEmpty(hgj) || string.IsNullOrEmpty(hgk); }

        /// <summary>
        /// Returns the same result as GetLicenseMode.
        /// </summary>
        internal bool hiz() { return GetLicenseMode(); }

        /// <summary>
        /// Any label-level expression counts, even an empty one, while items count only with
        /// non-blank text.
        /// </summary>
        internal bool HasExpressionItems() { return Expressions.Count > 0 || Items.Any(i => !string.IsNullOrWhiteSpace(i.Expression)); }

        /// <summary>Repeaters with a fixed Count (no data field).</summary>
        internal bool HasRepeaterItems() { return Items.Any(i => i is RepeaterItem && string.IsNullOrWhiteSpace(i.DataField)); }

        /// <summary>Repeaters bound to a data field (their count comes from the data row).</summary>
        internal bool HasDataRepeaterItems() { return Items.Any(i => i is RepeaterItem && !string.IsNullOrWhiteSpace(i.DataField)); }

        /// <summary>
        /// Returns the index of the first repeater in Items, or −1. ExpandRepeaterItem removes the
        /// repeater it expands, so calling this again after each expansion reaches the next one,
        /// until −1 comes back.
        /// </summary>
        internal int GetNextRepeaterIndex()
        {
            for (int i = 0; i < Items.Count; i++)
                if (Items[i] is RepeaterItem) return i;
            return -1;
        }

        /// <summary>
        /// Replaces the repeater at the index by count copies of the items that lie inside its area,
        /// each copy moved by the repeater's size along its direction (width for 0/180 degrees, height
        /// for 90/270). Data-bound copies get the field suffix "_n" (n from 1) the flattened data uses.
        /// </summary>
        internal void ExpandRepeaterItem(int index, int count)
        {
            RepeaterItem rep = (RepeaterItem)Items[index];
            Items.RemoveAt(index);
            // The list is built after the repeater is removed and tests only each item's top-left
            // corner, so an item that starts inside but extends past the area still counts. Other
            // repeaters are never copied.
            List<Item> inside = Items.Where(i => !(i is RepeaterItem) && i.X >= rep.X && i.Y >= rep.Y && i.X < rep.X + rep.Width && i.Y < rep.Y + rep.Height).ToList();
            // Any angle other than 90 or 270 repeats horizontally.
            bool vertical = rep.RotationAngle == 90 || rep.RotationAngle == 270;
            string field = rep.DataField;
            foreach (Item src in inside)
            {
                // The index is read anew for each item because copies inserted for earlier items
                // shift positions; copies land right after their source, in order.
                int pos = Items.IndexOf(src);
                // A count of zero or less removes the items inside, so the repeater and its
                // contents both disappear.
                if (count <= 0) { Items.Remove(src); continue; }
                // n runs from 1 to count−1, so count 3 makes two copies shifted by one and two
                // repeater sizes; count 1 makes none.
                for (int n = 1; n < count; n++)
                {
                    Item copy = src.Clone();
                    if (vertical) copy.Y += rep.Height * n; else copy.X += rep.Width * n;
                    // For example, with repeater field Rows, item field Name and count 3, the
                    // copies get Rows_2_Name and Rows_3_Name.
                    if (!string.IsNullOrWhiteSpace(field) && !string.IsNullOrWhiteSpace(copy.DataField))
                        copy.DataField = field + "_" + (n + 1) + "_" + copy.DataField;
                    Items.Insert(++pos, copy);
                }
                // The original becomes Rows_1_Name only after its copies are cloned, so the copies
                // are built from the unprefixed name.
                if (!string.IsNullOrWhiteSpace(field) && !string.IsNullOrWhiteSpace(src.DataField))
                    src.DataField = field + "_1_" + src.DataField;
            }
        }

        /// <summary>Converts a label designed in dots to inches at the label's dpi.</summary>
        internal void ConvertDotsToInches()
        {
            // Labels in any other unit are left as they are, so a second call after conversion
            // does nothing.
            if (UnitType != UnitType.DotsPerInch) return;
            foreach (Item i in Items)
            {
                // Each item gets the label's Dpi before converting, since a conversion from dots
                // depends on the resolution.
                i.Dpi = Dpi;
                i.ConvertToUnit(UnitType.Inch);
                i.UnitType = UnitType.Inch;
            }
            // For example, at Dpi 203 a Width of 406 dots becomes 2 inches; Dpi stays 96 unless a
            // print job sets it.
            Func<double, double> c = v => UnitConversion.ConvertUnits(UnitType.DotsPerInch, v, UnitType.Inch, Dpi);
            Width = c(Width); Height = c(Height); GapLength = c(GapLength); LabelsHorizontalGapLength = c(LabelsHorizontalGapLength);
            SheetLabelsWidth = c(SheetLabelsWidth); SheetLabelsHeight = c(SheetLabelsHeight);
            Margin = new FrameThickness(c(Margin.Left), c(Margin.Top), c(Margin.Right), c(Margin.Bottom));
            SheetLabelsMargin = new FrameThickness(c(SheetLabelsMargin.Left), c(SheetLabelsMargin.Top), c(SheetLabelsMargin.Right), c(SheetLabelsMargin.Bottom));
            foreach (ThermalLabelPage p in Pages) { p.X = c(p.X); p.Y = c(p.Y); p.Width = c(p.Width); p.Height = c(p.Height); }
            UnitType = UnitType.Inch;
        }

        public ThermalLabel Clone()
        {
            // MemberwiseClone copies fields shallowly, so the mutable members below are replaced
            // with copies; DataSource and DataSourceCultureInfo still refer to the same objects as
            // in this label.
            ThermalLabel t = (ThermalLabel)MemberwiseClone();
            t._items = new ObservableCollection<Item>(Items.Select(i => i.Clone()));
            t.Margin = new FrameThickness(Margin.Left, Margin.Top, Margin.Right, Margin.Bottom);
            t.SheetLabelsMargin = new FrameThickness(SheetLabelsMargin.Left, SheetLabelsMargin.Top, SheetLabelsMargin.Right, SheetLabelsMargin.Bottom);
            t.Pages = new Collection<ThermalLabelPage>(Pages.Select(p => new ThermalLabelPage { X = p.X, Y = p.Y, Width = p.Width, Height = p.Height }).ToList());
            t.Expressions = new List<string>(Expressions);
            return t;
        }

        #region XML template

        /// <summary>The label design (no data) as an XML template.</summary>
        public string GetXmlTemplate() { return GetXmlTemplate(false); }

        /// <summary>The design as XML; with includeData the data source, when it is text (JSON, XML, CSV), is kept too.</summary>
        public string GetXmlTemplate(bool includeData)
        {
            // Invariant culture keeps the decimal point a dot, so 2.5 is never written as 2,5, and
            // LoadXmlTemplate's invariant parsing reads the values back.
            CultureInfo ci = CultureInfo.InvariantCulture;
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings ws = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = false, Encoding = Encoding.UTF8 };
            using (StringWriter sw = new StringWriter(sb, ci))
            using (XmlWriter w = XmlWriter.Create(sw, ws))
            {
                w.WriteStartElement("ThermalLabel");
                w.WriteAttributeString("Version", "1.0");
                w.WriteAttributeString("UnitType", UnitType.ToString());
                w.WriteAttributeString("Width", Width.ToString(ci));
                w.WriteAttributeString("Height", Height.ToString(ci));
                // Zero, empty and default values are skipped; loading then keeps the target
                // label's existing values for them.
                if (GapLength != 0) w.WriteAttributeString("GapLength", GapLength.ToString(ci));
                if (MarkLength != 0) w.WriteAttributeString("MarkLength", MarkLength.ToString(ci));
                if (OffsetLength != 0) w.WriteAttributeString("OffsetLength", OffsetLength.ToString(ci));
                if (LabelsPerRow != 1) w.WriteAttributeString("LabelsPerRow", LabelsPerRow.ToString(ci));
                if (LabelsHorizontalGapLength != 0) w.WriteAttributeString("LabelsHorizontalGapLength", LabelsHorizontalGapLength.ToString(ci));
                // Booleans are written as "True", which bool.Parse reads back.
                if (IsContinuous) w.WriteAttributeString("IsContinuous", IsContinuous.ToString());
                if (CutAfterPrinting) w.WriteAttributeString("CutAfterPrinting", CutAfterPrinting.ToString());
                if (BatchCut != 1) w.WriteAttributeString("BatchCut", BatchCut.ToString(ci));
                if (PrintMirror) w.WriteAttributeString("PrintMirror", PrintMirror.ToString());
                // Margins are written with ToSerializedString and read back with
                // FrameThickness.ImportFromString.
                if (!Margin.IsZero()) w.WriteAttributeString("Margin", Margin.ToSerializedString());
                if (IsSheetOfLabels) w.WriteAttributeString("IsSheetOfLabels", IsSheetOfLabels.ToString());
                if (SheetLabelsWidth != 0) w.WriteAttributeString("SheetLabelsWidth", SheetLabelsWidth.ToString(ci));
                if (SheetLabelsHeight != 0) w.WriteAttributeString("SheetLabelsHeight", SheetLabelsHeight.ToString(ci));
                if (!SheetLabelsMargin.IsZero()) w.WriteAttributeString("SheetLabelsMargin", SheetLabelsMargin.ToSerializedString());
                if (SheetLabelsCount != 0) w.WriteAttributeString("SheetLabelsCount", SheetLabelsCount.ToString(ci));
                if (IsDuplexDesign) w.WriteAttributeString("IsDuplexDesign", IsDuplexDesign.ToString());
                if (!string.IsNullOrEmpty(DataFieldReplicates)) w.WriteAttributeString("DataFieldReplicates", DataFieldReplicates);
                if (!string.IsNullOrEmpty(Comments)) w.WriteAttributeString("Comments", Comments);
                if (!string.IsNullOrEmpty(Tag)) w.WriteAttributeString("Tag", Tag);
                // Only a string data source can be written; any other DataSource object is left
                // out of the template.
                if (includeData && DataSource is string) w.WriteAttributeString("DataSource", (string)DataSource);
                if (includeData && !string.IsNullOrEmpty(DataMember)) w.WriteAttributeString("DataMember", DataMember);
                if (Darkness != 0) w.WriteAttributeString("Darkness", Darkness.ToString(ci));
                if (!string.IsNullOrEmpty(PrintSpeed)) w.WriteAttributeString("PrintSpeed", PrintSpeed);
                if (!UseDefaultMediaType) w.WriteAttributeString("UseDefaultMediaType", UseDefaultMediaType.ToString());
                if (!string.IsNullOrEmpty(DesignBackgroundImage)) w.WriteAttributeString("DesignBackgroundImage", DesignBackgroundImage);
                if (Shape != LabelShape.Rectangle) w.WriteAttributeString("Shape", Shape.ToString());
                // The Pages and Expressions containers appear only when they are non-empty; Items
                // is always written, even with no children.
                if (Pages.Count > 0)
                {
                    w.WriteStartElement("Pages");
                    foreach (ThermalLabelPage p in Pages)
                    {
                        w.WriteStartElement("Page");
                        w.WriteAttributeString("X", p.X.ToString(ci)); w.WriteAttributeString("Y", p.Y.ToString(ci));
                        w.WriteAttributeString("Width", p.Width.ToString(ci)); w.WriteAttributeString("Height", p.Height.ToString(ci));
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                if (Expressions.Count > 0)
                {
                    w.WriteStartElement("Expressions");
                    foreach (string e in Expressions) w.WriteElementString("Expression", e);
                    w.WriteEndElement();
                }
                w.WriteStartElement("Items");
                // Each item writes its own element. LoadXmlTemplate rebuilds items through
                // CreateItem by element name, so a written name must have a case there to load
                // again.
                foreach (Item i in Items) i.WriteToXml(w);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            // The string is taken after the using blocks end, once disposing the writer has
            // flushed all output into sb.
            return sb.ToString();
        }

        /// <summary>The design as JSON: the XML template's label attributes, pages, expressions and items as objects.</summary>
        public string GetJsonTemplate(bool includeData)
        {
            // The JSON is built from the XML template, so it holds exactly what GetXmlTemplate
            // writes.
            System.Xml.Linq.XElement root = System.Xml.Linq.XElement.Parse(GetXmlTemplate(includeData));
            // obj is declared as null first so the lambda can call itself through obj for child
            // elements.
            Func<System.Xml.Linq.XElement, Dictionary<string, object>> obj = null;
            obj = e =>
            {
                // For example, <Page X="0" Y="0" .../> becomes
                // {"type":"Page","X":"0","Y":"0",...}; attribute values stay strings.
                var d = new Dictionary<string, object> { { "type", e.Name.LocalName } };
                foreach (var a in e.Attributes()) d[a.Name.LocalName] = a.Value;
                // An element with children gets them as an array and drops its text; a leaf keeps
                // any non-empty text as "value".
                if (e.HasElements) d["children"] = e.Elements().Select(obj).ToArray();
                else if (!string.IsNullOrEmpty(e.Value)) d["value"] = e.Value;
                return d;
            };
            // MaxJsonLength is raised to the largest int because JavaScriptSerializer throws when
            // the output exceeds that limit.
            return new System.Web.Script.Serialization.JavaScriptSerializer { MaxJsonLength = int.MaxValue }.Serialize(obj(root));
        }

        /// <summary>Replaces this label's design with the one in the XML template.</summary>
        public void LoadXmlTemplate(string xmlTemplate)
        {
            // Null, empty or whitespace-only input throws ArgumentNullException.
            if (string.IsNullOrWhiteSpace(xmlTemplate))
                throw new ArgumentNullException("xmlTemplate");
            CultureInfo ci = CultureInfo.InvariantCulture;
            // Items are cleared before parsing and properties are set as they are read, so a
            // template that fails part-way leaves a partly loaded label. Attributes absent from
            // the template keep their current values; CreateFromXmlTemplate starts from a new
            // label, so there they take the defaults.
            Items.Clear();
            using (XmlReader r = XmlReader.Create(new StringReader(xmlTemplate.Trim())))
            {
                r.MoveToContent();
                if (r.Name != "ThermalLabel")
                    throw new LabelException(I18N.GetResourceString("XmlInvalidData") + ":\n" + r.Name + " - ThermalLabel");
                // Enum.Parse throws on a name that the enum does not define.
                if (r.MoveToAttribute("UnitType")) UnitType = (UnitType)Enum.Parse(typeof(UnitType), r.Value);
                if (r.MoveToAttribute("Width")) Width = double.Parse(r.Value, ci);
                if (r.MoveToAttribute("Height")) Height = double.Parse(r.Value, ci);
                if (r.MoveToAttribute("GapLength")) GapLength = double.Parse(r.Value, ci);
                if (r.MoveToAttribute("MarkLength")) MarkLength = double.Parse(r.Value, ci);
                if (r.MoveToAttribute("OffsetLength")) OffsetLength = double.Parse(r.Value, ci);
                if (r.MoveToAttribute("LabelsPerRow")) LabelsPerRow = int.Parse(r.Value, ci);
                if (r.MoveToAttribute("LabelsHorizontalGapLength")) LabelsHorizontalGapLength = double.Parse(r.Value, ci);
                if (r.MoveToAttribute("IsContinuous")) IsContinuous = bool.Parse(r.Value);
                if (r.MoveToAttribute("CutAfterPrinting")) CutAfterPrinting = bool.Parse(r.Value);
                if (r.MoveToAttribute("BatchCut")) BatchCut = int.Parse(r.Value, ci);
                if (r.MoveToAttribute("PrintMirror")) PrintMirror = bool.Parse(r.Value);
                // The margin values are imported into the existing FrameThickness objects rather
                // than replacing them.
                if (r.MoveToAttribute("Margin")) Margin.ImportFromString(r.Value);
                if (r.MoveToAttribute("IsSheetOfLabels")) IsSheetOfLabels = bool.Parse(r.Value);
                if (r.MoveToAttribute("SheetLabelsWidth")) SheetLabelsWidth = double.Parse(r.Value, ci);
                if (r.MoveToAttribute("SheetLabelsHeight")) SheetLabelsHeight = double.Parse(r.Value, ci);
                if (r.MoveToAttribute("SheetLabelsMargin")) SheetLabelsMargin.ImportFromString(r.Value);
                if (r.MoveToAttribute("SheetLabelsCount")) SheetLabelsCount = int.Parse(r.Value, ci);
                if (r.MoveToAttribute("IsDuplexDesign")) IsDuplexDesign = bool.Parse(r.Value);
                if (r.MoveToAttribute("DataFieldReplicates")) DataFieldReplicates = r.Value;
                if (r.MoveToAttribute("Comments")) Comments = r.Value;
                if (r.MoveToAttribute("Tag")) Tag = r.Value;
                // A data source read from a template is always a string.
                if (r.MoveToAttribute("DataSource")) DataSource = r.Value;
                if (r.MoveToAttribute("DataMember")) DataMember = r.Value;
                if (r.MoveToAttribute("Darkness")) Darkness = double.Parse(r.Value, ci);
                if (r.MoveToAttribute("PrintSpeed")) PrintSpeed = r.Value;
                if (r.MoveToAttribute("UseDefaultMediaType")) UseDefaultMediaType = bool.Parse(r.Value);
                if (r.MoveToAttribute("DesignBackgroundImage")) DesignBackgroundImage = r.Value;
                if (r.MoveToAttribute("Shape")) Shape = (LabelShape)Enum.Parse(typeof(LabelShape), r.Value);
                // Pages and Expressions are reset only here, after the attributes, and refilled
                // from the children below.
                Pages.Clear();
                Expressions.Clear();
                // The reader is moved back from the attributes to the element, because
                // IsEmptyElement and Depth are read from the element node.
                r.MoveToElement();
                // A root element with no children leaves the label with no pages, expressions or
                // items.
                if (r.IsEmptyElement) return;
                int depth = r.Depth;
                while (r.Read())
                {
                    if (r.NodeType == XmlNodeType.EndElement && r.Depth == depth) break;
                    // With the root at depth d, the Pages, Expressions and Items containers sit at
                    // d+1 and their entries at d+2; deeper nodes belong to an item. The
                    // container's name is not checked, and each entry is routed by its own name.
                    if (r.NodeType != XmlNodeType.Element || r.Depth != depth + 2) continue;
                    if (r.Name == "Page")
                    {
                        // A Page needs all four attributes; a missing one gives null, and
                        // double.Parse throws.
                        Pages.Add(new ThermalLabelPage { X = double.Parse(r.GetAttribute("X"), ci), Y = double.Parse(r.GetAttribute("Y"), ci), Width = double.Parse(r.GetAttribute("Width"), ci), Height = double.Parse(r.GetAttribute("Height"), ci) });
                        continue;
                    }
                    // ReadElementContentAsString reads the text and moves the reader past the
                    // element.
                    if (r.Name == "Expression") { Expressions.Add(r.ReadElementContentAsString()); continue; }
                    // An element name that CreateItem does not know stops the load with a
                    // LabelException.
                    Item item = CreateItem(r.Name);
                    if (item == null)
                        throw new LabelException(I18N.GetResourceString("XmlInvalidData") + ":\n" + r.Name);
                    // ReadSubtree limits the item to its own element. Disposing it leaves the
                    // outer reader on the item's end tag, so the loop resumes at the next sibling.
                    using (XmlReader sub = r.ReadSubtree())
                    {
                        sub.MoveToContent();
                        item.ReadFromXml(sub);
                    }
                    Items.Add(item);
                }
            }
        }

        public static ThermalLabel CreateFromXmlTemplate(string xmlTemplate)
        {
            // The label starts from the constructor defaults, so template attributes that were
            // left out get default values.
            ThermalLabel t = new ThermalLabel();
            t.LoadXmlTemplate(xmlTemplate);
            return t;
        }

        /// <summary>
        /// Each case is the element name of one item type; any other name gives null.
        /// </summary>
        private static Item CreateItem(string elementName)
        {
            switch (elementName)
            {
                case "TextItem": return new TextItem();
                case "BarcodeItem": return new BarcodeItem();
                case "ImageItem": return new ImageItem();
                case "LineShapeItem": return new LineShapeItem();
                case "RectangleShapeItem": return new RectangleShapeItem();
                case "EllipseShapeItem": return new EllipseShapeItem();
                case "CircleShapeItem": return new CircleShapeItem();
                case "TableShapeItem": return new TableShapeItem();
                case "RepeaterItem": return new RepeaterItem();
                case "RFIDTagItem": return new RFIDTagItem();
                case "LiteralItem": return new LiteralItem();
            }
            return null;
        }

        #endregion

        #region native commands

        /// <summary>
        /// Hidden items and repeaters produce no commands, so repeaters must be expanded beforehand
        /// for their copies to print.
        /// </summary>
        private IEnumerable<Item> PrintableItems { get { return Items.Where(i => i.Visible && !(i is RepeaterItem)); } }

        /// <summary>
        /// Sizes are converted to dots and rounded half away from zero; 2 inches at 203 dpi gives
        /// 406.
        /// </summary>
        private static int Dots(double v, UnitType unit, double dpi) { return (int)Math.Round(UnitConversion.ConvertUnits(unit, v, UnitType.DotsPerInch, dpi), MidpointRounding.AwayFromZero); }

        /// <summary>ZPL label set-up sent once per format: print width, label length, home, UTF-8.</summary>
        internal byte[] GetPrintHeaderZpl()
        {
            // The print width spans every label in a row plus the gaps between them. For example,
            // Width 2 in, 3 per row and a 0.1 in gap at 203 dpi give 6.2 in, which is 1258.6 and
            // rounds to 1259 dots.
            int width = Dots(Width * LabelsPerRow + LabelsHorizontalGapLength * (LabelsPerRow - 1), UnitType, Dpi);
            int length = Dots(Height, UnitType, Dpi);
            // ^MNN is added only for continuous media.
            string s = "^PW" + width + "\n^LL" + length + "\n^LH0,0\n^CI28\n" + (IsContinuous ? "^MNN\n" : "");
            return Encoding.ASCII.GetBytes(s);
        }

        internal byte[] GetPrintHeaderEpl()
        {
            int width = Dots(Width * LabelsPerRow + LabelsHorizontalGapLength * (LabelsPerRow - 1), UnitType, Dpi);
            int length = Dots(Height, UnitType, Dpi);
            int gap = Dots(GapLength, UnitType, Dpi);
            // The gap argument is 0 for continuous media, otherwise the gap in dots; 0.12 in at
            // 203 dpi gives 24.
            return Encoding.ASCII.GetBytes("q" + width + "\nQ" + length + "," + (IsContinuous ? "0" : gap.ToString(CultureInfo.InvariantCulture)) + "\n");
        }

        internal byte[] GetPrintHeaderFingerprint(bool directProtocol)
        {
            // The INPUT ON line is sent only for the direct protocol.
            return Encoding.ASCII.GetBytes((directProtocol ? "INPUT ON\n" : "") + "LAYOUT RUN \"\"\n");
        }

        /// <summary>Item commands of one label; slot (1-based) moves the items to their column when several labels share a row.</summary>
        internal byte[] GetPrintBodyZpl(int slot = 1, bool asStoredFormat = false, bool recallStoredFormat = false)
        {
            // All three bodies come from the same BuildBody loop; only the per-item command
            // language differs.
            return BuildBody(slot, i => i.GetCommandBytes(ProgrammingLanguage.ZPL));
        }

        internal byte[] GetPrintBodyEpl(int slot = 1, bool asStoredFormat = false, bool recallStoredFormat = false)
        {
            return BuildBody(slot, i => i.GetCommandBytes(ProgrammingLanguage.EPL));
        }

        internal byte[] GetPrintBodyFingerprint(int slot = 1)
        {
            return BuildBody(slot, i => i.GetCommandBytes(ProgrammingLanguage.Fingerprint));
        }

        private byte[] BuildBody(int slot, Func<Item, byte[]> commands)
        {
            List<byte> data = new List<byte>();
            // The offset is in label units; slot 3 with Width 2 and gap 0.1 shifts items by 4.2,
            // and slot 1 by nothing.
            double offset = (slot - 1) * (Width + LabelsHorizontalGapLength);
            foreach (Item i in PrintableItems)
            {
                // Before generating commands, each item gets the resolution and the label size
                // converted to its own unit; these values stay set after the call.
                i.Dpi = Dpi;
                i.LabelWidth = UnitConversion.ConvertUnits(UnitType, Width, i.UnitType, Dpi);
                i.LabelHeight = UnitConversion.ConvertUnits(UnitType, Height, i.UnitType, Dpi);
                double x = i.X;
                // The offset is converted from the label's unit to the item's unit before it is
                // added to X.
                double dx = offset > 0 ? UnitConversion.ConvertUnits(UnitType, offset, i.UnitType, Dpi) : 0;
                i.X = x + dx;
                // X is restored in finally, even when command generation throws, so the design
                // keeps its positions; a null result adds nothing.
                try
                {
                    byte[] b = commands(i);
                    if (b != null) data.AddRange(b);
                }
                finally { i.X = x; }
            }
            return data.ToArray();
        }

        #endregion
    }
}
