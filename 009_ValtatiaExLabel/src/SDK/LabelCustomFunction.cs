using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Neodynamic.SDK.Printing;

namespace Valtatia.ExLabel.SDK
{
    /// <summary>
    /// The custom functions (CF_...) listed in the expression editor. A custom function data
    /// source holds one call, such as CF_CStrProperCase([DataFields!Name]); its arguments are
    /// quoted text or data field references.
    /// </summary>
    public class LabelCustomFunction
    {
        private readonly LabelContainer m_lcLabelContainer;

        public LabelCustomFunction(LabelContainer objLabelContainer)
        {
            m_lcLabelContainer = objLabelContainer;
        }

        /// <summary>
        /// Puts the value of every item that has a custom function source into the item itself,
        /// worked out from the sample values, so a label shown without records shows the results.
        /// </summary>
        public void LoadCustomFunctions()
        {
            if (m_lcLabelContainer == null || m_lcLabelContainer.ThermalLabel == null) return;
            foreach (Item item in m_lcLabelContainer.ThermalLabel.Items)
            {
                var lids = LabelContainer.GetLabelItemDataSource(item.Tag);
                if (!lids.DataSources.Any(x => x.Type == DataSourceType.CustomFunction)) continue;
                string value = LabelContainer.GetItemValue(lids, null);
                if (item is TextItem t) t.Text = value;
                else if (item is BarcodeItem b) b.Code = value;
            }
        }

        /// <summary>
        /// Works out one call, or any other expression through the printing library's engine.
        /// Data field references take their value from the record, or stay as written when there
        /// is no record.
        /// </summary>
        public static string Evaluate(string strExpression, DataRow row)
        {
            string expr = (strExpression ?? "").Trim();
            int open = expr.IndexOf('(');
            if (!expr.StartsWith(mdlDeclaration.CUSTOM_FUNCTION_TERMINATOR) || open < 0 || !expr.EndsWith(")"))
            {
                if (row == null) return ResolveArgument(expr, row);
                ExpressionEngine engine = ExpressionBuilder.DefaultExpressionEngine;
                engine.SetDataFields(row.Table.Columns, row);
                return Convert.ToString(engine.Evaluate(expr), CultureInfo.InvariantCulture);
            }
            string name = expr.Substring(0, open).Trim();
            var args = SplitArguments(expr.Substring(open + 1, expr.Length - open - 2)).Select(a => ResolveArgument(a, row)).ToList();
            string Arg(int i) => i < args.Count ? args[i] : "";
            switch (name)
            {
                case "CF_CStrProperCase":
                    return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Arg(0).ToLower());
                case "CF_GetPriceVerifier4Digit":
                    return GetPriceVerifier4Digit(Arg(0)).ToString();
                case "CF_GetPriceVerifier5Digit":
                    return GetPriceVerifier5Digit(Arg(0)).ToString();
                case "CF_GetRetail13DigitPriceEmbeddedBarcode":
                    return GetRetail13DigitPriceEmbeddedBarcode(Arg(0), Arg(1));
                case "CF_GetCoOLLogoPath":
                    return GetCoOLLogoPath(Arg(0), Arg(1), Arg(2), Arg(3));
                default:
                    throw new ArgumentException("Unknown custom function " + name);
            }
        }

        private static List<string> SplitArguments(string s)
        {
            var list = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false;
            foreach (char c in s)
            {
                if (c == '"') quoted = !quoted;
                if (c == ',' && !quoted) { list.Add(sb.ToString().Trim()); sb.Clear(); }
                else sb.Append(c);
            }
            if (sb.ToString().Trim().Length > 0 || list.Count > 0) list.Add(sb.ToString().Trim());
            return list;
        }

        private static string ResolveArgument(string a, DataRow row)
        {
            if (a.Length >= 2 && a.StartsWith("\"") && a.EndsWith("\""))
                return a.Substring(1, a.Length - 2).Replace("\"\"", "\"");
            if (a.StartsWith(mdlDeclaration.DATASOURCE_FIELD_INDICATOR) && a.EndsWith("]"))
            {
                string field = a.Substring(mdlDeclaration.DATASOURCE_FIELD_INDICATOR.Length, a.Length - mdlDeclaration.DATASOURCE_FIELD_INDICATOR.Length - 1);
                if (row != null && row.Table.Columns.Contains(field)) return Convert.ToString(row[field]);
            }
            return a;
        }

        // GS1 price check digit weights: 2-, 3, 5+ and 5- give the weighted product of a digit.
        private static readonly int[] W2Minus = { 0, 2, 4, 6, 8, 9, 1, 3, 5, 7 };
        private static readonly int[] W3 = { 0, 3, 6, 9, 2, 5, 8, 1, 4, 7 };
        private static readonly int[] W5Plus = { 0, 5, 1, 6, 2, 7, 3, 8, 4, 9 };
        private static readonly int[] W5Minus = { 0, 5, 9, 4, 8, 3, 7, 2, 6, 1 };

        private static int[] Digits(string s, int count)
        {
            if (s.Length != count || !s.All(char.IsDigit))
                throw new ArgumentException("A " + count + "-digit price is needed: " + s);
            return s.Select(c => c - '0').ToArray();
        }

        public static int GetPriceVerifier4Digit(string strPrice4Digit)
        {
            int[] d = Digits(strPrice4Digit, 4);
            int sum = W2Minus[d[0]] + W2Minus[d[1]] + W3[d[2]] + W5Minus[d[3]];
            return (sum * 3) % 10;
        }

        public static int GetPriceVerifier5Digit(string strPrice5Digit)
        {
            int[] d = Digits(strPrice5Digit, 5);
            int sum = W5Plus[d[0]] + W2Minus[d[1]] + W5Minus[d[2]] + W5Plus[d[3]] + W2Minus[d[4]];
            int target = (10 - sum % 10) % 10;
            return Array.IndexOf(W5Minus, target);
        }

        /// <summary>
        /// 2-digit prefix and 4-digit item number, price check digit, 5-digit price in cents and
        /// the EAN-13 check digit.
        /// </summary>
        public static string GetRetail13DigitPriceEmbeddedBarcode(string strGS1ItemIDWithPrefix, string strPrice2Decimal)
        {
            Digits(strGS1ItemIDWithPrefix, 6);
            long cents = (long)Math.Round(decimal.Parse(strPrice2Decimal, CultureInfo.InvariantCulture) * 100m);
            string price = cents.ToString("00000");
            string s = strGS1ItemIDWithPrefix + GetPriceVerifier5Digit(price) + price;
            int sum = 0;
            for (int i = 0; i < 12; i++) sum += (s[i] - '0') * (i % 2 == 0 ? 1 : 3);
            return s + ((10 - sum % 10) % 10);
        }

        /// <summary>
        /// The logo file for a percentage, taken down to the nearest logo step. A relative folder
        /// is under the application folder.
        /// </summary>
        public static string GetCoOLLogoPath(string strPercentage, string strLogoPrefix, string strLogoSuffix, string strSrcLogoFolder)
        {
            int[] steps = { 0, 5, 10, 20, 30, 40, 50, 60, 70, 80, 90, 95, 100 };
            double p = double.Parse(strPercentage.Replace("%", "").Trim(), CultureInfo.InvariantCulture);
            int step = steps.Where(x => x <= p).DefaultIfEmpty(0).Max();
            string folder = Path.IsPathRooted(strSrcLogoFolder) ? strSrcLogoFolder : Path.Combine(GeneralMethods.GetAppPath(), strSrcLogoFolder);
            return Path.Combine(folder, strLogoPrefix + step.ToString("00") + strLogoSuffix);
        }
    }
}
