using System;
using track.application.Interfaces;

namespace track.application.ViewModels
{
    /// <summary>
    /// A row read by name from the SQL of its repository query.
    /// </summary>
    public class EmployeViewModel : IHasEmployeeDisplayInfo
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
    }
}
