/*
 * Declares hour-package queries for employees: summaries over a period or awaiting approval,
 * manual adjustments, and an int total for one employee that can include manual entries.
 * UpsertEmployeePackageHours writes string key-value entries for one employee.
 */
using System;
using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.Interfaces
{
    public interface IHourPackageRepository
    {
        List<HourPackageResumeDto> GetHourPackageResumeListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, bool all = false);
        List<HourPackageResumeDto> GetHourPackageResumeListDtoToApproveByEmployees(List<Guid> idEmployeesList, bool deleted);
        List<HourPackageManualAdjustmentDto> GetHourPackageManualAdjustmentListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate);
        bool UpsertEmployeePackageHours(Guid idEmployees, IList<KeyValuePair<string, string>> entries);
        int GetTotalHoursPackageFromEmployeeAndDate(Guid idEmployee, DateTime startDate, DateTime endDate, int option, bool includeManual);
    }
}
