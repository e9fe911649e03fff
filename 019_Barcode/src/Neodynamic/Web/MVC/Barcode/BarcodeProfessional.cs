using System;
using System.Text;
using System.Security;
using System.Drawing;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

//Neodynamic.Web.MVC.Barcode Assembly!! 
//Main class Definition

namespace Neodynamic.Web.MVC.Barcode
{
    /// <summary>
    /// This class represents the Barcode Professional.
    /// </summary>
    [Serializable()]
    [Description("Neodynamic Barcode Professional allows you to quickly and easily add barcodes into any ASP.NET MVC applications.")]
    public partial class BarcodeProfessional : IDisposable, ICloneable
    {
        /// <summary>
        /// These are marker characters that callers place inside Code; the engine treats them as
        /// control input, not as text.
        /// </summary>
        public const char FNC1 = '\u00C8';
        public const char AI2 = '\u00CA';
        public const char AI3 = '\u00CB';
        public const char AI4 = '\u00CC';
        public const char AI5 = '\u00CD';
        /// <summary>
        /// GS, RS and EOT are the ASCII control characters 0x1D, 0x1E and 0x04.
        /// </summary>
        public const char GS = '\u001D';
        public const char RS = '\u001E';
        public const char EOT = '\u0004';
        /// <summary>
        /// These four values lie above U+00FF, so they cannot equal any Latin-1 character in the
        /// data.
        /// </summary>
        public const char CODE128_FNC1 = '\u012C';
        public const char CODE128_FNC2 = '\u012D';
        public const char CODE128_FNC3 = '\u012E';
        public const char CODE128_FNC4 = '\u012F';

        private bool _monochrome;
        private float _eanUpcMagnificationFactor;
        private bool _fitProportional;
        private double _borderRadius;

        /// <summary>
        /// AutoSize is on by default.
        /// </summary>
        private bool _autoSize = true;
        /// <summary>
        /// TIFF output defaults to LZW compression.
        /// </summary>
        private TiffCompression _tiffCompression = Neodynamic.Web.MVC.Barcode.TiffCompression.LZW;
        private Point2D _barcodeFullSize = new Point2D(0d, 0d);
        /// <summary>
        /// The default resolution is 96 dpi.
        /// </summary>
        private float _dpi = 96f;

        /// <summary>
        /// Font and TextFont are assigned through their setters, not their fields, so ApplyFont and
        /// ApplyFontLegacy run and the engine starts with the default font.
        /// </summary>
        public BarcodeProfessional()
        {
            this.Font = SystemFonts.DefaultFont;
            this.TextFont = SystemFonts.DefaultFont;
            this.Extended = true;
        }

        /// <summary>
        /// Hidden from the debugger's variable views; the field is static and shared by all
        /// instances.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string _dataPrefix = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string _dataSuffix = string.Empty;

        /// <summary>
        /// License values are static, so one assignment applies to every instance in the
        /// application domain. The setter stores the value as given, with no checks.
        /// </summary>
        public static string LicenseOwner
        {
            get
            {
                return _dataPrefix;
            }
            set
            {
                _dataPrefix = value;
            }
        }

        /// <summary>
        /// Static and shared like LicenseOwner; the value is stored unchanged.
        /// </summary>
        public static string LicenseKey
        {
            get
            {
                return _dataSuffix;
            }
            set
            {
                _dataSuffix = value;
            }
        }

        #region Properties public members

        public bool AntiAlias
        {
            get
            {
                return this.engine.GetAutoChecksum();
            }
            set
            {
                this.engine.SetAutoChecksum(value);
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so engine and _renderer already
        /// exist when the constructor's Font and TextFont setters reach the engine.
        /// </summary>
        private BarcodeOptions engine = new BarcodeOptions();
        private BarcodeRenderer _renderer = new BarcodeRenderer();

        public bool AutoSize
        {
            get { return this._autoSize; }
            set
            {
                // Only the field changes here; no engine setting is touched.
                if (_autoSize != value)
                {
                    this._autoSize = value;
                }
            }
        }

        public int AztecCodeErrorCorrection
        {
            get
            {
                return this.engine.GetAztecLayers();
            }
            set
            {
                this.engine.SetAztecLayers(value);
            }
        }
       
        public AztecCodeFormat AztecCodeFormat
        {
            get
            {
                return this.engine.GetAztecFormat();
            }
            set
            {
                this.engine.SetAztecFormat(value);
            }
        }

        public double AztecCodeModuleSize
        {
            get
            {
                return this.engine.GetQuietZoneLeft();
            }
            set
            {
                // The test is written as !(value > 0) rather than value <= 0 so that NaN fails it
                // as well as zero and negatives, because any comparison with NaN is false.
                if (!(value > 0))
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065212));
                else
                    this.engine.SetQuietZoneLeft(value);
            }
        }

        public int AztecCodeRune
        {
            get
            {
                return this.engine.GetAztecEcc();
            }
            set
            {
                this.engine.SetAztecEcc(value);
            }
        }

        public bool AddChecksum
        {
            get
            {
                return this.engine.GetUseBorder();
            }
            set
            {
                this.engine.SetUseBorder(value);
            }
        }

