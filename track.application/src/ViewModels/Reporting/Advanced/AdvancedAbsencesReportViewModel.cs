/*
 * Describes one employee's section of the advanced absences report: the shared employee header, a
 * totals block and the absence rows. Every member starts non-null, so a builder can fill them in
 * any order.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace track.application.ViewModels.Reporting.Advanced
{
    [DisplayName("Funcionário")]
    public sealed class AdvancedAbsencesEmployeeReportViewModel
    {
        [DisplayName("Funcionário")]
        public AdvancedDailySummaryEmployeeInfoViewModel Employee { get; set; } = new AdvancedDailySummaryEmployeeInfoViewModel();

        [DisplayName("Totais")]
        public AdvancedAbsencesTotalsViewModel Totals { get; set; } = new AdvancedAbsencesTotalsViewModel();

        [DisplayName("Ausências")]
        public List<AbsencesViewModel> Absences { get; set; } = new List<AbsencesViewModel>();
    }

    [DisplayName("Totais")]
    public sealed class AdvancedAbsencesTotalsViewModel
    {
        /// <summary>
        /// Kept as text, not a number; if nothing sets it, it reads "00:00".
        /// </summary>
        [DisplayName("Total")]
        public string TotalDuration { get; set; } = "00:00";

    }
}
