using System;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;

namespace track.infrastructure.reporting.PortalXtraReports
{
    /// <summary>
    /// Base of the portal's advanced reports: keeps the logic context and loads the report's .repx
    /// layout, the override file first, then the default one.
    /// </summary>
    public abstract class PortalXtraReportBase : XtraReport
    {
        protected readonly ILogicContext _logic;

        protected PortalXtraReportBase(ILogicContext logic)
        {
            _logic = logic;
        }

        /// <summary>
        /// Loads the override layout when that file exists, else the default layout; false when
        /// neither file exists and the report keeps the bands it was built with.
        /// </summary>
        protected bool TryApplyPortalLayout(string overrideLayoutPath, string defaultLayoutPath)
        {
            return AdvancedReportLayoutHelper.TryLoadLayout(this, overrideLayoutPath)
                || AdvancedReportLayoutHelper.TryLoadLayout(this, defaultLayoutPath);
        }

        /// <summary>
        /// The folder of the default advanced layouts: the program's own folder.
        /// </summary>
        protected static string ResolveAdvancedReportDefaultsDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }
    }
}
