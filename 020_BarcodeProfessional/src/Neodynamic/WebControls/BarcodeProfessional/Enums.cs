/*
 * Declares only enumerations, with no behaviour. Except for two explicit values in Symbology,
 * every member takes the implicit number counting up from zero in declaration order. Inserting,
 * removing or reordering a member therefore changes the number of every member after it, and of
 * any setting stored or compared as that number.
 */
namespace Neodynamic.WebControls.BarcodeProfessional
{
    // Public enums that the control, its settings and its encoders use and that
    // Margin.cs does not hold. Member names are the ones the callers use; the
    // symbology list is the family's list (as in part 018) with this edition's newer members last.

    public enum Symbology
    {
        /// <summary>
        /// Codabar is 0 and the count runs up to GS1DataBarLimited at 78. RssLimited is set to 80,
        /// so no member has 79, and the count then reaches RssExpandedStackedCCB at 145. Ean14 is
        /// set to 147, leaving 146 unused. The GS1DataBar, GS1DataBar14 and Rss14 spellings of a
        /// symbology are separate members with separate numbers, not aliases of one value.
        /// </summary>
        Codabar, Code11, Code16k, Code39, Code93, Code128, DataMatrix, Ean8, Ean13, Industrial2of5, Interleaved2of5, Isbn, Msi, Pdf417, Planet, Postnet, UccEan128, UpcA, UpcE, UspsOneCode4CB, RoyalMail, AustraliaPost, RoyalTpgPostKix, Sscc18, Pzn, DeutschePostLeitcode, DeutschePostIdentcode, UspsTrayLabel, UspsSackLabel, EanVelocity, SingaporePost, Jan8, Jan13, SwissPostParcel, Opc, Ean99, Itf14, Scc14, Issn, Ismn, NumlyNumber, QRCode, UspsFim, UspsHorizontalBars, Telepen, Pharmacode, Semacode, Code32, UspsPicUccEan128, FedExGround96, AztecCode, CompactPdf417, MacroPdf417, MicroPdf417, VicsBol, VicsScacPro, ItalianPost25, Isbt128, HibcLic39, HibcLic128, HibcPas39, HibcPas128, UspsIntelligentMail, EanUpcAddOn2, EanUpcAddOn5, UspsPicCode128, GS1DataBarOmnidirectional, GS1DataBar14, Rss14, GS1DataBarTruncated, GS1DataBar14Truncated, Rss14Truncated, GS1DataBarStacked, GS1DataBar14Stacked, Rss14Stacked, GS1DataBarStackedOmnidirectional, GS1DataBar14StackedOmnidirectional, Rss14StackedOmnidirectional, GS1DataBarLimited, RssLimited = 80, GS1DataBarExpanded, RssExpanded, GS1DataBarExpandedStacked, RssExpandedStacked, GS1128, MaxiCode, MicroQRCode, Matrix2of5, DanishPostal39, FrenchPostal39AR, IATA2of5, AustraliaPostDomesticEParcelBarcode, UspsIntelligentMailContainerBarcode, KodakPatchCode, GS1DataMatrix, Ean13CCA, Ean13CCB, Ean8CCA, Ean8CCB, UpcACCA, UpcACCB, UpcECCA, UpcECCB, UccEan128CCA, UccEan128CCB, UccEan128CCC, GS1128CCA, GS1128CCB, GS1128CCC, GS1DataBarOmnidirectionalCCA, GS1DataBar14CCA, Rss14CCA, GS1DataBarOmnidirectionalCCB, GS1DataBar14CCB, Rss14CCB, GS1DataBarTruncatedCCA, GS1DataBar14TruncatedCCA, Rss14TruncatedCCA, GS1DataBarTruncatedCCB, GS1DataBar14TruncatedCCB, Rss14TruncatedCCB, GS1DataBarLimitedCCA, RssLimitedCCA, GS1DataBarLimitedCCB, RssLimitedCCB, GS1DataBarStackedCCA, GS1DataBar14StackedCCA, Rss14StackedCCA, GS1DataBarStackedCCB, GS1DataBar14StackedCCB, Rss14StackedCCB, GS1DataBarStackedOmnidirectionalCCA, GS1DataBar14StackedOmnidirectionalCCA, Rss14StackedOmnidirectionalCCA, GS1DataBarStackedOmnidirectionalCCB, GS1DataBar14StackedOmnidirectionalCCB, Rss14StackedOmnidirectionalCCB, GS1DataBarExpandedCCA, RssExpandedCCA, GS1DataBarExpandedCCB, RssExpandedCCB, GS1DataBarExpandedStackedCCA, RssExpandedStackedCCA, GS1DataBarExpandedStackedCCB, RssExpandedStackedCCB, Ean14 = 147, Dun14Itf, Dun14Ean, GS1QRCode, Ppn, IFAsecurPharm, DhlAwb, HibcLicDataMatrix, HibcLicQRCode, HibcLicAztecCode, HibcPasDataMatrix, HibcPasQRCode, HibcPasAztecCode, Isbt128DataMatrix, DeutschePostResponsePlusPostMatrix, DeutschePostBzl, UspsIntelligentMailPackageBarcode, HanXinCode, JapanPost, KoreaPost, DataLogic2of5, MailmarkCMDM, Mailmark4StateC, Mailmark4StateL, DotCode, GS1AztecCode, SwissQRCode, Pharmacode2D, ChannelCode, JABCode, Plessey, Code49, CodablockF, Tlc39,
        DAFT, DINSpecDataMatrix, DINSpecQRCode, DPDCode, EPCQRCode, GS1RectMicroQRCode, HibcLicCodablockF, HibcPasCodablockF,
        /// <summary>
        /// These members carry on from the numbers before them. A member added after VINQRCode
        /// leaves every existing value unchanged, while one inserted earlier shifts all later
        /// values.
        /// </summary>
        MICRE13B, PharmacodeTwoTrack, RectMicroQRCode, TriOptic, Ultracode, VINCode39, VINDataMatrix, VINQRCode
    }

