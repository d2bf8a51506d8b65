/*
 * Lists task-management records for the cost centres ticked in a popup tree between two dates, and
 * lets the user recalculate or convert them. Search and recalculate both build a comma-separated
 * id list from checked nodes with a non-empty Type, and both move the stop date one day forward.
 * Search binds the service result to the grid and keeps it in dtTaskManagements. Convert reads
 * idTaskManagement from every row of that stored result and sends the ids to the database manager,
 * so it acts on the last search and not on the current tree or dates. The view is editable at view
 * level, yet every column configured here has AllowEdit off.
 */
using DevExpress.Printing;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using track.application.Logic.Objects;
using Font = System.Drawing.Font;
using track.domain.Domain;

namespace time.track
{

    [System.ComponentModel.ToolboxItem(false)]
    public partial class ReportTaskManagement : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Supplied through setFormMainReference; load, search, recalculate, convert and export all
        /// call through it.
        /// </summary>
        private FormMain main;
        private global::track.application.ReportViewModel.TaskManagementReportViewModel taskManagementReportViewModel;

        private DevExpress.XtraReports.UserDesigner.XRDesignMdiController mdiController;

        /// <summary>
        /// Result of the last search. It stays null until the first search, and Convert does
        /// nothing while it is null.
        /// </summary>
        private DataTable dtTaskManagements;

        #region :: Designer Members ::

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
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEdit1;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnIdTaskManagement;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCode;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEmpName;
        private DevExpress.XtraEditors.SimpleButton bttGenerateReport;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEfectiveWorkHours;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnExtraInfo;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRecalculate;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.SimpleButton bt_designerReport;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraEditors.SimpleButton simpleButtonConvert;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnIdTaskManagementUnits;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTaskManagementIndexType;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTaskManagementIndexValue;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnConverted;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEfectiveMinutes;

        #endregion

        #region :: Constructors ::

        public ReportTaskManagement()
        {
            InitializeComponent();
        }
        
        #endregion

        /// <summary>
        /// Call before the control loads, since loading already reads main's user manager.
        /// </summary>
        public void setFormMainReference(FormMain fm) 
        {
            main = fm;
          
        }

        public void InitializeLanguageResource()
        {

        }

        /// <summary>
        /// Sets the default range to one whole day by dropping the time. At 14:30 on the 5th, start
        /// is the 5th 00:00 and stop the 6th 00:00. Parsing relies on the current culture reading
        /// its own short date format.
        /// </summary>
        private void LoadInitialData()
        {
            List<BoEmployee> wUsers = main.UserManager.GetUsers();

            dateEditStart.DateTime = Convert.ToDateTime(DateTime.Now.ToShortDateString());
            dateEditStop.DateTime = Convert.ToDateTime(DateTime.Now.AddDays(1).ToShortDateString());
        }

        #region :: Events : form ::

        /// <summary>
        /// Columns are configured, then dates filled in, then the hours editor's mask is switched
        /// off, overriding the setup done before it.
        /// </summary>
        private void ReportEmployee_Load(object sender, EventArgs e)
        {
            // Desenho das Colunas do 'DataGrid'
            DesignDataGridColumns();

            // Carregar os dados iniciais forms
            LoadInitialData();
            repositoryItemTimeEdit1.Mask.MaskType = MaskType.None;
        }

