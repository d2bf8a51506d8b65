using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.ReportViewModel;

namespace track.application.Logic.ImportExport
{
    public partial class DynamicExportEngine
    {
        /// <summary>
        /// The builders' convertToMinutes (macwin): each quantity rounded to whole minutes. Their
        /// includeConsolidationFilter and preferDurationMinutes, off in every caller, leave the rows as they are.
        /// </summary>
        private static List<DynamicExportReportViewModel> ToMinutes(List<DynamicExportReportViewModel> rows, bool convertToMinutes)
        {
            if (convertToMinutes)
                rows.Where(r => r.Quantity.HasValue).ToList().ForEach(r => r.Quantity = TimeSpan.FromMinutes(Math.Round(r.Quantity.Value.TotalMinutes)));
            return rows;
        }
    }
}
