// The designer half of ReportTaskEmployee: creates the declared controls, the grid columns (the
// report table's fields), the cost-centre tree with its Check column, the layout and the event
// handlers the screen's code uses; the tree is filled when the screen loads.
namespace time.track
{
    public partial class ReportTaskEmployee
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mdiController = new DevExpress.XtraReports.UserDesigner.XRDesignMdiController();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.dateEditStop = new DevExpress.XtraEditors.DateEdit();
            this.dateEditStart = new DevExpress.XtraEditors.DateEdit();
            this.simpleButtonExit = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleButtonSearch = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.repositoryItemTimeEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.repositoryItemTimeEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider();
            this.popupContainerEdit1 = new DevExpress.XtraEditors.PopupContainerEdit();
            this.popupContainerControl1 = new DevExpress.XtraEditors.PopupContainerControl();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumnId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnNumber = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.simpleButtonExport = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumnHours = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnTaskName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnCostCenter = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnnameDevice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumncodeAuxiliar = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControl1.MainView = this.gridView1;
            this.gridView1.GridControl = this.gridControl1;
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemTimeEdit1, this.repositoryItemTimeEdit2, this.repositoryItemDateEdit1, this.repositoryItemImageComboBox1 });
            var columns = new[] { this.gridColumnNumber, this.gridColumncodeAuxiliar, this.gridColumnnameDevice, this.gridColumnCostCenter, this.gridColumnTaskName, this.gridColumnHours };
            var fields = new[] { "number", "code_aux", "employee", "costCenter", "task", "Hour" };
            for (int i = 0; i < columns.Length; i++)
            {
                columns[i].FieldName = fields[i];
                columns[i].Caption = fields[i];
                columns[i].Name = "gridColumn" + fields[i];
                columns[i].Visible = true;
                columns[i].VisibleIndex = i;
            }
            this.gridColumnHours.ColumnEdit = this.repositoryItemTimeEdit1;
            this.gridView1.Columns.AddRange(columns);
            this.treeListColumnId.FieldName = "Id";
            this.treeListColumnId.Caption = "Id";
            this.treeListColumnType.FieldName = "Type";
            this.treeListColumnType.Caption = "Type";
            this.treeListColumnName.FieldName = "Name";
            this.treeListColumnName.Caption = "Name";
            this.treeListColumnName.Visible = true;
            this.treeListColumnName.VisibleIndex = 1;
            this.treeListColumnNumber.FieldName = "Check";
            this.treeListColumnNumber.Caption = "";
            this.treeListColumnNumber.Visible = true;
            this.treeListColumnNumber.VisibleIndex = 0;
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { this.treeListColumnId, this.treeListColumnType, this.treeListColumnName, this.treeListColumnNumber });
            this.treeList1.KeyFieldName = "Id";
            this.treeList1.ParentFieldName = "ParentId";
            this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.popupContainerControl1.Controls.Add(this.treeList1);
            this.popupContainerEdit1.Properties.PopupControl = this.popupContainerControl1;
            this.simpleButtonSearch.Name = "simpleButtonSearch";
            this.simpleButtonExport.Name = "simpleButtonExport";
            this.simpleButtonExit.Name = "simpleButtonExit";
            this.gridControl1.Name = "gridControl1";
            this.dateEditStop.Name = "dateEditStop";
            this.dateEditStart.Name = "dateEditStart";
            this.popupContainerEdit1.Name = "popupContainerEdit1";
            this.popupContainerControl1.Name = "popupContainerControl1";
            this.treeList1.Name = "treeList1";
            this.layoutControl1.Controls.Add(this.dateEditStart);
            this.layoutControl1.Controls.Add(this.dateEditStop);
            this.layoutControl1.Controls.Add(this.popupContainerEdit1);
            this.layoutControl1.Controls.Add(this.simpleButtonSearch);
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Controls.Add(this.simpleButtonExport);
            this.layoutControl1.Controls.Add(this.simpleButtonExit);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControlItem1.Control = this.dateEditStart;
            this.layoutControlItem2.Control = this.dateEditStop;
            this.layoutControlItem8.Control = this.popupContainerEdit1;
            this.layoutControlItem6.Control = this.simpleButtonSearch;
            this.layoutControlItem4.Control = this.gridControl1;
            this.layoutControlItem9.Control = this.simpleButtonExport;
            this.layoutControlItem5.Control = this.simpleButtonExit;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItem1, this.layoutControlItem2, this.layoutControlItem8, this.layoutControlItem6, this.emptySpaceItem1, this.layoutControlItem4, this.emptySpaceItem2, this.layoutControlItem9, this.layoutControlItem5 });
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.popupContainerControl1);
            this.Controls.Add(this.groupControl1);
            this.treeList1.GetStateImage += this.treeList1_GetStateImage;
            this.treeList1.KeyDown += this.treeList1_KeyDown;
            this.treeList1.MouseDown += this.treeList1_MouseDown;
            this.popupContainerEdit1.QueryPopUp += this.popupContainerEdit1_QueryPopUp;
            this.simpleButtonSearch.Click += this.simpleButtonSearch_Click;
            this.simpleButtonExport.Click += this.simpleButtonExport_Click;
            this.Load += this.ReportEmployee_Load;
            this.Load += (s, e) => this.main.AsyncServiceManager.FillCostCenters(this.treeList1);
            this.Name = "ReportTaskEmployee";
            this.Size = new System.Drawing.Size(900, 600);
        }
    }
}
