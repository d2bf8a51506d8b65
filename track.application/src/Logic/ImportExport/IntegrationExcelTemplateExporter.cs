using System.Data;
using ClosedXML.Excel;
using track.resources.Resources.Localization;

namespace track.application.Logic.ImportExport;

/// <summary>
/// Writes a <see cref="DataTable"/> to the first sheet of a new workbook.
/// </summary>
public static class IntegrationExcelTemplateExporter
{
    /// <summary>
    /// XLSX bytes: header row and adjusted column widths.
    /// </summary>
    public static byte[] ToExcelBytes(DataTable export)
    {
        using var workbook = new XLWorkbook();
        // The worksheet name comes from the localized resource, and the column captions become the
        // header row.
        workbook.Worksheets.Add(export, Resx.Page);
        workbook.Worksheet(1).Columns().AdjustToContents();
        using var ms = new MemoryStream();
        workbook.SaveAs(ms);
        return ms.ToArray();
    }
}
