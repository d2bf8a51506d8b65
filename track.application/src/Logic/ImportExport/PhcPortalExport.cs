/*
 * Exports extra hours and absences for a set of employees as fixed-width text lines. BuildRows
 * walks the employee ids in order and, depending on the mode, adds extra-hour rows (type "02") and
 * absence rows (type "01"), each already formatted as strings. BuildTxtUtf8 then pads or cuts each
 * field to its column and returns the bytes. GetFileName names the file by mode and a minute-level
 * timestamp. The logic context passed in supplies the employee, department and extra-hour type
 * lists that BuildRows reads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace track.application.Logic.ImportExport;

/// <summary>
/// Generates a text file for the PHC HR portal.
/// </summary>
public static class PhcPortalExport
{
    /// <summary>
    /// Any mode value other than these three makes BuildRows return an empty list, and GetFileName
    /// adds no prefix for it.
    /// </summary>
    public const int ModeAll = 0;
    public const int ModeExtraHours = 1;
    public const int ModeAbsences = 2;

    /// <summary>
    /// One output line before padding. Every property defaults to an empty string, so BuildTxtUtf8
    /// can measure and pad fields without null checks.
    /// </summary>
    public sealed class Row
    {
        public string Company { get; init; } = string.Empty;
        public string NumberEmployee { get; init; } = string.Empty;
        public string NameEmployee { get; init; } = string.Empty;
        public string Date { get; init; } = string.Empty;
        public string Type { get; init; } = string.Empty;
        public string Quantity { get; init; } = string.Empty;
        public string Factor { get; init; } = string.Empty;
        public string Code { get; init; } = string.Empty;
        public string CodeDepartment { get; init; } = string.Empty;
    }

    /// <summary>
    /// Builds export rows grouped per employee, in the order of the given employee ids.
    /// </summary>
    public static List<Row> BuildRows(
        ILogicContext logic,
        IReadOnlyList<Guid> employeeIdsOrdered,
        DateTime startDate,
        DateTime endInclusive,
        int mode)
    {
        // ModeAll turns on both sections, and for each employee the extra-hour rows come before
        // the absence rows.
        bool all = mode == ModeAll;
        bool doEh = mode == ModeExtraHours || all;
        bool doAbs = mode == ModeAbsences || all;

        // The enabled employees are used when that list is present, and the full list only when it
        // is null. Ids not found in the chosen list are skipped.
        var employees = logic.EmployeeDetails.EmployeeEnabledList ?? logic.EmployeeDetails.EmployeeList ?? Enumerable.Empty<EmployeeAggregateDto>();
        var departments = logic.AuxiliarTables.Departments ?? new List<DepartmentDto>();
        var typesEh = logic.AuxiliarTables.TypeExtraHours ?? new List<TypeExtraHourDto>();

        var rows = new List<Row>();

        foreach (var id in employeeIdsOrdered)
        {
            var aggregate = employees.FirstOrDefault(e => e.IdEmployees == id);
            if (aggregate == null)
            {
                continue;
            }

            var employee = aggregate.Employee;
            // A single-element list, because the repository queries below take a set of employees.
            var ids = new List<Guid> { id };

            if (doEh)
            {
                var extraHours = logic.CrudService.GetByFilters<ExtraHourDto>(
                    new[] { CrudFilter.In<Guid>("IdEmployees", ids), CrudFilter.Between("Date", startDate, endInclusive) },
                    new[] { CrudOrderBy.Ascending("Date") });

                if (extraHours != null && extraHours.Count > 0)
                {
                    // Work-resume records for the period are loaded once per employee and checked
                    // below against each extra hour's processing day.
                    var extraHourDtos = logic.WorkResumeRepository.GetWorkResumeAggregate(
                        ids, startDate, endInclusive, false, false, true, true, false, false, false);

                    int extraTolerance = logic.Core.GetMinExtraHoursToExport(employee);

                    foreach (var extraHour in extraHours)
                    {
                        // An extra hour is kept if its type is in the ignore-approval set or if a
                        // work resume exists on its DateOfProccess day. The row itself is dated by
                        // extraHour.Date.
                        if (!DomainLogicHelper.IsTypeExtraHoursToIgnoreApproved(extraHour.IdTypeExtraHours) &&
                            extraHourDtos.FirstOrDefault(wr => wr.WorkResume.Date.Date == extraHour.DateOfProccess.Date) == null)
                        {
                            continue;
                        }

                        // Invariant culture writes a dot as the decimal mark whatever the
                        // machine's culture is.
                        string quantity = extraHour.Quantity.ToString(CultureInfo.InvariantCulture);

                        // A positive tolerance is subtracted, and entries at or below it are
                        // dropped. For example, quantity 3 with tolerance 1 becomes "2.00", while
                        // quantity 1 with tolerance 1 is skipped.
                        if (extraTolerance > 0)
                        {
                            try
                            {
                                if (extraTolerance > extraHour.Quantity)
                                {
                                    continue;
                                }

                                decimal remaining = extraHour.Quantity - extraTolerance;
                                if (remaining > 0)
                                {
                                    quantity = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", remaining);
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            catch (Exception ex)
                            {
                                logic.LogExceptions(string.Empty, ex, nameof(PhcPortalExport));
                            }
                        }

                        // The HR employee number is used when it is non-blank after trimming,
                        // otherwise the internal number.
                        string numberEmployee = (employee.RhEmployeeNumber ?? string.Empty).Trim();
                        if (string.IsNullOrEmpty(numberEmployee))
                        {
                            numberEmployee = employee.Number.ToString(CultureInfo.InvariantCulture);
                        }

                        // The quantity is rounded to one decimal with Math.Round's default
                        // half-to-even rule, e.g. 1.46 becomes 1.5 and is written as "1.50".
                        // Values of zero or below after rounding are not exported.
                        double qty = 0;
                        try
                        {
                            qty = Math.Round(Conversions.GetDouble(quantity, 0), 1);
                        }
                        catch (Exception ex)
                        {
                            logic.LogExceptions(string.Empty, ex, nameof(PhcPortalExport));
                        }

                        if (qty <= 0)
                        {
                            continue;
                        }

                        // An unknown extra-hour type gives factor 0, written as "0.000000", and an
                        // unknown department gives an empty code.
                        decimal factor = typesEh.FirstOrDefault(x => x.IdTypeExtraHours == extraHour.IdTypeExtraHours)?.Factor ?? 0m;
                        string deptCode = departments.FirstOrDefault(x => x.IdDepartment == employee.IdDepartment)?.Code ?? string.Empty;

                        rows.Add(new Row
                        {
                            Company = employee.NotesDecrypt ?? string.Empty,
                            NumberEmployee = numberEmployee,
                            NameEmployee = employee.Name ?? string.Empty,
                            Date = extraHour.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                            Type = "02",
                            Quantity = qty.ToString("0.00", CultureInfo.InvariantCulture),
                            Factor = factor.ToString("0.000000", CultureInfo.InvariantCulture),
                            Code = logic.Core.GetCodeFromTypeExtraHours(extraHour.IdTypeExtraHours) ?? string.Empty,
                            CodeDepartment = deptCode
                        });
                    }
                }
            }

            if (doAbs)
            {
                var absences = logic.AbsenceRepository.GetAbsencesWithReasonListDto(
                    ids, startDate, endInclusive, null, 0, 1, true);

                if (absences != null && absences.Count > 0)
                {
                    foreach (var absence in absences)
                    {
                        // The absence length comes from whole hours and minutes, and zero-length
                        // absences are skipped.
                        var abstime = new TimeSpan(absence.Hours, absence.Minutes, 0);
                        if (abstime.TotalMinutes <= 0)
                        {
                            continue;
                        }

                        string numberEmployee = (employee.RhEmployeeNumber ?? string.Empty).Trim();
                        if (string.IsNullOrEmpty(numberEmployee))
                        {
                            numberEmployee = employee.Number.ToString(CultureInfo.InvariantCulture);
                        }

                        string hoursText;
                        if (abstime.Minutes != 0)
                        {
                            // Leftover minutes round to half hours: 1 to 30 minutes become ",50",
                            // 31 to 59 round up to the next hour. Example: 2h10 is "2,50" and 2h45
                            // is "3,00".
                            hoursText = abstime.Minutes <= 30
                                ? (int)abstime.TotalHours + ",50"
                                : ((int)abstime.TotalHours + 1) + ",00";
                        }
                        else
                        {
                            // Whole hours also use a comma. BuildTxtUtf8 strips it, so 3 hours
                            // ends as "300" before padding.
                            hoursText = (int)abstime.TotalHours + ",00";
                        }

                        string deptCode = departments.FirstOrDefault(x => x.IdDepartment == employee.IdDepartment)?.Code ?? string.Empty;

                        // Absences carry a fixed zero factor, use the reason code as their code
                        // and are dated by the absence start date.
                        rows.Add(new Row
                        {
                            Company = employee.NotesDecrypt ?? string.Empty,
                            NumberEmployee = numberEmployee,
                            NameEmployee = employee.Name ?? string.Empty,
                            Date = absence.StartDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                            Type = "01",
                            Quantity = hoursText,
                            Factor = "0.000000",
                            Code = absence.ReasonCode ?? string.Empty,
                            CodeDepartment = deptCode
                        });
                    }
                }
            }
        }

        return rows;
    }

    /// <summary>
    /// Each line has single-space-separated columns: company 3, employee number 11, name 20, date,
    /// type, quantity 10, factor 10, code 3 and department 24, plus a trailing space. Only company
    /// and name are cut when too long. The other padded fields just grow, which widens the line.
    /// </summary>
    public static byte[] BuildTxtUtf8(IReadOnlyList<Row> rows)
    {
        using var stream = new MemoryStream();
        // The writer's block ends before ToArray, so the lines it buffered are in the stream when
        // the bytes are copied.
        using (var sw = ImportExportTxtEncoding.CreateWriter(stream, 2048, true))
        {
            foreach (var row in rows)
            {
                string company = row.Company;
                while (company.Length > 3)
                {
                    company = company.Substring(0, 3);
                }

                // A short company value is zero-padded on the left, e.g. "7" becomes "007".
                while (company.Length < 3)
                {
                    company = "0" + company;
                }

                company += " ";

                string numberEmployee = row.NumberEmployee;
                while (numberEmployee.Length < 11)
                {
                    numberEmployee = "0" + numberEmployee;
                }

                company += numberEmployee + " ";

                string nameEmployee = row.NameEmployee;
                while (nameEmployee.Length > 20)
                {
                    nameEmployee = nameEmployee.Substring(0, 20);
                }

                while (nameEmployee.Length < 20)
                {
                    nameEmployee += " ";
                }

                company += nameEmployee + " ";
                company += row.Date + " ";
                company += row.Type + " ";

                // Both decimal marks are removed, so the quantity carries two implied decimals:
                // "1.50" becomes "150" and then "0000000150".
                string quantity = row.Quantity.Replace(",", string.Empty).Replace(".", string.Empty);
                while (quantity.Length < 10)
                {
                    quantity = "0" + quantity;
                }

                company += quantity + " ";

                // The factor keeps six implied decimals, e.g. "1.500000" becomes "1500000" and
                // then "0001500000".
                string factor = row.Factor.Replace(",", string.Empty).Replace(".", string.Empty);
                while (factor.Length < 10)
                {
                    factor = "0" + factor;
                }

                company += factor + " ";

                string codeEh = row.Code;
                while (codeEh.Length < 3)
                {
                    codeEh = "0" + codeEh;
                }

                company += codeEh + " ";

                string codeDept = row.CodeDepartment;
                while (codeDept.Length < 24)
                {
                    codeDept += " ";
                }

                company += codeDept + " ";

                sw.WriteLine(company);
            }
        }

        return stream.ToArray();
    }

    /// <summary>
    /// The name is "PHC_", then the stamp as yyyy_MM_dd_HH_mm, then ".txt". Extra-hours mode
    /// prefixes the localized extra-hours text with its spaces removed. Absences mode prefixes the
    /// localized absences text unchanged.
    /// </summary>
    public static string GetFileName(int mode, DateTime stamp)
    {
        string ts = stamp.ToString("yyyy_MM_dd_HH_mm", CultureInfo.InvariantCulture);
        string file = "PHC_" + ts + ".txt";
        return mode switch
        {
            ModeExtraHours => Resx.ExtraHrs.Replace(" ", string.Empty) + file,
            ModeAbsences => Resx.Absences + file,
            _ => file
        };
    }
}
