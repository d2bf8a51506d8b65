/*
 * Flat row keyed by task, sector, employee and machine. Total holds display text, while
 * TotalMinutes, Cost and NumberOfTasks carry numeric values. IdSectors is the only identifier, and
 * every string defaults to empty rather than null.
 */
using System;

namespace track.application.Dtos.TaskManagement
{
    public class SectorTimeSummaryRowDto
    {
        public string TaskCode { get; set; } = string.Empty;
        public string Task { get; set; } = string.Empty;
        public int SectorNumber { get; set; }
        public string Sector { get; set; } = string.Empty;
        public int EmployeeNumber { get; set; }
        public string Employee { get; set; } = string.Empty;
        public string Machine { get; set; } = string.Empty;
        public string MachineCode { get; set; } = string.Empty;
        public string Total { get; set; } = string.Empty;
        public bool Done { get; set; }
        public int TotalMinutes { get; set; }
        public decimal Cost { get; set; }
        public int NumberOfTasks { get; set; }
        public Guid IdSectors { get; set; }
    }
}
