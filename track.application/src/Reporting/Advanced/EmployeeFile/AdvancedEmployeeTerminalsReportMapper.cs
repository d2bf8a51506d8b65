/*
 * Produces one report row per employee-terminal record for the given employees. Each row gets the
 * employee identity from shared display and photo maps and a device name resolved by id from the
 * device table. It also gets the text form of each credential flag held on that terminal and the
 * last movement date. Rows are sorted by employee number, then by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    public static class AdvancedEmployeeTerminalsReportMapper
    {
        public static List<TerminalsRowViewModel> Map(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds)
        {
            List<TerminalsRowViewModel> rows = new List<TerminalsRowViewModel>();
            if (employeeIds.Count == 0)
            {
                return rows;
            }

            Dictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap =
                AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
            Dictionary<Guid, byte[]?> photoByEmployeeId =
                AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);
            List<EmployeeTerminalReportRow> raw =
                AdvancedEmployeeFileReportDataLoader.LoadTerminals(logic, employeeIds);
            // The device table is fetched once and searched per record on IdDevices. A device with
            // a null Name shows as an empty string.
            List<track.domain.Entities.DeviceDto> devices = logic.AuxiliarTables.Devices;

            foreach (EmployeeTerminalReportRow item in raw)
            {
                TerminalsRowViewModel row = CreateRow(item.IdEmployee, employeeDisplayMap, photoByEmployeeId);
                row.DeviceName = AdvancedEmployeeReportMapperHelper.LookupName(
                    devices,
                    d => d.IdDevices,
                    d => d.Name ?? string.Empty,
                    item.IdDevice);
                // All seven credential flags go through the same FormatBool helper, so they share
                // one text form.
                row.HasPassword = AdvancedEmployeeReportMapperHelper.FormatBool(item.HasPassword);
                row.HasCard = AdvancedEmployeeReportMapperHelper.FormatBool(item.HasCard);
                row.HasFingerPrint = AdvancedEmployeeReportMapperHelper.FormatBool(item.HasFingerPrint);
                row.HasFace = AdvancedEmployeeReportMapperHelper.FormatBool(item.HasFace);
                row.HasPalm = AdvancedEmployeeReportMapperHelper.FormatBool(item.HasPalm);
                row.HasFaceVisibleLight = AdvancedEmployeeReportMapperHelper.FormatBool(item.HasFaceVisibleLight);
                row.HasBiophoto = AdvancedEmployeeReportMapperHelper.FormatBool(item.HasBiophoto);
                // A missing last movement gives an empty string rather than a formatted default
                // date. Only a present value reaches FormatDate.
                row.LastMovementDate = item.LastMovementDate.HasValue
                    ? AdvancedEmployeeReportMapperHelper.FormatDate(item.LastMovementDate.Value)
                    : string.Empty;
                rows.Add(row);
            }

            // Stable ordering keeps one employee's terminals in loader order. Name ties are broken
            // ignoring case in the current culture.
            return rows
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Makes a blank terminal row and fills only the identity fields; Map sets the rest.
        /// </summary>
        private static TerminalsRowViewModel CreateRow(
            Guid employeeId,
            IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<Guid, byte[]?> photoByEmployeeId)
        {
            TerminalsRowViewModel row = new TerminalsRowViewModel();
            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
            return row;
        }
    }
}
