/*
 * Turns many kinds of data sources into one DataTable: tables, readers, views, data sets,
 * enumerables of objects, file paths, and CSV, XML or JSON text marked by a "data:text/..."
 * prefix. ToDataTable and ToDataTableByName check the runtime type and pick a reader. They differ
 * only in how a DataSet or XML input becomes one table: FlattenDataSet merges related tables,
 * while the other path takes a named or first table. Text payloads may arrive as Base64 UTF-8,
 * which TryDecodeBase64Utf8Payload detects before parsing. CSV passes through delimiter detection
 * and then a quote-aware row parser. JSON records pass through JsonParser and then
 * ColumnAccumulator, which first collects every value of a column and then settles on one column
 * type and converts each cell to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

/// <summary>
/// Every member of this class is static and keeps no state between calls; only the nested
/// ColumnAccumulator holds per-column state, and only for the length of one FromJson call.
/// </summary>
internal sealed class DataTableConverter
{
    #region Utility Methods
    /// <summary>
    /// Returns null for a set with no tables, the only table for a set with one, and the first
    /// table unchanged when it has no child relations. Otherwise it builds a new table with one row
    /// per root row. That row holds the root columns plus indexed copies of grandchild columns
    /// reached through each child relation and that child's own relations. Columns of the child
    /// tables themselves are not copied; only two levels below the root are read.
    /// </summary>
    internal static DataTable FlattenDataSet(DataSet dataSource)
    {
        if (dataSource.Tables.Count <= 1)
            return (dataSource.Tables.Count == 1) ? dataSource.Tables[0] : null;

        DataTable rootTable = dataSource.Tables[0];
        if (rootTable.ChildRelations.Count <= 0)
            return rootTable;

        DataTable joinedTable = new DataTable();


        // The column named after the root table plus "_Id" is left out, so root "Order" skips
        // "Order_Id". Columns with that naming are the ones DataSet.ReadXml creates to link nested
        // elements.
        string sourceTableName = rootTable.TableName + "_Id";
        foreach (DataColumn column in rootTable.Columns)
        {
            if (column.ColumnName == sourceTableName) continue;
            joinedTable.Columns.Add(new DataColumn(column.ColumnName, column.DataType));
        }


        foreach (DataRelation nextLevelRelation in rootTable.ChildRelations)
        {
            // detailsCount is the largest number of grandchild rows found under any single child
            // row, across all sub relations of this child table. Example: one child with 3 rows in
            // one sub relation and another child with 2 gives 3. That many indexed copies of each
            // grandchild column are then created.
            int detailsCount = 0;

            for (int i = 0; i < rootTable.Rows.Count; i++)
            {
                foreach (DataRow child in rootTable.Rows[i].GetChildRows(nextLevelRelation))
                {
                    if (nextLevelRelation.ChildTable.ChildRelations.Count > 0)
                    {
                        foreach (DataRelation subChildRelation in nextLevelRelation.ChildTable.ChildRelations)
                        {
                            int childCount = child.GetChildRows(subChildRelation).Length;
                            if (childCount > detailsCount)
                                detailsCount = childCount;

                        }

                    }
                }

            }

            if (nextLevelRelation.ChildTable.ChildRelations.Count > 0)
            {
                foreach (DataRelation subChildRelation in nextLevelRelation.ChildTable.ChildRelations)
                {
                    foreach (DataColumn column in subChildRelation.ChildTable.Columns)
                    {
                        // Key columns are not copied. Only the first column of each parent key
                        // constraint is compared, both for the child relation and for the sub
                        // relation.
                        if (column.ColumnName != nextLevelRelation.ParentKeyConstraint.Columns[0].ColumnName &&
                            column.ColumnName != subChildRelation.ParentKeyConstraint.Columns[0].ColumnName)
                        {
                            for (int k = 0; k < detailsCount; k++)
                            {
                                // Names follow "{childTable}_{column}_{index}". Example:
                                // Items_Sku_0 and Items_Sku_1 when the most Sku rows under one
                                // child is 2.
                                // Two grandchild tables may share a field name; the name is added once.
                                DataColumn newCol = new DataColumn(string.Format("{0}_{1}_{2}", nextLevelRelation.ChildTable.TableName, column.ColumnName, k), column.DataType);
                                if (!joinedTable.Columns.Contains(newCol.ColumnName))
                                    joinedTable.Columns.Add(newCol);
                            }
                        }



                    }
                }
            }
        }


        // Populate joined Table
        for (int i = 0; i < rootTable.Rows.Count; i++)
        {
            DataRow newRow = joinedTable.NewRow();

            foreach (DataColumn col in joinedTable.Columns)
            {
                // Only names that exist in the root table take root values here; the indexed
                // grandchild columns start as DBNull and are filled below.
                if (rootTable.Columns.Contains(col.ColumnName))
                    newRow[col.ColumnName] = rootTable.Rows[i][col.ColumnName];
            }


            foreach (DataRelation dr in rootTable.ChildRelations)
            {
                // All child rows of one root row write into the same indexed names, because the
                // index k counts grandchild rows within one child only. With several child rows,
                // the values written last remain.
                foreach (DataRow child in rootTable.Rows[i].GetChildRows(dr))
                {
                    if (dr.ChildTable.ChildRelations.Count > 0)
                    {
                        foreach (DataRelation subChildRelation in dr.ChildTable.ChildRelations)
                        {
                            DataRow[] subRows = child.GetChildRows(subChildRelation);

                            for (int k = 0; k < subRows.Length; k++)
                            {
                                for (int j = 0; j < subRows[k].Table.Columns.Count; j++)
                                {
                                    // Only the sub relation's key column is skipped at this point.
                                    // The Contains check below drops every other name that was not
                                    // created, such as the child relation's key that was left out
                                    // when the columns were built.
                                    if (subRows[k].Table.Columns[j].ColumnName != subChildRelation.ParentKeyConstraint.Columns[0].ColumnName)
                                    {
                                        // The name uses the child table name, not the grandchild
                                        // table name, so it matches the names created when the
                                        // columns were built.
                                        string colName = string.Format("{0}_{1}_{2}", dr.ChildTable.TableName, subRows[k].Table.Columns[j].ColumnName, k);
                                        if (newRow.Table.Columns.Contains(colName))
                                            newRow[colName] = subRows[k][j];
                                    }
                                }
                            }


                        }
                    }

                }
            }

            joinedTable.Rows.Add(newRow);
        }

        return joinedTable;
    }

    /// <summary>
    /// The order of the checks matters. DataView and string are both enumerable, so they must be
    /// tested before the IEnumerable branch. A string names a file when File.Exists finds it;
    /// otherwise it is parsed as prefixed text. An XML source and a DataSet are flattened through
    /// FlattenDataSet. Any other type throws ArgumentException with a message taken from resources.
    /// </summary>
    internal static DataTable ToDataTable(object source, string viewTableName)
    {
        if (source is DataTable)
            return source as DataTable;
        else if (source is IDataReader)
            return FromDataReader(source as IDataReader);
        else if (source is DataSet)
            return FlattenDataSet(source as DataSet);
        else if (source is DataView)
            return FromDataView((DataView)source);
        else if (source is string)
            //source is a file or a  xml/json/csv text string 
            if (File.Exists((string)source))
                return FromFile((string)source, true);
            else
                return FromText((string)source, true);
        else if (source is IEnumerable)
            //source is object, IEnumerable<T>
            return FromEnumerable((IEnumerable)source);
        else
            throw (new ArgumentException(ThermalLabel.I18N.GetResourceString("DS_FORMAT_ERROR")));
    }

    /// <summary>
    /// Matches ToDataTable except in two cases. A DataSet yields the table named by viewTableName,
    /// or its first table, through GetNamedTable. XML input yields only the first table instead of
    /// a flattened one.
    /// </summary>
    internal static DataTable ToDataTableByName(object source, string viewTableName)
    {
        if (source is DataTable)
            return source as DataTable;
        else if (source is IDataReader)
            return FromDataReader(source as IDataReader);
        else if (source is DataSet)
            return GetNamedTable(source as DataSet, viewTableName);
        else if (source is DataView)
            return FromDataView((DataView)source);
        else if (source is string)
            //source is a file or a  xml/json/csv text string 
            if (File.Exists((string)source))
                return FromFile((string)source, false);
            else
                return FromText((string)source, false);
        else if (source is IEnumerable)
            //source is object, IEnumerable<T>
            return FromEnumerable((IEnumerable)source);
        else
            throw (new ArgumentException(ThermalLabel.I18N.GetResourceString("DS_FORMAT_ERROR")));

    }


    /// <summary>
    /// ToTable copies the rows visible through the view, with its current filter and sort order,
    /// into a new independent table.
    /// </summary>
    internal static DataTable FromDataView(DataView dataSource)
    {
        return dataSource.ToTable();
    }

    /// <summary>
    /// Resolves a dotted path against the value o held in column prop. Example: column "Customer"
    /// holding an object, path "Customer.Name" returns that object's Name property. A path equal to
    /// the column name returns o itself. Null comes back when the first segment differs from the
    /// column name, a step reaches null or DBNull, a property is missing or unreadable, or a getter
    /// throws.
    /// </summary>
    internal static object GetNestedValue(string propName, DataColumn prop, object o)
    {
        if (string.IsNullOrWhiteSpace(propName) || prop == null || o == null)
            return null;

        if (propName == prop.ColumnName)
            return o;

        if (propName.IndexOf('.') < 0)
            return null;

        string[] propsNames = propName.Split('.');

        if (propsNames[0] != prop.ColumnName)
            return null;

        object val = o;

        for (int i = 1; i < propsNames.Length; i++)
        {
            if (val == null || val == DBNull.Value)
                return null;

            Type objType = val.GetType();

            // The walk does not enter types whose namespace begins with "System", such as string
            // or framework collections, so a path going through them yields null. Types with no
            // namespace are still walked.
            if (objType.Namespace != null)
            {
                if (objType.Namespace.StartsWith("System.") || objType.Namespace.StartsWith("System"))
                    return null;
            }

            string targetName = propsNames[i];
            // Indexers are excluded by requiring zero index parameters, and the first public
            // property with the exact name is used.
            PropertyInfo objProp = objType.GetProperties().FirstOrDefault(p => p.Name == targetName && p.GetIndexParameters().Length == 0);
            if (objProp == null || !objProp.CanRead)
                return null;

            try
            {
                val = objProp.GetValue(val, null);
            }
            catch
            {
                return null;
            }
        }

        return val;
    }


    /// <summary>
    /// The first non-null item fixes the columns. A simple type gives one unnamed column, which
    /// DataTable names automatically. Any other type gives one column per readable, non-indexed
    /// public property, with Nullable&lt;T&gt; stored as T. Later items fill only the columns whose
    /// names match their own properties.
    /// </summary>
    internal static DataTable FromEnumerable(IEnumerable data)
    {
        //convert object, IEnumerable<T> to DataTable


        DataTable dt = new DataTable();

        foreach (var item in data)
        {
            // A null item that comes before any column exists is dropped; once columns exist, a
            // null item adds a row of DBNull values.
            if (item == null)
            {
                if (dt.Columns.Count > 0)
                    dt.Rows.Add(dt.NewRow());
                continue;
            }

            Type type = item.GetType();

            PropertyInfo[] props = IsSimple(type) ?
                new PropertyInfo[0]
                : type.GetProperties().Where(dpi => dpi.CanRead && dpi.GetIndexParameters().Length == 0).ToArray();

            // Columns are created once, from the first non-null item, and are never extended by
            // later items of other types.
            if (dt.Columns.Count == 0)
                if (props.Length == 0)
                    dt.Columns.Add();
                else
                    foreach (PropertyInfo pi in props)
                    {
                        //inspect the properties and create the columns in the DataTable
                        Type ptype = pi.PropertyType;
                        if (ptype.IsGenericType && ptype.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
                            ptype = (new NullableConverter(ptype)).UnderlyingType;

                        DataColumn dc = new DataColumn(pi.Name, ptype); dc.AllowDBNull = true;
                        dt.Columns.Add(dc);
                    }

            DataRow dr = dt.NewRow();
            if (props.Length == 0)
            {
                // A simple item is stored whole in the single column.
                dr[0] = item;
            }
            else
            {
                foreach (PropertyInfo pi in props)
                {
                    if (dt.Columns.Contains(pi.Name))
                    {
                        object val = pi.GetValue(item, null);
                        // DataRow does not accept null, so a null property value is stored as
                        // DBNull.
                        dr[pi.Name] = val == null ? DBNull.Value : val;
                    }
                }
            }
            dt.Rows.Add(dr);
        }


        return dt;
    }

    /// <summary>
    /// These types are kept as one value rather than split into their properties: primitives,
    /// enums, string, decimal, DateTime, DateTimeOffset, TimeSpan and Guid.
    /// </summary>
    private static bool IsSimple(Type type)
    {
        return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid);
    }

    /// <summary>
    /// DataTable.Load builds the schema from the reader and copies all of its remaining rows into a
    /// new table.
    /// </summary>
    internal static DataTable FromDataReader(IDataReader dataReader)
    {
        DataTable newTable = new DataTable();
        newTable.Load(dataReader);
        return newTable;
    }

    /// <summary>
    /// Returns null for a set with no tables and the first table when no name is given. A name with
    /// no matching table throws ArgumentException.
    /// </summary>
    internal static DataTable GetNamedTable(DataSet dataSource, string viewDataTableName)
    {
        if (dataSource.Tables.Count == 0)
            return null;

        if (string.IsNullOrEmpty(viewDataTableName))
            return dataSource.Tables[0];
        else
        {
            DataTable selectedTable = dataSource.Tables[viewDataTableName];
            if (selectedTable == null)
                throw (new ArgumentException("DataSet does not contain DataTable with name '" + viewDataTableName + "'"));

            return selectedTable;
        }
    }

    /// <summary>
    /// Chooses a reader by file extension, ignoring case. CSV always treats its first row as header
    /// names, XML follows the flag, JSON reads the whole file, and any other extension returns
    /// null.
    /// </summary>
    internal static DataTable FromFile(string filePath, bool consecutiveNullsAsEmptyDataTable)
    {
        string ext = Path.GetExtension(filePath);

        if (string.Equals(ext, ".csv", StringComparison.OrdinalIgnoreCase))
            return FromCsvFile(filePath, true);
        else if (string.Equals(ext, ".xml", StringComparison.OrdinalIgnoreCase))
            return consecutiveNullsAsEmptyDataTable ?
                FlattenDataSet(LoadXmlFile(filePath))
                : FromXmlFile(filePath);
        else if (string.Equals(ext, ".json", StringComparison.OrdinalIgnoreCase))
            return FromJson(File.ReadAllText(filePath));
        else
            return null;
    }

    /// <summary>
    /// Leading whitespace and byte-order marks are removed before the prefix is compared, ignoring
    /// case. The suffix is the untrimmed rest, so "  DATA:TEXT/JSON [1]" gives " [1]".
    /// </summary>
    private static bool TrimPrefixIgnoreCase(string text, string prefix, out string suffix)
    {
        suffix = null;
        if (text == null)
            return false;

        string trimmed = text.TrimStart().TrimStart(new char[] { '\uFEFF' }).TrimStart();
        if (trimmed.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
        {
            suffix = trimmed.Substring(prefix.Length);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only the three prefixes are recognised, tested in the order CSV, XML, JSON. A string without
    /// one of them returns null.
    /// </summary>
    internal static DataTable FromText(string dataString, bool consecutiveNullsAsEmptyDataTable)
    {
        const string xmlTextPrefix = "data:text/xml";
        const string jsonTextPrefix = "data:text/json";
        const string csvTextPrefix = "data:text/csv";

        if (TrimPrefixIgnoreCase(dataString, csvTextPrefix, out string csvText))
            return FromEncodedCsv(csvText, true);

        if (TrimPrefixIgnoreCase(dataString, xmlTextPrefix, out string xmlText))
            return consecutiveNullsAsEmptyDataTable ?
                FlattenDataSet(ParseXmlText(xmlText))
                : FirstTableFromXml(xmlText);

        if (TrimPrefixIgnoreCase(dataString, jsonTextPrefix, out string jsonText))
            return FromJson(jsonText);

        return null;
    }

    /// <summary>
    /// Decides whether a payload is Base64-encoded UTF-8 text. It strips CR and LF and rejects any
    /// other character outside the Base64 alphabet. It then requires a length that is a multiple of
    /// 4, strict UTF-8 decoding, and no control characters other than CR, LF and tab. On any
    /// failure it returns false with payload null, and callers then fall back to the raw text.
    /// Plain text such as "a,b" fails at once, because ',' is outside the alphabet.
    /// </summary>
    private static bool TryDecodeBase64Utf8Payload(string dataString, out string payload)
    {
        payload = null;
        if (string.IsNullOrWhiteSpace(dataString))
            return false;

        StringBuilder compact = new StringBuilder(dataString.Length);
        string trimmed = dataString.Trim();
        foreach (char ch in trimmed)
        {
            bool isValid = (ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z') || (ch >= '0' && ch <= '9') ||
                ch == '+' || ch == '/' || ch == '=';

            if (!isValid)
            {
                if (ch == '\r' || ch == '\n')
                    continue;

                return false;
            }

            compact.Append(ch);
        }

        // Base64 whose padding has been removed has a length that is not a multiple of 4 and is
        // rejected here before decoding is attempted.
        if (compact.Length == 0 || compact.Length % 4 != 0)
            return false;

        try
        {
            byte[] bytes = Convert.FromBase64String(compact.ToString());
            // The second constructor argument makes invalid byte sequences throw instead of being
            // replaced, so binary data lands in the catch and yields false.
            string decoded = new UTF8Encoding(false, true).GetString(bytes);
            foreach (char ch in decoded)
            {
                if (char.IsControl(ch) && ch != '\r' && ch != '\n' && ch != '\t')
                    return false;
            }

            // A byte-order mark at the start of the decoded text would otherwise become part of
            // the first field or token.
            payload = decoded.TrimStart(new char[] { '\uFEFF' });
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// File.ReadAllText detects the encoding from a byte-order mark and otherwise reads UTF-8.
    /// </summary>
    internal static DataTable FromCsvFile(string filePath, bool firstRowHasColumnNames)
    {
        string csvText = File.ReadAllText(filePath);
        return ParseCsv(csvText, firstRowHasColumnNames);
    }

    /// <summary>
    /// The text is parsed as decoded Base64 when that decoding succeeds, and as plain CSV
    /// otherwise.
    /// </summary>
    internal static DataTable FromEncodedCsv(string csvText, bool firstRowHasColumnNames)
    {
        string decodedCsvText;
        if (TryDecodeBase64Utf8Payload(csvText, out decodedCsvText))
            return ParseCsv(decodedCsvText, firstRowHasColumnNames);

        return ParseCsv(csvText, firstRowHasColumnNames);
    }


    /// <summary>
    /// Joining with CRLF gives the parser the same row breaks the separate lines had. A null or
    /// empty array returns null.
    /// </summary>
    internal static DataTable FromCsvLines(string[] csvTextLines, bool firstRowHasColumnNames)
    {
        if (csvTextLines == null || csvTextLines.Length == 0)
            return null;

        string csvText = string.Join("\r\n", csvTextLines);
        return ParseCsv(csvText, firstRowHasColumnNames);
    }


    /// <summary>
    /// Returns null for empty text or text with no rows. Every column is string-typed, the column
    /// count is that of the widest row, and shorter rows are padded with empty strings. Header
    /// names are trimmed, spaces become underscores, blanks become "ColumnN" (1-based), and
    /// repeated names get "_2", "_3" and so on. Example: the header "Name, Name,,Qty" gives Name,
    /// Name_2, Column3 and Qty.
    /// </summary>
    internal static DataTable ParseCsv(string csvText, bool firstRowHasColumnNames)
    {
        if (string.IsNullOrEmpty(csvText))
            return null;

        // A leading byte-order mark would otherwise stick to the first header name and to
        // delimiter detection.
        if (csvText.Length > 0 && csvText[0] == '\uFEFF')
            csvText = csvText.TrimStart(new char[] { '\uFEFF' });

        char delimiter = DetectCsvDelimiter(csvText);
        List<List<string>> rows = ParseCsvRows(csvText, delimiter);
        if (rows.Count == 0)
            return null;

        int maxColumns = 0;
        foreach (List<string> row in rows)
        {
            if (row.Count > maxColumns)
                maxColumns = row.Count;
        }

        DataTable dt = new DataTable();
        HashSet<string> columnNames = new HashSet<string>(StringComparer.Ordinal);
        int startRowIndex = 0;

        for (int columnIndex = 0; columnIndex < maxColumns; columnIndex++)
        {
            string columnName = null;
            if (firstRowHasColumnNames && columnIndex < rows[0].Count)
                columnName = rows[0][columnIndex].Trim().Replace(' ', '_');

            if (string.IsNullOrEmpty(columnName))
                columnName = "Column" + (columnIndex + 1).ToString(CultureInfo.InvariantCulture);

            // The first free suffix is found by counting up from 2, so a third "Name" becomes
            // "Name_3".
            if (columnNames.Contains(columnName))
            {
                int suffix = 2;
                while (columnNames.Contains(columnName + "_" + suffix.ToString(CultureInfo.InvariantCulture)))
                    suffix++;
                columnName = columnName + "_" + suffix.ToString(CultureInfo.InvariantCulture);
            }

            columnNames.Add(columnName);
            DataColumn col = new DataColumn(columnName, typeof(string));
            col.AllowDBNull = true;
            dt.Columns.Add(col);
        }

        // When a header row is used, it is not repeated as data; text with only a header gives a
        // table with columns and no rows.
        if (firstRowHasColumnNames)
            startRowIndex = 1;

        for (int rowIndex = startRowIndex; rowIndex < rows.Count; rowIndex++)
        {
            DataRow newRow = dt.NewRow();
            List<string> line = rows[rowIndex];

            for (int i = 0; i < maxColumns; i++)
                newRow[i] = (i < line.Count) ? line[i] : string.Empty;

            dt.Rows.Add(newRow);
        }

        return dt;
    }

    /// <summary>
    /// Counts comma, semicolon, tab and pipe outside quotes on the first line that has content,
    /// after skipping blank leading lines. The most frequent character wins, ties go to the earlier
    /// one in the list, and a line with none gives a comma. Example: "a;b;c,d" counts ';' twice and
    /// ',' once, so ';' is chosen.
    /// </summary>
    private static char DetectCsvDelimiter(string text)
    {
        char[] supportedDelimiters = new char[] { ',', ';', '\t', '|' };
        int[] counts = new int[supportedDelimiters.Length];
        bool inQuotes = false;
        bool sawContent = false;

        for (int index = 0; index < text.Length; index++)
        {
            char currentChar = text[index];

            // A doubled quote toggles twice and leaves the state unchanged. A line break inside
            // quotes does not end the first line.
            if (currentChar == '"')
            {
                inQuotes = !inQuotes;
                sawContent = true;
                continue;
            }

            if (!inQuotes && (currentChar == '\r' || currentChar == '\n'))
            {
                if (sawContent)
                    break;

                continue;
            }

            // Tab counts as content even though it is whitespace, so a line made only of tabs is
            // taken as the first line.
            if (!char.IsWhiteSpace(currentChar) || currentChar == '\t')
                sawContent = true;

            if (inQuotes)
                continue;

            for (int i = 0; i < supportedDelimiters.Length; i++)
            {
                if (currentChar == supportedDelimiters[i])
                    counts[i]++;
            }
        }

        int bestIndex = 0;
        for (int i = 1; i < supportedDelimiters.Length; i++)
        {
            if (counts[i] > counts[bestIndex])
                bestIndex = i;
        }

        return supportedDelimiters[bestIndex];
    }

    /// <summary>
    /// A single pass that splits text into rows of field strings. inQuotes marks the inside of a
    /// quoted field and valueWasQuoted marks a field that began with a quote.
    /// rowHasExplicitSeparator lets a row made only of an empty quoted field survive. Unquoted
    /// fields are trimmed; quoted fields keep their inner spaces. CR, LF and CRLF each end a row,
    /// and blank lines are dropped.
    /// </summary>
    private static List<List<string>> ParseCsvRows(string text, char delimiter)
    {
        List<List<string>> rows = new List<List<string>>();
        List<string> currentRow = new List<string>();
        StringBuilder currentValue = new StringBuilder();

        bool inQuotes = false;
        bool valueWasQuoted = false;
        bool rowHasExplicitSeparator = false;
        int length = text.Length;

        for (int index = 0; index < length; index++)
        {
            char currentChar = text[index];

            if (inQuotes)
            {
                if (currentChar == '"')
                {
                    // Inside quotes a doubled quote is a literal quote, so "a""b" yields a"b; a
                    // single quote closes the field.
                    if (index + 1 < length && text[index + 1] == '"')
                    {
                        currentValue.Append('"');
                        index++;
                    }
                    else
                    {
                        inQuotes = false;
                    }
                }
                else
                {
                    currentValue.Append(currentChar);
                }

                continue;
            }

            // A quote opens a quoted field only when nothing but whitespace comes before it in the
            // field, and that whitespace is discarded. A quote in the middle of an unquoted value
            // is kept as a plain character.
            if (currentChar == '"' && !valueWasQuoted && string.IsNullOrWhiteSpace(currentValue.ToString()))
            {
                currentValue.Clear();
                inQuotes = true;
                valueWasQuoted = true;
                // This flag marks the row as real, so a line holding only "" is kept as a row with
                // one empty value instead of being dropped as blank.
                rowHasExplicitSeparator = true;
                continue;
            }

            if (currentChar == delimiter)
            {
                currentRow.Add(valueWasQuoted ? currentValue.ToString() : currentValue.ToString().Trim());
                currentValue.Clear();
                valueWasQuoted = false;
                continue;
            }

            if (currentChar == '\r' || currentChar == '\n')
            {
                // CRLF is consumed as one break so that it does not also produce an empty row.
                if (currentChar == '\r' && index + 1 < length && text[index + 1] == '\n')
                    index++;

                currentRow.Add(valueWasQuoted ? currentValue.ToString() : currentValue.ToString().Trim());
                currentValue.Clear();
                valueWasQuoted = false;

                // A blank line produces exactly one empty value and is dropped. A line like ","
                // has two values and is kept.
                bool isEmptyBlankRow = currentRow.Count == 1
                                       && currentRow[0].Length == 0
                                       && !rowHasExplicitSeparator;

                if (!isEmptyBlankRow)
                    rows.Add(currentRow);

                currentRow = new List<string>();
                rowHasExplicitSeparator = false;
                continue;
            }

            // After a quoted field closes, whitespace before the next delimiter is skipped, so "x"
            // ,y yields x and y.
            if (valueWasQuoted && char.IsWhiteSpace(currentChar))
                continue;

            currentValue.Append(currentChar);
        }

        // Flushes a last row that has no trailing line break. Text ending with a break leaves
        // nothing pending and adds no extra row. An unclosed quote keeps whatever was collected as
        // the last value.
        if (currentValue.Length > 0 || currentRow.Count > 0 || valueWasQuoted)
        {
            currentRow.Add(valueWasQuoted ? currentValue.ToString() : currentValue.ToString().Trim());

            bool isEmptyBlankRow = currentRow.Count == 1
                                   && currentRow[0].Length == 0
                                   && !rowHasExplicitSeparator;
            if (!isEmptyBlankRow)
                rows.Add(currentRow);
        }

        return rows;
    }

    /// <summary>
    /// Accepts text that starts with '{' or '[' after trimming, and otherwise tries Base64.
    /// Non-object elements of a top-level array are ignored, and if no objects remain an empty
    /// table with no columns is returned. A scalar property becomes one column. An array property
    /// becomes "{key}_{property}_{index}" columns for object items and "{key}_{index}" columns for
    /// other items. Columns follow the order in which keys first appear. Example:
    /// {"n":"x","items":[{"sku":"A"},{"sku":"B"}]} gives n, items_sku_0 and items_sku_1.
    /// </summary>
    internal static DataTable FromJson(string jsonText)
    {
        if (string.IsNullOrWhiteSpace(jsonText))
            return null;

        jsonText = jsonText.Trim();
        jsonText = jsonText.TrimStart(new char[] { '\uFEFF' }).Trim();

        if (!jsonText.StartsWith("{") && !jsonText.StartsWith("["))
        {
            if (!TryDecodeBase64Utf8Payload(jsonText, out string decodedJsonText))
                return null;

            jsonText = decodedJsonText.Trim();
        }

        JsonParser parser = new JsonParser();
        object jsonAsObject = parser.Parse(jsonText);
        object[] objects;

        // The parsed result is handled as object[] for an array and as Dictionary<string, object>
        // for an object; any other result returns null.
        if (jsonAsObject is System.Object[])
            objects = (System.Object[])jsonAsObject;
        else if (jsonAsObject is Dictionary<string, object>)
            objects = new System.Object[] { jsonAsObject };
        else
            return null;

        List<Dictionary<string, object>> dicts = new List<Dictionary<string, object>>();

        foreach (object item in objects)
        {
            Dictionary<string, object> dict = item as Dictionary<string, object>;

            if (dict != null)
                dicts.Add(dict);
        }

        DataTable dt = new DataTable();
        if (dicts.Count == 0)
            return dt;


        // Collect the type of every value per column over all records, so that a column
        // whose values differ in type ends up with a common type.
        List<string> colNames = new List<string>();
        Dictionary<string, bool> isObjectArray = new Dictionary<string, bool>();
        Dictionary<string, ColumnAccumulator> scalarProfiles = new Dictionary<string, ColumnAccumulator>();
        Dictionary<string, int> arrayMaxLength = new Dictionary<string, int>();
        Dictionary<string, List<string>> subPropOrder = new Dictionary<string, List<string>>();
        Dictionary<string, ColumnAccumulator> subPropProfiles = new Dictionary<string, ColumnAccumulator>();

        foreach (Dictionary<string, object> d in dicts)
        {
            foreach (KeyValuePair<string, object> pair in d)
            {
                bool valIsObjArray = (pair.Value is System.Object[]);

                // The first record in which a key appears decides whether it is an array column or
                // a scalar column. Later values of the other kind are skipped, both here and when
                // rows are filled.
                if (!isObjectArray.ContainsKey(pair.Key))
                {
                    isObjectArray[pair.Key] = valIsObjArray;
                    colNames.Add(pair.Key);
                    if (valIsObjArray)
                    {
                        arrayMaxLength[pair.Key] = 0;
                        subPropOrder[pair.Key] = new List<string>();
                    }
                    else
                    {
                        scalarProfiles[pair.Key] = new ColumnAccumulator();
                    }
                }

                if (isObjectArray[pair.Key] != valIsObjArray)
                    continue;

                if (valIsObjArray)
                {
                    object[] items = (System.Object[])pair.Value;
                    // The maximum counts every item, objects or not, so the indexed columns reach
                    // the length of the longest array of that key.
                    if (items.Length > arrayMaxLength[pair.Key])
                        arrayMaxLength[pair.Key] = items.Length;

                    foreach (object objItem in items)
                    {
                        Dictionary<string, object> subDict = objItem as Dictionary<string, object>;
                        if (subDict != null)
                        {
                            foreach (KeyValuePair<string, object> subPair in subDict)
                            {
                                if (!subPropOrder[pair.Key].Contains(subPair.Key))
                                    subPropOrder[pair.Key].Add(subPair.Key);

                                string profileKey = pair.Key + "_" + subPair.Key;
                                ColumnAccumulator subProfile;
                                if (!subPropProfiles.TryGetValue(profileKey, out subProfile))
                                    subPropProfiles[profileKey] = subProfile = new ColumnAccumulator();
                                subProfile.Observe(subPair.Value);
                            }
                        }
                        else
                        {
                            // Array item that is not an object: tracked under the array's own key.
                            ColumnAccumulator subProfile;
                            if (!subPropProfiles.TryGetValue(pair.Key, out subProfile))
                                subPropProfiles[pair.Key] = subProfile = new ColumnAccumulator();
                            subProfile.Observe(objItem);
                        }
                    }
                }
                else
                {
                    scalarProfiles[pair.Key].Observe(pair.Value);
                }
            }
        }

        // Keeps each created column's resolved type so that the fill loop can convert every cell
        // to it.
        Dictionary<string, Type> columnTypes = new Dictionary<string, Type>();

        foreach (string key in colNames)
        {
            if (isObjectArray[key])
            {
                int maxIndex = arrayMaxLength[key];

                // Object items: one column per property and item index, "{key}_{property}_{index}".
                foreach (string subKey in subPropOrder[key])
                {
                    Type subType = subPropProfiles[key + "_" + subKey].ResolveType();

                    // Every sub-property gets a column for each index up to the longest array,
                    // even when few items have that property; unfilled cells stay DBNull.
                    for (int j = 0; j < maxIndex; j++)
                    {
                        string colName = string.Format("{0}_{1}_{2}", key, subKey, j);
                        // A name already present is not added again; the first column created
                        // under it keeps its type.
                        if (!dt.Columns.Contains(colName))
                        {
                            DataColumn newCol = new DataColumn(colName, subType);
                            newCol.AllowDBNull = true;
                            dt.Columns.Add(newCol);
                            columnTypes[colName] = subType;
                        }
                    }
                }

                // Other items: one column per item index, "{key}_{index}".
                ColumnAccumulator bareProfile;
                // A bare profile exists only when at least one item of this array was not an
                // object.
                if (subPropProfiles.TryGetValue(key, out bareProfile))
                {
                    Type bareType = bareProfile.ResolveType();

                    for (int j = 0; j < maxIndex; j++)
                    {
                        string colName = string.Format("{0}_{1}", key, j);
                        if (!dt.Columns.Contains(colName))
                        {
                            DataColumn newCol = new DataColumn(colName, bareType);
                            newCol.AllowDBNull = true;
                            dt.Columns.Add(newCol);
                            columnTypes[colName] = bareType;
                        }
                    }
                }
            }
            else
            {
                Type colType = scalarProfiles[key].ResolveType();
                DataColumn col = new DataColumn(key, colType);
                col.AllowDBNull = true;
                dt.Columns.Add(col);
                columnTypes[key] = colType;
            }
        }

        foreach (Dictionary<string, object> dict in dicts)
        {
            DataRow dr = dt.NewRow();
            foreach (KeyValuePair<string, object> pair in dict)
            {
                bool valIsObjArray = (pair.Value is System.Object[]);

                if (isObjectArray[pair.Key] == valIsObjArray)
                {
                    if (valIsObjArray)
                    {
                        object[] items = (System.Object[])pair.Value;
                        for (int j = 0; j < items.Length; j++)
                        {
                            Dictionary<string, object> subDict = items[j] as Dictionary<string, object>;
                            if (subDict != null)
                            {
                                foreach (KeyValuePair<string, object> subPair in subDict)
                                {
                                    string complexColName = string.Format("{0}_{1}_{2}", pair.Key, subPair.Key, j);
                                    // Every property seen in an object item was profiled in the
                                    // first pass, so its indexed column and type are present.
                                    dr[complexColName] = ColumnAccumulator.ConvertValue(subPair.Value, columnTypes[complexColName]);
                                }
                                continue;
                            }

                            string simpleColName = string.Format("{0}_{1}", pair.Key, j);
                            // A non-object item at position j goes to "{key}_{j}", next to the
                            // object columns of the same array.
                            dr[simpleColName] = ColumnAccumulator.ConvertValue(items[j], columnTypes[simpleColName]);
                        }
                    }
                    else
                    {
                        dr[pair.Key] = ColumnAccumulator.ConvertValue(pair.Value, columnTypes[pair.Key]);
                    }
                }
            }
            dt.Rows.Add(dr);
        }

        return dt;
    }

    /// <summary>
    /// StreamReader.ReadLine breaks on CR, LF and CRLF, and a final line break adds no empty line.
    /// A leading U+FEFF becomes a UTF-8 byte-order mark, which the reader removes.
    /// </summary>
    internal static string[] SplitLines(string text)
    {
        List<string> lines = new List<string>();
        using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(text)))
        using (StreamReader reader = new StreamReader(stream))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
                lines.Add(line);
        }

        return lines.ToArray();
    }

    /// <summary>
    /// Only the first table inferred from the file is returned, or null when the document produced
    /// none.
    /// </summary>
    internal static DataTable FromXmlFile(string filePath)
    {
        DataSet ds = LoadXmlFile(filePath);

        return ds.Tables.Count > 0 ? ds.Tables[0] : null;
    }

    /// <summary>
    /// ReadXml infers the tables and relations from the element structure, using reader settings
    /// that forbid DTDs.
    /// </summary>
    internal static DataSet LoadXmlFile(string filePath)
    {
        DataSet ds = new DataSet();
        using (XmlReader reader = XmlReader.Create(filePath, CreateSafeXmlReaderSettings()))
            ds.ReadXml(reader);
        return ds;
    }

    internal static DataTable FirstTableFromXml(string xmlText)
    {
        DataSet ds = ParseXmlText(xmlText);
        return ds.Tables.Count > 0 ? ds.Tables[0] : null;
    }

    /// <summary>
    /// Leading whitespace and byte-order marks are removed. Text that does not start with '&lt;' is
    /// Base64-decoded when possible. Anything else that is not XML is passed to the reader
    /// unchanged and left for it to reject. Null is treated as empty text.
    /// </summary>
    internal static DataSet ParseXmlText(string xmlText)
    {
        string xmlTextPayload = xmlText == null ? string.Empty : xmlText.TrimStart().TrimStart(new char[] { '\uFEFF' }).TrimStart();
        string decodedXmlText;
        if (!xmlTextPayload.StartsWith("<") && TryDecodeBase64Utf8Payload(xmlTextPayload, out decodedXmlText))
            xmlTextPayload = decodedXmlText;

        using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(xmlTextPayload)))
        using (XmlReader reader = XmlReader.Create(stream, CreateSafeXmlReaderSettings()))
        {
            DataSet ds = new DataSet();
            ds.ReadXml(reader);
            return ds;
        }
    }

    /// <summary>
    /// With DtdProcessing.Prohibit, a document containing a DOCTYPE raises an XmlException. A null
    /// XmlResolver keeps the reader from loading external resources.
    /// </summary>
    private static XmlReaderSettings CreateSafeXmlReaderSettings()
    {
        XmlReaderSettings settings = new XmlReaderSettings();
        settings.DtdProcessing = DtdProcessing.Prohibit;
        settings.XmlResolver = null;
        return settings;
    }

    /// <summary>
    /// Without a format, the value goes through Convert.ToString with the culture. With a format,
    /// null, DBNull and values whose text is empty give an empty string. Otherwise the format is
    /// used as is when it contains a marker string from resources, or wrapped between two resource
    /// strings. The result is applied with string.Format, with the value as argument 0.
    /// </summary>
    internal static string FormatValue(object value, string format, CultureInfo culture)
    {
        if (string.IsNullOrEmpty(format))
            return Convert.ToString(value, culture);

        if (IsNullOrDBNull(value))
            return string.Empty;

        if (value.ToString().Length == 0)
            return string.Empty;

        string effectiveFormat = format.IndexOf(ResourceStrings2.GetString(1460742277)) >= 0
            ? format
            : ResourceStrings2.GetString(1460742282) + format + ResourceStrings2.GetString(1460742288);

        return string.Format(culture, effectiveFormat, new object[] { value });
    }

    private static bool IsNullOrDBNull(object value)
    {
        return value == null || Convert.IsDBNull(value);
    }

    /// <summary>
    /// The serializer's bytes, produced with its flag set to true, are returned as Base64 text.
    /// </summary>
    internal static string SerializeToBase64(DataTable dataTable)
    {
        return Convert.ToBase64String(DataTableSerializer.Serialize(dataTable, true));
    }

    /// <summary>
    /// Takes raw bytes rather than Base64 text, so output of SerializeToBase64 must be decoded with
    /// Convert.FromBase64String first.
    /// </summary>
    internal static DataTable DeserializeTable(byte[] binaryXmlBytes)
    {
        return DataTableSerializer.Deserialize(binaryXmlBytes, true);
    }
    #endregion

    /// <summary>
    /// Gathers the distinct runtime types of the non-null values in one JSON column and whether
    /// every string among them parses as a date. Observe is called for every value in the first
    /// pass, and ResolveType is called once afterwards. The static ConvertValue then turns each
    /// cell into the resolved type.
    /// </summary>
    private sealed class ColumnAccumulator
    {
        private bool hasStringValue;
        private readonly HashSet<Type> types = new HashSet<Type>();
        /// <summary>
        /// Starts true and is cleared only by a string that fails to parse, so it matters only when
        /// string values were seen.
        /// </summary>
        private bool allStringValuesAreDates = true;

        internal void Observe(object value)
        {
            // Null values leave the profile unchanged, so a column holding only nulls resolves to
            // string.
            if (value == null)
                return;

            Type valueType = value.GetType();
            this.types.Add(valueType);

            if (valueType == typeof(string))
            {
                hasStringValue = true;
                DateTime parsedDate;
                if (!StringExtensions.TryParseDate((string)value, out parsedDate))
                    allStringValuesAreDates = false;
            }
        }

        /// <summary>
        /// Rules, with examples. No types gives string. Only strings gives DateTime when all parse
        /// as dates, and string otherwise. A single primitive, decimal or DateTime type is kept, as
        /// with bool. Any other single type, such as a nested object, gives object. A mix of
        /// numeric types such as int and double gives decimal. Any other mix, such as string with
        /// int, gives string.
        /// </summary>
        internal Type ResolveType()
        {
            if (types.Count == 0)
                return typeof(string);

            if (types.Count == 1)
            {
                Type singleType = types.First();
                if (singleType == typeof(string))
                    return allStringValuesAreDates ? typeof(DateTime) : typeof(string);

                if (singleType.IsPrimitive || singleType == typeof(decimal) || singleType == typeof(DateTime))
                    return singleType;

                return typeof(object);
            }

            if (types.All(t => t == typeof(int) || t == typeof(long) || t == typeof(decimal) || t == typeof(double) || t == typeof(float)))
                return typeof(decimal);

            return typeof(string);
        }

        /// <summary>
        /// Null becomes DBNull. An object column, or a value already of the requested type, is
        /// returned unchanged. A DateTime column accepts only strings that parse as dates, and
        /// other values become DBNull. A string column gets invariant text, so a double 2.5 becomes
        /// "2.5". Other types go through Convert.ChangeType, so int 3 in a decimal column becomes
        /// 3m. Any failed conversion gives DBNull instead of throwing.
        /// </summary>
        internal static object ConvertValue(object value, Type requestedType)
        {
            if (value == null)
                return DBNull.Value;

            if (requestedType == typeof(object))
                return value;

            if (value.GetType() == requestedType)
                return value;

            try
            {
                if (requestedType == typeof(DateTime))
                {
                    DateTime parsedDate;
                    if (value is string && StringExtensions.TryParseDate((string)value, out parsedDate))
                        return parsedDate;
                    return DBNull.Value;
                }

                if (requestedType == typeof(string))
                    return Convert.ToString(value, CultureInfo.InvariantCulture);

                return Convert.ChangeType(value, requestedType, CultureInfo.InvariantCulture);
            }
            catch
            {
                return DBNull.Value;
            }
        }
    }
}
