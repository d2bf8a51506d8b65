/*
 * Reads a fixed-width employee file into a DataTable preview, counts how many employees in it are
 * new, and then creates or updates employees from it. LoadPreviewFromFile cuts each non-blank line
 * into the eleven string columns set up by CreatePreviewSchema. ImportEmployees reads the number,
 * name, department, sub-department and admission date from each row, resolves or creates a
 * two-level department hierarchy, and adds or updates the employee through CrudService. Each
 * successful write is also applied to the in-memory AuxiliarTables and EmployeeDetails lists, so
 * later rows in the same import find the departments and employees that earlier rows created. Rows
 * without an integer employee number are skipped throughout.
 */
using System.Globalization;
using track.domain;
using track.domain.Entities;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.infrastructure.logging;

namespace track.application.Logic.ImportExport;

public sealed class SendysPortalImport
{
    /// <summary>
    /// Shared context whose repositories, cached lists and CrudService are both read and changed by
    /// the import.
    /// </summary>
    private readonly ILogicContext _logic;

    public SendysPortalImport(ILogicContext logic)
    {
        _logic = logic;
    }

    /// <summary>Fixed-width lines read with <see cref="FileHelper.ReadCSVText"/> and cut into fixed slices.</summary>
    public static System.Data.DataTable LoadPreviewFromFile(string fullPath)
    {
        var dt = CreatePreviewSchema();
        foreach (var wt in FileHelper.ReadCSVText(fullPath))
        {
            // ReadCSVText yields objects, so an item is skipped if it is not a string or is only
            // whitespace.
            if (wt is not string line || string.IsNullOrWhiteSpace(line))
                continue;
            // Lines shorter than the fixed layout are dropped without a log entry.
            TryAppendRow(line, dt);
        }
        return dt;
    }

    public static int CountNewEmployeesForLicense(ILogicContext logic, System.Data.DataTable? preview)
    {
        if (preview == null || preview.Rows.Count == 0)
            return 0;
        // The set of existing numbers is never extended, so a number that repeats in the preview
        // is counted once for every time it appears.
        var existing = new HashSet<int>(logic.AuxiliarTables.Employees.Select(e => e.Number));
        var n = 0;
        foreach (System.Data.DataRow row in preview.Rows)
        {
            if (!TryGetEmployeeNumber(row, out var num))
                continue;
            if (!existing.Contains(num))
                n++;
        }
        return n;
    }

    public int ImportEmployees(System.Data.DataTable dt)
    {
        if (dt == null || dt.Rows.Count == 0)
            return 0;

        // The count includes new employees that were added and existing employees that were
        // updated.
        var imported = 0;
        foreach (System.Data.DataRow row in dt.Rows)
        {
            if (!TryGetEmployeeNumber(row, out var number))
                continue;

            // Apostrophes are removed from the name. The value is not trimmed here, because
            // TryAppendRow has already trimmed it.
            var name = row["NomeEmp"]?.ToString()?.Replace("'", string.Empty) ?? string.Empty;
            var dep = row["Dep"]?.ToString()?.Trim() ?? string.Empty;
            var subDep = row["SubDep"]?.ToString()?.Trim() ?? string.Empty;
            var adm = row["DataAdmissao"]?.ToString();
            // An empty or unparsable admission date leaves entryDate at default. It is then
            // written only for a new employee; an existing employee keeps its stored dates.
            if (!TryParseAdmissionDate(adm, out var entryDate))
                entryDate = default;

            // The birth date is set to the day before the admission date. When there is no
            // admission date, both stay at default.
            var birthForPortal = entryDate == default ? default : entryDate.AddDays(-1);
            // The department is resolved before the employee lookup. Departments are therefore
            // created even if the employee add that follows fails.
            var idSubDepartment = EnsureDepartmentHierarchy(dep, subDep);

            var existing = _logic.AuxiliarTables.Employees.FirstOrDefault(e => e.Number == number);
            if (existing == null)
            {
                var emp = new EmployeeDto
                {
                    Number = number,
                    Name = name,
                    RhEmployeeNumber = number.ToString(CultureInfo.InvariantCulture),
                    IdDepartment = idSubDepartment,
                    JoinDateDecrypt = entryDate,
                    DateBirthDecrypt = birthForPortal,
                    DeviceName = TruncateForDeviceName(name),
                    HoursPackage = Convert.ToInt32(_logic.Parameters.ParametersDto.UseHourPackage, CultureInfo.InvariantCulture),
                    WorkType = "Full-Time",
                    Photo = "defaultMen.gif",
                    Enable = true
                };

                // The caches are updated only after the add succeeds. A failed add is neither
                // cached nor counted.
                if (_logic.CrudService.Add(emp))
                {
                    _logic.AuxiliarTables.Employees.Add(emp);
                    _logic.EmployeeDetails.EmployeeList.Add(new EmployeeAggregateDto
                    {
                        Employee = emp,
                        Department = _logic.AuxiliarTables.Departments.FirstOrDefault(d => d.IdDepartment == idSubDepartment)
                    });
                    imported++;
                }
            }
            else
            {
                existing.Name = name;
                existing.IdDepartment = idSubDepartment;
                if (entryDate != default)
                {
                    existing.JoinDateDecrypt = entryDate;
                    existing.DateBirthDecrypt = birthForPortal;
                }
                existing.DeviceName = TruncateForDeviceName(name);
                existing.HoursPackage = Convert.ToInt32(_logic.Parameters.ParametersDto.UseHourPackage, CultureInfo.InvariantCulture);
                if (_logic.CrudService.Update(existing))
                {
                    // The matching aggregate is refreshed in place. If no aggregate matches,
                    // nothing is refreshed, but the update still counts.
                    var agg = _logic.EmployeeDetails.EmployeeList.FirstOrDefault(e => e.Employee.IdEmployees == existing.IdEmployees);
                    agg?.Employee.UpdateFrom(existing);
                    imported++;
                }
            }
        }
        return imported;
    }

