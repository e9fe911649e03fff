/*
 * Builds a sorted catalogue of barcode symbologies and maps each symbology to a group string. Each
 * SymbologyItem pairs a Symbology enum value with a name, a title and an example string, all
 * fetched through ResourceLookup.rq by numeric key. CreateAll builds a new ArrayList of items on
 * every call and sorts it through CompareTo, which orders items by comparing their names.
 * GetGroupName works only from a Symbology value, not from an item, so every item sharing an enum
 * value gets the same group. Several items share one Symbology, so the name, not the enum value,
 * is what tells items apart.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// Sealed and internal, so instances come only from this assembly, mainly through CreateAll.
/// Ordering comes from IComparable on the name, which lets ArrayList.Sort work without a separate
/// comparer. The class holds no reference to the list it sits in, and no field is read-only: every
/// setter changes an item in place, including one already inside a sorted list.
/// </summary>
internal sealed class SymbologyItem : System.IComparable
{
	/// <summary>
	/// Sort key for CompareTo and the text returned by ToString. It can be null if a caller passes
	/// null, which makes this item throw when it is the left side of a comparison.
	/// </summary>
	private string name;
	/// <summary>
	/// In many catalogue entries this is string.Empty rather than a looked-up string, so callers
	/// must not assume a non-empty title. Some entries pass the same lookup key for title as
	/// another entry passes for its name, and the two keys are swapped between entries of the same
	/// Symbology.
	/// </summary>
	private string title;
	/// <summary>
	/// Not unique across the catalogue: Ean13, Ean8, Upca, Upce and several composite and postal
	/// symbologies each appear in two or three entries with different names. Code that finds an
	/// item by Symbology will therefore get whichever matching entry it meets first in the sorted
	/// order.
	/// </summary>
	private Symbology symbology;
	/// <summary>
	/// Sample data string for the symbology. Entries of the same Symbology pass the same example
	/// key, and some different symbologies also share one, such as the six HIBC 2D entries or the
	/// Postnet, sack label and tray label entries.
	/// </summary>
	private string example;

	/// <summary>
	/// Stores the four values as given, with no checks. Null or empty strings are accepted here and
	/// only surface later, for example a null name failing in CompareTo during sorting.
	/// </summary>
	public SymbologyItem(string name, string title, Symbology symbology, string example)
	{
		this.name = name;
		this.title = title;
		this.symbology = symbology;
		this.example = example;
	}
	public string GetName()
	{
		return name;
	}
	/// <summary>
	/// Changing the name of an item already in a list returned by CreateAll does not re-sort that
	/// list. The caller must sort it again if it depends on name order, such as a binary search.
	/// </summary>
	public void SetName(string value)
	{
		name = value;
	}
	public string GetTitle()
	{
		return title;
	}
	public void SetTitle(string value)
	{
		title = value;
	}
	public Symbology GetSymbology()
	{
		return symbology;
	}
	/// <summary>
	/// Changing the symbology also changes what GetGroupName returns for this item, because the
	/// group is derived from the enum value alone.
	/// </summary>
	public void SetSymbology(Symbology value)
	{
		symbology = value;
	}
	public string GetExample()
	{
		return example;
	}
	public void SetExample(string value)
	{
		example = value;
	}

	/// <summary>
	/// Returns the name, so any caller that turns the item into text, including code that shows
	/// objects through their ToString, shows the name rather than the title. A null name yields
	/// null here.
	/// </summary>
	public override string ToString()
	{
		return name;
	}

	#region IComparable Members

	/// <summary>
	/// Orders items by name only. Title, symbology and example play no part, so two items with
	/// equal names compare as 0 even if their symbologies differ.
	/// </summary>
	public int CompareTo(object obj)
	{
		// Rejects anything that is not a SymbologyItem, null included, because a null reference
		// fails the is test. The thrown type is plain System.Exception. When this happens inside
		// ArrayList.Sort, the sort wraps it in an InvalidOperationException.
		if (!(obj is SymbologyItem))
			throw new Exception(ResourceLookup.rq(1844438308));
		// The cast cannot fail here, because the type test above has already passed.
		SymbologyItem to = (SymbologyItem) obj;
		
		// String.CompareTo uses the current culture's comparison, so the sorted order of CreateAll
		// can differ between machines with different culture settings. Case and accents are
		// weighed by culture rules rather than by character code. If the other item's name is null
		// the result is 1, so null names sort after non-null ones. If this item's name is null,
		// the call throws a NullReferenceException.
		return GetName().CompareTo(to.GetName());
	}
	#endregion

	#region Symbologies List
	/// <summary>
	/// Each call allocates and returns a new ArrayList, so callers may add, remove or re-sort their
	/// copy without affecting later calls. Every string is resolved again through ResourceLookup.rq
	/// on each call. The returned list holds only SymbologyItem objects, in name order, and is
	/// untyped, so readers must cast each element.
	/// </summary>
	public static ArrayList CreateAll()
	{
		// Each entry passes a name key, a title key or string.Empty, an enum value and an example
		// key. The order written here is irrelevant to callers, because the list is sorted
		// afterwards. Where one Symbology has several entries, they differ only in name and title
		// keys. For instance, the three Ean13 entries share an example key, and the third entry's
		// name key is the first entry's title key. Two entries of PharmacodeTwoTrack's kind pass
		// one key for both name and title.
		ArrayList symbologies = new ArrayList() { 
			new SymbologyItem(ResourceLookup.rq(1844438336), ResourceLookup.rq(1844438390), Symbology.Codabar, ResourceLookup.rq(1844438193)),
			new SymbologyItem(ResourceLookup.rq(1844438228), ResourceLookup.rq(1844438234), Symbology.Code11, ResourceLookup.rq(1844438256)),
			new SymbologyItem(ResourceLookup.rq(1844438251), ResourceLookup.rq(1844438042), Symbology.Code39, ResourceLookup.rq(1844438074)),
			new SymbologyItem(ResourceLookup.rq(1844438110), ResourceLookup.rq(1844438092), Symbology.Code39Extended, ResourceLookup.rq(1844439951)),
			new SymbologyItem(ResourceLookup.rq(1844439970), ResourceLookup.rq(1844440016), Symbology.Code93, ResourceLookup.rq(1844440040)),
			new SymbologyItem(ResourceLookup.rq(1844439811), ResourceLookup.rq(1844439858), Symbology.Code93Extended, ResourceLookup.rq(1844439893)),
			new SymbologyItem(ResourceLookup.rq(1844439881), ResourceLookup.rq(1844439930), Symbology.Industrial2of5, ResourceLookup.rq(1844439695)),
			new SymbologyItem(ResourceLookup.rq(1844439725), ResourceLookup.rq(1844439761), Symbology.Code128, ResourceLookup.rq(1844439790)),
			new SymbologyItem(ResourceLookup.rq(1844439559), ResourceLookup.rq(1844439761), Symbology.Code16k, ResourceLookup.rq(1844439604)),
			new SymbologyItem(ResourceLookup.rq(1844439598), ResourceLookup.rq(1844439622), Symbology.Interleaved2of5, ResourceLookup.rq(1844439663)),
			new SymbologyItem(ResourceLookup.rq(1844439476), ResourceLookup.rq(1844439469), Symbology.Matrix2of5, ResourceLookup.rq(1844439505)),
			new SymbologyItem(ResourceLookup.rq(1844439551), ResourceLookup.rq(1844439522), Symbology.Itf14, ResourceLookup.rq(1844439330)),
			new SymbologyItem(ResourceLookup.rq(1844439386), ResourceLookup.rq(1844439372), Symbology.Standard2of5, ResourceLookup.rq(1844439394)),
			new SymbologyItem(ResourceLookup.rq(1844439193), ResourceLookup.rq(1844439182), Symbology.MsiPlessey, ResourceLookup.rq(1844439254)),
			new SymbologyItem(ResourceLookup.rq(1844439240), ResourceLookup.rq(1844439293), Symbology.Pdf417, ResourceLookup.rq(1844439069)),
			new SymbologyItem(ResourceLookup.rq(1844439095), ResourceLookup.rq(1844439293), Symbology.Pdf417Truncated, ResourceLookup.rq(1844439077)),
			new SymbologyItem(ResourceLookup.rq(1844439128), ResourceLookup.rq(1844439114), Symbology.DataMatrix, ResourceLookup.rq(1844439163)),
			new SymbologyItem(ResourceLookup.rq(1844440986), ResourceLookup.rq(1844440974), Symbology.Gs1DataBarOmnidirectional, ResourceLookup.rq(1844440995)),
			new SymbologyItem(ResourceLookup.rq(1844441028), ResourceLookup.rq(1844440974), Symbology.Gs1DataBarTruncated, ResourceLookup.rq(1844441032)),
			new SymbologyItem(ResourceLookup.rq(1844441057), ResourceLookup.rq(1844440857), Symbology.Gs1DataBarLimited, ResourceLookup.rq(1844440875)),
			new SymbologyItem(ResourceLookup.rq(1844440932), ResourceLookup.rq(1844440715), Symbology.Gs1DataBarStacked, ResourceLookup.rq(1844440739)),
			new SymbologyItem(ResourceLookup.rq(1844440826), ResourceLookup.rq(1844440584), Symbology.Gs1DataBarStackedOmnidirectional, ResourceLookup.rq(1844440615)),
			new SymbologyItem(ResourceLookup.rq(1844440649), ResourceLookup.rq(1844440466), Symbology.Gs1DataBarExpanded, ResourceLookup.rq(1844440451)),
			new SymbologyItem(ResourceLookup.rq(1844440529), ResourceLookup.rq(1844440519), Symbology.Gs1DataBarExpandedStacked, ResourceLookup.rq(1844440350)),
			new SymbologyItem(ResourceLookup.rq(1844440369), ResourceLookup.rq(1844440379), Symbology.Gs1_128, ResourceLookup.rq(1844440415)),
			new SymbologyItem(ResourceLookup.rq(1844440438), ResourceLookup.rq(1844440427), Symbology.Ean14, ResourceLookup.rq(1844440193)),
			new SymbologyItem(ResourceLookup.rq(1844440235), ResourceLookup.rq(1844440265), Symbology.Sscc18, ResourceLookup.rq(1844440295)),
			new SymbologyItem(ResourceLookup.rq(1844440074), ResourceLookup.rq(1844440096), Symbology.DeutschePostIdentcode, ResourceLookup.rq(1844440158)),
			new SymbologyItem(ResourceLookup.rq(1844440185), ResourceLookup.rq(1844442007), Symbology.DeutschePostLeitcode, ResourceLookup.rq(1844441996)),
			new SymbologyItem(ResourceLookup.rq(1844442031), ResourceLookup.rq(1844442074), Symbology.Gs1DataMatrix, ResourceLookup.rq(1844442080)),
			new SymbologyItem(ResourceLookup.rq(1844441856), ResourceLookup.rq(1844440466), Symbology.Gs1QrCode, ResourceLookup.rq(1844441900)),
			new SymbologyItem(ResourceLookup.rq(1844441981), ResourceLookup.rq(1844441953), Symbology.Isbt128, ResourceLookup.rq(1844441790)),
			new SymbologyItem(ResourceLookup.rq(1844441815), ResourceLookup.rq(1844441953), Symbology.Pzn, ResourceLookup.rq(1844441796)),
			new SymbologyItem(ResourceLookup.rq(1844441854), ResourceLookup.rq(1844441629), Symbology.Code32, ResourceLookup.rq(1844441611)),
			new SymbologyItem(ResourceLookup.rq(1844441687), ResourceLookup.rq(1844441689), Symbology.Telepen, ResourceLookup.rq(1844441699)),
			new SymbologyItem(ResourceLookup.rq(1844441498), ResourceLookup.rq(1844439761), Symbology.TelepenNumeric, ResourceLookup.rq(1844441487)),
			new SymbologyItem(ResourceLookup.rq(1844441505), ResourceLookup.rq(1844441558), Symbology.UspsIntelligentMail, ResourceLookup.rq(1844441570)),
			new SymbologyItem(ResourceLookup.rq(1844441348), ResourceLookup.rq(1844441353), Symbology.Postnet, ResourceLookup.rq(1844441412)),
			new SymbologyItem(ResourceLookup.rq(1844441470), ResourceLookup.rq(1844441441), Symbology.Planet, ResourceLookup.rq(1844441266)),
			new SymbologyItem(ResourceLookup.rq(1844441258), ResourceLookup.rq(1844441309), Symbology.AustraliaPost, ResourceLookup.rq(1844441325)),
			new SymbologyItem(ResourceLookup.rq(1844441093), ResourceLookup.rq(1844441136), Symbology.RoyalMail, ResourceLookup.rq(1844441159)),
			new SymbologyItem(ResourceLookup.rq(1844441191), ResourceLookup.rq(1844443029), Symbology.QrCode, ResourceLookup.rq(1844443040)),
			new SymbologyItem(ResourceLookup.rq(1844443099), ResourceLookup.rq(1844443082), Symbology.MicroQrCode, ResourceLookup.rq(1844442907)),
			new SymbologyItem(ResourceLookup.rq(1844442967), ResourceLookup.rq(1844442954), Symbology.MicroPdf417, ResourceLookup.rq(1844442976)),
			new SymbologyItem(ResourceLookup.rq(1844442760), ResourceLookup.rq(1844442814), Symbology.QrCodeModel2, ResourceLookup.rq(1844442818)),
			new SymbologyItem(ResourceLookup.rq(1844442853), ResourceLookup.rq(1844442646), Symbology.CompactPdf417, ResourceLookup.rq(1844442635)),
			new SymbologyItem(ResourceLookup.rq(1844442665), ResourceLookup.rq(1844442712), Symbology.Pharmacode, ResourceLookup.rq(1844442690)),
			new SymbologyItem(ResourceLookup.rq(1844442726), ResourceLookup.rq(1844442516), Symbology.Logmars, ResourceLookup.rq(1844442546)),
			new SymbologyItem(ResourceLookup.rq(1844442581), ResourceLookup.rq(1844442620), Symbology.AztecCode, ResourceLookup.rq(1844442398)),
			new SymbologyItem(ResourceLookup.rq(1844442410), ResourceLookup.rq(1844442432), Symbology.MaxiCode, ResourceLookup.rq(1844442494)),
			new SymbologyItem(ResourceLookup.rq(1844442265), ResourceLookup.rq(1844442250), Symbology.KixCode, ResourceLookup.rq(1844442275)),
			new SymbologyItem(ResourceLookup.rq(1844442305), ResourceLookup.rq(1844439182), Symbology.HibcLic39, ResourceLookup.rq(1844442366)),
			new SymbologyItem(ResourceLookup.rq(1844442136), ResourceLookup.rq(1844439182), Symbology.HibcLic128, ResourceLookup.rq(1844442123)),
			new SymbologyItem(ResourceLookup.rq(1844442155), ResourceLookup.rq(1844439182), Symbology.HibcPas128, ResourceLookup.rq(1844442182)),
			new SymbologyItem(ResourceLookup.rq(1844442214), ResourceLookup.rq(1844444053), Symbology.JapanPost, ResourceLookup.rq(1844444041)),
			new SymbologyItem(ResourceLookup.rq(1844444077), ResourceLookup.rq(1844444121), Symbology.SingaporePost, ResourceLookup.rq(1844444159)),
			new SymbologyItem(ResourceLookup.rq(1844443928), ResourceLookup.rq(1844443958), Symbology.KoreaPost, ResourceLookup.rq(1844443997)),
			new SymbologyItem(ResourceLookup.rq(1844444024), ResourceLookup.rq(1844444015), Symbology.ItalianPost25, ResourceLookup.rq(1844443779)),
			new SymbologyItem(ResourceLookup.rq(1844443815), ResourceLookup.rq(1844443857), Symbology.RoyalMailMailmarkC, ResourceLookup.rq(1844443885)),
			new SymbologyItem(ResourceLookup.rq(1844443660), ResourceLookup.rq(1844443711), Symbology.RoyalMailMailmarkL, ResourceLookup.rq(1844443764)),
			new SymbologyItem(ResourceLookup.rq(1844443540), ResourceLookup.rq(1844443526), Symbology.AustraliaPostCustomer, ResourceLookup.rq(1844443609)),
			new SymbologyItem(ResourceLookup.rq(1844443640), ResourceLookup.rq(1844443627), Symbology.AustraliaPostReplyPaid, ResourceLookup.rq(1844443439)),
			new SymbologyItem(ResourceLookup.rq(1844443471), ResourceLookup.rq(1844440857), Symbology.Gs1DataBarLimitedComposite, ResourceLookup.rq(1844440875)),
			new SymbologyItem(ResourceLookup.rq(1844443491), ResourceLookup.rq(1844443290), Symbology.DotCode, ResourceLookup.rq(1844443308)),
			new SymbologyItem(ResourceLookup.rq(1844443336), ResourceLookup.rq(1844443367), Symbology.MacroPdf417, ResourceLookup.rq(1844443146)),
			new SymbologyItem(ResourceLookup.rq(1844443222), ResourceLookup.rq(1844443214), Symbology.GridMatrix, ResourceLookup.rq(1844445082)),
			new SymbologyItem(ResourceLookup.rq(1844445147), ResourceLookup.rq(1844445157), Symbology.Ean13, ResourceLookup.rq(1844445162)),
			new SymbologyItem(ResourceLookup.rq(1844444968), ResourceLookup.rq(1844444997), Symbology.Ean13, ResourceLookup.rq(1844445162)),
			new SymbologyItem(ResourceLookup.rq(1844445157), ResourceLookup.rq(1844445038), Symbology.Ean13, ResourceLookup.rq(1844445162)),
			new SymbologyItem(ResourceLookup.rq(1844444835), ResourceLookup.rq(1844444871), Symbology.Ean8, ResourceLookup.rq(1844444926)),
			new SymbologyItem(ResourceLookup.rq(1844444674), ResourceLookup.rq(1844444705), Symbology.Ean8, ResourceLookup.rq(1844444926)),
			new SymbologyItem(ResourceLookup.rq(1844444871), ResourceLookup.rq(1844444790), Symbology.Ean8, ResourceLookup.rq(1844444926)),
			new SymbologyItem(ResourceLookup.rq(1844444599), ResourceLookup.rq(1844444585), Symbology.Upca, ResourceLookup.rq(1844444614)),
			new SymbologyItem(ResourceLookup.rq(1844444648), ResourceLookup.rq(1844444429), Symbology.Upca, ResourceLookup.rq(1844444614)),
			new SymbologyItem(ResourceLookup.rq(1844444585), ResourceLookup.rq(1844444502), Symbology.Upca, ResourceLookup.rq(1844444614)),
			new SymbologyItem(ResourceLookup.rq(1844444523), ResourceLookup.rq(1844444349), Symbology.Upce, ResourceLookup.rq(1844444378)),
			new SymbologyItem(ResourceLookup.rq(1844444188), ResourceLookup.rq(1844444193), Symbology.Upce, ResourceLookup.rq(1844444378)),
			new SymbologyItem(ResourceLookup.rq(1844444349), ResourceLookup.rq(1844444266), Symbology.Upce, ResourceLookup.rq(1844444378)),
			new SymbologyItem(ResourceLookup.rq(1844429775), ResourceLookup.rq(1844429793), Symbology.Isbn, ResourceLookup.rq(1844429587)),
			new SymbologyItem(ResourceLookup.rq(1844429793), ResourceLookup.rq(1844429775), Symbology.Isbn, ResourceLookup.rq(1844429587)),
			new SymbologyItem(ResourceLookup.rq(1844429626), ResourceLookup.rq(1844429661), Symbology.Postnet5Digits, ResourceLookup.rq(1844429640)),
			new SymbologyItem(ResourceLookup.rq(1844429661), ResourceLookup.rq(1844429626), Symbology.Postnet5Digits, ResourceLookup.rq(1844429640)),
			new SymbologyItem(ResourceLookup.rq(1844429456), ResourceLookup.rq(1844429491), Symbology.Postnet11Digits, ResourceLookup.rq(1844429526)),
			new SymbologyItem(ResourceLookup.rq(1844429491), ResourceLookup.rq(1844429456), Symbology.Postnet11Digits, ResourceLookup.rq(1844429526)),
			new SymbologyItem(ResourceLookup.rq(1844429542), ResourceLookup.rq(1844429332), Symbology.DataMatrixRectangular, ResourceLookup.rq(1844429361)),
			new SymbologyItem(ResourceLookup.rq(1844429396), ResourceLookup.rq(1844429403), Symbology.Code128A, ResourceLookup.rq(1844429413)),
			new SymbologyItem(ResourceLookup.rq(1844429189), ResourceLookup.rq(1844429233), Symbology.QrCodeModel1, ResourceLookup.rq(1844429265)),
			new SymbologyItem(ResourceLookup.rq(1844429258), ResourceLookup.rq(1844429286), Symbology.Nw7, ResourceLookup.rq(1844429085)),
			new SymbologyItem(ResourceLookup.rq(1844429118), ResourceLookup.rq(1844429141), Symbology.Code128B, ResourceLookup.rq(1844429178)),
			new SymbologyItem(ResourceLookup.rq(1844428934), ResourceLookup.rq(1844428985), Symbology.ChinaPost, ResourceLookup.rq(1844429015)),
			new SymbologyItem(ResourceLookup.rq(1844429055), ResourceLookup.rq(1844429033), Symbology.Iata2of5, ResourceLookup.rq(1844428863)),
			new SymbologyItem(ResourceLookup.rq(1844428894), string.Empty, Symbology.Code49, ResourceLookup.rq(1844428908)),
			new SymbologyItem(ResourceLookup.rq(1844430783), string.Empty, Symbology.CodablockF, ResourceLookup.rq(1844430797)),
			new SymbologyItem(ResourceLookup.rq(1844430616), ResourceLookup.rq(1844430647), Symbology.Vin, ResourceLookup.rq(1844430625)),
			new SymbologyItem(ResourceLookup.rq(1844430665), string.Empty, Symbology.Gs1DataMatrixRectangular, ResourceLookup.rq(1844430694)),
			new SymbologyItem(ResourceLookup.rq(1844430464), string.Empty, Symbology.Ismn, ResourceLookup.rq(1844430514)),
			new SymbologyItem(ResourceLookup.rq(1844430541), string.Empty, Symbology.IsmnSup5, ResourceLookup.rq(1844430514)),
			new SymbologyItem(ResourceLookup.rq(1844430591), string.Empty, Symbology.Issn13, ResourceLookup.rq(1844430568)),
			new SymbologyItem(ResourceLookup.rq(1844430394), string.Empty, Symbology.Issn13Sup2, ResourceLookup.rq(1844430568)),
			new SymbologyItem(ResourceLookup.rq(1844430379), string.Empty, Symbology.Isbn13, ResourceLookup.rq(1844430404)),
			new SymbologyItem(ResourceLookup.rq(1844430230), string.Empty, Symbology.Isbn13Sup5, ResourceLookup.rq(1844430404)),
			new SymbologyItem(ResourceLookup.rq(1844430215), string.Empty, Symbology.Ean5, ResourceLookup.rq(1844430256)),
			new SymbologyItem(ResourceLookup.rq(1844430274), string.Empty, Symbology.Ean2, ResourceLookup.rq(1844430256)),
			new SymbologyItem(ResourceLookup.rq(1844430323), string.Empty, Symbology.HibcLicDataMatrix, ResourceLookup.rq(1844430314)),
			new SymbologyItem(ResourceLookup.rq(1844430115), string.Empty, Symbology.HibcLicQrCode, ResourceLookup.rq(1844430314)),
			new SymbologyItem(ResourceLookup.rq(1844430170), string.Empty, Symbology.HibcLicAztecCode, ResourceLookup.rq(1844430314)),
			new SymbologyItem(ResourceLookup.rq(1844430193), string.Empty, Symbology.HibcLicPdf417, ResourceLookup.rq(1844430314)),
			new SymbologyItem(ResourceLookup.rq(1844430188), string.Empty, Symbology.HibcLicMicroPdf417, ResourceLookup.rq(1844430314)),
			new SymbologyItem(ResourceLookup.rq(1844429983), string.Empty, Symbology.HibcLicCodablockF, ResourceLookup.rq(1844430314)),
			new SymbologyItem(ResourceLookup.rq(1844429962), ResourceLookup.rq(1844430033), Symbology.Ean13CompositeA, ResourceLookup.rq(1844430019)),
			new SymbologyItem(ResourceLookup.rq(1844429882), ResourceLookup.rq(1844429916), Symbology.Ean13CompositeA, ResourceLookup.rq(1844430019)),
			new SymbologyItem(ResourceLookup.rq(1844430033), ResourceLookup.rq(1844429935), Symbology.Ean13CompositeA, ResourceLookup.rq(1844430019)),
			new SymbologyItem(ResourceLookup.rq(1844431830), ResourceLookup.rq(1844431869), Symbology.Ean8CompositeA, ResourceLookup.rq(1844430019)),
			new SymbologyItem(ResourceLookup.rq(1844431855), ResourceLookup.rq(1844431617), Symbology.Ean8CompositeA, ResourceLookup.rq(1844430019)),
			new SymbologyItem(ResourceLookup.rq(1844431869), ResourceLookup.rq(1844431708), Symbology.Ean8CompositeA, ResourceLookup.rq(1844430019)),
			new SymbologyItem(ResourceLookup.rq(1844431515), ResourceLookup.rq(1844431524), Symbology.UpcaCompositeA, ResourceLookup.rq(1844431576)),
			new SymbologyItem(ResourceLookup.rq(1844431365), ResourceLookup.rq(1844431393), Symbology.UpcaCompositeA, ResourceLookup.rq(1844431576)),
			new SymbologyItem(ResourceLookup.rq(1844431524), ResourceLookup.rq(1844431480), Symbology.UpcaCompositeA, ResourceLookup.rq(1844431576)),
			new SymbologyItem(ResourceLookup.rq(1844431267), ResourceLookup.rq(1844431308), Symbology.UpceCompositeA, ResourceLookup.rq(1844431576)),
			new SymbologyItem(ResourceLookup.rq(1844431328), ResourceLookup.rq(1844431116), Symbology.UpceCompositeA, ResourceLookup.rq(1844431576)),
			new SymbologyItem(ResourceLookup.rq(1844431308), ResourceLookup.rq(1844431195), Symbology.UpceCompositeA, ResourceLookup.rq(1844431576)),
			new SymbologyItem(ResourceLookup.rq(1844430990), ResourceLookup.rq(1844431021), Symbology.Gs1DataBarOmnidirectionalCompositeA, ResourceLookup.rq(1844431044)),
			new SymbologyItem(ResourceLookup.rq(1844431021), ResourceLookup.rq(1844430990), Symbology.Gs1DataBarOmnidirectionalCompositeA, ResourceLookup.rq(1844431044)),
			new SymbologyItem(ResourceLookup.rq(1844430852), ResourceLookup.rq(1844430907), Symbology.Gs1DataBarTruncatedCompositeA, ResourceLookup.rq(1844431044)),
			new SymbologyItem(ResourceLookup.rq(1844430907), ResourceLookup.rq(1844430852), Symbology.Gs1DataBarTruncatedCompositeA, ResourceLookup.rq(1844431044)),
			new SymbologyItem(ResourceLookup.rq(1844430930), ResourceLookup.rq(1844430961), Symbology.Gs1_128CompositeA, ResourceLookup.rq(1844430955)),
			new SymbologyItem(ResourceLookup.rq(1844432854), ResourceLookup.rq(1844432880), Symbology.Gs1_128CompositeA, ResourceLookup.rq(1844430955)),
			new SymbologyItem(ResourceLookup.rq(1844430961), ResourceLookup.rq(1844432643), Symbology.Gs1_128CompositeA, ResourceLookup.rq(1844430955)),
			new SymbologyItem(ResourceLookup.rq(1844432714), ResourceLookup.rq(1844432745), Symbology.Gs1DataBarStackedCompositeA, ResourceLookup.rq(1844430955)),
			new SymbologyItem(ResourceLookup.rq(1844432515), ResourceLookup.rq(1844432557), Symbology.Gs1DataBarStackedCompositeA, ResourceLookup.rq(1844430955)),
			new SymbologyItem(ResourceLookup.rq(1844432745), ResourceLookup.rq(1844432632), Symbology.Gs1DataBarStackedCompositeA, ResourceLookup.rq(1844430955)),
			new SymbologyItem(ResourceLookup.rq(1844432423), ResourceLookup.rq(1844432502), Symbology.Gs1DataBarExpandedCompositeA, ResourceLookup.rq(1844432280)),
			new SymbologyItem(ResourceLookup.rq(1844432331), ResourceLookup.rq(1844432133), Symbology.Gs1DataBarExpandedCompositeA, ResourceLookup.rq(1844432280)),
			new SymbologyItem(ResourceLookup.rq(1844432502), ResourceLookup.rq(1844432240), Symbology.Gs1DataBarExpandedCompositeA, ResourceLookup.rq(1844432280)),
			new SymbologyItem(ResourceLookup.rq(1844432095), ResourceLookup.rq(1844432110), Symbology.Gs1DataBarExpandedStackedCompositeA, ResourceLookup.rq(1844432280)),
			new SymbologyItem(ResourceLookup.rq(1844431920), ResourceLookup.rq(1844431938), Symbology.Gs1DataBarExpandedStackedCompositeA, ResourceLookup.rq(1844432280)),
			new SymbologyItem(ResourceLookup.rq(1844432110), ResourceLookup.rq(1844433853), Symbology.Gs1DataBarExpandedStackedCompositeA, ResourceLookup.rq(1844432280)),
			new SymbologyItem(ResourceLookup.rq(1844433668), ResourceLookup.rq(1844433700), Symbology.UpuS10, ResourceLookup.rq(1844433756)),
			new SymbologyItem(ResourceLookup.rq(1844433700), ResourceLookup.rq(1844433668), Symbology.UpuS10, ResourceLookup.rq(1844433756)),
			new SymbologyItem(ResourceLookup.rq(1844433565), ResourceLookup.rq(1844433597), Symbology.DhlAirwayBill, ResourceLookup.rq(1844433756)),
			new SymbologyItem(ResourceLookup.rq(1844433597), ResourceLookup.rq(1844433565), Symbology.DhlAirwayBill, ResourceLookup.rq(1844433756)),
			new SymbologyItem(ResourceLookup.rq(1844433621), ResourceLookup.rq(1844433661), Symbology.DhlLeitcode, ResourceLookup.rq(1844433437)),
			new SymbologyItem(ResourceLookup.rq(1844433661), ResourceLookup.rq(1844433621), Symbology.DhlLeitcode, ResourceLookup.rq(1844433437)),
			new SymbologyItem(ResourceLookup.rq(1844433478), ResourceLookup.rq(1844433518), Symbology.DhlIdentcode, ResourceLookup.rq(1844433437)),
			new SymbologyItem(ResourceLookup.rq(1844433518), ResourceLookup.rq(1844433478), Symbology.DhlIdentcode, ResourceLookup.rq(1844433437)),
			new SymbologyItem(ResourceLookup.rq(1844433294), ResourceLookup.rq(1844433343), Symbology.FedExGround96, ResourceLookup.rq(1844433367)),
			new SymbologyItem(ResourceLookup.rq(1844433357), ResourceLookup.rq(1844433394), Symbology.UspsSackLabel, ResourceLookup.rq(1844441412)),
			new SymbologyItem(ResourceLookup.rq(1844433384), string.Empty, Symbology.UspsIntelligentMailPackage, ResourceLookup.rq(1844441570)),
			new SymbologyItem(ResourceLookup.rq(1844433153), string.Empty, Symbology.UspsTrayLabel, ResourceLookup.rq(1844441412)),
			new SymbologyItem(ResourceLookup.rq(1844433186), string.Empty, Symbology.DataMatrixSquare, ResourceLookup.rq(1844433244)),
			new SymbologyItem(ResourceLookup.rq(1844433267), ResourceLookup.rq(1844433253), Symbology.Pzn7, ResourceLookup.rq(1844433080)),
			new SymbologyItem(ResourceLookup.rq(1844433094), ResourceLookup.rq(1844433267), Symbology.Pzn8, ResourceLookup.rq(1844433080)),
			new SymbologyItem(ResourceLookup.rq(1844433139), string.Empty, Symbology.Plessey, ResourceLookup.rq(1844433121)),
			new SymbologyItem(ResourceLookup.rq(1844432900), string.Empty, Symbology.MailmarkCmdmType7, ResourceLookup.rq(1844432959)),
			new SymbologyItem(ResourceLookup.rq(1844432966), string.Empty, Symbology.MailmarkCmdmType9, ResourceLookup.rq(1844433021)),
			new SymbologyItem(ResourceLookup.rq(1844434841), string.Empty, Symbology.MailmarkCmdmType29, ResourceLookup.rq(1844434867)),
			new SymbologyItem(ResourceLookup.rq(1844434906), string.Empty, Symbology.AustraliaPostRouting, ResourceLookup.rq(1844434941)),
			new SymbologyItem(ResourceLookup.rq(1844434692), string.Empty, Symbology.AustraliaPostRedirect, ResourceLookup.rq(1844434739)),
			new SymbologyItem(ResourceLookup.rq(1844434783), string.Empty, Symbology.AustraliaPostCustomer2, ResourceLookup.rq(1844434801)),
			new SymbologyItem(ResourceLookup.rq(1844434584), string.Empty, Symbology.ItalianPost39, ResourceLookup.rq(1844434611)),
			new SymbologyItem(ResourceLookup.rq(1844434650), string.Empty, Symbology.Opc, ResourceLookup.rq(1844434681)),
			new SymbologyItem(ResourceLookup.rq(1844434445), string.Empty, Symbology.VicsBol, ResourceLookup.rq(1844434469)),
			new SymbologyItem(ResourceLookup.rq(1844434498), ResourceLookup.rq(1844434546), Symbology.VicsScacPro, ResourceLookup.rq(1844434310)),
			new SymbologyItem(ResourceLookup.rq(1844434396), ResourceLookup.rq(1844434383), Symbology.Code128C, ResourceLookup.rq(1844434400)),
			new SymbologyItem(ResourceLookup.rq(1844434184), ResourceLookup.rq(1844434217), Symbology.Jan13, ResourceLookup.rq(1844434267)),
			new SymbologyItem(ResourceLookup.rq(1844434273), ResourceLookup.rq(1844434074), Symbology.Jan8, ResourceLookup.rq(1844434063)),
			new SymbologyItem(ResourceLookup.rq(1844434093), ResourceLookup.rq(1844439469), Symbology.Code39Trioptic, ResourceLookup.rq(1844434117)),
			new SymbologyItem(ResourceLookup.rq(1844434146), ResourceLookup.rq(1844433950), Symbology.ChannelCode, ResourceLookup.rq(1844433928)),
			new SymbologyItem(ResourceLookup.rq(1844433961), ResourceLookup.rq(1844433994), Symbology.UspsImpb, ResourceLookup.rq(1844434018)),
			new SymbologyItem(ResourceLookup.rq(1844435850), ResourceLookup.rq(1844433994), Symbology.UspsImpbAlpha, ResourceLookup.rq(1844434018)),
			new SymbologyItem(ResourceLookup.rq(1844435883), ResourceLookup.rq(1844435929), Symbology.AztecRunes, ResourceLookup.rq(1844435919)),
			new SymbologyItem(ResourceLookup.rq(1844435938), ResourceLookup.rq(1844435742), Symbology.Code1, ResourceLookup.rq(1844435721)),
			new SymbologyItem(ResourceLookup.rq(1844435754), ResourceLookup.rq(1844435782), Symbology.AztecCompact, ResourceLookup.rq(1844435839)),
			new SymbologyItem(ResourceLookup.rq(1844435609), ResourceLookup.rq(1844435609), Symbology.PharmacodeTwoTrack, ResourceLookup.rq(1844435636)),
			new SymbologyItem(ResourceLookup.rq(1844435668), string.Empty, Symbology.DxFilmEdge, ResourceLookup.rq(1844435648)),
			new SymbologyItem(ResourceLookup.rq(1844435688), ResourceLookup.rq(1844435487), Symbology.Flattermarken, ResourceLookup.rq(1844435516)),
			new SymbologyItem(ResourceLookup.rq(1844435536), string.Empty, Symbology.Mod43, ResourceLookup.rq(1844435522)),
			new SymbologyItem(ResourceLookup.rq(1844435553), string.Empty, Symbology.Ultracode, ResourceLookup.rq(1844435349)),
			new SymbologyItem(ResourceLookup.rq(1844435342), string.Empty, Symbology.Pdf417Structured, ResourceLookup.rq(1844435388)),
			new SymbologyItem(ResourceLookup.rq(1844435415), string.Empty, Symbology.PosiCodeA, ResourceLookup.rq(1844435397)),
			new SymbologyItem(ResourceLookup.rq(1844435448), string.Empty, Symbology.PosiCodeB, ResourceLookup.rq(1844435434)),
			new SymbologyItem(ResourceLookup.rq(1844435208), string.Empty, Symbology.RoyalMailMailmark2D, ResourceLookup.rq(1844435235)),
			new SymbologyItem(ResourceLookup.rq(1844435274), string.Empty, Symbology.AustraliaPostCustomer3, ResourceLookup.rq(1844435309)),
			new SymbologyItem(ResourceLookup.rq(1844435124), string.Empty, Symbology.Rmqr, ResourceLookup.rq(1844435131)),
			new SymbologyItem(ResourceLookup.rq(1844435167), string.Empty, Symbology.UpnQr, ResourceLookup.rq(1844435190)),
			new SymbologyItem(ResourceLookup.rq(1844434962), string.Empty, Symbology.EpcQr, ResourceLookup.rq(1844434997)),
			new SymbologyItem(ResourceLookup.rq(1844435036), string.Empty, Symbology.SwissQrCode, ResourceLookup.rq(1844435068)),
			new SymbologyItem(ResourceLookup.rq(1844436878), string.Empty, Symbology.DataMatrixDmre, ResourceLookup.rq(1844436906)),
			new SymbologyItem(ResourceLookup.rq(1844436960), string.Empty, Symbology.HanXin, ResourceLookup.rq(1844436751)),
			new SymbologyItem(ResourceLookup.rq(1844436771), string.Empty, Symbology.DotCodeGs1, ResourceLookup.rq(1844436822)),
			new SymbologyItem(ResourceLookup.rq(1844436854), string.Empty, Symbology.Nve18, ResourceLookup.rq(1844436839)),
			new SymbologyItem(ResourceLookup.rq(1844436638), string.Empty, Symbology.Gs1_128Sscc, ResourceLookup.rq(1844436839)),
			new SymbologyItem(ResourceLookup.rq(1844436660), string.Empty, Symbology.Sscc, ResourceLookup.rq(1844436839)),
			new SymbologyItem(ResourceLookup.rq(1844436646), string.Empty, Symbology.Code16kGs1, ResourceLookup.rq(1844436697)),
			new SymbologyItem(ResourceLookup.rq(1844436705), string.Empty, Symbology.Code49Gs1, ResourceLookup.rq(1844436497))
		};
		// Sorts in place through each element's CompareTo, so the final order depends only on
		// names. ArrayList.Sort is not stable: if two entries resolve to equal names, their
		// relative order after sorting is not fixed. A CompareTo failure on any pair aborts the
		// sort.
		symbologies.Sort();
		// The caller receives the sorted list itself, not a copy. Later edits to item names
		// through SetName leave this order stale.
		return symbologies;
	}
	#endregion

	/// <summary>
	/// A pure lookup from enum value to group string with no dependence on any SymbologyItem
	/// instance, so items from CreateAll that share a Symbology always share a group. Several
	/// values map to one group string, while closely related values sometimes get their own.
	/// Code128 has its own group, but Code128A, Code128B and Code128C share another. Pzn is apart
	/// from Pzn7 and Pzn8.
	/// </summary>
	public static string GetGroupName(Symbology symbology)
	{
		// Starting value and the result for any Symbology that no case below lists, since the
		// switch has no default branch. Callers should treat an empty string as "no group" rather
		// than expect an exception.
		string groupName = string.Empty;

		// Each case only assigns groupName and breaks, so the method has a single exit at the end.
		// Adding a new Symbology to CreateAll without adding a case here leaves its group empty.
		switch (symbology)
		{
			// One shared group for these linear symbologies. HibcLic39, HibcLic128 and HibcPas128
			// sit here with the plain linear codes, whereas the 2D HIBC variants further down get
			// a separate group. For example, GetGroupName(Symbology.Code39Trioptic) returns the
			// same string as GetGroupName(Symbology.Codabar).
			case Symbology.Codabar:
			case Symbology.Code11:
			case Symbology.Code39:
			case Symbology.Code39Extended:
			case Symbology.Code93:
			case Symbology.Code93Extended:
			case Symbology.Industrial2of5:
			case Symbology.Interleaved2of5:
			case Symbology.Matrix2of5:
			case Symbology.Standard2of5:
			case Symbology.MsiPlessey:
			case Symbology.Logmars:
			case Symbology.HibcLic39:
			case Symbology.HibcLic128:
			case Symbology.HibcPas128:
			case Symbology.Nw7:
			case Symbology.Iata2of5:
			case Symbology.Code39Trioptic:
				groupName = ResourceLookup.rq(1844436534);
				break;

			// Plain Code128 alone maps to this key. The fixed-subset variants Code128A, Code128B
			// and Code128C are grouped separately below.
			case Symbology.Code128:
				groupName = ResourceLookup.rq(1844436518);
				break;

			// Only Code16k maps here. Code16kGs1 has its own key near the end of the switch.
			case Symbology.Code16k:
				groupName = ResourceLookup.rq(1844436565);
				break;

			// Itf14 is kept apart from Interleaved2of5, which falls in the shared linear group
			// above.
			case Symbology.Itf14:
				groupName = ResourceLookup.rq(1844436545);
				break;

			// All five PDF417 variants listed here share one group. MicroPdf417 and HibcLicPdf417
			// are not among them and map to other keys.
			case Symbology.Pdf417:
			case Symbology.Pdf417Truncated:
			case Symbology.CompactPdf417:
			case Symbology.MacroPdf417:
			case Symbology.Pdf417Structured:
				groupName = ResourceLookup.rq(1844436605);
				break;

			// Square, rectangular and DMRE Data Matrix forms share this group, and so does
			// Gs1DataMatrixRectangular. Plain Gs1DataMatrix is not here and maps to the GS1 group
			// further down.
			case Symbology.DataMatrix:
			case Symbology.DataMatrixRectangular:
			case Symbology.Gs1DataMatrixRectangular:
			case Symbology.DataMatrixSquare:
			case Symbology.DataMatrixDmre:
				groupName = ResourceLookup.rq(1844436577);
				break;

			// Each DataBar form from here down to Gs1DataBarExpandedStacked has its own key,
			// except Limited, which shares its key with its composite form.
			case Symbology.Gs1DataBarOmnidirectional:
				groupName = ResourceLookup.rq(1844436368);
				break;
			case Symbology.Gs1DataBarTruncated:
				groupName = ResourceLookup.rq(1844436354);
				break;
			// Gs1DataBarLimitedComposite maps here with Gs1DataBarLimited, not to the large
			// composite group below. Its CreateAll entry also reuses the Limited entry's title and
			// example keys.
			case Symbology.Gs1DataBarLimited:
			case Symbology.Gs1DataBarLimitedComposite:
				groupName = ResourceLookup.rq(1844436223);
				break;
			case Symbology.Gs1DataBarStacked:
				groupName = ResourceLookup.rq(1844436119);
				break;
			case Symbology.Gs1DataBarStackedOmnidirectional:
				groupName = ResourceLookup.rq(1844436407);
				break;
			case Symbology.Gs1DataBarExpanded:
				groupName = ResourceLookup.rq(1844436100);
				break;
			case Symbology.Gs1DataBarExpandedStacked:
				groupName = ResourceLookup.rq(1844436140);
				break;

			// Three GS1 symbologies of different families share this key: Gs1_128, Gs1DataMatrix
			// and Gs1QrCode. So the group is not simply the family of the base symbology.
			case Symbology.Gs1_128:
			case Symbology.Gs1DataMatrix:
			case Symbology.Gs1QrCode:
				groupName = ResourceLookup.rq(1844436474);
				break;

			case Symbology.Ean14:
				groupName = ResourceLookup.rq(1844436434);
				break;
			// Sscc18 has its own key, separate from the shared group used further down for Nve18,
			// Sscc and Gs1_128Sscc.
			case Symbology.Sscc18:
				groupName = ResourceLookup.rq(1844436384);
				break;
			case Symbology.DeutschePostIdentcode:
				groupName = ResourceLookup.rq(1844435969);
				break;
			case Symbology.DeutschePostLeitcode:
				groupName = ResourceLookup.rq(1844435986);
				break;
			case Symbology.Isbt128:
				groupName = ResourceLookup.rq(1844436307);
				break;
			case Symbology.Pzn:
				groupName = ResourceLookup.rq(1844436263);
				break;
			case Symbology.Code32:
				groupName = ResourceLookup.rq(1844436166);
				break;
			case Symbology.Telepen:
				groupName = ResourceLookup.rq(1844436327);
				break;
			case Symbology.TelepenNumeric:
				groupName = ResourceLookup.rq(1844436430);
				break;

			// The letter-mail and package forms of Intelligent Mail share one group, matching
			// their shared example key in CreateAll.
			case Symbology.UspsIntelligentMail:
			case Symbology.UspsIntelligentMailPackage:
				groupName = ResourceLookup.rq(1844436235);
				break;

			// Postnet, UspsSackLabel and UspsTrayLabel share this group. Postnet5Digits,
			// Postnet9Digits and Postnet11Digits map to a different key further down.
			case Symbology.Postnet:
			case Symbology.UspsSackLabel:
			case Symbology.UspsTrayLabel:
				groupName = ResourceLookup.rq(1844436150);
				break;

			case Symbology.Planet:
				groupName = ResourceLookup.rq(1844436251);
				break;
			case Symbology.AustraliaPost:
				groupName = ResourceLookup.rq(1844436463);
				break;
			case Symbology.RoyalMail:
				groupName = ResourceLookup.rq(1844436290);
				break;

			// SwissQrCode sits with the plain QR variants, while UpnQr and EpcQr share a separate
			// key below, and MicroQrCode and Rmqr each have their own.
			case Symbology.QrCode:
			case Symbology.QrCodeModel2:
			case Symbology.QrCodeModel1:
			case Symbology.SwissQrCode:
				groupName = ResourceLookup.rq(1844436018);
				break;

			case Symbology.MicroQrCode:
				groupName = ResourceLookup.rq(1844427615);
				break;
			case Symbology.MicroPdf417:
				groupName = ResourceLookup.rq(1844438862);
				break;
			case Symbology.Pharmacode:
				groupName = ResourceLookup.rq(1844436003);
				break;
			case Symbology.AztecCode:
				groupName = ResourceLookup.rq(1844436036);
				break;
			case Symbology.MaxiCode:
				groupName = ResourceLookup.rq(1844436089);
				break;
			case Symbology.KixCode:
				groupName = ResourceLookup.rq(1844388766);
				break;
			case Symbology.JapanPost:
				groupName = ResourceLookup.rq(1844388745);
				break;
			case Symbology.SingaporePost:
				groupName = ResourceLookup.rq(1844388768);
				break;
			case Symbology.KoreaPost:
				groupName = ResourceLookup.rq(1844388807);
				break;

			// Both Italian Post symbologies share one key even though they are listed apart in
			// CreateAll.
			case Symbology.ItalianPost25:
			case Symbology.ItalianPost39:
				groupName = ResourceLookup.rq(1844388849);
				break;

			// Every Mailmark symbology, from the C and L forms to the Cmdm types and the 2D form,
			// shares this group. RoyalMail itself maps to its own key above.
			case Symbology.RoyalMailMailmarkC:
			case Symbology.RoyalMailMailmarkL:
			case Symbology.MailmarkCmdmType7:
			case Symbology.MailmarkCmdmType9:
			case Symbology.MailmarkCmdmType29:
			case Symbology.RoyalMailMailmark2D:
				groupName = ResourceLookup.rq(1844388847);
				break;

			// Six Australia Post variants share this group. The plain AustraliaPost value is
			// mapped separately above and is not part of it.
			case Symbology.AustraliaPostCustomer:
			case Symbology.AustraliaPostReplyPaid:
			case Symbology.AustraliaPostRouting:
			case Symbology.AustraliaPostRedirect:
			case Symbology.AustraliaPostCustomer2:
			case Symbology.AustraliaPostCustomer3:
				groupName = ResourceLookup.rq(1844388635);
				break;

			case Symbology.DotCode:
				groupName = ResourceLookup.rq(1844438904);
				break;
			case Symbology.GridMatrix:
				groupName = ResourceLookup.rq(1844388617);
				break;

			// Covers the EAN, UPC and ISBN/ISSN product codes, including supplement variants such
			// as Ean13Sup2 that have no entry in CreateAll. Isbn13, Issn13 and Ismn map to their
			// own keys further down, not here.
			case Symbology.Ean13:
			case Symbology.Ean13Sup2:
			case Symbology.Ean13Sup5:
			case Symbology.Ean8:
			case Symbology.Ean8Sup2:
			case Symbology.Ean8Sup5:
			case Symbology.Upca:
			case Symbology.UpcaSup2:
			case Symbology.UpcaSup5:
			case Symbology.Upce:
			case Symbology.UpceSup2:
			case Symbology.UpceSup5:
			case Symbology.Isbn:
			case Symbology.Issn:
				groupName = ResourceLookup.rq(1844388652);
				break;

			// The fixed-length Postnet and Planet variants share one group, distinct from both
			// plain Postnet and plain Planet.
			case Symbology.Postnet5Digits:
			case Symbology.Postnet9Digits:
			case Symbology.Postnet11Digits:
			case Symbology.Planet14Digits:
				groupName = ResourceLookup.rq(1844388696);
				break;

			// Code128 subset variants share this group. Plain Code128 was mapped to its own key
			// above.
			case Symbology.Code128A:
			case Symbology.Code128B:
			case Symbology.Code128C:
				groupName = ResourceLookup.rq(1844388709);
				break;

			case Symbology.ChinaPost:
				groupName = ResourceLookup.rq(1844388502);
				break;
			case Symbology.Code49:
				groupName = ResourceLookup.rq(1844388487);
				break;
			case Symbology.CodablockF:
				groupName = ResourceLookup.rq(1844388515);
				break;
			case Symbology.Vin:
				groupName = ResourceLookup.rq(1844388551);
				break;

			// Each publication code and its supplement form share a key: Ismn with IsmnSup5,
			// Issn13 with Issn13Sup2, and Isbn13 with Isbn13Sup5. Ean5 and Ean2 share one too.
			case Symbology.Ismn:
			case Symbology.IsmnSup5:
				groupName = ResourceLookup.rq(1844388559);
				break;
			case Symbology.Issn13:
			case Symbology.Issn13Sup2:
				groupName = ResourceLookup.rq(1844388591);
				break;
			case Symbology.Isbn13:
			case Symbology.Isbn13Sup5:
				groupName = ResourceLookup.rq(1844388353);
				break;
			case Symbology.Ean5:
			case Symbology.Ean2:
				groupName = ResourceLookup.rq(1844388391);
				break;

			// All six 2D and stacked HIBC variants share this group, separate from the linear HIBC
			// codes grouped near the top.
			case Symbology.HibcLicDataMatrix:
			case Symbology.HibcLicQrCode:
			case Symbology.HibcLicAztecCode:
			case Symbology.HibcLicPdf417:
			case Symbology.HibcLicMicroPdf417:
			case Symbology.HibcLicCodablockF:
				groupName = ResourceLookup.rq(1844388440);
				break;

			// A, B and C composite forms share one group, including B and C variants that have no
			// entry in CreateAll. Gs1DataBarOmnidirectional and Gs1DataBarTruncated list only A
			// and B forms here. Gs1DataBarLimitedComposite is absent because it was mapped with
			// Gs1DataBarLimited above.
			case Symbology.Ean13CompositeA:
			case Symbology.Ean13CompositeB:
			case Symbology.Ean13CompositeC:
			case Symbology.Ean8CompositeA:
			case Symbology.Ean8CompositeB:
			case Symbology.Ean8CompositeC:
			case Symbology.UpcaCompositeA:
			case Symbology.UpcaCompositeB:
			case Symbology.UpcaCompositeC:
			case Symbology.UpceCompositeA:
			case Symbology.UpceCompositeB:
			case Symbology.UpceCompositeC:
			case Symbology.Gs1DataBarOmnidirectionalCompositeA:
			case Symbology.Gs1DataBarOmnidirectionalCompositeB:
			case Symbology.Gs1DataBarTruncatedCompositeA:
			case Symbology.Gs1DataBarTruncatedCompositeB:
			case Symbology.Gs1_128CompositeA:
			case Symbology.Gs1_128CompositeB:
			case Symbology.Gs1_128CompositeC:
			case Symbology.Gs1DataBarStackedCompositeA:
			case Symbology.Gs1DataBarStackedCompositeB:
			case Symbology.Gs1DataBarStackedCompositeC:
			case Symbology.Gs1DataBarExpandedCompositeA:
			case Symbology.Gs1DataBarExpandedCompositeB:
			case Symbology.Gs1DataBarExpandedCompositeC:
			case Symbology.Gs1DataBarExpandedStackedCompositeA:
			case Symbology.Gs1DataBarExpandedStackedCompositeB:
			case Symbology.Gs1DataBarExpandedStackedCompositeC:
				groupName = ResourceLookup.rq(1844388451);
				break;

			// Each of these four tracking symbologies and its Sup form share one key with the
			// others. The two CreateAll entries for each base value, with swapped name and title
			// keys, therefore also get the same group.
			case Symbology.UpuS10:
			case Symbology.UpuS10Sup:
			case Symbology.DhlAirwayBill:
			case Symbology.DhlAirwayBillSup:
			case Symbology.DhlLeitcode:
			case Symbology.DhlLeitcodeSup:
			case Symbology.DhlIdentcode:
			case Symbology.DhlIdentcodeSup:
				groupName = ResourceLookup.rq(1844388224);
				break;

			case Symbology.FedExGround96:
				groupName = ResourceLookup.rq(1844388306);
				break;

			// Pzn7 and Pzn8 share a key that differs from the one used for plain Pzn above.
			case Symbology.Pzn7:
			case Symbology.Pzn8:
				groupName = ResourceLookup.rq(1844388293);
				break;

			case Symbology.Plessey:
				groupName = ResourceLookup.rq(1844388340);
				break;
			case Symbology.Opc:
				groupName = ResourceLookup.rq(1844388324);
				break;
			case Symbology.VicsBol:
				groupName = ResourceLookup.rq(1844388021);
				break;
			case Symbology.VicsScacPro:
				groupName = ResourceLookup.rq(1844388001);
				break;
			case Symbology.Jan13:
				groupName = ResourceLookup.rq(1844388084);
				break;
			case Symbology.Jan8:
				groupName = ResourceLookup.rq(1844388038);
				break;
			case Symbology.ChannelCode:
				groupName = ResourceLookup.rq(1844388064);
				break;
			case Symbology.UspsImpb:
				groupName = ResourceLookup.rq(1844387896);
				break;
			case Symbology.UspsImpbAlpha:
				groupName = ResourceLookup.rq(1844387933);
				break;

			// AztecRunes and AztecCompact share a key, separate from AztecCode and
			// HibcLicAztecCode.
			case Symbology.AztecRunes:
			case Symbology.AztecCompact:
				groupName = ResourceLookup.rq(1844387966);
				break;

			case Symbology.Code1:
				groupName = ResourceLookup.rq(1844389762);
				break;

			// Four unrelated-looking symbologies share this single key. Adding a case here puts
			// the new value in their group.
			case Symbology.DxFilmEdge:
			case Symbology.Flattermarken:
			case Symbology.PosiCodeA:
			case Symbology.PosiCodeB:
				groupName = ResourceLookup.rq(1844389699);
				break;

			case Symbology.PharmacodeTwoTrack:
				groupName = ResourceLookup.rq(1844389788);
				break;
			case Symbology.Mod43:
				groupName = ResourceLookup.rq(1844389746);
				break;
			case Symbology.Ultracode:
				groupName = ResourceLookup.rq(1844389590);
				break;
			case Symbology.Rmqr:
				groupName = ResourceLookup.rq(1844389604);
				break;

			// UpnQr and EpcQr share this key, separate from SwissQrCode, which sits in the QR
			// group above.
			case Symbology.UpnQr:
			case Symbology.EpcQr:
				groupName = ResourceLookup.rq(1844389611);
				break;

			case Symbology.HanXin:
				groupName = ResourceLookup.rq(1844389417);
				break;
			case Symbology.DotCodeGs1:
				groupName = ResourceLookup.rq(1844389492);
				break;

			// Nve18, Sscc and Gs1_128Sscc share one group. Sscc18 and Gs1_128 each map elsewhere.
			case Symbology.Nve18:
			case Symbology.Sscc:
			case Symbology.Gs1_128Sscc:
				groupName = ResourceLookup.rq(1844389254);
				break;

			// Both GS1 stacked variants get their own keys, apart from plain Code16k and Code49.
			case Symbology.Code16kGs1:
				groupName = ResourceLookup.rq(1844389265);
				break;
			case Symbology.Code49Gs1:
				groupName = ResourceLookup.rq(1844389475);
				break;
		}

		// Either the key looked up by the matching case or string.Empty when the value matched no
		// case. It is never null unless ResourceLookup.rq itself returns null.
		return groupName;

	}
}
