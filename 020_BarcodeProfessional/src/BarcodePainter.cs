/*
 * Fills glyph outlines for a fixed set of characters onto a Graphics surface. DrawBarcodeSymbol
 * checks the character against a character set read from resources and asks GlyphFactory for
 * segment groups scaled to the x, y, w, h box. It then walks each group's elements, adding arc
 * elements through DrawArc and line elements through DrawLine to a single GraphicsPath. Each group
 * becomes its own figure, and the whole path is filled once and then disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

#region Symbology Implementation

/// <summary>
/// (Internal class)
/// </summary>
/// 
internal sealed class BarcodePainter
{
	/// <summary>
	/// Reads x, y, rx, ry and a selector from the element's arguments. The selector chooses the
	/// start angle and sweep, and shifts x and y so the 2·rx by 2·ry bounding box puts the arc's
	/// start at the given point. For example, selector 0 with x=10, y=20, rx=ry=5 gives the box
	/// (10,15,10,10), so the arc runs clockwise from (10,20) to (15,15).
	/// </summary>
	private static void DrawArc(GraphicsPath path, RenderContext v)
	{
		float x = Convert.ToSingle(v.GetArguments()[0]);
		float y = Convert.ToSingle(v.GetArguments()[1]);
		float rx = Convert.ToSingle(v.GetArguments()[2]);
		float ry = Convert.ToSingle(v.GetArguments()[3]);
		short sa = (short)v.GetArguments()[4];
		float startAngle = 0f;
		float sweepAngle = 90f;

		// Selectors 12–15 use a 45° sweep, and the negations for 13 and 15 act on that value; 8–11
		// double the sweep to 180°. Any selector outside 0–15 keeps start 0, sweep 90 and no
		// shift.
		if (sa == 12 || sa == 13 || sa == 14 || sa == 15)
			sweepAngle = 45f;


		if (sa== 0)
		{
			y -= ry;
			startAngle = 180f;
		}
		else if (sa== 1)
		{
			x -= rx;
			startAngle = 270f;
		}
		else if (sa== 2)
		{
			x -= (2f * rx);
			y -= ry;
			startAngle = 0f;
		}
		else if (sa== 3)
		{
			x -= rx;
			y -= (2f * ry);
			startAngle = 90f;
		}
		else if (sa== 4)
		{
			x -= rx;
			startAngle = 270f;
			// A negative sweep draws counterclockwise, so selectors 4–7 trace the same quarters as
			// 1, 2, 3 and 0 but in the opposite direction.
			sweepAngle *= -1f;
		}
		else if (sa== 5)
		{
			x -= (2f * rx);
			y -= ry;
			startAngle = 0f;
			sweepAngle *= -1f;
		}
		else if (sa== 6)
		{
			x -= rx;
			y -= (2f * ry);
			startAngle = 90f;
			sweepAngle *= -1f;
		}
		else if (sa== 7)
		{
			y -= ry;
			startAngle = 180f;
			sweepAngle *= -1f;
		}
		else if (sa== 8)
		{
			x -= rx;
			y -= (2f * ry);
			startAngle = 90f;
			sweepAngle *= 2f;
		}
		else if (sa== 9)
		{
			x -= rx;
			startAngle = 270f;
			sweepAngle *= 2f;

		}
		else if (sa== 10)
		{
			x -= (2f * rx);
			y -= ry;
			startAngle = 0f;
			sweepAngle *= 2f;

		}
		else if (sa== 11)
		{
			y -= ry;
			startAngle = 180f;
			sweepAngle *= 2f;
		}
		else if (sa == 12)
		{
			x -= (2f * rx);
			y -= ry;
			startAngle = 0f;
		}
		else if (sa == 13)
		{
			x -= rx;
			startAngle = 225f;
			sweepAngle *= -1f;
		}
		else if (sa == 14)
		{
			y -= ry;
			startAngle = 180f;
		}
		else if (sa == 15)
		{
			x -= rx;
			y -= (2f * ry);
			startAngle = 45;
			sweepAngle *= -1f;
		}
		
		// Within one figure GraphicsPath joins this arc to the previous segment, so element order
		// inside a group sets the outline.
		path.AddArc(x, y, rx * 2f, ry * 2f, startAngle, sweepAngle);
	}

	private static void DrawLine(GraphicsPath path, RenderContext v)
	{
		float x1 = Convert.ToSingle(v.GetArguments()[0]);
		float y1 = Convert.ToSingle(v.GetArguments()[1]);
		float x2 = Convert.ToSingle(v.GetArguments()[2]);
		float y2 = Convert.ToSingle(v.GetArguments()[3]);

		path.AddLine(x1, y1, x2, y2);
	}

	internal static void DrawBarcodeSymbol(System.Drawing.Graphics g, Brush brush, char c, float x, float y, float w, float h)
	{
		// Characters outside this set draw nothing. Characters inside it with no branch below
		// leave vl null and are skipped as well.
		if (ResourceStrings.GetString(2108192890).IndexOf(c) > -1)
		{
			
			List<SegmentGroup> vl = null;

			if (c == '0')
				vl = GlyphFactory.BuildFirstGlyph(x, y, w, h);

			else if (c == '1')
				vl = GlyphFactory.BuildSecondGlyph(x, y, w, h);

			else if (c == '2')
				vl = GlyphFactory.BuildThirdGlyph(x, y, w, h);

			else if (c == '3')
				vl = GlyphFactory.BuildFourthGlyph(x, y, w, h);

			else if (c == '4')
				vl = GlyphFactory.BuildFifthGlyph(x, y, w, h);

			else if (c == '5')
				vl = GlyphFactory.BuildSixthGlyph(x, y, w, h);

			else if (c == '6')
				vl = GlyphFactory.BuildSeventhGlyph(x, y, w, h);

			else if (c == '7')
				vl = GlyphFactory.BuildEighthGlyph(x, y, w, h);

			else if (c == '8')
				vl = GlyphFactory.BuildNinthGlyph(x, y, w, h);

			else if (c == '9')
				vl = GlyphFactory.BuildTenthGlyph(x, y, w, h);

			else if (c == 'B' || c == '#' || c == '$')
				vl = GlyphFactory.BuildEleventhGlyph(x, y, w, h);

			else if (c == 'C' || c == '@')
				vl = GlyphFactory.BuildTwelfthGlyph(x, y, w, h);

			else if (c == 'A' || c == '[' || c == ']' )
				vl = GlyphFactory.BuildThirteenthGlyph(x, y, w, h);

			else if (c == 'D' ||  c == '-' )
				vl = GlyphFactory.BuildFourteenthGlyph(x, y, w, h);

			
			if (vl != null)
			{
				int totalVectorsSets = vl.Count;
				GraphicsPath path = new GraphicsPath();
				try
				{
					int totalVectors = 0;
					RenderContext v = null;

					for (int j=0; j < totalVectorsSets; j++)
					{
						totalVectors = vl[j].GetElements().Count;
						for (int i=0; i < totalVectors; i++)
						{
							v = vl[j].GetElements()[i];
							if (v.GetStage() == RenderContext.RenderStage.Arc)
								DrawArc(path, v);
							else if (v.GetStage() == RenderContext.RenderStage.Line)
								DrawLine(path, v);
						}

						// Starts a new figure between groups so separate outlines are not joined
						// by a connecting line.
						if (j < totalVectorsSets - 1)
							path.StartFigure();
					}

					// Alternate (even-odd) filling leaves a figure that lies inside another one
					// unfilled, forming holes.
					path.FillMode = FillMode.Alternate;
					g.FillPath(brush, path);
				}
				finally
				{
					// Runs even if FillPath throws, so the path is always released.
					path.Dispose();
				}
			}

		}
	}

}

#endregion
