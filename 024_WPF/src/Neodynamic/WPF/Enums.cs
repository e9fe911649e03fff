/*
 * Public option enums for the barcode control, plus Symbology, which names the symbologies with
 * explicit gaps and aliases. Most of these enums take implicit values counting up from 0, so the
 * first member is the type's default. Inserting a member in the middle renumbers every implicit
 * member after it. MaxiCodeModes is the exception: it has no member with value 0.
 */
namespace Neodynamic.WPF
{
    /// <summary>
    /// Above positions take 0 to 3 and Below positions take 4 to 7, each in the order Center, Left,
    /// Right, Justify. A Below member is therefore its Above counterpart plus 4: BelowRight is 6,
    /// which is AboveRight (2) plus 4.
    /// </summary>
    public enum Alignment
    {
        AboveCenter = 0,
        AboveLeft = 1,
        AboveRight = 2,
        AboveJustify = 3,
        BelowCenter = 4,
        BelowLeft = 5,
        BelowRight = 6,
        BelowJustify = 7,
    }

    /// <summary>
    /// Auto is 0 and the sizes run from 1 to 36. For 19X19, 23X23 and 27X27 the Compact variant
    /// sits right after the full format, while C15X15Compact has no full counterpart listed.
    /// </summary>
    public enum AztecCodeFormat
    {
        Auto = 0,
        C15X15Compact = 1,
        C19X19 = 2,
        C19X19Compact = 3,
        C23X23 = 4,
        C23X23Compact = 5,
        C27X27 = 6,
        C27X27Compact = 7,
        C31X31 = 8,
        C37X37 = 9,
        C41X41 = 10,
        C45X45 = 11,
        C49X49 = 12,
        C53X53 = 13,
        C57X57 = 14,
        C61X61 = 15,
        C67X67 = 16,
        C71X71 = 17,
        C75X75 = 18,
        C79X79 = 19,
        C83X83 = 20,
        C87X87 = 21,
        C91X91 = 22,
        C95X95 = 23,
        C101X101 = 24,
        C105X105 = 25,
        C109X109 = 26,
        C113X113 = 27,
        C117X117 = 28,
        C121X121 = 29,
        C125X125 = 30,
        C131X131 = 31,
        C135X135 = 32,
        C139X139 = 33,
        C143X143 = 34,
        C147X147 = 35,
        C151X151 = 36,
    }

    /// <summary>
    /// Left is 0 and the default. The names overlap with Alignment but the numbers differ: Center
    /// is 1 here, while AboveCenter is 0 there.
    /// </summary>
    public enum BarcodeAlignment
    {
        Left = 0,
        Center = 1,
        Right = 2,
    }

    /// <summary>
    /// Inch is 0, so a field of this type that is never assigned holds Inch.
    /// </summary>
    public enum BarcodeUnit
    {
        Inch = 0,
        Millimeter = 1,
        Centimeter = 2,
        Mils = 3,
    }

    /// <summary>
    /// None is 0 and therefore the default value of the type.
    /// </summary>
    public enum BearerBarStyle
    {
        None = 0,
        Frame = 1,
        HorizontalRules = 2,
    }

    /// <summary>
    /// The values follow letter order, so each value is the letter's distance from 'A'; for
    /// example, C is 2.
    /// </summary>
    public enum CodabarStartStopChar
    {
        A = 0,
        B = 1,
        C = 2,
        D = 3,
    }

    /// <summary>
    /// This type shares its name with the Symbology member Code128. Inside this namespace a bare
    /// Code128 means this type, so the symbology must be written Symbology.Code128.
    /// </summary>
    public enum Code128
    {
        Auto = 0,
        A = 1,
        B = 2,
        C = 3,
    }

    /// <summary>
    /// Each mode's value equals its number, 0 to 2. Like Code128, the name also exists as a
    /// Symbology member, which also has the alias Code16K.
    /// </summary>
    public enum Code16k
    {
        Mode0 = 0,
        Mode1 = 1,
        Mode2 = 2,
    }

    /// <summary>
    /// A to D map to 0 to 3 in letter order, the same layout as CodabarStartStopChar, but the two
    /// types only convert with a cast.
    /// </summary>
    public enum FIM
    {
        A = 0,
        B = 1,
        C = 2,
        D = 3,
    }

