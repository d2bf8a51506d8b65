/*
 * Copies the number, name, photo URL and department name from employee aggregates onto any list of
 * view models that expose employee display fields, matching each one by employee id.
 */
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;

namespace track.application.ViewModels
{
	public static class EmployeeInfoMerger
	{
		public static void MergeEmployeeDisplayInfo<T>(this IEnumerable<T> targets, IEnumerable<EmployeeAggregateDto> aggregates) where T : IHasEmployeeDisplayInfo
		{
			if (targets == null || aggregates == null) return;
			// ToDictionary throws if two aggregates share an employee id, and it dereferences each
			// aggregate's Employee, so every aggregate needs one.
			var dict = aggregates.ToDictionary(a => a.Employee.IdEmployees);
			foreach (var t in targets)
			{
				// Targets with no matching aggregate keep their current display values, and a
				// missing department gives an empty name rather than null.
				if (dict.TryGetValue(t.IdEmployee, out var e))
				{
					t.Number = e.Employee.Number;
					t.Name = e.Employee.Name;
					t.PhotoUrl = e.Employee.PhotoUrl;
					t.DepartmentName = e.Department?.Name ?? string.Empty;
				}
			}
		}
	}
}
