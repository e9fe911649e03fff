using System.Collections.Generic;

/// <summary>
/// One closed outline of a MICR glyph (GlyphFactory): an ordered chain of line and arc entries.
/// Callers get the live list and edit it in place.
/// </summary>
internal sealed class SegmentGroup
{
	private List<RenderContext> elements = new List<RenderContext>();

	internal List<RenderContext> GetElements()
	{
		return elements;
	}
}
