/*
 * Turns the raw Filosoft export DataTable into typed rows for the report, keeping every cell as
 * text. FromDataTable reads the columns by their lowercase names in one pass and keeps the rows in
 * table order.
 */
using System.Collections.Generic;
using System.Data;

namespace track.application.Models;

/// <summary>
/// Linha tipada do grid de exportação Filosoft (campos já em texto para o relatório).
/// </summary>
public sealed class FilosoftExportGridRow
{
    public string Number { get; set; } = string.Empty;

    public string Type { get; set; } = string.Empty;

    public string AllowanceAbsence { get; set; } = string.Empty;

    public string Code { get; set; } = string.Empty;

    public string Quantity { get; set; } = string.Empty;

    public string Unity { get; set; } = string.Empty;

    public string StartDate { get; set; } = string.Empty;

    public string EndDate { get; set; } = string.Empty;

    public static List<FilosoftExportGridRow> FromDataTable(DataTable? raw)
    {
        var list = new List<FilosoftExportGridRow>();
        // Both a null table and an empty one give an empty list, never null.
        if (raw is null || raw.Rows.Count == 0)
        {
            return list;
        }

        foreach (DataRow r in raw.Rows)
        {
            // A DBNull cell's ToString gives an empty string. A column name not in the table makes
            // the DataRow indexer throw ArgumentException.
            list.Add(new FilosoftExportGridRow
            {
                Number = r["number"]?.ToString() ?? string.Empty,
                Type = r["type"]?.ToString() ?? string.Empty,
                AllowanceAbsence = r["allowanceAbsence"]?.ToString() ?? string.Empty,
                Code = r["code"]?.ToString() ?? string.Empty,
                Quantity = r["quantity"]?.ToString() ?? string.Empty,
                Unity = r["unity"]?.ToString() ?? string.Empty,
                StartDate = r["startDate"]?.ToString() ?? string.Empty,
                EndDate = r["endDate"]?.ToString() ?? string.Empty,
            });
        }

        return list;
    }
}
