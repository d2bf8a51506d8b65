using System;

namespace track.application.Dtos.TaskManagement
{
    /// <summary>
    /// Resultado da pesquisa de funcionário por número na sessão local (login em cache).
    /// </summary>
    public class TaskManagementEmployeeSessionLookupDto
    {
        public Guid IdEmployees { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public Guid IdUsers { get; set; }
    }
}
