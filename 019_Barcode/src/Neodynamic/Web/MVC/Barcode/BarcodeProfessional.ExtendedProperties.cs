/*
 * Exposes symbology-specific and art settings of BarcodeProfessional as properties that mostly
 * forward straight to the engine's getters and setters, so the engine, not this partial class,
 * holds nearly all of this state. A few setters check the value first and throw before the engine
 * is touched, which leaves the previous setting in place. ApplyEanUpcMagnification works
 * differently: when a positive magnification factor is set, it overwrites bar width, bar and guard
 * heights, quiet zone, an existing border and the font, all computed from fixed millimetre base
 * sizes scaled by that factor.
 */
using System;
using System.Drawing;
using System.Collections;
namespace Neodynamic.Web.MVC.Barcode
{
    public partial class BarcodeProfessional : IDisposable, ICloneable
    {
        /// <summary>
        /// Derives EAN/UPC dimensions from _eanUpcMagnificationFactor and writes them through the
        /// public properties. Any BarWidth, BarHeight, GuardBarHeight or QuietZoneWidth set earlier
        /// is replaced, so these properties must be set after this runs if they are meant to
        /// override it.
        /// </summary>
        private void ApplyEanUpcMagnification()
        {
            // A factor of zero or below leaves every property untouched; the factor is a float, so
            // 1.0 keeps the base sizes and 2.0 doubles them.
            if (this._eanUpcMagnificationFactor > 0f)
            {
                // Base bar height in millimetres: 25.91 by default, or 21.3 for Ean8, Ean8CCA,
                // Ean8CCB, Jan8 and EanVelocity.
                double num = 25.91;
                if (this.Symbology == Symbology.Ean8 || this.Symbology == Symbology.Ean8CCA || this.Symbology == Symbology.Ean8CCB || this.Symbology == Symbology.Jan8 || this.Symbology == Symbology.EanVelocity)
                {
                    num = 21.3;
                }
                // The 0.33 mm module width and the bar height are converted into the control's
                // current BarcodeUnit, so every value below is already in that unit.
                double num2 = UnitHelpers.ConvertUnit(BarcodeUnit.Millimeter, 0.33, this.BarcodeUnit);
                double num3 = UnitHelpers.ConvertUnit(BarcodeUnit.Millimeter, num, this.BarcodeUnit);
                // Guard bars reach 5 module widths further down than the normal bars.
                double num4 = num3 + 5.0 * num2;
                // The quiet zone is 11 module widths wide.
                double num5 = num2 * 11.0;
                // Border thickness is factor/10 inch, converted to the current unit; for example,
                // a factor of 2 gives 0.2 inch.
                double value = UnitHelpers.ConvertUnit(BarcodeUnit.Inch, this._eanUpcMagnificationFactor / 10f, this.BarcodeUnit);
                // Worked example, EAN-13 with factor 2, in millimetres before conversion: bar
                // width 0.66, bar height 51.82, guard height 2 × (25.91 + 1.65) = 55.12, quiet
                // zone 2 × 3.63 = 7.26.
                this.BarWidth = _eanUpcMagnificationFactor * num2;
                this.BarHeight = _eanUpcMagnificationFactor * num3;
                this.GuardBarHeight = _eanUpcMagnificationFactor * num4;
                this.QuietZoneWidth = _eanUpcMagnificationFactor * num5;
                // Only an existing border is resized; a zero border stays off instead of being
                // switched on by magnification.
                if (this.BorderWidth > 0.0)
                {
                    this.BorderWidth = value;
                }
                if (this.DisplayCode)
                {
                    // The text is rebuilt at 8 points times the factor in the same family (for
                    // example, 1.5 gives 12 pt); other style settings of the old font are not
                    // carried over by this constructor.
                    this.Font = new global::System.Drawing.Font(this.Font.FontFamily, 8f * this._eanUpcMagnificationFactor);
                }
            }
        }

