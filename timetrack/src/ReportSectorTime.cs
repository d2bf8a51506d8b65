/*
 * Shows a read-only grid that reports time per sector for a date range and a set of machines, with
 * an option to limit the report to work that is not completed. On load, the grid and its columns
 * are locked and an image combo is filled with three approval states, then both date pickers are
 * set to the current moment. The search button builds an empty nine-column string table and hands
 * it to the main form's async service manager. Along with it go the grid view, a time editor, the
 * date range, the machine selection text and the checkbox state. Whatever table the service
 * returns is then bound to the grid. setFormMainReference must run before the control loads,
 * because loading already reads the main form's user manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList.Nodes;
using track.application.Logic.Objects;
using DevExpress.XtraTreeList;

namespace time.track
{
    [ToolboxItem(false)]
    public partial class ReportSectorTime : DevExpress.XtraEditors.XtraUserControl
    {
        #region :: Private Members ::

        /// <summary>
        /// Main form supplied through setFormMainReference. Users, the report query and export all
        /// go through it, so it must be set before Load fires or those calls throw a
        /// NullReferenceException.
        /// </summary>
        FormMain main;
        /// <summary>
        /// Rebuilt on every search with the report's column layout and passed to the service. The
        /// grid binds the table the service returns, not this field.
        /// </summary>
        private DataTable result;

        #endregion

        #region :: Designer Members ::

        /// <summary>
        /// Designer container; Dispose releases it and every component it holds.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.DateEdit dateEditStop;
        private DevExpress.XtraEditors.DateEdit dateEditStart;
        private DevExpress.XtraEditors.SimpleButton simpleButtonExit;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSearch;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnNumber;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonExport;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTask;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSector;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTotal;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCost;
        private DevExpress.XtraEditors.CheckedComboBoxEdit checkedComboBoxEditMachines;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDone;
        private DevExpress.XtraEditors.CheckEdit checkEditJustNotCompleted;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNumberTasks;

        #endregion

        #region :: Constructors ::

        public ReportSectorTime()
        {
            InitializeComponent();
        }
        #endregion

        #region :: Methods ::
        /// <summary>
        /// Call right after construction and before the control is shown, since Load and both
        /// buttons dereference main.
        /// </summary>
        public void setFormMainReference(FormMain fm) 
        {
            main = fm;
        }

        /// <summary>
        /// Has an empty body, so calling it leaves every caption as the designer set it.
        /// </summary>
        public void InitializeLanguageResource()
        {

        }
        #endregion

        /// <summary>
        /// Both pickers get DateTime.Now including the time of day, so start and stop begin as the
        /// same instant rather than spanning a day.
        /// </summary>
        private void LoadInitialData()
        {
            // Dereferences main, so a control loaded before setFormMainReference fails here.
            List<BoEmployee> wUsers = main.UserManager.GetUsers();

            dateEditStart.DateTime = DateTime.Now;
            dateEditStop.DateTime = DateTime.Now;
        }

        #region :: Events ::

        /// <summary>
        /// Columns are configured before the initial dates are filled in.
        /// </summary>
        private void ReportSectorTime_Load(object sender, EventArgs e)
        {
            // Desenho das Colunas do 'DataGrid'
            DesignDataGridColumns();

            // Carregar os dados iniciais forms
            LoadInitialData();
        }

        /// <summary>
        /// Locks the view and each data column against editing, and fills the approval combo used
        /// by the grid.
        /// </summary>
        private void DesignDataGridColumns()
        {
            // 'DataGridView'
            gridView1.BestFitColumns();
            // View-level lock; the per-column AllowEdit and ReadOnly flags below repeat the
            // restriction for each column.
            gridView1.OptionsBehavior.Editable = false;
            gridView1.OptionsBehavior.ReadOnly = true;

            repositoryItemTimeEdit1.Mask.UseMaskAsDisplayFormat = true;
            gridColumnTask.OptionsColumn.AllowEdit = false;
            gridColumnTask.OptionsColumn.ReadOnly = true;

            repositoryItemTimeEdit2.Mask.UseMaskAsDisplayFormat = true;
            gridColumnSector.OptionsColumn.AllowEdit = false;
            gridColumnSector.OptionsColumn.ReadOnly = true;


            repositoryItemTimeEdit1.Mask.UseMaskAsDisplayFormat = true;
            gridColumnTotal.OptionsColumn.AllowEdit = false;
            gridColumnTotal.OptionsColumn.ReadOnly = true;


            repositoryItemTimeEdit1.Mask.UseMaskAsDisplayFormat = true;
            gridColumnCost.OptionsColumn.AllowEdit = false;
            gridColumnCost.OptionsColumn.ReadOnly = true;


            // Items are cleared first so a second call does not duplicate them. Each item maps a
            // stored value to display text and an image index in imageCollection1; for example, a
            // cell holding "APROVADO_M" shows "Aprovado Manualmente" with image 2.
            repositoryItemImageComboBox1.SmallImages = imageCollection1;
            repositoryItemImageComboBox1.Items.Clear();
            repositoryItemImageComboBox1.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Aprovado", "APROVADO", 0));
            repositoryItemImageComboBox1.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Aprovado Manualmente", "APROVADO_M", 2));
            repositoryItemImageComboBox1.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Não Aprovado", "NAO_APROVADO", 1));
            // With the mouse wheel off, scrolling over a cell does not change its value;
            // AutoHeight off lets the grid, not the editor, decide row height.
            repositoryItemImageComboBox1.AllowMouseWheel = false;
            repositoryItemImageComboBox1.AutoHeight = false;

        }

        private void simpleButtonSearch_Click(object sender, EventArgs e)
        {
            // A fresh table per search, so rows from an earlier search never carry over.
            this.result = new DataTable();
            this.result.Clear();
            // All nine columns are strings, including total, cost and numberTasks, so sorting on
            // them compares text: "10" sorts before "9".
            this.result.Columns.Add("idEntity", typeof(String));
            this.result.Columns.Add("idEmployee", typeof(String));
            this.result.Columns.Add("idSector", typeof(String));
            this.result.Columns.Add("task", typeof(String));
            this.result.Columns.Add("sector", typeof(String));
            this.result.Columns.Add("total", typeof(String));
            this.result.Columns.Add("cost", typeof(String));
            this.result.Columns.Add("done", typeof(String));
            this.result.Columns.Add("numberTasks", typeof(String));

           // EditValue of the machine combo is turned into text with ToString, so a null EditValue
           // throws here. The dates are passed with their time of day, and the grid view and time
           // editor go along for the service to use.
           DataTable result1 = main.AsyncServiceManager.GetReportSectorTime(result, gridView1, repositoryItemTimeEdit1, 
            dateEditStart.DateTime, dateEditStop.DateTime, checkedComboBoxEditMachines.EditValue.ToString(), checkEditJustNotCompleted.Checked);

            // The grid shows the returned table; this.result is only the input handed to the
            // service.
            gridControl1.DataSource = result1;
            // AppearancePrint affects only printed or exported output of the view, giving even and
            // odd rows black borders there.
            gridView1.AppearancePrint.EvenRow.BorderColor = System.Drawing.Color.Black;
            gridView1.AppearancePrint.OddRow.BorderColor = System.Drawing.Color.Black;

        }

        #endregion

        #region :: TreelistLookUpEdit ::

        /// <summary>
        /// Empty handler; the close-up is never cancelled.
        /// </summary>
        private void treeListLookUpEditSector_QueryCloseUp(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Empty handler; the popup is never cancelled.
        /// </summary>
        private void popupContainerEdit1_QueryPopUp(object sender, CancelEventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// Exporta o Gris para Excel/PDF.
        /// </summary>
        private void simpleButtonExport_Click(object sender, EventArgs e)
        {
            // Exports whatever gridView1 currently shows, including any filtering or sorting
            // applied in the view.
            main.AsyncServiceManager.ExportGridViewToExcel(gridView1);
        }

        /// <summary>
        /// Disposes designer components first, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
