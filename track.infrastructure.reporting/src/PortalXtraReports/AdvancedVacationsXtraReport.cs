/*
 * Portal vacations report bound to an in-memory list of employee view models through an
 * ObjectDataSource. The period's start and end dates are carried as typed parameters of that data
 * source. ApplyLayout passes the caller's override path together with a fallback file named
 * advanced.vacations.repx. That file sits in the defaults directory resolved by
 * ResolveAdvancedReportDefaultsDirectory.
 */
using DevExpress.DataAccess.ObjectBinding;
using System.Collections.Generic;
using System;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced;
using IOPath = System.IO.Path;

namespace track.infrastructure.reporting.PortalXtraReports
{
    /// <summary>
    /// Relatório de férias (categoria «Relatórios Avançados» no portal).
    /// Usa como alternativa o ficheiro <c>advanced.vacations.repx</c> da pasta de relatórios por defeito.
    /// </summary>
    public sealed class AdvancedVacationsXtraReport : PortalXtraReportBase
    {
        public AdvancedVacationsXtraReport(ILogicContext logic)
            : base(logic)
        {
            DisplayName = "Relatório avançado - Férias";
        }

        /// <summary>
        /// Carrega o layout, com o repx por defeito como alternativa.
        /// </summary>
        public void ApplyLayout(string overrideLayoutPath)
        {
            string defaultsDir = ResolveAdvancedReportDefaultsDirectory();
            // When the defaults directory resolves to blank, the fallback is null, and
            // TryApplyPortalLayout receives only the override path.
            string embedded = string.IsNullOrWhiteSpace(defaultsDir)
                ? null
                : IOPath.Combine(defaultsDir, "advanced.vacations.repx");
            TryApplyPortalLayout(overrideLayoutPath, embedded);
        }

        public void AddData(List<AdvancedVacationsEmployeeReportViewModel> rows, DateTime startDate, DateTime endDate)
        {
            // A null rows list is replaced with an empty one, so the report binds to zero rows
            // instead of a null source.
            ObjectDataSource objectDataSource = new ObjectDataSource
            {
                Name = "advancedVacationsObjectDataSource",
                DataSource = rows ?? new List<AdvancedVacationsEmployeeReportViewModel>()
            };

            // Both dates are attached as DateTime parameters of the object data source, not as
            // report parameters.
            objectDataSource.Parameters.Add(new Parameter("startDate", typeof(DateTime), startDate));

            objectDataSource.Parameters.Add(new Parameter("endDate", typeof(DateTime), endDate));

            // No DataMember is set, so the list itself is the bound data.
            ComponentStorage.Add(objectDataSource);
            DataSource = objectDataSource;
        }
    }
}
