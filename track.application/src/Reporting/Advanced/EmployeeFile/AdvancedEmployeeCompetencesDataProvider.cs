/*
 * Serves the competences report. The provider resolves employee ids from the filters and passes
 * them to the mapper. The mapper loads display data, photos and skill records for those ids. It
 * makes one row per skill record, holding the employee identity, the skill name from the auxiliary
 * skills table and a formatted end date. The rows are sorted by employee number and then by name
 * before being returned, boxed, in a completed task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;
using track.domain.Entities;

namespace track.application.Reporting.Advanced.EmployeeFile
{
    /// <summary>
    /// Provider do relatório de competências do funcionário.
    /// </summary>
    public sealed class AdvancedEmployeeCompetencesDataProvider : IAdvancedReportDataProvider
    {
        /// <summary>
        /// Chave do relatório.
        /// </summary>
        public string ReportKindKey {
            get { return "employee-competences"; }
        }

        /// <summary>
        /// Nome exibido.
        /// </summary>
        public string DisplayName {
            get { return "Ficha — Competências"; }
        }

        /// <summary>
        /// Tipo da ViewModel.
        /// </summary>
        public Type ViewModelType {
            // Matches the element type of the list built by
            // AdvancedEmployeeCompetencesReportMapper.Map, which is the object the task carries.
            get { return typeof(CompetencesRowViewModel); }
        }

        /// <summary>
        /// Busca os dados.
        /// </summary>
        /// <param name="filters">Filtros.</param>
        /// <param name="logic">Logic.</param>
        /// <returns>Dados.</returns>
        public Task<object> GetDataAsync(AdvancedReportFilterContext filters, ILogicContext logic)
        {
            // Everything here runs synchronously before the task is created, so a failure in
            // resolving or mapping throws out of this call itself.
            List<Guid> employeeIds =
                AdvancedEmployeeReportMapperHelper.ResolveEmployeeIds(filters, logic);

            // Boxed as object; callers cast it back to List<CompetencesRowViewModel>.
            Task<object> result = Task.FromResult<object>(
                AdvancedEmployeeCompetencesReportMapper.Map(logic, employeeIds));

            return result;
        }
    }

    /// <summary>
    /// Mapper de competências do funcionário.
    /// </summary>
    public static class AdvancedEmployeeCompetencesReportMapper
    {
        /// <summary>
        /// Mapeia as competências.
        /// </summary>
        /// <param name="logic">Logic.</param>
        /// <param name="employeeIds">Ids.</param>
        /// <returns>Linhas.</returns>
        public static List<CompetencesRowViewModel> Map(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds)
        {
            List<CompetencesRowViewModel> result = new List<CompetencesRowViewModel>();

            // No ids means no skill, photo or display loads are made, and the empty list is
            // returned as is.
            if (employeeIds.Count == 0) {
                return result;
            }

            Dictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap =
                AdvancedEmployeeReportMapperHelper.BuildEmployeeDisplayMap(logic, employeeIds);

            Dictionary<Guid, byte[]> photoByEmployeeId =
                AdvancedEmployeeReportMapperHelper.LoadEmployeePhotos(logic, employeeIds);

            List<EmployeeSkillDto> skills =
                AdvancedEmployeeFileReportDataLoader.LoadSkills(logic, employeeIds);

            // Skill names come from this list, matched on IdSkill; a null Name becomes an empty
            // string.
            List<SkillDto> auxiliarSkills = logic.AuxiliarTables.Skills;

            // Each skill record becomes one row, so employees without skills produce no rows in
            // this report.
            foreach (EmployeeSkillDto item in skills) {
                CompetencesRowViewModel row = CreateRow(
                    item.IdEmployee,
                    employeeDisplayMap,
                    photoByEmployeeId);

                row.CompetenceName = AdvancedEmployeeReportMapperHelper.LookupName(
                    auxiliarSkills,
                    entity => entity.IdSkill,
                    entity => entity.Name ?? string.Empty,
                    item.IdSkill);

                // Only the end date is shown for a skill, and DateEnd is the field read for it.
                row.EndDate = AdvancedEmployeeReportMapperHelper.FormatDate(item.DateEnd);

                result.Add(row);
            }

            // OrderBy is stable, so one employee's several skills keep the loader's order under
            // equal number and name.
            return result
                .OrderBy(row => row.EmployeeNumber)
                .ThenBy(row => row.EmployeeName, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Shares the identity step with every record through ApplyEmployeeIdentity, reading the
        /// maps built once in Map.
        /// </summary>
        private static CompetencesRowViewModel CreateRow(
            Guid employeeId,
            IReadOnlyDictionary<Guid, AdvancedEmployeeReportMapperHelper.EmployeeDisplayInfo> employeeDisplayMap,
            IReadOnlyDictionary<Guid, byte[]> photoByEmployeeId)
        {
            CompetencesRowViewModel row = new CompetencesRowViewModel();

            AdvancedEmployeeReportMapperHelper.ApplyEmployeeIdentity(
                row,
                employeeId,
                employeeDisplayMap,
                photoByEmployeeId);

            return row;
        }
    }
}
