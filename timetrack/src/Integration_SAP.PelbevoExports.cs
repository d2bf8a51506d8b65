/*
 * Builds the Pelbevo export pages of the SAP integration host: the extra hours screen on a new tab
 * page, and the cost-centre allocation screen through AddClientPage. Each screen gets the host as
 * its pattern form, then loads its language resources.
 */
using System.Windows.Forms;

namespace time.track
{
    public partial class Integration_SAP
    {
        public SAPPelbevoExportExtraHours PelbevoExtraHours { get; private set; }
        public SAPPelbevoExportCostCenterAllocation PelbevoCostCenters { get; private set; }

        /// <summary>The older client screens' pages (the Pelbevo extra hours export).</summary>
        private void AddPelbevoExportPages(FormMain main)
        {
            PelbevoExtraHours = new SAPPelbevoExportExtraHours(main) { Dock = DockStyle.Fill };
            PelbevoExtraHours.SetPatternFormReference(this);
            PelbevoExtraHours.InitializeLanguageResource();
            var page = new TabPage(global::track.resources.Language.GetString("Export_Extra_Hours")) { Name = "tabPageSAPPelbevoExportExtraHours" };
            page.Controls.Add(PelbevoExtraHours);
            tabs.TabPages.Add(page);
            // Unlike the extra hours page, this screen is placed by AddClientPage, with the
            // cost-centre tab and the main window's cost-centre button.
            PelbevoCostCenters = AddClientPage(new SAPPelbevoExportCostCenterAllocation(main), tabCenterCost, main.btnCostCenter);
            PelbevoCostCenters.SetPatternFormReference(this);
            PelbevoCostCenters.InitializeLanguageResource();
        }
    }
}