        /// <summary>
        /// Gets or sets the Barcode's background color.
        /// </summary>
        public System.Drawing.Color BackColor
        {
            get
            {
                return this.engine.GetBackgroundColor();
            }
            set
            {
                this.engine.SetBackgroundColor(value);
            }
        }

        /// <summary>
        /// Gets or sets the padding around the Barcode.
        /// </summary>
        public Neodynamic.Web.MVC.Barcode.Margin BarcodePadding
        {
            get
            {
                return this.engine.GetMargin();
            }
            set
            {
                this.engine.SetMargin(value);
            }
        }

        /// <summary>
        /// Gets or sets the unit of measure for all barcode symbology measuring properties.
        /// </summary>
        public Neodynamic.Web.MVC.Barcode.BarcodeUnit BarcodeUnit
        {
            get
            {
                return this.engine.GetUnit();
            }
            set
            {
                // ChangeUnit has to run before SetUnit, while the engine still reports the old
                // unit; in the other order both arguments would be the new unit.
                this.ChangeUnit(this.engine.GetUnit(), value);

                this.engine.SetUnit(value);

            }
        }

        /// <summary>
        /// Gets or sets the color for the Barcode bars.
        /// </summary>
        public Color BarColor
        {
            get
            {
                return this.engine.GetTextColor();
            }
            set
            {
                this.engine.SetTextColor(value);
            }
        }

