/*
 * Exposes a barcode component's settings as public properties, and most of them forward to a
 * RenderOptions object held in engine, so that object carries nearly all state. This class adds
 * positive-value checks on several dimensions, keeps cloned copies of the two fonts, and converts
 * units before a unit change is stored. Binary serialization goes through SerializeSettings and
 * ReadSerializedFields, and XML serialization goes through WriteProperties and LoadFromXml.
 * License owner and key are static, so one pair is shared by every instance in the AppDomain.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Neodynamic.SDK.Barcode
{
    [Serializable]
    [Description("Neodynamic Barcode Professional allows you to quickly and easily add barcodes into any .NET applications.")]
    public partial class BarcodeProfessional : ISerializable, IXmlSerializable, IDisposable, System.ICloneable
    {
        /// <summary>
        /// Public character constants. FNC1, the AI markers and the CODE128_FNC ones are non-ASCII
        /// characters, while GS, RS and EOT are the ASCII control characters 0x1D, 0x1E and 0x04.
        /// </summary>
        public const char FNC1 = 'È';
        public const char AI2 = 'Ê';
        public const char AI3 = 'Ë';
        public const char AI4 = 'Ì';
        public const char AI5 = 'Í';
        public const char GS = '\u001D';
        public const char RS = '\u001E';
        public const char EOT = '\u0004';
        public const char CODE128_FNC1 = 'Ĭ';
        public const char CODE128_FNC2 = 'ĭ';
        public const char CODE128_FNC3 = 'Į';
        public const char CODE128_FNC4 = 'į';

        /// <summary>
        /// Main font. It holds the clone made by the Font setter, never the caller's own instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Font barcodeFont;
        /// <summary>
        /// Second font. It holds the clone made by the TextFont setter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Font secondaryFont;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool compressionBilevel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private float magnificationFactor;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool fitProportional;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double rotationAngle;
        /// <summary>
        /// Created per instance and holds almost every setting the properties below expose; each of
        /// those getters and setters calls a matching Get/Set method on it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RenderOptions engine = new RenderOptions();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BarcodeRenderer layoutOptions = new BarcodeRenderer();
        /// <summary>
        /// Starts true; the AutoSize property is the only code here that reads or writes it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool autoSizeEnabled = true;
        /// <summary>
        /// Default TIFF compression is LZW until something assigns another mode.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TiffCompression tiffCompressionMode = TiffCompression.LZW;
        /// <summary>
        /// Starts as a zero-by-zero size.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SymbolSize origin = new SymbolSize(0d, 0d);
        /// <summary>
        /// Default resolution of 96 dpi.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private float savedDpi = 96f;

        /// <summary>
        /// Static, so the owner and key set through LicenseOwner and LicenseKey apply to every
        /// instance at once rather than per object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string licenseOwner = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string licenseKey = string.Empty;

        /// <summary>
        /// Font and TextFont are assigned through their setters, not the fields, so each default
        /// font is cloned and handed to the engine exactly as a caller's font would be.
        /// </summary>
        public BarcodeProfessional()
        {
            this.Font = SystemFonts.DefaultFont;
            this.TextFont = SystemFonts.DefaultFont;
            this.Extended = true;
        }

        /// <summary>
        /// The default constructor does not run here, so fonts are not assigned and Extended is not
        /// set; only field initializers apply (new engine, AutoSize true, LZW, 96 dpi) before
        /// ReadSerializedFields fills state from info.
        /// </summary>
        protected BarcodeProfessional(SerializationInfo info, StreamingContext context)
        {
            this.ReadSerializedFields(info, context);
        }

        /// <summary>
        /// Virtual, so a derived class can add its own data; an override decides whether
        /// SerializeSettings still runs.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.SerializeSettings(info, context);
        }

        /// <summary>
        /// Returns null, which IXmlSerializable permits; no schema is supplied for the XML form.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            this.LoadFromXml(reader);
        }

        public void WriteXml(XmlWriter writer)
        {
            this.WriteProperties(writer);
        }

        /// <summary>
        /// Static and unchecked: any string, null included, is stored and seen by every instance.
        /// </summary>
        public static string LicenseOwner
        {
            get
            {
                return BarcodeProfessional.licenseOwner;
            }
            set
            {
                BarcodeProfessional.licenseOwner = value;
            }
        }

        public static string LicenseKey
        {
            get
            {
                return BarcodeProfessional.licenseKey;
            }
            set
            {
                BarcodeProfessional.licenseKey = value;
            }
        }

        /// <summary>
        /// Backed by the engine's GetShowText/SetShowText pair, not by a checksum-named engine
        /// method.
        /// </summary>
        public bool AddChecksum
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

        public bool AntiAlias
        {
            get
            {
                return this.engine.GetTextAntiAlias();
            }
            set
            {
                this.engine.SetTextAntiAlias(value);
            }
        }

        /// <summary>
        /// Only the stored flag changes; assigning the value it already has does nothing, and no
        /// redraw or resize is triggered here.
        /// </summary>
        public bool AutoSize
        {
            get
            {
                return this.autoSizeEnabled;
            }
            set
            {
                if (this.autoSizeEnabled != value)
                {
                    this.autoSizeEnabled = value;
                }
            }
        }

        public int AztecCodeErrorCorrection
        {
            get
            {
                return this.engine.GetAztecErrorCorrection();
            }
            set
            {
                this.engine.SetAztecErrorCorrection(value);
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

        /// <summary>
        /// !(value &gt; 0.0) rejects zero, negatives and NaN alike, because every comparison with
        /// NaN is false; for example 0.0 or double.NaN throws ArgumentException, while 0.5 reaches
        /// the engine.
        /// </summary>
        public double AztecCodeModuleSize
        {
            get
            {
                return this.engine.GetAztecModuleSize();
            }
            set
            {
                if (!(value > 0.0))
                {
                    // Every positive-value check in this class throws with the same localized
                    // message id.
                    throw new ArgumentException(LocalizedText.GetString(-1709347179));
                }
                this.engine.SetAztecModuleSize(value);
            }
        }

        /// <summary>
        /// Stored through the engine's layers pair; no range is checked at this level.
        /// </summary>
        public int AztecCodeRune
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

        public Color BackColor
        {
            get
            {
                return this.engine.GetBackColor();
            }
            set
            {
                this.engine.SetBackColor(value);
            }
        }

        /// <summary>
        /// Read and written as the engine's quiet zone.
        /// </summary>
        public Margin BarcodePadding
        {
            get
            {
                return this.engine.GetQuietzone();
            }
            set
            {
                this.engine.SetQuietzone(value);
            }
        }

        /// <summary>
        /// Changing the unit also rescales values through ConvertUnits, so the order of the two
        /// setter calls matters.
        /// </summary>
        public BarcodeUnit BarcodeUnit
        {
            get
            {
                return this.engine.GetUnit();
            }
            set
            {
                // ConvertUnits must run before SetUnit, because it takes the unit still held by
                // the engine as the source; for a switch from unit A to unit B it receives (A, B).
                // Calling SetUnit first would pass (B, B) and lose the old unit.
                this.ConvertUnits(this.engine.GetUnit(), value);
                this.engine.SetUnit(value);
            }
        }

        public Color BarColor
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

        /// <summary>
        /// Same positive-only rule as AztecCodeModuleSize: zero, negative or NaN heights throw
        /// before the engine is touched.
        /// </summary>
        public double BarHeight
        {
            get
            {
                return this.engine.GetBarHeight();
            }
            set
            {
                if (!(value > 0.0))
                {
                    throw new ArgumentException(LocalizedText.GetString(-1709347179));
                }
                this.engine.SetBarHeight(value);
            }
        }

        /// <summary>
        /// Ratio must also be strictly positive; the same check applies.
        /// </summary>
        public double BarRatio
        {
            get
            {
                return this.engine.GetBarRatio();
            }
            set
            {
                if (!(value > 0.0))
                {
                    throw new ArgumentException(LocalizedText.GetString(-1709347179));
                }
                this.engine.SetBarRatio(value);
            }
        }

        /// <summary>
        /// Strictly positive width required; the engine value stays unchanged when the check
        /// throws.
        /// </summary>
        public double BarWidth
        {
            get
            {
                return this.engine.GetBarWidth();
            }
            set
            {
                if (!(value > 0.0))
                {
                    throw new ArgumentException(LocalizedText.GetString(-1709347179));
                }
                this.engine.SetBarWidth(value);
            }
        }

        /// <summary>
        /// No range check, so negative or zero adjustments are forwarded as given.
        /// </summary>
        public double BarWidthAdjustment
        {
            get
            {
                return this.engine.GetExtraSpacing();
            }
            set
            {
                this.engine.SetExtraSpacing(value);
            }
        }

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

        public double BearerBarWidth
        {
            get
            {
                return this.engine.GetBearerBarWidth();
            }
            set
            {
                // Uses value <= 0.0 instead of the !(value > 0.0) form used elsewhere; zero and
                // negative widths throw.
                if (value <= 0.0)
                {
                    throw new ArgumentException(LocalizedText.GetString(-1709347179));
                }
                this.engine.SetBearerBarWidth(value);
            }
        }

        public Font Font
        {
            get
            {
                return this.barcodeFont;
            }
            set
            {
                // Cloning keeps a private copy, so disposing the caller's Font later does not
                // affect this object. A null value throws NullReferenceException at Clone, before
                // the field or engine changes.
                this.barcodeFont = (Font)value.Clone();
                // The engine receives the clone just stored, so the field and the engine refer to
                // the same copy.
                this.ApplyFontToEngine(this.barcodeFont);
            }
        }

        public Color ForeColor
        {
            get
            {
                return this.engine.GetForeColor();
            }
            set
            {
                this.engine.SetForeColor(value);
            }
        }

        public Font TextFont
        {
            get
            {
                return this.secondaryFont;
            }
            set
            {
                // Same cloning and null behaviour as Font; the clone is what goes to the second
                // engine method.
                this.secondaryFont = (Font)value.Clone();
                this.ApplyFontToSecondaryEngine(this.secondaryFont);
            }
        }

        public Color TextForeColor
        {
            get
            {
                return this.engine.GetTextForeColor();
            }
            set
            {
                this.engine.SetTextForeColor(value);
            }
        }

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
        /// Unlike the bar dimensions, no positivity check applies; zero or negative border widths
        /// reach the engine unchanged.
        /// </summary>
        public double BorderWidth
        {
            get
            {
                return this.engine.GetBorderWidth();
            }
            set
            {
                this.engine.SetBorderWidth(value);
            }
        }

        public double BottomMargin
        {
            get
            {
                return this.engine.GetBottomMargin();
            }
            set
            {
                this.engine.SetBottomMargin(value);
            }
        }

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
        /// No validation happens in this setter; the string, null included, goes to the engine as
        /// is.
        /// </summary>
        public string Code
        {
            get
            {
                return this.engine.GetCode();
            }
            set
            {
                this.engine.SetCode(value);
            }
        }

        public Code128 Code128CharSet
        {
            get
            {
                return this.engine.GetCode128CharSet();
            }
            set
            {
                this.engine.SetCode128CharSet(value);
            }
        }

        public Code16k Code16kMode
        {
            get
            {
                return this.engine.GetCode16kMode();
            }
            set
            {
                this.engine.SetCode16kMode(value);
            }
        }

        /// <summary>
        /// Stored through the engine's bottom-alignment pair.
        /// </summary>
        public Alignment CodeAlignment
        {
            get
            {
                return this.engine.GetBottomAlignment();
            }
            set
            {
                this.engine.SetBottomAlignment(value);
            }
        }

        public DataMatrixEncoding DataMatrixEncoding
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

        public DataMatrixFormat DataMatrixFormat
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
        /// Same strictly-positive rule; for example 0.0 throws and 0.25 is forwarded.
        /// </summary>
        public double DataMatrixModuleSize
        {
            get
            {
                return this.engine.GetDataMatrixModuleSize();
            }
            set
            {
                if (!(value > 0.0))
                {
                    throw new ArgumentException(LocalizedText.GetString(-1709347179));
                }
                this.engine.SetDataMatrixModuleSize(value);
            }
        }

        public bool DataMatrixProcessTilde
        {
            get
            {
                return this.engine.GetProcessTilde();
            }
            set
            {
                this.engine.SetProcessTilde(value);
            }
        }

        public bool DisplayChecksum
        {
            get
            {
                return this.engine.GetDisplayChecksum();
            }
            set
            {
                this.engine.SetDisplayChecksum(value);
            }
        }

        /// <summary>
        /// Backed by the engine's GetAddChecksum/SetAddChecksum pair, while AddChecksum above uses
        /// GetShowText/SetShowText; keep both pairings in mind when changing either property.
        /// </summary>
        public bool DisplayCode
        {
            get
            {
                return this.engine.GetAddChecksum();
            }
            set
            {
                this.engine.SetAddChecksum(value);
            }
        }

        /// <summary>
        /// Read and written as the engine's quiet-zone mark setting.
        /// </summary>
        public bool DisplayLightMarginIndicator
        {
            get
            {
                return this.engine.GetQuietZoneMark();
            }
            set
            {
                this.engine.SetQuietZoneMark(value);
            }
        }
    }
}
