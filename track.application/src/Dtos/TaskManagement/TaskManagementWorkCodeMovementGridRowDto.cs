/*
 * Carries one work-code movement row: its timestamp and the task name.
 */
using System;

namespace track.application.Dtos.TaskManagement
{
    public sealed class TaskManagementWorkCodeMovementGridRowDto
    {
        public DateTime Date { get; set; }
        public string TaskName { get; set; } = string.Empty;
    }
}
