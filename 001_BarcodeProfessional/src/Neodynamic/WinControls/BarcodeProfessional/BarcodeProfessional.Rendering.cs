/*
 * Fits the control's barcode to its size and draws it, either onto a caller's Graphics or into an
 * EMF metafile stream. ComputeLayout pushes the control's size and format patterns into the shared
 * settings object. When the barcode must fill the control, it first generates the symbol at
 * one-pixel bars to measure it, then scales widths, heights and module sizes to the space left,
 * throwing BarcodeException when the result gets too small. DrawBarcode and RenderToStream share
 * one sequence: optional device-pixel snapping, then ComputeLayout, then renderer.MeasureBarcode
 * into lastLayout. That result sizes the background and border around DrawSymbol.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Neodynamic.WinControls.BarcodeProfessional
{
	public partial class BarcodeProfessional : Control, ISerializable, IXmlSerializable, ICloneable
	{
		/// <summary>
		/// The whole body runs only while settings.ShowHumanReadableText() is true, and that flag
		/// is set false at the end. A second call therefore does nothing until the flag is set true
		/// again. The fitting pass in the middle runs only when the barcode follows the control
		/// size.
		/// </summary>
		private void ComputeLayout()
		{
			Graphics measureGraphics = null;
			settings.SetCodeFormatPattern(CodeFormatPattern);
			settings.SetTextFormatPattern(TextFormatPattern);
			// pixelsPerUnit is treated as pixels per inch, so pixels divided by it give inches.
			// For example, Width 192 at 96 gives 2 inches, which is then converted into
			// BarcodeUnit.
			settings.SetWidth(BarcodeHelpers.Convert(BarcodeUnit.Inch, Width / (double)pixelsPerUnit, BarcodeUnit));
			settings.SetHeight(BarcodeHelpers.Convert(BarcodeUnit.Inch, Height / (double)pixelsPerUnit, BarcodeUnit));
			if (settings.ShowHumanReadableText())
			{
				// Magnification is applied only for a positive factor, and before fitting, so the
				// fitting pass starts from the magnified sizes.
				if (EanUpcMagnificationFactor > 0)
				{
					ApplyMagnificationFactor();
				}
				// Fitting only happens when the barcode follows the control size. With AutoSize
				// the control follows the barcode instead.
				if (SizeToControl && !AutoSize)
				{
					double scaleX, scaleY, textHeight, codeTextHeight, bearerFrameWidth, checksumOffset, moduleSize, matrixRatio, rowCount, separatorHeight;
					string codeText;
					// The 1x1 bitmap exists only to supply a Graphics for measuring text. Its
					// PageUnit is set to inches, so the measured heights come back in inches and
					// are converted into BarcodeUnit below.
					using var measureBitmap = new Bitmap(1, 1);
					using (measureGraphics = Graphics.FromImage(measureBitmap))
					{
						measureGraphics.PageUnit = GraphicsUnit.Inch;
						if (settings.Symbology() == Symbology.Pdf417 || settings.Symbology() == Symbology.CompactPdf417 || settings.Symbology() == Symbology.MacroPdf417 || settings.Symbology() == Symbology.MicroPdf417)
						{
							// When neither columns nor rows are given for the PDF417 family,
							// columns default to 3 so the measuring generation has a definite
							// shape.
							if (settings.Pdf417Columns() == 0 && settings.Pdf417Rows() == 0)
							{
								settings.SetPdf417Columns(3);
							}
						}
						// Measuring pass: every bar and module size is set to one device pixel.
						// The bounds generated next then show the symbol's extent per unit module,
						// and scaleX and scaleY multiply these sizes up to fill the control.
						settings.SetBarWidth(BarcodeHelpers.Convert(BarcodeUnit.Inch, 1d / pixelsPerUnit, settings.BarcodeUnit()));
						moduleSize = settings.BarWidth();
						settings.SetExtendedBarWidth(moduleSize);
						settings.SetModuleSize(moduleSize);
						settings.SetDataMatrixModuleSize(moduleSize);
						settings.SetQRCodeModuleSize(moduleSize);
						settings.SetAztecModuleSize(moduleSize);
						settings.SetQRCodeModuleSize(moduleSize);
						settings.SetDotCodeModuleSize(moduleSize);
						settings.SetHanXinModuleSize(moduleSize);
						// The ratio is read before the width is overwritten, so the aspect
						// survives. For example, height 2 and width 1 give ratio 2, so the new
						// height is 2 × BarWidth.
						matrixRatio = settings.MatrixModuleHeight() / settings.MatrixModuleWidth();
						settings.SetMatrixModuleWidth(settings.BarWidth());
						settings.SetMatrixModuleHeight(settings.MatrixModuleWidth() * matrixRatio);
						settings.Generate();
						// The bounds are in inches, since the available widths and heights below
						// are converted with ToInches before being divided by them.
						PointD unitSize = settings.GetLayoutSettings().GetBounds();
						bearerFrameWidth = 0;
						if (settings.hasBearerBars)
						{
							// Bearer bars are removed from the measured height so scaleY stretches
							// only the bar area. The frame style also takes bearer width on both
							// sides horizontally.
							unitSize.SetY(unitSize.GetY() - BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.BearerBarWidth() * 2));
							if (BearerBarStyle == BearerBarStyle.Frame)
							{
								bearerFrameWidth = settings.BearerBarWidth() * 2;
							}
						}
						// scaleX is the usable width divided by the measured width. For example, 3
						// in wide with 0.25 in quiet zones and no margin or frame leaves 2.5 in.
						// Against 1.25 in measured, scaleX is 2.
						scaleX = BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.Width() - settings.QuietZoneWidth() * 2 - bearerFrameWidth - settings.Margin().Left - settings.Margin().Right - settings.FrameWidth() * 2) / unitSize.GetX();
						// A zero or negative scale means quiet zones, margins and frame use up the
						// whole width.
						if (scaleX <= 0)
						{
							throw new BarcodeException(17000, ResourceStrings.GetString(-1988590887));
						}
						// Horizontal measures grow by scaleX. Matrix module height also uses
						// scaleX so the ratio kept above still holds.
						settings.SetExtendedBarWidth(settings.ExtendedBarWidth() * scaleX);
						settings.SetGapWidth(settings.GapWidth() * scaleX);
						settings.SetSeparatorWidth(settings.SeparatorWidth() * scaleX);
						settings.SetMatrixModuleWidth(settings.MatrixModuleWidth() * scaleX);
						settings.SetMatrixModuleHeight(settings.MatrixModuleHeight() * scaleX);
						textHeight = 0;
						// Text lines are measured only when non-empty. Their height is subtracted
						// from the vertical space before scaleY is computed.
						if (settings.DisplayText() != null && settings.DisplayText().Length > 0)
						{
							textHeight = renderer.MeasureText(settings.DisplayText(), measureGraphics, TextFont, SizeF.Empty).Height;
						}
						textHeight = BarcodeHelpers.Convert(BarcodeUnit.Inch, textHeight, settings.BarcodeUnit());
						codeTextHeight = 0;
						if (settings.ShowText())
						{
							// Trailing text that is not blank takes priority over the encoded
							// value as the line shown under the bars.
							if (settings.TrailingText() != null && settings.TrailingText().Trim() != string.Empty)
							{
								codeText = settings.TrailingText();
							}
							else
							{
								codeText = settings.Code();
							}
							if (codeText != null && codeText.Length > 0)
							{
								if (settings.Symbology() == Symbology.Isbt128 && string.IsNullOrEmpty(settings.TrailingText()))
								{
									codeTextHeight = renderer.MeasureText(codeText, measureGraphics, Font, SizeF.Empty).Height;
								}
								else
								{
									codeTextHeight = renderer.MeasureText(codeText, measureGraphics, Font, SizeF.Empty).Height;
								}
							}
						}
						codeTextHeight = BarcodeHelpers.Convert(BarcodeUnit.Inch, codeTextHeight, settings.BarcodeUnit());
						// scaleY is the height left after extra heights, both text lines, margins
						// and frame, divided by the measured height.
						scaleY = BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.Height() - settings.TopExtraHeight() - settings.BottomExtraHeight() - textHeight - codeTextHeight - settings.Margin().Top - settings.Margin().Bottom - settings.FrameWidth() * 2) / unitSize.GetY();
						// The offset between checksum margin and bar height is captured before
						// NarrowBarWidth is rescaled. The checksum margin can then be rebuilt at
						// the same distance from the new height.
						checksumOffset = settings.ChecksumMargin() - settings.NarrowBarWidth();
						if (scaleY <= 0)
						{
							throw new BarcodeException(17000, ResourceStrings.GetString(-1988590973));
						}

						settings.SetPostalTallBarHeight(settings.PostalTallBarHeight() * scaleY);
						settings.SetPostalShortBarHeight(settings.PostalShortBarHeight() * scaleY);
						settings.SetPostalLargeBarHeight(settings.PostalLargeBarHeight() * scaleY);
						// Square modules take the smaller factor so the symbol fits both ways. For
						// example, scaleX 2 and scaleY 1.5 give modules 1.5 times the pixel size.
						moduleSize = settings.ModuleSize() * (scaleX <= scaleY ? scaleX : scaleY);
						settings.SetModuleSize(moduleSize);
						settings.SetDataMatrixModuleSize(moduleSize);
						settings.SetQRCodeModuleSize(moduleSize);
						settings.SetAztecModuleSize(moduleSize);
						settings.SetQRCodeModuleSize(moduleSize);
						settings.SetDotCodeModuleSize(moduleSize);
						settings.SetHanXinModuleSize(moduleSize);
						// For this symbology the axes are swapped: BarWidth is scaled vertically
						// and NarrowBarWidth horizontally.
						if (settings.Symbology() == Symbology.UspsHorizontalBars)
						{
							settings.SetBarWidth(settings.BarWidth() * scaleY);
							settings.SetNarrowBarWidth(settings.NarrowBarWidth() * scaleX);
						}
						else if (settings.Symbology().ToString().IndexOf(ResourceStrings.GetString(-1988590934)) > -1)
						{
							settings.SetBarWidth(settings.BarWidth() * scaleX);
							if (settings.GetProperties()[ResourceStrings.GetString(-1988567424)] != null)
							{
								rowCount = (int)settings.GetProperties()[ResourceStrings.GetString(-1988567424)];
								// The stacked height is rowCount rows of NarrowBarWidth plus 3
								// BarWidths between each adjacent pair of rows. For example, 4
								// rows need 4 N + 9 B, and that must fit the available height.
								if (settings.NarrowBarWidth() * rowCount + settings.BarWidth() * 3 * (rowCount - 1) > settings.Height() - settings.TopExtraHeight() - settings.BottomExtraHeight() - textHeight - codeTextHeight - settings.Margin().Top - settings.Margin().Bottom - settings.FrameWidth() * 2)
								{
									throw new BarcodeException(17000, ResourceStrings.GetString(-1988590973));
								}
							}
							else
							{
								if (settings.Symbology().ToString().IndexOf(ResourceStrings.GetString(-1988590924)) > -1)
								{
									// The height left after 3 BarWidths is split between two rows.
									// Each row must be at least one BarWidth tall.
									settings.SetNarrowBarWidth((settings.Height() - settings.TopExtraHeight() - settings.BottomExtraHeight() - settings.BarWidth() * 3 - textHeight - codeTextHeight - settings.Margin().Top - settings.Margin().Bottom - settings.FrameWidth() * 2) / 2);
									if (settings.NarrowBarWidth() < settings.BarWidth())
									{
										throw new BarcodeException(17000, ResourceStrings.GetString(-1988590973));
									}
									if (settings.Symbology().ToString().IndexOf(ResourceStrings.GetString(-1988591026)) > -1 && settings.GetProperties()[ResourceStrings.GetString(-1988564041)] != null)
									{
										rowCount = (int)settings.GetProperties()[ResourceStrings.GetString(-1988564041)];
										separatorHeight = settings.BarWidth();
										// With a row-count property, the row height is recomputed
										// after also reserving one separator and TextMargin ×
										// BarWidth per row.
										settings.SetNarrowBarWidth((settings.Height() - settings.TopExtraHeight() - settings.BottomExtraHeight() - settings.BarWidth() * 3 - separatorHeight - settings.BarWidth() * settings.TextMargin() * rowCount - textHeight - codeTextHeight - settings.Margin().Top - settings.Margin().Bottom - settings.FrameWidth() * 2) / 2);
									}
									if (settings.NarrowBarWidth() <= 0)
									{
										throw new BarcodeException(17000, ResourceStrings.GetString(-1988590973));
									}
								}
								else
								{
									if (settings.Symbology().ToString().IndexOf(ResourceStrings.GetString(-1988591026)) > -1 && settings.GetProperties()[ResourceStrings.GetString(-1988564041)] != null)
									{
										rowCount = (int)settings.GetProperties()[ResourceStrings.GetString(-1988564041)];
										separatorHeight = settings.BarWidth();
										settings.SetNarrowBarWidth(settings.NarrowBarWidth() * scaleY);
										// The check requires room for 14 BarWidths beside the
										// separator and the per-row text margins.
										if (settings.BarWidth() * 14 > settings.Height() - settings.TopExtraHeight() - settings.BottomExtraHeight() - settings.BarWidth() - separatorHeight - settings.BarWidth() * settings.TextMargin() * rowCount - textHeight - codeTextHeight - settings.Margin().Top - settings.Margin().Bottom - settings.FrameWidth() * 2)
										{
											throw new BarcodeException(17000, ResourceStrings.GetString(-1988590973));
										}
									}
									else
									{
										settings.SetNarrowBarWidth(settings.NarrowBarWidth() * scaleY);
										if (settings.BarWidth() * 14 > settings.Height() - settings.TopExtraHeight() - settings.BottomExtraHeight() - textHeight - codeTextHeight - settings.Margin().Top - settings.Margin().Bottom - settings.FrameWidth() * 2)
										{
											throw new BarcodeException(17000, ResourceStrings.GetString(-1988590973));
										}
									}
									if (settings.NarrowBarWidth() <= 0)
									{
										throw new BarcodeException(17000, ResourceStrings.GetString(-1988590973));
									}
								}
							}
						}
						else
						{
							// In the general case BarWidth runs horizontally and NarrowBarWidth
							// acts as the bar height, so each takes its own axis factor.
							settings.SetBarWidth(settings.BarWidth() * scaleX);
							settings.SetNarrowBarWidth(settings.NarrowBarWidth() * scaleY);
							if (settings.hasBearerBars)
							{
								// Bearer bars above and below take two bearer widths from the bar
								// height.
								settings.SetNarrowBarWidth(settings.NarrowBarWidth() - settings.BearerBarWidth() * 2);
							}

							settings.SetChecksumMargin(settings.NarrowBarWidth() + checksumOffset);
							// When this property is present, the bar height becomes all the
							// remaining height after the separator and TextMargin × BarWidth per
							// row.
							if (settings.Symbology().ToString().IndexOf(ResourceStrings.GetString(-1988591026)) > -1 && settings.GetProperties()[ResourceStrings.GetString(-1988564041)] != null)
							{
								rowCount = (int)settings.GetProperties()[ResourceStrings.GetString(-1988564041)];
								separatorHeight = 0;
								// The separator is 6 BarWidths or 1 BarWidth depending on which
								// resource string the symbology name contains, and 0 otherwise.
								if (settings.Symbology().ToString().IndexOf(ResourceStrings.GetString(-1988591017)) > -1
									|| settings.Symbology().ToString().IndexOf(ResourceStrings.GetString(-1988591011)) > -1)
								{
									separatorHeight = settings.BarWidth() * 6;
								}
								else if (settings.Symbology().ToString().IndexOf(ResourceStrings.GetString(-1988590997)) > -1)
								{
									separatorHeight = settings.BarWidth();
								}

								settings.SetNarrowBarWidth(settings.Height() - settings.TopExtraHeight() - settings.BottomExtraHeight() - separatorHeight - settings.BarWidth() * settings.TextMargin() * rowCount - textHeight - codeTextHeight - settings.Margin().Top - settings.Margin().Bottom - settings.FrameWidth() * 2);
								settings.SetChecksumMargin(settings.NarrowBarWidth() + checksumOffset);
								// A bar height below one device pixel is rejected, and so is a
								// zero or negative height.
								if (BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.NarrowBarWidth()) < 1d / pixelsPerUnit)
								{
									throw new BarcodeException(17000, ResourceStrings.GetString(-1988590973));
								}

								if (settings.NarrowBarWidth() <= 0)
								{
									throw new BarcodeException(17000, ResourceStrings.GetString(-1988590973));
								}
							}
							else if (settings.Symbology() == Symbology.Code16k || settings.Symbology() == Symbology.Code49 || settings.Symbology() == Symbology.CodablockF || settings.Symbology() == Symbology.HibcLicCodablockF || settings.Symbology() == Symbology.HibcPasCodablockF)
							{
								// Stacked symbologies divide the free height among their rows
								// after rowCount + 1 separators. Code16k sizes separators by
								// BearerBarWidth, the others by BarWidth. For example, 1 in free,
								// 4 rows and 0.02 in separators give (1 − 0.1) / 4 = 0.225 in per
								// row.
								rowCount = 1;
								if (settings.Symbology() == Symbology.Code16k)
								{
									// The row count is cast straight from the generated
									// properties, so the property must be present after Generate.
									rowCount = (int)settings.GetProperties()[ResourceStrings.GetString(-1988566453)];
									settings.SetNarrowBarWidth((settings.Height() - settings.TopExtraHeight() - settings.BottomExtraHeight() - settings.BearerBarWidth() * (rowCount + 1) - textHeight - codeTextHeight - settings.Margin().Top - settings.Margin().Bottom - settings.FrameWidth() * 2) / rowCount);
								}
								else if (settings.Symbology() == Symbology.Code49)
								{
									rowCount = (int)settings.GetProperties()[ResourceStrings.GetString(-1988561279)];
									settings.SetNarrowBarWidth((settings.Height() - settings.TopExtraHeight() - settings.BottomExtraHeight() - settings.BarWidth() * (rowCount + 1) - textHeight - codeTextHeight - settings.Margin().Top - settings.Margin().Bottom - settings.FrameWidth() * 2) / rowCount);
								}
								else if (settings.Symbology() == Symbology.CodablockF || settings.Symbology() == Symbology.HibcLicCodablockF || settings.Symbology() == Symbology.HibcPasCodablockF)
								{
									rowCount = (int)settings.GetProperties()[ResourceStrings.GetString(-1988565895)];
									settings.SetNarrowBarWidth((settings.Height() - settings.TopExtraHeight() - settings.BottomExtraHeight() - settings.BarWidth() * (rowCount + 1) - textHeight - codeTextHeight - settings.Margin().Top - settings.Margin().Bottom - settings.FrameWidth() * 2) / rowCount);
								}

								if (BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.NarrowBarWidth()) < 1d / pixelsPerUnit)
								{
									throw new BarcodeException(17000, ResourceStrings.GetString(-1988590973));
								}

								if (settings.NarrowBarWidth() <= 0)
								{
									throw new BarcodeException(17000, ResourceStrings.GetString(-1988590973));
								}
							}
							else if (settings.Symbology() == Symbology.Tlc39 && settings.GetProperties()[ResourceStrings.GetString(-1988564041)] != null)
							{
								rowCount = (int)settings.GetProperties()[ResourceStrings.GetString(-1988564041)];
								separatorHeight = settings.BarWidth();
								settings.SetNarrowBarWidth(settings.Height() - settings.TopExtraHeight() - settings.BottomExtraHeight() - separatorHeight - settings.BarWidth() * settings.TextMargin() * rowCount - textHeight - codeTextHeight - settings.Margin().Top - settings.Margin().Bottom - settings.FrameWidth() * 2);
								settings.SetChecksumMargin(settings.NarrowBarWidth() + checksumOffset);
								if (BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.NarrowBarWidth()) < 1d / pixelsPerUnit)
								{
									throw new BarcodeException(17000, ResourceStrings.GetString(-1988590973));
								}

								if (settings.NarrowBarWidth() <= 0)
								{
									throw new BarcodeException(17000, ResourceStrings.GetString(-1988590973));
								}
							}
						}
						if (settings.Symbology() == Symbology.Pdf417 || settings.Symbology() == Symbology.CompactPdf417 || settings.Symbology() == Symbology.MacroPdf417 || settings.Symbology() == Symbology.MicroPdf417)
						{
							rowCount = (int)settings.GetProperties()[ResourceStrings.GetString(-1988564041)];
							// TextMargin becomes the row height in modules: available height /
							// rows / BarWidth. For example, 1 in, 10 rows and BarWidth 0.01 give
							// 10. Anything under 2 is rejected.
							settings.SetTextMargin((settings.Height() - settings.TopExtraHeight() - settings.BottomExtraHeight() - textHeight - codeTextHeight - settings.Margin().Top - settings.Margin().Bottom - settings.FrameWidth() * 2) / rowCount / settings.BarWidth());
							if (settings.TextMargin() < 2)
							{
								throw new BarcodeException(17000, ResourceStrings.GetString(-1988590991));
							}
						}
						else if (settings.Symbology() == Symbology.MaxiCode)
						{
							// For MaxiCode the control must be at least the measured natural size,
							// checked in both directions.
							if (BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.Width()) < unitSize.GetX() || BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.Height()) < unitSize.GetY())
							{
								throw new BarcodeException(17000, ResourceStrings.GetString(-1988591078));
							}
						}
						else if (settings.Symbology() == Symbology.Postnet || settings.Symbology() == Symbology.Planet)
						{
							// Postal short bars must stay at least one device pixel tall.
							if (BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.PostalShortBarHeight()) < 1d / pixelsPerUnit)
							{
								throw new BarcodeException(17000, ResourceStrings.GetString(-1988591078));
							}
						}
						else if (settings.Symbology() == Symbology.AustraliaPost
							|| settings.Symbology() == Symbology.JapanPost
							|| settings.Symbology() == Symbology.RoyalMail
							|| settings.Symbology() == Symbology.RoyalTpgPostKix
							|| settings.Symbology() == Symbology.SingaporePost
							|| settings.Symbology() == Symbology.UspsIntelligentMail
							|| settings.Symbology() == Symbology.UspsOneCode4CB)
						{
							// For these four-state postal codes the large bar height must be at
							// least one device pixel.
							if (BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.PostalLargeBarHeight()) < 1d / pixelsPerUnit)
							{
								throw new BarcodeException(17000, ResourceStrings.GetString(-1988591078));
							}
						}

						// A final check rejects a bar width under one device pixel, for every
						// symbology.
						if (BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.BarWidth()) < 1d / pixelsPerUnit)
						{
							throw new BarcodeException(17000, ResourceStrings.GetString(-1988591078));
						}
					}
				}
				// Design mode is passed on before the final generation, which runs whether or not
				// fitting took place.
				settings.IsDesignMode = BarcodeHelpers.IsInDesignMode(this);
				settings.Generate();
				// Clearing the flag stops later calls from recomputing the layout.
				settings.SetShowHumanReadableText(false);
			}
		}
		/// <summary>
		/// Draws at topLeft, given in BarcodeUnit, using one of three sizing modes: AutoSize,
		/// SizeToControl, or the control size plus border. Quarter-turn rotations swap width and
		/// height. In the fixed modes the symbol is centred in the space.
		/// </summary>
		private void DrawBarcode(Graphics graphics, PointF topLeft, SizeF totalSize)
		{
			float borderWidth, totalWidth, totalHeight;
			// Quiet zones on both sides, in inches. They are taken off the requested width passed
			// to MeasureBarcode.
			float borderWBarcodeUnit = (float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.QuietZoneWidth()) * 2;
			SizeF sizeToUsePixelUnitExcludingBorder = SizeF.Empty;
			// An empty totalSize passes an empty size to MeasureBarcode. Otherwise it gives the
			// width without quiet zones, and the height, in inches.
			if (totalSize != SizeF.Empty)
			{
				sizeToUsePixelUnitExcludingBorder = new SizeF((float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), totalSize.Width) - borderWBarcodeUnit,
					(float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), totalSize.Height));
			}

			borderWidth = (float)BarcodeHelpers.ToInches(this.BarcodeUnit, BorderWidth);
			// Snapping rounds every size to the device grid at DpiX and converts units before
			// ComputeLayout, so generation sees the rounded values.
			if (SnapsToDevicePixels)
			{
				borderWBarcodeUnit = (float)BarcodeHelpers.RoundToGrid(borderWBarcodeUnit, this.BarcodeUnit, graphics.DpiX);
				sizeToUsePixelUnitExcludingBorder = new SizeF((float)BarcodeHelpers.RoundToGrid(sizeToUsePixelUnitExcludingBorder.Width,
					this.BarcodeUnit, graphics.DpiX),
					(float)BarcodeHelpers.RoundToGrid(sizeToUsePixelUnitExcludingBorder.Height, this.BarcodeUnit, graphics.DpiX));
				borderWidth = (float)BarcodeHelpers.RoundToGrid(borderWidth, this.BarcodeUnit, graphics.DpiX);
				ApplyUnitConversion(graphics.DpiX);
			}

			// ComputeLayout has to come before MeasureBarcode, because it regenerates the settings
			// that are measured.
			ComputeLayout();
			lastLayout = renderer.MeasureBarcode(settings, 1f, sizeToUsePixelUnitExcludingBorder);
			totalWidth = 0;
			totalHeight = 0;
			if (AutoSize)
			{
				if (settings.Rotation() == Rotate.None || settings.Rotation() == Rotate.Degree180)
				{
					totalWidth = (float)lastLayout.GetX() + borderWidth * 2;
					totalHeight = (float)lastLayout.GetY() + borderWidth * 2;
				}
				else
				{
					totalHeight = (float)lastLayout.GetX() + borderWidth * 2;
					totalWidth = (float)lastLayout.GetY() + borderWidth * 2;
				}
			}
			else if (SizeToControl)
			{
				if (settings.Rotation() == Rotate.None || settings.Rotation() == Rotate.Degree180)
				{
					// In SizeToControl the outer box is just the control's pixels in inches, with
					// no border added, because the barcode was fitted inside it.
					totalWidth = this.Width / pixelsPerUnit;
					totalHeight = this.Height / pixelsPerUnit;
				}
				else
				{
					totalHeight = this.Width / pixelsPerUnit;
					totalWidth = this.Height / pixelsPerUnit;
				}
			}
			else
			{
				if (settings.Rotation() == Rotate.None || settings.Rotation() == Rotate.Degree180)
				{
					totalWidth = (float)BarcodeHelpers.ToInches(this.BarcodeUnit, this.Width) + borderWidth * 2;
					totalHeight = (float)BarcodeHelpers.ToInches(this.BarcodeUnit, this.Height) + borderWidth * 2;
				}
				else
				{
					totalHeight = (float)BarcodeHelpers.ToInches(this.BarcodeUnit, this.Width) + borderWidth * 2;
					totalWidth = (float)BarcodeHelpers.ToInches(this.BarcodeUnit, this.Height) + borderWidth * 2;
				}
			}

			// The container isolates the PageUnit change, and PageScale is restored so the
			// caller's zoom still applies. EndContainer at the end undoes both.
			float orgPageScale = graphics.PageScale;
			GraphicsContainer cont = graphics.BeginContainer();
			graphics.PageUnit = GraphicsUnit.Inch;
			graphics.PageScale = orgPageScale;
			PointF originalTopLeftForBackColor;
			PointF originalTopLeft = new PointF((float)BarcodeHelpers.ToInches(this.BarcodeUnit, topLeft.X), (float)BarcodeHelpers.ToInches(this.BarcodeUnit, topLeft.Y));
			using (SolidBrush backg = new SolidBrush(BackColor))
			{
				graphics.FillRectangle(backg, new RectangleF(originalTopLeft.X, originalTopLeft.Y, totalWidth, totalHeight));
			}

			// The default origin is inset by the border. That is the position used with AutoSize.
			originalTopLeftForBackColor = new PointF(originalTopLeft.X + borderWidth, originalTopLeft.Y + borderWidth);
			if (!AutoSize)
			{
				if (SizeToControl)
				{
					if (settings.Rotation() == Rotate.None || settings.Rotation() == Rotate.Degree180)
					{
						// Centring adds half the leftover space. For example, a 3 in control and a
						// 2.5 in layout put the symbol 0.25 in in.
						originalTopLeftForBackColor.X = originalTopLeft.X + (this.Width / pixelsPerUnit - (float)lastLayout.GetX()) / 2;
						originalTopLeftForBackColor.Y = originalTopLeft.Y + (this.Height / pixelsPerUnit - (float)lastLayout.GetY()) / 2;
					}
					else
					{
						// For 90 or 270 degrees the control's width is matched against the
						// layout's X along the vertical axis, and the same swap applies to height.
						originalTopLeftForBackColor.Y = originalTopLeft.Y + (this.Width / pixelsPerUnit - (float)lastLayout.GetX()) / 2;
						originalTopLeftForBackColor.X = originalTopLeft.X + (this.Height / pixelsPerUnit - (float)lastLayout.GetY()) / 2;
					}
				}
				else if (settings.Rotation() == Rotate.None || settings.Rotation() == Rotate.Degree180)
				{
					originalTopLeftForBackColor.X = originalTopLeft.X + ((float)BarcodeHelpers.ToInches(this.BarcodeUnit, this.Width) + borderWidth * 2 - (float)lastLayout.GetX()) / 2;
					originalTopLeftForBackColor.Y = originalTopLeft.Y + ((float)BarcodeHelpers.ToInches(this.BarcodeUnit, this.Height) + borderWidth * 2 - (float)lastLayout.GetY()) / 2;
				}
				else
				{
					originalTopLeftForBackColor.Y = originalTopLeft.Y + ((float)BarcodeHelpers.ToInches(this.BarcodeUnit, this.Width) + borderWidth * 2 - (float)lastLayout.GetX()) / 2;
					originalTopLeftForBackColor.X = originalTopLeft.X + ((float)BarcodeHelpers.ToInches(this.BarcodeUnit, this.Height) + borderWidth * 2 - (float)lastLayout.GetY()) / 2;
				}
			}
			DrawSymbol(graphics, originalTopLeftForBackColor, sizeToUsePixelUnitExcludingBorder);
			if (BorderWidth > 0 && BorderColor != Color.Transparent)
			{
				using Pen borderPen = new Pen(BorderColor, borderWidth);
				// Inset keeps the border stroke inside the filled rectangle rather than straddling
				// its edge.
				borderPen.Alignment = PenAlignment.Inset;
				graphics.DrawPath(borderPen, BarcodeRenderer2.CreateRoundedRectPath(new RectangleF(originalTopLeft.X, originalTopLeft.Y, totalWidth, totalHeight), (float)this.BorderRadius));
			}
			graphics.EndContainer(cont);
		}
		/// <summary>
		/// Records the barcode as an EMF into s. The picture is always sized from the measured
		/// layout plus border, whatever the sizing mode.
		/// </summary>
		private void RenderToStream(Stream s, float dpix, SizeF totalSize)
		{
			float borderWBarcodeUnit, borderWidth, totalWidth, totalHeight;
			// A screen Graphics from a zero window handle supplies the reference device context
			// that the metafile is created against.
			using (Graphics referenceGraphics = Graphics.FromHwnd(IntPtr.Zero))
			{
				IntPtr referenceHdc = referenceGraphics.GetHdc();
				using (Image img = new Metafile(s, referenceHdc, EmfType.EmfOnly))
				{
					borderWBarcodeUnit = (float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.QuietZoneWidth()) * 2;
					SizeF sizeToUsePixelUnitExcludingBorder = SizeF.Empty;
					if (totalSize != SizeF.Empty)
					{
						sizeToUsePixelUnitExcludingBorder = new SizeF((float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), totalSize.Width) - borderWBarcodeUnit,
							(float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), totalSize.Height));
					}

					borderWidth = (float)BarcodeHelpers.ToInches(this.BarcodeUnit, BorderWidth);
					if (SnapsToDevicePixels)
					{
						borderWBarcodeUnit = (float)BarcodeHelpers.RoundToGrid(borderWBarcodeUnit, this.BarcodeUnit, dpix);
						sizeToUsePixelUnitExcludingBorder = new SizeF((float)BarcodeHelpers.RoundToGrid(sizeToUsePixelUnitExcludingBorder.Width, this.BarcodeUnit, dpix),
							(float)BarcodeHelpers.RoundToGrid(sizeToUsePixelUnitExcludingBorder.Height, this.BarcodeUnit, dpix));
						borderWidth = (float)BarcodeHelpers.RoundToGrid(borderWidth, this.BarcodeUnit, dpix);
						ApplyUnitConversion(dpix);
					}

					ComputeLayout();
					lastLayout = renderer.MeasureBarcode(settings, 1f, sizeToUsePixelUnitExcludingBorder);
					totalWidth = 0;
					totalHeight = 0;
					// Width and height are swapped here for this.Rotate at 90 or 270 degrees, not
					// for settings.Rotation().
					if (this.Rotate == Rotate.Degree90 || this.Rotate == Rotate.Degree270)
					{
						totalHeight = (float)lastLayout.GetX() + borderWidth * 2;
						totalWidth = (float)lastLayout.GetY() + borderWidth * 2;
					}
					else
					{
						totalWidth = (float)lastLayout.GetX() + borderWidth * 2;
						totalHeight = (float)lastLayout.GetY() + borderWidth * 2;
					}
					using (Graphics graphics = Graphics.FromImage(img))
					{
						graphics.PageUnit = GraphicsUnit.Inch;
						// Scale is relative to 96 dpi. For example, dpix 192 gives PageScale 2.
						graphics.PageScale = dpix / 96.0f;
						using (SolidBrush backg = new SolidBrush(BackColor))
						{
							graphics.FillRectangle(backg, new RectangleF(0, 0, totalWidth, totalHeight));
						}

						// The symbol sits inside the border, measured from the metafile origin.
						DrawSymbol(graphics, new PointF(borderWidth, borderWidth), sizeToUsePixelUnitExcludingBorder);
						if (BorderWidth > 0 && BorderColor != Color.Transparent)
						{
							using Pen borderPen = new Pen(BorderColor, borderWidth);
							borderPen.Alignment = PenAlignment.Inset;
							graphics.DrawPath(borderPen, BarcodeRenderer2.CreateRoundedRectPath(new RectangleF(0, 0, totalWidth, totalHeight), (float)this.BorderRadius));
						}
					}
					// The reference context is released only after the drawing Graphics has been
					// disposed.
					referenceGraphics.ReleaseHdc();
				}
			}
		}

		private void SaveToFile(string fileName, float dpix, SizeF totalSize)
		{
			using MemoryStream ms = new MemoryStream();
			// Rendering goes to memory first, so the file is created, and any existing one
			// truncated, only after rendering succeeds.
			RenderToStream(ms, dpix, totalSize);
			using FileStream w = new FileStream(fileName, FileMode.Create);
			ms.WriteTo(w);
		}
		private Bitmap CreateBitmap(ImageFormat imageFormat, float dpix, SizeF totalSize)
		{
			// Uses the same resolution for both axes.
			return CreateBitmap(imageFormat, dpix, dpix, totalSize);
		}
	}
}
