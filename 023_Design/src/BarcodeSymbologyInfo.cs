/*
 * Builds a catalog of barcode symbologies. Each entry pairs a Symbology value with name, caption
 * and details text, and all of that text comes from ResourceStrings lookups. LoadAll creates the
 * 195 entries anew on every call and returns them in an ArrayList sorted by name through
 * CompareTo. RenderImage draws a preview bitmap for a symbology and code. GetSymbologyKey maps a
 * symbology to a key string that many symbologies share. The two static helpers take a Symbology
 * directly, so neither needs an entry or an earlier LoadAll call, and entries share no state
 * beyond their own four mutable fields.
 */
using System;
using System.Collections;
using Neodynamic.WinControls.BarcodeProfessional;

#region Internal Use
/// <summary>
/// Holds one catalog row. The Symbology value is not unique across rows: LoadAll gives three rows
/// the value 66 and two rows the value 78, among others. Code that maps a Symbology back to a row
/// must therefore choose among several matches. Equals is not overridden, so two rows with
/// identical fields are still different objects to ArrayList.Contains or IndexOf. Only ordering is
/// customized, through IComparable.
/// </summary>
internal sealed class BarcodeSymbologyInfo : IComparable
{
    /// <summary>
    /// Sort key and display text: CompareTo orders rows by it and ToString returns it.
    /// </summary>
    private string name;
    /// <summary>
    /// Secondary label. LoadAll passes string.Empty here for many rows but never null, so readers
    /// must handle an empty caption.
    /// </summary>
    private string caption;
    /// <summary>
    /// The enum value that RenderImage and GetSymbologyKey accept. Several rows hold the same
    /// value.
    /// </summary>
    private Symbology symbology;
    /// <summary>
    /// Descriptive text that is often shared. For example, every row with a value from 104 through
    /// 109 gets its details from one lookup id.
    /// </summary>
    private string details;

    /// <summary>
    /// Stores the four arguments as given, with no validation. A null name is accepted here, but it
    /// later makes ToString return null and makes CompareTo throw when this row is the left
    /// operand.
    /// </summary>
    public BarcodeSymbologyInfo(string name, string caption, Symbology symbology, string details)
    {
        this.name = name;
        this.caption = caption;
        this.symbology = symbology;
        this.details = details;
    }

    /// <summary>
    /// Returns the stored name unchanged. This is the value that both sorting and ToString rely on.
    /// </summary>
    public string GetName()
    {
        return name;
    }

    /// <summary>
    /// Replaces the name without any null or empty check. Renaming a row after LoadAll has sorted
    /// the list leaves that list out of order, and a BinarySearch on it can then miss entries until
    /// Sort is called again.
    /// </summary>
    public void SetName(string value)
    {
        name = value;
    }

    /// <summary>
    /// Returns the caption, which is string.Empty for many rows built by LoadAll.
    /// </summary>
    public string GetCaption()
    {
        return caption;
    }

    /// <summary>
    /// Accepts any value, including null, which LoadAll itself never stores.
    /// </summary>
    public void SetCaption(string value)
    {
        caption = value;
    }

    /// <summary>
    /// Returns the stored enum value, ready to pass to RenderImage or GetSymbologyKey.
    /// </summary>
    public Symbology GetSymbology()
    {
        return symbology;
    }

    /// <summary>
    /// No range check is made, so any integer cast to Symbology is kept. GetSymbologyKey returns
    /// string.Empty for a value that none of its cases lists.
    /// </summary>
    public void SetSymbology(Symbology value)
    {
        symbology = value;
    }

    /// <summary>
    /// Returns the details text. Rows that share a lookup id return equal strings.
    /// </summary>
    public string GetDetails()
    {
        return details;
    }

    /// <summary>
    /// Overwrites the details of this row only, even when other rows were built from the same
    /// lookup id.
    /// </summary>
    public void SetDetails(string value)
    {
        details = value;
    }


    /// <summary>
    /// Returns the name rather than the caption, so anything that turns a row into text shows the
    /// name. For example, a list control with no display member set shows the name. Returns null if
    /// the name was set to null.
    /// </summary>
    public override string ToString()
    {
        return name;
    }

    /// <summary>
    /// Orders rows by name using String.CompareTo, which compares according to the current culture,
    /// so the order LoadAll produces can change with the thread's culture. The sign follows
    /// String.CompareTo: names "Alpha" and "Beta" give a negative result, and equal names give
    /// zero.
    /// </summary>
    public int CompareTo(object obj)
    {
        // The 'is' test is false for null as well as for any other type, so comparing against null
        // throws here instead of returning a number. The thrown type is plain System.Exception
        // with a looked-up message, so a handler must catch Exception to see it.
        if (!(obj is BarcodeSymbologyInfo))
        {
            throw new Exception(ResourceStrings.LookupString(-1963417794));
        }
        // The 'as' cast cannot produce null here because the 'is' test above has already passed.
        BarcodeSymbologyInfo other = obj as BarcodeSymbologyInfo;
        // If this row's name is null, the call throws NullReferenceException. If only the other
        // row's name is null, String.CompareTo returns 1 and this row sorts after it.
        return this.GetName().CompareTo(other.GetName());
    }
    #region static functions

