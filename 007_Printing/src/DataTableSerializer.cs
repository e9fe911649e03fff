/// <summary>
/// Converts a DataTable to a compact binary form and back, with optional compression through
/// LzCodec. Serialize writes the table name, the column count, each column's name and type name,
/// the count of non-deleted rows, and then every cell in column order. Deserialize reads the same
/// sequence in the same order and rebuilds a table. Both methods match each column's type name
/// against one fixed list and pick a per-type delegate, so the writer and reader lists line up by
/// column index. Each cell starts with a marker byte: 0 when a value follows, 1 for DBNull and 2
/// for null. A change to the layout or to the type list has to be made on both sides together, or
/// stored data will no longer read back.
/// </summary>
internal static class DataTableSerializer
{
    /// <summary>
    /// Returns the serialized bytes, compressed when compress is true. A column whose type is not
    /// in the supported list throws ArgumentOutOfRangeException while the columns are being
    /// described, before any row is written, and nothing is returned.
    /// </summary>
    public static byte[] Serialize(System.Data.DataTable table, bool compress)
    {
        var typeName = default(string);
        // Holds one writer delegate per column, in the order of table.Columns, so the row loop can
        // call columnWriters[index] for the cell at the same index.
        var columnWriters = default(System.Collections.Generic.List<System.Action<System.IO.BinaryWriter, object>>);
        using (var stream = new System.IO.MemoryStream())
        {
            // UTF-8 here must match the encoding given to the reader in Deserialize, because it
            // decides how strings and chars are turned into bytes.
            using (var writer = new System.IO.BinaryWriter(stream, System.Text.Encoding.UTF8))
            {
                // The table name goes through the same marked string writer as the cells, so it
                // takes a 0 marker before its length-prefixed text, and Deserialize reads it back
                // with ReadString.
                WriteString(writer, table.TableName);
                columnWriters = new System.Collections.Generic.List<System.Action<System.IO.BinaryWriter, object>>();
                var columnCount = table.Columns.Count;
                // Written as a four-byte little-endian int so the reader knows how many name and
                // type pairs follow.
                writer.Write(columnCount);
                
                foreach (System.Data.DataColumn column in table.Columns)
                {
                    // Type.ToString gives the type's full name; this text is stored and later
                    // handed to Type.GetType when the table is rebuilt.
                    typeName = column.DataType.ToString();
                    // Column name and type name use BinaryWriter's own length-prefixed string
                    // format without a marker byte, which Deserialize mirrors by calling
                    // reader.ReadString directly.
                    writer.Write(column.ColumnName);
                    writer.Write(typeName);
                    
                    // The type name is compared with a fixed list of names fetched from
                    // ResourceStrings2 by number; the first exact, case-sensitive match adds its
                    // writer, and the same list and order appear in Deserialize.
                    if (typeName == ResourceStrings2.GetString(1460742296))
                    {
                        columnWriters.Add(WriteBoolean);
                    }
                    else if (typeName == ResourceStrings2.GetString(1460742261))
                    {
                        columnWriters.Add(WriteByte);
                    }
                    else if (typeName == ResourceStrings2.GetString(1460742211))
                    {
                        // The byte-array writer is the one writer that stores an explicit length
                        // before its payload.
                        columnWriters.Add(WriteBytes);
                    }
                    else if (typeName == ResourceStrings2.GetString(1460742239))
                    {
                        columnWriters.Add(WriteChar);
                    }
                    else if (typeName == ResourceStrings2.GetString(1460742189))
                    {
                        columnWriters.Add(WriteDateTime);
                    }
                    else if (typeName == ResourceStrings2.GetString(1460742151))
                    {
                        columnWriters.Add(WriteDecimal);
                    }
                    else if (typeName == ResourceStrings2.GetString(1460742160))
                    {
                        columnWriters.Add(WriteDouble);
                    }
                    else if (typeName == ResourceStrings2.GetString(1460754412))
                    {
                        columnWriters.Add(WriteGuid);
                    }
                    else if (typeName == ResourceStrings2.GetString(1460754426))
                    {
                        columnWriters.Add(WriteInt16);
                    }
                    else if (typeName == ResourceStrings2.GetString(1460754377))
                    {
                        columnWriters.Add(WriteInt32);
                    }
                    else if (typeName == ResourceStrings2.GetString(1460754340))
                    {
                        columnWriters.Add(WriteInt64);
                    }
                    else if (typeName == ResourceStrings2.GetString(1460754355))
                    {
                        columnWriters.Add(WriteSByte);
                    }
                    else if (typeName == ResourceStrings2.GetString(1460754318))
                    {
                        columnWriters.Add(WriteSingle);
                    }
                    else if (typeName == ResourceStrings2.GetString(1460754330))
                    {
                        columnWriters.Add(WriteString);
                    }
                    else if (typeName == ResourceStrings2.GetString(1460754294))
                    {
                        columnWriters.Add(WriteTimeSpan);
                    }
                    else if (typeName == ResourceStrings2.GetString(1460754240))
                    {
                        columnWriters.Add(WriteUInt16);
                    }
                    else if (typeName == ResourceStrings2.GetString(1460754268))
                    {
                        columnWriters.Add(WriteUInt32);
                    }
                    else if (typeName == ResourceStrings2.GetString(1460754216))
                    {
                        columnWriters.Add(WriteUInt64);
                    }
                    else
                    {
                        // An unsupported column type stops serialization here; the message is
                        // built from two resource entries around the type name.
                        throw new System.ArgumentOutOfRangeException(ResourceStrings2.GetString(1460754180) + typeName + ResourceStrings2.GetString(1460754184));
                    }
                }
                
                // An empty table still writes a zero row count, and the reader then adds no rows.
                // Deleted rows whose deletion is not yet accepted have no current values, so they
                // are neither counted nor written.
                var rowCount = 0;
                // Rows.Count would include deleted rows, so the rows to be written are counted in
                // a first pass; the count must come before any row because the reader loops on it.
                // For example, five rows with one deleted write a count of 4.
                foreach (System.Data.DataRow row in table.Rows)
                    if (row.RowState != System.Data.DataRowState.Deleted)
                        rowCount++;
                writer.Write(rowCount);
                foreach (System.Data.DataRow row in table.Rows)
                {
                    if (row.RowState == System.Data.DataRowState.Deleted)
                        continue;
                    // Cells are written back to back with no separator or row marker, so the
                    // reader finds each boundary only through the same column count and delegate
                    // order.
                    for (var index = 0; index < columnCount; index++)
                    {
                        // An empty cell comes back from row[index] as DBNull.Value, which the
                        // writer stores as the single byte 1.
                        columnWriters[index].Invoke(writer, row[index]);
                    }
                }
            }
            
            // The writer's using block has already flushed and closed the stream here;
            // MemoryStream.ToArray still returns the contents of a closed stream.
            return compress ? LzCodec.Compress(stream.ToArray(), 1) : stream.ToArray();
        }
    }
    
