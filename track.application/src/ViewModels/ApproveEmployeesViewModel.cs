/*
 * Shows an employee awaiting approval. Identity, number, name, directory name and approval type
 * all read and write the wrapped EmployeeDto.
 */
using track.domain.Entities;
using track.application.Interfaces;

namespace track.application.ViewModels
{
    public class ApproveEmployeesViewModel : IHasEmployeeDisplayInfo
    {
        public string ActiveDirName { get => Employee.ActiveDirName; set => Employee.ActiveDirName = value; }
        public int TypeOfApproval { get => Employee.TypeOfApproval; set => Employee.TypeOfApproval = value; }

        [System.ComponentModel.DataAnnotations.Key]
        public System.Guid IdEmployee { get => Employee.IdEmployees; set => Employee.IdEmployees = value; }
        public int Number { get => Employee.Number; set => Employee.Number = value; }
        public string Name { get => Employee.Name; set => Employee.Name = value; }

        public EmployeeDto Employee { get; set; } = new EmployeeDto();
        /// <summary>
        /// Unlike Number and Name, these two are stored on the row and never reach Employee.
        /// </summary>
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
    }
}
