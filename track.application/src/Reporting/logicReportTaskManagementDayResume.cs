using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.Helpers;
using track.application.Interfaces;

namespace track.application.Reporting
{
    /// <summary>
    /// The task-management day resume of the portal (XtraReportReportTaskManagementDayResume): per
    /// employee and day, the movements with a task's work code in time order, each two a task's
    /// start and end (at most two pairs shown), the hours between them and the tasks' names.
    /// </summary>
    public class logicReportTaskManagementDayResume
    {
        /// <param name="employeeIds">The selected employees' ids, each in quotes, comma separated.</param>
        /// <param name="result">Columns idEmployees, number, name, date, weekDayName, movEntry1, movExit1, movEntry2, movExit2, efectiveHours, extraInfo.</param>
        public static void ConsultData(ILogicContext logic, string employeeIds, DateTime start, DateTime end, ref DataTable result)
        {
            result = new DataTable();
            result.Columns.Add("idEmployees", typeof(string));
            result.Columns.Add("number", typeof(int));
            foreach (var column in new[] { "name", "date", "weekDayName", "movEntry1", "movExit1", "movEntry2", "movExit2", "efectiveHours", "extraInfo" })
                result.Columns.Add(column, typeof(string));

            var ids = (employeeIds ?? string.Empty).Split(new[] { ',', '\'', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => Guid.TryParse(x, out var id) ? id : Guid.Empty).Where(id => id != Guid.Empty).ToList();
            var movements = logic.TaskManagementRepository.GetTaskManagementMovements(ids, start.Date, end.Date.AddDays(1).AddSeconds(-1));

            foreach (var day in movements.GroupBy(x => new { x.IdEmployees, x.Date.Date }).OrderBy(g => g.First().Number).ThenBy(g => g.Key.Date))
            {
                var list = day.OrderBy(x => x.Date).ToList();
                var row = result.NewRow();
                row["idEmployees"] = day.Key.IdEmployees.ToString();
                row["number"] = list[0].Number;
                row["name"] = list[0].Name;
                row["date"] = day.Key.Date.ToString("yyyy-MM-dd");
                row["weekDayName"] = BusinessCalendarHelper.GetWeekDayName(day.Key.Date, 0);
                var worked = TimeSpan.Zero;
                for (int i = 0; i < list.Count; i += 2)
                {
                    int pair = i / 2 + 1;
                    if (pair <= 2)
                    {
                        row["movEntry" + pair] = list[i].Date.ToString("HH:mm");
                        if (i + 1 < list.Count)
                            row["movExit" + pair] = list[i + 1].Date.ToString("HH:mm");
                    }
                    if (i + 1 < list.Count)
                        worked += list[i + 1].Date - list[i].Date;
                }
                row["efectiveHours"] = ((int)worked.TotalHours).ToString("00") + ":" + worked.Minutes.ToString("00");
                row["extraInfo"] = string.Join(", ", list.Select(x => x.Task).Where(x => !string.IsNullOrEmpty(x)).Distinct());
                result.Rows.Add(row);
            }
        }
    }
}