    /// <summary>
    /// Rebuilds a table from bytes made by Serialize. The compressed flag must match the one used
    /// when writing, because data is decompressed only when it is true. Columns are created with
    /// the stored names and types, rows are added in stored order, and an unsupported type name
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public static System.Data.DataTable Deserialize(byte[] data, bool compressed)
    {
        var typeName = default(string);
        var columnReaders = default(System.Collections.Generic.List<System.Func<System.IO.BinaryReader, object>>);
        // Decompression happens before the reader is created, so the reader always sees the raw
        // layout Serialize produced.
        using (var stream = new System.IO.MemoryStream(compressed ? LzCodec.Decompress(data) : data))
        using (var reader = new System.IO.BinaryReader(stream, System.Text.Encoding.UTF8))
        {
            // The name is read with the marked string reader to match how Serialize wrote it.
            var table = new System.Data.DataTable()
            {
                TableName = (string) ReadString(reader)
            };
            
            // BeginLoadData turns off notifications, index maintenance and constraint checks until
            // EndLoadData, which makes the bulk Rows.Add calls below cheaper.
            table.BeginLoadData();
            columnReaders = new System.Collections.Generic.List<System.Func<System.IO.BinaryReader, object>>();
            // The column count read here also sets the length of the values array and the inner
            // loop for every row.
            var columnCount = reader.ReadInt32();
            var columnIndex = 0;
            
            while (columnIndex < columnCount)
            {
                var columnName = reader.ReadString();
                typeName = reader.ReadString();
                // The column is created from the stored type name before its reader is chosen, so
                // column order and reader order stay the same.
                table.Columns.Add(columnName, System.Type.GetType(typeName));
                
                // Each writer chosen in Serialize has its reader here, and every reader must
                // consume exactly the bytes its writer produced, or every later cell is misread.
                if (typeName == ResourceStrings2.GetString(1460742296))
                {
                    columnReaders.Add(ReadBoolean);
                }
                else if (typeName == ResourceStrings2.GetString(1460742261))
                {
                    columnReaders.Add(ReadByte);
                }
                else if (typeName == ResourceStrings2.GetString(1460742211))
                {
                    columnReaders.Add(ReadBytes);
                }
                else if (typeName == ResourceStrings2.GetString(1460742239))
                {
                    columnReaders.Add(ReadChar);
                }
                else if (typeName == ResourceStrings2.GetString(1460742189))
                {
                    columnReaders.Add(ReadDateTime);
                }
                else if (typeName == ResourceStrings2.GetString(1460742151))
                {
                    columnReaders.Add(ReadDecimal);
                }
                else if (typeName == ResourceStrings2.GetString(1460742160))
                {
                    columnReaders.Add(ReadDouble);
                }
                else if (typeName == ResourceStrings2.GetString(1460754412))
                {
                    columnReaders.Add(ReadGuid);
                }
                else if (typeName == ResourceStrings2.GetString(1460754426))
                {
                    columnReaders.Add(ReadInt16);
                }
                else if (typeName == ResourceStrings2.GetString(1460754377))
                {
                    columnReaders.Add(ReadInt32);
                }
                else if (typeName == ResourceStrings2.GetString(1460754340))
                {
                    columnReaders.Add(ReadInt64);
                }
                else if (typeName == ResourceStrings2.GetString(1460754355))
                {
                    columnReaders.Add(ReadSByte);
                }
                else if (typeName == ResourceStrings2.GetString(1460754318))
                {
                    columnReaders.Add(ReadSingle);
                }
                else if (typeName == ResourceStrings2.GetString(1460754330))
                {
                    columnReaders.Add(ReadString);
                }
                else if (typeName == ResourceStrings2.GetString(1460754294))
                {
                    columnReaders.Add(ReadTimeSpan);
                }
                else if (typeName == ResourceStrings2.GetString(1460754240))
                {
                    columnReaders.Add(ReadUInt16);
                }
                else if (typeName == ResourceStrings2.GetString(1460754268))
                {
                    columnReaders.Add(ReadUInt32);
                }
                else if (typeName == ResourceStrings2.GetString(1460754216))
                {
                    columnReaders.Add(ReadUInt64);
                }
                else
                {
                    throw new System.ArgumentOutOfRangeException(ResourceStrings2.GetString(1460754180) + typeName + ResourceStrings2.GetString(1460754088));
                }
                
                columnIndex++;
            }
            
            var rowIndex = 0;
            // Only non-deleted rows were written, so every row read here is added as a new row.
            var rowCount = reader.ReadInt32();
            // One array is filled and passed to Rows.Add for every row, and it is overwritten on
            // the next pass.
            var values = new object[columnCount];
            
            while (rowIndex < rowCount)
            {
                for (var index = 0; index < columnCount; index++)
                {
                    // Each reader consumes its marker byte and any payload, leaving the stream at
                    // the start of the next cell.
                    values[index] = columnReaders[index].Invoke(reader);
                }
                
                table.Rows.Add(values);
                rowIndex++;
            }
            
            // EndLoadData switches back on the checks that BeginLoadData turned off.
            table.EndLoadData();
            return table;
        }
    }
    
