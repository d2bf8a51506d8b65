/*
 * Holds one employee contingent balance record as plain properties: Guid keys for the record, the
 * link, the employee and the contingent, a start and end date, and float balance and used amounts
 * in days and in hours. Balance and BalanceUsed carry the same figures as ready-made strings, and
 * the three timestamps are nullable.
 */
using System;

namespace track.application.ViewModels
{
	public class EmployeeContingentValueViewModel
	{
		public Guid IdEmployeesContingentValues { get; set; }
		public Guid IdEmployeesContingent { get; set; }
		public Guid IdEmployees { get; set; }
		public Guid IdContingent { get; set; }
		public DateTime StartDate{ get; set; }
		public DateTime EndDate { get; set; }
		public float BalanceDays { get; set; }
		public float BalanceHours { get; set; }
		public float UsedDays { get; set; }
		public float UsedHours { get; set; }
		public int Manual { get; set; }
		public int DaysOrHours { get; set; }
		public string Balance { get; set; }
		public string BalanceUsed{ get; set; }
		public DateTime? CreatedAt { get; set; }
		public DateTime? UpdatedAt { get; set; }
		public DateTime? DeletedAt { get; set; }
	}

}
