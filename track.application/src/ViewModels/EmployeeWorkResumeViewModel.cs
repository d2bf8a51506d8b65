/*
 * Holds one employee's work summary for display, with the hour totals already formatted as
 * strings. The employee fields are filled by MergeEmployeeDisplayInfo.
 */
using System;
using track.application.Interfaces;

namespace track.application.ViewModels
{
	public class EmployeeWorkResumeViewModel : IHasEmployeeDisplayInfo
	{
		public Guid IdEmployee { get; set; }
		public int Number { get; set; }
		public string Name { get; set; } = string.Empty;
		public string PhotoUrl { get; set; } = string.Empty;
		public string DepartmentName { get; set; } = string.Empty;
		/// <summary>
		/// The totals are stored as text, so no arithmetic or format checks happen here.
		/// </summary>
		public string MinWorkHours { get; set; } = string.Empty;
		public string EfectiveWorkHours { get; set; } = string.Empty;
		public string ExtraHours { get; set; } = string.Empty;
		public string BalanceHours { get; set; } = string.Empty;
		public bool Closed { get; set; }
		public bool ClosedToEmployees { get; set; }
	}
}
