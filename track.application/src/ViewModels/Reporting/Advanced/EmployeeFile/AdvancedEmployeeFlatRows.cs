/*
 * Row types, one sealed class per kind of record, each deriving from
 * AdvancedEmployeeFlatRowViewModelBase and adding only string properties that start empty.
 * DisplayNameAttribute gives each class and each property a Portuguese label that can be read
 * through reflection or TypeDescriptor. Because every value is text, dates, numbers and yes or no
 * flags arrive already formatted, and any comparison on these properties is textual, so 10 sorts
 * before 9.
 */
using System.ComponentModel;

namespace track.application.ViewModels.Reporting.Advanced.EmployeeFile;

/// <summary>
/// Pairs a skill name with an end date only; this kind has no start date column.
/// </summary>
[DisplayName("Ficha habilidades operacionais")]
public sealed class OperationalSkillsRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Habilidade operacional")]
    public string OperationalSkillName { get; set; } = string.Empty;

    [DisplayName("Data fim")]
    public string EndDate { get; set; } = string.Empty;
}

/// <summary>
/// Adds a single column, the responsibility name, to whatever the base row supplies.
/// </summary>
[DisplayName("Ficha responsabilidades")]
public sealed class ResponsibilitiesRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Responsabilidade")]
    public string ResponsibilityName { get; set; } = string.Empty;
}

/// <summary>
/// Keeps the original, converted, internal and integration numbers as separate text columns, so
/// leading zeros survive; Active is text as well, not a bool.
/// </summary>
[DisplayName("Ficha cartões RFID")]
public sealed class RfidCardsRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Número")]
    public string OriginalNumber { get; set; } = string.Empty;

    [DisplayName("Número convertido")]
    public string ConvertedNumber { get; set; } = string.Empty;

    [DisplayName("Número interno")]
    public string InternalNumber { get; set; } = string.Empty;

    [DisplayName("Ativo")]
    public string Active { get; set; } = string.Empty;

    [DisplayName("Perfil cartão")]
    public string CardProfileName { get; set; } = string.Empty;

    [DisplayName("Facility code")]
    public string FacilityCode { get; set; } = string.Empty;

    [DisplayName("Desfire")]
    public string DesfireInput { get; set; } = string.Empty;

    [DisplayName("Número integração")]
    public string IntegrationNumber { get; set; } = string.Empty;
}

/// <summary>
/// Value and SalaryDate are text, so the amount and date formatting, decimal separator included, is
/// fixed by whatever fills the row.
/// </summary>
[DisplayName("Ficha salários")]
public sealed class SalaryRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Tipo")]
    public string SalaryTypeName { get; set; } = string.Empty;

    [DisplayName("Data")]
    public string SalaryDate { get; set; } = string.Empty;

    [DisplayName("Valor")]
    public string Value { get; set; } = string.Empty;

    [DisplayName("Ficheiro")]
    public string FileName { get; set; } = string.Empty;
}

/// <summary>
/// Same three properties and labels as ScheduleScaleServiceRowViewModel; only the class label tells
/// the two apart.
/// </summary>
[DisplayName("Ficha escalas")]
public sealed class ScheduleProfileRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Escala")]
    public string ScaleName { get; set; } = string.Empty;

    [DisplayName("Data início")]
    public string StartDate { get; set; } = string.Empty;

    [DisplayName("Data fim")]
    public string EndDate { get; set; } = string.Empty;
}

/// <summary>
/// Because its members match ScheduleProfileRowViewModel exactly, the same assignments fill either
/// type.
/// </summary>
[DisplayName("Ficha escalas de serviço")]
public sealed class ScheduleScaleServiceRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Escala")]
    public string ScaleName { get; set; } = string.Empty;

    [DisplayName("Data início")]
    public string StartDate { get; set; } = string.Empty;

    [DisplayName("Data fim")]
    public string EndDate { get; set; } = string.Empty;
}

/// <summary>
/// Like ResponsibilitiesRowViewModel, it adds one name column.
/// </summary>
[DisplayName("Ficha tarefas")]
public sealed class TasksRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Tarefa")]
    public string TaskName { get; set; } = string.Empty;
}

/// <summary>
/// Each Has property is text, so its yes or no wording comes from the code that fills it; besides
/// DeviceName, LastMovementDate is the only value that is not a flag.
/// </summary>
[DisplayName("Ficha terminais")]
public sealed class TerminalsRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Terminal")]
    public string DeviceName { get; set; } = string.Empty;

    [DisplayName("Palavra-passe")]
    public string HasPassword { get; set; } = string.Empty;

    [DisplayName("Cartão")]
    public string HasCard { get; set; } = string.Empty;

    [DisplayName("Impressão digital")]
    public string HasFingerPrint { get; set; } = string.Empty;

    [DisplayName("Face")]
    public string HasFace { get; set; } = string.Empty;

    [DisplayName("Palma")]
    public string HasPalm { get; set; } = string.Empty;

    [DisplayName("Face visible light")]
    public string HasFaceVisibleLight { get; set; } = string.Empty;

    [DisplayName("Fotografia")]
    public string HasBiophoto { get; set; } = string.Empty;

    [DisplayName("Última marcação")]
    public string LastMovementDate { get; set; } = string.Empty;
}

