/*
 * A Windows Forms control that draws one barcode described by a BarcodeSettings object and exposes
 * that object's values as designer properties. Most property setters follow one path: skip an
 * equal value, write the new one into settings, clear outputValid and call Refresh, so the control
 * repaints before the setter returns. OnPaint then draws through DrawBarcode with inch page units
 * and, when AutoSize is on, resizes the control to the last drawn layout. SizeToControl,
 * EanUpcMagnificationFactor and TiffCompression are kept in fields of the control instead of in
 * settings. The image and EPS members hand off to CreateBitmap, SaveImage, SaveEps and
 * GetEpsContent, and GetObjectData writes every property under a key looked up by id in
 * ResourceStrings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Neodynamic.WinControls.BarcodeProfessional
{
  /// <summary>
  /// Core of the control: its settings, painting, the core properties and the public image, EPS,
  /// serialization and XML methods. The other partials (.2 to .7, _2) hold the rest and call these.
  /// </summary>
  [Designer("Neodynamic.WinControls.Design.BarcodeProfessionalDesigner, Neodynamic.WinControls.Design")]
  public partial class BarcodeProfessional : Control, ISerializable, IXmlSerializable, ICloneable{

    /// <summary>
    /// Holds the encoding and appearance values the renderer reads; most public properties below
    /// are plain get/set wrappers over its accessor pairs, often under a different name, and
    /// DrawSymbol passes this same object to the renderer.
    /// </summary>
    private BarcodeSettings settings = new BarcodeSettings();
    /// <summary>
    /// One renderer instance is kept for the control's lifetime and reused on each call of
    /// DrawSymbol instead of being created per paint.
    /// </summary>
    private BarcodeRenderer2 renderer = new BarcodeRenderer2();
    // Cleared by every setter; the next paint rebuilds the symbol.
    private bool outputValid;
    // Screen pixels per inch, read from the control's Graphics.
    private float pixelsPerUnit = 96f;
    private bool monochrome;
    /// <summary>
    /// OnPaint reads X and Y as the drawn width and height in inches, multiplying them by
    /// pixelsPerUnit, and skips the AutoSize resize while X is not above zero.
    /// </summary>
    private PointD lastLayout;
    /// <summary>
    /// LZW by default. Its setter neither compares, clears outputValid nor repaints, since the
    /// on-screen drawing shown here does not use it.
    /// </summary>
    private TiffCompression tiffCompression = TiffCompression.LZW;
    /// <summary>
    /// When true, OnPaint passes the control's pixel size, converted to BarcodeUnit, as the target
    /// size; when false it passes SizeF.Empty.
    /// </summary>
    private bool sizeToControl;
    /// <summary>
    /// Zero by default. ApplyMagnificationFactor scales the nominal EAN/UPC module width and bar
    /// height by this value; the property setter below only stores it.
    /// </summary>
    private float eanUpcMagnificationFactor;

    public BarcodeProfessional(){
      // AllPaintingInWmPaint together with UserPaint sends all drawing through OnPaint,
      // OptimizedDoubleBuffer paints into a back buffer so bars don't flicker, and ResizeRedraw
      // repaints on every resize, which SizeToControl needs because the target size follows Width
      // and Height.
      SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
      // The screen's horizontal DPI replaces the 96 default and the Graphics is disposed at once
      // by the using block. OnPaint uses this one value for both axes, so Width and Height are
      // converted alike.
      using (Graphics g = CreateGraphics())
        pixelsPerUnit = g.DpiX;
    }

    /// <summary>
    /// Restores a control written by GetObjectData.
    /// </summary>
    protected BarcodeProfessional(SerializationInfo info, StreamingContext context) : this(){
      // The chained this() runs first, so control styles and the DPI are in place before the
      // stored values are applied.
      ReadSerializedProperties(info, context);
    }

    protected override void OnPaint(PaintEventArgs e){
      base.OnPaint(e);
      // With inch page units one drawing unit is one inch; the target size below is first computed
      // in inches from pixels and then converted into BarcodeUnit.
      e.Graphics.PageUnit = GraphicsUnit.Inch;
      // With SizeToControl on, a 192 x 96 pixel control at 96 DPI is 2 x 1 inches, which becomes
      // about 50.8 x 25.4 when BarcodeUnit is Millimeter. With it off, SizeF.Empty is passed
      // instead.
      DrawBarcode(e.Graphics, PointF.Empty, SizeToControl ? new SizeF((float)BarcodeHelpers.Convert(BarcodeUnit.Inch, Width / pixelsPerUnit, this.BarcodeUnit), (float)BarcodeHelpers.Convert(BarcodeUnit.Inch, Height / pixelsPerUnit, this.BarcodeUnit)) : SizeF.Empty);
      // Reached only after DrawBarcode returns, so if drawing throws the flag stays false.
      outputValid = true;
      if (AutoSize && lastLayout.GetX() > 0){
        // Math.Ceiling rounds up so no partial pixel of the layout is cut off: a width of 1.503
        // inches at 96 DPI is 144.29 pixels and becomes 145.
        Size size = new Size((int)Math.Ceiling(lastLayout.GetX() * pixelsPerUnit), (int)Math.Ceiling(lastLayout.GetY() * pixelsPerUnit));
        // lastLayout is taken as the unrotated size; a quarter turn swaps the drawn width and
        // height, so the pixel size is swapped to match. A 145 x 60 layout becomes a 60 x 145
        // control at 90 or 270 degrees.
        if (Rotate == Rotate.Degree90 || Rotate == Rotate.Degree270)
          size = new Size(size.Height, size.Width);
        // Size is assigned only when it differs, since with ResizeRedraw set each size change
        // invalidates the control and brings another paint.
        if (size != Size)
          Size = size;
      }
    }

    protected override void OnFontChanged(EventArgs e){
      base.OnFontChanged(e);
      // Runs after the base class has raised FontChanged, and hands the control's new Font to
      // ApplyFont.
      ApplyFont(Font);
    }

    /// <summary>
    /// Draws the symbol alone (no background or border) at location.
    /// </summary>
    private void DrawSymbol(Graphics graphics, PointF location, SizeF size){
      // Location and size go to the renderer unchanged, in whatever page unit graphics is set to;
      // OnPaint sets inches before its own drawing.
      renderer.DrawBarcode(settings, graphics, location, size);
    }

    /// <summary>
    /// EAN/UPC magnification: the nominal 0.33 mm module and 22.85 mm bars times the factor.
    /// </summary>
    private void ApplyMagnificationFactor(){
      // Module width is 0.33 mm times the factor, converted from millimetres into the current
      // unit. A factor of 1 in Inch gives about 0.0130; a factor of 0.8 gives 0.264 mm, about
      // 0.0104 inch. This overwrites what BarWidth returns.
      settings.SetBarWidth(BarcodeHelpers.Convert(BarcodeUnit.Millimeter, 0.33 * EanUpcMagnificationFactor, settings.BarcodeUnit()));
      // Bar height is 22.85 mm times the factor, written to the NarrowBarWidth slot that BarHeight
      // reads, so this overwrites BarHeight. A factor of 0.8 gives 18.28 mm, about 0.72 inch; a
      // factor of 0 makes both sizes zero.
      settings.SetNarrowBarWidth(BarcodeHelpers.Convert(BarcodeUnit.Millimeter, 22.85 * EanUpcMagnificationFactor, settings.BarcodeUnit()));
    }

    private string GetSupplementData(string value){
      // The value comes back exactly as given, with no part split off or changed.
      return value;
    }

    #region "Core properties"

    /// <summary>
    /// Gets or sets the unit of measure of every size property. Changing it converts them.
    /// </summary>
    [Description("Gets or sets the unit of measure for all barcode dimensions.")]
    [Category("Barcode"), DefaultValue(typeof(BarcodeUnit), "Inch")]
    public BarcodeUnit BarcodeUnit{
      get{
        // The unit lives in settings; every size property reads and writes its number in this
        // unit.
        return this.settings.BarcodeUnit();
      }
      set{
        // An equal unit returns early, so no conversion and no repaint take place.
        if (this.settings.BarcodeUnit() != value){
          BarcodeUnit from = this.settings.BarcodeUnit();
          // Must run before SetBarcodeUnit: it is handed the old unit explicitly while the sizes
          // still hold numbers in that unit. Going from Inch to Millimeter, a size of 0.01 becomes
          // 0.254.
          ConvertUnits(from, value);
          this.settings.SetBarcodeUnit(value);
          // Clearing the flag tells the next paint to rebuild; Refresh invalidates the control and
          // repaints it at once, so the new unit shows before the setter returns.
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the text displayed with the barcode.
    /// </summary>
    [Description("Gets or sets the text displayed with the barcode.")]
    [Category("Appearance"), DefaultValue("")]
    public override string Text{
      get{
        return this.settings.DisplayText();
      }
      set{
        // Text is compared by value, so assigning the same string does nothing and causes no
        // repaint.
        if (this.settings.DisplayText() != value){
          this.settings.SetDisplayText(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the font of the text displayed with the barcode.
    /// </summary>
    [Description("Gets or sets the font of the text displayed with the barcode.")]
    [Category("Appearance")]
    public Font TextFont{
      get{
        // Style starts at Regular, which is zero, and gains one flag per settings switch; bold
        // plus underline gives Bold | Underline.
        FontStyle style = FontStyle.Regular;
        if (settings.CaptionFontBold()) style |= FontStyle.Bold;
        if (settings.CaptionFontItalic()) style |= FontStyle.Italic;
        if (settings.CaptionFontUnderline()) style |= FontStyle.Underline;
        if (settings.CaptionFontStrikeout()) style |= FontStyle.Strikeout;
        // A new Font is built on every get from the stored name, size in points and style, so each
        // read yields a separate object that the caller holds and should dispose.
        return new Font(settings.CaptionFontName(), (float)settings.CaptionFontSize(), style);
      }
      set{
        // Unlike the wrapped setters there is no equality check, flag change or Refresh here; all
        // handling of the new font is in ApplyTextFont.
        ApplyTextFont(value);
      }
    }

    /// <summary>
    /// Gets or sets whether the control takes the size of the barcode.
    /// </summary>
    [Description("Gets or sets whether the control takes the size of the barcode.")]
    [Category("Layout"), DefaultValue(false)]
    public override bool AutoSize{
      get{
        // Stored in settings; OnPaint reads it through this property to decide whether to resize
        // the control to lastLayout.
        return this.settings.AutoSize();
      }
      set{
        if (this.settings.AutoSize() != value){
          this.settings.SetAutoSize(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets whether the barcode is stretched to the control size.
    /// </summary>
    [Description("Gets or sets whether the barcode is stretched to the control size.")]
    [Category("Layout"), DefaultValue(false)]
    public bool SizeToControl{
      get{
        // Kept in a field of the control, not in settings; OnPaint reads it to choose between the
        // control's size and SizeF.Empty.
        return this.sizeToControl;
      }
      set{
        if (this.sizeToControl != value){
          this.sizeToControl=value;
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the EAN/UPC magnification factor; 0 leaves the bar sizes as set.
    /// </summary>
    [Description("Gets or sets the EAN/UPC magnification factor.")]
    [Category("Symbology - EAN And UPC"), DefaultValue(0f)]
    public float EanUpcMagnificationFactor{
      get{
        // A field of the control that ApplyMagnificationFactor reads when it rescales the EAN/UPC
        // sizes.
        return this.eanUpcMagnificationFactor;
      }
      set{
        // Exact float comparison; the setter stores the factor and repaints but does not itself
        // rescale BarWidth or BarHeight.
        if (this.eanUpcMagnificationFactor != value){
          this.eanUpcMagnificationFactor=value;
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the compression of TIFF output.
    /// </summary>
    [Description("Gets or sets the compression of TIFF output.")]
    [Category("Image"), DefaultValue(typeof(TiffCompression), "LZW")]
    public TiffCompression TiffCompression{
      get{
        return this.tiffCompression;
      }
      set{
        // Assigned without comparison and without clearing outputValid or repainting, since the
        // painted symbol does not depend on it.
        this.tiffCompression=value;
      }
    }

    /// <summary>
    /// Gets or sets the value to encode.
    /// </summary>
    [Description("Gets or sets the value to encode.")]
    [Category("Barcode"), DefaultValue("12345678")]
    public string Code{
      get{
        // The value to encode is stored as given; the setter itself does no check on its
        // characters or length.
        return this.settings.Code();
      }
      set{
        if (this.settings.Code() != value){
          this.settings.SetCode(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the barcode symbology.
    /// </summary>
    [Description("Gets or sets the barcode symbology.")]
    [Category("Barcode"), DefaultValue(typeof(Symbology), "Code128")]
    [Editor("Neodynamic.WinControls.Design.SymbologyEditor, Neodynamic.WinControls.Design", typeof(System.Drawing.Design.UITypeEditor))]
    public Symbology Symbology{
      get{
        // Changing symbology clears the flag so the next paint builds the symbol with the new
        // symbology's rules.
        return this.settings.Symbology();
      }
      set{
        if (this.settings.Symbology() != value){
          this.settings.SetSymbology(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the bars height. The unit of measure must be specified to BarcodeUnit property.
    /// </summary>
    [Description("Gets or sets the bars height. The unit of measure must be specified to BarcodeUnit property.")]
    [Category("Barcode"), DefaultValue(1.0)]
    public double BarHeight{
      get{
        // Bar height is kept in the settings' NarrowBarWidth slot, the same slot
        // ApplyMagnificationFactor fills with 22.85 mm times the factor.
        return this.settings.NarrowBarWidth();
      }
      set{
        if (this.settings.NarrowBarWidth() != value){
          this.settings.SetNarrowBarWidth(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the narrow bar (module) width. The unit of measure must be specified to BarcodeUnit property.
    /// </summary>
    [Description("Gets or sets the narrow bar (module) width. The unit of measure must be specified to BarcodeUnit property.")]
    [Category("Barcode"), DefaultValue(0.01)]
    public double BarWidth{
      get{
        // Module width; ApplyMagnificationFactor writes over it with 0.33 mm times the factor.
        return this.settings.BarWidth();
      }
      set{
        if (this.settings.BarWidth() != value){
          this.settings.SetBarWidth(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the wide bars to narrow bars ratio.
    /// </summary>
    [Description("Gets or sets the wide bars to narrow bars ratio.")]
    [Category("Barcode"), DefaultValue(2.0)]
    public double BarRatio{
      get{
        // The ratio is kept in the settings' TextMargin slot; both getter and setter go through
        // TextMargin, so BarRatio and that slot are one value.
        return this.settings.TextMargin();
      }
      set{
        if (this.settings.TextMargin() != value){
          this.settings.SetTextMargin(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the amount added to (or taken off) every bar width.
    /// </summary>
    [Description("Gets or sets the amount added to (or taken off) every bar width.")]
    [Category("Barcode"), DefaultValue(0.0)]
    public double BarWidthAdjustment{
      get{
        // The adjustment is kept in the settings' ModuleWidth slot, which is separate from the
        // BarWidth slot.
        return this.settings.ModuleWidth();
      }
      set{
        if (this.settings.ModuleWidth() != value){
          this.settings.SetModuleWidth(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the color of the bars.
    /// </summary>
    [Description("Gets or sets the color of the bars.")]
    [Category("Appearance"), DefaultValue(typeof(Color), "Black")]
    public Color BarColor{
      get{
        // Bar colour is the settings' ForeColor; the control's own ForeColor is a separate value,
        // and GetObjectData writes both.
        return this.settings.ForeColor();
      }
      set{
        if (this.settings.ForeColor() != value){
          this.settings.SetForeColor(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the padding around the barcode.
    /// </summary>
    [Description("Gets or sets the padding around the barcode.")]
    [Category("Layout")]
    public Margin BarcodePadding{
      get{
        // Padding is the settings' Margin object; GetObjectData stores it through ToConfigString.
        return this.settings.Margin();
      }
      set{
        if (this.settings.Margin() != value){
          this.settings.SetMargin(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the quiet zone width.
    /// </summary>
    [Description("Gets or sets the quiet zone width.")]
    [Category("Barcode"), DefaultValue(0.1)]
    public double QuietZoneWidth{
      get{
        // Quiet zone width in BarcodeUnit, kept in settings under the same name.
        return this.settings.QuietZoneWidth();
      }
      set{
        if (this.settings.QuietZoneWidth() != value){
          this.settings.SetQuietZoneWidth(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the space between the top text and the bars.
    /// </summary>
    [Description("Gets or sets the space between the top text and the bars.")]
    [Category("Layout"), DefaultValue(0.0)]
    public double TopMargin{
      get{
        // Gap between the top text and the bars in BarcodeUnit; BottomMargin below is its
        // counterpart.
        return this.settings.TopMargin();
      }
      set{
        if (this.settings.TopMargin() != value){
          this.settings.SetTopMargin(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the space between the bars and the bottom text.
    /// </summary>
    [Description("Gets or sets the space between the bars and the bottom text.")]
    [Category("Layout"), DefaultValue(0.0)]
    public double BottomMargin{
      get{
        return this.settings.BottomMargin();
      }
      set{
        if (this.settings.BottomMargin() != value){
          this.settings.SetBottomMargin(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the alignment of the text.
    /// </summary>
    [Description("Gets or sets the alignment of the text.")]
    [Category("Appearance"), DefaultValue(typeof(Alignment), "AboveCenter")]
    public Alignment TextAlignment{
      get{
        // TextAlignment places the free caption and CodeAlignment the encoded value, each from its
        // own settings slot.
        return this.settings.TextAlignment();
      }
      set{
        if (this.settings.TextAlignment() != value){
          this.settings.SetTextAlignment(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the alignment of the value to encode.
    /// </summary>
    [Description("Gets or sets the alignment of the value to encode.")]
    [Category("Appearance"), DefaultValue(typeof(Alignment), "BelowCenter")]
    public Alignment CodeAlignment{
      get{
        return this.settings.CodeAlignment();
      }
      set{
        if (this.settings.CodeAlignment() != value){
          this.settings.SetCodeAlignment(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the color of the text.
    /// </summary>
    [Description("Gets or sets the color of the text.")]
    [Category("Appearance"), DefaultValue(typeof(Color), "Black")]
    public Color TextForeColor{
      get{
        // Caption colour, kept apart from BarColor and from the control's ForeColor.
        return this.settings.CaptionColor();
      }
      set{
        if (this.settings.CaptionColor() != value){
          this.settings.SetCaptionColor(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets whether a check digit is added.
    /// </summary>
    [Description("Gets or sets whether a check digit is added.")]
    [Category("Barcode"), DefaultValue(true)]
    public bool AddChecksum{
      get{
        // Whether a check digit is added is kept in the settings' ShowChecksum slot; whether it is
        // shown is the separate DisplayChecksum switch below.
        return this.settings.ShowChecksum();
      }
      set{
        if (this.settings.ShowChecksum() != value){
          this.settings.SetShowChecksum(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets whether the check digit is displayed.
    /// </summary>
    [Description("Gets or sets whether the check digit is displayed.")]
    [Category("Appearance"), DefaultValue(true)]
    public bool DisplayChecksum{
      get{
        // Only affects what is displayed; the setter stores it without tying it to AddChecksum.
        return this.settings.DisplayChecksum();
      }
      set{
        if (this.settings.DisplayChecksum() != value){
          this.settings.SetDisplayChecksum(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets whether the text is drawn antialiased.
    /// </summary>
    [Description("Gets or sets whether the text is drawn antialiased.")]
    [Category("Appearance"), DefaultValue(true)]
    public bool AntiAlias{
      get{
        return this.settings.AntiAlias();
      }
      set{
        if (this.settings.AntiAlias() != value){
          this.settings.SetAntiAlias(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets whether the text may extend over the quiet zones.
    /// </summary>
    [Description("Gets or sets whether the text may extend over the quiet zones.")]
    [Category("Appearance"), DefaultValue(false)]
    public bool UseQuietZoneForText{
      get{
        return this.settings.UseQuietZoneForText();
      }
      set{
        if (this.settings.UseQuietZoneForText() != value){
          this.settings.SetUseQuietZoneForText(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets whether sizes are rounded to whole device pixels.
    /// </summary>
    [Description("Gets or sets whether sizes are rounded to whole device pixels.")]
    [Category("Appearance"), DefaultValue(false)]
    public bool SnapsToDevicePixels{
      get{
        // Kept in settings under the same name; the rounding itself is not done in this class.
        return this.settings.SnapsToDevicePixels();
      }
      set{
        if (this.settings.SnapsToDevicePixels() != value){
          this.settings.SetSnapsToDevicePixels(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the Codabar start character.
    /// </summary>
    [Description("Gets or sets the Codabar start character.")]
    [Category("Symbology - Codabar"), DefaultValue(typeof(CodabarStartStopChar), "A")]
    public CodabarStartStopChar CodabarStartChar{
      get{
        // Start and stop characters are stored independently, so they may differ.
        return this.settings.CodabarStartChar();
      }
      set{
        if (this.settings.CodabarStartChar() != value){
          this.settings.SetCodabarStartChar(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the Codabar stop character.
    /// </summary>
    [Description("Gets or sets the Codabar stop character.")]
    [Category("Symbology - Codabar"), DefaultValue(typeof(CodabarStartStopChar), "A")]
    public CodabarStartStopChar CodabarStopChar{
      get{
        return this.settings.CodabarStopChar();
      }
      set{
        if (this.settings.CodabarStopChar() != value){
          this.settings.SetCodabarStopChar(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the Code 128 character set.
    /// </summary>
    [Description("Gets or sets the Code 128 character set.")]
    [Category("Symbology - Code 128"), DefaultValue(typeof(Code128), "Auto")]
    public Code128 Code128CharSet{
      get{
        // The Code 128 character set is kept in the settings' Code128Settings slot.
        return this.settings.Code128Settings();
      }
      set{
        if (this.settings.Code128Settings() != value){
          this.settings.SetCode128Settings(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the Code 16K mode.
    /// </summary>
    [Description("Gets or sets the Code 16K mode.")]
    [Category("Symbology - Code 16K"), DefaultValue(typeof(Code16k), "Mode0")]
    public Code16k Code16kMode{
      get{
        // Kept in the settings' Code16kMode slot.
        return this.settings.Code16kMode();
      }
      set{
        if (this.settings.Code16kMode() != value){
          this.settings.SetCode16kMode(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the Data Matrix encoding.
    /// </summary>
    [Description("Gets or sets the Data Matrix encoding.")]
    [Category("Symbology - Data Matrix"), DefaultValue(typeof(DataMatrixEncoding), "Auto")]
    public DataMatrixEncoding DataMatrixEncoding{
      get{
        // Encoding mode and symbol format map to the settings' DataMatrixEncodingMode and
        // DataMatrixSymbolFormat slots.
        return this.settings.DataMatrixEncodingMode();
      }
      set{
        if (this.settings.DataMatrixEncodingMode() != value){
          this.settings.SetDataMatrixEncodingMode(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the Data Matrix format.
    /// </summary>
    [Description("Gets or sets the Data Matrix format.")]
    [Category("Symbology - Data Matrix"), DefaultValue(typeof(DataMatrixFormat), "Auto")]
    public DataMatrixFormat DataMatrixFormat{
      get{
        return this.settings.DataMatrixSymbolFormat();
      }
      set{
        if (this.settings.DataMatrixSymbolFormat() != value){
          this.settings.SetDataMatrixSymbolFormat(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the Data Matrix module size.
    /// </summary>
    [Description("Gets or sets the Data Matrix module size.")]
    [Category("Symbology - Data Matrix"), DefaultValue(0.02)]
    public double DataMatrixModuleSize{
      get{
        // Data Matrix has its own module size, separate from BarWidth.
        return this.settings.DataMatrixModuleSize();
      }
      set{
        if (this.settings.DataMatrixModuleSize() != value){
          this.settings.SetDataMatrixModuleSize(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets whether the tilde character is processed.
    /// </summary>
    [Description("Gets or sets whether the tilde character is processed.")]
    [Category("Symbology - Data Matrix"), DefaultValue(false)]
    public bool DataMatrixProcessTilde{
      get{
        return this.settings.DataMatrixProcessTilde();
      }
      set{
        if (this.settings.DataMatrixProcessTilde() != value){
          this.settings.SetDataMatrixProcessTilde(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the encoding name for bytes.
    /// </summary>
    [Description("Gets or sets the encoding name for bytes.")]
    [Category("Symbology - Data Matrix")]
    public string DataMatrixByteEncodingName{
      get{
        // The encoding name is stored as plain text; nothing here checks that it names a known
        // encoding.
        return this.settings.DataMatrixEncodingName();
      }
      set{
        if (this.settings.DataMatrixEncodingName() != value){
          this.settings.SetDataMatrixEncodingName(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the file id of a structured append.
    /// </summary>
    [Description("Gets or sets the file id of a structured append.")]
    [Category("Symbology - Data Matrix")]
    public string DataMatrixFileId{
      get{
        // The three structured-append values map to the settings' DataMatrixAppendId,
        // DataMatrixAppendTotal and DataMatrixAppendIndex slots, and each is stored without range
        // checks here.
        return this.settings.DataMatrixAppendId();
      }
      set{
        if (this.settings.DataMatrixAppendId() != value){
          this.settings.SetDataMatrixAppendId(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the symbol count of a structured append.
    /// </summary>
    [Description("Gets or sets the symbol count of a structured append.")]
    [Category("Symbology - Data Matrix"), DefaultValue(0)]
    public int DataMatrixSymbolCount{
      get{
        return this.settings.DataMatrixAppendTotal();
      }
      set{
        if (this.settings.DataMatrixAppendTotal() != value){
          this.settings.SetDataMatrixAppendTotal(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the symbol index of a structured append.
    /// </summary>
    [Description("Gets or sets the symbol index of a structured append.")]
    [Category("Symbology - Data Matrix"), DefaultValue(0)]
    public int DataMatrixSymbolIndex{
      get{
        return this.settings.DataMatrixAppendIndex();
      }
      set{
        if (this.settings.DataMatrixAppendIndex() != value){
          this.settings.SetDataMatrixAppendIndex(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the QR Code encoding.
    /// </summary>
    [Description("Gets or sets the QR Code encoding.")]
    [Category("Symbology - QR Code"), DefaultValue(typeof(QRCodeEncoding), "Auto")]
    public QRCodeEncoding QRCodeEncoding{
      get{
        // Kept in the settings' QRCodeEncodingMode slot.
        return this.settings.QRCodeEncodingMode();
      }
      set{
        if (this.settings.QRCodeEncodingMode() != value){
          this.settings.SetQRCodeEncodingMode(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the QR Code error correction level.
    /// </summary>
    [Description("Gets or sets the QR Code error correction level.")]
    [Category("Symbology - QR Code"), DefaultValue(typeof(QRCodeErrorCorrectionLevel), "M")]
    public QRCodeErrorCorrectionLevel QRCodeErrorCorrectionLevel{
      get{
        // Kept in the settings' QRCodeErrorLevel slot.
        return this.settings.QRCodeErrorLevel();
      }
      set{
        if (this.settings.QRCodeErrorLevel() != value){
          this.settings.SetQRCodeErrorLevel(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the QR Code version.
    /// </summary>
    [Description("Gets or sets the QR Code version.")]
    [Category("Symbology - QR Code"), DefaultValue(typeof(QRCodeVersion), "Auto")]
    public QRCodeVersion QRCodeVersion{
      get{
        return this.settings.QRCodeVersion();
      }
      set{
        if (this.settings.QRCodeVersion() != value){
          this.settings.SetQRCodeVersion(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the QR Code mask.
    /// </summary>
    [Description("Gets or sets the QR Code mask.")]
    [Category("Symbology - QR Code"), DefaultValue(typeof(QRCodeMask), "Auto")]
    public QRCodeMask QRCodeMask{
      get{
        // The mask is kept in the settings' QRCodeMaskPattern slot.
        return this.settings.QRCodeMaskPattern();
      }
      set{
        if (this.settings.QRCodeMaskPattern() != value){
          this.settings.SetQRCodeMaskPattern(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the QR Code module size.
    /// </summary>
    [Description("Gets or sets the QR Code module size.")]
    [Category("Symbology - QR Code"), DefaultValue(0.04)]
    public double QRCodeModuleSize{
      get{
        // QR Code has its own module size, separate from BarWidth and the other 2D sizes.
        return this.settings.QRCodeModuleSize();
      }
      set{
        if (this.settings.QRCodeModuleSize() != value){
          this.settings.SetQRCodeModuleSize(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets whether the tilde character is processed.
    /// </summary>
    [Description("Gets or sets whether the tilde character is processed.")]
    [Category("Symbology - QR Code"), DefaultValue(false)]
    public bool QRCodeProcessTilde{
      get{
        return this.settings.QRCodeProcessTilde();
      }
      set{
        if (this.settings.QRCodeProcessTilde() != value){
          this.settings.SetQRCodeProcessTilde(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the encoding name for bytes.
    /// </summary>
    [Description("Gets or sets the encoding name for bytes.")]
    [Category("Symbology - QR Code")]
    public string QRCodeByteEncodingName{
      get{
        // The byte encoding name is kept in the settings' QRCodeText slot.
        return this.settings.QRCodeText();
      }
      set{
        if (this.settings.QRCodeText() != value){
          this.settings.SetQRCodeText(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the Aztec Code error correction percentage.
    /// </summary>
    [Description("Gets or sets the Aztec Code error correction percentage.")]
    [Category("Symbology - Aztec Code"), DefaultValue(23)]
    public int AztecCodeErrorCorrection{
      get{
        // The correction percentage is kept in the settings' AztecLayers slot.
        return this.settings.AztecLayers();
      }
      set{
        if (this.settings.AztecLayers() != value){
          this.settings.SetAztecLayers(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the Aztec Code format.
    /// </summary>
    [Description("Gets or sets the Aztec Code format.")]
    [Category("Symbology - Aztec Code"), DefaultValue(typeof(AztecCodeFormat), "Auto")]
    public AztecCodeFormat AztecCodeFormat{
      get{
        // Kept in the settings' AztecFormat slot.
        return this.settings.AztecFormat();
      }
      set{
        if (this.settings.AztecFormat() != value){
          this.settings.SetAztecFormat(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the Aztec Code module size.
    /// </summary>
    [Description("Gets or sets the Aztec Code module size.")]
    [Category("Symbology - Aztec Code"), DefaultValue(0.04)]
    public double AztecCodeModuleSize{
      get{
        return this.settings.AztecModuleSize();
      }
      set{
        if (this.settings.AztecModuleSize() != value){
          this.settings.SetAztecModuleSize(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets whether the tilde character is processed.
    /// </summary>
    [Description("Gets or sets whether the tilde character is processed.")]
    [Category("Symbology - Aztec Code"), DefaultValue(false)]
    public bool AztecCodeProcessTilde{
      get{
        return this.settings.AztecProcessTilde();
      }
      set{
        if (this.settings.AztecProcessTilde() != value){
          this.settings.SetAztecProcessTilde(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the Aztec Rune value.
    /// </summary>
    [Description("Gets or sets the Aztec Rune value.")]
    [Category("Symbology - Aztec Code"), DefaultValue(-1)]
    public int AztecCodeRune{
      get{
        // The rune value is kept in the settings' AztecFixedByte slot.
        return this.settings.AztecFixedByte();
      }
      set{
        if (this.settings.AztecFixedByte() != value){
          this.settings.SetAztecFixedByte(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the encoding name for bytes.
    /// </summary>
    [Description("Gets or sets the encoding name for bytes.")]
    [Category("Symbology - Aztec Code")]
    public string AztecCodeByteEncodingName{
      get{
        // The byte encoding name is kept in the settings' ExtraText slot.
        return this.settings.ExtraText();
      }
      set{
        if (this.settings.ExtraText() != value){
          this.settings.SetExtraText(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the encoding name for bytes.
    /// </summary>
    [Description("Gets or sets the encoding name for bytes.")]
    [Category("Symbology - PDF417")]
    public string Pdf417ByteEncodingName{
      get{
        // Kept in the settings' Pdf417EncodingName slot.
        return this.settings.Pdf417EncodingName();
      }
      set{
        if (this.settings.Pdf417EncodingName() != value){
          this.settings.SetPdf417EncodingName(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets whether HIBC data is encoded in the ISO/IEC 15434 format.
    /// </summary>
    [Description("Gets or sets whether HIBC data is encoded in the ISO/IEC 15434 format.")]
    [Category("Symbology - HIBC"), DefaultValue(false)]
    public bool HibcUseIsoIec15434Encoding{
      get{
        // Kept in the settings' HibcIsoFormat slot.
        return this.settings.HibcIsoFormat();
      }
      set{
        if (this.settings.HibcIsoFormat() != value){
          this.settings.SetHibcIsoFormat(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the MICR character height.
    /// </summary>
    [Description("Gets or sets the MICR character height.")]
    [Category("Symbology - MICR"), DefaultValue(0.117)]
    public double MICRCharHeight{
      get{
        // MICR character height is kept in the settings' MicrBarHeight slot.
        return this.settings.MicrBarHeight();
      }
      set{
        if (this.settings.MicrBarHeight() != value){
          this.settings.SetMicrBarHeight(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the MICR character widths.
    /// </summary>
    [Description("Gets or sets the MICR character widths.")]
    [Category("Symbology - MICR")]
    public string MICRCharWidths{
      get{
        // Widths are held as one string in the settings' MicrBarWidths slot; its format is read
        // elsewhere and is not checked here.
        return this.settings.MicrBarWidths();
      }
      set{
        if (this.settings.MicrBarWidths() != value){
          this.settings.SetMicrBarWidths(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the MICR character spacing.
    /// </summary>
    [Description("Gets or sets the MICR character spacing.")]
    [Category("Symbology - MICR")]
    public string MICRCharSpacing{
      get{
        // Spacing is held as one string in the settings' MicrSpaceWidths slot.
        return this.settings.MicrSpaceWidths();
      }
      set{
        if (this.settings.MicrSpaceWidths() != value){
          this.settings.SetMicrSpaceWidths(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets whether start and stop characters are added.
    /// </summary>
    [Description("Gets or sets whether start and stop characters are added.")]
    [Category("Symbology - Postal"), DefaultValue(true)]
    public bool Postal4StateAddStartStopChar{
      get{
        // Kept in the settings' RoyalMailStartStop slot.
        return this.settings.RoyalMailStartStop();
      }
      set{
        if (this.settings.RoyalMailStartStop() != value){
          this.settings.SetRoyalMailStartStop(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the rotation.
    /// </summary>
    [Description("Gets or sets the rotation.")]
    [Category("Appearance"), DefaultValue(typeof(Rotate), "None")]
    public Rotate Rotate{
      get{
        // Kept in the settings' Rotation slot; for 90 and 270 degrees OnPaint swaps width and
        // height when it sizes the control.
        return this.settings.Rotation();
      }
      set{
        if (this.settings.Rotation() != value){
          this.settings.SetRotation(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the segments per row of GS1 DataBar Expanded Stacked.
    /// </summary>
    [Description("Gets or sets the segments per row of GS1 DataBar Expanded Stacked.")]
    [Category("Symbology - GS1 DataBar"), DefaultValue(2)]
    public int SegmentsPerRow{
      get{
        // Segments per row are kept in the settings' DigitCount slot.
        return this.settings.DigitCount();
      }
      set{
        if (this.settings.DigitCount() != value){
          this.settings.SetDigitCount(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the Telepen encoding.
    /// </summary>
    [Description("Gets or sets the Telepen encoding.")]
    [Category("Symbology - Telepen"), DefaultValue(typeof(TelepenEncoding), "Ascii")]
    public TelepenEncoding TelepenEncoding{
      get{
        // Kept in settings under the same name.
        return this.settings.TelepenEncoding();
      }
      set{
        if (this.settings.TelepenEncoding() != value){
          this.settings.SetTelepenEncoding(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the UPC-E number system.
    /// </summary>
    [Description("Gets or sets the UPC-E number system.")]
    [Category("Symbology - EAN And UPC"), DefaultValue(typeof(UpcE), "System0")]
    public UpcE UpcESystem{
      get{
        // The number system is kept in the settings' UpcEOptions slot.
        return this.settings.UpcEOptions();
      }
      set{
        if (this.settings.UpcEOptions() != value){
          this.settings.SetUpcEOptions(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the USPS FIM pattern.
    /// </summary>
    [Description("Gets or sets the USPS FIM pattern.")]
    [Category("Symbology - Postal"), DefaultValue(typeof(FIM), "A")]
    public FIM UspsFimPattern{
      get{
        // Kept in the settings' FimPattern slot.
        return this.settings.FimPattern();
      }
      set{
        if (this.settings.FimPattern() != value){
          this.settings.SetFimPattern(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the count of USPS horizontal bars.
    /// </summary>
    [Description("Gets or sets the count of USPS horizontal bars.")]
    [Category("Symbology - Postal"), DefaultValue(0)]
    public int UspsHorizontalBarsCount{
      get{
        // The bar count is kept in the settings' MaxSize slot.
        return this.settings.MaxSize();
      }
      set{
        if (this.settings.MaxSize() != value){
          this.settings.SetMaxSize(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the bearer bar style.
    /// </summary>
    [Description("Gets or sets the bearer bar style.")]
    [Category("Appearance"), DefaultValue(typeof(BearerBarStyle), "None")]
    public BearerBarStyle BearerBarStyle{
      get{
        // Style and width of the bearer bars are stored in their own settings slots.
        return this.settings.BearerBarStyle();
      }
      set{
        if (this.settings.BearerBarStyle() != value){
          this.settings.SetBearerBarStyle(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the bearer bar width.
    /// </summary>
    [Description("Gets or sets the bearer bar width.")]
    [Category("Appearance"), DefaultValue(0.05)]
    public double BearerBarWidth{
      get{
        return this.settings.BearerBarWidth();
      }
      set{
        if (this.settings.BearerBarWidth() != value){
          this.settings.SetBearerBarWidth(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the border color.
    /// </summary>
    [Description("Gets or sets the border color.")]
    [Category("Appearance"), DefaultValue(typeof(Color), "Black")]
    public Color BorderColor{
      get{
        return this.settings.BorderColor();
      }
      set{
        if (this.settings.BorderColor() != value){
          this.settings.SetBorderColor(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the border width.
    /// </summary>
    [Description("Gets or sets the border width.")]
    [Category("Appearance"), DefaultValue(0.0)]
    public double BorderWidth{
      get{
        // Border width in BarcodeUnit; zero is the default.
        return this.settings.BorderWidth();
      }
      set{
        if (this.settings.BorderWidth() != value){
          this.settings.SetBorderWidth(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets a format pattern applied to the value to encode.
    /// </summary>
    [Description("Gets or sets a format pattern applied to the value to encode.")]
    [Category("Barcode"), DefaultValue("")]
    public string CodeFormatPattern{
      get{
        // Code and text patterns are stored as plain strings; nothing here applies or checks them.
        return this.settings.CodeFormatPattern();
      }
      set{
        if (this.settings.CodeFormatPattern() != value){
          this.settings.SetCodeFormatPattern(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets a format pattern applied to the text.
    /// </summary>
    [Description("Gets or sets a format pattern applied to the text.")]
    [Category("Appearance"), DefaultValue("")]
    public string TextFormatPattern{
      get{
        return this.settings.TextFormatPattern();
      }
      set{
        if (this.settings.TextFormatPattern() != value){
          this.settings.SetTextFormatPattern(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets whether the bar widths of the digits 1, 2, 7 and 8 are adjusted.
    /// </summary>
    [Description("Gets or sets whether the bar widths of the digits 1, 2, 7 and 8 are adjusted.")]
    [Category("Symbology - EAN And UPC"), DefaultValue(false)]
    public bool EanUpcAutoBWAfor1278DigitsEnabled{
      get{
        // Kept in settings under the same name.
        return this.settings.EanUpcAutoBWAfor1278DigitsEnabled();
      }
      set{
        if (this.settings.EanUpcAutoBWAfor1278DigitsEnabled() != value){
          this.settings.SetEanUpcAutoBWAfor1278DigitsEnabled(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the shape of the modules of 2D symbologies.
    /// </summary>
    [Description("Gets or sets the shape of the modules of 2D symbologies.")]
    [Category("Appearance"), DefaultValue(typeof(ArtModuleShape), "Rect")]
    public ArtModuleShape ArtModuleShape{
      get{
        // Module and finder shapes are kept in the settings' ModuleShape and FinderShape slots.
        return this.settings.ModuleShape();
      }
      set{
        if (this.settings.ModuleShape() != value){
          this.settings.SetModuleShape(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the shape of the finder patterns of 2D symbologies.
    /// </summary>
    [Description("Gets or sets the shape of the finder patterns of 2D symbologies.")]
    [Category("Appearance"), DefaultValue(typeof(ArtFinderShape), "Rect")]
    public ArtFinderShape ArtFinderShape{
      get{
        return this.settings.FinderShape();
      }
      set{
        if (this.settings.FinderShape() != value){
          this.settings.SetFinderShape(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    #endregion

    #region "Images and EPS"

    /// <summary>
    /// Returns the barcode as an image at the given resolution (dots per inch).
    /// </summary>
    public Image GetBarcodeImage(float dpi){
      // PNG format, the same DPI on both axes and SizeF.Empty for the size, as OnPaint passes when
      // SizeToControl is off. GetBarcodeImage(300) asks CreateBitmap for 300 DPI in both
      // directions.
      return CreateBitmap(ImageFormat.Png, dpi, dpi, SizeF.Empty);
    }

    /// <summary>
    /// Returns the barcode as an image at 96 dpi.
    /// </summary>
    public Image GetBarcodeImage(){
      // Fixed at 96 DPI, whatever the screen DPI in pixelsPerUnit.
      return GetBarcodeImage(96f);
    }

    /// <summary>
    /// Saves the barcode to a file in the given image format at 96 dpi.
    /// </summary>
    public void Save(string fileName, ImageFormat imageFormat){
      // SaveImage is given only the format and SizeF.Empty; no resolution is passed from here.
      SaveImage(fileName, imageFormat, SizeF.Empty);
    }

    /// <summary>
    /// Saves the barcode to a file in the given image format and resolution.
    /// </summary>
    public void Save(string fileName, ImageFormat imageFormat, float dpiX, float dpiY){
      // dpiX and dpiY are passed separately and may differ.
      SaveImage(fileName, imageFormat, dpiX, dpiY, SizeF.Empty);
    }

    /// <summary>
    /// Writes the barcode to a stream in the given image format at 96 dpi.
    /// </summary>
    public void Save(Stream stream, ImageFormat imageFormat){
      SaveImage(stream, imageFormat, SizeF.Empty);
    }

    /// <summary>
    /// Writes the barcode as EPS with the given CMYK colors (null for the RGB colors).
    /// </summary>
    public void SaveAsEps(Stream stream, EpsCmykBarcodeColors colors){
      // SaveEps is handed the ASCII encoding and SizeF.Empty for the size; colors goes through as
      // given.
      SaveEps(stream, System.Text.Encoding.ASCII, SizeF.Empty, colors);
    }

    /// <summary>
    /// Writes the barcode as an EPS file.
    /// </summary>
    public void SaveAsEps(string fileName, EpsCmykBarcodeColors colors){
      // FileMode.Create replaces any existing file of that name, and the using block closes it
      // even when writing throws.
      using (FileStream fs = new FileStream(fileName, FileMode.Create))
        SaveAsEps(fs, colors);
    }

    /// <summary>
    /// Returns the EPS text of the barcode.
    /// </summary>
    public string GetBarcodeEpsContent(EpsCmykBarcodeColors colors){
      // Both size arguments are SizeF.Empty; colors goes through as given.
      return GetEpsContent(SizeF.Empty, colors, SizeF.Empty);
    }

    #endregion

    #region "Serialization"

    /// <summary>
    /// Writes every setting under the keys ReadSerializedProperties reads.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context){
      // Each key comes from ResourceStrings by numeric id, so the id here and the one
      // ReadSerializedProperties uses for the same value must match, or that value reads back
      // under the wrong key or not at all.
      info.AddValue(ResourceStrings.GetString(-1988579139), this.BarcodeUnit);
      info.AddValue(ResourceStrings.GetString(-1988578946), this.AddChecksum);
      info.AddValue(ResourceStrings.GetString(-1988579060), this.AntiAlias);
      info.AddValue(ResourceStrings.GetString(-1988579044), this.AutoSize);
      info.AddValue(ResourceStrings.GetString(-1988579025), this.AztecCodeErrorCorrection);
      info.AddValue(ResourceStrings.GetString(-1988563997), this.AztecCodeFormat);
      info.AddValue(ResourceStrings.GetString(-1988579122), this.AztecCodeModuleSize);
      info.AddValue(ResourceStrings.GetString(-1988579100), this.AztecCodeRune);
      info.AddValue(ResourceStrings.GetString(-1988579080), this.AztecCodeByteEncodingName);
      // Colours go in as ARGB integers, the form Color.FromArgb turns back into a Color.
      info.AddValue(ResourceStrings.GetString(-1988579176), this.BackColor.ToArgb());
      // Padding is stored as its config string, not as the Margin object.
      info.AddValue(ResourceStrings.GetString(-1988579160), this.BarcodePadding.ToConfigString());
      info.AddValue(ResourceStrings.GetString(-1988579245), this.BarColor.ToArgb());
      info.AddValue(ResourceStrings.GetString(-1988579230), this.BarHeight);
      info.AddValue(ResourceStrings.GetString(-1988579214), this.BarRatio);
      info.AddValue(ResourceStrings.GetString(-1988579203), this.BarWidth);
      info.AddValue(ResourceStrings.GetString(-1988579316), this.BarWidthAdjustment);
      info.AddValue(ResourceStrings.GetString(-1988579291), this.BearerBarStyle);
      info.AddValue(ResourceStrings.GetString(-1988579266), this.BearerBarWidth);
      info.AddValue(ResourceStrings.GetString(-1988587565), this.BorderColor.ToArgb());
      info.AddValue(ResourceStrings.GetString(-1988587551), this.BorderWidth);
      info.AddValue(ResourceStrings.GetString(-1988587529), this.BottomMargin);
      info.AddValue(ResourceStrings.GetString(-1988587638), this.CodabarStartChar);
      info.AddValue(ResourceStrings.GetString(-1988587619), this.CodabarStopChar);
      info.AddValue(ResourceStrings.GetString(-1988575616), this.Code);
      info.AddValue(ResourceStrings.GetString(-1988587593), this.Code128CharSet);
      info.AddValue(ResourceStrings.GetString(-1988587704), this.Code16kMode);
      info.AddValue(ResourceStrings.GetString(-1988587682), this.CodeAlignment);
      info.AddValue(ResourceStrings.GetString(-1988587662), this.DataMatrixEncoding);
      info.AddValue(ResourceStrings.GetString(-1988571346), this.DataMatrixFormat);
      info.AddValue(ResourceStrings.GetString(-1988587765), this.DataMatrixModuleSize);
      info.AddValue(ResourceStrings.GetString(-1988587738), this.DataMatrixProcessTilde);
      info.AddValue(ResourceStrings.GetString(-1988589488), this.DataMatrixByteEncodingName);
      info.AddValue(ResourceStrings.GetString(-1988587837), this.DisplayChecksum);
      info.AddValue(ResourceStrings.GetString(-1988587819), this.DisplayCode);
      info.AddValue(ResourceStrings.GetString(-1988587797), this.DisplayLightMarginIndicator);
      info.AddValue(ResourceStrings.GetString(-1988587895), this.DisplayStartStopChar);
      info.AddValue(ResourceStrings.GetString(-1988587841), this.EanUpcSupplementCode);
      info.AddValue(ResourceStrings.GetString(-1988587868), this.EanUpcSupplement);
      info.AddValue(ResourceStrings.GetString(-1988587942), this.EanUpcSupplementSeparation);
      info.AddValue(ResourceStrings.GetString(-1988587909), this.EanUpcSupplementTopMargin);
      info.AddValue(ResourceStrings.GetString(-1988588005), this.Extended);
      // The control's Font is split into its style as text, its name and its size in points.
      info.AddValue(ResourceStrings.GetString(-1988588086), this.Font.Style.ToString());
      info.AddValue(ResourceStrings.GetString(-1988587990), this.Font.Name);
      info.AddValue(ResourceStrings.GetString(-1988587974), this.Font.SizeInPoints);
      // This is the control's ForeColor, not the bar colour written under BarColor's key.
      info.AddValue(ResourceStrings.GetString(-1988588069), this.ForeColor.ToArgb());
      info.AddValue(ResourceStrings.GetString(-1988588053), this.GuardBar);
      info.AddValue(ResourceStrings.GetString(-1988588038), this.GuardBarHeight);
      info.AddValue(ResourceStrings.GetString(-1988588179), this.EanUpcSupplementCode);
      // Height and Width are the control's size in pixels, not barcode sizes in BarcodeUnit.
      info.AddValue(ResourceStrings.GetString(-1988588145), this.Height);
      info.AddValue(ResourceStrings.GetString(-1988588136), this.HibcFormatHumanReadableText);
      info.AddValue(ResourceStrings.GetString(-1988588098), this.HumanReadableText);
      info.AddValue(ResourceStrings.GetString(-1988588202), this.Isbt128DataStructure);
      info.AddValue(ResourceStrings.GetString(-1988588278), this.MaxiCodeMode);
      info.AddValue(ResourceStrings.GetString(-1988588263), this.MaxiCodeProcessTilde);
      info.AddValue(ResourceStrings.GetString(-1988588236), this.MaxiCodeSymbolCount);
      info.AddValue(ResourceStrings.GetString(-1988588334), this.MaxiCodeSymbolIndex);
      info.AddValue(ResourceStrings.GetString(-1988583322), this.MicroPdf417Version);
      info.AddValue(ResourceStrings.GetString(-1988575264), this.MicroQRCodeVersion);
      info.AddValue(ResourceStrings.GetString(-1988588312), this.Monochrome);
      info.AddValue(ResourceStrings.GetString(-1988588295), this.MsiChecksum);
      info.AddValue(ResourceStrings.GetString(-1988564061), this.Pdf417Columns);
      info.AddValue(ResourceStrings.GetString(-1988588464), this.Pdf417CompactionType);
      info.AddValue(ResourceStrings.GetString(-1988588433), this.Pdf417ErrorCorrectionLevel);
      info.AddValue(ResourceStrings.GetString(-1988564041), this.Pdf417Rows);
      info.AddValue(ResourceStrings.GetString(-1988588532), this.Pdf417Truncated);
      info.AddValue(ResourceStrings.GetString(-1988588401), this.Pdf417FileId);
      info.AddValue(ResourceStrings.GetString(-1988588382), this.Pdf417SegmentCount);
      info.AddValue(ResourceStrings.GetString(-1988588357), this.Pdf417SegmentIndex);
      info.AddValue(ResourceStrings.GetString(-1988576349), this.Pdf417AspectRatio);
      info.AddValue(ResourceStrings.GetString(-1988588506), this.Pdf417ByteEncodingName);
      info.AddValue(ResourceStrings.GetString(-1988588605), this.PharmacodeBarsSpacing);
      info.AddValue(ResourceStrings.GetString(-1988588577), this.PharmacodeThickBarWidth);
      info.AddValue(ResourceStrings.GetString(-1988588551), this.PharmacodeThinBarWidth);
      info.AddValue(ResourceStrings.GetString(-1988588646), this.PlanetHeightShortBar);
      info.AddValue(ResourceStrings.GetString(-1988588623), this.PlanetHeightTallBar);
      info.AddValue(ResourceStrings.GetString(-1988588721), this.PostnetHeightShortBar);
      info.AddValue(ResourceStrings.GetString(-1988588693), this.PostnetHeightTallBar);
      info.AddValue(ResourceStrings.GetString(-1988588794), this.Postal4StateBarsSpacing);
      info.AddValue(ResourceStrings.GetString(-1988588768), this.Postal4StateTrackerBarHeight);
      info.AddValue(ResourceStrings.GetString(-1988588857), this.Postal4StateTrackerBarWidth);
      info.AddValue(ResourceStrings.GetString(-1988588827), this.Postal4StateAddStartStopChar);
      info.AddValue(ResourceStrings.GetString(-1988588920), this.QRCodeByteEncodingName);
      info.AddValue(ResourceStrings.GetString(-1988588891), this.QRCodeEncoding);
      info.AddValue(ResourceStrings.GetString(-1988583297), this.QRCodeErrorCorrectionLevel);
      info.AddValue(ResourceStrings.GetString(-1988588866), this.QRCodeVersion);
      info.AddValue(ResourceStrings.GetString(-1988588974), this.QRCodeModuleSize);
      info.AddValue(ResourceStrings.GetString(-1988588955), this.QuietZoneWidth);
      info.AddValue(ResourceStrings.GetString(-1988588930), this.Rotate);
      info.AddValue(ResourceStrings.GetString(-1988567242), this.SegmentsPerRow);
      info.AddValue(ResourceStrings.GetString(-1988589045), this.Symbology);
      info.AddValue(ResourceStrings.GetString(-1988589029), this.TelepenEncoding);
      info.AddValue(ResourceStrings.GetString(-1988575601), this.Text);
      info.AddValue(ResourceStrings.GetString(-1988589011), this.TextAlignment);
      // Each TextFont read builds a new Font from settings, so these three lines build three Font
      // objects to take style, name and size from.
      info.AddValue(ResourceStrings.GetString(-1988589079), this.TextFont.Style.ToString());
      info.AddValue(ResourceStrings.GetString(-1988589119), this.TextFont.Name);
      info.AddValue(ResourceStrings.GetString(-1988589099), this.TextFont.SizeInPoints);
      info.AddValue(ResourceStrings.GetString(-1988589182), this.TextForeColor.ToArgb());
      info.AddValue(ResourceStrings.GetString(-1988589162), this.TopMargin);
      info.AddValue(ResourceStrings.GetString(-1988589146), this.UpcESystem);
      info.AddValue(ResourceStrings.GetString(-1988589129), this.UseQuietZoneForText);
      info.AddValue(ResourceStrings.GetString(-1988589210), this.UspsHorizontalBarsCount);
      info.AddValue(ResourceStrings.GetString(-1988589235), this.UspsFimPattern);
      info.AddValue(ResourceStrings.GetString(-1988589312), this.Width);
      info.AddValue(ResourceStrings.GetString(-1988589300), this.AztecCodeProcessTilde);
      info.AddValue(ResourceStrings.GetString(-1988589272), this.QRCodeProcessTilde);
      info.AddValue(ResourceStrings.GetString(-1988589375), this.DataMatrixFileId);
      info.AddValue(ResourceStrings.GetString(-1988589352), this.DataMatrixSymbolCount);
      info.AddValue(ResourceStrings.GetString(-1988589324), this.DataMatrixSymbolIndex);
      info.AddValue(ResourceStrings.GetString(-1988589424), this.MICRCharHeight);
      info.AddValue(ResourceStrings.GetString(-1988589403), this.MICRCharWidths);
      info.AddValue(ResourceStrings.GetString(-1988589378), this.MICRCharSpacing);
      info.AddValue(ResourceStrings.GetString(-1988589455), this.EanUpcAutoBWAfor1278DigitsEnabled);
      // Written as a float, the type of the field behind it.
      info.AddValue(ResourceStrings.GetString(-1988589543), this.EanUpcMagnificationFactor);
      info.AddValue(ResourceStrings.GetString(-1988589511), this.HibcUseIsoIec15434Encoding);
      info.AddValue(ResourceStrings.GetString(-1988589602), this.SnapsToDevicePixels);
      info.AddValue(ResourceStrings.GetString(-1988589580), this.HanXinCodeByteEncodingName);
      info.AddValue(ResourceStrings.GetString(-1988589675), this.HanXinCodeEncoding);
      info.AddValue(ResourceStrings.GetString(-1988589646), this.HanXinCodeErrorCorrectionLevel);
      info.AddValue(ResourceStrings.GetString(-1988569380), this.HanXinCodeVersion);
      info.AddValue(ResourceStrings.GetString(-1988589737), this.HanXinCodeModuleSize);
      info.AddValue(ResourceStrings.GetString(-1988589710), this.HanXinCodeProcessTilde);
      info.AddValue(ResourceStrings.GetString(-1988589809), this.Itf14LeftHMark);
      info.AddValue(ResourceStrings.GetString(-1988589792), this.Itf14RightHMark);
      info.AddValue(ResourceStrings.GetString(-1988589766), this.ArtBarImagePattern);
      info.AddValue(ResourceStrings.GetString(-1988589869), this.ArtLogoImage);
      info.AddValue(ResourceStrings.GetString(-1988589850), this.ArtLogoImageOpacity);
      info.AddValue(ResourceStrings.GetString(-1988589828), this.ArtLogoImagePercentage);
      info.AddValue(ResourceStrings.GetString(-1988589927), this.ArtLogoImagePosition);
      info.AddValue(ResourceStrings.GetString(-1988589900), this.MaxiCodeDrawPixelBasedSymbol);
      info.AddValue(ResourceStrings.GetString(-1988589989), this.GS1DataStrictValidation);
      info.AddValue(ResourceStrings.GetString(-1988589963), this.DotCodeModuleSize);
      info.AddValue(ResourceStrings.GetString(-1988590067), this.DotCodeProcessTilde);
      info.AddValue(ResourceStrings.GetString(-1988572109), this.DotCodeColumns);
      info.AddValue(ResourceStrings.GetString(-1988572220), this.DotCodeRows);
      info.AddValue(ResourceStrings.GetString(-1988590037), this.DotCodeAspectRatio);
      info.AddValue(ResourceStrings.GetString(-1988590144), this.DotCodeModuleShape);
      info.AddValue(ResourceStrings.GetString(-1988590119), this.FitProportional);
      info.AddValue(ResourceStrings.GetString(-1988590093), this.BorderRadius);
      info.AddValue(ResourceStrings.GetString(-1988590202), this.DataMatrixIncludeRectFormatsInAutoMode);
      info.AddValue(ResourceStrings.GetString(-1988590157), this.Pharmacode2DColorField1.ToArgb());
      info.AddValue(ResourceStrings.GetString(-1988590259), this.Pharmacode2DColorField2.ToArgb());
      info.AddValue(ResourceStrings.GetString(-1988590225), this.Pharmacode2DColorField3.ToArgb());
      info.AddValue(ResourceStrings.GetString(-1988590327), this.Pharmacode2DColorField4.ToArgb());
      info.AddValue(ResourceStrings.GetString(-1988590293), this.Pharmacode2DColorField5.ToArgb());
      info.AddValue(ResourceStrings.GetString(-1988590395), this.Pharmacode2DColorField6.ToArgb());
      info.AddValue(ResourceStrings.GetString(-1988590361), this.Pharmacode2DColorField7.ToArgb());
      info.AddValue(ResourceStrings.GetString(-1988590463), this.Pharmacode2DColorField8.ToArgb());
      info.AddValue(ResourceStrings.GetString(-1988590429), this.Pharmacode2DColorFields);
      info.AddValue(ResourceStrings.GetString(-1988590403), this.Pharmacode2DTriggerMark);
      info.AddValue(ResourceStrings.GetString(-1988590497), this.ChannelCode);
      info.AddValue(ResourceStrings.GetString(-1988590483), this.JABCodeColors);
      info.AddValue(ResourceStrings.GetString(-1988590591), this.JABCodeModuleSize);
      info.AddValue(ResourceStrings.GetString(-1988590567), this.JABCodeSymbolCount);
      info.AddValue(ResourceStrings.GetString(-1988580665), this.JABCodeSymbolEccLevel);
      info.AddValue(ResourceStrings.GetString(-1988590538), this.JABCodeSymbolPosition);
      info.AddValue(ResourceStrings.GetString(-1988580578), this.JABCodeSymbolVersion);
      info.AddValue(ResourceStrings.GetString(-1988590638), this.Code11TwoDigitsChecksum);
      info.AddValue(ResourceStrings.GetString(-1988590612), this.Tlc39MicroPdf417BarWidth);
      info.AddValue(ResourceStrings.GetString(-1988590705), this.Tlc39MicroPdf417RowBarHeight);
      info.AddValue(ResourceStrings.GetString(-1988590670), this.RectMicroQRCodeVersion);
      info.AddValue(ResourceStrings.GetString(-1988590769), this.UltracodeModuleSize);
      info.AddValue(ResourceStrings.GetString(-1988590747), this.UltracodeErrorCorrection);
      info.AddValue(ResourceStrings.GetString(-1988590844), this.QRCodeMask);
      info.AddValue(ResourceStrings.GetString(-1988590827), this.ArtModuleShape);
      info.AddValue(ResourceStrings.GetString(-1988590802), this.ArtFinderShape);
    }

    /// <summary>
    /// Returns null, as IXmlSerializable expects; the XML layout is set by SerializeSettings and
    /// ReadSettingsFromXml instead of by a schema.
    /// </summary>
    public XmlSchema GetSchema(){
      return null;
    }

    public void ReadXml(XmlReader reader){
      // All reading of the XML is done by ReadSettingsFromXml.
      ReadSettingsFromXml(reader);
    }

    public void WriteXml(XmlWriter writer){
      // All writing of the XML is done by SerializeSettings.
      SerializeSettings(writer);
    }

    #endregion
  }
}
