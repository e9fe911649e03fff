// Public enums of the Silverlight barcode engine. Part 013 uses them but holds none: the option enums
// are copied from part 014 (Neodynamic.WinRT Enums.cs, Code128Barcode.cs, Isbt128DataStructure.cs),
// Supplement, UpcE, TelepenEncoding and QRCodeVersion from parts 007 and 019; the Symbology members are the
// ones this part's code names.
namespace Neodynamic.Silverlight
{
    /// <summary>
    /// Used to specify where the human readable text is placed
    /// </summary>
    public enum Alignment
    {
        /// <summary>
        /// Justify spreads the text across the symbol width.
        /// </summary>
        AboveCenter,
        AboveLeft,
        AboveRight,
        AboveJustify,
        BelowCenter,
        BelowLeft,
        BelowRight,
        BelowJustify
    }

    /// <summary>
    /// Used to specify the size of the Aztec Code symbol
    /// </summary>
    public enum AztecCodeFormat
    {
        /// <summary>
        /// Auto picks the size. The other members give the side in modules, and "Compact" marks
        /// compact symbols.
        /// </summary>
        Auto,
        C15X15Compact,
        C19X19,
        C19X19Compact,
        C23X23,
        C23X23Compact,
        C27X27,
        C27X27Compact,
        C31X31,
        C37X37,
        C41X41,
        C45X45,
        C49X49,
        C53X53,
        C57X57,
        C61X61,
        C67X67,
        C71X71,
        C75X75,
        C79X79,
        C83X83,
        C87X87,
        C91X91,
        C95X95,
        C101X101,
        C105X105,
        C109X109,
        C113X113,
        C117X117,
        C121X121,
        C125X125,
        C131X131,
        C135X135,
        C139X139,
        C143X143,
        C147X147,
        C151X151
    }

    /// <summary>
    /// Used to specify the unit of measurement of the barcode
    /// </summary>
    public enum BarcodeUnit
    {
        /// <summary>
        /// Mils are thousandths of an inch.
        /// </summary>
        Inch,
        Millimeter,
        Centimeter,
        Mils
    }

    /// <summary>
    /// Used to specify the style of the bearer bars
    /// </summary>
    public enum BearerBarStyle
    {
        /// <summary>
        /// Frame draws bearer bars on all sides. HorizontalRules draws them only above and below.
        /// </summary>
        None,
        Frame,
        HorizontalRules
    }

    /// <summary>
    /// Used to specify the Codabar start and stop character
    /// </summary>
    public enum CodabarStartStopChar
    {
        A,
        B,
        C,
        D
    }

    /// <summary>
    /// Used to specify the Code16k mode
    /// </summary>
    public enum Code16k
    {
        Mode0,
        Mode1,
        Mode2
    }

    /// <summary>
    /// Used to specify the Data Matrix encoding
    /// </summary>
    public enum DataMatrixEncoding
    {
        Auto,
        Ascii,
        C40,
        Text,
        Base256
    }

    /// <summary>
    /// Used to specify the size of the Data Matrix symbol
    /// </summary>
    public enum DataMatrixFormat
    {
        /// <summary>
        /// Auto picks the size. The others give rows by columns, with rectangular sizes listed
        /// last.
        /// </summary>
        Auto,
        C10X10,
        C12X12,
        C14X14,
        C16X16,
        C18X18,
        C20X20,
        C22X22,
        C24X24,
        C26X26,
        C32X32,
        C36X36,
        C40X40,
        C44X44,
        C48X48,
        C52X52,
        C64X64,
        C72X72,
        C80X80,
        C88X88,
        C96X96,
        C104X104,
        C120X120,
        C132X132,
        C144X144,
        C8X18,
        C8X32,
        C12X26,
        C12X36,
        C16X36,
        C16X48
    }

    /// <summary>
    /// Used to specify the unit of measurement of the font
    /// </summary>
    public enum FontUnit
    {
        Inch,
        Millimeter,
        Pixel,
        Point
    }

