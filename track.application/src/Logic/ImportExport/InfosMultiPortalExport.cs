/*
 * Turns stored clock movements of the selected employees into flat rows, then into a fixed-layout
 * UTF-8 text file for Infosistema Multi-Portal import. BuildRows reads employees, devices and
 * movement-type names from the logic context, fetches the movements in the date range, and emits
 * one Row per movement whose employee is known, ordered by date. BuildDatosFileUtf8 then writes
 * one line per Row using only the device number, movement type, date and employee number; the
 * device and type names are carried for other callers. The two methods share no state, so rows can
 * be filtered or reordered between the calls.
 */
using System.Globalization;
using System.Text;
using track.application.Interfaces;
using track.domain;

namespace track.application.Logic.ImportExport;

/// <summary>
/// Infosistema Multi-Portal import-style export: employee + movement type + date/time → <c>DATOS.txt</c> (UTF-8).
/// </summary>
public static class InfosMultiPortalExport
{
    /// <summary>
    /// Rows in chronological order.
    /// </summary>
    public static List<Row> BuildRows(
        ILogicContext logic,
        IReadOnlyList<Guid> employeeIds,
        DateTime startDate,
        DateTime endInclusive)
    {
        // An empty selection returns at once, without querying the movement repository.
        if (employeeIds.Count == 0)
        {
            return new List<Row>();
        }

        // The enabled-employee list is preferred, so when it is present, movements of employees
        // missing from it are dropped below. The full list and then an empty sequence are the
        // fallbacks.
        var allEmployees = logic.EmployeeDetails.EmployeeEnabledList ?? logic.EmployeeDetails.EmployeeList
                           ?? Enumerable.Empty<track.application.Dtos.Aggregates.EmployeeAggregateDto>();
        // ToDictionary throws if two devices share an IdDevices.
        var deviceById = (logic.EmployeeDetails.DeviceList ?? new List<track.domain.Entities.DeviceDto>())
            .ToDictionary(d => d.IdDevices, d => d);
        // Grouping by id tolerates duplicate movement types, and the first name in each group
        // wins.
        var movTypeNameById = (logic.AuxiliarTables.MovimentTypes ?? new List<track.domain.Entities.MovimentTypeDto>())
            .GroupBy(t => t.IdMovimentsType)
            .ToDictionary(g => g.Key, g => g.First().Name);

        var movements = logic.MovementRepository.GetList(employeeIds.ToList(), startDate, endInclusive, true, false, 1, false);
        var rows = new List<Row>();

        // OrderBy is stable, so movements with equal dates keep the repository's order.
        foreach (var mov in movements.OrderBy(m => m.Date))
        {
            // Each movement does a linear scan of the employee list.
            var emp = allEmployees.FirstOrDefault(e => e.IdEmployees == mov.IdEmployee);
            if (emp == null)
            {
                continue;
            }

            // An unknown device leaves dev null, which gives an empty name and device number 0.
            deviceById.TryGetValue(mov.Device, out var dev);
            var deviceName = dev?.Name ?? string.Empty;
            var deviceNumber = dev?.Number ?? 0;

            movTypeNameById.TryGetValue(mov.MovimentType, out var movTypeName);
            movTypeName ??= string.Empty;

            rows.Add(new Row
            {
                NumberEmp = emp.Number,
                DeviceName = deviceName,
                MovName = movTypeName,
                Date = mov.Date,
                MovimentType = mov.MovimentType,
                DeviceNumber = deviceNumber,
            });
        }

        return rows;
    }

    /// <summary>
    /// Writes <c>DATOS.txt</c> for Infosistema Multi-Portal import.
    /// <para>
    /// Format:
    /// <c>@ A 0 B1 1 YYMMDDHHmm 0 000000 CC XXXXX</c>
    /// </para>
    /// </summary>
    public static byte[] BuildDatosFileUtf8(IEnumerable<Row> rows, string companyNumberRaw)
    {
        // The company code is forced to exactly two characters: null gives "00", "7" gives "07"
        // and "123" gives "12".
        var company = companyNumberRaw ?? "00";
        if (company.Length > 2) company = company.Substring(0, 2);
        while (company.Length < 2) company = "0" + company;

        // Passing true makes the StreamWriter emit a UTF-8 byte order mark at the start of the
        // output.
        var enc = new UTF8Encoding(encoderShouldEmitUTF8Identifier: true);
        using var ms = new MemoryStream();
        // leaveOpen keeps the MemoryStream usable after the writer is disposed, and disposal
        // flushes the buffered text before ToArray reads it.
        using (var sw = new StreamWriter(ms, enc, 1024, leaveOpen: true))
        {
            foreach (var r in rows)
            {
                var sbDatosLine = new StringBuilder();
                sbDatosLine.Append('@');

                var staticNumberStr = r.DeviceNumber.ToString(CultureInfo.InvariantCulture);
                if (string.IsNullOrEmpty(staticNumberStr)) staticNumberStr = "0";
                var staticNumberChar = staticNumberStr[0];
                // Only the first digit of the device number is used, shifted up by 16 character
                // codes. Device 12 gives '1' (49), which becomes 'A' (65); device 0 gives '0',
                // which becomes '@'.
                staticNumberChar = Convert.ToChar(Convert.ToInt32(staticNumberChar, CultureInfo.InvariantCulture) + 16, CultureInfo.InvariantCulture);

                sbDatosLine.Append(staticNumberChar);
                sbDatosLine.Append('0');

                // Only these three entry movement types are written as B1. Every other type,
                // including an unknown one, becomes B2.
                if (r.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork ||
                    r.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak ||
                    r.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                {
                    sbDatosLine.Append("B1");
                }
                else
                {
                    sbDatosLine.Append("B2");
                }

                sbDatosLine.Append('1');

                // The five appends produce ten digits in yyMMddHHmm order on a 24-hour clock, and
                // seconds are dropped.
                var d = r.Date;
                sbDatosLine.Append(d.ToString("yy", CultureInfo.InvariantCulture));
                sbDatosLine.Append(d.ToString("MM", CultureInfo.InvariantCulture));
                sbDatosLine.Append(d.ToString("dd", CultureInfo.InvariantCulture));
                sbDatosLine.Append(d.ToString("HH", CultureInfo.InvariantCulture));
                sbDatosLine.Append(d.ToString("mm", CultureInfo.InvariantCulture));

                sbDatosLine.Append('0');
                sbDatosLine.Append("000000");
                sbDatosLine.Append(company);

                // The number is padded to at least five digits, so 42 gives "00042". A number
                // longer than five digits is written in full, which lengthens the line.
                var empStr = r.NumberEmp.ToString("#00000", CultureInfo.InvariantCulture);
                sbDatosLine.Append(empStr);
                sw.WriteLine(sbDatosLine.ToString());
            }
        }

        return ms.ToArray();
    }

    public sealed class Row
    {
        public int NumberEmp { get; init; }

        public string DeviceName { get; init; } = string.Empty;

        public string MovName { get; init; } = string.Empty;

        public DateTime Date { get; init; }

        public Guid MovimentType { get; init; }

        public int DeviceNumber { get; init; }
    }
}
