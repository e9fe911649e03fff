/*
 * EntryList owns a list of BarcodeEntry items, and GetEntries returns that same list, so callers
 * add to and read it in place. Each BarcodeEntry holds one EntryType and one object array, and
 * both can be replaced through plain get and set methods.
 */
using System.Collections.Generic;

internal sealed class EntryList
{
    private List<BarcodeEntry> _Data = new List<BarcodeEntry>();

    public EntryList()
    { 
    }

    internal List<BarcodeEntry> GetEntries()
    {
        return _Data;
    }
}

internal sealed partial class BarcodeEntry
{
    public BarcodeEntry(EntryType entryType, object[] data)
    {
        this.entryType = entryType;
        this.data = data;
    }

    private EntryType entryType;
    private object[] data;

    internal EntryType GetEntryType() {
        return this.entryType;
    }

    internal void SetEntryType(EntryType entryType) {
        this.entryType = entryType;
    }

    internal object[] GetValues() {
        return this.data;
    }

    internal void SetValues(object[] data) {
        this.data = data;
    }
}
