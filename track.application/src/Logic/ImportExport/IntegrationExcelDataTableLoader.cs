/*
 * Reads the first worksheet of an .xlsx file into a DataTable of text cells, with columns named
 * Column0, Column1 and so on. A blank or missing path, or a sheet with no used range, returns an
 * empty table. Any exception is logged and returns whatever rows were added before it.
 */
using System.Globalization;
using ClosedXML.Excel;
using track.infrastructure.logging;

namespace track.application.Logic.ImportExport;

/// <summary>
/// Loads the first worksheet of an .xlsx file into a <see cref="System.Data.DataTable"/> (strings only).
/// </summary>
public static class IntegrationExcelDataTableLoader
{
    public static System.Data.DataTable LoadFirstWorksheet(string fullPath)
    {
        var dtExcel = new System.Data.DataTable();
        if (string.IsNullOrWhiteSpace(fullPath) || !File.Exists(fullPath))
        {
            return dtExcel;
        }

        try
        {
            using var wb = new XLWorkbook(fullPath);
            IXLWorksheet ws = wb.Worksheet(1);
            // RangeUsed returns null for a sheet with no content.
            IXLRange? rg = ws.RangeUsed();
            if (rg == null)
            {
                return dtExcel;
            }

            // These are sheet coordinates. Because the loops start at 1, blank rows and columns
            // before the used range are included as empty cells.
            var lastRow = rg.LastRow(r => true).RowNumber();
            var lastCol = rg.LastColumn(c => true).ColumnNumber();

            for (int c = 0; c < lastCol; c++)
            {
                dtExcel.Columns.Add("Column" + c.ToString(CultureInfo.InvariantCulture), typeof(string));
            }

            // The first sheet row, such as a header, is kept as an ordinary data row.
            for (int r = 1; r <= lastRow; r++)
            {
                System.Data.DataRow dr = dtExcel.NewRow();
                for (int col = 1; col <= lastCol; col++)
                {
                    IXLCell cell = ws.Cell(r, col);
                    // GetFormattedString returns the displayed text, so numbers and dates arrive
                    // in their cell's display format.
                    string v = cell.IsEmpty() ? string.Empty : cell.GetFormattedString();
                    dr[col - 1] = v ?? string.Empty;
                }

                dtExcel.Rows.Add(dr);
            }
        }
        catch (Exception exc)
        {
            AppLog.Log.Error("IntegrationExcelDataTableLoader.LoadFirstWorksheet", exc);
        }

        return dtExcel;
    }
}
