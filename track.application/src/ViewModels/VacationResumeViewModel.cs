/*
 * Wraps a VacationResumeDto as an employee grid row. The id, year and older-days properties read
 * and write straight through to it, while the employee display fields are stored on the row.
 */
using System;
using track.application.Interfaces;
using track.domain.Entities;
using System.ComponentModel.DataAnnotations;

namespace track.application.ViewModels
{
    public class VacationResumeViewModel : IHasEmployeeDisplayInfo
    {
        /// <summary>
        /// The grid key is the wrapped resume's id, so two rows over the same DTO share a key.
        /// </summary>
        [Key]
        public Guid IdVacationsResume
        {
            get
            {
                return VacationResume.IdVacationsResume;
            }

            set
            {
                VacationResume.IdVacationsResume = value;
            }
        }

        public Guid IdEmployee
        {
            get
            {
                return VacationResume.IdEmployee;
            }

            set
            {
                VacationResume.IdEmployee = value;
            }
        }

        public int Year
        {
            get
            {
                return VacationResume.Year;
            }
            
            set
            {
                VacationResume.Year = value;
            }
        }

        public float Older
        {
            get
            {
                return VacationResume.Older;
            }
            
            set
            {
                VacationResume.Older = value;
            }
        }
        
        public bool OlderApproved
        {
            get
            {
                return VacationResume.OlderApproved;
            }
            
            set
            {
                VacationResume.OlderApproved = value;
            }
        }

        /// <summary>
        /// Number, Name, DepartmentName and PhotoUrl are not taken from VacationResume and must be
        /// filled separately.
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Created up front so the pass-through properties work on a new row; replacing it with
        /// null makes them throw.
        /// </summary>
        public VacationResumeDto VacationResume { get; set; } = new VacationResumeDto();

        public string Name { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
    }
}
