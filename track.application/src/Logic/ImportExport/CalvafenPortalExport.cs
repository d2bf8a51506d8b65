/*
 * Turns each listed employee's movements in a date range into pipe-separated portal lines.
 * BuildRows fetches and date-sorts one employee's movements at a time. It pairs each task-start
 * with the movement directly after it when that one is a task-stop with the same work code, and
 * derives a padded task code, an hour quantity, a padded employee number and a task name for each
 * pair. The resolver methods look the task up by the movement's task id and then by code.
 * BuildTextFileUtf8 writes the rows returned by BuildRows, one line per row.
 */
using System.Globalization;
using System.Text;
using track.application.Interfaces;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;

namespace track.application.Logic.ImportExport;

/// <summary>
/// Builds Calvafen portal TEXT from movement pairs (task start / task stop).
/// </summary>
public static class CalvafenPortalExport
{
    /// <summary>
    /// Every field is already formatted text, and BuildTextFileUtf8 writes them in this declared
    /// order.
    /// </summary>
    public sealed class Row
    {
        public string TaskNumber { get; set; } = string.Empty;
        public string Date { get; set; } = string.Empty;
        public string Time { get; set; } = string.Empty;
        public string Quantity { get; set; } = string.Empty;
        public string Number { get; set; } = string.Empty;
        public string TaskName { get; set; } = string.Empty;
    }

    /// <summary>
    /// Rows only when a task-start movement is immediately followed by a task-stop with the same work code.
    /// </summary>
    public static List<Row> BuildRows(
        ILogicContext logic,
        IReadOnlyList<Guid> employeeIds,
        DateTime startDate,
        DateTime endDate)
    {
        var result = new List<Row>();
        if (employeeIds.Count == 0)
            return result;

        foreach (Guid empId in employeeIds)
        {
            // Movements are fetched one employee at a time, so a start and a stop from different
            // employees are never paired.
            var movements = logic.MovementRepository.GetList(
                new List<Guid> { empId },
                startDate,
                endDate,
                true,
                false,
                1,
                false);
            // Pairing depends on adjacency, so the list must be in chronological order. A
            // task-start that is the last movement has no successor and yields no row.
            var ordered = movements.OrderBy(m => m.Date).ToList();

            for (int i = 0; i < ordered.Count - 1; i++)
            {
                var start = ordered[i];
                var stop = ordered[i + 1];
                if (start.MovimentType != AppIdentifiers.idMovimentsTypeTaskStart)
                    continue;
                if (stop.MovimentType != AppIdentifiers.idMovimentsTypeTaskStop)
                    continue;
                // The comparison is ordinal and case-sensitive, and two null work codes count as
                // equal.
                if (!string.Equals(start.WorkCode, stop.WorkCode, StringComparison.Ordinal))
                    continue;

                DateTime d0 = start.Date;
                DateTime d1 = stop.Date;
                string taskCode = ResolveTaskCode(logic, start);
                // Left-pads with zeros to six characters, so "42" becomes "000042". Longer codes
                // are kept whole.
                while (taskCode.Length < 6)
                    taskCode = "0" + taskCode;

                var span = d1 - d0;
                // Hours get at least two integer digits and two decimals, and then a comma
                // separator. For example, 1h30 gives 1.5, then "01.50", then "01,50".
                string quantity = span.TotalHours.ToString("00.00", CultureInfo.InvariantCulture).Replace('.', ',');

                // An employee missing from the auxiliary table gets number 0, which pads to
                // "00000000".
                int number = logic.AuxiliarTables.Employees
                    .FirstOrDefault(e => e.IdEmployees == empId)?.Number ?? 0;
                string bio = number.ToString(CultureInfo.InvariantCulture);
                while (bio.Length < 8)
                    bio = "0" + bio;

                string taskName = ResolveTaskDisplayName(logic, start);
                // With separators, only the second segment is kept. "A - Painting - X" becomes
                // "Painting".
                if (taskName.IndexOf(" - ", StringComparison.Ordinal) >= 0)
                    taskName = taskName.Split(new[] { " - " }, StringSplitOptions.None)[1];

                result.Add(new Row
                {
                    TaskNumber = taskCode,
                    Date = d0.ToString("ddMMyyyy", CultureInfo.InvariantCulture),
                    Time = d0.ToString("HHmmss", CultureInfo.InvariantCulture),
                    Quantity = quantity,
                    Number = bio,
                    TaskName = taskName
                });

                // Steps past the stop that was just used, so the next check starts at the movement
                // after it.
                i++;
            }
        }

        return result;
    }

    /// <summary>
    /// Prefers the trimmed Code of the task referenced by a non-empty IdTaskManagement. When there
    /// is no such task or its code is blank, it falls back to the trimmed WorkCode, or to empty
    /// when that is null.
    /// </summary>
    private static string ResolveTaskCode(ILogicContext logic, MovementDto m)
    {
        if (m.IdTaskManagement.HasValue && m.IdTaskManagement.Value != Guid.Empty)
        {
            var task = logic.CrudService.Get<TaskManagementDto>(m.IdTaskManagement.Value);
            if (task != null && !string.IsNullOrWhiteSpace(task.Code))
                return task.Code.Trim();
        }

        return (m.WorkCode ?? string.Empty).Trim();
    }

    /// <summary>
    /// Looks the task up again by its Code column and returns the first match's Name. It returns
    /// empty when there is no code or no match.
    /// </summary>
    private static string ResolveTaskDisplayName(ILogicContext logic, MovementDto m)
    {
        string code = ResolveTaskCode(logic, m);
        if (string.IsNullOrEmpty(code))
            return string.Empty;
        var task = logic.CrudService.GetByColumn<TaskManagementDto>(code, "Code").FirstOrDefault();
        return task?.Name ?? string.Empty;
    }

    /// <summary>
    /// Encoding.UTF8.GetBytes writes no byte-order mark. AppendLine ends each line with
    /// Environment.NewLine.
    /// </summary>
    public static byte[] BuildTextFileUtf8(IEnumerable<Row> rows)
    {
        var sb = new StringBuilder();
        foreach (var r in rows)
        {
            sb.Append(r.TaskNumber).Append('|');
            sb.Append(r.Date).Append('|');
            sb.Append(r.Time).Append('|');
            sb.Append(r.Quantity).Append('|');
            sb.Append(r.Number).Append('|');
            sb.Append(r.TaskName);
            sb.AppendLine();
        }

        return Encoding.UTF8.GetBytes(sb.ToString());
    }
}
