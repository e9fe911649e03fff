/*
 * Exposes barcode settings as dependency-backed properties on a WPF element and turns them into a
 * drawing when WPF renders it. Each render or validity check copies the element's current property
 * values into a new BarcodeBuilder, whose DrawingGroup OnRender then moves or scales inside
 * RenderSize. Two shared flags steer the work. renderOnChange, set by the property-change
 * callback, makes the next render rebuild the cached drawing. isDirty is raised only while an
 * image is saved, and keeps Rotate from reaching the builder so the bitmap can be rotated
 * afterwards. Layout size comes from the barcode visual's content bounds, with a fixed fallback.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Media.Imaging;

namespace Neodynamic.WPF
{
    ///<summary>
    /// The BarcodeProfessional class is a WPF FrameworkElement for rendering barcodes (1D and 2D) using WPF elements.
    ///</summary> 
    public partial class BarcodeProfessional : FrameworkElement
    {

        #region Public Props

        ///<summary>
        ///Gets or sets the Pharmacode 2D Color Field 4. Default is RGB 240, 235, 4.
        ///</summary>
        [Category("Barcode - Pharmacode-2D")]
        [Description("Gets or sets the Pharmacode 2D Color Field 4. Default is RGB 240, 235, 4.")]
        public Color Pharmacode2DColorField4
        {
            // The getter casts the boxed value stored by the dependency property system, so the
            // registered type must be Color. SetValue goes through that system, so bindings,
            // styles and change callbacks see the new value. BuildBarcodeBuilder copies this value
            // to the builder on every rebuild.
            get { return (Color)GetValue(Pharmacode2DColorField4Property); }
            set { SetValue(Pharmacode2DColorField4Property, value); }
        }


        ///<summary>
        ///Gets or sets the Pharmacode 2D Color Field 5. Default is RGB 40, 35, 116.
        ///</summary>
        [Category("Barcode - Pharmacode-2D")]
        [Description("Gets or sets the Pharmacode 2D Color Field 5. Default is RGB 40, 35, 116.")]
        public Color Pharmacode2DColorField5
        {
            // Same wrapper pattern as field 4; the color is only read when BuildBarcodeBuilder
            // copies it into the builder's Pharmacode2DColorField5.
            get { return (Color)GetValue(Pharmacode2DColorField5Property); }
            set { SetValue(Pharmacode2DColorField5Property, value); }
        }

        ///<summary>
        ///Gets or sets the Pharmacode 2D Color Field 6. Default is RGB 152, 194, 161.
        ///</summary>
        [Category("Barcode - Pharmacode-2D")]
        [Description("Gets or sets the Pharmacode 2D Color Field 6. Default is RGB 152, 194, 161.")]
        public Color Pharmacode2DColorField6
        {
            // Nothing in this element checks or converts the color; it is forwarded as set.
            get { return (Color)GetValue(Pharmacode2DColorField6Property); }
            set { SetValue(Pharmacode2DColorField6Property, value); }
        }

        ///<summary>
        ///Gets or sets the Pharmacode 2D Color Field 7. Default is RGB 203, 128, 28.
        ///</summary>
        [Category("Barcode - Pharmacode-2D")]
        [Description("Gets or sets the Pharmacode 2D Color Field 7. Default is RGB 203, 128, 28.")]
        public Color Pharmacode2DColorField7
        {
            get { return (Color)GetValue(Pharmacode2DColorField7Property); }
            set { SetValue(Pharmacode2DColorField7Property, value); }
        }

        ///<summary>
        ///Gets or sets the Pharmacode 2D Color Field 8. Default is RGB 122, 46, 120.
        ///</summary>
        [Category("Barcode - Pharmacode-2D")]
        [Description("Gets or sets the Pharmacode 2D Color Field 8. Default is RGB 122, 46, 120.")]
        public Color Pharmacode2DColorField8
        {
            // Fields 1 to 3 and the Pharmacode2DColorFields count are forwarded alongside this one
            // in BuildBarcodeBuilder.
            get { return (Color)GetValue(Pharmacode2DColorField8Property); }
            set { SetValue(Pharmacode2DColorField8Property, value); }
        }

        ///<summary>
        ///Gets or sets the Channel Code. Its value must be from 3 up to 8. Default is 8.
        ///</summary>
        [Category("Barcode - Channel Code")]
        [Description("Gets or sets the Channel Code. Its value must be from 3 up to 8. Default is 8.")]
        [DefaultValue(8)]
        public int ChannelCode
        {
            // No range check happens here: any integer set, including one outside 3 to 8, is
            // handed unchanged to the builder's ChannelCode on the next rebuild.
            get { return (int)GetValue(ChannelCodeProperty); }
            set { SetValue(ChannelCodeProperty, value); }
        }

        ///<summary>
        ///Gets or sets the module size. The unit of measure must be specified to BarcodeUnit property.
        ///</summary>
        [Category("Symbology - JAB Code")]
        [Description("Gets or sets the module size. The unit of measure must be specified to BarcodeUnit property.")]
        [DefaultValue(0.0417)]
        public double JABCodeModuleSize
        {
            // Stored in BarcodeUnit units and passed to the builder as is, unlike the element's
            // Width and Height, which BuildBarcodeBuilder first converts with
            // UnitConverter.ToUnitless.
            get { return (double)GetValue(JABCodeModuleSizeProperty); }
            set { SetValue(JABCodeModuleSizeProperty, value); }
        }

        ///<summary>
        ///Gets or sets the number of colors for JAB Code Symbol. Default is 8.
        ///</summary>
        [Category("Barcode - JAB Code")]
        [Description("Gets or sets the number of colors for JAB Code Symbol. Default is 8.")]
        [DefaultValue(8)]
        public int JABCodeColors
        {
            // Copied to the builder's JABCodeColors unchanged; the element itself accepts any
            // integer.
            get { return (int)GetValue(JABCodeColorsProperty); }
            set { SetValue(JABCodeColorsProperty, value); }
        }

        ///<summary>
        ///Gets or sets the number of JAB Code Symbols to generate. Default it 1.
        ///</summary>
        [Category("Barcode - JAB Code")]
        [Description("Gets or sets the number of JAB Code Symbols to generate. Default it 1.")]
        [DefaultValue(1)]
        public int JABCodeSymbolCount
        {
            // An integer count forwarded unchanged; this element does not compare it with the
            // number of entries in the ECC, version or position strings.
            get { return (int)GetValue(JABCodeSymbolCountProperty); }
            set { SetValue(JABCodeSymbolCountProperty, value); }
        }

        ///<summary>
        ///Gets or sets the Error Correction Code Level for each or all of the JAB Code Symbols. Default is an empty string which specifies an ECC Level 5.
        ///</summary>
        [Category("Barcode - JAB Code")]
        [Description("Gets or sets the Error Correction Code Level for each or all of the JAB Code Symbols. Default is an empty string which specifies an ECC Level 5.")]
        [DefaultValue("")]
        public string JABCodeSymbolEccLevel
        {
            // An empty string is forwarded as is, so the default level described above is chosen
            // by the builder; this element never parses the string.
            get { return (string)GetValue(JABCodeSymbolEccLevelProperty); }
            set { SetValue(JABCodeSymbolEccLevelProperty, value); }
        }

        ///<summary>
        ///Gets or sets the Version (Side size) for each or all of the JAB Code Symbols. Default is an empty string which specifies the minimum size.
        ///</summary>
        [Category("Barcode - JAB Code")]
        [Description("Gets or sets the Version (Side size) for each or all of the JAB Code Symbols. Default is an empty string which specifies the minimum size.")]
        [DefaultValue("")]
        public string JABCodeSymbolVersion
        {
            get { return (string)GetValue(JABCodeSymbolVersionProperty); }
            set { SetValue(JABCodeSymbolVersionProperty, value); }
        }

        ///<summary>
        ///Gets or sets the position for each or all of the JAB Code Symbols. Default is an empty string which specifies position 0 (center).
        ///</summary>
        [Category("Barcode - JAB Code")]
        [Description("Gets or sets the position for each or all of the JAB Code Symbols. Default is an empty string which specifies position 0 (center).")]
        [DefaultValue("")]
        public string JABCodeSymbolPosition
        {
            // Like the other JAB Code string settings, this value reaches the builder verbatim, so
            // its format is interpreted only there.
            get { return (string)GetValue(JABCodeSymbolPositionProperty); }
            set { SetValue(JABCodeSymbolPositionProperty, value); }
        }

        ///<summary>
        ///Gets or sets whether Code 11 two digits checksum must be calculated and encoded. Defauls is false.
        ///</summary>
        [Category("Barcode - Code11")]
        [Description("Gets or sets whether Code 11 two digits checksum must be calculated and encoded. Defauls is false.")]
        [DefaultValue(false)]
        public bool Code11TwoDigitsChecksum
        {
            // Forwarded to the builder as a flag; this element computes no checksum itself.
            get { return (bool)GetValue(Code11TwoDigitsChecksumProperty); }
            set { SetValue(Code11TwoDigitsChecksumProperty, value); }
        }

        ///<summary>
        ///Gets or sets the narrow bar width for TLC39's MicroPdf417 symbol. The unit of measure must be specified to BarcodeUnit property.
        ///</summary>
        [Category("Symbology - TLC39")]
        [Description("Gets or sets the narrow bar width for TLC39's MicroPdf417 symbol. The unit of measure must be specified to BarcodeUnit property.")]
        [DefaultValue(0.0104)]
        public double Tlc39MicroPdf417BarWidth
        {
            // Expressed in BarcodeUnit like the module sizes and forwarded without conversion.
            get { return (double)GetValue(Tlc39MicroPdf417BarWidthProperty); }
            set { SetValue(Tlc39MicroPdf417BarWidthProperty, value); }
        }

        ///<summary>
        ///Gets or sets the row bar height for TLC39's MicroPdf417 symbol. The unit of measure must be specified to BarcodeUnit property.
        ///</summary>
        [Category("Symbology - TLC39")]
        [Description("Gets or sets the row bar height for TLC39's MicroPdf417 symbol. The unit of measure must be specified to BarcodeUnit property.")]
        [DefaultValue(0.0325)]
        public double Tlc39MicroPdf417RowBarHeight
        {
            get { return (double)GetValue(Tlc39MicroPdf417RowBarHeightProperty); }
            set { SetValue(Tlc39MicroPdf417RowBarHeightProperty, value); }
        }

        ///<summary>
        ///Gets or sets the Rectangular Micro QR Code Version to use on that symbology.
        ///</summary>
        [Category("Barcode - QR Code")]
        [Description("Gets or sets the Rectangular Micro QR Code Version to use on that symbology.")]
        [DefaultValue(RectMicroQRCodeVersion.Auto)]
        public RectMicroQRCodeVersion RectMicroQRCodeVersion
        {
            // The property shares its name with its enum type, which C# allows; in the cast here
            // the name resolves to the type.
            get { return (RectMicroQRCodeVersion)GetValue(RectMicroQRCodeVersionProperty); }
            set { SetValue(RectMicroQRCodeVersionProperty, value); }
        }

        ///<summary>
        ///Gets or sets the Ultracode module size. The unit of measure must be specified to BarcodeUnit property.
        ///</summary>
        [Category("Symbology - Ultracode")]
        [Description("Gets or sets the Ultracode module size. The unit of measure must be specified to BarcodeUnit property.")]
        [DefaultValue(0.0417)]
        public double UltracodeModuleSize
        {
            // Sized in BarcodeUnit and forwarded unchanged, like the other module sizes.
            get { return (double)GetValue(UltracodeModuleSizeProperty); }
            set { SetValue(UltracodeModuleSizeProperty, value); }
        }

        ///<summary>
        ///Gets or sets the Error Correction Code Level for Ultracode Symbol. Default ECC Level 2.
        ///</summary>
        [Category("Barcode - Ultracode")]
        [Description("Gets or sets the Error Correction Code Level for Ultracode Symbol. Default ECC Level 2.")]
        [DefaultValue(UltracodeErrorCorrection.Level2)]
        public UltracodeErrorCorrection UltracodeErrorCorrection
        {
            get { return (UltracodeErrorCorrection)GetValue(UltracodeErrorCorrectionProperty); }
            set { SetValue(UltracodeErrorCorrectionProperty, value); }
        }

        ///<summary>
        ///Gets or sets the QR Code Mask pattern to use on that symbology. Default is Auto.
        ///</summary>
        [Category("Barcode - QR Code")]
        [Description("Gets or sets the QR Code Mask pattern to use on that symbology. Default is Auto.")]
        [DefaultValue(QRCodeMask.Auto)]
        public QRCodeMask QRCodeMask
        {
            // Forwarded to the builder as an enum value; this element does not choose a mask
            // itself.
            get { return (QRCodeMask)GetValue(QRCodeMaskProperty); }
            set { SetValue(QRCodeMaskProperty, value); }
        }

        ///<summary>
        ///Gets or sets the barcode symbol modules/bars artistic shape. Default is Rect.
        ///</summary>
        [Category("Barcode - Art")]
        [Description("Gets or sets the barcode symbol modules/bars artistic shape. Default is Rect.")]
        [DefaultValue(ArtModuleShape.Rect)]
        public ArtModuleShape ArtModuleShape
        {
            // Forwarded in BuildBarcodeBuilder together with ArtFinderShape; the drawing of the
            // shape happens in the builder.
            get { return (ArtModuleShape)GetValue(ArtModuleShapeProperty); }
            set { SetValue(ArtModuleShapeProperty, value); }
        }

        ///<summary>
        ///Gets or sets the barcode symbol finders artistic shape. Default is Rect.
        ///</summary>
        [Category("Barcode - Art")]
        [Description("Gets or sets the barcode symbol finders artistic shape. Default is Rect.")]
        [DefaultValue(ArtFinderShape.Rect)]
        public ArtFinderShape ArtFinderShape
        {
            get { return (ArtFinderShape)GetValue(ArtFinderShapeProperty); }
            set { SetValue(ArtFinderShapeProperty, value); }
        }

        #endregion Public Props

        #region Internal Engine


        /// <summary>
        /// Mirrors an alignment vertically and keeps its horizontal part: each Above value maps to
        /// the Below value with the same suffix and back. For example, AboveJustify gives
        /// BelowJustify and BelowLeft gives AboveLeft.
        /// </summary>
        private Alignment GetOppositeAlignment(Alignment vAlign)
        {
            // Result for any value the switch does not match, so an unlisted Alignment comes back
            // as AboveCenter.
            Alignment retAlign = Alignment.AboveCenter;
            switch (vAlign)
            {
                case Alignment.AboveCenter:
                    retAlign = Alignment.BelowCenter;
                    break;
                case Alignment.AboveLeft:
                    retAlign = Alignment.BelowLeft;
                    break;
                case Alignment.AboveRight:
                    retAlign = Alignment.BelowRight;
                    break;
                case Alignment.AboveJustify:
                    retAlign = Alignment.BelowJustify;
                    break;
                case Alignment.BelowCenter:
                    retAlign = Alignment.AboveCenter;
                    break;
                case Alignment.BelowLeft:
                    retAlign = Alignment.AboveLeft;
                    break;
                case Alignment.BelowRight:
                    retAlign = Alignment.AboveRight;
                    break;
                case Alignment.BelowJustify:
                    retAlign = Alignment.AboveJustify;
                    break;
            }

            return retAlign;
        }

        /// <summary>
        /// Builds a new builder from the current property values and reports its IsCodeValid. It
        /// replaces the barcodeBuilder field without touching renderOnChange. So when DrawBarcode
        /// later finds the flag clear, it keeps drawing the cached drawingGroup, not output from
        /// this builder.
        /// </summary>
        private bool HasValidCode()
        {
            BuildBarcodeBuilder();
            // IsCodeValid is read from the builder just created, so the answer reflects the
            // properties at the moment of the call.
            return barcodeBuilder.IsCodeValid;
        }

        /// <summary>
        /// Static so it can serve as a dependency property change callback, which receives the
        /// changed object, not an instance. The as cast ignores any object that is not a
        /// BarcodeProfessional. It only sets a flag and invalidates nothing, so the change shows up
        /// when WPF next calls OnRender.
        /// </summary>
        private static void OnBarcodePropertyChanged(DependencyObject prop, DependencyPropertyChangedEventArgs e)
        {
            BarcodeProfessional b = prop as BarcodeProfessional;
            if (b != null) b.MarkForRegeneration();
        }

        /// <summary>
        /// Deferred regeneration: the next DrawBarcode rebuilds the builder and the drawing once,
        /// however many properties changed since the last render.
        /// </summary>
        private void MarkForRegeneration()
        {
            renderOnChange = true;
        }

        /// <summary>
        /// Draws the barcode. When anything on that path throws, it shows the error text instead,
        /// but only in design mode; at run time the exception propagates.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            try
            {
                DrawBarcode(drawingContext);
            }
            catch (Exception ex)
            {
                // Design mode is tested on a newly created DependencyObject, not on this element.
                // Outside design mode the bare throw rethrows the exception with its original
                // stack trace.
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    string textMessage = ex.Message;

                    // For a BarcodeException the ErrorCode is appended, so a message M with code 5
                    // is shown as M (Error Code: 5).
                    if (ex is BarcodeException)
                        textMessage += string.Concat(" (Error Code: ", ((BarcodeException)ex).ErrorCode.ToString(), ")");

                    // The message is drawn in red 12-point Verdana at the top-left corner of the
                    // element, with invariant culture formatting.
                    drawingContext.DrawText(new FormattedText(textMessage, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Verdana"), 12, Brushes.Red), new Point());
                }
                else
                    throw;
            }
        }

        /// <summary>
        /// Rebuilds the cached DrawingGroup only when renderOnChange is set, then places it in
        /// RenderSize. With Stretch.None the drawing keeps its size and is only translated. Every
        /// other Stretch value takes the same path, scaling the drawing to fill the render size on
        /// each axis independently.
        /// </summary>
        private void DrawBarcode(DrawingContext drawingContext)
        {
            //create a new Barcode Drawing object only if something has changed
            if (renderOnChange)
            {
                // The builder is rebuilt before the drawing so it reflects every property as it is
                // now. The flag is cleared only after GetBarcodeDrawing returns, so an exception
                // there leaves it set and the next render tries again.
                BuildBarcodeBuilder();
                drawingGroup = barcodeBuilder.GetBarcodeDrawing();
                renderOnChange = false;
            }


            // When the builder returned null, nothing is drawn beyond the base render output.
            if (drawingGroup != null)
            {
                Size barcodeSize = drawingGroup.Bounds.Size;
                double barcodeLeft = 0, barcodeTop = 0;

                Transform trans;
                // Example: a RenderSize of 300 by 100 and a barcode of 200 by 60 give a left of 0
                // for Left, 100 for Right and 50 otherwise. A barcode wider than the element gets
                // a negative offset and overflows.
                if (this.Stretch == Stretch.None)
                {
                    //verify Alignment
                    if (this.BarcodeAlignment == BarcodeAlignment.Left)
                        barcodeLeft = 0.0;
                    else if (this.BarcodeAlignment == BarcodeAlignment.Right)
                        barcodeLeft = this.RenderSize.Width - barcodeSize.Width;
                    else
                        barcodeLeft = (this.RenderSize.Width - barcodeSize.Width) / 2.0;

                    // Vertical placement ignores BarcodeAlignment and always centers; with the
                    // numbers above the top is 20.
                    barcodeTop = (this.RenderSize.Height - barcodeSize.Height) / 2.0;

                    trans = new TranslateTransform(barcodeLeft, barcodeTop);
                }
                else
                {
                    // The two scales can differ, so the aspect ratio is not kept. A 150 by 50
                    // drawing in 300 by 100 gets 2 and 2, but a 100 by 50 drawing gets 3 and 2 and
                    // is stretched horizontally.
                    double scaleX = this.RenderSize.Width / barcodeSize.Width;
                    double scaleY = this.RenderSize.Height / barcodeSize.Height;

                    trans = new ScaleTransform(scaleX, scaleY);
                }


                // The transform is pushed for this one drawing and popped right after, so nothing
                // drawn later into the context is moved or scaled.
                drawingContext.PushTransform(trans);
                drawingContext.DrawDrawing(drawingGroup);
                drawingContext.Pop();
            }
        }
        /// <summary>
        /// Layout asks for the barcode's natural size through MeasureBarcode.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            return MeasureBarcode(availableSize);
        }
        /// <summary>
        /// Returns the content bounds of the visual from getBarcodeVisual as the desired size, or
        /// 100 by 100 when it returns null. The returned size comes from the visual alone, so a
        /// parent offering less space still gets the full barcode size as the desired size.
        /// </summary>
        private Size MeasureBarcode(Size availableSize)
        {

            Size barcodeSize = new Size(availableSize.Width + 0.1, availableSize.Height + 0.1);
            // SaveImageToStream renders the visual from this same getBarcodeVisual call, so layout
            // and saved images size themselves from one source.
            DrawingVisual dv = getBarcodeVisual();
            if (dv != null)
                barcodeSize = dv.ContentBounds.Size;
            else
                barcodeSize = new Size(100, 100);

            return barcodeSize;
        }
        /// <summary>
        /// Creates a new BarcodeBuilder on each call and copies the element's settings into it, so
        /// no builder keeps state from an earlier render. It is called from HasValidCode and
        /// DrawBarcode, and the previous builder is simply dropped.
        /// </summary>
        private void BuildBarcodeBuilder()
        {
            barcodeBuilder = new BarcodeBuilder();
            barcodeBuilder.Symbology = Symbology;
            barcodeBuilder.Code = this.Code;
            barcodeBuilder.AddChecksum = this.AddChecksum;
            barcodeBuilder.AntiAlias = this.AntiAlias;
            barcodeBuilder.Background = this.Background;
            barcodeBuilder.BarcodeUnit = BarcodeUnit;
            barcodeBuilder.BarColor = this.BarColor;
            barcodeBuilder.BarHeight = this.BarHeight;
            barcodeBuilder.BarRatio = this.BarRatio;
            barcodeBuilder.BarWidth = this.BarWidth;
            barcodeBuilder.BearerBarStyle = BearerBarStyle;
            barcodeBuilder.BearerBarWidth = this.BearerBarWidth;
            barcodeBuilder.CodabarStartChar = this.CodabarStartChar;
            barcodeBuilder.CodabarStopChar = this.CodabarStopChar;
            barcodeBuilder.Code128CharSet = this.Code128CharSet;
            barcodeBuilder.Code16kMode = this.Code16kMode;
            barcodeBuilder.CodeAlignment = this.CodeAlignment;
            barcodeBuilder.DataMatrixEncoding = this.DataMatrixEncoding;
            barcodeBuilder.DataMatrixFormat = this.DataMatrixFormat;
            barcodeBuilder.DataMatrixModuleSize = this.DataMatrixModuleSize;
            barcodeBuilder.DataMatrixProcessTilde = this.DataMatrixProcessTilde;
            barcodeBuilder.DisplayChecksum = this.DisplayChecksum;
            barcodeBuilder.DisplayCode = this.DisplayCode;
            barcodeBuilder.DisplayLightMarginIndicator = this.DisplayLightMarginIndicator;
            barcodeBuilder.DisplayStartStopChar = this.DisplayStartStopChar;
            barcodeBuilder.EanUpcSupplement = this.EanUpcSupplement;
            barcodeBuilder.EanUpcSupplementCode = this.EanUpcSupplementCode;
            barcodeBuilder.EanUpcSupplementSeparation = this.EanUpcSupplementSeparation;
            barcodeBuilder.EanUpcSupplementTopMargin = this.EanUpcSupplementTopMargin;
            barcodeBuilder.Extended = this.Extended;
            barcodeBuilder.FitBarcodeToSize = this.FitBarcodeToSize;
            barcodeBuilder.FontFamily = this.FontFamily;
            barcodeBuilder.FontSize = this.FontSize;
            barcodeBuilder.FontStretch = this.FontStretch;
            barcodeBuilder.FontStyle = this.FontStyle;
            barcodeBuilder.FontUnit = this.FontUnit;
            barcodeBuilder.FontWeight = this.FontWeight;
            barcodeBuilder.Foreground = this.Foreground;
            barcodeBuilder.GuardBar = this.GuardBar;
            barcodeBuilder.GuardBarHeight = this.GuardBarHeight;
            barcodeBuilder.Pdf417Columns = this.Pdf417Columns;
            barcodeBuilder.Pdf417CompactionType = this.Pdf417CompactionType;
            barcodeBuilder.Pdf417ErrorCorrectionLevel = this.Pdf417ErrorCorrectionLevel;
            barcodeBuilder.Pdf417Rows = this.Pdf417Rows;
            barcodeBuilder.Pdf417Truncated = this.Pdf417Truncated;
            barcodeBuilder.Pdf417ByteEncodingName = this.Pdf417ByteEncodingName;
            barcodeBuilder.PharmacodeBarsSpacing = this.PharmacodeBarsSpacing;
            barcodeBuilder.PharmacodeThickBarWidth = this.PharmacodeThickBarWidth;
            barcodeBuilder.PharmacodeThinBarWidth = this.PharmacodeThinBarWidth;
            // Planet and Postnet bar heights are forwarded only when that symbology is selected;
            // for any other symbology the new builder keeps its own values for them.
            if (this.Symbology == Neodynamic.WPF.Symbology.Planet)
            {
                barcodeBuilder.PlanetHeightShortBar = this.PlanetHeightShortBar;
                barcodeBuilder.PlanetHeightTallBar = this.PlanetHeightTallBar;
            }
            else if (this.Symbology == Neodynamic.WPF.Symbology.Postnet)
            {
                barcodeBuilder.PostnetHeightShortBar = this.PostnetHeightShortBar;
                barcodeBuilder.PostnetHeightTallBar = this.PostnetHeightTallBar;
            }
            barcodeBuilder.Postal4StateAddStartStopChar = this.Postal4StateAddStartStopChar;
            barcodeBuilder.Postal4StateBarsSpacing = this.Postal4StateBarsSpacing;
            barcodeBuilder.Postal4StateTrackerBarHeight = this.Postal4StateTrackerBarHeight;
            barcodeBuilder.Postal4StateTrackerBarWidth = this.Postal4StateTrackerBarWidth;
            barcodeBuilder.QRCodeEncoding = this.QRCodeEncoding;
            barcodeBuilder.QRCodeErrorCorrectionLevel = this.QRCodeErrorCorrectionLevel;
            barcodeBuilder.QRCodeModuleSize = this.QRCodeModuleSize;
            barcodeBuilder.QRCodeVersion = this.QRCodeVersion;
            barcodeBuilder.QuietZone = this.QuietZone;
            // While SaveImageToStream runs, isDirty is true and Rotate is not passed, so the
            // builder keeps its own default Rotate. The saved bitmap is rotated afterwards by
            // UnitConverter.RotateBitmap.
            if (!isDirty)
                barcodeBuilder.Rotate = this.Rotate;
            barcodeBuilder.TelepenEncoding = this.TelepenEncoding;
            barcodeBuilder.Text = this.Text;
            barcodeBuilder.TextAlignment = this.TextAlignment;
            barcodeBuilder.UpcESystem = this.UpcESystem;
            barcodeBuilder.UspsFimPattern = this.UspsFimPattern;
            barcodeBuilder.UspsHorizontalBarsCount = this.UspsHorizontalBarsCount;
            barcodeBuilder.AztecCodeErrorCorrection = this.AztecCodeErrorCorrection;
            barcodeBuilder.AztecCodeFormat = this.AztecCodeFormat;
            barcodeBuilder.AztecCodeModuleSize = this.AztecCodeModuleSize;
            barcodeBuilder.AztecCodeRune = this.AztecCodeRune;
            barcodeBuilder.AztecCodeByteEncodingName = this.AztecCodeByteEncodingName;
            barcodeBuilder.Pdf417SegmentCount = this.Pdf417SegmentCount;
            barcodeBuilder.Pdf417SegmentIndex = this.Pdf417SegmentIndex;
            barcodeBuilder.Pdf417FileId = this.Pdf417FileId;
            barcodeBuilder.Pdf417AspectRatio = this.Pdf417AspectRatio;
            barcodeBuilder.MicroPdf417Version = this.MicroPdf417Version;
            barcodeBuilder.Isbt128DataStructure = this.Isbt128DataStructure;
            barcodeBuilder.HibcFormatHumanReadableText = this.HibcFormatHumanReadableText;
            barcodeBuilder.UseQuietZoneForText = this.UseQuietZoneForText;
            barcodeBuilder.BarWidthAdjustment = this.BarWidthAdjustment;
            barcodeBuilder.HumanReadableText = this.HumanReadableText;
            barcodeBuilder.QRCodeByteEncodingName = this.QRCodeByteEncodingName;
            barcodeBuilder.MicroQRCodeVersion = this.MicroQRCodeVersion;
            barcodeBuilder.MsiChecksum = this.MsiChecksum;
            barcodeBuilder.SegmentsPerRow = this.SegmentsPerRow;
            barcodeBuilder.TextFontFamily = this.TextFontFamily;
            barcodeBuilder.TextFontSize = this.TextFontSize;
            barcodeBuilder.TextFontStretch = this.TextFontStretch;
            barcodeBuilder.TextFontStyle = this.TextFontStyle;
            barcodeBuilder.TextFontUnit = this.TextFontUnit;
            barcodeBuilder.TextFontWeight = this.TextFontWeight;
            barcodeBuilder.TextForeground = this.TextForeground;
            barcodeBuilder.MaxiCodeMode = this.MaxiCodeMode;
            barcodeBuilder.MaxiCodeProcessTilde = this.MaxiCodeProcessTilde;
            barcodeBuilder.MaxiCodeSymbolCount = this.MaxiCodeSymbolCount;
            barcodeBuilder.MaxiCodeSymbolIndex = this.MaxiCodeSymbolIndex;
            barcodeBuilder.AztecCodeProcessTilde = this.AztecCodeProcessTilde;
            barcodeBuilder.QRCodeProcessTilde = this.QRCodeProcessTilde;
            barcodeBuilder.DataMatrixByteEncodingName = this.DataMatrixByteEncodingName;
            barcodeBuilder.DataMatrixFileId = this.DataMatrixFileId;
            barcodeBuilder.DataMatrixSymbolCount = this.DataMatrixSymbolCount;
            barcodeBuilder.DataMatrixSymbolIndex = this.DataMatrixSymbolIndex;
            barcodeBuilder.MICRCharHeight = this.MICRCharHeight;
            barcodeBuilder.MICRCharSpacing = this.MICRCharSpacing;
            barcodeBuilder.MICRCharWidths = this.MICRCharWidths;
            barcodeBuilder.EanUpcMagnificationFactor = this.EanUpcMagnificationFactor;
            barcodeBuilder.CodeFormatPattern = this.CodeFormatPattern;
            barcodeBuilder.TextFormatPattern = this.TextFormatPattern;
            barcodeBuilder.HibcUseIsoIec15434Encoding = this.HibcUseIsoIec15434Encoding;
            barcodeBuilder.HanXinCodeByteEncodingName = this.HanXinCodeByteEncodingName;
            barcodeBuilder.HanXinCodeEncoding = this.HanXinCodeEncoding;
            barcodeBuilder.HanXinCodeErrorCorrectionLevel = this.HanXinCodeErrorCorrectionLevel;
            barcodeBuilder.HanXinCodeModuleSize = this.HanXinCodeModuleSize;
            barcodeBuilder.HanXinCodeVersion = this.HanXinCodeVersion;
            barcodeBuilder.HanXinCodeProcessTilde = this.HanXinCodeProcessTilde;
            barcodeBuilder.Itf14LeftHMark = this.Itf14LeftHMark;
            barcodeBuilder.Itf14RightHMark = this.Itf14RightHMark;
            barcodeBuilder.ErrorBehavior = this.ErrorBehavior;
            barcodeBuilder.MaxiCodeDrawPixelBasedSymbol = this.MaxiCodeDrawPixelBasedSymbol;
            barcodeBuilder.GS1DataStrictValidation = this.GS1DataStrictValidation;
            barcodeBuilder.DotCodeAspectRatio = this.DotCodeAspectRatio;
            barcodeBuilder.DotCodeColumns = this.DotCodeColumns;
            barcodeBuilder.DotCodeModuleShape = this.DotCodeModuleShape;
            barcodeBuilder.DotCodeModuleSize = this.DotCodeModuleSize;
            barcodeBuilder.DotCodeProcessTilde = this.DotCodeProcessTilde;
            barcodeBuilder.DotCodeRows = this.DotCodeRows;
            barcodeBuilder.FitProportinal = this.FitProportional;
            // The element's Width and Height are WPF device-independent values. Before reaching
            // the builder they are converted with UnitConverter.ToUnitless using BarcodeUnit,
            // whereas the bar and module sizes above are copied as they are.
            barcodeBuilder.Width = UnitConverter.ToUnitless(this.BarcodeUnit, this.Width);
            barcodeBuilder.Height = UnitConverter.ToUnitless(this.BarcodeUnit, this.Height);
            barcodeBuilder.DataMatrixIncludeRectFormatsInAutoMode = this.DataMatrixIncludeRectFormatsInAutoMode;
            // The field count and trigger mark come first, and then all eight color fields are
            // copied whatever the count is.
            barcodeBuilder.Pharmacode2DColorFields = this.Pharmacode2DColorFields;
            barcodeBuilder.Pharmacode2DTriggerMark = this.Pharmacode2DTriggerMark;
            barcodeBuilder.Pharmacode2DColorField1 = this.Pharmacode2DColorField1;
            barcodeBuilder.Pharmacode2DColorField2 = this.Pharmacode2DColorField2;
            barcodeBuilder.Pharmacode2DColorField3 = this.Pharmacode2DColorField3;
            barcodeBuilder.Pharmacode2DColorField4 = this.Pharmacode2DColorField4;
            barcodeBuilder.Pharmacode2DColorField5 = this.Pharmacode2DColorField5;
            barcodeBuilder.Pharmacode2DColorField6 = this.Pharmacode2DColorField6;
            barcodeBuilder.Pharmacode2DColorField7 = this.Pharmacode2DColorField7;
            barcodeBuilder.Pharmacode2DColorField8 = this.Pharmacode2DColorField8;
            barcodeBuilder.ChannelCode = this.ChannelCode;
            barcodeBuilder.JABCodeColors = this.JABCodeColors;
            barcodeBuilder.JABCodeModuleSize = this.JABCodeModuleSize;
            barcodeBuilder.JABCodeSymbolCount = this.JABCodeSymbolCount;
            barcodeBuilder.JABCodeSymbolEccLevel = this.JABCodeSymbolEccLevel;
            barcodeBuilder.JABCodeSymbolPosition = this.JABCodeSymbolPosition;
            barcodeBuilder.JABCodeSymbolVersion = this.JABCodeSymbolVersion;
            barcodeBuilder.Code11TwoDigitsChecksum = this.Code11TwoDigitsChecksum;
            barcodeBuilder.Tlc39MicroPdf417BarWidth = this.Tlc39MicroPdf417BarWidth;
            barcodeBuilder.Tlc39MicroPdf417RowBarHeight = this.Tlc39MicroPdf417RowBarHeight;
            barcodeBuilder.RectMicroQRCodeVersion = this.RectMicroQRCodeVersion;
            barcodeBuilder.UltracodeErrorCorrection = this.UltracodeErrorCorrection;
            barcodeBuilder.UltracodeModuleSize = this.UltracodeModuleSize;
            barcodeBuilder.QRCodeMask = this.QRCodeMask;
            barcodeBuilder.ArtModuleShape = this.ArtModuleShape;
            barcodeBuilder.ArtFinderShape = this.ArtFinderShape;

        }

        /// <summary>
        /// Writes the barcode as an encoded image to the given stream. The visual is rendered to a
        /// bitmap at ImageSettings.Dpi on both axes, with the configured pixel format and palette.
        /// That bitmap is then rotated by Rotate and saved with the encoder
        /// UnitConverter.CreateEncoder picks from ImageSettings. This method does not close the
        /// stream.
        /// </summary>
        private void SaveImageToStream(Stream str)
        {
            // Raised before getBarcodeVisual runs, so any builder built during this render leaves
            // out Rotate. The rotation is applied to the bitmap in the next step instead.
            isDirty = true;

            BitmapSource bf = UnitConverter.RenderVisual(getBarcodeVisual(), ImageSettings.Dpi, ImageSettings.Dpi, ImageSettings.PixelFormat, ImageSettings.Palette);

            UnitConverter.CreateEncoder(ImageSettings, UnitConverter.RotateBitmap(bf, Rotate)).Save(str);

            // Cleared after saving so later on-screen rebuilds pass Rotate to the builder again.
            isDirty = false;
        }



        #endregion Internal Engine

    }
}