        private void DesignDataGridColumns()
        {
            #region :: STYLE GRID ::

            // 'DataGridView'
            gridView1.BestFitColumns();
            // The view itself allows editing, but each column set below has AllowEdit off, so
            // those cells stay locked.
            gridView1.OptionsBehavior.Editable = true;
            gridView1.OptionsBehavior.ReadOnly = false;

            // Coluna ID
            gridColumnIdTaskManagement.OptionsColumn.AllowEdit = false;
            gridColumnIdTaskManagement.OptionsColumn.ReadOnly = true;

            // Coluna ID
            gridColumnIdTaskManagementUnits.OptionsColumn.AllowEdit = false;
            gridColumnIdTaskManagementUnits.OptionsColumn.ReadOnly = true;

            // Coluna Tipo de Unidade
            gridColumnTaskManagementIndexType.OptionsColumn.AllowEdit = false;
            gridColumnTaskManagementIndexType.OptionsColumn.ReadOnly = true;

            // Coluna Unidade
            gridColumnTaskManagementIndexValue.OptionsColumn.AllowEdit = false;
            gridColumnTaskManagementIndexValue.OptionsColumn.ReadOnly = true;

            // Coluna Código
            gridColumnCode.OptionsColumn.AllowEdit = false;
            gridColumnCode.OptionsColumn.ReadOnly = true;

            // Coluna Nome
            gridColumnEmpName.OptionsColumn.AllowEdit = false;
            gridColumnEmpName.OptionsColumn.ReadOnly = true;

            // Coluna Extra Info
            gridColumnExtraInfo.OptionsColumn.AllowEdit = false;
            gridColumnExtraInfo.OptionsColumn.ReadOnly = true;

            // Coluna Efective Work Hours
            gridColumnEfectiveWorkHours.OptionsColumn.AllowEdit = false;
            gridColumnEfectiveWorkHours.OptionsColumn.ReadOnly = true;

            //Coluna EfectiveMinutes
            gridColumnEfectiveMinutes.OptionsColumn.AllowEdit = false;
            gridColumnEfectiveMinutes.OptionsColumn.ReadOnly = true;

            // Coluna Date
            repositoryItemDateEdit1.Mask.UseMaskAsDisplayFormat = true;
            gridColumnDate.OptionsColumn.AllowEdit = false;
            // ReadOnly is false here, but AllowEdit false still keeps the date cell from being
            // edited in the grid.
            gridColumnDate.OptionsColumn.ReadOnly = false;

            // Coluna Converted
            gridColumnConverted.OptionsColumn.AllowEdit = false;
            gridColumnConverted.OptionsColumn.ReadOnly = true;
            #endregion
        }

        private void simpleButtonSearch_Click(object sender, EventArgs e)
        {
            
            // When no cost centre qualifies, this call shows the alert and returns null; the
            // handler then refocuses the main form and stops.
            if (this.GetSelectedDepartmentsIds() == null)
            {
                main.Activate();
                main.Focus();
                return;
            }

            // The ids are computed again below, from the same tree state that passed the guard.
            string strEmpId = ""; DateTime startDate = new DateTime(); DateTime endDate = new DateTime();

            strEmpId = (string)GetSelectedDepartmentsIds();
            // Both EditValue casts throw if a picker is empty.
            startDate = (DateTime)dateEditStart.EditValue;
            // The stop value is moved one day forward before the query: with the default stop of
            // the 6th 00:00, the service receives the 7th 00:00.
            endDate = ((DateTime)dateEditStop.EditValue).AddDays(1);
                       
            // Kept in the field so Convert later works on exactly these rows.
            this.dtTaskManagements = main.AsyncServiceManager.GetTaskManagementReportdate(strEmpId, startDate, endDate);
            gridControl1.DataSource = this.dtTaskManagements;
            
        }

        /// <summary>
        /// Devolve a lista de nodos selecionados na treelist
        /// </summary>
        /// <returns></returns>
        private List<TreeListNode> GetSelectedTreeListNodes()
        {
            // DoValidate commits a pending tree edit so a checkbox just clicked is counted.
            treeList1.DoValidate();
            treeList1.BestFitRows();

            List<TreeListNode> sectorNodesLst = new List<TreeListNode>();

            foreach (TreeListNode node in treeList1.GetNodeList())
            {
                // Every node must hold a bool in Check; null or another type makes the cast throw.
                if ((bool)node.GetValue("Check") == true)
                {
                    sectorNodesLst.Add(node);
                }
            }

            return sectorNodesLst;
        }

        /// <summary>
        /// devolve os ids dos nodos selecionados
        /// </summary>
        /// <returns></returns>
        private string GetSelectedDepartmentsIds()
        {
            // Returns null with no message when nothing is checked, and null with an alert when
            // the checked nodes all lack a Type.
            List<TreeListNode> nds = this.GetSelectedTreeListNodes();
            if (nds.Count() <= 0) return null;

            string str = "";
            bool Not_cost_center = false;


            foreach(TreeListNode nd in nds)
            {
                // DBNull converts to an empty string, so such nodes are skipped. Checked nodes
                // with Id 7 and Type "C" and Id 9 and Type "C" build "7,9,".
                if (!String.IsNullOrEmpty(nd.GetValue("Type").ToString()))
                {
                    str += nd.GetValue("Id") + ",";
                    Not_cost_center = true;
                }
            }

            // Não foi selecionado nenhum centro custo.
            if (!Not_cost_center)
            {
                // Mensagem de aviso (Não foi selecionado nenhum Centro de Custo)
                FormAlertMessage fwm = new FormAlertMessage();
                fwm.LabelInformation = main.AppResources.GetResource("WINFORMUI_REPORTEMPLOYEE_COSTCENTERNOTSELECTION");
                fwm.LabelQueryOption = "";
                fwm.DialogResult = DialogResult.None;
                fwm.ShowDialog();
                return null;
            }
            else
            {
                // Removes the trailing comma; reached only after at least one id was appended.
                str = str.Remove(str.Length - 1);
                return str;
            }
        }

