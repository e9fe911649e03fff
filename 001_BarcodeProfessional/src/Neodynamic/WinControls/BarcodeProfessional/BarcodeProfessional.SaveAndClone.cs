/*
 * Renders the barcode control's symbol to a bitmap at a chosen resolution and writes it to a
 * stream or file as a raster image, EMF or EPS. It also clones the control, validates its
 * settings, pushes fonts into settings and converts length properties between units. CreateBitmap
 * is the core raster path: it clears rotation on the shared settings, computes and measures the
 * layout into lastLayout, sizes and draws the bitmap, then rotates it and converts it according to
 * the format. The SaveImage overloads call CreateBitmap or the EMF renderers. For CCITT TIFF they
 * set the monochrome field while rendering and restore it afterwards. Across the file the settings
 * object carries the symbol state, renderer measures and emits output, and outputValid marks a
 * cached render as stale.
 */
using System;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text;
using Microsoft.CSharp;

namespace Neodynamic.WinControls.BarcodeProfessional
{
  /// <summary>Represents a barcode control for Windows Forms applications.</summary>
  public partial class BarcodeProfessional : System.Windows.Forms.Control, ISerializable, IXmlSerializable, ICloneable
  {

    //================================================================================
    //              HIDDEN METHODS 
    //================================================================================
          
