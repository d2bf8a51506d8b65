/*
 * Reads the zones linked to employees and the device links of an access zone, running one query
 * per method through the shared GenericRepository and leaving out rows marked deleted on either
 * joined table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;
using track.application.Interfaces;
using track.application.Models;
using static track.application.Helpers.DomainLogicHelper;

namespace track.infrastructure.data.Repositories
{
    public class ZoneRepository : IZoneRepository
    {
        private readonly GenericRepository _repository;

        public ZoneRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Returns the zones linked to one employee, sorted by zone name.
        /// </summary>
        public List<ZoneDto> GetZoneListDtoByEmployee(Guid idEmployees)
        {
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT z.*
                FROM EmployeesZones ez
                JOIN Zones z ON z.idZones = ez.idZones
                WHERE ez.deletedAt IS NULL AND z.deletedAt IS NULL 
                AND ez.idEmployees = '{idEmployees}'
                ORDER BY z.name ";

            return _repository.QueryCustom<ZoneDto>(sql).ToList();
        }

        /// <summary>
        /// Returns the link rows, not the zones, for several employees, and returns an empty list
        /// without querying when none are given. The Zones join only drops links to deleted zones
        /// and orders each employee's links by zone name.
        /// </summary>
        public List<EmployeeZoneDto> GetEmployeeZoneListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeZoneDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT et.*
                FROM EmployeesZones et
                JOIN Zones t ON t.idZones = et.idZones
                WHERE et.deletedAt IS NULL AND t.deletedAt IS NULL 
                AND et.idEmployees IN ({ListGuidToStringSql(idEmployeesList)})
                ORDER BY et.idEmployees, t.name ";

            return _repository.QueryCustom<EmployeeZoneDto>(sql).ToList();
        }

        /// <summary>
        /// Returns the device links of one access zone, skipping links whose device is deleted. No
        /// ordering is applied.
        /// </summary>
        public List<AccessZoneDeviceDto> GetAccessZoneDeviceListDtoByAccessZone(Guid idAccessZone)
        {
            string sql = $@"
                SELECT azd.*
                FROM AccessZonesDevices azd
                JOIN Devices d ON azd.idDevices = d.idDevices
                WHERE azd.deletedAt IS NULL AND d.deletedAt IS NULL 
                AND azd.[idAccessZones] = '{idAccessZone}'";

            return _repository.QueryCustom<AccessZoneDeviceDto>(sql).ToList();
        }
    }
}
