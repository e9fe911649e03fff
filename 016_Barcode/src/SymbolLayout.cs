/*
 * Holds a rectangle, a list of text lines and a list of layout elements, and writes them out as
 * one text block. The block has fixed header lines, then the rectangle as x y width height, then
 * the text lines joined by spaces under two headings. A repeated block follows for each line, and
 * then each element's own markup. Callers fill the lists through the getters, which return the
 * lists themselves.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
namespace Neodynamic.SDK.Barcode;

internal sealed class SymbolLayout
{
	private double x;

	private double y;

	private double width;

	private double height;

	private List<LayoutElement> elements = new List<LayoutElement>();

	private List<string> textLines = new List<string>();

	public SymbolLayout(double x, double y, double width, double height)
	{
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}

	public List<string> GetTextLines()
	{
		return this.textLines;
	}

	internal List<LayoutElement> GetElements()
	{
		return this.elements;
	}

	public double GetHeight()
	{
		return this.height;
	}

	public void SetHeight(double Value)
	{
		this.height = Value;
	}

	public double GetWidth()
	{
		return this.width;
	}

	public void SetWidth(double Value)
	{
		this.width = Value;
	}

	public double GetY()
	{
		return this.y;
	}

	public void SetY(double Value)
	{
		this.y = Value;
	}

	public double GetX()
	{
		return this.x;
	}

	public void SetX(double Value)
	{
		this.x = Value;
	}

	public string BuildPostScript()
	{
		StringBuilder stringBuilder = new StringBuilder(ResourceStrings.GetString(-1709337688));
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(ResourceStrings.GetString(-1709337722));
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(ResourceStrings.GetString(-1709338036));
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(ResourceStrings.GetString(-1709338077));
		// Uses the invariant culture so that a period is always the decimal separator.
		double value = this.x;
		stringBuilder.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		stringBuilder.Append(' ');
		value = this.y;
		stringBuilder.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		stringBuilder.Append(' ');
		value = this.width;
		stringBuilder.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		stringBuilder.Append(' ');
		value = this.height;
		stringBuilder.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		stringBuilder.Append(Environment.NewLine);
		// With no text lines, this block and the per-line loop below are skipped, but the fixed
		// line appended between them is always written.
		if (this.GetTextLines().Count > 0)
		{
			StringBuilder lineBuilder = new StringBuilder();
			int lineCount = this.GetTextLines().Count;
			for (int i = 0; i < lineCount; i++)
			{
				lineBuilder.Append(this.GetTextLines()[i]);
				if (i < lineCount - 1)
				{
					lineBuilder.Append(' ');
				}
			}
			// The joined line is written twice, each time after a different resource string.
			string str = lineBuilder.ToString();
			stringBuilder.Append(ResourceStrings.GetString(-1709338087));
			stringBuilder.Append(str);
			stringBuilder.Append(Environment.NewLine);
			stringBuilder.Append(ResourceStrings.GetString(-1709337871));
			stringBuilder.Append(str);
			stringBuilder.Append(Environment.NewLine);
		}
		stringBuilder.Append(ResourceStrings.GetString(-1709337873));
		stringBuilder.Append(Environment.NewLine);
		int lineIndex = 0;
		while (lineIndex < this.GetTextLines().Count)
		{
			// The line's text appears twice in its block, at the start and at the end before
			// different closing text. The lines in between are the same for every text line.
			stringBuilder.Append(ResourceStrings.GetString(-1709363673) + this.GetTextLines()[lineIndex] + ResourceStrings.GetString(-1709367489));
			stringBuilder.Append(Environment.NewLine);
			stringBuilder.Append(ResourceStrings.GetString(-1709337917));
			stringBuilder.Append(Environment.NewLine);
			stringBuilder.Append('{');
			stringBuilder.Append(Environment.NewLine);
			stringBuilder.Append(ResourceStrings.GetString(-1709337921));
			stringBuilder.Append(Environment.NewLine);
			stringBuilder.Append(ResourceStrings.GetString(-1709337232));
			stringBuilder.Append(Environment.NewLine);
			stringBuilder.Append(ResourceStrings.GetString(-1709337217));
			stringBuilder.Append(Environment.NewLine);
			stringBuilder.Append(ResourceStrings.GetString(-1709337275));
			stringBuilder.Append(Environment.NewLine);
			stringBuilder.Append(ResourceStrings.GetString(-1709337289));
			stringBuilder.Append(Environment.NewLine);
			stringBuilder.Append(ResourceStrings.GetString(-1709363673) + this.GetTextLines()[lineIndex] + ResourceStrings.GetString(-1709337311));
			stringBuilder.Append(Environment.NewLine);
			lineIndex++;
		}
		// elementCount is read once, and newlines go only between elements. The output therefore
		// ends with the last element's markup, or with the newline after the text section when
		// there are no elements.
		for (int elementCount = this.GetElements().Count, i = 0; i < elementCount; i++)
		{
			LayoutElement element = this.elements[i];
			stringBuilder.Append(element.BuildMarkup());
			if (i < elementCount - 1)
			{
				stringBuilder.Append(Environment.NewLine);
			}
		}
		return stringBuilder.ToString();
	}
}
