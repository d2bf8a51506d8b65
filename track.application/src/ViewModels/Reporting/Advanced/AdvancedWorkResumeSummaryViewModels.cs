/*
 * Describes one dated entry of an employee's work summary (date, week number and weekday name) as
 * a row object. Its columns are split into nested groups for hours, movements, hour-bank balances,
 * extra hours and display settings. A separate totals object holds hour sums as text. The row owns
 * one instance of each group, created on construction, so a new row can be filled or read through
 * paths such as Hours.Late without null checks. Most columns are preformatted strings, and a few
 * hold the same quantity as a float or DateTime beside the text. For example,
 * TypeDescriptor.GetProperties(typeof(AdvancedDailySummaryHoursViewModel))["Late"].DisplayName
 * returns "Atraso".
 */
using System;
using System.ComponentModel;

namespace track.application.ViewModels.Reporting.Advanced
{
    [DisplayName("Resumo de trabalho")]
    public sealed partial class AdvancedDailySummaryWorkResumeRowViewModel
    {
        [DisplayName("Identificador")]
        public Guid IdWorkResume { get; set; }

        /// <summary>
        /// Date is nullable and DateStr is separate text, so a row can carry a printable date with
        /// no DateTime value, or the reverse. Nothing here derives one from the other.
        /// </summary>
        [DisplayName("Data")]
        public DateTime? Date { get; set; }

        [DisplayName("Data (texto)")]
        public string DateStr { get; set; } = string.Empty;

        /// <summary>
        /// WeekCalc and WeekDayName are stored values, not computed from Date, so assigning a new
        /// Date alone leaves them describing the old one.
        /// </summary>
        [DisplayName("Semana")]
        public int WeekCalc { get; set; }

        [DisplayName("Dia da semana")]
        public string WeekDayName { get; set; } = string.Empty;

        [DisplayName("Detalhes")]
        public string ExtraInfo { get; set; } = string.Empty;

        [DisplayName("Info ausência")]
        public string AbsenceInfo { get; set; } = string.Empty;

        [DisplayName("Info horário")]
        public string ScheduleInfo { get; set; } = string.Empty;

        [DisplayName("Zonas")]
        public string Zones { get; set; } = string.Empty;

        [DisplayName("Observações")]
        public string Observations { get; set; } = string.Empty;

        /// <summary>
        /// Each group is instantiated here so a row never starts with a null group. The setters
        /// still allow a group to be replaced with null later.
        /// </summary>
        [DisplayName("Horas")]
        public AdvancedDailySummaryHoursViewModel Hours { get; set; } = new AdvancedDailySummaryHoursViewModel();

        [DisplayName("Movimentos")]
        public AdvancedDailySummaryMovementViewModel Movements { get; set; } = new AdvancedDailySummaryMovementViewModel();

        [DisplayName("Bolsa de horas")]
        public AdvancedDailySummaryPackageHoursViewModel PackageHours { get; set; } = new AdvancedDailySummaryPackageHoursViewModel();

        [DisplayName("Horas extra")]
        public AdvancedDailySummaryExtraHoursViewModel ExtraHours { get; set; } = new AdvancedDailySummaryExtraHoursViewModel();

        [DisplayName("Apresentação")]
        public AdvancedDailySummaryDisplayViewModel Display { get; set; } = new AdvancedDailySummaryDisplayViewModel();
    }

    /// <summary>
    /// Several quantities appear twice, once as display text and once as a float: ExpectedHours
    /// with HoursExpectedWork, EffectiveHours with HoursEffectiveWork, and Late with HoursLateTime.
    /// The class keeps no link between the two halves of a pair, so a producer that changes one
    /// must also change the other.
    /// </summary>
    [DisplayName("Horas")]
    public sealed class AdvancedDailySummaryHoursViewModel
    {
        [DisplayName("Horas previstas")]
        public string ExpectedHours { get; set; } = string.Empty;

        [DisplayName("Horas previstas (valor)")]
        public float HoursExpectedWork { get; set; }

        [DisplayName("Horas efetivas (original)")]
        public string EffectiveHoursOriginal { get; set; } = string.Empty;

        [DisplayName("Horas efetivas")]
        public string EffectiveHours { get; set; } = string.Empty;

        [DisplayName("Horas efetivas completas")]
        public string FullEffectiveWorkHours { get; set; } = string.Empty;

        [DisplayName("Horas efetivas (valor)")]
        public float HoursEffectiveWork { get; set; }

        [DisplayName("Atraso")]
        public string Late { get; set; } = string.Empty;

        [DisplayName("Atraso (valor)")]
        public float HoursLateTime { get; set; }

