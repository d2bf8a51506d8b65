/*
 * Bundles everything the time-attendance dashboard shows: row lists for each widget, nested view
 * models for the monthly summary, vacation and performance, an employee option list, and
 * per-widget visibility. Every member starts as an empty list or a new instance, so nothing is
 * null on a fresh object.
 */
using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.ViewModels
{
    public sealed class DashboardTimeData
    {
        public List<DashboardMovementRowViewModel> Movements { get; set; } = new List<DashboardMovementRowViewModel>();
        public List<DashboardBirthdayRowViewModel> Birthdays { get; set; } = new List<DashboardBirthdayRowViewModel>();
        public List<DashboardWarningRowViewModel> Warnings { get; set; } = new List<DashboardWarningRowViewModel>();
        public List<DashboardDeviceRowViewModel> Devices { get; set; } = new List<DashboardDeviceRowViewModel>();
        public List<DashboardDeviceCommandRowViewModel> Commands { get; set; } = new List<DashboardDeviceCommandRowViewModel>();
        public List<NewDto> News { get; set; } = new List<NewDto>();
        public List<DashboardWeeklyReportRowViewModel> WeeklyReport { get; set; } = new List<DashboardWeeklyReportRowViewModel>();
        public List<DashboardMailRowViewModel> Mail { get; set; } = new List<DashboardMailRowViewModel>();
        public List<DashboardAuditRowViewModel> Audit { get; set; } = new List<DashboardAuditRowViewModel>();
        public List<DashboardExceptionRowViewModel> Exceptions { get; set; } = new List<DashboardExceptionRowViewModel>();
        public List<DashboardContingentRowViewModel> Contingents { get; set; } = new List<DashboardContingentRowViewModel>();
        /// <summary>
        /// Statistics, OccupationDevices and OccupationZones share one slice type, so the same
        /// chart row shape serves all three.
        /// </summary>
        public List<DashboardOccupationSliceViewModel> Statistics { get; set; } = new List<DashboardOccupationSliceViewModel>();
        public List<DashboardOccupationSliceViewModel> OccupationDevices { get; set; } = new List<DashboardOccupationSliceViewModel>();
        public List<DashboardOccupationSliceViewModel> OccupationZones { get; set; } = new List<DashboardOccupationSliceViewModel>();
        /// <summary>
        /// These nested objects come with their own defaults, such as the vacation MainValue of
        /// "0".
        /// </summary>
        public DashboardMonthlyResumeViewModel MonthlyResume { get; set; } = new DashboardMonthlyResumeViewModel();
        public DashboardVacationViewModel Vacation { get; set; } = new DashboardVacationViewModel();
        public DashboardPerformanceViewModel Performance { get; set; } = new DashboardPerformanceViewModel();
        public List<DashboardEmployeeOptionViewModel> Employees { get; set; } = new List<DashboardEmployeeOptionViewModel>();
        /// <summary>
        /// Starts with every flag true, so a fresh instance marks all widgets visible until a flag
        /// is cleared.
        /// </summary>
        public DashboardTimeWidgetVisibility Visibility { get; set; } = new DashboardTimeWidgetVisibility();
    }
}
