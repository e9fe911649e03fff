/*
 * Holds a label template together with its print settings, and saves or loads both as one XML
 * file. The file's root element holds a Template element, which is the label's XML imported whole,
 * and a Settings element, which XmlSerializer writes from the nested LabelSettings copy. LoadLabel
 * reverses this and falls back to constructor defaults where the file is only a bare template or
 * where settings parts are null. For printing, GetLabelDataSource reads records into a DataTable.
 * ProcessData must then run on that table before printing: it adds one string column per item that
 * has data sources, fills the column row by row through GetItemValue and binds the item to it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Neodynamic.SDK.Printing;

namespace Valtatia.ExLabel.SDK
{
    /// <summary>
    /// A label file (.etl): the label template together with its data binding, printer settings
    /// and print options. The file is XML: the label's own XML template (whose item tags hold the
    /// item data sources) and the settings.
    /// </summary>
    public class LabelContainer
    {
        /// <summary>
        /// Root element name; LoadLabel reads a file with any other root as a bare label template.
        /// </summary>
        private const string ROOT = "ExLabel";
        private const string TEMPLATE = "Template";

        /// <summary>
        /// Stays null when a loaded file has an empty Template element, and ProcessData does
        /// nothing while it is null.
        /// </summary>
        public ThermalLabel ThermalLabel { get; set; }
        public string LabelFilePath { get; set; }
        public int Copies { get; set; }
        public LabelDatabaseProperty LabelDatabase { get; set; }
        public List<DatabaseFilterItem> DatabaseFilter { get; set; }
        public bool DatabaseFilterEnable { get; set; }
        public PrinterSettings PrinterSettings { get; set; }
        public bool OverwritePrinterSettings { get; set; }
        public bool PrintAsGraphic { get; set; }
        public MediaType PrintMethod { get; set; }
        public PrintQuantityOptions PrintQuantityOptions { get; set; }
        public double PageSizeWidthInch { get; set; }
        public double PageSizeHeightInch { get; set; }
        public bool ContainPageNumberVariable { get; set; }

        public LabelContainer()
        {
            LabelFilePath = null;
            Copies = 1;
            LabelDatabase = new LabelDatabaseProperty();
            // Starts with one blank condition; LoadLabel replaces this list only when the file
            // holds at least one condition, so a loaded container never has an empty filter list.
            DatabaseFilter = new List<DatabaseFilterItem> { new DatabaseFilterItem() };
            PrinterSettings = new PrinterSettings();
            PrinterSettings.PrinterName = "";
            PrinterSettings.ProgrammingLanguage = ProgrammingLanguage.ZPL;
            // Matches the LabelSettings defaults, so a Settings element that lacks these elements
            // loads the same values as a new container.
            PrinterSettings.Dpi = 203;
            PrintAsGraphic = false;
            PrintMethod = MediaType.DirectThermal;
            PrintQuantityOptions = new PrintQuantityOptions();
        }

        /// <summary>
        /// The settings part of the file.
        /// </summary>
        [Serializable, XmlRoot("Settings")]
        public class LabelSettings
        {
            /// <summary>
            /// XmlSerializer builds the object first and then sets only the elements it finds, so
            /// these initializers are the values used for elements missing from a file.
            /// </summary>
            public int Copies = 1;
            public LabelDatabaseProperty LabelDatabase = new LabelDatabaseProperty();
            /// <summary>
            /// Empty by default, unlike the container's one-item list; LoadLabel ignores an empty
            /// list and keeps its own.
            /// </summary>
            public List<DatabaseFilterItem> DatabaseFilter = new List<DatabaseFilterItem>();
            public bool DatabaseFilterEnable;
            public string PrinterName = "";
            public ProgrammingLanguage ProgrammingLanguage = ProgrammingLanguage.ZPL;
            public double Dpi = 203;
            public bool OverwritePrinterSettings;
            public bool PrintAsGraphic;
            public MediaType PrintMethod;
            public PrintQuantityOptions PrintQuantityOptions = new PrintQuantityOptions();
            public double PageSizeWidthInch;
            public double PageSizeHeightInch;
        }

        /// <summary>
        /// Writes the label file. labelXml is the label's XML template.
        /// </summary>
        public void SaveLabel(string strFilePath, XmlDocument labelXml)
        {
            var doc = new XmlDocument();
            var root = doc.AppendChild(doc.CreateElement(ROOT));
            var tpl = root.AppendChild(doc.CreateElement(TEMPLATE));
            // ImportNode with deep copy is needed because the template's nodes belong to another
            // document and cannot be appended here directly.
            tpl.AppendChild(doc.ImportNode(labelXml.DocumentElement, true));

            // The database, filter and quantity objects are assigned by reference, so the
            // serializer reads the container's live objects.
            var settings = new LabelSettings
            {
                Copies = Copies,
                LabelDatabase = LabelDatabase,
                DatabaseFilter = DatabaseFilter,
                DatabaseFilterEnable = DatabaseFilterEnable,
                PrinterName = PrinterSettings.PrinterName ?? "",
                ProgrammingLanguage = PrinterSettings.ProgrammingLanguage,
                Dpi = PrinterSettings.Dpi,
                OverwritePrinterSettings = OverwritePrinterSettings,
                PrintAsGraphic = PrintAsGraphic,
                PrintMethod = PrintMethod,
                PrintQuantityOptions = PrintQuantityOptions,
                PageSizeWidthInch = PageSizeWidthInch,
                PageSizeHeightInch = PageSizeHeightInch
            };
            // Serializing to a string and loading it into a second document gives a Settings
            // element that can then be imported under the root, next to the template.
            var xs = new XmlSerializer(typeof(LabelSettings));
            var sdoc = new XmlDocument();
            using (var sw = new StringWriter())
            {
                xs.Serialize(sw, settings);
                sdoc.LoadXml(sw.ToString());
            }
            root.AppendChild(doc.ImportNode(sdoc.DocumentElement, true));

            doc.Save(strFilePath);
            // Set only after Save returns, so a failed write keeps the previous path.
            LabelFilePath = strFilePath;
        }

        /// <summary>
        /// Reads a label file written by SaveLabel. A file that holds only a label XML template is
        /// read as a label with default settings.
        /// </summary>
        public static LabelContainer LoadLabel(string strFilePath)
        {
            var lc = new LabelContainer();
            var doc = new XmlDocument();
            doc.Load(strFilePath);
            lc.LabelFilePath = strFilePath;
            var root = doc.DocumentElement;
            // A file whose root is the label's own template element, for example, loads with every
            // setting left at its constructor default.
            if (root.Name != ROOT)
            {
                lc.ThermalLabel = ThermalLabel.CreateFromXmlTemplate(doc.OuterXml);
                return lc;
            }
            // When the Template element has no child, ThermalLabel stays null and the settings are
            // still read.
            var tpl = root[TEMPLATE];
            if (tpl != null && tpl.FirstChild != null)
                lc.ThermalLabel = ThermalLabel.CreateFromXmlTemplate(tpl.InnerXml);

            var set = root["Settings"];
            if (set != null)
            {
                var xs = new XmlSerializer(typeof(LabelSettings));
                // OuterXml keeps the Settings element itself, whose name matches the XmlRoot the
                // serializer expects.
                using (var sr = new StringReader(set.OuterXml))
                {
                    var s = (LabelSettings)xs.Deserialize(sr);
                    lc.Copies = s.Copies;
                    lc.LabelDatabase = s.LabelDatabase ?? new LabelDatabaseProperty();
                    if (s.DatabaseFilter != null && s.DatabaseFilter.Count > 0) lc.DatabaseFilter = s.DatabaseFilter;
                    lc.DatabaseFilterEnable = s.DatabaseFilterEnable;
                    lc.PrinterSettings.PrinterName = s.PrinterName ?? "";
                    lc.PrinterSettings.ProgrammingLanguage = s.ProgrammingLanguage;
                    lc.PrinterSettings.Dpi = s.Dpi;
                    lc.OverwritePrinterSettings = s.OverwritePrinterSettings;
                    lc.PrintAsGraphic = s.PrintAsGraphic;
                    lc.PrintMethod = s.PrintMethod;
                    lc.PrintQuantityOptions = s.PrintQuantityOptions ?? new PrintQuantityOptions();
                    lc.PageSizeWidthInch = s.PageSizeWidthInch;
                    lc.PageSizeHeightInch = s.PageSizeHeightInch;
                }
            }

            return lc;
        }

        /// <summary>
        /// Reads the records of a label's data binding: the text file, or the SQL statement run
        /// on the server with the given parameters. With no binding the table is empty.
        /// </summary>
        public static DataTable GetLabelDataSource(LabelDatabaseProperty objDatabase, params SqlParameter[] arrParams)
        {
            // Excel throws, while None or any unlisted type falls to the default branch and
            // returns an empty table named Data.
            switch (objDatabase.ConnectionType)
            {
                case DatabaseConnectionType.TextFile:
                    return GeneralMethods.ReadTextFileToDataTable(objDatabase.TextFilePath, "Data", objDatabase.FirstRowIsHeader);
                case DatabaseConnectionType.MsSqlServer:
                case DatabaseConnectionType.Database:
                    {
                        // A timeout of 0 or less is ignored by BuildConnectionString, so the
                        // connection then keeps its default timeout.
                        string cs = GeneralMethods.BuildConnectionString(objDatabase.SQLUseWindowAuth, objDatabase.SQLServer, objDatabase.SQLDatabase, objDatabase.SQLConnectionTimeOut.ToString(), objDatabase.SQLUserName, objDatabase.SQLUserPass);
                        var dt = new DataTable("Data");
                        using (var conn = new SqlConnection(cs))
                        using (var da = new SqlDataAdapter(objDatabase.SQLStatement, conn))
                        {
                            da.SelectCommand.Parameters.AddRange(arrParams);
                            // Fill opens and closes the connection itself, and the using blocks
                            // dispose it afterwards.
                            da.Fill(dt);
                        }
                        return dt;
                    }
                case DatabaseConnectionType.ExcelSheet:
                    throw new NotSupportedException("Excel data sources are not supported; save the sheet as a CSV text file.");
                default:
                    return new DataTable("Data");
            }
        }

        /// <summary>
        /// The data sources held in an item's Tag.
        /// </summary>
        public static LabelItemDataSource GetLabelItemDataSource(object objTag)
        {
            // A Tag that is not a string is passed on as null.
            return LabelItemDataSource.FromXml(objTag as string);
        }

        public static string GetLabelItemDataSourceXML(LabelItemDataSource objLabelItemDataSource)
        {
            return objLabelItemDataSource.ToXml();
        }

        /// <summary>
        /// Name of the column that holds an item's value.
        /// </summary>
        internal static string ItemColumnName(Item item, int index)
        {
            // Example: an unnamed third item gives ExLabelItem_3, and an item named Price gives
            // ExLabelItem_Price. Two items with the same name share one column, and the later
            // item's values overwrite the earlier one's.
            return "ExLabelItem_" + (string.IsNullOrEmpty(item.Name) ? index.ToString() : item.Name);
        }

        /// <summary>
        /// Gives each item that has data sources a column of its own in the records, filled from
        /// those sources record by record, and binds the item to it. blnContainPageNumber tells
        /// whether a label expression uses the page number.
        /// </summary>
        public void ProcessData(DataTable dtData, ref bool blnContainPageNumber)
        {
            // Returns without changing blnContainPageNumber.
            if (ThermalLabel == null || dtData == null) return;
            // A case-insensitive substring test, so any expression containing the text PageNumber
            // anywhere counts.
            blnContainPageNumber = ThermalLabel.Expressions.Any(x => x != null && x.IndexOf("PageNumber", StringComparison.OrdinalIgnoreCase) >= 0);
            int index = 0;
            foreach (Item item in ThermalLabel.Items)
            {
                // A 1-based position in Items order, counted for every item, including items
                // without sources.
                index++;
                var lids = GetLabelItemDataSource(item.Tag);
                // Items without sources keep whatever DataField they already had.
                if (lids.DataSources.Count == 0) continue;
                string col = ItemColumnName(item, index);
                // An existing column is reused, so running this twice on one table overwrites the
                // values rather than adding a second column.
                if (!dtData.Columns.Contains(col)) dtData.Columns.Add(col, typeof(string));
                foreach (DataRow row in dtData.Rows)
                    row[col] = GetItemValue(lids, row);
                item.DataField = col;
            }
        }

        /// <summary>
        /// The value of an item for one record; with no record the sample values are used.
        /// </summary>
        public static string GetItemValue(LabelItemDataSource lids, DataRow row)
        {
            string s = "";
            foreach (var ds in lids.DataSources)
            {
                string v;
                switch (ds.Type)
                {
                    case DataSourceType.DatabaseField:
                        // Used when there is no record or the record lacks the field. A DBNull
                        // value converts to an empty string, not to the sample value.
                        v = row != null && row.Table.Columns.Contains(ds.DataValue) ? Convert.ToString(row[ds.DataValue]) : ds.SampleValue;
                        break;
                    case DataSourceType.AICode:
                    case DataSourceType.GS1Code:
                        // Example: 01 becomes (01), while (01) is kept as written.
                        v = ds.DataValue.StartsWith("(") ? ds.DataValue : "(" + ds.DataValue + ")";
                        break;
                    case DataSourceType.Clock:
                        // An empty format gives the current culture's default date and time text.
                        v = ds.DataSourceProperty.TextFormat.Length > 0 ? DateTime.Now.ToString(ds.DataSourceProperty.TextFormat) : DateTime.Now.ToString();
                        break;
                    case DataSourceType.CustomFunction:
                        // The row is null when called with no record, and Evaluate then leaves
                        // field references as written.
                        v = LabelCustomFunction.Evaluate(ds.DataValue, row);
                        break;
                    default:
                        v = ds.DataValue;
                        break;
                }
                // Each source is formatted by its own property before it is appended, so the
                // item's value is the sources joined in list order.
                s += ds.DataSourceProperty.Format(v);
            }
            return s;
        }
    }
}
