/*
 * Declares the movement data-access contract. It covers querying movements by employees, date
 * ranges, work codes, approval and device, and reading untreated, not-exported and device-sourced
 * records. It also covers updating export, send, classification and import flags. Query methods
 * return lists or a single DTO, while every mark, add and update method returns an int. Filters
 * are passed on each call, and the declarations keep no shared state or required call order.
 */
using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;
using track.application.Dtos.TaskManagement;
using track.application.Models;
using track.application.ViewModels;
using track.domain.Entities;

namespace track.application.Interfaces
{
    public interface IMovementRepository
    {
        /// <summary>
        /// Every filter has a default: employee ids and dates are null, onlyTimeMovements is true,
        /// onlyAccessMovements and onlyDrive are false, and approvedFilter is the int 1. A call
        /// with no arguments therefore still passes those flag values.
        /// </summary>
        List<MovementDto> GetList(List<Guid> employeeIds = null, DateTime? startDate = null, DateTime? endDate = null,
            bool onlyTimeMovements = true, bool onlyAccessMovements = false,
            int approvedFilter = 1, bool onlyDrive = false);
        /// <summary>
        /// Work codes are strings and both dates are required here, unlike the nullable dates of
        /// GetList.
        /// </summary>
        List<MovementDto> GetListByWorkCodes(List<string> workCodes, DateTime startDate, DateTime endDate);
        List<TaskManagementMovementForHoursReportDto> GetTaskManagementMovementsForHoursReport(
            List<Guid> employeeIds,
            List<Guid> taskManagementIds,
            DateTime startDate,
            DateTime endDate);
        List<MovementDto> GetListNotApproved(List<Guid> employeeIds, DateTime startDate, DateTime endDate);
        /// <summary>
        /// Returns one DTO rather than a list. When callers omit the last two arguments,
        /// onlyApproved is false and deviceId is null.
        /// </summary>
        MovementDto GetByEmployeeAndDate(Guid employeeId, DateTime date, bool onlyApproved = false, Guid? deviceId = null);
        List<MovementAggregateDto> GetAggregateList(MovementAggregateFilter filter);
        List<MovementAggregateDto> GetUntreatedTimeMovements();
        List<MovementAggregateDto> GetNotExportedMovements(List<Guid> employeeIds);
        int MarkMovementsExported(List<Guid> movementIds);
        /// <summary>
        /// Takes no filter at all, unlike every other query in this contract.
        /// </summary>
        int GetMovementCount();
        List<InfosMultiMovementExportModel> GetInfosMultiMovementsByCreatedAt(List<Guid> employeeIds, DateTime startDate, DateTime endDate);
        List<EticadataTaskMovementExportModel> GetTaskMovementsPendingEticadataExport();
        int MarkMovementsSentToEticadata(List<Guid> movementIds);
        int AddMovimentFromDeviceDtoWithIf(MovimentFromDeviceDto dto);
        /// <summary>
        /// The device is a Guid and the enroll number a string, so both identifiers must be
        /// supplied with the date.
        /// </summary>
        MovimentFromDeviceDto FindFromDeviceByDevicePinAndDate(Guid idDevices, string enrollNumber, DateTime date);
        List<UntreatedExceptionRowDto> GetUntreatedExceptionsForEmployee(Guid employeeId, DateTime startDate, DateTime endDate);
        int UpdateManuallyClassifiedByEmployeeAndDate(Guid employeeId, bool manuallyClassified, DateTime startDate, DateTime endDate);
        /// <summary>
        /// includeAllImported has no default, so every caller must choose it explicitly.
        /// </summary>
        List<DeviceMovementSyncRowVm> GetDeviceMovementSyncList(List<Guid> idDeviceList, DateTime startDate, DateTime endDate, bool includeAllImported);
        /// <summary>
        /// imported is an int rather than a bool, so it can carry more than two states. The
        /// free-text description is passed alongside it.
        /// </summary>
        int UpdateMovimentFromDeviceImportStatus(Guid idMovimentsFromDevice, int imported, string description);
    }
}
