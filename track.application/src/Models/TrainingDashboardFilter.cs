/*
 * Filters the training dashboard by year and by a list of employee ids. The year defaults to the
 * current local year at construction.
 */
using System;
using System.Collections.Generic;

namespace track.application.Models
{
    public class TrainingDashboardFilter
    {
        public int Year { get; set; } = DateTime.Today.Year;
        public List<Guid> IdEmployees { get; set; } = new();
    }
}
