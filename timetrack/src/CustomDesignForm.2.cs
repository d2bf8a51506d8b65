/*
 * Defines a report designer form that keeps the base class's construction and disposal but
 * overrides layout saving and restoring with methods that do nothing.
 */
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraReports.UserDesigner;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010.Customization;
using DevExpress.XtraGrid;
using DevExpress.XtraReports.UserDesigner.Native;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraReports.Localization;


using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;


using DevExpress.XtraScheduler;
using DevExpress.XtraPrinting.Design;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraTreeList;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.Parameters;

namespace time.track
{
    public partial class CustomDesignForm : XRDesignFormExBase
    {
        public CustomDesignForm()
        {
        }

        /// <summary>
        /// Only forwards to the base class, so disposing this form releases nothing beyond what the
        /// base class owns.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }


        private void ggx() 
        {
        }

        /// <summary>
        /// The empty body replaces the base class's implementation without calling it, so the
        /// base's layout-saving step is skipped.
        /// </summary>
        protected override void SaveLayout()
        {

        }

        /// <summary>
        /// The empty body likewise skips the base class's restore step, so no saved layout is
        /// applied when the form asks for one.
        /// </summary>
        protected override void RestoreLayout()
        {

        }
    }
}