    /// <summary>
    /// Unlike BarcodeUnit, value 2 here is Pixel and 3 is Point, so casting between the two unit
    /// enums changes the meaning. For example, BarcodeUnit.Centimeter (2) cast to FontUnit becomes
    /// Pixel.
    /// </summary>
    public enum FontUnit
    {
        Inch = 0,
        Millimeter = 1,
        Pixel = 2,
        Point = 3,
    }

    /// <summary>
    /// Bmp is 0 and the default. The members are in name order, Bmp through Wmp, with values 0 to
    /// 5.
    /// </summary>
    public enum ImageFormat
    {
        Bmp = 0,
        Gif = 1,
        Jpeg = 2,
        Png = 3,
        Tiff = 4,
        Wmp = 5,
    }

    /// <summary>
    /// Values equal the mode numbers 2 to 6 and no member has 0. An uninitialized field therefore
    /// holds 0, which names no mode, and Enum.IsDefined returns false for it.
    /// </summary>
    public enum MaxiCodeModes
    {
        Mode2 = 2,
        Mode3 = 3,
        Mode4 = 4,
        Mode5 = 5,
        Mode6 = 6,
    }

    /// <summary>
    /// Auto is 0. Sizes are grouped by the number before the X (1 to 4) and ordered by the number
    /// after it within each group, giving 1 to 34: V2X8 is 7 and V4X44 is 34.
    /// </summary>
    public enum MicroPdf417Version
    {
        Auto = 0,
        V1X11 = 1,
        V1X14 = 2,
        V1X17 = 3,
        V1X20 = 4,
        V1X24 = 5,
        V1X28 = 6,
        V2X8 = 7,
        V2X11 = 8,
        V2X14 = 9,
        V2X17 = 10,
        V2X20 = 11,
        V2X23 = 12,
        V2X26 = 13,
        V3X6 = 14,
        V3X8 = 15,
        V3X10 = 16,
        V3X12 = 17,
        V3X15 = 18,
        V3X20 = 19,
        V3X26 = 20,
        V3X32 = 21,
        V3X38 = 22,
        V3X44 = 23,
        V4X4 = 24,
        V4X6 = 25,
        V4X8 = 26,
        V4X10 = 27,
        V4X12 = 28,
        V4X15 = 29,
        V4X20 = 30,
        V4X26 = 31,
        V4X32 = 32,
        V4X38 = 33,
        V4X44 = 34,
    }

    /// <summary>
    /// M1 to M4 have values equal to their number, and Auto is 0.
    /// </summary>
    public enum MicroQRCodeVersion
    {
        Auto = 0,
        M1 = 1,
        M2 = 2,
        M3 = 3,
        M4 = 4,
    }

    /// <summary>
    /// OneMod10 is 0 and so the default. The values 0 to 2 are not bit flags and cannot be
    /// combined.
    /// </summary>
    public enum MsiChecksum
    {
        OneMod10 = 0,
        TwoMod10 = 1,
        Mod11AndMod10 = 2,
    }

    /// <summary>
    /// Auto is 0 and the default, and Binary, Text and Numeric follow as 1 to 3.
    /// </summary>
    public enum Pdf417CompactionType
    {
        Auto = 0,
        Binary = 1,
        Text = 2,
        Numeric = 3,
    }

    /// <summary>
    /// Each LevelN has the value N, from 0 to 8, so casting a level to int gives its level number
    /// directly.
    /// </summary>
    public enum Pdf417ErrorCorrection
    {
        Level0 = 0,
        Level1 = 1,
        Level2 = 2,
        Level3 = 3,
        Level4 = 4,
        Level5 = 5,
        Level6 = 6,
        Level7 = 7,
        Level8 = 8,
    }

    /// <summary>
    /// Auto is 0, and the fixed encodings follow as 1 to 4 in the order Numeric, AlphaNumeric,
    /// Kanji, Byte.
    /// </summary>
    public enum QRCodeEncoding
    {
        Auto = 0,
        Numeric = 1,
        AlphaNumeric = 2,
        Kanji = 3,
        Byte = 4,
    }

