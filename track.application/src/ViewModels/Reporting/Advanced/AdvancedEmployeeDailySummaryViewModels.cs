/*
 * Defines the pieces of the advanced daily summary report for one employee: an employee header,
 * per-day work-resume rows, day display flags and period totals, joined under the employee report
 * type. Numeric amounts sit beside preformatted text versions that start as "-" or empty and are
 * not computed from the numbers. The employee header also serves the shared employee-display
 * interface by mapping the interface's names onto the report's own properties.
 */
using track.application.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace track.application.ViewModels.Reporting.Advanced
{
    [DisplayName("Dados do funcionário")]
    public sealed class AdvancedDailySummaryEmployeeInfoViewModel : IHasEmployeeDisplayInfo
    {
        [DisplayName("Identificador")]
        public Guid IdEmployee { get; set; }

        /// <summary>
        /// Forwards to IdEmployee with no separate storage, so setting it through the interface
        /// changes the public property too.
        /// </summary>
        Guid IHasEmployeeDisplayInfo.IdEmployee
        {
            get => IdEmployee;
            set => IdEmployee = value;
        }

        [DisplayName("Número")]
        public int EmployeeNumber { get; set; }

        /// <summary>
        /// Maps the interface's Number onto EmployeeNumber; for example, assigning 42 through the
        /// interface makes EmployeeNumber read 42.
        /// </summary>
        int IHasEmployeeDisplayInfo.Number
        {
            get => EmployeeNumber;
            set => EmployeeNumber = value;
        }

        [DisplayName("Nome")]
        public string EmployeeName { get; set; } = string.Empty;

        /// <summary>
        /// Maps the interface's Name onto EmployeeName in the same way.
        /// </summary>
        string IHasEmployeeDisplayInfo.Name
        {
            get => EmployeeName;
            set => EmployeeName = value;
        }

        [DisplayName("Departamento")]
        public string DepartmentName { get; set; } = string.Empty;

        [DisplayName("Número RH")]
        public string RhEmployeeNumber { get; set; } = string.Empty;

        [DisplayName("Função")]
        public string Function { get; set; } = string.Empty;

        [DisplayName("Teletrabalho")]
        public string TeleworkInfo { get; set; } = string.Empty;

        [DisplayName("URL fotografia")]
        public string PhotoUrl { get; set; } = string.Empty;

        /// <summary>
        /// Starts as an empty array rather than null, so readers can check Length without a null
        /// test.
        /// </summary>
        [DisplayName("Fotografia")]
        public byte[] PhotoBytes { get; set; } = Array.Empty<byte>();
    }

    public sealed partial class AdvancedDailySummaryWorkResumeRowViewModel
    {
        /// <summary>
        /// Each row repeats the employee id, so rows taken out of the report can still be matched
        /// to their employee.
        /// </summary>
        [DisplayName("Identificador do funcionário")]
        public Guid IdEmployee { get; set; }

        [DisplayName("Data e dia")]
        public string DateDisplay { get; set; } = string.Empty;

        [DisplayName("Título")]
        public string Title { get; set; } = string.Empty;

        [DisplayName("Código do tipo")]
        public string TypeCode { get; set; } = string.Empty;

        [DisplayName("Descrição detalhada")]
        public string TypeDetailedDescription { get; set; } = string.Empty;

        /// <summary>
        /// Raw amount for the day. Its text twin ExpectedDisplay is filled separately and keeps "-"
        /// until something sets it.
        /// </summary>
        [DisplayName("Expectável")]
        public double Expected { get; set; }

        [DisplayName("Realizado")]
        public double Worked { get; set; }

        [DisplayName("Exceção")]
        public double Exception { get; set; }

        [DisplayName("Extra")]
        public double Extra { get; set; }

        /// <summary>
        /// The "-" default marks an amount that nothing has formatted; changing Expected does not
        /// refresh it.
        /// </summary>
        [DisplayName("Expectável formatado")]
        public string ExpectedDisplay { get; set; } = "-";

        [DisplayName("Realizado formatado")]
        public string WorkedDisplay { get; set; } = "-";

        [DisplayName("Exceção formatado")]
        public string ExceptionDisplay { get; set; } = "-";

        [DisplayName("Extra formatado")]
        public string ExtraDisplay { get; set; } = "-";

        [DisplayName("Cor do texto")]
        public string TextColor { get; set; } = string.Empty;

        [DisplayName("Cor de fundo")]
        public string BackColor { get; set; } = string.Empty;

        /// <summary>
        /// Stored on its own and does not look at BackColor, so whoever fills the row must keep the
        /// two in step.
        /// </summary>
        [DisplayName("Tem cor ativa")]
        public bool HasActiveBackColor { get; set; }
    }

    [DisplayName("Apresentação")]
    public sealed class AdvancedDailySummaryDisplayViewModel
    {
        [DisplayName("Cor do texto")]
        public string TextColor { get; set; } = string.Empty;

        [DisplayName("Cor de fundo")]
        public string BackColor { get; set; } = string.Empty;

        [DisplayName("Existe")]
        public bool Exists { get; set; }

        [DisplayName("Faltas")]
        public bool Faults { get; set; }

        /// <summary>
        /// These Has/Is values are strings rather than bools, so an unset one is the empty string
        /// and readers compare text.
        /// </summary>
        [DisplayName("Tem erros")]
        public string HasErrors { get; set; } = string.Empty;

        [DisplayName("Tem férias")]
        public string HasVacations { get; set; } = string.Empty;

        [DisplayName("Tem ausências")]
        public string HasAbsences { get; set; } = string.Empty;

        [DisplayName("É dia de descanso")]
        public string IsDayOff { get; set; } = string.Empty;

        [DisplayName("Fechado")]
        public bool Closed { get; set; }

        [DisplayName("Fechado para funcionários")]
        public bool ClosedToEmployees { get; set; }

        [DisplayName("Justificação pelo funcionário")]
        public bool JustificationByEmployee { get; set; }

        [DisplayName("Ausências de sistema eliminadas")]
        public bool SystemAbsencesDeleted { get; set; }
    }

    public sealed partial class AdvancedDailySummaryTotalsViewModel
    {
        /// <summary>
        /// Totals are raw doubles. Each has a matching Display string below that defaults to "-"
        /// and is not derived from it.
        /// </summary>
        [DisplayName("Expectável")]
        public double TotalExpectedMinutes { get; set; }

        [DisplayName("Realizado")]
        public double TotalWorked { get; set; }

        [DisplayName("Exceção")]
        public double TotalException { get; set; }

        [DisplayName("Falta")]
        public double TotalLate { get; set; }

        [DisplayName("Falta justificada")]
        public double TotalLateJustified { get; set; }

        [DisplayName("Falta não justificada")]
        public double TotalLateNotJustified { get; set; }

        [DisplayName("Falta processada")]
        public double TotalLateProcessed { get; set; }

        [DisplayName("Extra a aprovar")]
        public double TotalExtraToApprove { get; set; }

        [DisplayName("Extra aprovado")]
        public double TotalExtraApproved { get; set; }

        /// <summary>
        /// Document counts are longs, unlike the double time totals, and have no text version.
        /// </summary>
        [DisplayName("Documentos a aprovar")]
        public long DocumentsToApprove { get; set; }

        [DisplayName("Documentos aprovados")]
        public long DocumentsApproved { get; set; }

        [DisplayName("Expectável formatado")]
        public string TotalExpectedMinutesDisplay { get; set; } = "-";

        [DisplayName("Realizado formatado")]
        public string TotalWorkedDisplay { get; set; } = "-";

        [DisplayName("Exceção formatado")]
        public string TotalExceptionDisplay { get; set; } = "-";

        [DisplayName("Falta formatado")]
        public string TotalLateDisplay { get; set; } = "-";

        [DisplayName("Falta justificada formatado")]
        public string TotalLateJustifiedDisplay { get; set; } = "-";

        [DisplayName("Falta não justificada formatado")]
        public string TotalLateNotJustifiedDisplay { get; set; } = "-";

        [DisplayName("Falta processada formatado")]
        public string TotalLateProcessedDisplay { get; set; } = "-";

        [DisplayName("Extra a aprovar formatado")]
        public string TotalExtraToApproveDisplay { get; set; } = "-";

        [DisplayName("Extra aprovado formatado")]
        public string TotalExtraApprovedDisplay { get; set; } = "-";
    }

    /// <summary>
    /// Root of one employee's section. All three members start non-null, and the list is empty when
    /// the employee has no rows.
    /// </summary>
    [DisplayName("Funcionário")]
    public sealed class AdvancedDailySummaryEmployeeReportViewModel
    {
        [DisplayName("Funcionário")]
        public AdvancedDailySummaryEmployeeInfoViewModel Employee { get; set; } = new AdvancedDailySummaryEmployeeInfoViewModel();

        [DisplayName("Totais")]
        public AdvancedDailySummaryTotalsViewModel Totals { get; set; } = new AdvancedDailySummaryTotalsViewModel();

        [DisplayName("Resumo de trabalho")]
        public List<AdvancedDailySummaryWorkResumeRowViewModel> WorkResumes { get; set; } = new List<AdvancedDailySummaryWorkResumeRowViewModel>();
    }
}
