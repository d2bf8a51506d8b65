using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("TrackingRequests")]
    public class TrackingRequestDto
    {
        [Key]
        public Guid IdTrackingRequests { get; set; }
        public string ApprovedRejected { get; set; }
        public DateTime DateApprovedRejected { get; set; }
        public DateTime DateDeleted { get; set; }
        public DateTime DateRequest { get; set; }
        public string Deleted { get; set; }
        public string IdEmployeesApprovedRejected { get; set; }
        public string IdEmployeesDeleted { get; set; }
        public Guid IdEmployeesRequest { get; set; }
        public Guid IdEmployeesWhoMadeTheRequest { get; set; }
        public Guid IdGeneral { get; set; }
        public string TypeOfTracking { get; set; }
    }
}
