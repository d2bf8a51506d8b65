/*
 * One exception row for the dashboard, linked to an employee by IdEmployee and to a work resume by
 * IdWorkResume; Date is preformatted text.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class DashboardExceptionRowViewModel
    {
        public string Date { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string EmployeeName { get; set; } = string.Empty;
        public Guid IdEmployee { get; set; }
        public Guid IdWorkResume { get; set; }
        public string PhotoUrl { get; set; } = string.Empty;
    }
}