        /// <summary>
        /// HoursExtra has no text partner in this group; the extra-hours text columns are in
        /// AdvancedDailySummaryExtraHoursViewModel.
        /// </summary>
        [DisplayName("Horas extra (valor)")]
        public float HoursExtra { get; set; }

        /// <summary>
        /// The manual flag, its manual value and EffectiveHoursOriginal sit beside EffectiveHours.
        /// This class does not choose which of them is shown.
        /// </summary>
        [DisplayName("Horas efetivas manuais")]
        public bool EffectiveWorkHoursManual { get; set; }

        [DisplayName("Valor horas efetivas manuais")]
        public string EffectiveWorkHoursManualValue { get; set; } = string.Empty;

        [DisplayName("Trabalho noturno")]
        public string NightWork { get; set; } = string.Empty;

        [DisplayName("Trabalho diurno")]
        public string DiurnalWork { get; set; } = string.Empty;
    }

    [DisplayName("Movimentos")]
    public sealed class AdvancedDailySummaryMovementViewModel
    {
        /// <summary>
        /// Ten nullable DateTime marks, M1 to M10. Only the first five have an entry and an exit
        /// text column beside them, so the sixth to tenth marks exist here only as DateTime values.
        /// </summary>
        [DisplayName("Marcação 1")]
        public DateTime? M1 { get; set; }

        [DisplayName("Entrada 1")]
        public string MovEntry1 { get; set; } = string.Empty;

        [DisplayName("Saída 1")]
        public string MovExit1 { get; set; } = string.Empty;

        [DisplayName("Marcação 2")]
        public DateTime? M2 { get; set; }

        [DisplayName("Entrada 2")]
        public string MovEntry2 { get; set; } = string.Empty;

        [DisplayName("Saída 2")]
        public string MovExit2 { get; set; } = string.Empty;

        [DisplayName("Marcação 3")]
        public DateTime? M3 { get; set; }

        [DisplayName("Entrada 3")]
        public string MovEntry3 { get; set; } = string.Empty;

        [DisplayName("Saída 3")]
        public string MovExit3 { get; set; } = string.Empty;

        [DisplayName("Marcação 4")]
        public DateTime? M4 { get; set; }

        [DisplayName("Entrada 4")]
        public string MovEntry4 { get; set; } = string.Empty;

        [DisplayName("Saída 4")]
        public string MovExit4 { get; set; } = string.Empty;

        [DisplayName("Marcação 5")]
        public DateTime? M5 { get; set; }

        [DisplayName("Entrada 5")]
        public string MovEntry5 { get; set; } = string.Empty;

        [DisplayName("Saída 5")]
        public string MovExit5 { get; set; } = string.Empty;

        [DisplayName("Marcação 6")]
        public DateTime? M6 { get; set; }

        [DisplayName("Marcação 7")]
        public DateTime? M7 { get; set; }

        [DisplayName("Marcação 8")]
        public DateTime? M8 { get; set; }

        [DisplayName("Marcação 9")]
        public DateTime? M9 { get; set; }

        [DisplayName("Marcação 10")]
        public DateTime? M10 { get; set; }

        /// <summary>
        /// StartOfDay and EndOfDay are separate nullable values and are not derived from the marks.
        /// </summary>
        [DisplayName("Início do dia")]
        public DateTime? StartOfDay { get; set; }

        [DisplayName("Fim do dia")]
        public DateTime? EndOfDay { get; set; }

        [DisplayName("Detalhes movimentos")]
        public string MovementsDetails { get; set; } = string.Empty;
    }

    /// <summary>
    /// Balances are stored as text, so the day, month and accumulated month figures cannot be
    /// checked against each other here. The manual and original day values sit beside the effective
    /// day balance, and the class does not choose between them.
    /// </summary>
    [DisplayName("Bolsa de horas")]
    public sealed class AdvancedDailySummaryPackageHoursViewModel
    {
        [DisplayName("Bolsa aprovada")]
        public bool HourPackageApproved { get; set; }

        [DisplayName("Saldo mês anterior")]
        public string PackageHoursMonthBefore { get; set; } = string.Empty;

        [DisplayName("Saldo do dia")]
        public string PackageHoursBalanceDay { get; set; } = string.Empty;

        [DisplayName("Saldo do mês")]
        public string PackageHoursBalanceMonth { get; set; } = string.Empty;

        [DisplayName("Saldo acumulado do mês")]
        public string PackageHoursBalanceMonthAccumulated { get; set; } = string.Empty;

        [DisplayName("Saldo do dia (manual)")]
        public string PackageHoursBalanceDayManual { get; set; } = string.Empty;

