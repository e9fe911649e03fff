using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// Holds the values label expressions see (data fields of the current row, label variables and
    /// custom variables) and evaluates an expression against them through the code's interpreter
    /// (ExpressionInterpreter), with the types marked Expressionable registered. A value is named by its
    /// name or in brackets: [name], [DataFields!name] or [Items!name].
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

        /// <summary>
        /// Makes the label's named items available: their text or code by item name, and each
        /// Expressionable property as Name.Property ([Items!Name.Property]).
        /// </summary>
        internal void SetLabelItems(ThermalLabel label)
        {
            foreach (Item i in label.Items)
            {
                if (string.IsNullOrEmpty(i.Name)) continue;
                if (i is TextItem) _values[i.Name] = ((TextItem)i).Text;
                else if (i is BarcodeItem) _values[i.Name] = ((BarcodeItem)i).Code;
                foreach (System.Reflection.PropertyInfo p in i.GetType().GetProperties().Where(p => p.IsDefined(typeof(ExpressionableAttribute), true)))
                    _values[i.Name + "." + p.Name] = p.GetValue(i, null);
            }
        }

        public object Evaluate(string expression)
        {
            List<ExpressionParameter> parameters = new List<ExpressionParameter>();
            // A bracketed reference becomes a parameter; one that names no value is left as written
            // and the interpreter reports it.
            string text = Regex.Replace(expression ?? "", @"\[(?:DataFields!|Items!)?([^\[\]]+)\]", m =>
            {
                object value;
                if (!_values.TryGetValue(m.Groups[1].Value, out value)) return m.Value;
                string name = "_value" + parameters.Count;
                parameters.Add(ToParameter(name, value));
                return name;
            });
            foreach (KeyValuePair<string, object> v in _values)
            {
                if (Regex.IsMatch(v.Key, @"^[A-Za-z_]\w*$")) parameters.Add(ToParameter(v.Key, v.Value));
            }
            // The keyword, type-name and utility tables (BuilderOptions.Default) are read from hidden
            // strings, so only case handling is asked for.
            ExpressionInterpreter interpreter = new ExpressionInterpreter(BuilderOptions.IgnoreCase);
            foreach (Type t in typeof(ExpressionEngine).Assembly.GetTypes())
            {
                if (t.IsDefined(typeof(ExpressionableAttribute), false) || t.GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static).Any(m => m.IsDefined(typeof(ExpressionableAttribute), false)))
                    interpreter.AddType(t);
            }
            return interpreter.Invoke(text, parameters.ToArray()) ?? "";
        }

        private static ExpressionParameter ToParameter(string name, object value)
        {
            return new ExpressionParameter(name, value == null ? typeof(object) : value.GetType(), value);
        }
    }

    public static class ExpressionBuilder
    {
        /// <summary>A new engine for a print job that has none.</summary>
        public static ExpressionEngine DefaultExpressionEngine { get { return new ExpressionEngine(); } }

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
