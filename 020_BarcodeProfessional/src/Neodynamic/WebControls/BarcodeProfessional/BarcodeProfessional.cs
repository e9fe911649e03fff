using System;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Permissions;
using Neodynamic.WebControls.BarcodeProfessional;

namespace Neodynamic.WebControls.BarcodeProfessional
{
	[DefaultProperty("Code"),
	ToolboxData("<{0}:BarcodeProfessional runat=\"server\"></{0}:BarcodeProfessional>"),
	Designer("Neodynamic.WebControls.Design.BarcodeProfessionalDesigner, Neodynamic.WebControls.Design.BarcodeProfessional, Version=12.0.0.0, Culture=neutral, PublicKeyToken=c6b33c3093a0d4cd"),
	Description("Neodynamic Barcode Professional allows you to quickly and easily add barcodes images into your ASP.NET Web applications including full design time development support.")] 
	public partial class BarcodeProfessional: WebControl,IHttpHandler, ICloneable
	{
		
		#region Constructor

		/// <summary>
		/// Create a new instance of BarcodeProfessional
		/// </summary>
		public BarcodeProfessional()
		{
			// These assignments run before ASP.NET starts tracking view state. Values written now
			// are not marked dirty and do not go into the page's saved state. A page therefore
			// stores only the settings that differ after tracking begins.
			base.BorderStyle = BorderStyle.None;
			this.BackColor = System.Drawing.Color.White;
			this.ForeColor = System.Drawing.Color.Black;
			this.BarColor = System.Drawing.Color.Black;			
			this.BarHeight = 0.4;
			this.BarWidth = 0.01042;
			this.BarRatio = 2;			
			this.BarcodeUnit = BarcodeUnit.Inch;
			this.Rotate = Rotate.None;
			this.CodabarStartChar = CodabarStartStopChar.A;
			this.CodabarStopChar = CodabarStartStopChar.B;
			this.DisplayStartStopChar = true;
			this.AddChecksum = true;
			this.GuardBar = true;
			this.GuardBarHeight = 0.5;
			this.Code128CharSet = Code128.Auto;
			this.PostnetHeightTallBar = 0.135;
			this.PostnetHeightShortBar = 0.06;
			this.Symbology = Symbology.Code39;
			this.QuietZoneWidth = 0.15;
			this.Font.Bold = false;
			this.Font.Italic = false;
			this.Font.Name = "Tahoma";
			// The size is parsed with the invariant culture, so "8" means 8 points under any
			// server culture.
			this.Font.Size = FontUnit.Parse("8",CultureInfo.InvariantCulture);
			this.Font.Strikeout = false;
			this.Font.Underline = false;
			this.ForeColor = System.Drawing.Color.Black;
			this.ImageFormat = BarcodeImageFormat.Gif;
			this.DisplayCode = true;
			this.TextAlignment = Alignment.AboveCenter;
			this.CodeAlignment = Alignment.BelowCenter;
			this.TopMargin = 0;
			this.BottomMargin = 0;
			this.Code16kMode = Code16k.Mode0;  
			this.Extended = true;
			this.DataMatrixModuleSize = 0.0417;
			this.DataMatrixFormat = DataMatrixFormat.Auto;
			this.DataMatrixEncoding = DataMatrixEncoding.Auto;
			this.EanUpcSupplement = Supplement.None;
			this.EanUpcSupplementSeparation = 0.15;
			this.EanUpcSupplementTopMargin = 0.15;
			this.UpcESystem = UpcE.System0;
			this.Pdf417Columns = 5;
			this.Pdf417Rows = 0;
			this.Pdf417CompactionType = Pdf417CompactionType.Binary; 
			this.Pdf417ErrorCorrectionLevel = Pdf417ErrorCorrection.Level2;
			this.Code = "00012345600";
			this.Text = string.Empty;
			this.AntiAlias = false;
			this.EanUpcSupplementCode = "12";
			this.PlanetHeightTallBar = 0.135;
			this.PlanetHeightShortBar = 0.06;
			this.AutoSize= true;
			this.DisplayChecksum = true;
			this.UseCache = false;
			this.Dpi= 96;
			this.RenderingMethod = RenderingMethod.Default;
			this.Pdf417Truncated = false;
			this.DataMatrixProcessTilde = false;
			this.Monochrome = false;
			this.BearerBarStyle = BearerBarStyle.None;
			this.BearerBarWidth = 0.05;
			this.Postal4StateAddStartStopChar = true;
			this.Postal4StateBarsSpacing = 0.0313;
			this.Postal4StateTrackerBarHeight = 0.08;
			this.Postal4StateTrackerBarWidth = 0.0208;
			this.DisplayLightMarginIndicator = false;
			this.QRCodeModuleSize = 0.0417;
			this.QRCodeEncoding = QRCodeEncoding.Auto;
			this.QRCodeErrorCorrectionLevel = QRCodeErrorCorrectionLevel.M;
			this.QRCodeVersion = QRCodeVersion.Auto;
			this.UspsFimPattern = FIM.A;
			this.UspsHorizontalBarsCount = 10;
			this.TelepenEncoding = TelepenEncoding.Ascii;
			this.PharmacodeThinBarWidth = 0.0208;
			this.PharmacodeThickBarWidth = 0.0625;
			this.PharmacodeBarsSpacing = 0.0417;
			this.TemporaryStorage = TemporaryStorage.Default;
			this.HighQualityGif = false;
			this.AztecCodeModuleSize = 0.0417;
			this.AztecCodeFormat = AztecCodeFormat.Auto;
			this.AztecCodeErrorCorrection = 23;
			this.AztecCodeRune = -1;
			this.Pdf417AspectRatio = 0;
			this.Pdf417FileId = "000000";
			this.Pdf417SegmentCount = 0;
			this.Pdf417SegmentIndex = 0;
			this.MicroPdf417Version = MicroPdf417Version.Auto;
			this.Isbt128DataStructure = Isbt128DataStructure.DS001;
			this.HibcFormatHumanReadableText = true;
			this.UseQuietZoneForText = false;
			// Reading TextFont here creates textFontStyle. SaveViewState and LoadViewState cast
			// that field without a null check, and this line is what makes that work.
			this.TextFont.Bold = false;
			this.TextFont.Italic = false;
			this.TextFont.Name = "Tahoma";
			this.TextFont.Size = FontUnit.Parse("8", CultureInfo.InvariantCulture);
			this.TextFont.Strikeout = false;
			this.TextFont.Underline = false;
			this.TextForeColor = System.Drawing.Color.Black;
			this.BarWidthAdjustment = (double)0;
			this.HumanReadableText = string.Empty; 
			this.MaxiCodeMode = MaxiCodeModes.Mode4;
			this.MaxiCodeProcessTilde = false;
			this.MaxiCodeSymbolCount = 1;
			this.MaxiCodeSymbolIndex = 1;
			this.MicroQRCodeVersion = MicroQRCodeVersion.Auto;
			this.MsiChecksum = MsiChecksum.OneMod10;
			this.QRCodeByteEncodingName = "ISO-8859-1";
			this.SegmentsPerRow = 4;
			this.TiffCompression = TiffCompression.LZW;
			this.AztecCodeByteEncodingName = "ISO-8859-1";
			this.Pdf417ByteEncodingName = "ISO-8859-1";
			this.DataMatrixByteEncodingName = "ISO-8859-1";
			this.MaxiCodeDrawPixelBasedSymbol = true;
		}

