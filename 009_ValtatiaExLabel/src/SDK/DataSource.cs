using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Valtatia.ExLabel.SDK
{
    /// <summary>
    /// How a data source value is formatted before it goes on the label.
    /// </summary>
    [Serializable]
    public class DataSourceProperty
    {
        public DataSourceValueType Type { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public DataSourceValuePadding Padding { get; set; }
        public int PaddingMinimumLength { get; set; }
        public string PaddingChar { get; set; }
        public DataSourceValueTruncate Truncate { get; set; }
        public int TruncateMaximumLength { get; set; }
        public string TextFormat { get; set; }
        public int DecimalPlace { get; set; }
        public bool UseDigitGroupingSeperator { get; set; }

        public DataSourceProperty()
        {
            Type = DataSourceValueType.Text;
            Prefix = "";
            Suffix = "";
            PaddingChar = "";
            TextFormat = "";
            // The smallest lengths the data source dialog's boxes take.
            PaddingMinimumLength = 1;
            TruncateMaximumLength = 1;
        }

        /// <summary>
        /// Applies the type format, then the truncation, the padding and the prefix and suffix.
        /// </summary>
        public string Format(string value)
        {
            string s = value ?? "";
            if (Type == DataSourceValueType.Numeric && decimal.TryParse(s, out decimal d))
                s = d.ToString((UseDigitGroupingSeperator ? "N" : "F") + DecimalPlace.ToString());
            else if (Type == DataSourceValueType.DateTime && TextFormat.Length > 0 && DateTime.TryParse(s, out DateTime dt))
                s = dt.ToString(TextFormat);
            if (TruncateMaximumLength > 0 && s.Length > TruncateMaximumLength)
            {
                if (Truncate == DataSourceValueTruncate.Left) s = s.Substring(s.Length - TruncateMaximumLength);
                else if (Truncate == DataSourceValueTruncate.Right) s = s.Substring(0, TruncateMaximumLength);
            }
            char pad = PaddingChar.Length > 0 ? PaddingChar[0] : ' ';
            if (Padding == DataSourceValuePadding.Left) s = s.PadLeft(PaddingMinimumLength, pad);
            else if (Padding == DataSourceValuePadding.Right) s = s.PadRight(PaddingMinimumLength, pad);
            return Prefix + s + Suffix;
        }
    }

    /// <summary>
    /// One piece of an item's value: fixed text, a database field, a GS1 identifier, the clock
    /// or a custom function.
    /// </summary>
    [Serializable]
    public class DataSource
    {
        public DataSourceType Type { get; set; }
        public string DataValue { get; set; }
        public string SampleValue { get; set; }
        public DataSourceProperty DataSourceProperty { get; set; }

        public DataSource()
        {
            Type = DataSourceType.EmbeddedData;
            DataValue = "";
            SampleValue = "";
            DataSourceProperty = new DataSourceProperty();
        }
    }

    /// <summary>
    /// The data sources of one label item. It travels as XML in the item's Tag.
    /// </summary>
    [Serializable]
    public class LabelItemDataSource
    {
        public string Name { get; set; }
        public List<DataSource> DataSources { get; set; }

        public LabelItemDataSource()
        {
            Name = "";
            DataSources = new List<DataSource>();
        }

        public string ToXml()
        {
            var xs = new XmlSerializer(typeof(LabelItemDataSource));
            using (var sw = new StringWriter())
            {
                xs.Serialize(sw, this);
                return sw.ToString();
            }
        }

        /// <summary>
        /// An empty or unreadable text gives an empty list.
        /// </summary>
        public static LabelItemDataSource FromXml(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml)) return new LabelItemDataSource();
            try
            {
                var xs = new XmlSerializer(typeof(LabelItemDataSource));
                using (var sr = new StringReader(xml))
                    return (LabelItemDataSource)xs.Deserialize(sr) ?? new LabelItemDataSource();
            }
            catch (InvalidOperationException)
            {
                return new LabelItemDataSource();
            }
        }
    }
}
