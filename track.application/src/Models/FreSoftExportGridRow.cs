/*
 * Turns the raw Fre@soft export DataTable into typed rows, keeping the id, month, reference month,
 * code and quantity as text, in table order.
 */
using System.Collections.Generic;
using System.Data;

namespace track.application.Models;

/// <summary>
/// Linha tipada do grid de exportação Fre@soft.
/// </summary>
public sealed class FreSoftExportGridRow
{
    public string Id { get; set; } = string.Empty;

    public string Number { get; set; } = string.Empty;

    public string Month { get; set; } = string.Empty;

    public string MonthRef { get; set; } = string.Empty;

    public string Code { get; set; } = string.Empty;

    public string Quantity { get; set; } = string.Empty;

    public static List<FreSoftExportGridRow> FromDataTable(DataTable? raw)
    {
        var list = new List<FreSoftExportGridRow>();
        // Both a null table and an empty one give an empty list, never null.
        if (raw is null || raw.Rows.Count == 0)
        {
            return list;
        }

        foreach (DataRow r in raw.Rows)
        {
            // Cells are read by their exact column names; a DBNull cell becomes an empty string,
            // and a missing column makes the indexer throw.
            list.Add(new FreSoftExportGridRow
            {
                Id = r["id"]?.ToString() ?? string.Empty,
                Number = r["number"]?.ToString() ?? string.Empty,
                Month = r["month"]?.ToString() ?? string.Empty,
                MonthRef = r["monthRef"]?.ToString() ?? string.Empty,
                Code = r["code"]?.ToString() ?? string.Empty,
                Quantity = r["quantity"]?.ToString() ?? string.Empty,
            });
        }

        return list;
    }
}
