/*
 * Carries one employee's row of the weekly schedule grid: identity, department, observations and
 * seven day columns. Each day column comes as three strings, the cell text plus its BackColor and
 * TextColor, so the seven suffixes give twenty-one grid fields.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class ScheduleByWeekDataViewModel
    {
        public string Department { get; set; } = string.Empty;
        /// <summary>
        /// The fields are listed alphabetically by suffix, so their order here says nothing about
        /// column order in a grid.
        /// </summary>
        public string GridColumnEmployeeWeekDom { get; set; } = string.Empty;
        /// <summary>
        /// The colour fields are plain strings. No format is checked here, and an unset colour is
        /// just an empty string.
        /// </summary>
        public string GridColumnEmployeeWeekDomBackColor { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekDomTextColor { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekQua { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekQuaBackColor { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekQuaTextColor { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekQui { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekQuiBackColor { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekQuiTextColor { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekSab { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekSabBackColor { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekSabTextColor { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekSeg { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekSegBackColor { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekSegTextColor { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekSex { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekSexBackColor { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekSexTextColor { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekTer { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekTerBackColor { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekTerTextColor { get; set; } = string.Empty;
        /// <summary>
        /// IdEmployee stays Guid.Empty until the row is filled.
        /// </summary>
        public Guid IdEmployee { get; set; }
        public string Name { get; set; } = string.Empty;
        public int Number { get; set; }
        public string Observations { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
    }
}
