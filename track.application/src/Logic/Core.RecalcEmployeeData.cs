using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos;
using track.application.Models;
using track.application.Dtos.Aggregates;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.application.Interfaces;
using System.Collections.Concurrent;

namespace track.application.Logic
{
    public partial class Core
    {
        /// <summary>
        /// Recalculates employee information between a given start and end date
        /// </summary>
        /// <param name="employeesWorkResumeInformation">Collection where is the information of the employee to recalculate</param>
        /// <param name="startDate">Start date of period to recalculate employee information</param>
        /// <param name="endDate">End date of period to recalculate employee information</param>
        private void RecalcEmployeeData(EmployeesWorkResumeInformation employeesWorkResumeInformation, DateTime startDate, DateTime endDate)
        {
            try
            {
                // Normalize the start and end dates
                startDate = startDate.Date;
                // The end becomes 23:59:59 of the last day, so that whole day is inside the range.
                endDate = endDate.Date.AddDays(1).AddSeconds(-1);

                // The extra minute past the end's midnight keeps the final day in the loop.
                for (DateTime d = startDate; d <= endDate.Date.AddMinutes(1); d = d.AddDays(1))
                {
                    // Days after today are never recalculated.
                    if (d > DateTime.Now.Date)
                        break;

                    // startDate advances together with d at the end of each pass, so each call
                    // gets the current day.
                    ResumeWorkHours(employeesWorkResumeInformation, startDate);

                    // Calculate employee contingents
                    try
                    {
                        if (employeesWorkResumeInformation.EmployeeContingentList != null && employeesWorkResumeInformation.EmployeeContingentList.Count > 0)
                        {
                            CalcEmployeeContingent(employeesWorkResumeInformation.Employee, employeesWorkResumeInformation.EmployeeContingentList, startDate);

                            foreach (EmployeeContingentDto employeeContingent in employeesWorkResumeInformation.EmployeeContingentList)
                            {
                                List<ReasonContingentDto> rcList = _logic.CrudService.GetByColumn<ReasonContingentDto>(employeeContingent.IdContingent, "idContingent").ToList();

                                if (rcList != null && rcList.Count > 0)
                                {
                                    foreach (ReasonContingentDto rc in rcList)
                                    {
                                        RecalcEmployeeContingentValues(employeesWorkResumeInformation.Employee.IdEmployees, startDate, rc.IdReasons);
                                    }
                                }
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        // A contingent failure is logged and the loop moves on to the next day.
                        AppLog.Log.Error("", ex);
                    }

                    startDate = startDate.AddDays(1);
                }
            }
            catch (Exception ex)
            {
                // A failure outside the contingent block stops the rest of the range.
                AppLog.Log.Error("", ex);
            }
        }

        /// <summary>
        /// Add month absence to compensate hours..
        /// </summary>
        /// <param name="idEmployees">Id of the employee being analyzed</param>
        /// <param name="date">Date to calculate</param>
        private void AddMonthAbsence(Guid idEmployees, DateTime date)
        {
            try
            {
                // This runs only on the first day of a month and settles the whole previous month.
                if (_logic.Parameters.ParametersDto.AddMonthlyAbsence && date.Day == 1)
                {
                    // This is the first day of the previous month. Using AddMonths also handles
                    // January rolling back to December.
                    var dateMonthBefore = new DateTime(date.AddMonths(-1).Year, date.AddMonths(-1).Month, 1);
                    // This is the last second of the previous month, so Between covers the full
                    // month.
                    var dateEndMonth = dateMonthBefore.AddMonths(1).AddSeconds(-1);

                    var workResumeList = _logic.CrudService.GetByFilters<WorkResumeDto>(new[] { CrudFilter.In(nameof(WorkResumeDto.IdEmployee), new List<Guid> { idEmployees }), CrudFilter.Between(nameof(WorkResumeDto.Date), dateMonthBefore, dateEndMonth) }, new[] { CrudOrderBy.Ascending(nameof(WorkResumeDto.IdEmployee)), CrudOrderBy.Ascending(nameof(WorkResumeDto.Date)) });

                    int expectedHours = 0;
                    int workHours = 0;

                    this.CalculateWorkAndExpectedHours(workResumeList, ref expectedHours, ref workHours);
                    this.AdjustWorkHoursForAbsences(idEmployees, dateMonthBefore, dateEndMonth, ref workHours);

                    // All totals are in minutes despite the names. A negative value is the month's
                    // shortfall: 9,450 worked against 9,600 expected gives -150.
                    int hoursToAbsence = workHours - expectedHours;

                    // Add a monthly absence
                    if (hoursToAbsence < 0)
                    {
                        // hoursToAbsence is in minutes, so it is negated to a positive span. A
                        // 150-minute shortfall gives 02:30:00.
                        TimeSpan totalHoursToAbsence = TimeSpan.FromMinutes(hoursToAbsence * -1);

                        // Only a shortfall under 24 hours is booked. A gap of one day or more adds
                        // no absence.
                        if (totalHoursToAbsence.Days < 1)
                        {
                            // The absence ends at the last second of the previous month and starts
                            // the shortfall before it. For 150 minutes that is 21:29:59 to
                            // 23:59:59 on the last day.
                            AddAbsence(idEmployees, AppIdentifiers.idReasonsMonthAbsence, dateEndMonth.Date, dateEndMonth.AddMinutes(hoursToAbsence), dateEndMonth, totalHoursToAbsence, "", _logic.Parameters.ParametersDto.AutomaticApproveSystemFaults, true, "", true, "");
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                AppLog.Log.Error("", ex);
            }
        }

        /// <summary>
        /// Calculate the expected work hours and the actual work hours based on the provided work resume.
        /// </summary>
        /// <param name="workResumeList">List of work resume data transfer objects (DTOs) containing work hours information.</param>
        /// <param name="expectedHours">Reference parameter to store the total expected work hours.</param>
        /// <param name="workHours">Reference parameter to store the total actual work hours.</param>
        private void CalculateWorkAndExpectedHours(List<WorkResumeDto> workResumeList, ref int expectedHours, ref int workHours)
        {
            if (workResumeList != null)
            {
                foreach (var item in workResumeList)
                {
                    // Minutes are truncated to whole numbers by the int cast.
                    expectedHours += (int)item.MinWorkHoursTimeSpan.TotalMinutes;
                    workHours += (int)item.EfectiveWorkHoursTimeSpan.TotalMinutes;

                    // With FullEffectiveHours off, extra time also counts as worked time.
                    if (!_logic.Parameters.ParametersDto.FullEffectiveHours)
                        workHours += (int)item.ExtraHoursTimeSpan.TotalMinutes;
                }
            }
        }

        /// <summary>
        /// Adjust the work hours count based on the absences during a specific period and the reason for that absence.
        /// </summary>
        /// <param name="idEmployees">Unique identifier of the employee.</param>
        /// <param name="dateMonthBefore">Start date of the period to check absences.</param>
        /// <param name="dateEndMonth">End date of the period to check absences.</param>
        /// <param name="workHours">Reference parameter to adjust the total work hours count.</param>
        private void AdjustWorkHoursForAbsences(Guid idEmployees, DateTime dateMonthBefore, DateTime dateEndMonth, ref int workHours)
        {
            var absences = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(new List<Guid> { idEmployees }, dateMonthBefore, dateEndMonth, null, 0, 1, false);

            // Add on effective the absences that count to hours..
            if (absences != null)
            {
                foreach (var item in absences)
                {
                    if (item.Reason.CountToEffectiveHours)
                    {
                        // Only absences whose reason counts toward effective hours are credited
                        // back, converted to minutes.
                        workHours += item.Absence.Hours * 60 + item.Absence.Minutes;
                    }
                }
            }
        }

        /// <summary>
        /// Discounts a vacation day if the employee worked on a vacation day and the discount setting is enabled.
        /// </summary>
        /// <param name="idEmployees">Id of the employee being analyzed.</param>
        /// <param name="workResume">Work resume information of the employee for a specific day.</param>
        /// <param name="haveMovs">Flag indicating if the employee has movements registered (work or absence).</param>
        /// <param name="date">Date to be analyzed.</param>
        /// <param name="vacationOfDay">Vacation information for the specified day, can be null.</param>
        private void DiscountVacationsDayIfWork(Guid idEmployees, WorkResumeDto workResume, bool haveMovs, DateTime date, VacationDto? vacationOfDay)
        {
            // Every condition must hold: the day is marked as vacation, the setting is on, there
            // were movements and the vacation covers at least one day.
            if (workResume.IsOnVacancies && _logic.Parameters.ParametersDto.DiscountVacationsIfWork && haveMovs && vacationOfDay != null && vacationOfDay.NumberDays >= 1)
            {
                // Delete the vacation..
                _logic.VacationRepository.DeleteVacation(idEmployees, vacationOfDay.IdVacations);

                var vacationResume = _logic.CrudService.GetByColumns<VacationResumeDto>(new Dictionary<string, object>() { { "idEmployee", idEmployees }, { "year", date.Year } }).FirstOrDefault();

                if (vacationResume != null)
                {
                    // Discount the used vacaction days..
                    vacationResume.Used -= vacationOfDay.NumberDays;

                    _logic.CrudService.Update(vacationResume);
                }

                // The day no longer counts as vacation once the vacation has been removed.
                workResume.IsOnVacancies = false;
                vacationOfDay = null;
            }
        }
    }
}
