/*
 * Carries one row of a task-hours report grouped by task and sector: task, sector, employee and
 * machine identification, a completion flag, time as a minute count and as text, a cost, the
 * employees that started and finished, and optional start and end dates.
 */
using System;

namespace track.application.Dtos.TaskManagement
{
    public class TaskHoursByTaskAndSectorRowDto
    {
        public Guid IdTaskManagement { get; set; }
        public string TaskCode { get; set; } = string.Empty;
        public string Task { get; set; } = string.Empty;
        public int SectorNumber { get; set; }
        public string Sector { get; set; } = string.Empty;
        public int EmployeeNumber { get; set; }
        public string Employee { get; set; } = string.Empty;
        public string Machine { get; set; } = string.Empty;
        public string MachineCode { get; set; } = string.Empty;
        public bool Done { get; set; }
        /// <summary>
        /// Nothing here derives Total from TotalMinutes or the reverse, so each must be set
        /// separately.
        /// </summary>
        public int TotalMinutes { get; set; }
        public string Total { get; set; } = string.Empty;
        /// <summary>
        /// Cost is a decimal, which keeps amounts free of binary floating-point rounding.
        /// </summary>
        public decimal Cost { get; set; }
        public string EmployeesThatStarted { get; set; } = string.Empty;
        public string EmployeesThatFinished { get; set; } = string.Empty;
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