    private System.Drawing.Bitmap CreateBitmap(System.Drawing.Imaging.ImageFormat imageFormat, float hResoltion, float vResoltion, System.Drawing.SizeF sizeInUnits)
    {
      // Draws in inches at the given dpi and returns a bitmap that the caller owns and must
      // dispose; the result is either baseImage itself or a converted image that replaces it.
      System.Drawing.Bitmap baseImage = null;
      // Quiet zone on both sides, in inches. It is taken off the requested width so that
      // sizeInUnits covers the quiet zones too: a 2 in request with a 0.1 in zone leaves 1.8 in
      // for the symbol.
      float num = (float) BarcodeHelpers.ToInches(this.settings.BarcodeUnit(), this.settings.QuietZoneWidth()) * 2f;
      // Empty means no target size, so the renderer measures the symbol at its natural size.
      SizeF size = SizeF.Empty;
      if (sizeInUnits != SizeF.Empty)
        size = new System.Drawing.SizeF(sizeInUnits.Width - num, sizeInUnits.Height);
      // Rotation is stored and cleared so that the layout, sizes and drawing below all use the
      // unrotated orientation; the finished bitmap is turned as a whole once drawing is done.
      Neodynamic.WinControls.BarcodeProfessional.Rotate rotate = this.settings.Rotation();
      this.settings.SetRotation(Neodynamic.WinControls.BarcodeProfessional.Rotate.None);
      // Border width in inches. Unlike the quiet zone above, it is read through the BarcodeUnit
      // property rather than the settings.
      float num2 = (float) BarcodeHelpers.ToInches(this.BarcodeUnit, this.BorderWidth);
      // Rounds the quiet zone, target size and border to whole device pixels. Widths use the
      // horizontal dpi and the height uses the vertical dpi.
      if (this.SnapsToDevicePixels)
      {
        num = (float) BarcodeHelpers.RoundToGrid((double) num, this.BarcodeUnit, (double) hResoltion);
        size = new System.Drawing.SizeF((float) BarcodeHelpers.RoundToGrid((double) size.Width, this.BarcodeUnit, (double) hResoltion), (float) BarcodeHelpers.RoundToGrid((double) size.Height, this.BarcodeUnit, (double) vResoltion));
        num2 = (float) BarcodeHelpers.RoundToGrid((double) num2, this.BarcodeUnit, (double) hResoltion);
        this.ApplyUnitConversion(hResoltion);
      }
      // The layout must be computed before measuring. The measured extents stored in lastLayout
      // (GetX, GetY) drive both the bitmap size and the centering further down.
      this.ComputeLayout();
      this.lastLayout = this.renderer.MeasureBarcode(this.settings, 1f, size);
      float width;
      float height;
      // There are three sizing modes. AutoSize wraps the measured barcode plus a border on each
      // side. SizeToControl keeps the control size and draws the border inside it. Otherwise a
      // border is added outside the control size. With pixelsPerUnit 96, Width 192 and a 0.05
      // border, the three widths are barcode+0.1, 2 and 2.1.
      if (this.AutoSize)
      {
        width = (float) this.lastLayout.GetX() + num2 * 2f;
        height = (float) this.lastLayout.GetY() + num2 * 2f;
      }
      else if (this.SizeToControl)
      {
        // Control pixels become units through pixelsPerUnit, so a 192-pixel control at 96 pixels
        // per unit is 2 units wide.
        width = this.Width / this.pixelsPerUnit;
        height = this.Height / this.pixelsPerUnit;
      }
      else
      {
        width = this.Width / this.pixelsPerUnit + num2 * 2f;
        height = this.Height / this.pixelsPerUnit + num2 * 2f;
      }
      // Inch sizes become pixel dimensions at the target dpi, so 2.1 in at 300 dpi gives 630 dots.
      baseImage = new Bitmap(BarcodeHelpers.ToDots((double) width, (double) hResoltion), BarcodeHelpers.ToDots((double) height, (double) vResoltion));
      // Setting the resolution ties the Inch page unit to the requested dpi. Without it, drawing
      // in inches would use the bitmap's default resolution and the symbol would come out the
      // wrong size.
      baseImage.SetResolution(hResoltion, vResoltion);
      Graphics graphics = Graphics.FromImage(baseImage);
      // The default origin is inset by one border width. Only AutoSize keeps it as is, because
      // the branches below recompute it.
      System.Drawing.PointF origin = new System.Drawing.PointF(num2, num2);
      try
      {
        // All coordinates from here on are in inches, matching width, height, origin and num2.
        graphics.PageUnit = GraphicsUnit.Inch;
        graphics.Clear(this.BackColor);
        using (System.Drawing.SolidBrush solidBrush = new System.Drawing.SolidBrush(this.BackColor))
          graphics.FillRectangle(solidBrush, new System.Drawing.RectangleF(0.0f, 0.0f, width, height));
        if (!this.AutoSize)
        {
          if (this.SizeToControl)
          {
            // Centers the symbol inside the control area. A 2 in control with a 1.6 in symbol
            // gives X = 0.2; the border is then drawn inside that same area.
            origin.X = (this.Width / this.pixelsPerUnit - (float) this.lastLayout.GetX()) / 2f;
            origin.Y = (this.Height / this.pixelsPerUnit - (float) this.lastLayout.GetY()) / 2f;
          }
          else
          {
            // Centers within the control plus a border on each side: (2 + 0.1 - 1.6) / 2 = 0.25
            // for a 2 in control with a 0.05 in border.
            origin.X = (this.Width / this.pixelsPerUnit + num2 * 2f - (float) this.lastLayout.GetX()) / 2f;
            origin.Y = (this.Height / this.pixelsPerUnit + num2 * 2f - (float) this.lastLayout.GetY()) / 2f;
          }
        }
        // size is the snapped target size, or Empty when no size was requested.
        this.DrawBarcode(graphics, origin, size);
        // The border is painted after the symbol so it lies on top. It is skipped when its width
        // is zero or its color is Transparent.
        if (this.BorderWidth > 0.0 && this.BorderColor != System.Drawing.Color.Transparent)
        {
          using (System.Drawing.Pen pen1 = new Pen(this.BorderColor, num2))
          {
            // Inset alignment keeps the whole stroke inside the bitmap rectangle; a centered pen
            // would lose half of it past the edges.
            pen1.Alignment = PenAlignment.Inset;
            graphics.DrawPath(pen1, BarcodeRenderer2.CreateRoundedRectPath(new System.Drawing.RectangleF(0.0f, 0.0f, width, height), (float) this.BorderRadius));
          }
        }
      }
      finally
      {
        // The Graphics is released even if drawing throws.
        if (graphics != null)
          graphics.Dispose();
      }
      // The saved rotation goes back onto the settings before the bitmap is turned. For 90 and 270
      // degrees the bitmap's width and height trade places.
      this.settings.SetRotation(rotate);
      if (rotate == Neodynamic.WinControls.BarcodeProfessional.Rotate.Degree90)
        baseImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
      else if (rotate == Neodynamic.WinControls.BarcodeProfessional.Rotate.Degree270)
        baseImage.RotateFlip(RotateFlipType.Rotate270FlipNone);
      else if (rotate == Neodynamic.WinControls.BarcodeProfessional.Rotate.Degree180)
        baseImage.RotateFlip(RotateFlipType.Rotate180FlipNone);
      if (baseImage != null)
      {
        // For PNG with a transparent back color, pixels matching the back color become transparent
        // in baseImage, which is then returned as is.
        if (this.BackColor == System.Drawing.Color.Transparent && imageFormat == System.Drawing.Imaging.ImageFormat.Png)
          baseImage.MakeTransparent(this.BackColor);
        else if (imageFormat == System.Drawing.Imaging.ImageFormat.Gif)
        {
          using (System.Drawing.Bitmap image1 = baseImage)
          {
            if (this.BackColor == System.Drawing.Color.Transparent)
            {
              if (this.Monochrome)
              {
                using (Bitmap image2 = baseImage)
                  using (Bitmap image3 = ImageProcessing.DitherTo8bpp(baseImage, false, false))
                    return ImageProcessing.ToMonochrome(image3);
              }
              using (Bitmap image = baseImage)
                return ImageProcessing.DitherTo8bpp(baseImage, false, false);
            }
            if (this.Monochrome)
            {
              using (Bitmap image4 = baseImage)
                using (Bitmap image5 = ImageProcessing.Dither(baseImage))
                  return ImageProcessing.ToMonochrome(image5);
            }
            using (Bitmap image = baseImage)
              return ImageProcessing.Dither(baseImage);
          }
        }
        // For formats other than GIF, Monochrome replaces baseImage with a converted copy and
        // disposes the original.
        if (this.Monochrome)
        {
          using (System.Drawing.Bitmap image = baseImage)
            return ImageProcessing.ToMonochrome(baseImage);
        }
        return baseImage;
      }
      return null;
    }

