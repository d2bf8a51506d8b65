using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;

namespace track.application.Reporting
{
    /// <summary>
    /// The movements of the selected employees on the selected devices, per employee and day, for
    /// the portal's "movements per device" report (XtraReportEmployeesByDevice): the day's movements
    /// in time order paired as entry and exit (at most three pairs shown), and the hours between
    /// the paired movements.
    /// </summary>
    public class logicReportEmployeesByDevice
    {
        /// <param name="devices">The selected devices: id to name.</param>
        /// <param name="departments">The departments of the selected employees (not used for the filter: the employees are).</param>
        /// <param name="selectedEmployees">The selected employees' ids, each in quotes, comma separated.</param>
        /// <param name="selectedDevices">The selected devices' ids, each in quotes, comma separated.</param>
        /// <param name="result">One row per employee and day: number, date, weekDayName, movEntry1..3, movExit1..3, efectiveHours.</param>
        /// <param name="employees">One row per employee with movements: idEmployee, number, rhEmployeeNumber, name, depName.</param>
        /// <param name="total">The number of movements found.</param>
        public static void ConsultData(ILogicContext logic, Dictionary<string, string> devices, ArrayList departments,
            string selectedEmployees, string selectedDevices, DateTime start, DateTime end,
            out DataTable result, out DataTable employees, out int total)
        {
            result = new DataTable();
            foreach (var column in new[] { "idEmployee", "number", "date", "weekDayName", "movEntry1", "movExit1", "movEntry2", "movExit2", "movEntry3", "movExit3", "efectiveHours" })
                result.Columns.Add(column, typeof(string));
            employees = new DataTable();
            foreach (var column in new[] { "idEmployee", "number", "rhEmployeeNumber", "name", "depName" })
                employees.Columns.Add(column, typeof(string));

            var movements = logic.MovementRepository.GetAggregateList(new MovementAggregateFilter
            {
                StartDate = start,
                EndDate = end,
                OnlyTimeMovements = false,
                EmployeeIds = Ids(selectedEmployees),
                DeviceIds = devices != null && devices.Count > 0 ? devices.Keys.Select(Guid.Parse).ToList() : Ids(selectedDevices)
            }).Where(x => x.Employee != null && x.Movement != null).ToList();
            total = movements.Count;

            foreach (var employeeMovements in movements.GroupBy(x => x.Employee.IdEmployees).OrderBy(g => g.First().Employee.Number))
            {
                var employee = employeeMovements.First();
                employees.Rows.Add(employee.Employee.IdEmployees.ToString(), employee.Employee.Number.ToString(),
                    employee.Employee.RhEmployeeNumber, employee.Employee.Name, employee.Department?.Name ?? string.Empty);

                foreach (var day in employeeMovements.GroupBy(x => x.Movement.Date.Date).OrderBy(g => g.Key))
                {
                    var times = day.Select(x => x.Movement.Date).OrderBy(x => x).ToList();
                    var row = result.NewRow();
                    row["idEmployee"] = employee.Employee.IdEmployees.ToString();
                    row["number"] = employee.Employee.Number.ToString();
                    row["date"] = day.Key.ToString("yyyy-MM-dd");
                    row["weekDayName"] = BusinessCalendarHelper.GetWeekDayName(day.Key, 0);
                    var worked = TimeSpan.Zero;
                    for (int i = 0; i < times.Count; i += 2)
                    {
                        int pair = i / 2 + 1;
                        if (pair <= 3)
                        {
                            row["movEntry" + pair] = times[i].ToString("HH:mm");
                            if (i + 1 < times.Count)
                                row["movExit" + pair] = times[i + 1].ToString("HH:mm");
                        }
                        if (i + 1 < times.Count)
                            worked += times[i + 1] - times[i];
                    }
                    row["efectiveHours"] = ((int)worked.TotalHours).ToString("00") + ":" + worked.Minutes.ToString("00");
                    result.Rows.Add(row);
                }
            }
        }

        private static List<Guid> Ids(string quotedIds) =>
            (quotedIds ?? string.Empty).Split(new[] { ',', '\'', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => Guid.TryParse(x, out var id) ? id : Guid.Empty)
                .Where(id => id != Guid.Empty)
                .ToList();
    }
}
