/*
 * Minimal employee choice: id, number and name, with the name defaulting to empty.
 */
using System;

namespace track.application.Dtos.TaskManagement
{
    public class TaskMovementEmployeePickDto
    {
        public Guid IdEmployees { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
    }
}
