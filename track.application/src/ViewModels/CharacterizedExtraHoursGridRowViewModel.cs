/*
 * Plain grid row for one extra-hours entry. It holds the entry's ids, date and manual flag, its
 * type as code, description and display text, and its quantities as ready-made strings.
 */
using System;
using track.application.Interfaces;

namespace track.application.ViewModels
{
    public sealed class CharacterizedExtraHoursGridRowViewModel : IHasEmployeeDisplayInfo
    {
        public Guid IdExtraHours { get; set; }
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public DateTime Date { get; set; }
        public Guid IdTypeExtraHours { get; set; }
        public bool IsManual { get; set; }

        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;

        public string TypeCode { get; set; } = string.Empty;
        public string TypeDescription { get; set; } = string.Empty;
        public string TypeDisplay { get; set; } = string.Empty;

        /// <summary>
        /// Original and manual quantities are separate display strings, so the grid can show both
        /// side by side.
        /// </summary>
        public string OriginalQuantityDisplay { get; set; } = string.Empty;
        public string ManualQuantityDisplay { get; set; } = string.Empty;
    }
}
