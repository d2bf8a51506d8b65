using System.Data;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.Logic.ImportExport;

/// <summary>
/// Reasons / service communications import: Excel first sheet must have a header row; code, name, description, abbreviation (first four columns). From the second row onward, a non-empty code updates or adds reasons.
/// </summary>
public static class IntegrationExcelReasonsPortalImport
{
    /// <summary>
    /// Reads the first worksheet into a <see cref="System.Data.DataTable"/> (all cells as text).
    /// </summary>
    public static System.Data.DataTable LoadPreview(string fullPath) =>
        IntegrationExcelDataTableLoader.LoadFirstWorksheet(fullPath);

    /// <summary>
    /// True when the sheet holds at least one data row after the header.
    /// </summary>
    public static bool HasMoreThanHeaderRow(System.Data.DataTable? table) =>
        table?.Rows is { Count: > 1 };

    /// <summary>
    /// Applies the dialog rows. Skips the first row (header). Returns how many data rows were processed (non-empty code).
    /// </summary>
    public static int Commit(ILogicContext logic, System.Data.DataTable? dtExcel)
    {
        // A table holding only the header row counts as nothing to import.
        if (dtExcel == null || dtExcel.Rows.Count <= 1)
        {
            return 0;
        }

        var reasons = logic.AuxiliarTables.Reasons;
        var companyReasons = logic.EmployeeDetails.ReasonList;
        var importedRows = 0;

        // The loop starts at 1 to skip the header row.
        for (int i = 1; i < dtExcel.Rows.Count; i++)
        {
            System.Data.DataRow dr = dtExcel.Rows[i];
            var code = GetCellString(dr, 0);
            if (string.IsNullOrWhiteSpace(code))
            {
                continue;
            }

            var name = GetCellString(dr, 1);
            var description = GetCellString(dr, 2);
            var abbreviation = GetCellString(dr, 3);

            // Reasons are matched by exact code after trimming, and case matters. A code repeated
            // later in the same sheet updates the reason just added.
            ReasonDto? exists = reasons.FirstOrDefault(x => x.Code == code);
            if (exists == null)
            {
                var created = new ReasonDto
                {
                    Name = name,
                    Code = code,
                    Description = description,
                    Abbreviation = abbreviation
                };
                logic.CrudService.Add(created);
                // Both cached lists get the new reason so that later rows and screens can see it
                // without reloading.
                reasons.Add(created);
                companyReasons?.Add(created);
            }
            else if (exists.Name != name || exists.Code != code || exists.Description != description || exists.Abbreviation != abbreviation)
            {
                exists.Name = name;
                exists.Code = code;
                exists.Description = description;
                exists.Abbreviation = abbreviation;
                logic.CrudService.Update(exists);
                if (companyReasons != null)
                {
                    int idx = companyReasons.FindIndex(r => r.IdReasons == exists.IdReasons);
                    if (idx >= 0)
                    {
                        // The company list gets a clone, so it does not share the instance that
                        // was just edited.
                        companyReasons[idx] = track.domain.Helpers.Conversions.DeepClone(exists);
                    }
                }
            }

            importedRows++;
        }

        return importedRows;
    }

    private static string GetCellString(System.Data.DataRow row, int columnIndex)
    {
        // A sheet with fewer than four columns gives empty strings for the missing fields.
        if (row == null || columnIndex < 0 || columnIndex >= row.Table.Columns.Count)
        {
            return string.Empty;
        }

        var value = row[columnIndex];
        if (value == null || value == DBNull.Value)
        {
            return string.Empty;
        }

        return value.ToString()?.Trim() ?? string.Empty;
    }

    /// <summary>
    /// Workbook with the Portuguese headers code, name, description and abbreviation.
    /// </summary>
    public static byte[] BuildTemplateExcelBytes() =>
        IntegrationExcelTemplateExporter.ToExcelBytes(new System.Data.DataTable
        {
            Columns =
            {
                { "Código", typeof(string) },
                { "Nome", typeof(string) },
                { "Descrição", typeof(string) },
                { "Abreviatura", typeof(string) }
            }
        });
}
