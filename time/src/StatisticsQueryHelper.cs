using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.domain.Entities;
using track.resources.Resources.Localization;

/// <summary>A row of the statistics page: one employee in one category of the day.</summary>
public class StatisticsListViewModel
{
    public string Type { get; set; }
    public Guid IdEmployee { get; set; }
    public int Number { get; set; }
    public string Name { get; set; }
    public string Department { get; set; }
}

/// <summary>A row of the statistics totals page: how many employee-days fell in a category.</summary>
public class StatisticsTotalsViewModel
{
    public string Type { get; set; }
    public int Quantity { get; set; }
}

/// <summary>
/// The rows of the statistics pages from the stored daily statistics (Core.calcStatistics keeps, per
/// category, the ids of the employees in it, separated by ";"). The filter is the pages' radio
/// list: 0 all, 1 at work, 2 delayed, 3 absent from work, 4 on a break, 5 vacations, 6 absences,
/// 7 extra hours, 8 others. Only the signed-in user's employees are counted, and of them only those
/// of the selected departments when any is selected.
/// </summary>
public static class StatisticsQueryHelper
{
    private static readonly (Func<string> Text, Func<StatisticDto, string> Ids)[] Categories =
    {
        (() => Resx.AtWork, s => s.EmployeesIn),
        (() => Resx.Delayed, s => s.EmployeesLate),
        (() => Resx.AbsentToWork, s => s.EmployeesFault),
        (() => Resx.IsPaused, s => s.EmployeesOnBreak),
        (() => Resx.Vacations, s => s.EmployeesVacation),
        (() => Resx.Absences, s => s.EmployeesAbsences),
        (() => Resx.ExtraHours, s => s.EmployeesExtraHours),
        (() => Resx.OthersM, s => s.EmployeesOthers)
    };

    /// <summary>A radio value outside the list counts as "all".</summary>
    public static int NormalizeFilterIndex(int index) => index < 0 || index > Categories.Length ? 0 : index;

    public static List<StatisticsListViewModel> BuildEmployeeRows(StatisticDto statistic, int filter,
        List<EmployeeAggregateDto> employees, HashSet<Guid> departments)
    {
        var visible = VisibleEmployees(employees, departments);
        var rows = new List<StatisticsListViewModel>();
        foreach (var category in SelectedCategories(filter))
        {
            foreach (var id in Ids(category.Ids(statistic)))
            {
                if (!visible.TryGetValue(id, out var employee))
                    continue;
                rows.Add(new StatisticsListViewModel
                {
                    Type = category.Text(),
                    IdEmployee = id,
                    Number = employee.Employee.Number,
                    Name = employee.Employee.Name,
                    Department = employee.Department?.Name
                });
            }
        }

        return rows;
    }

    public static List<StatisticsTotalsViewModel> BuildTotalRows(List<StatisticDto> statistics, int filter,
        List<EmployeeAggregateDto> employees, HashSet<Guid> departments)
    {
        var visible = VisibleEmployees(employees, departments);
        return SelectedCategories(filter)
            .Select(category => new StatisticsTotalsViewModel
            {
                Type = category.Text(),
                Quantity = (statistics ?? new List<StatisticDto>()).Sum(s => Ids(category.Ids(s)).Count(visible.ContainsKey))
            })
            .ToList();
    }

    private static IEnumerable<(Func<string> Text, Func<StatisticDto, string> Ids)> SelectedCategories(int filter) =>
        filter == 0 ? Categories : new[] { Categories[filter - 1] };

    private static Dictionary<Guid, EmployeeAggregateDto> VisibleEmployees(List<EmployeeAggregateDto> employees, HashSet<Guid> departments) =>
        (employees ?? new List<EmployeeAggregateDto>())
            .Where(x => x.Employee != null)
            .Where(x => departments == null || departments.Count == 0 || (x.Department != null && departments.Contains(x.Department.IdDepartment)))
            .GroupBy(x => x.Employee.IdEmployees)
            .ToDictionary(g => g.Key, g => g.First());

    private static IEnumerable<Guid> Ids(string ids) =>
        (ids ?? string.Empty).Split(new[] { ';', ',', '\'' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(x => Guid.TryParse(x.Trim(), out var id) ? id : Guid.Empty)
            .Where(id => id != Guid.Empty)
            .Distinct();
}
