/*
 * Builds, clones and saves typed data items whose concrete class is chosen by a text type key. A
 * static registry maps each key to a class, and Create instantiates the registered class through
 * its ReaderContext constructor, falling back to FallbackEntry for unknown keys. FromRecord turns
 * a stored record into an item by reading its type key, creating the item and letting the subclass
 * load the record's data. Save writes the subclass's record to a stream. Each item also carries
 * modified, order, rank and timestamp bookkeeping plus flags derived from its key.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal abstract class SerializableItem
{
    /// <summary>
    /// Creates an item from the record provided.
    /// </summary>
    /// <param name="p">The record holding the item's type and data</param>
    /// <param name="baseline">The reader context</param>
    /// <returns>An item of the type registered for the record.</returns>
    internal static SerializableItem FromRecord(DataBuffer p, ReaderContext baseline)
    {
        // The record's type bytes become the registry key, and rank is set to the record length
        // before LoadRecord runs, so subclasses can see it while loading.
        SerializableItem bc = SerializableItem.Create(SourceComparer.ToText(p.TypeBytes), baseline);
        bc.SetRank(p.Length);
        bc.LoadRecord(p);
        return bc;
    }

    internal static SerializableItem Create(String type, ReaderContext baseline)
    {
        SerializableItem objBC = null;
        if (IsRegistered(type))
        {
            Type cls = registeredTypes[type];
            Type[] par_type = { typeof(ReaderContext) };
            Object[] paramInc = { baseline };
            // Registered classes need a public constructor taking only a ReaderContext; otherwise
            // GetConstructor returns null and this line throws.
            objBC = (SerializableItem)(cls.GetConstructor(par_type).Invoke(paramInc));
        }
        // Reached for keys that are not registered, so an unknown record type still yields an item
        // instead of failing.
        if (objBC == null)
        {
            objBC = new FallbackEntry(type, baseline);
        }
        return objBC;
    }

    public DataBuffer ToRecord(int id, bool modularComp)
    {

        return new DataBuffer(id, Name, modularComp);
    }



    /// <summary>
    /// Creates a new instance of the item cloning its value.
    /// </summary>
    /// <param name="bc">The item to clone</param>
    /// <returns>A new item instance</returns>
    public static T CloneAs<T>(T bc, ReaderContext baseline) where T : SerializableItem
    {
        // The copy is created through the registry by bc's Name. If that key maps to another
        // class, or is unregistered so that a FallbackEntry comes back for a non-fallback item,
        // DataException is thrown before any data is copied.
        SerializableItem out_bc = SerializableItem.Create(bc.Name, baseline);
        if (out_bc.GetType() != bc.GetType()) throw new DataException(StringTable.buo(-1373901442) + out_bc.GetType()?.ToString() + StringTable.buo(-1373929785) + bc.GetType()?.ToString());
        out_bc.CopyFrom(bc);
        return (T)out_bc;
    }

    /// <summary>
    /// Returns a string representation of the object.
    /// </summary>
    /// <returns>This method returns a string representation of the object.</returns>
    public override string ToString()
    {
        return StringTable.buo(-1373901530) + Name + StringTable.buo(-1373902121) + GetRank() + StringTable.buo(-1373902144) + GetTimestamp() + StringTable.buo(-1373902132) + GetType().Name;
    }

    public abstract DataBuffer GetRecord();

    public abstract void LoadRecord(DataBuffer p0);

    public abstract void CopyFrom(SerializableItem p0);

    public abstract bool IsValid();

    public abstract SerializableItem.ItemKind GetKind();
    public readonly String Name;
    public readonly bool IsTemporary;
    public readonly bool IsSystem;
    public readonly bool IsHidden;
    protected readonly ReaderContext Context;
    private bool modified;
    private int order;
    private int rank;
    private long timestamp;
    /// <summary>
    /// Filled once when the class is first used. RegisterType adds to the same dictionary, and
    /// Dictionary.Add throws ArgumentException for a key already present, built-in keys included.
    /// </summary>
    private static Dictionary<string, Type> registeredTypes = BuildRegistry();

    public bool IsModified()
    {
        return modified;
    }

    public void SetModified(bool b)
    {
        modified = b;
    }

    public int GetOrder()
    {
        return order;
    }

    public void SetOrder(int i)
    {
        order = i;
    }

    public int GetRank()
    {
        return rank;
    }

    public void SetRank(int i)
    {
        rank = i;
    }

    public long GetTimestamp()
    {
        return timestamp;
    }

    public void SetTimestamp(long l)
    {
        timestamp = l;
    }

    /// <summary>
    /// Constructor. Creates a new instance of the SerializableItem object.
    /// </summary>
    protected SerializableItem(String type, ReaderContext baseline)
    {
        Name = type;
        Context = baseline;
        // The three flags are fixed at construction from the type key through SourceComparer
        // checks, and being readonly they never change afterward.
        IsTemporary = SourceComparer.IsFirstUpper(type);
        IsSystem = SourceComparer.IsSecondUpper(type);
        IsHidden = SourceComparer.IsFourthNotUpper(type);
        SetModified(false);

        // Order and rank start at -1 and timestamp at 0 until set; FromRecord sets rank right
        // after construction.
        SetOrder(-1);
        SetRank(-1);

        SetTimestamp(0);
    }

    private static Dictionary<string, Type> BuildRegistry()
    {
        Dictionary<string, Type> registry = new Dictionary<string, Type>();
        registry.Add(StringTable.buo(-1373958349), typeof(TextEntry));
        registry.Add(StringTable.buo(-1373958375), typeof(NumberEntry));
        registry.Add(StringTable.buo(-1373958396), typeof(DateEntry));
        registry.Add(StringTable.buo(-1373958338), typeof(BoolEntry));
        registry.Add(StringTable.buo(-1373901778), typeof(ListEntry));
        registry.Add(StringTable.buo(-1373901355), typeof(MapEntry));
        registry.Add(StringTable.buo(-1373901376), typeof(BlobEntry));
        registry.Add(StringTable.buo(-1373901361), typeof(StringEntry));
        registry.Add(StringTable.buo(-1373901318), typeof(TimeEntry));
        registry.Add(StringTable.buo(-1373901343), typeof(GuidEntry));
        registry.Add(StringTable.buo(-1373901332), typeof(RefEntry));
        registry.Add(StringTable.buo(-1373901413), typeof(DecimalEntry));
        registry.Add(StringTable.buo(-1373901434), typeof(ArrayEntry));
        registry.Add(StringTable.buo(-1373901427), typeof(ObjectEntry));
        registry.Add(StringTable.buo(-1373901384), typeof(FloatEntry));
        registry.Add(StringTable.buo(-1373901401), typeof(IntEntry));
        registry.Add(StringTable.buo(-1373901486), typeof(ShortEntry));
        registry.Add(StringTable.buo(-1373901479), typeof(ByteEntry));
        registry.Add(StringTable.buo(-1373901500), typeof(LongEntry));
        registry.Add(StringTable.buo(-1373901453), typeof(ByteSerializer));
        return registry;
    }

    public static void RegisterType(String p1, Type p2)
    {
        (registeredTypes).Add(p1, p2);
    }

    /// <summary>
    /// Checks whether a type has been registered under the given key.
    /// </summary>
    internal static bool IsRegistered(String p)
    {
        return (registeredTypes).ContainsKey(p);
    }

    internal bool IsPrimary()
    {
        return GetKind() == SerializableItem.ItemKind.Primary;
    }

    /// <summary>
    /// True for Primary, Secondary and Tertiary; the other kinds, Byte through Number, are not
    /// navigable.
    /// </summary>
    internal bool IsNavigable()
    {

        return (GetKind() == SerializableItem.ItemKind.Tertiary || GetKind() == SerializableItem.ItemKind.Primary || GetKind() == SerializableItem.ItemKind.Secondary);
    }

    internal bool IsSecondary()
    {
        return GetKind() == SerializableItem.ItemKind.Secondary;
    }

    internal void Save(Stream os)
    {

        DataBuffer rt = GetRecord();
        // A subclass that returns no record makes Save fail with a DataException naming the item
        // through ToString, and nothing is written.
        if (rt == null)
        {
            throw new DataException(StringTable.buo(-1373901538) + this);
        }
        else
        {
            rt.WriteTo(os);
        }
    }

    /// <summary>
    /// Values start at 1, so default(ItemKind), which is 0, matches no member.
    /// </summary>
    internal enum ItemKind
    {
        Primary = 1,
        Secondary = 2,
        Tertiary = 3,
        Byte = 4,
        Float = 5,
        Header = 6,
        Short = 7,
        Number = 8
    }
}
