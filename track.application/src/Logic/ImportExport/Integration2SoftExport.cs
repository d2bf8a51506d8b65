/*
 * Collects extra-hour and absence records for the chosen employees into one untyped DataTable,
 * then formats that table as fixed-width text lines. BuildExport creates the table, calls
 * AppendEmployeeRows once per employee id and converts the table into grid rows; the same table is
 * then passed to WriteExportLines or BuildExportFileUtf8 to produce the file. Rows are stored with
 * comma decimals and unpadded codes, and the writer pads, reformats and concatenates them, so both
 * sides depend on the column names set in CreateEmptyRawTable. Failures while reading data are
 * logged and skipped, so a partial table can come back without an exception.
 */
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.infrastructure.logging;
using track.domain;
using track.domain.Entities;

namespace track.application.Logic.ImportExport;

/// <summary>
/// Integration2Soft-style export: merges extra hours and absences of the selected employees.
/// </summary>
public sealed class Integration2SoftExport
{
    private readonly ILogicContext _logic;

    public Integration2SoftExport(ILogicContext logic)
    {
        _logic = logic;
    }

    /// <summary>
    /// Builds the raw table used by <see cref="WriteExportLines"/> and the grid DTOs.
    /// </summary>
    public (DataTable Raw, List<track.application.Models.Integration2SoftGridRow> Rows) BuildExport(
        IEnumerable<Guid> employeeIds,
        DateTime startDate,
        DateTime endDateInclusive,
        int filterMode)
    {
        var raw = CreateEmptyRawTable();
        // Ids are not deduplicated, so a repeated id adds that employee's records twice.
        foreach (var id in employeeIds)
        {
            AppendEmployeeRows(id, startDate, endDateInclusive, filterMode, raw);
        }

        var rows = track.application.Models.Integration2SoftGridRow.FromRawTable(raw);
        return (raw, rows);
    }

    private void AppendEmployeeRows(Guid id, DateTime startDate, DateTime endDateInclusive, int filterMode, DataTable raw)
    {
        // An id not found among the auxiliary employees contributes no rows.
        var emp = _logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == id);
        if (emp == null)
        {
            return;
        }

        var employeeIds = new List<Guid> { id };
        // Each "only" mode turns off the other kind of record, and any other filterMode value
        // includes both.
        var wantExtraHours = filterMode != (int)EmployeesHoursEnum.OnlyAbsencesHours;
        var wantAbsences = filterMode != (int)EmployeesHoursEnum.OnlyExtraHours;

