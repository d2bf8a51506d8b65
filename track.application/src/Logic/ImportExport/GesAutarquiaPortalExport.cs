/*
 * Writes movements to a one-sheet Excel file with two columns, employee number and record
 * date-time, sorted by number then by date, and returns the file as bytes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using track.application.ViewModels;

namespace track.application.Logic.ImportExport;

/// <summary>Ficheiro mecanizado para autarquias (GesAutarquia): número de funcionário e data/hora do registo.</summary>
public static class GesAutarquiaPortalExport
{
    public static byte[] BuildExcelBytes(IEnumerable<MovementsViewModel> rows)
    {
        using var wb = new XLWorkbook();
        IXLWorksheet ws = wb.Worksheets.Add("GesAutarquia");
        ws.Cell(1, 1).Value = "Nº de Funcionário";
        ws.Cell(1, 2).Value = "Data/Hora do registo";

        // Data starts on row 2 under the headers; an empty input yields only the header row.
        var list = rows.OrderBy(r => r.Number).ThenBy(r => r.Date).ToList();
        for (int i = 0; i < list.Count; i++)
        {
            ws.Cell(i + 2, 1).Value = list[i].Number;
            ws.Cell(i + 2, 2).Value = list[i].Date;
        }

        using var stream = new MemoryStream();
        wb.SaveAs(stream);
        return stream.ToArray();
    }
}
