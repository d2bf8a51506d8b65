using System.ComponentModel.DataAnnotations;
using System;

namespace track.application.ViewModels;

/// <summary>One row per calendar day in the request period; populated from effective schedule.</summary>
public sealed class RequestExchangePeriodDayRowViewModel
{
    [Key]
    public Guid RowId { get; set; }

    public DateTime DayDate { get; set; }

    /// <summary>Primary employee schedule for this day.</summary>
    public Guid PrimaryScheduleId { get; set; }

    /// <summary>Effective schedule used for replacement-candidate filtering and display.</summary>
    public Guid EffectiveScheduleId { get; set; }

    public string EffectiveScheduleName { get; set; } = string.Empty;

    /// <summary>
    /// Set when a schedule change already exists for this day; null otherwise.
    /// </summary>
    public Guid? ExistingChangeId { get; set; }

    /// <summary>Day-specific replacement; null means use the request-level header replacement.</summary>
    public Guid? NewScheduleId { get; set; }
}