        /// <summary>
        /// The value is kept in the engine's UseDataHeader setting.
        /// </summary>
        public bool HibcUseIsoIec15434Encoding
        {
            get
            {
                return this.engine.GetUseDataHeader();
            }
            set
            {
                this.engine.SetUseDataHeader(value);
            }
        }

        public string CodeFormatPattern
        {
            get
            {
                return this.engine.GetCaptionFormat();
            }
            set
            {
                this.engine.SetCaptionFormat(value);
            }
        }

        public string TextFormatPattern
        {
            get
            {
                return this.engine.GetDataFormat();
            }
            set
            {
                this.engine.SetDataFormat(value);
            }
        }

        /// <summary>
        /// The value is kept in the engine's UseItfBearer setting, so any engine code that reads
        /// that flag sees this property.
        /// </summary>
        public bool SnapsToDevicePixels
        {
            get
            {
                return this.engine.GetUseItfBearer();
            }
            set
            {
                this.engine.SetUseItfBearer(value);
            }
        }

        /// <summary>
        /// The value is kept in the engine's CaptionTemplate slot.
        /// </summary>
        public string HanXinCodeByteEncodingName
        {
            get
            {
                return this.engine.GetCaptionTemplate();
            }
            set
            {
                this.engine.SetCaptionTemplate(value);
            }
        }

        public HanXinCodeEncoding HanXinCodeEncoding
        {
            get
            {
                return this.engine.GetHanXinEncoding();
            }
            set
            {
                this.engine.SetHanXinEncoding(value);
            }
        }

        public HanXinCodeErrorCorrectionLevel HanXinCodeErrorCorrectionLevel
        {
            get
            {
                return this.engine.GetHanXinErrorCorrection();
            }
            set
            {
                this.engine.SetHanXinErrorCorrection(value);
            }
        }

        public HanXinCodeVersion HanXinCodeVersion
        {
            get
            {
                return this.engine.GetHanXinVersion();
            }
            set
            {
                this.engine.SetHanXinVersion(value);
            }
        }

        /// <summary>
        /// The value is kept in the engine's HanXinMargin slot.
        /// </summary>
        public double HanXinCodeModuleSize
        {
            get
            {
                return this.engine.GetHanXinMargin();
            }
            set
            {
                // Zero, negative values and NaN all fail this test, so they throw and the stored
                // size is left as it was.
                if (value > 0.0)
                {
                    this.engine.SetHanXinMargin(value);
                    return;
                }
                throw new ArgumentException(EmbeddedResourceStrings.GetString(821065212));
            }
        }

        /// <summary>
        /// The value is kept in the engine's UseUnicode flag.
        /// </summary>
        public bool HanXinCodeProcessTilde
        {
            get
            {
                return this.engine.GetUseUnicode();
            }
            set
            {
                this.engine.SetUseUnicode(value);
            }
        }

        /// <summary>
        /// Left maps to the engine's top H-mark and right to its bottom H-mark.
        /// </summary>
        public ItfHmark Itf14LeftHMark
        {
            get
            {
                return this.engine.GetItfHmarkTop();
            }
            set
            {
                this.engine.SetItfHmarkTop(value);
            }
        }

        public ItfHmark Itf14RightHMark
        {
            get
            {
                return this.engine.GetItfHmarkBottom();
            }
            set
            {
                this.engine.SetItfHmarkBottom(value);
            }
        }

        /// <summary>
        /// Read-only; because there is no setter, the table can't be replaced through this
        /// property.
        /// </summary>
        public Hashtable OutputSettings
        {
            get
            {
                return this.engine.GetCustomProperties();
            }
        }

        /// <summary>
        /// The setter stores the result of ToBase64Image, so the getter returns that stored string,
        /// which is not the assigned value wherever the conversion changes it.
        /// </summary>
        public string ArtBarImagePattern
        {
            get
            {
                return this.engine.GetLeftText();
            }
            set
            {
                this.engine.SetLeftText(ToBase64Image(value));
            }
        }

