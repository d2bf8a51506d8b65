/*
 * Passes the logic context to ReportBase, which keeps it for the report methods.
 */
using track.application.Interfaces;

namespace track.application.Reporting
{
    public partial class WorkResumeReport : ReportBase
    {
        public WorkResumeReport(ILogicContext logic)
            : base(logic)
        {
        }
    }
}
