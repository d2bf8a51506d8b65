/*
 * Holds one schedule change request as a list shows it. It has the request's id, date, creation
 * time, and two status codes: its own and the superior's. It names the requesting employee and up
 * to two target employees, each with number, name, photo URL and department, along with the
 * schedule names involved.
 */
using System;

namespace track.application.ViewModels
{
    /// <summary>
    /// A row read by name from the SQL of its repository query.
    /// </summary>
    public class ScheduleChangeRequestRowViewModel
    {
        public Guid Id { get; set; }
        public Guid IdEmployeesRequest { get; set; }
        /// <summary>
        /// The target ids, their schedule ids and their numbers are nullable. A row without a
        /// second target therefore keeps nulls there, while the matching text fields stay empty.
        /// </summary>
        public Guid? IdEmployeesTarget1 { get; set; }
        public Guid? IdEmployeesTarget2 { get; set; }
        public Guid? IdSchedulesEmployee1 { get; set; }
        public Guid? IdSchedulesEmployee2 { get; set; }
        public DateTime Date { get; set; }
        public DateTime? CreatedAt { get; set; }
        public int Status { get; set; }
        public int StatusSuperior { get; set; }
        public int RequesterNumber { get; set; }
        public string RequesterName { get; set; } = string.Empty;
        public int? Target1Number { get; set; }
        public string Target1Name { get; set; } = string.Empty;
        public int? Target2Number { get; set; }
        public string Target2Name { get; set; } = string.Empty;
        public string ScheduleEmployee1Name { get; set; } = string.Empty;
        public string ScheduleEmployee2Name { get; set; } = string.Empty;
        public string RequesterPhotoUrl { get; set; } = string.Empty;
        public string Target1PhotoUrl { get; set; } = string.Empty;
        public string Target2PhotoUrl { get; set; } = string.Empty;
        public string RequesterDepartmentName { get; set; } = string.Empty;
        public string Target1DepartmentName { get; set; } = string.Empty;
        public string Target2DepartmentName { get; set; } = string.Empty;
    }
}
