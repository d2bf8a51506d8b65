/*
 * Shows one pending change to employee data for approval. The change fields are read from the
 * wrapped EmployeeDataChangedDto, and the employee display fields are kept on the row.
 */
using track.application.Interfaces;

namespace track.application.ViewModels
{
    public class ApproveEmployeesDataChangedViewModel : IHasEmployeeDisplayInfo
    {
        [System.ComponentModel.DataAnnotations.Key]
        public System.Guid IdEmployeesDataChanged { get => EmployeeDataChanged.IdEmployeesDataChanged; }
        /// <summary>
        /// Reads the DTO's Name, which is separate from this row's own Name display field.
        /// </summary>
        public string NameType { get => EmployeeDataChanged.Name; }
        public string OldValue { get => EmployeeDataChanged.OldValue; }
        public string Value { get => EmployeeDataChanged.Value; }
        public System.Guid IdEmployee { get => EmployeeDataChanged.IdEmployees; set => EmployeeDataChanged.IdEmployees = value; }
        public int Number { get; set; }
        public track.domain.Entities.EmployeeDataChangedDto EmployeeDataChanged { get; set; } = new domain.Entities.EmployeeDataChangedDto();

        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
    }
}