        /// <summary>
        /// Gets or sets the height for the Barcode bars.
        /// </summary>
        public double BarHeight
        {
            get
            {
                return this.engine.GetHeight(); 
            }
            set
            {
                // Zero, negative and NaN heights are rejected before the engine sees them, so the
                // engine keeps its previous value.
                if (!(value > 0))
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065212));
                else
                    this.engine.SetHeight(value);
            }
        }

        /// <summary>
        /// Gets or sets the ratio between the wide and narrow bars in the Barcode.
        /// </summary>
        public double BarRatio
        {
            get
            {
                return this.engine.GetDpi(); 
            }
            set
            {
                // The ratio has to be strictly positive; NaN is rejected too.
                if (!(value > 0))
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065212));
                else
                    this.engine.SetDpi(value);
            }
        }

        /// <summary>
        /// Gets or sets the width for the Barcode bars.
        /// </summary>
        public double BarWidth
        {
            get
            {
                return this.engine.GetModuleWidth(); 
            }
            set
            {
                // Zero, negative and NaN widths throw, and the engine keeps the last accepted
                // width.
                if (!(value > 0))
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065212));
                else
                    this.engine.SetModuleWidth(value);
            }
        }

        ///  <summary>
        ///  Gets or sets the barcode adjustment value for the BarWidth property.
        ///  </summary>
        public double BarWidthAdjustment
        {
            get
            {
                return this.engine.GetStretchFactor();
            }
            set
            {
                // No range check is made here, so any double, including a negative one, reaches
                // the engine.
                this.engine.SetStretchFactor(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the style of the Bearer Bar.
        /// </summary>
        public BearerBarStyle BearerBarStyle
        {
            get
            {
                return this.engine.GetBearerBarStyle(); 
            }
            set
            {
                this.engine.SetBearerBarStyle(value);
            }
        }

        /// <summary>
        /// Gets or sets the width of the Bearer Bar.
        /// </summary>
        public double BearerBarWidth
        {
            get
            {
                return this.engine.GetBearerBarWidth(); 
            }

            set
            {
                // Zero and negative widths are rejected; the message resource is the same one the
                // other size checks use.
                if (value <= 0)
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065212));
                else
                    this.engine.SetBearerBarWidth(value);
            }
        }
        private System.Drawing.Font _font;

        /// <summary>
        /// Gets or sets a value indicating the font for the Barcode text.
        /// </summary>
        public System.Drawing.Font Font
        {
            get { return this._font; }
            set
            {
                // The setter stores a clone, so disposing or changing the caller's font later does
                // not touch this instance. A null value throws here, before ApplyFont runs.
                this._font = (System.Drawing.Font)value.Clone();

                // ApplyFont gets the private clone, so the field and the engine both hold the same
                // copy.
                this.ApplyFont(this._font);

            }   //set
        }

        /// <summary>
        /// Gets or sets the foreground color.
        /// </summary>
        public Color ForeColor
        {
            get
            {
                return this.engine.GetBarColor();
            }
            set
            {
                this.engine.SetBarColor(value);
            }

        }
        
        private System.Drawing.Font _textFont;

        /// <summary>
        /// Gets or sets a value indicating the font for the displayed text for the barcode.
        /// </summary>
        public System.Drawing.Font TextFont
        {
            get { return this._textFont; }
            set
            {
                // This clones the font for the same reason as Font. Null throws before
                // ApplyFontLegacy is reached.
                this._textFont = (System.Drawing.Font)value.Clone();

                this.ApplyFontLegacy(this._textFont);
            }
        }

        /// <summary>
        /// Gets or sets the foreground color for the displayed text for the Barcode.
        /// </summary>
        public Color TextForeColor
        {
            get
            {
                return this.engine.GetForeground();
            }
            set
            {
                this.engine.SetForeground(value);
            }

        }

        /// <summary>
        /// Gets or sets a value for the border color.
        /// </summary>
        public Color BorderColor
        {
            get
            {
                return this.engine.GetBorderColor();
            }
            set
            {
                this.engine.SetBorderColor(value);
            }

        }

        /// <summary>
        /// Gets or sets the width of the border.
        /// </summary>
        public double BorderWidth
        {
            get
            {
                return this.engine.GetPadding();
            }
            set
            {
                // No range check is made here, unlike the size properties; the value is passed
                // through as given.
                this.engine.SetPadding(value);
            }
        }

        public double BottomMargin
        {
            get
            {
                return this.engine.GetLeftMargin();
            }
            set
            {
                // This value is forwarded without validation.
                this.engine.SetLeftMargin(value);
            }
        }

        /// <summary>
        /// Gets or sets the Start char for Codabar.
        /// </summary>
        public CodabarStartStopChar CodabarStartChar
        {
            get
            {
                return this.engine.GetCodabarStartChar();
            }
            set
            {
                this.engine.SetCodabarStartChar(value);
            }
        }

        /// <summary>
        /// Gets or sets the Stop char for Codabar.
        /// </summary>
        public CodabarStartStopChar CodabarStopChar
        {
            get
            {
                return this.engine.GetCodabarStopChar();
            }
            set
            {
                this.engine.SetCodabarStopChar(value);
            }
        }

        /// <summary>
        /// Gets or sets the string to encode in the barcode.
        /// </summary>
        public string Code
        {
            get { return this.engine.GetData(); }
            set
            {
                // Code is forwarded without validation; null or empty strings reach the engine as
                // they are.
                this.engine.SetData(value);
            }
        }

        public bool DisplayCode
        {
            get
            {
                return this.engine.GetShowText();
            }
            set
            {
                this.engine.SetShowText(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the type of Code128 character set used to encode the barcode.
        /// </summary>
        public Code128 Code128CharSet
        {
            get
            {
                return this.engine.GetCode128Options();
            }
            set
            {
                this.engine.SetCode128Options(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the mode for Code16k.
        /// </summary>
        public Code16k Code16kMode
        {
            get
            {
                return this.engine.GetCode16kOptions();
            }
            set
            {
                this.engine.SetCode16kOptions(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the barcode alignment.
        /// </summary>
        public Neodynamic.Web.MVC.Barcode.Alignment CodeAlignment
        {
            get { return this.engine.GetBottomAlignment(); }
            set
            {
                this.engine.SetBottomAlignment(value);
            }
        }

        /// <summary>
        /// Gets or sets the DataMatrix's encoding data type.
        /// </summary>
        public Neodynamic.Web.MVC.Barcode.DataMatrixEncoding DataMatrixEncoding
        {
            get
            {
                return this.engine.GetDataMatrixEncoding();
            }
            set
            {
                this.engine.SetDataMatrixEncoding(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the format for DataMatrix.
        /// </summary>
        public Neodynamic.Web.MVC.Barcode.DataMatrixFormat DataMatrixFormat
        {
            get
            {
                return this.engine.GetDataMatrixFormat();
            }
            set
            {
                this.engine.SetDataMatrixFormat(value);
            }
        }

        /// <summary>
        /// Gets or sets the measure of the individual unit of the data matrix symbol.
        /// </summary>
        public double DataMatrixModuleSize
        {
            get
            {
                return this.engine.GetQuietZoneRight();
            }
            set
            {
                // The module size has to be strictly positive; a rejected value leaves the engine
                // unchanged.
                if (!(value > 0))
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065212));
                else
                    this.engine.SetQuietZoneRight(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the ~nnn tilde codes in
        /// the string to encode should be processed.
        /// </summary>
        public bool DataMatrixProcessTilde
        {
            get
            {
                return this.engine.GetUseMicroQr();
            }
            set
            {
                this.engine.SetUseMicroQr(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the barcode's checksum should be displayed.
        /// </summary>
        public bool DisplayChecksum
        {
            get
            {
                return this.engine.GetShowHumanReadable();
            }
            set
            {
                this.engine.SetShowHumanReadable(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the light margin indicator should be displayed.
        /// </summary>
        public bool DisplayLightMarginIndicator
        {
            get
            {
                return this.engine.GetShowCheckDigit();
            }
            set
            {
                this.engine.SetShowCheckDigit(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the barcode's start and stop chars for Codabar symbology should be displayed.
        /// </summary>
        public bool DisplayStartStopChar
        {
            get
            {
                return this.engine.GetUseStartStop();
            }
            set
            {
                this.engine.SetUseStartStop(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the format for EAN/UPC-A supplement.
        /// </summary>
        public Neodynamic.Web.MVC.Barcode.Supplement EanUpcSupplement
        {
            get
            {
                return this.engine.GetSupplement();
            }
            set
            {
                this.engine.SetSupplement(value);
            }
        }

        #endregion
    }
}
