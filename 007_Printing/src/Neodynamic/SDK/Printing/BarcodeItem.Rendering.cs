/*
 * Produces a barcode item's printable output and rescales its measurements. RenderBitmap and
 * DrawTo both hand the item to BarcodeItemRenderer.Render: a null canvas asks for a standalone
 * bitmap, and a real canvas has the barcode drawn onto it. For an auto-sized item, RenderBitmap
 * first refreshes the contentWidth and contentHeight fields before rendering. ConvertToUnit
 * restates every length-valued property in another unit at the item's Dpi.
 */
using System;
using System.Text;
using SkiaSharp;

namespace Neodynamic.SDK.Printing
{
    public partial class BarcodeItem : Item
    {
        /// <summary>
        /// Returns null for a hidden item. Otherwise it renders to a new bitmap, so the caller owns
        /// the result. Any failure, including the one raised here for a missing bitmap, is rethrown
        /// with a localized prefix in front of the original message.
        /// </summary>
        internal override SKBitmap RenderBitmap()
        {
            Tuple<double, double> autoSize;

            if(!Visible) return null;

            try
            {
                //if AutoSize, get the AutoSize
                if (Sizing == BarcodeSizing.AutoSize)
                {
                    // Measures the natural size at 96 DPI and stores it in the shared content
                    // fields. Only the AutoSize mode overwrites them; other sizing modes keep
                    // whatever values they already hold.
                    autoSize = GetAutoSize(96, false);
                    contentWidth = autoSize.Item1;
                    contentHeight = autoSize.Item2;

                    //add the borders if any to the barcode Width and Height
                    if (BorderThickness.Bottom > 0) contentHeight += BorderThickness.Bottom;
                    // Only positive border sides grow the measured size. For example, a measured
                    // size of 200 x 80 with every border at 2 becomes 204 x 84.
                    if (BorderThickness.Top > 0) contentHeight += BorderThickness.Top;
                    if (BorderThickness.Left > 0) contentWidth += BorderThickness.Left;
                    if (BorderThickness.Right > 0) contentWidth += BorderThickness.Right;
                }


                // Passing a null canvas makes the renderer produce a bitmap instead of drawing
                // onto an existing surface.
                var bitmap = BarcodeItemRenderer.Render(this, null);
                
                // A null bitmap means nothing could be rendered, and the item's settings decide
                // between hiding it and failing.
                if (bitmap == null)
                {
                    //return null or explode at the caller
                    if (HideIfEmpty && string.IsNullOrEmpty(BarcodeItemRenderer.LastErrorMessage) || ErrorBehavior == BarcodeErrorBehavior.Hide)
                    {
                        // Because && binds tighter than ||, this branch is taken in two cases. The
                        // first is HideIfEmpty set with no error message recorded. The second is
                        // ErrorBehavior set to Hide, whatever the message is.
                        return null;
                    }
                    else throw new Exception(BarcodeItemRenderer.LastErrorMessage);
                }

                return bitmap;
            }
            catch(Exception ex)
            {
                // The exception thrown just above is also caught here, so the renderer's error
                // text ends up after the localized prefix.
                throw new Exception(ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1460783410)) + ex.Message);
            }
        }

        /// <summary>
        /// Draws straight onto the supplied canvas. A null canvas or a hidden item returns without
        /// drawing, and any null result from Render is ignored.
        /// </summary>
        internal override void DrawTo(SKCanvas canvas)
        {
            if (canvas == null || !Visible) return;

            BarcodeItemRenderer.Render(this, canvas);
        }


        internal bool IsSymbologySupported()
        {
            // The result is exactly BarcodeBuilder.IsTwoDimensional for the current
            // barcodeSymbology field.
            return BarcodeBuilder.IsTwoDimensional(barcodeSymbology);
        }

        /// <summary>
        /// Compares the enum name of Symbology against two prefixes loaded from resource strings. A
        /// match on either prefix returns true.
        /// </summary>
        internal bool IsPostalSymbology() => Symbology.ToString().StartsWith(ResourceStrings2.GetString(1460783372)) || Symbology.ToString().StartsWith(ResourceStrings2.GetString(1460783378));

        /// <summary>
        /// Each length is converted from the current UnitType to the target unit through Dpi, then
        /// rounded. numOfFractionalDigits is passed to every rounding call unchanged, including its
        /// default of -1.
        /// </summary>
        public override void ConvertToUnit(UnitType unit, int numOfFractionalDigits = -1)
        {
            // Position and size are converted first, but no property here reads another, so the
            // order of these assignments does not change the results.
            X = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, X, unit, Dpi), numOfFractionalDigits);
            Y = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, Y, unit, Dpi), numOfFractionalDigits);
            Width = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, Width, unit, Dpi), numOfFractionalDigits);
            Height = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, Height, unit, Dpi), numOfFractionalDigits);
            AztecCodeModuleSize = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, AztecCodeModuleSize, unit, Dpi), numOfFractionalDigits);
            // FrameThickness is read field by field and rebuilt as a new value in the order Left,
            // Top, Right, Bottom. The same pattern is used for BorderThickness and QuietZone.
            BarcodePadding = new FrameThickness(MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, BarcodePadding.Left, unit, Dpi), numOfFractionalDigits), MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, BarcodePadding.Top, unit, Dpi), numOfFractionalDigits), MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, BarcodePadding.Right, unit, Dpi), numOfFractionalDigits), MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, BarcodePadding.Bottom, unit, Dpi), numOfFractionalDigits));
            BarWidth = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, BarWidth, unit, Dpi), numOfFractionalDigits);
            BarWidthAdjustment = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, BarWidthAdjustment, unit, Dpi), numOfFractionalDigits);
            BarHeight = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, BarHeight, unit, Dpi), numOfFractionalDigits);
            BearerBarThickness = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, BearerBarThickness, unit, Dpi), numOfFractionalDigits);
            BorderThickness = new FrameThickness(MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, BorderThickness.Left, unit, Dpi), numOfFractionalDigits), MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, BorderThickness.Top, unit, Dpi), numOfFractionalDigits), MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, BorderThickness.Right, unit, Dpi), numOfFractionalDigits), MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, BorderThickness.Bottom, unit, Dpi), numOfFractionalDigits));
            // The corner radius is rebuilt clockwise from the top-left corner: TopLeft, TopRight,
            // BottomRight, BottomLeft.
            CornerRadius = new RectangleCornerRadius(MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, CornerRadius.TopLeft, unit, Dpi), numOfFractionalDigits), MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, CornerRadius.TopRight, unit, Dpi), numOfFractionalDigits), MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, CornerRadius.BottomRight, unit, Dpi), numOfFractionalDigits), MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, CornerRadius.BottomLeft, unit, Dpi), numOfFractionalDigits));
            DataMatrixModuleSize = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, DataMatrixModuleSize, unit, Dpi), numOfFractionalDigits);
            EanUpcGuardBarHeight = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, EanUpcGuardBarHeight, unit, Dpi), numOfFractionalDigits);
            EanUpcSupplementSeparation = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, EanUpcSupplementSeparation, unit, Dpi), numOfFractionalDigits);
            EanUpcSupplementTopMargin = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, EanUpcSupplementTopMargin, unit, Dpi), numOfFractionalDigits);
            // The per-symbology module, bar and spacing sizes are all converted, whatever the
            // active Symbology is. This keeps every setting consistent if the symbology is changed
            // later.
            PharmacodeBarsSpacing = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, PharmacodeBarsSpacing, unit, Dpi), numOfFractionalDigits);
            PharmacodeThickBarWidth = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, PharmacodeThickBarWidth, unit, Dpi), numOfFractionalDigits);
            PharmacodeThinBarWidth = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, PharmacodeThinBarWidth, unit, Dpi), numOfFractionalDigits);
            PlanetHeightShortBar = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, PlanetHeightShortBar, unit, Dpi), numOfFractionalDigits);
            PlanetHeightTallBar = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, PlanetHeightTallBar, unit, Dpi), numOfFractionalDigits);
            Postal4StateBarsSpacing = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, Postal4StateBarsSpacing, unit, Dpi), numOfFractionalDigits);
            Postal4StateTrackerBarHeight = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, Postal4StateTrackerBarHeight, unit, Dpi), numOfFractionalDigits);
            Postal4StateTrackerBarWidth = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, Postal4StateTrackerBarWidth, unit, Dpi), numOfFractionalDigits);
            PostnetHeightShortBar = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, PostnetHeightShortBar, unit, Dpi), numOfFractionalDigits);
            PostnetHeightTallBar = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, PostnetHeightTallBar, unit, Dpi), numOfFractionalDigits);
            QRCodeModuleSize = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, QRCodeModuleSize, unit, Dpi), numOfFractionalDigits);
            QuietZone = new FrameThickness(MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, QuietZone.Left, unit, Dpi), numOfFractionalDigits), MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, QuietZone.Top, unit, Dpi), numOfFractionalDigits), MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, QuietZone.Right, unit, Dpi), numOfFractionalDigits), MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, QuietZone.Bottom, unit, Dpi), numOfFractionalDigits));
            HanXinCodeModuleSize = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, HanXinCodeModuleSize, unit, Dpi), numOfFractionalDigits);
            DotCodeModuleSize = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, DotCodeModuleSize, unit, Dpi), numOfFractionalDigits);
            Tlc39MicroPdf417BarWidth = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, Tlc39MicroPdf417BarWidth, unit, Dpi), numOfFractionalDigits);
            // Nothing in this method updates UnitType itself, so each line above converts from the
            // unit the item held when the call began.
            Tlc39MicroPdf417RowBarHeight = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, Tlc39MicroPdf417RowBarHeight, unit, Dpi), numOfFractionalDigits);
        }
    }
}
