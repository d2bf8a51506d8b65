/*
 * Records a tracking request. It holds who made it, for which employee, when, its type and general
 * id, and who approved, rejected or deleted it and when.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("TrackingRequests")]
    public class TrackingRequestDto
    {
        [Key]
        public Guid IdTrackingRequests { get; set; }
        /// <summary>
        /// ApprovedRejected and Deleted are strings, not bools, and this class does not limit their
        /// values.
        /// </summary>
        public string ApprovedRejected { get; set; }
        public DateTime DateApprovedRejected { get; set; } = AppConstants.GetMinimunDate();
        public DateTime DateDeleted { get; set; } = AppConstants.GetMinimunDate();
        public DateTime DateRequest { get; set; } = AppConstants.GetMinimunDate();
        public string Deleted { get; set; }
        /// <summary>
        /// These employee ids are strings that start as string.Empty, while the requesting ids are
        /// Guids. An untouched request therefore holds an empty string, not null.
        /// </summary>
        public string IdEmployeesApprovedRejected { get; set; } = string.Empty;
        public string IdEmployeesDeleted { get; set; } = string.Empty;
        public Guid IdEmployeesRequest { get; set; }
        public Guid IdEmployeesWhoMadeTheRequest { get; set; }
        public Guid IdGeneral { get; set; }
        public string TypeOfTracking { get; set; }
    }
}
