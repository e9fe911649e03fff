/*
 * Applies one stored report property at a time to a BarcodeGenerator2 by branching on the property
 * name. Four text-valued names are passed through as written. Every other name is skipped when its
 * text is an expression. Otherwise its text is parsed by a small helper chosen by the value's kind
 * (bool, int, double, float, size in inches, enum or color), and then one setter is called. The
 * number and bool helpers turn unreadable text into the type's default, while enum parsing throws.
 * Names that match no case, and null text, leave the generator untouched, so callers can pass
 * every property without filtering.
 */
using System;
using System.Globalization;
using Microsoft.ReportingServices.RdlObjectModel;

namespace Neodynamic.ReportingServices
{
    /// <summary>
    /// The report item's custom properties, as the report stores them (text), applied to the
    /// barcode engine. The designer's properties and the report server item both go through here,
    /// so a property means the same at design time and in the rendered report. Sizes are RDL sizes
    /// ("0.5in"); the engine works in inches. Names that only the designer or the item itself read
    /// (Dpi, ImageFormat, ErrorBehavior, BarcodeAlignment, the code text alignment...) change
    /// nothing here. An expression ("=...") is applied only to the text values; elsewhere it waits
    /// for the report server to evaluate it.
    /// </summary>
    internal static class BarcodeProperties
    {
        /// <summary>
        /// Callers invoke this once per property, and each call only sets a value, so the last call
        /// for a given setter wins. Symbology and SymbologyExpression both call SetBarcodeType, so
        /// whichever is applied later decides the type, except that an empty SymbologyExpression is
        /// skipped.
        /// </summary>
        internal static void Apply(BarcodeGenerator2 g, string name, string text)
        {
            // Null text returns before any setter is called, so the generator keeps its current
            // value. Empty text is not caught here and still reaches the setters and parsers
            // below.
            if (text == null)
                return;
            // Computed once up front, but only the second switch depends on it, because the four
            // text names return before it is checked.
            bool expression = ReportExpression.IsExpressionString(text);
            // Returning here skips the expression test and the second switch entirely, so none of
            // these four names is ever parsed.
            switch (name)
            {
                // Text values: an expression is shown as written at design time.
                case "Code": g.SetValue(text); return;
                case "Text": g.SetDecodedText(text); return;
                case "HumanReadableText": g.SetEncodedDisplay(text); return;
                case "EanUpcSupplementCode": g.SetSupplementText(text); return;
            }
            // Parsing an expression as a bool, number, size or enum would fail or yield a default,
            // so such values leave the generator unchanged until evaluated text is applied.
            if (expression)
                return;
            // There is no default case, so an unknown or misspelled name is silently ignored. Each
            // case sends its parsed value to one BarcodeGenerator2 setter. What the value changes
            // is decided by that setter, not by the property name, so check the setter before
            // reusing or renaming a case.
            switch (name)
            {
                case "AntiAlias": g.SetShadow(Bool(text)); break;
                case "AutoSize": g.SetAutoSize(Bool(text)); break;
                // Colors are parsed by Simplifier.ParseColor, the same parser that feeds the eight
                // Pharmacode2D color fields below.
                case "BarColor": g.SetTextColor(Simplifier.ParseColor(text)); break;
                case "BarHeight": g.SetXDimension(Inches(text)); break;
                // Read as a plain double, not through Inches, so a unit suffix such as "in" makes
                // parsing fail and 0 is set.
                case "BarRatio": g.SetOffset(Double(text)); break;
                case "BarWidth": g.SetHeight(Inches(text)); break;
                case "BottomMargin": g.SetLeftPadding(Inches(text)); break;
                // Enum text is matched against member names without regard to case. Text that
                // matches no member throws out of Apply, unlike the numeric and bool cases.
                case "CodabarStartChar": g.SetCodabarStart(Enum<CodabarStartStopChar>(text)); break;
                case "CodabarStopChar": g.SetCodabarStop(Enum<CodabarStartStopChar>(text)); break;
                case "Code128CharSet": g.SetCode128Variant(Enum<Code128>(text)); break;
                case "Code16kMode": g.SetCode16kVariant(Enum<Code16k>(text)); break;
                case "DataMatrixEncoding": g.SetDmEncoding(Enum<DataMatrixEncoding>(text)); break;
                case "DataMatrixFormat": g.SetDmFormat(Enum<DataMatrixFormat>(text)); break;
                case "DataMatrixModuleSize": g.SetDataMatrixSize(Inches(text)); break;
                case "DataMatrixProcessTilde": g.SetGuardBars(Bool(text)); break;
                case "DisplayChecksum": g.SetOutline(Bool(text)); break;
                case "DisplayCode": g.SetBordered(Bool(text)); break;
                case "DisplayStartStopChar": g.SetAddChecksum(Bool(text)); break;
                case "AddChecksum": g.SetHasQuietZone(Bool(text)); break;
                case "EanUpcSupplement": g.SetSupplementKind(Enum<Supplement>(text)); break;
                case "EanUpcSupplementSeparation": g.SetSupplementHeight(Inches(text)); break;
                case "EanUpcSupplementTopMargin": g.SetSupplementGap(Inches(text)); break;
                case "Extended": g.SetUseChecksum(Bool(text)); break;
                case "GuardBar": g.SetTextBelow(Bool(text)); break;
                case "GuardBarHeight": g.SetThickness(Inches(text)); break;
                // An unparsable count becomes 0 and is still passed to the setter; there is no
                // range check here.
                case "Pdf417Columns": g.SetPdfColumns(Int(text)); break;
                case "Pdf417Rows": g.SetPdfRows(Int(text)); break;
                case "Pdf417CompactionType": g.SetPdfCompaction(Enum<Pdf417CompactionType>(text)); break;
                case "Pdf417ErrorCorrectionLevel": g.SetPdfErrorCorrection(Enum<Pdf417ErrorCorrection>(text)); break;
                case "Pdf417Truncated": g.SetPdfCompact(Bool(text)); break;
                case "PlanetHeightShortBar": g.SetPlanetGap(Inches(text)); break;
                case "PlanetHeightTallBar": g.SetPlanetBottomPadding(Inches(text)); break;
                case "PostnetHeightShortBar": g.SetGap(Inches(text)); break;
                case "PostnetHeightTallBar": g.SetBottomPadding(Inches(text)); break;
                case "QuietZoneWidth": g.SetClearArea(Inches(text)); break;
                case "Rotate": g.SetRotation(Enum<Rotate>(text)); break;
                case "Symbology": g.SetBarcodeType(Enum<Symbology>(text)); break;
                // The length test exists because Enum.Parse throws ArgumentException on an empty
                // string. An empty SymbologyExpression therefore keeps the type set by Symbology.
                case "SymbologyExpression": if (text.Length > 0) g.SetBarcodeType(Enum<Symbology>(text)); break;
                case "TopMargin": g.SetSpacing(Inches(text)); break;
                case "UpcESystem": g.SetUpcEVariant(Enum<UpcE>(text)); break;
                case "BearerBarStyle": g.SetBearerBar(Enum<BearerBarStyle>(text)); break;
                case "BearerBarWidth": g.SetBearerBarWidth(Inches(text)); break;
                case "DisplayLightMarginIndicator": g.SetCompact(Bool(text)); break;
                case "Postal4StateAddStartStopChar": g.SetShortened(Bool(text)); break;
                case "Postal4StateTrackerBarHeight": g.SetBarWidthA(Inches(text)); break;
                case "Postal4StateTrackerBarWidth": g.SetBarWidthB(Inches(text)); break;
                case "Postal4StateBarsSpacing": g.SetBarWidthC(Inches(text)); break;
                case "QRCodeModuleSize": g.SetQuietZone(Inches(text)); break;
                case "QRCodeEncoding": g.SetQrEncoding(Enum<QRCodeEncoding>(text)); break;
                case "QRCodeErrorCorrectionLevel": g.SetQrErrorCorrection(Enum<QRCodeErrorCorrectionLevel>(text)); break;
                case "QRCodeVersion": g.SetQrVersion(Enum<QRCodeVersion>(text)); break;
                case "QRCodeMask": g.SetQrMask(Enum<QRCodeMask>(text)); break;
                // Encoding names are passed as raw text, with no check here that the name exists.
                case "QRCodeByteEncodingName": g.SetQrCharset(text); break;
                case "QRCodeProcessTilde": g.SetHasLinearCheck(Bool(text)); break;
                case "UspsFimPattern": g.SetFimType(Enum<FIM>(text)); break;
                case "UspsHorizontalBarsCount": g.SetHorizontalBarsCount(Int(text)); break;
                case "TelepenEncoding": g.SetTelepenMode(Enum<TelepenEncoding>(text)); break;
                case "PharmacodeThinBarWidth": g.SetFirstGap(Inches(text)); break;
                case "PharmacodeThickBarWidth": g.SetSecondGap(Inches(text)); break;
                case "PharmacodeBarsSpacing": g.SetThirdGap(Inches(text)); break;
                case "AztecCodeErrorCorrection": g.SetModuleWidth(Int(text)); break;
                case "AztecCodeFormat": g.SetAztecFormat(Enum<AztecCodeFormat>(text)); break;
                case "AztecCodeModuleSize": g.SetDataMatrixQuiet(Inches(text)); break;
                case "AztecCodeRune": g.SetAztecCorrection(Int(text)); break;
                case "AztecCodeByteEncodingName": g.SetHeader(text); break;
                case "AztecCodeProcessTilde": g.SetAztecCompact(Bool(text)); break;
                case "HibcFormatHumanReadableText": g.SetHibcMode(Bool(text)); break;
                case "HibcUseIsoIec15434Encoding": g.SetHibcFormat(Bool(text)); break;
                case "Isbt128DataStructure": g.SetIsbtStructure(Enum<Isbt128DataStructure>(text)); break;
                case "MicroPdf417Version": g.SetMicroPdfVersion(Enum<MicroPdf417Version>(text)); break;
                case "Pdf417AspectRatio": g.SetPdf417Ratio(Double(text)); break;
                case "Pdf417FileId": g.SetMacroFileName(text); break;
                case "Pdf417SegmentCount": g.SetMacroSegmentCount(Int(text)); break;
                case "Pdf417SegmentIndex": g.SetMacroSegmentIndex(Int(text)); break;
                case "Pdf417ByteEncodingName": g.SetPdf417Segment(text); break;
                case "Pdf417ProcessTilde": g.SetArtShaded(Bool(text)); break;
                case "UseQuietZoneForText": g.SetShowHumanReadable(Bool(text)); break;
                case "BarWidthAdjustment": g.SetModuleSize(Double(text)); break;
                case "MaxiCodeMode": g.SetMaxiMode(Enum<MaxiCodeModes>(text)); break;
                case "MaxiCodeProcessTilde": g.SetMaxiCodeFullSymbol(Bool(text)); break;
                case "MaxiCodeSymbolCount": g.SetMaxiCodeStructure(Int(text)); break;
                case "MaxiCodeSymbolIndex": g.SetMaxiCodeSecurity(Int(text)); break;
                case "MaxiCodeDrawPixelBasedSymbol": g.SetShowLogo(Bool(text)); break;
                case "MicroQRCodeVersion": g.SetMicroQrVersion(Enum<MicroQRCodeVersion>(text)); break;
                case "MsiChecksum": g.SetChecksumMode(Enum<MsiChecksum>(text)); break;
                case "SegmentsPerRow": g.SetMaxiCodeSize(Int(text)); break;
                case "DataMatrixByteEncodingName": g.SetEncoding(text); break;
                case "DataMatrixFileId": g.SetDataMatrixFileId(text); break;
                case "DataMatrixSymbolCount": g.SetDataMatrixSegmentCount(Int(text)); break;
                case "DataMatrixSymbolIndex": g.SetDataMatrixSegmentIndex(Int(text)); break;
                case "DataMatrixIncludeRectFormatsInAutoMode": g.SetDotCheck(Bool(text)); break;
                case "MICRCharHeight": g.SetClearBand(Inches(text)); break;
                // Both MICR lists are handed over as the stored string, unsplit; their separator
                // format is whatever the setter expects.
                case "MICRCharWidths": g.SetCharacterWidths(text); break;
                case "MICRCharSpacing": g.SetSpacingList(text); break;
                case "EanUpcAutoBWAfor1278DigitsEnabled": g.SetDigitsFlag(Bool(text)); break;
                // This is the only float-valued property; float.TryParse failure sets a
                // magnification of 0.
                case "EanUpcMagnificationFactor": g.SetMagnification(Float(text)); break;
                case "CodeFormatPattern": g.SetDataFormat(text); break;
                case "TextFormatPattern": g.SetCaptionFormat(text); break;
                case "SnapsToDevicePixels": g.SetRoundToPixels(Bool(text)); break;
                case "HanXinCodeByteEncodingName": g.SetHanXinText(text); break;
                case "HanXinCodeEncoding": g.SetHanXinEncoding(Enum<HanXinCodeEncoding>(text)); break;
                case "HanXinCodeErrorCorrectionLevel": g.SetHanXinErrorLevel(Enum<HanXinCodeErrorCorrectionLevel>(text)); break;
                case "HanXinCodeVersion": g.SetHanXinVersion(Enum<HanXinCodeVersion>(text)); break;
                case "HanXinCodeModuleSize": g.SetHanXinSize(Inches(text)); break;
                case "HanXinCodeProcessTilde": g.SetHanXinCompliant(Bool(text)); break;
                case "Itf14LeftHMark": g.SetItfStartMark(Enum<ItfHmark>(text)); break;
                case "Itf14RightHMark": g.SetItfStopMark(Enum<ItfHmark>(text)); break;
                case "ArtBarImagePattern": g.SetAdditionalData(text); break;
                case "ArtLogoImage": g.SetSecondaryData(text); break;
                case "ArtLogoImagePosition": g.SetLogoPlacement(Enum<LogoPosition>(text)); break;
                // Percentage and opacity are plain integers, so a value such as "50%" fails
                // int.TryParse and sets 0.
                case "ArtLogoImagePercentage": g.SetLogoWidth(Int(text)); break;
                case "ArtLogoImageOpacity": g.SetLogoOpacity(Int(text)); break;
                case "GS1DataStrictValidation": g.SetShowAddOn(Bool(text)); break;
                case "FitProportional": g.SetFitToSize(Bool(text)); break;
                case "DotCodeModuleShape": g.SetDotShape(Enum<DotCodeModuleShape>(text)); break;
                case "DotCodeColumns": g.SetDotColumns(Int(text)); break;
                case "DotCodeRows": g.SetDotRows(Int(text)); break;
                case "DotCodeProcessTilde": g.SetDotInvert(Bool(text)); break;
                case "DotCodeAspectRatio": g.SetDotText(text); break;
                case "Pharmacode2DTriggerMark": g.SetPharmaTrigger(Enum<Pharmacode2DTriggerMark>(text)); break;
                case "Pharmacode2DColorFields": g.SetPharmaColors(Enum<Pharmacode2DColorFields>(text)); break;
                // The eight color fields map in order onto cells 0 to 7, so Field1 sets cell 0 and
                // Field8 sets cell 7.
                case "Pharmacode2DColorField1": g.SetPharmaCell0(Simplifier.ParseColor(text)); break;
                case "Pharmacode2DColorField2": g.SetPharmaCell1(Simplifier.ParseColor(text)); break;
                case "Pharmacode2DColorField3": g.SetPharmaCell2(Simplifier.ParseColor(text)); break;
                case "Pharmacode2DColorField4": g.SetPharmaCell3(Simplifier.ParseColor(text)); break;
                case "Pharmacode2DColorField5": g.SetPharmaCell4(Simplifier.ParseColor(text)); break;
                case "Pharmacode2DColorField6": g.SetPharmaCell5(Simplifier.ParseColor(text)); break;
                case "Pharmacode2DColorField7": g.SetPharmaCell6(Simplifier.ParseColor(text)); break;
                case "Pharmacode2DColorField8": g.SetPharmaCell7(Simplifier.ParseColor(text)); break;
                case "ChannelCode": g.SetChannelPattern(Int(text)); break;
                case "JABCodeColors": g.SetJabColumns(Int(text)); break;
                case "JABCodeModuleSize": g.SetJabHeight(Inches(text)); break;
                case "JABCodeSymbolCount": g.SetJabRows(Int(text)); break;
                // These three JAB values are passed as raw strings, unlike the neighbouring
                // integer properties.
                case "JABCodeSymbolEccLevel": g.SetJabStart(text); break;
                case "JABCodeSymbolPosition": g.SetJabPalette(text); break;
                case "JABCodeSymbolVersion": g.SetJabEnd(text); break;
                case "Tlc39MicroPdf417BarWidth": g.SetTlc39Height(Inches(text)); break;
                case "Tlc39MicroPdf417RowBarHeight": g.SetTlc39Gap(Inches(text)); break;
                case "Code11TwoDigitsChecksum": g.SetCode11Bit(Bool(text)); break;
                case "RectMicroQRCodeVersion": g.SetRectMicroVersion(Enum<RectMicroQRCodeVersion>(text)); break;
                case "UltracodeModuleSize": g.SetUltracodeDensity(Inches(text)); break;
                case "UltracodeErrorCorrection": g.SetUltracodeEcc(Enum<UltracodeErrorCorrection>(text)); break;
                case "ArtModuleShape": g.SetArtModule(Enum<ArtModuleShape>(text)); break;
                case "ArtFinderShape": g.SetArtFinder(Enum<ArtFinderShape>(text)); break;
                case "CodeEncoding": g.SetCharacterEncoding(Enum<CodeEncoding>(text)); break;
            }
        }

