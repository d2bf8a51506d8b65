/*
 * Declares the read contract for report and dashboard data. Almost every member takes a filter of
 * id lists (employees, visitors, devices, access zones, departments or sport classes) plus a date
 * range or a single date, and returns a list of row DTOs or view models for one report. The
 * exceptions are GetStatisticListDtoByDate, which returns a single StatisticDto, and
 * GetTemperatureDashboardRecordCountDto, which returns an int count. Every member is named Get...,
 * and callers pass the filter lists in directly. Two members share the name
 * GetReportAccessEmployeeMovementsListDto and differ only by a device-id list.
 */
using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Dtos.TaskManagement;
using track.application.ReportViewModel;
using track.application.ViewModels;
using track.domain.Entities;
using track.application.Dtos.Reports;

namespace track.application.Interfaces
{
   public interface IReportRepository
   {
      /// <summary>
      /// Returns the same DTO type as GetReportAccessMovimentsLogsListDto with the same parameters,
      /// so the two can feed one report layout.
      /// </summary>
      List<ReportAccessMovementsDto> GetReportAccessMovementsListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate);
      /// <summary>
      /// This overload has no device filter; the four-argument overload of the same name adds
      /// idDeviceList.
      /// </summary>
      List<ReportAccessEmployeeMovementsDto> GetReportAccessEmployeeMovementsListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate);
      /// <summary>
      /// idDeviceList defaults to null, so callers may leave it out and pass only visitors and
      /// dates.
      /// </summary>
      List<ReportAccessVisitorsMovementsDto> GetReportAccessVisitorsMovementsListDto(List<Guid> idVisitorsList, DateTime startDate, DateTime endDate, List<Guid> idDeviceList = null);
      /// <summary>
      /// The end bound here is named endDateInclusive, while most members use endDate. Check how
      /// each member treats its end bound before reusing the same end value across them.
      /// </summary>
      List<ReportLprEmployeeAccessRowDto> GetReportLprEmployeeAccessListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDateInclusive);
      List<ReportLprVisitorAccessRowDto> GetReportLprVisitorAccessListDto(List<Guid> idVisitorsList, DateTime startDate, DateTime endDateInclusive);
      List<ReportAccessDeviceMovementsDto> GetReportAccessDeviceMovementsListDto(List<Guid> idDeviceList, DateTime startDate, DateTime endDate);
      /// <summary>
      /// includeAllImported is a caller-chosen flag and is the only parameter beyond the device ids
      /// and dates.
      /// </summary>
      List<ReportDeviceMovimentsFromDeviceRowDto> GetReportDeviceMovimentsFromDeviceListDto(List<Guid> idDeviceList, DateTime startDate, DateTime endDate, bool includeAllImported);
      /// <summary>
      /// filterOption is a plain int whose allowed values are not defined in this contract.
      /// </summary>
      List<ReportAccessDeviceHourDto> GetReportAccessDeviceHourListDto(List<Guid> idDeviceList, DateTime startDate, DateTime endDate, int filterOption);
      /// <summary>
      /// Returns the same ReportAccessDeviceHourDto rows and takes the same parameters as
      /// GetReportAccessDeviceHourListDto, so both can share one hourly layout.
      /// </summary>
      List<ReportAccessDeviceHourDto> GetReportSportVisitorDeviceHourListDto(List<Guid> idDeviceList, DateTime startDate, DateTime endDate, int filterOption);
      List<ReportAccessEmployeeMovementsDto> GetReportAccessEmployeeMovementsListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, List<Guid> idDeviceList);
      /// <summary>
      /// includeVisitors defaults to false, so a call without it asks only about the listed
      /// employees.
      /// </summary>
      List<ReportAccessEvacuationDto> GetReportAccessEvacuationListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, List<Guid> idDeviceList, bool includeVisitors = false);
      /// <summary>
      /// Takes a single nullable device id instead of a list, alongside a list of access-zone ids.
      /// </summary>
      List<DashboardCountPeopleDto> GetDashboardCountPeopleListDto(DateTime startDate, DateTime endDate, Guid? idDevices, List<Guid> idAccessZones);
      List<ReportAccessZonesCapacityDto> GetReportAccessZonesCapacityListDto(List<Guid> idAccessZones, DateTime startDate, DateTime endDate);
      /// <summary>
      /// The int type is passed through uninterpreted here; the ByDay variant takes the same
      /// arguments and returns the same DTO type.
      /// </summary>
      List<ReportCountPeopleDto> GetReportCountPeopleListDto(List<Guid> listIdDevices, DateTime startDate, DateTime endDate, int type);
      List<ReportCountPeopleDto> GetReportCountPeopleByDayListDto(List<Guid> listIdDevices, DateTime startDate, DateTime endDate, int type);
      List<EmployeeSalaryReportViewModel> GetEmployeeSalaryReportViewModelList(List<Guid> idEmployeesList, DateTime date);
      List<EmployeesContractsReportViewModel> GetEmployeesContractsReportViewModelList(List<Guid> idEmployeesList, DateTime date);
      List<EmployeesCustomExportReportViewModel> GetEmployeesCustomExport(List<Guid> idEmployeesList);
      /// <summary>
      /// Has no employee or date filter. It selects by the approved and deleted flags, and order is
      /// a caller-supplied string.
      /// </summary>
      List<EmployeesDataChangedHistoricReportViewModel> GetEmployeesDataChanged(bool approved, bool deleted, string order);
      List<EmployeesSuperiorReportViewModel> GetEmployeesSuperiorReportViewModelList(List<Guid> idEmployeesList, bool hasSuperior);
      List<EmployeesSubordinateReportViewModel> GetEmployeesSubordinateReportViewModelList(List<Guid> idEmployeesList);
      List<RegisterEmployeesReportViewModel> GetRegisterEmployeesReport(List<Guid> idEmployeesList);
      /// <summary>
      /// Filters by a calendar year instead of a date range.
      /// </summary>
      List<TrainingReportViewModel> GetTrainingAccumulatedByYear(List<Guid> idEmployeesList, int year);
      List<ScaleReportViewModel> GetScaleReportViewModelList(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate);
      List<ScheduleChangesReportViewModel> GetScheduleChangesReportViewModelList(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate);
      List<TaskManagementMovementReportViewModel> GetTaskManagementMovementReportViewModelList(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate);
      /// <summary>
      /// The only filter is an int option whose values are not defined here.
      /// </summary>
      List<AccessScheduleConsultDto> GetAccessScheduleConsultListDto(int option);
      List<EmployeeAccessScheduleConsultDto> GetEmployeeAccessScheduleConsultListDto(List<Guid> employeeIds);
      /// <summary>
      /// Takes one date and returns a single StatisticDto, where GetStatisticListDtoByDateRange
      /// returns one per range.
      /// </summary>
      StatisticDto GetStatisticListDtoByDate(DateTime date);
      List<StatisticDto> GetStatisticListDtoByDateRange(DateTime startDate, DateTime endDate);
      List<TotalDistinctEntriesByZonesViewModel> GetTotalDistinctEntriesByZones(DateTime startDate, DateTime endDate);
      List<TotalDistinctEntriesByDevicesViewModel> GetTotalDistinctEntriesByDevices(DateTime startDate, DateTime endDate);
      /// <summary>
      /// Returns the domain entity EmployeeChangeHistory directly, not a DTO.
      /// </summary>
      List<EmployeeChangeHistory> GetEmployeeChangeHistoryDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate);
      /// <summary>
      /// Filters by both warning ids and employee ids over the date range.
      /// </summary>
      List<WarningDocumentEmployeeReportViewModel> GetWarningsDocumentsEmployeesByWarnings(List<Guid> idWarningsList, List<Guid> idEmployeesList, DateTime startDate, DateTime endDate);
      /// <summary>
      /// The bool searchByOccurenceDate changes how the date range is matched; the other arguments
      /// are the usual employees and dates.
      /// </summary>
      List<TrackingRequestConsultViewModel> GetTrackingRequestConsultViewModelList(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, bool searchByOccurenceDate);
      /// <summary>
      /// aggregateMode, filterType and temperatureCategory on the temperature members are all plain
      /// ints with no values defined here.
      /// </summary>
      List<TemperatureHourlyTotalsRowDto> GetTemperatureHourlyTotalsListDto(int aggregateMode, DateTime startDate, DateTime endDate);
      List<TemperatureDashboardRecordDto> GetTemperatureDashboardRecordsListDto(int filterType, DateTime startDate, DateTime endDate);
      int GetTemperatureDashboardRecordCountDto(int temperatureCategory, DateTime startDate, DateTime endDate);
      List<ReportEmployeesDependenciesRowDto> GetReportEmployeesDependenciesListDto(List<Guid> childEmployeeIds, DateTime startDate, DateTime endDate);
      /// <summary>
      /// Same signature and DTO type as GetReportAccessMovementsListDto.
      /// </summary>
      List<ReportAccessMovementsDto> GetReportAccessMovimentsLogsListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate);
      List<ReportAccessDepartmentHourRowDto> GetReportAccessDepartmentHourListDto(List<Guid> departmentIds, List<Guid> deviceIds, DateTime startDate, DateTime endDate);
      List<TicketingPrintedTicketRowDto> GetReportTicketingPrintedTicketsListDto(List<Guid> deviceIds, DateTime startDate, DateTime endDate);
      List<TicketingTicketAccessReportRowDto> GetReportTicketingTicketAccessListDto(List<Guid> deviceIds, DateTime startDate, DateTime endDate);
      List<DeviceKeyActivationReportRowDto> GetReportDeviceKeyActivationListDto(List<Guid> deviceIds, DateTime startDate, DateTime endDate);
      /// <summary>
      /// Uses one reference instant instead of a range and takes the class ids as an IReadOnlyList.
      /// </summary>
      List<SportClassClientReportRowDto> GetReportSportVisitorsInClassesAtReferenceListDto(System.DateTime referenceInstant, System.Collections.Generic.IReadOnlyList<System.Guid> sportClassIds);
      /// <summary>
      /// Filters by a name substring and a reference instant, with no id list.
      /// </summary>
      List<SportReportClassRowDto> GetSportReportClassesListDto(string nameContains, System.DateTime referenceInstant);
   }
}
