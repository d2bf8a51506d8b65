using track.domain.Entities;

namespace track.application.Helpers;

/// <summary>
/// Copies relatório único Anexo C metadata from a catalog course to an employee training row.
/// </summary>
public static class TrainingCourseAnnexCFields
{
    /// <summary>
    /// Overwrites the training's annex fields from the course; null course values become empty
    /// strings, never null.
    /// </summary>
    public static void ApplyToEmployeeTraining(
        TrainingCourseDto course,
        TrainingDto training,
        TrainingMandatoryPlanDto? mandatoryPlan = null)
    {
        training.Name = course.Name;
        training.Description = course.Description;
        training.Area = ResolveArea(course, mandatoryPlan);
        training.Initiative = course.Initiative ?? string.Empty;
        training.Schedule = course.Schedule ?? string.Empty;
        training.Entity = course.Entity ?? string.Empty;
        training.EntityName = course.EntityName ?? string.Empty;
        training.Certified = course.Certified ?? string.Empty;
        training.Theme = course.Theme ?? string.Empty;
        training.ValueTraining = course.ValueTraining ?? string.Empty;
        training.ReferencePeriod = course.ReferencePeriod ?? string.Empty;
    }

    /// <summary>
    /// Catalog course Area first; plan-level area fills gaps when set.
    /// </summary>
    private static string ResolveArea(TrainingCourseDto course, TrainingMandatoryPlanDto? mandatoryPlan)
    {
        if (!string.IsNullOrWhiteSpace(course.Area))
            return course.Area;

        if (mandatoryPlan is not null && !string.IsNullOrWhiteSpace(mandatoryPlan.Area))
            return mandatoryPlan.Area;

        return string.Empty;
    }
}
