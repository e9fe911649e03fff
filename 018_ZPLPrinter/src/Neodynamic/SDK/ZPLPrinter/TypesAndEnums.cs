/*
 * Measures text with SkiaSharp paints and declares the shared enums, interfaces and delegates used
 * across the ZPL rendering and printing code. FontMetricsHelper's height helpers all go through
 * MeasureTextBox when the typeface has the sample glyphs, and fall back to the paint's FontMetrics
 * when it does not. Because MeasureTextBox turns on SubpixelText on the paint it is given, every
 * helper leaves the caller's paint in that state. The value interfaces layer on each other:
 * IValue<T> extends IValueHolder and IRefreshable, and IValueSequence<T> extends
 * ISequenceProvider, whose GetItems hands back an IValueHolder.
 */
using Neodynamic.SDK.ZPLPrinter;
using Neodynamic.SDK.ZPLPrinter.Printing;
using SkiaSharp;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

/// <summary>
/// Static text-measuring helpers. Every height method takes an SKPaint that is already set up with
/// the typeface and size to measure.
/// </summary>
internal sealed class FontMetricsHelper {
    /// <summary>
    /// Returns the glyph bounds of the text, widened by 2 units of padding plus an allowance for
    /// edge spaces, because SkiaSharp's bounds measurement leaves edge spaces out of the ink box.
    /// </summary>
    internal static SKRect MeasureTextBox(string text, SKPaint paint) {
        paint.SubpixelText = true;
        int leadingSpaces = text.Length - text.TrimStart(' ').Length;
        // Whitespace-only text counts its spaces once, as leading spaces, so "   " gives 3 + 0
        // rather than 3 + 3.
        float trailingSpaces = string.IsNullOrWhiteSpace(text) ? 0f : text.Length - text.TrimEnd(' ').Length;
        float extraWidth = 0f;
        SKRect bounds = SKRect.Empty;
        if (leadingSpaces > 0 || trailingSpaces > 0f) {
            // The width of one space is taken as the difference between two measured sample
            // strings, then multiplied by the space count. For example, "  ab " gives 2 + 1 = 3
            // spaces.
            extraWidth = (paint.MeasureText(StringTable.Get(-1373904674)) - paint.MeasureText(StringTable.Get(-1373936254))) * (leadingSpaces + trailingSpaces);
        }

        paint.MeasureText(text, ref bounds);
        // Only Size changes, so Left and Top stay at the measured glyph origin while Right grows
        // by the space allowance plus 2.
        bounds.Size = new SKSize(bounds.Width + extraWidth + 2f, bounds.Height);
        return bounds;
    }

    /// <summary>
    /// Copies str and drops every character found in chars, keeping the order. Each character is
    /// looked up linearly in the list, and an empty str gives an empty result.
    /// </summary>
    internal static string RemoveChars(string str, List<char> chars) {
        var sb = new StringBuilder();
        int len = str.Length;
        for (int i = 0; i < len; i++) {
            if (!chars.Contains(str[i]))
                sb.Append(str[i]);
        }

        return sb.ToString();
    }

    /// <summary>
    /// Prefers the measured height of a sample string over the font's declared metric when the
    /// typeface can draw it. Skia reports Ascent as negative above the baseline, so the fallback
    /// takes its absolute value.
    /// </summary>
    internal static float GetAscentHeight(SKPaint paint) {
        if (paint.Typeface != null && paint.Typeface.ContainsGlyphs(StringTable.Get(-1373904755))) {
            return MeasureTextBox(StringTable.Get(-1373904755), paint).Height;
        }

        return Math.Abs(paint.FontMetrics.Ascent);
    }

    /// <summary>
    /// Works the same way as GetAscentHeight, but with a different sample string and
    /// FontMetrics.CapHeight as the fallback.
    /// </summary>
    internal static float GetCapHeight(SKPaint paint) {
        if (paint.Typeface != null && paint.Typeface.ContainsGlyphs(StringTable.Get(-1373933393))) {
            return MeasureTextBox(StringTable.Get(-1373933393), paint).Height;
        }

        return Math.Abs(paint.FontMetrics.CapHeight);
    }

