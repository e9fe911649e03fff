/*
 * Turns a label template and a print job into printer command bytes, one batch per label or per
 * group of labels across a row. Three entry points each build a DataTable that gives every copy
 * its own values: plain copies, stepped counters or incremented masks. ExpandOverflowSplit then
 * adds rows for text that spans several pages, and the label goes to PrintDataLabels, which writes
 * the full layout for each row, or to PrintStaticLabels, which defines a stored form once and
 * sends only field values per row. Both printers repeat rows by a replicate field or
 * job.Replicates and fold runs of identical rows into copy counts. They then write each batch into
 * job.RawData, flush it and raise NotifyLabelPrinted, which can cancel the job by exception. The
 * second half breaks an OverflowSplit text item into pages that fit its height, rebuilding plain,
 * HTML-style or tagged text for each page from word runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using Neodynamic.SDK.Printing;

/// <summary>
/// All members are static and the class keeps no fields; state passes between calls only through
/// the PrintJob (its RawData buffer and ExpressionEngine) and the ThermalLabel objects handed in.
/// </summary>
internal sealed class LabelPrinter
{
    /// <summary>
    /// Chooses how BuildText turns word runs back into item text: Html and Markup keep styling in
    /// tags, Plain joins the words with spaces and newlines.
    /// </summary>
    private enum WrapMode
    {
        Plain,
        Html,
        Markup
    }

    /// <summary>
    /// Writes two fixed ASCII strings after a direct-language label trailer, but only for
    /// ProgrammingLanguage.Fingerprint and only when the job's Fingerprint settings leave
    /// DisableRun false; for any other language it adds nothing, so every direct-language branch
    /// can call it unconditionally.
    /// </summary>
    internal static void AppendJobFooter(PrintJob job, ProgrammingLanguage language)
    {
        if ((language == ProgrammingLanguage.Fingerprint) && !job.FingerprintSettings.DisableRun)
        {
            job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1461140031)));
            job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1460783617)));
        }
    }

    /// <summary>
    /// Returns a clone whose DataSource has one row per job copy, so the data-driven printers emit
    /// job.Copies labels that all carry the current text and barcode values. Every TextItem and
    /// BarcodeItem is rebound to a new string column named by a fixed prefix plus its item index,
    /// which keeps the names distinct within the label; other items keep their binding. With
    /// job.Copies at zero or below the table has its columns but no rows.
    /// </summary>
    internal static ThermalLabel BuildCopiesTable(ThermalLabel source, PrintJob job)
    {
        Item item = null;
        ThermalLabel label = source.Clone();
        item = null;
        List<string> fields = new List<string>();
        for (int i = 0; i < label.Items.Count; i++)
        {
            item = label.Items[i];
            if ((item is TextItem) || (item is BarcodeItem))
            {
                // Any existing DataField is overwritten, so a binding the item had on the source
                // label is replaced by its own copy column.
                item.DataField = ResourceStrings2.GetString(1461139973) + i.ToString();
                fields.Add(item.DataField);
            }
        }
        DataTable table = new DataTable();
        for (int i = 0; i < fields.Count; i++)
        {
            table.Columns.Add(fields[i], typeof(string));
        }
        // Every row repeats the same values; the row folding in PrintDataLabels and
        // PrintStaticLabels may later merge these identical rows into fewer rows with copy counts.
        for (int copy = 0; copy < job.Copies; copy++)
        {
            DataRow row = table.NewRow();
            for (int i = 0; i < label.Items.Count; i++)
            {
                item = label.Items[i];
                if (item is TextItem)
                {
                    row[item.DataField] = ((TextItem)item).Text;
                }
                else if (item is BarcodeItem)
                {
                    row[item.DataField] = ((BarcodeItem)item).Code;
                }
            }
            table.Rows.Add(row);
        }
        // The clone's DataSource is replaced by the copies table, so any data source the label had
        // before no longer feeds this print.
        label.DataSource = table;
        return label;
    }

    /// <summary>
    /// Prints job.Copies identical labels through the data path. The order matters: the copies
    /// table must exist before ExpandOverflowSplit, because that method multiplies each data row by
    /// the number of pages its split text needs. Direct languages, or callers that do not want a
    /// stored format, go to PrintDataLabels; the rest go to PrintStaticLabels, which itself hands
    /// labels with repeaters back to PrintDataLabels.
    /// </summary>
    internal static void PrintReplicatedLabel(ThermalLabel source, PrintJob job, ProgrammingLanguage language, bool useStoredFormat)
    {
        ThermalLabel label = BuildCopiesTable(source, job);
        if (LabelItemHelper.HasOverflowSplitText(ref label))
        {
            label = ExpandOverflowSplit(label, job);
        }
        if (PrintingHelpers.IsDirectLanguage(language) || !useStoredFormat)
        {
            PrintDataLabels(label, job, language);
            return;
        }
        PrintStaticLabels(label, job, language);
    }

    /// <summary>
    /// Builds one data row per copy in which each item with a non-zero CounterStep shows its
    /// counter advanced by CounterStep times the copy index. LabelItemHelper.GetCounterValues
    /// returns two dictionaries keyed by item index: the first holds the number text parsed as the
    /// starting value, the second the full text in which that number is replaced. Items without a
    /// step are not given a column and keep their own content and binding.
    /// </summary>
    internal static ThermalLabel BuildCounterTable(ThermalLabel source, PrintJob job)
    {
        Item item = null;
        ThermalLabel label = source.Clone();
        // Both dictionaries are read below by item index i, for each text or barcode item whose
        // CounterStep is not zero.
        Dictionary<int, string>[] counterData = LabelItemHelper.GetCounterValues(ref label);
        Dictionary<int, string> counterValues = counterData[0];
        Dictionary<int, string> templates = counterData[1];
        item = null;
        StringBuilder sb = new StringBuilder();
        long counter = 0;
        long wrapOffset = 0;
        string counterText = null;
        List<string> fields = new List<string>();
        // The first pass gives each counting item its own column; the second pass fills the rows,
        // so the names assigned here are what row[item.DataField] looks up below.
        for (int i = 0; i < label.Items.Count; i++)
        {
            item = label.Items[i];
            if (item is TextItem)
            {
                if (((TextItem)item).CounterStep != 0)
                {
                    item.DataField = ResourceStrings2.GetString(1461139973) + i.ToString();
                    fields.Add(item.DataField);
                }
            }
            else if ((item is BarcodeItem) && (((BarcodeItem)item).CounterStep != 0))
            {
                item.DataField = ResourceStrings2.GetString(1461139973) + i.ToString();
                fields.Add(item.DataField);
            }
        }
        DataTable table = new DataTable();
        for (int i = 0; i < fields.Count; i++)
        {
            table.Columns.Add(fields[i], typeof(string));
        }
        for (int copy = 0; copy < job.Copies; copy++)
        {
            DataRow row = table.NewRow();
            for (int i = 0; i < label.Items.Count; i++)
            {
                item = label.Items[i];
                if (item is TextItem)
                {
                    if (((TextItem)item).CounterStep != 0)
                    {
                        // An empty counter value means there is nothing to count, so the item's
                        // text is written unchanged on every copy.
                        if (string.IsNullOrEmpty(counterValues[i]))
                        {
                            row[item.DataField] = ((TextItem)item).Text;
                        }
                        else
                        {
                            // Each copy restarts from the original digits and adds CounterStep
                            // times the copy index, so no copy depends on the previous row: with
                            // digits 0042 and a step of 5, copy 0 gives 42 and copy 3 gives 42 +
                            // 15 = 57.
                            counter = long.Parse(counterValues[i], CultureInfo.InvariantCulture);
                            if (copy > 0)
                            {
                                counter += ((TextItem)item).CounterStep * copy;
                                // When a negative step takes the counter below zero, it wraps by
                                // the wrap offset. The offset is the resource string left-padded
                                // with '9' to the width of the original digits, plus one. It is
                                // applied as a remainder, so a result more than one offset below
                                // zero wraps as well.
                                if (counter < 0)
                                {
                                    wrapOffset = long.Parse(ResourceStrings2.GetString(1460767053).PadLeft(counterValues[i].Length, '9')) + 1;
                                    counter = (counter % wrapOffset + wrapOffset) % wrapOffset;
                                }
                            }
                            // Leading zeros pad the new value back to the width of the original
                            // digits, so 57 from 0042 becomes 0057; without them it stays 57 and
                            // the text gets shorter. A value wider than the original digits is
                            // never cut.
                            if (((TextItem)item).CounterUseLeadingZeros)
                            {
                                counterText = counter.ToString().PadLeft(counterValues[i].Length, '0');
                            }
                            else
                            {
                                counterText = counter.ToString();
                            }
                            // The last occurrence of the original digits in the template is
                            // replaced by inserting the new text in front of it and then removing
                            // the old digits behind it. With template LOT0042 and digits 0042,
                            // position is 3, the insert gives LOT00570042, and removing four
                            // characters from index 7 leaves LOT0057.
                            sb.Length = 0;
                            sb.Append(templates[i]);
                            int position = templates[i].LastIndexOf(counterValues[i]);
                            sb.Insert(position, counterText);
                            sb.Remove(position + counterText.Length, counterValues[i].Length);
                            row[item.DataField] = sb.ToString();
                            sb.Length = 0;
                        }
                    }
                }
                else if ((item is BarcodeItem) && (((BarcodeItem)item).CounterStep != 0))
                {
                    // Barcode items count exactly like text items, applied to the Code; an empty
                    // counter value copies the code unchanged into every row.
                    if (string.IsNullOrEmpty(counterValues[i]))
                    {
                        row[item.DataField] = ((BarcodeItem)item).Code;
                    }
                    else
                    {
                        counter = long.Parse(counterValues[i], CultureInfo.InvariantCulture);
                        if (copy > 0)
                        {
                            // A negative result wraps by the same offset rule as for text items
                            // above.
                            counter += ((BarcodeItem)item).CounterStep * copy;
                            if (counter < 0)
                            {
                                wrapOffset = long.Parse(ResourceStrings2.GetString(1460767053).PadLeft(counterValues[i].Length, '9')) + 1;
                                counter = (counter % wrapOffset + wrapOffset) % wrapOffset;
                            }
                        }
                        if (((BarcodeItem)item).CounterUseLeadingZeros)
                        {
                            counterText = counter.ToString().PadLeft(counterValues[i].Length, '0');
                        }
                        else
                        {
                            counterText = counter.ToString();
                        }
                        sb.Length = 0;
                        sb.Append(templates[i]);
                        // LastIndexOf finds the rightmost occurrence, so the same digits appearing
                        // earlier in the code are left untouched.
                        int position = templates[i].LastIndexOf(counterValues[i]);
                        sb.Insert(position, counterText);
                        sb.Remove(position + counterText.Length, counterValues[i].Length);
                        row[item.DataField] = sb.ToString();
                        sb.Length = 0;
                    }
                }
            }
            table.Rows.Add(row);
        }
        label.DataSource = table;
        return label;
    }

    /// <summary>
    /// Counterpart of PrintReplicatedLabel for stepped counters: the counter table is built first,
    /// then overflow-split expansion runs, then the same choice between PrintDataLabels and
    /// PrintStaticLabels is made.
    /// </summary>
    internal static void PrintCounterLabel(ThermalLabel source, PrintJob job, ProgrammingLanguage language, bool useStoredFormat)
    {
        ThermalLabel label = BuildCounterTable(source, job);
        if (LabelItemHelper.HasOverflowSplitText(ref label))
        {
            label = ExpandOverflowSplit(label, job);
        }
        if (PrintingHelpers.IsDirectLanguage(language) || !useStoredFormat)
        {
            PrintDataLabels(label, job, language);
            return;
        }
        PrintStaticLabels(label, job, language);
    }

    /// <summary>
    /// Builds one row per copy for items that have both a Mask and a MaskIncrement. Copy 0 shows
    /// the item's own text or code; from copy 1 on, the entry in maskedValues is advanced once by
    /// LabelItemHelper.IncrementMaskedValue and stored back, so copy n carries n increments applied
    /// in sequence. Items lacking either string keep their own content and binding.
    /// </summary>
    internal static ThermalLabel BuildMaskTable(ThermalLabel source, PrintJob job)
    {
        Item item = null;
        ThermalLabel label = source.Clone();
        Dictionary<int, string> maskedValues = LabelItemHelper.GetMaskedItems(ref label);
        item = null;
        List<string> fields = new List<string>();
        for (int i = 0; i < label.Items.Count; i++)
        {
            item = label.Items[i];
            if (item is TextItem)
            {
                if ((!string.IsNullOrEmpty(((TextItem)item).Mask)) && (!string.IsNullOrEmpty(((TextItem)item).MaskIncrement)))
                {
                    item.DataField = ResourceStrings2.GetString(1461139973) + i.ToString();
                    fields.Add(item.DataField);
                }
            }
            else if ((item is BarcodeItem) && (!string.IsNullOrEmpty(((BarcodeItem)item).Mask)) && (!string.IsNullOrEmpty(((BarcodeItem)item).MaskIncrement)))
            {
                item.DataField = ResourceStrings2.GetString(1461139973) + i.ToString();
                fields.Add(item.DataField);
            }
        }
        DataTable table = new DataTable();
        for (int i = 0; i < fields.Count; i++)
        {
            table.Columns.Add(fields[i], typeof(string));
        }
        for (int copy = 0; copy < job.Copies; copy++)
        {
            DataRow row = table.NewRow();
            for (int i = 0; i < label.Items.Count; i++)
            {
                item = label.Items[i];
                if (item is TextItem)
                {
                    if ((!string.IsNullOrEmpty(((TextItem)item).Mask)) && (!string.IsNullOrEmpty(((TextItem)item).MaskIncrement)))
                    {
                        // maskedValues is updated in place, so each copy builds on the previous
                        // copy's result rather than on the starting value; the rows must therefore
                        // be produced in copy order.
                        if (copy > 0)
                        {
                            maskedValues[i] = LabelItemHelper.IncrementMaskedValue(maskedValues[i], ((TextItem)item).Mask, ((TextItem)item).MaskIncrement);
                            row[item.DataField] = maskedValues[i];
                        }
                        else
                        {
                            row[item.DataField] = ((TextItem)item).Text;
                        }
                    }
                }
                else if ((item is BarcodeItem) && (!string.IsNullOrEmpty(((BarcodeItem)item).Mask)) && (!string.IsNullOrEmpty(((BarcodeItem)item).MaskIncrement)))
                {
                    if (copy > 0)
                    {
                        maskedValues[i] = LabelItemHelper.IncrementMaskedValue(maskedValues[i], ((BarcodeItem)item).Mask, ((BarcodeItem)item).MaskIncrement);
                        row[item.DataField] = maskedValues[i];
                    }
                    else
                    {
                        row[item.DataField] = ((BarcodeItem)item).Code;
                    }
                }
            }
            table.Rows.Add(row);
        }
        label.DataSource = table;
        return label;
    }

    /// <summary>
    /// Returns the first non-null value that DataTableConverter.GetNestedValue finds for dataField,
    /// trying the row's columns in column order and skipping null and DBNull cells. A null or empty
    /// dataField, or no column yielding a value, gives null, which BuildCounterFields passes to
    /// FormatValue as is.
    /// </summary>
    private static object ResolveFieldValue(DataTable table, DataRow row, string dataField)
    {
        if (string.IsNullOrEmpty(dataField))
        {
            return null;
        }
        foreach (DataColumn column in table.Columns)
        {
            object cell = row[column];
            if ((cell == null) || (cell == DBNull.Value))
            {
                continue;
            }
            object value = DataTableConverter.GetNestedValue(dataField, column, cell);
            if (value == null)
            {
                continue;
            }
            return value;
        }
        return null;
    }

    /// <summary>
    /// Tests whether a text or barcode item lies wholly inside a repeater's rectangle; any other
    /// item type gives false. The item's top-left corner must not be above or to the left of the
    /// repeater's. At 0 or 180 degrees the item's width and height are compared with the repeater's
    /// width and height; at 90 or 270 both are swapped, so item height is measured against repeater
    /// height along X and item width against repeater width along Y. Any other angle gives false.
    /// </summary>
    private static bool IsInsideRepeater(Item item, RepeaterItem repeater)
    {
        double width;
        double height;
        if (item is TextItem)
        {
            TextItem textItem = (TextItem)item;
            width = textItem.Width;
            height = textItem.Height;
        }
        else if (item is BarcodeItem)
        {
            BarcodeItem barcodeItem = (BarcodeItem)item;
            width = barcodeItem.Width;
            height = barcodeItem.Height;
        }
        else
        {
            return false;
        }
        if ((item.X >= repeater.X) && (item.Y >= repeater.Y))
        {
            // Example at 0 degrees: a repeater at (0,0) sized 10 by 20 contains an item at (2,3)
            // sized 4 by 5, because 2 + 4 = 6 is at most 10 and 3 + 5 = 8 is at most 20. If this
            // test fails at 0 or 180 degrees, the next branch does not match and the result is
            // false.
            if (((repeater.RotationAngle == 0) || (repeater.RotationAngle == 180)) && ((item.X + width <= repeater.X + repeater.Width) && (item.Y + height <= repeater.Y + repeater.Height)))
            {
                return true;
            }
            else if ((repeater.RotationAngle == 90) || (repeater.RotationAngle == 270))
            {
                return ((item.X + height <= repeater.X + repeater.Height) && (item.Y + width <= repeater.Y + repeater.Width));
            }
            else
            {
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Reports whether the item sits inside any repeater that has a non-blank DataField; repeaters
    /// without a DataField are ignored. BuildCounterFields uses this to give items inside
    /// data-bound repeaters no counter or mask column.
    /// </summary>
    private static bool OverlapsDataRepeater(Item item, ThermalLabel label)
    {
        RepeaterItem repeater = null;
        foreach (Item labelItem in label.Items)
        {
            RepeaterItem candidate = labelItem as RepeaterItem;
            if (candidate == null)
            {
                continue;
            }
            repeater = candidate;
            if (string.IsNullOrWhiteSpace(repeater.DataField))
            {
                continue;
            }
            if (IsInsideRepeater(item, repeater))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Converts a field value to an int without throwing. Null and DBNull fail, an int passes
    /// through, and strings are trimmed and parsed as invariant-culture integers. Other integral
    /// types convert, with overflow counting as failure. Decimal, double and float are truncated
    /// toward zero, so 3.9 gives 3 and -3.9 gives -3. On failure, result is left at 0.
    /// </summary>
    internal static bool TryConvertToInt(object value, out int result)
    {
        result = 0;
        if ((value == null) || (value == DBNull.Value))
        {
            return false;
        }
        int intValue;
        if (value is int)
        {
            intValue = (int)value;
        }
        else
        {
            string text = value as string;
            if (text != null)
            {
                return int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
            }
            if (value is short || value is long || value is byte || value is sbyte || value is uint || value is ulong || value is ushort)
            {
                try
                {
                    result = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else if (value is decimal || value is double || value is float)
            {
                try
                {
                    result = (int)Math.Truncate(Convert.ToDouble(value, CultureInfo.InvariantCulture));
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                // Any other type, for example bool, is left to Convert.ToInt32; a type it cannot
                // convert ends in the catch and returns false.
                try
                {
                    result = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }
        result = intValue;
        return true;
    }

    /// <summary>
    /// Builds a table that supplies counter and mask values for each row while keeping an existing
    /// data source. With a DataSource the rows are its rows, and each counting item starts from the
    /// value of its bound field in the first row. Without one, job.Copies empty rows are made, or
    /// one row when Copies is zero or below. Each counting or masked item outside a data-bound
    /// repeater gets a new column and is rebound to it, so its printed value comes from that column
    /// instead of its original field.
    /// </summary>
    internal static ThermalLabel BuildCounterFields(ThermalLabel source, PrintJob job)
    {
        DataTable table;
        ThermalLabel label = source.Clone();
        string columnName;
        int rowCount;
        bool hasDataSource = label.DataSource != null;
        if (hasDataSource)
        {
            // A null conversion result is replaced by an empty table, which has no rows and so
            // takes the early return below.
            table = (DataTableConverter.ToDataTableByName(label.DataSource, label.DataMember) ?? new DataTable());
            rowCount = table.Rows.Count;
        }
        else
        {
            table = new DataTable();
            // Without a data source the rows start with no fields; the counter and mask columns
            // added below become their only values.
            rowCount = job.Copies > 0 ? job.Copies : 1;
            for (int i = 0; i < rowCount; i++)
            {
                table.Rows.Add(table.NewRow());
            }
        }
        // With no rows there is nothing to count; the table is still set as the DataSource, so the
        // caller gets a label bound to it either way.
        if (rowCount == 0)
        {
            label.DataSource = table;
            return label;
        }
        Item item;
        for (int itemIndex = 0; itemIndex < label.Items.Count; itemIndex++)
        {
            item = label.Items[itemIndex];
            int counterStep = 0;
            bool useLeadingZeros = false;
            string mask = null;
            string maskIncrement = null;
            string templateText = null;
            TextItem textItem = item as TextItem;
            if (textItem != null)
            {
                counterStep = textItem.CounterStep;
                useLeadingZeros = textItem.CounterUseLeadingZeros;
                mask = textItem.Mask;
                maskIncrement = textItem.MaskIncrement;
                templateText = textItem.Text;
            }
            else
            {
                BarcodeItem barcodeItem = item as BarcodeItem;
                if (barcodeItem == null)
                {
                    continue;
                }
                counterStep = barcodeItem.CounterStep;
                useLeadingZeros = barcodeItem.CounterUseLeadingZeros;
                mask = barcodeItem.Mask;
                maskIncrement = barcodeItem.MaskIncrement;
                templateText = barcodeItem.Code;
            }
            bool hasCounter = counterStep != 0;
            bool hasMask = !string.IsNullOrEmpty(mask) && !string.IsNullOrEmpty(maskIncrement);
            // An item that has both a counter and a mask is given the counter; the mask is used
            // only when CounterStep is zero.
            if (!hasCounter && !hasMask)
            {
                continue;
            }
            if (OverlapsDataRepeater(item, label))
            {
                continue;
            }
            string dataField = item.DataField;
            string valueText = templateText ?? string.Empty;
            // The starting value is the item's own text or code unless a data source exists, the
            // item is bound, and the first data row yields a non-empty formatted value for its
            // field. Later rows are not read, so every row counts from the first row's value.
            if (hasDataSource && !string.IsNullOrEmpty(dataField))
            {
                string formatted = DataTableConverter.FormatValue(ResolveFieldValue(table, table.Rows[0], dataField), item.DataFieldFormatString, label.DataSourceCultureInfo);
                if (!string.IsNullOrEmpty(formatted))
                {
                    valueText = formatted;
                }
            }
            // The column name starts as a fixed prefix plus the item index and has a fixed suffix
            // appended until no existing column uses it, since the source table may already
            // contain that name.
            columnName = ResourceStrings2.GetString(1461139973) + itemIndex.ToString();
            while (table.Columns.Contains(columnName))
            {
                columnName += ResourceStrings2.GetString(1460786749);
            }
            table.Columns.Add(columnName, typeof(string));
            if (hasCounter)
            {
                string digits = LabelItemHelper.ExtractTrailingDigits(valueText);
                for (int i = 0; i < rowCount; i++)
                {
                    string cellText;
                    // When no trailing digits are found, the text is copied unchanged into every
                    // row.
                    if (string.IsNullOrEmpty(digits))
                    {
                        cellText = valueText;
                    }
                    else
                    {
                        // Row i adds CounterStep times i to the starting digits, with both cast to
                        // long before multiplying. With digits 0099, a step of 1 and leading
                        // zeros, row 0 shows 0099 and row 2 shows 0101; without leading zeros, row
                        // 2 shows 101.
                        long counter = long.Parse(digits, CultureInfo.InvariantCulture);
                        if (i > 0)
                        {
                            counter += (long)counterStep * (long)i;
                            if (counter < 0)
                            {
                                // A negative sum wraps by the same offset rule used in
                                // BuildCounterTable, here parsed with the invariant culture.
                                long wrapOffset = long.Parse(ResourceStrings2.GetString(1460767053).PadLeft(digits.Length, '9'), CultureInfo.InvariantCulture) + 1;
                                counter = (counter % wrapOffset + wrapOffset) % wrapOffset;
                            }
                        }
                        string counterText = useLeadingZeros ? counter.ToString(CultureInfo.InvariantCulture).PadLeft(digits.Length, '0') : counter.ToString(CultureInfo.InvariantCulture);
                        StringBuilder sb = new StringBuilder(valueText);
                        // An ordinal LastIndexOf replaces the rightmost occurrence of the digits:
                        // if ABC007 yields the digits 007, a step of 2 with leading zeros turns
                        // row 1 into ABC009.
                        int position = valueText.LastIndexOf(digits, StringComparison.Ordinal);
                        sb.Insert(position, counterText);
                        sb.Remove(position + counterText.Length, digits.Length);
                        cellText = sb.ToString();
                    }
                    table.Rows[i][columnName] = cellText;
                }
            }
            else
            {
                // Masked values advance cumulatively: row 0 holds the starting text and row i
                // holds the result of i successive IncrementMaskedValue calls.
                string maskedText = valueText;
                for (int i = 0; i < rowCount; i++)
                {
                    if (i > 0)
                    {
                        maskedText = LabelItemHelper.IncrementMaskedValue(maskedText, mask, maskIncrement);
                    }
                    table.Rows[i][columnName] = maskedText;
                }
            }
            // The item is rebound last, so during printing it reads the generated column; its
            // original DataField was used above only to pick the starting value.
            item.DataField = columnName;
        }
        label.DataSource = table;
        return label;
    }

    /// <summary>
    /// Same sequence as PrintReplicatedLabel, starting from the mask table built by BuildMaskTable.
    /// </summary>
    internal static void PrintMaskedLabel(ThermalLabel source, PrintJob job, ProgrammingLanguage language, bool useStoredFormat)
    {
        ThermalLabel label = BuildMaskTable(source, job);
        if (LabelItemHelper.HasOverflowSplitText(ref label))
        {
            label = ExpandOverflowSplit(label, job);
        }
        if (PrintingHelpers.IsDirectLanguage(language) || !useStoredFormat)
        {
            PrintDataLabels(label, job, language);
            return;
        }
        PrintStaticLabels(label, job, language);
    }

    /// <summary>
    /// Writes every label with its full layout. The DataSource is converted to a table; rows are
    /// repeated by DataFieldReplicates or job.Replicates; identical neighbouring rows or row groups
    /// are folded into copy counts. Each row then rebuilds its repeaters, binds cell values into
    /// the items and emits header, body and trailer for ZPL, EPL or a direct language. With
    /// LabelsPerRow above 1, rows share one printed row, and bytes are flushed and
    /// NotifyLabelPrinted raised once per group, where a true return throws
    /// PrintJobCanceledException. A missing DataSource or a null conversion writes nothing.
    /// </summary>
    internal static void PrintDataLabels(ThermalLabel source, PrintJob job, ProgrammingLanguage language)
    {
        if (source.DataSource == null)
        {
            return;
        }
        // Item values are written into this clone, not into source.
        ThermalLabel label = source.Clone();
        DataTable table = null;
        bool hasDataRepeaters = label.HasDataRepeaterItems();
        bool hasRepeaters = label.HasRepeaterItems();
        List<Item> itemTemplates = null;
        if (hasDataRepeaters | hasRepeaters)
        {
            // Repeaters are expanded by changing label.Items for each row, so the unexpanded items
            // are kept as clones and restored before every row.
            itemTemplates = label.Items.Select(i => i.Clone()).ToList();
            table = DataTableConverter.ToDataTable(label.DataSource, label.DataMember);
        }
        else
        {
            // Without repeaters, the table comes from ToDataTableByName, the same conversion that
            // PrintStaticLabels and ExpandOverflowSplit use.
            table = DataTableConverter.ToDataTableByName(label.DataSource, label.DataMember);
        }
        if (table == null)
        {
            return;
        }
        int labelsPerRow = label.LabelsPerRow;
        // appendShapes is decided once per call from the label's license mode; when true,
        // BuildBarcodeShapes output goes in front of each batch's print command, with argument 0
        // for ZPL, 1 for EPL and 2 for direct languages.
        bool appendShapes = SymbolShapeBuilder.VerifyKeyForMode(label.GetLicenseMode());
        StringBuilder sb = new StringBuilder();
        // replicates starts at job.Replicates or 1, but by the time labels are written it is
        // always 1, because both expansions below turn extra copies into extra rows.
        int replicates = job.Replicates > 1 ? job.Replicates : 1;
        // A replicate field repeats each data row by a count read from that row. The count is
        // looked up through GetNestedValue in every column, and each column whose value converts
        // to a positive int adds that many copies of the row. If no row yields a count, the table
        // and job.Replicates are left alone; if any row does, rows without a count are dropped and
        // job.Replicates no longer applies.
        if (!string.IsNullOrWhiteSpace(label.DataFieldReplicates))
        {
            DataTable replicatedTable = table.Clone();
            DataColumnCollection sourceColumns = table.Columns;
            DataRowCollection sourceRows = table.Rows;
            // A table with one blank-named column is bound whole to every item (see
            // singleUnnamedColumn below), so the replicate field is not looked up in it.
            if (!((sourceColumns.Count == 1) && string.IsNullOrWhiteSpace(sourceColumns[0].ColumnName)))
            {
                int sourceRowCount = sourceRows.Count;
                int sourceColumnCount = sourceColumns.Count;
                int repeatCount = 0;
                bool replicated = false;
                for (int r = 0; r < sourceRowCount; r++)
                {
                    DataRow sourceRow = sourceRows[r];
                    for (int c = 0; c < sourceColumnCount; c++)
                    {
                        DataColumn sourceColumn = sourceColumns[c];
                        object cell = sourceRow.ItemArray[c];
                        if (cell != null)
                        {
                            object repeatValue = DataTableConverter.GetNestedValue(label.DataFieldReplicates, sourceColumn, cell);
                            if (repeatValue != null && TryConvertToInt(repeatValue, out repeatCount) && repeatCount > 0)
                            {
                                for (int k = 0; k < repeatCount; k++)
                                {
                                    replicatedTable.ImportRow(table.Rows[r]);
                                }
                                replicated = true;
                            }
                        }
                    }
                }
                if (replicated)
                {
                    table = replicatedTable.Copy();
                    replicates = 1;
                }
            }
        }
        // job.Replicates is applied by repeating each row in place, so rows A, B with 3 replicates
        // become A, A, A, B, B, B; replicates is then set to 1 so the print commands do not
        // multiply the copies again.
        if (replicates > 1)
        {
            DataTable expandedTable = table.Clone();
            for (int r = 0; r < table.Rows.Count; r++)
            {
                for (int k = 0; k < replicates; k++)
                {
                    expandedTable.ImportRow(table.Rows[r]);
                }
            }
            table = expandedTable.Copy();
            replicates = 1;
        }
        // copyCounts maps a row index in the folded table to the number of times that label or
        // label group is printed. Folding runs only when there is more than one row and the
        // language's enum value is at most 2; otherwise the map stays empty and every print
        // command uses replicates, which is 1 here.
        Dictionary<int, int> copyCounts = new Dictionary<int, int>();
        if ((table.Rows.Count > 1) && ((int)language <= 2))
        {
            // Rows are collected in pendingTable in groups of labelsPerRow. A complete group is
            // kept as new rows unless it matches what was kept last, in which case the count of
            // the last kept row is raised instead. With one label per row, rows A, A, A, B fold
            // into A with count 3 and B with count 1.
            bool sameRow = false;
            DataTable uniqueTable = table.Clone();
            DataTable pendingTable = table.Clone();
            DataRow previousRow = null;
            DataRow currentRow = null;
            for (int r = 0; r < table.Rows.Count; r++)
            {
                if (previousRow == null)
                {
                    previousRow = table.Rows[r];
                }
                else
                {
                    currentRow = table.Rows[r];
                }
                pendingTable.ImportRow(table.Rows[r]);
                if ((previousRow != null) && (currentRow != null))
                {
                    // sameRow ends up comparing the last two rows read into the group; it is only
                    // set once currentRow exists, so a single-row group leaves it false.
                    sameRow = Enumerable.SequenceEqual(currentRow.ItemArray, previousRow.ItemArray);
                }
                if (pendingTable.Rows.Count == labelsPerRow)
                {
                    bool addRows = true;
                    // With several labels per row, a group is folded only if its last two rows
                    // match and its last row equals the last kept row. With two labels per row,
                    // rows A, A, A, A, B keep A, A with counts 1 and 2 and then B with count 1, so
                    // the pair prints twice.
                    if (sameRow || (labelsPerRow == 1))
                    {
                        if (uniqueTable.Rows.Count == 0)
                        {
                            addRows = true;
                        }
                        else
                        {
                            if (labelsPerRow == 1)
                            {
                                sameRow = Enumerable.SequenceEqual(previousRow.ItemArray, uniqueTable.Rows[uniqueTable.Rows.Count - 1].ItemArray);
                            }
                            else
                            {
                                sameRow = Enumerable.SequenceEqual(currentRow.ItemArray, uniqueTable.Rows[uniqueTable.Rows.Count - 1].ItemArray);
                            }
                            if (sameRow)
                            {
                                addRows = false;
                                // copyCounts keys are added as 0, 1, 2 and so on in step with
                                // uniqueTable, so Count - 1 is the last kept row; for a group that
                                // is its last row, which is where the group's copy count is
                                // stored.
                                copyCounts[copyCounts.Count - 1]++;
                            }
                            else
                            {
                                addRows = true;
                            }
                        }
                    }
                    if (addRows)
                    {
                        for (int k = 0; k < labelsPerRow; k++)
                        {
                            uniqueTable.ImportRow(pendingTable.Rows[k]);
                            copyCounts.Add(uniqueTable.Rows.Count - 1, 1);
                        }
                    }
                    // The pending group is cleared and the row trackers reset, so the next group
                    // is compared from scratch.
                    pendingTable.Rows.Clear();
                    previousRow = null;
                    currentRow = null;
                    sameRow = false;
                }
                else if (currentRow != null)
                {
                    // While a group is still filling, the row just read becomes previousRow, so
                    // the next comparison is always between neighbouring rows.
                    previousRow = currentRow;
                }
            }
            // A trailing partial group is kept as it is, each row with a count of 1; it is never
            // folded.
            if (pendingTable.Rows.Count > 0)
            {
                for (int k = 0; k < pendingTable.Rows.Count; k++)
                {
                    uniqueTable.ImportRow(pendingTable.Rows[k]);
                    copyCounts.Add(uniqueTable.Rows.Count - 1, 1);
                }
            }
            table = uniqueTable.Copy();
        }
        int slot = 0;
        DataColumnCollection dataColumns = table.Columns;
        DataRowCollection dataRows = table.Rows;
        // A table with a single blank-named column binds its cell to every item that has any
        // DataField, whatever the field name is.
        bool singleUnnamedColumn = ((dataColumns.Count == 1) && (string.IsNullOrWhiteSpace(dataColumns[0].ColumnName)));
        int rowTotal = dataRows.Count;
        int columnTotal = dataColumns.Count;
        object imageValue = string.Empty;
        for (int rowIndex = 0; rowIndex < rowTotal; rowIndex++)
        {
            // A row starts a new print batch when each row is its own label or when it takes the
            // first slot of a multi-label row; only then is a header written.
            if ((labelsPerRow == 1) || ((labelsPerRow > 1) && (slot == 0)))
            {
                // The ZPL header is built from fixed pieces, the orientation choice and the copy
                // count of the group's last row (rowIndex + labelsPerRow - 1), or replicates when
                // that key is missing, as for a short final group or when no folding ran. Then
                // come the batch cut value or a fixed string, depending on CutAfterPrinting, a
                // literal 0, a string chosen by CutAfterPrinting, and finally the label's own ZPL
                // header.
                if (language == ProgrammingLanguage.ZPL)
                {
                    sb.Append(ResourceStrings2.GetString(1461141501));
                    sb.Append(ResourceStrings2.GetString(1461141443));
                    sb.Append((job.PrintOrientation == PrintOrientation.Portrait180) ? (ResourceStrings2.GetString(1460766916)) : (ResourceStrings2.GetString(1460766892)));
                    sb.Append(ResourceStrings2.GetString(1461141449));
                    if ((copyCounts.Count > 0) && (copyCounts.ContainsKey(rowIndex + labelsPerRow - 1)))
                    {
                        sb.Append(copyCounts[rowIndex + labelsPerRow - 1].ToString());
                    }
                    else
                    {
                        sb.Append(replicates.ToString());
                    }
                    sb.Append(',');
                    sb.Append(!label.CutAfterPrinting ? (ResourceStrings2.GetString(1460767125)) : (label.BatchCut.ToString()));
                    sb.Append(',');
                    sb.Append('0');
                    sb.Append(',');
                    sb.Append(label.CutAfterPrinting ? (ResourceStrings2.GetString(1460766788)) : (ResourceStrings2.GetString(1460766892)));
                    job.RawData.AddRange(Encoding.UTF8.GetBytes(sb.ToString()));
                    sb.Length = 0;
                    job.RawData.AddRange(label.GetPrintHeaderZpl());
                }
                else if (language == ProgrammingLanguage.EPL)
                {
                    // The EPL header is a short fixed sequence with the orientation choice inside
                    // it, each part on its own line, followed by the label's EPL header bytes.
                    sb.Append('\n');
                    sb.Append('N');
                    sb.Append('\n');
                    sb.Append('Z');
                    sb.Append((job.PrintOrientation == PrintOrientation.Portrait180) ? (ResourceStrings2.GetString(1460766876)) : (ResourceStrings2.GetString(1460766996)));
                    sb.Append('\n');
                    job.RawData.AddRange(Encoding.UTF8.GetBytes(sb.ToString()));
                    sb.Length = 0;
                    job.RawData.AddRange(label.GetPrintHeaderEpl());
                }
                else if (PrintingHelpers.IsDirectLanguage(language))
                {
                    // Direct languages get the label's header, with a flag telling whether the
                    // language is DirectProtocol.
                    job.RawData.AddRange(label.GetPrintHeaderFingerprint(language == ProgrammingLanguage.DirectProtocol));
                }
            }
            DataRow row = dataRows[rowIndex];
            // Each row starts from fresh clones of the saved items, because expanding a repeater
            // changes label.Items; the loop keeps expanding while either check still finds a
            // repeater.
            if (hasDataRepeaters | hasRepeaters)
            {
                label.Items.Clear();
                itemTemplates.ForEach(template => label.Items.Add(template.Clone()));
                while (label.HasDataRepeaterItems() || label.HasRepeaterItems())
                {
                    int repeaterIndex = label.GetNextRepeaterIndex();
                    string repeaterField = label.Items[repeaterIndex].DataField;
                    // A data-bound repeater gets one entry per column in the row whose name starts
                    // with its DataField plus a fixed separator and whose value is not DBNull; an
                    // unbound repeater uses its own Count.
                    if (!string.IsNullOrWhiteSpace(repeaterField))
                    {
                        int repeaterCount = 0;
                        foreach (DataColumn column in row.Table.Columns)
                        {
                            if ((column.ColumnName.StartsWith(repeaterField + ResourceStrings2.GetString(1460786749))) && (row[column.ColumnName] != DBNull.Value))
                            {
                                repeaterCount++;
                            }
                        }
                        label.ExpandRepeaterItem(repeaterIndex, repeaterCount);
                    }
                    else
                    {
                        label.ExpandRepeaterItem(repeaterIndex, ((RepeaterItem)label.Items[repeaterIndex]).Count);
                    }
                }
            }
            // Expression items see the current row's fields and four numbers: the row total, the
            // 1-based row number, and the label's width and height. The engine is stored on the
            // job, so later rows and later calls reuse it.
            if (label.HasExpressionItems())
            {
                if (job.ExpressionEngine == null)
                {
                    job.ExpressionEngine = ExpressionBuilder.DefaultExpressionEngine;
                }
                job.ExpressionEngine.SetDataFields(dataColumns, row);
                job.ExpressionEngine.SetCustomVariable(ResourceStrings2.GetString(1460699229), rowTotal, typeof(int));
                job.ExpressionEngine.SetCustomVariable(ResourceStrings2.GetString(1460699236), rowIndex + 1, typeof(int));
                job.ExpressionEngine.SetCustomVariable(ResourceStrings2.GetString(1460703227), label.Width, typeof(double));
                job.ExpressionEngine.SetCustomVariable(ResourceStrings2.GetString(1460703163), label.Height, typeof(double));
            }
            // Every column is offered to every item, and GetNestedValue decides whether the column
            // feeds the item's DataField; if several columns yield a value for one item, the last
            // column wins because each assignment overwrites the one before.
            for (int columnIndex = 0; columnIndex < columnTotal; columnIndex++)
            {
                DataColumn column = dataColumns[columnIndex];
                // Only null cells are skipped here; DBNull values still go to GetNestedValue.
                object cellValue = row.ItemArray[columnIndex];
                if (cellValue == null)
                {
                    continue;
                }
                for (int itemIndex = 0; itemIndex < label.Items.Count; itemIndex++)
                {
                    object fieldValue = null;
                    if ((singleUnnamedColumn) && (!string.IsNullOrEmpty(label.Items[itemIndex].DataField)))
                    {
                        fieldValue = cellValue;
                    }
                    else
                    {
                        fieldValue = DataTableConverter.GetNestedValue(label.Items[itemIndex].DataField, column, cellValue);
                    }
                    if (fieldValue == null)
                    {
                        continue;
                    }
                    // Values are formatted with the item's DataFieldFormatString and the label's
                    // culture and written to the item's underscore-prefixed field, one field per
                    // item type.
                    if (label.Items[itemIndex] is TextItem)
                    {
                        ((TextItem)label.Items[itemIndex]).__text = DataTableConverter.FormatValue(fieldValue, label.Items[itemIndex].DataFieldFormatString, label.DataSourceCultureInfo);
                    }
                    else if (label.Items[itemIndex] is BarcodeItem)
                    {
                        ((BarcodeItem)label.Items[itemIndex]).__code = DataTableConverter.FormatValue(fieldValue, label.Items[itemIndex].DataFieldFormatString, label.DataSourceCultureInfo);
                    }
                    else if (label.Items[itemIndex] is LiteralItem)
                    {
                        ((LiteralItem)label.Items[itemIndex]).__confData = DataTableConverter.FormatValue(fieldValue, label.Items[itemIndex].DataFieldFormatString, label.DataSourceCultureInfo);
                    }
                    else if (label.Items[itemIndex] is ImageItem)
                    {
                        ImageItem imageItem = (ImageItem)label.Items[itemIndex];
                        // A string is tried first as an existing file path, then as Base64; any
                        // other string, and any value that is neither a string nor a byte array,
                        // resets the image to a fixed path and clears the Base64 and byte data. A
                        // matching path or Base64 string sets only that one field, while a byte
                        // array sets the bytes and clears both strings.
                        if (fieldValue is string)
                        {
                            imageValue = fieldValue;
                            if (System.IO.File.Exists(imageValue.ToString()))
                            {
                                imageItem.__imgPath = DataTableConverter.FormatValue(imageValue, label.Items[itemIndex].DataFieldFormatString, label.DataSourceCultureInfo);
                            }
                            else if (UnitConversion.IsBase64String(imageValue.ToString()))
                            {
                                imageItem.__imgBase64Str = DataTableConverter.FormatValue(imageValue, label.Items[itemIndex].DataFieldFormatString, label.DataSourceCultureInfo);
                            }
                            else
                            {
                                imageItem.__imgPath = ResourceStrings2.GetString(1461129139);
                                imageItem.__imgBase64Str = string.Empty;
                                imageItem.__imgByteArray = null;
                            }
                        }
                        else if (fieldValue is byte[])
                        {
                            imageItem.__imgByteArray = (byte[])fieldValue;
                            imageItem.__imgPath = string.Empty;
                            imageItem.__imgBase64Str = string.Empty;
                        }
                        else
                        {
                            imageItem.__imgPath = ResourceStrings2.GetString(1461129139);
                            imageItem.__imgBase64Str = string.Empty;
                            imageItem.__imgByteArray = null;
                        }
                    }
                    else if (label.Items[itemIndex] is RFIDTagItem)
                    {
                        ((RFIDTagItem)label.Items[itemIndex]).__data = DataTableConverter.FormatValue(fieldValue, label.Items[itemIndex].DataFieldFormatString, label.DataSourceCultureInfo);
                    }
                }
            }
            // With several labels per row, each row adds its body for slot number slot + 1, and
            // the group is closed when its last slot is filled or the data runs out, so a short
            // final group still prints. With three slots and seven rows the groups are rows 0 to
            // 2, 3 to 5, and 6.
            if (labelsPerRow > 1)
            {
                if (language == ProgrammingLanguage.ZPL)
                {
                    job.RawData.AddRange(label.GetPrintBodyZpl(slot + 1));
                }
                else if (language == ProgrammingLanguage.EPL)
                {
                    job.RawData.AddRange(label.GetPrintBodyEpl(slot + 1));
                }
                else if (PrintingHelpers.IsDirectLanguage(language))
                {
                    job.RawData.AddRange(label.GetPrintBodyFingerprint(slot + 1));
                }
                if ((slot == labelsPerRow - 1) || (rowIndex == rowTotal - 1))
                {
                    slot = 0;
                    if (language == ProgrammingLanguage.ZPL)
                    {
                        if (appendShapes)
                        {
                            job.RawData.AddRange(SymbolShapeBuilder.BuildBarcodeShapes(0));
                        }
                        job.RawData.AddRange(Encoding.UTF8.GetBytes(ResourceStrings2.GetString(1461141471)));
                    }
                    else if (language == ProgrammingLanguage.EPL)
                    {
                        if (appendShapes)
                        {
                            job.RawData.AddRange(SymbolShapeBuilder.BuildBarcodeShapes(1));
                        }
                        sb.Length = 0;
                        sb.Append('P');
                        // The EPL print command takes its count from the group's last row, the key
                        // under which folding stored it.
                        if ((copyCounts.Count > 0) && (copyCounts.ContainsKey(rowIndex)))
                        {
                            sb.Append(copyCounts[rowIndex].ToString());
                        }
                        else
                        {
                            sb.Append(replicates.ToString());
                        }
                        sb.Append('\n');
                        if (label.CutAfterPrinting)
                        {
                            sb.Append('C');
                            sb.Append('\n');
                        }
                        job.RawData.AddRange(Encoding.UTF8.GetBytes(sb.ToString()));
                        sb.Length = 0;
                    }
                    else if (PrintingHelpers.IsDirectLanguage(language))
                    {
                        // A direct-language batch ends with the PrintMirror strings when that flag
                        // is set, optional shapes, the print command with its copy count, the cut
                        // strings when CutAfterPrinting is set, and AppendJobFooter, each command
                        // followed by the same terminator string.
                        if (label.PrintMirror)
                        {
                            job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1461139978)));
                            job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1460783617)));
                        }
                        if (appendShapes)
                        {
                            job.RawData.AddRange(SymbolShapeBuilder.BuildBarcodeShapes(2));
                        }
                        job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1460783617)));
                        job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1461141390)));
                        if ((copyCounts.Count > 0) && (copyCounts.ContainsKey(rowIndex)))
                        {
                            job.RawData.AddRange(Encoding.ASCII.GetBytes(copyCounts[rowIndex].ToString()));
                        }
                        else
                        {
                            job.RawData.AddRange(Encoding.ASCII.GetBytes(replicates.ToString()));
                        }
                        job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1460783617)));
                        if (label.CutAfterPrinting)
                        {
                            job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1461141399)));
                            job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1460783617)));
                        }
                        AppendJobFooter(job, language);
                    }
                    // The bytes of this batch are copied out before FlushBuffer and passed to
                    // NotifyLabelPrinted with the row index and total; a true return stops the job
                    // by throwing PrintJobCanceledException with the same position.
                    byte[] buffer = job.RawData.ToArray();
                    job.FlushBuffer();
                    if (job.NotifyLabelPrinted(rowIndex, rowTotal, buffer, null))
                    {
                        throw new PrintJobCanceledException(rowIndex, rowTotal);
                    }
                }
                else
                {
                    slot++;
                }
            }
            else
            {
                // One label per row: header, body and trailer are all written for this row, which
                // is then flushed and reported like a finished group.
                if (language == ProgrammingLanguage.ZPL)
                {
                    job.RawData.AddRange(label.GetPrintBodyZpl());
                    if (appendShapes)
                    {
                        job.RawData.AddRange(SymbolShapeBuilder.BuildBarcodeShapes(0));
                    }
                    job.RawData.AddRange(Encoding.UTF8.GetBytes(ResourceStrings2.GetString(1461141471)));
                }
                else if (language == ProgrammingLanguage.EPL)
                {
                    job.RawData.AddRange(label.GetPrintBodyEpl());
                    // A newline byte (10) ends the EPL body before the optional shapes and the
                    // print command.
                    job.RawData.Add(10);
                    if (appendShapes)
                    {
                        job.RawData.AddRange(SymbolShapeBuilder.BuildBarcodeShapes(1));
                    }
                    sb.Length = 0;
                    sb.Append('P');
                    if ((copyCounts.Count > 0) && (copyCounts.ContainsKey(rowIndex)))
                    {
                        sb.Append(copyCounts[rowIndex].ToString());
                    }
                    else
                    {
                        sb.Append(replicates.ToString());
                    }
                    sb.Append('\n');
                    if (label.CutAfterPrinting)
                    {
                        sb.Append('C');
                        sb.Append('\n');
                    }
                    job.RawData.AddRange(Encoding.UTF8.GetBytes(sb.ToString()));
                    sb.Length = 0;
                }
                else if (PrintingHelpers.IsDirectLanguage(language))
                {
                    job.RawData.AddRange(label.GetPrintBodyFingerprint());
                    if (label.PrintMirror)
                    {
                        job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1461139978)));
                        job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1460783617)));
                    }
                    if (appendShapes)
                    {
                        job.RawData.AddRange(SymbolShapeBuilder.BuildBarcodeShapes(2));
                    }
                    job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1460783617)));
                    job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1461141390)));
                    if ((copyCounts.Count > 0) && (copyCounts.ContainsKey(rowIndex)))
                    {
                        job.RawData.AddRange(Encoding.ASCII.GetBytes(copyCounts[rowIndex].ToString()));
                    }
                    else
                    {
                        job.RawData.AddRange(Encoding.ASCII.GetBytes(replicates.ToString()));
                    }
                    job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1460783617)));
                    if (label.CutAfterPrinting)
                    {
                        job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1461141399)));
                        job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1460783617)));
                    }
                    AppendJobFooter(job, language);
                }
                byte[] buffer = job.RawData.ToArray();
                job.FlushBuffer();
                if (job.NotifyLabelPrinted(rowIndex, rowTotal, buffer, null))
                {
                    throw new PrintJobCanceledException(rowIndex, rowTotal);
                }
            }
        }
    }

    /// <summary>
    /// Prints through a stored form: the layout is sent once under a generated name, then each row
    /// sends a command naming that form together with its own field values, and for ZPL and EPL a
    /// closing command uses the name again at the end. A label with repeaters is handed whole to
    /// PrintDataLabels. Replication and row folding work exactly as in PrintDataLabels. Unlike
    /// PrintDataLabels, this method fills the items of the label passed in rather than a clone.
    /// </summary>
    internal static void PrintStaticLabels(ThermalLabel label, PrintJob job, ProgrammingLanguage language)
    {
        if (label.DataSource == null)
        {
            return;
        }
        if (label.HasDataRepeaterItems() || label.HasRepeaterItems())
        {
            PrintDataLabels(label, job, language);
            return;
        }
        StringBuilder sb;
        DataTable table = DataTableConverter.ToDataTableByName(label.DataSource, label.DataMember);
        if (table == null)
        {
            return;
        }
        // The form name is the current minute and second, two digits each, followed by the
        // millisecond padded to four digits; at minute 7, second 5 and millisecond 42 it is
        // 07050042. Each DateTime.Now call reads the clock again.
        string minutes = DateTime.Now.Minute.ToString().PadLeft(2, '0');
        string seconds = DateTime.Now.Second.ToString().PadLeft(2, '0');
        string formName = minutes + seconds + DateTime.Now.Millisecond.ToString().PadLeft(4, '0');
        int labelsPerRow = label.LabelsPerRow;
        bool appendShapes = SymbolShapeBuilder.VerifyKeyForMode(label.GetLicenseMode());
        sb = new StringBuilder();
        int replicates = job.Replicates > 1 ? job.Replicates : 1;
        // Replicate-field expansion, job.Replicates expansion and the folding below follow
        // PrintDataLabels step for step, so replicates is again 1 by the time labels are written.
        if (!string.IsNullOrWhiteSpace(label.DataFieldReplicates))
        {
            DataTable replicatedTable = table.Clone();
            DataColumnCollection sourceColumns = table.Columns;
            DataRowCollection sourceRows = table.Rows;
            if (!((sourceColumns.Count == 1) && string.IsNullOrWhiteSpace(sourceColumns[0].ColumnName)))
            {
                int sourceRowCount = sourceRows.Count;
                int sourceColumnCount = sourceColumns.Count;
                int repeatCount = 0;
                bool replicated = false;
                for (int r = 0; r < sourceRowCount; r++)
                {
                    DataRow sourceRow = sourceRows[r];
                    for (int c = 0; c < sourceColumnCount; c++)
                    {
                        DataColumn sourceColumn = sourceColumns[c];
                        object cell = sourceRow.ItemArray[c];
                        if (cell != null)
                        {
                            object repeatValue = DataTableConverter.GetNestedValue(label.DataFieldReplicates, sourceColumn, cell);
                            if (repeatValue != null && TryConvertToInt(repeatValue, out repeatCount) && repeatCount > 0)
                            {
                                for (int k = 0; k < repeatCount; k++)
                                {
                                    replicatedTable.ImportRow(table.Rows[r]);
                                }
                                replicated = true;
                            }
                        }
                    }
                }
                if (replicated)
                {
                    table = replicatedTable.Copy();
                    replicates = 1;
                }
            }
        }
        if (replicates > 1)
        {
            DataTable expandedTable = table.Clone();
            for (int r = 0; r < table.Rows.Count; r++)
            {
                for (int k = 0; k < replicates; k++)
                {
                    expandedTable.ImportRow(table.Rows[r]);
                }
            }
            table = expandedTable.Copy();
            replicates = 1;
        }
        Dictionary<int, int> copyCounts = new Dictionary<int, int>();
        if ((table.Rows.Count > 1) && ((int)language <= 2))
        {
            bool sameRow = false;
            DataTable uniqueTable = table.Clone();
            DataTable pendingTable = table.Clone();
            DataRow previousRow = null;
            DataRow currentRow = null;
            for (int r = 0; r < table.Rows.Count; r++)
            {
                if (previousRow == null)
                {
                    previousRow = table.Rows[r];
                }
                else
                {
                    currentRow = table.Rows[r];
                }
                pendingTable.ImportRow(table.Rows[r]);
                if ((previousRow != null) && (currentRow != null))
                {
                    sameRow = Enumerable.SequenceEqual(currentRow.ItemArray, previousRow.ItemArray);
                }
                if (pendingTable.Rows.Count == labelsPerRow)
                {
                    bool addRows = true;
                    if (sameRow || (labelsPerRow == 1))
                    {
                        if (uniqueTable.Rows.Count == 0)
                        {
                            addRows = true;
                        }
                        else
                        {
                            if (labelsPerRow == 1)
                            {
                                sameRow = Enumerable.SequenceEqual(previousRow.ItemArray, uniqueTable.Rows[uniqueTable.Rows.Count - 1].ItemArray);
                            }
                            else
                            {
                                sameRow = Enumerable.SequenceEqual(currentRow.ItemArray, uniqueTable.Rows[uniqueTable.Rows.Count - 1].ItemArray);
                            }
                            if (sameRow)
                            {
                                addRows = false;
                                copyCounts[copyCounts.Count - 1]++;
                            }
                            else
                            {
                                addRows = true;
                            }
                        }
                    }
                    if (addRows)
                    {
                        for (int k = 0; k < labelsPerRow; k++)
                        {
                            uniqueTable.ImportRow(pendingTable.Rows[k]);
                            copyCounts.Add(uniqueTable.Rows.Count - 1, 1);
                        }
                    }
                    pendingTable.Rows.Clear();
                    previousRow = null;
                    currentRow = null;
                    sameRow = false;
                }
                else if (currentRow != null)
                {
                    previousRow = currentRow;
                }
            }
            if (pendingTable.Rows.Count > 0)
            {
                for (int k = 0; k < pendingTable.Rows.Count; k++)
                {
                    uniqueTable.ImportRow(pendingTable.Rows[k]);
                    copyCounts.Add(uniqueTable.Rows.Count - 1, 1);
                }
            }
            table = uniqueTable.Copy();
        }
        // The definition pass writes the layout once, generating the body for every slot with the
        // flag pair (true, false) and wrapping it in commands that carry formName; the per-row
        // pass below uses (false, true) with the same slot numbers. For ZPL and EPL, shapes are
        // appended only here, not in the per-row trailers.
        if (language == ProgrammingLanguage.ZPL)
        {
            sb.Append(ResourceStrings2.GetString(1461141501));
            sb.Append(ResourceStrings2.GetString(1461141443));
            sb.Append((job.PrintOrientation == PrintOrientation.Portrait180) ? (ResourceStrings2.GetString(1460766916)) : (ResourceStrings2.GetString(1460766892)));
            job.RawData.AddRange(Encoding.UTF8.GetBytes(sb.ToString()));
            sb.Length = 0;
            job.RawData.AddRange(label.GetPrintHeaderZpl());
            if (appendShapes)
            {
                job.RawData.AddRange(SymbolShapeBuilder.BuildBarcodeShapes(0));
            }
            for (int i = 0; i < label.LabelsPerRow; i++)
            {
                job.RawData.AddRange(label.GetPrintBodyZpl(i + 1, true, false));
            }
            job.RawData.AddRange(Encoding.UTF8.GetBytes(ResourceStrings2.GetString(1461139936) + formName + ResourceStrings2.GetString(1461139956)));
            job.RawData.AddRange(Encoding.UTF8.GetBytes(ResourceStrings2.GetString(1461141471)));
        }
        else if (language == ProgrammingLanguage.EPL)
        {
            // The EPL definition sends two lines carrying formName, the first of which is sent
            // again after the last row, then the orientation line, optional shapes, the slot
            // bodies and a closing line.
            sb.Append('\n');
            sb.Append(ResourceStrings2.GetString(1461139961) + formName + ResourceStrings2.GetString(1460783651));
            sb.Append('\n');
            sb.Append(ResourceStrings2.GetString(1461139919) + formName + ResourceStrings2.GetString(1460783651));
            sb.Append('\n');
            sb.Append('Z');
            sb.Append((job.PrintOrientation == PrintOrientation.Portrait180) ? (ResourceStrings2.GetString(1460766876)) : (ResourceStrings2.GetString(1460766996)));
            sb.Append('\n');
            job.RawData.AddRange(Encoding.UTF8.GetBytes(sb.ToString()));
            sb.Length = 0;
            if (appendShapes)
            {
                job.RawData.AddRange(SymbolShapeBuilder.BuildBarcodeShapes(1));
            }
            for (int i = 0; i < label.LabelsPerRow; i++)
            {
                job.RawData.AddRange(label.GetPrintBodyEpl(i + 1, true, false));
            }
            job.RawData.AddRange(Encoding.UTF8.GetBytes(ResourceStrings2.GetString(1461139925) + '\n'.ToString()));
        }
        else if (PrintingHelpers.IsDirectLanguage(language))
        {
            // For direct languages this pass sends the header and the trailer sequence, with
            // replicates as the count, but no body; the bodies come with each row below.
            job.RawData.AddRange(label.GetPrintHeaderFingerprint(language == ProgrammingLanguage.DirectProtocol));
            if (label.PrintMirror)
            {
                job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1461139978)));
                job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1460783617)));
            }
            if (appendShapes)
            {
                job.RawData.AddRange(SymbolShapeBuilder.BuildBarcodeShapes(2));
            }
            job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1460783617)));
            job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1461141390)));
            job.RawData.AddRange(Encoding.ASCII.GetBytes(replicates.ToString()));
            job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1460783617)));
            if (label.CutAfterPrinting)
            {
                job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1461141399)));
                job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1460783617)));
            }
            AppendJobFooter(job, language);
        }
        // The definition is flushed on its own before any row data is added to RawData.
        job.FlushBuffer();
        int slot = 0;
        DataColumnCollection dataColumns = table.Columns;
        DataRowCollection dataRows = table.Rows;
        bool singleUnnamedColumn = ((dataColumns.Count == 1) && (string.IsNullOrWhiteSpace(dataColumns[0].ColumnName)));
        int rowTotal = dataRows.Count;
        int columnTotal = dataColumns.Count;
        object imageValue = string.Empty;
        for (int rowIndex = 0; rowIndex < rowTotal; rowIndex++)
        {
            if ((labelsPerRow == 1) || ((labelsPerRow > 1) && (slot == 0)))
            {
                // Each ZPL batch repeats the print settings of PrintDataLabels, with the copy
                // count of the group's last row, but follows them with a command naming formName
                // instead of the label's ZPL header; EPL sends only a line carrying formName.
                if (language == ProgrammingLanguage.ZPL)
                {
                    sb.Append(ResourceStrings2.GetString(1461141501));
                    sb.Append(ResourceStrings2.GetString(1461141443));
                    sb.Append((job.PrintOrientation == PrintOrientation.Portrait180) ? (ResourceStrings2.GetString(1460766916)) : (ResourceStrings2.GetString(1460766892)));
                    sb.Append(ResourceStrings2.GetString(1461141449));
                    if ((copyCounts.Count > 0) && (copyCounts.ContainsKey(rowIndex + labelsPerRow - 1)))
                    {
                        sb.Append(copyCounts[rowIndex + labelsPerRow - 1].ToString());
                    }
                    else
                    {
                        sb.Append(replicates.ToString());
                    }
                    sb.Append(',');
                    sb.Append(!label.CutAfterPrinting ? (ResourceStrings2.GetString(1460767125)) : (label.BatchCut.ToString()));
                    sb.Append(',');
                    sb.Append('0');
                    sb.Append(',');
                    sb.Append(label.CutAfterPrinting ? (ResourceStrings2.GetString(1460766788)) : (ResourceStrings2.GetString(1460766892)));
                    job.RawData.AddRange(Encoding.UTF8.GetBytes(sb.ToString()));
                    sb.Length = 0;
                    job.RawData.AddRange(Encoding.UTF8.GetBytes(ResourceStrings2.GetString(1461139930) + formName + ResourceStrings2.GetString(1461139886)));
                }
                else if (language == ProgrammingLanguage.EPL)
                {
                    sb.Append('\n');
                    sb.Append(ResourceStrings2.GetString(1461139888) + formName + ResourceStrings2.GetString(1460783651));
                    sb.Append('\n');
                    job.RawData.AddRange(Encoding.UTF8.GetBytes(sb.ToString()));
                    sb.Length = 0;
                }
                else if (PrintingHelpers.IsDirectLanguage(language))
                {
                    job.RawData.AddRange(label.GetPrintHeaderFingerprint(language == ProgrammingLanguage.DirectProtocol));
                }
            }
            DataRow row = dataRows[rowIndex];
            // Expression variables are set for each row exactly as in PrintDataLabels.
            if (label.HasExpressionItems())
            {
                if (job.ExpressionEngine == null)
                {
                    job.ExpressionEngine = ExpressionBuilder.DefaultExpressionEngine;
                }
                job.ExpressionEngine.SetDataFields(dataColumns, row);
                job.ExpressionEngine.SetCustomVariable(ResourceStrings2.GetString(1460699229), rowTotal, typeof(int));
                job.ExpressionEngine.SetCustomVariable(ResourceStrings2.GetString(1460699236), rowIndex + 1, typeof(int));
                job.ExpressionEngine.SetCustomVariable(ResourceStrings2.GetString(1460703227), label.Width, typeof(double));
                job.ExpressionEngine.SetCustomVariable(ResourceStrings2.GetString(1460703163), label.Height, typeof(double));
            }
            // Item fields are filled on the label passed in, so after the call its items hold the
            // values of the last row.
            for (int columnIndex = 0; columnIndex < columnTotal; columnIndex++)
            {
                DataColumn column = dataColumns[columnIndex];
                object cellValue = row.ItemArray[columnIndex];
                if (cellValue == null)
                {
                    continue;
                }
                for (int itemIndex = 0; itemIndex < label.Items.Count; itemIndex++)
                {
                    object fieldValue = null;
                    if ((singleUnnamedColumn) && (!string.IsNullOrEmpty(label.Items[itemIndex].DataField)))
                    {
                        fieldValue = cellValue;
                    }
                    else
                    {
                        fieldValue = DataTableConverter.GetNestedValue(label.Items[itemIndex].DataField, column, cellValue);
                    }
                    if (fieldValue == null)
                    {
                        continue;
                    }
                    if (label.Items[itemIndex] is TextItem)
                    {
                        ((TextItem)label.Items[itemIndex]).__text = DataTableConverter.FormatValue(fieldValue, label.Items[itemIndex].DataFieldFormatString, label.DataSourceCultureInfo);
                    }
                    else if (label.Items[itemIndex] is BarcodeItem)
                    {
                        ((BarcodeItem)label.Items[itemIndex]).__code = DataTableConverter.FormatValue(fieldValue, label.Items[itemIndex].DataFieldFormatString, label.DataSourceCultureInfo);
                    }
                    else if (label.Items[itemIndex] is LiteralItem)
                    {
                        ((LiteralItem)label.Items[itemIndex]).__confData = DataTableConverter.FormatValue(fieldValue, label.Items[itemIndex].DataFieldFormatString, label.DataSourceCultureInfo);
                    }
                    else if (label.Items[itemIndex] is ImageItem)
                    {
                        ImageItem imageItem = (ImageItem)label.Items[itemIndex];
                        if (fieldValue is string)
                        {
                            imageValue = fieldValue;
                            if (System.IO.File.Exists(imageValue.ToString()))
                            {
                                imageItem.__imgPath = DataTableConverter.FormatValue(imageValue, label.Items[itemIndex].DataFieldFormatString, label.DataSourceCultureInfo);
                            }
                            else if (UnitConversion.IsBase64String(imageValue.ToString()))
                            {
                                imageItem.__imgBase64Str = DataTableConverter.FormatValue(imageValue, label.Items[itemIndex].DataFieldFormatString, label.DataSourceCultureInfo);
                            }
                            else
                            {
                                imageItem.__imgPath = ResourceStrings2.GetString(1461129139);
                                imageItem.__imgBase64Str = string.Empty;
                                imageItem.__imgByteArray = null;
                            }
                        }
                        else if (fieldValue is byte[])
                        {
                            imageItem.__imgByteArray = (byte[])fieldValue;
                            imageItem.__imgPath = string.Empty;
                            imageItem.__imgBase64Str = string.Empty;
                        }
                        else
                        {
                            imageItem.__imgPath = ResourceStrings2.GetString(1461129139);
                            imageItem.__imgBase64Str = string.Empty;
                            imageItem.__imgByteArray = null;
                        }
                    }
                    else if (label.Items[itemIndex] is RFIDTagItem)
                    {
                        ((RFIDTagItem)label.Items[itemIndex]).__data = DataTableConverter.FormatValue(fieldValue, label.Items[itemIndex].DataFieldFormatString, label.DataSourceCultureInfo);
                    }
                }
            }
            // The per-row bodies use the (false, true) flags; the ZPL and EPL trailers here leave
            // out the shapes sent with the definition, while direct languages still append them
            // for each batch.
            if (labelsPerRow > 1)
            {
                if (language == ProgrammingLanguage.ZPL)
                {
                    job.RawData.AddRange(label.GetPrintBodyZpl(slot + 1, false, true));
                }
                else if (language == ProgrammingLanguage.EPL)
                {
                    job.RawData.AddRange(label.GetPrintBodyEpl(slot + 1, false, true));
                }
                else if (PrintingHelpers.IsDirectLanguage(language))
                {
                    job.RawData.AddRange(label.GetPrintBodyFingerprint(slot + 1));
                }
                if ((slot == labelsPerRow - 1) || (rowIndex == rowTotal - 1))
                {
                    slot = 0;
                    if (language == ProgrammingLanguage.ZPL)
                    {
                        job.RawData.AddRange(Encoding.UTF8.GetBytes(ResourceStrings2.GetString(1461141471)));
                    }
                    else if (language == ProgrammingLanguage.EPL)
                    {
                        sb.Length = 0;
                        sb.Append('P');
                        if ((copyCounts.Count > 0) && (copyCounts.ContainsKey(rowIndex)))
                        {
                            sb.Append(copyCounts[rowIndex].ToString());
                        }
                        else
                        {
                            sb.Append(replicates.ToString());
                        }
                        sb.Append('\n');
                        if (label.CutAfterPrinting)
                        {
                            sb.Append('C');
                            sb.Append('\n');
                        }
                        job.RawData.AddRange(Encoding.UTF8.GetBytes(sb.ToString()));
                        sb.Length = 0;
                    }
                    else if (PrintingHelpers.IsDirectLanguage(language))
                    {
                        if (label.PrintMirror)
                        {
                            job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1461139978)));
                            job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1460783617)));
                        }
                        if (appendShapes)
                        {
                            job.RawData.AddRange(SymbolShapeBuilder.BuildBarcodeShapes(2));
                        }
                        job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1460783617)));
                        job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1461141390)));
                        if ((copyCounts.Count > 0) && (copyCounts.ContainsKey(rowIndex)))
                        {
                            job.RawData.AddRange(Encoding.ASCII.GetBytes(copyCounts[rowIndex].ToString()));
                        }
                        else
                        {
                            job.RawData.AddRange(Encoding.ASCII.GetBytes(replicates.ToString()));
                        }
                        job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1460783617)));
                        if (label.CutAfterPrinting)
                        {
                            job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1461141399)));
                            job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1460783617)));
                        }
                        AppendJobFooter(job, language);
                    }
                    byte[] buffer = job.RawData.ToArray();
                    job.FlushBuffer();
                    if (job.NotifyLabelPrinted(rowIndex, rowTotal, buffer, null))
                    {
                        throw new PrintJobCanceledException(rowIndex, rowTotal);
                    }
                }
                else
                {
                    slot++;
                }
            }
            else
            {
                // With one label per row the body uses slot 1 and the same (false, true) flags,
                // followed by that row's trailer.
                if (language == ProgrammingLanguage.ZPL)
                {
                    job.RawData.AddRange(label.GetPrintBodyZpl(1, false, true));
                    job.RawData.AddRange(Encoding.UTF8.GetBytes(ResourceStrings2.GetString(1461141471)));
                }
                else if (language == ProgrammingLanguage.EPL)
                {
                    job.RawData.AddRange(label.GetPrintBodyEpl(1, false, true));
                    job.RawData.Add(10);
                    sb.Length = 0;
                    sb.Append('P');
                    if ((copyCounts.Count > 0) && (copyCounts.ContainsKey(rowIndex)))
                    {
                        sb.Append(copyCounts[rowIndex].ToString());
                    }
                    else
                    {
                        sb.Append(replicates.ToString());
                    }
                    sb.Append('\n');
                    if (label.CutAfterPrinting)
                    {
                        sb.Append('C');
                        sb.Append('\n');
                    }
                    job.RawData.AddRange(Encoding.UTF8.GetBytes(sb.ToString()));
                    sb.Length = 0;
                }
                else if (PrintingHelpers.IsDirectLanguage(language))
                {
                    job.RawData.AddRange(label.GetPrintBodyFingerprint());
                    if (label.PrintMirror)
                    {
                        job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1461139978)));
                        job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1460783617)));
                    }
                    if (appendShapes)
                    {
                        job.RawData.AddRange(SymbolShapeBuilder.BuildBarcodeShapes(2));
                    }
                    job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1460783617)));
                    job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1461141390)));
                    if ((copyCounts.Count > 0) && (copyCounts.ContainsKey(rowIndex)))
                    {
                        job.RawData.AddRange(Encoding.ASCII.GetBytes(copyCounts[rowIndex].ToString()));
                    }
                    else
                    {
                        job.RawData.AddRange(Encoding.ASCII.GetBytes(replicates.ToString()));
                    }
                    job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1460783617)));
                    if (label.CutAfterPrinting)
                    {
                        job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1461141399)));
                        job.RawData.AddRange(Encoding.ASCII.GetBytes(ResourceStrings2.GetString(1460783617)));
                    }
                    AppendJobFooter(job, language);
                }
                byte[] buffer = job.RawData.ToArray();
                job.FlushBuffer();
                if (job.NotifyLabelPrinted(rowIndex, rowTotal, buffer, null))
                {
                    throw new PrintJobCanceledException(rowIndex, rowTotal);
                }
            }
        }
        // After all rows, ZPL and EPL send one more command built around formName, EPL reusing the
        // string that opened its definition; direct languages send a header again. The final flush
        // sends these bytes.
        if (language == ProgrammingLanguage.ZPL)
        {
            job.RawData.AddRange(Encoding.UTF8.GetBytes(ResourceStrings2.GetString(1461139846) + formName + ResourceStrings2.GetString(1461139849)));
        }
        else if (language == ProgrammingLanguage.EPL)
        {
            sb.Append('\n');
            sb.Append(ResourceStrings2.GetString(1461139961) + formName + ResourceStrings2.GetString(1460783651));
            sb.Append('\n');
            job.RawData.AddRange(Encoding.UTF8.GetBytes(sb.ToString()));
            sb.Length = 0;
        }
        else if (PrintingHelpers.IsDirectLanguage(language))
        {
            job.RawData.AddRange(label.GetPrintHeaderFingerprint(language == ProgrammingLanguage.DirectProtocol));
        }
        job.FlushBuffer();
    }

    /// <summary>
    /// Spreads text too tall for an OverflowSplit TextItem over several consecutive labels by
    /// giving each page of text its own data row. Items bound to a field are split separately for
    /// every source row and then switched to TextSizing.None so they are not split again. Unbound
    /// items get a generated column and are split once, their pages repeated for each source row.
    /// For example, an unbound item of 3 pages plus a bound item of 1 page in row 0 and 4 pages in
    /// row 1 gives 3 + 4 = 7 rows.
    /// </summary>
    internal static ThermalLabel ExpandOverflowSplit(ThermalLabel source, PrintJob job)
    {
        Item item;
        ThermalLabel label = source.Clone();
        Dictionary<string, List<string>> splitTexts;
        DataTable expandedTable = new DataTable();
        DataTable sourceTable = null;
        Dictionary<string, List<string>> itemTexts;
        List<Dictionary<string, List<string>>> rowItemTexts;
        bool hasSource = false;
        itemTexts = new Dictionary<string, List<string>>();
        rowItemTexts = new List<Dictionary<string, List<string>>>();
        List<List<Dictionary<string, List<string>>>> perRowTexts = new List<List<Dictionary<string, List<string>>>>();
        if (label.DataSource != null)
        {
            // Only the names and types of the source columns are copied; rows are added below, one
            // per page line.
            sourceTable = DataTableConverter.ToDataTableByName(label.DataSource, label.DataMember);
            hasSource = true;
            foreach (DataColumn column in sourceTable.Columns)
            {
                DataColumn newColumn = new DataColumn(column.ColumnName, column.DataType);
                expandedTable.Columns.Add(newColumn);
            }
            bool hasBoundSplit = false;
            for (int i = 0; i < label.Items.Count; i++)
            {
                item = label.Items[i];
                if ((item is TextItem) && (((TextItem)item).Sizing == TextSizing.OverflowSplit) && !string.IsNullOrWhiteSpace(item.DataField))
                {
                    hasBoundSplit = true;
                    break;
                }
            }
            if (hasBoundSplit)
            {
                // Each source row's field value is written into the item's Text before splitting,
                // so the page lists are per row; every list sits in its own single-entry
                // dictionary, and perRowTexts[r] lines up with sourceTable.Rows[r].
                foreach (DataRow sourceRow in sourceTable.Rows)
                {
                    for (int i = 0; i < label.Items.Count; i++)
                    {
                        item = label.Items[i];
                        if ((item is TextItem) && (((TextItem)item).Sizing == TextSizing.OverflowSplit) && !string.IsNullOrWhiteSpace(item.DataField))
                        {
                            ((TextItem)item).Text = sourceRow[item.DataField].ToString();
                            List<string> texts = SplitOverflowText(item as TextItem);
                            // The key is the item's DataField, which names a source column, so
                            // these pages later overwrite that column in the expanded rows.
                            itemTexts.Add(item.DataField, texts);
                            rowItemTexts.Add(itemTexts);
                            itemTexts = new Dictionary<string, List<string>>();
                        }
                    }
                    perRowTexts.Add(rowItemTexts);
                    rowItemTexts = new List<Dictionary<string, List<string>>>();
                }
                // Turning the bound items off leaves only the unbound OverflowSplit items for the
                // split below, so a bound item is not split again from the Text it was given last.
                for (int i = 0; i < label.Items.Count; i++)
                {
                    item = label.Items[i];
                    if ((item is TextItem) && (((TextItem)item).Sizing == TextSizing.OverflowSplit) && !string.IsNullOrWhiteSpace(item.DataField))
                    {
                        ((TextItem)item).Sizing = TextSizing.None;
                    }
                }
            }
        }
        // An unbound OverflowSplit item is bound to a new string column named from a fixed prefix
        // and its index, so its pages reach it through the data source.
        for (int i = 0; i < label.Items.Count; i++)
        {
            item = label.Items[i];
            if ((item is TextItem) && (((TextItem)item).Sizing == TextSizing.OverflowSplit) && string.IsNullOrWhiteSpace(item.DataField))
            {
                item.DataField = ResourceStrings2.GetString(1461139814) + i.ToString();
                expandedTable.Columns.Add(item.DataField, typeof(string));
            }
        }
        // splitTexts holds only the unbound items, split once from their own Text; their pages are
        // the same for every source row.
        splitTexts = new Dictionary<string, List<string>>();
        for (int i = 0; i < label.Items.Count; i++)
        {
            item = label.Items[i];
            if ((item is TextItem) && (((TextItem)item).Sizing == TextSizing.OverflowSplit))
            {
                List<string> texts = SplitOverflowText(item as TextItem);
                splitTexts.Add(item.DataField, texts);
            }
        }
        // maxCount is the largest page count among the unbound items, or 0 when there are none.
        int maxCount = 0;
        foreach (KeyValuePair<string, List<string>> kvp in splitTexts)
        {
            if (kvp.Value.Count > maxCount)
            {
                maxCount = kvp.Value.Count;
            }
        }
        if (hasSource)
        {
            bool hasRowTexts = perRowTexts.Count > 0;
            int baseCount = maxCount;
            // Source rows keep their order, and each is followed directly by its own page rows.
            for (int r = 0; r < sourceTable.Rows.Count; r++)
            {
                DataRow sourceRow = sourceTable.Rows[r];
                if (hasRowTexts)
                {
                    int rowMax = 0;
                    foreach (Dictionary<string, List<string>> texts in perRowTexts[r])
                    {
                        foreach (KeyValuePair<string, List<string>> kvp in texts)
                        {
                            if (kvp.Value.Count > rowMax)
                            {
                                rowMax = kvp.Value.Count;
                            }
                        }
                    }
                    // maxCount is reset for each row. Each source row is expanded to the larger
                    // of the unbound items' count and its own largest page count. Lines past an
                    // item's own page count are filled with an empty string.
                    maxCount = baseCount;
                    if (rowMax > maxCount)
                    {
                        maxCount = rowMax;
                    }
                }
                // Each new row first copies every source value, then the page columns overwrite
                // the split fields; a bound item's column is the source's own column, so the page
                // text replaces the full field value.
                for (int line = 0; line < maxCount; line++)
                {
                    DataRow newRow = expandedTable.NewRow();
                    foreach (DataColumn column in sourceTable.Columns)
                    {
                        newRow[column.ColumnName] = sourceRow[column];
                    }
                    foreach (string key in splitTexts.Keys)
                    {
                        if (splitTexts[key].Count > line)
                        {
                            newRow[key] = splitTexts[key][line];
                        }
                        else
                        {
                            newRow[key] = string.Empty;
                        }
                    }
                    if (hasRowTexts)
                    {
                        foreach (Dictionary<string, List<string>> texts in perRowTexts[r])
                        {
                            foreach (KeyValuePair<string, List<string>> kvp in texts)
                            {
                                if (kvp.Value.Count > line)
                                {
                                    newRow[kvp.Key] = kvp.Value[line];
                                }
                                else
                                {
                                    newRow[kvp.Key] = string.Empty;
                                }
                            }
                        }
                    }
                    expandedTable.Rows.Add(newRow);
                }
            }
        }
        else
        {
            // Without a data source the table holds only the generated columns and maxCount rows,
            // so it has no rows when there is no unbound item.
            for (int line = 0; line < maxCount; line++)
            {
                DataRow newRow = expandedTable.NewRow();
                foreach (string key in splitTexts.Keys)
                {
                    if (splitTexts[key].Count > line)
                    {
                        newRow[key] = splitTexts[key][line];
                    }
                    else
                    {
                        newRow[key] = string.Empty;
                    }
                }
                expandedTable.Rows.Add(newRow);
            }
        }
        label.DataSource = expandedTable;
        return label;
    }

    /// <summary>
    /// Empty or whitespace-only text is returned as a single page holding the original, untrimmed
    /// text; anything else is split from its trimmed form.
    /// </summary>
    private static List<string> SplitOverflowText(TextItem textItem)
    {
        string text = textItem.Text.Trim();
        if (text.Length == 0)
        {
            return new List<string>() { textItem.Text };
        }
        return SplitTextToFit(textItem, text);
    }

    /// <summary>
    /// Builds a string that is the same for runs whose style attributes and break flag all match,
    /// so neighbouring words can be grouped under one style. A null style gets a fixed key of its
    /// own plus the break flag. Spacing is written with the invariant culture, so the key does not
    /// change with the current culture.
    /// </summary>
    private static string GetStyleKey(TextLine style, bool isBreak)
    {
        if (style == null)
        {
            return ResourceStrings2.GetString(1461139838) + isBreak.ToString();
        }
        return string.Join(ResourceStrings2.GetString(1461139781), new object[] { style.GetIsBold(), style.GetIsItalic(), style.GetIsUnderlined(), style.GetIsCentered(), (style.GetFontName() ?? (string.Empty)), (style.GetFontSize() ?? (string.Empty)), (style.GetColor() ?? (string.Empty)), (style.GetSpacing().HasValue ? style.GetSpacing().Value.ToString(CultureInfo.InvariantCulture) : string.Empty), isBreak });
    }

    /// <summary>
    /// Treats a null style as plain, and likewise one with no bold, italic, underline or centering,
    /// no font name, size or color, and a spacing that is absent or at most 0; plain words get no
    /// tags. This matches BuildCssStyle, which writes spacing only above 0.
    /// </summary>
    private static bool IsPlainStyle(TextLine style)
    {
        if (style != null)
        {
            if (!style.GetIsBold() && !style.GetIsItalic() && !style.GetIsUnderlined() && !style.GetIsCentered() && string.IsNullOrWhiteSpace(style.GetFontName()) && string.IsNullOrWhiteSpace(style.GetFontSize()) && string.IsNullOrWhiteSpace(style.GetColor()))
            {
                if (style.GetSpacing().HasValue)
                {
                    return style.GetSpacing().Value <= 0.0f;
                }
                return true;
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Joins CSS declarations for the style's set attributes with a fixed separator. Underline and
    /// centering share one declaration whose values are joined, so both flags together produce a
    /// single entry; spacing is added only above 0, followed by a unit suffix. BuildHtml calls this
    /// only for styles that IsPlainStyle rejects, so the result is never empty there.
    /// </summary>
    private static string BuildCssStyle(TextLine style)
    {
        List<string> declarations = new List<string>();
        if (style.GetIsBold())
        {
            declarations.Add(ResourceStrings2.GetString(1461139789));
        }
        if (style.GetIsItalic())
        {
            declarations.Add(ResourceStrings2.GetString(1461139749));
        }
        List<string> decorations = new List<string>();
        if (style.GetIsUnderlined())
        {
            decorations.Add(ResourceStrings2.GetString(1461139770));
        }
        if (style.GetIsCentered())
        {
            decorations.Add(ResourceStrings2.GetString(1461139722));
        }
        if (decorations.Count > 0)
        {
            declarations.Add(ResourceStrings2.GetString(1461139737) + string.Join(ResourceStrings2.GetString(1460771115), decorations));
        }
        if (!string.IsNullOrWhiteSpace(style.GetFontSize()))
        {
            declarations.Add(ResourceStrings2.GetString(1461139697) + style.GetFontSize());
        }
        if (!string.IsNullOrWhiteSpace(style.GetColor()))
        {
            declarations.Add(ResourceStrings2.GetString(1461139650) + style.GetColor());
        }
        if (!string.IsNullOrWhiteSpace(style.GetFontName()))
        {
            declarations.Add(ResourceStrings2.GetString(1461139674) + style.GetFontName());
        }
        if ((style.GetSpacing().HasValue) && (style.GetSpacing().Value > 0.0f))
        {
            declarations.Add(ResourceStrings2.GetString(1461139638) + style.GetSpacing().Value.ToString(CultureInfo.InvariantCulture) + ResourceStrings2.GetString(1461139591));
        }
        return string.Join(ResourceStrings2.GetString(1461139596), declarations);
    }

    /// <summary>
    /// Within each stretch of neighbouring non-break lines whose text starts and ends with the
    /// marker strings, characters from a fixed set found at the very start of the combined inner
    /// text are moved to its end. They are taken off the front part by part and appended to the
    /// last part, and each line is wrapped in the markers again. For inner parts xy and z, where x
    /// and y are in the set, the parts become an empty string and zxy.
    /// </summary>
    private static void MoveLeadingCharacters(List<TextLine> lines)
    {
        int index = 0;
        while (index < lines.Count)
        {
            if (lines[index].GetIsLineBreak() || lines[index].GetText() == null || !lines[index].GetText().StartsWith(ResourceStrings2.GetString(1461139605)) || !lines[index].GetText().EndsWith(ResourceStrings2.GetString(1461139609)))
            {
                index++;
                continue;
            }
            int first = index;
            int last = index;
            while (last + 1 < lines.Count && !lines[last + 1].GetIsLineBreak() && lines[last + 1].GetText() != null && lines[last + 1].GetText().StartsWith(ResourceStrings2.GetString(1461139605)) && lines[last + 1].GetText().EndsWith(ResourceStrings2.GetString(1461139609)))
            {
                last++;
            }
            List<string> parts = new List<string>();
            for (int i = first; i <= last; i++)
            {
                string text = lines[i].GetText();
                parts.Add(text.Substring(5, text.Length - 11));
            }
            string joined = string.Concat(parts);
            if (joined.Length > 0)
            {
                // leading counts characters from the start of the joined text that appear in the
                // fixed set, stopping at the first one that does not.
                int leading = 0;
                while (leading < joined.Length && ResourceStrings2.GetString(1461139562).IndexOf(joined[leading]) >= 0)
                {
                    leading++;
                }
                // Nothing moves when no leading character is in the set, or when every character
                // is, since moving the whole text to its own end would not change it.
                if (leading > 0 && leading < joined.Length)
                {
                    string moved = joined.Substring(0, leading);
                    int toRemove = leading;
                    // Characters are cut from the front of successive parts until the count is
                    // used up, so a part shorter than the count is emptied and the rest comes from
                    // the next part; the last part then receives all of them at its end.
                    for (int p = 0; p < parts.Count && toRemove > 0; p++)
                    {
                        int cut = Math.Min(toRemove, parts[p].Length);
                        parts[p] = parts[p].Substring(cut);
                        toRemove -= cut;
                    }
                    parts[parts.Count - 1] += moved;
                    for (int i = first; i <= last; i++)
                    {
                        lines[i].SetText(ResourceStrings2.GetString(1461139605) + parts[i - first] + ResourceStrings2.GetString(1461139609));
                    }
                }
            }
            index = last + 1;
        }
    }

    /// <summary>
    /// Flattens styled lines into a list of single words and line breaks. Line breaks, and breaks
    /// that SplitLines finds inside a line's text, become break runs; the remaining text is split
    /// on spaces with empty pieces dropped, so repeated spaces collapse. Each word keeps the line
    /// it came from as its Style, and records whether that line was wrapped in the markers, which
    /// are stripped before splitting.
    /// </summary>
    private static List<WordRun> BuildWordRuns(List<TextLine> lines)
    {
        TextLine line = default(TextLine);
        // Leading characters are moved before the lines are split into words, so the moved
        // characters end up in the last word of their stretch.
        MoveLeadingCharacters(lines);
        List<WordRun> runs = new List<WordRun>();
        foreach (TextLine current in lines)
        {
            line = current;
            if (line.GetIsLineBreak())
            {
                runs.Add(new WordRun { IsBreak = true });
                continue;
            }
            if (!string.IsNullOrEmpty(line.GetText()))
            {
                bool markedUp = line.GetText().StartsWith(ResourceStrings2.GetString(1461139605)) && line.GetText().EndsWith(ResourceStrings2.GetString(1461139609));
                string inner = markedUp ? line.GetText().Substring(5, line.GetText().Length - 5 - 6) : line.GetText();
                if (inner.Length != 0)
                {
                    // A new TextLine with the stripped text and the same style attributes is
                    // split, so SplitLines sees the inner text without the markers.
                    foreach (TextLine part in new TextLine(inner, line.GetIsBold(), line.GetIsItalic(), line.GetIsUnderlined(), line.GetIsCentered(), line.GetFontName(), line.GetFontSize(), line.GetColor(), line.GetSpacing()).SplitLines())
                    {
                        if (part.GetIsLineBreak())
                        {
                            runs.Add(new WordRun { IsBreak = true });
                        }
                        else if (!string.IsNullOrEmpty(part.GetText()))
                        {
                            string[] words = part.GetText().Split(new char[] { ' ' });
                            foreach (string word in words)
                            {
                                if (word.Length != 0)
                                {
                                    runs.Add(new WordRun { Word = word, Style = line, IsMarkedUp = markedUp });
                                }
                            }
                        }
                    }
                }
            }
        }
        return runs;
    }

    /// <summary>
    /// Rebuilds HTML-style text. Break runs become a fixed break string, consecutive runs with the
    /// same marker flag form a group, and within a group the words of one style are HTML-encoded
    /// and joined. Styled words are wrapped in an element whose style comes from BuildCssStyle, and
    /// a marked-up group is wrapped once more. The whole output sits between fixed opening and
    /// closing strings.
    /// </summary>
    private static string BuildHtml(List<WordRun> runs)
    {
        StringBuilder html = new StringBuilder(ResourceStrings2.GetString(1461139577));
        int index = 0;
        while (index < runs.Count)
        {
            if (runs[index].IsBreak)
            {
                html.Append(ResourceStrings2.GetString(1461139530));
                index++;
                continue;
            }
            bool markedUp = runs[index].IsMarkedUp;
            int end;
            // end stops at the next break or at the first run whose marker flag differs, so a
            // group never crosses a line break.
            for (end = index; end < runs.Count && !runs[end].IsBreak && runs[end].IsMarkedUp == markedUp; end++)
            {
            }
            StringBuilder group = new StringBuilder();
            for (int position = index; position < end; )
            {
                TextLine style = runs[position].Style;
                List<string> words = new List<string>();
                // Words are gathered while their style key matches the first word's; the key
                // compares attribute values, not references, so words from different lines with
                // equal styles share one element.
                for (string key = GetStyleKey(style, false); position < end && GetStyleKey(runs[position].Style, false) == key; position++)
                {
                    words.Add(System.Web.HttpUtility.HtmlEncode(runs[position].Word));
                }
                string joined = string.Join(ResourceStrings2.GetString(1460771115), words);
                if (IsPlainStyle(style))
                {
                    group.Append(joined);
                }
                else
                {
                    group.Append(ResourceStrings2.GetString(1461139537)).Append(BuildCssStyle(style)).Append(ResourceStrings2.GetString(1461139501))
                        .Append(joined)
                        .Append(ResourceStrings2.GetString(1461139506));
                }
                // A space separates style groups inside a group, and another separates groups
                // unless a break follows, so words stay one space apart across element boundaries.
                if (position < end)
                {
                    group.Append(' ');
                }
            }
            // A marked-up group gets its own opening string and the same closing string used for
            // styled words.
            if (markedUp)
            {
                html.Append(ResourceStrings2.GetString(1461139460)).Append(group).Append(ResourceStrings2.GetString(1461139506));
            }
            else
            {
                html.Append(group);
            }
            index = end;
            if (index < runs.Count && !runs[index].IsBreak)
            {
                html.Append(' ');
            }
        }
        html.Append(ResourceStrings2.GetString(1461139487));
        return html.ToString();
    }

    /// <summary>
    /// Joins words with single spaces and turns break runs into newlines, with no space before a
    /// break: runs a, b, break, c give a and b separated by a space, then a newline, then c.
    /// </summary>
    private static string BuildPlainText(List<WordRun> runs)
    {
        StringBuilder text = new StringBuilder();
        for (int i = 0; i < runs.Count; i++)
        {
            if (runs[i].IsBreak)
            {
                text.Append('\n');
                continue;
            }
            text.Append(runs[i].Word);
            if (i + 1 < runs.Count && !runs[i + 1].IsBreak)
            {
                text.Append(' ');
            }
        }
        return text.ToString();
    }

    /// <summary>
    /// Returns opening tags for bold, italic and underline, in that order; centering, font, size,
    /// color and spacing get no tag here.
    /// </summary>
    private static string GetOpenTags(TextLine style)
    {
        StringBuilder tags = new StringBuilder();
        if (style.GetIsBold())
        {
            tags.Append(ResourceStrings2.GetString(1461135329));
        }
        if (style.GetIsItalic())
        {
            tags.Append(ResourceStrings2.GetString(1461135351));
        }
        if (style.GetIsUnderlined())
        {
            tags.Append(ResourceStrings2.GetString(1461135357));
        }
        return tags.ToString();
    }

    /// <summary>
    /// Closes the tags in the reverse order of GetOpenTags, so bold plus underline opens bold then
    /// underline and closes underline then bold, keeping the tags nested.
    /// </summary>
    private static string GetCloseTags(TextLine style)
    {
        StringBuilder tags = new StringBuilder();
        if (style.GetIsUnderlined())
        {
            tags.Append(ResourceStrings2.GetString(1461135299));
        }
        if (style.GetIsItalic())
        {
            tags.Append(ResourceStrings2.GetString(1461135318));
        }
        if (style.GetIsBold())
        {
            tags.Append(ResourceStrings2.GetString(1461135325));
        }
        return tags.ToString();
    }

    /// <summary>
    /// Rebuilds tagged text: each stretch of words with the same style key, up to a break, is
    /// joined and wrapped in GetOpenTags and GetCloseTags unless the style is plain. Words are not
    /// escaped, breaks become newlines, and stretches are separated by one space unless a break
    /// follows.
    /// </summary>
    private static string BuildMarkup(List<WordRun> runs)
    {
        StringBuilder markup = new StringBuilder();
        int index = 0;
        while (index < runs.Count)
        {
            if (runs[index].IsBreak)
            {
                markup.Append('\n');
                index++;
                continue;
            }
            TextLine style = runs[index].Style;
            List<string> words = new List<string>();
            // The loop stops at a break or at the first word with a different style key, leaving
            // index on that run for the next pass.
            for (string key = GetStyleKey(style, false); index < runs.Count && !runs[index].IsBreak && GetStyleKey(runs[index].Style, false) == key; index++)
            {
                words.Add(runs[index].Word);
            }
            string joined = string.Join(ResourceStrings2.GetString(1460771115), words);
            if (IsPlainStyle(style))
            {
                markup.Append(joined);
            }
            else
            {
                markup.Append(GetOpenTags(style)).Append(joined).Append(GetCloseTags(style));
            }
            if (index < runs.Count && !runs[index].IsBreak)
            {
                markup.Append(' ');
            }
        }
        return markup.ToString();
    }

    /// <summary>
    /// Picks the builder for the mode found in SplitTextToFit, so every page keeps the format of
    /// the original text.
    /// </summary>
    private static string BuildText(List<WordRun> runs, WrapMode mode)
    {
        if (mode == WrapMode.Html)
        {
            return BuildHtml(runs);
        }
        if (mode == WrapMode.Markup)
        {
            return BuildMarkup(runs);
        }
        return BuildPlainText(runs);
    }

    /// <summary>
    /// Splits text into pages that each fit the item's height at its width. The format is detected
    /// by checking IsRtfText, then IsHtmlText, then IsMarkupText; the text is parsed into styled
    /// lines, turned into word runs, and rebuilt page by page with BuildText in the matching mode.
    /// From each start, the largest run count that passes FitsRange is searched for and taken as
    /// the next page.
    /// </summary>
    private static List<string> SplitTextToFit(TextItem textItem, string text)
    {
        WrapMode mode;
        int start;
        List<string> pages = new List<string>();
        List<TextLine> lines;
        // Text accepted by IsRtfText has its first six and last seven characters removed before
        // ParseHtmlRuns and is paged in Html mode; because the checks run in this order, a text
        // that several checks accept goes to the first matching parser.
        if (TextItemRenderer.IsRtfText(text))
        {
            mode = WrapMode.Html;
            lines = TextItemRenderer.ParseHtmlRuns(text.Substring(6, text.Length - 6 - 7), string.Empty);
        }
        else if (TextItemRenderer.IsHtmlText(text))
        {
            mode = WrapMode.Html;
            lines = TextItemRenderer.ParseMarkupRuns(text, string.Empty);
        }
        else if (TextItemRenderer.IsMarkupText(text))
        {
            mode = WrapMode.Markup;
            lines = TextItemRenderer.ParseBbCodeRuns(text, string.Empty);
        }
        else
        {
            // Plain text becomes one unstyled line, so BuildWordRuns splits it only on spaces and
            // on the breaks that SplitLines finds.
            mode = WrapMode.Plain;
            lines = new List<TextLine> { new TextLine(text, false, false, false, false, string.Empty, string.Empty, string.Empty, null) };
        }
        // If parsing yields nothing, or only empty words, the item's original untrimmed Text
        // becomes the only page.
        if ((lines == null) || (lines.Count == 0))
        {
            pages.Add(textItem.Text);
            return pages;
        }
        List<WordRun> runs = BuildWordRuns(lines);
        if (runs.Count == 0)
        {
            pages.Add(textItem.Text);
            return pages;
        }
        double width = textItem.Width;
        // Measurements run on a clone with sizing off and no data field, so the item itself is not
        // changed; every FitsRange call overwrites this clone's Text.
        TextItem template = textItem.Clone() as TextItem;
        template.Sizing = TextSizing.None;
        template.DataField = string.Empty;
        // The height of the first word alone is taken as one line's height; if even that exceeds
        // the item's height, no page can fit and the method throws with a localized message.
        WordRun firstWord = runs.FirstOrDefault(run => !run.IsBreak) ?? runs[0];
        template.Text = BuildText(new List<WordRun> { firstWord }, mode);
        double lineHeight = template.GetAutoSize(width, false).Item2;
        if (lineHeight > template.Height)
        {
            throw new Exception(ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1461135264)));
        }
        // The usable height is the item's height less half a line: with a height of 20 and a line
        // of 4, text up to 18 high fits, so if each line added 4, four lines (16) would fit and a
        // fifth (20) would not.
        double halfLine = lineHeight * 0.5;
        double maxHeight = template.Height - halfLine;

        // Measures the runs from first, count long, by setting them as the clone's text and asking
        // GetAutoSize for the height at the item's width.
        bool FitsRange(int first, int count)
        {
            template.Text = BuildText(runs.GetRange(first, count), mode);
            return template.GetAutoSize(width, false).Item2 <= maxHeight;
        }

        List<WordRun> page = new List<WordRun>();
        start = 0;
        while (start < runs.Count)
        {
            int remaining = runs.Count - start;
            int fitting = 0;
            int failing = -1;
            // Doubles the probe size (1, 2, 4 and so on) until a size fails or exceeds the
            // remaining runs; fitting is the largest size that fit and failing the first that did
            // not.
            for (int count = 1; count <= remaining; count *= 2)
            {
                if (FitsRange(start, count))
                {
                    fitting = count;
                    continue;
                }
                failing = count;
                break;
            }
            // If every probe fit but the doubling went past the remaining count, the whole
            // remainder is tested: with 10 runs left and 1, 2, 4 and 8 fitting, 10 is tried, and
            // if it fails the search runs between 8 and 10.
            if (failing == -1 && fitting < remaining && !FitsRange(start, remaining))
            {
                failing = remaining;
            }
            int take;
            if (failing == -1)
            {
                take = remaining;
            }
            else
            {
                // Binary search between a size known to fit and one known to fail; with 2 fitting
                // and 4 failing only 3 is tested, and low ends as the largest size found to fit.
                int low = fitting;
                int high = failing;
                while (high - low > 1)
                {
                    int middle = low + (high - low) / 2;
                    if (FitsRange(start, middle))
                    {
                        low = middle;
                    }
                    else
                    {
                        high = middle;
                    }
                }
                take = low;
            }
            // A single run that does not fit is still placed alone on a page, so the loop always
            // advances.
            if (take == 0)
            {
                take = 1;
            }
            page.Clear();
            page.AddRange(runs.GetRange(start, take));
            start += take;
            // Breaks at the edges of a page are dropped, and a page left empty, for example one
            // holding only breaks, is not added.
            TrimBreaks(page);
            if (page.Count > 0)
            {
                pages.Add(BuildText(page, mode));
            }
        }
        return pages;
    }

    /// <summary>
    /// Removes break runs from both ends of the list in place, leaving breaks between words
    /// untouched; a list of only breaks ends up empty.
    /// </summary>
    private static void TrimBreaks(List<WordRun> runs)
    {
        while (runs.Count > 0 && runs[0].IsBreak)
        {
            runs.RemoveAt(0);
        }
        while (runs.Count > 0 && runs[runs.Count - 1].IsBreak)
        {
            runs.RemoveAt(runs.Count - 1);
        }
    }

    /// <summary>
    /// One unit of paged text: either a line break, with IsBreak set and the other fields unused,
    /// or a single word with the line it came from as its Style and IsMarkedUp telling whether that
    /// line was wrapped in the markers.
    /// </summary>
    private sealed class WordRun
    {
        public bool IsBreak;
        public string Word;
        public TextLine Style;
        public bool IsMarkedUp;
    }
}
