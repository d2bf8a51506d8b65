/*
 * Fills in the schedule, expected hours, absence and vacation flags, absence descriptions and
 * colors for treatment rows whose work resume is still new. Absences and vacations for every
 * listed employee are loaded once over the report range widened by a day on each side. Each
 * employee's schedules are fetched on first use and cached. Each new row then takes a day window
 * from its schedule, or the calendar day, and matches the period records against that window.
 */
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Constants;
using track.application.Dtos;
using track.domain.Entities;
using track.resources;
using track.application.Dtos.Aggregates;
using track.application.Logic;
using track.application.Services;
using track.application.ViewModels;

namespace track.application.Reporting
{
    public partial class WorkResumeReport: ReportBase
    {
        private void FillTreatmentExpectedHoursAndAbsencesForUncalculatedDays(List<EmployeeTreatmentViewModel> employeesTreatmentList,
         List<Guid> idEmployeeList, DateTime startDate, DateTime endDate)
        {
            // Nothing is queried when there are no rows or no employees, so empty input never
            // reaches the repositories.
            if (employeesTreatmentList == null || employeesTreatmentList.Count == 0 || idEmployeeList == null || idEmployeeList.Count == 0)
            {
                return;
            }

            bool hasUncalculatedRows = employeesTreatmentList.Any(row => row.WorkResume != null && row.WorkResume.IsNew);
            if (!hasUncalculatedRows)
            {
                return;
            }

            // The range is widened by one day at each end so records that fall in a schedule
            // window reaching past the calendar day at either edge of the range are still fetched.
            DateTime queryStart = startDate.Date.AddDays(-1);
            DateTime queryEnd = AppConstants.GetEndDay(endDate.AddDays(1));

            List<AbsenceWithReasonDto> periodAbsences = pLogic.AbsenceRepository.GetAbsencesWithReasonListDto(idEmployeeList, queryStart, queryEnd, null, 0, 1, false);
            List<VacationDto> periodVacations = pLogic.VacationRepository.GetVacationListDto(idEmployeeList, queryStart, queryEnd, 1);

            // Keyed by employee, so an employee with many rows has their schedules fetched only
            // once.
            Dictionary<Guid, Dictionary<DateTime, ScheduleDto>> scheduleCache = new Dictionary<Guid, Dictionary<DateTime, ScheduleDto>>();

            foreach (EmployeeTreatmentViewModel row in employeesTreatmentList)
            {
                if (row.WorkResume == null || !row.WorkResume.IsNew)
                {
                    continue;
                }

                if (!scheduleCache.TryGetValue(row.IdEmployee, out Dictionary<DateTime, ScheduleDto> employeeSchedules))
                {
                    employeeSchedules = pLogic.Core.GetSchedulesDictionary(row.IdEmployee, queryStart, queryEnd);
                    scheduleCache[row.IdEmployee] = employeeSchedules;
                }

                // The default window is the whole calendar day. It is replaced by the schedule
                // window only when the employee has a schedule that day and the day is not a
                // holiday; otherwise the row's expected hours and schedule fields are left as they
                // were.
                DateTime currentDate = row.Date.Date;
                DateTime startDay = currentDate;
                DateTime endDay = AppConstants.GetEndDay(currentDate);

                bool isHoliday = pLogic.Core.VerifyHolidays(currentDate, row.IdEmployee);

                if (employeeSchedules.TryGetValue(currentDate, out ScheduleDto daySchedule1) && daySchedule1.EmployeeHasSchedule && !isHoliday)
                {
                    startDay = daySchedule1.StartOfDay;
                    endDay = daySchedule1.EndOfDay;

                    row.WorkResume.MinWorkHoursTimeSpan = daySchedule1.TsExpectedWorkHours;
                    row.WorkResume.IdSchedule = daySchedule1.IdSchedules;
                    row.WorkResume.StartOfDay = daySchedule1.StartOfDay;
                    row.WorkResume.EndOfDay = daySchedule1.EndOfDay;
                    row.WorkResume.Isento = daySchedule1.Isento;
                }

                // The period lists hold every employee's records, so each match also filters on
                // the row's employee.
                List<AbsenceWithReasonDto> dayAbsences = periodAbsences
                    .Where(a => a.Absence.IdEmployees == row.IdEmployee && AbsenceIsInsideDayWindow(a.Absence, startDay, endDay))
                    .ToList();

                // A vacation matches when its start or end lies inside the window, or when its
                // process date equals the row's date.
                List<VacationDto> dayVacations = periodVacations
                    .Where(v => v.IdEmployees == row.IdEmployee
                        && ((v.StartDate >= startDay && v.StartDate <= endDay)
                            || (v.EndDate >= startDay && v.EndDate <= endDay)
                            || v.DateOfProccess.Date == currentDate))
                    .ToList();

                row.WorkResume.IsOnAbsences = dayAbsences.Count > 0;
                row.WorkResume.IsOnVacancies = dayVacations.Count > 0;

                // A description already on the row is kept; only blank ones are filled from the
                // day's absences.
                if (string.IsNullOrWhiteSpace(row.WorkResume.AbsenceDescription))
                {
                    pLogic.Core.ApplyAbsenceDescriptions(row.WorkResume, dayAbsences, row.WorkResume.IsOnVacancies);
                }

                if (pLogic.Parameters.ParametersDto.ShowAbsencesColor)
                {
                    // Absence colors take precedence over vacation colors, and only the first
                    // matching absence's reason is used.
                    if (dayAbsences.Count > 0 && dayAbsences[0].Reason != null)
                    {
                        row.WorkResume.BackColor = dayAbsences[0].Reason.BackColor;
                        row.WorkResume.TextColor = dayAbsences[0].Reason.TextColor;
                    }
                    else if (dayVacations.Count > 0)
                    {
                        row.WorkResume.BackColor = pLogic.Parameters.ParametersDto.VacationsBackColor;
                        row.WorkResume.TextColor = pLogic.Parameters.ParametersDto.VacationsTextColor;
                    }
                }
            }
        }

        /// <summary>
        /// Both bounds are inclusive: an absence from 08:00 to 12:00 overlaps a 09:00–17:00 window
        /// because 08:00 &lt;= 17:00 and 12:00 &gt;= 09:00, and one ending exactly at 09:00 also
        /// counts.
        /// </summary>
        private static bool AbsenceIsInsideDayWindow(AbsenceDto absence, DateTime startDay, DateTime endDay)
        {
            // Any absence overlapping the window counts, including one that starts before
            // startDay and ends after endDay.
            return absence.StartDate <= endDay && absence.EndDate >= startDay;
        }
        }
}
