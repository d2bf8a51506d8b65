/*
 * Declares schedule reads: schedules for a set of departments, departments and breaks per
 * schedule, employees on a schedule on a date, and profile schedules for a date.
 */
using System;
using System.Collections.Generic;
using track.application.ViewModels;
using track.domain.Entities;

namespace track.application.Interfaces
{
   public interface IScheduleRepository
   {
      /// <summary>
      /// isAdmin defaults to false, so a call without it passes false for the department-scoped
      /// lookup.
      /// </summary>
      List<ScheduleDto> GetScheduleListDtos(List<Guid> idDepartmentList, bool isAdmin = false);
      List<DepartmentDto> GetDepartmentListDtoBySchedule(Guid idSchedules);
      List<BreakDto> GetBreakListDtoBySchedule(Guid idSchedules);
      List<EmployeViewModel> GetEmployeesOnScheduleOnDate(DateTime date, Guid idSchedule);
      List<track.application.Dtos.Helpers.ProfileScheduleForDateDto> GetDateIdSchedules(DateTime date);
   }
}
