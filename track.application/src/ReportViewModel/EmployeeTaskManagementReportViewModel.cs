/*
 * Groups the task management report into per-day rows and per-employee totals. Both lists start
 * empty and match only by IdEmployee.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class EmployeeTaskManagementReportViewModel
    {
        public List<EmployeeTaskManagementReportRowsViewModel> Rows { get; set; } = new List<EmployeeTaskManagementReportRowsViewModel>();
        public List<EmployeeTaskManagementReportTaskViewModel> TaskManagement { get; set; } = new List<EmployeeTaskManagementReportTaskViewModel>();
    }
}
