/*
 * Pairs the rows of a task management report with its per-task totals; both lists start empty
 * rather than null.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class TaskManagementReportViewModel
    {
        public List<TaskManagementReportRowsViewModel> Rows { get; set; } = new List<TaskManagementReportRowsViewModel>();
        public List<TaskManagementReportTaskViewModel> TaskManagement { get; set; } = new List<TaskManagementReportTaskViewModel>();
    }
}
