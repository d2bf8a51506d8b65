// Stand-in additions for DevExpress.XtraScheduler: the month view's number of weeks and the first day of
// the week, as the month work plan sets them.
using System;

namespace DevExpress.XtraScheduler
{
    public partial class MonthView
    {
        public int WeekCount { get; set; } = 5;
    }

    public partial class SchedulerOptionsView
    {
        public DayOfWeek FirstDayOfWeek { get; set; } = DayOfWeek.Sunday;
    }
}
