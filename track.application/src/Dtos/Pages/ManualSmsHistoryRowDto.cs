/*
 * A manual SMS history row pairing the sending and receiving employees, by number and name, with
 * the message and its times.
 */
using System;

namespace track.application.Dtos.Pages
{
    /// <summary>
    /// A row read by name from the SQL of its repository query.
    /// </summary>
    public class ManualSmsHistoryRowDto
    {
        public Guid IdManualSMS { get; set; }
        public int EmployeesWhoSentNumber { get; set; }
        public string EmployeesWhoSentName { get; set; } = string.Empty;
        public int EmployeesWhoReceivedNumber { get; set; }
        public string EmployeesWhoReceivedName { get; set; } = string.Empty;
        public string Message { get; set; } = string.Empty;
        public DateTime DateSend { get; set; }
        /// <summary>
        /// Nullable like ResponseDate, while DateSend is not: a row can exist before any
        /// confirmation or response.
        /// </summary>
        public DateTime? DateConfirmation { get; set; }
        public string Response { get; set; } = string.Empty;
        public DateTime? ResponseDate { get; set; }
    }
}
