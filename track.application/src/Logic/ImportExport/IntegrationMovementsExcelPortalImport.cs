/*
 * Imports task and attendance movements from a spreadsheet whose first row holds the headers and
 * whose columns are task code, employee number, date-time and an entry/exit code, and builds the
 * matching blank template. Commit checks each row in a fixed order: employee number, employee
 * lookup, date, locked day, task code, movement type. A row that fails a check goes into its own
 * error list. A row that passes is sent to logic.Core.AddMovementDto. Once every row has been
 * checked, the error lists are joined into one message returned through the out parameters, and
 * the count of movements added is returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using track.application.Dtos.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// Importação de movimentos (portal): Código da tarefa, Nº funcionário, Data/Hora, Entrada/Saída.
    /// </summary>
    public static class IntegrationMovementsExcelPortalImport
    {
        /// <summary>
        /// Returns the first worksheet as a DataTable, which Commit then reads with row 0 as the
        /// header.
        /// </summary>
        public static DataTable LoadPreview(string fullPath)
        {
            return IntegrationExcelDataTableLoader.LoadFirstWorksheet(fullPath);
        }

        /// <summary>
        /// True only when the table has at least one row after the header; a null table gives
        /// false.
        /// </summary>
        public static bool HasMoreThanHeaderRow(DataTable table)
        {
            return table?.Rows is { Count: > 1 };
        }

        /// <summary>
        /// Returns the number of movements added. detailTitle and detailText stay empty unless at
        /// least one row was rejected. Rows on a locked day are skipped without being counted or
        /// reported. Rows refused only for MissingPermission are also neither counted nor reported.
        /// </summary>
        public static int Commit(ILogicContext logic, DataTable dtExcel, out string detailTitle, out string detailText)
        {
            detailTitle = string.Empty;
            detailText = string.Empty;

            // An empty table, or one with only the header row, imports nothing and leaves both
            // messages empty.
            if (dtExcel == null || dtExcel.Rows.Count <= 1)
                return 0;

            // Each list holds zero-based DataTable row indexes for one kind of failure. The header
            // is index 0, so the first data row is reported as 1.
            List<int> rowsWithErrorsNumberInvalid = new List<int>();
            List<int> rowsWithErrorsNumber = new List<int>();
            List<int> rowsWithErrorsTask = new List<int>();
            List<int> rowsWithErrorsDate = new List<int>();
            List<int> rowsWithErrorsMovType = new List<int>();
            // Collects rows for which AddMovementDto failed for any reason other than a missing
            // permission.
            List<int> rowsWithErrors = new List<int>();

            int rowsTotal = 0;

            for (int i = 0; i < dtExcel.Rows.Count; i++)
            {
                // Column 1 must hold an integer. A non-numeric value in row 0 is the header text,
                // so it is skipped without being reported.
                if (!int.TryParse(GetCellString(dtExcel.Rows[i], 1), out var number))
                {
                    if (i != 0)
                        rowsWithErrorsNumberInvalid.Add(i);
                    continue;
                }

                // Employees are matched by exact Number against the in-memory employee list; the
                // first match wins.
                EmployeeDto employee = logic.AuxiliarTables.Employees.FirstOrDefault(e => e.Number == number);
                if (employee == null)
                {
                    rowsWithErrorsNumber.Add(i);
                    continue;
                }

                string taskCode = GetCellString(dtExcel.Rows[i], 0);
                string dateTimeExcel = GetCellString(dtExcel.Rows[i], 2);
                string entryExitExcel = GetCellString(dtExcel.Rows[i], 3);

                // Formats of the current culture are tried first, then invariant formats, so
                // either local or invariant date-time text is accepted.
                if (!DateTime.TryParse(dateTimeExcel, CultureInfo.CurrentCulture, DateTimeStyles.None, out var bindingDate) &&
                    !DateTime.TryParse(dateTimeExcel, CultureInfo.InvariantCulture, DateTimeStyles.None, out bindingDate))
                {
                    rowsWithErrorsDate.Add(i);
                    continue;
                }

                // A row whose employee has that day locked is silently skipped.
                if (logic.Core.CheckIfDayIsLocked(null, employee.IdEmployees, bindingDate))
                    continue;

                // Only the exact strings "0" to "10" are reserved, so "01" or "11" must exist as
                // task codes. The task lookup runs for every row, but a reserved code is accepted
                // even when no task matches.
                List<TaskManagementDto> task = logic.CrudService.GetByFilter<TaskManagementDto>(CrudFilter.Equal("Code", taskCode));
                bool isReservedAssiduidadeCode = taskCode is "0" or "1" or "2" or "3" or "4" or "5" or "6" or "7" or "8" or "9" or "10";
                if (!isReservedAssiduidadeCode && (task == null || task.Count == 0))
                {
                    rowsWithErrorsTask.Add(i);
                    continue;
                }

                string idMovTypeReference;
                if (isReservedAssiduidadeCode)
                {
                    // Reserved codes accept entry/exit values 0 to 3, each mapped to a work or
                    // break movement type. Any other value leaves the reference empty.
                    idMovTypeReference = entryExitExcel switch
                    {
                        "0" => AppIdentifiers.idMovimentsTypeEntryWork.ToString(),
                        "1" => AppIdentifiers.idMovimentsTypeExitWork.ToString(),
                        "2" => AppIdentifiers.idMovimentsTypeEntryAfterBreak.ToString(),
                        "3" => AppIdentifiers.idMovimentsTypeExitForBreak.ToString(),
                        _ => string.Empty
                    };
                }
                else
                {
                    // Task codes accept only 0 (task start) and 1 (task stop).
                    idMovTypeReference = entryExitExcel switch
                    {
                        "0" => AppIdentifiers.idMovimentsTypeTaskStart.ToString(),
                        "1" => AppIdentifiers.idMovimentsTypeTaskStop.ToString(),
                        _ => string.Empty
                    };
                }

                // An empty reference means the entry/exit value did not fit the code, so the row
                // is reported as an invalid movement type.
                if (idMovTypeReference.Length == 0)
                {
                    rowsWithErrorsMovType.Add(i);
                    continue;
                }

                Guid idUser = logic.EmployeeDetails.User.IdUsers;
                // The movement is added as a manual movement for the current user, with the task
                // code and a fixed import note.
                ResultDto<MovementDto> add = logic.Core.AddMovementDto(
                    bindingDate,
                    employee.IdEmployees,
                    MovementSource.ManualCreatedMovement,
                    Guid.Parse(idMovTypeReference),
                    null,
                    "",
                    false,
                    true,
                    "Importação de movimento através do excel de tarefas",
                    idUser,
                    taskCode);

                // A MissingPermission failure is not reported here and is not counted by the next
                // check either.
                if (!add.Success && add.ErrorType != ErrorType.MissingPermission)
                {
                    rowsWithErrors.Add(i);
                    continue;
                }

                // Only successful additions are counted.
                if (add.Success)
                    rowsTotal++;
            }

            // A message is built only if at least one error list is non-empty.
            if (rowsWithErrorsNumberInvalid.Count > 0 ||
                rowsWithErrorsNumber.Count > 0 ||
                rowsWithErrorsTask.Count > 0 ||
                rowsWithErrorsDate.Count > 0 ||
                rowsWithErrorsMovType.Count > 0 ||
                rowsWithErrors.Count > 0)
            {
                detailTitle = "Movimentos — Excel";
                detailText = BuildDetailMessage(
                    rowsWithErrorsNumberInvalid, rowsWithErrorsNumber, rowsWithErrorsTask,
                    rowsWithErrorsDate, rowsWithErrorsMovType, rowsWithErrors);
            }

            return rowsTotal;
        }

        /// <summary>
        /// Writes a fixed intro line and a blank line, then one line per non-empty list with its
        /// row indexes separated by commas.
        /// </summary>
        private static string BuildDetailMessage(
            List<int> rowsWithErrorsNumberInvalid,
            List<int> rowsWithErrorsNumber,
            List<int> rowsWithErrorsTask,
            List<int> rowsWithErrorsDate,
            List<int> rowsWithErrorsMovType,
            List<int> rowsWithErrors)
        {
            StringBuilder detail = new StringBuilder();
            detail.AppendLine("Processo concluído, no entanto foram encontrados os seguintes erros:");
            detail.AppendLine();
            if (rowsWithErrorsNumberInvalid.Count > 0)
                detail.AppendLine("Linhas com número inválido: " + string.Join(", ", rowsWithErrorsNumberInvalid));
            if (rowsWithErrorsNumber.Count > 0)
                detail.AppendLine("Linhas com funcionário não encontrado: " + string.Join(", ", rowsWithErrorsNumber));
            if (rowsWithErrorsTask.Count > 0)
                detail.AppendLine("Linhas com tarefa não encontrada: " + string.Join(", ", rowsWithErrorsTask));
            if (rowsWithErrorsDate.Count > 0)
                detail.AppendLine("Linhas com data inválida: " + string.Join(", ", rowsWithErrorsDate));
            if (rowsWithErrorsMovType.Count > 0)
                detail.AppendLine("Linhas com tipo de movimento inválido: " + string.Join(", ", rowsWithErrorsMovType));
            if (rowsWithErrors.Count > 0)
                detail.AppendLine("Linhas com erro ao adicionar movimento: " + string.Join(", ", rowsWithErrors));
            // TrimEnd removes the newline left by the last AppendLine.
            return detail.ToString().TrimEnd();
        }

        /// <summary>
        /// Returns an empty string for a null row, an out-of-range column, a null value or DBNull.
        /// This keeps every parse step free of null handling.
        /// </summary>
        private static string GetCellString(DataRow row, int columnIndex)
        {
            if (row == null || columnIndex < 0 || columnIndex >= row.Table.Columns.Count)
                return string.Empty;
            object o = row[columnIndex];
            if (o == null || o == DBNull.Value)
                return string.Empty;
            // The value is trimmed, so padded text such as " 5 " still parses.
            return o.ToString()?.Trim() ?? string.Empty;
        }

        /// <summary>
        /// Builds a template whose header names match the four columns Commit reads by position,
        /// plus one row explaining what each column accepts.
        /// </summary>
        public static byte[] BuildTemplateExcelBytes()
        {
            DataTable dtModel = new DataTable
            {
                Columns =
                {
                    { "Código da tarefa", typeof(string) },
                    { "Nº Funcionário", typeof(string) },
                    { "Data - Hora", typeof(string) },
                    { "Entrada/Saída", typeof(string) }
                }
            };

            // This instruction row is written under the header row.
            DataRow r = dtModel.NewRow();
            r[0] = "Códigos 0 a 10: reservados à assiduidade (entrada/saída de trabalho e pausas). Para registar uma tarefa da gestão de tarefas, use o código dessa tarefa (deve existir no sistema); nesse caso não aplique as regras 0–3 desta coluna, use apenas 0 ou 1 na coluna Entrada/Saída.";
            r[1] = "Número interno do funcionário (inteiro).";
            r[2] = "Data e hora do movimento (formato reconhecido pelo Excel).";
            r[3] = "Se o código da tarefa for 0 a 10: 0 = entrada ao trabalho, 1 = saída do trabalho, 2 = entrada após pausa, 3 = saída para pausa. Se for código de tarefa da gestão: 0 = início da tarefa, 1 = fim da tarefa.";
            dtModel.Rows.Add(r);

            return IntegrationExcelTemplateExporter.ToExcelBytes(dtModel);
        }
    }
}
