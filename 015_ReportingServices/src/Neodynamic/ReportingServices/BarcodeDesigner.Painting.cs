/*
 * Paints the barcode custom report item on the Reporting Services designer surface and keeps the
 * item's style in step with the barcode settings. DrawBarcode copies the item's padding, colors,
 * font and alignments into the shared generator field, loads values once per instance and
 * registers the license fields. It then builds an image that is either fitted to the item
 * rectangle or auto-sized, positions it by BarcodeAlignment and draws it in pixel units. Errors
 * during rendering are handled according to ErrorBehavior. The two ApplyCodeAlignment methods
 * write the generator's alignment back into Style and CustomProperties, and NotifyComponentChanged
 * reports a change to the designer host.
 */
using System;

using Microsoft.Win32;

using Microsoft.ReportDesigner;
using Microsoft.ReportDesigner.Design;
using Microsoft.ReportDesigner.Shell;
using Microsoft.ReportingServices.Interfaces;
using Microsoft.ReportingServices.RdlObjectModel;

using System.Drawing;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Neodynamic.ReportingServices
{
    public partial class BarcodeDesigner : CustomReportItemDesigner
    {
        #region Methods to paint ReportItem...
        /// <summary>
        /// Runs the full paint pass in this order: base drawing, background, generator
        /// configuration, image creation and placement, then the expression marker. An exception
        /// from anything after the background step lands in the outer catch. There ErrorBehavior
        /// clears to the background color, draws an error description bitmap, or rethrows. Any
        /// other ErrorBehavior value leaves whatever was already painted.
        /// </summary>
        private void DrawBarcode(Graphics graphics, ReportItemDrawParams drawParams)
        {
            // The base designer draws first. The Clear calls below paint over its output, except
            // when the background is transparent, in which case clearing is skipped and the base
            // drawing stays visible.
            base.Draw(graphics, drawParams);

            // If reading the background color or clearing with it throws, the surface is cleared
            // to white instead.
            try
            {
                ReportColor backColor;
                backColor = Style.BackgroundColor.Value;
                if (backColor.Color != Color.Transparent) graphics.Clear(Style.BackgroundColor.Value.Color);
            }
            catch
            {
                graphics.Clear(Color.White);
            }

            try
            {
                // All style reads share one try. A failure at any step skips the remaining steps
                // for this draw, while the settings already passed to generator stay as they were.
                try
                {
                    // QuietZoneSettings is called once per side, and each result receives that
                    // side's padding converted to inches.
                    PageMargins bottomSettings = generator.QuietZoneSettings();
                    bottomSettings.SetBottomMargin(Style.PaddingBottom.Value.ToInches());
                    PageMargins topSettings = generator.QuietZoneSettings();
                    topSettings.SetTopMargin(Style.PaddingTop.Value.ToInches());
                    PageMargins leftSettings = generator.QuietZoneSettings();
                    leftSettings.SetLeftMargin(Style.PaddingLeft.Value.ToInches());
                    PageMargins rightSettings = generator.QuietZoneSettings();
                    rightSettings.SetRightMargin(Style.PaddingRight.Value.ToInches());

                    // The foreground and cached colors both come from Style.Color, not from
                    // separate properties.
                    generator.SetBackgroundColor(Style.BackgroundColor.Value.Color);
                    generator.SetForeColor(Style.Color.Value.Color);
                    generator.SetCachedColor(Style.Color.Value.Color);
                    generator.SetTextAlignment(GetTextAlignment());
                    generator.SetLabelAlignment(GetCodeAlignment());
                    // The font built from Style is disposed when this block ends, right after it
                    // has been handed to both SetFont and SetAlternateFont.
                    using (Font font = ReportHelpers.CreateFont(Style))
                    {
                        generator.SetFont(font);
                        generator.SetAlternateFont(font);
                    }

                }
                catch { }

                //Register the developer's license settings...
                BarcodeGenerator2.SetPrimaryCaptionValue(LicenseOwner);
                // These two calls sit outside the style try block and run on every draw. An
                // exception here goes straight to the ErrorBehavior handling.
                BarcodeGenerator2.SetLicenseCode(LicenseKey);

                // LoadValues runs once per designer instance. valuesLoaded is set only after it returns, so if
                // it throws it runs again on the next draw.
                if (!valuesLoaded)
                {
                    this.LoadValues();
                    valuesLoaded = true;
                }

                //Init options...          
                generator.GetSettings().SkipPrecheck = true;

                // GetBorderWidth returns pixels. It returns 0 when the border style is None or
                // when reading the border fails.
                int iLeft = this.GetBorderWidth("Left");
                int iRight = this.GetBorderWidth("Right");
                int iTop = this.GetBorderWidth("Top");
                int iBottom = this.GetBorderWidth("Bottom");

                // These are integer averages of opposite borders, so borders of 3 and 2 give 2.
                int innerRegionX = (iLeft + iRight) / 2;
                int innerRegionY = (iTop + iBottom) / 2;

                // This is built from the item's Height, the average of the top and bottom borders,
                // and the top and bottom padding, and it is passed to SetRightPadding. Example: height 96,
                // borders 2 and 2 (average 2), padding 4 + 4 gives 106, or about 1.1 inch after
                // dividing by 96.
                int adjustedWidth = UnitConverter.InchToPixel(this.Height)+ innerRegionY;
                // If either padding read throws, adjustedWidth keeps its value without padding.
                try
                {
                    int auxWidth = adjustedWidth;
                    adjustedWidth = auxWidth + (Style.PaddingBottom.Value.ToIntPixels()+Style.PaddingTop.Value.ToIntPixels());                
                }
                catch { }

                // This mirrors the line above for the Width, the left and right borders and the
                // left and right padding; the result goes to SetTopPadding.
                int adjustedHeight = UnitConverter.InchToPixel(this.Width) + innerRegionX;
                // As above, a failed padding read leaves adjustedHeight at width plus the average
                // border.
                try
                {
                    int auxWidth = adjustedHeight;
                    adjustedHeight = auxWidth + (Style.PaddingLeft.Value.ToIntPixels()+Style.PaddingRight.Value.ToIntPixels());                    
                }
                catch { }

                Image barcodeImg;

                // The proportional path needs AutoSize off, FitProportional on and both computed
                // sizes positive. The pixel sizes are divided by 96 so generator receives inches.
                // Example: Width 2 in is 192 px; left and right borders of 2 (average 2) and
                // padding 5 + 5 give 204, so SetTopPadding receives 2.125.
                if (!AutoSize && this.FitProportional && adjustedHeight > 0 && adjustedWidth > 0)
                {
                    //adjusting and calculating aspect ratio to fit barcode resulting image within the ReportItem rectangle...
                    generator.SetTopPadding((double)adjustedHeight / 96f);
                    generator.SetRightPadding((double)adjustedWidth / 96f);
                    // The image is requested at the Dpi setting, so its pixel size scales with Dpi
                    // and may need rescaling before display.
                    barcodeImg = generator.GetImage(Dpi);
                }
                else
                {
                    //adjusting to default...
                    generator.SetAutoSize(true);

                    // A FitBarsAreaToSize with positive width and height makes generator produce
                    // the image at a fixed 96 dpi with that size. Otherwise the image is produced
                    // at Dpi.
                    if (this.HasFitBarsAreaSize())
                    {
                        barcodeImg = generator.GetImage(96,
                            new SizeF((float)this.FitBarsAreaToSize.Width.Value,
                                (float)this.FitBarsAreaToSize.Height.Value));
                    }
                    else
                    {
                        barcodeImg = generator.GetImage(Dpi);
                    }
                }

                // A null image skips placement and drawing, but the expression marker below can
                // still be drawn.
                if (barcodeImg != null)
                {
                    int barcodeImgWidth, barcodeImgHeight;
                    // When Dpi differs from the surface's horizontal resolution, both dimensions
                    // are scaled by DpiX / Dpi. Example: a 600x300 image at Dpi 300 on a 96 dpi
                    // surface becomes 192x96 pixels.
                    if (Dpi != graphics.DpiX)
                    {
                        barcodeImgWidth = (int)(barcodeImg.Width * graphics.DpiX / Dpi);
                        barcodeImgHeight = (int)(barcodeImg.Height * graphics.DpiX / Dpi);
                    }
                    else
                    {
                        barcodeImgWidth = barcodeImg.Width;
                        barcodeImgHeight = barcodeImg.Height;
                        // In this branch the image is disposed right after its size is read when
                        // it will not be drawn below; otherwise the using block below disposes it.
                        if (this.HasFitBarsAreaSize() || Dpi == 96f) barcodeImg.Dispose();
                    }

                    // Positions are in pixels and derive from the item size in inches. An
                    // alignment value that matches no branch leaves the image at 0,0. Some padding
                    // reads below have no try of their own, so if one of them throws, the outer
                    // ErrorBehavior handling applies.
                    int x = 0;
                    int y = 0;

                    // Example: Width 2 in (192 px), image 100 px wide, left border 2 and left
                    // padding 4 gives x = (192 - 100) / 2 - 1 - 4 = 41.
                    if (this.BarcodeAlignment == BarcodeAlignment.MiddleCenter)
                    {
                        x = (UnitConverter.InchToPixel(this.Width) - barcodeImgWidth) / 2 - iLeft / 2;
                        try { x -= Style.PaddingLeft.Value.ToIntPixels(); }
                        catch { }
                        y = (UnitConverter.InchToPixel(this.Height) - barcodeImgHeight) / 2 - iTop / 2;
                        try { y -= Style.PaddingTop.Value.ToIntPixels(); }
                        catch { }
                    }
                    else if (BarcodeAlignment == BarcodeAlignment.MiddleLeft)
                    {
                        x = iLeft / 2;
                        x += Style.PaddingLeft.Value.ToIntPixels();
                        y = (UnitConverter.InchToPixel(this.Height) - barcodeImgHeight) / 2 - iTop / 2;
                        try { y -= Style.PaddingTop.Value.ToIntPixels(); }
                        catch { }
                    }
                    else if (BarcodeAlignment == BarcodeAlignment.MiddleRight)
                    {
                        // Right alignment subtracts the image width from the item width. The half
                        // left border and the left padding are then subtracted; the right side's
                        // values are not used.
                        x = UnitConverter.InchToPixel(this.Width) - barcodeImgWidth - iLeft / 2;
                        try { x -= Style.PaddingLeft.Value.ToIntPixels(); }
                        catch { }
                        y = (UnitConverter.InchToPixel(this.Height) - barcodeImgHeight) / 2 - iTop / 2;
                        try { y -= Style.PaddingTop.Value.ToIntPixels(); }
                        catch { }
                    }
                    else if (BarcodeAlignment == BarcodeAlignment.TopCenter)
                    {
                        // This centers horizontally as in MiddleCenter, while y starts from half
                        // the top border plus the top padding.
                        x = (UnitConverter.InchToPixel(this.Width) - barcodeImgWidth) / 2 - iLeft / 2;
                        try { x -= Style.PaddingLeft.Value.ToIntPixels(); }
                        catch { }
                        y = iTop / 2;
                        y += Style.PaddingTop.Value.ToIntPixels();
                    }
                    else if (BarcodeAlignment == BarcodeAlignment.TopLeft)
                    {
                        x = iLeft / 2;
                        try { x += Style.PaddingLeft.Value.ToIntPixels(); }
                        catch { }
                        y = iTop / 2;
                        try { y += Style.PaddingTop.Value.ToIntPixels(); }
                        catch { }
                    }
                    else if (BarcodeAlignment == BarcodeAlignment.TopRight)
                    {
                        x = UnitConverter.InchToPixel(this.Width) - barcodeImgWidth - iLeft / 2;
                        try { x -= Style.PaddingLeft.Value.ToIntPixels(); }
                        catch { }
                        y = iTop / 2;
                        y += Style.PaddingTop.Value.ToIntPixels();
                    }
                    else if (BarcodeAlignment == BarcodeAlignment.BottomCenter)
                    {
                        x = (UnitConverter.InchToPixel(this.Width) - barcodeImgWidth) / 2 - iLeft / 2;
                        try { x -= Style.PaddingLeft.Value.ToIntPixels(); }
                        catch { }
                        // Bottom alignment starts from the item height minus the image height,
                        // then adds half the top border and the top padding rather than
                        // subtracting bottom values.
                        y = UnitConverter.InchToPixel(this.Height) - barcodeImgHeight + iTop / 2;
                        try { y += Style.PaddingTop.Value.ToIntPixels(); }
                        catch { }
                    }
                    else if (BarcodeAlignment == BarcodeAlignment.BottomLeft)
                    {
                        x = iLeft / 2;
                        x += Style.PaddingLeft.Value.ToIntPixels();
                        y = UnitConverter.InchToPixel(this.Height) - barcodeImgHeight + iTop / 2;
                        try { y += Style.PaddingTop.Value.ToIntPixels(); }
                        catch { }
                    }
                    else if (BarcodeAlignment == BarcodeAlignment.BottomRight)
                    {
                        x = UnitConverter.InchToPixel(this.Width) - barcodeImgWidth - iLeft / 2;
                        try { x -= Style.PaddingLeft.Value.ToIntPixels(); }
                        catch { }
                        y = UnitConverter.InchToPixel(this.Height) - barcodeImgHeight + iTop / 2;
                        try { y += Style.PaddingTop.Value.ToIntPixels(); }
                        catch { }
                    }

                    // Drawing happens inside a saved graphics container with the transform reset
                    // and units set to pixels. That way x and y act as device pixels whatever the
                    // designer's zoom transform is, and EndContainer restores the earlier state
                    // afterwards.
                    GraphicsContainer container = graphics.BeginContainer();
                    graphics.ResetTransform();
                    graphics.PageUnit = GraphicsUnit.Pixel;

                    //render the barcode image...
                    if (this.HasFitBarsAreaSize())
                    {
                        // x and y are divided by 96 here, so generator.DrawBarcode receives inches
                        // together with the fixed bars-area size.
                        generator.DrawBarcode(graphics, new PointF((float)x / 96, (float)y / 96),
                            new SizeF((float)this.FitBarsAreaToSize.Width.Value,
                                (float)this.FitBarsAreaToSize.Height.Value));
                    }
                    else if (Dpi == 96f)
                    {
                        // At 96 dpi, generator.DrawBarcode draws directly and the scaled bitmap is not used.
                        generator.DrawBarcode(graphics, new PointF((float)x / 96, (float)y / 96));
                    }
                    else
                    {
                        // The using block disposes the image after drawing it. This covers the
                        // path where it was not already disposed when its size was read.
                        using (barcodeImg)
                        {
                            // The destination is the scaled size and the source is the full
                            // bitmap, so DrawImage resamples whenever Dpi differs from the surface
                            // resolution.
                            graphics.DrawImage(barcodeImg, new RectangleF(x, y, barcodeImgWidth, barcodeImgHeight),
                                new RectangleF(0, 0, barcodeImg.Width, barcodeImg.Height), GraphicsUnit.Pixel);
                        }
                    }
                    graphics.EndContainer(container);
                }

                // The marker appears only when UsesExpressionValues is true and a marker image
                // exists. It is drawn at pixel 2,2, with its size divided by the first element of
                // the draw transform. Example: a 16x16 marker with that element equal to 2 is
                // drawn 8x8.
                if (this.UsesExpressionValues() && expressionMarker != null)
                {
                    GraphicsContainer container = graphics.BeginContainer();
                    graphics.ResetTransform();
                    graphics.PageUnit = GraphicsUnit.Pixel;
                    graphics.DrawImage(expressionMarker, new RectangleF(2, 2, expressionMarker.Width / drawParams.Transform.Elements[0], expressionMarker.Height / drawParams.Transform.Elements[0]),
                        new RectangleF(0, 0, expressionMarker.Width, expressionMarker.Height), GraphicsUnit.Pixel);

                    graphics.EndContainer(container);
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorBehavior == ErrorBehavior.BlankImage)
                {
                    graphics.Clear(Style.BackgroundColor.Value.Color);
                }
                else if (this.ErrorBehavior == ErrorBehavior.ErrorDescriptionImage)
                {
                    // The error bitmap is built from the exception message. It is drawn at the
                    // top-left corner at its own pixel size and disposed afterwards.
                    using (Bitmap errorImg = ErrorImageFactory.CreateErrorImage(ex.Message))
                    {
                        graphics.DrawImage(errorImg, new Rectangle(0, 0, errorImg.Width, errorImg.Height),
                            0, 0, errorImg.Width, errorImg.Height, GraphicsUnit.Pixel);
                    }
                }
                else if (this.ErrorBehavior == ErrorBehavior.ThrowException)
                {
                    // With ThrowException the exception leaves DrawBarcode and reaches its caller.
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Any exception while reading FitBarsAreaToSize counts as no size. Both dimensions must be
        /// above zero, so a zero width alone turns the fixed bars-area size off.
        /// </summary>
        private bool HasFitBarsAreaSize()
        {
            try
            {
                ItemSize itemsize = this.FitBarsAreaToSize;
                return itemsize.Width.Value > 0
                    && itemsize.Height.Value > 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true when Code or Text holds an expression. It also returns true when the
        /// symbology is one of the listed EAN, UPC, ISBN-style or composite kinds, a supplement
        /// other than None is selected, and the supplement code is an expression. Either condition
        /// alone is enough.
        /// </summary>
        private bool UsesExpressionValues()
        {
            bool flag = false;
            if ((this.Symbology == Symbology.Ean13 ||
                this.Symbology == Symbology.Ean8 ||
                this.Symbology == Symbology.UpcA ||
                this.Symbology == Symbology.UpcE ||
                this.Symbology == Symbology.Isbn ||
                this.Symbology == Symbology.Ean99 ||
                this.Symbology == Symbology.EanVelocity ||
                this.Symbology == Symbology.Ismn ||
                this.Symbology == Symbology.Issn ||
                this.Symbology == Symbology.Jan13 ||
                this.Symbology == Symbology.Ean13CCA ||
                this.Symbology == Symbology.Ean13CCB ||
                this.Symbology == Symbology.Ean8CCA ||
                this.Symbology == Symbology.Ean8CCB ||
                this.Symbology == Symbology.UpcACCA ||
                this.Symbology == Symbology.UpcACCB ||
                this.Symbology == Symbology.UpcECCA ||
                this.Symbology == Symbology.UpcECCB) &&
                this.EanUpcSupplement != Supplement.None
                && this.EanUpcSupplementCode.IsExpression)
            {
                flag = true;
            }
            if (this.Code.IsExpression || this.Text.IsExpression)
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Reports a change to this designer through the IComponentChangeService obtained from the
        /// designer host. Nothing happens if the host or the service is missing, and exceptions
        /// from the notification are ignored. The member and value arguments are all null, so
        /// listeners only learn that something on this component changed.
        /// </summary>
        private void NotifyComponentChanged()
        {
            IDesignerHost designerHost = (IDesignerHost)this.Site.GetService(typeof(IDesignerHost));
            if (designerHost != null)
            {
                IComponentChangeService componentChangeService = (IComponentChangeService)designerHost.GetService(typeof(IComponentChangeService));
                if (componentChangeService != null)
                {
                    try
                    {
                        componentChangeService.OnComponentChanged(this, null, null, null);
                    }
                    catch
                    {
                    }
                }
            }
        }
    
        /// <summary>
        /// Starts from the shared Border width, then replaces it with the matching per-side width.
        /// If the per-side read throws, or the side string is not Top, Bottom, Left or Right, the
        /// shared width is kept. A shared border style of None returns 0 before any per-side border
        /// is read. A failure while reading the shared border also returns 0.
        /// </summary>
        private int GetBorderWidth(string side)
        {
            try
            {
                if (this.Style.Border.Style.Value == BorderStyles.None)
                {
                    return 0;
                }
                int num = this.Style.Border.Width.Value.ToIntPixels();

                try
                {
                    switch (side)
                    {
                        case "Top":
                            num = this.Style.TopBorder.Width.Value.ToIntPixels();
                            break;
                        case "Bottom":
                            num = this.Style.BottomBorder.Width.Value.ToIntPixels();
                            break;
                        case "Left":
                            num = this.Style.LeftBorder.Width.Value.ToIntPixels();
                            break;
                        case "Right":
                            num = this.Style.RightBorder.Width.Value.ToIntPixels();
                            break;
                    }
                }
                catch
                {
                }
                return num;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// This maps the alignment from generator.TextAlignment() onto the item style. Above maps to Top, Below maps
        /// to Bottom, and Justify maps to General. Style properties that hold expressions are left
        /// untouched, and unmatched values change nothing.
        /// </summary>
        private void ApplyCodeAlignmentToStyle()
        {
            switch (generator.TextAlignment())
            {
                case Alignment.AboveCenter:
                    // TextAlign and VerticalAlign are checked separately in every case, so one can
                    // be overwritten while the other keeps its expression.
                    if (!this.Style.TextAlign.IsExpression)
                    {
                        this.Style.TextAlign = TextAlignments.Center;
                    }
                    if (!this.Style.VerticalAlign.IsExpression)
                    {
                        this.Style.VerticalAlign = VerticalAlignments.Top;
                    }
                    break;
                case Alignment.AboveLeft:
                    if (!this.Style.TextAlign.IsExpression)
                    {
                        this.Style.TextAlign = TextAlignments.Left;
                    }
                    if (!this.Style.VerticalAlign.IsExpression)
                    {
                        this.Style.VerticalAlign = VerticalAlignments.Top;
                    }
                    break;
                case Alignment.AboveRight:
                    if (!this.Style.TextAlign.IsExpression)
                    {
                        this.Style.TextAlign = TextAlignments.Right;
                    }
                    if (!this.Style.VerticalAlign.IsExpression)
                    {
                        this.Style.VerticalAlign = VerticalAlignments.Top;
                    }
                    break;
                case Alignment.AboveJustify:
                    if (!this.Style.TextAlign.IsExpression)
                    {
                        this.Style.TextAlign = TextAlignments.General;
                    }
                    if (!this.Style.VerticalAlign.IsExpression)
                    {
                        this.Style.VerticalAlign = VerticalAlignments.Top;
                    }
                    break;
                case Alignment.BelowCenter:
                    if (!this.Style.TextAlign.IsExpression)
                    {
                        this.Style.TextAlign = TextAlignments.Center;
                    }
                    if (!this.Style.VerticalAlign.IsExpression)
                    {
                        this.Style.VerticalAlign = VerticalAlignments.Bottom;
                    }
                    break;
                case Alignment.BelowLeft:
                    if (!this.Style.TextAlign.IsExpression)
                    {
                        this.Style.TextAlign = TextAlignments.Left;
                    }
                    if (!this.Style.VerticalAlign.IsExpression)
                    {
                        this.Style.VerticalAlign = VerticalAlignments.Bottom;
                    }
                    break;
                case Alignment.BelowRight:
                    if (!this.Style.TextAlign.IsExpression)
                    {
                        this.Style.TextAlign = TextAlignments.Right;
                    }
                    if (!this.Style.VerticalAlign.IsExpression)
                    {
                        this.Style.VerticalAlign = VerticalAlignments.Bottom;
                    }
                    break;
                case Alignment.BelowJustify:
                    if (!this.Style.TextAlign.IsExpression)
                    {
                        this.Style.TextAlign = TextAlignments.General;
                    }
                    if (!this.Style.VerticalAlign.IsExpression)
                    {
                        this.Style.VerticalAlign = VerticalAlignments.Bottom;
                    }
                    break;
                default:
                    break;
            }        
        }

        /// <summary>
        /// This takes its alignment from generator.LabelAlignment(), not from TextAlignment(). Unmatched values fall back to
        /// Center and Bottom, and the strings reuse the alignment names from the method above.
        /// </summary>
        private void ApplyCodeAlignmentToCustomProperties()
        {
            string str = "Center";
            string str2 = "Bottom";

            switch (generator.LabelAlignment())
            {
                case Alignment.AboveCenter:
                    str = "Center";
                    str2 = "Top";
                    break;

                case Alignment.AboveLeft:
                    str = "Left";
                    str2 = "Top";
                    break;

                case Alignment.AboveRight:
                    str = "Right";
                    str2 = "Top";
                    break;

                case Alignment.AboveJustify:
                    str = "General";
                    str2 = "Top";
                    break;

                case Alignment.BelowCenter:
                    str = "Center";
                    str2 = "Bottom";
                    break;

                case Alignment.BelowLeft:
                    str = "Left";
                    str2 = "Bottom";
                    break;

                case Alignment.BelowRight:
                    str = "Right";
                    str2 = "Bottom";
                    break;

                case Alignment.BelowJustify:
                    str = "General";
                    str2 = "Bottom";
                    break;

                default:
                    break;
            }
            // A missing key is added with the computed value. An existing key is overwritten only
            // when its current string is not an expression, so expression-driven alignment
            // survives. CodeVerticalAlign is handled before CodeAlign.
            if (this.CustomProperties.ContainsKey("CodeVerticalAlign"))
            {
                if (!ReportExpression.IsExpressionString(this.CustomProperties["CodeVerticalAlign"]))
                {
                    this.CustomProperties["CodeVerticalAlign"] = str2;
                }
            }
            else
            {
                this.CustomProperties.Add("CodeVerticalAlign", str2);
            }
            if (this.CustomProperties.ContainsKey("CodeAlign"))
            {
                if (!ReportExpression.IsExpressionString(this.CustomProperties["CodeAlign"]))
                {
                    this.CustomProperties["CodeAlign"] = str;
                }
            }
            else
            {
                this.CustomProperties.Add("CodeAlign", str);
            }
        }
        #endregion
    }
}
