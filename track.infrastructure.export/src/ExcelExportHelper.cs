using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using track.application.Helpers;
using track.application.Interfaces;
using track.resources.Resources.Localization;
using Type = System.Type;

namespace track.infrastructure.export.Helpers
{
    public static class ExcelExportHelper
    {
        /// <summary>
        /// Metóda pre generovanie Excelového súboru z "jednoduchých" dát - používa sa pri exporte datagridu.
        /// </summary>
        public static bool GenerateExcelFile(ILogicContext logicContext, string pathToSave, DataTable export)
        {
            try
            {
                //vytvorí sa workbook a vloží data do xlsx
                using (XLWorkbook workbook = new XLWorkbook())
                {
                    // The sheet is named from the Resx.Page resource. Worksheets.Add turns the
                    // DataTable into an Excel table with its column names as headers.
                    workbook.Worksheets.Add(export, Resx.Page);
                    //pre item vo workbooku sa nasetuje auto size
                    workbook.Worksheet(1).Columns().AdjustToContents();
                    //uloží sa do zvoleného miesta
                    workbook.SaveAs(pathToSave);
                }
                // True means the file was written. All exceptions are logged and reported as
                // false.
                return true;
            }
            catch (System.Exception ex)
            {
                // Zaznamenanie informácií o chybe v prípade neúspešného generovania Excelového súboru.
                logicContext.LogExceptions("", ex, MethodBase.GetCurrentMethod().Name);
                return false;
            }
        }

        /// <summary>
        /// Column order and header text come from columnHeaders, where each key must name a public
        /// property of T. A null dictionary exports all public properties with translated headers.
        /// An unknown key throws, and the failure is returned as false.
        /// </summary>
        public static bool GenerateExcelFile<T>(ILogicContext logicContext, string pathToSave, List<T> export, Dictionary<string, string> columnHeaders = null)
        {
            try
            {
                //vytvorí sa workbook a vloží data do xlsx
                using (XLWorkbook workbook = new XLWorkbook())
                {
                    var worksheet = workbook.Worksheets.Add(Resx.Page);
                    //Get the properties of type T so we can use the column names from the DTO
                    var properties = typeof(T).GetProperties().ToDictionary(p => p.Name, p => p);
                    if (columnHeaders == null)
                    {
                        columnHeaders = properties.Keys.ToDictionary(k => k, k => StringHelper.GetTranslatedName(k));
                    }
                    //pridať headre pre stĺpce
                    var cell = 1;
                    //Top Row, column names pre každý stĺpec
                    foreach (var header in columnHeaders)
                    {
                        worksheet.Cell(1, cell).Value = header.Value;
                        cell++;
                    }

                    //toto sú potom ostatné riadky, kde „2“ predstavuje indexový riadok 1, ktorý predstavuje Top Row
                    var indexRow = 2;
                    foreach (var item in export)
                    {
                        cell = 1;

                        foreach (var header in columnHeaders)
                        {
                            var prop = properties[header.Key];
                            object val = prop.GetValue(item);

                            // Values are written as text, so numbers and dates will not be numeric
                            // in Excel.
                            worksheet.Cell(indexRow, cell).Value = val?.ToString() ?? string.Empty;
                            cell++;
                        }

                        indexRow++;
                    }

                    //end the range at the bottom row and the last column of is the column count
                    worksheet.Range(1, 1, indexRow - 1, columnHeaders.Count).CreateTable();
                    worksheet.Columns().AdjustToContents();

                    //uloží sa do zvoleného miesta
                    workbook.SaveAs(pathToSave);
                }
                return true;
            }
            catch (System.Exception ex)
            {
                // Zaznamenanie informácií o chybe v prípade neúspešného generovania Excelového súboru.
                logicContext.LogExceptions("", ex, MethodBase.GetCurrentMethod().Name);
                return false;
            }
        }

        /// <summary>
        /// Konvertuje zoznam objektov na <see cref="DataTable"/> vhodný pre export do Excel-u.
        /// Hlavičky stĺpcov sa preložia pomocou <see cref="StringHelper.GetTranslatedName(string)"/>
        /// na základe názvu vlastnosti objektu.
        /// </summary>
        /// <typeparam name="T">Typ objektu, ktorého vlastnosti budú exportované.</typeparam>
        /// <param name="data">Zoznam objektov, ktoré sa majú exportovať.</param>
        /// <returns>
        /// <see cref="DataTable"/> pripravený na zápis do Excel-u,
        /// obsahujúci stĺpce odpovedajúce verejným vlastnostiam typu <typeparamref name="T"/>
        /// a riadky odpovedajúce jednotlivým položkám z <paramref name="data"/>.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// Hodené, keď je <paramref name="data"/> null alebo prázdny.
        /// </exception>
        /// <remarks>
        /// - Všetky verejné vlastnosti typu <typeparamref name="T"/> sa exportujú.
        /// - Nepodporované sú indexery a komplexné typy.
        /// </remarks>
        public static DataTable ConvertToDataTableForExcel<T>(IEnumerable<T> data)
        {
            // Any() may enumerate the sequence once more before the row loop does.
            if (data == null || !data.Any())
            {
                throw new ArgumentException("Data cannot be null or empty", nameof(data));
            }
            DataTable table = new DataTable(typeof(T).Name);
            PropertyInfo[] props = typeof(T).GetProperties();

            foreach (var p in props)
            {
                var columnName = StringHelper.GetTranslatedName(p.Name);
                // Nullable properties map to their underlying type, and null values are stored as
                // DBNull.
                table.Columns.Add(columnName, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
            }

            foreach(var item in data)
            {
                var row = table.NewRow();
                foreach(var p in props)
                {
                    // Two properties translating to the same name make Columns.Add throw a
                    // DuplicateNameException.
                    var columnName = StringHelper.GetTranslatedName(p.Name);
                    row[columnName] = p.GetValue(item) ?? System.DBNull.Value;
                }
                table.Rows.Add(row);
            }
            return table;
        }
    }
}
