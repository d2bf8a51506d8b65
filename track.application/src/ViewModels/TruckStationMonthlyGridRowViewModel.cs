using track.application.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace track.application.ViewModels
{
    /// <summary>
    /// Linha da grelha agregada mensal: totais na origem (vista <c>ViewVacationsStationTruckBalanceMonthly</c>);
    /// conversões em depósito consolidadas a partir de <c>TruckStationDailyBalance</c>; elegibilidade no dia a dia.
    /// </summary>
    public class TruckStationMonthlyGridRowViewModel : IHasEmployeeDisplayInfo
    {
        /// <summary>
        /// The employee id is the key, so each employee appears at most once in the monthly grid.
        /// </summary>
        [Key]
        public System.Guid IdEmployee { get; set; }

        /// <summary>
        /// The minute totals below are whole minutes in int; the *Display strings are separate and
        /// must be filled to match.
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Minutos aprovados dia semana ajustados pelo que já foi convertido para depósito (mesmo âmbito de período e encarregado).
        /// </summary>
        public int ApprovedWeekdayMinutes { get; set; }

        /// <summary>
        /// Minutos aprovados sábado ajustados pelo que já foi convertido para depósito (mesmo âmbito de período e encarregado).
        /// </summary>
        public int ApprovedSaturdayMinutes { get; set; }

        /// <summary>
        /// Minutos consumidos em meios dia retirados, exclusivamente dias de semana.
        /// </summary>
        public int ConsumedWeekdayMinutes { get; set; }

        /// <summary>
        /// Minutos consumidos em meios dia retirados, exclusivamente sábados.
        /// </summary>
        public int ConsumedSaturdayMinutes { get; set; }

        /// <summary>
        /// Resto que ainda pode ser usado para nova conversão em depósito, exclusivamente dias de semana.
        /// </summary>
        public int RemainingWeekdayMinutes { get; set; }

        /// <summary>
        /// Resto que ainda pode ser usado para nova conversão em depósito, exclusivamente sábados.
        /// </summary>
        public int RemainingSaturdayMinutes { get; set; }

        /// <summary>
        /// Name, PhotoUrl and DepartmentName satisfy IHasEmployeeDisplayInfo and start empty rather
        /// than null.
        /// </summary>
        public string Name { get; set; } = string.Empty;

        public string PhotoUrl { get; set; } = string.Empty;

        public string DepartmentName { get; set; } = string.Empty;

        /// <summary>
        /// Já foram convertidos em depósito parte destes meios dia (dias úteis e/ou sábados neste mesmo mês).
        /// </summary>
        public int TruckStationConvertedCount { get; set; }

        /// <summary>
        /// Número máximo de meios dia a converter no mês.
        /// </summary>
        public int MaxConvertibleCount { get; set; }

        /// <summary>
        /// Para cada dia calendário sem rejeição em fecho: mês fechado, ou dia descanso/feriado sem jornada.
        /// </summary>
        public bool AllDaysClosedInMonth { get; set; }

        /// <summary>
        /// Starts at "00:00", so a row never formatted still shows zero time instead of a blank.
        /// </summary>
        public string ApprovedWeekdayDisplay { get; set; } = "00:00";

        public string ApprovedSaturdayDisplay { get; set; } = "00:00";

        public string RemainingWeekdayDisplay { get; set; } = "00:00";

        public string RemainingSaturdayDisplay { get; set; } = "00:00";
    }
}
