/*
 * Declares three reads of schedule changes for a set of employees over a date range, returning
 * request DTOs, view models or request grid rows.
 */
using System;
using System.Collections.Generic;
using track.domain.Entities;
using track.application.ViewModels;

namespace track.application.Interfaces
{
   public interface IScheduleChangeRepository
   {
      List<ScheduleChangeRequestDto> GetScheduleChangeRequestListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate);
      List<ScheduleChangeViewModel> GetScheduleChangeViewModel(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate);
      /// <summary>
      /// statusFilter is an int with no values defined here. Of the three members, only this one
      /// filters by status.
      /// </summary>
      List<ScheduleChangeRequestRowViewModel> GetScheduleChangeRequestRows(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, int statusFilter);
   }
}
