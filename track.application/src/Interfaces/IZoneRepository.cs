/*
 * Declares zone lookups for one employee, employee-zone links for many employees, and the devices
 * of one access zone.
 */
using System;
using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.Interfaces
{
   public interface IZoneRepository
   {
      List<ZoneDto> GetZoneListDtoByEmployee(Guid idEmployees);
      List<EmployeeZoneDto> GetEmployeeZoneListDto(List<Guid> idEmployeesList);
      List<AccessZoneDeviceDto> GetAccessZoneDeviceListDtoByAccessZone(Guid idAccessZone);
   }
}
