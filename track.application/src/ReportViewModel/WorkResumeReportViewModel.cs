/*
 * Gathers a work summary report: day rows and employee lists for the whole selection and for four
 * subsets named Absences, Delays, ExtraHours and Faults, plus the WorkResumeTotalViewModel totals.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class WorkResumeReportViewModel
    {
        /// <summary>
        /// Each Day list pairs by suffix with the SelectedEmployees list of the same suffix. All
        /// eleven lists start empty rather than null, so they can be filled with Add straight away.
        /// </summary>
        public List<WorkResumeDayViewModel> DayAbsencesViewModel { get; set; } = new List<WorkResumeDayViewModel>();
        public List<WorkResumeDayViewModel> DayDelaysViewModel { get; set; } = new List<WorkResumeDayViewModel>();
        public List<WorkResumeDayViewModel> DayExtraHoursViewModel { get; set; } = new List<WorkResumeDayViewModel>();
        public List<WorkResumeDayViewModel> DayFaultsViewModel { get; set; } = new List<WorkResumeDayViewModel>();
        public List<WorkResumeDayViewModel> DayViewModel { get; set; } = new List<WorkResumeDayViewModel>();
        public List<WorkResumeEmployeeViewModel> SelectedEmployees { get; set; } = new List<WorkResumeEmployeeViewModel>();
        public List<WorkResumeEmployeeViewModel> SelectedEmployeesAbsences { get; set; } = new List<WorkResumeEmployeeViewModel>();
        public List<WorkResumeEmployeeViewModel> SelectedEmployeesDelays { get; set; } = new List<WorkResumeEmployeeViewModel>();
        public List<WorkResumeEmployeeViewModel> SelectedEmployeesExtraHours { get; set; } = new List<WorkResumeEmployeeViewModel>();
        public List<WorkResumeEmployeeViewModel> SelectedEmployeesFaults { get; set; } = new List<WorkResumeEmployeeViewModel>();
        public List<WorkResumeTotalViewModel> Totals { get; set; } = new List<WorkResumeTotalViewModel>();
    }
}
