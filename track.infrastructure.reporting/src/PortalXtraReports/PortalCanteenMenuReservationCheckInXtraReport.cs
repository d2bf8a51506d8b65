/*
 * Portal canteen reservation check-in report. It turns reservation list rows into a DataTable with
 * CanteenPortalReportDataTableBuilder.ToReservationReportTable and passes that table, with the
 * brand flag, to the base addData. It uses the same table builder as
 * PortalCanteenMenuReservationXtraReport, so both accept the same row type.
 */
using System.Collections.Generic;
using System.Data;
using track.application.Interfaces;
using track.application.ViewModels.Canteen;
using track.infrastructure.reporting.PortalReporting;

namespace track.infrastructure.reporting.PortalXtraReports
{
    public sealed class PortalCanteenMenuReservationCheckInXtraReport : track.infrastructure.reporting.XtraReports.XtraReportCanteenMenuReservationCheckIn
    {
        public PortalCanteenMenuReservationCheckInXtraReport(ILogicContext logic)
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
