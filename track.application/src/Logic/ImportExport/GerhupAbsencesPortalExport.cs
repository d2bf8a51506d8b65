/*
 * Turns stored absences and vacations for a date range into rows for the S02_001 monthly absences
 * workbook, then into xlsx bytes. BuildRows walks the requested employee ids in order and, for
 * each id it can resolve, queries absences and then vacations, so the output is grouped by
 * employee with absences before vacations. BuildWorkbookBytes lays the rows out by position in a
 * fixed column order, and GetWorkbookFileName gives the matching file name; no state is kept
 * between these calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using track.application.Interfaces;
using track.domain.Constants;
using track.domain.Entities;
using ClosedXML.Excel;

namespace track.application.Logic.ImportExport;

/// <summary>Exportação mensal GeRHuP (S02_001 Ausências v1.0) a partir dos registos de ausência e férias na BD.</summary>
public static class GerhupAbsencesPortalExport
{
    /// <summary>
    /// One output line of the export; every property is text already formatted for the sheet,
    /// defaults to empty rather than null, and maps by position to a column in BuildWorkbookBytes.
    /// </summary>
    public sealed class Row
    {
        public string ProfessionalSituation { get; init; } = string.Empty;
        public string BeginDate { get; init; } = string.Empty;
        public string EndDate { get; init; } = string.Empty;
        public string Code { get; init; } = string.Empty;
        public string Hours { get; init; } = string.Empty;
        public string BeginTime { get; init; } = string.Empty;
        public string EndTime { get; init; } = string.Empty;
        public string Relationship { get; init; } = string.Empty;
        public string FamilyCode { get; init; } = string.Empty;
        public string Name { get; init; } = string.Empty;
        public string Comments { get; init; } = string.Empty;
    }

    /// <summary>
    /// Ids are resolved only against the enabled employee list, or the full list when the enabled
    /// list is null; ids not found there produce no rows.
    /// </summary>
    public static List<Row> BuildRows(
        ILogicContext logic,
        IReadOnlyList<Guid> employeeIdsOrdered,
        DateTime startDate,
        DateTime endInclusive)
    {
        var enabled = logic.EmployeeDetails.EmployeeEnabledList ?? logic.EmployeeDetails.EmployeeList ?? Enumerable.Empty<track.application.Dtos.Aggregates.EmployeeAggregateDto>();
        // ToDictionary throws if the list holds the same IdEmployees twice; if both lists are null
        // the empty fallback makes every id get skipped.
        var employeeById = enabled.ToDictionary(e => e.IdEmployees, e => e.Employee);

        var rows = new List<Row>();
        foreach (Guid empId in employeeIdsOrdered)
        {
            if (!employeeById.TryGetValue(empId, out EmployeeDto? emp))
            {
                continue;
            }

            var oneEmployee = new List<Guid> { empId };
            // Queried one employee at a time so the rows follow the order of employeeIdsOrdered.
            var absences = logic.AbsenceRepository.GetAbsencesWithReasonListDto(
                oneEmployee,
                startDate,
                endInclusive);

            if (absences != null)
            {
                foreach (var abs in absences)
                {
                    // Absences whose reason counts as presence belong to the presences export,
                    // which keeps only those, so no absence passes the reason filter of both
                    // exports; absences with no reason stay here.
                    if (abs.Reason != null && abs.Reason.CountAsPresence != 0)
                    {
                        continue;
                    }
                    int hours = abs.Hours;
                    int minutes = abs.Minutes;
                    var sd = abs.StartDate;
                    var ed = abs.EndDate;
                    string beginDate = sd.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
                    string endDate = ed.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
                    string beginTime = sd.ToString("HH:mm", CultureInfo.InvariantCulture);
                    string endTime = ed.ToString("HH:mm", CultureInfo.InvariantCulture);
                    // Reports the absence as a whole day for 6, 7 or 8 whole hours, or for times
                    // 00:00 to 23:59, 00:00 to 00:00, or any equal start and end; e.g. 09:00 to
                    // 13:00 with Hours 4 keeps both times, while Hours 8 and Minutes 0 blanks
                    // them.
                    bool allDay = (((hours == 6 || hours == 7 || hours == 8) && minutes == 0)
                                   || (beginTime == "00:00" && endTime == "23:59")
                                   || (beginTime == "00:00" && endTime == "00:00")
                                   || beginTime == endTime);
                    if (allDay)
                    {
                        beginTime = string.Empty;
                        endTime = string.Empty;
                    }
                    string code = abs.ReasonCode ?? string.Empty;
                    // Left-pads the reason code with zeros to four characters: "7" becomes "0007",
                    // a null code becomes "0000", and longer codes pass unchanged.
                    while (code.Length < 4)
                    {
                        code = "0" + code;
                    }

                    rows.Add(new Row
                    {
                        ProfessionalSituation = emp.NumberProfessionalSituationDecrypt ?? string.Empty,
                        BeginDate = beginDate,
                        EndDate = endDate,
                        Code = code,
                        Hours = string.Empty,
                        BeginTime = beginTime,
                        EndTime = endTime,
                        Relationship = string.Empty,
                        FamilyCode = string.Empty,
                        Name = emp.Name ?? string.Empty,
                        Comments = abs.Justify ?? string.Empty,
                    });
                }

                // Vacations use the same range and always get the fixed code 0107 with no times,
                // so each period is a whole-day row from its start date to its end date.
                var vacations = logic.VacationRepository.GetVacationListDto(oneEmployee, startDate, endInclusive);
                if (vacations != null)
                {
                    foreach (VacationDto v in vacations)
                    {
                        var vsd = v.StartDate;
                        var ved = v.EndDate;
                        string beginDate = vsd.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
                        string endDate = ved.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
                        rows.Add(new Row
                        {
                            ProfessionalSituation = emp.NumberProfessionalSituationDecrypt ?? string.Empty,
                            BeginDate = beginDate,
                            EndDate = endDate,
                            Code = "0107",
                            Hours = string.Empty,
                            BeginTime = string.Empty,
                            EndTime = string.Empty,
                            Relationship = string.Empty,
                            FamilyCode = string.Empty,
                            Name = emp.Name ?? string.Empty,
                            Comments = v.Observations ?? string.Empty,
                        });
                    }
                }
            }
        }

        return rows;
    }

    public static byte[] BuildWorkbookBytes(IReadOnlyList<Row> rows, bool includeExtraFields)
    {
        // Column order must match the positional values given to Rows.Add below; the first nine
        // columns are always present.
        var dt = new DataTable();
        dt.Columns.Add("Sit.Prof", typeof(string));
        dt.Columns.Add("Início", typeof(string));
        dt.Columns.Add("Real", typeof(string));
        dt.Columns.Add("GeRHuP", typeof(string));
        dt.Columns.Add("Hora de ausência", typeof(string));
        dt.Columns.Add("Inicio", typeof(string));
        dt.Columns.Add("Fim", typeof(string));
        dt.Columns.Add("Parentesco/Relação familiar", typeof(string));
        dt.Columns.Add("Código do familiar", typeof(string));
        // Name and Comments become two extra columns only when requested, and each row then
        // supplies eleven values instead of nine.
        if (includeExtraFields)
        {
            dt.Columns.Add("Nome", typeof(string));
            dt.Columns.Add("Justificação", typeof(string));
        }

        foreach (var r in rows)
        {
            if (includeExtraFields)
            {
                dt.Rows.Add(r.ProfessionalSituation, r.BeginDate, r.EndDate, r.Code, r.Hours, r.BeginTime, r.EndTime, r.Relationship, r.FamilyCode, r.Name, r.Comments);
            }
            else
            {
                dt.Rows.Add(r.ProfessionalSituation, r.BeginDate, r.EndDate, r.Code, r.Hours, r.BeginTime, r.EndTime, r.Relationship, r.FamilyCode);
            }
        }

        using var wb = new XLWorkbook();
        // The sheet name equals the file name from GetWorkbookFileName without its extension; the
        // DataTable column names form the header row.
        wb.Worksheets.Add(dt, "S02_001_Ausencias_v1.0_TP");
        wb.Worksheet(1).Columns().AdjustToContents();

        // The workbook is saved into memory and copied out with ToArray, so the returned bytes
        // stay valid after both stream and workbook are disposed.
        using var stream = new MemoryStream();
        wb.SaveAs(stream);
        return stream.ToArray();
    }

    public static string GetWorkbookFileName() => "S02_001_Ausencias_v1.0_TP.xlsx";
}
