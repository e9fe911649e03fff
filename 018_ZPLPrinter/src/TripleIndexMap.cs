/*
 * Assigns codes 0, 1, 2 and so on to distinct triples in first-seen order, and exports them as a
 * DateEntry table.
 */
using System.Collections.Generic;

internal sealed class TripleIndexMap
{
    private Dictionary<int, int> codes = new Dictionary<int, int>();
    private int lastCode = -1;

    public TripleIndexMap()
    {
    }

    public int GetOrAddCode(int first, int second, int third)
    {
        // Keys stay distinct only while second and third fit in 0 to 255; (0, 1, 0) and (0, 0,
        // 256) both give key 256.
        int key = first << 16 | second << 8 | third;
        if (codes.ContainsKey(key))
        {
            return codes[key];
        }
        lastCode++;
        codes[key] = lastCode;
        return lastCode;
    }

    public DateEntry ToTable(ReaderContext context)
    {
        DateEntry table = new DateEntry(context);
        table.SetCount(codes.Count);
        foreach (KeyValuePair<int, int> entry in codes)
        {
            int key = entry.Key;
            table.SetEntry(entry.Value, key >> 16, (key & 0xFF00) >> 8, key & 0xFF);
        }
        return table;
    }

    public int Size()
    {
        return codes.Count;
    }
}
