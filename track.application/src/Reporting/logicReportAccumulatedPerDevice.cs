/*
 * Builds a per-device attendance table by pairing consecutive clock movements into entry and exit
 * rows. ConsultData fetches movement aggregates for each selected device and date range, then
 * walks them holding one pending movement. The next movement of the same employee on the same
 * calendar day closes it into a row with its duration; any other movement writes the pending one
 * as an unpaired row and takes its place. Devices that produced a row are also recorded in
 * selectedDevices. Both tables are recreated on each call and handed back through the ref
 * parameters, result also being the return value.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources;

namespace track.application.Reporting
    {
    public class logicReportAccumulatedPerDevice
        {

        /// <summary>
        /// selectedIdDevices must hold strings: entries that do not parse as a Guid are skipped,
        /// while a non-string element throws inside the try and ends the run with the rows built so
        /// far.
        /// </summary>
        public static DataTable ConsultData(ILogicContext pLogic, ArrayList selectedIdDevices, DateTime searchStart, DateTime searchStop, ref DataTable result, ref DataTable selectedDevices)
            {
            // Column order here must match the positional Rows.Add calls below; adding or moving a
            // column shifts every value after it.
            result = new DataTable();
            result.Columns.Add("idDevices", typeof(string));
            result.Columns.Add("deviceName", typeof(string));
            result.Columns.Add("idEmployee", typeof(string));
            result.Columns.Add("number", typeof(int));
            result.Columns.Add("name", typeof(string));
            result.Columns.Add("depName", typeof(string));
            result.Columns.Add("date", typeof(string));
            result.Columns.Add("weekDayName", typeof(string));
            result.Columns.Add("weekCalc", typeof(int));
            result.Columns.Add("movEntry1", typeof(string));
            result.Columns.Add("movExit1", typeof(string));
            result.Columns.Add("efectiveHours", typeof(string));
            result.Columns.Add("extraInfo", typeof(string));
            result.Columns.Add("efectiveMinutes", typeof(float));
            selectedDevices = new DataTable();
            selectedDevices.Columns.Add("idDevices", typeof(string));
            selectedDevices.Columns.Add("name", typeof(string));

            try
                {
                foreach (string deviceIdStr in selectedIdDevices)
                    {
                    if (Guid.TryParse(deviceIdStr, out Guid deviceId))
                        {
                        // One query per device, and the pending state below is reset for each, so
                        // a pair never spans two devices.
                        var aggregates = pLogic.MovementRepository.GetAggregateList(new track.application.Models.MovementAggregateFilter
                            {
                            DeviceIds = new List<Guid> { deviceId },
                            StartDate = searchStart,
                            EndDate = searchStop
                            });

                        // An empty previousEmployeeId means nothing is pending; otherwise
                        // currentMovementDate and currentAggregate describe the pending movement.
                        // The DateTime.Now value is overwritten by the first movement before any
                        // row reads it.
                        string previousEmployeeId = "";
                        DateTime currentMovementDate = DateTime.Now;
                        track.application.Dtos.Aggregates.MovementAggregateDto currentAggregate = null;

                        foreach (var agg in aggregates)
                            {
                            string employeeId = agg.Employee.IdEmployees.ToString();
                            DateTime movementDate = agg.Movement.Date;
                            string deviceName = agg.Device?.Name ?? "";
                            string emplNumber = agg.Employee.Number.ToString();
                            string emplName = agg.Employee.Name ?? "";
                            string depName = agg.Department?.Name ?? "";

                            if (previousEmployeeId == "")
                                {
                                currentMovementDate = movementDate;
                                previousEmployeeId = employeeId;
                                currentAggregate = agg;
                                }
                            else
                                {
                                // Pairing is positional: movements are taken in the order the
                                // repository returns them, so two pair only when adjacent, for the
                                // same employee and on the same date.
                                if (employeeId == previousEmployeeId && currentMovementDate.Date == movementDate.Date)
                                    {
                                    if (currentMovementDate.Date == movementDate.Date)
                                        {
                                        // Entry 08:15 and exit 12:45 give "04:30" in efectiveHours
                                        // and 270 in efectiveMinutes; the hh format drops whole
                                        // days, which cannot arise within one calendar date.
                                        var time = movementDate - currentMovementDate;
                                        result.Rows.Add(
                                            deviceIdStr, deviceName, employeeId,
                                            emplNumber, emplName, depName,
                                            movementDate.ToString("yyyy-MM-dd"),
                                            BusinessCalendarHelper.GetWeekDayName(movementDate, 0),
                                            BusinessCalendarHelper.GetWeekCalc(movementDate),
                                            currentMovementDate.ToString("HH:mm"),
                                            movementDate.ToString("HH:mm"),
                                            time.ToString(@"hh\:mm"),
                                            "",
                                            time.TotalMinutes
                                        );

                                        // The DataTable.Select lookup keeps each device to a
                                        // single row in selectedDevices; devices without movements
                                        // never get one.
                                        if (selectedDevices.Select(string.Format("idDevices = '{0}'", deviceIdStr)).Length == 0)
                                            selectedDevices.Rows.Add(deviceIdStr, deviceName);

                                        // Clearing the flag makes the next movement open a new
                                        // pair; currentAggregate is left stale but is read only
                                        // while a movement is pending.
                                        previousEmployeeId = "";
                                        }
                                    }
                                else
                                    {
                                    // A movement without a partner is written with an empty exit,
                                    // "00:00" and 0 minutes, using its own aggregate and date,
                                    // before the new movement becomes pending.
                                    result.Rows.Add(
                                        deviceIdStr,
                                        currentAggregate.Device?.Name ?? "",
                                        previousEmployeeId,
                                        currentAggregate.Employee.Number.ToString(),
                                        currentAggregate.Employee.Name ?? "",
                                        currentAggregate.Department?.Name ?? "",
                                        currentMovementDate.ToString("yyyy-MM-dd"),
                                        BusinessCalendarHelper.GetWeekDayName(currentMovementDate, 0),
                                        BusinessCalendarHelper.GetWeekCalc(currentMovementDate),
                                        currentMovementDate.ToString("HH:mm"),
                                        "",
                                        "00:00",
                                        "",
                                        0
                                    );

                                    if (selectedDevices.Select(string.Format("idDevices = '{0}'", deviceIdStr)).Length == 0)
                                        selectedDevices.Rows.Add(deviceIdStr, deviceName);

                                    currentMovementDate = movementDate;
                                    previousEmployeeId = employeeId;
                                    currentAggregate = agg;
                                    }
                                }
                            }

                        // A movement still pending when the device's list ends is written as
                        // unpaired; after a completed pair previousEmployeeId is empty, so no row
                        // is written twice.
                        if (previousEmployeeId != "" && currentAggregate != null)
                            {
                            result.Rows.Add(
                                deviceIdStr,
                                currentAggregate.Device?.Name ?? "",
                                previousEmployeeId,
                                currentAggregate.Employee.Number.ToString(),
                                currentAggregate.Employee.Name ?? "",
                                currentAggregate.Department?.Name ?? "",
                                currentMovementDate.ToString("yyyy-MM-dd"),
                                BusinessCalendarHelper.GetWeekDayName(currentMovementDate, 0),
                                BusinessCalendarHelper.GetWeekCalc(currentMovementDate),
                                currentMovementDate.ToString("HH:mm"),
                                "",
                                "00:00",
                                "",
                                0
                            );

                            if (selectedDevices.Select(string.Format("idDevices = '{0}'", deviceIdStr)).Length == 0)
                                selectedDevices.Rows.Add(deviceIdStr, currentAggregate.Device?.Name ?? "");
                            }
                        }
                    }
                }
            catch (Exception ex)
                {
                // Errors are only logged, so the caller receives whatever rows were added before
                // the failure.
                AppLog.Log.Error("", ex);
                }
            return result;
            }
        }
    }
