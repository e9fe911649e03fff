/*
 * Public enumerations, each marked Expressionable, that configure barcode rendering: how an error
 * is shown, how the symbol is sized and aligned, which shapes finder patterns and modules take,
 * and which Aztec symbol size is used. Several members are aliases that share an underlying value
 * with another member.
 */
namespace Neodynamic.SDK.Printing
{
    [Expressionable]
    public enum BarcodeErrorBehavior
    {
        BlankImage = 0,
        RenderError = 1,
        ThrowException = 2,
        Hide = 3,
        NoReasonDesc = 4
    }

    [Expressionable]
    public enum BarcodeSizing
    {
        None,
        Fill,
        FitProportional,
        AutoSize,
        // spellings the item and the editors use
        FixedAsConfigured = None,
        /// <summary>
        /// Fit and FitSmallSide equal FitProportional, so parsing any of the three names gives the
        /// same value, and ToString on that value may print any one of the names.
        /// </summary>
        Fit = FitProportional,
        FitSmallSide = FitProportional,
    }

    [Expressionable]
    public enum BarcodeAlignment
    {
        /// <summary>
        /// Each value is a distinct bit: the hex digit marks the row (ones for top, sixteens for
        /// middle, 256s for bottom), and 1, 2 or 4 within that digit marks left, center or right.
        /// </summary>
        TopLeft = 0x0001,
        TopCenter = 0x0002,
        TopRight = 0x0004,
        MiddleLeft = 0x0010,
        MiddleCenter = 0x0020,
        MiddleRight = 0x0040,
        BottomLeft = 0x0100,
        BottomCenter = 0x0200,
        BottomRight = 0x0400,
    }

    [Expressionable]
    public enum ArtFinderShape
    {
        Rect,
        RoundRect,
        Circle,
        /// <summary>
        /// Default is an alias of Rect, so both are 0.
        /// </summary>
        Default = Rect
    }

    [Expressionable]
    public enum ArtModuleShape
    {
        Rect,
        RoundRect,
        Dot,
        Circle,
        ZebraHorizontal,
        ZebraVertical,
        Diamond,
        Default = Rect
    }

    [Expressionable]
    public enum AztecCodeFormat
    {
        /// <summary>
        /// Auto is 0 and the fixed sizes follow in ascending order from 1, with compact and
        /// full-range formats interleaved, so the number alone does not tell them apart.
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
}