    /// <summary>
    /// Finds or creates a parent named "Departamento {dep}" under the root department, then a child
    /// named "Departamento {dep}; Sub-departamento {subDep}" under that parent. For example, dep
    /// "10" and subDep "2" give "Departamento 10" and "Departamento 10; Sub-departamento 2".
    /// Matching uses the exact name and the exact father id. If the parent add fails, the root id
    /// is returned; if the child add fails, the parent id is returned.
    /// </summary>
    private Guid EnsureDepartmentHierarchy(string dep, string subDep)
    {
        var rootFather = AppIdentifiers.idDepartment;
        var parentName = "Departamento " + dep;
        var parent = _logic.AuxiliarTables.Departments.FirstOrDefault(x =>
            x.Name == parentName &&
            x.IdFather == rootFather);

        if (parent == null)
        {
            parent = new DepartmentDto
            {
                IdFather = rootFather,
                Name = parentName,
                Description = parentName
            };
            if (!_logic.CrudService.Add(parent))
            {
                AppLog.Log.Error($"SendysPortalImport: failed to add department {parentName}");
                return AppIdentifiers.idDepartment;
            }
            // The new department is added to both cached lists so that the next row's lookup finds
            // it and does not create a duplicate.
            _logic.EmployeeDetails.DepartmentList.Add(parent);
            _logic.AuxiliarTables.Departments.Add(parent);
        }

        var parentId = parent.IdDepartment;
        var childName = "Departamento " + dep + "; Sub-departamento " + subDep;
        var child = _logic.AuxiliarTables.Departments.FirstOrDefault(x =>
            x.Name == childName &&
            x.IdFather == parentId);

        if (child == null)
        {
            child = new DepartmentDto
            {
                Name = childName,
                Description = childName,
                IdFather = parentId
            };
            if (!_logic.CrudService.Add(child))
            {
                AppLog.Log.Error($"SendysPortalImport: failed to add sub-department {childName}");
                return parentId;
            }
            _logic.EmployeeDetails.DepartmentList.Add(child);
            _logic.AuxiliarTables.Departments.Add(child);
        }

        return child.IdDepartment;
    }

    private static bool TryGetEmployeeNumber(System.Data.DataRow row, out int number)
    {
        number = 0;
        var s = row["NumEmp"]?.ToString()?.Trim();
        // Leading zeros are accepted, so "000123" parses to 123. Empty or non-numeric text fails,
        // and number stays 0.
        return !string.IsNullOrEmpty(s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out number);
    }

    private static bool TryParseAdmissionDate(string? raw, out DateTime entryDate)
    {
        entryDate = default;
        if (string.IsNullOrWhiteSpace(raw))
            return false;
        try
        {
            // Text that cannot be parsed as a date is logged and treated as a missing admission
            // date.
            entryDate = Convert.ToDateTime(raw.Trim(), CultureInfo.InvariantCulture);
            return true;
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("SendysPortalImport admission date parse", ex);
            return false;
        }
    }

    private static string TruncateForDeviceName(string name)
    {
        if (string.IsNullOrEmpty(name))
            return string.Empty;
        // The device name is the first eight characters of the name.
        return name.Length > 8 ? name.Substring(0, 8) : name;
    }

    private static System.Data.DataTable CreatePreviewSchema()
    {
        return new System.Data.DataTable
        {
            Columns =
            {
                { "CodFirma", typeof(string) },
                { "AnoFirma", typeof(string) },
                { "NumEmp", typeof(string) },
                { "NomeEmp", typeof(string) },
                { "Dep", typeof(string) },
                { "SubDep", typeof(string) },
                { "DataAdmissao", typeof(string) },
                { "DataDemissao", typeof(string) },
                { "CodSituacaoEmp", typeof(string) },
                { "UltimaAlteracao", typeof(string) },
                { "LoginUltimaAlteracao", typeof(string) }
            }
        };
    }

    private static void TryAppendRow(string line, System.Data.DataTable dt)
    {
        // The fields have widths 4, 4, 9, 60, 8, 8, 10, 10, 2 and 19, ending at index 134,
        // followed by the login field. A minimum length of 135 keeps every Substring call inside
        // the line.
        if (line.Length < 135)
            return;
        try
        {
            var cod = line.Substring(0, 4).Trim();
            var ano = line.Substring(4, 4).Trim();
            var numEmp = line.Substring(8, 9).Trim();
            var nome = line.Substring(17, 60).Trim();
            var dep = line.Substring(77, 8).Trim();
            var sub = line.Substring(85, 8).Trim();
            var adm = line.Substring(93, 10).Trim();
            var dem = line.Substring(103, 10).Trim();
            var sit = line.Substring(113, 2).Trim();
            var upd = line.Substring(115, 19).Trim();
            // The login field takes whatever is left of the line from index 134 onward.
            var usr = line.Substring(134, line.Length - 134).Trim();
            dt.Rows.Add(cod, ano, numEmp, nome, dep, sub, adm, dem, sit, upd, usr);
        }
        catch (Exception ex)
        {
            // A line that fails to parse is logged and left out of the preview. The remaining
            // lines are still read.
            AppLog.Log.Error("SendysPortalImport fixed-width parse", ex);
        }
    }
}
