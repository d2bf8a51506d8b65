/*
 * Exports clock movements as a ZIP archive with one semicolon-separated .dat file per device code.
 * BuildRows loads the movements of the given employees for the period and drops those whose
 * employee is not in the employee list. It turns each remaining one, in time order, into a Row
 * with formatted date and hour, device code and the employee's earliest movement day.
 * BuildZipOfDatFiles groups the rows by device and writes each group as an archive entry, in time
 * order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using track.application.Interfaces;

namespace track.application.Logic.ImportExport;

/// <summary>Minimal (Primavera-style) movement export: one ZIP with a <c>.dat</c> file per device.</summary>
public static class MinimalExportMovementsPortalExport
{
    public sealed class Row
    {
        public DateTime SortDate { get; init; }
        public string Number { get; init; } = string.Empty;
        public string Date { get; init; } = string.Empty;
        public string Hour { get; init; } = string.Empty;
        public string X { get; init; } = "X";
        public string Device { get; init; } = string.Empty;
        public string DateHour { get; init; } = string.Empty;
        public string Pd { get; init; } = "PD";
        public string ExtractionDate { get; init; } = string.Empty;
    }

    /// <summary>Builds one row per movement of the given employees in the period, ordered by date.</summary>
    public static List<Row> BuildRows(ILogicContext logic, IReadOnlyList<Guid> employeeIds, DateTime startDate,
        DateTime endInclusive)
    {
        if (employeeIds.Count == 0) return new List<Row>();

        var employees = logic.EmployeeDetails.EmployeeEnabledList ?? logic.EmployeeDetails.EmployeeList ?? Enumerable.Empty<track.application.Dtos.Aggregates.EmployeeAggregateDto>();
        var devices = logic.EmployeeDetails.DeviceList ?? new List<track.domain.Entities.DeviceDto>();
        // ToDictionary throws if two devices share an IdDevices value.
        var devByGuid = devices.ToDictionary(d => d.IdDevices, d => d);

        var movs = logic.MovementRepository.GetList(employeeIds.ToList(), startDate, endInclusive,
            true, false, 1, false);
        if (movs.Count == 0) return new List<Row>();

        // The earliest movement day of each employee in this result; it is written as
        // ExtractionDate on all of that employee's rows.
        var lastFiltered = movs.GroupBy(m => m.IdEmployee)
            .ToDictionary(g => g.Key, g => g.Min(x => x.Date).Date);

        var rows = new List<Row>();
        foreach (var mov in movs.OrderBy(m => m.Date))
        {
            var emp = employees.FirstOrDefault(e => e.IdEmployees == mov.IdEmployee);
            if (emp == null) continue;

            // A movement with an unknown device, or a device without a code, is filed under
            // "DEVICE".
            devByGuid.TryGetValue(mov.Device, out var dev);
            var deviceCode = (dev?.Code ?? string.Empty).Trim();
            if (string.IsNullOrEmpty(deviceCode)) deviceCode = "DEVICE";

            // The employee's RH number is used when set; otherwise the internal number is used.
            var efect = (emp.RhEmployeeNumber ?? string.Empty).Trim();
            if (string.IsNullOrEmpty(efect)) efect = emp.Number.ToString(CultureInfo.InvariantCulture);

            var d = mov.Date;
            var dateStr = d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            var horaStr = d.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
            // Date and time are joined with no separator, e.g. the date text followed directly by
            // 08:30:00.
            var dthString = dateStr + d.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
            lastFiltered.TryGetValue(mov.IdEmployee, out var extractionDay);
            var extractionStr = extractionDay.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

            rows.Add(new Row
            {
                Number = efect,
                Date = dateStr,
                Hour = horaStr,
                X = "X",
                Device = deviceCode,
                DateHour = dthString,
                Pd = "PD",
                ExtractionDate = extractionStr,
                SortDate = d,
            });
        }

        return rows;
    }

    /// <summary>One ZIP entry per device group, UTF-8 without BOM, CRLF between lines (legacy Primavera import files).</summary>
    public static byte[] BuildZipOfDatFiles(IReadOnlyList<Row> rows, DateTime fileNameStamp)
    {
        // No rows gives an empty byte array instead of an empty archive.
        if (rows.Count == 0) return Array.Empty<byte>();

        // Each invalid file-name character becomes an underscore, e.g. "A/B" gives "A_B".
        static string NormFileName(string path) =>
            string.Join("_", path.Split(Path.GetInvalidFileNameChars()));

        var stamp = fileNameStamp.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture);

        using var ms = new MemoryStream();
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, leaveOpen: true))
        {
            foreach (var g in rows.GroupBy(r => r.Device))
            {
                var fileBase = NormFileName(g.Key);
                if (string.IsNullOrEmpty(fileBase)) fileBase = "DEVICE";
                // The stamp follows the device code with no separator, then ".dat".
                var entryName = fileBase + stamp + ".dat";
                var entry = zip.CreateEntry(entryName, CompressionLevel.Fastest);
                // The using declarations close the entry and its writer at the end of each group,
                // before the next entry is created.
                using var es = entry.Open();
                using var sw = new StreamWriter(es, new UTF8Encoding(encoderShouldEmitUTF8Identifier: false));
                sw.NewLine = "\r\n";
                // Rows within each device file are written in movement time order.
                foreach (var x in g.OrderBy(r => r.SortDate))
                {
                    var line = $"{x.Number};{x.Date};{x.Hour};{x.X};{x.Device};{x.DateHour};{x.Pd};{x.ExtractionDate}";
                    sw.WriteLine(line);
                }
            }
        }

        // The archive block above has closed, so the archive is complete before the bytes are
        // copied.
        return ms.ToArray();
    }
}
