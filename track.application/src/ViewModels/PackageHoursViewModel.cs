/*
 * Wraps an HourPackageResumeDto for a grid. Id, type, totals, date, approval and employee notes
 * pass through to HourPackageResume, which must be assigned first. Total and TotalManual each get
 * a read-only twin that treats the float as minutes and prints a signed hh:mm. Number, Name,
 * PhotoUrl and DepartmentName live only here.
 */
using System;
using System.ComponentModel.DataAnnotations;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.ViewModels
{
    public class PackageHoursViewModel : IHasEmployeeDisplayInfo
    {
        public HourPackageResumeDto HourPackageResume { get; set; }
        public Guid IdEmployee { get => HourPackageResume.IdEmployee; set => HourPackageResume.IdEmployee = value; }
        /// <summary>
        /// [Key] names IdHoursPackageResume as the row identity for consumers that read
        /// DataAnnotations.
        /// </summary>
        [Key]
        public Guid IdHoursPackageResume { get => HourPackageResume.IdHoursPackageResume; set => HourPackageResume.IdHoursPackageResume = value; }
        public Guid IdTypeHourPackageReal { get => HourPackageResume.IdTypeHourPackageReal; set => HourPackageResume.IdTypeHourPackageReal = value; }
        public float Total { get => HourPackageResume.Total; set => HourPackageResume.Total = value; }
        public string TotalFormatted
        {
            get
            {
                // The int cast drops fractional minutes, so 605.9 becomes 605 and shows as 10:05,
                // and -30 shows as -00:30.
                int totalMinutes = (int)Total;
                string sign = totalMinutes < 0 ? "-" : "";
                int absoluteMinutes = Math.Abs(totalMinutes);

                int hours = absoluteMinutes / 60;
                int minutes = absoluteMinutes % 60;

                return $"{sign}{hours:D2}:{minutes:D2}";
            }
        }
        public float TotalManual { get => HourPackageResume.TotalManual; set => HourPackageResume.TotalManual = value; }

        public string TotalManualFormatted
        {
            get
            {
                // Formats like TotalFormatted. D2 is only a minimum width, so 6000 minutes prints
                // as 100:00.
                int totalMinutes = (int)TotalManual;
                string sign = totalMinutes < 0 ? "-" : "";
                int absoluteMinutes = Math.Abs(totalMinutes);

                int hours = absoluteMinutes / 60;
                int minutes = absoluteMinutes % 60;

                return $"{sign}{hours:D2}:{minutes:D2}";
            }
        }
        public DateTime Date { get => HourPackageResume.Date; set => HourPackageResume.Date = value; }
        public bool Approved { get => HourPackageResume.Approved; set => HourPackageResume.Approved = value; }
        public  string NotesByEmployee { get => HourPackageResume.NotesByEmployee; set => HourPackageResume.NotesByEmployee = value; }

        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
    }
}