    /// <summary>
    /// Finds the descent as the extra height gained by appending a second string to the base
    /// sample. Families outside the listed seven double that value, so a combined height of 30 over
    /// a base of 22 gives 8, which becomes 16 for an unlisted family.
    /// </summary>
    internal static float GetDescentOffset(SKPaint paint) {
        if (paint.Typeface != null && paint.Typeface.ContainsGlyphs(StringTable.Get(-1373904715))) {
            string baseText = StringTable.Get(-1373933393);
            SKRect combinedBox = MeasureTextBox(baseText + StringTable.Get(-1373904736), paint);
            float combinedHeight = combinedBox.Height;
            SKRect baseBox = MeasureTextBox(baseText, paint);
            float descent = combinedHeight - baseBox.Height;
            float factor = 1f;
            string family = paint.Typeface.FamilyName;
            if (family != StringTable.Get(-1373904722)
                && family != StringTable.Get(-1373904807)
                && family != StringTable.Get(-1373904824)
                && family != StringTable.Get(-1373904773)
                && family != StringTable.Get(-1373904790)
                && family != StringTable.Get(-1373904875)
                && family != StringTable.Get(-1373904892)) {
                factor = 2f;
            }

            return descent * factor;
        }

        // Fallback when the typeface is null or lacks the checked glyphs; the font's declared
        // descent is used as is.
        return Math.Abs(paint.FontMetrics.Descent);
    }

    /// <summary>
    /// Yields Unicode code points rather than UTF-16 units. A surrogate pair advances the index by
    /// two, so "a😀" yields 0x61 and then 0x1F600. The method is lazy, and char.ConvertToUtf32
    /// throws on a lone surrogate only when enumeration reaches it.
    /// </summary>
    internal static IEnumerable<int> EnumerateCodePoints(string text) {
        for (int i = 0; i < text.Length; i += char.IsSurrogatePair(text, i) ? 2 : 1) {
            yield return char.ConvertToUtf32(text, i);
        }
    }
}

/// <summary>
/// Each member has an explicit number, so the stored values stay fixed even if members are
/// reordered. Auto = 0 is the default value.
/// </summary>
internal enum ModuleShape { Auto = 0, V1X11 = 1, V1X14 = 2, V1X17 = 3, V1X20 = 4, V1X24 = 5, V1X28 = 6, V2X8 = 7, V2X11 = 8, V2X14 = 9, V2X17 = 10, V2X20 = 11, V2X23 = 12, V2X26 = 13, V3X6 = 14, V3X8 = 15, V3X10 = 16, V3X12 = 17, V3X15 = 18, V3X20 = 19, V3X26 = 20, V3X32 = 21, V3X38 = 22, V3X44 = 23, V4X4 = 24, V4X6 = 25, V4X8 = 26, V4X10 = 27, V4X12 = 28, V4X15 = 29, V4X20 = 30, V4X26 = 31, V4X32 = 32, V4X38 = 33, V4X44 = 34 }

internal interface IRefreshable { void Refresh(); }

internal enum CaptionPlacement { AboveCenter, AboveLeft, AboveRight, AboveJustify, BelowCenter, BelowLeft, BelowRight, BelowJustify }

/// <summary>
/// Auto is 0 and is therefore the default value of this enum.
/// </summary>
internal enum VariantKind { Auto = 0, M1 = 1, M2 = 2, M3 = 3, M4 = 4 }

internal interface ISequenceProvider { IValueHolder GetItems(); }

internal enum EccLevel { L = 0, M = 1, Q = 2, H = 3 }