    /// <summary>
    /// L, M, Q and H take 0 to 3 in that order, so L is the default.
    /// </summary>
    public enum QRCodeErrorCorrectionLevel
    {
        L = 0,
        M = 1,
        Q = 2,
        H = 3,
    }

    /// <summary>
    /// Each VNN has value NN and Auto is 0, so versions 1 to 40 convert with a plain cast:
    /// (QRCodeVersion)7 is V07.
    /// </summary>
    public enum QRCodeVersion
    {
        Auto = 0,
        V01 = 1,
        V02 = 2,
        V03 = 3,
        V04 = 4,
        V05 = 5,
        V06 = 6,
        V07 = 7,
        V08 = 8,
        V09 = 9,
        V10 = 10,
        V11 = 11,
        V12 = 12,
        V13 = 13,
        V14 = 14,
        V15 = 15,
        V16 = 16,
        V17 = 17,
        V18 = 18,
        V19 = 19,
        V20 = 20,
        V21 = 21,
        V22 = 22,
        V23 = 23,
        V24 = 24,
        V25 = 25,
        V26 = 26,
        V27 = 27,
        V28 = 28,
        V29 = 29,
        V30 = 30,
        V31 = 31,
        V32 = 32,
        V33 = 33,
        V34 = 34,
        V35 = 35,
        V36 = 36,
        V37 = 37,
        V38 = 38,
        V39 = 39,
        V40 = 40,
    }

    // The enums below are used by this part and not declared in it: copied from part 020
    // (Neodynamic.WebControls.BarcodeProfessional) and the printing library (007), or written
    // from their callers. Where callers spell one member in two ways, the second spelling is an
    // alias of the same value.

