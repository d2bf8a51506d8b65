/*
 * Wraps a VacationDto as a grid row for vacation lists. The id, type, dates, days, notes and
 * approval flags read and write straight through to it. IsFullyApproved is derived from the two
 * approval flags, and the employee display fields, approver and type name are stored on the row
 * itself.
 */
using System;
using System.ComponentModel;
using track.application.Interfaces;
using track.domain.Entities;
using System.ComponentModel.DataAnnotations;

namespace track.application.ViewModels
{
    public class VacationViewModel : IHasEmployeeDisplayInfo
    {
        /// <summary>
        /// Vacation has no initializer, so it must be set before any pass-through property is read
        /// or written; otherwise the access throws NullReferenceException.
        /// </summary>
        public VacationDto Vacation { get; set; }

        /// <summary>
        /// The row's key is the wrapped vacation's id.
        /// </summary>
        [DisplayName("Identificador")]
        [Key]
        public Guid IdVacations
        {
            get
            {
                return Vacation.IdVacations;
            }

            set
            {
                Vacation.IdVacations = value;
            }
        }

        /// <summary>
        /// Maps onto Vacation.IdEmployees to satisfy IHasEmployeeDisplayInfo.
        /// </summary>
        [DisplayName("Identificador funcionário")]
        public Guid IdEmployee
        {
            get
            {
                return Vacation.IdEmployees;
            }

            set
            {
                Vacation.IdEmployees = value;
            }
        }
        
        /// <summary>
        /// Holds an id for the vacation type. Its readable name is VacationTypeName, which is
        /// filled separately.
        /// </summary>
        [DisplayName("Tipo férias")]
        public Guid TypeVacation
        {
            get
            {
                return Vacation.TypeVacation;
            }

            set
            {
                Vacation.TypeVacation = value;
            }
        }
        
        [DisplayName("Data processamento")]
        public DateTime DateOfProccess
        {
            get
            {
                return Vacation.DateOfProccess;
            }

            set
            {
                Vacation.DateOfProccess = value;
            }
        }

        [DisplayName("Data")]
        public DateTime StartDate
        {
            get
            {
                return Vacation.StartDate;
            }

            set
            {
                Vacation.StartDate = value;
            }
        }

        [DisplayName("Data fim")]
        public DateTime EndDate
        {
            get
            {
                return Vacation.EndDate;
            }

            set
            {
                Vacation.EndDate = value;
            }
        }

        /// <summary>
        /// A float, so fractional values such as 0.5 fit; nothing here recomputes it from StartDate
        /// and EndDate.
        /// </summary>
        [DisplayName("Dias")]
        public float NumberDays
        {
            get
            {
                return Vacation.NumberDays;
            }

            set
            {
                Vacation.NumberDays = value;
            }
        }
        
        [DisplayName("Observações")]
        public String Observations
        {
            get
            {
                return Vacation.Observations;
            }

            set
            {
                Vacation.Observations = value;
            }
        }
       
        [DisplayName("Aprovado")]
        public bool Approved
        {
            get
            {
                return Vacation.Approved;
            }

            set
            {
                Vacation.Approved = value;
            }
        }
       
        [DisplayName("Aprovado por superior")]
        public bool ApprovedBySuperior
        {
            get
            {
                return Vacation.ApprovedBySuperior;
            }

            set
            {
                Vacation.ApprovedBySuperior = value;
            }
        }

        /// <summary>
        /// True only when both Approved and ApprovedBySuperior are true; for example, Approved true
        /// with ApprovedBySuperior false reads false.
        /// </summary>
        [DisplayName("Totalmente aprovado")]
        public bool IsFullyApproved
        {
            get
            {
                return this.Approved && this.ApprovedBySuperior;
            }

            // Assignments are discarded, so the value always follows the two underlying flags.
            set
            {
                
            }
        }

        /// <summary>
        /// Number, Name, PhotoUrl and DepartmentName are held on the row, not on Vacation.
        /// </summary>
        [DisplayName("Número")]
        public int Number { get; set; }

        [DisplayName("Nome")]
        public string Name { get; set; } = string.Empty;
        [DisplayName("URL fotografia")]
        public string PhotoUrl { get; set; } = string.Empty;
        [DisplayName("Departamento")]
        public string DepartmentName { get; set; } = string.Empty;

        /// <summary>
        /// Plain text set by whoever builds the row; it is not tied to Approved or
        /// ApprovedBySuperior.
        /// </summary>
        [DisplayName("Aprovado por")]
        public string WhoApproved { get; set; } = string.Empty;

        [DisplayName("Tipo")]
        public string VacationTypeName { get; set; } = string.Empty;
    }
}
