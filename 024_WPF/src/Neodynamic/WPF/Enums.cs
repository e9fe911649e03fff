namespace Neodynamic.WPF
{
    /// <summary>
    /// Above values are 0 to 3 and Below values are 4 to 7, each group in the same Center, Left,
    /// Right, Justify order.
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
    /// Each name gives the symbol size in modules, and Compact marks the compact variant of that
    /// size; Auto is 0.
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
    /// Horizontal placement of the symbol, with Left as the default value 0.
    /// </summary>
    public enum BarcodeAlignment
    {
        Left = 0,
        Center = 1,
        Right = 2,
    }

    /// <summary>
    /// Measurement units for barcode dimensions; Inch is the default value 0.
    /// </summary>
    public enum BarcodeUnit
    {
        Inch = 0,
        Millimeter = 1,
        Centimeter = 2,
        Mils = 3,
    }

    public enum BearerBarStyle
    {
        None = 0,
        Frame = 1,
        HorizontalRules = 2,
    }

    public enum CodabarStartStopChar
    {
        A = 0,
        B = 1,
        C = 2,
        D = 3,
    }

    public enum Code128
    {
        Auto = 0,
        A = 1,
        B = 2,
        C = 3,
    }

    public enum Code16k
    {
        Mode0 = 0,
        Mode1 = 1,
        Mode2 = 2,
    }

    public enum FIM
    {
        A = 0,
        B = 1,
        C = 2,
        D = 3,
    }

    /// <summary>
    /// Unlike the barcode units, font units include Pixel and Point.
    /// </summary>
    public enum FontUnit
    {
        Inch = 0,
        Millimeter = 1,
        Pixel = 2,
        Point = 3,
    }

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
    /// Numbering starts at 2 so each value equals its mode number.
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
    /// Each name gives columns by rows, such as V2X8 for 2 columns and 8 rows; Auto is 0.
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
    /// Values 1 to 4 match the M version numbers, with 0 leaving the choice automatic.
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
    /// Choices for the MSI check digits, one or two mod 10 digits or mod 11 then mod 10.
    /// </summary>
    public enum MsiChecksum
    {
        OneMod10 = 0,
        TwoMod10 = 1,
        Mod11AndMod10 = 2,
    }

    public enum Pdf417CompactionType
    {
        Auto = 0,
        Binary = 1,
        Text = 2,
        Numeric = 3,
    }

    /// <summary>
    /// Levels 0 to 8 are stored as their own numbers.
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

    public enum QRCodeEncoding
    {
        Auto = 0,
        Numeric = 1,
        AlphaNumeric = 2,
        Kanji = 3,
        Byte = 4,
    }

    public enum QRCodeErrorCorrectionLevel
    {
        L = 0,
        M = 1,
        Q = 2,
        H = 3,
    }

    /// <summary>
    /// Versions 1 to 40 are stored as their own numbers, and Auto is 0.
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
}