    /// <summary>
    /// Creates 195 new rows on each call, fetching every non-empty string argument from
    /// ResourceStrings, and then sorts them. Nothing is cached, so callers may change the returned
    /// rows or the list without affecting later calls, but each call repeats all the lookups. The
    /// order of the Add calls below decides which rows exist, not where they end up.
    /// </summary>
    public static ArrayList LoadAll()
    {
        // Untyped ArrayList. Every element added is a BarcodeSymbologyInfo, so consumers cast each
        // item back to that type.
        ArrayList list = new ArrayList();

        // Passes a bare 0 instead of a cast: C# converts the literal 0 to any enum type
        // implicitly, so this is the same as (Symbology)0. Arguments follow the constructor order:
        // name, caption, symbology, details.
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963417830), ResourceStrings.LookupString(-1963417844), 0, ResourceStrings.LookupString(-1963417783)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963421522), ResourceStrings.LookupString(-1963421552), (Symbology)1, ResourceStrings.LookupString(-1963421558)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963421457), ResourceStrings.LookupString(-1963421488), (Symbology)2, ResourceStrings.LookupString(-1963421648)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963421676), ResourceStrings.LookupString(-1963421690), (Symbology)3, ResourceStrings.LookupString(-1963421629)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963421256), ResourceStrings.LookupString(-1963421270), (Symbology)4, ResourceStrings.LookupString(-1963421214)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963421241), ResourceStrings.LookupString(-1963421240), (Symbology)5, ResourceStrings.LookupString(-1963421395)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963421439), ResourceStrings.LookupString(-1963421328), (Symbology)6, ResourceStrings.LookupString(-1963421373)));
        // This row and the next use one caption lookup id, and the row for 35 uses it too. The
        // three rows show the same caption while keeping distinct names and symbology values.
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963421019), ResourceStrings.LookupString(-1963421015), (Symbology)7, ResourceStrings.LookupString(-1963420956)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963420965), ResourceStrings.LookupString(-1963421015), (Symbology)8, ResourceStrings.LookupString(-1963420978)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963421148), ResourceStrings.LookupString(-1963421156), (Symbology)9, ResourceStrings.LookupString(-1963421085)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963421106), ResourceStrings.LookupString(-1963420763), (Symbology)10, ResourceStrings.LookupString(-1963420759)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963420685), ResourceStrings.LookupString(-1963420680), (Symbology)11, ResourceStrings.LookupString(-1963420872)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963420912), ResourceStrings.LookupString(-1963420922), (Symbology)12, ResourceStrings.LookupString(-1963420808)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963420847), ResourceStrings.LookupString(-1963420860), (Symbology)13, ResourceStrings.LookupString(-1963420500)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963420542), ResourceStrings.LookupString(-1963420427), (Symbology)14, ResourceStrings.LookupString(-1963420459)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963420469), ResourceStrings.LookupString(-1963420427), (Symbology)15, ResourceStrings.LookupString(-1963420611)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963420654), ResourceStrings.LookupString(-1963420672), (Symbology)16, ResourceStrings.LookupString(-1963420545)));
        // The rows for 17 and 18 share a caption lookup, yet GetSymbologyKey gives each of them
        // its own case.
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963420592), ResourceStrings.LookupString(-1963420604), (Symbology)17, ResourceStrings.LookupString(-1963420249)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963420258), ResourceStrings.LookupString(-1963420604), (Symbology)18, ResourceStrings.LookupString(-1963420286)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963420167), ResourceStrings.LookupString(-1963420207), (Symbology)19, ResourceStrings.LookupString(-1963420369)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963420290), ResourceStrings.LookupString(-1963420337), (Symbology)20, ResourceStrings.LookupString(-1963419993)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963419920), ResourceStrings.LookupString(-1963419966), (Symbology)21, ResourceStrings.LookupString(-1963420101)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963420159), ResourceStrings.LookupString(-1963420056), (Symbology)22, ResourceStrings.LookupString(-1963420089)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963419735), ResourceStrings.LookupString(-1963419749), (Symbology)23, ResourceStrings.LookupString(-1963419692)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963419703), ResourceStrings.LookupString(-1963419841), (Symbology)24, ResourceStrings.LookupString(-1963419885)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963419892), ResourceStrings.LookupString(-1963419793), (Symbology)25, ResourceStrings.LookupString(-1963419815)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963415377), ResourceStrings.LookupString(-1963415423), (Symbology)26, ResourceStrings.LookupString(-1963415301)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963415360), ResourceStrings.LookupString(-1963415494), (Symbology)27, ResourceStrings.LookupString(-1963415532)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963415439), ResourceStrings.LookupString(-1963415445), (Symbology)28, ResourceStrings.LookupString(-1963415482)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963415133), ResourceStrings.LookupString(-1963415152), (Symbology)29, ResourceStrings.LookupString(-1963415046)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963415078), ResourceStrings.LookupString(-1963420056), (Symbology)30, ResourceStrings.LookupString(-1963415258)));
        // The rows for 31 and 32 share a caption lookup but get separate keys from
        // GetSymbologyKey.
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963415179), ResourceStrings.LookupString(-1963415175), (Symbology)31, ResourceStrings.LookupString(-1963414860)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963414869), ResourceStrings.LookupString(-1963415175), (Symbology)32, ResourceStrings.LookupString(-1963414882)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963414796), ResourceStrings.LookupString(-1963414827), (Symbology)33, ResourceStrings.LookupString(-1963414833)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963414997), ResourceStrings.LookupString(-1963415023), (Symbology)34, ResourceStrings.LookupString(-1963414937)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963414960), ResourceStrings.LookupString(-1963421015), (Symbology)35, ResourceStrings.LookupString(-1963414973)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963414599), ResourceStrings.LookupString(-1963414612), (Symbology)36, ResourceStrings.LookupString(-1963414536)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963414562), ResourceStrings.LookupString(-1963414591), (Symbology)37, ResourceStrings.LookupString(-1963414754)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963414668), ResourceStrings.LookupString(-1963414663), (Symbology)38, ResourceStrings.LookupString(-1963414712)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963414368), ResourceStrings.LookupString(-1963414379), (Symbology)39, ResourceStrings.LookupString(-1963414299)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963414307), ResourceStrings.LookupString(-1963414326), (Symbology)40, ResourceStrings.LookupString(-1963414501)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963414405), ResourceStrings.LookupString(-1963414419), (Symbology)41, ResourceStrings.LookupString(-1963414086)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963414113), ResourceStrings.LookupString(-1963414144), (Symbology)42, ResourceStrings.LookupString(-1963414049)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963414229), ResourceStrings.LookupString(-1963414272), (Symbology)43, ResourceStrings.LookupString(-1963414150)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963414206), ResourceStrings.LookupString(-1963413836), (Symbology)44, ResourceStrings.LookupString(-1963413864)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963413763), ResourceStrings.LookupString(-1963413780), (Symbology)45, ResourceStrings.LookupString(-1963413809)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963413983), ResourceStrings.LookupString(-1963413998), (Symbology)46, ResourceStrings.LookupString(-1963413992)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963413892), ResourceStrings.LookupString(-1963413906), (Symbology)47, ResourceStrings.LookupString(-1963413944)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963413587), ResourceStrings.LookupString(-1963413514), (Symbology)48, ResourceStrings.LookupString(-1963413548)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963413728), ResourceStrings.LookupString(-1963413734), (Symbology)49, ResourceStrings.LookupString(-1963413644)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963413679), ResourceStrings.LookupString(-1963413696), (Symbology)50, ResourceStrings.LookupString(-1963417433)));
        // The rows for 51, 52 and 53 reuse the caption lookup of the row for 13, and
        // GetSymbologyKey puts 13, 51, 52 and 53 in its first group.
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963417447), ResourceStrings.LookupString(-1963420860), (Symbology)51, ResourceStrings.LookupString(-1963417356)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963417390), ResourceStrings.LookupString(-1963420860), (Symbology)52, ResourceStrings.LookupString(-1963417393)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963417553), ResourceStrings.LookupString(-1963420860), (Symbology)53, ResourceStrings.LookupString(-1963417572)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963417476), ResourceStrings.LookupString(-1963417491), (Symbology)54, ResourceStrings.LookupString(-1963417535)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963417179), ResourceStrings.LookupString(-1963417199), (Symbology)55, ResourceStrings.LookupString(-1963417101)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963417134), ResourceStrings.LookupString(-1963417140), (Symbology)56, ResourceStrings.LookupString(-1963417323)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963417230), ResourceStrings.LookupString(-1963417245), (Symbology)57, ResourceStrings.LookupString(-1963417273)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963416901), ResourceStrings.LookupString(-1963416919), (Symbology)58, ResourceStrings.LookupString(-1963416859)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963416890), ResourceStrings.LookupString(-1963417037), (Symbology)59, ResourceStrings.LookupString(-1963417074)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963416978), ResourceStrings.LookupString(-1963416996), (Symbology)60, ResourceStrings.LookupString(-1963416687)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963416590), ResourceStrings.LookupString(-1963416593), (Symbology)61, ResourceStrings.LookupString(-1963416797)));
        // The row for 62 reuses both the caption and the details lookup of the row for 19,
        // matching GetSymbologyKey's single case for 19 and 62.
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963416829), ResourceStrings.LookupString(-1963420207), (Symbology)62, ResourceStrings.LookupString(-1963420369)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963416729), ResourceStrings.LookupString(-1963416752), (Symbology)63, ResourceStrings.LookupString(-1963416410)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963416446), ResourceStrings.LookupString(-1963416325), (Symbology)64, ResourceStrings.LookupString(-1963416384)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963416532), ResourceStrings.LookupString(-1963416572), (Symbology)65, ResourceStrings.LookupString(-1963416496)));
        // The next three rows all carry value 66 and one shared details lookup, and differ only in
        // name and caption. The third row's name uses the same lookup id as this row's caption, so
        // one row's caption text is another row's name.
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963416161), ResourceStrings.LookupString(-1963416067), (Symbology)66, ResourceStrings.LookupString(-1963416096)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963416286), ResourceStrings.LookupString(-1963416291), (Symbology)66, ResourceStrings.LookupString(-1963416096)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963416067), ResourceStrings.LookupString(-1963416220), (Symbology)66, ResourceStrings.LookupString(-1963416096)));
        // Repeats the three-row pattern of 66 for value 69, and the rows below do the same for 72
        // and 75. Each value has one details lookup, and the first row's caption id comes back as
        // the third row's name id.
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963415897), ResourceStrings.LookupString(-1963415909), (Symbology)69, ResourceStrings.LookupString(-1963415820)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963415848), ResourceStrings.LookupString(-1963416007), (Symbology)69, ResourceStrings.LookupString(-1963415820)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963415909), ResourceStrings.LookupString(-1963416052), (Symbology)69, ResourceStrings.LookupString(-1963415820)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963415989), ResourceStrings.LookupString(-1963415647), (Symbology)72, ResourceStrings.LookupString(-1963415652)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963415582), ResourceStrings.LookupString(-1963415611), (Symbology)72, ResourceStrings.LookupString(-1963415652)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963415647), ResourceStrings.LookupString(-1963415764), (Symbology)72, ResourceStrings.LookupString(-1963415652)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963415697), ResourceStrings.LookupString(-1963411275), (Symbology)75, ResourceStrings.LookupString(-1963411312)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963411242), ResourceStrings.LookupString(-1963411399), (Symbology)75, ResourceStrings.LookupString(-1963411312)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963411275), ResourceStrings.LookupString(-1963411360), (Symbology)75, ResourceStrings.LookupString(-1963411312)));
        // The pairs for 78, 81 and 83 swap their ids. The second row's name id is the first row's
        // caption id and the other way round, so each pair shows the same two strings in opposite
        // roles.
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963411069), ResourceStrings.LookupString(-1963410951), (Symbology)78, ResourceStrings.LookupString(-1963410985)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963410951), ResourceStrings.LookupString(-1963411069), (Symbology)78, ResourceStrings.LookupString(-1963410985)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963411152), ResourceStrings.LookupString(-1963411179), (Symbology)81, ResourceStrings.LookupString(-1963411198)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963411179), ResourceStrings.LookupString(-1963411152), (Symbology)81, ResourceStrings.LookupString(-1963411198)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963411094), ResourceStrings.LookupString(-1963410761), (Symbology)83, ResourceStrings.LookupString(-1963410772)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963410761), ResourceStrings.LookupString(-1963411094), (Symbology)83, ResourceStrings.LookupString(-1963410772)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963410692), ResourceStrings.LookupString(-1963410706), (Symbology)85, ResourceStrings.LookupString(-1963410743)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963410898), ResourceStrings.LookupString(-1963410913), (Symbology)86, ResourceStrings.LookupString(-1963410819)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963410851), ResourceStrings.LookupString(-1963410871), (Symbology)87, ResourceStrings.LookupString(-1963410519)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963410560), ResourceStrings.LookupString(-1963410436), (Symbology)88, ResourceStrings.LookupString(-1963410475)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963410636), ResourceStrings.LookupString(-1963410643), (Symbology)89, ResourceStrings.LookupString(-1963410576)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963410596), ResourceStrings.LookupString(-1963410255), (Symbology)90, ResourceStrings.LookupString(-1963410261)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963410189), ResourceStrings.LookupString(-1963410207), (Symbology)91, ResourceStrings.LookupString(-1963410381)));
        // From here many rows pass string.Empty as the caption. LoadAll therefore never yields a
        // null caption, but it often yields an empty one.
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963410412), string.Empty, (Symbology)92, ResourceStrings.LookupString(-1963410330)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963409997), string.Empty, (Symbology)93, ResourceStrings.LookupString(-1963410043)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963409966), ResourceStrings.LookupString(-1963409973), (Symbology)94, ResourceStrings.LookupString(-1963410119)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963410175), string.Empty, (Symbology)95, ResourceStrings.LookupString(-1963410052)));
        // The rows for 96 and 97 share one details lookup, as do 98 and 99, 100 and 101, and 102
        // and 103. GetSymbologyKey pairs exactly these values under shared keys.
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963410086), string.Empty, (Symbology)96, ResourceStrings.LookupString(-1963410104)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963409787), string.Empty, (Symbology)97, ResourceStrings.LookupString(-1963410104)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963409677), string.Empty, (Symbology)98, ResourceStrings.LookupString(-1963409694)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963409872), string.Empty, (Symbology)99, ResourceStrings.LookupString(-1963409694)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963409873), string.Empty, (Symbology)100, ResourceStrings.LookupString(-1963409890)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963409812), string.Empty, (Symbology)101, ResourceStrings.LookupString(-1963409890)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963409829), string.Empty, (Symbology)102, ResourceStrings.LookupString(-1963409846)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963409512), string.Empty, (Symbology)103, ResourceStrings.LookupString(-1963409846)));
        // The six rows for 104 through 109 share one details lookup and fall into a single
        // GetSymbologyKey group.
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963409417), string.Empty, (Symbology)104, ResourceStrings.LookupString(-1963409440)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963409625), string.Empty, (Symbology)105, ResourceStrings.LookupString(-1963409440)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963409648), string.Empty, (Symbology)106, ResourceStrings.LookupString(-1963409440)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963409655), string.Empty, (Symbology)107, ResourceStrings.LookupString(-1963409440)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963409562), string.Empty, (Symbology)108, ResourceStrings.LookupString(-1963409440)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963409581), string.Empty, (Symbology)109, ResourceStrings.LookupString(-1963409440)));
        // From 110 to 135, rows come in groups of three with one value each (110, 113, 116, 119,
        // 126, 129, 132, 135) or in pairs (122, 124). Neighbouring groups also share details
        // lookups; for example, all six rows for 110 and 113 use one id. GetSymbologyKey maps
        // every one of these values to one key.
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963409600), ResourceStrings.LookupString(-1963413335), (Symbology)110, ResourceStrings.LookupString(-1963413369)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963413456), ResourceStrings.LookupString(-1963413482), (Symbology)110, ResourceStrings.LookupString(-1963413369)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963413335), ResourceStrings.LookupString(-1963413405), (Symbology)110, ResourceStrings.LookupString(-1963413369)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963413076), ResourceStrings.LookupString(-1963413003), (Symbology)113, ResourceStrings.LookupString(-1963413369)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963413021), ResourceStrings.LookupString(-1963413031), (Symbology)113, ResourceStrings.LookupString(-1963413369)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963413003), ResourceStrings.LookupString(-1963413226), (Symbology)113, ResourceStrings.LookupString(-1963413369)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963413153), ResourceStrings.LookupString(-1963412802), (Symbology)116, ResourceStrings.LookupString(-1963412846)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963412771), ResourceStrings.LookupString(-1963412935), (Symbology)116, ResourceStrings.LookupString(-1963412846)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963412802), ResourceStrings.LookupString(-1963412878), (Symbology)116, ResourceStrings.LookupString(-1963412846)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963412569), ResourceStrings.LookupString(-1963412602), (Symbology)119, ResourceStrings.LookupString(-1963412846)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963412486), ResourceStrings.LookupString(-1963412538), (Symbology)119, ResourceStrings.LookupString(-1963412846)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963412602), ResourceStrings.LookupString(-1963412705), (Symbology)119, ResourceStrings.LookupString(-1963412846)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963412668), ResourceStrings.LookupString(-1963412315), (Symbology)122, ResourceStrings.LookupString(-1963412322)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963412315), ResourceStrings.LookupString(-1963412668), (Symbology)122, ResourceStrings.LookupString(-1963412322)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963412258), ResourceStrings.LookupString(-1963412417), (Symbology)124, ResourceStrings.LookupString(-1963412322)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963412417), ResourceStrings.LookupString(-1963412258), (Symbology)124, ResourceStrings.LookupString(-1963412322)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963412440), ResourceStrings.LookupString(-1963412471), (Symbology)126, ResourceStrings.LookupString(-1963412369)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963412052), ResourceStrings.LookupString(-1963412086), (Symbology)126, ResourceStrings.LookupString(-1963412369)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963412471), ResourceStrings.LookupString(-1963412025), (Symbology)126, ResourceStrings.LookupString(-1963412369)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963412224), ResourceStrings.LookupString(-1963412127), (Symbology)129, ResourceStrings.LookupString(-1963412369)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963412153), ResourceStrings.LookupString(-1963411803), (Symbology)129, ResourceStrings.LookupString(-1963412369)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963412127), ResourceStrings.LookupString(-1963411726), (Symbology)129, ResourceStrings.LookupString(-1963412369)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963411909), ResourceStrings.LookupString(-1963411956), (Symbology)132, ResourceStrings.LookupString(-1963411886)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963411569), ResourceStrings.LookupString(-1963411491), (Symbology)132, ResourceStrings.LookupString(-1963411886)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963411956), ResourceStrings.LookupString(-1963411702), (Symbology)132, ResourceStrings.LookupString(-1963411886)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963439981), ResourceStrings.LookupString(-1963439900), (Symbology)135, ResourceStrings.LookupString(-1963411886)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963439926), ResourceStrings.LookupString(-1963440104), (Symbology)135, ResourceStrings.LookupString(-1963411886)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963439900), ResourceStrings.LookupString(-1963439691), (Symbology)135, ResourceStrings.LookupString(-1963411886)));
        // The rows for 138, 140, 142 and 144 come in pairs with swapped name and caption ids.
        // Details are shared by 138 with 140 and by 142 with 144, and GetSymbologyKey gives 138
        // through 145 one key.
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963439650), ResourceStrings.LookupString(-1963439810), (Symbology)138, ResourceStrings.LookupString(-1963439850)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963439810), ResourceStrings.LookupString(-1963439650), (Symbology)138, ResourceStrings.LookupString(-1963439850)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963439787), ResourceStrings.LookupString(-1963439435), (Symbology)140, ResourceStrings.LookupString(-1963439850)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963439435), ResourceStrings.LookupString(-1963439787), (Symbology)140, ResourceStrings.LookupString(-1963439850)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963439443), ResourceStrings.LookupString(-1963439371), (Symbology)142, ResourceStrings.LookupString(-1963439403)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963439371), ResourceStrings.LookupString(-1963439443), (Symbology)142, ResourceStrings.LookupString(-1963439403)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963439588), ResourceStrings.LookupString(-1963439516), (Symbology)144, ResourceStrings.LookupString(-1963439403)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963439516), ResourceStrings.LookupString(-1963439588), (Symbology)144, ResourceStrings.LookupString(-1963439403)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963439548), ResourceStrings.LookupString(-1963439181), (Symbology)146, ResourceStrings.LookupString(-1963439189)));
        // The row for 147 reuses the details lookup of the row for 37, and so does the row for 149
        // below. The row for 148 reuses the details of 36. These match the key groups 37/147/149
        // and 36/148 in GetSymbologyKey.
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963439227), ResourceStrings.LookupString(-1963439224), (Symbology)147, ResourceStrings.LookupString(-1963414754)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963439134), string.Empty, (Symbology)148, ResourceStrings.LookupString(-1963414536)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963439143), string.Empty, (Symbology)149, ResourceStrings.LookupString(-1963414754)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963439304), string.Empty, (Symbology)150, ResourceStrings.LookupString(-1963439338)));
        // The row for 152 takes this row's name id as its caption. 151 and 152 also share a
        // details lookup and one GetSymbologyKey case.
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963439241), ResourceStrings.LookupString(-1963439235), (Symbology)151, ResourceStrings.LookupString(-1963438926)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963438948), ResourceStrings.LookupString(-1963439241), (Symbology)152, ResourceStrings.LookupString(-1963438926)));
        // Rows 153 to 162 each have their own details lookup. GetSymbologyKey still folds 154 to
        // 156 into the group of 58 and 59, 157 to 159 into the group of 60 and 61, and 160 into
        // the group of 57.
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963438857), string.Empty, (Symbology)153, ResourceStrings.LookupString(-1963438855)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963438882), string.Empty, (Symbology)154, ResourceStrings.LookupString(-1963439053)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963439076), string.Empty, (Symbology)155, ResourceStrings.LookupString(-1963438987)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963439023), string.Empty, (Symbology)156, ResourceStrings.LookupString(-1963438665)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963438704), string.Empty, (Symbology)157, ResourceStrings.LookupString(-1963438603)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963438626), string.Empty, (Symbology)158, ResourceStrings.LookupString(-1963438793)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963438829), string.Empty, (Symbology)159, ResourceStrings.LookupString(-1963438839)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963438766), string.Empty, (Symbology)160, ResourceStrings.LookupString(-1963438409)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963438448), string.Empty, (Symbology)161, ResourceStrings.LookupString(-1963438351)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963438395), string.Empty, (Symbology)162, ResourceStrings.LookupString(-1963438531)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963438568), ResourceStrings.LookupString(-1963438584), (Symbology)163, ResourceStrings.LookupString(-1963438500)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963438186), ResourceStrings.LookupString(-1963438205), (Symbology)164, ResourceStrings.LookupString(-1963438086)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963438142), ResourceStrings.LookupString(-1963438303), (Symbology)165, ResourceStrings.LookupString(-1963438305)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963438215), ResourceStrings.LookupString(-1963438256), (Symbology)166, ResourceStrings.LookupString(-1963438269)));
        // The row for 167 reuses the caption lookup of the row for 10, and both fall in
        // GetSymbologyKey's first group.
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963442011), ResourceStrings.LookupString(-1963420763), (Symbology)167, ResourceStrings.LookupString(-1963442019)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963441928), ResourceStrings.LookupString(-1963441964), (Symbology)168, ResourceStrings.LookupString(-1963441982)));
        // The rows for 169 and 170 share both caption and details lookups, but GetSymbologyKey
        // gives each its own case.
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963442143), ResourceStrings.LookupString(-1963442176), (Symbology)169, ResourceStrings.LookupString(-1963442056)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963442112), ResourceStrings.LookupString(-1963442176), (Symbology)170, ResourceStrings.LookupString(-1963442056)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963441745), ResourceStrings.LookupString(-1963441775), (Symbology)171, ResourceStrings.LookupString(-1963441789)));
        // From here the Add order leaves numeric order: 173 comes before 172, 175 before 174, and
        // 181 before 177. This has no effect on the result because Sort reorders all rows by name.
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963441672), ResourceStrings.LookupString(-1963441708), (Symbology)173, ResourceStrings.LookupString(-1963441727)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963441888), ResourceStrings.LookupString(-1963441892), (Symbology)172, ResourceStrings.LookupString(-1963441805)));
        // Name and caption use the same lookup id, so this row shows identical name and caption
        // text.
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963441839), ResourceStrings.LookupString(-1963441839), (Symbology)175, ResourceStrings.LookupString(-1963441842)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963441490), string.Empty, (Symbology)174, ResourceStrings.LookupString(-1963441510)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963441438), ResourceStrings.LookupString(-1963441453), (Symbology)176, ResourceStrings.LookupString(-1963441610)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963441622), string.Empty, (Symbology)178, ResourceStrings.LookupString(-1963441640)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963441543), string.Empty, (Symbology)181, ResourceStrings.LookupString(-1963441555)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963441596), string.Empty, (Symbology)177, ResourceStrings.LookupString(-1963441226)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963441237), string.Empty, (Symbology)179, ResourceStrings.LookupString(-1963441251)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963441166), string.Empty, (Symbology)180, ResourceStrings.LookupString(-1963441184)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963441214), string.Empty, (Symbology)182, ResourceStrings.LookupString(-1963441369)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963441408), string.Empty, (Symbology)183, ResourceStrings.LookupString(-1963441307)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963441330), string.Empty, (Symbology)184, ResourceStrings.LookupString(-1963440961)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963441005), string.Empty, (Symbology)185, ResourceStrings.LookupString(-1963441012)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963440920), string.Empty, (Symbology)186, ResourceStrings.LookupString(-1963440947)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963441130), string.Empty, (Symbology)187, ResourceStrings.LookupString(-1963441034)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963441084), string.Empty, (Symbology)188, ResourceStrings.LookupString(-1963440736)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963440646), string.Empty, (Symbology)189, ResourceStrings.LookupString(-1963440701)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963440857), string.Empty, (Symbology)190, ResourceStrings.LookupString(-1963440852)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963440884), string.Empty, (Symbology)191, ResourceStrings.LookupString(-1963440773)));
        // 193 is added before 192. Together with 191, they share one details lookup and one
        // GetSymbologyKey case.
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963440812), string.Empty, (Symbology)193, ResourceStrings.LookupString(-1963440773)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963440818), string.Empty, (Symbology)192, ResourceStrings.LookupString(-1963440773)));
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963440452), string.Empty, (Symbology)194, ResourceStrings.LookupString(-1963440495)));
        // Last row. A row added for a further symbology also needs a case in GetSymbologyKey, or
        // that value gets string.Empty as its key.
        list.Add(new BarcodeSymbologyInfo(ResourceStrings.LookupString(-1963440391), string.Empty, (Symbology)195, ResourceStrings.LookupString(-1963440407)));

        // Sorts in place using each row's CompareTo, so the result is ordered by name under the
        // current culture. ArrayList.Sort is not stable, so rows whose names compare equal may end
        // up in either order. An exception from CompareTo, such as one caused by a null name,
        // surfaces as an InvalidOperationException from Sort.
        list.Sort();

        // Index positions in the returned list follow name order, not symbology value, so an index
        // cannot be turned into a Symbology without reading the row.
        return list;
    }

    /// <summary>
    /// Draws a preview of the symbology with the given code, sized to fit the given area in
    /// inches, as the symbology drop-down shows it.
    /// </summary>
    public static System.Drawing.Image RenderImage(Symbology symbology, string code, System.Drawing.SizeF size)
    {
        // Creates a temporary BarcodeProfessional control just to draw one image. The using block
        // disposes the control when the method returns, after GetBarcodeImage has run.
        using (BarcodeProfessional barcode = new BarcodeProfessional())
        {
            barcode.Symbology = symbology;
            // The code string reaches the control with no check here, so any rejection of it for
            // this symbology comes from the control.
            barcode.Code = code;
            // Units are set to inches and FitProportional is turned on before width and height are
            // assigned.
            barcode.BarcodeUnit = BarcodeUnit.Inch;
            barcode.FitProportional = true;
            // Each dimension is the area multiplied by 96 and truncated toward zero by the int
            // cast. A 1.5 by 0.75 area gives 144 and 72, while a 0.01 by 0.01 area gives 0 and 0.
            barcode.Width = (int)(size.Width * 96f);
            barcode.Height = (int)(size.Height * 96f);
            // The image is requested at 96 dpi, the same factor used to convert the size above, so
            // a change to one of these factors applies to only part of the conversion unless both
            // are changed.
            return barcode.GetBarcodeImage(96f);
        }
    }

    /// <summary>
    /// Maps a Symbology to a key string through one switch. Many values share a key, so a key does
    /// not identify a single symbology. C# rejects duplicate case labels, so each value matches at
    /// most one case. No section falls through, so the order of the cases changes nothing. A value
    /// that no case names, such as (Symbology)200, leaves result at string.Empty.
    /// </summary>
    public static string GetSymbologyKey(Symbology symbology)
    {
        // Starts empty so that values with no case return string.Empty rather than null.
        string result = string.Empty;

        switch (symbology)
        {
            // As in LoadAll, a bare 0 is a valid enum case label. This first group spreads the
            // widest: 0 through 6, 9, 10, 12, 13, 47, 51 to 53, 88, 91 and 167 all share one key.
            case 0:
            case (Symbology)1:
            case (Symbology)2:
            case (Symbology)3:
            case (Symbology)4:
            case (Symbology)5:
            case (Symbology)6:
            case (Symbology)9:
            case (Symbology)10:
            case (Symbology)12:
            case (Symbology)13:
            case (Symbology)47:
            case (Symbology)51:
            case (Symbology)52:
            case (Symbology)53:
            case (Symbology)88:
            case (Symbology)91:
            case (Symbology)167:
                // Each call performs at most one lookup, only in the branch it takes; the key text
                // is not kept between calls.
                result = ResourceStrings.LookupString(-1963440436);
                break;

            case (Symbology)7:
                result = ResourceStrings.LookupString(-1963440580);
                break;

            case (Symbology)8:
                result = ResourceStrings.LookupString(-1963440595);
                break;

            case (Symbology)11:
                result = ResourceStrings.LookupString(-1963440615);
                break;

            // 14 and 15 share a caption lookup in LoadAll and share this key with 45, 64 and 177.
            case (Symbology)14:
            case (Symbology)15:
            case (Symbology)45:
            case (Symbology)64:
            case (Symbology)177:
                result = ResourceStrings.LookupString(-1963440523);
                break;

            case (Symbology)16:
            case (Symbology)85:
            case (Symbology)95:
            case (Symbology)150:
            case (Symbology)188:
                result = ResourceStrings.LookupString(-1963440519);
                break;

            case (Symbology)17:
                result = ResourceStrings.LookupString(-1963440534);
                break;

            case (Symbology)18:
                result = ResourceStrings.LookupString(-1963440552);
                break;

            case (Symbology)21:
                result = ResourceStrings.LookupString(-1963440565);
                break;

            // 26 is listed before 25. Case order does not change which key a value gets.
            case (Symbology)26:
                result = ResourceStrings.LookupString(-1963440198);
                break;

            case (Symbology)25:
                result = ResourceStrings.LookupString(-1963440216);
                break;

            case (Symbology)35:
                result = ResourceStrings.LookupString(-1963440252);
                break;

            // 24, 29 and 30 share a key, while each of their neighbours 25 to 28 has a case of its
            // own.
            case (Symbology)24:
            case (Symbology)29:
            case (Symbology)30:
                result = ResourceStrings.LookupString(-1963440144);
                break;

            case (Symbology)39:
                result = ResourceStrings.LookupString(-1963440157);
                break;

            case (Symbology)38:
                result = ResourceStrings.LookupString(-1963440161);
                break;

            // 36 and 148 share this key, and LoadAll gives their rows the same details text as
            // well.
            case (Symbology)36:
            case (Symbology)148:
                result = ResourceStrings.LookupString(-1963440177);
                break;

            case (Symbology)32:
                result = ResourceStrings.LookupString(-1963440325);
                break;

            case (Symbology)31:
                result = ResourceStrings.LookupString(-1963440361);
                break;

            case (Symbology)40:
                result = ResourceStrings.LookupString(-1963440360);
                break;

            case (Symbology)34:
                result = ResourceStrings.LookupString(-1963440261);
                break;

            case (Symbology)20:
                result = ResourceStrings.LookupString(-1963440277);
                break;

            case (Symbology)22:
                result = ResourceStrings.LookupString(-1963440290);
                break;

            // Matches the shared details lookup of the rows for 37, 147 and 149 in LoadAll.
            case (Symbology)37:
            case (Symbology)147:
            case (Symbology)149:
                result = ResourceStrings.LookupString(-1963440308);
                break;

            case (Symbology)23:
                result = ResourceStrings.LookupString(-1963435866);
                break;

            case (Symbology)33:
                result = ResourceStrings.LookupString(-1963435876);
                break;

            // The single key for 19 and 62, whose rows share caption and details in LoadAll.
            case (Symbology)19:
            case (Symbology)62:
                result = ResourceStrings.LookupString(-1963435789);
                break;

            case (Symbology)28:
                result = ResourceStrings.LookupString(-1963435800);
                break;

            case (Symbology)27:
                result = ResourceStrings.LookupString(-1963435815);
                break;

            // Four values far apart in the enum, 41, 44, 87 and 187, share this key.
            case (Symbology)41:
            case (Symbology)44:
            case (Symbology)87:
            case (Symbology)187:
                result = ResourceStrings.LookupString(-1963435832);
                break;

            case (Symbology)42:
                result = ResourceStrings.LookupString(-1963400918);
                break;

            case (Symbology)43:
                result = ResourceStrings.LookupString(-1963418364);
                break;

            case (Symbology)46:
                result = ResourceStrings.LookupString(-1963435993);
                break;

            case (Symbology)48:
                result = ResourceStrings.LookupString(-1963436002);
                break;

            case (Symbology)49:
                result = ResourceStrings.LookupString(-1963435919);
                break;

            case (Symbology)50:
                result = ResourceStrings.LookupString(-1963435948);
                break;

            case (Symbology)54:
                result = ResourceStrings.LookupString(-1963435967);
                break;

            case (Symbology)55:
                result = ResourceStrings.LookupString(-1963435590);
                break;

            case (Symbology)56:
                result = ResourceStrings.LookupString(-1963435621);
                break;

            case (Symbology)57:
            case (Symbology)160:
                result = ResourceStrings.LookupString(-1963435639);
                break;

            // This group and the next mirror each other: 58, 59, 154 to 156 and 182 take one key,
            // while 60, 61, 157 to 159 and 183 take another.
            case (Symbology)58:
            case (Symbology)59:
            case (Symbology)154:
            case (Symbology)155:
            case (Symbology)156:
            case (Symbology)182:
                result = ResourceStrings.LookupString(-1963435549);
                break;

            case (Symbology)60:
            case (Symbology)61:
            case (Symbology)157:
            case (Symbology)158:
            case (Symbology)159:
            case (Symbology)183:
                result = ResourceStrings.LookupString(-1963435553);
                break;

            case (Symbology)63:
                result = ResourceStrings.LookupString(-1963418254);
                break;

            case (Symbology)65:
                result = ResourceStrings.LookupString(-1963435583);
                break;

            // 66 to 78 plus 80 share one key. The group includes 67, 68, 70, 71, 73, 74, 76 and
            // 77, for which LoadAll creates no rows; a Symbology set to one of those still gets
            // this key.
            case (Symbology)66:
            case (Symbology)67:
            case (Symbology)68:
            case (Symbology)69:
            case (Symbology)70:
            case (Symbology)71:
            case (Symbology)72:
            case (Symbology)73:
            case (Symbology)74:
            case (Symbology)75:
            case (Symbology)76:
            case (Symbology)77:
            case (Symbology)78:
            case (Symbology)80:
                result = ResourceStrings.LookupString(-1963435738);
                break;

            // 81 to 84 share a key, though LoadAll creates rows only for 81 and 83, two of each.
            case (Symbology)81:
            case (Symbology)82:
            case (Symbology)83:
            case (Symbology)84:
                result = ResourceStrings.LookupString(-1963435758);
                break;

            case (Symbology)86:
            case (Symbology)89:
            case (Symbology)164:
                result = ResourceStrings.LookupString(-1963435651);
                break;

            case (Symbology)90:
                result = ResourceStrings.LookupString(-1963435668);
                break;

            case (Symbology)92:
                result = ResourceStrings.LookupString(-1963435685);
                break;

            case (Symbology)93:
                result = ResourceStrings.LookupString(-1963435353);
                break;

            case (Symbology)94:
                result = ResourceStrings.LookupString(-1963435365);
                break;

            case (Symbology)96:
            case (Symbology)97:
                result = ResourceStrings.LookupString(-1963435389);
                break;

            case (Symbology)98:
            case (Symbology)99:
                result = ResourceStrings.LookupString(-1963435293);
                break;

            case (Symbology)100:
            case (Symbology)101:
                result = ResourceStrings.LookupString(-1963435303);
                break;

            case (Symbology)102:
            case (Symbology)103:
                result = ResourceStrings.LookupString(-1963435461);
                break;

            // Matches LoadAll's six rows for 104 to 109, which share one details lookup.
            case (Symbology)104:
            case (Symbology)105:
            case (Symbology)106:
            case (Symbology)107:
            case (Symbology)108:
            case (Symbology)109:
                result = ResourceStrings.LookupString(-1963435502);
                break;

            // Every value from 110 to 137 maps here, although LoadAll creates rows only for 110,
            // 113, 116, 119, 122, 124, 126, 129, 132 and 135.
            case (Symbology)110:
            case (Symbology)111:
            case (Symbology)112:
            case (Symbology)113:
            case (Symbology)114:
            case (Symbology)115:
            case (Symbology)116:
            case (Symbology)117:
            case (Symbology)118:
            case (Symbology)119:
            case (Symbology)120:
            case (Symbology)121:
            case (Symbology)122:
            case (Symbology)123:
            case (Symbology)124:
            case (Symbology)125:
            case (Symbology)126:
            case (Symbology)127:
            case (Symbology)128:
            case (Symbology)129:
            case (Symbology)130:
            case (Symbology)131:
            case (Symbology)132:
            case (Symbology)133:
            case (Symbology)134:
            case (Symbology)135:
            case (Symbology)136:
            case (Symbology)137:
                result = ResourceStrings.LookupString(-1963435417);
                break;

            // 138 to 145 share a key, while LoadAll holds pairs only for 138, 140, 142 and 144.
            case (Symbology)138:
            case (Symbology)139:
            case (Symbology)140:
            case (Symbology)141:
            case (Symbology)142:
            case (Symbology)143:
            case (Symbology)144:
            case (Symbology)145:
                result = ResourceStrings.LookupString(-1963435430);
                break;

            case (Symbology)146:
                result = ResourceStrings.LookupString(-1963435096);
                break;

            // 151 and 152 share this key, matching their shared details lookup in LoadAll.
            case (Symbology)151:
            case (Symbology)152:
                result = ResourceStrings.LookupString(-1963435107);
                break;

            case (Symbology)153:
                result = ResourceStrings.LookupString(-1963435122);
                break;

            case (Symbology)161:
                result = ResourceStrings.LookupString(-1963435010);
                break;

            case (Symbology)162:
                result = ResourceStrings.LookupString(-1963435187);
                break;

            case (Symbology)163:
                result = ResourceStrings.LookupString(-1963434823);
                break;

            case (Symbology)166:
                result = ResourceStrings.LookupString(-1963434852);
                break;

            case (Symbology)165:
                result = ResourceStrings.LookupString(-1963434866);
                break;

            case (Symbology)168:
                result = ResourceStrings.LookupString(-1963434758);
                break;

            case (Symbology)169:
                result = ResourceStrings.LookupString(-1963434958);
                break;

            case (Symbology)170:
                result = ResourceStrings.LookupString(-1963434987);
                break;

            // 171 and 172 share a key even though LoadAll gives their rows different caption and
            // details lookups.
            case (Symbology)171:
            case (Symbology)172:
                result = ResourceStrings.LookupString(-1963434892);
                break;

            case (Symbology)175:
                result = ResourceStrings.LookupString(-1963434922);
                break;

            case (Symbology)173:
                result = ResourceStrings.LookupString(-1963434920);
                break;

            // 174, 176, 179 and 180 share a key. Their neighbours go elsewhere: 177 joins the 14
            // and 15 group, while 178 and 181 each have their own case.
            case (Symbology)174:
            case (Symbology)176:
            case (Symbology)179:
            case (Symbology)180:
                result = ResourceStrings.LookupString(-1963434745);
                break;

            case (Symbology)178:
                result = ResourceStrings.LookupString(-1963434744);
                break;

            case (Symbology)181:
                result = ResourceStrings.LookupString(-1963434324);
                break;

            case (Symbology)184:
                result = ResourceStrings.LookupString(-1963434242);
                break;

            case (Symbology)185:
            case (Symbology)186:
                result = ResourceStrings.LookupString(-1963434257);
                break;

            case (Symbology)189:
                result = ResourceStrings.LookupString(-1963434463);
                break;

            case (Symbology)190:
                result = ResourceStrings.LookupString(-1963434482);
                break;

            case (Symbology)195:
                result = ResourceStrings.LookupString(-1963434393);
                break;

            case (Symbology)194:
                result = ResourceStrings.LookupString(-1963434391);
                break;

            // Last group. The switch has no default section, so any other value leaves result
            // empty.
            case (Symbology)191:
            case (Symbology)192:
            case (Symbology)193:
                result = ResourceStrings.LookupString(-1963434404);
                break;
        }

        // Returns either one looked-up key or string.Empty. Two symbologies with no case both
        // return the empty string and compare equal, so callers matching keys must treat the empty
        // string as no key.
        return result;
    }
    #endregion
}
#endregion