    /// <summary>
    /// Used to specify the MaxiCode mode
    /// </summary>
    public enum MaxiCodeModes
    {
        /// <summary>
        /// Values start at 2 so that each member's numeric value equals its mode number.
        /// </summary>
        Mode2 = 2,
        Mode3,
        Mode4,
        Mode5,
        Mode6
    }

    /// <summary>
    /// Used to specify the MicroPDF417 version
    /// </summary>
    public enum MicroPdf417Version
    {
        /// <summary>
        /// Names give columns by rows. Auto picks the version.
        /// </summary>
        Auto,
        V1X11,
        V1X14,
        V1X17,
        V1X20,
        V1X24,
        V1X28,
        V2X8,
        V2X11,
        V2X14,
        V2X17,
        V2X20,
        V2X23,
        V2X26,
        V3X6,
        V3X8,
        V3X10,
        V3X12,
        V3X15,
        V3X20,
        V3X26,
        V3X32,
        V3X38,
        V3X44,
        V4X4,
        V4X6,
        V4X8,
        V4X10,
        V4X12,
        V4X15,
        V4X20,
        V4X26,
        V4X32,
        V4X38,
        V4X44
    }

    /// <summary>
    /// Used to specify the Micro QR Code version
    /// </summary>
    public enum MicroQRCodeVersion
    {
        Auto,
        M1,
        M2,
        M3,
        M4
    }

    /// <summary>
    /// Used to specify the MSI checksum
    /// </summary>
    public enum MsiChecksum
    {
        /// <summary>
        /// Selects one or two Mod 10 digits, or Mod 11 followed by Mod 10.
        /// </summary>
        OneMod10,
        TwoMod10,
        Mod11AndMod10
    }

    /// <summary>
    /// Used to specify the PDF417 compaction type
    /// </summary>
    public enum Pdf417CompactionType
    {
        Auto,
        Binary,
        Text,
        Numeric
    }

    /// <summary>
    /// Used to specify the PDF417 error correction level
    /// </summary>
    public enum Pdf417ErrorCorrection
    {
        /// <summary>
        /// Level numbers map to enum values 0..8.
        /// </summary>
        Level0,
        Level1,
        Level2,
        Level3,
        Level4,
        Level5,
        Level6,
        Level7,
        Level8
    }

    /// <summary>
    /// Used to specify the QR Code encoding
    /// </summary>
    public enum QRCodeEncoding
    {
        Auto,
        Numeric,
        AlphaNumeric,
        Kanji,
        Byte
    }

    /// <summary>
    /// Used to specify the QR Code error correction level
    /// </summary>
    public enum QRCodeErrorCorrectionLevel
    {
        L,
        M,
        Q,
        H
    }
    public enum FIM
    {
        /// <summary>
        /// FIM patterns A to D.
        /// </summary>
        A,
        B,
        C,
        D
    }
    /// <summary>
    /// Used to specify the Data Structures that are officially supported by the ISBT128 standard
    /// </summary>
    public enum Isbt128DataStructure
    {
        /// <summary>
        /// DS001 to DS026 follow the numbering of the data structures.
        /// </summary>
        DS001_DonationIdentificationNumber,
        DS002,
        DS003,
        DS004,
        DS005,
        DS006,
        DS007,
        DS008,
        DS009,
        DS010,
        DS011,
        DS012,
        DS013,
        DS014,
        DS015,
        DS016,
        DS017,
        DS018,
        DS019,
        DS020,
        DS021,
        DS022,
        DS023,
        DS024,
        DS025,
        DS026
    }


    /// <summary>
    /// Used to specify the format of the Code128 barcode
    /// </summary>
    public enum Code128
    {
        Auto,
        A,
        B,
        C
    }

    /// <summary>
    /// Used to specify the EAN/UPC supplement (add-on)
    /// </summary>
    public enum Supplement
    {
        None,
        Digits2,
        Digits5
    }

    public enum UpcE { System0, System1 }

    public enum TelepenEncoding { Ascii, Numeric, Alphanumeric }

