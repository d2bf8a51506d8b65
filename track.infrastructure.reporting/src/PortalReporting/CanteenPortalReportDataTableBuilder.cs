/*
 * Builds the tables the canteen reports print from view-model rows. Each method first declares a
 * fixed set of columns, then adds one row per view-model, passing values in the same order as the
 * columns. A null list gives a table with its columns and no rows. The reservation table holds
 * formatted strings apart from two boolean flags; the dish table keeps typed values.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.ViewModels.Canteen;

namespace track.infrastructure.reporting.PortalReporting
{
    /// <summary>
    /// Turns the canteen view-model rows into the tables the canteen reports print, with the columns
    /// the data layer gives them (GetListCanteenMenuReservations, GetCanteenMenuReservationsPlates).
    /// </summary>
    public static class CanteenPortalReportDataTableBuilder
    {
        public static DataTable ToReservationReportTable(IReadOnlyList<CanteenEmployeeReservationListRowViewModel> rows)
        {
            DataTable table = new DataTable();
            table.Columns.Add("idCanteenMenuReservations", typeof(string));
            table.Columns.Add("number", typeof(string));
            table.Columns.Add("name", typeof(string));
            table.Columns.Add("dateReservation", typeof(string));
            table.Columns.Add("weekDay", typeof(string));
            table.Columns.Add("plates", typeof(string));
            table.Columns.Add("createdAt", typeof(string));
            table.Columns.Add("canceled", typeof(bool));
            table.Columns.Add("dateCancel", typeof(string));
            table.Columns.Add("checkIn", typeof(bool));
            table.Columns.Add("dateCheckIn", typeof(string));

            // A null list falls back to an empty one, so the loop adds nothing rather than
            // throwing.
            foreach (CanteenEmployeeReservationListRowViewModel row in rows ?? new List<CanteenEmployeeReservationListRowViewModel>())
            {
                // Values must stay in the order of the columns above. Only the first reservation
                // id is kept, and a null id list gives an empty cell. Dates and the "dddd" weekday
                // name are formatted with the current culture. A cancel or check-in date with no
                // value becomes an empty string.
                table.Rows.Add(row.ReservationIds?.FirstOrDefault().ToString() ?? string.Empty, row.Number.ToString(), row.Name,
                    row.DateReservation.ToString("yyyy-MM-dd"), row.DateReservation.ToString("dddd"), row.Plates,
                    row.CreatedAt.ToString("yyyy-MM-dd HH:mm:ss"), row.Canceled, row.DateCancel?.ToString("yyyy-MM-dd HH:mm:ss") ?? string.Empty,
                    row.CheckIn, row.DateCheckIn?.ToString("yyyy-MM-dd HH:mm:ss") ?? string.Empty);
            }
            return table;
        }

        public static DataTable ToDishAggregateReportTable(IReadOnlyList<CanteenDishAggregateReportRowViewModel> rows)
        {
            DataTable table = new DataTable();
            table.Columns.Add("total", typeof(int));
            table.Columns.Add("plate", typeof(string));
            // Here the reservation date is kept as a DateTime, unlike the string column in the
            // reservation table.
            table.Columns.Add("dateReservation", typeof(System.DateTime));
            table.Columns.Add("weekDay", typeof(string));
            table.Columns.Add("date", typeof(string));

            foreach (CanteenDishAggregateReportRowViewModel row in rows ?? new List<CanteenDishAggregateReportRowViewModel>())
                table.Rows.Add(row.Total, row.Plate, row.DateReservation, row.WeekDay, row.DateDisplay);
            return table;
        }
    }
}