    /// <summary>
    /// The engine's names first (in the family's order), then the names the designer and the
    /// control use, as aliases of the same values.
    /// </summary>
    public enum Symbology
    {
        /// <summary>
        /// Values count up from Codabar at 0. GS1DataBarLimited is 78 and RssLimited is set to 80,
        /// so no member has 79; RssLimited is not an alias of GS1DataBarLimited. Counting resumes
        /// up to RssExpandedStackedCCB at 145, then Ean14 is set to 147, so 146 is not used. The
        /// GS1DataBar14 and Rss14 spellings in this list are separate values, not aliases:
        /// GS1DataBarOmnidirectional is 66, GS1DataBar14 is 67 and Rss14 is 68.
        /// </summary>
        Codabar, Code11, Code16k, Code39, Code93, Code128, DataMatrix, Ean8, Ean13, Industrial2of5, Interleaved2of5, Isbn, Msi, Pdf417, Planet, Postnet, UccEan128, UpcA, UpcE, UspsOneCode4CB, RoyalMail, AustraliaPost, RoyalTpgPostKix, Sscc18, Pzn, DeutschePostLeitcode, DeutschePostIdentcode, UspsTrayLabel, UspsSackLabel, EanVelocity, SingaporePost, Jan8, Jan13, SwissPostParcel, Opc, Ean99, Itf14, Scc14, Issn, Ismn, NumlyNumber, QRCode, UspsFim, UspsHorizontalBars, Telepen, Pharmacode, Semacode, Code32, UspsPicUccEan128, FedExGround96, AztecCode, CompactPdf417, MacroPdf417, MicroPdf417, VicsBol, VicsScacPro, ItalianPost25, Isbt128, HibcLic39, HibcLic128, HibcPas39, HibcPas128, UspsIntelligentMail, EanUpcAddOn2, EanUpcAddOn5, UspsPicCode128, GS1DataBarOmnidirectional, GS1DataBar14, Rss14, GS1DataBarTruncated, GS1DataBar14Truncated, Rss14Truncated, GS1DataBarStacked, GS1DataBar14Stacked, Rss14Stacked, GS1DataBarStackedOmnidirectional, GS1DataBar14StackedOmnidirectional, Rss14StackedOmnidirectional, GS1DataBarLimited, RssLimited = 80, GS1DataBarExpanded, RssExpanded, GS1DataBarExpandedStacked, RssExpandedStacked, GS1128, MaxiCode, MicroQRCode, Matrix2of5, DanishPostal39, FrenchPostal39AR, IATA2of5, AustraliaPostDomesticEParcelBarcode, UspsIntelligentMailContainerBarcode, KodakPatchCode, GS1DataMatrix, Ean13CCA, Ean13CCB, Ean8CCA, Ean8CCB, UpcACCA, UpcACCB, UpcECCA, UpcECCB, UccEan128CCA, UccEan128CCB, UccEan128CCC, GS1128CCA, GS1128CCB, GS1128CCC, GS1DataBarOmnidirectionalCCA, GS1DataBar14CCA, Rss14CCA, GS1DataBarOmnidirectionalCCB, GS1DataBar14CCB, Rss14CCB, GS1DataBarTruncatedCCA, GS1DataBar14TruncatedCCA, Rss14TruncatedCCA, GS1DataBarTruncatedCCB, GS1DataBar14TruncatedCCB, Rss14TruncatedCCB, GS1DataBarLimitedCCA, RssLimitedCCA, GS1DataBarLimitedCCB, RssLimitedCCB, GS1DataBarStackedCCA, GS1DataBar14StackedCCA, Rss14StackedCCA, GS1DataBarStackedCCB, GS1DataBar14StackedCCB, Rss14StackedCCB, GS1DataBarStackedOmnidirectionalCCA, GS1DataBar14StackedOmnidirectionalCCA, Rss14StackedOmnidirectionalCCA, GS1DataBarStackedOmnidirectionalCCB, GS1DataBar14StackedOmnidirectionalCCB, Rss14StackedOmnidirectionalCCB, GS1DataBarExpandedCCA, RssExpandedCCA, GS1DataBarExpandedCCB, RssExpandedCCB, GS1DataBarExpandedStackedCCA, RssExpandedStackedCCA, GS1DataBarExpandedStackedCCB, RssExpandedStackedCCB, Ean14 = 147, Dun14Itf, Dun14Ean, GS1QRCode, Ppn, IFAsecurPharm, DhlAwb, HibcLicDataMatrix, HibcLicQRCode, HibcLicAztecCode, HibcPasDataMatrix, HibcPasQRCode, HibcPasAztecCode, Isbt128DataMatrix, DeutschePostResponsePlusPostMatrix, DeutschePostBzl, UspsIntelligentMailPackageBarcode, HanXinCode, JapanPost, KoreaPost, DataLogic2of5, MailmarkCMDM, Mailmark4StateC, Mailmark4StateL, DotCode, GS1AztecCode, SwissQRCode, Pharmacode2D, ChannelCode, JABCode, Plessey, Code49, CodablockF, Tlc39,
        /// <summary>
        /// This list continues from Tlc39 at 180 and is in name order, so DAFT is 181 and VINQRCode
        /// is 196. Adding members at the end of this list keeps earlier values intact, whereas
        /// inserting one into the earlier list would shift every implicit value after it.
        /// </summary>
        DAFT, DINSpecDataMatrix, DINSpecQRCode, DPDCode, EPCQRCode, GS1RectMicroQRCode, HibcLicCodablockF, HibcPasCodablockF, MICRE13B, PharmacodeTwoTrack, RectMicroQRCode, TriOptic, Ultracode, VINCode39, VINDataMatrix, VINQRCode,
        /// <summary>
        /// Every alias names an earlier member, so none adds a value. When a value has more than
        /// one name, which name Enum.ToString or Enum.GetName returns is not defined. A member
        /// added after these aliases without an initializer would take VicsScacPro plus one, which
        /// is 56 and already belongs to ItalianPost25.
        /// </summary>
        AustraliaPost4CB = AustraliaPost, AustraliaPostDemesticEParcel = AustraliaPostDomesticEParcelBarcode, Code16K = Code16k, CompactPDF417 = CompactPdf417, DanishPostal = DanishPostal39, EAN128_CCA = UccEan128CCA, EAN128_CCB = UccEan128CCB, EAN13 = Ean13, EAN13_CC_A = Ean13CCA, EAN13_CC_B = Ean13CCB, EAN8 = Ean8, EAN8_CC_A = Ean8CCA, EAN8_CC_B = Ean8CCB, EAN99 = Ean99, EANUPCAddOn2digit = EanUpcAddOn2, EANUPCAddOn5digit = EanUpcAddOn5, EANVelocity = EanVelocity, FedExGround = FedExGround96, FrenchPostal = FrenchPostal39AR, GS1128_CCA = GS1128CCA, GS1128_CCB = GS1128CCB, GS1DataBar14StackedOmnidirectional_CC_A = GS1DataBar14StackedOmnidirectionalCCA, GS1DataBar14StackedOmnidirectional_CC_B = GS1DataBar14StackedOmnidirectionalCCB, GS1DataBar14Stacked_CC_A = GS1DataBar14StackedCCA, GS1DataBar14Stacked_CC_B = GS1DataBar14StackedCCB, GS1DataBar14Truncated_CC_A = GS1DataBar14TruncatedCCA, GS1DataBar14Truncated_CC_B = GS1DataBar14TruncatedCCB, GS1DataBar14_CC_A = GS1DataBar14CCA, GS1DataBar14_CC_B = GS1DataBar14CCB, GS1DataBarExpandedStacked_CC_A = GS1DataBarExpandedStackedCCA, GS1DataBarExpandedStacked_CC_B = GS1DataBarExpandedStackedCCB, GS1DataBarExpanded_CC_A = GS1DataBarExpandedCCA, GS1DataBarExpanded_CC_B = GS1DataBarExpandedCCB, GS1DataBarLimited_CC_A = GS1DataBarLimitedCCA, GS1DataBarLimited_CC_B = GS1DataBarLimitedCCB, GS1DataBarOmnidirectional_CC_A = GS1DataBarOmnidirectionalCCA, GS1DataBarOmnidirectional_CC_B = GS1DataBarOmnidirectionalCCB, GS1DataBarStackedOmnidirectional_CC_A = GS1DataBarStackedOmnidirectionalCCA, GS1DataBarStackedOmnidirectional_CC_B = GS1DataBarStackedOmnidirectionalCCB, GS1DataBarStacked_CC_A = GS1DataBarStackedCCA, GS1DataBarStacked_CC_B = GS1DataBarStackedCCB, GS1DataBarTruncated_CC_A = GS1DataBarTruncatedCCA, GS1DataBarTruncated_CC_B = GS1DataBarTruncatedCCB, GS1_128 = GS1128, GS1_128_CC_A = GS1128CCA, GS1_128_CC_B = GS1128CCB, GS1_128_CC_C = GS1128CCC, HIBCLIC128 = HibcLic128, HIBCLIC39 = HibcLic39, HIBCPAS128 = HibcPas128, HIBCPAS39 = HibcPas39, IATA2Of5 = IATA2of5, ISBN = Isbn, ISBT128 = Isbt128, ISMN = Ismn, ISSN = Issn, ITF14 = Itf14, Industrial2Of5 = Industrial2of5, Interleaved2Of5 = Interleaved2of5, JAN13 = Jan13, JAN8 = Jan8, KIX = RoyalTpgPostKix, MICR = MICRE13B, MSI = Msi, MacroPDF417 = MacroPdf417, Matrix2Of5 = Matrix2of5, MicroPDF417 = MicroPdf417, OPC = Opc, PDF417 = Pdf417, PZN = Pzn, RM4SCC = RoyalMail, RSS14 = Rss14, RSS14Stacked = Rss14Stacked, RSS14StackedOmnidirectional = Rss14StackedOmnidirectional, RSS14StackedOmnidirectional_CC_A = Rss14StackedOmnidirectionalCCA, RSS14StackedOmnidirectional_CC_B = Rss14StackedOmnidirectionalCCB, RSS14Stacked_CC_A = Rss14StackedCCA, RSS14Stacked_CC_B = Rss14StackedCCB, RSS14Truncated = Rss14Truncated, RSS14_CC_A = Rss14CCA, RSS14_CC_B = Rss14CCB, RSS14_Truncated_CC_A = Rss14TruncatedCCA, RSS14_Truncated_CC_B = Rss14TruncatedCCB, RSSExpanded = RssExpanded, RSSExpandedStacked = RssExpandedStacked, RSSExpandedStacked_CC_A = RssExpandedStackedCCA, RSSExpandedStacked_CC_B = RssExpandedStackedCCB, RSSExpanded_CC_A = RssExpandedCCA, RSSExpanded_CC_B = RssExpandedCCB, RSSLimited = RssLimited, RSSLimited_CC_A = RssLimitedCCA, RSSLimited_CC_B = RssLimitedCCB, SCC14 = Scc14, SSCC18 = Sscc18, Singapore4CB = SingaporePost, SwissPostparcel = SwissPostParcel, UCCEAN128 = UccEan128, UCCEAN128_CC_A = UccEan128CCA, UCCEAN128_CC_B = UccEan128CCB, UCCEAN128_CC_C = UccEan128CCC, UPCA = UpcA, UPCA_CCA = UpcACCA, UPCA_CCB = UpcACCB, UPCA_CC_A = UpcACCA, UPCA_CC_B = UpcACCB, UPCE = UpcE, UPCE_CC_A = UpcECCA, UPCE_CC_B = UpcECCB, USPSFim = UspsFim, USPSHorizontalBars = UspsHorizontalBars, USPSIntelligentMail = UspsIntelligentMail, USPSIntelligentMailContainer = UspsIntelligentMailContainerBarcode, USPSOneCode4CB = UspsOneCode4CB, USPSPICCode128 = UspsPicCode128, USPSPackageIdentificationCode23 = UspsPicUccEan128, USPSSackLabel = UspsSackLabel, USPSTrayLabel = UspsTrayLabel, VICSBOL = VicsBol, VICSBOLSCACPro = VicsScacPro
    }