        /// <summary>
        /// bool.TryParse accepts "True" or "false" in any case, with surrounding whitespace.
        /// Anything else, such as "1" or "yes", leaves value false, so a bad setting turns a
        /// feature off rather than throwing.
        /// </summary>
        private static bool Bool(string text)
        {
            bool value;
            bool.TryParse(text, out value);
            return value;
        }

        // Numbers are read as LoadValues reads them, in the current culture.
        private static int Int(string text)
        {
            // int.TryParse sets 0 on failure, including out-of-range text such as "3000000000",
            // and that 0 is what the setter receives.
            int value;
            int.TryParse(text, out value);
            return value;
        }

        private static double Double(string text)
        {
            // Failure yields 0. The current culture decides the decimal separator, so "1.5" is
            // read as one and a half only where the point is that separator.
            double value;
            double.TryParse(text, out value);
            return value;
        }

        private static float Float(string text)
        {
            // Same current-culture rules as Double, at single precision; failure yields 0.
            float value;
            float.TryParse(text, out value);
            return value;
        }

        private static double Inches(string text)
        {
            // The stored size is simplified by Simplifier and converted with ToInches, so a stored
            // "0.5in" reaches the setter as 0.5.
            return Simplifier.SimplifyMeasurement(text, 0).ToInches();
        }

        /// <summary>
        /// Enum.Parse is called with ignoreCase true, so text that differs from a member name only
        /// in case matches it. Numeric text such as "3" is accepted even if no member has that
        /// value. Empty or unmatched text throws ArgumentException to Apply's caller.
        /// </summary>
        private static T Enum<T>(string text)
        {
            return (T)System.Enum.Parse(typeof(T), text, true);
        }
    }
}
