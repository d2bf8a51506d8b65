using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using track.application.Models;
using track.domain.Entities;

namespace time.track
{
    public static partial class EmployeesConnector
    {
        public static partial class Queries
        {
            /// <summary>The operation of ImportPhcExtraHours that the PHC overtime screen's Delete sends: the rows are removed.</summary>
            public const int PhcExtraHoursDelete = 1;

            /// <summary>
            /// The extra hours (not deleted) of the period, from the first day to the end of the last:
            /// of the checked employees, or, with none checked, of the employees of the checked
            /// departments; a row per extra hour, by employee number and day.
            /// </summary>
            public static ExtraHoursDto[] GetPhcExtraHours(ArrayList departments, ArrayList employees, DateTime start, DateTime stop)
            {
                var logic = Parametro.appLogic.Logic;
                var staff = logic.CrudService.GetAll<EmployeeDto>().Where(e => e.DeletedAt == null).ToList();
                var chosen = employees != null && employees.Count > 0
                    ? new HashSet<string>(employees.Cast<object>().Select(e => e.ToString()))
                    : new HashSet<string>(staff.Where(e => departments != null && departments.Cast<object>().Any(d => d?.ToString() == e.IdDepartment.ToString()))
                        .Select(e => e.IdEmployees.ToString()));
                var people = staff.Where(e => chosen.Contains(e.IdEmployees.ToString())).ToDictionary(e => e.IdEmployees);
                if (people.Count == 0)
                {
                    return new ExtraHoursDto[0];
                }
                var departmentsById = logic.CrudService.GetAll<DepartmentDto>().ToDictionary(d => d.Id);
                var types = logic.CrudService.GetAll<TypeExtraHourDto>().ToDictionary(t => t.Id);
                var extraHours = logic.CrudService.GetByFilters<ExtraHourDto>(
                    new[] { CrudFilter.In("IdEmployees", people.Keys), CrudFilter.Between("Date", start.Date, stop.Date.AddDays(1).AddSeconds(-1)) },
                    CrudOrderBy.Ascending("Date"));
                return extraHours.Where(x => x.DeletedAt == null)
                    .Select(x =>
                    {
                        EmployeeDto employee = people[x.IdEmployees];
                        departmentsById.TryGetValue(employee.IdDepartment, out DepartmentDto department);
                        types.TryGetValue(x.IdTypeExtraHours, out TypeExtraHourDto type);
                        return new ExtraHoursDto
                        {
                            Id = x.IdExtraHours,
                            Date = x.Date,
                            Number = employee.Number,
                            EmployeeName = employee.Name,
                            DepartmentDescription = department?.Description,
                            ExtraHoursCode = type?.Code,
                            ExtraHoursDescription = type?.Description,
                            QtdMinutes = x.Quantity.ToString(CultureInfo.InvariantCulture)
                        };
                    })
                    .OrderBy(r => r.Number).ThenBy(r => r.Date).ToArray();
            }

            /// <summary>Applies an operation to the extra hours of the rows: PhcExtraHoursDelete marks each stored extra hour deleted.</summary>
            public static void ImportPhcExtraHours(ExtraHoursDto[] rows, int operation)
            {
                var logic = Parametro.appLogic.Logic;
                foreach (ExtraHoursDto row in rows)
                {
                    ExtraHourDto stored = logic.CrudService.Get<ExtraHourDto>(row.Id);
                    if (operation == PhcExtraHoursDelete && stored != null)
                    {
                        stored.DeletedAt = DateTime.Now;
                        logic.CrudService.Update(stored);
                    }
                }
            }
        }
    }
}