    /// <summary>
    /// Box is an alias of Rect at 0, and Rect, RoundRect and Circle are 0 to 2.
    /// </summary>
    public enum ArtFinderShape
    {
        Rect, RoundRect, Circle, Box = Rect
    }

    /// <summary>
    /// Box again aliases Rect at 0, and the other shapes count from RoundRect at 1 to Diamond at 6.
    /// </summary>
    public enum ArtModuleShape
    {
        Rect, RoundRect, Dot, Circle, ZebraHorizontal, ZebraVertical, Diamond, Box = Rect
    }

    /// <summary>
    /// Auto is 0, and the six fixed encodings follow as 1 to 6, from Ascii to EDIFACT.
    /// </summary>
    public enum DataMatrixEncoding
    {
        Auto, Ascii, C40, Text, Base256, AnsiX12, EDIFACT
    }

    /// <summary>
    /// Auto is 0 and AutoDMRE is 1. The square and rectangular sizes after them are interleaved
    /// (C8X18 sits between C12X12 and C14X14), so a set of square sizes cannot be picked out by
    /// value bounds. C144X144 is 31, the DMRE sizes take 32 to 43, and Ecc0 and Ecc80 are 44 and
    /// 45.
    /// </summary>
    public enum DataMatrixFormat
    {
        Auto, AutoDMRE, C10X10, C12X12, C8X18, C14X14, C8X32, C16X16, C12X26, C18X18, C20X20, C12X36,
        C22X22, C16X36, C24X24, C26X26, C16X48, C32X32, C36X36, C40X40, C44X44, C48X48, C52X52,
        C64X64, C72X72, C80X80, C88X88, C96X96, C104X104, C120X120, C132X132, C144X144, DMRE8X48,
        DMRE8X64, DMRE12X64, DMRE24X32, DMRE26X32, DMRE24X36, DMRE16X64, DMRE26X40,
        DMRE24X48, DMRE26X48, DMRE24X64, DMRE26X64, Ecc0, Ecc80
    }

