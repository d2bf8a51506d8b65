/*
 * Carries one employee's row of a period hour-package totals grid, with three snapshots held as
 * text: a "BeforeLast" snapshot with date, balance, negative and positive values, a "Last"
 * snapshot with the same four, and an end snapshot with date and balance.
 */
using System;

namespace track.application.Dtos.Reports
{
    public sealed class HourPackageTotalsPeriodGridRowDto
    {
        public Guid IdEmployees { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        /// <summary>
        /// Every snapshot value is a string defaulting to empty, so an unset snapshot shows as
        /// blank text rather than as zero.
        /// </summary>
        public string DateBeforeLast { get; set; } = string.Empty;
        public string StrBalanceBeforeLast { get; set; } = string.Empty;
        public string StrNegativeBeforeLast { get; set; } = string.Empty;
        public string StrPositiveBeforeLast { get; set; } = string.Empty;
        public string DateLast { get; set; } = string.Empty;
        public string StrBalanceLast { get; set; } = string.Empty;
        public string StrNegativeLast { get; set; } = string.Empty;
        public string StrPositiveLast { get; set; } = string.Empty;
        public string DateEnd { get; set; } = string.Empty;
        public string StrBalance { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
    }
}
