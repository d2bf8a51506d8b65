/*
 * Declares profile lookups: employee profile schedules and employee profiles for a list of
 * employee ids, with or without a date range. It also covers profiles by department list with an
 * admin flag, and employee ids for one profile on a given date.
 */
using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;
using track.domain.Entities;

namespace track.application.Interfaces
{
    public interface IProfileRepository
    {
        List<EmployeeProfileSchedulesDto> GetEmployeeProfileSchedulesListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate);

        List<EmployeeProfileDto> GetEmployeeProfileListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate);

        /// <summary>
        /// An overload with no date range, taking only the employee id list.
        /// </summary>
        List<EmployeeProfileDto> GetEmployeeProfileListDto(List<Guid> idEmployeesList);

        /// <summary>
        /// isAdmin defaults to false when omitted.
        /// </summary>
        List<ProfileDto> GetProfileListDtos(List<Guid> idDepartmentList, bool isAdmin = false);

        List<Guid> GetEmployeeIdsByProfile(Guid idProfile, DateTime date);

        /// <summary>
        /// Unlike GetEmployeeIdsByProfile, this returns ids as strings. It also takes an admin
        /// flag, a department list and the user's employee id.
        /// </summary>
        List<string> GetEmployeeIdsByProfileWithUserFilter(Guid idProfile, DateTime date, bool isAdmin, List<Guid> idDepartmentList, Guid idUserEmployee);

    }
}