/// <summary>
/// Groups a sequence number with one SN, one SF and one FD command object. It has plain fields and
/// no logic of its own.
/// </summary>
internal sealed class SerialBinding {
    internal int sequence;
    internal ZPLCmdSN snCommand;
    internal ZPLCmdSF sfCommand;
    internal ZPLCmdFD fdCommand;
}

internal enum OrientationMode { Deg0, Deg90, Deg180, Deg270 }

internal interface IStreamReader { int Read(byte[] buffer, int offset, int count); }

/// <summary>
/// RssLimited is pinned to 80 and Ean14 to 147, and the members after each pin count up from it.
/// Inserting a member before a pin changes the values of the members between it and that pin, but
/// not the pinned values themselves.
/// </summary>
internal enum BarcodeSymbology { Codabar, Code11, Code16k, Code39, Code93, Code128, DataMatrix, Ean8, Ean13, Industrial2of5, Interleaved2of5, Isbn, Msi, Pdf417, Planet, Postnet, UccEan128, UpcA, UpcE, UspsOneCode4CB, RoyalMail, AustraliaPost, RoyalTpgPostKix, Sscc18, Pzn, DeutschePostLeitcode, DeutschePostIdentcode, UspsTrayLabel, UspsSackLabel, EanVelocity, SingaporePost, Jan8, Jan13, SwissPostParcel, Opc, Ean99, Itf14, Scc14, Issn, Ismn, NumlyNumber, QRCode, UspsFim, UspsHorizontalBars, Telepen, Pharmacode, Semacode, Code32, UspsPicUccEan128, FedExGround96, AztecCode, CompactPdf417, MacroPdf417, MicroPdf417, VicsBol, VicsScacPro, ItalianPost25, Isbt128, HibcLic39, HibcLic128, HibcPas39, HibcPas128, UspsIntelligentMail, EanUpcAddOn2, EanUpcAddOn5, UspsPicCode128, GS1DataBarOmnidirectional, GS1DataBar14, Rss14, GS1DataBarTruncated, GS1DataBar14Truncated, Rss14Truncated, GS1DataBarStacked, GS1DataBar14Stacked, Rss14Stacked, GS1DataBarStackedOmnidirectional, GS1DataBar14StackedOmnidirectional, Rss14StackedOmnidirectional, GS1DataBarLimited, RssLimited = 80, GS1DataBarExpanded, RssExpanded, GS1DataBarExpandedStacked, RssExpandedStacked, GS1128, MaxiCode, MicroQRCode, Matrix2of5, DanishPostal39, FrenchPostal39AR, IATA2of5, AustraliaPostDomesticEParcelBarcode, UspsIntelligentMailContainerBarcode, KodakPatchCode, GS1DataMatrix, Ean13CCA, Ean13CCB, Ean8CCA, Ean8CCB, UpcACCA, UpcACCB, UpcECCA, UpcECCB, UccEan128CCA, UccEan128CCB, UccEan128CCC, GS1128CCA, GS1128CCB, GS1128CCC, GS1DataBarOmnidirectionalCCA, GS1DataBar14CCA, Rss14CCA, GS1DataBarOmnidirectionalCCB, GS1DataBar14CCB, Rss14CCB, GS1DataBarTruncatedCCA, GS1DataBar14TruncatedCCA, Rss14TruncatedCCA, GS1DataBarTruncatedCCB, GS1DataBar14TruncatedCCB, Rss14TruncatedCCB, GS1DataBarLimitedCCA, RssLimitedCCA, GS1DataBarLimitedCCB, RssLimitedCCB, GS1DataBarStackedCCA, GS1DataBar14StackedCCA, Rss14StackedCCA, GS1DataBarStackedCCB, GS1DataBar14StackedCCB, Rss14StackedCCB, GS1DataBarStackedOmnidirectionalCCA, GS1DataBar14StackedOmnidirectionalCCA, Rss14StackedOmnidirectionalCCA, GS1DataBarStackedOmnidirectionalCCB, GS1DataBar14StackedOmnidirectionalCCB, Rss14StackedOmnidirectionalCCB, GS1DataBarExpandedCCA, RssExpandedCCA, GS1DataBarExpandedCCB, RssExpandedCCB, GS1DataBarExpandedStackedCCA, RssExpandedStackedCCA, GS1DataBarExpandedStackedCCB, RssExpandedStackedCCB, Ean14 = 147, Dun14Itf, Dun14Ean, GS1QRCode, Ppn, IFAsecurPharm, DhlAwb, HibcLicDataMatrix, HibcLicQRCode, HibcLicAztecCode, HibcPasDataMatrix, HibcPasQRCode, HibcPasAztecCode, Isbt128DataMatrix, DeutschePostResponsePlusPostMatrix, DeutschePostBzl, UspsIntelligentMailPackageBarcode, HanXinCode, JapanPost, KoreaPost, DataLogic2of5, MailmarkCMDM, Mailmark4StateC, Mailmark4StateL, DotCode, GS1AztecCode, SwissQRCode, Pharmacode2D, ChannelCode, JABCode, Plessey, Code49, CodablockF, Tlc39 }

