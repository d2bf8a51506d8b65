/*
 * Builds a table of export rows for employees from their extra hours, absences and vacations, then
 * writes those rows into a copy of an Excel template as xlsx bytes. Callers create the table with
 * CreateEmptyResultTable, call AppendEmployeeRows once per employee, and then call
 * MergeTemplateAndBuildBytes. The merge step matches each row's raw values against lookup lists
 * read from the template's items, employees, years and months sheets. It fills the first worksheet
 * from row 5 onward. ImportReasonsFromTemplateItemsSheet reads the same items sheet to add or
 * update reasons in the CrudService and in the in-memory reason lists. Each append helper catches
 * and logs its own exceptions, so a failure in one category keeps rows already added and moves on
 * to the next category.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using track.application.Constants;
using track.application.Dtos;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// Builds the TOConline rows DataTable and merges it with an Excel template.
    /// </summary>
    public static class IntegrationTOConlinePortalExport
    {
        /// <summary>
        /// Values accepted by AppendEmployeeRows as exportMode. ExportModeAll (0) runs all three
        /// categories, and each other constant runs one category. Any other integer adds no rows.
        /// </summary>
        public const int ExportModeAll = 0;
        public const int ExportModeExtraHours = 1;
        public const int ExportModeAbsences = 2;
        public const int ExportModeVacations = 3;

        /// <summary>
        /// Every column is a string. These names are the exact keys that the append helpers write
        /// and MergeTemplateAndBuildBytes reads, so renaming a column means changing both sides.
        /// </summary>
        public static DataTable CreateEmptyResultTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("number", typeof(string));
            dt.Columns.Add("code", typeof(string));
            dt.Columns.Add("value", typeof(string));
            dt.Columns.Add("unit", typeof(string));
            dt.Columns.Add("year", typeof(string));
            dt.Columns.Add("month", typeof(string));
            dt.Columns.Add("yearRef", typeof(string));
            dt.Columns.Add("monthRef", typeof(string));
            return dt;
        }

        /// <summary>
        /// Appends rows for one employee. <paramref name="exportMode"/> uses ExportMode* constants.
        /// </summary>
        public static void AppendEmployeeRows(ILogicContext logic, Guid idEmployee, DateTime startDate, DateTime endDate, int exportMode, bool vacationsExportInDays, DataTable target)
        {
            // The employee is looked up in the cached AuxiliarTables list, not in a repository. An
            // unknown id returns silently without adding rows.
            EmployeeDto employeeDto = logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == idEmployee);
            if (employeeDto == null) return;

            // Wrapped in a list because the repository and CrudService queries below take id
            // collections.
            List<Guid> idEmployeeList = new List<Guid> { idEmployee };

            // Categories run in a fixed order (extra hours, then absences, then vacations), so
            // that is the order in which rows are appended for this employee.
            bool all = exportMode == ExportModeAll;
            if (exportMode == ExportModeExtraHours || all)
            {
                AppendExtraHours(logic, employeeDto, idEmployeeList, startDate, endDate, target);
            }

            if (exportMode == ExportModeAbsences || all)
            {
                AppendAbsences(logic, employeeDto, idEmployeeList, startDate, endDate, target);
            }

            if (exportMode == ExportModeVacations || all)
            {
                AppendVacations(logic, employeeDto, idEmployee, startDate, endDate, vacationsExportInDays, target);
            }
        }

        /// <summary>
        /// Copies rows to the template and returns xlsx bytes.
        /// </summary>
        public static byte[] MergeTemplateAndBuildBytes(string templatePath, DataTable dtTOConline)
        {
            // Unlike ImportReasonsFromTemplateItemsSheet, which returns silently on a missing
            // template, the export throws.
            if (string.IsNullOrEmpty(templatePath) || !File.Exists(templatePath))
            {
                throw new FileNotFoundException("TOConline template not found.", templatePath);
            }

            using (var workbook = new XLWorkbook(templatePath))
            {
                // These lists hold the raw column A entries of the helper sheets. Each table value
                // is later resolved to one of these entries, and the entry, not the raw value, is
                // what gets written.
                List<string> secListEmployeesCodes = new List<string>();
                List<string> secListReasonCodes = new List<string>();
                List<string> secListYears = new List<string>();
                List<string> secListMonths = new List<string>();

                // Sheet names are matched without regard to case. Each list reads column A from
                // row 1 down to the first empty cell, so a blank cell mid-column cuts the list
                // short. If a sheet is absent, its list stays empty and every row fails the lookup
                // below.
                foreach (var templateWs in workbook.Worksheets)
                {
                    string name = templateWs.Name;
                    if (string.Equals(name, "items", StringComparison.OrdinalIgnoreCase))
                    {
                        for (int i = 1; !templateWs.Cell(i, 1).IsEmpty(); i++)
                        {
                            secListReasonCodes.Add(GetCellString(templateWs.Cell(i, 1)));
                        }
                    }
                    else if (string.Equals(name, "employees", StringComparison.OrdinalIgnoreCase))
                    {
                        for (int i = 1; !templateWs.Cell(i, 1).IsEmpty(); i++)
                        {
                            secListEmployeesCodes.Add(GetCellString(templateWs.Cell(i, 1)));
                        }
                    }
                    else if (string.Equals(name, "years", StringComparison.OrdinalIgnoreCase))
                    {
                        for (int i = 1; !templateWs.Cell(i, 1).IsEmpty(); i++)
                        {
                            secListYears.Add(GetCellString(templateWs.Cell(i, 1)));
                        }
                    }
                    else if (string.Equals(name, "months", StringComparison.OrdinalIgnoreCase))
                    {
                        for (int i = 1; !templateWs.Cell(i, 1).IsEmpty(); i++)
                        {
                            secListMonths.Add(GetCellString(templateWs.Cell(i, 1)));
                        }
                    }
                }

                // Data goes to the first worksheet in workbook order, starting the search for free
                // rows at row 5.
                var ws = workbook.Worksheets.Worksheet(1);
                int currentRow = 5;

                for (int r = 0; r < dtTOConline.Rows.Count; r++)
                {
                    // Only number and code are trimmed before matching; the other values are used
                    // as stored.
                    string number = dtTOConline.Rows[r]["number"]?.ToString()?.Trim() ?? string.Empty;
                    string code = dtTOConline.Rows[r]["code"]?.ToString()?.Trim() ?? string.Empty;
                    string value = dtTOConline.Rows[r]["value"]?.ToString() ?? string.Empty;
                    string unit = dtTOConline.Rows[r]["unit"]?.ToString() ?? string.Empty;
                    string year = dtTOConline.Rows[r]["year"]?.ToString() ?? string.Empty;
                    string month = dtTOConline.Rows[r]["month"]?.ToString() ?? string.Empty;
                    string yearRef = dtTOConline.Rows[r]["yearRef"]?.ToString() ?? string.Empty;
                    string monthRef = dtTOConline.Rows[r]["monthRef"]?.ToString() ?? string.Empty;

                    // Rows whose column A is already filled in the template are kept and skipped
                    // over. Because currentRow only moves forward, each search resumes after the
                    // previous write.
                    while (!ws.Cell(currentRow, 1).IsEmpty())
                    {
                        currentRow++;
                    }

                    // Employee entries are expected in the form "number - text" or "number-text",
                    // and the spaced form is tried first. The dash after the number keeps "12"
                    // from matching an entry beginning "123 - ".
                    string lookupEmployee = secListEmployeesCodes.Find(x => x.StartsWith(number + " -", StringComparison.OrdinalIgnoreCase))
                        ?? secListEmployeesCodes.Find(x => x.StartsWith(number + "-", StringComparison.OrdinalIgnoreCase));
                    string lookupReason = secListReasonCodes.Find(x => x.StartsWith(code + " -", StringComparison.OrdinalIgnoreCase))
                        ?? secListReasonCodes.Find(x => x.StartsWith(code + "-", StringComparison.OrdinalIgnoreCase));
                    // Years use a plain prefix match, so an empty year value would match the first
                    // entry in the list.
                    string lookupYear = secListYears.Find(x => x.StartsWith(year, StringComparison.OrdinalIgnoreCase));
                    string lookupYearRef = secListYears.Find(x => x.StartsWith(yearRef, StringComparison.OrdinalIgnoreCase));

                    // A month that does not parse becomes 0 before it is passed to
                    // GetMonthFromInt.
                    if (!int.TryParse(month, NumberStyles.Integer, CultureInfo.InvariantCulture, out int monthInt)) monthInt = 0;
                    if (!int.TryParse(monthRef, NumberStyles.Integer, CultureInfo.InvariantCulture, out int monthRefInt)) monthRefInt = 0;

                    var monthName = BusinessCalendarHelper.GetMonthFromInt(monthInt);
                    var monthRefName = BusinessCalendarHelper.GetMonthFromInt(monthRefInt);

                    // Month entries are trimmed and lower-cased, then prefix-matched
                    // case-insensitively against the month name returned by
                    // BusinessCalendarHelper.
                    string lookupMonth = secListMonths.Find(x => x.Trim().ToLowerInvariant().StartsWith(monthName, StringComparison.OrdinalIgnoreCase));
                    string lookupMonthRef = secListMonths.Find(x => x.Trim().ToLowerInvariant().StartsWith(monthRefName, StringComparison.OrdinalIgnoreCase));

                    // A row is written only when all six lookups resolve. Otherwise it is dropped
                    // without logging, and currentRow stays on the same free row for the next
                    // table row.
                    if (lookupEmployee != null && lookupReason != null && lookupYear != null && lookupYearRef != null && lookupMonth != null && lookupMonthRef != null)
                    {
                        ws.Cell(currentRow, 1).Value = lookupEmployee;
                        ws.Cell(currentRow, 2).Value = lookupReason;
                        // Commas become dots, so the "0,5" produced by absences and vacations is
                        // written as "0.5". Extra hours already use dots. The value is written as
                        // text.
                        ws.Cell(currentRow, 3).Value = value.Replace(',', '.');
                        ws.Cell(currentRow, 4).Value = unit;
                        ws.Cell(currentRow, 5).Value = lookupYear;
                        ws.Cell(currentRow, 6).Value = lookupMonth;
                        ws.Cell(currentRow, 7).Value = lookupYearRef;
                        ws.Cell(currentRow, 8).Value = lookupMonthRef;
                        currentRow++;
                    }
                }

                // The workbook is saved to memory only; the template file on disk is left as it
                // was.
                using (var ms = new MemoryStream())
                {
                    workbook.SaveAs(ms);
                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Each items row is expected to have "code - name" in column A and a unit in column B. A
        /// missing or empty template path returns without error.
        /// </summary>
        public static void ImportReasonsFromTemplateItemsSheet(ILogicContext logic, string templatePath)
        {
            if (string.IsNullOrEmpty(templatePath) || !File.Exists(templatePath))
            {
                return;
            }

            using (var workbook = new XLWorkbook(templatePath))
            {
                foreach (var ws in workbook.Worksheets)
                {
                    if (!string.Equals(ws.Name, "items", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    for (int i = 1; !ws.Cell(i, 1).IsEmpty(); i++)
                    {
                        string lookup = GetCellString(ws.Cell(i, 1));
                        string aux = GetCellString(ws.Cell(i, 2));
                        // Only the exact lower-case strings "h" and "d" are accepted. Any other
                        // unit, including upper case, skips the row.
                        if (aux != "h" && aux != "d") continue;

                        // Splits on every dash: the code is the text before the first dash, and
                        // the name is only the second piece. For example, "10 - A - B" gives code
                        // "10" and name "A". Entries without a dash are skipped.
                        var split = lookup.Split('-');
                        if (split.Length <= 1) continue;

                        string name = split[1].Trim();
                        string code = split[0].Trim();
                        var exportedInDays = string.Equals(aux, "d", StringComparison.OrdinalIgnoreCase);

                        // Existing reasons are matched by exact, case-sensitive code against the
                        // cached AuxiliarTables list.
                        var reason = logic.AuxiliarTables.Reasons.FirstOrDefault(x => x.Code == code);
                        if (reason == null)
                        {
                            // A new reason is persisted, then the same object is added to the
                            // cache and, if it exists, to EmployeeDetails.ReasonList.
                            reason = new ReasonDto
                            {
                                Name = name,
                                Code = code,
                                ExportedInDays = exportedInDays,
                            };

                            logic.CrudService.Add(reason);
                            logic.AuxiliarTables.Reasons.Add(reason);
                            logic.EmployeeDetails.ReasonList?.Add(reason);
                        }
                        else if (reason.Name != name || reason.ExportedInDays != exportedInDays)
                        {
                            reason.Name = name;
                            reason.ExportedInDays = exportedInDays;

                            logic.CrudService.Update(reason);
                            
                            // The matching entry in EmployeeDetails.ReasonList is replaced with a
                            // deep clone, so that list does not share the object held by
                            // AuxiliarTables.
                            var reasonList = logic.EmployeeDetails.ReasonList;
                            if (reasonList != null && reasonList.FirstOrDefault(r => r.IdReasons == reason.IdReasons) != null)
                            {
                                int index = reasonList.FindIndex(r => r.IdReasons == reason.IdReasons);
                                if (index >= 0)
                                {
                                    reasonList[index] = Conversions.DeepClone(reason);
                                }
                            }
                        }
                    }
                }
            }
        }

        private static void AppendExtraHours(ILogicContext logic, EmployeeDto employeeDto, List<Guid> idEmployeeList, DateTime startDate, DateTime endDate, DataTable dtTOConline)
        {
            try
            {
                // The work resumes are used only to test whether one exists on an extra hour's
                // DateOfProccess date.
                List<WorkResumeAggregateDto> workResumes = logic.WorkResumeRepository.GetWorkResumeAggregate(
                    idEmployeeList,
                    startDate,
                    endDate,
                    false,
                    false,
                    true,
                    true,
                    false,
                    false,
                    false);

                // Fetches the employee's extra hours with Date between startDate and endDate, in
                // ascending date order. A null or empty result adds nothing.
                List<ExtraHourDto> extraHours = logic.CrudService.GetByFilters<ExtraHourDto>(
                    new[]
                    {
                        CrudFilter.In(nameof(ExtraHourDto.IdEmployees), idEmployeeList),
                        CrudFilter.Between(nameof(ExtraHourDto.Date), startDate, endDate),
                    },
                    new[] { CrudOrderBy.Ascending(nameof(ExtraHourDto.Date)) });

                if (extraHours == null || extraHours.Count == 0)
                {
                    return;
                }

                // A per-employee threshold, fetched once and applied to every extra hour below.
                int minExtraHours = logic.Core.GetMinExtraHoursToExport(employeeDto);

                foreach (var extraHour in extraHours)
                {
                    string hours = extraHour.Quantity.ToString(CultureInfo.InvariantCulture);
                    // Uses the trimmed RhEmployeeNumber and falls back to Number when it is empty.
                    // Absences and vacations use the same rule.
                    string employeeNumber = (employeeDto.RhEmployeeNumber ?? string.Empty).Trim();
                    if (employeeNumber.Length == 0)
                    {
                        employeeNumber = employeeDto.Number.ToString(CultureInfo.InvariantCulture);
                    }

                    DateTime data = extraHour.Date;

                    // A row is produced only if the extra hour's type is one that
                    // DomainLogicHelper treats as ignoring approval, or if a work resume exists on
                    // its processing date. Otherwise the entry is skipped.
                    if (DomainLogicHelper.IsTypeExtraHoursToIgnoreApproved(extraHour.IdTypeExtraHours) ||
                        workResumes.FirstOrDefault(wr => wr.WorkResume.Date.Date == extraHour.DateOfProccess.Date) != null)
                    {
                        // With a positive threshold, only the surplus is exported: a quantity of
                        // 3.5 with a minimum of 2 gives "1.50", and a quantity at or below the
                        // minimum is skipped. With a threshold of 0 or less, the raw quantity is
                        // exported.
                        if (minExtraHours > 0)
                        {
                            try
                            {
                                if (minExtraHours > extraHour.Quantity)
                                {
                                    continue;
                                }

                                decimal horasExportar = extraHour.Quantity - minExtraHours;
                                if (horasExportar > 0)
                                {
                                    hours = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", horasExportar);
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            catch (Exception ex)
                            {
                                // If the threshold arithmetic throws, the error is logged and the
                                // row is still added with the unreduced quantity.
                                AppLog.Log.Error("TOConline extra hours threshold", ex);
                            }
                        }

                        var dr = dtTOConline.NewRow();
                        dr["number"] = employeeNumber;
                        dr["code"] = logic.Core.GetCodeFromTypeExtraHours(extraHour.IdTypeExtraHours);
                        dr["value"] = hours;
                        dr["unit"] = "h";
                        // year and month always take the current date at export time, while
                        // yearRef and monthRef take the extra hour's Date. The same pattern
                        // applies to absences and vacations.
                        dr["year"] = DateTime.Now.Year.ToString(CultureInfo.InvariantCulture);
                        dr["month"] = DateTime.Now.Month.ToString(CultureInfo.InvariantCulture);
                        dr["yearRef"] = data.Year.ToString(CultureInfo.InvariantCulture);
                        dr["monthRef"] = data.Month.ToString(CultureInfo.InvariantCulture);
                        dtTOConline.Rows.Add(dr);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception here ends the remaining extra hours for this employee. Rows already
                // added stay in the table.
                AppLog.Log.Error("TOConline export extra hours", ex);
            }
        }

        private static void AppendAbsences(ILogicContext logic, EmployeeDto employeeDto, List<Guid> idEmployeeList, DateTime startDate, DateTime endDate, DataTable dtTOConline)
        {
            try
            {
                // Schedules are fetched from the day before startDate to the end of the day after
                // endDate. Only the absence start date is looked up.
                Dictionary<DateTime, ScheduleDto> scheduleDictionary = logic.Core.GetSchedulesDictionary(
                    employeeDto.IdEmployees,
                    startDate.Date.AddDays(-1),
                    AppConstants.GetEndDay(endDate.AddDays(1)));

                List<AbsenceWithReasonDto> lstAbsences = logic.AbsenceRepository.GetAbsencesWithReasonListDto(
                    idEmployeeList,
                    startDate,
                    endDate,
                    null,
                    (int)AbsencesTypesFilter.Normal,
                    1,
                    true);

                // A null list ends the method; an empty list simply adds no rows.
                if (lstAbsences == null)
                {
                    return;
                }

                foreach (var item in lstAbsences)
                {
                    string employeeNumber = (employeeDto.RhEmployeeNumber ?? string.Empty).Trim();
                    if (employeeNumber.Length == 0)
                    {
                        employeeNumber = employeeDto.Number.ToString(CultureInfo.InvariantCulture);
                    }

                    DateTime data = item.StartDate;
                    // Converts the stored hours and minutes to decimal hours, so 7 h 30 m becomes
                    // 7.5.
                    TimeSpan ts = new TimeSpan(item.Hours, item.Minutes, 0);
                    double horas = ts.TotalHours;
                    horas = Math.Round(horas, 2);
                    string unita = "h";

                    // For reasons exported in days, the value is the absence length divided by the
                    // day's MinWorkHours. For example, 4 h against 8:00 gives 0.5, and a length
                    // equal to MinWorkHours gives 1. If the start date has no employee schedule,
                    // the value stays 1 whatever the duration.
                    if (item.Reason != null && item.Reason.ExportedInDays)
                    {
                        unita = "d";
                        horas = 1;
                        DateTime initAbsenceDate = item.StartDate;

                        if (scheduleDictionary.ContainsKey(initAbsenceDate.Date) && scheduleDictionary[initAbsenceDate.Date].EmployeeHasSchedule)
                        {
                            DateTime minWorkHours = scheduleDictionary[initAbsenceDate.Date].MinWorkHours;
                            if (minWorkHours.Hour == ts.Hours && minWorkHours.Minute == ts.Minutes)
                            {
                                horas = 1;
                            }
                            else
                            {
                                TimeSpan tsHorasDiaria = new TimeSpan(minWorkHours.Hour, minWorkHours.Minute, 0);
                                horas = ts.TotalHours / tsHorasDiaria.TotalHours;
                                horas = Math.Round(horas, 2);
                            }
                        }
                    }

                    var dr = dtTOConline.NewRow();
                    dr["number"] = employeeNumber;
                    dr["code"] = item.ReasonCode;
                    // Written with a comma as the decimal separator, such as "0,5".
                    // MergeTemplateAndBuildBytes turns it back into a dot.
                    dr["value"] = horas.ToString(CultureInfo.InvariantCulture).Replace('.', ',');
                    dr["unit"] = unita;
                    dr["year"] = DateTime.Now.Year.ToString(CultureInfo.InvariantCulture);
                    dr["month"] = DateTime.Now.Month.ToString(CultureInfo.InvariantCulture);
                    dr["yearRef"] = data.Year.ToString(CultureInfo.InvariantCulture);
                    dr["monthRef"] = data.Month.ToString(CultureInfo.InvariantCulture);
                    dtTOConline.Rows.Add(dr);
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("TOConline export absences", ex);
            }
        }

        private static void AppendVacations(ILogicContext logic, EmployeeDto employeeDto, Guid idEmployee, DateTime filterStart, DateTime filterEnd, bool vacationsExportInDays, DataTable dtTOConline)
        {
            try
            {
                // Vacations are fetched without date bounds; the overlap with the export range is
                // decided below.
                List<VacationDto> lstVacations = logic.VacationRepository.GetVacationListDto(
                    new List<Guid> { idEmployee },
                    null,
                    null,
                    1);

                if (lstVacations == null || lstVacations.Count == 0)
                {
                    return;
                }

                foreach (var vacation in lstVacations)
                {
                    DateTime startVacation = vacation.StartDate;
                    DateTime endVacation = vacation.EndDate;

                    // Three overlap cases are handled. In the first, the vacation starts inside
                    // the range. In the second, it ends inside the range, and its start is moved
                    // forward to filterStart. In the third, it strictly spans the range, and its
                    // start is also moved to filterStart. For example, a vacation from day 1 to
                    // day 20 with a range from day 10 to day 15 is the third case and expands from
                    // day 10. Vacations that do not touch the range add nothing.
                    if (startVacation.Date >= filterStart.Date && startVacation.Date <= filterEnd.Date)
                    {
                        ExpandVacationDays(logic, employeeDto, idEmployee.ToString(), startVacation, endVacation, filterStart, filterEnd, vacationsExportInDays, vacation.NumberDays, dtTOConline);
                    }
                    else if (endVacation.Date >= filterStart.Date && endVacation.Date <= filterEnd.Date)
                    {
                        DateTime tempStart = startVacation;
                        // Advances a day at a time so the original time of day is kept.
                        // ExpandVacationDays uses that time on the vacation's last day.
                        while (filterStart.Date > tempStart.Date)
                        {
                            tempStart = tempStart.AddDays(1);
                        }

                        ExpandVacationDays(logic, employeeDto, idEmployee.ToString(), tempStart, endVacation, filterStart, filterEnd, vacationsExportInDays, vacation.NumberDays, dtTOConline);
                    }
                    else if (filterStart.Date > startVacation.Date
                        && filterStart.Date < endVacation.Date
                        && filterEnd.Date < endVacation.Date
                        && filterEnd.Date > startVacation.Date)
                    {
                        DateTime tempStart = startVacation;
                        while (filterStart.Date > tempStart.Date)
                        {
                            tempStart = tempStart.AddDays(1);
                        }

                        ExpandVacationDays(logic, employeeDto, idEmployee.ToString(), tempStart, endVacation, filterStart, filterEnd, vacationsExportInDays, vacation.NumberDays, dtTOConline);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("TOConline export vacations", ex);
            }
        }

        /// <summary>
        /// Adds one row per vacation day from startVacationsDate up to the earlier of filterEnd and
        /// endVacationsDate.
        /// </summary>
        private static void ExpandVacationDays(
            ILogicContext logic,
            EmployeeDto employeeDto,
            string idEmployee,
            DateTime startVacationsDate,
            DateTime endVacationsDate,
            DateTime filterStart,
            DateTime filterEnd,
            bool vacationsExportInDays,
            float numberDaysVacation,
            DataTable dtTOConline)
        {
            // When VacationsWithoutSchedule is set, no schedules are fetched and every day in
            // range counts.
            Dictionary<DateTime, ScheduleDto> scheduleList = logic.Parameters.ParametersDto.VacationsWithoutSchedule
                ? new Dictionary<DateTime, ScheduleDto>()
                : logic.Core.GetSchedulesDictionary(Guid.Parse(idEmployee), startVacationsDate.Date.AddDays(-1), AppConstants.GetEndDay(endVacationsDate.AddDays(1)));

            string employeeNumber = (employeeDto.RhEmployeeNumber ?? string.Empty).Trim();
            if (employeeNumber.Length == 0)
            {
                employeeNumber = employeeDto.Number.ToString(CultureInfo.InvariantCulture);
            }

            // The loop also requires dt to be on or after filterStart. A start before filterStart
            // would produce no rows, which is why AppendVacations moves the start forward first.
            for (DateTime dt = startVacationsDate;
                dt.Date >= filterStart.Date && dt.Date <= filterEnd.Date && dt.Date <= endVacationsDate.Date;
                dt = dt.AddDays(1))
            {
                // The hour component of this constant gives the default day length: 8:00 becomes
                // 8.0 hours.
                DateTime dayDefaultStart = new DateTime(2001, 1, 1, 8, 0, 0);
                if (!logic.Parameters.ParametersDto.VacationsWithoutSchedule
                    && (!scheduleList.ContainsKey(dt.Date) || !scheduleList[dt.Date].EmployeeHasSchedule))
                {
                    continue;
                }

                TimeSpan ts1 = new TimeSpan(dayDefaultStart.Hour, dayDefaultStart.Minute, dayDefaultStart.Second);
                double hours = ts1.TotalHours;

                // On the vacation's last day, when dt carries a nonzero hour, the length is the
                // end time of day minus dt's time of day. For example, a start at 09:00 and an end
                // at 13:00 give 4 hours.
                if (dt.Date == endVacationsDate.Date && dt.Hour > 0)
                {
                    TimeSpan hi = new TimeSpan(dt.Hour, dt.Minute, dt.Second);
                    ts1 = new TimeSpan(endVacationsDate.Hour, endVacationsDate.Minute, endVacationsDate.Second) - hi;
                    hours = ts1.TotalHours;
                }

                hours = Math.Round(hours, 2);

                // A computed length of exactly zero, such as equal start and end times, falls back
                // to 8 hours.
                if (hours == 0)
                {
                    hours = 8;
                }

                var dr = dtTOConline.NewRow();
                dr["number"] = employeeNumber;
                // Every vacation row uses the single configured VacationsCode, or an empty code
                // when none is set.
                dr["code"] = logic.Parameters.ParametersDto.VacationsCode ?? string.Empty;

                // In days mode, each day's value is "0,5" only when the whole vacation's
                // NumberDays is 0.5, and "1" otherwise, whatever hours were computed. A three-day
                // vacation therefore gives three rows of "1".
                if (vacationsExportInDays)
                {
                    string num = numberDaysVacation.ToString(CultureInfo.InvariantCulture).Replace('.', ',');
                    dr["value"] = (num == "0,5") ? "0,5" : "1";
                    dr["unit"] = "d";
                }
                else
                {
                    dr["value"] = hours.ToString(CultureInfo.InvariantCulture).Replace('.', ',');
                    dr["unit"] = "h";
                }

                dr["year"] = DateTime.Now.Year.ToString(CultureInfo.InvariantCulture);
                dr["month"] = DateTime.Now.Month.ToString(CultureInfo.InvariantCulture);
                dr["yearRef"] = dt.Year.ToString(CultureInfo.InvariantCulture);
                dr["monthRef"] = dt.Month.ToString(CultureInfo.InvariantCulture);
                dtTOConline.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Converts a cell to a trimmed string for matching. Numbers use the invariant culture, so
        /// 12.5 becomes "12.5", and empty or blank cells become an empty string.
        /// </summary>
        private static string GetCellString(IXLCell cell)
        {
            if (cell.IsEmpty())
            {
                return string.Empty;
            }

            var v = cell.Value;
            if (v.IsBlank)
            {
                return string.Empty;
            }

            if (v.IsText)
            {
                return (v.GetText() ?? string.Empty).Trim();
            }

            if (v.IsNumber)
            {
                return v.GetNumber().ToString(CultureInfo.InvariantCulture);
            }

            if (v.IsDateTime)
            {
                return v.GetDateTime().ToString(CultureInfo.InvariantCulture);
            }

            return v.ToString().Trim();
        }
    }
}
