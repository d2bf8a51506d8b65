using System;

namespace track.application.Dtos.TaskManagement
{
    /// <summary>
    /// Linha de movimento para o relatório "Horas por tarefa", incluindo campos usados
    /// em totais e exportação que não existem no DTO principal da grelha.
    /// </summary>
    public class TaskManagementMovementForHoursReportDto
    {
        public Guid IdEmployee { get; set; }
        public string EmployeeName { get; set; } = string.Empty;
        public Guid IdCostCenter { get; set; }
        public string WorkCode { get; set; } = string.Empty;
        public Guid IdTaskManagement { get; set; }
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public int EmployeeNumber { get; set; }
        public Guid IdDepartment { get; set; }
        public string DepartmentName { get; set; } = string.Empty;
        public DateTime Date { get; set; }
    }
}
