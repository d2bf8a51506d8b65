/*
 * Lists reasons in a grid and serves as the hub for reason maintenance. New loads a blank
 * ReasonDto into DetailReasons, while double-clicking one selected row reloads that reason from
 * the facade and opens it for editing. Delete and Export act on the list. Refresh resizes the main
 * form's sidebars, redraws, then turns on row-selection tracking and handles the first visible
 * row. The navigation handlers rely on the FormMain reference from setFormMainReference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraExport;
using DevExpress.XtraGrid.Export;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using track.application;
using track.domain.Entities;
using track.resources.FormsResources;
using UtilLibrary;
using track.application.Services;
using track.domain.Constants;
using time.track.Construction.Exporter;
using track.domain.get_things_done.ReasonService.Response;
using System.Linq.Expressions;
using track.application.filters;
using track.domain.Filters;

namespace time.track.Construction
{
    [ToolboxItem(false)]
    public partial class ShowReasons : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// FormMain used to open the detail view. It is null until setFormMainReference runs.
        /// </summary>
        private FormMain main;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControlSearch;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraGrid.GridControl gridControlSearch;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewReasons;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup repositoryItemRadioGroup1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnId;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCode;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDescription;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBackColor;
        private DevExpress.XtraEditors.Repository.RepositoryItemColorEdit repositoryItemColorEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTextColor;
        private DevExpress.XtraEditors.SimpleButton simpleButtonNew;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSendReasons;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.SimpleButton simpleButtonDelete;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraEditors.SimpleButton simpleButtonExport;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;

        /// <summary>
        /// The designer layout is built first, because captions are set on columns that exist only
        /// after InitializeComponent.
        /// </summary>
        public ShowReasons()
        {
            InitializeComponent();

            InitializeLanguageResource();
            InitializeEvents();
        }

        /// <summary>
        /// Column captions are assigned by position, so positions 0 to 5 must stay in the order id,
        /// name, code, description, back color, text color, or the headers will be mislabeled.
        /// </summary>
        public void InitializeLanguageResource()
        {
            FormReasonsSearch rm = new FormReasonsSearch();

            groupControlSearch.Text = rm.getGroupControlSearchText();

            gridViewReasons.Columns[0].Caption = rm.getGridColumnIdCaption();
            gridViewReasons.Columns[1].Caption = rm.getGridColumnNameCaption();
            gridViewReasons.Columns[2].Caption = rm.getGridColumnCodeCaption();
            gridViewReasons.Columns[3].Caption = rm.getGridColumnDescriptionCaption();

            gridViewReasons.Columns[4].Caption = rm.getGridColumnBackColorCaption();
            gridViewReasons.Columns[5].Caption = rm.getGridColumnTextColorCaption();

            LookUpLanguageResource(this);
        }

       
        /// <summary>
        /// Sidebar widths are set before redrawing. With the sidebar visible and a section width of
        /// 1000, the left pane gets 996 and the right pane 4. Hidden, with the right pane at 250,
        /// the left pane gets 750.
        /// </summary>
        public override void Refresh()
        {
            if (GetToolBaseMain().getsideBar().Visible)
            {
                GetToolBaseMain().getFormMain().LO002_SidebarLeft.Width = GetToolBaseMain().getFormMain().LO001_SectionDetails.Width - 4;
                GetToolBaseMain().getFormMain().LO003_SidebarRight.Width = 4;
            }
            else
            {
                GetToolBaseMain().getFormMain().LO002_SidebarLeft.Width = GetToolBaseMain().getFormMain().LO001_SectionDetails.Width - GetToolBaseMain().getFormMain().LO003_SidebarRight.Width;
            }
            base.Refresh();
            InitializeRowsSelectionHandler();
        }

        public void setFormMainReference(FormMain fm)
        {
            main = fm;
        }

        private void InitializeEvents()
        {
            simpleButtonNew.Click += new EventHandler(simpleButtonNew_Click);
            simpleButtonSendReasons.Click += new EventHandler(SimpleButtonSendReasons_Click);
            simpleButtonCancel.Click += new EventHandler(simpleButtonCancel_Click);
            simpleButtonDelete.Click += new EventHandler(simpleButtonDelete_Click);
            simpleButtonExport.Click += new EventHandler(simpleButtonExport_Click);
            gridViewReasons.DoubleClick += new EventHandler(gridViewSearch_DoubleClick);

            gridViewReasons.FocusedRowChanged += gridViewReasons_FocusedRowChanged;

            gridViewReasons.CustomDrawFooterCell += gridViewReasons_CustomDrawFooterCell;

        }

        /// <summary>
        /// Selection tracking is turned on first. If the grid has at least one visible row, row 0
        /// is then handled as the current selection.
        /// </summary>
        private void InitializeRowsSelectionHandler()
        {
            GridView view = (GridView)gridViewReasons;

            EnableRowSelectionTracking(ref view);

            GridViewInfo viewInfo = (GridViewInfo)view.GetViewInfo();

            if (viewInfo.RowsInfo.Count > 0)
            {
                HandleRowSelecion(0, gridViewReasons);
            }
        }

        /// <summary>
        /// Maps each selected row handle to its ReasonDto through GetRow. The list is empty when
        /// nothing is selected.
        /// </summary>
        public List<ReasonDto> GetSelectedReasons()
        {
            GridView view = (GridView)gridViewReasons;

          return (from i in view.GetSelectedRows() select (ReasonDto) view.GetRow(i)).ToList();
        }

        /// <summary>
        /// Returns the name of the first entry in GetSelectedRows order, so callers need at least
        /// one selected row.
        /// </summary>
        public string getSelectedRowName()
        {
            GridView view = (GridView)gridViewReasons;

            return (from i in view.GetSelectedRows() select (ReasonDto)view.GetRow(i)).ToList()[0].getName();
        }
        
        /// <summary>
        /// Hides the detail view and the other toolbars, then loads a new reason with default
        /// values into DetailReasons and opens it.
        /// </summary>
        void simpleButtonNew_Click(object sender, EventArgs e)
        {
            GetToolBaseMain().getDetailReasons().Hide();
            GetToolBaseMain().getLayoutTreeView().Hide();
            GetToolBaseMain().getToolBarAlterations().Hide();
            GetToolBaseMain().getToolBarVacations().Hide();
            GetToolBaseMain().getToolBarTimeBalancesRules().Hide();
            GetToolBaseMain().getToolBarDelegations().Hide();
            GetToolBaseMain().getToolBarSchoolSchedules().Hide();

            GetToolBaseMain().getFormMain().setTopControls(true, false, false, true, false);

            // The new reason has a fixed id, empty name, code and description, window background
            // with black text, and Days as its time unit. The remaining flags and numbers are
            // defaults passed positionally to the ReasonDto constructor.
            var reason = new ReasonDto("0000000000000000000000000000000000001", "", "", "",
                                            SystemColors.Window, Color.Black, TimeEnum.Days, false, false,
                                            0, 1, ApprovalTimeTypeEnum.Superiors, AbsenceDiscountICTypeEnum.NoDiscount,
                                            true, true, false, true, false, true, false, false, false, false, false, string.Empty, false, "", 0, 0, false, false, false, false, false, string.Empty, false, false);
            GetToolBaseMain().getFormMain().getDetailReasons().AddDataToForm(reason);
            main.OpenForm(main.getDetailReasons(), string.Empty, true);
        }


        /// <summary>
        /// Closes the list, resets the main form's top controls and shows the ToolBase view again.
        /// </summary>
        void simpleButtonCancel_Click(object sender, EventArgs e)
        {
            Hide();
            
            GetToolBaseMain().getFormMain().setTopControls(true, false, false, false, false);
            
            GetToolBaseMain().Show();
        }

        void simpleButtonDelete_Click(object sender, EventArgs e)
        {
            SendDeleteReasons();
        }

        private void simpleButtonExportToFile_Click(object sender, EventArgs e)
        {
            ExportToFile();
        }

        private void simpleButtonExport_Click(object sender, EventArgs e)
        {
            ExportToFile();
        }

        /// <summary>
        /// Opens a record only when the double-click lands on a row or row cell. Clicks on headers,
        /// footers or empty grid space do nothing.
        /// </summary>
        private void gridViewSearch_DoubleClick(object sender, EventArgs e)
        {
            DevExpress.Utils.DXMouseEventArgs ea = e as DevExpress.Utils.DXMouseEventArgs;
            GridView view = sender as GridView;
            GridHitInfo info = view.CalcHitInfo(ea.Location);
            if (info.InRow || info.InRowCell)
            {
                UpdateRecord();
            }
        }

        /// <summary>
        /// Exactly one selected row opens it for editing, more than one shows a message, and no
        /// selection does nothing. The loop leaves Id holding the single entry's id.
        /// </summary>
        private void UpdateRecord()
        {
            List<ReasonDto> list = GetSelectedReasons();
            if (list.Count() == 1)
            {
                String Id = String.Empty;

                foreach (ReasonDto reason in list)
                    Id = reason.getId();
                
                GetToolBaseMain().getDetailReasons().Hide();
                GetToolBaseMain().getLayoutTreeView().Hide();
                GetToolBaseMain().getToolBarAlterations().Hide();
                GetToolBaseMain().getToolBarVacations().Hide();
                GetToolBaseMain().getToolBarTimeBalancesRules().Hide();
                GetToolBaseMain().getToolBarDelegations().Hide();
                GetToolBaseMain().getToolBarSchoolSchedules().Hide();

                GetToolBaseMain().getFormMain().setTopControls(true, false, false, true, false);


                // The first MDI tab page is made visible, then the reason is re-read by id from
                // the facade instead of taken from the grid row, so the editor shows what Find
                // returns.
                GetToolBaseMain().getFormMain().xtraTabbedMdiManager1.Pages[0].Visible = true;
                var r = GetFacade().getReasonFacade().Find(Id);
                GetToolBaseMain().getFormMain().getDetailReasons().AddDataToForm(r);

                main.OpenForm(GetToolBaseMain().getFormMain().getDetailReasons(), Id, true);
            }
            else
                if (list.Count() > 1)
            {
                MessageBox.Show(Messages.ONE_DEFINITION_EDIT_OR_DELETE, Messages.TEXT_INFORMATION, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #region Utils

        /// <summary>
        /// Recurses only into LayoutControl children. Any other control ends the walk at that
        /// branch.
        /// </summary>
        private void LookUpLanguageResource(Control field)
        {
            if (field is DevExpress.XtraLayout.LayoutControl)
            {
                foreach (Control control in field.Controls)
                    LookUpLanguageResource(control);
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Releases the components container only when disposing is true, then defers to the base
        /// class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
