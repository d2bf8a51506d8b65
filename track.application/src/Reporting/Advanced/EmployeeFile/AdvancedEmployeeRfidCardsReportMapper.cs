/*
 * Builds one row per RFID card belonging to the selected employees. Cards are loaded separately
 * from a card-to-employee map, and a card is reported only when that map names its owner; the
 * owner's identity and photo then fill the row. The card profile name comes from every card
 * profile read through the CRUD service in ascending name order. The remaining columns copy card
 * fields, with null strings shown as empty. The rows are sorted by employee number and name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.application.Models;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    /// <summary>
    /// Mapeia RfidCardDto para a view model de cartões RFID do colaborador.
    /// </summary>
    public static class AdvancedEmployeeRfidCardsReportMapper
    {
        public static List<RfidCardsRowViewModel> Map(ILogicContext logic, IReadOnlyList<Guid> employeeIds)
        {
            var rows = new List<RfidCardsRowViewModel>();
            // An empty id list returns an empty list before any card, map or profile is read.
            if (employeeIds.Count == 0)
                return rows;

            var employeeDisplayMap = AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);
            var photoByEmployeeId = AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);
            var items = AdvancedEmployeeFileReportDataLoader.LoadRfidCards(logic, employeeIds);
            var employeeIdByCardId = AdvancedEmployeeFileReportDataLoader.BuildRfidCardEmployeeMap(logic, employeeIds);
            // Profiles are read once per call, not once per card, and each row searches them by
            // id.
            var cardProfiles = logic.CrudService.GetAll<track.domain.Entities.CardProfileDto>(CrudOrderBy.Ascending(nameof(track.domain.Entities.CardProfileDto.Name)));

            foreach (var item in items)
            {
                // A card with no entry in the map is skipped without error, so there can be fewer
                // rows than loaded cards.
                if (!employeeIdByCardId.TryGetValue(item.IdRfidCards, out var employeeId))
                    continue;

                var row = CreateRow(employeeId, employeeDisplayMap, photoByEmployeeId);
                row.OriginalNumber = item.OriginalNumber ?? string.Empty;
                row.ConvertedNumber = item.Number ?? string.Empty;
                // CustomID is written with its plain ToString, with no explicit format.
                row.InternalNumber = item.CustomID.ToString();
                row.Active = AdvancedEmployeeReportMapperHelper.FormatBool(item.Active);
                row.CardProfileName = AdvancedEmployeeReportMapperHelper.LookupName(
                    cardProfiles,
                    p => p.IdCardProfile,
                    p => p.Name ?? string.Empty,
                    item.IdCardProfile ?? Guid.Empty);
                row.FacilityCode = item.FacilityCode ?? string.Empty;
                row.DesfireInput = item.DesfireInput ?? string.Empty;
                row.IntegrationNumber = item.NumberIntegration ?? string.Empty;
                rows.Add(row);
            }

            // The stable sort keeps each employee's cards in load order. Equal numbers are ordered
            // by name, ignoring case, in the current culture.
            return rows
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Sets only the employee columns. The card columns are filled by Map.
        /// </summary>
        private static RfidCardsRowViewModel CreateRow(
            Guid employeeId,
            IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<Guid, byte[]> photoByEmployeeId)
        {
            var row = new RfidCardsRowViewModel();
            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(row, employeeId, employeeDisplayMap, photoByEmployeeId);
            return row;
        }
    }
}
