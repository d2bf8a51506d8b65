/*
 * Defines two grid row view models for time movements. MovementAggregateViewModel wraps an
 * aggregate that holds the movement together with its employee, user, device, direction, type and
 * zone, and derives display texts from it. For those texts it prefers a device name resolved
 * elsewhere, and for the device marked as PC it builds a "(M) " label from the user.
 * MovementsViewModel wraps a plain MovementDto and only stores display texts assigned from
 * outside. In both, the pass-through properties need the wrapped object to be set first.
 */
using System;
using System.ComponentModel.DataAnnotations;
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;

namespace track.application.ViewModels
{
    public class MovementAggregateViewModel : IHasEmployeeDisplayInfo
    {
        /// <summary>
        /// The pass-through members below reach into this aggregate without null checks. The
        /// computed members tolerate a missing aggregate through ?., except MovementTypeName and
        /// ZoneName.
        /// </summary>
        public track.application.Dtos.Aggregates.MovementAggregateDto Movement { get; set; }

        /// <summary>
        /// The employee id goes through the nested Employee, so both Movement and Movement.Employee
        /// must be non-null.
        /// </summary>
        public Guid IdEmployee { get => Movement.Employee.IdEmployees; set => Movement.Employee.IdEmployees = value; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;

        public DateTime Date { get => Movement.Movement.Date; set => Movement.Movement.Date = value; }
        public DateTime DateAdd { get => Movement.Movement.DateAdd; set => Movement.Movement.DateAdd = value; }
        public Guid Device { get => Movement.Movement.Device; set => Movement.Movement.Device = value; }
        public Guid IdUser { get => Movement.Movement.IdUser; set => Movement.Movement.IdUser = value; }
        public Guid MovimentType { get => Movement.Movement.MovimentType; set => Movement.Movement.MovimentType = value; }
        public Guid IdMovimentsDirection { get => Movement.Movement.IdMovimentsDirection; set => Movement.Movement.IdMovimentsDirection = value; }
        public string Justification { get => Movement.Movement.Justification; set => Movement.Movement.Justification = value; }
        public string StreetName { get => Movement.Movement.StreetName; set => Movement.Movement.StreetName = value; }
        [Key]
        public Guid IdMoviments { get => Movement.Movement.IdMoviments; set => Movement.Movement.IdMoviments = value; }
        public double? Latitude { get => Movement.Movement.Latitude; set => Movement.Movement.Latitude = value; }
        public double? Longitude { get => Movement.Movement.Longitude; set => Movement.Movement.Longitude = value; }
        public bool Approved { get => Movement.Movement.Approved; set => Movement.Movement.Approved = value; }
        public bool ApprovedBySuperior { get => Movement.Movement.ApprovedBySuperior; set => Movement.Movement.ApprovedBySuperior = value; }
        public bool Ignored { get => Movement.Movement.Ignored; set => Movement.Movement.Ignored = value; }
        public bool IsTelework { get => Movement.Movement.IsTelework; set => Movement.Movement.IsTelework = value; }

        /// <summary>Relógio quando o device não é PC: resolvido no serviço (com zona); <see cref="DeviceName"/> usa este valor.</summary>
        public string ResolvedDeviceName { get; set; }

        /// <summary>
        /// Returns the first rule that applies: a non-blank ResolvedDeviceName; empty when there is
        /// no inner movement; for the PC device, a "(M) " label built from the user; otherwise the
        /// Name of the aggregate's Device object, which is separate from the Guid in
        /// Movement.Movement.Device.
        /// </summary>
        public string DeviceName
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(ResolvedDeviceName))
                {
                    return ResolvedDeviceName;
                }

                if (Movement?.Movement == null)
                {
                    return string.Empty;
                }

                if (Movement.Movement.Device == AppIdentifiers.idDevices) // PC
                {
                    // Without a user record the PC case returns empty rather than falling through
                    // to the device name.
                    if (Movement.User == null)
                    {
                        return string.Empty;
                    }

                    // Both listed user ids show the localized administrator text instead of the
                    // user's own name.
                    if (Movement.Movement.IdUser == AppIdentifiers.idUsers ||
                        Movement.Movement.IdUser == AppIdentifiers.idUsersLP)
                    {
                        return "(M) " + track.resources.Resources.Localization.Resx.Administrator;
                    }

                    // A blank name falls back to the username, and a null username yields just
                    // "(M) ".
                    if (string.IsNullOrWhiteSpace(Movement.User.Name))
                    {
                        return "(M) " + (Movement.User.Username ?? string.Empty);
                    }

                    return "(M) " + Movement.User.Name;
                }

