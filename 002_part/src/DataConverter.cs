/*
 * Turns many kinds of input into a System.Data.DataTable: tables, readers, data sets, views,
 * enumerables, file paths, and strings that start with a recognized prefix. Strings and files go
 * to a format-specific parser for delimited text, XML or JSON, and text or JSON payloads may also
 * arrive Base64-encoded. Delimited text is parsed by a quote-aware state machine after the
 * separator is guessed from the first line. JSON columns get their types from a nested
 * ColumnTypeInferrer, which sees every value once before any row is filled. Helpers for dotted
 * property lookup, value formatting and binary round-tripping share no state and can be called in
 * any order.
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

internal sealed class DataConverter
{
	/// <summary>
	/// Collapses a data set into one table. With two or more tables, the first table is the root.
	/// If the root has child relations, each root row becomes one flat row, and values from
	/// grandchild tables (children of the root's children) are spread across indexed columns. With
	/// no relations the root is returned as is, a single-table set returns its table, and an empty
	/// set returns null.
	/// </summary>
	internal static System.Data.DataTable FlattenDataSet(System.Data.DataSet dataSet) {
	    DataTable result = null;
	    if (dataSet.Tables.Count > 1) {
	        System.Data.DataTable dt = dataSet.Tables[0];
	        if (dt.ChildRelations.Count > 0) {
	            DataTable dtFlattened = new DataTable();
	            // The root's own id column is named as the table name plus a resource suffix, and
	            // it is left out of the flat table.
	            string idColumnName = dt.TableName + StringResources.GetString(-2121957037);
	            foreach (DataColumn clm in dt.Columns) {
	                if ((clm.ColumnName != idColumnName)) {
	                    dtFlattened.Columns.Add(new DataColumn(clm.ColumnName, clm.DataType));
	                }
	            }
	            // First pass: for each child relation, find the largest number of grandchild rows
	            // any one child row has, so that enough indexed columns exist. Example: if the
	            // most details under any single item is 3, each detail column gets indexes 0, 1
	            // and 2.
	            foreach (DataRelation dr in dt.ChildRelations) {
	                int maxRows = 0;
	                foreach (System.Data.DataRow row in dt.Rows) {
	                    foreach (System.Data.DataRow childRow in row.GetChildRows(dr)) {
	                        if ((dr.ChildTable.ChildRelations.Count > 0)) {
	                            foreach (DataRelation cr in dr.ChildTable.ChildRelations) {
	                                int rws = childRow.GetChildRows(cr).Length;
	                                if ((rws > maxRows)) {
	                                    maxRows = rws;
	                                }
	                            }
	                        }
	                    }
	                }
	                if ((dr.ChildTable.ChildRelations.Count > 0)) {
	                    foreach (DataRelation cr in dr.ChildTable.ChildRelations) {
	                        foreach (DataColumn cc in cr.ChildTable.Columns) {
	                            // Key columns that link the levels are skipped, comparing only the
	                            // first column of each parent key constraint.
	                            if (((cc.ColumnName != dr.ParentKeyConstraint.Columns[0].ColumnName) 
	                                        && (cc.ColumnName != cr.ParentKeyConstraint.Columns[0].ColumnName))) {
	                                for (int i = 0; (i < maxRows); i = (i + 1)) {
	                                    // Column names come from a resource format that takes the
	                                    // child table name, the grandchild column name and the
	                                    // index. The Contains check stops a second grandchild
	                                    // relation from adding the same name twice.
	                                    System.Data.DataColumn clmn = new System.Data.DataColumn(string.Format(StringResources.GetString(-2121957031), dr.ChildTable.TableName, cc.ColumnName, i), cc.DataType);
	                                    if ((dtFlattened.Columns.Contains(clmn.ColumnName) == false)) {
	                                        dtFlattened.Columns.Add(clmn);
	                                    }
	                                }
	                            }
	                        }
	                    }
	                }
	            }
	            foreach (DataRow dataRow in dt.Rows) {
	                System.Data.DataRow dataRowFlattened = dtFlattened.NewRow();
	                foreach (DataColumn flatColumn in dtFlattened.Columns) {
	                    // Root values are copied only into columns that share a name with a root
	                    // column, so the indexed columns stay empty until the grandchild pass.
	                    if (dt.Columns.Contains(flatColumn.ColumnName)) {
	                        dataRowFlattened[flatColumn.ColumnName] = dataRow[flatColumn.ColumnName];
	                    }
	                }
	                foreach (DataRelation relation in dt.ChildRelations) {
	                    // Every child row of a relation restarts its grandchild index at 0. When a
	                    // root row has several child rows, later ones write to the same indexed
	                    // columns and their values replace earlier ones.
	                    foreach (System.Data.DataRow childRow in dataRow.GetChildRows(relation)) {
	                        if ((relation.ChildTable.ChildRelations.Count > 0)) {
	                            foreach (DataRelation crel in relation.ChildTable.ChildRelations) {
	                                System.Data.DataRow[] rows = childRow.GetChildRows(crel);
	                                for (int i = 0; (i < rows.Length); i = (i + 1)) {
	                                    for (int c = 0; (c < rows[i].Table.Columns.Count); c = (c + 1)) {
	                                        if ((rows[i].Table.Columns[c].ColumnName != crel.ParentKeyConstraint.Columns[0].ColumnName)) {
	                                            string clmn = string.Format(StringResources.GetString(-2121957031), relation.ChildTable.TableName, rows[i].Table.Columns[c].ColumnName, i);
	                                            // The Contains check also filters out the parent key
	                                            // columns that were left out when the schema was
	                                            // built.
	                                            if (dataRowFlattened.Table.Columns.Contains(clmn)) {
	                                                dataRowFlattened[clmn] = rows[i][c];
	                                            }
	                                        }
	                                    }
	                                }
	                            }
	                        }
	                    }
	                }
	                dtFlattened.Rows.Add(dataRowFlattened);
	            }
	            result = dtFlattened;
	        }
	        else {
	            result = dt;
	        }
	    }
	    else if ((dataSet.Tables.Count == 1)) {
	        result = dataSet.Tables[0];
	    }
	    return result;
	}
	
	/// <summary>
	/// Picks a converter by the runtime type of data, in a fixed order. DataView is tested before
	/// IEnumerable, which a view also implements, and string is tested before IEnumerable because a
	/// string enumerates its characters. A string that names an existing file is read as a file;
	/// otherwise it is parsed as prefixed content. XML from a data set or file is flattened. Any
	/// other type throws ArgumentException with a localized message.
	/// </summary>
	internal static System.Data.DataTable ToDataTable(object data, string tableName) {
	    if (data is DataTable) {
	        return data as DataTable;
	    }
	    if (data is IDataReader) {
	        return ReaderToTable(data as IDataReader);
	    }
	    if (data is DataSet) {
	        return FlattenDataSet(data as DataSet);
	    }
	    if (data is DataView) {
	        return ViewToTable((DataView)data);
	    }
	    if (data is string) {
	        if (File.Exists((string)data)) {
	            return FileToDataTable((string)data, true);
	        }
	        return StringToDataTable((string)data, true);
	    }
	    if (data is IEnumerable) {
	        return EnumerableToTable(data as IEnumerable);
	    }
	    throw new ArgumentException(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString(StringResources.GetString(-2121957001)));
	}
	
	/// <summary>
	/// Same dispatch as ToDataTable, but a DataSet yields the table named tableName, and XML from
	/// files or strings returns the first table without flattening.
	/// </summary>
	internal static System.Data.DataTable ToDataTableNamed(object data, string tableName) {
	    if (data is DataTable) {
	        return data as DataTable;
	    }
	    if (data is IDataReader) {
	        return ReaderToTable(data as IDataReader);
	    }
	    if (data is DataSet) {
	        return DataSetTableByName(data as DataSet, tableName);
	    }
	    if (data is DataView) {
	        return ViewToTable((DataView)data);
	    }
	    if (data is string) {
	        if (File.Exists((string)data)) {
	            return FileToDataTable((string)data, false);
	        }
	        return StringToDataTable((string)data, false);
	    }
	    if (data is IEnumerable) {
	        return EnumerableToTable(data as IEnumerable);
	    }
	    throw new ArgumentException(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString(StringResources.GetString(-2121957001)));
	}
	
	internal static System.Data.DataTable ViewToTable(System.Data.DataView view) {
	    return view.ToTable();
	}
	
	/// <summary>
	/// Reads a value from an object held in a column by following a dotted path. The first segment
	/// must equal the column name and each later segment is a public, readable, non-indexed
	/// property. Example: with column "Customer" and path "Customer.Address.City", the Address
	/// property of d is read, then City on that result. Missing properties, null or DBNull values
	/// partway down, and getter exceptions all give null.
	/// </summary>
	internal static object ResolveDottedValue(string path, DataColumn column, object d) {
	    if ((string.IsNullOrWhiteSpace(path) || (column == null) || (d == null))) {
	        return null;
	    }
	    // A path that is exactly the column name returns the cell value itself.
	    if ((path == column.ColumnName)) {
	        return d;
	    }
	    if ((path.IndexOf('.') < 0)) {
	        return null;
	    }
	    string[] pathSplit = path.Split('.');
	    if ((pathSplit[0] != column.ColumnName)) {
	        return null;
	    }
	    object p = d;
	    for (int i = 1; (i < pathSplit.Length); i++) {
	        if (((p == null) || (p == System.DBNull.Value))) {
	            return null;
	        }
	        Type curPropType = p.GetType();
	        // The walk stops with null once it reaches a value whose type namespace starts with
	        // either of two resource prefixes.
	        if (((curPropType.Namespace != null) 
	                    && (curPropType.Namespace.StartsWith(StringResources.GetString(-2121957014)) || curPropType.Namespace.StartsWith(StringResources.GetString(-2121957091))))) {
	            return null;
	        }
	        string curPropName = pathSplit[i];
	        PropertyInfo pi = curPropType.GetProperties().FirstOrDefault(x => ((x.Name == curPropName) && (x.GetIndexParameters().Length == 0)));
	        if (((pi == null) 
	                    || !pi.CanRead)) {
	            return null;
	        }
	        try {
	            p = pi.GetValue(p, null);
	        }
	        catch {
	            return null;
	        }
	    }
	    return p;
	}
	
	/// <summary>
	/// Builds a table from any sequence. The first non-null item fixes the columns: one unnamed
	/// column for scalar items, or one column per readable, non-indexed property, with
	/// Nullable&lt;T&gt; unwrapped to T. Null items met before any column exists are dropped; after
	/// that each one adds an empty row.
	/// </summary>
	internal static System.Data.DataTable EnumerableToTable(System.Collections.IEnumerable data) {
	    DataTable dt = new DataTable();
	    foreach (object d in data) {
	        if ((d == null)) {
	            if ((dt.Columns.Count > 0)) {
	                dt.Rows.Add(dt.NewRow());
	            }
	            continue;
	        }
	        Type listItemType = d.GetType();
	        PropertyInfo[] props;
	        // Scalar items (see IsScalar) have no useful properties, so an empty property list
	        // sends them into the single-column path below.
	        if (IsScalar(listItemType)) {
	            props = new PropertyInfo[0];
	        }
	        else {
	            props = listItemType.GetProperties().Where(x 
	                        => (x.CanRead 
	                        && (x.GetIndexParameters().Length == 0))).ToArray();
	        }
	        if ((dt.Columns.Count == 0)) {
	            if ((props.Length == 0)) {
	                dt.Columns.Add();
	            }
	            else {
	                foreach (PropertyInfo prop in props) {
	                    Type t = prop.PropertyType;
	                    if ((t.IsGenericType && t.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))) {
	                        t = new NullableConverter(t).UnderlyingType;
	                    }
	                    dt.Columns.Add(new System.Data.DataColumn(prop.Name, t) { AllowDBNull = true });
	                }
	            }
	        }
	        DataRow dr = dt.NewRow();
	        if ((props.Length == 0)) {
	            dr[0] = d;
	        }
	        else {
	            foreach (PropertyInfo prop in props) {
	                // A later item of another type writes only the properties whose names match
	                // existing columns. A null property value is stored as DBNull.
	                if (dt.Columns.Contains(prop.Name)) {
	                    object val = prop.GetValue(d, null);
	                    dr[prop.Name] = (val == null ? System.DBNull.Value : val);
	                }
	            }
	        }
	        dt.Rows.Add(dr);
	    }
	    return dt;
	}
	
	/// <summary>
	/// Counts primitives, enums and a few common value types as scalars. Their values fill one cell
	/// instead of being split into properties.
	/// </summary>
	private static bool IsScalar(Type type) {
	    return (type.IsPrimitive || type.IsEnum || (type == typeof(string)) || (type == typeof(decimal)) || (type == typeof(DateTime)) || (type == typeof(DateTimeOffset)) || (type == typeof(TimeSpan)) || (type == typeof(Guid)));
	}
	
	/// <summary>
	/// DataTable.Load reads the reader to its end and builds columns from its schema.
	/// </summary>
	internal static System.Data.DataTable ReaderToTable(System.Data.IDataReader dataReader) {
	    DataTable dt = new DataTable();
	    dt.Load(dataReader);
	    return dt;
	}
	
	/// <summary>
	/// Returns null for a set with no tables, and the first table when no name is given. A name not
	/// in the set throws ArgumentException, with the name placed between two resource strings.
	/// </summary>
	internal static System.Data.DataTable DataSetTableByName(System.Data.DataSet ds, string tableName) {
	    if ((ds.Tables.Count == 0)) {
	        return null;
	    }
	    if (string.IsNullOrEmpty(tableName)) {
	        return ds.Tables[0];
	    }
	    DataTable dt = ds.Tables[tableName];
	    if ((dt == null)) {
	        throw new ArgumentException((StringResources.GetString(-2121957107) 
	                        + (tableName + StringResources.GetString(-2121957082))));
	    }
	    return dt;
	}
	
	/// <summary>
	/// Chooses a parser by file extension, ignoring case and comparing against three resource
	/// strings. The first extension is always parsed with a header row, the second as XML
	/// (flattened or not), and the third as JSON. Any other extension gives null.
	/// </summary>
	internal static System.Data.DataTable FileToDataTable(string filename, bool flatten) {
	    string ext = Path.GetExtension(filename);
	    if (string.Equals(ext, StringResources.GetString(-2121956928), StringComparison.OrdinalIgnoreCase)) {
	        return ParseCsvFile(filename, true);
	    }
	    if (string.Equals(ext, StringResources.GetString(-2121956875), StringComparison.OrdinalIgnoreCase)) {
	        if ((flatten == false)) {
	            return ReadXmlFileTable(filename);
	        }
	        return FlattenDataSet(ReadXmlFileSet(filename));
	    }
	    if (string.Equals(ext, StringResources.GetString(-2121956870), StringComparison.OrdinalIgnoreCase)) {
	        return JsonToDataTable(File.ReadAllText(filename));
	    }
	    return null;
	}
	
	/// <summary>
	/// Skips leading whitespace, a byte order mark, then whitespace again, and checks for the
	/// prefix ignoring case. On a match, payload is everything after the prefix, with no further
	/// trimming.
	/// </summary>
	private static bool TryExtractPayload(string s, string prefix, out string payload) {
	    payload = null;
	    if ((s == null)) {
	        return false;
	    }
	    string t = s.TrimStart(System.Array.Empty<char>()).TrimStart(new char[] {
	                '\uFEFF'}).TrimStart(System.Array.Empty<char>());
	    if (t.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) {
	        payload = t.Substring(prefix.Length);
	        return true;
	    }
	    return false;
	}
	
	/// <summary>
	/// Prefixes are tried in order: delimited text (always with a header), XML, then JSON. A string
	/// that matches none gives null.
	/// </summary>
	internal static System.Data.DataTable StringToDataTable(string s, bool flatten) {
	    string payload;
	    if (TryExtractPayload(s, StringResources.GetString(-2121956882), out payload)) {
	        return TextToDataTable(payload, true);
	    }
	    if (TryExtractPayload(s, StringResources.GetString(-2121956973), out payload)) {
	        if ((flatten == false)) {
	            return XmlToDataTable(payload);
	        }
	        return FlattenDataSet(XmlToDataSet(payload));
	    }
	    if (TryExtractPayload(s, StringResources.GetString(-2121956968), out payload)) {
	        return JsonToDataTable(payload);
	    }
	    return null;
	}
	
	/// <summary>
	/// Decides whether the input is Base64-encoded text. Outer whitespace is trimmed and CR and LF
	/// are dropped. Any other character outside the Base64 alphabet, spaces included, rejects the
	/// input, and so does a stripped length that is not a multiple of 4. The bytes must also be
	/// valid UTF-8, since the strict encoder throws and the catch returns false, and the text must
	/// hold no control characters other than CR, LF and tab. Example: "QSxC" decodes to "A,B".
	/// </summary>
	private static bool TryBase64Decode(string s, out string decoded) {
	    decoded = null;
	    if (string.IsNullOrWhiteSpace(s)) {
	        return false;
	    }
	    StringBuilder sb = new StringBuilder(s.Length);
	    string trimmed = s.Trim();
	    for (int i = 0; (i < trimmed.Length); i++) {
	        char c = trimmed[i];
	        if (((c == '\r') || (c == '\n'))) {
	            continue;
	        }
	        bool isBase64Char = (((c >= 'A') && (c <= 'Z')) 
	                    || ((c >= 'a') && (c <= 'z')) 
	                    || ((c >= '0') && (c <= '9')) 
	                    || (c == '+') || (c == '/') || (c == '='));
	        if ((isBase64Char == false)) {
	            return false;
	        }
	        sb.Append(c);
	    }
	    if (((sb.Length == 0) || ((sb.Length % 4) != 0))) {
	        return false;
	    }
	    try {
	        byte[] bytes = Convert.FromBase64String(sb.ToString());
	        // Strict UTF-8 decoding plus the control-character check keeps plain text that happens
	        // to fit the Base64 alphabet from being taken for encoded data.
	        string text = new UTF8Encoding(false, true).GetString(bytes);
	        for (int i = 0; (i < text.Length); i++) {
	            char c = text[i];
	            if ((char.IsControl(c) && (c != '\r') && (c != '\n') && (c != '\t'))) {
	                return false;
	            }
	        }
	        decoded = text.TrimStart(new char[] {
	                    '\uFEFF'});
	        return true;
	    }
	    catch {
	        return false;
	    }
	}
	
	internal static System.Data.DataTable ParseCsvFile(string filename, bool hasHeader) {
	    string text = File.ReadAllText(filename);
	    return ParseDelimitedText(text, hasHeader);
	}
	
	/// <summary>
	/// Delimited text may arrive Base64-encoded. If decoding fails, the text is parsed as given.
	/// </summary>
	internal static System.Data.DataTable TextToDataTable(string text, bool hasHeader) {
	    string decoded;
	    if (TryBase64Decode(text, out decoded)) {
	        return ParseDelimitedText(decoded, hasHeader);
	    }
	    return ParseDelimitedText(text, hasHeader);
	}
	
	/// <summary>
	/// Null or empty input gives null. Otherwise the lines are joined with a resource separator
	/// string and parsed as one text.
	/// </summary>
	internal static System.Data.DataTable ParseCsvLines(string[] lines, bool hasHeader) {
	    if (((lines == null) 
	                || (lines.Length == 0))) {
	        return null;
	    }
	    return ParseDelimitedText(string.Join(StringResources.GetString(-2121956980), lines), hasHeader);
	}
	
	/// <summary>
	/// Parses delimited text into a table with only string columns. The column count is the cell
	/// count of the widest row, and shorter rows are padded with empty strings. Empty text, or text
	/// that yields no rows, gives null.
	/// </summary>
	internal static System.Data.DataTable ParseDelimitedText(string text, bool hasHeader) {
	    if (string.IsNullOrEmpty(text)) {
	        return null;
	    }
	    text = text.TrimStart(new char[] {
	                '\uFEFF'});
	    char sep = detectXmlSeparator(text);
	    List<List<string>> rows = ParseXmlRows(text, sep);
	    if ((rows.Count == 0)) {
	        return null;
	    }
	    List<string> first = rows[0];
	    int maxCols = 0;
	    foreach (List<string> row in rows) {
	        if ((row.Count > maxCols)) {
	            maxCols = row.Count;
	        }
	    }
	    DataTable dt = new DataTable();
	    HashSet<string> names = new HashSet<string>(StringComparer.Ordinal);
	    int i = 0;
	    for (i = 0; (i < maxCols); i = (i + 1)) {
	        string name = null;
	        // Header names are trimmed and their spaces become underscores. A missing or empty
	        // header cell gets a resource prefix plus its 1-based position.
	        if ((hasHeader && (i < first.Count))) {
	            name = first[i].Trim().Replace(' ', '_');
	        }
	        if (string.IsNullOrEmpty(name)) {
	            name = (StringResources.GetString(-2121956940) + (i + 1).ToString(CultureInfo.InvariantCulture));
	        }
	        // Duplicates get a resource separator and the lowest free number from 2 up. Example:
	        // headers Name, Name, Name become Name, then Name plus separator plus 2, then Name
	        // plus separator plus 3.
	        if (names.Contains(name)) {
	            int n = 2;
	            while (names.Contains(name + StringResources.GetString(-2121956934) + n.ToString(CultureInfo.InvariantCulture))) {
	                n = (n + 1);
	            }
	            name = (name + (StringResources.GetString(-2121956934) + n.ToString(CultureInfo.InvariantCulture)));
	        }
	        names.Add(name);
	        DataColumn dc = new DataColumn(name, typeof(string));
	        dc.AllowDBNull = true;
	        dt.Columns.Add(dc);
	    }
	    int start = 0;
	    // When a header is used, row 0 supplies only names and is not added as data.
	    if (hasHeader) {
	        start = 1;
	    }
	    for (int r = start; (r < rows.Count); r = (r + 1)) {
	        DataRow dr = dt.NewRow();
	        List<string> curRow = rows[r];
	        for (int c = 0; (c < maxCols); c = (c + 1)) {
	            dr[c] = ((c < curRow.Count) ? curRow[c] : string.Empty);
	        }
	        dt.Rows.Add(dr);
	    }
	    return dt;
	}
	
	/// <summary>
	/// Guesses the separator from the first line that has content. It counts commas, semicolons,
	/// tabs and pipes that fall outside double quotes, and newlines inside quotes do not end the
	/// line. Blank leading lines are skipped. The highest count wins and ties go to the earlier
	/// candidate, so a line without any of them gives a comma. Example: "a;b;c,d" has 2 semicolons
	/// against 1 comma and gives ';'.
	/// </summary>
	private static char detectXmlSeparator(string text) {
	    char[] separators = new char[] {
	            ',', ';', '\t', '|'};
	    int[] counts = new int[separators.Length];
	    bool inQuotes = false;
	    bool seenContent = false;
	    int i = 0;
	    for (i = 0; (i < text.Length); i++) {
	        char c = text[i];
	        if ((c == '"')) {
	            inQuotes = !inQuotes;
	            seenContent = true;
	            continue;
	        }
	        else if ((inQuotes == false)) {
	            if (((c == '\r') || (c == '\n'))) {
	                if (seenContent) {
	                    break;
	                }
	                continue;
	            }
	        }
	        // Whitespace other than tab does not mark content, so a line of spaces still counts as
	        // blank. A tab does count, because it may be the separator.
	        if ((char.IsWhiteSpace(c) == false) || (c == '\t')) {
	            seenContent = true;
	        }
	        if ((inQuotes == false)) {
	            int s = 0;
	            for (s = 0; (s < separators.Length); s++) {
	                if ((c == separators[s])) {
	                    counts[s] = (counts[s] + 1);
	                }
	            }
	        }
	    }
	    int bestIdx = 0;
	    int j = 0;
	    for (j = 1; (j < separators.Length); j++) {
	        if ((counts[j] > counts[bestIdx])) {
	            bestIdx = j;
	        }
	    }
	    return separators[bestIdx];
	}
	
	/// <summary>
	/// Splits text into rows of cells with a character state machine. Inside quotes, a doubled
	/// quote adds one quote and a single quote closes the cell. Unquoted cells are trimmed and
	/// quoted cells are kept exactly. Example: a, "b ""x"" " ,c gives a, then b "x" with its
	/// trailing space, then c.
	/// </summary>
	private static List<List<string>> ParseXmlRows(string text, char sep) {
	    List<List<string>> rows = new List<List<string>>();
	    List<string> row = new List<string>();
	    StringBuilder cell = new StringBuilder();
	    bool inQuotes = false;
	    bool quoted = false;
	    // Marks that a quote was opened on the current line, so a line holding only "" is kept as
	    // a row with one empty cell, while a truly blank line is dropped.
	    bool xmlEmptySeen = false;
	    int i = 0;
	    int n = text.Length;
	    for (i = 0; (i < n); i++) {
	        char c = text[i];
	        if (inQuotes) {
	            if ((c == '"')) {
	                if ((((i + 1) < n) && (text[i + 1] == '"'))) {
	                    cell.Append('"');
	                    i = (i + 1);
	                }
	                else {
	                    inQuotes = false;
	                }
	            }
	            else {
	                cell.Append(c);
	            }
	        }
	        else if (((c == '"') 
	                    && (quoted == false) 
	                    && string.IsNullOrWhiteSpace(cell.ToString()))) {
	            cell.Clear();
	            inQuotes = true;
	            quoted = true;
	            xmlEmptySeen = true;
	        }
	        else if ((c == sep)) {
	            row.Add(quoted ? cell.ToString() : cell.ToString().Trim());
	            cell.Clear();
	            quoted = false;
	        }
	        else if (((c == '\r') || (c == '\n'))) {
	            if (((c == '\r') 
	                        && ((i + 1) < n) 
	                        && (text[i + 1] == '\n'))) {
	                i = (i + 1);
	            }
	            row.Add(quoted ? cell.ToString() : cell.ToString().Trim());
	            cell.Clear();
	            quoted = false;
	            if (!(row.Count == 1 
	                        && (row[0].Length == 0 && (xmlEmptySeen == false)))) {
	                rows.Add(row);
	            }
	            row = new List<string>();
	            xmlEmptySeen = false;
	        }
	        else if (((quoted == false) 
	                    || (char.IsWhiteSpace(c) == false))) {
	            cell.Append(c);
	        }
	    }
	    // The last row is kept even when the text does not end with a newline. The same rule
	    // applied to earlier lines drops it if it is blank.
	    if (((cell.Length > 0) || (row.Count > 0) || quoted)) {
	        row.Add(quoted ? cell.ToString() : cell.ToString().Trim());
	        if (!(row.Count == 1 
	                    && (row[0].Length == 0 && (xmlEmptySeen == false)))) {
	            rows.Add(row);
	        }
	    }
	    return rows;
	}
	
	/// <summary>
	/// Builds a table from JSON holding a single object or an array of objects. Text that does not
	/// start with either of two resource prefixes is treated as Base64 and gives null if it fails
	/// to decode. Array elements that are not objects are skipped, and when no objects are left the
	/// result is an empty table, not null.
	/// </summary>
	internal static System.Data.DataTable JsonToDataTable(string json) {
	    if (string.IsNullOrWhiteSpace(json)) {
	        return null;
	    }
	    json = json.Trim().TrimStart(new char[] {
	                '\uFEFF'}).Trim();
	    if (((json.StartsWith(StringResources.GetString(-2121956958)) == false) 
	                && (json.StartsWith(StringResources.GetString(-2121956950)) == false))) {
	        string raw;
	        if ((TryBase64Decode(json, out raw) == false)) {
	            return null;
	        }
	        json = raw.Trim();
	    }
	    JsonDeserializer jsonReader = new JsonDeserializer();
	    // Only an object array or a string-keyed dictionary result is used. Any other result gives
	    // null.
	    object resultObjects = jsonReader.dw(json);
	    object[] rows = null;
	    if (resultObjects is object[]) {
	        rows = ((object[])(resultObjects));
	    }
	    else if (resultObjects is Dictionary<string, object>) {
	        rows = new object[] {
	                resultObjects};
	    }
	    else {
	        return null;
	    }
	    List<Dictionary<string, object>> listOfRows = new List<Dictionary<string, object>>();
	    foreach (object rowAsObj in rows) {
	        Dictionary<string, object> jsonRow = rowAsObj as Dictionary<string, object>;
	        if ((jsonRow != null)) {
	            listOfRows.Add(jsonRow);
	        }
	    }
	    DataTable dt = new DataTable();
	    if ((listOfRows.Count == 0)) {
	        return dt;
	    }
	    List<string> colNames = new List<string>();
	    Dictionary<string, bool> colAsArray = new Dictionary<string, bool>();
	    Dictionary<string, ColumnTypeInferrer> propAnalyzers = new Dictionary<string, ColumnTypeInferrer>();
	    Dictionary<string, int> arraysMaxRank = new Dictionary<string, int>();
	    Dictionary<string, List<string>> arraysPropNames = new Dictionary<string, List<string>>();
	    Dictionary<string, ColumnTypeInferrer> arraysPropAnalyzers = new Dictionary<string, ColumnTypeInferrer>();
	    ColumnTypeInferrer ca = null;
	    // First pass, over every row before any column exists: each key's kind (array or not) is
	    // fixed by its first appearance, and values of the other kind are ignored in this pass and
	    // when rows are filled. Array keys track their longest length and their element property
	    // names, and every value feeds a type inferrer.
	    foreach (Dictionary<string, object> jsonRow in listOfRows) {
	        bool IsColumnOfArrayType = false;
	        foreach (KeyValuePair<string, object> pair in jsonRow) {
	            IsColumnOfArrayType = pair.Value is object[];
	            if ((colAsArray.ContainsKey(pair.Key) == false)) {
	                colAsArray[pair.Key] = IsColumnOfArrayType;
	                colNames.Add(pair.Key);
	                if (IsColumnOfArrayType) {
	                    arraysMaxRank[pair.Key] = 0;
	                    arraysPropNames[pair.Key] = new List<string>();
	                }
	                else {
	                    propAnalyzers[pair.Key] = new ColumnTypeInferrer();
	                }
	            }
	            if ((colAsArray[pair.Key] == IsColumnOfArrayType)) {
	                if (IsColumnOfArrayType) {
	                    object[] arr = ((object[])(pair.Value));
	                    if ((arr.Length > arraysMaxRank[pair.Key])) {
	                        arraysMaxRank[pair.Key] = arr.Length;
	                    }
	                    foreach (object prime in arr) {
	                        Dictionary<string, object> node = (prime as Dictionary<string, object>);
	                        if ((node != null)) {
	                            foreach (KeyValuePair<string, object> subPair in node) {
	                                if ((arraysPropNames[pair.Key].Contains(subPair.Key) == false)) {
	                                    arraysPropNames[pair.Key].Add(subPair.Key);
	                                }
	                                // Element properties get their own inferrer, keyed by the
	                                // array key, a resource separator and the property name.
	                                // Scalar elements share the inferrer keyed by the array key
	                                // alone.
	                                string fullPropPath = (pair.Key + (StringResources.GetString(-2121956934) + subPair.Key));
	                                if ((arraysPropAnalyzers.TryGetValue(fullPropPath, out ca) == false)) {
	                                    arraysPropAnalyzers[fullPropPath] = ca = new ColumnTypeInferrer();
	                                }
	                                ca.AddObservedValue(subPair.Value);
	                            }
	                        }
	                        else {
	                            if ((arraysPropAnalyzers.TryGetValue(pair.Key, out ca) == false)) {
	                                arraysPropAnalyzers[pair.Key] = ca = new ColumnTypeInferrer();
	                            }
	                            ca.AddObservedValue(prime);
	                        }
	                    }
	                }
	                else {
	                    propAnalyzers[pair.Key].AddObservedValue(pair.Value);
	                }
	            }
	        }
	    }
	    Dictionary<string, Type> colinfo = new Dictionary<string, Type>();
	    Type dataColsType = null;
	    int rank = 0;
	    // Columns are created in the order keys were first seen. An array of objects becomes one
	    // column per property and index. Example: items holding up to 2 objects with sku and qty
	    // gives sku 0, sku 1, qty 0, qty 1, named through a resource format.
	    foreach (string colName in colNames) {
	        if (colAsArray[colName]) {
	            rank = arraysMaxRank[colName];
	            foreach (string subPropName in arraysPropNames[colName]) {
	                dataColsType = arraysPropAnalyzers[(colName 
	                            + (StringResources.GetString(-2121956934) + subPropName))].InferColumnType();
	                for (int i = 0; (i < rank); i++) {
	                    string columnName = string.Format(StringResources.GetString(-2121957031), colName, subPropName, i);
	                    if ((dt.Columns.Contains(columnName) == false)) {
	                        System.Data.DataColumn column = new System.Data.DataColumn(columnName, dataColsType);
	                        column.AllowDBNull = true;
	                        dt.Columns.Add(column);
	                        colinfo[columnName] = dataColsType;
	                    }
	                }
	            }
	            // Scalar array elements get one column per index, named through a second resource
	            // format that takes the key and the index.
	            ColumnTypeInferrer arrPropAnalyzer = null;
	            if (arraysPropAnalyzers.TryGetValue(colName, out arrPropAnalyzer)) {
	                dataColsType = arrPropAnalyzer.InferColumnType();
	                for (int i = 0; (i < rank); i++) {
	                    string columnName = string.Format(StringResources.GetString(-2121957294), colName, i);
	                    if ((dt.Columns.Contains(columnName) == false)) {
	                        System.Data.DataColumn column = new System.Data.DataColumn(columnName, dataColsType);
	                        column.AllowDBNull = true;
	                        dt.Columns.Add(column);
	                        colinfo[columnName] = dataColsType;
	                    }
	                }
	            }
	        }
	        else {
	            dataColsType = propAnalyzers[colName].InferColumnType();
	            System.Data.DataColumn column = new System.Data.DataColumn(colName, dataColsType);
	            column.AllowDBNull = true;
	            dt.Columns.Add(column);
	            colinfo[colName] = dataColsType;
	        }
	    }
	    // Second pass: every value is converted to its column's inferred type. Values that cannot
	    // be converted become DBNull instead of throwing.
	    foreach (Dictionary<string, object> jsonRow in listOfRows) {
	        DataRow row = dt.NewRow();
	        foreach (KeyValuePair<string, object> pair in jsonRow) {
	            bool isArray = pair.Value is object[];
	            if ((colAsArray[pair.Key] == isArray)) {
	                if (isArray) {
	                    object[] arrayElements = ((object[])(pair.Value));
	                    for (int j = 0; (j < arrayElements.Length); j++) {
	                        Dictionary<string, object> dict = arrayElements[j] as Dictionary<string, object>;
	                        if ((dict != null)) {
	                            foreach (KeyValuePair<string, object> kp in dict) {
	                                string columnName = string.Format(StringResources.GetString(-2121957031), pair.Key, kp.Key, j);
	                                row[columnName] = ColumnTypeInferrer.ConvertValue(kp.Value, colinfo[columnName]);
	                            }
	                        }
	                        else {
	                            string columnName = string.Format(StringResources.GetString(-2121957294), pair.Key, j);
	                            row[columnName] = ColumnTypeInferrer.ConvertValue(arrayElements[j], colinfo[columnName]);
	                        }
	                    }
	                }
	                else {
	                    row[pair.Key] = ColumnTypeInferrer.ConvertValue(pair.Value, colinfo[pair.Key]);
	                }
	            }
	        }
	        dt.Rows.Add(row);
	    }
	    return dt;
	}
	
	/// <summary>
	/// StreamReader.ReadLine treats CR, LF and CRLF as line ends, and a trailing newline adds no
	/// empty final line.
	/// </summary>
	internal static string[] SplitLines(string text) {
	    List<string> res = new List<string>();
	    using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(text))) {
	        using (StreamReader sr = new StreamReader(ms)) {
	            string line;
	            while (((line = sr.ReadLine()) != null)) {
	                res.Add(line);
	            }
	        }
	    }
	    return res.ToArray();
	}
	
	/// <summary>
	/// Returns the first table that DataSet.ReadXml produces, or null when the file yields no
	/// tables.
	/// </summary>
	internal static System.Data.DataTable ReadXmlFileTable(string filename) {
	    DataSet ds = ReadXmlFileSet(filename);
	    if ((ds.Tables.Count <= 0)) {
	        return null;
	    }
	    return ds.Tables[0];
	}
	
	internal static System.Data.DataSet ReadXmlFileSet(string filename) {
	    DataSet ds = new DataSet();
	    ds.ReadXml(filename);
	    return ds;
	}
	
	internal static System.Data.DataTable XmlToDataTable(string xml) {
	    DataSet ds = XmlToDataSet(xml);
	    if ((ds.Tables.Count <= 0)) {
	        return null;
	    }
	    return ds.Tables[0];
	}
	
	/// <summary>
	/// Leading whitespace and a byte order mark are removed first. If the text does not start with
	/// a resource marker and decodes as Base64 text, the decoded form is parsed instead. The result
	/// is read from a UTF-8 memory stream.
	/// </summary>
	internal static System.Data.DataSet XmlToDataSet(string xml) {
	    string xmlStr = (xml == null ? string.Empty : xml.TrimStart(System.Array.Empty<char>()).TrimStart(new char[] {
	                    '\uFEFF'}).TrimStart(System.Array.Empty<char>()));
	    string raw;
	    if ((xmlStr.StartsWith(StringResources.GetString(-2121957308)) == false) 
	                && TryBase64Decode(xmlStr, out raw)) {
	        xmlStr = raw;
	    }
	    using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(xmlStr))) {
	        DataSet ds = new DataSet();
	        ds.ReadXml(ms);
	        return ds;
	    }
	}
	
	/// <summary>
	/// Formats a value for display. With no format, Convert.ToString is applied with the culture.
	/// With a format, null, DBNull and values whose string form is empty give an empty string.
	/// </summary>
	internal static string FormatValue(object inputValue, string dataFormat, CultureInfo culture) {
	    if (string.IsNullOrEmpty(dataFormat)) {
	        return Convert.ToString(inputValue, culture);
	    }
	    if (IsNullOrDBNull(inputValue)) {
	        return string.Empty;
	    }
	    if (inputValue.ToString().Length == 0) {
	        return string.Empty;
	    }
	    string f = dataFormat;
	    // A format that lacks a resource marker is wrapped between two resource strings. The
	    // result is used as a composite format whose only argument is the value.
	    if ((dataFormat.IndexOf(StringResources.GetString(-2121957300)) < 0)) {
	        f = (StringResources.GetString(-2121957261) + (dataFormat + StringResources.GetString(-2121957255)));
	    }
	    string res = string.Format(culture, f, new object[] {
	                inputValue});
	    return res;
	}
	
	private static bool IsNullOrDBNull(object o) {
	    return ((o == null) 
	                || Convert.IsDBNull(o));
	}
	
	/// <summary>
	/// The table is serialized to bytes by DataTableSerializer and returned as Base64.
	/// FromBinaryTable reads such bytes back.
	/// </summary>
	internal static string ToBase64Binary(System.Data.DataTable table) {
	    return Convert.ToBase64String(DataTableSerializer.SerializeTable(table, true));
	}
	
	internal static System.Data.DataTable FromBinaryTable(byte[] data) {
	    return DataTableSerializer.DeserializeTable(data, true);
	}
	
	/// <summary>
	/// Collects the runtime types seen for one JSON column and picks a DataTable column type from
	/// them. Values must all be added before InferColumnType is called.
	/// </summary>
	private sealed class ColumnTypeInferrer
	{
	    private readonly HashSet<Type> observedTypes = new HashSet<Type>();
	    /// <summary>
	    /// Starts true and turns false the first time a string value fails round-trip date parsing.
	    /// It only matters when string is the sole type observed.
	    /// </summary>
	    private bool allStringsAreDates = true;
	
	    internal void AddObservedValue(object value) {
	        // Nulls are ignored, so a column that holds only nulls has no observed types and falls
	        // back to string.
	        if ((value == null)) {
	            return;
	        }
	        Type type = value.GetType();
	        observedTypes.Add(type);
	        if ((type == typeof(string))) {
	            DateTime date;
	            if ((StringParsingExtensions.TryParseRoundTripDate((string)value, out date) == false)) {
	                allStringsAreDates = false;
	            }
	        }
	    }
	
	    /// <summary>
	    /// One observed type: strings become DateTime only if every string parsed as a date,
	    /// primitives, decimal and DateTime keep their type, and anything else (such as nested
	    /// objects) becomes object. Mixed types: all numeric gives decimal, otherwise string.
	    /// Example: int and double give decimal, while int and bool give string.
	    /// </summary>
	    internal Type InferColumnType() {
	        if ((observedTypes.Count == 0)) {
	            return typeof(string);
	        }
	        if ((observedTypes.Count == 1)) {
	            Type type = observedTypes.First();
	            if ((type == typeof(string))) {
	                if ((allStringsAreDates == false)) {
	                    return typeof(string);
	                }
	                return typeof(DateTime);
	            }
	            if ((type.IsPrimitive || (type == typeof(decimal)) || (type == typeof(DateTime)))) {
	                return type;
	            }
	            return typeof(object);
	        }
	        if (observedTypes.All(IsNumericType)) {
	            return typeof(decimal);
	        }
	        return typeof(string);
	    }
	
	    /// <summary>
	    /// Only int, long, decimal, double and float count here. Other integer types mixed with
	    /// these make the column string.
	    /// </summary>
	    private static bool IsNumericType(Type type) {
	        return ((type == typeof(int)) || (type == typeof(long)) || (type == typeof(decimal)) || (type == typeof(double)) || (type == typeof(float)));
	    }
	
	    /// <summary>
	    /// Converts a JSON value to its column's type, returning DBNull for null or for any failed
	    /// conversion. Example: a long 5 in a decimal column becomes 5m, while a double 1e30
	    /// overflows decimal, the catch runs, and the cell becomes DBNull.
	    /// </summary>
	    internal static object ConvertValue(object value, Type type) {
	        if ((value == null)) {
	            return System.DBNull.Value;
	        }
	        if ((type == typeof(object))) {
	            return value;
	        }
	        if ((value.GetType() == type)) {
	            return value;
	        }
	        try {
	            // Only strings can become DateTime here. A string that does not parse as a
	            // round-trip date, or a non-string value, becomes DBNull.
	            if ((type == typeof(DateTime))) {
	                DateTime date;
	                if ((value is string) && StringParsingExtensions.TryParseRoundTripDate((string)value, out date)) {
	                    return date;
	                }
	                return System.DBNull.Value;
	            }
	            if ((type == typeof(string))) {
	                return Convert.ToString(value, CultureInfo.InvariantCulture);
	            }
	            // The invariant culture makes numeric conversion independent of the current thread
	            // culture.
	            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	        }
	        catch {
	            return System.DBNull.Value;
	        }
	    }
	}
}
