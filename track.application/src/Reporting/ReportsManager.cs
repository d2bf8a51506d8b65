/*
 * Holds the report builders of one logic context: each is created once with that same context and
 * then handed out through a read-only property.
 */
using track.application.Interfaces;

namespace track.application.Reporting
{
    /// <summary>
    /// The report builders of one logic context, created with it.
    /// </summary>
    public class ReportsManager
    {
        public ReportsManager(ILogicContext logic)
        {
            // All five are built here before any is used, so the properties never return null.
            WorkResume = new WorkResumeReport(logic);
            Schedule = new ScheduleReport(logic);
            TaskManagement = new TaskManagementReport(logic);
            Absence = new AbsenceReport(logic);
            Employee = new EmployeeReport(logic);
        }

        public WorkResumeReport WorkResume { get; }

        public ScheduleReport Schedule { get; }

        public TaskManagementReport TaskManagement { get; }

        public AbsenceReport Absence { get; }

        public EmployeeReport Employee { get; }
    }
}
