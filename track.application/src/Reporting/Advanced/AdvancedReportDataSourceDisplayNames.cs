/*
 * Maps advanced report keys to the Portuguese names shown for their data sources, with a
 * caller-supplied fallback for unknown keys. Lookups ignore case, so "ADVANCED.ABSENCES" finds
 * "Ausências". Every key here also appears in AdvancedReportDataSourceTypeRegistry.
 */
using System.Collections.Generic;

namespace track.application.Reporting.Advanced;

public static class AdvancedReportDataSourceDisplayNames
{
    /// <summary>
    /// The six daily-summary keys share one name because they all bind to the same root view model
    /// in the type registry.
    /// </summary>
    private static readonly Dictionary<string, string> DisplayNamesByReportKey = new(System.StringComparer.OrdinalIgnoreCase)
    {
        ["advanced.daily-summary"] = "Dados resumo trabalho",
        ["advanced.daily-summary-simple"] = "Dados resumo trabalho",
        ["advanced.hour-package-daily-summary"] = "Dados resumo trabalho",
        ["advanced.overtime-summary"] = "Dados resumo trabalho",
        ["advanced.delay-summary"] = "Dados resumo trabalho",
        ["advanced.faults-and-exceptions"] = "Dados resumo trabalho",
        ["advanced.absences"] = "Ausências",
        ["advanced.vacations"] = "Férias",
        ["advanced.characterized-overtime"] = "Tipos de horas extra",
        ["advanced.totals-summary"] = "Totais do resumo diário",
        ["advanced.vacation-summary"] = "Resumo de férias",
        ["advanced.employee.work-city"] = "Ficha cidades de trabalho",
        ["advanced.employee.leaders"] = "Ficha liderança",
        ["advanced.employee.vacation-resume"] = "Ficha resumo férias",
        ["advanced.employee.vacation-not-allowed"] = "Ficha períodos férias não permitidos",
        ["advanced.employee.schedule-profile"] = "Ficha escalas",
        ["advanced.employee.schedule-scale-service"] = "Ficha escalas de serviço",
        ["advanced.employee.ai-schedule-parameters"] = "Ficha parâmetros escalas automáticas",
        ["advanced.employee.ai-schedule-allowed"] = "Ficha horários escalas automáticas",
        ["advanced.employee.rfid-cards"] = "Ficha cartões RFID",
        ["advanced.employee.license-plates"] = "Ficha matrículas",
        ["advanced.employee.terminals"] = "Ficha terminais",
        ["advanced.employee.hour-package"] = "Ficha bolsa de horas",
        ["advanced.employee.hour-package-adjustments"] = "Ficha ajustes bolsa de horas",
        ["advanced.employee.type-extra-hours"] = "Ficha tipos horas extra",
        ["advanced.employee.contingents"] = "Ficha contingentes",
        ["advanced.employee.contingent-values"] = "Ficha cálculo contingentes",
        ["advanced.employee.automatic-in-outs"] = "Ficha marcações automáticas",
        ["advanced.employee.work-regime"] = "Ficha regime de trabalho",
        ["advanced.employee.zones"] = "Ficha zonas",
        ["advanced.employee.tasks"] = "Ficha tarefas",
        ["advanced.employee.training"] = "Ficha formação",
        ["advanced.employee.contracts"] = "Ficha contratos",
        ["advanced.employee.competences"] = "Ficha competências",
        ["advanced.employee.benefits"] = "Ficha benefícios",
        ["advanced.employee.responsibilities"] = "Ficha responsabilidades",
        ["advanced.employee.operational-skills"] = "Ficha habilidades operacionais",
        ["advanced.employee.career"] = "Ficha categoria profissional",
        ["advanced.employee.aptitude-exams"] = "Ficha exames de aptidão",
        ["advanced.employee.documents"] = "Ficha documentos",
        ["advanced.employee.salary"] = "Ficha salários",
        ["advanced.employee.document-types"] = "Ficha tipos de documentos",
    };

    public static bool TryGetDisplayName(string? reportKey, out string displayName)
    {
        // A null key is turned into an empty string because Dictionary.TryGetValue throws on null.
        // No entry has an empty key, so the method reports false.
        return DisplayNamesByReportKey.TryGetValue(reportKey ?? string.Empty, out displayName!);
    }

    /// <summary>
    /// Returns the fallback for a null key or any key that is not in the table.
    /// </summary>
    public static string GetDisplayNameOrDefault(string? reportKey, string fallback)
    {
        return TryGetDisplayName(reportKey, out var displayName) ? displayName : fallback;
    }
}
