/*
 * Turns the raw Logic export table into typed rows for each employee and date. Text columns are
 * copied, falling back to empty. The date, hours, minutes and allowance discount are converted,
 * and a missing value leaves the property at its default.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace track.application.Models;

/// <summary>
/// Linha tipada do grid de exportação Logic (resumo por funcionário / data).
/// </summary>
public sealed class LogicImportExportGridRow
{
    public string RhEmployeeNumber { get; set; } = string.Empty;

    public string Name { get; set; } = string.Empty;

    public DateTime Date { get; set; }

    public string Type { get; set; } = string.Empty;

    public string Code { get; set; } = string.Empty;

    public int Hours { get; set; }

    public int Minutes { get; set; }

    public string Quantity { get; set; } = string.Empty;

    public string CompanyNumber { get; set; } = string.Empty;

    public int AllowanceDiscount { get; set; }

    public static List<LogicImportExportGridRow> FromDataTable(DataTable? table)
    {
        var list = new List<LogicImportExportGridRow>();
        if (table is null || table.Rows.Count == 0)
        {
            return list;
        }

        foreach (DataRow r in table.Rows)
        {
            list.Add(FromRow(r));
        }

        return list;
    }

    /// <summary>
    /// Text cells go into the initializer, and the typed cells are set after it so each can be
    /// skipped on its own.
    /// </summary>
    private static LogicImportExportGridRow FromRow(DataRow row)
    {
        var row0 = new LogicImportExportGridRow
        {
            RhEmployeeNumber = row["rhEmployeeNumber"]?.ToString() ?? string.Empty,
            Name = row["name"]?.ToString() ?? string.Empty,
            Type = row["type"]?.ToString() ?? string.Empty,
            Code = row["code"]?.ToString() ?? string.Empty,
            Quantity = row["quantity"]?.ToString() ?? string.Empty,
            CompanyNumber = row["companyNumber"]?.ToString() ?? string.Empty,
        };

        // A DateTime cell is used as is. Any other value is parsed with the invariant culture, and
        // on failure Date stays DateTime.MinValue.
        if (row["date"] is DateTime dt)
        {
            row0.Date = dt;
        }
        else if (DateTime.TryParse(row["date"]?.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsed))
        {
            row0.Date = parsed;
        }

        // Null and DBNull cells leave the field at zero. Other values go through Convert.ToInt32
        // with the invariant culture, which throws on text that isn't an integer.
        if (row["hours"] != null && row["hours"] != DBNull.Value)
            row0.Hours = Convert.ToInt32(row["hours"], CultureInfo.InvariantCulture);
        if (row["minutes"] != null && row["minutes"] != DBNull.Value)
            row0.Minutes = Convert.ToInt32(row["minutes"], CultureInfo.InvariantCulture);
        if (row["allowanceDiscount"] != null && row["allowanceDiscount"] != DBNull.Value)
            row0.AllowanceDiscount = Convert.ToInt32(row["allowanceDiscount"], CultureInfo.InvariantCulture);

        return row0;
    }
}