        /// <summary>
        /// Exporta o Gris para Excel/PDF.
        /// </summary>
        private void simpleButtonExport_Click(object sender, EventArgs e)
        {
            // Exports whatever gridView1 currently shows.
            main.AsyncServiceManager.ExportGridViewToExcel(gridView1);
        }

        #endregion

        #region :: TreelistLookUpEdit ::
        /// TreelistLookUpEdit 
        private void popupContainerEdit1_QueryCloseUp(object sender, CancelEventArgs e)
        {
            treeList1.BestFitRows();
        }

        private void popupContainerEdit1_QueryPopUp(object sender, CancelEventArgs e)
        {
            treeList1.BestFitRows();
        }
       
        /// <summary>
        /// Root with children gets icon 0, inner node with children 1, leaf with a parent 2. A root
        /// without children keeps the index it arrived with.
        /// </summary>
        private void treeList1_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            if (e.Node.ParentNode == null && e.Node.HasChildren)
            {
                e.NodeImageIndex = 0;
            }
            else if (e.Node.ParentNode != null && e.Node.HasChildren)
            {
                e.NodeImageIndex = 1;
            }
            else if (e.Node.ParentNode != null && !e.Node.HasChildren)
            {
                e.NodeImageIndex = 2;
            }
        }

        private void treeList1_KeyDown(object sender, KeyEventArgs e)
        {
            treeList1.BestFitRows();
        }

        private void treeList1_MouseDown(object sender, MouseEventArgs e)
        {
            treeList1.BestFitRows();
        }
        #endregion

        /// <summary>
        /// Uses the same tree selection and date logic as Search, but computes the ids only once
        /// and checks for null after that single call.
        /// </summary>
        private void simpleButtonRecalculate_Click(object sender, EventArgs e)
        {
            string strEmpId = ""; DateTime startDate = new DateTime(); DateTime endDate = new DateTime();

            strEmpId = (string)GetSelectedDepartmentsIds();
            if (strEmpId == null) { main.Activate(); main.Focus(); return; }
            startDate = (DateTime)dateEditStart.EditValue;
            // The same one-day extension as Search, so both act on the same range.
            endDate = ((DateTime)dateEditStop.EditValue).AddDays(1);

            // The current employee's id is passed along with the cost centre ids and the date
            // range.
            main.DatabaseManager.RecalculateTaskManagement(strEmpId, startDate, endDate, main.CurrentEmployee.IdEmployee);
            // The confirmation is shown after the call returns. The grid is not queried again
            // here, so it keeps showing the earlier result.
            main.AsyncServiceManager.MessageBoxShowTrack(main.AppResources.GetResource("WINFORMUI_REPORTTASKMANAGEMENT_RECALCULATED"));
        }

        /// <summary>
        /// Works only on rows from the last search, not on the current tree or date selection.
        /// </summary>
        private void simpleButtonConvert_Click(object sender, EventArgs e)
        {
            // Null until a search has run, so pressing Convert first does nothing.
            if (dtTaskManagements == null) { return; }

            string[] lstTaskManagement = new string[dtTaskManagements.Rows.Count];
            // An empty search result gives a zero-length array and the handler returns without
            // calling the database.
            if (lstTaskManagement.Length == 0){ return; }

            for (int i = 0; i < dtTaskManagements.Rows.Count; i++)
            {
                // ToString turns a DBNull id into an empty string, which is sent as it is.
                lstTaskManagement[i] = dtTaskManagements.Rows[i]["idTaskManagement"].ToString();
            }

            // Sends every id from the last search together with a resource text, then shows a
            // confirmation once the call returns.
            main.DatabaseManager.AddConvertedUnitsTimeTracking(lstTaskManagement, main.AppResources.GetResource("LOGINHISTORY_TASKMANAGEMENTWORKEDAPP"));
            main.AsyncServiceManager.MessageBoxShowTrack(main.AppResources.GetResource("WINFORMUI_REPORTTASKMANAGEMENT_CONVERTED"));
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
