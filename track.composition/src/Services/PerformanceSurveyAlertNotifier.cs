/*
 * Turns performance survey lifecycle events into alerts by passing survey, assignment and employee
 * details to logic.Core.NeedToSendAlert. Each public Notify method checks its inputs and picks the
 * recipient and alert type: the evaluator for a new assignment, an opened period or an approaching
 * deadline, and the evaluated employee for a submitted response or an expiry. ProcessSyncResult
 * walks the three lists of a sync result, loading each survey through a per-call cache and
 * skipping assignments whose survey is missing or soft-deleted. Send builds the template values
 * and logs any failure instead of throwing, so one bad alert does not stop the rest.
 */
using System;
using System.Collections.Generic;
using track.application;
using track.application.Models;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;

namespace track.composition.Services;

/// <summary>
/// Dispara alertas de pesquisas de performance nos pontos do ciclo de vida.
/// </summary>
public static class PerformanceSurveyAlertNotifier
{
    /// <summary>
    /// The assignment id is substituted into {0}, giving the relative respond page for that
    /// assignment; the portal base URL is passed to the alert separately.
    /// </summary>
    private const string RespondUrlPathFormat = "/PerformanceSurvey/MySurveys/Respond?idPerformanceSurveyAssignment={0}";

    public static void NotifyAssignmentCreated(Logic logic, PerformanceSurveyAssignmentDto assignment, PerformanceSurveyDto survey, string portalBaseUrl)
    {
        if (logic == null || assignment == null || survey == null)
            return;

        Send(logic, assignment.IdEmployeesEvaluator, AppIdentifiers.idAlertsTypePerformanceSurveyAssigned, assignment, survey, portalBaseUrl);
    }

    public static void NotifyPeriodOpened(Logic logic, PerformanceSurveyAssignmentDto assignment, PerformanceSurveyDto survey, string portalBaseUrl)
    {
        if (logic == null || assignment == null || survey == null)
            return;

        Send(logic, assignment.IdEmployeesEvaluator, AppIdentifiers.idAlertsTypePerformanceSurveyPeriodOpened, assignment, survey, portalBaseUrl);
    }

    public static void NotifyResponseSubmitted(Logic logic, PerformanceSurveyAssignmentDto assignment, PerformanceSurveyDto survey, string portalBaseUrl)
    {
        if (logic == null || assignment == null || survey == null)
            return;

        // Only this alert uses the current time as its occurrence date; every other alert uses the
        // assignment's PeriodEnd.
        Send(logic, assignment.IdEmployeesSubject, AppIdentifiers.idAlertsTypePerformanceSurveyAnswered, assignment, survey, portalBaseUrl, occurrenceDateOverride: DateTime.Now);
    }

    public static void NotifyExpired(Logic logic, PerformanceSurveyAssignmentDto assignment, PerformanceSurveyDto survey, string portalBaseUrl)
    {
        if (logic == null || assignment == null || survey == null)
            return;

        Send(logic, assignment.IdEmployeesSubject, AppIdentifiers.idAlertsTypePerformanceSurveyExpired, assignment, survey, portalBaseUrl);
    }

    /// <summary>
    /// Dispara o alerta de prazo para o avaliador quando a antecedência informada é positiva.
    /// </summary>
    public static void NotifyDeadlineApproaching(Logic logic, PerformanceSurveyAssignmentDto assignment, PerformanceSurveyDto survey, int numberOfDaysBeforeDeadline, string portalBaseUrl)
    {
        // A lead time of zero or less sends nothing; a positive count is passed as text in the
        // daysTotal slot.
        if (logic == null || assignment == null || survey == null || numberOfDaysBeforeDeadline <= 0)
            return;

        Send(logic, assignment.IdEmployeesEvaluator, AppIdentifiers.idAlertsTypePerformanceSurveyDeadlineApproaching, assignment, survey, portalBaseUrl, daysTotal: numberOfDaysBeforeDeadline.ToString());
    }

    /// <summary>
    /// Processa os resultados de uma sincronização: dispara alertas para assignments criados, períodos abertos e pesquisas expiradas.
    /// </summary>
    public static void ProcessSyncResult(Logic logic, PerformanceSurveyAssignmentSyncResult syncResult, string portalBaseUrl)
    {
        if (logic == null || syncResult == null)
            return;

        // The cache lives for this call only and stores surveys that were found, so assignments
        // sharing a survey trigger a single Get for it.
        Dictionary<Guid, PerformanceSurveyDto?> surveyCache = new();

        // The lists are processed in this order: inserted, period opened, expired; an assignment
        // present in several lists receives one alert per list.
        foreach (PerformanceSurveyAssignmentDto assignment in syncResult.InsertedAssignments)
            if (TryGetSurvey(logic, surveyCache, assignment.IdPerformanceSurvey, out PerformanceSurveyDto? survey))
                NotifyAssignmentCreated(logic, assignment, survey!, portalBaseUrl);

        foreach (PerformanceSurveyAssignmentDto assignment in syncResult.PeriodOpenedAssignments)
            if (TryGetSurvey(logic, surveyCache, assignment.IdPerformanceSurvey, out PerformanceSurveyDto? survey))
                NotifyPeriodOpened(logic, assignment, survey!, portalBaseUrl);

        foreach (PerformanceSurveyAssignmentDto assignment in syncResult.ExpiredAssignments)
            if (TryGetSurvey(logic, surveyCache, assignment.IdPerformanceSurvey, out PerformanceSurveyDto? survey))
                NotifyExpired(logic, assignment, survey!, portalBaseUrl);
    }