    /// <summary>
    /// Circle is 0, so it is the default shape value.
    /// </summary>
    public enum DotCodeModuleShape
    {
        Circle, Square
    }

    /// <summary>
    /// BlankImage is 0 and therefore the default, while ThrowException is 2.
    /// </summary>
    public enum ErrorBehavior
    {
        BlankImage, ErrorDescriptionImage, ThrowException
    }

    /// <summary>
    /// Auto is 0, followed by seven fixed modes numbered 1 to 7, ending with GB18030Bytes2 and
    /// GB18030Bytes4.
    /// </summary>
    public enum HanXinCodeEncoding
    {
        Auto, Numeric, Text, BinaryByte, ChineseReg1, ChineseReg2, GB18030Bytes2, GB18030Bytes4
    }

    /// <summary>
    /// Values start at 0, so each level's value is one less than its number: L1 is 0 and L4 is 3.
    /// </summary>
    public enum HanXinCodeErrorCorrectionLevel
    {
        L1, L2, L3, L4
    }

    /// <summary>
    /// Auto is 0 and each VN has value N, up to V84 at 84, so casting to int gives the version
    /// number.
    /// </summary>
    public enum HanXinCodeVersion { Auto, V1, V2, V3, V4, V5, V6, V7, V8, V9, V10, V11, V12, V13, V14, V15, V16, V17, V18, V19, V20, V21, V22, V23, V24, V25, V26, V27, V28, V29, V30, V31, V32, V33, V34, V35, V36, V37, V38, V39, V40, V41, V42, V43, V44, V45, V46, V47, V48, V49, V50, V51, V52, V53, V54, V55, V56, V57, V58, V59, V60, V61, V62, V63, V64, V65, V66, V67, V68, V69, V70, V71, V72, V73, V74, V75, V76, V77, V78, V79, V80, V81, V82, V83, V84 }