    /// <summary>
    /// Writes marker 0 and a one-byte bool for a value, the single byte 1 for DBNull and the single
    /// byte 2 for null; ReadBoolean mirrors this.
    /// </summary>
    private static void WriteBoolean(System.IO.BinaryWriter writer, object value)
    {
        // Null and DBNull are tested before the cast, since unboxing either one would throw.
        if (value != null && !(value is System.DBNull))
        {
            writer.Write((byte) 0);
            // The unboxing cast needs the boxed value to be exactly bool, which holds because the
            // column's DataType chose this writer; the other writers rely on the same match.
            writer.Write((bool) value);
        }
        else
        {
            if (value is System.DBNull)
            {
                writer.Write((byte) 1);
            }
            else
            {
                writer.Write((byte) 2);
            }
        }
    }
    
    /// <summary>
    /// Takes two bytes for a value, so 42 becomes 00 2A; a missing value takes one byte.
    /// </summary>
    private static void WriteByte(System.IO.BinaryWriter writer, object value)
    {
        if (value != null && !(value is System.DBNull))
        {
            writer.Write((byte) 0);
            writer.Write((byte) value);
        }
        else
        {
            if (value is System.DBNull)
            {
                writer.Write((byte) 1);
            }
            else
            {
                writer.Write((byte) 2);
            }
        }
    }
    
