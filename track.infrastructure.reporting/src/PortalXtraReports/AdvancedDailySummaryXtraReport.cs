/*
 * Builds the advanced daily summary report. The constructor sets the display name. ApplyLayout
 * hands an optional override path, plus the default "advanced.daily-summary.repx" from the
 * advanced defaults directory, to TryApplyPortalLayout. AddData binds the prepared day-resume rows
 * and the start and end dates through a named ObjectDataSource.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DevExpress.DataAccess.ObjectBinding;
using track.application.Interfaces;
using track.application.ViewModels;

namespace track.infrastructure.reporting.PortalXtraReports
{
    /// <summary>
    /// Relatorio avancado diario com layout standalone.
    /// </summary>
    public sealed class AdvancedDailySummaryXtraReport : PortalXtraReportBase
    {
        public AdvancedDailySummaryXtraReport(ILogicContext logic) : base(logic)
        {
            DisplayName = "Relatório avançado - Diário";
        }

        /// <summary>
        /// Aplica layout .repx externo para este relatorio avancado.
        /// </summary>
        public void ApplyLayout(string overrideLayoutPath)
        {
            string defaultsDirectory = ResolveAdvancedReportDefaultsDirectory();
            // If no defaults directory resolves, the default layout path stays null, and only the
            // override path can supply a layout.
            string layoutPath = string.IsNullOrWhiteSpace(defaultsDirectory)
                ? null
                : Path.Combine(defaultsDirectory, "advanced.daily-summary.repx");

            TryApplyPortalLayout(overrideLayoutPath, layoutPath);
        }

        /// <summary>
        /// Popula datasource do relatorio com linhas ja preparadas e parametros de filtro.
        /// </summary>
        public void AddData(List<PortalReportingDayResumeRowViewModel> rows, DateTime startDate, DateTime endDate)
        {
            // Null rows become an empty list, so the report renders with no detail rows rather
            // than binding to null.
            ObjectDataSource objectDataSource = new ObjectDataSource
            {
                Name = "advancedDailySummaryObjectDataSource",
                DataSource = rows ?? new List<PortalReportingDayResumeRowViewModel>()
            };
            // The start and end filter dates are attached as named DateTime parameters on the data
            // source, not on the report.
            objectDataSource.Parameters.Add(new Parameter("startDate", typeof(DateTime), startDate));
            objectDataSource.Parameters.Add(new Parameter("endDate", typeof(DateTime), endDate));
            // Adding the data source to ComponentStorage keeps it as a component of the report,
            // and it also becomes the report's DataSource.
            ComponentStorage.Add(objectDataSource);
            DataSource = objectDataSource;
        }
    }
}
