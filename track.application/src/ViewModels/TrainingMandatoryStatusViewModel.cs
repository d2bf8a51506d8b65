/*
 * Holds one employee's standing on one course of a mandatory training plan. It has the employee's
 * id, number, name and department, the plan, course and area, the last completion and next due
 * dates, days until due, and the status.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class TrainingMandatoryStatusViewModel
    {
        public string Area { get; set; } = string.Empty;
        public string CourseName { get; set; } = string.Empty;
        /// <summary>
        /// DaysUntilDue and both dates are nullable, so they hold null when there is no such value.
        /// </summary>
        public int? DaysUntilDue { get; set; }
        public string DepName { get; set; } = string.Empty;
        public Guid IdEmployee { get; set; }
        public Guid IdTrainingCourse { get; set; }
        public Guid IdTrainingMandatoryPlan { get; set; }
        public DateTime? LastCompletionDate { get; set; }
        public string Name { get; set; } = string.Empty;
        public DateTime? NextDueDate { get; set; }
        public int Number { get; set; }
        public string PlanName { get; set; } = string.Empty;
        public TrainingMandatoryStatus Status { get; set; }
    }
}