    /// <summary>
    /// Stores marker 0, a four-byte length and then the bytes: the array 1, 2, 3 becomes 00 03 00
    /// 00 00 01 02 03, and an empty array stops after the zero length.
    /// </summary>
    private static void WriteBytes(System.IO.BinaryWriter writer, object value)
    {
        if (value != null && !(value is System.DBNull))
        {
            writer.Write((byte) 0);
            var bytes = (byte[]) value;
            var length = bytes.Length;
            writer.Write(length);
            
            // Skipping the write for an empty array leaves only the zero length, which ReadBytes
            // turns back into an empty array.
            if (length > 0)
            {
                writer.Write(bytes);
            }
        }
        else
        {
            if (value is System.DBNull)
            {
                writer.Write((byte) 1);
            }
            else
            {
                writer.Write((byte) 2);
            }
        }
    }
    
    /// <summary>
    /// The char is encoded with the writer's UTF-8 encoding, so after the marker it takes one to
    /// three bytes rather than a fixed two.
    /// </summary>
    private static void WriteChar(System.IO.BinaryWriter writer, object value)
    {
        if (value != null && !(value is System.DBNull))
        {
            writer.Write((byte) 0);
            writer.Write((char) value);
        }
        else
        {
            if (value is System.DBNull)
            {
                writer.Write((byte) 1);
            }
            else
            {
                writer.Write((byte) 2);
            }
        }
    }
    
    /// <summary>
    /// BinaryWriter writes a decimal as 16 bytes, so a present value takes 17 bytes in all.
    /// </summary>
    private static void WriteDecimal(System.IO.BinaryWriter writer, object value)
    {
        if (value != null && !(value is System.DBNull))
        {
            writer.Write((byte) 0);
            writer.Write((decimal) value);
        }
        else
        {
            if (value is System.DBNull)
            {
                writer.Write((byte) 1);
            }
            else
            {
                writer.Write((byte) 2);
            }
        }
    }
    
    /// <summary>
    /// Only the tick count is written; ReadDateTime builds the value from ticks alone, so the
    /// restored DateTime always has DateTimeKind.Unspecified.
    /// </summary>
    private static void WriteDateTime(System.IO.BinaryWriter writer, object value)
    {
        if (value != null && !(value is System.DBNull))
        {
            writer.Write((byte) 0);
            writer.Write(((System.DateTime) value).Ticks);
        }
        else
        {
            if (value is System.DBNull)
            {
                writer.Write((byte) 1);
            }
            else
            {
                writer.Write((byte) 2);
            }
        }
    }
    
    /// <summary>
    /// Eight bytes of IEEE 754 double follow marker 0.
    /// </summary>
    private static void WriteDouble(System.IO.BinaryWriter writer, object value)
    {
        if (value != null && !(value is System.DBNull))
        {
            writer.Write((byte) 0);
            writer.Write((double) value);
        }
        else
        {
            if (value is System.DBNull)
            {
                writer.Write((byte) 1);
            }
            else
            {
                writer.Write((byte) 2);
            }
        }
    }
    
