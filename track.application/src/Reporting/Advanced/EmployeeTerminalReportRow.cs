/*
 * Holds one employee-and-device report row: the two ids, one flag per credential kind and the last
 * movement date.
 */
using System;

namespace track.application.Reporting.Advanced
{
    public sealed class EmployeeTerminalReportRow
    {
        public Guid IdEmployee { get; set; }
        public Guid IdDevice { get; set; }
        public bool HasPassword { get; set; }
        public bool HasCard { get; set; }
        public bool HasFingerPrint { get; set; }
        public bool HasFace { get; set; }
        public bool HasPalm { get; set; }
        public bool HasFaceVisibleLight { get; set; }
        public bool HasBiophoto { get; set; }
        /// <summary>
        /// Nullable, so a row can exist with no movement date, while the bool flags default to
        /// false when unset.
        /// </summary>
        public DateTime? LastMovementDate { get; set; }
    }
}
