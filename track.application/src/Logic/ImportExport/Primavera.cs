/*
 * Produces two Primavera text exports. Primavera.generateFile turns an already-computed DataTable
 * into fixed-width lines. Its private helpers right-align the employee number and quantity and
 * write the date as day, month, year. PrimaveraTaskManagementPortalExport runs one SQL query per
 * employee for task-coded movements, turns the results into grid rows, and serializes them as
 * semicolon-separated lines with a timestamped file name. The two classes share no state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.infrastructure.logging;

namespace track.application.Logic.ImportExport
{
    public class Primavera
    {
        public Primavera() { }

        /// <summary>
        /// Writes one line per DataTable row by concatenating columns with no separators, so each
        /// column must already hold its fixed width. Exceptions are logged and thrown on to the
        /// caller, and can leave the file partly written and not closed.
        /// </summary>
        public void generateFile(DataTable dtResult, string path, string mealAllowance = "", bool statistics = true)
        {
            try
            {
                StreamWriter sw = File.CreateText(path);
                for (int i = 0; i < dtResult.Rows.Count; i++)
                {
                    // A row is written when at least one of HorasFaltas, Funcionario or Codigo is
                    // non-empty. DBNull reads as an empty string, so rows where all three are
                    // missing are skipped.
                    if (
                            (dtResult.Rows[i]["HorasFaltas"].ToString().CompareTo("") != 0) ||
                            (dtResult.Rows[i]["Funcionario"].ToString().CompareTo("") != 0) ||
                            (dtResult.Rows[i]["Codigo"].ToString().CompareTo("") != 0)
                        )
                    {
                        // Order within the line: HorasFaltas, employee number (10), date, code,
                        // quantity (6), Horas, meal allowance, shift allowance, the optional
                        // statistics flag and the processing flag.
                        string lineClock = dtResult.Rows[i]["HorasFaltas"].ToString();

                        string emp = dtResult.Rows[i]["Funcionario"].ToString();
                        lineClock = lineClock + EmployeeNumber(emp);

                        string dt = dtResult.Rows[i]["Data"].ToString();
                        lineClock = lineClock + DateBuilder(dt);

                        string cod = dtResult.Rows[i]["Codigo"].ToString();
                        lineClock = lineClock + cod;

                        string qty = dtResult.Rows[i]["Duracao"].ToString();
                        qty = StringHelper.FormatQuantity(qty);

                        lineClock = lineClock + QuantityBuilder(qty);

                        lineClock = lineClock + dtResult.Rows[i]["Horas"].ToString();

                        // A non-empty mealAllowance argument replaces the Subs.Alimentacao column
                        // on every row.
                        if (mealAllowance != "")
                        {
                            lineClock = lineClock + mealAllowance;
                        }
                        else
                        {
                            lineClock = lineClock + dtResult.Rows[i]["Subs.Alimentacao"].ToString();
                        }

                        lineClock = lineClock + dtResult.Rows[i]["Subs.Turno"].ToString();

                        // With statistics false, the ExcluiEstatisticas column is left out
                        // entirely, so every later column shifts left.
                        if (statistics)
                        {
                            lineClock = lineClock + dtResult.Rows[i]["ExcluiEstatisticas"].ToString();
                        }

                        lineClock = lineClock + dtResult.Rows[i]["ExcluiProcessamento"].ToString();

                        sw.WriteLine(lineClock);

                        lineClock = string.Empty;
                    }
                }
                if (sw != null)
                {
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error("", e);
                throw;
            }
        }

        /// <summary>
        /// Right-aligns the number in 10 characters, e.g. "123" gets seven leading spaces. An empty
        /// string or one longer than 10 becomes ten spaces, so the number is lost.
        /// </summary>
        private string EmployeeNumber(string Number)
        {
            switch (Number.Length)
            {
                case 1:
                    return "         " + Number;
                case 2:
                    return "        " + Number;
                case 3:
                    return "       " + Number;
                case 4:
                    return "      " + Number;
                case 5:
                    return "     " + Number;
                case 6:
                    return "    " + Number;
                case 7:
                    return "   " + Number;
                case 8:
                    return "  " + Number;
                case 9:
                    return " " + Number;
                case 10:
                    return Number;
            }
            return "          ";
        }
        /// <summary>
        /// A 6-char field, right-aligned with spaces. Example: "1.5"
        /// is "   1.5", while "10.5" is "  10.5". Any other length becomes "   0.0".
        /// </summary>
        private string QuantityBuilder(string Quantity)
        {
            // Commas become dots before the length is measured, so "1,5" is handled like "1.5".
            Quantity = Quantity.Replace(",", ".");
            switch (Quantity.Length)
            {
                case 1:
                    return "     " + Quantity;
                case 2:
                    return "    " + Quantity;
                case 3:
                    return "   " + Quantity;
                case 4:
                    return "  " + Quantity;
                case 5:
                    return " " + Quantity;
                case 6:
                    return Quantity;
            }
            return "   0.0";
        }
        /// <summary>
        /// Parses the text with the current culture's date rules and returns a two-digit day, a
        /// two-digit month and then the year; day 5 and month 3 give "0503" followed by the year.
        /// Text that cannot be parsed throws, which ends generateFile through its rethrowing catch.
        /// </summary>
        private string DateBuilder(string Date)
        {
            DateTime dt = Convert.ToDateTime(Date.ToString());
            string day = dt.Day.ToString();
            if (day == string.Empty) { day = "  "; }
            if (day.Length == 1) { day = "0" + dt.Day.ToString(); }

            string month = dt.Month.ToString();
            if (month == string.Empty) { month = "  "; }
            if (month.Length == 1) { month = "0" + dt.Month.ToString(); }

            string year = dt.Year.ToString();
            if (year == string.Empty) { year = "  "; }

            return day + month + year;
        }
    }

    /// <summary>
    /// Primavera Task Management TXT export.
    /// </summary>
    public sealed class PrimaveraTaskManagementPortalExport
    {
        private readonly ILogicContext _logic;

        public PrimaveraTaskManagementPortalExport(ILogicContext logic)
        {
            _logic = logic;
        }

        /// <summary>
        /// Rows are appended employee by employee in the given order, and each employee's rows
        /// follow the query's date order.
        /// </summary>
        public List<PrimaveraTaskManagementGridRow> BuildGridRows(
            IReadOnlyList<Guid> employeeIds,
            DateTime startDate,
            DateTime endInclusive)
        {
            var list = new List<PrimaveraTaskManagementGridRow>();
            foreach (var id in employeeIds)
            {
                var rows = QueryMovementsForEmployee(id, startDate, endInclusive);
                list.AddRange(PrimaveraTaskManagementGridRow.FromQueryRows(rows));
            }

            return list;
        }

        /// <summary>
        /// Each row becomes Number;Date;MovType;Code on its own line. The encoder writes no
        /// byte-order mark, and empty input gives an empty array.
        /// </summary>
        public static byte[] BuildExportFileUtf8(IEnumerable<PrimaveraTaskManagementGridRow> rows)
        {
            var sb = new StringBuilder();
            foreach (var row in rows)
            {
                sb.Append(row.Number).Append(';').Append(row.Date).Append(';')
                    .Append(row.MovType).Append(';').Append(row.Code).AppendLine();
            }

            return new UTF8Encoding(false).GetBytes(sb.ToString());
        }

        /// <summary>
        /// Uses the local current time to the minute, so two exports in the same minute get the
        /// same name.
        /// </summary>
        public static string BuildDownloadFileName()
        {
            return "Primavera" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm", CultureInfo.InvariantCulture) + ".txt";
        }

        private IEnumerable<PrimaveraTaskManagementQueryRow> QueryMovementsForEmployee(
            Guid employeeId,
            DateTime startDate,
            DateTime endInclusive)
        {
            string id = employeeId.ToString();
            string di = DateTimeHelper.DateTimeToString(startDate);
            string df = DateTimeHelper.DateTimeToString(endInclusive);
            // SET DATEFORMAT ymd makes SQL Server read the BETWEEN date literals as
            // year-month-day.
            const string formatDate = "SET DATEFORMAT ymd ";

            // Keeps movements of this employee within the inclusive date range that are not
            // deleted or ignored and are time movements or unmarked. They must also be approved or
            // unmarked, approved by a superior, and have a work code other than 0 to 10 that
            // matches a TaskManagement code.
            string sql = formatDate + @"
            SELECT e.rhEmployeeNumber AS RhEmployeeNumber, m.date AS Date, m.movimentType AS MovimentType, m.workCode AS WorkCode
            FROM Moviments as m, MovimentsType as mt, devices as d, Employees as e, department as dep, TaskManagement tm
            WHERE m.deletedAt IS NULL AND mt.deletedAt IS NULL AND e.deletedAt IS NULL AND dep.deletedAt IS NULL AND tm.deletedAt IS NULL 
            AND (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) AND m.idEmployee = '" + id + @"' AND e.idEmployees = '" + id + @"' 
            AND e.idDepartment = dep.idDepartment AND m.movimentType = mt.idMovimentsType AND m.device = d.idDevices AND m.ignored = 0 AND m.date BETWEEN '" + di + "' AND '" + df + @"' 
            AND m.workcode <> '0' AND m.workcode <> '1' AND m.workcode <> '2' AND m.workcode <> '3' AND m.workcode <> '4' AND m.workcode <> '5' AND m.workcode <> '6' AND m.workcode <> '7' AND m.workcode <> '8' AND m.workcode <> '9' AND m.workcode <> '10' AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1 AND tm.code = m.workCode
            ORDER BY m.date ASC";

            // ToList enumerates the results inside the try, so a read failure is logged here. That
            // employee then contributes no rows, while the others still export.
            try
            {
                return _logic.QueryCustom<PrimaveraTaskManagementQueryRow>(sql, null).ToList();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("PrimaveraTaskManagementPortalExport query", ex);
                return Array.Empty<PrimaveraTaskManagementQueryRow>();
            }
        }
    }
}
