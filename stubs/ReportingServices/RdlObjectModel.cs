// Stand-in for the report definition (RDL) object model of SQL Server Reporting Services, which is
// not to be had here: the style, expression, size, colour and custom-data types that the barcode
// report item (part 015) reads and writes, with only the members it calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace Microsoft.ReportingServices.RdlObjectModel
{
    public enum SizeTypes { Inch, Cm, Mm, Point, Pica }

    public enum TextAlignments { Default, General, Left, Center, Right }

    public enum VerticalAlignments { Default, Top, Middle, Bottom }

    public enum BorderStyles { Default, None, Dotted, Dashed, Solid, Double }

    public enum FontWeights { Default, Thin, ExtraLight, Light, Normal, Medium, SemiBold, Bold, ExtraBold, Heavy }

    public enum FontStyles { Default, Normal, Italic }

    public enum TextDecorations { Default, None, Underline, Overline, LineThrough }

    /// <summary>A length with its unit, as RDL writes it ("1.5in", "10pt", "2cm").</summary>
    public struct ReportSize
    {
        static readonly string[] Units = { "in", "cm", "mm", "pt", "pc" };
        static readonly double[] PerInch = { 1.0, 2.54, 25.4, 72.0, 6.0 };

        public ReportSize(double value, SizeTypes type) { Value = value; Type = type; }

        public double Value { get; set; }
        public SizeTypes Type { get; set; }

        public double ToInches() { return Value / PerInch[(int)Type]; }
        public double ToPoints() { return ToInches() * 72.0; }
        public double ToPixels() { return ToInches() * 96.0; }
        public int ToIntPixels() { return (int)Math.Round(ToPixels()); }

        public static ReportSize Parse(string text, IFormatProvider provider)
        {
            string s = text.Trim();
            for (int i = 0; i < Units.Length; i++)
                if (s.EndsWith(Units[i], StringComparison.OrdinalIgnoreCase))
                    return new ReportSize(double.Parse(s.Substring(0, s.Length - 2), NumberStyles.Float, provider), (SizeTypes)i);
            throw new FormatException("Not a report size: " + text);
        }

        public static bool operator >(ReportSize a, double b) { return a.Value > b; }
        public static bool operator <(ReportSize a, double b) { return a.Value < b; }

        public override string ToString() { return Value.ToString(CultureInfo.InvariantCulture) + Units[(int)Type]; }
    }

    public struct ReportColor
    {
        public ReportColor(Color color) { Color = color; }

        public Color Color { get; set; }

        public override string ToString() { return Color.IsNamedColor ? Color.Name : ColorTranslator.ToHtml(Color); }
    }

    /// <summary>A text property that holds either a constant or an expression ("=Fields!X.Value").</summary>
    public struct ReportExpression
    {
        public ReportExpression(string text)
        {
            if (IsExpressionString(text)) { Expression = text; Value = null; }
            else { Expression = null; Value = text; }
        }

        public string Value { get; set; }
        public string Expression { get; set; }
        public bool IsExpression { get { return Expression != null; } }

        public static bool IsExpressionString(string text)
        {
            return text != null && text.TrimStart().StartsWith("=", StringComparison.Ordinal);
        }

        public static implicit operator ReportExpression(string text) { return new ReportExpression(text); }

        public override string ToString() { return IsExpression ? Expression : Value; }
    }

    /// <summary>A typed property that holds either a constant value or an expression.</summary>
    public struct ReportExpression<T>
    {
        public ReportExpression(T value) { Value = value; Expression = null; }

        /// <summary>Takes the RDL text: an expression stays an expression, anything else is parsed.</summary>
        public ReportExpression(string text)
        {
            Value = default(T);
            Expression = null;
            if (ReportExpression.IsExpressionString(text)) Expression = text;
            else if (typeof(T).IsEnum) Value = (T)Enum.Parse(typeof(T), text, true);
            else if (typeof(T) == typeof(ReportSize)) Value = (T)(object)ReportSize.Parse(text, CultureInfo.InvariantCulture);
            else if (typeof(T) == typeof(ReportColor)) Value = (T)(object)new ReportColor(ColorTranslator.FromHtml(text));
            else Value = (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
        }

        public T Value { get; set; }
        public string Expression { get; set; }
        public bool IsExpression { get { return Expression != null; } }

        public static implicit operator ReportExpression<T>(T value) { return new ReportExpression<T>(value); }

        public override string ToString() { return IsExpression ? Expression : Convert.ToString(Value, CultureInfo.InvariantCulture); }
    }

    public class Border
    {
        public ReportExpression<BorderStyles> Style { get; set; }
        public ReportExpression<ReportSize> Width { get; set; }
        public ReportExpression<ReportColor> Color { get; set; }
    }

    /// <summary>The style of a report item as the designer edits it.</summary>
    public class Style
    {
        public ReportExpression<ReportColor> Color { get; set; }
        public ReportExpression<ReportColor> BackgroundColor { get; set; }
        public ReportExpression FontFamily { get; set; }
        public ReportExpression<ReportSize> FontSize { get; set; }
        public ReportExpression<FontWeights> FontWeight { get; set; }
        public ReportExpression<FontStyles> FontStyle { get; set; }
        public ReportExpression<TextDecorations> TextDecoration { get; set; }
        public ReportExpression<TextAlignments> TextAlign { get; set; }
        public ReportExpression<VerticalAlignments> VerticalAlign { get; set; }
        public ReportExpression<ReportSize> PaddingTop { get; set; }
        public ReportExpression<ReportSize> PaddingBottom { get; set; }
        public ReportExpression<ReportSize> PaddingLeft { get; set; }
        public ReportExpression<ReportSize> PaddingRight { get; set; }
        public Border Border { get; set; } = new Border();
        public Border TopBorder { get; set; } = new Border();
        public Border BottomBorder { get; set; } = new Border();
        public Border LeftBorder { get; set; } = new Border();
        public Border RightBorder { get; set; } = new Border();
    }

    /// <summary>A field of a report data set, as the designer drags it.</summary>
    public class Field
    {
        public string Name { get; set; }
    }

    public class DataSet
    {
        public string Name { get; set; }
        public IList<Field> Fields { get; set; } = new List<Field>();
    }

    public class Report
    {
        public IList<DataSet> DataSets { get; set; } = new List<DataSet>();
    }

    /// <summary>The data grid that a custom report item takes from a data set.</summary>
    public class CustomData
    {
        public string DataSetName { get; set; }
        public DataHierarchy DataRowHierarchy { get; set; }
        public DataHierarchy DataColumnHierarchy { get; set; }
        public IList<DataRow> DataRows { get; set; } = new List<DataRow>();
    }

    public class DataHierarchy
    {
        public IList<DataMember> DataMembers { get; set; } = new List<DataMember>();
    }

    public class DataMember
    {
        public Group Group { get; set; }
    }

    public class Group
    {
        public string Name { get; set; }
    }

    public class DataRow : List<DataCell> { }

    public class DataCell : List<DataValue> { }

    public class DataValue
    {
        public string Name { get; set; }
        public ReportExpression Value { get; set; }
    }
}
