/*
 * Declares the data contract for task management: task, sector, machine and employee movement
 * reads, opening and closing of movements, validation and hour reports, export models, device
 * work-code queuing and employee session lookup. Movements are opened through
 * InsertOpenTaskManagementMovement or its observations variant. They are closed through
 * UpdateTaskManagementEmployeesOrMachinesMovementsDone or CloseTaskManagementMovementForDashboard.
 * The Has... and machine-state members let callers check open or on-break movements first. Many
 * filters arrive as caller-formatted strings named ...IdInClause instead of Guid lists, and writes
 * report back as int counts or strings.
 */
using System;
using System.Collections.Generic;
using track.application.Models;
using track.domain.Entities;
using track.application.Dtos.TaskManagement;

namespace track.application.Interfaces
{
   public interface ITaskManagementRepository
   {
      List<EmployeeTaskManagementDto> GetEmployeeTaskManagementListDto(List<Guid> idEmployeesList);

      /// <summary>
      /// Selects movements for the employees within the date range for closing. The result type
      /// covers both employee and machine movements.
      /// </summary>
      List<TaskManagementEmployeeOrMachineMovementDto> GetTaskManagementEmployeeOrMachineMovementListDtoToClose(
         List<Guid> idEmployeesList, DateTime startDate, DateTime endDate);

      List<TaskManagementProductionDto> GetTaskManagementProductionByDateAndEmployee(
         Guid idEmployees, DateTime startDate, DateTime endDate);

      /// <summary>
      /// departmentIdInClause is a preformatted string. filterEmployeeId is nullable, and the two
      /// flags decide whether finished movements and finished tasks are included.
      /// </summary>
      List<SectorMovementGridRowDto> GetSectorMovementsGridInformation(
         Guid idSectors,
         string departmentIdInClause,
         Guid? filterEmployeeId,
         bool showMovementsDone,
         bool showTasksDone);

      bool CheckIfTaskHasOpenMovements(Guid idSectors, Guid idTaskManagement);

      /// <summary>
      /// Returns a string result rather than a bool or count, and the same holds for the other
      /// finish and close members.
      /// </summary>
      string FinishTaskManagementSectors(Guid idTaskManagement, Guid idSectors);

      /// <summary>
      /// onBreak is passed with the end date, so a movement can be closed while marked as on break.
      /// </summary>
      string UpdateTaskManagementEmployeesOrMachinesMovementsDone(
         Guid idTaskManagementEmployeesOrMachinesMovements, Guid idEmployeesThatFinished, DateTime endDate, bool onBreak);

      List<TaskManagementMovementRawDto> GetTaskManagementMovements(
         List<Guid> idEmployeesList, DateTime startDate, DateTime endDate);

      List<TaskManagementWorkCodeMovementGridRowDto> GetEmployeeWorkCodeMovementsFromInterval(
         Guid idEmployee, DateTime startDate, DateTime endDate);

      /// <summary>
      /// Returns an int count of affected movements for all pending movements before the date.
      /// </summary>
      int ApprovePendingTaskMovementsBefore(DateTime date);
      /// <summary>
      /// Counts one employee's pending movements up to the date, while
      /// ApprovePendingTaskMovementsBefore acts on every employee.
      /// </summary>
      int CountPendingTaskMovementsToApprove(Guid employeeId, DateTime date);
      /// <summary>
      /// Sets the active flag of tasks selected by their creation date and returns a count.
      /// </summary>
      int UpdateTaskManagementActiveByCreatedAt(bool active, DateTime date);

      /// <summary>
      /// This member and the export members after it, through GetTaskManagementUpdatedInLastSector,
      /// return models for an external export, keyed by task id.
      /// </summary>
      List<EticadataTaskMovementStateModel> GetLastTaskManagementMovementStates(Guid taskId, DateTime date);
      int UpdateTaskManagementSendedEticadata(Guid taskId, bool sendedEticadata);
      List<EticadataTaskSectorModel> GetTaskManagementSectorsForEticadata(Guid taskId);
      /// <summary>
      /// Employee cost is asked per task and employee, while GetTaskMachinesCost covers all
      /// machines of a task at once.
      /// </summary>
      decimal GetTaskEmployeesCost(Guid taskId, Guid employeeId);
      decimal GetTaskMachinesCost(Guid taskId);
      List<EticadataTaskEmployeeHoursModel> GetTaskEmployeesHours(Guid taskId);
      List<EticadataTaskStateUpdateModel> GetTaskManagementUpdatedInLastSector(DateTime date);

