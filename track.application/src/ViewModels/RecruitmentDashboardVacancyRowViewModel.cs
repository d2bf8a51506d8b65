/*
 * Holds one vacancy row of a recruitment dashboard: the vacancy's id, job title and department,
 * its number of candidates, and how many days it has been open.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class RecruitmentDashboardVacancyRowViewModel
    {
        public int CandidateCount { get; set; }
        public int DaysOpen { get; set; }
        public string DepartmentName { get; set; } = string.Empty;
        public Guid IdRecruitmentVacancy { get; set; }
        public string JobTitle { get; set; } = string.Empty;
    }
}
