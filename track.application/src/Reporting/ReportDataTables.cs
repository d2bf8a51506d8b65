using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace track.application.Reporting
{
    /// <summary>
    /// Helpers of the DataTable consults (logicReport*): the employee selection they take as an
    /// ArrayList, and the tables they return, one column per public property of a report row.
    /// Column lookups in a DataTable ignore case, so readers may ask for "efectiveHours" or
    /// "EfectiveHours".
    /// </summary>
    internal static class ReportDataTables
    {
        /// <summary>
        /// The selection holds Guids or their text; anything that is not a Guid is skipped.
        /// </summary>
        public static List<Guid> ToGuidList(IEnumerable selection)
        {
            var ids = new List<Guid>();
            if (selection == null)
                return ids;

            foreach (var item in selection)
            {
                if (item is Guid guid)
                    ids.Add(guid);
                else if (item != null && Guid.TryParse(item.ToString(), out var parsed))
                    ids.Add(parsed);
            }

            return ids.Distinct().ToList();
        }

        /// <summary>
        /// One row per item. Nullable values become DBNull; Department is also given as depName,
        /// the name the day-resume readers use.
        /// </summary>
        public static DataTable ToDataTable<T>(IEnumerable<T> rows)
        {
            var table = new DataTable(typeof(T).Name);
            var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && IsColumnType(p.PropertyType))
                .ToList();

            foreach (var property in properties)
            {
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                table.Columns.Add(property.Name, type);
            }

            var department = properties.FirstOrDefault(p => p.Name == "Department");
            if (department != null && !table.Columns.Contains("depName"))
                table.Columns.Add("depName", typeof(string));

            foreach (var item in rows ?? Enumerable.Empty<T>())
            {
                var row = table.NewRow();
                foreach (var property in properties)
                    row[property.Name] = property.GetValue(item) ?? DBNull.Value;
                if (department != null)
                    row["depName"] = department.GetValue(item) ?? DBNull.Value;
                table.Rows.Add(row);
            }

            return table;
        }

        private static bool IsColumnType(Type type)
        {
            var t = Nullable.GetUnderlyingType(type) ?? type;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(TimeSpan) || t == typeof(Guid);
        }
    }
}
