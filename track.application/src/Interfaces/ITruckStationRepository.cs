/*
 * Declares monthly truck-station reads for a set of employees: converted-minute rows and
 * conversion DTOs for one year and month, or conversions across a period.
 */
using System;
using System.Collections.Generic;
using track.application.Models;
using track.domain.Entities;

namespace track.application.Interfaces
{
    public interface ITruckStationRepository
    {
        List<TruckStationConvertedMinutesRow> GetConvertedMinutesByEmployeeMonth(List<Guid> idEmployeesList, int year, int month);

        List<TruckStationDto> GetConversionsByEmployeeMonth(List<Guid> idEmployeesList, int year, int month);

        /// <summary>
        /// The period is given as separate start and end year and month ints, not as dates.
        /// </summary>
        List<TruckStationDto> GetConversionsInPeriod(List<Guid> idEmployeesList, int startYear, int startMonth, int endYear, int endMonth);
    }
}
