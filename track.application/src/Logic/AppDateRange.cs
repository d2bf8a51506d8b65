/*
 * Process-wide start and end dates, both initialised to the current time.
 */
using System;

namespace track.application.Logic;

public static class AppDateRange
{
    public static DateTime StartDate { get; set; } = DateTime.Now;
    public static DateTime EndDate { get; set; } = DateTime.Now;
}
