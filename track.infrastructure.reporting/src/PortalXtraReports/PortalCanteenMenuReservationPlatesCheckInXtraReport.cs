using System.Collections.Generic;
using System.Data;
using track.application.Interfaces;
using track.application.ViewModels.Canteen;
using track.infrastructure.reporting.PortalReporting;

namespace track.infrastructure.reporting.PortalXtraReports
{
    /// <summary>
    /// The base report is XtraReportCanteenMenuReservationPlatesCheckIn.
    /// </summary>
    public sealed class PortalCanteenMenuReservationPlatesCheckInXtraReport : track.infrastructure.reporting.XtraReports.XtraReportCanteenMenuReservationPlatesCheckIn
    {
        public PortalCanteenMenuReservationPlatesCheckInXtraReport(ILogicContext logic)
            : base(logic)
        {
        }

        public void AddData(IReadOnlyList<CanteenDishAggregateReportRowViewModel> rows, bool brandConfig)
        {
            // Dish aggregate rows go through ToDishAggregateReportTable, the same builder
            // PortalCanteenMenuReservationPlatesXtraReport uses. The table and brand flag are then
            // passed to the base addData.
            DataTable data = CanteenPortalReportDataTableBuilder.ToDishAggregateReportTable(rows);
            addData(data, brandConfig);
        }
    }
}
