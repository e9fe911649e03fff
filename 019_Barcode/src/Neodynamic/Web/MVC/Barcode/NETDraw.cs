/*
 * Declares enums for the barcode namespace: text placement above or below the bars, art finder and
 * module shapes, and Aztec Code formats. Each member has an explicit number, so moving it in the
 * source does not change its value.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Neodynamic.Web.MVC.Barcode
{
    /// <summary>
    /// Values 0 to 3 are the Above variants and 4 to 7 the Below ones, in the same Center, Left,
    /// Right, Justify order. Subtracting 4 maps a Below member to its Above one: BelowRight 6 − 4 =
    /// 2, AboveRight.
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
    /// Circle is 2 here but 3 in ArtModuleShape, so the two enums cannot be cast into each other.
    /// </summary>
    public enum ArtFinderShape
    {
        Rect = 0,
        RoundRect = 1,
        Circle = 2,
    }

    public enum ArtModuleShape
    {
        Rect = 0,
        RoundRect = 1,
        Dot = 2,
        Circle = 3,
        ZebraHorizontal = 4,
        ZebraVertical = 5,
        Diamond = 6,
    }

    /// <summary>
    /// The numbers rise with symbol size: C19X19 is 2 and C19X19Compact is 3.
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
}
