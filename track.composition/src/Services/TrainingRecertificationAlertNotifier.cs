/*
 * Scans mandatory training statuses as of a given date and raises a recertification alert for each
 * entry that is Due or Expired. NotifyDueRecertifications filters the statuses and counts
 * successful Send calls; Send builds a readable course description, the day count and the
 * occurrence date, then calls logic.Core.NeedToSendAlert with a link to the training dashboard.
 */
using System;
using System.Collections.Generic;
using track.application;
using track.application.ViewModels;
using track.domain;
using track.infrastructure.logging;

namespace track.composition.Services;

/// <summary>
/// Envia alertas de recertificação quando o vencimento entra na janela configurada.
/// </summary>
public static class TrainingRecertificationAlertNotifier
{
    public static int NotifyDueRecertifications(Logic logic, DateTime asOf, string portalBaseUrl)
    {
        if (logic == null)
            return 0;

        var sentCount = 0;
        try
        {
            // An error while loading or enumerating statuses ends the scan in the catch below, and
            // the count of alerts sent so far is still returned.
            var statuses = logic.TrainingRepository.GetMandatoryTrainingStatus(new List<Guid>(), asOf);
            foreach (var status in statuses)
            {
                if (status.Status != TrainingMandatoryStatus.Due
                    && status.Status != TrainingMandatoryStatus.Expired)
                    continue;

                // Counts only Send calls that completed without throwing; an entry skipped for an
                // empty employee id is not counted.
                if (Send(logic, status, asOf, portalBaseUrl))
                    ++sentCount;
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Training recertification alert scan failed.", ex);
        }

        return sentCount;
    }

    private static bool Send(Logic logic, TrainingMandatoryStatusViewModel status, DateTime asOf, string portalBaseUrl)
    {
        if (status.IdEmployee == Guid.Empty)
            return false;

        try
        {
            // Without a next due date the scan date stands in as occurrence date; a null
            // DaysUntilDue leaves daysTotal empty.
            var occurrenceDate = status.NextDueDate ?? asOf;
            var daysTotal = status.DaysUntilDue.HasValue ? status.DaysUntilDue.Value.ToString() : string.Empty;
            // Combines plan, course and area: with all three set, plan "P", course "C" and area
            // "A" give "P - C (A)"; with no course and no area the result is just "P".
            var courseDescription = string.IsNullOrWhiteSpace(status.CourseName)
                ? (string.IsNullOrWhiteSpace(status.Area) ? status.PlanName : status.PlanName + " (" + status.Area + ")")
                : (string.IsNullOrWhiteSpace(status.Area)
                    ? status.PlanName + " - " + status.CourseName
                    : status.PlanName + " - " + status.CourseName + " (" + status.Area + ")");

            logic.Core.NeedToSendAlert(
                status.IdEmployee,
                AppIdentifiers.idAlertsTypeTrainingRecertification,
                occurrenceDate,
                movimentFailure: string.Empty,
                alertLimit: string.Empty,
                hoursTotal: string.Empty,
                daysTotal: daysTotal,
                documentType: courseDescription,
                idGeneral: status.IdTrainingMandatoryPlan,
                strApprovedDeleted: string.Empty,
                urlPath: DashboardUrlPath,
                listOfDates: string.Empty,
                timetrackPortalURL: portalBaseUrl ?? string.Empty);
            return true;
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Training recertification alert dispatch failed.", ex);
            return false;
        }
    }

    private const string DashboardUrlPath = "/Training/Dashboard";
}
