using System;
using System.Collections.Generic;

namespace track.application.Reporting.Advanced
{
    /// <summary>
    /// Filter choices shared by every advanced report provider; a null date makes the providers
    /// fall back to today.
    /// </summary>
    public class AdvancedReportFilterContext
    {
        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        /// <summary>Todas as chaves de funcionário e departamento (vazio implica todos dentro das regras).</summary>
        public List<Guid> SelectedEmployeeIds { get; set; } = new();

        public List<Guid> SelectedDepartmentIds { get; set; } = new();

        public List<Guid> SelectedCostCenterTaskIds { get; set; } = new();

        /// <summary>
        /// Passed through unchanged to the vacation repository query.
        /// </summary>
        public int AbsenceApprovedFilter { get; set; }
    }
}
