/*
 * Carries one employee's row of a period hour-package detail grid: identity, department, photo and
 * HR number, the balance before the period, the period's negative and positive figures, and the
 * resulting balance, each with its date as text.
 */
using System;

namespace track.application.Dtos.Reports
{
    public sealed class HourPackageDetailsPeriodGridRowDto
    {
        public Guid IdEmployees { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        /// <summary>
        /// Dates and amounts are strings that default to empty, so no parsing or date handling
        /// happens here.
        /// </summary>
        public string DateBeforePeriod { get; set; } = string.Empty;
        public string StrBalanceBeforePeriod { get; set; } = string.Empty;
        public string StrNegativePeriod { get; set; } = string.Empty;
        public string StrPositivePeriod { get; set; } = string.Empty;
        public string DateEnd { get; set; } = string.Empty;
        public string StrBalance { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
    }
}