                return Movement.Device?.Name ?? string.Empty;
            }
        }

        /// <summary>
        /// For the PC device this shows the bare user name, without the "(M) " prefix or the
        /// administrator substitution; other devices show the terminal name.
        /// </summary>
        public string TerminalOrUserDisplay
        {
            get
            {
                if (Movement?.Movement == null)
                {
                    return string.Empty;
                }

                if (Movement.Movement.Device != AppIdentifiers.idDevices)
                {
                    // Unlike DeviceName, this uses ??, so an empty but non-null ResolvedDeviceName
                    // is returned as is instead of falling back to the device name.
                    return ResolvedDeviceName ?? Movement.Device?.Name ?? string.Empty;
                }

                if (!string.IsNullOrWhiteSpace(UserDisplayName))
                {
                    return UserDisplayName;
                }

                // Reached only for the PC device with no usable user name. DeviceName then yields
                // a non-blank ResolvedDeviceName; failing that, it gives empty, the administrator
                // label, or "(M) " followed by a blank username.
                return DeviceName;
            }
        }

        /// <summary>
        /// Prefers the user's Name and falls back to Username when the name is blank; with no user
        /// it returns empty.
        /// </summary>
        public string UserDisplayName
        {
            get
            {
                if (Movement?.User == null)
                {
                    return string.Empty;
                }

                if (!string.IsNullOrWhiteSpace(Movement.User.Name))
                {
                    return Movement.User.Name;
                }

                return Movement.User.Username ?? string.Empty;
            }
        }

        public string MovementDirectionName => Movement?.MovimentDirection?.NameMovimentsDirection ?? string.Empty;

        /// <summary>
        /// The getter needs Movement to be set. The setter renames the existing MovimentType object
        /// and does nothing when the aggregate has none.
        /// </summary>
        public string MovementTypeName
        {
            get => Movement.MovimentType?.Name ?? string.Empty;
            set
            {
                if (Movement.MovimentType != null)
                {
                    Movement.MovimentType.Name = value;
                }
            }
        }

        /// <summary>
        /// Formats as "lat,lon" with a culture decimal comma swapped for a dot, so 38,72 and -9,14
        /// become "38.72,-9.14"; a missing value prints "0".
        /// </summary>
        public string Coordinates => $"{Movement?.Movement?.Latitude?.ToString()?.Replace(",", ".") ?? "0"},{Movement?.Movement?.Longitude?.ToString()?.Replace(",", ".") ?? "0"}";

        /// <summary>
        /// Needs Movement to be set, unlike most computed members here; a missing zone gives an
        /// empty string.
        /// </summary>
        public string ZoneName => Movement.Zone?.Name ?? string.Empty;
    }

    /// <summary>
    /// Flat counterpart wrapping one MovementDto. Its pass-through members need Movement to be set,
    /// while the approval flags and the zone, type, direction and device display strings are stored
    /// values the caller fills in.
    /// </summary>
    public class MovementsViewModel : IHasEmployeeDisplayInfo
    {
        public MovementDto Movement { get; set; }

        public Guid IdEmployee { get => Movement.IdEmployee; set => Movement.IdEmployee = value; }
        public DateTime Date { get => Movement.Date; set => Movement.Date = value; }
        public Guid Device { get => Movement.Device; set => Movement.Device = value; }
        public Guid IdUser { get => Movement.IdUser; set => Movement.IdUser = value; }
        public Guid MovimentType { get => Movement.MovimentType; set => Movement.MovimentType = value; }
        public Guid IdMovimentsDirection { get => Movement.IdMovimentsDirection; set => Movement.IdMovimentsDirection = value; }
        public string Justification { get => Movement.Justification; set => Movement.Justification = value; }
        public string WorkCode { get => Movement.WorkCode; set => Movement.WorkCode = value; }
        public bool IsTelework { get => Movement.IsTelework; set => Movement.IsTelework = value; }

        public string Coordinates => $"{Movement?.Latitude?.ToString()?.Replace(",", ".") ?? "0"},{Movement?.Longitude?.ToString()?.Replace(",", ".") ?? "0"}";

        public int Number { get; set; }
        [Key]
        public Guid IdMoviments { get => Movement.IdMoviments; set => Movement.IdMoviments = value; }
        public bool Approved { get => Movement.Approved; set => Movement.Approved = value; }
        public bool ApprovedBySuperior { get => Movement.ApprovedBySuperior; set => Movement.ApprovedBySuperior = value; }
        public bool Ignored { get => Movement.Ignored; set => Movement.Ignored = value; }
        public bool AlreadyApproved { get; set; }
        public bool AlreadyApprovedByLower { get; set; }

        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
        public string WhoApproved { get; set; } = string.Empty;
        public string Zone { get; set; } = string.Empty;
        public string MovementTypeDisplay { get; set; } = string.Empty;
        public string MovementDirectionDisplay { get; set; } = string.Empty;
        public string DeviceDisplay { get; set; } = string.Empty;
    }
}
