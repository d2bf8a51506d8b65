/*
 * Holds one day's drive-hour flag for an employee, with display fields, as a grid row.
 */
using System;
using track.application.Interfaces;

namespace track.application.ViewModels
{
    public class ApproveDriveHourViewModel : IHasEmployeeDisplayInfo
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public DateTime Date { get; set; }
        public bool DriveHour { get; set; }
        /// <summary>
        /// The row key is a string, not a Guid, and defaults to empty.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        public string IdWorkResume { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
    }
}
