/*
 * Imports device punch records, either from a staging list read through the movement repository or
 * by parsing a tab- or space-separated text export, and saves the selected ones as movements.
 * SynchronizeAndSave rejects empty input, checks a license cap, writes one audit entry for the run
 * and then hands each row to ProcessSelectedRow. That method resolves the employee, skips
 * duplicates, audits and writes the movement, and tallies the outcome in a
 * DeviceMovementSyncResult shared across the run. Device lookups are cached in a dictionary that
 * lives only for one call. Staging rows get their import status written back to the repository,
 * while file rows only get it set in memory.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.ViewModels;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace track.application.Logic
{
    /// <summary>
    /// Holds only the logic context, so all per-run state lives in locals and the result object and
    /// does not carry over between calls.
    /// </summary>
    public sealed class DeviceMovementSyncService
    {
        private readonly ILogicContext _logic;

        public DeviceMovementSyncService(ILogicContext logic)
        {
            _logic = logic;
        }

        /// <summary>
        /// Passes the arguments straight to the repository, which does all the filtering,
        /// includeAllImported included.
        /// </summary>
        public List<DeviceMovementSyncRowVm> GetStagingMovements(List<Guid> deviceIds, DateTime startDate, DateTime endDate, bool includeAllImported)
        {
            return _logic.MovementRepository.GetDeviceMovementSyncList(deviceIds, startDate, endDate, includeAllImported);
        }

        /// <summary>
        /// Blank text or a null device gives an empty result with no rows and no error flag. A line
        /// that fails to parse sets HasLineErrors but does not stop the loop, so one result can
        /// hold both rows and the error flag.
        /// </summary>
        public DeviceMovementFileParseResult ParseImportFile(string fileText, DeviceDto sourceDevice)
        {
            DeviceMovementFileParseResult parseResult = new DeviceMovementFileParseResult();
            if (string.IsNullOrWhiteSpace(fileText) || sourceDevice == null)
            {
                return parseResult;
            }

            Guid deviceType = sourceDevice.Type;
            int lineNumber = 0;

            using (StringReader reader = new StringReader(fileText))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    lineNumber++;
                    if (IsFileHeaderLine(lineNumber, deviceType))
                    {
                        continue;
                    }

                    // A blank line in the middle of the text also fails here and sets
                    // HasLineErrors.
                    if (!TryParseFileLine(line, deviceType, out DeviceMovementSyncRowVm row))
                    {
                        parseResult.HasLineErrors = true;
                        continue;
                    }

                    // Parsed rows carry no device, so every row is attributed to sourceDevice.
                    // FromStaging false means there is no staging record to update later.
                    row.IdDevices = sourceDevice.IdDevices;
                    row.DeviceName = sourceDevice.Name ?? string.Empty;
                    row.FromStaging = false;
                    parseResult.Rows.Add(row);
                }
            }

            return parseResult;
        }

        public DeviceMovementSyncResult SynchronizeAndSave(
            IReadOnlyList<DeviceMovementSyncRowVm> selectedRows,
            bool fromStaging,
            string applicationName)
        {
            // Each early return leaves all counters at zero and only sets Message.
            DeviceMovementSyncResult result = new DeviceMovementSyncResult();

            if (selectedRows == null || selectedRows.Count == 0)
            {
                result.Message = Resx.ThereAreNoDataToSynchronize;
                return result;
            }

            // The limit is checked once before any row is processed, so movements saved during
            // this run are not rechecked against it.
            if (IsMovementLicenseLimitReached())
            {
                result.LicenseBlocked = true;
                result.Message = Resx.ThisLicenseHasReachedTheLimitOfAllowedMovesCanNotAddMore;
                return result;
            }

            // Without logged-in user details the audits are still written, under Guid.Empty.
            Guid userId = _logic.EmployeeDetails?.User?.IdUsers ?? Guid.Empty;
            string appName = string.IsNullOrWhiteSpace(applicationName) ? string.Empty : applicationName;

            AuditSyncStart(selectedRows, userId, appName);

            // The cache is shared by every row, so each distinct device id is fetched at most once
            // per call. A null lookup result is cached as well.
            Dictionary<Guid, DeviceDto> deviceCache = new Dictionary<Guid, DeviceDto>();

            foreach (DeviceMovementSyncRowVm row in selectedRows)
            {
                ProcessSelectedRow(row, fromStaging, userId, appName, deviceCache, result);
            }

            result.Message = BuildResultMessage(result);
            return result;
        }

        private void ProcessSelectedRow(
            DeviceMovementSyncRowVm row,
            bool fromStaging,
            Guid userId,
            string applicationName,
            Dictionary<Guid, DeviceDto> deviceCache,
            DeviceMovementSyncResult result)
        {
            // Parsing is tried with the invariant culture, then the current one. If both fail,
            // TryParse leaves enrollNumber at 0 and the employee lookup still runs with 0.
            if (!int.TryParse(row.DwEnrollNumber, NumberStyles.Integer, CultureInfo.InvariantCulture, out int enrollNumber))
            {
                int.TryParse(row.DwEnrollNumber, NumberStyles.Integer, CultureInfo.CurrentCulture, out enrollNumber);
            }

            EmployeeDto employee = _logic.EmployeeRepository.GetEmployeeByAnyNumber(enrollNumber, false);
            // A missing employee is counted, and a staging row is marked 0 with the reason text. A
            // file row is left unchanged.
            if (employee == null)
            {
                result.MissingEmployee++;
                if (fromStaging)
                {
                    UpdateStaging(row, 0, Resx.HaveSomeEmployeesNumbersDoesntExistInTimeTrack);
                }
                return;
            }

            // A blank work code becomes "0" first. On an exclusive-task device, any code the
            // helper does not accept as a work-code movement, "0" included if it is rejected, is
            // replaced by "11".
            string workCode = string.IsNullOrWhiteSpace(row.DwWorkCode) ? "0" : row.DwWorkCode.Trim();
            DeviceDto device = GetDevice(row.IdDevices, deviceCache);

            if (device != null && device.ExclusiveTaskDevice && !DomainLogicHelper.IsWorkCodeMovement(workCode))
            {
                workCode = "11";
            }

            // The duplicate check is scoped to the row's device unless its id is empty or equals
            // AppIdentifiers.idDevices. In those cases null is passed and the repository gets no
            // device filter.
            Guid? deviceIdForDuplicateCheck = row.IdDevices != Guid.Empty && row.IdDevices != AppIdentifiers.idDevices
                ? (Guid?)row.IdDevices
                : null;

            // A duplicate is counted, and a staging row is marked imported (1) with the success
            // text. BuildResultMessage does not report Duplicates at all.
            if (_logic.MovementRepository.GetByEmployeeAndDate(employee.IdEmployees, row.DwDate, false, deviceIdForDuplicateCheck) != null)
            {
                result.Duplicates++;
                if (fromStaging)
                {
                    UpdateStaging(row, 1, Resx.MovementImportedSuccessfully);
                }
                return;
            }

            // Unparseable numeric fields become -1. Rows from a file already hold "-1" for
            // TnaEvent and for any mode their layout lacks.
            if (!int.TryParse(row.DwVerifyMode, NumberStyles.Integer, CultureInfo.InvariantCulture, out int verifyMode))
            {
                verifyMode = -1;
            }

            if (!int.TryParse(row.DwInOUTMode, NumberStyles.Integer, CultureInfo.InvariantCulture, out int inOutMode))
            {
                inOutMode = -1;
            }

            if (!int.TryParse(row.TnaEvent, NumberStyles.Integer, CultureInfo.InvariantCulture, out int tnaEvent))
            {
                tnaEvent = -1;
            }

            // The movement's door is the row's device Guid as text, not the row's DoorID field.
            string doorId = row.IdDevices.ToString();
            string deviceName = device?.Name ?? row.DeviceName;

            // The audit is written before the save, so an entry exists even when NewMoviment then
            // fails.
            AuditAddedMovement(deviceName, row.DwDate, row.DwEnrollNumber, userId, applicationName);

            bool ok = false;
            // Any exception from NewMoviment is logged and treated like a false return, so one bad
            // row does not abort the rows after it.
            try
            {
                ok = _logic.Core.NewMoviment(
                    doorId,
                    verifyMode,
                    row.DwDate,
                    enrollNumber,
                    inOutMode,
                    true,
                    workCode,
                    false,
                    tnaEvent,
                    employee.IdEmployees.ToString(),
                    employee.Name,
                    null,
                    null);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("DeviceMovementSyncService: NewMoviment failed.", ex);
                ok = false;
            }

            if (!ok)
            {
                result.Failed++;
                // The failure is logged at Info level with the date in a fixed invariant format,
                // so log lines look the same under any culture.
                AppLog.Log.Info(
                    "Could not add movement: device " + doorId + " enroll " + row.DwEnrollNumber +
                    " date " + row.DwDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) +
                    " workCode " + workCode);
                return;
            }

            result.Saved++;

            // Staging rows are persisted through UpdateStaging. File rows are only marked in
            // memory, so the caller's list shows their status.
            if (fromStaging)
            {
                UpdateStaging(row, 1, Resx.MovementImportedSuccessfully);
            }
            else
            {
                row.Imported = 1;
                row.Description = Resx.MovementImportedSuccessfully;
            }
        }

        /// <summary>
        /// An empty id returns null without a lookup and is not cached.
        /// </summary>
        private DeviceDto GetDevice(Guid deviceId, Dictionary<Guid, DeviceDto> cache)
        {
            if (deviceId == Guid.Empty)
            {
                return null;
            }

            if (cache.TryGetValue(deviceId, out DeviceDto cached))
            {
                return cached;
            }

            DeviceDto device = _logic.CrudService.Get<DeviceDto>(deviceId);
            cache[deviceId] = device;
            return device;
        }

        /// <summary>
        /// A row without a staging id is left unchanged both in the repository and in memory, since
        /// the in-memory update also comes after this return.
        /// </summary>
        private void UpdateStaging(DeviceMovementSyncRowVm row, int imported, string description)
        {
            if (row.IdMovimentsFromDevice == Guid.Empty)
            {
                return;
            }

            _logic.MovementRepository.UpdateMovimentFromDeviceImportStatus(row.IdMovimentsFromDevice, imported, description);
            row.Imported = imported;
            row.Description = description;
        }

        /// <summary>
        /// Only PARTNER and DEMO version types are capped, and missing permissions mean no cap. The
        /// comparison is strict: with a limit of 100, a count of 100 still allows syncing and 101
        /// blocks it.
        /// </summary>
        private bool IsMovementLicenseLimitReached()
        {
            var versionInfo = _logic.Parameters?.TimeTrackPermitions;
            if (versionInfo == null)
            {
                return false;
            }

            if (versionInfo.AppVersionType != Version.VersionType.PARTNER &&
                versionInfo.AppVersionType != Version.VersionType.DEMO)
            {
                return false;
            }

            int currentCount = _logic.MovementRepository.GetMovementCount();
            return currentCount > versionInfo.QuantMovsLimit;
        }

        private void AuditSyncStart(IReadOnlyList<DeviceMovementSyncRowVm> rows, Guid userId, string applicationName)
        {
            // Blank names are dropped and duplicates are compared case-insensitively, keeping the
            // first spelling. For example, "Door A", "door a" and "" give "Door A".
            var devices = rows
                .Select(r => r.DeviceName)
                .Where(name => !string.IsNullOrWhiteSpace(name))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            string deviceList = devices.Count == 0 ? string.Empty : string.Join(", ", devices);
            // If a language's resource string is missing, the ?? fallback formats an empty
            // template and that language's audit text is empty.
            string ptText = string.Format(CultureInfo.CurrentCulture, Shared.Rm_GetString("SyncDeviceMoves", "PT") ?? string.Empty, deviceList);
            string enText = string.Format(CultureInfo.CurrentCulture, Shared.Rm_GetString("SyncDeviceMoves", "EN") ?? string.Empty, deviceList);
            string frText = string.Format(CultureInfo.CurrentCulture, Shared.Rm_GetString("SyncDeviceMoves", "FR") ?? string.Empty, deviceList);
            string esText = string.Format(CultureInfo.CurrentCulture, Shared.Rm_GetString("SyncDeviceMoves", "ES") ?? string.Empty, deviceList);

            // There is one Action-type audit per run, holding all four language texts.
            _logic.Core.addSystemAudit(
                AppIdentifiers.idSystemAuditTypeAction,
                ptText,
                enText,
                frText,
                esText,
                userId,
                applicationName);
        }

        /// <summary>
        /// One Create-type audit is written per movement attempt, with the date in an invariant
        /// format and the raw enroll text rather than the parsed number.
        /// </summary>
        private void AuditAddedMovement(string deviceName, DateTime date, string enrollNumber, Guid userId, string applicationName)
        {
            string dateText = date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            string ptText = string.Format(CultureInfo.CurrentCulture, Shared.Rm_GetString("AddedMoveFromDeviceOnDateToEmployee", "PT") ?? string.Empty, deviceName, dateText, enrollNumber);
            string enText = string.Format(CultureInfo.CurrentCulture, Shared.Rm_GetString("AddedMoveFromDeviceOnDateToEmployee", "EN") ?? string.Empty, deviceName, dateText, enrollNumber);
            string frText = string.Format(CultureInfo.CurrentCulture, Shared.Rm_GetString("AddedMoveFromDeviceOnDateToEmployee", "FR") ?? string.Empty, deviceName, dateText, enrollNumber);
            string esText = string.Format(CultureInfo.CurrentCulture, Shared.Rm_GetString("AddedMoveFromDeviceOnDateToEmployee", "ES") ?? string.Empty, deviceName, dateText, enrollNumber);

            _logic.Core.addSystemAudit(
                AppIdentifiers.idSystemAuditTypeCreate,
                ptText,
                enText,
                frText,
                esText,
                userId,
                applicationName);
        }

        /// <summary>
        /// The summary line is always present. The reason lines are added only for missing
        /// employees or failures, and the success line only when something was saved. For example,
        /// Saved 3, MissingEmployee 1 and Failed 0 give four lines: the summary with 3, the reasons
        /// header, the missing-employee reason and the success line.
        /// </summary>
        private static string BuildResultMessage(DeviceMovementSyncResult result)
        {
            StringBuilder message = new StringBuilder();
            message.Append(Resx.SynchronizationCompletedFoundS);
            message.Append(' ');
            message.Append(result.Saved);
            message.Append(' ');
            message.Append(Resx.NewSMovementS);

            if (result.MissingEmployee > 0 || result.Failed > 0)
            {
                message.AppendLine();
                message.Append(Resx.SomeMovementsWereNotImportedAtSFollowingSReasonS);

                if (result.MissingEmployee > 0)
                {
                    message.AppendLine();
                    message.Append(" - ");
                    message.Append(Resx.HaveSomeEmployeesNumbersDoesntExistInTimeTrack);
                }

                if (result.Failed > 0)
                {
                    message.AppendLine();
                    message.Append(" - ");
                    message.Append(Resx.Error);
                }
            }

            if (result.Saved > 0)
            {
                message.AppendLine();
                message.Append(Resx.MovementsAddedSuccessfully);
            }

            return message.ToString();
        }

        private static bool IsFileHeaderLine(int lineNumber, Guid deviceType)
        {
            return lineNumber == 1 &&
                   (deviceType == AppIdentifiers.idDevicesTypeT58 || deviceType == AppIdentifiers.idDevicesTypeT53);
        }

        /// <summary>
        /// Any exception from indexing or conversion is caught and logged, and the method returns
        /// false with row left null.
        /// </summary>
        private static bool TryParseFileLine(string line, Guid deviceType, out DeviceMovementSyncRowVm row)
        {
            row = null;
            if (string.IsNullOrWhiteSpace(line))
            {
                return false;
            }

            try
            {
                // A line with no tab gives a single field, which selects the space-separated
                // layout below.
                string[] fields = line.Split(new[] { '\t' });
                int dwEnrollNumber;
                DateTime date;
                int dwVerifyMode = -1;
                int dwInOutMode = -1;
                string dwWorkCode = "0";

                if (fields.Length == 1)
                {
                    // In the space layout, field 1 is the date, field 2 the time and field 3 the
                    // enroll number. Field 0 is ignored and the modes stay -1. Split keeps empty
                    // entries, so repeated spaces shift these indexes.
                    string[] spaceFields = line.Split(' ');
                    dwEnrollNumber = Convert.ToInt32(spaceFields[3], CultureInfo.InvariantCulture);
                    date = Convert.ToDateTime(spaceFields[1] + " " + spaceFields[2], CultureInfo.CurrentCulture);
                }
                else if (deviceType == AppIdentifiers.idDevicesTypeT58)
                {
                    // The T58 columns are 2 enroll, 4 verify, 5 in/out and 6 date. Dates use the
                    // current culture, while numbers use the invariant one.
                    dwEnrollNumber = Convert.ToInt32(fields[2], CultureInfo.InvariantCulture);
                    dwInOutMode = Convert.ToInt32(fields[5], CultureInfo.InvariantCulture);
                    dwVerifyMode = Convert.ToInt32(fields[4], CultureInfo.InvariantCulture);
                    date = Convert.ToDateTime(fields[6], CultureInfo.CurrentCulture);
                }
                else if (deviceType == AppIdentifiers.idDevicesTypeT53)
                {
                    // The T53 columns are 2 enroll, 3 in/out, 4 verify and 5 date.
                    dwEnrollNumber = Convert.ToInt32(fields[2], CultureInfo.InvariantCulture);
                    dwInOutMode = Convert.ToInt32(fields[3], CultureInfo.InvariantCulture);
                    dwVerifyMode = Convert.ToInt32(fields[4], CultureInfo.InvariantCulture);
                    date = Convert.ToDateTime(fields[5], CultureInfo.CurrentCulture);
                }
                else
                {
                    // The default layout is 0 enroll, 1 date, 3 in/out, 4 verify and an optional 5
                    // work code, with column 2 unused. A line with fewer than five columns throws
                    // and is counted as a line error.
                    dwEnrollNumber = Convert.ToInt32(fields[0], CultureInfo.InvariantCulture);
                    date = Convert.ToDateTime(fields[1], CultureInfo.CurrentCulture);
                    dwInOutMode = Convert.ToInt32(fields[3], CultureInfo.InvariantCulture);
                    dwVerifyMode = Convert.ToInt32(fields[4], CultureInfo.InvariantCulture);
                    if (fields.Length > 5)
                    {
                        dwWorkCode = fields[5];
                    }
                }

                // Parsed numbers are stored back as invariant strings, and each parse gets a new
                // RowId. DoorID and TnaEvent are fixed at "-1". IdDevices and DeviceName are
                // filled in by ParseImportFile.
                row = new DeviceMovementSyncRowVm
                {
                    RowId = Guid.NewGuid(),
                    DwEnrollNumber = dwEnrollNumber.ToString(CultureInfo.InvariantCulture),
                    DwDate = date,
                    DwVerifyMode = dwVerifyMode.ToString(CultureInfo.InvariantCulture),
                    DwInOUTMode = dwInOutMode.ToString(CultureInfo.InvariantCulture),
                    DwWorkCode = dwWorkCode,
                    DoorID = "-1",
                    TnaEvent = "-1",
                    EventType = string.Empty,
                    Imported = 0,
                    FromStaging = false
                };

                return true;
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("DeviceMovementSyncService: could not parse file line.", ex);
                return false;
            }
        }
    }
}