    /// <summary>
    /// Guid.ToByteArray yields 16 bytes and no length is written, which is why ReadGuid reads
    /// exactly 16.
    /// </summary>
    private static void WriteGuid(System.IO.BinaryWriter writer, object value)
    {
        if (value != null && !(value is System.DBNull))
        {
            writer.Write((byte) 0);
            writer.Write(((System.Guid) value).ToByteArray());
        }
        else
        {
            if (value is System.DBNull)
            {
                writer.Write((byte) 1);
            }
            else
            {
                writer.Write((byte) 2);
            }
        }
    }
    
    /// <summary>
    /// For example, -2 is written as 00 FE FF: the marker, then two little-endian bytes.
    /// </summary>
    private static void WriteInt16(System.IO.BinaryWriter writer, object value)
    {
        if (value != null && !(value is System.DBNull))
        {
            writer.Write((byte) 0);
            writer.Write((short) value);
        }
        else
        {
            if (value is System.DBNull)
            {
                writer.Write((byte) 1);
            }
            else
            {
                writer.Write((byte) 2);
            }
        }
    }
    
    /// <summary>
    /// For example, 5 is written as 00 05 00 00 00.
    /// </summary>
    private static void WriteInt32(System.IO.BinaryWriter writer, object value)
    {
        if (value != null && !(value is System.DBNull))
        {
            writer.Write((byte) 0);
            writer.Write((int) value);
        }
        else
        {
            if (value is System.DBNull)
            {
                writer.Write((byte) 1);
            }
            else
            {
                writer.Write((byte) 2);
            }
        }
    }
    
    /// <summary>
    /// The marker is followed by eight little-endian bytes.
    /// </summary>
    private static void WriteInt64(System.IO.BinaryWriter writer, object value)
    {
        if (value != null && !(value is System.DBNull))
        {
            writer.Write((byte) 0);
            writer.Write((long) value);
        }
        else
        {
            if (value is System.DBNull)
            {
                writer.Write((byte) 1);
            }
            else
            {
                writer.Write((byte) 2);
            }
        }
    }
    
    /// <summary>
    /// One signed byte follows the marker, so -1 becomes 00 FF.
    /// </summary>
    private static void WriteSByte(System.IO.BinaryWriter writer, object value)
    {
        if (value != null && !(value is System.DBNull))
        {
            writer.Write((byte) 0);
            writer.Write((sbyte) value);
        }
        else
        {
            if (value is System.DBNull)
            {
                writer.Write((byte) 1);
            }
            else
            {
                writer.Write((byte) 2);
            }
        }
    }
    
    /// <summary>
    /// Four bytes of float follow the marker.
    /// </summary>
    private static void WriteSingle(System.IO.BinaryWriter writer, object value)
    {
        if (value != null && !(value is System.DBNull))
        {
            writer.Write((byte) 0);
            writer.Write((float) value);
        }
        else
        {
            if (value is System.DBNull)
            {
                writer.Write((byte) 1);
            }
            else
            {
                writer.Write((byte) 2);
            }
        }
    }
    
    /// <summary>
    /// Also used for the table name. A string is stored as marker 0, BinaryWriter's 7-bit encoded
    /// byte length and the UTF-8 bytes, so "ab" becomes 00 02 61 62 and an empty string becomes 00
    /// 00, which keeps it distinct from DBNull (01) and null (02).
    /// </summary>
    private static void WriteString(System.IO.BinaryWriter writer, object value)
    {
        if (value != null && !(value is System.DBNull))
        {
            writer.Write((byte) 0);
            writer.Write((string) value);
        }
        else
        {
            if (value is System.DBNull)
            {
                writer.Write((byte) 1);
            }
            else
            {
                writer.Write((byte) 2);
            }
        }
    }
    
    /// <summary>
    /// Stored as its tick count, which is the whole of a TimeSpan's value, so it reads back
    /// unchanged.
    /// </summary>
    private static void WriteTimeSpan(System.IO.BinaryWriter writer, object value)
    {
        if (value != null && !(value is System.DBNull))
        {
            writer.Write((byte) 0);
            writer.Write(((System.TimeSpan) value).Ticks);
        }
        else
        {
            if (value is System.DBNull)
            {
                writer.Write((byte) 1);
            }
            else
            {
                writer.Write((byte) 2);
            }
        }
    }
    
