namespace track.application.Logic.ImportExport;

/// <summary>
/// Parâmetros partilhados pela importação de funcionários/LC por Excel (servidor e cliente).
/// </summary>
public static class ExcelEmployeeLcImportLimits
{
    /// <summary>
    /// Após este número de linhas seguidas com número da empresa e nome vazios, termina a leitura da planilha
    /// (deixam de ser analisadas linhas abaixo deste bloco vazio).
    /// </summary>
    public const int ConsecutiveEmptyRowsToStop = 10;

    /// <summary>
    /// Whitespace-only cells count as empty. Both cells must be empty for the row to count toward
    /// the stop limit.
    /// </summary>
    public static bool IsEmployeeNumberAndNameEmpty(string numberCell, string nameCell)
    {
        return string.IsNullOrWhiteSpace(numberCell) && string.IsNullOrWhiteSpace(nameCell);
    }
}
