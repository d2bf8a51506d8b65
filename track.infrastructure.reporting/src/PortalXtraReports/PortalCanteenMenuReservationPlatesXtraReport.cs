/*
 * Portal canteen dish report. It converts dish aggregate rows into a DataTable with
 * CanteenPortalReportDataTableBuilder.ToDishAggregateReportTable and passes the table and the
 * brand flag to the base addData. It shares its table builder with the plates check-in report, so
 * both take the same row type.
 */
using System.Collections.Generic;
using System.Data;
using track.application.Interfaces;
using track.application.ViewModels.Canteen;
using track.infrastructure.reporting.PortalReporting;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalCanteenMenuReservationPlatesXtraReport : track.infrastructure.reporting.XtraReports.XtraReportCanteenMenuReservationPlates
    {
        public PortalCanteenMenuReservationPlatesXtraReport(ILogicContext logic)
            : base(logic)
        {
        }

        public void AddData(IReadOnlyList<CanteenDishAggregateReportRowViewModel> rows, bool brandConfig)
        {
            DataTable data = CanteenPortalReportDataTableBuilder.ToDishAggregateReportTable(rows);
            addData(data, brandConfig);
        }
    }
}
