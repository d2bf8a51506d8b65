/*
 * Carries one tracking request as read for a consult: its type code and text, the employee it is
 * for and who made it, the request date, the approval and deletion states with their dates, names
 * ready for display, and notes.
 */
using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// A row read by name from the SQL of its repository query.
    /// </summary>
    public class TrackingRequestConsultViewModel
    {
        public Guid IdTrackingRequests { get; set; }
        public string TypeOfTrackingCode { get; set; } = string.Empty;
        public string TypeOfTrackingText { get; set; } = string.Empty;
        /// <summary>
        /// IdGeneral, DateApprovedRejected, DateDeleted, DateType and
        /// NumberEmployeesWhoMadeTheRequest are nullable, so a row can hold them with no value.
        /// </summary>
        public Guid? IdGeneral { get; set; }
        public Guid IdEmployeesRequest { get; set; }
        public Guid IdEmployeesWhoMadeTheRequest { get; set; }
        public DateTime DateRequest { get; set; }
        public string ApprovedRejected { get; set; } = string.Empty;
        /// <summary>
        /// IdEmployeesApprovedRejectedRaw and IdEmployeesDeletedRaw are strings, not Guids, so they
        /// hold whatever text the query returns; the names to show are kept apart in
        /// NameEmployeeApproveDisplay and NameEmployeeDeletedDisplay.
        /// </summary>
        public string IdEmployeesApprovedRejectedRaw { get; set; } = string.Empty;
        public DateTime? DateApprovedRejected { get; set; }
        public string Deleted { get; set; } = string.Empty;
        public string IdEmployeesDeletedRaw { get; set; } = string.Empty;
        public DateTime? DateDeleted { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public int? NumberEmployeesWhoMadeTheRequest { get; set; }
        public string NameEmployeesWhoMadeTheRequest { get; set; } = string.Empty;
        public string NameEmployeeApproveDisplay { get; set; } = string.Empty;
        public string NameEmployeeDeletedDisplay { get; set; } = string.Empty;
        public DateTime? DateType { get; set; }
        public string Notes { get; set; } = string.Empty;
    }
}