/// <summary>
/// Auto = 0 and AutoDMRE = 1 come first. The standard square and rectangular sizes use 2 to 31, and
/// the DMRE sizes use 32 to 43.
/// </summary>
internal enum MatrixDimensions { Auto = 0, AutoDMRE = 1, C10X10 = 2, C12X12 = 3, C8X18 = 4, C14X14 = 5, C8X32 = 6, C16X16 = 7, C12X26 = 8, C18X18 = 9, C20X20 = 10, C12X36 = 11, C22X22 = 12, C16X36 = 13, C24X24 = 14, C26X26 = 15, C16X48 = 16, C32X32 = 17, C36X36 = 18, C40X40 = 19, C44X44 = 20, C48X48 = 21, C52X52 = 22, C64X64 = 23, C72X72 = 24, C80X80 = 25, C88X88 = 26, C96X96 = 27, C104X104 = 28, C120X120 = 29, C132X132 = 30, C144X144 = 31, DMRE8X48 = 32, DMRE8X64 = 33, DMRE12X64 = 34, DMRE24X32 = 35, DMRE26X32 = 36, DMRE24X36 = 37, DMRE16X64 = 38, DMRE26X40 = 39, DMRE24X48 = 40, DMRE26X48 = 41, DMRE24X64 = 42, DMRE26X64 = 43 }

/// <summary>
/// Adds a typed GetValue that hides the object-returning one from IValueHolder, so implementers
/// have to provide both.
/// </summary>
internal interface IValue<T> : IValueHolder, IRefreshable {
    [global::System.Runtime.CompilerServices.SpecialName] new T GetValue();
}

internal interface FilterBase { bool Accepts(SerializableItem item); }

internal interface IValueHolder { bool HasValue(); object GetValue(); void Reset(); }

internal enum ProcessMode { BUFFER, PROCESS, SKIP }

/// <summary>
/// No values are assigned, so Auto is 0 and each size follows in order, starting with C15X15Compact
/// at 1.
/// </summary>
internal enum AztecOptions { Auto, C15X15Compact, C19X19, C19X19Compact, C23X23, C23X23Compact, C27X27, C27X27Compact, C31X31, C37X37, C41X41, C45X45, C49X49, C53X53, C57X57, C61X61, C67X67, C71X71, C75X75, C79X79, C83X83, C87X87, C91X91, C95X95, C101X101, C105X105, C109X109, C113X113, C117X117, C121X121, C125X125, C131X131, C135X135, C139X139, C143X143, C147X147, C151X151 }

/// <summary>
/// Narrows ISequenceProvider so that a sequence also exposes its items as a typed IValue&lt;T&gt;.
/// </summary>
internal interface IValueSequence<T> : ISequenceProvider { IValue<T> GetEnumerator(); }

