using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.ReportViewModel;
using track.domain.Entities;

namespace track.application.Reporting
{
    /// <summary>
    /// Absence and vacation reports.
    /// </summary>
    public class AbsenceReport : ReportBase
    {
        public AbsenceReport(ILogicContext logic)
            : base(logic)
        {
        }

        /// <summary>
        /// One row per employee with the year's vacation account: the days of the year
        /// (Expected), the approved days carried over (Older), their sum (Total), the vacation days
        /// approved and those already taken, the approved absences that discount vacations this
        /// year and next year, and the balance (Total less the days marked and the absences that
        /// discount this year). Days are written with up to two decimals.
        /// </summary>
        public List<VacationResumeReportViewModel> GetVacationResumeReport(List<EmployeeReportDto> employeeReportList, int year)
        {
            var result = new List<VacationResumeReportViewModel>();
            if (employeeReportList == null || employeeReportList.Count == 0)
                return result;

            var ids = employeeReportList.Select(e => e.IdEmployees).Distinct().ToList();
            var yearStart = new DateTime(year, 1, 1);
            var yearEnd = new DateTime(year, 12, 31, 23, 59, 59);
            var vacations = pLogic.VacationRepository.GetVacationListDto(ids, yearStart, yearEnd, 0) ?? new List<VacationDto>();
            var absences = pLogic.AbsenceRepository.GetAbsencesWithReasonListDto(ids, yearStart, yearEnd) ?? new List<AbsenceWithReasonDto>();
            var today = DateTime.Today;

            foreach (var employee in employeeReportList)
            {
                var resume = pLogic.Core.CalcVacationsResume(employee.IdEmployees, year) ?? new VacationResumeDto();
                var employeeVacations = vacations.Where(v => v.IdEmployees == employee.IdEmployees).ToList();
                var employeeAbsences = absences.Where(a => a.IdEmployee == employee.IdEmployees && a.Reason != null).ToList();

                double older = VacationHelper.GetApprovedOlderVacationDays(resume);
                double total = resume.Total + older;
                double approved = VacationHelper.SumApprovedVacationDays(employeeVacations);
                double enjoyed = VacationHelper.SumApprovedVacationDays(
                    employeeVacations.Where(v => VacationHelper.GetVacationCalendarDate(v) <= today).ToList());
                double absencesYear = VacationHelper.SumApprovedAbsencesDiscountingCurrentYear(employeeAbsences);
                double absencesNextYear = employeeAbsences
                    .Where(a => a.Reason.DiscountFromVacationsNextYear == 1 && a.Absence.Approved && a.Absence.ApprovedBySuperior)
                    .Sum(a => VacationHelper.GetAbsenceVacationDayWeight(a));

                result.Add(new VacationResumeReportViewModel
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name ?? string.Empty,
                    Department = employee.DepartmentName ?? string.Empty,
                    RhEmployeeNumber = employee.RhEmployeeNumber ?? string.Empty,
                    Expected = FormatDays(resume.Total),
                    Older = FormatDays(older),
                    Total = FormatDays(total),
                    Approved = FormatDays(approved),
                    Enjoyed = FormatDays(enjoyed),
                    AbsencesYear = FormatDays(absencesYear),
                    AbsencesNextYear = FormatDays(absencesNextYear),
                    Balance = FormatDays(VacationHelper.CalculateVacationBalance(total, employeeVacations, employeeAbsences))
                });
            }

            return result;
        }

        private static string FormatDays(double days)
        {
            return days.ToString("0.##", CultureInfo.CurrentCulture);
        }
    }
}
