using System;
using System.ComponentModel.DataAnnotations;

namespace track.application.Dtos.TaskManagement
{
    /// <summary>
    /// Linha da grelha da vista de validação para exportação. Score DTO para lista manual;
    /// os campos correspondem ao layout gravado em "validated_export".
    /// </summary>
    public class TaskManagementExportValidationGridRowDto
    {
        /// <summary>Alinhado com <c>work_resume_id</c> do conjunto remoto.</summary>
        [Key]
        public Guid IdWorkResume { get; set; }
        public Guid IdEmployees { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public DateTime Date { get; set; }
        public string Department { get; set; } = string.Empty;
        public string Mov1 { get; set; } = string.Empty;
        public string Mov2 { get; set; } = string.Empty;
        public string Mov3 { get; set; } = string.Empty;
        public string Mov4 { get; set; } = string.Empty;
        public string Mov5 { get; set; } = string.Empty;
        public string Mov6 { get; set; } = string.Empty;
        public string Mov7 { get; set; } = string.Empty;
        public string Mov8 { get; set; } = string.Empty;
        public string Mov9 { get; set; } = string.Empty;
        public string Mov10 { get; set; } = string.Empty;
        public string Tasks { get; set; } = string.Empty;
        public string Total { get; set; } = string.Empty;
        public bool ValidatedForExport { get; set; }
    }
}
