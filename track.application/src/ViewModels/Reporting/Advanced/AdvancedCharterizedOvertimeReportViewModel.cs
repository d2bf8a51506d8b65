/*
 * Describes one employee's section of the advanced characterized-overtime report: the shared
 * employee header, a totals block and one row per overtime entry. Each row carries raw values and
 * ready-made text for the same data side by side, and nothing here derives one from the other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace track.application.ViewModels.Reporting.Advanced
{
    [DisplayName("Funcionário")]
    public sealed class AdvancedCharacterizedOvertimeEmployeeReportViewModel
    {
        [DisplayName("Funcionário")]
        public AdvancedDailySummaryEmployeeInfoViewModel Employee { get; set; } = new AdvancedDailySummaryEmployeeInfoViewModel();

        [DisplayName("Totais")]
        public AdvancedCharacterizedOvertimeTotalsViewModel Totals { get; set; } = new AdvancedCharacterizedOvertimeTotalsViewModel();

        [DisplayName("Horas extra")]
        public List<AdvancedCharacterizedOvertimeRowViewModel> OvertimeEntries { get; set; } = new List<AdvancedCharacterizedOvertimeRowViewModel>();
    }

    [DisplayName("Horas extra")]
    public sealed class AdvancedCharacterizedOvertimeRowViewModel
    {
        /// <summary>
        /// Each row repeats the employee id, so a row can still be matched to its employee when
        /// taken out of its parent section.
        /// </summary>
        [DisplayName("Identificador funcionário")]
        public Guid IdEmployee { get; set; }

        [DisplayName("Data")]
        public DateTime Date { get; set; }

        [DisplayName("Data (texto)")]
        public string DateText { get; set; } = string.Empty;

        [DisplayName("Dia da semana")]
        public string WeekDayName { get; set; } = string.Empty;

        [DisplayName("Data e dia")]
        public string DateDisplay { get; set; } = string.Empty;

        [DisplayName("Código tipo")]
        public string TypeCode { get; set; } = string.Empty;

        [DisplayName("Tipo de horas extra")]
        public string TypeDescription { get; set; } = string.Empty;

        [DisplayName("Quantidade")]
        public decimal Quantity { get; set; }

        /// <summary>
        /// Set independently of Quantity: changing Quantity does not update this text, so whoever
        /// fills the row must write both.
        /// </summary>
        [DisplayName("Quantidade (texto)")]
        public string QuantityText { get; set; } = string.Empty;

        [DisplayName("Fator")]
        public decimal Factor { get; set; }

        [DisplayName("Fator (texto)")]
        public string FactorText { get; set; } = string.Empty;
    }

    [DisplayName("Totais")]
    public sealed class AdvancedCharacterizedOvertimeTotalsViewModel
    {
        /// <summary>
        /// Kept as text with "0" as its default, so a section with no entries still shows a total.
        /// </summary>
        [DisplayName("Total quantidade")]
        public string TotalQuantity { get; set; } = "0";
    }
}
