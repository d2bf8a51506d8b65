/*
 * One contingent row for the dashboard, keyed by IdEmployeesContingentValues; balances and the
 * start and end dates are strings, each empty until assigned.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class DashboardContingentRowViewModel
    {
        public string Balance { get; set; } = string.Empty;
        public string BalanceUsed { get; set; } = string.Empty;
        public string EndDate { get; set; } = string.Empty;
        public Guid IdEmployeesContingentValues { get; set; }
        public string Name { get; set; } = string.Empty;
        public string StartDate { get; set; } = string.Empty;
    }
}