        /// <summary>
        /// Same round trip as ArtBarImagePattern, but through the engine's right-text slot.
        /// </summary>
        public string ArtLogoImage
        {
            get
            {
                return this.engine.GetRightText();
            }
            set
            {
                this.engine.SetRightText(ToBase64Image(value));
            }
        }

        public LogoPosition ArtLogoImagePosition
        {
            get
            {
                return this.engine.GetLogoPosition();
            }
            set
            {
                this.engine.SetLogoPosition(value);
            }
        }

        /// <summary>
        /// The value is kept in the engine's LogoWidth slot and, unlike the opacity, is not
        /// range-checked here.
        /// </summary>
        public int ArtLogoImagePercentage
        {
            get
            {
                return this.engine.GetLogoWidth();
            }
            set
            {
                this.engine.SetLogoWidth(value);
            }
        }

        public int ArtLogoImageOpacity
        {
            get
            {
                return this.engine.GetLogoHeight();
            }
            set
            {
                // The accepted range is 1 to 100 inclusive; 0 or 101 throws
                // ArgumentOutOfRangeException and the engine keeps its old value.
                if (value >= 1 && value <= 100)
                {
                    this.engine.SetLogoHeight(value);
                    return;
                }
                throw new ArgumentOutOfRangeException(EmbeddedResourceStrings.GetString(821063774));
            }
        }

        /// <summary>
        /// The value is kept in the engine's UseLogoBackground flag.
        /// </summary>
        public bool GS1DataStrictValidation
        {
            get
            {
                return this.engine.GetUseLogoBackground();
            }
            set
            {
                this.engine.SetUseLogoBackground(value);
            }
        }

        public bool MaxiCodeDrawPixelBasedSymbol
        {
            get
            {
                return this.engine.GetUseLogo();
            }
            set
            {
                this.engine.SetUseLogo(value);
            }
        }

        /// <summary>
        /// Uses the same positive-only rule and message as HanXinCodeModuleSize; the value goes to
        /// the engine's DotCodeDotSize.
        /// </summary>
        public double DotCodeModuleSize
        {
            get
            {
                return this.engine.GetDotCodeDotSize();
            }
            set
            {
                if (value > 0.0)
                {
                    this.engine.SetDotCodeDotSize(value);
                    return;
                }
                throw new ArgumentException(EmbeddedResourceStrings.GetString(821065212));
            }
        }

        public bool DotCodeProcessTilde
        {
            get
            {
                return this.engine.GetUseDotCodeShape();
            }
            set
            {
                this.engine.SetUseDotCodeShape(value);
            }
        }

