/*
 * Builds a workbook of hours per employee and code. MapFromEngineRows turns report engine rows
 * into Row objects: it drops rows with no positive quantity and picks a description.
 * BuildExcelBytes then sums the Total of all rows sharing the same employee number and code into
 * one line, writes them as a sheet table under a period header, and returns the saved bytes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using ClosedXML.Excel;
using track.application.ReportViewModel;

namespace track.application.Logic.ImportExport;

/// <summary>Portal «Microsoft Excel» report: maps report engine rows and builds the workbook.</summary>
public static class MicrosoftExcelAbsencesExtraHoursPortalExport
{
    /// <summary>
    /// Horas por linha (sem divisor fixo): pode ser fracionária (ex.: 0,25 h).
    /// Exclui quantidade zero; em ausências (<c>absences</c>) usa o nome da ausência; senão descrição (ex.: HN).
    /// </summary>
    public static List<Row> MapFromEngineRows(IEnumerable<DynamicExportReportViewModel> engineRows)
    {
        var list = new List<Row>();
        foreach (var e in engineRows)
        {
            // A missing quantity counts as zero, so it is skipped together with zero and negative
            // ones.
            var qty = e.Quantity ?? TimeSpan.Zero;
            if (qty.TotalMinutes <= 0) continue;
            // For absences, a blank absence name falls back to the plain description.
            var desc = string.Equals(e.EntityType, "absences", StringComparison.OrdinalIgnoreCase)
                ? (string.IsNullOrWhiteSpace(e.AbsenceName) ? e.Description : e.AbsenceName)
                : e.Description;
            list.Add(new Row
            {
                Numero = e.EmployeeNumber,
                Funcionario = e.EmployeeName,
                Date = e.Date,
                Codigo = e.Code ?? string.Empty,
                Description = desc ?? string.Empty,
                Duracao = qty.TotalHours,
                Total = qty,
            });
        }

        return list;
    }

    public static byte[] BuildExcelBytes(IReadOnlyList<Row> rows, DateTime periodStart, DateTime periodEnd)
    {
        var dt = new DataTable();
        dt.Columns.Add("Número", typeof(string));
        dt.Columns.Add("Nome funcionario", typeof(string));
        dt.Columns.Add("Codigo", typeof(string));
        dt.Columns.Add("Descrição", typeof(string));
        dt.Columns.Add("Quantidade (H)", typeof(TimeSpan));

        // Keyed by (Numero, Codigo): the first row of each key supplies name and description, and
        // later rows only add to the quantity. For example 1:30 and 0:45 for employee "12", code
        // "HN" become one line of 2:15.
        var acc = new Dictionary<(string Num, string Code), DataRow>();
        foreach (var r in rows)
        {
            var key = (r.Numero, r.Codigo);
            if (!acc.TryGetValue(key, out var drAcc))
            {
                var nr = dt.NewRow();
                nr["Número"] = r.Numero;
                nr["Nome funcionario"] = r.Funcionario;
                nr["Codigo"] = r.Codigo;
                nr["Descrição"] = r.Description;
                nr["Quantidade (H)"] = r.Total;
                dt.Rows.Add(nr);
                acc[key] = nr;
                continue;
            }

            // Adds this row's duration to the TimeSpan stored in the accumulated DataRow.
            drAcc["Quantidade (H)"] = r.Total.Add((TimeSpan)drAcc["Quantidade (H)"]);
        }

        using var workbook = new XLWorkbook();
        // Writes the DataTable as a sheet table named "A", with its column names as the header in
        // row 1.
        var ws = workbook.Worksheets.Add(dt, "A");
        // Pushes the table down two rows. Row 1 then holds the "Periodo" label with start and end,
        // and row 2 stays blank.
        ws.Row(1).InsertRowsAbove(2);
        ws.Row(1).Cell(1).Value = "Periodo";
        ws.Row(1).Cell(2).Value = periodStart;
        ws.Row(1).Cell(3).Value = periodEnd;
        ws.Columns().AdjustToContents();

        using var stream = new MemoryStream();
        workbook.SaveAs(stream);
        return stream.ToArray();
    }

    /// <summary>
    /// Uses a timestamp with date, then an underscore and time without separators, so files from
    /// different seconds get different names.
    /// </summary>
    public static string BuildDownloadFileName(DateTime timestamp) =>
        $"MicrosoftExcelAbsencesExtraHours_{timestamp:yyyy-MM-dd_HHmmss}.xlsx";

    public sealed class Row
    {
        public string Numero { get; init; } = string.Empty;
        public string Funcionario { get; init; } = string.Empty;
        public DateTime Date { get; init; }
        public string Codigo { get; init; } = string.Empty;
        public string Description { get; init; } = string.Empty;
        /// <summary>Horas por linha (hora + minuto/60).</summary>
        public double Duracao { get; init; }
        public TimeSpan Total { get; init; }
    }
}
