/*
 * Carries one employee's credential registration: identity, department name, and one int for each
 * of seven credential kinds.
 */
using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// A row read by name from the SQL of its repository query.
    /// </summary>
    public class RegisterEmployeesReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string NameDepartment { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        /// <summary>
        /// Each kind is an int read from the query. The type doesn't limit it to 0 or 1.
        /// </summary>
        public int Password { get; set; }
        public int Card { get; set; }
        public int FingerPrint { get; set; }
        public int Face { get; set; }
        public int FaceVisibleLight { get; set; }
        public int BioPhoto { get; set; }
        public int Palm { get; set; }
    }
}