        /// <summary>
        /// The value is kept in the engine's LogoTop slot.
        /// </summary>
        public int DotCodeColumns
        {
            get
            {
                return this.engine.GetLogoTop();
            }
            set
            {
                // Only 0 or values of 6 and above get through: 5 throws, 6 is stored, and
                // negatives such as -3 also throw because they are nonzero and at most 5.
                if (value != 0 && value <= 5)
                {
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821064614));
                }
                this.engine.SetLogoTop(value);
            }
        }

        /// <summary>
        /// The same rule as DotCodeColumns applies, with its own message; the value is kept in the
        /// engine's LogoLeft slot.
        /// </summary>
        public int DotCodeRows
        {
            get
            {
                return this.engine.GetLogoLeft();
            }
            set
            {
                if (value != 0 && value <= 5)
                {
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821064673));
                }
                this.engine.SetLogoLeft(value);
            }
        }

        public string DotCodeAspectRatio
        {
            get
            {
                return this.engine.GetDotCodeText();
            }
            set
            {
                this.engine.SetDotCodeText(value);
            }
        }

        public DotCodeModuleShape DotCodeModuleShape
        {
            get
            {
                return this.engine.GetDotCodeShape();
            }
            set
            {
                this.engine.SetDotCodeShape(value);
            }
        }

        /// <summary>
        /// Unlike the other properties here, this one is held in a field of this class rather than
        /// in the engine.
        /// </summary>
        public bool FitProportional
        {
            get
            {
                return this._fitProportional;
            }
            set
            {
                if (this._fitProportional != value)
                {
                    this._fitProportional = value;
                }
            }
        }

        /// <summary>
        /// The value is kept in the engine's DotCodeGap slot, with no range check.
        /// </summary>
        public double BorderRadius
        {
            get
            {
                return this.engine.GetDotCodeGap();
            }
            set
            {
                this.engine.SetDotCodeGap(value);
            }
        }

        public bool DataMatrixIncludeRectFormatsInAutoMode
        {
            get
            {
                return this.engine.GetUseDotCodeBorder();
            }
            set
            {
                this.engine.SetUseDotCodeBorder(value);
            }
        }

        public Pharmacode2DTriggerMark Pharmacode2DTriggerMark
        {
            get
            {
                return this.engine.GetPharmacode2DTrigger();
            }
            set
            {
                this.engine.SetPharmacode2DTrigger(value);
            }
        }

        public Pharmacode2DColorFields Pharmacode2DColorFields
        {
            get
            {
                return this.engine.GetPharmacode2DColors();
            }
            set
            {
                this.engine.SetPharmacode2DColors(value);
            }
        }

        /// <summary>
        /// The color is stored as a packed ARGB int, so reading it back gives an unnamed Color.
        /// Color.FromArgb(Color.Red.ToArgb()) does not compare equal to Color.Red, so compare
        /// ToArgb() values instead of the Color objects.
        /// </summary>
        public global::System.Drawing.Color Pharmacode2DColorField1
        {
            get
            {
                return global::System.Drawing.Color.FromArgb(this.engine.GetPharmacodeColor0());
            }
            set
            {
                this.engine.SetPharmacodeColor0(value.ToArgb());
            }
        }

        /// <summary>
        /// Each of the eight fields maps to the engine color numbered one lower: field 2 to color
        /// 1, and so on up to field 8 to color 7.
        /// </summary>
        public global::System.Drawing.Color Pharmacode2DColorField2
        {
            get
            {
                return global::System.Drawing.Color.FromArgb(this.engine.GetPharmacodeColor1());
            }
            set
            {
                this.engine.SetPharmacodeColor1(value.ToArgb());
            }
        }

        public global::System.Drawing.Color Pharmacode2DColorField3
        {
            get
            {
                return global::System.Drawing.Color.FromArgb(this.engine.GetPharmacodeColor2());
            }
            set
            {
                this.engine.SetPharmacodeColor2(value.ToArgb());
            }
        }

        public global::System.Drawing.Color Pharmacode2DColorField4
        {
            get
            {
                return global::System.Drawing.Color.FromArgb(this.engine.GetPharmacodeColor3());
            }
            set
            {
                this.engine.SetPharmacodeColor3(value.ToArgb());
            }
        }

        public global::System.Drawing.Color Pharmacode2DColorField5
        {
            get
            {
                return global::System.Drawing.Color.FromArgb(this.engine.GetPharmacodeColor4());
            }
            set
            {
                this.engine.SetPharmacodeColor4(value.ToArgb());
            }
        }

        public global::System.Drawing.Color Pharmacode2DColorField6
        {
            get
            {
                return global::System.Drawing.Color.FromArgb(this.engine.GetPharmacodeColor5());
            }
            set
            {
                this.engine.SetPharmacodeColor5(value.ToArgb());
            }
        }

        public global::System.Drawing.Color Pharmacode2DColorField7
        {
            get
            {
                return global::System.Drawing.Color.FromArgb(this.engine.GetPharmacodeColor6());
            }
            set
            {
                this.engine.SetPharmacodeColor6(value.ToArgb());
            }
        }

        public global::System.Drawing.Color Pharmacode2DColorField8
        {
            get
            {
                return global::System.Drawing.Color.FromArgb(this.engine.GetPharmacodeColor7());
            }
            set
            {
                this.engine.SetPharmacodeColor7(value.ToArgb());
            }
        }
    }
}
