/*
 * Reads and updates device data in SQL Server through GenericRepository. The query methods build
 * T-SQL text, run it with QueryCustom and copy the rows into lists. The update methods send
 * parameterized UPDATE statements through ExecuteCustom and report whether any row changed. Every
 * query skips soft-deleted rows by requiring deletedAt IS NULL on each table it reads. Methods
 * that take a device list return an empty list, without touching the database, when that list is
 * null or empty. The class holds no state beyond the shared repository, so calls need no
 * particular order.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using track.application.Dtos.Pages;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Enums;

namespace track.infrastructure.data.Repositories
{
    public class DeviceRepository(GenericRepository repository) : IDeviceRepository
    {
        private readonly GenericRepository _repository = repository;

        public List<DeviceDto> GetDeviceListDtoByUser(Guid idUsers)
        {
            // Returns the devices linked to the user through UsersDevices, ignoring soft-deleted
            // links and devices, sorted by name; a device linked by more than one active
            // UsersDevices row for the same user comes back once per row.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT d.*
                FROM Devices AS d
                JOIN UsersDevices AS ud ON d.idDevices = ud.idDevices
                WHERE d.deletedAt IS NULL AND ud.deletedAt IS NULL AND ud.idUsers = '{idUsers}'
                ORDER BY d.name";

            // The spread copies the rows from QueryCustom into a new List, so the caller gets a
            // fully read list.
            return [.. _repository.QueryCustom<DeviceDto>(sql)];
        }

        public List<DeviceDto> GetDeviceListDtoByUser(Guid idUsers, bool isAdmin)
        {
            // Admins get every non-deleted device with no UsersDevices join, so idUsers is ignored
            // for them; everyone else gets the same linked-device query as the single-argument
            // overload.
            var sql = isAdmin 
                ? @"
                    SELECT *
                    FROM Devices
                    WHERE deletedAt IS NULL
                    ORDER BY name"
                : $@"
                    SELECT d.*
                    FROM Devices d
                    JOIN UsersDevices ud ON d.idDevices = ud.idDevices
                    WHERE d.deletedAt IS NULL AND ud.deletedAt IS NULL AND ud.idUsers = '{idUsers}'
                    ORDER BY d.name";

            return [.. _repository.QueryCustom<DeviceDto>(sql)];
        }

        public List<CommandsDeviceDto> GetCommandsDeviceListDtoByDevice(List<Guid> idDeviceList, DateTime startDate, DateTime endDate, DeviceCommandsCompletionFilter completionFilter = DeviceCommandsCompletionFilter.All)
        {
            // Returning early also keeps an empty IN () list, which SQL Server rejects, out of the
            // query text.
            if (idDeviceList == null || idDeviceList.Count == 0)
            {
                return [];
            }

            // All, and any value not matched above, adds no condition on done, so both finished
            // and pending commands are returned.
            string doneClause = completionFilter switch
            {
                DeviceCommandsCompletionFilter.OnlyDone => " AND cd.done = 1 ",
                DeviceCommandsCompletionFilter.OnlyPending => " AND cd.done = 0 ",
                _ => " "
            };

            // SET DATEFORMAT ymd makes SQL Server read the date literals as year-month-day. The
            // range starts at midnight of startDate via .Date and ends at
            // AppConstants.GetEndDay(endDate). Rows come newest first, with the device name from
            // the inner join, which also drops commands of soft-deleted devices.
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT cd.*, d.name AS DeviceName
                FROM CommandsDevices cd
                INNER JOIN Devices d ON cd.idDevices = d.idDevices AND d.deletedAt IS NULL
                WHERE cd.deletedAt IS NULL
                    {doneClause}
                    AND cd.idDevices IN ({DomainLogicHelper.ListGuidToStringSql(idDeviceList)})
                    AND cd.createdAt BETWEEN '{DateTimeHelper.DateTimeToString(startDate.Date)}' AND '{DateTimeHelper.DateTimeToString(AppConstants.GetEndDay(endDate))}'
                ORDER BY cd.createdAt DESC;";

            return [.. _repository.QueryCustom<CommandsDeviceDto>(sql)];
        }

        public List<DeviceEventListRowDto> GetDeviceEventsForDevices(List<Guid> idDeviceList, DateTime startDate, DateTime endDate, int maxRows)
        {
            if (idDeviceList == null || idDeviceList.Count == 0)
            {
                return [];
            }

            // Row cap: zero or negative maxRows means 500, and anything else is limited to 5000,
            // so maxRows 10000 gives TOP (5000) and maxRows 200 gives TOP (200).
            int top = maxRows <= 0 ? 500 : Math.Min(maxRows, 5000);
            string start = DateTimeHelper.DateTimeToString(startDate.Date);
            string end = DateTimeHelper.DateTimeToString(AppConstants.GetEndDay(endDate));

            // Events without an eventTime are filtered and sorted by createdAt instead; TOP
            // applies after ORDER BY, so the cap keeps the newest rows.
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT TOP ({top})
                    de.id,
                    de.idDevices,
                    de.eventTime,
                    de.pin,
                    de.cardNo,
                    de.eventAddr,
                    de.doorId,
                    de.eventCode,
                    de.inOutStatus,
                    de.verifyType,
                    de.deviceRecordIndex,
                    de.workCode,
                    de.maskFlag,
                    de.temperature,
                    de.source,
                    de.createdAt,
                    d.name AS DeviceName
                FROM DeviceEvents de
                INNER JOIN Devices d ON de.idDevices = d.idDevices AND d.deletedAt IS NULL
                WHERE de.deletedAt IS NULL
                    AND de.idDevices IN ({DomainLogicHelper.ListGuidToStringSql(idDeviceList)})
                    AND (
                        (de.eventTime IS NOT NULL AND de.eventTime BETWEEN '{start}' AND '{end}')
                        OR (de.eventTime IS NULL AND de.createdAt BETWEEN '{start}' AND '{end}')
                    )
                ORDER BY ISNULL(de.eventTime, de.createdAt) DESC;";

            return [.. _repository.QueryCustom<DeviceEventListRowDto>(sql)];
        }

        /// <summary>
        /// One row per employee and device where they are enrolled (<c>UsersInDevice</c>), with display name and department for the selected terminals.
        /// </summary>
        public List<EmployeesByTerminalConsultRowDto> GetEmployeesByTerminalConsult(List<Guid> idDeviceList)
        {
            if (idDeviceList == null || idDeviceList.Count == 0)
            {
                return [];
            }

            // Only devices whose type matches one of these two identifiers get a Doors list; any
            // other type gets an empty string.
            string inboType = AppIdentifiers.idDevicesTypeZKInbio.ToString();
            string zkType = AppIdentifiers.idDevicesTypeZKC3.ToString();

            // Each enrollment row becomes one result row, and the LEFT JOIN keeps employees
            // without an active department, reported with an empty name. doorsInBio is matched per
            // door against fixed value lists: door 1 matches odd values, door 2 matches 2, 3, 6,
            // 7, 10, 11, 14, 15, and so on, so doorsInBio 5 lists doors 1 and 3. FOR XML PATH
            // joins ', name' pieces and STUFF removes the first two characters. A blank door name
            // shows as P plus its number, and '1' and '01' are treated alike.
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT
                    e.idEmployees AS IdEmployees,
                    e.number AS EmployeeNumber,
                    e.name AS Name,
                    ISNULL(dep.name, '') AS DepartmentName,
                    d.idDevices AS IdDevices,
                    d.name AS DeviceName,
                    ISNULL(uid.doorsInBio, 0) AS DoorsInBio,
                    CASE
                        WHEN d.type IN ('{inboType}', '{zkType}') THEN ISNULL((
                            STUFF((
                                SELECT ', ' + ISNULL(NULLIF(LTRIM(RTRIM(dic.doorName)), ''), 'P' + dic.doorNumber)
                                FROM DevicesInbioConfigurations dic
                                WHERE dic.deletedAt IS NULL
                                  AND dic.idDevices = d.idDevices
                                  AND (
                                        (dic.doorNumber IN ('1', '01') AND uid.doorsInBio IN (1, 3, 5, 7, 9, 11, 13, 15))
                                     OR (dic.doorNumber IN ('2', '02') AND uid.doorsInBio IN (2, 3, 6, 7, 10, 11, 14, 15))
                                     OR (dic.doorNumber IN ('3', '03') AND uid.doorsInBio IN (4, 5, 6, 7, 12, 13, 14, 15))
                                     OR (dic.doorNumber IN ('4', '04') AND uid.doorsInBio IN (8, 9, 10, 11, 12, 13, 14, 15))
                                      )
                                ORDER BY
                                    CASE dic.doorNumber
                                        WHEN '1' THEN 1 WHEN '01' THEN 1
                                        WHEN '2' THEN 2 WHEN '02' THEN 2
                                        WHEN '3' THEN 3 WHEN '03' THEN 3
                                        WHEN '4' THEN 4 WHEN '04' THEN 4
                                        ELSE 99
                                    END
                                FOR XML PATH(''), TYPE
                            ).value('.', 'NVARCHAR(MAX)'), 1, 2, '')
                        ), '')
                        ELSE ''
                    END AS Doors
                FROM UsersInDevice uid
                INNER JOIN Employees e
                    ON e.idEmployees = uid.Id_Employees
                   AND e.deletedAt IS NULL
                LEFT JOIN Department dep
                    ON dep.idDepartment = e.idDepartment
                   AND dep.deletedAt IS NULL
                INNER JOIN Devices d
                    ON d.idDevices = uid.Id_Device
                   AND d.deletedAt IS NULL
                WHERE uid.deletedAt IS NULL
                  AND uid.Id_Device IN ({DomainLogicHelper.ListGuidToStringSql(idDeviceList)})
                ORDER BY d.name, e.number, uid.doorsInBio;";

            return [.. _repository.QueryCustom<EmployeesByTerminalConsultRowDto>(sql)];
        }

        public List<CommandsDeviceDto> GetCommandsDeviceDtoByDevice(Guid idDevice, bool all)
        {
            // With all false, only commands that are not done and whose updatedAt is null or more
            // than 600 seconds before the local DateTime.Now are returned; with all true, every
            // non-deleted command of the device is returned whatever its state.
            var notInProgress = all
                ? ""
                : $" AND done = 0 AND (updatedAt IS NULL OR updatedAt < '{DateTimeHelper.DateTimeToString(DateTime.Now.AddSeconds(-600))}') ";

            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM CommandsDevices 
                WHERE deletedAt IS NULL 
                AND idDevices = '{idDevice}' {notInProgress};";

            return [.. _repository.QueryCustom<CommandsDeviceDto>(sql)];
        }

        /// <summary>
        /// Actualización ligera: solo <c>updatedAt</c> del equipo.
        /// </summary>
        public bool UpdateDeviceLastCommunication(Guid idDevice, DateTime updatedAt)
        {
            // Only updatedAt is written. The parameters keep the values out of the SQL text, and a
            // missing or soft-deleted device yields false because no row is affected.
            const string sql = @"
                UPDATE Devices
                SET updatedAt = @UpdatedAt
                WHERE idDevices = @IdDevices
                  AND deletedAt IS NULL;";

            return _repository.ExecuteCustom(sql, new { UpdatedAt = updatedAt, IdDevices = idDevice }) > 0;
        }

        /// <summary>
        /// Actualiza la versión de firmware del equipo (columna <c>pushVersion</c>).
        /// </summary>
        public bool UpdateDevicePushVersion(Guid idDevice, string pushVersion, DateTime updatedAt)
        {
            // Writes pushVersion and updatedAt together, with the same true/false rule as
            // UpdateDeviceLastCommunication.
            const string sql = @"
                UPDATE Devices
                SET pushVersion = @PushVersion,
                    updatedAt = @UpdatedAt
                WHERE idDevices = @IdDevices
                  AND deletedAt IS NULL;";

            return _repository.ExecuteCustom(sql, new
            {
                PushVersion = pushVersion,
                UpdatedAt = updatedAt,
                IdDevices = idDevice
            }) > 0;
        }

        /// <summary>
        /// Updates device monitoring metadata in a single statement (last communication, IP address, push version and biometric fields).
        /// </summary>
        public bool UpdateDeviceMonitorFields(
            Guid idDevices,
            DateTime lastCommunication,
            DateTime updatedAt,
            string ipAddress = null,
            string pushVersion = null,
            string multiBioData = null,
            string multiBioPhoto = null,
            string multiBioVersion = null,
            bool? dateFmtFunOn = null)
        {
            // lastCommunication and updatedAt are always written; each optional argument adds its
            // own SET clause and parameter only when it is given.
            var sets = new List<string>
            {
                "lastCommunication = @LastCommunication",
                "updatedAt = @UpdatedAt"
            };

            var parameters = new DynamicParameters();
            parameters.Add("LastCommunication", lastCommunication);
            parameters.Add("UpdatedAt", updatedAt);
            parameters.Add("IdDevices", idDevices);

            // Null and empty strings both mean leave the column as it is, so these string columns
            // cannot be cleared through this method.
            if (!string.IsNullOrEmpty(ipAddress))
            {
                sets.Add("ipAddress = @IpAddress");
                parameters.Add("IpAddress", ipAddress);
            }

            if (!string.IsNullOrEmpty(pushVersion))
            {
                sets.Add("pushVersion = @PushVersion");
                parameters.Add("PushVersion", pushVersion);
            }

            if (!string.IsNullOrEmpty(multiBioData))
            {
                sets.Add("multiBioData = @MultiBioData");
                parameters.Add("MultiBioData", multiBioData);
            }

            if (!string.IsNullOrEmpty(multiBioPhoto))
            {
                sets.Add("multiBioPhoto = @MultiBioPhoto");
                parameters.Add("MultiBioPhoto", multiBioPhoto);
            }

            if (!string.IsNullOrEmpty(multiBioVersion))
            {
                sets.Add("multiBioVersion = @MultiBioVersion");
                parameters.Add("MultiBioVersion", multiBioVersion);
            }

            // The flag is nullable so that false is still written; only null leaves dateFmtFunOn
            // untouched.
            if (dateFmtFunOn.HasValue)
            {
                sets.Add("dateFmtFunOn = @DateFmtFunOn");
                parameters.Add("DateFmtFunOn", dateFmtFunOn.Value);
            }

            // Example: with only ipAddress given, the statement becomes UPDATE Devices SET
            // lastCommunication = @LastCommunication, updatedAt = @UpdatedAt, ipAddress =
            // @IpAddress WHERE idDevices = @IdDevices AND deletedAt IS NULL.
            var sql = new StringBuilder();
            sql.Append("UPDATE Devices SET ");
            sql.Append(string.Join(", ", sets));
            sql.Append(" WHERE idDevices = @IdDevices AND deletedAt IS NULL");

            // True when at least one row matched, so false means the device does not exist or is
            // soft-deleted.
            int affectedRows = _repository.ExecuteCustom(sql.ToString(), parameters);
            return affectedRows > 0;
        }
    }
}
