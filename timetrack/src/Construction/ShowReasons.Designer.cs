namespace time.track.Construction
{
    public partial class ShowReasons
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupControlSearch = new DevExpress.XtraEditors.GroupControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.gridControlSearch = new DevExpress.XtraGrid.GridControl();
            this.gridViewReasons = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnBackColor = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnTextColor = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.repositoryItemRadioGroup1 = new DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemColorEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemColorEdit();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonNew = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonSendReasons = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonDelete = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonExport = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.groupControlSearch.SuspendLayout();
            this.layoutControl1.SuspendLayout();
            this.SuspendLayout();
            // groupControlSearch: the reasons and the buttons
            this.groupControlSearch.Controls.Add(this.layoutControl1);
            this.groupControlSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControlSearch.Name = "groupControlSearch";
            this.layoutControl1.Controls.Add(this.gridControlSearch);
            this.layoutControl1.Controls.Add(this.simpleButtonNew);
            this.layoutControl1.Controls.Add(this.simpleButtonSendReasons);
            this.layoutControl1.Controls.Add(this.simpleButtonDelete);
            this.layoutControl1.Controls.Add(this.simpleButtonExport);
            this.layoutControl1.Controls.Add(this.simpleButtonCancel);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            // gridControlSearch: the reasons (ReasonDto rows), columns in the order the captions are set
            this.gridControlSearch.MainView = this.gridViewReasons;
            this.gridControlSearch.Name = "gridControlSearch";
            this.gridControlSearch.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemPictureEdit1, this.repositoryItemRadioGroup1, this.repositoryItemImageComboBox1, this.repositoryItemComboBox1, this.repositoryItemTextEdit1, this.repositoryItemColorEdit1 });
            this.gridViewReasons.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gridColumnId, this.gridColumnName, this.gridColumnCode, this.gridColumnDescription, this.gridColumnBackColor, this.gridColumnTextColor });
            this.gridViewReasons.Name = "gridViewReasons";
            this.gridViewReasons.OptionsBehavior.Editable = false;
            this.gridColumnId.FieldName = "IdReasons";
            this.gridColumnId.Name = "gridColumnId";
            this.gridColumnId.Visible = false;
            this.gridColumnName.FieldName = "Name";
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.Visible = true;
            this.gridColumnName.VisibleIndex = 0;
            this.gridColumnCode.FieldName = "Code";
            this.gridColumnCode.Name = "gridColumnCode";
            this.gridColumnCode.Visible = true;
            this.gridColumnCode.VisibleIndex = 1;
            this.gridColumnDescription.FieldName = "Description";
            this.gridColumnDescription.Name = "gridColumnDescription";
            this.gridColumnDescription.Visible = true;
            this.gridColumnDescription.VisibleIndex = 2;
            this.gridColumnBackColor.FieldName = "BackColorAsColor";
            this.gridColumnBackColor.Name = "gridColumnBackColor";
            this.gridColumnBackColor.ColumnEdit = this.repositoryItemColorEdit1;
            this.gridColumnBackColor.Visible = true;
            this.gridColumnBackColor.VisibleIndex = 3;
            this.gridColumnTextColor.FieldName = "TextColorAsColor";
            this.gridColumnTextColor.Name = "gridColumnTextColor";
            this.gridColumnTextColor.ColumnEdit = this.repositoryItemColorEdit1;
            this.gridColumnTextColor.Visible = true;
            this.gridColumnTextColor.VisibleIndex = 4;
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            this.repositoryItemRadioGroup1.Name = "repositoryItemRadioGroup1";
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            this.repositoryItemColorEdit1.Name = "repositoryItemColorEdit1";
            this.simpleButtonNew.Name = "simpleButtonNew";
            this.simpleButtonNew.Text = "New";
            this.simpleButtonSendReasons.Name = "simpleButtonSendReasons";
            this.simpleButtonSendReasons.Text = "Send reasons";
            this.simpleButtonDelete.Name = "simpleButtonDelete";
            this.simpleButtonDelete.Text = "Delete";
            this.simpleButtonExport.Name = "simpleButtonExport";
            this.simpleButtonExport.Text = "Export";
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Text = "Close";
            // the layout: the grid, then the buttons in a row
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItem5, this.layoutControlItem3, this.layoutControlItem4, this.layoutControlItem6, this.layoutControlItem7, this.emptySpaceItem1, this.layoutControlItem1, this.layoutControlItem2 });
            this.layoutControlItem5.Control = this.gridControlSearch;
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.TextVisible = false;
            this.layoutControlItem3.Control = this.simpleButtonNew;
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.TextVisible = false;
            this.layoutControlItem4.Control = this.simpleButtonSendReasons;
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.TextVisible = false;
            this.layoutControlItem6.Control = this.simpleButtonDelete;
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.TextVisible = false;
            this.layoutControlItem7.Control = this.simpleButtonExport;
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.TextVisible = false;
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.layoutControlItem1.Control = this.simpleButtonCancel;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.TextVisible = false;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.TextVisible = false;
            this.layoutControlItem2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // ShowReasons
            this.Controls.Add(this.groupControlSearch);
            this.Name = "ShowReasons";
            this.layoutControl1.ResumeLayout(false);
            this.groupControlSearch.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
