using System;

namespace track.application.Models
{
    /// <summary>
    /// Linha do relatório de alocação de extras para export de portais de tipo Wintouch.
    /// Colunas correspondentes: IdWorkResumeExtraHours, IdWorkResume, IdEmployee, Date, Number, ExtraStart, ExtraEnd,
    /// ExtraHours, ExtraHoursApproved, Closed, EmplName, DepName, Compensation, Fundament, HoursExtra, ValidationObs.
    /// </summary>
    public sealed class WorkResumeExtraHoursDetailPortalRow
    {
        /// <summary>
        /// The property order differs from the column list in the summary, so map by name, not by
        /// position.
        /// </summary>
        public Guid IdWorkResumeExtraHours { get; set; }
        public Guid IdWorkResume { get; set; }
        public Guid IdEmployee { get; set; }
        public string EmplName { get; set; } = string.Empty;
        public DateTime Date { get; set; }
        /// <summary>
        /// An int here, while the other export rows carry employee numbers as text.
        /// </summary>
        public int Number { get; set; }
        public string DepName { get; set; } = string.Empty;
        public DateTime ExtraStart { get; set; }
        public DateTime ExtraEnd { get; set; }
        /// <summary>
        /// ExtraHours is a DateTime and HoursExtra is a double. They are separate fields and are
        /// set independently.
        /// </summary>
        public DateTime ExtraHours { get; set; }
        public bool ExtraHoursApproved { get; set; }
        public string Compensation { get; set; } = string.Empty;
        public string Fundament { get; set; } = string.Empty;
        public bool Closed { get; set; }
        public double HoursExtra { get; set; }
        public string ValidationObs { get; set; } = string.Empty;
    }
}