    private static void Send(Logic logic, Guid idEmployee, Guid idAlertsType, PerformanceSurveyAssignmentDto assignment, PerformanceSurveyDto survey, string portalBaseUrl, string daysTotal = "", DateTime? occurrenceDateOverride = null)
    {
        // An unset recipient id skips the alert without logging anything.
        if (idEmployee == Guid.Empty)
            return;

        try
        {
            // Built inside the try, so a failing employee lookup is logged just like a dispatch
            // failure.
            PerformanceSurveyAlertTemplateContext templateContext = BuildTemplateContext(logic, survey, assignment);
            DateTime occurrenceDate = occurrenceDateOverride ?? assignment.PeriodEnd;

            // The first thirteen positional arguments line up with the named parameters in the
            // training recertification call: the survey name fills documentType, the assignment id
            // fills idGeneral and the respond path fills urlPath; the arguments after them carry
            // the template values.
            logic.Core.NeedToSendAlert(
                idEmployee,
                idAlertsType,
                occurrenceDate,
                string.Empty,
                string.Empty,
                string.Empty,
                daysTotal,
                templateContext.SurveyName,
                assignment.IdPerformanceSurveyAssignment,
                string.Empty,
                string.Format(RespondUrlPathFormat, assignment.IdPerformanceSurveyAssignment),
                string.Empty,
                portalBaseUrl ?? string.Empty,
                string.Empty,
                string.Empty,
                -1,
                templateContext.SurveyName,
                templateContext.SurveyPeriodStart,
                templateContext.SurveyPeriodEnd,
                templateContext.EvaluatorName,
                templateContext.EvaluatedEmployeeName,
                string.Empty);
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Performance survey alert dispatch failed.", ex);
        }
    }

    private static PerformanceSurveyAlertTemplateContext BuildTemplateContext(Logic logic, PerformanceSurveyDto survey, PerformanceSurveyAssignmentDto assignment)
    {
        // Names come from the in-memory employee table; an unknown id leaves the corresponding
        // name as an empty string.
        EmployeeDto? evaluator = logic.AuxiliarTables.Employees.Find(item => item.IdEmployees == assignment.IdEmployeesEvaluator);
        EmployeeDto? subject = logic.AuxiliarTables.Employees.Find(item => item.IdEmployees == assignment.IdEmployeesSubject);

        return new PerformanceSurveyAlertTemplateContext
        {
            SurveyName = survey.Name ?? string.Empty,
            SurveyPeriodStart = FormatDate(assignment.PeriodStart),
            SurveyPeriodEnd = FormatDate(assignment.PeriodEnd),
            EvaluatorName = evaluator?.Name ?? string.Empty,
            EvaluatedEmployeeName = subject?.Name ?? string.Empty,
        };
    }

    private static string FormatDate(DateTime date)
    {
        // Fixed pattern with a four-digit year and zero-padded month and day, so both period
        // bounds read the same way in templates.
        return date.ToString("yyyy-MM-dd");
    }

    private static bool TryGetSurvey(Logic logic, Dictionary<Guid, PerformanceSurveyDto?> cache, Guid idPerformanceSurvey, out PerformanceSurveyDto? survey)
    {
        // Null is never stored, so a survey that was not found is fetched again for each later
        // assignment that references it.
        if (cache.TryGetValue(idPerformanceSurvey, out survey) && survey != null)
            return true;

        survey = logic.CrudService.Get<PerformanceSurveyDto>(idPerformanceSurvey);
        // A soft-deleted survey is treated the same as a missing one, and the out value is reset
        // so callers never receive it.
        if (survey == null || survey.DeletedAt.HasValue)
        {
            survey = null;
            return false;
        }

        cache[idPerformanceSurvey] = survey;
        return true;
    }

    private sealed class PerformanceSurveyAlertTemplateContext
    {
        public string SurveyName { get; set; } = string.Empty;
        public string SurveyPeriodStart { get; set; } = string.Empty;
        public string SurveyPeriodEnd { get; set; } = string.Empty;
        public string EvaluatorName { get; set; } = string.Empty;
        public string EvaluatedEmployeeName { get; set; } = string.Empty;
    }
}
