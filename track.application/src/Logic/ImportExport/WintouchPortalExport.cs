/*
 * Builds two matching DataTables of export rows for a set of employees over a date range:
 * extra-hour rows marked "H", and absence and vacation rows marked "F". It can also turn the raw
 * table into file bytes through Primavera. BuildExport calls AppendEmployee once per id, and the
 * options' FilterMode decides which of the three sections run for that employee. Every section
 * adds a row to the raw table and then calls PushLastRawToForm at once, because that method copies
 * whatever row is currently last into the display table and relabels its flag columns. Each
 * section catches and logs its own exceptions, so a failure keeps the rows already added and moves
 * on to the next section.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// Monta a tabela de exportação Wintouch para um conjunto de colaboradores.
    /// </summary>
    public sealed class WintouchPortalExport
    {
        /// <summary>
        /// Supplies the repositories, CRUD service, core helpers, auxiliary employee table and
        /// parameters that every section reads.
        /// </summary>
        private readonly ILogicContext _logic;
        /// <summary>
        /// In the shown code this only chooses the download file-name prefix; rows are built the
        /// same way for either target.
        /// </summary>
        private readonly PrimaveraStyleTextExportTarget _exportTarget;

        public WintouchPortalExport(ILogicContext logic, PrimaveraStyleTextExportTarget exportTarget = PrimaveraStyleTextExportTarget.Wintouch)
        {
            _logic = logic;
            _exportTarget = exportTarget;
        }

        /// <summary>
        /// Any target other than Primavera falls back to the "Wintouch" prefix.
        /// </summary>
        private string ExportFileNamePrefix => _exportTarget == PrimaveraStyleTextExportTarget.Primavera ? "Primavera" : "Wintouch";

        /// <summary>Opções alinhadas com a exportação Wintouch/Primavera (parâmetros de exportação de férias).</summary>
        public sealed record BuildOptions(
            int FilterMode,
            bool CreateF40Absence,
            bool ExportVacationsInDays,
            bool GroupAbsencesOnExport,
            bool DiscountMealAllowanceOnVacations);

        /// <summary>
        /// Employees are processed in the order they are enumerated, and their rows are appended to
        /// the same pair of tables. An empty sequence returns two tables that have columns but no
        /// rows. The raw table feeds BuildExportFileBytes and the display table holds the same rows
        /// with readable flag labels.
        /// </summary>
        public (DataTable Raw, DataTable Display) BuildExport(
            System.Collections.Generic.IEnumerable<Guid> employeeIds,
            DateTime startDate,
            DateTime endInclusive,
            BuildOptions options)
        {
            var raw = CreateRawTable();
            var display = CreateDisplayTable();

            // A repeated id is processed again, so its rows appear twice.
            foreach (var id in employeeIds)
                AppendEmployee(id, startDate, endInclusive, options, raw, display);

            return (raw, display);
        }

        /// <summary>
        /// Gera o ficheiro de texto através de <see cref="Primavera"/>.
        /// </summary>
        public static byte[] BuildExportFileBytes(DataTable raw)
        {
            // A null or empty table returns an empty array and never touches the disk.
            if (raw == null || raw.Rows.Count == 0)
                return System.Array.Empty<byte>();

            // The GUID in "N" format makes each temporary name unique, so concurrent exports do
            // not overwrite each other's file.
            var tempPath = Path.Combine(Path.GetTempPath(), "primavera_style_export_" + Guid.NewGuid().ToString("N", CultureInfo.InvariantCulture) + ".txt");
            try
            {
                var prim = new Primavera();
                // Primavera writes the file to the temporary path, and its bytes are read back
                // before cleanup runs.
                prim.generateFile(raw, tempPath, string.Empty, true);
                return File.ReadAllBytes(tempPath);
            }
            finally
            {
                // A failure to delete is swallowed so that it cannot replace the returned bytes or
                // an exception already in flight.
                try
                {
                    if (File.Exists(tempPath))
                        File.Delete(tempPath);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The name is the prefix plus local time to the minute (yyyy_MM_dd_HH_mm) plus ".txt", so
        /// two calls in the same minute give the same name. Mode 1 puts the localized extra-hours
        /// label, with its spaces removed, in front. Mode 2 puts the absences label in front. Every
        /// other mode, including 0 and 3, uses no label.
        /// </summary>
        public string BuildDownloadFileName(int filterMode)
        {
            var now = System.DateTime.Now;
            var shortDate = now.ToString("yyyy_MM_dd_HH_mm", CultureInfo.InvariantCulture);
            var fileName = ExportFileNamePrefix + shortDate + ".txt";

            return filterMode switch
            {
                1 => Resx.ExtraHrs.Replace(" ", string.Empty) + fileName,
                2 => Resx.Absences + fileName,
                _ => fileName
            };
        }

        private void AppendEmployee(
            Guid id,
            DateTime startDate,
            DateTime endInclusive,
            BuildOptions options,
            DataTable raw,
            DataTable display)
        {
            // Ids missing from the auxiliary employee table produce no rows and raise no error.
            var employeeDto = _logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == id);
            if (employeeDto == null)
                return;

            // The repositories take lists of ids, so the single id is wrapped in a one-element
            // list.
            var idList = new System.Collections.Generic.List<Guid> { id };
            var idEmployee = id.ToString();
            // Mode 0 runs all three sections, 1 runs only extra hours, 2 only absences and 3 only
            // vacations. Any other value adds nothing.
            var exportAllSections = options.FilterMode == 0;

            // Extra hours and absences are queried up to GetEndDay of the inclusive end. Vacations
            // receive the plain end date because they clip each day against it themselves.
            var endDay = AppConstants.GetEndDay(endInclusive);

            if (options.FilterMode == 1 || exportAllSections)
                AppendExtraHours(employeeDto, idList, startDate, endDay, raw, display);

            if (options.FilterMode == 2 || exportAllSections)
                AppendAbsences(employeeDto, id, idList, startDate, endDay, endInclusive, options, raw, display);

            if (options.FilterMode == 3 || exportAllSections)
                AppendVacations(employeeDto, idEmployee, startDate, endInclusive, options, raw, display);
        }

        private void AppendExtraHours(
            EmployeeDto employeeDto,
            System.Collections.Generic.List<Guid> idList,
            DateTime startDate,
            DateTime endDate,
            DataTable raw,
            DataTable display)
        {
            try
            {
                // The work-resume aggregate is used only to check whether a work resume exists on
                // an extra hour's process date.
                var workResumeList = _logic.WorkResumeRepository.GetWorkResumeAggregate(
                    idList, startDate, endDate, false, false, true, true, false, false, false);

                // Extra hours are filtered by employee and by Date within the range and sorted
                // ascending, so their rows come out in date order.
                var extraHourList = _logic.CrudService.GetByFilters<ExtraHourDto>(
                    [
                        Models.CrudFilter.In("IdEmployees", idList),
                        Models.CrudFilter.Between("Date", startDate, endDate)
                    ],
                    Models.CrudOrderBy.Ascending("Date"));

                if (extraHourList == null || extraHourList.Count <= 0)
                    return;

                // The minimum to export is per employee, and its value decides whether the
                // threshold step below runs at all.
                var minExtraHours = _logic.Core.GetMinExtraHoursToExport(employeeDto);

                foreach (var extraHour in extraHourList)
                {
                    // The default text uses the invariant culture, so any decimal separator is a
                    // dot. Only the threshold path below reformats it to two decimals.
                    var quantityToExport = extraHour.Quantity.ToString(CultureInfo.InvariantCulture);
                    var empNumber = GetEmployeeExportNumber(employeeDto);

                    // An extra hour is exported only if its type is in the ignore-approved set or
                    // a work resume exists on its DateOfProccess day. All others are skipped. The
                    // row itself is dated with Date, not DateOfProccess.
                    if (application.Helpers.DomainLogicHelper.IsTypeExtraHoursToIgnoreApproved(extraHour.IdTypeExtraHours) ||
                        workResumeList.FirstOrDefault(wr => wr.WorkResume.Date.Date == extraHour.DateOfProccess.Date) != null)
                    {
                        // The minimum is subtracted from the quantity. With a minimum of 1, a
                        // quantity of 2.5 exports "1.50". A quantity of 0.5 is skipped, and a
                        // quantity exactly equal to the minimum leaves 0 and is skipped too.
                        if (minExtraHours > 0)
                        {
                            try
                            {
                                if (minExtraHours > extraHour.Quantity)
                                    continue;

                                var remaining = extraHour.Quantity - minExtraHours;
                                if (remaining > 0)
                                    quantityToExport = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", remaining);
                                else
                                    continue;
                            }
                            catch (Exception ex)
                            {
                                // If the threshold step throws, the error is logged and the row is
                                // still written with the unreduced quantity.
                                AppLog.Log.Error("WintouchPortalExport extra hours threshold", ex);
                            }
                        }

                        var row = raw.NewRow();
                        row["HorasFaltas"] = "H";
                        row["Funcionario"] = empNumber;
                        row["Data"] = extraHour.Date;
                        row["Codigo"] = _logic.Core.GetCodeFromTypeExtraHours(extraHour.IdTypeExtraHours);
                        row["Duracao"] = quantityToExport;
                        row["Horas"] = "1";
                        row["Subs.Alimentacao"] = "0";
                        row["Subs.Turno"] = "0";
                        row["ExcluiEstatisticas"] = "0";
                        row["ExcluiProcessamento"] = "0";
                        raw.Rows.Add(row);
                        // This must follow Rows.Add because the display copy always takes the last
                        // raw row.
                        PushLastRawToForm(raw, display);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception here stops the remaining extra hours for this employee, but rows
                // already added stay in both tables.
                AppLog.Log.Error("WintouchPortalExport extra hours", ex);
            }
        }

        private void AppendAbsences(
            EmployeeDto employeeDto,
            Guid idEmployee,
            System.Collections.Generic.List<Guid> idList,
            DateTime startDate,
            DateTime endDate,
            DateTime endFilterDate,
            BuildOptions options,
            DataTable raw,
            DataTable display)
        {
            try
            {
                // Schedules are fetched from the day before the start to the end of the day after
                // the end, so lookups by an absence's end date fall inside the fetched window.
                var schedulesDictionary = _logic.Core.GetSchedulesDictionary(
                    idEmployee,
                    startDate.Date.AddDays(-1),
                    AppConstants.GetEndDay(endFilterDate.Date.AddDays(1)),
                    false, null, null, null, null, null, null, null, null, null, null, null, false, null, null);

                // The key is the reason id. The value holds the summed duration plus the employee
                // number and reason code taken from the first absence seen for that reason.
                var groupAbsences = new System.Collections.Generic.Dictionary<Guid, Tuple<TimeSpan, string, string>>();

                var absences = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(idList, startDate, endDate, null, 0, 1, true);
                if (absences == null)
                    return;

                foreach (var absence in absences)
                {
                    var empNumber = GetEmployeeExportNumber(employeeDto);

                    // Grouping applies only when both the export option and the reason's own
                    // GroupOnExport flag are set. Every other absence gets its own row
                    // immediately.
                    if (options.GroupAbsencesOnExport && absence.Reason.GroupOnExport)
                    {
                        if (groupAbsences.ContainsKey(absence.IdReasons))
                        {
                            var prev = groupAbsences[absence.IdReasons];
                            // Later absences only add their hours and minutes. The number and code
                            // stored the first time are kept.
                            groupAbsences[absence.IdReasons] = new Tuple<TimeSpan, string, string>(
                                prev.Item1.Add(new TimeSpan(absence.Hours, absence.Minutes, 0)),
                                prev.Item2,
                                prev.Item3);
                        }
                        else
                        {
                            groupAbsences.Add(absence.IdReasons, new Tuple<TimeSpan, string, string>(
                                new TimeSpan(absence.Hours, absence.Minutes, 0),
                                empNumber,
                                absence.ReasonCode ?? string.Empty));
                        }
                    }
                    else
                    {
                        AddSingleAbsenceRow(
                            absence,
                            empNumber,
                            schedulesDictionary,
                            options.CreateF40Absence,
                            raw,
                            display);
                    }
                }

                if (groupAbsences.Count > 0)
                {
                    foreach (var item in groupAbsences)
                    {
                        // A group totalling 240 minutes or less is dropped entirely. For example,
                        // 3h plus 1h gives 240 minutes and no row, while 3h plus 1h30 gives 270
                        // minutes and is exported as "4,5".
                        if (item.Value.Item1.TotalMinutes <= 240)
                            continue;

                        var hoursNumber = Math.Round(item.Value.Item1.TotalHours, 2);
                        var row = raw.NewRow();
                        row["HorasFaltas"] = "F";
                        row["Funcionario"] = item.Value.Item2;
                        // A grouped row is dated at the filter's end date, not at any absence's
                        // date.
                        row["Data"] = endFilterDate;
                        row["Codigo"] = item.Value.Item3;
                        // Totals are rounded to two decimals and written with a comma, so 1h20
                        // becomes 1.33 and then "1,33".
                        row["Duracao"] = hoursNumber.ToString(CultureInfo.InvariantCulture).Replace('.', ',');
                        row["Horas"] = "1";
                        row["Subs.Alimentacao"] = "0";
                        row["Subs.Turno"] = "0";
                        row["ExcluiEstatisticas"] = "0";
                        row["ExcluiProcessamento"] = "0";
                        raw.Rows.Add(row);
                        PushLastRawToForm(raw, display);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("WintouchPortalExport absences", ex);
            }
        }

        /// <summary>
        /// Writes one absence row dated at the absence's EndDate. Duration is in hours, or in days
        /// for reasons exported in days. An extra F40 row may follow for certain reason codes.
        /// </summary>
        private void AddSingleAbsenceRow(
            AbsenceWithReasonDto absence,
            string empNumber,
            System.Collections.Generic.Dictionary<DateTime, ScheduleDto> schedulesDictionary,
            bool createF40,
            DataTable raw,
            DataTable display)
        {
            var row = raw.NewRow();
            row["HorasFaltas"] = "F";
            row["Funcionario"] = empNumber;
            row["Data"] = absence.EndDate;
            row["Codigo"] = absence.ReasonCode ?? string.Empty;

            var hoursOfAbsence = new TimeSpan(absence.Hours, absence.Minutes, 0);
            var hoursNumber = Math.Round(hoursOfAbsence.TotalHours, 2);
            // Without a usable schedule, baseTime is midnight today, so its hour and minute are
            // both 0 in the comparisons below.
            var baseTime = DateTime.Now.Date;

            // A schedule counts only if there is an entry for the end date and that entry says the
            // employee has a schedule.
            var scheduleOk = schedulesDictionary.Count > 0
                             && schedulesDictionary.ContainsKey(absence.EndDate.Date)
                             && schedulesDictionary[absence.EndDate.Date].EmployeeHasSchedule;

            if (scheduleOk)
                baseTime = schedulesDictionary[absence.EndDate.Date].MinWorkHours;

            var isHours = "1";
            // In days mode, the absence starts as one full day. With a schedule and an absence
            // that differs from the minimum work hours, the day fraction is absence time divided
            // by minimum work time. For example, a 4h absence against 8h gives 0.5, written "0,5".
            if (absence.Reason.ExportedInDays)
            {
                isHours = "0";
                hoursNumber = 1;
                if (scheduleOk)
                {
                    if (baseTime.Hour == hoursOfAbsence.Hours && baseTime.Minute == hoursOfAbsence.Minutes)
                    {
                        isHours = "0";
                        hoursNumber = 1;
                    }
                    else
                    {
                        var reasonTime = new TimeSpan(baseTime.Hour, baseTime.Minute, 0);
                        hoursNumber = hoursOfAbsence.TotalHours / reasonTime.TotalHours;
                        hoursNumber = Math.Round(hoursNumber, 2);
                    }
                }
            }

            row["Duracao"] = hoursNumber.ToString(CultureInfo.InvariantCulture).Replace('.', ',');
            row["Horas"] = isHours;

            // Since && binds tighter than ||, the flag is set either for a whole day in days mode
            // or when the absence hours and minutes equal the base time exactly.
            var isTotalDayMealsAbsence = isHours == "0" && hoursNumber == 1
                                        || hoursOfAbsence.Hours == baseTime.Hour && hoursOfAbsence.Minutes == baseTime.Minute;

            var subsAlimentacao = isTotalDayMealsAbsence ? 1 : 0;
            row["Subs.Alimentacao"] = subsAlimentacao.ToString(CultureInfo.InvariantCulture);
            row["Subs.Turno"] = "0";
            row["ExcluiEstatisticas"] = "0";
            row["ExcluiProcessamento"] = "0";
            raw.Rows.Add(row);
            PushLastRawToForm(raw, display);

            // The F40 row needs the option on, a duration above 3 and one of the listed reason
            // codes. In days mode hoursNumber holds days, so the test compares days against 3.
            if (createF40 && hoursNumber > 3)
            {
                switch (absence.ReasonCode)
                {
                    case "F01":
                    case "F81":
                    case "F10":
                    case "F09":
                    case "F62":
                        var rowF40 = raw.NewRow();
                        rowF40["HorasFaltas"] = "F";
                        rowF40["Funcionario"] = empNumber;
                        rowF40["Data"] = absence.EndDate;
                        rowF40["Codigo"] = "F40";
                        // The F40 row has a fixed duration of 1 in hours and copies the
                        // meal-allowance flag just computed for the absence.
                        rowF40["Duracao"] = "1";
                        rowF40["Horas"] = "1";
                        rowF40["Subs.Alimentacao"] = subsAlimentacao.ToString(CultureInfo.InvariantCulture);
                        rowF40["Subs.Turno"] = "0";
                        rowF40["ExcluiEstatisticas"] = "0";
                        rowF40["ExcluiProcessamento"] = "0";
                        raw.Rows.Add(rowF40);
                        PushLastRawToForm(raw, display);
                        break;
                }
            }
        }

        /// <summary>
        /// Loads every vacation of the employee without date bounds. It then expands only those
        /// that overlap the filter window, using three cases that each choose a starting cursor.
        /// </summary>
        private void AppendVacations(
            EmployeeDto employeeDto,
            string idEmployee,
            DateTime filterStart,
            DateTime filterEndInclusive,
            BuildOptions options,
            DataTable raw,
            DataTable display)
        {
            try
            {
                var vacationList = _logic.VacationRepository.GetVacationListDto(
                    new System.Collections.Generic.List<Guid> { Guid.Parse(idEmployee) },
                    null,
                    null,
                    1);

                if (vacationList == null || vacationList.Count == 0)
                    return;

                // Only the date part of the end is compared, so any time on the last filter day is
                // still inside the window.
                var filterEnd = filterEndInclusive.Date;
                var rhEmployeeNumber = GetEmployeeExportNumber(employeeDto);

                foreach (var vac in vacationList)
                {
                    var startVac = vac.StartDate;
                    var endVac = vac.EndDate;

                    // Case one is a vacation that starts inside the window, so expansion begins at
                    // its own start.
                    if (startVac.Date >= filterStart.Date && startVac.Date <= filterEnd)
                    {
                        ExpandVacationDays(
                            idEmployee, rhEmployeeNumber, vac, startVac, endVac,
                            filterStart, filterEndInclusive, options, raw, display);
                    }
                    else if (endVac.Date >= filterStart.Date && endVac.Date <= filterEnd)
                    {
                        // Case two is a vacation that ends inside the window but started earlier.
                        // The cursor steps a day at a time up to the filter start and keeps the
                        // start's time of day. For example, a start on day 3 at 09:00 with a
                        // filter from day 5 gives a cursor on day 5 at 09:00.
                        var cursorStart = startVac;
                        while (filterStart.Date > cursorStart.Date)
                            cursorStart = cursorStart.AddDays(1);

                        ExpandVacationDays(
                            idEmployee, rhEmployeeNumber, vac, cursorStart, endVac,
                            filterStart, filterEndInclusive, options, raw, display);
                    }
                    else if (filterStart.Date > startVac.Date && filterStart.Date < endVac.Date
                             && filterEnd < endVac.Date && filterEnd > startVac.Date)
                    {
                        // Case three is a window lying strictly inside the vacation. The cursor is
                        // advanced the same way, and the end check in ExpandVacationDays stops it
                        // at the filter end.
                        var cursorStart = startVac;
                        while (filterStart.Date > cursorStart.Date)
                            cursorStart = cursorStart.AddDays(1);

                        ExpandVacationDays(
                            idEmployee, rhEmployeeNumber, vac, cursorStart, endVac,
                            filterStart, filterEndInclusive, options, raw, display);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception here stops this employee's remaining vacations, and rows already
                // written are kept.
                AppLog.Log.Error("WintouchPortalExport vacations", ex);
            }
        }

        /// <summary>
        /// Writes one row per qualifying day, from the given start until the filter end or the
        /// vacation end, whichever comes first. An optional F40 row may follow each day. A day
        /// qualifies when its schedule exists and is active, unless vacations are set to ignore
        /// schedules.
        /// </summary>
        private void ExpandVacationDays(
            string idEmployee,
            string rhEmployeeNumber,
            VacationDto vac,
            DateTime startVacationsDate,
            DateTime endVacationsDate,
            DateTime filterStart,
            DateTime filterEndInclusive,
            BuildOptions options,
            DataTable raw,
            DataTable display)
        {
            // When VacationsWithoutSchedule is set, an empty dictionary is used and every day
            // qualifies. Otherwise schedules are fetched with a one-day margin on each side.
            var vacSchedules = _logic.Parameters.ParametersDto.VacationsWithoutSchedule
                ? new System.Collections.Generic.Dictionary<DateTime, ScheduleDto>()
                : _logic.Core.GetSchedulesDictionary(
                    Guid.Parse(idEmployee),
                    startVacationsDate.Date.AddDays(-1),
                    AppConstants.GetEndDay(endVacationsDate.AddDays(1)),
                    false, null, null, null, null, null, null, null, null, null, null, null, false, null, null);

            var filterEnd = filterEndInclusive.Date;
            var cursor = startVacationsDate;

            // The cursor keeps the time of day of the start passed in, while every bound is
            // compared on dates only.
            while (cursor.Date >= filterStart.Date && cursor.Date <= filterEnd && cursor.Date <= endVacationsDate.Date)
            {
                if (!_logic.Parameters.ParametersDto.VacationsWithoutSchedule)
                {
                    // Days without a schedule entry, or whose entry has EmployeeHasSchedule false,
                    // are skipped without writing a row.
                    if (!vacSchedules.TryGetValue(cursor.Date, out var sch) || !sch.EmployeeHasSchedule)
                    {
                        cursor = cursor.AddDays(1);
                        continue;
                    }
                }

                // The default duration is 8 hours, taken from the time part of a fixed reference
                // value.
                var refDay = new DateTime(2001, 1, 1, 8, 0, 0);
                var time = new TimeSpan(refDay.Hour, refDay.Minute, refDay.Second);
                var hours = time.TotalHours;

                // Only on the vacation's last day, and only when the cursor's hour is above 0, the
                // duration becomes the end time of day minus the cursor time of day. For example,
                // a 09:00 cursor and a 13:00 end give 4 hours.
                if (cursor.Date == endVacationsDate.Date && cursor.Hour > 0)
                {
                    var currentTimeVac = new TimeSpan(cursor.Hour, cursor.Minute, cursor.Second);
                    time = new TimeSpan(endVacationsDate.Hour, endVacationsDate.Minute, endVacationsDate.Second) - currentTimeVac;
                    hours = time.TotalHours;
                }

                hours = Math.Round(hours, 2);
                // A rounded result of exactly 0 is replaced by 8 hours.
                if (hours == 0)
                    hours = 8;

                var row = raw.NewRow();
                row["HorasFaltas"] = "F";
                row["Funcionario"] = rhEmployeeNumber;
                // Vacation rows store Data as an invariant-culture string, whereas the other
                // sections store the DateTime itself. The column's object type accepts both.
                row["Data"] = cursor.ToString(CultureInfo.InvariantCulture);
                row["Codigo"] = _logic.Parameters.ParametersDto.VacationsCode ?? string.Empty;

                if (options.ExportVacationsInDays)
                {
                    // In days mode, half-day vacations export "0,5" and all others "1", with Horas
                    // "0" marking days.
                    row["Duracao"] = IsHalfDayVacation(vac) ? "0,5" : "1";
                    row["Horas"] = "0";
                }
                else
                {
                    row["Duracao"] = hours.ToString(CultureInfo.InvariantCulture).Replace('.', ',');
                    row["Horas"] = "1";
                }

                // The meal-allowance flag comes only from the option, so it is the same for every
                // vacation day.
                var mealDiscount = options.DiscountMealAllowanceOnVacations ? 1 : 0;
                row["Subs.Alimentacao"] = mealDiscount.ToString(CultureInfo.InvariantCulture);
                row["Subs.Turno"] = "0";
                row["ExcluiEstatisticas"] = "0";
                row["ExcluiProcessamento"] = "0";
                raw.Rows.Add(row);
                // The vacation push then writes the vacation-specific display values onto the
                // copied row.
                PushLastRawToFormForVacation(raw, display, vac, options.ExportVacationsInDays, hours, rhEmployeeNumber, cursor);

                // Here the F40 test uses the computed hours even in days mode, and the F40 row
                // marks Horas "0", unlike the absence F40 row.
                if (options.CreateF40Absence && hours > 4)
                {
                    var rowF40 = raw.NewRow();
                    rowF40["HorasFaltas"] = "F";
                    rowF40["Funcionario"] = rhEmployeeNumber;
                    rowF40["Data"] = cursor.ToString(CultureInfo.InvariantCulture);
                    rowF40["Codigo"] = "F40";
                    rowF40["Duracao"] = "1";
                    rowF40["Horas"] = "0";
                    rowF40["Subs.Alimentacao"] = mealDiscount.ToString(CultureInfo.InvariantCulture);
                    rowF40["Subs.Turno"] = "0";
                    rowF40["ExcluiEstatisticas"] = "0";
                    rowF40["ExcluiProcessamento"] = "0";
                    raw.Rows.Add(rowF40);
                    PushLastRawToForm(raw, display);
                }

                cursor = cursor.AddDays(1);
            }
        }

        private static bool IsHalfDayVacation(VacationDto vac)
        {
            // NumberDays is formatted with up to three decimals and a comma, and a tolerance check
            // is added. For example, 0.5 becomes "0,5", which matches.
            var str = vac.NumberDays.ToString("0.###", CultureInfo.InvariantCulture).Replace('.', ',');
            return str == "0,5" || Math.Abs(vac.NumberDays - 0.5f) < 0.001f;
        }

        /// <summary>
        /// Pushes the last raw row, then writes code, duration, employee number and date onto its
        /// display copy. These are the same values the raw row just received.
        /// </summary>
        private void PushLastRawToFormForVacation(
            DataTable raw,
            DataTable display,
            VacationDto vac,
            bool exportInDays,
            double totalHours,
            string rhEmployeeNumber,
            DateTime cursor)
        {
            PushLastRawToForm(raw, display);
            // This relies on PushLastRawToForm having just added the row.
            var last = display.Rows[display.Rows.Count - 1];
            last["Codigo"] = _logic.Parameters.ParametersDto.VacationsCode ?? string.Empty;
            if (exportInDays)
            {
                last["Duracao"] = IsHalfDayVacation(vac) ? "0,5" : "1";
            }
            else
            {
                last["Duracao"] = totalHours.ToString(CultureInfo.InvariantCulture).Replace('.', ',');
            }

            last["Funcionario"] = rhEmployeeNumber;
            last["Data"] = cursor.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The raw row's values are copied by position, so both tables must keep the same column
        /// order even though two display column names differ. A flag of "0" is then shown as "Sim"
        /// and any other value as "Não". Horas "0" is shown as "Dias" and anything else as "Horas".
        /// </summary>
        private static void PushLastRawToForm(DataTable raw, DataTable display)
        {
            var localRow = raw.Rows[raw.Rows.Count - 1];
            display.Rows.Add(localRow.ItemArray);
            var last = display.Rows[display.Rows.Count - 1];
            last["ExcluiProcessamento"] = string.Equals(localRow["ExcluiProcessamento"]?.ToString(), "0", StringComparison.Ordinal) ? "Sim" : "Não";
            last["ExcluiEstatisticas"] = string.Equals(localRow["ExcluiEstatisticas"]?.ToString(), "0", StringComparison.Ordinal) ? "Sim" : "Não";
            last["Sub.Turno"] = string.Equals(localRow["Subs.Turno"]?.ToString(), "0", StringComparison.Ordinal) ? "Sim" : "Não";
            last["Sub.Alimentacao"] = string.Equals(localRow["Subs.Alimentacao"]?.ToString(), "0", StringComparison.Ordinal) ? "Sim" : "Não";
            last["Horas"] = string.Equals(localRow["Horas"]?.ToString(), "0", StringComparison.Ordinal) ? "Dias" : "Horas";
        }

        /// <summary>
        /// Uses the trimmed RhEmployeeNumber, and falls back to the numeric Number when that is
        /// null, empty or only whitespace.
        /// </summary>
        private static string GetEmployeeExportNumber(EmployeeDto employeeDto)
        {
            var num = (employeeDto.RhEmployeeNumber ?? string.Empty).Trim();
            if (num.Length == 0)
                num = employeeDto.Number.ToString(CultureInfo.InvariantCulture);

            return num;
        }

        /// <summary>
        /// These columns are the layout handed to Primavera.generateFile. Data is typed object so
        /// that it can hold either a DateTime or a string.
        /// </summary>
        private static DataTable CreateRawTable()
        {
            return new DataTable
            {
                Columns =
                {
                    { "HorasFaltas", typeof(string) },
                    { "Funcionario", typeof(string) },
                    { "Data", typeof(object) },
                    { "Codigo", typeof(string) },
                    { "Duracao", typeof(string) },
                    { "Horas", typeof(string) },
                    { "Subs.Alimentacao", typeof(string) },
                    { "Subs.Turno", typeof(string) },
                    { "ExcluiEstatisticas", typeof(string) },
                    { "ExcluiProcessamento", typeof(string) }
                }
            };
        }

        /// <summary>
        /// The column order matches the raw table so that the positional copy lines up. Only the
        /// two meal and shift column names are spelled differently.
        /// </summary>
        private static DataTable CreateDisplayTable()
        {
            return new DataTable
            {
                Columns =
                {
                    { "HorasFaltas", typeof(string) },
                    { "Funcionario", typeof(string) },
                    { "Data", typeof(object) },
                    { "Codigo", typeof(string) },
                    { "Duracao", typeof(string) },
                    { "Horas", typeof(string) },
                    { "Sub.Alimentacao", typeof(string) },
                    { "Sub.Turno", typeof(string) },
                    { "ExcluiEstatisticas", typeof(string) },
                    { "ExcluiProcessamento", typeof(string) }
                }
            };
        }
    }
}
