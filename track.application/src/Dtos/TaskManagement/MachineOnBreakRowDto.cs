/*
 * Holds a movement id, a machine id and a flag for working without an employee.
 */
using System;

namespace track.application.Dtos.TaskManagement
{
    public class MachineOnBreakRowDto
    {
        public Guid IdTaskManagementEmployeesOrMachinesMovements { get; set; }
        public Guid IdMachines { get; set; }
        public bool CanWorkWithoutEmployee { get; set; }
    }
}
