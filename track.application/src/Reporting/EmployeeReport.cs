/*
 * Builds the employee report rows from employee records, movements, career functions, work
 * resumes, schedules, RFID cards and fingerprints, reached through the logic context passed to the
 * constructor. Most methods take a list of employee ids or employee rows, load the related records
 * for all of them in one query, and then match those records to each employee in memory to build
 * view-model rows. A null result from a repository or CRUD call becomes an empty list, so an empty
 * selection yields an empty report. Work resumes feed both the validated-days and meal allowance
 * reports through one shared loader. Dates at or below the application's minimum date count as
 * unset when formatting and when working out ages.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.Models;
using track.application.ReportViewModel;
using track.domain.Constants;
using track.domain.Entities;
using track.resources.Resources.Localization;

namespace track.application.Reporting
{
    /// <summary>
    /// Employee reports: identity and detail sheets, birthdays, movements, career functions,
    /// schedules, validated days, meal allowance and data change history.
    /// </summary>
    public class EmployeeReport : ReportBase
    {
        public EmployeeReport(ILogicContext logic)
            : base(logic)
        {
        }

        /// <summary>
        /// The identity fields of each employee, decrypted.
        /// </summary>
        public List<EmployeeReportViewModel> GetEmployeeReport(List<Guid> idEmployeesList)
        {
            // Rows come out in the order LoadEmployees returns them. Null decrypted fields become
            // empty strings. A birth date at or below the minimum date becomes an empty string
            // through FormatDate.
            return LoadEmployees(idEmployeesList).Select(e => new EmployeeReportViewModel
            {
                IdEmployee = e.IdEmployees,
                Number = e.Number,
                Name = e.Name ?? string.Empty,
                Department = GetDepartmentName(e.IdDepartment),
                RhEmployeeNumber = e.RhEmployeeNumber ?? string.Empty,
                PhotoUrl = e.PhotoUrl ?? string.Empty,
                DateBirth = FormatDate(e.DateBirthDecrypt),
                IdentityTicket = e.IdentityTicketDecrypt ?? string.Empty,
                FiscalNumber = e.FiscalNumberDecrypt ?? string.Empty,
                SocialSecurity = e.SocialSecurityDecrypt ?? string.Empty,
                PersonalHousePhone = e.PersonalHousePhoneDecrypt ?? string.Empty
            }).ToList();
        }

        /// <summary>
        /// The enabled employees the user sees whose birthday falls in the month of date, by day.
        /// </summary>
        public List<BirthdaysReportViewModel> GetBirthdaysReport(DateTime date)
        {
            // A null employee details holder or a null enabled list gives an empty report.
            // Employees that are not in the enabled list are never included.
            var employees = pLogic.EmployeeDetails?.EmployeeEnabledList ?? new List<EmployeeAggregateDto>();

            // Only the month is compared and the year of date is ignored, so date 15-03-2024
            // matches a birth on 03-03-1990. Rows are sorted by day of month and then by name,
            // whatever the birth year.
            return employees
                .Where(e => e.Employee != null)
                .Select(e => new { e.Employee, DateBirth = e.Employee.DateBirthDecrypt })
                .Where(e => e.DateBirth > DateTime.MinValue && e.DateBirth.Month == date.Month)
                .OrderBy(e => e.DateBirth.Day)
                .ThenBy(e => e.Employee.Name)
                .Select(e => new BirthdaysReportViewModel
                {
                    IdEmployee = e.Employee.IdEmployees,
                    Number = e.Employee.Number,
                    Name = e.Employee.Name ?? string.Empty,
                    DepName = GetDepartmentName(e.Employee.IdDepartment),
                    DateBirth = e.DateBirth,
                    RhEmployeeNumber = e.Employee.RhEmployeeNumber ?? string.Empty
                })
                .ToList();
        }

        /// <summary>
        /// The approved time movements of each employee in the range, with their type,
        /// justification and device.
        /// </summary>
        public List<EmployeeMovimentsReportViewModel> GetEmployeeMovimentsReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate)
        {
            var result = new List<EmployeeMovimentsReportViewModel>();
            // An empty or null list returns before the repository is queried.
            if (employeeReportList == null || employeeReportList.Count == 0)
                return result;

            // Movements for all requested employees are fetched in one query. The employee ids are
            // de-duplicated for the filter only, and rows are matched to employees in the loop
            // below.
            var movements = pLogic.MovementRepository.GetAggregateList(new MovementAggregateFilter
            {
                EmployeeIds = employeeReportList.Select(e => e.IdEmployees).Distinct().ToList(),
                StartDate = startDate.Date,
                EndDate = AppConstants.GetEndDay(endDate)
            }) ?? new List<MovementAggregateDto>();

            // Rows are grouped by employee in ascending Number order and by movement date within
            // each employee. An employee listed twice gets its movements twice. Movements with a
            // null Movement are skipped, and a missing type or device gives an empty name.
            foreach (var employee in employeeReportList.OrderBy(e => e.Number))
            {
                result.AddRange(movements
                    .Where(m => m.Movement != null && m.Movement.IdEmployee == employee.IdEmployees)
                    .OrderBy(m => m.Movement.Date)
                    .Select(m => new EmployeeMovimentsReportViewModel
                    {
                        IdEmployee = employee.IdEmployees,
                        Number = employee.Number,
                        Date = m.Movement.Date,
                        Name = employee.Name ?? string.Empty,
                        DepName = employee.DepartmentName ?? string.Empty,
                        RhEmployeeNumber = employee.RhEmployeeNumber ?? string.Empty,
                        MtName = m.MovimentType?.Name ?? string.Empty,
                        Justification = m.Movement.Justification ?? string.Empty,
                        DeviceName = m.Device?.Name ?? string.Empty
                    }));
            }

            return result;
        }

        /// <summary>
        /// The custom export rows of the report repository, with the age and the years of service
        /// worked out from the decrypted birth and join dates.
        /// </summary>
        public List<EmployeesCustomExportReportViewModel> GetEmployeesCustomExportReport(List<Guid> idEmployeesList)
        {
            // The repository rows are updated in place and returned as they are, so their order is
            // the repository's order.
            var rows = pLogic.ReportRepository.GetEmployeesCustomExport(idEmployeesList) ?? new List<EmployeesCustomExportReportViewModel>();
            foreach (var row in rows)
            {
                // A birth or join date that is unset or in the future gives 0 years.
                row.Age = YearsUntilToday(row.DateBirthDecrypt);
                row.YearsService = YearsUntilToday(row.JoinDateDecrypt);
            }

            return rows;
        }

        /// <summary>
        /// The career function each employee holds on date: started on or before it and not ended
        /// before it (an end at the minimum date is open).
        /// </summary>
        public List<CareerFunctionReportViewModel> GetCareerFunctionReport(List<EmployeeReportDto> employeeReportList, DateTime date)
        {
            var result = new List<CareerFunctionReportViewModel>();
            if (employeeReportList == null || employeeReportList.Count == 0)
                return result;

            // The career functions of every listed employee are fetched once and then filtered per
            // employee.
            var careerFunctions = pLogic.EmployeeRepository.GetEmployeeCareerFunctionListDto(employeeReportList.Select(e => e.IdEmployees).Distinct().ToList())
                ?? new List<EmployeeCareerFunctionDto>();

            foreach (var employee in employeeReportList)
            {
                // Of the functions active on date, the one with the latest start wins. Example:
                // one function starts 01-01-2020 and ends 30-06-2021, another starts 01-07-2021
                // with its end at the minimum date. For date 10-01-2022 the first is excluded
                // because it ended earlier, and the second is open, so it is chosen. Times are
                // ignored, so a function ending on date itself still counts.
                var current = careerFunctions
                    .Where(c => c.IdEmployee == employee.IdEmployees
                        && c.StartDate.Date <= date.Date
                        && (c.EndDate.Date <= AppConstants.GetMinimunDate().Date || c.EndDate.Date >= date.Date))
                    .OrderByDescending(c => c.StartDate)
                    .FirstOrDefault();
                // Employees with no active function on date get no row at all.
                if (current == null)
                    continue;

                // If the function is missing from the auxiliary tables, the row is still added
                // with an empty code and name.
                var careerFunction = pLogic.AuxiliarTables?.CareerFunctions?.FirstOrDefault(c => c.IdCareerFunction == current.IdCareerFunction);
                result.Add(new CareerFunctionReportViewModel
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name ?? string.Empty,
                    Department = employee.DepartmentName ?? string.Empty,
                    RhEmployeeNumber = employee.RhEmployeeNumber ?? string.Empty,
                    CareerFunctionCode = careerFunction?.Code ?? string.Empty,
                    CareerFunctionName = careerFunction?.Name ?? string.Empty,
                    StartDate = current.StartDate
                });
            }

            return result;
        }

        /// <summary>
        /// The work resume days of each employee in the range and whether each is validated; only
        /// the validated ones when onlyDaysClosed.
        /// </summary>
        public List<EmployeesDaysClosedReportViewModel> GetEmployeesDaysClosedReport(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, bool onlyDaysClosed)
        {
            var result = new List<EmployeesDaysClosedReportViewModel>();
            // Only loaded employees produce rows, even though the resumes below are queried with
            // the full id list.
            var employees = LoadEmployees(idEmployeesList);
            if (employees.Count == 0)
                return result;

            // Resumes come ordered by employee and date, so each employee's days keep date order
            // after the filter.
            var resumes = GetWorkResumes(idEmployeesList, startDate, endDate);
            foreach (var employee in employees)
            {
                // With onlyDaysClosed false, every resume day is listed, and its Closed flag shows
                // whether it is validated.
                result.AddRange(resumes
                    .Where(r => r.IdEmployee == employee.IdEmployees && (!onlyDaysClosed || r.Closed))
                    .Select(r => new EmployeesDaysClosedReportViewModel
                    {
                        IdEmployee = employee.IdEmployees,
                        Number = employee.Number,
                        Name = employee.Name ?? string.Empty,
                        Department = GetDepartmentName(employee.IdDepartment),
                        RhEmployeeNumber = employee.RhEmployeeNumber ?? string.Empty,
                        Date = r.Date,
                        Closed = r.Closed
                    }));
            }

            return result;
        }

        /// <summary>
        /// The employee sheet: company, personal, document and emergency fields decrypted, with
        /// the names of the places the employee row points at, the RFID card numbers and the
        /// number of fingerprints enrolled.
        /// </summary>
        public List<EmployeesDetailReportViewModel> GetEmployeesDetailReport(List<Guid> idEmployeesList)
        {
            var employees = LoadEmployees(idEmployeesList);
            if (employees.Count == 0)
                return new List<EmployeesDetailReportViewModel>();

            var ids = employees.Select(e => e.IdEmployees).ToList();
            // RFID cards are linked through the employee-card rows. The card table is queried only
            // when at least one link exists, since an empty In filter is not sent.
            var employeeCards = CrudService.GetByFilter<EmployeeRfidCardDto>(CrudFilter.In(nameof(EmployeeRfidCardDto.IdEmployees), ids)) ?? new List<EmployeeRfidCardDto>();
            var cardIds = employeeCards.Select(c => c.IdRfidCards).Distinct().ToList();
            var cards = cardIds.Count == 0
                ? new List<RfidCardDto>()
                : CrudService.GetByFilter<RfidCardDto>(CrudFilter.In(nameof(RfidCardDto.IdRfidCards), cardIds)) ?? new List<RfidCardDto>();
            // Fingerprints are loaded only to be counted per employee.
            var fingerPrints = CrudService.GetByFilter<EmployeeFingerPrintDto>(CrudFilter.In(nameof(EmployeeFingerPrintDto.IdEmployees), ids)) ?? new List<EmployeeFingerPrintDto>();
            var auxiliar = pLogic.AuxiliarTables;

            return employees.Select(e =>
            {
                var joinDate = e.JoinDateDecrypt;
                var dateBirth = e.DateBirthDecrypt;
                // These are the card ids linked to this employee, used to pick card numbers from
                // the loaded cards.
                var employeeCardIds = employeeCards.Where(c => c.IdEmployees == e.IdEmployees).Select(c => c.IdRfidCards).ToList();

                // A Gender of 0 maps to Male and any other value to Female. Several card numbers
                // are joined with ", ", and no cards gives an empty string. FingerPrint holds the
                // count, formatted in the current culture.
                return new EmployeesDetailReportViewModel
                {
                    IdEmployee = e.IdEmployees,
                    Number = e.Number,
                    Name = e.Name ?? string.Empty,
                    Department = GetDepartmentName(e.IdDepartment),
                    RhEmployeeNumber = e.RhEmployeeNumber ?? string.Empty,
                    JoinDate = joinDate,
                    CompanyWorkYears = YearsUntilToday(joinDate),
                    CompanyEmail = e.CompanyEmailDecrypt ?? string.Empty,
                    CompanyPhone = e.CompanyPhoneDecrypt ?? string.Empty,
                    CompanyMobilePhone = e.CompanyMobilePhoneDecrypt ?? string.Empty,
                    Gender = e.Gender == 0 ? Resx.Male : Resx.Female,
                    DateBirth = dateBirth,
                    Age = YearsUntilToday(dateBirth),
                    NationalityName = auxiliar?.Nationalities?.FirstOrDefault(n => n.IdNationality == e.Nationality)?.Name ?? string.Empty,
                    Address = e.AddressDecrypt ?? string.Empty,
                    PostalCode = e.PostalCodeDecrypt ?? string.Empty,
                    CityName = auxiliar?.Cities?.FirstOrDefault(c => c.IdCity == e.City)?.Name ?? string.Empty,
                    CountryName = auxiliar?.Countries?.FirstOrDefault(c => c.IdCountry == e.Country)?.Name ?? string.Empty,
                    PersonalHousePhone = e.PersonalHousePhoneDecrypt ?? string.Empty,
                    PersonalMobilePhone = e.PersonalMobilePhoneDecrypt ?? string.Empty,
                    PersonalEmail = e.PersonalEmailDecrypt ?? string.Empty,
                    FiscalNumber = e.FiscalNumberDecrypt ?? string.Empty,
                    IdentityTicket = e.IdentityTicketDecrypt ?? string.Empty,
                    IdentityTicketDate = e.IdentityTicketDateDecrypt,
                    IdentityTicketCityName = auxiliar?.Cities?.FirstOrDefault(c => c.IdCity == e.IdentityTicketCity)?.Name ?? string.Empty,
                    PassportNumber = e.PassportNumberDecrypt ?? string.Empty,
                    PassportCountryName = auxiliar?.Countries?.FirstOrDefault(c => c.IdCountry == e.PassportCountry)?.Name ?? string.Empty,
                    Password = e.Password ?? string.Empty,
                    RfidCard = string.Join(", ", cards.Where(c => employeeCardIds.Contains(c.IdRfidCards)).Select(c => c.Number)),
                    FingerPrint = fingerPrints.Count(f => f.IdEmployees == e.IdEmployees).ToString(CultureInfo.CurrentCulture),
                    BloodType = e.BloodTypeDecrypt ?? string.Empty,
                    EmergencyName1 = e.EmergencyName1Decrypt ?? string.Empty,
                    EmergencyPhone1 = e.EmergencyPhone1Decrypt ?? string.Empty,
                    EmergencyName2 = e.EmergencyName2Decrypt ?? string.Empty,
                    EmergencyPhone2 = e.EmergencyPhone2Decrypt ?? string.Empty,
                    Notes = e.NotesDecrypt ?? string.Empty,
                    Enable = e.Enable
                };
            }).ToList();
        }

        /// <summary>
        /// One row per employee and schedule worked in the range (from the schedule of each day):
        /// its hours, its break time, its expected work time and the number of days it applies.
        /// </summary>
        public List<EmployeesSchedulesReportViewModel> GetEmployeesSchedulesReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate)
        {
            var result = new List<EmployeesSchedulesReportViewModel>();
            if (employeeReportList == null || employeeReportList.Count == 0)
                return result;

            // The range is normalised once here, so every schedule lookup below uses the same
            // bounds.
            startDate = startDate.Date;
            endDate = AppConstants.GetEndDay(endDate);

            foreach (var employee in employeeReportList)
            {
                // One schedule lookup is made per employee, keyed by day.
                var schedules = Core.GetSchedulesDictionary(employee.IdEmployees, startDate, endDate) ?? new Dictionary<DateTime, ScheduleDto>();

                // Days with no schedule, or where the employee has none, are skipped. The
                // remaining days are grouped by schedule id, so the day count of a group is the
                // number of days that schedule applies.
                foreach (var group in schedules.Values.Where(s => s != null && s.EmployeeHasSchedule).GroupBy(s => s.IdSchedules))
                {
                    // Name, hours, breaks and work time are read from the first day of the group,
                    // so any difference between days sharing an id is not shown.
                    var schedule = group.First();
                    // Break time adds the time-of-day part of each break duration. For example,
                    // breaks of 00:30 and 01:15 give 01:45.
                    var breakTime = (schedule.BreaksList ?? new List<BreakDto>()).Aggregate(TimeSpan.Zero, (total, b) => total.Add(b.Duration.TimeOfDay));

                    // Break hours use the truncated TotalHours, so a total above a day still
                    // prints, for example 25:00, rather than wrapping around.
                    result.Add(new EmployeesSchedulesReportViewModel
                    {
                        IdEmployee = employee.IdEmployees,
                        Number = employee.Number,
                        Name = employee.Name ?? string.Empty,
                        Department = employee.DepartmentName ?? string.Empty,
                        RhEmployeeNumber = employee.RhEmployeeNumber ?? string.Empty,
                        ScheduleName = schedule.Name ?? string.Empty,
                        ScheduleHours = schedule.EntryHour.ToString("HH:mm", CultureInfo.InvariantCulture) + " - " + schedule.ExitHour.ToString("HH:mm", CultureInfo.InvariantCulture),
                        ScheduleBreakHours = string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}", (int)breakTime.TotalHours, breakTime.Minutes),
                        ScheduleWorkHours = schedule.MinWorkHours.ToString("HH:mm", CultureInfo.InvariantCulture),
                        ScheduleEfectiveDays = group.Count().ToString(CultureInfo.CurrentCulture)
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// The meal allowance of the range from the work resumes: a row for each day with a meal
        /// (credit) or with expected work and no meal (discount), and per employee the number of
        /// each.
        /// </summary>
        public MealAllowanceReportViewModel GetMealAllowanceReport(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            // Both lists are created up front, so the caller gets empty lists rather than nulls
            // when there are no employees or no rows.
            var result = new MealAllowanceReportViewModel
            {
                Employees = new List<MealAllowanceEmployeesReportViewModel>(),
                Rows = new List<MealAllowanceRowsReportViewModel>()
            };

            var employees = LoadEmployees(idEmployeesList);
            if (employees.Count == 0)
                return result;

            var resumes = GetWorkResumes(idEmployeesList, startDate, endDate);
            foreach (var employee in employees)
            {
                var department = GetDepartmentName(employee.IdDepartment);
                // Credit is the resume's Meal value. A discount of 1 is set only when there is no
                // meal but expected work is above zero. Example: Meal 1 gives credit 1 and
                // discount 0. Meal 0 with 8 hours expected gives discount 1. Meal 0 with no
                // expected work, such as a rest day, is dropped by the filter.
                var rows = resumes
                    .Where(r => r.IdEmployee == employee.IdEmployees)
                    .Select(r => new MealAllowanceRowsReportViewModel
                    {
                        IdEmployee = employee.IdEmployees,
                        Number = employee.Number,
                        Name = employee.Name ?? string.Empty,
                        DepName = department,
                        RhEmployeeNumber = employee.RhEmployeeNumber ?? string.Empty,
                        Date = r.Date,
                        Credit = r.Meal,
                        Discount = r.Meal == 0 && r.MinWorkHoursTimeSpan.TotalMinutes > 0 ? 1 : 0
                    })
                    .Where(r => r.Credit > 0 || r.Discount > 0)
                    .ToList();

                // Employees without any credit or discount day get neither rows nor a totals
                // entry.
                if (rows.Count == 0)
                    continue;

                result.Rows.AddRange(rows);
                // Totals are the sums of the rows just built, so they always agree with the detail
                // rows.
                result.Employees.Add(new MealAllowanceEmployeesReportViewModel
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    TotalCredit = rows.Sum(r => r.Credit),
                    TotalDiscounts = rows.Sum(r => r.Discount),
                    Name = employee.Name ?? string.Empty,
                    DepName = department,
                    RhEmployeeNumber = employee.RhEmployeeNumber ?? string.Empty
                });
            }

            return result;
        }

        /// <summary>
        /// The approved changes of employee data, newest first.
        /// </summary>
        public List<EmployeesDataChangedHistoricReportViewModel> GetEmployeesDataChangedHistoricReport()
        {
            // A null repository result becomes an empty list.
            return pLogic.ReportRepository.GetEmployeesDataChanged(true, false, "DESC") ?? new List<EmployeesDataChangedHistoricReportViewModel>();
        }

        private List<WorkResumeDto> GetWorkResumes(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            // This loader is shared by the validated-days and meal allowance reports. The ordering
            // by employee and then date is what gives those reports their per-day order.
            return CrudService.GetByFilters<WorkResumeDto>(new[]
                {
                    CrudFilter.In(nameof(WorkResumeDto.IdEmployee), idEmployeesList),
                    CrudFilter.Between(nameof(WorkResumeDto.Date), startDate.Date, AppConstants.GetEndDay(endDate))
                },
                CrudOrderBy.Ascending(nameof(WorkResumeDto.IdEmployee)),
                CrudOrderBy.Ascending(nameof(WorkResumeDto.Date))) ?? new List<WorkResumeDto>();
        }

        private static string FormatDate(DateTime date)
        {
            // Example: 05-03-1990 becomes "05-03-1990" in invariant culture, while a date at or
            // below the minimum date becomes an empty string.
            return date > AppConstants.GetMinimunDate() ? date.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture) : string.Empty;
        }

        /// <summary>
        /// Whole years from date to today; 0 for an unset date.
        /// </summary>
        private static int YearsUntilToday(DateTime date)
        {
            // A future date also returns 0, so no negative age or service time is ever produced.
            if (date <= AppConstants.GetMinimunDate() || date > DateTime.Today)
                return 0;

            // This counts the difference in calendar years and then takes one off if this year's
            // anniversary has not come yet. Example: today 10-03-2024 and date 15-03-1990 give 34.
            // 10-03-1990 is before the date, so the result is 33. A birth on 29-02-2000 with today
            // 28-02-2023 gives 22.
            var years = DateTime.Today.Year - date.Year;
            if (date.Date > DateTime.Today.AddYears(-years))
                years--;

            return years;
        }
    }
}
