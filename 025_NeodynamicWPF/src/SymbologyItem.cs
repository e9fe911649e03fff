/*
 * Supplies the barcode catalogue and sample images for a WPF picker. SymbologyItem pairs a display
 * name and a multi-line description with a Symbology value. Its static GetData builds the full
 * list fresh on each call and sorts it by name through CompareTo, and ToString makes that name
 * what list controls show. GetSymbologyCodeSamples maps a Symbology to a fixed sample payload, or
 * to an empty string when it has none. BarcodeConverter is a binding converter that works in one
 * direction: given a Symbology, it gets sample data from GetSymbologyCodeSamples, tunes a
 * BarcodeBuilder for that type and returns its drawing, so a bound list can show each entry's
 * barcode.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Neodynamic.WPF
{
    /// <summary>
    /// One selectable entry of the barcode list. It implements the non-generic IComparable so that
    /// List&lt;T&gt;.Sort() with no comparer can order instances. The comparison looks only at
    /// Name, so Info and Symbology play no part in the order.
    /// </summary>
    class SymbologyItem : IComparable
    {
        /// <summary>
        /// Display name, returned by ToString and used as the only sort key. A null Name makes
        /// CompareTo throw NullReferenceException whenever this item is the one doing the
        /// comparing.
        /// </summary>
        private string _name;
        /// <summary>
        /// Free description text for the entry. Lines are separated with \n, and the text may be
        /// empty, as it is for most composite entries in GetData.
        /// </summary>
        private string _info;
        /// <summary>
        /// Barcode type the entry stands for. Several entries can hold the same value, because
        /// GetData lists alternative names for one type as separate items.
        /// </summary>
        private Symbology _symb;

        /// <summary>
        /// Stores the three values as given, with no checks. A null name or info is accepted here
        /// and only surfaces later, in sorting or display.
        /// </summary>
        public SymbologyItem(string name, string info, Symbology symbology)
        {
            _name = name;
            _info = info;
            _symb = symbology;
        }

        /// <summary>
        /// Changing Name after GetData has sorted the list does not reorder it; code that renames
        /// items has to sort again itself.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Read and written without any processing, so embedded \n line breaks are kept exactly as
        /// they appear in the string.
        /// </summary>
        public string Info
        {
            get { return _info; }
            set { _info = value; }
        }

        /// <summary>
        /// Although this property has the same name as the enum type, expressions such as
        /// Symbology.Codabar inside this class still bind to the enum members, under the C# rule
        /// for a member whose name and type name coincide.
        /// </summary>
        public Symbology Symbology
        {
            get { return _symb; }
            set { _symb = value; }
        }

        /// <summary>
        /// WPF item controls that receive these objects without a DisplayMemberPath or item
        /// template show the result of ToString, so the list displays the Name text.
        /// </summary>
        public override string ToString()
        {
            return _name;
        }

        #region IComparable Members

        /// <summary>
        /// Orders items by Name with string.CompareTo, which is culture-sensitive and follows the
        /// current culture rather than ordinal character codes. Example: "Code 11" and "Code 128"
        /// match up to "Code 1", and then '1' sorts before '2', so "Code 11" comes first. "Code
        /// 128" likewise precedes "Code 16k" because '2' precedes '6'.
        /// </summary>
        public int CompareTo(object obj)
        {
            // Any other type is rejected with a plain Exception instead of being ordered. Null is
            // rejected too, because the is test fails on null. Putting any other kind of object
            // into a list that is sorted this way therefore makes Sort fail.
            if (!(obj is SymbologyItem))
                throw new Exception("Invalid SymbologyItem object.");

            // The type check above guarantees temp is not null here. If temp.Name is null,
            // string.CompareTo returns a positive value, so an item with a null name is ordered
            // before this one.
            SymbologyItem temp = obj as SymbologyItem;
            return Name.CompareTo(temp.Name);
        }

        #endregion


        /// <summary>
        /// Builds a new list on every call, so each caller gets its own items and can change them
        /// without affecting other callers. Entries are added in loose groups and sorted at the
        /// end, so the order of the Add calls has no effect on the returned order.
        /// </summary>
        public static List<SymbologyItem> GetData()
        {
            List<SymbologyItem> symbItems = new List<SymbologyItem>();
            // Each Info string packs several display lines separated by \n. Where present,
            // bracketed groups such as [0-9] spell out the character sets that the entry's
            // description advertises.
            symbItems.Add(new SymbologyItem("Codabar","Ames Code/2 of 7 code/\nCode 2 of 7/NW-7/USD-4.\n[0-9][-$:/.+]", Symbology.Codabar));
            symbItems.Add(new SymbologyItem("Code 11","USD-8.\n[0-9][-]", Symbology.Code11));
            symbItems.Add(new SymbologyItem("Code 16k","Modes 0, 1 & 2\nFull ASCII", Symbology.Code16K));
            symbItems.Add(new SymbologyItem("Code 39","Code 3 of 9/USD-3.\n[0-9][A-Z][-. $/+%*]\nExtended: Full ASCII", Symbology.Code39));
            symbItems.Add(new SymbologyItem("Code 93","USS-93.\n[0-9][A-Z][-. $/+%*]\nExtended: Full ASCII", Symbology.Code93));
            symbItems.Add(new SymbologyItem("Code 128","Full ASCII\nA, B & C.", Symbology.Code128));
            symbItems.Add(new SymbologyItem("DataMatrix","Ascii, C40, Text & Base 256\nFull ASCII", Symbology.DataMatrix));
            symbItems.Add(new SymbologyItem("EAN-8","European Article Number\nSupplement 2 & 5\n[0-9]", Symbology.EAN8));
            symbItems.Add(new SymbologyItem("EAN-13","European Article Number\nSupplement 2 & 5\n[0-9]", Symbology.EAN13));
            symbItems.Add(new SymbologyItem("Industrial 2 of 5","Code 2 of 5/Standard 2 of 5.\n[0-9]", Symbology.Industrial2Of5));
            symbItems.Add(new SymbologyItem("Interleaved 2 of 5", "[0-9]", Symbology.Interleaved2Of5));
            symbItems.Add(new SymbologyItem("ISBN", "International Standard Book Number\nBookland EAN.\n[0-9][X]", Symbology.ISBN));
            symbItems.Add(new SymbologyItem("MSI", "Modified Plessey.\n[0-9]", Symbology.MSI));
            symbItems.Add(new SymbologyItem("PDF417","Binary, Numeric & Text\nFull ASCII", Symbology.PDF417));
            symbItems.Add(new SymbologyItem("Planet","U.S. Postal Service\n[0-9]", Symbology.Planet));
            symbItems.Add(new SymbologyItem("Postnet","U.S. Postal Service\n[0-9]", Symbology.Postnet));
            symbItems.Add(new SymbologyItem("UCC.EAN 128","Full ASCII", Symbology.UCCEAN128));
            symbItems.Add(new SymbologyItem("UPC-A","Supplement 2 & 5\n[0-9]", Symbology.UPCA));
            symbItems.Add(new SymbologyItem("UPC-E","Supplement 2 & 5\n[0-9]", Symbology.UPCE));
            symbItems.Add(new SymbologyItem("USPS OneCode 4-CB","USPS OneCode 4-State Customer Barcode\n[0-9]", Symbology.USPSOneCode4CB));
            symbItems.Add(new SymbologyItem("British Royal Mail 4-State Customer Code", "RM4SCC\n[0-9][A-Z]", Symbology.RM4SCC));
            symbItems.Add(new SymbologyItem("Australia Post 4-State Customer Barcode","[0-9][A-Z][a-z]#", Symbology.AustraliaPost4CB));
            symbItems.Add(new SymbologyItem("Royal TPG Post KIX 4-State Barcode","[0-9][A-Z]", Symbology.KIX));
            // Some descriptions give a fixed prefix before the digit set: 00 here, and 01 for the
            // SCC-14 entry.
            symbItems.Add(new SymbologyItem("SSCC-18","Serial Shipping Container Code - UPC-128\n00[0-9]", Symbology.SSCC18));
            symbItems.Add(new SymbologyItem("PZN","Pharma-Zentral-Nummer", Symbology.PZN));
            symbItems.Add(new SymbologyItem("Deutsche Post Leitcode","[0-9] 13 digits", Symbology.DeutschePostLeitcode));
            symbItems.Add(new SymbologyItem("Deutsche Post Identcode","[0-9] 11 digits", Symbology.DeutschePostIdentcode));
            symbItems.Add(new SymbologyItem("USPS Tray Label","[0-9] 10 digits", Symbology.USPSTrayLabel));
            symbItems.Add(new SymbologyItem("USPS Sack Label","[0-9] 8 digits", Symbology.USPSSackLabel));
            symbItems.Add(new SymbologyItem("EAN-Velocity", "Supplement 2 & 5\n[0-9] 6 digits", Symbology.EANVelocity));
            symbItems.Add(new SymbologyItem("Singapore 4-State Postal Code","[0-9][A-Z]", Symbology.Singapore4CB));
            symbItems.Add(new SymbologyItem("JAN-8","Japanese Article Number\nSupplement 2 & 5\n[0-9]", Symbology.JAN8));
            symbItems.Add(new SymbologyItem("JAN-13","Japanese Article Number\nSupplement 2 & 5\n[0-9]", Symbology.JAN13));
            symbItems.Add(new SymbologyItem("Swiss PostParcel Barcode", "[0-9] 18 digits", Symbology.SwissPostparcel));
            symbItems.Add(new SymbologyItem("OPC", "Optical Product Code\n[0-9] 9 digits", Symbology.OPC));
            symbItems.Add(new SymbologyItem("EAN-99","European Article Number\nSupplement 2 & 5\n[0-9]", Symbology.EAN99));
            symbItems.Add(new SymbologyItem("ITF-14","UPC Shipping Container Symbol\n[0-9] 14 digits", Symbology.ITF14));
            symbItems.Add(new SymbologyItem("SCC-14","Shipping Container Code - UCC/EAN-14\n01[0-9]", Symbology.SCC14));
            symbItems.Add(new SymbologyItem("ISSN", "International Standard Serial Number\n[0-9]", Symbology.ISSN));
            symbItems.Add(new SymbologyItem("ISMN", "International Standard Music Number\n[0-9]", Symbology.ISMN));
            symbItems.Add(new SymbologyItem("Numly Number", "Electronic Serial Number\n[0-9] 19 digits", Symbology.NumlyNumber));
            symbItems.Add(new SymbologyItem("QR Code","Quick Response Code\nISO/IEC 8859-1 And Kanji", Symbology.QRCode));
            symbItems.Add(new SymbologyItem("USPS FIM","Facing Identification Marks\nFIM A, B, C, D", Symbology.USPSFim));
            symbItems.Add(new SymbologyItem("USPS Horizontal Bars","Horizontal Bars", Symbology.USPSHorizontalBars));
            symbItems.Add(new SymbologyItem("Telepen","Full ASCII And Numeric Double-Density", Symbology.Telepen));
            // Pharmacode's description states a numeric range, 3 to 131070, instead of a character
            // set. The sample that GetSymbologyCodeSamples returns for it, 12345, lies inside that
            // range.
            symbItems.Add(new SymbologyItem("Pharmacode","Pharmacode 3 to 131070", Symbology.Pharmacode));
            symbItems.Add(new SymbologyItem("Semacode","URL", Symbology.Semacode));
            symbItems.Add(new SymbologyItem("Code 32","Italian Pharmacode (IMH)\nA[0-9]", Symbology.Code32));
            symbItems.Add(new SymbologyItem("USPS Package Identification Code", "Package Identification Code", Symbology.USPSPackageIdentificationCode23));
            symbItems.Add(new SymbologyItem("FedEx Ground 96","Tracking Number", Symbology.FedExGround));
            symbItems.Add(new SymbologyItem("Aztec Code","ASCII & ISO 8859-1", Symbology.AztecCode));
            symbItems.Add(new SymbologyItem("Compact PDF417","Binary, Numeric & Text\nFull ASCII", Symbology.CompactPDF417));
            symbItems.Add(new SymbologyItem("Macro PDF417","Binary, Numeric & Text\nFull ASCII", Symbology.MacroPDF417));
            symbItems.Add(new SymbologyItem("Micro PDF417","Binary, Numeric & Text\nFull ASCII", Symbology.MicroPDF417));
            symbItems.Add(new SymbologyItem("VICS BOL","Bill of Lading Number", Symbology.VICSBOL));
            symbItems.Add(new SymbologyItem("VICS SCAC PRO","Bill of Lading SCAC/Pro", Symbology.VICSBOLSCACPro));
            symbItems.Add(new SymbologyItem("Italian Post 25","Registered Items\n[0-9] 11 digits", Symbology.ItalianPost25));
            symbItems.Add(new SymbologyItem("ISBT 128", "Alphanumeric ISBT 128", Symbology.ISBT128));
            symbItems.Add(new SymbologyItem("HIBC LIC 39","HIBC Labeler Identification Code\nHIBC Code 39", Symbology.HIBCLIC39));
            symbItems.Add(new SymbologyItem("HIBC LIC 128","HIBC Labeler Identification Code\nHIBC Code 128", Symbology.HIBCLIC128));
            symbItems.Add(new SymbologyItem("HIBC PAS 39","HIBC Provider Applications Standard\nHIBC PAS Code 39", Symbology.HIBCPAS39));
            symbItems.Add(new SymbologyItem("HIBC PAS 128","HIBC Provider Applications Standard\nHIBC PAS Code 128", Symbology.HIBCPAS128));
            symbItems.Add(new SymbologyItem("USPS Intelligent Mail","USPS OneCode 4-State Customer Barcode\n[0-9]", Symbology.USPSIntelligentMail));
            symbItems.Add(new SymbologyItem("EAN UPC Add On 2","EAN/UPC Supplement Two-digit Add-On", Symbology.EANUPCAddOn2digit));
            symbItems.Add(new SymbologyItem("EAN UPC Add On 5", "EAN/UPC Supplement Five-digit Add-On", Symbology.EANUPCAddOn5digit));
            symbItems.Add(new SymbologyItem("USPS PIC Code 128","USPS Package Identification Code USS Code 128",Symbology.USPSPICCode128));
            // These three entries each have their own name and description but hold the same RSS14
            // value, so picking any of them yields the same barcode. The pattern repeats with
            // three names each for Truncated, Stacked and Stacked Omnidirectional, and two names
            // each for Limited, Expanded and Expanded Stacked.
            symbItems.Add(new SymbologyItem("GS1 DataBar Omnidirectional","RSS-14", Symbology.RSS14));
            symbItems.Add(new SymbologyItem("GS1 DataBar-14","GS1 DataBar Omnidirectional\nRSS-14", Symbology.RSS14));
            symbItems.Add(new SymbologyItem("RSS-14","Reduced Space Symbology 14\nGS1 DataBar Omnidirectional", Symbology.RSS14));
            symbItems.Add(new SymbologyItem("GS1 DataBar Truncated", "RSS-14 Truncated", Symbology.RSS14Truncated));
            symbItems.Add(new SymbologyItem("GS1 DataBar-14 Truncated","GS1 DataBar Truncated\nRSS-14 Truncated", Symbology.RSS14Truncated));
            symbItems.Add(new SymbologyItem("RSS-14 Truncated","Reduced Space Symbology 14 Truncated\nGS1 DataBar Truncated", Symbology.RSS14Truncated));            
            symbItems.Add(new SymbologyItem("GS1 DataBar Stacked","RSS-14 Stacked", Symbology.RSS14Stacked));
            symbItems.Add(new SymbologyItem("GS1 DataBar-14 Stacked","GS1 DataBar Stacked\nRSS-14 Stacked", Symbology.RSS14Stacked));
            symbItems.Add(new SymbologyItem("RSS-14 Stacked", "Reduced Space Symbology 14 Stacked\nGS1 DataBar Stacked", Symbology.RSS14Stacked));
            symbItems.Add(new SymbologyItem("GS1 DataBar Stacked Omnidirectional","RSS-14 Stacked Omnidirectional", Symbology.RSS14StackedOmnidirectional));
            symbItems.Add(new SymbologyItem("GS1 DataBar-14 Stacked Omnidirectional","GS1 DataBar Stacked Omnidirectional\nRSS-14 Stacked Omnidirectional", Symbology.RSS14StackedOmnidirectional));
            symbItems.Add(new SymbologyItem("RSS-14 Stacked Omnidirectional", "Reduced Space Symbology 14 Stacked Omnidirectional\nGS1 DataBar Stacked Omnidirectional", Symbology.RSS14StackedOmnidirectional));
            symbItems.Add(new SymbologyItem("GS1 DataBar Limited","RSS Limited", Symbology.RSSLimited));
            symbItems.Add(new SymbologyItem("RSS Limited","GS1 DataBar Limited", Symbology.RSSLimited));            
            symbItems.Add(new SymbologyItem("GS1 DataBar Expanded","RSS Expanded", Symbology.RSSExpanded));
            symbItems.Add(new SymbologyItem("RSS Expanded","GS1 DataBar Expanded", Symbology.RSSExpanded));
            symbItems.Add(new SymbologyItem("GS1 DataBar Expanded Stacked","RSS Expanded Stacked", Symbology.RSSExpandedStacked));
            symbItems.Add(new SymbologyItem("RSS Expanded Stacked","GS1 DataBar Expanded Stacked", Symbology.RSSExpandedStacked));
            // GS1-128 uses its own GS1_128 value, separate from the UCCEAN128 value held by the
            // UCC.EAN 128 entry. The two names therefore reach different cases in
            // GetSymbologyCodeSamples, even though both cases return the same sample text.
            symbItems.Add(new SymbologyItem("GS1-128","UCC/EAN-128, EAN-128, GTIN-128", Symbology.GS1_128));
            symbItems.Add(new SymbologyItem("MaxiCode", "UPS MaxiCode - Modes 2 to 6", Symbology.MaxiCode));
            symbItems.Add(new SymbologyItem("Micro QR Code","Micro Quick Response Code", Symbology.MicroQRCode));
            symbItems.Add(new SymbologyItem("Matrix 2 of 5","2/5 Matrix\n[0-9]", Symbology.Matrix2Of5));
            symbItems.Add(new SymbologyItem("Danish Postal 39","Danish PTT 39\nPost Danmark A/S Barcode", Symbology.DanishPostal));
            symbItems.Add(new SymbologyItem("French Postal 39 A/R","La Poste A/R 39", Symbology.FrenchPostal));
            symbItems.Add(new SymbologyItem("IATA 2 of 5","International Air Transport Assosiation", Symbology.IATA2Of5));
            // From here on, several entries carry an empty Info string; the constructor and the
            // list accept this as an ordinary value.
            symbItems.Add(new SymbologyItem("Australia Post Domestic eParcel Barcode", "", Symbology.AustraliaPostDemesticEParcel));
            symbItems.Add(new SymbologyItem("USPS Intelligent Mail Container Barcode","", Symbology.USPSIntelligentMailContainer));
            symbItems.Add(new SymbologyItem("Kodak Patch Code","1,2,3,4,5,6", Symbology.KodakPatchCode));
            symbItems.Add(new SymbologyItem("GS1 DataMatrix","", Symbology.GS1DataMatrix));
            // Composite entries come in A and B variants, plus a C variant for the 128-based
            // types. Each variant has its own Symbology value and is matched in
            // GetSymbologyCodeSamples by a sample made of two parts joined by '|'.
            symbItems.Add(new SymbologyItem("EAN-13 CC-A", "", Symbology.EAN13_CC_A));
            symbItems.Add(new SymbologyItem("EAN-13 CC-B", "", Symbology.EAN13_CC_B));
            symbItems.Add(new SymbologyItem("EAN-8 CC-A", "", Symbology.EAN8_CC_A));
            symbItems.Add(new SymbologyItem("EAN-8 CC-B", "", Symbology.EAN8_CC_B));
            symbItems.Add(new SymbologyItem("UPC-A CC-A", "", Symbology.UPCA_CC_A));
            symbItems.Add(new SymbologyItem("UPC-A CC-B", "", Symbology.UPCA_CC_B));
            symbItems.Add(new SymbologyItem("UPC-E CC-A", "", Symbology.UPCE_CC_A));
            symbItems.Add(new SymbologyItem("UPC-E CC-B", "", Symbology.UPCE_CC_B));
            symbItems.Add(new SymbologyItem("UCC.EAN 128 CC-A", "", Symbology.UCCEAN128_CC_A));
            symbItems.Add(new SymbologyItem("UCC.EAN 128 CC-B", "", Symbology.UCCEAN128_CC_B));
            symbItems.Add(new SymbologyItem("UCC.EAN 128 CC-C", "", Symbology.UCCEAN128_CC_C));
            symbItems.Add(new SymbologyItem("GS1-128 CC-A", "", Symbology.GS1_128_CC_A));
            symbItems.Add(new SymbologyItem("GS1-128 CC-B", "", Symbology.GS1_128_CC_B));
            symbItems.Add(new SymbologyItem("GS1-128 CC-C", "", Symbology.GS1_128_CC_C));
            // The DataBar composite entries repeat the alias scheme of the plain DataBar entries.
            // There are three names for each Omnidirectional, Truncated, Stacked and Stacked
            // Omnidirectional variant and two for each Limited, Expanded and Expanded Stacked
            // variant, and every name in a group holds the same value.
            symbItems.Add(new SymbologyItem("GS1 DataBar Omnidirectional CC-A", "RSS-14 CC-A", Symbology.RSS14_CC_A));
            symbItems.Add(new SymbologyItem("GS1 DataBar-14 CC-A", "GS1 DataBar Omnidirectional CC-A\nRSS-14 CC-A", Symbology.RSS14_CC_A));
            symbItems.Add(new SymbologyItem("RSS-14 CC-A", "Reduced Space Symbology 14 CC-A\nGS1 DataBar Omnidirectional CC-A", Symbology.RSS14_CC_A));
            symbItems.Add(new SymbologyItem("GS1 DataBar Omnidirectional CC-B", "RSS-14 CC-B", Symbology.RSS14_CC_B));
            symbItems.Add(new SymbologyItem("GS1 DataBar-14 CC-B", "GS1 DataBar Omnidirectional CC-B\nRSS-14 CC-B", Symbology.RSS14_CC_B));
            symbItems.Add(new SymbologyItem("RSS-14 CC-B", "Reduced Space Symbology 14 CC-B\nGS1 DataBar Omnidirectional CC-B", Symbology.RSS14_CC_B));
            symbItems.Add(new SymbologyItem("GS1 DataBar Truncated CC-A", "RSS-14 Truncated CC-A", Symbology.RSS14_Truncated_CC_A));
            symbItems.Add(new SymbologyItem("GS1 DataBar-14 Truncated CC-A", "GS1 DataBar Truncated CC-A\nRSS-14 Truncated CC-A", Symbology.RSS14_Truncated_CC_A));
            symbItems.Add(new SymbologyItem("RSS-14 Truncated CC-A", "Reduced Space Symbology 14 Truncated CC-A\nGS1 DataBar Truncated CC-A", Symbology.RSS14_Truncated_CC_A));
            symbItems.Add(new SymbologyItem("GS1 DataBar Truncated CC-B", "RSS-14 Truncated CC-B", Symbology.RSS14_Truncated_CC_B));
            symbItems.Add(new SymbologyItem("GS1 DataBar-14 Truncated CC-B", "GS1 DataBar Truncated CC-B\nRSS-14 Truncated CC-B", Symbology.RSS14_Truncated_CC_B));
            symbItems.Add(new SymbologyItem("RSS-14 Truncated CC-B", "Reduced Space Symbology 14 Truncated CC-B\nGS1 DataBar Truncated CC-B", Symbology.RSS14_Truncated_CC_B));
            symbItems.Add(new SymbologyItem("GS1 DataBar Limited CC-A", "RSS Limited CC-A", Symbology.RSSLimited_CC_A));
            symbItems.Add(new SymbologyItem("RSS Limited CC-A", "GS1 DataBar Limited CC-A", Symbology.RSSLimited_CC_A));
            symbItems.Add(new SymbologyItem("GS1 DataBar Limited CC-B", "RSS Limited CC-B", Symbology.RSSLimited_CC_B));
            symbItems.Add(new SymbologyItem("RSS Limited CC-B", "GS1 DataBar Limited CC-B", Symbology.RSSLimited_CC_B));
            symbItems.Add(new SymbologyItem("GS1 DataBar Stacked CC-A", "RSS-14 Stacked CC-A", Symbology.RSS14Stacked_CC_A));
            symbItems.Add(new SymbologyItem("GS1 DataBar-14 Stacked CC-A", "GS1 DataBar Stacked CC-A\nRSS-14 Stacked CC-A", Symbology.RSS14Stacked_CC_A));
            symbItems.Add(new SymbologyItem("RSS-14 Stacked CC-A", "Reduced Space Symbology 14 Stacked CC-A\nGS1 DataBar Stacked CC-A", Symbology.RSS14Stacked_CC_A));
            symbItems.Add(new SymbologyItem("GS1 DataBar Stacked CC-B", "RSS-14 Stacked CC-B", Symbology.RSS14Stacked_CC_B));
            symbItems.Add(new SymbologyItem("GS1 DataBar-14 Stacked CC-B", "GS1 DataBar Stacked CC-B\nRSS-14 Stacked CC-B", Symbology.RSS14Stacked_CC_B));
            symbItems.Add(new SymbologyItem("RSS-14 Stacked CC-B", "Reduced Space Symbology 14 Stacked CC-B\nGS1 DataBar Stacked CC-B", Symbology.RSS14Stacked_CC_B));
            symbItems.Add(new SymbologyItem("GS1 DataBar Stacked Omnidirectional CC-A", "RSS-14 Stacked Omnidirectional CC-A", Symbology.RSS14StackedOmnidirectional_CC_A));
            symbItems.Add(new SymbologyItem("GS1 DataBar-14 Stacked Omnidirectional CC-A", "GS1 DataBar Stacked Omnidirectional CC-A\nRSS-14 Stacked Omnidirectional CC-A", Symbology.RSS14StackedOmnidirectional_CC_A));
            symbItems.Add(new SymbologyItem("RSS-14 Stacked Omnidirectional CC-A", "Reduced Space Symbology 14 Stacked Omnidirectional CC-A\nGS1 DataBar Stacked Omnidirectional CC-A", Symbology.RSS14StackedOmnidirectional_CC_A));
            symbItems.Add(new SymbologyItem("GS1 DataBar Stacked Omnidirectional CC-B", "RSS-14 Stacked Omnidirectional CC-B", Symbology.RSS14StackedOmnidirectional_CC_B));
            symbItems.Add(new SymbologyItem("GS1 DataBar-14 Stacked Omnidirectional CC-B", "GS1 DataBar Stacked Omnidirectional CC-B\nRSS-14 Stacked Omnidirectional CC-B", Symbology.RSS14StackedOmnidirectional_CC_B));
            symbItems.Add(new SymbologyItem("RSS-14 Stacked Omnidirectional CC-B", "Reduced Space Symbology 14 Stacked Omnidirectional CC-B\nGS1 DataBar Stacked Omnidirectional CC-B", Symbology.RSS14StackedOmnidirectional_CC_B));
            symbItems.Add(new SymbologyItem("GS1 DataBar Expanded CC-A", "RSS Expanded CC-A", Symbology.RSSExpanded_CC_A));
            symbItems.Add(new SymbologyItem("RSS Expanded CC-A", "GS1 DataBar Expanded CC-A", Symbology.RSSExpanded_CC_A));
            symbItems.Add(new SymbologyItem("GS1 DataBar Expanded CC-B", "RSS Expanded CC-B", Symbology.RSSExpanded_CC_B));
            symbItems.Add(new SymbologyItem("RSS Expanded CC-B", "GS1 DataBar Expanded CC-B", Symbology.RSSExpanded_CC_B));
            symbItems.Add(new SymbologyItem("GS1 DataBar Expanded Stacked CC-A", "RSS Expanded Stacked CC-A", Symbology.RSSExpandedStacked_CC_A));
            symbItems.Add(new SymbologyItem("RSS Expanded Stacked CC-A", "GS1 DataBar Expanded Stacked CC-A", Symbology.RSSExpandedStacked_CC_A));
            symbItems.Add(new SymbologyItem("GS1 DataBar Expanded Stacked CC-B", "RSS Expanded Stacked CC-B", Symbology.RSSExpandedStacked_CC_B));
            symbItems.Add(new SymbologyItem("RSS Expanded Stacked CC-B", "GS1 DataBar Expanded Stacked CC-B", Symbology.RSSExpandedStacked_CC_B));
            // MICR's description lists digits plus the letters ABCD, and its sample in
            // GetSymbologyCodeSamples combines both.
            symbItems.Add(new SymbologyItem("MICR E13-B", "E-13-B\n[0-9] ABCD", Symbology.MICR));
            
            
            // Sort with no comparer uses Comparer<SymbologyItem>.Default. Because the class does
            // not implement IComparable<T>, that comparer falls back to the non-generic CompareTo
            // above. List<T>.Sort is not stable, which would matter only if two items ever had the
            // same name.
            symbItems.Sort();
            
            return symbItems;
        }

        /// <summary>
        /// Returns a fixed example payload for a Symbology; BarcodeConverter uses it as the data to
        /// encode. Alias values of one barcode type are grouped under one case so that both names
        /// return the same sample. C# forbids duplicate case labels, so the RSS and GS1DataBar
        /// members grouped together must be distinct enum values.
        /// </summary>
        public static string GetSymbologyCodeSamples(Symbology symbology)
        {
            // Starting from string.Empty means every path that assigns nothing, including the
            // default, still returns a non-null string.
            string code = string.Empty;
            switch (symbology)
            {
                case Symbology.Code11:
                    code = "123456789";
                    break;
                case Symbology.Code128:
                    code = "123456789";
                    break;
                case Symbology.Code39:
                    code = "123456789";
                    break;
                case Symbology.Codabar:
                    code = "123456789";
                    break;
                case Symbology.EAN13:
                    code = "1234567890005";
                    break;
                case Symbology.EAN8:
                    code = "12345670";
                    break;
                // IATA 2 of 5 falls through to the Industrial 2 of 5 label and shares its sample.
                case Symbology.Industrial2Of5:
                case Symbology.IATA2Of5:
                    code = "123456789";
                    break;
                case Symbology.Interleaved2Of5:
                    code = "123456789";
                    break;
                case Symbology.ISBN:
                    // Some samples keep separator characters, such as the hyphens in the ISBN,
                    // ISSN, ISMN and Numly Number cases. This method passes them on unchanged as
                    // part of the string.
                    code = "0-901690-54-6";
                    break;
                case Symbology.ITF14:
                    code = "1540014128876";
                    break;
                case Symbology.ItalianPost25:
                    code = "12652325871";
                    break;
                case Symbology.DeutschePostIdentcode:
                    code = "56400000005";
                    break;
                case Symbology.DeutschePostLeitcode:
                    code = "8173908300200";
                    break;
                case Symbology.AustraliaPost4CB:
                    code = "1139987520";
                    break;
                case Symbology.JAN13:
                    code = "4901234567894";
                    break;
                case Symbology.JAN8:
                    code = "49012347";
                    break;
                case Symbology.Matrix2Of5:
                    code = "123456789";
                    break;
                // MaxiCode has a case with no assignment, so it returns the empty starting value,
                // and the converter hands BarcodeBuilder an empty Code for it.
                case Symbology.MaxiCode:
                    break;
                case Symbology.MICR:
                    code = "1234567890ABCD";
                    break;
                case Symbology.MicroPDF417:
                    code = "123456789";
                    break;
                case Symbology.MacroPDF417:
                    code = "123456789";
                    break;
                case Symbology.OPC:
                    code = "020711721";
                    break;
                case Symbology.Pharmacode:
                    code = "12345";
                    break;
                case Symbology.PZN:
                    code = "123456";
                    break;
                case Symbology.RM4SCC:
                    code = "ABC123";
                    break;
                case Symbology.KIX:
                    code = "2130VA80430";
                    break;
                case Symbology.SCC14:
                    code = "011061414100041";
                    break;
                case Symbology.Singapore4CB:
                    code = "123456";
                    break;
                case Symbology.SSCC18:
                    code = "0000614141123456789";
                    break;
                case Symbology.SwissPostparcel:
                    code = "993413796700168509";
                    break;
                case Symbology.UPCA:
                    code = "123456789005";
                    break;
                case Symbology.UPCE:
                    code = "123456789005";
                    break;
                case Symbology.USPSFim:
                    code = "A";
                    break;
                case Symbology.USPSHorizontalBars:
                    code = "10";
                    break;
                case Symbology.USPSIntelligentMail:
                    code = "34160265194042788110";
                    break;
                case Symbology.USPSIntelligentMailContainer:
                    code = "99M123456-----ABC1234";
                    break;
                case Symbology.USPSOneCode4CB:
                    code = "34160265194042788110";
                    break;
                case Symbology.USPSPICCode128:
                    code = "71123456789123456787";
                    break;
                case Symbology.USPSSackLabel:
                    code = "55116572";
                    break;
                case Symbology.USPSTrayLabel:
                    code = "2230034401";
                    break;
                case Symbology.UCCEAN128:
                    code = "123456789";
                    break;
                case Symbology.Code16K:
                    code = "123456789";
                    break;
                case Symbology.PDF417:
                    code = "123456789";
                    break;
                // RSSExpanded and GS1DataBarExpanded share this case. The sample writes GS1
                // application identifiers in parentheses before their data: (01) followed by 14
                // digits, then (3202) followed by 6.
                case Symbology.RSSExpanded:
                case Symbology.GS1DataBarExpanded:
                    code = "(01)90614141000015(3202)000150";
                    break;
                case Symbology.RSSExpandedStacked:
                case Symbology.GS1DataBarExpandedStacked:
                    code = "(01)90614141000015(3202)000150";
                    break;
                // The Limited, Omnidirectional, Stacked, Stacked Omnidirectional and Truncated
                // DataBar types all return the same 13-digit sample, each through its own group of
                // alias labels.
                case Symbology.RSSLimited:
                case Symbology.GS1DataBarLimited:
                    code = "0061414199999";
                    break;
                case Symbology.RSS14:
                case Symbology.GS1DataBar14:
                case Symbology.GS1DataBarOmnidirectional:
                    code = "0061414199999";
                    break;
                case Symbology.RSS14Stacked:
                case Symbology.GS1DataBar14Stacked:
                case Symbology.GS1DataBarStacked:
                    code = "0061414199999";
                    break;
                case Symbology.RSS14StackedOmnidirectional:
                case Symbology.GS1DataBar14StackedOmnidirectional:
                case Symbology.GS1DataBarStackedOmnidirectional:
                    code = "0061414199999";
                    break;
                case Symbology.RSS14Truncated:
                case Symbology.GS1DataBar14Truncated:
                case Symbology.GS1DataBarTruncated:
                    code = "0061414199999";
                    break;
                case Symbology.Telepen:
                    code = "0123456789";
                    break;
                case Symbology.Postnet:
                    code = "12345";
                    break;
                case Symbology.Planet:
                    code = "12345";
                    break;
                case Symbology.MSI:
                    code = "123456789";
                    break;
                case Symbology.Code93:
                    code = "123456789";
                    break;
                // The Semacode sample is a web address, which matches the URL description given to
                // that entry in GetData.
                case Symbology.Semacode:
                    code = "http://www.w3.org/";
                    break;
                case Symbology.Code32:
                    code = "123456789";
                    break;
                case Symbology.USPSPackageIdentificationCode23:
                    code = "9102026837331000001015";
                    break;
                case Symbology.FedExGround:
                    code = "9611804027471600040302";
                    break;
                case Symbology.AztecCode:
                    code = "ABC123456789";
                    break;
                case Symbology.QRCode:
                    code = "0123456789";
                    break;
                case Symbology.CompactPDF417:
                    code = "123456789";
                    break;
                case Symbology.GS1_128:
                    code = "123456789";
                    break;
                case Symbology.VICSBOL:
                    code = "0614141123456791";
                    break;
                case Symbology.VICSBOLSCACPro:
                    code = "ABCD12345678901234567890";
                    break;
                // Within each HIBC family, the Code 39 form and the Code 128 form return the same
                // text, so only the Symbology value tells them apart.
                case Symbology.HIBCLIC39:
                    code = "A123PROD78905";
                    break;
                case Symbology.HIBCLIC128:
                    code = "A123PROD78905";
                    break;
                case Symbology.HIBCPAS39:
                    code = "KN12345";
                    break;
                case Symbology.HIBCPAS128:
                    code = "KN12345";
                    break;
                case Symbology.ISBT128:
                    code = "W12340412345600";
                    break;
                // The add-on samples have exactly two and five digits, as the names of their
                // entries describe.
                case Symbology.EANUPCAddOn2digit:
                    code = "12";
                    break;
                case Symbology.EANUPCAddOn5digit:
                    code = "12345";
                    break;
                case Symbology.MicroQRCode:
                    code = "0123456789";
                    break;
                case Symbology.ISSN:
                    code = "1234-5679";
                    break;
                case Symbology.EAN99:
                    code = "9901234567899";
                    break;
                case Symbology.ISMN:
                    code = "M-345-12345-8";
                    break;
                case Symbology.NumlyNumber:
                    code = "27200-060121-189140-97";
                    break;
                case Symbology.EANVelocity:
                    code = "123456";
                    break;
                case Symbology.DanishPostal:
                    code = "1234567890";
                    break;
                case Symbology.FrenchPostal:
                    code = "RA12345678";
                    break;
                case Symbology.AustraliaPostDemesticEParcel:
                    code = "99700160DJS123456701021502000";
                    break;
                // The Kodak Patch Code sample "1" is one of the values listed in that entry's
                // description.
                case Symbology.KodakPatchCode:
                    code = "1";
                    break;
                case Symbology.DataMatrix:
                case Symbology.GS1DataMatrix:
                    code = "123456789";
                    break;
                // Composite samples join two parts with '|'. For EAN-13 CC-A, the part before the
                // bar has 13 characters and the part after it has 11. The A and B variants of one
                // type return identical strings, so only the Symbology value distinguishes the
                // drawn barcodes.
                case Symbology.EAN13_CC_A:
                    code = "3312345678903|991234-abcd";
                    break;
                case Symbology.EAN13_CC_B:
                    code = "3312345678903|991234-abcd";
                    break;
                case Symbology.EAN8_CC_A:
                    code = "2012345|991234-abcd";
                    break;
                case Symbology.EAN8_CC_B:
                    code = "2012345|991234-abcd";
                    break;
                case Symbology.UPCA_CC_A:
                    code = "01234567890|991234-abcd";
                    break;
                case Symbology.UPCA_CC_B:
                    code = "01234567890|991234-abcd";
                    break;
                case Symbology.UPCE_CC_A:
                    code = "01234567890|991234-abcd";
                    break;
                case Symbology.UPCE_CC_B:
                    code = "01234567890|991234-abcd";
                    break;
                case Symbology.UCCEAN128_CC_A:
                    // The 128-based composite samples start the first part with a parenthesized
                    // application identifier. All six UCC.EAN 128 and GS1-128 composite variants
                    // return this same string.
                    code = "(01)03212345678906|1A1B2C3D4E5F6G7H8";
                    break;
                case Symbology.UCCEAN128_CC_B:
                    code = "(01)03212345678906|1A1B2C3D4E5F6G7H8";
                    break;
                case Symbology.UCCEAN128_CC_C:
                    code = "(01)03212345678906|1A1B2C3D4E5F6G7H8";
                    break;
                case Symbology.GS1_128_CC_A:
                    code = "(01)03212345678906|1A1B2C3D4E5F6G7H8";
                    break;
                case Symbology.GS1_128_CC_B:
                    code = "(01)03212345678906|1A1B2C3D4E5F6G7H8";
                    break;
                case Symbology.GS1_128_CC_C:
                    code = "(01)03212345678906|1A1B2C3D4E5F6G7H8";
                    break;
                // Every Omnidirectional, Truncated, Stacked, Stacked Omnidirectional and Limited
                // composite case, in both its A and B form, returns this same string.
                case Symbology.RSS14_CC_A:
                case Symbology.GS1DataBar14_CC_A:
                case Symbology.GS1DataBarOmnidirectional_CC_A:
                    code = "0361234567890|11990102";
                    break;
                case Symbology.RSS14_CC_B:
                case Symbology.GS1DataBar14_CC_B:
                case Symbology.GS1DataBarOmnidirectional_CC_B:
                    code = "0361234567890|11990102";
                    break;
                case Symbology.RSS14_Truncated_CC_A:
                case Symbology.GS1DataBar14Truncated_CC_A:
                case Symbology.GS1DataBarTruncated_CC_A:
                    code = "0361234567890|11990102";
                    break;
                case Symbology.RSS14_Truncated_CC_B:
                case Symbology.GS1DataBar14Truncated_CC_B:
                case Symbology.GS1DataBarTruncated_CC_B:
                    code = "0361234567890|11990102";
                    break;
                case Symbology.RSS14Stacked_CC_A:
                case Symbology.GS1DataBar14Stacked_CC_A:
                case Symbology.GS1DataBarStacked_CC_A:
                    code = "0361234567890|11990102";
                    break;
                case Symbology.RSS14Stacked_CC_B:
                case Symbology.GS1DataBar14Stacked_CC_B:
                case Symbology.GS1DataBarStacked_CC_B:
                    code = "0361234567890|11990102";
                    break;
                case Symbology.RSS14StackedOmnidirectional_CC_A:
                case Symbology.GS1DataBar14StackedOmnidirectional_CC_A:
                case Symbology.GS1DataBarStackedOmnidirectional_CC_A:
                    code = "0361234567890|11990102";
                    break;
                case Symbology.RSS14StackedOmnidirectional_CC_B:
                case Symbology.GS1DataBar14StackedOmnidirectional_CC_B:
                case Symbology.GS1DataBarStackedOmnidirectional_CC_B:
                    code = "0361234567890|11990102";
                    break;
                case Symbology.RSSLimited_CC_A:
                case Symbology.GS1DataBarLimited_CC_A:
                    code = "0361234567890|11990102";
                    break;
                case Symbology.RSSLimited_CC_B:
                case Symbology.GS1DataBarLimited_CC_B:
                    code = "0361234567890|11990102";
                    break;
                // The four Expanded and Expanded Stacked composite cases share one sample, which
                // has two application identifiers before the '|'.
                case Symbology.RSSExpanded_CC_A:
                case Symbology.GS1DataBarExpanded_CC_A:
                    code = "(01)93712345678904(3103)001234|911A2B3C4D5E";
                    break;
                case Symbology.RSSExpanded_CC_B:
                case Symbology.GS1DataBarExpanded_CC_B:
                    code = "(01)93712345678904(3103)001234|911A2B3C4D5E";
                    break;
                case Symbology.RSSExpandedStacked_CC_A:
                case Symbology.GS1DataBarExpandedStacked_CC_A:
                    code = "(01)93712345678904(3103)001234|911A2B3C4D5E";
                    break;
                case Symbology.RSSExpandedStacked_CC_B:
                case Symbology.GS1DataBarExpandedStacked_CC_B:
                    code = "(01)93712345678904(3103)001234|911A2B3C4D5E";
                    break;
                // Nothing is logged or thrown for an unmatched value, so a type without a sample
                // shows up only as an empty Code in the converter.
                default:
                    break;
            }
            return code;
        }
        
    }

    /// <summary>
    /// WPF binding converter that turns a Symbology value into a barcode drawing. It is meant for
    /// bindings that only run from source to target, because ConvertBack throws. Each conversion
    /// builds a new BarcodeBuilder, so no builder state carries over from one bound item to the
    /// next.
    /// </summary>
    class BarcodeConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// targetType, parameter and culture are ignored, so the result depends only on the bound
        /// value.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return DoConvertion(value);
        }

        /// <summary>
        /// Returns null for null or any non-Symbology input; otherwise it returns whatever
        /// GetBarcodeDrawing produces, so the binding target must accept that object type. Example
        /// for EAN13: Code becomes "1234567890005", QuietZone is first zeroed and then replaced by
        /// a left-only margin of 0.1, and the background is made transparent before drawing.
        /// </summary>
        private object DoConvertion(object value)
        {
            if (value != null && value is Symbology)
            {
                BarcodeBuilder bc = new BarcodeBuilder();
                // Symbology is assigned before Code so that the sample lookup below can read it
                // back from the builder. The later switch also tests bc.Symbology rather than the
                // raw value.
                bc.Symbology = (Symbology)value;
                bc.Code = SymbologyItem.GetSymbologyCodeSamples(bc.Symbology);

                // Every type starts with no quiet zone. The switch below replaces it only for the
                // EAN, UPC, JAN, ISBN, ISSN, EAN-Velocity and ISMN types, and only on the left
                // side, since Thickness takes left, top, right and bottom in that order.
                bc.QuietZone = new Thickness(0);

                // Per-type adjustments run after the defaults above, so they override them. Types
                // without a case keep the builder's own bar size, ratio and module settings.
                switch (bc.Symbology)
                {
                    case Symbology.Code16K:
                        // Code 16k's bars get a height of 0.1, well below the 0.625 and 1 given to
                        // the USPS bar types further down.
                        bc.BarHeight = 0.1;
                        break;
                    case Symbology.EAN8:
                    case Symbology.EAN13:
                    case Symbology.ISBN:
                    case Symbology.UPCA:
                    case Symbology.UPCE:
                    case Symbology.JAN8:
                    case Symbology.JAN13:
                    case Symbology.EAN99:
                    case Symbology.ISSN:
                        // Every label in this group gets the same left-only margin of 0.1;
                        // EAN-Velocity and ISMN get the identical value through a separate case
                        // further down.
                        bc.QuietZone = new Thickness(0.1,0,0,0);
                        break;
                    case Symbology.PDF417:
                    case Symbology.CompactPDF417:
                    case Symbology.MacroPDF417:
                        // A BarRatio of 5 is set for full, compact and macro PDF417 only. Micro
                        // PDF417 has no case and keeps the builder default.
                        bc.BarRatio = 5;
                        break;
                    case Symbology.USPSFim:
                        // 0.03125 is 1/32 and 0.625 is 5/8. The horizontal-bars case below uses
                        // 1/16 for width and 1 for height.
                        bc.BarWidth = 0.03125;
                        bc.BarHeight = 0.625;
                        break;
                    case Symbology.USPSHorizontalBars:
                        bc.BarWidth = 0.0625;
                        bc.BarHeight = 1;
                        break;
                    case Symbology.AztecCode:
                        // Aztec and the two QR types get the same module size, 0.04, each through
                        // its own builder property.
                        bc.AztecCodeModuleSize = 0.04;
                        break;
                    case Symbology.QRCode:
                    case Symbology.MicroQRCode:
                        bc.QRCodeModuleSize = 0.04;
                        break;
                    case Symbology.EANVelocity:
                    case Symbology.ISMN:
                        bc.QuietZone = new Thickness(0.1, 0, 0, 0);
                        break;
                    default:
                        break;
                }

                // Background is set last, after the switch, so no case can override it.
                // Transparent lets whatever lies behind the drawing show through.
                bc.Background = Brushes.Transparent;

                // GetBarcodeDrawing runs only after all properties are set, so it sees the sample
                // code and the per-type sizes together.
                return bc.GetBarcodeDrawing();
            }
            else
                return null;
        }

        /// <summary>
        /// Converting a drawing back to a Symbology is not supported. A two-way binding that pushes
        /// a value from the target to the source would reach this exception.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion

    }
}
