/*
 * Turns stored attendance movements into rows for an export workbook. BuildRows loads the
 * movements for the given employees and dates, maps each one to an employee number and name, and
 * sorts them by number and then by time. It then pairs consecutive same-day movements of the same
 * employee into begin and end hours, one output row per pair. BuildWorkbookBytes writes those rows
 * from worksheet row 4 onward and returns the xlsx bytes, and GetWorkbookFileName supplies a
 * timestamped name for them.
 */
using System.Globalization;
using ClosedXML.Excel;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.domain.Entities;
using track.resources.Resources.Localization;

namespace track.application.Logic.ImportExport;

/// <summary>
/// Cezanne HR portal export: maps <see cref="MovementDto"/> rows to the attendance workbook.
/// </summary>
public static class CezanneHrPortalExport
{
    /// <summary>
    /// Builds worksheet rows from stored movements (one pair of same-day movements per output row),
    /// ordered by employee number, then date.
    /// </summary>
    public static List<Row> BuildRows(
        ILogicContext logic,
        IReadOnlyList<Guid> employeeIdsOrdered,
        DateTime startDate,
        DateTime endInclusive)
    {
        List<Row> rows = new();
        if (employeeIdsOrdered.Count == 0)
        {
            return rows;
        }

        // The enabled list is preferred, falling back to the full list. Employees not found in the
        // map get a blank name and number "0", and ToDictionary throws on duplicate ids.
        IEnumerable<EmployeeAggregateDto> enabled = logic.EmployeeDetails.EmployeeEnabledList
            ?? logic.EmployeeDetails.EmployeeList
            ?? Enumerable.Empty<EmployeeAggregateDto>();
        Dictionary<Guid, EmployeeDto?> byId = enabled.ToDictionary(e => e.IdEmployees, e => e.Employee);

        // The order of the given ids does not set the output order; the sort below does.
        List<MovementDto> movements = logic.MovementRepository.GetList(
            employeeIdsOrdered.ToList(),
            startDate,
            endInclusive);
        if (movements.Count == 0)
        {
            return rows;
        }

        // SortKey makes numeric codes compare by value, so "9" and "10" become "0000000009" and
        // "0000000010" and 9 comes first; non-numeric codes compare as raw text. Ties are broken
        // by the full movement timestamp.
        var ordered = movements
            .Select(m =>
            {
                byId.TryGetValue(m.IdEmployee, out EmployeeDto? e);
                // RhEmployeeNumber is preferred; when it is blank, Number is written in invariant
                // form.
                string num = (e?.RhEmployeeNumber ?? string.Empty).Trim();
                if (num.Length == 0)
                {
                    num = e?.Number.ToString(CultureInfo.InvariantCulture) ?? "0";
                }

                return (Number: num, Name: e?.Name ?? string.Empty, Date: m.Date);
            })
            .OrderBy(x => SortKey(x.Number), StringComparer.Ordinal)
            .ThenBy(x => x.Date)
            .ToList();

        // These variables hold the row being built; an empty number means no movement is open.
        string number = string.Empty;
        string firstName = string.Empty;
        string dateStr = string.Empty;
        string beginHour = string.Empty;
        string endHour = string.Empty;
        DateTime currentDate = default;

        // FlushRow captures the row state, does nothing when no movement is open, and does not
        // clear the state, so callers reset or overwrite it afterwards.
        void FlushRow()
        {
            if (number.Length == 0)
            {
                return;
            }

            // dateStr is always written in dd/MM/yyyy with the invariant culture, so parsing
            // normally succeeds; otherwise the date of currentDate is used.
            if (!DateTime.TryParseExact(dateStr, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime rowDate))
            {
                rowDate = currentDate.Date;
            }

            rows.Add(new Row
            {
                Number = number,
                FirstName = firstName,
                LastName = "",
                NameType = "Marcações Dordebex",
                Date = rowDate,
                Code = "NX",
                Activity = "Frequência",
                TimeCode = "HT",
                BeginHour = beginHour,
                EndHour = endHour,
                Comments = "",
                Action = ""
            });
        }

        foreach ((string Num, string Nm, DateTime Dt) in ordered)
        {
            // With no open movement, this one opens a row and supplies its begin hour.
            if (number.Length == 0)
            {
                number = Num;
                firstName = Nm;
                currentDate = Dt;
                dateStr = Dt.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                beginHour = Dt.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
                continue;
            }

            // A second movement of the same employee on the same day closes the row. For example,
            // 08:00, 12:00, 13:00 and 17:00 give rows 08–12 and 13–17, while 08:00, 12:00 and
            // 13:00 give 08–12 and a row for 13:00 with no end.
            if (number == Num)
            {
                string thisDay = Dt.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                if (thisDay == dateStr)
                {
                    endHour = Dt.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
                    FlushRow();
                    number = string.Empty;
                    firstName = string.Empty;
                    dateStr = string.Empty;
                    beginHour = string.Empty;
                    endHour = string.Empty;
                    continue;
                }

                // On a new day, the open movement is flushed alone with an empty end hour and this
                // movement opens the next row; endHour is reset because FlushRow does not clear
                // it.
                FlushRow();
                number = Num;
                firstName = Nm;
                currentDate = Dt;
                dateStr = Dt.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                beginHour = Dt.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
                endHour = string.Empty;
                continue;
            }

            // A different employee flushes the open movement the same way before starting a new
            // row.
            FlushRow();
            number = Num;
            firstName = Nm;
            currentDate = Dt;
            dateStr = Dt.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            beginHour = Dt.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
            endHour = string.Empty;
        }

        // An unpaired last movement is flushed as a row with no end hour.
        FlushRow();
        return rows;
    }

