/*
 * Renders the barcode held in the engine object, either onto a caller's GDI+ Graphics or into an
 * EMF metafile that can be saved to a stream or file. The public DrawOnCanvas overloads fill in
 * default arguments and an optional page scale. Each drawing path first snaps sizes to device
 * pixels if SnapsToDevicePixels is set, then calls ApplyLayout. When the engine's use-data flag is
 * set, ApplyLayout may stretch engine measurements so the symbol fits Width and Height, then
 * rebuilds the symbol and clears the flag. Outer-size and border code fills the background, calls
 * DrawBars and strokes an inset rounded border on top.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.ComponentModel;
namespace Neodynamic.Web.MVC.Barcode
{
	public partial class BarcodeProfessional : IDisposable, ICloneable
	{
		public void DrawOnCanvas(Graphics graphic, PointF pt)
		{
			// Passes SizeF.Empty as the bars-area size, so no explicit bars area is requested.
			this.DrawOnCanvas(graphic, pt, System.Drawing.SizeF.Empty);
		}

		public void DrawOnCanvas(Graphics graphic)
		{
			// PointF.Empty places the barcode at (0,0) in the caller's current page coordinates.
			this.DrawOnCanvas(graphic, PointF.Empty);
		}

		/// <summary>
		/// Draws at an extra page scale without leaving that scale on the caller's Graphics.
		/// </summary>
		public void DrawOnCanvas(Graphics graphic, PointF pt, SizeF barsAreaSize, float scale)
		{
			float originalScale = graphic.PageScale;
			// BeginContainer saves the Graphics state, so the PageScale change below is undone by
			// EndContainer even though the inner draw changes settings itself.
			GraphicsContainer Container = graphic.BeginContainer();
			// Multiplies rather than replaces, so a scale the caller already set is kept; e.g.
			// caller scale 1.5 and scale 2 give 3.
			graphic.PageScale = originalScale * scale;
			// The point is divided by scale because page coordinates are now scaled up; e.g. pt
			// (100,50) with scale 2 becomes (50,25), which lands at the same device position as
			// (100,50) did before scaling.
			this.DrawOnCanvas(graphic, new PointF(pt.X / scale, pt.Y / scale), barsAreaSize);
			// Restores the caller's PageScale and any other state changed inside the container.
			graphic.EndContainer(Container);
		}

		public void DrawOnCanvas(Graphics graphic, PointF pt, float scale)
		{
			// Same as the four-argument overload with no explicit bars-area size.
			this.DrawOnCanvas(graphic, pt, System.Drawing.SizeF.Empty, scale);
		
        }

        /// <summary>
        /// Final drawing step, shared by the background and metafile paths, that lays out the
        /// engine and hands it to the renderer at the given point and size.
        /// </summary>
        private void DrawBars(Graphics graphic, PointF pt, SizeF renderSize) {
            // To render as crispy barcodes on canvas set SnapsToDevicePixels = true
            PointF ptConverted = pt;
            SizeF sizeConverted = renderSize;
            // Snapping is applied here as well as in the callers because this method also receives
            // the point and size they computed.
            if (SnapsToDevicePixels) {
                // Tells the layout which device resolution to use before ApplyLayout runs, so
                // module rounding and layout agree on the same DPI.
                this.SetDeviceDpi(graphic.DpiX);
                // X is rounded with DpiX and Y with DpiY, so anisotropic devices snap each axis to
                // its own pixel grid.
                ptConverted = new PointF((float)UnitHelpers.RoundToModule(ptConverted.X, this.BarcodeUnit, graphic.DpiX), (float)UnitHelpers.RoundToModule(ptConverted.Y, this.BarcodeUnit, graphic.DpiY));
                sizeConverted = new SizeF((float)UnitHelpers.RoundToModule(sizeConverted.Width, this.BarcodeUnit, graphic.DpiX), (float)UnitHelpers.RoundToModule(sizeConverted.Height, this.BarcodeUnit, graphic.DpiY));
            }
            // Usually a cheap call when a caller has already run ApplyLayout: the use-data flag
            // was cleared then, so only the two field copies at its top run again.
            this.ApplyLayout();
            // The engine must be built before this call; the renderer draws what BuildSymbol last
            // produced.
            this._renderer.DrawBarcode(this.engine, graphic, ptConverted, sizeConverted);
        }

		/// <summary>
		/// Prepares the engine before every measure or draw. Layout is only redone while the
		/// engine's use-data flag is set, and the flag is cleared at the end, so repeated draws
		/// reuse the built symbol. In fit-proportional mode it builds a trial symbol at one-pixel
		/// module size, measures it, derives width and height factors from the space left after
		/// margins, padding, border and text, rescales engine sizes by them, and throws
		/// BarcodeException 17000 when the result cannot fit or falls below one pixel.
		/// </summary>
		private void ApplyLayout() {
			// These two field copies run on every call, even when the layout block below is
			// skipped.
			this.engine.licenseKey = _dataPrefix;
			this.engine.licenseUser = _dataSuffix;
			if (this.engine.GetUseDataFlag()) {
				// Magnification is applied before fitting, so the fitting step below starts from
				// magnified values.
				if (this.EanUpcMagnificationFactor > 0f) {
					this.ApplyEanUpcMagnification();
				}
				// Fitting only happens when the barcode is fit-proportional and not auto-sized,
				// because auto-size derives the outer size from the symbol instead.
				if (this._fitProportional && !this._autoSize) {
					// The 1x1 bitmap exists only to obtain a Graphics for measuring caption text;
					// nothing is drawn on it.
					using (Bitmap tmpImage = new Bitmap(1, 1)) {
						using (Graphics g = Graphics.FromImage(tmpImage)) {
							// Inch page units make the text measurements come out in inches; they
							// are converted to the engine unit later.
							g.PageUnit = GraphicsUnit.Inch;
							if (this.engine.GetSymbology() == Symbology.Pdf417
								|| this.engine.GetSymbology() == Symbology.CompactPdf417
								|| this.engine.GetSymbology() == Symbology.MacroPdf417
								|| this.engine.GetSymbology() == Symbology.MicroPdf417) {
								// With neither columns nor rows set, three columns are forced so
								// the trial build has a definite width to measure.
								if (this.engine.GetPdfColumns() == 0 && this.engine.GetPdfRows() == 0) {
									this.engine.SetPdfColumns(3);
								}
							}
							// Seeds the module width with one device pixel, 1/_dpi inch, converted
							// into the engine unit; e.g. _dpi 96 gives 1/96 inch. The trial symbol
							// is built at this baseline and later scaled up by the fit factors.
							this.engine.SetModuleWidth(UnitHelpers.ConvertUnit(BarcodeUnit.Inch, 1.0 / this._dpi, this.engine.GetUnit()));
							double moduleWidth = this.engine.GetModuleWidth();
							// All of these sizes start at the same one-module baseline so they
							// scale consistently with the factors computed after the trial build.
							this.engine.SetPostalFontHeight(moduleWidth);
							this.engine.SetQuietZoneTop(moduleWidth);
							this.engine.SetHanXinMargin(moduleWidth);
							this.engine.SetQuietZoneRight(moduleWidth);
							this.engine.SetQuietZoneLeft(moduleWidth);
							this.engine.SetDotCodeDotSize(moduleWidth);
							this.engine.SetJabBarHeight(moduleWidth);
							this.engine.SetRectMicroQrScale(moduleWidth);
							// Keeps the top-to-bottom proportion while the bottom is reset; e.g.
							// top 3 and bottom 1 give ratio 3, so the new top is three module
							// widths.
							double ratio = this.engine.GetPharmacodeTop() / this.engine.GetPharmacodeBottom();
							this.engine.SetPharmacodeBottom(this.engine.GetModuleWidth());
							this.engine.SetPharmacodeTop(this.engine.GetPharmacodeBottom() * ratio);
							this.engine.BuildSymbol();
							// Trial-build bounds in inches; the fit factors compare the available
							// space with these.
							Point2D notRotated = this.engine.GetRenderContext().GetBounds();
							double factor3 = 0d;
							// Bearer bars are left out of the measured height so that only the
							// scalable part of the symbol is stretched.
							if (this.engine.hasBearerBar) {
								notRotated.SetY(notRotated.GetY() - UnitHelpers.ToInches(this.engine.GetUnit(), this.engine.GetBearerBarWidth() * 2d));
								// A Frame bearer adds bars on the sides too, so its doubled width
								// is also reserved from the horizontal space.
								if (this.BearerBarStyle == BearerBarStyle.Frame) {
									factor3 = this.engine.GetBearerBarWidth() * 2d;
								}
							}
							// Width factor = available width in inches divided by trial symbol
							// width, where the available width is GetRightMargin minus twice the
							// magnification, the frame bearer, the left and right margins and
							// twice the padding; e.g. 2 inches left for a 0.5-inch trial symbol
							// gives 4.
							double widthFactor = UnitHelpers.ToInches(this.engine.GetUnit(), this.engine.GetRightMargin() - this.engine.GetMagnification() * 2d - factor3 - this.engine.GetMargin().Left - this.engine.GetMargin().Right - this.engine.GetPadding() * 2d) / notRotated.GetX();
							// Zero or negative means the margins and padding already use up the
							// whole width.
							if (widthFactor <= 0d) {
								throw new BarcodeException(17000, EmbeddedResourceStrings.GetString(821064357));
							}
							// Horizontal measurements of postal and pharmacode symbols are
							// stretched by the width factor.
							this.engine.SetPostalFontHeight(this.engine.GetPostalFontHeight() * widthFactor);
							this.engine.SetPostalBarHeight(this.engine.GetPostalBarHeight() * widthFactor);
							this.engine.SetPharmacodeMiddle(this.engine.GetPharmacodeMiddle() * widthFactor);
							this.engine.SetPharmacodeBottom(this.engine.GetPharmacodeBottom() * widthFactor);
							this.engine.SetPharmacodeTop(this.engine.GetPharmacodeTop() * widthFactor);

							// Height of the caption measured with TextFont, left at 0 when there
							// is no caption.
							double textSize = 0;
							if (this.engine.GetCaption() != null && this.engine.GetCaption().Length > 0) {
								SizeF tmpTxtSize = this._renderer.MeasureText(this.engine.GetCaption(), g, this.TextFont, SizeF.Empty);
								textSize = tmpTxtSize.Height;
							}
							textSize = UnitHelpers.ConvertUnit(BarcodeUnit.Inch, textSize, this.engine.GetUnit());
							double caption1Size = 0;
							// Height of the human-readable text measured with Font, counted only
							// when ShowText is on.
							if (this.engine.GetShowText()) {
								string caption1;
								// A non-blank tag label is measured in place of the caption.
								if (this.engine.GetTagLabel() != null && this.engine.GetTagLabel().Trim() != string.Empty) {
									caption1 = this.engine.GetTagLabel();
								} else {
									caption1 = this.engine.GetCaption();
								}
								if (caption1 != null && caption1.Length > 0) {
									if (this.engine.GetSymbology() == Symbology.Isbt128 && string.IsNullOrEmpty(this.engine.GetTagLabel())) {
										SizeF tmpCaption1Size = this._renderer.MeasureText(caption1, g, this.Font, SizeF.Empty);
										caption1Size = tmpCaption1Size.Height;
									}
									else {
										SizeF tmpCaption1Size = this._renderer.MeasureText(caption1, g, this.Font, SizeF.Empty);
										caption1Size = tmpCaption1Size.Height;
									}
								}
							}
							caption1Size = UnitHelpers.ConvertUnit(BarcodeUnit.Inch, caption1Size, this.engine.GetUnit());
							// Height factor = available height in inches divided by trial symbol
							// height, after subtracting border, GetLeftMargin, both text heights,
							// top and bottom margins and twice the padding; e.g. 1.5 inches left
							// for a 0.5-inch symbol gives 3.
							double heightFactor = UnitHelpers.ToInches(this.engine.GetUnit(), this.engine.GetTopMargin() - this.engine.GetBorderWidth() - this.engine.GetLeftMargin() - textSize - caption1Size - this.engine.GetMargin().Top - this.engine.GetMargin().Bottom - this.engine.GetPadding() * 2d) / notRotated.GetY();
							// Saved before the height is rescaled, so the gap can later be rebuilt
							// as new height plus this same difference; e.g. gap 0.6 and height 0.5
							// give 0.1, and a new height of 0.8 gives a gap of 0.9.
							double imageAreaX = this.engine.GetTextGap() - this.engine.GetHeight();
							if (heightFactor <= 0d) {
								throw new BarcodeException(17000, EmbeddedResourceStrings.GetString(821064399));
							}
							this.engine.SetBottomMargin(this.engine.GetBottomMargin() * heightFactor);
							this.engine.SetBarSpacing(this.engine.GetBarSpacing() * heightFactor);
							this.engine.SetPostalFontSize(this.engine.GetPostalFontSize() * heightFactor);
							// Quiet zones and the related sizes use the smaller factor, so they
							// never overflow the tighter dimension; e.g. factors 4 and 3 scale by
							// 3.
							double quietZone = this.engine.GetQuietZoneTop() * (widthFactor <= heightFactor ? widthFactor : heightFactor);
							this.engine.SetQuietZoneTop(quietZone);
							this.engine.SetHanXinMargin(quietZone);
							this.engine.SetQuietZoneRight(quietZone);
							this.engine.SetQuietZoneLeft(quietZone);
							this.engine.SetDotCodeDotSize(quietZone);
							this.engine.SetJabBarHeight(quietZone);
							this.engine.SetRectMicroQrScale(quietZone);
							// This symbology lies sideways, so module width takes the height
							// factor and height takes the width factor.
							if (this.engine.GetSymbology() == Symbology.UspsHorizontalBars) {
								this.engine.SetModuleWidth(this.engine.GetModuleWidth() * heightFactor);
								this.engine.SetHeight(this.engine.GetHeight() * widthFactor);
							}
							else {
								// Symbologies are grouped by whether their enum name contains
								// certain resource strings, so each group of related names takes
								// the same branch.
								string compositeType = this.engine.GetSymbology().ToString();
								if (compositeType.IndexOf(EmbeddedResourceStrings.GetString(821064438)) > -1) {
									this.engine.SetModuleWidth(this.engine.GetModuleWidth() * widthFactor);
									if (this.engine.GetCustomProperties()[EmbeddedResourceStrings.GetString(821044420)] != null) {
										// Stacked rows plus a three-module gap between each pair
										// of rows must fit in the available height; e.g. 3 rows of
										// height h need 3h + 6 modules.
										double composite2DRows = (int)this.engine.GetCustomProperties()[EmbeddedResourceStrings.GetString(821044420)];
										if (this.engine.GetHeight() * composite2DRows + this.engine.GetModuleWidth() * 3d * (composite2DRows - 1d) > this.engine.GetTopMargin() - this.engine.GetBorderWidth() - this.engine.GetLeftMargin() - textSize - caption1Size - this.engine.GetMargin().Top - this.engine.GetMargin().Bottom - this.engine.GetPadding() * 2d) {
											throw new BarcodeException(17000, EmbeddedResourceStrings.GetString(821064399));
										}
									}
									else {
										compositeType = this.engine.GetSymbology().ToString();
										if (compositeType.IndexOf(EmbeddedResourceStrings.GetString(821064440)) > -1) {
											// Height is whatever remains after a three-module
											// separator, split evenly between two parts; e.g. 1.0
											// left minus 0.03 gives 0.485 each.
											this.engine.SetHeight((this.engine.GetTopMargin() - this.engine.GetBorderWidth() - this.engine.GetLeftMargin() - this.engine.GetModuleWidth() * 3d - textSize - caption1Size - this.engine.GetMargin().Top - this.engine.GetMargin().Bottom - this.engine.GetPadding() * 2d) / 2d);
											// A height below one module is rejected.
											if (this.engine.GetHeight() < this.engine.GetModuleWidth()) {
												throw new BarcodeException(17000, EmbeddedResourceStrings.GetString(821064399));
											}
											compositeType = this.engine.GetSymbology().ToString();
											if (compositeType.IndexOf(EmbeddedResourceStrings.GetString(821064210)) > -1 && this.engine.GetCustomProperties()[EmbeddedResourceStrings.GetString(821039603)] != null) {
												double dotWidth = (int)this.engine.GetCustomProperties()[EmbeddedResourceStrings.GetString(821039603)];
												double separatorBarWidth = this.engine.GetModuleWidth();
												// When the row custom property exists, space for a
												// separator bar and for the rows (module width ×
												// GetDpi × property value) is also reserved before
												// halving.
												this.engine.SetHeight((this.engine.GetTopMargin() - this.engine.GetBorderWidth() - this.engine.GetLeftMargin() - this.engine.GetModuleWidth() * 3d - separatorBarWidth - this.engine.GetModuleWidth() * this.engine.GetDpi() * dotWidth - textSize - caption1Size - this.engine.GetMargin().Top - this.engine.GetMargin().Bottom - this.engine.GetPadding() * 2d) / 2d);
											}
											if (this.engine.GetHeight() <= 0d)
												throw new BarcodeException(17000, EmbeddedResourceStrings.GetString(821064399));
										}
										else {
											compositeType = this.engine.GetSymbology().ToString();
											if (compositeType.IndexOf(EmbeddedResourceStrings.GetString(821064210)) > -1 && this.engine.GetCustomProperties()[EmbeddedResourceStrings.GetString(821039603)] != null) {
												double editableWitdh = (int)this.engine.GetCustomProperties()[EmbeddedResourceStrings.GetString(821039603)];
												double composite2DHeight = this.engine.GetModuleWidth();
												// Scaled by the height factor, then checked that at
												// least fourteen modules still fit in what remains
												// after the reserved parts.
												this.engine.SetHeight(this.engine.GetHeight() * heightFactor);
												if (this.engine.GetModuleWidth() * 14d > this.engine.GetTopMargin() - this.engine.GetBorderWidth() - this.engine.GetLeftMargin() - this.engine.GetModuleWidth() - composite2DHeight - this.engine.GetModuleWidth() * this.engine.GetDpi() * editableWitdh - textSize - caption1Size - this.engine.GetMargin().Top - this.engine.GetMargin().Bottom - this.engine.GetPadding() * 2d) {
													throw new BarcodeException(17000, EmbeddedResourceStrings.GetString(821064399));
												}
											}
											else {
												this.engine.SetHeight(this.engine.GetHeight() * heightFactor);
												if (this.engine.GetModuleWidth() * 14d > this.engine.GetTopMargin() - this.engine.GetBorderWidth() - this.engine.GetLeftMargin() - textSize - caption1Size - this.engine.GetMargin().Top - this.engine.GetMargin().Bottom - this.engine.GetPadding() * 2d) {
													throw new BarcodeException(17000, EmbeddedResourceStrings.GetString(821064399));
												}
											}
											if (this.engine.GetHeight() <= 0d)
												throw new BarcodeException(17000, EmbeddedResourceStrings.GetString(821064399));
										}
									}
								}
								else {
									// Default path: bars scale by width, bar height by height.
									this.engine.SetModuleWidth(this.engine.GetModuleWidth() * widthFactor);
									this.engine.SetHeight(this.engine.GetHeight() * heightFactor);
									if (this.engine.hasBearerBar) {
										// Bearer bars take two bearer widths out of the bar height
										// so the total still fits.
										this.engine.SetHeight(this.engine.GetHeight() - this.engine.GetBearerBarWidth() * 2d);
									}
									// Keeps the text gap the same distance above the new bar
									// height as before scaling.
									this.engine.SetTextGap(this.engine.GetHeight() + imageAreaX);
									compositeType = this.engine.GetSymbology().ToString();
									if (compositeType.IndexOf(EmbeddedResourceStrings.GetString(821064210)) > -1 && this.engine.GetCustomProperties()[EmbeddedResourceStrings.GetString(821039603)] != null) {
										double compositeRows = (int)this.engine.GetCustomProperties()[EmbeddedResourceStrings.GetString(821039603)];
										double heightRealos = 0;
										compositeType = this.engine.GetSymbology().ToString();
										if (compositeType.IndexOf(EmbeddedResourceStrings.GetString(821064219)) > -1 || compositeType.IndexOf(EmbeddedResourceStrings.GetString(821064225)) > -1) {
											heightRealos = this.engine.GetModuleWidth() * 6d;
										}
										else {
											compositeType = this.engine.GetSymbology().ToString();
											if (compositeType.IndexOf(EmbeddedResourceStrings.GetString(821064247)) > -1) {
												heightRealos = this.engine.GetModuleWidth();
											}
										}
										// For this group the bar height is set directly from the
										// space left after the extra part (module width × GetDpi ×
										// row property), not from the height factor.
										this.engine.SetHeight(this.engine.GetTopMargin() - this.engine.GetBorderWidth() - this.engine.GetLeftMargin() - heightRealos - this.engine.GetModuleWidth() * this.engine.GetDpi() * compositeRows - textSize - caption1Size - this.engine.GetMargin().Top - this.engine.GetMargin().Bottom - this.engine.GetPadding() * 2d);
										this.engine.SetTextGap(this.engine.GetHeight() + imageAreaX);
										// The bar height must be at least one device pixel, 1/_dpi
										// inch.
										if (UnitHelpers.ToInches(this.engine.GetUnit(), this.engine.GetHeight()) < (1.0 / this._dpi)) {
											throw new BarcodeException(17000, EmbeddedResourceStrings.GetString(821064399));
										}
										if (this.engine.GetHeight() <= 0d) {
											throw new BarcodeException(17000, EmbeddedResourceStrings.GetString(821064399));
										}
									}
									else if (this.engine.GetSymbology() == Symbology.Code16k || this.engine.GetSymbology() == Symbology.Code49 || this.engine.GetSymbology() == Symbology.CodablockF || this.engine.GetSymbology() == Symbology.HibcLicCodablockF || this.engine.GetSymbology() == Symbology.HibcPasCodablockF) {
										// Stacked symbologies: the available height, minus one
										// separator per layer plus one, is divided by the layer
										// count; e.g. Code49 with 1.0 left, module 0.01 and 4
										// layers gives (1.0 − 0.05) / 4 = 0.2375.
										double maxLayers = 1;
										if (this.engine.GetSymbology() == Symbology.Code16k) {
											maxLayers = (int)this.engine.GetCustomProperties()[EmbeddedResourceStrings.GetString(821041167)];
											// Code16k sizes its separators by bearer-bar width
											// rather than module width.
											this.engine.SetHeight((this.engine.GetTopMargin() - this.engine.GetBorderWidth() - this.engine.GetLeftMargin() - this.engine.GetBearerBarWidth() * (maxLayers + 1d) - textSize - caption1Size - this.engine.GetMargin().Top - this.engine.GetMargin().Bottom - this.engine.GetPadding() * 2d) / maxLayers);
										}
										else if (this.engine.GetSymbology() == Symbology.Code49) {
											maxLayers = (int)this.engine.GetCustomProperties()[EmbeddedResourceStrings.GetString(821038277)];
											this.engine.SetHeight((this.engine.GetTopMargin() - this.engine.GetBorderWidth() - this.engine.GetLeftMargin() - this.engine.GetModuleWidth() * (maxLayers + 1d) - textSize - caption1Size - this.engine.GetMargin().Top - this.engine.GetMargin().Bottom - this.engine.GetPadding() * 2d) / maxLayers);
										}
										else if (this.engine.GetSymbology() == Symbology.CodablockF || this.engine.GetSymbology() == Symbology.HibcLicCodablockF || this.engine.GetSymbology() == Symbology.HibcPasCodablockF) {
											maxLayers = (int)this.engine.GetCustomProperties()[EmbeddedResourceStrings.GetString(821042749)];
											this.engine.SetHeight((this.engine.GetTopMargin() - this.engine.GetBorderWidth() - this.engine.GetLeftMargin() - this.engine.GetModuleWidth() * (maxLayers + 1d) - textSize - caption1Size - this.engine.GetMargin().Top - this.engine.GetMargin().Bottom - this.engine.GetPadding() * 2d) / maxLayers);
										}
										if (UnitHelpers.ToInches(this.engine.GetUnit(), this.engine.GetHeight()) < (1.0 / this._dpi)) {
											throw new BarcodeException(17000, EmbeddedResourceStrings.GetString(821064399));
										}
										if (this.engine.GetHeight() <= 0d) {
											throw new BarcodeException(17000, EmbeddedResourceStrings.GetString(821064399));
										}
									}
									else if (this.engine.GetSymbology() == Symbology.Tlc39 && this.engine.GetCustomProperties()[EmbeddedResourceStrings.GetString(821039603)] != null) {
										double dotWidth = (int)this.engine.GetCustomProperties()[EmbeddedResourceStrings.GetString(821039603)];
										double separatorBarWidth = this.engine.GetModuleWidth();
										// TLC39 reserves a separator bar and its extra row area,
										// then gives the linear part the rest of the height.
										this.engine.SetHeight(this.engine.GetTopMargin() - this.engine.GetBorderWidth() - this.engine.GetLeftMargin() - separatorBarWidth - this.engine.GetModuleWidth() * this.engine.GetDpi() * dotWidth - textSize - caption1Size - this.engine.GetMargin().Top - this.engine.GetMargin().Bottom - this.engine.GetPadding() * 2d);
										this.engine.SetTextGap(this.engine.GetHeight() + imageAreaX);
										if (UnitHelpers.ToInches(this.engine.GetUnit(), this.engine.GetHeight()) < (1.0 / this._dpi)) {
											throw new BarcodeException(17000, EmbeddedResourceStrings.GetString(821064399));
										}
										if (this.engine.GetHeight() <= 0d) {
											throw new BarcodeException(17000, EmbeddedResourceStrings.GetString(821064399));
										}
									}
								}
							}
							if (this.engine.GetSymbology() == Symbology.Pdf417 || this.engine.GetSymbology() == Symbology.CompactPdf417 || this.engine.GetSymbology() == Symbology.MacroPdf417 || this.engine.GetSymbology() == Symbology.MicroPdf417) {
								double maxRowCount = (int)this.engine.GetCustomProperties()[EmbeddedResourceStrings.GetString(821039603)];
								// Row height in modules = available height / row count / module
								// width; e.g. 1.0 / 10 / 0.01 gives 10. This value is stored
								// through SetDpi.
								this.engine.SetDpi((this.engine.GetTopMargin() - this.engine.GetBorderWidth() - this.engine.GetLeftMargin() - textSize - caption1Size - this.engine.GetMargin().Top - this.engine.GetMargin().Bottom - this.engine.GetPadding() * 2d) / maxRowCount / this.engine.GetModuleWidth());
								// Rows under two modules tall are rejected.
								if (this.engine.GetDpi() < 2d) {
									throw new BarcodeException(17000, EmbeddedResourceStrings.GetString(821064253));
								}
							}
							else if (this.engine.GetSymbology() == Symbology.MaxiCode) {
								// This symbology is not stretched, so the available area must hold
								// the trial-build bounds as they are.
								if (UnitHelpers.ToInches(this.engine.GetUnit(), this.engine.GetRightMargin()) < notRotated.GetX() || UnitHelpers.ToInches(this.engine.GetUnit(), this.engine.GetTopMargin()) < notRotated.GetY()) {
									throw new BarcodeException(17000, EmbeddedResourceStrings.GetString(821064294));
								}
							}
							else if (this.engine.GetSymbology() == Symbology.Postnet || this.engine.GetSymbology() == Symbology.Planet) {
								// Bar spacing must stay at least one device pixel.
								if (UnitHelpers.ToInches(this.engine.GetUnit(), this.engine.GetBarSpacing()) < (1.0 / this._dpi)) {
									throw new BarcodeException(17000, EmbeddedResourceStrings.GetString(821064294));
								}
							}
							else if (this.engine.GetSymbology() == Symbology.AustraliaPost || this.engine.GetSymbology() == Symbology.JapanPost || this.engine.GetSymbology() == Symbology.RoyalMail || this.engine.GetSymbology() == Symbology.RoyalTpgPostKix || this.engine.GetSymbology() == Symbology.SingaporePost || this.engine.GetSymbology() == Symbology.UspsIntelligentMail || this.engine.GetSymbology() == Symbology.UspsOneCode4CB) {
								// The scaled postal size must stay at least one device pixel.
								if (UnitHelpers.ToInches(this.engine.GetUnit(), this.engine.GetPostalFontSize()) < (1.0 / this._dpi)) {
									throw new BarcodeException(17000, EmbeddedResourceStrings.GetString(821064294));
								}
							}
							// Applies to every fitted symbology: a module narrower than one device
							// pixel cannot be drawn.
							if (UnitHelpers.ToInches(this.engine.GetUnit(), this.engine.GetModuleWidth()) < (1.0 / this._dpi)) {
								throw new BarcodeException(17000, EmbeddedResourceStrings.GetString(821064294));
							}
						}
					}
				}
				// Rebuilds with the final values; this also runs when fitting was skipped, so any
				// change behind the use-data flag is applied.
				this.engine.BuildSymbol();
				// Clearing the flag makes later ApplyLayout calls skip the rebuild until the flag
				// is set again.
				this.engine.SetUseDataFlag(false);
			}
		}



		/// <summary>
		/// Draws background, barcode and border on a caller Graphics at pt, working in inches
		/// inside a saved container. The outer rectangle is the measured symbol plus border when
		/// auto-sized, otherwise Width and Height (plus border unless fit-proportional). Width and
		/// height are swapped for 90 and 270 degree rotation, and a non-auto-sized barcode is
		/// centred in it.
		/// </summary>
		private void DrawBarcodeWithBackground(Graphics graphic, PointF pt, SizeF barsAreaSize) {
			// Border width in inches, used both for the outer size and as the pen width.
			float borderWidth = (float)UnitHelpers.ToInches(this.BarcodeUnit, this.BorderWidth);

			// tmp, this is the mininum width/height to draw a barcode that is not autosized nor fit-proportional
			float _tmpFullWidth = (float)UnitHelpers.ToInches(this.engine.GetUnit(), this.engine.GetMagnification()) * 2;

			SizeF barsAreaSizeFixed = SizeF.Empty;
			// The requested area is converted to inches and narrowed by the doubled magnification;
			// height is not reduced.
			if (barsAreaSize != SizeF.Empty) {
				barsAreaSizeFixed = new SizeF((float)UnitHelpers.ToInches(this.engine.GetUnit(), barsAreaSize.Width) - _tmpFullWidth, (float)UnitHelpers.ToInches(this.engine.GetUnit(), barsAreaSize.Height));
			}

			
			if (this.SnapsToDevicePixels) {
				_tmpFullWidth = (float)UnitHelpers.RoundToModule(_tmpFullWidth, this.BarcodeUnit, graphic.DpiX);
				barsAreaSizeFixed = new SizeF((float)UnitHelpers.RoundToModule(barsAreaSizeFixed.Width, this.BarcodeUnit, graphic.DpiX), (float)UnitHelpers.RoundToModule(barsAreaSizeFixed.Height, this.BarcodeUnit, graphic.DpiX));
				borderWidth = (float)UnitHelpers.RoundToModule(borderWidth, this.BarcodeUnit, graphic.DpiX);
				// Device DPI is set before ApplyLayout so the layout is computed for the snapped
				// resolution.
				this.SetDeviceDpi(graphic.DpiX);
			}


			this.ApplyLayout();
			// Measured at scale 1 in inches; every size below is derived from this measurement.
			this._barcodeFullSize = this._renderer.MeasureBarcode(this.engine, 1f, barsAreaSizeFixed);


			float refactoredWidth = 0;
			float refactoredHeight = 0;

			// Auto-size: outer box = measured symbol plus a border on each side; e.g. 2 × 1 inches
			// with 0.05 border gives 2.1 × 1.1, swapped to 1.1 × 2.1 at 90 or 270 degrees.
			if (this._autoSize) {
				if (this.engine.GetRotation() == Rotate.None || this.engine.GetRotation() == Rotate.Degree180)
				{
					refactoredWidth = (float)_barcodeFullSize.GetX() + borderWidth * 2;
					refactoredHeight = (float)_barcodeFullSize.GetY() + borderWidth * 2;
				}
				else
				{
					refactoredHeight = (float)_barcodeFullSize.GetX() + borderWidth * 2;
					refactoredWidth = (float)_barcodeFullSize.GetY() + borderWidth * 2;
				}
			} else {
				// Fit-proportional: the border lies inside Width and Height, because ApplyLayout
				// already subtracted it when fitting.
				if (this._fitProportional) {
					if (this.engine.GetRotation() == Rotate.None || this.engine.GetRotation() == Rotate.Degree180)
                    {
						refactoredWidth = (float)UnitHelpers.ToInches(this.BarcodeUnit, this.Width);
						refactoredHeight = (float)UnitHelpers.ToInches(this.BarcodeUnit, this.Height);
				} else {
						refactoredHeight = (float)UnitHelpers.ToInches(this.BarcodeUnit, this.Width);
						refactoredWidth = (float)UnitHelpers.ToInches(this.BarcodeUnit, this.Height);
					}
				}
				else
				{	// no AutoSize No FitProportional
					// Fixed size without fitting: the border is added outside Width and Height.
					if (this.engine.GetRotation() == Rotate.None || this.engine.GetRotation() == Rotate.Degree180)
					{
						refactoredWidth = (float)UnitHelpers.ToInches(this.BarcodeUnit, this.Width) + borderWidth * 2;
						refactoredHeight = (float)UnitHelpers.ToInches(this.BarcodeUnit, this.Height) + borderWidth * 2;
					}
					else
					{
						refactoredHeight = (float)UnitHelpers.ToInches(this.BarcodeUnit, this.Width) + borderWidth * 2;
						refactoredWidth = (float)UnitHelpers.ToInches(this.BarcodeUnit, this.Height) + borderWidth * 2;
					}
				}

			}

			// clear bg
			float oldPageScale = graphic.PageScale;
			// The container keeps the unit change from leaking to the caller; PageScale is
			// reassigned so the caller's scale still applies on top of inch units.
			GraphicsContainer oldContainer = graphic.BeginContainer();
			graphic.PageUnit = GraphicsUnit.Inch;
			graphic.PageScale = oldPageScale;

			// pt is taken in the barcode unit and converted to inches to match the page unit.
			PointF ptConverted = new PointF((float)UnitHelpers.ToInches(this.BarcodeUnit, pt.X), (float)UnitHelpers.ToInches(this.BarcodeUnit, pt.Y));

			using (var sb = new SolidBrush(this.BackColor)) {
				// The background fills the whole outer box, border area included.
				graphic.FillRectangle(sb, new RectangleF(ptConverted.X, ptConverted.Y, refactoredWidth, refactoredHeight));
			}
			// Auto-size default: the symbol starts just inside the border.
			PointF barcodePt = new PointF(ptConverted.X + borderWidth, ptConverted.Y + borderWidth);

			if (!this._autoSize) {
				if (this._fitProportional) {
					if (this.engine.GetRotation() == Rotate.None || this.engine.GetRotation() == Rotate.Degree180)
					{
						// Centres the measured symbol in the box; e.g. Width 2 inches and a
						// 1.5-inch symbol give an offset of 0.25.
						barcodePt.X = ptConverted.X + ((float)UnitHelpers.ToInches(this.BarcodeUnit, this.Width) - (float)_barcodeFullSize.GetX()) / 2;
						barcodePt.Y = ptConverted.Y + ((float)UnitHelpers.ToInches(this.BarcodeUnit, this.Height) - (float)_barcodeFullSize.GetY()) / 2;
                    } else {
						barcodePt.Y = ptConverted.Y + ((float)UnitHelpers.ToInches(this.BarcodeUnit, this.Width) - (float)_barcodeFullSize.GetX()) / 2;
						barcodePt.X = ptConverted.X + ((float)UnitHelpers.ToInches(this.BarcodeUnit, this.Height) - (float)_barcodeFullSize.GetY()) / 2;
					}
				}
                else if (this.engine.GetRotation() == Rotate.None || this.engine.GetRotation() == Rotate.Degree180)
                {
					// The border is added to the box size before centring, because the box
					// includes it in this mode.
					barcodePt.X = ptConverted.X + ((float)UnitHelpers.ToInches(this.BarcodeUnit, this.Width) + borderWidth * 2 - (float)_barcodeFullSize.GetX()) / 2;
					barcodePt.Y = ptConverted.Y + ((float)UnitHelpers.ToInches(this.BarcodeUnit, this.Height) + borderWidth * 2 - (float)_barcodeFullSize.GetY()) / 2;
                } else {
					barcodePt.Y = ptConverted.Y + ((float)UnitHelpers.ToInches(this.BarcodeUnit, this.Width) + borderWidth * 2 - (float)_barcodeFullSize.GetX()) / 2;
					barcodePt.X = ptConverted.X + ((float)UnitHelpers.ToInches(this.BarcodeUnit, this.Height) + borderWidth * 2 - (float)_barcodeFullSize.GetY()) / 2;
				}
			}
	
			// Bars are drawn after the background so they appear on top of it.
			this.DrawBars(graphic, barcodePt, barsAreaSizeFixed);

			// A zero width or transparent border color skips the stroke.
			if (this.BorderWidth > 0 && this.BorderColor != Color.Transparent) {
				using (var pen = new Pen(this.BorderColor, borderWidth)) {
					// Inset keeps the stroke inside the rectangle, so the border does not grow the
					// outer size.
					pen.Alignment = PenAlignment.Inset;
					graphic.DrawPath(pen, BarcodeRenderer.CreateRoundedRectPath(new RectangleF(ptConverted.X, ptConverted.Y, refactoredWidth, refactoredHeight), (float)this.BorderRadius));
				}
			}

			// EndContainer also undoes the unit and scale changes made inside the container.
			graphic.EndContainer(oldContainer); ///restore  PageUnit and PageScale

		}

		/// <summary>
		/// Writes the barcode as an EMF-only metafile into mfStream, using a screen device context
		/// as reference. The canvas is always the measured symbol plus border, swapped for 90 and
		/// 270 degree rotation, with background, bars at the border offset and an inset border.
		/// </summary>
		private void RenderToStream(Stream mfStream, float dpi, SizeF pixW2BarcodeW)
		{
			//create the new metafile linked to the graphic context hdc
			//and to the original memory stream
			using (Graphics tmpG = Graphics.FromHwndInternal(IntPtr.Zero))
			{
				IntPtr hdc;
				// The metafile constructor needs a reference HDC; it is released after drawing
				// ends.
				hdc = tmpG.GetHdc();     //get the graphic context Hdc

				using (Metafile mf = new Metafile(mfStream, hdc, EmfType.EmfOnly))
				{


					// Twice the magnification in inches, taken off the width of any requested
					// area.
					float _tmpFullWidth = (float) UnitHelpers.ToInches(this.engine.GetUnit(), this.engine.GetMagnification()) * 2;

					SizeF tmpbarsAreaSize = SizeF.Empty;

					// An empty pixW2BarcodeW leaves the bars area empty.
					if (pixW2BarcodeW != SizeF.Empty)
						tmpbarsAreaSize = new SizeF(pixW2BarcodeW.Width - _tmpFullWidth, pixW2BarcodeW.Height);


					float borderWidth = (float)UnitHelpers.ToInches(this.BarcodeUnit, this.BorderWidth);

					if (this.SnapsToDevicePixels)
					{
						_tmpFullWidth = (float)UnitHelpers.RoundToModule(_tmpFullWidth, this.BarcodeUnit, dpi);
						tmpbarsAreaSize = new SizeF((float)UnitHelpers.RoundToModule(tmpbarsAreaSize.Width, this.BarcodeUnit, dpi), (float)UnitHelpers.RoundToModule(tmpbarsAreaSize.Height, this.BarcodeUnit, dpi));
						borderWidth = (float)UnitHelpers.RoundToModule(borderWidth, this.BarcodeUnit, dpi);
						// Device DPI is set to the target dpi before layout so snapping and layout
						// agree.
						this.SetDeviceDpi(dpi);
					}

					this.ApplyLayout();
					// Canvas size comes from this measurement, so metafile output is always sized
					// to its content.
					this._barcodeFullSize = this._renderer.MeasureBarcode(this.engine, 1f, tmpbarsAreaSize);


					float refactoredWidth = 0;
					float refactoredHeight = 0;

					if (this.Rotate == Rotate.Degree90 || this.Rotate == Rotate.Degree270)
					{
						refactoredWidth = (float)_barcodeFullSize.GetY() + borderWidth * 2;
						refactoredHeight = (float)_barcodeFullSize.GetX() + borderWidth * 2;
					}
					else
					{
						refactoredWidth = (float)_barcodeFullSize.GetX() + borderWidth * 2;
						refactoredHeight = (float)_barcodeFullSize.GetY() + borderWidth * 2;
					}

					//draw on metafile
					using (Graphics metaFileGraphics = Graphics.FromImage(mf))
					{
						metaFileGraphics.PageUnit = GraphicsUnit.Inch;
						// Page scale is dpi/96, so drawing is scaled relative to 96 DPI; e.g. dpi
						// 300 gives 3.125.
						metaFileGraphics.PageScale = dpi / 96.0F;

						//bg color if any
						using (var sb = new SolidBrush(this.BackColor))
						{
							// Background covers the whole canvas from the origin.
							metaFileGraphics.FillRectangle(sb, 0F, 0F, refactoredWidth, refactoredHeight);
						}

						//draw barcode
						this.DrawBars(metaFileGraphics, new PointF(borderWidth, borderWidth), tmpbarsAreaSize);


						//draw border on image
						if (this.BorderWidth > 0  && this.BorderColor != Color.Transparent)
						{
							using (var pen = new Pen(this.BorderColor, borderWidth))
							{
								pen.Alignment = PenAlignment.Inset;
								// Inset border stays inside the canvas, matching the on-screen
								// path.
								metaFileGraphics.DrawPath(pen, BarcodeRenderer.CreateRoundedRectPath(new RectangleF(0F, 0F, refactoredWidth, refactoredHeight), (float) this.BorderRadius));
							}
						}


					}

					//release hdc
					tmpG.ReleaseHdc(hdc);

				}
			}
		}

		/// <summary>
		/// Buffers the metafile in memory and copies it to fileName; FileMode.Create overwrites an
		/// existing file. RenderToStream has returned before the copy, so its metafile and graphics
		/// are already disposed when the bytes are written.
		/// </summary>
		private void RenderToFile(string fileName, float dpi, SizeF pixW2BarcodeW) {
			using (MemoryStream tmpMetafileStr = new MemoryStream()) {
				this.RenderToStream(tmpMetafileStr, dpi, pixW2BarcodeW);

				//create the file stream
				using (System.IO.FileStream fileStr = new System.IO.FileStream(fileName, System.IO.FileMode.Create)) {
					//save to file
					tmpMetafileStr.WriteTo(fileStr);
				}
			}
		}

	}
}
