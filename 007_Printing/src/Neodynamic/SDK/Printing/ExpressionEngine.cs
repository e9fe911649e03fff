using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// Holds the values label expressions see (data fields of the current row, label variables and
    /// custom variables) and evaluates an expression against them. The expression language's parser
    /// (ExpressionGenerator, used by BarcodeBuilder2) is not in the sources: an expression that is a
    /// variable or field name, a quoted string or a number evaluates; anything else throws.
    /// </summary>
    public class ExpressionEngine
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public void SetCustomVariable(string name, object value, Type type)
        {
            _values[name] = value == null ? null : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>Makes the row's columns available by column name.</summary>
        public void SetDataFields(DataColumnCollection columns, DataRow row)
        {
            foreach (DataColumn c in columns)
                _values[c.ColumnName] = row[c.ColumnName] == DBNull.Value ? null : row[c.ColumnName];
        }

        internal void ghe(DataColumnCollection columns, DataRow row) { SetDataFields(columns, row); }

        /// <summary>Makes the label's named items available (their text or code) by item name.</summary>
        internal void ghd(ThermalLabel label)
        {
            foreach (Item i in label.Items)
            {
                if (string.IsNullOrEmpty(i.Name)) continue;
                if (i is TextItem) _values[i.Name] = ((TextItem)i).Text;
                else if (i is BarcodeItem) _values[i.Name] = ((BarcodeItem)i).Code;
            }
        }

        public object Evaluate(string expression)
        {
            string e = (expression ?? "").Trim();
            if (e.StartsWith("[") && e.EndsWith("]")) e = e.Substring(1, e.Length - 2);
            object v;
            if (_values.TryGetValue(e, out v)) return v ?? "";
            if (e.Length >= 2 && e[0] == '"' && e[e.Length - 1] == '"') return e.Substring(1, e.Length - 2);
            double d;
            if (double.TryParse(e, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
            throw new NotSupportedException("Expression parser (ExpressionGenerator) is not in the sources: " + expression);
        }

        internal object ghf(string expression) { return Evaluate(expression); }
    }

    public static class ExpressionBuilder
    {
        /// <summary>A new engine for a print job that has none.</summary>
        public static ExpressionEngine DefaultExpressionEngine { get { return new ExpressionEngine(); } }

        internal static ExpressionEngine ggv { get { return DefaultExpressionEngine; } }

        /// <summary>What expressions can use (category, name, syntax, description, example): the engine's variables and the functions marked Expressionable.</summary>
        public static List<Tuple<string, string, string, string, string>> SupportedExpressions
        {
            get
            {
                var list = new List<Tuple<string, string, string, string, string>>
                {
                    Tuple.Create("Variables", "totalLabels", "totalLabels", "Number of labels of the job", "totalLabels"),
                    Tuple.Create("Variables", "labelNumber", "labelNumber", "Number of the label being printed", "labelNumber"),
                    Tuple.Create("Variables", "labelWidth", "labelWidth", "Label width", "labelWidth"),
                    Tuple.Create("Variables", "labelHeight", "labelHeight", "Label height", "labelHeight"),
                    Tuple.Create("Data", "[field]", "[fieldName]", "Value of a data field of the current row", "[name]")
                };
                foreach (Type t in typeof(ExpressionBuilder).Assembly.GetTypes())
                    foreach (System.Reflection.MethodInfo m in t.GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
                        if (m.IsDefined(typeof(ExpressionableAttribute), false))
                            list.Add(Tuple.Create("Functions", m.Name, m.Name + "(" + string.Join(", ", m.GetParameters().Select(p => p.Name)) + ")", t.Name, m.Name + "()"));
                return list;
            }
        }
    }
}
