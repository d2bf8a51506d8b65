/*
 * Builds two host controls that each fill a docked tab control with integration screens, one page
 * per screen. Page captions are looked up in resources by key, and the key itself is used when no
 * string is found. Each constructor creates its screens in a fixed order, so the tab order follows
 * that order. Most screens are then given a reference back to their host. Each screen stays
 * reachable through a get-only property set once in the constructor.
 */
global using SapViewModel = track.application.ViewModels.SapViewModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace time.track
{
    /// <summary>
    /// The SAP host: a tab page per SAP screen, each screen told its host (SetPatternFormReference).
    /// </summary>
    public partial class Integration_SAP : XtraUserControl
    {
        public TabControl tabs = new TabControl { Dock = DockStyle.Fill, Name = "tabs" };
        public TabPage xtraTabMovements = new TabPage(), pageMovements = new TabPage(), xtraTabAbsences = new TabPage(),
            xtraTabAllocation = new TabPage(), tabCenterCost = new TabPage(), pageCostCenter = new TabPage();

        public Integration_SAP(FormMain main)
        {
            Name = "Integration_SAP";
            Controls.Add(tabs);
            Absences = Add(new SAPAbsences(main), "SAPAbsences");
            // The reference is handed over only after Add has docked the screen and placed its
            // page in the tabs.
            Absences.SetPatternFormReference(this);
            ChangeScale = Add(new SAPChangeScale(main), "SAPChangeScale");
            ChangeScale.SetPatternFormReference(this);
            ChangeSchedule = Add(new SAPChangeSchedule(main), "SAPChangeSchedule");
            ChangeSchedule.SetPatternFormReference(this);
            ExtraHours = Add(new SAPExtraHours(main), "SAPExtraHours");
            ExtraHours.SetPatternFormReference(this);
            AddClientPages(main);
            AddPelbevoExportPages(main);
            AddPelbevoImportPages(main);
        }

        public SAPAbsences Absences { get; }
        public SAPChangeScale ChangeScale { get; }
        public SAPChangeSchedule ChangeSchedule { get; }
        public SAPExtraHours ExtraHours { get; }

        /// <summary>
        /// Wraps the screen in a new page and returns the same instance, so the caller can assign
        /// and configure it in one line. For example, key "SAPAbsences" with no resource entry
        /// gives the caption "SAPAbsences" and the page name "tabPageSAPAbsences".
        /// </summary>
        private T Add<T>(T screen, string key) where T : Control
        {
            var page = new TabPage(Resources.ResourceManager.GetString(key) ?? key) { Name = "tabPage" + key };
            screen.Dock = DockStyle.Fill;
            page.Controls.Add(screen);
            tabs.TabPages.Add(page);
            return screen;
        }
    }

    /// <summary>
    /// The import/export host: a tab page per integration screen, each screen told its host
    /// (SetFormReference).
    /// </summary>
    public class ImportExport : XtraUserControl
    {
        public TabControl tabs = new TabControl { Dock = DockStyle.Fill, Name = "tabs" };

        public ImportExport(FormMain main)
        {
            Name = "ImportExport";
            Controls.Add(tabs);
            // Built by hand rather than through AddPage because its caption comes from the
            // Language resources, not a key lookup.
            Primavera = new Integration_PrimaveraTaskManagement(main) { Dock = DockStyle.Fill };
            Primavera.SetFormReference(this);
            var page = new TabPage(global::track.resources.Language.mnuPrimaveraTaskManagmnet) { Name = "tabPagePrimavera" };
            page.Controls.Add(Primavera);
            tabs.TabPages.Add(page);
            // The two CentralGest screens get no form reference here, unlike Primavera and
            // CezanneHR.
            CentralGestCsv = AddPage(new IntegrationCentralGestCsv(main), "IntegrationCentralGestCsv");
            CentralGestTxt = AddPage(new IntegrationCentralGestTxt(main), "IntegrationCentralGestTxt");
            CezanneHR = AddPage(new Integration_CezanneHR(main), "Integration_CezanneHR");
            CezanneHR.SetFormReference(this);
            Access = AddPage(new ImpExp.MicrosoftAccess(), "MicrosoftAccess");
            // This screen is given the main form rather than this host.
            Access.SetFormReference(main);
        }

        public Integration_PrimaveraTaskManagement Primavera { get; }
        public IntegrationCentralGestCsv CentralGestCsv { get; }
        public IntegrationCentralGestTxt CentralGestTxt { get; }
        public Integration_CezanneHR CezanneHR { get; }
        public ImpExp.MicrosoftAccess Access { get; }

        /// <summary>
        /// Same steps as Add in Integration_SAP. Pages are appended after the Primavera page.
        /// </summary>
        private T AddPage<T>(T screen, string key) where T : Control
        {
            var page = new TabPage(Resources.ResourceManager.GetString(key) ?? key) { Name = "tabPage" + key };
            screen.Dock = DockStyle.Fill;
            page.Controls.Add(screen);
            tabs.TabPages.Add(page);
            return screen;
        }
    }
}

namespace time.track
{
    /// <summary>The background of a workflow view, as its XML file holds it.</summary>
    [System.Serializable]
    public class WorkFlowXMLBackground
    {
    }
}