		#endregion


		
		#region Internal members

		/// <summary>
		/// Static, so one value is shared by every instance of the control in the application
		/// domain. Setting LicenseOwner from any page changes it for all pages.
		/// </summary>
		private static string defaultCaptionOne;

		/// <summary>
		/// Static backing field for LicenseKey, shared process-wide like defaultCaptionOne.
		/// </summary>
		private static string defaultCaptionTwo;

		private string cachedCode;

		private System.Web.UI.WebControls.Style textFontStyle;

		/// <summary>
		/// A single static renderer, shared by every control instance and every request.
		/// </summary>
		static BarcodeRenderer barcodeRenderer = new BarcodeRenderer();


		/// <summary>
		/// Render this control to the output parameter specified.
		/// </summary>
		/// <param name="writer"> output. The HTML writer to write out to </param>
		protected override void Render(HtmlTextWriter writer)
		{
			// base.Render is not called, so WebControl's own wrapping tag and style attributes are
			// not written. All output comes from RenderBarcodeTag.
			this.RenderBarcodeTag(writer);
		}


		internal BarcodeSettings BuildImage()
		{
			return CreateOptions(this);
		}

		#endregion

		
		#region Barcode Professional Properties

		/// <summary>
		/// Get the Text Font object
		/// </summary>
		[Description("The font for the Text property."),
		Bindable(true),
		NotifyParentProperty(true),
		Category("Appearance"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public System.Web.UI.WebControls.FontInfo TextFont 
		{
			get
			{
				// The Style is created lazily on first read. Its Font is returned by reference, so
				// changing the returned FontInfo changes this style.
				if (this.textFontStyle == null)
				{ 
					textFontStyle = new System.Web.UI.WebControls.Style(); 
				}
				return this.textFontStyle.Font; 
			}
		}




		/// <summary>
		/// Used only by the ASP.NET framework
		/// </summary>
		/// <returns> A value to be saved to the control view state</returns>
		protected override object SaveViewState() 
		{
			// Slot 0 holds the base control state and slot 1 holds the TextFont style state.
			// LoadViewState reads the same two slots in the same order, so both methods must
			// change together.
			object[] array1 = new object[2];
			array1[0] = base.SaveViewState();
			array1[1] = ((IStateManager) textFontStyle).SaveViewState();
			return array1;
		}


		/// <summary>
		/// Used only by the ASP.NET framework
		/// </summary>
		/// <param name="savedState">The saved state to initialize the control and be associated with for the view states</param>
		protected override void LoadViewState(object savedState) 
		{
			// The saved state must be the two-element array built by SaveViewState. Base state is
			// restored first, then the text font style.
			object[] array1 = (object[]) savedState;
			base.LoadViewState(array1[0]);
			((IStateManager) this.textFontStyle).LoadViewState(array1[1]);
		}


		/// <summary>
		/// Used only by the ASP.NET framework
		/// </summary>
		protected override void TrackViewState() 
		{
			// The text font style starts tracking with the control. Without this, font changes
			// made after tracking starts would not be saved.
			base.TrackViewState();
			if (this.textFontStyle != null)
			{
				((IStateManager) this.textFontStyle).TrackViewState();
			}
		}


		/// <summary>
		///Licensed Company Name
		/// </summary>	
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static string LicenseOwner
		{
			get { return defaultCaptionOne; }
			set { defaultCaptionOne = value; }
		}

		/// <summary>
		///Licensed key
		/// </summary>	
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static string LicenseKey
		{
			get { return defaultCaptionTwo; }
			set { defaultCaptionTwo = value; }
		}



		/// <summary>
		/// Gets or sets whether checksum must be generated and attached to the value to encode.
		/// </summary>
		[DefaultValue(true)
		]
		[Category("Barcode")]
		[Description("Gets or sets whether checksum must be generated and attached to the value to encode.")]
		public bool AddChecksum
		{
			get
			{
				// Every getter of this form returns a fixed default when the key is absent. That
				// default must match the constructor value and the DefaultValue attribute. The
				// getter unboxes to the exact property type, so storing a different type under the
				// key throws InvalidCastException on read.
				object obj = this.ViewState["AddChecksum"];
				if (obj == null)
				{
					return true;
				}
				return (bool) obj;
			}
			set { this.ViewState["AddChecksum"] = value; }
		}


		/// <summary>
		/// Gets or sets whether AntiAlias effect must be applied to all the texts in the barcode image.
		/// </summary>
		[DefaultValue(false)
		]
		[Category("Appearance")]
		[Description("Gets or sets whether AntiAlias effect must be applied to all the texts in the barcode image.")]
		public bool AntiAlias
		{
			get
			{
				object obj = this.ViewState["AntiAlias"];
				if (obj == null)
				{
					return false;
				}
				return (bool) obj;
			}
			set { this.ViewState["AntiAlias"] = value; }
		}

		/// <summary>
		/// Gets or sets whether the barcode image is automatically resized to display its entire contents.
		/// </summary>
		[DefaultValue(true)
		]
		[Category("Layout")]
		[Description("Gets or sets whether the barcode image is automatically resized to display its entire contents.")]
		public bool AutoSize
		{
			get
			{
				object obj = this.ViewState["AutoSize"];
				if (obj == null)
				{
					return true;
				}
				return (bool) obj;
			}
			set { this.ViewState["AutoSize"] = value; }
		}
		

		/// <summary>
		/// Gets or sets the module size. The unit of measure must be specified to BarcodeUnit property.
		/// </summary>
		[DefaultValue(0.0417)
		]
		[Category("Symbology - Aztec Code")]
		[Description("Gets or sets the module size. The unit of measure must be specified to BarcodeUnit property.")]
		public double AztecCodeModuleSize
		{
			get
			{
				object obj = this.ViewState["AztecCodeModuleSize"];
				if (obj == null)
				{
					return 0.0417;
				}
				return (double) obj;
			}
			set { this.ViewState["AztecCodeModuleSize"] = value; }
		}


		/// <summary>
		/// Gets or sets the Aztec Code Format to use on that symbology.
		/// </summary>
		[DefaultValue(typeof(AztecCodeFormat), "Auto")
		]
		[Category("Symbology - Aztec Code")]
		[Description("Gets or sets the Aztec Code Format to use on that symbology.")]
		[TypeConverter(typeof(AztecCodeFormat))]
		public AztecCodeFormat AztecCodeFormat
		{
			get
			{
				object obj = this.ViewState["AztecCodeFormat"];
				if (obj == null)
				{
					return AztecCodeFormat.Auto;
				}
				return (AztecCodeFormat) obj;
			}
			set { this.ViewState["AztecCodeFormat"] = value; }
		}


		/// <summary>
		/// Gets or sets the Encoding Name (Code Page) to be used for Aztec Code in Byte Compaction mode. Default it ISO-8859-1.
		/// </summary>
		[DefaultValue("ISO-8859-1"),
		Category("Symbology - Aztec Code"),
		Description("Gets or sets the Encoding Name (Code Page) to be used for Aztec Code in Byte Compaction mode. Default it ISO-8859-1.")]
		public string AztecCodeByteEncodingName
		{
			get
			{
				object obj = this.ViewState["AztecCodeByteEncodingName"];
				if (obj == null)
				{
					return "ISO-8859-1";
				}
				return obj.ToString();
			}
			set
			{
				// The value is first tried as an encoding name such as "ISO-8859-1". If that
				// fails, it is parsed as a code page number such as "1252". When both attempts
				// fail, including a null or non-numeric string, the setter throws
				// ArgumentException and keeps the stored value unchanged.
				try
				{
 					System.Text.Encoding.GetEncoding(value);
				}
				catch
				{
					try
					{
 						System.Text.Encoding.GetEncoding(int.Parse(value));
					}
					catch
					{
						throw new System.ArgumentException("Unsupported encoding");
					}
				}

				// The string is stored exactly as given, not as the resolved encoding's canonical
				// name.
				this.ViewState["AztecCodeByteEncodingName"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the Error Correction Percentage to apply for Aztec Code symbology. Default is 23.
		/// </summary>
		[DefaultValue(23)
		]
		[Category("Symbology - Aztec Code")]
		[Description("Gets or sets the Error Correction Percentage to apply for Aztec Code symbology. Default is 23.")]
		public int AztecCodeErrorCorrection
		{
			get
			{
				object obj = this.ViewState["AztecCodeErrorCorrection"];
				if (obj == null)
				{
					return 23;
				}
				return (int) obj;
			}
			set { this.ViewState["AztecCodeErrorCorrection"] = value; }
		}

		/// <summary>
		/// Gets or sets the Aztec Code Rune value. It must be a value from 0 to 255 and is available for Aztec Code Compact Format only.
		/// </summary>
		[DefaultValue(-1)
		]
		[Category("Symbology - Aztec Code")]
		[Description("Gets or sets the Aztec Code Rune value. It must be a value from 0 to 255 and is available for Aztec Code Compact Format only.")]
		public int AztecCodeRune
		{
			get
			{
				object obj = this.ViewState["AztecCodeRune"];
				if (obj == null)
				{
					// The default -1 lies outside the 0 to 255 range described above. The setter
					// stores any int as given.
					return -1;
				}
				return (int) obj;
			}
			set { this.ViewState["AztecCodeRune"] = value; }
		}


		/// <summary>
		/// Gets or sets the extra space inside the top border. The unit of measure must be specified to BarcodeUnit property.
		/// </summary>
		[Category("Layout")]
		[DefaultValue(0)]
		[Description("Gets or sets the extra space inside the top border. The unit of measure must be specified to BarcodeUnit property.")]
		public double TopPadding
		{
			get
			{
				object obj = this.ViewState["TopPadding"];
				if (obj == null)
				{
					return 0;
				}
				return (double) obj;
			}
			set { this.ViewState["TopPadding"] = value; }
		}



		/// <summary>
		/// Gets or sets the text color for using when rendering Text property.
		/// </summary>
		[DefaultValue(typeof(System.Drawing.Color), "Black")
		]
		[Category("Appearance")]
		[Description("Gets or sets the text color for using when rendering Text property.")]
		public System.Drawing.Color TextForeColor
		{
			get
			{
				object obj = this.ViewState["TextForeColor"];
				if (obj == null)
				{
					return System.Drawing.Color.Black;
				}
				return (System.Drawing.Color) obj;
			}
			set { this.ViewState["TextForeColor"] = value; }
		}


		/// <summary>
		/// Gets or sets the TIFF compression algorithm to be used when saving barcodes in such image format.
		/// </summary>
		[DefaultValue(typeof(TiffCompression), "LZW")
		]
		[Category("Appearance")]
		[Description("Gets or sets the TIFF compression algorithm to be used when saving barcodes in such image format.")]
		public TiffCompression TiffCompression
		{
			get
			{
				object obj = this.ViewState["TiffCompression"];
				if (obj == null)
				{
					return TiffCompression.LZW;
				}
				return (TiffCompression) obj;
			}
			set { this.ViewState["TiffCompression"] = value; }
		}


		/// <summary>
		/// Gets or sets the extra space inside the bottom border. The unit of measure must be specified to BarcodeUnit property.
		/// </summary>
		[DefaultValue(0)
		]
		[Category("Layout")]
		[Description("Gets or sets the extra space inside the bottom border. The unit of measure must be specified to BarcodeUnit property.")]
		public double BottomPadding
		{
			get
			{
				object obj = this.ViewState["BottomPadding"];
				if (obj == null)
				{
					return 0;
				}
				return (double) obj;
			}
			set { this.ViewState["BottomPadding"] = value; }
		}


		/// <summary>
		/// Gets or sets the extra space inside the left border. The unit of measure must be specified to BarcodeUnit property.
		/// </summary>
		[DefaultValue(0)
		]
		[Category("Layout")]
		[Description("Gets or sets the extra space inside the left border. The unit of measure must be specified to BarcodeUnit property.")]
		public double LeftPadding
		{
			get
			{
				object obj = this.ViewState["LeftPadding"];
				if (obj == null)
				{
					return 0;
				}
				return (double) obj;
			}
			set { this.ViewState["LeftPadding"] = value; }
		}



		/// <summary>
		/// Gets or sets the extra space inside the right border. The unit of measure must be specified to BarcodeUnit property.
		/// </summary>
		[Category("Layout")]
		[DefaultValue(0)]
		[Description("Gets or sets the extra space inside the right border. The unit of measure must be specified to BarcodeUnit property.")]
		public double RightPadding
		{
			get
			{
				object obj = this.ViewState["RightPadding"];
				if (obj == null)
				{
					return 0;
				}
				return (double) obj;
			}
			set { this.ViewState["RightPadding"] = value; }
		}


		/// <summary>
		/// Gets or sets the unit of measure for the barcode dimensions. Defauls is Inch. It must precede any barcode dimension properties settings.
		/// </summary>
		[TypeConverter(typeof(BarcodeUnit))
		]
		[DefaultValue(typeof(BarcodeUnit), "Inch")]
		[Category("Layout")]
		[Description("Gets or sets the unit of measure for the barcode dimensions. Defauls is Inch. It must precede any barcode dimension properties settings.")]
		public BarcodeUnit BarcodeUnit
		{
			get
			{
				object obj = this.ViewState["BarcodeUnit"];
				if (obj == null)
				{
					return BarcodeUnit.Inch;
				}
				return (BarcodeUnit) obj;
			}
			set
			{
				// A value is written only when it differs from the current one. Assigning Inch
				// while the key is unset therefore leaves the key absent, and the getter's default
				// still supplies Inch.
				if (this.BarcodeUnit != value)
				{
					this.ViewState["BarcodeUnit"] = value;
				}
			}
		}


		/// <summary>
		/// Gets or sets whether checksum value must be displayed after the value to encode in the barcode image.
		/// </summary>
		[DefaultValue(true)
		]
		[Category("Appearance")]
		[Description("Gets or sets whether checksum value must be displayed after the value to encode in the barcode image.")]
		public bool DisplayChecksum
		{
			get
			{
				object obj = this.ViewState["DisplayChecksum"];
				if (obj == null)
				{
					return true;
				}
				return (bool) obj;
			}
			set { this.ViewState["DisplayChecksum"] = value; }
		}



		/// <summary>
		/// Gets or sets the barcode image resolution in dots per inch.
		/// </summary>
		[DefaultValue(96F)]
		[Category("Appearance")]
		[Description("Gets or sets the barcode image resolution in dots per inch.")]
		public float Dpi
		{
			get
			{
				object obj = this.ViewState["Dpi"];
				if (obj == null)
				{
					return 96F;
				}
				return (float) obj;
			}
			set { this.ViewState["Dpi"] = value; }
		}


		/// <summary>
		/// Gets or sets whether the barcode image should be stored in the ASP.NET Output Cache.
		/// </summary>
		[DefaultValue(false)
		]
		[Category("Caching And Rendering")]
		[Description("Gets or sets whether the barcode image should be stored in the ASP.NET Output Cache.")]
		public bool UseCache
		{
			get
			{
				object obj = this.ViewState["UseCache"];
				if (obj == null)
				{
					return false;
				}
				return (bool) obj;
			}
			set { this.ViewState["UseCache"] = value; }
		}


		/// <summary>
		/// Gets or sets the time at which the output image expires and is removed from the server cache.
		/// </summary>
		[Category("Caching And Rendering")]
		[Description("Gets or sets the time at which the output image expires and is removed from the server cache.")]
		public DateTime CacheExpiresAtDateTime
		{
			get
			{
				object obj = this.ViewState["CacheExpiresAtDateTime"];
				if (obj == null)
				{
					// With no DefaultValue attribute, DateTime.MinValue is returned whenever no
					// expiry time has been set.
					return System.DateTime.MinValue;
				}
				return (DateTime) obj;
			}
			set { this.ViewState["CacheExpiresAtDateTime"] = value; }
		}


		/// <summary>
		/// Gets or sets the number of seconds that the server can cache the output image.
		/// </summary>
		[DefaultValue(-1)
		]
		[Category("Caching And Rendering")]
		[Description("Gets or sets the number of seconds that the server can cache the output image.")]
		public int CacheExpiresInSeconds
		{
			get
			{
				object obj = this.ViewState["CacheExpiresInSeconds"];
				if (obj == null)
				{
					// -1 is the value returned when no number of seconds has been set. It matches
					// the DefaultValue attribute.
					return -1;
				}
				return (int) obj;
			}
			set { this.ViewState["CacheExpiresInSeconds"] = value; }
		}


		/// <summary>
		/// Gets or sets the alternate text displayed in the Barcode Professional control when the barcode image is unavailable. Browsers that support the ToolTips feature display this text as a ToolTip.
		/// </summary>
		[DefaultValue(""),
		Bindable(true),
		Category("Appearance"),
		Description("Gets or sets the alternate text displayed in the Barcode Professional control when the barcode image is unavailable. Browsers that support the ToolTips feature display this text as a ToolTip.")]
		public string AlternateText
		{
			get
			{
				// A stored null, or no entry at all, reads back as an empty string, so callers
				// never get null.
				string obj = ((string) (this.ViewState["AlternateText"]));
				if (obj != null)
				{
					return obj;
				}
				return string.Empty;
			}
			set { this.ViewState["AlternateText"] = value; }
		}


		/// <summary>
		/// Get or sets whether the Bc image is enabled
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override bool Enabled
		{
			// Only hidden from the designer and from code completion. It still behaves exactly
			// like the base Enabled property.
			get
			{
				return base.Enabled;
			}
			set { base.Enabled = value; }
		}


		/// <summary>
		/// These characters are meant to be embedded in the value to encode.
		/// </summary>
		public const char FNC1 = 'È'; //Unicode character value for FNC1 in Code128 or EAN128
		public const char AI2 = 'Ê';
		public const char AI3 = 'Ë';
		public const char AI4 = 'Ì';
		public const char AI5 = 'Í';
		/// <summary>
		/// ASCII control characters: group separator (0x1D), record separator (0x1E) and end of
		/// transmission (0x04).
		/// </summary>
		public const char GS = (char) 0x1D;
		public const char RS = (char) 0x1E;
		public const char EOT = (char) 0x04;
		/// <summary>
		/// These are separate from FNC1 above, which the comment ties to Code128 or EAN128.
		/// </summary>
		public const char CODE128_FNC1 = 'Ĭ';
		public const char CODE128_FNC2 = 'ĭ';
		public const char CODE128_FNC3 = 'Į';
		public const char CODE128_FNC4 = 'į';
		#endregion
	}
}
