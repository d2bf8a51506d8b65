/*
 * Portal canteen reservation report. It converts employee reservation list rows into a DataTable
 * with CanteenPortalReportDataTableBuilder.ToReservationReportTable. That table and the brand flag
 * go to the base addData, the same path the check-in variant takes.
 */
using System.Collections.Generic;
using System.Data;
using track.application.Interfaces;
using track.application.ViewModels.Canteen;
using track.infrastructure.reporting.PortalReporting;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalCanteenMenuReservationXtraReport : track.infrastructure.reporting.XtraReports.XtraReportCanteenMenuReservation
    {
        public PortalCanteenMenuReservationXtraReport(ILogicContext logic)
            : base(logic)
        {
        }

        public void AddData(IReadOnlyList<CanteenEmployeeReservationListRowViewModel> rows, bool brandConfig)
        {
            DataTable data = CanteenPortalReportDataTableBuilder.ToReservationReportTable(rows);
            addData(data, brandConfig);
        }
    }
}
