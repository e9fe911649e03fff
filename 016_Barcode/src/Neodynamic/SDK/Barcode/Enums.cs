// The public enums of the barcode library. Their members and order follow the sibling product's
// enums (part 020, BarcodeProfessional.10.cs, and part 024 for QRCodeVersion and
// Pdf417ErrorCorrection); the enums found in no part take the members that parts 016 and 017 use.
// Where 016 or 017 name a member differently, the other name is an alias of the same value.
namespace Neodynamic.SDK.Barcode
{
    public enum AztecCodeFormat
    {
        Auto, C15X15Compact, C19X19, C19X19Compact, C23X23, C23X23Compact, C27X27, C27X27Compact,
        C31X31, C37X37, C41X41, C45X45, C49X49, C53X53, C57X57, C61X61,
        C67X67, C71X71, C75X75, C79X79, C83X83, C87X87, C91X91, C95X95, C101X101, C105X105,
        C109X109, C113X113, C117X117, C121X121, C125X125, C131X131, C135X135, C139X139,
        C143X143, C147X147, C151X151
    }

    /// <summary>
    /// The builder UI (part 017) names millimetres Mm and adds Point for sizes read off the
    /// rendered image.
    /// </summary>
    public enum BarcodeUnit
    {
        Inch, Millimeter, Centimeter, Mils, Point, Mm = Millimeter
    }

    public enum BearerBarStyle
    {
        None, Frame, HorizontalRules
    }

    public enum CodabarStartStopChar
    {
        A, B, C, D
    }

    public enum Code128
    {
        Auto, A, B, C
    }

    public enum Code16k
    {
        Mode0, Mode1, Mode2
    }

    public enum DataMatrixEncoding
    {
        Auto, Ascii, C40, Text, Base256, AnsiX12, EDIFACT
    }

    public enum DataMatrixFormat
    {
        Auto, AutoDMRE, C10X10, C12X12, C8X18, C14X14, C8X32, C16X16, C12X26, C18X18, C20X20, C12X36,
        C22X22, C16X36, C24X24, C26X26, C16X48, C32X32, C36X36, C40X40, C44X44, C48X48, C52X52,
        C64X64, C72X72, C80X80, C88X88, C96X96, C104X104, C120X120, C132X132, C144X144, DMRE8X48,
        DMRE8X64, DMRE12X64, DMRE24X32, DMRE26X32, DMRE24X36, DMRE16X64, DMRE26X40,
        DMRE24X48, DMRE26X48, DMRE24X64, DMRE26X64
    }

    public enum DotCodeModuleShape
    {
        Circle, Square
    }

    public enum FIM
    {
        A, B, C, D
    }

    public enum HanXinCodeEncoding
    {
        Auto, Numeric, Text, BinaryByte, ChineseReg1, ChineseReg2, GB18030Bytes2, GB18030Bytes4
    }

    public enum HanXinCodeErrorCorrectionLevel
    {
        L1, L2, L3, L4
    }

    /// <summary>
    /// Auto, then the 84 Han Xin versions.
    /// </summary>
    public enum HanXinCodeVersion
    {
        Auto, V1, V2, V3, V4, V5, V6, V7, V8, V9, V10, V11, V12, V13, V14, V15, V16, V17, V18, V19,
        V20, V21, V22, V23, V24, V25, V26, V27, V28, V29, V30, V31, V32, V33, V34, V35, V36, V37,
        V38, V39, V40, V41, V42, V43, V44, V45, V46, V47, V48, V49, V50, V51, V52, V53, V54, V55,
        V56, V57, V58, V59, V60, V61, V62, V63, V64, V65, V66, V67, V68, V69, V70, V71, V72, V73,
        V74, V75, V76, V77, V78, V79, V80, V81, V82, V83, V84
    }

    public enum Isbt128DataStructure
    {
        DS001, DS002, DS003, DS004, DS005, DS006, DS007, DS008, DS009, DS010,
        DS011, DS012, DS013, DS014, DS015, DS016, DS017, DS018, DS019, DS020,
        DS021, DS022, DS023, DS024, DS025, DS026, DS027, DS028, DS029, DS030,
        DS031, DS032, DS033, DS034
    }

    /// <summary>
    /// The H mark drawn beside an ITF-14 symbol. The renderer reads a member's value as the width of
    /// the mark's join in tenths of a millimetre; None draws no mark.
    /// </summary>
    public enum ItfHmark
    {
        None = 0, Join1mm = 10, Join2mm = 20, Join3mm = 30
    }

