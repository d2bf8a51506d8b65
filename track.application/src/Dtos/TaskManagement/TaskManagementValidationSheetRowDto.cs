/*
 * Row listing one task sheet by id, codes, names and profile name. It adds flags for being active
 * and for having movements still awaiting approval.
 */
using System;

namespace track.application.Dtos.TaskManagement
{
    public class TaskManagementValidationSheetRowDto
    {
        public Guid IdTaskManagement { get; set; }
        public string Code { get; set; } = string.Empty;
        public string CodeAuxiliar { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string NameDevice { get; set; } = string.Empty;
        public string ProfileName { get; set; } = string.Empty;
        public bool Active { get; set; }
        /// <summary>true se existir algum movimento com approved = false.</summary>
        public bool HasTasksToApprove { get; set; }
    }
}