      /// <summary>
      /// sectorIdInClause is a preformatted string. idEmployees scopes the rows unless showAllTasks
      /// widens them.
      /// </summary>
      List<SectorDashboardMovementRowDto> GetSectorsTasksAndMovementsDashboardRows(
         string sectorIdInClause,
         bool showAllTasks,
         Guid idEmployees);

      /// <summary>
      /// Together with HasOpenMachineMovementForTaskSector, this lets callers check for an open
      /// movement before opening another on the same task and sector.
      /// </summary>
      bool HasOpenEmployeeMovementForTaskSector(Guid idEmployees, Guid idTaskManagement, Guid idSectors);
      bool HasOpenMachineMovementForTaskSector(Guid idMachines, Guid idTaskManagement, Guid idSectors);

      /// <summary>
      /// Lists machines on break that are tied to the employee for a task and sector, for use
      /// before closing or resuming.
      /// </summary>
      List<MachineOnBreakRowDto> GetMachinesOnBreakByEmployee(
         Guid idEmployees, Guid idTaskManagement, Guid idSectors);

      /// <summary>
      /// Lists machines that the employee started on the task and sector, as movement DTOs.
      /// </summary>
      List<TaskManagementEmployeeOrMachineMovementDto> GetMachinesStartedByEmployee(
         Guid idEmployees, Guid idTaskManagement, Guid idSectors);

      /// <summary>
      /// idEmployees and idMachines are both nullable because one movement belongs to either an
      /// employee or a machine. idEmployeesThatStarted records who opened it.
      /// </summary>
      int InsertOpenTaskManagementMovementWithObservations(
         Guid idTaskManagement, Guid idSectors, Guid? idEmployees, Guid? idMachines, Guid idEmployeesThatStarted,
         DateTime startDate, bool approved, string observations);

      /// <summary>
      /// Takes the movement id plus its task, sector and nullable employee, so the close can be
      /// matched to that context. approved sets the approval state on close.
      /// </summary>
      string CloseTaskManagementMovementForDashboard(
         Guid idTaskManagementEmployeesOrMachinesMovements,
         Guid? idEmployees,
         Guid idTaskManagement,
         Guid idSectors,
         Guid idEmployeesThatFinished,
         DateTime endDate,
         bool onBreak,
         bool approved);

      /// <summary>
      /// Toggles only the on-break flag of one movement and returns a count.
      /// </summary>
      int UpdateTaskManagementMovementOnBreak(Guid idMovement, bool onBreak);

      /// <summary>
      /// justNotCompleted narrows the summary to unfinished tasks in the sectors and dates.
      /// </summary>
      List<SectorTimeSummaryRowDto> GetSectorTimeSummary(
         string sectorIdInClause, DateTime startDate, DateTime endDate, bool justNotCompleted);

      /// <summary>
      /// Returns the same row type as GetSectorTimeSummary but takes no date range.
      /// </summary>
      List<SectorTimeSummaryRowDto> GetTasksInProgressBySectors(string sectorIdInClause);

      List<TaskManagementSectorStatusRowDto> GetTaskManagementSectorStatusRows(string taskIdInClause);

      /// <summary>
      /// Both sector and task filters are preformatted strings, and onlyOpen limits the result to
      /// open movements.
      /// </summary>
      List<TaskSectorMovementDetailRowDto> GetMovementsBySectorsAndTasks(
         string sectorIdInClause, string taskIdInClause, DateTime startDate, DateTime endDate, bool onlyOpen);