internal enum Mode { Alpha, Beta, Gamma, Delta }

namespace Neodynamic.SDK.ZPLPrinter
{
    public delegate void PrinterControlEventHandler(object sender, PrinterControlEventArgs e);
    public delegate void RenderEventHandler(object sender, RenderEventArgs e);
    /// <summary>
    /// None is 0 and therefore the default; XY is its own member rather than a bit combination of X
    /// and Y.
    /// </summary>
    public enum Flip
    {
        None,
        X,
        Y,
        XY
    }
    /// <summary>
    /// Values follow declaration order, from PNG = 0 to PCL = 8.
    /// </summary>
    public enum RenderOutputFormat
    {
        PNG,
        JPG,
        PDF,
        PCX,
        GRF,
        EPL,
        FP,
        NV,
        PCL
    }
    /// <summary>
    /// None is 0 and is the default; the other members name the turn and, where stated, its
    /// direction.
    /// </summary>
    public enum RenderOutputRotation
    {
        None,
        Rot90Clockwise,
        Rot180,
        Rot270Clockwise
    }
    /// <summary>
    /// The command identifiers have implicit sequential values, so inserting a member shifts the
    /// number of every member after it.
    /// </summary>
    public enum ZPL
    {
        XA,
        XZ,
        LH,
        PW,
        LL,
        FD,
        FO,
        FH,
        MU,
        PO,
        PM,
        LR,
        FW,
        FP,
        FT,
        BY,
        B0,
        B1,
        B2,
        B3,
        B4,
        B5,
        B7,
        B8,
        B9,
        BA,
        BB,
        BC,
        BD,
        BE,
        BF,
        BI,
        BJ,
        BK,
        BL,
        BM,
        BO,
        BP,
        BQ,
        BR,
        BS,
        BT,
        BU,
        BX,
        BZ,
        CF,
        A,
        AAt,
        CI,
        GS,
        FB,
        FS,
        GB,
        GC,
        GD,
        GE,
        GF,
        PQ,
        TB,
        FR,
        DG,
        XG,
        DU,
        DY,
        IM,
        IL,
        IS,
        LT,
        LS,
        MC,
        CW,
        WC,
        CC,
        CD,
        CT,
        PA,
        JR,
        FV,
        DF,
        XF,
        FN,
        EG,
        ID,
        TO,
        RF,
        RQ,
        WF,
        WT,
        SN,
        SF,
        FM,
        FC,
        SL,
        SO,
        ST,
        FA,
        DB,
        FL,
        PR,
        HB,
        HD,
        HI,
        HM,
        HQ,
        HS,
        JA,
        JC,
        JG,
        JL,
        JS,
        PP,
        PS,
        SD,
        TA,
        WQ
    }

    namespace Printing
    {
        /// <summary>
        /// The numbers line up with System.IO.Ports.Handshake for the same names, None = 0 through
        /// RequestToSendXOnXOff = 3.
        /// </summary>
        public enum SerialPortHandshake
        {
            None,
            XOnXOff,
            RequestToSend,
            RequestToSendXOnXOff
        }

        /// <summary>
        /// The numbers line up with System.IO.Ports.Parity, None = 0 through Space = 4.
        /// </summary>
        public enum SerialPortParity
        {
            None,
            Odd,
            Even,
            Mark,
            Space
        }

        /// <summary>
        /// The numbers line up with System.IO.Ports.StopBits, and OnePointFive = 3 comes after Two.
        /// </summary>
        public enum SerialPortStopBits
        {
            None,
            One,
            Two,
            OnePointFive
        }

        /// <summary>
        /// None is last here, with value 6, so the default value of this enum is USB, not None.
        /// </summary>
        public enum CommunicationType
        {
            USB,
            Serial,
            Parallel,
            Network,
            PrinterDriver,
            Stream,
            None
        }
    }
}