    /// <summary>
    /// Two unsigned little-endian bytes follow the marker; 65535 becomes 00 FF FF.
    /// </summary>
    private static void WriteUInt16(System.IO.BinaryWriter writer, object value)
    {
        if (value != null && !(value is System.DBNull))
        {
            writer.Write((byte) 0);
            writer.Write((ushort) value);
        }
        else
        {
            if (value is System.DBNull)
            {
                writer.Write((byte) 1);
            }
            else
            {
                writer.Write((byte) 2);
            }
        }
    }
    
    /// <summary>
    /// Four unsigned little-endian bytes follow the marker.
    /// </summary>
    private static void WriteUInt32(System.IO.BinaryWriter writer, object value)
    {
        if (value != null && !(value is System.DBNull))
        {
            writer.Write((byte) 0);
            writer.Write((uint) value);
        }
        else
        {
            if (value is System.DBNull)
            {
                writer.Write((byte) 1);
            }
            else
            {
                writer.Write((byte) 2);
            }
        }
    }
    
    /// <summary>
    /// Eight unsigned little-endian bytes follow the marker.
    /// </summary>
    private static void WriteUInt64(System.IO.BinaryWriter writer, object value)
    {
        if (value != null && !(value is System.DBNull))
        {
            writer.Write((byte) 0);
            writer.Write((ulong) value);
        }
        else
        {
            if (value is System.DBNull)
            {
                writer.Write((byte) 1);
            }
            else
            {
                writer.Write((byte) 2);
            }
        }
    }
    
    /// <summary>
    /// Reads the marker first: 0 means a value follows, 1 gives DBNull.Value, and any other marker,
    /// 2 included, gives null without reading further. Every reader below follows this pattern.
    /// </summary>
    private static object ReadBoolean(System.IO.BinaryReader reader)
    {
        var marker = reader.ReadByte();
        
        if (marker == 0)
        {
            return reader.ReadBoolean();
        }
        
        if (marker == 1)
        {
            return System.DBNull.Value;
        }
        
        // Any marker other than 0 or 1 ends here and consumes nothing beyond the marker.
        return null;
    }
    
    private static object ReadByte(System.IO.BinaryReader reader)
    {
        var marker = reader.ReadByte();
        
        if (marker == 0)
        {
            // Returns a boxed byte, matching the column type, so Rows.Add needs no conversion.
            return reader.ReadByte();
        }
        
        if (marker == 1)
        {
            return System.DBNull.Value;
        }
        
        return null;
    }
    
    private static object ReadBytes(System.IO.BinaryReader reader)
    {
        var marker = reader.ReadByte();
        
        if (marker == 0)
        {
            // A negative length makes BinaryReader.ReadBytes throw; if the stream ends early it
            // returns fewer bytes than asked.
            var length = reader.ReadInt32();
            return reader.ReadBytes(length);
        }
        
        if (marker == 1)
        {
            return System.DBNull.Value;
        }
        
        return null;
    }
    
    private static object ReadChar(System.IO.BinaryReader reader)
    {
        var marker = reader.ReadByte();
        
        if (marker == 0)
        {
            // Decodes one char with the reader's UTF-8 encoding, consuming as many bytes as
            // WriteChar produced.
            return reader.ReadChar();
        }
        
        if (marker == 1)
        {
            return System.DBNull.Value;
        }
        
        return null;
    }
    
    private static object ReadDecimal(System.IO.BinaryReader reader)
    {
        var marker = reader.ReadByte();
        
        if (marker == 0)
        {
            // Reads the 16 bytes that WriteDecimal wrote.
            return reader.ReadDecimal();
        }
        
        if (marker == 1)
        {
            return System.DBNull.Value;
        }
        
        return null;
    }
    
    private static object ReadDateTime(System.IO.BinaryReader reader)
    {
        var marker = reader.ReadByte();
        
        if (marker == 0)
        {
            // The DateTime constructor throws if the ticks fall outside DateTime's range.
            return new System.DateTime(reader.ReadInt64());
        }
        
        if (marker == 1)
        {
            return System.DBNull.Value;
        }
        
        return null;
    }
    
    private static object ReadDouble(System.IO.BinaryReader reader)
    {
        var marker = reader.ReadByte();
        