    /// <summary>
    /// DS001 is 0, so each value is one less than the number in the name; DS034 is 33.
    /// </summary>
    public enum Isbt128DataStructure
    {
        DS001, DS002, DS003, DS004, DS005, DS006, DS007, DS008, DS009, DS010,
        DS011, DS012, DS013, DS014, DS015, DS016, DS017, DS018, DS019, DS020,
        DS021, DS022, DS023, DS024, DS025, DS026, DS027, DS028, DS029, DS030,
        DS031, DS032, DS033, DS034
    }

    /// <summary>
    /// None is 0, Portrait is 1 and Landscape is 2.
    /// </summary>
    public enum ItfHmark { None, Portrait, Landscape }

    /// <summary>
    /// None is 0 and the default, Standard is 1, and the two ExtraColors variants are 2 and 3.
    /// </summary>
    public enum Pharmacode2DColorFields
    {
        None, Standard, ExtraColorsVariantA, ExtraColorsVariantB
    }

    /// <summary>
    /// None is 0 and the four sides follow as 1 to 4.
    /// </summary>
    public enum Pharmacode2DTriggerMark
    {
        None, Left, Right, Top, Bottom
    }

    /// <summary>
    /// Auto takes 0, so MaskN has value N plus 1: Mask0 is 1 and Mask7 is 8. Converting a mask
    /// number to this type needs that offset.
    /// </summary>
    public enum QRCodeMask
    {
        Auto, Mask0, Mask1, Mask2, Mask3, Mask4, Mask5, Mask6, Mask7
    }

    /// <summary>
    /// Auto is 0. Sizes are ordered by rows (7 to 17) and then by columns, so R7x43 is 1 and
    /// R17x139 is 32; rows 7 and 9 have no 27-column size.
    /// </summary>
    public enum RectMicroQRCodeVersion { Auto, R7x43, R7x59, R7x77, R7x99, R7x139, R9x43, R9x59, R9x77, R9x99, R9x139, R11x27, R11x43, R11x59, R11x77, R11x99, R11x139, R13x27, R13x43, R13x59, R13x77, R13x99, R13x139, R15x43, R15x59, R15x77, R15x99, R15x139, R17x43, R17x59, R17x77, R17x99, R17x139 }

    /// <summary>
    /// The values run 0 to 3, so multiplying by 90 gives the angle in degrees: Degree180 is 2, and
    /// 2 × 90 = 180.
    /// </summary>
    public enum Rotate
    {
        None, Degree90, Degree180, Degree270
    }

    /// <summary>
    /// Ascii is 0 and the default, Numeric is 1 and AlphaNumeric is 2.
    /// </summary>
    public enum TelepenEncoding { Ascii, Numeric, AlphaNumeric }

    /// <summary>
    /// Level1 is 0: the engine adds one to get the level number.
    /// </summary>
    public enum UltracodeErrorCorrection { Level1, Level2, Level3, Level4, Level5 }

    /// <summary>
    /// System0 is 0 and System1 is 1, matching the digit in each name. The name UpcE also exists as
    /// a Symbology member, so that one must be written Symbology.UpcE here.
    /// </summary>
    public enum UpcE { System0, System1 }
}
