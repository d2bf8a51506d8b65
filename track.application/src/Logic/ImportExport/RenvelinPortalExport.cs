/*
 * Builds a fixed-width text export of clock movements. BuildRows reads each requested employee's
 * movements in the date range, keeps only those whose work code is empty or "0", and turns each
 * one into a row with a zero-padded employee number, a yyyyMMdd date and an HHmmss time. Rows
 * follow the order of the employee ids given, and within each employee they run in date order.
 * BuildTextFileUtf8 then writes the three fields of each row with no separator, one row per line.
 */
using System.Globalization;
using System.Text;
using track.domain;
using track.application.Interfaces;
using track.application.Models;

namespace track.application.Logic.ImportExport;

/// <summary>
/// Lightweight RENVELIN export: 8-digit employee number + date (yyyyMMdd) + time (HHmmss), one line per movement without a work code.
/// </summary>
public static class RenvelinPortalExport
{
    public static List<Row> BuildRows(
        ILogicContext logic,
        IReadOnlyList<Guid> employeeIds,
        DateTime startDate,
        DateTime endDate)
    {
        var rows = new List<Row>();
        if (employeeIds.Count == 0)
            return rows;

        foreach (var empId in employeeIds)
        {
            const int readMode = 1;
            var list = logic.MovementRepository.GetList(
                new List<Guid> { empId },
                startDate,
                endDate,
                true,
                false,
                readMode,
                false);

            foreach (var movement in list.OrderBy(m => m.Date).ToList())
            {
                var workCode = (movement.WorkCode ?? string.Empty).Trim();
                if (!string.IsNullOrEmpty(workCode) && workCode != "0")
                    continue;

                // An employee missing from the auxiliary tables gets number 0, which is padded to
                // "00000000".
                var rh = logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == empId)?.Number ?? 0;
                var num = rh.ToString(CultureInfo.InvariantCulture);
                // Left-pads with zeros to eight characters, so 1234 becomes "00001234". A number
                // that is already longer than eight digits is left unchanged.
                while (num.Length < 8)
                    num = "0" + num;

                rows.Add(new Row
                {
                    Number = num,
                    Date = movement.Date.ToString("yyyyMMdd", CultureInfo.InvariantCulture),
                    Time = movement.Date.ToString("HHmmss", CultureInfo.InvariantCulture)
                });
            }
        }

        return rows;
    }

    public static byte[] BuildTextFileUtf8(IEnumerable<Row> rows)
    {
        var sb = new StringBuilder();
        foreach (var r in rows)
        {
            sb.Append(r.Number);
            sb.Append(r.Date);
            sb.Append(r.Time);
            // The line break is Environment.NewLine, so it differs between platforms.
            sb.AppendLine();
        }

        return Encoding.UTF8.GetBytes(sb.ToString());
    }

    public sealed class Row
    {
        public string Number { get; set; } = string.Empty;
        public string Date { get; set; } = string.Empty;
        public string Time { get; set; } = string.Empty;
    }
}
