/*
 * Reads and writes parking-kiosk data: kiosks, gates, devices, tickets, QR-based employee and
 * visitor lookup, schedules, holidays, tariffs, print templates and intercoms. Raw SQL queries go
 * through GenericRepository.QueryCustom, and plain key lookups and ticket writes go through its
 * Get, Insert and Update. Every raw query filters out soft-deleted rows with DeletedAt IS NULL,
 * and kiosk, template and intercom queries also require Active = 1. The class keeps no state of
 * its own beyond the injected GenericRepository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.application.ViewModels.Parking;
using track.domain.Entities;

namespace track.infrastructure.data.Repositories
{
    public class ParkKioskRepository : IParkKioskRepository
    {
        /// <summary>
        /// Injected shared data-access helper; every method below delegates to it.
        /// </summary>
        private readonly GenericRepository _repository;

        public ParkKioskRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        public ParkKioskDto GetActiveKioskById(Guid idParkKiosks)
        {
            const string sql = @"
SELECT IdParkKiosks, Name, IdDevices, IsEntry, IdGates, IdParkingTariffs, TicketTemplate, Active, CreatedAt, UpdatedAt, DeletedAt
FROM ParkKiosks
WHERE DeletedAt IS NULL AND Active = 1 AND IdParkKiosks = @idParkKiosks";
            // FirstOrDefault yields null when the kiosk is missing, soft-deleted or inactive, so
            // callers cannot tell these cases apart.
            return _repository.QueryCustom<ParkKioskDto>(sql, new { idParkKiosks }).FirstOrDefault();
        }

        /// <summary>
        /// Returns one row per active, non-deleted kiosk for selection lists, sorted by kiosk name
        /// and then gate name.
        /// </summary>
        public List<ParkKioskCatalogRow> GetActiveKioskCatalog()
        {
            const string sql = @"
SELECT
    k.IdParkKiosks,
    ISNULL(k.Name, '') AS Name,
    k.IsEntry,
    ISNULL(g.name, '') AS GateName
FROM ParkKiosks k
LEFT JOIN Gates g ON g.idGates = k.IdGates AND g.deletedAt IS NULL
WHERE k.DeletedAt IS NULL AND k.Active = 1
ORDER BY k.Name, g.name";
            return _repository.QueryCustom<ParkKioskCatalogRow>(sql, null).ToList();
        }

        public GateDto GetGate(Guid idGates)
        {
            // Plain key lookups like this one bypass the SQL DeletedAt filter used elsewhere, so
            // any soft-delete handling is up to GenericRepository.Get.
            return _repository.Get<GateDto>(idGates);
        }

        public DeviceDto GetDevice(Guid idDevices)
        {
            return _repository.Get<DeviceDto>(idDevices);
        }

        public ParkTicketDto GetParkTicket(Guid idParkTickets)
        {
            // Guid.Empty is answered with null without querying the database.
            if (idParkTickets == Guid.Empty)
            {
                return null;
            }

            const string sql = @"
SELECT IdParkTickets, IdDevices, IssuedAt, AlreadyEnter, AlreadyExit, PaidAt, AmountPaid,
       CreatedAt, UpdatedAt, DeletedAt
FROM ParkTickets
WHERE DeletedAt IS NULL AND IdParkTickets = @idParkTickets";
            return _repository.QueryCustom<ParkTicketDto>(sql, new { idParkTickets }).FirstOrDefault();
        }

        /// <summary>
        /// The bool result is passed through unchanged from GenericRepository.Insert, as
        /// UpdateParkTicket does with Update.
        /// </summary>
        public bool AddParkTicket(ParkTicketDto ticket)
        {
            return _repository.Insert(ticket);
        }

        public bool UpdateParkTicket(ParkTicketDto ticket)
        {
            return _repository.Update(ticket);
        }

        /// <summary>
        /// Resolves a scanned QR value to an employee in two stages: first an exact match on
        /// EmployeesQRCode.imageName, then, if that fails, treating the value as an employee Guid
        /// that must still own a non-deleted QR row.
        /// </summary>
        public EmployeeDto GetEmployeeByQr(string qrValue)
        {
            if (string.IsNullOrWhiteSpace(qrValue))
            {
                return null;
            }

            // Trimming keeps stray whitespace from the scanner out of both the imageName
            // comparison and Guid.TryParse.
            var value = qrValue.Trim();
            const string byImageSql = @"
SELECT TOP 1 q.idEmployees AS IdEmployees
FROM EmployeesQRCode q
WHERE q.deletedAt IS NULL AND q.imageName = @value";
            var empId = _repository.QueryCustom<EmployeeIdRow>(byImageSql, new { value }).FirstOrDefault();
            // A matched row whose id is Guid.Empty counts as no match, so control falls through to
            // the Guid interpretation.
            if (empId != null && empId.IdEmployees != Guid.Empty)
            {
                return _repository.Get<EmployeeDto>(empId.IdEmployees);
            }

            // Example: a value such as "abc.png" that matches no imageName and is not a Guid
            // returns null here without a second query.
            if (!Guid.TryParse(value, out var parsed))
            {
                return null;
            }

            const string byGuidSql = @"
SELECT TOP 1 q.idEmployees AS IdEmployees
FROM EmployeesQRCode q
WHERE q.deletedAt IS NULL AND q.idEmployees = @employeeId";
            var row = _repository.QueryCustom<EmployeeIdRow>(byGuidSql, new { employeeId = parsed }).FirstOrDefault();
            // This second stage does not repeat the Guid.Empty check from the first stage.
            return row != null ? _repository.Get<EmployeeDto>(row.IdEmployees) : null;
        }

        /// <summary>
        /// Unlike the employee lookup, a visitor is found only by an exact VisitorsQrCode.qrCode
        /// match on the trimmed value, with no Guid fallback.
        /// </summary>
        public VisitorDto GetVisitorByQr(string qrValue)
        {
            if (string.IsNullOrWhiteSpace(qrValue))
            {
                return null;
            }

            var value = qrValue.Trim();
            const string byQrSql = @"
SELECT TOP 1 q.idVisitors AS IdVisitors
FROM VisitorsQrCode q
WHERE q.deletedAt IS NULL AND q.qrCode = @value";
            var visitorRow = _repository.QueryCustom<VisitorIdRow>(byQrSql, new { value }).FirstOrDefault();
            if (visitorRow != null)
            {
                return _repository.Get<VisitorDto>(visitorRow.IdVisitors);
            }

            return null;
        }

        /// <summary>
        /// Single-column projection targets; the SQL aliases (AS IdEmployees, AS IdVisitors) must
        /// match these property names for the ids to map.
        /// </summary>
        private sealed class EmployeeIdRow
        {
            public Guid IdEmployees { get; set; }
        }

        private sealed class VisitorIdRow
        {
            public Guid IdVisitors { get; set; }
        }

        /// <summary>
        /// Returns all non-deleted schedule assignments for one employee across every device and
        /// time zone; the AS aliases map camelCase columns to the DTO's PascalCase properties.
        /// </summary>
        public List<TimeZoneEmployeeScheduleDto> GetEmployeeAssignments(Guid idEmployees)
        {
            const string sql = @"
SELECT idTimeZonesEmployeesSchedules AS IdTimeZonesEmployeesSchedules, idTimeZones AS IdTimeZones,
       idEmployees AS IdEmployees, idDevices AS IdDevices, startDate AS StartDate, endDate AS EndDate,
       doorsInBio AS DoorsInBio, floorsInEc16 AS FloorsInEc16, createdAt AS CreatedAt, updatedAt AS UpdatedAt,
       deletedAt AS DeletedAt
FROM TimeZonesEmployeesSchedules
WHERE deletedAt IS NULL AND idEmployees = @idEmployees";
            return _repository.QueryCustom<TimeZoneEmployeeScheduleDto>(sql, new { idEmployees }).ToList();
        }

        /// <summary>
        /// Visitor counterpart of GetEmployeeAssignments, reading TimeZonesVisitorsSchedules with
        /// the same column set.
        /// </summary>
        public List<TimeZoneVisitorScheduleDto> GetVisitorAssignments(Guid idVisitors)
        {
            const string sql = @"
SELECT idTimeZonesVisitorsSchedules AS IdTimeZonesVisitorsSchedules, idTimeZones AS IdTimeZones,
       idVisitors AS IdVisitors, idDevices AS IdDevices, startDate AS StartDate, endDate AS EndDate,
       doorsInBio AS DoorsInBio, floorsInEc16 AS FloorsInEc16, createdAt AS CreatedAt, updatedAt AS UpdatedAt,
       deletedAt AS DeletedAt
FROM TimeZonesVisitorsSchedules
WHERE deletedAt IS NULL AND idVisitors = @idVisitors";
            return _repository.QueryCustom<TimeZoneVisitorScheduleDto>(sql, new { idVisitors }).ToList();
        }

        /// <summary>
        /// Returns one weekday/holiday schedule row for the time zone, or null when none is live.
        /// </summary>
        public TimeZoneScheduleDto GetTimeZoneSchedule(Guid idTimeZones)
        {
            const string sql = @"
SELECT TOP 1 idTimeZonesSchedules AS IdTimeZonesSchedules, idTimeZones AS IdTimeZones,
       sun AS Sun, mon AS Mon, tue AS Tue, wed AS Wed, thu AS Thu, fri AS Fri, sat AS Sat, hol AS Hol,
       createdAt AS CreatedAt, updatedAt AS UpdatedAt, deletedAt AS DeletedAt
FROM TimeZonesSchedules
WHERE deletedAt IS NULL AND idTimeZones = @idTimeZones";
            return _repository.QueryCustom<TimeZoneScheduleDto>(sql, new { idTimeZones }).FirstOrDefault();
        }

        public AccessScheduleDto GetAccessSchedule(Guid idAccessSchedules)
        {
            return _repository.Get<AccessScheduleDto>(idAccessSchedules);
        }

        /// <summary>
        /// Returns every non-deleted holiday regardless of year or the Fixed flag; any date
        /// matching is left to callers.
        /// </summary>
        public List<HolidayDto> GetHolidays()
        {
            const string sql = @"
SELECT idHolidays AS IdHolidays, day AS Day, month AS Month, year AS Year, fixed AS Fixed,
       name AS Name, description AS Description, holidayCity AS HolidayCity, halfDay AS HalfDay,
       createdAt AS CreatedAt, updatedAt AS UpdatedAt, deletedAt AS DeletedAt
FROM Holidays
WHERE deletedAt IS NULL";
            return _repository.QueryCustom<HolidayDto>(sql, null).ToList();
        }

        /// <summary>
        /// Tariff tables come back ordered by Name, which fixes the order in which callers see
        /// them.
        /// </summary>
        public List<ParkingTariffTableDto> GetTariffTables(Guid idParkingTariffs)
        {
            const string sql = @"
SELECT IdParkingTariffTables, IdParkingTariffs, Name, Weekdays,
       ValidFromMonth, ValidFromDay, ValidToMonth, ValidToDay,
       TimeFromMinutes, TimeToMinutes, HolidayOnly,
       CreatedAt, UpdatedAt, DeletedAt
FROM ParkingTariffTables
WHERE DeletedAt IS NULL AND IdParkingTariffs = @idParkingTariffs
ORDER BY Name";
            return _repository.QueryCustom<ParkingTariffTableDto>(sql, new { idParkingTariffs }).ToList();
        }

        /// <summary>
        /// A template counts only when both its link row and the template itself are not deleted
        /// and the template is Active; if several qualify, the first row returned is used.
        /// </summary>
        public ParkKioskTemplateDto GetActiveTemplateForKiosk(Guid idParkKiosks)
        {
            const string sql = @"
SELECT t.IdParkKioskTemplates, t.Name, t.Active, t.Revision, t.DocumentJson,
       t.CreatedAt, t.UpdatedAt, t.DeletedAt
FROM ParkKioskTemplateKiosks x
INNER JOIN ParkKioskTemplates t ON t.IdParkKioskTemplates = x.IdParkKioskTemplates
WHERE x.DeletedAt IS NULL
  AND t.DeletedAt IS NULL
  AND t.Active = 1
  AND x.IdParkKiosks = @idParkKiosks";
            return _repository.QueryCustom<ParkKioskTemplateDto>(sql, new { idParkKiosks }).FirstOrDefault();
        }

        /// <summary>
        /// Returns image metadata only (file name, content type, hash) for the template's
        /// non-deleted images.
        /// </summary>
        public List<ParkKioskTemplateImageDto> GetTemplateImageInfos(Guid idParkKioskTemplates)
        {
            const string sql = @"
SELECT IdParkKioskTemplateImages, IdParkKioskTemplates, FileName, ContentType,
       ContentHash, CreatedAt, UpdatedAt, DeletedAt
FROM ParkKioskTemplateImages
WHERE DeletedAt IS NULL AND IdParkKioskTemplates = @idParkKioskTemplates";
            return _repository.QueryCustom<ParkKioskTemplateImageDto>(sql, new { idParkKioskTemplates }).ToList();
        }

        public ParkKioskTemplateImageDto GetTemplateImage(Guid idParkKioskTemplateImages)
        {
            return _repository.Get<ParkKioskTemplateImageDto>(idParkKioskTemplateImages);
        }

        public List<ParkKioskTemplateLayoutDto> GetTemplateLayouts(Guid idParkKioskTemplates)
        {
            const string sql = @"
SELECT IdParkKioskTemplateLayouts, IdParkKioskTemplates, Screen, DocumentXml,
       CreatedAt, UpdatedAt, DeletedAt
FROM ParkKioskTemplateLayouts
WHERE DeletedAt IS NULL AND IdParkKioskTemplates = @idParkKioskTemplates";
            return _repository.QueryCustom<ParkKioskTemplateLayoutDto>(sql, new { idParkKioskTemplates }).ToList();
        }

        /// <summary>
        /// Maps an intercom device id to the active kiosk it belongs to plus the gate-opening
        /// settings for that kiosk; a blank id returns null before any query.
        /// </summary>
        public ParkKioskIntercomCallRow GetActiveIntercomByLionKingDeviceId(string lionKingDeviceId)
        {
            if (string.IsNullOrWhiteSpace(lionKingDeviceId))
            {
                return null;
            }

            const string sql = @"
SELECT
    k.IdParkKiosks,
    ISNULL(k.Name, '') AS KioskName,
    k.IdGates,
    ISNULL(i.LionKingDeviceId, '') AS LionKingDeviceId,
    ISNULL(g.idDeviceOpen, '00000000-0000-0000-0000-000000000000') AS IdDeviceOpen,
    ISNULL(g.relayOpen, '') AS RelayOpen,
    ISNULL(g.openTime, 0) AS OpenTime
FROM ParkKioskIntercoms i
INNER JOIN ParkKiosks k ON k.IdParkKiosks = i.IdParkKiosks AND k.DeletedAt IS NULL AND k.Active = 1
LEFT JOIN Gates g ON g.idGates = k.IdGates AND g.deletedAt IS NULL
WHERE i.DeletedAt IS NULL
  AND i.Active = 1
  AND i.LionKingDeviceId = @lionKingDeviceId";
            return _repository.QueryCustom<ParkKioskIntercomCallRow>(sql, new { lionKingDeviceId }).FirstOrDefault();
        }

        /// <summary>
        /// Steps are sorted by FromMinutes ascending, so callers receive them in the order of the
        /// starting minute.
        /// </summary>
        public List<ParkingTariffStepDto> GetTariffSteps(Guid idParkingTariffs)
        {
            const string sql = @"
SELECT IdParkingTariffSteps, IdParkingTariffs, IdParkingTariffTables, FromMinutes, IntervalMinutes, Amount,
       CreatedAt, UpdatedAt, DeletedAt
FROM ParkingTariffSteps
WHERE DeletedAt IS NULL AND IdParkingTariffs = @idParkingTariffs
ORDER BY FromMinutes";
            return _repository.QueryCustom<ParkingTariffStepDto>(sql, new { idParkingTariffs }).ToList();
        }
    }
}
