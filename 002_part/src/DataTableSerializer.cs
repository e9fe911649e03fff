/*
 * Converts a DataTable to a binary layout and back, optionally passing the bytes through r.cu on
 * write and r.cw on read. SerializeTable writes the table name, the column count, each column's
 * name and type name, the count of non-deleted rows, then every cell row by row. DeserializeTable
 * reads the same fields in the same order to rebuild the columns and rows. Both methods pick one
 * writer or reader delegate per column from the column's type name, so the k-th reader consumes
 * exactly the bytes the k-th writer produced. Every cell starts with a tag byte: 0 followed by the
 * value, 1 for DBNull, or 2 for null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

internal static class DataTableSerializer
{
    public static byte[] SerializeTable(DataTable dataTable, bool compress)
    {
        using (var dst = new MemoryStream())
        {
            using (var binaryWriter = new BinaryWriter(dst, System.Text.Encoding.UTF8))
            {
                // The table name goes through the tagged WriteString, not a raw string write, so
                // DeserializeTable must read it back through ReadString, which consumes the tag
                // byte first.
                WriteString(binaryWriter, dataTable.TableName);

                // Holds one writer per column, indexed by column ordinal; the row loop below calls
                // entry c for cell c.
                var serializeValueList = new List<Action<BinaryWriter, object>>();

                var columnCount = dataTable.Columns.Count;

                binaryWriter.Write(columnCount);

                foreach (DataColumn col in dataTable.Columns)
                {
                    // DataType.ToString yields the type's full name. The same string is written to
                    // the output, matched against the branches here, and later passed to
                    // Type.GetType on read.
                    var colType = col.DataType.ToString();

                    // Column name and type name use BinaryWriter's raw length-prefixed strings
                    // with no tag byte, matching the untagged ReadString calls in
                    // DeserializeTable.
                    binaryWriter.Write(col.ColumnName);
                    binaryWriter.Write(colType);

                    // Each branch here pairs with the branch at the same position in
                    // DeserializeTable's chain. A type added to one chain needs the matching
                    // writer and reader in the other, or later cells are misread.
                    if (colType == StringResources.GetString(-2121957279))
                    {
                        serializeValueList.Add(WriteBoolean);
                    }
                    else if (colType == StringResources.GetString(-2121957348))
                    {
                        serializeValueList.Add(WriteByte);
                    }
                    else if (colType == StringResources.GetString(-2121957366))
                    {
                        serializeValueList.Add(WriteBytes);
                    }
                    else if (colType == StringResources.GetString(-2121957338))
                    {
                        serializeValueList.Add(WriteChar);
                    }
                    else if (colType == StringResources.GetString(-2121957164))
                    {
                        serializeValueList.Add(WriteDateTime);
                    }
                    else if (colType == StringResources.GetString(-2121957170))
                    {
                        serializeValueList.Add(WriteDecimal);
                    }
                    else if (colType == StringResources.GetString(-2121957127))
                    {
                        serializeValueList.Add(WriteDouble);
                    }
                    else if (colType == StringResources.GetString(-2121957227))
                    {
                        serializeValueList.Add(WriteGuid);
                    }
                    else if (colType == StringResources.GetString(-2121957245))
                    {
                        serializeValueList.Add(WriteInt16);
                    }
                    else if (colType == StringResources.GetString(-2121957200))
                    {
                        serializeValueList.Add(WriteInt32);
                    }
                    else if (colType == StringResources.GetString(-2121957203))
                    {
                        serializeValueList.Add(WriteInt64);
                    }
                    else if (colType == StringResources.GetString(-2121956518))
                    {
                        serializeValueList.Add(WriteSByte);
                    }
                    else if (colType == StringResources.GetString(-2121956489))
                    {
                        serializeValueList.Add(WriteSingle);
                    }
                    else if (colType == StringResources.GetString(-2121956509))
                    {
                        serializeValueList.Add(WriteString);
                    }
                    else if (colType == StringResources.GetString(-2121956577))
                    {
                        serializeValueList.Add(WriteTimeSpan);
                    }
                    else if (colType == StringResources.GetString(-2121956599))
                    {
                        serializeValueList.Add(WriteUInt16);
                    }
                    else if (colType == StringResources.GetString(-2121956571))
                    {
                        serializeValueList.Add(WriteUInt32);
                    }
                    else if (colType == StringResources.GetString(-2121956399))
                    {
                        serializeValueList.Add(WriteUInt64);
                    }
                    else
                    {
                        // A column of any other type stops serialization before any row is
                        // written; the partially filled stream is local and is discarded.
                        throw new ArgumentOutOfRangeException(StringResources.GetString(-2121956403) + colType + StringResources.GetString(-2121956367));
                    }
                }

                // The row count is written before the rows, so it is counted in a separate pass.
                // Deleted rows are left out so that the count equals the number of rows the loop
                // below emits.
                var rowCount = 0;

                foreach (DataRow countedRow in dataTable.Rows)
                {
                    if (countedRow.RowState != DataRowState.Deleted)
                    {
                        rowCount++;
                    }
                }

                binaryWriter.Write(rowCount);

                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // Reading the values of a Deleted row through its indexer throws, and such
                    // rows are also left out of rowCount, so they are skipped.
                    if (dataRow.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }

                    for (var c = 0; c < columnCount; c++)
                    {
                        // dataRow[c] returns DBNull.Value for an empty cell, which the writers
                        // encode as tag 1.
                        serializeValueList[c](binaryWriter, dataRow[c]);
                    }
                }
            }

            // ToArray runs after the writer is disposed, which flushes it; MemoryStream.ToArray
            // still returns the contents after the stream is closed.
            return compress ? r.cu(dst.ToArray(), 1) : dst.ToArray();
        }
    }

    /// <summary>
    /// Expects a buffer laid out by SerializeTable. decompress must match the compress flag used
    /// when the buffer was written, or the header reads fail or return garbage.
    /// </summary>
    public static DataTable DeserializeTable(byte[] buffer, bool decompress)
    {
        var dataTable = new DataTable();
        var stream = new MemoryStream(decompress ? r.cw(buffer) : buffer);
        using (var binaryReader = new BinaryReader(stream, System.Text.Encoding.UTF8))
        {
            dataTable.TableName = (string)ReadString(binaryReader);
            // BeginLoadData suspends notifications, index maintenance and constraint checks while
            // rows are added; EndLoadData restores them.
            dataTable.BeginLoadData();

            var deserializeValueList = new List<Func<BinaryReader, object>>();

            var columnCount = binaryReader.ReadInt32();

            for (var c = 0; c < columnCount; c++)
            {
                var colName = binaryReader.ReadString();
                var colType = binaryReader.ReadString();

                // Type.GetType resolves the full type name written by SerializeTable, so the
                // column gets the same DataType it had before serialization.
                dataTable.Columns.Add(colName, Type.GetType(colType));

                if (colType == StringResources.GetString(-2121957279))
                {
                    deserializeValueList.Add(ReadBoolean);
                }
                else if (colType == StringResources.GetString(-2121957348))
                {
                    deserializeValueList.Add(ReadByte);
                }
                else if (colType == StringResources.GetString(-2121957366))
                {
                    deserializeValueList.Add(ReadBytes);
                }
                else if (colType == StringResources.GetString(-2121957338))
                {
                    deserializeValueList.Add(ReadChar);
                }
                else if (colType == StringResources.GetString(-2121957164))
                {
                    deserializeValueList.Add(ReadDateTime);
                }
                else if (colType == StringResources.GetString(-2121957170))
                {
                    deserializeValueList.Add(ReadDecimal);
                }
                else if (colType == StringResources.GetString(-2121957127))
                {
                    deserializeValueList.Add(ReadDouble);
                }
                else if (colType == StringResources.GetString(-2121957227))
                {
                    deserializeValueList.Add(ReadGuid);
                }
                else if (colType == StringResources.GetString(-2121957245))
                {
                    deserializeValueList.Add(ReadInt16);
                }
                else if (colType == StringResources.GetString(-2121957200))
                {
                    deserializeValueList.Add(ReadInt32);
                }
                else if (colType == StringResources.GetString(-2121957203))
                {
                    deserializeValueList.Add(ReadInt64);
                }
                else if (colType == StringResources.GetString(-2121956518))
                {
                    deserializeValueList.Add(ReadSByte);
                }
                else if (colType == StringResources.GetString(-2121956489))
                {
                    deserializeValueList.Add(ReadSingle);
                }
                else if (colType == StringResources.GetString(-2121956509))
                {
                    deserializeValueList.Add(ReadString);
                }
                else if (colType == StringResources.GetString(-2121956577))
                {
                    deserializeValueList.Add(ReadTimeSpan);
                }
                else if (colType == StringResources.GetString(-2121956599))
                {
                    deserializeValueList.Add(ReadUInt16);
                }
                else if (colType == StringResources.GetString(-2121956571))
                {
                    deserializeValueList.Add(ReadUInt32);
                }
                else if (colType == StringResources.GetString(-2121956399))
                {
                    deserializeValueList.Add(ReadUInt64);
                }
                else
                {
                    throw new ArgumentOutOfRangeException(StringResources.GetString(-2121956403) + colType + StringResources.GetString(-2121956783));
                }
            }

            // Rows are read until this count is reached, so a mismatch with the number of rows
            // actually written leaves the reader out of step.
            var rowCount = binaryReader.ReadInt32();
            // The same array is refilled for every row; Rows.Add builds a new row from its values
            // before the next iteration overwrites them.
            var columnValues = new object[columnCount];

            for (var r = 0; r < rowCount; r++)
            {
                for (var c = 0; c < columnCount; c++)
                {
                    columnValues[c] = deserializeValueList[c](binaryReader);
                }

                dataTable.Rows.Add(columnValues);
            }

            // Re-enables constraint checks, so a constraint violation among the loaded rows
            // surfaces here rather than during Rows.Add.
            dataTable.EndLoadData();
        }

        return dataTable;
    }

    /// <summary>
    /// Every writer below follows one pattern: tag 0 plus the value, tag 1 for DBNull, tag 2 for
    /// null. For example, a true value writes the two bytes 00 01, and DBNull writes the single
    /// byte 01.
    /// </summary>
    private static void WriteBoolean(BinaryWriter w, object v)
    {
        if (v != null && !(v is DBNull)) { w.Write((byte)0); w.Write((bool)v); }
        else if (v is DBNull) { w.Write((byte)1); }
        else { w.Write((byte)2); }
    }

    private static void WriteByte(BinaryWriter w, object v)
    {
        if (v != null && !(v is DBNull)) { w.Write((byte)0); w.Write((byte)v); }
        else if (v is DBNull) { w.Write((byte)1); }
        else { w.Write((byte)2); }
    }

    /// <summary>
    /// The value is written as tag 0, a 4-byte length and then the bytes. For example, {7, 8}
    /// writes 00, 02 00 00 00, 07 08, which is 7 bytes. An empty array writes only the tag and a
    /// zero length, 5 bytes in all.
    /// </summary>
    private static void WriteBytes(BinaryWriter w, object v)
    {
        if (v != null && !(v is DBNull))
        {
            w.Write((byte)0);

            var bytes = (byte[])v;
            var len = bytes.Length;

            w.Write(len);

            if (len > 0)
            {
                w.Write(bytes);
            }
        }
        else if (v is DBNull) { w.Write((byte)1); }
        else { w.Write((byte)2); }
    }

    private static void WriteChar(BinaryWriter w, object v)
    {
        // The char is encoded with the writer's UTF8 encoding, so it takes one to three bytes;
        // ReadChar decodes it with the same encoding.
        if (v != null && !(v is DBNull)) { w.Write((byte)0); w.Write((char)v); }
        else if (v is DBNull) { w.Write((byte)1); }
        else { w.Write((byte)2); }
    }

    private static void WriteDecimal(BinaryWriter w, object v)
    {
        // BinaryWriter stores a decimal in 16 bytes, so a present value takes 17 bytes including
        // the tag.
        if (v != null && !(v is DBNull)) { w.Write((byte)0); w.Write((decimal)v); }
        else if (v is DBNull) { w.Write((byte)1); }
        else { w.Write((byte)2); }
    }

    private static void WriteDateTime(BinaryWriter w, object v)
    {
        // Only Ticks is stored, so DateTimeKind is not kept; ReadDateTime rebuilds the value with
        // Kind Unspecified.
        if (v != null && !(v is DBNull)) { w.Write((byte)0); w.Write(((DateTime)v).Ticks); }
        else if (v is DBNull) { w.Write((byte)1); }
        else { w.Write((byte)2); }
    }

    private static void WriteDouble(BinaryWriter w, object v)
    {
        if (v != null && !(v is DBNull)) { w.Write((byte)0); w.Write((double)v); }
        else if (v is DBNull) { w.Write((byte)1); }
        else { w.Write((byte)2); }
    }

    private static void WriteGuid(BinaryWriter w, object v)
    {
        // ToByteArray always yields 16 bytes, which is the fixed length ReadGuid reads back.
        if (v != null && !(v is DBNull)) { w.Write((byte)0); w.Write(((Guid)v).ToByteArray()); }
        else if (v is DBNull) { w.Write((byte)1); }
        else { w.Write((byte)2); }
    }

    private static void WriteInt16(BinaryWriter w, object v)
    {
        if (v != null && !(v is DBNull)) { w.Write((byte)0); w.Write((short)v); }
        else if (v is DBNull) { w.Write((byte)1); }
        else { w.Write((byte)2); }
    }

    private static void WriteInt32(BinaryWriter w, object v)
    {
        // The unbox must match the boxed type exactly. It succeeds here because this writer is
        // chosen only for columns whose DataType produced the matching type name.
        if (v != null && !(v is DBNull)) { w.Write((byte)0); w.Write((int)v); }
        else if (v is DBNull) { w.Write((byte)1); }
        else { w.Write((byte)2); }
    }

    private static void WriteInt64(BinaryWriter w, object v)
    {
        if (v != null && !(v is DBNull)) { w.Write((byte)0); w.Write((long)v); }
        else if (v is DBNull) { w.Write((byte)1); }
        else { w.Write((byte)2); }
    }

    private static void WriteSByte(BinaryWriter w, object v)
    {
        if (v != null && !(v is DBNull)) { w.Write((byte)0); w.Write((sbyte)v); }
        else if (v is DBNull) { w.Write((byte)1); }
        else { w.Write((byte)2); }
    }

    private static void WriteSingle(BinaryWriter w, object v)
    {
        if (v != null && !(v is DBNull)) { w.Write((byte)0); w.Write((float)v); }
        else if (v is DBNull) { w.Write((byte)1); }
        else { w.Write((byte)2); }
    }

    private static void WriteString(BinaryWriter w, object v)
    {
        // The string is length-prefixed with a 7-bit encoded byte count. For example, "ab" writes
        // 00 for the tag, 02 for the length and then the two UTF8 bytes.
        if (v != null && !(v is DBNull)) { w.Write((byte)0); w.Write((string)v); }
        else if (v is DBNull) { w.Write((byte)1); }
        else { w.Write((byte)2); }
    }

    private static void WriteTimeSpan(BinaryWriter w, object v)
    {
        // TimeSpan is stored as its 64-bit tick count, which preserves the value exactly.
        if (v != null && !(v is DBNull)) { w.Write((byte)0); w.Write(((TimeSpan)v).Ticks); }
        else if (v is DBNull) { w.Write((byte)1); }
        else { w.Write((byte)2); }
    }

    private static void WriteUInt16(BinaryWriter w, object v)
    {
        if (v != null && !(v is DBNull)) { w.Write((byte)0); w.Write((ushort)v); }
        else if (v is DBNull) { w.Write((byte)1); }
        else { w.Write((byte)2); }
    }

    private static void WriteUInt32(BinaryWriter w, object v)
    {
        if (v != null && !(v is DBNull)) { w.Write((byte)0); w.Write((uint)v); }
        else if (v is DBNull) { w.Write((byte)1); }
        else { w.Write((byte)2); }
    }

    private static void WriteUInt64(BinaryWriter w, object v)
    {
        if (v != null && !(v is DBNull)) { w.Write((byte)0); w.Write((ulong)v); }
        else if (v is DBNull) { w.Write((byte)1); }
        else { w.Write((byte)2); }
    }

    /// <summary>
    /// Every reader below mirrors its writer: it reads the tag byte, reads the value only for tag
    /// 0, and returns DBNull.Value for tag 1. Any other tag returns null without consuming more
    /// bytes.
    /// </summary>
    private static object ReadBoolean(BinaryReader r)
    {
        var n = r.ReadByte();
        if (n == 0) { return r.ReadBoolean(); }
        if (n == 1) { return DBNull.Value; }

        return null;
    }

    private static object ReadByte(BinaryReader r)
    {
        var n = r.ReadByte();
        if (n == 0) { return r.ReadByte(); }
        if (n == 1) { return DBNull.Value; }

        return null;
    }

    private static object ReadBytes(BinaryReader r)
    {
        var n = r.ReadByte();
        // The 4-byte length comes first, so a length of 0 returns an empty array, matching the
        // writer's 5-byte form for an empty array.
        if (n == 0) { var len = r.ReadInt32(); return r.ReadBytes(len); }
        if (n == 1) { return DBNull.Value; }

        return null;
    }

    private static object ReadChar(BinaryReader r)
    {
        var n = r.ReadByte();
        if (n == 0) { return r.ReadChar(); }
        if (n == 1) { return DBNull.Value; }

        return null;
    }

    private static object ReadDecimal(BinaryReader r)
    {
        var n = r.ReadByte();
        if (n == 0) { return r.ReadDecimal(); }
        if (n == 1) { return DBNull.Value; }

        return null;
    }

    private static object ReadDateTime(BinaryReader r)
    {
        var n = r.ReadByte();
        // The ticks come back as an Int64 and rebuild a DateTime with Kind Unspecified.
        if (n == 0) { return new DateTime(r.ReadInt64()); }
        if (n == 1) { return DBNull.Value; }

        return null;
    }

    private static object ReadDouble(BinaryReader r)
    {
        var n = r.ReadByte();
        if (n == 0) { return r.ReadDouble(); }
        if (n == 1) { return DBNull.Value; }

        return null;
    }

    private static object ReadGuid(BinaryReader r)
    {
        var n = r.ReadByte();
        // Always takes exactly 16 bytes, the size ToByteArray wrote.
        if (n == 0) { return new Guid(r.ReadBytes(16)); }
        if (n == 1) { return DBNull.Value; }

        return null;
    }

    private static object ReadInt16(BinaryReader r)
    {
        var n = r.ReadByte();
        if (n == 0) { return r.ReadInt16(); }
        if (n == 1) { return DBNull.Value; }

        return null;
    }

    private static object ReadInt32(BinaryReader r)
    {
        var n = r.ReadByte();
        if (n == 0) { return r.ReadInt32(); }
        if (n == 1) { return DBNull.Value; }

        return null;
    }

    private static object ReadInt64(BinaryReader r)
    {
        var n = r.ReadByte();
        if (n == 0) { return r.ReadInt64(); }
        if (n == 1) { return DBNull.Value; }

        return null;
    }

    private static object ReadSByte(BinaryReader r)
    {
        var n = r.ReadByte();
        if (n == 0) { return r.ReadSByte(); }
        if (n == 1) { return DBNull.Value; }

        return null;
    }

    private static object ReadSingle(BinaryReader r)
    {
        var n = r.ReadByte();
        if (n == 0) { return r.ReadSingle(); }
        if (n == 1) { return DBNull.Value; }

        return null;
    }

    private static object ReadString(BinaryReader r)
    {
        var n = r.ReadByte();
        // Reads the 7-bit encoded length, then that many UTF8 bytes, the inverse of WriteString.
        if (n == 0) { return r.ReadString(); }
        if (n == 1) { return DBNull.Value; }

        return null;
    }

    private static object ReadTimeSpan(BinaryReader r)
    {
        var n = r.ReadByte();
        // Rebuilds the interval from the 64-bit tick count written by WriteTimeSpan.
        if (n == 0) { return new TimeSpan(r.ReadInt64()); }
        if (n == 1) { return DBNull.Value; }

        return null;
    }

    private static object ReadUInt16(BinaryReader r)
    {
        var n = r.ReadByte();
        if (n == 0) { return r.ReadUInt16(); }
        if (n == 1) { return DBNull.Value; }

        return null;
    }

    private static object ReadUInt32(BinaryReader r)
    {
        var n = r.ReadByte();
        if (n == 0) { return r.ReadUInt32(); }
        if (n == 1) { return DBNull.Value; }

        return null;
    }

    private static object ReadUInt64(BinaryReader r)
    {
        var n = r.ReadByte();
        if (n == 0) { return r.ReadUInt64(); }
        if (n == 1) { return DBNull.Value; }

        return null;
    }
}
