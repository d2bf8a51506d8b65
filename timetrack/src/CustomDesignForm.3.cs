/*
 * Customizes a report designer form by trimming and regrouping its toolbars when it is built. The
 * constructor hides two bars by index, disables and hides menu items picked by their exact
 * caption, and adds group separators before chosen links on the bar at index 1. It then refreshes
 * the style bar and sets the window title. Saving and restoring the layout are overridden to do
 * nothing.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UserDesigner;
using System.Runtime.ConstrainedExecution;
using System.Timers;
using System.Windows.Forms;

namespace time.track
{
    public partial class CustomDesignForm : XRDesignFormExBase
    {
        public CustomDesignForm(){
            InitializeComponent();

            // Bars are picked by position, so this relies on the order in which the inherited
            // BarManager holds them.
            BarManager.Bars[2].Visible = false;
            BarManager.Bars[5].Visible = false;


            // Matching is by exact caption text, so an item whose caption differs in wording or
            // case stays visible and enabled. Each matching item is both disabled and set never to
            // show, so it cannot be reached from the menus.
            foreach (BarItem item in BarManager.Items)
            {
                switch (item.Caption)
                {
                    case "New":
                        item.Enabled = false;
                        item.Visibility = BarItemVisibility.Never;
                        break;
                    case "Open":
                        item.Enabled = false;
                        item.Visibility = BarItemVisibility.Never;
                        break;
                    case "Save":
                        item.Enabled = false;
                        item.Visibility = BarItemVisibility.Never;
                        break;
                    case "Save As":
                        item.Enabled = false;
                        item.Visibility = BarItemVisibility.Never;
                        break;
                    case "New Report":
                        item.Enabled = false;
                        item.Visibility = BarItemVisibility.Never;
                        break;
                    case "Wizard":
                        item.Enabled = false;
                        item.Visibility = BarItemVisibility.Never;
                        break;
                    case "Export Report":
                        item.Enabled = false;
                        item.Visibility = BarItemVisibility.Never;
                        break;
                    case "Add New Page":
                        item.Enabled = false;
                        item.Visibility = BarItemVisibility.Never;
                        break;
                    case "Select":
                        item.Enabled = false;
                        item.Visibility = BarItemVisibility.Never;
                        break;
                    case "Open Image Editor":
                        item.Enabled = false;
                        item.Visibility = BarItemVisibility.Never;
                        break;
                }
            }

            // Walks the stored links of the bar at index 1. Setting BeginGroup puts a separator
            // before each link whose item caption matches, which splits the bar into groups.
            foreach (BarItemLink link in BarManager.Bars[1].LinksPersistInfo)
            {
                switch(link.Item.Caption)
                {
                    case "Undo":
                        link.BeginGroup = true;
                        break;
                    case "Add New Page":
                        link.BeginGroup = true;
                        break;
                    case "Select":
                        link.BeginGroup = true;
                        break;
                    case "Open Image Editor":
                        link.BeginGroup = true;
                        break;
                    case "Stop":
                        link.BeginGroup = true;
                        break;
                    case "Filter Editor...":
                        link.BeginGroup = true;
                        break;
                    case "Edit Bindings...":
                        link.BeginGroup = true;
                        break;
                }
            }


            this.RefreshStyleBar();
            this.Text = "Editor de impressões";
        }

        /// <summary>
        /// Frees the components container only when disposing from managed code and the container
        /// exists. It always lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Empty, so the call at the start of the constructor builds nothing; the bars edited
        /// afterwards already exist in the base form.
        /// </summary>
        private void InitializeComponent() { }

        /// <summary>
        /// Overridden without calling the base, so no designer layout is written.
        /// </summary>
        protected override void SaveLayout()
        {
        }

        /// <summary>
        /// Restores nothing either, so each opening starts from the layout set up in the
        /// constructor.
        /// </summary>
        protected override void RestoreLayout()
        {
        }
    }
}
