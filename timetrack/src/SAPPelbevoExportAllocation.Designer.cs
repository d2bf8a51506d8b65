// The designer half of SAPPelbevoExportAllocation: creates the declared controls, the grid and tree columns, the
// layout (the web service's login and password beside the folder) and the event handlers the
// screen's code uses; the tree is loaded when the screen loads (its InitializeGridView names columns, AbsenceID and Date, that
// these rows do not have, so Refresh is joined here).
namespace time.track
{
    public partial class SAPPelbevoExportAllocation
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
            this.gridColumnStartDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnEndDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnHours = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemCheckEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.textEditFilePath = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleButtonChooseLocation = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.textEditPassword = new DevExpress.XtraEditors.TextEdit();
            this.textEditLogin = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.gridControl1.MainView = this.gridView1;
            this.gridView1.GridControl = this.gridControl1;
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemCheckEdit1, this.repositoryItemCheckEdit2, this.repositoryItemCheckEdit3 });
            var columns = new[] { this.gridColumnNumber, this.gridColumnName, this.gridColumnStartDate, this.gridColumnEndDate, this.gridColumnHours };
            var fields = new[] { "Code", "Name", "Entry Date", "End Date", "Hours" };
            for (int i = 0; i < columns.Length; i++)
            {
                columns[i].FieldName = fields[i];
                columns[i].Caption = fields[i];
                columns[i].Name = "gridColumn" + fields[i].Replace(" ", "");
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
            this.textEditLogin.Name = "textEditLogin";
            this.textEditPassword.Name = "textEditPassword";
            this.simpleButtonChooseLocation.Name = "simpleButtonChooseLocation";
            this.layoutControl1.Controls.Add(this.simpleButtonExport);
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Controls.Add(this.simpleButtonClose);
            this.layoutControl1.Controls.Add(this.simpleButtonRefresh);
            this.layoutControl1.Controls.Add(this.dateEditStop);
            this.layoutControl1.Controls.Add(this.dateEditStart);
            this.layoutControl1.Controls.Add(this.popupContainerEdit1);
            this.layoutControl1.Controls.Add(this.textEditFilePath);
            this.layoutControl1.Controls.Add(this.textEditLogin);
            this.layoutControl1.Controls.Add(this.textEditPassword);
            this.layoutControl1.Controls.Add(this.simpleButtonChooseLocation);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControlItem1.Control = this.simpleButtonExport;
            this.layoutControlItem2.Control = this.gridControl1;
            this.layoutControlItem3.Control = this.textEditLogin;
            this.layoutControlItem4.Control = this.simpleButtonClose;
            this.layoutControlItem5.Control = this.dateEditStart;
            this.layoutControlItem6.Control = this.dateEditStop;
            this.layoutControlItem7.Control = this.simpleButtonRefresh;
            this.layoutControlItem8.Control = this.popupContainerEdit1;
            this.layoutControlItem9.Control = this.textEditFilePath;
            this.layoutControlItem10.Control = this.simpleButtonChooseLocation;
            this.layoutControlItem11.Control = this.textEditPassword;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItem8, this.layoutControlItem5, this.layoutControlItem6, this.layoutControlItem7, this.layoutControlItem2, this.layoutControlItem9, this.layoutControlItem10, this.layoutControlItem3, this.layoutControlItem11, this.emptySpaceItem1, this.layoutControlItem1, this.layoutControlItem4 });
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(this.popupContainerControl1);
            this.Controls.Add(this.layoutControl1);
            this.treeList1.GetStateImage += this.treeList1_GetStateImage;
            this.treeList1.KeyDown += this.treeList1_KeyDown;
            this.treeList1.MouseDown += this.treeList1_MouseDown;
            this.popupContainerEdit1.Closed += this.popupContainerEdit1_QueryResultValue;
            this.simpleButtonRefresh.Click += this.simpleButtonSearch_Click;
            this.simpleButtonExport.Click += this.simpleButtonExport_Click;
            this.simpleButtonClose.Click += this.simpleButtonClose_Click;
            this.simpleButtonChooseLocation.Click += this.simpleButtonChooseLocation_Click;
            this.textEditFilePath.TextChanged += this.textEditFilePath_TextChanged;
            this.Load += (sender, e) => LoadData();
            this.Name = "SAPPelbevoExportAllocation";
            this.Size = new System.Drawing.Size(900, 600);
        }
    }
}
