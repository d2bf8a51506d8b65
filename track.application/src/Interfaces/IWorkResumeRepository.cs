/*
 * Declares queries over work resumes for a set of employees and a date range, plus the extra-hour
 * details of given work resumes and a call that disapproves every extra-hour detail of one work
 * resume.
 */
using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;
using track.application.ViewModels;
using track.domain.Entities;

namespace track.application.Interfaces
{
   public interface IWorkResumeRepository
   {
      /// <summary>
      /// All flags default to false except loadAditionalData, which defaults to true.
      /// </summary>
      List<WorkResumeAggregateDto> GetWorkResumeAggregate(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate,
         bool onlyWithErrors = false, bool orderDesc = false, bool onlyExtraHoursApproved = false, bool onlyExtraHoursGreaterThan0 = false,
         bool errorsAndNotApproved = false, bool onlyValidated = false, bool loadAditionalData = true);
      List<EmployeeTreatmentViewModel> GetWorkResumeEmployeeTreatmentViewModel(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate);
      List<WorkResumeExtraHourDto> GetWorkResumeExtraHoursListDto(List<Guid> idWorkResumeList);
      void DisapproveAllExtraHourDetailsForWorkResume(Guid idWorkResume);
   }
}