    /// <summary>
    /// Integers are zero-padded to 10 digits so that ordinal order matches numeric order; any other
    /// text is returned unchanged.
    /// </summary>
    private static string SortKey(string number)
    {
        if (!int.TryParse(number, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n))
        {
            return number;
        }

        return n.ToString("D10", CultureInfo.InvariantCulture);
    }

    public static byte[] BuildWorkbookBytes(IReadOnlyList<Row> rows)
    {
        using XLWorkbook wb = new();
        // A new workbook normally has no worksheets, so this adds one.
        IXLWorksheet ws = wb.Worksheets.Count > 0 ? wb.Worksheet(1) : wb.AddWorksheet("CezanneHR");
        for (int i = 0; i < rows.Count; i++)
        {
            Row row = rows[i];
            // Data starts at worksheet row 4 and leaves rows 1 to 3 empty.
            IXLRow line = ws.Row(4 + i);
            line.Cell(1).Value = row.Number;
            line.Cell(2).Value = row.FirstName;
            line.Cell(3).Value = row.LastName;
            line.Cell(4).Value = row.NameType;
            // The date is written as a date value, while the begin and end hours are written as
            // text.
            line.Cell(5).Value = row.Date;
            line.Cell(6).Value = row.Code;
            line.Cell(7).Value = row.Activity;
            line.Cell(8).Value = row.TimeCode;
            line.Cell(9).Value = row.BeginHour;
            line.Cell(10).Value = row.EndHour;
            // Columns 11 and 12 are always written empty, whatever the row's Comments and Action
            // hold.
            line.Cell(11).Value = string.Empty;
            line.Cell(12).Value = string.Empty;
        }

        // Column widths are fitted only after all rows are written.
        ws.Columns().AdjustToContents();
        using MemoryStream ms = new();
        wb.SaveAs(ms);
        // The workbook is saved to memory and the buffer is copied out before both are disposed.
        return ms.ToArray();
    }

    /// <summary>
    /// Uses a yyyyMMddHHmmss stamp in the invariant culture, so the file names sort in time order.
    /// </summary>
    public static string GetWorkbookFileName(DateTime stamp)
        => "CezanneHR_" + stamp.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + ".xlsx";

    /// <summary>
    /// The default values match the constants that BuildRows sets explicitly. BuildWorkbookBytes
    /// reads every property except Comments and Action.
    /// </summary>
    public sealed class Row
    {
        public string Number { get; init; } = string.Empty;
        public string FirstName { get; init; } = string.Empty;
        public string LastName { get; init; } = string.Empty;
        public string NameType { get; init; } = "Marcações Dordebex";
        public DateTime Date { get; init; }
        public string Code { get; init; } = "NX";
        public string Activity { get; init; } = "Frequência";
        public string TimeCode { get; init; } = "HT";
        public string BeginHour { get; init; } = string.Empty;
        public string EndHour { get; init; } = string.Empty;
        public string Comments { get; init; } = string.Empty;
        public string Action { get; init; } = string.Empty;
    }
}
