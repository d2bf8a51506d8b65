/*
 * Holds a TaskManagementSectors row with only its key and its done and available flags. No task or
 * sector id appears in it.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("TaskManagementSectors")]
    public class TaskManagementSectorDto
    {
        public bool Done { get; set; }
        [Key]
        public Guid IdTaskManagementSectors { get; set; }
        public bool IsAvailable { get; set; }
    }
}
