using System.ComponentModel.DataAnnotations;
using System;

namespace track.application.ViewModels;

/// <summary>One row per calendar day in the request period; populated from effective schedules.</summary>
public sealed class RequestEmployeeExchangePeriodDayRowViewModel
{
    /// <summary>
    /// RowId is the key used to tell rows apart, since one period can have several rows for the
    /// same day.
    /// </summary>
    [Key]
    public Guid RowId { get; set; }

    public DateTime DayDate { get; set; }

    /// <summary>
    /// Each day carries both employees' schedules so the view can show the swap side by side.
    /// </summary>
    public Guid Employee1ScheduleId { get; set; }

    public string Employee1ScheduleName { get; set; } = string.Empty;

    public Guid Employee2ScheduleId { get; set; }

    public string Employee2ScheduleName { get; set; } = string.Empty;
}
