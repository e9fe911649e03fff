// The public enums of the barcode library. Their members and order follow the sibling product's
// enums (part 020, Margin.cs, and part 024 for QRCodeVersion and
// Pdf417ErrorCorrection); the enums found in no part take the members that parts 016 and 017 use.
// Where 016 or 017 name a member differently, the other name is an alias of the same value.
namespace Neodynamic.SDK.Barcode
{
    /// <summary>
    /// Auto is 0 and each member counts on by one, so C15X15Compact is 1, C19X19 is 2 and C151X151
    /// is 36, with 37 members in all. Compact and full sizes sit in one sequence by size, so
    /// inserting a member renumbers every member after it.
    /// </summary>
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
        /// <summary>
        /// Mm shares the value 1 with Millimeter, so parsing "Mm" yields Millimeter, while ToString
        /// on 1 may return either name because .NET does not fix which name a shared value gets.
        /// Mils is 3 and Point is 4.
        /// </summary>
        Inch, Millimeter, Centimeter, Mils, Point, Mm = Millimeter
    }

    /// <summary>
    /// None is 0, so a field of this type that is never set holds None.
    /// </summary>
    public enum BearerBarStyle
    {
        None, Frame, HorizontalRules
    }

    /// <summary>
    /// A to D take 0 to 3 in letter order.
    /// </summary>
    public enum CodabarStartStopChar
    {
        A, B, C, D
    }

    /// <summary>
    /// Auto is 0, so an unset field selects Auto; A, B and C are 1, 2 and 3.
    /// </summary>
    public enum Code128
    {
        Auto, A, B, C
    }

    /// <summary>
    /// Each ModeN member has the value N, so Mode2 is 2.
    /// </summary>
    public enum Code16k
    {
        Mode0, Mode1, Mode2
    }

    /// <summary>
    /// Auto is 0, so an unset field selects automatic encoding; Ascii is 1 and EDIFACT is 6.
    /// </summary>
    public enum DataMatrixEncoding
    {
        Auto, Ascii, C40, Text, Base256, AnsiX12, EDIFACT
    }

    /// <summary>
    /// Auto is 0 and AutoDMRE is 1, then square and rectangular sizes mix from C10X10 at 2 to
    /// C144X144 at 31; the DMRE sizes run from DMRE8X48 at 32 to DMRE26X64 at 43, 44 members in
    /// all.
    /// </summary>
    public enum DataMatrixFormat
    {
        Auto, AutoDMRE, C10X10, C12X12, C8X18, C14X14, C8X32, C16X16, C12X26, C18X18, C20X20, C12X36,
        C22X22, C16X36, C24X24, C26X26, C16X48, C32X32, C36X36, C40X40, C44X44, C48X48, C52X52,
        C64X64, C72X72, C80X80, C88X88, C96X96, C104X104, C120X120, C132X132, C144X144, DMRE8X48,
        DMRE8X64, DMRE12X64, DMRE24X32, DMRE26X32, DMRE24X36, DMRE16X64, DMRE26X40,
        DMRE24X48, DMRE26X48, DMRE24X64, DMRE26X64
    }

    /// <summary>
    /// Circle is 0, so an unset field selects circles.
    /// </summary>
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

    /// <summary>
    /// Each member's value is one less than its digit: L1 is 0 and L4 is 3.
    /// </summary>
    public enum HanXinCodeErrorCorrectionLevel
    {
        L1, L2, L3, L4
    }

    /// <summary>
    /// Auto, then the 84 Han Xin versions.
    /// </summary>
    public enum HanXinCodeVersion
    {
        /// <summary>
        /// Auto takes 0, so each VN member has the value N; V84 is 84.
        /// </summary>
        Auto, V1, V2, V3, V4, V5, V6, V7, V8, V9, V10, V11, V12, V13, V14, V15, V16, V17, V18, V19,
        V20, V21, V22, V23, V24, V25, V26, V27, V28, V29, V30, V31, V32, V33, V34, V35, V36, V37,
        V38, V39, V40, V41, V42, V43, V44, V45, V46, V47, V48, V49, V50, V51, V52, V53, V54, V55,
        V56, V57, V58, V59, V60, V61, V62, V63, V64, V65, V66, V67, V68, V69, V70, V71, V72, V73,
        V74, V75, V76, V77, V78, V79, V80, V81, V82, V83, V84
    }

    /// <summary>
    /// DS001 is 0, so each DSnnn member has the value nnn minus one: DS034 is 33 and the last
    /// member is 34.
    /// </summary>
    public enum Isbt128DataStructure
    {
        DS001, DS002, DS003, DS004, DS005, DS006, DS007, DS008, DS009, DS010,
        DS011, DS012, DS013, DS014, DS015, DS016, DS017, DS018, DS019, DS020,
        DS021, DS022, DS023, DS024, DS025, DS026, DS027, DS028, DS029, DS030,
        DS031, DS032, DS033, DS034,
        /// <summary>
        /// The structure whose data the ISBT 128 Data Matrix encoder shows with its three-character
        /// qualifiers as human-readable text.
        /// </summary>
        AdditionalExpandedDataThreeCharacterQualifiersHumanReadableInterpretations
    }

    /// <summary>
    /// The H mark drawn beside an ITF-14 symbol. The renderer reads a member's value as the width of
    /// the mark's join in tenths of a millimetre; None draws no mark.
    /// </summary>
    public enum ItfHmark
    {
        /// <summary>
        /// The explicit values keep these numbers whatever order the members take, and None at 0 is
        /// what an unset field holds.
        /// </summary>
        None = 0, Join1mm = 10, Join2mm = 20, Join3mm = 30
    }

    public enum LogoPosition
    {
        /// <summary>
        /// Top is 0, so an unset field selects Top.
        /// </summary>
        Top, Bottom
    }

    public enum MaxiCodeModes
    {
        /// <summary>
        /// Mode2 is set to 2 and the later members count on from it, so each member's value equals
        /// its mode number (Mode6 is 6); the default of an unset field is 0, which names no member.
        /// </summary>
        Mode2 = 2, Mode3, Mode4, Mode5, Mode6
    }

    public enum MicroPdf417Version
    {
        /// <summary>
        /// Members are grouped by the number after V, ascending, then by the number after X; Auto
        /// is 0, V1X11 is 1 and V4X44 is 34, 35 members in all.
        /// </summary>
        Auto, V1X11, V1X14, V1X17, V1X20, V1X24, V1X28, V2X8, V2X11, V2X14, V2X17, V2X20, V2X23, V2X26,
        V3X6, V3X8, V3X10, V3X12, V3X15, V3X20, V3X26, V3X32, V3X38, V3X44, V4X4, V4X6,
        V4X8, V4X10, V4X12, V4X15, V4X20, V4X26, V4X32, V4X38, V4X44
    }

    public enum MicroQRCodeVersion
    {
        /// <summary>
        /// Auto is 0, so each MN member has the value N.
        /// </summary>
        Auto, M1, M2, M3, M4
    }

    public enum MsiChecksum
    {
        /// <summary>
        /// MsiBarcode.EncodeDigits adds check digits only when GetShowText is true, and then uses
        /// the member: OneMod10 appends one Mod 10 digit; TwoMod10 appends a second Mod 10 digit
        /// taken over the text plus the first; Mod11AndMod10 appends the Mod 11 remainder (skipped
        /// when it is 10) and then a Mod 10 digit. For "1234", CalculateMod10 doubles 24 to 48,
        /// sums its digits to 12, adds 3+1 to get 16 and returns 4. An MsiBarcode whose
        /// SetChecksumMode is never called keeps 0, which is OneMod10.
        /// </summary>
        OneMod10, TwoMod10, Mod11AndMod10
    }

    public enum Pdf417CompactionType
    {
        /// <summary>
        /// Auto is 0, so an unset field selects automatic compaction.
        /// </summary>
        Auto, Binary, Text, Numeric
    }

    public enum Pdf417ErrorCorrection
    {
        /// <summary>
        /// Each LevelN member has the value N, from Level0 at 0 to Level8 at 8.
        /// </summary>
        Level0, Level1, Level2, Level3, Level4, Level5, Level6, Level7, Level8
    }

    public enum Pharmacode2DColorFields
    {
        /// <summary>
        /// NoColorFields is another name for None; both are 0.
        /// </summary>
        None, Standard, ExtraColorsVariantA, ExtraColorsVariantB, NoColorFields = None
    }

    public enum Pharmacode2DTriggerMark
    {
        /// <summary>
        /// NoTriggerMark is another name for None; both are 0, the value of an unset field.
        /// </summary>
        None, Left, Right, Top, Bottom, NoTriggerMark = None
    }

    public enum QRCodeEncoding
    {
        /// <summary>
        /// Auto is 0; Byte is 4.
        /// </summary>
        Auto, Numeric, AlphaNumeric, Kanji, Byte
    }

    public enum QRCodeErrorCorrectionLevel
    {
        /// <summary>
        /// L is 0, so an unset field selects L; H is 3.
        /// </summary>
        L, M, Q, H
    }

    public enum QRCodeMask
    {
        /// <summary>
        /// Auto takes 0, so each MaskN member has the value N plus one: Mask0 is 1 and Mask7 is 8.
        /// </summary>
        Auto, Mask0, Mask1, Mask2, Mask3, Mask4, Mask5, Mask6, Mask7
    }

    public enum QRCodeVersion
    {
        /// <summary>
        /// Auto takes 0, so each VN member has the value N, up to V40 at 40.
        /// </summary>
        Auto, V1, V2, V3, V4, V5, V6, V7, V8, V9, V10, V11, V12, V13, V14, V15, V16, V17, V18, V19,
        V20, V21, V22, V23, V24, V25, V26, V27, V28, V29, V30, V31, V32, V33, V34, V35, V36, V37,
        V38, V39, V40
    }

    /// <summary>
    /// Auto, then the 32 rMQR sizes (rows x columns).
    /// </summary>
    public enum RectMicroQRCodeVersion
    {
        /// <summary>
        /// Sizes are grouped by row count, ascending, then by column count; R7x43 is 1 and R17x139
        /// is 32.
        /// </summary>
        Auto, R7x43, R7x59, R7x77, R7x99, R7x139, R9x43, R9x59, R9x77, R9x99, R9x139, R11x27, R11x43,
        R11x59, R11x77, R11x99, R11x139, R13x27, R13x43, R13x59, R13x77, R13x99, R13x139, R15x43,
        R15x59, R15x77, R15x99, R15x139, R17x43, R17x59, R17x77, R17x99, R17x139
    }

    /// <summary>
    /// The library names the unrotated state Normal and the builder UI names the angles RotateN.
    /// </summary>
    public enum Rotate
    {
        /// <summary>
        /// Each member's value times 90 gives its angle in degrees: Degree270 is 3, which gives
        /// 270.
        /// </summary>
        None, Degree90, Degree180, Degree270,
        /// <summary>
        /// Every alias here shares a number with a member above, so Normal and Rotate0 are both 0,
        /// and ToString on a shared value may give back either name.
        /// </summary>
        Normal = None, Rotate0 = None, Rotate90 = Degree90, Rotate180 = Degree180, Rotate270 = Degree270
    }

    public enum Supplement
    {
        /// <summary>
        /// None is 0; Digits2 is 1 and Digits5 is 2.
        /// </summary>
        None, Digits2, Digits5
    }

    /// <summary>
    /// The barcode types. XML and serialization store the name; the builder UI compares two values by
    /// number (173 SwissQRCode, 175 ChannelCode), so the members keep the sibling products' numbering
    /// (RssLimited is 80, Ean14 147), the types that numbering lacks follow it, then the types that
    /// only the builder UI's catalogue lists. The settings panel names some types differently from
    /// the engine: those names are aliases of the engine's member for the same type.
    /// </summary>
    public enum Symbology
    {
        /// <summary>
        /// Codabar is 0 and each member after it counts on by one up to GS1DataBarLimited at 78.
        /// </summary>
        Codabar,
        Code11,
        Code16k,
        Code39,
        Code93,
        Code128,
        DataMatrix,
        Ean8,
        Ean13,
        Industrial2of5,
        Interleaved2of5,
        Isbn,
        Msi,
        Pdf417,
        Planet,
        Postnet,
        UccEan128,
        UpcA,
        UpcE,
        UspsOneCode4CB,
        RoyalMail,
        AustraliaPost,
        RoyalTpgPostKix,
        Sscc18,
        Pzn,
        DeutschePostLeitcode,
        DeutschePostIdentcode,
        UspsTrayLabel,
        UspsSackLabel,
        EanVelocity,
        SingaporePost,
        Jan8,
        Jan13,
        SwissPostParcel,
        Opc,
        Ean99,
        Itf14,
        Scc14,
        Issn,
        Ismn,
        NumlyNumber,
        QRCode,
        UspsFim,
        UspsHorizontalBars,
        Telepen,
        Pharmacode,
        Semacode,
        Code32,
        UspsPicUccEan128,
        FedExGround96,
        AztecCode,
        CompactPdf417,
        MacroPdf417,
        MicroPdf417,
        VicsBol,
        VicsScacPro,
        ItalianPost25,
        Isbt128,
        HibcLic39,
        HibcLic128,
        HibcPas39,
        HibcPas128,
        UspsIntelligentMail,
        EanUpcAddOn2,
        EanUpcAddOn5,
        UspsPicCode128,
        GS1DataBarOmnidirectional,
        /// <summary>
        /// GS1DataBarOmnidirectional (66), GS1DataBar14 (67) and Rss14 (68) are separate members
        /// with separate values, not aliases, so code that tests for one does not match the others;
        /// the same holds for each later three-name group.
        /// </summary>
        GS1DataBar14,
        Rss14,
        GS1DataBarTruncated,
        GS1DataBar14Truncated,
        Rss14Truncated,
        GS1DataBarStacked,
        GS1DataBar14Stacked,
        Rss14Stacked,
        GS1DataBarStackedOmnidirectional,
        GS1DataBar14StackedOmnidirectional,
        Rss14StackedOmnidirectional,
        GS1DataBarLimited,
        /// <summary>
        /// Setting 80 here leaves 79 with no member; the members after it count on from 80, so
        /// GS1DataBarExpanded is 81 and RssExpandedStackedCCB is 145.
        /// </summary>
        RssLimited = 80,
        GS1DataBarExpanded,
        RssExpanded,
        GS1DataBarExpandedStacked,
        RssExpandedStacked,
        GS1128,
        MaxiCode,
        MicroQRCode,
        Matrix2of5,
        DanishPostal39,
        FrenchPostal39AR,
        IATA2of5,
        AustraliaPostDomesticEParcelBarcode,
        UspsIntelligentMailContainerBarcode,
        KodakPatchCode,
        GS1DataMatrix,
        Ean13CCA,
        Ean13CCB,
        Ean8CCA,
        Ean8CCB,
        UpcACCA,
        UpcACCB,
        UpcECCA,
        UpcECCB,
        UccEan128CCA,
        UccEan128CCB,
        UccEan128CCC,
        GS1128CCA,
        GS1128CCB,
        GS1128CCC,
        GS1DataBarOmnidirectionalCCA,
        GS1DataBar14CCA,
        Rss14CCA,
        GS1DataBarOmnidirectionalCCB,
        GS1DataBar14CCB,
        Rss14CCB,
        GS1DataBarTruncatedCCA,
        GS1DataBar14TruncatedCCA,
        Rss14TruncatedCCA,
        GS1DataBarTruncatedCCB,
        GS1DataBar14TruncatedCCB,
        Rss14TruncatedCCB,
        GS1DataBarLimitedCCA,
        RssLimitedCCA,
        GS1DataBarLimitedCCB,
        RssLimitedCCB,
        GS1DataBarStackedCCA,
        GS1DataBar14StackedCCA,
        Rss14StackedCCA,
        GS1DataBarStackedCCB,
        GS1DataBar14StackedCCB,
        Rss14StackedCCB,
        GS1DataBarStackedOmnidirectionalCCA,
        GS1DataBar14StackedOmnidirectionalCCA,
        Rss14StackedOmnidirectionalCCA,
        GS1DataBarStackedOmnidirectionalCCB,
        GS1DataBar14StackedOmnidirectionalCCB,
        Rss14StackedOmnidirectionalCCB,
        GS1DataBarExpandedCCA,
        RssExpandedCCA,
        GS1DataBarExpandedCCB,
        RssExpandedCCB,
        GS1DataBarExpandedStackedCCA,
        RssExpandedStackedCCA,
        GS1DataBarExpandedStackedCCB,
        RssExpandedStackedCCB,
        /// <summary>
        /// Setting 147 here leaves 146 with no member; counting on gives Dun14Itf 148 and the last
        /// plain member, Vin, 330.
        /// </summary>
        Ean14 = 147,
        Dun14Itf,
        Dun14Ean,
        GS1QRCode,
        Ppn,
        IFAsecurPharm,
        DhlAwb,
        HibcLicDataMatrix,
        HibcLicQRCode,
        HibcLicAztecCode,
        HibcPasDataMatrix,
        HibcPasQRCode,
        HibcPasAztecCode,
        Isbt128DataMatrix,
        DeutschePostResponsePlusPostMatrix,
        DeutschePostBzl,
        UspsIntelligentMailPackageBarcode,
        HanXinCode,
        JapanPost,
        KoreaPost,
        DataLogic2of5,
        MailmarkCMDM,
        Mailmark4StateC,
        Mailmark4StateL,
        DotCode,
        GS1AztecCode,
        SwissQRCode,
        Pharmacode2D,
        ChannelCode,
        JABCode,
        Plessey,
        Code49,
        CodablockF,
        Tlc39,
        ChinaPost,
        Code1,
        DAFT,
        DINSpecDataMatrix,
        DINSpecQRCode,
        DPDCode,
        DxFilmEdge,
        EPCQRCode,
        Ean13CompositeC,
        Ean8CompositeC,
        Flattermarken,
        GS1RectMicroQRCode,
        GridMatrix,
        Gs1DataBarExpandedCompositeC,
        Gs1DataBarExpandedStackedCompositeC,
        Gs1DataBarStackedCompositeC,
        HibcLicCodablockF,
        HibcLicMicroPdf417,
        HibcLicPdf417,
        HibcPasCodablockF,
        ItalianPost39,
        MICRE13B,
        PharmacodeTwoTrack,
        PosiCodeA,
        PosiCodeB,
        RectMicroQRCode,
        TriOptic,
        Ultracode,
        UpcaCompositeC,
        UpceCompositeC,
        UpnQr,
        UpuS10,
        UpuS10Sup,
        VINCode39,
        VINDataMatrix,
        VINQRCode,
        AustraliaPostCustomer,
        AustraliaPostCustomer2,
        AustraliaPostCustomer3,
        AustraliaPostRedirect,
        AustraliaPostReplyPaid,
        AustraliaPostRouting,
        AztecCompact,
        AztecRunes,
        Code128A,
        Code128B,
        Code128C,
        Code16kGs1,
        Code39Extended,
        Code39Trioptic,
        Code49Gs1,
        Code93Extended,
        DataMatrixDmre,
        DataMatrixRectangular,
        DataMatrixSquare,
        DhlAirwayBill,
        DhlAirwayBillSup,
        DhlIdentcode,
        DhlIdentcodeSup,
        DhlLeitcode,
        DhlLeitcodeSup,
        DotCodeGs1,
        Ean13CompositeA,
        Ean13CompositeB,
        Ean13Sup2,
        Ean13Sup5,
        Ean2,
        Ean5,
        Ean8CompositeA,
        Ean8CompositeB,
        Ean8Sup2,
        Ean8Sup5,
        EpcQr,
        Gs1DataBarExpanded,
        Gs1DataBarExpandedCompositeA,
        Gs1DataBarExpandedCompositeB,
        Gs1DataBarExpandedStacked,
        Gs1DataBarExpandedStackedCompositeA,
        Gs1DataBarExpandedStackedCompositeB,
        Gs1DataBarLimited,
        Gs1DataBarLimitedComposite,
        Gs1DataBarOmnidirectional,
        Gs1DataBarOmnidirectionalCompositeA,
        Gs1DataBarOmnidirectionalCompositeB,
        Gs1DataBarStacked,
        Gs1DataBarStackedCompositeA,
        Gs1DataBarStackedCompositeB,
        Gs1DataBarStackedOmnidirectional,
        Gs1DataBarTruncated,
        Gs1DataBarTruncatedCompositeA,
        Gs1DataBarTruncatedCompositeB,
        /// <summary>
        /// Gs1DataMatrix (272) and GS1DataMatrix (95) differ only in letter case and are distinct
        /// values, as are QrCode (306) and QRCode (41).
        /// </summary>
        Gs1DataMatrix,
        Gs1DataMatrixRectangular,
        Gs1QrCode,
        Gs1_128,
        Gs1_128CompositeA,
        Gs1_128CompositeB,
        Gs1_128CompositeC,
        Gs1_128Sscc,
        HanXin,
        HibcLicQrCode,
        Iata2of5,
        Isbn13,
        Isbn13Sup5,
        IsmnSup5,
        Issn13,
        Issn13Sup2,
        KixCode,
        Logmars,
        MailmarkCmdmType29,
        MailmarkCmdmType7,
        MailmarkCmdmType9,
        MicroQrCode,
        Mod43,
        MsiPlessey,
        Nve18,
        Nw7,
        Pdf417Structured,
        Pdf417Truncated,
        Planet14Digits,
        Postnet11Digits,
        Postnet5Digits,
        Postnet9Digits,
        Pzn7,
        Pzn8,
        QrCode,
        QrCodeModel1,
        QrCodeModel2,
        Rmqr,
        RoyalMailMailmark2D,
        RoyalMailMailmarkC,
        RoyalMailMailmarkL,
        Sscc,
        Standard2of5,
        SwissQrCode,
        TelepenNumeric,
        Upca,
        UpcaCompositeA,
        UpcaCompositeB,
        UpcaSup2,
        UpcaSup5,
        Upce,
        UpceCompositeA,
        UpceCompositeB,
        UpceSup2,
        UpceSup5,
        UspsImpb,
        UspsImpbAlpha,
        UspsIntelligentMailPackage,
        Vin,
        /// <summary>
        /// Each name from here on reuses the number of the member it is set to: PixQRCode,
        /// PpnQRCode, UpiQRCode and ZatcaQRCode are all 41, the value of QRCode. Once held as a
        /// number they cannot be told apart, and ToString on 41 may return any of these names.
        /// </summary>
        DeutschePostDataMatrix = DataMatrix,
        EpcQRCode = EPCQRCode,
        GS1DigitalLinkDataMatrix = GS1DataMatrix,
        GS1DigitalLinkQRCode = GS1QRCode,
        IfaPznDataMatrix = IFAsecurPharm,
        IsbtDataMatrix = Isbt128DataMatrix,
        Mailmark2D = MailmarkCMDM,
        /// <summary>
        /// NtinDataMatrix, UdiDataMatrix and GS1DigitalLinkDataMatrix take 95, the value of
        /// GS1DataMatrix, not 272, the value of Gs1DataMatrix.
        /// </summary>
        NtinDataMatrix = GS1DataMatrix,
        PLANET = Planet,
        PixQRCode = QRCode,
        PpnAztecCode = AztecCode,
        PpnDataMatrix = Ppn,
        PpnQRCode = QRCode,
        SwissPostDataMatrix = DataMatrix,
        UdiDataMatrix = GS1DataMatrix,
        UpiQRCode = QRCode,
        ZatcaQRCode = QRCode
    }

    public enum TelepenEncoding
    {
        /// <summary>
        /// Ascii is 0, so an unset field selects Ascii.
        /// </summary>
        Ascii, Numeric
    }

    /// <summary>
    /// The compression of TIFF output. The builder UI names the members TiffNone, TiffRle...
    /// </summary>
    public enum TiffCompression
    {
        /// <summary>
        /// None is 0, so an unset field selects no compression; LZW is 4.
        /// </summary>
        None, RLE, CCITT3, CCITT4, LZW,
        /// <summary>
        /// Each TiffX alias shares the number of the member it is set to, so TiffLzw is 4, and
        /// ToString on a shared value may return either name.
        /// </summary>
        TiffNone = None, TiffRle = RLE, TiffCcitt3 = CCITT3, TiffCcitt4 = CCITT4, TiffLzw = LZW
    }

    /// <summary>
    /// Build hands the encoder this value plus one.
    /// </summary>
    public enum UltracodeErrorCorrection
    {
        /// <summary>
        /// Level0 reaches the encoder as 1 and Level5 as 6; UltracodeBarcode.Validate throws on
        /// every call, so no level is ever encoded.
        /// </summary>
        Level0, Level1, Level2, Level3, Level4, Level5
    }

    public enum UpcE
    {
        /// <summary>
        /// System0 is 0, so an unset field selects System0.
        /// </summary>
        System0, System1
    }
}
