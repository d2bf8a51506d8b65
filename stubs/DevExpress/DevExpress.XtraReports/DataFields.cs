// Part of the XtraReports stand-in: reads a report's data source as rows, reads "[field]" values
// from a row (names matched case-insensitively), and evaluates the small expression language the
// reports' expression bindings use ([field], ?parameter, [Parameters.name], 'text', numbers, +,
// sumSum/sumCount/sumAvg/sumMin/sumMax).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.DataAccess.Sql;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports
{
    internal static class DataFields
    {
        /// <summary>The rows of a data source: list items, or DataRowViews of a table.</summary>
        public static List<object> GetRows(object dataSource, string dataMember)
        {
            object data = Unwrap(dataSource, dataMember);
            List<object> rows = new List<object>();
            if (data == null)
                return rows;
            if (data is DataTable table)
                data = table.DefaultView;
            if (data is IListSource listSource)
                data = listSource.GetList();
            if (data is IEnumerable enumerable && !(data is string))
            {
                foreach (object item in enumerable)
                    rows.Add(item);
            }
            else
            {
                rows.Add(data);
            }
            return rows;
        }

        private static object Unwrap(object dataSource, string dataMember)
        {
            if (dataSource is ObjectDataSource objectDataSource)
            {
                dataSource = objectDataSource.DataSource;
                if (string.IsNullOrEmpty(dataMember))
                    dataMember = objectDataSource.DataMember;
            }
            if (dataSource is SqlDataSource sqlDataSource)
                dataSource = sqlDataSource.Result;
            if (dataSource is DataSet dataSet)
            {
                if (dataSet.Tables.Count == 0)
                    return null;
                return !string.IsNullOrEmpty(dataMember) && dataSet.Tables.Contains(dataMember) ? dataSet.Tables[dataMember] : dataSet.Tables[0];
            }
            if (!string.IsNullOrEmpty(dataMember) && dataSource != null && !(dataSource is IEnumerable))
                return GetValue(dataSource, dataMember);
            return dataSource;
        }

        public static object GetValue(object row, string path)
        {
            object value;
            TryGetValue(row, path, out value);
            return value;
        }

        /// <summary>Reads a field or a dotted property path from a row, ignoring case.</summary>
        public static bool TryGetValue(object row, string path, out object value)
        {
            value = null;
            if (row == null || string.IsNullOrEmpty(path))
                return false;
            object current = row;
            foreach (string part in path.Split('.'))
            {
                if (!TryGetMember(current, part.Trim(), out current))
                    return false;
                if (current == null)
                    return true;
            }
            value = current is DBNull ? null : current;
            return true;
        }

        private static bool TryGetMember(object item, string name, out object value)
        {
            value = null;
            if (item is DataRowView rowView)
                item = rowView.Row;
            if (item is DataRow row)
            {
                DataColumn column = row.Table.Columns.Cast<DataColumn>().FirstOrDefault(c => string.Equals(c.ColumnName, name, StringComparison.OrdinalIgnoreCase));
                if (column == null)
                    return false;
                value = row[column];
                return true;
            }
            if (item is IDictionary dictionary)
            {
                foreach (DictionaryEntry entry in dictionary)
                {
                    if (string.Equals(Convert.ToString(entry.Key, CultureInfo.InvariantCulture), name, StringComparison.OrdinalIgnoreCase))
                    {
                        value = entry.Value;
                        return true;
                    }
                }
                return false;
            }
            PropertyInfo property = item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0)
                .OrderBy(p => p.Name == name ? 0 : 1)
                .FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
            if (property != null)
            {
                value = property.GetValue(item, null);
                return true;
            }
            FieldInfo field = item.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
            if (field != null)
            {
                value = field.GetValue(item);
                return true;
            }
            return false;
        }
    }

    /// <summary>What an expression is evaluated against: the current row, the rows of the band's
    /// scope (for summaries) and the report's parameters.</summary>
    internal sealed class EvaluationContext
    {
        public object Row;
        public IList<object> ScopeRows;
        public XtraReport Report;
    }

    internal static class ExpressionEvaluator
    {
        private static readonly Regex Aggregate = new Regex(@"^sum(Sum|Count|Avg|Min|Max)\s*\((.*)\)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>Evaluates an expression; false when it uses what this stand-in doesn't know.</summary>
        public static bool TryEvaluate(string expression, EvaluationContext context, out object value)
        {
            // Only the forms listed in the file's opening comment are understood. Any other
            // operator or function, such as a comparison or Iif, makes this return false, whereas
            // DevExpress's criteria language evaluates them.
            value = null;
            string text = (expression ?? string.Empty).Trim();
            if (text.Length == 0)
                return false;

            List<string> terms = SplitTopLevel(text, '+');
            if (terms.Count > 1)
            {
                List<object> values = new List<object>();
                foreach (string term in terms)
                {
                    object termValue;
                    if (!TryEvaluate(term, context, out termValue))
                        return false;
                    values.Add(termValue);
                }
                // Numeric terms are added as decimals whatever their types, so 1 + 2 gives 3m; in
                // DevExpress two integers add to an int.
                if (values.All(IsNumber))
                    value = values.Sum(v => Convert.ToDecimal(v, CultureInfo.InvariantCulture));
                else
                    value = string.Concat(values.Select(v => Convert.ToString(v, CultureInfo.CurrentCulture)));
                return true;
            }

            Match aggregate = Aggregate.Match(text);
            if (aggregate.Success)
            {
                IList<object> rows = context.ScopeRows ?? (context.Row != null ? new List<object> { context.Row } : new List<object>());
                List<object> values = new List<object>();
                foreach (object row in rows)
                {
                    object rowValue;
                    if (!TryEvaluate(aggregate.Groups[2].Value, new EvaluationContext { Row = row, Report = context.Report }, out rowValue))
                        return false;
                    if (rowValue != null)
                        values.Add(rowValue);
                }
                value = Summarize(aggregate.Groups[1].Value.ToLowerInvariant(), values);
                return true;
            }

            if (text.StartsWith("?", StringComparison.Ordinal))
                return TryGetParameter(text.Substring(1), context, out value);

            if (text.StartsWith("[", StringComparison.Ordinal) && text.EndsWith("]", StringComparison.Ordinal))
            {
                string field = text.Substring(1, text.Length - 2).Trim();
                if (field.StartsWith("Parameters.", StringComparison.OrdinalIgnoreCase))
                    return TryGetParameter(field.Substring("Parameters.".Length), context, out value);
                // DevExpress reads ^. as a reference to the parent level. This stub does not
                // resolve it and treats the whole expression as unknown.
                if (field.StartsWith("^.", StringComparison.Ordinal))
                    return false;
                DataFields.TryGetValue(context.Row, field, out value);
                return true;
            }

            if (text.Length >= 2 && text[0] == '\'' && text[text.Length - 1] == '\'')
            {
                value = text.Substring(1, text.Length - 2).Replace("''", "'");
                return true;
            }

            decimal number;
            // Every numeric literal becomes a decimal here. DevExpress's parser types 1 as Int32
            // and 1.5 as Double, and it also accepts suffixes such as 1.5m, which this parse
            // rejects.
            if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
            {
                value = number;
                return true;
            }
            return false;
        }

        /// <summary>Applies a summary function (sum, count, avg, min, max) to a group's values.</summary>
        public static object Summarize(string function, IList<object> values)
        {
            switch (function)
            {
                case "count":
                    return values.Count;
                case "min":
                    return values.Count == 0 ? null : values.OrderBy(v => v, Comparer<object>.Default).First();
                case "max":
                    return values.Count == 0 ? null : values.OrderBy(v => v, Comparer<object>.Default).Last();
                case "avg":
                    return values.Count == 0 ? (object)null : values.Average(v => ToDecimal(v));
                default:
                    return values.Sum(v => ToDecimal(v));
            }
        }

        private static decimal ToDecimal(object value)
        {
            if (value is TimeSpan span)
                return (decimal)span.TotalHours;
            decimal number;
            if (IsNumber(value))
                return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            return decimal.TryParse(Convert.ToString(value, CultureInfo.CurrentCulture), NumberStyles.Number, CultureInfo.CurrentCulture, out number) ? number : 0m;
        }

        private static bool TryGetParameter(string name, EvaluationContext context, out object value)
        {
            value = null;
            Parameters.Parameter parameter = context.Report?.Parameters[name.Trim()];
            if (parameter == null)
                return false;
            value = parameter.Value;
            return true;
        }

        public static bool IsNumber(object value)
        {
            return value is byte || value is short || value is int || value is long || value is float || value is double || value is decimal;
        }

        private static List<string> SplitTopLevel(string text, char separator)
        {
            List<string> parts = new List<string>();
            int depth = 0;
            bool quoted = false;
            int start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\'')
                    quoted = !quoted;
                else if (!quoted && (c == '(' || c == '['))
                    depth++;
                else if (!quoted && (c == ')' || c == ']'))
                    depth--;
                else if (!quoted && depth == 0 && c == separator)
                {
                    parts.Add(text.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(text.Substring(start));
            return parts;
        }
    }
}
