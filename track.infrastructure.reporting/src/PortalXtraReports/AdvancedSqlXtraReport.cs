/*
 * A Portal report whose rows come from a literal SQL query, run through a DevExpress
 * SqlDataSource. The constructor adds empty top margin, detail and bottom margin bands.
 * ApplyLayout loads a layout with no fallback file. AddData builds the data source, runs the
 * query, registers the source and binds it under a fixed query name.
 */
using DevExpress.DataAccess.Sql;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    /// <summary>
    /// Relatório avançado SQL com fonte de dados para o Designer do Portal.
    /// Regista um <see cref="SqlDataSource"/> com uma query literal.
    /// </summary>
    public sealed class AdvancedSqlXtraReport : PortalXtraReportBase
    {
        /// <summary>
        /// The query is registered under this name and DataMember is set to it, so the two must
        /// stay identical.
        /// </summary>
        private const string QueryName = "advancedSqlQuery";

        public AdvancedSqlXtraReport(ILogicContext logic)
            : base(logic)
        {
            DisplayName = "Relatório avançado - SQL";
            Bands.Add(new TopMarginBand());
            Bands.Add(new DetailBand());
            Bands.Add(new BottomMarginBand());
        }

        public void ApplyLayout(string overrideLayoutPath)
        {
            TryApplyPortalLayout(overrideLayoutPath, null);
        }

        public void AddData(string connectionString, string sqlQuery)
        {
            SqlDataSource ds = new SqlDataSource(AdvancedReportSqlConnectionHelper.BuildConnectionParameters(connectionString));
            // A null query is stored as an empty query text.
            ds.Queries.Add(new CustomSqlQuery(QueryName, sqlQuery ?? string.Empty));
            // Fill runs the query at once, so connection and SQL errors are raised here, before
            // the report is bound.
            ds.Fill();
            ComponentStorage.Add(ds);
            DataSource = ds;
            DataMember = QueryName;
        }
    }
}
