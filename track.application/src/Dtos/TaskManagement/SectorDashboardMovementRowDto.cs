using System;

namespace track.application.Dtos.TaskManagement
{
    /// <summary>
    /// Linha de movimento para o dashboard de sectores (mesma base do endpoint RPC task_management_movements_list).
    /// </summary>
    public class SectorDashboardMovementRowDto
    {
        public string Id { get; set; } = string.Empty;
        public Guid IdTaskManagement { get; set; }
        public Guid IdSectors { get; set; }
        public string TaskName { get; set; } = string.Empty;
        public string SectorName { get; set; } = string.Empty;
        public string IdMachines { get; set; } = string.Empty;
        public string MachineName { get; set; } = string.Empty;
        public string IdEmployees { get; set; } = string.Empty;
        public string EmployeeName { get; set; } = string.Empty;
        public string StartDate { get; set; } = string.Empty;
        public string EndDate { get; set; } = string.Empty;
        /// <summary>Duração segundo a lógica da API (pode diferir do cálculo cliente).</summary>
        public string Duration { get; set; } = string.Empty;
        public string EmployeesThatStarted { get; set; } = string.Empty;
        public string EmployeesThatFinished { get; set; } = string.Empty;
        public string TaskCode { get; set; } = string.Empty;
        public bool TaskEnded { get; set; }
        public int Type { get; set; }
        public int Number { get; set; }
        public int TotalMovs { get; set; }
    }
}
