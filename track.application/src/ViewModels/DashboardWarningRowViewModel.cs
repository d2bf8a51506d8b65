/*
 * One warning row for the dashboard: title, description and publish date as text, read flags, and
 * the id of its read confirmation.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class DashboardWarningRowViewModel
    {
        public string DepartmentName { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        /// <summary>
        /// Documents starts as an empty list, so callers can add to it or loop over it without a
        /// null check.
        /// </summary>
        public List<DashboardWarningDocumentViewModel> Documents { get; set; } = new List<DashboardWarningDocumentViewModel>();
        public string EmployeeName { get; set; } = string.Empty;
        public Guid IdWarnings { get; set; }
        public bool IsRead { get; set; }
        public string PublishDate { get; set; } = string.Empty;
        public bool RequiresReadConfirm { get; set; }
        public string Title { get; set; } = string.Empty;
        public Guid WarningReadConfirmId { get; set; }
    }
}
