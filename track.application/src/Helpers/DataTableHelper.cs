/*
 * Small DataTable utilities: filtering with a DataTable filter expression, sorting through the
 * table's default view, and choosing a cell colour from a day-of-week map of absence types.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Drawing;

namespace track.application.Helpers
{
    public static class DataTableHelper
    {
        public static DataTable FilterTable(DataTable dt, string filterString)
        {
            try
            {
                DataRow[] drArray = dt.Select(filterString);
                // CopyToDataTable throws on an empty row array, so when nothing matches, Clone
                // returns the same columns with no rows.
                return drArray.Any() ? drArray.CopyToDataTable() : dt.Clone();
            }
            catch (Exception)
            {
                // An invalid filter expression is swallowed without logging and also yields an
                // empty table with the source schema.
                return dt.Clone();
            }
        }

        public static DataTable OrderDataTable(DataTable dt, string order)
        {
            try
            {
                var dv = dt.DefaultView;
                // Setting Sort changes the source table's own default view, which keeps this sort
                // afterwards. An invalid sort string is logged and the unsorted original is
                // returned.
                dv.Sort = order;
                return dv.ToTable();
            }
            catch (Exception e) { infrastructure.logging.AppLog.Log.Error("", e); }
            return dt;
        }

        public static Color GetColorForCell(Hashtable weekInfo, DayOfWeek weekDay)
        {
            if (weekInfo.ContainsKey(weekDay))
            {
                // The map's value is cast to the outs type enum; a missing day or any other type
                // falls through to black.
                switch ((application.Logic.Parameters.OutsTypes)weekInfo[weekDay])
                {
                    case Logic.Parameters.OutsTypes.HOLIDAY:
                        return Color.FromArgb(234, 132, 62);

                    case Logic.Parameters.OutsTypes.VACATION:
                        return Color.FromArgb(234, 216, 79); // Férias

                    case Logic.Parameters.OutsTypes.ABSENCE:
                        return Color.FromArgb(124, 146, 202); // Faltas
                }
            }

            return Color.Black;
        }
    }
}
