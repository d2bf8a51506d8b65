/*
 * Holds one prepared grid row per work resume for the overtime consultation: ids, employee display
 * fields, date, the overtime amounts as ready-made strings, and flags for approval and closing.
 * Every member is a plain auto-property with no logic, so whatever builds the row must do the
 * formatting. String members default to empty, never null, until they are assigned.
 */
using System;
using track.application.Interfaces;

namespace track.application.ViewModels
{
    /// <summary>Linha agregada para a grelha (nome, foto, departamento e coluna calculada).</summary>
    public sealed class OvertimeConsultGridRowViewModel : IHasEmployeeDisplayInfo
    {
        public Guid IdWorkResume { get; set; }
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
        public DateTime Date { get; set; }

        /// <summary>Soma das extras para esse resumo.</summary>
        public string ExtraHoursDisplay { get; set; } = string.Empty;

        public bool ExtraHoursApproved { get; set; }

        public bool Closed { get; set; }

        public string Compensation { get; set; } = string.Empty;
        public string Fundament { get; set; } = string.Empty;
        public string ValidationObs { get; set; } = string.Empty;
        public string ExtraHoursOriginalDisplay { get; set; } = string.Empty;
        public string ExtraHoursManualDisplay { get; set; } = string.Empty;
        public string ExtraHoursToDisplay { get; set; } = string.Empty;
    }
}
