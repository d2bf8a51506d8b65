/*
 * Drives one report screen through its buttons on a main window opened by DesktopSession. Setup
 * data goes in through the services, Logic.CrudService and raw SQL. The search binds a DataTable
 * to the grid, and the export writes a workbook that is read back with ClosedXML. The single test
 * then moves two employees' second day to other schedules and searches again, so the later
 * assertions depend on the rows built before them.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using time.track;
using track.domain;
using track.domain.Entities;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>The report screens behind the licence (DesktopSession), each through its own handlers on the main window.</summary>
    public class ReportsRound5Tests
    {
        /// <summary>
        /// Reflection lookup of a field by name, public or not. A wrong name makes GetValue fail on
        /// a null FieldInfo.
        /// </summary>
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        private static void Click(object owner, string button) => Field<SimpleButton>(owner, button).PerformClick();

        private static global::track.composition.Logic Logic => Parametro.appLogic.Logic;

        [Fact]
        public void SYDALOR_report_lists_each_day_of_two_employees_with_schedule_and_clockings_writes_them_to_Excel_and_refuses_no_employee()
        {
            FormMain main = DesktopSession.OpenMain();
            DesktopSession.Run(() =>
            {
                // A random six-character suffix gives the department, employee and schedule names
                // a new value on every run.
                string tag = "SY" + Guid.NewGuid().ToString("N").Substring(0, 6);
                var department = main.CatalogResources.Departments.Save(new DepartmentDto { Name = tag, Description = tag, Code = tag });
                var employees = new[] { "Ana", "Rui" }.Select((name, i) => new EmployeeDto
                {
                    IdEmployees = Guid.NewGuid(), Number = 3100 + i, Name = name + " " + tag, IdDepartment = department.Id, Enable = true, CreatedAt = DateTime.Now
                }).ToArray();
                // Entry and exit hours are offsets from the application's minimum date, so only
                // their time counts: 09:00 to 17:00 makes 8 hours.
                var schedule = new ScheduleDto
                {
                    Name = "Day " + tag,
                    EntryHour = global::track.domain.Constants.AppConstants.GetMinimunDate().AddHours(9),
                    ExitHour = global::track.domain.Constants.AppConstants.GetMinimunDate().AddHours(17)
                };
                serviceFactory.ScheduleService.SaveSchedule(schedule);
                // The report covers the 10th of the current month and the day after it, and
                // ChangeDay sets both days to the schedule.
                var day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 10);
                Guid zone = Guid.NewGuid(), card = Guid.NewGuid();
                // The zone and card rows are linked to the first employee only.
                Logic.GenericRepository.ExecuteCustom("INSERT INTO Zones (idZones, name) VALUES (@Id, 'Hall')", new { Id = zone });
                Logic.GenericRepository.ExecuteCustom("INSERT INTO EmployeesZones (idEmployeesZones, idEmployees, idZones) VALUES (@Id, @Employee, @Zone)", new { Id = Guid.NewGuid(), Employee = employees[0].IdEmployees, Zone = zone });
                Logic.GenericRepository.ExecuteCustom("INSERT INTO RfidCards (idRfidCards, number) VALUES (@Id, '7001')", new { Id = card });
                Logic.GenericRepository.ExecuteCustom("INSERT INTO EmployeesRfidCards (idEmployeesRfidCards, idEmployees, idRfidCards) VALUES (@Id, @Employee, @Card)", new { Id = Guid.NewGuid(), Employee = employees[0].IdEmployees, Card = card });
                foreach (var employee in employees)
                {
                    Assert.True(Logic.CrudService.Add(employee));
                    serviceFactory.WorkPlanService.ChangeDay(employee.Id, day, schedule.Id, "");
                    serviceFactory.WorkPlanService.ChangeDay(employee.Id, day.AddDays(1), schedule.Id, "");
                    // There are four movements on the first day only: entry at 09:00, a break from
                    // 13:00 to 14:00, and the exit at 18:00. The second day has none, so its Entry
                    // and Exit come back as DBNull.
                    foreach (var (hour, type) in new[] { (9, AppIdentifiers.idMovimentsTypeEntryWork), (13, AppIdentifiers.idMovimentsTypeExitForBreak),
                        (14, AppIdentifiers.idMovimentsTypeEntryAfterBreak), (18, AppIdentifiers.idMovimentsTypeExitWork) })
                    {
                        Logic.GenericRepository.ExecuteCustom("INSERT INTO Moviments (idMoviments, idEmployee, date, movimentType) VALUES (@Id, @Employee, @Date, @Type)",
                            new { Id = Guid.NewGuid(), Employee = employee.IdEmployees, Date = day.AddHours(hour), Type = type });
                    }
                }

                ReportSYDALORCustomExcel screen = main.OpenReportSYDALORCustomExcel();
                var grid = Field<GridControl>(screen, "gridControl1");
                Field<DateEdit>(screen, "dateEditStart").DateTime = day;
                Field<DateEdit>(screen, "dateEditStop").DateTime = day.AddDays(1);

                // No employee ticked: the code's message, and nothing bound.
                DesktopSession.AnswerNextDialog(DialogResult.OK);
                Click(screen, "simpleButtonSearch");
                Assert.Null(grid.DataSource);

                var tree = Field<TreeList>(screen, "treeList1");
                foreach (var employee in employees)
                {
                    // Nodes of this tree are found by the Guid value itself in field Id, not by
                    // its text.
                    tree.FindNodeByFieldValue("Id", employee.IdEmployees).Checked = true;
                }
                Click(screen, "simpleButtonSearch");
                var rows = ((DataTable)grid.DataSource).Rows.Cast<DataRow>().ToList();
                // One row an employee a day: the day's schedule (09:00-17:00, 8 hours, no break), the first
                // entry, and the day's last exit after that entry (the exit from work, not the one for the break).
                Assert.Equal(new[] { "3100", "3100", "3101", "3101" }, rows.Select(r => (string)r["Number"]));
                Assert.Equal(new[] { day, day.AddDays(1), day, day.AddDays(1) }, rows.Select(r => (DateTime)r["Date"]));
                Assert.All(rows, r => Assert.Equal(schedule.Name, r["WorkSchedule"]));
                // ScheduleEntry is the row's own date plus 9 hours: the schedule's time of day
                // moved onto each day.
                Assert.All(rows, r => Assert.Equal(((DateTime)r["Date"]).AddHours(9), r["ScheduleEntry"]));
                Assert.All(rows, r => Assert.Equal("08:00:00", r["ScheduleHours"]));
                Assert.Equal(new object[] { "Hall", "Hall", DBNull.Value, DBNull.Value }, rows.Select(r => r["Area"]));
                // For the employee without a card, CardNumber holds an empty string, while Area
                // holds DBNull for the one without a zone.
                Assert.Equal(new object[] { "7001", "7001", "", "" }, rows.Select(r => r["CardNumber"]));
                Assert.Equal(new object[] { day.AddHours(9), DBNull.Value, day.AddHours(9), DBNull.Value }, rows.Select(r => r["Entry"]));
                Assert.Equal(new object[] { day.AddHours(18), DBNull.Value, day.AddHours(18), DBNull.Value }, rows.Select(r => r["Exit"]));

                // Export writes the bound rows; ExportExcelFactory.LastFile supplies the path of
                // the workbook opened here.
                Click(screen, "buttonExport");
                using (var book = new ClosedXML.Excel.XLWorkbook(ExportExcelFactory.LastFile))
                {
                    var sheet = book.Worksheets.First();
                    // Row 1 holds the headers, with Number in column 3. Rows 2 to 5 hold the four
                    // data rows in grid order, and row 5 has the second employee's name in column
                    // 4. The empty row 6 shows that nothing follows.
                    Assert.Equal("Number", sheet.Cell(1, 3).GetString());
                    Assert.Equal(new[] { "3100", "3100", "3101", "3101" }, Enumerable.Range(2, 4).Select(r => sheet.Cell(r, 3).GetString()));
                    Assert.Equal(employees[1].Name, sheet.Cell(5, 4).GetString());
                    Assert.True(sheet.Cell(6, 3).IsEmpty());
                }

                // Each day shows that day's own schedule: Ana works a later one on the second day.
                var late = new ScheduleDto
                {
                    Name = "Late " + tag,
                    EntryHour = global::track.domain.Constants.AppConstants.GetMinimunDate().AddHours(13),
                    ExitHour = global::track.domain.Constants.AppConstants.GetMinimunDate().AddHours(21)
                };
                serviceFactory.ScheduleService.SaveSchedule(late);
                // Only the first employee's second day moves to the 13:00-21:00 schedule. Only
                // rows[1] changes, with its entry at 13:00 of that day.
                serviceFactory.WorkPlanService.ChangeDay(employees[0].Id, day.AddDays(1), late.Id, "");
                Click(screen, "simpleButtonSearch");
                rows = ((DataTable)grid.DataSource).Rows.Cast<DataRow>().ToList();
                Assert.Equal(new object[] { schedule.Name, late.Name, schedule.Name, schedule.Name }, rows.Select(r => r["WorkSchedule"]));
                Assert.Equal(day.AddDays(1).AddHours(13), rows[1]["ScheduleEntry"]);

                // A night schedule (22:00 to 06:00) ends the next morning: 8 hours, not minus 16.
                var night = new ScheduleDto
                {
                    Name = "Night " + tag,
                    EntryHour = global::track.domain.Constants.AppConstants.GetMinimunDate().AddHours(22),
                    ExitHour = global::track.domain.Constants.AppConstants.GetMinimunDate().AddHours(30)
                };
                serviceFactory.ScheduleService.SaveSchedule(night);
                // The night schedule goes on the second employee's second day, which is rows[3] in
                // the employee-then-date order.
                serviceFactory.WorkPlanService.ChangeDay(employees[1].Id, day.AddDays(1), night.Id, "");
                Click(screen, "simpleButtonSearch");
                rows = ((DataTable)grid.DataSource).Rows.Cast<DataRow>().ToList();
                Assert.Equal(night.Name, rows[3]["WorkSchedule"]);
                // The exit is 30 hours after the minimum date, which is 06:00 of the following
                // day. For the row dated day+1 the expected ScheduleExit is therefore 06:00 of
                // day+2, and 22:00 to 06:00 gives 08:00:00.
                Assert.Equal(day.AddDays(2).AddHours(6), rows[3]["ScheduleExit"]);
                Assert.Equal("08:00:00", rows[3]["ScheduleHours"]);
                main.closePaginaPrincipal();
            });
        }
    }
}