        [DisplayName("Saldo do dia (original)")]
        public string PackageHoursBalanceDayOriginal { get; set; } = string.Empty;

        /// <summary>
        /// A string identifier, unlike the row's IdWorkResume, which is a Guid.
        /// </summary>
        [DisplayName("Identificador resumo bolsa")]
        public string IdHoursPackageResume { get; set; } = string.Empty;
    }

    /// <summary>
    /// Every column except the approval flag is text. The original, manual, to-display and default
    /// values sit side by side and this class does not pick among them. The remaining columns split
    /// extra hours by hour order, weekday kind, day or night, and limit.
    /// </summary>
    [DisplayName("Horas extra")]
    public sealed class AdvancedDailySummaryExtraHoursViewModel
    {
        [DisplayName("Aprovadas")]
        public bool ExtraHoursApproved { get; set; }

        [DisplayName("Horas extra")]
        public string ExtraHours { get; set; } = string.Empty;

        [DisplayName("Valor original")]
        public string ExtraHoursOriginalValue { get; set; } = string.Empty;

        [DisplayName("Valor manual")]
        public string ExtraHoursManualValue { get; set; } = string.Empty;

        [DisplayName("A apresentar")]
        public string ExtraHoursToDisplay { get; set; } = string.Empty;

        [DisplayName("Por defeito")]
        public string ExtraHoursDefault { get; set; } = string.Empty;

        [DisplayName("1.ª hora extra")]
        public string ExtraHoursFirstExtraHour { get; set; } = string.Empty;

        [DisplayName("2.ª hora extra")]
        public string ExtraHoursSecondExtraHour { get; set; } = string.Empty;

        [DisplayName("3.ª hora extra")]
        public string ExtraHoursThirdExtraHour { get; set; } = string.Empty;

        [DisplayName("Sábados")]
        public string ExtraHoursSaturdays { get; set; } = string.Empty;

        [DisplayName("Domingos")]
        public string ExtraHoursSundays { get; set; } = string.Empty;

        [DisplayName("Feriados")]
        public string ExtraHoursHolidays { get; set; } = string.Empty;

        [DisplayName("Dia")]
        public string ExtraHoursDay { get; set; } = string.Empty;

        [DisplayName("Noite")]
        public string ExtraHoursNight { get; set; } = string.Empty;

        [DisplayName("Noturnas")]
        public string ExtraHoursNocturnal { get; set; } = string.Empty;

        [DisplayName("Até ao limite")]
        public string ExtraHoursUntilLimit { get; set; } = string.Empty;

        [DisplayName("Após o limite")]
        public string ExtraHoursAfterLimit { get; set; } = string.Empty;

        [DisplayName("Em dia de descanso")]
        public string ExtraHoursOnDayOff { get; set; } = string.Empty;

        [DisplayName("Trabalho em feriados")]
        public string ExtraHoursWorkOnHolidays { get; set; } = string.Empty;

        [DisplayName("Trabalho ao domingo")]
        public string ExtraHoursWorkOnSundays { get; set; } = string.Empty;

        [DisplayName("Trabalho ao sábado")]
        public string ExtraHoursWorkOnSaturdays { get; set; } = string.Empty;

        /// <summary>
        /// Night variants exist only for the first extra hour, the second extra hour and day-off
        /// extra hours; the third extra hour has none.
        /// </summary>
        [DisplayName("1.ª hora extra (noite)")]
        public string ExtraHoursFirstExtraHourNight { get; set; } = string.Empty;

        [DisplayName("2.ª hora extra (noite)")]
        public string ExtraHoursSecondExtraHourNight { get; set; } = string.Empty;

        [DisplayName("Em dia de descanso (noite)")]
        public string ExtraHoursOnDayOffNight { get; set; } = string.Empty;
    }

    [DisplayName("Totais")]
    public sealed partial class AdvancedDailySummaryTotalsViewModel
    {
        /// <summary>
        /// Totals default to "00:00" text, matching AdvancedTotalsSummaryRowViewModel, so a period
        /// with no data still prints zero hours. AbsenceInfo shares that default, while the per-row
        /// AbsenceInfo starts as an empty string.
        /// </summary>
        [DisplayName("Horas previstas")]
        public string ExpectedHours { get; set; } = "00:00";

        [DisplayName("Horas efetivas")]
        public string EffectiveHours { get; set; } = "00:00";

        [DisplayName("Atraso")]
        public string Late { get; set; } = "00:00";

        [DisplayName("Horas extra")]
        public string ExtraHours { get; set; } = "00:00";

        [DisplayName("Info ausência")]
        public string AbsenceInfo { get; set; } = "00:00";
    }
}
