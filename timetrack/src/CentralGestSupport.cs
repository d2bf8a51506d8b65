using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using track.application.Dtos.Aggregates;
using track.application.Logic.ImportExport;
using track.application.ReportViewModel;
using track.domain.Entities;
using track.domain.Constants;

namespace time.track
{
    /// <summary>The record behind a node of the CentralGest and Cezanne trees: a department or an employee.</summary>
    public class NodeData
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Number { get; set; }
        public string Type { get; set; }
    }

    /// <summary>What the desktop session holds for its screens: the employees it may see and the last download folder.</summary>
    public static class UserSession
    {
        /// <summary>The enabled employees of every department (the desktop user sees them all).</summary>
        public static IEnumerable<Guid> idsEmployees => new DepartmentAggregateManager().GetDepartmentsAndEmployeesNoDisabled().SelectMany(d => d.Employees).Select(e => e.Id).ToList();

        public static string downloadsFolderPath { get; set; }

        /// <summary>The users whose departments limit the session; none on the desktop, so nothing is limited.</summary>
        public static List<Guid> idsUsers { get; } = new List<Guid>();

        /// <summary>The departments that hold the session's employees.</summary>
        public static List<Guid> idsDepartments => new DepartmentAggregateManager().GetDepartmentsAndEmployeesNoDisabled().Select(d => d.Id).ToList();
    }

    /// <summary>The motive of a justification as the absence exports name it.</summary>
    public enum JustificationMotiveType
    {
        Ferias = 0,
        EventoFamiliar = 1,
        Doenca = 2,
        Outro = 3
    }

    /// <summary>A department with its enabled employees, as the export trees show them.</summary>
    public class DepartmentEmployeesAggregate
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Number { get; set; }
        public List<EmployeeAggregate> Employees { get; set; } = new List<EmployeeAggregate>();
    }

    public class EmployeeAggregate
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int WorkingId { get; set; }
    }

    /// <summary>The departments and their employees, over 013's employee repository.</summary>
    public class DepartmentAggregateManager
    {
        /// <summary>The departments that hold enabled employees (not deleted, approved), each with those employees by number.</summary>
        public List<DepartmentEmployeesAggregate> GetDepartmentsAndEmployeesNoDisabled()
        {
            var logic = Parametro.appLogic.Logic;
            var departments = logic.CrudService.GetAll<DepartmentDto>().Where(d => d.DeletedAt == null).ToList();
            var employees = logic.EmployeeRepository.GetEmployeeAggregateDtoByDepartments(departments.Select(d => d.IdDepartment).ToList());
            return departments.OrderBy(d => d.Name)
                .Select(d => new DepartmentEmployeesAggregate
                {
                    Id = d.IdDepartment,
                    Name = d.Name,
                    Number = d.Code,
                    Employees = employees.Where(e => e.Department?.IdDepartment == d.IdDepartment).OrderBy(e => e.Employee.Number)
                        .Select(e => new EmployeeAggregate { Id = e.IdEmployees, Name = e.Employee.Name, WorkingId = e.Employee.Number }).ToList()
                })
                .Where(d => d.Employees.Count > 0)
                .ToList();
        }

        /// <summary>The departments and employees of the overtime map (the Cezanne tree): the same enabled employees.</summary>
        public List<DepartmentEmployeesAggregate> GetDepartmentsAndEmployeesOvtMap() => GetDepartmentsAndEmployeesNoDisabled();
    }

    /// <summary>The desktop's side of the dynamic export: 004's DynamicExportEngine over the chosen employees.</summary>
    public class ImportExportManager
    {
        /// <summary>The absence rows of the period for the given employee ids (none when there are none).</summary>
        public List<DynamicExportReportViewModel> ReportDynamicExport(ArrayList idsEmployees, DateTime startDate, DateTime endDate, string entityType)
        {
            var ids = (idsEmployees ?? new ArrayList()).Cast<Guid>().Distinct().ToList();
            if (ids.Count == 0)
                return new List<DynamicExportReportViewModel>();
            var logic = Parametro.appLogic.Logic;
            var departments = logic.CrudService.GetAll<DepartmentDto>().Select(d => d.IdDepartment).ToList();
            var employeesById = logic.EmployeeRepository.GetEmployeeAggregateDtoByDepartments(departments)
                .Where(e => ids.Contains(e.IdEmployees)).GroupBy(e => e.IdEmployees).ToDictionary(g => g.Key, g => g.First());
            return new DynamicExportEngine(logic).BuildAbsenceRows(ids, employeesById, startDate, endDate.Date.AddDays(1).AddTicks(-1));
        }
    }

    /// <summary>A span of days.</summary>
    public class DateInterval
    {
        public DateInterval(DateTime start, DateTime end)
        {
            Start = start.Date;
            End = end.Date;
        }

        public DateTime Start { get; }
        public DateTime End { get; }
    }

    /// <summary>The hours a shift sets on one day.</summary>
    public class ShiftHourInterval
    {
        public DateTime Date { get; set; }
        public DateTime EntryHour { get; set; }
        public DateTime ExitHour { get; set; }
    }

    /// <summary>An employee's schedule on a day, as the absence exports reckon the expected work from it.</summary>
    public class Shift
    {
        private readonly Guid idEmployee;

        public Shift(Guid idEmployee, ScheduleDto schedule)
        {
            this.idEmployee = idEmployee;
            Schedule = schedule;
        }

        public ScheduleDto Schedule { get; }

        public TimeSpan ExpectedWorkDuration => Schedule.MinWorkHours - AppConstants.GetMinimunDate();

        /// <summary>The employee's schedule hours on each day of the range that has a schedule.</summary>
        public List<ShiftHourInterval> GetShiftHourIntervals(DateInterval range)
        {
            var intervals = new List<ShiftHourInterval>();
            for (var day = range.Start; day <= range.End; day = day.AddDays(1))
            {
                var schedule = Parametro.appLogic.Logic.Core.GetScheduleFromDate(idEmployee, day);
                if (schedule != null && schedule.IdSchedules != Guid.Empty)
                    intervals.Add(new ShiftHourInterval { Date = day, EntryHour = schedule.EntryHour, ExitHour = schedule.ExitHour });
            }
            return intervals;
        }
    }

    /// <summary>The employees' shifts, over 004's schedules (Core.GetScheduleFromDate).</summary>
    public class ShiftManager
    {
        /// <summary>The employee's shift on the day, or null when the day has no schedule; the schedule's id and name come out.</summary>
        public Shift ShiftTeamByEmployee(Guid idEmployee, DateTime date, out Guid idSchedule, out string scheduleName)
        {
            var schedule = Parametro.appLogic.Logic.Core.GetScheduleFromDate(idEmployee, date);
            idSchedule = schedule?.IdSchedules ?? Guid.Empty;
            scheduleName = schedule?.Name;
            return idSchedule == Guid.Empty ? null : new Shift(idEmployee, schedule);
        }
    }

    /// <summary>The export files' text: records split by ";" into lines under the header.</summary>
    public static class Csv
    {
        public static MemoryStream BuildCsvStream(string data, string header)
        {
            var text = new StringBuilder();
            text.AppendLine(header);
            foreach (var record in data.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                text.AppendLine(record);
            return new MemoryStream(Encoding.UTF8.GetBytes(text.ToString()));
        }

        public static void SaveStreamToFile(string filePath, MemoryStream stream)
        {
            using (var file = File.Create(filePath))
                stream.WriteTo(file);
        }
    }

    public static partial class LanguageResource
    {
        public static string Code => IntegrationTexts.Get("LR_Code");
        public static string Date => IntegrationTexts.Get("LR_Date");
        public static string Department => IntegrationTexts.Get("LR_Department");
        public static string Employees => IntegrationTexts.Get("LR_Employees");
        public static string EndDate => IntegrationTexts.Get("LR_EndDate");
        public static string Entity => IntegrationTexts.Get("LR_Entity");
        public static string ErrorWhileExportingReport => IntegrationTexts.Get("LR_ErrorWhileExportingReport");
        public static string Export => IntegrationTexts.Get("LR_Export");
        public static string Family => IntegrationTexts.Get("LR_Family");
        public static string File_Header_1 => IntegrationTexts.Get("LR_File_Header_1");
        public static string File_Saved_In => IntegrationTexts.Get("LR_File_Saved_In");
        public static string Files_Already_Exists => IntegrationTexts.Get("LR_Files_Already_Exists");
        public static string Filters => IntegrationTexts.Get("LR_Filters");
        public static string Holidays => IntegrationTexts.Get("LR_Holidays");
        public static string InitialDate => IntegrationTexts.Get("LR_InitialDate");
        public static string Message_Confirmation => IntegrationTexts.Get("LR_Message_Confirmation");
        public static string Number => IntegrationTexts.Get("LR_Number");
        public static string Other => IntegrationTexts.Get("LR_Other");
        public static string Path => IntegrationTexts.Get("LR_Path");
        public static string Person => IntegrationTexts.Get("LR_Person");
        public static string Quantity => IntegrationTexts.Get("LR_Quantity");
        public static string Refresh => IntegrationTexts.Get("LR_Refresh");
        public static string Select_a_path => IntegrationTexts.Get("LR_Select_a_path");
        public static string Sick => IntegrationTexts.Get("LR_Sick");
        public static string Type => IntegrationTexts.Get("LR_Type");
        public static string FirstName => IntegrationTexts.Get("LR_FirstName");
        public static string LastName => IntegrationTexts.Get("LR_LastName");
        public static string Activity => IntegrationTexts.Get("LR_Activity");
        public static string Timecode => IntegrationTexts.Get("LR_Timecode");
        public static string StartingHour => IntegrationTexts.Get("LR_StartingHour");
        public static string EndingHour => IntegrationTexts.Get("LR_EndingHour");
        public static string Comments => IntegrationTexts.Get("LR_Comments");
        public static string Action => IntegrationTexts.Get("LR_Action");
        public static string date_verification => IntegrationTexts.Get("LR_date_verification");
    }
}

namespace track.infrastructure.DataSource
{
    /// <summary>
    /// The settings of an export, by its number, from the program's settings (appSettings keys
    /// export.N.saveFiles, export.N.path, export.N.suffix): whether files go into a folder per
    /// year, that folder's name and the files' suffix. Unset, files go straight into the chosen folder.
    /// </summary>
    public class Setter
    {
        public bool GetExportSettings(int export) => bool.TryParse(ConfigurationManager.AppSettings["export." + export + ".saveFiles"], out var save) && save;

        public string GetExportPath(int export) => ConfigurationManager.AppSettings["export." + export + ".path"] ?? string.Empty;

        public string GetExportSulfix(int export) => ConfigurationManager.AppSettings["export." + export + ".suffix"] ?? string.Empty;
    }
}
