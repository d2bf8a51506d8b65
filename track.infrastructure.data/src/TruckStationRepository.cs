/*
 * Reads monthly TruckStation records for a set of employees through the shared GenericRepository,
 * returning either per-employee sums or the raw rows for one month or a span of months. Each
 * method returns an empty list without querying when the employee list is null or empty. Otherwise
 * it builds the SQL text with the ids, year and month written in, and drops rows whose deletedAt
 * is set. The class keeps no state between calls beyond the injected repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.domain.Constants;
using track.domain.Entities;

namespace track.infrastructure.data.Repositories
{
    public class TruckStationRepository : ITruckStationRepository
    {
        /// <summary>
        /// Shared query executor supplied by the constructor; all three reads go through its
        /// QueryCustom method.
        /// </summary>
        private readonly GenericRepository _repository;

        /// <summary>
        /// Construtor da classe TruckStationRepository.
        /// </summary>
        public TruckStationRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Obtém registos TruckStation agrupados por funcionário para o mês indicado,
        /// com a soma dos minutos consumidos em dias úteis e aos sábados e a soma das quantidades.
        /// </summary>
        public List<TruckStationConvertedMinutesRow> GetConvertedMinutesByEmployeeMonth(List<Guid> idEmployeesList, int year, int month)
        {
            // Returning early keeps an empty IN list out of the SQL text and skips the database
            // round trip.
            if (idEmployeesList == null || idEmployeesList.Count == 0)
            {
                return new List<TruckStationConvertedMinutesRow>();
            }

            // ISNULL turns a SUM over only NULL values into 0. An employee with no matching rows
            // produces no row at all, so the result can hold fewer rows than ids passed in.
            string strQuery = $@"
                SELECT
                    idEmployee AS IdEmployee,
                    ISNULL(SUM(weekdayMinutesConsumed), 0) AS WeekdayMinutesConsumed,
                    ISNULL(SUM(saturdayMinutesConsumed), 0) AS SaturdayMinutesConsumed,
                    ISNULL(SUM(quantity), 0) AS TruckStationCount
                FROM TruckStation
                WHERE deletedAt IS NULL
                  AND [year] = {year}
                  AND [month] = {month}
                  AND idEmployee IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                GROUP BY idEmployee";
            // Each grouped row maps onto one TruckStationConvertedMinutesRow through the column
            // aliases, which match its property names.
            return _repository.QueryCustom<TruckStationConvertedMinutesRow>(strQuery).ToList();
        }

        /// <summary>
        /// Lista registos TruckStation por colaborador e mês (ano/mês).
        /// </summary>
        public List<TruckStationDto> GetConversionsByEmployeeMonth(List<Guid> idEmployeesList, int year, int month)
        {
            if (idEmployeesList == null || idEmployeesList.Count == 0)
            {
                return new List<TruckStationDto>();
            }
            // Ordering by employee and then createdAt keeps each employee's records together and
            // in creation order.
            string strQuery = $@"
                SELECT *
                FROM TruckStation
                WHERE deletedAt IS NULL
                  AND [year] = {year}
                  AND [month] = {month}
                  AND idEmployee IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                ORDER BY idEmployee, createdAt";
            return _repository.QueryCustom<TruckStationDto>(strQuery).ToList();
        }

        /// <summary>
        /// Lista registos TruckStation num intervalo de meses.
        /// </summary>
        public List<TruckStationDto> GetConversionsInPeriod(List<Guid> idEmployeesList, int startYear, int startMonth, int endYear, int endMonth)
        {
            if (idEmployeesList == null || idEmployeesList.Count == 0)
            {
                return new List<TruckStationDto>();
            }

            // Calcula o período em meses para o filtro por intervalo
            int startPeriod = (startYear * 12) + startMonth;
            // Year and month collapse into one month count so the range becomes a single numeric
            // comparison. For example, year 10 and month 11 give 10*12+11 = 131, and year 11 and
            // month 2 give 134, so the range covers months 11 and 12 of year 10 and months 1 and 2
            // of year 11.
            int endPeriod = (endYear * 12) + endMonth;

            // The same year*12+month formula is applied to each row, so both bounds are inclusive.
            // Results are ordered by period first and then by employee.
            string strQuery = $@"
                SELECT *
                FROM TruckStation
                WHERE deletedAt IS NULL
                  AND idEmployee IN ({DomainLogicHelper.ListGuidToStringSql(idEmployeesList)})
                  AND ([year] * 12 + [month]) >= {startPeriod}
                  AND ([year] * 12 + [month]) <= {endPeriod}
                ORDER BY [year], [month], idEmployee";
            return _repository.QueryCustom<TruckStationDto>(strQuery).ToList();
        }


    }
}
