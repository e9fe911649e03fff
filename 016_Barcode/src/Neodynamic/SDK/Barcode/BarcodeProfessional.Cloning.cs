/*
 * Clone gives callers a new BarcodeProfessional with the same property values as the source. The
 * work happens in CreateCopy. It builds an instance with the parameterless constructor, then reads
 * each setting from this object through its getter and passes it to the new object's setter, one
 * assignment per property. Because the setters do the storing, any checks or side effects they
 * have run again on the copy, in the order the assignments appear. Only the source's getters are
 * called, so cloning does not change the source.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using Neodynamic.SDK.Barcode;

namespace Neodynamic.SDK.Barcode
{
    public partial class BarcodeProfessional: ISerializable, IXmlSerializable, IDisposable, ICloneable
	{
        #region ICloneable Members
        /// <summary>
        /// Creates a new BarcodeProfessional instance with a same properties settings.
        /// </summary>
        public object Clone()
        {
            // Clone returns object to satisfy ICloneable, so outside callers cast the result back
            // to BarcodeProfessional; inside the class, CreateCopy gives the typed value directly.
            return this.CreateCopy();
        }


        /// <summary>
        /// Only values reached through the properties assigned below reach the copy. Every other
        /// field keeps what the parameterless constructor gives it, so a newly added setting
        /// appears in clones only after a line for it is added here.
        /// </summary>
        private BarcodeProfessional CreateCopy()
        {
            // The constructor's defaults are the starting point, and each later line overwrites
            // one of them with the source's value.
            BarcodeProfessional barcode = new BarcodeProfessional();

            // BarcodeUnit is set before every size, margin and width value, so any setter below
            // that reads the unit sees the source's unit rather than the default.
            barcode.BarcodeUnit = this.BarcodeUnit;

            barcode.AddChecksum = this.AddChecksum;
            barcode.AntiAlias = this.AntiAlias;
            // AutoSize goes in well before Height and Width; keep that order if the size setters
            // consult AutoSize.
            barcode.AutoSize = this.AutoSize;

            barcode.AztecCodeErrorCorrection = this.AztecCodeErrorCorrection;
            barcode.AztecCodeFormat = this.AztecCodeFormat;
            barcode.AztecCodeModuleSize = this.AztecCodeModuleSize;
            barcode.AztecCodeRune = this.AztecCodeRune;
            barcode.AztecCodeByteEncodingName = this.AztecCodeByteEncodingName;

            barcode.BackColor = this.BackColor;
            barcode.BarcodePadding = this.BarcodePadding;
            barcode.BarColor = this.BarColor;
            barcode.BarHeight = this.BarHeight;
            barcode.BarRatio = this.BarRatio;
            barcode.BarWidth = this.BarWidth;
            barcode.BarWidthAdjustment = this.BarWidthAdjustment;
            barcode.BearerBarStyle = this.BearerBarStyle;
            barcode.BearerBarWidth = this.BearerBarWidth;
            barcode.BorderColor = this.BorderColor;
            barcode.BorderWidth = this.BorderWidth;
            barcode.BottomMargin = this.BottomMargin;

            barcode.CodabarStartChar = this.CodabarStartChar;
            barcode.CodabarStopChar = this.CodabarStopChar;
            // Code is copied here and Text much later; each goes through its own setter, so the
            // copy holds both as the source reports them.
            barcode.Code = this.Code;
            barcode.Code128CharSet = this.Code128CharSet;
            barcode.Code16kMode = this.Code16kMode;
            barcode.CodeAlignment = this.CodeAlignment;

            barcode.DataMatrixEncoding = this.DataMatrixEncoding;
            barcode.DataMatrixFormat = this.DataMatrixFormat;
            barcode.DataMatrixModuleSize = this.DataMatrixModuleSize;
            barcode.DataMatrixProcessTilde = this.DataMatrixProcessTilde;

            barcode.DisplayChecksum = this.DisplayChecksum;
            barcode.DisplayCode = this.DisplayCode;
            barcode.DisplayStartStopChar = this.DisplayStartStopChar;
            barcode.DisplayLightMarginIndicator = this.DisplayLightMarginIndicator;

            // EanUpcSupplement precedes EanUpcSupplementCode, so the supplement setting is already
            // on the copy when its code arrives.
            barcode.EanUpcSupplement = this.EanUpcSupplement;
            barcode.EanUpcSupplementCode = this.EanUpcSupplementCode;
            barcode.EanUpcSupplementSeparation = this.EanUpcSupplementSeparation;
            barcode.EanUpcSupplementTopMargin = this.EanUpcSupplementTopMargin;

            barcode.Extended = this.Extended;
            // Values such as Font, TextFont and the Art images are handed over as the getter
            // returns them; whether the two barcodes then share one object depends on what each
            // setter stores.
            barcode.Font = this.Font;
            barcode.ForeColor = this.ForeColor;

            barcode.GuardBar = this.GuardBar;
            barcode.GuardBarHeight = this.GuardBarHeight;

            barcode.Height = this.Height;
            barcode.HibcFormatHumanReadableText = this.HibcFormatHumanReadableText;
            barcode.HumanReadableText = this.HumanReadableText;

            barcode.Isbt128DataStructure = this.Isbt128DataStructure;

            barcode.MaxiCodeMode = this.MaxiCodeMode;
            barcode.MaxiCodeProcessTilde = this.MaxiCodeProcessTilde;
            // The symbol count is assigned before the symbol index, as with the PDF417 segment and
            // Data Matrix symbol pairs below. If an index setter checks against the count,
            // reversing the order would test it against the default count instead of the source's.
            barcode.MaxiCodeSymbolCount = this.MaxiCodeSymbolCount;
            barcode.MaxiCodeSymbolIndex = this.MaxiCodeSymbolIndex;
            barcode.MicroPdf417Version = this.MicroPdf417Version;
            barcode.MicroQRCodeVersion = this.MicroQRCodeVersion;
            barcode.Monochrome = this.Monochrome;
            barcode.MsiChecksum = this.MsiChecksum;

            barcode.Pdf417AspectRatio = this.Pdf417AspectRatio;
            // The file id travels with the segment count and index, so the copy keeps the same
            // three PDF417 segment values as the source.
            barcode.Pdf417FileId = this.Pdf417FileId;
            barcode.Pdf417SegmentCount = this.Pdf417SegmentCount;
            barcode.Pdf417SegmentIndex = this.Pdf417SegmentIndex;
            barcode.Pdf417Columns = this.Pdf417Columns;
            barcode.Pdf417CompactionType = this.Pdf417CompactionType;
            barcode.Pdf417ErrorCorrectionLevel = this.Pdf417ErrorCorrectionLevel;
            barcode.Pdf417Rows = this.Pdf417Rows;
            barcode.Pdf417Truncated = this.Pdf417Truncated;
            barcode.Pdf417ByteEncodingName = this.Pdf417ByteEncodingName;

            barcode.PharmacodeBarsSpacing = this.PharmacodeBarsSpacing;
            barcode.PharmacodeThickBarWidth = this.PharmacodeThickBarWidth;
            barcode.PharmacodeThinBarWidth = this.PharmacodeThinBarWidth;
            barcode.PlanetHeightShortBar = this.PlanetHeightShortBar;
            barcode.PlanetHeightTallBar = this.PlanetHeightTallBar;
            barcode.Postal4StateAddStartStopChar = this.Postal4StateAddStartStopChar;
            barcode.Postal4StateBarsSpacing = this.Postal4StateBarsSpacing;
            barcode.Postal4StateTrackerBarHeight = this.Postal4StateTrackerBarHeight;
            barcode.Postal4StateTrackerBarWidth = this.Postal4StateTrackerBarWidth;
            barcode.PostnetHeightShortBar = this.PostnetHeightShortBar;
            barcode.PostnetHeightTallBar = this.PostnetHeightTallBar;

            barcode.QRCodeByteEncodingName = this.QRCodeByteEncodingName;
            barcode.QRCodeEncoding = this.QRCodeEncoding;
            barcode.QRCodeErrorCorrectionLevel = this.QRCodeErrorCorrectionLevel;
            barcode.QRCodeModuleSize = this.QRCodeModuleSize;
            barcode.QRCodeVersion = this.QRCodeVersion;
            barcode.QRCodeProcessTilde = this.QRCodeProcessTilde;
            barcode.QuietZoneWidth = this.QuietZoneWidth;

            barcode.Rotate = this.Rotate;

            // Symbology is set after most symbology-specific options. If its setter adjusts other
            // settings, those adjustments land on top of values already copied, and lines after
            // this one can still overwrite them.
            barcode.Symbology = this.Symbology;

            barcode.TelepenEncoding = this.TelepenEncoding;
            // Text is copied next to TextAlignment, TextFont and TextForeColor; HumanReadableText
            // was assigned earlier through its own setter.
            barcode.Text = this.Text;
            barcode.TextAlignment = this.TextAlignment;
            barcode.TextFont = this.TextFont;
            barcode.TextForeColor = this.TextForeColor;
            barcode.TopMargin = this.TopMargin;

            barcode.UpcESystem = this.UpcESystem;

            barcode.UseQuietZoneForText = this.UseQuietZoneForText;
            barcode.UspsFimPattern = this.UspsFimPattern;
            barcode.UspsHorizontalBarsCount = this.UspsHorizontalBarsCount;

            barcode.Width = this.Width;

            // From here on, the assignments are no longer grouped by initial letter;
            // DataMatrixSymbolCount still comes before DataMatrixSymbolIndex.
            barcode.DataMatrixFileId = this.DataMatrixFileId;
            barcode.DataMatrixSymbolCount = this.DataMatrixSymbolCount;
            barcode.DataMatrixSymbolIndex = this.DataMatrixSymbolIndex;
            barcode.MICRCharHeight = this.MICRCharHeight;
            barcode.MICRCharWidths = this.MICRCharWidths;
            barcode.MICRCharSpacing = this.MICRCharSpacing;
            barcode.AztecCodeProcessTilde = this.AztecCodeProcessTilde;
            barcode.DataMatrixByteEncodingName = this.DataMatrixByteEncodingName;
            barcode.TextRenderingHint = this.TextRenderingHint;
            barcode.EanUpcAutoBWAfor1278DigitsEnabled = this.EanUpcAutoBWAfor1278DigitsEnabled;
            barcode.EanUpcMagnificationFactor = this.EanUpcMagnificationFactor;
            barcode.HibcUseIsoIec15434Encoding = this.HibcUseIsoIec15434Encoding;
            barcode.SnapsToDevicePixels = this.SnapsToDevicePixels;
            barcode.HanXinCodeByteEncodingName = this.HanXinCodeByteEncodingName;
            barcode.HanXinCodeEncoding = this.HanXinCodeEncoding;
            barcode.HanXinCodeErrorCorrectionLevel = this.HanXinCodeErrorCorrectionLevel;
            barcode.HanXinCodeModuleSize = this.HanXinCodeModuleSize;
            barcode.HanXinCodeVersion = this.HanXinCodeVersion;
            barcode.HanXinCodeProcessTilde = this.HanXinCodeProcessTilde;
            barcode.Itf14LeftHMark = this.Itf14LeftHMark;
            barcode.Itf14RightHMark = this.Itf14RightHMark;
            // The logo image is copied before ArtLogoImageOpacity, ArtLogoImagePercentage and
            // ArtLogoImagePosition, so those settings are applied to a copy that already has its
            // image.
            barcode.ArtBarImagePattern = this.ArtBarImagePattern;
            barcode.ArtLogoImage = this.ArtLogoImage;
            barcode.ArtLogoImageOpacity = this.ArtLogoImageOpacity;
            barcode.ArtLogoImagePercentage = this.ArtLogoImagePercentage;
            barcode.ArtLogoImagePosition = this.ArtLogoImagePosition;
            barcode.MaxiCodeDrawPixelBasedSymbol = this.MaxiCodeDrawPixelBasedSymbol;
            barcode.GS1DataStrictValidation = this.GS1DataStrictValidation;
            barcode.DotCodeColumns = this.DotCodeColumns;
            barcode.DotCodeModuleSize = this.DotCodeModuleSize;
            barcode.DotCodeProcessTilde = this.DotCodeProcessTilde;
            barcode.DotCodeRows = this.DotCodeRows;
            barcode.DotCodeAspectRatio = this.DotCodeAspectRatio;
            barcode.DotCodeModuleShape = this.DotCodeModuleShape;
            barcode.FitProportional = this.FitProportional;
            barcode.BorderRadius = this.BorderRadius;
            barcode.DataMatrixIncludeRectFormatsInAutoMode = this.DataMatrixIncludeRectFormatsInAutoMode;
            // Pharmacode2DColorFields is copied ahead of the eight individual color fields,
            // following the same count-before-items order used for the symbol and segment pairs.
            barcode.Pharmacode2DColorFields = this.Pharmacode2DColorFields;
            barcode.Pharmacode2DTriggerMark = this.Pharmacode2DTriggerMark;
            barcode.Pharmacode2DColorField1 = this.Pharmacode2DColorField1;
            barcode.Pharmacode2DColorField2 = this.Pharmacode2DColorField2;
            barcode.Pharmacode2DColorField3 = this.Pharmacode2DColorField3;
            barcode.Pharmacode2DColorField4 = this.Pharmacode2DColorField4;
            barcode.Pharmacode2DColorField5 = this.Pharmacode2DColorField5;
            barcode.Pharmacode2DColorField6 = this.Pharmacode2DColorField6;
            barcode.Pharmacode2DColorField7 = this.Pharmacode2DColorField7;
            barcode.Pharmacode2DColorField8 = this.Pharmacode2DColorField8;
            barcode.ChannelCode = this.ChannelCode;
            // JABCodeSymbolCount comes before JABCodeSymbolPosition for the same reason.
            barcode.JABCodeColors = this.JABCodeColors;
            barcode.JABCodeModuleSize = this.JABCodeModuleSize;
            barcode.JABCodeSymbolCount = this.JABCodeSymbolCount;
            barcode.JABCodeSymbolEccLevel = this.JABCodeSymbolEccLevel;
            barcode.JABCodeSymbolPosition = this.JABCodeSymbolPosition;
            barcode.JABCodeSymbolVersion = this.JABCodeSymbolVersion;
            barcode.Code11TwoDigitsChecksum = this.Code11TwoDigitsChecksum;
            barcode.Tlc39MicroPdf417BarWidth = this.Tlc39MicroPdf417BarWidth;
            barcode.Tlc39MicroPdf417RowBarHeight = this.Tlc39MicroPdf417RowBarHeight;
            barcode.RectMicroQRCodeVersion = this.RectMicroQRCodeVersion;
            barcode.UltracodeErrorCorrection = this.UltracodeErrorCorrection;
            barcode.UltracodeModuleSize = this.UltracodeModuleSize;
            barcode.QRCodeMask = this.QRCodeMask;
            barcode.ArtModuleShape = this.ArtModuleShape;
            barcode.ArtFinderShape = this.ArtFinderShape;

            // The new instance goes back to Clone; the source was only read along the way.
            return barcode;
        }
        #endregion
	}
}
