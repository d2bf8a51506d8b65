/*
 * Turns absences, vacations, extra-hour entries and movements into flat
 * DynamicExportReportViewModel rows, and flattens a row into key/value text. Each Build method
 * returns an empty list for no ids and reads the period from a repository. It skips employees not
 * in employeesById, fills the employee columns through NewRow and passes the rows through
 * ToMinutes last. BuildValuesForExport reads the row's public properties by reflection and names
 * each one through ToFieldKey. A property added to the row type therefore becomes an export field
 * key with no other change.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.Models;
using track.application.ReportViewModel;
using track.domain.Entities;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// Builds the rows of the dynamic exports, one per absence, vacation, extra-hour entry or
    /// movement of the selected employees, and turns a row into the values the export models
    /// place by field key. Employees missing from employeesById give no rows.
    /// </summary>
    public partial class DynamicExportEngine
    {
        private readonly ILogicContext _logic;

        public DynamicExportEngine(ILogicContext logic)
        {
            _logic = logic;
        }

        /// <summary>
        /// Approved absences of the period. The quantity is the absence's duration (rounded up to
        /// whole hours with roundAbsences); the end date is filled only with
        /// exportAbsencesWithEndDate; without includeVacationTypes, absences whose reason
        /// discounts vacations are left out.
        /// </summary>
        public List<DynamicExportReportViewModel> BuildAbsenceRows(
            List<Guid> idsEmployees,
            Dictionary<Guid, EmployeeAggregateDto> employeesById,
            DateTime startDate,
            DateTime endDate,
            bool exportAbsencesWithEndDate = false,
            bool roundAbsences = false,
            Guid? idExportModelGroup = null,
            bool includeVacationTypes = true,
            bool convertToMinutes = false,
            bool includeConsolidationFilter = false)
        {
            var rows = new List<DynamicExportReportViewModel>();
            // A null or empty id list returns no rows without querying.
            if (idsEmployees == null || idsEmployees.Count == 0)
                return rows;

            // A null result counts as no absences.
            var absences = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(idsEmployees, startDate, endDate, null, 0, 1, true)
                ?? new List<AbsenceWithReasonDto>();

            // Absences without a Reason are skipped, since the code, names and flags come from it.
            // Rows follow start-date order.
            foreach (var absence in absences.Where(a => a.Reason != null).OrderBy(a => a.StartDate))
            {
                // Only a DiscountFromVacations value of exactly 1 marks a vacation-type reason.
                if (!includeVacationTypes && absence.Reason.DiscountFromVacations == 1)
                    continue;
                if (!employeesById.TryGetValue(absence.IdEmployee, out var employee))
                    continue;

                // The TimeSpan constructor carries extra minutes into hours, so 1h and 90m give
                // 2h30.
                var quantity = new TimeSpan(absence.Hours, absence.Minutes, 0);
                // Rounding goes up to the next whole hour only when there is a minute part: 2h15
                // becomes 3h, and 2h00 stays as it is.
                if (roundAbsences && quantity.Minutes > 0)
                    quantity = TimeSpan.FromHours(Math.Ceiling(quantity.TotalHours));

                var row = NewRow(employee, "absences");
                row.Date = absence.StartDate.Date;
                row.StartDate = absence.StartDate;
                // MinValue stands for no end date, and BuildValuesForExport writes it as empty.
                row.EndDate = exportAbsencesWithEndDate ? absence.EndDate : DateTime.MinValue;
                row.Code = absence.Reason.Code ?? string.Empty;
                row.Abbreviation = absence.Reason.Abbreviation ?? string.Empty;
                row.AbsenceName = absence.Reason.Name ?? string.Empty;
                row.Description = absence.Absence.Comments ?? string.Empty;
                row.Quantity = quantity;
                row.ExportedInDays = absence.Reason.ExportedInDays;
                row.AbsenceNumberDays = absence.Absence.NumberDays;
                row.ProcessedYear = absence.Absence.DateOfProccess.Year;
                row.AbsenceMealAllowance = absence.Reason.DiscountMealAllowance ?? string.Empty;
                // SetJustification receives the quantity after rounding, the same value exported
                // as Quantity.
                row.SetJustification(absence, quantity);
                rows.Add(row);
            }

            return ToMinutes(rows, convertToMinutes);
        }

        /// <summary>
        /// Approved vacations of the period with the vacations code of the settings, in days (a
        /// day is 8 hours when they are given in hours). With discountMealAllowance each row
        /// marks the meal allowance of its days as discounted.
        /// </summary>
        public List<DynamicExportReportViewModel> BuildVacationRows(
            List<Guid> idsEmployees,
            Dictionary<Guid, EmployeeAggregateDto> employeesById,
            DateTime startDate,
            DateTime endDate,
            bool discountMealAllowance = false,
            bool exportVacationsInHours = false,
            bool convertToMinutes = false,
            bool preferDurationMinutes = false)
        {
            var rows = new List<DynamicExportReportViewModel>();
            if (idsEmployees == null || idsEmployees.Count == 0)
                return rows;

            // Only approved vacations are requested. A null result counts as none.
            var vacations = _logic.VacationRepository.GetVacationListDto(idsEmployees, startDate, endDate, (int)VacationDto.VacationStatuses.Approved)
                ?? new List<VacationDto>();
            // Every vacation row carries the same code. It is empty when the parameters are not
            // loaded.
            var code = _logic.Parameters?.ParametersDto?.VacationsCode ?? string.Empty;

            foreach (var vacation in vacations.OrderBy(v => v.StartDate))
            {
                if (!employeesById.TryGetValue(vacation.IdEmployees, out var employee))
                    continue;

                // A day count of zero or less is treated as one day.
                double days = vacation.NumberDays > 0 ? vacation.NumberDays : 1;
                var row = NewRow(employee, "vacations");
                row.Date = vacation.StartDate.Date;
                row.StartDate = vacation.StartDate;
                row.EndDate = vacation.EndDate;
                row.Code = code;
                // The quantity is always days × 8 hours: 2.5 days give 20h, exported as "20.00".
                row.Quantity = TimeSpan.FromHours(days * 8);
                // The inverse of exportVacationsInHours; BuildValuesForExport derives hours_flag
                // from it.
                row.ExportedInDays = !exportVacationsInHours;
                // The day count is rounded up, so 2.5 becomes 3.
                row.AbsenceNumberDays = (int)Math.Ceiling(days);
                row.ProcessedYear = vacation.DateOfProccess.Year;
                // The flag is stored as the text "1" or "0", not as a bool.
                row.VacationMealAllowance = discountMealAllowance ? "1" : "0";
                row.VacationPeriod = vacation.StartDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + " - " + vacation.EndDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                rows.Add(row);
            }

            return ToMinutes(rows, convertToMinutes);
        }

        /// <summary>
        /// Extra-hour entries of the period, coded by their extra-hour type; with groupExtraHours
        /// one row per employee, day and code with the hours added up.
        /// </summary>
        public List<DynamicExportReportViewModel> BuildExtraHoursRows(
            List<Guid> idsEmployees,
            Dictionary<Guid, EmployeeAggregateDto> employeesById,
            DateTime startDate,
            DateTime endDate,
            bool groupExtraHours = false,
            bool convertToMinutes = false)
        {
            var rows = new List<DynamicExportReportViewModel>();
            if (idsEmployees == null || idsEmployees.Count == 0)
                return rows;

            // Entries are filtered by employee id and by a date between the two dates, in
            // ascending date order. A null result counts as none.
            var extraHours = _logic.CrudService.GetByFilters<ExtraHourDto>(
                new[]
                {
                    CrudFilter.In(nameof(ExtraHourDto.IdEmployees), idsEmployees),
                    CrudFilter.Between(nameof(ExtraHourDto.Date), startDate, endDate)
                },
                CrudOrderBy.Ascending(nameof(ExtraHourDto.Date))) ?? new List<ExtraHourDto>();
            // Without the type table, every type resolves to null and rows get an empty code and
            // description.
            var types = _logic.AuxiliarTables?.TypeExtraHours ?? new List<TypeExtraHourDto>();

            var items = extraHours
                .Where(e => employeesById.ContainsKey(e.IdEmployees))
                .Select(e => new
                {
                    e.IdEmployees,
                    Date = e.Date.Date,
                    Type = types.FirstOrDefault(t => t.IdTypeExtraHours == e.IdTypeExtraHours),
                    Hours = Convert.ToDouble(e.Quantity, CultureInfo.InvariantCulture)
                })
                .ToList();

            // The group key uses the code text, not the type id, so two types sharing a code merge
            // and the row shows the first entry's type. Entries with no matching type group under
            // the empty code. Example: 1.5h and 2h of one code on the same day give a single 3.5h
            // row.
            var grouped = groupExtraHours
                ? items.GroupBy(i => new { i.IdEmployees, i.Date, Code = i.Type?.Code ?? string.Empty })
                    .Select(g => new { g.Key.IdEmployees, g.Key.Date, g.First().Type, Hours = g.Sum(x => x.Hours) })
                    .ToList()
                : items.Select(i => new { i.IdEmployees, i.Date, i.Type, i.Hours }).ToList();

            foreach (var item in grouped)
            {
                var row = NewRow(employeesById[item.IdEmployees], "extra_hours");
                row.Date = item.Date;
                row.Code = item.Type?.Code ?? string.Empty;
                row.Description = item.Type?.Description ?? string.Empty;
                row.Quantity = TimeSpan.FromHours(item.Hours);
                rows.Add(row);
            }

            return ToMinutes(rows, convertToMinutes);
        }

        /// <summary>
        /// The row's values by field key: each public value of the row under its name in
        /// lower case with "_" between words (EmployeeNumber is "employee_number"), dates as
        /// yyyy-MM-dd, the quantity in hours with two decimals, and hours_flag "1" for a quantity
        /// in hours, "0" for one in days.
        /// </summary>
        public static IDictionary<string, string> BuildValuesForExport(DynamicExportReportViewModel row)
        {
            // Keys ignore case, so a field key's casing does not need to match.
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // A null row gives an empty dictionary, so every field exports as empty.
            if (row == null)
                return values;

            // When two property names map to the same key, the one reflection returns later
            // overwrites the earlier.
            foreach (var property in typeof(DynamicExportReportViewModel).GetProperties())
            {
                var value = property.GetValue(row);
                string text;
                switch (value)
                {
                    case null:
                        text = string.Empty;
                        break;
                    case DateTime date:
                        // MinValue counts as unset and is written empty. A value at exactly
                        // midnight drops its time part, so it reads like a plain date.
                        text = date == DateTime.MinValue ? string.Empty : date.ToString(date.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                        break;
                    case TimeSpan span:
                        // A duration is written as total hours with two decimals: 7h30m gives
                        // "7.50", and 1 day 2h gives "26.00".
                        text = span.TotalHours.ToString("0.00", CultureInfo.InvariantCulture);
                        break;
                    case bool flag:
                        text = flag ? "1" : "0";
                        break;
                    // Numbers use the invariant culture, so decimals always use '.'.
                    case IFormattable formattable:
                        text = formattable.ToString(null, CultureInfo.InvariantCulture);
                        break;
                    default:
                        text = value.ToString();
                        break;
                }

                values[ToFieldKey(property.Name)] = text;
            }

            // These keys are set after the loop, so they win over any property key of the same
            // name. The two movement date-times always include the time, unlike the midnight rule
            // above, and are empty when unset.
            values["hours_flag"] = row.ExportedInDays ? "0" : "1";
            values["movement_entry_datetime"] = FormatDateTime(row.EntryDateTime);
            values["movement_exit_datetime"] = FormatDateTime(row.ExitDateTime);
            return values;
        }

        private static string FormatDateTime(DateTime? value)
        {
            return value.HasValue ? value.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : string.Empty;
        }

        /// <summary>
        /// An '_' goes before each capital that follows a non-capital, then everything is
        /// lower-cased. "IdEmployee" becomes "id_employee", runs of capitals stay together ("RhID"
        /// becomes "rh_id"), and digits count as non-capitals ("Line2Name" becomes "line2_name").
        /// </summary>
        private static string ToFieldKey(string propertyName)
        {
            var key = new StringBuilder();
            for (int i = 0; i < propertyName.Length; i++)
            {
                var c = propertyName[i];
                if (char.IsUpper(c) && i > 0 && !char.IsUpper(propertyName[i - 1]))
                    key.Append('_');
                key.Append(char.ToLowerInvariant(c));
            }

            return key.ToString();
        }

        private static DynamicExportReportViewModel NewRow(EmployeeAggregateDto employee, string entityType)
        {
            // With no Employee, the number is 0 and both name columns are empty.
            var number = employee.Employee?.Number ?? 0;
            var rhNumber = employee.Employee?.RhEmployeeNumber;
            // EmployeeNumber uses the trimmed RH number and otherwise Number as text: RH " 042 "
            // gives "042", and no RH number with Number 17 gives "17". Name/EmployeeName and
            // DepartmentName/EmployeeDepartmentName hold the same values under two field keys
            // each.
            return new DynamicExportReportViewModel
            {
                IdEmployee = employee.IdEmployees,
                Number = number,
                Name = employee.Employee?.Name ?? string.Empty,
                DepartmentName = employee.Department?.Name ?? string.Empty,
                EmployeeNumber = string.IsNullOrWhiteSpace(rhNumber) ? number.ToString(CultureInfo.InvariantCulture) : rhNumber.Trim(),
                EmployeeName = employee.Employee?.Name ?? string.Empty,
                EmployeeDepartmentName = employee.Department?.Name ?? string.Empty,
                EmployeeDepartmentCode = employee.Department?.Code ?? string.Empty,
                EntityType = entityType
            };
        }
    }
}
