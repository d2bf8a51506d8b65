/*
 * Builds the advanced absences report for each employee. The constructor sets the display name,
 * and ApplyLayout loads the .repx layout by passing an optional override path and the default file
 * from the advanced defaults directory to TryApplyPortalLayout. AddData then binds rows that are
 * already prepared, along with the filter's start and end dates, through a named ObjectDataSource.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DevExpress.DataAccess.ObjectBinding;
using track.application.Interfaces;
using track.application.ViewModels.Reporting.Advanced;

namespace track.infrastructure.reporting.PortalXtraReports
{
    /// <summary>
    /// Relatorio avancado de ausencias por funcionario com layout standalone.
    /// </summary>
    public sealed class AdvancedAbsencesXtraReport : PortalXtraReportBase
    {
        public AdvancedAbsencesXtraReport(ILogicContext logic) : base(logic)
        {
            DisplayName = "Relatório avançado - Ausências";
        }

        /// <summary>
        /// Aplica layout .repx externo para este relatorio avancado.
        /// </summary>
        public void ApplyLayout(string overrideLayoutPath)
        {
            string defaultsDirectory = ResolveAdvancedReportDefaultsDirectory();
            // If no defaults directory resolves, the default path is null, so TryApplyPortalLayout
            // receives only the override path as a usable layout.
            string layoutPath = string.IsNullOrWhiteSpace(defaultsDirectory)
                ? null
                : Path.Combine(defaultsDirectory, "advanced.absences.repx");

            TryApplyPortalLayout(overrideLayoutPath, layoutPath);
        }

        /// <summary>
        /// Popula datasource do relatorio com linhas ja preparadas e parametros de filtro.
        /// </summary>
        public void AddData(List<AdvancedAbsencesEmployeeReportViewModel> rows, DateTime startDate, DateTime endDate)
        {
            // A null rows argument is replaced by an empty list, so the report binds to zero rows
            // instead of to null.
            ObjectDataSource objectDataSource = new ObjectDataSource
            {
                Name = "advancedAbsencesObjectDataSource",
                DataSource = rows ?? new List<AdvancedAbsencesEmployeeReportViewModel>()
            };
            // The date range is attached as named DateTime parameters on the data source itself,
            // not as report parameters.
            objectDataSource.Parameters.Add(new Parameter("startDate", typeof(DateTime), startDate));
            objectDataSource.Parameters.Add(new Parameter("endDate", typeof(DateTime), endDate));
            // The data source is registered in ComponentStorage as well as set as DataSource, so
            // it is held as a component of the report.
            ComponentStorage.Add(objectDataSource);
            DataSource = objectDataSource;
        }
    }
}
