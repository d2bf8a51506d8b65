/*
 * Shows a read-only grid of worked hours per employee and task for the cost centres ticked in a
 * popup tree. Load locks the columns, sets the range from today's midnight to tomorrow's midnight
 * and switches off the hours editor's mask. On search, the checked tree nodes are collected, and
 * each one with a non-empty Type adds its Id to a comma-separated list. If no node qualifies, an
 * alert is shown and nothing is queried. Otherwise a six-column string table is handed to the main
 * form's async service manager with the grid view, dates, id list and idTaskManagementList, and
 * the same table is bound to the grid. Tree events refit row heights, and GetStateImage picks an
 * icon from each node's place in the tree.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections;
using DevExpress.XtraBars;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using track.application.Logic.Objects;
using Font = System.Drawing.Font;
using DevExpress.XtraTreeList;

namespace time.track
{

    [System.ComponentModel.ToolboxItem(false)]
    public partial class ReportTaskEmployee : DevExpress.XtraEditors.XtraUserControl
    {
        private DataTable dtTaskManagements;

        private FormMain main;
        /// <summary>
        /// Rebuilt on each search and bound to the grid after the service call, so the grid shows
        /// whatever rows the service left in this same instance.
        /// </summary>
        private System.Data.DataTable result;

        private readonly ArrayList selectedTaskManagementName;
        private readonly ArrayList selectedTaskManagementId;
        /// <summary>
        /// Passed unchanged as the last argument of the report call.
        /// </summary>
        private string idTaskManagementList;
        private DevExpress.XtraReports.UserDesigner.XRDesignMdiController mdiController;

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
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonExport;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnHours;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTaskName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCostCenter;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnnameDevice;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumncodeAuxiliar;

        #endregion

        #region :: Constructors ::

        public ReportTaskEmployee()
        {
            InitializeComponent();
      
        }
        #endregion

        /// <summary>
        /// Must be called before Load, since loading and every button read main.
        /// </summary>
        public void setFormMainReference(FormMain fm) 
        {
            main = fm;
        }

        public void InitializeLanguageResource()
        {

        }

        /// <summary>
        /// Sets the default range to one whole day: the ToShortDateString and Convert.ToDateTime
        /// round trip drops the time. At 14:30 on the 5th, start becomes the 5th 00:00 and stop the
        /// 6th 00:00. The round trip depends on the current culture parsing its own short date
        /// format.
        /// </summary>
        private void LoadInitialData()
        {
            // Dereferences main, so it fails if setFormMainReference was not called first.
            List<BoEmployee> wUsers = main.UserManager.GetUsers();

            dateEditStart.DateTime = Convert.ToDateTime(DateTime.Now.ToShortDateString()); ;
            dateEditStop.DateTime = Convert.ToDateTime(DateTime.Now.AddDays(1).ToShortDateString());
        }

        #region :: Events : form ::

        /// <summary>
        /// Order matters: the mask change below must come after DesignDataGridColumns has
        /// configured the same editor.
        /// </summary>
        private void ReportEmployee_Load(object sender, EventArgs e)
        {
            // Desenho das Colunas do 'DataGrid'
            DesignDataGridColumns();

            // Carregar os dados iniciais forms
            LoadInitialData();

            // Runs last, so this is the mask type the hours editor keeps after the column setup.
            repositoryItemTimeEdit1.Mask.MaskType = MaskType.None;
        }

        /// <summary>
        /// The view and all six data columns are made non-editable, so the report cannot be changed
        /// in the grid.
        /// </summary>
        private void DesignDataGridColumns()
        {

            #region :: STYLE GRID ::

            // 'DataGridView'
            gridView1.BestFitColumns();
            gridView1.OptionsBehavior.Editable = false;
            gridView1.OptionsBehavior.ReadOnly = true;

            // Coluna: 'Nº' - 'Centro de Custo'
            gridColumnNumber.OptionsColumn.AllowEdit = false;
            gridColumnNumber.OptionsColumn.ReadOnly = true;

            // Coluna: 'Nome' - 'Center de Custo'
            gridColumnCostCenter.OptionsColumn.AllowEdit = false;
            gridColumnCostCenter.OptionsColumn.ReadOnly = true;

            // Coluna: 'Nome' - 'Funcionario'
            gridColumnnameDevice.OptionsColumn.AllowEdit = false;
            gridColumnnameDevice.OptionsColumn.ReadOnly = true;

            // Coluna: 'Código'
            gridColumncodeAuxiliar.OptionsColumn.AllowEdit = false;
            gridColumncodeAuxiliar.OptionsColumn.ReadOnly = true;

            // Coluna: 'Nome' - 'Tarefa'
            gridColumnTaskName.OptionsColumn.AllowEdit = false;
            gridColumnTaskName.OptionsColumn.ReadOnly = true;

            // Coluna: 'Horas de Trabalho'
            repositoryItemTimeEdit1.Mask.UseMaskAsDisplayFormat = true;
            gridColumnHours.OptionsColumn.AllowEdit = false;
            gridColumnHours.OptionsColumn.ReadOnly = true;

            #endregion
        }

        /// <summary>
        /// The id list is computed twice, once for this guard and once for the service call; both
        /// read the same tree state. When no cost centre qualifies, the guard's call has already
        /// shown the alert before returning null.
        /// </summary>
        private void simpleButtonSearch_Click(object sender, EventArgs e)
        {
            if (this.GetSelectedDepartmentsIds() == null)
            {
                // Brings the main form back to the front after the alert dialog closes, then
                // aborts the search.
                main.Activate();
                main.Focus();
                return;
            }

            // A fresh table per search, so earlier rows never carry over into the new report.
            this.result = new DataTable();
            this.result.Clear();

            // All six columns are strings, so the Hour column sorts as text, e.g. "10:00" before
            // "9:00".
            this.result.Columns.Add("number", typeof(String));
            this.result.Columns.Add("code_aux", typeof(String));
            this.result.Columns.Add("employee", typeof(String));
            this.result.Columns.Add("costCenter", typeof(String));
            this.result.Columns.Add("task", typeof(String));
            this.result.Columns.Add("Hour", typeof(String));
          
            // The service receives the empty table, the grid view and the hours editor along with
            // the date range, the cost centre ids and the task management id list.
            main.AsyncServiceManager.ReportEmployeeTask(result, gridView1, repositoryItemTimeEdit1, dateEditStart.DateTime, dateEditStop.DateTime, GetSelectedDepartmentsIds(), this.idTaskManagementList);

            // Binds after the call returns, so the grid shows the table in the state the service
            // left it.
            gridControl1.DataSource = result;
        }

        /// <summary>
        /// Devolve a lista de nodos selecionados na treelist
        /// </summary>
        /// <returns></returns>
        private List<TreeListNode> GetSelectedTreeListNodes()
        {
            // DoValidate commits a pending edit in the tree, so a checkbox clicked just before
            // searching is counted.
            treeList1.DoValidate();
            treeList1.BestFitRows();

            List<TreeListNode> sectorNodesLst = new List<TreeListNode>();

            // Walks the nodes returned by GetNodeList and keeps those whose Check field is true.
            foreach (TreeListNode node in treeList1.GetNodeList())
            {
                // Every node must hold a bool in its Check field; a null or non-bool value makes
                // this cast throw.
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
            // Returns null silently when nothing is checked. When nodes are checked but none of
            // them qualifies, it shows an alert and returns null.
            List<TreeListNode> nds = this.GetSelectedTreeListNodes();
            if (nds.Count() <= 0) return null;

            string str = "";
            bool Not_cost_center = false;

            foreach (TreeListNode nd in nds)
            {
                // Only nodes with a non-empty Type contribute. A DBNull Type converts to an empty
                // string and is skipped. Example: checked nodes with Id 4 and Type "", Id 7 and
                // Type "C", and Id 9 and Type "C" produce "7,9,".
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
                // The alert text comes from the application's resources, and ShowDialog blocks
                // until the user closes it.
                fwm.LabelInformation = main.AppResources.GetResource("WINFORMUI_REPORTEMPLOYEE_COSTCENTERNOTSELECTION");
                fwm.LabelQueryOption = "";
                fwm.DialogResult = DialogResult.None;
                fwm.ShowDialog();
                return null;
            }
            else
            {
                // Drops the trailing comma, turning "7,9," into "7,9"; this is reached only when
                // at least one id was appended, so the string is never empty here.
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
        /// A root with children gets icon 0, an inner node with children gets 1 and a leaf with a
        /// parent gets 2. A root without children matches no branch, so NodeImageIndex keeps the
        /// value it arrived with.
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

        /// <summary>
        /// Flips the node's own check state and then clears every descendant, whatever the new
        /// state is. Checking a parent therefore leaves all its children unchecked.
        /// </summary>
        private void toggleNodeCheck(TreeListNode node)
        {
            node.CheckState = (node.CheckState == CheckState.Checked) ? CheckState.Unchecked : CheckState.Checked;
            UncheckSubNodes(node.Nodes);
        }

        /// <summary>
        /// Recurses once per tree level, clearing each node before descending into its children.
        /// </summary>
        private void UncheckSubNodes(TreeListNodes list)
        {
            foreach (TreeListNode node in list)
            {
                node.CheckState = CheckState.Unchecked;
                this.UncheckSubNodes(node.Nodes);
            }
        }
        #endregion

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
