/*
 * Plain row linking a task-management id to its code, name and device name, each defaulting to
 * empty.
 */
using System;

namespace track.application.Dtos.TaskManagement
{
    public class TaskManagementChildSyncRowDto
    {
        public Guid IdTaskManagement { get; set; }
        public string Code { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string NameDevice { get; set; } = string.Empty;
    }
}