    public enum QRCodeVersion
    {
        Auto, V1, V2, V3, V4, V5, V6, V7, V8, V9, V10, V11, V12, V13, V14, V15, V16, V17, V18, V19, V20,
        V21, V22, V23, V24, V25, V26, V27, V28, V29, V30, V31, V32, V33, V34, V35, V36, V37, V38, V39, V40
    }

    /// <summary>
    /// Used to specify the barcode symbology
    /// </summary>
    public enum Symbology
    {
        Code39, Codabar, Code11, Code128, SwissPostParcel, Isbt128, HibcLic128, HibcPas128, UspsPicCode128,
        AustraliaPostDomesticEParcelBarcode, Code16k, HibcLic39, HibcPas39, DanishPostal39,
        FrenchPostal39AR, Code93, DataMatrix, Semacode, Ean13, Isbn, Jan13, Ean99, Issn, Ismn, Ean13CCA,
        Ean13CCB, Ean8, EanVelocity, Jan8, Ean8CCA, Ean8CCB, Industrial2of5, Matrix2of5, Interleaved2of5,
        DeutschePostLeitcode, DeutschePostIdentcode, UspsTrayLabel, UspsSackLabel, Opc, Itf14,
        ItalianPost25, Msi, Pdf417, CompactPdf417, MacroPdf417, MicroPdf417, Planet, Postnet, UpcA,
        UpcACCA, UpcACCB, UpcE, UpcECCA, UpcECCB, UccEan128, Sscc18, Scc14, UspsPicUccEan128,
        FedExGround96, VicsBol, VicsScacPro, GS1128, UspsIntelligentMailContainerBarcode, UccEan128CCA,
        UccEan128CCB, UccEan128CCC, GS1128CCA, GS1128CCB, GS1128CCC, UspsOneCode4CB, UspsIntelligentMail,
        RoyalMail, RoyalTpgPostKix, SingaporePost, AustraliaPost, Pzn, NumlyNumber, QRCode, UspsFim,
        UspsHorizontalBars, Telepen, Pharmacode, Code32, AztecCode, EanUpcAddOn2, EanUpcAddOn5,
        GS1DataBarOmnidirectional, GS1DataBar14, Rss14, GS1DataBarTruncated, GS1DataBar14Truncated,
        Rss14Truncated, GS1DataBarOmnidirectionalCCA, GS1DataBar14CCA, Rss14CCA,
        GS1DataBarOmnidirectionalCCB, GS1DataBar14CCB, Rss14CCB, GS1DataBarTruncatedCCA,
        GS1DataBar14TruncatedCCA, Rss14TruncatedCCA, GS1DataBarTruncatedCCB, GS1DataBar14TruncatedCCB,
        Rss14TruncatedCCB, GS1DataBarStacked, GS1DataBar14Stacked, Rss14Stacked, GS1DataBarStackedCCA,
        GS1DataBar14StackedCCA, Rss14StackedCCA, GS1DataBarStackedCCB, GS1DataBar14StackedCCB,
        Rss14StackedCCB, GS1DataBarStackedOmnidirectional, GS1DataBar14StackedOmnidirectional,
        Rss14StackedOmnidirectional, GS1DataBarStackedOmnidirectionalCCA,
        GS1DataBar14StackedOmnidirectionalCCA, Rss14StackedOmnidirectionalCCA,
        GS1DataBarStackedOmnidirectionalCCB, GS1DataBar14StackedOmnidirectionalCCB,
        Rss14StackedOmnidirectionalCCB, GS1DataBarLimited, RssLimited, GS1DataBarLimitedCCA, RssLimitedCCA,
        GS1DataBarLimitedCCB, RssLimitedCCB, GS1DataBarExpanded, RssExpanded, GS1DataBarExpandedCCA,
        RssExpandedCCA, GS1DataBarExpandedCCB, RssExpandedCCB, GS1DataBarExpandedStacked,
        RssExpandedStacked, GS1DataBarExpandedStackedCCA, RssExpandedStackedCCA,
        GS1DataBarExpandedStackedCCB, RssExpandedStackedCCB, MaxiCode, MicroQRCode, IATA2of5,
        KodakPatchCode, GS1DataMatrix, MICRE13B
    }
}