    public enum LogoPosition
    {
        Top, Bottom
    }

    public enum MaxiCodeModes
    {
        Mode2 = 2, Mode3, Mode4, Mode5, Mode6
    }

    public enum MicroPdf417Version
    {
        Auto, V1X11, V1X14, V1X17, V1X20, V1X24, V1X28, V2X8, V2X11, V2X14, V2X17, V2X20, V2X23, V2X26,
        V3X6, V3X8, V3X10, V3X12, V3X15, V3X20, V3X26, V3X32, V3X38, V3X44, V4X4, V4X6,
        V4X8, V4X10, V4X12, V4X15, V4X20, V4X26, V4X32, V4X38, V4X44
    }

    public enum MicroQRCodeVersion
    {
        Auto, M1, M2, M3, M4
    }

    public enum MsiChecksum
    {
        OneMod10, TwoMod10, Mod11AndMod10
    }

    public enum Pdf417CompactionType
    {
        Auto, Binary, Text, Numeric
    }

    public enum Pdf417ErrorCorrection
    {
        Level0, Level1, Level2, Level3, Level4, Level5, Level6, Level7, Level8
    }

    public enum Pharmacode2DColorFields
    {
        None, Standard, ExtraColorsVariantA, ExtraColorsVariantB, NoColorFields = None
    }

    public enum Pharmacode2DTriggerMark
    {
        None, Left, Right, Top, Bottom, NoTriggerMark = None
    }

    public enum QRCodeEncoding
    {
        Auto, Numeric, AlphaNumeric, Kanji, Byte
    }

    public enum QRCodeErrorCorrectionLevel
    {
        L, M, Q, H
    }

    public enum QRCodeMask
    {
        Auto, Mask0, Mask1, Mask2, Mask3, Mask4, Mask5, Mask6, Mask7
    }

    public enum QRCodeVersion
    {
        Auto, V1, V2, V3, V4, V5, V6, V7, V8, V9, V10, V11, V12, V13, V14, V15, V16, V17, V18, V19,
        V20, V21, V22, V23, V24, V25, V26, V27, V28, V29, V30, V31, V32, V33, V34, V35, V36, V37,
        V38, V39, V40
    }

    /// <summary>
    /// Auto, then the 32 rMQR sizes (rows x columns).
    /// </summary>
    public enum RectMicroQRCodeVersion
    {
        Auto, R7x43, R7x59, R7x77, R7x99, R7x139, R9x43, R9x59, R9x77, R9x99, R9x139, R11x27, R11x43,
        R11x59, R11x77, R11x99, R11x139, R13x27, R13x43, R13x59, R13x77, R13x99, R13x139, R15x43,
        R15x59, R15x77, R15x99, R15x139, R17x43, R17x59, R17x77, R17x99, R17x139
    }

    /// <summary>
    /// The library names the unrotated state Normal and the builder UI names the angles RotateN.
    /// </summary>
    public enum Rotate
    {
        None, Degree90, Degree180, Degree270,
        Normal = None, Rotate0 = None, Rotate90 = Degree90, Rotate180 = Degree180, Rotate270 = Degree270
    }

    public enum Supplement
    {
        None, Digits2, Digits5
    }

