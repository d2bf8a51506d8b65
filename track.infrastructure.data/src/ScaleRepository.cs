/*
 * Runs read-only queries on scale services and the hours compensated under them, through the
 * shared GenericRepository. Each query is built as interpolated SQL text. Guids and dates go into
 * the text as quoted literals, and id lists are built with DomainLogicHelper.ListGuidToStringSql.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.infrastructure.data.Repositories
{
    public class ScaleRepository : IScaleRepository
    {
        private readonly GenericRepository _repository;

        public ScaleRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// A row is returned only when neither the scale service nor the user link is soft-deleted,
        /// and results are sorted by service name.
        /// </summary>
        public List<ScaleServiceDto> GetScaleServiceListDtoByUser(Guid idUsers)
        {
            var sqlCommand = $@"
                SET DATEFORMAT ymd;
                SELECT s.*
                FROM ScalesServices AS s
                JOIN UsersScales AS us ON s.id_ScalesServices = us.id_ScalesServices
                WHERE s.deletedAt IS NULL AND us.deletedAt IS NULL AND us.idUsers = '{idUsers}'
                ORDER BY s.name";

            return _repository.QueryCustom<ScaleServiceDto>(sqlCommand).ToList();
        }

        public List<EmployeeScaleServiceDto> GetEmployeeScaleServiceListDto(List<Guid> idEmployeesList)
        {
            // Returning early avoids building an empty "IN ()" list, which SQL Server rejects.
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<EmployeeScaleServiceDto>();

            var sqlCommand = $@"
                SET DATEFORMAT ymd;
                SELECT es.*
                FROM EmployeesScalesServices es
                JOIN ScalesServices s ON s.id_ScalesServices = es.id_ScalesServices
                WHERE es.deletedAt IS NULL AND s.deletedAt IS NULL 
                AND es.idEmployees IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY es.idEmployees, es.startDate ";

            // Ordering by employee and then startDate keeps each employee's entries together and
            // in time order.
            return _repository.QueryCustom<EmployeeScaleServiceDto>(sqlCommand).ToList();
        }

        public int GetNumberOfHoursCompensation(Guid idScalesServices, Guid idEmployees, DateTime startDate, DateTime endDate)
        {
            // BETWEEN includes both ends. If no rows match, SUM yields NULL, which is read as int?
            // and becomes 0 through GetValueOrDefault.
            var sqlCommand = $@"
                SET DATEFORMAT ymd;
                SELECT 
                    SUM(sss.numberOfHoursCompensation)
                FROM ScalesServicesSchedules sss
                INNER JOIN Scale s 
                    ON sss.id_ScalesServices = s.id_scalesServices 
                   AND sss.idSchedules = s.idSchedules
                WHERE sss.deletedAt IS NULL
                  AND s.deletedAt IS NULL
                  AND s.id_scalesServices = '{idScalesServices}'
                  AND s.idEmployees = '{idEmployees}'
                  AND s.date BETWEEN '{DateTimeHelper.DateTimeToString(startDate)}' AND '{DateTimeHelper.DateTimeToString(endDate)}';
            ";

            return _repository.QueryScalar<int?>(sqlCommand).GetValueOrDefault();
        }
    }
}
