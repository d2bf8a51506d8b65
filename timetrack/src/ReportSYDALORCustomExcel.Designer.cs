// The designer half of ReportSYDALORCustomExcel: creates the declared controls, the grid columns (the
// fields of the report's table), the department tree (Id/IdParent; the flag column the state image
// reads, the names shown), the layout and the handlers the screen's code names. The Recalculate
// button has no handler in the code.
namespace time.track
{
    public partial class ReportSYDALORCustomExcel
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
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
            this.simpleButtonRecalculate = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.buttonExport = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.gridColumnArea = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAcronym = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnCard = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnschedule = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnscheduleEntry = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnscheduleExit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnscheduleBreak = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnscheduleHours = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnEntry = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnExit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnJustification = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnVacations = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFR = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnProc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControl1.MainView = this.gridView1;
            this.gridView1.GridControl = this.gridControl1;
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemTimeEdit1, this.repositoryItemTimeEdit2, this.repositoryItemDateEdit1, this.repositoryItemImageComboBox1 });
            var columns = new[] { this.gridColumnArea, this.gridColumnAcronym, this.gridColumnNumber, this.gridColumnName, this.gridColumnCard, this.gridColumnDate,
                this.gridColumnschedule, this.gridColumnscheduleEntry, this.gridColumnscheduleExit, this.gridColumnscheduleBreak, this.gridColumnscheduleHours,
                this.gridColumnEntry, this.gridColumnExit, this.gridColumnJustification, this.gridColumnVacations, this.gridColumnFR, this.gridColumnProc };
            var fields = new[] { "Area", "Acronym", "Number", "Name", "CardNumber", "Date", "WorkSchedule", "ScheduleEntry", "ScheduleExit", "ScheduleBreak",
                "ScheduleHours", "Entry", "Exit", "Justification", "Vacations", "FR", "Proc" };
            for (int i = 0; i < columns.Length; i++)
            {
                columns[i].FieldName = fields[i];
                columns[i].Caption = fields[i];
                columns[i].Visible = true;
                columns[i].VisibleIndex = i;
            }
            this.gridColumnDate.ColumnEdit = this.repositoryItemDateEdit1;
            this.gridColumnscheduleEntry.ColumnEdit = this.repositoryItemTimeEdit1;
            this.gridColumnscheduleExit.ColumnEdit = this.repositoryItemTimeEdit1;
            this.gridColumnEntry.ColumnEdit = this.repositoryItemTimeEdit2;
            this.gridColumnExit.ColumnEdit = this.repositoryItemTimeEdit2;
            this.gridView1.Columns.AddRange(columns);
            this.treeListColumnId.FieldName = "Id";
            this.treeListColumnType.FieldName = "Type";
            this.treeListColumnName.FieldName = "Check";
            this.treeListColumnName.Visible = true;
            this.treeListColumnName.VisibleIndex = 0;
            this.treeListColumnNumber.FieldName = "Name";
            this.treeListColumnNumber.Visible = true;
            this.treeListColumnNumber.VisibleIndex = 1;
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { this.treeListColumnId, this.treeListColumnType, this.treeListColumnName, this.treeListColumnNumber });
            this.treeList1.StateImageList = this.imageCollection1;
            this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.popupContainerControl1.Controls.Add(this.treeList1);
            this.popupContainerEdit1.Properties.PopupControl = this.popupContainerControl1;
            this.simpleButtonSearch.Name = "simpleButtonSearch";
            this.simpleButtonRecalculate.Name = "simpleButtonRecalculate";
            this.buttonExport.Name = "buttonExport";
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
            this.layoutControl1.Controls.Add(this.simpleButtonRecalculate);
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Controls.Add(this.buttonExport);
            this.layoutControl1.Controls.Add(this.simpleButtonExit);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControlItem4.Control = this.dateEditStart;
            this.layoutControlItem2.Control = this.dateEditStop;
            this.layoutControlItem5.Control = this.popupContainerEdit1;
            this.layoutControlItem6.Control = this.simpleButtonSearch;
            this.layoutControlItem10.Control = this.simpleButtonRecalculate;
            this.layoutControlItem1.Control = this.gridControl1;
            this.layoutControlItem3.Control = this.buttonExport;
            this.layoutControlItem8.Control = this.simpleButtonExit;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItem4, this.layoutControlItem2, this.layoutControlItem5, this.layoutControlItem6,
                this.layoutControlItem10, this.emptySpaceItem2, this.layoutControlItem1, this.emptySpaceItem3, this.layoutControlItem3, this.layoutControlItem8 });
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.popupContainerControl1);
            this.Controls.Add(this.groupControl1);
            this.dateEditStart.EditValueChanged += this.dateEditStart_EditValueChanged;
            this.dateEditStart.Validating += this.dateEditStart_Validating;
            this.dateEditStop.EditValueChanged += this.dateEditStop_EditValueChanged;
            this.dateEditStop.Validating += this.dateEditStop_Validating;
            this.popupContainerEdit1.Closed += this.popupContainerEdit1_Closed;
            this.simpleButtonSearch.Click += this.buttonGenerateListEmployees_Click;
            this.buttonExport.Click += this.exportBt_Exce_Click;
            this.simpleButtonExit.Validating += this.simpleButtonExit_Validating;
            this.Load += this.ReportSYDALORCustomExcel_Load;
            this.Name = "ReportSYDALORCustomExcel";
            this.Size = new System.Drawing.Size(900, 600);
        }
    }
}
