using System;
using track.application.Interfaces;

namespace track.application.ViewModels
{
    /// <summary>Uma linha de extras com início e fim exatos para a grelha «Ver lista de extras».</summary>
    public sealed class OvertimeDetailsGridRowViewModel : IHasEmployeeDisplayInfo
    {
        /// <summary>
        /// One row per extra-hours entry; IdWorkResume links it to its summary row in the consult
        /// grid.
        /// </summary>
        public Guid IdWorkResumeExtraHours { get; set; }
        public Guid IdWorkResume { get; set; }
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
        /// <summary>
        /// Exact start and end of the extra period, not only the day as in the consult grid.
        /// </summary>
        public DateTime ExtraStart { get; set; }
        public DateTime ExtraEnd { get; set; }

        /// <summary>Ex.: <c>02:30</c> ou <c>(-00:45)</c> para extras negativas.</summary>
        public string ExtraHoursDisplay { get; set; } = string.Empty;

        public bool ExtraHoursApproved { get; set; }
        public bool Closed { get; set; }

        /// <summary>
        /// Text columns default to empty strings so grids never show null.
        /// </summary>
        public string Compensation { get; set; } = string.Empty;
        public string Fundament { get; set; } = string.Empty;
        public string ValidationObs { get; set; } = string.Empty;
    }
}