/// <summary>
/// The widest row here, with fifteen columns; Entity and EntityName are separate, and hours, value
/// and efficiency are text like the rest.
/// </summary>
[DisplayName("Ficha formação")]
public sealed class TrainingRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Nome")]
    public string Name { get; set; } = string.Empty;

    [DisplayName("Descrição")]
    public string Description { get; set; } = string.Empty;

    [DisplayName("Data")]
    public string TrainingDate { get; set; } = string.Empty;

    [DisplayName("Horas")]
    public string NumberOfHours { get; set; } = string.Empty;

    [DisplayName("Área")]
    public string Area { get; set; } = string.Empty;

    [DisplayName("Período ref.")]
    public string ReferencePeriod { get; set; } = string.Empty;

    [DisplayName("Iniciativa")]
    public string Initiative { get; set; } = string.Empty;

    [DisplayName("Horário")]
    public string Schedule { get; set; } = string.Empty;

    [DisplayName("Certificado")]
    public string Certified { get; set; } = string.Empty;

    [DisplayName("Entidade")]
    public string Entity { get; set; } = string.Empty;

    [DisplayName("Nome entidade")]
    public string EntityName { get; set; } = string.Empty;

    [DisplayName("Tema")]
    public string Theme { get; set; } = string.Empty;

    [DisplayName("Valor")]
    public string TrainingValue { get; set; } = string.Empty;

    [DisplayName("Eficiência")]
    public string Efficiency { get; set; } = string.Empty;

    [DisplayName("Presente")]
    public string Present { get; set; } = string.Empty;
}

/// <summary>
/// Factor and NumberHours are text, so a factor such as 1.5 is kept exactly as written, separator
/// included; StartTime and EndTime are text too.
/// </summary>
[DisplayName("Ficha tipos horas extra")]
public sealed class TypeExtraHoursRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Código")]
    public string Code { get; set; } = string.Empty;

    [DisplayName("Descrição")]
    public string Description { get; set; } = string.Empty;

    [DisplayName("Factor")]
    public string Factor { get; set; } = string.Empty;

    [DisplayName("Número horas")]
    public string NumberHours { get; set; } = string.Empty;

    [DisplayName("Por período")]
    public string IsByPeriod { get; set; } = string.Empty;

    [DisplayName("Hora início")]
    public string StartTime { get; set; } = string.Empty;

    [DisplayName("Hora fim")]
    public string EndTime { get; set; } = string.Empty;
}

/// <summary>
/// Holds only the two bounds of each period, both as text.
/// </summary>
[DisplayName("Ficha períodos férias não permitidos")]
public sealed class VacationNotAllowedRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Data início")]
    public string StartDate { get; set; } = string.Empty;

    [DisplayName("Data fim")]
    public string EndDate { get; set; } = string.Empty;
}

/// <summary>
/// Total, Older, Used, Available and OlderApproved are text, so any arithmetic between them needs
/// parsing first; Year is text as well.
/// </summary>
[DisplayName("Ficha resumo férias")]
public sealed class VacationResumeRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Ano")]
    public string Year { get; set; } = string.Empty;

    [DisplayName("Código")]
    public string Code { get; set; } = string.Empty;

    [DisplayName("Total")]
    public string Total { get; set; } = string.Empty;

    [DisplayName("Anterior")]
    public string Older { get; set; } = string.Empty;

    [DisplayName("Dias usados")]
    public string Used { get; set; } = string.Empty;

    [DisplayName("Disponível")]
    public string Available { get; set; } = string.Empty;

    [DisplayName("Anterior aprov.")]
    public string OlderApproved { get; set; } = string.Empty;

    [DisplayName("Classif. manual")]
    public string ManuallyClassified { get; set; } = string.Empty;

    [DisplayName("Notas")]
    public string Notes { get; set; } = string.Empty;
}

/// <summary>
/// A city name with start and end dates, using the same date labels as the schedule rows.
/// </summary>
[DisplayName("Ficha cidades de trabalho")]
public sealed class WorkCityRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Cidade")]
    public string CityName { get; set; } = string.Empty;

    [DisplayName("Data início")]
    public string StartDate { get; set; } = string.Empty;

    [DisplayName("Data fim")]
    public string EndDate { get; set; } = string.Empty;
}

/// <summary>
/// Active, OnSiteDays and Period are text alongside the start and end dates.
/// </summary>
[DisplayName("Ficha regime de trabalho")]
public sealed class WorkRegimeRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Ativo")]
    public string Active { get; set; } = string.Empty;

    [DisplayName("Data início")]
    public string StartDate { get; set; } = string.Empty;

    [DisplayName("Data fim")]
    public string EndDate { get; set; } = string.Empty;

    [DisplayName("Dias presenciais")]
    public string OnSiteDays { get; set; } = string.Empty;

    [DisplayName("Período")]
    public string Period { get; set; } = string.Empty;
}

/// <summary>
/// Adds one name column, like the tasks and responsibilities rows.
/// </summary>
[DisplayName("Ficha zonas")]
public sealed class ZonesRowViewModel : AdvancedEmployeeFlatRowViewModelBase
{
    [DisplayName("Zona")]
    public string ZoneName { get; set; } = string.Empty;
}