    /// <summary>
    /// EMF goes to a separate vector path that receives only the horizontal resolution; all other
    /// formats are rasterized through CreateBitmap and saved to the stream.
    /// </summary>
    private void SaveImage(Stream stream, System.Drawing.Imaging.ImageFormat format, float fX, float fY, System.Drawing.SizeF sizeInUnits)
    {
      if (format == System.Drawing.Imaging.ImageFormat.Emf)
      {
        this.RenderToStream(stream, fX, sizeInUnits);
      }
      else
      {
        if (format == System.Drawing.Imaging.ImageFormat.Tiff)
        {
          // The current Monochrome value is saved so it can be restored after the TIFF has been
          // written.
          bool monochrome = this.Monochrome;
          // CCITT Group 3 and 4 are bilevel fax compressions, so the monochrome field is forced on
          // while this bitmap is rendered.
          if (this.tiffCompression == Neodynamic.WinControls.BarcodeProfessional.TiffCompression.CCITT3 || this.tiffCompression == Neodynamic.WinControls.BarcodeProfessional.TiffCompression.CCITT4)
            this.monochrome = true;
          // Saving with an explicit codec and encoder parameters is what applies the chosen TIFF
          // compression; a plain Save by format would not pass it.
          ImageCodecInfo encoderForMimeType = ImageProcessing.GetCodecInfo();
          using (System.Drawing.Bitmap bitmap = this.CreateBitmap(format, fX, fY, sizeInUnits))
          {
            using (EncoderParameters encoderParams = new EncoderParameters(1))
            {
              // One parameter, compression, mapped from the control's TiffCompression value.
              EncoderParameter encoderParameter = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (int) ImageProcessing.ToTiffEncoderValue(this.tiffCompression));
              encoderParams.Param[0] = encoderParameter;
              bitmap.Save(stream, encoderForMimeType, encoderParams);
            }
          }
          // Restores the saved value once the image is written.
          this.monochrome = monochrome;
        }
        else
        {
          using (System.Drawing.Bitmap bitmap = this.CreateBitmap(format, fX, fY, sizeInUnits))
          {
            // Non-TIFF raster formats use the encoder's defaults.
            bitmap.Save(stream, format);
          }
        }
      }
    }

