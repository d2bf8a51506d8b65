using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    /// <summary>
    /// One birthday row for the dashboard, with age and birth date as preformatted text; strings
    /// default to empty and ShowDetails stays false unless set.
    /// </summary>
    public class DashboardBirthdayRowViewModel
    {
        public string Age { get; set; } = string.Empty;
        public string BirthDateDisplay { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
        public Guid IdEmployees { get; set; }
        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public bool ShowDetails { get; set; }
    }
}
