using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class TrackingRequestConsultViewModel
    {
        public string ApprovedRejected { get; set; } = string.Empty;
        public string DateApprovedRejected { get; set; } = string.Empty;
        public string DateDeleted { get; set; } = string.Empty;
        public string Deleted { get; set; } = string.Empty;
        public string IdEmployeesApprovedRejectedRaw { get; set; } = string.Empty;
        public string IdEmployeesDeletedRaw { get; set; } = string.Empty;
        public string NameEmployeeApproveDisplay { get; set; } = string.Empty;
        public string NameEmployeeDeletedDisplay { get; set; } = string.Empty;
        public string TypeOfTrackingCode { get; set; } = string.Empty;
        public string TypeOfTrackingText { get; set; } = string.Empty;
    }
}
