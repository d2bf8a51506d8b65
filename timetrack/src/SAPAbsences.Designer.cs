// The designer half of SAPAbsences: creates the declared controls, the grid and tree columns, the
// layout and the event handlers the screen's code uses.
namespace time.track
{
    public partial class SAPAbsences
    {
        /// <summary>The level of an error written to the log.</summary>
        private enum Log { Info, Warning, Error }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.simpleButtonExport = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleButtonClose = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleButtonRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.dateEditStop = new DevExpress.XtraEditors.DateEdit();
            this.dateEditStart = new DevExpress.XtraEditors.DateEdit();
            this.popupContainerEdit1 = new DevExpress.XtraEditors.PopupContainerEdit();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.popupContainerControl1 = new DevExpress.XtraEditors.PopupContainerControl();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumnId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnNumber = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection();
            this.gridColumnNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnStartDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnReasonName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnEndDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemCheckEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.textEditFilePath = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleButtonChooseLocation = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.gridControl1.MainView = this.gridView1;
            this.gridView1.GridControl = this.gridControl1;
            this.gridColumnNumber.FieldName = "RhEmployeeNumber";
            this.gridColumnNumber.Caption = "Number";
            this.gridColumnNumber.Name = "gridColumnNumber";
            this.gridColumnNumber.Visible = true;
            this.gridColumnNumber.VisibleIndex = 0;
            this.gridColumnName.FieldName = "EmployeeName";
            this.gridColumnName.Caption = "Name";
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.Visible = true;
            this.gridColumnName.VisibleIndex = 1;
            this.gridColumnStartDate.FieldName = "StartDate";
            this.gridColumnStartDate.Caption = "StartDate";
            this.gridColumnStartDate.Name = "gridColumnStartDate";
            this.gridColumnStartDate.Visible = true;
            this.gridColumnStartDate.VisibleIndex = 2;
            this.gridColumnReasonName.FieldName = "ReasonName";
            this.gridColumnReasonName.Caption = "ReasonName";
            this.gridColumnReasonName.Name = "gridColumnReasonName";
            this.gridColumnReasonName.Visible = true;
            this.gridColumnReasonName.VisibleIndex = 3;
            this.gridColumnEndDate.FieldName = "EndDate";
            this.gridColumnEndDate.Caption = "EndDate";
            this.gridColumnEndDate.Name = "gridColumnEndDate";
            this.gridColumnEndDate.Visible = true;
            this.gridColumnEndDate.VisibleIndex = 4;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gridColumnNumber, this.gridColumnName, this.gridColumnStartDate, this.gridColumnReasonName, this.gridColumnEndDate });
            this.treeListColumnId.FieldName = "ID";
            this.treeListColumnId.Caption = "Id";
            this.treeListColumnId.Visible = true;
            this.treeListColumnId.VisibleIndex = 0;
            this.treeListColumnType.FieldName = "Type";
            this.treeListColumnType.Caption = "Type";
            this.treeListColumnType.Visible = true;
            this.treeListColumnType.VisibleIndex = 1;
            this.treeListColumnName.FieldName = "Name";
            this.treeListColumnName.Caption = "Name";
            this.treeListColumnName.Visible = true;
            this.treeListColumnName.VisibleIndex = 2;
            this.treeListColumnNumber.FieldName = "Number";
            this.treeListColumnNumber.Caption = "Number";
            this.treeListColumnNumber.Visible = true;
            this.treeListColumnNumber.VisibleIndex = 3;
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { this.treeListColumnId, this.treeListColumnType, this.treeListColumnName, this.treeListColumnNumber });
            this.treeList1.KeyFieldName = "ID";
            this.treeList1.ParentFieldName = "ParentID";
            this.treeList1.OptionsView.ShowCheckBoxes = true;
            this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.popupContainerControl1.Controls.Add(this.treeList1);
            this.popupContainerEdit1.Properties.PopupControl = this.popupContainerControl1;
            this.simpleButtonExport.Name = "simpleButtonExport";
            this.gridControl1.Name = "gridControl1";
            this.simpleButtonClose.Name = "simpleButtonClose";
            this.simpleButtonRefresh.Name = "simpleButtonRefresh";
            // The SAP parameter set's id, which Refresh reads from the button's text (004's SAP has one set).
            this.simpleButtonRefresh.Text = "1";
            this.dateEditStop.Name = "dateEditStop";
            this.dateEditStart.Name = "dateEditStart";
            this.popupContainerEdit1.Name = "popupContainerEdit1";
            this.popupContainerControl1.Name = "popupContainerControl1";
            this.treeList1.Name = "treeList1";
            this.textEditFilePath.Name = "textEditFilePath";
            this.simpleButtonChooseLocation.Name = "simpleButtonChooseLocation";
            this.layoutControl1.Controls.Add(this.simpleButtonExport);
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Controls.Add(this.simpleButtonClose);
            this.layoutControl1.Controls.Add(this.simpleButtonRefresh);
            this.layoutControl1.Controls.Add(this.dateEditStop);
            this.layoutControl1.Controls.Add(this.dateEditStart);
            this.layoutControl1.Controls.Add(this.popupContainerEdit1);
            this.layoutControl1.Controls.Add(this.textEditFilePath);
            this.layoutControl1.Controls.Add(this.simpleButtonChooseLocation);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControlItem1.Control = this.simpleButtonExport;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem2.Control = this.gridControl1;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem4.Control = this.simpleButtonClose;
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem5.Control = this.simpleButtonRefresh;
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem6.Control = this.dateEditStop;
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem7.Control = this.dateEditStart;
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem8.Control = this.popupContainerEdit1;
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem9.Control = this.textEditFilePath;
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem10.Control = this.simpleButtonChooseLocation;
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItem1, this.layoutControlItem2, this.layoutControlItem4, this.layoutControlItem5, this.layoutControlItem6, this.layoutControlItem7, this.layoutControlItem8, this.layoutControlItem9, this.layoutControlItem10 });
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(this.popupContainerControl1);
            this.Controls.Add(this.layoutControl1);
            this.treeList1.GetStateImage += this.treeList1_GetStateImage;
            this.treeList1.KeyDown += this.treeList1_KeyDown;
            this.treeList1.MouseDoubleClick += this.treeList1_MouseDoubleClick;
            this.popupContainerEdit1.Closed += this.popupContainerEdit1_Closed;
            this.simpleButtonRefresh.Click += this.simpleButtonRefresh_Click;
            this.simpleButtonExport.Click += this.simpleButtonExport_Click;
            this.simpleButtonClose.Click += this.simpleButtonClose_Click;
            this.simpleButtonChooseLocation.Click += this.simpleButtonChooseLocation_Click;
            this.Name = "SAPAbsences";
            this.Size = new System.Drawing.Size(900, 600);
        }
    }
}
