/*
 * Detailed row for one employee or machine movement within a task sector. It carries ids, dates,
 * ended and approved flags, and display texts. Machine id, employee id and end date are nullable,
 * so a row may omit either reference or its end.
 */
using System;

namespace track.application.Dtos.TaskManagement
{
    public class TaskSectorMovementDetailRowDto
    {
        public Guid IdTaskManagementEmployeesOrMachinesMovements { get; set; }
        public Guid IdTaskManagement { get; set; }
        public Guid IdSectors { get; set; }
        public Guid? IdMachines { get; set; }
        public Guid? IdEmployees { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool TaskEnded { get; set; }
        public bool Approved { get; set; }
        public string TaskName { get; set; } = string.Empty;
        public string SectorName { get; set; } = string.Empty;
        public string MachineName { get; set; } = string.Empty;
        public string EmployeeName { get; set; } = string.Empty;
        /// <summary>
        /// Duration is stored as text and is not computed here from StartDate and EndDate.
        /// </summary>
        public string Duration { get; set; } = string.Empty;
        public string EmployeesThatStarted { get; set; } = string.Empty;
        public string EmployeesThatFinished { get; set; } = string.Empty;
        public string TaskCode { get; set; } = string.Empty;
    }
}
