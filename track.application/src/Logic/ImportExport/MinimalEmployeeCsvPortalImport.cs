/*
 * Imports employees from a semicolon-separated file. LoadPreview reads the lines and builds a
 * DataTable of string columns; the names come from joining the first two lines cell by cell.
 * Commit reads each row through TryReadRow. It updates a non-deleted employee found by that
 * number, or otherwise adds a new one with defaults and computes its vacation summary, then writes
 * one audit entry. BuildTemplateCsvBytes gives a sample file whose two header lines join into the
 * column names Commit looks for.
 */
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using track.application.Interfaces;
using track.application.Models;
using track.domain;
using track.domain.Entities;
using track.resources.Resources.Localization;

namespace track.application.Logic.ImportExport;

public static class MinimalEmployeeCsvPortalImport
{
    /// <summary>
    /// The first two lines are header lines, joined per column into the column names.
    /// </summary>
    private const int ColumnHeaderLineCount = 2;

    public static System.Data.DataTable LoadPreview(string filePath)
    {
        var readedLines = ReadAllLinesLegacyEncoding(filePath);
        return BuildDataTableFromLines(readedLines);
    }

    /// <summary>UTF-8 with BOM so Excel in Portuguese/Windows opens it as UTF-8 (legacy readers default to ANSI; that breaks accents).</summary>
    public static byte[] BuildTemplateCsvBytes()
    {
        // Header "Tipo" over "Hor" joins into column "TipoHor"; the other names sit on the first
        // line alone.
        const string csv = "Efectv;rhEmployeeNumber;Nome;DataAdmissao;Tipo\r\n;;;;Hor\r\n1;ERP001;Example Employee;01/01/2025;40\r\n";
        var utf8Bom = Encoding.UTF8.GetBytes(csv);
        // The UTF-8 preamble is placed in front of the text bytes.
        var preamble = Encoding.UTF8.GetPreamble();
        var bytes = new byte[preamble.Length + utf8Bom.Length];
        System.Buffer.BlockCopy(preamble, 0, bytes, 0, preamble.Length);
        System.Buffer.BlockCopy(utf8Bom, 0, bytes, preamble.Length, utf8Bom.Length);
        return bytes;
    }

    public static int Commit(ILogicContext logic, System.Data.DataTable table)
    {
        // An empty table returns 0 and writes no audit entry.
        if (table.Rows.Count == 0) return 0;

        var added = 0;
        // These parameter values are applied only to newly added employees; updates leave them as
        // they are.
        var hourPackage = (logic.Parameters?.ParametersDto?.UseHourPackage ?? false) ? 1 : 0;
        var ignoreHolidays = logic.Parameters?.ParametersDto?.IgnoreHolidays ?? false;
        var ignoreExtraHours = logic.Parameters?.ParametersDto?.IgnoreExtraHours ?? false;

        foreach (System.Data.DataRow row in table.Rows)
        {
            // Rows without a valid number, name or entry date are skipped without notice.
            if (!TryReadRow(row, out var number, out var primaveraCode, out var name, out var entryDate, out var minWeekHours))
                continue;

            // A match whose DeletedAt is set is not updated; the row falls through and a new
            // employee is added.
            var existing = logic.EmployeeRepository.GetEmployeeByAnyNumber(number, true);
            if (existing != null && existing.DeletedAt == null)
            {
                existing.Name = name;
                existing.JoinDateDecrypt = entryDate;
                existing.MinWeekHours = minWeekHours.ToString(CultureInfo.InvariantCulture);
                existing.RhEmployeeNumber = primaveraCode;
                existing.UpdatedAt = System.DateTime.Now;

                // The returned count includes successful updates as well as additions; a failed
                // update is not counted.
                if (!logic.CrudService.Update(existing)) continue;
                added++;
                continue;
            }

            // The device name keeps the first 10 characters of the name and the initials the first
            // 8.
            var deviceName = name.Length > 10 ? name.Substring(0, 10) : name;
            var initials = name.Length > 8 ? name.Substring(0, 8) : name;
            if (string.IsNullOrWhiteSpace(initials)) initials = " ";

            // New employees get defaults: enabled, full-time, a default photo, a birth date 25
            // years before now and a fixed far-future exit date.
            var employee = new EmployeeDto
            {
                Number = number,
                Name = name,
                Enable = true,
                RhEmployeeNumber = primaveraCode,
                JoinDateDecrypt = entryDate,
                DateBirthDecrypt = System.DateTime.Now.AddYears(-25),
                MinWeekHours = minWeekHours.ToString(CultureInfo.InvariantCulture),
                DeviceName = string.IsNullOrEmpty(deviceName) ? number.ToString(CultureInfo.InvariantCulture) : deviceName,
                Initials = initials,
                WorkType = "Full-Time",
                Photo = "Imagem_default.svg",
                HoursPackage = hourPackage,
                IgnoreHolidays = ignoreHolidays,
                IgnoreExtraHours = ignoreExtraHours,
                ExitDateDecrypt = new System.DateTime(2100, 12, 31),
            };

            if (!logic.CrudService.Add(employee)) continue;
            // The vacation summary is computed for the current year, and only after a successful
            // add.
            logic.Core.CalcVacationsResume(employee.IdEmployees.ToString(), System.DateTime.Now.Year);
            added++;
        }

        // The audit entry is written once per commit when a user is present, even if no row was
        // stored.
        if (logic.EmployeeDetails?.User != null)
        {
            var msg = string.Format(Resx.ImportEmployeesIntegration, "CSV Minimal");
            logic.Core.addSystemAudit(
                AppIdentifiers.idSystemAuditTypeAction,
                msg, msg, msg, msg,
                logic.EmployeeDetails.User.IdUsers,
                "Portal");
        }

        return added;
    }

