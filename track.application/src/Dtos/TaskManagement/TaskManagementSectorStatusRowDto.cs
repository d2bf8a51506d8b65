/*
 * Row for one task-sector pairing, identified by its ids, sector number, task code and names. It
 * carries availability and done flags plus the same Total text, TotalMinutes and Cost trio as the
 * sector time summary.
 */
using System;

namespace track.application.Dtos.TaskManagement
{
    public class TaskManagementSectorStatusRowDto
    {
        public Guid IdTaskManagementSectors { get; set; }
        public Guid IdTaskManagement { get; set; }
        public Guid IdSectors { get; set; }
        public int SectorNumber { get; set; }
        public string TaskCode { get; set; } = string.Empty;
        public string TaskName { get; set; } = string.Empty;
        public string SectorName { get; set; } = string.Empty;
        public bool IsAvailable { get; set; }
        public bool Done { get; set; }
        public string Total { get; set; } = string.Empty;
        public int TotalMinutes { get; set; }
        public decimal Cost { get; set; }
        /// <summary>
        /// Either date may be absent; StartDate and EndDate are the only nullable members of this
        /// row.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
