/*
 * Presents one absence as a grid row. Most of its properties read and write straight through to
 * the AbsenceWithReason aggregate, so the row and the aggregate never hold separate copies of
 * those values. Number, WhoApproved, Name, PhotoUrl and DepartmentName are stored on the row
 * itself, and DisplayName attributes give each column its label.
 */
using System;

namespace track.application.ViewModels
{
    public class AbsencesViewModel : Interfaces.IHasEmployeeDisplayInfo
    {
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DisplayName("Identificador")]
        public System.Guid IdAbsences { get => AbsenceWithReason.Absence.IdAbsences; set => AbsenceWithReason.Absence.IdAbsences = value; }
        [System.ComponentModel.DisplayName("Identificador funcionário")]
        public System.Guid IdEmployee { get => AbsenceWithReason.Absence.IdEmployees; set => AbsenceWithReason.Absence.IdEmployees = value; }
        [System.ComponentModel.DisplayName("Número")]
        public int Number { get; set; }
        [System.ComponentModel.DisplayName("Aprovado")]
        public bool Approved { get => AbsenceWithReason.Absence.Approved; set => AbsenceWithReason.Absence.Approved = value; }
        [System.ComponentModel.DisplayName("Aprovado por superior")]
        public bool ApprovedBySuperior { get => AbsenceWithReason.Absence.ApprovedBySuperior; set => AbsenceWithReason.Absence.ApprovedBySuperior = value; }
        [System.ComponentModel.DisplayName("Data início")]
        public DateTime StartDate { get => AbsenceWithReason.Absence.StartDate; set => AbsenceWithReason.Absence.StartDate = value; }
        [System.ComponentModel.DisplayName("Data fim")]
        public DateTime EndDate { get => AbsenceWithReason.Absence.EndDate; set => AbsenceWithReason.Absence.EndDate = value; }
        [System.ComponentModel.DisplayName("Motivo")]
        public string ReasonName { get => AbsenceWithReason.Reason.Name; set => AbsenceWithReason.Reason.Name = value; }
        [System.ComponentModel.DisplayName("Identificador motivo")]
        public Guid IdReasons { 
            // Prefers the reason object's id and falls back to the absence's stored Reason id. For
            // example, with Reason null and Absence.Reason = X, the getter returns X.
            get => AbsenceWithReason.Reason?.IdReasons ?? AbsenceWithReason.Absence.Reason;
            // Writes both copies so they agree: setting Y stores it on the absence and, when a
            // reason object exists, on that object as well.
            set { 
                AbsenceWithReason.Absence.Reason = value; 
                if (AbsenceWithReason.Reason != null) AbsenceWithReason.Reason.IdReasons = value; 
            }
        }
        [System.ComponentModel.DisplayName("Horas")]
        public int Hours { get => AbsenceWithReason.Hours; set => AbsenceWithReason.Hours = value; }
        [System.ComponentModel.DisplayName("Minutos")]
        public int Minutes { get => AbsenceWithReason.Minutes; set => AbsenceWithReason.Minutes = value; }
        [System.ComponentModel.DisplayName("Observações")]
        public string Comments { get => AbsenceWithReason.Absence.Comments; set => AbsenceWithReason.Absence.Comments = value; }
        [System.ComponentModel.DisplayName("Justificações")]
        public int JustificationsCount { get => AbsenceWithReason.JustificationsCount; set => AbsenceWithReason.JustificationsCount = value; }
        [System.ComponentModel.DisplayName("Aprovado por")]
        public string WhoApproved { get; set; } = string.Empty;
        [System.ComponentModel.DisplayName("Ausência com motivo")]
        public Dtos.Aggregates.AbsenceWithReasonDto AbsenceWithReason { get; set; } = new Dtos.Aggregates.AbsenceWithReasonDto();

        [System.ComponentModel.DisplayName("Nome")]
        public string Name { get; set; } = string.Empty;
        [System.ComponentModel.DisplayName("URL fotografia")]
        public string PhotoUrl { get; set; } = string.Empty;
        [System.ComponentModel.DisplayName("Departamento")]
        public string DepartmentName { get; set; } = string.Empty;

    }
}