    private void SaveImage(Stream stream, System.Drawing.Imaging.ImageFormat format, System.Drawing.SizeF sizeInUnits)
    {
      // Default 96 dpi on both axes.
      this.SaveImage(stream, format, 96f, 96f, sizeInUnits);
    }

    /// <summary>
    /// Same flow as the stream overload, but EMF goes through SaveToFile and the bitmap is saved to
    /// the path.
    /// </summary>
    private void SaveImage(string file, System.Drawing.Imaging.ImageFormat format, float fX, float fY, System.Drawing.SizeF sizeInUnits)
    {
      if (format == System.Drawing.Imaging.ImageFormat.Emf)
      {
        this.SaveToFile(file, fX, sizeInUnits);
      }
      else
      {
        if (format == System.Drawing.Imaging.ImageFormat.Tiff)
        {
          bool monochrome = this.Monochrome;
          if (this.tiffCompression == Neodynamic.WinControls.BarcodeProfessional.TiffCompression.CCITT3 || this.tiffCompression == Neodynamic.WinControls.BarcodeProfessional.TiffCompression.CCITT4)
            this.monochrome = true;
          ImageCodecInfo encoderForMimeType = ImageProcessing.GetCodecInfo();
          using (System.Drawing.Bitmap bitmap = this.CreateBitmap(format, fX, fY, sizeInUnits))
          {
            using (EncoderParameters encoderParams = new EncoderParameters(1))
            {
              EncoderParameter encoderParameter = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (int) ImageProcessing.ToTiffEncoderValue(this.tiffCompression));
              encoderParams.Param[0] = encoderParameter;
              bitmap.Save(file, encoderForMimeType, encoderParams);
            }
          }
          this.monochrome = monochrome;
        }
        else
        {
          using (System.Drawing.Bitmap bitmap = this.CreateBitmap(format, fX, fY, sizeInUnits))
          {
            bitmap.Save(file, format);
          }
        }
      }
    }

    private void SaveImage(string file, System.Drawing.Imaging.ImageFormat format, System.Drawing.SizeF sizeInUnits)
    {
      // Default 96 dpi on both axes.
      this.SaveImage(file, format, 96f, 96f, sizeInUnits);
    }

    private void SaveEps(Stream stream, System.Text.Encoding encoding, System.Drawing.SizeF sizeInUnits, EpsCmykBarcodeColors colors)
    {
      // MICRE13B has no EPS output; the call throws an exception with a resource message.
      if (this.Symbology == Neodynamic.WinControls.BarcodeProfessional.Symbology.MICRE13B)
        throw new System.Exception(ResourceStrings.GetString(-1988591166));
      SizeF sizeF = SizeF.Empty;
      // A size is passed only when AutoSize is off and both dimensions are positive; otherwise it
      // stays Empty. The factor is 1/96, so pixels become inches at 96 dpi, and 288 x 96 pixels
      // gives 3 x 1 in.
      if (!this.AutoSize && this.Width > 0 && this.Height > 0)
        sizeF = new SizeF((float) (Width * 0.010416666666666666), (float) (Height * 0.010416666666666666));
      // sizeInUnits sets the symbol size and sizeF carries the control size; both go to the EPS
      // generator.
      string source = this.GetEpsContent(sizeInUnits, colors, sizeF);
      // The text is encoded with the caller's encoding and written at the stream's current
      // position; this method neither flushes nor closes the stream.
      byte[] bytes = encoding.GetBytes(source);
      stream.Write(bytes, 0, bytes.Length);
    }

    private string GetEpsContent(SizeF sizeInUnits, EpsCmykBarcodeColors epsColors, SizeF width)
    {
      // Computes the layout first and takes off the same quiet-zone allowance as CreateBitmap, but
      // it neither resets rotation nor snaps to pixels. The third parameter receives the control
      // size from SaveEps.
      this.ComputeLayout();
      float num = (float) BarcodeHelpers.ToInches(this.settings.BarcodeUnit(), this.settings.QuietZoneWidth()) * 2f;
      SizeF eSize = SizeF.Empty;
      if (sizeInUnits != SizeF.Empty)
        eSize = new SizeF(sizeInUnits.Width - num, sizeInUnits.Height);
      return this.renderer.GenerateEps(this.settings, eSize, epsColors, width);
    }

    /// <summary>
    /// ICloneable entry point; it returns a fresh control built by CreateCopy.
    /// </summary>
    public object Clone()
    {
      return this.CreateCopy();
    }

    //BarcodeProfessional object
    private BarcodeProfessional CreateCopy()
    {
      // Builds a new control and assigns the source's public properties one at a time. A property
      // that is not assigned here keeps the new control's default in the clone. BarcodeUnit is set
      // first, before any of the measurements expressed in that unit.
      BarcodeProfessional barcode = new BarcodeProfessional();
      barcode.BarcodeUnit = this.BarcodeUnit;
      barcode.AddChecksum = this.AddChecksum;
      barcode.AntiAlias = this.AntiAlias;
      barcode.AutoSize = this.AutoSize;
      barcode.AztecCodeErrorCorrection = this.AztecCodeErrorCorrection;
      barcode.AztecCodeFormat = this.AztecCodeFormat;
      barcode.AztecCodeModuleSize = this.AztecCodeModuleSize;
      barcode.AztecCodeRune = this.AztecCodeRune;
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
      barcode.EanUpcSupplement = this.EanUpcSupplement;
      barcode.EanUpcSupplementCode = this.EanUpcSupplementCode;
      barcode.EanUpcSupplementSeparation = this.EanUpcSupplementSeparation;
      barcode.EanUpcSupplementTopMargin = this.EanUpcSupplementTopMargin;
      barcode.Extended = this.Extended;
      barcode.Font = this.Font;
      barcode.ForeColor = this.ForeColor;
      barcode.GuardBar = this.GuardBar;
      barcode.GuardBarHeight = this.GuardBarHeight;
      // Height and Width are copied separately here and below. The clone's size comes from these
      // two assignments, whatever layout the source control is in.
      barcode.Height = this.Height;
      barcode.HibcFormatHumanReadableText = this.HibcFormatHumanReadableText;
      barcode.HumanReadableText = this.HumanReadableText;
      barcode.Isbt128DataStructure = this.Isbt128DataStructure;
      barcode.MaxiCodeMode = this.MaxiCodeMode;
      barcode.MaxiCodeProcessTilde = this.MaxiCodeProcessTilde;
      barcode.MaxiCodeSymbolCount = this.MaxiCodeSymbolCount;
      barcode.MaxiCodeSymbolIndex = this.MaxiCodeSymbolIndex;
      barcode.MicroPdf417Version = this.MicroPdf417Version;
      barcode.MicroQRCodeVersion = this.MicroQRCodeVersion;
      barcode.Monochrome = this.Monochrome;
      barcode.MsiChecksum = this.MsiChecksum;
      barcode.Pdf417AspectRatio = this.Pdf417AspectRatio;
      barcode.Pdf417FileId = this.Pdf417FileId;
      barcode.Pdf417SegmentCount = this.Pdf417SegmentCount;
      barcode.Pdf417SegmentIndex = this.Pdf417SegmentIndex;
      barcode.Pdf417Columns = this.Pdf417Columns;
      barcode.Pdf417CompactionType = this.Pdf417CompactionType;
      barcode.Pdf417ErrorCorrectionLevel = this.Pdf417ErrorCorrectionLevel;
      barcode.Pdf417Rows = this.Pdf417Rows;
      barcode.Pdf417Truncated = this.Pdf417Truncated;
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
      barcode.QuietZoneWidth = this.QuietZoneWidth;
      barcode.Rotate = this.Rotate;
      barcode.Symbology = this.Symbology;
      barcode.TelepenEncoding = this.TelepenEncoding;
      // Text is copied alongside Code, so the clone keeps both the encoded data and the control
      // text.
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
      barcode.Pdf417ByteEncodingName = this.Pdf417ByteEncodingName;
      barcode.AztecCodeByteEncodingName = this.AztecCodeByteEncodingName;
      barcode.QRCodeProcessTilde = this.QRCodeProcessTilde;
      barcode.DataMatrixFileId = this.DataMatrixFileId;
      barcode.DataMatrixSymbolCount = this.DataMatrixSymbolCount;
      barcode.DataMatrixSymbolIndex = this.DataMatrixSymbolIndex;
      barcode.MICRCharHeight = this.MICRCharHeight;
      // MICR widths and spacing are copied along with the character height.
      barcode.MICRCharWidths = this.MICRCharWidths;
      barcode.MICRCharSpacing = this.MICRCharSpacing;
      barcode.AztecCodeProcessTilde = this.AztecCodeProcessTilde;
      barcode.DataMatrixByteEncodingName = this.DataMatrixByteEncodingName;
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
      barcode.ArtBarImagePattern = this.ArtBarImagePattern;
      // Logo image settings are copied together: image, opacity, percentage and position.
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
      // The copy is not added to any parent container; the caller places it if needed.
      return barcode;   
    }

    /// <summary>
    /// Validates by running a full generation on the settings. Any exception yields false and is
    /// swallowed, and the generated result is discarded.
    /// </summary>
    private bool TryValidate()
    {
      bool flag = true;
      try
      {
        this.settings.Generate();
      }
      catch
      {
        flag = false;
      }
      return flag;
    }

    private void ApplyFont(Font f)
    {
      // A null font is ignored, and the settings and cached output stay as they were.
      if (f == null)
        return;
      // Copies the font's name, point size and style flags into the settings; the point size goes
      // to SetBarHeight.
      this.settings.SetFontName(f.Name);
      this.settings.SetBarHeight((double) f.SizeInPoints);
      this.settings.SetFontBold(f.Bold);
      this.settings.SetFontUnderline(f.Underline);
      this.settings.SetFontStrikeout(f.Strikeout);
      this.settings.SetFontItalic(f.Italic);
      // Marks the cached output stale, then Refresh repaints the control at once so the new font
      // shows.
      this.outputValid = false;
      this.Refresh();
    }

    private void ApplyTextFont(Font f)
    {
      // Same pattern as ApplyFont, but it writes the caption font settings; null is ignored.
      if (f == null)
        return;
      this.settings.SetCaptionFontName(f.Name);
      this.settings.SetCaptionFontSize((double) f.SizeInPoints);
      this.settings.SetCaptionFontBold(f.Bold);
      this.settings.SetCaptionFontUnderline(f.Underline);
      this.settings.SetCaptionFontStrikeout(f.Strikeout);
      this.settings.SetCaptionFontItalic(f.Italic);
      // Invalidates the cached output and repaints at once.
      this.outputValid = false;
      this.Refresh();
    }

    private void ConvertUnits(BarcodeUnit from, BarcodeUnit to)
    {
      // Rescales every length property from one unit to another through its setter. Unitless
      // values such as BarRatio and EanUpcMagnificationFactor are left as they are.
      this.AztecCodeModuleSize = BarcodeHelpers.Convert(from, this.AztecCodeModuleSize, to);
      // The four padding sides are changed in place on the BarcodePadding object rather than by
      // assigning a new padding.
      this.BarcodePadding.Bottom = BarcodeHelpers.Convert(from, this.BarcodePadding.Bottom, to);
      this.BarcodePadding.Left = BarcodeHelpers.Convert(from, this.BarcodePadding.Left, to);
      this.BarcodePadding.Right = BarcodeHelpers.Convert(from, this.BarcodePadding.Right, to);
      this.BarcodePadding.Top = BarcodeHelpers.Convert(from, this.BarcodePadding.Top, to);
      this.BarHeight = BarcodeHelpers.Convert(from, this.BarHeight, to);
      this.BarWidth = BarcodeHelpers.Convert(from, this.BarWidth, to);
      this.BearerBarWidth = BarcodeHelpers.Convert(from, this.BearerBarWidth, to);
      this.BorderWidth = BarcodeHelpers.Convert(from, this.BorderWidth, to);
      this.BottomMargin = BarcodeHelpers.Convert(from, this.BottomMargin, to);
      this.DataMatrixModuleSize = BarcodeHelpers.Convert(from, this.DataMatrixModuleSize, to);
      this.EanUpcSupplementSeparation = BarcodeHelpers.Convert(from, this.EanUpcSupplementSeparation, to);
      this.EanUpcSupplementTopMargin = BarcodeHelpers.Convert(from, this.EanUpcSupplementTopMargin, to);
      this.GuardBarHeight = BarcodeHelpers.Convert(from, this.GuardBarHeight, to);
      this.PharmacodeBarsSpacing = BarcodeHelpers.Convert(from, this.PharmacodeBarsSpacing, to);
      this.PharmacodeThickBarWidth = BarcodeHelpers.Convert(from, this.PharmacodeThickBarWidth, to);
      this.PharmacodeThinBarWidth = BarcodeHelpers.Convert(from, this.PharmacodeThinBarWidth, to);
      // Only one pair of postal heights is converted: Planet's when Planet is the current
      // symbology, otherwise Postnet's.
      if (this.Symbology == Neodynamic.WinControls.BarcodeProfessional.Symbology.Planet)
      {
        this.PlanetHeightShortBar = BarcodeHelpers.Convert(from, this.PlanetHeightShortBar, to);
        this.PlanetHeightTallBar = BarcodeHelpers.Convert(from, this.PlanetHeightTallBar, to);
      }
      else
      {
        this.PostnetHeightShortBar = BarcodeHelpers.Convert(from, this.PostnetHeightShortBar, to);
        this.PostnetHeightTallBar = BarcodeHelpers.Convert(from, this.PostnetHeightTallBar, to);
      }
      // Postal 4-state spacing and tracker sizes are converted whatever the symbology.
      this.Postal4StateBarsSpacing = BarcodeHelpers.Convert(from, this.Postal4StateBarsSpacing, to);
      this.Postal4StateTrackerBarHeight = BarcodeHelpers.Convert(from, this.Postal4StateTrackerBarHeight, to);
      this.Postal4StateTrackerBarWidth = BarcodeHelpers.Convert(from, this.Postal4StateTrackerBarWidth, to);
      this.QRCodeModuleSize = BarcodeHelpers.Convert(from, this.QRCodeModuleSize, to);
      // QuietZoneWidth is converted too, so the quiet-zone allowance in CreateBitmap stays in step
      // with the new unit.
      this.QuietZoneWidth = BarcodeHelpers.Convert(from, this.QuietZoneWidth, to);
      this.TopMargin = BarcodeHelpers.Convert(from, this.TopMargin, to);
      this.MICRCharHeight = BarcodeHelpers.Convert(from, this.MICRCharHeight, to);
      this.HanXinCodeModuleSize = BarcodeHelpers.Convert(from, this.HanXinCodeModuleSize, to);
      this.DotCodeModuleSize = BarcodeHelpers.Convert(from, this.DotCodeModuleSize, to);
      // BorderRadius is a length as well and is rescaled with the border width.
      this.BorderRadius = BarcodeHelpers.Convert(from, this.BorderRadius, to);
      this.JABCodeModuleSize = BarcodeHelpers.Convert(from, this.JABCodeModuleSize, to);
      this.UltracodeModuleSize = BarcodeHelpers.Convert(from, this.UltracodeModuleSize, to);
      this.Tlc39MicroPdf417BarWidth = BarcodeHelpers.Convert(from, this.Tlc39MicroPdf417BarWidth, to);
      // The TLC39 MicroPDF417 bar width and row height are the last lengths converted.
      this.Tlc39MicroPdf417RowBarHeight = BarcodeHelpers.Convert(from, this.Tlc39MicroPdf417RowBarHeight, to);
    }

  }
}
