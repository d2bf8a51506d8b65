/*
 * Plain data classes that carry one planning grid, already formatted as text, to the Excel and PDF
 * exporters. Every string defaults to empty and every list to an empty array, so unset members
 * produce blank cells rather than nulls. Colour members are strings that the exporters pass to
 * ExportCssColorHelper along with their own default colours.
 */
using System;
using System.Collections.Generic;

namespace track.infrastructure.export.Helpers
{
    /// <summary>
    /// Root of the export; both exporters read Days and SummaryHeaders without a null check, so
    /// these two must never be set to null, while a null Rows is treated as no rows.
    /// </summary>
    public sealed class BuildServiceScalesPlanningExportModel
    {
        public string ReportTitle { get; set; } = string.Empty;

        public string NumberHeader { get; set; } = string.Empty;

        public string NameHeader { get; set; } = string.Empty;

        /// <summary>
        /// One entry per day column, in column order; the column count comes from this list, not
        /// from any row's Cells.
        /// </summary>
        public IReadOnlyList<BuildServiceScalesPlanningExportDay> Days { get; set; } = Array.Empty<BuildServiceScalesPlanningExportDay>();

        /// <summary>
        /// Both exporters write nine fixed summary values per row, starting with ExpectedHours and
        /// ending with SundayDayOff, so these headers must list nine entries in that order for
        /// headers and values to line up.
        /// </summary>
        public IReadOnlyList<string> SummaryHeaders { get; set; } = Array.Empty<string>();

        public IReadOnlyList<BuildServiceScalesPlanningExportRow> Rows { get; set; } = Array.Empty<BuildServiceScalesPlanningExportRow>();
    }

    public sealed class BuildServiceScalesPlanningExportDay
    {
        public string HeaderText { get; set; } = string.Empty;

        public string BackColor { get; set; } = string.Empty;

        public string TextColor { get; set; } = string.Empty;
    }

    public sealed class BuildServiceScalesPlanningExportRow
    {
        public string Number { get; set; } = string.Empty;

        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// False marks a totals row, which the exporters shade grey instead of using the employee
        /// colours.
        /// </summary>
        public bool IsEmployee { get; set; }

        /// <summary>
        /// Applies only to the NumberOfHours summary cell, which then uses the MonthlyHours colours
        /// and a red border.
        /// </summary>
        public bool HasMonthlyRuleViolation { get; set; }

        /// <summary>
        /// Matched to Days by index; a missing entry exports as a blank default cell and extra
        /// entries are ignored.
        /// </summary>
        public IReadOnlyList<BuildServiceScalesPlanningExportCell> Cells { get; set; } = Array.Empty<BuildServiceScalesPlanningExportCell>();

        public string ExpectedHours { get; set; } = string.Empty;

        public string NumberOfShifts { get; set; } = string.Empty;

        public string NumberOfHours { get; set; } = string.Empty;

        public string NumberVacations { get; set; } = string.Empty;

        public string Balance { get; set; } = string.Empty;

        public string PositiveHours { get; set; } = string.Empty;

        public string NegativeHours { get; set; } = string.Empty;

        public string NumberOfHoursCompensation { get; set; } = string.Empty;

        public string SundayDayOff { get; set; } = string.Empty;

        public string MonthlyHoursBackColor { get; set; } = string.Empty;

        public string MonthlyHoursTextColor { get; set; } = string.Empty;
    }

    public sealed class BuildServiceScalesPlanningExportCell
    {
        public string Text { get; set; } = string.Empty;

        public string BackColor { get; set; } = string.Empty;

        public string TextColor { get; set; } = string.Empty;

        /// <summary>
        /// Draws a medium red outside border around this day cell in both exports.
        /// </summary>
        public bool IsRuleViolation { get; set; }
    }
}
