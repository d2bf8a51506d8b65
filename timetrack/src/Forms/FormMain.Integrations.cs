/*
 * Registers the menu entries for the integration, import/export, report and workflow screens. Each
 * opener builds a new screen on every call, links it to this window, and hands it to OpenForm to
 * show.
 */
using System.Windows.Forms;

namespace time.track
{
    /// <summary>The openers of the integration, report, designer and workflow screens.</summary>
    public partial class FormMain
    {
        /// <summary>Adds the menu entries of these screens (to be called by InitializeComponent).</summary>
        private void AddIntegrationScreensMenu()
        {
            // The lambdas defer the call, so a screen is only built when its entry is chosen.
            AddMenu("Integration_SAP", () => OpenIntegrationSAP());
            AddMenu("Integration_PHC", () => OpenIntegrationPHC());
            AddMenu("ImportExport", () => OpenImportExport());
            AddMenu("ReportSectorTime", () => OpenReportSectorTime());
            AddMenu("ReportSystemAudit", () => OpenReportSystemAudit());
            AddMenu("WorkFlow", () => OpenWorkFlow());
            // The overtime-type and report entries are added through their own helpers.
            AddTypeExtraHourMenu();
            AddReportTaskEmployeeMenu();
            AddReportSYDALORMenu();
        }

        public Integration_SAP OpenIntegrationSAP()
        {
            var host = new Integration_SAP(this);
            OpenForm(host, Resources.ResourceManager.GetString("Integration_SAP"), false);
            return host;
        }

        public ImportExport OpenImportExport()
        {
            var host = new ImportExport(this);
            OpenForm(host, Resources.ResourceManager.GetString("ImportExport"), false);
            return host;
        }

        public WorkFlow OpenWorkFlow()
        {
            var screen = new WorkFlow();
            // WorkFlow gets the window reference and its language texts before it is shown. Its
            // title argument is null.
            screen.setFormMainReference(this);
            screen.InitializeLanguageResource();
            OpenForm(screen, null, false);
            return screen;
        }
    }
}
