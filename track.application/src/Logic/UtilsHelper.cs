/*
 * Exports tabular data to an Excel workbook with ClosedXML, either from a DataTable or from a
 * typed list read through reflection. Both overloads write one sheet named from the localized
 * resources, auto-fit its columns and save to the given path, returning true. Any exception is
 * logged through the logic context and turned into a false result.
 */
using System.Data;
using System.Reflection;
using ClosedXML.Excel;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.domain.Entities;
using track.resources.Resources.Localization;

namespace track.application.Logic
{
    public static class UtilsHelper
    {
        public static bool GenerateExcelFile(ILogicContext logicContext,string pathToSave, System.Data.DataTable export)
        {
            try
            {
                using (var wb = new XLWorkbook())
                {
                    // Adding the DataTable creates the sheet with its columns and rows; the new
                    // sheet is the first one, which is why it is fetched by position 1.
                    wb.Worksheets.Add(export, Resx.Page);
                    var ws = wb.Worksheet(1);
                    ws.Columns().AdjustToContents();
                    wb.SaveAs(pathToSave);
                }
                return true;
            }
            catch (Exception ex)
            {
                logicContext.LogExceptions("", ex, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            return false;
        }

        public static bool GenerateExcelFile<T>(
            ILogicContext logicContext,
            string pathToSave,
            List<T> export,
            Dictionary<string, string> columnHeaders = null)
        {
            try
            {
                using (var wb = new XLWorkbook())
                {
                    var ws = wb.Worksheets.Add(Resx.Page);

                    // Mapeia propriedades do tipo pelo nome
                    var props = typeof(T).GetProperties().ToDictionary(p => p.Name, p => p);

                    // Escreve cabeçalhos: se columnHeaders for null, usa os nomes das propriedades
                    if (columnHeaders == null)
                        columnHeaders = props.Keys.ToDictionary(k => k, k => k);

                    var column = 1;
                    // Columns follow the order in which the header dictionary enumerates, and the
                    // same order is reused for every data row, so cells line up with their
                    // headers.
                    foreach (var col in columnHeaders)
                    {
                        ws.Cell(1, column).Value = col.Value;
                        column++;
                    }

                    // Escreve linhas: mapeia cada objeto para a ordem dos headers
                    int rowIndex = 2;
                    foreach (var item in export)
                    {
                        column = 1;
                        foreach (var col in columnHeaders)
                        {
                            var value = props[col.Key].GetValue(item);
                            // Every value is stored as text from ToString, and null is written as
                            // an empty string.
                            ws.Cell(rowIndex, column).Value = value?.ToString() ?? string.Empty;
                            column++;
                        }
                        rowIndex++;
                    }
                    
                    // The table spans the header row plus one row per item; with an empty list it
                    // covers only the headers.
                    var dataRange = ws.Range(1, 1, rowIndex - 1, columnHeaders.Count);
                    dataRange.CreateTable();
                    ws.Columns().AdjustToContents();
                    wb.SaveAs(pathToSave);
                }

                return true;
            }
            catch (Exception ex)
            {
                logicContext.LogExceptions("", ex, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            return false;
        }
    }
}
