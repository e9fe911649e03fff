/*
 * Holds a barcode's position and size, plus two lists that callers fill directly: label strings
 * and text elements. BuildReport turns that state into a multi-line text block. The block has
 * fixed section headers, the four numbers, the joined labels when there are any, and one line per
 * element. The getters hand out the live list instances rather than copies.
 */
using System;
using System.Collections.Generic;
using System.Text;

#region Internal BarcodeLayout class
internal sealed class BarcodeLayout
{
    /// <summary>
    /// Text elements whose display texts form the report's [Segment] section, one per line, in list
    /// order.
    /// </summary>
    List<TextHolder> elements = new List<TextHolder>();
    /// <summary>
    /// Strings joined with single spaces into both the Code line and the HumanReadableText line of
    /// the report.
    /// </summary>
    List<string> labels = new List<string>();


    double left;
    double top;
    double width;
    double height;

    public BarcodeLayout(double left, double top, double width, double height)
    {
        this.left = left;
        this.top = top;
        this.width = width;
        this.height = height;
    }
    #region Properties

    /// <summary>
    /// Returns the list itself, not a copy, so labels that callers add through it show up in later
    /// BuildReport calls.
    /// </summary>
    public List<string> GetLabels()
    {
        return labels;
    }

    internal List<TextHolder> GetElements()
    {
        return elements;
    }

    public double GetHeight()
    {
        return height;
    }

    public void SetHeight(double value)
    {
        height = value;
    }

    public double GetWidth()
    {
        return width;
    }

    public void SetWidth(double value)
    {
        width = value;
    }

    public double GetTop()
    {
        return top;
    }

    public void SetTop(double value)
    {
        top = value;
    }

    public double GetLeft()
    {
        return left;
    }

    public void SetLeft(double value)
    {
        left = value;
    }

    /// <summary>
    /// Returns a text report with the position, size, labels and elements of the layout
    /// </summary>
    /// <returns></returns>
    public string BuildReport()
    {
        StringBuilder currentString = new StringBuilder("[Barcode Parameters]");
        currentString.Append(Environment.NewLine);
        currentString.Append("X,Y,W,H");
        currentString.Append(Environment.NewLine);
        currentString.Append("[Barcode Data]");
        currentString.Append(Environment.NewLine);
        currentString.Append(ResourceStrings.GetString(-1988606805));
        // Invariant culture keeps the decimal point fixed, so left 1.5 prints as "1.5" even where
        // the current culture would write "1,5". The four values are separated by single spaces.
        currentString.Append(left.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + top.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + width.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + height.ToString(System.Globalization.CultureInfo.InvariantCulture));
        currentString.Append(Environment.NewLine);

        int j;
        // With no labels, both the Code and HumanReadableText lines are left out. With labels
        // ["A","B"], each line ends in "A B", because a space is added only between items.
        if (GetLabels().Count > 0)
        {
            StringBuilder barcodesCodes = new StringBuilder(); ;
            int widthResult = GetLabels().Count;
            for (j = 0; j < widthResult; j++)
            {
                barcodesCodes.Append(GetLabels()[j]);
                if (j < widthResult - 1)
                    barcodesCodes.Append(" ");
            }
            string codesString = barcodesCodes.ToString();

            currentString.Append("Code: " + codesString);
            currentString.Append(Environment.NewLine);

            currentString.Append("HumanReadableText: " + codesString);
            currentString.Append(Environment.NewLine);
        }

        currentString.Append("[Segment]");
        currentString.Append(Environment.NewLine);

        int c = GetElements().Count;
        int i;

        // Element texts are separated by newlines with none after the last. With no elements, the
        // report ends with the newline after the [Segment] header.
        for (i = 0; i < c; i++)
        {
            TextHolder currentElement = elements[i];
            currentString.Append(currentElement.GetDisplayText());
            if (i < c - 1)
                currentString.Append(Environment.NewLine);
        }


        return currentString.ToString();
    }
    #endregion
}

#endregion
