/*
 * Declares the contract a parking kiosk uses to read its configuration and write tickets. It
 * covers the kiosk and its gate and device, tickets, and employees or visitors found by QR value
 * with their schedule assignments. It also covers time zone and access schedules, holidays,
 * tariffs, and the kiosk's active template with its images and layouts. AddParkTicket and
 * UpdateParkTicket are the only writes, and each returns bool.
 */
using System;
using System.Collections.Generic;
using track.application.ViewModels.Parking;
using track.domain.Entities;

namespace track.application.Interfaces
{
    
    public interface IParkKioskRepository
    {
        
        ParkKioskDto GetActiveKioskById(Guid idParkKiosks);

        
        List<ParkKioskCatalogRow> GetActiveKioskCatalog();

        
        GateDto GetGate(Guid idGates);

        
        DeviceDto GetDevice(Guid idDevices);

        
        ParkTicketDto GetParkTicket(Guid idParkTickets);

        
        bool AddParkTicket(ParkTicketDto ticket);

        
        bool UpdateParkTicket(ParkTicketDto ticket);

        
        /// <summary>
        /// Both QR lookups take the same string type and return different DTOs, one for employees
        /// and one for visitors.
        /// </summary>
        EmployeeDto GetEmployeeByQr(string qrValue);

        
        VisitorDto GetVisitorByQr(string qrValue);

        
        List<TimeZoneEmployeeScheduleDto> GetEmployeeAssignments(Guid idEmployees);

        
        List<TimeZoneVisitorScheduleDto> GetVisitorAssignments(Guid idVisitors);

        
        TimeZoneScheduleDto GetTimeZoneSchedule(Guid idTimeZones);

        
        AccessScheduleDto GetAccessSchedule(Guid idAccessSchedules);

        
        List<HolidayDto> GetHolidays();

        
        /// <summary>
        /// Tables and steps take the same tariff id, so one Guid fetches both.
        /// </summary>
        List<ParkingTariffTableDto> GetTariffTables(Guid idParkingTariffs);

        List<ParkingTariffStepDto> GetTariffSteps(Guid idParkingTariffs);

        ParkKioskTemplateDto GetActiveTemplateForKiosk(Guid idParkKiosks);

        /// <summary>
        /// Takes a template id and returns a list. GetTemplateImage below fetches a single entry by
        /// its own image id.
        /// </summary>
        List<ParkKioskTemplateImageDto> GetTemplateImageInfos(Guid idParkKioskTemplates);

        ParkKioskTemplateImageDto GetTemplateImage(Guid idParkKioskTemplateImages);

        List<ParkKioskTemplateLayoutDto> GetTemplateLayouts(Guid idParkKioskTemplates);

        /// <summary>
        /// Looked up by a string device id, while the other lookups here take Guids.
        /// </summary>
        ParkKioskIntercomCallRow GetActiveIntercomByLionKingDeviceId(string lionKingDeviceId);
    }
}
