/*
 * Builds a Sendys absence export. For each requested employee, the absences in the period become
 * rows of one raw DataTable, which is also turned into grid rows for display, and the same raw
 * table can be written as comma-separated UTF-8 text. The raw column names link the row builder
 * and the line writer, so both must change together. Durations are stored with a decimal comma in
 * the raw table and turned into a decimal point when written, so they do not clash with the field
 * separator.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// Geração do ficheiro Sendys a partir de faltas no período.
    /// </summary>
    public sealed class SendysPortalExport
    {
        private readonly ILogicContext _logic;

        public SendysPortalExport(ILogicContext logic)
        {
            _logic = logic;
        }

        public (DataTable Raw, List<SendysExportGridRow> GridRows) BuildExport(
            IEnumerable<Guid> employeeIds,
            DateTime startDate,
            DateTime endDateInclusive)
        {
            // Rows for all employees go into a single raw table in the order the ids are
            // enumerated, and unknown employees add nothing.
            DataTable raw = CreateEmptyRawTable();

            foreach (Guid id in employeeIds)
            {
                AppendEmployeeAbsences(id, startDate, endDateInclusive, raw);
            }

            List<SendysExportGridRow> grid = SendysExportGridRow.FromRawTable(raw);
            return (raw, grid);
        }

        private void AppendEmployeeAbsences(
            Guid id,
            DateTime startDate,
            DateTime endDateInclusive,
            DataTable raw)
        {
            EmployeeDto employee = _logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == id);
            if (employee == null) return;

            List<Guid> employeeIds = new List<Guid> { id };
            // The department description may carry a sub-department after a semicolon. A missing
            // department list or department gives empty values for both.
            string depTag = _logic.AuxiliarTables.Departments
                ?.FirstOrDefault(x => x.IdDepartment == employee.IdDepartment)?.Description
                ?? string.Empty;
            var (depDesc, subDepDesc) = SplitDepartmentDescription(depTag);

            try
            {
                // An exception while loading or building rows is logged and swallowed. The export
                // goes on with the next employee, and rows already added for this one stay in the
                // table.
                var list = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(employeeIds, startDate, endDateInclusive, null, 0, 1, true);
                if (list == null || list.Count == 0)
                    return;

                foreach (var item in list)
                {
                    // The HR number is trimmed, with null treated as empty. Failing that, the
                    // internal number is written with the invariant culture.
                    string number = (employee.RhEmployeeNumber ?? string.Empty).Trim();
                    if (number.Length == 0)
                        number = employee.Number.ToString(CultureInfo.InvariantCulture);

                    TimeSpan timespan = new TimeSpan(item.Hours, item.Minutes, 0);
                    // The duration is hours plus minutes as decimal hours, written with four
                    // decimals and a comma separator. Example: 7h30 gives 7.5, which becomes
                    // "7,5000".
                    double qtd = timespan.TotalHours;

                    DataRow row = raw.NewRow();
                    row["HorasFaltas"] = "F";
                    row["Funcionario"] = number;
                    // The row is dated by the absence's end date, not its start date.
                    row["Data"] = item.EndDate;
                    row["Codigo"] = item.ReasonCode;
                    row["Duracao"] = qtd.ToString("F4", CultureInfo.InvariantCulture).Replace('.', ',');
                    row["Horas"] = "1";
                    // The meal allowance flag looks only at whole hours. 8 or more gives 1, so 7
                    // hours 59 minutes gives 0.
                    int subsAlim = item.Hours >= 8 ? 1 : 0;
                    row["Subs.Alimentacao"] = subsAlim.ToString(CultureInfo.InvariantCulture);
                    row["Subs.Turno"] = "0";
                    row["ExcluiEstatisticas"] = "0";
                    row["ExcluiProcessamento"] = "0";
                    row["Departamento"] = depDesc;
                    row["SubDepartamento"] = subDepDesc;
                    raw.Rows.Add(row);
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("SendysExport absences", ex);
            }
        }

        /// <summary>
        /// Aceita um único valor (departamento) ou formato legado "DEP;SUB".
        /// </summary>
        private static (string dep, string sub) SplitDepartmentDescription(string depDescription)
        {
            // Blank input gives two empty parts. Parts after the second are ignored: "A;B;C" gives
            // ("A", "B"), and "A" gives ("A", "").
            if (string.IsNullOrWhiteSpace(depDescription)) return (string.Empty, string.Empty);
            try
            {
                string[] parts = depDescription.Split(';');
                if (parts.Length >= 2) return (parts[0].Trim(), parts[1].Trim());
                return (parts[0].Trim(), string.Empty);
            }
            catch
            {
                return (string.Empty, string.Empty);
            }
        }

        private static DataTable CreateEmptyRawTable()
        {
            return new DataTable
            {
                Columns =
                {
                    { "HorasFaltas", typeof(string) },
                    { "Funcionario", typeof(string) },
                    { "Data", typeof(DateTime) },
                    { "Codigo", typeof(string) },
                    { "Duracao", typeof(string) },
                    { "Horas", typeof(string) },
                    { "Subs.Alimentacao", typeof(string) },
                    { "Subs.Turno", typeof(string) },
                    { "ExcluiEstatisticas", typeof(string) },
                    { "ExcluiProcessamento", typeof(string) },
                    { "Departamento", typeof(string) },
                    { "SubDepartamento", typeof(string) },
                }
            };
        }

        /// <summary>
        /// Gera o conteúdo em texto UTF-8 (sem BOM), com colunas separadas por vírgula.
        /// </summary>
        public static byte[] BuildExportFileUtf8(DataTable raw)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // UTF8Encoding(false) omits the byte order mark. The writer is disposed in its own
                // block so that its buffer is flushed into the stream before ToArray, and
                // leaveOpen leaves the stream to the outer using.
                using (StreamWriter sw = new StreamWriter(ms, new UTF8Encoding(false), 1024, leaveOpen: true))
                {
                    WriteExportLines(sw, raw);
                }

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Uma linha por falta, com campos separados apenas por <c>,</c>. A duração é escrita com sinal negativo.
        /// </summary>
        public static void WriteExportLines(TextWriter writer, DataTable raw)
        {
            // A null or empty table writes nothing.
            if (raw == null || raw.Rows.Count == 0)
                return;

            for (int i = 0; i < raw.Rows.Count; i++)
            {
                DataRow r = raw.Rows[i];
                // A row is skipped only when the type flag, the employee and the code are all
                // empty.
                if (string.IsNullOrEmpty(r["HorasFaltas"]?.ToString()) &&
                    string.IsNullOrEmpty(r["Funcionario"]?.ToString()) &&
                    string.IsNullOrEmpty(r["Codigo"]?.ToString()))
                    continue;

                // Each line has 25 fields. They are department, sub-department, employee, code,
                // 0.00, 0.0000, the negated duration, 0.0, 0.00, and department and sub-department
                // again. These are followed by seven empty fields, the date as yyyyMMdd and six
                // empty trailing fields.
                string output = r["Departamento"]?.ToString() ?? string.Empty;
                output += ",";
                output += r["SubDepartamento"]?.ToString() ?? string.Empty;
                output += ",";
                output += r["Funcionario"]?.ToString() ?? string.Empty;
                output += ",";
                output += r["Codigo"]?.ToString() ?? string.Empty;
                output += ",";
                output += "0.00";
                output += ",";
                output += "0.0000";
                output += ",";
                // Duracao goes through StringHelper.FormatQuantity and then has its commas turned
                // into points before the minus sign is prefixed.
                string hDur = StringHelper.FormatQuantity(r["Duracao"]?.ToString() ?? string.Empty);
                hDur = QuantityBuilderSendys(hDur);
                output += "-" + hDur;
                output += ",";
                output += "0.0";
                output += ",";
                output += "0.00";
                output += ",";
                output += r["Departamento"]?.ToString() ?? string.Empty;
                output += ",";
                output += r["SubDepartamento"]?.ToString() ?? string.Empty;
                output += ",";
                output += ",";
                output += ",";
                output += ",";
                output += ",";
                output += ",";
                output += ",";
                output += ",";
                // Data is normally already a DateTime because the raw table types the column. Any
                // other value is converted with the invariant culture.
                DateTime dt = r["Data"] is DateTime d ? d : Convert.ToDateTime(r["Data"], CultureInfo.InvariantCulture);
                output += DateBuilderSendys(dt);
                output += ",";
                output += ",";
                output += ",";
                output += ",";
                output += ",";
                output += ",";

                writer.WriteLine(output);
            }
        }

        private static string QuantityBuilderSendys(string quantity)
        {
            // Null becomes empty, and each comma becomes a point.
            return (quantity ?? string.Empty).Replace(",", ".");
        }

        private static string DateBuilderSendys(DateTime dateValue)
        {
            // Day and month are zero-padded to two digits, so a day of 5 becomes 05, and the
            // result reads year, month, day.
            string d = dateValue.Day.ToString(CultureInfo.InvariantCulture);
            if (d.Length == 1) d = "0" + d;
            string m = dateValue.Month.ToString(CultureInfo.InvariantCulture);
            if (m.Length == 1) m = "0" + m;
            return dateValue.Year.ToString(CultureInfo.InvariantCulture) + m + d;
        }
    }
}