        if (marker == 0)
        {
            return reader.ReadDouble();
        }
        
        if (marker == 1)
        {
            return System.DBNull.Value;
        }
        
        return null;
    }
    
    private static object ReadGuid(System.IO.BinaryReader reader)
    {
        var marker = reader.ReadByte();
        
        if (marker == 0)
        {
            // If the stream ends early, ReadBytes returns fewer than 16 bytes and the Guid
            // constructor throws ArgumentException.
            return new System.Guid(reader.ReadBytes(16));
        }
        
        if (marker == 1)
        {
            return System.DBNull.Value;
        }
        
        return null;
    }
    
    private static object ReadInt16(System.IO.BinaryReader reader)
    {
        var marker = reader.ReadByte();
        
        if (marker == 0)
        {
            // Reads two little-endian bytes as a signed short.
            return reader.ReadInt16();
        }
        
        if (marker == 1)
        {
            return System.DBNull.Value;
        }
        
        return null;
    }
    
    private static object ReadInt32(System.IO.BinaryReader reader)
    {
        var marker = reader.ReadByte();
        
        if (marker == 0)
        {
            // Reads four little-endian bytes as an int.
            return reader.ReadInt32();
        }
        
        if (marker == 1)
        {
            return System.DBNull.Value;
        }
        
        return null;
    }
    
    private static object ReadInt64(System.IO.BinaryReader reader)
    {
        var marker = reader.ReadByte();
        
        if (marker == 0)
        {
            // Reads eight little-endian bytes as a long.
            return reader.ReadInt64();
        }
        
        if (marker == 1)
        {
            return System.DBNull.Value;
        }
        
        return null;
    }
    
    private static object ReadSByte(System.IO.BinaryReader reader)
    {
        var marker = reader.ReadByte();
        
        if (marker == 0)
        {
            // Reads one byte as a signed value.
            return reader.ReadSByte();
        }
        
        if (marker == 1)
        {
            return System.DBNull.Value;
        }
        
        return null;
    }
    
    private static object ReadSingle(System.IO.BinaryReader reader)
    {
        var marker = reader.ReadByte();
        
        if (marker == 0)
        {
            // Reads four bytes as a float.
            return reader.ReadSingle();
        }
        
        if (marker == 1)
        {
            return System.DBNull.Value;
        }
        
        return null;
    }
    
    private static object ReadString(System.IO.BinaryReader reader)
    {
        var marker = reader.ReadByte();
        
        if (marker == 0)
        {
            // Reads the 7-bit encoded length and then that many UTF-8 bytes.
            return reader.ReadString();
        }
        
        if (marker == 1)
        {
            return System.DBNull.Value;
        }
        
        return null;
    }
    
    private static object ReadTimeSpan(System.IO.BinaryReader reader)
    {
        var marker = reader.ReadByte();
        
        if (marker == 0)
        {
            // Rebuilds the TimeSpan from its stored tick count.
            return new System.TimeSpan(reader.ReadInt64());
        }
        
        if (marker == 1)
        {
            return System.DBNull.Value;
        }
        
        return null;
    }
    
    private static object ReadUInt16(System.IO.BinaryReader reader)
    {
        var marker = reader.ReadByte();
        
        if (marker == 0)
        {
            // Reads two little-endian bytes as an unsigned short.
            return reader.ReadUInt16();
        }
        
        if (marker == 1)
        {
            return System.DBNull.Value;
        }
        
        return null;
    }
    
    private static object ReadUInt32(System.IO.BinaryReader reader)
    {
        var marker = reader.ReadByte();
        
        if (marker == 0)
        {
            // Reads four little-endian bytes as an unsigned int.
            return reader.ReadUInt32();
        }
        
        if (marker == 1)
        {
            return System.DBNull.Value;
        }
        
        return null;
    }
    
    private static object ReadUInt64(System.IO.BinaryReader reader)
    {
        var marker = reader.ReadByte();
        
        if (marker == 0)
        {
            // Reads eight little-endian bytes as an unsigned long.
            return reader.ReadUInt64();
        }
        
        if (marker == 1)
        {
            return System.DBNull.Value;
        }
        
        return null;
    }
}