        if (wantExtraHours)
        {
            // An exception anywhere in this block stops the remaining extra hours for this
            // employee, but the absences below still run.
            try
            {
                var extras = _logic.CrudService
                    .GetByFilters<ExtraHourDto>(new[]
                    {
                        CrudFilter.In("IdEmployees", employeeIds),
                        CrudFilter.Between("Date", startDate, endDateInclusive),
                    })
                    .OrderBy(x => x.Date)
                    .ToList();

                if (extras != null && extras.Count > 0)
                {
                    // The threshold is read once per employee and subtracted from each of that
                    // employee's records.
                    var minExtra = _logic.Core.GetMinExtraHoursToExport(emp);
                    foreach (var ex in extras)
                    {
                        var qtyStr = ex.Quantity.ToString(CultureInfo.InvariantCulture);
                        var empNumeric = string.IsNullOrWhiteSpace(emp.RhEmployeeNumber)
                            ? emp.Number.ToString(CultureInfo.InvariantCulture)
                            : emp.RhEmployeeNumber.Trim();

                        // With a threshold of 1, a quantity of 0.5 or exactly 1 is skipped and 2.5
                        // is exported as "1.50". With no threshold, the quantity keeps its own
                        // invariant text, such as "2.5".
                        if (minExtra > 0)
                        {
                            try
                            {
                                if (minExtra > ex.Quantity) continue;
                                var sub = ex.Quantity - minExtra;
                                if (sub > 0m)
                                {
                                    qtyStr = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", sub);
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            catch (Exception ex1)
                            {
                                AppLog.Log.Error("Integration2SoftExport extra hours threshold", ex1);
                            }
                        }

                        var extraRow = raw.NewRow();
                        extraRow["HorasFaltas"] = "H";
                        extraRow["Funcionario"] = empNumeric;
                        extraRow["Data"] = ex.Date;
                        extraRow["Codigo"] = _logic.Core.GetCodeFromTypeExtraHours(ex.IdTypeExtraHours);
                        // The quantity is stored with a comma as decimal separator, and
                        // QuantityBuilder turns it back into a dot when writing.
                        extraRow["Duracao"] = qtyStr.Replace('.', ',');
                        extraRow["Horas"] = "1";
                        extraRow["Subs.Alimentacao"] = "0";
                        extraRow["Subs.Turno"] = "0";
                        extraRow["ExcluiEstatisticas"] = "0";
                        extraRow["ExcluiProcessamento"] = "0";
                        raw.Rows.Add(extraRow);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Integration2SoftExport extra hours", ex);
            }
        }

        if (!wantAbsences)
        {
            return;
        }

        try
        {
            // The absence fetch has its own guard, so a failure here does not discard extra-hour
            // rows already added.
            var abs = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(
                employeeIds,
                startDate,
                endDateInclusive,
                null,
                0,
                1,
                true);

            if (abs != null && abs.Count > 0)
            {
                foreach (var ab in abs)
                {
                    var empNumeric = string.IsNullOrWhiteSpace(emp.RhEmployeeNumber)
                        ? emp.Number.ToString(CultureInfo.InvariantCulture)
                        : emp.RhEmployeeNumber.Trim();

                    // The duration becomes fractional hours: 7 hours 30 minutes gives 7.5, stored
                    // as "7,5".
                    var duration = new TimeSpan(ab.Hours, ab.Minutes, 0);
                    var durStr = duration.TotalHours.ToString(CultureInfo.InvariantCulture);

                    var absRow = raw.NewRow();
                    absRow["HorasFaltas"] = "F";
                    absRow["Funcionario"] = empNumeric;
                    // Absences are dated by their end date.
                    absRow["Data"] = ab.EndDate;
                    absRow["Codigo"] = ab.ReasonCode;
                    absRow["Duracao"] = durStr.Replace('.', ',');
                    absRow["Horas"] = "1";
                    // The flag is 1 only for eight or more whole hours, and minutes are ignored,
                    // so 7 hours 59 minutes gives 0.
                    absRow["Subs.Alimentacao"] = ab.Hours >= 8 ? "1" : "0";
                    absRow["Subs.Turno"] = "0";
                    absRow["ExcluiEstatisticas"] = "0";
                    absRow["ExcluiProcessamento"] = "0";
                    raw.Rows.Add(absRow);
                }
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Integration2SoftExport absences", ex);
        }
    }

    /// <summary>
    /// These column names are the keys used by both row builders and by WriteExportLines, so
    /// renaming one means changing it everywhere. Data is the only typed column; all the others
    /// hold text.
    /// </summary>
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
            },
        };
    }

    /// <summary>
    /// UTF-8 text body for saving to disk or sending as bytes (same line format as <see cref="WriteExportLines"/>).
    /// </summary>
    public static byte[] BuildExportFileUtf8(DataTable raw)
    {
        using var ms = new MemoryStream();
        // UTF8Encoding(false) writes no byte order mark. leaveOpen lets the stream be read after
        // the writer has been disposed and flushed.
        using (var writer = new StreamWriter(ms, new UTF8Encoding(false), 1024, leaveOpen: true))
        {
            WriteExportLines(writer, raw);
        }

        return ms.ToArray();
    }

    /// <summary>
    /// Writes one line per raw row.
    /// </summary>
    public static void WriteExportLines(TextWriter writer, DataTable? raw)
    {
        // A null or empty table writes nothing.
        if (raw == null || raw.Rows.Count == 0)
        {
            return;
        }

        for (var i = 0; i < raw.Rows.Count; i++)
        {
            var temp = raw.Rows[i];
            // A row is skipped only when its type, employee and code are all empty; if any one of
            // them is set, the line is written.
            if (string.IsNullOrEmpty(temp["HorasFaltas"]?.ToString())
                && string.IsNullOrEmpty(temp["Funcionario"]?.ToString())
                && string.IsNullOrEmpty(temp["Codigo"]?.ToString()))
            {
                continue;
            }

            // Each line concatenates, with no separators: the type letter, the employee
            // right-aligned in 10 characters, the date as ddMMyyyy, a 3-character code, the
            // quantity right-aligned in 6 characters, then the five single-character flags.
            var sb = (temp["HorasFaltas"]?.ToString() ?? string.Empty);
            sb += EmployeeNumber(temp["Funcionario"]?.ToString() ?? string.Empty);
            // Data must hold a DateTime, since a DBNull would fail the cast. The value is turned
            // into invariant text here and parsed back by DateBuilder.
            sb += DateBuilder(((DateTime)temp["Data"]).ToString(CultureInfo.InvariantCulture));
            // Extra-hour codes go through the same padding, so a one- or two-character code on an
            // H row also gets the F prefix.
            sb += AbsencesHoursCode(temp["Codigo"]?.ToString() ?? string.Empty);
            var qtyFmt = temp["Duracao"]?.ToString() ?? string.Empty;
            qtyFmt = StringHelper.FormatQuantity(qtyFmt);
            sb += QuantityBuilder(qtyFmt);
            sb += temp["Horas"]?.ToString() ?? string.Empty;
            sb += temp["Subs.Alimentacao"]?.ToString() ?? string.Empty;
            sb += temp["Subs.Turno"]?.ToString() ?? string.Empty;
            sb += temp["ExcluiEstatisticas"]?.ToString() ?? string.Empty;
            sb += temp["ExcluiProcessamento"]?.ToString() ?? string.Empty;
            writer.WriteLine(sb);
        }
    }

    private static string QuantityBuilder(string quantity)
    {
        // Commas are turned back into dots before padding, so "7,5" becomes "   7.5".
        quantity = quantity.Replace(",", ".");
        // Any length outside 1 to 6 yields the fixed text "   0.0" in place of the value.
        return quantity.Length switch
        {
            1 => "     " + quantity,
            2 => "    " + quantity,
            3 => "   " + quantity,
            4 => "  " + quantity,
            5 => " " + quantity,
            6 => quantity,
            _ => "   0.0"
        };
    }

    private static string DateBuilder(string date)
    {
        // Both directions use the invariant culture, so parsing the text back restores the
        // DateTime that was formatted.
        var d = Convert.ToDateTime(date, CultureInfo.InvariantCulture);
        var day = d.Day.ToString(CultureInfo.InvariantCulture);
        // Day and month are zero-padded to two digits and the year is appended as it is. Day 5 of
        // month 3 gives "0503" followed by the four-digit year, 8 characters in all.
        if (day.Length == 1) day = "0" + day;
        var month = d.Month.ToString(CultureInfo.InvariantCulture);
        if (month.Length == 1) month = "0" + month;
        var year = d.Year.ToString(CultureInfo.InvariantCulture);
        return day + month + year;
    }

    private static string AbsencesHoursCode(string code)
    {
        // One-character codes get the "F0" prefix and two-character codes get "F", so the result
        // is 3 characters. Empty or over-long codes become "F00".
        return code.Length switch
        {
            1 => "F0" + code,
            2 => "F" + code,
            3 => code,
            _ => "F00"
        };
    }

    private static string EmployeeNumber(string number)
    {
        // The employee number is right-aligned in 10 characters, so "123" becomes seven spaces and
        // then "123". A number longer than 10 characters is replaced by 10 spaces.
        return number.Length switch
        {
            1 => "         " + number,
            2 => "        " + number,
            3 => "       " + number,
            4 => "      " + number,
            5 => "     " + number,
            6 => "    " + number,
            7 => "   " + number,
            8 => "  " + number,
            9 => " " + number,
            10 => number,
            _ => "          "
        };
    }
}
