/*
 * Carries one raw task-management movement: employee number, name and id, timestamp, work code,
 * movement id, approval flag, device id, optional user id and task name.
 */
using System;

namespace track.application.Dtos.TaskManagement
{
    public class TaskManagementMovementRawDto
    {
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public DateTime Date { get; set; }
        public string WorkCode { get; set; } = string.Empty;
        public Guid IdMoviments { get; set; }
        public Guid IdEmployees { get; set; }
        public bool Approved { get; set; }
        public Guid Device { get; set; }
        /// <summary>
        /// IdUser is the only nullable id, so a movement can exist without a user.
        /// </summary>
        public Guid? IdUser { get; set; }
        public string Task { get; set; } = string.Empty;
    }
}
