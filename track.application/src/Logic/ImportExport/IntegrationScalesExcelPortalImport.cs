/*
 * Imports monthly work schedules for a given month and year from a grid. Each row identifies an
 * employee, and 31 consecutive columns hold schedule abbreviations for days 1 to 31. Commit first
 * finds where the day grid starts. For each employee row it then ensures the employee has a
 * profile valid on the first of the month, creating and assigning a new one when needed. Next it
 * resolves the day cells to schedule ids and writes them into the month schedule linked to that
 * profile, month and year. A single system audit entry is recorded at the end, and a template
 * builder produces a sheet with the same layout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.Interfaces;
using track.application.Models;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.domain.Helpers;
using track.resources;
using Resources = track.resources.Resources;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// Importação de horários (portal): mesmo ficheiro da app, processado no servidor (sem combobox perfil).
    /// </summary>
    public static class IntegrationScalesExcelPortalImport
    {
        public static DataTable LoadPreview(string fullPath)
        {
            return IntegrationExcelDataTableLoader.LoadFirstWorksheet(fullPath);
        }

        public static bool HasMoreThanHeaderRow(DataTable table)
        {
            return table?.Rows is { Count: > 1 };
        }

        /// <summary>
        /// Scans row by row, then column by column, and stops at the first cell whose trimmed text
        /// parses as the integer 1. That cell's column becomes day 1 and its row is taken as the
        /// header. For example, a header row of Number, 1, 2, and so on gives column 1 at row 0.
        /// Returns false when no cell holds 1.
        /// </summary>
        public static bool TryFindFirstDayColumn(DataTable table, out int firstDayColumn, out int headerRowIndex)
        {
            firstDayColumn = -1;
            headerRowIndex = -1;
            if (table == null)
                return false;
            // The first matching cell counts even if it holds an employee number, so a "1" above
            // or left of the day headers moves the grid.
            for (int rowIndex = 0; rowIndex < table.Rows.Count; rowIndex++)
            {
                DataRow row = table.Rows[rowIndex];
                for (int colIndex = 0; colIndex < table.Columns.Count; colIndex++)
                {
                    if (!int.TryParse(GetCellString(row, colIndex), out int dayVal))
                        continue;
                    if (dayVal == 1)
                    {
                        firstDayColumn = colIndex;
                        headerRowIndex = rowIndex;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns how many employee rows had their month schedule written. Rows whose employee
        /// cannot be resolved are skipped. The whole call returns 0 when the table is empty or no
        /// day-1 cell exists.
        /// </summary>
        public static int Commit(ILogicContext logic, DataTable dtExcel, int month, int year)
        {
            if (dtExcel == null || dtExcel.Rows.Count <= 1)
                return 0;
            // Without a day-1 column the grid cannot be aligned, so nothing is imported and no
            // audit is written.
            if (!TryFindFirstDayColumn(dtExcel, out int firstDayColumn, out int headerRowIndex) ||
                firstDayColumn < 0 || headerRowIndex < 0)
                return 0;

            int rowsTotal = 0;

            // Every row except the detected header row is processed, including any rows above it.
            for (int x = 0; x < dtExcel.Rows.Count; x++)
            {
                if (x == headerRowIndex)
                    continue;

                DataRow row = dtExcel.Rows[x];
                // Unresolved rows are skipped silently and are not counted.
                if (!TryResolveEmployee(logic, row, out EmployeeDto employee, out _))
                    continue;

                Guid idEmployee = employee.IdEmployees;
                // The first of the month is the reference day for choosing the profile period. An
                // out-of-range month or year makes the DateTime constructor throw.
                DateTime refDate = new DateTime(year, month, 1);
                // Looks for the employee profile period whose DataInit is on or before, and whose
                // DataEnd is on or after, the first of the month.
                EmployeeProfileDto profileEmployee = logic.CrudService.GetByFilters<EmployeeProfileDto>(new[]
                    {
                        CrudFilter.Equal("IdEmployee", idEmployee),
                        CrudFilter.LessThanOrEqual("DataInit", refDate),
                        CrudFilter.GreaterThanOrEqual("DataEnd", refDate)
                    })
                    .FirstOrDefault();

                Guid idProfile;
                // An existing period is reused unless it points at the AppIdentifiers.idProfile
                // profile. That profile, or a missing period, leads to a new profile for this
                // employee.
                if (profileEmployee != null && profileEmployee.IdProfile != AppIdentifiers.idProfile)
                {
                    idProfile = profileEmployee.IdProfile;
                }
                else
                {
                    // The new profile is named after the employee number and the shortened
                    // employee name.
                    string baseName = BuildProfileDisplayName(employee.Name ?? string.Empty);
                    string name = $"{employee.Number} - {baseName}";
                    ProfileDto profileNew = logic.Core.AddProfileDto(
                        name,
                        "Importação Excel",
                        "",
                        "",
                        true,
                        true);
                    // If the profile cannot be created or the employee cannot be reloaded, the
                    // import stops with an exception and no audit entry is written.
                    if (profileNew == null || profileNew.IdProfile == AppIdentifiers.idProfile)
                        throw new InvalidOperationException(Resources.Localization.Resx.AnErrorOccurredImportProcessMakeSure);

                    EmployeeDto employeeDto = logic.CrudService.Get<EmployeeDto>(idEmployee);
                    if (employeeDto == null)
                        throw new InvalidOperationException(Resources.Localization.Resx.AnErrorOccurredImportProcessMakeSure);
                    employeeDto.IdProfile = profileNew.IdProfile;
                    logic.CrudService.Update(employeeDto);
                    // The previous period is closed the day before the new one starts, so the two
                    // periods do not overlap on the first of the month.
                    if (profileEmployee != null)
                    {
                        profileEmployee.DataEnd = refDate.AddDays(-1);
                        logic.CrudService.Update(profileEmployee);
                    }
                    // The new period starts on the first of the month and runs to a fixed far end
                    // date. A later row for the same employee in this import therefore finds and
                    // reuses this profile.
                    logic.CrudService.Add(new EmployeeProfileDto
                    {
                        IdEmployee = idEmployee,
                        IdProfile = profileNew.IdProfile,
                        DataInit = refDate,
                        DataEnd = new DateTime(2100, 1, 1)
                    });
                    idProfile = profileNew.IdProfile;
                }

                // Every grid column starts at the AppIdentifiers.idSchedules schedule. Any day
                // that cannot be resolved keeps that value.
                Dictionary<int, Guid> orderedByFileIndex = new Dictionary<int, Guid>();
                for (int col = firstDayColumn; col < firstDayColumn + 31; col++)
                    orderedByFileIndex[col] = AppIdentifiers.idSchedules;

                // Reads exactly 31 columns from the day-1 column. For example, with firstDayColumn
                // 1, columns 1 to 31 become days 1 to 31, even for shorter months.
                for (int c2 = firstDayColumn; c2 < firstDayColumn + 31; c2++)
                {
                    try
                    {
                        // Columns past the end of the table fall back to the idSchedules schedule.
                        if (dtExcel.Columns.Count > c2)
                        {
                            string fromCell = GetCellString(row, c2);
                            Guid scheduleGuid = AppIdentifiers.idSchedules;
                            // A blank cell, or an abbreviation that matches no schedule, keeps the
                            // fallback; otherwise the first schedule with that Abbreviation is
                            // used.
                            if (!string.IsNullOrEmpty(fromCell))
                            {
                                ScheduleDto sch = logic.CrudService.GetByColumn<ScheduleDto>(fromCell, "Abbreviation").FirstOrDefault();
                                if (sch != null)
                                    scheduleGuid = sch.IdSchedules;
                            }

                            orderedByFileIndex[c2] = scheduleGuid;
                        }
                        else
                        {
                            orderedByFileIndex[c2] = AppIdentifiers.idSchedules;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A lookup error is logged and only that day falls back, so one bad cell
                        // does not abort the row.
                        logic.LogExceptions("IntegrationScalesExcelPortalImport", ex, "Commit");
                        orderedByFileIndex[c2] = AppIdentifiers.idSchedules;
                    }
                }

                // Converts grid columns to calendar positions, where index 0 holds day 1.
                Guid[] orderedSchedules = new Guid[31];
                for (int calendarDay = 0; calendarDay < 31; calendarDay++)
                    orderedSchedules[calendarDay] = orderedByFileIndex[firstDayColumn + calendarDay];

                // Month schedules are linked by profile, month and year, not by employee. Writing
                // here changes the schedule for that profile as a whole.
                ProfileMonthScheduleDto profileMonthSchedule = logic.CrudService.GetByFilters<ProfileMonthScheduleDto>(new[]
                    {
                        CrudFilter.Equal("IdProfile", idProfile),
                        CrudFilter.Equal("Month", month),
                        CrudFilter.Equal("Year", year)
                    })
                    .FirstOrDefault();

                // An existing link has its month schedule overwritten with all 31 days.
                if (profileMonthSchedule != null)
                {
                    MonthScheduleDto monthSchedule = logic.CrudService.Get<MonthScheduleDto>(profileMonthSchedule.IdMonthSchedules);
                    // A link whose month schedule cannot be loaded skips the row, which is not
                    // counted.
                    if (monthSchedule == null) continue;
                    CopyDaysToMonthSchedule(monthSchedule, orderedSchedules);
                    logic.CrudService.Update(monthSchedule);
                }
                else
                {
                    // The month schedule is added before the link that stores its
                    // IdMonthSchedules, so the link can refer to it.
                    MonthScheduleDto monthSchedule = new MonthScheduleDto();
                    CopyDaysToMonthSchedule(monthSchedule, orderedSchedules);
                    logic.CrudService.Add(monthSchedule);
                    logic.CrudService.Add(new ProfileMonthScheduleDto
                    {
                        Year = year,
                        Month = month,
                        IdProfile = idProfile,
                        IdMonthSchedules = monthSchedule.IdMonthSchedules
                    });
                }

                // Counts the employee row once its month schedule has been written.
                rowsTotal++;
            }

            // One audit entry is written per call that reaches this point, even when no rows were
            // imported.
            string description = string.Format(Resources.Localization.Resx.ImportScalesIntegration, Resources.Localization.Resx.MicrosoftExcelWorkbook);
            logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, description, description, description, description, logic.EmployeeDetails.User.IdUsers, "Portal");

            return rowsTotal;
        }

        /// <summary>
        /// Column 0, when not blank, must be an integer employee number; otherwise the row fails.
        /// When column 0 is blank, column 1 is tried, then column 2. An integer in that column is
        /// looked up as a number, and any other text is matched against encrypted notes. Success
        /// requires both a number other than -1 and an employee.
        /// </summary>
        private static bool TryResolveEmployee(ILogicContext logic, DataRow row, out EmployeeDto employee, out int number)
        {
            employee = null;
            number = -1;

            // Only the first non-blank identifier column among columns 1 and 2 is used; the other
            // is ignored.
            if (string.IsNullOrEmpty(GetCellString(row, 0)))
            {
                if (!string.IsNullOrEmpty(GetCellString(row, 1)))
                {
                    if (int.TryParse(GetCellString(row, 1), out number))
                    {
                        employee = logic.EmployeeRepository.GetEmployeeByAnyNumber(number, true);
                    }
                    else
                    {
                        number = -1;
                        employee = FindEmployeeByNotes(logic, GetCellString(row, 1));
                        if (employee != null)
                            number = employee.Number;
                    }
                }
                else if (!string.IsNullOrEmpty(GetCellString(row, 2)))
                {
                    if (int.TryParse(GetCellString(row, 2), out number))
                    {
                        employee = logic.EmployeeRepository.GetEmployeeByAnyNumber(number, true);
                    }
                    else
                    {
                        number = -1;
                        employee = FindEmployeeByNotes(logic, GetCellString(row, 2));
                        if (employee != null)
                            number = employee.Number;
                    }
                }
            }
            else if (int.TryParse(GetCellString(row, 0), out number))
            {
                employee = logic.EmployeeRepository.GetEmployeeByAnyNumber(number, true);
            }
            else
            {
                number = -1;
            }

            // A parsed number of -1 also counts as unresolved, because -1 is the not-found marker.
            return number != -1 && employee != null;
        }

        /// <summary>
        /// Matches only employees that are not deleted, are enabled, and have TypeOfApproval 0, 3
        /// or 4. Blank notes never match.
        /// </summary>
        private static EmployeeDto FindEmployeeByNotes(ILogicContext logic, string notes)
        {
            if (string.IsNullOrWhiteSpace(notes))
                return null;
            // The notes text is trimmed and encrypted, then compared with the stored Notes. This
            // only finds a match if Encrypt returns the same text for the same input on every
            // call.
            string enc = CryptorEngine.Encrypt(notes.Trim());
            // The comparison is ordinal, so case and every character must match exactly; the first
            // match is returned.
            return logic.AuxiliarTables.Employees.FirstOrDefault(e =>
                !e.DeletedAt.HasValue && e.Enable &&
                (e.TypeOfApproval == 0 || e.TypeOfApproval == 3 || e.TypeOfApproval == 4) &&
                string.Equals(e.Notes, enc, StringComparison.Ordinal));
        }

        /// <summary>
        /// Names of more than two words are reduced to the first and last word, so "A B C D"
        /// becomes "A D". Names of one or two words are returned unchanged, with their original
        /// spacing.
        /// </summary>
        private static string BuildProfileDisplayName(string name)
        {
            // RemoveEmptyEntries keeps repeated spaces from creating empty words.
            string[] parts = name.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length > 2)
                return parts[0] + " " + parts[parts.Length - 1];
            return name;
        }

        /// <summary>
        /// Copies positions 0 to 30 into Day1 to Day31. The list must hold at least 31 entries.
        /// </summary>
        private static void CopyDaysToMonthSchedule(MonthScheduleDto target, IReadOnlyList<Guid> ordered31)
        {
            target.Day1 = ordered31[0]; target.Day2 = ordered31[1]; target.Day3 = ordered31[2]; target.Day4 = ordered31[3]; target.Day5 = ordered31[4];
            target.Day6 = ordered31[5]; target.Day7 = ordered31[6]; target.Day8 = ordered31[7]; target.Day9 = ordered31[8]; target.Day10 = ordered31[9];
            target.Day11 = ordered31[10]; target.Day12 = ordered31[11]; target.Day13 = ordered31[12]; target.Day14 = ordered31[13]; target.Day15 = ordered31[14];
            target.Day16 = ordered31[15]; target.Day17 = ordered31[16]; target.Day18 = ordered31[17]; target.Day19 = ordered31[18]; target.Day20 = ordered31[19];
            target.Day21 = ordered31[20]; target.Day22 = ordered31[21]; target.Day23 = ordered31[22]; target.Day24 = ordered31[23]; target.Day25 = ordered31[24];
            target.Day26 = ordered31[25]; target.Day27 = ordered31[26]; target.Day28 = ordered31[27]; target.Day29 = ordered31[28]; target.Day30 = ordered31[29];
            target.Day31 = ordered31[30];
        }

        /// <summary>
        /// Returns trimmed text, or an empty string for a null row, an out-of-range column, a null
        /// value or DBNull, so empty cells fall back in every caller.
        /// </summary>
        private static string GetCellString(DataRow row, int columnIndex)
        {
            if (row == null || columnIndex < 0 || columnIndex >= row.Table.Columns.Count)
                return string.Empty;
            object o = row[columnIndex];
            if (o == null || o == DBNull.Value)
                return string.Empty;
            return o.ToString()?.Trim() ?? string.Empty;
        }

        /// <summary>
        /// Builds a template with the employee-number column followed by day columns named 1 to 31.
        /// TryFindFirstDayColumn finds the grid by its "1" header.
        /// </summary>
        public static byte[] BuildTemplateExcelBytes(ILogicContext logic)
        {
            DataTable dtModel = new DataTable();
            dtModel.Columns.Add(Resources.Localization.Resx.Number, typeof(string));
            // The day columns are named by their day number, so the column named "1" is the one
            // the importer takes as day 1.
            for (int i = 1; i <= 31; i++)
                dtModel.Columns.Add(i.ToString(), typeof(string));

            DataRow r1 = dtModel.NewRow();
            r1[Resources.Localization.Resx.Number] = "Número interno do funcionário (inteiro).";
            // The example row shows the abbreviation of the AppIdentifiers.idSchedules schedule
            // under day 1.
            r1["1"] = ResolveDefaultScheduleAbbreviationExample(logic);
            dtModel.Rows.Add(r1);

            return IntegrationExcelTemplateExporter.ToExcelBytes(dtModel);
        }

        /// <summary>
        /// Returns an empty string when that schedule or its abbreviation is missing.
        /// </summary>
        private static string ResolveDefaultScheduleAbbreviationExample(ILogicContext logic)
        {
            return logic.CrudService.Get<ScheduleDto>(AppIdentifiers.idSchedules)?.Abbreviation?.Trim() ?? string.Empty;
        }
    }
}
