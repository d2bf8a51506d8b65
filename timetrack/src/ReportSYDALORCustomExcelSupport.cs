using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Resources;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using track.application.Dtos.Aggregates;
using track.domain;
using track.domain.Entities;

namespace time.track
{
    /// <summary>The department tree of the per-day clocking report and what its code reads of it.</summary>
    public partial class ReportSYDALORCustomExcel
    {
        /// <summary>The tree of the departments that hold enabled employees, each with its employees (the export screens' tree), all unticked.</summary>
        private void ReportSYDALORCustomExcel_Load(object sender, EventArgs e)
        {
            var table = new DataTable();
            table.Columns.Add("Id", typeof(Guid));
            table.Columns.Add("IdParent", typeof(Guid));
            table.Columns.Add("Type", typeof(string));
            table.Columns.Add("Check", typeof(bool));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Number", typeof(string));
            foreach (var department in new DepartmentAggregateManager().GetDepartmentsAndEmployeesNoDisabled())
            {
                table.Rows.Add(department.Id, DBNull.Value, "department", false, department.Name, department.Number);
                foreach (var employee in department.Employees)
                {
                    table.Rows.Add(employee.Id, department.Id, "employee", false, employee.Name, employee.WorkingId.ToString());
                }
            }
            treeList1.DataSource = table;
        }

        /// <summary>The search runs while its button is enabled.</summary>
        private bool searchAllIsEnabled() => simpleButtonSearch.Enabled;

        /// <summary>The names and ids of the ticked nodes (departments and employees), in tree order.</summary>
        private void getSelectedDepartments(ref ArrayList namesList, ref ArrayList idsList)
        {
            foreach (TreeListNode node in treeList1.GetNodeList().Where(n => n.Checked))
            {
                namesList.Add(Convert.ToString(node.GetValue("Name")));
                idsList.Add(node.GetValue(treeListColumnId));
            }
        }

        /// <summary>Ticks or unticks the node, its flag (the column the state image reads) with it.</summary>
        private void CheckNode(TreeListNode node, bool check)
        {
            node.Checked = check;
            node.SetValue(treeListColumnName, check);
        }
    }

    /// <summary>The texts of the report screens by key (the program's resources).</summary>
    public static partial class LanguageResource
    {
        public static ResourceManager ResourceManager => global::time.track.Resources.ResourceManager;
    }

    /// <summary>A message of a report screen, with an OK button.</summary>
    public static class MessagesModal
    {
        public static void Show(string text) => XtraMessageBox.Show(text);
    }

    /// <summary>The schedules of an employee as the report screens read them.</summary>
    public interface IScheduleAppService
    {
        List<EmployeeDailyScheduleDto> GetAllSchedulesByDateInterval(DateTime start, DateTime stop, Guid idEmployee);
    }

    /// <summary>
    /// An employee's schedule of each day of a period that it works (the work plan 004's Core computes):
    /// the day, its name, entry and exit hours and its expected break in minutes (as Core counts a day's break).
    /// </summary>
    public class ScheduleAppService : IScheduleAppService
    {
        public List<EmployeeDailyScheduleDto> GetAllSchedulesByDateInterval(DateTime start, DateTime stop, Guid idEmployee)
        {
            var core = Parametro.appLogic.Logic.Core;
            return new WorkPlanService().GetWorkPlan(idEmployee, start, stop)
                .Where(d => d.Value.EmployeeHasSchedule)
                .OrderBy(d => d.Key)
                .Select(d =>
                {
                    var day = new WorkResumeDto();
                    core.GetExpectedBreakTimeFromSchedule(d.Value, day);
                    return new EmployeeDailyScheduleDto
                    {
                        Date = d.Key,
                        Name = d.Value.Name,
                        Start = d.Value.EntryHour.ToString("HH:mm"),
                        Stop = d.Value.ExitHour.ToString("HH:mm"),
                        CanExceed = (int)day.ExpectedBreakHoursTimeSpan.TotalMinutes
                    };
                })
                .ToList();
        }
    }

    /// <summary>The employees as the per-day clocking report reads them.</summary>
    public static class EmployeeAggregateListExtensions
    {
        /// <summary>
        /// Every enabled employee of the departments, with its cards (joined by ";"), the zone it is
        /// validated in (its first zone; no column holds an acronym) and its clockings: the entries
        /// (movements of an entry type) and exits (of an exit type), each with its day and time.
        /// </summary>
        public static List<EmployeeAggregateDto> FindAllEmployees(this List<EmployeeAggregateDto> employees, FormMain main)
        {
            var logic = Parametro.appLogic.Logic;
            var departments = logic.CrudService.GetAll<DepartmentDto>().Where(d => d.DeletedAt == null).Select(d => d.IdDepartment).ToList();
            employees.AddRange(logic.EmployeeRepository.GetEmployeeAggregateDtoByDepartments(departments).OrderBy(e => e.Number));
            var zones = logic.QueryCustom<ZoneRow>(@"SELECT ez.idEmployees AS IdEmployees, z.name AS Name FROM EmployeesZones ez, Zones z
                WHERE ez.deletedAt IS NULL AND z.deletedAt IS NULL AND ez.idZones = z.idZones ORDER BY z.name", null).ToList();
            var movements = logic.QueryCustom<MovementRow>(@"SELECT idEmployee AS IdEmployee, date AS Date, movimentType AS MovimentType FROM Moviments
                WHERE deletedAt IS NULL ORDER BY date", null).ToLookup(m => m.IdEmployee);
            var entries = new HashSet<Guid> { AppIdentifiers.idMovimentsTypeEntryWork, AppIdentifiers.idMovimentsTypeEntryAfterBreak, AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork, AppIdentifiers.idMovimentsTypeEntryExtraHours };
            var exits = new HashSet<Guid> { AppIdentifiers.idMovimentsTypeExitWork, AppIdentifiers.idMovimentsTypeExitForBreak, AppIdentifiers.idMovimentsTypeExitToExteriorWork, AppIdentifiers.idMovimentsTypeExitExtraHours };
            foreach (var employee in employees)
            {
                employee.Card = Parametro.appLogic.DbMethods.getEmployeeCardNumber(employee.Id.ToString());
                string zone = zones.FirstOrDefault(z => z.IdEmployees == employee.Id)?.Name;
                employee.ZoneValidation = zone == null ? null : new EmployeeZoneValidationDto { Name = zone };
                foreach (var movement in movements[employee.Id])
                {
                    var clocking = new EmployeeClockingDto { Date = movement.Date.Date, Time = movement.Date };
                    if (movement.MovimentType.HasValue && entries.Contains(movement.MovimentType.Value))
                    {
                        employee.TimesIn.Add(clocking);
                    }
                    else if (movement.MovimentType.HasValue && exits.Contains(movement.MovimentType.Value))
                    {
                        employee.TimesOut.Add(clocking);
                    }
                }
            }
            return employees;
        }

        private class ZoneRow
        {
            public Guid IdEmployees { get; set; }
            public string Name { get; set; }
        }

        private class MovementRow
        {
            public Guid IdEmployee { get; set; }
            public DateTime Date { get; set; }
            public Guid? MovimentType { get; set; }
        }
    }
}