      /// <summary>
      /// allSectorsAvailable widens the list beyond the user's own sectors.
      /// </summary>
      List<SectorDto> GetSectorsForTaskMovement(Guid idTaskManagement, Guid idUsers, bool allSectorsAvailable);
      List<MachineDto> GetMachinesBySectorAvailableForMovement(Guid idSectors);
      List<TaskManagementDto> GetTasksInSectorForAddMovements(Guid idSectors);
      /// <summary>
      /// onlyIsData with onlyDataEmployeeId restricts the pick list to one employee. The exclude
      /// flag defaults to false, so users are kept unless a caller asks otherwise.
      /// </summary>
      List<TaskMovementEmployeePickDto> GetEmployeesForSectorMovementAdd(
         Guid idSectors, string departmentIdInClause, bool isAdmin,
         bool onlyIsData, Guid onlyDataEmployeeId, bool excludeUsersNotAppearOnSectorsAddMovements = false);

      /// <summary>
      /// showApproved and showAll are passed alongside each other here and in
      /// GetTaskManagementValidationMovements.
      /// </summary>
      List<TaskManagementValidationSheetRowDto> GetTaskManagementValidationSheetRows(bool showApproved, bool showAll);
      List<TaskManagementValidationMovementRowDto> GetTaskManagementValidationMovements(
         Guid idTaskManagement, bool showApproved, bool showAll, DateTime startDate, DateTime endDate);

      /// <summary>
      /// These three members share one row type and differ only in whether tasks, employees or
      /// machines are filtered by the preformatted string.
      /// </summary>
      List<TaskHoursByTaskAndSectorRowDto> GetTaskHoursByTaskAndSectorRows(
         string taskIdInClause, DateTime startDate, DateTime endDate);
      List<TaskHoursByTaskAndSectorRowDto> GetEmployeeHoursBySectorRows(
         string employeeIdInClause, DateTime startDate, DateTime endDate);
      List<TaskHoursByTaskAndSectorRowDto> GetMachineHoursBySectorRows(
         string machineIdInClause, DateTime startDate, DateTime endDate);
      List<TaskManagementSheetMovementRowDto> GetSheetMovementsForTasks(
         string taskIdInClause, DateTime startDate, DateTime endDate);

      /// <summary>
      /// The hours value is a DateTime, not a TimeSpan or number, as are all duration fields in
      /// UpdateTaskManagementMovementValidation.
      /// </summary>
      int UpdateTaskManagementMovementNormalHours(Guid idMovement, DateTime normalHours);

      /// <summary>
      /// endDate is nullable, so a validated movement can stay open. The duration values are
      /// carried as DateTime.
      /// </summary>
      int UpdateTaskManagementMovementValidation(
         Guid idMovement, DateTime startDate, DateTime? endDate,
         DateTime normalHours, DateTime extraHours, DateTime breakHours, DateTime driveHours,
         string observations, bool approved);

      /// <summary>
      /// Same as InsertOpenTaskManagementMovementWithObservations without the observations text.
      /// </summary>
      int InsertOpenTaskManagementMovement(
         Guid idTaskManagement, Guid idSectors, Guid? idEmployees, Guid? idMachines,
         Guid idEmployeesThatStarted, DateTime startDate, bool approved);

      /// <summary>
      /// Supplies the serial number used by QueueDeviceWorkCodeAdd and QueueDeviceWorkCodeDelete.
      /// </summary>
      string GetDeviceSerialNumber(Guid idDevice);

      List<TaskManagementChildSyncRowDto> GetTaskManagementChildrenForSync(Guid idParent);

      /// <summary>
      /// Queues a work code and its name for a device identified by serial number; the delete
      /// counterpart needs only the code.
      /// </summary>
      void QueueDeviceWorkCodeAdd(string workCode, string workCodeName, string deviceSerialNumber);

      void QueueDeviceWorkCodeDelete(string workCode, string deviceSerialNumber);

      /// <summary>Company user matching employee number and password (not webadmin users).</summary>
      TaskManagementEmployeeSessionLookupDto GetEmployeeByNumberAndPasswordForTaskManagement(
         string number, string password);

      /// <summary>Company user matching employee card number.</summary>
      TaskManagementEmployeeSessionLookupDto GetEmployeeByCardNumberForTaskManagement(string cardNumber);

      /// <summary>
      /// Takes the same arguments as GetSectorsTasksAndMovementsDashboardRows but returns mobile
      /// grid rows.
      /// </summary>
      List<MobileSectorMovementGridRowDto> GetMobileSectorMovementsGridRows(
         string sectorIdInClause,
         bool showAllTasks,
         Guid idEmployees);
   }
}
