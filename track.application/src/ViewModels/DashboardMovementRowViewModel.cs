/*
 * Holds one attendance movement for the dashboard. It keeps both raw values (ids, coordinates,
 * device id and name, photo file name) and preformatted display text (date, time, type, device,
 * coordinates).
 */
using System;

namespace track.application.ViewModels
{
    public sealed class DashboardMovementRowViewModel
    {
        public Guid IdMoviments { get; set; }
        public Guid IdEmployee { get; set; }
        public bool IsEntry { get; set; }
        /// <summary>
        /// Latitude and Longitude default to 0 when unset, which is also a valid position.
        /// HasCoordinates is a separate flag, and Coordinates is separate text that starts as "0,
        /// 0".
        /// </summary>
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public bool HasCoordinates { get; set; }
        public Guid MovimentTypeId { get; set; }

        public string EmployeeName { get; set; } = string.Empty;
        public string ProfileName { get; set; } = string.Empty;
        public string MovementTypeDisplay { get; set; } = string.Empty;
        public string MovementTypeIconUrl { get; set; } = string.Empty;
        /// <summary>
        /// Date and Time are already-formatted strings, not a DateTime.
        /// </summary>
        public string Date { get; set; } = string.Empty;
        public string Time { get; set; } = string.Empty;
        public string DeviceDisplay { get; set; } = string.Empty;
        public string ZoneName { get; set; } = string.Empty;
        public string Coordinates { get; set; } = "0, 0";
        public string CoordinatesIconUrl { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
        public string WorkCode { get; set; } = string.Empty;
        public string Justification { get; set; } = string.Empty;
        public string AddByUser { get; set; } = string.Empty;
        public string FromLetter { get; set; } = string.Empty;

        /// <summary>
        /// EmployeeNumber and PhotoFileName are raw counterparts of the display fields above. This
        /// class does not derive one from the other.
        /// </summary>
        public int EmployeeNumber { get; set; }
        public bool Approved { get; set; }
        public bool ApprovedBySuperior { get; set; }
        public string PhotoFileName { get; set; } = string.Empty;
        public Guid DeviceId { get; set; }
        public string DeviceNameRaw { get; set; } = string.Empty;
    }
}