    /// <summary>
    /// The barcode types. Values are not persisted (XML and serialization store the name). The
    /// builder UI's catalogue and settings panel name some types differently from the engine; those
    /// names are aliases of the engine's member for the same type (after the own members).
    /// </summary>
    public enum Symbology
    {
        AustraliaPost,
        AustraliaPostDomesticEParcelBarcode,
        AztecCode,
        ChannelCode,
        ChinaPost,
        Codabar,
        CodablockF,
        Code1,
        Code11,
        Code128,
        Code16k,
        Code32,
        Code39,
        Code49,
        Code93,
        CompactPdf417,
        DAFT,
        DINSpecDataMatrix,
        DINSpecQRCode,
        DPDCode,
        DanishPostal39,
        DataLogic2of5,
        DataMatrix,
        DeutschePostBzl,
        DeutschePostIdentcode,
        DeutschePostLeitcode,
        DeutschePostResponsePlusPostMatrix,
        DhlAwb,
        DotCode,
        Dun14Ean,
        Dun14Itf,
        DxFilmEdge,
        EPCQRCode,
        Ean13,
        Ean13CCA,
        Ean13CCB,
        Ean13CompositeC,
        Ean14,
        Ean8,
        Ean8CCA,
        Ean8CCB,
        Ean8CompositeC,
        Ean99,
        EanUpcAddOn2,
        EanUpcAddOn5,
        EanVelocity,
        FedExGround96,
        Flattermarken,
        FrenchPostal39AR,
        GS1128,
        GS1128CCA,
        GS1128CCB,
        GS1128CCC,
        GS1AztecCode,
        GS1DataBar14,
        GS1DataBar14CCA,
        GS1DataBar14CCB,
        GS1DataBar14Stacked,
        GS1DataBar14StackedCCA,
        GS1DataBar14StackedCCB,
        GS1DataBar14StackedOmnidirectional,
        GS1DataBar14StackedOmnidirectionalCCA,
        GS1DataBar14StackedOmnidirectionalCCB,
        GS1DataBar14Truncated,
        GS1DataBar14TruncatedCCA,
        GS1DataBar14TruncatedCCB,
        GS1DataBarExpanded,
        GS1DataBarExpandedCCA,
        GS1DataBarExpandedCCB,
        GS1DataBarExpandedStacked,
        GS1DataBarExpandedStackedCCA,
        GS1DataBarExpandedStackedCCB,
        GS1DataBarLimited,
        GS1DataBarLimitedCCA,
        GS1DataBarLimitedCCB,
        GS1DataBarOmnidirectional,
        GS1DataBarOmnidirectionalCCA,
        GS1DataBarOmnidirectionalCCB,
        GS1DataBarStacked,
        GS1DataBarStackedCCA,
        GS1DataBarStackedCCB,
        GS1DataBarStackedOmnidirectional,
        GS1DataBarStackedOmnidirectionalCCA,
        GS1DataBarStackedOmnidirectionalCCB,
        GS1DataBarTruncated,
        GS1DataBarTruncatedCCA,
        GS1DataBarTruncatedCCB,
        GS1DataMatrix,
        GS1QRCode,
        GS1RectMicroQRCode,
        GridMatrix,
        Gs1DataBarExpandedCompositeC,
        Gs1DataBarExpandedStackedCompositeC,
        Gs1DataBarStackedCompositeC,
        HanXinCode,
        HibcLic128,
        HibcLic39,
        HibcLicAztecCode,
        HibcLicCodablockF,
        HibcLicDataMatrix,
        HibcLicMicroPdf417,
        HibcLicPdf417,
        HibcLicQRCode,
        HibcPas128,
        HibcPas39,
        HibcPasAztecCode,
        HibcPasCodablockF,
        HibcPasDataMatrix,
        HibcPasQRCode,
        IATA2of5,
        IFAsecurPharm,
        Industrial2of5,
        Interleaved2of5,
        Isbn,
        Isbt128,
        Isbt128DataMatrix,
        Ismn,
        Issn,
        ItalianPost25,
        ItalianPost39,
        Itf14,
        JABCode,
        Jan13,
        Jan8,
        JapanPost,
        KodakPatchCode,
        KoreaPost,
        MICRE13B,
        MacroPdf417,
        Mailmark4StateC,
        Mailmark4StateL,
        MailmarkCMDM,
        Matrix2of5,
        MaxiCode,
        MicroPdf417,
        MicroQRCode,
        Msi,
        NumlyNumber,
        Opc,
        Pdf417,
        Pharmacode,
        Pharmacode2D,
        PharmacodeTwoTrack,
        Planet,
        Plessey,
        PosiCodeA,
        PosiCodeB,
        Postnet,
        Ppn,
        Pzn,
        QRCode,
        RectMicroQRCode,
        RoyalMail,
        RoyalTpgPostKix,
        Rss14,
        Rss14CCA,
        Rss14CCB,
        Rss14Stacked,
        Rss14StackedCCA,
        Rss14StackedCCB,
        Rss14StackedOmnidirectional,
        Rss14StackedOmnidirectionalCCA,
        Rss14StackedOmnidirectionalCCB,
        Rss14Truncated,
        Rss14TruncatedCCA,
        Rss14TruncatedCCB,
        RssExpanded,
        RssExpandedCCA,
        RssExpandedCCB,
        RssExpandedStacked,
        RssExpandedStackedCCA,
        RssExpandedStackedCCB,
        RssLimited,
        RssLimitedCCA,
        RssLimitedCCB,
        Scc14,
        Semacode,
        SingaporePost,
        Sscc18,
        SwissPostParcel,
        SwissQRCode,
        Telepen,
        Tlc39,
        TriOptic,
        UccEan128,
        UccEan128CCA,
        UccEan128CCB,
        UccEan128CCC,
        Ultracode,
        UpcA,
        UpcACCA,
        UpcACCB,
        UpcE,
        UpcECCA,
        UpcECCB,
        UpcaCompositeC,
        UpceCompositeC,
        UpnQr,
        UpuS10,
        UpuS10Sup,
        UspsFim,
        UspsHorizontalBars,
        UspsIntelligentMail,
        UspsIntelligentMailContainerBarcode,
        UspsIntelligentMailPackageBarcode,
        UspsOneCode4CB,
        UspsPicCode128,
        UspsPicUccEan128,
        UspsSackLabel,
        UspsTrayLabel,
        VINCode39,
        VINDataMatrix,
        VINQRCode,
        VicsBol,
        VicsScacPro,
        AustraliaPostCustomer = AustraliaPost,
        AustraliaPostCustomer2 = AustraliaPost,
        AustraliaPostCustomer3 = AustraliaPost,
        AustraliaPostRedirect = AustraliaPost,
        AustraliaPostReplyPaid = AustraliaPost,
        AustraliaPostRouting = AustraliaPost,
        AztecCompact = AztecCode,
        AztecRunes = AztecCode,
        Code128A = Code128,
        Code128B = Code128,
        Code128C = Code128,
        Code16kGs1 = Code16k,
        Code39Extended = Code39,
        Code39Trioptic = TriOptic,
        Code49Gs1 = Code49,
        Code93Extended = Code93,
        DataMatrixDmre = DataMatrix,
        DataMatrixRectangular = DataMatrix,
        DataMatrixSquare = DataMatrix,
        DeutschePostDataMatrix = DataMatrix,
        DhlAirwayBill = DhlAwb,
        DhlAirwayBillSup = DhlAwb,
        DhlIdentcode = DeutschePostIdentcode,
        DhlIdentcodeSup = DeutschePostIdentcode,
        DhlLeitcode = DeutschePostLeitcode,
        DhlLeitcodeSup = DeutschePostLeitcode,
        DotCodeGs1 = DotCode,
        Ean13CompositeA = Ean13CCA,
        Ean13CompositeB = Ean13CCB,
        Ean13Sup2 = Ean13,
        Ean13Sup5 = Ean13,
        Ean2 = EanUpcAddOn2,
        Ean5 = EanUpcAddOn5,
        Ean8CompositeA = Ean8CCA,
        Ean8CompositeB = Ean8CCB,
        Ean8Sup2 = Ean8,
        Ean8Sup5 = Ean8,
        EpcQRCode = EPCQRCode,
        EpcQr = EPCQRCode,
        GS1DigitalLinkDataMatrix = GS1DataMatrix,
        GS1DigitalLinkQRCode = GS1QRCode,
        Gs1DataBarExpanded = GS1DataBarExpanded,
        Gs1DataBarExpandedCompositeA = GS1DataBarExpandedCCA,
        Gs1DataBarExpandedCompositeB = GS1DataBarExpandedCCB,
        Gs1DataBarExpandedStacked = GS1DataBarExpandedStacked,
        Gs1DataBarExpandedStackedCompositeA = GS1DataBarExpandedStackedCCA,
        Gs1DataBarExpandedStackedCompositeB = GS1DataBarExpandedStackedCCB,
        Gs1DataBarLimited = GS1DataBarLimited,
        Gs1DataBarLimitedComposite = GS1DataBarLimitedCCA,
        Gs1DataBarOmnidirectional = GS1DataBarOmnidirectional,
        Gs1DataBarOmnidirectionalCompositeA = GS1DataBarOmnidirectionalCCA,
        Gs1DataBarOmnidirectionalCompositeB = GS1DataBarOmnidirectionalCCB,
        Gs1DataBarStacked = GS1DataBarStacked,
        Gs1DataBarStackedCompositeA = GS1DataBarStackedCCA,
        Gs1DataBarStackedCompositeB = GS1DataBarStackedCCB,
        Gs1DataBarStackedOmnidirectional = GS1DataBarStackedOmnidirectional,
        Gs1DataBarTruncated = GS1DataBarTruncated,
        Gs1DataBarTruncatedCompositeA = GS1DataBarTruncatedCCA,
        Gs1DataBarTruncatedCompositeB = GS1DataBarTruncatedCCB,
        Gs1DataMatrix = GS1DataMatrix,
        Gs1DataMatrixRectangular = GS1DataMatrix,
        Gs1QrCode = GS1QRCode,
        Gs1_128 = GS1128,
        Gs1_128CompositeA = GS1128CCA,
        Gs1_128CompositeB = GS1128CCB,
        Gs1_128CompositeC = GS1128CCC,
        Gs1_128Sscc = Sscc18,
        HanXin = HanXinCode,
        HibcLicQrCode = HibcLicQRCode,
        Iata2of5 = IATA2of5,
        IfaPznDataMatrix = IFAsecurPharm,
        Isbn13 = Isbn,
        Isbn13Sup5 = Isbn,
        IsbtDataMatrix = Isbt128DataMatrix,
        IsmnSup5 = Ismn,
        Issn13 = Issn,
        Issn13Sup2 = Issn,
        KixCode = RoyalTpgPostKix,
        Logmars = Code39,
        Mailmark2D = MailmarkCMDM,
        MailmarkCmdmType29 = MailmarkCMDM,
        MailmarkCmdmType7 = MailmarkCMDM,
        MailmarkCmdmType9 = MailmarkCMDM,
        MicroQrCode = MicroQRCode,
        Mod43 = Code39,
        MsiPlessey = Msi,
        NtinDataMatrix = GS1DataMatrix,
        Nve18 = Sscc18,
        Nw7 = Codabar,
        PLANET = Planet,
        Pdf417Structured = MacroPdf417,
        Pdf417Truncated = CompactPdf417,
        PixQRCode = QRCode,
        Planet14Digits = Planet,
        Postnet11Digits = Postnet,
        Postnet5Digits = Postnet,
        Postnet9Digits = Postnet,
        PpnAztecCode = AztecCode,
        PpnDataMatrix = Ppn,
        PpnQRCode = QRCode,
        Pzn7 = Pzn,
        Pzn8 = Pzn,
        QrCode = QRCode,
        QrCodeModel1 = QRCode,
        QrCodeModel2 = QRCode,
        Rmqr = RectMicroQRCode,
        RoyalMailMailmark2D = MailmarkCMDM,
        RoyalMailMailmarkC = Mailmark4StateC,
        RoyalMailMailmarkL = Mailmark4StateL,
        Sscc = Sscc18,
        Standard2of5 = Industrial2of5,
        SwissPostDataMatrix = DataMatrix,
        SwissQrCode = SwissQRCode,
        TelepenNumeric = Telepen,
        UdiDataMatrix = GS1DataMatrix,
        Upca = UpcA,
        UpcaCompositeA = UpcACCA,
        UpcaCompositeB = UpcACCB,
        UpcaSup2 = UpcA,
        UpcaSup5 = UpcA,
        Upce = UpcE,
        UpceCompositeA = UpcECCA,
        UpceCompositeB = UpcECCB,
        UpceSup2 = UpcE,
        UpceSup5 = UpcE,
        UpiQRCode = QRCode,
        UspsImpb = UspsIntelligentMailPackageBarcode,
        UspsImpbAlpha = UspsIntelligentMailPackageBarcode,
        UspsIntelligentMailPackage = UspsIntelligentMailPackageBarcode,
        Vin = VINCode39,
        ZatcaQRCode = QRCode
    }

    public enum TelepenEncoding
    {
        Ascii, Numeric
    }

    /// <summary>
    /// The compression of TIFF output. The builder UI names the members TiffNone, TiffRle...
    /// </summary>
    public enum TiffCompression
    {
        None, RLE, CCITT3, CCITT4, LZW,
        TiffNone = None, TiffRle = RLE, TiffCcitt3 = CCITT3, TiffCcitt4 = CCITT4, TiffLzw = LZW
    }

    /// <summary>
    /// Build hands the encoder this value plus one.
    /// </summary>
    public enum UltracodeErrorCorrection
    {
        Level0, Level1, Level2, Level3, Level4, Level5
    }

    public enum UpcE
    {
        System0, System1
    }
}
