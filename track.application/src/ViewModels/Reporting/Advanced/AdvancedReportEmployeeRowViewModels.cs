/*
 * Defines the row shapes for employee-level advanced reports. An abstract base holds the employee
 * identity, number, name, department and photo, and the flat per-section rows inherit it. Two
 * standalone summary rows, for hour totals and for vacation balances, repeat those identity fields
 * themselves. A nested vacation report combines an employee block, a vacation list and numeric
 * totals. Each class and column carries a Portuguese DisplayName label that can be read through
 * TypeDescriptor, and every reference-typed property starts non-null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using track.application.Interfaces;

namespace track.application.ViewModels.Reporting.Advanced
{
    /// <summary>
    /// Abstract, so only derived rows are ever created. Each derived row inherits these five
    /// employee columns and the IAdvancedEmployeeFlatReportRow implementation, which means the
    /// employee data is repeated on every record of a section.
    /// </summary>
    public abstract class AdvancedEmployeeFlatRowViewModelBase : IAdvancedEmployeeFlatReportRow
    {
        [DisplayName("Identificador")]
        public Guid IdEmployee { get; set; }

        [DisplayName("Número")]
        public int EmployeeNumber { get; set; }

        [DisplayName("Nome")]
        public string EmployeeName { get; set; } = string.Empty;

        [DisplayName("Departamento")]
        public string DepartmentName { get; set; } = string.Empty;

        /// <summary>
        /// Starts as the shared empty array rather than null, so a row without a photo still gives
        /// readers a zero-length byte array.
        /// </summary>
        [DisplayName("Fotografia")]
        public byte[] PhotoBytes { get; set; } = Array.Empty<byte>();
    }

    /// <summary>
    /// Neither derives from the flat base nor declares its interface. It therefore repeats the
    /// identity columns itself and adds RhEmployeeNumber, and code that takes an
    /// IAdvancedEmployeeFlatReportRow does not accept it.
    /// </summary>
    [DisplayName("Totais por funcionário")]
    public sealed class AdvancedTotalsSummaryRowViewModel
    {
        [DisplayName("Identificador")]
        public Guid IdEmployee { get; set; }

        [DisplayName("Número")]
        public int EmployeeNumber { get; set; }

        [DisplayName("Nome")]
        public string EmployeeName { get; set; } = string.Empty;

        [DisplayName("Departamento")]
        public string DepartmentName { get; set; } = string.Empty;

        [DisplayName("Número RH")]
        public string RhEmployeeNumber { get; set; } = string.Empty;

        /// <summary>
        /// Hour columns are text that defaults to "00:00", so a row filled only with identity data
        /// still shows zero hours instead of a blank. AbsenceInfo uses the same default.
        /// </summary>
        [DisplayName("Horas previstas")]
        public string ExpectedHours { get; set; } = "00:00";

        [DisplayName("Horas efetivas")]
        public string EffectiveHours { get; set; } = "00:00";

        [DisplayName("Atraso")]
        public string Late { get; set; } = "00:00";

        [DisplayName("Horas extra")]
        public string ExtraHours { get; set; } = "00:00";

        [DisplayName("Faltas")]
        public string AbsenceInfo { get; set; } = "00:00";

        [DisplayName("Fotografia")]
        public byte[] PhotoBytes { get; set; } = Array.Empty<byte>();
    }

    [DisplayName("Resumo de férias por funcionário")]
    public sealed class AdvancedVacationSummaryRowViewModel
    {
        [DisplayName("Identificador")]
        public Guid IdEmployee { get; set; }

        [DisplayName("Número")]
        public int EmployeeNumber { get; set; }

        [DisplayName("Nome")]
        public string EmployeeName { get; set; } = string.Empty;

        [DisplayName("Departamento")]
        public string DepartmentName { get; set; } = string.Empty;

        [DisplayName("Número RH")]
        public string RhEmployeeNumber { get; set; } = string.Empty;

        /// <summary>
        /// Day counts are stored as text that defaults to "0.0". The class computes none of them,
        /// so Total and Balance agree with the other columns only as far as the code that fills
        /// them makes them agree.
        /// </summary>
        [DisplayName("Dias previstos no ano")]
        public string Expected { get; set; } = "0.0";

        [DisplayName("Dias do ano anterior")]
        public string Older { get; set; } = "0.0";

        [DisplayName("Total")]
        public string Total { get; set; } = "0.0";

        [DisplayName("Dias aprovados")]
        public string Approved { get; set; } = "0.0";

        [DisplayName("Faltas por conta das férias do ano")]
        public string AbsencesYear { get; set; } = "0.0";

        [DisplayName("Saldo")]
        public string Balance { get; set; } = "0.0";

        [DisplayName("Dias gozados até hoje")]
        public string Enjoyed { get; set; } = "0.0";

        [DisplayName("Faltas por conta das férias do ano seguinte")]
        public string AbsencesNextYear { get; set; } = "0.0";

        [DisplayName("Fotografia")]
        public byte[] PhotoBytes { get; set; } = Array.Empty<byte>();
    }

    /// <summary>
    /// Nested rather than flat: one instance groups an employee block, that employee's vacation
    /// list and the numeric totals. All three are created on construction, so a new instance can be
    /// populated without null checks.
    /// </summary>
    [DisplayName("Funcionário")]
    public sealed class AdvancedVacationsEmployeeReportViewModel
    {
        [DisplayName("Funcionário")]
        public AdvancedDailySummaryEmployeeInfoViewModel Employee { get; set; } = new AdvancedDailySummaryEmployeeInfoViewModel();

        [DisplayName("Férias")]
        public List<VacationViewModel> Vacations { get; set; } = new List<VacationViewModel>();

        [DisplayName("Totais")]
        public AdvancedVacationsTotalsViewModel Totals { get; set; } = new AdvancedVacationsTotalsViewModel();
    }

    /// <summary>
    /// Unlike the text columns of the vacation summary row, these totals are float and can be
    /// summed directly. The class does not tie ApprovedDays and NotApprovedDays to TotalDays.
    /// </summary>
    [DisplayName("Totais")]
    public sealed class AdvancedVacationsTotalsViewModel
    {
        [DisplayName("Total dias")]
        public float TotalDays { get; set; }

        [DisplayName("Dias aprovados")]
        public float ApprovedDays { get; set; }

        [DisplayName("Dias não aprovados")]
        public float NotApprovedDays { get; set; }
    }
}
