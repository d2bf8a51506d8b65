/*
 * Wraps an HourPackageDto for display. The employee, package id, date and balance pass through to
 * HourPackage, so it must be set before any of them is used. The employee display fields are
 * stored separately on this view model.
 */
using System;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.ViewModels
{
    public class PackageHourAvailableViewModel : IHasEmployeeDisplayInfo
    {
        public HourPackageDto HourPackage { get; set; }
        public Guid IdEmployee { get => HourPackage.IdEmployee; set => HourPackage.IdEmployee = value; }
        public Guid IdHoursPackage { get => HourPackage.IdHoursPackage; set => HourPackage.IdHoursPackage = value; }
        public DateTime Date { get => HourPackage.Date; set => HourPackage.Date = value; }
        public float Balance { get => HourPackage.Balance; set => HourPackage.Balance = value; }

        public string BalanceHoursFormat
        {
            get
            {
                // Treats the balance as minutes and truncates toward zero, so -125.7 becomes -125
                // and prints as -02:05, and 90.9 prints as 01:30.
                int totalMinutes = (int)Balance;
                string sign = totalMinutes < 0 ? "-" : "";
                int absoluteMinutes = Math.Abs(totalMinutes);

                int hours = absoluteMinutes / 60;
                int minutes = absoluteMinutes % 60;

                return $"{sign}{hours:D2}:{minutes:D2}";
            }
        }

        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
    }
}
