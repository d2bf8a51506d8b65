/*
 * Carries one change to an employee field: the field's name, the new and old values as text, who
 * made the change and when, and an approval flag.
 */
using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// A row read by name from the SQL of its repository query.
    /// </summary>
    public class EmployeesDataChangedHistoricReportViewModel
    {
        public Guid IdEmployeesDataChanged { get; set; }
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string NameField { get; set; } = string.Empty;
        public string Value { get; set; } = string.Empty;
        public string OldValue { get; set; } = string.Empty;
        /// <summary>
        /// This is an int, not a bool, and the type sets no range on it.
        /// </summary>
        public int Approved { get; set; }
        public DateTime Date { get; set; }
        public string UserName { get; set; } = string.Empty;
    }
}
