using System;
using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.Helpers;

/// <summary>
/// Critério de funcionário "ativo" num ano para o Anexo C.
/// </summary>
public static class TrainingAnnexCActiveEmployeeFilter
{
    /// <summary>
    /// Indica se o funcionário foi ativo em qualquer momento dentro do ano informado.
    /// </summary>
    public static bool WasActiveInYear(EmployeeDto? employee, int year)
    {
        // Disabled employees never count as active, whatever their dates.
        if (employee == null || !employee.Enable) return false;

        var yearStart = new DateTime(year, 1, 1);
        // The year end is taken as midnight on 31 December. A join later on that day still counts
        // as within the year.
        var yearEnd = new DateTime(year, 12, 31);
        if (employee.JoinDateDecrypt > yearEnd) return false;

        var leave = employee.ExitDateDecrypt;
        // A default (unset) exit date means the employee is still employed.
        if (leave != default && leave < yearStart) return false;

        return true;
    }

    public static HashSet<Guid> BuildActiveEmployeeIds(IEnumerable<EmployeeDto> employees, int year)
    {
        var set = new HashSet<Guid>();
        // A null list gives an empty set. Deleted employees are always left out.
        if (employees == null) return set;

        foreach (var emp in employees)
        {
            if (emp.DeletedAt.HasValue) continue;
            if (!WasActiveInYear(emp, year)) continue;
            set.Add(emp.IdEmployees);
        }

        return set;
    }
}
