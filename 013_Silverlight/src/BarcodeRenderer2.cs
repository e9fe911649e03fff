/*
 * Draws a barcode and its texts into a Silverlight Canvas and reports the size the drawing needs.
 * RenderBarcode drives everything in a fixed order. It turns the bar rectangles from the options'
 * drawing into one filled Path, then builds canvases for the caption, the human-readable code
 * (split into digit groups for EAN/UPC) and any supplement or markers. It measures those canvases,
 * computes the total size, places the bars below any top text, and adds the MaxiCode bullseye,
 * watermark and bearer bars. Unless print mode is set, it positions each text canvas last. The
 * text-height helpers and the four above/below predicates are shared by sizing and placement, so
 * they must stay in step.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

using System.Collections.Generic;

using Neodynamic.Silverlight;

/// <summary>
/// Renders a barcode together with its texts and decorations into a Canvas.
/// </summary>
internal sealed class BarcodeRenderer2
{
	#region Members		

	/// <summary>
	/// When true, RenderBarcode still builds and measures every text canvas but skips the final
	/// block that positions them and adds them to the canvas.
	/// </summary>
	private bool m_drawInPrintMode;
	/// <summary>
	/// Source of every setting, the encoded text and the bar layout. RenderBarcode also writes text
	/// alignments back into it for EAN/UPC symbologies, so those changes outlive the call.
	/// </summary>
	private BarcodeOptions m_bi;

	/// <summary>
	/// Target canvas; RenderBarcode clears its children first, so each render replaces the previous
	/// drawing.
	/// </summary>
	private Canvas m_drawingCanvas;

	#endregion

	#region Constructor

	/// <summary>
	/// Initializes an instance of the BarcodeRenderer2 class
	/// </summary>
	public BarcodeRenderer2(ref BarcodeOptions ibi, ref Canvas drawingCanvas)
	{
		// Only the references are stored; nothing is drawn until RenderBarcode is called.
		m_bi = ibi;
		m_drawingCanvas = drawingCanvas;
	}


	#endregion		

	#region Layout and Drawing Methods		
	/// <summary>
	/// Draws the barcode into the Canvas control provided
	/// and returns the size needed to display it.
	/// </summary>
	internal Size RenderBarcode()
	{
		// With no canvas nothing is drawn and an empty Size (0 x 0) is returned at the end.
		if (m_drawingCanvas != null)
		{
			//clear total area
			m_drawingCanvas.Children.Clear();

			string strAux;
			double xText, yText, yOffset;
			double textOffset;
			double widthBarNotesCode;
			double quietZonesWidth;
			double yBarcode;
			Rect barcodeBounds;
			Size neededSize;
			// Multiplier applied to the digit widths in the shrink-wrapping branches of the
			// ternaries below.
			double smallFnt = 1;
			// Selects between two layouts for EAN/UPC digits; it starts false here and is read
			// again during placement.
			bool isShrinkWrappingBlankFromCenter = false;
			bool isEanUpcText = false;

			// EAN/UPC symbologies with no extra text force the code digits below and the caption
			// above. The switch only fires when text is shown, so isEanUpcText stays false
			// otherwise.
			if (m_bi.ShowText() && string.IsNullOrEmpty(m_bi.ExtraText()))
			{
				switch (m_bi.Symbology())
				{
					case Symbology.Ean13:
					case Symbology.Ean8:
					case Symbology.Ean99:
					case Symbology.EanVelocity:
					case Symbology.Isbn:
					case Symbology.Ismn:
					case Symbology.Issn:
					case Symbology.Jan13:
					case Symbology.Jan8:
					case Symbology.UpcA:
					case Symbology.UpcE:
					case Symbology.Ean13CCA:
					case Symbology.Ean13CCB:
					case Symbology.Ean8CCA:
					case Symbology.Ean8CCB:
					case Symbology.UpcACCA:
					case Symbology.UpcACCB:
					case Symbology.UpcECCA:
					case Symbology.UpcECCB:
						m_bi.TextAlignment(Alignment.BelowCenter);
						m_bi.ActualTextAlignment(Alignment.AboveCenter);
						isEanUpcText = true;
						break;
				}
			}

			//draw bars
			System.Windows.Shapes.Path barsPath = new System.Windows.Shapes.Path();
			barsPath.StrokeThickness = 0;
			barsPath.Fill = new SolidColorBrush(m_bi.ForegroundColor());

			// Every enabled bar becomes one figure in a single geometry, so all bars share one
			// brush and one Canvas position.
			PathGeometry barsGeometry = BuildBarGeometry();
			barsPath.Data = barsGeometry;

			Canvas notesTextCanvas = null;
			Canvas codeTextCanvas = null;
			Canvas firstDigitCanvas = null;
			Canvas leftDigitsCanvas = null;
			Canvas rightDigitsCanvas = null;
			Canvas checkDigitCanvas = null;
			Canvas supplementCanvas = null;
			TextBlock startMarkerTextBlock = null;
			TextBlock endMarkerTextBlock = null;

			// Bounds of the bar geometry, relative to the geometry's own origin; the margins are
			// added separately below.
			barcodeBounds = barsGeometry.Bounds;
			widthBarNotesCode = barcodeBounds.Width;

			//fonts alignment
			double alignFontsFactor = Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.Resolution()) * 2;

			// Left and right margins count toward the text width only when composite is enabled;
			// then the text canvases span the full drawing, starting at x 0.
			quietZonesWidth = Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.CompositeEnabled() ? m_bi.Margin().Left + m_bi.Margin().Right : 0);
			widthBarNotesCode += quietZonesWidth;

			// The caption uses ActualTextAlignment and the caption font settings, which are
			// separate from the code-text font.
			if (m_bi.WatermarkText() != null && m_bi.WatermarkText().Length > 0)
			{
				notesTextCanvas = this.DrawText(m_bi.WatermarkText(), m_bi.ActualTextAlignment(), widthBarNotesCode, m_bi.TextBrush(), m_bi.CaptionFontUnit(), m_bi.CaptionFontSize(), m_bi.CaptionFontFamily(), m_bi.CaptionFontStyle(), m_bi.CaptionFontWeight(), m_bi.CaptionFontStretch());
			}

			//draw code text canvas
			if (m_bi.ShowData())
			{
				// Non-blank extra text replaces the encoded text as the human-readable line.
				if (m_bi.ExtraText() != null && m_bi.ExtraText().Trim() != string.Empty)
				{
					strAux = m_bi.ExtraText();
				}
				else
				{
					strAux = m_bi.encodedText;
				}

				// ISBT 128 gets its own layout only when no extra text overrides the encoded text.
				if (m_bi.Symbology() == Symbology.Isbt128 && String.IsNullOrEmpty(m_bi.ExtraText()))
				{
					codeTextCanvas = DrawIsbt128Text(strAux, m_bi.TextAlignment(), widthBarNotesCode, m_bi.Foreground(), m_bi.TextFontUnit(), m_bi.TextFontSize(), m_bi.TextFont(), m_bi.TextFontStyle(), m_bi.TextFontWeight(), m_bi.TextFontStretch());
				}
				else if (isEanUpcText)
				{
					// EAN-8 family: first four characters between the left and middle guards, the
					// rest between the middle and right guards, each spread evenly (justified)
					// over its span.
					if (m_bi.Symbology() == Symbology.Ean8 || m_bi.Symbology() == Symbology.Jan8 || m_bi.Symbology() == Symbology.Ean8CCA || m_bi.Symbology() == Symbology.Ean8CCB)
					{
						leftDigitsCanvas = DrawText(strAux.Substring(0, 4), Alignment.BelowJustify, isShrinkWrappingBlankFromCenter ? (m_bi.Drawing().GetMiddleGuardStart() - m_bi.Drawing().GetLeftGuardEnd() - alignFontsFactor) * smallFnt : m_bi.Drawing().GetMiddleGuardStart() - m_bi.Drawing().GetLeftGuardEnd() - alignFontsFactor, m_bi.Foreground(), m_bi.TextFontUnit(), m_bi.TextFontSize(), m_bi.TextFont(), m_bi.TextFontStyle(), m_bi.TextFontWeight(), m_bi.TextFontStretch());
						rightDigitsCanvas = DrawText(strAux.Substring(4), Alignment.BelowJustify, isShrinkWrappingBlankFromCenter ? (m_bi.Drawing().GetRightGuardStart() - m_bi.Drawing().GetMiddleGuardEnd() - alignFontsFactor) * smallFnt : m_bi.Drawing().GetRightGuardStart() - m_bi.Drawing().GetMiddleGuardEnd() - alignFontsFactor, m_bi.Foreground(), m_bi.TextFontUnit(), m_bi.TextFontSize(), m_bi.TextFont(), m_bi.TextFontStyle(), m_bi.TextFontWeight(), m_bi.TextFontStretch());
					}
					else if (m_bi.Symbology() == Symbology.UpcA || m_bi.Symbology() == Symbology.UpcACCA || m_bi.Symbology() == Symbology.UpcACCB)
					{
						// UPC-A splits as 1 + 5 + 5 + rest: the first and check digits stand
						// outside the guards on zero-width canvases, and the encoded text must
						// have at least 11 characters or Substring throws.
						firstDigitCanvas = DrawText(strAux.Substring(0, 1), Alignment.BelowCenter, 0, m_bi.Foreground(), m_bi.TextFontUnit(), m_bi.TextFontSize(), m_bi.TextFont(), m_bi.TextFontStyle(), m_bi.TextFontWeight(), m_bi.TextFontStretch());
						leftDigitsCanvas = DrawText(strAux.Substring(1, 5), Alignment.BelowJustify, isShrinkWrappingBlankFromCenter ? (m_bi.Drawing().GetMiddleGuardStart() - m_bi.Drawing().GetLeftGuardEnd() - alignFontsFactor) * smallFnt : m_bi.Drawing().GetMiddleGuardStart() - m_bi.Drawing().GetLeftGuardEnd() - alignFontsFactor, m_bi.Foreground(), m_bi.TextFontUnit(), m_bi.TextFontSize(), m_bi.TextFont(), m_bi.TextFontStyle(), m_bi.TextFontWeight(), m_bi.TextFontStretch());
						rightDigitsCanvas = DrawText(strAux.Substring(6, 5), Alignment.BelowJustify, isShrinkWrappingBlankFromCenter ? (m_bi.Drawing().GetRightGuardStart() - m_bi.Drawing().GetMiddleGuardEnd() - alignFontsFactor) * smallFnt : m_bi.Drawing().GetRightGuardStart() - m_bi.Drawing().GetMiddleGuardEnd() - alignFontsFactor, m_bi.Foreground(), m_bi.TextFontUnit(), m_bi.TextFontSize(), m_bi.TextFont(), m_bi.TextFontStyle(), m_bi.TextFontWeight(), m_bi.TextFontStretch());
						checkDigitCanvas = DrawText(strAux.Substring(11), Alignment.BelowCenter, 0, m_bi.Foreground(), m_bi.TextFontUnit(), m_bi.TextFontSize(), m_bi.TextFont(), m_bi.TextFontStyle(), m_bi.TextFontWeight(), m_bi.TextFontStretch());
					}
					else if (m_bi.Symbology() == Symbology.UpcE || m_bi.Symbology() == Symbology.UpcECCA || m_bi.Symbology() == Symbology.UpcECCB)
					{
						// UPC-E has no middle guard: six digits spread from the left guard end to
						// the right guard start, and everything after index 7 sits outside on the
						// right.
						firstDigitCanvas = DrawText(strAux.Substring(0, 1), Alignment.BelowCenter, 0, m_bi.Foreground(), m_bi.TextFontUnit(), m_bi.TextFontSize(), m_bi.TextFont(), m_bi.TextFontStyle(), m_bi.TextFontWeight(), m_bi.TextFontStretch());
						leftDigitsCanvas = DrawText(strAux.Substring(1, 6), Alignment.BelowJustify, isShrinkWrappingBlankFromCenter ? (m_bi.Drawing().GetRightGuardStart() - m_bi.Drawing().GetLeftGuardEnd() - alignFontsFactor) * smallFnt : m_bi.Drawing().GetRightGuardStart() - m_bi.Drawing().GetLeftGuardEnd() - alignFontsFactor, m_bi.Foreground(), m_bi.TextFontUnit(), m_bi.TextFontSize(), m_bi.TextFont(), m_bi.TextFontStyle(), m_bi.TextFontWeight(), m_bi.TextFontStretch());
						rightDigitsCanvas = DrawText(strAux.Substring(7), Alignment.BelowCenter, 0, m_bi.Foreground(), m_bi.TextFontUnit(), m_bi.TextFontSize(), m_bi.TextFont(), m_bi.TextFontStyle(), m_bi.TextFontWeight(), m_bi.TextFontStretch());
					}
					else
					{
						// Remaining EAN-13-like cases: one leading digit outside the bars, then
						// two groups of six and the rest, justified between the guards.
						firstDigitCanvas = DrawText(strAux.Substring(0, 1), Alignment.BelowCenter, 0, m_bi.Foreground(), m_bi.TextFontUnit(), m_bi.TextFontSize(), m_bi.TextFont(), m_bi.TextFontStyle(), m_bi.TextFontWeight(), m_bi.TextFontStretch());
						leftDigitsCanvas = DrawText(strAux.Substring(1, 6), Alignment.BelowJustify, isShrinkWrappingBlankFromCenter ? (m_bi.Drawing().GetMiddleGuardStart() - m_bi.Drawing().GetLeftGuardEnd() - alignFontsFactor) * smallFnt : m_bi.Drawing().GetMiddleGuardStart() - m_bi.Drawing().GetLeftGuardEnd() - alignFontsFactor, m_bi.Foreground(), m_bi.TextFontUnit(), m_bi.TextFontSize(), m_bi.TextFont(), m_bi.TextFontStyle(), m_bi.TextFontWeight(), m_bi.TextFontStretch());
						rightDigitsCanvas = DrawText(strAux.Substring(7), Alignment.BelowJustify, isShrinkWrappingBlankFromCenter ? (m_bi.Drawing().GetRightGuardStart() - m_bi.Drawing().GetMiddleGuardEnd() - alignFontsFactor) * smallFnt : m_bi.Drawing().GetRightGuardStart() - m_bi.Drawing().GetMiddleGuardEnd() - alignFontsFactor, m_bi.Foreground(), m_bi.TextFontUnit(), m_bi.TextFontSize(), m_bi.TextFont(), m_bi.TextFontStyle(), m_bi.TextFontWeight(), m_bi.TextFontStretch());
					}
				}
				else
				{
					// Any other symbology draws its whole text as one canvas as wide as the bars,
					// plus the margins when composite is enabled.
					codeTextCanvas = DrawText(strAux, m_bi.TextAlignment(), widthBarNotesCode, m_bi.Foreground(), m_bi.TextFontUnit(), m_bi.TextFontSize(), m_bi.TextFont(), m_bi.TextFontStyle(), m_bi.TextFontWeight(), m_bi.TextFontStretch());
				}
			}

			if (m_bi.Symbology() == Symbology.Ean13 || m_bi.Symbology() == Symbology.Ean8 || m_bi.Symbology() == Symbology.Ean99 || m_bi.Symbology() == Symbology.EanVelocity || m_bi.Symbology() == Symbology.Isbn || m_bi.Symbology() == Symbology.Ismn || m_bi.Symbology() == Symbology.Issn || m_bi.Symbology() == Symbology.Jan13 || m_bi.Symbology() == Symbology.Jan8 || m_bi.Symbology() == Symbology.UpcA || m_bi.Symbology() == Symbology.UpcE || m_bi.Symbology() == Symbology.Ean13CCA || m_bi.Symbology() == Symbology.Ean13CCB || m_bi.Symbology() == Symbology.Ean8CCA || m_bi.Symbology() == Symbology.Ean8CCB || m_bi.Symbology() == Symbology.UpcACCA || m_bi.Symbology() == Symbology.UpcACCB || m_bi.Symbology() == Symbology.UpcECCA || m_bi.Symbology() == Symbology.UpcECCB)
			{
				// A supplement text is drawn only when data is shown, a supplement mode is set and
				// supplement data is present; it is justified across the supplement bars minus
				// four alignFontsFactor.
				if (m_bi.ShowData() && m_bi.SupplementMode() != Supplement.None && m_bi.SupplementData() != null && m_bi.SupplementData().Length > 0)
				{
					supplementCanvas = DrawText(m_bi.SupplementData(), Alignment.AboveJustify, m_bi.Drawing().GetSupplementEnd() - m_bi.Drawing().GetSupplementStart() - alignFontsFactor * 4, m_bi.Foreground(), m_bi.TextFontUnit(), m_bi.TextFontSize(), m_bi.TextFont(), m_bi.TextFontStyle(), m_bi.TextFontWeight(), m_bi.TextFontStretch());
				}
			}

			// In subset-fixed mode, 8-digit types and EanVelocity get both start and end marker
			// texts. The 13-digit types, and UPC types carrying a supplement, get only the end
			// marker.
			if (m_bi.SubsetFixed())
			{
				if (m_bi.Symbology() == Symbology.Ean8 || m_bi.Symbology() == Symbology.Jan8 || m_bi.Symbology() == Symbology.Ean8CCA || m_bi.Symbology() == Symbology.Ean8CCB || m_bi.Symbology() == Symbology.EanVelocity)
				{
					startMarkerTextBlock = DrawText(false, m_bi.Foreground(), m_bi.TextFontUnit(), m_bi.TextFontSize(), m_bi.TextFont(), m_bi.TextFontStyle(), m_bi.TextFontWeight(), m_bi.TextFontStretch());
					endMarkerTextBlock = DrawText(true, m_bi.Foreground(), m_bi.TextFontUnit(), m_bi.TextFontSize(), m_bi.TextFont(), m_bi.TextFontStyle(), m_bi.TextFontWeight(), m_bi.TextFontStretch());
				}
				if (m_bi.Symbology() == Symbology.Ean13 || m_bi.Symbology() == Symbology.Isbn || m_bi.Symbology() == Symbology.Ismn || m_bi.Symbology() == Symbology.Issn || m_bi.Symbology() == Symbology.Jan13 || m_bi.Symbology() == Symbology.Ean99 || m_bi.Symbology() == Symbology.Ean13CCA || m_bi.Symbology() == Symbology.Ean13CCB || ((m_bi.Symbology() == Symbology.UpcE || m_bi.Symbology() == Symbology.UpcA || m_bi.Symbology() == Symbology.UpcECCA || m_bi.Symbology() == Symbology.UpcECCB || m_bi.Symbology() == Symbology.UpcACCA || m_bi.Symbology() == Symbology.UpcACCB) && m_bi.SupplementMode() != Supplement.None))
				{
					endMarkerTextBlock = DrawText(true, m_bi.Foreground(), m_bi.TextFontUnit(), m_bi.TextFontSize(), m_bi.TextFont(), m_bi.TextFontStyle(), m_bi.TextFontWeight(), m_bi.TextFontStretch());
				}
			}

			// Size.Empty marks an absent text, so the height helpers skip it rather than counting
			// a 0 x 0 size.
			Size notesTextSize = Size.Empty;
			if (notesTextCanvas != null)
			{
				notesTextSize = new Size(notesTextCanvas.ActualWidth, notesTextCanvas.ActualHeight);
			}
			Size codeTextSize = Size.Empty;
			if (codeTextCanvas != null)
			{
				codeTextSize = new Size(codeTextCanvas.ActualWidth, codeTextCanvas.ActualHeight);
			}
			else if (leftDigitsCanvas != null)
			{
				// With split EAN/UPC digits, the left group's size stands for the code text height
				// in the layout.
				codeTextSize = new Size(leftDigitsCanvas.ActualWidth, leftDigitsCanvas.ActualHeight);
			}

			neededSize = CalculateNeededSize(new Size(barcodeBounds.Width, barcodeBounds.Height), notesTextSize, codeTextSize, m_bi.Margin());

			// Bars start below the top margin plus the tallest text placed above them.
			yBarcode = Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.Margin().Top);
			yBarcode += CalculateTextHeight(notesTextSize, codeTextSize);
			Point barcodeOrigin = new Point(Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.Margin().Left), yBarcode);

			barsPath.SetValue(Canvas.LeftProperty, barcodeOrigin.X);
			barsPath.SetValue(Canvas.TopProperty, barcodeOrigin.Y);
			m_drawingCanvas.Children.Add(barsPath);

			if (m_bi.Symbology() == Symbology.MaxiCode)
			{
				// MaxiCode's bullseye is drawn as separate ellipses around the same origin as the
				// hexagons.
				DrawVerBox(ref m_drawingCanvas, barcodeOrigin);
			}

			if (m_bi.rendered)
			{
				// When the rendered flag is set, text decoded as UTF-8 from one resource byte
				// table is drawn in bold. It uses a font family named by another table, a random
				// color, and a pixel size of a third of the smaller bar dimension (bars 300 x 90
				// give 30), and it is centered over the bars.
				Canvas watermarkCanvas = DrawText(Encoding.UTF8.GetString(ResourceKeys.TrialMarkerBytes, 0, ResourceKeys.TrialMarkerBytes.Length),
					Alignment.AboveCenter, barcodeBounds.Width, new SolidColorBrush(Utilities.CreateRandomColor()), FontUnit.Pixel,
					Math.Min(barcodeBounds.Width, barcodeBounds.Height) / 3,
					new FontFamily(Encoding.UTF8.GetString(ResourceKeys.TrialNameBytes, 0, ResourceKeys.TrialNameBytes.Length)),
					FontStyles.Normal, FontWeights.Bold, FontStretches.Normal);

				watermarkCanvas.SetValue(Canvas.LeftProperty, barcodeOrigin.X + (barcodeBounds.Width - watermarkCanvas.ActualWidth) / 2);
				watermarkCanvas.SetValue(Canvas.TopProperty, barcodeOrigin.Y + (barcodeBounds.Height - watermarkCanvas.ActualHeight) / 2);

				m_drawingCanvas.Children.Add(watermarkCanvas);
			}

			if (m_bi.bearerBarApplied && m_bi.BearerBarStyle() != BearerBarStyle.None)
			{
				Size bearerBarSize = new Size();
				// Bearer bars cover both horizontal margins plus the bars, start at x 0, and have
				// exactly the bars' height at yBarcode.
				bearerBarSize.Width = Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.Margin().Left + m_bi.Margin().Right) + barcodeBounds.Width;
				bearerBarSize.Height = barcodeBounds.Height;
				System.Windows.Shapes.Path bearerBarPath = CreateBearerBar(bearerBarSize);
				if (bearerBarPath != null)
				{
					bearerBarPath.SetValue(Canvas.LeftProperty, 0.0);
					bearerBarPath.SetValue(Canvas.TopProperty, yBarcode);
					m_drawingCanvas.Children.Add(bearerBarPath);
				}
			}

			if (!m_drawInPrintMode)
			{
				// yOffset carries the height of any text above the bars so that below-bar items
				// are pushed down by it.
				yOffset = 0;
				double yStartMarker = 0;
				double yEndMarker = 0;
				double xStartMarker = 0;
				// The end marker is right-aligned one unit inside the total width; its own width
				// is subtracted when it is placed.
				double xEndMarker = neededSize.Width - 1;
				// textOffset is a small gap, derived from Resolution, kept between digit groups
				// and the guard bars.
				textOffset = Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.Resolution());
				xText = 0;
				yText = 0;

				if (m_bi.ShowData())
				{
					if (isEanUpcText)
					{
						if (TextIsOnTop())
						{
							yOffset = CalculateTextHeight(notesTextSize, codeTextSize);
						}

						// TextGap minus one module, clamped at zero, is how far the digit row is
						// pulled up from the bottom of the bars.
						double textGap = Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.TextGap() - m_bi.ModuleWidth());
						if (textGap < 0)
						{
							textGap = 0;
						}

						// Example with a 1:1 unit: top and bottom margins 5, bar height 60,
						// TextGap 3, ModuleWidth 1 give textGap 2 and yText 5+5+60-2 = 68.
						yText = Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.Margin().Top + m_bi.Margin().Bottom);
						if (!isShrinkWrappingBlankFromCenter)
						{
							yText += barcodeBounds.Height - textGap;
						}

						if (firstDigitCanvas != null)
						{
							if (m_bi.SubsetFixed())
							{
								// In subset-fixed mode the leading digit is pushed right by half
								// its canvas width. Otherwise it is moved left of the bars by half
								// its width plus textOffset, measured from the left margin.
								xText = firstDigitCanvas.ActualWidth / 2;
							}
							else
							{
								xText = Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.Margin().Left) - firstDigitCanvas.ActualWidth / 2 - textOffset;
							}
							firstDigitCanvas.SetValue(Canvas.LeftProperty, xText);
							firstDigitCanvas.SetValue(Canvas.TopProperty, yText + yOffset);
							m_drawingCanvas.Children.Add(firstDigitCanvas);
						}

						if (!isShrinkWrappingBlankFromCenter)
						{
							if (m_bi.Symbology() == Symbology.UpcE || m_bi.Symbology() == Symbology.UpcECCA || m_bi.Symbology() == Symbology.UpcECCB)
							{
								// UPC-E centers its single left group between the left and right
								// guards. The other types center it between the left and middle
								// guards, with textOffset subtracted on both sides of the span.
								xText = Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.Margin().Left) + m_bi.Drawing().GetLeftGuardEnd() + textOffset - (m_bi.Drawing().GetRightGuardStart() - m_bi.Drawing().GetLeftGuardEnd() - textOffset * 2 - leftDigitsCanvas.ActualWidth) / 2;
							}
							else
							{
								xText = Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.Margin().Left) + m_bi.Drawing().GetLeftGuardEnd() + textOffset - (m_bi.Drawing().GetMiddleGuardStart() - m_bi.Drawing().GetLeftGuardEnd() - textOffset * 2 - leftDigitsCanvas.ActualWidth) / 2;
							}
						}
						leftDigitsCanvas.SetValue(Canvas.LeftProperty, xText);
						leftDigitsCanvas.SetValue(Canvas.TopProperty, yText + yOffset);
						m_drawingCanvas.Children.Add(leftDigitsCanvas);

						if (!isShrinkWrappingBlankFromCenter)
						{
							if (m_bi.Symbology() == Symbology.UpcE || m_bi.Symbology() == Symbology.UpcECCA || m_bi.Symbology() == Symbology.UpcECCB)
							{
								// UPC-E's trailing digit goes outside the bars, past the right
								// guard. When subset-fixed with no supplement, it is shifted
								// further so it ends near the right margin edge.
								xText = Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.Margin().Left) + m_bi.Drawing().GetRightGuardEnd() + rightDigitsCanvas.ActualWidth / 2 + textOffset;
								if (m_bi.SubsetFixed() && m_bi.SupplementMode() == Supplement.None)
								{
									xText += Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.Margin().Right) - rightDigitsCanvas.ActualWidth - 1;
								}
							}
							else
							{
								// The right group is centered in the span from the middle guard
								// end to the right guard start.
								xText = Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.Margin().Left) + m_bi.Drawing().GetMiddleGuardEnd() - (m_bi.Drawing().GetRightGuardStart() - m_bi.Drawing().GetMiddleGuardEnd() - textOffset * 2 - rightDigitsCanvas.ActualWidth) / 2;
							}
						}
						rightDigitsCanvas.SetValue(Canvas.LeftProperty, xText);
						rightDigitsCanvas.SetValue(Canvas.TopProperty, yText + yOffset);
						m_drawingCanvas.Children.Add(rightDigitsCanvas);

						if (checkDigitCanvas != null)
						{
							if (!isShrinkWrappingBlankFromCenter)
							{
								// The UPC-A check digit follows the same rule as UPC-E's trailing
								// digit: outside the right guard, then pulled toward the right
								// margin edge when subset-fixed with no supplement.
								xText = Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.Margin().Left) + m_bi.Drawing().GetRightGuardEnd() + checkDigitCanvas.ActualWidth / 2 + textOffset;
								if (m_bi.SubsetFixed() && m_bi.SupplementMode() == Supplement.None)
								{
									xText += Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.Margin().Right) - checkDigitCanvas.ActualWidth - textOffset;
								}
							}
							checkDigitCanvas.SetValue(Canvas.LeftProperty, xText);
							checkDigitCanvas.SetValue(Canvas.TopProperty, yText + yOffset);
							m_drawingCanvas.Children.Add(checkDigitCanvas);
						}

						// Markers share the digit row's baseline unless a supplement later moves
						// the end marker.
						yStartMarker = yText + yOffset;
						yEndMarker = yText + yOffset;
					}
					else
					{
						if (CodeTextIsOnBottom())
						{
							if (TextIsOnTop())
							{
								yOffset += CalculateTextHeight(notesTextSize, codeTextSize);
							}
							// Below-bar code text sits under the bars and both vertical margins,
							// plus the height of any caption above.
							codeTextCanvas.SetValue(Canvas.TopProperty, Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.Margin().Top + m_bi.Margin().Bottom) + barcodeBounds.Height + yOffset);
						}
						else
						{
							codeTextCanvas.SetValue(Canvas.TopProperty, 0.0);
						}
						// For composite symbologies Left is left unset (0), because the canvas
						// width already includes both margins.
						if (!m_bi.CompositeEnabled())
						{
							codeTextCanvas.SetValue(Canvas.LeftProperty, Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.Margin().Left));
						}
						m_drawingCanvas.Children.Add(codeTextCanvas);
					}
				}

				if (supplementCanvas != null)
				{
					double supplementGap = 0;
					if (isEanUpcText)
					{
						// The supplement's bottom is raised from the bar bottom by TextGap minus
						// SupplementSpacing when digits are split, otherwise by ModuleWidth minus
						// SupplementSpacing.
						supplementGap = Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.TextGap() - m_bi.SupplementSpacing());
					}
					else
					{
						supplementGap = Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.ModuleWidth() - m_bi.SupplementSpacing());
					}

					if (!isShrinkWrappingBlankFromCenter)
					{
						// The supplement is centered horizontally over its own bars and placed so
						// its bottom edge is supplementGap above the bars' bottom.
						xText = Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.Margin().Left) + m_bi.Drawing().GetSupplementStart() + (m_bi.Drawing().GetSupplementEnd() - m_bi.Drawing().GetSupplementStart() - supplementCanvas.ActualWidth) / 2;
						yText = Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.Margin().Top) + (barcodeBounds.Height - supplementGap) - supplementCanvas.ActualHeight;
					}
					if (TextIsOnTop())
					{
						yText += CalculateTextHeight(notesTextSize, codeTextSize);
					}
					supplementCanvas.SetValue(Canvas.LeftProperty, xText);
					supplementCanvas.SetValue(Canvas.TopProperty, yText);
					m_drawingCanvas.Children.Add(supplementCanvas);

					// The end marker aligns with the supplement text instead of the digit row.
					yEndMarker = yText;
				}

				if (m_bi.SubsetFixed())
				{
					if (m_bi.Symbology() == Symbology.Ean13 || m_bi.Symbology() == Symbology.Ean8 || m_bi.Symbology() == Symbology.Ean99 || m_bi.Symbology() == Symbology.EanVelocity || m_bi.Symbology() == Symbology.Isbn || m_bi.Symbology() == Symbology.Ismn || m_bi.Symbology() == Symbology.Issn || m_bi.Symbology() == Symbology.Jan13 || m_bi.Symbology() == Symbology.Jan8 || m_bi.Symbology() == Symbology.UpcA || m_bi.Symbology() == Symbology.UpcE || m_bi.Symbology() == Symbology.Ean13CCA || m_bi.Symbology() == Symbology.Ean13CCB || m_bi.Symbology() == Symbology.Ean8CCA || m_bi.Symbology() == Symbology.Ean8CCB || m_bi.Symbology() == Symbology.UpcACCA || m_bi.Symbology() == Symbology.UpcACCB || m_bi.Symbology() == Symbology.UpcECCA || m_bi.Symbology() == Symbology.UpcECCB)
					{
						if (startMarkerTextBlock != null)
						{
							startMarkerTextBlock.SetValue(Canvas.LeftProperty, xStartMarker);
							startMarkerTextBlock.SetValue(Canvas.TopProperty, yStartMarker);
							m_drawingCanvas.Children.Add(startMarkerTextBlock);
						}
						if (endMarkerTextBlock != null)
						{
							// Subtracting the marker's width right-aligns it against
							// neededSize.Width - 1.
							xEndMarker -= endMarkerTextBlock.ActualWidth;
							endMarkerTextBlock.SetValue(Canvas.LeftProperty, xEndMarker);
							endMarkerTextBlock.SetValue(Canvas.TopProperty, yEndMarker);
							m_drawingCanvas.Children.Add(endMarkerTextBlock);
						}
					}
				}

				if (notesTextCanvas != null)
				{
					if (TextIsOnBottom())
					{
						if (CodeTextIsOnTop())
						{
							yOffset += CalculateTextHeight(notesTextSize, codeTextSize);
						}
						// A below-bar caption goes under the bars and both margins, and yOffset is
						// increased first if the code text sits above.
						notesTextCanvas.SetValue(Canvas.TopProperty, Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.Margin().Top + m_bi.Margin().Bottom) + barcodeBounds.Height + yOffset);
					}
					else
					{
						notesTextCanvas.SetValue(Canvas.TopProperty, 0.0);
					}
					if (!m_bi.CompositeEnabled())
					{
						notesTextCanvas.SetValue(Canvas.LeftProperty, Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.Margin().Left));
					}
					m_drawingCanvas.Children.Add(notesTextCanvas);
				}
			}

			return neededSize;
		}

		return new Size();
	}

	/// <summary>
	/// Builds bearer bars as filled rectangles of BearerBarWidth thickness around a box of the
	/// given size. Top and bottom bars are always added, and the Frame style adds the sides. All
	/// four are clockwise, so with the Nonzero fill rule their overlapping corners fill solidly
	/// without holes. Any exception yields null, which the caller checks for.
	/// </summary>
	internal System.Windows.Shapes.Path CreateBearerBar(Size canvasSize)
	{
		try
		{
			// BearerBarWidth converted to pixels
			double bearerBarHeight = Utilities.ConvertBarcodeUnit(m_bi.Unit(), m_bi.BearerBarWidth());

			Rect barBoxTop = new Rect(0, 0, canvasSize.Width, bearerBarHeight);
			Rect barBoxBottom = new Rect(0, canvasSize.Height - bearerBarHeight, canvasSize.Width, bearerBarHeight);
			Rect barBoxLeft = new Rect(0, 0, bearerBarHeight, canvasSize.Height);
			Rect barBoxRight = new Rect(canvasSize.Width - bearerBarHeight, 0, bearerBarHeight, canvasSize.Height);

			PathGeometry path = new PathGeometry();

			path.FillRule = FillRule.Nonzero;

			path.Figures.Add(CreatePathFigure(barBoxTop, true));
			path.Figures.Add(CreatePathFigure(barBoxBottom, true));

			if (m_bi.BearerBarStyle() == BearerBarStyle.Frame)
			{
				path.Figures.Add(CreatePathFigure(barBoxLeft, true));
				path.Figures.Add(CreatePathFigure(barBoxRight, true));
			}

			System.Windows.Shapes.Path p = new System.Windows.Shapes.Path();
			p.StrokeThickness = 0;
			p.Fill = new SolidColorBrush(m_bi.ForegroundColor());
			p.Data = path;

			return p;
		}
		catch { return null; }
	}

	/// <summary>
	/// MICR E-13B is drawn from glyph outlines per character. Every other symbology contributes one
	/// figure per enabled bar, a hexagon for MaxiCode and a rectangle otherwise. A null or empty
	/// bar list yields an empty geometry.
	/// </summary>
	internal PathGeometry BuildBarGeometry()
	{
		if (m_bi.Symbology() == Symbology.MICRE13B)
		{
			return CreateMicrCodePath(m_bi.Drawing().Bars(), m_bi.Data());
		}
		else
		{
			PathGeometry biPath = new PathGeometry();
			if (m_bi.Drawing().Bars() != null && m_bi.Drawing().Bars().Count > 0)
			{
				int iCount = m_bi.Drawing().Bars().Count;
				for (int i = 0; i < iCount; i++)
				{
					if (m_bi.Drawing().Bars()[i].GetEnabled())
					{
						if (m_bi.Symbology() == Symbology.MaxiCode)
						{
							biPath.Figures.Add(CreatePathFigureMaxiCodeHexagon(m_bi.Drawing().Bars()[i]));
						}
						else
						{
							biPath.Figures.Add(CreatePathFigure(m_bi.Drawing().Bars()[i]));
						}
					}
				}
			}

			return biPath;
		}
	}

	/// <summary>
	/// IsFilled follows the bar's enabled flag; BuildBarGeometry only passes enabled bars, so its
	/// figures are always filled.
	/// </summary>
	private PathFigure CreatePathFigure(BoundingRect gf)
	{
		return CreatePathFigure(new Rect(gf.GetLeft(), gf.GetTop(), gf.GetWidth(), gf.GetHeight()), gf.GetEnabled());
	}

	/// <summary>
	/// Traces the rectangle clockwise from the top-left corner; IsClosed adds the fourth edge back
	/// to the start.
	/// </summary>
	private PathFigure CreatePathFigure(Rect geometry, bool isFilled)
	{
		PathFigure pf = new PathFigure();
		pf.IsFilled = isFilled;
		pf.IsClosed = true;
		pf.StartPoint = new Point(geometry.X, geometry.Y);

		LineSegment seg1 = new LineSegment();
		seg1.Point = new Point(geometry.X + geometry.Width, geometry.Y);
		pf.Segments.Add(seg1);

		LineSegment seg2 = new LineSegment();
		seg2.Point = new Point(geometry.X + geometry.Width, geometry.Y + geometry.Height);
		pf.Segments.Add(seg2);

		LineSegment seg3 = new LineSegment();
		seg3.Point = new Point(geometry.X, geometry.Y + geometry.Height);
		pf.Segments.Add(seg3);

		return pf;
	}

	/// <summary>
	/// Pointy-topped hexagon inside the bar's top-left corner. The sine of 30 degrees is 0.5, so
	/// hyp is a quarter of the width. The total height sideOfHex + 2*hyp equals voffsetPixels,
	/// which makes each hexagon narrowestBarWidth wide and voffsetPixels tall.
	/// </summary>
	private PathFigure CreatePathFigureMaxiCodeHexagon(BoundingRect gf)
	{
		double narrowestBarWidth = Utilities.InchesToPixels(0.0346456693);
		double voffsetPixels = Utilities.InchesToPixels(0.0401574803);

		double hyp = narrowestBarWidth / 2 * Math.Sin(0.5235987755982988);
		double sideOfHex = voffsetPixels - 2 * hyp;

		PathFigure pf = new PathFigure();
		pf.IsFilled = gf.GetEnabled();
		pf.IsClosed = true;
		pf.StartPoint = new Point(gf.GetLeft() + narrowestBarWidth / 2, gf.GetTop());

		LineSegment segmentoH1 = new LineSegment();
		segmentoH1.Point = new Point(gf.GetLeft() + narrowestBarWidth, gf.GetTop() + hyp);
		pf.Segments.Add(segmentoH1);

		LineSegment segmentoH2 = new LineSegment();
		segmentoH2.Point = new Point(gf.GetLeft() + narrowestBarWidth, gf.GetTop() + sideOfHex + hyp);
		pf.Segments.Add(segmentoH2);

		LineSegment segmentoH3 = new LineSegment();
		segmentoH3.Point = new Point(gf.GetLeft() + narrowestBarWidth /2, gf.GetTop() + sideOfHex + 2*hyp);
		pf.Segments.Add(segmentoH3);

		LineSegment segmentoH4 = new LineSegment();
		segmentoH4.Point = new Point(gf.GetLeft(), gf.GetTop() + sideOfHex + hyp);
		pf.Segments.Add(segmentoH4);

		LineSegment segmentoH5 = new LineSegment();
		segmentoH5.Point = new Point(gf.GetLeft(), gf.GetTop() + hyp);
		pf.Segments.Add(segmentoH5);

		return pf;
	}

	/// <summary>
	/// Asks PathBuilder to append glyph figures for character i of codeValue inside rectangle i.
	/// The data must therefore have at least as many characters as there are rectangles.
	/// </summary>
	private PathGeometry CreateMicrCodePath(List<BoundingRect> figures, string codeValue)
	{
		PathGeometry biPath = new PathGeometry();
		PathFigureCollection pfc = new PathFigureCollection();

		for (int i = 0; i < figures.Count; i++)
		{
			BoundingRect gf = figures[i];
			PathBuilder.BuildFigures(ref pfc,
				codeValue[i],
				new Rect(gf.GetLeft(), gf.GetTop(), gf.GetWidth(), gf.GetHeight()));
		}

		biPath.Figures = pfc;
		return biPath;
	}

	/// <summary>
	/// Draws three concentric unfilled rings of equal stroke. Their center lies 14.5 hexagon widths
	/// right of the origin, and 8.5 row offsets plus 8 hexagon sides below it, using the same
	/// hexagon measures as CreatePathFigureMaxiCodeHexagon.
	/// </summary>
	private void DrawVerBox(ref Canvas drawingCanvas, Point origin)
	{
		double narrowestBarWidth = Utilities.InchesToPixels(0.0346456693);
		double voffsetPixels = Utilities.InchesToPixels(0.0401574803);
		double hyp = narrowestBarWidth / 2 * Math.Sin(0.5235987755982988);
		double sideOfHex = voffsetPixels - 2 * hyp;

		double centerY = origin.Y + 8.5 * voffsetPixels + 8 * sideOfHex;
		double centerX = origin.X + 14.5 * narrowestBarWidth;

		Ellipse outerCircle = new Ellipse();
		outerCircle.Fill = null;
		outerCircle.StrokeThickness = Utilities.InchesToPixels(0.026377953588962555);
		outerCircle.Stroke = new SolidColorBrush(m_bi.ForegroundColor());
		double pixs;
		pixs = Utilities.InchesToPixels(0.30472439527511597);
		outerCircle.Width = pixs;
		outerCircle.Height = pixs;
		outerCircle.SetValue(Canvas.LeftProperty, centerX - outerCircle.Width / 2);
		outerCircle.SetValue(Canvas.TopProperty, centerY - outerCircle.Height / 2);


		drawingCanvas.Children.Add(outerCircle);


		Ellipse middleCircle = new Ellipse();
		middleCircle.Fill = null;
		middleCircle.StrokeThickness = Utilities.InchesToPixels(0.026377953588962555);
		middleCircle.Stroke = new SolidColorBrush(m_bi.ForegroundColor());
		pixs = Utilities.InchesToPixels(0.19921259582042694);
		middleCircle.Width = pixs;
		middleCircle.Height = pixs;
		middleCircle.SetValue(Canvas.LeftProperty, centerX - middleCircle.Width / 2);
		middleCircle.SetValue(Canvas.TopProperty, centerY - middleCircle.Height / 2);


		drawingCanvas.Children.Add(middleCircle);

		Ellipse innerCircle = new Ellipse();
		innerCircle.Fill = null;
		innerCircle.StrokeThickness = Utilities.InchesToPixels(0.026377953588962555);
		innerCircle.Stroke = new SolidColorBrush(m_bi.ForegroundColor());
		pixs = Utilities.InchesToPixels(0.09291338920593262);
		innerCircle.Width = pixs;
		innerCircle.Height = pixs;
		innerCircle.SetValue(Canvas.LeftProperty, centerX - innerCircle.Width / 2);
		innerCircle.SetValue(Canvas.TopProperty, centerY - innerCircle.Height / 2);


		drawingCanvas.Children.Add(innerCircle);
	}

	private Canvas DrawText(string strText, Alignment textAlign, double boundsWidth, System.Windows.Media.Brush textBrush, FontUnit fntUnit, double fntSize, FontFamily fntFamily, FontStyle fntStyle, FontWeight fntWeight, FontStretch fntStretch)
	{
		// Justified text with two or more characters is spread across boundsWidth character by
		// character; a single character falls through and is centered.
		if (textAlign == Alignment.AboveJustify || textAlign == Alignment.BelowJustify)
		{
			if (strText != null && strText.Length > 1)
			{
				return CreateMultiLineText(strText, boundsWidth, textBrush, fntUnit, fntSize, fntFamily, fntStyle, fntWeight, fntStretch);
			}				
		}

		TextBlock txtBlock = this.DrawText(strText, textBrush, fntUnit, fntSize, fntFamily, fntStyle, fntWeight, fntStretch);

		Canvas c = new Canvas();
		// A zero bounds width sizes the canvas to the text itself, which the EAN/UPC leading and
		// check digits rely on.
		if (boundsWidth == 0)
		{
			c.Width = txtBlock.ActualWidth;
		}
		else
		{
			c.Width = boundsWidth;
		}
		c.Height = txtBlock.ActualHeight;

		double x = 0;
		switch (textAlign)
		{
			case Alignment.BelowCenter:
			case Alignment.AboveCenter:
			case Alignment.AboveJustify:
			case Alignment.BelowJustify:
				// Center example: bounds 100 and text 40 give x 30; right alignment gives 60. With
				// bounds 0 the centered x is -20, so the text's center sits on the canvas's left
				// edge. Left alignments keep x 0.
				x = ((boundsWidth - txtBlock.ActualWidth) / 2);
				break;
			case Alignment.AboveRight:
			case Alignment.BelowRight:
				x = (boundsWidth - txtBlock.ActualWidth);                    
				break;
		}
		txtBlock.SetValue(Canvas.LeftProperty, x);            			

		c.Children.Add(txtBlock);

		return c;
	}		

	/// <summary>
	/// ISBT 128 layout for the donation number structure, or any structure flagged with a check
	/// digit: main text, an optional small rotated pair of characters, then the last character in a
	/// bordered box. All other structures use plain DrawText.
	/// </summary>
	private Canvas DrawIsbt128Text(string strText, Alignment textAlign, double boundsWidth, System.Windows.Media.Brush textBrush, FontUnit fntUnit, double fntSize, FontFamily fntFamily, FontStyle fntStyle, FontWeight fntWeight, FontStretch fntStretch)
	{
		TextBlock txtBlock;
		double x;

		int structureIndex = (int)m_bi.Isbt128Structure();

		if (m_bi.Isbt128Structure() == Isbt128DataStructure.DS001_DonationIdentificationNumber || Isbt128Barcode.hasCheckDigit[structureIndex])
		{
			Canvas c2 = new Canvas();

			// Width of a fixed string-table text, used only as horizontal spacing between the
			// parts.
			TextBlock TwoA = DrawText(StringTable.GetString(1554889625), textBrush, fntUnit, fntSize, fntFamily, fntStyle, fntWeight, fntStretch);

			TextBlock TUp = null;

			double rta = 1;

			if (m_bi.Isbt128Structure() == Isbt128DataStructure.DS001_DonationIdentificationNumber)
			{
				// For the donation number, the first 15 characters form the main text and
				// characters 16 and 17 become the rotated pair, so the text must be at least 18
				// characters long.
				txtBlock = DrawText(strText.Substring(0, 15), textBrush, fntUnit, fntSize, fntFamily, fntStyle, fntWeight, fntStretch);

				string ASText = strText.Substring(16,2);

				TUp = DrawText(ASText, textBrush, fntUnit, fntSize, fntFamily, fntStyle, fntWeight, fntStretch);

				// rta scales the pair so its width matches the font size in pixels.
				rta = Utilities.ConvertFontUnit(fntUnit, fntSize) / TUp.ActualWidth;
			}
			else
			{
				// For other structures the last two characters are left out of the main text, and
				// the last one is shown boxed instead.
				txtBlock = DrawText(strText.Substring(0, strText.Length - 2), textBrush, fntUnit, fntSize, fntFamily, fntStyle, fntWeight, fntStretch);
			}

			string ChText = strText.Substring(strText.Length-1,1);

			Border borderDraw = new Border();
			borderDraw.BorderThickness = new Thickness(1);
			borderDraw.BorderBrush = textBrush;
			borderDraw.Padding = new Thickness(2);
			TextBlock TCh = DrawText(ChText, textBrush, fntUnit, fntSize, fntFamily, fntStyle, fntWeight, fntStretch);
			borderDraw.Child = TCh;


			double wA=0;

			// Raising the box by its bottom padding plus its top border keeps the boxed character
			// roughly level with the main text.
			borderDraw.SetValue(Canvas.TopProperty, -(borderDraw.Padding.Bottom + borderDraw.BorderThickness.Top));

			txtBlock.SetValue(Canvas.LeftProperty, 0.0);                    

			if (m_bi.Isbt128Structure() == Isbt128DataStructure.DS001_DonationIdentificationNumber)
			{
				c2.Children.Add(txtBlock);

				TranslateTransform pttA = new TranslateTransform();
				// The pair is scaled, rotated 90 degrees and then moved right past the main text
				// plus two spacing widths, all scaled by rta.
				pttA.X = txtBlock.ActualWidth + TwoA.ActualWidth * 2 * rta;
				ScaleTransform scaleA = new ScaleTransform();
				scaleA.ScaleX = rta;
				scaleA.ScaleY = rta;
				RotateTransform rotateA = new RotateTransform();
				rotateA.Angle = 90;
				rotateA.CenterX = 0.5;
				rotateA.CenterY = 0.5;

				TransformGroup grA = new TransformGroup();
				grA.Children.Add(scaleA);
				grA.Children.Add(rotateA);
				grA.Children.Add(pttA);
				TUp.RenderTransform = grA;

				c2.Children.Add(TUp);

				// Running width up to the box: the main text, then spacing, the rotated pair and
				// spacing again, each scaled by rta.
				wA = txtBlock.ActualWidth + TwoA.ActualWidth * rta + TUp.ActualWidth * rta + TwoA.ActualWidth * rta;
			}
			else
			{						
				c2.Children.Add(txtBlock);
				wA = txtBlock.ActualWidth + TwoA.ActualWidth;
			}

			borderDraw.SetValue(Canvas.LeftProperty, wA);
			c2.Children.Add(borderDraw);

			c2.Width = wA + TCh.ActualWidth + borderDraw.Padding.Left + borderDraw.Padding.Right + borderDraw.BorderThickness.Left + borderDraw.BorderThickness.Right;
			c2.Height = TCh.ActualHeight + borderDraw.Padding.Bottom + borderDraw.BorderThickness.Left + borderDraw.BorderThickness.Left;

			x = 0.0;
			switch (textAlign)
			{
				case Alignment.BelowCenter:
				case Alignment.AboveCenter:
				case Alignment.AboveJustify:
				case Alignment.BelowJustify:
					x = (boundsWidth - c2.ActualWidth) / 2;
					break;
				case Alignment.AboveRight:
				case Alignment.BelowRight:
					x = boundsWidth - c2.ActualWidth;
					break;
			}

			// Alignment is applied by shifting each child's Left, because the whole group is built
			// from x 0.
			if (x != 0)
			{
				foreach (UIElement child in c2.Children)
				{
					double x_child = (double)child.GetValue(Canvas.LeftProperty) + x;
					child.SetValue(Canvas.LeftProperty, x_child);
				}
			}

			return c2;
		}
		else
		{
			return DrawText(strText, textAlign, boundsWidth, textBrush, fntUnit, fntSize, fntFamily, fntStyle, fntWeight, fntStretch);
		}
	}		

	/// <summary>
	/// Builds a marker text block from one of two string-table entries, the end marker or the start
	/// marker.
	/// </summary>
	private TextBlock DrawText(bool isEndMarker, System.Windows.Media.Brush textBrush, FontUnit fntUnit, double fntSize, FontFamily fntFamily, FontStyle fntStyle, FontWeight fntWeight, FontStretch fntStretch)
	{
		string strTemp = (isEndMarker) ? StringTable.GetString(1554887508) : StringTable.GetString(1554887500);
		return DrawText(strTemp, textBrush, fntUnit, fntSize, fntFamily, fntStyle, fntWeight, fntStretch);
	}

	private TextBlock DrawText(string strText, System.Windows.Media.Brush textBrush, FontUnit fntUnit, double fntSize, FontFamily fntFamily, FontStyle fntStyle, FontWeight fntStretch, FontStretch fntWeight)
	{

		//if code text font size has been specified then use it
		double fnt;
		// A non-positive size falls back to 8 points, with the unit forced to Point, so text is
		// always visible.
		if (fntSize>0)
		{
			fnt = fntSize;
		}
		else
		{
			fnt = 8d;
		}

		FontUnit fntUnitLocal;
		if (fntSize>0)
		{
			fntUnitLocal = fntUnit;
		}
		else
		{
			fntUnitLocal = FontUnit.Point;
		}


		TextBlock txtBlock = new TextBlock();

		txtBlock.FontFamily = fntFamily;
		// ConvertFontUnit turns the chosen unit and size into the value TextBlock.FontSize takes.
		txtBlock.FontSize = Utilities.ConvertFontUnit(fntUnitLocal, fnt);				
		txtBlock.FontStretch = fntWeight;
		txtBlock.FontStyle = fntStyle;
		txtBlock.FontWeight = fntStretch;
		txtBlock.Foreground = textBrush;
		txtBlock.Text = strText;

		return txtBlock;
	}

	/// <summary>
	/// Returns one text block for every char of a string
	/// </summary>
	/// <param name="strText">String to represent</param>
	/// <returns>List of text blocks, one for every char in strText</returns>
	private List<TextBlock> DrawSpecialTxt(string strText, System.Windows.Media.Brush textBrush, FontUnit fntUnit, double fntSize, FontFamily fntFamily, FontStyle fntStyle, FontWeight fntStretch, FontStretch fntWeight)
	{
		List<TextBlock> specialTxtBlockList = new List<TextBlock>();

		for (int i = 0; i < strText.Length; i++)
		{					
				// Blocks are added in string order, so index i matches character i, which
				// CreateMultiLineText relies on.
				specialTxtBlockList.Add(DrawText(strText[i].ToString(), textBrush, fntUnit, fntSize, fntFamily, fntStyle, fntStretch, fntWeight));					
		}
		return specialTxtBlockList;
	}

	/// <summary>
	/// Splits the text into lines at a string-table separator or at newlines, then places every
	/// character separately. The gap between characters makes each line fill exactly w. Null or
	/// empty text gives an empty canvas.
	/// </summary>
	internal Canvas CreateMultiLineText(string strText, double w, System.Windows.Media.Brush textBrush, FontUnit fntUnit, double fntSize, FontFamily fntFamily, FontStyle fntStyle, FontWeight fntStretch, FontStretch fntWeight)
	{
		if (string.IsNullOrEmpty(strText))
		{
			return new Canvas();
		}
		else
		{
			string strText2 = strText;
			string[] lines = strText2.Split(new string[] { StringTable.GetString(1554887516), Environment.NewLine }, StringSplitOptions.None);

			int maxCharsPerLine=0;
			for (int row2 = 0; row2 < lines.Length; row2++)
			{
				maxCharsPerLine = Math.Max(maxCharsPerLine, lines[row2].Length);
			}

			// Grids are sized by the longest line; cells past a shorter line's end stay null and
			// are skipped when placing.
			string[,] mChars = new string[lines.Length, maxCharsPerLine];
			Size[,] mSizes = new Size[lines.Length, maxCharsPerLine];
			TextBlock[,] mTextBlocks = new TextBlock[lines.Length, maxCharsPerLine];


			double[] charSpan = new double[lines.Length];

			double sumOfWidth=0;
			double spaceDiff=0;

			double xText=0;
			double yText=0;

			for (int row = 0; row < lines.Length; row++)
			{
				string currentLine = lines[row];
				List<TextBlock> tblist = this.DrawSpecialTxt(currentLine, textBrush, fntUnit, fntSize, fntFamily, fntStyle, fntStretch, fntWeight);					

				for (int col = 0; col < tblist.Count; col++)
				{
					string currentChar = currentLine.Substring(col,1);
					Size size = new Size(tblist[col].ActualWidth, tblist[col].ActualHeight);
					sumOfWidth = sumOfWidth + size.Width;
					mChars[row, col] = currentChar;
					mSizes[row, col] = size;
					mTextBlocks[row, col] = tblist[col];
				}

				spaceDiff = w-sumOfWidth;
				if (currentLine.Length>1)
				{
					// Example: w 60 and four characters 9 wide each leave 24, so the gap is 8 and
					// the characters start at 0, 17, 34 and 51, ending at 60.
					charSpan[row] = spaceDiff/ (currentLine.Length-1); 
				}
				else
				{
					// A single character gets half the leftover on each side. A width of 10 in 60
					// gives 25, centering it. An empty line also lands here and simply draws
					// nothing.
					charSpan[row] = spaceDiff/2;
				}

				sumOfWidth=0;
			}

			xText=0;
			yText=0;

			// Line height comes from measuring a fixed string-table sample, so every line gets the
			// same height whatever characters it holds.
			double twos = this.DrawText(StringTable.GetString(1554887524), textBrush, fntUnit, fntSize, fntFamily, fntStyle, fntStretch, fntWeight).ActualHeight;
			Canvas c = new Canvas();
			c.Width = w;
			c.Height = lines.Length*twos;

			for (int row = 0; row < lines.Length; row++)
			{					
				if (lines[row].Length==1){
					xText=xText + charSpan[row];
				}

				for (int col = 0; col < mChars.GetLength(1); col++)
				{
					TextBlock tb = mTextBlocks[row, col];
					if (tb != null)
					{
						tb.SetValue(Canvas.LeftProperty, xText);
						tb.SetValue(Canvas.TopProperty, yText);
						c.Children.Add(tb);
						xText=xText + mSizes[row, col].Width + charSpan[row];
					}
				}

				xText = 0;
				yText = yText + twos;
			}

			return c;
		}
	}

	/// <summary>
	/// Total size is the bars plus all four margins, plus the tallest text above and the tallest
	/// text below. Example with a 1:1 unit: bars 200 x 80, margins 10, a caption of 12 above and
	/// code text of 14 below give 220 x 126.
	/// </summary>
	private Size CalculateNeededSize(Size barcodeSize, Size notesTextSize, Size codeTextSize, Thickness quietZones)
	{        
		double w = barcodeSize.Width;
		double h = barcodeSize.Height;

		w = w + Utilities.ConvertBarcodeUnit(m_bi.Unit(), quietZones.Left + quietZones.Right);
		h = h + Utilities.ConvertBarcodeUnit(m_bi.Unit(), quietZones.Top + quietZones.Bottom);

		h = h + this.CalculateTextHeight(notesTextSize, codeTextSize);
		h = h + this.CalculateCodeHeight(notesTextSize, codeTextSize);

		return new Size(w, h);
	}

	/// <summary>
	/// Height of the band above the bars: the larger of the caption and the code text, not their
	/// sum. For composite symbologies, code text counts only for names ending in one of three table
	/// suffixes, GS1DataMatrix, or when extra text is set.
	/// </summary>
	private double CalculateTextHeight(Size notesTextSize, Size codeTextSize)
	{
		double textHeight = 0;
		double codeHeight = 0;

		if (this.TextIsOnTop() && !notesTextSize.IsEmpty)
		{
			textHeight = notesTextSize.Height;
		}

		if (this.CodeTextIsOnTop() && !codeTextSize.IsEmpty)
		{
			if(m_bi.IsCompositeSymbology())
			{
				string listSymbs = m_bi.Symbology().ToString();
				if (listSymbs.EndsWith(StringTable.GetString(1554887550)) || listSymbs.EndsWith(StringTable.GetString(1554886784)) || 
					listSymbs.EndsWith(StringTable.GetString(1554886794)) || m_bi.Symbology()==Symbology.GS1DataMatrix)
				{
					codeHeight = codeTextSize.Height;
				}
				else
					if(m_bi.ExtraText()!=null && m_bi.ExtraText().Length>0)
					{
						codeHeight = codeTextSize.Height;
					}
			}
			else
			{
				codeHeight = codeTextSize.Height;
			}
		}


		return Math.Max(textHeight, codeHeight);
	}

	/// <summary>
	/// Mirror of CalculateTextHeight for the band below the bars, with the same composite rule; the
	/// two must stay in step with the placement code in RenderBarcode.
	/// </summary>
	private double CalculateCodeHeight(Size notesTextSize, Size codeTextSize)
	{
		double textHeight = 0;
		double codeHeight = 0;

		if (this.TextIsOnBottom() && !notesTextSize.IsEmpty)
		{
			textHeight = notesTextSize.Height;
		}

		if (this.CodeTextIsOnBottom() && !codeTextSize.IsEmpty)
		{
			if(m_bi.IsCompositeSymbology())
			{
				string listSymbs = m_bi.Symbology().ToString();
				if (listSymbs.EndsWith(StringTable.GetString(1554887550)) || listSymbs.EndsWith(StringTable.GetString(1554886784)) || 
					listSymbs.EndsWith(StringTable.GetString(1554886794)) || m_bi.Symbology()==Symbology.GS1DataMatrix)
				{
					codeHeight = codeTextSize.Height;
				}
				else
					if(m_bi.ExtraText()!=null && m_bi.ExtraText().Length>0)
						{
							codeHeight = codeTextSize.Height;
						}
			}
			else
			{
				codeHeight = codeTextSize.Height;
			}				
		}

		return Math.Max(textHeight, codeHeight);
	}

	/// <summary>
	/// True only when a caption exists and its alignment is one of the four Above values.
	/// </summary>
	private bool TextIsOnTop()
	{
		if (m_bi.WatermarkText() != null && m_bi.WatermarkText().Length > 0)
		{
			if (m_bi.ActualTextAlignment() == Alignment.AboveCenter || 
				m_bi.ActualTextAlignment() == Alignment.AboveLeft || 
				m_bi.ActualTextAlignment() == Alignment.AboveRight ||
				m_bi.ActualTextAlignment() == Alignment.AboveJustify)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True only when the barcode has data and the code text alignment is one of the four Above
	/// values; ShowData is not consulted.
	/// </summary>
	private bool CodeTextIsOnTop()
	{
		if (m_bi.Data() != null && m_bi.Data().Length > 0)            
		{
			if (m_bi.TextAlignment() == Alignment.AboveCenter ||
				m_bi.TextAlignment() == Alignment.AboveLeft ||
				m_bi.TextAlignment() == Alignment.AboveRight ||
				m_bi.TextAlignment() == Alignment.AboveJustify)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True only when a caption exists and its alignment is one of the four Below values.
	/// </summary>
	private bool TextIsOnBottom()
	{
		if (m_bi.WatermarkText() != null && m_bi.WatermarkText().Length > 0)
		{
			if (m_bi.ActualTextAlignment() == Alignment.BelowCenter ||
				m_bi.ActualTextAlignment() == Alignment.BelowLeft ||
				m_bi.ActualTextAlignment() == Alignment.BelowRight||
				m_bi.ActualTextAlignment() == Alignment.BelowJustify)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True only when the barcode has data and the code text alignment is one of the four Below
	/// values.
	/// </summary>
	private bool CodeTextIsOnBottom()
	{
		if (m_bi.Data() != null && m_bi.Data().Length > 0)            
		{
			if (m_bi.TextAlignment() == Alignment.BelowCenter ||
				m_bi.TextAlignment() == Alignment.BelowLeft ||
				m_bi.TextAlignment() == Alignment.BelowRight ||
				m_bi.TextAlignment() == Alignment.BelowJustify)
			{
				return true;
			}
		}
		return false;
	}

	#endregion
}
