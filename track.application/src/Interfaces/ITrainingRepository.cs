/*
 * Declares training data access for sets of employees: yearly dashboard rows, mandatory-training
 * status as of a date, annex C report rows and training records, per-year worker compensation
 * minutes, and registration of a completed mandatory course.
 */
using System;
using System.Collections.Generic;
using track.application.ViewModels;

namespace track.application.Interfaces
{
    public interface ITrainingRepository
    {
        /// <summary>
        /// Read-only annual minutes default; its value comes from the implementation.
        /// </summary>
        int DefaultAnnualRequiredMinutes { get; }

        List<TrainingDashboardRowViewModel> GetTrainingDashboardData(List<Guid> idEmployeesList, int year);

        List<TrainingMandatoryStatusViewModel> GetMandatoryTrainingStatus(List<Guid> idEmployeesList, DateTime asOf);

        List<TrainingAnnexCReportRowViewModel> GetAnnexCReport(int year, List<Guid> idEmployeesList);

        int GetWorkerCompensationMinutes(Guid idEmployee, int year);

        /// <summary>
        /// Writes the value read by GetWorkerCompensationMinutes for the same employee and year.
        /// </summary>
        void SaveWorkerCompensationMinutes(Guid idEmployee, int year, int compensationMinutes);

        List<TrainingAnnexCReportRowViewModel> GetTrainingRecords(List<Guid> idEmployeesList, int year);

        /// <summary>
        /// Returns a nullable Guid, so callers must handle a null result.
        /// </summary>
        Guid? RegisterMandatoryTrainingCompletion(Guid idEmployee, Guid idTrainingCourse, Guid idTrainingMandatoryPlan, DateTime completionDate);
    }
}