    /// <summary>
    /// A row is accepted only with an integer number (invariant culture), a non-blank name and a
    /// parseable entry date. The ERP code may be empty, and missing or digit-free hours give 0.
    /// </summary>
    private static bool TryReadRow(System.Data.DataRow row, out int number, out string primaveraCode, out string name,
        out System.DateTime entryDate, out int minWeekHours)
    {
        number = 0;
        primaveraCode = string.Empty;
        name = string.Empty;
        entryDate = default;
        minWeekHours = 0;

        if (!int.TryParse(GetCell(row, "Efectv", "Efectivo", "Number", "Numero", "Número"),
                NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            return false;

        primaveraCode = GetCell(row, "rhEmployeeNumber", "RhEmployeeNumber", "CodPrimavera", "CodigoErp");
        name = GetCell(row, "Nome", "Name");
        if (string.IsNullOrWhiteSpace(name)) return false;

        if (!TryParseFlexibleDate(GetCell(row, "DataAdmissao", "AdmissionDate", "JoinDate"), out entryDate))
            return false;

        var tipoHor = GetCell(row, "TipoHor", "TipoHora", "Horas");
        minWeekHours = ParseDigitsFromTipoHor(tipoHor);

        return true;
    }

    private static string GetCell(System.Data.DataRow row, params string[] columnNameCandidates)
    {
        // Columns are scanned in table order and matched case-insensitively against all
        // candidates, so the first matching column wins. No match gives an empty string; values
        // are trimmed.
        foreach (System.Data.DataColumn c in row.Table.Columns)
        {
            foreach (var candidate in columnNameCandidates)
            {
                if (string.Equals(c.ColumnName, candidate, System.StringComparison.OrdinalIgnoreCase))
                    return row[c]?.ToString()?.Trim() ?? string.Empty;
            }
        }

        return string.Empty;
    }

    private static bool TryParseFlexibleDate(string raw, out System.DateTime date)
    {
        date = default;
        if (string.IsNullOrWhiteSpace(raw)) return false;

        // Day-first patterns come before month-first ones, so a value whose first two parts are
        // both 12 or less is read day first. The month-first patterns only match when the first
        // part exceeds 12.
        var patterns = new[] { "d/M/yyyy", "dd/MM/yyyy", "d-M-yyyy", "dd-MM-yyyy", "yyyy-MM-dd", "M/d/yyyy", "MM/dd/yyyy" };
        if (System.DateTime.TryParseExact(raw, patterns, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            return true;

        // Falls back to the current culture's rules, then the invariant culture's.
        return System.DateTime.TryParse(raw, CultureInfo.CurrentCulture, DateTimeStyles.None, out date) ||
               System.DateTime.TryParse(raw, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
    }

    private static int ParseDigitsFromTipoHor(string tipoHor)
    {
        if (string.IsNullOrEmpty(tipoHor)) return 0;

        // All digits are kept in order and the rest dropped, e.g. "40h" gives 40.
        var sb = new System.Text.StringBuilder();
        foreach (var c in tipoHor)
        {
            if (char.IsDigit(c)) sb.Append(c);
        }

        // A result that overflows int, or one with no digits, gives 0.
        return int.TryParse(sb.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : 0;
    }

    private static System.Collections.ArrayList ReadAllLinesLegacyEncoding(string filePath)
    {
        var lines = new System.Collections.ArrayList();
        // Encoding.Default is used unless the file starts with a byte-order mark, which
        // StreamReader uses to pick the encoding instead.
        using var sr = new StreamReader(filePath, Encoding.Default);
        string? line;
        while ((line = sr.ReadLine()) != null)
        {
            lines.Add(line);
        }

        return lines;
    }

    private static System.Data.DataTable BuildDataTableFromLines(System.Collections.ArrayList readedLines)
    {
        var dataTable = new System.Data.DataTable();
        var count = 0;
        var cabecs = System.Array.Empty<string>();

        foreach (string linha in readedLines)
        {
            var linhaSplitada = linha.Split(';');
            if (count != ColumnHeaderLineCount)
            {
                // The first line's split array becomes the header cells.
                if (cabecs.Length == 0)
                    cabecs = linhaSplitada;
                else
                {
                    // The second line's cells are appended to the matching header cells. Cells
                    // beyond the first line's count are ignored, and missing ones add nothing.
                    for (var c = 0; c < cabecs.Length; c++)
                        cabecs[c] += c < linhaSplitada.Length ? linhaSplitada[c] : string.Empty;
                }

                count++;
                if (count == ColumnHeaderLineCount)
                {
                    for (var c = 0; c < cabecs.Length; c++)
                    {
                        // Spaces are removed from names. Two columns ending with the same name
                        // make DataColumnCollection.Add throw.
                        var columnName = cabecs[c].Replace(" ", string.Empty);
                        dataTable.Columns.Add(columnName, typeof(string));
                    }
                }
            }
            else
            {
                // Data lines shorter than the header are padded with empty strings, and cells
                // beyond the column count are dropped.
                var newRow = new object[dataTable.Columns.Count];
                for (var c = 0; c < dataTable.Columns.Count; c++)
                    newRow[c] = c < linhaSplitada.Length ? linhaSplitada[c] : string.Empty;
                dataTable.Rows.Add(newRow);
            }
        }

        return dataTable;
    }
}
