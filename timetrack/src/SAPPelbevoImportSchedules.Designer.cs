// The designer half of SAPPelbevoImportSchedules: creates the declared controls, the grid columns (the fields of
// the SAP listing the screen shows), the login, password and folder boxes and the layout, and joins the
// handlers the screen's code has.
namespace time.track
{
    public partial class SAPPelbevoImportSchedules
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.simpleButtonImport = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleButtonClose = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleButtonRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.treeListColumnId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnNumber = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection();
            this.gridColumnSchkz = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnRtext = new DevExpress.XtraGrid.Columns.GridColumn();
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
            var columns = new[] { this.gridColumnSchkz, this.gridColumnRtext };
            var fields = new[] { "Schkz", "Rtext" };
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
            this.treeListColumnType.FieldName = "Type";
            this.treeListColumnName.FieldName = "Name";
            this.treeListColumnNumber.FieldName = "Number";
            this.simpleButtonImport.Name = "simpleButtonImport";
            this.gridControl1.Name = "gridControl1";
            this.simpleButtonClose.Name = "simpleButtonClose";
            this.simpleButtonRefresh.Name = "simpleButtonRefresh";
            this.textEditFilePath.Name = "textEditFilePath";
            this.textEditLogin.Name = "textEditLogin";
            this.textEditPassword.Name = "textEditPassword";
            this.simpleButtonChooseLocation.Name = "simpleButtonChooseLocation";
            this.layoutControl1.Controls.Add(this.simpleButtonRefresh);
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Controls.Add(this.textEditFilePath);
            this.layoutControl1.Controls.Add(this.simpleButtonChooseLocation);
            this.layoutControl1.Controls.Add(this.textEditLogin);
            this.layoutControl1.Controls.Add(this.textEditPassword);
            this.layoutControl1.Controls.Add(this.simpleButtonImport);
            this.layoutControl1.Controls.Add(this.simpleButtonClose);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControlItem1.Control = this.simpleButtonImport;
            this.layoutControlItem2.Control = this.gridControl1;
            this.layoutControlItem3.Control = this.textEditLogin;
            this.layoutControlItem4.Control = this.simpleButtonClose;
            this.layoutControlItem8.Control = this.simpleButtonRefresh;
            this.layoutControlItem9.Control = this.textEditFilePath;
            this.layoutControlItem10.Control = this.simpleButtonChooseLocation;
            this.layoutControlItem11.Control = this.textEditPassword;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItem8, this.emptySpaceItem2, this.layoutControlItem2, this.layoutControlItem9, this.layoutControlItem10, this.layoutControlItem3, this.layoutControlItem11, this.emptySpaceItem1, this.layoutControlItem1, this.layoutControlItem4 });
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(this.layoutControl1);
            this.simpleButtonRefresh.Click += this.simpleButtonRefresh_Click;
            this.simpleButtonImport.Click += this.simpleButtonImport_Click;
            this.simpleButtonClose.Click += this.simpleButtonClose_Click;
            this.simpleButtonChooseLocation.Click += this.simpleButtonChooseLocation_Click;
            this.Name = "SAPPelbevoImportSchedules";
            this.Size = new System.Drawing.Size(900, 600);
        }
    }
}
