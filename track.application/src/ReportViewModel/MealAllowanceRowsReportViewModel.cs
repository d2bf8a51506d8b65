using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// One day of an employee in the meal allowance report: Credit is the day's meal count from
    /// its work resume, Discount is 1 on a day with expected work and no meal.
    /// </summary>
    public class MealAllowanceRowsReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string DepName { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public DateTime Date { get; set; }
        public int Credit { get; set; }
        public int Discount { get; set; }
    }
}
