// The designer half of SAPDralariaExportMovements: creates the declared controls, the grid and tree
// columns, the layout and the event handlers the screen's code uses; the grid is set up and the
// tree loaded when the screen loads.
namespace time.track
{
    public partial class SAPDralariaExportMovements
    {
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
            this.gridColumnDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMov1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMov2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMov3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMov4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnstate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnabsence = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnaccessPlace = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemCheckEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.textEditFilePath = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleButtonChooseLocation = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.textEditfileName = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.gridControl1.MainView = this.gridView1;
            this.gridView1.GridControl = this.gridControl1;
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemCheckEdit1, this.repositoryItemCheckEdit2, this.repositoryItemCheckEdit3 });
            var columns = new[] { this.gridColumnNumber, this.gridColumnName, this.gridColumnDate, this.gridColumnMov1, this.gridColumnMov2, this.gridColumnMov3, this.gridColumnMov4, this.gridColumnstate, this.gridColumnabsence, this.gridColumnaccessPlace };
            var fields = new[] { "Number", "Name", "AccessDate", "Mov1", "Mov2", "Mov3", "Mov4", "state", "absence", "accessPlace" };
            for (int i = 0; i < columns.Length; i++)
            {
                columns[i].FieldName = fields[i];
                columns[i].Caption = fields[i];
                columns[i].Name = "gridColumn" + fields[i];
                columns[i].Visible = true;
                columns[i].VisibleIndex = i;
            }
            this.gridView1.Columns.AddRange(columns);
            this.treeListColumnId.FieldName = "Id";
            this.treeListColumnId.Caption = "Id";
            this.treeListColumnType.FieldName = "Type";
            this.treeListColumnType.Caption = "Type";
            this.treeListColumnName.FieldName = "Name";
            this.treeListColumnName.Caption = "Name";
            this.treeListColumnName.Visible = true;
            this.treeListColumnName.VisibleIndex = 0;
            this.treeListColumnNumber.FieldName = "Number";
            this.treeListColumnNumber.Caption = "Number";
            this.treeListColumnNumber.Visible = true;
            this.treeListColumnNumber.VisibleIndex = 1;
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { this.treeListColumnId, this.treeListColumnType, this.treeListColumnName, this.treeListColumnNumber });
            this.treeList1.KeyFieldName = "Id";
            this.treeList1.ParentFieldName = "ParentId";
            this.treeList1.OptionsView.ShowCheckBoxes = true;
            this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.popupContainerControl1.Controls.Add(this.treeList1);
            this.popupContainerEdit1.Properties.PopupControl = this.popupContainerControl1;
            this.simpleButtonExport.Name = "simpleButtonExport";
            this.simpleButtonExport.Enabled = false;
            this.gridControl1.Name = "gridControl1";
            this.simpleButtonClose.Name = "simpleButtonClose";
            this.simpleButtonRefresh.Name = "simpleButtonRefresh";
            this.simpleButtonRefresh.Enabled = false;
            this.dateEditStop.Name = "dateEditStop";
            this.dateEditStart.Name = "dateEditStart";
            this.popupContainerEdit1.Name = "popupContainerEdit1";
            this.popupContainerControl1.Name = "popupContainerControl1";
            this.treeList1.Name = "treeList1";
            this.textEditFilePath.Name = "textEditFilePath";
            this.textEditfileName.Name = "textEditfileName";
            this.simpleButtonChooseLocation.Name = "simpleButtonChooseLocation";
            this.layoutControl1.Controls.Add(this.simpleButtonExport);
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Controls.Add(this.simpleButtonClose);
            this.layoutControl1.Controls.Add(this.simpleButtonRefresh);
            this.layoutControl1.Controls.Add(this.dateEditStop);
            this.layoutControl1.Controls.Add(this.dateEditStart);
            this.layoutControl1.Controls.Add(this.popupContainerEdit1);
            this.layoutControl1.Controls.Add(this.textEditFilePath);
            this.layoutControl1.Controls.Add(this.textEditfileName);
            this.layoutControl1.Controls.Add(this.simpleButtonChooseLocation);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControlItem1.Control = this.simpleButtonExport;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem2.Control = this.gridControl1;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem3.Control = this.popupContainerEdit1;
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem4.Control = this.simpleButtonClose;
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem5.Control = this.dateEditStart;
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem6.Control = this.dateEditStop;
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem7.Control = this.simpleButtonRefresh;
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem8.Control = this.textEditfileName;
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem9.Control = this.textEditFilePath;
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem10.Control = this.simpleButtonChooseLocation;
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItem3, this.layoutControlItem5, this.layoutControlItem6, this.layoutControlItem7, this.layoutControlItem2, this.layoutControlItem9, this.layoutControlItem10, this.layoutControlItem8, this.emptySpaceItem1, this.layoutControlItem1, this.layoutControlItem4 });
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(this.popupContainerControl1);
            this.Controls.Add(this.layoutControl1);
            this.treeList1.GetStateImage += this.treeList1_GetStateImage;
            this.treeList1.KeyDown += this.treeList1_KeyDown;
            this.treeList1.MouseDown += this.treeList1_MouseDown;
            this.popupContainerEdit1.Closed += this.popupContainerEdit1_QueryResultValue;
            this.simpleButtonExport.Click += this.simpleButtonExport_Click;
            this.simpleButtonClose.Click += this.simpleButtonClose_Click;
            this.simpleButtonChooseLocation.Click += this.simpleButtonChooseLocation_Click;
            this.textEditFilePath.TextChanged += this.textEditFilePath_TextChanged;
            this.Load += (sender, e) => { InitializeGridView(); LoadData(); };
            this.Name = "SAPDralariaExportMovements";
            this.Size = new System.Drawing.Size(900, 600);
        }
    }
}
