/*
 * Turns portal report requests into calls on the report consult layer and reshapes what comes back
 * for grids and report rendering. Each Consult method converts employee or zone Guids into the
 * form its report call takes (an ArrayList of strings or a quoted comma list) and normalises the
 * date range. It then lets the call fill DataTables passed by ref and packs those tables into a
 * small result class, usually with view-model rows built by a Map method. The Map methods read
 * cells through GetStr, GetInt and GetDateTime, which tolerate missing columns and DBNull, so one
 * mapper can serve tables of different shapes. The system audit and characterized extra hours
 * consults build their tables here instead: the first runs its own SQL filtered by the caller's
 * role, the second assembles rows from extra hour records per employee and day. Everything is
 * static and no state is kept between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.Interfaces;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;

namespace track.application.Reporting
{
    /// <summary>
    /// Portal report consults built on the SQL/DataTable report layer.
    /// </summary>
    public static class PortalReportsQueries
    {
        /// <summary>
        /// Raw tables from the general day resume consult: the main grid plus the delays, extra
        /// hours and faults summaries, each paired with its selected employees table. Every
        /// property starts as an empty table, so a reader gets null only if a caller assigns null.
        /// </summary>
        public sealed class GeneralDayResumeConsultResult
        {
            public DataTable ResultMain { get; set; } = new DataTable();
            public DataTable SelectedEmployeesMain { get; set; } = new DataTable();
            public DataTable ResultResumeDelays { get; set; } = new DataTable();
            public DataTable SelectedEmployeesResumeDelays { get; set; } = new DataTable();
            public DataTable ResultResumeExtraHours { get; set; } = new DataTable();
            public DataTable SelectedEmployeesResumeExtraHours { get; set; } = new DataTable();
            public DataTable ResultResumeFaults { get; set; } = new DataTable();
            public DataTable SelectedEmployeesResumeFaults { get; set; } = new DataTable();
        }

        /// <summary>
        /// Parameters that differ between portal consult types; all default to false.
        /// Use <see cref="ForAdvancedReports"/> to get the appropriate defaults.
        /// </summary>
        public sealed class GeneralDayResumeConsultOptions
        {
            /// <summary>
            /// Each flag is forwarded unchanged to one positional argument of the general report
            /// call in ConsultGeneralDayResume; every other boolean argument of that call is fixed
            /// there.
            /// </summary>
            public bool ShowJustificationAbsences { get; set; }
            public bool ShowMovementsDetailsInObservations { get; set; }
            public bool ShowMovementsOrigin { get; set; }
            public bool ShowZones { get; set; }
            public bool IncludeLateOnFault { get; set; }
            public bool IgnorePortalDemo { get; set; }

            /// <summary>
            /// Returns options configured for the Advanced Reports consult:
            /// unrequested features are false and <see cref="IgnorePortalDemo"/> is true.
            /// </summary>
            public static GeneralDayResumeConsultOptions ForAdvancedReports() =>
                new GeneralDayResumeConsultOptions { IgnorePortalDemo = true };
        }

        /// <summary>
        /// Runs the general report consult for the given employees and range and returns its tables
        /// unmapped; MapDayResumeTable is public, so ResultMain can be turned into grid rows
        /// separately. The absences colour argument comes from the global parameters, not from
        /// options.
        /// </summary>
        public static GeneralDayResumeConsultResult ConsultGeneralDayResume(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds,
            DateTime startDate,
            DateTime endDate,
            GeneralDayResumeConsultOptions options)
        {
            // The report call takes ids as an ArrayList of strings, so the Guids are converted
            // first; an empty list passes through as an empty ArrayList.
            var ids = ToEmployeeIdArrayList(employeeIds);

            // Every table starts empty and is handed over by ref; the call may fill or replace
            // them, and whatever each variable holds afterwards is what gets returned.
            DataTable result = new DataTable();
            DataTable selectedEmployees = new DataTable();
            DataTable resultResumeDelays = new DataTable();
            DataTable selectedEmployeesResumeDelays = new DataTable();
            DataTable resultResumeExtraHours = new DataTable();
            DataTable selectedEmployeesResumeExtraHours = new DataTable();
            DataTable resultResumeFaults = new DataTable();
            DataTable selectedEmployeesResumeFaults = new DataTable();
            DataTable resultResumeExtraInfo = new DataTable();
            DataTable selectedEmployeesResumeExtraInfo = new DataTable();
            DataTable dtResumeEffectiveWork = new DataTable();

            // Only the date part of startDate is used, so a start at 14:00 still counts from
            // midnight; the end bound is whatever GetEndDay derives from endDate.
            var end = AppConstants.GetEndDay(endDate);
            // The arguments are positional and many share a type, so a swapped ref table or
            // boolean would still compile; their order must track the call's parameter list
            // exactly.
            logicReportGeneral.ConsultData(
                logic,
                ids,
                startDate.Date,
                end,
                logic.Parameters.ParametersDto.ShowAbsencesColor,
                options.ShowJustificationAbsences,
                false, false, false,
                options.ShowMovementsDetailsInObservations,
                ref result,
                ref resultResumeExtraInfo,
                ref resultResumeExtraHours,
                ref resultResumeDelays,
                ref resultResumeFaults,
                ref selectedEmployees,
                ref selectedEmployeesResumeExtraInfo,
                ref selectedEmployeesResumeExtraHours,
                ref selectedEmployeesResumeDelays,
                ref selectedEmployeesResumeFaults,
                ref dtResumeEffectiveWork,
                false,
                false,
                options.ShowMovementsOrigin,
                options.ShowZones,
                options.IncludeLateOnFault,
                false, false, false, false,
                options.IgnorePortalDemo);

            // The tables are assigned by reference, not copied, so the caller receives the same
            // objects the call filled.
            return new GeneralDayResumeConsultResult
            {
                ResultMain = result,
                SelectedEmployeesMain = selectedEmployees,
                ResultResumeDelays = resultResumeDelays,
                SelectedEmployeesResumeDelays = selectedEmployeesResumeDelays,
                ResultResumeExtraHours = resultResumeExtraHours,
                SelectedEmployeesResumeExtraHours = selectedEmployeesResumeExtraHours,
                ResultResumeFaults = resultResumeFaults,
                SelectedEmployeesResumeFaults = selectedEmployeesResumeFaults
            };
        }

        /// <summary>
        /// Converts a day resume table into grid rows, one per DataRow in table order. Several
        /// consults share it, and their tables need not have every column, because an absent column
        /// reads as empty text, zero or null.
        /// </summary>
        public static List<track.application.ViewModels.PortalReportingDayResumeRowViewModel> MapDayResumeTable(DataTable table)
        {
            // A null or empty table yields an empty list rather than null, so callers can bind the
            // result directly.
            if (table == null || table.Rows.Count == 0)
            {
                return new List<track.application.ViewModels.PortalReportingDayResumeRowViewModel>();
            }

            var list = new List<track.application.ViewModels.PortalReportingDayResumeRowViewModel>(table.Rows.Count);
            foreach (DataRow row in table.Rows)
            {
                // An unparsable or missing id leaves idEmp as Guid.Empty instead of failing the
                // row.
                Guid.TryParse(GetStr(row, "idEmployee"), out var idEmp);
                // efectiveHoursOriginal takes precedence; efectiveHours is read only when that
                // column is missing, DBNull or empty text, e.g. an empty first column and a filled
                // second one gives the second one's value.
                var effective = GetStr(row, "efectiveHoursOriginal");
                if (string.IsNullOrEmpty(effective))
                {
                    effective = GetStr(row, "efectiveHours");
                }

                // Apart from number, weekCalc and date, every column is carried over as text
                // exactly as the table holds it.
                list.Add(new track.application.ViewModels.PortalReportingDayResumeRowViewModel
                {
                    IdEmployee = idEmp,
                    Number = GetInt(row, "number"),
                    Name = GetStr(row, "name"),
                    DepartmentName = GetStr(row, "depName"),
                    Date = GetDateTime(row, "date"),
                    WeekDayName = GetStr(row, "weekDayName"),
                    WeekCalc = GetInt(row, "weekCalc"),
                    MovEntry1 = GetStr(row, "movEntry1"),
                    MovExit1 = GetStr(row, "movExit1"),
                    MovEntry2 = GetStr(row, "movEntry2"),
                    MovExit2 = GetStr(row, "movExit2"),
                    MovEntry3 = GetStr(row, "movEntry3"),
                    MovExit3 = GetStr(row, "movExit3"),
                    MovEntry4 = GetStr(row, "movEntry4"),
                    MovExit4 = GetStr(row, "movExit4"),
                    MovEntry5 = GetStr(row, "movEntry5"),
                    MovExit5 = GetStr(row, "movExit5"),
                    ExpectedHours = GetStr(row, "expectedHours"),
                    EffectiveHours = effective,
                    ExtraHours = GetStr(row, "extraHours"),
                    Late = GetStr(row, "late"),
                    ExtraInfo = GetStr(row, "extraInfo"),
                    AbsenceInfo = GetStr(row, "absenceInfo"),
                    HasErrors = GetStr(row, "hasErrors"),
                    ScheduleInfo = GetStr(row, "scheduleInfo"),
                    RhEmployeeNumber = GetStr(row, "rhEmployeeNumber"),
                });
            }

            return list;
        }

        /// <summary>
        /// Builds a list of single-quoted Guids separated by comma and space, e.g. two ids give
        /// 'id1', 'id2' in input order. Duplicates are kept, and an empty list gives an empty
        /// string that the caller has to handle.
        /// </summary>
        public static string BuildQuotedEmployeeIdList(IReadOnlyList<Guid> employeeIds)
        {
            if (employeeIds.Count == 0)
            {
                return string.Empty;
            }

            // Each Guid is written in its default ToString format: lowercase hex with hyphens and
            // no braces.
            return string.Join(", ", System.Linq.Enumerable.Select(employeeIds, id => $"'{id}'"));
        }

        /// <summary>
        /// Balance output: mapped grid rows together with the raw result and selected employee
        /// tables they were built from.
        /// </summary>
        public sealed class BalanceConsultResult
        {
            public List<track.application.ViewModels.PortalReportingBalanceRowViewModel> GridRows { get; set; } =
                new List<track.application.ViewModels.PortalReportingBalanceRowViewModel>();

            public DataTable Result { get; set; } = new DataTable();

            public DataTable SelectedEmployees { get; set; } = new DataTable();
        }

        /// <summary>
        /// Unlike the other consults, this one passes the employees as a quoted id string and
        /// builds the day bounds itself instead of using GetEndDay; useFilterDate is forwarded
        /// untouched.
        /// </summary>
        public static BalanceConsultResult ConsultBalance(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds,
            DateTime startDate,
            DateTime endDate,
            bool useFilterDate)
        {
            var employeesClause = BuildQuotedEmployeeIdList(employeeIds);
            DataTable? result = new DataTable();
            DataTable? selectedEmployees = new DataTable();

            // The range covers whole days: 00:00:00 of startDate to 23:59:59 of endDate with zero
            // milliseconds, so a call for 09:15 to 18:40 covers both days in full.
            DateTime start = new DateTime(startDate.Year, startDate.Month, startDate.Day, 0, 0, 0);
            DateTime end = new DateTime(endDate.Year, endDate.Month, endDate.Day, 23, 59, 59);

            // The two true arguments are fixed for every balance consult; result and
            // selectedEmployees come back through ref.
            logicReportBalance.ConsultData(
                logic,
                employeesClause,
                start,
                end,
                true,
                true,
                ref result,
                ref selectedEmployees,
                useFilterDate);

            // GridRows is derived from the same result table that is returned, so both describe
            // the same data.
            return new BalanceConsultResult
            {
                GridRows = MapBalanceTable(result),
                Result = result,
                SelectedEmployees = selectedEmployees,
            };
        }

        /// <summary>
        /// Maps balance rows one to one; every amount column stays as the text the table holds, and
        /// only number and date are converted.
        /// </summary>
        private static List<track.application.ViewModels.PortalReportingBalanceRowViewModel> MapBalanceTable(DataTable? table)
        {
            var list = new List<track.application.ViewModels.PortalReportingBalanceRowViewModel>(table.Rows.Count);
            foreach (DataRow row in table.Rows)
            {
                Guid.TryParse(GetStr(row, "idEmployee"), out var idEmp);
                list.Add(new track.application.ViewModels.PortalReportingBalanceRowViewModel
                {
                    IdEmployee = idEmp,
                    Number = GetInt(row, "number"),
                    Name = GetStr(row, "name"),
                    DepartmentName = GetStr(row, "depName"),
                    Date = GetDateTime(row, "date"),
                    Normal = GetStr(row, "normal"),
                    Extra = GetStr(row, "extra"),
                    ExtraNight = GetStr(row, "extraNight"),
                    Absence = GetStr(row, "absence"),
                    Fault = GetStr(row, "fault"),
                    Difference = GetStr(row, "difference"),
                    Accumulated = GetStr(row, "accumulated"),
                    Details = GetStr(row, "details"),
                });
            }

            return list;
        }

        /// <summary>
        /// Uses the day resume row model, so its grid rows come from MapDayResumeTable.
        /// </summary>
        public sealed class AccumulatedWeekConsultResult
        {
            public List<track.application.ViewModels.PortalReportingDayResumeRowViewModel> GridRows { get; set; } =
                new List<track.application.ViewModels.PortalReportingDayResumeRowViewModel>();

            public DataTable Result { get; set; } = new DataTable();

            public DataTable SelectedEmployees { get; set; } = new DataTable();
        }

        /// <summary>
        /// Same flow as the other ArrayList-based consults: ids to strings, a midnight start, a
        /// GetEndDay end and the absences colour from global parameters. The result is then mapped
        /// with the day resume mapper.
        /// </summary>
        public static AccumulatedWeekConsultResult ConsultAccumulatedPerWeek(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds,
            DateTime startDate,
            DateTime endDate)
        {
            var ids = ToEmployeeIdArrayList(employeeIds);
            DataTable result = new DataTable();
            DataTable selectedEmployees = new DataTable();
            var end = AppConstants.GetEndDay(endDate);
            logicReportAccumulatedPerWeek.ConsultData(
                logic,
                ids,
                startDate.Date,
                end,
                logic.Parameters.ParametersDto.ShowAbsencesColor,
                ref result,
                ref selectedEmployees);

            return new AccumulatedWeekConsultResult
            {
                GridRows = MapDayResumeTable(result),
                Result = result,
                SelectedEmployees = selectedEmployees,
            };
        }

        /// <summary>
        /// Same shape as the accumulated week result; its grid rows also use the day resume model.
        /// </summary>
        public sealed class WithoutScheduleConsultResult
        {
            public List<track.application.ViewModels.PortalReportingDayResumeRowViewModel> GridRows { get; set; } =
                new List<track.application.ViewModels.PortalReportingDayResumeRowViewModel>();

            public DataTable Result { get; set; } = new DataTable();

            public DataTable SelectedEmployees { get; set; } = new DataTable();
        }

        /// <summary>
        /// Same pattern but without an absences colour argument; rows are mapped as day resume
        /// rows, so any column this table lacks comes out empty, zero or null.
        /// </summary>
        public static WithoutScheduleConsultResult ConsultEmployeeDayResumeWithoutSchedule(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds,
            DateTime startDate,
            DateTime endDate)
        {
            var ids = ToEmployeeIdArrayList(employeeIds);
            DataTable result = new DataTable();
            DataTable selectedEmployees = new DataTable();
            var end = AppConstants.GetEndDay(endDate);
            logicReportEmployeeDayResumeWithoutSchedule.ConsultData(
                logic,
                ids,
                startDate.Date,
                end,
                ref result,
                ref selectedEmployees);

            return new WithoutScheduleConsultResult
            {
                GridRows = MapDayResumeTable(result),
                Result = result,
                SelectedEmployees = selectedEmployees,
            };
        }

        /// <summary>
        /// Adds DtResume, the effective work summary table that the general report call fills.
        /// </summary>
        public sealed class EffectiveWorkConsultResult
        {
            public List<track.application.ViewModels.PortalReportingDayResumeRowViewModel> GridRows { get; set; } =
                new List<track.application.ViewModels.PortalReportingDayResumeRowViewModel>();

            public DataTable Result { get; set; } = new DataTable();

            public DataTable SelectedEmployees { get; set; } = new DataTable();

            public DataTable DtResume { get; set; } = new DataTable();
        }

        /// <summary>
        /// Reuses the general report call with most switches fixed off. getParamExtraHours and
        /// getResume are the only flags the caller controls, and only the main, selected employees
        /// and effective work tables are returned.
        /// </summary>
        public static EffectiveWorkConsultResult ConsultEffectiveWork(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds,
            DateTime startDate,
            DateTime endDate,
            bool getParamExtraHours,
            bool getResume)
        {
            var ids = ToEmployeeIdArrayList(employeeIds);
            DataTable result = new DataTable();
            DataTable resultResumeDelays = new DataTable();
            DataTable resultResumeExtraHours = new DataTable();
            DataTable resultResumeFaults = new DataTable();
            DataTable resultResumeExtraInfo = new DataTable();
            DataTable selectedEmployees = new DataTable();
            DataTable selectedEmployeesResumeDelays = new DataTable();
            DataTable selectedEmployeesResumeExtraHours = new DataTable();
            DataTable selectedEmployeesResumeFaults = new DataTable();
            DataTable selectedEmployeesResumeExtraInfo = new DataTable();
            DataTable dtResumeEffectiveWork = new DataTable();

            var end = AppConstants.GetEndDay(endDate);
            // All eleven tables must be supplied because they are ref arguments of the call, even
            // though only three are read afterwards.
            logicReportGeneral.ConsultData(
                logic,
                ids,
                startDate.Date,
                end,
                logic.Parameters.ParametersDto.ShowAbsencesColor,
                false,
                false, false, false, false,
                ref result,
                ref resultResumeDelays,
                ref resultResumeExtraHours,
                ref resultResumeFaults,
                ref resultResumeExtraInfo,
                ref selectedEmployees,
                ref selectedEmployeesResumeDelays,
                ref selectedEmployeesResumeExtraHours,
                ref selectedEmployeesResumeFaults,
                ref selectedEmployeesResumeExtraInfo,
                ref dtResumeEffectiveWork,
                false,
                getParamExtraHours,
                false, false, false, false, false,
                getResume,
                false, false);

            return new EffectiveWorkConsultResult
            {
                GridRows = MapDayResumeTable(result),
                Result = result,
                SelectedEmployees = selectedEmployees,
                DtResume = dtResumeEffectiveWork,
            };
        }

        /// <summary>
        /// Builds the zone picker table with string columns idZones and name: a first row labelled
        /// allLabel, then each zone in the order zones enumerates them. With no qualifying zones
        /// the table still holds that one leading row.
        /// </summary>
        public static DataTable BuildZonesDataTable(IEnumerable<ZoneDto> zones, string allLabel)
        {
            var dtZones = new DataTable();
            dtZones.Columns.Add("idZones", typeof(string));
            dtZones.Columns.Add("name", typeof(string));

            var allRow = dtZones.NewRow();
            allRow["idZones"] = Guid.Empty.ToString();
            allRow["name"] = allLabel;
            dtZones.Rows.Add(allRow);

            // A zone appears only if it is active and has no DeletedAt value; failing either
            // condition leaves it out.
            foreach (var z in zones.Where(x => x.Active && x.DeletedAt == null))
            {
                var row = dtZones.NewRow();
                row["idZones"] = z.IdZones.ToString();
                row["name"] = z.Name;
                dtZones.Rows.Add(row);
            }

            return dtZones;
        }

        /// <summary>
        /// Zone-based result: its selection table holds zones instead of employees.
        /// </summary>
        public sealed class MovementsByZoneConsultResult
        {
            public List<track.application.ViewModels.PortalReportingMovementByZoneRowViewModel> GridRows { get; set; } =
                new List<track.application.ViewModels.PortalReportingMovementByZoneRowViewModel>();

            public DataTable Result { get; set; } = new DataTable();

            public DataTable SelectedZones { get; set; } = new DataTable();
        }

        /// <summary>
        /// Converts zone Guids to strings as the employee consults do and passes dtZones to the
        /// report call unchanged.
        /// </summary>
        public static MovementsByZoneConsultResult ConsultMovementsByZone(
            ILogicContext logic,
            IReadOnlyList<Guid> zoneIds,
            DataTable dtZones,
            DateTime startDate,
            DateTime endDate)
        {
            // An ArrayList of strings is the form the report call takes; its order follows
            // zoneIds.
            var selectedZones = new ArrayList();
            foreach (var id in zoneIds)
            {
                selectedZones.Add(id.ToString());
            }

            DataTable result = new DataTable();
            DataTable selected = new DataTable();
            var end = AppConstants.GetEndDay(endDate);
            logicReportMovementsByZone.ConsultData(logic, selectedZones, dtZones, startDate.Date, end, ref result, ref selected);

            return new MovementsByZoneConsultResult
            {
                GridRows = MapMovementsByZone(result),
                Result = result,
                SelectedZones = selected,
            };
        }

        /// <summary>
        /// Same as the movements result, plus the table of employees the call selected.
        /// </summary>
        public sealed class AccumulatedByZoneConsultResult
        {
            public List<track.application.ViewModels.PortalReportingMovementByZoneRowViewModel> GridRows { get; set; } =
                new List<track.application.ViewModels.PortalReportingMovementByZoneRowViewModel>();

            public DataTable Result { get; set; } = new DataTable();

            public DataTable SelectedZones { get; set; } = new DataTable();

            public DataTable SelectedEmployees { get; set; } = new DataTable();
        }

        /// <summary>
        /// Mirrors ConsultMovementsByZone but calls the accumulated-per-zone report, which also
        /// fills a selected employees table; its rows go through the same movement-by-zone mapper.
        /// </summary>
        public static AccumulatedByZoneConsultResult ConsultAccumulatedPerZone(
            ILogicContext logic,
            IReadOnlyList<Guid> zoneIds,
            DataTable dtZones,
            DateTime startDate,
            DateTime endDate)
        {
            var selectedZones = new ArrayList();
            foreach (var id in zoneIds)
            {
                selectedZones.Add(id.ToString());
            }

            DataTable result = new DataTable();
            DataTable selected = new DataTable();
            DataTable selectedEmployees = new DataTable();
            var end = AppConstants.GetEndDay(endDate);
            logicReportAccumulatedPerZone.ConsultData(
                logic,
                selectedZones,
                dtZones,
                startDate.Date,
                end,
                ref result,
                ref selected,
                ref selectedEmployees);

            return new AccumulatedByZoneConsultResult
            {
                GridRows = MapMovementsByZone(result),
                Result = result,
                SelectedZones = selected,
                SelectedEmployees = selectedEmployees,
            };
        }

        /// <summary>
        /// Maps zone report rows. This table names its columns differently from the day resume ones
        /// (idEmployees, department, zone), and its date stays as the table's text instead of being
        /// parsed.
        /// </summary>
        private static List<track.application.ViewModels.PortalReportingMovementByZoneRowViewModel> MapMovementsByZone(DataTable table)
        {
            var list = new List<track.application.ViewModels.PortalReportingMovementByZoneRowViewModel>(table.Rows.Count);
            foreach (DataRow row in table.Rows)
            {
                Guid.TryParse(GetStr(row, "idEmployees"), out var idEmp);
                list.Add(new track.application.ViewModels.PortalReportingMovementByZoneRowViewModel
                {
                    IdEmployee = idEmp,
                    Number = GetInt(row, "number"),
                    Name = GetStr(row, "name"),
                    DepartmentName = GetStr(row, "department"),
                    ZoneName = GetStr(row, "zone"),
                    MovementName = GetStr(row, "movementName"),
                    DateText = GetStr(row, "date"),
                });
            }

            return list;
        }

        /// <summary>
        /// Copies working days and hours rows field by field in source order. Unlike the other
        /// mappers it reads typed objects instead of a DataTable, and it enumerates source once.
        /// </summary>
        public static List<track.application.ViewModels.PortalReportingWorkingDaysHoursRowViewModel> MapWorkingDaysHours(
            IEnumerable<track.application.ReportViewModel.DaysHoursReportViewModel> source)
        {
            var list = new List<track.application.ViewModels.PortalReportingWorkingDaysHoursRowViewModel>();
            foreach (var r in source)
            {
                list.Add(new track.application.ViewModels.PortalReportingWorkingDaysHoursRowViewModel
                {
                    IdEmployee = r.IdEmployee,
                    Number = r.Number,
                    Name = r.Name,
                    DepartmentName = r.Department,
                    MinWorkHours = r.MinWorkHours,
                    TotalWorkHours = r.TotalWorkHours,
                    TotalExtraHours = r.TotalExtraHours,
                });
            }

            return list;
        }

        /// <summary>
        /// Converts Guids to their default string form in an ArrayList, keeping order and
        /// duplicates.
        /// </summary>
        private static ArrayList ToEmployeeIdArrayList(IReadOnlyList<Guid> employeeIds)
        {
            var ids = new ArrayList();
            foreach (var id in employeeIds)
            {
                ids.Add(id.ToString());
            }

            return ids;
        }

        /// <summary>
        /// Reads a cell as text: a missing column and DBNull both give empty text, so mappers can
        /// ask for columns a given report does not produce.
        /// </summary>
        private static string GetStr(DataRow row, string column)
        {
            if (!row.Table.Columns.Contains(column) || row[column] == DBNull.Value)
            {
                return string.Empty;
            }

            // ToString of the stored value follows the current culture for numbers and dates, so a
            // decimal cell can come out with a comma separator under some cultures.
            return row[column]?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// A missing column or DBNull gives 0, which cannot be told apart from a stored zero.
        /// </summary>
        private static int GetInt(DataRow row, string column)
        {
            if (!row.Table.Columns.Contains(column) || row[column] == DBNull.Value)
            {
                return 0;
            }

            // Convert.ToInt32 accepts numeric types and numeric strings. A double or decimal is
            // rounded to the nearest even integer, e.g. 2.5 gives 2 and 3.5 gives 4, and
            // non-numeric text throws FormatException.
            return Convert.ToInt32(row[column], System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A missing column or DBNull gives null, not DateTime.MinValue.
        /// </summary>
        private static DateTime? GetDateTime(DataRow row, string column)
        {
            if (!row.Table.Columns.Contains(column) || row[column] == DBNull.Value)
            {
                return null;
            }

            // A stored DateTime is returned as it is; a string is parsed by invariant culture
            // rules, where a numeric date is read month first.
            return Convert.ToDateTime(row[column], System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Only the main and selected employees tables; no grid rows are mapped for this report.
        /// </summary>
        public sealed class MonthlyTimeSheetConsultResult
        {
            public DataTable Result { get; set; } = new DataTable();

            public DataTable SelectedEmployees { get; set; } = new DataTable();
        }

        /// <summary>
        /// Uses the same general report call as ConsultEffectiveWork, but with fixed flags instead
        /// of caller-controlled ones.
        /// </summary>
        public static MonthlyTimeSheetConsultResult ConsultMonthlyTimeSheet(
            track.application.Interfaces.ILogicContext logic,
            IReadOnlyList<Guid> employeeIds,
            DateTime startDate,
            DateTime endDate)
        {
            var ids = ToEmployeeIdArrayList(employeeIds);
            DataTable result = new DataTable();
            DataTable resultResumeDelays = new DataTable();
            DataTable resultResumeExtraHours = new DataTable();
            DataTable resultResumeFaults = new DataTable();
            DataTable resultResumeExtraInfo = new DataTable();
            DataTable selectedEmployees = new DataTable();
            DataTable selectedEmployeesResumeDelays = new DataTable();
            DataTable selectedEmployeesResumeExtraHours = new DataTable();
            DataTable selectedEmployeesResumeFaults = new DataTable();
            DataTable selectedEmployeesResumeExtraInfo = new DataTable();
            DataTable dtResumeEffectiveWork = new DataTable();
            var end = AppConstants.GetEndDay(endDate);
            // The flags after the ref tables are positional and fixed here; they must stay aligned
            // with the call's parameter list.
            logicReportGeneral.ConsultData(logic, ids, startDate.Date, end,
                logic.Parameters.ParametersDto.ShowAbsencesColor, false, false, false, false, false,
                ref result, ref resultResumeDelays, ref resultResumeExtraHours, ref resultResumeFaults,
                ref resultResumeExtraInfo, ref selectedEmployees, ref selectedEmployeesResumeDelays,
                ref selectedEmployeesResumeExtraHours, ref selectedEmployeesResumeFaults,
                ref selectedEmployeesResumeExtraInfo, ref dtResumeEffectiveWork, false, true, false, false, false, true, true,
                false, false, false);

            return new MonthlyTimeSheetConsultResult
            {
                Result = result,
                SelectedEmployees = selectedEmployees,
            };
        }

        /// <summary>
        /// Adds TotalEmployees, a third table the timesheet call fills.
        /// </summary>
        public sealed class TimesheetConsultResult
        {
            public DataTable Result { get; set; } = new DataTable();

            public DataTable SelectedEmployees { get; set; } = new DataTable();

            public DataTable TotalEmployees { get; set; } = new DataTable();
        }

        /// <summary>
        /// Follows the common pattern with a report call that fills three tables; nothing is mapped
        /// to view models.
        /// </summary>
        public static TimesheetConsultResult ConsultTimesheet(
            track.application.Interfaces.ILogicContext logic,
            IReadOnlyList<Guid> employeeIds,
            DateTime startDate,
            DateTime endDate)
        {
            var ids = ToEmployeeIdArrayList(employeeIds);
            DataTable result = new DataTable();
            DataTable selectedEmployees = new DataTable();
            DataTable totalEmployees = new DataTable();
            var end = AppConstants.GetEndDay(endDate);
            logicReportTimesheet.ConsultData(logic, ids, startDate.Date, end,
                ref result, ref selectedEmployees, ref totalEmployees);

            return new TimesheetConsultResult
            {
                Result = result,
                SelectedEmployees = selectedEmployees,
                TotalEmployees = totalEmployees,
            };
        }

        /// <summary>
        /// Row shape for the audit query. Its lowercase property names match the column names and
        /// aliases the SELECT returns: nameUser is the user's name and name is the employee's name.
        /// Selected columns without a property here are not read.
        /// </summary>
        private sealed class SystemAuditSqlRow
        {
            public DateTime date { get; set; }
            public string descriptionEN { get; set; } = string.Empty;
            public string descriptionES { get; set; } = string.Empty;
            public string descriptionFR { get; set; } = string.Empty;
            public string descriptionPT { get; set; } = string.Empty;
            public string name { get; set; } = string.Empty;
            public string nameUser { get; set; } = string.Empty;
            public string username { get; set; } = string.Empty;
            public string app { get; set; } = string.Empty;
        }

        /// <summary>
        /// Holds the same audit rows twice: as view models for the grid and as an all-string
        /// DataTable for report rendering.
        /// </summary>
        public sealed class SystemAuditConsultResult
        {
            public List<track.application.ViewModels.PortalReportingSystemAuditRowViewModel> GridRows { get; set; } =
                new List<track.application.ViewModels.PortalReportingSystemAuditRowViewModel>();

            public DataTable ReportData { get; set; } = new DataTable();
        }

        /// <summary>
        /// Admin sees all rows; users limited to their own data see only their employee; other users get the IN list of enabled employees.
        /// </summary>
        public static SystemAuditConsultResult ConsultSystemAudit(
            track.application.Interfaces.ILogicContext logic,
            DateTime startDate,
            DateTime endDate,
            System.Globalization.CultureInfo culture)
        {
            // Despite its name, startDisplay is the upper bound: the last second of endDate's day,
            // found as the date part plus one day minus one second. An end at 10:30 becomes
            // 23:59:59 of that same day, while the lower bound is startDate at midnight.
            var startDisplay = endDate.Date.AddDays(1).AddSeconds(-1);
            var endClause = startDisplay;
            // The role filter is built before the SQL so it can be appended to the WHERE clause;
            // it is either empty or begins with AND.
            var employeeInClause = BuildSystemAuditEmployeeInClause(logic);
            // SET DATEFORMAT ymd makes SQL Server read the date literals as year, month, day
            // whatever the session language. BETWEEN includes both bounds, soft-deleted audit rows
            // are excluded, and the inner joins drop audit rows whose user or user's employee is
            // absent. The newest entries come first.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT sa.date, sa.descriptionEN, sa.descriptionES, sa.descriptionFR, sa.descriptionPT, sa.idSystemAudit, sa.idSystemAuditType, sa.idUsers, sa.app,
                sat.description, sat.resources, sat.token, u.name as nameUser, u.username, e.name, e.number
                FROM SystemAudit sa
                INNER JOIN SystemAuditType sat ON sat.idSystemAuditType = sa.idSystemAuditType
                INNER JOIN Users u ON sa.idUsers = u.idUsers
                INNER JOIN Employees e ON e.idEmployees = u.idEmployees
                WHERE sa.deletedAt IS NULL
                AND sa.date BETWEEN '{track.application.Helpers.DateTimeHelper.DateTimeToString(startDate.Date)}' AND '{track.application.Helpers.DateTimeHelper.DateTimeToString(endClause)}'
                {employeeInClause}
                ORDER BY sa.date DESC;";

            // The rows are materialised once, so rows.Count can size the view list and the query
            // is enumerated a single time.
            var rows = logic.QueryCustom<SystemAuditSqlRow>(sql).ToList();
            // All four columns are strings, so the report receives the date already formatted.
            var data = new DataTable();
            data.Columns.Add("date", typeof(string));
            data.Columns.Add("description", typeof(string));
            data.Columns.Add("name", typeof(string));
            data.Columns.Add("app", typeof(string));
            var viewRows = new List<track.application.ViewModels.PortalReportingSystemAuditRowViewModel>(rows.Count);

            foreach (var r in rows)
            {
                // The displayed name falls back from the employee name to the user's name to the
                // username, each used only when the previous one is null or empty.
                var name = r.name;
                if (string.IsNullOrEmpty(name))
                {
                    name = r.nameUser;
                }

                if (string.IsNullOrEmpty(name))
                {
                    name = r.username;
                }

                // The description language is chosen per row from the culture passed in, not from
                // the current thread culture.
                var description = PickLocalizedDescription(r, culture);
                // The date text uses a fixed 24-hour invariant format, so 14:05:09 stays 14:05:09.
                // The same string feeds both outputs, keeping grid and report in agreement.
                var dateText = r.date.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                // Values are added positionally as date, description, name and app, matching the
                // column order declared above.
                data.Rows.Add(dateText, description, name, r.app ?? string.Empty);
                viewRows.Add(new track.application.ViewModels.PortalReportingSystemAuditRowViewModel
                {
                    DateText = dateText,
                    Description = description,
                    UserDisplayName = name,
                    App = r.app ?? string.Empty,
                });
            }

            return new SystemAuditConsultResult
            {
                GridRows = viewRows,
                ReportData = data,
            };
        }

        /// <summary>
        /// Returns a fragment appended to the audit WHERE clause. OnlyIsDataBool is checked before
        /// IsAdmin, so a role with both flags is still limited to its own employee. A missing or
        /// empty enabled list gives AND 1=0, which matches no rows rather than all of them.
        /// </summary>
        private static string BuildSystemAuditEmployeeInClause(track.application.Interfaces.ILogicContext logic)
        {
            var details = logic.EmployeeDetails;
            if (details.Role.OnlyIsDataBool)
            {
                return $" AND e.idEmployees = '{details.IdEmployee}' ";
            }

            if (details.Role.IsAdmin)
            {
                return string.Empty;
            }

            // A null EmployeeEnabledList is treated like an empty one.
            var list = details.EmployeeEnabledList?.Select(x => x.IdEmployees).ToList()
                ?? new List<Guid>();
            if (list.Count == 0)
            {
                return " AND 1=0 ";
            }

            // Ids are quoted and comma-separated the same way BuildQuotedEmployeeIdList formats
            // them; duplicates are kept.
            return " AND e.idEmployees IN (" + string.Join(", ", list.Select(id => $"'{id}'")) + ") ";
        }

        /// <summary>
        /// Picks the description column by how culture.Name begins, ignoring case. es-ES or es-MX
        /// give Spanish, fr-CA French and en-US English. Anything else, including pt-BR, de-DE or
        /// the invariant culture with its empty name, falls back to Portuguese, and a null column
        /// value becomes empty text.
        /// </summary>
        private static string PickLocalizedDescription(SystemAuditSqlRow r, System.Globalization.CultureInfo culture)
        {
            var lang = culture.Name;
            if (lang.StartsWith("es", StringComparison.OrdinalIgnoreCase))
            {
                return r.descriptionES ?? string.Empty;
            }

            if (lang.StartsWith("fr", StringComparison.OrdinalIgnoreCase))
            {
                return r.descriptionFR ?? string.Empty;
            }

            if (lang.StartsWith("en", StringComparison.OrdinalIgnoreCase))
            {
                return r.descriptionEN ?? string.Empty;
            }

            return r.descriptionPT ?? string.Empty;
        }

        #region Characterized extra hours report

        /// <summary>
        /// These tables are built in this class rather than by a report call; GridRows is mapped
        /// from Result, so both carry the same rows.
        /// </summary>
        public sealed class CharacterizedExtraHoursConsultResult
        {
            public DataTable Result { get; set; } = new DataTable();
            public DataTable SelectedEmployees { get; set; } = new DataTable();
            public List<track.application.ViewModels.PortalReportingCharacterizedExtraHourRowViewModel> GridRows { get; set; } =
                new List<track.application.ViewModels.PortalReportingCharacterizedExtraHourRowViewModel>();
        }

        /// <summary>
        /// Loads the work resume aggregates once for all employees, then lets each employee append
        /// its qualifying days to the shared result table. An employee that added any row also gets
        /// one row in the selected employees table. Rows are grouped by employee in employeeIds
        /// order and by date within each employee, and an id listed twice is processed twice.
        /// </summary>
        public static CharacterizedExtraHoursConsultResult ConsultCharacterizedExtraHours(
            track.application.Interfaces.ILogicContext logic,
            IReadOnlyList<Guid> employeeIds,
            DateTime startDate,
            DateTime endDate,
            bool multiplyByTypeFactor)
        {
            var result = CreateCharacterizedResultTable();
            var selectedEmployees = CreateCharacterizedSelectedEmployeesTable();
            // The start is midnight of startDate; these same bounds go to the aggregate query and
            // to every extra hour query.
            var start = startDate.Date;
            var end = AppConstants.GetEndDay(endDate);

            // The seven false flags are fixed. The list is searched in memory for each day rather
            // than queried again per employee.
            var workResumeList = logic.WorkResumeRepository.GetWorkResumeAggregate(
                employeeIds.ToList(),
                start,
                end,
                false, false, false, false, false, false, false);

            foreach (var employeeId in employeeIds)
            {
                AppendCharacterizedExtraHoursForEmployee(
                    logic,
                    employeeId,
                    start,
                    end,
                    multiplyByTypeFactor,
                    workResumeList,
                    result,
                    selectedEmployees);
            }

            return new CharacterizedExtraHoursConsultResult
            {
                Result = result,
                SelectedEmployees = selectedEmployees,
                GridRows = MapCharacterizedExtraHours(result),
            };
        }

        /// <summary>
        /// Column set of the characterized report: employee and department, the date split into
        /// text parts, nineteen type columns filled by slot index 0 to 18, and the total. These
        /// names must match what AppendCharacterizedExtraHoursForEmployee writes and
        /// MapCharacterizedExtraHours reads.
        /// </summary>
        private static DataTable CreateCharacterizedResultTable()
        {
            var dt = new DataTable();
            dt.Columns.Add("idEmployees", typeof(string));
            dt.Columns.Add("number", typeof(int));
            dt.Columns.Add("name", typeof(string));
            dt.Columns.Add("depName", typeof(string));
            // date holds the user-facing formatted text, not a DateTime.
            dt.Columns.Add("date", typeof(string));
            dt.Columns.Add("week", typeof(string));
            dt.Columns.Add("weekDayName", typeof(string));
            dt.Columns.Add("day", typeof(string));
            dt.Columns.Add("month", typeof(string));
            dt.Columns.Add("year", typeof(string));
            dt.Columns.Add("type1", typeof(string));
            dt.Columns.Add("type2", typeof(string));
            dt.Columns.Add("type3", typeof(string));
            dt.Columns.Add("type4", typeof(string));
            dt.Columns.Add("type5", typeof(string));
            dt.Columns.Add("type6", typeof(string));
            dt.Columns.Add("type7", typeof(string));
            dt.Columns.Add("type8", typeof(string));
            dt.Columns.Add("type9", typeof(string));
            dt.Columns.Add("type10", typeof(string));
            dt.Columns.Add("type11", typeof(string));
            dt.Columns.Add("type12", typeof(string));
            dt.Columns.Add("type13", typeof(string));
            dt.Columns.Add("type14", typeof(string));
            dt.Columns.Add("type15", typeof(string));
            dt.Columns.Add("type16", typeof(string));
            dt.Columns.Add("type17", typeof(string));
            dt.Columns.Add("type18", typeof(string));
            dt.Columns.Add("type19", typeof(string));
            dt.Columns.Add("totalExtraHours", typeof(string));
            return dt;
        }

        /// <summary>
        /// Selected employees table; its column order matters because rows are added positionally
        /// as id, number, name, department name and rhEmployeeNumber. Its id column is idEmployee,
        /// while the result table uses idEmployees.
        /// </summary>
        private static DataTable CreateCharacterizedSelectedEmployeesTable()
        {
            return new DataTable
            {
                Columns =
                {
                    { "idEmployee", typeof(string) },
                    { "number", typeof(int) },
                    { "name", typeof(string) },
                    { "depName", typeof(string) },
                    { "rhEmployeeNumber", typeof(string) },
                },
            };
        }

        /// <summary>
        /// Adds one result row per qualifying day for one employee and registers the employee once
        /// if any row was added. An employee absent from the auxiliary tables, or with no extra
        /// hour records in range, contributes nothing.
        /// </summary>
        private static void AppendCharacterizedExtraHoursForEmployee(
            track.application.Interfaces.ILogicContext logic,
            Guid idEmployee,
            DateTime start,
            DateTime end,
            bool multiplyByTypeFactor,
            List<track.application.Dtos.Aggregates.WorkResumeAggregateDto> workResumeList,
            DataTable result,
            DataTable selectedEmployees)
        {
            // A one-element list, because the In filter takes a collection.
            var employeeList = new List<Guid> { idEmployee };
            var employeeDto = logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == idEmployee);
            if (employeeDto == null)
            {
                return;
            }

            // Records are filtered by employee and by Date within the range and come back in
            // ascending Date order.
            var extraHourRowsRaw = logic.CrudService.GetByFilters<ExtraHourDto>(
                new[]
                {
                    track.application.Models.CrudFilter.In("IdEmployees", employeeList),
                    track.application.Models.CrudFilter.Between("Date", start, end),
                },
                track.application.Models.CrudOrderBy.Ascending("Date"));
            if (extraHourRowsRaw == null || extraHourRowsRaw.Count == 0)
            {
                return;
            }

            // dlist holds the calendar days already handled, so each day is handled at most once
            // and decided by its earliest record; first records whether any row was written.
            var dlist = new HashSet<DateTime>();
            bool first = false;
            foreach (var extraHour in extraHourRowsRaw.OrderBy(x => x.Date))
            {
                // The time part is dropped, so records at 08:00 and 20:00 on one day share a key.
                var date = extraHour.Date.Date;
                // Add returns false for a day already seen, which skips the later records of that
                // day here; their quantities can still be counted through the per-day list built
                // below.
                if (!dlist.Add(date))
                {
                    continue;
                }

                // Types outside the ignore set need approval: the day is kept only if the
                // aggregate list has a work resume for this employee on the record's
                // DateOfProccess date with ExtraHoursAproved set. When the day's first record
                // fails this test, the whole day is skipped.
                if (!track.application.Helpers.DomainLogicHelper.IsTypeExtraHoursToIgnoreApproved(extraHour.IdTypeExtraHours))
                {
                    var workResume = workResumeList.FirstOrDefault(wr =>
                        wr.WorkResume.IdEmployee == idEmployee && wr.WorkResume.Date.Date == extraHour.DateOfProccess.Date);
                    if (workResume == null || !workResume.WorkResume.ExtraHoursAproved)
                    {
                        continue;
                    }
                }

                // The day's records are gathered by DateOfProccess rather than by Date from the
                // already filtered list, so every type for that day lands on one row.
                var extraHours = extraHourRowsRaw
                    .Where(eh => eh.DateOfProccess.Date == date)
                    .ToList();

                int number = employeeDto.Number;
                string name = employeeDto.Name;
                // An unknown department gives empty text.
                string departmentName = logic.AuxiliarTables.Departments.FirstOrDefault(x => x.IdDepartment == employeeDto.IdDepartment)?.Name ?? string.Empty;
                string weekDayName = track.application.Helpers.BusinessCalendarHelper.GetWeekDayName(date, 0);
                // The week number uses the current culture's calendar with the FirstDay rule and
                // Monday as first day. The week containing 1 January is week 1, so a year starting
                // on a Sunday has a one-day week 1.
                string week = System.Globalization.CultureInfo.CurrentCulture.Calendar
                    .GetWeekOfYear(date, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday)
                    .ToString(System.Globalization.CultureInfo.InvariantCulture);

                // One text slot per type column, each starting at "0", so untouched types print as
                // zero and the row test below can compare against "0".
                var types = new string[19];
                for (int i = 0; i < types.Length; i++)
                {
                    types[i] = "0";
                }

                // decimal keeps sums such as 0.1 plus 0.2 exact.
                decimal totalExtraHours = 0;

                foreach (var extraHourDay in extraHours)
                {
                    // EffectiveQuantity is multiplied by the type's Factor only when requested and
                    // the type is found; an unknown type keeps the plain quantity. Example: 1.5
                    // with factor 1.25 gives 1.875, rounded below to 1.88.
                    decimal quantity = extraHourDay.EffectiveQuantity;
                    if (multiplyByTypeFactor)
                    {
                        var typeDto = logic.AuxiliarTables.TypeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == extraHourDay.IdTypeExtraHours);
                        if (typeDto != null)
                        {
                            quantity = quantity * typeDto.Factor;
                        }
                    }

                    // Rounding happens before the slot and the total are updated, so both add
                    // rounded figures, e.g. 0.125 becomes 0.13.
                    quantity = Math.Round(quantity, 2, MidpointRounding.AwayFromZero);
                    // Invariant text, so AssignCharacterizedTypeSlot can parse it back with the
                    // same culture.
                    var quantityStr = quantity.ToString(System.Globalization.CultureInfo.InvariantCulture);

                    // Nocturnal, work on holidays, work on Sundays and work on Saturdays
                    // quantities go only into their slots (9, 13, 14 and 15) and are left out of
                    // the total.
                    if (extraHourDay.IdTypeExtraHours != AppIdentifiers.idTypeExtraHoursNocturnal
                        && extraHourDay.IdTypeExtraHours != AppIdentifiers.idTypeExtraHoursWorkOnHolidays
                        && extraHourDay.IdTypeExtraHours != AppIdentifiers.idTypeExtraHoursWorkOnSundays
                        && extraHourDay.IdTypeExtraHours != AppIdentifiers.idTypeExtraHoursWorkOnSaturdays)
                    {
                        totalExtraHours += quantity;
                    }

                    // When two records of the same type fall on one day, the slot holds their
                    // sum, as the total does.
                    AssignCharacterizedTypeSlot(types, extraHourDay.IdTypeExtraHours, quantityStr);
                }

                // A day gets a row when its total is positive or any of those four excluded slots
                // is not "0", so a day with only work on Sundays hours still appears, with a total
                // of 0.
                if (totalExtraHours > 0 || types[9] != "0" || types[13] != "0" || types[14] != "0" || types[15] != "0")
                {
                    string totalExtraHoursStr = totalExtraHours.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    var row = result.NewRow();
                    row["idEmployees"] = idEmployee.ToString();
                    row["number"] = number;
                    row["name"] = name;
                    row["depName"] = departmentName;
                    // The date is stored as user-facing text. Day, month and year are stored
                    // separately as invariant digits without padding, e.g. 5 and 3, not 05 and 03.
                    row["date"] = track.application.Helpers.DateTimeHelper.DateTimeToStringToShowToUser(date);
                    row["week"] = week;
                    row["weekDayName"] = weekDayName;
                    row["day"] = date.Day.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    row["month"] = date.Month.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    row["year"] = date.Year.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    // Slot i goes to column type(i+1), so slot 0 fills type1 and slot 18 fills
                    // type19.
                    for (int i = 0; i < 19; i++)
                    {
                        row["type" + (i + 1)] = types[i];
                    }

                    // The total is written with invariant culture, so its decimal separator is
                    // always a point.
                    row["totalExtraHours"] = totalExtraHoursStr;
                    result.Rows.Add(row);
                    first = true;
                }
            }

            // Done after the loop, so the employee appears once however many days it has; the
            // department lookup is repeated here.
            if (first)
            {
                selectedEmployees.Rows.Add(
                    idEmployee.ToString(),
                    employeeDto.Number,
                    employeeDto.Name,
                    logic.AuxiliarTables.Departments.FirstOrDefault(x => x.IdDepartment == employeeDto.IdDepartment)?.Name ?? string.Empty,
                    employeeDto.RhEmployeeNumber);
            }
        }

        /// <summary>
        /// Maps extra-hour type GUIDs to report columns type1..type19, adding the quantity to what
        /// the column already holds.
        /// </summary>
        private static void AssignCharacterizedTypeSlot(string[] types, Guid idType, string quantity)
        {
            // Each known type Guid has a fixed slot. An unknown type gives -1 and its quantity
            // reaches no slot, though the caller may still have counted it in the total.
            int slot = idType switch
            {
                var id when id == AppIdentifiers.idTypeExtraHoursDefault => 0,
                var id when id == AppIdentifiers.idTypeExtraHoursFirstExtraHour => 1,
                var id when id == AppIdentifiers.idTypeExtraHoursSecondExtraHour => 2,
                var id when id == AppIdentifiers.idTypeExtraHoursThirdExtraHour => 3,
                var id when id == AppIdentifiers.idTypeExtraHoursSaturdays => 4,
                var id when id == AppIdentifiers.idTypeExtraHoursSundays => 5,
                var id when id == AppIdentifiers.idTypeExtraHoursHolidays => 6,
                var id when id == AppIdentifiers.idTypeExtraHoursDay => 7,
                var id when id == AppIdentifiers.idTypeExtraHoursNight => 8,
                var id when id == AppIdentifiers.idTypeExtraHoursNocturnal => 9,
                var id when id == AppIdentifiers.idTypeExtraHoursUntilLimit => 10,
                var id when id == AppIdentifiers.idTypeExtraHoursAfterLimit => 11,
                var id when id == AppIdentifiers.idTypeExtraHoursOnDayOff => 12,
                var id when id == AppIdentifiers.idTypeExtraHoursWorkOnHolidays => 13,
                var id when id == AppIdentifiers.idTypeExtraHoursWorkOnSundays => 14,
                var id when id == AppIdentifiers.idTypeExtraHoursWorkOnSaturdays => 15,
                var id when id == AppIdentifiers.idTypeExtraHoursFirstExtraHourNight => 16,
                var id when id == AppIdentifiers.idTypeExtraHoursSecondExtraHourNight => 17,
                var id when id == AppIdentifiers.idTypeExtraHoursOnDayOffNight => 18,
                _ => -1,
            };

            // The slot text is parsed, summed and written back with invariant culture, e.g. "1.5"
            // plus "0.25" gives "1.75". This works because every slot holds invariant decimal
            // text, kept so by the "0" start and the caller's formatting.
            if (slot >= 0)
            {
                types[slot] = (decimal.Parse(types[slot], System.Globalization.CultureInfo.InvariantCulture) + decimal.Parse(quantity, System.Globalization.CultureInfo.InvariantCulture)).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Maps the characterized table one to one: every value, type columns included, stays as
        /// the text the table holds, and only number is converted.
        /// </summary>
        private static List<track.application.ViewModels.PortalReportingCharacterizedExtraHourRowViewModel> MapCharacterizedExtraHours(DataTable table)
        {
            var list = new List<track.application.ViewModels.PortalReportingCharacterizedExtraHourRowViewModel>(table.Rows.Count);
            foreach (DataRow row in table.Rows)
            {
                Guid.TryParse(GetStr(row, "idEmployees"), out var idEmp);
                list.Add(new track.application.ViewModels.PortalReportingCharacterizedExtraHourRowViewModel
                {
                    IdEmployee = idEmp,
                    Number = GetInt(row, "number"),
                    Name = GetStr(row, "name"),
                    DepartmentName = GetStr(row, "depName"),
                    DateText = GetStr(row, "date"),
                    Week = GetStr(row, "week"),
                    WeekDayName = GetStr(row, "weekDayName"),
                    Day = GetStr(row, "day"),
                    Month = GetStr(row, "month"),
                    Year = GetStr(row, "year"),
                    Type1 = GetStr(row, "type1"),
                    Type2 = GetStr(row, "type2"),
                    Type3 = GetStr(row, "type3"),
                    Type4 = GetStr(row, "type4"),
                    Type5 = GetStr(row, "type5"),
                    Type6 = GetStr(row, "type6"),
                    Type7 = GetStr(row, "type7"),
                    Type8 = GetStr(row, "type8"),
                    Type9 = GetStr(row, "type9"),
                    Type10 = GetStr(row, "type10"),
                    Type11 = GetStr(row, "type11"),
                    Type12 = GetStr(row, "type12"),
                    Type13 = GetStr(row, "type13"),
                    Type14 = GetStr(row, "type14"),
                    Type15 = GetStr(row, "type15"),
                    Type16 = GetStr(row, "type16"),
                    Type17 = GetStr(row, "type17"),
                    Type18 = GetStr(row, "type18"),
                    Type19 = GetStr(row, "type19"),
                    TotalExtraHours = GetStr(row, "totalExtraHours"),
                });
            }

            return list;
        }

        #endregion
    }
}
