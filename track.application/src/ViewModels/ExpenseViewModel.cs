/*
 * Adds employee display fields to an expense. IdEmployee forwards to Expense.IdEmployees, so
 * Expense must be set before the id is read or written.
 */
using System;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.ViewModels
{
	public class ExpenseViewModel : IHasEmployeeDisplayInfo
	{
		public ExpenseDto Expense { get; set; }
		public Guid IdEmployee { get => Expense.IdEmployees; set => Expense.IdEmployees = value; }
		public int Number { get; set; }
		public string Name { get; set; } = string.Empty;
		public string PhotoUrl { get; set; } = string.Empty;
		public string DepartmentName { get; set; } = string.Empty;
	}
}