    /// <summary>
    /// Auto is 0 and V01 to V40 take the values 1 to 40, so a version's numeric value equals its QR
    /// Code version number.
    /// </summary>
    public enum QRCodeVersion
    {
        Auto, V01, V02, V03, V04, V05, V06, V07, V08, V09, V10, V11, V12, V13, V14, V15, V16, V17, V18, V19, V20,
        V21, V22, V23, V24, V25, V26, V27, V28, V29, V30, V31, V32, V33, V34, V35, V36, V37, V38, V39, V40
    }

    /// <summary>
    /// Level0 to Level8 hold the values 0 to 8, so the numeric value is the error correction level
    /// itself.
    /// </summary>
    public enum Pdf417ErrorCorrection
    {
        Level0, Level1, Level2, Level3, Level4, Level5, Level6, Level7, Level8
    }

    /// <summary>Auto is 0, versions 1 to 84 are stored as their own numbers.</summary>
    public enum HanXinCodeVersion
    {
        Auto, V1, V2, V3, V4, V5, V6, V7, V8, V9, V10, V11, V12, V13, V14, V15, V16, V17, V18, V19, V20, V21, V22, V23, V24, V25, V26, V27, V28, V29, V30, V31, V32, V33, V34, V35, V36, V37, V38, V39, V40, V41, V42, V43, V44, V45, V46, V47, V48, V49, V50, V51, V52, V53, V54, V55, V56, V57, V58, V59, V60, V61, V62, V63, V64, V65, V66, V67, V68, V69, V70, V71, V72, V73, V74, V75, V76, V77, V78, V79, V80, V81, V82, V83, V84
    }

    /// <summary>Auto is 0; the 32 rMQR sizes follow in the standard's order (index = version).</summary>
    public enum RectMicroQRCodeVersion
    {
        Auto, R7x43, R7x59, R7x77, R7x99, R7x139, R9x43, R9x59, R9x77, R9x99, R9x139, R11x27, R11x43, R11x59, R11x77,
        R11x99, R11x139, R13x27, R13x43, R13x59, R13x77, R13x99, R13x139, R15x43, R15x59, R15x77, R15x99, R15x139,
        R17x43, R17x59, R17x77, R17x99, R17x139
    }

    /// <summary>Level n is stored as n - 1 (settings pass the value plus one to the encoder).</summary>
    public enum UltracodeErrorCorrection
    {
        Level1, Level2, Level3, Level4, Level5
    }

    /// <summary>
    /// System0 is 0 and System1 is 1, so the numeric value equals the digit in the member name.
    /// </summary>
    public enum UpcE
    {
        System0, System1
    }

    public enum TelepenEncoding
    {
        Ascii, Numeric, Alphanumeric
    }

    public enum ItfHmark
    {
        None, Portrait, Landscape
    }

    /// <summary>Where the control keeps a barcode's settings between the page and its image request.</summary>
    public enum TemporaryStorage
    {
        /// <summary>
        /// None is 0, Session, Application and Cache are 1 to 3, and Default is last at 4.
        /// </summary>
        None, Session, Application, Cache, Default
    }

    public enum TiffCompression
    {
        None, CCITT3, CCITT4, LZW, RLE
    }
}
